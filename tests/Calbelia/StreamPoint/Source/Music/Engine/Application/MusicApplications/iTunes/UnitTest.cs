/*
 * Spike fixture whose lifecycle hooks only pass through to the TestCase base. Its one test,
 * GetVersion, creates the iTunes COM application object and prints its Version to the console.
 */
using System;
using NUnit.Framework;
using EasyMock;

namespace Calbelia.StreamPoint.Source.Music.Engine.Application.MusicApplications.iTunes
{
	/// <summary>
	/// Summary description for UnitTest.
	/// </summary>
	[TestFixture]
    public class UnitTest : TestCase
	{
		[TestFixtureSetUp]
		public override void FixtureSetUp()
		{
			base.FixtureSetUp();
		}

		[TestFixtureTearDown]
		public override void FixtureTearDown()
		{
			base.FixtureTearDown();
		}

		[SetUp]
		public override void SetUp()
		{
			base.SetUp();
		}
		
		[TearDown]
		public override void TearDown()
		{
 			base.TearDown();
		}

        [Test]
        [Category("Spike")]
        public void GetVersion()
        {
            // Creating iTunesAppClass needs iTunes installed and registered for COM, or the test
            // fails here.
            iTunesLib.iTunesApp app = new iTunesLib.iTunesAppClass();
            System.Console.WriteLine(app.Version);
        }
    }
}
