using System;

namespace Calbelia.Runtime.Remoting
{
	/// <summary>
	/// The raising of one event as its pre and post handlers see it: the pre handler may set the
	/// arguments (Args) and pass data on (Data), and deny the event by returning false.
	/// </summary>
	public interface IRemoteInvokeContext
	{
		int Id { get; }

		object Sender { get; }

		/// <summary>How many handlers the event has.</summary>
		int Targets { get; }

		EventArgs Args { get; set; }

		object Data { get; set; }

		/// <summary>True when the pre handler returned false: the handlers were not called.</summary>
		bool EventDenied { get; }
	}

	public delegate bool PreInvokeHandler(IRemoteInvokeContext context);

	public delegate void PostInvokeHandler(IRemoteInvokeContext context);

	internal class RemoteInvokeContext : IRemoteInvokeContext
	{
		private int m_id;
		private object m_sender;
		internal int m_targets;
		private EventArgs m_args;
		private object m_data;
		internal bool m_eventDenied;

		internal RemoteInvokeContext(int id, object sender, EventArgs args, object data)
		{
			m_id = id;
			m_sender = sender;
			m_args = args;
			m_data = data;
		}

		public int Id { get { return m_id; } }

		public object Sender { get { return m_sender; } }

		public int Targets { get { return m_targets; } }

		public EventArgs Args { get { return m_args; } set { m_args = value; } }

		public object Data { get { return m_data; } set { m_data = value; } }

		public bool EventDenied { get { return m_eventDenied; } }
	}
}
