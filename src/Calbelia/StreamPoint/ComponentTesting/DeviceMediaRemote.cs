/*
 * Validation checks that report what the machine has for the MediaRemote. KHalConfig logs one
 * pass/fail row per check: two registry values, a file version, a line inside an ini file, and
 * whether a registry branch is absent. DeviceDriver lists every device that the engine's device
 * manager knows about.
 */
using System;
using System.IO;

using Calbelia.Runtime;
using Calbelia.Runtime.Remoting;
using Calbelia.StreamPoint;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Device.MediaRemote;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Source.Music.Engine;
using Calbelia.StreamPoint.Xml;
using Calbelia.Threading;

namespace Calbelia.StreamPoint.ComponentTesting {
	public class DeviceMediaRemote : StreamPointFixture {
		[Test(TestType.Validation,"Verify that KHal is configured properly on this machine")]
		public void KHalConfig() {
			// The DWORD is read and turned into text, so a stored 8 compares equal to the expected
			// "8".
			Log.RegistryValue("Khal registry key", @"HKLM\SOFTWARE\Calbelia\Khal\Flags", "8", "This key must be set to 0x08 in order for Khal to detect the MediaRemote"); 
            // Built from the Program Files folder; the expected Path value must equal this exact
            // string, trailing backslash included.
            string khalFolder = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\Common Files\Calbelia\KhalShared\";
            Log.RegistryValue("Khal installation folder", @"HKLM\SOFTWARE\Calbelia\Khal\Path", khalFolder, "Khal must be installed in the shared folder betweeen SetPoint and StreamPoint"); 
            // A null expected value makes this a plain informational row, so any version passes.
            Log.FileVersion("Khal file version", khalFolder + @"\KHALMNPR.exe", null, ""); 
            // The pattern anchors on the bracketed section header and skips three line breaks; its
            // capture group marks the third line after the header, which must equal the expected
            // flags exactly.
            Log.FileContent("Khal flags for Atlanta", khalFolder + @"\device.ini", @"\[0x0200004F\].*\r\n.*\r\n.*\r\n(.[^\r]*)", @"CAP=\CH#1\COL#7\BAT#131\HOT#0xA20C9042\BT#2", "Khal flags have the wrong value for Atlanta");
            // Expected is false, so the row passes only when the TCP branch is absent.
            Log.RegistryBranch("Firmware simulator disabled", @"HKCU\SOFTWARE\Calbelia\StreamPoint\CurrentVersion\TCP", false, @"When the TCP key is present, the physical MediaRemote will not be detected");
		}

		[Test(TestType.Validation,"List what hardware devices are currently detected by StreamPoint.Device.Driver")]
		public void DeviceDriver() {
			// Reads the engine through its static Instance, not through the injected StreamPoint
			// field.
			foreach (IDevice device in Calbelia.StreamPoint.StreamPointEngine.Instance.DeviceManager.Devices) {
				Log.Value(device.FriendlyName, device.ToString(), String.Empty);
				// Firmware version is queried only for connected devices; disconnected ones get
				// just their name row.
				if (device.IsConnected)
					Log.Value("   firmware version", device.FirmwareVersion.ToString(), String.Empty);
			}
		}
	}
}
