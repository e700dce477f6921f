using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Threading;
using System.Windows.Forms;
using Calbelia.StreamPoint.IO;

namespace Calbelia.Runtime.Remoting
{
	/// <summary>
	/// Receives the events of one sender (an IEventSender, local or in another process) for the
	/// handlers of this process. Each handler is subscribed on the sender by itself and belongs to
	/// an owner (by default the handler's target); Close(owner) unsubscribes all its handlers.
	/// A handler subscribed asynchronously runs on the owner's thread when the owner is a control
	/// with a handle, else on a thread of the pool (not once the control is being disposed);
	/// otherwise it runs in the sender's call.
	/// </summary>
	public sealed class EventReceiver
	{
		/// <summary>Ids of the events that receivers subscribe to most.</summary>
		public sealed class Event
		{
			private Event() {}

			public const int NewDevice = (int)DeviceManagerEvent.NewDevice;
			public const int Connected = (int)DeviceEvent.Connected;
			public const int Disconnected = (int)DeviceEvent.Disconnected;
		}

		private static ArrayList s_receivers = new ArrayList();

		private IEventSender m_sender;
		private ArrayList m_subscriptions = new ArrayList();

		private EventReceiver(IEventSender sender)
		{
			m_sender = sender;
		}

		public IEventSender Sender
		{
			get { return m_sender; }
		}

		/// <summary>The receiver of the sender's events, made on first use.</summary>
		public static EventReceiver Get(object sender)
		{
			IEventSender eventSender = sender as IEventSender;
			if (eventSender == null)
				throw new ArgumentNullException("sender", "not an event sender");
			lock (s_receivers)
			{
				foreach (EventReceiver receiver in s_receivers)
				{
					if (object.ReferenceEquals(receiver.m_sender, eventSender))
						return receiver;
				}
				EventReceiver created = new EventReceiver(eventSender);
				s_receivers.Add(created);
				return created;
			}
		}

		/// <summary>Calls onSubscribe with the sender, where the events are then subscribed.</summary>
		public void Subscribe(EventHandler onSubscribe)
		{
			onSubscribe(m_sender, EventArgs.Empty);
		}

		public void SubscribeEvent(int id, EventHandler handler)
		{
			SubscribeEvent(id, handler, false, handler.Target);
		}

		public void SubscribeEvent(int id, EventHandler handler, bool async)
		{
			SubscribeEvent(id, handler, async, handler.Target);
		}

		public void SubscribeEvent(int id, EventHandler handler, bool async, object owner)
		{
			if (RemotingServices.IsTransparentProxy(m_sender))
				Channels.EnsureCallbackChannel();
			Subscription subscription = new Subscription(id, handler, async, owner == null ? handler.Target : owner);
			lock (m_subscriptions)
			{
				m_subscriptions.Add(subscription);
			}
			m_sender.SubscribeEvent(id, subscription.Handler);
		}

		public void AddEvent(int id, EventHandler handler)
		{
			SubscribeEvent(id, handler);
		}

		public void AddEvent(int id, EventHandler handler, bool async)
		{
			SubscribeEvent(id, handler, async);
		}

		public void AddEvent(int id, EventHandler handler, bool async, object owner)
		{
			SubscribeEvent(id, handler, async, owner);
		}

		/// <summary>Unsubscribes every handler of the owner, from every sender.</summary>
		public static void Close(object owner)
		{
			EventReceiver[] receivers;
			lock (s_receivers)
			{
				receivers = (EventReceiver[])s_receivers.ToArray(typeof(EventReceiver));
			}
			foreach (EventReceiver receiver in receivers)
			{
				receiver.Close(owner, true);
			}
		}

		/// <summary>Unsubscribes the owner's handlers of the sender's events.</summary>
		public static void Close(object sender, object owner)
		{
			Get(sender).Close(owner, true);
		}

		private void Close(object owner, bool unused)
		{
			ArrayList closed = new ArrayList();
			lock (m_subscriptions)
			{
				foreach (Subscription subscription in m_subscriptions)
				{
					if (object.ReferenceEquals(subscription.Owner, owner))
						closed.Add(subscription);
				}
				foreach (Subscription subscription in closed)
				{
					m_subscriptions.Remove(subscription);
				}
				if (m_subscriptions.Count == 0)
				{
					lock (s_receivers)
					{
						s_receivers.Remove(this);
					}
				}
			}
			foreach (Subscription subscription in closed)
			{
				try
				{
					m_sender.UnsubscribeEvent(subscription.Id, subscription.Handler);
				}
				catch (Exception e)
				{
					// The sender's process may be gone already.
					new Calbelia.Diagnostics.Log.Log().Warning(e);
				}
				RemotingServices.Disconnect(subscription);
			}
		}

		/// <summary>One handler of one event; the sender calls it back through its proxy.</summary>
		private sealed class Subscription : MarshalByRefObject
		{
			public readonly int Id;
			public readonly object Owner;
			public readonly Delegates.RemoteEvent Handler;
			private EventHandler m_handler;
			private bool m_async;

			public Subscription(int id, EventHandler handler, bool async, object owner)
			{
				Id = id;
				Owner = owner;
				m_handler = handler;
				m_async = async;
				Handler = new Delegates.RemoteEvent(OnEvent);
			}

			public override object InitializeLifetimeService()
			{
				return null;
			}

			/// <summary>
			/// Whether the control or a control that holds it is being disposed: its handle is
			/// gone then, and its handlers no longer run.
			/// </summary>
			private static bool Closing(Control control)
			{
				for (; control != null; control = control.Parent)
				{
					if (control.Disposing || control.IsDisposed)
						return true;
				}
				return false;
			}

			public void OnEvent(int id, object sender, EventArgs args)
			{
				if (!m_async)
				{
					m_handler(sender, args);
					return;
				}
				Control control = Owner as Control;
				if (control != null && control.IsHandleCreated)
				{
					control.BeginInvoke(m_handler, new object[] { sender, args });
				}
				else
				{
					ThreadPool.QueueUserWorkItem(delegate
					{
						try
						{
							if (control == null || !Closing(control))
								m_handler(sender, args);
						}
						catch (Exception e)
						{
							new Calbelia.Diagnostics.Log.Log().Error(e);
						}
					});
				}
			}
		}
	}
}
