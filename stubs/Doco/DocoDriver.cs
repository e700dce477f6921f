// Stand-in for the native "Doco" driver of the USB Bluetooth music transmitter dongle (015's
// CDeviceManager/CDongle/CSatellite and the USB messages they exchange) and for the music
// receivers in radio range. It keeps the dongles plugged in, each one's paired and connected
// receivers, and runs discovery, pairing, bond, link, unpair and flash erase on that state,
// calling the registered device managers back as the driver does. A test or a run plugs dongles
// in and puts receivers in range (PlugDongle, AddReceiver).
using System;
using System.Collections;
using System.Threading;
using Calbelia.IO;
using Calbelia.IO.Bluetooth;

namespace Calbelia.Stubs.Doco
{
	public class SimulatedReceiver
	{
		public Address Address;
		public string Name;
		/// <summary>Whether it waits to be paired (its pairing button pressed).</summary>
		public bool Pairable = true;
	}

	public class SimulatedDongle
	{
		public Address Address;
		public string Name;
		public string FirmwareVersion;
		public int ProductId;
		public ArrayList Paired = new ArrayList();
		public ArrayList Connected = new ArrayList();
		public bool Discovering;
	}

	public sealed class DocoDriver
	{
		public const int MaxPaired = 16;
		public const string TransmitterName = "Calbelia USB Music Transmitter";
		public static readonly Address DefaultDongleAddress = new Address("00:07:61:00:10:01");

		/// <summary>How long a discovery searches before it reports its result.</summary>
		public static int DiscoveryTime = 200;

		private static object s_syncRoot = new object();
		private static ArrayList s_dongles = new ArrayList();
		private static ArrayList s_receivers = new ArrayList();
		private static ArrayList s_managers = new ArrayList();

		static DocoDriver()
		{
			PlugDongle(DefaultDongleAddress, TransmitterName);
			// A person operates the simulated devices from the program's standard input.
			DeviceConsole.Start();
		}

		private DocoDriver()
		{
		}

		public static SimulatedDongle PlugDongle(Address address, string name)
		{
			SimulatedDongle dongle = new SimulatedDongle();
			dongle.Address = address;
			dongle.Name = name;
			dongle.FirmwareVersion = "1.10:0042";
			dongle.ProductId = 0xC70A;
			lock (s_syncRoot)
			{
				s_dongles.Add(dongle);
			}
			foreach (Calbelia.Doco.Wrapper.DeviceManager manager in Managers)
			{
				manager.OnDongleArrival(address);
			}
			return dongle;
		}

		public static void UnplugDongle(Address address)
		{
			SimulatedDongle dongle = GetDongle(address);
			lock (s_syncRoot)
			{
				s_dongles.Remove(dongle);
			}
			foreach (Calbelia.Doco.Wrapper.DeviceManager manager in Managers)
			{
				foreach (Address satellite in dongle.Connected)
				{
					manager.OnSatelliteRemoval(satellite);
				}
				manager.OnDongleRemoval(address);
			}
		}

		/// <summary>
		/// Brings a receiver in range, ready to be paired.
		/// </summary>
		public static SimulatedReceiver AddReceiver(Address address, string name)
		{
			SimulatedReceiver receiver = new SimulatedReceiver();
			receiver.Address = address;
			receiver.Name = name;
			lock (s_syncRoot)
			{
				s_receivers.Add(receiver);
			}
			return receiver;
		}

		public static void RemoveReceiver(Address address)
		{
			lock (s_syncRoot)
			{
				s_receivers.Remove(GetReceiver(address));
			}
		}

