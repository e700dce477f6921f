/*
 * Five contrast level names as string constants; typeof(Contrast) also tags the change events
 * raised by the configuration's Contrast setter.
 */
namespace Calbelia.StreamPoint.Device.MediaRemote
{
	public class Contrast {
		public const string HighContrast = "HighContrast";
		public const string MediumHighContrast = "MediumHighContrast";
		public const string MediumContrast = "MediumContrast";
		public const string MediumLowContrast = "MediumLowContrast";
		public const string LowContrast = "LowContrast";
	}
}
