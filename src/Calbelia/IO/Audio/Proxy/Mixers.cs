/*
 * Keeps the mixer devices of one object type, keyed by device name and optionally screened by a
 * CompoundFilter, and turns Windows device, line and control change messages into events.
 * DoRefresh reconciles a fresh enumeration with the held table under SyncRoot, then queues
 * notifications on one ActivationQueue per mixer name after releasing the lock. SyncRoot, the
 * table and the Synchronized event accessors all use the lock on this instance. A mixer removed or
 * replaced by a refresh is disposed by a queued item that follows its removal or update
 * notification.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Calbelia.Collections;
using Calbelia.Diagnostics.Log;
using Calbelia.Win32;
using static Calbelia.Delegates;
using Calbelia.Threading;

using HWND = System.IntPtr;
using WPARAM = System.IntPtr;
using LPARAM = System.IntPtr;
using MMRESULT = System.Int32;
using MIXERCONTROL = System.Int32;

namespace Calbelia.IO.Audio.Proxy {
    public class Mixers : Calbelia.IO.Audio.Wrapper.Mixers {
		
		static Log Log = new Log();

		MixerObjectType m_objectType;
		CompoundFilter m_filter;
		/// <summary>
		/// Keyed by Name; a device whose name is already present is discarded in OnMixer.
		/// </summary>
		Hashtable m_mixers = new Hashtable();
		/// <summary>
		/// One queue per mixer name, created on demand; entries stay after a mixer is removed and
		/// are only cleared by Dispose.
		/// </summary>
		Hashtable m_eventsQueueTable = new Hashtable();
		
		Mixer m_selectedMixer;

		//
		// Event Handlers
		//
		
		private MixerHandler m_mixerArrival;
		private MixerHandler m_mixerRemoval;
		private MixerHandler m_mixerUpdate;
		private MixerHandler m_mixerSelected;
		private MixerHandler m_mixerUnselected;
	
		private MixerLineChangeHandler m_mixerLineChanged;
		private MixerControlChangeHandler m_mixerControlChanged;

		/// <summary>
		/// Returns this, so locking SyncRoot is the same lock the Synchronized event accessors
		/// take.
		/// </summary>
		public object SyncRoot { 
			get { 
				return this; 
			}
		}
	
		public event MixerHandler MixerArrival { 
			// Synchronized on an instance member locks this, so subscribing waits while a refresh
			// holds SyncRoot.
			[MethodImpl(MethodImplOptions.Synchronized)] 
			add { 
				m_mixerArrival += value; 
			} 
			[MethodImpl(MethodImplOptions.Synchronized)] 
			remove { 
				m_mixerArrival -= value; 
			} 
		}

		public event MixerHandler MixerRemoval { 
			[MethodImpl(MethodImplOptions.Synchronized)] 
			add { 
				m_mixerRemoval += value; 
			} 
			[MethodImpl(MethodImplOptions.Synchronized)] 
			remove { 
				m_mixerRemoval -= value; 
			} 
		}
	
		public event MixerHandler MixerUpdate { 
			[MethodImpl(MethodImplOptions.Synchronized)] 
			add { 
				m_mixerUpdate += value; 
			} 
			[MethodImpl(MethodImplOptions.Synchronized)] 
			remove { 
				m_mixerUpdate -= value; 
			} 
		}

		public event MixerHandler MixerSelected { 
			[MethodImpl(MethodImplOptions.Synchronized)] 
			add { 
				m_mixerSelected += value; 
			} 
			[MethodImpl(MethodImplOptions.Synchronized)] 
			remove { 
				m_mixerSelected -= value; 
			} 
		}

		public event MixerHandler MixerUnselected { 
			[MethodImpl(MethodImplOptions.Synchronized)] 
			add { 
				m_mixerUnselected += value; 
			} 
			[MethodImpl(MethodImplOptions.Synchronized)] 
			remove { 
				m_mixerUnselected -= value; 
			} 
		}

		public event MixerLineChangeHandler MixerLineChanged {
			[MethodImpl(MethodImplOptions.Synchronized)] 
			add {
				m_mixerLineChanged += value; 
			}
			[MethodImpl(MethodImplOptions.Synchronized)] 
			remove { 
				m_mixerLineChanged -= value; 
			}
		}

		public event MixerControlChangeHandler MixerControlChanged { 
			[MethodImpl(MethodImplOptions.Synchronized)] 
			add {
				m_mixerControlChanged += value; 
			}
			[MethodImpl(MethodImplOptions.Synchronized)] 
			remove { 
				m_mixerControlChanged -= value; 
			}
		}

		//
		// Constructors
		//
	
		public Mixers(Mixers mixers) : this(mixers.m_objectType, mixers.m_filter) {
		}
		
		public Mixers(MixerObjectType objectType) : this(objectType, null) {
		}
		
		/// <summary>
		/// The copy constructor also comes through here, so a temporary copy listens for messages
		/// until it is disposed.
		/// </summary>
		public Mixers(MixerObjectType objectType, CompoundFilter filter) {
			m_objectType = objectType;
			m_filter = filter;
			WindowMessageDispatcher.AddEvent("winmm_devicechange", new WindowMessageHandler(OnDeviceChange));
			WindowMessageDispatcher.AddEvent((int)WindowMessages.MM_MIXM_LINE_CHANGE, new WindowMessageHandler(OnMixerLineChange));
			WindowMessageDispatcher.AddEvent((int)WindowMessages.MM_MIXM_CONTROL_CHANGE, new WindowMessageHandler(OnMixerControlChange));
		}
		
		//
		// Component
		//

		protected override void Dispose(bool disposing) {
			if (disposing) {
				// Fresh delegates for the same target and method compare equal to the ones
				// registered.
				WindowMessageDispatcher.RemoveEvent("winmm_devicechange", new WindowMessageHandler(OnDeviceChange));
				WindowMessageDispatcher.RemoveEvent((int)WindowMessages.MM_MIXM_LINE_CHANGE, new WindowMessageHandler(OnMixerLineChange));
				WindowMessageDispatcher.RemoveEvent((int)WindowMessages.MM_MIXM_CONTROL_CHANGE, new WindowMessageHandler(OnMixerControlChange));
				lock(SyncRoot) {
					// Also disposes the leftover duplicates when this is the temporary copy used
					// by DoRefresh.
					foreach (IDisposable mixer in m_mixers.Values) {
						mixer.Dispose();
					}
					m_mixers.Clear();
					foreach (ActivationQueue Q in m_eventsQueueTable.Values) {
						Q.CancelAll();
					}
					m_eventsQueueTable.Clear();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Keeps the new Mixer unless its name is already held or the filter's Filter returns true,
		/// in which case it is disposed at once. Arrival is queued outside the lock. A
		/// DeviceNotAvailableException is logged as a warning and the device is skipped.
		/// </summary>
		public override void OnMixer(MixerObjectType objectType, int id, IntPtr wnd) {
			try {
				Mixer mixer = new Mixer(objectType, id, wnd);
				string name = mixer.Name;

				Log.LogMethodEntry(new object[] { id, name });
	
				lock(SyncRoot) {
					if (m_mixers.ContainsKey(name) || (m_filter != null && m_filter.Filter(mixer))) {
						mixer.Dispose();
						mixer = null;
					} else {
						m_mixers[name] = mixer;	
					}
				}
				
				if (mixer != null) {
					ActivationQueue Q = GetEventsQueue(mixer.Name);
					Q.BeginStart(new ObjectActivationItem(new ObjectHandler(HandleMixerArrival), mixer));
				}							
			} catch (DeviceNotAvailableException e) {
				Log.LogWarning(e);
			} 
		}
		
		//
		// Interface
		//
	
		public MixerObjectType ObjectType { 
			get {
				return m_objectType; 
			}
		}
		
		/// <summary>
		/// Once read, this creates a filter that OnMixer then consults, even if the constructor
		/// received null.
		/// </summary>
		public CompoundFilter Filter {
			get {
				if (m_filter == null) {
					lock(SyncRoot) {
						if (m_filter == null) {
							m_filter = new CompoundFilter();
						}
					}
				}
				return m_filter;
			}
		}	
			
		public Mixer this[string name] {
			get { 
				lock(SyncRoot) {
					if (m_mixers.Contains(name)) {
						return (m_mixers[name] as Mixer);
					}
				}
				throw new InvalidDeviceException();
			}
		}	
	
		public Mixer[] GetMixers {
			get {
				lock(SyncRoot) {
					// Copied under the lock, so callers get a snapshot unaffected by later
					// refreshes.
					Mixer[] mixers = new Mixer[m_mixers.Count];
					m_mixers.Values.CopyTo(mixers, 0);
					return mixers;
				}
			}
		}

		/// <summary>
		/// Linear scan by native handle; the line and control change handlers pass the message
		/// WParam here and drop the message when nothing matches.
		/// </summary>
		public Mixer GetMixer(IntPtr handle) {
			lock(SyncRoot) {
				foreach (Mixer mixer in m_mixers.Values) {
					if (mixer.Handle == handle) return mixer;
				}
			}
			return null;
		}

		public Mixer SelectedMixer { 
			get {
				return m_selectedMixer;
			}
		}
		
		public void Refresh() {
			WindowMessageDispatcher.Invoke(new WindowMessageHandler(DoRefresh));
		}
	
		//
		// Privates
		//
	
		private Hashtable EventsQueueTable { 
			get { 
				return m_eventsQueueTable; 
			} 
		}
		
		/// <summary>
		/// Locks the queue table rather than SyncRoot, so it works both inside and outside a
		/// refresh.
		/// </summary>
		private ActivationQueue GetEventsQueue(string name) {
			lock(EventsQueueTable) {
				ActivationQueue Q;
				
				Q = EventsQueueTable[name] as ActivationQueue;
				if (Q == null) {
					EventsQueueTable[name] = Q = new ActivationQueue();
				}
				return Q;
			}
		}
		
		/// <summary>
		/// HasMixer, GetMixer(string) and GetSelectedMixer take no lock; DoRefresh calls them while
		/// holding SyncRoot or on its own temporary copy.
		/// </summary>
		private bool HasMixer(Mixer mixer) {
			return m_mixers.Contains(mixer.Name);
		}

		private Mixer GetMixer(string name) {
			return m_mixers[name] as Mixer;
		}
		
		private Mixer GetSelectedMixer() {
			// Returns the first mixer flagged Selected in Hashtable order, or null.
			foreach (Mixer mixer in m_mixers.Values) {
				if (mixer.Selected) return mixer;
			}
			return null;
		} 
		
		/// <summary>
		/// Lists mixers held here whose names the other instance lacks; holding A and B against B
		/// and C gives [A].
		/// </summary>
		private ArrayList GetUnsharedMixerList(Mixers mixers) {
			ArrayList l = new ArrayList();
			foreach (Mixer m in m_mixers.Values) {
				if (! mixers.HasMixer(m)) l.Add(m);
			} 
			return l;
		}

		private void OnDeviceChange(ref Message m, ref bool callDefWndProc) {
			DoRefresh(ref m, ref callDefWndProc);
		}

		private void OnMixerLineChange(ref Message m, ref bool callDefWndProc) {
			Mixer mixer = GetMixer(m.WParam);
			if (mixer == null) return;

			ActivationQueue Q = GetEventsQueue(mixer.Name);
			Q.BeginStart(new ObjectActivationItem(new ObjectHandler(HandleMixerLineChange), new MixerComponent(mixer, m.LParam.ToInt32())));
		}
		
		private void OnMixerControlChange(ref Message m, ref bool callDefWndProc) {
			Mixer mixer = GetMixer(m.WParam);
			if (mixer == null) return;

			ActivationQueue Q = GetEventsQueue(mixer.Name);
			Q.BeginStart(new ObjectActivationItem(new ObjectHandler(HandleMixerControlChange), new MixerComponent(mixer, m.LParam.ToInt32())));
		}		

		/// <summary>
		/// With an empty table the devices are enumerated straight into this instance and no
		/// selection change is flagged. Otherwise a temporary copy is enumerated and reconciled:
		/// held {A,B} against fresh {B,C} gives additions [C] and removals [A], while B is kept or
		/// replaced by Update.
		/// </summary>
		private void DoRefresh(ref Message m, ref bool callDefWndProc) {
			Log.LogMethodEntry(new object[0]);
			ArrayList additions = null;
			ArrayList removals = null;
			ArrayList updates = null;
			Mixer oldSelectedMixer = null;
			Mixer selectedMixer = null;
			bool selectedMixerChange = false;

			lock(SyncRoot) {
				if (m_mixers.Count == 0) {	
					Enumerate(m_objectType, WindowMessageDispatcher.Window.Handle);	
					oldSelectedMixer = m_selectedMixer;
					selectedMixer = m_selectedMixer = GetSelectedMixer();
				} else {	
					using (Mixers mixers = new Mixers(this)) {	
						mixers.Enumerate(m_objectType, WindowMessageDispatcher.Window.Handle);
						// Taken out of the copy so its disposal at the end of the using block
						// spares them.
						additions = mixers.GetUnsharedMixerList(this);
						mixers.Remove(additions);
						// Removals run before Update, which looks up every held name in the fresh
						// enumeration.
						removals = GetUnsharedMixerList(mixers);
						Remove(removals);
						updates = Update(mixers);
						Add(additions);
						// Read after Update, which may already have pointed m_selectedMixer at a
						// replacement.
						oldSelectedMixer = m_selectedMixer;
						selectedMixer = UpdateSelectedMixer(out selectedMixerChange);
					}
				}
			}
			
			// Queue order is arrivals, each update followed by disposal of the replaced object,
			// unselect then select, and removals last, so on one name's queue an unselect notice
			// for a removed mixer comes before its removal.
			if (additions != null) {
				foreach (Mixer mixer in additions) {
					ActivationQueue Q = GetEventsQueue(mixer.Name);
					Q.BeginStart(new ObjectActivationItem(new ObjectHandler(HandleMixerArrival), mixer));
				}
			}
			
			if (updates != null) { 
				foreach (MixerUpdatePair pair in updates) {
					ActivationQueue Q = GetEventsQueue(pair.NewMixer.Name);
					Q.BeginStart(new ObjectActivationItem(new ObjectHandler(HandleMixerUpdate), pair.NewMixer));
					Q.BeginStart(new ObjectActivationItem(new ObjectHandler(HandleMixerDispose), pair.OldMixer));
				}
			}
			
			if (selectedMixerChange) {
				if (oldSelectedMixer != null) {
					ActivationQueue Q = GetEventsQueue(oldSelectedMixer.Name);
					Q.BeginStart(new ObjectActivationItem(new ObjectHandler(HandleMixerUnselected), oldSelectedMixer));
				}
				
				if (selectedMixer != null) {
					ActivationQueue Q = GetEventsQueue(selectedMixer.Name);
					Q.BeginStart(new ObjectActivationItem(new ObjectHandler(HandleMixerSelected), selectedMixer));
				}
			}

			
			if (removals != null) {	
				foreach (Mixer mixer in removals) {
					ActivationQueue Q = GetEventsQueue(mixer.Name);
					Q.BeginStart(new ObjectActivationItem(new ObjectHandler(HandleMixerRemoval), mixer));
				} 
			}
		}

		private class MixerUpdatePair {
			public Mixer OldMixer;
			public Mixer NewMixer;
			public MixerUpdatePair(Mixer oldMixer, Mixer newMixer) {
				OldMixer = oldMixer;
				NewMixer = newMixer;
			}
		}			
		
		/// <summary>
		/// Mixers whose Id is unchanged keep their object and take the fresh ObjectIndex. Changed
		/// ones, such as B with Id 1 held and Id 3 fresh, are collected first and swapped in a
		/// second loop, because the Hashtable cannot change while its Values are enumerated. The
		/// swapped-in objects leave the copy so its disposal spares them.
		/// </summary>
		private ArrayList Update(Mixers mixers) {		
			ArrayList l = new ArrayList();
			
			foreach (Mixer om in m_mixers.Values) {
				Mixer nm = mixers.GetMixer(om.Name);
				if (nm.Id == om.Id) {
					om.ObjectIndex = nm.ObjectIndex;
				} else {
					l.Add(nm);	
				}
			}

			ArrayList p = new ArrayList(l.Count);
			foreach (Mixer nm in l) {
				string name = nm.Name;
				Mixer om = m_mixers[name] as Mixer;
				// Keeps the selection on the live object, so UpdateSelectedMixer compares against
				// the replacement.
				if (om.Equals(m_selectedMixer)) {
					m_selectedMixer = nm;
				}
				m_mixers[name] = nm;
				p.Add(new MixerUpdatePair(om, nm));
			}
	
			mixers.Remove(l);  

			return p;
		}

		private void Add(ArrayList mixers) {
			foreach (Mixer m in mixers) {
				m_mixers[m.Name] = m;
			}
		}
		
		private void Remove(ArrayList mixers) {
			foreach (Mixer m in mixers) {
				m_mixers.Remove(m.Name);
			}
		}
		
		/// <summary>
		/// Flags a change when the selection goes from a mixer to none, or when the found mixer's
		/// handle differs from the previous one; none to none flags nothing.
		/// </summary>
		private Mixer UpdateSelectedMixer(out bool selectedMixerChange) {
			selectedMixerChange = false;
			Mixer mixer = GetSelectedMixer();
			
			if (mixer == null) {
				selectedMixerChange = (m_selectedMixer != null);
			} else {
				selectedMixerChange = !mixer.Equals(m_selectedMixer);
			}
			
			return m_selectedMixer = mixer;
		}

		private void HandleMixerArrival(object mixer) {
			Log.LogMethodEntry(new object[] { mixer });
			RaiseEvent(m_mixerArrival, mixer as Mixer);
			Log.LogMethodExit();
		}

		private void HandleMixerRemoval(object mixer) {
			Log.LogMethodEntry(new object[] { mixer });
			// The finally block releases the mixer even when a subscriber throws.
			try {
				RaiseEvent(m_mixerRemoval, mixer as Mixer);
			} finally {
				(mixer as IDisposable).Dispose();
			}
			Log.LogMethodExit();
		}

		private void HandleMixerSelected(object mixer) {
			Log.LogMethodEntry(new object[] { mixer });
			RaiseEvent(m_mixerSelected, mixer as Mixer);
			Log.LogMethodExit();
		}

		private  void HandleMixerUnselected(object mixer) {
			Log.LogMethodEntry(new object[] { mixer });
			RaiseEvent(m_mixerUnselected, mixer as Mixer);
			Log.LogMethodExit();
		}
		
		private  void HandleMixerUpdate(object mixer) {
			Log.LogMethodEntry(new object[] { mixer });
			RaiseEvent(m_mixerUpdate, mixer as Mixer);
			Log.LogMethodExit();
		}

		/// <summary>
		/// Disposes an object replaced during Update, queued right after the update notice for its
		/// replacement.
		/// </summary>
		private  void HandleMixerDispose(object mixer) {
			Log.LogMethodEntry(new object[] { mixer });
			(mixer as IDisposable).Dispose();
			Log.LogMethodExit();
		}
		
		private void HandleMixerLineChange(object mixerComponent) {
			Log.LogMethodEntry(new object[] { mixerComponent });
			MixerComponent mc = (MixerComponent)mixerComponent;
			RaiseEvent(m_mixerLineChanged, mc.Mixer, mc.Id);
			Log.LogMethodExit();
		}
		
		private void HandleMixerControlChange(object mixerComponent) {
			Log.LogMethodEntry(new object[] { mixerComponent });
			MixerComponent mc = (MixerComponent)mixerComponent;
			RaiseEvent(m_mixerControlChanged, mc.Mixer, mc.Id);
			Log.LogMethodExit();
		}
		
		/// <summary>
		/// The delegate arrives as a parameter, so an unsubscribe during the call cannot make it
		/// null between the check and the call.
		/// </summary>
		private void RaiseEvent(MixerHandler handler, Mixer mixer) {
			if (handler == null) return;
			handler(mixer);
		}

		private void RaiseEvent(MixerLineChangeHandler handler, Mixer mixer, int id) {
			if (handler == null) return;
			handler(mixer, id);
		}
		
		private void RaiseEvent(MixerControlChangeHandler handler, Mixer mixer, int id) {
			if (handler == null) return;
			handler(mixer, id);
		}
		
	}		
	
	/// <summary>
	/// The id is the message LParam passed on by OnMixerLineChange.
	/// </summary>
	public delegate void MixerLineChangeHandler(Mixer mixer, int id);
	
	public delegate void MixerControlChangeHandler(Mixer mixer, int id);

}
