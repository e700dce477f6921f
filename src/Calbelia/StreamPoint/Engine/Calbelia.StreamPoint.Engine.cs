/*
 * Keeps a system-tray icon whose picture and tooltip follow four pieces of state: streaming,
 * aggregating, the count of connected remotes and a low battery. The constructor subscribes to
 * music-state events and session events. Through the device manager it also subscribes to each new
 * INavigator device. Each state handler updates its flag under the lock on this object and calls
 * SetIconAndToolTip. Left clicks are told apart from double clicks by two WinForms timers: a
 * single click opens the context menu once the double-click window has passed, while a double
 * click opens the settings dialog instead.
 */
namespace Calbelia.StreamPoint.Engine
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using Base;
    using Base.Actions;
    using Core;
    using Core.UI;
    using Diagnostics.Log;
    using IO;
    using Calbelia.Runtime.Remoting;
    using StreamPoint.Source.Engine;
    using StreamPoint.Source.Music.Engine;
    using Timer = System.Windows.Forms.Timer;

    internal class TrayIcon : Disposable
    {
        /// <summary>
        /// Owns the NotifyIcon created with it, so disposing the container in Dispose also disposes
        /// the tray icon.
        /// </summary>
        private System.ComponentModel.Container m_components;
        private System.Windows.Forms.NotifyIcon m_systemTrayIcon;
        private System.Windows.Forms.ContextMenu m_contextMenu;
        /// <summary>
        /// Pointer positions in screen coordinates at the last press and release, compared in
        /// ShowMenu to reject drags.
        /// </summary>
        private Point mouseDownPosition;
        private Point mouseUpPosition;
        /// <summary>
        /// Started by a left release and stopped by a double click; if it ticks, ShowMenu opens the
        /// menu.
        /// </summary>
        private System.Windows.Forms.Timer singleClickTimer = null;
        /// <summary>
        /// Started by a double click; when it ticks, CancelSingleClickMenu clears isDoubleClicked
        /// so later single clicks open the menu again.
        /// </summary>
        private System.Windows.Forms.Timer cancelSingleClickTimer = null;
        /// <summary>
        /// While set, a left release does not start the single-click timer.
        /// </summary>
        private bool isDoubleClicked = false;
        /// <summary>
        /// Holds whether the latest MouseUp was the left button; OnMouseDoubleClick ignores the
        /// double click otherwise.
        /// </summary>
        private bool isLeftButton = false;
        private AboutStreamPointForm m_aboutStreamPointForm;
        /// <summary>
        /// Read only when the menu is rebuilt; while false, BuildTrayMenu leaves out the engine,
        /// music, settings and PC-control items.
        /// </summary>
        private bool m_isSessionActive;
        /// <summary>
        /// Raised by each connect event and lowered by each disconnect event from navigator
        /// devices; any value above zero selects the connected icons.
        /// </summary>
        private int m_connectedMediaRemotes;
        private bool m_streaming;
        private bool m_aggregating;
        private bool m_batteryLow;

        /// <summary>
        /// The same object that OnAbout locks, so the about form and the state flags share one
        /// lock.
        /// </summary>
        private object SyncState
        {
            get { return this; }
        }

        public TrayIcon()
        {
            m_components = new System.ComponentModel.Container();
            m_systemTrayIcon = new System.Windows.Forms.NotifyIcon(m_components);
            m_contextMenu = new System.Windows.Forms.ContextMenu();
            m_systemTrayIcon.ContextMenu = m_contextMenu;

            singleClickTimer = new Timer();
            // With a double-click time of 500 ms this is 600 ms, so a second click inside the
            // window raises DoubleClick, which stops this timer before the menu opens.
            singleClickTimer.Interval = (int)System.Windows.Forms.SystemInformation.DoubleClickTime + 100;
            singleClickTimer.Tick += new EventHandler(ShowMenu);
            singleClickTimer.Enabled = false; // Just set the interval for it

            cancelSingleClickTimer = new Timer();
            // Runs for one double-click time after a double click; until it ticks, isDoubleClicked
            // stays set.
            cancelSingleClickTimer.Interval = (int)System.Windows.Forms.SystemInformation.DoubleClickTime;
            cancelSingleClickTimer.Tick += new EventHandler(CancelSingleClickMenu);
            cancelSingleClickTimer.Enabled = false; // Just set the interval for it

            m_systemTrayIcon.MouseDown += new System.Windows.Forms.MouseEventHandler(OnMouseDown);
            m_systemTrayIcon.MouseUp += new System.Windows.Forms.MouseEventHandler(OnMouseUp);
            m_systemTrayIcon.DoubleClick += new System.EventHandler(OnMouseDoubleClick);

            m_systemTrayIcon.Visible = true;

            // Assume we're active at startup.
            m_isSessionActive = true;

            // Watch for session changes so we can know if the desktop is active or locked.
            Calbelia.Win32.SystemEvents.SessionEvent += new Calbelia.Win32.SystemEvents.SessionEventHandler(OnSessionEvent);

            // Hooking up also reads each state's current value, so the icon chosen next already
            // reflects it.
            HookupMusicAndEngineStateEvents();
            SetIconAndToolTip();
            // Subscribe for new devices
            EventReceiver.Get(StreamPointEngine.Instance.DeviceManager).Subscribe(new EventHandler(OnDeviceManagerSubscribe));

        }

        /// <summary>
        /// Named like its namespace, so type names below use global:: to reach the namespace rather
        /// than this property.
        /// </summary>
        private StreamPoint.Engine.Component StreamPoint { get { return global::Calbelia.StreamPoint.Engine.Component.Instance; } }

        /// <summary>
        /// Null when the Music source is not an IMusic, because of the as cast.
        /// </summary>
        private StreamPoint.Source.Music.Engine.IMusic MusicEngine { get { return StreamPoint.Sources["Music"] as StreamPoint.Source.Music.Engine.IMusic; } }

        private IEngine SourceEngine { get { return StreamPoint.Sources["Engine"] as IEngine; } }

        protected override void Dispose(bool disposing)
        {
            Log.MethodEntry();
            if (disposing)
            {
                // Clean up any components being used
                if (m_components != null)
                {
                    // Disposing the container removes the tray icon, because the NotifyIcon was
                    // created inside it.
                    m_components.Dispose();
                    m_components = null;
                }
                // A new delegate for the same target and method removes the earlier subscription;
                // without it the static event would keep this object reachable and keep calling
                // it.
                Calbelia.Win32.SystemEvents.SessionEvent -= new Calbelia.Win32.SystemEvents.SessionEventHandler(OnSessionEvent);
                if (singleClickTimer != null)
                {
                    singleClickTimer.Dispose();
                    singleClickTimer = null;
                }

                EventReceiver.Close(this);
            }
        }

        public void Hide()
        {
            m_systemTrayIcon.Visible = false;
        }

        /// <summary>
        /// Picks an icon and tooltip from three flags. Streaming wins over connection state;
        /// aggregating only changes the icon while streaming but also sets the sync tooltip when
        /// not streaming. The state events come on other threads, while the icon is a window of
        /// the user-interface thread, which paints the bitmap that a new icon replaces: the
        /// change is handed to that thread through the hidden main form.
        /// </summary>
        private void SetIconAndToolTip()
        {
            System.Windows.Forms.Form mainForm = Calbelia.Windows.Forms.ControlServices.MainForm.Instance;
            // When the main form is already disposed, the update runs on the calling thread
            // instead.
            if (!mainForm.IsDisposed && mainForm.InvokeRequired)
            {
                // BeginInvoke queues the call and returns, so a caller's lock is released before
                // the UI thread reruns this method and reads the flags as they stand at that
                // moment.
                mainForm.BeginInvoke(new Calbelia.Delegates.Void(SetIconAndToolTip));
                return;
            }
            // Example: streaming with no remotes and no aggregation gives the streaming normal
            // icon; every branch below tests !m_streaming, so none of them changes it.
            if (m_streaming)
            {
                if (m_aggregating)
                {
                    m_systemTrayIcon.Icon = global::Calbelia.StreamPoint.Engine.Resources.StreamingAggregatingIcon;
                    m_systemTrayIcon.Text = global::Calbelia.StreamPoint.Engine.Resources.MusicStreamingTooltip;
                }
                else
                {
                    m_systemTrayIcon.Icon = global::Calbelia.StreamPoint.Engine.Resources.StreamingNormalIcon;
                    m_systemTrayIcon.Text = global::Calbelia.StreamPoint.Engine.Resources.MusicStreamingTooltip;
                }
            }

            // When not streaming, the remote count chooses the connected or not-connected icon
            // set, and aggregation picks between the aggregation tooltip and the default one.
            if (m_connectedMediaRemotes > 0)
            {
                if (!m_streaming)
                {
                    if (m_aggregating)
                    {
                        m_systemTrayIcon.Icon = global::Calbelia.StreamPoint.Engine.Resources.ConnectedAggregatingIcon;
                        m_systemTrayIcon.Text = global::Calbelia.StreamPoint.Engine.Resources.MusicAggregationTooltip;
                    }
                    else
                    {
                        m_systemTrayIcon.Icon = global::Calbelia.StreamPoint.Engine.Resources.ConnectedNormalIcon;
                        m_systemTrayIcon.Text = global::Calbelia.StreamPoint.Engine.Resources.DefaultToolTip;
                    }
                }
            }
            else
            {
                if (!m_streaming)
                {
                    if (m_aggregating)
                    {
                        m_systemTrayIcon.Icon = global::Calbelia.StreamPoint.Engine.Resources.NotConnectedAggregatingIcon;
                        m_systemTrayIcon.Text = global::Calbelia.StreamPoint.Engine.Resources.MusicAggregationTooltip;
                    }
                    else
                    {
                        m_systemTrayIcon.Icon = global::Calbelia.StreamPoint.Engine.Resources.NotConnectedNormalIcon;
                        m_systemTrayIcon.Text = global::Calbelia.StreamPoint.Engine.Resources.DefaultToolTip;
                    }
                }
            }

            // A connected remote whose battery is empty shows the battery icon of the state.
            if (m_connectedMediaRemotes > 0 && m_batteryLow)
            {
                // Example: two remotes, battery low and not streaming give the connected battery
                // icon and the battery tooltip, replacing whatever was chosen above.
                m_systemTrayIcon.Icon = m_streaming ? global::Calbelia.StreamPoint.Engine.Resources.StreamingBatteryIcon : global::Calbelia.StreamPoint.Engine.Resources.ConnectedBatteryIcon;
                m_systemTrayIcon.Text = global::Calbelia.StreamPoint.Engine.Resources.MediaRemoteBatteryStatusTooltip;
            }
        }

        private void HookupMusicAndEngineStateEvents()
        {
            // With no state list nothing is hooked, and the streaming and aggregating flags stay
            // false.
            if (MusicEngine.States == null)
            {
                return;
            }

            foreach (BaseState state in MusicEngine.States)
            {
                if (state is SynchronizingState)
                {
                    state.StateChanged += new StateChangeHandler(OnSynchronizingStateChanged);
                    // Called once directly so the flag takes the current value without waiting for
                    // a change event.
                    OnSynchronizingStateChanged(state);
                }
                // Checked separately, so a state of both types would get both handlers.
                if (state is StreamingState)
                {
                    state.StateChanged += new StateChangeHandler(OnStreamingStateChanged);
                    OnStreamingStateChanged(state);
                }
            }
        }

        /// <summary>
        /// State events can arrive on other threads, so the flag update runs under the shared lock;
        /// the icon refresh runs on the user-interface thread.
        /// </summary>
        private void OnStreamingStateChanged(BaseState state)
        {
            lock (SyncState)
            {
                m_streaming = (state as StreamingState).Streaming;
                SetIconAndToolTip();
            }
        }

        private void OnSynchronizingStateChanged(BaseState state)
        {
            lock (SyncState)
            {
                m_aggregating = (state as SynchronizingState).Synchronizing;
                SetIconAndToolTip();
            }
        }

        private void BuildTrayMenu()
        {
            // While the session is suspended, only help, update, the optional tool menus, about
            // and exit are offered.
            if (m_isSessionActive)
            {
                // Engine actions come first, then music actions unless PC control mode is on, and
                // each block ends with a separator.
                new MenuItemRenderer(SourceEngine.Actions, m_contextMenu).Render();
                m_contextMenu.MenuItems.Add("-");
                if (!StreamPoint.PCControlModeOn)
                {
                new MenuItemRenderer(MusicEngine.Actions, m_contextMenu).Render();
                m_contextMenu.MenuItems.Add("-");
                }
                System.Windows.Forms.MenuItem changeSettingMenu = new System.Windows.Forms.MenuItem(global::Calbelia.StreamPoint.Engine.Resources.ChangeSettingsMenuText, new EventHandler(OnChangeSettings));
                // Marked as the default item, which WinForms shows in bold; a double click on the
                // icon opens the same settings dialog.
                changeSettingMenu.DefaultItem = true;
               
                m_contextMenu.MenuItems.Add(changeSettingMenu);
                // Only one of enter or exit PC control mode is offered, matching the current mode.
                if (!StreamPoint.PCControlModeOn)
                {
                    m_contextMenu.MenuItems.Add(global::Calbelia.StreamPoint.Engine.Resources.EnterPCControlModeMenuText, new EventHandler(OnEnterPCControlMode));
                }
                else
                {
                    m_contextMenu.MenuItems.Add(global::Calbelia.StreamPoint.Engine.Resources.ExitPCControlModeMenuText, new EventHandler(OnExitPCControlMode));
                }
                m_contextMenu.MenuItems.Add("-");
            }
            m_contextMenu.MenuItems.Add(global::Calbelia.StreamPoint.Engine.Resources.HelpCenterMenuText, new EventHandler(OnHelp));
            System.Windows.Forms.MenuItem checkForUpdateMenu = m_contextMenu.MenuItems.Add(global::Calbelia.StreamPoint.Engine.Resources.CheckForUpdateMenuText, new EventHandler(OnCheckForUpdate));
            // The item stays visible but is disabled for non-administrators.
            checkForUpdateMenu.Enabled = StreamPoint.UpdateCoordinator.IsAdminstrator();

            // Optional Menu from the Monitor Assembly
            if (StreamPoint.MonitorAssemblyDetector.AssemblyDetected && StreamPoint.MonitorAssemblyDetector.Actions != null)
            {
                new MenuItemRenderer(StreamPoint.MonitorAssemblyDetector.Actions, m_contextMenu).Render();
            }
            // Optional Menu from the Componenet Test Assembly
            if (StreamPoint.ComponentTestAssemblyDetector.AssemblyDetected && StreamPoint.ComponentTestAssemblyDetector.Actions != null)
            {
                new MenuItemRenderer(StreamPoint.ComponentTestAssemblyDetector.Actions, m_contextMenu).Render();
            }

            // About and Exit are added whatever the session state.
            m_contextMenu.MenuItems.Add(global::Calbelia.StreamPoint.Engine.Resources.AboutStreamPointMenuText, new EventHandler(OnAbout));
            m_contextMenu.MenuItems.Add(global::Calbelia.StreamPoint.Engine.Resources.ExitMenuText, new EventHandler(OnExitApplication));
        }

        private void OnDeviceManagerSubscribe(object sender, EventArgs args)
        {
            // First link of a chain: event 0 of the device manager reaches OnNewDevice, only
            // INavigator devices are followed, and OnDeviceSubscribe attaches their connect,
            // disconnect and packet handlers.
            IDeviceManager deviceManager = sender as IDeviceManager;
            EventReceiver receiver = EventReceiver.Get(deviceManager);
            receiver.SubscribeEvent(0, new EventHandler(OnNewDevice));
        }

        private void OnNewDevice(object sender, EventArgs args)
        {
            IDevice device = (args as NewDeviceArgs).Device;
            if (device is INavigator)
            {
                EventReceiver.Get(device).Subscribe(new EventHandler(OnDeviceSubscribe));
            }
        }

        private void OnDeviceSubscribe(object sender, EventArgs args)
        {
            IDevice device = sender as IDevice;
            EventReceiver receiver = EventReceiver.Get(device);
            // Ids 0 and 1 feed the remote counter; the third subscription delivers raw packets to
            // OnDeviceEventReceived.
            receiver.SubscribeEvent(0, new EventHandler(OnDeviceConnected), true);
            receiver.SubscribeEvent(1, new EventHandler(OnDeviceDisconnected), true);
            receiver.SubscribeEvent((int)AtlantaMediaRemoteEvent.EventReceived, new EventHandler(OnDeviceEventReceived), true);
        }

        /// <summary>
        /// The remote's status event 0xA0 0x03 tells that its battery level changed.
        /// </summary>
        private void OnDeviceEventReceived(object sender, EventArgs args)
        {
            byte[] packet = (args as IO.Atlanta.EventReceivedArgs).Packet;
            // Needs at least two bytes; shorter packets and other codes are ignored.
            if (packet.Length > 1 && packet[0] == 0xA0 && packet[1] == 0x03)
            {
                // Read before taking the lock, so the device query does not hold up the other
                // state handlers; a level of exactly 0 counts as low, and any other level clears
                // the flag.
                bool batteryLow = (sender as IAtlantaMediaRemote).GetDeviceCapabilities().BatteryLevel == 0;
                lock (SyncState)
                {
                    m_batteryLow = batteryLow;
                    SetIconAndToolTip();
                }
            }
        }

        private void OnDeviceConnected(object sender, EventArgs args)
        {
            lock (SyncState)
            {
                // Example: two remotes connect and one disconnects, which leaves the count at 1,
                // so the connected icon stays.
                m_connectedMediaRemotes++;
                Log.MethodEntry(m_connectedMediaRemotes);
                SetIconAndToolTip();
            }
        }

        private void OnDeviceDisconnected(object sender, EventArgs args)
        {
            lock (SyncState)
            {
                m_connectedMediaRemotes--;
                Log.MethodEntry(m_connectedMediaRemotes);
                SetIconAndToolTip();
            }
        }

        private void OnAbout(object sender, EventArgs e)
        {
            lock (this)
            {
                // One about form at a time: it is created on first use and reused while it is
                // open.
                if (m_aboutStreamPointForm == null)
                {
                    m_aboutStreamPointForm = new AboutStreamPointForm();
                    m_aboutStreamPointForm.Closed += new EventHandler(OnAboutStreamPointFormClosed);
                }

                // A click while the form is already visible does nothing more.
                if (!m_aboutStreamPointForm.Visible)
                {
                    m_aboutStreamPointForm.Show();
                }
            }
        }

        private void OnAboutStreamPointFormClosed(object sender, EventArgs e)
        {
            // Disposed and cleared on close, so the next About click builds a new form.
            m_aboutStreamPointForm.Dispose();
            m_aboutStreamPointForm = null;
        }

        private void OnCheckForUpdate(object sender, EventArgs e)
        {
            StreamPoint.UpdateCoordinator.CheckForUpdateOnMenuClick();
        }

        private void OnHelp(object sender, EventArgs e)
        {
            // Any failure, such as a missing help file, ends in the error box instead of
            // propagating out of the menu handler.
            try
            {
                System.Windows.Forms.Help.ShowHelp(new System.Windows.Forms.Form(),
                Calbelia.StreamPoint.Core.UI.ViewBase.GetHelpFileAbsolutePath(),
                System.Windows.Forms.HelpNavigator.TableOfContents);
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show(Calbelia.StreamPoint.Core.UI.Resources.HelpFileAccessError, Calbelia.StreamPoint.Core.UI.Resources.MessageBoxCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        private void OnChangeSettings(object sender, EventArgs e)
        {
           StreamPoint.ShowSettingsDialog();
        }
        private void OnEnterPCControlMode(object sender, EventArgs e)
        {
            StreamPoint.EnterPCControlMode();
        }

        private void OnExitPCControlMode(object sender, EventArgs e)
        {
            StreamPoint.ExitPCControlMode("Ok");
        }

        private void OnExitApplication(object sender, EventArgs e)
        {
            // Asks for confirmation only while streaming; answering No keeps the application
            // running.
            if (m_streaming)
            {
                System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(global::Calbelia.StreamPoint.Engine.Resources.ExitConfirmationMessage, Calbelia.StreamPoint.Core.UI.Resources.MessageBoxCaption, System.Windows.Forms.MessageBoxButtons.YesNo);

                if (result == System.Windows.Forms.DialogResult.No)
                    return;
            }
            System.Windows.Forms.Application.Exit();
        }

        private void OnMouseDoubleClick(object sender, EventArgs e)
        {
            // isLeftButton comes from the latest MouseUp, so double clicks made with other buttons
            // are ignored.
            if (isLeftButton == false)
                {
                    return;
                }

                isDoubleClicked = true;
                // Stopping the single-click timer keeps the menu from opening as well as the
                // dialog; the cancel timer later resets isDoubleClicked.
                singleClickTimer.Stop();
                cancelSingleClickTimer.Start();
                StreamPoint.ShowSettingsDialog();
        }

        private void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Control.MousePosition is in screen coordinates, the same coordinates ShowMenu reads
            // again when it runs.
            mouseDownPosition = System.Windows.Forms.Control.MousePosition;
            // Cleared and rebuilt on every press, so the items match the current session and
            // PC-control state.
            m_contextMenu.MenuItems.Clear();
            BuildTrayMenu();
        }

        private void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            mouseUpPosition = System.Windows.Forms.Control.MousePosition;
            isLeftButton = false;
            // Only a left release starts the single-click timer, and not while a recent double
            // click has isDoubleClicked set.
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
                    {
                        isLeftButton = true;
                        if (isDoubleClicked == false)
                        {
                            singleClickTimer.Start();
                        }
                    }
        }

        private void CancelSingleClickMenu(object sender, EventArgs e)
        {
            singleClickTimer.Stop();
            cancelSingleClickTimer.Stop();
            isDoubleClicked = false;
        }

        private void ShowMenu(object sender, EventArgs e)
        {
            // Stops both timers and clears the double-click flag before any early return, so the
            // next click starts fresh.
            CancelSingleClickMenu(sender, e);
            // Example: with a DoubleClickSize width of 4, a press at X 100 and a release at X 106
            // differ by 6, so the click counts as a drag and no menu opens.
            if (Math.Abs(mouseUpPosition.X - mouseDownPosition.X) > System.Windows.Forms.SystemInformation.DoubleClickSize.Width ||
                Math.Abs(mouseUpPosition.Y - mouseDownPosition.Y) > System.Windows.Forms.SystemInformation.DoubleClickSize.Height)
            {
                return;
            }

            // Make sure the mouse hasn't move substantially since the click
            if (Math.Abs(mouseUpPosition.X - System.Windows.Forms.Control.MousePosition.X) > System.Windows.Forms.SystemInformation.DoubleClickSize.Width ||
                Math.Abs(mouseUpPosition.Y - System.Windows.Forms.Control.MousePosition.Y) > System.Windows.Forms.SystemInformation.DoubleClickSize.Height)
            {
                return;
            }

            // NotifyIcon has no public call that opens its context menu, so its non-public
            // instance method ShowContextMenu is looked up and invoked by reflection.
            Type notifyIconType = typeof(System.Windows.Forms.NotifyIcon);
            System.Reflection.MethodInfo mi = notifyIconType.GetMethod("ShowContextMenu",
                                    System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            mi.Invoke(m_systemTrayIcon, null);
        }

        [NonSerialized]
        private static Log Log = new Log();

        private void OnSessionEvent(object sender, Calbelia.Win32.SystemEvents.SessionEventArgs e)
        {
            Log.LogMethodEntry(e.SessionId);

            // Other session event types leave the flag as it is; the next mouse press reads it
            // when the menu is rebuilt.
            if (e.EventType == Calbelia.Win32.SystemEvents.SessionEventType.SessionActive)
            {
                m_isSessionActive = true;
            }
            else if (e.EventType == Calbelia.Win32.SystemEvents.SessionEventType.SessionSuspended)
            {
                m_isSessionActive = false;
            }

            Log.MethodExit();
        }
    }
}
