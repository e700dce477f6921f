/*
 * Serves one device's mixer: it wraps a mixer proxy and creates a MixerLine for each line type on
 * first request, keeping them in a hashtable. When the proxy is replaced, the existing lines are
 * rebound to the new proxy's lines or unbound. Change notifications are routed to the matching
 * line by line id or control id. Selection goes through SelectionControl, while the Selected flag
 * changes only through OnSelected. The instance itself is the lock that guards the line table and
 * proxy swaps.
 */
using System;
using System.Collections;
using static Calbelia.Delegates;
using Calbelia.IO;

using MixerLineType = Calbelia.IO.Audio.MixerLineType;
using MixerControlType = Calbelia.IO.Audio.MixerControlType;
using Calbelia.IO.Audio;
using Calbelia.IO.Audio.Wrapper;
using SelectionControl = Calbelia.IO.Audio.SelectionControl;

using MixerProxy = Calbelia.IO.Audio.Proxy.Mixer;

namespace Calbelia.StreamPoint.IO.Server
{
	[Serializable]
	internal class Mixer : Calbelia.Runtime.Remoting.EventSender, IMixer
	{
		#region static fields and properties
		[NonSerialized]
		private static readonly Diagnostics.Log.Log Log = new Diagnostics.Log.Log();
		#endregion  static fields and properties
		
		#region instance variables
		private IDevice m_device;
		private MixerProxy m_mixerProxy;
		private string m_name;
		private Hashtable m_lines;
		private bool m_selected;
		private bool m_autoSelectable;
		#endregion  instance variables
			
		#region instance properties
		/// <summary>
		/// The lock is the Mixer object itself; it guards m_lines and the proxy swap.
		/// </summary>
		private object SyncRoot {get {return this;}}
		#endregion  instance properties

		public Mixer(IDevice device, MixerProxy mixerProxy)
		{
			 m_device = device;
			 m_mixerProxy = mixerProxy;
			 m_name = mixerProxy.Name;
			 m_selected = mixerProxy.Selected;
		}
		
		#region Object - ToString, Equals, GetHashCode
		public override bool Equals(object obj)
		{
			// Mixers compare equal by name alone, which matches GetHashCode, so two instances for
			// mixers with the same name count as one key.
			if (object.ReferenceEquals(this, obj)) {return true;}
			if (!(obj is Mixer)) {return false;}
			Mixer pin = (Mixer)obj;
			return (m_name == pin.m_name);
		}

		public override int  GetHashCode()
		{
			return (m_name.GetHashCode());
		}
		
		public override string ToString()
		{
			return (m_name);
		}
		#endregion Object - ToString, Equals, GetHashCode
		
		#region Disposable
		protected override void Dispose(bool disposing)
		{
			Log.LogMethodEntryId(this, disposing);
			if (disposing) {DisposeLines();}
			base.Dispose (disposing);
		}
		#endregion Disposable
		
		#region EventSender
		protected override string DoFormatEvent(int eventId)
		{
			return ((MixerEvent)eventId).ToString();
		}
		
		/// <summary>
		/// Gives a new SelectionChanged subscriber the current Selected value straight away,
		/// through the subscription queue.
		/// </summary>
		public override void SubscribeEvent(int id, RemoteEvent handler)
		{
			base.SubscribeEvent (id, handler);
			try
			{
				MixerEvent eventId = (MixerEvent) id;
				switch (eventId)
				{
				case MixerEvent.SelectionChanged:
					Invoke(SubscriptionQueue, handler, id, this, new Calbelia.BoolArgs(Selected));
					break;
				}
			}
			catch (DeviceNotAvailableException){}
		}
		#endregion EventSender

		#region mixer methods
		private DeviceManager DeviceManager
		{
			get {return Device.Manager as DeviceManager;}
		}
		#endregion mixer methods

		#region mixer lines
		/// <summary>
		/// Callers hold SyncRoot. Once disposal has begun, asking for a line throws instead of
		/// creating a new table.
		/// </summary>
		private void EnsureLines()
		{
			if (Disposing) {throw new DeviceNotAvailableException();}
			if (m_lines == null) {m_lines = new Hashtable();}
		}
		private void DisposeLines()
		{
			lock (SyncRoot)
			{
				// A second dispose, or a dispose before any line was requested, finds no table and
				// returns.
				if (m_lines == null) {return;}
				foreach (MixerLine line in m_lines.Values) {line.Dispose();}
				m_lines.Clear();
				m_lines = null;
			}
		}
		/// <summary>
		/// Rebinds each cached line to the new proxy's line of the same type. If any lookup fails,
		/// every line is unbound, so none is left bound to a proxy that failed part way.
		/// </summary>
		private void Connect(MixerProxy mixerProxy)
		{
			try
			{
				foreach (MixerLine line in m_lines.Values) {line.LineProxy = mixerProxy[line.Type];}
			}
			catch (DeviceNotAvailableException) {Disconnect();}
		}
		private void Disconnect()
		{
			foreach (MixerLine line in m_lines.Values) {line.LineProxy = null;}
		}

