using System;
using System.IO;
using System.Threading;
using Calbelia.IO.Bluetooth;
using Calbelia.Runtime.Remoting;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Core.UI;
using Calbelia.StreamPoint.Device.Core;
using Calbelia.StreamPoint.Device.MediaRemote;
using Calbelia.StreamPoint.Device.MediaRemote.UI;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Source.Core;
using Calbelia.StreamPoint.Source.Engine.Tests;
using Calbelia.StreamPoint.Source.Music.Engine;
using Calbelia.StreamPoint.Tests.Music;
using Calbelia.Stubs.Khal;
using NUnit.Framework;

namespace Calbelia.StreamPoint.Views.Tests
{
	/// <summary>
	/// The device setup and settings views (024) as 019's DialogsCoordinator builds them: the
	/// factory made by reflection with the engine's IStreamPoint, whose "Engine" and "Music" sources
	/// and media remote configuration the views use, and the IO server published as the engine.
	/// </summary>
	[TestFixture, Apartment(ApartmentState.STA)]
	public class DeviceViewsTest
	{
		private EngineTest.DeviceEngine m_engine;
		private Source.Engine.Component m_engineSource;
		private IMusic m_music;
		private MockStreamPoint m_streamPoint;
		private Address m_remoteCable;

		private static string Embedded(Type type, string name, string path)
		{
			using (StreamReader reader = new StreamReader(type.Assembly.GetManifestResourceStream(name)))
				File.WriteAllText(path, reader.ReadToEnd());
			return path;
		}

		[OneTimeSetUp]
		public void StartEngine()
		{
			// No remote paired yet: a paired one would need the media remote's component (016) as
			// its client layer, which the engine's DeviceCoordinator sets.
			m_remoteCable = KhalDriver.Receiver.Cables[2];
			KhalDriver.Receiver.Cables[2] = Address.Null;
			KhalDriver.Detach(KhalDriver.Remote);
			m_engine = (EngineTest.DeviceEngine)PublishedObject.Create(StreamPointEngine.ServiceType, typeof(EngineTest.DeviceEngine));
			IO.Server.Engine.Instance = m_engine;
			m_engine.Refresh();

			string folder = MusicFiles.NewFolder("DeviceViews");
			m_streamPoint = new MockStreamPoint();
			SourceCollection sources = new SourceCollection();
			m_streamPoint.Sources = sources;
			m_engineSource = new Source.Engine.Component(Embedded(typeof(Source.Engine.Component), "Calbelia.StreamPoint.Source.Engine.SourceEngine.xml", Path.Combine(folder, "SourceEngine.xml")), m_streamPoint);
			m_engineSource.Initialize();
			sources.Add("Engine", m_engineSource);

			AutoResetEvent aggregated = new AutoResetEvent(false);
			m_music = Source.Music.Engine.Component.Create(Embedded(typeof(Source.Music.Engine.Component), "Calbelia.StreamPoint.Source.Music.Engine.Music.xml", Path.Combine(folder, "Music.xml")),
				Path.Combine(folder, "MusicRepository.xml"), new FilePersistence(), m_streamPoint);
			m_music.AggregationFinished += delegate { aggregated.Set(); };
			sources.Add("Music", m_music);
			m_music.Initialize();
			Assert.IsTrue(aggregated.WaitOne(30000), "first aggregation");

			string devicePath = Path.Combine(folder, "Device.xml");
			new DeviceConfiguration(devicePath, File.ReadAllText(Embedded(typeof(Device.MediaRemote.Component), "Calbelia.StreamPoint.Device.MediaRemote.Device.xml", devicePath))).Save();
			m_streamPoint.MediaRemoteConfiguration = new MediaRemoteDeviceConfiguration(devicePath);
		}

		[OneTimeTearDown]
		public void StopEngine()
		{
			m_music.Dispose();
			m_engineSource.Dispose();
			m_engine.Dispose();
			IO.Server.Engine.Instance = null;
			KhalDriver.Receiver.Cables[2] = m_remoteCable;
			KhalDriver.Attach(KhalDriver.Remote);
		}

		[Test]
		public void DeviceViewFactoryMakesEachView()
		{
			ViewFactory factory = (ViewFactory)Activator.CreateInstance(typeof(DeviceViewFactory), new object[] { m_streamPoint });

			string[] ids = { "DongleSetup", "MediaRemoteSetup", "ReceiverSetup", "MediaRemoteSettings", "ReceiversSettings" };
			string[] views = { "DongleSetupView", "MediaRemoteSetupView", "ReceiverSetupView", "MediaRemoteConfigurationView", "ReceiversConfigurationView" };
			for (int i = 0; i < ids.Length; i++)
			{
				ViewBase view = factory.Make(ids[i]);
				Assert.That(view.GetType().Name, Is.EqualTo(views[i]));
				// As the dialog shows a page: entered, then laid out (a setup page shows its status image).
				view.OnEnter();
				ViewsTest.AssertLaidOut(view);
			}
			Assert.Throws<NotSupportedException>(delegate { factory.Make("Unknown"); });
		}
	}
}
