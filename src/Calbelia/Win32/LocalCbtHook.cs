/*
 * Installs a thread-local CBT hook when constructed and removes it on Dispose. Windows calls
 * OnHook for each CBT notification on the thread. For the create, destroy and activate codes the
 * handler wraps wParam as the window and raises the matching event, but only if Included lets the
 * window through. Included passes every window when there are no filters; otherwise a window
 * passes when any filter matches it. Every notification is then passed on to the next hook.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;
using Calbelia.Collections;

namespace Calbelia.Win32
{
	/// <summary>
	/// A computer-based-training hook on the calling thread: tells when a window of the thread is
	/// created, destroyed or activated. When IncludeFilters holds filters, only the windows one
	/// of them matches are told of.
	/// </summary>
	public class LocalCbtHook : IDisposable
	{
		public delegate void WindowEventHandler(NativeWindowHandle window);
		public delegate void WindowCreatedEventHandler(NativeWindowHandle window);

		private const int WH_CBT = 5;
		private const int HCBT_ACTIVATE = 5;
		private const int HCBT_CREATEWND = 3;
		private const int HCBT_DESTROYWND = 4;

		private delegate IntPtr HookProc(int code, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll", SetLastError = true)]
		private static extern IntPtr SetWindowsHookEx(int hookType, HookProc proc, IntPtr module, int threadId);

		[DllImport("user32.dll")]
		private static extern bool UnhookWindowsHookEx(IntPtr hook);

		[DllImport("user32.dll")]
		private static extern IntPtr CallNextHookEx(IntPtr hook, int code, IntPtr wParam, IntPtr lParam);

		[DllImport("kernel32.dll")]
		private static extern int GetCurrentThreadId();

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		private static extern int GetClassName(IntPtr hWnd, StringBuilder className, int maxCount);

		/// <summary>Matches dialog boxes (window class "#32770").</summary>
		public static readonly IFilter DialogFilter = new ClassNameFilter("#32770");

		private ArrayList m_includeFilters = ArrayList.Synchronized(new ArrayList());
		/// <summary>
		/// Holding the delegate in a field keeps it from being garbage collected while native code
		/// still holds a pointer to it.
		/// </summary>
		private HookProc m_proc;
		private IntPtr m_hook;

		public event WindowCreatedEventHandler WindowCreated;
		public event WindowEventHandler WindowDestroyed;
		public event WindowEventHandler WindowActivated;

		public LocalCbtHook()
		{
			m_proc = new HookProc(OnHook);
			// A zero module together with the current thread id limits the hook to this thread's
			// windows.
			m_hook = SetWindowsHookEx(WH_CBT, m_proc, IntPtr.Zero, GetCurrentThreadId());
		}

		public IList IncludeFilters
		{
			get { return m_includeFilters; }
		}

		public void Dispose()
		{
			if (m_hook != IntPtr.Zero)
			{
				UnhookWindowsHookEx(m_hook);
				m_hook = IntPtr.Zero;
			}
			GC.SuppressFinalize(this);
		}

		private IntPtr OnHook(int code, IntPtr wParam, IntPtr lParam)
		{
			NativeWindowHandle window = new NativeWindowHandle(wParam);
			if (Included(window))
			{
				switch (code)
				{
					case HCBT_CREATEWND:
						if (WindowCreated != null) WindowCreated(window);
						break;
					case HCBT_DESTROYWND:
						if (WindowDestroyed != null) WindowDestroyed(window);
						break;
					case HCBT_ACTIVATE:
						if (WindowActivated != null) WindowActivated(window);
						break;
				}
			}
			// Called for every code, whether or not the window was included, so that later hooks
			// still see the event; their result is returned to Windows.
			return CallNextHookEx(m_hook, code, wParam, lParam);
		}

		private bool Included(NativeWindowHandle window)
		{
			// The list is copied to an array first, so filters added or removed on another thread
			// cannot break the enumeration.
			object[] filters = m_includeFilters.ToArray();
			if (filters.Length == 0)
			{
				return true;
			}
			foreach (IFilter filter in filters)
			{
				if (filter.Filter(window))
				{
					return true;
				}
			}
			return false;
		}

		private class ClassNameFilter : IFilter
		{
			private string m_className;

			public ClassNameFilter(string className)
			{
				m_className = className;
			}

			public bool Filter(object item)
			{
				StringBuilder className = new StringBuilder(256);
				// The class name is read into a 256-character buffer and compared exactly,
				// including case.
				GetClassName(((NativeWindowHandle)item).Handle, className, className.Capacity);
				return className.ToString() == m_className;
			}
		}
	}
}
