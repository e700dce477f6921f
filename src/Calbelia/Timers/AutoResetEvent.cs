/*
 * Wraps a System.Threading.AutoResetEvent behind IAutoResetEvent, so callers can depend on the
 * interface. Set, Reset and WaitOne pass straight through to the wrapped event, and disposing
 * closes its handle.
 */
using System;

namespace Calbelia.Timers
{
	/// <summary>An event that frees one waiter and then resets itself.</summary>
	public interface IAutoResetEvent
	{
		void Set();

		void Reset();

		bool WaitOne(int millisecondsTimeout, bool exitContext);
	}

	public class AutoResetEvent : Disposable, IAutoResetEvent
	{
		private readonly System.Threading.AutoResetEvent m_event;

		public AutoResetEvent(bool initialState)
		{
			m_event = new System.Threading.AutoResetEvent(initialState);
		}

		public void Set()
		{
			m_event.Set();
		}

		public void Reset()
		{
			m_event.Reset();
		}

		public bool WaitOne(int millisecondsTimeout, bool exitContext)
		{
			return m_event.WaitOne(millisecondsTimeout, exitContext);
		}

		/// <summary>
		/// The wrapped event is closed only on an explicit Dispose; a finalizer-driven call with
		/// disposing false leaves it alone.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				m_event.Close();
		}
	}
}
