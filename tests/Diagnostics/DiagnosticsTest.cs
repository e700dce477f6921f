using System;
using System.IO;
using System.Threading;
using System.Xml;
using Calbelia.Runtime;
using Calbelia.Runtime.Remoting;
using ComponentTest = Calbelia.StreamPoint.ComponentTesting.ComponentTest;
using TestManager = Calbelia.StreamPoint.ComponentTesting.TestManager;
using Calbelia.StreamPoint.ComponentTesting.Source;
using Calbelia.StreamPoint.ComponentTesting.WSDevCenterServer;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Source.Core;
using Calbelia.StreamPoint.Source.Engine;
using Calbelia.StreamPoint.Source.Music.Core.Performances;
using Calbelia.StreamPoint.Tests.Music;
using NUnit.Framework;
using EngineTest = Calbelia.StreamPoint.Source.Engine.Tests.EngineTest;
using MusicEngine = Calbelia.StreamPoint.Source.Music.Engine;

namespace Calbelia.StreamPoint.Tests.Diagnostics
{
	/// <summary>
	/// The diagnostics (ComponentTesting.dll) on the program's components: the IO server published
	/// as the engine, with its simulated devices, and the music source over a folder of MP3 files.
	/// </summary>
	[TestFixture]
	public class DiagnosticsTest
	{
		private EngineTest.DeviceEngine m_engine;
		private MusicEngine.IMusic m_music;
		private MockStreamPoint m_streamPoint;

		[OneTimeSetUp]
		public void StartComponents()
		{
			m_engine = (EngineTest.DeviceEngine)PublishedObject.Create(StreamPointEngine.ServiceType, typeof(EngineTest.DeviceEngine));
			Calbelia.StreamPoint.IO.Server.Engine.Instance = m_engine;
			m_engine.Refresh();

			string folder = MusicFiles.NewFolder("Diagnostics");
			MusicFiles.Mp3(folder, "a.mp3", "Blue", "Miles", "Kind", "Jazz", 1);
			string configuration;
			using (StreamReader reader = new StreamReader(typeof(MusicEngine.Component).Assembly.GetManifestResourceStream("Calbelia.StreamPoint.Source.Music.Engine.Music.xml")))
				configuration = reader.ReadToEnd();
			string configurationPath = Path.Combine(folder, "Music.xml");
			File.WriteAllText(configurationPath, configuration.Replace(@"%USERPROFILE%\My Documents\My Music", folder));

			m_streamPoint = new MockStreamPoint();
			MockSourceCollection sources = new MockSourceCollection();
			MockSourceEngine engine = new MockSourceEngine();
			engine.SoundController = NullObject.ForType(typeof(ISoundController), true) as ISoundController;
			sources["Engine"] = engine;
			m_streamPoint.Sources = sources;
			m_streamPoint.StreamPointEngine = m_engine;
			AutoResetEvent aggregated = new AutoResetEvent(false);
			m_music = MusicEngine.Component.Create(configurationPath, Path.Combine(folder, "MusicRepository.xml"), new FilePersistence(), m_streamPoint);
			m_music.AggregationFinished += delegate { aggregated.Set(); };
			m_music.Initialize();
			Assert.IsTrue(aggregated.WaitOne(30000), "aggregation");
			sources.GetEnumeratorCallBack = delegate { return new ISource[] { engine, (ISource)m_music }.GetEnumerator(); };
		}

		[OneTimeTearDown]
		public void StopComponents()
		{
			m_music.Dispose();
			m_engine.Dispose();
			Calbelia.StreamPoint.IO.Server.Engine.Instance = null;
		}

