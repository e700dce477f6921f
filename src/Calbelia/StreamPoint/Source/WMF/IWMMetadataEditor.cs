/*
 * COM interface that opens a Windows Media file by its wide-string name and offers Close and Flush
 * operations.
 */
using System;
using System.Runtime.InteropServices;

namespace Calbelia.StreamPoint.Source.WMF
{
	[ComImport, 
		Guid("96406BD9-2B2B-11d3-B36B-00C04F6108FF"), 
		InterfaceType(ComInterfaceType.InterfaceIsIUnknown)
	]
	public interface IWMMetadataEditor
	{
		void Open([In, MarshalAs(UnmanagedType.LPWStr)] string pwszFilename);
		uint Close();
		uint Flush();
	}
}
