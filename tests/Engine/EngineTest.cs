/*
 * Runs the engine source's Component against simulated devices. One-time setup connects a
 * simulated receiver to the default dongle and publishes a DeviceEngine as the IO server's engine.
 * It then copies the embedded configuration to a temporary file, initializes the Component and
 * registers its commands with a CommandManager. Each test runs commands through that manager and
 * waits for its CommandProcessed event. Tests share the fixture's outputs, mixer and driver state,
 * so each one puts back what it changes or leaves it in a state the others accept.
 */
using System;
using System.IO;
using System.Threading;
using Calbelia.IO.Bluetooth;
using Calbelia.Runtime.Remoting;
using Calbelia.Runtime.Remoting.Configuration;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Source.Engine.Commands;
using Calbelia.StreamPoint.Source.Engine.DataProviders;
using Calbelia.StreamPoint.Win32;
using Calbelia.Stubs.Doco;
using NUnit.Framework;

namespace Calbelia.StreamPoint.Source.Engine.Tests
{
	/// <summary>
	/// The "Engine" source as the program joins it: its Component on the IO server's simulated
	/// devices (the PC's speakers, the music transmitter and a receiver paired to it), with the
	/// commands that Component.RegisterDevice gives the command manager.
	/// </summary>
	[TestFixture]
	public class EngineTest
	{
		/// <summary>The IO server published as the engine, as 019's Server.Engine does.</summary>
		public class DeviceEngine : PublishedObject, IStreamPointEngine
		{
			/// <summary>
			/// Owned by this engine and disposed with it.
			/// </summary>
			private IO.Server.DeviceManager m_deviceManager = new IO.Server.DeviceManager();

			public DeviceEngine(IServiceType serviceType) : base(serviceType)
			{
			}

			public IDeviceManager DeviceManager { get { return m_deviceManager; } }
			public ITest Test { get { return null; } }
			public void Exit() { }
			public void Automate(string[] args) { }

			public void Refresh()
			{
				// Only starts the refresh; setup later polls the outputs until the devices it
				// serves have shown up.
				m_deviceManager.BeginRefresh();
			}

			protected override void Dispose(bool disposing)
			{
				// The device manager is released only on an explicit dispose, not from a
				// finalizer.
				if (disposing)
				{
					m_deviceManager.Dispose();
				}
				base.Dispose(disposing);
			}
		}

		/// <summary>
		/// Paired during setup; the second address is added by one test only, and teardown removes
		/// both.
		/// </summary>
		private static readonly Address ReceiverAddress = new Address("00:07:61:00:20:01");
		private static readonly Address NewReceiverAddress = new Address("00:07:61:00:20:02");

		private DeviceEngine m_engine;
		private string m_configurationPath;
		private Component m_component;
		private CommandManager m_commandManager;
		private MockMediaRemoteControl m_remote;
		private AudioOutputs m_outputs;
		/// <summary>
		/// Set by every CommandProcessed, whichever command it was, so Run relies on one command
		/// running at a time.
		/// </summary>
		private readonly AutoResetEvent m_processed = new AutoResetEvent(false);

		[OneTimeSetUp]
		public void StartEngine()
		{
			// The receiver must already be connected to the dongle before the engine's first
			// refresh is started.
			DocoDriver.AddReceiver(ReceiverAddress, "Receiver");
			DocoDriver.DiscoverDevices(DocoDriver.DefaultDongleAddress);
			WaitFor(delegate { return DocoDriver.GetDongle(DocoDriver.DefaultDongleAddress).Connected.Contains(ReceiverAddress); });

			m_engine = (DeviceEngine)PublishedObject.Create(StreamPointEngine.ServiceType, typeof(DeviceEngine));
			// Set before the refresh starts and cleared at teardown, after the engine is disposed.
			IO.Server.Engine.Instance = m_engine;
			m_engine.Refresh();

			// The "N" format gives 32 hex digits without hyphens, so each run gets its own copy of
			// the configuration file.
			m_configurationPath = Path.Combine(Path.GetTempPath(), "SourceEngine-" + Guid.NewGuid().ToString("N") + ".xml");
			using (Stream input = typeof(Component).Assembly.GetManifestResourceStream("Calbelia.StreamPoint.Source.Engine.SourceEngine.xml"))
			using (Stream output = File.Create(m_configurationPath))
			{
				input.CopyTo(output);
			}

			m_component = new Component(m_configurationPath, new MockStreamPoint());
			m_component.Initialize();
			m_commandManager = new CommandManager();
			m_commandManager.CommandProcessed += delegate { m_processed.Set(); };
			m_remote = new MockMediaRemoteControl();
			m_component.RegisterDevice(null, m_commandManager, new MockPromptProvider(), m_remote);
			m_outputs = m_component.DataProviders[AudioOutputs.Name] as AudioOutputs;
			// One output for the local PC and one for the paired receiver; they appear as the
			// refresh finds devices.
			WaitFor(delegate { return m_outputs.Count == 2; });
		}

