/*
 * Tuner mode bit flags; modes combine with bitwise OR, and Default is zero.
 */
using System;
using System.Runtime.InteropServices;

namespace Calbelia.StreamPoint.DirectShow.Interop
{
	[ComVisible(false)]
	[Flags]
	public enum AMTunerModeType
	{
		Default = 0,
		TV = 1,
		FMRadio = 2,
		AMRadio = 4,
		Dss = 8,
	}
}
