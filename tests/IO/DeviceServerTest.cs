using System;
using System.Threading;
using NUnit.Framework;
using Calbelia.IO.Bluetooth;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.IO.Atlanta;
using Calbelia.Stubs.Doco;
using Calbelia.Stubs.Khal;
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
	}
}
