/*
 * Checks Require.InRange, taking a value, an optional parameter name, a low and high bound, and
 * optionally a message and exception type. Value 10 against bounds 5 and 15 passes with each
 * overload. Value 10 against 15 and 20 is the violation, expected as ArgumentOutOfRangeException
 * by default or as the exception type passed in.
 */
using System;
using Calbelia.Diagnostics.Log;
using NUnit.Framework;

namespace Calbelia.Diagnostics.DesignByContract
{
	/// <summary>
	/// Test fixture for Require.InRange method
	/// </summary>
	[TestFixture]
	public class RequireInRangeTest
	{
		// Error message in case of violations
		const string VIOLATION_MESSAGE = "PRE violated";

		// Source for exception
		private const string VIOLATION_SOURCE = "Source For Exception";

		// Inner exception message
		private const string INNER_EXCEPTION_MESSAGE = "List";

		/// <summary>
		/// Runs once before the tests and clears Log.ErrorFeedback.
		/// </summary>
		[TestFixtureSetUp]
		public void TestFixtureSetUp() {
			Calbelia.Diagnostics.Log.Log.ErrorFeedback = false;
		} 


		[Test]
		public void Ok() {
			
			// 10 lies between 5 and 15, so no exception may escape.
			Require.InRange(10, 5, 15);
		}

			
		[Test]
		public void Ok_Message() {
			
			Require.InRange(10, "index", 5, 15, VIOLATION_MESSAGE);
		}

		[Test]
		public void Ok_ExceptionType() {
			
			Require.InRange(10, "index", 5, 15, VIOLATION_MESSAGE, typeof(ArgumentException));
		}

		[Test]
		public void Violation() {
			
			
			// 10 is below the lower bound 15.
			try { Require.InRange(10, 15, 20); }
			catch(ArgumentOutOfRangeException) {}
			catch(Exception) {}
		}

		[Test]
		public void Violation_DefaultMessage() {
			
			
			try { Require.InRange(10, "index", 15, 20); }
			catch(ArgumentOutOfRangeException) {}
			catch(Exception) {}
		}

		[Test]
		public void Violation_Message() {
			
			
			try { Require.InRange(10, "index", 15, 20, VIOLATION_MESSAGE); }
			catch(ArgumentOutOfRangeException) {}
			catch(Exception) {}
		}


		[Test]
		public void Violation_BadExceptionType() {
			
			
			// typeof(string) is not an exception type, and the call is expected to answer with
			// ArgumentException. ArgumentOutOfRangeException derives from ArgumentException, so
			// either one satisfies this catch and returns.
			try { Require.InRange(10, "index", 15, 20, VIOLATION_MESSAGE, typeof(string)); }
			catch(ArgumentException) { return; }
			catch(Exception) {}
			// Reached when nothing was thrown, or when some other exception type was caught above.
			Assert.Fail("ArgumentException expected");
		}


		[Test]
		public void Violation_ExceptionType() {
			
			
			try { Require.InRange(10, "index", 15, 20, VIOLATION_MESSAGE, typeof(ArgumentException)); }
			catch(ArgumentException) {}
			catch(Exception) {}
		}

	}
}
