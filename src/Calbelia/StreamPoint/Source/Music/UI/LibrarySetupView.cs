/*
 * A wizard step that lets the user choose which of four music applications, fetched from the music
 * component by id, have their libraries aggregated. On entry it resets the four check boxes and
 * fills each from its application's availability and aggregation mode, storing the application in
 * the box's Tag. On leave it writes each enabled box back as an aggregation mode and marks the
 * dialog as configured. While the step is shown, Next stays enabled as long as at least one box is
 * checked. OnEnter must run before OnLeave, because SaveSettings reads the application from the
 * Tag that LoadSettings sets.
 */
using System;
using Calbelia.StreamPoint.Core.UI;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Engine;
using Calbelia.StreamPoint.Source.Engine;
using System.Windows.Forms;

namespace Calbelia.StreamPoint.Source.Music.UI
{
    /// <summary>
    /// Summary description for LibrarySetupView.
    /// </summary>
    internal class LibrarySetupView : SetupView
    {
        #region initialization methods
        /// <summary>
        /// Holds the source of the four applications. Only the two-argument constructor assigns it,
        /// and both OnEnter and OnLeave dereference it.
        /// </summary>
        private IMusic m_musicComponent;
        private ISoundController m_soundController; // control to enable \ disable local pc playback
        private CheckBox m_fileSystemCheckBox;
        private Label m_message3Label;
        private Label m_message4Label;
        private System.Windows.Forms.CheckBox m_iTunesCheckBox;
        private System.Windows.Forms.CheckBox m_musicMatchCheckBox;
        private System.Windows.Forms.CheckBox m_windowsMediaPlayerCheckBox;
        /// <summary>
        /// Each label pairs with one box in ShowMusicLibraries: lbl1 with Windows Media Player,
        /// lbl2 with iTunes and lbl3 with MusicMatch. The file system box has no label.
        /// </summary>
        private System.Windows.Forms.Label lbl1LibraryNotInstalledMessage;
        private System.Windows.Forms.Label lbl2LibraryNotInstalledMessage;
        private System.Windows.Forms.Label lbl3LibraryNotInstalledMessage;

        /// <summary>
        /// Initializes a new instance of the <see cref="LibrarySetupView"/> class.
        /// </summary>
        public LibrarySetupView()
        {
            InitializeComponent();
        }

        public LibrarySetupView(IMusic musicComponent, ISoundController soundController)
            : this()
        {
            m_musicComponent = musicComponent;
            m_soundController = soundController;
            m_setupRequired = true;
            // Enables the Back button for this step.
            m_commandPanel.CanGoPrevious = true;
        }

