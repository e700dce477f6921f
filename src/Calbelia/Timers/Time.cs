using System;
using System.Threading;

namespace Calbelia.Timers
{
	/// <summary>A clock, in milliseconds.</summary>
	public interface ITime
	{
		long CurrentTime { get; }

		void Sleep(int milliseconds);

		double ConvertToSeconds(long time);
	}

	/// <summary>The system clock: milliseconds since the system started.</summary>
	public class Time : ITime
	{
		public long CurrentTime
		{
			get { return Environment.TickCount; }
		}

		public void Sleep(int milliseconds)
		{
			Thread.Sleep(milliseconds);
		}

		public double ConvertToSeconds(long time)
		{
			return time / 1000.0;
		}
	}
}
