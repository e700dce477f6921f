/*
 * Holds device id enumerations, each inside a sealed class that cannot be created.
 */
namespace Calbelia.IO
{
	public sealed class VendorIds
	{
		public enum Id
		{
			CalbeliaInc = Calbelia.Configuration.DevicesConf.CalbeliaVendorId,
		}

		private VendorIds()
		{
		}
	}

	public sealed class ProductIds
	{
		public enum Id
		{
			Atlanta = 0xC712,
		}

		private ProductIds()
		{
		}
	}
}
