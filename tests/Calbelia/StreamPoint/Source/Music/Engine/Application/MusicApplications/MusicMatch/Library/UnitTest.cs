/*
 * Fixture whose lifecycle hooks only pass through to the TestCase base. Its single test, Hooked,
 * has an empty body, so it passes whenever the base setup and teardown succeed.
 */
using NUnit.Framework;

namespace Calbelia.StreamPoint.Source.Music.Engine.Application.MusicApplications.MusicMatch.Library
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
		public void Hooked()
		{
        }
    }
}
