/*
 * Declares the COM interface that reads Windows Media file header attributes, plus an enumeration
 * of codec types. The two index-based methods carry Obsolete, so any call to them raises a
 * compiler warning, while lookup by name stays unmarked.
 */
using System;
using System.Runtime.InteropServices;


namespace Calbelia.StreamPoint.Source.WMF
{
	[ComImport, 
		Guid("15CC68E3-27CC-4ecd-B222-3F5D02D80BD5"),
		InterfaceType(ComInterfaceType.InterfaceIsIUnknown)
	]
	public interface IWMHeaderInfo3
	{
		[Obsolete]
		uint GetAttributeCount([In] ushort wStreamNum,
			out ushort pcAttributes);

		[Obsolete]
		uint GetAttributeByIndex( 
			[In] ushort wIndex,
			[In, Out] ref ushort pwStreamNum,
			[Out, MarshalAs(UnmanagedType.LPWStr)]string pwszName,
			[In, Out]ref ushort pcchNameLen, 
			out WMT_ATTR_DATATYPE pType,
			[Out, MarshalAs(UnmanagedType.LPArray)]byte[] pValue,
			[In, Out]ref ushort pcbLength);

		/// <summary>
		/// The stream number, data type and length travel by reference, so the native side can both
		/// read and update them; pValue is marshalled as a byte array buffer.
		/// </summary>
		uint GetAttributeByName(
			[In, Out] ref ushort pwStreamNum,
			[In, MarshalAs(UnmanagedType.LPWStr)]string pszName,
			[In, Out] ref WMT_ATTR_DATATYPE pType,
			[Out, MarshalAs(UnmanagedType.LPArray)]byte[] pValue,
			[In, Out]ref ushort pcbLength);
	}

	public enum WMT_CODEC_INFO_TYPE
	{
		WMT_CODECINFO_AUDIO = 0,
		WMT_CODECINFO_VIDEO = 1,
		WMT_CODECINFO_UNKNOWN = 0xffffff
	}
}
