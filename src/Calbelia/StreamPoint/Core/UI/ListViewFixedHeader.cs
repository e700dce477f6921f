using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Calbelia.StreamPoint.Core.UI
{
    /// <summary>
    /// A list view whose column headers the user cannot drag to another width, and that tells
    /// which item the mouse rests on (ItemHover, with the item's index).
    /// </summary>
    [ToolboxItem(true)]
    public class ListViewFixedHeader : ListView
    {
        public class ItemHoverEventArgs : EventArgs
        {
            private int m_item;

            public ItemHoverEventArgs(int item)
            {
                m_item = item;
            }

            /// <summary>
            /// Index of the item under the mouse.
            /// </summary>
            public int Item
            {
                get { return m_item; }
            }
        }

        public delegate void ItemHoverEventHandler(object sender, ItemHoverEventArgs e);

        /// <summary>
        /// Raised once each time the mouse comes onto another item.
        /// </summary>
        public new event ItemHoverEventHandler ItemHover;

        private int m_hoverItem = -1;

        public ListViewFixedHeader()
        {
        }

        protected override void OnColumnWidthChanging(ColumnWidthChangingEventArgs e)
        {
            e.NewWidth = Columns[e.ColumnIndex].Width;
            e.Cancel = true;
            base.OnColumnWidthChanging(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            ListViewItem item = GetItemAt(e.X, e.Y);
            int index = item == null ? -1 : item.Index;
            if (index != m_hoverItem)
            {
                m_hoverItem = index;
                if (index >= 0 && ItemHover != null)
                    ItemHover(this, new ItemHoverEventArgs(index));
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            m_hoverItem = -1;
        }
    }
}
