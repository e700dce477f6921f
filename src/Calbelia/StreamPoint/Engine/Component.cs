/*
 * Hosts the application's core as a singleton: Start builds it, and the constructor migrates user
 * settings, creates app settings, loads the configuration, and builds the Engine and Music sources
 * plus the device and dialog coordinators. Initialize then processes the first instance's command
 * line on the main form's thread, starts device handling, subscribes to device-manager events and
 * creates the DFU controller; Automate reprocesses command lines passed on by later instances.
 * Device events arrive as a chain: manager subscription, then each new device, then each remote's
 * connection, which records firmware details. Data providers are looked up by "Source.Provider"
 * names, and Dispose tears everything down in a fixed order before saving the configuration.
 */
#region

using Calbelia.Diagnostics;
using Calbelia.Runtime.Remoting;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Device.Core;
using Calbelia.StreamPoint.Engine.Pluggable;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Source.Core;
using Calbelia.StreamPoint.Source.Engine;
using Calbelia.StreamPoint.Source.Music.Engine;
using Calbelia.UI.CommandLine;
using Calbelia.Windows.Forms;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
#endregion

namespace Calbelia.StreamPoint.Engine
{
    public class Component : Disposable, IStreamPoint
    {
        delegate void ProcessCommandLineDelegate(string[] args, bool firstInstance);

        #region Fields
        /// <summary>
        /// Set only by Start, so Instance returns null until Start has run and stays null if the
        /// constructor throws.
        /// </summary>
        [NonSerialized] static Component m_instance;
        [NonSerialized] static Diagnostics.Log.Log Log = new Diagnostics.Log.Log();
        /// <summary>
        /// Single-letter command-line option names; the close option "x" is registered only when
        /// parsing for a non-first instance.
        /// </summary>
        const string ShowMonitorWindowOption = "m";
        const string ShowSettingsWindowOption = "c";
        const string DelayOption = "d";
        const string InstallerOption = "i";
        const string ShowSetupWizardOption = "w";
        const string ShowHardwareSetupWizardOption = "hw";
        const string SilentOption = "s";
        const string CloseStreamPointOption = "x";
        /// <summary>
        /// Separator between the source name and the data provider name in qualified names.
        /// </summary>
        const char Dot = '.';

        /// <summary>
        /// Its StreamPointConfigured flag decides whether the setup wizard runs; it is saved after
        /// the wizard and again during Dispose.
        /// </summary>
        StreamPointConfiguration m_engineConfiguration;

        // Source
        ISourceCollection m_sources;

        /// <summary>
        /// Created only when the first instance's command line is processed, so it stays null until
        /// then; Dispose null-checks it.
        /// </summary>
        TrayIcon m_trayIcon;

        DeviceCoordinator m_deviceCoordinator; 
        /// <summary>
        /// Null until ProcessCommandLineCore runs, which creates and initializes a new coordinator
        /// on every call.
        /// </summary>
        UpdateCoordinator m_updateCoordinator;
        /// <summary>
        /// These two fields are set in CreateSources and are the same objects stored in m_sources
        /// under "Engine" and "Music".
        /// </summary>
        IEngine m_sourceEngineComponent;
        IMusic m_sourceMusicComponent;
        /// <summary>
        /// Both detectors are created in InitializeBeforeSetupWizard, which runs only for the first
        /// instance.
        /// </summary>
        MonitorAssemblyDetector m_monitorAssemblyDetector;
        ComponentTestAssemblyDetector m_componentTestAssemblyDetector;

        // Dialogs
        DialogsCoordinator m_dialogsCoordinator;

        /// <summary>
        /// Changed only by EnterPCControlMode and ExitPCControlMode.
        /// </summary>
        bool m_pcControlModeOn;

        /// <summary>
        /// Created last in Initialize, after the device coordinator and device subscriptions.
        /// </summary>
        DfuController m_dfuController;
        #endregion

