using System;
using System.Collections;
using System.Threading;

namespace Calbelia.Threading
{
	/// <summary>
	/// Runs items one at a time, in the order they were started. Start runs an item on the caller's
	/// thread when the queue is idle; BeginStart runs it on a pool thread. The item that follows
	/// runs on the thread that calls StartNext.
	/// </summary>
	public class ActivationQueue : IEnumerable
	{
		private Queue m_items = new Queue();
		private ActivationItem m_current;
		private int m_locks;

		private object SyncRoot
		{
			get { return m_items; }
		}

		public ActivationItem Current
		{
			get { lock (SyncRoot) { return m_current; } }
		}

		public void Start(ActivationItem item)
		{
			if (Enqueue(item))
			{
				item.Run(this);
			}
			item.Wait();
		}

		public void BeginStart(ActivationItem item)
		{
			if (Enqueue(item))
			{
				ThreadPool.QueueUserWorkItem(new WaitCallback(RunItem), item);
			}
		}

		/// <summary>
		/// Ends the current item and runs the next one, if any, on this thread.
		/// </summary>
		public void StartNext(ActivationItem item)
		{
			ActivationItem next;
			lock (SyncRoot)
			{
				if (m_current != item)
				{
					return;
				}
				m_current = null;
				next = Dequeue();
			}
			item.Completed(null);
			if (next != null)
			{
				next.Run(this);
			}
		}

		public void Cancel(object key, object context)
		{
			ArrayList canceled = new ArrayList();
			lock (SyncRoot)
			{
				Queue kept = new Queue();
				foreach (ActivationItem item in m_items)
				{
					if (object.Equals(item.Key, key))
					{
						canceled.Add(item);
					}
					else
					{
						kept.Enqueue(item);
					}
				}
				m_items.Clear();
				foreach (ActivationItem item in kept)
				{
					m_items.Enqueue(item);
				}
				Monitor.PulseAll(SyncRoot);
			}
			foreach (ActivationItem item in canceled)
			{
				item.Canceled(context, false);
			}
		}

		/// <summary>
		/// Cancels every item still waiting; the current one runs on.
		/// </summary>
		public void CancelAll()
		{
			ActivationItem[] canceled;
			lock (SyncRoot)
			{
				canceled = (ActivationItem[])new ArrayList(m_items).ToArray(typeof(ActivationItem));
				m_items.Clear();
				Monitor.PulseAll(SyncRoot);
			}
			foreach (ActivationItem item in canceled)
			{
				item.Canceled(null, false);
			}
		}

		/// <summary>
		/// Holds back the items that follow until Unlock.
		/// </summary>
		public void Lock()
		{
			lock (SyncRoot)
			{
				m_locks++;
			}
		}

		public void Unlock()
		{
			ActivationItem next = null;
			lock (SyncRoot)
			{
				m_locks--;
				if (m_locks == 0 && m_current == null)
				{
					next = Dequeue();
				}
			}
			if (next != null)
			{
				next.Run(this);
			}
		}

		/// <summary>
		/// Blocks until no item runs or waits.
		/// </summary>
		public void WaitEmpty()
		{
			lock (SyncRoot)
			{
				while (m_current != null || (m_items.Count > 0 && m_locks == 0))
				{
					Monitor.Wait(SyncRoot, 100);
				}
			}
		}

		public IEnumerator GetEnumerator()
		{
			lock (SyncRoot)
			{
				return m_items.ToArray().GetEnumerator();
			}
		}

		private bool Enqueue(ActivationItem item)
		{
			lock (SyncRoot)
			{
				if (m_current == null && m_locks == 0 && m_items.Count == 0)
				{
					m_current = item;
					return true;
				}
				m_items.Enqueue(item);
				return false;
			}
		}

		/// <summary>
		/// Called under SyncRoot: makes the next waiting item current.
		/// </summary>
		private ActivationItem Dequeue()
		{
			if (m_locks == 0 && m_items.Count > 0)
			{
				m_current = (ActivationItem)m_items.Dequeue();
			}
			Monitor.PulseAll(SyncRoot);
			return m_current;
		}

		private void RunItem(object item)
		{
			((ActivationItem)item).Run(this);
		}
	}
}
