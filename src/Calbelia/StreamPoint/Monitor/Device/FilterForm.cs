/*
 * A dialog for choosing which named events are displayed. The caller's Hashtable maps each name to
 * an int, where 1 means shown. OnLoad turns each entry into a checkbox item, and Select All checks
 * every item. FilterTable writes the check states back into the same table and returns it, so the
 * caller's table changes in place.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Calbelia.StreamPoint.Monitor.Device
{
	/// <summary>
	/// Summary description for FilterForm.
	/// </summary>
	public class FilterForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListView listViewFilter;
		/// <summary>
		/// Held by reference and not copied, so FilterTable's writes are visible to whoever passed
		/// it in.
		/// </summary>
		private System.Collections.Hashtable m_table;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button buttonSelectAll;

		public FilterForm (Hashtable table) : this ()
		{
			m_table = table;
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FilterForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (disposing)
				if (components != null) 
				{
					components.Dispose();
				}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.listViewFilter = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.label1 = new System.Windows.Forms.Label();
			this.buttonSelectAll = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listViewFilter
			// 
			this.listViewFilter.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.listViewFilter.CheckBoxes = true;
			this.listViewFilter.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							  this.columnHeader1});
			this.listViewFilter.GridLines = true;
			this.listViewFilter.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listViewFilter.HideSelection = false;
			this.listViewFilter.Location = new System.Drawing.Point(16, 40);
			this.listViewFilter.Name = "listViewFilter";
			this.listViewFilter.Size = new System.Drawing.Size(256, 208);
			this.listViewFilter.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.listViewFilter.TabIndex = 0;
			this.listViewFilter.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Width = 252;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(160, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "Check events to be displayed";
			// 
			// buttonSelectAll
			// 
			this.buttonSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonSelectAll.Location = new System.Drawing.Point(200, 8);
			this.buttonSelectAll.Name = "buttonSelectAll";
			this.buttonSelectAll.Size = new System.Drawing.Size(75, 24);
			this.buttonSelectAll.TabIndex = 2;
			this.buttonSelectAll.Text = "Select All";
			this.buttonSelectAll.Click += new System.EventHandler(this.OnbuttonSelectAllClick);
			// 
			// FilterForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Controls.Add(this.buttonSelectAll);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.listViewFilter);
			this.Name = "FilterForm";
			this.Text = "Filter Events";
			this.Load += new System.EventHandler(this.OnLoad);
			this.ResumeLayout(false);

		}

		private void OnLoad (object sender, System.EventArgs e)
		{
			ListViewItem item;
			foreach (String key in m_table.Keys)
			{
				item = new ListViewItem(key);
				// Each value must be a boxed int. Any value other than 1, such as 0 or 2, gives an
				// unchecked item.
				item.Checked = ((int) m_table[key] == 1);
				listViewFilter.Items.Add(item);
			}
		}

		private void OnbuttonSelectAllClick(object sender, System.EventArgs e)
		{
			foreach (ListViewItem item in listViewFilter.Items)
			{
				// Selection is set too, and because HideSelection is false the highlight stays
				// visible.
				item.Selected = true;
				item.Checked = true;
			}
			listViewFilter.Refresh();
		}

		public Hashtable FilterTable
		{
			get
			{
				foreach (ListViewItem item in listViewFilter.Items)
				{
					// Every key is rewritten as 1 or 0, so an entry that held 2 and stayed
					// unchecked becomes 0 after this getter runs.
					m_table[item.Text] = item.Checked ? 1 : 0;
				}
				return m_table;
			}
		}
	}
}
