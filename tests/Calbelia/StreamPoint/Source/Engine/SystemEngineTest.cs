/*
 * NUnit fixture whose setup and teardown overrides only pass through to the TestCase base class;
 * its one test is ignored, so runs report it as skipped.
 */
using NUnit.Framework;
using Calbelia.Testing;

namespace Calbelia.StreamPoint.Source.Engine
{
	[TestFixture]
    public class SystemEngineTest : TestCase
	{
		[TestFixtureSetUp]
        override public void FixtureSetUp()
		{
			// Calling the base keeps TestCase's shared fixture setup running for this class.
			base.FixtureSetUp();
		}
	
		[TestFixtureTearDown]
        override public void FixtureTearDown()
		{
			base.FixtureTearDown();
		}
		
		[SetUp]
        override public void SetUp()
		{
			base.SetUp();
		}

		[TearDown]
        override public void TearDown()
		{
			base.TearDown();
		}

		[Test]
        [Ignore("No tests implemented in this module yet")]
        public void Hooked()
		{
		}
	}
}
