namespace Calbelia.IO.Audio
{
	/// <summary>
	/// The kind of device a mixer is opened for (MIXER_OBJECTF_*).
	/// </summary>
	public enum MixerObjectType
	{
		Mixer = 0x00000000,
		WaveOut = 0x10000000,
		WaveIn = 0x20000000,
	}

	/// <summary>
	/// The component type of a mixer line (MIXERLINE_COMPONENTTYPE_*); the upper-case names are
	/// the ones the volume code uses for the same lines.
	/// </summary>
	public enum MixerLineType
	{
		DstSpeakers = 0x00000004,
		DstWaveIn = 0x00000007,
		SrcWaveOut = 0x00001008,
		MASTER_PLAYBACK = DstSpeakers,
		OUTPUT = SrcWaveOut,
	}

	/// <summary>
	/// The type of a mixer control (MIXERCONTROL_CONTROLTYPE_*).
	/// </summary>
	public enum MixerControlType
	{
		VolumeControl = 0x50030001,
		MuteControl = 0x20010002,
		VOLUME = VolumeControl,
		MUTE = MuteControl,
	}
}
