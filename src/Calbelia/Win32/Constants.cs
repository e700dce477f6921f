/*
 * Named Win32 values, grouped by use: an error code, window messages, wait results, a queue-status
 * mask and virtual-key codes.
 */
namespace Calbelia.Win32
{
	/// <summary>
	/// Win32 constants.
	/// </summary>
	public sealed class Constants
	{
		public const int ERROR_NO_MORE_FILES = 18;

		public enum WindowMessage
		{
			WM_CLOSE = 0x0010,
			WM_QUIT = 0x0012,
		}

		public enum WaitStatus
		{
			WAIT_OBJECT_0 = 0x00000000,
			WAIT_TIMEOUT = 0x00000102,
		}

		public enum QUEUE_STATUS
		{
			QS_ALLEVENTS = 0x04BF,
		}

		/// <summary>Virtual-key codes (VK_*) that the keystroke commands send.</summary>
		public enum VirtualKey : ushort
		{
			VOLUME_MUTE = 0xAD,
			VOLUME_DOWN = 0xAE,
			VOLUME_UP = 0xAF,
			MEDIA_NEXT_TRACK = 0xB0,
			MEDIA_PREV_TRACK = 0xB1,
			MEDIA_PLAY_PAUSE = 0xB3,
		}

		/// <summary>
		/// The constructor is private, so the class cannot be instantiated and serves only as a
		/// holder of constants.
		/// </summary>
		private Constants()
		{
		}
	}
}
