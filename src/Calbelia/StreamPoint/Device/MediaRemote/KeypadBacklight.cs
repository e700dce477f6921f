/*
 * Keypad backlight timeout names as string constants; typeof(KeypadBacklight) also tags the change
 * events from the configuration's KeypadBacklight setter.
 */
namespace Calbelia.StreamPoint.Device.MediaRemote {
	public class KeypadBacklight {
		public const string NeverOn = "NeverOnKeypadBacklight";
		public const string OneMinute = "OneMinuteKeypadBacklight";
		public const string TwoMinutes = "TwoMinutesKeypadBacklight";
		public const string FiveMinutes = "FiveMinutesKeypadBacklight";
		public const string AlwaysOn = "AlwaysOnKeypadBacklight";
	}
}
