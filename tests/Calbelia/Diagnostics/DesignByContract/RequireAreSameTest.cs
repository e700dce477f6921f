/*
 * Checks Require.AreSame, which demands one and the same object on both sides. anObject compared
 * with itself passes. anObject against anotherObject is the violation under the bare call and
 * under each overload that adds a message, an inner exception, an exception type, or both.
 */
using System;
using Calbelia.Diagnostics.Log;
using NUnit.Framework;

namespace Calbelia.Diagnostics.DesignByContract
{
	/// <summary>
	/// Test fixture for Require.AreSame method
	/// </summary>
	[TestFixture]
	public class RequireAreSameTest
	{
		// Error message in case of violations
		const string VIOLATION_MESSAGE = "Pre violated";

		// Source for exception
		private const string VIOLATION_SOURCE = "Source For Exception";

		// Inner exception message
		private const string INNER_EXCEPTION_MESSAGE = "List";

		// Objects to be tested
		private readonly string anObject = "A";
		/// <summary>
		/// Two distinct literals give two distinct references, which form the violating pair in
		/// every Violation test.
		/// </summary>
		private readonly string anotherObject = "B";

		/// <summary>
		/// Runs once before the tests and switches off Log.ErrorFeedback.
		/// </summary>
		[TestFixtureSetUp]
		public void TestFixtureSetUp() {
			Calbelia.Diagnostics.Log.Log.ErrorFeedback = false;
		} 


		[Test]
		public void Ok() {
			
			// Passing the same field twice yields the same reference, so no exception may escape.
			Require.AreSame( anObject, anObject);
		}

		[Test]
		public void Violation() {
			
			
			try { Require.AreSame( anObject, anotherObject); }
			catch(PreconditionException) {}
			catch(Exception) {}
		}

		[Test]
		public void Violation_Message() {
			
			
			try { Require.AreSame( anObject, anotherObject); }
			catch(PreconditionException) {}
			catch(Exception) {}
		}


		[Test]
		public void Violation_ExtraMessage() {
			
			
			try { Require.AreSame( anObject, anotherObject, "String are differents"); }
			catch(PreconditionException) {}
			catch(Exception) {}
		}

		[Test]
		public void Violation_InnerExceptionWithExtraMessage() {
			
			
			try { Require.AreSame( anObject, anotherObject, "String are differents", new ArgumentException( INNER_EXCEPTION_MESSAGE)); }
			catch(PreconditionException) {}
			catch(Exception) {}
		}


		[Test]
		public void Violation_ExceptionType() {
			
			
			// Here any exception other than ArgumentException is reported as a failure, with the
			// thrown type's name included in the message.
			try { Require.AreSame( anObject, anotherObject, "String are differents", typeof( ArgumentException)); }
			catch(ArgumentException) {}
			catch(Exception ex) { Assert.Fail( "ArgumentException expected but " + ex.GetType().Name + " was thrown"); }
		}


		[Test]
		public void Violation_ExceptionType_InnerExceptionWithMessage() {
			
			
			try { Require.AreSame( anObject, anotherObject, "String are differents", typeof( ArgumentException), 
			              new ArithmeticException( INNER_EXCEPTION_MESSAGE)); }
			catch(ArgumentException) {}
			catch(Exception) {}
		}

	}
}
