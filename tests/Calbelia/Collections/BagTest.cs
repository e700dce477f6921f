/*
 * Checks that the bag counts repeated adds of one key, that a remove decrements the count rather
 * than dropping the key, and that after Clear the indexer reports 0 and Contains is false.
 */
using System;
using Calbelia.Testing;
using NUnit.Framework;

namespace Calbelia.Collections
{
	[TestFixture]
	public class BagTest
	{

		private Bag m_bag = null;

		[TestFixtureSetUp]
		public void TesFixtureSetUp()
		{
			Calbelia.Diagnostics.Log.Log.ErrorFeedback = false;
		}
		
		[SetUp]
		public void SetUp()
		{
			m_bag = new Bag();
		}
		
		[TearDown]
		public void TearDown()
		{
		}

		[Test]
		public void BagAllTests()
		{
			m_bag.Add("aaa");

			Assert.IsTrue(m_bag.Contains("aaa"));
			Assert.IsFalse(m_bag.Contains("bbb"));

			m_bag.Add("aaa");

			Assert.AreEqual(2, m_bag["aaa"]);

			m_bag.Remove("aaa");

			Assert.IsTrue(m_bag.Contains("aaa"));
			Assert.AreEqual(1, m_bag["aaa"]);

			m_bag.Clear();

			Assert.AreEqual(0, m_bag["aaa"]);
			Assert.IsFalse(m_bag.Contains("aaa"));
		}
	}
}
