/*
 * Shows whether a navigator dongle is connected on a setup wizard page. On load the view waits for
 * the engine's device manager through EventReceiver and subscribes to its NewDevice event. For
 * each new INavigatorDongle it then subscribes to the Connected and Disconnected events. Those
 * handlers set m_connected and redraw the status, and entering the page redraws it from the stored
 * flag. Dispose closes the view's subscriptions.
 */
using System;
using System.Windows.Forms;

using Calbelia.Diagnostics.Log;
using Calbelia.Runtime.Remoting;
using Calbelia.StreamPoint.IO;

namespace Calbelia.StreamPoint.Device.MediaRemote.UI
{
	internal class DongleSetupView : HardwareSetupView
	{
		private Label m_message2Label;

		/// <summary>
		/// Last known dongle state; it starts false and only the Connected and Disconnected
		/// handlers change it.
		/// </summary>
		private bool m_connected;

		#region Construction/Destruction

		public DongleSetupView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Next is enabled from the start, so the user can move on whether or not a dongle is
			// detected.
			m_commandPanel.CanGoNext = true;

			// initialize stuff
			m_connected = false;
		}

		protected override void Dispose( bool disposing )
		{
			// Subscriptions are closed only on explicit disposal, before the base class releases
			// the controls.
			if ( disposing )
			{
				// unsubscribe self from all events
				EventReceiver.Close(this);
			}

			base.Dispose( disposing );
		}

		#endregion

