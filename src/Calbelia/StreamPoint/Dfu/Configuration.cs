using System;
using Microsoft.Win32;

namespace Calbelia.StreamPoint.Dfu
{
	/// <summary>
	/// Provides the firmware update settings stored in the registry.
	/// </summary>
	public class Configuration
	{
		private class Constants
		{
			public class Entry
			{
				public const string MinBatteryLevel = "MinBatteryLevel";
				public const string MinRssiLevel = "MinRssiLevel";
				public const string MaxBlockLength = "MaxBlockLength";
			}

			public class Default
			{
				public const int MinBatteryLevelDefault = 2;
				public const int MinRssiLevelDefault = -30 /*dBm*/;
				/// <summary>
				/// This is the default for a program command payload. It stays below the 99-byte
				/// limit described under MaxBlockLength.
				/// </summary>
				public const int MaxBlockLengthDefault = 96 /*bytes length of a Block Program command*/;
			}
		}

		public static int MinBatteryLevel
		{
			get
			{
				// The key is reopened on every read, so registry changes take effect without a
				// restart.
				RegistryKey dfus = Registry.CurrentUser.OpenSubKey("Software\\Calbelia\\StreamPoint\\CurrentVersion\\Dfu\\");
				if (dfus != null)
				{
					Object value = dfus.GetValue(Constants.Entry.MinBatteryLevel, Constants.Default.MinBatteryLevelDefault);
					// The cast needs a DWORD value; a string stored under this name throws
					// InvalidCastException instead of falling back to the default.
					return (int)value;
				}
				return Constants.Default.MinBatteryLevelDefault;
			}
		}

		public static int MinRssiLevel
		{
			get
			{
				RegistryKey dfus = Registry.CurrentUser.OpenSubKey("Software\\Calbelia\\StreamPoint\\CurrentVersion\\Dfu\\");
				if (dfus != null)
				{
					Object value = dfus.GetValue(Constants.Entry.MinRssiLevel, Constants.Default.MinRssiLevelDefault);
					return (int)value;
				}
				return Constants.Default.MinRssiLevelDefault;
			}
		}

		#region MaxBlockLength

		/// <summary>
		/// Used for dfu with basestation as target. The default maximum data length of a dfu
		/// program command is 99 bytes. This maximum length can't be modified in the configuration
		/// file of the dfu executable.
		/// In order to give more control to the developpers over the dfu process, this maximum length has
		/// been positionned to a lower value (96 bytes by default) and can be modified in the registry.
		/// Everything will be transparent for the developpers if the configuration is same as the default one.
		/// Special care should be given to this value in the future. Indeed, in order to build an offline updater
		/// (firmware update without the connection to a computer), this offline updater need a file with
		/// exactly the same data which will be sent over the RF link to the basestation.
		/// (48 bits header with command number / item id / block counter plus 99 bytes payload)
		/// </summary>
		public static int MaxBlockLength
		{
			get
			{
				RegistryKey dfus = Registry.CurrentUser.OpenSubKey("Software\\Calbelia\\StreamPoint\\CurrentVersion\\Dfu\\");
				if (dfus != null)
				{
					Object value = dfus.GetValue(Constants.Entry.MaxBlockLength, Constants.Default.MaxBlockLengthDefault);
					return (int)value;
				}
				return Constants.Default.MaxBlockLengthDefault;
			}
		}

		#endregion
	}
}
