using System;
using System.Runtime.InteropServices;

namespace Calbelia.Win32
{
	/// <summary>
	/// Functions of shell32.
	/// </summary>
	public sealed class Shell
	{
		/// <summary>
		/// Opens a control panel applet ("applet.cpl,,page").
		/// </summary>
		[DllImport("shell32.dll", CharSet = CharSet.Ansi)]
		public static extern void Control_RunDLL(IntPtr hWnd, IntPtr instance, string command, int show);

		private Shell()
		{
		}
	}
}
