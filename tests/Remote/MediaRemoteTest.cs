/*
 * Builds one media remote Component for the whole fixture and drives it through the simulated
 * remote in KhalDriver.Remote. The IO server's DeviceManager finds the remote, a MockStreamPoint
 * gives it sources and Provider data, and a CountingCommand stands behind the JumpToHomeMenu id.
 * Tests raise page faults, select rows, type console lines and show prompts, then check the
 * component's virtual and physical memory pages or the command count. The component and the
 * simulated remote work on their own threads, so results are polled through WaitFor. Because
 * m_component and m_jumpToHome are shared by all tests, each test reads the counter before it acts
 * and checks only the change. A second fixture checks that a changed contrast is saved in
 * Device.xml.
 */
using System;
using System.IO;
using System.Threading;
using Calbelia.Menu;
using Calbelia.Stubs;
using Calbelia.Stubs.Khal;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Device.Core;
using Calbelia.StreamPoint.Device.MediaRemote;
using Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects;
using Calbelia.StreamPoint.Device.Vmm;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Source.Core;
using NUnit.Framework;
using DeviceManager = Calbelia.StreamPoint.IO.Server.DeviceManager;

namespace Calbelia.StreamPoint.Tests
{
	/// <summary>
	/// The media remote (016) with its Device.xml, created as the engine does for the remote that
	/// the IO server finds behind the simulated receiver.
	/// </summary>
	[TestFixture]
	public class MediaRemoteTest
	{
		/// <summary>
		/// Id under which the counting command is registered and which it reports as its own Id.
		/// </summary>
		private const string JumpToHomeMenu = "Calbelia.StreamPoint.Source.Engine.Commands.JumpToHomeMenu";
		/// <summary>
		/// Action bytes passed to SelectMenuItem together with the virtual address of the menu row
		/// acted on.
		/// </summary>
		private const byte GoHomeAction = 0x8A;
		private const byte AnswerOkAction = 0xA0;
		private const byte AnswerPreviousPageAction = 0xA8;
		private const byte AnswerNextPageAction = 0xA9;

		private DeviceManager m_manager;
		private Component m_component;
		/// <summary>
		/// Counts the runs of JumpToHomeMenu for every test in the fixture.
		/// </summary>
		private CountingCommand m_jumpToHome;
		/// <summary>
		/// A GUID in the name gives each run its own temporary file; DisposeComponent deletes it.
		/// </summary>
		private string m_configurationPath;

		/// <summary>Items of any data provider: "&lt;provider&gt; n" in every property asked.</summary>
		internal class Provider : IDataProvider
		{
			private string m_name;
			public Provider(string name) { m_name = name; }
			public ISource Source { get { return null; } }
			public string[] PropertyNames { get { return new string[0]; } }
			/// <summary>
			/// The query is ignored: every item sets "&lt;provider name&gt; i" in each listed
			/// property.
			/// </summary>
			public IItemCollection SelectItems(Query query)
			{
				SelectedItemCollection items = new SelectedItemCollection();
				// One source of radios or playlists, so the flat menus are the active branches.
				int count = m_name.EndsWith("Sources") ? 1 : 3;
				for (int i = 0; i < count; i++)
				{
					SelectedItem item = new SelectedItem(m_name + " " + i, null);
					foreach (string property in new string[] { "Name", "Artist", "Album", "Genre", "DisplayedName" })
					{
						item[property] = m_name + " " + i;
					}
					items.Add(item);
				}
				return items;
			}
		}

		/// <summary>The device engine that the engine process publishes, holding the IO server.</summary>
		private class DeviceEngine : Calbelia.Runtime.Remoting.EventSender, IDeviceEngine
		{
			/// <summary>
			/// The IO server reads the device manager from this object, which the fixture sets as
			/// Engine.Instance.
			/// </summary>
			private IDeviceManager m_deviceManager;
			public DeviceEngine(IDeviceManager deviceManager) { m_deviceManager = deviceManager; }
			public IDeviceManager DeviceManager { get { return m_deviceManager; } }
			public ITest Test { get { return null; } }
			public void Exit() {}
		}

		private class CountingCommand : IRoutedCommand
		{
			public int Executions;
			public string Id { get { return JumpToHomeMenu; } }
			public ICommandManager Manager { get { return null; } set {} }
			/// <summary>
			/// Interlocked makes each increment atomic, so runs made from the component's threads
			/// are all counted.
			/// </summary>
			public void Execute(params object[] parameters) { Interlocked.Increment(ref Executions); }
			public void Execute() { Execute(new object[0]); }
			public void Commit() {}
			public void Rollback() {}
			public void Dispose() {}
		}

