/*
 * A user control that shows a sequence of items as rows in a sortable details list, set inside a
 * group box on a panel whose layout and text come from resources. SetCollection rebuilds the list:
 * it clears it, adds one column per property name, then one row per item, with the first property
 * as row text and the rest as subitems.
 */
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Calbelia.StreamPoint.Base;
using Calbelia.UI.Extensions;

namespace Calbelia.StreamPoint.Monitor.CustomUI
{
    public class ItemCollection : UserControl
    {
        private Panel m_contentPanel;
        private GroupBox m_groupBox1;
        private SortableListView m_listItemCollection;
        private ColumnHeader m_columnHeader1;
        private ColumnHeader m_columnHeader2;
        private ColumnHeader m_columnHeader3;
        private ColumnHeader m_columnHeader4;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private Container components = null;

		public ItemCollection()
		{
			// This call is required by the Windows.Forms Designer.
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ItemCollection));
            this.m_contentPanel = new System.Windows.Forms.Panel();
            this.m_groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_listItemCollection = new Calbelia.UI.Extensions.SortableListView();
            this.m_columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.m_columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.m_columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.m_columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.m_contentPanel.SuspendLayout();
            this.m_groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_contentPanel
            // 
            this.m_contentPanel.AccessibleDescription = resources.GetString("m_contentPanel.AccessibleDescription");
            this.m_contentPanel.AccessibleName = resources.GetString("m_contentPanel.AccessibleName");
            this.m_contentPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_contentPanel.Anchor")));
            this.m_contentPanel.AutoScroll = ((bool)(resources.GetObject("m_contentPanel.AutoScroll")));
            this.m_contentPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_contentPanel.AutoScrollMargin")));
            this.m_contentPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_contentPanel.AutoScrollMinSize")));
            this.m_contentPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_contentPanel.BackgroundImage")));
            this.m_contentPanel.Controls.Add(this.m_groupBox1);
            this.m_contentPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_contentPanel.Dock")));
            this.m_contentPanel.Enabled = ((bool)(resources.GetObject("m_contentPanel.Enabled")));
            this.m_contentPanel.Font = ((System.Drawing.Font)(resources.GetObject("m_contentPanel.Font")));
            this.m_contentPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_contentPanel.ImeMode")));
            this.m_contentPanel.Location = ((System.Drawing.Point)(resources.GetObject("m_contentPanel.Location")));
            this.m_contentPanel.Name = "m_contentPanel";
            this.m_contentPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_contentPanel.RightToLeft")));
            this.m_contentPanel.Size = ((System.Drawing.Size)(resources.GetObject("m_contentPanel.Size")));
            this.m_contentPanel.TabIndex = ((int)(resources.GetObject("m_contentPanel.TabIndex")));
            this.m_contentPanel.Text = resources.GetString("m_contentPanel.Text");
            this.m_contentPanel.Visible = ((bool)(resources.GetObject("m_contentPanel.Visible")));
            // 
            // m_groupBox1
            // 
            this.m_groupBox1.AccessibleDescription = resources.GetString("m_groupBox1.AccessibleDescription");
            this.m_groupBox1.AccessibleName = resources.GetString("m_groupBox1.AccessibleName");
            this.m_groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_groupBox1.Anchor")));
            this.m_groupBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_groupBox1.BackgroundImage")));
            this.m_groupBox1.Controls.Add(this.m_listItemCollection);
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
            // m_listItemCollection
            // 
            this.m_listItemCollection.AccessibleDescription = resources.GetString("m_listItemCollection.AccessibleDescription");
            this.m_listItemCollection.AccessibleName = resources.GetString("m_listItemCollection.AccessibleName");
            this.m_listItemCollection.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("m_listItemCollection.Alignment")));
            this.m_listItemCollection.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_listItemCollection.Anchor")));
            this.m_listItemCollection.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_listItemCollection.BackgroundImage")));
            this.m_listItemCollection.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_columnHeader1,
            this.m_columnHeader2,
            this.m_columnHeader3,
            this.m_columnHeader4});
            this.m_listItemCollection.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_listItemCollection.Dock")));
            this.m_listItemCollection.Enabled = ((bool)(resources.GetObject("m_listItemCollection.Enabled")));
            this.m_listItemCollection.Font = ((System.Drawing.Font)(resources.GetObject("m_listItemCollection.Font")));
            this.m_listItemCollection.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_listItemCollection.ImeMode")));
            this.m_listItemCollection.LabelWrap = ((bool)(resources.GetObject("m_listItemCollection.LabelWrap")));
            this.m_listItemCollection.Location = ((System.Drawing.Point)(resources.GetObject("m_listItemCollection.Location")));
            this.m_listItemCollection.MultiSelect = false;
            this.m_listItemCollection.Name = "m_listItemCollection";
            this.m_listItemCollection.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_listItemCollection.RightToLeft")));
            this.m_listItemCollection.Size = ((System.Drawing.Size)(resources.GetObject("m_listItemCollection.Size")));
            this.m_listItemCollection.TabIndex = ((int)(resources.GetObject("m_listItemCollection.TabIndex")));
            this.m_listItemCollection.Text = resources.GetString("m_listItemCollection.Text");
            this.m_listItemCollection.View = System.Windows.Forms.View.Details;
            this.m_listItemCollection.Visible = ((bool)(resources.GetObject("m_listItemCollection.Visible")));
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
            // ItemCollection
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.m_contentPanel);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "ItemCollection";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.m_contentPanel.ResumeLayout(false);
            this.m_groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
        #endregion

        public void SetCollection(string[] propertyNames, IEnumerable itemCollection)
        {
            // ListView.Clear drops the designer columns as well as any rows, so the given names
            // alone define the columns.
            m_listItemCollection.Clear();

            foreach (string name in propertyNames)
            {
                // Width is split evenly after holding back 40 pixels: a 440-pixel list with 4
                // names gives each column 100.
                m_listItemCollection.Columns.Add(name, (m_listItemCollection.Width - 40) / propertyNames.Length ,HorizontalAlignment.Left);
            }

            // Each element is cast to IItem, and a non-IItem element throws InvalidCastException.
            foreach (IItem item in itemCollection)
            {
                ListViewItem viewItem = null;

                foreach (string name in propertyNames)
                {
                    if (viewItem == null)
                    {
                        viewItem = new ListViewItem();
                        // The row keeps the item's Handle rather than the item itself.
                        viewItem.Tag = item.Handle;
                        viewItem.Text = item[name];
                    }
                    else
                    {
                        viewItem.SubItems.Add(item[name]);
                    }
                }

                m_listItemCollection.Items.Add(viewItem);
            }
        }
    }
}
