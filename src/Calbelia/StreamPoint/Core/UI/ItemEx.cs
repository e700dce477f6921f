using System.Windows.Forms;

namespace Calbelia.StreamPoint.Core.UI
{
    /// <summary>
    /// ListBox doesn't keep mapping between the Text and an attached object. ItemEx holds
    /// a display <c>Text</c> and an object <c>Tag</c> for use as a list item.
    /// </summary>
    public class ItemEx
    {
        /// <summary>
        /// Private so every item is created with its text and tag.
        /// </summary>
        ItemEx()
        {
        }
        public ItemEx( string text, object tag )
        {
            m_text  = text;
            m_tag   = tag;
        }

        public override string ToString()
        {
            // The list control shows whatever ToString returns, so this is the visible text; a
            // null text shows as empty.
            return m_text;
        }

        public object   Tag{ get { return m_tag; } }

        string  m_text  = null;
        object  m_tag   = null;
    }
}
