/*
 * Controls an outside program found by its executable path. Launch starts it and waits until it is
 * idle, and Attach polls for its process and watches that process's exit. The Proxy property makes
 * the automation object through the caller's create delegate, launching the program first when it
 * does not run. Exit releases the proxy, then ends the main process and every running process of
 * each auxiliary path. The watched process and the proxy are guarded by locking the instance, and
 * the process's Exited event clears them. Under Mono, processes are also matched by the assembly
 * named on a runtime host's command line.
 */
using System;
using System.Diagnostics;
using System.IO;
using Calbelia.Diagnostics.Log;

namespace Calbelia.StreamPoint.Runtime
{
	/// <summary>
	/// Launches, attaches to, minimizes and exits an outside program found by its executable path.
	/// The program's automation object (the proxy) is made and released by the caller's delegates;
	/// auxiliary executables (helpers the program starts) are ended with it.
	/// </summary>
	public class ApplicationManager : Disposable, IApplicationManager
	{
		public delegate object CreateProxyDelegate();
		public delegate void DestroyProxyDelegate();

		[NonSerialized]
		private static Log Log = new Log();
		/// <summary>
		/// Milliseconds (30 s) that the Proxy getter gives Launch when it has to start the program
		/// itself.
		/// </summary>
		private const int LaunchTimeout = 30000;

		private readonly string m_path;
		private readonly string[] m_auxiliaryPaths;
		private readonly CreateProxyDelegate m_createProxy;
		private readonly DestroyProxyDelegate m_destroyProxy;
		/// <summary>
		/// Asked by ExitConditionally; the default accepts every exit, and setting null restores
		/// that default.
		/// </summary>
		private IExitEnabler m_exitEnabler = new AlwaysAcceptsExitEnabler();
		/// <summary>
		/// The process whose Exited event is hooked; FindProcess returns it while it has not
		/// exited, and otherwise searches by path.
		/// </summary>
		private Process m_process;
		private object m_proxy;
		private bool m_minimized;
		/// <summary>
		/// Set by CancelWaitForExit to end a WaitForExit loop early; WaitForExit resets it on
		/// entry, so only a cancel made during the wait ends it.
		/// </summary>
		private bool m_waitCanceled;

		public static IApplicationManager Create(string path, params string[] auxiliaryPaths)
		{
			return new ApplicationManager(path, auxiliaryPaths, null, null);
		}

		public static IApplicationManager Create(string path, string[] auxiliaryPaths, CreateProxyDelegate createProxy, DestroyProxyDelegate destroyProxy)
		{
			return new ApplicationManager(path, auxiliaryPaths, createProxy, destroyProxy);
		}

		private ApplicationManager(string path, string[] auxiliaryPaths, CreateProxyDelegate createProxy, DestroyProxyDelegate destroyProxy)
		{
			m_path = path;
			// A null list becomes empty so that Exit can loop over it without a check.
			m_auxiliaryPaths = auxiliaryPaths == null ? new string[0] : auxiliaryPaths;
			m_createProxy = createProxy;
			m_destroyProxy = destroyProxy;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				ReleaseProxy();
				// Unhooks the Exited handler from the watched process.
				Watch(null);
			}
		}

		public bool Installed { get { return m_path != null && File.Exists(m_path); } }

		public bool Running { get { return FindProcess() != null; } }

		public int ProcessId
		{
			get
			{
				Process process = FindProcess();
				return process == null ? 0 : process.Id;
			}
		}

		public string Path { get { return m_path; } }

		public string Name { get { return System.IO.Path.GetFileNameWithoutExtension(m_path); } }

		/// <summary>
		/// Made on first use; null without a create delegate. As with the program's automation
		/// server, that use starts the program when it does not run (its launch makes the proxy).
		/// </summary>
		public object Proxy
		{
			get
			{
				lock (this)
				{
					if (m_proxy == null && m_createProxy != null)
					{
						// Launch ends in Attach, which reads this property again on the same
						// thread (the lock is re-entrant) and makes the proxy there; the null
						// check below keeps it from being made a second time.
						if (!Running)
							Launch(LaunchTimeout);
						if (m_proxy == null)
							m_proxy = m_createProxy();
					}
					return m_proxy;
				}
			}
		}

		public void ReleaseProxy()
		{
			lock (this)
			{
				if (m_proxy == null)
					return;
				// The destroy delegate still reaches the program through the proxy.
				try
				{
					if (m_destroyProxy != null)
						m_destroyProxy();
				}
				finally
				{
					// Cleared even when the destroy delegate throws, so the next Proxy read makes
					// a new proxy.
					m_proxy = null;
				}
			}
		}

