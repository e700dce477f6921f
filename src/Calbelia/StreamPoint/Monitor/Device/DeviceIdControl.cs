/*
 * Shows a device's product ID and Bluetooth ID in two read-only text boxes, laid out by the
 * designer code. Callers pass a device to UpdateUi, which clears both boxes and then fills them
 * from that device, so a null device leaves both empty.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Calbelia.IO;
using Calbelia.StreamPoint.IO;

namespace Calbelia.StreamPoint.Monitor.Device
{
    /// <summary>
    /// Summary description for DeviceIdControl.
    /// </summary>
    public class DeviceIdControl : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.TextBox m_productIdTextBox;
        private System.Windows.Forms.Label m_productIdLabel;
        /// <summary>
        /// Both text boxes are read-only and anchored left and right, so they widen with the
        /// control while the labels keep their fixed size.
        /// </summary>
        private System.Windows.Forms.TextBox m_bluetoothIdTextBox;
        private System.Windows.Forms.Label m_bluetoothIdLabel;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public DeviceIdControl()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_bluetoothIdTextBox = new System.Windows.Forms.TextBox();
            this.m_bluetoothIdLabel = new System.Windows.Forms.Label();
            this.m_productIdTextBox = new System.Windows.Forms.TextBox();
            this.m_productIdLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_bluetoothIdTextBox
            // 
            this.m_bluetoothIdTextBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                | AnchorStyles.Right)));
            this.m_bluetoothIdTextBox.Location = new System.Drawing.Point(104, 24);
            this.m_bluetoothIdTextBox.Name = "m_bluetoothIdTextBox";
            this.m_bluetoothIdTextBox.ReadOnly = true;
            this.m_bluetoothIdTextBox.Size = new System.Drawing.Size(128, 20);
            this.m_bluetoothIdTextBox.TabIndex = 15;
            this.m_bluetoothIdTextBox.Text = "";
            // 
            // m_bluetoothIdLabel
            // 
            this.m_bluetoothIdLabel.FlatStyle = FlatStyle.System;
            this.m_bluetoothIdLabel.Location = new System.Drawing.Point(6, 26);
            this.m_bluetoothIdLabel.Name = "m_bluetoothIdLabel";
            this.m_bluetoothIdLabel.Size = new System.Drawing.Size(94, 16);
            this.m_bluetoothIdLabel.TabIndex = 14;
            this.m_bluetoothIdLabel.Text = "Bluetooth ID";
            // 
            // m_productIdTextBox
            // 
            this.m_productIdTextBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                | AnchorStyles.Right)));
            this.m_productIdTextBox.Location = new System.Drawing.Point(104, 2);
            this.m_productIdTextBox.Name = "m_productIdTextBox";
            this.m_productIdTextBox.ReadOnly = true;
            this.m_productIdTextBox.Size = new System.Drawing.Size(128, 20);
            this.m_productIdTextBox.TabIndex = 13;
            this.m_productIdTextBox.Text = "";
            // 
            // m_productIdLabel
            // 
            this.m_productIdLabel.FlatStyle = FlatStyle.System;
            this.m_productIdLabel.Location = new System.Drawing.Point(6, 4);
            this.m_productIdLabel.Name = "m_productIdLabel";
            this.m_productIdLabel.Size = new System.Drawing.Size(94, 16);
            this.m_productIdLabel.TabIndex = 12;
            this.m_productIdLabel.Text = "Product ID";
            // 
            // DeviceIdControl
            // 
            this.Controls.Add(this.m_bluetoothIdTextBox);
            this.Controls.Add(this.m_bluetoothIdLabel);
            this.Controls.Add(this.m_productIdTextBox);
            this.Controls.Add(this.m_productIdLabel);
            this.Name = "DeviceIdControl";
            this.Size = new System.Drawing.Size(238, 50);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Clearing first means a null device leaves no stale IDs. If reading Id throws
        /// DeviceNotAvailableException, the product ID stays filled and the Bluetooth ID stays
        /// blank.
        /// </summary>
        public void UpdateUi(IDevice device)
        {
            try
            {
                m_productIdTextBox.Text = string.Empty;
                m_bluetoothIdTextBox.Text = string.Empty;

                if (device != null)
                {
                    m_productIdTextBox.Text = device.ProductId.ToString();
                    m_bluetoothIdTextBox.Text = device.Id.ToString();
                }
            }
            catch (DeviceNotAvailableException)
            {
            }
        }
    }
}
