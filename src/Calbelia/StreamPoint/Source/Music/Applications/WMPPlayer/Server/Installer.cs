/*
 * Installer for this assembly. Installing registers the WMPPlayerEngine service with this
 * assembly's location, rollback unregisters it, and uninstalling asks a running engine process to
 * exit. Install and Rollback log and rethrow failures so the installation stops. Uninstall logs
 * and swallows them so removal goes on.
 */
namespace Calbelia.StreamPoint.Source.Music.Applications.WMPPlayer.Server
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Configuration.Install;
	using System.Diagnostics;
	using Process = System.Diagnostics.Process;
	using System.Reflection;

	using Calbelia.Diagnostics;
	using Calbelia.Diagnostics.Log;
	using Calbelia.Runtime.Remoting;


	[RunInstaller(true)]
	public class Installer : System.Configuration.Install.Installer
	{
		[NonSerialized]
		private static Calbelia.Diagnostics.Log.Log	Log = new Calbelia.Diagnostics.Log.Log();
		
		private Container	components;

		public Installer()
		{
			// This call is required by the Designer.
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		public override void Install(IDictionary stateSaver)
		{
			try
			{
				Log.LogMethodEntry();
				ServiceTypes.WMPPlayerEngine.RegisterServer(Assembly.GetExecutingAssembly().Location);
			}
			catch ( Exception e )
			{
				Log.Error(e);
				// Rethrowing here keeps base.Install from running, so a failed registration aborts
				// the installation.
				throw;
			}

			base.Install (stateSaver);
		}

		public override void Rollback(IDictionary savedState)
		{
			try
			{
				Log.LogMethodEntry();
				ServiceTypes.WMPPlayerEngine.Unregister();
			}
			catch ( Exception e )
			{
				Log.Error(e);
				throw;
			}

			base.Rollback (savedState);
		}

		public override void Uninstall(IDictionary savedState)
		{
            try
            {
                Log.LogMethodEntry();
                // ShutDown logs its own failures, so uninstalling continues even if the engine
                // cannot be stopped.
                ShutDown();
            }
            catch ( Exception e )
            {
                Log.Error(e);
            }
                        
			base.Uninstall (savedState);
		}

		private void ShutDown()
		{
            try
            {
                ProcessShutDown processShutDown = new ProcessShutDown();
                // ExitEngine is the handler ProcessShutDown uses for the engine's code base, with
                // 5000 passed alongside it. WaitOne blocks until the handle returned by ShutDown
                // is signalled.
                processShutDown.Add(ServiceTypes.WMPPlayerEngine.CodeBase, new ProcessShutDown.Handler(ExitEngine), 5000);
                processShutDown.ShutDown().WaitOne();
            }
			catch ( Exception e )
			{
				Log.Error(e);
			}
		}

		private void ExitEngine(Process process)
		{
            // When an engine is returned, its client sponsorship is released before Exit. Exit, as
            // WMPPlayerEngine implements it, calls Application.Exit.
            IWMPPlayerEngine wmpPlayerEngine = Calbelia.StreamPoint.Source.Music.Applications.WMPPlayerEngine.Get();
            if ( wmpPlayerEngine != null )
            {
                ClientSponsor.Release(wmpPlayerEngine);
                wmpPlayerEngine.Exit();
            }
		}
	}
}
