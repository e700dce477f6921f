/*
 * Shows a settings page that lists every audio output known to the sound controller, each with a
 * name, an on/off icon and a status, and lets the user turn playback on or off for an output, play
 * a test sound, rename it, unpair a gateway, or start discovery of a new receiver.
 * RefreshReceiverLvi rebuilds the whole list and restores the selection. It runs on entry, on
 * output refreshes, on streaming-state changes and on device events. The selection handler then
 * decides which buttons are enabled, and SynchMenuItemsAndButtonStates copies that onto the
 * context menu. Device events arrive through a chain of subscriptions started at Load: first the
 * device manager, then each new gateway or gateway dongle, then their pairing and connection
 * events. Whether a dongle is connected is kept in m_gatewayDongle, which gates the add button.
 */
using System;
using System.Windows.Forms;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Core.UI;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Engine;
using Calbelia.StreamPoint.Source.Engine;
using IAudioOutput = Calbelia.StreamPoint.Source.Engine.IAudioOutput;
using Calbelia.Runtime.Remoting;

namespace Calbelia.StreamPoint.Device.MediaRemote.UI
{
	internal class ReceiversConfigurationView : SettingsView
	{
		private Button m_playButton;
		private ColumnHeader m_nameColumnHeader;
		private ColumnHeader m_statusColumnHeader;
		private Button m_testButton;
		private Button m_renameButton;
		private Button m_deleteButton;
		private Button m_addButton;
		private ListViewFixedHeader m_receiverListView;
		private ContextMenu m_receiverContextMenu;
		private Label m_playersLabel;
		private ImageList m_stateImageList;
		private MenuItem m_playMenuItem;
		private MenuItem m_testMenuItem;
		private MenuItem m_renameMenuItem;
		private MenuItem m_deleteMenuItem;
		private Label lblLocalPlaybackWhileStreaming;
		private CheckBox chkLocalPlaybackWhileStreaming;
		private System.ComponentModel.IContainer components = null;
		private ISoundController				m_soundController = null;
		private IMusic							m_music			  = null;
		private ISoundTester					m_soundTester	  = null;		
		/// <summary>
		/// The StreamingState found among the music object's States. RefreshReceiverLvi and
		/// OnReceiverSelection read Streaming from it without a null check, so the constructor must
		/// find one.
		/// </summary>
		private StreamingState					m_streamingState  = null;
		/// <summary>
		/// Set when a gateway dongle reports Connected and cleared on Disconnected; it must be
		/// non-null for the add button to be enabled.
		/// </summary>
		private IGatewayDongle					m_gatewayDongle   = null;

		/// <summary>
		/// Builds the controls and their localized texts, then copies the designer's button enabled
		/// states onto the menu items. Controller, music and streaming state stay null; only the
		/// two-argument constructor sets them.
		/// </summary>
		public ReceiversConfigurationView() 
		{
			InitializeComponent();
			InitializeMenuItemsAndButtons();
			SynchMenuItemsAndButtonStates();
		}

		/// <summary>
		/// Runs the parameterless constructor first, then creates a sound tester that this view
		/// owns and disposes. It hooks StateChanged on each StreamingState found, with the field
		/// keeping the last one, and hooks AudioOutputsRefreshed; Dispose removes both hooks.
		/// </summary>
		public ReceiversConfigurationView(ISoundController soundController, IMusic music) : this()
		{
			m_music = music;
			m_soundController = soundController;
			m_soundTester  = m_music.CreateNewSoundTester();
			m_gatewayDongle = null;

			foreach (BaseState state in (m_music as IStreamPointConsumable).States)
			{
				if (state is StreamingState)
				{
					m_streamingState = state as StreamingState;
					state.StateChanged += new StateChangeHandler(OnStreamingStateChanged);
				}
			}
			m_soundController.AudioOutputsRefreshed += new AudioOutputsRefreshedDelegate(OnAudioOutputsRefreshed);
		}