        #region Constructors
        public static Component Instance
        {
            get { return m_instance; }
        }

        /// <summary>
        /// Starts the streamPoint.
        /// </summary>
        public static void Start()
        {
            Log.LogMethodEntry();

            m_instance = new Component();
        }

        /// <summary>
        /// Prevents a default instance of the Component class from being created.
        /// </summary>
        protected Component()
        {
            Log.LogMethodEntry();
            try
            {
                bool userSettingsMigrated = false;
                // Migration runs before AppSettings.Create and the configuration load. After a
                // migration the configuration is marked as configured, so ProcessCommandLineCore
                // skips the setup wizard.
                if (UserSettingsMigrator.MigrationNeeded)
                {
                    UserSettingsMigrator.Migrate();
                    userSettingsMigrated = true;
                }
                Log.LogInfo("AppSettings.Create");
                AppSettings.Create();                
                m_engineConfiguration = new StreamPointConfiguration(Calbelia.StreamPoint.Core.Configuration.StreamPointConfigurationFilePath);
                if (userSettingsMigrated)
                {
                    m_engineConfiguration.StreamPointConfigured = true;
                }
                Log.LogInfo("CreateSources");
                // Fills m_sources, which GetDataProvider, InitializeBeforeSetupWizard and Dispose
                // all depend on.
                CreateSources();
                m_deviceCoordinator = new DeviceCoordinator();
                Log.LogInfo("DialogsCoordinator");
                m_dialogsCoordinator = new DialogsCoordinator();
            }
            catch (Exception exception)
            {
                // The error is logged and rethrown, so Start fails and m_instance is not assigned.
                Log.Error(exception);
                throw exception;
            }
            Log.LogMethodExit();
        }
        #endregion
        /// <summary>
        /// The tray icon is hidden first, before any component goes away. The test detector
        /// brackets the teardown: NotifyClosing is sent before the sources are disposed and
        /// NotifyClosed after the configuration is saved and the tray icon is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Log.LogMethodEntry(disposing);
            if (disposing)
            {
                Log.Info("Hiding tray icon");
                if (m_trayIcon != null)
                {
                    m_trayIcon.Hide();
                }

                if (m_monitorAssemblyDetector != null)
                {
                    m_monitorAssemblyDetector.Dispose();
                    m_monitorAssemblyDetector = null;
                }

                if (m_dialogsCoordinator != null)
                {
                    m_dialogsCoordinator.Dispose();
                    m_dialogsCoordinator = null;
                }

                if (m_updateCoordinator != null)
                {
                    m_updateCoordinator.Dispose();
                    m_updateCoordinator = null;
                }

                if (m_componentTestAssemblyDetector != null)
                {
                    m_componentTestAssemblyDetector.NotifyClosing();
                }

                Log.Info("Sources disposal");
                if (m_sources != null)
                {
                    ((IDisposable)m_sources["Music"]).Dispose();
                    ((IDisposable)m_sources["Engine"]).Dispose();
                    m_sources.Clear();
                    m_sources = null;
                }

                Log.Info("Save engine configuration");
                m_engineConfiguration.Save();

                if (m_trayIcon != null)
                {
                    m_trayIcon.Dispose();
                    m_trayIcon = null;
                }

                if (m_componentTestAssemblyDetector != null)
                {
                    m_componentTestAssemblyDetector.NotifyClosed();
                    m_componentTestAssemblyDetector.Dispose();
                    m_componentTestAssemblyDetector = null;
                }
                if (m_dfuController != null)
                {
                    m_dfuController.Dispose();
                    m_dfuController = null;
                }
                // Releases the event receivers registered through this object.
                EventReceiver.Close(this);
            }
            Log.LogMethodExit();
        }

        #region Events
        public event EventHandler PCControlModeEntered;
        public event PromptAnsweredEventHandler PCControlModeExited;
        #endregion

