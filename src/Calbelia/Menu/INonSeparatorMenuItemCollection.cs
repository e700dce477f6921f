/*
 * Declares a read-only, indexed view of a menu's items that leaves out separators.
 */
using System.Collections;

namespace Calbelia.Menu
{
    public interface INonSeparatorMenuItemCollection : IEnumerable
    {
        int Count { get; }

        int IndexOf(IMenuItem menuItem);

        IMenuItem this[int index] { get; }
    }
}
