/*
 * Void callback signature receiving a virtual address, a physical base address and a validated
 * flag.
 */
namespace Calbelia.StreamPoint.Device.Vmm
{
    public delegate void PageValidationDelegate( int virtualAddress, int physicalBaseAddress, bool validated );
}
