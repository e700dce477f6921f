using System;
using Calbelia.Diagnostics.Log;

namespace Calbelia.Threading
{
	public delegate void WorkActivationHandler();

	/// <summary>
	/// Runs a piece of work on the queue, then lets the queue go on; a throwing handler is logged.
	/// </summary>
	public class WorkActivationItem : ActivationItem
	{
		private static Log Log = new Log();

		private WorkActivationHandler m_handler;

		public WorkActivationItem(WorkActivationHandler handler)
		{
			m_handler = handler;
		}

		public override object Key
		{
			get { return m_handler; }
		}

		public override void Run(ActivationQueue queue)
		{
			try
			{
				m_handler();
			}
			catch (Exception exception)
			{
				Log.Error(exception);
			}
			finally
			{
				queue.StartNext(this);
			}
		}

		public override void Completed(object context)
		{
		}

		public override void Canceled(object context, bool isCurrent)
		{
		}
	}
}
