/*
 * Re-applies this edit variant's own localized resources to the folder-setup controls it inherits:
 * accessibility text, images, fonts, help flags and sizes, with the songs, playlists, radio
 * stations and subfolder boxes set checked. It adds no behaviour of its own, and the constructor
 * only runs InitializeComponent once the base constructor has finished.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Calbelia.Diagnostics.Log;

using Calbelia.StreamPoint.Source.Music.Applications.Core;

using Calbelia.StreamPoint.Core.UI;
using Calbelia.StreamPoint.Source.Music.Core;

using Calbelia.Resources;

namespace Calbelia.StreamPoint.Source.Music.UI
{
  /// <summary>
  /// Summary description for FileSystemEditView.
  /// </summary>
  internal class FileSystemEditView : FileSystemSetupView
	{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    public FileSystemEditView()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // Only an explicit Dispose releases the designer container, while base.Dispose runs on both
      // paths.
      if ( disposing )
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
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FileSystemEditView));
      this.m_commandPanelGroupBox.SuspendLayout();
      this.SuspendLayout();
      // 
      // m_foldersListView
      // 
      this.m_foldersListView.AccessibleDescription = ((string)(resources.GetObject("m_foldersListView.AccessibleDescription")));
      this.m_foldersListView.AccessibleName = ((string)(resources.GetObject("m_foldersListView.AccessibleName")));
      this.m_foldersListView.Name = "m_foldersListView";
      this.helpProvider.SetShowHelp(this.m_foldersListView, ((bool)(resources.GetObject("m_foldersListView.ShowHelp"))));
      // 
      // m_addButton
      // 
      this.m_addButton.AccessibleDescription = ((string)(resources.GetObject("m_addButton.AccessibleDescription")));
      this.m_addButton.AccessibleName = ((string)(resources.GetObject("m_addButton.AccessibleName")));
      this.m_addButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_addButton.BackgroundImage")));
      this.m_addButton.ImageIndex = ((int)(resources.GetObject("m_addButton.ImageIndex")));
      this.m_addButton.Name = "m_addButton";
      this.helpProvider.SetShowHelp(this.m_addButton, ((bool)(resources.GetObject("m_addButton.ShowHelp"))));
      // 
      // m_removeButton
      // 
      this.m_removeButton.AccessibleDescription = ((string)(resources.GetObject("m_removeButton.AccessibleDescription")));
      this.m_removeButton.AccessibleName = ((string)(resources.GetObject("m_removeButton.AccessibleName")));
      this.m_removeButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_removeButton.BackgroundImage")));
      this.m_removeButton.ImageIndex = ((int)(resources.GetObject("m_removeButton.ImageIndex")));
      this.m_removeButton.Name = "m_removeButton";
      this.helpProvider.SetShowHelp(this.m_removeButton, ((bool)(resources.GetObject("m_removeButton.ShowHelp"))));
      // 
      // m_subFoldersCheckBox
      // 
      this.m_subFoldersCheckBox.AccessibleDescription = ((string)(resources.GetObject("m_subFoldersCheckBox.AccessibleDescription")));
      this.m_subFoldersCheckBox.AccessibleName = ((string)(resources.GetObject("m_subFoldersCheckBox.AccessibleName")));
      this.m_subFoldersCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_subFoldersCheckBox.BackgroundImage")));
      this.m_subFoldersCheckBox.Checked = true;
      this.m_subFoldersCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
      this.m_subFoldersCheckBox.ImageIndex = ((int)(resources.GetObject("m_subFoldersCheckBox.ImageIndex")));
      this.m_subFoldersCheckBox.Name = "m_subFoldersCheckBox";
      this.helpProvider.SetShowHelp(this.m_subFoldersCheckBox, ((bool)(resources.GetObject("m_subFoldersCheckBox.ShowHelp"))));
      this.m_subFoldersCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("m_subFoldersCheckBox.Size")));
      // 
      // m_message2Label
      // 
      this.m_message2Label.AccessibleDescription = ((string)(resources.GetObject("m_message2Label.AccessibleDescription")));
      this.m_message2Label.AccessibleName = ((string)(resources.GetObject("m_message2Label.AccessibleName")));
      this.m_message2Label.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_message2Label.BackgroundImage")));
      this.m_message2Label.Font = ((System.Drawing.Font)(resources.GetObject("m_message2Label.Font")));
      this.m_message2Label.ImageIndex = ((int)(resources.GetObject("m_message2Label.ImageIndex")));
      this.m_message2Label.Name = "m_message2Label";
      this.helpProvider.SetShowHelp(this.m_message2Label, ((bool)(resources.GetObject("m_message2Label.ShowHelp"))));
      // 
      // m_playlistsCheckBox
      // 
      this.m_playlistsCheckBox.AccessibleDescription = ((string)(resources.GetObject("m_playlistsCheckBox.AccessibleDescription")));
      this.m_playlistsCheckBox.AccessibleName = ((string)(resources.GetObject("m_playlistsCheckBox.AccessibleName")));
      this.m_playlistsCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_playlistsCheckBox.BackgroundImage")));
      this.m_playlistsCheckBox.Checked = true;
      this.m_playlistsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
      this.m_playlistsCheckBox.ImageIndex = ((int)(resources.GetObject("m_playlistsCheckBox.ImageIndex")));
      this.m_playlistsCheckBox.Name = "m_playlistsCheckBox";
      this.helpProvider.SetShowHelp(this.m_playlistsCheckBox, ((bool)(resources.GetObject("m_playlistsCheckBox.ShowHelp"))));
      // 
      // m_radioStationsCheckBox
      // 
      this.m_radioStationsCheckBox.AccessibleDescription = ((string)(resources.GetObject("m_radioStationsCheckBox.AccessibleDescription")));
      this.m_radioStationsCheckBox.AccessibleName = ((string)(resources.GetObject("m_radioStationsCheckBox.AccessibleName")));
      this.m_radioStationsCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_radioStationsCheckBox.BackgroundImage")));
      this.m_radioStationsCheckBox.Checked = true;
      this.m_radioStationsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
      this.m_radioStationsCheckBox.ImageIndex = ((int)(resources.GetObject("m_radioStationsCheckBox.ImageIndex")));
      this.m_radioStationsCheckBox.Name = "m_radioStationsCheckBox";
      this.helpProvider.SetShowHelp(this.m_radioStationsCheckBox, ((bool)(resources.GetObject("m_radioStationsCheckBox.ShowHelp"))));
      // 
      // m_aggregationModeLabel
      // 
      this.m_aggregationModeLabel.AccessibleDescription = ((string)(resources.GetObject("m_aggregationModeLabel.AccessibleDescription")));
      this.m_aggregationModeLabel.AccessibleName = ((string)(resources.GetObject("m_aggregationModeLabel.AccessibleName")));
      this.m_aggregationModeLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_aggregationModeLabel.BackgroundImage")));
      this.m_aggregationModeLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_aggregationModeLabel.Font")));
      this.m_aggregationModeLabel.ImageIndex = ((int)(resources.GetObject("m_aggregationModeLabel.ImageIndex")));
      this.m_aggregationModeLabel.Name = "m_aggregationModeLabel";
      this.helpProvider.SetShowHelp(this.m_aggregationModeLabel, ((bool)(resources.GetObject("m_aggregationModeLabel.ShowHelp"))));
      // 
      // m_automaticRadioButton
      // 
      this.m_automaticRadioButton.AccessibleDescription = ((string)(resources.GetObject("m_automaticRadioButton.AccessibleDescription")));
      this.m_automaticRadioButton.AccessibleName = ((string)(resources.GetObject("m_automaticRadioButton.AccessibleName")));
      this.m_automaticRadioButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_automaticRadioButton.BackgroundImage")));
      this.m_automaticRadioButton.ImageIndex = ((int)(resources.GetObject("m_automaticRadioButton.ImageIndex")));
      this.m_automaticRadioButton.Name = "m_automaticRadioButton";
      this.helpProvider.SetShowHelp(this.m_automaticRadioButton, ((bool)(resources.GetObject("m_automaticRadioButton.ShowHelp"))));
      // 
      // m_manualRadioButton
      // 
      this.m_manualRadioButton.AccessibleDescription = ((string)(resources.GetObject("m_manualRadioButton.AccessibleDescription")));
      this.m_manualRadioButton.AccessibleName = ((string)(resources.GetObject("m_manualRadioButton.AccessibleName")));
      this.m_manualRadioButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_manualRadioButton.BackgroundImage")));
      this.m_manualRadioButton.ImageIndex = ((int)(resources.GetObject("m_manualRadioButton.ImageIndex")));
      this.m_manualRadioButton.Name = "m_manualRadioButton";
      this.helpProvider.SetShowHelp(this.m_manualRadioButton, ((bool)(resources.GetObject("m_manualRadioButton.ShowHelp"))));
      // 
      // m_songsCheckBox
      // 
      this.m_songsCheckBox.AccessibleDescription = ((string)(resources.GetObject("m_songsCheckBox.AccessibleDescription")));
      this.m_songsCheckBox.AccessibleName = ((string)(resources.GetObject("m_songsCheckBox.AccessibleName")));
      this.m_songsCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_songsCheckBox.BackgroundImage")));
      this.m_songsCheckBox.Checked = true;
      this.m_songsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
      this.m_songsCheckBox.ImageIndex = ((int)(resources.GetObject("m_songsCheckBox.ImageIndex")));
      this.m_songsCheckBox.Name = "m_songsCheckBox";
      this.helpProvider.SetShowHelp(this.m_songsCheckBox, ((bool)(resources.GetObject("m_songsCheckBox.ShowHelp"))));
      // 
      // m_noneRadioButton
      // 
      this.m_noneRadioButton.AccessibleDescription = ((string)(resources.GetObject("m_noneRadioButton.AccessibleDescription")));
      this.m_noneRadioButton.AccessibleName = ((string)(resources.GetObject("m_noneRadioButton.AccessibleName")));
      this.m_noneRadioButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_noneRadioButton.BackgroundImage")));
      this.m_noneRadioButton.ImageIndex = ((int)(resources.GetObject("m_noneRadioButton.ImageIndex")));
      this.m_noneRadioButton.Name = "m_noneRadioButton";
      this.helpProvider.SetShowHelp(this.m_noneRadioButton, ((bool)(resources.GetObject("m_noneRadioButton.ShowHelp"))));
      this.m_noneRadioButton.Visible = ((bool)(resources.GetObject("m_noneRadioButton.Visible")));
      // 
      // m_message3Label
      // 
      this.m_message3Label.AccessibleDescription = ((string)(resources.GetObject("m_message3Label.AccessibleDescription")));
      this.m_message3Label.AccessibleName = ((string)(resources.GetObject("m_message3Label.AccessibleName")));
      this.m_message3Label.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_message3Label.BackgroundImage")));
      this.m_message3Label.Font = ((System.Drawing.Font)(resources.GetObject("m_message3Label.Font")));
      this.m_message3Label.ImageIndex = ((int)(resources.GetObject("m_message3Label.ImageIndex")));
      this.m_message3Label.Name = "m_message3Label";
      this.helpProvider.SetShowHelp(this.m_message3Label, ((bool)(resources.GetObject("m_message3Label.ShowHelp"))));
      // 
      // m_messageLabel
      // 
      this.m_messageLabel.AccessibleDescription = ((string)(resources.GetObject("m_messageLabel.AccessibleDescription")));
      this.m_messageLabel.AccessibleName = ((string)(resources.GetObject("m_messageLabel.AccessibleName")));
      this.m_messageLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_messageLabel.BackgroundImage")));
      this.m_messageLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_messageLabel.Font")));
      this.m_messageLabel.ImageIndex = ((int)(resources.GetObject("m_messageLabel.ImageIndex")));
      this.m_messageLabel.Name = "m_messageLabel";
      this.helpProvider.SetShowHelp(this.m_messageLabel, ((bool)(resources.GetObject("m_messageLabel.ShowHelp"))));
      // 
      // m_wizardPictureBox
      // 
      this.m_wizardPictureBox.AccessibleDescription = ((string)(resources.GetObject("m_wizardPictureBox.AccessibleDescription")));
      this.m_wizardPictureBox.AccessibleName = ((string)(resources.GetObject("m_wizardPictureBox.AccessibleName")));
      this.m_wizardPictureBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_wizardPictureBox.BackgroundImage")));
      this.m_wizardPictureBox.Name = "m_wizardPictureBox";
      this.helpProvider.SetShowHelp(this.m_wizardPictureBox, ((bool)(resources.GetObject("m_wizardPictureBox.ShowHelp"))));
      // 
      // m_titleLabel
      // 
      this.m_titleLabel.AccessibleDescription = ((string)(resources.GetObject("m_titleLabel.AccessibleDescription")));
      this.m_titleLabel.AccessibleName = ((string)(resources.GetObject("m_titleLabel.AccessibleName")));
      this.m_titleLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_titleLabel.BackgroundImage")));
      this.m_titleLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_titleLabel.Font")));
      this.m_titleLabel.ImageIndex = ((int)(resources.GetObject("m_titleLabel.ImageIndex")));
      this.m_titleLabel.Name = "m_titleLabel";
      this.helpProvider.SetShowHelp(this.m_titleLabel, ((bool)(resources.GetObject("m_titleLabel.ShowHelp"))));
      // 
      // m_commandPanelGroupBox
      // 
      this.m_commandPanelGroupBox.AccessibleDescription = ((string)(resources.GetObject("m_commandPanelGroupBox.AccessibleDescription")));
      this.m_commandPanelGroupBox.AccessibleName = ((string)(resources.GetObject("m_commandPanelGroupBox.AccessibleName")));
      this.m_commandPanelGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_commandPanelGroupBox.BackgroundImage")));
      this.m_commandPanelGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("m_commandPanelGroupBox.Font")));
      this.m_commandPanelGroupBox.Name = "m_commandPanelGroupBox";
      this.helpProvider.SetShowHelp(this.m_commandPanelGroupBox, ((bool)(resources.GetObject("m_commandPanelGroupBox.ShowHelp"))));
      // 
      // m_commandPanel
      // 
      this.m_commandPanel.AccessibleDescription = ((string)(resources.GetObject("m_commandPanel.AccessibleDescription")));
      this.m_commandPanel.AccessibleName = ((string)(resources.GetObject("m_commandPanel.AccessibleName")));
      this.m_commandPanel.BackColor = System.Drawing.SystemColors.Control;
      this.m_commandPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_commandPanel.BackgroundImage")));
      this.m_commandPanel.Location = ((System.Drawing.Point)(resources.GetObject("m_commandPanel.Location")));
      this.m_commandPanel.Name = "m_commandPanel";
      this.helpProvider.SetShowHelp(this.m_commandPanel, ((bool)(resources.GetObject("m_commandPanel.ShowHelp"))));
      // 
      // FileSystemEditView
      // 
      this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
      this.AccessibleName = resources.GetString("$this.AccessibleName");
      this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
      this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
      this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
      this.BackColor = System.Drawing.SystemColors.Control;
      this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
      this.DockPadding.All = 4;
      this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
      this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
      this.helpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
      this.helpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
      this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
      this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
      this.Name = "FileSystemEditView";
      this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
      this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
      this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
      this.m_commandPanelGroupBox.ResumeLayout(false);
      this.ResumeLayout(false);
    }
    #endregion

  }
}
