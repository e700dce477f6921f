/*
 * Void callback signature receiving the virtual base address of an already-processed page fault.
 */
namespace Calbelia.StreamPoint.Device.Vmm
{
    public delegate void PageFaultAlreadyProcessedDelegate( int virtualBaseAddress );
}
