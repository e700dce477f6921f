/*
 * Void callback signature receiving a removed page's virtual base address.
 */
namespace Calbelia.StreamPoint.Device.Vmm
{
    public delegate void PageRemovedDelegate( int virtualBaseAddress );
}
