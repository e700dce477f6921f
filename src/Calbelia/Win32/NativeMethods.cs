/*
 * P/Invoke declarations for kernel32 and user32, split into two holder classes that cannot be
 * instantiated. SuppressUnmanagedCodeSecurity skips the code-access security stack walk on each
 * call.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Calbelia.Win32
{
	/// <summary>
	/// Win32 functions safe to call from any code.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	public sealed class SafeNativeMethods
	{
		/// <summary>
		/// With SetLastError, the Win32 error code can be read afterwards through
		/// Marshal.GetLastWin32Error.
		/// </summary>
		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern bool CloseHandle(HandleRef handle);

		private SafeNativeMethods()
		{
		}
	}

	/// <summary>
	/// Win32 functions whose callers must check what they pass.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	public sealed class UnsafeNativeMethods
	{
		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern int WaitForMultipleObjects(int count, IntPtr[] handles, bool waitAll, int milliseconds);

		[DllImport("user32.dll", SetLastError = true)]
		public static extern int MsgWaitForMultipleObjects(int count, IntPtr[] handles, bool waitAll, int milliseconds, int wakeMask);

		[DllImport("user32.dll", SetLastError = true)]
		public static extern bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// Enumeration continues for as long as the callback returns true.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern bool EnumWindows(EnumWindowsProc callback, IntPtr lParam);

		[DllImport("user32.dll")]
		public static extern int GetWindowThreadProcessId(IntPtr hWnd, out int processId);

		[DllImport("user32.dll")]
		public static extern bool IsWindowVisible(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern IntPtr GetWindow(IntPtr hWnd, int command);

		[DllImport("user32.dll")]
		public static extern IntPtr GetDesktopWindow();

		/// <summary>
		/// CharSet.Auto marshals strings as Unicode on Windows NT-based systems.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr FindWindowEx(IntPtr parent, IntPtr childAfter, string className, string windowName);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, string lParam);

		/// <summary>
		/// The callback signature used by EnumWindows; the lParam given to EnumWindows is passed
		/// back to it.
		/// </summary>
		public delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

		private UnsafeNativeMethods()
		{
		}
	}
}
