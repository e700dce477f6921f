/*
 * Declares an indexed, enumerable list of root menus with lookup, add, insert and remove. Unlike
 * item collections, adding a root sets no parent.
 */
using System.Collections;

namespace Calbelia.Menu
{
    public interface IRootMenuCollection : IEnumerable
    {
        int Count { get; }

        IRootMenu this[int index] { get; }

        IRootMenu[] ToArray();

        bool Contains(IRootMenu rootMenu);

        int IndexOf(IRootMenu rootMenu);

        int Add(IRootMenu rootMenu);

        void AddRange(IRootMenu[] rootMenus);

        void Insert(int index, IRootMenu rootMenu);

        void Remove(IRootMenu rootMenu);

        void RemoveAt(int index);

        void Clear();
    }
}
