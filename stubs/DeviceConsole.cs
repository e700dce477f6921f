// Stand-in's console: the simulated devices (the media remote behind the Khal receiver, the music
// receivers in range of the Doco dongle) operated from the program's standard input, one command a
// line, as a person handles the real ones:
//   key <name>                 presses a key of the remote, named as in Device.xml's HardwareEvents
//   select <action> <address>  chooses a menu item: the action named as in Device.xml's Actions,
//                              the item's virtual address as the monitor's Memory map shows it
//   receiver <address> <name>  brings a music receiver in range, ready to be paired
//   battery <level>            sets the remote's battery level, 0 to 4
// A line it cannot read prints why and changes nothing. It ends with its input.
using System;
using System.IO;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Xml;
using Calbelia.IO.Bluetooth;
using Calbelia.Stubs.Doco;
using Calbelia.Stubs.Khal;

namespace Calbelia.Stubs
{
	public sealed class DeviceConsole
	{
		private static XmlDocument s_device;

		private DeviceConsole()
		{
		}

		/// <summary>
		/// Reads the program's standard input on a thread of its own, when there is one.
		/// </summary>
		public static void Start()
		{
			if (!IsInputThere())
			{
				return;
			}
			Thread thread = new Thread(delegate() { Run(Console.In, Console.Out); });
			thread.IsBackground = true;
			thread.Name = "Device console";
			thread.Start();
		}

		public static void Run(TextReader input, TextWriter output)
		{
			try
			{
				for (string line = input.ReadLine(); line != null; line = input.ReadLine())
				{
					try
					{
						Execute(line.Trim().Split(new char[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries));
					}
					catch (FormatException e)
					{
						output.WriteLine("'{0}': {1}", line.Trim(), e.Message);
					}
				}
			}
			catch (IOException)
			{
			}
			catch (ObjectDisposedException)
			{
			}
		}

		[DllImport("libc")]
		private static extern int readlink(string path, byte[] buffer, int size);

		/// <summary>
		/// Under Mono on Linux, a program started with its standard input closed finds there the
		/// first file its runtime opened, mscorlib.dll: no input is there then.
		/// </summary>
		private static bool IsInputThere()
		{
			byte[] path = new byte[1024];
			try
			{
				int length = readlink("/proc/self/fd/0", path, path.Length);
				return length < 0 || Encoding.UTF8.GetString(path, 0, length) != typeof(object).Assembly.Location;
			}
			catch (DllNotFoundException)
			{
				return true;
			}
			catch (EntryPointNotFoundException)
			{
				return true;
			}
		}

		private static void Execute(string[] words)
		{
			if (words.Length == 0)
			{
				return;
			}
			int command = Array.IndexOf(new string[] { "key", "battery", "select", "receiver" }, words[0]);
			if (command < 0)
			{
				throw new FormatException("not a command: key, battery, select or receiver");
			}
			int arguments = command < 2 ? 1 : 2;
			if (words.Length != arguments + 1)
			{
				throw new FormatException(string.Format("{0} takes {1} argument(s)", words[0], arguments));
			}
			switch (words[0])
			{
				case "key":
					KhalDriver.Remote.PressKey(Code("HardwareEvents", words[1]));
					return;
				case "select":
					byte action = Code("Actions", words[1]);
					string address = words[2].StartsWith("0x") ? words[2].Substring(2) : words[2];
					int virtualAddress;
					if (!int.TryParse(address, NumberStyles.AllowHexSpecifier, null, out virtualAddress) || virtualAddress > 0xFFFFFF)
					{
						throw new FormatException("not a virtual address: " + words[2]);
					}
					KhalDriver.Remote.SelectMenuItem(action, virtualAddress);
					return;
				case "receiver":
					DocoDriver.AddReceiver(new Address(words[1]), words[2]);
					return;
				case "battery":
					int level;
					if (!int.TryParse(words[1], out level) || level < 0 || level > 4)
					{
						throw new FormatException("not a battery level from 0 to 4: " + words[1]);
					}
					KhalDriver.Remote.SetBatteryLevel(level);
					return;
			}
		}

		/// <summary>
		/// The code of a name in a dictionary of the remote's Device.xml.
		/// </summary>
		private static byte Code(string dictionary, string name)
		{
			if (s_device == null)
			{
				XmlDocument device = new XmlDocument();
				using (Stream stream = typeof(DeviceConsole).Assembly.GetManifestResourceStream("Calbelia.StreamPoint.Device.MediaRemote.Device.xml"))
				{
					device.Load(stream);
				}
				s_device = device;
			}
			foreach (XmlNode entry in s_device.SelectNodes("//Dictionary[@id='" + dictionary + "']/Entry"))
			{
				if (entry.Attributes["id"].Value == name)
				{
					return Convert.ToByte(entry.InnerText, 16);
				}
			}
			throw new FormatException("no " + name + " in Device.xml's " + dictionary);
		}
	}
}
