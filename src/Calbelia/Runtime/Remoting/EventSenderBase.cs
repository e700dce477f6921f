using System;
using System.Collections;
using System.Net.Sockets;
using System.Runtime.Remoting;
using Calbelia.Threading;

namespace Calbelia.Runtime.Remoting
{
	/// <summary>
	/// Base of the objects that raise numbered events to handlers in any process. Handlers are
	/// kept per event id; an event is raised on the caller's thread or through a queue, between
	/// an optional pre handler (which may deny it and set its arguments) and a post handler.
	/// A handler whose process is gone is dropped. Subclasses give the lock and the two queues.
	/// </summary>
	[Serializable]
	public abstract class EventSenderBase : MarshalByRefObject, IEventSender, IDisposable
	{
		[NonSerialized]
		private static readonly Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();

		[NonSerialized]
		private Hashtable m_handlers = new Hashtable();
		private bool m_disposed;

		/// <summary>Lock of the handler table.</summary>
		public abstract object SyncSubscribe { get; }

		/// <summary>Queue on which a new subscriber is told of a state already reached.</summary>
		public abstract ActivationQueue SubscriptionQueue { get; }

		/// <summary>Queue on which events are raised in order.</summary>
		public abstract ActivationQueue EventsQueue { get; }

		/// <summary>Lives as long as its process: clients hold it as long as they need.</summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}

		#region IEventSender
		public virtual void SubscribeEvent(int id, Delegates.RemoteEvent handler)
		{
			lock (SyncSubscribe)
			{
				ArrayList handlers = (ArrayList)m_handlers[id];
				if (handlers == null)
				{
					m_handlers[id] = handlers = new ArrayList();
				}
				handlers.Add(handler);
			}
		}

		public virtual void UnsubscribeEvent(int id, Delegates.RemoteEvent handler)
		{
			lock (SyncSubscribe)
			{
				ArrayList handlers = (ArrayList)m_handlers[id];
				if (handlers != null)
				{
					handlers.Remove(handler);
					if (handlers.Count == 0)
						m_handlers.Remove(id);
				}
			}
		}

		public bool HasEvent(int id)
		{
			lock (SyncSubscribe)
			{
				return m_handlers.ContainsKey(id);
			}
		}

		/// <summary>Negative ids are the BaseEvents; the others are named by DoFormatEvent.</summary>
		public string FormatEvent(int eventId)
		{
			if (eventId < 0)
				return ((BaseEvents)eventId).ToString();
			return DoFormatEvent(eventId);
		}
		#endregion

		protected virtual string DoFormatEvent(int eventId)
		{
			return eventId.ToString();
		}

		#region Raising
		public void RaiseEvent(int id, object sender)
		{
			Raise(null, false, id, sender, EventArgs.Empty, null, null, null);
		}

		public void RaiseEvent(int id, object sender, EventArgs args)
		{
			Raise(null, false, id, sender, args, null, null, null);
		}

		public void RaiseEvent(int id, object sender, PreInvokeHandler pre, PostInvokeHandler post)
		{
			Raise(null, false, id, sender, EventArgs.Empty, pre, post, null);
		}

		public void RaiseEvent(ActivationQueue queue, int id, object sender)
		{
			Raise(queue, false, id, sender, EventArgs.Empty, null, null, null);
		}

		public void RaiseEvent(ActivationQueue queue, int id, object sender, EventArgs args)
		{
			Raise(queue, false, id, sender, args, null, null, null);
		}

		public void RaiseEvent(ActivationQueue queue, int id, object sender, PreInvokeHandler pre, PostInvokeHandler post)
		{
			Raise(queue, false, id, sender, EventArgs.Empty, pre, post, null);
		}

		public void RaiseEvent(ActivationQueue queue, int id, object sender, PreInvokeHandler pre, object data)
		{
			Raise(queue, false, id, sender, EventArgs.Empty, pre, null, data);
		}

		public void RaiseEvent(ActivationQueue queue, int id, object sender, PreInvokeHandler pre, PostInvokeHandler post, object data)
		{
			Raise(queue, false, id, sender, EventArgs.Empty, pre, post, data);
		}

