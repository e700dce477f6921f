/*
 * Drives a media remote's menu display from the host. Menus, settings and prompts are built as
 * memory objects in a paged virtual memory, and only the pages the current selection needs are
 * pushed into the remote's physical memory; further pages are sent when the remote reports a page
 * fault. Device events arrive through EventReceiver handlers. A fault at virtual address 0 either
 * rebuilds the virtual memory and starts a background menu build (cold reset, at start or after
 * power-on) or re-sends pages for the existing tree (hot reset). Playback values such as duration,
 * volume, mute, play status and status bar text are cached in fields as they arrive, so a hot
 * reset can replay them. Two locks guard shared state, the component itself through SyncRoot and
 * the physical memory manager, and in the paths that hold both, SyncRoot is taken first.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Threading;
using System.Globalization;
using System.Text;

using Calbelia.Diagnostics;
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.IO;
using Calbelia.Runtime.Remoting;
using Calbelia.Menu;
using Calbelia.Timers;
using Calbelia.Win32;

using Calbelia.StreamPoint;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Base.Actions;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Device.Core;
using Calbelia.StreamPoint.Device.MediaRemote;
using Calbelia.StreamPoint.Device.MediaRemote.MemoryBuilders;
using Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects;
using Calbelia.StreamPoint.Device.Vmm;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.IO.Atlanta;
using Calbelia.StreamPoint.Source.Core;
using Calbelia.StreamPoint.Xml;

using Microsoft.Win32;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	[MonitorAction("Dump...", "ExportVirtualMemory")]
	public sealed partial class Component : Disposable, IMediaRemoteDevice, Calbelia.StreamPoint.Device.Core.IDevice, IStreamPointConsumable, IPromptProvider, IMediaRemoteControl, IPromptCreator, IVirtualMemoryControl, IResetControl
	{
		#region Data members

		/// <summary>
		/// Shared by every instance. Most methods bracket their work with entry and exit calls on
		/// it, usually tagged with the device Id, which reads m_device, so that field must be set
		/// before the first log call.
		/// </summary>
		[NonSerialized]
		private static Calbelia.Diagnostics.Log.Log  Log = new Calbelia.Diagnostics.Log.Log();

        /// <summary>
        /// Page count of the virtual address space handed to VirtualMemoryManager in CreateVmm. The
        /// physical page count and the page size come from the device's VmCapabilities instead, so
        /// only the virtual side is fixed here.
        /// </summary>
        private const int   VirtualMemoryPageMaxCount = 65536;
        /// <summary>
        /// Used when the configuration has no WaitingScreen/Delay node. ShowWaitingScreen only
        /// starts a timer with this delay, so an operation that calls HideWaitingScreen within half
        /// a second never makes the waiting screen appear on the device.
        /// </summary>
        private const int   DefaultWaitingScreenDisplayDelay = 500; // in milliseconds
        /// <summary>
        /// Assigned to the device's AutoFlushDelay in the constructor, before Initialize makes any
        /// other call involving the device.
        /// </summary>
        private const int   HotStreamAutoFlushDelay = 50; // in milliseconds
        /// <summary>
        /// Active branch names for the "DJList" dynamic menu group. The not-streaming branch is set
        /// when the menu tree is first built in BuildMenuThread and again by
        /// RollbackMenusWhenNotPlaying.
        /// </summary>
        private const string NotPlayingDJListBranch = "NotStreaming";
        private const string PlayDJListBranch = "Streaming";

		/// <summary>
		/// Read from the registry once at construction. It is copied onto the current thread, or
		/// given to the build thread, before menus or prompts are built, so every text they load
		/// uses the same UI culture.
		/// </summary>
		private CultureInfo                                             m_uiCulture;

		/// <summary>
		/// Milliseconds the waiting screen timer waits before showing the screen. Initialize reads
		/// it from the configuration and falls back to the default above.
		/// </summary>
		private int                                                     m_waitingScreenDisplayDelay = DefaultWaitingScreenDisplayDelay;

        /// <summary>
        /// Source of data providers, PC control mode events and the shuffle setting. Initialize
        /// registers this component with each of its sources.
        /// </summary>
        private Calbelia.StreamPoint.Core.IStreamPoint                  m_streamPoint = null;
		/// <summary>
		/// The remote this component drives. It also carries the Id used in log calls, which is why
		/// the constructor assigns it before anything else.
		/// </summary>
		private Calbelia.StreamPoint.IO.IAtlantaMediaRemote             m_device = null;
		/// <summary>
		/// Null until ColdReset asks the device for them. They are replaced again when the device
		/// reports a battery level change, and each change raises DeviceCapabilitiesChanged.
		/// </summary>
		private DeviceCapabilities                                      m_deviceCapabilities = null;
        /// <summary>
        /// Fetched from the device the first time RebuildVMM runs and reused for every later
        /// rebuild, so the physical memory layout is read only once per instance.
        /// </summary>
        private VmCapabilities                                          m_vmCapabilities = null;

        /// <summary>
        /// Last play status received. It is cached together with the duration, mute, volume and
        /// status text fields below, so UpdateGlobalParameters can resend them after a hot reset,
        /// even if they arrived while the device was not running.
        /// </summary>
        private PlayStatus                                              m_playStatus = PlayStatus.Stopped;

        private int                                                     m_totalSecondsGlobalParameter = 0;
        private int                                                     m_elapsedSecondsGlobalParameter = 0;

        private bool                                                    m_muteOn = false;
        /// <summary>
        /// There are two copies of the status bar text. m_statusBarText is what was last written to
        /// the device, and the next text is diffed against it so only changed characters are sent.
        /// m_statusBarTextForHotReset is the last requested text and is kept even when the device
        /// was not running.
        /// </summary>
        private string                                                  m_statusBarText = string.Empty;
        private string                                                  m_statusBarTextForHotReset = string.Empty;
        private int										                m_volume = 0;

        /// <summary>
        /// Holds zero or one. ShowWaitingScreen and HideWaitingScreen flip it with Interlocked, so
        /// repeated or concurrent calls start and stop the timer only once. The tick handler reads
        /// it under the timer lock and does nothing once it is back to zero.
        /// </summary>
        private int                                                     m_waitingScreenDisplayRequested = 0;
		/// <summary>
		/// True only after the device was told to show the waiting screen, so HideWaitingScreen
		/// sends the hide command only when something is actually on screen.
		/// </summary>
		private bool						                            m_waitingScreenDisplayed = false;

        /// <summary>
        /// Thread started by RaiseIdleAsync. Only the most recent one is kept, and Dispose joins it
        /// before tearing anything else down.
        /// </summary>
        private Thread                                                  m_raiseIdleThread = null;

		private MediaRemoteDeviceConfiguration                          m_configuration = null;
		/// <summary>
		/// Index returned by StateCollection.Add in InitializeStates. Dispose uses it to mark that
		/// connection state as no longer connected.
		/// </summary>
		private int										                m_connectedStateIndex = -1;

        /// <summary>
        /// Background thread that ColdReset creates to build the menu tree. CancelMenuConstruction
        /// flags the builders to stop, joins the thread and sets this back to null.
        /// </summary>
        private Thread                                                  m_buildMenuThread = null;

        /// <summary>
        /// Null until the first page fault at address 0 runs RebuildVMM. PhysicalMemoryManager
        /// dereferences it, so code that locks on the physical memory manager can only run after
        /// that rebuild.
        /// </summary>
        private IVirtualMemoryManagement                                m_virtualMemoryManager = null;
        /// <summary>
        /// Created by BuildMenuThread. It holds the root menu and the character map, and its page
        /// is always part of the set sent to the device.
        /// </summary>
        private IIndexTable                                             m_mainIndexTable = null;
        private MemoryBuilderSet                                        m_memoryBuilders = null;
        /// <summary>
        /// Dictionaries, stencils and dynamic menu groups are built once in Initialize from the
        /// configuration. Character maps and binding lists are rebuilt each time the virtual memory
        /// is recreated.
        /// </summary>
        private Hashtable                                               m_dictionaries = null;
        private ISharedBindingListSet                          			m_sharedBindingLists = null;
        private ICharacterMapList                                       m_characterMaps = null;
        private IStencilList                                            m_stencils = null;
        /// <summary>
        /// Active branch per menu and group. SetDynamicMenu reads it to decide which items of a
        /// menu are reachable.
        /// </summary>
        private IDynamicMenuGroupList                                   m_dynamicMenuGroups = null;

        /// <summary>
        /// Set by Initialize and whenever the device reports it powered on. While it is set, the
        /// next page fault at address 0 rebuilds the virtual memory and starts a full menu build.
        /// ColdReset clears it.
        /// </summary>
        private bool                                                    m_coldResetNeeded = false;
        /// <summary>
        /// Set by RequestPowerOff and cleared when the device is running again. When the device
        /// then reports it powered off, PoweringOff is raised only if this is still false.
        /// </summary>
        private bool                                                	m_powerOffRequested = false;

        /// <summary>
        /// The tracker follows the user's selection on the device. m_selectedMenuItem keeps a copy
        /// that SelectedMenuItem refreshes on every read, so the last selection survives the
        /// tracker being disposed.
        /// </summary>
        private IMenuTracking                                           m_menuTracker = null;
        private IMenuItem                                               m_selectedMenuItem = null;
        private Hashtable                                               m_mapItemKeyToMenuItems = null;
        private MenuAccelerationFunction								m_menuAccelerationFunction;
        private MenuAccelerationConfiguration							m_menuAccelerationConfiguration = null;
        /// <summary>
        /// Maps menu ids to their built menu and configuration node. BuildMenuThread clears it at
        /// the start of each full build, and several methods test ids with Contains because menus
        /// not built yet are absent.
        /// </summary>
        private IMenuBuildInfoCollection                                m_menuBuildInfoCollection = null;
        /// <summary>
        /// JumpToMenu sets these two together and GoBack consumes them. The first is the menu to
        /// return to; the second is the menu that was jumped to, so GoBack can tell whether the
        /// user has since moved away from it.
        /// </summary>
        private IMenuBase                                               m_goBackMenu = null;
        private IMenuBase                                               m_lastJumpMenu;

        /// <summary>
        /// Created at the end of a complete BuildMenuThread run, then shut down and discarded on a
        /// cold-reset page fault. Several prompt paths check it for null first.
        /// </summary>
        private IPromptManager                                          m_promptManager = null;
        /// <summary>
        /// Last box returned by one of the Create methods other than CreatePCControlMode.
        /// CloseCurrentPrompt closes this one.
        /// </summary>
        private IPromptBox                                              m_currentPromptBox = null;
        /// <summary>
        /// Prompts whose removal was deferred because they asked not to return to the navigation
        /// menu. They are freed together with the next prompt that does return.
        /// </summary>
        private ArrayList                                               m_promptsToRemove = null;

		/// <summary>
		/// The PC control mode prompt, kept apart from m_currentPromptBox so CloseCurrentPrompt
		/// does not close it. OnPCControlModeExited closes it and clears the field.
		/// </summary>
		private IPromptBox												m_pcControlModeBox = null;

        /// <summary>
        /// Single-shot delay for the waiting screen. It is also the lock object returned by
        /// SyncWaitingScreenDisplayTimer, so it must exist before ShowWaitingScreen or
        /// HideWaitingScreen runs.
        /// </summary>
        private ITimer                                                  m_waitingScreenDisplayTimer = null;

        /// <summary>
        /// Recreated on every page fault at address 0 with the current virtual memory manager, and
        /// disposed by DisposeNavigationComponents.
        /// </summary>
        private ActionHandler                                           m_actionHandler = null;

        private ICommandManager                                         m_commandManager = null;

        /// <summary>
        /// Set by any source's Ready event. ResetMenuIfSourceChanged consumes it and rebuilds the
        /// menus once, however many sources reported ready.
        /// </summary>
        private bool                                                    m_sourceChanged = false;

        /// <summary>
        /// Root menu memory objects of prompts, which belong to no menu tree. They are listed so
        /// the monitor can show them, removed when the prompt is freed, and the whole list is
        /// cleared after a full menu build.
        /// </summary>
        private ArrayList                                               m_orphanMemoryObjects  = null;

        private ITransferLog                                            m_transferLog;

		#endregion

		//==================================
		//Construction
		//==================================
		public static Component Create(Calbelia.StreamPoint.IO.IAtlantaMediaRemote device, Calbelia.StreamPoint.Core.IStreamPoint streamPoint, MediaRemoteDeviceConfiguration deviceConfiguration)
		{
			// Arguments are checked here. The private constructor assigns them without further
			// checks, so all construction goes through Create.
			Require.IsNotNull(device);
			Require.IsNotNull(streamPoint);
			Require.IsNotNull(deviceConfiguration);

			return new Component(device, streamPoint, deviceConfiguration);
		}

		public event DeviceCapabilitiesChangedEventHandler DeviceCapabilitiesChanged;

		/// <summary>
		/// The component itself is the outer lock. Where it is held together with the physical
		/// memory manager lock, it is taken first, and CreateVmm re-enters it while the page fault
		/// handler already holds it.
		/// </summary>
		public object SyncRoot
		{
			get{return this;}
		}

		/// <summary>
		/// Lock shared by HideWaitingScreen and the timer tick. It is the timer instance that
		/// Initialize creates.
		/// </summary>
		private object SyncWaitingScreenDisplayTimer
		{
			get{return m_waitingScreenDisplayTimer;}
		}

		private Component(Calbelia.StreamPoint.IO.IAtlantaMediaRemote device, Calbelia.StreamPoint.Core.IStreamPoint streamPoint, MediaRemoteDeviceConfiguration deviceConfiguration)
		{
			// Assigned before logging, because Id reads m_device.Id.
			m_device = device;

			Log.LogMethodEntryId(Id);

			m_uiCulture = new CultureInfo(RegistryHelper.GetCurrentCultureValue());

			m_streamPoint = streamPoint;
			m_device.AutoFlushDelay = HotStreamAutoFlushDelay;
			m_configuration = deviceConfiguration;

			// Registers this component with the device before Initialize subscribes to device
			// events.
			m_device.ClientLayer = this;

			// Initialize reads m_streamPoint and m_configuration, so both are set above before it
			// runs.
			Initialize();

			Log.LogMethodExitId(Id);
		}//constructor

		/// <summary>
		/// Static. It disposes the shared PrivateFontCollection instance rather than anything owned
		/// by a single Component.
		/// </summary>
		public static void Close()
		{
			PrivateFontCollection.Instance.Dispose();
		}

		/// <summary>
		/// Shows the given menu on the device and sends the pages for its selected child bottom up,
		/// through SafeJump.
		/// </summary>
		public void Open(IMenuBase menu)
		{
			this.SafeJump(menu, SortOrder.BottomUp);
		}

		/// <summary>
		/// Tear-down runs in dependency order. The idle thread is joined and the timer stopped, the
		/// device is asked to power off and any running menu build is joined. Then system events,
		/// the prompt and command managers, the navigation components and the page-fault handler
		/// are released. Finally the connection state is marked disconnected and the event receiver
		/// closed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			Log.LogMethodEntryId(Id, disposing);

			if(disposing)
			{
				if(m_raiseIdleThread != null)
				{
					try
					{
						// Join throws ThreadStateException when the thread was never started, and
						// that case is treated like a finished thread.
						m_raiseIdleThread.Join();
					}
					catch(ThreadStateException)
					{
						// thread is dead
					}
					m_raiseIdleThread = null;
				}

        		// The tick handler is removed before the timer is disposed, so it no longer calls
        		// into this instance.
        		m_waitingScreenDisplayTimer.Tick   -= new TimeEventHandler(this.OnWaitingScreenDisplayTimerTick);
                m_waitingScreenDisplayTimer.Dispose();

                // Sets m_powerOffRequested, so the device's later power-off packet does not raise
                // PoweringOff.
                this.RequestPowerOff();

				// Waits for the build thread, which uses the menu tracker and creates the prompt
				// manager, before those are released below.
				this.CancelMenuConstruction();


				this.UnsubscribeToSystemEvents();

                // The prompt manager does not exist if no menu build ever completed.
                if (m_promptManager != null)
                    m_promptManager.ShutDown();

                if(m_commandManager != null)
                {
                    m_commandManager.ShutDown();
                    m_commandManager.Dispose();
                    m_commandManager = null;
                }

                // Also copies the tracker's selection into m_selectedMenuItem before the tracker
                // is disposed.
                this.DisposeNavigationComponents();

                if(m_virtualMemoryManager != null)
                {
                    // Removing the handler keeps page-fault notifications from the old manager
                    // from reaching this instance.
                    m_virtualMemoryManager.PageFaultAlreadyProcessed -= new PageFaultAlreadyProcessedDelegate(OnPageFaultAlreadyProcessed);
                    m_virtualMemoryManager = null;
                }

				(m_states[m_connectedStateIndex] as MediaRemoteConnectionState).Connected = false;

				EventReceiver.Close(this);
			}

			Log.LogMethodExitId(Id);
		}

		//==================================
		//IStreamPointConsumable interface
		//==================================

		private Calbelia.StreamPoint.Base.Actions.ActionItemCollection m_actions;
		/// <summary>
		/// Collection of actions supported by the device input
		/// </summary>
		public Calbelia.StreamPoint.Base.Actions.ActionItemCollection Actions
		{
			get{return m_actions;}
		}//Actions

		private StateCollection m_states;
		/// <summary>
		/// Collection of states supported by the device input
		/// </summary>
		public StateCollection States
		{
			get{return m_states;}
		}//States

		/// <summary>
		/// Prepares everything that does not need a running device: the timer, the collections, the
		/// memory builders and the data built from configuration, the command manager and source
		/// registrations, states, actions, acceleration and the waiting screen delay. Device and
		/// configuration event subscriptions come last, so their handlers cannot fire on a partly
		/// built component.
		/// </summary>
		public void Initialize()
		{
            // Forces the first page fault at address 0 to rebuild the virtual memory and the menus
            // from scratch.
            m_coldResetNeeded = true;

            m_waitingScreenDisplayTimer = new Calbelia.Timers.Timer();
    		m_waitingScreenDisplayTimer.Tick   += new TimeEventHandler(this.OnWaitingScreenDisplayTimerTick);

			m_menuBuildInfoCollection = new MenuBuildInfoCollection();
			m_mapItemKeyToMenuItems    = new Hashtable();

            m_orphanMemoryObjects  = new ArrayList();
            m_promptsToRemove  = new ArrayList();

			// The builder set takes this component and must exist before
			// CreateDataCollectionsForVmmConstruction asks it for the dictionary, stencil and
			// dynamic group builders.
			m_memoryBuilders = new MemoryBuilderSet(this);
			this.CreateDataCollectionsForVmmConstruction();

            // Create the command manager
            m_commandManager = new CommandManager();

			// Register to all sources, and subscribe to their ready event
			foreach(ISource source in m_streamPoint.Sources)
			{
				// Every source receives this component and the shared command manager. Its Ready
				// event only sets m_sourceChanged, and the menus are rebuilt later by
				// ResetMenuIfSourceChanged.
				source.RegisterDevice(this, m_commandManager, this, this);
                source.Ready += OnSourceReady;
			}


			m_menuAccelerationFunction = MenuAccelerationFunction.CreateDefault();

			// InitializeStates records the connection state index that Dispose relies on.
			this.InitializeStates();
			this.InitializeActions();
			this.InitAcceleration();

            m_statusBarText = string.Empty;
            m_statusBarTextForHotReset = string.Empty;

			XmlVarNode waitingScreenDisplayNode = m_configuration.Root.SelectSingleNode("WaitingScreen/Delay");
			// The delay text is parsed with invariant digits, so "750" gives 750 milliseconds
			// under any culture. A missing node gives the 500 millisecond default, while text that
			// is not a number makes Convert throw FormatException out of Initialize.
			m_waitingScreenDisplayDelay= (waitingScreenDisplayNode != null) ? Convert.ToInt32(waitingScreenDisplayNode.InnerText, CultureInfo.InvariantCulture.NumberFormat) : DefaultWaitingScreenDisplayDelay;

			this.SubscribeToSystemEvents();

			// The callback wires the per-event handlers in OnAtlantaMediaRemoteSubscribe, ending
			// with the Connected event that starts the device.
			EventReceiver.Get(m_device).Subscribe(new EventHandler(this.OnAtlantaMediaRemoteSubscribe));
			// OnMediaRemoteDeviceConfigurationChanged pushes configuration changes to the device
			// and updates the matching settings check marks.
			m_configuration.MediaRemoteDeviceConfigurationChanged += new MediaRemoteDeviceConfigurationEventHandler(this.OnMediaRemoteDeviceConfigurationChanged);
		}

        public event EventHandler Idle;
        public event EventHandler PoweringOff;
        public event EventHandler PoweredOn;

		public string Name
		{
			get{return "Calbelia MediaRemote (";}
		}

		/// <summary>
		/// Access to the device configuration
		/// </summary>
		public DeviceConfiguration Configuration
		{
			get{return m_configuration;}
		}//Configuration

        /// <summary>
        /// m_powerOffRequested is set before PowerOff so that the powered-off packet the device may
        /// send back is not reported as PoweringOff. An unavailable device is ignored, and the flag
        /// stays set.
        /// </summary>
        public void RequestPowerOff()
        {
            Log.LogMethodEntryId(Id);
			m_powerOffRequested = true;
			try
			{
				m_device.PowerOff();
			}
			catch(DeviceNotAvailableException)
			{}
			Log.LogMethodExitId(Id);
        }

		public IStreamPoint StreamPoint
		{
			get{return m_streamPoint;}
		}

		public Calbelia.StreamPoint.IO.IAtlantaMediaRemote AtlantaMediaRemote
		{
			get{return m_device;}
		}

		public DeviceCapabilities DeviceCapabilities
		{
			get{return m_deviceCapabilities;}
		}
        public event PageFaultAlreadyProcessedDelegate PageFaultAlreadyProcessed;

		public IVirtualMemoryManagement VirtualMemoryManager
		{
			get{return m_virtualMemoryManager;}
		}

		/// <summary>
		/// Valid only after RebuildVMM has created the virtual memory manager. Many methods lock on
		/// the returned object, which makes it the second lock of this class.
		/// </summary>
		public IPhysicalMemoryManagement PhysicalMemoryManager
		{
			get{return m_virtualMemoryManager.PhysicalMemory;}
		}

		public IIndexTable MainIndexTable
		{
			get{return m_mainIndexTable;}
		}

		public MemoryBuilderSet MemoryBuilders
		{
			get{return m_memoryBuilders;}
		}

        public ISharedBindingListSet SharedBindingLists
        {
			get{return m_sharedBindingLists;}
        }

		public Hashtable Dictionaries
        {
			get{return m_dictionaries;}
        }

        public ICharacterMapList CharacterMaps
        {
			get{return m_characterMaps;}
        }

        public IStencilList Stencils
        {
			get{return m_stencils;}
        }

        public IDynamicMenuGroupList DynamicMenuGroups
        {
			get{return m_dynamicMenuGroups;}
        }

		public MenuAccelerationFunction MenuAccelerationFunction
		{
			get {return m_menuAccelerationFunction;}
			set {m_menuAccelerationFunction = value;}
		}

		public IMenuBuildInfoCollection MenuBuildInfoCollection
		{
			get { return m_menuBuildInfoCollection; }
		}

        [Obsolete("Icon indicating if the item is in the DJ List is not in specs anymore", false)]
        public Hashtable MapItemKeyToMenuItems
        {
			get {return m_mapItemKeyToMenuItems;}
        }

		/// <summary>
		/// These four settings pass through to the private global parameter properties, which
		/// translate between setting menu ids and the numeric codes the device uses.
		/// </summary>
		public string KeypadBacklight
		{
            get { return KeypadBacklightGlobalParameter; }
            set { KeypadBacklightGlobalParameter = value; }
		}

	    public string LcdDisplayLightDuration
		{
            get { return LcdDisplayLightDurationGlobalParameter; }
            set { LcdDisplayLightDurationGlobalParameter = value; }
		}

        public string Contrast
		{
            get { return ContrastGlobalParameter; }
            set { ContrastGlobalParameter = value; }
		}

	    public string SleepTimeout
		{
            get { return SleepTimeoutGlobalParameter; }
            set { SleepTimeoutGlobalParameter = value; }
		}

		public ITransferLog TransferLog
		{
			get	{ return m_transferLog; }
			set	{ m_transferLog = value; }
		}

		//==================================
		//IMediaRemoteDevice interface
		//==================================

		#region Prompts
        public void CreateAndDisplayPrompt(IHandle promptHandle)
        {
            // Builds the prompt's root menus as memory objects, choosing a layout from the prompt
            // type and message length. If the device is running, it then pushes the prompt's pages
            // and opens its first root menu. The prompt keeps the menu of the current selection as
            // its parent, which RemovePromptFromMemory later returns to.
            Log.MethodEntry(promptHandle);

            // Prompt texts are loaded on the caller's thread, so that thread's UI culture is set
            // to the device culture first.
            Thread.CurrentThread.CurrentUICulture = m_uiCulture;

            IPrompt prompt = promptHandle as IPrompt;
			// With nothing selected yet, the root menu's selected child stands in, so ParentMenu
			// becomes the root menu.
			IMenuItem menu = SelectedMenuItem == null ? ((MainIndexTable.RootMenu.Tag as MenuComponentTag).MemoryObject as IMenuItemCollectionMemoryObject).SelectedChildItem : SelectedMenuItem;
			prompt.ParentMenu = menu.Parent;

            // Prompt kinds are told apart by comparing the runtime type name with PromptType
            // names.
            string promptType = prompt.GetType().Name;

			if (promptType == PromptType.NowPlaying.ToString())
			{
				BuildNowPlaying(prompt);
			}
			else
			{
				// Usable characters per line, so a screen width of 128 gives 123. With three
				// message lines, a 300-character message fits one screen (300 is at most 369),
				// while a 400-character one is split across screens. Inline and waiting prompts
				// always use one screen, and any text past their last line is not shown.
				int screenWidth = this.DeviceCapabilities.ScreenWidth - 5;

				if (prompt.InlineMessage)
				{
					BuildPromptInOneScreen(prompt, screenWidth);
				}
				else if (prompt.Message.Length <= screenWidth * prompt.NbMessageLines || promptType == PromptType.Waiting.ToString())
				{
					BuildPromptInOneScreen(prompt, screenWidth);
				}
				else
				{
					BuildPromptOnMultipleScreens(prompt, screenWidth);
				}
			}

            try
            {
                // Without a running device the prompt is only built in virtual memory, and nothing
                // is sent.
                if (m_device.IsRunning)
                {
                    lock(this.PhysicalMemoryManager)
                    {
                        // because of action interactions, pages may be in invalid state (not sent to the device).
                        // this "InvalidateDirtyPages" instruction ensures that all prompt pages will be sent to
                        // the device...
                        this.PhysicalMemoryManager.InvalidateDirtyPages();

                        // Sends the pages for the parent menu's selection and for each root menu's
                        // selection, all bottom up.
                        this.GetAndTransferUsefulPages(prompt, SortOrder.BottomUp);
                        // The first root menu is the prompt's first screen.
                        this.OpenItem((prompt.RootMenus[0].Tag as MenuComponentTag).MemoryObject.VirtualAddress);
                    }
                }
            }
            catch (DeviceNotAvailableException)
            {}

            Log.MethodExit();
        }

		/// <summary>
		/// Frees a prompt's root menus from virtual memory and resends, top down, the pages of the
		/// menu the prompt was opened from. Prompts flagged DontGoBackToNavigationMenu are only
		/// queued, and the next prompt that does go back frees them first, so a chain of such
		/// prompts is released at once.
		/// </summary>
		public void RemovePromptFromMemory(IHandle promptHandle)
        {
            IPrompt prompt = promptHandle as IPrompt;

            if(prompt.DontGoBackToNavigationMenu)
            {
                m_promptsToRemove.Add(prompt);
                return;
            }

            lock(this.PhysicalMemoryManager)
            {
                // Queued prompts are freed before this one, under the same physical memory lock.
                foreach(IPrompt promptToRemove in m_promptsToRemove)
                {
                    foreach(IRootMenu rootMenu in promptToRemove.RootMenus)
                    {
                        (rootMenu.Tag as MenuComponentTag).DeleteAllChildMenuItems(this);

                        (rootMenu.Tag as MenuComponentTag).MemoryObject.Free();
                        // Each root memory object is freed and dropped from the orphan list that
                        // the prompt builders added it to.
                        m_orphanMemoryObjects.Remove((rootMenu.Tag as MenuComponentTag).MemoryObject);
                    }
                }
                m_promptsToRemove.Clear();

                foreach(IRootMenu rootMenu in prompt.RootMenus)
                {
                    (rootMenu.Tag as MenuComponentTag).DeleteAllChildMenuItems(this);

                    (rootMenu.Tag as MenuComponentTag).MemoryObject.Free();
                    m_orphanMemoryObjects.Remove((rootMenu.Tag as MenuComponentTag).MemoryObject);

                }
                
                // Pages made dirty by the removal are invalidated before the parent's pages are
                // sent again.
                this.PhysicalMemoryManager.InvalidateDirtyPages();
                // The parent menu's current selection decides which pages are needed. They are
                // sent top down.
                this.GetAndTransferUsefulPages(((prompt.ParentMenu.Tag as MenuComponentTag).MemoryObject as IMenuItemCollectionMemoryObject).SelectedChildItem, SortOrder.TopDown);
            }
        }

		/// <summary>
		/// Forwards the answer to the NonBlockingPromptBoxAnsweredByTheUser event, with this
		/// component as sender.
		/// </summary>
		public void NotifyNonBlockingPromptBoxAnsweredByTheUser(IPromptBox promptBox, PromptType type)
		{
			Log.MethodEntry(promptBox, type);
			this.RaiseNonBlockingPromptBoxAnsweredByTheUser(promptBox, type);
			Log.MethodExit();
		}

		/// <summary>
		/// Closes the box returned by the last Create call and forgets it. PC control mode boxes
		/// are not tracked here.
		/// </summary>
		public void CloseCurrentPrompt()
		{
			if (m_currentPromptBox == null)
				return;

			lock (this.SyncRoot)
			{
				m_currentPromptBox.ClosePromptIfDisplayed();
				m_currentPromptBox = null;
			}
		}

		/// <summary>
		/// Closes the current box only when the prompt manager's current prompt has the given type,
		/// compared by runtime type name. With no manager or no prompt it does nothing.
		/// </summary>
		public void CloseCurrentPrompt(PromptType type)
		{
			if (m_promptManager == null || m_promptManager.CurrentPrompt == null)
				return;

			if (m_promptManager.CurrentPrompt.GetType().Name != type.ToString())
				return;

			CloseCurrentPrompt();
		}

		/// <summary>
		/// Every factory below creates a PromptBox with this component as both provider and creator
		/// and the shared prompt manager, records it as m_currentPromptBox under SyncRoot, and
		/// returns it. The trailing arguments are timeout, isInterruptible and inlineMessage; where
		/// the caller omits them, these overloads pass 0, false and true.
		/// </summary>
		public IPromptBox CreatePrompt(string title, string message, PromptSubType promptSubType)
		{
			IPromptBox promptBox;
			lock(SyncRoot) // To change 'promptCreator' role
			{
				m_currentPromptBox = new PromptBox(this, this, m_promptManager, PromptType.Prompt, promptSubType,
                                                    title, message, 0, false, true);
				promptBox = m_currentPromptBox;
			}
			return promptBox;
		}

		/// <summary>
		/// Same as above, except that the caller chooses whether the message is inline.
		/// </summary>
		public IPromptBox CreatePrompt(bool inlineMessage, string title, string message, PromptSubType promptSubType)
		{
			IPromptBox promptBox;
			lock(SyncRoot) // To change 'promptCreator' role
			{
				m_currentPromptBox = new PromptBox(this, this, m_promptManager, PromptType.Prompt, promptSubType,
                                                    title, message, 0, false, inlineMessage);
				promptBox = m_currentPromptBox;
			}
			return promptBox;
		}

		/// <summary>
		/// The notification overloads differ only in which of timeout, isInterruptible and
		/// inlineMessage the caller supplies. A timeout of 0 is passed when none is given.
		/// </summary>
		public IPromptBox CreateNotification(string title, string message)
		{
			IPromptBox promptBox;
			lock(SyncRoot) // To change 'promptCreator' role
			{
				m_currentPromptBox = new PromptBox(this, this, m_promptManager, PromptType.Notification, PromptSubType.Default,
                                                    title, message, 0, false, true);
				promptBox = m_currentPromptBox;
			}
			return promptBox;
		}

        public IPromptBox CreateNotification(string title, string message, int timeout)
        {
			IPromptBox promptBox;
			lock(SyncRoot) // To change 'promptCreator' role
			{
				m_currentPromptBox = new PromptBox(this, this, m_promptManager, PromptType.Notification, PromptSubType.Default,
                                                    title, message, timeout, false, true);
				promptBox = m_currentPromptBox;
			}
			return promptBox;
        }

        public IPromptBox CreateNotification(string title, string message, bool isInterruptible)
        {
			IPromptBox promptBox;
			lock(SyncRoot) // To change 'promptCreator' role
			{
				m_currentPromptBox = new PromptBox(this, this, m_promptManager, PromptType.Notification, PromptSubType.Default,
                                                    title, message, 0, isInterruptible, true);
				promptBox = m_currentPromptBox;
			}
			return promptBox;
        }

		public IPromptBox CreateNotification(string title, string message, int timeout, bool isInterruptible)
		{
			IPromptBox promptBox;
			lock(SyncRoot) // To change 'promptCreator' role
			{
				m_currentPromptBox = new PromptBox(this, this, m_promptManager, PromptType.Notification, PromptSubType.Default,
                                                    title, message, timeout, isInterruptible, true);
				promptBox = m_currentPromptBox;
			}
			return promptBox;
		}

        public IPromptBox CreateNotification(bool inlineMessage, string title, string message)
        {
			IPromptBox promptBox;
			lock(SyncRoot) // To change 'promptCreator' role
			{
				m_currentPromptBox = new PromptBox(this, this, m_promptManager, PromptType.Notification, PromptSubType.Default,
                                                    title, message, 0, false, inlineMessage);
				promptBox = m_currentPromptBox;
			}
			return promptBox;
        }

        public IPromptBox CreateNotification(bool inlineMessage, string title, string message, int timeout)
        {
			IPromptBox promptBox;
			lock(SyncRoot) // To change 'promptCreator' role
			{
				m_currentPromptBox = new PromptBox(this, this, m_promptManager, PromptType.Notification, PromptSubType.Default,
                                                    title, message, timeout, false, inlineMessage);
				promptBox = m_currentPromptBox;
			}
			return promptBox;
        }

		public IPromptBox CreateNotification(bool inlineMessage, string title, string message, bool isInterruptible)
		{
			IPromptBox promptBox;
			lock(SyncRoot) // To change 'promptCreator' role
			{
				m_currentPromptBox = new PromptBox(this, this, m_promptManager, PromptType.Notification, PromptSubType.Default,
                                                    title, message, 0, isInterruptible, inlineMessage);
				promptBox = m_currentPromptBox;
			}
			return promptBox;
		}

        public IPromptBox CreateNotification(bool inlineMessage, string title, string message, int timeout, bool isInterruptible)
        {
			IPromptBox promptBox;
			lock(SyncRoot) // To change 'promptCreator' role
			{
				m_currentPromptBox = new PromptBox(this, this, m_promptManager, PromptType.Notification, PromptSubType.Default,
                                                    title, message, timeout, isInterruptible, inlineMessage);
				promptBox = m_currentPromptBox;
			}
			return promptBox;
        }

        /// <summary>
        /// Waiting prompts are created inline here, and CreateAndDisplayPrompt also keeps waiting
        /// prompts on one screen however long the message is.
        /// </summary>
        public IPromptBox CreateWaiting(string title, string message)
		{
            IPromptBox promptBox;
            lock(SyncRoot) // To change 'promptCreator' role
            {
				m_currentPromptBox = new PromptBox(this, this, m_promptManager, PromptType.Waiting, PromptSubType.Default,
                                                    title, message, 0, false, true);
                promptBox = m_currentPromptBox;
            }
            return promptBox;
        }

		public IPromptBox CreateWaiting(string title, string message, int timeout)
        {
			IPromptBox promptBox;
			lock(SyncRoot) // To change 'promptCreator' role
			{
				m_currentPromptBox = new PromptBox(this, this, m_promptManager, PromptType.Waiting, PromptSubType.Default, 
                                                    title, message, timeout, false, true);
				promptBox = m_currentPromptBox;
			}
			return promptBox;
		}

        public IPromptBox CreateWaiting(string title, string message, int timeout, bool isInterruptible)
        {
			IPromptBox promptBox;
			lock(SyncRoot) // To change 'promptCreator' role
			{
				m_currentPromptBox = new PromptBox(this, this, m_promptManager, PromptType.Waiting, PromptSubType.Default,
                                                    title, message, timeout, isInterruptible, true);
				promptBox = m_currentPromptBox;
			}
			return promptBox;
        }

        public IPromptBox CreateWaiting(string title, string message, bool isInterruptible)
        {
			IPromptBox promptBox;
			lock(SyncRoot) // To change 'promptCreator' role
			{
				m_currentPromptBox = new PromptBox(this, this, m_promptManager, PromptType.Waiting, PromptSubType.Default,
                                                    title, message, 0, isInterruptible, true);
				promptBox = m_currentPromptBox;
			}
			return promptBox;
        }

        /// <summary>
        /// Not stored in m_currentPromptBox and not locked. The caller keeps the box, as
        /// OnPCControlModeEntered does in m_pcControlModeBox.
        /// </summary>
        public IPromptBox CreatePCControlMode()
        {
				return new PromptBox(this, this, m_promptManager, PromptType.PCControlMode, PromptSubType.Default,
                                                    string.Empty, string.Empty, 0, false, true);
        }

        /// <summary>
        /// Now playing boxes are created interruptible. The message, when one is given, is later
        /// split on semicolons by BuildNowPlaying.
        /// </summary>
        public IPromptBox CreateNowPlaying()
        {
			IPromptBox promptBox;
			lock(SyncRoot) // To change 'promptCreator' role
			{
				m_currentPromptBox = new PromptBox(this, this, m_promptManager, PromptType.NowPlaying, PromptSubType.Default,
                                                    string.Empty, string.Empty, 0, true, true);
				promptBox = m_currentPromptBox;
			}
			return promptBox;
        }

        public IPromptBox CreateNowPlaying(string message)
        {
			IPromptBox promptBox;
			lock(SyncRoot) // To change 'promptCreator' role
			{
				m_currentPromptBox = new PromptBox(this, this, m_promptManager, PromptType.NowPlaying, PromptSubType.Default,
                                                    string.Empty, message, 0, true, true);
				promptBox = m_currentPromptBox;
			}
			return promptBox;
        }
		#endregion

		/// <summary>
		/// Caches both values for hot reset, then sends the progress as a position on a 0 to 128
		/// scale. For example, 90 of 240 seconds gives 0.375 × 128 = 48. A total of zero sends 0,
		/// so there is no division by zero.
		/// </summary>
		public void UpdateDuration(int totalSeconds, int elapsedSeconds)
		{
            m_totalSecondsGlobalParameter = totalSeconds;
            m_elapsedSecondsGlobalParameter = elapsedSeconds;

            try
            {
                if (m_device.IsRunning)
                {
                    int positionInPixels = 0;
                    if (totalSeconds > 0)
                    {
                        positionInPixels = Convert.ToInt32(Math.Round((Convert.ToDouble(elapsedSeconds) / Convert.ToDouble(totalSeconds))*128));
                    }
                    m_device.BeginSetDuration(positionInPixels);
                }
            }
            catch (DeviceNotAvailableException)
            {}
		}

		/// <summary>
		/// Cached before the running check, so a later hot reset resends the latest state.
		/// </summary>
		public void UpdateMuteStatus(bool muteOn)
		{
            m_muteOn = muteOn;

            if (!m_device.IsRunning)
            {
                return ;
            }
			try
			{
                m_device.BeginMute(m_muteOn);
			}
			catch (DeviceNotAvailableException)
			{}
		}

		public void UpdateVolumeStatus(int volume)
		{
            m_volume = volume;

            if (!m_device.IsRunning)
            {
                return;
            }
			try
			{
                m_device.BeginSetVolumeLevel(m_volume);
			}
			catch(DeviceNotAvailableException)
			{}
		}

		/// <summary>
		/// Volume is sent before mute, and the running check here sits inside the try block.
		/// </summary>
		public void UpdateVolumeMuteStatus(int volume, bool mute)
		{
            m_volume = volume;
            m_muteOn = mute;

			try
			{
                if (!m_device.IsRunning)
                {
                    return ;
                }
				m_device.BeginSetVolumeLevel(m_volume);
                m_device.BeginMute(m_muteOn);
			}
			catch(DeviceNotAvailableException)
			{}
		}

		/// <summary>
		/// The int is narrowed through byte, so only its low eight bits pick the PlayStatus: 258
		/// becomes 2, and 0 is stop.
		/// </summary>
		public void UpdatePlayStatus(int playStatus)
		{
            m_playStatus = (PlayStatus)((byte)playStatus);

            if (!m_device.IsRunning)
            {
                return;
            }
            try
            {
                m_device.BeginSetPlayStatus(m_playStatus);
            }
            catch (DeviceNotAvailableException)
            {}
        }

        /// <summary>
        /// Splits seconds into minutes and seconds for the device, so 125 gives 2 and 5. A negative
        /// value gives a negative remainder, which fails the range assert in
        /// UpdatePositionTimeSeconds.
        /// </summary>
        public void UpdatePosition(int elapsedSeconds)
        {
            m_elapsedSecondsGlobalParameter = elapsedSeconds;

            try
            {
                if (!m_device.IsRunning)
                {
                    return;
                }
                int minutes = elapsedSeconds / 60;
                int seconds = elapsedSeconds % 60;
                this.UpdatePositionTimeMinutes(minutes);
                this.UpdatePositionTimeSeconds(seconds);
            }
            catch (DeviceNotAvailableException)
            {
            }
        }

        /// <summary>
        /// Only characters that differ from what was last written are sent, between a hide and a
        /// show of the status bar. With "TRACK 01" on screen and "TRACK 02" requested, only index 7
        /// is written, and then length 8 shows the bar again. Bytes come from Encoding.Default.
        /// </summary>
        public void UpdateStatusBarText(string statusBarText)
        {
			// Text longer than 15 characters fails this assert.
			Assert.InRange(statusBarText.Length, 0, 15);

            // Remembered before the running check, so a hot reset resends the text even if the
            // device is off now.
            m_statusBarTextForHotReset = statusBarText;

            if (!m_device.IsRunning)
            {
                return;
            }

            try
            {
                // Length 0 hides the bar while characters are rewritten, so partly updated text is
                // never shown.
                m_device.BeginSetStatusBarTextLength(0); // hide
                if (statusBarText.Length > 0)
                {
					byte[] oldTextBytes = Encoding.Default.GetBytes(m_statusBarText);
					byte[] newTextBytes = Encoding.Default.GetBytes(statusBarText);
                    for (int index = 0; index < newTextBytes.Length; ++index)
                    {
						byte newTextPart = newTextBytes[index];

						bool byteIsDifferent = ((index < oldTextBytes.Length) && (newTextBytes[index] != oldTextBytes[index]));
						// Positions past the old text's end are always written, and positions in
						// both texts are written only if they differ. Old bytes past the new
						// length stay in device memory but fall outside the shown length.
						bool byteIsEmpty = index >= oldTextBytes.Length;

						if (byteIsDifferent || byteIsEmpty)
						{
                            m_device.BeginSetStatusBarChar(
                                index,                 // index
                                newTextPart);  // char
						}
                    }
                    m_device.BeginSetStatusBarTextLength(statusBarText.Length); // show change
                }
				// Updated only once every write succeeded. An empty request leaves the bar hidden
				// and empties this field, so the next text is written in full.
				m_statusBarText = statusBarText;
            }
            catch (DeviceNotAvailableException)
            {}
        }

        /// <summary>
        /// The first call flips the flag from 0 to 1 and starts the timer. Calls made while a
        /// request is pending return at once, so nested shows share one timer run.
        /// </summary>
        public void ShowWaitingScreen()
        {
            if (Interlocked.CompareExchange(ref m_waitingScreenDisplayRequested, 1, 0) == 1)
            {
                return;
            }

            m_waitingScreenDisplayTimer.Start(m_waitingScreenDisplayDelay);
        }

        /// <summary>
        /// Only a call that flips the flag from 1 to 0 goes on. Under the timer lock it stops the
        /// timer, so a pending tick finds the flag cleared, and it hides the screen only if the
        /// tick already showed it.
        /// </summary>
        public void HideWaitingScreen()
        {
            if(Interlocked.CompareExchange(ref m_waitingScreenDisplayRequested, 0, 1) == 0)
            {
                return;
            }

            lock (this.SyncWaitingScreenDisplayTimer)
            {
                m_waitingScreenDisplayTimer.Stop();
                if(m_waitingScreenDisplayed)
                {
                    try
                    {
                        m_device.BeginHideWaitingScreen();
                        m_waitingScreenDisplayed = false;
                    }
                    catch (DeviceNotAvailableException)
                    {}
                }
            }
        }

        /// <summary>
        /// Remembers where the user was, the parent of the current selection, and which menu is
        /// being jumped to, for GoBack. It then shows the menu named menuId and sends its pages top
        /// down.
        /// </summary>
        public void JumpToMenu(string menuId)
        {
            IMenuItem selectedMenuItem;
            lock(this.PhysicalMemoryManager)
			{
				selectedMenuItem = SelectedMenuItem == null ? ((MainIndexTable.RootMenu.Tag as MenuComponentTag).MemoryObject as IMenuItemCollectionMemoryObject).SelectedChildItem : SelectedMenuItem;
                m_goBackMenu = selectedMenuItem.Parent;

                m_lastJumpMenu = this.MenuBuildInfoCollection[menuId].Menu;
				SafeJump(m_lastJumpMenu, SortOrder.TopDown);
			}
        }

        /// <summary>
        /// Returns from a jump made by JumpToMenu, or otherwise goes up one level. The remembered
        /// target is dropped as soon as the user's current menu is no longer the jumped-to menu, so
        /// GoBack after further navigation behaves like a plain step up.
        /// </summary>
        public void GoBack()
        {
            lock(SyncRoot)
            {
                if (m_lastJumpMenu != null && SelectedMenuItem.Parent != m_lastJumpMenu)
                    m_goBackMenu = null;

                // Without a target, the selected item's parent menu is itself an item, and the
                // menu containing that item is shown. Nothing happens at level 1 or when nothing
                // is selected.
                if (m_goBackMenu == null)
                {
                    if ((!ReferenceEquals(this.SelectedMenuItem, null)) && (((IMenuBase)SelectedMenuItem).Level != 1))
                    {
                        SafeJump(((SelectedMenuItem.Parent as IMenuItem).Parent), SortOrder.TopDown);
                    }
                    return;
                }
                else
                {
                    // When returning from a level-1 menu to a deeper menu outside it, the
                    // displayed list is first pointed at the branch that leads to the target. The
                    // walk climbs from the target to its level-1 ancestor, which becomes the
                    // displayed list's selected child at its own menu index, and that single page
                    // is resent.
                    if (m_goBackMenu.Level > 0)
                    {
                        IMenuItem currentPage = m_goBackMenu as IMenuItem;
                        if ((!((IMenuBase)SelectedMenuItem).IsAncestorOf(m_goBackMenu as IMenuItem))
                            && (((IMenuBase)SelectedMenuItem).Level == 1))
                        {

                            while (((IMenuBase)currentPage).Level > 1)
                            {
                                currentPage = currentPage.Parent as IMenuItem;
                            }

                            // update displayed pages
                            lock(this.PhysicalMemoryManager)
                            {
                                MemoryObjects.IMenuItemCollectionMemoryObject displayedMenuMemoryObject = (SelectedMenuItem.Parent.Tag as MenuComponentTag).MemoryObject as IMenuItemCollectionMemoryObject;
                                displayedMenuMemoryObject.SelectedChildItem = currentPage;
                                displayedMenuMemoryObject.SelectedRowOffset = ((currentPage.Tag as MenuComponentTag).MemoryObject as IMenuItemMemoryObject).MenuIndex;
                                IMemoryPage memoryPageContainingSelectedRowOffset = displayedMenuMemoryObject.Pointer.Page;
                                // The page is marked dirty, invalidated on the device, rewritten
                                // at its current physical address and validated again. If the
                                // final validation fails, the page is virtualized instead of
                                // staying marked as present.
                                memoryPageContainingSelectedRowOffset.IsDirtyInPhysicalMemory = true;
                                int physicalBaseAddress = memoryPageContainingSelectedRowOffset.PhysicalBaseAddress;
                                try
                                {
                                    this.PhysicalMemoryManager.Validate(memoryPageContainingSelectedRowOffset, false);
                                    this.PhysicalMemoryManager.Transfer(memoryPageContainingSelectedRowOffset, physicalBaseAddress);
                                    try
                                    {
                                        this.PhysicalMemoryManager.Validate(memoryPageContainingSelectedRowOffset, true);
                                    }
                                    catch (DeviceNotAvailableException)
                                    {
                                        memoryPageContainingSelectedRowOffset.Virtualize();
                                    }
                                }
                                catch (DeviceNotAvailableException)
                                {}
                            }
                        }
                    }
                    // The target is used once and then cleared.
                    SafeJump(m_goBackMenu, SortOrder.TopDown);
                    m_goBackMenu = null;
                }
            }
        }

        /// <summary>
        /// Switches the active branch of one dynamic menu group and relinks the menu so only items
        /// of active branches are reachable. If the user is in that menu and the selection fell
        /// into the hidden branch, the new selection is opened; otherwise the device just redraws.
        /// The new branch is also written to the configuration, except for the DJList menu.
        /// </summary>
        public void ChangeDynamicMenu(string menuId, string groupId, string activeBranch)
        {
            Log.MethodEntry(menuId, groupId, activeBranch);

            lock(SyncRoot)
            {
                // Menus not yet built, for instance during the first build, are ignored rather
                // than failing.
                if (!this.MenuBuildInfoCollection.Contains(menuId))
                {
					Log.Info("menuId={0} does not exist or is not built yet.", menuId);
                    Log.MethodExit();
                    return;
                }

                if (m_configuration == null)
                    return;

                DynamicMenuGroup group = DynamicMenuGroups.GetItem(menuId, groupId);
                
                // Setting the branch that is already active does nothing, not even a redraw.
                if (group.ActiveBranch == activeBranch) 
                {
                    Log.MethodExit();
                    return;
                }

                group.ActiveBranch = activeBranch;

                IMenuBuildInfo menuBuildInfo1 = this.MenuBuildInfoCollection[menuId];
                IMenuBase menu1               = menuBuildInfo1.Menu;
                MenuComponentTag tag1         = menu1.Tag as MenuComponentTag;

                // Read before SetDynamicMenu moves the selection: this is the branch of the
                // currently selected child.
                string checkState = (((tag1.MemoryObject as IMenuItemCollectionMemoryObject).SelectedChildItem as IMenuItem).Tag as MenuComponentTag).DynamicBranch;

                // True when the selection sits in a branch other than the new one, such as an item
                // in "AllRadio" when switching to "RadioBySource". Items with an empty branch are
                // always shown, so they never count.
                bool selectedMenuItemNotInNewRootMenu = (checkState.Length > 0 && checkState != activeBranch);

                SetDynamicMenu(menuId);

                if (SelectedMenuItemParentMenuId == menuId)
                {
                    if (selectedMenuItemNotInNewRootMenu)
                    {
                        if (m_menuTracker != null)
                        {
                            // The tracker owns the selection when it exists; otherwise the cached
                            // field does.
                            m_menuTracker.SelectedMenuItem = (tag1.MemoryObject as IMenuItemCollectionMemoryObject).SelectedChildItem;
                        }
                        else
                        {
                            m_selectedMenuItem = (tag1.MemoryObject as IMenuItemCollectionMemoryObject).SelectedChildItem;
                        }

                        int virtualAddress = ((((tag1.MemoryObject as IMenuItemCollectionMemoryObject).SelectedChildItem as IMenuItem).Tag as MenuComponentTag).MemoryObject.VirtualAddress);
                        // Opens the new selected child so the device leaves the hidden item.
                        this.OpenItem(virtualAddress);
                    }
                    else
                    {
                        try
                        {
                            if (m_device.IsRunning)
                            {
                                m_device.BeginRedraw();
                            }
                        }
                        catch (DeviceNotAvailableException)
                        {
                        }
                    }
                }
                if (menuId != "DJList")
                {
                    lock (m_configuration.SyncRoot)
                    {
                        m_configuration.ChangeDynamicMenuBranch(menuId, groupId, activeBranch);
                    }
                }
            }
            Log.MethodExit();
        }

        /// <summary>
        /// Walks every item of the menu once, in order, and hides items whose branch is not active
        /// in any of the menu's groups. Visible items are chained with overriding previous and next
        /// pointers that skip hidden neighbours and are renumbered with consecutive menu indexes,
        /// and the child count becomes the visible count. Writes go to the memory objects and, for
        /// pages already validated on the device, straight into device memory between one
        /// invalidation and one validation per page.
        /// </summary>
        internal void SetDynamicMenu(string menuId)
        {
            Log.MethodEntry(menuId);
            lock(this.PhysicalMemoryManager)
            {
                IMenuBuildInfo menuBuildInfo = this.MenuBuildInfoCollection[menuId];
                IMenuBase menu = menuBuildInfo.Menu;
                MenuComponentTag rootMenuTag = menu.Tag as MenuComponentTag;
                IDynamicMenuGroupList dynamicMenuGroups = this.DynamicMenuGroups.GetItems(menuId);

                // nbItems counts every item seen, itemIndex counts only visible ones, and
                // previousIndex holds the nbItems value of the last visible item. A gap between
                // that value and the current position means hidden items lie in between.
                int nbItems    = 0;
                int itemIndex  = 0;
                IMenuItem previousMenuItem = null;
                int previousIndex = -1;

                // Each page is invalidated once, collected here, and validated again after all
                // writes.
                Collections.Set pageSet = new Collections.Set();

                foreach(IMenuItem menuItem in menu.Items)
                {
                    MenuComponentTag tag = menuItem.Tag as MenuComponentTag;

                    // show item
                    bool isEnabled = false;
                    // Items with no branch belong to no group and are always shown.
                    if(tag.DynamicBranch.Length == 0)
                    {
                        isEnabled = true; // enabled by default
                    }
                    else
                    {
                        // The item is enabled if any group of this menu has a matching active
                        // branch.
                        foreach(DynamicMenuGroup group in dynamicMenuGroups)
                        {
                            if(group.ActiveBranch == tag.DynamicBranch)
                            {
                                isEnabled = true;
                                break;
                            }
                        }
                    }
                    
                    // disable item
                    if (!isEnabled)
                    {
                        // When the selected item becomes hidden, the selection moves to the
                        // previous visible item and the row offset is recomputed for it. With no
                        // previous visible item, the selection stays and the offset becomes 0.
                        if((rootMenuTag.MemoryObject as IMenuItemCollectionMemoryObject).SelectedChildItem == menuItem)
                        {
                            int selectedRowOffset = 0;
                            if(previousMenuItem != null)
                            {
                                (rootMenuTag.MemoryObject as IMenuItemCollectionMemoryObject).SelectedChildItem = previousMenuItem;
                                // Row offset for the previous visible item. Near the top it is its
                                // visible index: with 5 rows and three visible items before, the
                                // offset is 2. Near the end of a 20-item list with nbItems 18, it
                                // is 5 − (20 − 17) = 2. Otherwise the current offset is kept.
                                if(itemIndex - 1 < (menu.Tag as MenuComponentTag).Stencil.RowCount)
                                {
                                    selectedRowOffset = itemIndex - 1;
                                }
                                else if(menu.Items.Count - 1 - (nbItems - 1) < (menu.Tag as MenuComponentTag).Stencil.RowCount)
                                {
                                    selectedRowOffset = (menu.Tag as MenuComponentTag).Stencil.RowCount  - (menu.Items.Count - (nbItems - 1));
                                }
                                else 
                                {
                                    selectedRowOffset = (rootMenuTag.MemoryObject as IMenuItemCollectionMemoryObject).SelectedRowOffset;
                                }
                            }
                            (rootMenuTag.MemoryObject as IMenuItemCollectionMemoryObject).SelectedRowOffset = selectedRowOffset;
                        }
                    }
                    else 
                    {
                        // The first visible item becomes the selection when earlier items were
                        // hidden and the offset is 0. This covers a hidden selection that had no
                        // visible item before it.
                        if(itemIndex == 0 
                            && nbItems > 0
                            && (rootMenuTag.MemoryObject as IMenuItemCollectionMemoryObject).SelectedRowOffset == 0)
                        {
                            (rootMenuTag.MemoryObject as IMenuItemCollectionMemoryObject).SelectedChildItem = menuItem;
                        }

                        IMemoryPage menuItemPageInVmm = tag.MemoryObject.Pointer.Page;
                        int menuItemPageAddressInPhysicalMemory = menuItemPageInVmm.PhysicalBaseAddress;

                        try
                        {
                            // Only a page already on the device needs patching, and it is
                            // invalidated only the first time it is seen.
                            if (m_device.IsRunning
                                && menuItemPageInVmm.PhysicalMemoryState == PhysicalMemoryPageState.Validated
                                && (pageSet.Contains(menuItemPageInVmm) == false))
                            {
                                m_device.BeginInvalidatePhysicalPage(menuItemPageAddressInPhysicalMemory);
                                pageSet.Add(menuItemPageInVmm);
                            }
                        }
                        catch (DeviceNotAvailableException)
                        {}

                        // A gap means this item's stored previous link, and the previous visible
                        // item's stored next link, point at hidden items, so both are overridden.
                        // For example, a last visible item at position 2 and this one at 5 gives 5
                        // > 3.
                        if(nbItems > previousIndex + 1)
                        {
                            if(previousMenuItem != null)
                            {
                                (previousMenuItem.Tag as MenuComponentTag).MemoryObject.OverridenNextItemMemoryObject = tag.MemoryObject;
                                try
                                {
                                    if (m_device.IsRunning)
                                    {
                                        IMemoryPage previousMenuItemPageInVmm = (previousMenuItem.Tag as MenuComponentTag).MemoryObject.Pointer.Page;
                                        if (previousMenuItemPageInVmm.PhysicalMemoryState == PhysicalMemoryPageState.Validated)
                                        {
                                            // Only the low byte of the pointer field's virtual
                                            // address is kept, and it is used as the offset inside
                                            // the page written at its physical base address.
                                            int nextItemPointerVirtualAddress = (previousMenuItem.Tag as MenuComponentTag).MemoryObject.NextItemPointerVirtualAddress & 255;
                                            m_device.BeginWriteData(previousMenuItemPageInVmm.PhysicalBaseAddress, nextItemPointerVirtualAddress,(byte[])tag.MemoryObject.Pointer);
                                        }
                                    }
                                }
                                catch (DeviceNotAvailableException)
                                {}

                                tag.MemoryObject.OverridenPreviousItemMemoryObject = (previousMenuItem.Tag as MenuComponentTag).MemoryObject;
                                try
                                {
                                    if (m_device.IsRunning 
                                        && menuItemPageInVmm.PhysicalMemoryState == PhysicalMemoryPageState.Validated)
                                    {
                                        int previousItemPointerVirtualAddress = tag.MemoryObject.PreviousItemPointerVirtualAddress & 255;
                                        m_device.BeginWriteData(menuItemPageAddressInPhysicalMemory, previousItemPointerVirtualAddress, (byte[])tag.MemoryObject.OverridenPreviousItemMemoryObject.Pointer);
                                    }
                                }
                                catch(DeviceNotAvailableException)
                                {}

                            }
                            else 
                            {
                                // Leading items were hidden, so the first visible item gets a null
                                // previous link.
                                tag.MemoryObject.OverridenPreviousItemMemoryObject = MenuMemoryObjectBase.Null;
                                try
                                {
                                    if (m_device.IsRunning 
                                        && menuItemPageInVmm.PhysicalMemoryState == PhysicalMemoryPageState.Validated)
                                    {
                                        int previousItemPointerVirtualAddress = tag.MemoryObject.PreviousItemPointerVirtualAddress & 255;
                                        m_device.BeginWriteData(menuItemPageAddressInPhysicalMemory, 
                                                                previousItemPointerVirtualAddress, 
                                                                (byte[])Pointer.Null);
                                    }
                                }
                                catch(DeviceNotAvailableException)
                                {}

                            }
                        }
                        else
                        {
                            // No gap: the first visible item gets a null previous link and the
                            // others have their override cleared. The device copy is rewritten
                            // with the matching pointer either way.
                            if(previousMenuItem == null)
                            {
                                tag.MemoryObject.OverridenPreviousItemMemoryObject = MenuMemoryObjectBase.Null;
                            }
                            else
                            {
                                tag.MemoryObject.OverridenPreviousItemMemoryObject = null;
                            }

                            try
                            {
                                if (m_device.IsRunning
                                    && menuItemPageInVmm.PhysicalMemoryState == PhysicalMemoryPageState.Validated)
                                {
                                    int previousItemPointerVirtualAddress = tag.MemoryObject.PreviousItemPointerVirtualAddress & 255;
                                    m_device.BeginWriteData(menuItemPageAddressInPhysicalMemory, 
                                                            previousItemPointerVirtualAddress, 
                                                            (byte[])(previousMenuItem == null ? Pointer.Null : (previousMenuItem.Tag as MenuComponentTag).MemoryObject.Pointer));
                                }
                            }
                            catch(DeviceNotAvailableException)
                            {}
                        }

                        //
                        // update rootMenu selected row offset
                        if((rootMenuTag.MemoryObject as IMenuItemCollectionMemoryObject).SelectedChildItem == menuItem)
                        {
                            int selectedRowOffset = 0;
                            if(itemIndex < (menu.Tag as MenuComponentTag).Stencil.RowCount)
                            {
                                selectedRowOffset = itemIndex;
                            }
                            else if(menu.Items.Count - 1 - nbItems < (menu.Tag as MenuComponentTag).Stencil.RowCount)
                            {
                                selectedRowOffset = (menu.Tag as MenuComponentTag).Stencil.RowCount - (menu.Items.Count - nbItems);
                            }
                            else
                            {
                                selectedRowOffset = (rootMenuTag.MemoryObject as IMenuItemCollectionMemoryObject).SelectedRowOffset;
                            }
                            (rootMenuTag.MemoryObject as IMenuItemCollectionMemoryObject).SelectedRowOffset = selectedRowOffset;
                        }

                        // update menuIndex
                        ushort menuIndex = itemIndex <= UInt16.MaxValue 
                                            ? (ushort)itemIndex
                                            : (ushort)UInt16.MaxValue;

                        (tag.MemoryObject as IMenuItemMemoryObject).MenuIndex = menuIndex;
                        // The index goes out big endian: 300 is written as the bytes 1 and 44.
                        // Indexes past 65535 were clamped to 65535 just above rather than wrapped.
                        try
                        {
                            if (m_device.IsRunning
                                && menuItemPageInVmm.PhysicalMemoryState == PhysicalMemoryPageState.Validated)
                            {
                                int menuIndexVirtualAddress = (tag.MemoryObject as IMenuItemMemoryObject).MenuIndexVirtualAddress & 255;
                                m_device.BeginWriteData(menuItemPageAddressInPhysicalMemory, 
                                    menuIndexVirtualAddress,
                                    new byte[2]{Convert.ToByte(menuIndex >> 8), Convert.ToByte(menuIndex & 255)});
                            }
                        }
                        catch(DeviceNotAvailableException)
                        {}

                        // This item becomes the link target for the next visible item.
                        previousMenuItem = menuItem;
                        previousIndex = nbItems;
                        ++itemIndex;
                    }

                    //now next item
                    ++nbItems;
                }

                // The last visible item ends the chain with a null next link, so trailing hidden
                // items are unreachable.
                if(previousMenuItem != null)
                {
                    (previousMenuItem.Tag as MenuComponentTag).MemoryObject.OverridenNextItemMemoryObject = MenuMemoryObjectBase.Null;
                    try
                    {
                        if (m_device.IsRunning)
                        {
                            IMemoryPage previousMenuItemPageInVmm = (previousMenuItem.Tag as MenuComponentTag).MemoryObject.Pointer.Page;
                            if (previousMenuItemPageInVmm.PhysicalMemoryState == PhysicalMemoryPageState.Validated)
                            {
                                int nextItemPointerVirtualAddress = (previousMenuItem.Tag as MenuComponentTag).MemoryObject.NextItemPointerVirtualAddress & 255;
                                m_device.BeginWriteData(previousMenuItemPageInVmm.PhysicalBaseAddress,
                                                        nextItemPointerVirtualAddress,
                                                        (byte[])Pointer.Null);
                            }
                        }
                    }
                    catch(DeviceNotAvailableException)
                    {}
                }

                try
                {
                    if(m_device.IsRunning)
                    {
                        // Each patched page is validated again with its own virtual base address.
                        foreach(IMemoryPage page in pageSet)
                        {
                            m_device.BeginValidatePhysicalPage(page.PhysicalBaseAddress, page.VirtualBaseAddress);
                        }
                    }
                }
                catch(DeviceNotAvailableException)
                {}
                                
                (rootMenuTag.MemoryObject as IMenuItemCollectionMemoryObject).ChildrenMenuItemsCount = Convert.ToUInt16(Math.Min(UInt16.MaxValue, itemIndex));

                try
                {
                    if (m_device.IsRunning)
                    {
                        // The root menu object changed (selection, offset and child count), so its
                        // whole page is invalidated, rewritten at its physical address and
                        // validated again. A failed validation virtualizes the page instead.
                        IMemoryPage rootMenuPageInVmm = rootMenuTag.MemoryObject.Pointer.Page;
                        if (rootMenuPageInVmm.PhysicalMemoryState == PhysicalMemoryPageState.Validated)
                        {
                            int rootMenuPageAddressInPhysicalMemory = rootMenuPageInVmm.PhysicalBaseAddress;

                            // invalidate
                            this.PhysicalMemoryManager.Validate(rootMenuPageInVmm, false);
                            this.PhysicalMemoryManager.Transfer(rootMenuPageInVmm, rootMenuPageAddressInPhysicalMemory);
                            try
                            {
                                this.PhysicalMemoryManager.Validate(rootMenuPageInVmm, true);
                            }
                            catch(DeviceNotAvailableException)
                            {
                                rootMenuPageInVmm.Virtualize();
                            }
                        }
                    }
                }
                catch(DeviceNotAvailableException)
                {}
            }
            Log.MethodExit();
        }

		/// <summary>
		/// Opens the item at a virtual address on the device and redraws. Nothing happens while the
		/// device is not running.
		/// </summary>
		public void OpenItem(int virtualAddress)
        {
            try
            {
                if(m_device.IsRunning)
                {
                    m_device.BeginOpenItem(virtualAddress);
                    m_device.BeginRedraw();
                }
            }
            catch(DeviceNotAvailableException)
            {}
        }

		/// <summary>
		/// Jumps from the selected item to its counterpart in the parent menu's last item. The
		/// selected item's last attribute holds the text looked for, which is matched against each
		/// destination item's first attribute. The match becomes the destination's selection at the
		/// current row offset; with no match the selection is unchanged, and the destination is
		/// opened in both cases.
		/// </summary>
		public void OpenShortcut()
        {
            IMenuBase parent = this.SelectedMenuItem.Parent;
            IMenuBase destination = parent.Items[parent.Items.Count - 1];

            MenuComponentTag tag = this.SelectedMenuItem.Tag as MenuComponentTag;
            string titleToFind = (tag.Attributes[tag.Attributes.Count - 1].Value as string);

            MenuComponentTag destinationTag = parent.Tag as MenuComponentTag;

            MemoryObjects.IMenuItemCollectionMemoryObject currentMenuMemoryObject = destinationTag.MemoryObject as IMenuItemCollectionMemoryObject;
            MemoryObjects.IMenuItemCollectionMemoryObject destinationMemoryObject = (destination.Tag as MenuComponentTag).MemoryObject as IMenuItemCollectionMemoryObject;

            int currentItemRowOffset = currentMenuMemoryObject.SelectedRowOffset;

            MenuComponentTag mct;
            foreach(IMenuItem item in destination.Items)
            {
				mct = item.Tag as MenuComponentTag;
                if(titleToFind == mct.Attributes[0].Value as string)
                {
                    destinationMemoryObject.SelectedChildItem = item;
                    destinationMemoryObject.SelectedRowOffset = currentItemRowOffset;
                    break;
                }
            }
            destinationMemoryObject.SetDirty();

            this.Open(destination);
        }

		/// <summary>
		/// Opens the menu that contains the displayed menu's parent item, two levels above the
		/// selection's list.
		/// </summary>
		public void OpenGrandFather()
        {
            IMenuBase grandFather = ((SelectedMenuItem.Parent as IMenuItem).Parent as IMenuItem).Parent;
            this.Open(grandFather);
        }

        /// <summary>
        /// Returns the parent menu's current selected row offset; firstIndex and currentIndex do
        /// not affect the result.
        /// </summary>
        private int CalculateRowOffset(IMenuBase parent, int firstIndex, int currentIndex)
        {
            MenuComponentTag parentTag = parent.Tag as MenuComponentTag;
            MemoryObjects.IMenuItemCollectionMemoryObject parentMemoryObject = parentTag.MemoryObject as IMenuItemCollectionMemoryObject;

            int rowOffset = parentMemoryObject.SelectedRowOffset;

            return rowOffset;
        }

        public void RebuildMenuContent(string menuId)
        {
            this.RebuildMenuContent(menuId, null);
        }

        /// <summary>
        /// Rebuilds one menu's children with its configured builder, optionally from items the
        /// caller supplies, and keeps the selection at the same position clamped to the new length.
        /// The menu page is resent to its old physical address. The device is then reopened on the
        /// menu when the user is in it or in a sibling menu, unless a prompt is showing.
        /// </summary>
        public void RebuildMenuContent(string menuId, IItemCollection sourceItems)
        {
			Log.MethodEntry(menuId);

            // Nothing can be rebuilt before the first virtual memory exists.
            if(m_virtualMemoryManager == null)
            {
                return ;
            }

            lock(this.SyncRoot){
                string selectedMenuParentMenuId = SelectedMenuItemParentMenuId;
                IMenuItem selectedMenuItem = SelectedMenuItem;

                // No selection means no menu has been shown yet.
                if(selectedMenuItem == null){
                    return ;
                }

                lock(this.PhysicalMemoryManager)
                {
                #region rebuild menu

                if(!this.MenuBuildInfoCollection.Contains(menuId))
                {
                    Log.Info("menuId='{0}' does not exist or is not built yet.", menuId);
                    Log.MethodExit();
                    return;
                }

				Thread.CurrentThread.CurrentUICulture = m_uiCulture;

                IMenuBuildInfo menuBuildInfo = this.MenuBuildInfoCollection[menuId];
                IMenuBase menu               = menuBuildInfo.Menu;
                XmlVarNode menuNode          = menuBuildInfo.Node;
                MenuComponentTag menuTag     = menu.Tag as MenuComponentTag;
                MemoryObjects.IMenuItemCollectionMemoryObject menuMemoryObject = menuTag.MemoryObject as IMenuItemCollectionMemoryObject;

                // The position is kept, not the item: whatever item ends up at the same index is
                // selected after rebuilding.
                int selectedChildItemIndex   = menuMemoryObject.SelectedChildItem == null ? 0 : menuMemoryObject.SelectedChildItem.Index;
                int selectedRowOffset        = menuMemoryObject.SelectedRowOffset;

                menuTag.DeleteAllChildMenuItems(this);

                string memoryBuilderNodeId = menuNode.GetVariable("@builder", string.Empty);
                (this.MemoryBuilders[memoryBuilderNodeId] as MenuMemoryBuilder).BuildForward(menu, sourceItems, 1, false);

                // because of a source's action interaction, validated nodes order might have change
                if(selectedChildItemIndex >= menu.Items.Count)
                {
                    selectedChildItemIndex = menu.Items.Count - 1;
                }
                menuMemoryObject.SelectedChildItem = menu.Items[selectedChildItemIndex];
                int menuIndex = ((menuMemoryObject.SelectedChildItem.Tag as MenuComponentTag).MemoryObject as IMenuItemMemoryObject).MenuIndex;

                // Near the top the offset is the menu index. Near the end it keeps the last screen
                // full: 5 rows, 12 items and index 10 give 5 − 2 = 3. Otherwise the old offset
                // stays.
                if(menuIndex < menuTag.Stencil.RowCount)
                {
                    selectedRowOffset = menuIndex;
                }
                else if(menu.Items.Count - 1 - selectedChildItemIndex < menuTag.Stencil.RowCount)
                {
                    selectedRowOffset = menuTag.Stencil.RowCount - (menu.Items.Count - selectedChildItemIndex);
                }

                menuMemoryObject.SelectedRowOffset = selectedRowOffset;
                menuMemoryObject.SetDirty();

                // Read before anything is transferred. A value of -1 means the page is not on the
                // device, and then no transfer is made.
                int oldBaseAddressInPhysicalMemory = menuMemoryObject.Pointer.Page.PhysicalBaseAddress;
                try
                {
                    if(!m_device.IsRunning)
                    {
                        return ;
                    }

                    this.PhysicalMemoryManager.InvalidateDirtyPages();

                    if (oldBaseAddressInPhysicalMemory != -1)
                    {
                        this.VirtualMemoryManager.PhysicalMemory.Transfer(menuMemoryObject.Pointer.Page, oldBaseAddressInPhysicalMemory);
                        this.VirtualMemoryManager.PhysicalMemory.Validate(menuMemoryObject.Pointer.Page, true);
                    }

                    // With a prompt on screen the rebuild stays in memory, so a jump does not
                    // cover the prompt.
                    if (m_promptManager == null || m_promptManager.CurrentPrompt != null) 
                    {
                        return;
                    }

                    // Reopens the menu the user is in, or the parent they share with the rebuilt
                    // sibling.
                    if (menuId == selectedMenuParentMenuId)
                    {
                        SafeJump(menu, SortOrder.BottomUp);
                    }
                    else if (menu.Level > 0 && selectedMenuItem.Parent == (menu as IMenuItem).Parent)
                    {
                        SafeJump(selectedMenuItem.Parent, SortOrder.BottomUp);
                    }

                }
                catch(DeviceNotAvailableException)
                {}
                #endregion
                }
            }

            Log.MethodExit();
        }

		/// <summary>
		/// True when the selected item's parent menu has the id DJList.
		/// </summary>
		public bool UserIsInDJList()
        {
	        string selectedMenuItemParentMenuId = this.SelectedMenuItemParentMenuId;
			return (selectedMenuItemParentMenuId == "DJList");
        }

		/// <summary>
		/// Clears the mark of every track entry in the DJ list. Each change is written into device
		/// memory, and the device redraws when the entry is in the visible window.
		/// </summary>
		public void UnmarkDJListTracks()
        {
			Log.MethodEntry();
            if(m_virtualMemoryManager == null)
            {
                return ;
            }

            lock(this.PhysicalMemoryManager)
            {
                IMenuBase DJLIst    = m_menuBuildInfoCollection["DJList"].Menu;
                byte checkMark;

                foreach(IMenuItem DJListItem in DJLIst.Items)
                {
                    //There's a ClearTracks action and a ClearPlaylist action in the DJlist
                    if((DJListItem.Tag as MenuComponentTag).Handle == null || (DJListItem.Tag as MenuComponentTag).Handle is IKeyedHandle)
                    {
                        // Entries with a null handle pass the test above but are skipped here, so
                        // only entries with keyed handles are unmarked.
                        if((DJListItem.Tag as MenuComponentTag).Handle != null)
                        {
                            checkMark = (DJListItem.Tag as MenuComponentTag).CheckMark;

                            // Clearing Checked is what gets written, because
                            // UpdateCheckMarkInPhysicalMemory writes None for unchecked items. The
                            // local variable alone does not change the tag.
                            if(checkMark != Icons.None)
                            {
                                checkMark = Icons.None;
                                (DJListItem as IMenuBase).Checked = false;

                                try
                                {
                                    // A disconnected device ends the whole pass, leaving later
                                    // entries still marked.
                                    if (m_device.IsDisconnected)
                                    {
                                        return ;
                                    }

                                    UpdateCheckMarkInPhysicalMemory(DJListItem);

								    if (UserIsInDJList())
                                    {
                                        // Visible window check: selected index 12 at row offset 2
                                        // with 5 rows shows indexes 10 to 14, capped at the last
                                        // item's index. A redraw is sent only for an entry inside
                                        // that window.
                                        int menuIndex = ((DJListItem.Tag as MenuComponentTag).MemoryObject as IMenuItemMemoryObject).MenuIndex;
                                        int selectedMenuIndex = ((SelectedMenuItem.Tag as MenuComponentTag).MemoryObject as IMenuItemMemoryObject).MenuIndex;
                                        int nbMenuItems = ((DJLIst.Items[DJLIst.Items.Count - 1].Tag as MenuComponentTag).MemoryObject as IMenuItemMemoryObject).MenuIndex;
                                        int rowCounts = (DJLIst.Tag as MenuComponentTag).Stencil.RowCount;
                                        int selectedRowOffset = ((DJLIst.Tag as MenuComponentTag).MemoryObject as IMenuItemCollectionMemoryObject).SelectedRowOffset;
                                        int firstMenuIndex = selectedMenuIndex - selectedRowOffset;
                                        int lastMenuindex = Math.Min(firstMenuIndex + rowCounts - 1, nbMenuItems);

                                        if (menuIndex >= firstMenuIndex && menuIndex <= lastMenuindex)
                                        {
                                            m_device.BeginRedraw();
                                        }
                                    }
                                }
                                catch (DeviceNotAvailableException)
                                {}
                            }
                        }
                    }
                }
            }
            Log.MethodExit();
        }

        /// <summary>
        /// Marks or unmarks the DJ list entry at a track position. A key of -1 means no track and
        /// does nothing.
        /// </summary>
        public void UpdateDJListNowPlayingCheckMark(int key, int position, bool check)
        {
			Log.MethodEntry(key, position, check);
            if(key == -1)
            {
                return ;
            }

            if(m_virtualMemoryManager == null)
            {
                return ;
            }

            lock(this.PhysicalMemoryManager)
            {
                IMenuBase DJListMenu    = m_menuBuildInfoCollection["DJList"].Menu;
                IMenuItem DJListItem;

                //Compensate item position for actions
                foreach(IMenuItem tmpItem in DJListMenu.Items)
                {
                    // Every entry that is not a keyed track shifts the index by one, so with two
                    // such entries, track position 0 is entry 2.
                    if(((tmpItem.Tag as MenuComponentTag).Handle != null && !((tmpItem.Tag as MenuComponentTag).Handle is IKeyedHandle))
                        || (tmpItem.Tag as MenuComponentTag).Handle == null)
                    {
                        position++;
                    }
                }

                // Positions past the end of the list are ignored.
                if (DJListMenu.Items.Count <= position)
                {
                    return ;
                }

                DJListItem = DJListMenu.Items[position];

                // Checking sets the play icon. Unchecking leaves the icon stored but clears
                // Checked, so None is written.
                if(check)
                {
                    (DJListItem.Tag as MenuComponentTag).CheckMark = Icons.Play;
                }
                (DJListItem as IMenuBase).Checked = check;

                try
                {
                    if (!m_device.IsRunning)
                    {
                        return;
                    }

                    UpdateCheckMarkInPhysicalMemory(DJListItem);

                    if (UserIsInDJList())
                    {
                        int menuIndex = ((DJListItem.Tag as MenuComponentTag).MemoryObject as IMenuItemMemoryObject).MenuIndex;
                        int selectedMenuIndex = ((SelectedMenuItem.Tag as MenuComponentTag).MemoryObject as IMenuItemMemoryObject).MenuIndex;
                        int nbMenuItems = ((DJListMenu.Items[DJListMenu.Items.Count - 1].Tag as MenuComponentTag).MemoryObject as IMenuItemMemoryObject).MenuIndex;
                        int rowCounts = (DJListMenu.Tag as MenuComponentTag).Stencil.RowCount;
                        int selectedRowOffset = ((DJListMenu.Tag as MenuComponentTag).MemoryObject as IMenuItemCollectionMemoryObject).SelectedRowOffset;
                        int firstMenuIndex = selectedMenuIndex - selectedRowOffset;
                        int lastMenuindex = Math.Min(firstMenuIndex + rowCounts - 1, nbMenuItems);

                        if (menuIndex >= firstMenuIndex && menuIndex <= lastMenuindex)
                        {
                            m_device.BeginRedraw();
                        }
                    }
                }
                catch (DeviceNotAvailableException)
                {}
            }
			Log.MethodExit();
        }

		/// <summary>
		/// Update the checkmark for the current shuffle mode
		/// </summary>
		/// <param name="shuffleMaximizeArtistVariety">'true', if shuffle mode is 'Play most different artist'; 'false', if 'Random Shuffle'</param>
		public void UpdateShuffleModeCheckMark(bool shuffleMaximizeArtistVariety)
		{
			try
			{
				if (!m_device.IsRunning)
				{
					return;
				}

				if (m_virtualMemoryManager == null)
				{
					return;
				}

				String selectedMenuId = shuffleMaximizeArtistVariety ? "ArtistVarietyShuffleMode" : "RandomShuffleMode";

				this.UpdateMenuCheckMarks("ShuffleMode", selectedMenuId, Icons.Lozenge);
			}
			catch (DeviceNotAvailableException)
			{ }
		}

        /// <summary>
        /// These change methods only write the configuration under its own lock; nothing is sent to
        /// the device here.
        /// </summary>
        public void ChangeArtistView(string artistView)
        {
            lock(m_configuration.SyncRoot)
            {
                m_configuration.ArtistView = artistView;
            }
        }

        public void ChangeContrast(string contrast)
        {
            lock(m_configuration.SyncRoot)
            {
                m_configuration.Contrast = contrast;
            }
		}

		public void ChangeKeypadBacklight(string duration)
		{
            lock (m_configuration.SyncRoot)
            {
                m_configuration.KeypadBacklight = duration;
            }
        }

        public void ChangeLcdDisplayLight(string duration)
        {
            lock (m_configuration.SyncRoot)
            {
                m_configuration.LcdDisplayLightDuration = duration;
            }
        }

        public void ChangeSleepTimeout(string timeout)
        {
            lock (m_configuration.SyncRoot)
            {
                m_configuration.SleepTimeout = timeout;
            }
        }

        public event PromptBoxAnsweredEventHandler NonBlockingPromptBoxAnsweredByTheUser;

        /// <summary>
        /// Clears the status bar, unmarks every DJ list track and switches the DJ list to its
        /// not-streaming branch. ShutDown and PC control mode entry call it.
        /// </summary>
        public void RollbackMenusWhenNotPlaying()
        {
            this.UpdateStatusBarText(string.Empty);
            this.UnmarkDJListTracks();
            this.ChangeDynamicMenu("DJList", "DJList", NotPlayingDJListBranch);
        }

        /// <summary>
        /// Picks a physical page that may be overwritten. The first choice is any page outside the
        /// tracker's useful set. Failing that, it takes any page outside a set built here from the
        /// index table page, the selection's ancestors and the sibling items a screen above and
        /// below. It returns null when every physical page is in one of those sets.
        /// </summary>
        public IMemoryPage GetPageToOverwrite()
        {
            Log.MethodEntry();
            // assume that we are in PhysicalMemoryManager lock

            // try to find a free page or a low level page
            IMemoryPage pageToOverwrite = null;
            Collections.Set usefulPages = m_menuTracker.UsefulMenuMemoryPages;

            // to predict, first use the free page or a low level page
            foreach(IMemoryPage page in m_virtualMemoryManager.PhysicalMemory.Pages)
            {
                if(!usefulPages.Contains(page))
                {
                    pageToOverwrite = page;
                    break;
                }
            }

            // no free or low level page found
            // then compute if page is need for next page fault
            if(pageToOverwrite == null)
            {
                PagePredictor pagePredictor = new PagePredictor();
                Collections.Set pagesInUse = new Collections.Set();
                pagesInUse.Add(MainIndexTable.MemoryObject.Pointer.Page); // we want the MainIndexTable ...
                pagesInUse.Add(pagePredictor.GetAncestorMenuMemoryPages(SelectedMenuItem));

                // as a first predict, use the siblings for the 
                // next down and previous up sibling to display
                int rowCount = (SelectedMenuItem.Parent.Tag as MenuComponentTag).Stencil.RowCount;
                pagesInUse.Add(pagePredictor.GetSiblingMenuItemMemoryPages(SelectedMenuItem, rowCount, rowCount));

                foreach(IMemoryPage page in m_virtualMemoryManager.PhysicalMemory.Pages)
                {
                    if(!pagesInUse.Contains(page))
                    {
                        pageToOverwrite = page;
                        break;
                    }
                }
            }

            Log.MethodExit(pageToOverwrite);
            return pageToOverwrite;
        }

        /// <summary>
        /// In PC control mode it shows the PC control prompt and returns true. Otherwise it raises
        /// Idle on a new thread and returns false.
        /// </summary>
        public bool ProcessColdReset()
        {
            if (this.StreamPoint.PCControlModeOn)
            {
                // Cleared so that OnPCControlModeEntered creates a fresh box.
                this.m_pcControlModeBox = null;
                OnPCControlModeEntered(this, EventArgs.Empty);
                return true;
            }
            else
            {
                RaiseIdleAsync();
                return false;
            }
        }

        /// <summary>
        /// Resends the cached playback values, then shows again whatever was on screen: the current
        /// prompt if there is one, otherwise the displayed menu.
        /// </summary>
        public void ProcessHotReset()
        {
            UpdateGlobalParameters();
            IPrompt currentPrompt = m_promptManager.CurrentPrompt;
            if (currentPrompt != null)
            {
                this.DisplayCurrentPrompt(currentPrompt);
            }
            else if(SelectedMenuItem != null)
            {
                SafeJump(SelectedMenuItem.Parent, SortOrder.BottomUp);
            }
        }

        /// <summary>
        /// Rebuilds the menus once after one or more sources reported ready. The flag is cleared
        /// first.
        /// </summary>
        public void ResetMenuIfSourceChanged()
        {
            if (!m_sourceChanged)
                return;

            m_sourceChanged = false;

            ResetMenus();
        }

        #region private methods and properties
        private IDeviceId Id
        {
            get{return m_device.Id;}
        }

        /// <summary>
        /// Id of the menu holding the selection, preferring the tracker's selection. It is an empty
        /// string when nothing is selected or the item has no parent.
        /// </summary>
        private string SelectedMenuItemParentMenuId
        {
            get
            {
                IMenuItem selectedMenuItem = null;
                if (m_menuTracker != null
                    && m_menuTracker.SelectedMenuItem != null)
                {
                    selectedMenuItem = m_menuTracker.SelectedMenuItem;
                }
                else
                {
                    selectedMenuItem = m_selectedMenuItem;
                }

                if (selectedMenuItem == null
                    || selectedMenuItem.Parent == null)
                {
                    return string.Empty;
                }
                else
                {
                    return (selectedMenuItem.Parent.Tag as MenuComponentTag).Id;
                }
            }
        }

        /// <summary>
        /// Reading refreshes the cached field from the tracker, so after the tracker is gone, the
        /// last selection read remains available.
        /// </summary>
        private IMenuItem SelectedMenuItem
        {
            get
            {
                if (m_menuTracker != null
                    && m_menuTracker.SelectedMenuItem != null)
                {
                    m_selectedMenuItem = m_menuTracker.SelectedMenuItem;
                }
                return m_selectedMenuItem;
            }
        }

		/// <summary>
		/// Device codes 0, 1, 2, 5 and 255 map to the five keypad backlight menu ids. Any other
		/// code reads as never on, and an unknown id is sent as 0.
		/// </summary>
		private string KeypadBacklightGlobalParameter
		{
			get
			{
				switch(m_device.KeypadBacklight)
				{
					case 0:
						return "NeverOnKeypadBacklight";
					case 1:
						return "OneMinuteKeypadBacklight";
					case 2:
						return "TwoMinutesKeypadBacklight";
					case 5:
						return "FiveMinutesKeypadBacklight";
					case 255:
						return "AlwaysOnKeypadBacklight";
				}

                return "NeverOnKeypadBacklight";
			}
			set
			{
				byte keypadBacklightValue;
				switch(value)
				{
					case "NeverOnKeypadBacklight":
						keypadBacklightValue = 0;
						break;
					case "OneMinuteKeypadBacklight":
						keypadBacklightValue = 1;
						break;
					case "TwoMinutesKeypadBacklight":
						keypadBacklightValue = 2;
						break;
					case "FiveMinutesKeypadBacklight":
						keypadBacklightValue = 5;
						break;
					case "AlwaysOnKeypadBacklight":
						keypadBacklightValue = 255;
						break;
					default:
						keypadBacklightValue = 0;
						break;
				}
                try
                {
                    m_device.BeginSetKeypadBacklight((int)keypadBacklightValue);
                }
                catch (DeviceNotAvailableException)
                {}
			}
		}

		/// <summary>
		/// Codes 3 and 4 also read as five minutes, as does any unknown code, and an unknown id is
		/// sent as 5.
		/// </summary>
		private string LcdDisplayLightDurationGlobalParameter
		{
			get
			{
				switch(m_device.LcdDisplayLightDuration)
				{
					case 1:
						return "OneMinuteLcdDisplayLight";
					case 2:
						return "TwoMinutesLcdDisplayLight";
					case 3:
					case 4:
					case 5:
						return "FiveMinutesLcdDisplayLight";
					case 10:
						return "TenMinutesLcdDisplayLight";
					case 20:						 
						return "TwentyMinutesLcdDisplayLight";
					case 255: 						 
						return "AlwaysOnLcdDisplayLight";
				}

                return "FiveMinutesLcdDisplayLight";
			}
			set
			{
				int lcdDisplayLightDuration;
				switch(value)
				{
					case "OneMinuteLcdDisplayLight":   lcdDisplayLightDuration = 1;	    break;
					case "TwoMinutesLcdDisplayLight":  lcdDisplayLightDuration = 2;     break;
					case "FiveMinutesLcdDisplayLight": lcdDisplayLightDuration = 5;     break;
					case "TenMinutesLcdDisplayLight":  lcdDisplayLightDuration = 10;	break;
					case "TwentyMinutesLcdDisplayLight":  lcdDisplayLightDuration = 20; break;
					case "AlwaysOnLcdDisplayLight":    lcdDisplayLightDuration = 255;	break;
					default:                           lcdDisplayLightDuration = 5;     break;
				}
                try
                {
                    m_device.BeginSetLcdDisplayLightDuration(lcdDisplayLightDuration);
                }
                catch (DeviceNotAvailableException)
                {}
			}
		}

		/// <summary>
		/// Contrast levels 25, 23, 20, 17 and 15 map to the five contrast ids. Unknown levels read
		/// as medium, unknown ids are sent as 20, and a device that cannot be read gives an empty
		/// string.
		/// </summary>
		private string ContrastGlobalParameter
		{
			get
			{
                try
                {
                    switch(m_device.LcdContrast)
                    {
                        case 25:
                            return "HighContrast";
                        case 23:
                            return "MediumHighContrast";
                        case 20:
							return "MediumContrast";
                        case 17:
                            return "MediumLowContrast";
                        case 15:
                            return "LowContrast";
                    }
                }
                catch (DeviceNotAvailableException)
                {
                    return string.Empty;
                 }

                return "MediumContrast";
			}
			set
			{
				int lcdContrast;
				switch(value)
				{
					case "HighContrast":		lcdContrast = 25;  break;
					case "MediumHighContrast":	lcdContrast = 23;  break;
					case "MediumContrast":		lcdContrast = 20;  break;
					case "MediumLowContrast":	lcdContrast = 17;  break;
					case "LowContrast":			lcdContrast = 15;  break;
					default:					lcdContrast = 20;  break;
				}
                try
                {
                    m_device.BeginSetLcdContrast(lcdContrast);
                }
                catch (DeviceNotAvailableException)
                {}
			}
		}

		/// <summary>
		/// Sleep timeouts use the same scheme. Unknown codes read as thirty minutes, unknown ids
		/// are sent as 30, and a device that cannot be read gives an empty string.
		/// </summary>
		private string SleepTimeoutGlobalParameter
		{
			get
			{
                try
                {
				    switch(m_device.SleepTimeout)
				    {
					    case 10:	return "TenMinutesSleepTimeout";
					    case 20:	return "TwentyMinutesSleepTimeout";
					    case 30: 	    return "ThirtyMinutesSleepTimeout";
					    case 60:	return "SixtyMinutesSleepTimeout";
					    case 255:	return "AlwaysOnSleepTimeout";
				    }
                }
                catch (DeviceNotAvailableException)
                {
                    return string.Empty;
                 }

				return "ThirtyMinutesSleepTimeout";
			}
			set
			{
				int sleepTimeout;
				switch(value)
				{
					case "TenMinutesSleepTimeout":     sleepTimeout = 10;	  break;
					case "TwentyMinutesSleepTimeout":  sleepTimeout = 20;	  break;
					case "ThirtyMinutesSleepTimeout":  sleepTimeout = 30;	  break;
					case "SixtyMinutesSleepTimeout":   sleepTimeout = 60;	  break;
					case "AlwaysOnSleepTimeout":       sleepTimeout = 255;	  break;
					default:                           sleepTimeout = 30;	  break;
				}
                try
                {
                    m_device.BeginSetSleepTimeout(sleepTimeout);
                }
                catch (DeviceNotAvailableException)
                {}
            }
		}

		[MonitorNavigation("Index Table")]
        public IIndexTableMemoryObject MainIndexTableMemoryObject
        {
			get{return m_mainIndexTable.MemoryObject;}
        }

        /// <summary>
        /// Builds a new list of the character maps' memory objects on each read, for the monitor
        /// view.
        /// </summary>
        [MonitorCollection("Character Maps")]
        public ArrayList CharacterMapMemoryObjects
        {
            get
            {
				ArrayList characterMapMemoryObjects = new ArrayList(m_characterMaps.Count);
                foreach(ICharacterMapResource characterMap in m_characterMaps)
                {
                    characterMapMemoryObjects.Add(characterMap.MemoryObject);
                }
                return characterMapMemoryObjects;
            }
        }

        [MonitorCollection("Orphan Memory Objects")]
        private ArrayList OrphansMemoryObjects
        {
            get
            {
                return m_orphanMemoryObjects;
            }
        }

        /// <summary>
        /// Disposes the action handler and the menu tracker, copying the tracker's selection first
        /// so SelectedMenuItem still returns it. Both are recreated on the next page fault at
        /// address 0.
        /// </summary>
        private void DisposeNavigationComponents()
        {
            if(m_actionHandler != null)
            {
                m_actionHandler.Dispose();
                m_actionHandler = null;
            }

            if(m_menuTracker != null)
            {
                m_menuTracker.Idle -= new EventHandler(this.OnDeviceIdle);

                m_selectedMenuItem = m_menuTracker.SelectedMenuItem;

                (this.m_menuTracker as MenuTracker).Dispose();
                m_menuTracker = null;
            }
        }
        /// <summary>
        /// Drops the current virtual memory manager, rebuilds character maps and binding lists from
        /// the configuration, and creates a fresh manager sized from the device's capabilities,
        /// which are fetched only on the first call.
        /// </summary>
        private void RebuildVMM(int virtualAddress)
        {
            if(m_virtualMemoryManager != null)
            {
                m_virtualMemoryManager.PageFaultAlreadyProcessed -= new PageFaultAlreadyProcessedDelegate(OnPageFaultAlreadyProcessed);
                m_virtualMemoryManager = null;
            }

            if(m_vmCapabilities == null)
            {
                m_vmCapabilities = m_device.GetVmCapabilities();
            }

            this.CreateDataCollectionsInVmm();
            this.CreateVmm(m_vmCapabilities);
        }

        /// <summary>
        /// Physical memory gets the device's page count, its first supported page size and its base
        /// address. Virtual memory gets VirtualMemoryPageMaxCount pages of the same size and this
        /// component. Both are created under SyncRoot, and the page-fault notification is hooked
        /// last.
        /// </summary>
        private void CreateVmm(VmCapabilities vmCapabilities)
        {
            IPhysicalMemoryManagement physicalMemoryManager;
            lock(this.SyncRoot)
            {
                physicalMemoryManager = new PhysicalMemoryManager(
                    vmCapabilities.MaximumNumberOfPages,
                    vmCapabilities.SupportedPageSizes[0],
                    m_device,
                    vmCapabilities.StartPhysicalBaseAddress);

                m_virtualMemoryManager = new VirtualMemoryManager(physicalMemoryManager,
                    VirtualMemoryPageMaxCount,
                    vmCapabilities.SupportedPageSizes[0],
                    this);

                m_virtualMemoryManager.PageFaultAlreadyProcessed += new PageFaultAlreadyProcessedDelegate(OnPageFaultAlreadyProcessed);
            }
        }

        /// <summary>
        /// Builds dictionaries, stencils and dynamic menu groups from the configuration with the
        /// matching builders. Initialize calls this before any virtual memory exists.
        /// </summary>
        private void CreateDataCollectionsForVmmConstruction()
        {
            m_dictionaries = this.MemoryBuilders[typeof(DictionariesMemoryBuilder)].Build(m_configuration.Dictionaries, 0, -1) as Hashtable;

            m_stencils = this.MemoryBuilders[typeof(StencilListMemoryBuilder)].Build(m_configuration.Stencils, 0, -1) as IStencilList;

            m_dynamicMenuGroups = this.MemoryBuilders[typeof(DynamicMenuGroupListMemoryBuilder)].Build(m_configuration.DynamicMenuGroups, 0, -1) as IDynamicMenuGroupList;
        }

		/// <summary>
		/// More than one radio source selects the by-source branch of the Home/Radio group; one or
		/// none selects the flat branch. The group is created when it is missing.
		/// </summary>
		private void SetRadioMenuStructure()
		{
			Log.LogMethodEntry();

			IDataProvider dataProvider = this.StreamPoint.GetDataProvider("Music.DataProviders.RadioSources");
			Query query = new Calbelia.StreamPoint.Base.Query();
			IItemCollection sources = dataProvider.SelectItems(query);

			string activeBranch = sources.Count > 1 ? "RadioBySource" : "AllRadio";
			DynamicMenuGroup group;
			if (m_dynamicMenuGroups.Contains("Home", "Radio"))
			{
				group = m_dynamicMenuGroups.GetItem("Home", "Radio");
				group.ActiveBranch = activeBranch;
			}
			else
			{
				group = new DynamicMenuGroup("Home", "Radio", activeBranch);
				m_dynamicMenuGroups.Add(group);
			}

			Log.LogMethodExit();
		}

		/// <summary>
		/// Playlist sources are counted without the one named StreamPoint, and more than one
		/// selects the by-source branch of MyMusic/MusicPlaylists.
		/// </summary>
		private void SetMusicPlaylistsMenuStructure()
		{
			Log.LogMethodEntry();

			IDataProvider dataProvider = this.StreamPoint.GetDataProvider("Music.DataProviders.MusicPlaylistSources");
			Query query = new Calbelia.StreamPoint.Base.Query(string.Format("Source <> '{0}'", "StreamPoint"));
			IItemCollection sources = dataProvider.SelectItems(query);

			string activeBranch = sources.Count > 1 ? "MusicPlaylistsBySource" : "AllMusicPlaylists";
			DynamicMenuGroup group;
			if (m_dynamicMenuGroups.Contains("MyMusic", "MusicPlaylists"))
			{
				group = m_dynamicMenuGroups.GetItem("MyMusic", "MusicPlaylists");
				group.ActiveBranch = activeBranch;
			}
			else
			{
				group = new DynamicMenuGroup("MyMusic", "MusicPlaylists", activeBranch);
				m_dynamicMenuGroups.Add(group);
			}

			Log.LogMethodExit();
		}

        /// <summary>
        /// Character maps and binding lists are rebuilt from the configuration with each new
        /// virtual memory.
        /// </summary>
        private void CreateDataCollectionsInVmm()
        {
            m_characterMaps = this.MemoryBuilders[typeof(CharacterMapsMemoryBuilder)].Build(m_configuration.CharacterMaps, 0, -1) as ICharacterMapList;
            m_sharedBindingLists = this.MemoryBuilders[typeof(BindingListsMemoryBuilder)].Build(m_configuration.BindingLists, 0, -1) as ISharedBindingListSet;

        }

        /// <summary>
        /// Tells both menu builders to stop, joins the build thread, and clears the flags again so
        /// a later build runs normally. Nothing happens when no build thread exists.
        /// </summary>
        private void CancelMenuConstruction()
        {
            Log.LogMethodEntry();

            if(m_buildMenuThread != null)
            {
                Log.LogInfo("m_buildMenuThread != null");
				(m_memoryBuilders["MenuItemCollection"] as MenuMemoryBuilder).MenuConstructionIsCanceled = true;
				(m_memoryBuilders["RootMenu"] as MenuMemoryBuilder).MenuConstructionIsCanceled = true;
                try
                {
                    m_buildMenuThread.Join();
                }
                catch(ThreadStateException)
                {
                    // thread is dead
                }
				(m_memoryBuilders["MenuItemCollection"] as MenuMemoryBuilder).MenuConstructionIsCanceled = false;
				(m_memoryBuilders["RootMenu"] as MenuMemoryBuilder).MenuConstructionIsCanceled = false;
                m_buildMenuThread = null;
            }

            Log.LogMethodExit();
        }

        /// <summary>
        /// The cold reset flag chooses between a full rebuild and re-sending the existing tree.
        /// </summary>
        private void Reset()
        {
            if(m_coldResetNeeded)
            {
                this.ColdReset();
            }
            else
            {
                this.HotReset();
            }
        }

        /// <summary>
        /// Starts over with a new tracker and no selection, reads the device capabilities and
        /// announces them, then starts the menu build on a below-normal priority thread that uses
        /// the device UI culture. The thread is created but not started if the component was
        /// disposed meanwhile.
        /// </summary>
        private void ColdReset()
        {
            Log.LogMethodEntryId(Id);

			m_selectedMenuItem = null;
            m_menuTracker   = new MenuTracker(false, this, m_device, m_menuAccelerationConfiguration, m_virtualMemoryManager, m_memoryBuilders);

            m_menuTracker.Idle += new EventHandler(this.OnDeviceIdle);

            m_coldResetNeeded = false;

            Log.LogInfo("before GetDeviceCapabilities()");
            m_deviceCapabilities = m_device.GetDeviceCapabilities();
            Log.LogInfo("after GetDeviceCapabilities()");

            this.RaiseDeviceCapabilitiesChanged();
            // Any earlier build is joined before its thread field is replaced.
            this.CancelMenuConstruction();
            m_buildMenuThread = new Thread(new ThreadStart(this.BuildMenuThread));
            m_buildMenuThread.Name = "Build Menu";
            m_buildMenuThread.Priority = ThreadPriority.BelowNormal;
            m_buildMenuThread.CurrentUICulture = m_uiCulture;

            if(this.Disposed)
            {
                Log.LogInfo("Disposed : return");
                return ;
            }

            m_buildMenuThread.Start();

			Log.LogMethodExitId(Id);
        }

        /// <summary>
        /// Keeps the menu tree but forgets what the device holds. The physical page list is cleared
        /// and every virtual page virtualized, so the pages for the root selection are sent again
        /// from scratch. A new tracker is created, and the settings and the waiting screen state
        /// are reset as well.
        /// </summary>
        private void HotReset()
        {
            Log.LogMethodEntryId(Id);

            this.PhysicalMemoryManager.Pages.Clear();
            foreach(IMemoryPage page in this.VirtualMemoryManager.Pages)
            {
                page.Virtualize();
            }

            m_menuTracker = new MenuTracker(true, this, m_device, m_menuAccelerationConfiguration, m_virtualMemoryManager, m_memoryBuilders);

            m_menuTracker.Idle += new EventHandler(this.OnDeviceIdle);

            m_menuTracker.RootMenu = this.MainIndexTable.RootMenu;

            this.InitializeSettings();

            this.GetAndTransferUsefulPages((((this.MainIndexTable.RootMenu).Tag as MenuComponentTag).MemoryObject as IMenuItemCollectionMemoryObject).SelectedChildItem, SortOrder.BottomUp);
            // The waiting screen is hidden directly and both flags reset, without going through
            // HideWaitingScreen.
            m_device.BeginHideWaitingScreen();
			m_waitingScreenDisplayRequested = 0;
			m_waitingScreenDisplayed = false;

            Log.LogMethodExitId(Id);
        }

        /// <summary>
        /// Replays the cached values. Each update sends only while the device is running.
        /// </summary>
        private void UpdateGlobalParameters()
        {
            this.UpdateDuration(m_totalSecondsGlobalParameter, m_elapsedSecondsGlobalParameter);
            this.UpdateMuteStatus(m_muteOn);
            this.UpdatePlayStatus((int)m_playStatus);
            this.UpdateStatusBarText(m_statusBarTextForHotReset);
        }

        /// <summary>
        /// Makes sure the pages the device needs to show menuItem are in physical memory: the index
        /// table page, the pages of the item's ancestor menus, and those of siblings a screen's
        /// worth of rows on either side. They are transferred in the given order.
        /// </summary>
        private void GetAndTransferUsefulPages(IMenuItem menuItem, SortOrder sortOrder)
        {
            lock(this.PhysicalMemoryManager)
            {
                Collections.Set pages = new Collections.Set();
                pages.Add(MainIndexTable.MemoryObject.Pointer.Page);
                IPagePrediction pagePredictor = new PagePredictor();
                pages.Add(pagePredictor.GetAncestorMenuMemoryPages(menuItem));

                // as a first predict, use the rowCount siblings for the 
                // next down and previous up sibling of the currently seletced page...
                int rowCount = (menuItem.Parent.Tag as MenuComponentTag).Stencil.RowCount;
                pages.Add(pagePredictor.GetSiblingMenuItemMemoryPages(menuItem, rowCount, rowCount));

                this.PhysicalMemoryManager.EnsurePagesAreInPhysicalMemory(pages, sortOrder);
            }
        }

		/// <summary>
		/// For a prompt, the parent menu's selection comes first, then each root menu's selection.
		/// </summary>
		private void GetAndTransferUsefulPages(IPrompt prompt, SortOrder sortOrder)
		{
			lock(this.PhysicalMemoryManager)
			{
                GetAndTransferUsefulPages(((prompt.ParentMenu.Tag as MenuComponentTag).MemoryObject as IMenuItemCollectionMemoryObject).SelectedChildItem, SortOrder.BottomUp);
				foreach(IMenuBase rootMenu in prompt.RootMenus)
				{
                    GetAndTransferUsefulPages(((rootMenu.Tag as MenuComponentTag).MemoryObject as IMenuItemCollectionMemoryObject).SelectedChildItem, SortOrder.BottomUp);
                } 
			}
        }

        private void RaisePageFaultAlreadyProcessed(int virtualBaseAddress)
        {
            if(PageFaultAlreadyProcessed != null)
            {
                PageFaultAlreadyProcessed(virtualBaseAddress);
            }
        }

        private void RaiseDeviceCapabilitiesChanged()
        {
            if(DeviceCapabilitiesChanged != null)
            {
                DeviceCapabilitiesChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Starts a device session: no current prompt box, no pending source change, power off no
        /// longer requested, and the PC control mode events hooked.
        /// </summary>
        private void HandleDeviceRunning()
        {
            Log.LogMethodEntryId(Id);

            m_currentPromptBox = null;
            m_sourceChanged = false;
			m_powerOffRequested = false;
            m_streamPoint.PCControlModeEntered += new EventHandler(this.OnPCControlModeEntered);
            m_streamPoint.PCControlModeExited  += new PromptAnsweredEventHandler(this.OnPCControlModeExited);

			Log.LogMethodExitId(Id);
        }

        /// <summary>
        /// Ends a device session by unhooking the PC control mode events and disposing the
        /// navigation components. The finally block keeps the exit log.
        /// </summary>
        private void HandleDeviceDisconnected()
        {
			try
			{
				Log.LogMethodEntryId(Id);

				m_streamPoint.PCControlModeEntered -= new EventHandler(this.OnPCControlModeEntered);
				m_streamPoint.PCControlModeExited -= new PromptAnsweredEventHandler(this.OnPCControlModeExited);

				this.DisposeNavigationComponents();
			}
			finally
			{
				Log.LogMethodExitId(Id);
			}
        }

		/// <summary>
		/// Brings the device to an idle state before powering it off: stopped status, closed prompt
		/// and rolled-back playing menus. The suspend, console disconnect and session end handlers
		/// use it.
		/// </summary>
		private void ShutDown()
		{
			this.UpdatePlayStatus(0); // stop
            this.CloseCurrentPrompt();
            this.RollbackMenusWhenNotPlaying();

			this.RequestPowerOff();
		}

        /// <summary>
        /// Moves a radio-style check mark within parentMenuId to selectedMenuId. It does nothing
        /// when either menu is not built or the target is already checked. Otherwise the first
        /// checked sibling is cleared, the target is checked with the given icon, both are written
        /// to device memory, and the device redraws when the user is in the parent menu.
        /// </summary>
        private void UpdateMenuCheckMarks(string parentMenuId, string selectedMenuId, byte checkMark)
        {
			Log.MethodEntry(parentMenuId, selectedMenuId, checkMark);

            if(!m_menuBuildInfoCollection.Contains(parentMenuId))
            {
                Log.MethodExit();
                return;
            }
            IMenuBuildInfo parentMenuBuildInfo = m_menuBuildInfoCollection[parentMenuId];
            IMenuBase parentMenu = parentMenuBuildInfo.Menu;

            if(!m_menuBuildInfoCollection.Contains(selectedMenuId))
            {
                Log.MethodExit();
                return;
            }
            IMenuBase selectedMenu = m_menuBuildInfoCollection[selectedMenuId].Menu;

            if(selectedMenu.Checked)
            {
                Log.MethodExit();
                return;
            }

            lock(this.PhysicalMemoryManager)
            {
                //uncheck the old selected item
                foreach(IMenuItem menuItem in parentMenu.Items)
                {
                    if(menuItem.Checked)
                    {
                        menuItem.Checked = false;
                        UpdateCheckMarkInPhysicalMemory(menuItem);
                        // Only one sibling is expected to be checked, so the search stops at the
                        // first one found.
                        break;
                    }
                }

                //then check the new one
                (selectedMenu.Tag as MenuComponentTag).CheckMark = checkMark;
                selectedMenu.Checked = true;
                UpdateCheckMarkInPhysicalMemory(selectedMenu);

                this.MenuBuildInfoCollection[parentMenuId].Menu = parentMenu;

                if(SelectedMenuItemParentMenuId == parentMenuId)
                {
                    try
                    {
                        m_device.BeginRedraw();
                    }
                    catch(DeviceNotAvailableException)
                    {}
                }
            }

            Log.MethodExit();
        }

        /// <summary>
        /// Patches a single byte, the check mark attribute, on a page already on the device. It
        /// invalidates the page, writes the icon (None when unchecked) at the low byte of the
        /// attribute's address, and validates the page again. Pages not on the device are not
        /// touched here.
        /// </summary>
        private void UpdateCheckMarkInPhysicalMemory(IMenuBase menu)
        {
            MenuComponentTag menuTag = menu.Tag as MenuComponentTag;
            IMemoryPage menuPageInVmm = menuTag.MemoryObject.Pointer.Page;

            if(menuPageInVmm.PhysicalMemoryState == PhysicalMemoryPageState.Validated)
            {
                int menuPageAddressInPhysicalMemory = menuPageInVmm.PhysicalBaseAddress;
                try
                {
                    m_device.BeginInvalidatePhysicalPage(menuPageAddressInPhysicalMemory);
                    int checkMarkVirtualAddress = menuTag.MemoryObject.Attribute0VirtualAddress & 255;
                    m_device.BeginWriteData(menuPageAddressInPhysicalMemory, 
                                            checkMarkVirtualAddress,
                                            new byte[1]{menu.Checked ? menuTag.CheckMark : Icons.None});
                    m_device.BeginValidatePhysicalPage(menuPageAddressInPhysicalMemory, menuPageInVmm.VirtualBaseAddress);
                }
                catch(DeviceNotAvailableException)
                {}
            }
        }

        /// <summary>
        /// A checkable parent is checked exactly when all of its checkable items are, so three
        /// checkable items with one unchecked leave it unchecked. It is written to device memory
        /// only when that state flips.
        /// </summary>
        private void UpdateAncestorsCheckMarks(IMenuItem menuItem, byte checkMark)
        {
            IMenuBase parentMenu = menuItem.Parent;

			if (!(parentMenu.Tag as MenuComponentTag).IsCheckable)
			{
			    return;
			}

			bool isChecked = true;
            foreach(IMenuItem brother in parentMenu.Items)
            {
				if (((brother.Tag as MenuComponentTag).IsCheckable) && (!brother.Checked))
				{
					isChecked = false;
					break;
				}
            }

            if(parentMenu.Checked != isChecked)
            {
                parentMenu.Checked = !parentMenu.Checked;
                UpdateCheckMarkInPhysicalMemory(parentMenu);
            }
        }

        /// <summary>
        /// Shows a menu under the physical memory lock. Dirty pages are invalidated, the pages for
        /// the menu's selected child are sent in the given order, and the menu's address is opened.
        /// </summary>
        private void SafeJump(IMenuBase menu, SortOrder sortOrder)
        {
			IMenuItem selectedMenuItem;
			int virtualAddress;

			lock(this.PhysicalMemoryManager)
			{
                selectedMenuItem = ((menu.Tag as MenuComponentTag).MemoryObject as IMenuItemCollectionMemoryObject).SelectedChildItem;

                this.PhysicalMemoryManager.InvalidateDirtyPages();

				this.GetAndTransferUsefulPages(selectedMenuItem, sortOrder);
				virtualAddress = (menu.Tag as MenuComponentTag).MemoryObject.Pointer.VirtualAddress;

				this.OpenItem(virtualAddress);
			}
        }

        /// <remarks>
        /// Source or Prompt interactions
        /// </remarks>
        private void ResetMenus()
        {
            // Rebuilds the root menu's children after a source change and keeps the root selection
            // on the same row. The waiting screen covers the rebuild. The radio and playlist
            // branches are recomputed first, because they are derived from the current sources.
            lock(this.SyncRoot)
            {
		        lock(this.PhysicalMemoryManager)
		        {
                    this.ShowWaitingScreen();

                    Thread.CurrentThread.CurrentUICulture = m_uiCulture;

                    // The tracker is reset before the tree it follows is deleted.
                    m_menuTracker.Reset();

		            IMenuItemCollectionMemoryObject rootMenuMemoryObject = (this.MainIndexTable.RootMenu.Tag as MenuComponentTag).MemoryObject as IMenuItemCollectionMemoryObject;
                    int offset = rootMenuMemoryObject.SelectedRowOffset;

                    SetRadioMenuStructure();
					SetMusicPlaylistsMenuStructure();

                    (this.MainIndexTable.RootMenu.Tag as MenuComponentTag).DeleteAllChildMenuItems(this);

                    // The depth comes from the root menu's buildDepth attribute and is 3 when that
                    // attribute is absent.
                    int buildDepth = Convert.ToInt32(m_configuration.RootMenu.GetVariable("@buildDepth", "3"), CultureInfo.InvariantCulture.NumberFormat);
					(this.MemoryBuilders[typeof(RootMenuMemoryBuilder)] as MenuMemoryBuilder).BuildForward(this.MainIndexTable.RootMenu, buildDepth, false);


                    rootMenuMemoryObject.SelectedRowOffset = offset;

                    // The radio entries are two adjacent root items, RadioBySource and the one
                    // after it, and the active branch decides which is used. A saved row offset
                    // past them therefore maps one item further. With RadioBySource at 2, offset 1
                    // selects item 1, offset 3 selects item 4, and offset 2 selects item 2 or 3
                    // depending on the branch.
                    int firstIndex = (this.MenuBuildInfoCollection["RadioBySource"].Menu as IMenuItem).Index;
                    if(offset < firstIndex)
                    {
                        rootMenuMemoryObject.SelectedChildItem = this.MainIndexTable.RootMenu.Items[offset];
                    }
                    else if(offset > firstIndex)
                    {
                        rootMenuMemoryObject.SelectedChildItem = this.MainIndexTable.RootMenu.Items[offset + 1];
                    }
                    else
                    {
                        DynamicMenuGroup dynamic;

                        dynamic = this.DynamicMenuGroups.GetItem("Home", "Radio");

                        if (dynamic.ActiveBranch == "RadioBySource")
                        {
                            rootMenuMemoryObject.SelectedChildItem = this.MainIndexTable.RootMenu.Items[firstIndex];
                        }
                        else
                        {
                            rootMenuMemoryObject.SelectedChildItem = this.MainIndexTable.RootMenu.Items[firstIndex + 1];
                        }
                    }

                    // Marked dirty and then invalidated, so the jump sends the root page again.
                    rootMenuMemoryObject.SetDirty();

                    this.PhysicalMemoryManager.InvalidateDirtyPages();
                    this.SafeJump(this.MainIndexTable.RootMenu, SortOrder.BottomUp);

                    this.HideWaitingScreen();

                    // Any pending GoBack target belonged to the old tree.
                    m_goBackMenu = null;
                }
            }
        }

		private void InitializeActions()
        {
            m_actions = new Calbelia.StreamPoint.Base.Actions.ActionItemCollection();
        }

		/// <summary>
		/// Resends the pages of a prompt that is already built and opens the root menu of the
		/// screen it is on.
		/// </summary>
		private void DisplayCurrentPrompt(IPrompt currentPrompt)
        {
            lock(this.PhysicalMemoryManager)
			{
                this.GetAndTransferUsefulPages(currentPrompt, SortOrder.BottomUp);
                this.OpenItem((currentPrompt.RootMenus[currentPrompt.CurrentRootMenuIndex].Tag as MenuComponentTag).MemoryObject.VirtualAddress);
            }
        }

        private void RaiseNonBlockingPromptBoxAnsweredByTheUser(IPromptBox promptBox, PromptType type)
        {
            if (this.NonBlockingPromptBoxAnsweredByTheUser != null)
            {
                this.NonBlockingPromptBoxAnsweredByTheUser(this, new PromptBoxAnsweredEventArgs(promptBox, type));
            }
        }

        /// <summary>
        /// Shortens a message until it fits screenWidth pixels in the main character map, appending
        /// byte 133 of the default code page after the cut. A message that already fits is left
        /// unchanged.
        /// </summary>
        private void CutMessageArtificially(IPrompt prompt, int screenWidth)
		{
			ICharacterMapResource characterMap = this.MainIndexTable.CharacterMap;
			string newMessage = prompt.Message;
			int widthInPixels = characterMap.GetWidthInPixels(newMessage);
			string reformattedFirstLine = string.Empty;

			while (widthInPixels > screenWidth)
			{
				newMessage = newMessage.Substring(0, newMessage.Length - 1);
				reformattedFirstLine = newMessage + Encoding.Default.GetString(new byte[] { 133 });
				widthInPixels = characterMap.GetWidthInPixels(reformattedFirstLine);
			}

			if (prompt.Message.Length != newMessage.Length)
			{
				prompt.Message = reformattedFirstLine;
			}
        }

		/// <summary>
		/// Builds the now playing screen from the configured NowPlaying root menu. The message is
		/// split on semicolons and each part becomes a root attribute keyed from 1, so
		/// "Song;Artist;Album" gives keys 1, 2 and 3. The first item's handle is the prompt.
		/// </summary>
		private void BuildNowPlaying(IPrompt prompt)
		{
			XmlVarNode promptConfiguration = null;
			String promptType = PromptType.NowPlaying.ToString();

			lock(m_configuration.SyncRoot)
			{
                // Configuration reads take the configuration's lock.
                promptConfiguration = m_configuration.Prompts.SelectSingleNode("Prompt[@id='" + promptType + "']");
            }
            XmlVarNode rootMenuConfiguration = promptConfiguration.SelectSingleNode("RootMenu");
            string memoryBuilderId = rootMenuConfiguration.GetVariable("@builder");

            IRootMenu rootMenu = this.MemoryBuilders[memoryBuilderId].Build(rootMenuConfiguration, null, 0, -1) as IRootMenu;
            prompt.RootMenus.Add(rootMenu);
            // Prompt roots belong to no menu tree, so they are listed as orphans until they are
            // freed.
            this.m_orphanMemoryObjects.Add((rootMenu.Tag as MenuComponentTag).MemoryObject);

			string[] tmp = prompt.Message.Split(';');
			for (int i = 0; i < tmp.Length; i++)
			{
				IAttribute attr = new Attribute((byte)(i + 1), (tmp[i] == null ? string.Empty : tmp[i]) as string);
				(rootMenu.Tag as MenuComponentTag).Attributes.Add(attr);
				// no need to reserve, done by ValidateAttributeCollection (done in RootMenu.Tag.MemoryObject.Reserve ...)
			}
			(rootMenu.Tag as MenuComponentTag).Attributes.MemoryObject.Reserve(this.VirtualMemoryManager, 0);

			(rootMenu.Items[0].Tag as MenuComponentTag).Handle = prompt;
		}

        /// <summary>
        /// Builds a one-screen prompt from the configuration entry named after the prompt type.
        /// Attribute 1 of the root is replaced by the title, and attribute 1 of each message line
        /// item by a slice of screenWidth characters, keeping the configured keys. Items after the
        /// message lines get the prompt as handle.
        /// </summary>
        private void BuildPromptInOneScreen(IPrompt prompt, int screenWidth)
        {
			XmlVarNode promptConfiguration = null;
			String promptType = prompt.GetType().Name;

			lock(m_configuration.SyncRoot)
			{
                promptConfiguration = m_configuration.Prompts.SelectSingleNode("Prompt[@id='" + promptType + "']");
            }
            XmlVarNode rootMenuConfiguration = promptConfiguration.SelectSingleNode("RootMenu");
            string memoryBuilderId = rootMenuConfiguration.GetVariable("@builder");

            IRootMenu rootMenu = this.MemoryBuilders[memoryBuilderId].Build(rootMenuConfiguration, null, 0, -1) as IRootMenu;
            prompt.RootMenus.Add(rootMenu);
            this.m_orphanMemoryObjects.Add((rootMenu.Tag as MenuComponentTag).MemoryObject);
            //no sub menu for one screen-prompt

            byte key = (rootMenu.Tag as MenuComponentTag).Attributes[1].Key;    // Message

			(rootMenu.Tag as MenuComponentTag).Attributes[1].MemoryObject.Free();
            (rootMenu.Tag as MenuComponentTag).Attributes.RemoveAt(1);

			// Each old attribute is freed and removed before its replacement is added, and every
			// new attribute is reserved at the root's priority.
			IAttribute title = new Attribute(key, (prompt.Title == null ? string.Empty : prompt.Title) as string);
			(rootMenu.Tag as MenuComponentTag).Attributes.Add(title);
			title.MemoryObject.Reserve(this.VirtualMemoryManager, (rootMenu.Tag as MenuComponentTag).VmPriority);

			// With an empty message, the line items keep their configured text.
			if (prompt.Message.Length > 0)
			{
				string[] tmp = new String[prompt.NbMessageLines];
				for (int i = 0; i < prompt.NbMessageLines; ++i)
				{
					// For width 123, three lines and 200 characters, the slices are 0 to 122, then
					// the remaining 77 characters, then an empty line. Text beyond the last line
					// is dropped.
					if (screenWidth * i < prompt.Message.Length)
					{
						if ((prompt.Message.Length - screenWidth * i) >= screenWidth)
						{
							tmp[i] = prompt.Message.Substring(screenWidth * i, screenWidth);
						}
						else
						{
							tmp[i] = prompt.Message.Substring(screenWidth * i, prompt.Message.Length - screenWidth * i);
						}

						key = (rootMenu.Items[i].Tag as MenuComponentTag).Attributes[1].Key;
						(rootMenu.Items[i].Tag as MenuComponentTag).Attributes[1].MemoryObject.Free();
						(rootMenu.Items[i].Tag as MenuComponentTag).Attributes.RemoveAt(1);

						IAttribute attr = new Attribute(key, (tmp[i] == null ? string.Empty : tmp[i]) as string);
						(rootMenu.Items[i].Tag as MenuComponentTag).Attributes.Add(attr);
						attr.MemoryObject.Reserve(this.VirtualMemoryManager, (rootMenu.Tag as MenuComponentTag).VmPriority);
					}
					else
					{
						key = (rootMenu.Items[i].Tag as MenuComponentTag).Attributes[1].Key;
						(rootMenu.Items[i].Tag as MenuComponentTag).Attributes[1].MemoryObject.Free();
						(rootMenu.Items[i].Tag as MenuComponentTag).Attributes.RemoveAt(1);

						IAttribute attr = new Attribute(key, string.Empty);
						(rootMenu.Items[i].Tag as MenuComponentTag).Attributes.Add(attr);
						attr.MemoryObject.Reserve(this.VirtualMemoryManager, (rootMenu.Tag as MenuComponentTag).VmPriority);
					}
				}
			}
			for (int i = 0; i < rootMenu.Items.Count; i++)
			{
				// Items past the message lines get the prompt as their handle.
				if (i >= prompt.NbMessageLines)
				{
					(rootMenu.Items[i].Tag as MenuComponentTag).Handle = prompt;
				}
			}
        }

        /// <summary>
        /// Splits a long message over a first page, as many middle pages as needed, and a last
        /// page, each a root menu built from configuration and added to the prompt in order.
        /// Configuration ids use a builder prefix plus FirstPage or MiddlePages. The prefix is the
        /// type name for notifications and waiting prompts, and Prompt for any type starting with
        /// it. The last page uses the full type name plus Full.
        /// </summary>
        private void BuildPromptOnMultipleScreens(IPrompt prompt, int screenWidth)
        {
			bool remainingMessage = false;
            string newMemoryBuilder = string.Empty;
            string promptType = prompt.GetType().Name;
            if(promptType == PromptType.Notification.ToString() || promptType == PromptType.Waiting.ToString())
			{
				newMemoryBuilder = promptType;
			}
			if(promptType.StartsWith("Prompt"))
			{
				newMemoryBuilder = "Prompt";
			}

			XmlVarNode firstPagePromptConfiguration  = m_configuration.Prompts.SelectSingleNode("Prompt[@id='" + newMemoryBuilder + "FirstPage']");
			XmlVarNode firstPageRootMenuConfiguration = firstPagePromptConfiguration.SelectSingleNode("RootMenu");
			string builderId       = firstPageRootMenuConfiguration.GetVariable("@builder");
			IRootMenu firstPageRootMenu = this.MemoryBuilders[builderId].Build(firstPageRootMenuConfiguration, null, 0, -1) as IRootMenu;
			prompt.RootMenus.Add(firstPageRootMenu);
            this.m_orphanMemoryObjects.Add((firstPageRootMenu.Tag as MenuComponentTag).MemoryObject);

			//Editing the title
			byte key = (firstPageRootMenu.Tag as MenuComponentTag).Attributes[1].Key;

			(firstPageRootMenu.Tag as MenuComponentTag).Attributes[1].MemoryObject.Free();

			(firstPageRootMenu.Tag as MenuComponentTag).Attributes.RemoveAt(1);
			IAttribute title = new Attribute(key, (prompt.Title == null ? string.Empty : prompt.Title) as string);
			(firstPageRootMenu.Tag as MenuComponentTag).Attributes.Add(title);
			title.MemoryObject.Reserve(this.VirtualMemoryManager, (firstPageRootMenu.Tag as MenuComponentTag).VmPriority);

			// The first page holds six message lines, middle pages hold five, and the last page
			// holds NbMessageLines − 1.
			int firstPageRowCount = 7;
			string[] tmp = new String[firstPageRowCount - 1];
			for (int i = 0; i < firstPageRowCount - 1; ++i)
			{
				if (screenWidth * i < prompt.Message.Length)
				{
					if ((prompt.Message.Length - screenWidth * i) >= screenWidth)
					{
						tmp[i] = prompt.Message.Substring(screenWidth * i, screenWidth);
					}
					else
					{
						// A short slice means the message ends on this page, which stops any
						// further middle pages.
						remainingMessage = true;

						tmp[i] = prompt.Message.Substring(screenWidth * i, prompt.Message.Length - screenWidth * i);
					}

					key = (firstPageRootMenu.Items[i].Tag as MenuComponentTag).Attributes[1].Key;
					(firstPageRootMenu.Items[i].Tag as MenuComponentTag).Attributes[1].MemoryObject.Free();
					(firstPageRootMenu.Items[i].Tag as MenuComponentTag).Attributes.RemoveAt(1);

					IAttribute attr = new Attribute(key, (tmp[i] == null ? string.Empty : tmp[i]) as string);
					(firstPageRootMenu.Items[i].Tag as MenuComponentTag).Attributes.Add(attr);
					attr.MemoryObject.Reserve(this.VirtualMemoryManager, (firstPageRootMenu.Tag as MenuComponentTag).VmPriority);
				}
				else
				{
					key = (firstPageRootMenu.Items[i].Tag as MenuComponentTag).Attributes[1].Key;
					(firstPageRootMenu.Items[i].Tag as MenuComponentTag).Attributes[1].MemoryObject.Free();
					(firstPageRootMenu.Items[i].Tag as MenuComponentTag).Attributes.RemoveAt(1);

					IAttribute attr = new Attribute(key, string.Empty);
					(firstPageRootMenu.Items[i].Tag as MenuComponentTag).Attributes.Add(attr);
					attr.MemoryObject.Reserve(this.VirtualMemoryManager, (firstPageRootMenu.Tag as MenuComponentTag).VmPriority);
				}
			}
			for (int i = 0; i < firstPageRootMenu.Items.Count; i++)
			{
				if (i >= firstPageRowCount - 1)
				{
					(firstPageRootMenu.Items[i].Tag as MenuComponentTag).Handle = prompt;
				}
			}

			//middle pages
			int nbMiddlePages = 0;
			// Trace with width 10, four message lines and 85 characters: the first page shows
			// characters 0 to 59. The 25 left fit within the 30 the last page can show, so no
			// middle page is built, and the last page shows 60 to 69, 70 to 79 and 80 to 84.
			if (!remainingMessage)
			{
				int pageRowOffset      = (firstPageRowCount - 1) * screenWidth;
				int remainingChars     = prompt.Message.Length - pageRowOffset;
				int pageDisplayCount   = (prompt.NbMessageLines - 1) * screenWidth;
				int nbCharsMiddlePage  = (firstPageRowCount - 2) * screenWidth;
				// Middle pages are added while more text remains than the last page can show, and
				// each takes five more lines.
				while (remainingChars > pageDisplayCount && !remainingMessage)
				{
					XmlVarNode promptConfiguration2 = m_configuration.Prompts.SelectSingleNode("Prompt[@id='" + newMemoryBuilder + "MiddlePages']");
					XmlVarNode rootMenuConfiguration = promptConfiguration2.SelectSingleNode("RootMenu");
					string memoryBuilderId = rootMenuConfiguration.GetVariable("@builder");
					IRootMenu middlePageRootMenu = this.MemoryBuilders[memoryBuilderId].Build(rootMenuConfiguration, null, 0, -1) as IRootMenu;
					prompt.RootMenus.Add(middlePageRootMenu);
                    this.m_orphanMemoryObjects.Add((middlePageRootMenu.Tag as MenuComponentTag).MemoryObject);

					key = (middlePageRootMenu.Tag as MenuComponentTag).Attributes[1].Key;

					(middlePageRootMenu.Tag as MenuComponentTag).Attributes[1].MemoryObject.Free();

					(middlePageRootMenu.Tag as MenuComponentTag).Attributes.RemoveAt(1);
					title = new Attribute(key, (prompt.Title == null ? string.Empty : prompt.Title) as string);
					(middlePageRootMenu.Tag as MenuComponentTag).Attributes.Add(title);
					title.MemoryObject.Reserve(this.VirtualMemoryManager, (middlePageRootMenu.Tag as MenuComponentTag).VmPriority);

					//redefining tmp for middlepages purposes
                    tmp = new String[firstPageRowCount - 2];
					for (int i = 0; i < firstPageRowCount - 2; ++i)
					{
						// Global line index: the six first-page lines, plus five for each earlier
						// middle page, plus i.
						int index = i + (firstPageRowCount - 2) * nbMiddlePages + (firstPageRowCount - 1);
						if (screenWidth * index < prompt.Message.Length)
						{
							if ((prompt.Message.Length - screenWidth * index) >= screenWidth)
							{
								tmp[i] = prompt.Message.Substring(screenWidth * index, screenWidth);
							}
							else
							{
								remainingMessage = true;

								tmp[i] = prompt.Message.Substring(screenWidth * index, prompt.Message.Length - screenWidth * index);
							}

							key = (middlePageRootMenu.Items[i].Tag as MenuComponentTag).Attributes[1].Key;
							(middlePageRootMenu.Items[i].Tag as MenuComponentTag).Attributes[1].MemoryObject.Free();
							(middlePageRootMenu.Items[i].Tag as MenuComponentTag).Attributes.RemoveAt(1);

							IAttribute attr = new Attribute(key, (tmp[i] == null ? string.Empty : tmp[i]) as string);
							(middlePageRootMenu.Items[i].Tag as MenuComponentTag).Attributes.Add(attr);
							attr.MemoryObject.Reserve(this.VirtualMemoryManager, (middlePageRootMenu.Tag as MenuComponentTag).VmPriority);
						}
						else
						{
							key = (middlePageRootMenu.Items[i].Tag as MenuComponentTag).Attributes[1].Key;
							(middlePageRootMenu.Items[i].Tag as MenuComponentTag).Attributes[1].MemoryObject.Free();
							(middlePageRootMenu.Items[i].Tag as MenuComponentTag).Attributes.RemoveAt(1);

							IAttribute attr = new Attribute(key, string.Empty);
							(middlePageRootMenu.Items[i].Tag as MenuComponentTag).Attributes.Add(attr);
							attr.MemoryObject.Reserve(this.VirtualMemoryManager, (middlePageRootMenu.Tag as MenuComponentTag).VmPriority);
						}
					}
					for (int i = 0; i < middlePageRootMenu.Items.Count; i++)
					{
						if (i >= firstPageRowCount - 2)
						{
							(middlePageRootMenu.Items[i].Tag as MenuComponentTag).Handle = prompt;
						}
					}
					++nbMiddlePages;
					if (!remainingMessage)
					{
						// Subtracts the text a full middle page consumed. Nothing is subtracted
						// once the message has ended.
						remainingChars = remainingChars - nbCharsMiddlePage;
					}
				}
			}

			//editing last pages
			XmlVarNode promptConfiguration3  = m_configuration.Prompts.SelectSingleNode("Prompt[@id='" + promptType + "Full']");
			XmlVarNode promptConfiguration3b = promptConfiguration3.SelectSingleNode("RootMenu");
			string memoryBuilderId2 = promptConfiguration3b.GetVariable("@builder");
			IRootMenu lastPageRootMenu = this.MemoryBuilders[memoryBuilderId2].Build(promptConfiguration3b, null, 0, -1) as IRootMenu;
			prompt.RootMenus.Add(lastPageRootMenu);
            this.m_orphanMemoryObjects.Add((lastPageRootMenu.Tag as MenuComponentTag).MemoryObject);

			//Editing the title
			key = (lastPageRootMenu.Tag as MenuComponentTag).Attributes[1].Key;

			(lastPageRootMenu.Tag as MenuComponentTag).Attributes[1].MemoryObject.Free();

			(lastPageRootMenu.Tag as MenuComponentTag).Attributes.RemoveAt(1);
			title = new Attribute(key, (prompt.Title == null ? string.Empty : prompt.Title) as string);
			(lastPageRootMenu.Tag as MenuComponentTag).Attributes.Add(title);
			title.MemoryObject.Reserve(this.VirtualMemoryManager, (lastPageRootMenu.Tag as MenuComponentTag).VmPriority);

			//Stencil stuff
			tmp = new String[prompt.NbMessageLines - 1];
			for (int i = 0; i < prompt.NbMessageLines - 1; ++i)
			{
				// Same global line index as for middle pages, continuing after the last one.
				int index = i + (firstPageRowCount - 2) * nbMiddlePages + (firstPageRowCount - 1);
				if (screenWidth * index < prompt.Message.Length)
				{
					if ((prompt.Message.Length - screenWidth * index) >= screenWidth)
					{
						tmp[i] = prompt.Message.Substring(screenWidth * index, screenWidth);
					}
					else
					{
						tmp[i] = prompt.Message.Substring(screenWidth * index, prompt.Message.Length - screenWidth * index);
					}

					key = (lastPageRootMenu.Items[i].Tag as MenuComponentTag).Attributes[1].Key;
					(lastPageRootMenu.Items[i].Tag as MenuComponentTag).Attributes[1].MemoryObject.Free();
					(lastPageRootMenu.Items[i].Tag as MenuComponentTag).Attributes.RemoveAt(1);

					IAttribute attr = new Attribute(key, (tmp[i] == null ? string.Empty : tmp[i]) as string);
					(lastPageRootMenu.Items[i].Tag as MenuComponentTag).Attributes.Add(attr);
					attr.MemoryObject.Reserve(this.VirtualMemoryManager, (lastPageRootMenu.Tag as MenuComponentTag).VmPriority);
				}
				else
				{
					key = (lastPageRootMenu.Items[i].Tag as MenuComponentTag).Attributes[1].Key;
					(lastPageRootMenu.Items[i].Tag as MenuComponentTag).Attributes[1].MemoryObject.Free();
					(lastPageRootMenu.Items[i].Tag as MenuComponentTag).Attributes.RemoveAt(1);

					IAttribute attr = new Attribute(key, string.Empty);
					(lastPageRootMenu.Items[i].Tag as MenuComponentTag).Attributes.Add(attr);
					attr.MemoryObject.Reserve(this.VirtualMemoryManager, (lastPageRootMenu.Tag as MenuComponentTag).VmPriority);
				}
			}
			for (int i = 0; i < lastPageRootMenu.Items.Count; i++)
			{
				if (i >= prompt.NbMessageLines - 1)
				{
					(lastPageRootMenu.Items[i].Tag as MenuComponentTag).Handle = prompt;
				}
			}
        }

        /// <summary>
        /// Minutes above byte.MaxValue are sent as 255, so 300 minutes shows as 255.
        /// </summary>
        private void UpdatePositionTimeMinutes(int minutes)
        {
            if(minutes > byte.MaxValue)
            {
                minutes = byte.MaxValue;
            }
            try
            {
                m_device.BeginSetPositionTimeMinutes(minutes);
            }
            catch(DeviceNotAvailableException)
            {}
        }

        /// <summary>
        /// UpdatePosition passes a remainder of 60, so any non-negative elapsed time stays within
        /// this range.
        /// </summary>
        private void UpdatePositionTimeSeconds(int seconds)
        {
            // don't go over this value
			Assert.InRange(seconds, "seconds", 0, 59);

            try
            {
                m_device.BeginSetPositionTimeSeconds(seconds);
            }
            catch(DeviceNotAvailableException)
            {}
        }

        /// <summary>
        /// Pushes the configured settings to the device through the property setters, then checks
        /// their menu entries.
        /// </summary>
        private void InitializeSettings()
        {
            Contrast = m_configuration.Contrast;
            KeypadBacklight = m_configuration.KeypadBacklight;
            LcdDisplayLightDuration = m_configuration.LcdDisplayLightDuration;
            SleepTimeout = m_configuration.SleepTimeout;

            this.InitializeSettingsCheckMarks();
        }

        private void InitializeSettingsCheckMarks()
        {
            this.SetSettingCheckMark("KeypadBacklight");
            this.SetSettingCheckMark("LcdDisplayLightDuration");
            this.SetSettingCheckMark("Contrast");
            this.SetSettingCheckMark("SleepTimeout");
            this.SetSettingCheckMark("ArtistView");
            this.SetSettingCheckMark("ShuffleMode");
        }

		/// <summary>
		/// The configured value of each setting is itself the id of the menu entry to check.
		/// Shuffle mode comes from m_streamPoint instead. Empty or unknown ids do nothing.
		/// </summary>
		internal void SetSettingCheckMark(string settingMenuId)
		{
			if (settingMenuId == null || settingMenuId == String.Empty)
			{
				return;
			}
			else if (settingMenuId == "KeypadBacklight")
			{
				this.UpdateMenuCheckMarks("KeypadBacklight",
					m_configuration.KeypadBacklight,
					Icons.Lozenge);
			}
			else if (settingMenuId == "LcdDisplayLightDuration")
			{
				this.UpdateMenuCheckMarks("LcdDisplayLightDuration",
					m_configuration.LcdDisplayLightDuration,
					Icons.Lozenge);
			}
			else if (settingMenuId == "Contrast")
			{
				this.UpdateMenuCheckMarks("Contrast",
					m_configuration.Contrast,
					Icons.Lozenge);
			}
			else if (settingMenuId == "SleepTimeout")
			{
				this.UpdateMenuCheckMarks("SleepTimeout",
					m_configuration.SleepTimeout,
					Icons.Lozenge);
			}
			else if (settingMenuId == "ArtistView")
			{
				this.UpdateMenuCheckMarks("ArtistView",
					m_configuration.ArtistView,
					Icons.Lozenge);
			}
			else if (settingMenuId == "ShuffleMode")
			{
				string selectedMenuId = m_streamPoint.ShuffleMaximizeArtistVariety ? "ArtistVarietyShuffleMode" : "RandomShuffleMode";
				this.UpdateMenuCheckMarks("ShuffleMode",
					selectedMenuId,
					Icons.Lozenge);
			}

		}

        /// <summary>
        /// Starts with one connection state, created connected, whose index Dispose later uses.
        /// </summary>
        private void InitializeStates()
        {
            m_states = new StateCollection();
            m_connectedStateIndex = m_states.Add(new MediaRemoteConnectionState(true));
        }

        /// <summary>
        /// Suspend, console disconnect and session end each lead to ShutDown.
        /// </summary>
        private void SubscribeToSystemEvents()
        {
            Calbelia.Win32.SystemEvents.QuerySuspend  += new Calbelia.Win32.SystemEvents.QuerySuspendEventHandler(this.OnQuerySuspend);

            // XP specific system event
            EventReceiver.Get(m_device.Engine).AddEvent((int) DeviceEngineEvent.ConsoleDisconnect, new EventHandler(this.OnConsoleDisconnect));
            Microsoft.Win32.SystemEvents.SessionEnded += new Microsoft.Win32.SessionEndedEventHandler(this.OnSessionEnded);
        }

        private void UnsubscribeToSystemEvents()
        {
			Calbelia.Win32.SystemEvents.QuerySuspend  -= new Calbelia.Win32.SystemEvents.QuerySuspendEventHandler(this.OnQuerySuspend);
            Microsoft.Win32.SystemEvents.SessionEnded -= new Microsoft.Win32.SessionEndedEventHandler(this.OnSessionEnded);
        }

        private void RaiseIdle(object sender, EventArgs e)
        {
            if(this.Idle!=null)
            {
                Idle(sender, e);
            }
        }

        /// <summary>
        /// Idle handlers run on a new thread, so the caller returns at once. The thread is stored
        /// for Dispose to join.
        /// </summary>
        private void RaiseIdleAsync()
        {
            this.m_raiseIdleThread = new Thread(new ThreadStart(this.RaiseIdle));
            this.m_raiseIdleThread.Start();
        }

        private void RaiseIdle()
        {
            this.RaiseIdle(this,EventArgs.Empty);
        }

        private void RaisePoweringOff(object sender, EventArgs e)
        {
            if(this.PoweringOff!=null)
            {
                PoweringOff(sender, e);
            }
        }

        private void RaisePoweredOn(object sender, EventArgs e)
        {
            if(PoweredOn!=null)
            {
                PoweredOn(sender, e);
            }
        }

        /// <summary>
        /// Shuts the device down when the system asks to suspend. The request is logged but not
        /// denied.
        /// </summary>
        private void OnQuerySuspend(object sender, Calbelia.Win32.SystemEvents.QuerySuspendEventArgs e)
        {
            Log.LogMethodEntryId(Id, e.Denied);

            this.ShutDown();

            Log.LogMethodExitId(Id);
        }

		private void OnConsoleDisconnect(object sender, EventArgs e)
		{//This is called when Windows XP logs out and the Audio, Power, and Sound pieces go away
			Log.LogMethodEntryId(Id);
			this.ShutDown();
			Log.LogMethodExitId(Id);
		}
    
		private void OnSessionEnded(object sender, Microsoft.Win32.SessionEndedEventArgs e)
		{
			Log.LogMethodEntryId(Id);
			this.ShutDown();
			Log.LogMethodExitId(Id);
		}

        /// <summary>
        /// Wires the device events once the device accepts subscriptions: running, disconnected,
        /// stopped, restarted, disposing, powered on, page fault and raw event packets.
        /// </summary>
        private void OnAtlantaMediaRemoteSubscribe(object sender, EventArgs args)
        {
            Calbelia.StreamPoint.IO.IDevice device = sender as Calbelia.StreamPoint.IO.IDevice;

            EventReceiver eventReceiver = EventReceiver.Get(device);
            eventReceiver.SubscribeEvent((int)DeviceEvent.Running,
                    new EventHandler(this.OnAtlantaMediaRemoteRunning), true);
            eventReceiver.SubscribeEvent((int)DeviceEvent.Disconnected,
                    new EventHandler(this.OnAtlantaMediaRemoteDisconnected), true);
            eventReceiver.SubscribeEvent((int)DeviceEvent.Stopped,
                    new EventHandler(this.OnAtlantaMediaRemoteStopped), true);
            eventReceiver.SubscribeEvent((int)DeviceEvent.Restarted,
                    new EventHandler(this.OnAtlantaMediaRemoteRestarted), true);
            eventReceiver.AddEvent((int)BaseEvents.Disposing,
                    new EventHandler(this.OnAtlantaMediaRemoteDisposing));
            eventReceiver.SubscribeEvent((int)AtlantaMediaRemoteEvent.PoweredOn,
                    new EventHandler(this.OnAtlantaMediaRemotePoweredOn), true);
            eventReceiver.SubscribeEvent((int)AtlantaMediaRemoteEvent.PageFault,
                    new EventHandler(this.OnAtlantaMediaRemotePageFault), true);
            eventReceiver.SubscribeEvent((int)AtlantaMediaRemoteEvent.EventReceived,
                    new EventHandler(this.OnAtlantaMediaRemoteEventReceived), true);

            // Subscribed to all it needs, this client starts the device, again each time it
            // connects (a disconnection stops it).
            eventReceiver.SubscribeEvent((int)DeviceEvent.Connected,
                    new EventHandler(this.OnAtlantaMediaRemoteConnected), true);
        }

        /// <summary>
        /// Each connection starts the device again.
        /// </summary>
        private void OnAtlantaMediaRemoteConnected(object sender, EventArgs args)
        {
            (sender as Calbelia.StreamPoint.IO.IDevice).Run();
        }

        private void OnAtlantaMediaRemoteRunning(object sender, EventArgs args)
        {
            HandleDeviceRunning();
        }

        private void OnAtlantaMediaRemoteDisconnected(object sender, EventArgs args)
        {
            HandleDeviceDisconnected();
        }

        /// <summary>
        /// A stop that reports the device was running ends the session like a disconnect.
        /// </summary>
        private void OnAtlantaMediaRemoteStopped(object sender, EventArgs args)
        {
            bool running = (args as DeviceStoppedArgs).Running;
            if (running)
            {
                HandleDeviceDisconnected();
            }
        }

        /// <summary>
        /// A restart that leaves the device running starts a new session.
        /// </summary>
        private void OnAtlantaMediaRemoteRestarted(object sender, EventArgs args)
        {
            bool running = (args as DeviceRestartedArgs).Running;
            if (running)
            {
                HandleDeviceRunning();
            }
        }

        /// <summary>
        /// Disposes this component when the device is disposed, ignoring an unavailable device.
        /// </summary>
        private void OnAtlantaMediaRemoteDisposing(object sender, EventArgs args)
        {
			Log.LogMethodEntryId(Id);
			try
			{
                //to handle situation where usb cable is disconnected while User is using mediaremote
                //mediaremote engine otherwise loops trying to dispose MR
				Dispose();
			}
			catch(DeviceNotAvailableException)
			{}
        }

		/// <summary>
		/// Applies a configuration change. The matching setting property sends the new value to the
		/// device, and its menu entry is checked. Artist view has no device setting; it checks the
		/// entry and switches the MyMusic ArtistView dynamic group instead.
		/// </summary>
		private void OnMediaRemoteDeviceConfigurationChanged(object sender, MediaRemoteDeviceConfigurationEventArgs e)
		{
            Log.LogMethodEntryId(Id, e.Type);
            #region KeypadBacklight
			if(e.Type == typeof(Calbelia.StreamPoint.Device.MediaRemote.KeypadBacklight))
			{
				this.KeypadBacklight = e.SelectedMenuId;

				UpdateMenuCheckMarks("KeypadBacklight",
									 e.SelectedMenuId,
									 Icons.Lozenge);
			}
            #endregion

            #region SleepTimeout
			else if(e.Type == typeof(Calbelia.StreamPoint.Device.MediaRemote.SleepTimeout))
			{
				this.SleepTimeout = e.SelectedMenuId;

				UpdateMenuCheckMarks("SleepTimeout",
									 e.SelectedMenuId,
									 Icons.Lozenge);
			}
            #endregion

            #region LcdDisplayLightDuration
			else if(e.Type == typeof(Calbelia.StreamPoint.Device.MediaRemote.LcdDisplayLightDuration))
			{
				this.LcdDisplayLightDuration = e.SelectedMenuId;

				UpdateMenuCheckMarks("LcdDisplayLightDuration",
									 e.SelectedMenuId,
									 Icons.Lozenge);
			}
            #endregion

            #region Contrast
			else if(e.Type == typeof(Calbelia.StreamPoint.Device.MediaRemote.Contrast))
			{
				this.Contrast = e.SelectedMenuId;

				UpdateMenuCheckMarks("Contrast",
									 e.SelectedMenuId,
									 Icons.Lozenge);
			}
            #endregion

            #region ArtistView
			else if(e.Type == typeof(Calbelia.StreamPoint.Device.MediaRemote.ArtistView))
            {
    			UpdateMenuCheckMarks("ArtistView",
									 e.SelectedMenuId,
									 Icons.Lozenge);

                // the menu is built on a new Artist view setting
                this.ChangeDynamicMenu("MyMusic", "ArtistView", e.SelectedMenuId);
            }
            #endregion
            Log.LogMethodExitId(Id);
        }

        /// <summary>
        /// Every page request from the device is handled here under SyncRoot. At address 0 with a
        /// cold reset pending, the prompt manager is dropped and the virtual memory rebuilt, and at
        /// address 0 the navigation components are always recreated and Reset runs a cold or hot
        /// reset. Any other address is served by the tracker's fast-scroll path when it applies,
        /// otherwise by the virtual memory manager, and is followed by a redraw.
        /// </summary>
        private void OnAtlantaMediaRemotePageFault(object sender, EventArgs args)
        {
            int virtualBaseAddress = (args as Calbelia.StreamPoint.IO.Atlanta.PageFaultArgs).VirtualAddress;
            Log.LogMethodEntryId(Id, virtualBaseAddress);
            try
            {
                lock(this.SyncRoot)
                {
                    if(m_coldResetNeeded && (virtualBaseAddress == 0))
                    {
                        // A running build is joined here, before the physical memory lock is
                        // taken, because the build thread needs that lock to finish.
                        this.CancelMenuConstruction();

                        if(m_promptManager != null)
                        {
                            Log.LogInfo("before m_promptManager.ShutDown()");
                            m_promptManager.ShutDown();
                            m_promptManager = null;
                            Log.LogInfo("after m_promptManager.ShutDown()");

                            Log.LogInfo("before m_promptManager.Reset()");
                            PromptBase.Reset();
                            Log.LogInfo("after m_promptManager.Reset()");
                        }

                        // Without an existing manager there is no physical memory object to lock,
                        // since PhysicalMemoryManager reads it through the virtual memory manager.
                        if(m_virtualMemoryManager != null)
                        {
                            lock(this.PhysicalMemoryManager)
                            {
                                this.RebuildVMM(virtualBaseAddress);
                            }
                        }
                        else
                        {
                            this.RebuildVMM(virtualBaseAddress);
                        }
                    }

                    if(virtualBaseAddress == 0)
                    {
                        lock(this.PhysicalMemoryManager)
                        {
                            DisposeNavigationComponents();

                            // Built with the manager just created or kept, so the actions work on
                            // the current memory.
                            m_actionHandler = new ActionHandler(this, m_device, m_virtualMemoryManager, m_commandManager);

                            this.Reset();
                        }
                    }
                    else
                    {
                        // During fast scrolling the tracker may answer the fault itself. If it
                        // does not, the virtual memory manager handles it as usual.
                        if(m_menuTracker.FastScrollRequested)
                        {
                            if(!m_menuTracker.ProcessScrollingFastPageFault(virtualBaseAddress))
                            {
                                (m_virtualMemoryManager as VirtualMemoryManager).TreatePageFault(virtualBaseAddress);
                            }
                        }
                        else
                        {
                            (m_virtualMemoryManager as VirtualMemoryManager).TreatePageFault(virtualBaseAddress);
                        }
                        // The device redraws once the fault has been served.
                        m_device.BeginRedraw();
                    }
                }
            }
            catch(DeviceNotAvailableException)
            {}

            Log.LogMethodExitId(Id);
        }

        /// <summary>
        /// Marks the next address-0 page fault for a cold reset, then raises PoweredOn.
        /// </summary>
        private void OnAtlantaMediaRemotePoweredOn(object sender, EventArgs args)
        {
            Log.LogMethodEntryId(Id);

            lock(this.SyncRoot)
            {
                m_coldResetNeeded = true;
            }

            RaisePoweredOn(this, args);

            Log.LogMethodExitId(Id);
        }

        private void OnDeviceIdle(object sender, EventArgs e)
        {
            Log.LogMethodEntryId(Id);

            this.RaiseIdle(sender, EventArgs.Empty);

            Log.LogMethodExitId(Id);
        }

		/// <summary>
		/// Handles raw event packets, acting only on those whose first byte is 0xA0, according to
		/// the second byte. 0x01 toggles the docked flag, 0x02 reports a power-off, and 0x03
		/// rereads the capabilities after a battery change. Any other packet is only logged.
		/// </summary>
		private void OnAtlantaMediaRemoteEventReceived(object sender, EventArgs args)
		{
            byte[] dataReceived = (byte[])((Calbelia.StreamPoint.IO.Atlanta.EventReceivedArgs)args).Packet;

			Log.LogMethodEntryId(Id, dataReceived);
            try
            {
                if (dataReceived[0] == 0xA0)
                {
                    if (dataReceived[1] == 0x01)
                    {
                        Log.LogInfo("MR docked");
                        // Each dock packet flips the flag rather than setting it.
                        m_deviceCapabilities.IsDocked = !m_deviceCapabilities.IsDocked;
                        RaiseDeviceCapabilitiesChanged();
                    }
                    else if (dataReceived[1] == 0x02)
                    {
                        Log.LogInfo("MR powered off");
                        //reset on power on
                        m_selectedMenuItem = null;
						// A power-off drops the selection. The command manager is stopped and
						// PoweringOff raised only when this side did not request the power-off.
						if (!m_powerOffRequested)
						{
                            if (m_commandManager != null)
                            {
                                m_commandManager.ShutDown();
                            }
                            RaisePoweringOff(this, EventArgs.Empty);
						}
                    }
                    else if (dataReceived[1] == 0x03)
                    {
                        Log.LogInfo("MR battery level changed");
                        m_deviceCapabilities = m_device.GetDeviceCapabilities();
                        RaiseDeviceCapabilitiesChanged();
                    }
                }
            }
            catch (DeviceNotAvailableException) { }
			Log.LogMethodExitId(Id);
		}

        private void OnPageFaultAlreadyProcessed(int virtualBaseAddress)
        {
            Log.LogMethodEntryId(Id);

            this.RaisePageFaultAlreadyProcessed(virtualBaseAddress);

            Log.LogMethodExitId(Id);
        }

        /// <summary>
        /// Runs once per show request. Under the lock shared with HideWaitingScreen, it checks that
        /// the request is still pending, stops the timer and shows the screen.
        /// </summary>
        private void OnWaitingScreenDisplayTimerTick(object sender, TimeEventArgs args)
        {
            lock (this.SyncWaitingScreenDisplayTimer)
            {
                if(m_waitingScreenDisplayRequested == 0)
                {
                    return;
                }

                m_waitingScreenDisplayTimer.Stop();

                try
                {
                    m_device.BeginShowWaitingScreen();
                    m_waitingScreenDisplayed = true;
                }
                catch(DeviceNotAvailableException)
                {}
            }
        }

        private void OnSourceReady(object sender, EventArgs e)
        {
            m_sourceChanged = true;
        }

        /// <summary>
        /// Entering PC control mode sends a stopped status, rolls back the playing menus and, if
        /// the device is running, shows the PC control prompt and keeps it in m_pcControlModeBox.
        /// </summary>
        private void OnPCControlModeEntered(object sender, EventArgs e)
		{
			try
			{
				this.UpdatePlayStatus(0); // Stop
				this.RollbackMenusWhenNotPlaying();

                // if the device is running, display the prompt...
				if(!m_device.IsRunning)
				{
					return ;
				}
	
				m_pcControlModeBox = this.CreatePCControlMode();
				m_pcControlModeBox.Show();
			}
			catch(DeviceNotAvailableException)
			{}
		}

        /// <summary>
        /// Closes the PC control prompt according to its result. GoHome and GoDJList close it with
        /// true and jump to the Home or DJList menu, which also sets a GoBack target.
        /// </summary>
        private void OnPCControlModeExited(object sender, PromptAnsweredEventArgs e)
        {
			try
			{
				if((m_device.IsRunning == false))
				{
					return ; // No need to update interface
				}

				switch(e.PromptResult)
				{
					case "Ok":
						m_pcControlModeBox.ClosePromptIfDisplayed(false);
						break;
					case "GoHome":
						m_pcControlModeBox.ClosePromptIfDisplayed(true);
						this.JumpToMenu("Home"); 
						break;
					case "GoDJList": 
						m_pcControlModeBox.ClosePromptIfDisplayed(true);
						this.JumpToMenu("DJList"); 
						break;
					default:
						m_pcControlModeBox.ClosePromptIfDisplayed(false);
						break;
				}

				m_pcControlModeBox = null;
			}
			catch(DeviceNotAvailableException)
			{}
		}

        /// <summary>
        /// Runs on the build thread under the physical memory lock. It creates the index table and
        /// its character map, resets build info and dynamic groups, and builds the root menu to the
        /// configured depth. Then it sets the tracker's root, the settings check marks and the
        /// prompt manager, and sends the pages for the root selection. Any exception is logged, and
        /// the waiting screen is always hidden at the end.
        /// </summary>
        private void BuildMenuThread()
        {
            Log.LogMethodEntryId(Id);
            try
            {
                this.ShowWaitingScreen();

                lock(this.PhysicalMemoryManager)
                {
                    m_mainIndexTable = new IndexTable();
                    this.MainIndexTable.MemoryObject.Reserve(this.VirtualMemoryManager, 0);

                    // Font1 becomes the index table's character map when the configuration
                    // provides it.
                    if (this.CharacterMaps.Contains("Font1"))
                    {
                        this.MainIndexTable.CharacterMap = this.CharacterMaps["Font1"];
                        this.MainIndexTable.CharacterMap.MemoryObject.Reserve(this.VirtualMemoryManager, 0);
                    }

                    m_menuBuildInfoCollection.Clear();

                    // The DJ list starts on its not-streaming branch.
                    DynamicMenuGroups.GetItem("DJList", "DJList").ActiveBranch = NotPlayingDJListBranch;

                    SetRadioMenuStructure();

					SetMusicPlaylistsMenuStructure();

                    RootMenuMemoryBuilder rootMenuMemoryBuilder = this.MemoryBuilders[typeof(RootMenuMemoryBuilder)] as RootMenuMemoryBuilder;

                    int buildDepth = Convert.ToInt32(m_configuration.RootMenu.GetVariable("@buildDepth", "3"), CultureInfo.InvariantCulture.NumberFormat);
                    Log.LogInfo("before rootMenuMemoryBuilder.Build");
                    IRootMenu rootMenu = rootMenuMemoryBuilder.Build(m_configuration.RootMenu, 0, buildDepth, true) as IRootMenu;
                    Log.LogInfo("after rootMenuMemoryBuilder.Build");

                    this.MainIndexTable.RootMenu = rootMenu;

                    IMenuItem selectedMenuItem = ((rootMenu.Tag as MenuComponentTag).MemoryObject as IMenuItemCollectionMemoryObject).SelectedChildItem;

                    // An empty root menu leaves no selection to show, so the build stops here.
                    if(selectedMenuItem == null)
                    {
                        Log.LogInfo("selectedMenuItem == null : return");
                        return ;
                    }

                    // DisposeNavigationComponents clears the tracker, as on a disconnect, so it
                    // may be gone by now.
                    if(m_menuTracker == null)
                    {
                        Log.LogInfo("m_menuTracker == null : return");
                        return;
                    }
                    m_menuTracker.RootMenu = rootMenu;

                    // Orphans of earlier prompts are forgotten along with the old tree.
                    m_orphanMemoryObjects.Clear();

                    this.InitializeSettings();

                    // The prompt manager is created only after a complete build, which is why
                    // prompt code checks it for null.
                    m_promptManager = new PromptManager(m_streamPoint, this);

                    GetAndTransferUsefulPages(selectedMenuItem, SortOrder.BottomUp);
                }

            }
            catch(Exception e)
            {
                Log.Error(e);
            }
            finally
            {
                this.HideWaitingScreen();
                Log.LogMethodExitId(Id);
            }
        }
        #endregion
    }//Component
}//namespace
