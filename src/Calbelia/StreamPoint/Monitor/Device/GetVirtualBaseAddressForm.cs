/*
 * A fixed modal dialog holding one hexadecimal up-down control limited to 0 to 255, with OK and
 * Cancel buttons. The buttons set DialogResult and are the Accept and Cancel buttons, so Enter and
 * Escape close the dialog with that result. The caller reads PhysicalBaseAddress after ShowDialog
 * returns.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Calbelia.StreamPoint.Monitor.Device
{
	/// <summary>
	/// Summary description for GetVirtualBaseAddressForm.
	/// </summary>
	public class GetVirtualBaseAddressForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.NumericUpDown m_nudPhysicalBaseAddress;
		private System.Windows.Forms.Label m_lblPhysicalBaseAddress;
		private System.Windows.Forms.Button m_okButton;
		private System.Windows.Forms.Button m_cancelButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public GetVirtualBaseAddressForm()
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
			this.m_nudPhysicalBaseAddress = new System.Windows.Forms.NumericUpDown();
			this.m_lblPhysicalBaseAddress = new System.Windows.Forms.Label();
			this.m_okButton = new System.Windows.Forms.Button();
			this.m_cancelButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.m_nudPhysicalBaseAddress)).BeginInit();
			this.SuspendLayout();
			// 
			// m_nudPhysicalBaseAddress
			// 
			this.m_nudPhysicalBaseAddress.Hexadecimal = true;
			this.m_nudPhysicalBaseAddress.Location = new System.Drawing.Point(144, 8);
			this.m_nudPhysicalBaseAddress.Maximum = new System.Decimal(new int[] {
																					 255,
																					 0,
																					 0,
																					 0});
			this.m_nudPhysicalBaseAddress.Name = "m_nudPhysicalBaseAddress";
			this.m_nudPhysicalBaseAddress.Size = new System.Drawing.Size(88, 20);
			this.m_nudPhysicalBaseAddress.TabIndex = 1;
			// 
			// m_lblPhysicalBaseAddress
			// 
			this.m_lblPhysicalBaseAddress.Location = new System.Drawing.Point(8, 8);
			this.m_lblPhysicalBaseAddress.Name = "m_lblPhysicalBaseAddress";
			this.m_lblPhysicalBaseAddress.Size = new System.Drawing.Size(128, 20);
			this.m_lblPhysicalBaseAddress.TabIndex = 0;
			this.m_lblPhysicalBaseAddress.Text = "Physical Base Address:";
			this.m_lblPhysicalBaseAddress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_okButton
			// 
			this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_okButton.Location = new System.Drawing.Point(47, 42);
			this.m_okButton.Name = "m_okButton";
			this.m_okButton.TabIndex = 2;
			this.m_okButton.Text = "&OK";
			// 
			// m_cancelButton
			// 
			this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_cancelButton.Location = new System.Drawing.Point(127, 42);
			this.m_cancelButton.Name = "m_cancelButton";
			this.m_cancelButton.TabIndex = 3;
			this.m_cancelButton.Text = "&Cancel";
			// 
			// GetVirtualBaseAddressForm
			// 
			this.AcceptButton = this.m_okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.m_cancelButton;
			this.ClientSize = new System.Drawing.Size(248, 70);
			this.Controls.Add(this.m_cancelButton);
			this.Controls.Add(this.m_okButton);
			this.Controls.Add(this.m_lblPhysicalBaseAddress);
			this.Controls.Add(this.m_nudPhysicalBaseAddress);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GetVirtualBaseAddressForm";
			this.ShowInTaskbar = false;
			this.Text = "Virtual Base Address";
			((System.ComponentModel.ISupportInitialize)(this.m_nudPhysicalBaseAddress)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// The value never exceeds 255, so the int conversion cannot overflow. For example,
		/// entering 1F gives 31.
		/// </summary>
		public int PhysicalBaseAddress
		{
			get
			{
				return Convert.ToInt32(this.m_nudPhysicalBaseAddress.Value);
			}
		}
	}
}
