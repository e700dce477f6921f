using System;
using System.Threading;
using Calbelia.StreamPoint;
using Calbelia.Diagnostics.Log;

namespace Calbelia.StreamPoint
{
	/// <summary>
	/// Retry class constains all the logic to execute a call un a management way.
	/// </summary>
	public class Retry
	{
        /// <summary>
        /// Log used for tracing events
        /// </summary>
        [NonSerialized] static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();

		/// <summary>
		/// Default Constructor
		/// </summary>
		public Retry()
		{
		}

		/// <summary>
		/// Process to execute
		/// </summary>
		/// <param name="timeout">Timeout allowed to continue to retry</param>
		/// <param name="delay">Delay to allow before retrying again</param>
		/// <param name="handler">Handler that should be called</param>
		/// <param name="args">Parameters to be used to call the handler</param>
		/// <returns>object </returns>
		public object Process(int timeout, int delay, Delegates.ProcessHandler handler, params object[] args )
		{
			// nbLoop accumulates the total time slept, in milliseconds, and is compared against
			// timeout.
			int nbLoop=0;
			try
			{
				while (true)
				{
					try
					{
						return handler(args);
					}
					catch (UncoverableException uncoverable)
					{
						Log.Verbose("Uncoverable error {0}",uncoverable.Message);
						throw uncoverable;
					}
					catch (Exception ex)
					{
						Log.Verbose("Retry {0}/{1} {2}",nbLoop,delay,ex.Message);
						System.Threading.Thread.Sleep(delay);
						// Elapsed time counts only the sleeps, not the time spent in the handler.
						// With timeout 1000 and delay 300 the call gives up after the fourth
						// failure (1200 ms slept).
						nbLoop += delay;
						if (nbLoop >= timeout)
							throw ex;
					}
				}
			}
			finally
			{
			}
		}
	}
}
