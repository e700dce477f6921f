/*
 * Wraps one control of a mixer line and caches its value, using -1 to mean the value is not known.
 * The cache is refreshed when the value is written, when the control is bound to a proxy, and on
 * change notifications, and ValueChanged is raised only when the cached value differs.
 * Subscription lock and event queues are those of the owning line, which takes them from its
 * mixer.
 */
using System;

using Calbelia.IO;
using Calbelia.IO.Audio;
using Calbelia.Threading;

namespace Calbelia.StreamPoint.IO.Server
{
	[Serializable]
	internal class MixerControl : Calbelia.Runtime.Remoting.EventSenderBase, IMixerControl
	{
		[NonSerialized]	private static readonly Diagnostics.Log.Log Log = new Diagnostics.Log.Log();
		private MixerLine m_mixerLine;
		private MixerControlType m_type;
		private Calbelia.IO.Audio.Proxy.MixerControl m_controlProxy;
		private int m_value;


		public MixerControl(MixerLine mixerLine, MixerControlType type)
		{
			m_mixerLine = mixerLine;
			m_type = type;
			// An unbound control starts with the -1 "unknown" value, so Value throws until a proxy
			// supplies a real one.
			m_value = -1;
			Log.LogMethodEntry(this);
		}
		
		public MixerControl(MixerLine mixerLine, Calbelia.IO.Audio.Proxy.MixerControl controlProxy)
		{
			m_mixerLine = mixerLine;
			m_controlProxy = controlProxy;
			m_type = controlProxy.Type;
			m_value = controlProxy.Value;
			Log.LogMethodEntry(this);
		}
		
		#region Object
		public override string ToString()
		{
			return string.Format("{0}.{1}", m_mixerLine, m_type);
		}
		#endregion Object
		#region IEventSender
		/// <summary>
		/// Control events share the line's and mixer's lock and queues, so they are delivered in
		/// one order with the mixer's own events.
		/// </summary>
		public override object SyncSubscribe {get {return m_mixerLine.SyncSubscribe;}}
		public override ActivationQueue SubscriptionQueue {get {return m_mixerLine.SubscriptionQueue;}}
		public override ActivationQueue EventsQueue {get {return m_mixerLine.EventsQueue;}}
		
		protected override string DoFormatEvent(int eventId)
		{
			return ((MixerControlEvent)eventId).ToString();
		}

		public override void SubscribeEvent(int id, Delegates.RemoteEvent handler)
		{
			base.SubscribeEvent (id, handler);
			try
			{
				MixerControlEvent eventId = (MixerControlEvent) id;
				switch (eventId)
				{
				case MixerControlEvent.ValueChanged:
					// A new subscriber gets the current value only when it is known.
					if (m_value != -1)  {Invoke(SubscriptionQueue, handler, id, this, new Int32Args(m_value));}
					break;
				}
			}
			catch (DeviceNotAvailableException){}
		}
		#endregion IEventSender

		#region IMixerControl
		public IMixer Mixer {get {return m_mixerLine.Mixer;}}
		public IMixerLine MixerLine {get {return m_mixerLine;}}
		public MixerControlType  Type {get {return m_type;}}
		public int Value
		{
			get 
			{
				int value = m_value;
				// Any cached -1, whether from an unbound start or read from a proxy, is reported
				// as unavailable.
				if (value == -1) {throw new DeviceNotAvailableException();}
				return value;
			}
			set 
			{
				// The proxy is written first, so an unbound control throws here and leaves the
				// cache and events untouched.
				ControlProxy.Value = value;
				ResetCache(value);
			}
		}
		#endregion IMixerControl
		
		#region internal methods
		internal Calbelia.IO.Audio.Proxy.MixerControl ControlProxy
		{
			get
			{
				Calbelia.IO.Audio.Proxy.MixerControl controlProxy = m_controlProxy;
				if (controlProxy == null) {throw new DeviceNotAvailableException();}
				return controlProxy;
			}
			set
			{
				m_controlProxy = value;
				// Binding to a proxy refreshes the cache from it. Unbinding with null keeps the
				// last cached value.
				if (value != null) {ResetCache(value.Value);}
			}
		}
		#endregion internal methods

		#region internal methods
		internal void OnChange()
		{
			// Rereads the bound proxy's value; it throws DeviceNotAvailableException when the
			// control is unbound.
			ResetCache(ControlProxy.Value);
		}
		#endregion internal methods

		#region private methods
		private void ResetCache(int value)
		{
			// Example: cached 40 and new 40 raises nothing; new 55 stores 55 and queues
			// ValueChanged carrying 55.
			int oldValue = m_value;
			if (value != oldValue)
			{
				m_value = value;
				RaiseEvent(EventsQueue, (int)MixerControlEvent.ValueChanged, this, new Int32Args(m_value));
			}
		}
		#endregion private methods
	}
}
