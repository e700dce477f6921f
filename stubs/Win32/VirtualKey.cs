// Stand-in for the Windows virtual-key codes (winuser.h VK_*) that the keystroke commands send
// through the SendInput stand-in beside this file.
namespace Calbelia.Win32.Constants
{
	public enum VirtualKey : ushort
	{
		VOLUME_MUTE = 0xAD,
		VOLUME_DOWN = 0xAE,
		VOLUME_UP = 0xAF,
		MEDIA_NEXT_TRACK = 0xB0,
		MEDIA_PREV_TRACK = 0xB1,
		MEDIA_PLAY_PAUSE = 0xB3
	}
}
