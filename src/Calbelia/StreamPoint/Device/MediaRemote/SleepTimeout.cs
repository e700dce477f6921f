/*
 * Sleep timeout names as string constants, from ten minutes up to always on; typeof(SleepTimeout)
 * tags the events from the matching configuration setter.
 */
namespace Calbelia.StreamPoint.Device.MediaRemote
{
	public class SleepTimeout
	{
		public const string TenMinutes = "TenMinutesSleepTimeout";
		public const string TwentyMinutes = "TwentyMinutesSleepTimeout";
		public const string ThirtyMinutes = "ThirtyMinutesSleepTimeout";
		public const string SixtyMinutes = "SixtyMinutesSleepTimeout";
		public const string AlwaysOn = "AlwaysOnSleepTimeout";
	}
}
