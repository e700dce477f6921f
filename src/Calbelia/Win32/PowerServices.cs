using System;
using System.Runtime.InteropServices;

namespace Calbelia.Win32
{
	/// <summary>
	/// Keeps the system from sleeping while PreventSuspend is set (a stream is playing).
	/// Where the system has no such call, the request is only kept.
	/// </summary>
	public sealed class PowerServices
	{
		private const uint EsContinuous = 0x80000000;
		private const uint EsSystemRequired = 0x00000001;

		private static bool s_preventSuspend;

		private PowerServices() {}

		public static bool PreventSuspend
		{
			get { return s_preventSuspend; }
			set
			{
				s_preventSuspend = value;
				try
				{
					SetThreadExecutionState(value ? EsContinuous | EsSystemRequired : EsContinuous);
				}
				catch (DllNotFoundException)
				{
				}
				catch (EntryPointNotFoundException)
				{
				}
			}
		}

		[DllImport("kernel32.dll")]
		private static extern uint SetThreadExecutionState(uint flags);
	}
}
