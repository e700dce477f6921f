/*
 * Two negative sub-channel values: NoTune is -2 and Default is -1.
 */
namespace Calbelia.StreamPoint.DirectShow.Interop
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public enum AMTunerSubChannel
	{
		NoTune = -2,
		Default = -1,
	}
}
