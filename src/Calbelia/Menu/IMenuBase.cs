/*
 * Declares what roots and items share: text, child items and their non-separator view, tree
 * position (root, level, path), visitor entry, tag and check state.
 */
namespace Calbelia.Menu
{
    public interface IMenuBase
    {
        string Text { get; }

        IMenuItemCollection Items { get; }

        INonSeparatorMenuItemCollection NonSeparatorItems { get; }

        bool IsParent { get; }

        bool IsAncestorOf(IMenuItem menuItem);

        IRootMenu Root { get; }

        int Level { get; }

        string Path { get; }

        object Tag { get; set; }

        void Accept(IMenuVisitor visitor);

        bool Checked { get; set; }
    }
}
