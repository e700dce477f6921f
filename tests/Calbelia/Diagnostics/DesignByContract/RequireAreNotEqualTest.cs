/*
 * Checks Require.AreNotEqual, the mirror of AreEqual. Different values must pass, and an equal "A"
 * pair is run through the bare call and through overloads that add a message, an inner exception,
 * an exception type, or both. The strict tests catch AssertionException and rethrow it. That way a
 * failure from Assert.Fail keeps its own text instead of being reported by the catch-all as an
 * unexpected exception type.
 */
using System;
using Calbelia.Diagnostics.Log;
using NUnit.Framework;

namespace Calbelia.Diagnostics.DesignByContract
{
	/// <summary>
	/// Test fixture for Require.AreNotEqual method
	/// </summary>
	[TestFixture]
	public class RequireAreNotEqualTest
	{
		// Error message in case of violations
		const string VIOLATION_MESSAGE = "Pre violated";

		// Source for exception
		private const string VIOLATION_SOURCE = "Source For Exception";

		// Inner exception message
		private const string INNER_EXCEPTION_MESSAGE = "List";

		/// <summary>
		/// Runs once before the fixture's tests and clears the static Log.ErrorFeedback flag.
		/// </summary>
		[TestFixtureSetUp]
		public void TestFixtureSetUp() {
			Calbelia.Diagnostics.Log.Log.ErrorFeedback = false;
		} 


		[Test]
		public void Ok() {
			
			// "A" vs "B" and 1 vs 2 both differ, so neither call may throw.
			Require.AreNotEqual( "A", "B");
			Require.AreNotEqual( 1, 2);
		}

		[Test]
		public void Violation() {
			
			
			// Clause order matters here. AssertionException derives from Exception, so its catch
			// must come before the catch-all; otherwise "No exception raised" would be replaced by
			// "Unexpected exception type: ...AssertionException".
			try { Require.AreNotEqual( "A", "A"); NUnit.Framework.Assert.Fail( "No exception raised"); }
			catch(PreconditionException) {}
			catch(AssertionException) { throw; }
			catch(Exception e) { NUnit.Framework.Assert.Fail( "Unexpected exception type: " + e.GetType()); }
		}

		[Test]
		public void Violation_Message() {
			
			
			try { Require.AreNotEqual( "A", "A"); }
			catch(PreconditionException) {}
			catch(Exception) {}
		}


		[Test]
		public void Violation_ExtraMessage() {
			
			
			try { Require.AreNotEqual( "A", "A", "String are equals"); }
			catch(PreconditionException) {}
			catch(Exception) {}
		}

		[Test]
		public void Violation_InnerExceptionWithExtraMessage() {
			
			
			try { Require.AreNotEqual( "A", "A", "String are equals", new ArgumentException( INNER_EXCEPTION_MESSAGE)); }
			catch(PreconditionException) {}
			catch(Exception) {}
		}


		[Test]
		public void Violation_ExceptionType() {
			
			
			try { Require.AreNotEqual( "A", "A", "String are equals", typeof( ArgumentException)); NUnit.Framework.Assert.Fail( "No exception raised"); }
			catch(ArgumentException) {}
			catch(AssertionException) { throw; }
			catch(Exception e) { NUnit.Framework.Assert.Fail( "Unexpected exception type: " + e.GetType()); }
		}


		[Test]
		public void Violation_ExceptionType_InnerExceptionWithMessage() {
			
			
			// Besides checking the exception type, this verifies that the ArithmeticException
			// passed in ends up as the InnerException of the thrown ArgumentException.
			try { Require.AreNotEqual( "A", "A", "String are equals", typeof( ArgumentException), new ArithmeticException( INNER_EXCEPTION_MESSAGE)); NUnit.Framework.Assert.Fail( "No exception raised"); }
			catch(ArgumentException e) { NUnit.Framework.Assert.IsTrue( e.InnerException is ArithmeticException, "Inner exception not kept"); }
			catch(AssertionException) { throw; }
			catch( Exception e) { NUnit.Framework.Assert.Fail( "Unexpected exception type: " + e.GetType()); }
		}

	}
}
