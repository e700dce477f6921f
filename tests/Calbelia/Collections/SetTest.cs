/*
 * NUnit fixtures pin down the behaviour of two collection types. Set is checked for
 * order-independent value equality through Equals, == and !=, and for its brace-wrapped ToString.
 * StringSet is checked for membership, duplicate-free adding, removal, cloning, null-aware
 * equality operators, union, intersection, combination and wholesale replacement. StringSetTest
 * keeps one StringSet in a field that its tests read or mutate, so SetUp rebuilds it before each
 * test. Both fixtures set the static Log.ErrorFeedback flag to false once before their tests run.
 */
using System;
using System.Collections;
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.Diagnostics.Log;
using NUnit.Framework;
using Assert = NUnit.Framework.Assert;

namespace Calbelia.Collections
{
	/// <summary>
	/// Each test here builds fresh Set instances, so no state carries over between tests.
	/// </summary>
	[TestFixture]
	public class SetTest
	{
		[TestFixtureSetUp]
		public void TesFixtureSetUp()
		{
			Log.ErrorFeedback = false; // for 'PreconditionException' tests
		}

		[Test]
		public void EqualsEmpty()
		{
			// expected values
			Set expectedSet = new Set();
			// AreEqual goes through Equals while the next line goes through the overloaded ==, so
			// both paths must agree that two distinct empty instances are equal.
			Assert.AreEqual(expectedSet, new Set(), "Empty set equality issue");
			Assert.IsTrue(expectedSet == new Set(), "Empty set equality operator issue");
		}

		[Test]
		 public void NonEqualsOneItemSets()
		{
			// expected values
			Set expectedSet = new Set();
			expectedSet.Add("One");

			// Inequality
			Set set = new Set();
			set.Add("Two");
			Assert.IsFalse(expectedSet.Equals(set), "One item set equality issue");
			// != must give the opposite of Equals: sets holding one differing element give false
			// for Equals and true here.
			Assert.IsTrue(expectedSet != set, "Empty set inequality operator issue");
		}

		[Test]
		public void EqualsOneItemSets()
		{
			// expected values
			Set expectedSet = new Set();
			expectedSet.Add("One");

			// equality
			Set set = new Set();
			set.Add("One");
			Assert.AreEqual(expectedSet, set, "One item set equality issue");
			Assert.IsTrue(expectedSet == set, "One item set equality operator issue");
		}

		[Test]
		public void NonEqualsTwoItemsSet()
		{
			Set expectedSet = new Set();
			expectedSet.Add("One");
			expectedSet.Add("Two");

			// Inequality
			Set set = new Set();
			set.Add("Two");
			set.Add("Three");
			Assert.IsFalse(expectedSet.Equals(set), "Two items set equality issue");
			Assert.IsTrue(expectedSet != set, "Two items inequality operator issue");
		}

		[Test]
        public void EqualsTwoItemsSet()
		{
			Set expectedSet = new Set();
			expectedSet.Add("One");
			expectedSet.Add("Two");

			// Equality
			Set set = new Set();
			// Items are added in the reverse order from expectedSet, so equality must ignore
			// insertion order: {One, Two} equals {Two, One}.
			set.Add("Two");
			set.Add("One");
			Assert.AreEqual(expectedSet, set, "Two items set equality issue");
			Assert.IsTrue(expectedSet == set, "Two items set equality operator issue");
		}

		[Test]
		public void ToStringEmtpySet()
		{ 
			Set set = new Set();
			// An empty set prints as a bare pair of braces with no separator inside.
			Assert.AreEqual("{}", set.ToString(), "Emtpy set ToString issue");
		}

		[Test]
		public void ToStringOneItemSet()
		{
			Set set = new Set();
			set.Add("One");
			
			Assert.AreEqual("{One}", set.ToString(), "One item set ToString issue");
		}

		[Test]
		public void ToStringTwoItemsSet()
		{
			Set set = new Set();
			set.Add("One");
			set.Add("Two");
			
			// Elements are joined with a comma and a space inside the braces.
			Assert.AreEqual("{One, Two}", set.ToString(), "Two items set ToString issue");
		}
	}