		/// <summary>
		/// "Run Diagnostics": the engine creates the plug-in's pluggable and executes it; the
		/// validation plan sent to the results service holds each validation test of each fixture
		/// with its results, Khal failing on a machine without it.
		/// </summary>
		[Test]
		public void RunDiagnosticsThroughThePluggable()
		{
			Type pluggableType = null;
			foreach (Type type in typeof(TestManager).Assembly.GetTypes())
				if (type.IsSubclassOf(typeof(BasePluggable)))
					pluggableType = type;
			BasePluggable pluggable = (BasePluggable)Activator.CreateInstance(pluggableType, new object[] { m_streamPoint });
			int sent = DataRepository.Reports.Length;

			pluggable.OnExecute(new object[0]);
			pluggable.OnClosed();

			DataRepository.Report[] reports = DataRepository.Reports;
			Assert.AreEqual(sent + 2, reports.Length);
			Assert.AreEqual("SystemInfo", reports[sent].TestType);
			Assert.AreEqual("Validation", reports[sent + 1].TestType);
			XmlDocument plan = new XmlDocument();
			plan.LoadXml("<Validation>" + reports[sent + 1].Xml + "</Validation>");
			foreach (string test in new string[] { "StreamPointEngine/Test[@name='SystemConfig']", "StreamPointEngine/Test[@name='ApplicationConfig']",
				"DeviceMediaRemote/Test[@name='KHalConfig']", "DeviceMediaRemote/Test[@name='DeviceDriver']", "MusicPlayers/Test[@name='PlayerInfo']" })
			{
				string fixture = test.Substring(0, test.IndexOf('/'));
				Assert.IsNotNull(plan.SelectSingleNode("//Fixture[@name='" + fixture + "']/" + test.Substring(fixture.Length + 1) + "/Result"), test);
			}
			Assert.AreEqual(Environment.MachineName, plan.SelectSingleNode("//Test[@name='SystemConfig']/Result[@name='Computer name']").InnerText);
			Assert.AreEqual("Failed", plan.SelectSingleNode("//Test[@name='KHalConfig']/Result[1]/@result").Value);
			Assert.AreEqual("True", plan.SelectSingleNode("//Test[@name='PlayerInfo']/Result[@name='My Music folders installed ']").InnerText);
		}

		/// <summary>
		/// The repository fixture passes on a repository it fills, saves and reads back; when its
		/// file cannot be written, its tests that save fail and the one in memory still passes.
		/// </summary>
		[Test]
		public void RepositoryFixturePassesAndFailsWhereItsFileCannotBeWritten()
		{
			TestManager testManager = new TestManager(m_streamPoint);
			try
			{
				Assert.AreEqual("", Failures(testManager, "MusicRepository.Load", "MusicRepository.Save", "MusicRepository.Query"));

				Directory.CreateDirectory(RepositoryXmlPersistence.FilePath);
				try
				{
					Assert.AreEqual("Load Save", Failures(testManager, "MusicRepository.Load", "MusicRepository.Save", "MusicRepository.Query"));
				}
				finally
				{
					Directory.Delete(RepositoryXmlPersistence.FilePath);
				}
			}
			finally
			{
				testManager.Dispose();
			}
		}

		/// <summary>The results list saved to a text file: a section a test, a line a result.</summary>
		[Test]
		public void ResultsSavedToATextFile()
		{
			TestManager testManager = new TestManager(m_streamPoint);
			ComponentTest test = (ComponentTest)testManager.ComponentTests["StreamPointEngine.SystemConfig"];
			test.Execute();
			Results results = new Results();
			results.ShowResult(test.XmlResult);
			string path = Path.Combine(Path.GetTempPath(), "StreamPoint Validation Tests.txt");
			results.WriteToFile(path);
			string[] lines = File.ReadAllLines(path);
			File.Delete(path);
			testManager.Dispose();

			Assert.AreEqual("1======> SystemConfig <======", lines[0]);
			Assert.AreEqual(5, lines.Length);
			StringAssert.StartsWith("1.2   Computer name ", lines[2]);
			StringAssert.Contains(" na        " + Environment.MachineName, lines[2]);
		}

		/// <summary>
		/// A file of the program's folder without a version resource is listed with an empty
		/// version; the test does not crash on it.
		/// </summary>
		[Test]
		public void ApplicationConfigListsAFileWithoutAVersion()
		{
			string file = Path.Combine(Path.GetDirectoryName(typeof(TestManager).Assembly.Location), "NoVersion.dll");
			File.WriteAllText(file, "no version resource");
			TestManager testManager = new TestManager(m_streamPoint);
			try
			{
				ComponentTest test = (ComponentTest)testManager.ComponentTests["StreamPointEngine.ApplicationConfig"];
				test.Execute();
				Assert.IsNull(test.XmlResult.Xml.SelectSingleNode("Result[@result='Failed']"), test.Result);
				Assert.AreEqual("", test.XmlResult.Xml.SelectSingleNode("Result[@name='Version of NoVersion.dll']").InnerText);
			}
			finally
			{
				testManager.Dispose();
				File.Delete(file);
			}
		}

		/// <summary>Runs the tests in order; the names of those with a failed result.</summary>
		private static string Failures(TestManager testManager, params string[] names)
		{
			string failures = "";
			foreach (string name in names)
			{
				ComponentTest test = (ComponentTest)testManager.ComponentTests[name];
				test.Execute();
				if (test.XmlResult.Xml.SelectSingleNode("Result[@result='Failed']") != null)
					failures += (failures == "" ? "" : " ") + name.Substring(name.IndexOf('.') + 1);
			}
			return failures;
		}
	}
}
