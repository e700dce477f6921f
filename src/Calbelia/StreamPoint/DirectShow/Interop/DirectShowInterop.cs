/*
 * Declares DirectShow COM interop types: a frame-stepping interface and enumerations for pin
 * direction, tuner input, VMR aspect ratio and rendering modes, Video for Windows compression
 * dialogs, and VideoProcAmp flags and properties. Enums marked ComVisible(false) are kept out of
 * COM exposure, and the interface is reached through IUnknown rather than IDispatch.
 */
using System;
using System.Runtime.InteropServices;

namespace Calbelia.StreamPoint.DirectShow.Interop
{
	#region IVideoFrameStep

	/// <summary>
	/// Summary description for IVideoFrameStep.
	/// </summary>
	[ComImport,
	 Guid("e46a9787-2b71-444d-a4b5-1fab7b708d6a"),
	 InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
	 ComVisible(true),
	]
	public interface IVideoFrameStep
	{
		/// <summary>
		/// PreserveSig hands the raw HRESULT back as an int instead of turning failures into
		/// exceptions, so callers must check the returned code themselves.
		/// </summary>
		[PreserveSig]
		int Step(int dwFrames, [In, MarshalAs(UnmanagedType.IUnknown)]object pStepObject);

		[PreserveSig]
		int CanStep(int bMultiple, [In, MarshalAs(UnmanagedType.IUnknown)]object pStepObject);

		[PreserveSig]
		int CancelStep();
	}

	#endregion

	#region Unmanaged in address space enumerations

	/// <summary>Pin Direction</summary>
	[ComVisible(false)]
	public enum PinDirection
	{
		Input	= 0,
		/// <summary>
		/// Resolves to 1, directly after Input at 0.
		/// </summary>
		Output	= Input + 1,
	}

	/// <summary> Tuner input type (cable, antenna)</summary>
	[ComVisible(false)]
	public enum TunerInputType
	{
		Cable,
		Antenna
	}

	[ComVisible(false)]
	public enum VMR9AspectRatioMode : uint
	{
		None = 0,
		LetterBox
	}
	/// <summary>Specifies preferred rendering mode</summary>
	[ComVisible(false)]
	public enum VMRMode9 : uint
	{
		/// <summary>
		/// Each mode is a distinct bit (1, 2, 4), so the three values never overlap.
		/// </summary>
		Windowed = 0x0001,
		Windowless = 0x0002,
		Renderless = 0x0004
	}

	/// <summary>Specifies preferred rendering mode</summary>
	[ComVisible(false)]
	public enum VMRMode : uint
	{
		Windowed = 0x0001,
		Windowless = 0x0002,
		Renderless = 0x0004
	}

	public enum VfwCompressDialogs
	{
		Config = 0x01,
		About = 0x02,
		QueryConfig = 0x04,
		QueryAbout = 0x08
	}
	#endregion

	#region interfaces.cs

	/// <summary>Flags for VideoProcAmp settings</summary>
	[ComVisible(false)]
	[Flags]
	public enum VideoProcAmpFlags
	{
		/// <summary>Auto controlled</summary>
		VideoProcAmp_Flags_Auto   = 0x0001,
		/// <summary>Manually controlled</summary>
		VideoProcAmp_Flags_Manual = 0x0002
	}

	/// <summary>Property setting for VideoProcAmp</summary>
	[ComVisible(false)]
	public enum VideoProcAmpProperty
	{
		/// <summary>
		/// Members take implicit values 0 through 9 in declaration order, so inserting or
		/// reordering one shifts every later value.
		/// </summary>
		VideoProcAmp_Brightness,
		VideoProcAmp_Contrast,
		VideoProcAmp_Hue,
		VideoProcAmp_Saturation,
		VideoProcAmp_Sharpness,
		VideoProcAmp_Gamma,
		VideoProcAmp_ColorEnable,
		VideoProcAmp_WhiteBalance,
		VideoProcAmp_BacklightCompensation,
		VideoProcAmp_Gain
	}

	#endregion
}
