/*
 * Provides singleton IFilter instances that match Device items by model checks; DeviceManager's
 * compound filter drops devices it matches.
 */
using Calbelia.Collections;

namespace Calbelia.Khal.Proxy
{
public class DeviceFilter
{
	public class ZootBulge : IFilter
	{
		static IFilter m_filter;

		public static IFilter Instance
		{
			get { return m_filter ?? (m_filter = new ZootBulge()); }
		}

		/// <summary>
		/// Casts with as, so the item is expected to be a Device.
		/// </summary>
		public bool Filter(object deviceItem)
		{
            Device device = deviceItem as Device;
			return device.IsZootBulge;
		}
	}

	public class AtlantaMediaRemote : IFilter
	{
		static IFilter m_filter;

		public static IFilter Instance
		{
			get { return m_filter ?? (m_filter = new AtlantaMediaRemote()); } 
		}

		public bool Filter(object deviceItem)
		{
            Device device = deviceItem as Device;
			return device.IsAtlantaMediaRemote;
		}
	}

}
}