		[OneTimeTearDown]
		public void StopEngine()
		{
			m_commandManager.ShutDown();
			m_component.Dispose();
			m_engine.Dispose();
			// Cleared after disposal, so no later code reaches a disposed engine through it.
			IO.Server.Engine.Instance = null;
			DocoDriver.Unpair(DocoDriver.DefaultDongleAddress, ReceiverAddress);
			DocoDriver.RemoveReceiver(ReceiverAddress);
			DocoDriver.RemoveReceiver(NewReceiverAddress);
			File.Delete(m_configurationPath);
		}

		private delegate bool Condition();

		private static void WaitFor(Condition condition)
		{
			// Polls every 20 ms. If the condition is still false once waited reaches 10000, after
			// 500 sleeps, the assertion fails.
			for (int waited = 0; !condition(); waited += 20)
			{
				Assert.Less(waited, 10000, "timed out");
				Thread.Sleep(20);
			}
		}

		/// <summary>Runs the command through the command manager, as the remote's keys and items do.</summary>
		private void Run(ICommand command, object parameter)
		{
			// Reset first, so a signal left over from an earlier command is not taken as this
			// one's.
			m_processed.Reset();
			command.Execute(parameter);
			Assert.IsTrue(m_processed.WaitOne(10000, false), "command not processed");
		}

		private IAudioOutput Output(bool gateway)
		{
			// Returns the first output whose IsGateway matches: false picks the local PC, true
			// picks a receiver. With two receivers present, it is simply the first one enumerated.
			foreach (IAudioOutput output in m_outputs)
			{
				if (output.IsGateway == gateway)
				{
					return output;
				}
			}
			return null;
		}

		private int EnabledCount()
		{
			int count = 0;
			foreach (IAudioOutput output in m_outputs)
			{
				if (output.Enabled)
				{
					count++;
				}
			}
			return count;
		}

		private int GlobalLevel
		{
			// The level is a fraction scaled to 16 steps; for example, 0.5625 × 16 gives 9.
			// Rounding absorbs floating-point error.
			get { return (int)Math.Round(m_component.SoundController.GlobalVolumeLevel * 16); }
		}

		[Test]
		public void OutputsAreTheLocalPcAndThePairedReceiverWithOneOn()
		{
			Assert.AreEqual(2, m_outputs.Count);
			Assert.IsNotNull(Output(false), "local PC");
			Assert.IsNotNull(Output(true), "receiver");
			Assert.AreEqual(ReceiverAddress, ((IBluetoothDevice)Output(true).Device).Address);
			Assert.AreEqual(1, EnabledCount());
		}

		[Test]
		public void GlobalVolumeStepsMoveTheMixerOneStepAndStopAtTheEnds()
		{
			ICommand up = m_commandManager.GetRoutedCommand(GlobalVolumeUp.CommandId);
			ICommand down = m_commandManager.GetRoutedCommand(GlobalVolumeDown.CommandId);
			IAudioSink sink = m_component.SoundController.CurrentAudioSink;

			// Starting from step 8, one step up gives 9 and one step down gives 8 again. The mixer
			// must then return to its level within 65535 / 64 = 1023 (integer division).
			m_component.SoundController.GlobalVolumeLevel = 8d / 16;
			int mixerLevel = sink.Level;
			Run(up, null);
			Assert.AreEqual(9, GlobalLevel);
			Assert.Greater(sink.Level, mixerLevel);
			Run(down, null);
			Assert.AreEqual(8, GlobalLevel);
			Assert.AreEqual(mixerLevel, sink.Level, 65535 / 64);

			// At the top and bottom ends, a step in that direction leaves the level where it is.
			m_component.SoundController.GlobalVolumeLevel = 1;
			Run(up, null);
			Assert.AreEqual(16, GlobalLevel);
			m_component.SoundController.GlobalVolumeLevel = 0;
			Run(down, null);
			Assert.AreEqual(0, GlobalLevel);
		}

