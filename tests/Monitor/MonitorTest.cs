/*
 * Tests the monitor pieces as the engine would use them: loading the monitor assembly and running
 * its BasePluggable, building the memory-map tree over a media remote's component, setting a
 * monitored field through a PropertyGrid, listing a data provider's items, and clicking the radio
 * button of MusicPlayersForm with no player chosen. The two tests that need an engine create an
 * EngineTest.DeviceEngine, set it as Server.Engine.Instance, and clear that static in finally
 * after disposing the engine.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Calbelia.Runtime.Remoting;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Device.MediaRemote;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Monitor;
using Calbelia.StreamPoint.Source.Engine.Tests;
using NUnit.Framework;

namespace Calbelia.StreamPoint.Tests
{
	/// <summary>
	/// The monitor plug-in (038) as the engine loads it, and its memory map of a media remote.
	/// </summary>
	[TestFixture]
	public class MonitorTest
	{
		[Test]
		public void PluggableLoadedAsTheEngineDoesOpensTheMainForm()
		{
			// As 019's MonitorAssemblyDetector: the monitor's file beside the program, its
			// BasePluggable subclass created with the StreamPoint instance.
			Assembly monitor = Assembly.LoadFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Main.Monitor.dll"));
			// Takes the first type deriving from BasePluggable and creates it through a
			// constructor taking the StreamPoint instance.
			BasePluggable pluggable = null;
			foreach (Type type in monitor.GetTypes())
			{
				if (type.IsSubclassOf(typeof(BasePluggable)))
				{
					pluggable = Activator.CreateInstance(type, new object[] { new MockStreamPoint() }) as BasePluggable;
					break;
				}
			}
			Assert.IsNotNull(pluggable, "no pluggable in the monitor");

			// OnExecute gets one empty-string argument; the form is then looked up by type name
			// among the open forms.
			pluggable.OnExecute(new object[] { string.Empty });
			Form mainForm = OpenForm("MainForm");
			Assert.IsNotNull(mainForm, "the main form is not open");
			Assert.IsTrue(mainForm.Visible);
			Assert.Greater(mainForm.Menu.MenuItems.Count, 0);

			// Closing the pluggable must remove its form from the open forms.
			pluggable.OnClosing();
			Assert.IsNull(OpenForm("MainForm"), "closing the pluggable closes its form");
		}

		private static Form OpenForm(string typeName)
		{
			// Returns the first open form whose type's simple name matches, or null.
			foreach (Form form in Application.OpenForms)
			{
				if (form.GetType().Name == typeName)
					return form;
			}
			return null;
		}

		[Test]
		public void MemoryMapTreeFollowsTheRemotesMonitorAttributes()
		{
			EngineTest.DeviceEngine engine = (EngineTest.DeviceEngine)PublishedObject.Create(StreamPointEngine.ServiceType, typeof(EngineTest.DeviceEngine));
			// A unique temp file, so runs never share a configuration; it is deleted in finally.
			string configurationPath = Path.Combine(Path.GetTempPath(), "MonitorTest-" + Guid.NewGuid().ToString("N") + ".xml");
			Component component = null;
			try
			{
				using (Stream stream = typeof(Component).Assembly.GetManifestResourceStream("Calbelia.StreamPoint.Device.MediaRemote.Device.xml"))
				{
					// Built from the embedded Device.xml and saved before the component is created
					// over that path.
					new Calbelia.StreamPoint.Device.Core.DeviceConfiguration(configurationPath, new StreamReader(stream).ReadToEnd()).Save();
				}
				MockStreamPoint streamPoint = new MockStreamPoint();
				streamPoint.Sources = new Source.Core.SourceCollection();
				// Data providers asked for by name are answered with MediaRemoteTest.Provider.
				streamPoint.GetDataProviderStringCallBack = delegate(string name) { return new MediaRemoteTest.Provider(name); };
				// As 019's DeviceCoordinator: a media remote's device object is made when the
				// device manager announces the remote; it builds its menus in the remote's memory.
				Calbelia.StreamPoint.IO.Server.Engine.Instance = engine;
				// Subscribed before Refresh so the announcement cannot be missed; only a device
				// that is an IAtlantaMediaRemote gets a component, any other is ignored.
				EventReceiver.Get(engine.DeviceManager).SubscribeEvent((int)DeviceManagerEvent.NewDevice, delegate(object sender, EventArgs args)
				{
					IAtlantaMediaRemote remote = ((NewDeviceArgs)args).Device as IAtlantaMediaRemote;
					if (remote != null)
						component = Component.Create(remote, streamPoint, new MediaRemoteDeviceConfiguration(configurationPath));
				});
				engine.Refresh();
				// The limit counts loop steps of 50, so it fails after 300 waits rather than at a
				// measured time.
				for (int waited = 0; component == null; waited += 50)
				{
					Assert.Less(waited, 15000, "no remote served");
					Thread.Sleep(50);
				}
				// The remote asks for its first page, as it does once connected.
				for (int waited = 0; component.MainIndexTable == null || component.MainIndexTable.RootMenu == null; waited += 50)
				{
					Assert.Less(waited, 15000, "no menus built in the remote");
					Thread.Sleep(50);
				}

				// As MemoryMapForm: the device is the root, each expanded node enumerates its
				// object's monitor attributes.
				TreeNodeCustom root = new TreeNodeCustom("Virtual Memory", component, component, null);
				// Matched on its start, because the node's text ends with its address in brackets.
				TreeNodeCustom indexTable = Child(root.Enumerate(), "Index Table [0x");
				// The address is formatted as six uppercase hex digits, so 0x1A would read
				// [0x00001A].
				StringAssert.EndsWith("[0x" + ((Calbelia.StreamPoint.Device.Vmm.IMemoryBlock)component.MainIndexTableMemoryObject).VirtualAddress.ToString("X06") + "]", indexTable.Text);
				TreeNodeCustom rootMenu = Child(indexTable.Enumerate(), "Root Menu");
				TreeNodeCustom submenu = Child(rootMenu.Enumerate(), "Submenu Menu Item");
				// Its context menu offers the actions that its memory object's type names.
				ContextMenu actions = new ContextMenu();
				// Fills the given menu with the node's actions.
				submenu.ShowContextMenu(actions);
				Assert.IsTrue(HasItem(actions, "Add a separator..."), "the submenu's monitor actions are offered");
			}
			finally
			{
				if (component != null)
					component.Dispose();
				engine.Dispose();
				Calbelia.StreamPoint.IO.Server.Engine.Instance = null;
				File.Delete(configurationPath);
			}
		}

		/// <summary>
		/// One field marked MonitorProperty("Properties", true), shown in the grid by the next
		/// test.
		/// </summary>
		private class Setting
		{
			[Calbelia.StreamPoint.Device.Vmm.MonitorProperty("Properties", true)]
			public int Level;
		}

		[Test]
		public void APropertyEditedInTheGridIsSetInItsMembersType()
		{
			Setting setting = new Setting();
			using (PropertyGrid grid = new PropertyGrid())
			{
				new TreeNodeCustom("Setting", setting, null, null).ShowProperties(grid, null);
				// The value is given as the string "5"; the field must end up as the int 5, so the
				// grid converts it to the field's type.
				System.ComponentModel.TypeDescriptor.GetProperties(grid.SelectedObject)["Level"].SetValue(grid.SelectedObject, "5");
			}
			Assert.AreEqual(5, setting.Level);
		}

		[Test]
		public void DataProviderFormListsItemsByTheQueryOfItsEditor()
		{
			Source.Music.Core.MusicRepository repository = new Source.Music.Core.MusicRepository(new Source.Music.Core.XmlRepositorySerializer());
			// Zulu is added before Alpha, so Alpha can only be the first row if the provider's
			// query sorts by name.
			repository.Add(Source.Music.Core.MusicTrack.Create("Zulu", "Tones", "Band", "Rock", 30, "/music/z.mp3", "MP3", 128, "1", "FileSystem", null));
			repository.Add(Source.Music.Core.MusicTrack.Create("Alpha", "Tones", "Band", "Rock", 30, "/music/a.mp3", "MP3", 128, "2", "FileSystem", null));

			// Its query for music tracks sorts them by name.
			using (DataProviderForm form = new DataProviderForm(new MockStreamPoint(), new Source.Music.Engine.DataProviders.MusicTracks(repository, null)))
			{
				// Found by control name through nested controls; the name is in sub-item 1, not
				// the first column.
				ListView list = (ListView)form.Controls.Find("m_listItemCollection", true)[0];
				Assert.AreEqual("Alpha", list.Items[0].SubItems[1].Text);
			}
		}

		[Test]
		public void MusicPlayersRadioWithNoPlayerChosenIsReported()
		{
			// The engine and music sources over their embedded settings, as the engine makes them.
			EngineTest.DeviceEngine engine = (EngineTest.DeviceEngine)PublishedObject.Create(StreamPointEngine.ServiceType, typeof(EngineTest.DeviceEngine));
			Calbelia.StreamPoint.IO.Server.Engine.Instance = engine;
			string folder = Calbelia.StreamPoint.Tests.Music.MusicFiles.NewFolder("MonitorMusicPlayers");
			MockStreamPoint streamPoint = new MockStreamPoint();
			streamPoint.Sources = new Source.Core.SourceCollection();
			using (StreamReader reader = new StreamReader(typeof(Source.Engine.Component).Assembly.GetManifestResourceStream("Calbelia.StreamPoint.Source.Engine.SourceEngine.xml")))
				File.WriteAllText(Path.Combine(folder, "SourceEngine.xml"), reader.ReadToEnd());
			Source.Engine.Component engineSource = new Source.Engine.Component(Path.Combine(folder, "SourceEngine.xml"), streamPoint);
			engineSource.Initialize();
			streamPoint.Sources.Add("Engine", engineSource);
			using (StreamReader reader = new StreamReader(typeof(Source.Music.Engine.Component).Assembly.GetManifestResourceStream("Calbelia.StreamPoint.Source.Music.Engine.Music.xml")))
				File.WriteAllText(Path.Combine(folder, "Music.xml"), reader.ReadToEnd().Replace(@"%USERPROFILE%\My Documents\My Music", folder));
			Source.Music.Engine.IMusic music = Source.Music.Engine.Component.Create(Path.Combine(folder, "Music.xml"), Path.Combine(folder, "MusicRepository.xml"), new FilePersistence(), streamPoint);
			string reported = null;
			// Ticks every 200 ms on the thread running the message loop; each tick copies
			// OpenForms into an ArrayList first, since closing a form removes it from that
			// collection, then closes each form titled StreamPoint Monitor and records the title.
			System.Windows.Forms.Timer answerer = new System.Windows.Forms.Timer();
			answerer.Interval = 200;
			answerer.Tick += delegate
			{
				foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
				{
					if (form.Text == "StreamPoint Monitor")
					{
						reported = form.Text;
						form.Close();
					}
				}
			};
			try
			{
				music.Initialize();
				using (MusicPlayersForm form = new MusicPlayersForm(streamPoint, (Source.Music.Engine.Component)music))
				{
					form.Show();
					// Started just before the click, so a form the click opens is closed by a
					// later tick.
					answerer.Start();
					((Button)form.Controls.Find("m_radio", true)[0]).PerformClick();
				}
				// Only the timer closing a form with that title sets reported.
				Assert.IsNotNull(reported, "the missing player is reported");
			}
			finally
			{
				answerer.Dispose();
				music.Dispose();
				engineSource.Dispose();
				engine.Dispose();
				Calbelia.StreamPoint.IO.Server.Engine.Instance = null;
			}
		}

		private static bool HasItem(ContextMenu menu, string text)
		{
			foreach (MenuItem item in menu.MenuItems)
			{
				if (item.Text == text)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Fails the test, naming the text start and the node count, when no node matches;
		/// Assert.Fail throws, so the final return is never reached.
		/// </summary>
		private static TreeNodeCustom Child(TreeNodeCollection nodes, string textStart)
		{
			foreach (TreeNode node in nodes)
			{
				if (node.Text.StartsWith(textStart))
					return (TreeNodeCustom)node;
			}
			Assert.Fail("no node '{0}' among {1}", textStart, nodes.Count);
			return null;
		}
	}
}
