/*
 * Declares an indexed, enumerable list of menu items. The implementation in Menu.cs sets the
 * parent of each added or inserted item to the owning menu.
 */
using System.Collections;

namespace Calbelia.Menu
{
    public interface IMenuItemCollection : IEnumerable
    {
        int Count { get; }

        IMenuItem this[int index] { get; }

        IMenuItem[] ToArray();

        bool Contains(IMenuItem menuItem);

        int IndexOf(IMenuItem menuItem);

        int Add(IMenuItem menuItem);
        
        void AddRange(IMenuItem[] menuItems);
        
        void Insert(int index, IMenuItem menuItem);

        void Remove(IMenuItem menuItem);

        void RemoveAt(int index);

        void Clear();
    }
}
