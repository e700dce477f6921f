/*
 * Design-time selection rules that take every resize handle away from controls whose type derives
 * from CommandPanelBase, so their size stays as loaded from resources.
 */
#region

using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using System.Windows.Forms;

#endregion

namespace Calbelia.StreamPoint.Core.UI
{
    public class CommandPanelDesigner : ControlDesigner
    {
        // Public Properties ======================================================
        public override SelectionRules SelectionRules
        {
            get
            {
                // IsSubclassOf is false for CommandPanelBase itself, so the base class keeps its
                // resize handles.
                if (Control.GetType().IsSubclassOf(typeof (CommandPanelBase)))
                    return base.SelectionRules & ~SelectionRules.AllSizeable;
                else
                    return base.SelectionRules;
            }
        }
    }
}
