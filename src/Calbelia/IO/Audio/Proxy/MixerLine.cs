/*
 * Wraps one line of a mixer, identified as "mixer name\line name" for equality and hashing, and
 * caches MixerControl objects per control type. The indexer builds a missing control on first
 * request under a lock on the line and reuses it afterwards. Disposing the line disposes every
 * cached control and drops the cache, after which indexer use throws DeviceNotAvailableException.
 */
using System;
using System.Collections;
using Calbelia.Diagnostics.Log;

using MIXERCONTROL = System.Int32;

namespace Calbelia.IO.Audio.Proxy {

	public sealed class MixerLine : Calbelia.IO.Audio.Wrapper.MixerLine {
		
		static Log Log = new Log();
		
		Mixer m_mixer;
		/// <summary>
		/// Null until the first indexer call and again after DisposeControls.
		/// </summary>
		Hashtable m_controls;
		
		public MixerLine(Mixer mixer, int componentType) : base(mixer.Handle, componentType) {
			m_mixer = mixer;
		}
		
		//
		// Component
		//
	
		protected override void Dispose(bool disposing) {
			// Cached controls are only touched on explicit disposal, not on a finalizer call.
			if (disposing) {
				DisposeControls();
			}
			base.Dispose(disposing);
		}
				
		//
		// Object
		//
	
		public override bool Equals(object obj) {
			if (object.ReferenceEquals(this, obj)) { 
				return true; 
			}			
			if (!(obj is MixerLine)) {
				return false;
			}
			MixerLine mixerLine = (MixerLine)obj;
			return (ToString() == mixerLine.ToString());
		}

		public override int GetHashCode() {
			return ToString().GetHashCode();
		}
	
		public override string ToString() {
			return String.Format("{0}\\{1}", Mixer.Name, Name);
		}

		//
		// Interface
		//
	
		public Mixer Mixer { 
			get { 
				return m_mixer;
			}
		}
	
		public MixerControl this[MixerControlType type] {
			get {  
				lock(this) {
					EnsureControls();
					if (m_controls.Contains(type)) {
						return (m_controls[type] as MixerControl);
					}
				
					// The enum value is passed as the control type, so each type maps to exactly
					// one cached control.
					MixerControl control = new MixerControl(this, (int)type);
					m_controls[type] = control;
					
					return control; 
				}
			}
		}
	
		//
		// Privates
		//
		
		private void EnsureControls() {
			if (Disposed) {
				throw new DeviceNotAvailableException();
			}
			if (m_controls == null) {
				m_controls = new Hashtable();
				return;
			}
		}
		
		private void DisposeControls() {
			// The unlocked check avoids locking when no cache exists; the recheck under the lock
			// handles a concurrent disposal that already cleared it.
			if (m_controls == null) return;

			lock(this) {
				if (m_controls == null) return;

				foreach (MixerControl control in m_controls.Values) {
					control.Dispose();
				}
				m_controls.Clear();
				m_controls = null;
			}
		}
	
	}

}