        #region IStreamPoint Members
        public IStreamPointConfiguration Configuration
        {
            get { return m_engineConfiguration; }
        }

        public IUpdateCoordinator UpdateCoordinator
        {
            get { return m_updateCoordinator; }
        }

        public ISourceCollection Sources
        {
            get { return m_sources; }
        }

        public DeviceConfiguration MediaRemoteConfiguration
        {
            // Delegates to the device coordinator created in the constructor.
            get { return m_deviceCoordinator.MediaRemoteConfiguration; }
        }

        public IStreamPointEngine StreamPointEngine
        {
            // Always the static server engine instance, not a field of this object.
            get { return Calbelia.StreamPoint.Server.Engine.Instance; }
        }

        public bool PCControlModeOn
        {
            get { return m_pcControlModeOn; }
        }

        public bool ShuffleMaximizeArtistVariety
        {
            get { return m_sourceMusicComponent.ShuffleMaximizeArtistVariety; }
        }

        /// <summary>
        /// The flag is set before the event is raised, so handlers already see PCControlModeOn as
        /// true; ExitPCControlMode likewise clears it first.
        /// </summary>
        public void EnterPCControlMode()
        {
            m_pcControlModeOn = true;
            RaisePCControlModeEntered(this, EventArgs.Empty);
        }            

        public void ExitPCControlMode(string promptResult)
        {
            m_pcControlModeOn = false;
            RaisePCControlModeExited(this, new PromptAnsweredEventArgs(promptResult));
        }            

        /// <summary>
        /// The name must contain a dot that is not its first character: "Music" and ".Albums" fail
        /// the checks. For example, "Music.Library.Albums" resolves source "Music" and provider
        /// "Library.Albums".
        /// </summary>
        public IDataProvider GetDataProvider(string qualifiedName) 
        {
            Calbelia.Diagnostics.DesignByContract.Require.IsNotEmpty(qualifiedName, "qualifiedName");
            // Check qualified name formatted string
            Calbelia.Diagnostics.DesignByContract.Require.IsTrue(qualifiedName.IndexOf('.') >= 1,
                string.Format("Dataprovider name : '{0}', badly formed", qualifiedName));

            string sourceName = GetSourceName(qualifiedName);
            string dataProviderName = GetDataProviderName(qualifiedName);
            ISource source   = m_sources[sourceName];
            IDataProvider dp = source.DataProviders[dataProviderName];
            return dp;
        }
        #endregion


