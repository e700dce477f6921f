/*
 * Welcome page of a setup wizard built on SetupView: five extra message labels take their text,
 * layout and help settings from the class's localized resources, and the page starts able to
 * advance and flagged as needing setup.
 */
namespace Calbelia.StreamPoint.Engine.UI
{
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for WelcomeSetupView.
	/// </summary>
	public class WelcomeSetupView : Calbelia.StreamPoint.Core.UI.SetupView
	{
		private System.Windows.Forms.Label m_message2Label;
		private System.Windows.Forms.Label m_message5Label;
		private System.Windows.Forms.Label m_message6Label;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Label m_message3Label;
		private System.Windows.Forms.Label m_message4Label;
			
		public WelcomeSetupView()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		    // CanGoNext lets the user move past this page with no input; m_setupRequired is
		    // inherited and set true here.
		    m_commandPanel.CanGoNext = true;
            m_setupRequired = true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not from a finalizer,
			// while base.Dispose runs either way.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WelcomeSetupView));
			this.m_message2Label = new System.Windows.Forms.Label();
			this.m_message5Label = new System.Windows.Forms.Label();
			this.m_message6Label = new System.Windows.Forms.Label();
			this.m_message3Label = new System.Windows.Forms.Label();
			this.m_message4Label = new System.Windows.Forms.Label();
			this.m_commandPanelGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_messageLabel
			// 
			this.m_messageLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_messageLabel.Font")));
			this.m_messageLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_messageLabel.Location")));
			this.m_messageLabel.Name = "m_messageLabel";
			this.helpProvider.SetShowHelp(this.m_messageLabel, ((bool)(resources.GetObject("m_messageLabel.ShowHelp"))));
			this.m_messageLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_messageLabel.Size")));
			this.m_messageLabel.Text = resources.GetString("m_messageLabel.Text");
			this.m_messageLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_messageLabel.TextAlign")));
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
			this.m_commandPanelGroupBox.TabIndex = ((int)(resources.GetObject("m_commandPanelGroupBox.TabIndex")));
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
			this.m_message2Label.UseMnemonic = false;
			this.m_message2Label.Visible = ((bool)(resources.GetObject("m_message2Label.Visible")));
			// 
			// m_message5Label
			// 
			this.m_message5Label.AccessibleDescription = resources.GetString("m_message5Label.AccessibleDescription");
			this.m_message5Label.AccessibleName = resources.GetString("m_message5Label.AccessibleName");
			this.m_message5Label.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_message5Label.Anchor")));
			this.m_message5Label.AutoSize = ((bool)(resources.GetObject("m_message5Label.AutoSize")));
			this.m_message5Label.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_message5Label.Dock")));
			this.m_message5Label.Enabled = ((bool)(resources.GetObject("m_message5Label.Enabled")));
			this.m_message5Label.Font = ((System.Drawing.Font)(resources.GetObject("m_message5Label.Font")));
			this.helpProvider.SetHelpKeyword(this.m_message5Label, resources.GetString("m_message5Label.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_message5Label, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_message5Label.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_message5Label, resources.GetString("m_message5Label.HelpString"));
			this.m_message5Label.Image = ((System.Drawing.Image)(resources.GetObject("m_message5Label.Image")));
			this.m_message5Label.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_message5Label.ImageAlign")));
			this.m_message5Label.ImageIndex = ((int)(resources.GetObject("m_message5Label.ImageIndex")));
			this.m_message5Label.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_message5Label.ImeMode")));
			this.m_message5Label.Location = ((System.Drawing.Point)(resources.GetObject("m_message5Label.Location")));
			this.m_message5Label.Name = "m_message5Label";
			this.m_message5Label.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_message5Label.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_message5Label, ((bool)(resources.GetObject("m_message5Label.ShowHelp"))));
			this.m_message5Label.Size = ((System.Drawing.Size)(resources.GetObject("m_message5Label.Size")));
			this.m_message5Label.TabIndex = ((int)(resources.GetObject("m_message5Label.TabIndex")));
			this.m_message5Label.Text = resources.GetString("m_message5Label.Text");
			this.m_message5Label.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_message5Label.TextAlign")));
			this.m_message5Label.Visible = ((bool)(resources.GetObject("m_message5Label.Visible")));
			// 
			// m_message6Label
			// 
			this.m_message6Label.AccessibleDescription = resources.GetString("m_message6Label.AccessibleDescription");
			this.m_message6Label.AccessibleName = resources.GetString("m_message6Label.AccessibleName");
			this.m_message6Label.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_message6Label.Anchor")));
			this.m_message6Label.AutoSize = ((bool)(resources.GetObject("m_message6Label.AutoSize")));
			this.m_message6Label.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_message6Label.Dock")));
			this.m_message6Label.Enabled = ((bool)(resources.GetObject("m_message6Label.Enabled")));
			this.m_message6Label.Font = ((System.Drawing.Font)(resources.GetObject("m_message6Label.Font")));
			this.helpProvider.SetHelpKeyword(this.m_message6Label, resources.GetString("m_message6Label.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_message6Label, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_message6Label.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_message6Label, resources.GetString("m_message6Label.HelpString"));
			this.m_message6Label.Image = ((System.Drawing.Image)(resources.GetObject("m_message6Label.Image")));
			this.m_message6Label.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_message6Label.ImageAlign")));
			this.m_message6Label.ImageIndex = ((int)(resources.GetObject("m_message6Label.ImageIndex")));
			this.m_message6Label.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_message6Label.ImeMode")));
			this.m_message6Label.Location = ((System.Drawing.Point)(resources.GetObject("m_message6Label.Location")));
			this.m_message6Label.Name = "m_message6Label";
			this.m_message6Label.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_message6Label.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_message6Label, ((bool)(resources.GetObject("m_message6Label.ShowHelp"))));
			this.m_message6Label.Size = ((System.Drawing.Size)(resources.GetObject("m_message6Label.Size")));
			this.m_message6Label.TabIndex = ((int)(resources.GetObject("m_message6Label.TabIndex")));
			this.m_message6Label.Text = resources.GetString("m_message6Label.Text");
			this.m_message6Label.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_message6Label.TextAlign")));
			this.m_message6Label.Visible = ((bool)(resources.GetObject("m_message6Label.Visible")));
			// 
			// m_message3Label
			// 
			this.m_message3Label.AccessibleDescription = resources.GetString("m_message3Label.AccessibleDescription");
			this.m_message3Label.AccessibleName = resources.GetString("m_message3Label.AccessibleName");
			this.m_message3Label.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_message3Label.Anchor")));
			this.m_message3Label.AutoSize = ((bool)(resources.GetObject("m_message3Label.AutoSize")));
			this.m_message3Label.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_message3Label.Dock")));
			this.m_message3Label.Enabled = ((bool)(resources.GetObject("m_message3Label.Enabled")));
			this.m_message3Label.Font = ((System.Drawing.Font)(resources.GetObject("m_message3Label.Font")));
			this.helpProvider.SetHelpKeyword(this.m_message3Label, resources.GetString("m_message3Label.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_message3Label, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_message3Label.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_message3Label, resources.GetString("m_message3Label.HelpString"));
			this.m_message3Label.Image = ((System.Drawing.Image)(resources.GetObject("m_message3Label.Image")));
			this.m_message3Label.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_message3Label.ImageAlign")));
			this.m_message3Label.ImageIndex = ((int)(resources.GetObject("m_message3Label.ImageIndex")));
			this.m_message3Label.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_message3Label.ImeMode")));
			this.m_message3Label.Location = ((System.Drawing.Point)(resources.GetObject("m_message3Label.Location")));
			this.m_message3Label.Name = "m_message3Label";
			this.m_message3Label.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_message3Label.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_message3Label, ((bool)(resources.GetObject("m_message3Label.ShowHelp"))));
			this.m_message3Label.Size = ((System.Drawing.Size)(resources.GetObject("m_message3Label.Size")));
			this.m_message3Label.TabIndex = ((int)(resources.GetObject("m_message3Label.TabIndex")));
			this.m_message3Label.Text = resources.GetString("m_message3Label.Text");
			this.m_message3Label.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_message3Label.TextAlign")));
			this.m_message3Label.UseMnemonic = false;
			this.m_message3Label.Visible = ((bool)(resources.GetObject("m_message3Label.Visible")));
			// 
			// m_message4Label
			// 
			this.m_message4Label.AccessibleDescription = resources.GetString("m_message4Label.AccessibleDescription");
			this.m_message4Label.AccessibleName = resources.GetString("m_message4Label.AccessibleName");
			this.m_message4Label.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_message4Label.Anchor")));
			this.m_message4Label.AutoSize = ((bool)(resources.GetObject("m_message4Label.AutoSize")));
			this.m_message4Label.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_message4Label.Dock")));
			this.m_message4Label.Enabled = ((bool)(resources.GetObject("m_message4Label.Enabled")));
			this.m_message4Label.Font = ((System.Drawing.Font)(resources.GetObject("m_message4Label.Font")));
			this.helpProvider.SetHelpKeyword(this.m_message4Label, resources.GetString("m_message4Label.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_message4Label, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_message4Label.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_message4Label, resources.GetString("m_message4Label.HelpString"));
			this.m_message4Label.Image = ((System.Drawing.Image)(resources.GetObject("m_message4Label.Image")));
			this.m_message4Label.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_message4Label.ImageAlign")));
			this.m_message4Label.ImageIndex = ((int)(resources.GetObject("m_message4Label.ImageIndex")));
			this.m_message4Label.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_message4Label.ImeMode")));
			this.m_message4Label.Location = ((System.Drawing.Point)(resources.GetObject("m_message4Label.Location")));
			this.m_message4Label.Name = "m_message4Label";
			this.m_message4Label.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_message4Label.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_message4Label, ((bool)(resources.GetObject("m_message4Label.ShowHelp"))));
			this.m_message4Label.Size = ((System.Drawing.Size)(resources.GetObject("m_message4Label.Size")));
			this.m_message4Label.TabIndex = ((int)(resources.GetObject("m_message4Label.TabIndex")));
			this.m_message4Label.Text = resources.GetString("m_message4Label.Text");
			this.m_message4Label.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_message4Label.TextAlign")));
			this.m_message4Label.Visible = ((bool)(resources.GetObject("m_message4Label.Visible")));
			// 
			// WelcomeSetupView
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.m_message4Label);
			this.Controls.Add(this.m_message3Label);
			this.Controls.Add(this.m_message6Label);
			this.Controls.Add(this.m_message5Label);
			this.Controls.Add(this.m_message2Label);
			this.DockPadding.All = 4;
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.helpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.helpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "WelcomeSetupView";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Controls.SetChildIndex(this.m_commandPanelGroupBox, 0);
			this.Controls.SetChildIndex(this.m_message2Label, 0);
			this.Controls.SetChildIndex(this.m_message5Label, 0);
			this.Controls.SetChildIndex(this.m_messageLabel, 0);
			this.Controls.SetChildIndex(this.m_wizardPictureBox, 0);
			this.Controls.SetChildIndex(this.m_titleLabel, 0);
			this.Controls.SetChildIndex(this.m_message6Label, 0);
			this.Controls.SetChildIndex(this.m_message3Label, 0);
			this.Controls.SetChildIndex(this.m_message4Label, 0);
			this.m_commandPanelGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
