/*
 * Represents one mixer device that is equal to another when their handles match, and keeps a
 * lazily built cache of MixerLine objects keyed by line type. The indexer and GetLine use the
 * cache under a lock on the mixer itself. Disposing the mixer disposes every cached line before
 * the base class disposal runs.
 */
using System;
using System.Collections;
using Calbelia.Threading;
using Calbelia.Diagnostics.Log;
using static Calbelia.Delegates;

using MMRESULT = System.Int32;

namespace Calbelia.IO.Audio.Proxy {

	public sealed class Mixer : Calbelia.IO.Audio.Wrapper.Mixer { 

		static Log Log = new Log();

		/// <summary>
		/// Created on first indexer use; null until then and again after DisposeLines.
		/// </summary>
		Hashtable m_lines;

		public Mixer (MixerObjectType objectType, int id, IntPtr wnd) : base(objectType, id, wnd) {
		}
		
		//
		// Component 
		//

		protected override void Dispose(bool disposing) {
			// Cached lines are only touched on explicit disposal, not on a finalizer call.
			if (disposing) {
				DisposeLines();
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
			if (!(obj is Mixer)) {
				return false;
			}
			Mixer mixer = (Mixer)obj;
			return (Handle == mixer.Handle);
		}
		
		public override int GetHashCode() {
			return Handle.GetHashCode();
		}
	
		public override string ToString() {
			return Name;
		}

		//
		// Interface 
		//
				
		public MixerLine this[MixerLineType type] {
			get { 
				lock(this) {
					EnsureLines();
					if (m_lines.Contains(type)) {
						return (m_lines[type] as MixerLine); 
					}
				
					// A missing type is built once and cached, so later lookups return the same
					// MixerLine object.
					MixerLine line = new MixerLine(this, (int)type);
					m_lines[type] = line;
					return line; 
				}
			}
		}

		public MixerLine GetLine(int id) {
			// The unlocked check skips locking when nothing is cached, and the recheck under the
			// lock covers DisposeLines clearing the table in between; lines never fetched through
			// the indexer are not found here.
			if (m_lines == null) return null;
			lock(this) {
				if (m_lines == null) return null;
				foreach (MixerLine line in m_lines.Values) {
					if (line.Id == id) return line;
				}
			}
			return null;
		}

		private void EnsureLines() {
			if (Disposed) {
				throw new DeviceNotAvailableException();
			}
			if (m_lines == null) {
				m_lines = new Hashtable();
			}
		}

		private void DisposeLines() {
			if (m_lines == null) return;
			lock(this) {
				if (m_lines == null) return;
				foreach (MixerLine line in m_lines.Values) {
					line.Dispose();
				}
				m_lines.Clear();
				m_lines = null;
			}
		}
		
	}
	
}