		public void Attach()
		{
			Attach(0);
		}

		/// <summary>Finds the running program within the timeout and makes its proxy.</summary>
		public void Attach(int timeout)
		{
			// With the default timeout of 0 the process is looked for once and never waited for.
			DateTime end = DateTime.Now.AddMilliseconds(timeout);
			Process process = FindProcess();
			while (process == null && DateTime.Now < end)
			{
				System.Threading.Thread.Sleep(100);
				process = FindProcess();
			}
			if (process == null)
				throw new ApplicationNotAvailableException(string.Format("{0} is not running", Name));
			Watch(process);
			// Reading Proxy makes the proxy now when a create delegate is set; the value itself is
			// not used.
			object proxy = Proxy;
		}

		public void Launch(int timeout)
		{
			Log.Info("Launching {0}", m_path);
			if (!Installed)
				throw new ApplicationNotAvailableException(string.Format("{0} is not installed", m_path));
			if (!Running)
			{
				Process process;
				try
				{
					// Starts the executable directly, without the shell, with its own folder as
					// the working directory.
					process = Process.Start(new ProcessStartInfo(m_path) { UseShellExecute = false, WorkingDirectory = System.IO.Path.GetDirectoryName(m_path) });
				}
				catch (Exception e)
				{
					throw new ApplicationNotAvailableException(string.Format("{0} cannot be started", m_path), e);
				}
				Watch(process);
				// Waits until the started program has an idle message loop before Attach makes the
				// proxy.
				WaitForInputIdle(timeout);
			}
			// Also runs when the program was already running, so Launch attaches to the existing
			// instance instead of starting a second one.
			Attach(timeout);
			m_minimized = false;
			if (Launched != null)
				Launched(this, EventArgs.Empty);
		}

		public void Restart(int timeout)
		{
			Exit();
			// If the old process outlives the timeout, Launch finds it still running and only
			// attaches to it.
			WaitForExit(timeout);
			Launch(timeout);
		}

		public event EventHandler Launched;

		public IExitEnabler ExitEnabler
		{
			set { m_exitEnabler = value == null ? new AlwaysAcceptsExitEnabler() : value; }
		}

		public bool ExitConditionally()
		{
			if (!m_exitEnabler.AllowExit())
				return false;
			Exit();
			return true;
		}

		/// <summary>Releases the proxy (which may ask the program to quit), then ends what still runs.</summary>
		public void Exit()
		{
			Log.Info("Exiting {0}", m_path);
			try
			{
				// A failing release is logged rather than thrown, so the processes are still
				// ended.
				ReleaseProxy();
			}
			catch (Exception e)
			{
				Log.Warning(e);
			}
			// Looked up after the release, so a program that quit when its proxy went away is no
			// longer found; Kill also skips a process that has exited.
			Kill(FindProcess());
			foreach (string auxiliary in m_auxiliaryPaths)
				foreach (Process process in FindProcesses(auxiliary))
					Kill(process);
		}

		public event EventHandler Exited;

		public void WaitForExit()
		{
			WaitForExit(System.Threading.Timeout.Infinite);
		}

		public void WaitForExit(int timeout)
		{
			m_waitCanceled = false;
			// A negative timeout (Infinite is -1) waits until the program ends or the wait is
			// canceled; the loop polls every 50 ms.
			DateTime end = timeout < 0 ? DateTime.MaxValue : DateTime.Now.AddMilliseconds(timeout);
			while (!m_waitCanceled && Running && DateTime.Now < end)
				System.Threading.Thread.Sleep(50);
		}

		public void CancelWaitForExit()
		{
			m_waitCanceled = true;
		}

		public void WaitForInputIdle(int timeout)
		{
			Process process = FindProcess();
			try
			{
				if (process != null)
					process.WaitForInputIdle(timeout);
			}
			catch (InvalidOperationException)
			{
				// A program without a window is idle as soon as it runs.
			}
		}

		public void Minimize(int timeout)
		{
			WaitForInputIdle(timeout);
			// Nothing here touches the window: the method waits for idle, sets the flag and raises
			// Minimized for its subscribers.
			m_minimized = true;
			if (Minimized != null)
				Minimized(this, EventArgs.Empty);
		}

		/// <summary>
		/// A program that has exited is never reported as minimized, even while the flag is still
		/// set.
		/// </summary>
		public bool IsMinimized { get { return m_minimized && Running; } }

