using System;
using System.IO;
using System.Windows.Forms;
using Calbelia.StreamPoint.Core;
using NUnit.Framework;

namespace Calbelia.StreamPoint.Engine.Tests
{
	/// <summary>
	/// The engine Component's UpdateCoordinator: "Check for update" starts the configured updater
	/// (the stand-in beside the program, which records its arguments) with the menu's arguments, and
	/// the update opt-in is asked of an administrator once, its answer setting the update mode.
	/// </summary>
	[TestFixture]
	public class UpdateTest
	{
		private string m_settings;
		private string m_updaterLog;

		[OneTimeSetUp]
		public void StartTheComponent()
		{
			// The updater is started as "<program's folder>\<command>", here from the test host's
			// folder: the command climbs to the root, where ".." stops, and leads down to the
			// stand-in beside the tests ("./" keeps the backslash joint a folder name of its own).
			string from = Path.GetDirectoryName(Application.ExecutablePath);
			string command = "./";
			foreach (string folder in from.Split('/'))
				command += "../";
			command += Path.Combine(TestContext.CurrentContext.TestDirectory, "Updater.exe").TrimStart('/');
			m_updaterLog = Path.Combine(TestContext.CurrentContext.TestDirectory, "Updater.log");

			m_settings = Core.Configuration.StreamPointConfigurationFilePath.Replace('\\', Path.DirectorySeparatorChar);
			Calbelia.IO.PathServices.EnsureFolderExists(m_settings);
			using (Stream input = typeof(Component).Assembly.GetManifestResourceStream("Calbelia.StreamPoint.Engine.StreamPoint.xml"))
			{
				string xml = new StreamReader(input).ReadToEnd();
				File.WriteAllText(m_settings, xml.Replace("<StreamPointConfigured>false", "<StreamPointConfigured>true")
					.Replace("<OptIn>True", "<OptIn>False").Replace("<Command>Updater.exe", "<Command>" + command));
			}
			Component.Start();
		}

		[OneTimeTearDown]
		public void StopTheComponent()
		{
			Component.Instance.Dispose();
			File.Delete(m_settings);
		}

		private static StreamPointConfiguration Settings
		{
			get { return (StreamPointConfiguration)Component.Instance.Configuration; }
		}

		/// <summary>An UpdateCoordinator as ProcessCommandLine makes one.</summary>
		private static UpdateCoordinator NewCoordinator()
		{
			return (UpdateCoordinator)Activator.CreateInstance(typeof(UpdateCoordinator), true);
		}

		private static void Initialize()
		{
			using (UpdateCoordinator coordinator = NewCoordinator())
				coordinator.Initialize();
		}

		[Test]
		public void MenuClickStartsTheConfiguredUpdaterWithTheMenuArguments()
		{
			File.Delete(m_updaterLog);
			Settings.LastCheckDate = 0;
			using (UpdateCoordinator coordinator = NewCoordinator())
			{
				coordinator.Initialize();
				coordinator.CheckForUpdateOnMenuClick();
			}
			for (int waited = 0; !File.Exists(m_updaterLog) && waited < 30000; waited += 100)
				System.Threading.Thread.Sleep(100);
			string version = typeof(Component).Assembly.GetName().Version.ToString();
			StringAssert.IsMatch("^/menu /language=.* /version=" + version.Replace(".", "\\.") + " /dfu=", File.ReadAllText(m_updaterLog));
			Assert.AreEqual(DateTime.Today, DateTime.FromOADate(Settings.LastCheckDate).Date, "the check date is kept");
		}

		[Test]
		public void OptInIsAskedOfAnAdministratorOnceAndItsAnswerSetsTheUpdateMode()
		{
			Assume.That(NewCoordinator().IsAdminstrator(), "only an administrator is asked");
			DialogResult answer = DialogResult.Yes;
			int asked = 0;
			System.Windows.Forms.Timer answerer = new System.Windows.Forms.Timer();
			answerer.Interval = 200;
			answerer.Tick += delegate
			{
				foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
				{
					if (form is UpdateOptIn)
					{
						asked++;
						form.DialogResult = answer;
					}
				}
			};
			answerer.Start();
			try
			{
				Settings.OptInRequired = true;
				Settings.UpdateMode = StreamPointUpdateMode.DoNotCheck;
				Initialize();
				Assert.AreEqual(1, asked, "asked");
				Assert.IsFalse(Settings.OptInRequired);
				Assert.AreEqual(StreamPointUpdateMode.AutomaticallyCheck, Settings.UpdateMode, "yes checks automatically");

				Initialize();
				Assert.AreEqual(1, asked, "asked once only");

				Settings.OptInRequired = true;
				answer = DialogResult.No;
				Initialize();
				Assert.AreEqual(2, asked);
				Assert.AreEqual(StreamPointUpdateMode.DoNotCheck, Settings.UpdateMode, "no does not check");
			}
			finally
			{
				answerer.Dispose();
			}
		}
	}
}
