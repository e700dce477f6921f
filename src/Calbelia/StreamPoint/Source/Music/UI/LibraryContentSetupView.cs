/*
 * Lets the user edit a music application's library aggregation settings on a wizard page: a mode
 * picked from three radio buttons, plus three content toggles for songs, playlists and radio
 * stations. Initialize must run first to bind the application and fill in the title. OnEnter then
 * copies the library's settings into the controls, and OnLeave writes them back. While songs is
 * unticked, playlists stays unticked and disabled. IsSetupRequired decides whether the page is
 * needed at all.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Calbelia.StreamPoint.Core.UI;
using Calbelia.StreamPoint.Source.Music.Applications.Core;

namespace Calbelia.StreamPoint.Source.Music.UI
{
	internal class LibraryContentSetupView : SetupView
	{
		protected CheckBox m_playlistsCheckBox;
		protected CheckBox m_radioStationsCheckBox;
		protected Label m_aggregationModeLabel;
		protected RadioButton m_automaticRadioButton;
		protected RadioButton m_manualRadioButton;
		protected CheckBox m_songsCheckBox;
		protected RadioButton m_noneRadioButton;
		protected Label m_message3Label;
		
		/// <summary>
		/// Set by Initialize. OnEnter, OnLeave and IsSetupRequired all reach the library through
		/// it.
		/// </summary>
		protected IMusicApplication m_musicApplication = null;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		protected System.Windows.Forms.ErrorProvider m_majorErrorProvider = new System.Windows.Forms.ErrorProvider();

		public LibraryContentSetupView()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LibraryContentSetupView));
			this.m_radioStationsCheckBox = new System.Windows.Forms.CheckBox();
			this.m_playlistsCheckBox = new System.Windows.Forms.CheckBox();
			this.m_songsCheckBox = new System.Windows.Forms.CheckBox();
			this.m_aggregationModeLabel = new System.Windows.Forms.Label();
			this.m_automaticRadioButton = new System.Windows.Forms.RadioButton();
			this.m_manualRadioButton = new System.Windows.Forms.RadioButton();
			this.m_noneRadioButton = new System.Windows.Forms.RadioButton();
			this.m_message3Label = new System.Windows.Forms.Label();
			this.m_commandPanelGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_messageLabel
			// 
			this.m_messageLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_messageLabel.Font")));
			this.m_messageLabel.Name = "m_messageLabel";
			this.helpProvider.SetShowHelp(this.m_messageLabel, ((bool)(resources.GetObject("m_messageLabel.ShowHelp"))));
			this.m_messageLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_messageLabel.Size")));
			this.m_messageLabel.Text = resources.GetString("m_messageLabel.Text");
			this.m_messageLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_messageLabel.TextAlign")));
			this.m_messageLabel.Visible = ((bool)(resources.GetObject("m_messageLabel.Visible")));
			// 
			// m_wizardPictureBox
			// 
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
			// m_radioStationsCheckBox
			// 
			this.m_radioStationsCheckBox.AccessibleDescription = resources.GetString("m_radioStationsCheckBox.AccessibleDescription");
			this.m_radioStationsCheckBox.AccessibleName = resources.GetString("m_radioStationsCheckBox.AccessibleName");
			this.m_radioStationsCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_radioStationsCheckBox.Anchor")));
			this.m_radioStationsCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_radioStationsCheckBox.Appearance")));
			this.m_radioStationsCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_radioStationsCheckBox.BackgroundImage")));
			this.m_radioStationsCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_radioStationsCheckBox.CheckAlign")));
			this.m_radioStationsCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_radioStationsCheckBox.Dock")));
			this.m_radioStationsCheckBox.Enabled = ((bool)(resources.GetObject("m_radioStationsCheckBox.Enabled")));
			this.m_radioStationsCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_radioStationsCheckBox.FlatStyle")));
			this.m_radioStationsCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("m_radioStationsCheckBox.Font")));
			this.helpProvider.SetHelpKeyword(this.m_radioStationsCheckBox, resources.GetString("m_radioStationsCheckBox.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_radioStationsCheckBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_radioStationsCheckBox.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_radioStationsCheckBox, resources.GetString("m_radioStationsCheckBox.HelpString"));
			this.m_radioStationsCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("m_radioStationsCheckBox.Image")));
			this.m_radioStationsCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_radioStationsCheckBox.ImageAlign")));
			this.m_radioStationsCheckBox.ImageIndex = ((int)(resources.GetObject("m_radioStationsCheckBox.ImageIndex")));
			this.m_radioStationsCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_radioStationsCheckBox.ImeMode")));
			this.m_radioStationsCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("m_radioStationsCheckBox.Location")));
			this.m_radioStationsCheckBox.Name = "m_radioStationsCheckBox";
			this.m_radioStationsCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_radioStationsCheckBox.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_radioStationsCheckBox, ((bool)(resources.GetObject("m_radioStationsCheckBox.ShowHelp"))));
			this.m_radioStationsCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("m_radioStationsCheckBox.Size")));
			this.m_radioStationsCheckBox.TabIndex = ((int)(resources.GetObject("m_radioStationsCheckBox.TabIndex")));
			this.m_radioStationsCheckBox.Tag = "";
			this.m_radioStationsCheckBox.Text = resources.GetString("m_radioStationsCheckBox.Text");
			this.m_radioStationsCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_radioStationsCheckBox.TextAlign")));
			this.m_radioStationsCheckBox.Visible = ((bool)(resources.GetObject("m_radioStationsCheckBox.Visible")));
			this.m_radioStationsCheckBox.CheckedChanged += new System.EventHandler(this.OnCheckChanged);
			// 
			// m_playlistsCheckBox
			// 
			this.m_playlistsCheckBox.AccessibleDescription = resources.GetString("m_playlistsCheckBox.AccessibleDescription");
			this.m_playlistsCheckBox.AccessibleName = resources.GetString("m_playlistsCheckBox.AccessibleName");
			this.m_playlistsCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_playlistsCheckBox.Anchor")));
			this.m_playlistsCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_playlistsCheckBox.Appearance")));
			this.m_playlistsCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_playlistsCheckBox.BackgroundImage")));
			this.m_playlistsCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_playlistsCheckBox.CheckAlign")));
			this.m_playlistsCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_playlistsCheckBox.Dock")));
			this.m_playlistsCheckBox.Enabled = ((bool)(resources.GetObject("m_playlistsCheckBox.Enabled")));
			this.m_playlistsCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_playlistsCheckBox.FlatStyle")));
			this.m_playlistsCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("m_playlistsCheckBox.Font")));
			this.helpProvider.SetHelpKeyword(this.m_playlistsCheckBox, resources.GetString("m_playlistsCheckBox.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_playlistsCheckBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_playlistsCheckBox.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_playlistsCheckBox, resources.GetString("m_playlistsCheckBox.HelpString"));
			this.m_playlistsCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("m_playlistsCheckBox.Image")));
			this.m_playlistsCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_playlistsCheckBox.ImageAlign")));
			this.m_playlistsCheckBox.ImageIndex = ((int)(resources.GetObject("m_playlistsCheckBox.ImageIndex")));
			this.m_playlistsCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_playlistsCheckBox.ImeMode")));
			this.m_playlistsCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("m_playlistsCheckBox.Location")));
			this.m_playlistsCheckBox.Name = "m_playlistsCheckBox";
			this.m_playlistsCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_playlistsCheckBox.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_playlistsCheckBox, ((bool)(resources.GetObject("m_playlistsCheckBox.ShowHelp"))));
			this.m_playlistsCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("m_playlistsCheckBox.Size")));
			this.m_playlistsCheckBox.TabIndex = ((int)(resources.GetObject("m_playlistsCheckBox.TabIndex")));
			this.m_playlistsCheckBox.Text = resources.GetString("m_playlistsCheckBox.Text");
			this.m_playlistsCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_playlistsCheckBox.TextAlign")));
			this.m_playlistsCheckBox.Visible = ((bool)(resources.GetObject("m_playlistsCheckBox.Visible")));
			this.m_playlistsCheckBox.CheckedChanged += new System.EventHandler(this.OnCheckChanged);
			// 
			// m_songsCheckBox
			// 
			this.m_songsCheckBox.AccessibleDescription = resources.GetString("m_songsCheckBox.AccessibleDescription");
			this.m_songsCheckBox.AccessibleName = resources.GetString("m_songsCheckBox.AccessibleName");
			this.m_songsCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_songsCheckBox.Anchor")));
			this.m_songsCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_songsCheckBox.Appearance")));
			this.m_songsCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_songsCheckBox.BackgroundImage")));
			this.m_songsCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_songsCheckBox.CheckAlign")));
			this.m_songsCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_songsCheckBox.Dock")));
			this.m_songsCheckBox.Enabled = ((bool)(resources.GetObject("m_songsCheckBox.Enabled")));
			this.m_songsCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_songsCheckBox.FlatStyle")));
			this.m_songsCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("m_songsCheckBox.Font")));
			this.helpProvider.SetHelpKeyword(this.m_songsCheckBox, resources.GetString("m_songsCheckBox.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_songsCheckBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_songsCheckBox.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_songsCheckBox, resources.GetString("m_songsCheckBox.HelpString"));
			this.m_songsCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("m_songsCheckBox.Image")));
			this.m_songsCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_songsCheckBox.ImageAlign")));
			this.m_songsCheckBox.ImageIndex = ((int)(resources.GetObject("m_songsCheckBox.ImageIndex")));
			this.m_songsCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_songsCheckBox.ImeMode")));
			this.m_songsCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("m_songsCheckBox.Location")));
			this.m_songsCheckBox.Name = "m_songsCheckBox";
			this.m_songsCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_songsCheckBox.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_songsCheckBox, ((bool)(resources.GetObject("m_songsCheckBox.ShowHelp"))));
			this.m_songsCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("m_songsCheckBox.Size")));
			this.m_songsCheckBox.TabIndex = ((int)(resources.GetObject("m_songsCheckBox.TabIndex")));
			this.m_songsCheckBox.Text = resources.GetString("m_songsCheckBox.Text");
			this.m_songsCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_songsCheckBox.TextAlign")));
			this.m_songsCheckBox.Visible = ((bool)(resources.GetObject("m_songsCheckBox.Visible")));
			this.m_songsCheckBox.CheckedChanged += new System.EventHandler(this.OnSongsCheckChanged);
			// 
			// m_aggregationModeLabel
			// 
			this.m_aggregationModeLabel.AccessibleDescription = resources.GetString("m_aggregationModeLabel.AccessibleDescription");
			this.m_aggregationModeLabel.AccessibleName = resources.GetString("m_aggregationModeLabel.AccessibleName");
			this.m_aggregationModeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_aggregationModeLabel.Anchor")));
			this.m_aggregationModeLabel.AutoSize = ((bool)(resources.GetObject("m_aggregationModeLabel.AutoSize")));
			this.m_aggregationModeLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_aggregationModeLabel.Dock")));
			this.m_aggregationModeLabel.Enabled = ((bool)(resources.GetObject("m_aggregationModeLabel.Enabled")));
			this.m_aggregationModeLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_aggregationModeLabel.Font")));
			this.helpProvider.SetHelpKeyword(this.m_aggregationModeLabel, resources.GetString("m_aggregationModeLabel.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_aggregationModeLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_aggregationModeLabel.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_aggregationModeLabel, resources.GetString("m_aggregationModeLabel.HelpString"));
			this.m_aggregationModeLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_aggregationModeLabel.Image")));
			this.m_aggregationModeLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_aggregationModeLabel.ImageAlign")));
			this.m_aggregationModeLabel.ImageIndex = ((int)(resources.GetObject("m_aggregationModeLabel.ImageIndex")));
			this.m_aggregationModeLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_aggregationModeLabel.ImeMode")));
			this.m_aggregationModeLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_aggregationModeLabel.Location")));
			this.m_aggregationModeLabel.Name = "m_aggregationModeLabel";
			this.m_aggregationModeLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_aggregationModeLabel.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_aggregationModeLabel, ((bool)(resources.GetObject("m_aggregationModeLabel.ShowHelp"))));
			this.m_aggregationModeLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_aggregationModeLabel.Size")));
			this.m_aggregationModeLabel.TabIndex = ((int)(resources.GetObject("m_aggregationModeLabel.TabIndex")));
			this.m_aggregationModeLabel.Text = resources.GetString("m_aggregationModeLabel.Text");
			this.m_aggregationModeLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_aggregationModeLabel.TextAlign")));
			this.m_aggregationModeLabel.Visible = ((bool)(resources.GetObject("m_aggregationModeLabel.Visible")));
			// 
			// m_automaticRadioButton
			// 
			this.m_automaticRadioButton.AccessibleDescription = resources.GetString("m_automaticRadioButton.AccessibleDescription");
			this.m_automaticRadioButton.AccessibleName = resources.GetString("m_automaticRadioButton.AccessibleName");
			this.m_automaticRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_automaticRadioButton.Anchor")));
			this.m_automaticRadioButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_automaticRadioButton.Appearance")));
			this.m_automaticRadioButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_automaticRadioButton.BackgroundImage")));
			this.m_automaticRadioButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_automaticRadioButton.CheckAlign")));
			this.m_automaticRadioButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_automaticRadioButton.Dock")));
			this.m_automaticRadioButton.Enabled = ((bool)(resources.GetObject("m_automaticRadioButton.Enabled")));
			this.m_automaticRadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_automaticRadioButton.FlatStyle")));
			this.m_automaticRadioButton.Font = ((System.Drawing.Font)(resources.GetObject("m_automaticRadioButton.Font")));
			this.helpProvider.SetHelpKeyword(this.m_automaticRadioButton, resources.GetString("m_automaticRadioButton.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_automaticRadioButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_automaticRadioButton.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_automaticRadioButton, resources.GetString("m_automaticRadioButton.HelpString"));
			this.m_automaticRadioButton.Image = ((System.Drawing.Image)(resources.GetObject("m_automaticRadioButton.Image")));
			this.m_automaticRadioButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_automaticRadioButton.ImageAlign")));
			this.m_automaticRadioButton.ImageIndex = ((int)(resources.GetObject("m_automaticRadioButton.ImageIndex")));
			this.m_automaticRadioButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_automaticRadioButton.ImeMode")));
			this.m_automaticRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("m_automaticRadioButton.Location")));
			this.m_automaticRadioButton.Name = "m_automaticRadioButton";
			this.m_automaticRadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_automaticRadioButton.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_automaticRadioButton, ((bool)(resources.GetObject("m_automaticRadioButton.ShowHelp"))));
			this.m_automaticRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("m_automaticRadioButton.Size")));
			this.m_automaticRadioButton.TabIndex = ((int)(resources.GetObject("m_automaticRadioButton.TabIndex")));
			this.m_automaticRadioButton.Text = resources.GetString("m_automaticRadioButton.Text");
			this.m_automaticRadioButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_automaticRadioButton.TextAlign")));
			this.m_automaticRadioButton.Visible = ((bool)(resources.GetObject("m_automaticRadioButton.Visible")));
			// 
			// m_manualRadioButton
			// 
			this.m_manualRadioButton.AccessibleDescription = resources.GetString("m_manualRadioButton.AccessibleDescription");
			this.m_manualRadioButton.AccessibleName = resources.GetString("m_manualRadioButton.AccessibleName");
			this.m_manualRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_manualRadioButton.Anchor")));
			this.m_manualRadioButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_manualRadioButton.Appearance")));
			this.m_manualRadioButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_manualRadioButton.BackgroundImage")));
			this.m_manualRadioButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_manualRadioButton.CheckAlign")));
			this.m_manualRadioButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_manualRadioButton.Dock")));
			this.m_manualRadioButton.Enabled = ((bool)(resources.GetObject("m_manualRadioButton.Enabled")));
			this.m_manualRadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_manualRadioButton.FlatStyle")));
			this.m_manualRadioButton.Font = ((System.Drawing.Font)(resources.GetObject("m_manualRadioButton.Font")));
			this.helpProvider.SetHelpKeyword(this.m_manualRadioButton, resources.GetString("m_manualRadioButton.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_manualRadioButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_manualRadioButton.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_manualRadioButton, resources.GetString("m_manualRadioButton.HelpString"));
			this.m_manualRadioButton.Image = ((System.Drawing.Image)(resources.GetObject("m_manualRadioButton.Image")));
			this.m_manualRadioButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_manualRadioButton.ImageAlign")));
			this.m_manualRadioButton.ImageIndex = ((int)(resources.GetObject("m_manualRadioButton.ImageIndex")));
			this.m_manualRadioButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_manualRadioButton.ImeMode")));
			this.m_manualRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("m_manualRadioButton.Location")));
			this.m_manualRadioButton.Name = "m_manualRadioButton";
			this.m_manualRadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_manualRadioButton.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_manualRadioButton, ((bool)(resources.GetObject("m_manualRadioButton.ShowHelp"))));
			this.m_manualRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("m_manualRadioButton.Size")));
			this.m_manualRadioButton.TabIndex = ((int)(resources.GetObject("m_manualRadioButton.TabIndex")));
			this.m_manualRadioButton.Text = resources.GetString("m_manualRadioButton.Text");
			this.m_manualRadioButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_manualRadioButton.TextAlign")));
			this.m_manualRadioButton.Visible = ((bool)(resources.GetObject("m_manualRadioButton.Visible")));
			// 
			// m_noneRadioButton
			// 
			this.m_noneRadioButton.AccessibleDescription = resources.GetString("m_noneRadioButton.AccessibleDescription");
			this.m_noneRadioButton.AccessibleName = resources.GetString("m_noneRadioButton.AccessibleName");
			this.m_noneRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_noneRadioButton.Anchor")));
			this.m_noneRadioButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_noneRadioButton.Appearance")));
			this.m_noneRadioButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_noneRadioButton.BackgroundImage")));
			this.m_noneRadioButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_noneRadioButton.CheckAlign")));
			this.m_noneRadioButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_noneRadioButton.Dock")));
			this.m_noneRadioButton.Enabled = ((bool)(resources.GetObject("m_noneRadioButton.Enabled")));
			this.m_noneRadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_noneRadioButton.FlatStyle")));
			this.m_noneRadioButton.Font = ((System.Drawing.Font)(resources.GetObject("m_noneRadioButton.Font")));
			this.helpProvider.SetHelpKeyword(this.m_noneRadioButton, resources.GetString("m_noneRadioButton.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_noneRadioButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_noneRadioButton.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_noneRadioButton, resources.GetString("m_noneRadioButton.HelpString"));
			this.m_noneRadioButton.Image = ((System.Drawing.Image)(resources.GetObject("m_noneRadioButton.Image")));
			this.m_noneRadioButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_noneRadioButton.ImageAlign")));
			this.m_noneRadioButton.ImageIndex = ((int)(resources.GetObject("m_noneRadioButton.ImageIndex")));
			this.m_noneRadioButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_noneRadioButton.ImeMode")));
			this.m_noneRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("m_noneRadioButton.Location")));
			this.m_noneRadioButton.Name = "m_noneRadioButton";
			this.m_noneRadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_noneRadioButton.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_noneRadioButton, ((bool)(resources.GetObject("m_noneRadioButton.ShowHelp"))));
			this.m_noneRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("m_noneRadioButton.Size")));
			this.m_noneRadioButton.TabIndex = ((int)(resources.GetObject("m_noneRadioButton.TabIndex")));
			this.m_noneRadioButton.Text = resources.GetString("m_noneRadioButton.Text");
			this.m_noneRadioButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_noneRadioButton.TextAlign")));
			this.m_noneRadioButton.Visible = ((bool)(resources.GetObject("m_noneRadioButton.Visible")));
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
			// LibraryContentSetupView
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.Color.Transparent;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.m_message3Label);
			this.Controls.Add(this.m_noneRadioButton);
			this.Controls.Add(this.m_automaticRadioButton);
			this.Controls.Add(this.m_manualRadioButton);
			this.Controls.Add(this.m_aggregationModeLabel);
			this.Controls.Add(this.m_radioStationsCheckBox);
			this.Controls.Add(this.m_playlistsCheckBox);
			this.Controls.Add(this.m_songsCheckBox);
			this.DockPadding.All = 4;
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.helpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.helpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "LibraryContentSetupView";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Controls.SetChildIndex(this.m_commandPanelGroupBox, 0);
			this.Controls.SetChildIndex(this.m_wizardPictureBox, 0);
			this.Controls.SetChildIndex(this.m_titleLabel, 0);
			this.Controls.SetChildIndex(this.m_messageLabel, 0);
			this.Controls.SetChildIndex(this.m_songsCheckBox, 0);
			this.Controls.SetChildIndex(this.m_playlistsCheckBox, 0);
			this.Controls.SetChildIndex(this.m_radioStationsCheckBox, 0);
			this.Controls.SetChildIndex(this.m_aggregationModeLabel, 0);
			this.Controls.SetChildIndex(this.m_manualRadioButton, 0);
			this.Controls.SetChildIndex(this.m_automaticRadioButton, 0);
			this.Controls.SetChildIndex(this.m_noneRadioButton, 0);
			this.Controls.SetChildIndex(this.m_message3Label, 0);
			this.m_commandPanelGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		internal void Initialize(IMusicApplication musicApplication)
		{
			m_musicApplication = musicApplication;
			// Puts the application's name in place of the "%1" placeholder in the title. A later
			// call finds no placeholder left, unless the name itself contains one.
			m_titleLabel.Text = m_titleLabel.Text.Replace("%1", m_musicApplication.Name);
			m_commandPanel.CanGoPrevious = true;
			m_commandPanel.CanGoNext = true;
		}

		public override void OnEnter()
		{
			base.OnEnter();

			// Any mode other than Manual or None (Automatic) selects the automatic button.
			if (m_musicApplication.Library.AggregationMode == AggregationMode.Manual)
			{
				m_manualRadioButton.Checked = true;
			}
			else if (m_musicApplication.Library.AggregationMode == AggregationMode.None)
			{
				m_noneRadioButton.Checked = true;
			}
			else
			{
				m_automaticRadioButton.Checked = true;
			}
			m_songsCheckBox.Checked = m_musicApplication.Library.TracksAggregationEnabled;
			m_playlistsCheckBox.Checked = m_musicApplication.Library.PlaylistsAggregationEnabled;
			m_radioStationsCheckBox.Checked = m_musicApplication.Library.RadiosAggregationEnabled;
			// Runs after all three toggles are loaded. Setting songs above raised
			// OnSongsCheckChanged before playlists had been loaded, so the rule is applied again
			// here. For example, a library with songs off and playlists on ends up showing
			// playlists unticked and disabled.
			InitCheckBoxes();
		}

		public override bool IsSetupRequired
		{
			get
			{
				// Outside the designer, a page with no bound application reports that no setup is
				// needed. In design mode the checks continue.
				if (!DesignMode && m_musicApplication == null)
				{
					return false;
				}

				if (!m_musicApplication.Available)
				{
					return false;
				}

                if (m_musicApplication.Library == null)
                {
                    return false;
                }

                // Returns true only for an available application that has a library whose mode is
                // anything but None.
                return m_musicApplication.Library.AggregationMode != AggregationMode.None;
			}
		}

		public override void OnLeave()
		{
			base.OnLeave();

            // If no mode button is checked, the last branch stores None.
            if (m_automaticRadioButton.Checked)
            {
                m_musicApplication.Library.AggregationMode = AggregationMode.Automatic;
            }
            else if (m_manualRadioButton.Checked)
            {
                m_musicApplication.Library.AggregationMode = AggregationMode.Manual;
            }
            else
            {
                m_musicApplication.Library.AggregationMode = AggregationMode.None;
            }
			m_musicApplication.Library.TracksAggregationEnabled = m_songsCheckBox.Checked;
			m_musicApplication.Library.PlaylistsAggregationEnabled = m_playlistsCheckBox.Checked;
			m_musicApplication.Library.RadiosAggregationEnabled = m_radioStationsCheckBox.Checked;
			// Collapses to None when no content type is ticked, so a mode of Automatic or Manual never
			// persists with nothing to bring in.
			if (!m_musicApplication.Library.TracksAggregationEnabled
				&& !m_musicApplication.Library.PlaylistsAggregationEnabled
				&& !m_musicApplication.Library.RadiosAggregationEnabled)
			{
				m_musicApplication.Library.AggregationMode = AggregationMode.None;
			}
		}
		
		private void EvaluateIfCanGoNext()
		{
			// Next is allowed while at least one content type is ticked. With all three unticked,
			// Next is disabled.
			if ((m_songsCheckBox.Checked || m_playlistsCheckBox.Checked || m_radioStationsCheckBox.Checked))
			{
				m_commandPanel.CanGoNext = true;
			}
			else
			{
				m_commandPanel.CanGoNext = false;
			}
		}

		protected void OnCheckChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Playlists depend on songs. Unticking songs also unticks and disables playlists. Ticking
		/// songs enables playlists again but does not tick it.
		/// </summary>
		private void InitCheckBoxes()
		{
			if (m_songsCheckBox.Checked)
			{
				m_playlistsCheckBox.Enabled = true;
			}
			else
			{
				m_playlistsCheckBox.Checked = false;
				m_playlistsCheckBox.Enabled = false;
			}
		}

		/// <summary>
		/// Wired to the songs toggle's CheckedChanged event in InitializeComponent.
		/// </summary>
		protected void OnSongsCheckChanged(object sender, System.EventArgs e)
		{
			InitCheckBoxes();
		}
	}
}
