/*
 * Two directions only: TopDown and Offset equal Ascending, while BottomUp and VirtualBaseAddress
 * equal Descending.
 */
namespace Calbelia.StreamPoint.Device.Vmm
{
    public enum SortOrder
    {
        Ascending,
        Descending,
        TopDown = Ascending,
        BottomUp = Descending,
        Offset = Ascending,
        VirtualBaseAddress = Descending
    }
}
