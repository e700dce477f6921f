using System;
using System.Threading;
using Calbelia.Diagnostics.Log;

namespace Calbelia.Threading
{
	/// <summary>
	/// Calls a handler with one value, then lets the queue go on; a throwing handler is logged.
	/// </summary>
	public class ObjectActivationItem : ActivationItem
	{
		private static Log Log = new Log();

		private Delegates.ObjectHandler m_handler;
		private object m_value;

		public ObjectActivationItem(Delegates.ObjectHandler handler, object value)
		{
			m_handler = handler;
			m_value = value;
		}

		public object Value
		{
			get { return m_value; }
		}

		public override object Key
		{
			get { return m_value; }
		}

		public override void Run(ActivationQueue queue)
		{
			try
			{
				m_handler(m_value);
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

	/// <summary>
	/// An ObjectActivationItem whose Start returns only once the handler has run or the item was
	/// canceled.
	/// </summary>
	public class SynchronousObjectActivationItem : ObjectActivationItem
	{
		private ManualResetEvent m_done = new ManualResetEvent(false);

		public SynchronousObjectActivationItem(Delegates.ObjectHandler handler, object value) : base(handler, value)
		{
		}

		public override void Completed(object context)
		{
			m_done.Set();
		}

		public override void Canceled(object context, bool isCurrent)
		{
			m_done.Set();
		}

		public override void Wait()
		{
			m_done.WaitOne();
			m_done.Close();
		}
	}
}