	[TestFixture]
	public class StringSetTest
	{
		/// <summary>
		/// One instance lives for the whole fixture, and tests such as Remove and Set change it, so
		/// SetUp clears and refills it before every test to keep the starting count at four.
		/// </summary>
		private StringSet m_firstNames = new StringSet();

		/* Setup/Teardown *******************************************************/

		[TestFixtureSetUp]
		public void TesFixtureSetUp()
		{
			Log.ErrorFeedback = false; // for 'PreconditionException' tests
		}

		[SetUp]
		public void SetUp()
		{
			m_firstNames.Clear();
			m_firstNames.Add("JEROME");
			m_firstNames.Add("THIERRY");
			m_firstNames.Add("PIERRE");
			m_firstNames.Add("PATRICK");
		}

		[TearDown]
		public void TearDown()
		{
		}


		/* Tests ****************************************************************/

		[Test]
		public void TestInit()
		{
			Assert.AreEqual(4, m_firstNames.Count);
			Assert.IsTrue(m_firstNames.Contains("JEROME"));
			Assert.IsTrue(m_firstNames.Contains("THIERRY"));
			Assert.IsTrue(m_firstNames.Contains("PIERRE"));
			Assert.IsTrue(m_firstNames.Contains("PATRICK"));
			Assert.IsFalse(m_firstNames.Contains("ROGER"));
			Assert.IsFalse(m_firstNames.Contains("PAT"));
			// The four strings were added in a different order yet print in ascending alphabetical
			// order, joined by ", " and without the braces that Set.ToString adds, so this expects
			// StringSet's ToString to sort its output.
			Assert.AreEqual("JEROME, PATRICK, PIERRE, THIERRY", m_firstNames.ToString());
		}

		[Test]
		public void TestAddExistingElement()
		{
			// Adding a string already present leaves Count at 4, so Add ignores duplicates rather
			// than failing.
			m_firstNames.Add("THIERRY");
			Assert.AreEqual(4, m_firstNames.Count);
		}

		[Test]
		public void TestRemoveExistingElement()
		{
			m_firstNames.Remove("PIERRE");
			Assert.IsFalse(m_firstNames.Contains("PIERRE"));
			Assert.AreEqual(3, m_firstNames.Count);
		}

		[Test]
		[ExpectedException (typeof (PreconditionException))]
		public void TestRemoveUnexistingElement()
		{
			// Removing a string that is not in the set breaks a precondition and must throw
			// PreconditionException rather than being ignored.
			m_firstNames.Remove("LIONEL");
		}

		[Test]
		public void TestClone()
		{
			// Clone returns a StringSet directly, so no cast is needed; only count and membership
			// are checked.
			StringSet clone = m_firstNames.Clone();
			Assert.AreEqual(4, clone.Count);
			Assert.IsTrue(clone.Contains("JEROME"));
			Assert.IsTrue(clone.Contains("THIERRY"));
			Assert.IsTrue(clone.Contains("PIERRE"));
			Assert.IsTrue(clone.Contains("PATRICK"));
		}

		[Test]
		public void TestEqualsNotNull()
		{
			StringSet clone = m_firstNames.Clone();
			// The clone and the original are different instances, so this passes only if ==
			// compares contents rather than references.
			Assert.IsTrue(clone == m_firstNames);
			Assert.IsTrue(clone.Equals(m_firstNames));
		}

		[Test]
		public void TestEqualsNullObjects()
		{
			StringSet stringSet1 = null;
			StringSet stringSet2 = null;
			// The == overload must accept two null operands and return true without dereferencing
			// either.
			Assert.IsTrue(stringSet1 == stringSet2);
		}

		[Test]
		public void TestEqualsNull()
		{
			StringSet clone = null;
			Assert.IsTrue(clone == null);
			Assert.IsTrue(null == clone);
			// Null may stand on either side of == and !=, and both orders must give the same
			// answer.
			Assert.IsTrue(null != m_firstNames);
			Assert.IsTrue(m_firstNames != null);
		}

