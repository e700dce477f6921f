/*
 * Starts and stops monitoring for a native window, and exposes its handle, its first popup and a
 * Found event.
 */
using System;
using Calbelia.Win32;

namespace Calbelia.StreamPoint.Runtime
{
	public interface IWindowMonitor : IDisposable
	{
		void Start();
		void Start(int searchDuration);
		void Stop();
		NativeWindowHandle Handle {get;}
		NativeWindowHandle GetFirstPopUp();
		event EventHandler Found;
	}
}
