/*
 * Smoke tests that Log's MethodEntry, MethodExit and trace methods accept no arguments, empty
 * arrays, nulls and mixed value types without throwing. Nothing is asserted about what gets
 * written. Error feedback is switched off once for the fixture.
 */
using Calbelia.Security.Cryptography;
using Calbelia.Profile;
using Calbelia.ExtensionInterface;

using NUnit.Framework;

namespace Calbelia.Diagnostics.Log
{
	[TestFixture]
	public class LogTraceTest
	{
		/// <summary>
		/// Runs when NUnit constructs the fixture, which happens before TesFixtureSetUp sets
		/// ErrorFeedback to false.
		/// </summary>
		public LogTraceTest()
		{
			Log log = new Log();
			log.MethodEntry();
		}

		[TestFixtureSetUp]
		public void TesFixtureSetUp()
		{
			Log.ErrorFeedback = false;
		}
		
		[SetUp]
		public void SetUp()
		{
		}

		[TearDown]
		public void TearDown()
		{
		}



		[Test]
		public void CtorNullPath()
		{
			Log log = new Log();
			Assert.IsNotNull(log);
		}


		[Test]
		public void MethodEntryTest()
		{
			Log log = new Log();
			object parameter = null;

			// Each call below varies the argument list: none, a lone null, empty, ints, nulls
			// mixed with values, strings and booleans; passing means no exception.
			log.MethodEntry();
			log.MethodEntry(new object[]{parameter});
			log.MethodEntry(new object[] {});
			log.MethodEntry(new object[]{1});
			log.MethodEntry(new object[]{1, 2});
			log.MethodEntry(new object[]{null, null, 1});
			log.MethodEntry(new string[] {"1", "2"});
			log.MethodEntry(new object[]{"1"});
			log.MethodEntry(new object[]{1, ""});
			log.MethodEntry(new object[]{1});
			log.MethodEntry(new object[]{1, 2});
			log.MethodEntry(new object[]{1, null});
			log.MethodEntry(new object[] {true, 2, null, "test"});
			log.MethodEntry(new object[] {true});
		}

		[Test]
		public void MethodExitTest()
		{
			Log log = new Log();
			object parameter = null;
			string ret = "ret";

			log.MethodExit();
			log.MethodExit(new object[] {});
			// Return values of several kinds, including null, are passed to MethodExit.
			log.MethodExit(1);
			log.MethodExit(true);
			log.MethodExit(parameter);
			log.MethodExit(ret);

			MethodExitTestWithReturnValue();
		}

		/// <summary>
		/// Calls MethodExit from inside a method that really returns a string, with and without a
		/// value.
		/// </summary>
		string MethodExitTestWithReturnValue()
		{
			Log log = new Log();
			log.MethodExit("a");
			log.MethodExit();

			return "test";
		}

		public void TracesTest()
		{
			Log log = new Log();
			log.Info("");
			log.Warning((string) null);
			log.Warning("hello");
			log.Verbose(1.ToString());
			log.Error(true.ToString());
		}

	}
}
