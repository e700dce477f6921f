/*
 * A fixed modal dialog holding one hexadecimal up-down control limited to 0 to 65535, with OK and
 * Cancel buttons. The buttons set DialogResult and are the Accept and Cancel buttons, so Enter and
 * Escape close the dialog with that result. The caller reads VirtualBaseAddress after ShowDialog
 * returns.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Calbelia.StreamPoint.Monitor.Device
{
	/// <summary>
	/// Summary description for GetPhysicalBaseAddressForm.
	/// </summary>
	public class GetPhysicalBaseAddressForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button m_okButton;
		private System.Windows.Forms.Button m_cancelButton;
		private System.Windows.Forms.NumericUpDown m_virtualBaseAddressNumericUpDown;
		private System.Windows.Forms.Label m_virtualBaseAddressLabel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public GetPhysicalBaseAddressForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_virtualBaseAddressNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.m_virtualBaseAddressLabel = new System.Windows.Forms.Label();
			this.m_okButton = new System.Windows.Forms.Button();
			this.m_cancelButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.m_virtualBaseAddressNumericUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// m_virtualBaseAddressNumericUpDown
			// 
			this.m_virtualBaseAddressNumericUpDown.Hexadecimal = true;
			this.m_virtualBaseAddressNumericUpDown.Location = new System.Drawing.Point(144, 5);
			this.m_virtualBaseAddressNumericUpDown.Maximum = new System.Decimal(new int[] {
																							   65535,
																							   0,
																							   0,
																							   0});
			this.m_virtualBaseAddressNumericUpDown.Name = "m_virtualBaseAddressNumericUpDown";
			this.m_virtualBaseAddressNumericUpDown.Size = new System.Drawing.Size(88, 20);
			this.m_virtualBaseAddressNumericUpDown.TabIndex = 1;
			// 
			// m_virtualBaseAddressLabel
			// 
			this.m_virtualBaseAddressLabel.Location = new System.Drawing.Point(6, 8);
			this.m_virtualBaseAddressLabel.Name = "m_virtualBaseAddressLabel";
			this.m_virtualBaseAddressLabel.Size = new System.Drawing.Size(128, 14);
			this.m_virtualBaseAddressLabel.TabIndex = 0;
			this.m_virtualBaseAddressLabel.Text = "Virtual Base Address:";
			// 
			// m_okButton
			// 
			this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_okButton.Location = new System.Drawing.Point(47, 40);
			this.m_okButton.Name = "m_okButton";
			this.m_okButton.TabIndex = 2;
			this.m_okButton.Text = "&OK";
			// 
			// m_cancelButton
			// 
			this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_cancelButton.Location = new System.Drawing.Point(127, 40);
			this.m_cancelButton.Name = "m_cancelButton";
			this.m_cancelButton.TabIndex = 3;
			this.m_cancelButton.Text = "&Cancel";
			// 
			// GetPhysicalBaseAddressForm
			// 
			this.AcceptButton = this.m_okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.m_cancelButton;
			this.ClientSize = new System.Drawing.Size(248, 70);
			this.Controls.Add(this.m_cancelButton);
			this.Controls.Add(this.m_okButton);
			this.Controls.Add(this.m_virtualBaseAddressLabel);
			this.Controls.Add(this.m_virtualBaseAddressNumericUpDown);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GetPhysicalBaseAddressForm";
			this.ShowInTaskbar = false;
			this.Text = "Physical Base Address";
			((System.ComponentModel.ISupportInitialize)(this.m_virtualBaseAddressNumericUpDown)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Convert.ToInt32 on the decimal value always fits, because the Maximum is 65535. For
		/// example, entering FF gives 255.
		/// </summary>
		public int VirtualBaseAddress
		{
			get
			{
				return Convert.ToInt32(this.m_virtualBaseAddressNumericUpDown.Value);
			}
		}
	}
}
