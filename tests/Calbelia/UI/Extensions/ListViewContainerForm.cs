/*
 * Builds a window for checking by hand how two SortableListView controls sort: one with justified
 * columns and a case-insensitive text comparer on both columns, and one whose first column is set
 * as the default sort column. The constructor builds and lays out the controls, then configures
 * the lists, then fills them through Add and Add2. Each list is configured before any item is
 * inserted into it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Calbelia.UI.Extensions
{
	public class ListViewContainerForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label m_label1;
		private System.Windows.Forms.ColumnHeader nameColumnHeader;
		private System.Windows.Forms.ColumnHeader birthdayColumnHeader;
		private Calbelia.UI.Extensions.SortableListView m_sortableListView;
		private System.Windows.Forms.Label label2;
		private Calbelia.UI.Extensions.SortableListView m_sortableListView2;
		private System.Windows.Forms.ColumnHeader frenchColumnHeader;
		private System.Windows.Forms.ColumnHeader englishColumnHeader;
		private System.ComponentModel.Container components = null;
		public ListViewContainerForm()
		{
			InitializeComponent();

			m_sortableListView.Justified = true;
			// One comparer type per column, in column order. The birthday column is compared as
			// text too, because Add stores each date as a short date string.
			m_sortableListView.ColumnTypes = new Type[] { typeof (ListViewItemCaseInsensitiveTextComparer), typeof (ListViewItemCaseInsensitiveTextComparer) };

			Add("Henri Valcourt", new DateTime(1969, 12, 15));
			Add("Denis Morvand", new DateTime(1969, 5, 23));
			// Entries that differ only in case give the case-insensitive comparer something to
			// order.
			Add("a", new DateTime(2003, 9, 19));
			Add("Aa", new DateTime(2003, 9, 19));
			Add("B", new DateTime(2003, 9, 19));
			Add("b", new DateTime(2003, 9, 19));
			Add("bA", new DateTime(2003, 9, 19));

			// Marks the first column of the second list as its default sort column, as its label
			// describes.
			m_sortableListView2.SortColumnIndex = 0;

			Add2("Lyon", "Lyons");
			Add2("ville", "town");
			Add2("Rome", "Roma");
			// Accented words give the sort non-ASCII text to order.
			Add2("Genève", "Geneva");
			Add2("Gênes", "Genoa");
			Add2("Genevilliers", "Genevilliers");
			Add2("Gand", "Gent");
			Add2("Bruxelles", "Brussels");
		}

		private void Add(string name, DateTime birthday)
		{
			string[] items = { name, birthday.ToShortDateString() };
			ListViewItem item = new ListViewItem(items, 0);
			m_sortableListView.Items.Add(item);
		}

		private void Add2(string word, string translation)
		{
			string[] items = { word, translation };
			ListViewItem item = new ListViewItem(items, 0);
			m_sortableListView2.Items.Add(item);
		}

		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.m_sortableListView = new Calbelia.UI.Extensions.SortableListView();
			this.nameColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.birthdayColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.m_label1 = new System.Windows.Forms.Label();
			this.m_sortableListView2 = new Calbelia.UI.Extensions.SortableListView();
			this.frenchColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.englishColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_sortableListView
			// 
			this.m_sortableListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_sortableListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								  this.nameColumnHeader,
																								  this.birthdayColumnHeader});
			this.m_sortableListView.Location = new System.Drawing.Point(16, 48);
			this.m_sortableListView.Name = "m_sortableListView";
			this.m_sortableListView.Size = new System.Drawing.Size(536, 97);
			this.m_sortableListView.TabIndex = 0;
			this.m_sortableListView.View = System.Windows.Forms.View.Details;
			// 
			// nameColumnHeader
			// 
			this.nameColumnHeader.Text = "Name";
			this.nameColumnHeader.Width = 139;
			// 
			// birthdayColumnHeader
			// 
			this.birthdayColumnHeader.Text = "Birthday";
			this.birthdayColumnHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.birthdayColumnHeader.Width = 287;
			// 
			// m_label1
			// 
			this.m_label1.Location = new System.Drawing.Point(16, 16);
			this.m_label1.Name = "m_label1";
			this.m_label1.Size = new System.Drawing.Size(240, 23);
			this.m_label1.TabIndex = 1;
			this.m_label1.Text = "Justified columns, no default sort column";
			// 
			// m_sortableListView2
			// 
			this.m_sortableListView2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_sortableListView2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								   this.frenchColumnHeader,
																								   this.englishColumnHeader});
			this.m_sortableListView2.Location = new System.Drawing.Point(16, 192);
			this.m_sortableListView2.Name = "m_sortableListView2";
			this.m_sortableListView2.Size = new System.Drawing.Size(536, 97);
			this.m_sortableListView2.TabIndex = 3;
			this.m_sortableListView2.View = System.Windows.Forms.View.Details;
			// 
			// frenchColumnHeader
			// 
			this.frenchColumnHeader.Text = "French";
			this.frenchColumnHeader.Width = 138;
			// 
			// englishColumnHeader
			// 
			this.englishColumnHeader.Text = "English";
			this.englishColumnHeader.Width = 152;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 160);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(288, 23);
			this.label2.TabIndex = 2;
			this.label2.Text = "Non justified columns, first column is default sort column";
			// 
			// ListViewContainerForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(568, 317);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.m_sortableListView2);
			this.Controls.Add(this.m_sortableListView);
			this.Controls.Add(this.m_label1);
			this.Name = "ListViewContainerForm";
			this.Text = "ListViewContainerForm";
			this.ResumeLayout(false);

		}
	}
}
