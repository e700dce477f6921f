using System;
using System.Threading;
using Calbelia.StreamPoint.Engine;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.IO.Atlanta;
using Calbelia.Stubs.Khal;
using NUnit.Framework;
using DeviceManager = Calbelia.StreamPoint.IO.Server.DeviceManager;

namespace Calbelia.StreamPoint.Dfu.Tests
{
	/// <summary>
	/// The firmware update of the simulated remote served by the IO server, with the image beside
	/// the program (a newer version than the remote's).
	/// </summary>
	[TestFixture]
	public class DfuTest
	{
		private DeviceManager m_manager;
		private SimulatedMediaRemote m_simulated = KhalDriver.Remote;
		private IAtlantaMediaRemote m_remote;
		private string m_image;

		[OneTimeSetUp]
		public void StartServer()
		{
			// 018 looks for the image beside the program; in a test run the program is the test host.
			string program = Calbelia.Diagnostics.Process.GetCurrentProcess().MainModule.ExePath;
			m_image = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(program), "Atlanta_60_2_0.hex");
			System.IO.File.Copy(System.IO.Path.Combine(TestContext.CurrentContext.TestDirectory, "Atlanta_60_2_0.hex"), m_image, true);
			m_manager = new DeviceManager();
			Calbelia.StreamPoint.IO.Server.Engine.Instance = new DeviceEngine(m_manager);
			m_manager.BeginRefresh();
			WaitUntil(delegate
			{
				foreach (IDevice device in m_manager.Devices)
				{
					m_remote = device as IAtlantaMediaRemote;
					if (m_remote != null && m_remote.IsConnected)
						return true;
				}
				return false;
			}, "remote served");
		}

		[OneTimeTearDown]
		public void StopServer()
		{
			m_manager.Dispose();
			System.IO.File.Delete(m_image);
		}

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

		private static void WaitUntil(Func<bool> condition, string what)
		{
			DateTime deadline = DateTime.Now.AddSeconds(20);
			while (!condition())
			{
				Assert.Less(DateTime.Now, deadline, "timed out waiting for: " + what);
				Thread.Sleep(20);
			}
		}

		/// <summary>
		/// Waits until the remote has restarted that many times since the count given and answers
		/// again.
		/// </summary>
		private void WaitRestarted(int restarts, int count)
		{
			WaitUntil(delegate
			{
				if (m_simulated.Restarts < restarts + count || !m_remote.IsConnected)
					return false;
				try
				{
					m_remote.GetDeviceCapabilities();
					return true;
				}
				catch (Calbelia.IO.DeviceNotAvailableException)
				{
					return false;
				}
			}, "remote restarted");
		}

		[Test]
		public void ImageIsWrittenAfterOkIsPressedOnTheRemote()
		{
			AtlantaFirmwareImage image = new AtlantaFirmwareImage(AtlantaFirmwareImage.DefaultFilePath);
			int length = 0;
			foreach (FirmwareImageRecord record in image.Records)
				length += record.Data.Length;

			int restarts = m_simulated.Restarts;
			using (new DfuController(m_manager))
			{
				WaitUntil(delegate { return m_simulated.IsPrompting; }, "prompt on the remote");
				m_simulated.PressKey((byte) KeyCodes.RemoteKeyOk);

				// Restarted in DFU mode once accepted, then out of it once written.
				WaitRestarted(restarts, 2);
				Assert.IsTrue(m_simulated.Dfu.FwValid);
				Assert.AreEqual(length, m_simulated.Dfu.WrittenCount);
				foreach (FirmwareImageRecord record in image.Records)
				{
					MemoryLocation location = record.DestinationLocation;
					CollectionAssert.AreEqual(record.Data, m_simulated.Dfu.Read(location.Bank, location.Address, record.Data.Length), location.ToString());
				}

				// Done: the remote, out of DFU mode, is not asked again.
				Assert.IsFalse(m_remote.GetDeviceCapabilities().DfuMode);
				Thread.Sleep(500);
				Assert.IsFalse(m_simulated.IsPrompting);
			}
			// The remote runs the image's version now: its older firmware back for the other tests.
			m_simulated.FirmwareVersion = new Version(1, 2, 34);
			m_remote.DfuChipErase();
			restarts = m_simulated.Restarts;
			m_remote.Restart();
			WaitRestarted(restarts, 1);
		}

		[Test]
		public void LowBatteryRefusesTheUpdateAndWritesNothing()
		{
			int written = m_simulated.Dfu.WrittenCount;
			m_simulated.SetBatteryLevel(1);
			try
			{
				using (Engine engine = new Engine(m_remote))
				{
					Assert.IsTrue(engine.IsUpdateRequired);
					Assert.AreEqual(UpdateDiagnostic.LowBattery, engine.CanUpdate);
				}
				using (new DfuController(m_manager))
				{
					Thread.Sleep(1000);
					Assert.IsFalse(m_simulated.IsPrompting);
				}
				Assert.IsTrue(m_simulated.Dfu.FwValid);
				Assert.AreEqual(written, m_simulated.Dfu.WrittenCount);
			}
			finally
			{
				m_simulated.SetBatteryLevel(3);
			}
		}

		[Test]
		public void CancelDuringTheUpdateFailsIt()
		{
			// The remote in DFU mode, as after the user accepted the update.
			int restarts = m_simulated.Restarts;
			m_remote.DfuSetFwValidFlag(false);
			m_remote.Restart();
			WaitRestarted(restarts, 1);
			try
			{
				using (Engine engine = new Engine(m_remote))
				{
					int failure = -1;
					bool done = false;
					ManualResetEvent ended = new ManualResetEvent(false);
					engine.DfuProgress += delegate { engine.CancelUpdate(null); };
					engine.DfuDone += delegate { done = true; ended.Set(); };
					engine.DfuFailed += delegate(object sender, int errorCode) { failure = errorCode; ended.Set(); };

					Assert.AreEqual(UpdateStatus.Started, engine.StartUpdate());

					Assert.IsTrue(ended.WaitOne(20000));
					Assert.IsFalse(done);
					Assert.AreEqual(Engine.CancelErrorCode, failure);
					Assert.IsFalse(m_simulated.Dfu.FwValid);
					WaitRestarted(restarts, 2);
				}
			}
			finally
			{
				restarts = m_simulated.Restarts;
				m_remote.DfuSetFwValidFlag(true);
				m_remote.Restart();
				WaitRestarted(restarts, 1);
			}
		}
	}
}
