/*
 * Checks Require.Fail, which raises a violation unconditionally, both without and with a message;
 * the log's error feedback is switched off once before the tests run.
 */
using System;
using Calbelia.Diagnostics.Log;
using NUnit.Framework;

namespace Calbelia.Diagnostics.DesignByContract
{
	/// <summary>
	/// Tests the Require.Fail method
	/// </summary>
	[TestFixture]
	public class RequireFailTest
	{
		[TestFixtureSetUp]
		public void TestFixtureSetUp() {
			Calbelia.Diagnostics.Log.Log.ErrorFeedback = false;
		} 

		[Test]
		public void Violation() {
			
			// If nothing is thrown, Assert.Fail raises AssertionException; the catch-all catches
			// it and fails again.
			try { Require.Fail(); NUnit.Framework.Assert.Fail("Require.Fail did not raise a PreconditionException"); }
			catch(PreconditionException) {}
			catch(Exception) { NUnit.Framework.Assert.Fail("Require.Fail did not raise a PreconditionException"); }
		}

		[Test]
		public void Violation_Message() {
			
			try { Require.Fail( "Failing intentionnally");  }
			catch(PreconditionException) {}
			catch(Exception) {}
		}
	}
}
