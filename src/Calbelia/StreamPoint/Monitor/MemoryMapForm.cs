/*
 * Shows a media remote device's virtual memory manager in one form: a tree rooted at a "Virtual
 * Memory" node, a property grid for the selected node, and two rich text boxes with hex dumps of
 * virtual and physical pages. Refresh walks every page the manager holds and appends a formatted
 * dump of each. The form passes itself as IMemoryDisplay to each tree node it creates, so the
 * nodes receive the display callbacks. For export, XSLT files found by climbing up from the
 * startup folder become converters kept in one name-sorted list. That list fills the "Display As"
 * submenu and the save dialog's filters. It also resolves the chosen converter, which turns an XML
 * snapshot of all pages into text.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Xsl;

using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Xml;
using Calbelia.StreamPoint.Device.Core;
using Calbelia.StreamPoint.Device.MediaRemote;
using Calbelia.StreamPoint.Device.Vmm;

namespace Calbelia.StreamPoint.Monitor
{
	internal class MemoryMapForm : DeviceForm, IMemoryDisplay
	{
		private System.Windows.Forms.Splitter m_splitter1;
		private System.Windows.Forms.Panel m_propertiesPanel;
		private System.Windows.Forms.TextBox txtProperties;
		private System.Windows.Forms.Splitter m_splitter2;
		private System.Windows.Forms.MainMenu mnuMerged;
		private System.Windows.Forms.MenuItem m_menuItem1;
		private System.Windows.Forms.MenuItem m_refreshMenuItem;
		private System.Windows.Forms.TreeView trvObjectTree;
		private System.Windows.Forms.ContextMenu ctxMenu;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.MenuItem mnuNewResourceText;
		private System.Windows.Forms.MenuItem mnuNewResourceBitmap;
		private System.Windows.Forms.MenuItem mnuNewResourceData;
		private System.Windows.Forms.PropertyGrid m_propertyGrid;
		private System.Windows.Forms.MenuItem mnuNewResourceInt;
		private System.Windows.Forms.MenuItem mnuNewResourceLong;
		private System.Windows.Forms.MenuItem mnuString;
		private System.Windows.Forms.MenuItem mnuStringLong;
		private System.Windows.Forms.MenuItem mnuClear;
		private System.Windows.Forms.Panel pnlNavigation;
		private System.Windows.Forms.Splitter splitter3;
		private System.Windows.Forms.MenuItem mnuMemorySave;
		private System.Windows.Forms.MenuItem mnuDisplayAs;
		private System.Windows.Forms.RichTextBox m_rtbVirtualMemory;
		private System.Windows.Forms.Label m_label1;
		private System.Windows.Forms.Panel m_pnlVirtualMemory;
		private System.Windows.Forms.Panel pnlMemoryDump;
		private System.Windows.Forms.Panel m_pnlDump;
		private System.Windows.Forms.Splitter splitter4;
		private System.Windows.Forms.Panel m_pnlPhysicalMemory;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.RichTextBox m_rtbPhysicalMemory;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.Label labelWait;
		/// <summary>
		/// Created on the first expansion and appended to on every later one, so expanding a node
		/// again adds its children a second time; ResetUI does not empty it.
		/// </summary>
		private System.Collections.ArrayList m_childNodesCollection;

		#region Constructor
		/// <summary>
		/// Used only by the forms designer; the device-aware constructor below is the one that
		/// builds a working form.
		/// </summary>
		private MemoryMapForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// InitializeComponent must run first so the tree and menus exist before ResetUI adds the
		/// root node and converter items are appended.
		/// </summary>
		public MemoryMapForm(IStreamPoint streamPoint, IDevice device) : base(streamPoint, device)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Resource information from the dll
			Assembly assembly = GetType().Assembly;
			ResourceManager resources = new ResourceManager(GetType());
			Icon icon = (Icon) resources.GetObject("ObjectIndexTable.ico");

			// Clear all content and graphic display
			ResetUI();

			// When no converter folder is found, EnumerateXsltConverters has already reported the
			// error and the "Display As" submenu stays empty.
			SortedList converters = EnumerateXsltConverters();
			if (converters == null)
				return;
			foreach (MemoryXsltConverter memoryConverter in converters.Values)
			{
				// The item text is the converter name, which OnDisplayAs_Click later uses as the
				// key to find the converter again.
				MenuItem item = new MenuItem(memoryConverter.Name);
				item.Click += new System.EventHandler(this.OnDisplayAs_Click);
				this.mnuDisplayAs.MenuItems.Add(item);
			}
		}
		#endregion

		#region Destructors
		protected override void Dispose(bool disposing)
		{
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
			ResourceManager resources = new ResourceManager(typeof(MemoryMapForm));
			this.trvObjectTree = new System.Windows.Forms.TreeView();
			this.ctxMenu = new System.Windows.Forms.ContextMenu();
			this.m_splitter1 = new System.Windows.Forms.Splitter();
			this.m_propertiesPanel = new System.Windows.Forms.Panel();
			this.m_propertyGrid = new System.Windows.Forms.PropertyGrid();
			this.txtProperties = new System.Windows.Forms.TextBox();
			this.m_splitter2 = new System.Windows.Forms.Splitter();
			this.mnuMerged = new System.Windows.Forms.MainMenu();
			this.m_menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.mnuNewResourceText = new System.Windows.Forms.MenuItem();
			this.mnuNewResourceBitmap = new System.Windows.Forms.MenuItem();
			this.mnuNewResourceData = new System.Windows.Forms.MenuItem();
			this.mnuNewResourceInt = new System.Windows.Forms.MenuItem();
			this.mnuNewResourceLong = new System.Windows.Forms.MenuItem();
			this.mnuString = new System.Windows.Forms.MenuItem();
			this.mnuStringLong = new System.Windows.Forms.MenuItem();
			this.m_refreshMenuItem = new System.Windows.Forms.MenuItem();
			this.mnuClear = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.mnuDisplayAs = new System.Windows.Forms.MenuItem();
			this.mnuMemorySave = new System.Windows.Forms.MenuItem();
			this.pnlNavigation = new System.Windows.Forms.Panel();
			this.labelWait = new System.Windows.Forms.Label();
			this.splitter3 = new System.Windows.Forms.Splitter();
			this.m_rtbVirtualMemory = new System.Windows.Forms.RichTextBox();
			this.m_label1 = new System.Windows.Forms.Label();
			this.m_pnlVirtualMemory = new System.Windows.Forms.Panel();
			this.pnlMemoryDump = new System.Windows.Forms.Panel();
			this.m_pnlDump = new System.Windows.Forms.Panel();
			this.m_pnlPhysicalMemory = new System.Windows.Forms.Panel();
			this.m_rtbPhysicalMemory = new System.Windows.Forms.RichTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.splitter4 = new System.Windows.Forms.Splitter();
			this.m_propertiesPanel.SuspendLayout();
			this.pnlNavigation.SuspendLayout();
			this.m_pnlVirtualMemory.SuspendLayout();
			this.pnlMemoryDump.SuspendLayout();
			this.m_pnlDump.SuspendLayout();
			this.m_pnlPhysicalMemory.SuspendLayout();
			this.SuspendLayout();
			// 
			// trvObjectTree
			// 
			this.trvObjectTree.AccessibleDescription = resources.GetString("trvObjectTree.AccessibleDescription");
			this.trvObjectTree.AccessibleName = resources.GetString("trvObjectTree.AccessibleName");
			this.trvObjectTree.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("trvObjectTree.Anchor")));
			this.trvObjectTree.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("trvObjectTree.BackgroundImage")));
			this.trvObjectTree.ContextMenu = this.ctxMenu;
			this.trvObjectTree.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("trvObjectTree.Dock")));
			this.trvObjectTree.Enabled = ((bool)(resources.GetObject("trvObjectTree.Enabled")));
			this.trvObjectTree.Font = ((System.Drawing.Font)(resources.GetObject("trvObjectTree.Font")));
			this.trvObjectTree.HideSelection = false;
			this.trvObjectTree.ImageIndex = ((int)(resources.GetObject("trvObjectTree.ImageIndex")));
			this.trvObjectTree.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("trvObjectTree.ImeMode")));
			this.trvObjectTree.Indent = ((int)(resources.GetObject("trvObjectTree.Indent")));
			this.trvObjectTree.ItemHeight = ((int)(resources.GetObject("trvObjectTree.ItemHeight")));
			this.trvObjectTree.Location = ((System.Drawing.Point)(resources.GetObject("trvObjectTree.Location")));
			this.trvObjectTree.Name = "trvObjectTree";
			this.trvObjectTree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
																					  ((System.Windows.Forms.TreeNode)(resources.GetObject("trvObjectTree.Nodes")))});
			this.trvObjectTree.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("trvObjectTree.RightToLeft")));
			this.trvObjectTree.SelectedImageIndex = ((int)(resources.GetObject("trvObjectTree.SelectedImageIndex")));
			this.trvObjectTree.Size = ((System.Drawing.Size)(resources.GetObject("trvObjectTree.Size")));
			this.trvObjectTree.TabIndex = ((int)(resources.GetObject("trvObjectTree.TabIndex")));
			this.trvObjectTree.Text = resources.GetString("trvObjectTree.Text");
			this.trvObjectTree.Visible = ((bool)(resources.GetObject("trvObjectTree.Visible")));
			this.trvObjectTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trvObjectTree_AfterSelect);
			this.trvObjectTree.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.trvObjectTree_BeforeExpand);
			// 
			// ctxMenu
			// 
			this.ctxMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ctxMenu.RightToLeft")));
			this.ctxMenu.Popup += new System.EventHandler(this.ctxMenu_Popup);
			// 
			// m_splitter1
			// 
			this.m_splitter1.AccessibleDescription = resources.GetString("m_splitter1.AccessibleDescription");
			this.m_splitter1.AccessibleName = resources.GetString("m_splitter1.AccessibleName");
			this.m_splitter1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_splitter1.Anchor")));
			this.m_splitter1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_splitter1.BackgroundImage")));
			this.m_splitter1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_splitter1.Dock")));
			this.m_splitter1.Enabled = ((bool)(resources.GetObject("m_splitter1.Enabled")));
			this.m_splitter1.Font = ((System.Drawing.Font)(resources.GetObject("m_splitter1.Font")));
			this.m_splitter1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_splitter1.ImeMode")));
			this.m_splitter1.Location = ((System.Drawing.Point)(resources.GetObject("m_splitter1.Location")));
			this.m_splitter1.MinExtra = ((int)(resources.GetObject("m_splitter1.MinExtra")));
			this.m_splitter1.MinSize = ((int)(resources.GetObject("m_splitter1.MinSize")));
			this.m_splitter1.Name = "m_splitter1";
			this.m_splitter1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_splitter1.RightToLeft")));
			this.m_splitter1.Size = ((System.Drawing.Size)(resources.GetObject("m_splitter1.Size")));
			this.m_splitter1.TabIndex = ((int)(resources.GetObject("m_splitter1.TabIndex")));
			this.m_splitter1.TabStop = false;
			this.m_splitter1.Visible = ((bool)(resources.GetObject("m_splitter1.Visible")));
			// 
			// m_propertiesPanel
			// 
			this.m_propertiesPanel.AccessibleDescription = resources.GetString("m_propertiesPanel.AccessibleDescription");
			this.m_propertiesPanel.AccessibleName = resources.GetString("m_propertiesPanel.AccessibleName");
			this.m_propertiesPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_propertiesPanel.Anchor")));
			this.m_propertiesPanel.AutoScroll = ((bool)(resources.GetObject("m_propertiesPanel.AutoScroll")));
			this.m_propertiesPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_propertiesPanel.AutoScrollMargin")));
			this.m_propertiesPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_propertiesPanel.AutoScrollMinSize")));
			this.m_propertiesPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_propertiesPanel.BackgroundImage")));
			this.m_propertiesPanel.Controls.Add(this.m_propertyGrid);
			this.m_propertiesPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_propertiesPanel.Dock")));
			this.m_propertiesPanel.Enabled = ((bool)(resources.GetObject("m_propertiesPanel.Enabled")));
			this.m_propertiesPanel.Font = ((System.Drawing.Font)(resources.GetObject("m_propertiesPanel.Font")));
			this.m_propertiesPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_propertiesPanel.ImeMode")));
			this.m_propertiesPanel.Location = ((System.Drawing.Point)(resources.GetObject("m_propertiesPanel.Location")));
			this.m_propertiesPanel.Name = "m_propertiesPanel";
			this.m_propertiesPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_propertiesPanel.RightToLeft")));
			this.m_propertiesPanel.Size = ((System.Drawing.Size)(resources.GetObject("m_propertiesPanel.Size")));
			this.m_propertiesPanel.TabIndex = ((int)(resources.GetObject("m_propertiesPanel.TabIndex")));
			this.m_propertiesPanel.Text = resources.GetString("m_propertiesPanel.Text");
			this.m_propertiesPanel.Visible = ((bool)(resources.GetObject("m_propertiesPanel.Visible")));
			// 
			// m_propertyGrid
			// 
			this.m_propertyGrid.AccessibleDescription = resources.GetString("m_propertyGrid.AccessibleDescription");
			this.m_propertyGrid.AccessibleName = resources.GetString("m_propertyGrid.AccessibleName");
			this.m_propertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_propertyGrid.Anchor")));
			this.m_propertyGrid.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_propertyGrid.BackgroundImage")));
			this.m_propertyGrid.CommandsVisibleIfAvailable = true;
			this.m_propertyGrid.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_propertyGrid.Dock")));
			this.m_propertyGrid.Enabled = ((bool)(resources.GetObject("m_propertyGrid.Enabled")));
			this.m_propertyGrid.Font = ((System.Drawing.Font)(resources.GetObject("m_propertyGrid.Font")));
			this.m_propertyGrid.HelpVisible = ((bool)(resources.GetObject("m_propertyGrid.HelpVisible")));
			this.m_propertyGrid.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_propertyGrid.ImeMode")));
			this.m_propertyGrid.LargeButtons = false;
			this.m_propertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.m_propertyGrid.Location = ((System.Drawing.Point)(resources.GetObject("m_propertyGrid.Location")));
			this.m_propertyGrid.Name = "m_propertyGrid";
			this.m_propertyGrid.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
			this.m_propertyGrid.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_propertyGrid.RightToLeft")));
			this.m_propertyGrid.Size = ((System.Drawing.Size)(resources.GetObject("m_propertyGrid.Size")));
			this.m_propertyGrid.TabIndex = ((int)(resources.GetObject("m_propertyGrid.TabIndex")));
			this.m_propertyGrid.Text = resources.GetString("m_propertyGrid.Text");
			this.m_propertyGrid.ToolbarVisible = false;
			this.m_propertyGrid.ViewBackColor = System.Drawing.SystemColors.Window;
			this.m_propertyGrid.ViewForeColor = System.Drawing.SystemColors.WindowText;
			this.m_propertyGrid.Visible = ((bool)(resources.GetObject("m_propertyGrid.Visible")));
			// 
			// txtProperties
			// 
			this.txtProperties.AccessibleDescription = resources.GetString("txtProperties.AccessibleDescription");
			this.txtProperties.AccessibleName = resources.GetString("txtProperties.AccessibleName");
			this.txtProperties.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("txtProperties.Anchor")));
			this.txtProperties.AutoSize = ((bool)(resources.GetObject("txtProperties.AutoSize")));
			this.txtProperties.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
			this.txtProperties.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txtProperties.BackgroundImage")));
			this.txtProperties.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("txtProperties.Dock")));
			this.txtProperties.Enabled = ((bool)(resources.GetObject("txtProperties.Enabled")));
			this.txtProperties.Font = ((System.Drawing.Font)(resources.GetObject("txtProperties.Font")));
			this.txtProperties.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("txtProperties.ImeMode")));
			this.txtProperties.Location = ((System.Drawing.Point)(resources.GetObject("txtProperties.Location")));
			this.txtProperties.MaxLength = ((int)(resources.GetObject("txtProperties.MaxLength")));
			this.txtProperties.Multiline = ((bool)(resources.GetObject("txtProperties.Multiline")));
			this.txtProperties.Name = "txtProperties";
			this.txtProperties.PasswordChar = ((char)(resources.GetObject("txtProperties.PasswordChar")));
			this.txtProperties.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("txtProperties.RightToLeft")));
			this.txtProperties.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtProperties.ScrollBars")));
			this.txtProperties.Size = ((System.Drawing.Size)(resources.GetObject("txtProperties.Size")));
			this.txtProperties.TabIndex = ((int)(resources.GetObject("txtProperties.TabIndex")));
			this.txtProperties.Text = resources.GetString("txtProperties.Text");
			this.txtProperties.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtProperties.TextAlign")));
			this.txtProperties.Visible = ((bool)(resources.GetObject("txtProperties.Visible")));
			this.txtProperties.WordWrap = ((bool)(resources.GetObject("txtProperties.WordWrap")));
			// 
			// m_splitter2
			// 
			this.m_splitter2.AccessibleDescription = resources.GetString("m_splitter2.AccessibleDescription");
			this.m_splitter2.AccessibleName = resources.GetString("m_splitter2.AccessibleName");
			this.m_splitter2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_splitter2.Anchor")));
			this.m_splitter2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_splitter2.BackgroundImage")));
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
			// mnuMerged
			// 
			this.mnuMerged.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.m_menuItem1});
			this.mnuMerged.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("mnuMerged.RightToLeft")));
			// 
			// m_menuItem1
			// 
			this.m_menuItem1.Enabled = ((bool)(resources.GetObject("m_menuItem1.Enabled")));
			this.m_menuItem1.Index = 0;
			this.m_menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.menuItem3,
																						this.m_refreshMenuItem,
																						this.mnuClear,
																						this.menuItem4,
																						this.mnuDisplayAs,
																						this.mnuMemorySave});
			this.m_menuItem1.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_menuItem1.Shortcut")));
			this.m_menuItem1.ShowShortcut = ((bool)(resources.GetObject("m_menuItem1.ShowShortcut")));
			this.m_menuItem1.Text = resources.GetString("m_menuItem1.Text");
			this.m_menuItem1.Visible = ((bool)(resources.GetObject("m_menuItem1.Visible")));
			// 
			// menuItem3
			// 
			this.menuItem3.Enabled = ((bool)(resources.GetObject("menuItem3.Enabled")));
			this.menuItem3.Index = 0;
			this.menuItem3.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem10});
			this.menuItem3.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem3.Shortcut")));
			this.menuItem3.ShowShortcut = ((bool)(resources.GetObject("menuItem3.ShowShortcut")));
			this.menuItem3.Text = resources.GetString("menuItem3.Text");
			this.menuItem3.Visible = ((bool)(resources.GetObject("menuItem3.Visible")));
			// 
			// menuItem10
			// 
			this.menuItem10.Enabled = ((bool)(resources.GetObject("menuItem10.Enabled")));
			this.menuItem10.Index = 0;
			this.menuItem10.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.mnuNewResourceText,
																					   this.mnuNewResourceBitmap,
																					   this.mnuNewResourceData,
																					   this.mnuNewResourceInt,
																					   this.mnuNewResourceLong,
																					   this.mnuString,
																					   this.mnuStringLong});
			this.menuItem10.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem10.Shortcut")));
			this.menuItem10.ShowShortcut = ((bool)(resources.GetObject("menuItem10.ShowShortcut")));
			this.menuItem10.Text = resources.GetString("menuItem10.Text");
			this.menuItem10.Visible = ((bool)(resources.GetObject("menuItem10.Visible")));
			// 
			// mnuNewResourceText
			// 
			this.mnuNewResourceText.Enabled = ((bool)(resources.GetObject("mnuNewResourceText.Enabled")));
			this.mnuNewResourceText.Index = 0;
			this.mnuNewResourceText.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuNewResourceText.Shortcut")));
			this.mnuNewResourceText.ShowShortcut = ((bool)(resources.GetObject("mnuNewResourceText.ShowShortcut")));
			this.mnuNewResourceText.Text = resources.GetString("mnuNewResourceText.Text");
			this.mnuNewResourceText.Visible = ((bool)(resources.GetObject("mnuNewResourceText.Visible")));
			// 
			// mnuNewResourceBitmap
			// 
			this.mnuNewResourceBitmap.Enabled = ((bool)(resources.GetObject("mnuNewResourceBitmap.Enabled")));
			this.mnuNewResourceBitmap.Index = 1;
			this.mnuNewResourceBitmap.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuNewResourceBitmap.Shortcut")));
			this.mnuNewResourceBitmap.ShowShortcut = ((bool)(resources.GetObject("mnuNewResourceBitmap.ShowShortcut")));
			this.mnuNewResourceBitmap.Text = resources.GetString("mnuNewResourceBitmap.Text");
			this.mnuNewResourceBitmap.Visible = ((bool)(resources.GetObject("mnuNewResourceBitmap.Visible")));
			// 
			// mnuNewResourceData
			// 
			this.mnuNewResourceData.Enabled = ((bool)(resources.GetObject("mnuNewResourceData.Enabled")));
			this.mnuNewResourceData.Index = 2;
			this.mnuNewResourceData.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuNewResourceData.Shortcut")));
			this.mnuNewResourceData.ShowShortcut = ((bool)(resources.GetObject("mnuNewResourceData.ShowShortcut")));
			this.mnuNewResourceData.Text = resources.GetString("mnuNewResourceData.Text");
			this.mnuNewResourceData.Visible = ((bool)(resources.GetObject("mnuNewResourceData.Visible")));
			// 
			// mnuNewResourceInt
			// 
			this.mnuNewResourceInt.Enabled = ((bool)(resources.GetObject("mnuNewResourceInt.Enabled")));
			this.mnuNewResourceInt.Index = 3;
			this.mnuNewResourceInt.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuNewResourceInt.Shortcut")));
			this.mnuNewResourceInt.ShowShortcut = ((bool)(resources.GetObject("mnuNewResourceInt.ShowShortcut")));
			this.mnuNewResourceInt.Text = resources.GetString("mnuNewResourceInt.Text");
			this.mnuNewResourceInt.Visible = ((bool)(resources.GetObject("mnuNewResourceInt.Visible")));
			this.mnuNewResourceInt.Click += new System.EventHandler(this.mnuNewResourceInt_Click);
			// 
			// mnuNewResourceLong
			// 
			this.mnuNewResourceLong.Enabled = ((bool)(resources.GetObject("mnuNewResourceLong.Enabled")));
			this.mnuNewResourceLong.Index = 4;
			this.mnuNewResourceLong.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuNewResourceLong.Shortcut")));
			this.mnuNewResourceLong.ShowShortcut = ((bool)(resources.GetObject("mnuNewResourceLong.ShowShortcut")));
			this.mnuNewResourceLong.Text = resources.GetString("mnuNewResourceLong.Text");
			this.mnuNewResourceLong.Visible = ((bool)(resources.GetObject("mnuNewResourceLong.Visible")));
			this.mnuNewResourceLong.Click += new System.EventHandler(this.mnuNewResourceLong_Click);
			// 
			// mnuString
			// 
			this.mnuString.Enabled = ((bool)(resources.GetObject("mnuString.Enabled")));
			this.mnuString.Index = 5;
			this.mnuString.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuString.Shortcut")));
			this.mnuString.ShowShortcut = ((bool)(resources.GetObject("mnuString.ShowShortcut")));
			this.mnuString.Text = resources.GetString("mnuString.Text");
			this.mnuString.Visible = ((bool)(resources.GetObject("mnuString.Visible")));
			this.mnuString.Click += new System.EventHandler(this.mnuString_Click);
			// 
			// mnuStringLong
			// 
			this.mnuStringLong.Enabled = ((bool)(resources.GetObject("mnuStringLong.Enabled")));
			this.mnuStringLong.Index = 6;
			this.mnuStringLong.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuStringLong.Shortcut")));
			this.mnuStringLong.ShowShortcut = ((bool)(resources.GetObject("mnuStringLong.ShowShortcut")));
			this.mnuStringLong.Text = resources.GetString("mnuStringLong.Text");
			this.mnuStringLong.Visible = ((bool)(resources.GetObject("mnuStringLong.Visible")));
			this.mnuStringLong.Click += new System.EventHandler(this.mnuStringLong_Click);
			// 
			// m_refreshMenuItem
			// 
			this.m_refreshMenuItem.Enabled = ((bool)(resources.GetObject("m_refreshMenuItem.Enabled")));
			this.m_refreshMenuItem.Index = 1;
			this.m_refreshMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_refreshMenuItem.Shortcut")));
			this.m_refreshMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_refreshMenuItem.ShowShortcut")));
			this.m_refreshMenuItem.Text = resources.GetString("m_refreshMenuItem.Text");
			this.m_refreshMenuItem.Visible = ((bool)(resources.GetObject("m_refreshMenuItem.Visible")));
			this.m_refreshMenuItem.Click += new System.EventHandler(this.OnRefresh);
			// 
			// mnuClear
			// 
			this.mnuClear.Enabled = ((bool)(resources.GetObject("mnuClear.Enabled")));
			this.mnuClear.Index = 2;
			this.mnuClear.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuClear.Shortcut")));
			this.mnuClear.ShowShortcut = ((bool)(resources.GetObject("mnuClear.ShowShortcut")));
			this.mnuClear.Text = resources.GetString("mnuClear.Text");
			this.mnuClear.Visible = ((bool)(resources.GetObject("mnuClear.Visible")));
			this.mnuClear.Click += new System.EventHandler(this.mnuClear_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Enabled = ((bool)(resources.GetObject("menuItem4.Enabled")));
			this.menuItem4.Index = 3;
			this.menuItem4.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem4.Shortcut")));
			this.menuItem4.ShowShortcut = ((bool)(resources.GetObject("menuItem4.ShowShortcut")));
			this.menuItem4.Text = resources.GetString("menuItem4.Text");
			this.menuItem4.Visible = ((bool)(resources.GetObject("menuItem4.Visible")));
			// 
			// mnuDisplayAs
			// 
			this.mnuDisplayAs.Enabled = ((bool)(resources.GetObject("mnuDisplayAs.Enabled")));
			this.mnuDisplayAs.Index = 4;
			this.mnuDisplayAs.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuDisplayAs.Shortcut")));
			this.mnuDisplayAs.ShowShortcut = ((bool)(resources.GetObject("mnuDisplayAs.ShowShortcut")));
			this.mnuDisplayAs.Text = resources.GetString("mnuDisplayAs.Text");
			this.mnuDisplayAs.Visible = ((bool)(resources.GetObject("mnuDisplayAs.Visible")));
			// 
			// mnuMemorySave
			// 
			this.mnuMemorySave.Enabled = ((bool)(resources.GetObject("mnuMemorySave.Enabled")));
			this.mnuMemorySave.Index = 5;
			this.mnuMemorySave.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuMemorySave.Shortcut")));
			this.mnuMemorySave.ShowShortcut = ((bool)(resources.GetObject("mnuMemorySave.ShowShortcut")));
			this.mnuMemorySave.Text = resources.GetString("mnuMemorySave.Text");
			this.mnuMemorySave.Visible = ((bool)(resources.GetObject("mnuMemorySave.Visible")));
			this.mnuMemorySave.Click += new System.EventHandler(this.mnuMemorySave_Click);
			// 
			// pnlNavigation
			// 
			this.pnlNavigation.AccessibleDescription = resources.GetString("pnlNavigation.AccessibleDescription");
			this.pnlNavigation.AccessibleName = resources.GetString("pnlNavigation.AccessibleName");
			this.pnlNavigation.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pnlNavigation.Anchor")));
			this.pnlNavigation.AutoScroll = ((bool)(resources.GetObject("pnlNavigation.AutoScroll")));
			this.pnlNavigation.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("pnlNavigation.AutoScrollMargin")));
			this.pnlNavigation.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("pnlNavigation.AutoScrollMinSize")));
			this.pnlNavigation.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlNavigation.BackgroundImage")));
			this.pnlNavigation.Controls.Add(this.labelWait);
			this.pnlNavigation.Controls.Add(this.splitter3);
			this.pnlNavigation.Controls.Add(this.trvObjectTree);
			this.pnlNavigation.Controls.Add(this.txtProperties);
			this.pnlNavigation.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pnlNavigation.Dock")));
			this.pnlNavigation.Enabled = ((bool)(resources.GetObject("pnlNavigation.Enabled")));
			this.pnlNavigation.Font = ((System.Drawing.Font)(resources.GetObject("pnlNavigation.Font")));
			this.pnlNavigation.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pnlNavigation.ImeMode")));
			this.pnlNavigation.Location = ((System.Drawing.Point)(resources.GetObject("pnlNavigation.Location")));
			this.pnlNavigation.Name = "pnlNavigation";
			this.pnlNavigation.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pnlNavigation.RightToLeft")));
			this.pnlNavigation.Size = ((System.Drawing.Size)(resources.GetObject("pnlNavigation.Size")));
			this.pnlNavigation.TabIndex = ((int)(resources.GetObject("pnlNavigation.TabIndex")));
			this.pnlNavigation.Text = resources.GetString("pnlNavigation.Text");
			this.pnlNavigation.Visible = ((bool)(resources.GetObject("pnlNavigation.Visible")));
			// 
			// labelWait
			// 
			this.labelWait.AccessibleDescription = resources.GetString("labelWait.AccessibleDescription");
			this.labelWait.AccessibleName = resources.GetString("labelWait.AccessibleName");
			this.labelWait.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelWait.Anchor")));
			this.labelWait.AutoSize = ((bool)(resources.GetObject("labelWait.AutoSize")));
			this.labelWait.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelWait.Dock")));
			this.labelWait.Enabled = ((bool)(resources.GetObject("labelWait.Enabled")));
			this.labelWait.Font = ((System.Drawing.Font)(resources.GetObject("labelWait.Font")));
			this.labelWait.Image = ((System.Drawing.Image)(resources.GetObject("labelWait.Image")));
			this.labelWait.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelWait.ImageAlign")));
			this.labelWait.ImageIndex = ((int)(resources.GetObject("labelWait.ImageIndex")));
			this.labelWait.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelWait.ImeMode")));
			this.labelWait.Location = ((System.Drawing.Point)(resources.GetObject("labelWait.Location")));
			this.labelWait.Name = "labelWait";
			this.labelWait.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelWait.RightToLeft")));
			this.labelWait.Size = ((System.Drawing.Size)(resources.GetObject("labelWait.Size")));
			this.labelWait.TabIndex = ((int)(resources.GetObject("labelWait.TabIndex")));
			this.labelWait.Text = resources.GetString("labelWait.Text");
			this.labelWait.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelWait.TextAlign")));
			this.labelWait.Visible = ((bool)(resources.GetObject("labelWait.Visible")));
			// 
			// splitter3
			// 
			this.splitter3.AccessibleDescription = resources.GetString("splitter3.AccessibleDescription");
			this.splitter3.AccessibleName = resources.GetString("splitter3.AccessibleName");
			this.splitter3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("splitter3.Anchor")));
			this.splitter3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("splitter3.BackgroundImage")));
			this.splitter3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("splitter3.Dock")));
			this.splitter3.Enabled = ((bool)(resources.GetObject("splitter3.Enabled")));
			this.splitter3.Font = ((System.Drawing.Font)(resources.GetObject("splitter3.Font")));
			this.splitter3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("splitter3.ImeMode")));
			this.splitter3.Location = ((System.Drawing.Point)(resources.GetObject("splitter3.Location")));
			this.splitter3.MinExtra = ((int)(resources.GetObject("splitter3.MinExtra")));
			this.splitter3.MinSize = ((int)(resources.GetObject("splitter3.MinSize")));
			this.splitter3.Name = "splitter3";
			this.splitter3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("splitter3.RightToLeft")));
			this.splitter3.Size = ((System.Drawing.Size)(resources.GetObject("splitter3.Size")));
			this.splitter3.TabIndex = ((int)(resources.GetObject("splitter3.TabIndex")));
			this.splitter3.TabStop = false;
			this.splitter3.Visible = ((bool)(resources.GetObject("splitter3.Visible")));
			// 
			// m_rtbVirtualMemory
			// 
			this.m_rtbVirtualMemory.AccessibleDescription = resources.GetString("m_rtbVirtualMemory.AccessibleDescription");
			this.m_rtbVirtualMemory.AccessibleName = resources.GetString("m_rtbVirtualMemory.AccessibleName");
			this.m_rtbVirtualMemory.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_rtbVirtualMemory.Anchor")));
			this.m_rtbVirtualMemory.AutoSize = ((bool)(resources.GetObject("m_rtbVirtualMemory.AutoSize")));
			this.m_rtbVirtualMemory.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_rtbVirtualMemory.BackgroundImage")));
			this.m_rtbVirtualMemory.BulletIndent = ((int)(resources.GetObject("m_rtbVirtualMemory.BulletIndent")));
			this.m_rtbVirtualMemory.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_rtbVirtualMemory.Dock")));
			this.m_rtbVirtualMemory.Enabled = ((bool)(resources.GetObject("m_rtbVirtualMemory.Enabled")));
			this.m_rtbVirtualMemory.Font = ((System.Drawing.Font)(resources.GetObject("m_rtbVirtualMemory.Font")));
			this.m_rtbVirtualMemory.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_rtbVirtualMemory.ImeMode")));
			this.m_rtbVirtualMemory.Location = ((System.Drawing.Point)(resources.GetObject("m_rtbVirtualMemory.Location")));
			this.m_rtbVirtualMemory.MaxLength = ((int)(resources.GetObject("m_rtbVirtualMemory.MaxLength")));
			this.m_rtbVirtualMemory.Multiline = ((bool)(resources.GetObject("m_rtbVirtualMemory.Multiline")));
			this.m_rtbVirtualMemory.Name = "m_rtbVirtualMemory";
			this.m_rtbVirtualMemory.RightMargin = ((int)(resources.GetObject("m_rtbVirtualMemory.RightMargin")));
			this.m_rtbVirtualMemory.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_rtbVirtualMemory.RightToLeft")));
			this.m_rtbVirtualMemory.ScrollBars = ((System.Windows.Forms.RichTextBoxScrollBars)(resources.GetObject("m_rtbVirtualMemory.ScrollBars")));
			this.m_rtbVirtualMemory.Size = ((System.Drawing.Size)(resources.GetObject("m_rtbVirtualMemory.Size")));
			this.m_rtbVirtualMemory.TabIndex = ((int)(resources.GetObject("m_rtbVirtualMemory.TabIndex")));
			this.m_rtbVirtualMemory.Text = resources.GetString("m_rtbVirtualMemory.Text");
			this.m_rtbVirtualMemory.Visible = ((bool)(resources.GetObject("m_rtbVirtualMemory.Visible")));
			this.m_rtbVirtualMemory.WordWrap = ((bool)(resources.GetObject("m_rtbVirtualMemory.WordWrap")));
			this.m_rtbVirtualMemory.ZoomFactor = ((float)(resources.GetObject("m_rtbVirtualMemory.ZoomFactor")));
			// 
			// m_label1
			// 
			this.m_label1.AccessibleDescription = resources.GetString("m_label1.AccessibleDescription");
			this.m_label1.AccessibleName = resources.GetString("m_label1.AccessibleName");
			this.m_label1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_label1.Anchor")));
			this.m_label1.AutoSize = ((bool)(resources.GetObject("m_label1.AutoSize")));
			this.m_label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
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
			// m_pnlVirtualMemory
			// 
			this.m_pnlVirtualMemory.AccessibleDescription = resources.GetString("m_pnlVirtualMemory.AccessibleDescription");
			this.m_pnlVirtualMemory.AccessibleName = resources.GetString("m_pnlVirtualMemory.AccessibleName");
			this.m_pnlVirtualMemory.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_pnlVirtualMemory.Anchor")));
			this.m_pnlVirtualMemory.AutoScroll = ((bool)(resources.GetObject("m_pnlVirtualMemory.AutoScroll")));
			this.m_pnlVirtualMemory.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_pnlVirtualMemory.AutoScrollMargin")));
			this.m_pnlVirtualMemory.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_pnlVirtualMemory.AutoScrollMinSize")));
			this.m_pnlVirtualMemory.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_pnlVirtualMemory.BackgroundImage")));
			this.m_pnlVirtualMemory.Controls.Add(this.m_rtbVirtualMemory);
			this.m_pnlVirtualMemory.Controls.Add(this.m_label1);
			this.m_pnlVirtualMemory.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_pnlVirtualMemory.Dock")));
			this.m_pnlVirtualMemory.Enabled = ((bool)(resources.GetObject("m_pnlVirtualMemory.Enabled")));
			this.m_pnlVirtualMemory.Font = ((System.Drawing.Font)(resources.GetObject("m_pnlVirtualMemory.Font")));
			this.m_pnlVirtualMemory.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_pnlVirtualMemory.ImeMode")));
			this.m_pnlVirtualMemory.Location = ((System.Drawing.Point)(resources.GetObject("m_pnlVirtualMemory.Location")));
			this.m_pnlVirtualMemory.Name = "m_pnlVirtualMemory";
			this.m_pnlVirtualMemory.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_pnlVirtualMemory.RightToLeft")));
			this.m_pnlVirtualMemory.Size = ((System.Drawing.Size)(resources.GetObject("m_pnlVirtualMemory.Size")));
			this.m_pnlVirtualMemory.TabIndex = ((int)(resources.GetObject("m_pnlVirtualMemory.TabIndex")));
			this.m_pnlVirtualMemory.Text = resources.GetString("m_pnlVirtualMemory.Text");
			this.m_pnlVirtualMemory.Visible = ((bool)(resources.GetObject("m_pnlVirtualMemory.Visible")));
			// 
			// pnlMemoryDump
			// 
			this.pnlMemoryDump.AccessibleDescription = resources.GetString("pnlMemoryDump.AccessibleDescription");
			this.pnlMemoryDump.AccessibleName = resources.GetString("pnlMemoryDump.AccessibleName");
			this.pnlMemoryDump.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pnlMemoryDump.Anchor")));
			this.pnlMemoryDump.AutoScroll = ((bool)(resources.GetObject("pnlMemoryDump.AutoScroll")));
			this.pnlMemoryDump.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("pnlMemoryDump.AutoScrollMargin")));
			this.pnlMemoryDump.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("pnlMemoryDump.AutoScrollMinSize")));
			this.pnlMemoryDump.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlMemoryDump.BackgroundImage")));
			this.pnlMemoryDump.Controls.Add(this.m_pnlDump);
			this.pnlMemoryDump.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pnlMemoryDump.Dock")));
			this.pnlMemoryDump.Enabled = ((bool)(resources.GetObject("pnlMemoryDump.Enabled")));
			this.pnlMemoryDump.Font = ((System.Drawing.Font)(resources.GetObject("pnlMemoryDump.Font")));
			this.pnlMemoryDump.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pnlMemoryDump.ImeMode")));
			this.pnlMemoryDump.Location = ((System.Drawing.Point)(resources.GetObject("pnlMemoryDump.Location")));
			this.pnlMemoryDump.Name = "pnlMemoryDump";
			this.pnlMemoryDump.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pnlMemoryDump.RightToLeft")));
			this.pnlMemoryDump.Size = ((System.Drawing.Size)(resources.GetObject("pnlMemoryDump.Size")));
			this.pnlMemoryDump.TabIndex = ((int)(resources.GetObject("pnlMemoryDump.TabIndex")));
			this.pnlMemoryDump.Text = resources.GetString("pnlMemoryDump.Text");
			this.pnlMemoryDump.Visible = ((bool)(resources.GetObject("pnlMemoryDump.Visible")));
			// 
			// m_pnlDump
			// 
			this.m_pnlDump.AccessibleDescription = resources.GetString("m_pnlDump.AccessibleDescription");
			this.m_pnlDump.AccessibleName = resources.GetString("m_pnlDump.AccessibleName");
			this.m_pnlDump.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_pnlDump.Anchor")));
			this.m_pnlDump.AutoScroll = ((bool)(resources.GetObject("m_pnlDump.AutoScroll")));
			this.m_pnlDump.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_pnlDump.AutoScrollMargin")));
			this.m_pnlDump.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_pnlDump.AutoScrollMinSize")));
			this.m_pnlDump.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_pnlDump.BackgroundImage")));
			this.m_pnlDump.Controls.Add(this.m_pnlPhysicalMemory);
			this.m_pnlDump.Controls.Add(this.splitter4);
			this.m_pnlDump.Controls.Add(this.m_pnlVirtualMemory);
			this.m_pnlDump.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_pnlDump.Dock")));
			this.m_pnlDump.Enabled = ((bool)(resources.GetObject("m_pnlDump.Enabled")));
			this.m_pnlDump.Font = ((System.Drawing.Font)(resources.GetObject("m_pnlDump.Font")));
			this.m_pnlDump.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_pnlDump.ImeMode")));
			this.m_pnlDump.Location = ((System.Drawing.Point)(resources.GetObject("m_pnlDump.Location")));
			this.m_pnlDump.Name = "m_pnlDump";
			this.m_pnlDump.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_pnlDump.RightToLeft")));
			this.m_pnlDump.Size = ((System.Drawing.Size)(resources.GetObject("m_pnlDump.Size")));
			this.m_pnlDump.TabIndex = ((int)(resources.GetObject("m_pnlDump.TabIndex")));
			this.m_pnlDump.Text = resources.GetString("m_pnlDump.Text");
			this.m_pnlDump.Visible = ((bool)(resources.GetObject("m_pnlDump.Visible")));
			// 
			// m_pnlPhysicalMemory
			// 
			this.m_pnlPhysicalMemory.AccessibleDescription = resources.GetString("m_pnlPhysicalMemory.AccessibleDescription");
			this.m_pnlPhysicalMemory.AccessibleName = resources.GetString("m_pnlPhysicalMemory.AccessibleName");
			this.m_pnlPhysicalMemory.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_pnlPhysicalMemory.Anchor")));
			this.m_pnlPhysicalMemory.AutoScroll = ((bool)(resources.GetObject("m_pnlPhysicalMemory.AutoScroll")));
			this.m_pnlPhysicalMemory.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_pnlPhysicalMemory.AutoScrollMargin")));
			this.m_pnlPhysicalMemory.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_pnlPhysicalMemory.AutoScrollMinSize")));
			this.m_pnlPhysicalMemory.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_pnlPhysicalMemory.BackgroundImage")));
			this.m_pnlPhysicalMemory.Controls.Add(this.m_rtbPhysicalMemory);
			this.m_pnlPhysicalMemory.Controls.Add(this.label2);
			this.m_pnlPhysicalMemory.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_pnlPhysicalMemory.Dock")));
			this.m_pnlPhysicalMemory.Enabled = ((bool)(resources.GetObject("m_pnlPhysicalMemory.Enabled")));
			this.m_pnlPhysicalMemory.Font = ((System.Drawing.Font)(resources.GetObject("m_pnlPhysicalMemory.Font")));
			this.m_pnlPhysicalMemory.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_pnlPhysicalMemory.ImeMode")));
			this.m_pnlPhysicalMemory.Location = ((System.Drawing.Point)(resources.GetObject("m_pnlPhysicalMemory.Location")));
			this.m_pnlPhysicalMemory.Name = "m_pnlPhysicalMemory";
			this.m_pnlPhysicalMemory.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_pnlPhysicalMemory.RightToLeft")));
			this.m_pnlPhysicalMemory.Size = ((System.Drawing.Size)(resources.GetObject("m_pnlPhysicalMemory.Size")));
			this.m_pnlPhysicalMemory.TabIndex = ((int)(resources.GetObject("m_pnlPhysicalMemory.TabIndex")));
			this.m_pnlPhysicalMemory.Text = resources.GetString("m_pnlPhysicalMemory.Text");
			this.m_pnlPhysicalMemory.Visible = ((bool)(resources.GetObject("m_pnlPhysicalMemory.Visible")));
			// 
			// m_rtbPhysicalMemory
			// 
			this.m_rtbPhysicalMemory.AccessibleDescription = resources.GetString("m_rtbPhysicalMemory.AccessibleDescription");
			this.m_rtbPhysicalMemory.AccessibleName = resources.GetString("m_rtbPhysicalMemory.AccessibleName");
			this.m_rtbPhysicalMemory.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_rtbPhysicalMemory.Anchor")));
			this.m_rtbPhysicalMemory.AutoSize = ((bool)(resources.GetObject("m_rtbPhysicalMemory.AutoSize")));
			this.m_rtbPhysicalMemory.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_rtbPhysicalMemory.BackgroundImage")));
			this.m_rtbPhysicalMemory.BulletIndent = ((int)(resources.GetObject("m_rtbPhysicalMemory.BulletIndent")));
			this.m_rtbPhysicalMemory.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_rtbPhysicalMemory.Dock")));
			this.m_rtbPhysicalMemory.Enabled = ((bool)(resources.GetObject("m_rtbPhysicalMemory.Enabled")));
			this.m_rtbPhysicalMemory.Font = ((System.Drawing.Font)(resources.GetObject("m_rtbPhysicalMemory.Font")));
			this.m_rtbPhysicalMemory.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_rtbPhysicalMemory.ImeMode")));
			this.m_rtbPhysicalMemory.Location = ((System.Drawing.Point)(resources.GetObject("m_rtbPhysicalMemory.Location")));
			this.m_rtbPhysicalMemory.MaxLength = ((int)(resources.GetObject("m_rtbPhysicalMemory.MaxLength")));
			this.m_rtbPhysicalMemory.Multiline = ((bool)(resources.GetObject("m_rtbPhysicalMemory.Multiline")));
			this.m_rtbPhysicalMemory.Name = "m_rtbPhysicalMemory";
			this.m_rtbPhysicalMemory.RightMargin = ((int)(resources.GetObject("m_rtbPhysicalMemory.RightMargin")));
			this.m_rtbPhysicalMemory.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_rtbPhysicalMemory.RightToLeft")));
			this.m_rtbPhysicalMemory.ScrollBars = ((System.Windows.Forms.RichTextBoxScrollBars)(resources.GetObject("m_rtbPhysicalMemory.ScrollBars")));
			this.m_rtbPhysicalMemory.Size = ((System.Drawing.Size)(resources.GetObject("m_rtbPhysicalMemory.Size")));
			this.m_rtbPhysicalMemory.TabIndex = ((int)(resources.GetObject("m_rtbPhysicalMemory.TabIndex")));
			this.m_rtbPhysicalMemory.Text = resources.GetString("m_rtbPhysicalMemory.Text");
			this.m_rtbPhysicalMemory.Visible = ((bool)(resources.GetObject("m_rtbPhysicalMemory.Visible")));
			this.m_rtbPhysicalMemory.WordWrap = ((bool)(resources.GetObject("m_rtbPhysicalMemory.WordWrap")));
			this.m_rtbPhysicalMemory.ZoomFactor = ((float)(resources.GetObject("m_rtbPhysicalMemory.ZoomFactor")));
			// 
			// label2
			// 
			this.label2.AccessibleDescription = resources.GetString("label2.AccessibleDescription");
			this.label2.AccessibleName = resources.GetString("label2.AccessibleName");
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label2.Anchor")));
			this.label2.AutoSize = ((bool)(resources.GetObject("label2.AutoSize")));
			this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label2.Dock")));
			this.label2.Enabled = ((bool)(resources.GetObject("label2.Enabled")));
			this.label2.Font = ((System.Drawing.Font)(resources.GetObject("label2.Font")));
			this.label2.Image = ((System.Drawing.Image)(resources.GetObject("label2.Image")));
			this.label2.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label2.ImageAlign")));
			this.label2.ImageIndex = ((int)(resources.GetObject("label2.ImageIndex")));
			this.label2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label2.ImeMode")));
			this.label2.Location = ((System.Drawing.Point)(resources.GetObject("label2.Location")));
			this.label2.Name = "label2";
			this.label2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label2.RightToLeft")));
			this.label2.Size = ((System.Drawing.Size)(resources.GetObject("label2.Size")));
			this.label2.TabIndex = ((int)(resources.GetObject("label2.TabIndex")));
			this.label2.Text = resources.GetString("label2.Text");
			this.label2.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label2.TextAlign")));
			this.label2.Visible = ((bool)(resources.GetObject("label2.Visible")));
			// 
			// splitter4
			// 
			this.splitter4.AccessibleDescription = resources.GetString("splitter4.AccessibleDescription");
			this.splitter4.AccessibleName = resources.GetString("splitter4.AccessibleName");
			this.splitter4.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("splitter4.Anchor")));
			this.splitter4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("splitter4.BackgroundImage")));
			this.splitter4.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("splitter4.Dock")));
			this.splitter4.Enabled = ((bool)(resources.GetObject("splitter4.Enabled")));
			this.splitter4.Font = ((System.Drawing.Font)(resources.GetObject("splitter4.Font")));
			this.splitter4.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("splitter4.ImeMode")));
			this.splitter4.Location = ((System.Drawing.Point)(resources.GetObject("splitter4.Location")));
			this.splitter4.MinExtra = ((int)(resources.GetObject("splitter4.MinExtra")));
			this.splitter4.MinSize = ((int)(resources.GetObject("splitter4.MinSize")));
			this.splitter4.Name = "splitter4";
			this.splitter4.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("splitter4.RightToLeft")));
			this.splitter4.Size = ((System.Drawing.Size)(resources.GetObject("splitter4.Size")));
			this.splitter4.TabIndex = ((int)(resources.GetObject("splitter4.TabIndex")));
			this.splitter4.TabStop = false;
			this.splitter4.Visible = ((bool)(resources.GetObject("splitter4.Visible")));
			// 
			// MemoryMapForm
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.pnlMemoryDump);
			this.Controls.Add(this.m_splitter2);
			this.Controls.Add(this.m_propertiesPanel);
			this.Controls.Add(this.m_splitter1);
			this.Controls.Add(this.pnlNavigation);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "MemoryMapForm";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.m_propertiesPanel.ResumeLayout(false);
			this.pnlNavigation.ResumeLayout(false);
			this.m_pnlVirtualMemory.ResumeLayout(false);
			this.pnlMemoryDump.ResumeLayout(false);
			this.m_pnlDump.ResumeLayout(false);
			this.m_pnlPhysicalMemory.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Methods

		#region Graphic Display Ctrl
		/// <summary>
		/// Lets the user pick a converter and a file, then writes the converted snapshot to that
		/// file and also shows it in the virtual memory box.
		/// </summary>
		public void DumpVirtualMemory()
		{
			SortedList converters = EnumerateXsltConverters();
			if (converters == null)
				return;
 
			SaveFileDialog fileSave = new SaveFileDialog();
			fileSave.OverwritePrompt = true;
			String filter = string.Empty;
			foreach (MemoryXsltConverter converter in converters.Values)
			{
				filter += (filter == "" ? "" : "|");
				// For two converters named Html (htm) and Text (txt) this builds "Html
				// (*.htm)|*.htm|Text (*.txt)|*.txt", one filter per converter in sorted order.
				filter += converter.Name + " (*." + converter.Extension + ")|*."+ converter.Extension;
			}

			fileSave.Filter = filter;
			fileSave.FilterIndex = 1 ;
			fileSave.RestoreDirectory = true ;
			if(fileSave.ShowDialog() == DialogResult.OK)
			{
				XmlVarNode xmlMemoryContent = MemoryContent();

				// FilterIndex counts from 1 and SortedList indexes from 0; the mapping holds only
				// because the filter was built from converters.Values in the same sorted order.
				MemoryXsltConverter memoryConverter = (MemoryXsltConverter)converters.GetByIndex(fileSave.FilterIndex - 1);
				string content = memoryConverter.Convert(xmlMemoryContent);
				// The converted text replaces whatever dump the virtual memory box held.
				m_rtbVirtualMemory.Text =  content;
				
				FileInfo newFile = new FileInfo(fileSave.FileName);
				// CreateText overwrites an existing file; the dialog's OverwritePrompt has already
				// asked the user about that.
				StreamWriter streamWriter = newFile.CreateText();
				streamWriter.Write(content);
				streamWriter.Close();
			}
		}
		#endregion

		#region Accessors
        /// <summary>
        /// Returns null until a tree node has been expanded at least once.
        /// </summary>
        public ArrayList GetChildNodes()
        {
            return m_childNodesCollection;
        }
		public void Clear()
		{
			m_rtbVirtualMemory.Clear();
		}

		/// <summary>
		/// Appends one physical page dump, returning with no output when there is neither a
		/// firmware base address nor a virtual page. Bytes covered by the virtual page's blocks
		/// turn red where they differ from the virtual copy, and uncovered bytes turn gray.
		/// </summary>
		public void DisplayPhysicalMemoryContent(IMemoryPage virtualMemoryPage, int physicalBaseAddress, int firmwareVirtualBaseAddress, byte[] physicalMemoryPageContent)
		{
			if(firmwareVirtualBaseAddress == -1 && virtualMemoryPage == null)
				return;

			byte[] virtualContent = null;
			// The markup stays all false when no virtual page is given, so every byte is grayed
			// and virtualContent is never read.
			bool[] virtualMemoryMarkup = new bool[((IMediaRemoteDevice)m_device).VirtualMemoryManager.PageSize];
			if(virtualMemoryPage != null)
			{
				virtualContent = virtualMemoryPage.GetContent();
				foreach(IMemoryBlock memoryBlock in virtualMemoryPage.MemoryBlocks)
					for(int i = memoryBlock.Offset; i < memoryBlock.Offset + memoryBlock.Size; i++)
						virtualMemoryMarkup[i] = true;
			}

			m_rtbPhysicalMemory.AppendText("Physical Memory Page[0x" + physicalBaseAddress.ToString("X02") +"]");
			if(firmwareVirtualBaseAddress != -1)
			{
				m_rtbPhysicalMemory.AppendText(" (virtual base address=0x" + firmwareVirtualBaseAddress.ToString("X04") +")");
				if(virtualMemoryPage != null && firmwareVirtualBaseAddress != virtualMemoryPage.VirtualBaseAddress)
				{
					// After ")" is appended, the four hex digits of the base address sit at
					// Length-5 through Length-2; they turn red when the firmware's base disagrees
					// with the page's.
					this.m_rtbPhysicalMemory.Select(this.m_rtbPhysicalMemory.Text.Length - 5, 4);
					this.m_rtbPhysicalMemory.SelectionColor = Color.Red;
				}
			}
			m_rtbPhysicalMemory.AppendText(":\r\n");
			// Row count is the length divided by 8, rounded up; a 256-byte page gives 32 rows.
			for(int i = 0; i < (physicalMemoryPageContent.Length / 8 + ((physicalMemoryPageContent.Length % 8) > 0 ? 1: 0)); i++)
			{
				// Row label is the page base in two hex digits followed by the row offset; base
				// 0x1A, row 3 gives "1A18: ".
				m_rtbPhysicalMemory.AppendText(physicalBaseAddress.ToString("X02") + (i * 8).ToString("X02") + ": ");
				string sideText = string.Empty;
		
				for(int j = 0; j < 8; j++)
				{
					int itemIndex = i * 8 + j;
					int data = physicalMemoryPageContent[itemIndex];

					m_rtbPhysicalMemory.AppendText(data.ToString("X02") + " ");
					// Bytes above 31 appear as their character in the side column, control codes
					// as dots.
					sideText += data > 31 ? Convert.ToChar(data).ToString() : ".";
					if(virtualMemoryMarkup[itemIndex])
					{
						if(physicalMemoryPageContent[itemIndex] != virtualContent[itemIndex])
						{
							// Length-3 with length 2 selects the two hex digits just appended,
							// skipping the trailing space.
							this.m_rtbPhysicalMemory.Select(this.m_rtbPhysicalMemory.Text.Length - 3, 2);
							this.m_rtbPhysicalMemory.SelectionColor = Color.Red;
						}
					}
					else
					{
						this.m_rtbPhysicalMemory.Select(this.m_rtbPhysicalMemory.Text.Length - 3, 2);
						this.m_rtbPhysicalMemory.SelectionColor = Color.Gray;
					}
				}

				m_rtbPhysicalMemory.AppendText("  " + sideText + "\r\n");
			}
		
			m_rtbPhysicalMemory.AppendText("\r\n");
		}

		/// <summary>
		/// Appends one virtual page dump headed by its dirty state and priority. Only bytes inside
		/// the page's memory blocks are printed; the rest show as "..". Bytes in [highlightOffset,
		/// highlightOffset + highlightCount) are bolded, so a count of 0 disables highlighting.
		/// </summary>
		public void DisplayVirtualMemoryContent(IMemoryPage memoryPage, int highlightOffset, int highlightCount)
		{
			m_rtbVirtualMemory.AppendText(memoryPage.IsDirtyInPhysicalMemory ? "DIRTY" : "Clean");
			m_rtbVirtualMemory.AppendText(" Memory Page (priority=" + memoryPage.Priority.ToString() + ")");
			m_rtbVirtualMemory.AppendText("\r\n");

			byte[] memoryPageContent = memoryPage.GetContent();
			IVirtualMemoryManagement vmm = ((IMediaRemoteDevice)m_device).VirtualMemoryManager;
			bool[] memoryPageMarkup = new bool[vmm.PageSize];
			foreach(IMemoryBlock memoryBlock in memoryPage.MemoryBlocks)
				for(int i = memoryBlock.Offset; i < memoryBlock.Offset + memoryBlock.Size; i++)
					memoryPageMarkup[i] = true;
			for(int i = 0; i < (memoryPageContent.Length / 8 + ((memoryPageContent.Length % 8) > 0 ? 1: 0)); i++)
			{
				// Four-digit virtual base plus two-digit row offset; base 0x0040, row 2 gives
				// "004010: ".
				m_rtbVirtualMemory.AppendText(memoryPage.VirtualBaseAddress.ToString("X04") + (i * 8).ToString("X02") + ": ");
				string sideText = string.Empty;
		
				for(int j = 0; j < 8; j++)
				{
					int itemIndex = i * 8 + j;
					if(memoryPageMarkup[itemIndex])
					{
						int data = memoryPageContent[itemIndex];

						m_rtbVirtualMemory.AppendText(data.ToString("X02") + " ");
						sideText += data > 31 ? Convert.ToChar(data).ToString() : ".";
						if(itemIndex >= highlightOffset && itemIndex < (highlightOffset + highlightCount))
						{
							this.m_rtbVirtualMemory.Select(this.m_rtbVirtualMemory.Text.Length - 3, 2);
							this.m_rtbVirtualMemory.SelectionFont = new Font(this.m_rtbVirtualMemory.SelectionFont.Name, this.m_rtbVirtualMemory.SelectionFont.Size, FontStyle.Bold);
						}
					}
					else
					{
						m_rtbVirtualMemory.AppendText(".. ");
						sideText += ".";
					}
				}

				m_rtbVirtualMemory.AppendText("  " + sideText + "\r\n");
			}
		
			m_rtbVirtualMemory.AppendText("\r\n");
		}
		#endregion

		#endregion

		#region Callbacks
		/// <summary>
		/// Re-reads the converter folder on each click and picks the converter whose name matches
		/// the clicked item's text.
		/// </summary>
		private void OnDisplayAs_Click(object sender, System.EventArgs e)
		{
			SortedList converters = EnumerateXsltConverters();
					
			string selectedMemoryConversion = ((MenuItem)sender).Text;
			MemoryXsltConverter memoryXmlConvert = (MemoryXsltConverter)converters[selectedMemoryConversion];

			XmlVarNode xmlMemoryContent = MemoryContent();
			string content = memoryXmlConvert.Convert(xmlMemoryContent);
			m_rtbVirtualMemory.Text =  content;
		}

		private void trvObjectTree_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Custom nodes fill both the grid and the text box; any other node only clears the
			// grid.
			if(e.Node is TreeNodeCustom)
			{
				TreeNodeCustom node = (TreeNodeCustom)e.Node;
				node.ShowProperties(m_propertyGrid, txtProperties);
			}
			else
				m_propertyGrid.SelectedObject = null;
		}

		private void trvObjectTree_BeforeExpand(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			// Every expandable node is assumed to be a TreeNodeCustom; its Enumerate call supplies
			// the children recorded here.
			TreeNodeCustom expandingNode = (TreeNodeCustom)e.Node;
            if (m_childNodesCollection == null)
            {
                m_childNodesCollection = new ArrayList();
            }
            TreeNodeCollection childNodeCollection = expandingNode.Enumerate();
            foreach (TreeNode node in childNodeCollection)
            {
                m_childNodesCollection.Add(node);
            }
		}

		private void mnuClear_Click(object sender, System.EventArgs e)
		{
			ResetUI();
		}

		/// <summary>
		/// Rebuilds the virtual dump from every page without highlights, empties the physical dump,
		/// then ResetUI collapses the tree back to its single root.
		/// </summary>
		private void OnRefresh(object sender, System.EventArgs e)
		{
			m_rtbVirtualMemory.Clear();
			IVirtualMemoryManagement vmm = ((IMediaRemoteDevice)m_device).VirtualMemoryManager;
			foreach(IMemoryPage memoryPage in vmm.Pages)
				DisplayVirtualMemoryContent(memoryPage, 0, 0);

			m_rtbPhysicalMemory.Clear();
			ResetUI();
		}

		private void ctxMenu_Popup(object sender, System.EventArgs e)
		{
			Point cursorLocation = trvObjectTree.PointToClient(Cursor.Position);
			// Right-clicking empty space yields no node, so the menu is left unchanged.
			TreeNodeCustom node = (TreeNodeCustom)trvObjectTree.GetNodeAt(cursorLocation);

			if(node == null)
				return;

			// Selecting first fires AfterSelect, so the property grid matches the node whose menu
			// is shown.
			trvObjectTree.SelectedNode = node;
			node.ShowContextMenu(ctxMenu);
		}

		private void mnuNewMenu_Click(object sender, System.EventArgs e)
		{
		}

		private void mnuNewLeaf_Click(object sender, System.EventArgs e)
		{
		}

		private void mnuNewAttribute_Click(object sender, System.EventArgs e)
		{
		}

		private void mnuNewResourceInt_Click(object sender, System.EventArgs e)
		{
		}

		private void mnuNewResourceLong_Click(object sender, System.EventArgs e)
		{
		}

		private void mnuString_Click(object sender, System.EventArgs e)
		{
		}

		private void mnuStringLong_Click(object sender, System.EventArgs e)
		{
		}

		private void mnuMemorySave_Click(object sender, System.EventArgs e)
		{
			DumpVirtualMemory();
		}
		#endregion

		#region InternalMethods
		/// <summary>
		/// Leaves one root node that holds the device both as its displayed object and as its
		/// device.
		/// </summary>
		private void ResetUI()
		{
			trvObjectTree.Nodes.Clear();
			IMediaRemoteDevice device = (IMediaRemoteDevice)m_device;

			TreeNodeCustom rootNode = new TreeNodeCustom("Virtual Memory", m_device, m_device, (IMemoryDisplay)this);
			trvObjectTree.Nodes.Add(rootNode);
		}

		private void AddRootObject(string name, IMemoryBlock memoryObject)
		{
			if(memoryObject == null)
			{
				Display.Error("Attempting to append uninitialized MemoryObject '" + name + "' to the MemoryMap");
				return;
			}

			TreeNodeCustom objectTreeNode = new TreeNodeCustom(name + " [0x" + memoryObject.VirtualAddress.ToString("X06") + "]", memoryObject, m_device, (IMemoryDisplay)this);
			trvObjectTree.Nodes.Add(objectTreeNode);
		}

		/// <summary>
		/// Searches the startup folder and each parent for either of two relative Xslt folders,
		/// taking the first match. It returns null after reporting an error when none exists.
		/// Otherwise it returns converters keyed by name; SortedList.Add throws if two files yield
		/// the same name.
		/// </summary>
		private SortedList EnumerateXsltConverters()
		{
			// Lookup monitor media folder
			string monitorPath = System.Windows.Forms.Application.StartupPath;
			string monitorMediaPath = null;
			// The length check stops at a drive root such as "C:\", where GetDirectoryName would
			// return null.
			while(monitorPath.Length > 3 && monitorMediaPath == null)
			{
				if(Directory.Exists(monitorPath + @"\Main\Monitor\Source\MemoryMap\Xslt"))
					monitorMediaPath = monitorPath + @"\Main\Monitor\Source\MemoryMap\Xslt";
				else if(Directory.Exists(monitorPath + @"\Monitor\Xslt"))
					monitorMediaPath = monitorPath + @"\Monitor\Xslt";
				else
					monitorPath = Path.GetDirectoryName(monitorPath);
			}
			if(monitorMediaPath == null)
			{
				Display.Error("Missing the folder " + System.Windows.Forms.Application.ExecutablePath + "\\MonitorXslt\\ that contains the memory export conversion files");
				return null;
			}

			SortedList converters = new SortedList();
			MemoryXsltConverter converter;
			foreach(string memoryConverterFilespec in Directory.GetFiles(monitorMediaPath, "*.xslt"))
			{
				converter = new MemoryXsltConverter(memoryConverterFilespec);
				converters.Add(converter.Name, converter);
			}
			return converters;
		}

		/// <summary>
		/// Builds a Root element with one Page element per manager page, carrying both addresses as
		/// hex attributes, and one Byte child per byte.
		/// </summary>
		private XmlVarNode MemoryContent()
		{
			XmlDocument xmlMemoryContent = new XmlDocument();
			xmlMemoryContent.LoadXml("<Root/>");
			XmlVarNode xmlRoot = new XmlVarNode(xmlMemoryContent.DocumentElement);
			foreach(IMemoryPage memoryPage in ((IMediaRemoteDevice)m_device).VirtualMemoryManager.Pages)
			{
				XmlVarNode pageNode = xmlRoot.CreateNode("Page");
				pageNode.SetAttribute("virtualAddress", "0x" + memoryPage.VirtualAddress.ToString("X06"));
				pageNode.SetAttribute("virtualBaseAddress", "0x" + memoryPage.VirtualBaseAddress.ToString("X04"));
				// Copying into a PageSize buffer gives every Page exactly PageSize Byte nodes,
				// zero-padding shorter content; CopyTo throws if the content is longer.
				byte[] pageContent = new byte[((IMediaRemoteDevice)m_device).VirtualMemoryManager.PageSize];
				memoryPage.GetContent().CopyTo(pageContent, 0);
				foreach(byte pageBit in pageContent)
					pageNode.CreateNode("Byte").InnerText = "0x" + pageBit.ToString("X02");
			}
			return xmlRoot;
		}
		#endregion
	}
}
