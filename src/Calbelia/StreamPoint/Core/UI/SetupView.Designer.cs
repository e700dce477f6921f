using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Calbelia.Diagnostics.Log;

namespace Calbelia.StreamPoint.Core.UI
{
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class SetupView : ViewBase
    {
        [Browsable(false)]
        public virtual bool IsSetupRequired
        {
        get { return m_setupRequired; }
        }

        [NonSerialized]
        private static Log Log = new Log();

        protected bool        m_setupRequired;

        protected System.Windows.Forms.Label m_messageLabel;
        protected System.Windows.Forms.PictureBox m_wizardPictureBox;
        protected System.Windows.Forms.Label m_titleLabel;
        protected internal System.Windows.Forms.GroupBox m_commandPanelGroupBox;
        protected internal CommandPanelBase m_commandPanel;
        protected System.Windows.Forms.PictureBox m_pictureBox = new System.Windows.Forms.PictureBox(), m_dockPictureBox = new System.Windows.Forms.PictureBox();
        private System.ComponentModel.IContainer components = null;

        public SetupView()
        {

            InitializeComponent();
            this.m_commandPanel.CanCancel = true;
            this.m_commandPanel.CanHelp  = true;
        }

        protected override void Dispose( bool disposing )
        {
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SetupView));
            this.m_messageLabel = new System.Windows.Forms.Label();
            this.m_wizardPictureBox = new System.Windows.Forms.PictureBox();
            this.m_titleLabel = new System.Windows.Forms.Label();
            this.m_commandPanelGroupBox = new System.Windows.Forms.GroupBox();
            this.m_commandPanel = new CommandPanelBase();
            this.m_commandPanelGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_messageLabel
            // 
            this.m_messageLabel.AccessibleDescription = resources.GetString("m_messageLabel.AccessibleDescription");
            this.m_messageLabel.AccessibleName = resources.GetString("m_messageLabel.AccessibleName");
            this.m_messageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_messageLabel.Anchor")));
            this.m_messageLabel.AutoSize = ((bool)(resources.GetObject("m_messageLabel.AutoSize")));
            this.m_messageLabel.CausesValidation = false;
            this.m_messageLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_messageLabel.Dock")));
            this.m_messageLabel.Enabled = ((bool)(resources.GetObject("m_messageLabel.Enabled")));
            this.m_messageLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_messageLabel.Font")));
            this.helpProvider.SetHelpKeyword(this.m_messageLabel, resources.GetString("m_messageLabel.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.m_messageLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_messageLabel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.m_messageLabel, resources.GetString("m_messageLabel.HelpString"));
            this.m_messageLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_messageLabel.Image")));
            this.m_messageLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_messageLabel.ImageAlign")));
            this.m_messageLabel.ImageIndex = ((int)(resources.GetObject("m_messageLabel.ImageIndex")));
            this.m_messageLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_messageLabel.ImeMode")));
            this.m_messageLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_messageLabel.Location")));
            this.m_messageLabel.Name = "m_messageLabel";
            this.m_messageLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_messageLabel.RightToLeft")));
            this.helpProvider.SetShowHelp(this.m_messageLabel, ((bool)(resources.GetObject("m_messageLabel.ShowHelp"))));
            this.m_messageLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_messageLabel.Size")));
            this.m_messageLabel.TabIndex = ((int)(resources.GetObject("m_messageLabel.TabIndex")));
            this.m_messageLabel.Text = resources.GetString("m_messageLabel.Text");
            this.m_messageLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_messageLabel.TextAlign")));
            this.m_messageLabel.UseMnemonic = false;
            this.m_messageLabel.Visible = ((bool)(resources.GetObject("m_messageLabel.Visible")));
            // 
            // m_wizardPictureBox
            // 
            this.m_wizardPictureBox.AccessibleDescription = resources.GetString("m_wizardPictureBox.AccessibleDescription");
            this.m_wizardPictureBox.AccessibleName = resources.GetString("m_wizardPictureBox.AccessibleName");
            this.m_wizardPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_wizardPictureBox.Anchor")));
            this.m_wizardPictureBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_wizardPictureBox.BackgroundImage")));
            this.m_wizardPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_wizardPictureBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_wizardPictureBox.Dock")));
            this.m_wizardPictureBox.Enabled = ((bool)(resources.GetObject("m_wizardPictureBox.Enabled")));
            this.m_wizardPictureBox.Font = ((System.Drawing.Font)(resources.GetObject("m_wizardPictureBox.Font")));
            this.helpProvider.SetHelpKeyword(this.m_wizardPictureBox, resources.GetString("m_wizardPictureBox.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.m_wizardPictureBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_wizardPictureBox.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.m_wizardPictureBox, resources.GetString("m_wizardPictureBox.HelpString"));
            this.m_wizardPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("m_wizardPictureBox.Image")));
            this.m_wizardPictureBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_wizardPictureBox.ImeMode")));
            this.m_wizardPictureBox.Location = ((System.Drawing.Point)(resources.GetObject("m_wizardPictureBox.Location")));
            this.m_wizardPictureBox.Name = "m_wizardPictureBox";
            this.m_wizardPictureBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_wizardPictureBox.RightToLeft")));
            this.helpProvider.SetShowHelp(this.m_wizardPictureBox, ((bool)(resources.GetObject("m_wizardPictureBox.ShowHelp"))));
            this.m_wizardPictureBox.Size = ((System.Drawing.Size)(resources.GetObject("m_wizardPictureBox.Size")));
            this.m_wizardPictureBox.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("m_wizardPictureBox.SizeMode")));
            this.m_wizardPictureBox.TabIndex = ((int)(resources.GetObject("m_wizardPictureBox.TabIndex")));
            this.m_wizardPictureBox.TabStop = false;
            this.m_wizardPictureBox.Text = resources.GetString("m_wizardPictureBox.Text");
            this.m_wizardPictureBox.Visible = ((bool)(resources.GetObject("m_wizardPictureBox.Visible")));
            // 
            // m_titleLabel
            // 
            this.m_titleLabel.AccessibleDescription = resources.GetString("m_titleLabel.AccessibleDescription");
            this.m_titleLabel.AccessibleName = resources.GetString("m_titleLabel.AccessibleName");
            this.m_titleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_titleLabel.Anchor")));
            this.m_titleLabel.AutoSize = ((bool)(resources.GetObject("m_titleLabel.AutoSize")));
            this.m_titleLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_titleLabel.Dock")));
            this.m_titleLabel.Enabled = ((bool)(resources.GetObject("m_titleLabel.Enabled")));
            this.m_titleLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_titleLabel.Font")));
            this.helpProvider.SetHelpKeyword(this.m_titleLabel, resources.GetString("m_titleLabel.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.m_titleLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_titleLabel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.m_titleLabel, resources.GetString("m_titleLabel.HelpString"));
            this.m_titleLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_titleLabel.Image")));
            this.m_titleLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_titleLabel.ImageAlign")));
            this.m_titleLabel.ImageIndex = ((int)(resources.GetObject("m_titleLabel.ImageIndex")));
            this.m_titleLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_titleLabel.ImeMode")));
            this.m_titleLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_titleLabel.Location")));
            this.m_titleLabel.Name = "m_titleLabel";
            this.m_titleLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_titleLabel.RightToLeft")));
            this.helpProvider.SetShowHelp(this.m_titleLabel, ((bool)(resources.GetObject("m_titleLabel.ShowHelp"))));
            this.m_titleLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_titleLabel.Size")));
            this.m_titleLabel.TabIndex = ((int)(resources.GetObject("m_titleLabel.TabIndex")));
            this.m_titleLabel.Text = resources.GetString("m_titleLabel.Text");
            this.m_titleLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_titleLabel.TextAlign")));
            this.m_titleLabel.Visible = ((bool)(resources.GetObject("m_titleLabel.Visible")));
            // 
            // m_commandPanelGroupBox
            // 
            this.m_commandPanelGroupBox.AccessibleDescription = resources.GetString("m_commandPanelGroupBox.AccessibleDescription");
            this.m_commandPanelGroupBox.AccessibleName = resources.GetString("m_commandPanelGroupBox.AccessibleName");
            this.m_commandPanelGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_commandPanelGroupBox.Anchor")));
            this.m_commandPanelGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_commandPanelGroupBox.BackgroundImage")));
            this.m_commandPanelGroupBox.Controls.Add(this.m_commandPanel);
            this.m_commandPanelGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_commandPanelGroupBox.Dock")));
            this.m_commandPanelGroupBox.Enabled = ((bool)(resources.GetObject("m_commandPanelGroupBox.Enabled")));
            this.m_commandPanelGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("m_commandPanelGroupBox.Font")));
            this.helpProvider.SetHelpKeyword(this.m_commandPanelGroupBox, resources.GetString("m_commandPanelGroupBox.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.m_commandPanelGroupBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_commandPanelGroupBox.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.m_commandPanelGroupBox, resources.GetString("m_commandPanelGroupBox.HelpString"));
            this.m_commandPanelGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_commandPanelGroupBox.ImeMode")));
            this.m_commandPanelGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("m_commandPanelGroupBox.Location")));
            this.m_commandPanelGroupBox.Name = "m_commandPanelGroupBox";
            this.m_commandPanelGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_commandPanelGroupBox.RightToLeft")));
            this.helpProvider.SetShowHelp(this.m_commandPanelGroupBox, ((bool)(resources.GetObject("m_commandPanelGroupBox.ShowHelp"))));
            this.m_commandPanelGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("m_commandPanelGroupBox.Size")));
            this.m_commandPanelGroupBox.TabIndex = ((int)(resources.GetObject("m_commandPanelGroupBox.TabIndex")));
            this.m_commandPanelGroupBox.TabStop = false;
            this.m_commandPanelGroupBox.Text = resources.GetString("m_commandPanelGroupBox.Text");
            this.m_commandPanelGroupBox.Visible = ((bool)(resources.GetObject("m_commandPanelGroupBox.Visible")));
            // 
            // m_commandPanel
            // 
            this.m_commandPanel.AcceptButton = null;
            this.m_commandPanel.AccessibleDescription = resources.GetString("m_commandPanel.AccessibleDescription");
            this.m_commandPanel.AccessibleName = resources.GetString("m_commandPanel.AccessibleName");
            this.m_commandPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_commandPanel.Anchor")));
            this.m_commandPanel.AutoScroll = ((bool)(resources.GetObject("m_commandPanel.AutoScroll")));
            this.m_commandPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_commandPanel.AutoScrollMargin")));
            this.m_commandPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_commandPanel.AutoScrollMinSize")));
            this.m_commandPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_commandPanel.BackgroundImage")));
            this.m_commandPanel.CanCancel = false;
            this.m_commandPanel.CanGoNext = false;
            this.m_commandPanel.CanGoPrevious = false;
            this.m_commandPanel.CanHelp = false;
            this.m_commandPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_commandPanel.Dock")));
            this.m_commandPanel.Enabled = ((bool)(resources.GetObject("m_commandPanel.Enabled")));
            this.m_commandPanel.Font = ((System.Drawing.Font)(resources.GetObject("m_commandPanel.Font")));
            this.helpProvider.SetHelpKeyword(this.m_commandPanel, resources.GetString("m_commandPanel.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.m_commandPanel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_commandPanel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.m_commandPanel, resources.GetString("m_commandPanel.HelpString"));
            this.m_commandPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_commandPanel.ImeMode")));
            this.m_commandPanel.Location = ((System.Drawing.Point)(resources.GetObject("m_commandPanel.Location")));
            this.m_commandPanel.Name = "m_commandPanel";
            this.m_commandPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_commandPanel.RightToLeft")));
            this.helpProvider.SetShowHelp(this.m_commandPanel, ((bool)(resources.GetObject("m_commandPanel.ShowHelp"))));
            this.m_commandPanel.Size = ((System.Drawing.Size)(resources.GetObject("m_commandPanel.Size")));
            this.m_commandPanel.TabIndex = ((int)(resources.GetObject("m_commandPanel.TabIndex")));
            this.m_commandPanel.Visible = ((bool)(resources.GetObject("m_commandPanel.Visible")));
            // 
            // SetupView
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.m_wizardPictureBox);
            this.Controls.Add(this.m_commandPanelGroupBox);
            this.Controls.Add(this.m_titleLabel);
            this.Controls.Add(this.m_messageLabel);
            this.DockPadding.All = 4;
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.helpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.helpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "SetupView";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.m_commandPanelGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        public void SetCommandPanel( CommandPanelBase newCommandPanel )
        {
            Log.LogInfo("SetCommandPanel");
            m_commandPanelGroupBox.Controls.Remove( m_commandPanel );
            newCommandPanel.Bounds          = m_commandPanel.Bounds;
            newCommandPanel.Anchor          = m_commandPanel.Anchor;
            newCommandPanel.CanCancel       = m_commandPanel.CanCancel;
            newCommandPanel.CanGoNext       = m_commandPanel.CanGoNext;
            newCommandPanel.CanGoPrevious   = m_commandPanel.CanGoPrevious;
            newCommandPanel.CanHelp         = m_commandPanel.CanHelp;
            m_commandPanel                  = newCommandPanel;
            m_commandPanelGroupBox.Controls.Add( m_commandPanel );
        }

        public override void OnEnter()
        {
            base.OnEnter();
            m_commandPanelGroupBox.BringToFront();
            m_commandPanelGroupBox.Refresh();
        }
    }
}
