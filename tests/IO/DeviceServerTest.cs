using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using Calbelia.IO.Audio;
using NUnit.Framework;
using Calbelia.IO.Bluetooth;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.IO.Atlanta;
using Calbelia.Stubs.Audio;
using Calbelia.Stubs.Doco;
using Calbelia.Stubs.Khal;
using Calbelia.Win32;
using DeviceManager = Calbelia.StreamPoint.IO.Server.DeviceManager;

namespace Calbelia.StreamPoint.Tests.IO
{
	/// <summary>
	/// The IO server as the engine starts it, over the simulated receiver and remote, music
	/// transmitter and mixers.
	/// </summary>
	[TestFixture]
	public class DeviceServerTest
	{
		private DeviceManager m_manager;

		[OneTimeSetUp]
		public void StartServer()
		{
			m_manager = new DeviceManager();
			Calbelia.StreamPoint.IO.Server.Engine.Instance = new DeviceEngine(m_manager);
			m_manager.BeginRefresh();
		}

		[OneTimeTearDown]
		public void StopServer()
		{
			m_manager.Dispose();
		}

		/// <summary>
		/// The engine of the device server, as the program's server engine holds it.
		/// </summary>
		private class DeviceEngine : Calbelia.Runtime.Remoting.EventSender, IDeviceEngine
		{
			private IDeviceManager m_deviceManager;

			public DeviceEngine(IDeviceManager deviceManager)
			{
				m_deviceManager = deviceManager;
			}

			public IDeviceManager DeviceManager
			{
				get { return m_deviceManager; }
			}

			public ITest Test
			{
				get { return null; }
			}

			public void Exit()
			{
			}
		}

		/// <summary>
		/// Waits until a device of that kind (and name, if given) is served.
		/// </summary>
		private T WaitFor<T>(Predicate<T> match) where T : class
		{
			DateTime deadline = DateTime.Now.AddSeconds(15);
			while (DateTime.Now < deadline)
			{
				foreach (IDevice device in m_manager.Devices)
				{
					T found = device as T;
					if (found != null && (match == null || match(found)))
					{
						return found;
					}
				}
				Thread.Sleep(50);
			}
			Assert.Fail("no {0} served", typeof(T).Name);
			return null;
		}

		[Test]
		public void FindsRemoteDongleAndTransmitterMixer()
		{
			INavigator remote = WaitFor<INavigator>(null);
			IGatewayDongle dongle = WaitFor<IGatewayDongle>(null);
			Assert.AreEqual("Media Remote", remote.FriendlyName);
			Assert.IsNotNull(dongle.Mixer, "the dongle met the transmitter's mixer");
			Assert.AreEqual(DocoDriver.TransmitterName, dongle.Mixer.Name);
		}

		[Test]
		public void DataWrittenToRemotePageReadsBack()
		{
			IAtlantaMediaRemote remote = WaitFor<INavigator>(null);
			byte[] data = { 0x11, 0x22, 0x33, 0x44, 0x55 };
			remote.WriteData(0x12, 0x20, data);
			remote.ValidatePhysicalPage(0x12, 0x0340);

			CollectionAssert.AreEqual(data, remote.ReadData(0x12, 0x20, data.Length));
			Assert.AreEqual(0x0340, remote.GetVirtualBaseAddress(0x12).Value);
			Assert.AreEqual(0x12, remote.GetPhysicalBaseAddress(0x0340).Value);
		}

		[Test]
		public void KeyPressedOnRemoteReachesSubscribedClient()
		{
			INavigator remote = WaitFor<INavigator>(r => r.IsConnected);
			byte[] received = null;
			ManualResetEvent arrived = new ManualResetEvent(false);
			Calbelia.Runtime.Remoting.EventReceiver.Get(remote).SubscribeEvent(23, delegate(object sender, EventArgs args)
			{
				received = (byte[])((EventReceivedArgs)args).Packet;
				arrived.Set();
			});

			KhalDriver.Remote.PressKey(0x42);

			Assert.IsTrue(arrived.WaitOne(5000), "event 23 not received");
			CollectionAssert.AreEqual(new byte[] { 0x42 }, received);
		}

