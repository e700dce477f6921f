/*
 * Exercises the Win32 wrappers in UnsafeNativeMethods against the current module: module handle
 * lookup, window class lookup, class registration and window creation. Helper methods wrap each
 * call and assert that it succeeded. The tests chain these helpers in the order Win32 requires:
 * register a class, create and destroy a window of that class, then unregister it.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using NUnit.Framework;

namespace Calbelia.Win32
{
	/// <summary>
	/// Test framework for Native
	/// </summary>
	[TestFixture]
	public partial class NativeTest
	{
		[SetUp]
		public void SetUp()
		{
		}

		[TearDown]
		public void TearDown()
		{
		}

		private IntPtr WindowProc(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
		{
			Console.WriteLine("{0}: msg={1}, wParam={2}, lParam={3}", hWnd, msg, wParam, lParam);
			// Logs each message, then hands it to the default window procedure for standard
			// handling.
			return UnsafeNativeMethods.DefWindowProc(new HandleRef(null, hWnd), msg, wParam, lParam);
		}

		public bool GetClassInfo(string className)
		{
			IntPtr hInstance = UnsafeNativeMethods.GetModuleHandle(null);
			Native.WNDCLASS_I wndClass = new Native.WNDCLASS_I();
			// Returns whether a class of that name is registered for the current module. wndClass
			// receives the class data, which is not read afterwards.
			return UnsafeNativeMethods.GetClassInfo(new HandleRef(this, hInstance), className, wndClass);
		}

		public void UnregisterClass(string className)
		{
			IntPtr hInstance = UnsafeNativeMethods.GetModuleHandle(null);
			short status = UnsafeNativeMethods.UnregisterClass(className, new HandleRef(this, hInstance));
			Assert.IsTrue(status != 0);
		}

		public IntPtr CreateWindow(string className)
		{
			IntPtr hInstance = UnsafeNativeMethods.GetModuleHandle(null);
			IntPtr handle = UnsafeNativeMethods.CreateWindowEx(0, className, className,
												  unchecked((int)0x80000000), 
												  0, 0, 0, 0, 
												  Native.NullHandleRef,
												  Native.NullHandleRef,
												  new HandleRef(this, hInstance),
												  null);
			// A zero handle means creation failed.
			Assert.IsTrue(handle != IntPtr.Zero);
			return handle;
		}

		public void DestroyWindow(HandleRef hWnd)
		{
			bool status = UnsafeNativeMethods.DestroyWindow(hWnd);
			Assert.IsTrue(status);
		}

		[Test]
		public void GetModuleHandleTest()
		{
			IntPtr actual = UnsafeNativeMethods.GetModuleHandle(null);
			Assert.IsTrue(actual != IntPtr.Zero);
			string name = Process.GetCurrentProcess().MainModule.FileName;
			IntPtr expected = UnsafeNativeMethods.GetModuleHandle(name);
			Assert.AreEqual(actual, expected);
		}

		[Test]
		public void GetClassInfoTest()
		{
			// These are system classes, found here through the current module handle.
			Assert.IsTrue(GetClassInfo("Edit"));
			Assert.IsTrue(GetClassInfo("Button"));
		}

		[Test]
		public void RegisterClassTest()
		{
			RegisterClass(ClassName);
			Assert.IsTrue(GetClassInfo(ClassName));
			UnregisterClass(ClassName);
		}

		[Test]
		public void CreateWindowTest()
		{
			RegisterClass(ClassName);
			IntPtr hWnd = CreateWindow(ClassName);
			// The window is destroyed before the class is unregistered, because Win32 refuses to
			// unregister a class that still has windows.
			DestroyWindow(new HandleRef(this, hWnd));
			UnregisterClass(ClassName);
		}

		private const string ClassName = "{F35E824C-C1BF-4bbb-AC84-A9E2322BD338}";

		private Native.WndProc windowProc;
	}
}
