/*
 * Callback signature for mixer arrival, removal, update and selection events.
 */
namespace Calbelia.IO.Audio.Proxy {
	public delegate void MixerHandler(Mixer mixer);
}
