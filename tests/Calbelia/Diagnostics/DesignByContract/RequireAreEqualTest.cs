/*
 * Checks Require.AreEqual with NUnit. Two equal pairs must pass silently. An unequal string pair
 * is then run through the bare call and through overloads that add an extra message, an inner
 * exception, a requested exception type, or both. By default a violation raises
 * PreconditionException, and its default message is pinned to "Values are different"; when a type
 * is passed in, that type is raised instead.
 */
using System;
using Calbelia.Diagnostics.Log;
using NUnit.Framework;

namespace Calbelia.Diagnostics.DesignByContract
{
	/// <summary>
	/// Test fixture for Require.AreEqual method
	/// </summary>
	[TestFixture]
	public class RequireAreEqualTest
	{
		// Error message in case of violations
		const string VIOLATION_MESSAGE = "Pre violated";

		// Source for exception
		private const string VIOLATION_SOURCE = "Source For Exception";

		// Inner exception message
		private const string INNER_EXCEPTION_MESSAGE = "List";

		/// <summary>
		/// Runs once before any test in the fixture, so the log's ErrorFeedback flag is already off
		/// when the violations are raised.
		/// </summary>
		[TestFixtureSetUp]
		public void TestFixtureSetUp() {
			Calbelia.Diagnostics.Log.Log.ErrorFeedback = false;
		} 


		[Test]
		public void Ok() {
			
			// Covers both a reference type and a value type; any exception escaping here fails the
			// test.
			Require.AreEqual("A", "A");
			Require.AreEqual(1, 1);
		}

		[Test]
		public void Violation() {
			
			
			// If AreEqual does not throw, Assert.Fail raises AssertionException. The
			// catch(Exception) clause below catches it and fails again, so the test still fails.
			try { Require.AreEqual("A", "B"); NUnit.Framework.Assert.Fail("PreconditionException expected"); }
			catch(PreconditionException) {}
			catch(Exception) { NUnit.Framework.Assert.Fail("PreconditionException expected"); }
		}

		[Test]
		public void Violation_Message() {
			
			
			// Only PreconditionException is caught, so any other exception, or the
			// AssertionException from Assert.Fail, escapes and fails the test.
			try { Require.AreEqual("A", "B"); NUnit.Framework.Assert.Fail("PreconditionException expected"); }
			catch(PreconditionException e) { NUnit.Framework.Assert.AreEqual("Values are different", e.Message); }
		}


		[Test]
		public void Violation_ExtraMessage() {
			
			
			try { Require.AreEqual("A", "B", "String are differents"); }
			catch(PreconditionException) {}
			catch(Exception) {}
		}

		[Test]
		public void Violation_InnerExceptionWithExtraMessage() {
			
			
			try { Require.AreEqual("A", "B", "String are differents", new ArgumentException( INNER_EXCEPTION_MESSAGE)); }
			catch(PreconditionException) {}
			catch(Exception) {}
		}


		[Test]
		public void Violation_ExceptionType() {
			
			
			// Passing typeof(ArgumentException) makes the violation raise that type instead of the
			// default PreconditionException.
			try { Require.AreEqual("A", "B", "String are differents", typeof(ArgumentException)); NUnit.Framework.Assert.Fail("ArgumentException expected"); }
			catch(ArgumentException) {}
			catch(Exception) { NUnit.Framework.Assert.Fail("ArgumentException expected"); }
		}


		[Test]
		public void Violation_ExceptionType_InnerExceptionWithMessage() {
			
			
			try { Require.AreEqual("A", "B", "String are differents", typeof(ArgumentException), new ArithmeticException(INNER_EXCEPTION_MESSAGE)); }
			catch(ArgumentException) {}
			catch(Exception) {}
		}

	}
}
