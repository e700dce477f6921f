using System;
using System.Runtime.InteropServices;

namespace Calbelia.StreamPoint.Source.WMF
{
	/// <summary>
	/// Reads the DRM properties of a protected file opened by the metadata editor (a view of the
	/// same editor object).
	/// </summary>
	[ComImport,
		Guid("FF130EBC-A6C3-42A6-B401-C3382C3E08B3"),
		InterfaceType(ComInterfaceType.InterfaceIsIUnknown)
	]
	public interface IWMDRMEditor
	{
		uint GetDRMProperty(
			[In, MarshalAs(UnmanagedType.LPWStr)] string pwstrName,
			[In, Out] ref WMT_ATTR_DATATYPE pdwType,
			[Out, MarshalAs(UnmanagedType.LPArray)] byte[] pValue,
			[In, Out] ref ushort pcbLength);
	}
}
