using System;
using System.Drawing;
using System.Windows.Forms;

namespace Calbelia.StreamPoint.Core.UI
{
    /// <summary>
    /// The control that draws one ExplorerItem in its Explorer: the item's icon (from the
    /// explorer's Icons, else its ImageList) above its text, on the highlight colour when the item
    /// is selected and on the hover colour while the mouse is over it (HooverSelection). A click
    /// selects the item.
    /// </summary>
    internal class ExplorerItemControl : Control
    {
        internal ExplorerItem m_explorerItem;
        private bool m_hoovering;
        private ToolTip m_toolTip = new ToolTip();

        internal event EventHandler ItemSelected;
        internal event EventHandler hooverSelectionChanged;

        public ExplorerItemControl(ExplorerItem explorerItem)
        {
            // Painting everything in WM_PAINT with double buffering avoids flicker; ResizeRedraw
            // repaints the whole control on every resize.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
            SetExplorerItem(explorerItem);
        }

        internal void SetExplorerItem(ExplorerItem explorerItem)
        {
            // Returning on the same item keeps the handler from being added twice.
            if (m_explorerItem == explorerItem)
                return;

            // The old item is unhooked first, so its later changes no longer repaint this control.
            if (m_explorerItem != null)
                m_explorerItem.PropertiesChanged -= new EventHandler(OnPropertiesChanged);
            m_explorerItem = explorerItem;
            // The item must not be null.
            m_explorerItem.PropertiesChanged += new EventHandler(OnPropertiesChanged);
            InitializeProperties();
        }

        /// <summary>
        /// Takes the item's text and tooltip, and the explorer's colours, again.
        /// </summary>
        internal void InitializeProperties()
        {
            Text = m_explorerItem.Text;
            m_toolTip.SetToolTip(this, m_explorerItem.ToolTipText);
            // With no parent explorer the control keeps its current colours and font.
            if (Explorer != null)
            {
                BackColor = Explorer.BackColor;
                Font = Explorer.Font;
            }
            Invalidate();
        }

        internal bool Hoovering
        {
            get { return m_hoovering; }
            set
            {
                if (m_hoovering != value)
                {
                    m_hoovering = value;
                    Invalidate();
                }
            }
        }

        private Explorer Explorer
        {
            get { return m_explorerItem.parent; }
        }

        private void OnPropertiesChanged(object sender, EventArgs e)
        {
            InitializeProperties();
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (ItemSelected != null)
                ItemSelected(this, EventArgs.Empty);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // Hover is only shown when the explorer enables HooverSelection; leaving always clears
            // it.
            if (Explorer != null && Explorer.HooverSelection)
            {
                Hoovering = true;
                if (hooverSelectionChanged != null)
                    hooverSelectionChanged(this, EventArgs.Empty);
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            Hoovering = false;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Explorer explorer = Explorer;
            Color back = BackColor;
            if (explorer != null)
            {
                // Selection takes precedence over hover.
                if (m_explorerItem.Selected)
                    back = explorer.HighlightColor;
                else if (m_hoovering)
                    back = explorer.HooverColor;
            }
            using (Brush brush = new SolidBrush(back))
                e.Graphics.FillRectangle(brush, ClientRectangle);

            // With a 32-pixel icon the text starts at 4 + 32 + 2 = 38.
            int textTop = 4;
            int index = m_explorerItem.ImageIndex;
            if (explorer != null && index >= 0)
            {
                // Icons takes precedence; an index beyond Icons, or an entry that is no Icon,
                // falls back to the ImageList.
                Icon icon = index < explorer.Icons.Count ? explorer.Icons[index] as Icon : null;
                if (icon != null)
                {
                    // Centred horizontally: in an 80-pixel control a 32-pixel icon is drawn at x =
                    // 24.
                    e.Graphics.DrawIcon(icon, new Rectangle((Width - icon.Width) / 2, 4, icon.Width, icon.Height));
                    textTop += icon.Height + 2;
                }
                else if (explorer.ImageList != null && index < explorer.ImageList.Images.Count)
                {
                    explorer.ImageList.Draw(e.Graphics, (Width - explorer.ImageList.ImageSize.Width) / 2, 4, index);
                    textTop += explorer.ImageList.ImageSize.Height + 2;
                }
            }

            // Math.Max keeps the height from going negative when the control is shorter than
            // textTop.
            Rectangle textBounds = new Rectangle(2, textTop, Width - 4, Math.Max(0, Height - textTop));
            TextRenderer.DrawText(e.Graphics, Text, Font, textBounds, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.Top | TextFormatFlags.WordBreak);

            if (m_explorerItem.Selected && explorer != null)
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, explorer.BoorderColor, ButtonBorderStyle.Solid);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_explorerItem != null)
                    m_explorerItem.PropertiesChanged -= new EventHandler(OnPropertiesChanged);
                m_toolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
