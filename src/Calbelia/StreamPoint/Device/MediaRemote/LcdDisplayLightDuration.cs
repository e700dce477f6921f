/*
 * Six LCD light duration names as string constants, from one minute up to always on;
 * typeof(LcdDisplayLightDuration) also tags the events from the matching configuration setter.
 */
namespace Calbelia.StreamPoint.Device.MediaRemote
{
	public class LcdDisplayLightDuration {
		public const string OneMinute = "OneMinuteLcdDisplayLight";
		public const string TwoMinutes = "TwoMinutesLcdDisplayLight";
		public const string FiveMinutes = "FiveMinutesLcdDisplayLight";
		public const string TenMinutes = "TenMinutesLcdDisplayLight";
		public const string TwentyMinutes = "TwentyMinutesLcdDisplayLight";
		public const string AlwaysOn = "AlwaysOnLcdDisplayLight";
	}
}
