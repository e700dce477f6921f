/*
 * Tuner event codes used with DirectShow interop; Changed has value 1.
 */
namespace Calbelia.StreamPoint.DirectShow.Interop
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public enum AMTunerEventType
	{
		Changed = 0x1
	}
}
