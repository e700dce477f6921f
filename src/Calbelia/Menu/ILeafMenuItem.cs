namespace Calbelia.Menu
{
    /// <summary>
    /// A menu item without children: an action, or a separator.
    /// </summary>
    public interface ILeafMenuItem : IMenuItem
    {
    }
}
