using System;
using System.Threading;
using Calbelia.Win32;

namespace Calbelia.StreamPoint.Runtime
{
	/// <summary>
	/// Watches this process for a pop-up (a dialog window) that a hosted control opens, such as a
	/// login or an error box, which blocks the control until a person answers it.
	/// </summary>
	public class WindowMonitor : Disposable, IWindowMonitor
	{
		private const string DialogClassName = "#32770";
		private const int PollingPeriod = 250;

		private readonly WindowFinder m_finder;
		private NativeWindowHandle m_handle = NativeWindowHandle.NullWindow;
		private Thread m_thread;
		private volatile bool m_stopRequested;

		public static IWindowMonitor Create()
		{
			return new WindowMonitor(System.Diagnostics.Process.GetCurrentProcess().Id);
		}

		private WindowMonitor(int processId)
		{
			m_finder = new WindowFinder(DialogClassName, ".*");
			m_finder.ProcessId = processId;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Stop();
				m_finder.Dispose();
			}
		}

		/// <summary>The pop-up found by the last search, or NullWindow.</summary>
		public NativeWindowHandle Handle
		{
			get { return m_handle; }
		}

		/// <summary>Looks once for a pop-up open now.</summary>
		public NativeWindowHandle GetFirstPopUp()
		{
			return m_finder.Search(0);
		}

		public void Start()
		{
			Start(Timeout.Infinite);
		}

		/// <summary>Searches in the background for the given time (ms); Found is raised when one appears.</summary>
		public void Start(int searchDuration)
		{
			Stop();
			m_stopRequested = false;
			m_handle = NativeWindowHandle.NullWindow;
			DateTime end = searchDuration == Timeout.Infinite ? DateTime.MaxValue : DateTime.Now.AddMilliseconds(searchDuration);
			m_thread = new Thread(delegate()
			{
				while (!m_stopRequested)
				{
					NativeWindowHandle found = m_finder.Search(0);
					if (found != NativeWindowHandle.NullWindow)
					{
						m_handle = found;
						if (Found != null)
							Found(this, EventArgs.Empty);
						return;
					}
					if (DateTime.Now >= end)
						return;
					Thread.Sleep(PollingPeriod);
				}
			});
			m_thread.IsBackground = true;
			m_thread.Start();
		}

		public void Stop()
		{
			m_stopRequested = true;
			Thread thread = m_thread;
			m_thread = null;
			if (thread != null && thread != Thread.CurrentThread)
				thread.Join();
		}

		public event EventHandler Found;
	}
}
