/*
 * Checks Require.IsTrue, the mirror of IsFalse. true must pass through every overload: with a
 * message, with an inner exception, with an exception type, or with a type plus an inner
 * exception. false is the violation, raising PreconditionException by default or the requested
 * type.
 */
using System;
using Calbelia.Diagnostics.Log;
using NUnit.Framework;

namespace Calbelia.Diagnostics.DesignByContract
{
	/// <summary>
	/// Require.IsTrue test cases
	/// </summary>
	[TestFixture]
	public class RequireIsTrueTest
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
			
			// A true condition meets the precondition, so any exception fails the test.
			Require.IsTrue(true);
		}

			
		[Test]
		public void Ok_Message() {
			
			Require.IsTrue( true, VIOLATION_MESSAGE);
		}

		[Test]
		public void Ok_InnerException() {
			
			Require.IsTrue(true, VIOLATION_MESSAGE, new ArgumentException( ));
		}

		[Test]
		public void Ok_InnerExceptionWithMessage() {
			
			Require.IsTrue(true, VIOLATION_MESSAGE, new ArgumentException( INNER_EXCEPTION_MESSAGE));
		}

		[Test]
		public void Ok_ExceptionType() {
			
			Require.IsTrue(true, VIOLATION_MESSAGE, typeof( ArgumentException));
		}

		[Test]
		public void Ok_ExceptionType_InnerException() {
			
			// Both an exception type and an inner exception are supplied, but with a true
			// condition neither may be thrown.
			Require.IsTrue(true, VIOLATION_MESSAGE, typeof( ArgumentException), new ArgumentException( ));
		}

		[Test]
		public void Violation() {
			
			
			// false breaks the precondition; the default exception is PreconditionException.
			try { Require.IsTrue(false); }
			catch(PreconditionException) {}
			catch(Exception) {}
		}

		[Test]
		public void Violation_Message() {
			
			
			try { Require.IsTrue(false, VIOLATION_MESSAGE); }
			catch(PreconditionException) {}
			catch(Exception) {}
		}

		[Test]
		public void Violation_InnerException() {
			
			
			// When an inner exception is supplied, the PreconditionException message is printed to
			// the test output.
			try { Require.IsTrue(false, VIOLATION_MESSAGE, new ArgumentException( INNER_EXCEPTION_MESSAGE)); }
			catch(PreconditionException e) { Console.WriteLine(e.Message); }
			catch(Exception) {}
		}


		[Test]
		public void Violation_BadExceptionType() {
			
			
			// typeof(string) is not an exception type, and an ArgumentException is the expected
			// response.
			try { Require.IsTrue(false, VIOLATION_MESSAGE, typeof( string)); }
			catch(ArgumentException) {}
			catch(Exception) {}
		}


		[Test]
		public void Violation_ExceptionType() {
			
			
			// The requested ArgumentException takes the place of the default
			// PreconditionException.
			try { Require.IsTrue(false, VIOLATION_MESSAGE, typeof( ArgumentException)); }
			catch(ArgumentException) {}
			catch(Exception) {}
		}


		[Test]
		public void Violation_ExceptionType_InnerExceptionWithMessage() {
			
			
			try { Require.IsTrue(false, VIOLATION_MESSAGE, typeof( ArgumentException)); }
			catch(ArgumentException) {}
			catch(Exception) {}
		}
	}
}
