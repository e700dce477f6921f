using System;

namespace Calbelia.StreamPoint.Threading
{
	/// <summary>
	/// Base of the jobs that a <see cref="BatchQueue"/> runs: the queue calls Add when it takes
	/// the job, Start, Run and Finish on its thread, or UserCancel / ErrorCancel instead.
	/// </summary>
	public abstract class AbstractJob : IJob
	{
		private string m_id;
		private bool m_running;
		protected bool m_cancelRequested;
		protected Status m_status;

		/// <summary>Where a job stands: waiting in its queue, running, or done (finished or cancelled).</summary>
		public enum Status { Waiting, Running, Completed }

		public event EventHandler Added;
		public event EventHandler Started;
		public event EventHandler Finished;
		public event OperationCanceledEventHandler Canceled;

		protected AbstractJob(string id)
		{
			m_id = id;
		}

		public string Id { get { return m_id; } }

		public bool Running { get { return m_running; } }

		public virtual bool CancelRequested
		{
			set { m_cancelRequested = value; }
		}

		public abstract void Run();

		public void Add()
		{
			Raise(Added);
		}

		public void Start()
		{
			m_running = true;
			m_status = Status.Running;
			Raise(Started);
		}

		public void Finish()
		{
			m_running = false;
			m_status = Status.Completed;
			Raise(Finished);
		}

		public void UserCancel()
		{
			Cancel(new OperationCanceledEventArgs(true, null));
		}

		public void ErrorCancel(Exception e)
		{
			Cancel(new OperationCanceledEventArgs(false, e));
		}

		private void Cancel(OperationCanceledEventArgs e)
		{
			m_running = false;
			m_status = Status.Completed;
			OperationCanceledEventHandler handler = Canceled;
			if (handler != null)
				handler(this, e);
		}

		private void Raise(EventHandler handler)
		{
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public override string ToString()
		{
			return string.Format("{0}[{1}]", GetType().Name, m_id);
		}
	}
}
