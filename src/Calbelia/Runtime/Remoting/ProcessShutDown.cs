using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Calbelia.Runtime.Remoting
{
	/// <summary>
	/// Ends the running processes of some executables: for each, its handler asks the process to
	/// exit (e.g. through its published object); a process that has not exited within its time
	/// is killed. ShutDown gives a handle that is set when all are done.
	/// </summary>
	public class ProcessShutDown
	{
		public delegate void Handler(Process process);

		private ArrayList m_entries = new ArrayList();

		private class Entry
		{
			public string CodeBase;
			public Handler Handler;
			public int Timeout;
		}

		public void Add(string codeBase, Handler handler, int timeout)
		{
			Entry entry = new Entry();
			entry.CodeBase = codeBase;
			entry.Handler = handler;
			entry.Timeout = timeout;
			m_entries.Add(entry);
		}

		public WaitHandle ShutDown()
		{
			ManualResetEvent done = new ManualResetEvent(false);
			Entry[] entries = (Entry[])m_entries.ToArray(typeof(Entry));
			ThreadPool.QueueUserWorkItem(delegate
			{
				try
				{
					foreach (Entry entry in entries)
					{
						if (entry.CodeBase == null)
							continue;
						foreach (Process process in GetProcesses(entry.CodeBase))
						{
							ShutDown(process, entry);
						}
					}
				}
				finally
				{
					done.Set();
				}
			});
			return done;
		}

		private static void ShutDown(Process process, Entry entry)
		{
			try
			{
				entry.Handler(process);
				if (!process.WaitForExit(entry.Timeout))
					process.Kill();
			}
			catch (Exception e)
			{
				new Calbelia.Diagnostics.Log.Log().Warning(e);
			}
		}

		/// <summary>The processes that run the executable, natively or through a runtime (Mono).</summary>
		private static ArrayList GetProcesses(string codeBase)
		{
			string path = Path.GetFullPath(codeBase);
			ArrayList found = new ArrayList();
			foreach (Process process in Process.GetProcesses())
			{
				try
				{
					string commandLine = File.Exists("/proc/" + process.Id + "/cmdline")
						? File.ReadAllText("/proc/" + process.Id + "/cmdline").Replace('\0', ' ')
						: process.MainModule.FileName;
					if (commandLine.IndexOf(path, StringComparison.OrdinalIgnoreCase) >= 0 && process.Id != Process.GetCurrentProcess().Id)
						found.Add(process);
				}
				catch (Exception)
				{
					// A process that has ended or may not be read is not ours.
				}
			}
			return found;
		}
	}
}
