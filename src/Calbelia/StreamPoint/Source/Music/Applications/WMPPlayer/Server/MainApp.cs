/*
 * Entry point of the engine process. The static constructor routes fatal exceptions to the default
 * application handler instead of throwing them. Main publishes the engine, initializes it, starts
 * the memory trimmer and runs a Windows Forms message loop until Application.Exit is called, then
 * disposes the engine. An AlreadyPublishedException makes this process log that it runs as a
 * client and return without a loop.
 */
namespace Calbelia.StreamPoint.Source.Music.Applications.WMPPlayer.Server
{
	using System;
	using System.Threading;
	using System.Globalization;
	using System.Windows.Forms;
	using Microsoft.Win32;

	using Calbelia.StreamPoint.Source.Music.Applications;
	using Calbelia.StreamPoint.Base;
	using Calbelia.StreamPoint.Source.Music.Applications.WMPPlayer;

	using Calbelia.Diagnostics;
	using Calbelia.Diagnostics.Log;
	using Calbelia.Runtime.Configuration;
	using Calbelia.Win32;

	public class MainApp
	{
        [NonSerialized]
        private static Calbelia.Diagnostics.Log.Log  Log = new Calbelia.Diagnostics.Log.Log();

		static MainApp()
		{
            // Do not show popup messages (Add in front of wmp server).
			FatalException.DontThrow = true;
			FatalException.Occured += new FatalExceptionHandler(FatalException.DefaultApplicationFatalExceptionHandler);
		}

		/// <summary>
		/// Runs the main thread in a single-threaded COM apartment. engine.Initialize creates the
		/// player COM object on this thread, and Application.Run pumps its messages.
		/// </summary>
		[STAThread]
		static void Main()
		{
            Log.LogMethodEntry();
            try
            {
                try
                {
                    // Will throw AlreadyPublishedException if already running on the Engine mode
				    WMPPlayerEngine.Start();
                    Log.LogInfo("Running as server");

				    WMPPlayerEngine engine = WMPPlayerEngine.Instance;
				    try
				    {
					    engine.Initialize();
						ActiveMemoryTrimmer.Start();
						Application.Run();
				    }
				    finally
				    {
					    if ( engine != null )
						    engine.Dispose();
				    }
                }
                catch ( Calbelia.Runtime.Remoting.AlreadyPublishedException )
                {
                    Log.LogInfo("Running as client");
                }
                catch ( Exception e )
                {
                    Log.Error(e);
                }
            }
            finally
            {
                Log.LogMethodExit();
            }
		}

		#region Methods
		/// <summary>
		/// Set the proper culture information in the current UI Thread
		/// </summary>
		static void SetCulture()
		{
            // Builds the culture from the name the registry helper returns and applies it only to
            // the calling thread's UI culture.
            CultureInfo cultureInfo = new CultureInfo(RegistryHelper.GetCurrentCultureValue());
			Thread.CurrentThread.CurrentUICulture = cultureInfo;
		}
		#endregion Methods
	}
}
