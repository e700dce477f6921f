/*
 * Provides a wizard page for choosing the folders that a file-system music library scans. OnEnter
 * fills the list view from the library's repositories, and the add and remove buttons change only
 * that list. OnLeave writes the list and the subfolder checkbox back into the library. Each list
 * item shows a shortened path as its text and keeps the full path in its Tag. ContainsPath
 * compares against the Tag, and OnLeave stores the Tag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Calbelia.StreamPoint.Core.UI;

using Calbelia.StreamPoint.IO;

using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Source.Music.Engine;

namespace Calbelia.StreamPoint.Source.Music.UI
{
	/// <summary>
	/// Summary description for FileSystemSetupView.
	/// </summary>
	internal class FileSystemSetupView : LibraryContentSetupView
    {
		#region UI Components
		protected Calbelia.StreamPoint.Core.UI.ListViewFixedHeader m_foldersListView;
        protected System.Windows.Forms.Button m_addButton;
		protected System.Windows.Forms.Button m_removeButton;
        protected System.Windows.Forms.CheckBox m_subFoldersCheckBox;
		private System.Windows.Forms.ColumnHeader m_pathesColumnHeader;
		protected System.Windows.Forms.Label m_message2Label;
		private System.Windows.Forms.ToolTip toolTip;
        #endregion
        #region Controls members

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        #endregion

        #region Constructors
        /// <summary>
		/// Constructor
		/// </summary>
		public FileSystemSetupView()
        {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
        #endregion

        #region Disposal cleanup
        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                if (components != null)
                {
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
            //
            // Load localized strings
            //
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FileSystemSetupView));

			this.components = new System.ComponentModel.Container();
			this.m_foldersListView = new Calbelia.StreamPoint.Core.UI.ListViewFixedHeader();
			this.m_pathesColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.m_addButton = new System.Windows.Forms.Button();
			this.m_removeButton = new System.Windows.Forms.Button();
			this.m_subFoldersCheckBox = new System.Windows.Forms.CheckBox();
			this.m_message2Label = new System.Windows.Forms.Label();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.m_majorErrorProvider)).BeginInit();
			this.m_commandPanelGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_playlistsCheckBox
			// 
			this.m_playlistsCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("m_playlistsCheckBox.Location")));
			this.m_playlistsCheckBox.Name = "m_playlistsCheckBox";
			this.helpProvider.SetShowHelp(this.m_playlistsCheckBox, ((bool)(resources.GetObject("m_playlistsCheckBox.ShowHelp"))));
			this.m_playlistsCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("m_playlistsCheckBox.Size")));
			this.m_playlistsCheckBox.TabIndex = ((int)(resources.GetObject("m_playlistsCheckBox.TabIndex")));
			this.m_playlistsCheckBox.Visible = ((bool)(resources.GetObject("m_playlistsCheckBox.Visible")));
			// 
			// m_radioStationsCheckBox
			// 
			this.m_radioStationsCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("m_radioStationsCheckBox.Location")));
			this.m_radioStationsCheckBox.Name = "m_radioStationsCheckBox";
			this.helpProvider.SetShowHelp(this.m_radioStationsCheckBox, ((bool)(resources.GetObject("m_radioStationsCheckBox.ShowHelp"))));
			this.m_radioStationsCheckBox.TabIndex = ((int)(resources.GetObject("m_radioStationsCheckBox.TabIndex")));
			this.m_radioStationsCheckBox.Visible = ((bool)(resources.GetObject("m_radioStationsCheckBox.Visible")));
			// 
			// m_aggregationModeLabel
			// 
			this.m_aggregationModeLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_aggregationModeLabel.Location")));
			this.m_aggregationModeLabel.Name = "m_aggregationModeLabel";
			this.helpProvider.SetShowHelp(this.m_aggregationModeLabel, ((bool)(resources.GetObject("m_aggregationModeLabel.ShowHelp"))));
			this.m_aggregationModeLabel.TabIndex = ((int)(resources.GetObject("m_aggregationModeLabel.TabIndex")));
			// 
			// m_automaticRadioButton
			// 
			this.m_automaticRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("m_automaticRadioButton.Location")));
			this.m_automaticRadioButton.Name = "m_automaticRadioButton";
			this.helpProvider.SetShowHelp(this.m_automaticRadioButton, ((bool)(resources.GetObject("m_automaticRadioButton.ShowHelp"))));
			this.m_automaticRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("m_automaticRadioButton.Size")));
			this.m_automaticRadioButton.TabIndex = ((int)(resources.GetObject("m_automaticRadioButton.TabIndex")));
			// 
			// m_manualRadioButton
			// 
			this.m_manualRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("m_manualRadioButton.Location")));
			this.m_manualRadioButton.Name = "m_manualRadioButton";
			this.helpProvider.SetShowHelp(this.m_manualRadioButton, ((bool)(resources.GetObject("m_manualRadioButton.ShowHelp"))));
			this.m_manualRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("m_manualRadioButton.Size")));
			this.m_manualRadioButton.TabIndex = ((int)(resources.GetObject("m_manualRadioButton.TabIndex")));
			// 
			// m_songsCheckBox
			// 
			this.m_songsCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("m_songsCheckBox.Location")));
			this.m_songsCheckBox.Name = "m_songsCheckBox";
			this.helpProvider.SetShowHelp(this.m_songsCheckBox, ((bool)(resources.GetObject("m_songsCheckBox.ShowHelp"))));
			this.m_songsCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("m_songsCheckBox.Size")));
			this.m_songsCheckBox.Visible = ((bool)(resources.GetObject("m_songsCheckBox.Visible")));
			// 
			// m_noneRadioButton
			// 
			this.m_noneRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("m_noneRadioButton.Location")));
			this.m_noneRadioButton.Name = "m_noneRadioButton";
			this.helpProvider.SetShowHelp(this.m_noneRadioButton, ((bool)(resources.GetObject("m_noneRadioButton.ShowHelp"))));
			this.m_noneRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("m_noneRadioButton.Size")));
			this.m_noneRadioButton.TabIndex = ((int)(resources.GetObject("m_noneRadioButton.TabIndex")));
			// 
			// m_message3Label
			// 
			this.m_message3Label.Location = ((System.Drawing.Point)(resources.GetObject("m_message3Label.Location")));
			this.m_message3Label.Name = "m_message3Label";
			this.helpProvider.SetShowHelp(this.m_message3Label, ((bool)(resources.GetObject("m_message3Label.ShowHelp"))));
			this.m_message3Label.TabIndex = ((int)(resources.GetObject("m_message3Label.TabIndex")));
			// 
			// m_messageLabel
			// 
			this.m_messageLabel.Name = "m_messageLabel";
			this.helpProvider.SetShowHelp(this.m_messageLabel, ((bool)(resources.GetObject("m_messageLabel.ShowHelp"))));
			this.m_messageLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_messageLabel.Size")));
			// 
			// m_wizardPictureBox
			// 
			this.m_wizardPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("m_wizardPictureBox.Image")));
			this.m_wizardPictureBox.Name = "m_wizardPictureBox";
			this.helpProvider.SetShowHelp(this.m_wizardPictureBox, ((bool)(resources.GetObject("m_wizardPictureBox.ShowHelp"))));
			// 
			// m_titleLabel
			// 
			this.m_titleLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_titleLabel.Location")));
			this.m_titleLabel.Name = "m_titleLabel";
			this.helpProvider.SetShowHelp(this.m_titleLabel, ((bool)(resources.GetObject("m_titleLabel.ShowHelp"))));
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
			// m_foldersListView
			// 
			this.m_foldersListView.AccessibleDescription = resources.GetString("m_foldersListView.AccessibleDescription");
			this.m_foldersListView.AccessibleName = resources.GetString("m_foldersListView.AccessibleName");
			this.m_foldersListView.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("m_foldersListView.Alignment")));
			this.m_foldersListView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_foldersListView.Anchor")));
			this.m_foldersListView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_foldersListView.BackgroundImage")));
			this.m_foldersListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_pathesColumnHeader});
			this.m_foldersListView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_foldersListView.Dock")));
			this.m_foldersListView.Enabled = ((bool)(resources.GetObject("m_foldersListView.Enabled")));
			this.m_foldersListView.Font = ((System.Drawing.Font)(resources.GetObject("m_foldersListView.Font")));
			this.m_foldersListView.FullRowSelect = true;
			this.m_foldersListView.GridLines = true;
			this.m_foldersListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.helpProvider.SetHelpKeyword(this.m_foldersListView, resources.GetString("m_foldersListView.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_foldersListView, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_foldersListView.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_foldersListView, resources.GetString("m_foldersListView.HelpString"));
			this.m_foldersListView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_foldersListView.ImeMode")));
			this.m_foldersListView.LabelWrap = ((bool)(resources.GetObject("m_foldersListView.LabelWrap")));
			this.m_foldersListView.Location = ((System.Drawing.Point)(resources.GetObject("m_foldersListView.Location")));
			this.m_foldersListView.MultiSelect = false;
			this.m_foldersListView.Name = "m_foldersListView";
			this.m_foldersListView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_foldersListView.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_foldersListView, ((bool)(resources.GetObject("m_foldersListView.ShowHelp"))));
			this.m_foldersListView.Size = ((System.Drawing.Size)(resources.GetObject("m_foldersListView.Size")));
			this.m_foldersListView.TabIndex = ((int)(resources.GetObject("m_foldersListView.TabIndex")));
			this.m_foldersListView.Text = resources.GetString("m_foldersListView.Text");
			this.toolTip.SetToolTip(this.m_foldersListView, resources.GetString("m_foldersListView.ToolTip"));
			this.m_foldersListView.View = System.Windows.Forms.View.Details;
			this.m_foldersListView.Visible = ((bool)(resources.GetObject("m_foldersListView.Visible")));
			this.m_foldersListView.ItemHover += new Calbelia.StreamPoint.Core.UI.ListViewFixedHeader.ItemHoverEventHandler(this.OnHooverDisplayTootip);
			this.m_foldersListView.SelectedIndexChanged += new System.EventHandler(this.OnFolderSelection);
			// 
			// m_pathesColumnHeader
			// 
			this.m_pathesColumnHeader.Text = resources.GetString("m_pathesColumnHeader.Text");
			this.m_pathesColumnHeader.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_pathesColumnHeader.TextAlign")));
			this.m_pathesColumnHeader.Width = ((int)(resources.GetObject("m_pathesColumnHeader.Width")));
			// 
			// m_addButton
			// 
			this.m_addButton.AccessibleDescription = resources.GetString("m_addButton.AccessibleDescription");
			this.m_addButton.AccessibleName = resources.GetString("m_addButton.AccessibleName");
			this.m_addButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_addButton.Anchor")));
			this.m_addButton.BackColor = System.Drawing.SystemColors.Control;
			this.m_addButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_addButton.BackgroundImage")));
			this.m_addButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_addButton.Dock")));
			this.m_addButton.Enabled = ((bool)(resources.GetObject("m_addButton.Enabled")));
			this.m_addButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_addButton.FlatStyle")));
			this.m_addButton.Font = ((System.Drawing.Font)(resources.GetObject("m_addButton.Font")));
			this.helpProvider.SetHelpKeyword(this.m_addButton, resources.GetString("m_addButton.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_addButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_addButton.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_addButton, resources.GetString("m_addButton.HelpString"));
			this.m_addButton.Image = ((System.Drawing.Image)(resources.GetObject("m_addButton.Image")));
			this.m_addButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_addButton.ImageAlign")));
			this.m_addButton.ImageIndex = ((int)(resources.GetObject("m_addButton.ImageIndex")));
			this.m_addButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_addButton.ImeMode")));
			this.m_addButton.Location = ((System.Drawing.Point)(resources.GetObject("m_addButton.Location")));
			this.m_addButton.Name = "m_addButton";
			this.m_addButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_addButton.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_addButton, ((bool)(resources.GetObject("m_addButton.ShowHelp"))));
			this.m_addButton.Size = ((System.Drawing.Size)(resources.GetObject("m_addButton.Size")));
			this.m_addButton.TabIndex = ((int)(resources.GetObject("m_addButton.TabIndex")));
			this.m_addButton.Text = resources.GetString("m_addButton.Text");
			this.m_addButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_addButton.TextAlign")));
			this.toolTip.SetToolTip(this.m_addButton, resources.GetString("m_addButton.ToolTip"));
			this.m_addButton.Visible = ((bool)(resources.GetObject("m_addButton.Visible")));
			this.m_addButton.Click += new System.EventHandler(this.OnAddNewFolder);
			// 
			// m_removeButton
			// 
			this.m_removeButton.AccessibleDescription = resources.GetString("m_removeButton.AccessibleDescription");
			this.m_removeButton.AccessibleName = resources.GetString("m_removeButton.AccessibleName");
			this.m_removeButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_removeButton.Anchor")));
			this.m_removeButton.BackColor = System.Drawing.SystemColors.Control;
			this.m_removeButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_removeButton.BackgroundImage")));
			this.m_removeButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_removeButton.Dock")));
			this.m_removeButton.Enabled = ((bool)(resources.GetObject("m_removeButton.Enabled")));
			this.m_removeButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_removeButton.FlatStyle")));
			this.m_removeButton.Font = ((System.Drawing.Font)(resources.GetObject("m_removeButton.Font")));
			this.helpProvider.SetHelpKeyword(this.m_removeButton, resources.GetString("m_removeButton.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_removeButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_removeButton.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_removeButton, resources.GetString("m_removeButton.HelpString"));
			this.m_removeButton.Image = ((System.Drawing.Image)(resources.GetObject("m_removeButton.Image")));
			this.m_removeButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_removeButton.ImageAlign")));
			this.m_removeButton.ImageIndex = ((int)(resources.GetObject("m_removeButton.ImageIndex")));
			this.m_removeButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_removeButton.ImeMode")));
			this.m_removeButton.Location = ((System.Drawing.Point)(resources.GetObject("m_removeButton.Location")));
			this.m_removeButton.Name = "m_removeButton";
			this.m_removeButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_removeButton.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_removeButton, ((bool)(resources.GetObject("m_removeButton.ShowHelp"))));
			this.m_removeButton.Size = ((System.Drawing.Size)(resources.GetObject("m_removeButton.Size")));
			this.m_removeButton.TabIndex = ((int)(resources.GetObject("m_removeButton.TabIndex")));
			this.m_removeButton.Text = resources.GetString("m_removeButton.Text");
			this.m_removeButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_removeButton.TextAlign")));
			this.toolTip.SetToolTip(this.m_removeButton, resources.GetString("m_removeButton.ToolTip"));
			this.m_removeButton.Visible = ((bool)(resources.GetObject("m_removeButton.Visible")));
			this.m_removeButton.Click += new System.EventHandler(this.OnRemoveSelectedFolder);
			// 
			// m_subFoldersCheckBox
			// 
			this.m_subFoldersCheckBox.AccessibleDescription = resources.GetString("m_subFoldersCheckBox.AccessibleDescription");
			this.m_subFoldersCheckBox.AccessibleName = resources.GetString("m_subFoldersCheckBox.AccessibleName");
			this.m_subFoldersCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_subFoldersCheckBox.Anchor")));
			this.m_subFoldersCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_subFoldersCheckBox.Appearance")));
			this.m_subFoldersCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_subFoldersCheckBox.BackgroundImage")));
			this.m_subFoldersCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_subFoldersCheckBox.CheckAlign")));
			this.m_subFoldersCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_subFoldersCheckBox.Dock")));
			this.m_subFoldersCheckBox.Enabled = ((bool)(resources.GetObject("m_subFoldersCheckBox.Enabled")));
			this.m_subFoldersCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_subFoldersCheckBox.FlatStyle")));
			this.m_subFoldersCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("m_subFoldersCheckBox.Font")));
			this.helpProvider.SetHelpKeyword(this.m_subFoldersCheckBox, resources.GetString("m_subFoldersCheckBox.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_subFoldersCheckBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_subFoldersCheckBox.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_subFoldersCheckBox, resources.GetString("m_subFoldersCheckBox.HelpString"));
			this.m_subFoldersCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("m_subFoldersCheckBox.Image")));
			this.m_subFoldersCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_subFoldersCheckBox.ImageAlign")));
			this.m_subFoldersCheckBox.ImageIndex = ((int)(resources.GetObject("m_subFoldersCheckBox.ImageIndex")));
			this.m_subFoldersCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_subFoldersCheckBox.ImeMode")));
			this.m_subFoldersCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("m_subFoldersCheckBox.Location")));
			this.m_subFoldersCheckBox.Name = "m_subFoldersCheckBox";
			this.m_subFoldersCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_subFoldersCheckBox.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_subFoldersCheckBox, ((bool)(resources.GetObject("m_subFoldersCheckBox.ShowHelp"))));
			this.m_subFoldersCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("m_subFoldersCheckBox.Size")));
			this.m_subFoldersCheckBox.TabIndex = ((int)(resources.GetObject("m_subFoldersCheckBox.TabIndex")));
			this.m_subFoldersCheckBox.Text = resources.GetString("m_subFoldersCheckBox.Text");
			this.m_subFoldersCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_subFoldersCheckBox.TextAlign")));
			this.toolTip.SetToolTip(this.m_subFoldersCheckBox, resources.GetString("m_subFoldersCheckBox.ToolTip"));
			this.m_subFoldersCheckBox.Visible = ((bool)(resources.GetObject("m_subFoldersCheckBox.Visible")));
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
			this.toolTip.SetToolTip(this.m_message2Label, resources.GetString("m_message2Label.ToolTip"));
			this.m_message2Label.Visible = ((bool)(resources.GetObject("m_message2Label.Visible")));
			// 
			// FileSystemSetupView
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.m_message2Label);
			this.Controls.Add(this.m_subFoldersCheckBox);
			this.Controls.Add(this.m_removeButton);
			this.Controls.Add(this.m_addButton);
			this.Controls.Add(this.m_foldersListView);
			this.DockPadding.All = 4;
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.helpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.helpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "FileSystemSetupView";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.Controls.SetChildIndex(this.m_message3Label, 0);
			this.Controls.SetChildIndex(this.m_commandPanelGroupBox, 0);
			this.Controls.SetChildIndex(this.m_noneRadioButton, 0);
			this.Controls.SetChildIndex(this.m_manualRadioButton, 0);
			this.Controls.SetChildIndex(this.m_automaticRadioButton, 0);
			this.Controls.SetChildIndex(this.m_songsCheckBox, 0);
			this.Controls.SetChildIndex(this.m_playlistsCheckBox, 0);
			this.Controls.SetChildIndex(this.m_radioStationsCheckBox, 0);
			this.Controls.SetChildIndex(this.m_aggregationModeLabel, 0);
			this.Controls.SetChildIndex(this.m_foldersListView, 0);
			this.Controls.SetChildIndex(this.m_addButton, 0);
			this.Controls.SetChildIndex(this.m_messageLabel, 0);
			this.Controls.SetChildIndex(this.m_wizardPictureBox, 0);
			this.Controls.SetChildIndex(this.m_titleLabel, 0);
			this.Controls.SetChildIndex(this.m_removeButton, 0);
			this.Controls.SetChildIndex(this.m_subFoldersCheckBox, 0);
			this.Controls.SetChildIndex(this.m_message2Label, 0);
			((System.ComponentModel.ISupportInitialize)(this.m_majorErrorProvider)).EndInit();
			this.m_commandPanelGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Chains to the parameterless constructor so the designer controls exist before Initialize
		/// runs. Next stays enabled even with no folders, since OnLeave handles an empty list by
		/// setting aggregation to None.
		/// </summary>
		public FileSystemSetupView(IMusicApplication musicApplication) : this ()
        {
			//
			// Set up the view wizard information
			//
			Initialize(musicApplication);
			m_commandPanel.CanGoNext = true;
		}

        public override void OnEnter()
        {
            base.OnEnter();

            // The page can be entered more than once, so the list is rebuilt from the library each
            // time instead of adding to what is already shown.
            m_foldersListView.Items.Clear();

			IFileSystemLibrary library = m_musicApplication.Library as IFileSystemLibrary;

			string shortPath;
			foreach (IFolder folder in library.Repositories)
			{
				shortPath = GetShortPathName(folder.Path);
				AddPathToList(folder.Path, shortPath);
			}

			// The user's music folder is offered only on a first visit with an empty library.
			// OnLeave sets Configured, so a list the user later empties is not filled again.
			if (!m_dialogInfo.Configured && library.Repositories.Count == 0)
			{
				string musicPath = FileUtils.GetMusicFolderPath();
				string shortMusicPath = GetShortPathName(musicPath);

				if (!ContainsPath(musicPath))
				{
					AddPathToList(musicPath, shortMusicPath);
				}
			}

			m_subFoldersCheckBox.Checked = library.IncludeSubfolders;
        }

		public override void OnLeave()
		{
			base.OnLeave();

			IFileSystemLibrary library = m_musicApplication.Library as IFileSystemLibrary;

			// Walks backwards so that removing a path does not shift the indices of paths not yet
			// checked. Library paths no longer in the list are dropped first, and list paths are
			// added afterwards.
			for (int i = library.Repositories.Paths.Length - 1; i >= 0; i--)
			{
				string path = library.Repositories.Paths[i];
				if (!ContainsPath(path))
				{
					library.Repositories.Remove(path);
				}
			}

			// Add new paths to the Repositories collection
			foreach (ListViewItem item in m_foldersListView.Items)
			{
				if (!library.Repositories.Contains((string)item.Tag))
				{
					library.Repositories.Add((string)item.Tag);
				}
			}

			// Update library list setting
			library.Repositories = library.Repositories;

			// Update library supported files
			library.SupportedFiles = library.SupportedFiles;

			// Update library include subfolders
			library.IncludeSubfolders = m_subFoldersCheckBox.Checked;

			// Update library
			if (library.Repositories.Count == 0)
			{
				// With no folders left, there is nothing to aggregate, so the mode is forced to
				// None.
				library.AggregationMode = AggregationMode.None;
			}

			m_dialogInfo.Configured = true;
		}

		/// <summary>
		/// Compares each item's Tag, which holds the full path, by exact case-sensitive string
		/// equality. A null Tag converts to an empty string.
		/// </summary>
		private bool ContainsPath(string path)
		{
			foreach (ListViewItem item in m_foldersListView.Items)
			{
				if (System.Convert.ToString(item.Tag) == path)
				{
					return true;
				}
			}

			return false;
		}

        private void AddPathToList(string originalPath, string shortPath)
		{
			ListViewItem item = new ListViewItem(shortPath);
			item.Tag = originalPath;
			m_foldersListView.Items.Add(item);
		}

		private void OnAddNewFolder(object sender, EventArgs e)
		{
			FolderBrowserDialog dlg = new FolderBrowserDialog();
			dlg.ShowNewFolderButton = false;
			dlg.RootFolder = Environment.SpecialFolder.Desktop;

			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				if (!ContainsPath(dlg.SelectedPath))
				{
					string shortPath = GetShortPathName(dlg.SelectedPath);
					AddPathToList(dlg.SelectedPath, shortPath);
				}
			}
		}

		private void OnFolderSelection(object sender, EventArgs e)
		{
			m_removeButton.Enabled = (m_foldersListView.SelectedItems.Count > 0);
		}

		private void OnRemoveSelectedFolder(object sender, EventArgs e)
		{
			// Relies on OnFolderSelection enabling this button only while an item is selected.
			// MultiSelect is off, so index 0 is the single selection.
			m_foldersListView.Items.RemoveAt(m_foldersListView.SelectedIndices[0]);
		}

		/// <summary>
		/// Paths with three or fewer backslashes are returned unchanged. Otherwise, while the text
		/// is over 50 characters, each pass keeps the part up to the middle backslash, drops the
		/// next two segments and inserts "...\". For example, "C:\one\two\three\four\five\six" (6
		/// backslashes) becomes "C:\one\two\...\five\six".
		/// </summary>
		private string GetShortPathName(string path)
		{
			string shortPath = path;
			int slashesNum = 0;
			RemoveSlashes(ref shortPath, ref slashesNum);

			if (slashesNum <= 3)
			{
				return path;
			}

			shortPath = path;
			while(shortPath.Length > 50 && slashesNum > 3)
			{
				int removedSlashesNum = slashesNum/2;
				path = shortPath;
				RemoveSlashes(ref path, ref removedSlashesNum);
				int startIndex = shortPath.IndexOf(path);
				shortPath = shortPath.Remove(startIndex, path.Length);
				removedSlashesNum = 2;
				RemoveSlashes(ref path, ref removedSlashesNum);
				shortPath = shortPath + "...\\" + path;
				slashesNum--;
			}

			return shortPath;
		}

		/// <summary>
		/// Strips leading segments up to the num-th backslash, or all of them when num is 0, and
		/// returns the count actually stripped in num. A backslash at index 0 ends the loop at
		/// once.
		/// </summary>
		private void RemoveSlashes(ref string path, ref int num)
		{
			int nums = 0;
			for (int i = path.IndexOf("\\"); i > 0; i = path.IndexOf("\\"))
			{
				path = path.Substring(i + 1);
				nums++;

				if (nums == num && num != 0)
				{
					break;
				}
			}

			num = nums;
		}

		/// <summary>
		/// e.Item is an index into Items. The single tooltip for the whole list is replaced with
		/// the hovered item's full path.
		/// </summary>
		private void OnHooverDisplayTootip(object sender, ListViewFixedHeader.ItemHoverEventArgs e)
		{
			// set tooltip to the full path
			toolTip.SetToolTip(m_foldersListView, ((ListViewItem) m_foldersListView.Items[e.Item]).Tag as string);
		}

		/// <summary>
		/// Every word is prefixed by a space or a newline, so the result starts with a space. For
		/// maxWidth 10, "aaaa bbbb cccc" gives " aaaa bbbb", then a newline and "cccc", because 10
		/// + 4 exceeds 10 × 1.
		/// </summary>
		private string WrapWords(int maxWidth, string actualText)
		{
			string[] splittedText = actualText.Split(new Char[] {' '});
			System.Text.StringBuilder sb = new System.Text.StringBuilder(String.Empty);
			int actualSize = 1;

			foreach(string str in splittedText)
			{
				if(sb.Length + str.Length > maxWidth * actualSize)
				{
					sb.Append(Environment.NewLine);
					sb.Append(str);
					actualSize++;
				}
				else
				{
					sb.Append(" ");
					sb.Append(str);
				}
			}

			return sb.ToString();
		}
    }
}
