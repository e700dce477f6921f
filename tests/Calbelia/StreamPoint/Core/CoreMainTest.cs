/*
 * NUnit fixture for the core module whose setup and teardown overrides only call the TestCase base
 * hooks; its single test is ignored and has no body.
 */
using NUnit.Framework;
using Calbelia.Testing;

namespace Calbelia.StreamPoint.Core
{
	[TestFixture]
	public class CoreMainTest : TestCase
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
		[NUnit.Framework.Ignore("No tests implemented in this module yet")]
		public void Hooked()
		{
		}
	}
}
