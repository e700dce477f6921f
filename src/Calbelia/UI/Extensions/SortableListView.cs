using System.Collections;
using System.Windows.Forms;

namespace Calbelia.UI.Extensions
{
	/// <summary>
	/// A list view that sorts its items on the text of a column when the column's header is
	/// clicked, each click on the same column reversing the order.
	/// </summary>
	public class SortableListView : ListView
	{
		private int m_sortColumn = -1;

		protected override void OnColumnClick(ColumnClickEventArgs e)
		{
			Sorting = (e.Column == m_sortColumn && Sorting == SortOrder.Ascending) ? SortOrder.Descending : SortOrder.Ascending;
			m_sortColumn = e.Column;
			ListViewItemSorter = new ColumnComparer(e.Column, Sorting);
			base.OnColumnClick(e);
		}

		private class ColumnComparer : IComparer
		{
			private int m_column;
			private int m_order;

			public ColumnComparer(int column, SortOrder order)
			{
				m_column = column;
				m_order = order == SortOrder.Descending ? -1 : 1;
			}

			public int Compare(object x, object y)
			{
				return m_order * string.Compare(Text((ListViewItem)x), Text((ListViewItem)y));
			}

			private string Text(ListViewItem item)
			{
				return m_column < item.SubItems.Count ? item.SubItems[m_column].Text : "";
			}
		}
	}
}
