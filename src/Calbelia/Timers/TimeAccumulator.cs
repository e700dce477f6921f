/*
 * Sums the time spent between matched Start and Stop calls, per key, using an ITime clock. One
 * dictionary holds the start time of each running key, the other the running total. Stop moves a
 * key out of the first and adds the elapsed span to the second.
 */
using System;
using System.Collections.Generic;

namespace Calbelia.Timers
{
	/// <summary>
	/// Adds up, per key, the time spent between Start and Stop; a key never stopped reads -1.
	/// </summary>
	public class TimeAccumulator
	{
		private readonly ITime m_time;
		private readonly Dictionary<string, long> m_totals = new Dictionary<string, long>();
		private readonly Dictionary<string, long> m_starts = new Dictionary<string, long>();

		public TimeAccumulator() : this(new Time())
		{
		}

		public TimeAccumulator(ITime time)
		{
			m_time = time;
		}

		public long this[string key]
		{
			get
			{
				long total;
				return m_totals.TryGetValue(key, out total) ? total : -1;
			}
		}

		public void Start(string key)
		{
			// A second Start before Stop overwrites the first start time, so only the later span
			// counts.
			m_starts[key] = m_time.CurrentTime;
		}

		public void Stop(string key)
		{
			long start;
			if (!m_starts.TryGetValue(key, out start))
				throw new ApplicationException(string.Format("Stop of '{0}' without a Start", key));
			m_starts.Remove(key);
			long total;
			m_totals.TryGetValue(key, out total);
			// A missing total reads as 0. Example: Start at 1000 and Stop at 1250 gives 250; then
			// Start at 2000 and Stop at 2100 gives 350.
			m_totals[key] = total + m_time.CurrentTime - start;
		}

		public void Clear()
		{
			m_totals.Clear();
			// Any key still running is dropped as well, so a Stop after Clear throws.
			m_starts.Clear();
		}
	}
}
