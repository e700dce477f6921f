/*
 * Raises Tick at a fixed period on a System.Threading.Timer and passes the clock reading in
 * milliseconds with each tick. Start replaces any running timer and Stop disposes it; both lock
 * the instance, so they can be called from different threads.
 */
using System;

namespace Calbelia.Timers
{
	public class TimeEventArgs : EventArgs
	{
		private readonly long m_time;

		public TimeEventArgs(long time)
		{
			m_time = time;
		}

		/// <summary>The clock reading when the timer ticked, in milliseconds.</summary>
		public long Time
		{
			get { return m_time; }
		}
	}

	public delegate void TimeEventHandler(object sender, TimeEventArgs args);

	/// <summary>Raises Tick every period, on a thread-pool thread, from Start until Stop.</summary>
	public interface ITimer : IDisposable
	{
		event TimeEventHandler Tick;

		void Start(int periodInMilliseconds);

		void Stop();
	}

	public class Timer : Disposable, ITimer
	{
		private readonly ITime m_time = new Time();
		private System.Threading.Timer m_timer;

		public event TimeEventHandler Tick;

		public void Start(int periodInMilliseconds)
		{
			lock (this)
			{
				// Monitor locks are reentrant, so taking the lock again inside Stop does not
				// block. The old timer is disposed before the new one is made.
				Stop();
				// The period is both the due time and the interval, so the first tick comes one
				// full period after Start.
				m_timer = new System.Threading.Timer(OnElapsed, null, periodInMilliseconds, periodInMilliseconds);
			}
		}

		public void Stop()
		{
			lock (this)
			{
				if (m_timer != null)
					m_timer.Dispose();
				m_timer = null;
			}
		}

		private void OnElapsed(object state)
		{
			// Copied to a local so a handler removed between the check and the call cannot leave a
			// null delegate.
			TimeEventHandler tick = Tick;
			if (tick != null)
				tick(this, new TimeEventArgs(m_time.CurrentTime));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Stop();
		}
	}
}
