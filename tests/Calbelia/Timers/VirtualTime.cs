namespace Calbelia.Timers
{
	/// <summary>A clock for tests: it moves only when Sleep is called, by the time slept.</summary>
	public class VirtualTime : ITime
	{
		private long m_currentTime;

		public long CurrentTime
		{
			get { return m_currentTime; }
		}

		public void Sleep(int milliseconds)
		{
			m_currentTime += milliseconds;
		}

		public double ConvertToSeconds(long time)
		{
			return time / 1000.0;
		}
	}
}
