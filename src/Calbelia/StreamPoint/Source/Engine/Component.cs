/*
 * Builds the source engine from a configuration file path and a host system, and exposes a sound
 * controller, states, actions and configuration to that host. One AudioOutputs list is created and
 * shared: it is registered as a data provider and also handed to a new SoundController. The
 * constructor only creates the controller, so Initialize must be called afterwards to run its
 * Init. RegisterDevice then passes a device's remote control to the controller and registers the
 * menu, volume and keystroke commands with the given command manager. Disposing releases the
 * controller and writes the configuration back.
 */
namespace Calbelia.StreamPoint.Source.Engine
{
    using System;

    using Calbelia.Diagnostics.DesignByContract;

    using Calbelia.StreamPoint.Base;
    using Calbelia.StreamPoint.Base.Actions;
    using Calbelia.StreamPoint.Core;

    using Calbelia.StreamPoint.Device.Core;
    using Calbelia.StreamPoint.Source.Core;
    using Calbelia.StreamPoint.Source.Engine.Commands;
    using Calbelia.StreamPoint.Source.Engine.DataProviders;
    using Calbelia.StreamPoint.Xml;


    /// <summary>
    /// The component must expose its Action class
    /// </summary>
    public class Component : AbstractSource, IEngine
    {
        [NonSerialized]
        static private Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();

        /// <summary>
        /// The host system given at construction; it is only used when building the action
        /// collection.
        /// </summary>
        private IStreamPoint m_streamPoint;
        private ISoundController m_soundController;
        private ISourceConfiguration m_xmlConfiguration;
        /// <summary>
        /// Named data providers: the AudioOutputs list under its Name and a
        /// ChangeDynamicDisplayMenu provider.
        /// </summary>
        private IDataProviderCollection m_dataProviders;
        /// <summary>
        /// One state collection lives as long as the component, so States and every SystemActions
        /// built by Actions share it.
        /// </summary>
        private SystemStates m_states;

        public Component(string configurationFilePath, IStreamPoint streamPoint)
        {
            Log.MethodEntry();
            Log.Info("This is Source.Engine.Component constructor");

            // These checks come before any field is assigned or the configuration is loaded, so
            // invalid arguments are rejected with nothing built; the path is checked for null
            // before it is checked for emptiness.
            Require.IsNotNull(streamPoint);
            Require.IsNotNull(configurationFilePath);
            Require.IsNotEmpty(configurationFilePath);

            m_streamPoint = streamPoint;
            m_xmlConfiguration = new SourceEngineConfiguration(configurationFilePath);
            m_states = new SystemStates();

            // The same instance goes to the data provider collection and to the sound controller,
            // so consumers of the provider read the very list the controller works on.
            AudioOutputs audioOutputs = new AudioOutputs(this);
            m_dataProviders = new DataProviderCollection();
            m_dataProviders.Add(AudioOutputs.Name, audioOutputs);
            m_dataProviders.Add(ChangeDynamicDisplayMenu.Name, new ChangeDynamicDisplayMenu(this));

            // The configuration field was just created as a SourceEngineConfiguration, so this
            // cast yields a non-null object here.
            m_soundController = new SoundController(audioOutputs, m_xmlConfiguration as SourceEngineConfiguration);

            Log.MethodExit();
        }

        /// <summary>
        /// Only an explicit dispose (disposing true) touches managed members: the controller is
        /// disposed first and the configuration saved after; a call with false only logs.
        /// </summary>
        protected override void Dispose (bool disposing)
        {
            Log.Info(string.Format("{0}.Dispose({1})", this.GetType().FullName, disposing));
            if (disposing)
            {
                m_soundController.Dispose();
                m_xmlConfiguration.Save();
            }
        }

        public ISoundController SoundController
        {
            get
            {
                return m_soundController;
            }
        }

        public ActionItemCollection Actions
        {
            get
            {
                // A new SystemActions is built on every read, each sharing the host, the sound
                // controller and the one state collection.
                return new SystemActions (m_streamPoint, this.SoundController, m_states);
            }
        }

        public StateCollection States
        {
            get
            {
                return m_states;
            }
        }

        /// <summary>
        /// This method called by the <see cref="StreamPointController"/> to allow init done automatically.
        /// </summary>
		public void Initialize ()
		{
			// The constructor never calls Init, so this is the one place that runs it on the sound
			// controller.
			m_soundController.Init ();
		}

        /// <ContractInformation>
        /// <Contract final="true">The ISourceConfiguration instance that allows to manage the source component's configuration.</Contract>
        /// </ContractInformation>
        public ISourceConfiguration Configuration
        {
            get
            {
                return m_xmlConfiguration;
            }
        }

