/*
 * Shows on a setup page whether a media remote is detected, and offers a troubleshooting dialog
 * while it is not. On load it subscribes to the device manager through EventReceiver, and the
 * callback passed there listens for new devices. For each IAtlantaMediaRemote it subscribes again,
 * and that callback listens for Connected and Disconnected. Those handlers set m_connected and
 * call UpdateUi, which also runs on every OnEnter; Dispose closes this view's subscriptions.
 */
using System;
using System.Windows.Forms;

using Calbelia.Diagnostics.Log;
using Calbelia.Runtime.Remoting;
using Calbelia.StreamPoint.IO;

namespace Calbelia.StreamPoint.Device.MediaRemote.UI
{
	/// <summary>
	/// Setup view for the media remote.
	/// </summary>
	internal class MediaRemoteSetupView : HardwareSetupView
	{
		#region Instance variables

		/// <summary>
		/// Logging object
		/// </summary>
		[NonSerialized]
		static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();


		System.Windows.Forms.Label m_message2Label;
		private System.Windows.Forms.Button btnTroubleshoot;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Device connection state
		/// </summary>
		private bool m_connected;
		private System.Windows.Forms.PictureBox pictureBox1;

		#endregion


		#region Constructors and destructors

		public MediaRemoteSetupView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Next is enabled from the start and nothing here turns it off, so the user can move
			// past the page without a detected remote.
			m_commandPanel.CanGoNext = true;
			// Starts as not connected, so the page reads not detected until a Connected event
			// arrives.
			m_connected = false;
		}

		#endregion

