using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Calbelia.Win32;

namespace Calbelia.StreamPoint.Runtime
{
	/// <summary>
	/// Looks for a top-level window of a given class whose caption matches a pattern, for a while,
	/// among the windows of one process (ProcessId) or of all processes (ProcessId 0).
	/// </summary>
	public class WindowFinder : Disposable, IWindowFinder
	{
		private const int PollingPeriod = 100;

		private readonly string m_className;
		private readonly Regex m_caption;
		private int m_processId;

		public WindowFinder(string className, string captionRegex)
		{
			m_className = className;
			m_caption = new Regex(captionRegex);
		}

		public int ProcessId
		{
			get { return m_processId; }
			set { m_processId = value; }
		}

		/// <summary>Returns the first matching window, or NullWindow when none shows up in time.</summary>
		public NativeWindowHandle Search(int searchDuration)
		{
			DateTime end = DateTime.Now.AddMilliseconds(searchDuration);
			do
			{
				IntPtr found = Find();
				if (found != IntPtr.Zero)
					return new NativeWindowHandle(found);
				if (DateTime.Now >= end)
					break;
				Thread.Sleep(PollingPeriod);
			} while (true);
			return NativeWindowHandle.NullWindow;
		}

		private IntPtr Find()
		{
			IntPtr found = IntPtr.Zero;
			try
			{
				EnumWindows(delegate(IntPtr window, IntPtr parameter)
				{
					if (Matches(window))
					{
						found = window;
						return false;
					}
					return true;
				}, IntPtr.Zero);
			}
			catch (DllNotFoundException)
			{
				// No window system: there is no window to find.
			}
			catch (EntryPointNotFoundException)
			{
			}
			return found;
		}

		private bool Matches(IntPtr window)
		{
			if (m_processId != 0)
			{
				uint processId;
				GetWindowThreadProcessId(window, out processId);
				if (processId != (uint)m_processId)
					return false;
			}
			StringBuilder text = new StringBuilder(256);
			GetClassName(window, text, text.Capacity);
			if (text.ToString() != m_className)
				return false;
			text.Length = 0;
			GetWindowText(window, text, text.Capacity);
			return m_caption.IsMatch(text.ToString());
		}

		private delegate bool EnumWindowsProc(IntPtr window, IntPtr parameter);

		[DllImport("user32.dll")]
		private static extern bool EnumWindows(EnumWindowsProc callback, IntPtr parameter);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		private static extern int GetClassName(IntPtr window, StringBuilder className, int maxCount);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		private static extern int GetWindowText(IntPtr window, StringBuilder text, int maxCount);

		[DllImport("user32.dll")]
		private static extern uint GetWindowThreadProcessId(IntPtr window, out uint processId);
	}
}
