/*
 * Shows a wizard page that lists the libraries of available music applications, lets the user
 * aggregate all of them or cancel, and shows repository totals. OnEnter resets the page,
 * subscribes to the music component's aggregation and repository events, fills the list and shows
 * the totals; OnLeave and Dispose unsubscribe. Incoming events are marshalled onto the control's
 * thread with Invoke and applied to the matching list row, whose hidden third column holds "1"
 * while that library is pending or running and "0" otherwise. ReflectAggregationStatus scans that
 * column to switch the buttons, the progress bar, the failure text and the Next button. The
 * progress bar and failure group are hidden by moving them below the bottom edge of the view.
 */
using System;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Engine;
using Calbelia.StreamPoint.Core.UI;

namespace Calbelia.StreamPoint.Source.Music.UI
{
    /// <summary>
    /// Setup view used to update the music libraries and show the repository totals.
    /// </summary>
    internal class LibraryUpdateSetupView : SetupView
    {
        #region Fields

        /// <summary>
        /// Shared by all instances; the methods below use it to trace entry and exit.
        /// </summary>
        [NonSerialized]
        static private Calbelia.Diagnostics.Log.Log Log =
            new Calbelia.Diagnostics.Log.Log();

        /// <summary>
        /// Stored by the public constructor; not read anywhere in this class.
        /// </summary>
        private IStreamPointConfiguration m_streamPointConfiguration;
        /// <summary>
        /// Source of the application list, the aggregation commands, the events handled below and
        /// the repository counts.
        /// </summary>
        private IMusic m_musicComponent;

        /// <summary>
        /// Set by ShowTotals when the repository has at least one song or radio entry; it decides
        /// whether Next may be enabled.
        /// </summary>
        private bool hasSomethingToPlay;

        private System.Windows.Forms.Button m_updateButton;
        private Calbelia.StreamPoint.Core.UI.ListViewFixedHeader m_librariesListView;
        private System.Windows.Forms.ColumnHeader m_sourceColumnHeader;
        private System.Windows.Forms.ColumnHeader m_statusColumnHeader;
        private System.Windows.Forms.Label m_radioTextLabel;
        private System.Windows.Forms.Label m_playlistsTextLabel;
        private System.Windows.Forms.Label m_genresTextLabel;
        private System.Windows.Forms.Label m_albumsTextLabel;
        private System.Windows.Forms.Label m_artistsTextLabel;
        private System.Windows.Forms.Label m_totalSongsTextLabel;
        private System.Windows.Forms.Label m_radioLabel;
        private System.Windows.Forms.Label m_playlistsLabel;
        private System.Windows.Forms.Label m_genresLabel;
        private System.Windows.Forms.Label m_artistsLabel;
        private System.Windows.Forms.Label m_albumsLabel;
        private System.Windows.Forms.Label m_totalSongsLabel;
        private System.Windows.Forms.Button m_cancelUpdateButton;
        private System.Windows.Forms.Label m_message2Label;
        private System.Windows.Forms.Label m_summaryLabel;
        private System.Windows.Forms.GroupBox m_summaryGroupBox;
        /// <summary>
        /// Holds waitingBar and is moved on or off the visible area by ShowProgressBar and
        /// HideProgressBar.
        /// </summary>
        private System.Windows.Forms.GroupBox gbAggregationProgress;
        private Calbelia.StreamPoint.Core.UI.GradientWaitingBar waitingBar;
        /// <summary>
        /// Hidden column whose text is the "1"/"0" in-process flag written by UpdateStatusText.
        /// </summary>
        private System.Windows.Forms.ColumnHeader chHiddenStatus;
        /// <summary>
        /// Holds txtStatus, which collects failure messages; it takes the same spot below the list
        /// as the progress group.
        /// </summary>
        private System.Windows.Forms.GroupBox gbStatus;
        private System.Windows.Forms.TextBox txtStatus;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Row state. Pending and Started mark a row as in process, written as "1"; Completed
        /// clears it, written as "0".
        /// </summary>
        private enum AggregationStatus
        {
            Pending,
            Started,
            Completed
        }

        /// <summary>
        /// Matches the parameters of both Unsafe* update methods, so they can be passed to
        /// Control.Invoke with an object array.
        /// </summary>
        private delegate void AggregationDelegate(
            AggregationEventArgs e, AggregationStatus aggregationStatus, string statusMsg, 
            Color statusColor, bool showProgressBar);

        #endregion

        #region Constructor/Destructor

        /// <summary>
        /// Builds the controls. The public constructor chains here, so the controls exist before
        /// the fields are assigned.
        /// </summary>
        private LibraryUpdateSetupView()
        {
            InitializeComponent();

            // Do the initialization
            Initialize();
        }

