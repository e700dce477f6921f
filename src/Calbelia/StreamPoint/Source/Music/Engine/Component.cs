/*
 * Builds and runs the music source. The constructor only creates the configuration, repository,
 * data providers, states and actions. Initialize then wires system, power and device-manager
 * events, loads and prunes the repository, and builds the player and library coordinators,
 * aggregator, sequencer and streaming notifier before it starts aggregating automatic libraries.
 * RegisterDevice must come after Initialize, because the commands it registers share the
 * repository, sequencer and notifier. Aggregation events from the library coordinator update the
 * synchronizing state and are raised again to this component's subscribers, and a counter of
 * libraries still aggregating decides when Ready fires.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Threading;

using Microsoft.Win32;
using Calbelia.IO;
using Calbelia.Runtime.Remoting;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Base.Actions;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Device.Core;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Source.Core;
using Calbelia.StreamPoint.Source.Engine;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.Win32;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
	/// <summary>
    /// Component implementation object for the Music part engine.
    /// </summary>
    public class Component: AbstractSource, IMusic
    {
        /// <summary>
        /// Configuration loaded from the path given to Create. It is exposed through Configuration
        /// and wrapped by m_configurationFactory.
        /// </summary>
        private ISourceConfiguration m_xmlConfiguration;
        /// <summary>
        /// Wraps the XML configuration; ShuffleMaximizeArtistVariety reads and writes its value
        /// through this factory's Configuration.
        /// </summary>
        private IConfigurationFactory m_configurationFactory;
        /// <summary>
        /// Built over the configuration factory and this component; during Initialize it supplies
        /// the application collection and the supported-file list.
        /// </summary>
        private ServiceFactory m_serviceFactory;
        /// <summary>
        /// Number of libraries in the current aggregation pass that have not yet finished or been
        /// canceled. ResetReady sets it, UpdateReady decrements it, and Ready fires when it reaches
        /// zero. Example: two automatic libraries set it to 2; the first finish leaves 1 and raises
        /// nothing, and a later cancel leaves 0 and raises Ready.
        /// </summary>
        private int m_aggregatingLibraryCount;

        /// <summary>
        /// Backing delegate for Ready. InitializeRepository raises it once after loading, and
        /// UpdateReady raises it each time the aggregation counter reaches zero.
        /// </summary>
        private event EventHandler m_readyEvent;

        /// <summary>
        /// Created in InitializeComponentCore and shared with the commands registered in
        /// RegisterDevice; its SyncRoot guards both stop paths below.
        /// </summary>
        private IMusicSequencer m_sequencer;
        private IStreamingNotifier m_streamingNotifier;
        private IMusicPlayerCoordinator m_playerCoordinator;
        private IMusicLibraryCoordinator m_libraryCoordinator;
        /// <summary>
        /// Runs library aggregation at lowest thread priority; Dispose releases it after the player
        /// coordinator.
        /// </summary>
        private IAggregator m_aggregator;
        private IMusicApplicationCollection m_applications;
        private IMusicFileCollection m_supportedFiles;
        private IFilePersistence m_filePersistence;
        private IMusicRepository m_repository;
        /// <summary>
        /// Taken from the "Engine" source in InitializeComponentCore; it serves mute updates, PC
        /// control mode and the sound testers.
        /// </summary>
        private ISoundController m_soundController;
        private IStreamPoint m_streamPoint;
        private MusicActions m_actions;
        private MusicStates m_states;
        private IDataProviderCollection m_dataProviders;

        /// <summary>
        /// A single log shared by every instance of this class.
        /// </summary>
        [NonSerialized]
        private static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();

        /// <summary>
        /// Only stores collaborators and creates parts that need no running subsystem; all event
        /// wiring and coordinator construction waits for Initialize.
        /// </summary>
        private Component(string configurationFilePath, string repositoryPath, IFilePersistence filePersistence, IStreamPoint streampoint)
        {
            m_streamPoint = streampoint;
            m_filePersistence = filePersistence;

            CreateConfiguration(configurationFilePath);
            // Must come before CreateDataProviders, because each data provider is handed
            // m_repository.
            CreateRepository(repositoryPath);
            CreateDataProviders();
            CreateStates();
            CreateActions();
        }

        /// <summary>
        /// The only way to obtain an instance. The caller must then call Initialize before
        /// aggregating or playing, and RegisterDevice after Initialize.
        /// </summary>
        public static IMusic Create(string configurationFilePath, string repositoryPath,
            IFilePersistence filePersistence, IStreamPoint streampoint)
        {
            return new Component(configurationFilePath, repositoryPath, filePersistence, streampoint);
        }

        /// <summary>
        /// Calls Shutdown on both the dispose and finalizer paths. Only when disposing, it detaches
        /// every handler and releases the library coordinator before the player coordinator. The
        /// remaining parts are released in a finally block, so an exception from the player
        /// coordinator still lets them go.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Log.Info(String.Format("{0}.Dispose({1})", GetType().FullName, disposing));

            // Placed before the early return so that aggregation is canceled even when disposing
            // is false.
            Shutdown();

            // Only the disposing path touches other managed objects.
            if (!disposing) return;

            UnsubscribeToSystemEvents();

            if (m_streamPoint != null)
            {
                m_streamPoint.PCControlModeEntered -= OnPCControlModeEntered;
                m_streamPoint.PCControlModeExited -= OnPCControlModeExited;
            }

            // Detached before the notifier is disposed further down, so prompt answers no longer
            // reach it.
            if (m_mediaRemoteControl != null)
            {
                m_mediaRemoteControl.NonBlockingPromptBoxAnsweredByTheUser -= m_streamingNotifier.OnNonBlockingPromptAnsweredByTheUser;
                m_mediaRemoteControl = null;
            }

            if (m_device != null)
            {
                m_device.Idle -= OnDeviceIdle;
                m_device.PoweringOff -= OnDevicePoweringOff;
                m_device.PoweredOn -= OnDevicePoweredOn;
                m_device = null;
            }

            if (m_repository != null)
            {
                m_repository.Changed -= OnRepositoryChanged;
            }

            // First, release libraries because library events 
            // should be processed before to dispose player otherwise 
            // lock situation may happen.
            if (m_libraryCoordinator != null)
            {
                m_libraryCoordinator.AggregationAdded -= OnAggregationAdded;
                m_libraryCoordinator.AggregationStarted -= OnAggregationStarted;
                m_libraryCoordinator.AggregationCanceled -= OnAggregationCanceled;
                m_libraryCoordinator.AggregationFinished -= OnAggregationFinished;
                m_libraryCoordinator.Dispose();
                m_libraryCoordinator = null;
            }

            // The finally block releases the aggregator, sequencer, notifier and applications even
            // if disposing the player coordinator throws.
            try
            {
                // Release the Player (may trigger some library events)
                if (m_playerCoordinator != null)
                {
                    m_playerCoordinator.Dispose();
                    m_playerCoordinator = null;
                }
            }
            finally 
            {
                // Second, release the rest of the components

                if (m_aggregator != null)
                {
                    m_aggregator.Dispose();
                    m_aggregator = null;
                }

                if (m_sequencer != null)
                {
                    m_sequencer.Dispose();
                    m_sequencer = null;
                }

                if (m_streamingNotifier != null)
                {
                    m_streamingNotifier.Dispose();
                    m_streamingNotifier = null;
                }

                // Every application in the collection must implement IDisposable; otherwise the
                // cast throws InvalidCastException and stops the loop.
                if (m_applications != null)
                {
                    foreach (IMusicApplication application in m_applications) 
                    {
                        ((IDisposable)application).Dispose();
                    }
                }

                EventReceiver.Close(this); 
            }
        }

        public ActionItemCollection Actions
        {
            get { return m_actions; }
        }

        public StateCollection States
        {
            get { return m_states; }
        }

        /// <summary>
        /// Order matters here. Applications are created before InitializeRepository because
        /// IsSourceActive queries them. Supported files are retrieved before
        /// InitializeComponentCore because the player coordinator takes them. The coordinator
        /// handlers exist before AggregateAllAutomatic starts any pass.
        /// </summary>
        public void Initialize()
        {
            m_streamPoint.PCControlModeEntered += OnPCControlModeEntered;
            m_streamPoint.PCControlModeExited += OnPCControlModeExited;

            // Uses m_states, so it depends on the constructor having run CreateStates.
            SubscribeToSystemEvents();
            // Starts a subscription chain. Once the device manager is subscribed, new-device
            // events are watched, and navigator dongles are then followed until they disconnect.
            EventReceiver.Get(((IDeviceEngine)StreamPointEngine.Instance).DeviceManager).Subscribe(OnDeviceManagerSubscribe);
            CreateApplications();
            InitializeRepository();
            RetrieveSupportedFiles();
            InitializeComponentCore();
            InitializeLDM();

            // The counter is set before aggregation starts, so each finish or cancel event counts
            // down against this pass's number of automatic libraries.
            ResetReady(m_applications.AutomaticLibraries.Count);
            m_libraryCoordinator.AggregateAllAutomatic();
        }

        public IDataProviderCollection DataProviders
        {
            get { return m_dataProviders; }
        }

        public ISourceConfiguration Configuration
        {
            get { return m_xmlConfiguration; }
        }

        /// <summary>
        /// Subscribers hear once after the repository loads and again whenever an aggregation pass
        /// has ended for every library counted by ResetReady.
        /// </summary>
        public event EventHandler Ready
        {
            add { m_readyEvent += value; }
            remove { m_readyEvent -= value; }
        }

        /// <summary>
        /// Stores the device services and registers each music command under its CommandId. Most
        /// commands get the repository, sequencer and notifier; ChangeShuffleMode and the shuffle
        /// variants also receive this component. It must run after Initialize, because m_sequencer
        /// and m_streamingNotifier are created there and are used both by the commands and by the
        /// handler bound at the end.
        /// </summary>
        public void RegisterDevice(Calbelia.StreamPoint.Device.Core.IDevice device, ICommandManager commandManager, 
            IPromptProvider promptProvider, IMediaRemoteControl mediaRemoteControl)
        {
            m_device = device;
            m_commandManager = commandManager;
            m_promptProvider = promptProvider;
            m_mediaRemoteControl = mediaRemoteControl;
            commandManager.Add(Commands.AppendToDJList.CommandId, new Commands.AppendToDJList(promptProvider, mediaRemoteControl, m_repository, m_sequencer, m_streamingNotifier));
            commandManager.Add(Commands.ChangeShuffleMode.CommandId, new Commands.ChangeShuffleMode(promptProvider, mediaRemoteControl, this));
            commandManager.Add(Commands.PlayRadio.CommandId, new Commands.PlayRadio(promptProvider, mediaRemoteControl, m_repository, m_sequencer, m_streamingNotifier));
            commandManager.Add(Commands.PlayWithinDJList.CommandId, new Commands.PlayWithinDJList(promptProvider, mediaRemoteControl, m_repository, m_sequencer, m_streamingNotifier));
            commandManager.Add(Commands.ReplaceDJListAndPlay.CommandId, new Commands.ReplaceDJListAndPlay(promptProvider, mediaRemoteControl, m_repository, m_sequencer, m_streamingNotifier));

            commandManager.Add(Commands.AppendCollectionToDJList.CommandId, new Commands.AppendCollectionToDJList(promptProvider, mediaRemoteControl, m_repository, m_sequencer, m_streamingNotifier));
            commandManager.Add(Commands.AppendPlaylistCollectionToDJList.CommandId, new Commands.AppendPlaylistCollectionToDJList(promptProvider, mediaRemoteControl, m_repository, m_sequencer, m_streamingNotifier));
            commandManager.Add(Commands.ChangeAudioOutput.CommandId, new Commands.ChangeAudioOutput(promptProvider, mediaRemoteControl, m_repository, m_sequencer, m_streamingNotifier));

            commandManager.Add(Commands.ClearDJList.CommandId, new Commands.ClearDJList(promptProvider, mediaRemoteControl, m_repository, m_sequencer, m_streamingNotifier));
            commandManager.Add(Commands.EnterNowPlaying.CommandId, new Commands.EnterNowPlaying(promptProvider, mediaRemoteControl, m_repository, m_sequencer, m_streamingNotifier));
            commandManager.Add(Commands.Next.CommandId, new Commands.Next(promptProvider, mediaRemoteControl, m_repository, m_sequencer, m_streamingNotifier));
            commandManager.Add(Commands.PlayDJList.CommandId, new Commands.PlayDJList(promptProvider, mediaRemoteControl, m_repository, m_sequencer, m_streamingNotifier));
            commandManager.Add(Commands.PlayDJListFromCurrentPosition.CommandId, new Commands.PlayDJListFromCurrentPosition(promptProvider, mediaRemoteControl, m_repository, m_sequencer, m_streamingNotifier));
            commandManager.Add(Commands.PlayPause.CommandId, new Commands.PlayPause(promptProvider, mediaRemoteControl, m_repository, m_sequencer, m_streamingNotifier));
            commandManager.Add(Commands.PlayPauseWithinDJList.CommandId, new Commands.PlayPauseWithinDJList(promptProvider, mediaRemoteControl, m_repository, m_sequencer, m_streamingNotifier));
            commandManager.Add(Commands.Previous.CommandId, new Commands.Previous(promptProvider, mediaRemoteControl, m_repository, m_sequencer, m_streamingNotifier));
            commandManager.Add(Commands.ReplaceDJListWithAllTracksAndPlay.CommandId, new Commands.ReplaceDJListWithAllTracksAndPlay(promptProvider, mediaRemoteControl, m_repository, m_sequencer, m_streamingNotifier));
            commandManager.Add(Commands.ReplaceDJListWithCollectionAndPlay.CommandId, new Commands.ReplaceDJListWithCollectionAndPlay(promptProvider, mediaRemoteControl, m_repository, m_sequencer, m_streamingNotifier));
            commandManager.Add(Commands.ReplaceDJListWithAllTracksShuffleAndPlay.CommandId, new Commands.ReplaceDJListWithAllTracksShuffleAndPlay(promptProvider, mediaRemoteControl, m_repository, m_sequencer, m_streamingNotifier, this));
            commandManager.Add(Commands.ReplaceDJListWithCollectionShuffleAndPlay.CommandId, new Commands.ReplaceDJListWithCollectionShuffleAndPlay(promptProvider, mediaRemoteControl, m_repository, m_sequencer, m_streamingNotifier, this));
            commandManager.Add(Commands.ReplaceDJListWithPlaylistCollectionAndPlay.CommandId, new Commands.ReplaceDJListWithPlaylistCollectionAndPlay(promptProvider, mediaRemoteControl, m_repository, m_sequencer, m_streamingNotifier));
            commandManager.Add(Commands.ReplaceDJListWithPlaylistCollectionShuffleAndPlay.CommandId, new Commands.ReplaceDJListWithPlaylistCollectionShuffleAndPlay(promptProvider, mediaRemoteControl, m_repository, m_sequencer, m_streamingNotifier, this));

            commandManager.Add(Commands.ShuffleDJListAndPlay.CommandId, new Commands.ShuffleDJListAndPlay(promptProvider, mediaRemoteControl, m_repository, m_sequencer, m_streamingNotifier, this));

            commandManager.Add(Commands.Stop.CommandId, new Commands.Stop(promptProvider, mediaRemoteControl, m_repository, m_sequencer, m_streamingNotifier));
            commandManager.Add(Commands.SeekBackward.CommandId, new Commands.SeekBackward(promptProvider, mediaRemoteControl, m_repository, m_sequencer, m_streamingNotifier));
            commandManager.Add(Commands.SeekForward.CommandId, new Commands.SeekForward(promptProvider, mediaRemoteControl, m_repository, m_sequencer, m_streamingNotifier));

            // Device events are attached only after every command is registered, and Dispose
            // detaches them again.
            m_device.Idle += OnDeviceIdle;
            m_device.PoweringOff += OnDevicePoweringOff;
            m_device.PoweredOn += OnDevicePoweredOn;
            // Creating this delegate requires m_streamingNotifier to be non-null, which holds only
            // after Initialize.
            m_mediaRemoteControl.NonBlockingPromptBoxAnsweredByTheUser += m_streamingNotifier.OnNonBlockingPromptAnsweredByTheUser;
        }

        private void OnDeviceManagerSubscribe(object sender, EventArgs args)
        {
            // The cast uses as, so a sender that is not an IDeviceManager reaches
            // EventReceiver.Get as null.
            IDeviceManager deviceManager = (sender as IDeviceManager);
            EventReceiver receiver = EventReceiver.Get(deviceManager);
            receiver.SubscribeEvent(EventIDs.NEW_DEVICE, OnNewDevice);
        }

        private void OnNewDevice(System.Object sender, System.EventArgs args)
        {
            // Args that are not NewDeviceArgs make the cast yield null and the Device access throw
            // NullReferenceException. Devices that are not navigator dongles are ignored.
            Calbelia.StreamPoint.IO.IDevice device = ((args as NewDeviceArgs).Device);
            if (device is INavigatorDongle)
            {
                EventReceiver.Get(device).Subscribe(OnNavigatorDongleSubscribe);
            }
        }

        private void OnNavigatorDongleSubscribe(object sender, EventArgs args)
        {
            Calbelia.StreamPoint.IO.IDevice device = (sender as Calbelia.StreamPoint.IO.IDevice);
            EventReceiver receiver = EventReceiver.Get(device);
            receiver.SubscribeEvent(EventIDs.DISCONNECTED, OnNavigatorDongleDisconnected, true);
        }

        /// <summary>
        /// Stops playback through the registered Stop command rather than the sequencer directly,
        /// so m_commandManager must already be set by RegisterDevice.
        /// </summary>
        private void OnNavigatorDongleDisconnected(System.Object sender, System.EventArgs args)
        {
            Log.LogMethodEntry();

            IRoutedCommand command = m_commandManager.GetRoutedCommand(Commands.Stop.CommandId);
            command.Execute();

            Log.LogMethodExit();
        }

        public IMusicRepository Repository
        {
            get { return m_repository; }
        }

        public IMusicApplicationCollection Applications
        {
            get { return m_applications; }
        }

        public IMusicApplicationCollection AvailableApplications
        {
            get { return m_applications.AvailableApplications; }
        }

        /// <summary>
        /// Delegates to the player coordinator, which exists only after Initialize.
        /// </summary>
        public void RestoreDefaultPreferredPlayers()
        {
            m_playerCoordinator.RestoreDefaultPreferredPlayers();
        }

        /// <summary>
        /// Counts every available library rather than only the automatic ones, because this pass
        /// aggregates them all.
        /// </summary>
        public void AggregateAll()
        {
            Log.LogMethodEntry();

            ResetReady(m_applications.AvailableApplications.Libraries.Count);

            m_libraryCoordinator.AggregateAll();
         }

        public void Aggregate(MusicApplicationIds applicationId)
        {
            Log.LogMethodEntry(applicationId.ToString());

            // Aggregating a single application yields one finish or cancel event, so the counter
            // starts at 1.
            ResetReady(1);

            m_libraryCoordinator.Aggregate(applicationId);
        }
    
        public void CancelAggregation()
        {
            // The null check lets Shutdown and Suspend run before Initialize, and again after
            // Dispose has cleared the coordinator.
            if (m_libraryCoordinator != null) 
            {
                m_libraryCoordinator.CancelAggregation();
            }
        }

        /// <summary>
        /// Synchronized add and remove lock on this instance, so concurrent subscriptions do not
        /// lose handlers. The Raise methods read the field without taking that lock.
        /// </summary>
        private event AggregationEventHandler m_aggregationAddedEvent;
        public event AggregationEventHandler AggregationAdded
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_aggregationAddedEvent += value; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_aggregationAddedEvent -= value; }
        }

        private event AggregationEventHandler m_aggregationStartedEvent;
        public event AggregationEventHandler AggregationStarted
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_aggregationStartedEvent += value; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_aggregationStartedEvent -= value; }
        }

        private event AggregationEventHandler m_aggregationCanceledEvent;
        public event AggregationEventHandler AggregationCanceled
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_aggregationCanceledEvent += value; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_aggregationCanceledEvent -= value; }
        }

        private event AggregationEventHandler m_aggregationFinishedEvent;
        public event AggregationEventHandler AggregationFinished
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_aggregationFinishedEvent += value; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_aggregationFinishedEvent -= value; }
        }

        // The application need to remember the preference about the 
        // randomness because shuffling the iPod play queue does not set 
        // the shuffle flag in the iTunes API and the Playlist.
        public bool ShuffleMaximizeArtistVariety
        {
            get { return m_configurationFactory.Configuration.ShuffleMaximizeArtistVariety; }
            set
            {
                // Only an actual change is stored, raised as an event and mirrored to the remote
                // control's check mark. Setting the current value again does nothing, and the
                // check mark is skipped until a device has been registered.
                if (m_configurationFactory.Configuration.ShuffleMaximizeArtistVariety != value)
                {
                    m_configurationFactory.Configuration.ShuffleMaximizeArtistVariety = value;
                    RaiseShuffleMaximizeArtistVarietyChanged(this, new EventArgs());

                    if (m_mediaRemoteControl != null)
                    {
                        m_mediaRemoteControl.UpdateShuffleModeCheckMark(value);
                    }
                }
            }
        }

        private event EventHandler m_shuffleMaximizeArtistVarietyChangedEvent;
        public event EventHandler ShuffleMaximizeArtistVarietyChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_shuffleMaximizeArtistVarietyChangedEvent += value; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_shuffleMaximizeArtistVarietyChangedEvent -= value; }
        }

        public ISoundTester CreateNewSoundTester()
        {
            // Each call returns a new tester over the shared sound controller, which is null
            // before Initialize.
            return new SoundTester(m_soundController);
        }

        private event EventHandler m_repositoryChangedEvent;
        public event EventHandler RepositoryChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_repositoryChangedEvent += value; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_repositoryChangedEvent -= value; }
        }

        public IMusicFileCollection SupportedFiles
        {
            get { return m_supportedFiles; }
        }

        /// <summary>
        /// The state argument is only logged. Suspend prevention simply follows the Streaming flag:
        /// it is on while streaming and off otherwise.
        /// </summary>
        private void OnStreamingStateChanged(BaseState state)
        {
            Log.LogMethodEntry(state);

            PowerServices.PreventSuspend = m_states.StreamingState.Streaming;

            Log.LogMethodExit();
        }

        private void OnQuerySuspend(Object sender, Calbelia.Win32.SystemEvents.QuerySuspendEventArgs e)
        {
            // e.Denied is only logged; the component stops streaming and cancels aggregation
            // either way.
            Log.LogMethodEntry(e.Denied);

            Suspend();

            Log.LogMethodExit();
        }

        private void OnSessionEnded(Object sender, SessionEndedEventArgs e)
        {
            Log.LogMethodEntry();

            Suspend();

            Log.LogMethodExit();
        }

        private void OnSessionEvent(Object sender, Calbelia.Win32.SystemEvents.SessionEventArgs e)
        {
            Log.LogMethodEntry(e.EventType, e.SessionId);

            // Only a session lock suspends the component; every other session event type returns
            // here.
            if (e.EventType != Calbelia.Win32.SystemEvents.SessionEventType.SessionLock)
            {
                return;
            }

            Suspend();

            Log.LogMethodExit();
        }

        /// <summary>
        /// Added and Started change only the synchronizing flag. Only Canceled and Finished call
        /// UpdateReady, so each counted library must end with one of those two for Ready to fire.
        /// </summary>
        private void OnAggregationAdded(object sender, AggregationEventArgs e)
        {
            m_states.SynchronizingState.Synchronizing = false;
            RaiseAggregationAdded(this, e);
        }

        private void OnAggregationStarted(object sender, AggregationEventArgs e)
        {
            // Marks the component as synchronizing while a library pass runs. Added, Canceled and
            // Finished clear the flag again.
            m_states.SynchronizingState.Synchronizing = true;
            RaiseAggregationStarted(this, e);
        }

        private void OnAggregationCanceled(object sender, AggregationEventArgs e)
        {
            m_states.SynchronizingState.Synchronizing = false;
            RaiseAggregationCanceled(this, e);
            UpdateReady();
        }

        /// <summary>
        /// The event is forwarded with this component as sender before the counter is decremented,
        /// so listeners see the finish before Ready.
        /// </summary>
        private void OnAggregationFinished(object sender, AggregationEventArgs e)
        {
            m_states.SynchronizingState.Synchronizing = false;
            RaiseAggregationFinished(this, e);
            UpdateReady();
        }

        private void OnRepositoryChanged(object sender, EventArgs e)
        {
            // Keeps the repository as sender, unlike the aggregation events, which substitute this
            // component.
            RaiseRepositoryChanged(sender, e);
        }

        private void OnDeviceIdle(object sender, EventArgs e)
        {
            m_streamingNotifier.OnDeviceIdle(sender, e);
        }

        private void OnDevicePoweringOff(object sender, EventArgs e)
        {
            // Streaming is stopped before the players are shut down. StopStreaming logs its own
            // errors, so ShutdownPlayers still runs.
            StopStreaming();
            ShutdownPlayers();
        }

        private void OnDevicePoweredOn(object sender, EventArgs e)
        {
            // Pushes the sound controller's current mute state to the remote control after power
            // returns.
            MediaRemoteControl.UpdateMuteStatus(m_soundController.Mute);
        }

        private void OnPCControlModeEntered(object sender, EventArgs e)
        {
            // Stops playback before the sound controller switches to PC control mode.
            StopStreaming();
            m_soundController.EnterPCControlMode();
        }

        private void OnPCControlModeExited(object sender, PromptAnsweredEventArgs e)
        {
            m_soundController.ExitPCControlMode();
        }

        /// <summary>
        /// Shared by Dispose and Suspend; at present it only cancels any running aggregation.
        /// </summary>
        private void Shutdown()
        {
            Log.LogMethodEntry();

            CancelAggregation();

            Log.LogMethodExit();
        }

        /// <summary>
        /// Uses the sequencer's BeginStop instead of Stop. BeginStopStreaming swallows its
        /// exceptions, so aggregation is still canceled afterwards.
        /// </summary>
        private void Suspend()
        {
            Log.LogMethodEntry();

            BeginStopStreaming();
            Shutdown();

            Log.LogMethodExit();
        }

        private void RaiseShuffleMaximizeArtistVarietyChanged(object sender, EventArgs e)
        {
            if (m_shuffleMaximizeArtistVarietyChangedEvent == null) return;
            m_shuffleMaximizeArtistVarietyChangedEvent(sender, e);
        }

        /// <summary>
        /// Overwrites any count left over from an earlier pass rather than adding to it.
        /// </summary>
        private void ResetReady(int aggregatingLibraryCount)
        {
            m_aggregatingLibraryCount = aggregatingLibraryCount;
        }

        private bool IsReady()
        {
            return (m_aggregatingLibraryCount == 0);
        }

        /// <summary>
        /// Example: AggregateAll over three libraries sets 3, and the end events step it to 2, 1
        /// and 0. Ready is raised only on the third event.
        /// </summary>
        private void UpdateReady()
        {
            m_aggregatingLibraryCount--;

            if (IsReady())
            {
                RaiseReady();
            }
        }

        private void RaiseReady()
        {
            if (m_readyEvent == null) return;

            m_readyEvent(this, EventArgs.Empty);
        }

        private void RaiseReady(EventHandler handler)
        {
            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// The service factory needs the configuration factory, and the configuration factory needs
        /// the loaded XML configuration, so this order is fixed.
        /// </summary>
        private void CreateConfiguration(string configurationFilePath)
        {
            m_xmlConfiguration = new SourceConfiguration(configurationFilePath);
            m_configurationFactory = new XmlConfigurationFactory(m_xmlConfiguration);
            m_serviceFactory = new ServiceFactory(m_configurationFactory, this);
        }

        private void CreateRepository(string repositoryPath)
        {
            // Uses an XML serializer. Only the path is set here; loading waits for
            // InitializeRepository.
            m_repository = new MusicRepository(new XmlRepositorySerializer());
            m_repository.Path = repositoryPath;
        }

        /// <summary>
        /// Changed is attached before Load and the pruning step, so any change they raise reaches
        /// RepositoryChanged subscribers. Ready is raised once the repository is usable, before
        /// aggregation starts.
        /// </summary>
        private void InitializeRepository()
        {
            m_repository.Changed += OnRepositoryChanged;
            m_repository.Load();
            RemoveInactiveSourceItems();
            RaiseReady();
        }

        /// <summary>
        /// Holds the write section across the whole scan. The finally block saves and ends the
        /// write even if a removal throws. Example: for the sources "StreamPoint", an available
        /// application's id and an unknown string, only the unknown source's items are removed.
        /// </summary>
        private void RemoveInactiveSourceItems()
        {
            try
            {
                m_repository.BeginWrite();

                var sources = m_repository.GetSources();
                foreach (string source in sources)
                {
                    if (!IsSourceActive(source))
                    {
                        m_repository.RemoveItemsForSource(source);
                    }
                }

                // Called after every removal so that cached views no longer return deleted items.
                m_repository.InvalidateCache();
            }

            finally 
            {
                m_repository.Save();
                m_repository.EndWrite();
            }
        }

        /// <summary>
        /// Rules: the literal "StreamPoint" is always active; a string that is not a defined
        /// MusicApplicationIds name is inactive (the check is case-sensitive); a defined id is
        /// active only when its application is currently available.
        /// </summary>
        private bool IsSourceActive(string source)
        {
            if (source.Equals("StreamPoint"))
            {
                return true;
            }

            if (!Enum.IsDefined(typeof(MusicApplicationIds), source)) 
            {
                return false;
            }

            MusicApplicationIds sourceId = (MusicApplicationIds)Enum.Parse(typeof(MusicApplicationIds), source);
            if (m_applications.AvailableApplications[sourceId] == null)
            {
                return false;
            }

            return true;
        }

        private void CreateStates()
        {
            m_states = new MusicStates();
        }

        private void CreateApplications()
        {
            m_applications = m_serviceFactory.Applications;
        }

        private void RetrieveSupportedFiles()
        {
            m_supportedFiles = m_serviceFactory.SupportedFiles;
        }

        /// <summary>
        /// The "Engine" source is cast with as, so a source that is not an IEngine makes the next
        /// line throw. The build order follows dependencies: the player coordinator needs the
        /// files, applications and sound controller; the library coordinator needs the aggregator;
        /// and the sequencer needs the player coordinator and the streaming state.
        /// </summary>
        private void InitializeComponentCore()
        {
            // Create the path if needed
            PathServices.EnsureFolderExists(Calbelia.StreamPoint.Core.Configuration.MusicUserFolderPath);

            var engine = m_streamPoint.Sources["Engine"] as IEngine;
            m_soundController = engine.SoundController;
            m_playerCoordinator = new MusicPlayerCoordinator(m_supportedFiles, m_applications, m_soundController);

            m_aggregator = new Aggregator(m_applications.Libraries, ThreadPriority.Lowest);
            m_libraryCoordinator = new MusicLibraryCoordinator(m_applications.Libraries, m_repository, m_aggregator);

            // Attached before Initialize starts any aggregation, so no Started or Finished event
            // is missed.
            m_libraryCoordinator.AggregationAdded += OnAggregationAdded;
            m_libraryCoordinator.AggregationStarted += OnAggregationStarted;
            m_libraryCoordinator.AggregationCanceled += OnAggregationCanceled;
            m_libraryCoordinator.AggregationFinished += OnAggregationFinished;

            m_sequencer = new MusicSequencer(m_repository, m_playerCoordinator,
                m_filePersistence, m_states.StreamingState);

            // The notifier wraps the sequencer. RegisterDevice and OnDeviceIdle forward device and
            // prompt events to it.
            m_streamingNotifier = new StreamingNotifier(m_sequencer);
        }

        private void CreateDataProviders()
        {
            // Providers are keyed by name, and each one receives the shared repository and this
            // component.
            m_dataProviders = new DataProviderCollection();
            m_dataProviders.Add("DataProviders.MusicTracks", new DataProviders.MusicTracks(m_repository, this));
            m_dataProviders.Add("DataProviders.MusicAlbums", new DataProviders.MusicAlbums(m_repository, this));
            m_dataProviders.Add("DataProviders.MusicArtists", new DataProviders.MusicArtists(m_repository, this));
            m_dataProviders.Add("DataProviders.MusicGenres", new DataProviders.MusicGenres(m_repository, this));
            m_dataProviders.Add("DataProviders.Radios", new DataProviders.Radios(m_repository, this));
            m_dataProviders.Add("DataProviders.RadioSources", new DataProviders.RadioSources(m_repository, this));
            m_dataProviders.Add("DataProviders.MusicPlaylists", new DataProviders.MusicPlaylists(m_repository, this));
            m_dataProviders.Add("DataProviders.MusicTracksInPlaylists", new DataProviders.MusicTracksInPlaylists(m_repository, this));
            m_dataProviders.Add("DataProviders.MusicPlaylistSources", new DataProviders.MusicPlaylistSources(m_repository, this));
        }

        private void CreateActions()
        {
            m_actions = new MusicActions(this);
        }

        private void PreLaunchITunesIfFirstPlayer()
        {
            IMusicPlayer iTunes = m_applications.AvailableApplications.Players[MusicApplicationIds.iTunes];
            if (iTunes == null) return;
            if (iTunes.Priority != 1) return;
            iTunes.Launch();
        }

        /// <summary>
        /// Dispose removes exactly this set through UnsubscribeToSystemEvents.
        /// Microsoft.Win32.SystemEvents.SessionEnded is a static event, so a handler left attached
        /// keeps this instance referenced.
        /// </summary>
        private void SubscribeToSystemEvents()
        {
            m_states.StreamingState.StateChanged += OnStreamingStateChanged;
			Calbelia.Win32.SystemEvents.QuerySuspend += OnQuerySuspend;
			Calbelia.Win32.SystemEvents.SessionEvent += OnSessionEvent;
            Microsoft.Win32.SystemEvents.SessionEnded += OnSessionEnded;
        }

        private void UnsubscribeToSystemEvents()
        {
            m_states.StreamingState.StateChanged -= OnStreamingStateChanged;
            Calbelia.Win32.SystemEvents.QuerySuspend -= OnQuerySuspend;
            Calbelia.Win32.SystemEvents.SessionEvent -= OnSessionEvent;
            Microsoft.Win32.SystemEvents.SessionEnded -= OnSessionEnded;
        }


        /// <summary>
        /// Reports each available application's id and version, both passed as strings.
        /// </summary>
        private void InitializeLDM()
        {
            // Initialize Application Metrics
            foreach (IMusicApplication application in AvailableApplications)
            {
                LDMConfiguration.LGT_StreamPoint_Application(application.Id.ToString(),
                    application.Version.ToString());
            }
        }

        /// <summary>
        /// Locks the sequencer's SyncRoot while stopping. Any exception is logged and swallowed, so
        /// the power-off and PC-control handlers continue with their next step.
        /// </summary>
        private void StopStreaming()
        {
            try
            {
                // We lock the status object instead of the SynchronizingState
                // to prevent "deadlock" with StreamPoint Command thread
                lock (m_sequencer.SyncRoot)  
                {
                    m_sequencer.Stop();
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }

        /// <summary>
        /// An ApplicationNotAvailableException is logged as a warning and any other exception as an
        /// error. Neither propagates, so Suspend still reaches Shutdown.
        /// </summary>
        private void BeginStopStreaming()
        {
            try
            {
                // We lock the status object instead of the SynchronizingState
                // to prevent "deadlock" with StreamPoint Command thread
                lock (m_sequencer.SyncRoot)  
                {
                    m_sequencer.BeginStop();
                }
            }
            catch (ApplicationNotAvailableException ex)
            {
                // Maybe iTunes was not shutdown properly (Abnormal 
                // iTunes close). Log a warning and continue.
                Log.LogWarning(ex);
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }

        private void ShutdownPlayers()
        {
            m_playerCoordinator.ShutdownPlayers();
        }

        #region Events for libraries

        protected void RaiseAggregationAdded(object sender, AggregationEventArgs e)
        {
            // Every event argument's Library must be an IMusicApplicationPart, or this cast throws
            // before the event is raised. The log also records whether anyone has subscribed.
            Log.MethodEntryId(((IMusicApplicationPart)e.Library).Id, string.Format("  AggregationAdded == null {0}", m_aggregationAddedEvent == null));

            if (m_aggregationAddedEvent == null) return;
            m_aggregationAddedEvent(sender, e);
        }

        protected void RaiseAggregationStarted(object sender, AggregationEventArgs e)
        {
            Log.MethodEntryId(((IMusicApplicationPart)e.Library).Id, string.Format("  AggregationStarted == null {0}", m_aggregationStartedEvent == null)); 

            if (m_aggregationStartedEvent == null) return;
            m_aggregationStartedEvent(sender, e);
        }

        protected void RaiseAggregationCanceled(object sender, AggregationEventArgs e)
        {
            Log.MethodEntryId(((IMusicApplicationPart)e.Library).Id, string.Format("  AggregationCanceled == null {0}", m_aggregationCanceledEvent == null));

            if (m_aggregationCanceledEvent == null) return;
            m_aggregationCanceledEvent(sender, e);
        }

        protected void RaiseAggregationFinished(object sender, AggregationEventArgs e)
        {
            Log.MethodEntryId(((IMusicApplicationPart)e.Library).Id, string.Format("  AggregationFinished == null {0}", m_aggregationFinishedEvent == null));

            if (m_aggregationFinishedEvent == null) return;
            m_aggregationFinishedEvent(sender, e);
        }
        #endregion

        #region Events for repository

        private void RaiseRepositoryChanged(object sender, EventArgs e)
        {
            Log.MethodEntry("RaiseRepositoryChanged", "");
            if (m_repositoryChangedEvent == null) return;
            m_repositoryChangedEvent(sender, e);
        }
        #endregion

        #region ISource Members

        /// <summary>
        /// Explicit ISource members forward to the base class's properties of the same name.
        /// </summary>
        ICommandManager ISource.CommandManager
        {
            get { return base.CommandManager; }
        }

        IPromptProvider ISource.PromptProvider
        {
            get { return base.PromptProvider; }
        }

        IMediaRemoteControl ISource.MediaRemoteControl
        {
            get { return base.MediaRemoteControl; }
        }

        #endregion

    }
}
