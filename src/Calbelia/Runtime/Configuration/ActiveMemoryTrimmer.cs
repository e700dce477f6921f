using System;
using System.Threading;

namespace Calbelia.Runtime.Configuration
{
	/// <summary>
	/// Gives back the memory that a long-running server no longer uses: once a minute, in the
	/// background, a full collection.
	/// </summary>
	public sealed class ActiveMemoryTrimmer
	{
		private ActiveMemoryTrimmer() {}

		private const int Period = 60000;

		private static Timer s_timer;

		public static void Start()
		{
			lock (typeof(ActiveMemoryTrimmer))
			{
				if (s_timer == null)
					s_timer = new Timer(new TimerCallback(Trim), null, Period, Period);
			}
		}

		private static void Trim(object state)
		{
			GC.Collect();
			GC.WaitForPendingFinalizers();
		}
	}
}