        /// <summary>
        /// Both dependencies must be set before OnEnter runs, because every later step dereferences
        /// the music component.
        /// </summary>
        public LibraryUpdateSetupView(
            IStreamPointConfiguration streamPointConfiguration,
            IMusic musicComponent) : this()
        {
            m_streamPointConfiguration = streamPointConfiguration;
            m_musicComponent = musicComponent;

            // Stays false until ShowTotals finds something playable.
            hasSomethingToPlay = false;

            // This view requires that the wizard display its command buttons
            m_setupRequired = true;
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed cleanup only runs on an explicit Dispose, not from a finalizer.
            if (disposing)
            {
                //
                // Cleanup the owned components
                //
                if (components != null)
                {
                    components.Dispose();
                }

                //
                // Make sure to unhook from events
                //
                UnhookEvents();

                //
                // Destroy possible components we created that we own.
                //
                waitingBar.Dispose();

                //
                // Make sure the interface is back to its normal
                //
                HideProgressBar();
            }
            // The base view releases its own controls after this view has detached from the music
            // component.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Applies the localized layout and help settings from resources, wires the update and
        /// cancel buttons and the list resize handler, and orders the children. Each
        /// SetChildIndex(..., 0) brings a control to the front, so the last one set, gbStatus, ends
        /// on top and gbAggregationProgress just below it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(LibraryUpdateSetupView));

            this.m_updateButton = new System.Windows.Forms.Button();
            this.m_librariesListView = new Calbelia.StreamPoint.Core.UI.ListViewFixedHeader();
            this.m_sourceColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.m_statusColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.chHiddenStatus = new System.Windows.Forms.ColumnHeader();
            this.m_summaryGroupBox = new System.Windows.Forms.GroupBox();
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
            this.m_message2Label = new System.Windows.Forms.Label();
            this.m_cancelUpdateButton = new System.Windows.Forms.Button();
            this.m_summaryLabel = new System.Windows.Forms.Label();
            this.gbAggregationProgress = new System.Windows.Forms.GroupBox();
            this.waitingBar = new Calbelia.StreamPoint.Core.UI.GradientWaitingBar();
            this.gbStatus = new System.Windows.Forms.GroupBox();
            this.txtStatus = new System.Windows.Forms.TextBox();
            this.m_commandPanelGroupBox.SuspendLayout();
            this.m_summaryGroupBox.SuspendLayout();
            this.gbAggregationProgress.SuspendLayout();
            this.gbStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_commandPanelGroupBox
            // 
            resources.ApplyResources(this.m_messageLabel, "m_messageLabel");
            this.m_messageLabel.Name = "m_messageLabel";
            this.helpProvider.SetShowHelp(this.m_messageLabel, ((bool)(resources.GetObject("m_messageLabel.ShowHelp"))));
            resources.ApplyResources(this.m_wizardPictureBox, "m_wizardPictureBox");
            this.m_wizardPictureBox.Name = "m_wizardPictureBox";
            this.helpProvider.SetShowHelp(this.m_wizardPictureBox, ((bool)(resources.GetObject("m_wizardPictureBox.ShowHelp"))));
            resources.ApplyResources(this.m_titleLabel, "m_titleLabel");
            this.m_titleLabel.Name = "m_titleLabel";
            this.helpProvider.SetShowHelp(this.m_titleLabel, ((bool)(resources.GetObject("m_titleLabel.ShowHelp"))));
            resources.ApplyResources(this.m_commandPanelGroupBox, "m_commandPanelGroupBox");
            this.m_commandPanelGroupBox.Name = "m_commandPanelGroupBox";
            this.helpProvider.SetShowHelp(this.m_commandPanelGroupBox, ((bool)(resources.GetObject("m_commandPanelGroupBox.ShowHelp"))));
            resources.ApplyResources(this.m_commandPanel, "m_commandPanel");
            this.m_commandPanel.Name = "m_commandPanel";
            this.helpProvider.SetShowHelp(this.m_commandPanel, ((bool)(resources.GetObject("m_commandPanel.ShowHelp"))));
            // 
            // m_updateButton
            // 
            resources.ApplyResources(this.m_updateButton, "m_updateButton");
            this.m_updateButton.BackColor = System.Drawing.SystemColors.Control;
            this.helpProvider.SetHelpKeyword(this.m_updateButton, resources.GetString("m_updateButton.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.m_updateButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_updateButton.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.m_updateButton, resources.GetString("m_updateButton.HelpString"));
            this.m_updateButton.Name = "m_updateButton";
            this.helpProvider.SetShowHelp(this.m_updateButton, ((bool)(resources.GetObject("m_updateButton.ShowHelp"))));
            this.m_updateButton.Click += new System.EventHandler(this.OnUpdateLibraries);
            // 
            // m_librariesListView
            // 
            resources.ApplyResources(this.m_librariesListView, "m_librariesListView");
            this.m_librariesListView.AutoArrange = false;
            this.m_librariesListView.Columns.AddRange(
                new System.Windows.Forms.ColumnHeader[] {
                this.m_sourceColumnHeader,
                this.m_statusColumnHeader,
                this.chHiddenStatus});
            this.m_librariesListView.GridLines = true;
            this.m_librariesListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.helpProvider.SetHelpKeyword(this.m_librariesListView, resources.GetString("m_librariesListView.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.m_librariesListView, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_librariesListView.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.m_librariesListView, resources.GetString("m_librariesListView.HelpString"));
            this.m_librariesListView.MultiSelect = false;
            this.m_librariesListView.Name = "m_librariesListView";
            this.helpProvider.SetShowHelp(this.m_librariesListView, ((bool)(resources.GetObject("m_librariesListView.ShowHelp"))));
            this.m_librariesListView.View = System.Windows.Forms.View.Details;
            this.m_librariesListView.Resize += new System.EventHandler(this.OnListBoxResize);
            // 
            // m_sourceColumnHeader
            // 
            resources.ApplyResources(this.m_sourceColumnHeader, "m_sourceColumnHeader");
            // 
            // m_statusColumnHeader
            // 
            resources.ApplyResources(this.m_statusColumnHeader, "m_statusColumnHeader");
            // 
            // chHiddenStatus
            // 
            resources.ApplyResources(this.chHiddenStatus, "chHiddenStatus");
            // 
            // m_summaryGroupBox
            // 
            this.m_summaryGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_summaryGroupBox.BackgroundImage")));
            this.m_summaryGroupBox.Controls.Add(this.m_radioTextLabel);
            this.m_summaryGroupBox.Controls.Add(this.m_playlistsTextLabel);
            this.m_summaryGroupBox.Controls.Add(this.m_genresTextLabel);
            this.m_summaryGroupBox.Controls.Add(this.m_albumsTextLabel);
            this.m_summaryGroupBox.Controls.Add(this.m_artistsTextLabel);
            this.m_summaryGroupBox.Controls.Add(this.m_totalSongsTextLabel);
            this.m_summaryGroupBox.Controls.Add(this.m_radioLabel);
            this.m_summaryGroupBox.Controls.Add(this.m_playlistsLabel);
            this.m_summaryGroupBox.Controls.Add(this.m_genresLabel);
            this.m_summaryGroupBox.Controls.Add(this.m_artistsLabel);
            this.m_summaryGroupBox.Controls.Add(this.m_albumsLabel);
            this.m_summaryGroupBox.Controls.Add(this.m_totalSongsLabel);
            resources.ApplyResources(this.m_summaryGroupBox, "m_summaryGroupBox");
            this.m_summaryGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.helpProvider.SetHelpKeyword(this.m_summaryGroupBox, resources.GetString("m_summaryGroupBox.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.m_summaryGroupBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_summaryGroupBox.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.m_summaryGroupBox, resources.GetString("m_summaryGroupBox.HelpString"));
            this.m_summaryGroupBox.Name = "m_summaryGroupBox";
            this.helpProvider.SetShowHelp(this.m_summaryGroupBox, ((bool)(resources.GetObject("m_summaryGroupBox.ShowHelp"))));
            this.m_summaryGroupBox.TabStop = false;
            // 
            // m_radioTextLabel
            // 
            resources.ApplyResources(this.m_radioTextLabel, "m_radioTextLabel");
            this.m_radioTextLabel.BackColor = System.Drawing.SystemColors.Window;
            this.helpProvider.SetHelpKeyword(this.m_radioTextLabel, resources.GetString("m_radioTextLabel.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.m_radioTextLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_radioTextLabel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.m_radioTextLabel, resources.GetString("m_radioTextLabel.HelpString"));
            this.m_radioTextLabel.Name = "m_radioTextLabel";
            this.helpProvider.SetShowHelp(this.m_radioTextLabel, ((bool)(resources.GetObject("m_radioTextLabel.ShowHelp"))));
            // 
            // m_playlistsTextLabel
            // 
            resources.ApplyResources(this.m_playlistsTextLabel, "m_playlistsTextLabel");
            this.m_playlistsTextLabel.BackColor = System.Drawing.SystemColors.Window;
            this.helpProvider.SetHelpKeyword(this.m_playlistsTextLabel, resources.GetString("m_playlistsTextLabel.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.m_playlistsTextLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_playlistsTextLabel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.m_playlistsTextLabel, resources.GetString("m_playlistsTextLabel.HelpString"));
            this.m_playlistsTextLabel.Name = "m_playlistsTextLabel";
            this.helpProvider.SetShowHelp(this.m_playlistsTextLabel, ((bool)(resources.GetObject("m_playlistsTextLabel.ShowHelp"))));
            // 
            // m_genresTextLabel
            // 
            resources.ApplyResources(this.m_genresTextLabel, "m_genresTextLabel");
            this.m_genresTextLabel.BackColor = System.Drawing.SystemColors.Window;
            this.helpProvider.SetHelpKeyword(this.m_genresTextLabel, resources.GetString("m_genresTextLabel.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.m_genresTextLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_genresTextLabel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.m_genresTextLabel, resources.GetString("m_genresTextLabel.HelpString"));
            this.m_genresTextLabel.Name = "m_genresTextLabel";
            this.helpProvider.SetShowHelp(this.m_genresTextLabel, ((bool)(resources.GetObject("m_genresTextLabel.ShowHelp"))));
            // 
            // m_albumsTextLabel
            // 
            resources.ApplyResources(this.m_albumsTextLabel, "m_albumsTextLabel");
            this.m_albumsTextLabel.BackColor = System.Drawing.SystemColors.Window;
            this.helpProvider.SetHelpKeyword(this.m_albumsTextLabel, resources.GetString("m_albumsTextLabel.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.m_albumsTextLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_albumsTextLabel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.m_albumsTextLabel, resources.GetString("m_albumsTextLabel.HelpString"));
            this.m_albumsTextLabel.Name = "m_albumsTextLabel";
            this.helpProvider.SetShowHelp(this.m_albumsTextLabel, ((bool)(resources.GetObject("m_albumsTextLabel.ShowHelp"))));
            // 
            // m_artistsTextLabel
            // 
            resources.ApplyResources(this.m_artistsTextLabel, "m_artistsTextLabel");
            this.m_artistsTextLabel.BackColor = System.Drawing.SystemColors.Window;
            this.helpProvider.SetHelpKeyword(this.m_artistsTextLabel, resources.GetString("m_artistsTextLabel.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.m_artistsTextLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_artistsTextLabel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.m_artistsTextLabel, resources.GetString("m_artistsTextLabel.HelpString"));
            this.m_artistsTextLabel.Name = "m_artistsTextLabel";
            this.helpProvider.SetShowHelp(this.m_artistsTextLabel, ((bool)(resources.GetObject("m_artistsTextLabel.ShowHelp"))));
            // 
            // m_totalSongsTextLabel
            // 
            resources.ApplyResources(this.m_totalSongsTextLabel, "m_totalSongsTextLabel");
            this.m_totalSongsTextLabel.BackColor = System.Drawing.SystemColors.Window;
            this.helpProvider.SetHelpKeyword(this.m_totalSongsTextLabel, resources.GetString("m_totalSongsTextLabel.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.m_totalSongsTextLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_totalSongsTextLabel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.m_totalSongsTextLabel, resources.GetString("m_totalSongsTextLabel.HelpString"));
            this.m_totalSongsTextLabel.Name = "m_totalSongsTextLabel";
            this.helpProvider.SetShowHelp(this.m_totalSongsTextLabel, ((bool)(resources.GetObject("m_totalSongsTextLabel.ShowHelp"))));
            // 
            // m_radioLabel
            // 
            resources.ApplyResources(this.m_radioLabel, "m_radioLabel");
            this.m_radioLabel.BackColor = System.Drawing.SystemColors.Window;
            this.helpProvider.SetHelpKeyword(this.m_radioLabel, resources.GetString("m_radioLabel.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.m_radioLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_radioLabel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.m_radioLabel, resources.GetString("m_radioLabel.HelpString"));
            this.m_radioLabel.Name = "m_radioLabel";
            this.helpProvider.SetShowHelp(this.m_radioLabel, ((bool)(resources.GetObject("m_radioLabel.ShowHelp"))));
            // 
            // m_playlistsLabel
            // 
            resources.ApplyResources(this.m_playlistsLabel, "m_playlistsLabel");
            this.m_playlistsLabel.BackColor = System.Drawing.SystemColors.Window;
            this.helpProvider.SetHelpKeyword(this.m_playlistsLabel, resources.GetString("m_playlistsLabel.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.m_playlistsLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_playlistsLabel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.m_playlistsLabel, resources.GetString("m_playlistsLabel.HelpString"));
            this.m_playlistsLabel.Name = "m_playlistsLabel";
            this.helpProvider.SetShowHelp(this.m_playlistsLabel, ((bool)(resources.GetObject("m_playlistsLabel.ShowHelp"))));
            // 
            // m_genresLabel
            // 
            resources.ApplyResources(this.m_genresLabel, "m_genresLabel");
            this.m_genresLabel.BackColor = System.Drawing.SystemColors.Window;
            this.helpProvider.SetHelpKeyword(this.m_genresLabel, resources.GetString("m_genresLabel.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.m_genresLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_genresLabel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.m_genresLabel, resources.GetString("m_genresLabel.HelpString"));
            this.m_genresLabel.Name = "m_genresLabel";
            this.helpProvider.SetShowHelp(this.m_genresLabel, ((bool)(resources.GetObject("m_genresLabel.ShowHelp"))));
            // 
            // m_artistsLabel
            // 
            resources.ApplyResources(this.m_artistsLabel, "m_artistsLabel");
            this.m_artistsLabel.BackColor = System.Drawing.SystemColors.Window;
            this.helpProvider.SetHelpKeyword(this.m_artistsLabel, resources.GetString("m_artistsLabel.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.m_artistsLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_artistsLabel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.m_artistsLabel, resources.GetString("m_artistsLabel.HelpString"));
            this.m_artistsLabel.Name = "m_artistsLabel";
            this.helpProvider.SetShowHelp(this.m_artistsLabel, ((bool)(resources.GetObject("m_artistsLabel.ShowHelp"))));
            // 
            // m_albumsLabel
            // 
            resources.ApplyResources(this.m_albumsLabel, "m_albumsLabel");
            this.m_albumsLabel.BackColor = System.Drawing.SystemColors.Window;
            this.helpProvider.SetHelpKeyword(this.m_albumsLabel, resources.GetString("m_albumsLabel.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.m_albumsLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_albumsLabel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.m_albumsLabel, resources.GetString("m_albumsLabel.HelpString"));
            this.m_albumsLabel.Name = "m_albumsLabel";
            this.helpProvider.SetShowHelp(this.m_albumsLabel, ((bool)(resources.GetObject("m_albumsLabel.ShowHelp"))));
            // 
            // m_totalSongsLabel
            // 
            resources.ApplyResources(this.m_totalSongsLabel, "m_totalSongsLabel");
            this.m_totalSongsLabel.BackColor = System.Drawing.SystemColors.Window;
            this.helpProvider.SetHelpKeyword(this.m_totalSongsLabel, resources.GetString("m_totalSongsLabel.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.m_totalSongsLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_totalSongsLabel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.m_totalSongsLabel, resources.GetString("m_totalSongsLabel.HelpString"));
            this.m_totalSongsLabel.Name = "m_totalSongsLabel";
            this.helpProvider.SetShowHelp(this.m_totalSongsLabel, ((bool)(resources.GetObject("m_totalSongsLabel.ShowHelp"))));
            // 
            // m_message2Label
            // 
            resources.ApplyResources(this.m_message2Label, "m_message2Label");
            this.helpProvider.SetHelpKeyword(this.m_message2Label, resources.GetString("m_message2Label.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.m_message2Label, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_message2Label.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.m_message2Label, resources.GetString("m_message2Label.HelpString"));
            this.m_message2Label.Name = "m_message2Label";
            this.helpProvider.SetShowHelp(this.m_message2Label, ((bool)(resources.GetObject("m_message2Label.ShowHelp"))));
            // 
            // m_cancelUpdateButton
            // 
            resources.ApplyResources(this.m_cancelUpdateButton, "m_cancelUpdateButton");
            this.m_cancelUpdateButton.BackColor = System.Drawing.SystemColors.Control;
            this.helpProvider.SetHelpKeyword(this.m_cancelUpdateButton, resources.GetString("m_cancelUpdateButton.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.m_cancelUpdateButton, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_cancelUpdateButton.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.m_cancelUpdateButton, resources.GetString("m_cancelUpdateButton.HelpString"));
            this.m_cancelUpdateButton.Name = "m_cancelUpdateButton";
            this.helpProvider.SetShowHelp(this.m_cancelUpdateButton, ((bool)(resources.GetObject("m_cancelUpdateButton.ShowHelp"))));
            this.m_cancelUpdateButton.Click += new System.EventHandler(this.OnCancelUpdate);
            // 
            // m_summaryLabel
            // 
            resources.ApplyResources(this.m_summaryLabel, "m_summaryLabel");
            this.helpProvider.SetHelpKeyword(this.m_summaryLabel, resources.GetString("m_summaryLabel.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.m_summaryLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("m_summaryLabel.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.m_summaryLabel, resources.GetString("m_summaryLabel.HelpString"));
            this.m_summaryLabel.Name = "m_summaryLabel";
            this.helpProvider.SetShowHelp(this.m_summaryLabel, ((bool)(resources.GetObject("m_summaryLabel.ShowHelp"))));
            // 
            // gbAggregationProgress
            // 
            this.gbAggregationProgress.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gbAggregationProgress.BackgroundImage")));
            this.gbAggregationProgress.Controls.Add(this.waitingBar);
            resources.ApplyResources(this.gbAggregationProgress, "gbAggregationProgress");
            this.gbAggregationProgress.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.helpProvider.SetHelpKeyword(this.gbAggregationProgress, resources.GetString("gbAggregationProgress.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.gbAggregationProgress, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("gbAggregationProgress.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.gbAggregationProgress, resources.GetString("gbAggregationProgress.HelpString"));
            this.gbAggregationProgress.Name = "gbAggregationProgress";
            this.helpProvider.SetShowHelp(this.gbAggregationProgress, ((bool)(resources.GetObject("gbAggregationProgress.ShowHelp"))));
            this.gbAggregationProgress.TabStop = false;
            // 
            // waitingBar
            // 
            resources.ApplyResources(this.waitingBar, "waitingBar");
            this.waitingBar.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(5)), ((System.Byte)(102)), ((System.Byte)(93)));
            this.waitingBar.GradientColor1 = System.Drawing.Color.Crimson;
            this.waitingBar.GradientColor2 = System.Drawing.Color.Yellow;
            this.helpProvider.SetHelpKeyword(this.waitingBar, resources.GetString("waitingBar.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.waitingBar, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("waitingBar.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.waitingBar, resources.GetString("waitingBar.HelpString"));
            this.waitingBar.Interval = 40;
            this.waitingBar.Name = "waitingBar";
            this.helpProvider.SetShowHelp(this.waitingBar, ((bool)(resources.GetObject("waitingBar.ShowHelp"))));
            this.waitingBar.Speed = 2;
            this.waitingBar.TabStop = false;
            // 
            // gbStatus
            // 
            this.gbStatus.BackColor = System.Drawing.SystemColors.Control;
            this.gbStatus.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gbStatus.BackgroundImage")));
            this.gbStatus.Controls.Add(this.txtStatus);
            resources.ApplyResources(this.gbStatus, "gbStatus");
            this.gbStatus.ForeColor = System.Drawing.Color.Red;
            this.helpProvider.SetHelpKeyword(this.gbStatus, resources.GetString("gbStatus.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.gbStatus, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("gbStatus.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.gbStatus, resources.GetString("gbStatus.HelpString"));
            this.gbStatus.Name = "gbStatus";
            this.helpProvider.SetShowHelp(this.gbStatus, ((bool)(resources.GetObject("gbStatus.ShowHelp"))));
            this.gbStatus.TabStop = false;
            // 
            // txtStatus
            // 
            resources.ApplyResources(this.txtStatus, "txtStatus");
            this.txtStatus.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtStatus.ForeColor = System.Drawing.Color.Red;
            this.helpProvider.SetHelpKeyword(this.txtStatus, resources.GetString("txtStatus.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this.txtStatus, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("txtStatus.HelpNavigator"))));
            this.helpProvider.SetHelpString(this.txtStatus, resources.GetString("txtStatus.HelpString"));
            this.txtStatus.Name = "txtStatus";
            this.txtStatus.ReadOnly = true;
            this.helpProvider.SetShowHelp(this.txtStatus, ((bool)(resources.GetObject("txtStatus.ShowHelp"))));
            this.txtStatus.Tag = "";
            // 
            // LibraryUpdateSetupView
            // 
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.gbStatus);
            this.Controls.Add(this.gbAggregationProgress);
            this.Controls.Add(this.m_summaryLabel);
            this.Controls.Add(this.m_summaryGroupBox);
            this.Controls.Add(this.m_cancelUpdateButton);
            this.Controls.Add(this.m_message2Label);
            this.Controls.Add(this.m_librariesListView);
            this.Controls.Add(this.m_updateButton);
            this.DockPadding.All = 4;
            this.helpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.helpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
            this.Name = "LibraryUpdateSetupView";
            this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Controls.SetChildIndex(this.m_commandPanelGroupBox, 0);
            this.Controls.SetChildIndex(this.m_messageLabel, 0);
            this.Controls.SetChildIndex(this.m_wizardPictureBox, 0);
            this.Controls.SetChildIndex(this.m_titleLabel, 0);
            this.Controls.SetChildIndex(this.m_updateButton, 0);
            this.Controls.SetChildIndex(this.m_librariesListView, 0);
            this.Controls.SetChildIndex(this.m_message2Label, 0);
            this.Controls.SetChildIndex(this.m_cancelUpdateButton, 0);
            this.Controls.SetChildIndex(this.m_summaryGroupBox, 0);
            this.Controls.SetChildIndex(this.m_summaryLabel, 0);
            this.Controls.SetChildIndex(this.gbAggregationProgress, 0);
            this.Controls.SetChildIndex(this.gbStatus, 0);
            this.m_commandPanelGroupBox.ResumeLayout(false);
            this.m_summaryGroupBox.ResumeLayout(false);
            this.gbAggregationProgress.ResumeLayout(false);
            this.gbStatus.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region SetupView members

        /// <summary>
        /// Method conditionally called to update the view before it is displayed
        /// </summary>
        /// <remarks>
        /// The method allows certain views presented from custom setup wizards to
        /// update their controls to reflect the configuration before being displayed
        /// </remarks>
        public override void OnEnter()
        {
            // The base runs first; the steps below then put this page back into its idle state.
            base.OnEnter();

            //
            //  Make sure the UI is up to date
            //
            HideProgressBar();

            // Clears failure messages left from an earlier visit so they don't reappear when
            // ReflectAggregationStatus next shows the status box.
            HideAndResetCanceledStatus();

            // Subscribing on every entry relies on OnLeave unsubscribing; otherwise each event
            // would be handled once per visit.
            HookEvents();

            ShowMusicLibraries();

            // Must run before the Next check below, because it refreshes hasSomethingToPlay.
            ShowTotals();

            // With libraries listed, Next needs an earlier completed aggregation (Configured) and
            // playable content. With none listed there is nothing to update, so Update is disabled
            // and the user may move on.
            if (m_librariesListView.Items.Count > 0)
            {
                m_updateButton.Enabled = true;
                m_commandPanel.CanGoNext = m_dialogInfo.Configured && hasSomethingToPlay;
            }
            else
            {
                m_updateButton.Enabled = false;
                m_commandPanel.CanGoNext = true;
            }
        }
        /// <summary>
        /// Method conditionally called to update the page after it is no longer shown
        /// </summary>
        /// <remarks>
        /// The method allows certain views presented from custom setup wizards to
        /// update their controls to ensure the configuration is represented properly
        /// </remarks>
        public override void OnLeave()
        {
            base.OnLeave();

            // Once the page is gone, aggregation events no longer reach these controls.
            UnhookEvents();
        }

        #endregion

        #region Dialog events

        /// <summary>
        /// Called when the user wants to update all libraries
        /// </summary>
        /// <param name="sender">Button's reference</param>
        /// <param name="e">Event arguments</param>
        private void OnUpdateLibraries(Object sender, System.EventArgs e)
        {
            Log.LogMethodEntry();

            //
            // Make sure nothing is selected
            //
            m_librariesListView.SelectedItems.Clear();

            // Resets every row to Completed first, so hidden flags left by an earlier run can't
            // keep the page looking busy.
            for(int i = 0; i < m_librariesListView.Items.Count; i++)
            {
                UpdateStatusText(m_librariesListView.Items[i], AggregationStatus.Completed,
                    string.Empty, SystemColors.ControlText);
            }

            // Requests aggregation for each row in list order, which follows
            // SortedByLibraryAggregationOrder; the events that follow drive each row's status.
            for(int i = 0; i < m_librariesListView.Items.Count; i++)
            {
                IMusicLibrary library = GetLibrary(m_librariesListView.Items[i]);

                //
                // Ask to update the library
                //
                m_musicComponent.Aggregate(library.Id);
            }
        }
        /// <summary>
        /// Called when the user wants to cancel the library updates
        /// </summary>
        /// <param name="sender">Button's reference</param>
        /// <param name="e">Event arguments</param>
        private void OnCancelUpdate(object sender, EventArgs e)
        {
            // The resulting AggregationCanceled events update the rows; nothing is changed here
            // directly.
            m_musicComponent.CancelAggregation();
        }

        /// <summary>
        /// Handles resize of library list view. Resizes column widths appropriately.
        /// </summary>
        /// <param name="sender">List view reference</param>
        /// <param name="e">Event arguments</param>
        void OnListBoxResize(object sender, EventArgs e)
        {
            // ClientSize leaves out borders and scroll bars. For example, 400 pixels gives 280 to
            // the source column and 120 to the status column; the hidden third column's width is
            // not set here.
            int totalWidth = m_librariesListView.ClientSize.Width;

            m_librariesListView.Columns[0].Width = (int)(totalWidth * 0.7); // 70% of total width
            m_librariesListView.Columns[1].Width = (int)(totalWidth * 0.3); // 30% of total width
        }
        #endregion

        #region Music Events

        /// <summary>
        /// Called when an aggregation is added to the aggregation queue
        /// </summary>
        /// <param name="sender">Object raising the event</param>
        /// <param name="e">Event arguments</param>
        private void OnAggregationAdded(
            Object sender, AggregationEventArgs e)
        {
            // Pending sets the row flag to "1" without showing the progress bar.
            Log.MethodEntry();

            //
            // Update UI to show the current library is pending aggregation
            //
            SafeUpdateOnAggregationEvent(
                e, AggregationStatus.Pending, Resources.AggregationPending, SystemColors.ControlText, false);
        }
        /// <summary>
        /// Called when an aggregation is started
        /// </summary>
        /// <param name="sender">Object raising the event</param>
        /// <param name="e">Event arguments</param>
        private void OnAggregationStarted(
            Object sender, AggregationEventArgs e)
        {
            // The only event that passes true for the progress bar; the red status text marks the
            // row that is running.
            Log.MethodEntry();

            //
            // Update UI to show the current library is being aggregated
            //
            SafeUpdateOnAggregationEvent(
                e, AggregationStatus.Started, Resources.AggregationWorking, Color.Red, true);
        }
        /// <summary>
        /// Called when an aggregation is canceled
        /// </summary>
        /// <param name="sender">Object raising the event</param>
        /// <param name="e">Event arguments</param>
        private void OnAggregationCanceled(
            Object sender, AggregationEventArgs e)
        {
            // The canceled event has its own handler, because it must tell a user cancel from a
            // failure.
            Log.MethodEntry();

            //
            // Update UI to show that the library's aggregation was canceled
            //
            SafeUpdateOnAggregationCanceledEvent(
                e, AggregationStatus.Completed, Resources.AggregationCanceled, Color.Red, false);
        }
        /// <summary>
        /// Called when an aggregation is completed
        /// </summary>
        /// <param name="sender">Object raising the event</param>
        /// <param name="e">Event arguments</param>
        private void OnAggregationFinished(
            Object sender, AggregationEventArgs e)
        {
            // Completed clears the row flag, so the final Finished event lets
            // ReflectAggregationStatus restore the idle buttons.
            Log.MethodEntry();

            //
            // Update UI to show that the library is done
            //
            SafeUpdateOnAggregationEvent(
                e, AggregationStatus.Completed, Resources.AggregationDone, Color.Blue, false);
        }
        /// <summary>
        /// Called when the repository has changed
        /// </summary>
        /// <param name="sender">Object raising the event</param>
        /// <param name="e">Event arguments</param>
        private void OnMusicRepositoryChanged(
           Object sender, EventArgs e)
        {
            // Only the totals are refreshed; row states are left unchanged.
            Log.MethodEntry();

            //
            // Update UI to show the current # of items in the repository
            //
            SafeUpdateRepositoryItemCount();
        }

        #endregion

        private void Initialize()
        {
            // The page always allows going back, even during an aggregation.
            this.m_commandPanel.CanGoPrevious = true;
        }
        /// <summary>
        /// Update the library's aggregation status
        /// </summary>
        /// <param name="item">Item where the status will be recorded</param>
        /// <param name="status">Status of the update for the library</param>
        /// <param name="statusText">Text to be attached to the item</param>
        /// <param name="statusTextColor">Color used to highlight the item</param>
        private void UpdateStatusText(
            ListViewItem item, AggregationStatus status, string statusText, Color statusTextColor)
        {
            // Sub-item 1 is the visible status column. Its colour only applies because
            // AddLibraryItemToList turns off UseItemStyleForSubItems.
            item.SubItems[1].ForeColor = statusTextColor;
            item.SubItems[1].Text = statusText;

            // For example, Started writes "1" and Completed writes "0"; ReflectAggregationStatus
            // treats any "1" as work still in progress.
            item.SubItems[2].Text = (status == AggregationStatus.Completed) ? "0" : "1";
        }
        /// <summary>
        /// Add item to the list of libraries 
        /// </summary>
        /// <param name="musicApplication">Application whose library is added</param>
        private void AddLibraryItemToList(IMusicApplication musicApplication)
        {
            // The three cells are source name, status text and the hidden in-process flag,
            // matching the three columns.
            ListViewItem item = new ListViewItem(new string[3] { musicApplication.Name, "", "0" });
            item.UseItemStyleForSubItems = false;
            // The application is kept in Tag; GetLibrary and UpdateCanceledStatus cast it back to
            // reach the library and the display name.
            item.Tag = musicApplication;

            UpdateStatusText(item, AggregationStatus.Completed, string.Empty, SystemColors.ControlText);

            m_librariesListView.Items.Add(item);
        }
        /// <summary>
        /// Safely call the unsafe method to update the UI's status regrading library updates
        /// </summary>
        /// <param name="e">Event data reference</param>
        /// <param name="aggregationStatus">Status to display</param>
        /// <param name="statusMsg">Message associated with the status</param>
        /// <param name="statusColor">Color to use to highlight the status</param>
        /// <param name="showProgressBar">Whether the progress should be shown or not</param>
        private void SafeUpdateOnAggregationEvent(
            AggregationEventArgs e, AggregationStatus aggregationStatus, string statusMsg, Color statusColor, bool showProgressBar)
        {
            AggregationDelegate d = new AggregationDelegate(UnsafeUpdateOnAggregationEvent);
            // Control.Invoke runs the update on the thread that owns this control and blocks the
            // raising thread until it finishes, so event order is kept.
            Invoke(d, new object[] { e, aggregationStatus, statusMsg, statusColor, showProgressBar });
        }
        /// <summary>
        /// Safely call the unsafe method to update the UI's status regrading library updates
        /// </summary>
        /// <param name="e">Event data reference</param>
        /// <param name="aggregationStatus">Status to display</param>
        /// <param name="statusMsg">Message associated with the status</param>
        /// <param name="statusColor">Color to use to highlight the status</param>
        /// <param name="showProgressBar">Whether the progress should be shown or not</param>
        private void SafeUpdateOnAggregationCanceledEvent(
            AggregationEventArgs e, AggregationStatus aggregationStatus, string statusMsg, Color statusColor, bool showProgressBar)
        {
            AggregationDelegate d = new AggregationDelegate(UnsafeUpdateOnAggregationCanceledEvent);
            // Same marshalling as SafeUpdateOnAggregationEvent, but targets the cancel-specific
            // update.
            Invoke(d, new object[] { e, aggregationStatus, statusMsg, statusColor, showProgressBar });
        }
        /// <summary>
        /// Update the UI's status regrading library updates
        /// </summary>
        /// <param name="e">Event data reference</param>
        /// <param name="aggregationStatus">Status to display</param>
        /// <param name="statusMsg">Message associated with the status</param>
        /// <param name="statusColor">Color to use to highlight the status</param>
        /// <param name="showProgressBar">Whether the progress should be shown or not</param>
        private void UnsafeUpdateOnAggregationEvent(
           AggregationEventArgs e, AggregationStatus aggregationStatus, string statusMsg, Color statusColor, bool showProgressBar)
        {
            // The row is updated before ReflectAggregationStatus scans the flags, so a Completed
            // event can end the in-process state.
            lock (this)
            {
                UpdateAggregationStatus(e.Library, aggregationStatus, statusMsg, statusColor);

                //
                // Update the Music repository count #s
                //
                ShowTotals();

                //
                // Reflect the aggregation status to the user
                //
                ReflectAggregationStatus();

                //
                // Update the Canceled... status, if necessary
                //
                UpdateCanceledStatus(e);

                //
                // Update the progress bar if need be
                //
                if (showProgressBar == true)
                {
                    // ShowProgressBar is only called for Started; other events hide the bar
                    // through ReflectAggregationStatus once no row is in process.
                    ShowProgressBar();
                }
            }
        }
        /// <summary>
        /// Update the UI's status regrading library updates
        /// </summary>
        /// <param name="e">Event data reference</param>
        /// <param name="aggregationStatus">Status to display</param>
        /// <param name="statusMsg">Message associated with the status</param>
        /// <param name="statusColor">Color to use to highlight the status</param>
        /// <param name="showProgressBar">Whether the progress should be shown or not</param>
        private void UnsafeUpdateOnAggregationCanceledEvent(
           AggregationEventArgs e, AggregationStatus aggregationStatus, string statusMsg, Color statusColor, bool showProgressBar)
        {
            // The row first gets the canceled text and a Completed flag, then buttons and totals
            // are refreshed.
            lock (this)
            {
                // Writes the canceled text; a failure below replaces it with the failed text on
                // the same row.
                UpdateAggregationStatus(e.Library, aggregationStatus, statusMsg, statusColor);

                //
                // Reflect the aggregation status to the user
                //
                ReflectAggregationStatus();

                //
                // Update the Music repository count #s
                //
                ShowTotals();

                //
                // Update the Canceled... status, if necessary
                //
                if (e.OperationCanceledEventArgs != null && e.OperationCanceledEventArgs.UserCanceled == false)
                {
                    // Display via the UI that this library's scan has failed for some reason
                    UpdateAggregationStatus(e.Library, aggregationStatus, Resources.AggregationFailed, statusColor);

                    // show return message...
                    UpdateCanceledStatus(e);

                    // and update the reflection after updating status to fail
                    ReflectAggregationStatus();
                }
            }
        }
        /// <summary>
        /// Safely update the repository item count UI via the corresponding method
        /// </summary>
        private void SafeUpdateRepositoryItemCount()
        {
            // Delegates.Void wraps ShowTotals so it runs on the control's thread, like the
            // aggregation updates.
            Invoke(new Delegates.Void(ShowTotals));
        }
        /// <summary>
        /// Update the repository item count UI
        /// </summary>
        private void ShowTotals()
        {
            Log.MethodEntry();

            // The counts are read from the repository on each call; nothing is cached between
            // calls.
            lock(this)
            {
                int totalSongs = m_musicComponent.Repository.GetMusicTrackCount();
                m_totalSongsTextLabel.Text = Resources.NumberToString(totalSongs);

                int totalArtists = m_musicComponent.Repository.GetMusicArtistCount();
                m_artistsTextLabel.Text = Resources.NumberToString(totalArtists);

                int totalAlbums = m_musicComponent.Repository.GetMusicAlbumCount();
                m_albumsTextLabel.Text = Resources.NumberToString(totalAlbums);

                int totalGenres = m_musicComponent.Repository.GetMusicGenreCount();
                m_genresTextLabel.Text = Resources.NumberToString(totalGenres);

                // NOTE: When counting the number of Playlist's available, subtract one, because 
                // the repository implementation always includes a "top level" node to the Playlists hierarchy
                // has part of the "filtering" done, so UI's like this don't need to worry about it
                int totalPlaylists = 
                    Math.Max(0, m_musicComponent.Repository.GetMusicPlaylistCount() - 1); 
                // For example, a repository count of 5 shows 4; a count of 0 shows 0 instead of -1
                // because of Math.Max.
                m_playlistsTextLabel.Text = Resources.NumberToString(totalPlaylists);

                int totalRadio = m_musicComponent.Repository.GetRadioCount();
                // Radio entries count as playable content along with songs.
                m_radioTextLabel.Text = Resources.NumberToString(totalRadio);

                //
                // Take a decision regarding the report on the findings
                //
                hasSomethingToPlay = (totalSongs > 0 || totalRadio > 0);
            }

            Log.MethodExit();
        }
        /// <summary>
        /// Display a list of the available music libraries
        /// </summary>
        private void ShowMusicLibraries()
        {
            // Rebuilds the list from scratch on each entry, so the rows match the current set of
            // applications.
            Log.LogMethodEntry();

            m_librariesListView.Items.Clear();

            // The order here is the row order, and therefore the order OnUpdateLibraries requests
            // aggregations.
            foreach (IMusicApplication current in m_musicComponent.Applications.SortedByLibraryAggregationOrder)
            {
                // Only available applications that have a library are listed, so GetLibrary can
                // rely on Library being set for every row.
                if(current.Available == true && current.Library != null)
                {
                    // Libraries in any other aggregation mode are left out and are never
                    // aggregated from this page.
                    if(current.Library.AggregationMode == AggregationMode.Automatic ||
                        current.Library.AggregationMode == AggregationMode.Manual)
                    {
                        AddLibraryItemToList(current);
                    }
                }
            }
        }
        /// <summary>
        /// Update the UI's represented item regarding the current aggregation status
        /// </summary>
        /// <param name="library">Library to update</param>
        /// <param name="status">Status of the library</param>
        /// <param name="statusMsg">Text representing the status</param>
        /// <param name="statusColor">Color to use to represent the status</param>
        private void UpdateAggregationStatus(
            IMusicLibrary library, AggregationStatus status, string statusMsg, Color statusColor)
        {
            Log.LogMethodEntry();

            // Rows are matched by library Id, not by reference; the first match is updated and an
            // unknown Id changes nothing.
            foreach (ListViewItem current in m_librariesListView.Items)
            {
                IMusicLibrary currentLibrary = GetLibrary(current);

                if(currentLibrary.Id == library.Id)
                {
                    UpdateStatusText(current, status, statusMsg, statusColor);
                    break;
                }
            }
        }
        /// <summary>
        /// Get the library for the current list item
        /// </summary>
        /// <param name="item">List item</param>
        /// <returns>Library reference</returns>
        private IMusicLibrary GetLibrary(ListViewItem item)
        {
            Log.LogMethodEntry();

            // Every row's Tag is the IMusicApplication set in AddLibraryItemToList, so the cast
            // holds for rows built by this class.
            IMusicApplication application = (IMusicApplication)item.Tag;
            IMusicLibrary library = application.Library;
            return library;
        }
        /// <summary>
        /// Reflect the aggregation state to the user
        /// </summary>
        /// <returns>True if an aggregation is currently being processed</returns>
        private bool ReflectAggregationStatus()
        {
            Log.LogMethodEntry();

            // The page counts as busy while any row's hidden flag is "1".
            bool inProcess = false;

            lock (this)
            {
                foreach (ListViewItem current in m_librariesListView.Items)
                {
                    if (current.SubItems[2].Text == "1")
                    {
                        inProcess = true;
                        break;
                    }
                }

                // UI reflection of aggregation completion
                if (inProcess == false)
                {
                    // Idle state: cancel is off, update is on and the progress bar is hidden.
                    m_cancelUpdateButton.Enabled = false;
                    m_updateButton.Enabled = true;

                    // Hide the progress bar
                    HideProgressBar();
                    // Marks the page as configured after an aggregation ends, which lets OnEnter
                    // enable Next on a later visit when there is something to play.
                    m_dialogInfo.Configured = true;
                    m_commandPanel.CanGoNext = hasSomethingToPlay;

                    //
                    //  Display the message regading the failure to scan a library
                    ShowCanceledStatus();
                }
                else
                {
                    // Busy state: update is off to avoid new requests, and cancel is on.
                    m_updateButton.Enabled = false;
                    m_cancelUpdateButton.Enabled = true;

                    // Next still follows the current totals while aggregation runs.
                    m_commandPanel.CanGoNext = hasSomethingToPlay;
                }
            }

            return inProcess;
        }
        /// <summary>
        /// Show the progress bar
        /// </summary>
        private void ShowProgressBar()
        {
            Log.LogMethodEntry();

            //
            // If canceled status is being shown, hide it, so as to prioritize the progress bar
            //
            HideCanceledStatus();

            // Enabling the waiting bar starts its animation, and the group is moved 10 pixels
            // below the list into view.
            waitingBar.Enabled = true;
            gbAggregationProgress.Top = m_librariesListView.Top + m_librariesListView.Height + 10;
        }
        /// <summary>
        /// Hide the progress bar
        /// </summary>
        private void HideProgressBar()
        {
            Log.LogMethodEntry();

            waitingBar.Enabled = false;
            // Placing the group below the view's height hides it without changing Visible.
            gbAggregationProgress.Top = Height + 10;
        }
        /// <summary>
        /// HIde the canceled status
        /// </summary>
        private void HideCanceledStatus()
        {
            Log.LogMethodEntry();

            // Moved out of view the same way as the progress group.
            gbStatus.Top = Height + 10;
        }
        /// <summary>
        /// Hide the canceled status and reset any associated messages
        /// </summary>
        private void HideAndResetCanceledStatus()
        {
            Log.LogMethodEntry();

            // The text is cleared so that ShowCanceledStatus, which checks its length, won't show
            // the box again.
            txtStatus.Text = string.Empty;
            HideCanceledStatus();
        }
        /// <summary>
        /// Show the canceled status (if necessary) without hiding the progress bar if necessary
        /// </summary>
        private void ShowCanceledStatus()
        {
            Log.LogMethodEntry();

            //
            // Only show the status if there is something to show...
            //
            if (txtStatus.Text.Length > 0)
            {
                // Shown 5 pixels below the list, where the progress group also appears;
                // ShowProgressBar hides this box first.
                gbStatus.Top = m_librariesListView.Top + m_librariesListView.Height + 5;
            }
        }
        /// <summary>
        /// Update the canceled stauts message
        /// </summary>
        /// <param name="e">Event information</param>
        private void UpdateCanceledStatus(AggregationEventArgs e)
        {
            Log.LogMethodEntry();

            // Stays empty if no row matches the event's library.
            string libraryName = string.Empty;

            //
            // try to get the library, for the name that is
            //
            foreach (ListViewItem item in m_librariesListView.Items)
            {
                IMusicLibrary library = GetLibrary(item);

                // The matched row's application name is the label used in the failure message and
                // in the lookup that later removes it.
                if (library.Id == e.Library.Id)
                {
                    IMusicApplication application = (IMusicApplication)item.Tag;
                    libraryName = application.Name;
                    break;
                }
            }

            //
            // Add the message
            //
            if (e.OperationCanceledEventArgs != null && e.OperationCanceledEventArgs.UserCanceled == false)
            {
                // Show the failure message
                string failureMessage = string.Format(
                    Resources.FailureMessageFormat,
                    libraryName, e.OperationCanceledEventArgs.Reason);

                // Failures build up one line per failed library until the next OnEnter clears
                // them.
                txtStatus.Text += failureMessage + Environment.NewLine;
            }
            else
            {
                // Remove any "failures" about this library
                if (txtStatus.Text != null && txtStatus.Text != string.Empty && txtStatus.Text.Length
                    > 0)
                {
                    // An event that is not a failure removes this library's earlier failure text.
                    // The cut starts at the first occurrence of the name, not at the start of its
                    // line.
                    int index = txtStatus.Text.IndexOf(libraryName);

                    if (index >= 0)
                    {
                        // For example, with the name at index 12 and the next newline at 30,
                        // characters 12 through 31 (including a two-character newline) are
                        // removed.
                        int index2 = txtStatus.Text.IndexOf(Environment.NewLine, index);
                        txtStatus.Text =
                            txtStatus.Text.Remove(index, (index2 + Environment.NewLine.Length) - index);
                    }
                }
            }
        }
        /// <summary>
        /// Hook to events we are interested in
        /// </summary>
        private void HookEvents()
        {
            //
            // Hook to the music component's aggregation events
            //
            m_musicComponent.AggregationAdded += new AggregationEventHandler(OnAggregationAdded);
            // Started is the only event that shows the progress bar.
            m_musicComponent.AggregationStarted += new AggregationEventHandler(OnAggregationStarted);
            // Handles both user cancels and failures; only failures add text to the status box.
            m_musicComponent.AggregationCanceled += new AggregationEventHandler(OnAggregationCanceled);
            m_musicComponent.AggregationFinished += new AggregationEventHandler(OnAggregationFinished);
            // Refreshes the totals alone, without changing any row.
            m_musicComponent.RepositoryChanged += new EventHandler(OnMusicRepositoryChanged);
        }
        /// <summary>
        /// Unhook from events we are interested in
        /// </summary>
        private void UnhookEvents()
        {
            // Skipped when the music component was never set, so Dispose can run on a view built
            // only by the private constructor.
            if (m_musicComponent != null)
            {
                // Removing a new delegate instance works because delegate equality compares the
                // target and method, so it matches the one added in HookEvents.
                m_musicComponent.AggregationAdded -= new AggregationEventHandler(OnAggregationAdded);
                m_musicComponent.AggregationStarted -= new AggregationEventHandler(OnAggregationStarted);
                m_musicComponent.AggregationCanceled -= new AggregationEventHandler(OnAggregationCanceled);
                m_musicComponent.AggregationFinished -= new AggregationEventHandler(OnAggregationFinished);
                m_musicComponent.RepositoryChanged -= new EventHandler(OnMusicRepositoryChanged);
            }
        }
    }
}
