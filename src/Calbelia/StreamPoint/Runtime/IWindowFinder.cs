/*
 * Searches for a native window of a settable process ID, given a search duration.
 */
using System;
using Calbelia.Win32;

namespace Calbelia.StreamPoint.Runtime
{
	public interface IWindowFinder : IDisposable
	{
		int ProcessId
		{
			get;set;
		}
 		NativeWindowHandle Search(int searchDuration);
	}
}