		[OneTimeSetUp]
		public void CreateComponent()
		{
			m_configurationPath = Path.Combine(Path.GetTempPath(), "MediaRemoteTest-" + Guid.NewGuid().ToString("N") + ".xml");
			// As the engine does on first start: the embedded Device.xml becomes the device's file.
			using (Stream stream = typeof(Component).Assembly.GetManifestResourceStream("Calbelia.StreamPoint.Device.MediaRemote.Device.xml"))
			{
				new DeviceConfiguration(m_configurationPath, new StreamReader(stream).ReadToEnd()).Save();
			}

			m_manager = new DeviceManager();
			// The stub engine holding m_manager is set before the refresh starts and is cleared
			// again in DisposeComponent.
			Calbelia.StreamPoint.IO.Server.Engine.Instance = new DeviceEngine(m_manager);
			m_manager.BeginRefresh();
			// Polls the manager's devices until one is an IAtlantaMediaRemote and returns it, or
			// fails after the 20-second deadline.
			IAtlantaMediaRemote remote = WaitFor(delegate { foreach (Calbelia.StreamPoint.IO.IDevice device in m_manager.Devices) if (device is IAtlantaMediaRemote) return device; return null; }) as IAtlantaMediaRemote;

			m_jumpToHome = new CountingCommand();
			MockSource source = new MockSource();
			// When the component registers its device, the counting command is added under
			// JumpToHomeMenu to the command manager it passes, so that id reaches m_jumpToHome.
			source.RegisterDeviceIDeviceICommandManagerIPromptProviderIMediaRemoteControlCallBack = delegate(Device.Core.IDevice device, ICommandManager commandManager, IPromptProvider promptProvider, IMediaRemoteControl control)
			{
				commandManager.Add(JumpToHomeMenu, m_jumpToHome);
			};
			SourceCollection sources = new SourceCollection();
			sources.Add("Engine", source);
			MockStreamPoint streamPoint = new MockStreamPoint();
			streamPoint.Sources = sources;
			// Every data provider asked for by name is a Provider of that name.
			streamPoint.GetDataProviderStringCallBack = delegate(string name) { return new Provider(name); };

			// Once connected, the remote asks for its index table: the menus are built and sent.
			m_component = Component.Create(remote, streamPoint, new MediaRemoteDeviceConfiguration(m_configurationPath));
			// Waits until the index table and root menu exist and the page holding the root menu
			// has a physical address; the shift by 8 turns an address into its page number, as
			// 0x1234 into 0x12. this is returned only as a non-null result.
			WaitFor(delegate { return m_component.MainIndexTable != null && m_component.MainIndexTable.RootMenu != null && m_component.VirtualMemoryManager.GetPage((m_component.MainIndexTable.RootMenu.Tag as MenuComponentTag).MemoryObject.VirtualAddress >> 8).PhysicalBaseAddress != -1 ? this : null; });
		}

		[OneTimeTearDown]
		public void DisposeComponent()
		{
			// Either field can still be null if CreateComponent failed before setting it.
			if (m_component != null)
				m_component.Dispose();
			if (m_manager != null)
				m_manager.Dispose();
			Calbelia.StreamPoint.IO.Server.Engine.Instance = null;
			File.Delete(m_configurationPath);
		}

		private static object WaitFor(Func<object> found)
		{
			// Polls every 50 ms for 20 seconds. Assert.Fail throws, so the return after it is
			// never reached.
			DateTime deadline = DateTime.Now.AddSeconds(20);
			while (DateTime.Now < deadline)
			{
				object result = found();
				if (result != null)
					return result;
				Thread.Sleep(50);
			}
			Assert.Fail("timed out");
			return null;
		}

		private static void AssertOnRemote(IMemoryPage page)
		{
			// A PhysicalBaseAddress of -1 means the page is not in the remote's memory.
			Assert.AreNotEqual(-1, page.PhysicalBaseAddress, "page 0x{0:X4} is in the remote's memory", page.VirtualBaseAddress);
			byte[] content = page.GetContent();
			// The page's content is taken once, then compared with the simulated remote's page at
			// FirstPhysicalPage plus the physical base until the first content.Length bytes match.
			WaitFor(delegate { return ArrayEquals(content, KhalDriver.Remote.GetPage(SimulatedMediaRemote.FirstPhysicalPage + page.PhysicalBaseAddress), content.Length) ? (object)page : null; });
		}