		[Test]
		public void ItemMuteMutesThatOutputOnly()
		{
			IAudioOutput local = Output(false);
			IAudioOutput receiver = Output(true);
			local.AudioSink.Mute = false;
			receiver.AudioSink.Mute = false;

			// A direct command takes the output's handle as its parameter.
			Run(m_commandManager.GetDirectCommand(ItemMute.CommandId), local.Handle);

			Assert.IsTrue(local.AudioSink.Mute);
			Assert.IsFalse(receiver.AudioSink.Mute);
			// Unmuted again so that other tests start from the same state.
			local.AudioSink.Mute = false;
		}

		[Test]
		public void EnableOrDisableAudioOutputKeepsOneOnAndLinksTheReceiver()
		{
			ICommand change = m_commandManager.GetDirectCommand(EnableOrDisableAudioOutput.CommandId);
			IAudioOutput local = Output(false);
			IAudioOutput receiver = Output(true);

			// Whatever the local output's earlier state, afterwards it is on and is the only
			// output on.
			Run(change, local.Handle);
			Assert.IsTrue(local.Enabled);
			Assert.AreEqual(1, EnabledCount());

			// Dropping the receiver from the dongle's connected list lets the test see that
			// enabling the receiver connects it again.
			DocoDriver.GetDongle(DocoDriver.DefaultDongleAddress).Connected.Remove(ReceiverAddress);
			Run(change, receiver.Handle);
			Assert.IsTrue(receiver.Enabled);
			Assert.IsFalse(local.Enabled);
			Assert.IsTrue(DocoDriver.GetDongle(DocoDriver.DefaultDongleAddress).Connected.Contains(ReceiverAddress), "linked");
		}

		[Test]
		public void AKeystrokeCommandSendsItsKey()
		{
			// The count is taken beforehand, so only the key this command adds is checked.
			int sent = SendInput.SentKeys.Length;

			Run(m_commandManager.GetRoutedCommand(KeystrokePlayPause.CommandId), null);

			Assert.AreEqual(sent + 1, SendInput.SentKeys.Length);
			Assert.AreEqual(Calbelia.Win32.Constants.VirtualKey.MEDIA_PLAY_PAUSE, SendInput.SentKeys[sent]);
		}

		[Test]
		public void ANewReceiverShowsInTheOutputsAndTheRoomsMenu()
		{
			ManualResetEvent roomsRebuilt = new ManualResetEvent(false);
			// Any other menu's rebuild is ignored.
			m_remote.RebuildMenuContentStringCallBack = delegate(string menuId) { if (menuId == "Rooms") roomsRebuilt.Set(); };
			DocoDriver.AddReceiver(NewReceiverAddress, "New receiver");
			((IBluetoothSlave)Output(true).Device).Master.DiscoverDevices();
			// Discovery runs through the master of the first receiver's device; the new receiver
			// makes three outputs.
			WaitFor(delegate { return m_outputs.Count == 3; });

			IAudioOutput found = null;
			foreach (IAudioOutput output in m_outputs.SelectItems(null))
			{
				if (output.IsGateway && ((IBluetoothDevice)output.Device).Address == NewReceiverAddress)
				{
					found = output;
				}
			}
			Assert.IsNotNull(found);
			// The new receiver is added without being switched on.
			Assert.AreEqual(1, EnabledCount());
			Assert.IsTrue(roomsRebuilt.WaitOne(10000, false), "the remote's Rooms menu is rebuilt");
			m_remote.RebuildMenuContentStringCallBack = null;

			((IBluetoothSlave)found.Device).Master.Unpair((IBluetoothSlave)found.Device);
			// Unpairing brings the outputs back to two for the other tests.
			WaitFor(delegate { return m_outputs.Count == 2; });
		}
	}
}

