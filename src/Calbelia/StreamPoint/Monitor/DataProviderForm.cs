using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Source.Core;
using Calbelia.StreamPoint.Monitor.CustomUI;
using Calbelia.UI.Extensions;

namespace Calbelia.StreamPoint.Monitor
{
    public partial class DataProviderForm : SourceForm
    {
        private System.Windows.Forms.GroupBox m_groupBox1;
        private System.Windows.Forms.ColumnHeader m_columnHeader1;
        private System.Windows.Forms.ColumnHeader m_columnHeader2;
        private System.Windows.Forms.ColumnHeader m_columnHeader3;
        private System.Windows.Forms.ColumnHeader m_columnHeader4;
        private System.Windows.Forms.Panel m_contentPanel;
        private System.Windows.Forms.Panel m_actionsPanel;
        private System.Windows.Forms.Splitter m_splitter1;
        private System.Windows.Forms.TabControl m_tabControl1;
        private System.Windows.Forms.TabPage m_tabPage1;
        private System.Windows.Forms.TabPage m_tabPage2;
        private System.Windows.Forms.TabPage m_tabPage3;
        private XMLEditor m_xmlQuery;
        private SortableListView m_listItemCollection;
        private MainMenu m_mainMenu1;
        private MenuItem m_menuItem1;
        private MenuItem m_refreshMenuItem;
        private Button m_addButton;
        private PropertyGrid m_propertyGrid;

        // The DataProvider we are monitoring.
        private IDataProvider m_dataProvider;

        private ContextMenu m_itemListViewContextMenu;
        private MenuItem menuItem2;
        private MenuItem menuItem3;
        private MenuItem menuItem6;
        private MenuItem menuItem7;
        private MenuItem menuItem8;
        private MenuItem menuItem9;
        private MenuItem menuItem10;

        // Array of properties available to monitor
        private string[] m_properties;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Parameterless constructor for the designer only; it leaves m_dataProvider unset.
        /// </summary>
        protected DataProviderForm()
        {
            // Required for Windows Form Designer support
            InitializeComponent();
        }

        private string GetDataProviderName(IDataProvider dataProvider)
        {
            string fullName = dataProvider.GetType().FullName;

            string[] parts = fullName.Split(new char[] { '.' });

            string name = string.Empty;
            // Keeps at most the last three dot-separated parts of the type name. For example
            // "A.B.C.D.E" gives "C.D.E", and a name with three parts or fewer is returned whole.
            for (int i = Math.Max(0, parts.Length - 3); i < parts.Length; i++)
            {
                string suffix = (i < (parts.Length - 1)) ? "." : "";
                name = name + parts[i] + suffix;
            }

            return name;
        }