		private MixerLine GetLine(int lineId)
		{
			// The first check skips the lock when no line exists. The check is repeated under the
			// lock because DisposeLines may clear the table in between.
			if (m_lines == null) {return null;}
			lock (SyncRoot)
			{
				if (m_lines == null) {return null;}
				foreach (MixerLine line in m_lines.Values) 
				{
					try
					{
						// A line without a proxy throws here, which skips only that line.
						if (line.LineProxy.Id == lineId) {return line;}
					}
					catch (DeviceNotAvailableException) {}
				}
			}
			return null;
		}
		#endregion mixer lines

		#region IMixer
		public IDevice Device {get {return m_device;}}
		public string Name {get {return m_name;}}
		public bool Selected {get {return m_selected;}}
		public bool AutoSelectable {get {return m_autoSelectable;}
			set {m_autoSelectable = value;}}

		/// <summary>
		/// Lines are cached per type. The first request builds a line bound to the proxy's line, or
		/// an unbound line when there is no proxy or the lookup throws. Unbound lines are cached
		/// too, so a later MixerProxy assignment connects them.
		/// </summary>
		public IMixerLine this[MixerLineType type]
		{
			get 
			{
				lock (SyncRoot)
				{
					EnsureLines();
					if (m_lines.Contains(type)) {return m_lines[type] as IMixerLine;}
					MixerLine line;
					try
					{
						line = (m_mixerProxy == null) ? new MixerLine(this, type) : new MixerLine(this, m_mixerProxy[type]);
					}
					catch (DeviceNotAvailableException e)
					{
						Log.Warning(e);
						line = new MixerLine(this, type);
					}
					m_lines[type] = line;
					return line;
				}
			}
		}

		public IMixer Select()
		{
			// When already selected, returns this mixer; otherwise returns the mixer the manager
			// reported as selected before the change.
			if (Selected) {return this;}
			IMixer oldMixer = DeviceManager.GetSelectedMixer();
			MixerProxy mixerProxy = MixerProxy;
			SelectionControl control = new SelectionControl();
			// The MixerProxy getter throws DeviceNotAvailableException when no proxy is bound, so
			// nothing is committed in that case.
			control.SelectDevice(mixerProxy.ObjectType, mixerProxy.ObjectIndex);
			control.Commit();
			return oldMixer;
		}

		public void SelectNext()
		{
			MixerProxy mixerProxy = MixerProxy;
			SelectionControl control = new SelectionControl();
			control.SelectNextDevice(mixerProxy.ObjectType, mixerProxy.ObjectIndex);
			control.Commit();
		}
		#endregion IMixer
		
		#region interal methods
		internal MixerProxy MixerProxy
		{
			get
			{
				MixerProxy mixerProxy = m_mixerProxy;
				if (mixerProxy == null) {throw new DeviceNotAvailableException();}
				return mixerProxy;
			}
			// Stores the proxy under the lock and rebinds lines that already exist. A null value
			// unbinds them, and without lines only the field changes.
			set
			{
				lock (SyncRoot)
				{
					m_mixerProxy = value;
					if (m_lines == null) {return;}
					if (value == null) {Disconnect();}
					else {Connect(value);}
				}
			}
		}

		internal void OnSelected(bool value)
		{
			// Raises SelectionChanged only when the value really changes, so repeated
			// notifications stay silent.
			if (value == m_selected) {return;}
			m_selected = value;
			RaiseEvent(EventsQueue, (int)MixerEvent.SelectionChanged, this, new Calbelia.BoolArgs(value));
		}

		internal void OnLineChange(int lineId)
		{
			MixerLine line = GetLine(lineId);
			if (line != null) {line.OnChange();}
		}
		
		internal void OnControlChange(int controlId)
		{
			if (m_lines == null) {return;}
			lock (SyncRoot)
			{
				if (m_lines == null) {return;}
				try
				{
					// Every line gets the control id. A DeviceNotAvailableException from one line
					// ends the loop for the remaining lines.
					foreach(MixerLine line in m_lines.Values) {line.OnControlChange(controlId);}
				}
				catch (DeviceNotAvailableException){}
			}
		}
		#endregion interal methods
	}
}
