/*
 * Four sort orders for menu items; the members after the first take the implicit values 1 through
 * 3.
 */
namespace Calbelia.StreamPoint.Device.MediaRemote
{
    public enum MenuItemSortOrder
    {
        NearestItemFirst = 0,
        AscendingNearestItemFirst,
        DescendingNearestItemFirst,
        NearestItemLast
    }
}
