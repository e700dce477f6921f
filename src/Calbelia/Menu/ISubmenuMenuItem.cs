namespace Calbelia.Menu
{
    /// <summary>
    /// A menu item that holds other items.
    /// </summary>
    public interface ISubmenuMenuItem : IMenuItem
    {
    }
}
