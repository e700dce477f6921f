/*
 * Server-side engine singleton published for remote access. Start creates the published instance
 * and hands it to the IO server layer. The constructor builds the device manager and test objects,
 * hooks the post-console-disconnect event and starts the engine component. Initialize starts the
 * device search before initializing the engine component. A console disconnect stops the device
 * manager and exits the application, and Dispose tears things down, ending with the CRT DLL
 * cleanup.
 */
namespace Calbelia.StreamPoint.Server
{
	using System;
	using System.Windows.Forms;
	using Calbelia.StreamPoint.Core;
	using Calbelia.Runtime.Remoting;
	using Calbelia.StreamPoint.IO;
	using Calbelia.StreamPoint.IO.Server;
	using Calbelia.StreamPoint.Engine;
	using Calbelia.Diagnostics.Log;
	using System.Runtime.CompilerServices;

	public sealed class Engine : PublishedObject, IStreamPointEngine
	{
		[NonSerialized] private static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();

		/// <summary>
		/// Set only by Start; null until then.
		/// </summary>
		[NonSerialized] private static Engine m_engine;
		private Calbelia.StreamPoint.IO.Server.DeviceManager m_deviceManager;
		private Calbelia.StreamPoint.IO.Server.Test m_test;

		public static Engine Instance
		{
			get { return m_engine; }
		}

		public static void Start()
		{
			Log.MethodEntry();
			// register the object
			m_engine = (Engine) Create(StreamPointEngine.ServiceType, typeof(Engine));
			// Hands the same instance to the IO server layer so code there reaches this engine.
			Calbelia.StreamPoint.IO.Server.Engine.Instance = m_engine;
		}

		#region Instance members
		/// <summary>
		/// This class is a singleton
		/// </summary>
		public Engine(Calbelia.Runtime.Remoting.Configuration.IServiceType serviceType)
			: base(serviceType)
		{
			Log.MethodEntry();
			m_deviceManager = new Calbelia.StreamPoint.IO.Server.DeviceManager();
			m_test = new Calbelia.StreamPoint.IO.Server.Test();

			// Routes the post-console-disconnect event to OnPostConsoleDisconnect, which stops
			// devices and exits.
			EventReceiver.Get(this).AddEvent((int)BaseEvents.PostConsoleDisconnect, new EventHandler(OnPostConsoleDisconnect));
			Calbelia.StreamPoint.Engine.Component.Start();

			Log.MethodExit();
		}

		protected override void Dispose(bool disposing)
		{
			Log.LogMethodEntry( disposing );
			try
			{
				if (disposing)
				{
					EventReceiver.Close(this); 
					try
					{
						// The nested finally disposes the device manager even if disposing the
						// engine component throws.
						Calbelia.StreamPoint.Engine.Component.Instance.Dispose();
					}
					finally
					{
						m_deviceManager.Dispose();
						m_deviceManager = null;
					}
				}
				base.Dispose(disposing);
			}
			finally
			{
				// Runs even if the disposal above throws, and also on calls where disposing is
				// false.
				Calbelia.StreamPoint.IO.Server.DeviceManager.TerminateCrtDlls();
			}

			Log.LogMethodExit();
		}

		protected override string DoFormatEvent(int eventId)
		{
			return ((DeviceEngineEvent)eventId).ToString();
		}

		public Calbelia.StreamPoint.IO.IDeviceManager DeviceManager
		{
			get { return m_deviceManager; }
		}

		public Calbelia.StreamPoint.IO.ITest Test
		{
			get { return m_test; }
		}

		public void Exit()
		{
			Log.LogMethodEntry();
			// Application.Exit asks the Windows Forms message loops to close and then returns, so
			// the exit log line below still runs.
			Application.Exit();
			Log.LogMethodExit();
		}

		public void Automate(string[] args)
		{
			Log.LogMethodEntry(args);
			try
			{
				Calbelia.StreamPoint.Engine.Component.Instance.Automate(args);
			}
			catch (Exception e)
			{	
				// Automation failures are logged and not rethrown, so the caller gets no
				// exception.
				Log.Error(e);
			}
			finally
			{
				Log.LogMethodExit();
			}
		}

		public void Initialize(string[] args)
		{
			// Tell device manager to start searching for devices
			m_deviceManager.BeginRefresh();
			// Tell the engine to start brewing!
			Calbelia.StreamPoint.Engine.Component.Instance.Initialize(args);
		}

		private void OnPostConsoleDisconnect(object sender, EventArgs args)
		{
			Log.LogMethodEntry();
			try
			{
				IStreamPointEngine engine = (sender as IStreamPointEngine);
				// Notifiy device manager to shut down
				engine.DeviceManager.Stop();
			}
			finally
			{	
				// Runs in the finally, so the application still exits even if stopping the device
				// manager throws.
				Exit();
				Log.LogMethodExit();
			}
		}

		#endregion

	}
}
