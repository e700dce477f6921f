/*
 * Device settings type that adds nothing to ConfigurationBase and passes a file path, optionally
 * with default XML text, straight to it.
 */
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Device.Core
{
    public class DeviceConfiguration : ConfigurationBase
    {
        public DeviceConfiguration(string filePath)
            : base(filePath)
        {
        }

        /// <summary>
        /// Both arguments go to the base constructor unchanged.
        /// </summary>
        public DeviceConfiguration(string filePath, string defaultXmlConfiguration)
            : base(filePath, defaultXmlConfiguration)
        {
        }
    }
}
