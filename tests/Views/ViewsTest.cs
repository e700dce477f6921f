using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Core.UI;
using Calbelia.StreamPoint.Engine.UI;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Source.Engine;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.UI;
using Calbelia.StreamPoint.Tests.Music;
using MusicEngine = Calbelia.StreamPoint.Source.Music.Engine;
using Calbelia.StreamPoint.Source.Core;
using Calbelia.StreamPoint.Xml;
using Microsoft.Win32;
using NUnit.Framework;

namespace Calbelia.StreamPoint.Views.Tests
{
	/// <summary>
	/// The setup and settings views as 019's DialogsCoordinator builds them: made by their factory
	/// from the view ids of StreamPoint.xml, laid out from their .resx, shown in the settings dialog.
	/// </summary>
	[TestFixture, Apartment(System.Threading.ApartmentState.STA)]
	public class ViewsTest
	{
		private class Configuration : IStreamPointConfiguration
		{
			public StreamPointUpdateMode UpdateMode { get; set; }
			public bool StreamPointConfigured { get; set; }
			public IDialogInfo GetDialogInfo(string dialogId) { return null; }
			public void Save() { }
			public event ConfigurationChangeEventHandler HasChanged { add { } remove { } }
			public void ApplyChanges(XmlVarNode affectedNode) { }
			public void LoadXml(string xmlContent) { }
			public XmlVarDocument Xml { get { return null; } }
		}

		private class UpdateCoordinator : IUpdateCoordinator
		{
			public void CheckForUpdateOnButtonClick() { }
			public void CheckForUpdateOnMenuClick() { }
			public void CheckForUpdateOnAutomaticUpdate() { }
			public bool IsAdminstrator() { return true; }
		}

		private class DialogInfo : IDialogInfo
		{
			public object Tag { get; set; }
			public string DialogId { get { return "FileSystemSetup"; } }
			public int Order { get { return 0; } }
			public string AssemblyFile { get { return null; } }
			public string FactoryTypeName { get { return null; } }
			public string CommandPanelName { get; set; }
			public bool Configured { get; set; }
		}

		private MockStreamPoint m_streamPoint;
		private MusicEngine.IMusic m_music;
		private Calbelia.StreamPoint.Source.Engine.Tests.EngineTest.DeviceEngine m_engine;

		[SetUp]
		public void SetUp()
		{
			// The About page reads the machine's Run key, which every Windows has.
			Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run").Close();

			m_streamPoint = new MockStreamPoint();
			m_streamPoint.Configuration = new Configuration();
			m_streamPoint.UpdateCoordinator = new UpdateCoordinator();
			m_streamPoint.Sources = new SourceCollection();
		}

		[TearDown]
		public void TearDown()
		{
			if (m_music != null)
				m_music.Dispose();
			if (m_engine != null)
				m_engine.Dispose();
		}

		/// <summary>Adds the engine and the music source (019's Sources["Engine"] and ["Music"]) over a
		/// Music.xml of the given folder, as the music views' factory needs them.</summary>
		private void AddMusicSources(string musicFolder)
		{
			string folder = MusicFiles.NewFolder("MusicViews");
			string configuration;
			using (StreamReader reader = new StreamReader(typeof(MusicEngine.Component).Assembly.GetManifestResourceStream("Calbelia.StreamPoint.Source.Music.Engine.Music.xml")))
				configuration = reader.ReadToEnd();
			string configurationPath = Path.Combine(folder, "Music.xml");
			File.WriteAllText(configurationPath, configuration.Replace(@"%USERPROFILE%\My Documents\My Music", musicFolder));

			// The engine the music source asks for the device manager.
			m_engine = (Calbelia.StreamPoint.Source.Engine.Tests.EngineTest.DeviceEngine)Calbelia.Runtime.Remoting.PublishedObject.Create(
				StreamPointEngine.ServiceType, typeof(Calbelia.StreamPoint.Source.Engine.Tests.EngineTest.DeviceEngine));
			MockSourceEngine engine = new MockSourceEngine();
			engine.SoundController = Calbelia.Runtime.NullObject.ForType(typeof(ISoundController), true) as ISoundController;
			m_streamPoint.Sources.Add("Engine", engine);
			m_music = MusicEngine.Component.Create(configurationPath, Path.Combine(folder, "MusicRepository.xml"), new FilePersistence(), m_streamPoint);
			System.Threading.AutoResetEvent aggregated = new System.Threading.AutoResetEvent(false);
			m_music.AggregationFinished += delegate { aggregated.Set(); };
			m_music.Initialize();
			Assert.That(aggregated.WaitOne(30000), Is.True, "first aggregation");
			m_streamPoint.Sources.Add("Music", (ISource)m_music);
		}

