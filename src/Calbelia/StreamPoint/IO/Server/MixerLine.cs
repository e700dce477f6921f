/*
 * Wraps one line of a Mixer and creates a control wrapper for each control type on first request,
 * keeping them in a hashtable. When the line proxy changes, existing controls are rebound to the
 * new proxy's controls or unbound. Control-change notifications are routed by control id to the
 * matching bound control. Events go through the owning mixer's lock and queues, and the line's own
 * instance guards its control table.
 */
using System;
using System.Collections;

using Calbelia.IO;
using Calbelia.IO.Audio;
using Calbelia.Threading;

using MixerLineType = Calbelia.IO.Audio.MixerLineType;
using MixerControl = Calbelia.IO.Audio.Proxy.MixerControl;
using MixerControlType = Calbelia.IO.Audio.MixerControlType;

namespace Calbelia.StreamPoint.IO.Server
{
	[Serializable]
	internal class MixerLine : Calbelia.Runtime.Remoting.EventSenderBase, IMixerLine
	{
		#region static
		[NonSerialized]
		private static readonly Diagnostics.Log.Log Log = new Diagnostics.Log.Log();
		#endregion static
		
		#region instance variables
		private Mixer m_mixer;
		private MixerLineType m_type;
		private Calbelia.IO.Audio.Proxy.MixerLine m_lineProxy;
		private string m_name;
		private Hashtable m_controls;
		#endregion instance variables
		
		#region instance properties
		private object SyncRoot {get {return this;}}
		#endregion instance properties

		public MixerLine(Mixer mixer, MixerLineType type)
		{
			m_mixer = mixer;
			m_type = type;
			// An empty name makes ToString fall back to the line type.
			m_name = string.Empty;
			Log.MethodEntry(this);
		}
		
		public MixerLine(Mixer mixer, Calbelia.IO.Audio.Proxy.MixerLine lineProxy)
		{
			m_mixer = mixer;
			m_lineProxy = lineProxy;
			m_type = lineProxy.Type;
			m_name = lineProxy.Name;
			Log.MethodEntry(this);
		}
		
		#region Object
		public override string ToString()
		{
			// Produces the mixer's text, a dot, then the line name; when the name is empty, the
			// name of the line type is used instead.
			return string.Format("{0}.{1}", m_mixer, (m_name.Length > 0) ? m_name : m_type.ToString());
		}
		#endregion Object
		
		#region IEventSender
		/// <summary>
		/// Lines reuse the owning mixer's lock and queues, so line and control events are ordered
		/// with the mixer's.
		/// </summary>
		public override object SyncSubscribe {get {return m_mixer.SyncSubscribe;}}
		public override ActivationQueue SubscriptionQueue {get {return m_mixer.SubscriptionQueue;}}
		public override ActivationQueue EventsQueue {get {return m_mixer.EventsQueue;}}
		#endregion IEventSender
		
		#region Disposable
		protected override void Dispose(bool disposing)
		{
			Log.LogMethodEntryId(this, disposing);
			if (disposing) {DisposeControls();}
			base.Dispose (disposing);
		}
		#endregion Disposable
		
		#region IMixerLine
		public IMixer Mixer {get {return m_mixer;}}
		public MixerLineType Type {get {return m_type;}}
		public string Name {get {return m_name;}}
		
		/// <summary>
		/// Controls are cached per type. The first request binds the new control to the proxy's
		/// control, or leaves it unbound when there is no proxy or the lookup throws. Unbound
		/// controls stay cached so that a later LineProxy assignment connects them.
		/// </summary>
		public IMixerControl this[MixerControlType type]
		{
			get 
			{
				lock (SyncRoot)
				{
					EnsureControls();
					if (m_controls.Contains(type)) {return m_controls[type] as IMixerControl;}
					MixerControl control;
					lock (SyncRoot)
					{
						try
						{
							control = (m_lineProxy == null) ? new MixerControl(this, type) : new MixerControl(this, m_lineProxy[type]);
						}
						catch (DeviceNotAvailableException e)
						{
							Log.Warning(e);
							control = new MixerControl(this, type);
						}
						m_controls[type] = control;
						return control;
					}
				}
			}
		}
		#endregion IMixerLine
		
		#region internal properties
		internal Calbelia.IO.Audio.Proxy.MixerLine LineProxy
		{
			get
			{
				Calbelia.IO.Audio.Proxy.MixerLine lineProxy = m_lineProxy;
				if (lineProxy == null) {throw new DeviceNotAvailableException();}
				return lineProxy;
			}
			set
			{
				// Stores the proxy under the line's lock and rebinds any controls already created;
				// null unbinds them.
				lock (SyncRoot)
				{
					m_lineProxy = value;
					if (m_controls == null) {return;}
					if (value == null) {Disconnect();}
					else {Connect(value);}
				}
			}
		}
		#endregion internal properties
		
		#region internal methods
		internal void OnChange()
		{
		}
		/// <summary>
		/// Only a control whose bound proxy carries this id is refreshed; an id that matches no
		/// control is ignored.
		/// </summary>
		internal void OnControlChange(int controlId)
		{
			MixerControl control = GetControl(controlId);
			if (control != null) {control.OnChange();}
		}

		#endregion internal methods

		#region private methods
		private void EnsureControls()
		{
			// Callers hold SyncRoot. After disposal has begun, requesting a control throws rather
			// than creating a table.
			if (Disposing) {throw new DeviceNotAvailableException();}
			if (m_controls == null) {m_controls = new Hashtable();}
		}
		private void DisposeControls()
		{
			// Checked once without the lock to skip locking when nothing was created, and again
			// inside the lock in case another thread cleared the table.
			if (m_controls == null) {return;}
			lock (SyncRoot)
			{
				if (m_controls == null) {return;}
				foreach (MixerControl control in m_controls.Values) {control.Dispose();}
				m_controls.Clear();
				m_controls = null;
			}
		}
		private void Connect(Calbelia.IO.Audio.Proxy.MixerLine lineProxy)
		{
			// If any control's lookup fails, all controls are unbound. Unbinding keeps each
			// control's last cached value, because the ControlProxy setter refreshes only on
			// non-null.
			try
			{
				foreach (MixerControl control in m_controls.Values) {control.ControlProxy = lineProxy[control.Type];}
			}
			catch (DeviceNotAvailableException) {Disconnect();}
		}
		private void Disconnect()
		{
			foreach (MixerControl control in m_controls.Values) {control.ControlProxy = null;}
		}
		private MixerControl GetControl(int controlId)
		{
			// Returns the first control whose bound proxy id equals controlId, or null when none
			// matches or the table is gone.
			lock (SyncRoot)
			{
				if (m_controls == null) {return null;}
				foreach (MixerControl control in m_controls.Values) 
				{
					// An unbound control throws here and is skipped, so a later control can
					// still match.
					try
					{
						if (control.ControlProxy.Id == controlId) {return control;}
					}
					catch (DeviceNotAvailableException) {}
				}
			}
			return null;
		}
		#endregion private methods
	}
}
