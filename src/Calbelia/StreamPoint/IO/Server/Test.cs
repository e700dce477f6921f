/*
 * Offers a remote test hook that exposes the process-wide device engine and passes a simulated
 * Khal console disconnect on to that engine's device manager.
 */
using static Calbelia.Delegates;
using Calbelia.StreamPoint.IO.Server;
using Calbelia.Runtime.Remoting;

namespace Calbelia.StreamPoint.IO.Server
{
	/// <summary>
	/// Test interface. Used for test logging and Test driver
	/// </summary>
	public class Test : RemoteObject, ITest
	{
		public Test() 
		{}

		public IDeviceEngine Engine
		{
			// Returns whatever Engine.Instance holds, which is null until something assigns it.
			get {return Calbelia.StreamPoint.IO.Server.Engine.Instance;}
		}

		public void SimulateKhalConsoleDisconnect()
		{
			this.DeviceManager.SimulateKhalConsoleDisconnect();
		}
		
		/// <summary>
		/// The as-cast yields null when the engine's manager is not this namespace's DeviceManager.
		/// </summary>
		private DeviceManager DeviceManager {get {return (Engine.DeviceManager as DeviceManager);}}
	}
}
