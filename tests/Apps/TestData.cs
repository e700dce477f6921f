using System;
using System.IO;
using NUnit.Framework;

namespace Calbelia.StreamPoint.Tests.Apps
{
	/// <summary>
	/// The first commit's fixtures find their data under %Streampoint%\Application\...: it points
	/// at the copy of tests/Apps/Streampoint in the output folder while their namespace runs.
	/// </summary>
	public abstract class StreampointTestData
	{
		private string m_saved;

		[OneTimeSetUp]
		public void PointAtTestData()
		{
			m_saved = Environment.GetEnvironmentVariable("Streampoint");
			Environment.SetEnvironmentVariable("Streampoint", Path.Combine(TestContext.CurrentContext.TestDirectory, "Streampoint"));
		}

		[OneTimeTearDown]
		public void Restore()
		{
			Environment.SetEnvironmentVariable("Streampoint", m_saved);
		}
	}
}

namespace Calbelia.StreamPoint.Source.Music.Applications.iTunes
{
	[NUnit.Framework.SetUpFixture]
	public class TestData : Calbelia.StreamPoint.Tests.Apps.StreampointTestData
	{
	}
}

namespace Calbelia.StreamPoint.Source.Music.Engine.Application.MusicApplications.MusicMatch.Library
{
	[NUnit.Framework.SetUpFixture]
	public class TestData : Calbelia.StreamPoint.Tests.Apps.StreampointTestData
	{
	}
}
