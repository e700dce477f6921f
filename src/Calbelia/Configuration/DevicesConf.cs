namespace Calbelia.Configuration
{
	/// <summary>
	/// Fixed facts about the devices the program drives.
	/// </summary>
	public sealed class DevicesConf
	{
		/// <summary>USB and Bluetooth vendor id of the devices.</summary>
		public const int CalbeliaVendorId = 0x046D;

		private DevicesConf()
		{
		}
	}
}
