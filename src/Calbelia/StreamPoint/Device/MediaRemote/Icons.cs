/*
 * Five consecutive byte values, 0x1B to 0x1F; because they are static readonly rather than const,
 * they can't serve as case labels.
 */
namespace Calbelia.StreamPoint.Device.MediaRemote
{
	public sealed class Icons
	{
		public static readonly byte None = 0x1B;
        public static readonly byte Tabulation = 0x1C;
        public static readonly byte Play = 0x1D;
        public static readonly byte InDJList = 0x1E;
		public static readonly byte Lozenge = 0x1F;
    }
}
