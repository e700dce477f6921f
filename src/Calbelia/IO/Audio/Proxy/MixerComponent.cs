/*
 * Pairs a mixer with a line or control id so both travel as one queued item.
 */
namespace Calbelia.IO.Audio.Proxy {

	public struct MixerComponent {
		
		public Mixer Mixer;
		public int Id;
		
		public MixerComponent(Mixer mixer, int id) {
			Mixer = mixer;
			Id = id;
		}
		
		public override string ToString() {
			return string.Format("{0}[{1}]", Mixer, Id);
		}
	
	}

} 