		private static bool ArrayEquals(byte[] expected, byte[] actual, int count)
		{
			// Only the first count bytes are compared, so actual must hold at least count bytes.
			for (int i = 0; i < count; i++)
				if (expected[i] != actual[i])
					return false;
			return true;
		}

		[Test]
		public void RootMenuPagesLandInTheRemotesMemory()
		{
			IMenuMemoryObject root = (m_component.MainIndexTable.RootMenu.Tag as MenuComponentTag).MemoryObject;
			// Page 0 and the page holding the root menu must both have reached the remote.
			AssertOnRemote(m_component.VirtualMemoryManager.GetPage(0));
			AssertOnRemote(m_component.VirtualMemoryManager.GetPage(root.VirtualAddress >> 8));
		}

		[Test]
		public void PageFaultForAnUnloadedPageIsServed()
		{
			IMemoryPage unloaded = null;
			// The loop keeps the last page found that lives in virtual memory only and has
			// content.
			foreach (IMemoryPage page in m_component.VirtualMemoryManager.Pages)
				if (page.PhysicalMemoryState == PhysicalMemoryPageState.VirtualOnly && !page.IsEmpty)
					unloaded = page;
			Assert.IsNotNull(unloaded, "a built page waits in virtual memory only");

			// The fault address is the page number shifted back left by 8, the inverse of the
			// shift used to find a page.
			KhalDriver.Remote.RaisePageFault(unloaded.VirtualBaseAddress << 8);

			// Waits for the page to reach the Validated state before its bytes are compared.
			WaitFor(delegate { return unloaded.PhysicalMemoryState == PhysicalMemoryPageState.Validated ? unloaded : null; });
			AssertOnRemote(unloaded);
		}

		[Test]
		public void KeyOnALeafRunsItsRoutedCommandOnce()
		{
			IMenuBase leaf = m_component.MenuBuildInfoCollection["PlayDJList"].Menu;
			int before = m_jumpToHome.Executions;

			KhalDriver.Remote.SelectMenuItem(GoHomeAction, (leaf.Tag as MenuComponentTag).MemoryObject.VirtualAddress);

			WaitFor(delegate { return m_jumpToHome.Executions > before ? (object)this : null; });
			// After the first run, 200 ms more are allowed for any second run to show before the
			// count is required to be exactly one higher.
			Thread.Sleep(200);
			Assert.AreEqual(before + 1, m_jumpToHome.Executions);
		}

		[Test]
		public void ConsoleKeyReachesTheEngineThroughTheItemsBinding()
		{
			int before = m_jumpToHome.Executions;

			// The console line "key Home" must end in a run of the counting command; the test
			// passes as soon as the count rises.
			DeviceConsole.Run(new StringReader("key Home"), TextWriter.Null);

			WaitFor(delegate { return m_jumpToHome.Executions > before ? (object)this : null; });
		}

		[Test]
		public void UnreadableConsoleLineChangesNothing()
		{
			StringWriter output = new StringWriter();
			int level = KhalDriver.Remote.BatteryLevel;

			DeviceConsole.Run(new StringReader("battery 9"), output);

			// Split('\n').Length - 1 counts the newlines, so "text\n" splits into 2 parts and
			// gives 1: the unreadable line must answer with exactly one line of output.
			Assert.AreEqual(1, output.ToString().Split('\n').Length - 1, output.ToString());
			Assert.AreEqual(level, KhalDriver.Remote.BatteryLevel);
		}

		/// <summary>
		/// A scroll after a pause of seconds is a new scroll: its time, which the remote's fast
		/// scrolling waits for, starts again.
		/// </summary>
		[Test]
		public void ScrollAfterAPauseStartsItsTimeAgain()
		{
			IMenuItemCollection items = m_component.MainIndexTable.RootMenu.Items;
			// The two entries are 5 seconds apart, and that pause must reset the scrolling time to
			// zero.
			MenuPositionTimeRecord record = new MenuPositionTimeRecord(3);
			DateTime now = DateTime.Now;

			record.Add(new MenuPositionTimeData(items[0], now.AddSeconds(-5)));
			record.Add(new MenuPositionTimeData(items[1], now));

			Assert.AreEqual(TimeSpan.Zero, record.ScrollingTime);
		}

