/*
 * Tracks where the user is in a menu shown on a media remote and keeps the memory pages around
 * that position loaded in physical memory. Position packets from the device are decoded into a
 * virtual address, mapped to a menu item, and passed through Process. Process updates the
 * selection, the scrolling direction, the acceleration state and the prefetch windows. Prefetch
 * work runs as jobs on a batch queue thread, so the event thread and the jobs share the tracker's
 * fields. Every job and every page lookup locks the physical memory manager to keep this shared
 * state in step. The idle timer is restarted after each processed event, and Idle is raised when
 * it ticks.
 */
using System;
using System.Collections;
using Calbelia.Collections;
using Calbelia.Menu;
using Calbelia.Runtime.Remoting;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Threading;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	internal sealed partial class MenuTracker : Disposable, IMenuTracking
	{
		/// <summary>
		/// Direction of the last move between items of the same parent; None also covers the first
		/// position, a change of level and a repeat of the same index.
		/// </summary>
		internal enum ScrollingDirection
		{
			Up = 0,
			None = 1,
			Down = 2
		}

		private partial class SlowPrefetchJob : AbstractJob, IJob, ICancelable
		{
			/// <summary>
			/// Gives the job access to the tracker's prefetch state, which it changes through
			/// DoPrefetchSlow.
			/// </summary>
			private MenuTracker m_menuTracker;
			private IMenuItem m_menuItem;
			/// <summary>
			/// Item indexes under the parent of m_menuItem that bound the window to prefetch; the
			/// medium index is its centre.
			/// </summary>
			private int m_lowIndex;
			private int m_mediumIndex;
			private int m_highIndex;
			/// <summary>
			/// Picks the incremental window shift in DoPrefetchSlow; None forces a full recompute
			/// of both half windows.
			/// </summary>
			private ScrollingDirection m_scrollingDirection;
			bool m_cancelRequested;

			public override void Run()
			{
				// Runs on the prefetch queue thread. Holding the physical memory manager lock
				// keeps it from overlapping the event thread's page lookups and other jobs.
				Log.MethodEntry();
				lock ( m_menuTracker.PhysicalMemoryManager )
				{
					// A job that is already completed or was cancelled while queued does no work.
					if ( m_status != Status.Completed && !m_cancelRequested )
					{
						m_menuTracker.DoPrefetchSlow( m_menuItem, m_lowIndex, m_mediumIndex, m_highIndex, m_scrollingDirection );
					}
				}
				Log.MethodExit();
			}

			/// <summary>
			/// Requesting cancellation also aborts whatever page transfer is in progress, not only
			/// this job's own work.
			/// </summary>
			public override bool CancelRequested
			{
				set 
				{
					lock( this )
					{
						if ( value )
						{
							m_menuTracker.CancelPrefetch();
						}

						m_cancelRequested = value;
					}
				}
			}
		}

		class FastPrefetchJob : AbstractJob, IJob, ICancelable
		{
			private MenuTracker m_menuTracker;
			/// <summary>
			/// A clone made by ControlFastPrefetch, so the tracker can keep sliding and cleaning
			/// its live window while this job is queued.
			/// </summary>
			private FastPrefetchWindow m_fastPrefetchWindow;
			/// <summary>
			/// True only for the first job of a fast scroll, the one that also switches the device
			/// into fast scrolling.
			/// </summary>
			private bool m_goFast;

			/// <summary>
			/// Constructor
			/// </summary>
			public FastPrefetchJob( MenuTracker menuTracker, FastPrefetchWindow fastPrefetchWindow, bool goFast ) : base( fastPrefetchWindow.Threshold.ToString() )
			{
				Log.MethodEntry();
				m_menuTracker = menuTracker;
				m_fastPrefetchWindow = fastPrefetchWindow;
				m_goFast = goFast;
				Log.MethodExit();
			}

			public override void Run()
			{
				Log.MethodEntry();
				lock ( m_menuTracker.PhysicalMemoryManager )
				{
					if ( m_status != Status.Completed )
					{
						m_menuTracker.DoPrefetchFast( m_fastPrefetchWindow );
						// The status is checked again because cancellation can arrive while the
						// pages are being transferred.
						if ( m_goFast && m_status != Status.Completed )
						{
							// Fast scrolling starts from the first screen of the window. That item
							// is remembered so ControlAcceleration can tell when the device
							// arrives there without reporting fast scrolling.
							m_menuTracker.m_goFastMenuItem = m_fastPrefetchWindow.Screens[ 0 ].MenuItem;
							m_menuTracker.ScrollFast( m_menuTracker.m_goFastMenuItem );
						}
					}
				}
				Log.MethodExit();
			}

			/// <summary>
			/// Only aborts the current transfer; Run relies on the job status, not on a stored
			/// cancel flag.
			/// </summary>
			public override bool CancelRequested
			{
				set 
				{
					lock( this )
					{
						if ( value )
						{
							m_menuTracker.CancelPrefetch();
						}
					}
				}
			}
		}

		/// <summary>
		/// Delay after the last processed position event before Idle is raised (30 seconds).
		/// </summary>
		const int IdleTimeoutInMilliseconds = 30000;
		/// <summary>
		/// Picks which reset-control path handles the first position received.
		/// </summary>
		bool m_hotReset;
		IResetControl m_mediaRemoteResetControl;
		IAtlantaMediaRemote m_device;
		IRootMenu m_rootMenu;
		IMenuItem m_selectedMenuItem;
		/// <summary>
		/// Starts true so the first position event runs the hot or cold reset handling once.
		/// </summary>
		bool m_firstPositionReceived;
		IMenuPositionTimeRecording m_positionTimeRecording;
		IMenuItem m_goFastMenuItem;
		ScrollingDirection m_scrollingDirection;
		/// <summary>
		/// Set when acceleration decides to go fast; it switches Process from slow to fast
		/// prefetching.
		/// </summary>
		bool m_fastScrollRequested;
		/// <summary>
		/// Set when the device confirms fast scrolling through the high bit of a position packet.
		/// </summary>
		bool m_fastScrollReceived;
		IPagePrediction m_pagePredictor;
		MenuAccelerationConfiguration m_menuAccelerationConfiguration;
		MemoryBuilders.MemoryBuilderSet m_memoryBuilders;
		Vmm.IVirtualMemoryManagement m_virtualMemoryManager;
		/// <summary>
		/// The last computed set of pages to keep resident, rebuilt by each prefetch and by page
		/// fault handling.
		/// </summary>
		Set m_usefulPages;
		IBatchQueue m_prefetchQueue;
		/// <summary>
		/// Item of the last slow or fast-scroll prefetch; a change of its parent forces
		/// DoPrefetchSlow to recompute both half windows.
		/// </summary>
		IMenuItem m_lastPrefetchJobMenuItem;
		/// <summary>
		/// Pages of the items below and above the centre of the last slow window, reused when the
		/// window only slides.
		/// </summary>
		Set m_lastSlowPrefetchJobLowWindowPages;
		Set m_lastSlowPrefetchJobHighWindowPages;
		SlowPrefetchWindow m_slowPrefetchWindow;
		FastPrefetchWindow m_fastPrefetchWindow;
		Calbelia.Timers.ITimer m_idleTimer;

		[NonSerialized]
		static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();

		/// <summary>
		/// Constructor
		/// </summary>
		public MenuTracker(

			bool hotReset ,IResetControl mediaRemoteResetControl,
			IAtlantaMediaRemote device,
			MenuAccelerationConfiguration menuAccelerationConfiguration,
			Vmm.IVirtualMemoryManagement virtualMemoryManager,
			MemoryBuilders.MemoryBuilderSet memoryBuilders )
		{
			m_hotReset = hotReset;
			m_mediaRemoteResetControl = mediaRemoteResetControl;
			m_device = device;
			m_menuAccelerationConfiguration = menuAccelerationConfiguration;
			m_virtualMemoryManager = virtualMemoryManager;
			m_memoryBuilders = memoryBuilders;
			// Scrolling speed and time are derived from these recorded positions.
			m_positionTimeRecording = new MenuPositionTimeRecord( 3 );
			m_usefulPages = new Set();
			m_pagePredictor = new PagePredictor();
			m_firstPositionReceived = true;

			m_idleTimer = new Calbelia.Timers.Timer();
			m_idleTimer.Tick += OnIdleTimerTick;

			// Position events with id 23 from the device arrive in OnEventReceived.
			EventReceiver.Get( m_device ).AddEvent( 23, new EventHandler( OnEventReceived ) );

			// A single queue runs all prefetch jobs, so CancelAll drops every pending slow and
			// fast job at once.
			m_prefetchQueue = new BatchQueue( "PrefetchJobBatchQueue", System.Threading.ThreadPriority.Normal, false );
			m_prefetchQueue.CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture;
			m_prefetchQueue.Start();
		}

		protected override void Dispose(bool disposing)
		{
			Log.MethodEntry( disposing );
			if ( disposing ) 
			{
				// The handler is detached before the timer is disposed so a late tick cannot raise
				// Idle.
				m_idleTimer.Tick -= OnIdleTimerTick;
				ReleaseTimer();
				m_prefetchQueue.Dispose();
				EventReceiver.Close( this );
			}
		}

		public IRootMenu RootMenu
		{
			get { return m_rootMenu; }
			set { m_rootMenu = value; }
		}

		public IMenuItem SelectedMenuItem
		{
			get { return m_selectedMenuItem; }
			set { m_selectedMenuItem = value; }
		}

		public Set UsefulMenuMemoryPages
		{
			get { return m_usefulPages; }
		}

		/// <summary>
		/// Also serves as the lock object shared by the event thread and the prefetch jobs.
		/// </summary>
		private Vmm.IPhysicalMemoryManagement PhysicalMemoryManager
		{
			get { return m_virtualMemoryManager.PhysicalMemory; }
		}

		private bool FastScrollReceived
		{
			set
			{
				Log.MethodEntry( value );
				m_fastScrollReceived = value;
			}
			get { return m_fastScrollReceived; }
		}

		public bool FastScrollRequested
		{
			set
			{
				Log.MethodEntry( value );
				m_fastScrollRequested = value;
			}
			get { return m_fastScrollRequested; }
		}

		public event EventHandler Idle;

		/// <summary>
		/// Loads the pages needed to show the screens around a faulting address during fast
		/// scrolling. Returns false only when the address does not map to a menu item.
		/// </summary>
		public bool ProcessScrollingFastPageFault(int virtualAddress)
		{
			lock ( this.PhysicalMemoryManager )
			{
				IMenuItem menuItem = GetMenuItem( virtualAddress );
				if ( menuItem == null )
				{
					return false;
				}

				int visibleRows = ( menuItem.Parent.Tag as MenuComponentTag ).Stencil.RowCount;
				// The direction being scrolled gets a whole screen of siblings and the other side
				// a single item. For example, with 5 visible rows while scrolling Down, the next
				// increment is 5 and the previous increment is 1.
				int incrementNextScreen = m_scrollingDirection == ScrollingDirection.Down ? visibleRows : 1;
				int incrementPreviousScreen = m_scrollingDirection == ScrollingDirection.Up ? visibleRows : 1;

				PagePredictor pp = new PagePredictor();
				m_usefulPages = pp.GetSiblingMenuItemMemoryPages( menuItem, incrementNextScreen, incrementPreviousScreen );
				m_usefulPages.Add( pp.GetAncestorMenuMemoryPages( menuItem ) );
				// Page 0 is added to every useful set that is built.
				m_usefulPages.Add( m_virtualMemoryManager.GetPage( 0 ) );

				// Down loads by offset; Up and None load by virtual base address.
				Vmm.SortOrder order = m_scrollingDirection == ScrollingDirection.Down ? Vmm.SortOrder.Offset : Vmm.SortOrder.VirtualBaseAddress;
				PhysicalMemoryManager.EnsurePagesAreInPhysicalMemory( m_usefulPages, order, true );
			}

			return true;
		}

		/// <summary>
		/// Clears all scrolling and prefetch state and drops queued jobs, so the next position
		/// rebuilds the windows from scratch. The first-position flag is not reset.
		/// </summary>
		public void Reset()
		{
			m_positionTimeRecording.Clear();
			m_scrollingDirection = ScrollingDirection.None;
			m_goFastMenuItem = null;

			m_usefulPages.Clear();
			m_prefetchQueue.CancelAll();
			m_lastPrefetchJobMenuItem = null;
			m_lastSlowPrefetchJobLowWindowPages = null;
			m_lastSlowPrefetchJobHighWindowPages = null;
			m_slowPrefetchWindow = null;
			m_fastPrefetchWindow = null;
		}

		private void OnEventReceived(object sender, EventArgs args)
		{
			Log.ShowTimer( "EndToEnd", "" );
			var arg = ( (Calbelia.StreamPoint.IO.Atlanta.EventReceivedArgs)args );
			System.Byte[] packet = ( (System.Byte[])arg.Packet );
			// Only packets starting with 225 carry a position; other packet types are ignored.
			if ( packet[ 0 ] == 225 )
			{
				// Bytes 2 to 4 hold a 24-bit big-endian address. For example, 0x01, 0x23, 0x45
				// give 0x012345.
				int virtualAddress = ( packet[ 2 ] << 16 ) + ( packet[ 3 ] << 8 ) + packet[ 4 ];
				// The low 7 bits of byte 5 give the selected row offset (0 to 127), and the high
				// bit reports that the device is scrolling fast.
				int selectedRowOffset = System.Convert.ToInt32( packet[ 5 ] &127 );
				bool scrollingFast = ( packet[ 5 ] &128 ) != 0;
				ProcessEvent( virtualAddress, selectedRowOffset, scrollingFast );
			}
		}

		private void OnIdleTimerTick(object sender, Calbelia.Timers.TimeEventArgs args)
		{
			RaiseIdle( this, EventArgs.Empty );
		}

		private void ReleaseTimer()
		{
			m_idleTimer.Dispose();
		}

		/// <summary>
		/// Returns false when there is no root menu or the address is not a menu item. In both
		/// cases the idle timer is left running.
		/// </summary>
		private bool ProcessEvent(int virtualAddress, int selectedRowOffset, bool scrollingFast)
		{
			Log.MethodEntry( string.Format( "0x{0:X06}", virtualAddress ), selectedRowOffset, scrollingFast );
			bool processed = false;
			if ( RootMenu == null ) 
			{
				Log.MethodExit( processed );
				return processed;
			}

			IMenuItem menuItem = null;
			lock ( this.PhysicalMemoryManager )
			{
				menuItem = GetMenuItem( virtualAddress );
				if ( menuItem == null )
				{
					Log.MethodExit( processed );
					return processed;
				}

				// The idle countdown is stopped while the event is handled and restarted only when
				// it was processed. An unprocessed event therefore leaves the timer stopped.
				m_idleTimer.Stop();

				processed = Process( menuItem, selectedRowOffset, scrollingFast );
			}

			if ( processed ) 
			{
				m_idleTimer.Start( IdleTimeoutInMilliseconds );
			}

			Log.MethodExit( processed );
			return processed;
		}

		/// <summary>
		/// Central step for each position. It records the selection in the parent memory object,
		/// handles the one-time reset, then updates direction, acceleration and prefetching in that
		/// order.
		/// </summary>
		private bool Process(IMenuItem menuItem, int selectedRowOffset, bool scrollingFast)
		{
			Log.MethodEntry( menuItem, selectedRowOffset, scrollingFast );

			bool processed = false;
			// Items from a menu other than the current root are ignored.
			if ( ( (IMenuBase)menuItem ).Root != RootMenu ) 
			{
				Log.MethodExit( processed );
				return processed;
			}

			MemoryObjects.IMenuItemCollectionMemoryObject parentMemoryObject = ( menuItem.Parent.Tag as MenuComponentTag ).MemoryObject as MemoryObjects.IMenuItemCollectionMemoryObject;
			// The parent's memory object is updated before the reset checks, so even an
			// unprocessed first event records the selection.
			parentMemoryObject.SelectedChildItem = menuItem;
			parentMemoryObject.SelectedRowOffset = selectedRowOffset;

			if ( m_firstPositionReceived ) 
			{
				m_firstPositionReceived = false;

				// Hot reset.
				if ( m_hotReset ) 
				{
					// A hot reset counts as processed but returns before the selection, direction
					// and prefetch state are set.
					m_mediaRemoteResetControl.ProcessHotReset();
					processed = true;
					return processed;
				}

				// Cold reset.
				bool doNotProcess = m_mediaRemoteResetControl.ProcessColdReset();
				// When the cold reset handler returns true, the first event is not processed.
				if ( doNotProcess ) 
				{
					return processed;
				}
			}

			processed = true;

			// The previous selection is read from the recording before the new position is added,
			// so direction and prefetch compare the old and new items.
			IMenuItem previousSelectedMenuItem = m_positionTimeRecording.SelectedMenuItem;
			m_selectedMenuItem = menuItem;

			CheckUserInHomeMenu( menuItem );
			ControlScrollingDirection( previousSelectedMenuItem, menuItem );

			// A move without same-parent scrolling cancels any fast scroll state, both requested
			// and received.
			if ( ScrollingDirection.None == m_scrollingDirection ) 
			{
				FastScrollRequested = false;
				FastScrollReceived = false;
			}

			System.DateTime now = System.DateTime.Now;
			MenuPositionTimeData menuPositionTimeData = new MenuPositionTimeData( menuItem, now );

			m_positionTimeRecording.Add( menuPositionTimeData );
			float scrollingSpeed = m_positionTimeRecording.ScrollingSpeed;
			// While fast scrolling is requested, the scrolling time is taken as zero, so the time
			// threshold in ControlAcceleration cannot be met.
			System.TimeSpan scrollingTime = FastScrollRequested ? System.TimeSpan.Zero : m_positionTimeRecording.ScrollingTime;

			if ( m_menuAccelerationConfiguration.Enabled ) 
			{
				ControlAcceleration( menuItem, scrollingSpeed, scrollingTime, scrollingFast );
			}

			// Only one window is active at a time; the other one is dropped so it is rebuilt when
			// the mode changes back.
			if ( !FastScrollRequested ) 
			{
				m_fastPrefetchWindow = null;
				ControlSlowPrefetch( previousSelectedMenuItem, menuItem, scrollingSpeed );
			}
			else 
			{
				m_slowPrefetchWindow = null;
				ControlFastPrefetch( menuItem, scrollingSpeed );
			}

			Log.MethodExit( processed );

			return processed;
		}

		/// <summary>
		/// Keeps a window of sibling items around the selection loaded. It rebuilds the window on
		/// entering a new list and slides it when the selection crosses a threshold.
		/// </summary>
		private void ControlSlowPrefetch(IMenuItem previousSelectedMenuItem, IMenuItem menuItem, float scrollingSpeed)
		{
			Log.MethodEntry( previousSelectedMenuItem, menuItem, scrollingSpeed );
			int menuItemIndex = menuItem.Index;
			if ( previousSelectedMenuItem != null )
			{
				// The window is rebuilt when there is none yet, when the user moves into a child
				// or back to the parent, or when the parent changes.
				if ( m_slowPrefetchWindow == null
					|| menuItem.Parent == previousSelectedMenuItem
					|| previousSelectedMenuItem.Parent == menuItem
					|| menuItem.Parent != previousSelectedMenuItem.Parent )
				{
					m_slowPrefetchWindow = new SlowPrefetchWindow( menuItem );

					m_prefetchQueue.CancelAll();

					// Queues jobs that widen by 10 items on each side, so the nearest items load
					// first. For example, with Low 20, Medium 50 and High 75 the jobs cover 40 to
					// 60, 30 to 70 and 20 to 75. The loop ends when both bounds are reached.
					bool done = false;
					int ls = m_slowPrefetchWindow.MediumIndex;
					int hs = m_slowPrefetchWindow.MediumIndex;
					while ( !done )
					{
						ls = Math.Max( ls - 10, m_slowPrefetchWindow.LowIndex );
						hs = Math.Min( hs + 10, m_slowPrefetchWindow.HighIndex );
						IJob job = new SlowPrefetchJob( this, menuItem, ls, m_slowPrefetchWindow.MediumIndex, hs, ScrollingDirection.None );
						m_prefetchQueue.Add( job );
						if ( ls == m_slowPrefetchWindow.LowIndex && hs == m_slowPrefetchWindow.HighIndex )
						{
							done = true;
						}
					}
				}
				else if ( ( (IMenuBase)previousSelectedMenuItem ).Level == ( (IMenuBase)menuItem ).Level
					&& previousSelectedMenuItem.Parent == menuItem.Parent )
				{
					// Item in the same level.
					if ( menuItemIndex < m_slowPrefetchWindow.LowThreshold )
					{
						Log.Info( string.Format( "Low threshold passed, index={0}", menuItemIndex ) );

						// At the top of the list (LowIndex 0) there is nothing left to slide up
						// to.
						if ( m_slowPrefetchWindow.LowIndex > 0 )
						{
							m_slowPrefetchWindow.SlideUp();

							IJob job = new SlowPrefetchJob( this, menuItem, m_slowPrefetchWindow.LowIndex, m_slowPrefetchWindow.MediumIndex, m_slowPrefetchWindow.HighIndex, ScrollingDirection.Up );
							m_prefetchQueue.Add( job );
						}
					}
					else if ( menuItemIndex > m_slowPrefetchWindow.HighThreshold )
					{
						Log.Info( string.Format( "High threshold passed, index={0}", menuItemIndex ) );
						// Slides only while the window has not reached the last item of the
						// parent.
						if ( m_slowPrefetchWindow.HighIndex < menuItem.Parent.Items.Count - 1 )
						{
							// Slide window
							m_slowPrefetchWindow.SlideDown();

							// Start job
							IJob job = new SlowPrefetchJob( this, menuItem, m_slowPrefetchWindow.LowIndex, m_slowPrefetchWindow.MediumIndex, m_slowPrefetchWindow.HighIndex, ScrollingDirection.Down );
							m_prefetchQueue.Add( job );
						}
					}
				}
			}
			else 
			{
				// The first position only creates the window; nothing is queued until the next
				// event.
				m_slowPrefetchWindow = new SlowPrefetchWindow( menuItem );
			}

			Log.MethodExit();
		}

		/// <summary>
		/// Creates the fast window on the first fast position and slides it whenever the selection
		/// passes the window's threshold screen. Items outside the window's screens are ignored.
		/// </summary>
		private void ControlFastPrefetch(IMenuItem menuItem, float scrollingSpeed)
		{
			Log.MethodEntry( menuItem, scrollingSpeed );
			if ( m_fastPrefetchWindow == null )
			{
				// A negative speed is read as scrolling Up; zero or positive is read as Down.
				m_fastPrefetchWindow = new FastPrefetchWindow( menuItem, scrollingSpeed < 0 ? ScrollingDirection.Up : ScrollingDirection.Down );
				// Only the first job of a new window has goFast set, so only that job switches the
				// device to fast scrolling.
				if ( m_fastPrefetchWindow.Screens.Count > 0 )
				{
					IJob job = new FastPrefetchJob( this, m_fastPrefetchWindow.Clone(), true );
					m_prefetchQueue.Add( job );
				}
			}
			else 
			{
				if ( !m_fastPrefetchWindow.Screens.Contains( menuItem ) )
				{
					return;
				}

				var screen = m_fastPrefetchWindow.Screens[ menuItem ];
				int index = screen.Index;
				if ( index > m_fastPrefetchWindow.Threshold )
				{
					m_fastPrefetchWindow.Slide();
					IJob job = new FastPrefetchJob( this, m_fastPrefetchWindow.Clone(), false );
					m_prefetchQueue.Add( job );
					// Clean runs after the clone is queued, so it changes only the live window,
					// not the queued job's copy.
					m_fastPrefetchWindow.Clean();
				}
			}
			Log.MethodExit();
		}

		private void RemoveEmptyPages(Set pagesToExplore)
		{
			var emptyPages = new Set();
			foreach(Vmm.IMemoryPage page in pagesToExplore)
			{
				if ( page.IsEmpty )
				{
					emptyPages.Add( page );
				}
			}
			// Collects first and removes afterwards rather than removing while the set is being
			// enumerated.
			pagesToExplore.Remove( emptyPages );
		}

		/// <summary>
		/// Loads the pages for a slow window, and each half of the window is cached for reuse. When
		/// the parent changed, the direction is None, or nothing is cached, both halves are
		/// recomputed and loaded nearest item first. Otherwise one half is reused and only the
		/// other is recomputed.
		/// </summary>
		private void DoPrefetchSlow(IMenuItem menuItem, int lowIndex, int mediumIndex, int highIndex, ScrollingDirection scrollingDirection)
		{
			Log.MethodEntry( menuItem, lowIndex, mediumIndex, highIndex, scrollingDirection );
			// An index of -1 means the item is no longer in its parent, so there is nothing to
			// prefetch.
			if ( menuItem.Index == -1 )
			{
				return;
			}
			Vmm.SortOrder sortOrder = Vmm.SortOrder.Offset;
			ArrayList sortedPages = null;
			// C# locks are re-entrant, so taking this lock again inside a job that already holds
			// it does not block.
			lock ( this.PhysicalMemoryManager )
			{
				Set ancestorPages = m_pagePredictor.GetAncestorMenuMemoryPages( menuItem );
				m_usefulPages = ancestorPages;

				bool reset =
					m_lastPrefetchJobMenuItem == null
					|| m_lastPrefetchJobMenuItem.Parent != menuItem.Parent;

				if ( reset || scrollingDirection == ScrollingDirection.None
					|| ( m_lastSlowPrefetchJobLowWindowPages == null && m_lastSlowPrefetchJobHighWindowPages == null ) )
				{
					// Kill the previous prefetch task.
					CancelPrefetch();

					// Compute the pages marked as useful.
					m_lastSlowPrefetchJobLowWindowPages = m_pagePredictor.GetSiblingMenuItemMemoryPages( menuItem.Parent.Items[ mediumIndex ], mediumIndex - lowIndex, 0 );
					m_lastSlowPrefetchJobHighWindowPages = m_pagePredictor.GetSiblingMenuItemMemoryPages( menuItem.Parent.Items[ mediumIndex ], 0, highIndex - mediumIndex );
					sortedPages = m_pagePredictor.GetSiblingMenuItemMemoryPages( menuItem.Parent.Items[ mediumIndex ], mediumIndex - lowIndex, highIndex - mediumIndex, MenuItemSortOrder.NearestItemFirst );

					Set memoryPages = m_pagePredictor.GetDescendantsMenuItemMemoryPages( menuItem, 1 );
					m_usefulPages.Add( memoryPages );

					sortOrder = Vmm.SortOrder.Offset;
				}
				else 
				{
					// Remove the possibly empty memory pages.
					RemoveEmptyPages( m_lastSlowPrefetchJobLowWindowPages );
					RemoveEmptyPages( m_lastSlowPrefetchJobHighWindowPages );

					switch ( scrollingDirection ) 
					{
						case ScrollingDirection.Down:
							// Scrolling Down, the old high half becomes the new low half and only
							// the new high half is computed.
							m_lastSlowPrefetchJobLowWindowPages = m_lastSlowPrefetchJobHighWindowPages;
							m_lastSlowPrefetchJobHighWindowPages = m_pagePredictor.GetSiblingMenuItemMemoryPages( menuItem.Parent.Items[ mediumIndex ], 0, highIndex - mediumIndex );
							sortOrder = Vmm.SortOrder.Offset;
							break;
						case ScrollingDirection.Up:
							m_lastSlowPrefetchJobHighWindowPages = m_lastSlowPrefetchJobLowWindowPages;
							m_lastSlowPrefetchJobLowWindowPages = m_pagePredictor.GetSiblingMenuItemMemoryPages( menuItem.Parent.Items[ mediumIndex ], mediumIndex - lowIndex, 0 );
							sortOrder = Vmm.SortOrder.VirtualBaseAddress;
							break;
						case ScrollingDirection.None:
						{
							var memoryPages = m_pagePredictor.GetDescendantsMenuItemMemoryPages( menuItem, 1 );
							m_usefulPages.Add( memoryPages );
							sortOrder = Vmm.SortOrder.VirtualBaseAddress;
							break;
						}
					}
				}

				// This runs on both paths, so page 0 is kept in every set.
				m_usefulPages.Add( m_virtualMemoryManager.GetPage( 0 ) );

				if ( sortedPages != null )
				{
					// Add any page not in the sorted collection.
					foreach( Vmm.IMemoryPage page in m_usefulPages )
					{
						if ( !sortedPages.Contains( page ) )
						{
							sortedPages.Add( page );
						}
					}

					m_usefulPages = new Set();
					m_usefulPages.Add( sortedPages );

					// This overload takes no sort order, so the pages are loaded in the list's own
					// order.
					PhysicalMemoryManager.EnsurePagesAreInPhysicalMemory( sortedPages, true );
				}
				else 
				{
					m_usefulPages.Add( m_lastSlowPrefetchJobLowWindowPages );
					m_usefulPages.Add( m_lastSlowPrefetchJobHighWindowPages );

					PhysicalMemoryManager.EnsurePagesAreInPhysicalMemory( m_usefulPages, sortOrder, true );
				}
			}

			// Remembered outside the lock; the next job compares its parent to decide whether to
			// reset.
			m_lastPrefetchJobMenuItem = menuItem;
			try 
			{
				// Sends a one-byte ping after each slow prefetch. An unavailable device is
				// ignored, so the prefetch still counts as done.
				m_device.Ping( new byte[]{ 170 } );
			}
			catch( Calbelia.IO.DeviceNotAvailableException ) 
			{}

			Log.MethodExit();
		}

		/// <summary>
		/// Loads the ancestors of the first screen, page 0, and the screens at or beyond the
		/// window's previous threshold, sorted by scroll direction.
		/// </summary>
		private void DoPrefetchFast(FastPrefetchWindow fastPrefetchWindow)
		{
			Log.MethodEntry( fastPrefetchWindow );
			if ( fastPrefetchWindow.Screens.Count == 0 )
			{
				return;
			}

			// Create the list of all memory pages to consider for prefetching.
			Set slowUsefulPages = new Set();
			// Clearing both cached halves forces the next slow prefetch to recompute its windows
			// from scratch.
			m_lastSlowPrefetchJobLowWindowPages = null;
			m_lastSlowPrefetchJobHighWindowPages = null;
			lock ( this.PhysicalMemoryManager )
			{
				slowUsefulPages = m_pagePredictor.GetAncestorMenuMemoryPages( fastPrefetchWindow.Screens[ 0 ].MenuItem );
				m_usefulPages = slowUsefulPages;

				m_usefulPages.Add( m_virtualMemoryManager.GetPage( 0 ) );

				foreach( Screen screen in fastPrefetchWindow.Screens )
				{
					if ( screen.Index >= fastPrefetchWindow.PreviousThreshold )
					{
						m_usefulPages.Add( screen.MemoryPages );
					}
				}

				Vmm.SortOrder sortOrder = fastPrefetchWindow.ScrollingDirection == ScrollingDirection.Down ? Vmm.SortOrder.Offset : Vmm.SortOrder.VirtualBaseAddress;
				PhysicalMemoryManager.EnsurePagesAreInPhysicalMemory( m_usefulPages, sortOrder, true );
			}
			Log.MethodExit();
		}

		private void CancelPrefetch()
		{
			PhysicalMemoryManager.CancelTransfer();
		}

		/// <summary>
		/// Manages going fast as a small state machine. A fast scroll is requested when the
		/// scrolling time and speed pass the configured thresholds. It is confirmed when the device
		/// reports fast scrolling. It ends when the device stops reporting it, or when the start
		/// item is reached without confirmation.
		/// </summary>
		private void ControlAcceleration(IMenuItem menuItem, float scrollingSpeed, System.TimeSpan scrollingTime, bool scrollingFast)
		{
			Log.MethodEntry( menuItem, scrollingSpeed, scrollingTime, scrollingFast );

			if ( FastScrollRequested )
			{
				if ( !FastScrollReceived )
				{
					if ( scrollingFast )
					{
						// The device confirmed fast scrolling after the go-fast job started it.
						FastScrollReceived = true;
					}
					else if ( menuItem == m_goFastMenuItem )
					{
						FastScrollRequested = false;
					}
				}
				else 
				{
					if ( !scrollingFast )
					{
						FastScrollRequested = false;
						FastScrollReceived = false;
						// Clearing the recording restarts the speed and time measurement after a
						// fast scroll ends.
						m_positionTimeRecording.Clear();
					}
				}
			}
			else 
			{
				// While not fast, every position cancels the current transfer and tells the device
				// to scroll normally.
				CancelPrefetch();
				ScrollNormal();
			}

			if ( !FastScrollRequested) 
			{
				if ( ( scrollingTime >= m_menuAccelerationConfiguration.GoFastThresholdScrollingTime ) &&
					( System.Math.Abs( scrollingSpeed ) >= m_menuAccelerationConfiguration.GoFastThresholdScrollingSpeed ) )
				{
					// Requesting fast here only changes the flags; the device is switched by the
					// first FastPrefetchJob, after its pages are loaded.
					CancelPrefetch();
					FastScrollRequested = true;
					FastScrollReceived = false;
				}
			}

			// A fast request on index 4 of the list tagged DJList is cancelled, and the device is
			// returned to normal scrolling.
			if ( ( menuItem.Parent.Tag as MenuComponentTag ).Id == "DJList" && FastScrollRequested && menuItem.Index == 4 ) 
			{
				FastScrollRequested = false;
				FastScrollReceived = false;
				ScrollNormal();
			}
			Log.MethodExit();
		}

		private void ScrollFast(IMenuItem menuItem)
		{
			Log.MethodEntry( menuItem );
			// The device is told the virtual address of the item's own memory object.
			int virtualAddress = ( ( (IMenuBase)menuItem ).Tag as MenuComponentTag ).MemoryObject.VirtualAddress;
			m_device.BeginScrollFast( virtualAddress );
			Log.MethodExit();
		}

		private void ScrollNormal()
		{
			Log.MethodEntry();
			m_device.BeginScrollNormal();
			Log.MethodExit();
		}

		private void CheckUserInHomeMenu(IMenuItem menuItem)
		{
			// Only level 1 items trigger the source-change check.
			if ( ( (IMenuBase)menuItem ).Level == 1 )
			{
				m_mediaRemoteResetControl.ResetMenuIfSourceChanged();
			}
		}

		/// <summary>
		/// Compares the previous and current items. Down or Up is set only when both share a parent
		/// and their indexes differ; every other case sets None.
		/// </summary>
		private void ControlScrollingDirection(IMenuItem previousSelectedMenuItem, IMenuItem menuItem)
		{
			// First selected menu item.
			if ( previousSelectedMenuItem == null )
			{
				m_scrollingDirection = ScrollingDirection.None;
			}
			// Scrolling items at the same level.
			else if ( ( (IMenuBase)previousSelectedMenuItem ).Level == ( (IMenuBase)menuItem ).Level
				&& previousSelectedMenuItem.Parent == menuItem.Parent )
			{
				if( previousSelectedMenuItem.Index < menuItem.Index )
				{
					m_scrollingDirection = ScrollingDirection.Down;
				}
				else if( previousSelectedMenuItem.Index > menuItem.Index )
				{
					m_scrollingDirection = ScrollingDirection.Up;
				}
				else // No scrolling.
				{
					m_scrollingDirection = ScrollingDirection.None;
				}
			}
			else // Items at different levels, no scrolling.
			{
				m_scrollingDirection = ScrollingDirection.None;
			}
		}

		/// <summary>
		/// Resolves a 24-bit address to a menu item by page and block. Returns null for an unknown
		/// page or block, a non-menu block, or the root menu itself.
		/// </summary>
		IMenuItem GetMenuItem(int virtualAddress)
		{
			Log.MethodEntry( string.Format( "0x{0:X06}", virtualAddress ) );
			// The upper 16 bits select the page and the low 8 bits give the block offset. For
			// example, 0x012345 is page 0x0123 at offset 0x45.
			int virtualBaseAddress = virtualAddress >> 8;
			Vmm.IMemoryPage page = PhysicalMemoryManager.Pages.GetFromVirtualBaseAddress( virtualBaseAddress );
			if ( page == null ) 
			{
				Log.Info( "Page of virtual base address {0} does not exist in "
					+ "physical memory.", string.Format( "0x{0:X04}", virtualBaseAddress ) );
				// A page missing from physical memory is looked up in the virtual memory manager
				// instead.
				page = m_virtualMemoryManager.GetPage( virtualBaseAddress );
				if ( page == null ) 
				{
					Log.MethodExit( null );
					return null;
				}
			}

			Vmm.IMemoryBlock memoryBlock = page.MemoryBlocks.GetFromOffset( virtualAddress & 255 );
			if ( memoryBlock == null ) 
			{
				Log.Info( "Block of virtual address 0x{0:X06}"
					+ " does not exist.", virtualAddress );
				Log.MethodExit( null );
				return null;
			}

			if ( !(memoryBlock is MemoryObjects.IMenuMemoryObject ) ) 
			{
				Log.Info( "Block of virtual address 0x{0:X06}"
					+ " does not correspond to a menu memory object.", virtualAddress );
				Log.MethodExit( null );
				return null;
			}

			if ( ( memoryBlock as MemoryObjects.IMenuMemoryObject).MenuComponent is IRootMenu ) 
			{
				Log.MethodExit( null );
				return null;
			}

			IMenuItem menuItem = (memoryBlock as MemoryObjects.IMenuMemoryObject).MenuComponent as IMenuItem;
			Log.MethodExit( menuItem );
			return menuItem;
		}

		/// <summary>
		/// Raised from the timer's tick handler, so subscribers run on the thread that delivers
		/// timer ticks.
		/// </summary>
		void RaiseIdle(object sender, EventArgs e)
		{
			if ( Idle != null ) 
			{
				Idle( sender, e );
			}
		}
	}
}
