/*
 * Checks Require.Implies(p, q), logical implication, which holds unless p is true and q is false.
 * The Ok test covers two combinations that hold. Each violation test uses true, false, first with
 * the bare call and then with overloads that add a message, an inner exception, an exception type,
 * or both.
 */
using System;
using Calbelia.Diagnostics.Log;
using NUnit.Framework;

namespace Calbelia.Diagnostics.DesignByContract
{
	/// <summary>
	/// Test fixture for Require.Implies method
	/// </summary>
	[TestFixture]
	public class RequireImpliesTest
	{
		// Error message in case of violations
		const string VIOLATION_MESSAGE = "Pre violated";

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
			
			Require.Implies( true, true);
			// A false premise makes the implication hold whatever the conclusion is.
			Require.Implies( false, true);
		}

		[Test]
		public void Violation() {
			
			
			// true implies false is the violating combination; the default exception is
			// PreconditionException.
			try { Require.Implies( true, false); }
			catch(PreconditionException) {}
			catch(Exception) {}
		}

		[Test]
		public void Violation_Message() {
			
			
			try { Require.Implies( true, false ); }
			catch(PreconditionException) {}
			catch(Exception) {}
		}


		[Test]
		public void Violation_ExtraMessage() {
			
			
			try { Require.Implies( true, false,  "Bad implication"); }
			catch(PreconditionException) {}
			catch(Exception) {}
		}

		[Test]
		public void Violation_InnerExceptionWithExtraMessage() {
			
			
			try { Require.Implies( true, false, "Bad implication", new ArgumentException( INNER_EXCEPTION_MESSAGE)); }
			catch(PreconditionException) {}
			catch(Exception) {}
		}


		[Test]
		public void Violation_ExceptionType() {
			
			
			// If nothing is thrown, Assert.Fail raises AssertionException; the catch-all catches
			// it and fails again, so a missing throw still fails the test.
			try { Require.Implies( true, false, "Bad implication", typeof( ArgumentException)); Assert.Fail( "ArgumentException expected"); }
			catch(ArgumentException) {}
			catch(Exception) { Assert.Fail( "ArgumentException expected"); }
		}


		[Test]
		public void Violation_ExceptionType_InnerExceptionWithMessage() {
			
			
			try { Require.Implies( true, false, "Bad implication", typeof( ArgumentException), 
			              new ArithmeticException( INNER_EXCEPTION_MESSAGE)); }
			catch(ArgumentException) {}
			catch(Exception) {}
		}
	}
}
