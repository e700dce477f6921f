/*
 * Internal contract that returns a memory page chosen to be overwritten.
 */
using Calbelia.StreamPoint.Device.Vmm;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	internal interface IVirtualMemoryControl
	{
        IMemoryPage GetPageToOverwrite();
	}
}
