/*
 * Receives one call per node while Accept walks a menu tree.
 */
namespace Calbelia.Menu
{
    public interface IMenuVisitor
    {
        void VisitRootMenu(IRootMenu rootMenu);

        void VisitSubmenu(ISubmenuMenuItem submenu);

        void VisitLeaf(ILeafMenuItem leafMenuItem);
    }
}
