/*
 * Controls an external application: it reports whether the application is installed or running,
 * launches, attaches to or restarts its process, waits on it, and minimizes or restores it. Most
 * operations take an integer timeout, and launch, exit, restore and minimize each raise a matching
 * event.
 */
using System;

namespace Calbelia.StreamPoint.Runtime
{
	public interface IApplicationManager : IDisposable
	{
		bool Installed {get;}
		bool Running {get;}
		int ProcessId {get;}
		string Path {get;}
		string Name {get;}
		object Proxy {get;}

		void Attach(int timeout);
		void Attach();
		void WaitForExit(int timeout);
		void WaitForExit();
		void WaitForInputIdle(int timeout);
		void CancelWaitForExit();
		void Launch(int timeout);
		void Restart(int timeout);
		void ReleaseProxy();
		event EventHandler Launched;

		IExitEnabler ExitEnabler {set;}
		bool ExitConditionally();
		void Exit();
		event EventHandler Exited;

		void Restore(int timeout);
		event EventHandler Restored;

		void Minimize(int timeout);
		bool IsMinimized {get;}
		event EventHandler Minimized;
	}
}
