/*
 * Gives EventSenderBase a lock and two activation queues of its own, made with each instance.
 */
using System;
using Calbelia.Threading;

namespace Calbelia.Runtime.Remoting
{
	/// <summary>
	/// An event sender with its own lock and queues.
	/// </summary>
	[Serializable]
	public class EventSender : EventSenderBase
	{
		[NonSerialized]
		private object m_syncSubscribe = new object();
		[NonSerialized]
		private ActivationQueue m_subscriptionQueue = new ActivationQueue();
		[NonSerialized]
		private ActivationQueue m_eventsQueue = new ActivationQueue();

		/// <summary>
		/// EventSenderBase locks this around its handler table and pre handlers.
		/// </summary>
		public override object SyncSubscribe
		{
			get { return m_syncSubscribe; }
		}

		public override ActivationQueue SubscriptionQueue
		{
			get { return m_subscriptionQueue; }
		}

		/// <summary>
		/// BeginRaiseEvent without a queue argument raises on this one.
		/// </summary>
		public override ActivationQueue EventsQueue
		{
			get { return m_eventsQueue; }
		}
	}
}
