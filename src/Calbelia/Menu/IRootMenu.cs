/*
 * Declares a top-level menu that can also create unparented submenus, leaves and separators.
 */
namespace Calbelia.Menu
{
    public interface IRootMenu : IMenuBase
    {
        ISubmenuMenuItem CreateSubmenu();

        ISubmenuMenuItem CreateSubmenu(string text);

        ILeafMenuItem CreateLeaf();

        ILeafMenuItem CreateLeaf(string text);

        ILeafMenuItem CreateSeparator();
    }
}
