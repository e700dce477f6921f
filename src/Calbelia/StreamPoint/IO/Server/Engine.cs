/*
 * Keeps a single process-wide IDeviceEngine in a static field, null until something assigns
 * Instance.
 */
namespace Calbelia.StreamPoint.IO.Server
{
	public class Engine
	{
		private static IDeviceEngine m_engine = null;

		public static IDeviceEngine Instance
		{
			get {return m_engine;}
			set {m_engine = value;}
		}
	}
}
