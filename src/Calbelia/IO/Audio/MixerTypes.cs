namespace Calbelia.IO.Audio
{
	/// <summary>
	/// Component type of a mixer line (the WinMM MIXERLINE_COMPONENTTYPE_* values).
	/// </summary>
	public enum MixerLineType
	{
		DstSpeakers = 0x00000004,
		SrcWaveOut = 0x00001008
	}

	/// <summary>
	/// Type of a mixer control (the WinMM MIXERCONTROL_CONTROLTYPE_* values).
	/// </summary>
	public enum MixerControlType
	{
		MuteControl = 0x20010002,
		VolumeControl = 0x50030001
	}
}
