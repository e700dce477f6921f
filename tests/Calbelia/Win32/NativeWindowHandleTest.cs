/*
 * Checks NativeWindowHandle: value equality of handles, the null and desktop windows, and
 * enumeration of top-level and main windows. Equality is by handle value. Two instances wrapping
 * the same IntPtr compare equal with ==, != and Equals, and NullWindow equals a handle built from
 * IntPtr.Zero. The enumeration tests print each window and act on the live desktop, so their
 * outcome depends on which windows are open at the time.
 */
using System;
using System.Diagnostics;
using System.Threading;
using NUnit.Framework;

namespace Calbelia.Win32
{
	/// <summary>
	/// Test framework for NativeWindowHandle
	/// </summary>
	[TestFixture]
	public class NativeWindowHandleTest
	{
		private static string m_trace;
		private static AutoResetEvent m_ready;

		[SetUp]
		public void SetUp()
		{
			m_trace = string.Empty;
			m_ready = new AutoResetEvent(false);
		}

		[TearDown]
		public void TearDown()
		{
		}

		[Test]
		public void DesktopWindow()
		{
			NativeWindowHandle nullWindow = NativeWindowHandle.NullWindow;
			NativeWindowHandle desktopWindow = NativeWindowHandle.DesktopWindow;
			// The desktop has no parent, owner or root of any kind, so every family property
			// returns the null window.
			Assert.IsTrue(desktopWindow.IsWindow);

			// Test family
			Assert.IsTrue(desktopWindow.Parent == nullWindow);
			Assert.IsTrue(desktopWindow.Owner == nullWindow);
			Assert.IsTrue(desktopWindow.ParentOwner == nullWindow);
			Assert.IsTrue(desktopWindow.Root == nullWindow);
			Assert.IsTrue(desktopWindow.RootOwner == nullWindow);
		}

		[Test]
		public void Equality()
		{
			NativeWindowHandle nullWindow = NativeWindowHandle.NullWindow;
			NativeWindowHandle window = new NativeWindowHandle(new IntPtr(1));
			NativeWindowHandle sameWindow = new NativeWindowHandle(new IntPtr(1));
			NativeWindowHandle differentWindow = new NativeWindowHandle(new IntPtr(2));

			// Test constructor
			Assert.AreEqual(nullWindow, new NativeWindowHandle(IntPtr.Zero));

			// Test inequality
			Assert.IsFalse(window.Equals(0));
			
			// Test reference equality
			Assert.IsTrue(window == window);
			Assert.IsFalse(window != window);

			// Test value equality
			Assert.IsTrue(window == sameWindow);
			Assert.IsFalse(window != sameWindow);
			Assert.IsTrue(window != differentWindow);
			Assert.IsFalse(window == differentWindow);
		}

		[Test]
		public void NullWindow()
		{
			NativeWindowHandle nullWindow = NativeWindowHandle.NullWindow;

			// Test self-equality
			Assert.AreEqual(nullWindow, NativeWindowHandle.NullWindow);
			Assert.AreEqual(nullWindow, new NativeWindowHandle(IntPtr.Zero));
		}

		private static void DisplayWindowInfo(NativeWindowHandle window)
		{
			// Display basic properties
			Console.WriteLine("{0,8:X}: \"{1}\" {2}", window.Handle.ToInt32(), window.Text, window.ClassName);
		}

		[Test]
		public void TopLevelWindows()
		{
			NativeWindowHandle[] windows = NativeWindowHandle.TopLevelWindows;
			Console.WriteLine("{0} top-level windows", windows.Length);
			foreach (NativeWindowHandle window in windows)
			{
				DisplayWindowInfo(window);
				Assert.IsTrue(window.IsTopLevel);
			}
		}

		[Test]
		public void MainWindows()
		{
			NativeWindowHandle foregroundWindow = NativeWindowHandle.ForegroundWindow;
			NativeWindowHandle[] windows = NativeWindowHandle.MainWindows;
			foreach (NativeWindowHandle window in windows)
			{
				Assert.IsTrue(window.IsMain);
				// The current foreground window is skipped here and brought back after the loop,
				// so the window that was active at the start ends up in front again.
				if (window != foregroundWindow)
				{
					DisplayWindowInfo(window);
					window.SetForeground(true);
				}
			}
			foregroundWindow.SetForeground(true);
		}

		[Test]
		public void ActivateNotepad()
		{
			Process.Start("notepad.exe");
		}
	}
}
