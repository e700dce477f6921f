/*
 * Reads StreamPoint settings from HKEY_LOCAL_MACHINE with built-in defaults, and reads or writes
 * the media remote firmware and DFU versions under a CurrentMediaRemote subkey. Each accessor
 * opens its key inside using, so the handle is released per call; a missing key yields the default
 * silently while a missing value is logged.
 */
using System;
using Calbelia.Diagnostics.Log;
using Microsoft.Win32;


namespace Calbelia.StreamPoint.Base
{
	/// <summary>
	/// Used to Read/Write keys in the HKLM registry. All contain methods are static
	/// so that they can be call without instanciating the object.
	/// </summary>
	public sealed class RegistryHelper
	{
		/// <summary>
		/// One shared Log instance serves all static members, including the nested class.
		/// </summary>
		[NonSerialized]
		private static Log Log = new Log();

		#region operations

		/// <summary>
		/// Returns "en" when the key or its Culture value is absent; otherwise the value's
		/// ToString, so a non-string value is converted rather than rejected.
		/// </summary>
		public static string GetCurrentCultureValue()
		{
			string defaultCulture = "en";

				
			using(RegistryKey cpKey = Registry.LocalMachine.OpenSubKey(@"Software\Calbelia\StreamPoint\CurrentVersion\"))
			{
				if(cpKey != null)
				{
					Object o = cpKey.GetValue("Culture");
					if(o != null)
					{
						defaultCulture = o.ToString();
						Log.Info("Current Culture " + defaultCulture);
					}
					else
					{
						Log.Info("Culture registry value is missing");
					}
				}
			}
		

			return defaultCulture;
		}

		/// <summary>
		/// Same lookup as the culture, but defaults to "enu" and logs only a missing value.
		/// </summary>
		public static string GetUpdaterLanguage()
		{
			string defaultUpdaterLanguage = "enu";
		
			using(RegistryKey cpKey = Registry.LocalMachine.OpenSubKey(@"Software\Calbelia\StreamPoint\CurrentVersion\"))
			{
				if(cpKey != null)
				{
					Object o = cpKey.GetValue("UpdaterLanguage");
					if(o != null)
					{
						defaultUpdaterLanguage = o.ToString();
					}
					else
					{
						Log.Info("UpdaterLanguage registry value is missing");
					}
				}
			}
	
			return defaultUpdaterLanguage;
		}

		#endregion

		#region MediaRemote sub-class for the firmware

		/// <summary>
		/// Subclass for the keys relative to the firmware
		/// </summary>
		public sealed class CurrentMediaRemote
		{
			public static string FWVersion
			{
				get
				{
					// An empty string, not null, is returned when the key or value is missing.
					string version = string.Empty;

					using (RegistryKey cpKey = Registry.LocalMachine.OpenSubKey(@"Software\Calbelia\StreamPoint\CurrentVersion\CurrentMediaRemote"))
					{
						if (cpKey != null)
						{
							Object o = cpKey.GetValue("FWVersion");
							if (o != null)
							{
								version = o.ToString();
							}
							else
							{
								Log.Info("FWVersion registry value is missing");
							}
						}
					}

					return version;
				}

				// CreateSubKey opens the key if it exists or creates it, so setting works on a
				// first run.
				set
				{
					using (RegistryKey cpKey = Registry.LocalMachine.CreateSubKey(@"Software\Calbelia\StreamPoint\CurrentVersion\CurrentMediaRemote"))
					{
						if (cpKey != null)
						{
							cpKey.SetValue("FWVersion", value);
						}
					}
				}
			}

			public static int DFUVersion
			{
				get
				{
					int dfuVersion = 0;

					using (RegistryKey cpKey = Registry.LocalMachine.OpenSubKey(@"Software\Calbelia\StreamPoint\CurrentVersion\CurrentMediaRemote"))
					{
						if (cpKey != null)
						{
							Object o = cpKey.GetValue("DFUVersion");
							if (o != null)
							{
								try
								{
									// The value is parsed from its text form, so "12" gives 12;
									// unparsable text leaves 0 and logs the same message as a
									// missing value.
									dfuVersion = int.Parse(o.ToString());
								}
								catch
								{
									Log.Info("DFUVersion registry value is missing");
								}
							}
							else
							{
								Log.Info("DFUVersion registry value is missing");
							}
						}
					}

					return dfuVersion;
				}

				set
				{
					using (RegistryKey cpKey = Registry.LocalMachine.CreateSubKey(@"Software\Calbelia\StreamPoint\CurrentVersion\CurrentMediaRemote"))
					{
						if (cpKey != null)
						{
							// The int is stored as a DWORD, which the getter reads back through
							// ToString and int.Parse.
							cpKey.SetValue("DFUVersion", value);
						}
					}
				}
			}
		}
		#endregion
	}
}
