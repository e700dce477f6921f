/*
 * Tuner signal states; NA is ~0, meaning all bits set, or -1.
 */
namespace Calbelia.StreamPoint.DirectShow.Interop
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public enum AMTunerSignalStrength
	{
		NA = ~0,
		NoSignal = 0,
		SignalPresent = 1,
	}
}
