/*
 * Shows a gateway's device id with a Connect button that is enabled only while the gateway is not
 * connected. Clicking Connect asks the gateway's Bluetooth master to link it. The constructor
 * subscribes to the Connected and Disconnected events, and both re-run UpdateUi so the button
 * follows the connection state. Dispose closes the event receiver registered under this control.
 * An unavailable device is caught with DeviceNotAvailableException and leaves the display
 * unchanged.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Calbelia.StreamPoint.IO;

namespace Calbelia.StreamPoint.Monitor.Device
{
	/// <summary>
	/// Summary description for GatewayControl.
	/// </summary>
	public class GatewayControl : BaseControl
	{
		private DeviceIdControl m_deviceId;
		private System.Windows.Forms.Button m_connect;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private IGateway m_gateway;
		
		/// <summary>
		/// Builds the controls only and leaves m_gateway unset; the public constructor chains to
		/// it.
		/// </summary>
		protected GatewayControl ()
		{
			InitializeComponent();
		}

		public GatewayControl (IGateway gateway) : this()
		{
			try
			{
				m_gateway = gateway;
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
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				Calbelia.Runtime.Remoting.EventReceiver.Close(this);
			}
			base.Dispose (disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_deviceId = new DeviceIdControl();
			this.m_connect = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_deviceId
			// 
			this.m_deviceId.Location = new System.Drawing.Point(-4, 1);
			this.m_deviceId.Name = "m_deviceId";
			this.m_deviceId.Size = new System.Drawing.Size(238, 49);
			this.m_deviceId.TabIndex = 0;
			// 
			// m_connect
			// 
			this.m_connect.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_connect.Location = new System.Drawing.Point(232, 2);
			this.m_connect.Name = "m_connect";
			this.m_connect.Size = new System.Drawing.Size(100, 22);
			this.m_connect.TabIndex = 1;
			this.m_connect.Text = "Connect";
			this.m_connect.Click += new System.EventHandler(this.OnConnectButtonClick);
			// 
			// GatewayControl
			// 
			this.Controls.Add(this.m_connect);
			this.Controls.Add(this.m_deviceId);
			this.Name = "GatewayControl";
			this.ResumeLayout(false);

		}

		public override void UpdateUi ()
		{
			try
			{
				// Runs first, so if IsConnected throws, the device id is not refreshed.
				m_connect.Enabled = !m_gateway.IsConnected;
				m_deviceId.UpdateUi(m_gateway);
			}
			catch (Calbelia.IO.DeviceNotAvailableException)
			{}
		}

		private void OnConnectButtonClick (object sender, System.EventArgs e)
		{
			try
			{
				// For a gateway that is not an IBluetoothSlave, the click does nothing.
				if (m_gateway is IBluetoothSlave)
				{
					((m_gateway as IBluetoothSlave).Master as IBluetoothMaster).Link(m_gateway as IBluetoothSlave);
				}
			}
			catch (Calbelia.IO.DeviceNotAvailableException)
			{}
		}

		private void OnDeviceSubscribe ()
		{
			Calbelia.Runtime.Remoting.EventReceiver events = Calbelia.Runtime.Remoting.EventReceiver.Get(m_gateway);
			events.SubscribeEvent((int) DeviceEvent.Connected, new EventHandler(OnDeviceConnect), true, this);
			events.SubscribeEvent((int) DeviceEvent.Disconnected, new EventHandler(OnDeviceDisconnect), true, this);
		}

		private void OnDeviceConnect (object sender, System.EventArgs args)
		{
			UpdateUi();
		}

		private void OnDeviceDisconnect (object sender, System.EventArgs args)
		{
			UpdateUi();
		}
	}
}