		/// <summary>Shows the view in a form and checks that every control lies inside it.</summary>
		internal static void AssertLaidOut(ViewBase view)
		{
			using (Form form = new Form())
			{
				form.ClientSize = view.Size;
				form.Controls.Add(view);
				form.Show();
				view.PerformLayout();

				Assert.That(view.Controls.Count, Is.GreaterThan(0), view.GetType().Name);
				if (view is SettingsView)
					Assert.That(view.Text, Is.Not.Empty, view.GetType().Name);
				foreach (Control control in view.Controls)
					if (control.Top < view.Height)	// the music views hide a box by moving it out of view
						Assert.That(view.ClientRectangle.Contains(control.Bounds), Is.True,
						view.GetType().Name + "." + control.Name + " " + control.Bounds + " outside " + view.ClientRectangle);
			}
		}

		[Test]
		public void EngineViewFactoryMakesEachView()
		{
			EngineViewFactory factory = new EngineViewFactory(m_streamPoint);

			Assert.That(factory.Make("WelcomeSteup"), Is.InstanceOf<WelcomeSetupView>());
			Assert.That(factory.Make("FinalSetup"), Is.InstanceOf<FinalSetupView>());
			Assert.That(factory.Make("AboutStreamPointSettings"), Is.InstanceOf<AboutStreamPointConfigurationView>());
			Assert.That(factory.Make("AdvancedSettings").GetType().Name, Is.EqualTo("AdvancedConfigurationView"));
			foreach (string id in new string[] { "WelcomeSteup", "FinalSetup", "AboutStreamPointSettings", "AdvancedSettings" })
				AssertLaidOut(factory.Make(id));
			Assert.Throws<NotSupportedException>(delegate { factory.Make("Unknown"); });
		}

		[Test]
		public void SettingsDialogOpensOnTheGivenPage()
		{
			EngineViewFactory factory = new EngineViewFactory(m_streamPoint);
			SettingsViewController controller = new SettingsViewController();
			ViewBase first = factory.Make("AboutStreamPointSettings");
			ViewBase second = factory.Make("AboutStreamPointSettings");
			second.Text = "Second page";
			controller.Attach(first, 1);
			controller.Attach(second, 2);

			using (SettingsDialog dialog = new SettingsDialog(controller))
			{
				dialog.Show();
				dialog.SelectItem(1);

				Assert.That(second.Visible, Is.True);
				Assert.That(first.Visible, Is.False);
				Assert.That(dialog.Controls.Find("m_titleLabel", false)[0].Text, Is.EqualTo("Second page"));
			}
		}

		[Test]
		public void SettingsCancelledOnAnotherPageDropsTheEditsOfTheFirst()
		{
			EngineViewFactory factory = new EngineViewFactory(m_streamPoint);
			SettingsViewController controller = new SettingsViewController();
			ViewBase first = factory.Make("AboutStreamPointSettings");
			controller.Attach(first, 1);
			controller.Attach(factory.Make("AboutStreamPointSettings"), 2);
			m_streamPoint.Configuration.UpdateMode = StreamPointUpdateMode.UpdateManually;

			using (SettingsDialog dialog = new SettingsDialog(controller))
			{
				dialog.Show();
				((CheckBox)first.Controls.Find("chkUpdateAutomatic", true)[0]).Checked = true;
				dialog.SelectItem(1);
				((Button)dialog.Controls.Find("m_cancelButton", true)[0]).PerformClick();
			}
			Assert.AreEqual(StreamPointUpdateMode.UpdateManually, m_streamPoint.Configuration.UpdateMode);
		}

		[Test]
		public void SetupWizardClosedOnItsFirstPageAbortsThatPageAlone()
		{
			// The wizard's first page and the audio output page, which makes its sound tester when
			// it is entered and drops it when it is left or aborted.
			AddMusicSources(MusicFiles.NewFolder("MusicViewsLibrary"));
			SetupViewController controller = new SetupViewController();
			foreach (ViewBase page in new ViewBase[] { new EngineViewFactory(m_streamPoint).Make("WelcomeSteup"), new MusicViewFactory(m_streamPoint).Make("AudioOutputSetup") })
			{
				page.DialogInfo = new DialogInfo { CommandPanelName = "NextCancelHelpCommandPanel" };
				controller.Attach(page);
			}
			StringWriter log = new StringWriter();
			System.Diagnostics.TextWriterTraceListener listener = new System.Diagnostics.TextWriterTraceListener(log);
			System.Diagnostics.Trace.Listeners.Add(listener);
			try
			{
				using (Calbelia.StreamPoint.Base.UI.SetupDialog wizard = new Calbelia.StreamPoint.Base.UI.SetupDialog(controller))
				{
					wizard.Show();
					Assert.That(wizard.CurrentView, Is.InstanceOf<WelcomeSetupView>());
					wizard.Close();
				}
			}
			finally
			{
				System.Diagnostics.Trace.Listeners.Remove(listener);
			}
			Assert.That(log.ToString(), Does.Not.Contain("Exception"));
		}

