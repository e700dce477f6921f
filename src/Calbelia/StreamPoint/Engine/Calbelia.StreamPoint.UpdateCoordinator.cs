/*
 * Launches an external updater program from the application's folder, either on request or once,
 * some minutes after startup. The startup launch happens only when automatic checks are on and the
 * stored interval of days has passed. Initialize must run first: it creates the timer that
 * StartScheduler and StopScheduler use, then asks the opt-in question, whose answer sets the
 * update mode that PerformInitialCheck reads. Each check stops the timer, and a successful launch
 * saves the time of the check in the configuration.
 */
namespace Calbelia.StreamPoint.Engine
{
    using System;
    using System.Timers;
    using System.Xml.XPath;
    using Calbelia.StreamPoint.Win32;
    using Core.UI;
using Diagnostics.Log;

    public class UpdateCoordinator :  Disposable, Calbelia.StreamPoint.Core.IUpdateCoordinator 
    {
        internal UpdateCoordinator()
        {
            
        }

        public void Initialize()
        {
            Log.MethodEntry();
            InitialiazeTimer();
            // Runs before the initial check, so the mode chosen in the dialog decides whether the
            // timer starts.
            OptIn();
            PerformInitialCheck();
        }

        public void CheckForUpdateOnButtonClick()
        {
            Log.MethodEntry();
            CheckForUpdate(StreamPointConfiguration.ForButtonClickCommandArguments);
        }

        public void CheckForUpdateOnMenuClick()
        {
            Log.MethodEntry();
            CheckForUpdate(StreamPointConfiguration.ForMenuClickCommandArguments);
        }

        public void CheckForUpdateOnAutomaticUpdate()
        {
            Log.MethodEntry();
            CheckForUpdate(StreamPointConfiguration.ForAutomaticCommandArguments);
        }

        private void CheckForUpdate(string argumentFormatString)
        {
            Log.MethodEntry();
            // Stopping the timer first means it cannot launch a second check after this one.
            StopScheduler(); 

            try
            {
                string executablePath = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\" + StreamPointConfiguration.UpdateCommand;
                // The format string receives the updater language as {0}, this assembly's version
                // as {1} and the current remote's DFUVersion as {2}.
                string arguments = string.Format(argumentFormatString, Calbelia.StreamPoint.Base.RegistryHelper.GetUpdaterLanguage(),
                    System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(), Calbelia.StreamPoint.Base.RegistryHelper.CurrentMediaRemote.DFUVersion);
                System.Diagnostics.Process p = new System.Diagnostics.Process();
                p.StartInfo = new System.Diagnostics.ProcessStartInfo(executablePath, arguments);
                p.StartInfo.UseShellExecute = false;
                // The process starts without being waited on.
                p.Start();
                // Stored as an OLE Automation date and saved only after Start succeeds; a failed
                // launch keeps the previous date.
                StreamPointConfiguration.LastCheckDate = DateTime.Now.ToOADate();
                StreamPointConfiguration.Save();
            }
            catch (System.Exception)
            {
                // Any exception from building the path or arguments, or from starting the process,
                // ends here.
                System.Windows.Forms.MessageBox.Show(Calbelia.StreamPoint.Core.UI.Resources.CalbeliaUpdaterFileAccessError, Calbelia.StreamPoint.Core.UI.Resources.MessageBoxCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            finally
            {
                Log.MethodExit();
            }
        }

        public bool IsAdminstrator()
        {
            Log.MethodEntry();
            return AccountPermissions.IsAdminstrator(AccountPermissions.GetCurrentToken());
        }

        public void OptIn()
        {
            Log.MethodEntry();
            // Asked once and only of administrators: either answer clears OptInRequired, and
            // anything but Yes, such as closing the dialog, turns automatic checks off.
            if (StreamPointConfiguration.OptInRequired && IsAdminstrator())
            {
                UpdateOptIn form = new UpdateOptIn();
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
                {
                    StreamPointConfiguration.OptInRequired = false;
                    StreamPointConfiguration.UpdateMode = Calbelia.StreamPoint.Core.StreamPointUpdateMode.AutomaticallyCheck;
                    StreamPointConfiguration.Save();
                }
                else
                {
                    StreamPointConfiguration.OptInRequired = false;
                    StreamPointConfiguration.UpdateMode = Calbelia.StreamPoint.Core.StreamPointUpdateMode.DoNotCheck;
                    StreamPointConfiguration.Save();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            Log.Info(string.Format("{0}.Dispose({1})", GetType().FullName, disposing));
            if (disposing)
            {
                if (m_afterLaunchUpdateTimer != null)
                {
                    m_afterLaunchUpdateTimer.Stop();
                    m_afterLaunchUpdateTimer.Dispose();
                    m_afterLaunchUpdateTimer = null;
                }
            }
        }

        #region Private

        private Timer m_afterLaunchUpdateTimer;

        private StreamPoint.Engine.Component StreamPoint { get { return global::Calbelia.StreamPoint.Engine.Component.Instance; } }
        private StreamPointConfiguration StreamPointConfiguration { get { return StreamPoint.Configuration as StreamPointConfiguration; } }

        private void PerformInitialCheck()
        {
            Log.MethodEntry();

            if (StreamPointConfiguration.UpdateMode == Calbelia.StreamPoint.Core.StreamPointUpdateMode.AutomaticallyCheck)
            {
                StartScheduler();
            }

        }

        private void StartScheduler()
        {
            Log.MethodEntry();

            // Non-administrators never get the automatic check.
            if (!(IsAdminstrator()))
                return;

            if (StreamPointConfiguration.UpdateMode == Calbelia.StreamPoint.Core.StreamPointUpdateMode.AutomaticallyCheck)
            {
                
                m_afterLaunchUpdateTimer.Start();
            }
            else
            {
                StopScheduler();
            }
        }

        private void StopScheduler()
        {
            Log.MethodEntry();

            m_afterLaunchUpdateTimer.Stop();
        }

        private void UpdateNow()
        {
            Log.MethodEntry();

            // Example: a last check at 15:00 on day D with a 7-day interval gives D+7 at 15:00;
            // Today is midnight, so D+7 does not qualify and D+8 does.
            if (DateTime.Compare(DateTime.Today, DateTime.FromOADate(StreamPointConfiguration. LastCheckDate).AddDays(StreamPointConfiguration.CheckEverySoManyDays)) >= 0)
            {
                CheckForUpdateOnAutomaticUpdate();
            }
        }

        private void InitialiazeTimer()
        {
            Log.MethodEntry();

            m_afterLaunchUpdateTimer = new Timer();
            // Converts minutes to milliseconds, so 5 minutes gives 300000.
            m_afterLaunchUpdateTimer.Interval = 60000 * StreamPointConfiguration.OnStartupCheckAfterSoManyMinutes;
            m_afterLaunchUpdateTimer.Elapsed += new ElapsedEventHandler(m_timer_Elapsed);
            // Created stopped; StartScheduler starts it.
            m_afterLaunchUpdateTimer.Enabled = false;
        }

        void m_timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            Log.MethodEntry();

            // System.Timers.Timer raises Elapsed on a thread-pool thread; stopping and disposing
            // the timer here makes it fire only once before the date test runs.
            m_afterLaunchUpdateTimer.Stop();
            m_afterLaunchUpdateTimer.Dispose();
            UpdateNow();
        }

        [NonSerialized]
        private static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();

        #endregion
    }
}