        /// <ContractInformation>
        /// <Contract final="true">A IDataProviderCollection instance containing all the data providers that are part of a SystemModel.</Contract>
        /// </ContractInformation>
        public IDataProviderCollection DataProviders
        {
            get
            {
                return m_dataProviders;
            }
        }

        public event EventHandler Ready;

        /// <summary>
        /// Stores the three collaborators, hands the remote control to the sound controller, then
        /// registers one command object per command id. Only the volume, mute and output-enable
        /// commands also receive the sound controller; the others work through the prompt provider
        /// and the remote control alone.
        /// </summary>
        public void RegisterDevice(IDevice device, ICommandManager commandManager, IPromptProvider promptProvider, IMediaRemoteControl mediaRemoteControl)
        {
            m_commandManager = commandManager;
            m_promptProvider = promptProvider;
            m_mediaRemoteControl = mediaRemoteControl;
            // Done before any command is added, so the controller already holds the remote control
            // when the commands that use it are registered.
            m_soundController.RegisterDevice(m_mediaRemoteControl);
            
            commandManager.Add(ItemVolumeUp.CommandId, new ItemVolumeUp(promptProvider, mediaRemoteControl, m_soundController));
            commandManager.Add(ItemVolumeDown.CommandId, new ItemVolumeDown(promptProvider, mediaRemoteControl, m_soundController));
            commandManager.Add(ItemMute.CommandId, new ItemMute(promptProvider, mediaRemoteControl, m_soundController));
			commandManager.Add(ChangeSleepTimeout.CommandId, new ChangeSleepTimeout(promptProvider, mediaRemoteControl));
            commandManager.Add(ChangeArtistView.CommandId, new ChangeArtistView(promptProvider, mediaRemoteControl));
            commandManager.Add(ChangeKeypadBacklight.CommandId, new ChangeKeypadBacklight(promptProvider, mediaRemoteControl));
            commandManager.Add(ChangeLcdDisplayLight.CommandId, new ChangeLcdDisplayLight(promptProvider, mediaRemoteControl));
            commandManager.Add(ChangeContrast.CommandId, new ChangeContrast(promptProvider, mediaRemoteControl));
            commandManager.Add(EnableOrDisableAudioOutput.CommandId, new EnableOrDisableAudioOutput(promptProvider, mediaRemoteControl, m_soundController));
            commandManager.Add(GlobalVolumeDown.CommandId, new GlobalVolumeDown(promptProvider, mediaRemoteControl, m_soundController));
            commandManager.Add(GlobalVolumeUp.CommandId, new GlobalVolumeUp(promptProvider, mediaRemoteControl, m_soundController));
            commandManager.Add(Mute.CommandId, new Mute(promptProvider, mediaRemoteControl, m_soundController));
            commandManager.Add(GoBack.CommandId, new GoBack(promptProvider, mediaRemoteControl));
            commandManager.Add(JumpToHomeMenu.CommandId, new JumpToHomeMenu(promptProvider, mediaRemoteControl));
            commandManager.Add(JumpToDJListMenu.CommandId, new JumpToDJListMenu(promptProvider, mediaRemoteControl));
            commandManager.Add(JumpToRoomsMenu.CommandId, new JumpToRoomsMenu(promptProvider, mediaRemoteControl));
            commandManager.Add(KeystrokeMute.CommandId, new KeystrokeMute(promptProvider, mediaRemoteControl));
            commandManager.Add(KeystrokeNext.CommandId, new KeystrokeNext(promptProvider, mediaRemoteControl));
            commandManager.Add(KeystrokePlayPause.CommandId, new KeystrokePlayPause(promptProvider, mediaRemoteControl));
            commandManager.Add(KeystrokeVolumeDown.CommandId, new KeystrokeVolumeDown(promptProvider, mediaRemoteControl));
            commandManager.Add(KeystrokeVolumeUp.CommandId, new KeystrokeVolumeUp(promptProvider, mediaRemoteControl));
            commandManager.Add(KeystrokePrevious.CommandId, new KeystrokePrevious(promptProvider, mediaRemoteControl));
            commandManager.Add(TestCommand.CommandId, new TestCommand(promptProvider, mediaRemoteControl));
            commandManager.Add(OpenShortcut.CommandId, new OpenShortcut(promptProvider, mediaRemoteControl));
            commandManager.Add(OpenGrandFather.CommandId, new OpenGrandFather(promptProvider, mediaRemoteControl));
        }

        public XmlVarNode GetConfigXml()
        {
            return null;
        }

        private void RaiseReady()
        {
            // With no subscribers the delegate is null, so raising is skipped.
            if (this.Ready == null)
            {
                return;
            }

            this.Ready(this, EventArgs.Empty);
        }
    }
}
