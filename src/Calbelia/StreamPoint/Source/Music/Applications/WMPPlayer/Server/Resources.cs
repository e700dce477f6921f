/*
 * Serves localized strings from this assembly's resources. The static constructor registers the
 * assembly with ResourcePool once, and each property looks its id up in that resource table on
 * every access.
 */
namespace Calbelia.StreamPoint.Source.Music.Applications.WMPPlayer.Server
{
	using System.Reflection;

	using Calbelia.StreamPoint.Base;

	public class Resources
	{
		private static Assembly	m_assembly;

		static Resources()
		{
			m_assembly = Assembly.GetAssembly(typeof(Resources));

			ResourcePool.Register(m_assembly);
		}

		public static string CannotPerform { get { return GetString("CannotPerform"); } }
		public static string MediaError { get { return GetString("MediaError"); } }
		public static string UndefinedState { get { return GetString("UndefinedState"); } }

		private static string GetString(string id)
		{
			return ResourcePool.GetResourceTable(m_assembly).GetString(id);
		}
	}
}