        public void Initialize(string[] args)
        {
            Log.LogMethodEntry();
            try
            {
                // The command line is processed first because, for the first instance, it
                // initializes the sources, dialogs, setup wizard and tray icon; devices are wired
                // up afterwards.
                ProcessCommandLine(args, true);
                m_deviceCoordinator.Initialize();
                InitCurrentMediaRemoteDevice();
                m_dfuController = new DfuController();
            }
            catch (Exception exception)
            {
                Log.Error(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Used for command lines from a later instance, which may also carry the close option.
        /// </summary>
        public void Automate(string[] args)
        {
            ProcessCommandLine(args, false);
        }

        internal MonitorAssemblyDetector MonitorAssemblyDetector
        {
            get { return m_monitorAssemblyDetector; }
        }

        internal ComponentTestAssemblyDetector ComponentTestAssemblyDetector
        {
            get { return m_componentTestAssemblyDetector; }
        }

        private void InitCurrentMediaRemoteDevice()
        {
            // Register for device creation event.
            IStreamPointEngine engine = StreamPointEngine;
            // Starts a subscription chain: manager subscription leads to OnDeviceManagerSubscribe,
            // which listens for new devices.
            EventReceiver.Get(engine.DeviceManager).Subscribe(OnDeviceManagerSubscribe);
        }
         
        private void OnDeviceManagerSubscribe(object sender, EventArgs args)
        {
            IDeviceManager manager = sender as IDeviceManager;
            EventReceiver receiver = EventReceiver.Get(manager);
            receiver.SubscribeEvent(EventReceiver.Event.NewDevice, OnNewDevice);
        }

        private void OnNewDevice(object sender, EventArgs args)
        {
            IO.IDevice newDevice = (args as NewDeviceArgs).Device;
            // Only this kind of remote gets a connection subscription; every device still goes
            // through the classification below.
            if (newDevice is IAtlantaMediaRemote)
            {
                EventReceiver.Get(newDevice).Subscribe(OnDeviceSubscribe);
            }
            // Formats as four uppercase hex digits, e.g. product id 26 gives "0x001A".
            string productIdString = String.Format("0x{0:X04}", newDevice.ProductId);
            // Checks run in this order, so a device matching several interfaces is reported only
            // under the first one that matches.
            if (newDevice is INavigatorDongle)
            {
                LDMConfiguration.LGT_StreamPoint_NavigatorDongle(productIdString);
            }
            else if (newDevice is IGateway)
            {
                if (newDevice.ProductId == 0)
                {
                    // Only gateways with a zero product id get this fixed string; other device
                    // types keep "0x0000".
                    productIdString = "0xBA01";
                }
                LDMConfiguration.LGT_StreamPoint_Gateway(productIdString);
            }
            else if (newDevice is INavigator)
            {
                LDMConfiguration.LGT_StreamPoint_MediaRemote(productIdString);
            }
        }

        private void OnDeviceSubscribe(object sender, EventArgs args)
        {
            IAtlantaMediaRemote atlanta = sender as IAtlantaMediaRemote;
            EventReceiver.Get(atlanta).SubscribeEvent(EventReceiver.Event.Connected, OnDeviceConnected, true);
        }

        private void OnDeviceConnected(object sender, EventArgs args)
        {
            IAtlantaMediaRemote atlanta = sender as IAtlantaMediaRemote;
            try
            {
                // Records the connected remote's firmware and DFU versions. A disconnect during
                // these calls is ignored; any other error is logged and not rethrown, since this
                // runs inside an event handler.
                RegistryHelper.CurrentMediaRemote.FWVersion = atlanta.FirmwareVersion.ToString();
                RegistryHelper.CurrentMediaRemote.DFUVersion = atlanta.GetDeviceCapabilities().DfuVersion;
            }
            catch (Calbelia.IO.DeviceNotAvailableException) {/*The device was disconnected*/}
            catch (Exception e) { Log.Error(e);}
        }

        #region Private Methods
        private void RaisePCControlModeEntered(Object sender, EventArgs e)
        {
            if (PCControlModeEntered != null)
                PCControlModeEntered(sender, e);
        }

        private void RaisePCControlModeExited(Object sender, PromptAnsweredEventArgs e)
        {
            if (PCControlModeExited != null)
                PCControlModeExited(sender, e);
        }

        /// <summary>
        /// Proccesses the command line.
        /// </summary>
        /// <param name="args">The args.</param>
        /// <param name="firstInstance">True if this is the one running StreamPoint and not a slave program.</param>
        private void ProcessCommandLine(string[] args, bool firstInstance)
        {
            // Marshals onto the main form's thread with BeginInvoke, so the caller returns before
            // the command line is handled. If the form is disposed or already on its thread, the
            // work runs synchronously here.
            Form f = ControlServices.MainForm.Instance;
            if (!f.IsDisposed && f.InvokeRequired)
            {
                f.BeginInvoke(new ProcessCommandLineDelegate(ProcessCommandLineCore),new object[] {args,firstInstance});
            }
            else
            {
                ProcessCommandLineCore(args, firstInstance);
            }
        }

        /// <summary>
        /// Proccesses the command line.
        /// </summary>
        /// <param name="args">The args.</param>
        private void ProcessCommandLineCore(string[] args, bool firstInstance)
        {
            Log.LogMethodEntry(args, firstInstance);

            CommandLineParser commandLine = this.ParseCommandLine(args,firstInstance);
            // A later instance asking to close exits the engine and skips everything else.
            if (! firstInstance && commandLine.Options[CloseStreamPointOption] != null)
            {
                StreamPointEngine.Exit();
                return;
            }
            // Blocks until the installer process exits.
            if (commandLine.Options[InstallerOption] != null)
            {
                WaitForMasterInstallerCompletion();
            }
            if (firstInstance)
            {                
                InitializeBeforeSetupWizard();
            }
            // The wizard is shown once; the flag is saved right away so a later crash does not
            // bring it back.
            if (!m_engineConfiguration.StreamPointConfigured)
            {
                ShowSetupWizard();
                m_engineConfiguration.StreamPointConfigured = true;
                m_engineConfiguration.Save();
            }
            m_updateCoordinator = new UpdateCoordinator();
            m_updateCoordinator.Initialize();
            if (firstInstance)
            {
                m_trayIcon = new TrayIcon();
            }
            // The silent option suppresses only the windows requested on the command line; the
            // first-run setup wizard above still appears.
            if (commandLine.Options[SilentOption] == null)
            {
                if (commandLine.Options[ShowMonitorWindowOption] != null)
                {
                    // The option's value is passed to the monitor form as keystrokes.
                    ShowMonitorForm(commandLine.Options[ShowMonitorWindowOption].ToString());
                }

                if (commandLine.Options[ShowSettingsWindowOption] != null)
                {
                    ShowSettings(commandLine.Options[ShowSettingsWindowOption].ToString());
                }

                if (commandLine.Options[ShowSetupWizardOption] != null)
                {
                    ShowSetupWizard();
                }
                if (commandLine.Options[ShowHardwareSetupWizardOption] != null)
                {
                    ShowHardwareSetupWizard();
                }
            }

            Log.LogMethodExit();
        }

        /// <summary>
        /// Parses the command line.
        /// </summary>
        /// <param name="args">The args.</param>
        /// <param name="firstInstance">True if this is the one running StreamPoint and not a slave program.</param>
        /// <returns></returns>
        private CommandLineParser ParseCommandLine(string[] args, bool firstInstance)
        {
            // Each call builds a fresh parser, so options from one command line never carry over
            // to the next.
            CommandLineParser commandLine = new CommandLineParser();
            commandLine.AddAllowedOption(ShowMonitorWindowOption, CommandLineOptionType.Strict);
            commandLine.AddAllowedOption(ShowSettingsWindowOption, CommandLineOptionType.Strict);
            commandLine.AddAllowedOption(DelayOption, CommandLineOptionType.Strict);
            commandLine.AddAllowedOption(InstallerOption, CommandLineOptionType.Strict);
            commandLine.AddAllowedOption(ShowSetupWizardOption, CommandLineOptionType.Strict);
            commandLine.AddAllowedOption(ShowHardwareSetupWizardOption, CommandLineOptionType.Strict);
            commandLine.AddAllowedOption(SilentOption, CommandLineOptionType.Strict);
            if (! firstInstance)
            {
                commandLine.AddAllowedOption(CloseStreamPointOption, CommandLineOptionType.Strict);
            }
            commandLine.Parse(args);
            return commandLine;
        }

        private void InitializeBeforeSetupWizard()
        {
            Log.MethodEntry();
            // NotifyOpening and NotifyOpened bracket source and dialog initialization.
            m_componentTestAssemblyDetector = new ComponentTestAssemblyDetector();
            m_componentTestAssemblyDetector.NotifyOpening();

            // Every source is initialized before the dialogs coordinator.
            foreach (ISource source in m_sources)
            {
                source.Initialize();
            }

            m_dialogsCoordinator.Initialize();
            
            m_monitorAssemblyDetector = new MonitorAssemblyDetector();

            m_componentTestAssemblyDetector.NotifyOpened();
            LDMConfiguration.LGT_StreamPoint_Language(RegistryHelper.GetUpdaterLanguage());
            Log.MethodExit();
        }

        private void CreateSources()
        {
            Log.MethodEntry();
            m_sources = new SourceCollection();

            // The Engine source is created and added first; both sources receive this component.
            m_sourceEngineComponent = new Source.Engine.Component(Calbelia.StreamPoint.Core.Configuration.SourceEngineConfigurationFilePath, this);
            m_sources.Add("Engine", m_sourceEngineComponent);
            m_sourceMusicComponent = Source.Music.Engine.Component.Create(
                Calbelia.StreamPoint.Core.Configuration.MusicConfigurationFilePath,
                Calbelia.StreamPoint.Core.Configuration.MusicUserFilePath,
                new FilePersistence(), this);
            // Runs after the music component is created and before it is added to the collection.
            AppSettings.ValidateMusicRepositoryXml();
            m_sources.Add("Music", m_sourceMusicComponent);
            Log.MethodExit();
        }

        protected string GetDataProviderName(string qualifiedName)
        {
            // Rejoins every segment after the first with dots, so "a.b.c" gives "b.c"; a trailing
            // dot as in "a." gives an empty name.
            string [] splitterBloc = qualifiedName.Split(Dot);
            string dataProviderName = string.Empty;
            for (int i = 1; i < splitterBloc.Length; i++)
            {
                string dot = (i < (splitterBloc.Length - 1)) ? "." : "";
                dataProviderName += splitterBloc[i] + dot;
            }

            return dataProviderName;
        }

        protected string GetSourceName(string qualifiedName)
        {
            // Text before the first dot, e.g. "Music" from "Music.Library.Albums".
            string [] splitterBloc = qualifiedName.Split(Dot);
            return splitterBloc[0];
        } 

        private void ShowSetupWizard()
        {
            m_dialogsCoordinator.ShowSetupWizard();
        }

        private void ShowHardwareSetupWizard()
        {
            m_dialogsCoordinator.ShowHardwareSetupWizard();
        }


        internal void ShowSettingsDialog()
        {
            // Opens the first settings page.
            ShowSettings("0");
        }

        private void ShowSettings(string args)
        {
            // An empty argument or "true" in any case gives page 0, "3" gives page 3, and text
            // that does not parse or exceeds the Int16 range is swallowed and also gives page 0.
            int page = 0;
            if (args.Length > 0)
            {
                try
                {
                    if (args.ToLower() != "true")
                    {
                        page = Convert.ToInt16(args);
                    }
                }
                catch 
                {
                }
            }
            m_dialogsCoordinator.ShowSettingsDialog(page);
        }

        private void ShowMonitorForm()
        {
            // Opens the monitor form without keystrokes.
            ShowMonitorForm("");
        }

        private void ShowMonitorForm(string keyStrokes)
        {
            m_monitorAssemblyDetector.ShowMonitorForm(keyStrokes);
        }

        /// <summary>
        /// Without a matching installer process it returns at once; otherwise it polls once a
        /// second on the calling thread with no timeout.
        /// </summary>
        private void WaitForMasterInstallerCompletion()
        {
            Calbelia.Diagnostics.Process process = GetMasterInstallerProcess();
            if (process == null)
            {
                return;
            }

            while (! process.HasExited)
            {
                System.Threading.Thread.Sleep(1000);
            }
        }

        private Calbelia.Diagnostics.Process GetMasterInstallerProcess()
        {
            try
            {
                // Returns the first process found by path whose main window title matches; if
                // process information is unavailable, null is returned and no wait occurs.
                foreach (Calbelia.Diagnostics.Process process in Calbelia.Diagnostics.Process.GetProcessesByPath("Setup.exe"))
                {
                    if (process.MainWindowTitle == "Calbelia Software Setup")
                    {
                        return process;
                    }
                }
            }
            catch (ProcessNotAvailableException)
            {
            }
            return null;
        }  
        #endregion

    }
}
