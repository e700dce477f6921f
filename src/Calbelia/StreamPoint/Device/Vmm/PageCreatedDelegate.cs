/*
 * Void callback signature receiving a created page's virtual base address.
 */
namespace Calbelia.StreamPoint.Device.Vmm
{
    public delegate void PageCreatedDelegate( int virtualBaseAddress );
}