		[Test]
		public void DiscoveryThenPairingOfReceiverRaisesEventsInOrder()
		{
			IGatewayDongle dongle = WaitFor<IGatewayDongle>(null);
			Address address = new Address("00:07:61:B0:00:07");
			ArrayList events = ArrayList.Synchronized(new ArrayList());
			ManualResetEvent done = new ManualResetEvent(false);
			Calbelia.Runtime.Remoting.EventReceiver.Get(dongle).SubscribeEvent((int)BluetoothEvent.DeviceDiscoveryStarted, delegate { events.Add("Started"); });
			Calbelia.Runtime.Remoting.EventReceiver.Get(dongle).SubscribeEvent((int)BluetoothEvent.DeviceDiscoveryDone, delegate(object sender, EventArgs args)
			{
				DeviceDiscoveryDoneArgs doneArgs = (DeviceDiscoveryDoneArgs)args;
				events.Add("Done " + doneArgs.Status + " " + doneArgs.DiscoveredAddress);
				done.Set();
			});
			DocoDriver.AddReceiver(address, "Music Receiver");

			dongle.DiscoverDevices();

			Assert.IsTrue(done.WaitOne(10000), "discovery not done");
			CollectionAssert.AreEqual(new string[] { "Started", "Done " + DeviceDiscoveryStatus.Done + " " + address }, events);
			CollectionAssert.Contains(dongle.PairedAddresses, address);
			IGateway receiver = WaitFor<IGateway>(g => ((IBluetoothDevice)g).Address == address);
			Assert.AreSame(dongle, receiver.Master);
		}

		/// <summary>
		/// The transmitter's mixer comes back before its dongle and waits for it at its own seat;
		/// the dongle's removal, told late by its driver, cancels only a dongle's wait, so the
		/// dongle meets the waiting mixer on its return, before the meeting's 5 s timeout.
		/// </summary>
		[Test]
		public void DongleRemovalLeavesItsMixerWaitingForTheDongleToReturn()
		{
			IGatewayDongle dongle = WaitFor<IGatewayDongle>(null);
			ManualResetEvent connected = new ManualResetEvent(false);
			Calbelia.Runtime.Remoting.EventReceiver.Get(dongle).SubscribeEvent((int)DeviceEvent.Connected, delegate { connected.Set(); });
			Assert.IsTrue(connected.WaitOne(5000), "connected on subscription");
			connected.Reset();
			WinMM.RemoveDevice(WinMM.TransmitterName);
			WaitForMessages();
			WinMM.AddDevice(WinMM.TransmitterName, 0x46D, 0xC70A);
			WaitForMessages();
			// the mixer's arrival takes its seat and waits for the dongle
			Thread.Sleep(500);

			DocoDriver.UnplugDongle(DocoDriver.DefaultDongleAddress);
			DocoDriver.PlugDongle(DocoDriver.DefaultDongleAddress, DocoDriver.TransmitterName);

			Assert.IsTrue(connected.WaitOne(3000), "the returning dongle did not meet its waiting mixer");
		}

		/// <summary>
		/// Returns once the message window has handled the messages posted so far.
		/// </summary>
		private static void WaitForMessages()
		{
			WindowMessageDispatcher.Invoke(delegate(ref Message m, ref bool callDefWndProc) { });
		}

		[Test]
		public void MixerLineVolumeAndMuteReadBack()
		{
			IMixer mixer = WaitFor<IGatewayDongle>(null).Mixer;
			IMixerLine line = mixer[MixerLineType.DstSpeakers];

			line[MixerControlType.VolumeControl].Value = 0x1234;
			line[MixerControlType.MuteControl].Value = 1;

			Assert.AreEqual(0x1234, line[MixerControlType.VolumeControl].Value);
			Assert.AreEqual(1, line[MixerControlType.MuteControl].Value);
		}
	}
}