		public static SimulatedReceiver GetReceiver(Address address)
		{
			lock (s_syncRoot)
			{
				foreach (SimulatedReceiver receiver in s_receivers)
				{
					if (receiver.Address == address)
					{
						return receiver;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// The dongle plugged in at that address; a dongle gone is not available.
		/// </summary>
		public static SimulatedDongle GetDongle(Address address)
		{
			lock (s_syncRoot)
			{
				foreach (SimulatedDongle dongle in s_dongles)
				{
					if (dongle.Address == address)
					{
						return dongle;
					}
				}
			}
			throw new DeviceNotAvailableException("No dongle " + address);
		}

		internal static void Register(Calbelia.Doco.Wrapper.DeviceManager manager)
		{
			lock (s_syncRoot)
			{
				if (!s_managers.Contains(manager))
				{
					s_managers.Add(manager);
				}
			}
		}

		internal static void Unregister(Calbelia.Doco.Wrapper.DeviceManager manager)
		{
			lock (s_syncRoot)
			{
				s_managers.Remove(manager);
			}
		}

		/// <summary>
		/// Tells a manager of every dongle plugged in and every receiver connected to one.
		/// </summary>
		internal static void Announce(Calbelia.Doco.Wrapper.DeviceManager manager)
		{
			SimulatedDongle[] dongles;
			lock (s_syncRoot)
			{
				dongles = (SimulatedDongle[])s_dongles.ToArray(typeof(SimulatedDongle));
			}
			foreach (SimulatedDongle dongle in dongles)
			{
				manager.OnDongleArrival(dongle.Address);
				foreach (Address satellite in (Address[])dongle.Connected.ToArray(typeof(Address)))
				{
					manager.OnSatelliteArrival(satellite, dongle.Address);
				}
			}
		}

		public static Address[] GetPairedAddresses(Address dongleAddress)
		{
			SimulatedDongle dongle = GetDongle(dongleAddress);
			lock (s_syncRoot)
			{
				return (Address[])dongle.Paired.ToArray(typeof(Address));
			}
		}

		/// <summary>
		/// Searches for a receiver waiting to be paired: the first found is paired and connected,
		/// else the pairing fails. A dongle already searching answers busy.
		/// </summary>
		public static void DiscoverDevices(Address dongleAddress)
		{
			SimulatedDongle dongle = GetDongle(dongleAddress);
			lock (s_syncRoot)
			{
				if (dongle.Discovering)
				{
					ThreadPool.QueueUserWorkItem(delegate { RaiseDongleEvent(dongle, "BusySeeking"); });
					return;
				}
				dongle.Discovering = true;
			}
			ThreadPool.QueueUserWorkItem(new WaitCallback(Discover), dongle);
		}

		public static void CancelDiscovery(Address dongleAddress)
		{
			SimulatedDongle dongle = GetDongle(dongleAddress);
			lock (s_syncRoot)
			{
				if (!dongle.Discovering)
				{
					return;
				}
				dongle.Discovering = false;
			}
			RaiseDongleEvent(dongle, "PairingCanceled");
		}

		/// <summary>
		/// Connects a paired receiver in range; one already connected says so.
		/// </summary>
		public static void Link(Address dongleAddress, Address address)
		{
			SimulatedDongle dongle = GetDongle(dongleAddress);
			string result;
			lock (s_syncRoot)
			{
				if (dongle.Connected.Contains(address))
				{
					result = "AlreadyConnected";
				}
				else if (dongle.Paired.Contains(address) && GetReceiver(address) != null)
				{
					dongle.Connected.Add(address);
					result = "Arrival";
				}
				else
				{
					result = "ConnectionFailed";
				}
			}
			RaiseSatelliteEvent(dongle, address, result);
		}

		public static void Unpair(Address dongleAddress, Address address)
		{
			SimulatedDongle dongle = GetDongle(dongleAddress);
			bool connected;
			lock (s_syncRoot)
			{
				if (!dongle.Paired.Contains(address))
				{
					return;
				}
				dongle.Paired.Remove(address);
				connected = dongle.Connected.Contains(address);
				dongle.Connected.Remove(address);
			}
			RaiseSatelliteEvent(dongle, address, "Unpaired");
			if (connected)
			{
				RaiseSatelliteEvent(dongle, address, "Removal");
			}
		}

		public static void EraseFlash(Address dongleAddress)
		{
			SimulatedDongle dongle = GetDongle(dongleAddress);
			Address[] connected;
			lock (s_syncRoot)
			{
				connected = (Address[])dongle.Connected.ToArray(typeof(Address));
				dongle.Paired.Clear();
				dongle.Connected.Clear();
			}
			foreach (Address address in connected)
			{
				RaiseSatelliteEvent(dongle, address, "Removal");
			}
			RaiseDongleEvent(dongle, "FlashErased");
		}

		/// <summary>
		/// Pairs a receiver known by its address without a search.
		/// </summary>
		public static void Bond(Address dongleAddress, Address address, byte deviceType)
		{
			SimulatedDongle dongle = GetDongle(dongleAddress);
			string result;
			lock (s_syncRoot)
			{
				if (dongle.Paired.Contains(address))
				{
					result = "AlreadyPaired";
				}
				else if (dongle.Paired.Count >= MaxPaired)
				{
					result = null;
				}
				else
				{
					dongle.Paired.Add(address);
					result = "Paired";
				}
			}
			if (result == null)
			{
				RaiseDongleEvent(dongle, "PairingFailed");
			}
			else
			{
				RaiseSatelliteEvent(dongle, address, result);
			}
		}

		private static void Discover(object state)
		{
			SimulatedDongle dongle = (SimulatedDongle)state;
			Thread.Sleep(DiscoveryTime);
			SimulatedReceiver found = null;
			lock (s_syncRoot)
			{
				if (!dongle.Discovering)
				{
					return;
				}
				dongle.Discovering = false;
				foreach (SimulatedReceiver receiver in s_receivers)
				{
					if (receiver.Pairable && !dongle.Paired.Contains(receiver.Address) && dongle.Paired.Count < MaxPaired)
					{
						found = receiver;
						receiver.Pairable = false;
						dongle.Paired.Add(receiver.Address);
						dongle.Connected.Add(receiver.Address);
						break;
					}
				}
			}
			if (found == null)
			{
				RaiseDongleEvent(dongle, "PairingFailed");
				return;
			}
			RaiseSatelliteEvent(dongle, found.Address, "Paired");
			RaiseSatelliteEvent(dongle, found.Address, "Arrival");
		}

		private static Calbelia.Doco.Wrapper.DeviceManager[] Managers
		{
			get
			{
				lock (s_syncRoot)
				{
					return (Calbelia.Doco.Wrapper.DeviceManager[])s_managers.ToArray(typeof(Calbelia.Doco.Wrapper.DeviceManager));
				}
			}
		}

		private static void RaiseDongleEvent(SimulatedDongle dongle, string name)
		{
			foreach (Calbelia.Doco.Wrapper.DeviceManager manager in Managers)
			{
				switch (name)
				{
					case "BusySeeking": manager.OnDongleBusySeeking(dongle.Address); break;
					case "PairingCanceled": manager.OnDonglePairingCanceled(dongle.Address); break;
					case "PairingFailed": manager.OnDonglePairingFailed(dongle.Address); break;
					case "FlashErased": manager.OnDongleFlashErased(dongle.Address); break;
				}
			}
		}

		private static void RaiseSatelliteEvent(SimulatedDongle dongle, Address address, string name)
		{
			foreach (Calbelia.Doco.Wrapper.DeviceManager manager in Managers)
			{
				switch (name)
				{
					case "Arrival": manager.OnSatelliteArrival(address, dongle.Address); break;
					case "Removal": manager.OnSatelliteRemoval(address); break;
					case "Paired": manager.OnSatellitePaired(address, dongle.Address); break;
					case "Unpaired": manager.OnSatelliteUnpaired(address, dongle.Address); break;
					case "AlreadyPaired": manager.OnSatelliteAlreadyPaired(address, dongle.Address); break;
					case "AlreadyConnected": manager.OnSatelliteAlreadyConnected(address, dongle.Address); break;
					case "ConnectionFailed": manager.OnSatelliteConnectionFailed(address, dongle.Address); break;
				}
			}
		}
	}
}