		#region Designer Generated Code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DongleSetupView));
			this.m_message2Label = new System.Windows.Forms.Label();
			this.m_statusGroupBox.SuspendLayout();
			this.m_commandPanelGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_message3Label
			// 
			this.m_message3Label.Location = ((System.Drawing.Point)(resources.GetObject("m_message3Label.Location")));
			this.m_message3Label.Name = "m_message3Label";
			this.helpProvider.SetShowHelp(this.m_message3Label, ((bool)(resources.GetObject("m_message3Label.ShowHelp"))));
			this.m_message3Label.Size = ((System.Drawing.Size)(resources.GetObject("m_message3Label.Size")));
			this.m_message3Label.Text = resources.GetString("m_message3Label.Text");
			// 
			// m_statusPictureBox
			// 
			this.m_statusPictureBox.Name = "m_statusPictureBox";
			this.helpProvider.SetShowHelp(this.m_statusPictureBox, ((bool)(resources.GetObject("m_statusPictureBox.ShowHelp"))));
			// 
			// m_statusMessageLabel
			// 
			this.m_statusMessageLabel.Name = "m_statusMessageLabel";
			this.helpProvider.SetShowHelp(this.m_statusMessageLabel, ((bool)(resources.GetObject("m_statusMessageLabel.ShowHelp"))));
			// 
			// m_statusGroupBox
			// 
			this.m_statusGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("m_statusGroupBox.Location")));
			this.m_statusGroupBox.Name = "m_statusGroupBox";
			this.helpProvider.SetShowHelp(this.m_statusGroupBox, ((bool)(resources.GetObject("m_statusGroupBox.ShowHelp"))));
			this.m_statusGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("m_statusGroupBox.Size")));
			// 
			// m_messageLabel
			// 
			this.m_messageLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_messageLabel.Font")));
			this.m_messageLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_messageLabel.Location")));
			this.m_messageLabel.Name = "m_messageLabel";
			this.helpProvider.SetShowHelp(this.m_messageLabel, ((bool)(resources.GetObject("m_messageLabel.ShowHelp"))));
			this.m_messageLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_messageLabel.Size")));
			this.m_messageLabel.Text = resources.GetString("m_messageLabel.Text");
			// 
			// m_wizardPictureBox
			// 
			this.m_wizardPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("m_wizardPictureBox.Image")));
			this.m_wizardPictureBox.Name = "m_wizardPictureBox";
			this.helpProvider.SetShowHelp(this.m_wizardPictureBox, ((bool)(resources.GetObject("m_wizardPictureBox.ShowHelp"))));
			// 
			// m_titleLabel
			// 
			this.m_titleLabel.Name = "m_titleLabel";
			this.helpProvider.SetShowHelp(this.m_titleLabel, ((bool)(resources.GetObject("m_titleLabel.ShowHelp"))));
			this.m_titleLabel.Text = resources.GetString("m_titleLabel.Text");
			// 
			// m_commandPanelGroupBox
			// 
			this.m_commandPanelGroupBox.Name = "m_commandPanelGroupBox";
			this.helpProvider.SetShowHelp(this.m_commandPanelGroupBox, ((bool)(resources.GetObject("m_commandPanelGroupBox.ShowHelp"))));
			// 
			// m_commandPanel
			// 
			this.m_commandPanel.Name = "m_commandPanel";
			this.helpProvider.SetShowHelp(this.m_commandPanel, ((bool)(resources.GetObject("m_commandPanel.ShowHelp"))));
			// 
			// m_message2Label
			// 
			this.m_message2Label.AccessibleDescription = resources.GetString("m_message2Label.AccessibleDescription");
			this.m_message2Label.AccessibleName = resources.GetString("m_message2Label.AccessibleName");
			this.m_message2Label.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_message2Label.Anchor")));
			this.m_message2Label.AutoSize = ((bool)(resources.GetObject("m_message2Label.AutoSize")));
			this.m_message2Label.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_message2Label.Dock")));
			this.m_message2Label.Enabled = ((bool)(resources.GetObject("m_message2Label.Enabled")));
			this.m_message2Label.Font = ((System.Drawing.Font)(resources.GetObject("m_message2Label.Font")));
			this.helpProvider.SetHelpKeyword(this.m_message2Label, resources.GetString("m_message2Label.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_message2Label, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_message2Label.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_message2Label, resources.GetString("m_message2Label.HelpString"));
			this.m_message2Label.Image = ((System.Drawing.Image)(resources.GetObject("m_message2Label.Image")));
			this.m_message2Label.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_message2Label.ImageAlign")));
			this.m_message2Label.ImageIndex = ((int)(resources.GetObject("m_message2Label.ImageIndex")));
			this.m_message2Label.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_message2Label.ImeMode")));
			this.m_message2Label.Location = ((System.Drawing.Point)(resources.GetObject("m_message2Label.Location")));
			this.m_message2Label.Name = "m_message2Label";
			this.m_message2Label.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_message2Label.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_message2Label, ((bool)(resources.GetObject("m_message2Label.ShowHelp"))));
			this.m_message2Label.Size = ((System.Drawing.Size)(resources.GetObject("m_message2Label.Size")));
			this.m_message2Label.TabIndex = ((int)(resources.GetObject("m_message2Label.TabIndex")));
			this.m_message2Label.Text = resources.GetString("m_message2Label.Text");
			this.m_message2Label.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_message2Label.TextAlign")));
			this.m_message2Label.Visible = ((bool)(resources.GetObject("m_message2Label.Visible")));
			// 
			// DongleSetupView
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.m_message2Label);
			this.DockPadding.All = 4;
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.helpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.helpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "DongleSetupView";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Load += new System.EventHandler(this.OnLoad);
			this.Controls.SetChildIndex(this.m_message2Label, 0);
			this.Controls.SetChildIndex(this.m_commandPanelGroupBox, 0);
			this.Controls.SetChildIndex(this.m_statusGroupBox, 0);
			this.Controls.SetChildIndex(this.m_wizardPictureBox, 0);
			this.Controls.SetChildIndex(this.m_titleLabel, 0);
			this.Controls.SetChildIndex(this.m_message3Label, 0);
			this.Controls.SetChildIndex(this.m_messageLabel, 0);
			this.m_statusGroupBox.ResumeLayout(false);
			this.m_commandPanelGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region UI Setup

		public override void OnEnter()
		{
			// The base runs first, then the status is redrawn to show any connection change
			// received while the page was hidden.
			base.OnEnter();

			// update the UI
			UpdateUi();
		}

		public override void OnLeave()
		{
			base.OnLeave();
		}

		#endregion

		#region Event Handling
		
		//
		// UI Event handling
		//
		private void UpdateUi()
		{
			Log.LogMethodEntry(m_connected.ToString());
			// For example, after a Disconnected event m_connected is false, so the page shows
			// DongleNotDetected with the NotConnected status.
			if ( m_connected )
			{
				UpdateStatus(Resources.DongleDetected, HardwareStatus.Connected);
			}
			else
			{
				UpdateStatus(Resources.DongleNotDetected, HardwareStatus.NotConnected);
			}
		}

		#endregion

		#region Event Handlers

		//
		// UI Event handlers
		//
		private void OnLoad(object sender, System.EventArgs e)
		{
			//
			// Wait for the creation of DeviceManager and subscribe to its events
			//
			EventReceiver.Get(((IDeviceEngine)StreamPointEngine.Instance).DeviceManager).Subscribe(new EventHandler(OnDeviceManagerSubscribe));

		}
		
		/// <summary>
		/// Runs once the device manager is available; from then on each NewDevice event reaches
		/// OnNewDevice.
		/// </summary>
		private void OnDeviceManagerSubscribe(object sender, EventArgs args)
		{
			//
			// Nifty casting thing: sender can be anything, but if it's a DeviceManager,
			// we'll get a deviceManager reference for it.
			//
			IDeviceManager deviceManager = sender as IDeviceManager;

			//
			// Nifty subscribe thing: this view will be called back when deviceManager
			// sends that event.
			//
			EventReceiver deviceManagerEventReceiver = EventReceiver.Get(deviceManager);
			deviceManagerEventReceiver.SubscribeEvent((int)DeviceManagerEvent.NewDevice, new EventHandler(OnNewDevice));
		}

		private void OnNewDevice(object sender, EventArgs args)
		{
			// Only dongles get a per-device subscription; other new devices are ignored.
			IDevice device = (args as NewDeviceArgs).Device;

			//
			// only interested in MediaRemote devices!
			//
			if ( device is INavigatorDongle )
			{
				EventReceiver.Get(device).Subscribe(new EventHandler(OnDeviceSubscribe));
			}
		}

		private void OnDeviceSubscribe(object sender, EventArgs args)
		{
			//
			// Nifty casting thing: sender can be anything, but if it's a
			// a device, we'll get a device reference for it.
			//
			IDevice device = sender as IDevice;

			//
			// Nifty subscribe thing: this view will be called back when device
			// sends its Connected and Disconnected events.
			//
			// Note that the callback is Invoked on the main thread, so
			// if you want to do something asynchronous, you must spawn
			// a thread.
			//
			EventReceiver deviceEventReceiver = EventReceiver.Get(device);
			
			// Both events go through the same receiver, and each handler overwrites the flag, so
			// the page reflects the most recent event.
			deviceEventReceiver.SubscribeEvent((int)DeviceEvent.Connected,
				new EventHandler(OnDeviceConnected), true, this);
			deviceEventReceiver.SubscribeEvent((int)DeviceEvent.Disconnected,
				new EventHandler(OnDeviceDisconnected), true, this);
		}

		private void OnDeviceConnected(object sender, EventArgs args)
		{
			// update state
			m_connected = true;
			UpdateUi();
		}

		private void OnDeviceDisconnected(object sender, EventArgs args)
		{
			// update state to indicate connection lost
			m_connected = false;
			UpdateUi();
		}

		#endregion

		/// <summary>
		/// One static logger is shared by all instances; UpdateUi logs the flag on each call.
		/// </summary>
		[NonSerialized] private static Log Log = new Log();

	}
}