		[Test]
		public void AboutViewShowsTheProductVersion()
		{
			ViewBase view = new EngineViewFactory(m_streamPoint).Make("AboutStreamPointSettings");

			Assert.That(view.Controls.Find("lblVersionText", true)[0].Text,
				Is.EqualTo(typeof(AboutStreamPointConfigurationView).Assembly.GetName().Version.ToString()));
		}

		[Test]
		public void MusicViewFactoryMakesEachView()
		{
			AddMusicSources(MusicFiles.NewFolder("MusicViewsLibrary"));
			ViewFactory factory = (ViewFactory)Activator.CreateInstance(typeof(MusicViewFactory), new object[] { m_streamPoint });

			Assert.That(factory.Make("MusicLibrarySteup").GetType().Name, Is.EqualTo("LibrarySetupView"));
			Assert.That(factory.Make("WindowsMediaPlayerSetup").GetType().Name, Is.EqualTo("WindowsMediaPlayerSetupView"));
			Assert.That(factory.Make("iTunestSetup").GetType().Name, Is.EqualTo("ITunesSetupView"));
			Assert.That(factory.Make("MusicmatchSetup").GetType().Name, Is.EqualTo("MusicmatchSetupView"));
			Assert.That(factory.Make("FileSystemSetup").GetType().Name, Is.EqualTo("FileSystemSetupView"));
			Assert.That(factory.Make("LibraryUpdateSetup").GetType().Name, Is.EqualTo("LibraryUpdateSetupView"));
			Assert.That(factory.Make("AudioOutputSetup").GetType().Name, Is.EqualTo("AudioOutputSetupView"));
			Assert.That(factory.Make("MusicLibrarySettings").GetType().Name, Is.EqualTo("MusicLibraryConfigurationView"));
			foreach (string id in new string[] { "MusicLibrarySteup", "WindowsMediaPlayerSetup", "iTunestSetup", "MusicmatchSetup",
				"FileSystemSetup", "LibraryUpdateSetup", "AudioOutputSetup", "MusicLibrarySettings" })
			{
				// Entered as the wizard (the pages it does not skip) and the settings dialog enter a page;
				// the audio output page lists the engine's outputs, which need the running engine.
				ViewBase view = factory.Make(id);
				view.DialogInfo = new DialogInfo();
				if (id != "AudioOutputSetup" && (!(view is SetupView) || ((SetupView)view).IsSetupRequired))
					view.OnEnter();
				AssertLaidOut(view);
			}
		}

		[Test]
		public void FileSystemSetupViewAddsAFolderToTheLibrary()
		{
			string first = MusicFiles.NewFolder("MusicViewsFirst");
			// The user's music folder (Mono reads it from XDG_MUSIC_DIR) is one of the test's: the
			// library watches it with its subfolders, and Mono's watcher under MONO_IOMAP=all can
			// overflow its stack on a large home folder.
			Environment.SetEnvironmentVariable("XDG_MUSIC_DIR", MusicFiles.NewFolder("MusicViewsUser"));
			AddMusicSources(first);
			IMusicApplication fileSystem = m_music.Applications[MusicApplicationIds.FileSystem];
			MusicEngine.IFileSystemLibrary library = (MusicEngine.IFileSystemLibrary)fileSystem.Library;
			library.Repositories.Remove(first);
			DialogInfo dialogInfo = new DialogInfo();
			ViewBase view = new MusicViewFactory(m_streamPoint).Make("FileSystemSetup");
			view.DialogInfo = dialogInfo;

			// On the first visit the page offers the user's music folder; leaving it stores the list.
			view.OnEnter();
			view.OnLeave();

			Assert.That(library.Repositories.Paths, Is.EqualTo(new string[] { FileUtils.GetMusicFolderPath() }));
			Assert.That(dialogInfo.Configured, Is.True);
		}
	}
}
