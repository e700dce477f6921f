/*
 * Three page states, numbered 0 to 2 in declared order.
 */
namespace Calbelia.StreamPoint.Device.Vmm
{
    public enum PhysicalMemoryPageState
    {
        VirtualOnly,
        Transferred,
        Validated
    }
}