		/// <summary>
		/// Reads almost every control property from this class's resource file. Each button shares
		/// its Click handler with the matching context-menu item (play, test, rename, delete), so
		/// both routes behave the same.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ReceiversConfigurationView));
			this.m_receiverListView = new ListViewFixedHeader();
			this.m_nameColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.m_statusColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.m_receiverContextMenu = new System.Windows.Forms.ContextMenu();
			this.m_playMenuItem = new System.Windows.Forms.MenuItem();
			this.m_testMenuItem = new System.Windows.Forms.MenuItem();
			this.m_renameMenuItem = new System.Windows.Forms.MenuItem();
			this.m_deleteMenuItem = new System.Windows.Forms.MenuItem();
			this.m_stateImageList = new System.Windows.Forms.ImageList(this.components);
			this.m_playButton = new System.Windows.Forms.Button();
			this.m_testButton = new System.Windows.Forms.Button();
			this.m_renameButton = new System.Windows.Forms.Button();
			this.m_deleteButton = new System.Windows.Forms.Button();
			this.m_addButton = new System.Windows.Forms.Button();
			this.m_playersLabel = new System.Windows.Forms.Label();
			this.lblLocalPlaybackWhileStreaming = new System.Windows.Forms.Label();
			this.chkLocalPlaybackWhileStreaming = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// m_receiverListView
			// 
			this.m_receiverListView.AccessibleDescription = resources.GetString("m_receiverListView.AccessibleDescription");
			this.m_receiverListView.AccessibleName = resources.GetString("m_receiverListView.AccessibleName");
			this.m_receiverListView.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("m_receiverListView.Alignment")));
			this.m_receiverListView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_receiverListView.Anchor")));
			this.m_receiverListView.AutoArrange = false;
			this.m_receiverListView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_receiverListView.BackgroundImage")));
			this.m_receiverListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								  this.m_nameColumnHeader,
																								  this.m_statusColumnHeader});
			this.m_receiverListView.ContextMenu = this.m_receiverContextMenu;
			this.m_receiverListView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_receiverListView.Dock")));
			this.m_receiverListView.Enabled = ((bool)(resources.GetObject("m_receiverListView.Enabled")));
			this.m_receiverListView.Font = ((System.Drawing.Font)(resources.GetObject("m_receiverListView.Font")));
			this.m_receiverListView.FullRowSelect = true;
			this.m_receiverListView.GridLines = true;
			this.helpProvider.SetHelpKeyword(this.m_receiverListView, resources.GetString("m_receiverListView.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_receiverListView, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_receiverListView.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_receiverListView, resources.GetString("m_receiverListView.HelpString"));
			this.m_receiverListView.HideSelection = false;
			this.m_receiverListView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_receiverListView.ImeMode")));
			this.m_receiverListView.LabelWrap = ((bool)(resources.GetObject("m_receiverListView.LabelWrap")));
			this.m_receiverListView.Location = ((System.Drawing.Point)(resources.GetObject("m_receiverListView.Location")));
			this.m_receiverListView.MultiSelect = false;
			this.m_receiverListView.Name = "m_receiverListView";
			this.m_receiverListView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_receiverListView.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_receiverListView, ((bool)(resources.GetObject("m_receiverListView.ShowHelp"))));
			this.m_receiverListView.Size = ((System.Drawing.Size)(resources.GetObject("m_receiverListView.Size")));
			this.m_receiverListView.SmallImageList = this.m_stateImageList;
			this.m_receiverListView.TabIndex = ((int)(resources.GetObject("m_receiverListView.TabIndex")));
			this.m_receiverListView.Text = resources.GetString("m_receiverListView.Text");
			this.m_receiverListView.View = System.Windows.Forms.View.Details;
			this.m_receiverListView.Visible = ((bool)(resources.GetObject("m_receiverListView.Visible")));
			this.m_receiverListView.Resize += new System.EventHandler(this.OnResize);
			this.m_receiverListView.DoubleClick += new System.EventHandler(this.OnDoubleClickPlayToRoom);
			this.m_receiverListView.SelectedIndexChanged += new System.EventHandler(this.OnReceiverSelection);
			// 
			// m_nameColumnHeader
			// 
			this.m_nameColumnHeader.Text = resources.GetString("m_nameColumnHeader.Text");
			this.m_nameColumnHeader.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_nameColumnHeader.TextAlign")));
			this.m_nameColumnHeader.Width = ((int)(resources.GetObject("m_nameColumnHeader.Width")));
			// 
			// m_statusColumnHeader
			// 
			this.m_statusColumnHeader.Text = resources.GetString("m_statusColumnHeader.Text");
			this.m_statusColumnHeader.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_statusColumnHeader.TextAlign")));
			this.m_statusColumnHeader.Width = ((int)(resources.GetObject("m_statusColumnHeader.Width")));
			// 
			// m_receiverContextMenu
			// 
			this.m_receiverContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								   this.m_playMenuItem,
																								   this.m_testMenuItem,
																								   this.m_renameMenuItem,
																								   this.m_deleteMenuItem});
			this.m_receiverContextMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_receiverContextMenu.RightToLeft")));
			// 
			// m_playMenuItem
			// 
			this.m_playMenuItem.Enabled = ((bool)(resources.GetObject("m_playMenuItem.Enabled")));
			this.m_playMenuItem.Index = 0;
			this.m_playMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_playMenuItem.Shortcut")));
			this.m_playMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_playMenuItem.ShowShortcut")));
			this.m_playMenuItem.Text = resources.GetString("m_playMenuItem.Text");
			this.m_playMenuItem.Visible = ((bool)(resources.GetObject("m_playMenuItem.Visible")));
			this.m_playMenuItem.Click += new System.EventHandler(this.OnStartStopPlaying);
			// 
			// m_testMenuItem
			// 
			this.m_testMenuItem.Enabled = ((bool)(resources.GetObject("m_testMenuItem.Enabled")));
			this.m_testMenuItem.Index = 1;
			this.m_testMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_testMenuItem.Shortcut")));
			this.m_testMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_testMenuItem.ShowShortcut")));
			this.m_testMenuItem.Text = resources.GetString("m_testMenuItem.Text");
			this.m_testMenuItem.Visible = ((bool)(resources.GetObject("m_testMenuItem.Visible")));
			this.m_testMenuItem.Click += new System.EventHandler(this.OnPlayTestSound);
			// 
			// m_renameMenuItem
			// 
			this.m_renameMenuItem.Enabled = ((bool)(resources.GetObject("m_renameMenuItem.Enabled")));
			this.m_renameMenuItem.Index = 2;
			this.m_renameMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_renameMenuItem.Shortcut")));
			this.m_renameMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_renameMenuItem.ShowShortcut")));
			this.m_renameMenuItem.Text = resources.GetString("m_renameMenuItem.Text");
			this.m_renameMenuItem.Visible = ((bool)(resources.GetObject("m_renameMenuItem.Visible")));
			this.m_renameMenuItem.Click += new System.EventHandler(this.OnRenameReceiver);
			// 
			// m_deleteMenuItem
			// 
			this.m_deleteMenuItem.Enabled = ((bool)(resources.GetObject("m_deleteMenuItem.Enabled")));
			this.m_deleteMenuItem.Index = 3;
			this.m_deleteMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_deleteMenuItem.Shortcut")));
			this.m_deleteMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_deleteMenuItem.ShowShortcut")));
			this.m_deleteMenuItem.Text = resources.GetString("m_deleteMenuItem.Text");
			this.m_deleteMenuItem.Visible = ((bool)(resources.GetObject("m_deleteMenuItem.Visible")));
			this.m_deleteMenuItem.Click += new System.EventHandler(this.OnDeleteRemoveGateway);
			// 
			// m_stateImageList
			// 
			this.m_stateImageList.ImageSize = ((System.Drawing.Size)(resources.GetObject("m_stateImageList.ImageSize")));
			this.m_stateImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_stateImageList.ImageStream")));
			this.m_stateImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// m_playButton
			// 
			this.m_playButton.AccessibleDescription = resources.GetString("m_playButton.AccessibleDescription");
			this.m_playButton.AccessibleName = resources.GetString("m_playButton.AccessibleName");
			this.m_playButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_playButton.Anchor")));
			this.m_playButton.BackColor = System.Drawing.SystemColors.Control;
			this.m_playButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_playButton.BackgroundImage")));
			this.m_playButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_playButton.Dock")));
			this.m_playButton.Enabled = ((bool)(resources.GetObject("m_playButton.Enabled")));
			this.m_playButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_playButton.FlatStyle")));
			this.m_playButton.Font = ((System.Drawing.Font)(resources.GetObject("m_playButton.Font")));
			this.helpProvider.SetHelpKeyword(this.m_playButton, resources.GetString("m_playButton.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_playButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_playButton.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_playButton, resources.GetString("m_playButton.HelpString"));
			this.m_playButton.Image = ((System.Drawing.Image)(resources.GetObject("m_playButton.Image")));
			this.m_playButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_playButton.ImageAlign")));
			this.m_playButton.ImageIndex = ((int)(resources.GetObject("m_playButton.ImageIndex")));
			this.m_playButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_playButton.ImeMode")));
			this.m_playButton.Location = ((System.Drawing.Point)(resources.GetObject("m_playButton.Location")));
			this.m_playButton.Name = "m_playButton";
			this.m_playButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_playButton.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_playButton, ((bool)(resources.GetObject("m_playButton.ShowHelp"))));
			this.m_playButton.Size = ((System.Drawing.Size)(resources.GetObject("m_playButton.Size")));
			this.m_playButton.TabIndex = ((int)(resources.GetObject("m_playButton.TabIndex")));
			this.m_playButton.Text = resources.GetString("m_playButton.Text");
			this.m_playButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_playButton.TextAlign")));
			this.m_playButton.Visible = ((bool)(resources.GetObject("m_playButton.Visible")));
			this.m_playButton.Click += new System.EventHandler(this.OnStartStopPlaying);
			// 
			// m_testButton
			// 
			this.m_testButton.AccessibleDescription = resources.GetString("m_testButton.AccessibleDescription");
			this.m_testButton.AccessibleName = resources.GetString("m_testButton.AccessibleName");
			this.m_testButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_testButton.Anchor")));
			this.m_testButton.BackColor = System.Drawing.SystemColors.Control;
			this.m_testButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_testButton.BackgroundImage")));
			this.m_testButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_testButton.Dock")));
			this.m_testButton.Enabled = ((bool)(resources.GetObject("m_testButton.Enabled")));
			this.m_testButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_testButton.FlatStyle")));
			this.m_testButton.Font = ((System.Drawing.Font)(resources.GetObject("m_testButton.Font")));
			this.helpProvider.SetHelpKeyword(this.m_testButton, resources.GetString("m_testButton.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_testButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_testButton.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_testButton, resources.GetString("m_testButton.HelpString"));
			this.m_testButton.Image = ((System.Drawing.Image)(resources.GetObject("m_testButton.Image")));
			this.m_testButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_testButton.ImageAlign")));
			this.m_testButton.ImageIndex = ((int)(resources.GetObject("m_testButton.ImageIndex")));
			this.m_testButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_testButton.ImeMode")));
			this.m_testButton.Location = ((System.Drawing.Point)(resources.GetObject("m_testButton.Location")));
			this.m_testButton.Name = "m_testButton";
			this.m_testButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_testButton.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_testButton, ((bool)(resources.GetObject("m_testButton.ShowHelp"))));
			this.m_testButton.Size = ((System.Drawing.Size)(resources.GetObject("m_testButton.Size")));
			this.m_testButton.TabIndex = ((int)(resources.GetObject("m_testButton.TabIndex")));
			this.m_testButton.Text = resources.GetString("m_testButton.Text");
			this.m_testButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_testButton.TextAlign")));
			this.m_testButton.Visible = ((bool)(resources.GetObject("m_testButton.Visible")));
			this.m_testButton.Click += new System.EventHandler(this.OnPlayTestSound);
			// 
			// m_renameButton
			// 
			this.m_renameButton.AccessibleDescription = resources.GetString("m_renameButton.AccessibleDescription");
			this.m_renameButton.AccessibleName = resources.GetString("m_renameButton.AccessibleName");
			this.m_renameButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_renameButton.Anchor")));
			this.m_renameButton.BackColor = System.Drawing.SystemColors.Control;
			this.m_renameButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_renameButton.BackgroundImage")));
			this.m_renameButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_renameButton.Dock")));
			this.m_renameButton.Enabled = ((bool)(resources.GetObject("m_renameButton.Enabled")));
			this.m_renameButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_renameButton.FlatStyle")));
			this.m_renameButton.Font = ((System.Drawing.Font)(resources.GetObject("m_renameButton.Font")));
			this.helpProvider.SetHelpKeyword(this.m_renameButton, resources.GetString("m_renameButton.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_renameButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_renameButton.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_renameButton, resources.GetString("m_renameButton.HelpString"));
			this.m_renameButton.Image = ((System.Drawing.Image)(resources.GetObject("m_renameButton.Image")));
			this.m_renameButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_renameButton.ImageAlign")));
			this.m_renameButton.ImageIndex = ((int)(resources.GetObject("m_renameButton.ImageIndex")));
			this.m_renameButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_renameButton.ImeMode")));
			this.m_renameButton.Location = ((System.Drawing.Point)(resources.GetObject("m_renameButton.Location")));
			this.m_renameButton.Name = "m_renameButton";
			this.m_renameButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_renameButton.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_renameButton, ((bool)(resources.GetObject("m_renameButton.ShowHelp"))));
			this.m_renameButton.Size = ((System.Drawing.Size)(resources.GetObject("m_renameButton.Size")));
			this.m_renameButton.TabIndex = ((int)(resources.GetObject("m_renameButton.TabIndex")));
			this.m_renameButton.Text = resources.GetString("m_renameButton.Text");
			this.m_renameButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_renameButton.TextAlign")));
			this.m_renameButton.Visible = ((bool)(resources.GetObject("m_renameButton.Visible")));
			this.m_renameButton.Click += new System.EventHandler(this.OnRenameReceiver);
			// 
			// m_deleteButton
			// 
			this.m_deleteButton.AccessibleDescription = resources.GetString("m_deleteButton.AccessibleDescription");
			this.m_deleteButton.AccessibleName = resources.GetString("m_deleteButton.AccessibleName");
			this.m_deleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_deleteButton.Anchor")));
			this.m_deleteButton.BackColor = System.Drawing.SystemColors.Control;
			this.m_deleteButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_deleteButton.BackgroundImage")));
			this.m_deleteButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_deleteButton.Dock")));
			this.m_deleteButton.Enabled = ((bool)(resources.GetObject("m_deleteButton.Enabled")));
			this.m_deleteButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_deleteButton.FlatStyle")));
			this.m_deleteButton.Font = ((System.Drawing.Font)(resources.GetObject("m_deleteButton.Font")));
			this.helpProvider.SetHelpKeyword(this.m_deleteButton, resources.GetString("m_deleteButton.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_deleteButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_deleteButton.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_deleteButton, resources.GetString("m_deleteButton.HelpString"));
			this.m_deleteButton.Image = ((System.Drawing.Image)(resources.GetObject("m_deleteButton.Image")));
			this.m_deleteButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_deleteButton.ImageAlign")));
			this.m_deleteButton.ImageIndex = ((int)(resources.GetObject("m_deleteButton.ImageIndex")));
			this.m_deleteButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_deleteButton.ImeMode")));
			this.m_deleteButton.Location = ((System.Drawing.Point)(resources.GetObject("m_deleteButton.Location")));
			this.m_deleteButton.Name = "m_deleteButton";
			this.m_deleteButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_deleteButton.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_deleteButton, ((bool)(resources.GetObject("m_deleteButton.ShowHelp"))));
			this.m_deleteButton.Size = ((System.Drawing.Size)(resources.GetObject("m_deleteButton.Size")));
			this.m_deleteButton.TabIndex = ((int)(resources.GetObject("m_deleteButton.TabIndex")));
			this.m_deleteButton.Text = resources.GetString("m_deleteButton.Text");
			this.m_deleteButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_deleteButton.TextAlign")));
			this.m_deleteButton.Visible = ((bool)(resources.GetObject("m_deleteButton.Visible")));
			this.m_deleteButton.Click += new System.EventHandler(this.OnDeleteRemoveGateway);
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
			this.m_addButton.Visible = ((bool)(resources.GetObject("m_addButton.Visible")));
			this.m_addButton.Click += new System.EventHandler(this.OnAddNewReceiver);
			// 
			// m_playersLabel
			// 
			this.m_playersLabel.AccessibleDescription = resources.GetString("m_playersLabel.AccessibleDescription");
			this.m_playersLabel.AccessibleName = resources.GetString("m_playersLabel.AccessibleName");
			this.m_playersLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_playersLabel.Anchor")));
			this.m_playersLabel.AutoSize = ((bool)(resources.GetObject("m_playersLabel.AutoSize")));
			this.m_playersLabel.BackColor = System.Drawing.SystemColors.Control;
			this.m_playersLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_playersLabel.Dock")));
			this.m_playersLabel.Enabled = ((bool)(resources.GetObject("m_playersLabel.Enabled")));
			this.m_playersLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_playersLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_playersLabel.Font")));
			this.helpProvider.SetHelpKeyword(this.m_playersLabel, resources.GetString("m_playersLabel.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_playersLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_playersLabel.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_playersLabel, resources.GetString("m_playersLabel.HelpString"));
			this.m_playersLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_playersLabel.Image")));
			this.m_playersLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_playersLabel.ImageAlign")));
			this.m_playersLabel.ImageIndex = ((int)(resources.GetObject("m_playersLabel.ImageIndex")));
			this.m_playersLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_playersLabel.ImeMode")));
			this.m_playersLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_playersLabel.Location")));
			this.m_playersLabel.Name = "m_playersLabel";
			this.m_playersLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_playersLabel.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_playersLabel, ((bool)(resources.GetObject("m_playersLabel.ShowHelp"))));
			this.m_playersLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_playersLabel.Size")));
			this.m_playersLabel.TabIndex = ((int)(resources.GetObject("m_playersLabel.TabIndex")));
			this.m_playersLabel.Text = resources.GetString("m_playersLabel.Text");
			this.m_playersLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_playersLabel.TextAlign")));
			this.m_playersLabel.Visible = ((bool)(resources.GetObject("m_playersLabel.Visible")));
			// 
			// lblLocalPlaybackWhileStreaming
			// 
			this.lblLocalPlaybackWhileStreaming.AccessibleDescription = resources.GetString("lblLocalPlaybackWhileStreaming.AccessibleDescription");
			this.lblLocalPlaybackWhileStreaming.AccessibleName = resources.GetString("lblLocalPlaybackWhileStreaming.AccessibleName");
			this.lblLocalPlaybackWhileStreaming.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblLocalPlaybackWhileStreaming.Anchor")));
			this.lblLocalPlaybackWhileStreaming.AutoSize = ((bool)(resources.GetObject("lblLocalPlaybackWhileStreaming.AutoSize")));
			this.lblLocalPlaybackWhileStreaming.BackColor = System.Drawing.SystemColors.Control;
			this.lblLocalPlaybackWhileStreaming.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblLocalPlaybackWhileStreaming.Dock")));
			this.lblLocalPlaybackWhileStreaming.Enabled = ((bool)(resources.GetObject("lblLocalPlaybackWhileStreaming.Enabled")));
			this.lblLocalPlaybackWhileStreaming.Font = ((System.Drawing.Font)(resources.GetObject("lblLocalPlaybackWhileStreaming.Font")));
			this.helpProvider.SetHelpKeyword(this.lblLocalPlaybackWhileStreaming, resources.GetString("lblLocalPlaybackWhileStreaming.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.lblLocalPlaybackWhileStreaming, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblLocalPlaybackWhileStreaming.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.lblLocalPlaybackWhileStreaming, resources.GetString("lblLocalPlaybackWhileStreaming.HelpString"));
			this.lblLocalPlaybackWhileStreaming.Image = ((System.Drawing.Image)(resources.GetObject("lblLocalPlaybackWhileStreaming.Image")));
			this.lblLocalPlaybackWhileStreaming.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblLocalPlaybackWhileStreaming.ImageAlign")));
			this.lblLocalPlaybackWhileStreaming.ImageIndex = ((int)(resources.GetObject("lblLocalPlaybackWhileStreaming.ImageIndex")));
			this.lblLocalPlaybackWhileStreaming.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblLocalPlaybackWhileStreaming.ImeMode")));
			this.lblLocalPlaybackWhileStreaming.Location = ((System.Drawing.Point)(resources.GetObject("lblLocalPlaybackWhileStreaming.Location")));
			this.lblLocalPlaybackWhileStreaming.Name = "lblLocalPlaybackWhileStreaming";
			this.lblLocalPlaybackWhileStreaming.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblLocalPlaybackWhileStreaming.RightToLeft")));
			this.helpProvider.SetShowHelp(this.lblLocalPlaybackWhileStreaming, ((bool)(resources.GetObject("lblLocalPlaybackWhileStreaming.ShowHelp"))));
			this.lblLocalPlaybackWhileStreaming.Size = ((System.Drawing.Size)(resources.GetObject("lblLocalPlaybackWhileStreaming.Size")));
			this.lblLocalPlaybackWhileStreaming.TabIndex = ((int)(resources.GetObject("lblLocalPlaybackWhileStreaming.TabIndex")));
			this.lblLocalPlaybackWhileStreaming.Text = resources.GetString("lblLocalPlaybackWhileStreaming.Text");
			this.lblLocalPlaybackWhileStreaming.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblLocalPlaybackWhileStreaming.TextAlign")));
			this.lblLocalPlaybackWhileStreaming.Visible = ((bool)(resources.GetObject("lblLocalPlaybackWhileStreaming.Visible")));
			// 
			// chkLocalPlaybackWhileStreaming
			// 
			this.chkLocalPlaybackWhileStreaming.AccessibleDescription = resources.GetString("chkLocalPlaybackWhileStreaming.AccessibleDescription");
			this.chkLocalPlaybackWhileStreaming.AccessibleName = resources.GetString("chkLocalPlaybackWhileStreaming.AccessibleName");
			this.chkLocalPlaybackWhileStreaming.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkLocalPlaybackWhileStreaming.Anchor")));
			this.chkLocalPlaybackWhileStreaming.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkLocalPlaybackWhileStreaming.Appearance")));
			this.chkLocalPlaybackWhileStreaming.BackColor = System.Drawing.SystemColors.Control;
			this.chkLocalPlaybackWhileStreaming.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkLocalPlaybackWhileStreaming.BackgroundImage")));
			this.chkLocalPlaybackWhileStreaming.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkLocalPlaybackWhileStreaming.CheckAlign")));
			this.chkLocalPlaybackWhileStreaming.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkLocalPlaybackWhileStreaming.Dock")));
			this.chkLocalPlaybackWhileStreaming.Enabled = ((bool)(resources.GetObject("chkLocalPlaybackWhileStreaming.Enabled")));
			this.chkLocalPlaybackWhileStreaming.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkLocalPlaybackWhileStreaming.FlatStyle")));
			this.chkLocalPlaybackWhileStreaming.Font = ((System.Drawing.Font)(resources.GetObject("chkLocalPlaybackWhileStreaming.Font")));
			this.helpProvider.SetHelpKeyword(this.chkLocalPlaybackWhileStreaming, resources.GetString("chkLocalPlaybackWhileStreaming.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.chkLocalPlaybackWhileStreaming, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkLocalPlaybackWhileStreaming.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.chkLocalPlaybackWhileStreaming, resources.GetString("chkLocalPlaybackWhileStreaming.HelpString"));
			this.chkLocalPlaybackWhileStreaming.Image = ((System.Drawing.Image)(resources.GetObject("chkLocalPlaybackWhileStreaming.Image")));
			this.chkLocalPlaybackWhileStreaming.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkLocalPlaybackWhileStreaming.ImageAlign")));
			this.chkLocalPlaybackWhileStreaming.ImageIndex = ((int)(resources.GetObject("chkLocalPlaybackWhileStreaming.ImageIndex")));
			this.chkLocalPlaybackWhileStreaming.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkLocalPlaybackWhileStreaming.ImeMode")));
			this.chkLocalPlaybackWhileStreaming.Location = ((System.Drawing.Point)(resources.GetObject("chkLocalPlaybackWhileStreaming.Location")));
			this.chkLocalPlaybackWhileStreaming.Name = "chkLocalPlaybackWhileStreaming";
			this.chkLocalPlaybackWhileStreaming.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkLocalPlaybackWhileStreaming.RightToLeft")));
			this.helpProvider.SetShowHelp(this.chkLocalPlaybackWhileStreaming, ((bool)(resources.GetObject("chkLocalPlaybackWhileStreaming.ShowHelp"))));
			this.chkLocalPlaybackWhileStreaming.Size = ((System.Drawing.Size)(resources.GetObject("chkLocalPlaybackWhileStreaming.Size")));
			this.chkLocalPlaybackWhileStreaming.TabIndex = ((int)(resources.GetObject("chkLocalPlaybackWhileStreaming.TabIndex")));
			this.chkLocalPlaybackWhileStreaming.Text = resources.GetString("chkLocalPlaybackWhileStreaming.Text");
			this.chkLocalPlaybackWhileStreaming.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkLocalPlaybackWhileStreaming.TextAlign")));
			this.chkLocalPlaybackWhileStreaming.Visible = ((bool)(resources.GetObject("chkLocalPlaybackWhileStreaming.Visible")));
			this.chkLocalPlaybackWhileStreaming.Click += new System.EventHandler(this.OnCheckDisplayMessage);
			// 
			// ReceiversConfigurationView
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.chkLocalPlaybackWhileStreaming);
			this.Controls.Add(this.lblLocalPlaybackWhileStreaming);
			this.Controls.Add(this.m_playersLabel);
			this.Controls.Add(this.m_addButton);
			this.Controls.Add(this.m_deleteButton);
			this.Controls.Add(this.m_renameButton);
			this.Controls.Add(this.m_testButton);
			this.Controls.Add(this.m_playButton);
			this.Controls.Add(this.m_receiverListView);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.helpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.helpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "ReceiversConfigurationView";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Text = resources.GetString("$this.Text");
			this.Resize += new System.EventHandler(this.OnResize);
			this.Load += new System.EventHandler(this.OnLoad);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Removing a handler with a newly built delegate works because delegates compare equal by
		/// target and method.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}

				// Passes this view, the same object given to SubscribeEvent in OnDeviceSubscribe
				// and OnGatewayDongleSubscribe.
				EventReceiver.Close(this);
				m_soundController.AudioOutputsRefreshed -= new AudioOutputsRefreshedDelegate(OnAudioOutputsRefreshed);
				if (m_streamingState != null)
				{
					m_streamingState.StateChanged -= new StateChangeHandler(OnStreamingStateChanged);
				}

				m_soundTester.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// The list is rebuilt before the texts are reset, and the check box is loaded from the
		/// controller and then disabled.
		/// </summary>
		public override void OnEnter()
		{
			base.OnEnter ();
			RefreshReceiverLvi ();
			InitializeMenuItemsAndButtons();
			chkLocalPlaybackWhileStreaming.Checked = m_soundController.LocalPcPlaybackEnabled;
			chkLocalPlaybackWhileStreaming.Enabled = false;
		}

		public override void OnLeave()
		{
			base.OnLeave();
			// Writes the check box value back to the controller when the page is left.
			m_soundController.LocalPcPlaybackEnabled = chkLocalPlaybackWhileStreaming.Checked;
		}

		public override System.Drawing.Icon GetImage()
		{
			return Resources.RoomsAndReceiverIcon;
		}

		private void InitializeMenuItemsAndButtons()
		{
			m_playButton.Text    = Resources.ReceiverStartPlay;
			m_testButton.Text    = Resources.ReceiverPlayTestSound;
			m_renameButton.Text	 = Resources.ReceiverRename;
			m_deleteButton.Text	 = Resources.ReceiverDelete;
			m_addButton.Text	 = Resources.ReceiverAddNew;

			m_playMenuItem.Text	  = Resources.ReceiverStartPlay;
			m_testMenuItem.Text   = Resources.ReceiverPlayTestSound;
			m_renameMenuItem.Text = Resources.ReceiverRename;
			m_deleteMenuItem.Text = Resources.ReceiverDelete;
		}

		/// <summary>
		/// The buttons are the source of truth; call this after changing any button's Enabled.
		/// </summary>
		private void SynchMenuItemsAndButtonStates()
		{
			m_playMenuItem.Enabled	 = m_playButton.Enabled;
			m_testMenuItem.Enabled	 = m_testButton.Enabled;
			m_renameMenuItem.Enabled = m_renameButton.Enabled;
			m_deleteMenuItem.Enabled = m_deleteButton.Enabled;
		}

		/// <summary>
		/// Rebuilds every row from m_soundController.AudioOutputs under a lock on this view. A
		/// gateway shows its raw name, and any other output shows ReceiverNameFormat with "%1"
		/// replaced by its name. Icon index 1 means enabled and 0 means disabled. Each row's Tag
		/// holds its output, which the click handlers read back.
		/// </summary>
		private void RefreshReceiverLvi()
		{
			lock (this)
			{
				m_testButton.Enabled = !m_streamingState.Streaming;
				m_renameButton.Enabled = !m_streamingState.Streaming;

				// With no current selection this defaults to row 0.
				int selectedIndex = 0; 
				if (m_receiverListView.SelectedIndices.Count > 0)
				{
					selectedIndex = m_receiverListView.SelectedIndices[0];
				}

				m_receiverListView.Items.Clear();

				m_playButton.Text = Resources.ReceiverStartPlay;
				m_playMenuItem.Text = Resources.ReceiverStartPlay;

				int bluetoothGatewayCount = 0;

				foreach (IAudioOutput audioOutput in m_soundController.AudioOutputs)
				{
					string name = audioOutput.LocationName;

					ListViewItem playerListViewItem = new ListViewItem(new string[] {"", ""} );

					if (audioOutput.IsGateway)
					{
						playerListViewItem.SubItems[0].Text = name;
					}
					else
					{
						playerListViewItem.SubItems[0].Text = Resources.ReceiverNameFormat.Replace("%1", name);
					}

					if (audioOutput.Enabled)
					{
						playerListViewItem.ImageIndex = 1;
					}
					else
					{
						playerListViewItem.ImageIndex = 0;
					}

					if (audioOutput.IsGateway)
					{

						bluetoothGatewayCount++;

						// Gateway outputs are expected to have a device that implements
						// IBluetoothSlave.
						if ((audioOutput.Device as IBluetoothSlave).IsConnected)
						{
							// A connected gateway shows Playing only while streaming and enabled,
							// and Connected otherwise.
							if (m_streamingState.Streaming && audioOutput.Enabled)
							{
								playerListViewItem.SubItems[1].Text = Resources.ReceiverPlaying;
							}
							else
							{
								playerListViewItem.SubItems[1].Text = Resources.ReceiverConnected;
							}
						}
						else
						{
							playerListViewItem.SubItems[1].Text = Resources.ReceiverNotConnected;
						}
					}
					else if (m_streamingState.Streaming && audioOutput.Enabled)
					{
						playerListViewItem.SubItems[1].Text = Resources.ReceiverPlaying;
					}

					playerListViewItem.Tag = audioOutput;

					m_receiverListView.Items.Add(playerListViewItem);
				}

				if (m_receiverListView.Items.Count > 0)
				{
					// Restores the old row when it still exists. For example, if row 3 was
					// selected and only 2 rows remain, row 0 is selected instead.
					if (selectedIndex >= 0 && m_receiverListView.Items.Count > selectedIndex)
					{
						m_receiverListView.Items[selectedIndex].Selected = true;
					}
					else
					{
						m_receiverListView.Items[0].Selected = true;
					}
				}
				else
				{
					// With no rows there is nothing to select, so the handler is called directly
					// to disable the per-row buttons.
					OnReceiverSelection(this, EventArgs.Empty);
				}

				// For example, with 4 gateways listed, or while streaming, or with no dongle
				// connected, adding is disabled.
				if (!m_streamingState.Streaming && bluetoothGatewayCount < 4 && m_gatewayDongle != null)
				{
					m_addButton.Enabled = true;
				}
				else
				{
					m_addButton.Enabled = false;
				}
			}
		}

		private void OnLoad(object sender, System.EventArgs e)
		{
			// Subscription is asynchronous in form: OnDeviceManagerSubscribe receives the manager
			// as sender and registers for NewDevice.
			EventReceiver.Get((IEventSender)((IDeviceEngine)StreamPointEngine.Instance).DeviceManager).Subscribe (new EventHandler (OnDeviceManagerSubscribe));
		}

		private void OnAudioOutputsRefreshed()
		{
			// BeginInvoke queues the rebuild on the thread that owns this control, so the list is
			// touched only from there.
			BeginInvoke(new Calbelia.Delegates.Void(RefreshReceiverLvi));
		}

		private void OnResize(object sender, EventArgs e)
		{
			// Splits the client width 70/30; for example, 400 pixels gives columns of 280 and 120.
			m_receiverListView.Columns[0].Width = (int)(m_receiverListView.ClientSize.Width * 0.7);
			m_receiverListView.Columns[1].Width = (int)(m_receiverListView.ClientSize.Width * 0.3);
		}

		private void OnReceiverSelection(object sender, EventArgs e)
		{
			// Counts all enabled outputs, not only the selected one.
			int playingCount = 0;
			foreach (IAudioOutput ao in m_soundController.AudioOutputs)
			{
				if (ao.Enabled)
				{
					playingCount++;
				}
			}
			if (m_receiverListView.SelectedItems.Count > 0)
			{
				ListViewItem playerListViewItem = (ListViewItem)m_receiverListView.SelectedItems[0];
				IAudioOutput audioOutput = playerListViewItem.Tag as IAudioOutput;

				// Only gateways can be deleted, and only while not streaming.
				if (audioOutput.IsGateway)
				{
					m_deleteButton.Enabled = !m_streamingState.Streaming;
				}
				else
				{
					m_deleteButton.Enabled = false;
				}
				m_playButton.Enabled   = true;
				m_testButton.Enabled   = !m_streamingState.Streaming;
				m_renameButton.Enabled = !m_streamingState.Streaming;

				if (audioOutput.Enabled)
				{
					m_playButton.Text = Resources.ReceiverStopPlay;
					m_playMenuItem.Text = Resources.ReceiverStopPlay;

					// When the selected output is the only enabled one, its stop button is
					// disabled, so at least one output stays enabled.
					if (playingCount == 1)
					{
						m_playButton.Enabled = false;
					}
				}
				else
				{
					m_playButton.Text = Resources.ReceiverStartPlay;
					m_playMenuItem.Text = Resources.ReceiverStartPlay;
				}
			}
			else
			{
				// With no row selected, every per-row action is disabled. This is what keeps the
				// handlers below from reading SelectedItems[0] on an empty selection.
				m_playButton.Enabled   = false;
				m_testButton.Enabled   = false;
				m_deleteButton.Enabled = false;
				m_renameButton.Enabled = false;
			}

			SynchMenuItemsAndButtonStates();
		}

		/// <summary>
		/// Turns the output on if it is off and leaves it on after the test, then re-selects the
		/// row and focuses the list before playing.
		/// </summary>
		private void OnPlayTestSound(object sender, EventArgs e)
		{
			ListViewItem playerListViewItem = (ListViewItem)m_receiverListView.SelectedItems[0];
			IAudioOutput audioOutput = playerListViewItem.Tag as IAudioOutput;

			if (!audioOutput.Enabled)
			{
				m_soundController.SetOutput(audioOutput, true);
			}

			playerListViewItem.Selected = true;
			m_receiverListView.Focus();
			m_soundTester.Play(audioOutput);

		}

		/// <summary>
		/// Needs the concrete AudioOutput type for the modal edit form. The row text is refreshed
		/// from LocationName whether or not it changed, but the controller is notified only when
		/// the form reports a name change.
		/// </summary>
		private void OnRenameReceiver(object sender, EventArgs e)
		{
			ListViewItem     playerListViewItem = (ListViewItem    )m_receiverListView.SelectedItems[0];
			AudioOutput      audioOutput		= playerListViewItem.Tag as AudioOutput;
			ReceiverModifyForm form				= new ReceiverModifyForm (audioOutput);

			form.ShowDialog (this);
			if (audioOutput.IsGateway)
			{
				playerListViewItem.SubItems[0].Text = audioOutput.LocationName;
			}
			else
			{
				playerListViewItem.SubItems[0].Text = Resources.ReceiverNameFormat.Replace("%1", audioOutput.LocationName);
			}

			if (form.ReceiverNameChanged)
			{
				m_soundController.NotifyAudioOutputRenamed(audioOutput);
			}
		}

		/// <summary>
		/// Flips the selected output between on and off, then re-selects the row and returns focus
		/// to the list.
		/// </summary>
		private void OnStartStopPlaying(object sender, EventArgs e)
		{
			ListViewItem playerListViewItem = (ListViewItem)m_receiverListView.SelectedItems[0];
			IAudioOutput audioOutput = playerListViewItem.Tag as IAudioOutput;

			if (audioOutput.Enabled)
			{
				m_soundController.SetOutput(audioOutput, false);
			}
			else
			{
				m_soundController.SetOutput(audioOutput, true);
			}

			playerListViewItem.Selected = true;
			m_receiverListView.Focus();

		}

		private void OnAddNewReceiver(object sender, EventArgs e)
		{
			new AddNewReceiverDialog().Discover();
		}

		/// <summary>
		/// PerformClick does nothing while the button is disabled, so double-clicking follows the
		/// same rules as the play button.
		/// </summary>
		private void OnDoubleClickPlayToRoom(object sender, EventArgs e)
		{
			m_playButton.PerformClick();
		}

		/// <summary>
		/// Queued on the UI thread like OnAudioOutputsRefreshed.
		/// </summary>
		private void OnStreamingStateChanged(BaseState state)
		{
			BeginInvoke(new Calbelia.Delegates.Void(RefreshReceiverLvi));
		}

		private void OnDeleteRemoveGateway(object sender, EventArgs e)
		{
			ListViewItem playerListViewItem = (ListViewItem)m_receiverListView.SelectedItems[0];
			IAudioOutput	 audioOutput		= playerListViewItem.Tag as IAudioOutput;
			string		 playerName			= audioOutput.LocationName;

			// Asks for confirmation only for gateways. OK unpairs the slave from its Bluetooth
			// master.
			if (audioOutput.IsGateway && new DeleteReceiverConfirmationMessageBox(playerName).ShowDialog (this) == DialogResult.OK)
			{
				(audioOutput.Device as IBluetoothSlave).Master.Unpair (audioOutput.Device as IBluetoothSlave);
			}
		}

		/// <summary>
		/// Warns only when the box has just been checked and the iTunes application is present,
		/// available and not in Manual aggregation. Cancel unchecks it. The final value is always
		/// written to the controller.
		/// </summary>
		private void OnCheckDisplayMessage(object sender, EventArgs e)
		{
			IMusicApplication application = m_music.AvailableApplications[MusicApplicationIds.iTunes];
			if (application != null && application.Available
				&& application.Library.AggregationMode != AggregationMode.Manual
				&& chkLocalPlaybackWhileStreaming.Checked)
			{
                LocalPcPlaybackMessageBox message = new LocalPcPlaybackMessageBox();
				if (message.ShowDialog(this) == DialogResult.Cancel)
				{
					chkLocalPlaybackWhileStreaming.Checked = false;
				}
			}
			m_soundController.LocalPcPlaybackEnabled = chkLocalPlaybackWhileStreaming.Checked;
		}

		private void OnDeviceManagerSubscribe(object sender, EventArgs args)
		{
			IDeviceManager deviceManager = sender as IDeviceManager;
			EventReceiver eventReceiver = EventReceiver.Get((IEventSender)deviceManager);
			eventReceiver.SubscribeEvent((int)DeviceManagerEvent.NewDevice, new EventHandler(OnNewDevice));
		}

		/// <summary>
		/// A device that is both a gateway and a dongle gets both subscriptions.
		/// </summary>
		private void OnNewDevice(object sender, EventArgs args)
		{
			IDevice device = (args as NewDeviceArgs).Device;
			if (device is IGateway)
			{
				EventReceiver.Get((IEventSender)device).Subscribe(new EventHandler(OnDeviceSubscribe));
			}

			if (device is IGatewayDongle)
			{
				EventReceiver.Get((IEventSender)device).Subscribe(new EventHandler(OnGatewayDongleSubscribe));
			}

		}

		/// <summary>
		/// Routes all four pairing and connection events to a plain list rebuild.
		/// </summary>
		private void OnDeviceSubscribe(object sender, EventArgs args)
		{
			IDevice device = sender as IDevice;
			EventReceiver eventReceiver = EventReceiver.Get((IEventSender)device);

			eventReceiver.SubscribeEvent((int)BluetoothEvent.Paired, new EventHandler(OnDeviceRefresh), true, this);
			eventReceiver.SubscribeEvent((int)BluetoothEvent.PairingFailed, new EventHandler(OnDeviceRefresh), true, this);
			eventReceiver.SubscribeEvent((int)DeviceEvent.Connected, new EventHandler(OnDeviceRefresh), true, this);
			eventReceiver.SubscribeEvent((int)DeviceEvent.Disconnected, new EventHandler(OnDeviceRefresh), true, this);
		}

		private void OnGatewayDongleSubscribe(object sender, EventArgs args)
		{
			IDevice device = sender as IDevice;
			EventReceiver eventReceiver = EventReceiver.Get((IEventSender)device);

			eventReceiver.SubscribeEvent((int)DeviceEvent.Connected, new EventHandler(OnGatewayDongleConnected), true, this);
			eventReceiver.SubscribeEvent((int)DeviceEvent.Disconnected, new EventHandler(OnGatewayDongleDisconnectedConnected), true, this);
		}

		private void OnDeviceRefresh(object sender, EventArgs args)
		{
			// Unlike the streaming and output handlers, this calls RefreshReceiverLvi directly
			// rather than through BeginInvoke.
			RefreshReceiverLvi();
		}

		private void OnGatewayDongleConnected(object sender, EventArgs args)
		{
			// Remembers the dongle and rebuilds, so the add button can become enabled.
			m_gatewayDongle = sender as IGatewayDongle;
			RefreshReceiverLvi();
		}

		private void OnGatewayDongleDisconnectedConnected(object sender, EventArgs args)
		{
			// Forgets the dongle and rebuilds, which disables the add button.
			m_gatewayDongle = null;
			RefreshReceiverLvi();
		}
	}
}
