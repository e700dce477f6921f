// Stand-in for the Windows multimedia mixer (winmm.dll mixer*/waveOut* functions and the audio
// devices behind them). It holds simulated audio devices - the PC's speakers and the
// "Calbelia USB Music Transmitter" - each with a speakers line and a wave-out line carrying a
// volume and a mute control. Values set are kept; a change posts MM_MIXM_CONTROL_CHANGE to the
// message window, and a device arriving or leaving posts "winmm_devicechange", as the driver does.
// The speakers' device also records (wave-in) and the transmitter only plays: the wave-in devices
// are numbered apart and have a preferred one of their own.
using System;
using System.Collections;
using Calbelia.IO.Audio;
using Calbelia.Win32;

namespace Calbelia.Stubs.Audio
{
	public class SimulatedControl
	{
		public int Id;
		public MixerControlType Type;
		public string Name;
		public int Value;
		public SimulatedLine Line;
	}

	public class SimulatedLine
	{
		public int Id;
		public MixerLineType Type;
		public string Name;
		public ArrayList Controls = new ArrayList();
		public SimulatedMixer Mixer;
	}

	public class SimulatedMixer
	{
		public int Id;
		public string Name;
		public int ManufacturerId;
		public int ProductId;
		/// <summary>Whether it records too (a wave-in device).</summary>
		public bool WaveIn;
		public ArrayList Lines = new ArrayList();

		public IntPtr Handle
		{
			get { return new IntPtr(0x4D00 + Id); }
		}
	}

	public sealed class WinMM
	{
		public const string TransmitterName = "Calbelia USB Music Transmitter";

		private static object s_syncRoot = new object();
		private static ArrayList s_devices = new ArrayList();
		private static int s_preferred, s_preferredWaveIn;
		private static int s_nextId = 1;

		static WinMM()
		{
			AddDevice("Speakers (Onboard Audio)", 0x1, 0x64).WaveIn = true;
			AddDevice(TransmitterName, 0x46D, 0xC70A);
		}

		private WinMM()
		{
		}

		/// <summary>
		/// The wave-out devices in device order; a mixer index is its device's index.
		/// </summary>
		public static SimulatedMixer[] Devices
		{
			get { lock (s_syncRoot) { return (SimulatedMixer[])s_devices.ToArray(typeof(SimulatedMixer)); } }
		}

		/// <summary>
		/// The devices of a kind in device order: every device has a mixer and a wave-out, only
		/// some a wave-in. A device's index is its place here.
		/// </summary>
		public static SimulatedMixer[] GetDevices(MixerObjectType objectType)
		{
			ArrayList devices = new ArrayList();
			lock (s_syncRoot)
			{
				foreach (SimulatedMixer mixer in s_devices)
				{
					if (objectType != MixerObjectType.WaveIn || mixer.WaveIn)
					{
						devices.Add(mixer);
					}
				}
			}
			return (SimulatedMixer[])devices.ToArray(typeof(SimulatedMixer));
		}

		/// <summary>
		/// Plugs in an audio device; its mixer gets a new id.
		/// </summary>
		public static SimulatedMixer AddDevice(string name, int manufacturerId, int productId)
		{
			SimulatedMixer mixer = new SimulatedMixer();
			lock (s_syncRoot)
			{
				mixer.Id = s_nextId++;
				mixer.Name = name;
				mixer.ManufacturerId = manufacturerId;
				mixer.ProductId = productId;
				AddLine(mixer, MixerLineType.DstSpeakers, "Speakers");
				AddLine(mixer, MixerLineType.SrcWaveOut, "Wave");
				s_devices.Add(mixer);
			}
			WindowMessageDispatcher.Post("winmm_devicechange", IntPtr.Zero, IntPtr.Zero);
			return mixer;
		}

		public static void RemoveDevice(string name)
		{
			lock (s_syncRoot)
			{
				SimulatedMixer mixer = Find(name);
				if (mixer == null)
				{
					return;
				}
				int index = s_devices.IndexOf(mixer);
				int waveInIndex = IndexOf(MixerObjectType.WaveIn, mixer);
				s_devices.Remove(mixer);
				if (s_preferred >= index && s_preferred > 0)
				{
					s_preferred--;
				}
				if (waveInIndex >= 0 && s_preferredWaveIn >= waveInIndex && s_preferredWaveIn > 0)
				{
					s_preferredWaveIn--;
				}
			}
			WindowMessageDispatcher.Post("winmm_devicechange", IntPtr.Zero, IntPtr.Zero);
		}

