/*
 * Writes StreamPoint settings and application versions as string values under the current user's
 * UPVariables registry key, each public setter passing a fixed value name to SetUPVariable.
 */
using Microsoft.Win32;
using Calbelia.Diagnostics;
using Calbelia.StreamPoint.Xml;

namespace Calbelia.StreamPoint.Base
{
	public class LDMConfiguration
	{
		#region constants
		/// <summary>
		/// DM UPVariables path
		/// </summary>
		private const string UPVariablesPath = @"Software\Calbelia\DesktopMessenger\CurrentVersion\UPVariables\";
		#endregion

		public static void LGT_StreamPoint_Language(string language)
		{
			SetUPVariable("LGT_StreamPoint_Language",  language);
		}

		public static void LGT_StreamPoint_MediaRemote(string mediaRemote)
		{
			SetUPVariable("LGT_StreamPoint_MediaRemote",  mediaRemote);
		}

		public static void LGT_StreamPoint_NavigatorDongle(string dongle)
		{
			SetUPVariable("LGT_StreamPoint_NavigatorDongle",  dongle);
		}

		public static void LGT_StreamPoint_Gateway(string gateway)
		{
			SetUPVariable("LGT_StreamPoint_Gateway",  gateway);
		}

		/// <summary>
		/// The value name comes from the application name, e.g. "Player" gives
		/// "LGT_StreamPoint_Player" holding version.
		/// </summary>
		public static void LGT_StreamPoint_Application(string name, string version)
		{
			SetUPVariable("LGT_StreamPoint_" + name, version);
		} 
		
		private static void SetUPVariable(string valueName, string data)
		{
			// Any registry error is swallowed, so callers get no sign of a failed write.
			try
			{
				RegistryKey softwareKey, cpKey;
				softwareKey = Registry.CurrentUser;
				cpKey		= softwareKey.OpenSubKey(UPVariablesPath, true);
				// OpenSubKey returns null when the key is absent, so it is created on first write.
				if (cpKey == null)
				{
					cpKey = Registry.CurrentUser.CreateSubKey(UPVariablesPath);
				}
				cpKey.SetValue(valueName, data);
			}
			catch {}
		}
	}
}
