// Stand-in for the native half of the music transmitter wrapper (015's mixed-mode DLL: the
// partial halves of DeviceManager, Device, Dongle, Satellite and CrtDll, and the Module members
// the decompiled code lacks). The managed classes get their missing members here, working on the
// simulated driver of DocoDriver.cs instead of the USB dongle.
using System;
using InteropMarshal = System.Runtime.InteropServices.Marshal;
using Calbelia.IO.Bluetooth;
using Calbelia.Stubs.Doco;

namespace Calbelia.Doco.Wrapper
{
	public partial class DeviceManager
	{
		/// <summary>
		/// Registers with the driver, which calls the On* members back from then on.
		/// </summary>
		public DeviceManager()
		{
			DocoDriver.Register(this);
		}

		/// <summary>
		/// Announces the dongles plugged in and the receivers connected to them.
		/// </summary>
		public virtual void Refresh()
		{
			DocoDriver.Register(this);
			DocoDriver.Announce(this);
		}

		/// <summary>
		/// Stops the callbacks.
		/// </summary>
		public virtual void Stop()
		{
			DocoDriver.Unregister(this);
		}

		public virtual void Restart()
		{
			Stop();
			Refresh();
		}

		protected override void Dispose(bool disposing)
		{
			DocoDriver.Unregister(this);
			base.Dispose(disposing);
		}
	}

	public partial class Device
	{
		protected Device(Address address)
		{
			m_address = address;
		}
	}

	public partial class Dongle
	{
		/// <summary>
		/// Opens the dongle plugged in at that address and copies its name, firmware version and
		/// product id into the native object the properties read.
		/// </summary>
		public unsafe Dongle(Address address) : base(address)
		{
			SimulatedDongle dongle = DocoDriver.GetDongle(address);
			m_native = (NativeDongle*)InteropMarshal.AllocHGlobal(sizeof(NativeDongle)).ToPointer();
			m_native->name = (sbyte*)InteropMarshal.StringToHGlobalAnsi(dongle.Name).ToPointer();
			m_native->firmwareVersion = (sbyte*)InteropMarshal.StringToHGlobalAnsi(dongle.FirmwareVersion).ToPointer();
			m_native->productId = dongle.ProductId;
		}

		public virtual Address[] PairedAddresses
		{
			get { return DocoDriver.GetPairedAddresses(Id); }
		}

		public virtual void DiscoverDevices()
		{
			DocoDriver.DiscoverDevices(Id);
		}

		public virtual void CancelDiscovery()
		{
			DocoDriver.CancelDiscovery(Id);
		}

		public virtual void Link(Address address)
		{
			DocoDriver.Link(Id, address);
		}

		public virtual void Unpair(Address address)
		{
			DocoDriver.Unpair(Id, address);
		}

		public virtual void EraseFlash()
		{
			DocoDriver.EraseFlash(Id);
		}

		public virtual void Bond(Address address, byte deviceType)
		{
			DocoDriver.Bond(Id, address, deviceType);
		}

		private static unsafe void delete_container(NativeDongle* native)
		{
			InteropMarshal.FreeHGlobal(new IntPtr(native->name));
			InteropMarshal.FreeHGlobal(new IntPtr(native->firmwareVersion));
		}

		private static unsafe void FreeNative(NativeDongle* native)
		{
			InteropMarshal.FreeHGlobal(new IntPtr(native));
		}
	}

	public partial class Satellite
	{
		public Satellite(Address address, Address masterAddress) : base(address)
		{
			m_masterAddress = masterAddress;
		}

		/// <summary>
		/// The receiver's name, or its address when it is out of range.
		/// </summary>
		public string Name
		{
			get
			{
				SimulatedReceiver receiver = DocoDriver.GetReceiver(Id);
				return receiver == null ? Id.ToString() : receiver.Name;
			}
		}

		private static unsafe void delete_container(NativeSatellite* native)
		{
		}

		private static unsafe void FreeNative(NativeSatellite* native)
		{
			InteropMarshal.FreeHGlobal(new IntPtr(native));
		}
	}

	public partial class CrtDll
	{
		private static int __crt_dll_initialize()
		{
			return 1;
		}

		private static int __crt_dll_terminate()
		{
			return 1;
		}
	}
}

internal partial class Module
{
	/// <summary>Whether GetVersion was asked (bit 0), and whether it told of Windows 9x.</summary>
	private static uint cl;
	private static bool cj;

	/// <summary>
	/// Shares a string's data with one more holder.
	/// </summary>
	public static unsafe ATL.CStringData* ef(ATL.CStringData* data)
	{
		AddRef(data);
		return data;
	}

	/// <summary>
	/// Tears the native dongle down: its strings are freed.
	/// </summary>
	public static unsafe void gf(Calbelia.Doco.Wrapper.NativeDongle* native)
	{
		InteropMarshal.FreeHGlobal(new IntPtr(native->name));
		InteropMarshal.FreeHGlobal(new IntPtr(native->firmwareVersion));
	}
}
