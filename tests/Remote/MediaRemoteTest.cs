using System.IO;
using Calbelia.StreamPoint.Device.Core;
using Calbelia.StreamPoint.Device.MediaRemote;
using NUnit.Framework;

namespace Calbelia.StreamPoint.Tests
{
	/// <summary>The media remote (016) with its Device.xml, on the simulated remote.</summary>
	[TestFixture]
	public class MediaRemoteTest
	{
		private string m_configurationPath;

		[SetUp]
		public void SetUp()
		{
			m_configurationPath = Path.Combine(Path.GetTempPath(), "MediaRemoteTest-" + System.Guid.NewGuid().ToString("N") + ".xml");
			// As the engine does on first start: the embedded Device.xml becomes the device's file.
			using (Stream stream = typeof(Component).Assembly.GetManifestResourceStream("Calbelia.StreamPoint.Device.MediaRemote.Device.xml"))
			{
				new DeviceConfiguration(m_configurationPath, new StreamReader(stream).ReadToEnd()).Save();
			}
		}

		[TearDown]
		public void TearDown()
		{
			File.Delete(m_configurationPath);
		}

		[Test]
		public void ConfigurationSavesAChangedContrast()
		{
			MediaRemoteDeviceConfiguration configuration = new MediaRemoteDeviceConfiguration(m_configurationPath);
			Assert.AreEqual(Calbelia.StreamPoint.Device.MediaRemote.Contrast.MediumContrast, configuration.Contrast);

			configuration.Contrast = Calbelia.StreamPoint.Device.MediaRemote.Contrast.HighContrast;

			Assert.AreEqual(Calbelia.StreamPoint.Device.MediaRemote.Contrast.HighContrast, new MediaRemoteDeviceConfiguration(m_configurationPath).Contrast);
			Assert.AreEqual(Calbelia.StreamPoint.Device.MediaRemote.Contrast.MediumContrast, configuration.DefaultContrast);
		}
	}
}
