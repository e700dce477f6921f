/*
 * A Windows Forms monitor window lists the music applications that expose a library and lets the
 * user pick one. It shows that library's tracks, radio stations or playlists in an item grid, with
 * the grid's property names taken from a named data provider on the source. The combo box stores
 * application ids, and SelectedLibrary turns the chosen entry back into an id and searches the
 * music component's applications for the matching library each time it is read. A second pane is
 * an event log. The playlist, track and radio handlers build a one-line description and hand it to
 * LogEvent with the events list view, and the clear button empties that view.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Source.Core;
using Calbelia.StreamPoint.Source.Music.Engine;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Source.Music.Applications.Core;

#endregion

namespace Calbelia.StreamPoint.Monitor
{
    /// <summary>
    /// Summary description for MusicLibrariesForm.
    /// </summary>
    public class MusicLibrariesForm : SourceForm
    {
        #region Visual Components

        private MainMenu m_mainMenu1;
        private Label m_label1;
        private GroupBox m_groupBox1;
        private ListView m_eventsListView;
        private ColumnHeader m_columnHeader1;
        private ColumnHeader m_columnHeader2;
        private ColumnHeader m_columnHeader3;
        private ColumnHeader m_columnHeader4;
        private ComboBox m_cmbMusicLibraries;
        private GroupBox m_groupBox3;
        private CustomUI.ItemCollection m_itemCollection;
        private Panel m_buttonsPanel;
        private Button m_enumerateMusicButton;
        private Button m_enumeratePlaylistsButton;
        private Button m_enumerateRadioStationsButton;
        private Button m_clearLog;
        private Splitter m_splitter2;

        #endregion

        #region Private Members

        /// <summary>
        /// InitializeComponent here never assigns this container, so Dispose's null check skips it
        /// unless something else fills it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Constructors/Destructor

        /// <summary>
        /// Builds the controls but does not call Initialize, so the library combo box stays empty
        /// with this constructor.
        /// </summary>
        protected MusicLibrariesForm()
        {

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Initialize a new instance of the MusicLibrariesForm class
        /// </summary>
        /// <param name="streamPoint">Instanse of IStreamPoint</param>
        /// <param name="m_musicComponent">Instance of the music component</param>
        public MusicLibrariesForm(IStreamPoint streamPoint, Component m_musicComponent)
            : base(streamPoint, m_musicComponent)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            //
            // Init self
            //
            Initialize();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MusicLibrariesForm));
            this.m_mainMenu1 = new System.Windows.Forms.MainMenu();
            this.m_cmbMusicLibraries = new System.Windows.Forms.ComboBox();
            this.m_label1 = new System.Windows.Forms.Label();
            this.m_groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_eventsListView = new System.Windows.Forms.ListView();
            this.m_columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.m_columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.m_columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.m_columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.m_enumerateMusicButton = new System.Windows.Forms.Button();
            this.m_groupBox3 = new System.Windows.Forms.GroupBox();
            this.m_enumeratePlaylistsButton = new System.Windows.Forms.Button();
            this.m_enumerateRadioStationsButton = new System.Windows.Forms.Button();
            this.m_itemCollection = new Calbelia.StreamPoint.Monitor.CustomUI.ItemCollection();
            this.m_buttonsPanel = new System.Windows.Forms.Panel();
            this.m_clearLog = new System.Windows.Forms.Button();
            this.m_splitter2 = new System.Windows.Forms.Splitter();
            this.m_groupBox1.SuspendLayout();
            this.m_groupBox3.SuspendLayout();
            this.m_buttonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_mainMenu1
            // 
            this.m_mainMenu1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_mainMenu1.RightToLeft")));
            // 
            // m_cmbMusicLibraries
            // 
            this.m_cmbMusicLibraries.AccessibleDescription = resources.GetString("m_cmbMusicLibraries.AccessibleDescription");
            this.m_cmbMusicLibraries.AccessibleName = resources.GetString("m_cmbMusicLibraries.AccessibleName");
            this.m_cmbMusicLibraries.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_cmbMusicLibraries.Anchor")));
            this.m_cmbMusicLibraries.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_cmbMusicLibraries.BackgroundImage")));
            this.m_cmbMusicLibraries.CausesValidation = false;
            this.m_cmbMusicLibraries.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_cmbMusicLibraries.Dock")));
            this.m_cmbMusicLibraries.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbMusicLibraries.Enabled = ((bool)(resources.GetObject("m_cmbMusicLibraries.Enabled")));
            this.m_cmbMusicLibraries.Font = ((System.Drawing.Font)(resources.GetObject("m_cmbMusicLibraries.Font")));
            this.m_cmbMusicLibraries.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_cmbMusicLibraries.ImeMode")));
            this.m_cmbMusicLibraries.IntegralHeight = ((bool)(resources.GetObject("m_cmbMusicLibraries.IntegralHeight")));
            this.m_cmbMusicLibraries.ItemHeight = ((int)(resources.GetObject("m_cmbMusicLibraries.ItemHeight")));
            this.m_cmbMusicLibraries.Location = ((System.Drawing.Point)(resources.GetObject("m_cmbMusicLibraries.Location")));
            this.m_cmbMusicLibraries.MaxDropDownItems = ((int)(resources.GetObject("m_cmbMusicLibraries.MaxDropDownItems")));
            this.m_cmbMusicLibraries.MaxLength = ((int)(resources.GetObject("m_cmbMusicLibraries.MaxLength")));
            this.m_cmbMusicLibraries.Name = "m_cmbMusicLibraries";
            this.m_cmbMusicLibraries.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_cmbMusicLibraries.RightToLeft")));
            this.m_cmbMusicLibraries.Size = ((System.Drawing.Size)(resources.GetObject("m_cmbMusicLibraries.Size")));
            this.m_cmbMusicLibraries.TabIndex = ((int)(resources.GetObject("m_cmbMusicLibraries.TabIndex")));
            this.m_cmbMusicLibraries.Text = resources.GetString("m_cmbMusicLibraries.Text");
            this.m_cmbMusicLibraries.Visible = ((bool)(resources.GetObject("m_cmbMusicLibraries.Visible")));
            this.m_cmbMusicLibraries.SelectedIndexChanged += new System.EventHandler(this.OnMusicLibrariesSelectedIndexChanged);
            // 
            // m_label1
            // 
            this.m_label1.AccessibleDescription = resources.GetString("m_label1.AccessibleDescription");
            this.m_label1.AccessibleName = resources.GetString("m_label1.AccessibleName");
            this.m_label1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_label1.Anchor")));
            this.m_label1.AutoSize = ((bool)(resources.GetObject("m_label1.AutoSize")));
            this.m_label1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_label1.Dock")));
            this.m_label1.Enabled = ((bool)(resources.GetObject("m_label1.Enabled")));
            this.m_label1.Font = ((System.Drawing.Font)(resources.GetObject("m_label1.Font")));
            this.m_label1.Image = ((System.Drawing.Image)(resources.GetObject("m_label1.Image")));
            this.m_label1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_label1.ImageAlign")));
            this.m_label1.ImageIndex = ((int)(resources.GetObject("m_label1.ImageIndex")));
            this.m_label1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_label1.ImeMode")));
            this.m_label1.Location = ((System.Drawing.Point)(resources.GetObject("m_label1.Location")));
            this.m_label1.Name = "m_label1";
            this.m_label1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_label1.RightToLeft")));
            this.m_label1.Size = ((System.Drawing.Size)(resources.GetObject("m_label1.Size")));
            this.m_label1.TabIndex = ((int)(resources.GetObject("m_label1.TabIndex")));
            this.m_label1.Text = resources.GetString("m_label1.Text");
            this.m_label1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_label1.TextAlign")));
            this.m_label1.Visible = ((bool)(resources.GetObject("m_label1.Visible")));
            // 
            // m_groupBox1
            // 
            this.m_groupBox1.AccessibleDescription = resources.GetString("m_groupBox1.AccessibleDescription");
            this.m_groupBox1.AccessibleName = resources.GetString("m_groupBox1.AccessibleName");
            this.m_groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_groupBox1.Anchor")));
            this.m_groupBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_groupBox1.BackgroundImage")));
            this.m_groupBox1.Controls.Add(this.m_eventsListView);
            this.m_groupBox1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_groupBox1.Dock")));
            this.m_groupBox1.Enabled = ((bool)(resources.GetObject("m_groupBox1.Enabled")));
            this.m_groupBox1.Font = ((System.Drawing.Font)(resources.GetObject("m_groupBox1.Font")));
            this.m_groupBox1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_groupBox1.ImeMode")));
            this.m_groupBox1.Location = ((System.Drawing.Point)(resources.GetObject("m_groupBox1.Location")));
            this.m_groupBox1.Name = "m_groupBox1";
            this.m_groupBox1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_groupBox1.RightToLeft")));
            this.m_groupBox1.Size = ((System.Drawing.Size)(resources.GetObject("m_groupBox1.Size")));
            this.m_groupBox1.TabIndex = ((int)(resources.GetObject("m_groupBox1.TabIndex")));
            this.m_groupBox1.TabStop = false;
            this.m_groupBox1.Text = resources.GetString("m_groupBox1.Text");
            this.m_groupBox1.Visible = ((bool)(resources.GetObject("m_groupBox1.Visible")));
            // 
            // m_eventsListView
            // 
            this.m_eventsListView.AccessibleDescription = resources.GetString("m_eventsListView.AccessibleDescription");
            this.m_eventsListView.AccessibleName = resources.GetString("m_eventsListView.AccessibleName");
            this.m_eventsListView.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("m_eventsListView.Alignment")));
            this.m_eventsListView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_eventsListView.Anchor")));
            this.m_eventsListView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_eventsListView.BackgroundImage")));
            this.m_eventsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_columnHeader1,
            this.m_columnHeader2,
            this.m_columnHeader3,
            this.m_columnHeader4});
            this.m_eventsListView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_eventsListView.Dock")));
            this.m_eventsListView.Enabled = ((bool)(resources.GetObject("m_eventsListView.Enabled")));
            this.m_eventsListView.Font = ((System.Drawing.Font)(resources.GetObject("m_eventsListView.Font")));
            this.m_eventsListView.FullRowSelect = true;
            this.m_eventsListView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_eventsListView.ImeMode")));
            this.m_eventsListView.LabelWrap = ((bool)(resources.GetObject("m_eventsListView.LabelWrap")));
            this.m_eventsListView.Location = ((System.Drawing.Point)(resources.GetObject("m_eventsListView.Location")));
            this.m_eventsListView.Name = "m_eventsListView";
            this.m_eventsListView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_eventsListView.RightToLeft")));
            this.m_eventsListView.Size = ((System.Drawing.Size)(resources.GetObject("m_eventsListView.Size")));
            this.m_eventsListView.TabIndex = ((int)(resources.GetObject("m_eventsListView.TabIndex")));
            this.m_eventsListView.Text = resources.GetString("m_eventsListView.Text");
            this.m_eventsListView.View = System.Windows.Forms.View.Details;
            this.m_eventsListView.Visible = ((bool)(resources.GetObject("m_eventsListView.Visible")));
            // 
            // m_columnHeader1
            // 
            this.m_columnHeader1.Text = resources.GetString("m_columnHeader1.Text");
            this.m_columnHeader1.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_columnHeader1.TextAlign")));
            this.m_columnHeader1.Width = ((int)(resources.GetObject("m_columnHeader1.Width")));
            // 
            // m_columnHeader2
            // 
            this.m_columnHeader2.Text = resources.GetString("m_columnHeader2.Text");
            this.m_columnHeader2.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_columnHeader2.TextAlign")));
            this.m_columnHeader2.Width = ((int)(resources.GetObject("m_columnHeader2.Width")));
            // 
            // m_columnHeader3
            // 
            this.m_columnHeader3.Text = resources.GetString("m_columnHeader3.Text");
            this.m_columnHeader3.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_columnHeader3.TextAlign")));
            this.m_columnHeader3.Width = ((int)(resources.GetObject("m_columnHeader3.Width")));
            // 
            // m_columnHeader4
            // 
            this.m_columnHeader4.Text = resources.GetString("m_columnHeader4.Text");
            this.m_columnHeader4.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_columnHeader4.TextAlign")));
            this.m_columnHeader4.Width = ((int)(resources.GetObject("m_columnHeader4.Width")));
            // 
            // m_enumerateMusicButton
            // 
            this.m_enumerateMusicButton.AccessibleDescription = resources.GetString("m_enumerateMusicButton.AccessibleDescription");
            this.m_enumerateMusicButton.AccessibleName = resources.GetString("m_enumerateMusicButton.AccessibleName");
            this.m_enumerateMusicButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_enumerateMusicButton.Anchor")));
            this.m_enumerateMusicButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_enumerateMusicButton.BackgroundImage")));
            this.m_enumerateMusicButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_enumerateMusicButton.Dock")));
            this.m_enumerateMusicButton.Enabled = ((bool)(resources.GetObject("m_enumerateMusicButton.Enabled")));
            this.m_enumerateMusicButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_enumerateMusicButton.FlatStyle")));
            this.m_enumerateMusicButton.Font = ((System.Drawing.Font)(resources.GetObject("m_enumerateMusicButton.Font")));
            this.m_enumerateMusicButton.Image = ((System.Drawing.Image)(resources.GetObject("m_enumerateMusicButton.Image")));
            this.m_enumerateMusicButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_enumerateMusicButton.ImageAlign")));
            this.m_enumerateMusicButton.ImageIndex = ((int)(resources.GetObject("m_enumerateMusicButton.ImageIndex")));
            this.m_enumerateMusicButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_enumerateMusicButton.ImeMode")));
            this.m_enumerateMusicButton.Location = ((System.Drawing.Point)(resources.GetObject("m_enumerateMusicButton.Location")));
            this.m_enumerateMusicButton.Name = "m_enumerateMusicButton";
            this.m_enumerateMusicButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_enumerateMusicButton.RightToLeft")));
            this.m_enumerateMusicButton.Size = ((System.Drawing.Size)(resources.GetObject("m_enumerateMusicButton.Size")));
            this.m_enumerateMusicButton.TabIndex = ((int)(resources.GetObject("m_enumerateMusicButton.TabIndex")));
            this.m_enumerateMusicButton.Text = resources.GetString("m_enumerateMusicButton.Text");
            this.m_enumerateMusicButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_enumerateMusicButton.TextAlign")));
            this.m_enumerateMusicButton.Visible = ((bool)(resources.GetObject("m_enumerateMusicButton.Visible")));
            this.m_enumerateMusicButton.Click += new System.EventHandler(this.OnEnumerateMusic);
            // 
            // m_groupBox3
            // 
            this.m_groupBox3.AccessibleDescription = resources.GetString("m_groupBox3.AccessibleDescription");
            this.m_groupBox3.AccessibleName = resources.GetString("m_groupBox3.AccessibleName");
            this.m_groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_groupBox3.Anchor")));
            this.m_groupBox3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_groupBox3.BackgroundImage")));
            this.m_groupBox3.Controls.Add(this.m_enumeratePlaylistsButton);
            this.m_groupBox3.Controls.Add(this.m_enumerateRadioStationsButton);
            this.m_groupBox3.Controls.Add(this.m_enumerateMusicButton);
            this.m_groupBox3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_groupBox3.Dock")));
            this.m_groupBox3.Enabled = ((bool)(resources.GetObject("m_groupBox3.Enabled")));
            this.m_groupBox3.Font = ((System.Drawing.Font)(resources.GetObject("m_groupBox3.Font")));
            this.m_groupBox3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_groupBox3.ImeMode")));
            this.m_groupBox3.Location = ((System.Drawing.Point)(resources.GetObject("m_groupBox3.Location")));
            this.m_groupBox3.Name = "m_groupBox3";
            this.m_groupBox3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_groupBox3.RightToLeft")));
            this.m_groupBox3.Size = ((System.Drawing.Size)(resources.GetObject("m_groupBox3.Size")));
            this.m_groupBox3.TabIndex = ((int)(resources.GetObject("m_groupBox3.TabIndex")));
            this.m_groupBox3.TabStop = false;
            this.m_groupBox3.Text = resources.GetString("m_groupBox3.Text");
            this.m_groupBox3.Visible = ((bool)(resources.GetObject("m_groupBox3.Visible")));
            // 
            // m_enumeratePlaylistsButton
            // 
            this.m_enumeratePlaylistsButton.AccessibleDescription = resources.GetString("m_enumeratePlaylistsButton.AccessibleDescription");
            this.m_enumeratePlaylistsButton.AccessibleName = resources.GetString("m_enumeratePlaylistsButton.AccessibleName");
            this.m_enumeratePlaylistsButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_enumeratePlaylistsButton.Anchor")));
            this.m_enumeratePlaylistsButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_enumeratePlaylistsButton.BackgroundImage")));
            this.m_enumeratePlaylistsButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_enumeratePlaylistsButton.Dock")));
            this.m_enumeratePlaylistsButton.Enabled = ((bool)(resources.GetObject("m_enumeratePlaylistsButton.Enabled")));
            this.m_enumeratePlaylistsButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_enumeratePlaylistsButton.FlatStyle")));
            this.m_enumeratePlaylistsButton.Font = ((System.Drawing.Font)(resources.GetObject("m_enumeratePlaylistsButton.Font")));
            this.m_enumeratePlaylistsButton.Image = ((System.Drawing.Image)(resources.GetObject("m_enumeratePlaylistsButton.Image")));
            this.m_enumeratePlaylistsButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_enumeratePlaylistsButton.ImageAlign")));
            this.m_enumeratePlaylistsButton.ImageIndex = ((int)(resources.GetObject("m_enumeratePlaylistsButton.ImageIndex")));
            this.m_enumeratePlaylistsButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_enumeratePlaylistsButton.ImeMode")));
            this.m_enumeratePlaylistsButton.Location = ((System.Drawing.Point)(resources.GetObject("m_enumeratePlaylistsButton.Location")));
            this.m_enumeratePlaylistsButton.Name = "m_enumeratePlaylistsButton";
            this.m_enumeratePlaylistsButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_enumeratePlaylistsButton.RightToLeft")));
            this.m_enumeratePlaylistsButton.Size = ((System.Drawing.Size)(resources.GetObject("m_enumeratePlaylistsButton.Size")));
            this.m_enumeratePlaylistsButton.TabIndex = ((int)(resources.GetObject("m_enumeratePlaylistsButton.TabIndex")));
            this.m_enumeratePlaylistsButton.Text = resources.GetString("m_enumeratePlaylistsButton.Text");
            this.m_enumeratePlaylistsButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_enumeratePlaylistsButton.TextAlign")));
            this.m_enumeratePlaylistsButton.Visible = ((bool)(resources.GetObject("m_enumeratePlaylistsButton.Visible")));
            this.m_enumeratePlaylistsButton.Click += new System.EventHandler(this.OnEnumeratePlaylists);
            // 
            // m_enumerateRadioStationsButton
            // 
            this.m_enumerateRadioStationsButton.AccessibleDescription = resources.GetString("m_enumerateRadioStationsButton.AccessibleDescription");
            this.m_enumerateRadioStationsButton.AccessibleName = resources.GetString("m_enumerateRadioStationsButton.AccessibleName");
            this.m_enumerateRadioStationsButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_enumerateRadioStationsButton.Anchor")));
            this.m_enumerateRadioStationsButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_enumerateRadioStationsButton.BackgroundImage")));
            this.m_enumerateRadioStationsButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_enumerateRadioStationsButton.Dock")));
            this.m_enumerateRadioStationsButton.Enabled = ((bool)(resources.GetObject("m_enumerateRadioStationsButton.Enabled")));
            this.m_enumerateRadioStationsButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_enumerateRadioStationsButton.FlatStyle")));
            this.m_enumerateRadioStationsButton.Font = ((System.Drawing.Font)(resources.GetObject("m_enumerateRadioStationsButton.Font")));
            this.m_enumerateRadioStationsButton.Image = ((System.Drawing.Image)(resources.GetObject("m_enumerateRadioStationsButton.Image")));
            this.m_enumerateRadioStationsButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_enumerateRadioStationsButton.ImageAlign")));
            this.m_enumerateRadioStationsButton.ImageIndex = ((int)(resources.GetObject("m_enumerateRadioStationsButton.ImageIndex")));
            this.m_enumerateRadioStationsButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_enumerateRadioStationsButton.ImeMode")));
            this.m_enumerateRadioStationsButton.Location = ((System.Drawing.Point)(resources.GetObject("m_enumerateRadioStationsButton.Location")));
            this.m_enumerateRadioStationsButton.Name = "m_enumerateRadioStationsButton";
            this.m_enumerateRadioStationsButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_enumerateRadioStationsButton.RightToLeft")));
            this.m_enumerateRadioStationsButton.Size = ((System.Drawing.Size)(resources.GetObject("m_enumerateRadioStationsButton.Size")));
            this.m_enumerateRadioStationsButton.TabIndex = ((int)(resources.GetObject("m_enumerateRadioStationsButton.TabIndex")));
            this.m_enumerateRadioStationsButton.Text = resources.GetString("m_enumerateRadioStationsButton.Text");
            this.m_enumerateRadioStationsButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_enumerateRadioStationsButton.TextAlign")));
            this.m_enumerateRadioStationsButton.Visible = ((bool)(resources.GetObject("m_enumerateRadioStationsButton.Visible")));
            this.m_enumerateRadioStationsButton.Click += new System.EventHandler(this.OnEnumerateRadio);
            // 
            // m_itemCollection
            // 
            this.m_itemCollection.AccessibleDescription = resources.GetString("m_itemCollection.AccessibleDescription");
            this.m_itemCollection.AccessibleName = resources.GetString("m_itemCollection.AccessibleName");
            this.m_itemCollection.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_itemCollection.Anchor")));
            this.m_itemCollection.AutoScroll = ((bool)(resources.GetObject("m_itemCollection.AutoScroll")));
            this.m_itemCollection.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_itemCollection.AutoScrollMargin")));
            this.m_itemCollection.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_itemCollection.AutoScrollMinSize")));
            this.m_itemCollection.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_itemCollection.BackgroundImage")));
            this.m_itemCollection.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_itemCollection.Dock")));
            this.m_itemCollection.Enabled = ((bool)(resources.GetObject("m_itemCollection.Enabled")));
            this.m_itemCollection.Font = ((System.Drawing.Font)(resources.GetObject("m_itemCollection.Font")));
            this.m_itemCollection.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_itemCollection.ImeMode")));
            this.m_itemCollection.Location = ((System.Drawing.Point)(resources.GetObject("m_itemCollection.Location")));
            this.m_itemCollection.Name = "m_itemCollection";
            this.m_itemCollection.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_itemCollection.RightToLeft")));
            this.m_itemCollection.Size = ((System.Drawing.Size)(resources.GetObject("m_itemCollection.Size")));
            this.m_itemCollection.TabIndex = ((int)(resources.GetObject("m_itemCollection.TabIndex")));
            this.m_itemCollection.Visible = ((bool)(resources.GetObject("m_itemCollection.Visible")));
            // 
            // m_buttonsPanel
            // 
            this.m_buttonsPanel.AccessibleDescription = resources.GetString("m_buttonsPanel.AccessibleDescription");
            this.m_buttonsPanel.AccessibleName = resources.GetString("m_buttonsPanel.AccessibleName");
            this.m_buttonsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_buttonsPanel.Anchor")));
            this.m_buttonsPanel.AutoScroll = ((bool)(resources.GetObject("m_buttonsPanel.AutoScroll")));
            this.m_buttonsPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_buttonsPanel.AutoScrollMargin")));
            this.m_buttonsPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_buttonsPanel.AutoScrollMinSize")));
            this.m_buttonsPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_buttonsPanel.BackgroundImage")));
            this.m_buttonsPanel.Controls.Add(this.m_clearLog);
            this.m_buttonsPanel.Controls.Add(this.m_groupBox3);
            this.m_buttonsPanel.Controls.Add(this.m_cmbMusicLibraries);
            this.m_buttonsPanel.Controls.Add(this.m_label1);
            this.m_buttonsPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_buttonsPanel.Dock")));
            this.m_buttonsPanel.Enabled = ((bool)(resources.GetObject("m_buttonsPanel.Enabled")));
            this.m_buttonsPanel.Font = ((System.Drawing.Font)(resources.GetObject("m_buttonsPanel.Font")));
            this.m_buttonsPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_buttonsPanel.ImeMode")));
            this.m_buttonsPanel.Location = ((System.Drawing.Point)(resources.GetObject("m_buttonsPanel.Location")));
            this.m_buttonsPanel.Name = "m_buttonsPanel";
            this.m_buttonsPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_buttonsPanel.RightToLeft")));
            this.m_buttonsPanel.Size = ((System.Drawing.Size)(resources.GetObject("m_buttonsPanel.Size")));
            this.m_buttonsPanel.TabIndex = ((int)(resources.GetObject("m_buttonsPanel.TabIndex")));
            this.m_buttonsPanel.Text = resources.GetString("m_buttonsPanel.Text");
            this.m_buttonsPanel.Visible = ((bool)(resources.GetObject("m_buttonsPanel.Visible")));
            // 
            // m_clearLog
            // 
            this.m_clearLog.AccessibleDescription = resources.GetString("m_clearLog.AccessibleDescription");
            this.m_clearLog.AccessibleName = resources.GetString("m_clearLog.AccessibleName");
            this.m_clearLog.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_clearLog.Anchor")));
            this.m_clearLog.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_clearLog.BackgroundImage")));
            this.m_clearLog.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_clearLog.Dock")));
            this.m_clearLog.Enabled = ((bool)(resources.GetObject("m_clearLog.Enabled")));
            this.m_clearLog.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_clearLog.FlatStyle")));
            this.m_clearLog.Font = ((System.Drawing.Font)(resources.GetObject("m_clearLog.Font")));
            this.m_clearLog.Image = ((System.Drawing.Image)(resources.GetObject("m_clearLog.Image")));
            this.m_clearLog.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_clearLog.ImageAlign")));
            this.m_clearLog.ImageIndex = ((int)(resources.GetObject("m_clearLog.ImageIndex")));
            this.m_clearLog.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_clearLog.ImeMode")));
            this.m_clearLog.Location = ((System.Drawing.Point)(resources.GetObject("m_clearLog.Location")));
            this.m_clearLog.Name = "m_clearLog";
            this.m_clearLog.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_clearLog.RightToLeft")));
            this.m_clearLog.Size = ((System.Drawing.Size)(resources.GetObject("m_clearLog.Size")));
            this.m_clearLog.TabIndex = ((int)(resources.GetObject("m_clearLog.TabIndex")));
            this.m_clearLog.Text = resources.GetString("m_clearLog.Text");
            this.m_clearLog.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_clearLog.TextAlign")));
            this.m_clearLog.Visible = ((bool)(resources.GetObject("m_clearLog.Visible")));
            this.m_clearLog.Click += new System.EventHandler(this.OnClearLog);
            // 
            // m_splitter2
            // 
            this.m_splitter2.AccessibleDescription = resources.GetString("m_splitter2.AccessibleDescription");
            this.m_splitter2.AccessibleName = resources.GetString("m_splitter2.AccessibleName");
            this.m_splitter2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_splitter2.Anchor")));
            this.m_splitter2.BackColor = System.Drawing.SystemColors.ControlDark;
            this.m_splitter2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_splitter2.BackgroundImage")));
            this.m_splitter2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_splitter2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_splitter2.Dock")));
            this.m_splitter2.Enabled = ((bool)(resources.GetObject("m_splitter2.Enabled")));
            this.m_splitter2.Font = ((System.Drawing.Font)(resources.GetObject("m_splitter2.Font")));
            this.m_splitter2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_splitter2.ImeMode")));
            this.m_splitter2.Location = ((System.Drawing.Point)(resources.GetObject("m_splitter2.Location")));
            this.m_splitter2.MinExtra = ((int)(resources.GetObject("m_splitter2.MinExtra")));
            this.m_splitter2.MinSize = ((int)(resources.GetObject("m_splitter2.MinSize")));
            this.m_splitter2.Name = "m_splitter2";
            this.m_splitter2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_splitter2.RightToLeft")));
            this.m_splitter2.Size = ((System.Drawing.Size)(resources.GetObject("m_splitter2.Size")));
            this.m_splitter2.TabIndex = ((int)(resources.GetObject("m_splitter2.TabIndex")));
            this.m_splitter2.TabStop = false;
            this.m_splitter2.Visible = ((bool)(resources.GetObject("m_splitter2.Visible")));
            // 
            // MusicLibrariesForm
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CausesValidation = false;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.m_itemCollection);
            this.Controls.Add(this.m_splitter2);
            this.Controls.Add(this.m_groupBox1);
            this.Controls.Add(this.m_buttonsPanel);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.Menu = this.m_mainMenu1;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "MusicLibrariesForm";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.m_groupBox1.ResumeLayout(false);
            this.m_groupBox3.ResumeLayout(false);
            this.m_buttonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Event handling

        private void OnMusicLibrariesSelectedIndexChanged(object sender, EventArgs e)
        {
            IMusicLibrary lib = SelectedLibrary;
        }

        private void OnEnumerateMusic(object sender, EventArgs e)
        {
            // Without a selection, SelectedLibrary would call ToString on a null SelectedItem, so
            // each enumerate handler returns early instead.
            if (m_cmbMusicLibraries.SelectedItem == null)
            {
                return;
            }

            // Tracks is read while LastAggregatedOn is DateTime.MinValue, and the saved value is
            // written back afterwards so the library keeps its own timestamp once the grid is
            // filled. SelectedLibrary is re-resolved on each of these four reads. There is no
            // try/finally, so if Tracks or SetCollection throws, the restore below is not reached
            // and the timestamp stays at MinValue.
            DateTime lastAggregatedOn = SelectedLibrary.LastAggregatedOn;
            SelectedLibrary.LastAggregatedOn = DateTime.MinValue;
            // The data provider is looked up by its string key and its PropertyNames go to the
            // grid together with the items; the same pattern with other keys serves radios and
            // playlists.
            m_itemCollection.SetCollection(
                m_source.DataProviders["DataProviders.MusicTracks"].PropertyNames,
                SelectedLibrary.Tracks);
            SelectedLibrary.LastAggregatedOn = lastAggregatedOn;
        }

        private void OnEnumerateRadio(object sender, EventArgs e)
        {
            if (m_cmbMusicLibraries.SelectedItem == null)
            {
                return;
            }

            m_itemCollection.SetCollection(
                m_source.DataProviders["DataProviders.Radios"].PropertyNames,
                SelectedLibrary.Radios);
        }

        private void OnEnumeratePlaylists(object sender, EventArgs e)
        {
            if (m_cmbMusicLibraries.SelectedItem == null)
            {
                return;
            }

            m_itemCollection.SetCollection(
                m_source.DataProviders["DataProviders.MusicPlaylists"].PropertyNames,
                SelectedLibrary.Playlists);
        }

        /// <summary>
        /// Clears only the event log; the item grid keeps whatever was last enumerated.
        /// </summary>
        private void OnClearLog(object sender, EventArgs e)
        {
            m_eventsListView.Items.Clear();
        }

        /// <summary>
        /// When the event carries no playlist the row reads "Unknown", so every log entry has a
        /// description; playlists are described by Name.
        /// </summary>
        private void OnPlaylistAdded(object sender, PlaylistEventArgs e)
        {
            string desc = e.Playlist != null ? e.Playlist.Name : (string)"Unknown";
            LogEvent(sender, "PlaylistAdded", desc);
        }

        private void OnPlaylistChanged(object sender, PlaylistEventArgs e)
        {
            string desc = e.Playlist != null ? e.Playlist.Name : (string)"Unknown";
            LogEvent(sender, "PlaylistChanged", desc);
        }

        private void OnPlaylistRemoved(object sender, PlaylistEventArgs e)
        {
            string desc = e.Playlist != null ? e.Playlist.Name : (string)"Unknown";
            LogEvent(sender, "PlaylistRemoved", desc);
        }

        /// <summary>
        /// Tracks and radios are described by Url rather than by name, again falling back to
        /// "Unknown".
        /// </summary>
        private void OnTrackAdded(object sender, TrackEventArgs e)
        {
            string desc = e.Track != null ? e.Track.Url : (string)"Unknown";
            LogEvent(sender, "TrackAdded", desc);
        }

        private void OnTrackChanged(object sender, TrackEventArgs e)
        {
            string desc = e.Track != null ? e.Track.Url : (string)"Unknown";
            LogEvent(sender, "TrackChanged", desc);
        }

        private void OnTrackRemoved(object sender, TrackEventArgs e)
        {
            string desc = e.Track != null ? e.Track.Url : (string)"Unknown";
            LogEvent(sender, "TrackRemoved", desc);
        }

        private void OnRadioAdded(object sender, RadioEventArgs e)
        {
            string desc = e.Radio != null ? e.Radio.Url : (string)"Unknown";
            LogEvent(sender, "RadioAdded", desc);
        }

        private void OnRadioChanged(object sender, RadioEventArgs e)
        {
            string desc = e.Radio != null ? e.Radio.Url : (string)"Unknown";
            LogEvent(sender, "RadioChanged", desc);
        }

        private void OnRadioRemoved(object sender, RadioEventArgs e)
        {
            string desc = e.Radio != null ? e.Radio.Url : (string)"Unknown";
            LogEvent(sender, "RadioRemoved", desc);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Only applications whose Library is non-null are listed. Each entry is the raw id object,
        /// and its ToString text is what SelectedLibrary later parses back into a
        /// MusicApplicationIds value.
        /// </summary>
        private void Initialize()
        {
            foreach (IMusicApplication app in MusicComponent.AvailableApplications)
            {
                if (app.Library != null)
                {
                    m_cmbMusicLibraries.Items.Add(app.Id);
                }
            }
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// The as cast yields null when m_source does not implement IMusic.
        /// </summary>
        private IMusic MusicComponent
        {
            get
            {
                IMusic music = m_source as IMusic;
                return music;
            }
        }

        /// <summary>
        /// Precondition: an item is selected. Each read parses the combo text with Enum.Parse, then
        /// scans AvailableApplications in order and returns the first library whose application id
        /// matches; it returns null if none matches.
        /// </summary>
        private IMusicLibrary SelectedLibrary
        {
            get
            {
                MusicApplicationIds id =
                    (MusicApplicationIds)Enum.Parse(typeof(MusicApplicationIds), m_cmbMusicLibraries.SelectedItem.ToString());

                foreach (IMusicApplication app in MusicComponent.AvailableApplications)
                {
                    if (app.Id == id)
                    {
                        return app.Library;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Forwards to the four-argument LogEvent, which is not declared in this class, passing the
        /// events list view as the place to write the row.
        /// </summary>
        private void LogEvent(object sender, string eventName, string description)
        {
            LogEvent(sender, eventName, description, m_eventsListView);
        }

        #endregion
    }
}
