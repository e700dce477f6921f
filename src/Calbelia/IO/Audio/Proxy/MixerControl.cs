/*
 * Wraps one control of a mixer line and keeps a link back to that line. Identity is the text "line
 * name\control name", so two instances with the same line and control names are equal and hash
 * alike.
 */
using System;
using Calbelia.Diagnostics.Log;

using MMRESULT = System.Int32;

namespace Calbelia.IO.Audio.Proxy {
	public sealed class MixerControl : Calbelia.IO.Audio.Wrapper.MixerControl {

		static Log Log = new Log();
		
		MixerLine m_mixerLine;
		
		/// <summary>
		/// The base class receives the owning mixer's handle and the line's id.
		/// </summary>
		public MixerControl(MixerLine mixerLine, int controlType) : base(mixerLine.Mixer.Handle, mixerLine.Id, controlType) {
			m_mixerLine = mixerLine;
		}
		
		public override bool Equals(object obj) {
			if (object.ReferenceEquals(this, obj)) { 
				return true; 
			}			
			if (!(obj is MixerControl)) {
				return false;
			}
			MixerControl mixerControl = (MixerControl)obj;
			return (ToString() == mixerControl.ToString());
		}
		
		public override int GetHashCode() {
			return ToString().GetHashCode();
		}
	
		public override string ToString() {
			return String.Format("{0}\\{1}", MixerLine.Name, Name);
		}
		
		public MixerLine MixerLine { 
			get { 
				return m_mixerLine; 
			}
		}
		
	}

}
