using System;

namespace Calbelia.Win32
{
	/// <summary>
	/// The handle of a native window; <see cref="NullWindow"/> when there is none.
	/// </summary>
	[Serializable]
	public class NativeWindowHandle : System.Windows.Forms.IWin32Window
	{
		public static readonly NativeWindowHandle NullWindow = new NativeWindowHandle(IntPtr.Zero);

		private IntPtr m_handle;

		public NativeWindowHandle(IntPtr handle)
		{
			m_handle = handle;
		}

		public IntPtr Handle { get { return m_handle; } }

		public override bool Equals(object obj)
		{
			NativeWindowHandle other = obj as NativeWindowHandle;
			return other != null && other.m_handle == m_handle;
		}

		public override int GetHashCode() { return m_handle.GetHashCode(); }

		public static bool operator ==(NativeWindowHandle left, NativeWindowHandle right)
		{
			return object.ReferenceEquals(left, null) ? object.ReferenceEquals(right, null) : left.Equals(right);
		}

		public static bool operator !=(NativeWindowHandle left, NativeWindowHandle right) { return !(left == right); }

		public override string ToString() { return string.Format("0x{0:X8}", m_handle.ToInt64()); }

		/// <summary>
		/// Posts a message to the window's thread and returns at once.
		/// </summary>
		public bool PostMessage(Constants.WindowMessage message)
		{
			return UnsafeNativeMethods.PostMessage(m_handle, (int)message, IntPtr.Zero, IntPtr.Zero);
		}

		/// <summary>Asks the window to close, as its close box does.</summary>
		public bool Close()
		{
			return PostMessage(Constants.WindowMessage.WM_CLOSE);
		}

		/// <summary>
		/// The visible top-level windows without owner of a process.
		/// </summary>
		public static NativeWindowHandle[] GetProcessMainWindows(int processId)
		{
			const int GW_OWNER = 4;
			System.Collections.ArrayList windows = new System.Collections.ArrayList();
			UnsafeNativeMethods.EnumWindows(delegate(IntPtr hWnd, IntPtr lParam)
			{
				int owner;
				UnsafeNativeMethods.GetWindowThreadProcessId(hWnd, out owner);
				if (owner == processId && UnsafeNativeMethods.IsWindowVisible(hWnd) && UnsafeNativeMethods.GetWindow(hWnd, GW_OWNER) == IntPtr.Zero)
				{
					windows.Add(new NativeWindowHandle(hWnd));
				}
				return true;
			}, IntPtr.Zero);
			return (NativeWindowHandle[])windows.ToArray(typeof(NativeWindowHandle));
		}
	}
}