		#region Overridden method

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Subscriptions are closed only on an explicit dispose, not on a finalizer pass.
			if (disposing) 
			{
				if (components != null) 
				{
					components.Dispose();
				}

				// Unsubscribe from remote handlers
				EventReceiver.Close(this);
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof (MediaRemoteSetupView));
			this.btnTroubleshoot = new System.Windows.Forms.Button();
			this.m_message2Label = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.m_statusGroupBox.SuspendLayout();
			this.m_commandPanelGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_message3Label
			// 
			this.m_message3Label.Location = ((System.Drawing.Point) (resources.GetObject("m_message3Label.Location")));
			this.m_message3Label.Name = "m_message3Label";
			this.helpProvider.SetShowHelp(this.m_message3Label, ((bool) (resources.GetObject("m_message3Label.ShowHelp"))));
			this.m_message3Label.Size = ((System.Drawing.Size) (resources.GetObject("m_message3Label.Size")));
			this.m_message3Label.Text = resources.GetString("m_message3Label.Text");
			// 
			// m_statusPictureBox
			// 
			this.m_statusPictureBox.Name = "m_statusPictureBox";
			this.helpProvider.SetShowHelp(this.m_statusPictureBox, ((bool) (resources.GetObject("m_statusPictureBox.ShowHelp"))));
			// 
			// m_statusMessageLabel
			// 
			this.m_statusMessageLabel.Name = "m_statusMessageLabel";
			this.helpProvider.SetShowHelp(this.m_statusMessageLabel, ((bool) (resources.GetObject("m_statusMessageLabel.ShowHelp"))));
			// 
			// m_statusGroupBox
			// 
			this.m_statusGroupBox.Location = ((System.Drawing.Point) (resources.GetObject("m_statusGroupBox.Location")));
			this.m_statusGroupBox.Name = "m_statusGroupBox";
			this.helpProvider.SetShowHelp(this.m_statusGroupBox, ((bool) (resources.GetObject("m_statusGroupBox.ShowHelp"))));
			this.m_statusGroupBox.Size = ((System.Drawing.Size) (resources.GetObject("m_statusGroupBox.Size")));
			// 
			// m_messageLabel
			// 
			this.m_messageLabel.Font = ((System.Drawing.Font) (resources.GetObject("m_messageLabel.Font")));
			this.m_messageLabel.Location = ((System.Drawing.Point) (resources.GetObject("m_messageLabel.Location")));
			this.m_messageLabel.Name = "m_messageLabel";
			this.helpProvider.SetShowHelp(this.m_messageLabel, ((bool) (resources.GetObject("m_messageLabel.ShowHelp"))));
			this.m_messageLabel.Size = ((System.Drawing.Size) (resources.GetObject("m_messageLabel.Size")));
			this.m_messageLabel.Text = resources.GetString("m_messageLabel.Text");
			// 
			// m_wizardPictureBox
			// 
			this.m_wizardPictureBox.Image = ((System.Drawing.Image) (resources.GetObject("m_wizardPictureBox.Image")));
			this.m_wizardPictureBox.Name = "m_wizardPictureBox";
			this.helpProvider.SetShowHelp(this.m_wizardPictureBox, ((bool) (resources.GetObject("m_wizardPictureBox.ShowHelp"))));
			// 
			// m_titleLabel
			// 
			this.m_titleLabel.Name = "m_titleLabel";
			this.helpProvider.SetShowHelp(this.m_titleLabel, ((bool) (resources.GetObject("m_titleLabel.ShowHelp"))));
			this.m_titleLabel.Size = ((System.Drawing.Size) (resources.GetObject("m_titleLabel.Size")));
			this.m_titleLabel.Text = resources.GetString("m_titleLabel.Text");
			// 
			// m_commandPanelGroupBox
			// 
			this.m_commandPanelGroupBox.Name = "m_commandPanelGroupBox";
			this.helpProvider.SetShowHelp(this.m_commandPanelGroupBox, ((bool) (resources.GetObject("m_commandPanelGroupBox.ShowHelp"))));
			// 
			// m_commandPanel
			// 
			this.m_commandPanel.Name = "m_commandPanel";
			this.helpProvider.SetShowHelp(this.m_commandPanel, ((bool) (resources.GetObject("m_commandPanel.ShowHelp"))));
			// 
			// btnTroubleshoot
			// 
			this.btnTroubleshoot.AccessibleDescription = resources.GetString("btnTroubleshoot.AccessibleDescription");
			this.btnTroubleshoot.AccessibleName = resources.GetString("btnTroubleshoot.AccessibleName");
			this.btnTroubleshoot.Anchor = ((System.Windows.Forms.AnchorStyles) (resources.GetObject("btnTroubleshoot.Anchor")));
			this.btnTroubleshoot.BackgroundImage = ((System.Drawing.Image) (resources.GetObject("btnTroubleshoot.BackgroundImage")));
			this.btnTroubleshoot.Dock = ((System.Windows.Forms.DockStyle) (resources.GetObject("btnTroubleshoot.Dock")));
			this.btnTroubleshoot.Enabled = ((bool) (resources.GetObject("btnTroubleshoot.Enabled")));
			this.btnTroubleshoot.FlatStyle = ((System.Windows.Forms.FlatStyle) (resources.GetObject("btnTroubleshoot.FlatStyle")));
			this.btnTroubleshoot.Font = ((System.Drawing.Font) (resources.GetObject("btnTroubleshoot.Font")));
			this.helpProvider.SetHelpKeyword(this.btnTroubleshoot, resources.GetString("btnTroubleshoot.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.btnTroubleshoot, ((System.Windows.Forms.HelpNavigator) (resources.GetObject("btnTroubleshoot.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.btnTroubleshoot, resources.GetString("btnTroubleshoot.HelpString"));
			this.btnTroubleshoot.Image = ((System.Drawing.Image) (resources.GetObject("btnTroubleshoot.Image")));
			this.btnTroubleshoot.ImageAlign = ((System.Drawing.ContentAlignment) (resources.GetObject("btnTroubleshoot.ImageAlign")));
			this.btnTroubleshoot.ImageIndex = ((int) (resources.GetObject("btnTroubleshoot.ImageIndex")));
			this.btnTroubleshoot.ImeMode = ((System.Windows.Forms.ImeMode) (resources.GetObject("btnTroubleshoot.ImeMode")));
			this.btnTroubleshoot.Location = ((System.Drawing.Point) (resources.GetObject("btnTroubleshoot.Location")));
			this.btnTroubleshoot.Name = "btnTroubleshoot";
			this.btnTroubleshoot.RightToLeft = ((System.Windows.Forms.RightToLeft) (resources.GetObject("btnTroubleshoot.RightToLeft")));
			this.helpProvider.SetShowHelp(this.btnTroubleshoot, ((bool) (resources.GetObject("btnTroubleshoot.ShowHelp"))));
			this.btnTroubleshoot.Size = ((System.Drawing.Size) (resources.GetObject("btnTroubleshoot.Size")));
			this.btnTroubleshoot.TabIndex = ((int) (resources.GetObject("btnTroubleshoot.TabIndex")));
			this.btnTroubleshoot.Text = resources.GetString("btnTroubleshoot.Text");
			this.btnTroubleshoot.TextAlign = ((System.Drawing.ContentAlignment) (resources.GetObject("btnTroubleshoot.TextAlign")));
			this.btnTroubleshoot.Visible = ((bool) (resources.GetObject("btnTroubleshoot.Visible")));
			this.btnTroubleshoot.Click += new System.EventHandler(this.OnClickTroubleshootConnection);
			// 
			// m_message2Label
			// 
			this.m_message2Label.AccessibleDescription = resources.GetString("m_message2Label.AccessibleDescription");
			this.m_message2Label.AccessibleName = resources.GetString("m_message2Label.AccessibleName");
			this.m_message2Label.Anchor = ((System.Windows.Forms.AnchorStyles) (resources.GetObject("m_message2Label.Anchor")));
			this.m_message2Label.AutoSize = ((bool) (resources.GetObject("m_message2Label.AutoSize")));
			this.m_message2Label.Dock = ((System.Windows.Forms.DockStyle) (resources.GetObject("m_message2Label.Dock")));
			this.m_message2Label.Enabled = ((bool) (resources.GetObject("m_message2Label.Enabled")));
			this.m_message2Label.Font = ((System.Drawing.Font) (resources.GetObject("m_message2Label.Font")));
			this.helpProvider.SetHelpKeyword(this.m_message2Label, resources.GetString("m_message2Label.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_message2Label, ((System.Windows.Forms.HelpNavigator) (resources.GetObject("m_message2Label.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_message2Label, resources.GetString("m_message2Label.HelpString"));
			this.m_message2Label.Image = ((System.Drawing.Image) (resources.GetObject("m_message2Label.Image")));
			this.m_message2Label.ImageAlign = ((System.Drawing.ContentAlignment) (resources.GetObject("m_message2Label.ImageAlign")));
			this.m_message2Label.ImageIndex = ((int) (resources.GetObject("m_message2Label.ImageIndex")));
			this.m_message2Label.ImeMode = ((System.Windows.Forms.ImeMode) (resources.GetObject("m_message2Label.ImeMode")));
			this.m_message2Label.Location = ((System.Drawing.Point) (resources.GetObject("m_message2Label.Location")));
			this.m_message2Label.Name = "m_message2Label";
			this.m_message2Label.RightToLeft = ((System.Windows.Forms.RightToLeft) (resources.GetObject("m_message2Label.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_message2Label, ((bool) (resources.GetObject("m_message2Label.ShowHelp"))));
			this.m_message2Label.Size = ((System.Drawing.Size) (resources.GetObject("m_message2Label.Size")));
			this.m_message2Label.TabIndex = ((int) (resources.GetObject("m_message2Label.TabIndex")));
			this.m_message2Label.Text = resources.GetString("m_message2Label.Text");
			this.m_message2Label.TextAlign = ((System.Drawing.ContentAlignment) (resources.GetObject("m_message2Label.TextAlign")));
			this.m_message2Label.Visible = ((bool) (resources.GetObject("m_message2Label.Visible")));
			// 
			// pictureBox1
			// 
			this.pictureBox1.AccessibleDescription = resources.GetString("pictureBox1.AccessibleDescription");
			this.pictureBox1.AccessibleName = resources.GetString("pictureBox1.AccessibleName");
			this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles) (resources.GetObject("pictureBox1.Anchor")));
			this.pictureBox1.BackgroundImage = ((System.Drawing.Image) (resources.GetObject("pictureBox1.BackgroundImage")));
			this.pictureBox1.Dock = ((System.Windows.Forms.DockStyle) (resources.GetObject("pictureBox1.Dock")));
			this.pictureBox1.Enabled = ((bool) (resources.GetObject("pictureBox1.Enabled")));
			this.pictureBox1.Font = ((System.Drawing.Font) (resources.GetObject("pictureBox1.Font")));
			this.helpProvider.SetHelpKeyword(this.pictureBox1, resources.GetString("pictureBox1.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.pictureBox1, ((System.Windows.Forms.HelpNavigator) (resources.GetObject("pictureBox1.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.pictureBox1, resources.GetString("pictureBox1.HelpString"));
			this.pictureBox1.Image = ((System.Drawing.Image) (resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.ImeMode = ((System.Windows.Forms.ImeMode) (resources.GetObject("pictureBox1.ImeMode")));
			this.pictureBox1.Location = ((System.Drawing.Point) (resources.GetObject("pictureBox1.Location")));
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.RightToLeft = ((System.Windows.Forms.RightToLeft) (resources.GetObject("pictureBox1.RightToLeft")));
			this.helpProvider.SetShowHelp(this.pictureBox1, ((bool) (resources.GetObject("pictureBox1.ShowHelp"))));
			this.pictureBox1.Size = ((System.Drawing.Size) (resources.GetObject("pictureBox1.Size")));
			this.pictureBox1.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode) (resources.GetObject("pictureBox1.SizeMode")));
			this.pictureBox1.TabIndex = ((int) (resources.GetObject("pictureBox1.TabIndex")));
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Text = resources.GetString("pictureBox1.Text");
			this.pictureBox1.Visible = ((bool) (resources.GetObject("pictureBox1.Visible")));
			// 
			// MediaRemoteSetupView
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool) (resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size) (resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size) (resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image) (resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.m_message2Label);
			this.Controls.Add(this.btnTroubleshoot);
			this.DockPadding.All = 4;
			this.Enabled = ((bool) (resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font) (resources.GetObject("$this.Font")));
			this.helpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator) (resources.GetObject("$this.HelpNavigator"))));
			this.helpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
			this.ImeMode = ((System.Windows.Forms.ImeMode) (resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point) (resources.GetObject("$this.Location")));
			this.Name = "MediaRemoteSetupView";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft) (resources.GetObject("$this.RightToLeft")));
			this.helpProvider.SetShowHelp(this, ((bool) (resources.GetObject("$this.ShowHelp"))));
			this.Size = ((System.Drawing.Size) (resources.GetObject("$this.Size")));
			this.Load += new System.EventHandler(this.OnLoad);
			this.Controls.SetChildIndex(this.btnTroubleshoot, 0);
			this.Controls.SetChildIndex(this.m_message2Label, 0);
			this.Controls.SetChildIndex(this.pictureBox1, 0);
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

		#region Remote Event Handlers
		/// <summary>
		/// Called when the view is entered
		/// </summary>
		public override void OnEnter()
		{
			// Rebuilds the status on each entry, so events that arrived while the page was hidden
			// show up.
			base.OnEnter();

			// Update UI for the enter
			UpdateUi();
		}

		/// <summary>
		/// Update UI for device status
		/// </summary>
		private void UpdateUi()
		{
			Log.LogMethodEntry(m_connected.ToString());

			// The status text, icon and troubleshooting button all come from m_connected alone.
			if (m_connected)
				UpdateStatus(Resources.RemoteDetected, HardwareStatus.Connected);
			else
				UpdateStatus(Resources.RemoteNotDetected, HardwareStatus.NotConnected);

			// Troubleshooting is only offered while not connected
			btnTroubleshoot.Enabled = !m_connected;
		}

		/// <summary>
		/// Called when the view loads
		/// </summary>
		/// <param name="sender">Sender object</param>
		/// <param name="e">Event args</param>
		private void OnLoad(object sender, EventArgs e)
		{
			// Subscribe for IDeviceManager events
			EventReceiver.Get(((IDeviceEngine) StreamPointEngine.Instance).DeviceManager).Subscribe(new EventHandler(OnDeviceManagerSubscribe));
		}

		/// <summary>
		/// Called on troubleshooting button
		/// </summary>
		/// <param name="sender">Sender object</param>
		/// <param name="e">Event args</param>
		private void OnClickTroubleshootConnection(object sender, EventArgs e)
		{
			// ShowDialog is modal, so this handler returns only when the dialog closes.
			AddMediaRemoteDialog dlg = new AddMediaRemoteDialog();
			dlg.ShowDialog();
		}

		#region IDeviceManager signal handlers

		/// <summary>
		/// Handler for the device manager subscribe event
		/// </summary>
		/// <param name="sender">Device manager</param>
		/// <param name="args">Event args</param>
		void OnDeviceManagerSubscribe(object sender, EventArgs args)
		{
			// The device manager arrives as sender; the NewDevice subscription is made in this
			// callback, not directly in OnLoad.
			IDeviceManager dm = sender as IDeviceManager;
			EventReceiver er = EventReceiver.Get(dm);

			// Listen for new devices
			er.SubscribeEvent((int)DeviceManagerEvent.NewDevice, new EventHandler(OnNewDevice));
		}

		/// <summary>
		/// Handler for the IDeviceManager new device event
		/// </summary>
		/// <param name="sender">Device manager</param>
		/// <param name="args">Event args</param>
		void OnNewDevice(object sender, EventArgs args)
		{
			// NewDevice events are read as NewDeviceArgs carrying the added device.
			NewDeviceArgs nargs = args as NewDeviceArgs;
			IDevice device = nargs.Device;

			// Other device types are ignored, so the connection state tracks media remotes only.
			if (device is IAtlantaMediaRemote)
			{
				EventReceiver.Get(device).Subscribe(new EventHandler(OnDeviceSubscribe));
			}
		}

		#endregion

		#region Device signal handlers
		/// <summary>
		/// Handler for the media remote subscribe event
		/// </summary>
		/// <param name="sender">Media remote device</param>
		/// <param name="args">Event args</param>
		void OnDeviceSubscribe(object sender, EventArgs args)
		{
			EventReceiver er = EventReceiver.Get(sender as IDevice);

			// Listen for connected and disconnected events
			er.SubscribeEvent((int) DeviceEvent.Connected,       new EventHandler(OnDeviceConnected),    true, this);
			// Both events pass this view, the same object later given to EventReceiver.Close in
			// Dispose.
			er.SubscribeEvent((int) DeviceEvent.Disconnected, new EventHandler(OnDeviceDisconnected), true, this);
		}

		/// <summary>
		/// Handler for the media remote connected event
		/// </summary>
		/// <param name="sender">Media remote device</param>
		/// <param name="args">Event args</param>
		void OnDeviceConnected(object sender, EventArgs args)
		{
			// One flag is shared by every remote, so the last event wins: if remote A connects and
			// then remote B disconnects, the page shows not detected.
			m_connected = true;

			// Update UI for the connected event
			UpdateUi();
		}

		/// <summary>
		/// Handler for the media remote disconnected event
		/// </summary>
		/// <param name="sender">Media remote device</param>
		/// <param name="args">Event args</param>
		void OnDeviceDisconnected(object sender, EventArgs args)
		{
			// Clearing the flag re-enables the troubleshooting button through UpdateUi.
			m_connected = false;

			// Update UI for the disconnected event
			UpdateUi();
		}
		#endregion
		#endregion
	}
}
