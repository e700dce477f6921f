using System.ComponentModel;
using System.Drawing;

namespace Calbelia.StreamPoint.Core.UI
{
    /// <summary>
    /// A page of the settings dialog; the dialog lists it in its explorer with its Text and
    /// GetImage().
    /// </summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class SettingsView : ViewBase
    {
        public SettingsView()
        {
        }

        /// <summary>
        /// The page's icon in the explorer pane.
        /// </summary>
        public virtual Icon GetImage()
        {
            return null;
        }
    }
}
