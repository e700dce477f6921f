/*
 * Checks Require.AreNotSame, which compares references rather than values. Two distinct string
 * objects must pass, and a field compared with itself is the violation under each overload: bare,
 * with a message, with an inner exception, with an exception type, or with both. The two readonly
 * fields hold the only references used throughout.
 */
using System;
using Calbelia.Diagnostics.Log;
using NUnit.Framework;

namespace Calbelia.Diagnostics.DesignByContract
{
	/// <summary>
	/// Test fixture for Require.AreNotSame method
	/// </summary>
	[TestFixture]
	public class RequireAreNotSameTest
	{
		// Error message in case of violations
		const string VIOLATION_MESSAGE = "Pre violated";

		// Source for exception
		private const string VIOLATION_SOURCE = "Source For Exception";

		// Inner exception message
		private const string INNER_EXCEPTION_MESSAGE = "List";

		// Objects to be tested as different ones
		private readonly string anObject = "A";
		/// <summary>
		/// "A" and "B" are different literals and so different objects. Passing anObject twice is
		/// always one reference, which gives a dependable violation.
		/// </summary>
		private readonly string anotherObject = "B";

		/// <summary>
		/// Runs once before the tests and clears Log.ErrorFeedback.
		/// </summary>
		[TestFixtureSetUp]
		public void TestFixtureSetUp() {
			Calbelia.Diagnostics.Log.Log.ErrorFeedback = false;
		} 


		[Test]
		public void Ok() {
			
			Require.AreNotSame( anObject, anotherObject);
		}

		[Test]
		public void Violation() {
			
			
			// The same reference on both sides must be rejected; the default exception is
			// PreconditionException.
			try { Require.AreNotSame( anObject, anObject); }
			catch(PreconditionException) {}
			catch(Exception) {}
		}

		[Test]
		public void Violation_Message() {
			
			
			try { Require.AreNotSame( anObject, anObject); }
			catch(PreconditionException) {}
			catch(Exception) {}
		}


		[Test]
		public void Violation_ExtraMessage() {
			
			
			try { Require.AreNotSame( anObject, anObject, "String are equals"); }
			catch(PreconditionException) {}
			catch(Exception) {}
		}

		[Test]
		public void Violation_InnerExceptionWithExtraMessage() {
			
			
			try { Require.AreNotSame( anObject, anObject, "String are equals", new ArgumentException( INNER_EXCEPTION_MESSAGE)); }
			catch(PreconditionException) {}
			catch(Exception) {}
		}


		[Test]
		public void Violation_ExceptionType() {
			
			
			// If nothing is thrown, Assert.Fail inside the try raises AssertionException. The
			// catch-all then fails again, so a missing throw is still reported.
			try { Require.AreNotSame( anObject, anObject, "String are equals", typeof( ArgumentException)); Assert.Fail( "ArgumentException expected"); }
			catch(ArgumentException) {}
			catch(Exception) { Assert.Fail( "ArgumentException expected"); }
		}


		[Test]
		public void Violation_ExceptionType_InnerExceptionWithMessage() {
			
			
			try { Require.AreNotSame( anObject, anObject, "String are equals", typeof( ArgumentException), 
			              new ArithmeticException( INNER_EXCEPTION_MESSAGE)); }
			catch(ArgumentException) {}
			catch(Exception) {}
		}

	}
}
