// Stand-in for the native half of the mixer wrapper (040's mixed-mode DLL: CMixers, CMixer,
// CMixerLine, CMixerControl and the Module functions the decompiled code lacks). The managed
// classes get their missing members here, read from and written to the simulated WinMM devices
// of WinMM.cs instead of native mixer handles.
using System;
using System.Runtime.InteropServices;
using Calbelia.IO;
using Calbelia.Stubs.Audio;

namespace Calbelia.IO.Audio.Wrapper
{
	public partial class Mixers
	{
		/// <summary>
		/// The native object holds, at offset 4, the handle through which Enumerate calls OnMixer
		/// back.
		/// </summary>
		public unsafe Mixers()
		{
			m_native = (NativeMixers*)Marshal.AllocHGlobal(8).ToPointer();
			Module.AllocMixersRoot((n*)((byte*)m_native + 4), this);
		}
	}

	public partial class Mixer
	{
		private SimulatedMixer m_device;
		private MixerObjectType m_objectType;
		private int m_objectIndex;

		/// <summary>
		/// Opens the mixer of the device at that index; a device gone meanwhile is not available.
		/// </summary>
		public Mixer(MixerObjectType objectType, int objectIndex, IntPtr wnd)
		{
			m_device = WinMM.GetDevice(objectType, objectIndex);
			if (m_device == null)
			{
				throw new DeviceNotAvailableException();
			}
			m_objectType = objectType;
			m_objectIndex = objectIndex;
		}

		public string Name
		{
			get { return m_device.Name; }
		}

		public IntPtr Handle
		{
			get { return m_device.Handle; }
		}

		public int Id
		{
			get { return m_device.Id; }
		}

		public MixerObjectType ObjectType
		{
			get { return m_objectType; }
		}

		public int ObjectIndex
		{
			get { return m_objectIndex; }
			set { m_objectIndex = value; }
		}

		/// <summary>
		/// Whether the device is the preferred one of its kind.
		/// </summary>
		public bool Selected
		{
			get { return WinMM.GetPreferredDevice(m_objectType) == WinMM.IndexOf(m_objectType, m_device); }
		}

		public int VendorId
		{
			get { return m_device.ManufacturerId; }
		}

		public int ProductId
		{
			get { return m_device.ProductId; }
		}
	}

	public partial class MixerLine
	{
		private SimulatedLine m_line;

		public MixerLine(IntPtr mixerHandle, int componentType)
		{
			m_line = WinMM.GetLine(mixerHandle, (MixerLineType)componentType);
			if (m_line == null)
			{
				throw new DeviceNotAvailableException("No such mixer line: " + (MixerLineType)componentType);
			}
		}

		public int Id
		{
			get { return m_line.Id; }
		}

		public string Name
		{
			get { return m_line.Name; }
		}

		public MixerLineType Type
		{
			get { return m_line.Type; }
		}
	}

	public partial class MixerControl
	{
		private SimulatedControl m_control;

		public MixerControl(IntPtr mixerHandle, int lineId, int controlType)
		{
			m_control = WinMM.GetControl(mixerHandle, lineId, (MixerControlType)controlType);
			if (m_control == null)
			{
				throw new DeviceNotAvailableException("No such mixer control: " + (MixerControlType)controlType);
			}
		}

		public int Id
		{
			get { return m_control.Id; }
		}

		public string Name
		{
			get { return m_control.Name; }
		}

		public MixerControlType Type
		{
			get { return m_control.Type; }
		}

		public int Value
		{
			get { return m_control.Value; }
			set { WinMM.SetValue(m_control, value); }
		}
	}

	internal partial class Module
	{
		/// <summary>Whether GetVersion was asked (bit 0), and whether it told of Windows 9x.</summary>
		private static uint ci;
		private static bool cg;

		/// <summary>
		/// Calls OnMixer back for each device of the kind, as SubClassWindow does for the mixers
		/// it opens on the window.
		/// </summary>
		public static unsafe void hu(CMixers* p, int objectType, HWND__* hwnd)
		{
			Calbelia.IO.Audio.Wrapper.Mixers mixers = GetMixers((n*)((byte*)p + 4));
			int count = WinMM.GetDeviceCount((MixerObjectType)objectType);
			for (int index = 0; index < count; index++)
			{
				mixers.OnMixer((MixerObjectType)objectType, index, new IntPtr(hwnd));
			}
		}

		/// <summary>
		/// The deleting destructor of the native mixers: releases the handle, then the memory.
		/// </summary>
		public static unsafe void* fp(NativeMixers* p, uint flags)
		{
			DestroyNativeMixers(p);
			if ((flags & 1u) != 0u)
			{
				Marshal.FreeHGlobal(new IntPtr(p));
			}
			return p;
		}

		/// <summary>
		/// Shares a string's data with one more holder.
		/// </summary>
		public static unsafe ATL.CStringData* ed(ATL.CStringData* data)
		{
			AddRef(data);
			return data;
		}

		public static int __crt_dll_initialize()
		{
			return 1;
		}

		public static int __crt_dll_terminate()
		{
			return 1;
		}
	}
}
