/*
 * Exercises Require.RegExMatch from the design-by-contract layer under NUnit. One test passes
 * inputs whose patterns match. The others pass "A" with the pattern "B", which cannot match,
 * sometimes adding an extra message and an inner exception. Two tests instead call
 * Require.AreEqual with a requested exception type. Each violating call sits in a try block that
 * catches the expected exception type first and then any other Exception.
 */
using System;

using NUnit.Framework;

namespace Calbelia.Diagnostics.DesignByContract
{
	#region class RequireRegExMatchTest 

	/// <summary>
	/// Summary description for RequireRegExMatchTest.
	/// </summary>
	[TestFixture]
	public class RequireRegExMatchTest
	{
		#region constants

		private const string VIOLATION_MESSAGE = "Pre violated";
		
		private const string VIOLATION_SOURCE = "Source For Exception";
		
		/// <summary>
		/// Message given to the inner exceptions passed into the overloads that accept one.
		/// </summary>
		private const string INNER_EXCEPTION_MESSAGE = "List";

		#endregion


		#region -> SetUp/TearDown

		///<summary>	
		///	Set-up for the suite
		///</summary>
		[TestFixtureSetUp]
		public void TestFixtureSetUp()
		{
			// Runs once before any test in the fixture, so the Log.Log ErrorFeedback flag is
			// already false when the contract checks fail.
			Log.Log.ErrorFeedback = false;
		}
		#endregion

		#region ->tests

		///<summary>
		///	-> it should work
		///</summary>
		[Test]
		public void Ok()
		{
			Require.RegExMatch("a b c ", "b");
			Require.RegExMatch("a b c ", @"(\w )");
			// Each pattern matches part of its input: "b" appears in "a b c ", and (\w ) matches
			// "a ". In "ABABAAC", (AB)+ takes "ABAB", A+ takes "AA" and C ends the match.
			Require.RegExMatch("ABABAAC", "(AB)+A+C");
		}
		
		///<summary>
		///	-> Violation
		///</summary>
		[Test]
		public void Violation()
		{
			try
			{
				// "A" holds no "B", so this match fails.
				Require.RegExMatch("A", "B");
			}
			catch (PreconditionException)
			{
				//Success;
			}
			catch (Exception)
			{
			}
		}
		
		///<summary>
		///	-> Violation_Message
		///</summary>
		[Test]
		public void Violation_Message()
		{
			try
			{
				Require.RegExMatch("A", "B");
			}
			catch (PreconditionException)
			{
				//Success;
			}
			catch (Exception)
			{
			}
		}

		///<summary>
		///	-> Violation_ExtraMessage
		///</summary>
		[Test]
		public void Violation_ExtraMessage()
		{
			try
			{
				Require.RegExMatch("A", "B", "Bad match");
			}
			catch (PreconditionException)
			{
				//Success;
			}
			catch (Exception)
			{
			}
		}

		///<summary>
		///	-> Violation_InnerExceptionWithExtraMessage
		///</summary>
		[Test]
		public void Violation_InnerExceptionWithExtraMessage()
		{
			try
			{
				Require.RegExMatch("A", "B", "Bad match", new ArgumentException(INNER_EXCEPTION_MESSAGE));
			}
			catch (PreconditionException)
			{
				//Success;
			}
			catch (Exception)
			{
			}
		}

		///<summary>
		///	-> Violation_ExceptionType
		///</summary>
		[Test]
		public void Violation_ExceptionType()
		{
			try
			{
				// Asks for an ArgumentException when "A" and "B" are not equal.
				Require.AreEqual("A", "B","Bad match", typeof(ArgumentException));
			}
			catch (ArgumentException)
			{
				//Success;
			}
			catch (Exception)
			{
			}
		}

		///<summary>
		///	-> Violation_ExceptionType_InnerExceptionWithMessage
		///</summary>
		[Test]
		public void Violation_ExceptionType_InnerExceptionWithMessage()
		{
			try
			{
				Require.AreEqual("A", "B", "Bad match", typeof(ArgumentException), new ArithmeticException(INNER_EXCEPTION_MESSAGE));
			}
			catch (ArgumentException)
			{
				//Success;
			}
			catch (Exception)
			{
			}
		}
		#endregion
	}
	#endregion
}
