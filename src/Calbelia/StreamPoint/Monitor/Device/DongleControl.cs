/*
 * Shows a dongle's identity and firmware version, lets the user start and cancel Bluetooth device
 * discovery, and shows the pairing instruction that fits the kind of dongle. The constructor
 * stores the dongle and subscribes to its remote events. The discovery started and done events
 * swap which of the Discover and Cancel buttons is enabled, and a Disposing event disposes the
 * control. Each device call catches DeviceNotAvailableException, so an absent device leaves the UI
 * as it was.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Calbelia.StreamPoint.IO;

namespace Calbelia.StreamPoint.Monitor.Device
{
	/// <summary>
	/// Summary description for DongleControl.
	/// </summary>
	public class DongleControl : BaseControl
	{
		private System.Windows.Forms.Label m_firmwareVersionLabel;
		private System.Windows.Forms.TextBox m_firmwareVersionTextBox;
		private System.Windows.Forms.Button m_discoverDeviceButton;
		private System.Windows.Forms.Button m_cancelDiscoveryButton;
		private DeviceIdControl m_deviceId;
		private System.Windows.Forms.Label lblMsgRemote;
		protected System.Windows.Forms.Label lblMsgReceiver;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Set only by the IDongle constructor; the parameterless constructor leaves it null.
		/// </summary>
		private IDongle m_dongle;

		public DongleControl ()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Chaining to this() builds the controls first. The dongle is stored before subscribing,
		/// so if OnDeviceSubscribe throws, UpdateUi still works but the buttons are never toggled
		/// by events.
		/// </summary>
		public DongleControl (IDongle dongle) : this()
		{
			try
			{
				m_dongle = dongle;
				OnDeviceSubscribe();
			}
			catch (Calbelia.IO.DeviceNotAvailableException)
			{}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			// Dispose(false) skips everything here, including cancelling discovery and closing the
			// event receiver.
			if (disposing)
			{
				try
				{
					if (m_dongle is IBluetoothMaster)
						(m_dongle as IBluetoothMaster).CancelDiscovery();
				}
				catch (Calbelia.IO.DeviceNotAvailableException)
				{}

				if (components != null)
				{
					components.Dispose();
				}					
				// Passes this, the same object given as the last argument of every SubscribeEvent
				// call in OnDeviceSubscribe.
				Calbelia.Runtime.Remoting.EventReceiver.Close(this);
			}
			base.Dispose( disposing );
		}


		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_firmwareVersionLabel = new System.Windows.Forms.Label();
			this.m_firmwareVersionTextBox = new System.Windows.Forms.TextBox();
			this.m_discoverDeviceButton = new System.Windows.Forms.Button();
			this.m_cancelDiscoveryButton = new System.Windows.Forms.Button();
			this.m_deviceId = new DeviceIdControl();
			this.lblMsgRemote = new System.Windows.Forms.Label();
			this.lblMsgReceiver = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_firmwareVersionLabel
			// 
			this.m_firmwareVersionLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_firmwareVersionLabel.Location = new System.Drawing.Point(2, 5);
			this.m_firmwareVersionLabel.Name = "m_firmwareVersionLabel";
			this.m_firmwareVersionLabel.Size = new System.Drawing.Size(98, 14);
			this.m_firmwareVersionLabel.TabIndex = 1;
			this.m_firmwareVersionLabel.Text = "Firmware Version:";
			// 
			// m_firmwareVersionTextBox
			// 
			this.m_firmwareVersionTextBox.Location = new System.Drawing.Point(102, 2);
			this.m_firmwareVersionTextBox.Name = "m_firmwareVersionTextBox";
			this.m_firmwareVersionTextBox.ReadOnly = true;
			this.m_firmwareVersionTextBox.Size = new System.Drawing.Size(128, 20);
			this.m_firmwareVersionTextBox.TabIndex = 2;
			this.m_firmwareVersionTextBox.Text = "";
			// 
			// m_discoverDeviceButton
			// 
			this.m_discoverDeviceButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_discoverDeviceButton.Location = new System.Drawing.Point(4, 76);
			this.m_discoverDeviceButton.Name = "m_discoverDeviceButton";
			this.m_discoverDeviceButton.Size = new System.Drawing.Size(104, 23);
			this.m_discoverDeviceButton.TabIndex = 3;
			this.m_discoverDeviceButton.Text = "&Discover Devices";
			this.m_discoverDeviceButton.Click += new System.EventHandler(this.OnDiscoverDevicesButtonClick);
			// 
			// m_cancelDiscoveryButton
			// 
			this.m_cancelDiscoveryButton.Enabled = false;
			this.m_cancelDiscoveryButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_cancelDiscoveryButton.Location = new System.Drawing.Point(125, 76);
			this.m_cancelDiscoveryButton.Name = "m_cancelDiscoveryButton";
			this.m_cancelDiscoveryButton.Size = new System.Drawing.Size(104, 23);
			this.m_cancelDiscoveryButton.TabIndex = 4;
			this.m_cancelDiscoveryButton.Text = "&Cancel Discovery";
			this.m_cancelDiscoveryButton.Click += new System.EventHandler(this.OnCancelDiscoveryButtonClick);
			// 
			// m_deviceId
			// 
			this.m_deviceId.Location = new System.Drawing.Point(-2, 24);
			this.m_deviceId.Name = "m_deviceId";
			this.m_deviceId.Size = new System.Drawing.Size(238, 50);
			this.m_deviceId.TabIndex = 5;
			// 
			// lblMsgRemote
			// 
			this.lblMsgRemote.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblMsgRemote.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblMsgRemote.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.lblMsgRemote.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblMsgRemote.Location = new System.Drawing.Point(240, 1);
			this.lblMsgRemote.Name = "lblMsgRemote";
			this.lblMsgRemote.Size = new System.Drawing.Size(268, 42);
			this.lblMsgRemote.TabIndex = 6;
			this.lblMsgRemote.Text = "Please turn on the remote, and press the Home and Mute buttons at the same time f" +
				"or 5 seconds";
			this.lblMsgRemote.UseMnemonic = false;
			// 
			// lblMsgReceiver
			// 
			this.lblMsgReceiver.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblMsgReceiver.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblMsgReceiver.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.lblMsgReceiver.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblMsgReceiver.Location = new System.Drawing.Point(240, 54);
			this.lblMsgReceiver.Name = "lblMsgReceiver";
			this.lblMsgReceiver.Size = new System.Drawing.Size(268, 66);
			this.lblMsgReceiver.TabIndex = 7;
			this.lblMsgReceiver.Text = "Please connect power to the Music Receiver and press the Connect button on the ba" +
				"ck for 15 seconds (the LED in front will begin alternating red and blue).";
			this.lblMsgReceiver.UseMnemonic = false;
			// 
			// DongleControl
			// 
			this.Controls.Add(this.lblMsgReceiver);
			this.Controls.Add(this.lblMsgRemote);
			this.Controls.Add(this.m_discoverDeviceButton);
			this.Controls.Add(this.m_cancelDiscoveryButton);
			this.Controls.Add(this.m_firmwareVersionTextBox);
			this.Controls.Add(this.m_firmwareVersionLabel);
			this.Controls.Add(this.m_deviceId);
			this.Name = "DongleControl";
			this.Size = new System.Drawing.Size(512, 304);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// If a device call throws partway through, the earlier steps stay applied. For example, if
		/// FirmwareVersion throws, the device id is already refreshed, but the cancel button and
		/// labels keep their old state.
		/// </summary>
		public override void UpdateUi ()
		{
			try
			{
				m_deviceId.UpdateUi(m_dongle);
				m_firmwareVersionTextBox.Text = m_dongle.FirmwareVersion.ToString();
				m_cancelDiscoveryButton.Enabled = false;
			
				if (m_dongle is INavigatorDongle)
				{
					lblMsgRemote.Visible = true;
					lblMsgReceiver.Visible = false;
				}
				// This check is independent of the one above. A dongle implementing both
				// interfaces ends up showing the receiver message.
				if (m_dongle is IGatewayDongle)
				{
					lblMsgRemote.Visible = false;
					lblMsgReceiver.Visible = true;
					// Moves the receiver label from Top 54 up to the remote label's Top of 1, so
					// the message is not left below an empty gap.
					lblMsgReceiver.Top = lblMsgRemote.Top;
				}
			}
			catch (Calbelia.IO.DeviceNotAvailableException)
			{}
		}

		private void OnDiscoverDevicesButtonClick (object sender, System.EventArgs e)
		{
			try
			{
				(m_dongle as IBluetoothMaster).DiscoverDevices();
			}
			catch (Calbelia.IO.DeviceNotAvailableException)
			{}
		}

		private void OnCancelDiscoveryButtonClick (object sender, System.EventArgs e)
		{
			try
			{
				(m_dongle as IBluetoothMaster).CancelDiscovery();
			}
			catch (Calbelia.IO.DeviceNotAvailableException)
			{}
		}

		private void OnDeviceSubscribe ()
		{
			Calbelia.Runtime.Remoting.EventReceiver events = Calbelia.Runtime.Remoting.EventReceiver.Get(m_dongle);
			events.SubscribeEvent((int) Calbelia.Runtime.Remoting.BaseEvents.Disposing, new EventHandler(OnDispose), true, this);
			events.SubscribeEvent((int) BluetoothEvent.DeviceDiscoveryStarted, new EventHandler(OnDiscoveryStarted), true, this);
			events.SubscribeEvent((int) BluetoothEvent.DeviceDiscoveryDone, new EventHandler(OnDiscoveryDone), true, this);
		}

		/// <summary>
		/// The parameterless Component.Dispose calls the virtual Dispose(true), so the override
		/// above runs too.
		/// </summary>
		private void OnDispose (object sender, System.EventArgs args)
		{
			base.Dispose();
		}
		
		private void OnDiscoveryStarted (object sender, System.EventArgs args)
		{
			m_discoverDeviceButton.Enabled = false;
			m_cancelDiscoveryButton.Enabled = true;
		}

		private void OnDiscoveryDone (object sender, System.EventArgs args)
		{
			m_discoverDeviceButton.Enabled = true;
			m_cancelDiscoveryButton.Enabled = false;
			(m_dongle as IBluetoothMaster).CancelDiscovery();
		}
	}
}
