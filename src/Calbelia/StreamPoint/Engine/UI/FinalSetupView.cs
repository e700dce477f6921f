/*
 * Defines a wizard page, derived from SetupView, that adds two labels whose text, layout and help
 * settings are loaded from the class's resources, and that enables both forward and backward
 * navigation.
 */
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Calbelia.StreamPoint.Core.UI;
using Calbelia.StreamPoint.Engine;

namespace Calbelia.StreamPoint.Engine.UI
{	
	public class FinalSetupView : SetupView
	{
		private System.Windows.Forms.Label m_message2Label;
		private System.Windows.Forms.Label m_message3Label;
		private System.ComponentModel.IContainer components = null;

		public FinalSetupView()
		{
			// Builds the labels and applies the resource values before the navigation flags below
			// are set.
			InitializeComponent();

			this.m_commandPanel.CanGoNext = true;
			this.m_commandPanel.CanGoPrevious = true;

			m_setupRequired = true;
		}

		// clean up any resources being used
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// Runs whether or not disposing is true, so the base class always gets to release its
			// own resources.
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		
		// Required method for designer support - do not modify
		// the contents of this method with the code editor
		private void InitializeComponent()
		{
            ResourceManager resources = new ResourceManager(typeof(FinalSetupView));
			this.m_message2Label = new System.Windows.Forms.Label();
			this.m_message3Label = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.m_wizardPictureBox)).BeginInit();
			this.m_commandPanelGroupBox.SuspendLayout();
			this.SuspendLayout();
			
			// m_messageLabel
			
			this.m_messageLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_messageLabel.Font")));
			this.m_messageLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_messageLabel.Location")));
			this.m_messageLabel.Name = "m_messageLabel";
			this.helpProvider.SetShowHelp(this.m_messageLabel, ((bool)(resources.GetObject("m_messageLabel.ShowHelp"))));
			this.m_messageLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_messageLabel.Size")));
			this.m_messageLabel.Text = resources.GetString("m_messageLabel.Text");
			// m_wizardPictureBox
			this.m_wizardPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("m_wizardPictureBox.Image")));
			this.m_wizardPictureBox.Name = "m_wizardPictureBox";
			this.helpProvider.SetShowHelp(this.m_wizardPictureBox, ((bool)(resources.GetObject("m_wizardPictureBox.ShowHelp"))));
			// m_titleLabel
			this.m_titleLabel.Name = "m_titleLabel";
			this.helpProvider.SetShowHelp(this.m_titleLabel, ((bool)(resources.GetObject("m_titleLabel.ShowHelp"))));
			this.m_titleLabel.Text = resources.GetString("m_titleLabel.Text");
			// m_commandPanelGroupBox
			this.m_commandPanelGroupBox.Name = "m_commandPanelGroupBox";
			this.helpProvider.SetShowHelp(this.m_commandPanelGroupBox, ((bool)(resources.GetObject("m_commandPanelGroupBox.ShowHelp"))));
			// m_commandPanel
			this.m_commandPanel.Name = "m_commandPanel";
			this.helpProvider.SetShowHelp(this.m_commandPanel, ((bool)(resources.GetObject("m_commandPanel.ShowHelp"))));
			// m_message2Label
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
			this.m_message2Label.Visible = ((bool)(resources.GetObject("m_message2Label.Visible")));
			// m_message3Label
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
			this.m_message3Label.Visible = ((bool)(resources.GetObject("m_message3Label.Visible")));
			// FinalSetupView
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.m_message3Label);
			this.Controls.Add(this.m_message2Label);
			this.DockPadding.All = 4;
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.helpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.helpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "FinalSetupView";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Controls.SetChildIndex(this.m_commandPanelGroupBox, 0);
			this.Controls.SetChildIndex(this.m_message2Label, 0);
			this.Controls.SetChildIndex(this.m_message3Label, 0);
			this.Controls.SetChildIndex(this.m_messageLabel, 0);
			this.Controls.SetChildIndex(this.m_wizardPictureBox, 0);
			this.Controls.SetChildIndex(this.m_titleLabel, 0);
			((System.ComponentModel.ISupportInitialize)(this.m_wizardPictureBox)).EndInit();
			this.m_commandPanelGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
