// Stand-in for the native half of the mixer API (035's MixerWrapper: the WinMM mixer and
// wave device calls its decompiled half lacks). The devices, their lines and controls and the
// preferred devices are those of the simulated WinMM in WinMM.cs.
using System;
using Calbelia.IO.Audio;
using Calbelia.Stubs.Audio;
using Calbelia.Win32;

internal partial class Module
{
	public static uint mixerGetNumDevs()
	{
		return (uint)WinMM.GetDeviceCount(MixerObjectType.Mixer);
	}

	public static uint waveOutGetNumDevs()
	{
		return (uint)WinMM.GetDeviceCount(MixerObjectType.WaveOut);
	}
}

namespace Calbelia.MixerAPI
{
	public partial class MixerWrapper
	{
		private static string GetMixerName(int mixerId)
		{
			return Device(MixerObjectType.Mixer, mixerId).Name;
		}

		private static string GetWaveOutName(int waveOutId)
		{
			return Device(MixerObjectType.WaveOut, waveOutId).Name;
		}

		private static string GetWaveInName(int waveInId)
		{
			return Device(MixerObjectType.WaveIn, waveInId).Name;
		}

		public static string[] GetAllWaveOutDevices()
		{
			return Names(WinMM.Devices);
		}

		public static string[] GetAllWaveInDevices()
		{
			return Names(WinMM.GetDevices(MixerObjectType.WaveIn));
		}

		private static string[] Names(SimulatedMixer[] devices)
		{
			string[] names = new string[devices.Length];
			for (int i = 0; i < devices.Length; i++)
			{
				names[i] = devices[i].Name;
			}
			return names;
		}

		private static int GetPreferedWaveOutId()
		{
			return WinMM.GetPreferredDevice(MixerObjectType.WaveOut);
		}

		private static int GetPreferedWaveInId()
		{
			return WinMM.GetPreferredDevice(MixerObjectType.WaveIn);
		}

		/// <summary>
		/// The value of a control of a line (by component type) of the device's mixer.
		/// </summary>
		private static int GetControlValue(int deviceId, int objectType, int componentType, int controlType)
		{
			return Control(deviceId, objectType, componentType, controlType).Value;
		}

		private static void SetControlValue(int deviceId, int objectType, int componentType, int controlType, int value)
		{
			WinMM.SetValue(Control(deviceId, objectType, componentType, controlType), value);
		}

		/// <summary>
		/// The number of audio devices set up.
		/// </summary>
		private static int SetupPreferredAudioDevicesCount()
		{
			return (int)Module.waveOutGetNumDevs();
		}

		private static SimulatedMixer Device(MixerObjectType objectType, int id)
		{
			SimulatedMixer device = WinMM.GetDevice(objectType, id);
			if (device == null)
			{
				throw new Calbelia.IO.DeviceNotAvailableException("No audio device " + id);
			}
			return device;
		}

		private static SimulatedControl Control(int deviceId, int objectType, int componentType, int controlType)
		{
			SimulatedMixer device = Device((MixerObjectType)objectType, deviceId);
			SimulatedLine line = WinMM.GetLine(device.Handle, (MixerLineType)componentType);
			SimulatedControl control = line == null ? null : WinMM.GetControl(device.Handle, line.Id, (MixerControlType)controlType);
			if (control == null)
			{
				throw new Calbelia.IO.DeviceNotAvailableException("No such mixer control");
			}
			return control;
		}

		private partial class MixerModifierInDelegate
		{
			private const int CB_SELECTSTRING = 0x014D;
			private const int CB_ERR = -1;

			/// <summary>
			/// A dialog of the sound control panel came up: the first is the property sheet; on the
			/// page with the playback device list the mixer is chosen, then the sheet is closed with
			/// OK.
			/// </summary>
			public void OnControlPanelCreated(NativeWindowHandle window)
			{
				if (m_windowFound != 0)
				{
					return;
				}
				if (m_windowCount++ == 0)
				{
					m_window = window;
					return;
				}
				IntPtr combo = UnsafeNativeMethods.FindWindowEx(window.Handle, IntPtr.Zero, "ComboBox", null);
				if (combo != IntPtr.Zero && UnsafeNativeMethods.SendMessage(combo, CB_SELECTSTRING, new IntPtr(-1), m_mixer).ToInt32() != CB_ERR)
				{
					m_pLog.Info("Playback device {0} chosen in the control panel", m_mixer);
					UnsafeNativeMethods.PostMessage(m_window.Handle, 0x0111, new IntPtr(1), IntPtr.Zero);
				}
			}
		}
	}
}
