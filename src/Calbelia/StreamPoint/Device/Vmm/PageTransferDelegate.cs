/*
 * Void callback signature receiving a virtual address and a physical base address.
 */
namespace Calbelia.StreamPoint.Device.Vmm
{
    public delegate void PageTransferDelegate( int virtualAddress, int physicalBaseAddress );
}
