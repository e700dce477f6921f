/*
 * Extends the shared menu members with an item's parent, its position among siblings, its
 * ancestors and a separator flag.
 */
namespace Calbelia.Menu
{
    public interface IMenuItem : IMenuBase
    {
        int Index { get; }

        IMenuItem PreviousItem { get; }

        IMenuItem NextItem { get; }

        IMenuBase Parent { get; }

        IMenuBase GetAncestorAt(int level);

        bool IsSeparator { get; }
    }
}