		/// <summary>Raises the event on EventsQueue without waiting for its handlers.</summary>
		public void BeginRaiseEvent(int id, object sender, EventArgs args)
		{
			Raise(EventsQueue, true, id, sender, args, null, null, null);
		}

		public void BeginRaiseEvent(ActivationQueue queue, int id, object sender, EventArgs args)
		{
			Raise(queue, true, id, sender, args, null, null, null);
		}

		public void BeginRaiseEvent(ActivationQueue queue, int id, object sender, PreInvokeHandler pre, PostInvokeHandler post)
		{
			Raise(queue, true, id, sender, EventArgs.Empty, pre, post, null);
		}

		public void BeginRaiseEvent(ActivationQueue queue, int id, object sender, PreInvokeHandler pre, object data)
		{
			Raise(queue, true, id, sender, EventArgs.Empty, pre, null, data);
		}

		/// <summary>Calls one handler through the queue (a subscriber told of a state already reached).</summary>
		public void Invoke(ActivationQueue queue, Delegates.RemoteEvent handler, int id, object sender)
		{
			Invoke(queue, handler, id, sender, EventArgs.Empty);
		}

		public void Invoke(ActivationQueue queue, Delegates.RemoteEvent handler, int id, object sender, EventArgs args)
		{
			queue.BeginStart(new WorkActivationItem(delegate { Call(handler, id, sender, args); }));
		}

		private void Raise(ActivationQueue queue, bool begin, int id, object sender, EventArgs args, PreInvokeHandler pre, PostInvokeHandler post, object data)
		{
			RemoteInvokeContext context = new RemoteInvokeContext(id, sender, args, data);
			if (queue == null)
			{
				Raise(context, pre, post);
			}
			else if (begin)
			{
				queue.BeginStart(new WorkActivationItem(delegate { Raise(context, pre, post); }));
			}
			else
			{
				queue.Start(new WorkActivationItem(delegate { Raise(context, pre, post); }));
			}
		}

		private void Raise(RemoteInvokeContext context, PreInvokeHandler pre, PostInvokeHandler post)
		{
			Delegates.RemoteEvent[] handlers;
			// The pre handler makes the state change that the event tells of; it runs under the
			// lock with the taking of the handlers, so a subscriber that a subclass tells of the
			// state reached (under the same lock) either is among them or sees that change.
			lock (SyncSubscribe)
			{
				ArrayList list = (ArrayList)m_handlers[context.Id];
				handlers = list == null ? new Delegates.RemoteEvent[0] : (Delegates.RemoteEvent[])list.ToArray(typeof(Delegates.RemoteEvent));
				context.m_targets = handlers.Length;
				if (pre != null)
				{
					context.m_eventDenied = !pre(context);
				}
			}
			if (!context.EventDenied)
			{
				if (Log.IsVerboseEnabled) Log.Verbose("{0} raises {1} to {2} handler(s)", this, FormatEvent(context.Id), handlers.Length);
				foreach (Delegates.RemoteEvent handler in handlers)
				{
					Call(handler, context.Id, context.Sender, context.Args);
				}
			}
			if (post != null)
			{
				post(context);
			}
		}

		/// <summary>Calls a handler; one that can no longer be reached is dropped.</summary>
		private void Call(Delegates.RemoteEvent handler, int id, object sender, EventArgs args)
		{
			try
			{
				handler(id, sender, args == null ? EventArgs.Empty : args);
			}
			catch (Exception e)
			{
				if (e is RemotingException || e is SocketException)
				{
					Log.Warning("{0}: handler of {1} unreachable, dropped ({2})", this, FormatEvent(id), e.Message);
					UnsubscribeEvent(id, handler);
				}
				else
				{
					Log.Error(e);
				}
			}
		}
		#endregion

		#region IDisposable
		public void Dispose()
		{
			if (m_disposed)
				return;
			m_disposed = true;
			RaiseEvent((int)BaseEvents.Disposing, this);
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				lock (SyncSubscribe)
				{
					m_handlers.Clear();
				}
			}
		}
		#endregion

		/// <summary>True from the start of Dispose on.</summary>
		protected bool Disposing
		{
			get { return m_disposed; }
		}
	}
}