		[Test]
		public void PromptAnswerReturnsToTheCaller()
		{
			PromptAnswer answer = PromptAnswer.Undef;
			// Show blocks until the prompt is answered, so it runs on its own thread while the
			// test answers through the remote.
			Thread caller = new Thread(delegate() { answer = m_component.CreatePrompt("Title", "Message", PromptSubType.Ok).Show(); });
			caller.Start();

			IMenuMemoryObject okRow = PromptAnswerRow();

			KhalDriver.Remote.SelectMenuItem(AnswerOkAction, okRow.VirtualAddress);

			// The caller gets 10 seconds to return from Show after the Ok row is selected.
			Assert.IsTrue(caller.Join(10000), "Show returned");
			Assert.AreEqual(PromptAnswer.Ok, answer);
		}

		/// <summary>A one-page prompt has no page before or after its page: both page keys keep it shown.</summary>
		[Test]
		public void PageKeysOnAOnePagePromptKeepItsPage()
		{
			PromptAnswer answer = PromptAnswer.Undef;
			Thread caller = new Thread(delegate() { answer = m_component.CreatePrompt("Title", "Message", PromptSubType.Ok).Show(); });
			caller.Start();
			IMenuMemoryObject okRow = PromptAnswerRow();
			StringWriter log = new StringWriter();
			System.Diagnostics.TextWriterTraceListener listener = new System.Diagnostics.TextWriterTraceListener(log);
			// The listener collects trace output so the test can check that no "Exception" was
			// logged, and it is removed in the finally block so other tests are not traced into
			// this log.
			System.Diagnostics.Trace.Listeners.Add(listener);
			try
			{
				KhalDriver.Remote.SelectMenuItem(AnswerPreviousPageAction, okRow.VirtualAddress);
				KhalDriver.Remote.SelectMenuItem(AnswerNextPageAction, okRow.VirtualAddress);
				KhalDriver.Remote.SelectMenuItem(AnswerOkAction, okRow.VirtualAddress);
				Assert.IsTrue(caller.Join(10000), "Show returned");
			}
			finally
			{
				System.Diagnostics.Trace.Listeners.Remove(listener);
			}
			Assert.AreEqual(PromptAnswer.Ok, answer);
			Assert.That(log.ToString(), Does.Not.Contain("Exception"));
		}

		/// <summary>The answer row of the prompt shown, once its pages are on the remote.</summary>
		private IMenuMemoryObject PromptAnswerRow()
		{
			return WaitFor(delegate
			{
				// Iterates over copies of the page and block lists, so changes made meanwhile by
				// the component's threads do not disturb the loop.
				foreach (IMemoryPage page in m_component.PhysicalMemoryManager.Pages.ToArray())
					foreach (IMemoryBlock block in page.MemoryBlocks.ToArray())
					{
						IMenuMemoryObject menu = block as IMenuMemoryObject;
						// The first menu object whose MenuComponentTag has a Handle is taken as
						// the prompt's answer row; tags without a Handle are skipped.
						if (menu != null && menu.MenuComponent.Tag is MenuComponentTag && (menu.MenuComponent.Tag as MenuComponentTag).Handle != null)
							return menu;
					}
				return null;
			}) as IMenuMemoryObject;
		}
	}

	/// <summary>The remote's settings in its Device.xml.</summary>
	[TestFixture]
	public class MediaRemoteDeviceConfigurationTest
	{
		[Test]
		public void SavesAChangedContrast()
		{
			// The temporary file gets a GUID in its name and is deleted in the finally block.
			string path = Path.Combine(Path.GetTempPath(), "MediaRemoteDeviceConfigurationTest-" + Guid.NewGuid().ToString("N") + ".xml");
			using (Stream stream = typeof(Component).Assembly.GetManifestResourceStream("Calbelia.StreamPoint.Device.MediaRemote.Device.xml"))
			{
				new DeviceConfiguration(path, new StreamReader(stream).ReadToEnd()).Save();
			}
			try
			{
				MediaRemoteDeviceConfiguration configuration = new MediaRemoteDeviceConfiguration(path);

				// Setting Contrast is expected to write the file, since a new configuration read
				// from the same path must see it, while DefaultContrast keeps the embedded file's
				// MediumContrast.
				configuration.Contrast = Contrast.HighContrast;

				Assert.AreEqual(Contrast.HighContrast, new MediaRemoteDeviceConfiguration(path).Contrast);
				Assert.AreEqual(Contrast.MediumContrast, configuration.DefaultContrast);
			}
			finally
			{
				File.Delete(path);
			}
		}
	}
}