		public event EventHandler Minimized;

		public void Restore(int timeout)
		{
			WaitForInputIdle(timeout);
			m_minimized = false;
			if (Restored != null)
				Restored(this, EventArgs.Empty);
		}

		public event EventHandler Restored;

		private void Watch(Process process)
		{
			lock (this)
			{
				// Unhooks the previous process so that only the current one's exit reaches
				// OnProcessExited.
				if (m_process != null)
					m_process.Exited -= new EventHandler(OnProcessExited);
				m_process = process;
				if (m_process != null)
				{
					// Process raises Exited only when EnableRaisingEvents is set.
					m_process.EnableRaisingEvents = true;
					m_process.Exited += new EventHandler(OnProcessExited);
				}
			}
		}

		private void OnProcessExited(object sender, EventArgs e)
		{
			Watch(null);
			// The proxy is dropped without calling the destroy delegate.
			m_proxy = null;
			m_minimized = false;
			if (Exited != null)
				Exited(this, EventArgs.Empty);
		}

		private Process FindProcess()
		{
			lock (this)
			{
				// A watched process that is still alive wins; otherwise the first process found
				// for the path is returned, or null when there is none.
				if (m_process != null && !HasExited(m_process))
					return m_process;
			}
			Process[] processes = FindProcesses(m_path);
			return processes.Length == 0 ? null : processes[0];
		}

		/// <summary>The running processes of an executable, matched by its full path where readable, else by name.</summary>
		private static Process[] FindProcesses(string path)
		{
			System.Collections.ArrayList found = new System.Collections.ArrayList();
			if (path == null)
				return new Process[0];
			foreach (Process process in Process.GetProcessesByName(System.IO.Path.GetFileNameWithoutExtension(path)))
			{
				string file = null;
				try
				{
					// MainModule can throw, for example when access is denied; file then stays
					// null and the process is kept on the name match alone.
					file = process.MainModule.FileName;
				}
				catch (Exception)
				{
				}
				if (file == null || string.Compare(file, path, true) == 0)
					found.Add(process);
			}
			// The type Mono.Runtime exists only under Mono, where a .NET program runs as a runtime
			// host process.
			if (Type.GetType("Mono.Runtime") != null)
				foreach (string host in MonoHosts)
					foreach (Process process in Process.GetProcessesByName(host))
						if (RunsAssembly(process, path))
							found.Add(process);
			return (Process[])found.ToArray(typeof(Process));
		}

		private static readonly string[] MonoHosts = { "mono", "mono-sgen" };

		/// <summary>
		/// Under Mono a .NET program runs in the runtime's process: it is found by the assembly
		/// named on that process's command line (by full path when the path is rooted).
		/// </summary>
		private static bool RunsAssembly(Process process, string path)
		{
			string[] arguments;
			try
			{
				// Linux keeps a process's command line in /proc/<id>/cmdline with NUL-separated
				// arguments; element 0 is the host executable, so the loop below starts at 1.
				arguments = File.ReadAllText("/proc/" + process.Id + "/cmdline").Split('\0');
			}
			catch (Exception)
			{
				return false;
			}
			bool rooted = System.IO.Path.IsPathRooted(path);
			for (int i = 1; i < arguments.Length; i++)
			{
				string argument = arguments[i];
				// Runtime options are skipped, and the first other argument is taken as the
				// assembly and alone decides the match. For example, mono --debug /opt/app/App.exe
				// with the path /opt/app/App.exe skips --debug and then compares the full paths,
				// which match.
				if (argument.StartsWith("-"))
					continue;
				return rooted
					? string.Compare(argument, path, true) == 0
					: string.Compare(System.IO.Path.GetFileName(argument), System.IO.Path.GetFileName(path), true) == 0;
			}
			return false;
		}

		private static bool HasExited(Process process)
		{
			try
			{
				return process.HasExited;
			}
			catch (InvalidOperationException)
			{
				// HasExited throws InvalidOperationException when no process is associated; that
				// case counts as exited.
				return true;
			}
		}

		private static void Kill(Process process)
		{
			if (process == null || HasExited(process))
				return;
			try
			{
				// Asks the program to close its main window and gives it 2 s; when there is no
				// window to close, or when it does not end in time, it is killed.
				if (!process.CloseMainWindow() || !process.WaitForExit(2000))
					process.Kill();
			}
			catch (Exception e)
			{
				Log.Warning(e);
			}
		}
	}
}
