/*
 * Shows a setup page, built on SetupView, that reports hardware state through a status label and
 * an icon inside a group box. Localized resources supply the layout and the icons. The constructor
 * then sets inherited navigation and setup flags. UpdateStatus, open to derived classes, changes
 * the text and picks the icon for a HardwareStatus value.
 */
using System.ComponentModel;
using System.Drawing;

using System.Windows.Forms;

using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Core.UI;

namespace Calbelia.StreamPoint.Device.MediaRemote.UI
{
    /// <summary>
    /// User interface for configuring the Media Remote hardware on the host computer.
    /// </summary>
    class HardwareSetupView : SetupView
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public HardwareSetupView()
        {
            // Runs first so every status control exists before UpdateStatus can be called.
            InitializeComponent();

            m_commandPanel.CanGoPrevious = true;
            m_setupRequired = true;
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    // The status image list was created with this container, so disposing the
                    // container also disposes it.
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(HardwareSetupView));
            this.m_statusImageList = new System.Windows.Forms.ImageList(this.components);
            this.m_message3Label = new System.Windows.Forms.Label();
            this.m_statusGroupBox = new System.Windows.Forms.GroupBox();
            this.m_statusMessageLabel = new System.Windows.Forms.Label();
            this.m_statusPictureBox = new System.Windows.Forms.PictureBox();
            this.m_commandPanelGroupBox.SuspendLayout();
            this.m_statusGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_messageLabel
            // 
            this.m_messageLabel.AccessibleDescription = resources.GetString("m_messageLabel.AccessibleDescription");
            this.m_messageLabel.AccessibleName = resources.GetString("m_messageLabel.AccessibleName");
            this.m_messageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_messageLabel.Anchor")));
            this.m_messageLabel.AutoSize = ((bool)(resources.GetObject("m_messageLabel.AutoSize")));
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
            this.m_messageLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_messageLabel.TextAlign")));
            this.m_messageLabel.Visible = ((bool)(resources.GetObject("m_messageLabel.Visible")));
            // 
            // m_wizardPictureBox
            // 
            this.m_wizardPictureBox.AccessibleDescription = resources.GetString("m_wizardPictureBox.AccessibleDescription");
            this.m_wizardPictureBox.AccessibleName = resources.GetString("m_wizardPictureBox.AccessibleName");
            this.m_wizardPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_wizardPictureBox.Anchor")));
            this.m_wizardPictureBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_wizardPictureBox.BackgroundImage")));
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
            this.m_titleLabel.BackColor = System.Drawing.Color.Transparent;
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
            this.m_titleLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_titleLabel.TextAlign")));
            this.m_titleLabel.Visible = ((bool)(resources.GetObject("m_titleLabel.Visible")));
            // 
            // m_commandPanelGroupBox
            // 
            this.m_commandPanelGroupBox.AccessibleDescription = resources.GetString("m_commandPanelGroupBox.AccessibleDescription");
            this.m_commandPanelGroupBox.AccessibleName = resources.GetString("m_commandPanelGroupBox.AccessibleName");
            this.m_commandPanelGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_commandPanelGroupBox.Anchor")));
            this.m_commandPanelGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_commandPanelGroupBox.BackgroundImage")));
            this.m_commandPanelGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_commandPanelGroupBox.Dock")));
            this.m_commandPanelGroupBox.Enabled = ((bool)(resources.GetObject("m_commandPanelGroupBox.Enabled")));
            this.m_commandPanelGroupBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_commandPanelGroupBox.FlatStyle")));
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
            this.m_commandPanel.AccessibleDescription = resources.GetString("m_commandPanel.AccessibleDescription");
            this.m_commandPanel.AccessibleName = resources.GetString("m_commandPanel.AccessibleName");
            this.m_commandPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_commandPanel.Anchor")));
            this.m_commandPanel.AutoScroll = ((bool)(resources.GetObject("m_commandPanel.AutoScroll")));
            this.m_commandPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_commandPanel.AutoScrollMargin")));
            this.m_commandPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_commandPanel.AutoScrollMinSize")));
            this.m_commandPanel.BackColor = System.Drawing.Color.Transparent;
            this.m_commandPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_commandPanel.BackgroundImage")));
            this.m_commandPanel.DockPadding.All = 4;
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
            // m_statusImageList
            // 
            this.m_statusImageList.ImageSize = ((System.Drawing.Size)(resources.GetObject("m_statusImageList.ImageSize")));
            this.m_statusImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_statusImageList.ImageStream")));
            this.m_statusImageList.TransparentColor = System.Drawing.Color.Transparent;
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
            this.m_message3Label.Visible = ((bool)(resources.GetObject("m_message3Label.Visible")));
            // 
            // m_statusGroupBox
            // 
            this.m_statusGroupBox.AccessibleDescription = resources.GetString("m_statusGroupBox.AccessibleDescription");
            this.m_statusGroupBox.AccessibleName = resources.GetString("m_statusGroupBox.AccessibleName");
            this.m_statusGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_statusGroupBox.Anchor")));
            this.m_statusGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_statusGroupBox.BackgroundImage")));
            this.m_statusGroupBox.Controls.Add(this.m_statusMessageLabel);
            this.m_statusGroupBox.Controls.Add(this.m_statusPictureBox);
            this.m_statusGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_statusGroupBox.Dock")));
            this.m_statusGroupBox.Enabled = ((bool)(resources.GetObject("m_statusGroupBox.Enabled")));
            this.m_statusGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_statusGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("m_statusGroupBox.Font")));
            this.helpProvider.SetHelpKeyword(this.m_statusGroupBox, resources.GetString("m_statusGroupBox.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.m_statusGroupBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_statusGroupBox.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.m_statusGroupBox, resources.GetString("m_statusGroupBox.HelpString"));
            this.m_statusGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_statusGroupBox.ImeMode")));
            this.m_statusGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("m_statusGroupBox.Location")));
            this.m_statusGroupBox.Name = "m_statusGroupBox";
            this.m_statusGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_statusGroupBox.RightToLeft")));
            this.helpProvider.SetShowHelp(this.m_statusGroupBox, ((bool)(resources.GetObject("m_statusGroupBox.ShowHelp"))));
            this.m_statusGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("m_statusGroupBox.Size")));
            this.m_statusGroupBox.TabIndex = ((int)(resources.GetObject("m_statusGroupBox.TabIndex")));
            this.m_statusGroupBox.TabStop = false;
            this.m_statusGroupBox.Text = resources.GetString("m_statusGroupBox.Text");
            this.m_statusGroupBox.Visible = ((bool)(resources.GetObject("m_statusGroupBox.Visible")));
            // 
            // m_statusMessageLabel
            // 
            this.m_statusMessageLabel.AccessibleDescription = resources.GetString("m_statusMessageLabel.AccessibleDescription");
            this.m_statusMessageLabel.AccessibleName = resources.GetString("m_statusMessageLabel.AccessibleName");
            this.m_statusMessageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_statusMessageLabel.Anchor")));
            this.m_statusMessageLabel.AutoSize = ((bool)(resources.GetObject("m_statusMessageLabel.AutoSize")));
            this.m_statusMessageLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_statusMessageLabel.Dock")));
            this.m_statusMessageLabel.Enabled = ((bool)(resources.GetObject("m_statusMessageLabel.Enabled")));
            this.m_statusMessageLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_statusMessageLabel.Font")));
            this.helpProvider.SetHelpKeyword(this.m_statusMessageLabel, resources.GetString("m_statusMessageLabel.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.m_statusMessageLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_statusMessageLabel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.m_statusMessageLabel, resources.GetString("m_statusMessageLabel.HelpString"));
            this.m_statusMessageLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_statusMessageLabel.Image")));
            this.m_statusMessageLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_statusMessageLabel.ImageAlign")));
            this.m_statusMessageLabel.ImageIndex = ((int)(resources.GetObject("m_statusMessageLabel.ImageIndex")));
            this.m_statusMessageLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_statusMessageLabel.ImeMode")));
            this.m_statusMessageLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_statusMessageLabel.Location")));
            this.m_statusMessageLabel.Name = "m_statusMessageLabel";
            this.m_statusMessageLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_statusMessageLabel.RightToLeft")));
            this.helpProvider.SetShowHelp(this.m_statusMessageLabel, ((bool)(resources.GetObject("m_statusMessageLabel.ShowHelp"))));
            this.m_statusMessageLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_statusMessageLabel.Size")));
            this.m_statusMessageLabel.TabIndex = ((int)(resources.GetObject("m_statusMessageLabel.TabIndex")));
            this.m_statusMessageLabel.Text = resources.GetString("m_statusMessageLabel.Text");
            this.m_statusMessageLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_statusMessageLabel.TextAlign")));
            this.m_statusMessageLabel.Visible = ((bool)(resources.GetObject("m_statusMessageLabel.Visible")));
            // 
            // m_statusPictureBox
            // 
            this.m_statusPictureBox.AccessibleDescription = resources.GetString("m_statusPictureBox.AccessibleDescription");
            this.m_statusPictureBox.AccessibleName = resources.GetString("m_statusPictureBox.AccessibleName");
            this.m_statusPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_statusPictureBox.Anchor")));
            this.m_statusPictureBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_statusPictureBox.BackgroundImage")));
            this.m_statusPictureBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_statusPictureBox.Dock")));
            this.m_statusPictureBox.Enabled = ((bool)(resources.GetObject("m_statusPictureBox.Enabled")));
            this.m_statusPictureBox.Font = ((System.Drawing.Font)(resources.GetObject("m_statusPictureBox.Font")));
            this.helpProvider.SetHelpKeyword(this.m_statusPictureBox, resources.GetString("m_statusPictureBox.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.m_statusPictureBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_statusPictureBox.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.m_statusPictureBox, resources.GetString("m_statusPictureBox.HelpString"));
            this.m_statusPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("m_statusPictureBox.Image")));
            this.m_statusPictureBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_statusPictureBox.ImeMode")));
            this.m_statusPictureBox.Location = ((System.Drawing.Point)(resources.GetObject("m_statusPictureBox.Location")));
            this.m_statusPictureBox.Name = "m_statusPictureBox";
            this.m_statusPictureBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_statusPictureBox.RightToLeft")));
            this.helpProvider.SetShowHelp(this.m_statusPictureBox, ((bool)(resources.GetObject("m_statusPictureBox.ShowHelp"))));
            this.m_statusPictureBox.Size = ((System.Drawing.Size)(resources.GetObject("m_statusPictureBox.Size")));
            this.m_statusPictureBox.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("m_statusPictureBox.SizeMode")));
            this.m_statusPictureBox.TabIndex = ((int)(resources.GetObject("m_statusPictureBox.TabIndex")));
            this.m_statusPictureBox.TabStop = false;
            this.m_statusPictureBox.Text = resources.GetString("m_statusPictureBox.Text");
            this.m_statusPictureBox.Visible = ((bool)(resources.GetObject("m_statusPictureBox.Visible")));
            // 
            // HardwareSetupView
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.m_message3Label);
            this.Controls.Add(this.m_statusGroupBox);
            this.DockPadding.All = 4;
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.helpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.helpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "HardwareSetupView";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.Controls.SetChildIndex(this.m_commandPanelGroupBox, 0);
            this.Controls.SetChildIndex(this.m_statusGroupBox, 0);
            this.Controls.SetChildIndex(this.m_wizardPictureBox, 0);
            this.Controls.SetChildIndex(this.m_titleLabel, 0);
            this.Controls.SetChildIndex(this.m_message3Label, 0);
            this.Controls.SetChildIndex(this.m_messageLabel, 0);
            this.m_commandPanelGroupBox.ResumeLayout(false);
            this.m_statusGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region User Interface Methods

        /// <summary>
        /// Update the user interface to indicate the current hardware status
        /// </summary>
        /// <param name="message">A message describing the status of the hardware</param>
        /// <param name="status">One of the HardwareStatus enumerators</param>
        protected void UpdateStatus(string message, HardwareStatus status)
        {
            m_statusMessageLabel.Text = message;
            // The enum value is used directly as the image index: NotConnected 0, Connected 1,
            // NotSupported 2. The image list must therefore hold its icons in that order, and an
            // index past the list's end throws.
            m_statusPictureBox.Image = m_statusImageList.Images[(int)status];
        }

        #endregion

        #region Variables

        /// <summary>
        /// Each value's position doubles as an index into m_statusImageList, so reordering or
        /// inserting values changes which icon is shown.
        /// </summary>
        protected enum HardwareStatus
        {
            NotConnected,
            Connected,
            NotSupported
        }

        /// <summary>
        /// Its icons are loaded from resources, and it is owned by components, so Dispose frees it.
        /// </summary>
        private System.Windows.Forms.ImageList m_statusImageList;

        protected System.Windows.Forms.Label m_message3Label;
        protected System.Windows.Forms.PictureBox m_statusPictureBox;
        protected System.Windows.Forms.Label m_statusMessageLabel;
        protected System.Windows.Forms.GroupBox m_statusGroupBox;

        private System.ComponentModel.IContainer components = null;
        #endregion
    }
}
