/*
 * Lists each available music application's library with its aggregation mode and status, lets the
 * user edit a library's settings, update one library, update all of them or cancel, and shows
 * repository totals. Commands go to the music component, and its aggregation events come back on
 * other callers and are routed onto the UI thread with Invoke. Each event updates a row's tag
 * status and hidden flag column, and then ReflectAggregationStatus recomputes whether any row is
 * busy to drive the progress bar, the failure box and the buttons. The progress and failure group
 * boxes are shown by moving them just below the list and hidden by moving them past the control's
 * bottom edge. The public constructor runs designer setup, stores its dependencies and then
 * subscribes to events, and Dispose unsubscribes.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Resources;
using System.Text;
using System.Windows.Forms;

using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Core.UI;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Engine;
using Calbelia.StreamPoint.Source.Engine;

namespace Calbelia.StreamPoint.Source.Music.UI
{
	/// <summary>
	/// Music Library configuration control.
	/// </summary>
	internal class MusicLibraryConfigurationView : SettingsView
	{
		// This struct is used to associate an IMusicApplication object with an item
		// in a ListView.
		private struct ItemTag
		{
			/// <summary>
			/// The application whose Library the row shows; GetLibrary, UpdateCanceledStatus and
			/// the edit handler read it back from the row's Tag.
			/// </summary>
			public IMusicApplication MusicApp;
			/// <summary>
			/// Per-row aggregation state. ItemTag is a struct, so the Tag holds a boxed copy: a
			/// change only sticks if the copy is assigned back to Tag, as UpdateAggregationStatus
			/// does.
			/// </summary>
			public AggregationStatus status;
        }

		/// <summary>
		/// Pending and Started both write "1" to the hidden flag column and count as busy; only
		/// Completed writes "0".
		/// </summary>
		private enum AggregationStatus
		{
			Pending,
			Started,
			Completed,
		}

		/// <summary>
		/// Matches both Unsafe... update methods so Invoke can run them on the UI thread with the
		/// event's arguments.
		/// </summary>
		private delegate void AggregationDelegate(AggregationEventArgs e, AggregationStatus aggregationStatus, string statusMsg, bool showProgressBar, Color statusColor);


		// Our plugin framework.
		private IStreamPointConfiguration m_streamPointConfiguration;
		/// <summary>
		/// Supplies the applications, repository counts, aggregation commands and events; set once
		/// by the public constructor.
		/// </summary>
		private IMusic m_musicComponent;
		/// <summary>
		/// Used only to switch off local PC playback after an iTunes library is saved with a mode
		/// other than None.
		/// </summary>
		private ISoundController m_soundController;

		/// <summary>
		/// Four columns: application name, mode text, status text, and a hidden "1"/"0" busy flag
		/// that ReflectAggregationStatus scans.
		/// </summary>
		private ListViewFixedHeader m_musicLibraryListView;
		private System.Windows.Forms.ColumnHeader m_modeColumnHeader;
		private System.Windows.Forms.Button m_updateAllButton;
		private System.Windows.Forms.Button m_modifyButton;
		private System.Windows.Forms.Button m_updateButton;
		private System.Windows.Forms.Label m_summaryLabel;
		private System.Windows.Forms.Label m_playersLabel;
		private System.Windows.Forms.Label m_totalSongsLabel;
		private System.Windows.Forms.Label m_albumsLabel;
		private System.Windows.Forms.Label m_artistsLabel;
		private System.Windows.Forms.Label m_genresLabel;
		private System.Windows.Forms.Label m_playlistsLabel;
		private System.Windows.Forms.Label m_radioLabel;
		private System.Windows.Forms.Label m_totalSongsTextLabel;
		private System.Windows.Forms.Label m_artistsTextLabel;
		private System.Windows.Forms.Label m_albumsTextLabel;
		private System.Windows.Forms.Label m_genresTextLabel;
		private System.Windows.Forms.Label m_playlistsTextLabel;
		private System.Windows.Forms.Label m_radioTextLabel;
		private System.Windows.Forms.ColumnHeader m_statusColumnHeader;
		private System.Windows.Forms.Button m_cancelUpdateButton;
		private System.Windows.Forms.ColumnHeader m_sourceColumnHeader;
		private System.Windows.Forms.ContextMenu m_musicLibraryContextMenu;
		private System.Windows.Forms.MenuItem m_modifyMenuItem;
		private System.Windows.Forms.MenuItem m_updateNowMenuItem;
		private System.Windows.Forms.GroupBox m_summaryGroupBox;
		/// <summary>
		/// Never hidden through Visible; ShowProgressBar and HideProgressBar move it on and off
		/// screen through Top.
		/// </summary>
		private System.Windows.Forms.GroupBox gbAggregationProgress;
		private GradientWaitingBar waitingBar;
		/// <summary>
		/// Column 3, the busy flag; OnResize sizes only columns 0 to 2, so this column keeps its
		/// designer width.
		/// </summary>
		private System.Windows.Forms.ColumnHeader chHiddenStatus;
		/// <summary>
		/// Holds txtStatus, which collects one failure line per library; ShowCanceledStatus brings
		/// it into view only when that text is non-empty.
		/// </summary>
		private System.Windows.Forms.GroupBox gbStatus;
		private System.Windows.Forms.TextBox txtStatus;

		// Required designer variable.
		private System.ComponentModel.IContainer components = null;

		// Logger
		[NonSerialized]
		private static Log Log = new Log();

		/// <summary>
		/// Prevent default instantiation.
		/// </summary>
		private MusicLibraryConfigurationView()
		{
			// Controls must exist before anything touches them, so InitializeComponent runs before
			// Initialize and before the public constructor's body.
			InitializeComponent();

			Initialize();
		}

		/// <summary>
		/// Constructs a configuration object.
		/// </summary>
		public MusicLibraryConfigurationView(IMusic musicComponent,
			IStreamPointConfiguration streamPointConfiguration, ISoundController soundController) : this()
		{
			// The dependencies are stored before HookEvents, which subscribes only if
			// m_musicComponent is not null.
			m_streamPointConfiguration = streamPointConfiguration;
			m_musicComponent = musicComponent;
			m_soundController = soundController;
			
			HookEvents();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Events are removed first so that later aggregation events no longer reach this
				// view.
				UnhookEvents();

				if (components != null) 
				{
					components.Dispose();
				}

				// The waiting bar is disposed explicitly in addition to the designer container.
				waitingBar.Dispose();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MusicLibraryConfigurationView));
			this.m_musicLibraryListView = new Calbelia.StreamPoint.Core.UI.ListViewFixedHeader();
			this.m_sourceColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.m_modeColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.m_statusColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.chHiddenStatus = new System.Windows.Forms.ColumnHeader();
			this.m_musicLibraryContextMenu = new System.Windows.Forms.ContextMenu();
			this.m_modifyMenuItem = new System.Windows.Forms.MenuItem();
			this.m_updateNowMenuItem = new System.Windows.Forms.MenuItem();
			this.m_updateAllButton = new System.Windows.Forms.Button();
			this.m_modifyButton = new System.Windows.Forms.Button();
			this.m_updateButton = new System.Windows.Forms.Button();
			this.m_summaryLabel = new System.Windows.Forms.Label();
			this.m_playersLabel = new System.Windows.Forms.Label();
			this.m_radioTextLabel = new System.Windows.Forms.Label();
			this.m_playlistsTextLabel = new System.Windows.Forms.Label();
			this.m_genresTextLabel = new System.Windows.Forms.Label();
			this.m_albumsTextLabel = new System.Windows.Forms.Label();
			this.m_artistsTextLabel = new System.Windows.Forms.Label();
			this.m_totalSongsTextLabel = new System.Windows.Forms.Label();
			this.m_radioLabel = new System.Windows.Forms.Label();
			this.m_playlistsLabel = new System.Windows.Forms.Label();
			this.m_genresLabel = new System.Windows.Forms.Label();
			this.m_artistsLabel = new System.Windows.Forms.Label();
			this.m_albumsLabel = new System.Windows.Forms.Label();
			this.m_totalSongsLabel = new System.Windows.Forms.Label();
			this.m_cancelUpdateButton = new System.Windows.Forms.Button();
			this.m_summaryGroupBox = new System.Windows.Forms.GroupBox();
			this.gbAggregationProgress = new System.Windows.Forms.GroupBox();
			this.waitingBar = new Calbelia.StreamPoint.Core.UI.GradientWaitingBar();
			this.gbStatus = new System.Windows.Forms.GroupBox();
			this.txtStatus = new System.Windows.Forms.TextBox();
			this.m_summaryGroupBox.SuspendLayout();
			this.gbAggregationProgress.SuspendLayout();
			this.gbStatus.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_musicLibraryListView
			// 
			this.m_musicLibraryListView.AccessibleDescription = resources.GetString("m_musicLibraryListView.AccessibleDescription");
			this.m_musicLibraryListView.AccessibleName = resources.GetString("m_musicLibraryListView.AccessibleName");
			this.m_musicLibraryListView.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("m_musicLibraryListView.Alignment")));
			this.m_musicLibraryListView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_musicLibraryListView.Anchor")));
			this.m_musicLibraryListView.AutoArrange = false;
			this.m_musicLibraryListView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_musicLibraryListView.BackgroundImage")));
			this.m_musicLibraryListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																									 this.m_sourceColumnHeader,
																									 this.m_modeColumnHeader,
																									 this.m_statusColumnHeader,
																									 this.chHiddenStatus});
			this.m_musicLibraryListView.ContextMenu = this.m_musicLibraryContextMenu;
			this.m_musicLibraryListView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_musicLibraryListView.Dock")));
			this.m_musicLibraryListView.Enabled = ((bool)(resources.GetObject("m_musicLibraryListView.Enabled")));
			this.m_musicLibraryListView.Font = ((System.Drawing.Font)(resources.GetObject("m_musicLibraryListView.Font")));
			this.m_musicLibraryListView.FullRowSelect = true;
			this.m_musicLibraryListView.GridLines = true;
			this.helpProvider.SetHelpKeyword(this.m_musicLibraryListView, resources.GetString("m_musicLibraryListView.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_musicLibraryListView, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_musicLibraryListView.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_musicLibraryListView, resources.GetString("m_musicLibraryListView.HelpString"));
			this.m_musicLibraryListView.HideSelection = false;
			this.m_musicLibraryListView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_musicLibraryListView.ImeMode")));
			this.m_musicLibraryListView.LabelWrap = ((bool)(resources.GetObject("m_musicLibraryListView.LabelWrap")));
			this.m_musicLibraryListView.Location = ((System.Drawing.Point)(resources.GetObject("m_musicLibraryListView.Location")));
			this.m_musicLibraryListView.MultiSelect = false;
			this.m_musicLibraryListView.Name = "m_musicLibraryListView";
			this.m_musicLibraryListView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_musicLibraryListView.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_musicLibraryListView, ((bool)(resources.GetObject("m_musicLibraryListView.ShowHelp"))));
			this.m_musicLibraryListView.Size = ((System.Drawing.Size)(resources.GetObject("m_musicLibraryListView.Size")));
			this.m_musicLibraryListView.TabIndex = ((int)(resources.GetObject("m_musicLibraryListView.TabIndex")));
			this.m_musicLibraryListView.Text = resources.GetString("m_musicLibraryListView.Text");
			this.m_musicLibraryListView.View = System.Windows.Forms.View.Details;
			this.m_musicLibraryListView.Visible = ((bool)(resources.GetObject("m_musicLibraryListView.Visible")));
			this.m_musicLibraryListView.Resize += new System.EventHandler(this.OnResize);
			this.m_musicLibraryListView.DoubleClick += new System.EventHandler(this.OnDoubleClickModifyLibrary);
			this.m_musicLibraryListView.SelectedIndexChanged += new System.EventHandler(this.OnMusicLibrarySelectedIndexChanged);
			// 
			// m_sourceColumnHeader
			// 
			this.m_sourceColumnHeader.Text = resources.GetString("m_sourceColumnHeader.Text");
			this.m_sourceColumnHeader.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_sourceColumnHeader.TextAlign")));
			this.m_sourceColumnHeader.Width = ((int)(resources.GetObject("m_sourceColumnHeader.Width")));
			// 
			// m_modeColumnHeader
			// 
			this.m_modeColumnHeader.Text = resources.GetString("m_modeColumnHeader.Text");
			this.m_modeColumnHeader.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_modeColumnHeader.TextAlign")));
			this.m_modeColumnHeader.Width = ((int)(resources.GetObject("m_modeColumnHeader.Width")));
			// 
			// m_statusColumnHeader
			// 
			this.m_statusColumnHeader.Text = resources.GetString("m_statusColumnHeader.Text");
			this.m_statusColumnHeader.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_statusColumnHeader.TextAlign")));
			this.m_statusColumnHeader.Width = ((int)(resources.GetObject("m_statusColumnHeader.Width")));
			// 
			// chHiddenStatus
			// 
			this.chHiddenStatus.Text = resources.GetString("chHiddenStatus.Text");
			this.chHiddenStatus.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("chHiddenStatus.TextAlign")));
			this.chHiddenStatus.Width = ((int)(resources.GetObject("chHiddenStatus.Width")));
			// 
			// m_musicLibraryContextMenu
			// 
			this.m_musicLibraryContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																									  this.m_modifyMenuItem,
																									  this.m_updateNowMenuItem});
			this.m_musicLibraryContextMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_musicLibraryContextMenu.RightToLeft")));
			// 
			// m_modifyMenuItem
			// 
			this.m_modifyMenuItem.Enabled = ((bool)(resources.GetObject("m_modifyMenuItem.Enabled")));
			this.m_modifyMenuItem.Index = 0;
			this.m_modifyMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_modifyMenuItem.Shortcut")));
			this.m_modifyMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_modifyMenuItem.ShowShortcut")));
			this.m_modifyMenuItem.Text = resources.GetString("m_modifyMenuItem.Text");
			this.m_modifyMenuItem.Visible = ((bool)(resources.GetObject("m_modifyMenuItem.Visible")));
			this.m_modifyMenuItem.Click += new System.EventHandler(this.OnEditLibraryConfiguration);
			// 
			// m_updateNowMenuItem
			// 
			this.m_updateNowMenuItem.Enabled = ((bool)(resources.GetObject("m_updateNowMenuItem.Enabled")));
			this.m_updateNowMenuItem.Index = 1;
			this.m_updateNowMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_updateNowMenuItem.Shortcut")));
			this.m_updateNowMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_updateNowMenuItem.ShowShortcut")));
			this.m_updateNowMenuItem.Text = resources.GetString("m_updateNowMenuItem.Text");
			this.m_updateNowMenuItem.Visible = ((bool)(resources.GetObject("m_updateNowMenuItem.Visible")));
			this.m_updateNowMenuItem.Click += new System.EventHandler(this.OnAggregateLibrary);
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
			this.m_updateAllButton.Click += new System.EventHandler(this.OnAggregateAllLibraries);
			// 
			// m_modifyButton
			// 
			this.m_modifyButton.AccessibleDescription = resources.GetString("m_modifyButton.AccessibleDescription");
			this.m_modifyButton.AccessibleName = resources.GetString("m_modifyButton.AccessibleName");
			this.m_modifyButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_modifyButton.Anchor")));
			this.m_modifyButton.BackColor = System.Drawing.SystemColors.Control;
			this.m_modifyButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_modifyButton.BackgroundImage")));
			this.m_modifyButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_modifyButton.Dock")));
			this.m_modifyButton.Enabled = ((bool)(resources.GetObject("m_modifyButton.Enabled")));
			this.m_modifyButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_modifyButton.FlatStyle")));
			this.m_modifyButton.Font = ((System.Drawing.Font)(resources.GetObject("m_modifyButton.Font")));
			this.helpProvider.SetHelpKeyword(this.m_modifyButton, resources.GetString("m_modifyButton.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_modifyButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_modifyButton.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_modifyButton, resources.GetString("m_modifyButton.HelpString"));
			this.m_modifyButton.Image = ((System.Drawing.Image)(resources.GetObject("m_modifyButton.Image")));
			this.m_modifyButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_modifyButton.ImageAlign")));
			this.m_modifyButton.ImageIndex = ((int)(resources.GetObject("m_modifyButton.ImageIndex")));
			this.m_modifyButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_modifyButton.ImeMode")));
			this.m_modifyButton.Location = ((System.Drawing.Point)(resources.GetObject("m_modifyButton.Location")));
			this.m_modifyButton.Name = "m_modifyButton";
			this.m_modifyButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_modifyButton.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_modifyButton, ((bool)(resources.GetObject("m_modifyButton.ShowHelp"))));
			this.m_modifyButton.Size = ((System.Drawing.Size)(resources.GetObject("m_modifyButton.Size")));
			this.m_modifyButton.TabIndex = ((int)(resources.GetObject("m_modifyButton.TabIndex")));
			this.m_modifyButton.Text = resources.GetString("m_modifyButton.Text");
			this.m_modifyButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_modifyButton.TextAlign")));
			this.m_modifyButton.Visible = ((bool)(resources.GetObject("m_modifyButton.Visible")));
			this.m_modifyButton.Click += new System.EventHandler(this.OnEditLibraryConfiguration);
			// 
			// m_updateButton
			// 
			this.m_updateButton.AccessibleDescription = resources.GetString("m_updateButton.AccessibleDescription");
			this.m_updateButton.AccessibleName = resources.GetString("m_updateButton.AccessibleName");
			this.m_updateButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_updateButton.Anchor")));
			this.m_updateButton.BackColor = System.Drawing.SystemColors.Control;
			this.m_updateButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_updateButton.BackgroundImage")));
			this.m_updateButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_updateButton.Dock")));
			this.m_updateButton.Enabled = ((bool)(resources.GetObject("m_updateButton.Enabled")));
			this.m_updateButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_updateButton.FlatStyle")));
			this.m_updateButton.Font = ((System.Drawing.Font)(resources.GetObject("m_updateButton.Font")));
			this.helpProvider.SetHelpKeyword(this.m_updateButton, resources.GetString("m_updateButton.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_updateButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_updateButton.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_updateButton, resources.GetString("m_updateButton.HelpString"));
			this.m_updateButton.Image = ((System.Drawing.Image)(resources.GetObject("m_updateButton.Image")));
			this.m_updateButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_updateButton.ImageAlign")));
			this.m_updateButton.ImageIndex = ((int)(resources.GetObject("m_updateButton.ImageIndex")));
			this.m_updateButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_updateButton.ImeMode")));
			this.m_updateButton.Location = ((System.Drawing.Point)(resources.GetObject("m_updateButton.Location")));
			this.m_updateButton.Name = "m_updateButton";
			this.m_updateButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_updateButton.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_updateButton, ((bool)(resources.GetObject("m_updateButton.ShowHelp"))));
			this.m_updateButton.Size = ((System.Drawing.Size)(resources.GetObject("m_updateButton.Size")));
			this.m_updateButton.TabIndex = ((int)(resources.GetObject("m_updateButton.TabIndex")));
			this.m_updateButton.Text = resources.GetString("m_updateButton.Text");
			this.m_updateButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_updateButton.TextAlign")));
			this.m_updateButton.Visible = ((bool)(resources.GetObject("m_updateButton.Visible")));
			this.m_updateButton.Click += new System.EventHandler(this.OnAggregateLibrary);
			// 
			// m_summaryLabel
			// 
			this.m_summaryLabel.AccessibleDescription = resources.GetString("m_summaryLabel.AccessibleDescription");
			this.m_summaryLabel.AccessibleName = resources.GetString("m_summaryLabel.AccessibleName");
			this.m_summaryLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_summaryLabel.Anchor")));
			this.m_summaryLabel.AutoSize = ((bool)(resources.GetObject("m_summaryLabel.AutoSize")));
			this.m_summaryLabel.BackColor = System.Drawing.SystemColors.Control;
			this.m_summaryLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_summaryLabel.Dock")));
			this.m_summaryLabel.Enabled = ((bool)(resources.GetObject("m_summaryLabel.Enabled")));
			this.m_summaryLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_summaryLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_summaryLabel.Font")));
			this.helpProvider.SetHelpKeyword(this.m_summaryLabel, resources.GetString("m_summaryLabel.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_summaryLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_summaryLabel.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_summaryLabel, resources.GetString("m_summaryLabel.HelpString"));
			this.m_summaryLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_summaryLabel.Image")));
			this.m_summaryLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_summaryLabel.ImageAlign")));
			this.m_summaryLabel.ImageIndex = ((int)(resources.GetObject("m_summaryLabel.ImageIndex")));
			this.m_summaryLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_summaryLabel.ImeMode")));
			this.m_summaryLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_summaryLabel.Location")));
			this.m_summaryLabel.Name = "m_summaryLabel";
			this.m_summaryLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_summaryLabel.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_summaryLabel, ((bool)(resources.GetObject("m_summaryLabel.ShowHelp"))));
			this.m_summaryLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_summaryLabel.Size")));
			this.m_summaryLabel.TabIndex = ((int)(resources.GetObject("m_summaryLabel.TabIndex")));
			this.m_summaryLabel.Text = resources.GetString("m_summaryLabel.Text");
			this.m_summaryLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_summaryLabel.TextAlign")));
			this.m_summaryLabel.Visible = ((bool)(resources.GetObject("m_summaryLabel.Visible")));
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
			// m_radioTextLabel
			// 
			this.m_radioTextLabel.AccessibleDescription = resources.GetString("m_radioTextLabel.AccessibleDescription");
			this.m_radioTextLabel.AccessibleName = resources.GetString("m_radioTextLabel.AccessibleName");
			this.m_radioTextLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_radioTextLabel.Anchor")));
			this.m_radioTextLabel.AutoSize = ((bool)(resources.GetObject("m_radioTextLabel.AutoSize")));
			this.m_radioTextLabel.BackColor = System.Drawing.SystemColors.Control;
			this.m_radioTextLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_radioTextLabel.Dock")));
			this.m_radioTextLabel.Enabled = ((bool)(resources.GetObject("m_radioTextLabel.Enabled")));
			this.m_radioTextLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_radioTextLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_radioTextLabel.Font")));
			this.helpProvider.SetHelpKeyword(this.m_radioTextLabel, resources.GetString("m_radioTextLabel.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_radioTextLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_radioTextLabel.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_radioTextLabel, resources.GetString("m_radioTextLabel.HelpString"));
			this.m_radioTextLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_radioTextLabel.Image")));
			this.m_radioTextLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_radioTextLabel.ImageAlign")));
			this.m_radioTextLabel.ImageIndex = ((int)(resources.GetObject("m_radioTextLabel.ImageIndex")));
			this.m_radioTextLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_radioTextLabel.ImeMode")));
			this.m_radioTextLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_radioTextLabel.Location")));
			this.m_radioTextLabel.Name = "m_radioTextLabel";
			this.m_radioTextLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_radioTextLabel.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_radioTextLabel, ((bool)(resources.GetObject("m_radioTextLabel.ShowHelp"))));
			this.m_radioTextLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_radioTextLabel.Size")));
			this.m_radioTextLabel.TabIndex = ((int)(resources.GetObject("m_radioTextLabel.TabIndex")));
			this.m_radioTextLabel.Text = resources.GetString("m_radioTextLabel.Text");
			this.m_radioTextLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_radioTextLabel.TextAlign")));
			this.m_radioTextLabel.Visible = ((bool)(resources.GetObject("m_radioTextLabel.Visible")));
			// 
			// m_playlistsTextLabel
			// 
			this.m_playlistsTextLabel.AccessibleDescription = resources.GetString("m_playlistsTextLabel.AccessibleDescription");
			this.m_playlistsTextLabel.AccessibleName = resources.GetString("m_playlistsTextLabel.AccessibleName");
			this.m_playlistsTextLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_playlistsTextLabel.Anchor")));
			this.m_playlistsTextLabel.AutoSize = ((bool)(resources.GetObject("m_playlistsTextLabel.AutoSize")));
			this.m_playlistsTextLabel.BackColor = System.Drawing.SystemColors.Control;
			this.m_playlistsTextLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_playlistsTextLabel.Dock")));
			this.m_playlistsTextLabel.Enabled = ((bool)(resources.GetObject("m_playlistsTextLabel.Enabled")));
			this.m_playlistsTextLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_playlistsTextLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_playlistsTextLabel.Font")));
			this.helpProvider.SetHelpKeyword(this.m_playlistsTextLabel, resources.GetString("m_playlistsTextLabel.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_playlistsTextLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_playlistsTextLabel.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_playlistsTextLabel, resources.GetString("m_playlistsTextLabel.HelpString"));
			this.m_playlistsTextLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_playlistsTextLabel.Image")));
			this.m_playlistsTextLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_playlistsTextLabel.ImageAlign")));
			this.m_playlistsTextLabel.ImageIndex = ((int)(resources.GetObject("m_playlistsTextLabel.ImageIndex")));
			this.m_playlistsTextLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_playlistsTextLabel.ImeMode")));
			this.m_playlistsTextLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_playlistsTextLabel.Location")));
			this.m_playlistsTextLabel.Name = "m_playlistsTextLabel";
			this.m_playlistsTextLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_playlistsTextLabel.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_playlistsTextLabel, ((bool)(resources.GetObject("m_playlistsTextLabel.ShowHelp"))));
			this.m_playlistsTextLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_playlistsTextLabel.Size")));
			this.m_playlistsTextLabel.TabIndex = ((int)(resources.GetObject("m_playlistsTextLabel.TabIndex")));
			this.m_playlistsTextLabel.Text = resources.GetString("m_playlistsTextLabel.Text");
			this.m_playlistsTextLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_playlistsTextLabel.TextAlign")));
			this.m_playlistsTextLabel.Visible = ((bool)(resources.GetObject("m_playlistsTextLabel.Visible")));
			// 
			// m_genresTextLabel
			// 
			this.m_genresTextLabel.AccessibleDescription = resources.GetString("m_genresTextLabel.AccessibleDescription");
			this.m_genresTextLabel.AccessibleName = resources.GetString("m_genresTextLabel.AccessibleName");
			this.m_genresTextLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_genresTextLabel.Anchor")));
			this.m_genresTextLabel.AutoSize = ((bool)(resources.GetObject("m_genresTextLabel.AutoSize")));
			this.m_genresTextLabel.BackColor = System.Drawing.SystemColors.Control;
			this.m_genresTextLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_genresTextLabel.Dock")));
			this.m_genresTextLabel.Enabled = ((bool)(resources.GetObject("m_genresTextLabel.Enabled")));
			this.m_genresTextLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_genresTextLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_genresTextLabel.Font")));
			this.helpProvider.SetHelpKeyword(this.m_genresTextLabel, resources.GetString("m_genresTextLabel.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_genresTextLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_genresTextLabel.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_genresTextLabel, resources.GetString("m_genresTextLabel.HelpString"));
			this.m_genresTextLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_genresTextLabel.Image")));
			this.m_genresTextLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_genresTextLabel.ImageAlign")));
			this.m_genresTextLabel.ImageIndex = ((int)(resources.GetObject("m_genresTextLabel.ImageIndex")));
			this.m_genresTextLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_genresTextLabel.ImeMode")));
			this.m_genresTextLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_genresTextLabel.Location")));
			this.m_genresTextLabel.Name = "m_genresTextLabel";
			this.m_genresTextLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_genresTextLabel.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_genresTextLabel, ((bool)(resources.GetObject("m_genresTextLabel.ShowHelp"))));
			this.m_genresTextLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_genresTextLabel.Size")));
			this.m_genresTextLabel.TabIndex = ((int)(resources.GetObject("m_genresTextLabel.TabIndex")));
			this.m_genresTextLabel.Text = resources.GetString("m_genresTextLabel.Text");
			this.m_genresTextLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_genresTextLabel.TextAlign")));
			this.m_genresTextLabel.Visible = ((bool)(resources.GetObject("m_genresTextLabel.Visible")));
			// 
			// m_albumsTextLabel
			// 
			this.m_albumsTextLabel.AccessibleDescription = resources.GetString("m_albumsTextLabel.AccessibleDescription");
			this.m_albumsTextLabel.AccessibleName = resources.GetString("m_albumsTextLabel.AccessibleName");
			this.m_albumsTextLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_albumsTextLabel.Anchor")));
			this.m_albumsTextLabel.AutoSize = ((bool)(resources.GetObject("m_albumsTextLabel.AutoSize")));
			this.m_albumsTextLabel.BackColor = System.Drawing.SystemColors.Control;
			this.m_albumsTextLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_albumsTextLabel.Dock")));
			this.m_albumsTextLabel.Enabled = ((bool)(resources.GetObject("m_albumsTextLabel.Enabled")));
			this.m_albumsTextLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_albumsTextLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_albumsTextLabel.Font")));
			this.helpProvider.SetHelpKeyword(this.m_albumsTextLabel, resources.GetString("m_albumsTextLabel.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_albumsTextLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_albumsTextLabel.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_albumsTextLabel, resources.GetString("m_albumsTextLabel.HelpString"));
			this.m_albumsTextLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_albumsTextLabel.Image")));
			this.m_albumsTextLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_albumsTextLabel.ImageAlign")));
			this.m_albumsTextLabel.ImageIndex = ((int)(resources.GetObject("m_albumsTextLabel.ImageIndex")));
			this.m_albumsTextLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_albumsTextLabel.ImeMode")));
			this.m_albumsTextLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_albumsTextLabel.Location")));
			this.m_albumsTextLabel.Name = "m_albumsTextLabel";
			this.m_albumsTextLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_albumsTextLabel.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_albumsTextLabel, ((bool)(resources.GetObject("m_albumsTextLabel.ShowHelp"))));
			this.m_albumsTextLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_albumsTextLabel.Size")));
			this.m_albumsTextLabel.TabIndex = ((int)(resources.GetObject("m_albumsTextLabel.TabIndex")));
			this.m_albumsTextLabel.Text = resources.GetString("m_albumsTextLabel.Text");
			this.m_albumsTextLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_albumsTextLabel.TextAlign")));
			this.m_albumsTextLabel.Visible = ((bool)(resources.GetObject("m_albumsTextLabel.Visible")));
			// 
			// m_artistsTextLabel
			// 
			this.m_artistsTextLabel.AccessibleDescription = resources.GetString("m_artistsTextLabel.AccessibleDescription");
			this.m_artistsTextLabel.AccessibleName = resources.GetString("m_artistsTextLabel.AccessibleName");
			this.m_artistsTextLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_artistsTextLabel.Anchor")));
			this.m_artistsTextLabel.AutoSize = ((bool)(resources.GetObject("m_artistsTextLabel.AutoSize")));
			this.m_artistsTextLabel.BackColor = System.Drawing.SystemColors.Control;
			this.m_artistsTextLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_artistsTextLabel.Dock")));
			this.m_artistsTextLabel.Enabled = ((bool)(resources.GetObject("m_artistsTextLabel.Enabled")));
			this.m_artistsTextLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_artistsTextLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_artistsTextLabel.Font")));
			this.helpProvider.SetHelpKeyword(this.m_artistsTextLabel, resources.GetString("m_artistsTextLabel.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_artistsTextLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_artistsTextLabel.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_artistsTextLabel, resources.GetString("m_artistsTextLabel.HelpString"));
			this.m_artistsTextLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_artistsTextLabel.Image")));
			this.m_artistsTextLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_artistsTextLabel.ImageAlign")));
			this.m_artistsTextLabel.ImageIndex = ((int)(resources.GetObject("m_artistsTextLabel.ImageIndex")));
			this.m_artistsTextLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_artistsTextLabel.ImeMode")));
			this.m_artistsTextLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_artistsTextLabel.Location")));
			this.m_artistsTextLabel.Name = "m_artistsTextLabel";
			this.m_artistsTextLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_artistsTextLabel.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_artistsTextLabel, ((bool)(resources.GetObject("m_artistsTextLabel.ShowHelp"))));
			this.m_artistsTextLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_artistsTextLabel.Size")));
			this.m_artistsTextLabel.TabIndex = ((int)(resources.GetObject("m_artistsTextLabel.TabIndex")));
			this.m_artistsTextLabel.Text = resources.GetString("m_artistsTextLabel.Text");
			this.m_artistsTextLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_artistsTextLabel.TextAlign")));
			this.m_artistsTextLabel.Visible = ((bool)(resources.GetObject("m_artistsTextLabel.Visible")));
			// 
			// m_totalSongsTextLabel
			// 
			this.m_totalSongsTextLabel.AccessibleDescription = resources.GetString("m_totalSongsTextLabel.AccessibleDescription");
			this.m_totalSongsTextLabel.AccessibleName = resources.GetString("m_totalSongsTextLabel.AccessibleName");
			this.m_totalSongsTextLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_totalSongsTextLabel.Anchor")));
			this.m_totalSongsTextLabel.AutoSize = ((bool)(resources.GetObject("m_totalSongsTextLabel.AutoSize")));
			this.m_totalSongsTextLabel.BackColor = System.Drawing.SystemColors.Control;
			this.m_totalSongsTextLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_totalSongsTextLabel.Dock")));
			this.m_totalSongsTextLabel.Enabled = ((bool)(resources.GetObject("m_totalSongsTextLabel.Enabled")));
			this.m_totalSongsTextLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_totalSongsTextLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_totalSongsTextLabel.Font")));
			this.helpProvider.SetHelpKeyword(this.m_totalSongsTextLabel, resources.GetString("m_totalSongsTextLabel.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_totalSongsTextLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_totalSongsTextLabel.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_totalSongsTextLabel, resources.GetString("m_totalSongsTextLabel.HelpString"));
			this.m_totalSongsTextLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_totalSongsTextLabel.Image")));
			this.m_totalSongsTextLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_totalSongsTextLabel.ImageAlign")));
			this.m_totalSongsTextLabel.ImageIndex = ((int)(resources.GetObject("m_totalSongsTextLabel.ImageIndex")));
			this.m_totalSongsTextLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_totalSongsTextLabel.ImeMode")));
			this.m_totalSongsTextLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_totalSongsTextLabel.Location")));
			this.m_totalSongsTextLabel.Name = "m_totalSongsTextLabel";
			this.m_totalSongsTextLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_totalSongsTextLabel.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_totalSongsTextLabel, ((bool)(resources.GetObject("m_totalSongsTextLabel.ShowHelp"))));
			this.m_totalSongsTextLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_totalSongsTextLabel.Size")));
			this.m_totalSongsTextLabel.TabIndex = ((int)(resources.GetObject("m_totalSongsTextLabel.TabIndex")));
			this.m_totalSongsTextLabel.Text = resources.GetString("m_totalSongsTextLabel.Text");
			this.m_totalSongsTextLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_totalSongsTextLabel.TextAlign")));
			this.m_totalSongsTextLabel.Visible = ((bool)(resources.GetObject("m_totalSongsTextLabel.Visible")));
			// 
			// m_radioLabel
			// 
			this.m_radioLabel.AccessibleDescription = resources.GetString("m_radioLabel.AccessibleDescription");
			this.m_radioLabel.AccessibleName = resources.GetString("m_radioLabel.AccessibleName");
			this.m_radioLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_radioLabel.Anchor")));
			this.m_radioLabel.AutoSize = ((bool)(resources.GetObject("m_radioLabel.AutoSize")));
			this.m_radioLabel.BackColor = System.Drawing.SystemColors.Control;
			this.m_radioLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_radioLabel.Dock")));
			this.m_radioLabel.Enabled = ((bool)(resources.GetObject("m_radioLabel.Enabled")));
			this.m_radioLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_radioLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_radioLabel.Font")));
			this.helpProvider.SetHelpKeyword(this.m_radioLabel, resources.GetString("m_radioLabel.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_radioLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_radioLabel.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_radioLabel, resources.GetString("m_radioLabel.HelpString"));
			this.m_radioLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_radioLabel.Image")));
			this.m_radioLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_radioLabel.ImageAlign")));
			this.m_radioLabel.ImageIndex = ((int)(resources.GetObject("m_radioLabel.ImageIndex")));
			this.m_radioLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_radioLabel.ImeMode")));
			this.m_radioLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_radioLabel.Location")));
			this.m_radioLabel.Name = "m_radioLabel";
			this.m_radioLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_radioLabel.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_radioLabel, ((bool)(resources.GetObject("m_radioLabel.ShowHelp"))));
			this.m_radioLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_radioLabel.Size")));
			this.m_radioLabel.TabIndex = ((int)(resources.GetObject("m_radioLabel.TabIndex")));
			this.m_radioLabel.Text = resources.GetString("m_radioLabel.Text");
			this.m_radioLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_radioLabel.TextAlign")));
			this.m_radioLabel.Visible = ((bool)(resources.GetObject("m_radioLabel.Visible")));
			// 
			// m_playlistsLabel
			// 
			this.m_playlistsLabel.AccessibleDescription = resources.GetString("m_playlistsLabel.AccessibleDescription");
			this.m_playlistsLabel.AccessibleName = resources.GetString("m_playlistsLabel.AccessibleName");
			this.m_playlistsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_playlistsLabel.Anchor")));
			this.m_playlistsLabel.AutoSize = ((bool)(resources.GetObject("m_playlistsLabel.AutoSize")));
			this.m_playlistsLabel.BackColor = System.Drawing.SystemColors.Control;
			this.m_playlistsLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_playlistsLabel.Dock")));
			this.m_playlistsLabel.Enabled = ((bool)(resources.GetObject("m_playlistsLabel.Enabled")));
			this.m_playlistsLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_playlistsLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_playlistsLabel.Font")));
			this.helpProvider.SetHelpKeyword(this.m_playlistsLabel, resources.GetString("m_playlistsLabel.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_playlistsLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_playlistsLabel.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_playlistsLabel, resources.GetString("m_playlistsLabel.HelpString"));
			this.m_playlistsLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_playlistsLabel.Image")));
			this.m_playlistsLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_playlistsLabel.ImageAlign")));
			this.m_playlistsLabel.ImageIndex = ((int)(resources.GetObject("m_playlistsLabel.ImageIndex")));
			this.m_playlistsLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_playlistsLabel.ImeMode")));
			this.m_playlistsLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_playlistsLabel.Location")));
			this.m_playlistsLabel.Name = "m_playlistsLabel";
			this.m_playlistsLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_playlistsLabel.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_playlistsLabel, ((bool)(resources.GetObject("m_playlistsLabel.ShowHelp"))));
			this.m_playlistsLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_playlistsLabel.Size")));
			this.m_playlistsLabel.TabIndex = ((int)(resources.GetObject("m_playlistsLabel.TabIndex")));
			this.m_playlistsLabel.Text = resources.GetString("m_playlistsLabel.Text");
			this.m_playlistsLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_playlistsLabel.TextAlign")));
			this.m_playlistsLabel.Visible = ((bool)(resources.GetObject("m_playlistsLabel.Visible")));
			// 
			// m_genresLabel
			// 
			this.m_genresLabel.AccessibleDescription = resources.GetString("m_genresLabel.AccessibleDescription");
			this.m_genresLabel.AccessibleName = resources.GetString("m_genresLabel.AccessibleName");
			this.m_genresLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_genresLabel.Anchor")));
			this.m_genresLabel.AutoSize = ((bool)(resources.GetObject("m_genresLabel.AutoSize")));
			this.m_genresLabel.BackColor = System.Drawing.SystemColors.Control;
			this.m_genresLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_genresLabel.Dock")));
			this.m_genresLabel.Enabled = ((bool)(resources.GetObject("m_genresLabel.Enabled")));
			this.m_genresLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_genresLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_genresLabel.Font")));
			this.helpProvider.SetHelpKeyword(this.m_genresLabel, resources.GetString("m_genresLabel.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_genresLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_genresLabel.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_genresLabel, resources.GetString("m_genresLabel.HelpString"));
			this.m_genresLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_genresLabel.Image")));
			this.m_genresLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_genresLabel.ImageAlign")));
			this.m_genresLabel.ImageIndex = ((int)(resources.GetObject("m_genresLabel.ImageIndex")));
			this.m_genresLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_genresLabel.ImeMode")));
			this.m_genresLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_genresLabel.Location")));
			this.m_genresLabel.Name = "m_genresLabel";
			this.m_genresLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_genresLabel.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_genresLabel, ((bool)(resources.GetObject("m_genresLabel.ShowHelp"))));
			this.m_genresLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_genresLabel.Size")));
			this.m_genresLabel.TabIndex = ((int)(resources.GetObject("m_genresLabel.TabIndex")));
			this.m_genresLabel.Text = resources.GetString("m_genresLabel.Text");
			this.m_genresLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_genresLabel.TextAlign")));
			this.m_genresLabel.Visible = ((bool)(resources.GetObject("m_genresLabel.Visible")));
			// 
			// m_artistsLabel
			// 
			this.m_artistsLabel.AccessibleDescription = resources.GetString("m_artistsLabel.AccessibleDescription");
			this.m_artistsLabel.AccessibleName = resources.GetString("m_artistsLabel.AccessibleName");
			this.m_artistsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_artistsLabel.Anchor")));
			this.m_artistsLabel.AutoSize = ((bool)(resources.GetObject("m_artistsLabel.AutoSize")));
			this.m_artistsLabel.BackColor = System.Drawing.SystemColors.Control;
			this.m_artistsLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_artistsLabel.Dock")));
			this.m_artistsLabel.Enabled = ((bool)(resources.GetObject("m_artistsLabel.Enabled")));
			this.m_artistsLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_artistsLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_artistsLabel.Font")));
			this.helpProvider.SetHelpKeyword(this.m_artistsLabel, resources.GetString("m_artistsLabel.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_artistsLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_artistsLabel.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_artistsLabel, resources.GetString("m_artistsLabel.HelpString"));
			this.m_artistsLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_artistsLabel.Image")));
			this.m_artistsLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_artistsLabel.ImageAlign")));
			this.m_artistsLabel.ImageIndex = ((int)(resources.GetObject("m_artistsLabel.ImageIndex")));
			this.m_artistsLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_artistsLabel.ImeMode")));
			this.m_artistsLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_artistsLabel.Location")));
			this.m_artistsLabel.Name = "m_artistsLabel";
			this.m_artistsLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_artistsLabel.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_artistsLabel, ((bool)(resources.GetObject("m_artistsLabel.ShowHelp"))));
			this.m_artistsLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_artistsLabel.Size")));
			this.m_artistsLabel.TabIndex = ((int)(resources.GetObject("m_artistsLabel.TabIndex")));
			this.m_artistsLabel.Text = resources.GetString("m_artistsLabel.Text");
			this.m_artistsLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_artistsLabel.TextAlign")));
			this.m_artistsLabel.Visible = ((bool)(resources.GetObject("m_artistsLabel.Visible")));
			// 
			// m_albumsLabel
			// 
			this.m_albumsLabel.AccessibleDescription = resources.GetString("m_albumsLabel.AccessibleDescription");
			this.m_albumsLabel.AccessibleName = resources.GetString("m_albumsLabel.AccessibleName");
			this.m_albumsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_albumsLabel.Anchor")));
			this.m_albumsLabel.AutoSize = ((bool)(resources.GetObject("m_albumsLabel.AutoSize")));
			this.m_albumsLabel.BackColor = System.Drawing.SystemColors.Control;
			this.m_albumsLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_albumsLabel.Dock")));
			this.m_albumsLabel.Enabled = ((bool)(resources.GetObject("m_albumsLabel.Enabled")));
			this.m_albumsLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_albumsLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_albumsLabel.Font")));
			this.helpProvider.SetHelpKeyword(this.m_albumsLabel, resources.GetString("m_albumsLabel.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_albumsLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_albumsLabel.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_albumsLabel, resources.GetString("m_albumsLabel.HelpString"));
			this.m_albumsLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_albumsLabel.Image")));
			this.m_albumsLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_albumsLabel.ImageAlign")));
			this.m_albumsLabel.ImageIndex = ((int)(resources.GetObject("m_albumsLabel.ImageIndex")));
			this.m_albumsLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_albumsLabel.ImeMode")));
			this.m_albumsLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_albumsLabel.Location")));
			this.m_albumsLabel.Name = "m_albumsLabel";
			this.m_albumsLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_albumsLabel.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_albumsLabel, ((bool)(resources.GetObject("m_albumsLabel.ShowHelp"))));
			this.m_albumsLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_albumsLabel.Size")));
			this.m_albumsLabel.TabIndex = ((int)(resources.GetObject("m_albumsLabel.TabIndex")));
			this.m_albumsLabel.Text = resources.GetString("m_albumsLabel.Text");
			this.m_albumsLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_albumsLabel.TextAlign")));
			this.m_albumsLabel.Visible = ((bool)(resources.GetObject("m_albumsLabel.Visible")));
			// 
			// m_totalSongsLabel
			// 
			this.m_totalSongsLabel.AccessibleDescription = resources.GetString("m_totalSongsLabel.AccessibleDescription");
			this.m_totalSongsLabel.AccessibleName = resources.GetString("m_totalSongsLabel.AccessibleName");
			this.m_totalSongsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_totalSongsLabel.Anchor")));
			this.m_totalSongsLabel.AutoSize = ((bool)(resources.GetObject("m_totalSongsLabel.AutoSize")));
			this.m_totalSongsLabel.BackColor = System.Drawing.SystemColors.Control;
			this.m_totalSongsLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_totalSongsLabel.Dock")));
			this.m_totalSongsLabel.Enabled = ((bool)(resources.GetObject("m_totalSongsLabel.Enabled")));
			this.m_totalSongsLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_totalSongsLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_totalSongsLabel.Font")));
			this.helpProvider.SetHelpKeyword(this.m_totalSongsLabel, resources.GetString("m_totalSongsLabel.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_totalSongsLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_totalSongsLabel.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_totalSongsLabel, resources.GetString("m_totalSongsLabel.HelpString"));
			this.m_totalSongsLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_totalSongsLabel.Image")));
			this.m_totalSongsLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_totalSongsLabel.ImageAlign")));
			this.m_totalSongsLabel.ImageIndex = ((int)(resources.GetObject("m_totalSongsLabel.ImageIndex")));
			this.m_totalSongsLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_totalSongsLabel.ImeMode")));
			this.m_totalSongsLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_totalSongsLabel.Location")));
			this.m_totalSongsLabel.Name = "m_totalSongsLabel";
			this.m_totalSongsLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_totalSongsLabel.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_totalSongsLabel, ((bool)(resources.GetObject("m_totalSongsLabel.ShowHelp"))));
			this.m_totalSongsLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_totalSongsLabel.Size")));
			this.m_totalSongsLabel.TabIndex = ((int)(resources.GetObject("m_totalSongsLabel.TabIndex")));
			this.m_totalSongsLabel.Text = resources.GetString("m_totalSongsLabel.Text");
			this.m_totalSongsLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_totalSongsLabel.TextAlign")));
			this.m_totalSongsLabel.Visible = ((bool)(resources.GetObject("m_totalSongsLabel.Visible")));
			// 
			// m_cancelUpdateButton
			// 
			this.m_cancelUpdateButton.AccessibleDescription = resources.GetString("m_cancelUpdateButton.AccessibleDescription");
			this.m_cancelUpdateButton.AccessibleName = resources.GetString("m_cancelUpdateButton.AccessibleName");
			this.m_cancelUpdateButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_cancelUpdateButton.Anchor")));
			this.m_cancelUpdateButton.BackColor = System.Drawing.SystemColors.Control;
			this.m_cancelUpdateButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_cancelUpdateButton.BackgroundImage")));
			this.m_cancelUpdateButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_cancelUpdateButton.Dock")));
			this.m_cancelUpdateButton.Enabled = ((bool)(resources.GetObject("m_cancelUpdateButton.Enabled")));
			this.m_cancelUpdateButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_cancelUpdateButton.FlatStyle")));
			this.m_cancelUpdateButton.Font = ((System.Drawing.Font)(resources.GetObject("m_cancelUpdateButton.Font")));
			this.helpProvider.SetHelpKeyword(this.m_cancelUpdateButton, resources.GetString("m_cancelUpdateButton.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_cancelUpdateButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_cancelUpdateButton.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_cancelUpdateButton, resources.GetString("m_cancelUpdateButton.HelpString"));
			this.m_cancelUpdateButton.Image = ((System.Drawing.Image)(resources.GetObject("m_cancelUpdateButton.Image")));
			this.m_cancelUpdateButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_cancelUpdateButton.ImageAlign")));
			this.m_cancelUpdateButton.ImageIndex = ((int)(resources.GetObject("m_cancelUpdateButton.ImageIndex")));
			this.m_cancelUpdateButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_cancelUpdateButton.ImeMode")));
			this.m_cancelUpdateButton.Location = ((System.Drawing.Point)(resources.GetObject("m_cancelUpdateButton.Location")));
			this.m_cancelUpdateButton.Name = "m_cancelUpdateButton";
			this.m_cancelUpdateButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_cancelUpdateButton.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_cancelUpdateButton, ((bool)(resources.GetObject("m_cancelUpdateButton.ShowHelp"))));
			this.m_cancelUpdateButton.Size = ((System.Drawing.Size)(resources.GetObject("m_cancelUpdateButton.Size")));
			this.m_cancelUpdateButton.TabIndex = ((int)(resources.GetObject("m_cancelUpdateButton.TabIndex")));
			this.m_cancelUpdateButton.Text = resources.GetString("m_cancelUpdateButton.Text");
			this.m_cancelUpdateButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_cancelUpdateButton.TextAlign")));
			this.m_cancelUpdateButton.Visible = ((bool)(resources.GetObject("m_cancelUpdateButton.Visible")));
			this.m_cancelUpdateButton.Click += new System.EventHandler(this.OnCancelAggregation);
			// 
			// m_summaryGroupBox
			// 
			this.m_summaryGroupBox.AccessibleDescription = resources.GetString("m_summaryGroupBox.AccessibleDescription");
			this.m_summaryGroupBox.AccessibleName = resources.GetString("m_summaryGroupBox.AccessibleName");
			this.m_summaryGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_summaryGroupBox.Anchor")));
			this.m_summaryGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_summaryGroupBox.BackgroundImage")));
			this.m_summaryGroupBox.Controls.Add(this.m_playlistsTextLabel);
			this.m_summaryGroupBox.Controls.Add(this.m_genresLabel);
			this.m_summaryGroupBox.Controls.Add(this.m_artistsTextLabel);
			this.m_summaryGroupBox.Controls.Add(this.m_totalSongsLabel);
			this.m_summaryGroupBox.Controls.Add(this.m_radioTextLabel);
			this.m_summaryGroupBox.Controls.Add(this.m_totalSongsTextLabel);
			this.m_summaryGroupBox.Controls.Add(this.m_genresTextLabel);
			this.m_summaryGroupBox.Controls.Add(this.m_albumsTextLabel);
			this.m_summaryGroupBox.Controls.Add(this.m_radioLabel);
			this.m_summaryGroupBox.Controls.Add(this.m_artistsLabel);
			this.m_summaryGroupBox.Controls.Add(this.m_albumsLabel);
			this.m_summaryGroupBox.Controls.Add(this.m_playlistsLabel);
			this.m_summaryGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_summaryGroupBox.Dock")));
			this.m_summaryGroupBox.Enabled = ((bool)(resources.GetObject("m_summaryGroupBox.Enabled")));
			this.m_summaryGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_summaryGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("m_summaryGroupBox.Font")));
			this.helpProvider.SetHelpKeyword(this.m_summaryGroupBox, resources.GetString("m_summaryGroupBox.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.m_summaryGroupBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_summaryGroupBox.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.m_summaryGroupBox, resources.GetString("m_summaryGroupBox.HelpString"));
			this.m_summaryGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_summaryGroupBox.ImeMode")));
			this.m_summaryGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("m_summaryGroupBox.Location")));
			this.m_summaryGroupBox.Name = "m_summaryGroupBox";
			this.m_summaryGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_summaryGroupBox.RightToLeft")));
			this.helpProvider.SetShowHelp(this.m_summaryGroupBox, ((bool)(resources.GetObject("m_summaryGroupBox.ShowHelp"))));
			this.m_summaryGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("m_summaryGroupBox.Size")));
			this.m_summaryGroupBox.TabIndex = ((int)(resources.GetObject("m_summaryGroupBox.TabIndex")));
			this.m_summaryGroupBox.TabStop = false;
			this.m_summaryGroupBox.Text = resources.GetString("m_summaryGroupBox.Text");
			this.m_summaryGroupBox.Visible = ((bool)(resources.GetObject("m_summaryGroupBox.Visible")));
			// 
			// gbAggregationProgress
			// 
			this.gbAggregationProgress.AccessibleDescription = resources.GetString("gbAggregationProgress.AccessibleDescription");
			this.gbAggregationProgress.AccessibleName = resources.GetString("gbAggregationProgress.AccessibleName");
			this.gbAggregationProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gbAggregationProgress.Anchor")));
			this.gbAggregationProgress.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gbAggregationProgress.BackgroundImage")));
			this.gbAggregationProgress.Controls.Add(this.waitingBar);
			this.gbAggregationProgress.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("gbAggregationProgress.Dock")));
			this.gbAggregationProgress.Enabled = ((bool)(resources.GetObject("gbAggregationProgress.Enabled")));
			this.gbAggregationProgress.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.gbAggregationProgress.Font = ((System.Drawing.Font)(resources.GetObject("gbAggregationProgress.Font")));
			this.helpProvider.SetHelpKeyword(this.gbAggregationProgress, resources.GetString("gbAggregationProgress.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.gbAggregationProgress, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("gbAggregationProgress.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.gbAggregationProgress, resources.GetString("gbAggregationProgress.HelpString"));
			this.gbAggregationProgress.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gbAggregationProgress.ImeMode")));
			this.gbAggregationProgress.Location = ((System.Drawing.Point)(resources.GetObject("gbAggregationProgress.Location")));
			this.gbAggregationProgress.Name = "gbAggregationProgress";
			this.gbAggregationProgress.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("gbAggregationProgress.RightToLeft")));
			this.helpProvider.SetShowHelp(this.gbAggregationProgress, ((bool)(resources.GetObject("gbAggregationProgress.ShowHelp"))));
			this.gbAggregationProgress.Size = ((System.Drawing.Size)(resources.GetObject("gbAggregationProgress.Size")));
			this.gbAggregationProgress.TabIndex = ((int)(resources.GetObject("gbAggregationProgress.TabIndex")));
			this.gbAggregationProgress.TabStop = false;
			this.gbAggregationProgress.Text = resources.GetString("gbAggregationProgress.Text");
			this.gbAggregationProgress.Visible = ((bool)(resources.GetObject("gbAggregationProgress.Visible")));
			// 
			// waitingBar
			// 
			this.waitingBar.AccessibleDescription = resources.GetString("waitingBar.AccessibleDescription");
			this.waitingBar.AccessibleName = resources.GetString("waitingBar.AccessibleName");
			this.waitingBar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("waitingBar.Anchor")));
			this.waitingBar.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(5)), ((System.Byte)(102)), ((System.Byte)(93)));
			this.waitingBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("waitingBar.BackgroundImage")));
			this.waitingBar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("waitingBar.Dock")));
			this.waitingBar.Enabled = ((bool)(resources.GetObject("waitingBar.Enabled")));
			this.waitingBar.Font = ((System.Drawing.Font)(resources.GetObject("waitingBar.Font")));
			this.waitingBar.GradientColor1 = System.Drawing.Color.Crimson;
			this.waitingBar.GradientColor2 = System.Drawing.Color.Yellow;
			this.helpProvider.SetHelpKeyword(this.waitingBar, resources.GetString("waitingBar.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.waitingBar, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("waitingBar.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.waitingBar, resources.GetString("waitingBar.HelpString"));
			this.waitingBar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("waitingBar.ImeMode")));
			this.waitingBar.Interval = 40;
			this.waitingBar.Location = ((System.Drawing.Point)(resources.GetObject("waitingBar.Location")));
			this.waitingBar.Name = "waitingBar";
			this.waitingBar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("waitingBar.RightToLeft")));
			this.helpProvider.SetShowHelp(this.waitingBar, ((bool)(resources.GetObject("waitingBar.ShowHelp"))));
			this.waitingBar.Size = ((System.Drawing.Size)(resources.GetObject("waitingBar.Size")));
			this.waitingBar.Speed = 2;
			this.waitingBar.TabIndex = ((int)(resources.GetObject("waitingBar.TabIndex")));
			this.waitingBar.TabStop = false;
			this.waitingBar.Text = resources.GetString("waitingBar.Text");
			this.waitingBar.Visible = ((bool)(resources.GetObject("waitingBar.Visible")));
			// 
			// gbStatus
			// 
			this.gbStatus.AccessibleDescription = resources.GetString("gbStatus.AccessibleDescription");
			this.gbStatus.AccessibleName = resources.GetString("gbStatus.AccessibleName");
			this.gbStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gbStatus.Anchor")));
			this.gbStatus.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gbStatus.BackgroundImage")));
			this.gbStatus.Controls.Add(this.txtStatus);
			this.gbStatus.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("gbStatus.Dock")));
			this.gbStatus.Enabled = ((bool)(resources.GetObject("gbStatus.Enabled")));
			this.gbStatus.Font = ((System.Drawing.Font)(resources.GetObject("gbStatus.Font")));
			this.gbStatus.ForeColor = System.Drawing.Color.Red;
			this.helpProvider.SetHelpKeyword(this.gbStatus, resources.GetString("gbStatus.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.gbStatus, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("gbStatus.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.gbStatus, resources.GetString("gbStatus.HelpString"));
			this.gbStatus.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gbStatus.ImeMode")));
			this.gbStatus.Location = ((System.Drawing.Point)(resources.GetObject("gbStatus.Location")));
			this.gbStatus.Name = "gbStatus";
			this.gbStatus.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("gbStatus.RightToLeft")));
			this.helpProvider.SetShowHelp(this.gbStatus, ((bool)(resources.GetObject("gbStatus.ShowHelp"))));
			this.gbStatus.Size = ((System.Drawing.Size)(resources.GetObject("gbStatus.Size")));
			this.gbStatus.TabIndex = ((int)(resources.GetObject("gbStatus.TabIndex")));
			this.gbStatus.TabStop = false;
			this.gbStatus.Text = resources.GetString("gbStatus.Text");
			this.gbStatus.Visible = ((bool)(resources.GetObject("gbStatus.Visible")));
			// 
			// txtStatus
			// 
			this.txtStatus.AccessibleDescription = resources.GetString("txtStatus.AccessibleDescription");
			this.txtStatus.AccessibleName = resources.GetString("txtStatus.AccessibleName");
			this.txtStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("txtStatus.Anchor")));
			this.txtStatus.AutoSize = ((bool)(resources.GetObject("txtStatus.AutoSize")));
			this.txtStatus.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txtStatus.BackgroundImage")));
			this.txtStatus.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtStatus.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("txtStatus.Dock")));
			this.txtStatus.Enabled = ((bool)(resources.GetObject("txtStatus.Enabled")));
			this.txtStatus.Font = ((System.Drawing.Font)(resources.GetObject("txtStatus.Font")));
			this.txtStatus.ForeColor = System.Drawing.Color.Red;
			this.helpProvider.SetHelpKeyword(this.txtStatus, resources.GetString("txtStatus.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this.txtStatus, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("txtStatus.HelpNavigator"))));
			this.helpProvider.SetHelpString(this.txtStatus, resources.GetString("txtStatus.HelpString"));
			this.txtStatus.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("txtStatus.ImeMode")));
			this.txtStatus.Location = ((System.Drawing.Point)(resources.GetObject("txtStatus.Location")));
			this.txtStatus.MaxLength = ((int)(resources.GetObject("txtStatus.MaxLength")));
			this.txtStatus.Multiline = ((bool)(resources.GetObject("txtStatus.Multiline")));
			this.txtStatus.Name = "txtStatus";
			this.txtStatus.PasswordChar = ((char)(resources.GetObject("txtStatus.PasswordChar")));
			this.txtStatus.ReadOnly = true;
			this.txtStatus.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("txtStatus.RightToLeft")));
			this.txtStatus.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtStatus.ScrollBars")));
			this.helpProvider.SetShowHelp(this.txtStatus, ((bool)(resources.GetObject("txtStatus.ShowHelp"))));
			this.txtStatus.Size = ((System.Drawing.Size)(resources.GetObject("txtStatus.Size")));
			this.txtStatus.TabIndex = ((int)(resources.GetObject("txtStatus.TabIndex")));
			this.txtStatus.Tag = "";
			this.txtStatus.Text = resources.GetString("txtStatus.Text");
			this.txtStatus.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtStatus.TextAlign")));
			this.txtStatus.Visible = ((bool)(resources.GetObject("txtStatus.Visible")));
			this.txtStatus.WordWrap = ((bool)(resources.GetObject("txtStatus.WordWrap")));
			// 
			// MusicLibraryConfigurationView
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.gbStatus);
			this.Controls.Add(this.gbAggregationProgress);
			this.Controls.Add(this.m_summaryLabel);
			this.Controls.Add(this.m_cancelUpdateButton);
			this.Controls.Add(this.m_playersLabel);
			this.Controls.Add(this.m_updateAllButton);
			this.Controls.Add(this.m_modifyButton);
			this.Controls.Add(this.m_updateButton);
			this.Controls.Add(this.m_musicLibraryListView);
			this.Controls.Add(this.m_summaryGroupBox);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.helpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
			this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.helpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "MusicLibraryConfigurationView";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Tag = "";
			this.Text = resources.GetString("$this.Text");
			this.m_summaryGroupBox.ResumeLayout(false);
			this.gbAggregationProgress.ResumeLayout(false);
			this.gbStatus.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Handles MyBase.Enter event.
		/// </summary>
		public override void OnEnter()
		{
			// Every entry rebuilds the page: progress bar hidden, failure text cleared, rows
			// rebuilt from current application state, totals recounted.
			base.OnEnter();

			HideProgressBar();
			HideAndResetCanceledStatus();
			ShowMusicLibraries();
			ShowTotals();

			// Applies the resource texts to the Modify and Update Now buttons and menu items,
			// replacing their designer texts.
			InitializaeMenuItemsAndButtons();
		}

		/// <summary>
		/// Gets a suitable icon.
		/// </summary>
		public override Icon GetImage()
		{
			return Resources.MusicLibraryIcon;
		}

		#region eventHandlers
		private void OnResize(object sender, System.EventArgs e)
		{
			// Splits the client width 50/25/25 over the visible columns; at 400 px that gives 200,
			// 100 and 100.
			m_musicLibraryListView.Columns[0].Width = (int)(m_musicLibraryListView.ClientSize.Width * 0.50);
			m_musicLibraryListView.Columns[1].Width = (int)(m_musicLibraryListView.ClientSize.Width * 0.25);
			m_musicLibraryListView.Columns[2].Width = (int)(m_musicLibraryListView.ClientSize.Width * 0.25);
		}

		private void OnMusicLibrarySelectedIndexChanged(object sender, System.EventArgs e)
		{
			SetButtonsState();
		}

		private void OnEditLibraryConfiguration(object sender, System.EventArgs e)
		{
			// Reads the first selected row, so a row must be selected.
			ItemTag itemTag = (ItemTag)m_musicLibraryListView.SelectedItems[0].Tag;
			IMusicApplication app = itemTag.MusicApp;
			LibraryContentSetupView vwContentSetup = null;

			// The concrete application type picks the edit view and its dialog info key; any other
			// type throws NotSupportedException.
			if (app is WMPApplication)
			{
				vwContentSetup = new WindowsMediaPlayerEditView();
				vwContentSetup.DialogInfo = m_streamPointConfiguration.GetDialogInfo("WindowsMediaPlayerSetup");
			}
			else if (app is MusicMatchApplication)
			{
				vwContentSetup = new MusicmatchEditView();
				vwContentSetup.DialogInfo = m_streamPointConfiguration.GetDialogInfo("MusicmatchSetup");
			}
			else if (app is iTunesApplication)
			{
				vwContentSetup = new ITunesEditView();
				vwContentSetup.DialogInfo = m_streamPointConfiguration.GetDialogInfo("iTunestSetup");
			}
			else if (app is FileSystemApplication)
			{
				vwContentSetup = new FileSystemEditView();
				vwContentSetup.DialogInfo = m_streamPointConfiguration.GetDialogInfo("FileSystemSetup");
			}
			else
			{
				throw new NotSupportedException();
			}

			// Only when the dialog returns OK: the mode column is refreshed, failure text and all
			// status texts are cleared, and that library is aggregated again.
			if (new LibraryConfigurationEditForm(app, vwContentSetup).ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
			{
				UpdateAggregationMode(m_musicLibraryListView.SelectedItems[0]);
				HideAndResetCanceledStatus();
				ClearAggregationStatus();
				m_musicComponent.Aggregate(app.Library.Id);

				if (app is Calbelia.StreamPoint.Source.Music.Engine.iTunesApplication) 
				{
					// Local playback is switched off only for iTunes with a mode other than None.
					if (app.Library.AggregationMode != AggregationMode.None) 
					{
						// if there is any new aggregation activity with iTunes, switch off local pc audio...
						m_soundController.LocalPcPlaybackEnabled = false;
					}
				}
			}
		}

		private void OnDoubleClickModifyLibrary(object sender, System.EventArgs e)
		{
			// Double-clicking a row runs the Modify button's handler, OnEditLibraryConfiguration.
			this.m_modifyButton.PerformClick();
		}

		private void OnAggregateLibrary(object sender, System.EventArgs e)
		{
			// Clears every row's status text; when the mode is not None, also marks the selected
			// row Completed with empty text, setting its flag to "0", before aggregation starts
			// and events update it.
			Log.LogMethodEntry(); 
			
			// Determine the library for the selected item.
			IMusicLibrary library = GetLibrary(m_musicLibraryListView.SelectedItems[0]);

			ClearAggregationStatus();
			if (library.AggregationMode != AggregationMode.None)
			{
				UpdateAggregationStatus(m_musicLibraryListView.SelectedItems[0], AggregationStatus.Completed, "", SystemColors.ControlText);
			}
			Log.LogInfo(library.Id.ToString());

			HideAndResetCanceledStatus();
			m_musicComponent.Aggregate(library.Id);
		}

		private void OnAggregateAllLibraries(object sender, System.EventArgs e)
		{
			// With no row selected, SetButtonsState disables Modify and Update Now while all
			// libraries update.
			m_musicLibraryListView.SelectedItems.Clear();

			// Unlike the single-library path, this only hides the failure box and keeps its text.
			this.HideCanceledStatus();
			m_musicComponent.AggregateAll();
		}

		private void OnCancelAggregation(object sender, System.EventArgs e)
		{
			Log.LogMethodEntry();

			// Only forwards the request; rows change when the AggregationCanceled event arrives.
			m_musicComponent.CancelAggregation();
		}

		private void OnAggregationAdded(object sender, AggregationEventArgs e)
		{
			Log.LogMethodEntry(); 
			// Queued: row becomes Pending and busy, with no progress bar.
			SafeUpdateOnAggregationEvent(e, AggregationStatus.Pending, Resources.AggregationPending, false, SystemColors.ControlText); 
		}

		private void OnAggregationStarted(object sender, AggregationEventArgs e)
		{
			Log.LogMethodEntry(); 
			// Started: row turns red and the progress bar is shown after the busy check.
			SafeUpdateOnAggregationEvent(e, AggregationStatus.Started, Resources.AggregationWorking, true, Color.Red); 
		}

		private void OnAggregationCanceled(object sender, AggregationEventArgs e)
		{
			Log.LogMethodEntry();
			// Canceled uses its own path so a failure can be told apart from a user cancel.
			SafeUpdateOnAggregationCanceledEvent(e, AggregationStatus.Completed, Resources.AggregationCanceled, false, Color.Red); 
		}

		private void OnAggregationFinished(object sender, AggregationEventArgs e)
		{
			Log.LogMethodEntry(); 
			// Finished: row becomes Completed in blue, clearing its busy flag.
			SafeUpdateOnAggregationEvent(e, AggregationStatus.Completed, Resources.AggregationDone, false, Color.Blue);
		}

		private void OnMusicRepositoryChanged(object sender, EventArgs e) 
		{
			// Repository contents changed, so the totals are recounted on the UI thread.
			SafeUpdateRepositoryItemCount();
		}
		#endregion

		private void Initialize() 
		{
		}

		private void ShowMusicLibraries()
		{
			// Populate the ListView with our music library.
			m_musicLibraryListView.Items.Clear();

			// Rows follow SortedByLibraryAggregationOrder; unavailable applications and those with
			// a null Library are skipped, as every row handler dereferences Library.
			foreach(IMusicApplication app in m_musicComponent.Applications.SortedByLibraryAggregationOrder)
			{
				if ((app.Available) && (app.Library != null))
				{
					AddMusicLibrary(app);
				}
			}

            // Update All needs at least one row; ReflectAggregationStatus may then turn it off
            // again while a row is busy.
            m_updateAllButton.Enabled = m_musicLibraryListView.Items.Count > 0;
			if (m_musicLibraryListView.Items.Count > 0)
			{
				// Selecting the first row gives the buttons a row to reflect before the busy state
				// is recomputed.
				m_musicLibraryListView.Items[0].Selected = true;
				ReflectAggregationStatus();
			}

			// Copies button states to the menu items; this matters when the list is empty and
			// ReflectAggregationStatus does not run.
			SynchMenuItemsAndButtonStates();
		}

		private void AddMusicLibrary(IMusicApplication application)
		{
			// Sub-items: name, mode text, empty status text, busy flag "0".
			ListViewItem listViewItem = new System.Windows.Forms.ListViewItem(new string[]{application.Name, ModeToString(application.Library.AggregationMode), string.Empty, "0"});
			// Without this, the status sub-item's ForeColor set by UpdateStstusText would not
			// show.
			listViewItem.UseItemStyleForSubItems = false;

			ItemTag itemTag = new ItemTag();
			itemTag.MusicApp = application;
			
			// A library already aggregating when rows are built starts as Started with flag "1",
			// so the buttons and cancel state reflect it.
			if (application.Library.Aggregating)
			{
				listViewItem.SubItems[2].Text = Resources.AggregationWorking;
				listViewItem.SubItems[3].Text = "1";
				itemTag.status = AggregationStatus.Started;
			}
			else
			{
				itemTag.status = AggregationStatus.Completed;
				listViewItem.SubItems[3].Text = "0";
			}
			listViewItem.Tag = itemTag;

			m_musicLibraryListView.Items.Add(listViewItem);
		}


		/// <summary>
		/// Does nothing once disposed; Invoke blocks the raising caller until the UI thread has run
		/// the update.
		/// </summary>
		private void SafeUpdateOnAggregationEvent(AggregationEventArgs e, AggregationStatus aggregationStatus, string statusMsg, bool showProgressBar, Color statusColor)
		{
			if (!IsDisposed)
			{
				Invoke(new AggregationDelegate(UnsafeUpdateOnAggregationEvent), new object[]{e, aggregationStatus, statusMsg, showProgressBar, statusColor});
			}
		}

		private void SafeUpdateOnAggregationCanceledEvent(AggregationEventArgs e, AggregationStatus aggregationStatus, string statusMsg, bool showProgressBar, Color statusColor)
		{
			if (!IsDisposed)
			{
				Invoke(new AggregationDelegate(UnsafeUpdateOnAggregationCanceledEvent), new object[]{e, aggregationStatus, statusMsg, showProgressBar, statusColor});
			}
		}

		/// <summary>
		/// Sets the row status, recomputes the busy state, recounts totals and drops this library's
		/// old failure line. The progress bar is shown last because ReflectAggregationStatus hides
		/// it when no row is busy.
		/// </summary>
		private void UnsafeUpdateOnAggregationEvent(AggregationEventArgs e, AggregationStatus aggregationStatus, string statusMsg, bool showProgressBar, Color statusColor) 
		{
			lock (this)
			{
				UpdateAggregationStatus(e.Library, aggregationStatus, statusMsg, statusColor);
				ReflectAggregationStatus();
				ShowTotals();

				UpdateCanceledStatus(e);

				if (showProgressBar) 
				{
					ShowProgressBar();
				}
			}
		}

		/// <summary>
		/// Marks the row Completed with the canceled text. If the cancel did not come from the
		/// user, the text becomes the failed message and a failure line is added; the busy state is
		/// then recomputed again because the first pass ran before txtStatus had text, so the
		/// failure box would have stayed hidden.
		/// </summary>
		private void UnsafeUpdateOnAggregationCanceledEvent(AggregationEventArgs e, AggregationStatus aggregationStatus, string statusMsg, bool showProgressBar, Color statusColor) 
		{
			lock (this)
			{
				UpdateAggregationStatus(e.Library, aggregationStatus, statusMsg, statusColor);
				ReflectAggregationStatus();
				ShowTotals();

				if ((e.OperationCanceledEventArgs != null) && (e.OperationCanceledEventArgs.UserCanceled == false))
				{
					UpdateAggregationStatus(e.Library, aggregationStatus, Resources.AggregationFailed, statusColor);

					UpdateCanceledStatus(e);
					ReflectAggregationStatus();
				}
			}
		}

		private void SafeUpdateRepositoryItemCount()
		{
			// Runs ShowTotals through Invoke, as the aggregation events do.
			Invoke(new Delegates.Void(ShowTotals));
		}

		/// <summary>
		/// Reads six counts from the repository and formats each with Resources.NumberToString.
		/// </summary>
		private void ShowTotals()
		{
			Log.LogMethodEntry();
			lock (this)
			{
				int totalSongs = m_musicComponent.Repository.GetMusicTrackCount();
				m_totalSongsTextLabel.Text = Resources.NumberToString(totalSongs);

				int totalArtists = m_musicComponent.Repository.GetMusicArtistCount();
				m_artistsTextLabel.Text = Resources.NumberToString(totalArtists);

				int totalAlbums = m_musicComponent.Repository.GetMusicAlbumCount();
				m_albumsTextLabel.Text = Resources.NumberToString(totalAlbums);

				int totalGenres = m_musicComponent.Repository.GetMusicGenreCount();
				m_genresTextLabel.Text = Resources.NumberToString(totalGenres);

				// There is always a PLIST_0 that can't be used from our program.
				int totalPlaylists = Math.Max(0, m_musicComponent.Repository.GetMusicPlaylistCount() - 1);
				// A playlist count of 5 shows 4; a count of 0 gives -1, which Math.Max raises to
				// 0.
				m_playlistsTextLabel.Text = Resources.NumberToString(totalPlaylists);

				int totalRadio = m_musicComponent.Repository.GetRadioCount();
				m_radioTextLabel.Text = Resources.NumberToString(totalRadio);
			}
		}

		private void UpdateAggregationMode(ListViewItem lvi) 
		{
			Log.LogMethodEntry();
			ItemTag itemTag = (ItemTag)lvi.Tag;
			IMusicApplication app = itemTag.MusicApp;
			IMusicLibrary library = app.Library;

			// Reads the library's current mode, so it shows what the edit dialog saved.
			lvi.SubItems[1].Text = this.ModeToString(library.AggregationMode);
		}

		/// <summary>
		/// Matches rows by library Id and updates only the first match; if no row matches, nothing
		/// changes.
		/// </summary>
		private void UpdateAggregationStatus(IMusicLibrary library, AggregationStatus status, string statusMsg, Color statusColor) 
		{
			Log.LogMethodEntry();

			// Find the list item that shows the library.
			foreach(ListViewItem listViewItem in m_musicLibraryListView.Items)
			{
				IMusicLibrary itemLibrary = GetLibrary(listViewItem);

				if (itemLibrary.Id == library.Id)
				{
					UpdateAggregationStatus(listViewItem, status, statusMsg, statusColor);
					break;
				}
			}
		}

		/// <summary>
		/// Resets every row's text and color but leaves its tag status and busy flag as they are.
		/// </summary>
		private void ClearAggregationStatus()
		{
			Log.LogMethodEntry();
			foreach(ListViewItem listViewItem in m_musicLibraryListView.Items)
			{
				UpdateStstusText(listViewItem, string.Empty, SystemColors.ControlText);
			}
		}

		private void UpdateStstusText(ListViewItem listViewItem, string statusMsg, Color statusColor)
		{
			Log.LogMethodEntry();

			listViewItem.SubItems[2].Text = statusMsg;
			listViewItem.SubItems[2].ForeColor = statusColor;
		}

		private void UpdateAggregationStatus(ListViewItem listViewItem, AggregationStatus status, string statusMsg, Color statusColor) 
		{
			Log.LogMethodEntry();

			// Unbox, change and write back: without the reassignment the new status would be lost.
			ItemTag itemTag = (ItemTag)listViewItem.Tag;
			itemTag.status = status;
			listViewItem.Tag = itemTag;

			UpdateStstusText(listViewItem, statusMsg, statusColor);
			// Only Completed clears the busy flag.
			listViewItem.SubItems[3].Text = status == AggregationStatus.Completed ? "0" : "1";
		}

		private IMusicLibrary GetLibrary(ListViewItem item)
		{
			ItemTag itemTag = (ItemTag)item.Tag;
			IMusicApplication app = itemTag.MusicApp;
			IMusicLibrary library = app.Library;
			return library;
		}

		private void InitializaeMenuItemsAndButtons()
		{
			this.m_modifyButton.Text = Resources.LibraryModify;
			this.m_updateButton.Text = Resources.LibraryUpdateNow;

			this.m_modifyMenuItem.Text = Resources.LibraryModify;
			this.m_updateNowMenuItem.Text = Resources.LibraryUpdateNow;
		}

		private void SynchMenuItemsAndButtonStates()
		{
			this.m_modifyMenuItem.Enabled = this.m_modifyButton.Enabled;
			this.m_updateNowMenuItem.Enabled = this.m_updateButton.Enabled;
		}

		/// <summary>
		/// Any row flagged "1" counts as busy. When none is, the progress bar is hidden and the
		/// failure box is shown if it has text; Update All and Cancel are always set opposite to
		/// each other.
		/// </summary>
		private void ReflectAggregationStatus() 
		{
			Log.LogMethodEntry();
			bool anyAggregationInProgress = false;

			foreach(ListViewItem listViewItem in m_musicLibraryListView.Items)
			{
				if (listViewItem.SubItems[3].Text == "1")
				{
					anyAggregationInProgress = true;
					break;
				}
			}

			if (anyAggregationInProgress == false)
			{
				HideProgressBar();
				ShowCanceledStatus();
			}

			m_updateAllButton.Enabled = !anyAggregationInProgress;
			m_cancelUpdateButton.Enabled = anyAggregationInProgress;

			SetButtonsState();
		}

		private void SetButtonsState()
		{
			Log.LogMethodEntry();

			// Modify needs a selected row that is Completed; Update Now also needs a mode other
			// than None. With no selection both are disabled, and the menu items then copy the
			// buttons.
			if (m_musicLibraryListView.SelectedItems.Count > 0)
			{
				bool bInAggregationProgress = false;
				ItemTag itemTag = (ItemTag)m_musicLibraryListView.SelectedItems[0].Tag;

				if (itemTag.status != AggregationStatus.Completed)
				{
					bInAggregationProgress = true;
				}

				m_updateButton.Enabled = !bInAggregationProgress && itemTag.MusicApp.Library.AggregationMode != AggregationMode.None;
				m_modifyButton.Enabled = !bInAggregationProgress;
			}
			else
			{
				m_updateButton.Enabled = false;
				m_modifyButton.Enabled = false;
			}

			SynchMenuItemsAndButtonStates();
		}

		private void HookEvents()
		{
			Log.LogMethodEntry();

			if (m_musicComponent != null)
			{
				m_musicComponent.AggregationAdded += new AggregationEventHandler(OnAggregationAdded);
				m_musicComponent.AggregationStarted += new AggregationEventHandler(OnAggregationStarted);
				m_musicComponent.AggregationCanceled += new AggregationEventHandler(OnAggregationCanceled);
				m_musicComponent.AggregationFinished += new AggregationEventHandler(OnAggregationFinished);

				m_musicComponent.RepositoryChanged += new EventHandler(OnMusicRepositoryChanged);
			}
		}

		private void UnhookEvents()
		{
			Log.LogMethodEntry();

			// Removing a new delegate with the same target and method removes the one added by
			// HookEvents.
			m_musicComponent.AggregationAdded -= new AggregationEventHandler(OnAggregationAdded);
			m_musicComponent.AggregationStarted -= new AggregationEventHandler(OnAggregationStarted);
			m_musicComponent.AggregationCanceled -= new AggregationEventHandler(OnAggregationCanceled);
			m_musicComponent.AggregationFinished -= new AggregationEventHandler(OnAggregationFinished);

			m_musicComponent.RepositoryChanged -= new EventHandler(OnMusicRepositoryChanged);
		}

		private void ShowProgressBar()
		{
			Log.LogMethodEntry();

			// The failure box uses the same spot below the list, so it is hidden first.
			HideCanceledStatus();
			waitingBar.Enabled = true;

			// Places the progress box 4 px below the list.
			gbAggregationProgress.Top = m_musicLibraryListView.Top + m_musicLibraryListView.Height + 4;
		}

		private void HideProgressBar()
		{
			Log.LogMethodEntry();

			// Moves the box 4 px past the control's bottom edge, out of view.
			gbAggregationProgress.Top = this.Height + 4;
			waitingBar.Enabled = false;
		}
		
		
		private void ShowCanceledStatus()
		{
			Log.LogMethodEntry();

			// Shown only when there is failure text to read.
			if(txtStatus.Text.Length > 0)
			{
				gbStatus.Top = m_musicLibraryListView.Top + m_musicLibraryListView.Height + 4;
			}
		}

		private void UpdateCanceledStatus(AggregationEventArgs e)
		{
			Log.LogMethodEntry();

			string libraryName = string.Empty;
			foreach(ListViewItem listViewItem in m_musicLibraryListView.Items)
			{
				IMusicLibrary listItemLibrary = GetLibrary(listViewItem);

				if (listItemLibrary.Id == e.Library.Id)
				{
					ItemTag itemTag = (ItemTag)listViewItem.Tag;
					IMusicApplication app = itemTag.MusicApp;
					libraryName = app.Name;
					break;
				}
			}

			// A failure appends one formatted line with the library name and reason; any other
			// event removes the text from the first occurrence of the library name through its
			// following newline. With "Lib: timeout\r\n" and name "Lib", index is 0, end is 12,
			// and 12 + 2 - 0 = 14 characters are removed, leaving empty text.
			if ((e.OperationCanceledEventArgs != null) && (e.OperationCanceledEventArgs.UserCanceled == false))
			{
				string failureText = string.Format(Resources.FailureMessageFormat, libraryName, e.OperationCanceledEventArgs.Reason);
				this.txtStatus.Text += failureText + System.Environment.NewLine;
			}
			else
			{
				if ((this.txtStatus.Text != null) && (this.txtStatus.Text != string.Empty) && (this.txtStatus.Text.Length > 0))
				{
					int index = this.txtStatus.Text.IndexOf(libraryName);
					if (index >= 0)
					{
						int end = this.txtStatus.Text.IndexOf(System.Environment.NewLine, index);
						this.txtStatus.Text = this.txtStatus.Text.Remove(index, (end + System.Environment.NewLine.Length) - index);
					}
				}
			}
		}

		private void HideAndResetCanceledStatus()
		{
			Log.LogMethodEntry();

			// The text is cleared before hiding, so ShowCanceledStatus will not bring the box back
			// until a new failure is added.
			txtStatus.Text = string.Empty;
			HideCanceledStatus();
		}

		private void HideCanceledStatus()
		{
			Log.LogMethodEntry();
			// Parks the failure box 4 px past the control's bottom edge.
			gbStatus.Top = this.Height + 4;
		}

		private string ModeToString(AggregationMode mode)
		{
			switch(mode)
			{
				case AggregationMode.None:
					return Resources.AggregationModeNone;
				case AggregationMode.Manual:
					return Resources.AggregationModeManual;
				case AggregationMode.Automatic:
					return Resources.AggregationModeAutomatic;
				// Any mode other than None, Manual or Automatic shows as empty text.
				default:
					return string.Empty;
			}

		}
	}
}