        public DataProviderForm(IStreamPoint streamPoint, IDataProvider dataProvider)
            : base(streamPoint, dataProvider.Source)
        {
            InitializeComponent();

            m_dataProvider = dataProvider;

            this.Text = "DataProvider " + m_dataProvider.GetType().FullName;

            // Only the provider types listed here get a default query; any other type keeps the
            // empty query set in InitializeComponent. The first matching "is" test wins.
            if (m_dataProvider is StreamPoint.Source.Music.Engine.DataProviders.MusicTracks)
            {
                m_xmlQuery.OuterXml = "<Source dataProvider=\"Music.DataProviders.MusicTracks\"><Query><Text/><Sort>Name ASC</Sort></Query></Source>";
            }
            else if (m_dataProvider is StreamPoint.Source.Music.Engine.DataProviders.MusicAlbums)
            {
                m_xmlQuery.OuterXml = "<Source dataProvider=\"Music.DataProviders.MusicAlbums\"><Query><Text/><Sort>Album ASC</Sort></Query></Source>";
            }
            else if (m_dataProvider is StreamPoint.Source.Music.Engine.DataProviders.MusicArtists)
            {
                m_xmlQuery.OuterXml = "<Source dataProvider=\"Music.DataProviders.MusicArtists\"><Query><Text/><Sort>Artist ASC</Sort></Query></Source>";
            }
            else if (m_dataProvider is StreamPoint.Source.Music.Engine.DataProviders.MusicGenres)
            {
                m_xmlQuery.OuterXml = "<Source dataProvider=\"Music.DataProviders.MusicGenres\"><Query><Text/><Sort>Genre ASC</Sort></Query></Source>";
            }
            else if (m_dataProvider is StreamPoint.Source.Music.Engine.DataProviders.MusicPlaylists)
            {
                m_xmlQuery.OuterXml = "<Source dataProvider=\"Music.DataProviders.MusicPlaylists\"><Query><Text/><Sort/></Query></Source>";
            }
            else if (m_dataProvider is StreamPoint.Source.Music.Engine.DataProviders.Radios)
            {
                m_xmlQuery.OuterXml = "<Source dataProvider=\"Music.DataProviders.Radios\"><Query><Text/><Sort>Name ASC</Sort></Query></Source>";
            }
            else if (m_dataProvider is StreamPoint.Source.Music.Engine.DataProviders.MusicTracksInPlaylists)
            {
                // This provider's default query filters by text on the playlist name rather than
                // sorting.
                m_xmlQuery.OuterXml = "<Source dataProvider=\"Music.DataProviders.MusicTracksInPlaylists\"><Query><Text>Name='DJList'</Text><Sort/></Query></Source>";
            }
            else if (m_dataProvider is StreamPoint.Source.Music.Engine.DataProviders.RadioSources)
            {
                m_xmlQuery.OuterXml = "<Source dataProvider=\"Music.DataProviders.RadioSources\"><Query><Text/><Sort>Name ASC</Sort></Query></Source>";
            }
            else if (m_dataProvider is StreamPoint.Source.Engine.DataProviders.AudioOutputs)
            {
                m_xmlQuery.OuterXml = "<Source dataProvider=\"Engine.DataProviders.AudioOutputs\"><Query/></Source>";
            }
            else if (m_dataProvider is StreamPoint.Source.Engine.DataProviders.ChangeDynamicDisplayMenu)
            {
                m_xmlQuery.OuterXml = "<Source dataProvider=\"Engine.DataProviders.ChangeDynamicDisplayMenu\"><Query><Text>ViewBySongs</Text></Query></Source>";
            }

            // Compute the column widths.
            m_listItemCollection.Columns.Clear();
            foreach (string propertyName in m_dataProvider.PropertyNames)
            {
                // Column widths split the list width, less 40 pixels, evenly across the
                // properties. For example a width of 440 with 4 properties gives 100 pixels each.
                // With no property names the loop body never runs, so nothing divides by zero.
                m_listItemCollection.Columns.Add(propertyName, (m_listItemCollection.Width - 40) / m_dataProvider.PropertyNames.Length, HorizontalAlignment.Left);
            }

            // Initialize the properties to monitor.
            m_properties = new string[m_dataProvider.PropertyNames.Length];

            {
                PropertyBag bag = new PropertyBag();

                bag.GetValue += new PropertySpecEventHandler(OnGetPropertyValue);
                bag.SetValue += new PropertySpecEventHandler(OnSetPropertyValue);

                {
                    for (int i = 0; i < m_dataProvider.PropertyNames.Length; i++)
                    {
                        string propertyName = m_dataProvider.PropertyNames[i];
                        PropertySpec spec = new PropertySpec(propertyName, typeof(string), null, null);

                        spec.DefaultValue = "";
                        spec.Description = "";
                        // The index is stored in Tag so the get and set handlers can find this
                        // property's slot in m_properties.
                        spec.Tag = i;

                        bag.Properties.Add(spec);
                    }

                    // The bag's handlers must be attached before it goes to the grid, because the
                    // grid reads values as soon as it is given the object.
                    m_propertyGrid.SelectedObject = bag;

                    // Fills the list once at construction, using the query chosen above.
                    DoRefresh();
                }
            }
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager( typeof( DataProviderForm ) );
            this.m_listItemCollection = new Calbelia.UI.Extensions.SortableListView();
            this.m_columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.m_columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.m_columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.m_columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.m_itemListViewContextMenu = new System.Windows.Forms.ContextMenu();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.menuItem9 = new System.Windows.Forms.MenuItem();
            this.menuItem10 = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.m_groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_contentPanel = new System.Windows.Forms.Panel();
            this.m_actionsPanel = new System.Windows.Forms.Panel();
            this.m_tabControl1 = new System.Windows.Forms.TabControl();
            this.m_tabPage1 = new System.Windows.Forms.TabPage();
            this.m_xmlQuery = new Calbelia.StreamPoint.Monitor.CustomUI.XMLEditor();
            this.m_tabPage2 = new System.Windows.Forms.TabPage();
            this.m_addButton = new System.Windows.Forms.Button();
            this.m_propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.m_tabPage3 = new System.Windows.Forms.TabPage();
            this.m_splitter1 = new System.Windows.Forms.Splitter();
            this.m_mainMenu1 = new System.Windows.Forms.MainMenu();
            this.m_menuItem1 = new System.Windows.Forms.MenuItem();
            this.m_refreshMenuItem = new System.Windows.Forms.MenuItem();
            this.m_groupBox1.SuspendLayout();
            this.m_contentPanel.SuspendLayout();
            this.m_actionsPanel.SuspendLayout();
            this.m_tabControl1.SuspendLayout();
            this.m_tabPage1.SuspendLayout();
            this.m_tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_listItemCollection
            // 
            this.m_listItemCollection.AccessibleDescription = resources.GetString( "m_listItemCollection.AccessibleDescription" );
            this.m_listItemCollection.AccessibleName = resources.GetString( "m_listItemCollection.AccessibleName" );
            this.m_listItemCollection.Alignment = ( (System.Windows.Forms.ListViewAlignment)( resources.GetObject( "m_listItemCollection.Alignment" ) ) );
            this.m_listItemCollection.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "m_listItemCollection.Anchor" ) ) );
            this.m_listItemCollection.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "m_listItemCollection.BackgroundImage" ) ) );
            this.m_listItemCollection.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
                                                                                                      this.m_columnHeader1,
                                                                                                      this.m_columnHeader2,
                                                                                                      this.m_columnHeader3,
                                                                                                      this.m_columnHeader4} );
            this.m_listItemCollection.ContextMenu = this.m_itemListViewContextMenu;
            this.m_listItemCollection.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "m_listItemCollection.Dock" ) ) );
            this.m_listItemCollection.Enabled = ( (bool)( resources.GetObject( "m_listItemCollection.Enabled" ) ) );
            this.m_listItemCollection.Font = ( (System.Drawing.Font)( resources.GetObject( "m_listItemCollection.Font" ) ) );
            this.m_listItemCollection.FullRowSelect = true;
            this.m_listItemCollection.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "m_listItemCollection.ImeMode" ) ) );
            this.m_listItemCollection.LabelWrap = ( (bool)( resources.GetObject( "m_listItemCollection.LabelWrap" ) ) );
            this.m_listItemCollection.Location = ( (System.Drawing.Point)( resources.GetObject( "m_listItemCollection.Location" ) ) );
            this.m_listItemCollection.MultiSelect = false;
            this.m_listItemCollection.Name = "m_listItemCollection";
            this.m_listItemCollection.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "m_listItemCollection.RightToLeft" ) ) );
            this.m_listItemCollection.Size = ( (System.Drawing.Size)( resources.GetObject( "m_listItemCollection.Size" ) ) );
            this.m_listItemCollection.TabIndex = ( (int)( resources.GetObject( "m_listItemCollection.TabIndex" ) ) );
            this.m_listItemCollection.Text = resources.GetString( "m_listItemCollection.Text" );
            this.m_listItemCollection.View = System.Windows.Forms.View.Details;
            this.m_listItemCollection.Visible = ( (bool)( resources.GetObject( "m_listItemCollection.Visible" ) ) );
            this.m_listItemCollection.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.OnListViewColumnClick);
            // 
            // m_columnHeader1
            // 
            this.m_columnHeader1.Text = resources.GetString( "m_columnHeader1.Text" );
            this.m_columnHeader1.TextAlign = ( (System.Windows.Forms.HorizontalAlignment)( resources.GetObject( "m_columnHeader1.TextAlign" ) ) );
            this.m_columnHeader1.Width = ( (int)( resources.GetObject( "m_columnHeader1.Width" ) ) );
            // 
            // m_columnHeader2
            // 
            this.m_columnHeader2.Text = resources.GetString( "m_columnHeader2.Text" );
            this.m_columnHeader2.TextAlign = ( (System.Windows.Forms.HorizontalAlignment)( resources.GetObject( "m_columnHeader2.TextAlign" ) ) );
            this.m_columnHeader2.Width = ( (int)( resources.GetObject( "m_columnHeader2.Width" ) ) );
            // 
            // m_columnHeader3
            // 
            this.m_columnHeader3.Text = resources.GetString( "m_columnHeader3.Text" );
            this.m_columnHeader3.TextAlign = ( (System.Windows.Forms.HorizontalAlignment)( resources.GetObject( "m_columnHeader3.TextAlign" ) ) );
            this.m_columnHeader3.Width = ( (int)( resources.GetObject( "m_columnHeader3.Width" ) ) );
            // 
            // m_columnHeader4
            // 
            this.m_columnHeader4.Text = resources.GetString( "m_columnHeader4.Text" );
            this.m_columnHeader4.TextAlign = ( (System.Windows.Forms.HorizontalAlignment)( resources.GetObject( "m_columnHeader4.TextAlign" ) ) );
            this.m_columnHeader4.Width = ( (int)( resources.GetObject( "m_columnHeader4.Width" ) ) );
            // 
            // m_itemListViewContextMenu
            // 
            this.m_itemListViewContextMenu.MenuItems.AddRange( new System.Windows.Forms.MenuItem[] {
                                                                                                       this.menuItem2} );
            this.m_itemListViewContextMenu.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "m_itemListViewContextMenu.RightToLeft" ) ) );
            // 
            // menuItem2
            // 
            this.menuItem2.Enabled = ( (bool)( resources.GetObject( "menuItem2.Enabled" ) ) );
            this.menuItem2.Index = 0;
            this.menuItem2.MenuItems.AddRange( new System.Windows.Forms.MenuItem[] {
                                                                                        this.menuItem3,
                                                                                        this.menuItem8,
                                                                                        this.menuItem9,
                                                                                        this.menuItem10,
                                                                                        this.menuItem6,
                                                                                        this.menuItem7} );
            this.menuItem2.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "menuItem2.Shortcut" ) ) );
            this.menuItem2.ShowShortcut = ( (bool)( resources.GetObject( "menuItem2.ShowShortcut" ) ) );
            this.menuItem2.Text = resources.GetString( "menuItem2.Text" );
            this.menuItem2.Visible = ( (bool)( resources.GetObject( "menuItem2.Visible" ) ) );
            // 
            // menuItem3
            // 
            this.menuItem3.Enabled = ( (bool)( resources.GetObject( "menuItem3.Enabled" ) ) );
            this.menuItem3.Index = 0;
            this.menuItem3.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "menuItem3.Shortcut" ) ) );
            this.menuItem3.ShowShortcut = ( (bool)( resources.GetObject( "menuItem3.ShowShortcut" ) ) );
            this.menuItem3.Text = resources.GetString( "menuItem3.Text" );
            this.menuItem3.Visible = ( (bool)( resources.GetObject( "menuItem3.Visible" ) ) );
            this.menuItem3.Click += new System.EventHandler(this.OnPlaySelectedItem);
            // 
            // menuItem8
            // 
            this.menuItem8.Enabled = ( (bool)( resources.GetObject( "menuItem8.Enabled" ) ) );
            this.menuItem8.Index = 1;
            this.menuItem8.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "menuItem8.Shortcut" ) ) );
            this.menuItem8.ShowShortcut = ( (bool)( resources.GetObject( "menuItem8.ShowShortcut" ) ) );
            this.menuItem8.Text = resources.GetString( "menuItem8.Text" );
            this.menuItem8.Visible = ( (bool)( resources.GetObject( "menuItem8.Visible" ) ) );
            this.menuItem8.Click += new System.EventHandler(this.OnPrevious);
            // 
            // menuItem9
            // 
            this.menuItem9.Enabled = ( (bool)( resources.GetObject( "menuItem9.Enabled" ) ) );
            this.menuItem9.Index = 2;
            this.menuItem9.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "menuItem9.Shortcut" ) ) );
            this.menuItem9.ShowShortcut = ( (bool)( resources.GetObject( "menuItem9.ShowShortcut" ) ) );
            this.menuItem9.Text = resources.GetString( "menuItem9.Text" );
            this.menuItem9.Visible = ( (bool)( resources.GetObject( "menuItem9.Visible" ) ) );
            this.menuItem9.Click += new System.EventHandler(this.OnNext);
            // 
            // menuItem10
            // 
            this.menuItem10.Enabled = ( (bool)( resources.GetObject( "menuItem10.Enabled" ) ) );
            this.menuItem10.Index = 3;
            this.menuItem10.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "menuItem10.Shortcut" ) ) );
            this.menuItem10.ShowShortcut = ( (bool)( resources.GetObject( "menuItem10.ShowShortcut" ) ) );
            this.menuItem10.Text = resources.GetString( "menuItem10.Text" );
            this.menuItem10.Visible = ( (bool)( resources.GetObject( "menuItem10.Visible" ) ) );
            // 
            // menuItem6
            // 
            this.menuItem6.Enabled = ( (bool)( resources.GetObject( "menuItem6.Enabled" ) ) );
            this.menuItem6.Index = 4;
            this.menuItem6.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "menuItem6.Shortcut" ) ) );
            this.menuItem6.ShowShortcut = ( (bool)( resources.GetObject( "menuItem6.ShowShortcut" ) ) );
            this.menuItem6.Text = resources.GetString( "menuItem6.Text" );
            this.menuItem6.Visible = ( (bool)( resources.GetObject( "menuItem6.Visible" ) ) );
            this.menuItem6.Click += new System.EventHandler(this.OnClearRepository);
            // 
            // menuItem7
            // 
            this.menuItem7.Enabled = ( (bool)( resources.GetObject( "menuItem7.Enabled" ) ) );
            this.menuItem7.Index = 5;
            this.menuItem7.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "menuItem7.Shortcut" ) ) );
            this.menuItem7.ShowShortcut = ( (bool)( resources.GetObject( "menuItem7.ShowShortcut" ) ) );
            this.menuItem7.Text = resources.GetString( "menuItem7.Text" );
            this.menuItem7.Visible = ( (bool)( resources.GetObject( "menuItem7.Visible" ) ) );
            this.menuItem7.Click += new System.EventHandler(this.OnUpdateWithRepository);
            // 
            // m_groupBox1
            // 
            this.m_groupBox1.AccessibleDescription = resources.GetString( "m_groupBox1.AccessibleDescription" );
            this.m_groupBox1.AccessibleName = resources.GetString( "m_groupBox1.AccessibleName" );
            this.m_groupBox1.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "m_groupBox1.Anchor" ) ) );
            this.m_groupBox1.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "m_groupBox1.BackgroundImage" ) ) );
            this.m_groupBox1.Controls.Add( this.m_listItemCollection );
            this.m_groupBox1.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "m_groupBox1.Dock" ) ) );
            this.m_groupBox1.Enabled = ( (bool)( resources.GetObject( "m_groupBox1.Enabled" ) ) );
            this.m_groupBox1.Font = ( (System.Drawing.Font)( resources.GetObject( "m_groupBox1.Font" ) ) );
            this.m_groupBox1.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "m_groupBox1.ImeMode" ) ) );
            this.m_groupBox1.Location = ( (System.Drawing.Point)( resources.GetObject( "m_groupBox1.Location" ) ) );
            this.m_groupBox1.Name = "m_groupBox1";
            this.m_groupBox1.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "m_groupBox1.RightToLeft" ) ) );
            this.m_groupBox1.Size = ( (System.Drawing.Size)( resources.GetObject( "m_groupBox1.Size" ) ) );
            this.m_groupBox1.TabIndex = ( (int)( resources.GetObject( "m_groupBox1.TabIndex" ) ) );
            this.m_groupBox1.TabStop = false;
            this.m_groupBox1.Text = resources.GetString( "m_groupBox1.Text" );
            this.m_groupBox1.Visible = ( (bool)( resources.GetObject( "m_groupBox1.Visible" ) ) );
            // 
            // m_contentPanel
            // 
            this.m_contentPanel.AccessibleDescription = resources.GetString( "m_contentPanel.AccessibleDescription" );
            this.m_contentPanel.AccessibleName = resources.GetString( "m_contentPanel.AccessibleName" );
            this.m_contentPanel.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "m_contentPanel.Anchor" ) ) );
            this.m_contentPanel.AutoScroll = ( (bool)( resources.GetObject( "m_contentPanel.AutoScroll" ) ) );
            this.m_contentPanel.AutoScrollMargin = ( (System.Drawing.Size)( resources.GetObject( "m_contentPanel.AutoScrollMargin" ) ) );
            this.m_contentPanel.AutoScrollMinSize = ( (System.Drawing.Size)( resources.GetObject( "m_contentPanel.AutoScrollMinSize" ) ) );
            this.m_contentPanel.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "m_contentPanel.BackgroundImage" ) ) );
            this.m_contentPanel.Controls.Add( this.m_groupBox1 );
            this.m_contentPanel.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "m_contentPanel.Dock" ) ) );
            this.m_contentPanel.Enabled = ( (bool)( resources.GetObject( "m_contentPanel.Enabled" ) ) );
            this.m_contentPanel.Font = ( (System.Drawing.Font)( resources.GetObject( "m_contentPanel.Font" ) ) );
            this.m_contentPanel.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "m_contentPanel.ImeMode" ) ) );
            this.m_contentPanel.Location = ( (System.Drawing.Point)( resources.GetObject( "m_contentPanel.Location" ) ) );
            this.m_contentPanel.Name = "m_contentPanel";
            this.m_contentPanel.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "m_contentPanel.RightToLeft" ) ) );
            this.m_contentPanel.Size = ( (System.Drawing.Size)( resources.GetObject( "m_contentPanel.Size" ) ) );
            this.m_contentPanel.TabIndex = ( (int)( resources.GetObject( "m_contentPanel.TabIndex" ) ) );
            this.m_contentPanel.Text = resources.GetString( "m_contentPanel.Text" );
            this.m_contentPanel.Visible = ( (bool)( resources.GetObject( "m_contentPanel.Visible" ) ) );
            // 
            // m_actionsPanel
            // 
            this.m_actionsPanel.AccessibleDescription = resources.GetString( "m_actionsPanel.AccessibleDescription" );
            this.m_actionsPanel.AccessibleName = resources.GetString( "m_actionsPanel.AccessibleName" );
            this.m_actionsPanel.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "m_actionsPanel.Anchor" ) ) );
            this.m_actionsPanel.AutoScroll = ( (bool)( resources.GetObject( "m_actionsPanel.AutoScroll" ) ) );
            this.m_actionsPanel.AutoScrollMargin = ( (System.Drawing.Size)( resources.GetObject( "m_actionsPanel.AutoScrollMargin" ) ) );
            this.m_actionsPanel.AutoScrollMinSize = ( (System.Drawing.Size)( resources.GetObject( "m_actionsPanel.AutoScrollMinSize" ) ) );
            this.m_actionsPanel.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "m_actionsPanel.BackgroundImage" ) ) );
            this.m_actionsPanel.Controls.Add( this.m_tabControl1 );
            this.m_actionsPanel.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "m_actionsPanel.Dock" ) ) );
            this.m_actionsPanel.Enabled = ( (bool)( resources.GetObject( "m_actionsPanel.Enabled" ) ) );
            this.m_actionsPanel.Font = ( (System.Drawing.Font)( resources.GetObject( "m_actionsPanel.Font" ) ) );
            this.m_actionsPanel.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "m_actionsPanel.ImeMode" ) ) );
            this.m_actionsPanel.Location = ( (System.Drawing.Point)( resources.GetObject( "m_actionsPanel.Location" ) ) );
            this.m_actionsPanel.Name = "m_actionsPanel";
            this.m_actionsPanel.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "m_actionsPanel.RightToLeft" ) ) );
            this.m_actionsPanel.Size = ( (System.Drawing.Size)( resources.GetObject( "m_actionsPanel.Size" ) ) );
            this.m_actionsPanel.TabIndex = ( (int)( resources.GetObject( "m_actionsPanel.TabIndex" ) ) );
            this.m_actionsPanel.Text = resources.GetString( "m_actionsPanel.Text" );
            this.m_actionsPanel.Visible = ( (bool)( resources.GetObject( "m_actionsPanel.Visible" ) ) );
            // 
            // m_tabControl1
            // 
            this.m_tabControl1.AccessibleDescription = resources.GetString( "m_tabControl1.AccessibleDescription" );
            this.m_tabControl1.AccessibleName = resources.GetString( "m_tabControl1.AccessibleName" );
            this.m_tabControl1.Alignment = ( (System.Windows.Forms.TabAlignment)( resources.GetObject( "m_tabControl1.Alignment" ) ) );
            this.m_tabControl1.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "m_tabControl1.Anchor" ) ) );
            this.m_tabControl1.Appearance = ( (System.Windows.Forms.TabAppearance)( resources.GetObject( "m_tabControl1.Appearance" ) ) );
            this.m_tabControl1.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "m_tabControl1.BackgroundImage" ) ) );
            this.m_tabControl1.Controls.Add( this.m_tabPage1 );
            this.m_tabControl1.Controls.Add( this.m_tabPage2 );
            this.m_tabControl1.Controls.Add( this.m_tabPage3 );
            this.m_tabControl1.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "m_tabControl1.Dock" ) ) );
            this.m_tabControl1.Enabled = ( (bool)( resources.GetObject( "m_tabControl1.Enabled" ) ) );
            this.m_tabControl1.Font = ( (System.Drawing.Font)( resources.GetObject( "m_tabControl1.Font" ) ) );
            this.m_tabControl1.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "m_tabControl1.ImeMode" ) ) );
            this.m_tabControl1.ItemSize = ( (System.Drawing.Size)( resources.GetObject( "m_tabControl1.ItemSize" ) ) );
            this.m_tabControl1.Location = ( (System.Drawing.Point)( resources.GetObject( "m_tabControl1.Location" ) ) );
            this.m_tabControl1.Name = "m_tabControl1";
            this.m_tabControl1.Padding = ( (System.Drawing.Point)( resources.GetObject( "m_tabControl1.Padding" ) ) );
            this.m_tabControl1.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "m_tabControl1.RightToLeft" ) ) );
            this.m_tabControl1.SelectedIndex = 0;
            this.m_tabControl1.ShowToolTips = ( (bool)( resources.GetObject( "m_tabControl1.ShowToolTips" ) ) );
            this.m_tabControl1.Size = ( (System.Drawing.Size)( resources.GetObject( "m_tabControl1.Size" ) ) );
            this.m_tabControl1.TabIndex = ( (int)( resources.GetObject( "m_tabControl1.TabIndex" ) ) );
            this.m_tabControl1.Text = resources.GetString( "m_tabControl1.Text" );
            this.m_tabControl1.Visible = ( (bool)( resources.GetObject( "m_tabControl1.Visible" ) ) );
            // 
            // m_tabPage1
            // 
            this.m_tabPage1.AccessibleDescription = resources.GetString( "m_tabPage1.AccessibleDescription" );
            this.m_tabPage1.AccessibleName = resources.GetString( "m_tabPage1.AccessibleName" );
            this.m_tabPage1.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "m_tabPage1.Anchor" ) ) );
            this.m_tabPage1.AutoScroll = ( (bool)( resources.GetObject( "m_tabPage1.AutoScroll" ) ) );
            this.m_tabPage1.AutoScrollMargin = ( (System.Drawing.Size)( resources.GetObject( "m_tabPage1.AutoScrollMargin" ) ) );
            this.m_tabPage1.AutoScrollMinSize = ( (System.Drawing.Size)( resources.GetObject( "m_tabPage1.AutoScrollMinSize" ) ) );
            this.m_tabPage1.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "m_tabPage1.BackgroundImage" ) ) );
            this.m_tabPage1.Controls.Add( this.m_xmlQuery );
            this.m_tabPage1.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "m_tabPage1.Dock" ) ) );
            this.m_tabPage1.Enabled = ( (bool)( resources.GetObject( "m_tabPage1.Enabled" ) ) );
            this.m_tabPage1.Font = ( (System.Drawing.Font)( resources.GetObject( "m_tabPage1.Font" ) ) );
            this.m_tabPage1.ImageIndex = ( (int)( resources.GetObject( "m_tabPage1.ImageIndex" ) ) );
            this.m_tabPage1.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "m_tabPage1.ImeMode" ) ) );
            this.m_tabPage1.Location = ( (System.Drawing.Point)( resources.GetObject( "m_tabPage1.Location" ) ) );
            this.m_tabPage1.Name = "m_tabPage1";
            this.m_tabPage1.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "m_tabPage1.RightToLeft" ) ) );
            this.m_tabPage1.Size = ( (System.Drawing.Size)( resources.GetObject( "m_tabPage1.Size" ) ) );
            this.m_tabPage1.TabIndex = ( (int)( resources.GetObject( "m_tabPage1.TabIndex" ) ) );
            this.m_tabPage1.Text = resources.GetString( "m_tabPage1.Text" );
            this.m_tabPage1.ToolTipText = resources.GetString( "m_tabPage1.ToolTipText" );
            this.m_tabPage1.Visible = ( (bool)( resources.GetObject( "m_tabPage1.Visible" ) ) );
            // 
            // m_xmlQuery
            // 
            this.m_xmlQuery.AccessibleDescription = resources.GetString( "m_xmlQuery.AccessibleDescription" );
            this.m_xmlQuery.AccessibleName = resources.GetString( "m_xmlQuery.AccessibleName" );
            this.m_xmlQuery.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "m_xmlQuery.Anchor" ) ) );
            this.m_xmlQuery.AutoScroll = ( (bool)( resources.GetObject( "m_xmlQuery.AutoScroll" ) ) );
            this.m_xmlQuery.AutoScrollMargin = ( (System.Drawing.Size)( resources.GetObject( "m_xmlQuery.AutoScrollMargin" ) ) );
            this.m_xmlQuery.AutoScrollMinSize = ( (System.Drawing.Size)( resources.GetObject( "m_xmlQuery.AutoScrollMinSize" ) ) );
            this.m_xmlQuery.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "m_xmlQuery.BackgroundImage" ) ) );
            this.m_xmlQuery.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "m_xmlQuery.Dock" ) ) );
            this.m_xmlQuery.DockPadding.All = 4;
            this.m_xmlQuery.Enabled = ( (bool)( resources.GetObject( "m_xmlQuery.Enabled" ) ) );
            this.m_xmlQuery.Font = ( (System.Drawing.Font)( resources.GetObject( "m_xmlQuery.Font" ) ) );
            this.m_xmlQuery.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "m_xmlQuery.ImeMode" ) ) );
            this.m_xmlQuery.Location = ( (System.Drawing.Point)( resources.GetObject( "m_xmlQuery.Location" ) ) );
            this.m_xmlQuery.Name = "m_xmlQuery";
            this.m_xmlQuery.OuterXml = "";
            this.m_xmlQuery.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "m_xmlQuery.RightToLeft" ) ) );
            this.m_xmlQuery.Size = ( (System.Drawing.Size)( resources.GetObject( "m_xmlQuery.Size" ) ) );
            this.m_xmlQuery.TabIndex = ( (int)( resources.GetObject( "m_xmlQuery.TabIndex" ) ) );
            this.m_xmlQuery.Visible = ( (bool)( resources.GetObject( "m_xmlQuery.Visible" ) ) );
            // 
            // m_tabPage2
            // 
            this.m_tabPage2.AccessibleDescription = resources.GetString( "m_tabPage2.AccessibleDescription" );
            this.m_tabPage2.AccessibleName = resources.GetString( "m_tabPage2.AccessibleName" );
            this.m_tabPage2.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "m_tabPage2.Anchor" ) ) );
            this.m_tabPage2.AutoScroll = ( (bool)( resources.GetObject( "m_tabPage2.AutoScroll" ) ) );
            this.m_tabPage2.AutoScrollMargin = ( (System.Drawing.Size)( resources.GetObject( "m_tabPage2.AutoScrollMargin" ) ) );
            this.m_tabPage2.AutoScrollMinSize = ( (System.Drawing.Size)( resources.GetObject( "m_tabPage2.AutoScrollMinSize" ) ) );
            this.m_tabPage2.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "m_tabPage2.BackgroundImage" ) ) );
            this.m_tabPage2.Controls.Add( this.m_addButton );
            this.m_tabPage2.Controls.Add( this.m_propertyGrid );
            this.m_tabPage2.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "m_tabPage2.Dock" ) ) );
            this.m_tabPage2.Enabled = ( (bool)( resources.GetObject( "m_tabPage2.Enabled" ) ) );
            this.m_tabPage2.Font = ( (System.Drawing.Font)( resources.GetObject( "m_tabPage2.Font" ) ) );
            this.m_tabPage2.ImageIndex = ( (int)( resources.GetObject( "m_tabPage2.ImageIndex" ) ) );
            this.m_tabPage2.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "m_tabPage2.ImeMode" ) ) );
            this.m_tabPage2.Location = ( (System.Drawing.Point)( resources.GetObject( "m_tabPage2.Location" ) ) );
            this.m_tabPage2.Name = "m_tabPage2";
            this.m_tabPage2.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "m_tabPage2.RightToLeft" ) ) );
            this.m_tabPage2.Size = ( (System.Drawing.Size)( resources.GetObject( "m_tabPage2.Size" ) ) );
            this.m_tabPage2.TabIndex = ( (int)( resources.GetObject( "m_tabPage2.TabIndex" ) ) );
            this.m_tabPage2.Text = resources.GetString( "m_tabPage2.Text" );
            this.m_tabPage2.ToolTipText = resources.GetString( "m_tabPage2.ToolTipText" );
            this.m_tabPage2.Visible = ( (bool)( resources.GetObject( "m_tabPage2.Visible" ) ) );
            // 
            // m_addButton
            // 
            this.m_addButton.AccessibleDescription = resources.GetString( "m_addButton.AccessibleDescription" );
            this.m_addButton.AccessibleName = resources.GetString( "m_addButton.AccessibleName" );
            this.m_addButton.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "m_addButton.Anchor" ) ) );
            this.m_addButton.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "m_addButton.BackgroundImage" ) ) );
            this.m_addButton.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "m_addButton.Dock" ) ) );
            this.m_addButton.Enabled = ( (bool)( resources.GetObject( "m_addButton.Enabled" ) ) );
            this.m_addButton.FlatStyle = ( (System.Windows.Forms.FlatStyle)( resources.GetObject( "m_addButton.FlatStyle" ) ) );
            this.m_addButton.Font = ( (System.Drawing.Font)( resources.GetObject( "m_addButton.Font" ) ) );
            this.m_addButton.Image = ( (System.Drawing.Image)( resources.GetObject( "m_addButton.Image" ) ) );
            this.m_addButton.ImageAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "m_addButton.ImageAlign" ) ) );
            this.m_addButton.ImageIndex = ( (int)( resources.GetObject( "m_addButton.ImageIndex" ) ) );
            this.m_addButton.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "m_addButton.ImeMode" ) ) );
            this.m_addButton.Location = ( (System.Drawing.Point)( resources.GetObject( "m_addButton.Location" ) ) );
            this.m_addButton.Name = "m_addButton";
            this.m_addButton.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "m_addButton.RightToLeft" ) ) );
            this.m_addButton.Size = ( (System.Drawing.Size)( resources.GetObject( "m_addButton.Size" ) ) );
            this.m_addButton.TabIndex = ( (int)( resources.GetObject( "m_addButton.TabIndex" ) ) );
            this.m_addButton.Text = resources.GetString( "m_addButton.Text" );
            this.m_addButton.TextAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "m_addButton.TextAlign" ) ) );
            this.m_addButton.Visible = ( (bool)( resources.GetObject( "m_addButton.Visible" ) ) );
            this.m_addButton.Click += new System.EventHandler(this.OnAdd);
            // 
            // m_propertyGrid
            // 
            this.m_propertyGrid.AccessibleDescription = resources.GetString( "m_propertyGrid.AccessibleDescription" );
            this.m_propertyGrid.AccessibleName = resources.GetString( "m_propertyGrid.AccessibleName" );
            this.m_propertyGrid.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "m_propertyGrid.Anchor" ) ) );
            this.m_propertyGrid.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "m_propertyGrid.BackgroundImage" ) ) );
            this.m_propertyGrid.CommandsVisibleIfAvailable = true;
            this.m_propertyGrid.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "m_propertyGrid.Dock" ) ) );
            this.m_propertyGrid.Enabled = ( (bool)( resources.GetObject( "m_propertyGrid.Enabled" ) ) );
            this.m_propertyGrid.Font = ( (System.Drawing.Font)( resources.GetObject( "m_propertyGrid.Font" ) ) );
            this.m_propertyGrid.HelpVisible = ( (bool)( resources.GetObject( "m_propertyGrid.HelpVisible" ) ) );
            this.m_propertyGrid.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "m_propertyGrid.ImeMode" ) ) );
            this.m_propertyGrid.LargeButtons = false;
            this.m_propertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.m_propertyGrid.Location = ( (System.Drawing.Point)( resources.GetObject( "m_propertyGrid.Location" ) ) );
            this.m_propertyGrid.Name = "m_propertyGrid";
            this.m_propertyGrid.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.m_propertyGrid.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "m_propertyGrid.RightToLeft" ) ) );
            this.m_propertyGrid.Size = ( (System.Drawing.Size)( resources.GetObject( "m_propertyGrid.Size" ) ) );
            this.m_propertyGrid.TabIndex = ( (int)( resources.GetObject( "m_propertyGrid.TabIndex" ) ) );
            this.m_propertyGrid.Text = resources.GetString( "m_propertyGrid.Text" );
            this.m_propertyGrid.ToolbarVisible = false;
            this.m_propertyGrid.ViewBackColor = System.Drawing.SystemColors.Window;
            this.m_propertyGrid.ViewForeColor = System.Drawing.SystemColors.WindowText;
            this.m_propertyGrid.Visible = ( (bool)( resources.GetObject( "m_propertyGrid.Visible" ) ) );
            // 
            // m_tabPage3
            // 
            this.m_tabPage3.AccessibleDescription = resources.GetString( "m_tabPage3.AccessibleDescription" );
            this.m_tabPage3.AccessibleName = resources.GetString( "m_tabPage3.AccessibleName" );
            this.m_tabPage3.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "m_tabPage3.Anchor" ) ) );
            this.m_tabPage3.AutoScroll = ( (bool)( resources.GetObject( "m_tabPage3.AutoScroll" ) ) );
            this.m_tabPage3.AutoScrollMargin = ( (System.Drawing.Size)( resources.GetObject( "m_tabPage3.AutoScrollMargin" ) ) );
            this.m_tabPage3.AutoScrollMinSize = ( (System.Drawing.Size)( resources.GetObject( "m_tabPage3.AutoScrollMinSize" ) ) );
            this.m_tabPage3.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "m_tabPage3.BackgroundImage" ) ) );
            this.m_tabPage3.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "m_tabPage3.Dock" ) ) );
            this.m_tabPage3.Enabled = ( (bool)( resources.GetObject( "m_tabPage3.Enabled" ) ) );
            this.m_tabPage3.Font = ( (System.Drawing.Font)( resources.GetObject( "m_tabPage3.Font" ) ) );
            this.m_tabPage3.ImageIndex = ( (int)( resources.GetObject( "m_tabPage3.ImageIndex" ) ) );
            this.m_tabPage3.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "m_tabPage3.ImeMode" ) ) );
            this.m_tabPage3.Location = ( (System.Drawing.Point)( resources.GetObject( "m_tabPage3.Location" ) ) );
            this.m_tabPage3.Name = "m_tabPage3";
            this.m_tabPage3.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "m_tabPage3.RightToLeft" ) ) );
            this.m_tabPage3.Size = ( (System.Drawing.Size)( resources.GetObject( "m_tabPage3.Size" ) ) );
            this.m_tabPage3.TabIndex = ( (int)( resources.GetObject( "m_tabPage3.TabIndex" ) ) );
            this.m_tabPage3.Text = resources.GetString( "m_tabPage3.Text" );
            this.m_tabPage3.ToolTipText = resources.GetString( "m_tabPage3.ToolTipText" );
            this.m_tabPage3.Visible = ( (bool)( resources.GetObject( "m_tabPage3.Visible" ) ) );
            // 
            // m_splitter1
            // 
            this.m_splitter1.AccessibleDescription = resources.GetString( "m_splitter1.AccessibleDescription" );
            this.m_splitter1.AccessibleName = resources.GetString( "m_splitter1.AccessibleName" );
            this.m_splitter1.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "m_splitter1.Anchor" ) ) );
            this.m_splitter1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.m_splitter1.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "m_splitter1.BackgroundImage" ) ) );
            this.m_splitter1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_splitter1.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "m_splitter1.Dock" ) ) );
            this.m_splitter1.Enabled = ( (bool)( resources.GetObject( "m_splitter1.Enabled" ) ) );
            this.m_splitter1.Font = ( (System.Drawing.Font)( resources.GetObject( "m_splitter1.Font" ) ) );
            this.m_splitter1.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "m_splitter1.ImeMode" ) ) );
            this.m_splitter1.Location = ( (System.Drawing.Point)( resources.GetObject( "m_splitter1.Location" ) ) );
            this.m_splitter1.MinExtra = ( (int)( resources.GetObject( "m_splitter1.MinExtra" ) ) );
            this.m_splitter1.MinSize = ( (int)( resources.GetObject( "m_splitter1.MinSize" ) ) );
            this.m_splitter1.Name = "m_splitter1";
            this.m_splitter1.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "m_splitter1.RightToLeft" ) ) );
            this.m_splitter1.Size = ( (System.Drawing.Size)( resources.GetObject( "m_splitter1.Size" ) ) );
            this.m_splitter1.TabIndex = ( (int)( resources.GetObject( "m_splitter1.TabIndex" ) ) );
            this.m_splitter1.TabStop = false;
            this.m_splitter1.Visible = ( (bool)( resources.GetObject( "m_splitter1.Visible" ) ) );
            // 
            // m_mainMenu1
            // 
            this.m_mainMenu1.MenuItems.AddRange( new System.Windows.Forms.MenuItem[] {
                                                                                         this.m_menuItem1} );
            this.m_mainMenu1.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "m_mainMenu1.RightToLeft" ) ) );
            // 
            // m_menuItem1
            // 
            this.m_menuItem1.Enabled = ( (bool)( resources.GetObject( "m_menuItem1.Enabled" ) ) );
            this.m_menuItem1.Index = 0;
            this.m_menuItem1.MenuItems.AddRange( new System.Windows.Forms.MenuItem[] {
                                                                                         this.m_refreshMenuItem} );
            this.m_menuItem1.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "m_menuItem1.Shortcut" ) ) );
            this.m_menuItem1.ShowShortcut = ( (bool)( resources.GetObject( "m_menuItem1.ShowShortcut" ) ) );
            this.m_menuItem1.Text = resources.GetString( "m_menuItem1.Text" );
            this.m_menuItem1.Visible = ( (bool)( resources.GetObject( "m_menuItem1.Visible" ) ) );
            // 
            // m_refreshMenuItem
            // 
            this.m_refreshMenuItem.Enabled = ( (bool)( resources.GetObject( "m_refreshMenuItem.Enabled" ) ) );
            this.m_refreshMenuItem.Index = 0;
            this.m_refreshMenuItem.Shortcut = ( (System.Windows.Forms.Shortcut)( resources.GetObject( "m_refreshMenuItem.Shortcut" ) ) );
            this.m_refreshMenuItem.ShowShortcut = ( (bool)( resources.GetObject( "m_refreshMenuItem.ShowShortcut" ) ) );
            this.m_refreshMenuItem.Text = resources.GetString( "m_refreshMenuItem.Text" );
            this.m_refreshMenuItem.Visible = ( (bool)( resources.GetObject( "m_refreshMenuItem.Visible" ) ) );
            this.m_refreshMenuItem.Click += new System.EventHandler(this.OnRefresh);
            // 
            // DataProviderForm
            // 
            this.AccessibleDescription = resources.GetString( "$this.AccessibleDescription" );
            this.AccessibleName = resources.GetString( "$this.AccessibleName" );
            this.AutoScaleBaseSize = ( (System.Drawing.Size)( resources.GetObject( "$this.AutoScaleBaseSize" ) ) );
            this.AutoScroll = ( (bool)( resources.GetObject( "$this.AutoScroll" ) ) );
            this.AutoScrollMargin = ( (System.Drawing.Size)( resources.GetObject( "$this.AutoScrollMargin" ) ) );
            this.AutoScrollMinSize = ( (System.Drawing.Size)( resources.GetObject( "$this.AutoScrollMinSize" ) ) );
            this.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "$this.BackgroundImage" ) ) );
            this.ClientSize = ( (System.Drawing.Size)( resources.GetObject( "$this.ClientSize" ) ) );
            this.Controls.Add( this.m_contentPanel );
            this.Controls.Add( this.m_splitter1 );
            this.Controls.Add( this.m_actionsPanel );
            this.Enabled = ( (bool)( resources.GetObject( "$this.Enabled" ) ) );
            this.Font = ( (System.Drawing.Font)( resources.GetObject( "$this.Font" ) ) );
            this.Icon = ( (System.Drawing.Icon)( resources.GetObject( "$this.Icon" ) ) );
            this.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "$this.ImeMode" ) ) );
            this.Location = ( (System.Drawing.Point)( resources.GetObject( "$this.Location" ) ) );
            this.MaximumSize = ( (System.Drawing.Size)( resources.GetObject( "$this.MaximumSize" ) ) );
            this.Menu = this.m_mainMenu1;
            this.MinimumSize = ( (System.Drawing.Size)( resources.GetObject( "$this.MinimumSize" ) ) );
            this.Name = "DataProviderForm";
            this.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "$this.RightToLeft" ) ) );
            this.StartPosition = ( (System.Windows.Forms.FormStartPosition)( resources.GetObject( "$this.StartPosition" ) ) );
            this.Text = resources.GetString( "$this.Text" );
            this.m_groupBox1.ResumeLayout(false);
            this.m_contentPanel.ResumeLayout(false);
            this.m_actionsPanel.ResumeLayout(false);
            this.m_tabControl1.ResumeLayout(false);
            this.m_tabPage1.ResumeLayout(false);
            this.m_tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion


        #region Event Handlers

        private void OnGetPropertyValue(object sender, PropertySpecEventArgs e)
        {
            // Tag always holds the int index set in the constructor.
            int i = (int)e.Property.Tag;

            e.Value = m_properties[i];
        }

        private void OnSetPropertyValue(object sender, PropertySpecEventArgs e)
        {
            int i = (int)e.Property.Tag;

            m_properties[i] = (string)e.Value;
        }

        private void OnRefresh(object sender, EventArgs e)
        {
            DoRefresh();
        }

        private void OnAdd(object sender, EventArgs e)
        {
            throw new NotImplementedException(":(");
        }

        private void OnPlaySelectedItem(object sender, EventArgs e)
        {
            // MultiSelect is off, so at most one item can be selected.
            if (m_listItemCollection.SelectedItems.Count == 0)
            {
                return;
            }

            ListViewItem listItem = m_listItemCollection.SelectedItems[0];

            // Tag holds the handle stored by DoRefresh.
            IHandle item = listItem.Tag as IHandle;

            item.Process(StreamPoint.Source.Music.Engine.Commands.AppendToDJList.CommandId, MusicComponent.CommandManager, listItem.Index);
        }

        private void OnClearRepository(object sender, EventArgs e)
        {
            // The repository is cleared first so the refresh that follows shows the emptied state.
            MusicComponent.Repository.Clear();

            DoRefresh();
        }

        private void OnUpdateWithRepository(object sender, EventArgs e)
        {
            DoRefresh();
        }

        private void DoRefresh()
        {
            m_listItemCollection.Items.Clear();

            Xml.XmlVarDocument xmlDocument = new Xml.XmlVarDocument(null, m_xmlQuery.OuterXml);

            Query query = new Query(xmlDocument.GetVariable("Query/Text", string.Empty), xmlDocument.GetVariable("Query/Sort", string.Empty));

            IItemCollection itemCollection = m_dataProvider.SelectItems(query);

            foreach (IItem item in itemCollection)
            {
                ListViewItem listItem = null;

                foreach (string propertyName in m_dataProvider.PropertyNames)
                {
                    // The first property becomes the item Text and the rest become sub-items. This
                    // keeps SubItems[n] aligned with column n, which the comparer relies on.
                    if (listItem == null)
                    {
                        listItem = new ListViewItem();
                        // The handle is kept so context-menu commands can act on the underlying
                        // item.
                        listItem.Tag = item.Handle;
                        listItem.Text = item[propertyName];
                    }
                    else
                    {
                        listItem.SubItems.Add(item[propertyName]);
                    }
                }

                m_listItemCollection.Items.Add(listItem);
            }
        }

        private StreamPoint.Source.Music.Engine.Component MusicComponent
        {
            get
            {
                // Assumes the monitored source is the music component; any other source makes this
                // cast throw InvalidCastException.
                return (StreamPoint.Source.Music.Engine.Component)m_source;
            }
        }

        #endregion

        #region ListViewItemComparer Class
        private class ListViewItemComparer : IComparer
        {
            protected int m_column;
            protected SortOrder m_order;

            protected ListViewItemComparer()
            {
                m_column = 0;
                m_order = SortOrder.Ascending;
            }

            public ListViewItemComparer(int column, SortOrder order)
            {
                // Only Ascending or Descending is accepted; a list whose Sorting is None fails
                // this contract.
                Diagnostics.DesignByContract.Require.IsTrue((order == SortOrder.Ascending) | (order == SortOrder.Descending));

                m_column = column;
                m_order = order;
            }

            public virtual int Compare(object x, object y)
            {
                // The sign flips the string comparison for descending order.
                int order = (m_order == SortOrder.Ascending) ? 1 : -1;

                // A null Text sorts before any other string.
                return order * string.Compare(((ListViewItem)x).SubItems[m_column].Text, ((ListViewItem)y).SubItems[m_column].Text);
            }
        }

        private void OnListViewColumnClick(object sender, ColumnClickEventArgs e)
        {
            SortableListView listView = (SortableListView)sender;

            // The sort direction comes from the list's own Sorting property, not from repeated
            // clicks on the same column.
            listView.ListViewItemSorter = CreateListViewItemComparer(listView, e.Column);

            listView.Sort();
        }

        private ListViewItemComparer CreateListViewItemComparer(ListView listView, int column)
        {
            return new ListViewItemComparer(column, listView.Sorting);
        }
        #endregion
    }
}
