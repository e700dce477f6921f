/*
 * Gives managed code kernel32's CloseHandle, through a class that cannot be instantiated.
 */
using System;
using System.Runtime.InteropServices;

namespace Calbelia.OS
{
	/// <summary>
	/// Functions of kernel32.
	/// </summary>
	public sealed class Kernel32
	{
		/// <summary>
		/// SetLastError keeps the Win32 error code of a false return for Marshal.GetLastWin32Error.
		/// </summary>
		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern bool CloseHandle(IntPtr handle);

		private Kernel32()
		{
		}
	}
}
