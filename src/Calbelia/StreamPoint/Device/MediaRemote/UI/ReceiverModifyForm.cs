/*
 * A modal dialog for renaming the location of an audio output. On load it shows the output's
 * current LocationName in a label and pre-fills the text box with the same value, fully selected.
 * Pressing OK writes the text box value straight back to LocationName and sets a flag that the
 * caller reads through ReceiverNameChanged. Cancel closes the dialog without touching either. The
 * layout and strings come from the form's resource file, loaded in InitializeComponent.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Calbelia.StreamPoint.Source.Engine;

namespace Calbelia.StreamPoint.Device.MediaRemote.UI
{
	#region ReceiverModifyForm
	
	internal class ReceiverModifyForm : Form
	{
		// ReceiverModifyForm fields
        private GroupBox m_roomGroupBox;
        private System.Windows.Forms.Label m_newRoomNameLabel;
        private System.Windows.Forms.Label m_currentRoomNameLabel;
        /// <summary>
        /// Its Click handler OnOk runs before its DialogResult of OK closes the dialog, so the
        /// rename is applied before ShowDialog returns.
        /// </summary>
        private System.Windows.Forms.Button m_okButton;
        private System.Windows.Forms.Button m_cancelButton;
        /// <summary>
        /// Read-only display of the name as it was when the form loaded. The text box holds the
        /// editable copy.
        /// </summary>
        private System.Windows.Forms.Label m_currentRoomNameTextLabel;
        private System.Windows.Forms.TextBox m_newRoomNameTextBox;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		// Converter Box modification fields
        private IAudioOutput m_audioOutput;

        // Flag indicating whether the ReceiverName was changed
        // in the ReceiverModifyForm
        private bool m_receiverNameChanged;
        
        /// <summary>
        /// Protected constructor to prevent user from constructing without
        /// a reference to an AudioOutput.
		/// </summary>
        protected ReceiverModifyForm()
		{
			//
			// Required for Windows Form Designer support
			//
            InitializeComponent();
		}
		
        /// <summary>
        /// Constructor.
		/// </summary>
		/// <param name="audioOutput">
		/// Reference to the <see cref="IAudioOutput"/> interface.
		/// </param>
        public ReceiverModifyForm(IAudioOutput audioOutput)
            : this()
		{
			// OnLoad and OnOk both dereference this reference, so it must be non-null before the
			// form is shown.
			m_audioOutput = audioOutput;
			
			// Initially, this flag should be false indicating that the
			// ReceiverName in ReceiverModifyForm was not changed.
			m_receiverNameChanged = false;
		}
		
		/// <summary>
		/// Disposes of all resources held.
		/// </summary>
		/// <param name="disposing">
		/// true to release both 
		/// managed and unmanaged resources; 
		/// false to release only unmanaged resources.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		//---------------------------------------------------
		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		/// <p>
		/// Do not modify the contents of this method with 
		/// the code editor.
		/// </p>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ReceiverModifyForm));
            this.m_roomGroupBox = new System.Windows.Forms.GroupBox();
            this.m_newRoomNameTextBox = new System.Windows.Forms.TextBox();
            this.m_newRoomNameLabel = new System.Windows.Forms.Label();
            this.m_currentRoomNameTextLabel = new System.Windows.Forms.Label();
            this.m_currentRoomNameLabel = new System.Windows.Forms.Label();
            this.m_okButton = new System.Windows.Forms.Button();
            this.m_cancelButton = new System.Windows.Forms.Button();
            this.m_roomGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_roomGroupBox
            // 
            this.m_roomGroupBox.AccessibleDescription = resources.GetString("m_roomGroupBox.AccessibleDescription");
            this.m_roomGroupBox.AccessibleName = resources.GetString("m_roomGroupBox.AccessibleName");
            this.m_roomGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_roomGroupBox.Anchor")));
            this.m_roomGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_roomGroupBox.BackgroundImage")));
            this.m_roomGroupBox.Controls.Add(this.m_newRoomNameTextBox);
            this.m_roomGroupBox.Controls.Add(this.m_newRoomNameLabel);
            this.m_roomGroupBox.Controls.Add(this.m_currentRoomNameTextLabel);
            this.m_roomGroupBox.Controls.Add(this.m_currentRoomNameLabel);
            this.m_roomGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_roomGroupBox.Dock")));
            this.m_roomGroupBox.Enabled = ((bool)(resources.GetObject("m_roomGroupBox.Enabled")));
            this.m_roomGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("m_roomGroupBox.Font")));
            this.m_roomGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_roomGroupBox.ImeMode")));
            this.m_roomGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("m_roomGroupBox.Location")));
            this.m_roomGroupBox.Name = "m_roomGroupBox";
            this.m_roomGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_roomGroupBox.RightToLeft")));
            this.m_roomGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("m_roomGroupBox.Size")));
            this.m_roomGroupBox.TabIndex = ((int)(resources.GetObject("m_roomGroupBox.TabIndex")));
            this.m_roomGroupBox.TabStop = false;
            this.m_roomGroupBox.Text = resources.GetString("m_roomGroupBox.Text");
            this.m_roomGroupBox.Visible = ((bool)(resources.GetObject("m_roomGroupBox.Visible")));
            // 
            // m_newRoomNameTextBox
            // 
            this.m_newRoomNameTextBox.AccessibleDescription = resources.GetString("m_newRoomNameTextBox.AccessibleDescription");
            this.m_newRoomNameTextBox.AccessibleName = resources.GetString("m_newRoomNameTextBox.AccessibleName");
            this.m_newRoomNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_newRoomNameTextBox.Anchor")));
            this.m_newRoomNameTextBox.AutoSize = ((bool)(resources.GetObject("m_newRoomNameTextBox.AutoSize")));
            this.m_newRoomNameTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_newRoomNameTextBox.BackgroundImage")));
            this.m_newRoomNameTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_newRoomNameTextBox.Dock")));
            this.m_newRoomNameTextBox.Enabled = ((bool)(resources.GetObject("m_newRoomNameTextBox.Enabled")));
            this.m_newRoomNameTextBox.Font = ((System.Drawing.Font)(resources.GetObject("m_newRoomNameTextBox.Font")));
            this.m_newRoomNameTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_newRoomNameTextBox.ImeMode")));
            this.m_newRoomNameTextBox.Location = ((System.Drawing.Point)(resources.GetObject("m_newRoomNameTextBox.Location")));
            this.m_newRoomNameTextBox.MaxLength = ((int)(resources.GetObject("m_newRoomNameTextBox.MaxLength")));
            this.m_newRoomNameTextBox.Multiline = ((bool)(resources.GetObject("m_newRoomNameTextBox.Multiline")));
            this.m_newRoomNameTextBox.Name = "m_newRoomNameTextBox";
            this.m_newRoomNameTextBox.PasswordChar = ((char)(resources.GetObject("m_newRoomNameTextBox.PasswordChar")));
            this.m_newRoomNameTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_newRoomNameTextBox.RightToLeft")));
            this.m_newRoomNameTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_newRoomNameTextBox.ScrollBars")));
            this.m_newRoomNameTextBox.Size = ((System.Drawing.Size)(resources.GetObject("m_newRoomNameTextBox.Size")));
            this.m_newRoomNameTextBox.TabIndex = ((int)(resources.GetObject("m_newRoomNameTextBox.TabIndex")));
            this.m_newRoomNameTextBox.Text = resources.GetString("m_newRoomNameTextBox.Text");
            this.m_newRoomNameTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_newRoomNameTextBox.TextAlign")));
            this.m_newRoomNameTextBox.Visible = ((bool)(resources.GetObject("m_newRoomNameTextBox.Visible")));
            this.m_newRoomNameTextBox.WordWrap = ((bool)(resources.GetObject("m_newRoomNameTextBox.WordWrap")));
            // 
            // m_newRoomNameLabel
            // 
            this.m_newRoomNameLabel.AccessibleDescription = resources.GetString("m_newRoomNameLabel.AccessibleDescription");
            this.m_newRoomNameLabel.AccessibleName = resources.GetString("m_newRoomNameLabel.AccessibleName");
            this.m_newRoomNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_newRoomNameLabel.Anchor")));
            this.m_newRoomNameLabel.AutoSize = ((bool)(resources.GetObject("m_newRoomNameLabel.AutoSize")));
            this.m_newRoomNameLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_newRoomNameLabel.Dock")));
            this.m_newRoomNameLabel.Enabled = ((bool)(resources.GetObject("m_newRoomNameLabel.Enabled")));
            this.m_newRoomNameLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_newRoomNameLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_newRoomNameLabel.Font")));
            this.m_newRoomNameLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_newRoomNameLabel.Image")));
            this.m_newRoomNameLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_newRoomNameLabel.ImageAlign")));
            this.m_newRoomNameLabel.ImageIndex = ((int)(resources.GetObject("m_newRoomNameLabel.ImageIndex")));
            this.m_newRoomNameLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_newRoomNameLabel.ImeMode")));
            this.m_newRoomNameLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_newRoomNameLabel.Location")));
            this.m_newRoomNameLabel.Name = "m_newRoomNameLabel";
            this.m_newRoomNameLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_newRoomNameLabel.RightToLeft")));
            this.m_newRoomNameLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_newRoomNameLabel.Size")));
            this.m_newRoomNameLabel.TabIndex = ((int)(resources.GetObject("m_newRoomNameLabel.TabIndex")));
            this.m_newRoomNameLabel.Text = resources.GetString("m_newRoomNameLabel.Text");
            this.m_newRoomNameLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_newRoomNameLabel.TextAlign")));
            this.m_newRoomNameLabel.Visible = ((bool)(resources.GetObject("m_newRoomNameLabel.Visible")));
            // 
            // m_currentRoomNameTextLabel
            // 
            this.m_currentRoomNameTextLabel.AccessibleDescription = resources.GetString("m_currentRoomNameTextLabel.AccessibleDescription");
            this.m_currentRoomNameTextLabel.AccessibleName = resources.GetString("m_currentRoomNameTextLabel.AccessibleName");
            this.m_currentRoomNameTextLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_currentRoomNameTextLabel.Anchor")));
            this.m_currentRoomNameTextLabel.AutoSize = ((bool)(resources.GetObject("m_currentRoomNameTextLabel.AutoSize")));
            this.m_currentRoomNameTextLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_currentRoomNameTextLabel.Dock")));
            this.m_currentRoomNameTextLabel.Enabled = ((bool)(resources.GetObject("m_currentRoomNameTextLabel.Enabled")));
            this.m_currentRoomNameTextLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_currentRoomNameTextLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_currentRoomNameTextLabel.Font")));
            this.m_currentRoomNameTextLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_currentRoomNameTextLabel.Image")));
            this.m_currentRoomNameTextLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_currentRoomNameTextLabel.ImageAlign")));
            this.m_currentRoomNameTextLabel.ImageIndex = ((int)(resources.GetObject("m_currentRoomNameTextLabel.ImageIndex")));
            this.m_currentRoomNameTextLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_currentRoomNameTextLabel.ImeMode")));
            this.m_currentRoomNameTextLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_currentRoomNameTextLabel.Location")));
            this.m_currentRoomNameTextLabel.Name = "m_currentRoomNameTextLabel";
            this.m_currentRoomNameTextLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_currentRoomNameTextLabel.RightToLeft")));
            this.m_currentRoomNameTextLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_currentRoomNameTextLabel.Size")));
            this.m_currentRoomNameTextLabel.TabIndex = ((int)(resources.GetObject("m_currentRoomNameTextLabel.TabIndex")));
            this.m_currentRoomNameTextLabel.Text = resources.GetString("m_currentRoomNameTextLabel.Text");
            this.m_currentRoomNameTextLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_currentRoomNameTextLabel.TextAlign")));
            this.m_currentRoomNameTextLabel.Visible = ((bool)(resources.GetObject("m_currentRoomNameTextLabel.Visible")));
            // 
            // m_currentRoomNameLabel
            // 
            this.m_currentRoomNameLabel.AccessibleDescription = resources.GetString("m_currentRoomNameLabel.AccessibleDescription");
            this.m_currentRoomNameLabel.AccessibleName = resources.GetString("m_currentRoomNameLabel.AccessibleName");
            this.m_currentRoomNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_currentRoomNameLabel.Anchor")));
            this.m_currentRoomNameLabel.AutoSize = ((bool)(resources.GetObject("m_currentRoomNameLabel.AutoSize")));
            this.m_currentRoomNameLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_currentRoomNameLabel.Dock")));
            this.m_currentRoomNameLabel.Enabled = ((bool)(resources.GetObject("m_currentRoomNameLabel.Enabled")));
            this.m_currentRoomNameLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_currentRoomNameLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_currentRoomNameLabel.Font")));
            this.m_currentRoomNameLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_currentRoomNameLabel.Image")));
            this.m_currentRoomNameLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_currentRoomNameLabel.ImageAlign")));
            this.m_currentRoomNameLabel.ImageIndex = ((int)(resources.GetObject("m_currentRoomNameLabel.ImageIndex")));
            this.m_currentRoomNameLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_currentRoomNameLabel.ImeMode")));
            this.m_currentRoomNameLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_currentRoomNameLabel.Location")));
            this.m_currentRoomNameLabel.Name = "m_currentRoomNameLabel";
            this.m_currentRoomNameLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_currentRoomNameLabel.RightToLeft")));
            this.m_currentRoomNameLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_currentRoomNameLabel.Size")));
            this.m_currentRoomNameLabel.TabIndex = ((int)(resources.GetObject("m_currentRoomNameLabel.TabIndex")));
            this.m_currentRoomNameLabel.Text = resources.GetString("m_currentRoomNameLabel.Text");
            this.m_currentRoomNameLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_currentRoomNameLabel.TextAlign")));
            this.m_currentRoomNameLabel.Visible = ((bool)(resources.GetObject("m_currentRoomNameLabel.Visible")));
            // 
            // m_okButton
            // 
            this.m_okButton.AccessibleDescription = resources.GetString("m_okButton.AccessibleDescription");
            this.m_okButton.AccessibleName = resources.GetString("m_okButton.AccessibleName");
            this.m_okButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_okButton.Anchor")));
            this.m_okButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_okButton.BackgroundImage")));
            this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_okButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_okButton.Dock")));
            this.m_okButton.Enabled = ((bool)(resources.GetObject("m_okButton.Enabled")));
            this.m_okButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_okButton.FlatStyle")));
            this.m_okButton.Font = ((System.Drawing.Font)(resources.GetObject("m_okButton.Font")));
            this.m_okButton.Image = ((System.Drawing.Image)(resources.GetObject("m_okButton.Image")));
            this.m_okButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_okButton.ImageAlign")));
            this.m_okButton.ImageIndex = ((int)(resources.GetObject("m_okButton.ImageIndex")));
            this.m_okButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_okButton.ImeMode")));
            this.m_okButton.Location = ((System.Drawing.Point)(resources.GetObject("m_okButton.Location")));
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_okButton.RightToLeft")));
            this.m_okButton.Size = ((System.Drawing.Size)(resources.GetObject("m_okButton.Size")));
            this.m_okButton.TabIndex = ((int)(resources.GetObject("m_okButton.TabIndex")));
            this.m_okButton.Text = resources.GetString("m_okButton.Text");
            this.m_okButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_okButton.TextAlign")));
            this.m_okButton.Visible = ((bool)(resources.GetObject("m_okButton.Visible")));
            this.m_okButton.Click += new System.EventHandler(this.OnOk);
            // 
            // m_cancelButton
            // 
            this.m_cancelButton.AccessibleDescription = resources.GetString("m_cancelButton.AccessibleDescription");
            this.m_cancelButton.AccessibleName = resources.GetString("m_cancelButton.AccessibleName");
            this.m_cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_cancelButton.Anchor")));
            this.m_cancelButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_cancelButton.BackgroundImage")));
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_cancelButton.Dock")));
            this.m_cancelButton.Enabled = ((bool)(resources.GetObject("m_cancelButton.Enabled")));
            this.m_cancelButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_cancelButton.FlatStyle")));
            this.m_cancelButton.Font = ((System.Drawing.Font)(resources.GetObject("m_cancelButton.Font")));
            this.m_cancelButton.Image = ((System.Drawing.Image)(resources.GetObject("m_cancelButton.Image")));
            this.m_cancelButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_cancelButton.ImageAlign")));
            this.m_cancelButton.ImageIndex = ((int)(resources.GetObject("m_cancelButton.ImageIndex")));
            this.m_cancelButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_cancelButton.ImeMode")));
            this.m_cancelButton.Location = ((System.Drawing.Point)(resources.GetObject("m_cancelButton.Location")));
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_cancelButton.RightToLeft")));
            this.m_cancelButton.Size = ((System.Drawing.Size)(resources.GetObject("m_cancelButton.Size")));
            this.m_cancelButton.TabIndex = ((int)(resources.GetObject("m_cancelButton.TabIndex")));
            this.m_cancelButton.Text = resources.GetString("m_cancelButton.Text");
            this.m_cancelButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_cancelButton.TextAlign")));
            this.m_cancelButton.Visible = ((bool)(resources.GetObject("m_cancelButton.Visible")));
            // 
            // ReceiverModifyForm
            // 
            this.AcceptButton = this.m_okButton;
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CancelButton = this.m_cancelButton;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.m_roomGroupBox);
            this.Controls.Add(this.m_okButton);
            this.Controls.Add(this.m_cancelButton);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "ReceiverModifyForm";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.m_roomGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		//---------------------------------------------------
		#endregion

		/// <summary>
		/// Called when the form loads.
		/// </summary>
		/// <param name="e">
		/// Ignored.
		/// </param>
		protected override void OnLoad(EventArgs e)
		{
			// Calling the base first raises the Load event before the fields are filled in.
			base.OnLoad (e);

			m_currentRoomNameTextLabel.Text = m_audioOutput.LocationName;
			// Starting the text box with the current name, all of it selected, lets typing replace
			// the name outright.
			m_newRoomNameTextBox.Text = m_audioOutput.LocationName;

			m_newRoomNameTextBox.SelectAll();
			m_newRoomNameTextBox.Focus();
		}

		/// <summary>
		/// Called when the Ok button is pressed.
		/// </summary>
		/// <param name="sender">
		/// Sender is ignored.
		/// </param>
		/// <param name="e">
		/// Ignored.
		/// </param>
		private void OnOk(object sender, EventArgs e)
		{
			// The text is assigned as entered, so an empty or unchanged name is written too.
			m_audioOutput.LocationName = m_newRoomNameTextBox.Text;
            // This is set even when the name is unchanged, so it records that OK was pressed
            // rather than that the text differs.
            m_receiverNameChanged = true;
		}
		
        /// <summary>
        /// Read-only flag indicating whether the ReceiverName was changed
        /// in the ReceiverModifyForm.
		/// </summary>
        public bool ReceiverNameChanged
		{
			// This stays false unless OK was pressed, so a cancelled dialog reads false.
			get { return m_receiverNameChanged; }
		}
	}
	#endregion
}