        private System.ComponentModel.IContainer components = null;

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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LibrarySetupView));
			this.m_iTunesCheckBox = new System.Windows.Forms.CheckBox(); 
			this.m_musicMatchCheckBox = new System.Windows.Forms.CheckBox(); 
			this.m_windowsMediaPlayerCheckBox = new System.Windows.Forms.CheckBox(); 
			this.m_message3Label = new System.Windows.Forms.Label(); 
			this.m_fileSystemCheckBox = new System.Windows.Forms.CheckBox(); 
			this.m_message4Label = new System.Windows.Forms.Label(); 
			this.lbl1LibraryNotInstalledMessage = new System.Windows.Forms.Label(); 
			this.lbl2LibraryNotInstalledMessage = new System.Windows.Forms.Label(); 
			this.lbl3LibraryNotInstalledMessage = new System.Windows.Forms.Label(); 
			this.m_commandPanelGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_messageLabel
			// 
			((System.Windows.Forms.Control)(this.m_messageLabel)).Font = ((System.Drawing.Font)(resources.GetObject("m_messageLabel.Font")));
			this.m_messageLabel.Name = "m_messageLabel";
			this.helpProvider.SetShowHelp(this.m_messageLabel, ((bool)(resources.GetObject("m_messageLabel.ShowHelp"))));
			((System.Windows.Forms.Control)(this.m_messageLabel)).Size = ((System.Drawing.Size)(resources.GetObject("m_messageLabel.Size")));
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
			this.m_commandPanel.TabIndex = ((int)(resources.GetObject("m_commandPanel.TabIndex")));
			// 
			// m_iTunesCheckBox
			// 
			((System.Windows.Forms.Control)(this.m_iTunesCheckBox)).AccessibleDescription = resources.GetString("m_iTunesCheckBox.AccessibleDescription");
			((System.Windows.Forms.Control)(this.m_iTunesCheckBox)).AccessibleName = resources.GetString("m_iTunesCheckBox.AccessibleName");
			((System.Windows.Forms.Control)(this.m_iTunesCheckBox)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_iTunesCheckBox.Anchor")));
			this.m_iTunesCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_iTunesCheckBox.Appearance")));
			((System.Windows.Forms.Control)(this.m_iTunesCheckBox)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_iTunesCheckBox.BackgroundImage")));
			this.m_iTunesCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_iTunesCheckBox.CheckAlign")));
			((System.Windows.Forms.Control)(this.m_iTunesCheckBox)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_iTunesCheckBox.Dock")));
			((System.Windows.Forms.Control)(this.m_iTunesCheckBox)).Enabled = ((bool)(resources.GetObject("m_iTunesCheckBox.Enabled")));
			((System.Windows.Forms.ButtonBase)(this.m_iTunesCheckBox)).FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_iTunesCheckBox.FlatStyle")));
			((System.Windows.Forms.Control)(this.m_iTunesCheckBox)).Font = ((System.Drawing.Font)(resources.GetObject("m_iTunesCheckBox.Font")));
			this.helpProvider.SetHelpKeyword(this.m_iTunesCheckBox, resources.GetString("m_iTunesCheckBox.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_iTunesCheckBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_iTunesCheckBox.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_iTunesCheckBox, resources.GetString("m_iTunesCheckBox.HelpString"));
			((System.Windows.Forms.ButtonBase)(this.m_iTunesCheckBox)).Image = ((System.Drawing.Image)(resources.GetObject("m_iTunesCheckBox.Image")));
			((System.Windows.Forms.ButtonBase)(this.m_iTunesCheckBox)).ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_iTunesCheckBox.ImageAlign")));
			((System.Windows.Forms.ButtonBase)(this.m_iTunesCheckBox)).ImageIndex = ((int)(resources.GetObject("m_iTunesCheckBox.ImageIndex")));
			((System.Windows.Forms.ButtonBase)(this.m_iTunesCheckBox)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_iTunesCheckBox.ImeMode")));
			((System.Windows.Forms.Control)(this.m_iTunesCheckBox)).Location = ((System.Drawing.Point)(resources.GetObject("m_iTunesCheckBox.Location")));
			this.m_iTunesCheckBox.Name = "m_iTunesCheckBox";
			((System.Windows.Forms.Control)(this.m_iTunesCheckBox)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_iTunesCheckBox.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_iTunesCheckBox, ((bool)(resources.GetObject("m_iTunesCheckBox.ShowHelp"))));
			((System.Windows.Forms.Control)(this.m_iTunesCheckBox)).Size = ((System.Drawing.Size)(resources.GetObject("m_iTunesCheckBox.Size")));
			((System.Windows.Forms.Control)(this.m_iTunesCheckBox)).TabIndex = ((int)(resources.GetObject("m_iTunesCheckBox.TabIndex")));
			((System.Windows.Forms.Control)(this.m_iTunesCheckBox)).Text = resources.GetString("m_iTunesCheckBox.Text");
			((System.Windows.Forms.ButtonBase)(this.m_iTunesCheckBox)).TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_iTunesCheckBox.TextAlign")));
			((System.Windows.Forms.Control)(this.m_iTunesCheckBox)).Visible = ((bool)(resources.GetObject("m_iTunesCheckBox.Visible")));
			this.m_iTunesCheckBox.CheckedChanged += new System.EventHandler(this.OnCheckChanged);
			// 
			// m_musicMatchCheckBox
			// 
			((System.Windows.Forms.Control)(this.m_musicMatchCheckBox)).AccessibleDescription = resources.GetString("m_musicMatchCheckBox.AccessibleDescription");
			((System.Windows.Forms.Control)(this.m_musicMatchCheckBox)).AccessibleName = resources.GetString("m_musicMatchCheckBox.AccessibleName");
			((System.Windows.Forms.Control)(this.m_musicMatchCheckBox)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_musicMatchCheckBox.Anchor")));
			this.m_musicMatchCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_musicMatchCheckBox.Appearance")));
			((System.Windows.Forms.Control)(this.m_musicMatchCheckBox)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_musicMatchCheckBox.BackgroundImage")));
			this.m_musicMatchCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_musicMatchCheckBox.CheckAlign")));
			((System.Windows.Forms.Control)(this.m_musicMatchCheckBox)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_musicMatchCheckBox.Dock")));
			((System.Windows.Forms.Control)(this.m_musicMatchCheckBox)).Enabled = ((bool)(resources.GetObject("m_musicMatchCheckBox.Enabled")));
			((System.Windows.Forms.ButtonBase)(this.m_musicMatchCheckBox)).FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_musicMatchCheckBox.FlatStyle")));
			((System.Windows.Forms.Control)(this.m_musicMatchCheckBox)).Font = ((System.Drawing.Font)(resources.GetObject("m_musicMatchCheckBox.Font")));
			this.helpProvider.SetHelpKeyword(this.m_musicMatchCheckBox, resources.GetString("m_musicMatchCheckBox.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_musicMatchCheckBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_musicMatchCheckBox.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_musicMatchCheckBox, resources.GetString("m_musicMatchCheckBox.HelpString"));
			((System.Windows.Forms.ButtonBase)(this.m_musicMatchCheckBox)).Image = ((System.Drawing.Image)(resources.GetObject("m_musicMatchCheckBox.Image")));
			((System.Windows.Forms.ButtonBase)(this.m_musicMatchCheckBox)).ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_musicMatchCheckBox.ImageAlign")));
			((System.Windows.Forms.ButtonBase)(this.m_musicMatchCheckBox)).ImageIndex = ((int)(resources.GetObject("m_musicMatchCheckBox.ImageIndex")));
			((System.Windows.Forms.ButtonBase)(this.m_musicMatchCheckBox)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_musicMatchCheckBox.ImeMode")));
			((System.Windows.Forms.Control)(this.m_musicMatchCheckBox)).Location = ((System.Drawing.Point)(resources.GetObject("m_musicMatchCheckBox.Location")));
			this.m_musicMatchCheckBox.Name = "m_musicMatchCheckBox";
			((System.Windows.Forms.Control)(this.m_musicMatchCheckBox)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_musicMatchCheckBox.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_musicMatchCheckBox, ((bool)(resources.GetObject("m_musicMatchCheckBox.ShowHelp"))));
			((System.Windows.Forms.Control)(this.m_musicMatchCheckBox)).Size = ((System.Drawing.Size)(resources.GetObject("m_musicMatchCheckBox.Size")));
			((System.Windows.Forms.Control)(this.m_musicMatchCheckBox)).TabIndex = ((int)(resources.GetObject("m_musicMatchCheckBox.TabIndex")));
			((System.Windows.Forms.Control)(this.m_musicMatchCheckBox)).Text = resources.GetString("m_musicMatchCheckBox.Text");
			((System.Windows.Forms.ButtonBase)(this.m_musicMatchCheckBox)).TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_musicMatchCheckBox.TextAlign")));
			((System.Windows.Forms.Control)(this.m_musicMatchCheckBox)).Visible = ((bool)(resources.GetObject("m_musicMatchCheckBox.Visible")));
			this.m_musicMatchCheckBox.CheckedChanged += new System.EventHandler(this.OnCheckChanged);
			// 
			// m_windowsMediaPlayerCheckBox
			// 
			((System.Windows.Forms.Control)(this.m_windowsMediaPlayerCheckBox)).AccessibleDescription = resources.GetString("m_windowsMediaPlayerCheckBox.AccessibleDescription");
			((System.Windows.Forms.Control)(this.m_windowsMediaPlayerCheckBox)).AccessibleName = resources.GetString("m_windowsMediaPlayerCheckBox.AccessibleName");
			((System.Windows.Forms.Control)(this.m_windowsMediaPlayerCheckBox)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_windowsMediaPlayerCheckBox.Anchor")));
			this.m_windowsMediaPlayerCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_windowsMediaPlayerCheckBox.Appearance")));
			((System.Windows.Forms.Control)(this.m_windowsMediaPlayerCheckBox)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_windowsMediaPlayerCheckBox.BackgroundImage")));
			this.m_windowsMediaPlayerCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_windowsMediaPlayerCheckBox.CheckAlign")));
			((System.Windows.Forms.Control)(this.m_windowsMediaPlayerCheckBox)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_windowsMediaPlayerCheckBox.Dock")));
			((System.Windows.Forms.Control)(this.m_windowsMediaPlayerCheckBox)).Enabled = ((bool)(resources.GetObject("m_windowsMediaPlayerCheckBox.Enabled")));
			((System.Windows.Forms.ButtonBase)(this.m_windowsMediaPlayerCheckBox)).FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_windowsMediaPlayerCheckBox.FlatStyle")));
			((System.Windows.Forms.Control)(this.m_windowsMediaPlayerCheckBox)).Font = ((System.Drawing.Font)(resources.GetObject("m_windowsMediaPlayerCheckBox.Font")));
			this.helpProvider.SetHelpKeyword(this.m_windowsMediaPlayerCheckBox, resources.GetString("m_windowsMediaPlayerCheckBox.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_windowsMediaPlayerCheckBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_windowsMediaPlayerCheckBox.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_windowsMediaPlayerCheckBox, resources.GetString("m_windowsMediaPlayerCheckBox.HelpString"));
			((System.Windows.Forms.ButtonBase)(this.m_windowsMediaPlayerCheckBox)).Image = ((System.Drawing.Image)(resources.GetObject("m_windowsMediaPlayerCheckBox.Image")));
			((System.Windows.Forms.ButtonBase)(this.m_windowsMediaPlayerCheckBox)).ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_windowsMediaPlayerCheckBox.ImageAlign")));
			((System.Windows.Forms.ButtonBase)(this.m_windowsMediaPlayerCheckBox)).ImageIndex = ((int)(resources.GetObject("m_windowsMediaPlayerCheckBox.ImageIndex")));
			((System.Windows.Forms.ButtonBase)(this.m_windowsMediaPlayerCheckBox)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_windowsMediaPlayerCheckBox.ImeMode")));
			((System.Windows.Forms.Control)(this.m_windowsMediaPlayerCheckBox)).Location = ((System.Drawing.Point)(resources.GetObject("m_windowsMediaPlayerCheckBox.Location")));
			this.m_windowsMediaPlayerCheckBox.Name = "m_windowsMediaPlayerCheckBox";
			((System.Windows.Forms.Control)(this.m_windowsMediaPlayerCheckBox)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_windowsMediaPlayerCheckBox.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_windowsMediaPlayerCheckBox, ((bool)(resources.GetObject("m_windowsMediaPlayerCheckBox.ShowHelp"))));
			((System.Windows.Forms.Control)(this.m_windowsMediaPlayerCheckBox)).Size = ((System.Drawing.Size)(resources.GetObject("m_windowsMediaPlayerCheckBox.Size")));
			((System.Windows.Forms.Control)(this.m_windowsMediaPlayerCheckBox)).TabIndex = ((int)(resources.GetObject("m_windowsMediaPlayerCheckBox.TabIndex")));
			((System.Windows.Forms.Control)(this.m_windowsMediaPlayerCheckBox)).Text = resources.GetString("m_windowsMediaPlayerCheckBox.Text");
			((System.Windows.Forms.ButtonBase)(this.m_windowsMediaPlayerCheckBox)).TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_windowsMediaPlayerCheckBox.TextAlign")));
			((System.Windows.Forms.Control)(this.m_windowsMediaPlayerCheckBox)).Visible = ((bool)(resources.GetObject("m_windowsMediaPlayerCheckBox.Visible")));
			this.m_windowsMediaPlayerCheckBox.CheckedChanged += new System.EventHandler(this.OnCheckChanged);
			// 
			// m_message3Label
			// 
			((System.Windows.Forms.Control)(this.m_message3Label)).AccessibleDescription = resources.GetString("m_message3Label.AccessibleDescription");
			((System.Windows.Forms.Control)(this.m_message3Label)).AccessibleName = resources.GetString("m_message3Label.AccessibleName");
			((System.Windows.Forms.Control)(this.m_message3Label)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_message3Label.Anchor")));
			this.m_message3Label.AutoSize = ((bool)(resources.GetObject("m_message3Label.AutoSize")));
			((System.Windows.Forms.Control)(this.m_message3Label)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_message3Label.Dock")));
			((System.Windows.Forms.Control)(this.m_message3Label)).Enabled = ((bool)(resources.GetObject("m_message3Label.Enabled")));
			((System.Windows.Forms.Control)(this.m_message3Label)).Font = ((System.Drawing.Font)(resources.GetObject("m_message3Label.Font")));
			this.helpProvider.SetHelpKeyword(this.m_message3Label, resources.GetString("m_message3Label.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_message3Label, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_message3Label.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_message3Label, resources.GetString("m_message3Label.HelpString"));
			this.m_message3Label.Image = ((System.Drawing.Image)(resources.GetObject("m_message3Label.Image")));
			this.m_message3Label.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_message3Label.ImageAlign")));
			this.m_message3Label.ImageIndex = ((int)(resources.GetObject("m_message3Label.ImageIndex")));
			this.m_message3Label.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_message3Label.ImeMode")));
			((System.Windows.Forms.Control)(this.m_message3Label)).Location = ((System.Drawing.Point)(resources.GetObject("m_message3Label.Location")));
			this.m_message3Label.Name = "m_message3Label";
			((System.Windows.Forms.Control)(this.m_message3Label)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_message3Label.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_message3Label, ((bool)(resources.GetObject("m_message3Label.ShowHelp"))));
			((System.Windows.Forms.Control)(this.m_message3Label)).Size = ((System.Drawing.Size)(resources.GetObject("m_message3Label.Size")));
			((System.Windows.Forms.Control)(this.m_message3Label)).TabIndex = ((int)(resources.GetObject("m_message3Label.TabIndex")));
			((System.Windows.Forms.Control)(this.m_message3Label)).Text = resources.GetString("m_message3Label.Text");
			this.m_message3Label.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_message3Label.TextAlign")));
			((System.Windows.Forms.Control)(this.m_message3Label)).Visible = ((bool)(resources.GetObject("m_message3Label.Visible")));
			// 
			// m_fileSystemCheckBox
			// 
			((System.Windows.Forms.Control)(this.m_fileSystemCheckBox)).AccessibleDescription = resources.GetString("m_fileSystemCheckBox.AccessibleDescription");
			((System.Windows.Forms.Control)(this.m_fileSystemCheckBox)).AccessibleName = resources.GetString("m_fileSystemCheckBox.AccessibleName");
			((System.Windows.Forms.Control)(this.m_fileSystemCheckBox)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_fileSystemCheckBox.Anchor")));
			this.m_fileSystemCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_fileSystemCheckBox.Appearance")));
			((System.Windows.Forms.Control)(this.m_fileSystemCheckBox)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_fileSystemCheckBox.BackgroundImage")));
			this.m_fileSystemCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_fileSystemCheckBox.CheckAlign")));
			((System.Windows.Forms.Control)(this.m_fileSystemCheckBox)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_fileSystemCheckBox.Dock")));
			((System.Windows.Forms.Control)(this.m_fileSystemCheckBox)).Enabled = ((bool)(resources.GetObject("m_fileSystemCheckBox.Enabled")));
			((System.Windows.Forms.ButtonBase)(this.m_fileSystemCheckBox)).FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_fileSystemCheckBox.FlatStyle")));
			((System.Windows.Forms.Control)(this.m_fileSystemCheckBox)).Font = ((System.Drawing.Font)(resources.GetObject("m_fileSystemCheckBox.Font")));
			this.helpProvider.SetHelpKeyword(this.m_fileSystemCheckBox, resources.GetString("m_fileSystemCheckBox.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_fileSystemCheckBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_fileSystemCheckBox.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_fileSystemCheckBox, resources.GetString("m_fileSystemCheckBox.HelpString"));
			((System.Windows.Forms.ButtonBase)(this.m_fileSystemCheckBox)).Image = ((System.Drawing.Image)(resources.GetObject("m_fileSystemCheckBox.Image")));
			((System.Windows.Forms.ButtonBase)(this.m_fileSystemCheckBox)).ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_fileSystemCheckBox.ImageAlign")));
			((System.Windows.Forms.ButtonBase)(this.m_fileSystemCheckBox)).ImageIndex = ((int)(resources.GetObject("m_fileSystemCheckBox.ImageIndex")));
			((System.Windows.Forms.ButtonBase)(this.m_fileSystemCheckBox)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_fileSystemCheckBox.ImeMode")));
			((System.Windows.Forms.Control)(this.m_fileSystemCheckBox)).Location = ((System.Drawing.Point)(resources.GetObject("m_fileSystemCheckBox.Location")));
			this.m_fileSystemCheckBox.Name = "m_fileSystemCheckBox";
			((System.Windows.Forms.Control)(this.m_fileSystemCheckBox)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_fileSystemCheckBox.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_fileSystemCheckBox, ((bool)(resources.GetObject("m_fileSystemCheckBox.ShowHelp"))));
			((System.Windows.Forms.Control)(this.m_fileSystemCheckBox)).Size = ((System.Drawing.Size)(resources.GetObject("m_fileSystemCheckBox.Size")));
			((System.Windows.Forms.Control)(this.m_fileSystemCheckBox)).TabIndex = ((int)(resources.GetObject("m_fileSystemCheckBox.TabIndex")));
			((System.Windows.Forms.Control)(this.m_fileSystemCheckBox)).Text = resources.GetString("m_fileSystemCheckBox.Text");
			((System.Windows.Forms.ButtonBase)(this.m_fileSystemCheckBox)).TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_fileSystemCheckBox.TextAlign")));
			((System.Windows.Forms.Control)(this.m_fileSystemCheckBox)).Visible = ((bool)(resources.GetObject("m_fileSystemCheckBox.Visible")));
			this.m_fileSystemCheckBox.CheckedChanged += new System.EventHandler(this.OnCheckChanged);
			// 
			// m_message4Label
			// 
			((System.Windows.Forms.Control)(this.m_message4Label)).AccessibleDescription = resources.GetString("m_message4Label.AccessibleDescription");
			((System.Windows.Forms.Control)(this.m_message4Label)).AccessibleName = resources.GetString("m_message4Label.AccessibleName");
			((System.Windows.Forms.Control)(this.m_message4Label)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_message4Label.Anchor")));
			this.m_message4Label.AutoSize = ((bool)(resources.GetObject("m_message4Label.AutoSize")));
			((System.Windows.Forms.Control)(this.m_message4Label)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_message4Label.Dock")));
			((System.Windows.Forms.Control)(this.m_message4Label)).Enabled = ((bool)(resources.GetObject("m_message4Label.Enabled")));
			((System.Windows.Forms.Control)(this.m_message4Label)).Font = ((System.Drawing.Font)(resources.GetObject("m_message4Label.Font")));
			this.helpProvider.SetHelpKeyword(this.m_message4Label, resources.GetString("m_message4Label.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_message4Label, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_message4Label.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_message4Label, resources.GetString("m_message4Label.HelpString"));
			this.m_message4Label.Image = ((System.Drawing.Image)(resources.GetObject("m_message4Label.Image")));
			this.m_message4Label.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_message4Label.ImageAlign")));
			this.m_message4Label.ImageIndex = ((int)(resources.GetObject("m_message4Label.ImageIndex")));
			this.m_message4Label.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_message4Label.ImeMode")));
			((System.Windows.Forms.Control)(this.m_message4Label)).Location = ((System.Drawing.Point)(resources.GetObject("m_message4Label.Location")));
			this.m_message4Label.Name = "m_message4Label";
			((System.Windows.Forms.Control)(this.m_message4Label)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_message4Label.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_message4Label, ((bool)(resources.GetObject("m_message4Label.ShowHelp"))));
			((System.Windows.Forms.Control)(this.m_message4Label)).Size = ((System.Drawing.Size)(resources.GetObject("m_message4Label.Size")));
			((System.Windows.Forms.Control)(this.m_message4Label)).TabIndex = ((int)(resources.GetObject("m_message4Label.TabIndex")));
			((System.Windows.Forms.Control)(this.m_message4Label)).Text = resources.GetString("m_message4Label.Text");
			this.m_message4Label.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_message4Label.TextAlign")));
			((System.Windows.Forms.Control)(this.m_message4Label)).Visible = ((bool)(resources.GetObject("m_message4Label.Visible")));
			// 
			// lbl1LibraryNotInstalledMessage
			// 
			((System.Windows.Forms.Control)(this.lbl1LibraryNotInstalledMessage)).AccessibleDescription = resources.GetString("lbl1LibraryNotInstalledMessage.AccessibleDescription");
			((System.Windows.Forms.Control)(this.lbl1LibraryNotInstalledMessage)).AccessibleName = resources.GetString("lbl1LibraryNotInstalledMessage.AccessibleName");
			((System.Windows.Forms.Control)(this.lbl1LibraryNotInstalledMessage)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbl1LibraryNotInstalledMessage.Anchor")));
			this.lbl1LibraryNotInstalledMessage.AutoSize = ((bool)(resources.GetObject("lbl1LibraryNotInstalledMessage.AutoSize")));
			((System.Windows.Forms.Control)(this.lbl1LibraryNotInstalledMessage)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbl1LibraryNotInstalledMessage.Dock")));
			((System.Windows.Forms.Control)(this.lbl1LibraryNotInstalledMessage)).Enabled = ((bool)(resources.GetObject("lbl1LibraryNotInstalledMessage.Enabled")));
			((System.Windows.Forms.Control)(this.lbl1LibraryNotInstalledMessage)).Font = ((System.Drawing.Font)(resources.GetObject("lbl1LibraryNotInstalledMessage.Font")));
			this.helpProvider.SetHelpKeyword(this.lbl1LibraryNotInstalledMessage, resources.GetString("lbl1LibraryNotInstalledMessage.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.lbl1LibraryNotInstalledMessage, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lbl1LibraryNotInstalledMessage.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.lbl1LibraryNotInstalledMessage, resources.GetString("lbl1LibraryNotInstalledMessage.HelpString"));
			this.lbl1LibraryNotInstalledMessage.Image = ((System.Drawing.Image)(resources.GetObject("lbl1LibraryNotInstalledMessage.Image")));
			this.lbl1LibraryNotInstalledMessage.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbl1LibraryNotInstalledMessage.ImageAlign")));
			this.lbl1LibraryNotInstalledMessage.ImageIndex = ((int)(resources.GetObject("lbl1LibraryNotInstalledMessage.ImageIndex")));
			this.lbl1LibraryNotInstalledMessage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbl1LibraryNotInstalledMessage.ImeMode")));
			((System.Windows.Forms.Control)(this.lbl1LibraryNotInstalledMessage)).Location = ((System.Drawing.Point)(resources.GetObject("lbl1LibraryNotInstalledMessage.Location")));
			this.lbl1LibraryNotInstalledMessage.Name = "lbl1LibraryNotInstalledMessage";
			((System.Windows.Forms.Control)(this.lbl1LibraryNotInstalledMessage)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbl1LibraryNotInstalledMessage.RightToLeft")));
			this.helpProvider.SetShowHelp(this.lbl1LibraryNotInstalledMessage, ((bool)(resources.GetObject("lbl1LibraryNotInstalledMessage.ShowHelp"))));
			((System.Windows.Forms.Control)(this.lbl1LibraryNotInstalledMessage)).Size = ((System.Drawing.Size)(resources.GetObject("lbl1LibraryNotInstalledMessage.Size")));
			((System.Windows.Forms.Control)(this.lbl1LibraryNotInstalledMessage)).TabIndex = ((int)(resources.GetObject("lbl1LibraryNotInstalledMessage.TabIndex")));
			((System.Windows.Forms.Control)(this.lbl1LibraryNotInstalledMessage)).Text = resources.GetString("lbl1LibraryNotInstalledMessage.Text");
			this.lbl1LibraryNotInstalledMessage.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbl1LibraryNotInstalledMessage.TextAlign")));
			((System.Windows.Forms.Control)(this.lbl1LibraryNotInstalledMessage)).Visible = ((bool)(resources.GetObject("lbl1LibraryNotInstalledMessage.Visible")));
			// 
			// lbl2LibraryNotInstalledMessage
			// 
			((System.Windows.Forms.Control)(this.lbl2LibraryNotInstalledMessage)).AccessibleDescription = resources.GetString("lbl2LibraryNotInstalledMessage.AccessibleDescription");
			((System.Windows.Forms.Control)(this.lbl2LibraryNotInstalledMessage)).AccessibleName = resources.GetString("lbl2LibraryNotInstalledMessage.AccessibleName");
			((System.Windows.Forms.Control)(this.lbl2LibraryNotInstalledMessage)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbl2LibraryNotInstalledMessage.Anchor")));
			this.lbl2LibraryNotInstalledMessage.AutoSize = ((bool)(resources.GetObject("lbl2LibraryNotInstalledMessage.AutoSize")));
			((System.Windows.Forms.Control)(this.lbl2LibraryNotInstalledMessage)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbl2LibraryNotInstalledMessage.Dock")));
			((System.Windows.Forms.Control)(this.lbl2LibraryNotInstalledMessage)).Enabled = ((bool)(resources.GetObject("lbl2LibraryNotInstalledMessage.Enabled")));
			((System.Windows.Forms.Control)(this.lbl2LibraryNotInstalledMessage)).Font = ((System.Drawing.Font)(resources.GetObject("lbl2LibraryNotInstalledMessage.Font")));
			this.helpProvider.SetHelpKeyword(this.lbl2LibraryNotInstalledMessage, resources.GetString("lbl2LibraryNotInstalledMessage.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.lbl2LibraryNotInstalledMessage, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lbl2LibraryNotInstalledMessage.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.lbl2LibraryNotInstalledMessage, resources.GetString("lbl2LibraryNotInstalledMessage.HelpString"));
			this.lbl2LibraryNotInstalledMessage.Image = ((System.Drawing.Image)(resources.GetObject("lbl2LibraryNotInstalledMessage.Image")));
			this.lbl2LibraryNotInstalledMessage.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbl2LibraryNotInstalledMessage.ImageAlign")));
			this.lbl2LibraryNotInstalledMessage.ImageIndex = ((int)(resources.GetObject("lbl2LibraryNotInstalledMessage.ImageIndex")));
			this.lbl2LibraryNotInstalledMessage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbl2LibraryNotInstalledMessage.ImeMode")));
			((System.Windows.Forms.Control)(this.lbl2LibraryNotInstalledMessage)).Location = ((System.Drawing.Point)(resources.GetObject("lbl2LibraryNotInstalledMessage.Location")));
			this.lbl2LibraryNotInstalledMessage.Name = "lbl2LibraryNotInstalledMessage";
			((System.Windows.Forms.Control)(this.lbl2LibraryNotInstalledMessage)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbl2LibraryNotInstalledMessage.RightToLeft")));
			this.helpProvider.SetShowHelp(this.lbl2LibraryNotInstalledMessage, ((bool)(resources.GetObject("lbl2LibraryNotInstalledMessage.ShowHelp"))));
			((System.Windows.Forms.Control)(this.lbl2LibraryNotInstalledMessage)).Size = ((System.Drawing.Size)(resources.GetObject("lbl2LibraryNotInstalledMessage.Size")));
			((System.Windows.Forms.Control)(this.lbl2LibraryNotInstalledMessage)).TabIndex = ((int)(resources.GetObject("lbl2LibraryNotInstalledMessage.TabIndex")));
			((System.Windows.Forms.Control)(this.lbl2LibraryNotInstalledMessage)).Text = resources.GetString("lbl2LibraryNotInstalledMessage.Text");
			this.lbl2LibraryNotInstalledMessage.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbl2LibraryNotInstalledMessage.TextAlign")));
			((System.Windows.Forms.Control)(this.lbl2LibraryNotInstalledMessage)).Visible = ((bool)(resources.GetObject("lbl2LibraryNotInstalledMessage.Visible")));
			// 
			// lbl3LibraryNotInstalledMessage
			// 
			((System.Windows.Forms.Control)(this.lbl3LibraryNotInstalledMessage)).AccessibleDescription = resources.GetString("lbl3LibraryNotInstalledMessage.AccessibleDescription");
			((System.Windows.Forms.Control)(this.lbl3LibraryNotInstalledMessage)).AccessibleName = resources.GetString("lbl3LibraryNotInstalledMessage.AccessibleName");
			((System.Windows.Forms.Control)(this.lbl3LibraryNotInstalledMessage)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbl3LibraryNotInstalledMessage.Anchor")));
			this.lbl3LibraryNotInstalledMessage.AutoSize = ((bool)(resources.GetObject("lbl3LibraryNotInstalledMessage.AutoSize")));
			((System.Windows.Forms.Control)(this.lbl3LibraryNotInstalledMessage)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbl3LibraryNotInstalledMessage.Dock")));
			((System.Windows.Forms.Control)(this.lbl3LibraryNotInstalledMessage)).Enabled = ((bool)(resources.GetObject("lbl3LibraryNotInstalledMessage.Enabled")));
			((System.Windows.Forms.Control)(this.lbl3LibraryNotInstalledMessage)).Font = ((System.Drawing.Font)(resources.GetObject("lbl3LibraryNotInstalledMessage.Font")));
			this.helpProvider.SetHelpKeyword(this.lbl3LibraryNotInstalledMessage, resources.GetString("lbl3LibraryNotInstalledMessage.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.lbl3LibraryNotInstalledMessage, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lbl3LibraryNotInstalledMessage.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.lbl3LibraryNotInstalledMessage, resources.GetString("lbl3LibraryNotInstalledMessage.HelpString"));
			this.lbl3LibraryNotInstalledMessage.Image = ((System.Drawing.Image)(resources.GetObject("lbl3LibraryNotInstalledMessage.Image")));
			this.lbl3LibraryNotInstalledMessage.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbl3LibraryNotInstalledMessage.ImageAlign")));
			this.lbl3LibraryNotInstalledMessage.ImageIndex = ((int)(resources.GetObject("lbl3LibraryNotInstalledMessage.ImageIndex")));
			this.lbl3LibraryNotInstalledMessage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbl3LibraryNotInstalledMessage.ImeMode")));
			((System.Windows.Forms.Control)(this.lbl3LibraryNotInstalledMessage)).Location = ((System.Drawing.Point)(resources.GetObject("lbl3LibraryNotInstalledMessage.Location")));
			this.lbl3LibraryNotInstalledMessage.Name = "lbl3LibraryNotInstalledMessage";
			((System.Windows.Forms.Control)(this.lbl3LibraryNotInstalledMessage)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbl3LibraryNotInstalledMessage.RightToLeft")));
			this.helpProvider.SetShowHelp(this.lbl3LibraryNotInstalledMessage, ((bool)(resources.GetObject("lbl3LibraryNotInstalledMessage.ShowHelp"))));
			((System.Windows.Forms.Control)(this.lbl3LibraryNotInstalledMessage)).Size = ((System.Drawing.Size)(resources.GetObject("lbl3LibraryNotInstalledMessage.Size")));
			((System.Windows.Forms.Control)(this.lbl3LibraryNotInstalledMessage)).TabIndex = ((int)(resources.GetObject("lbl3LibraryNotInstalledMessage.TabIndex")));
			((System.Windows.Forms.Control)(this.lbl3LibraryNotInstalledMessage)).Text = resources.GetString("lbl3LibraryNotInstalledMessage.Text");
			this.lbl3LibraryNotInstalledMessage.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbl3LibraryNotInstalledMessage.TextAlign")));
			((System.Windows.Forms.Control)(this.lbl3LibraryNotInstalledMessage)).Visible = ((bool)(resources.GetObject("lbl3LibraryNotInstalledMessage.Visible")));
			// 
			// LibrarySetupView
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.Color.Transparent; 
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.lbl3LibraryNotInstalledMessage); 
			this.Controls.Add(this.lbl2LibraryNotInstalledMessage); 
			this.Controls.Add(this.lbl1LibraryNotInstalledMessage); 
			this.Controls.Add(this.m_message4Label); 
			this.Controls.Add(this.m_fileSystemCheckBox); 
			this.Controls.Add(this.m_message3Label); 
			this.Controls.Add(this.m_windowsMediaPlayerCheckBox); 
			this.Controls.Add(this.m_musicMatchCheckBox); 
			this.Controls.Add(this.m_iTunesCheckBox); 
			this.DockPadding.All = 4; 
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.helpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.helpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "LibrarySetupView";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Controls.SetChildIndex(this.m_commandPanelGroupBox, 0);
			this.Controls.SetChildIndex(this.m_wizardPictureBox, 0);
			this.Controls.SetChildIndex(this.m_titleLabel, 0);
			this.Controls.SetChildIndex(this.m_messageLabel, 0);
			this.Controls.SetChildIndex(this.m_iTunesCheckBox, 0);
			this.Controls.SetChildIndex(this.m_musicMatchCheckBox, 0);
			this.Controls.SetChildIndex(this.m_windowsMediaPlayerCheckBox, 0);
			this.Controls.SetChildIndex(this.m_message3Label, 0);
			this.Controls.SetChildIndex(this.m_fileSystemCheckBox, 0);
			this.Controls.SetChildIndex(this.m_message4Label, 0);
			this.Controls.SetChildIndex(this.lbl1LibraryNotInstalledMessage, 0);
			this.Controls.SetChildIndex(this.lbl2LibraryNotInstalledMessage, 0);
			this.Controls.SetChildIndex(this.lbl3LibraryNotInstalledMessage, 0);
			this.m_commandPanelGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

        }
        #endregion
        #endregion

        #region Overriden methods
        /// <summary>
        /// Called when [enter].
        /// </summary>
        public override void OnEnter()
        {
            base.OnEnter();
            ShowMusicLibraries();
        }

        /// <summary>
        /// Called when [leave].
        /// </summary>
        public override void OnLeave()
        {
            base.OnLeave();
            // Each SaveSettings call only touches boxes that are enabled, so unavailable
            // applications keep whatever mode they already had.
            SaveSettings(m_windowsMediaPlayerCheckBox);
            SaveSettings(m_iTunesCheckBox);

            // disable local pc playback if iTunes is available and its library is aggregated
            IMusicApplication iTunes = m_musicComponent.Applications[MusicApplicationIds.iTunes];
            // This check runs after SaveSettings(m_iTunesCheckBox), so it sees the mode that was
            // just written. For example, a checked iTunes box whose mode was None becomes
            // Automatic, and local playback is then switched off. Nothing here ever switches local
            // playback back on.
            if (iTunes != null && iTunes.Available && iTunes.Library != null && iTunes.Library.AggregationMode != AggregationMode.None)
                m_soundController.LocalPcPlaybackEnabled = false;

            SaveSettings(m_musicMatchCheckBox);
            SaveSettings(m_fileSystemCheckBox);
            // Once Configured is set, later visits to this step stop forcing available boxes to
            // checked and show the stored modes instead.
            m_dialogInfo.Configured = true;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Shows the music libraries.
        /// </summary>
        private void ShowMusicLibraries()
        {
            // Clear Checkboxes
            ClearAllCheckBoxes();

            // The file system entry passes a null label, and LoadSettings skips label updates in
            // that case.
            LoadSettings(m_musicComponent.Applications[MusicApplicationIds.WMP], m_windowsMediaPlayerCheckBox, lbl1LibraryNotInstalledMessage);
            LoadSettings(m_musicComponent.Applications[MusicApplicationIds.iTunes], m_iTunesCheckBox, lbl2LibraryNotInstalledMessage);
            LoadSettings(m_musicComponent.Applications[MusicApplicationIds.MusicMatch], m_musicMatchCheckBox, lbl3LibraryNotInstalledMessage);
            LoadSettings(m_musicComponent.Applications[MusicApplicationIds.FileSystem], m_fileSystemCheckBox, null);
        }

        /// <summary>
        /// Clears all check boxes.
        /// </summary>
        private void ClearAllCheckBoxes()
        {
            // Every box returns to unchecked and enabled, so a box disabled on an earlier visit is
            // judged again. Unchecking a checked box raises CheckedChanged, which re-evaluates
            // Next.
            ClearCheckBox(m_windowsMediaPlayerCheckBox);
            ClearCheckBox(m_iTunesCheckBox);
            ClearCheckBox(m_musicMatchCheckBox);
            ClearCheckBox(m_fileSystemCheckBox);
        }

        /// <summary>
        /// Clears the check box.
        /// </summary>
        /// <param name="checkBox">The check box.</param>
        private void ClearCheckBox(CheckBox checkBox)
        {
            checkBox.Checked = false;
            checkBox.Enabled = true;
        }

        /// <summary>
        /// Loads the settings.
        /// </summary>
        /// <param name="musicApplication">The music application.</param>
        /// <param name="checkBox">The check box.</param>
        /// <param name="notInstalledLabel">The not installed label.</param>
        private void LoadSettings(IMusicApplication musicApplication, CheckBox checkBox, Label notInstalledLabel)
        {
            // The application name replaces the text that was loaded from resources. The Tag keeps
            // the application so SaveSettings can find it later.
            checkBox.Text = musicApplication.Name;
            checkBox.Tag = musicApplication;

            // An application counts as available only if it reports itself available and has a
            // library. Otherwise its box is disabled and its label is shown.
            if (musicApplication.Library != null && musicApplication.Available)
            {
                // Only Automatic and Manual count as included. Any other mode leaves the box clear.
                checkBox.Checked = (musicApplication.Library.AggregationMode == AggregationMode.Automatic) ||
                    (musicApplication.Library.AggregationMode == AggregationMode.Manual);

                // This hides the not-installed label when the application is available. On a step
                // that has not yet been configured, the code that follows checks every available
                // box, whatever its stored mode.
                if (notInstalledLabel != null)
                    notInstalledLabel.Visible = false;

                // Everytime we launch the Setup process just after installation, we need to activate selected applications by default.
                if (!m_dialogInfo.Configured)
                    checkBox.Checked = true;
            }
            else
            {
                // A disabled box is skipped by SaveSettings, so that application's aggregation
                // mode stays unchanged.
                checkBox.Enabled = false;
                if (notInstalledLabel != null)
                    notInstalledLabel.Visible = true;
            }
        }

        /// <summary>
        /// Saves the settings.
        /// </summary>
        /// <param name="checkBox">The check box.</param>
        private void SaveSettings(CheckBox checkBox)
        {
            // The Tag cast relies on LoadSettings having run for this box. The box is enabled only
            // when the application has a library.
            if (checkBox.Enabled)
            {
                IMusicApplication musicApplication = checkBox.Tag as IMusicApplication;
                // A checked box keeps an existing non-None mode, such as Manual. Only None is
                // promoted to Automatic.
                if (checkBox.Checked)
                {
                    // check if we previously had aggregation mode set to None, and if so, set it to Automatic
                    if (musicApplication.Library.AggregationMode == AggregationMode.None)
                        musicApplication.Library.AggregationMode = AggregationMode.Automatic;
                }
                else	// unchecked
                {
                    // Unchecking clears any mode, including Manual, to None.
                    musicApplication.Library.AggregationMode = AggregationMode.None;
                }
            }
        }

        /// <summary>
        /// Called when [check changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnCheckChanged(object sender, EventArgs e)
        {
            // Checking a box can only make a selection exist, so it enables Next at once.
            // Unchecking a box means all four boxes have to be rechecked.
            if ((sender as CheckBox).Checked)
            {
                m_commandPanel.CanGoNext = true;
            }
            else
            {
                EvaluateIfCanGoNext();
            }
        }

        /// <summary>
        /// Evaluates if can go next.
        /// </summary>
        private void EvaluateIfCanGoNext()
        {
            // For example, with Windows Media Player and iTunes checked, unchecking iTunes keeps
            // Next enabled; unchecking Windows Media Player as well leaves no box checked and
            // disables Next.
            if (m_windowsMediaPlayerCheckBox.Checked || m_iTunesCheckBox.Checked || m_musicMatchCheckBox.Checked || m_fileSystemCheckBox.Checked)
            {
                m_commandPanel.CanGoNext = true;
            }
            else
            {
                m_commandPanel.CanGoNext = false;
            }
        }
        #endregion

    }
}
