using System;
using System.Runtime.InteropServices;

namespace Calbelia.StreamPoint.DirectShow
{
	/// <summary>
	/// BITMAPINFOHEADER structure
	/// A 40byte header preceeding some video data that is part of a BITMAPINFO structure
	/// http://msdn.microsoft.com/library/default.asp?url=/library/en-us/gdi/bitmaps_6anh.asp
	/// </summary>
	[ComVisible(false), StructLayout(LayoutKind.Sequential, Pack=2)]
	public struct BitmapInfoHeader
	{
		/// <summary>
		/// DWORD bytes required by the structure
		/// </summary>
		public int Size;
		/// <summary>
		/// LONG width of the bitmap
		/// </summary>
		public int Width;
		/// <summary>
		/// height of the bitmap
		/// </summary>
		public int Height;
		/// <summary>
		/// WORD number of planes for the target device (must be 1)
		/// </summary>
		public short Planes;
		/// <summary>
		/// WORD bits per index of the index planes
		/// </summary>
		public short BitCount;
		/// <summary>
		/// DWORD type of compression
		/// </summary>
		public int Compression;
		/// <summary>
		/// DWORD size of image
		/// </summary>
		public int ImageSize;
		/// <summary>
		/// image resolution
		/// </summary>
		public int XPelsPerMeter;
		/// <summary>
		/// image resolution
		/// </summary>
		public int YPelsPerMeter;
		// Ignore the following
		/// <summary>
		/// number of valid colors
		/// </summary>
		public int ClrUsed;
		/// <summary>
		/// Field order and types must mirror the native header exactly; reordering them would
		/// corrupt marshaling.
		/// </summary>
		public int ClrImportant;
	};

	/// <summary>
	/// structure for pages returned from ISpecifyPropertyPages.GetPages
	/// http://msdn.microsoft.com/library/en-us/shellcc/platform/commctls/property_sheets/Using_Property_Sheets.asp
	/// </summary>
	[ComVisible(false)]
	public struct DsCAUUID
	{
		/// <summary>
		/// pElems points to cElems GUIDs allocated by the callee; the caller has to free that
		/// memory.
		/// </summary>
		public int cElems; 
		[MarshalAs(UnmanagedType.SysUInt)]  
		public IntPtr pElems; 
	}

	[ComVisible(true), ComImport, Guid("B196B28B-BAB4-101A-B69C-00AA00341D07"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface ISpecifyPropertyPages
	{
		/// <summary>
		/// PreserveSig returns the HRESULT as an int instead of throwing, so callers must check it.
		/// </summary>
		[PreserveSig]
		int GetPages(out DsCAUUID pPages);
	}

	/// <summary>
	/// POINT structure
	/// http://msdn.microsoft.com/library/en-us/gdi/pantdraw_37nx.asp
	/// </summary>
	[ComVisible(false)]
	public struct POINT
	{
		public int X;
		public int Y;
	}

	/// <summary>
	/// RECT structure
	/// http://msdn.microsoft.com/library/en-us/gdi/cordspac_09vm.asp
	/// </summary>
	[ComVisible(false)]
	public struct RECT
	{
		public int Left;
		public int Top;
		public int Right;
		public int Bottom;
	};
}
