/*
 * Starts a device search on each connected dongle that IsMaster accepts and counts the searches
 * still running. Each DeviceDiscoveryDone event lowers the count. When it reaches zero, the form
 * shows the found or not-found text, and the Cancel button becomes Close. Subclasses change only
 * the dongle test and the three texts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Calbelia.Runtime.Remoting;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.IO;

namespace Calbelia.StreamPoint.Device.MediaRemote.UI
{
	/// <summary>
	/// Looks for a new receiver: every receiver dongle plugged in searches the receivers in range
	/// and pairs the one it finds, which then reaches the views as a new device. The dialog shows
	/// the search until each dongle is done; closing it stops the search.
	/// </summary>
	internal class AddGatewayDialog : Form
	{
		private Label m_messageLabel;
		private ProgressBar m_progressBar;
		private Button m_closeButton;

		/// <summary>
		/// Empty rather than null, so OnClosed can loop over it even when OnLoad never filled it.
		/// </summary>
		private IBluetoothMaster[] m_masters = new IBluetoothMaster[0];
		/// <summary>
		/// The number of searches started and not yet reported done; ShowDone sets it to zero, so
		/// OnClosed cancels nothing after a result is shown.
		/// </summary>
		private int m_searching;
		private bool m_found;

		public AddGatewayDialog()
		{
			InitializeComponent();
			Text = "Add a receiver";
		}

		/// <summary>Searches for a new receiver, showing the search until it is done.</summary>
		public void Discover()
		{
			ShowDialog();
		}

		/// <summary>Whether the device is a dongle that finds the devices this dialog adds.</summary>
		protected virtual bool IsMaster(IDevice device)
		{
			return device is IGatewayDongle;
		}

		protected virtual string SearchingText { get { return "Searching for receivers. Plug your receiver in, switch it on and keep it near this PC."; } }
		protected virtual string FoundText { get { return "A receiver was found and added to your rooms."; } }
		protected virtual string NotFoundText { get { return "No new receiver was found. Check that it is switched on and near this PC, then try again."; } }

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			System.Collections.ArrayList masters = new System.Collections.ArrayList();
			foreach (IDevice device in ((IDeviceEngine)StreamPointEngine.Instance).DeviceManager.Devices)
			{
				if (IsMaster(device) && device.IsConnected)
					masters.Add(device);
			}
			m_masters = (IBluetoothMaster[])masters.ToArray(typeof(IBluetoothMaster));

			foreach (IBluetoothMaster master in m_masters)
			{
				// The subscription is made before DiscoverDevices, so a search that ends quickly
				// still raises OnDiscoveryDone.
				EventReceiver.Get(master).SubscribeEvent((int)BluetoothEvent.DeviceDiscoveryDone, new EventHandler(OnDiscoveryDone), true, this);
				try
				{
					master.DiscoverDevices();
					// This is counted only after DiscoverDevices returns, so a dongle that throws
					// DeviceNotAvailableException is not waited for.
					m_searching++;
				}
				catch (Calbelia.IO.DeviceNotAvailableException)
				{}
			}

			if (m_searching == 0)
				ShowDone("No dongle is plugged in. Plug the StreamPoint USB dongle into this PC and try again.");
			else
				m_messageLabel.Text = SearchingText;
		}

		private void OnDiscoveryDone(object sender, EventArgs args)
		{
			DeviceDiscoveryDoneArgs done = args as DeviceDiscoveryDoneArgs;
			// Once any dongle succeeds, m_found stays true; arguments of another type count as no
			// success.
			m_found |= done != null && done.Status == DeviceDiscoveryStatus.Success;

			// With two dongles the count starts at 2: the first done event leaves 1, and the
			// second reaches 0 and shows the result.
			if (--m_searching <= 0)
				ShowDone(m_found ? FoundText : NotFoundText);
		}

		private void ShowDone(string message)
		{
			m_searching = 0;
			m_messageLabel.Text = message;
			m_progressBar.Visible = false;
			// Only the text changes; the button keeps DialogResult.Cancel.
			m_closeButton.Text = "Close";
		}

		protected override void OnClosed(EventArgs e)
		{
			EventReceiver.Close(this);
			// Searches still counted are stopped on each dongle, ignoring one that is no longer
			// available.
			if (m_searching > 0)
			{
				foreach (IBluetoothMaster master in m_masters)
				{
					try
					{
						master.CancelDiscovery();
					}
					catch (Calbelia.IO.DeviceNotAvailableException)
					{}
				}
			}
			base.OnClosed(e);
		}

		private void InitializeComponent()
		{
			this.m_messageLabel = new System.Windows.Forms.Label();
			this.m_progressBar = new System.Windows.Forms.ProgressBar();
			this.m_closeButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_messageLabel
			// 
			this.m_messageLabel.Location = new System.Drawing.Point(12, 12);
			this.m_messageLabel.Name = "m_messageLabel";
			this.m_messageLabel.Size = new System.Drawing.Size(376, 48);
			this.m_messageLabel.TabIndex = 0;
			// 
			// m_progressBar
			// 
			this.m_progressBar.Location = new System.Drawing.Point(12, 68);
			this.m_progressBar.Name = "m_progressBar";
			this.m_progressBar.Size = new System.Drawing.Size(376, 14);
			this.m_progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
			this.m_progressBar.TabIndex = 1;
			// 
			// m_closeButton
			// 
			this.m_closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_closeButton.Location = new System.Drawing.Point(288, 96);
			this.m_closeButton.Name = "m_closeButton";
			this.m_closeButton.Size = new System.Drawing.Size(100, 24);
			this.m_closeButton.TabIndex = 2;
			this.m_closeButton.Text = "Cancel";
			// 
			// AddGatewayDialog
			// 
			this.AcceptButton = this.m_closeButton;
			this.CancelButton = this.m_closeButton;
			this.ClientSize = new System.Drawing.Size(400, 132);
			this.Controls.Add(this.m_messageLabel);
			this.Controls.Add(this.m_progressBar);
			this.Controls.Add(this.m_closeButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddGatewayDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
	}
}
