using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Calbelia.StreamPoint.Core.UI;
using Calbelia.StreamPoint.Source.Music.Engine;
using Calbelia.StreamPoint.Device.MediaRemote;
using Calbelia.StreamPoint.Source.Music.Applications.Core;

namespace Calbelia.StreamPoint.Engine.UI
{
	internal class AdvancedConfigurationView : SettingsView
	{
		private System.Windows.Forms.Label m_messageLabel;
		private Calbelia.StreamPoint.Core.UI.ListViewFixedHeader m_preferedPlayersOrderedListView;
		private System.Windows.Forms.ColumnHeader m_playerColumnHeader;
		private System.Windows.Forms.Button m_updateAllButton;
		private System.Windows.Forms.ColumnHeader m_priorityColumnHeader;
		private System.Windows.Forms.Button m_moveUpButton;
		private System.Windows.Forms.Button m_moveDownButton;
		private System.Windows.Forms.Label m_navigationMenuLabel;
		private System.Windows.Forms.Label m_shuffleLabel;
		private System.Windows.Forms.RadioButton m_albumSongsRadioButton;
		private System.Windows.Forms.RadioButton m_artistSongsRadioButton;
		private System.Windows.Forms.CheckBox m_maximizeVarietyCheckBox;
		private System.Windows.Forms.Label m_message2Label;
		private System.Windows.Forms.ContextMenu m_playerPriorityContextMenu;
		private System.Windows.Forms.MenuItem m_moveUpMenuItem;
		private System.Windows.Forms.MenuItem m_moveDownMenuItem;
		private IMusic m_musicComponent;
		private MediaRemoteDeviceConfiguration m_mediaRemoteDeviceConfiguration;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public AdvancedConfigurationView()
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AdvancedConfigurationView));
			this.m_messageLabel = new System.Windows.Forms.Label();
			this.m_preferedPlayersOrderedListView = new Calbelia.StreamPoint.Core.UI.ListViewFixedHeader();
			this.m_playerColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.m_priorityColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.m_playerPriorityContextMenu = new System.Windows.Forms.ContextMenu();
			this.m_moveUpMenuItem = new System.Windows.Forms.MenuItem();
			this.m_moveDownMenuItem = new System.Windows.Forms.MenuItem();
			this.m_updateAllButton = new System.Windows.Forms.Button();
			this.m_moveUpButton = new System.Windows.Forms.Button();
			this.m_moveDownButton = new System.Windows.Forms.Button();
			this.m_navigationMenuLabel = new System.Windows.Forms.Label();
			this.m_shuffleLabel = new System.Windows.Forms.Label();
			this.m_albumSongsRadioButton = new System.Windows.Forms.RadioButton();
			this.m_artistSongsRadioButton = new System.Windows.Forms.RadioButton();
			this.m_maximizeVarietyCheckBox = new System.Windows.Forms.CheckBox();
			this.m_message2Label = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_messageLabel
			// 
			this.m_messageLabel.AccessibleDescription = resources.GetString("m_messageLabel.AccessibleDescription");
			this.m_messageLabel.AccessibleName = resources.GetString("m_messageLabel.AccessibleName");
			this.m_messageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_messageLabel.Anchor")));
			this.m_messageLabel.AutoSize = ((bool)(resources.GetObject("m_messageLabel.AutoSize")));
			this.m_messageLabel.BackColor = System.Drawing.SystemColors.Control;
			this.m_messageLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_messageLabel.Dock")));
			this.m_messageLabel.Enabled = ((bool)(resources.GetObject("m_messageLabel.Enabled")));
			this.m_messageLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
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
			this.m_messageLabel.Visible = ((bool)(resources.GetObject("m_messageLabel.Visible")));
			// 
			// m_preferedPlayersOrderedListView
			// 
			this.m_preferedPlayersOrderedListView.AccessibleDescription = resources.GetString("m_preferedPlayersOrderedListView.AccessibleDescription");
			this.m_preferedPlayersOrderedListView.AccessibleName = resources.GetString("m_preferedPlayersOrderedListView.AccessibleName");
			this.m_preferedPlayersOrderedListView.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("m_preferedPlayersOrderedListView.Alignment")));
			this.m_preferedPlayersOrderedListView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_preferedPlayersOrderedListView.Anchor")));
			this.m_preferedPlayersOrderedListView.AutoArrange = false;
			this.m_preferedPlayersOrderedListView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_preferedPlayersOrderedListView.BackgroundImage")));
			this.m_preferedPlayersOrderedListView.CausesValidation = false;
			this.m_preferedPlayersOrderedListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																													this.m_playerColumnHeader,
																													this.m_priorityColumnHeader});
			this.m_preferedPlayersOrderedListView.ContextMenu = this.m_playerPriorityContextMenu;
			this.m_preferedPlayersOrderedListView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_preferedPlayersOrderedListView.Dock")));
			this.m_preferedPlayersOrderedListView.Enabled = ((bool)(resources.GetObject("m_preferedPlayersOrderedListView.Enabled")));
			this.m_preferedPlayersOrderedListView.Font = ((System.Drawing.Font)(resources.GetObject("m_preferedPlayersOrderedListView.Font")));
			this.m_preferedPlayersOrderedListView.FullRowSelect = true;
			this.m_preferedPlayersOrderedListView.GridLines = true;
			this.helpProvider.SetHelpKeyword(this.m_preferedPlayersOrderedListView, resources.GetString("m_preferedPlayersOrderedListView.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_preferedPlayersOrderedListView, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_preferedPlayersOrderedListView.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_preferedPlayersOrderedListView, resources.GetString("m_preferedPlayersOrderedListView.HelpString"));
			this.m_preferedPlayersOrderedListView.HideSelection = false;
			this.m_preferedPlayersOrderedListView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_preferedPlayersOrderedListView.ImeMode")));
			this.m_preferedPlayersOrderedListView.LabelWrap = ((bool)(resources.GetObject("m_preferedPlayersOrderedListView.LabelWrap")));
			this.m_preferedPlayersOrderedListView.Location = ((System.Drawing.Point)(resources.GetObject("m_preferedPlayersOrderedListView.Location")));
			this.m_preferedPlayersOrderedListView.MultiSelect = false;
			this.m_preferedPlayersOrderedListView.Name = "m_preferedPlayersOrderedListView";
			this.m_preferedPlayersOrderedListView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_preferedPlayersOrderedListView.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_preferedPlayersOrderedListView, ((bool)(resources.GetObject("m_preferedPlayersOrderedListView.ShowHelp"))));
			this.m_preferedPlayersOrderedListView.Size = ((System.Drawing.Size)(resources.GetObject("m_preferedPlayersOrderedListView.Size")));
			this.m_preferedPlayersOrderedListView.TabIndex = ((int)(resources.GetObject("m_preferedPlayersOrderedListView.TabIndex")));
			this.m_preferedPlayersOrderedListView.Text = resources.GetString("m_preferedPlayersOrderedListView.Text");
			this.m_preferedPlayersOrderedListView.View = System.Windows.Forms.View.Details;
			this.m_preferedPlayersOrderedListView.Visible = ((bool)(resources.GetObject("m_preferedPlayersOrderedListView.Visible")));
			this.m_preferedPlayersOrderedListView.Resize += new System.EventHandler(this.OnResize);
			this.m_preferedPlayersOrderedListView.SelectedIndexChanged += new System.EventHandler(this.OnItemSelection);
			// 
			// m_playerColumnHeader
			// 
			this.m_playerColumnHeader.Text = resources.GetString("m_playerColumnHeader.Text");
			this.m_playerColumnHeader.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_playerColumnHeader.TextAlign")));
			this.m_playerColumnHeader.Width = ((int)(resources.GetObject("m_playerColumnHeader.Width")));
			// 
			// m_priorityColumnHeader
			// 
			this.m_priorityColumnHeader.Text = resources.GetString("m_priorityColumnHeader.Text");
			this.m_priorityColumnHeader.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_priorityColumnHeader.TextAlign")));
			this.m_priorityColumnHeader.Width = ((int)(resources.GetObject("m_priorityColumnHeader.Width")));
			// 
			// m_playerPriorityContextMenu
			// 
			this.m_playerPriorityContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																										this.m_moveUpMenuItem,
																										this.m_moveDownMenuItem});
			this.m_playerPriorityContextMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_playerPriorityContextMenu.RightToLeft")));
			// 
			// m_moveUpMenuItem
			// 
			this.m_moveUpMenuItem.Enabled = ((bool)(resources.GetObject("m_moveUpMenuItem.Enabled")));
			this.m_moveUpMenuItem.Index = 0;
			this.m_moveUpMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_moveUpMenuItem.Shortcut")));
			this.m_moveUpMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_moveUpMenuItem.ShowShortcut")));
			this.m_moveUpMenuItem.Text = resources.GetString("m_moveUpMenuItem.Text");
			this.m_moveUpMenuItem.Visible = ((bool)(resources.GetObject("m_moveUpMenuItem.Visible")));
			this.m_moveUpMenuItem.Click += new System.EventHandler(this.OnMoveUp);
			// 
			// m_moveDownMenuItem
			// 
			this.m_moveDownMenuItem.Enabled = ((bool)(resources.GetObject("m_moveDownMenuItem.Enabled")));
			this.m_moveDownMenuItem.Index = 1;
			this.m_moveDownMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_moveDownMenuItem.Shortcut")));
			this.m_moveDownMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_moveDownMenuItem.ShowShortcut")));
			this.m_moveDownMenuItem.Text = resources.GetString("m_moveDownMenuItem.Text");
			this.m_moveDownMenuItem.Visible = ((bool)(resources.GetObject("m_moveDownMenuItem.Visible")));
			this.m_moveDownMenuItem.Click += new System.EventHandler(this.OnMoveDown);
			// 
			// m_updateAllButton
			// 
			this.m_updateAllButton.AccessibleDescription = resources.GetString("m_updateAllButton.AccessibleDescription");
			this.m_updateAllButton.AccessibleName = resources.GetString("m_updateAllButton.AccessibleName");
			this.m_updateAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_updateAllButton.Anchor")));
			this.m_updateAllButton.BackColor = System.Drawing.SystemColors.Control;
			this.m_updateAllButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_updateAllButton.BackgroundImage")));
			this.m_updateAllButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_updateAllButton.Dock")));
			this.m_updateAllButton.Enabled = ((bool)(resources.GetObject("m_updateAllButton.Enabled")));
			this.m_updateAllButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_updateAllButton.FlatStyle")));
			this.m_updateAllButton.Font = ((System.Drawing.Font)(resources.GetObject("m_updateAllButton.Font")));
			this.helpProvider.SetHelpKeyword(this.m_updateAllButton, resources.GetString("m_updateAllButton.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_updateAllButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_updateAllButton.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_updateAllButton, resources.GetString("m_updateAllButton.HelpString"));
			this.m_updateAllButton.Image = ((System.Drawing.Image)(resources.GetObject("m_updateAllButton.Image")));
			this.m_updateAllButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_updateAllButton.ImageAlign")));
			this.m_updateAllButton.ImageIndex = ((int)(resources.GetObject("m_updateAllButton.ImageIndex")));
			this.m_updateAllButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_updateAllButton.ImeMode")));
			this.m_updateAllButton.Location = ((System.Drawing.Point)(resources.GetObject("m_updateAllButton.Location")));
			this.m_updateAllButton.Name = "m_updateAllButton";
			this.m_updateAllButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_updateAllButton.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_updateAllButton, ((bool)(resources.GetObject("m_updateAllButton.ShowHelp"))));
			this.m_updateAllButton.Size = ((System.Drawing.Size)(resources.GetObject("m_updateAllButton.Size")));
			this.m_updateAllButton.TabIndex = ((int)(resources.GetObject("m_updateAllButton.TabIndex")));
			this.m_updateAllButton.Text = resources.GetString("m_updateAllButton.Text");
			this.m_updateAllButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_updateAllButton.TextAlign")));
			this.m_updateAllButton.Visible = ((bool)(resources.GetObject("m_updateAllButton.Visible")));
			this.m_updateAllButton.Click += new System.EventHandler(this.OnRestoreDefaults);
			// 
			// m_moveUpButton
			// 
			this.m_moveUpButton.AccessibleDescription = resources.GetString("m_moveUpButton.AccessibleDescription");
			this.m_moveUpButton.AccessibleName = resources.GetString("m_moveUpButton.AccessibleName");
			this.m_moveUpButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_moveUpButton.Anchor")));
			this.m_moveUpButton.BackColor = System.Drawing.SystemColors.Control;
			this.m_moveUpButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_moveUpButton.BackgroundImage")));
			this.m_moveUpButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_moveUpButton.Dock")));
			this.m_moveUpButton.Enabled = ((bool)(resources.GetObject("m_moveUpButton.Enabled")));
			this.m_moveUpButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_moveUpButton.FlatStyle")));
			this.m_moveUpButton.Font = ((System.Drawing.Font)(resources.GetObject("m_moveUpButton.Font")));
			this.helpProvider.SetHelpKeyword(this.m_moveUpButton, resources.GetString("m_moveUpButton.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_moveUpButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_moveUpButton.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_moveUpButton, resources.GetString("m_moveUpButton.HelpString"));
			this.m_moveUpButton.Image = ((System.Drawing.Image)(resources.GetObject("m_moveUpButton.Image")));
			this.m_moveUpButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_moveUpButton.ImageAlign")));
			this.m_moveUpButton.ImageIndex = ((int)(resources.GetObject("m_moveUpButton.ImageIndex")));
			this.m_moveUpButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_moveUpButton.ImeMode")));
			this.m_moveUpButton.Location = ((System.Drawing.Point)(resources.GetObject("m_moveUpButton.Location")));
			this.m_moveUpButton.Name = "m_moveUpButton";
			this.m_moveUpButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_moveUpButton.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_moveUpButton, ((bool)(resources.GetObject("m_moveUpButton.ShowHelp"))));
			this.m_moveUpButton.Size = ((System.Drawing.Size)(resources.GetObject("m_moveUpButton.Size")));
			this.m_moveUpButton.TabIndex = ((int)(resources.GetObject("m_moveUpButton.TabIndex")));
			this.m_moveUpButton.Text = resources.GetString("m_moveUpButton.Text");
			this.m_moveUpButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_moveUpButton.TextAlign")));
			this.m_moveUpButton.Visible = ((bool)(resources.GetObject("m_moveUpButton.Visible")));
			this.m_moveUpButton.Click += new System.EventHandler(this.OnMoveUp);
			// 
			// m_moveDownButton
			// 
			this.m_moveDownButton.AccessibleDescription = resources.GetString("m_moveDownButton.AccessibleDescription");
			this.m_moveDownButton.AccessibleName = resources.GetString("m_moveDownButton.AccessibleName");
			this.m_moveDownButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_moveDownButton.Anchor")));
			this.m_moveDownButton.BackColor = System.Drawing.SystemColors.Control;
			this.m_moveDownButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_moveDownButton.BackgroundImage")));
			this.m_moveDownButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_moveDownButton.Dock")));
			this.m_moveDownButton.Enabled = ((bool)(resources.GetObject("m_moveDownButton.Enabled")));
			this.m_moveDownButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_moveDownButton.FlatStyle")));
			this.m_moveDownButton.Font = ((System.Drawing.Font)(resources.GetObject("m_moveDownButton.Font")));
			this.helpProvider.SetHelpKeyword(this.m_moveDownButton, resources.GetString("m_moveDownButton.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_moveDownButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_moveDownButton.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_moveDownButton, resources.GetString("m_moveDownButton.HelpString"));
			this.m_moveDownButton.Image = ((System.Drawing.Image)(resources.GetObject("m_moveDownButton.Image")));
			this.m_moveDownButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_moveDownButton.ImageAlign")));
			this.m_moveDownButton.ImageIndex = ((int)(resources.GetObject("m_moveDownButton.ImageIndex")));
			this.m_moveDownButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_moveDownButton.ImeMode")));
			this.m_moveDownButton.Location = ((System.Drawing.Point)(resources.GetObject("m_moveDownButton.Location")));
			this.m_moveDownButton.Name = "m_moveDownButton";
			this.m_moveDownButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_moveDownButton.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_moveDownButton, ((bool)(resources.GetObject("m_moveDownButton.ShowHelp"))));
			this.m_moveDownButton.Size = ((System.Drawing.Size)(resources.GetObject("m_moveDownButton.Size")));
			this.m_moveDownButton.TabIndex = ((int)(resources.GetObject("m_moveDownButton.TabIndex")));
			this.m_moveDownButton.Text = resources.GetString("m_moveDownButton.Text");
			this.m_moveDownButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_moveDownButton.TextAlign")));
			this.m_moveDownButton.Visible = ((bool)(resources.GetObject("m_moveDownButton.Visible")));
			this.m_moveDownButton.Click += new System.EventHandler(this.OnMoveDown);
			// 
			// m_navigationMenuLabel
			// 
			this.m_navigationMenuLabel.AccessibleDescription = resources.GetString("m_navigationMenuLabel.AccessibleDescription");
			this.m_navigationMenuLabel.AccessibleName = resources.GetString("m_navigationMenuLabel.AccessibleName");
			this.m_navigationMenuLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_navigationMenuLabel.Anchor")));
			this.m_navigationMenuLabel.AutoSize = ((bool)(resources.GetObject("m_navigationMenuLabel.AutoSize")));
			this.m_navigationMenuLabel.BackColor = System.Drawing.SystemColors.Control;
			this.m_navigationMenuLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_navigationMenuLabel.Dock")));
			this.m_navigationMenuLabel.Enabled = ((bool)(resources.GetObject("m_navigationMenuLabel.Enabled")));
			this.m_navigationMenuLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_navigationMenuLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_navigationMenuLabel.Font")));
			this.helpProvider.SetHelpKeyword(this.m_navigationMenuLabel, resources.GetString("m_navigationMenuLabel.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_navigationMenuLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_navigationMenuLabel.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_navigationMenuLabel, resources.GetString("m_navigationMenuLabel.HelpString"));
			this.m_navigationMenuLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_navigationMenuLabel.Image")));
			this.m_navigationMenuLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_navigationMenuLabel.ImageAlign")));
			this.m_navigationMenuLabel.ImageIndex = ((int)(resources.GetObject("m_navigationMenuLabel.ImageIndex")));
			this.m_navigationMenuLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_navigationMenuLabel.ImeMode")));
			this.m_navigationMenuLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_navigationMenuLabel.Location")));
			this.m_navigationMenuLabel.Name = "m_navigationMenuLabel";
			this.m_navigationMenuLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_navigationMenuLabel.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_navigationMenuLabel, ((bool)(resources.GetObject("m_navigationMenuLabel.ShowHelp"))));
			this.m_navigationMenuLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_navigationMenuLabel.Size")));
			this.m_navigationMenuLabel.TabIndex = ((int)(resources.GetObject("m_navigationMenuLabel.TabIndex")));
			this.m_navigationMenuLabel.Text = resources.GetString("m_navigationMenuLabel.Text");
			this.m_navigationMenuLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_navigationMenuLabel.TextAlign")));
			this.m_navigationMenuLabel.Visible = ((bool)(resources.GetObject("m_navigationMenuLabel.Visible")));
			// 
			// m_shuffleLabel
			// 
			this.m_shuffleLabel.AccessibleDescription = resources.GetString("m_shuffleLabel.AccessibleDescription");
			this.m_shuffleLabel.AccessibleName = resources.GetString("m_shuffleLabel.AccessibleName");
			this.m_shuffleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_shuffleLabel.Anchor")));
			this.m_shuffleLabel.AutoSize = ((bool)(resources.GetObject("m_shuffleLabel.AutoSize")));
			this.m_shuffleLabel.BackColor = System.Drawing.SystemColors.Control;
			this.m_shuffleLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_shuffleLabel.Dock")));
			this.m_shuffleLabel.Enabled = ((bool)(resources.GetObject("m_shuffleLabel.Enabled")));
			this.m_shuffleLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_shuffleLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_shuffleLabel.Font")));
			this.helpProvider.SetHelpKeyword(this.m_shuffleLabel, resources.GetString("m_shuffleLabel.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_shuffleLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_shuffleLabel.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_shuffleLabel, resources.GetString("m_shuffleLabel.HelpString"));
			this.m_shuffleLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_shuffleLabel.Image")));
			this.m_shuffleLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_shuffleLabel.ImageAlign")));
			this.m_shuffleLabel.ImageIndex = ((int)(resources.GetObject("m_shuffleLabel.ImageIndex")));
			this.m_shuffleLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_shuffleLabel.ImeMode")));
			this.m_shuffleLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_shuffleLabel.Location")));
			this.m_shuffleLabel.Name = "m_shuffleLabel";
			this.m_shuffleLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_shuffleLabel.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_shuffleLabel, ((bool)(resources.GetObject("m_shuffleLabel.ShowHelp"))));
			this.m_shuffleLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_shuffleLabel.Size")));
			this.m_shuffleLabel.TabIndex = ((int)(resources.GetObject("m_shuffleLabel.TabIndex")));
			this.m_shuffleLabel.Text = resources.GetString("m_shuffleLabel.Text");
			this.m_shuffleLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_shuffleLabel.TextAlign")));
			this.m_shuffleLabel.Visible = ((bool)(resources.GetObject("m_shuffleLabel.Visible")));
			// 
			// m_albumSongsRadioButton
			// 
			this.m_albumSongsRadioButton.AccessibleDescription = resources.GetString("m_albumSongsRadioButton.AccessibleDescription");
			this.m_albumSongsRadioButton.AccessibleName = resources.GetString("m_albumSongsRadioButton.AccessibleName");
			this.m_albumSongsRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_albumSongsRadioButton.Anchor")));
			this.m_albumSongsRadioButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_albumSongsRadioButton.Appearance")));
			this.m_albumSongsRadioButton.BackColor = System.Drawing.SystemColors.Control;
			this.m_albumSongsRadioButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_albumSongsRadioButton.BackgroundImage")));
			this.m_albumSongsRadioButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_albumSongsRadioButton.CheckAlign")));
			this.m_albumSongsRadioButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_albumSongsRadioButton.Dock")));
			this.m_albumSongsRadioButton.Enabled = ((bool)(resources.GetObject("m_albumSongsRadioButton.Enabled")));
			this.m_albumSongsRadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_albumSongsRadioButton.FlatStyle")));
			this.m_albumSongsRadioButton.Font = ((System.Drawing.Font)(resources.GetObject("m_albumSongsRadioButton.Font")));
			this.helpProvider.SetHelpKeyword(this.m_albumSongsRadioButton, resources.GetString("m_albumSongsRadioButton.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_albumSongsRadioButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_albumSongsRadioButton.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_albumSongsRadioButton, resources.GetString("m_albumSongsRadioButton.HelpString"));
			this.m_albumSongsRadioButton.Image = ((System.Drawing.Image)(resources.GetObject("m_albumSongsRadioButton.Image")));
			this.m_albumSongsRadioButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_albumSongsRadioButton.ImageAlign")));
			this.m_albumSongsRadioButton.ImageIndex = ((int)(resources.GetObject("m_albumSongsRadioButton.ImageIndex")));
			this.m_albumSongsRadioButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_albumSongsRadioButton.ImeMode")));
			this.m_albumSongsRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("m_albumSongsRadioButton.Location")));
			this.m_albumSongsRadioButton.Name = "m_albumSongsRadioButton";
			this.m_albumSongsRadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_albumSongsRadioButton.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_albumSongsRadioButton, ((bool)(resources.GetObject("m_albumSongsRadioButton.ShowHelp"))));
			this.m_albumSongsRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("m_albumSongsRadioButton.Size")));
			this.m_albumSongsRadioButton.TabIndex = ((int)(resources.GetObject("m_albumSongsRadioButton.TabIndex")));
			this.m_albumSongsRadioButton.Text = resources.GetString("m_albumSongsRadioButton.Text");
			this.m_albumSongsRadioButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_albumSongsRadioButton.TextAlign")));
			this.m_albumSongsRadioButton.Visible = ((bool)(resources.GetObject("m_albumSongsRadioButton.Visible")));
			this.m_albumSongsRadioButton.CheckedChanged += new System.EventHandler(this.OnAlbumSongsRadioButtonCheckedChanged);
			// 
			// m_artistSongsRadioButton
			// 
			this.m_artistSongsRadioButton.AccessibleDescription = resources.GetString("m_artistSongsRadioButton.AccessibleDescription");
			this.m_artistSongsRadioButton.AccessibleName = resources.GetString("m_artistSongsRadioButton.AccessibleName");
			this.m_artistSongsRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_artistSongsRadioButton.Anchor")));
			this.m_artistSongsRadioButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_artistSongsRadioButton.Appearance")));
			this.m_artistSongsRadioButton.BackColor = System.Drawing.SystemColors.Control;
			this.m_artistSongsRadioButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_artistSongsRadioButton.BackgroundImage")));
			this.m_artistSongsRadioButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_artistSongsRadioButton.CheckAlign")));
			this.m_artistSongsRadioButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_artistSongsRadioButton.Dock")));
			this.m_artistSongsRadioButton.Enabled = ((bool)(resources.GetObject("m_artistSongsRadioButton.Enabled")));
			this.m_artistSongsRadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_artistSongsRadioButton.FlatStyle")));
			this.m_artistSongsRadioButton.Font = ((System.Drawing.Font)(resources.GetObject("m_artistSongsRadioButton.Font")));
			this.helpProvider.SetHelpKeyword(this.m_artistSongsRadioButton, resources.GetString("m_artistSongsRadioButton.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_artistSongsRadioButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_artistSongsRadioButton.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_artistSongsRadioButton, resources.GetString("m_artistSongsRadioButton.HelpString"));
			this.m_artistSongsRadioButton.Image = ((System.Drawing.Image)(resources.GetObject("m_artistSongsRadioButton.Image")));
			this.m_artistSongsRadioButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_artistSongsRadioButton.ImageAlign")));
			this.m_artistSongsRadioButton.ImageIndex = ((int)(resources.GetObject("m_artistSongsRadioButton.ImageIndex")));
			this.m_artistSongsRadioButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_artistSongsRadioButton.ImeMode")));
			this.m_artistSongsRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("m_artistSongsRadioButton.Location")));
			this.m_artistSongsRadioButton.Name = "m_artistSongsRadioButton";
			this.m_artistSongsRadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_artistSongsRadioButton.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_artistSongsRadioButton, ((bool)(resources.GetObject("m_artistSongsRadioButton.ShowHelp"))));
			this.m_artistSongsRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("m_artistSongsRadioButton.Size")));
			this.m_artistSongsRadioButton.TabIndex = ((int)(resources.GetObject("m_artistSongsRadioButton.TabIndex")));
			this.m_artistSongsRadioButton.Text = resources.GetString("m_artistSongsRadioButton.Text");
			this.m_artistSongsRadioButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_artistSongsRadioButton.TextAlign")));
			this.m_artistSongsRadioButton.Visible = ((bool)(resources.GetObject("m_artistSongsRadioButton.Visible")));
			this.m_artistSongsRadioButton.CheckedChanged += new System.EventHandler(this.OnArtistSongsRadioButtonCheckedChanged);
			// 
			// m_maximizeVarietyCheckBox
			// 
			this.m_maximizeVarietyCheckBox.AccessibleDescription = resources.GetString("m_maximizeVarietyCheckBox.AccessibleDescription");
			this.m_maximizeVarietyCheckBox.AccessibleName = resources.GetString("m_maximizeVarietyCheckBox.AccessibleName");
			this.m_maximizeVarietyCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_maximizeVarietyCheckBox.Anchor")));
			this.m_maximizeVarietyCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_maximizeVarietyCheckBox.Appearance")));
			this.m_maximizeVarietyCheckBox.BackColor = System.Drawing.SystemColors.Control;
			this.m_maximizeVarietyCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_maximizeVarietyCheckBox.BackgroundImage")));
			this.m_maximizeVarietyCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_maximizeVarietyCheckBox.CheckAlign")));
			this.m_maximizeVarietyCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_maximizeVarietyCheckBox.Dock")));
			this.m_maximizeVarietyCheckBox.Enabled = ((bool)(resources.GetObject("m_maximizeVarietyCheckBox.Enabled")));
			this.m_maximizeVarietyCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_maximizeVarietyCheckBox.FlatStyle")));
			this.m_maximizeVarietyCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("m_maximizeVarietyCheckBox.Font")));
			this.helpProvider.SetHelpKeyword(this.m_maximizeVarietyCheckBox, resources.GetString("m_maximizeVarietyCheckBox.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_maximizeVarietyCheckBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_maximizeVarietyCheckBox.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_maximizeVarietyCheckBox, resources.GetString("m_maximizeVarietyCheckBox.HelpString"));
			this.m_maximizeVarietyCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("m_maximizeVarietyCheckBox.Image")));
			this.m_maximizeVarietyCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_maximizeVarietyCheckBox.ImageAlign")));
			this.m_maximizeVarietyCheckBox.ImageIndex = ((int)(resources.GetObject("m_maximizeVarietyCheckBox.ImageIndex")));
			this.m_maximizeVarietyCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_maximizeVarietyCheckBox.ImeMode")));
			this.m_maximizeVarietyCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("m_maximizeVarietyCheckBox.Location")));
			this.m_maximizeVarietyCheckBox.Name = "m_maximizeVarietyCheckBox";
			this.m_maximizeVarietyCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_maximizeVarietyCheckBox.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_maximizeVarietyCheckBox, ((bool)(resources.GetObject("m_maximizeVarietyCheckBox.ShowHelp"))));
			this.m_maximizeVarietyCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("m_maximizeVarietyCheckBox.Size")));
			this.m_maximizeVarietyCheckBox.TabIndex = ((int)(resources.GetObject("m_maximizeVarietyCheckBox.TabIndex")));
			this.m_maximizeVarietyCheckBox.Text = resources.GetString("m_maximizeVarietyCheckBox.Text");
			this.m_maximizeVarietyCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_maximizeVarietyCheckBox.TextAlign")));
			this.m_maximizeVarietyCheckBox.Visible = ((bool)(resources.GetObject("m_maximizeVarietyCheckBox.Visible")));
			// 
			// m_message2Label
			// 
			this.m_message2Label.AccessibleDescription = resources.GetString("m_message2Label.AccessibleDescription");
			this.m_message2Label.AccessibleName = resources.GetString("m_message2Label.AccessibleName");
			this.m_message2Label.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_message2Label.Anchor")));
			this.m_message2Label.AutoSize = ((bool)(resources.GetObject("m_message2Label.AutoSize")));
			this.m_message2Label.BackColor = System.Drawing.SystemColors.Control;
			this.m_message2Label.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_message2Label.Dock")));
			this.m_message2Label.Enabled = ((bool)(resources.GetObject("m_message2Label.Enabled")));
			this.m_message2Label.FlatStyle = System.Windows.Forms.FlatStyle.System;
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
			// 
			// AdvancedConfigurationView
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.m_message2Label);
			this.Controls.Add(this.m_maximizeVarietyCheckBox);
			this.Controls.Add(this.m_artistSongsRadioButton);
			this.Controls.Add(this.m_albumSongsRadioButton);
			this.Controls.Add(this.m_shuffleLabel);
			this.Controls.Add(this.m_navigationMenuLabel);
			this.Controls.Add(this.m_moveDownButton);
			this.Controls.Add(this.m_moveUpButton);
			this.Controls.Add(this.m_updateAllButton);
			this.Controls.Add(this.m_preferedPlayersOrderedListView);
			this.Controls.Add(this.m_messageLabel);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.helpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.helpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "AdvancedConfigurationView";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Text = resources.GetString("$this.Text");
			this.ResumeLayout(false);

		}
		#endregion
	
		public AdvancedConfigurationView(IMusic musicComponent, MediaRemoteDeviceConfiguration mediaRemoteDeviceConfiguration) : this()
		{
			m_musicComponent = musicComponent;
			m_mediaRemoteDeviceConfiguration = mediaRemoteDeviceConfiguration;
		}

		/// <summary>
		/// Holds a player's id and the priority shown for it on this page. The working ranking
		/// lives on the list items' Tags and reaches the players only in OnLeave.
		/// </summary>
		private class Key
		{
			public MusicApplicationIds AppId;
			public int AssignedPriority;

			public Key(MusicApplicationIds appId, int assignedPriority)
			{
				AppId = appId;
				AssignedPriority = assignedPriority;
			}
		}

		#region Overrides
		public override void OnEnter()
		{		
			base.OnEnter ();
			m_musicComponent.ShuffleMaximizeArtistVarietyChanged += new EventHandler (OnShuffleMaximizeArtistVarietyChanged);
			// These start disabled. Selecting the first item in ListPreferedPlayer raises
			// SelectedIndexChanged, which enables them as the selection allows.
			m_moveUpButton.Enabled = false;
            m_moveDownButton.Enabled = false;
			ListPreferedPlayer();
			if (m_mediaRemoteDeviceConfiguration != null)
			{
				m_albumSongsRadioButton.Enabled = true;
				m_artistSongsRadioButton.Enabled = true;
				SetArtistViewRadioButtons ();
				m_maximizeVarietyCheckBox.Enabled = true;
				SetShuffleModeCheckBox();
				// On the first visit, artist variety is checked regardless of the stored value.
				// This must come after SetShuffleModeCheckBox, or that call would overwrite it.
				if (!m_dialogInfo.Configured)
				{
					m_maximizeVarietyCheckBox.Checked = true;
				}
				m_mediaRemoteDeviceConfiguration.MediaRemoteDeviceConfigurationChanged +=
					new MediaRemoteDeviceConfigurationEventHandler (
					OnMediaRemoteDeviceConfigurationChanged);
			}
			else
			{
				m_albumSongsRadioButton.Checked = false;
				m_albumSongsRadioButton.Enabled = false;
				m_artistSongsRadioButton.Checked = false;
				m_artistSongsRadioButton.Enabled = false;
				m_maximizeVarietyCheckBox.Checked = false;
				m_maximizeVarietyCheckBox.Enabled = false;
			}
			// The menu items copy the button states, so this runs after the buttons have been set.
			InitializeMenuItemsAndButtons ();
			SynchMenuItemsAndButtonStates ();
		}

		public override void OnLeave()
		{
			// Unsubscribe before writing the shuffle setting below. Otherwise our own write would
			// raise the change event and queue a refresh of a page that is being left.
			m_musicComponent.ShuffleMaximizeArtistVarietyChanged -= new EventHandler (OnShuffleMaximizeArtistVarietyChanged);
			m_musicComponent.ShuffleMaximizeArtistVariety = m_maximizeVarietyCheckBox.Checked;
			if (m_mediaRemoteDeviceConfiguration != null)
			{
				m_mediaRemoteDeviceConfiguration.MediaRemoteDeviceConfigurationChanged -= 
					new MediaRemoteDeviceConfigurationEventHandler (
					OnMediaRemoteDeviceConfigurationChanged);
				if (m_albumSongsRadioButton.Checked)
				{
					// Only these two strings are written. SetArtistViewRadioButtons reads back the
					// same two.
					m_mediaRemoteDeviceConfiguration.ArtistView = "ViewByAlbums";
				}
				else
				{
					m_mediaRemoteDeviceConfiguration.ArtistView = "ViewBySongs";
				}
			}
			// This writes every shown player's priority back by id. Players that were filtered out
			// of the list keep the priority they already had.
			for (int i = 0 ; i < m_preferedPlayersOrderedListView.Items.Count ; i++)
			{
				ListViewItem item = m_preferedPlayersOrderedListView.Items[i];
				Key key = (Key) item.Tag;
				m_musicComponent.Applications[key.AppId].Player.Priority = key.AssignedPriority;
			}
			// After the first visit, OnEnter no longer forces artist variety on.
			m_dialogInfo.Configured = true;
			base.OnLeave ();
		}

		public override void OnAbort()
		{
			// The subscriptions of OnEnter end here too, with nothing written back.
			m_musicComponent.ShuffleMaximizeArtistVarietyChanged -= new EventHandler (OnShuffleMaximizeArtistVarietyChanged);
			if (m_mediaRemoteDeviceConfiguration != null)
			{
				m_mediaRemoteDeviceConfiguration.MediaRemoteDeviceConfigurationChanged -= 
					new MediaRemoteDeviceConfigurationEventHandler (
					OnMediaRemoteDeviceConfigurationChanged);
			}
			base.OnAbort ();
		}

		public override Icon GetImage()
		{
			return Resources.AdvancedIcon;
		}
		#endregion
	
		#region Event handlers

		private void OnItemSelection (object sender, EventArgs e) 
		{
			SetButtonsState ();
		}

		private void OnRestoreDefaults (object sender, EventArgs e) 
		{
			// The default order is rebuilt by the music component, and the list is then reloaded
			// from it. Reloading discards unsaved moves.
			m_musicComponent.RestoreDefaultPreferredPlayers ();
			ListPreferedPlayer ();
		}

		private void OnResize(object sender, EventArgs e)
		{
			// The columns split the client width 80/20. For example, 500 pixels gives 400 and 100.
			m_preferedPlayersOrderedListView.Columns[0].Width = (int)(m_preferedPlayersOrderedListView.ClientSize.Width * .80);
			m_preferedPlayersOrderedListView.Columns[1].Width = (int)(m_preferedPlayersOrderedListView.ClientSize.Width * .20);
		}

		private void OnMoveUp(object sender, EventArgs e) 
		{
			ListViewItem selectedItem = m_preferedPlayersOrderedListView.SelectedItems[0];
			int selectedItemIndex = selectedItem.Index;
			Key selectedItemKey = (Key) selectedItem.Tag;
			// Up and down swap the priorities of two neighbours. For example,
			// priorities 2 and 1 become 1 and 2. The swapped numbers are what OnLeave saves.
			int selectedItemPriority = selectedItemKey.AssignedPriority;
			selectedItemKey.AssignedPriority = ((Key) m_preferedPlayersOrderedListView.Items[selectedItemIndex - 1].Tag).AssignedPriority;
			selectedItem.SubItems[1].Text = selectedItemKey.AssignedPriority.ToString();

			ListViewItem previousItem = m_preferedPlayersOrderedListView.Items[selectedItemIndex - 1];
			Key previousItemKey = (Key) previousItem.Tag;
			previousItemKey.AssignedPriority = selectedItemPriority;
			previousItem.SubItems[1].Text = previousItemKey.AssignedPriority.ToString();

			// The item is taken out and put back one place higher, so the row order matches the
			// swapped priorities.
			m_preferedPlayersOrderedListView.Items.RemoveAt(selectedItemIndex);
			m_preferedPlayersOrderedListView.Items.Insert(selectedItemIndex - 1, selectedItem);
		}
		
		private void OnMoveDown(object sender, EventArgs e) 
		{
			ListViewItem selectedItem = m_preferedPlayersOrderedListView.SelectedItems[0];
			int selectedItemIndex = selectedItem.Index;
			Key selectedItemKey = (Key) selectedItem.Tag;
			int selectedItemPriority = selectedItemKey.AssignedPriority;
			selectedItemKey.AssignedPriority = ((Key) m_preferedPlayersOrderedListView.Items[selectedItemIndex + 1].Tag).AssignedPriority;
			selectedItem.SubItems[1].Text = selectedItemKey.AssignedPriority.ToString();

			ListViewItem nextItem = m_preferedPlayersOrderedListView.Items[selectedItemIndex + 1];
			Key nextItemKey = (Key) nextItem.Tag;
			nextItemKey.AssignedPriority = selectedItemPriority;
			nextItem.SubItems[1].Text = nextItemKey.AssignedPriority.ToString();

			m_preferedPlayersOrderedListView.Items.RemoveAt(selectedItemIndex);
			// Once the item is removed the list is one shorter. If the item was second to last,
			// its new place is the end of the list, so it is appended there.
			if (selectedItemIndex+1 >= m_preferedPlayersOrderedListView.Items.Count)
			{
				m_preferedPlayersOrderedListView.Items.Add(selectedItem);
			}
			else
			{
				m_preferedPlayersOrderedListView.Items.Insert(selectedItemIndex+1, selectedItem);
			}
		}

		private void OnShuffleMaximizeArtistVarietyChanged (object sender, EventArgs e)
		{
			// The event can be raised away from the UI thread, so the check box is updated through
			// BeginInvoke.
			BeginInvoke (new Delegates.Void (SetShuffleModeCheckBox));
		}

		private void OnMediaRemoteDeviceConfigurationChanged (object sender, MediaRemoteDeviceConfigurationEventArgs e)
		{
			if (e.Type == typeof (ArtistView))
			{
				// Only artist-view changes matter here. The update is marshalled to the UI thread
				// like the shuffle update.
				BeginInvoke (new Delegates.Void (SetArtistViewRadioButtons));
			}
		}

		private void OnAlbumSongsRadioButtonCheckedChanged(object sender, EventArgs e)
		{
			// Keeps the two radio buttons opposite each other. The equality check stops the two
			// handlers from setting each other back and forth.
			if (m_artistSongsRadioButton.Checked == m_albumSongsRadioButton.Checked)
			{
				m_artistSongsRadioButton.Checked = !m_albumSongsRadioButton.Checked;
			}
		}

		private void OnArtistSongsRadioButtonCheckedChanged(object sender, EventArgs e)
		{
			if (m_artistSongsRadioButton.Checked == m_albumSongsRadioButton.Checked)
			{
				m_albumSongsRadioButton.Checked = !m_artistSongsRadioButton.Checked;
			}
		}
		#endregion

		#region Private helpers
		private void ListPreferedPlayer()
		{
			m_preferedPlayersOrderedListView.Items.Clear();
			// Only available, user-visible players with a player object are listed, in their
			// current priority order.
			foreach(IMusicApplication app in m_musicComponent.Applications.SortedByPlayerPriority)
			{
				if(app.Available && app.Player != null && app.Player.UserVisible)
				{
					ListViewItem item = new ListViewItem(new string[] {app.Name, app.Player.Priority.ToString()});
					item.Tag = new Key(app.Id, app.Player.Priority);
					m_preferedPlayersOrderedListView.Items.Add(item);
				}
			}
			// When the list is empty nothing is selected, and both move buttons stay disabled.
			if (m_preferedPlayersOrderedListView.Items.Count > 0)
			{
				m_preferedPlayersOrderedListView.Items[0].Selected = true;
			}
		}

		private void InitializeMenuItemsAndButtons ()
		{
			m_moveUpButton.Text = Resources.MoveUp;
			m_moveDownButton.Text = Resources.MoveDown;
			m_moveUpMenuItem.Text = Resources.MoveUp;
			m_moveDownMenuItem.Text = Resources.MoveDown;
		}

		private void SynchMenuItemsAndButtonStates ()
		{
			m_moveUpMenuItem.Enabled = m_moveUpButton.Enabled;
			m_moveDownMenuItem.Enabled = m_moveDownButton.Enabled;
		}

		private void SetButtonsState ()
		{
			// Up needs an item above the selection and down needs an item below it. With one item,
			// both are disabled.
			m_moveUpButton.Enabled = m_preferedPlayersOrderedListView.SelectedItems.Count > 0 &&
									m_preferedPlayersOrderedListView.SelectedIndices[0] > 0;
			m_moveDownButton.Enabled = m_preferedPlayersOrderedListView.SelectedItems.Count > 0 &&
									   m_preferedPlayersOrderedListView.SelectedIndices[0] < m_preferedPlayersOrderedListView.Items.Count - 1;
			m_updateAllButton.Enabled = true;
			SynchMenuItemsAndButtonStates ();
		}

		private void SetArtistViewRadioButtons()
		{
			if (m_mediaRemoteDeviceConfiguration == null)
			{
				return;
			}
			string artistView = m_mediaRemoteDeviceConfiguration.ArtistView;
			// Any value other than these two leaves both radio buttons as they are.
			if (artistView == "ViewByAlbums")
			{
				m_albumSongsRadioButton.Checked = true;
			}
			else if (artistView == "ViewBySongs")
			{
				m_artistSongsRadioButton.Checked = true;
			}
		}

		private void SetShuffleModeCheckBox ()
		{
			m_maximizeVarietyCheckBox.Checked = m_musicComponent.ShuffleMaximizeArtistVariety;
		}
		#endregion
	}
}
