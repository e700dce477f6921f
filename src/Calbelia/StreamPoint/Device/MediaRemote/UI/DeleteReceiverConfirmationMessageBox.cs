/*
 * Asks for confirmation with the player's name; under ShowDialog, Delete returns DialogResult.OK,
 * and Cancel or Esc returns DialogResult.Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Calbelia.StreamPoint.Device.MediaRemote.UI
{
	/// <summary>
	/// Asks before a receiver is deleted (unpaired from its dongle); OK deletes it.
	/// </summary>
	internal class DeleteReceiverConfirmationMessageBox : Form
	{
		private Label m_messageLabel;
		private Button m_okButton;
		private Button m_cancelButton;

		public DeleteReceiverConfirmationMessageBox(string playerName)
		{
			InitializeComponent();
			// playerName is shown in quotes as given.
			m_messageLabel.Text = String.Format("Delete the receiver of \"{0}\"? It will no longer play music until you add it again.", playerName);
		}

		private void InitializeComponent()
		{
			this.m_messageLabel = new System.Windows.Forms.Label();
			this.m_okButton = new System.Windows.Forms.Button();
			this.m_cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_messageLabel
			// 
			this.m_messageLabel.Location = new System.Drawing.Point(12, 12);
			this.m_messageLabel.Name = "m_messageLabel";
			this.m_messageLabel.Size = new System.Drawing.Size(376, 64);
			this.m_messageLabel.TabIndex = 0;
			// 
			// m_okButton
			// 
			this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_okButton.Location = new System.Drawing.Point(180, 88);
			this.m_okButton.Name = "m_okButton";
			this.m_okButton.Size = new System.Drawing.Size(100, 24);
			this.m_okButton.TabIndex = 1;
			this.m_okButton.Text = "Delete";
			// 
			// m_cancelButton
			// 
			this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_cancelButton.Location = new System.Drawing.Point(288, 88);
			this.m_cancelButton.Name = "m_cancelButton";
			this.m_cancelButton.Size = new System.Drawing.Size(100, 24);
			this.m_cancelButton.TabIndex = 2;
			this.m_cancelButton.Text = "Cancel";
			// 
			// DeleteReceiverConfirmationMessageBox
			// 
			this.AcceptButton = this.m_okButton;
			this.CancelButton = this.m_cancelButton;
			this.ClientSize = new System.Drawing.Size(400, 124);
			this.Controls.Add(this.m_messageLabel);
			this.Controls.Add(this.m_okButton);
			this.Controls.Add(this.m_cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DeleteReceiverConfirmationMessageBox";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Delete receiver";
			this.ResumeLayout(false);
		}
	}
}
