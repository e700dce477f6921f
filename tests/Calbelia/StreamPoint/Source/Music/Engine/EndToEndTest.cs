/*
 * End-to-end fixture in the "EndToEnd" category, with lifecycle hooks that only pass through to
 * the TestCase base. It defines no tests, so running the category does nothing here beyond setup
 * and teardown.
 */
using NUnit.Framework;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Music.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
	/// <summary>
	/// Summary description for EndToEndTest.
	/// </summary>
	[TestFixture]
	[Category("EndToEnd")]
    public class EndToEndTest: TestCase {
        private const int RepetitionCount = 10;
        private const int Delay = 10000;
        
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
    }
}
