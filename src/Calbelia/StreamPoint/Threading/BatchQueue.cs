using System;
using System.Collections;
using System.Globalization;
using System.Threading;
using Calbelia.Diagnostics.Log;

namespace Calbelia.StreamPoint.Threading
{
	/// <summary>
	/// Runs jobs one at a time, in the order they are added, on a thread of its own.
	/// A job that throws is cancelled with the error; cancelled jobs raise Canceled.
	/// </summary>
	public class BatchQueue : IBatchQueue
	{
		private static Log Log = new Log();

		private readonly Queue m_jobs = new Queue();
		private readonly Thread m_thread;
		private CultureInfo m_culture = CultureInfo.CurrentUICulture;
		private IJob m_current;
		private bool m_disposed;

		public BatchQueue(string name, ThreadPriority priority, bool isBackground)
		{
			m_thread = new Thread(new ThreadStart(Process));
			m_thread.Name = name;
			m_thread.Priority = priority;
			m_thread.IsBackground = isBackground;
		}

		public CultureInfo CurrentUICulture
		{
			get { return m_culture; }
			set { m_culture = value; }
		}

		public void Start()
		{
			m_thread.CurrentUICulture = m_culture;
			m_thread.Start();
		}

		public void Add(IJob job)
		{
			lock (m_jobs)
			{
				if (m_disposed)
					throw new ObjectDisposedException(m_thread.Name);
				m_jobs.Enqueue(job);
				// Added is raised before the queue's thread can take the job, so it precedes Started.
				job.Add();
				Monitor.Pulse(m_jobs);
			}
		}

		/// <summary>Cancels a job: removed if it waits, asked to stop if it runs.</summary>
		public void Cancel(IJob job)
		{
			bool removed = false;
			lock (m_jobs)
			{
				if (m_jobs.Contains(job))
				{
					ArrayList rest = new ArrayList(m_jobs.ToArray());
					rest.Remove(job);
					m_jobs.Clear();
					foreach (IJob other in rest)
						m_jobs.Enqueue(other);
					removed = true;
				}
				else if (m_current == job)
					job.CancelRequested = true;
			}
			if (removed)
				job.UserCancel();
		}

		/// <summary>Cancels every job that waits; the running one goes on.</summary>
		public void CancelPendingJobs()
		{
			object[] pending;
			lock (m_jobs)
			{
				pending = m_jobs.ToArray();
				m_jobs.Clear();
			}
			foreach (IJob job in pending)
				job.UserCancel();
		}

		/// <summary>Cancels every job that waits, and asks the running one to stop.</summary>
		public void CancelAll()
		{
			lock (m_jobs)
			{
				if (m_current != null)
					m_current.CancelRequested = true;
			}
			CancelPendingJobs();
		}

		public void Dispose()
		{
			lock (m_jobs)
			{
				if (m_disposed)
					return;
				m_disposed = true;
				Monitor.Pulse(m_jobs);
			}
			CancelAll();
			if (m_thread.IsAlive && Thread.CurrentThread != m_thread)
				m_thread.Join();
		}

		private void Process()
		{
			while (true)
			{
				IJob job;
				lock (m_jobs)
				{
					while (m_jobs.Count == 0 && !m_disposed)
						Monitor.Wait(m_jobs);
					if (m_disposed)
						return;
					job = (IJob)m_jobs.Dequeue();
					m_current = job;
				}
				try
				{
					job.Start();
					job.Run();
					job.Finish();
				}
				catch (Exception e)
				{
					Log.Error(e);
					job.ErrorCancel(e);
				}
				finally
				{
					lock (m_jobs)
						m_current = null;
				}
			}
		}
	}
}
