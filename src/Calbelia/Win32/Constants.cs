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

		private Constants()
		{
		}
	}
}
