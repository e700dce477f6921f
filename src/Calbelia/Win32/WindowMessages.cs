namespace Calbelia.Win32
{
	/// <summary>
	/// Window message numbers.
	/// </summary>
	public enum WindowMessages
	{
		MM_MIXM_LINE_CHANGE = 0x3D0,
		MM_MIXM_CONTROL_CHANGE = 0x3D1,
	}
}
