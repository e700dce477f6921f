/*
 * Builds IDeviceId values from device proxies or raw identifiers: Khal and Doco paths wrap an
 * Address in a BluetoothDeviceId, while mixers become a StringDeviceId keyed by name.
 */
namespace Calbelia.StreamPoint.IO.Server
{
    using Calbelia.StreamPoint.IO;
    using Calbelia.IO.Bluetooth;
    using Calbelia.Khal.Proxy;
    using Calbelia.Doco.Proxy;
    using Calbelia.IO.Audio.Proxy;

    public class KhalDeviceId
    {
        public static IDeviceId Create(Calbelia.Khal.Proxy.Device deviceProxy)
        {
            char delimiter;
            // The proxy's Id is parsed with '\0' as delimiter when IsZootBulge is set, otherwise
            // with ':'.
            if (deviceProxy.IsZootBulge) {
                delimiter = '\0';
            } else {
                delimiter = ':';
            }
            return new BluetoothDeviceId(new Address(deviceProxy.Id, delimiter));
        }

        public static IDeviceId Create(Address address)
        {
            // Unlike DocoDeviceId, the address is converted with ToBeFormat before wrapping.
            return new BluetoothDeviceId(address.ToBeFormat());
        }
    }

    public class DocoDeviceId
    {
        public static IDeviceId Create(Calbelia.Doco.Proxy.IDevice deviceProxy)
        {
            // Forwards the proxy's Id to the Address overload, so both routes build identical ids.
            return Create(deviceProxy.Id);
        }

        public static IDeviceId Create(Address address)
        {
            return new BluetoothDeviceId(address);
        }
    }

    public class MixerDeviceId
    {
        public static IDeviceId Create(Calbelia.IO.Audio.Proxy.Mixer deviceProxy)
        {
            return new StringDeviceId(deviceProxy.Name);
        }

        public static IDeviceId Create(string name)
        {
            return new StringDeviceId(name);
        }
    }
}