		[Test]
		public void TestUnion()
		{
			StringSet guillaume = new StringSet();
			// AddRange takes a string array and adds each element in turn.
			guillaume.AddRange(new string[] {"JEROME", "GUILLAUME"});
			Assert.AreEqual(2, guillaume.Count);
			Assert.IsTrue(guillaume.Contains("JEROME"));
			Assert.IsTrue(guillaume.Contains("GUILLAUME"));

			StringSet union = StringSet.Union(m_firstNames, guillaume);
			// Union is static and counts the shared element once: 4 + 2 - 1 = 5.
			Assert.AreEqual(5, union.Count);
		}

		[Test]
		public void TestIntersection()
		{
			StringSet guillaume = new StringSet();
			guillaume.Add("JEROME");
			guillaume.Add("GUILLAUME");
			Assert.AreEqual(2, guillaume.Count);
			Assert.IsTrue(guillaume.Contains("JEROME"));
			Assert.IsTrue(guillaume.Contains("GUILLAUME"));

			// Intersection is an instance method returning a new set with only the elements
			// present in both, here the single shared string.
			StringSet result = m_firstNames.Intersection(guillaume);
			Assert.AreEqual(1, result.Count);
			Assert.IsTrue(result.Contains("JEROME"));
		}

		[Test]
		public void TestEmptyIntersection()
		{
			StringSet guillaume = new StringSet();
			Assert.AreEqual(0, guillaume.Count);
			guillaume.Add("ROGER");
			guillaume.Add("GUILLAUME");
			Assert.AreEqual(2, guillaume.Count);
			Assert.IsTrue(guillaume.Contains("ROGER"));
			Assert.IsTrue(guillaume.Contains("GUILLAUME"));

			StringSet result = m_firstNames.Intersection(guillaume);
			// With no common elements the result is an empty set with Count 0, not null.
			Assert.AreEqual(0, result.Count);
		}

		[Test]
		public void TestCopyTo()
		{
			string[] elements = new string[m_firstNames.Count];
			((ICollection)m_firstNames).CopyTo(elements, 0);
			foreach (string element in elements)
			{
				// Only membership of each copied item is checked, not order.
				Assert.IsTrue(m_firstNames.Contains(element));
			}
		}

		[Obsolete("NOAH please check this")]
		[Test]
		public void TestCombine01()
		{
			StringSet s = new StringSet();
			s.AddRange(new string[] {"0", "1"});
			// Eight copies of a two-element set with an empty separator; the result is expected to
			// hold 2^8 = 256 elements, one per choice of item from each input.
			StringSet result = StringSet.Combine(new StringSet[] {s, s, s, s, s, s, s, s}, "");

			Assert.AreEqual((int)Math.Pow(2, 8), result.Count);
			// Compares 2^3 = 8 with the input count multiplied by itself three times, 2 * 2 * 2.
			Assert.AreEqual((int)Math.Pow(2, 3), s.Count * s.Count * s.Count);
		}

		[Test]
		public void TestCombine()
		{
			StringSet laps = new StringSet();
			laps.AddRange(new string[] {"A", "B", "C", "D", "E"});
			StringSet arrondissements = new StringSet();
			arrondissements.AddRange(new string[] {"0", "1", "2", "3", "4", "5", "6", "7", "8", "9"});

			// Combine takes the sets in order plus a separator string; the expected size is the
			// product of the input counts, 5 * 10 * 10 = 500, which holds only if every
			// combination is distinct.
			StringSet result = StringSet.Combine(new StringSet[] {laps, arrondissements, arrondissements},"");

			Assert.AreEqual(laps.Count * arrondissements.Count * arrondissements.Count, result.Count);
		}

		[Test]
		public void TestReplace()
		{
			StringSet laps = new StringSet();
			laps.AddRange(new string[] {"A", "B", "C", "D", "E"});

			StringSet laps2 = new StringSet();
			laps2.AddRange(new string[] {"0", "1", "2", "3", "4", "5", "6", "7", "8", "9"});

			// Set replaces the receiver's contents with those of the argument rather than merging
			// them: the count goes from 10 to 5, not 15.
			laps2.Set(laps);
			Assert.AreEqual(5, laps2.Count);
		}

	}
}
