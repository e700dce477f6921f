using System;
using Microsoft.Win32;

namespace Calbelia.Configuration.Registry
{
	/// <summary>
	/// Settings in the registry. A key is the full path of a value, hive first
	/// ("HKEY_CURRENT_USER\Software\...\Name"); a path ending with a backslash names the key's
	/// default value.
	/// </summary>
	public class RegistryManager : IConfiguration
	{
		public string GetString(string key, string defaultValue)
		{
			object value = GetValue(key);
			return value == null ? defaultValue : value.ToString();
		}

		public bool GetBoolean(string key, bool defaultValue)
		{
			object value = GetValue(key);
			if (value == null)
				return defaultValue;
			if (value is int)
				return (int)value != 0;
			bool result;
			if (bool.TryParse(value.ToString(), out result))
				return result;
			int number;
			return int.TryParse(value.ToString(), out number) ? number != 0 : defaultValue;
		}

		public int GetInteger(string key, int defaultValue)
		{
			object value = GetValue(key);
			if (value is int)
				return (int)value;
			int result;
			return value != null && int.TryParse(value.ToString(), out result) ? result : defaultValue;
		}

		public void SetInteger(string key, int value)
		{
			int separator = key.LastIndexOf('\\');
			Microsoft.Win32.Registry.SetValue(key.Substring(0, separator), key.Substring(separator + 1), value, Microsoft.Win32.RegistryValueKind.DWord);
		}

		/// <remarks>
		/// The key is closed once read, as Windows' Registry.GetValue does. Mono's leaves it open,
		/// and an open key keeps the values that the process first read of it, whatever another
		/// process (register.sh) writes there afterwards.
		/// </remarks>
		private static object GetValue(string key)
		{
			int hive = key.IndexOf('\\');
			int separator = key.LastIndexOf('\\');
			if (hive <= 0 || separator <= hive)
				return null;
			try
			{
				RegistryHive hiveName = (RegistryHive)Enum.Parse(typeof(RegistryHive), key.Substring(0, hive).Replace("HKEY_", "").Replace("_", ""), true);
				using (RegistryKey subKey = RegistryKey.OpenBaseKey(hiveName, RegistryView.Default).OpenSubKey(key.Substring(hive + 1, separator - hive - 1)))
					return subKey == null ? null : subKey.GetValue(key.Substring(separator + 1));
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
}