		public static SimulatedMixer Find(string name)
		{
			lock (s_syncRoot)
			{
				foreach (SimulatedMixer mixer in s_devices)
				{
					if (mixer.Name == name)
					{
						return mixer;
					}
				}
				return null;
			}
		}

		public static int GetDeviceCount(MixerObjectType objectType)
		{
			return GetDevices(objectType).Length;
		}

		public static SimulatedMixer GetDevice(MixerObjectType objectType, int index)
		{
			SimulatedMixer[] devices = GetDevices(objectType);
			return index >= 0 && index < devices.Length ? devices[index] : null;
		}

		public static int IndexOf(MixerObjectType objectType, SimulatedMixer mixer)
		{
			return Array.IndexOf(GetDevices(objectType), mixer);
		}

		public static SimulatedMixer GetMixer(IntPtr handle)
		{
			lock (s_syncRoot)
			{
				foreach (SimulatedMixer mixer in s_devices)
				{
					if (mixer.Handle == handle)
					{
						return mixer;
					}
				}
				return null;
			}
		}

		public static int GetPreferredDevice(MixerObjectType objectType)
		{
			lock (s_syncRoot)
			{
				return objectType == MixerObjectType.WaveIn ? s_preferredWaveIn : s_preferred;
			}
		}

		/// <summary>
		/// Makes a device the preferred one; the system announces it as a device change.
		/// </summary>
		public static void SetPreferredDevice(MixerObjectType objectType, int index)
		{
			lock (s_syncRoot)
			{
				if (index < 0 || index >= GetDeviceCount(objectType))
				{
					throw new ArgumentOutOfRangeException("index");
				}
				if (objectType == MixerObjectType.WaveIn)
				{
					s_preferredWaveIn = index;
				}
				else
				{
					s_preferred = index;
				}
			}
			WindowMessageDispatcher.Post("winmm_devicechange", IntPtr.Zero, IntPtr.Zero);
		}

		public static SimulatedLine GetLine(IntPtr handle, MixerLineType type)
		{
			SimulatedMixer mixer = GetMixer(handle);
			if (mixer != null)
			{
				foreach (SimulatedLine line in mixer.Lines)
				{
					if (line.Type == type)
					{
						return line;
					}
				}
			}
			return null;
		}

		public static SimulatedControl GetControl(IntPtr handle, int lineId, MixerControlType type)
		{
			SimulatedMixer mixer = GetMixer(handle);
			if (mixer != null)
			{
				foreach (SimulatedLine line in mixer.Lines)
				{
					if (line.Id != lineId)
					{
						continue;
					}
					foreach (SimulatedControl control in line.Controls)
					{
						if (control.Type == type)
						{
							return control;
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Sets a control's value and tells the message window, with the mixer handle and the
		/// control id.
		/// </summary>
		public static void SetValue(SimulatedControl control, int value)
		{
			lock (s_syncRoot)
			{
				control.Value = value;
			}
			WindowMessageDispatcher.Post((int)WindowMessages.MM_MIXM_CONTROL_CHANGE, control.Line.Mixer.Handle, new IntPtr(control.Id));
		}

		private static void AddLine(SimulatedMixer mixer, MixerLineType type, string name)
		{
			SimulatedLine line = new SimulatedLine();
			line.Id = mixer.Lines.Count + 1;
			line.Type = type;
			line.Name = name;
			line.Mixer = mixer;
			AddControl(line, MixerControlType.VolumeControl, name + " Volume", 0xC000);
			AddControl(line, MixerControlType.MuteControl, name + " Mute", 0);
			mixer.Lines.Add(line);
		}

		private static void AddControl(SimulatedLine line, MixerControlType type, string name, int value)
		{
			SimulatedControl control = new SimulatedControl();
			control.Id = line.Id * 16 + line.Controls.Count + 1;
			control.Type = type;
			control.Name = name;
			control.Value = value;
			control.Line = line;
			line.Controls.Add(control);
		}
	}
}
