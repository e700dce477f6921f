/*
 * Checks PropertyCollection in one sequential test. Starting from the empty collection that SetUp
 * creates, it adds two string pairs and checks lookups, Count, and the Keys and Values arrays
 * after each add. It then clears the collection and checks that the lookups and both arrays are
 * empty again.
 */
using System;
using NUnit.Framework;

#region Additional namespaces
using Calbelia.StreamPoint;
using Calbelia.Diagnostics.Log;
#endregion

namespace Calbelia.StreamPoint.Source.Core
{
    /// <summary>
    /// Test fixture for PropertyCollection
    /// </summary>
    [TestFixture]
    public class PropertyCollectionTest
    {
        #region Tests methods
        /// <summary>
        /// Set up that runs once for the entire fixture
        /// </summary>
        [TestFixtureSetUp]
        public void TestFixtureSetUp()
        {
            // Set once for the whole fixture before the test runs.
            Log.ErrorFeedback = false;
        }

        /// <summary>
        /// Create the test fixture
        /// </summary>
        [SetUp]
        public void SetUp()
        {
            // A new collection per test, so AllTests always starts from an empty one.
            m_properties = new PropertyCollection();
        }

        /// <summary>
        /// Destroy the test fixture
        /// </summary>
        [TearDown]
        public void TearDown()
        {
        }

        [Test]
        public void AllTests()
        {
            // A missing key reads as null rather than throwing.
            Assert.IsNull(m_properties["any"]);
            Assert.IsNull(m_properties["a"]);
            Assert.AreEqual(0, m_properties.Count);
            AssertForeach("", m_properties.Keys);
            AssertForeach("", m_properties.Values);
            m_properties.Add("a", "1");
            Assert.IsNotNull(m_properties["a"]);
            Assert.AreEqual("1", m_properties["a"]);
            Assert.AreEqual(1, m_properties.Count);
            AssertForeach("a;", m_properties.Keys);
            AssertForeach("1;", m_properties.Values);
            m_properties.Add("b", "2");
            Assert.IsNotNull(m_properties["b"]);
            Assert.AreEqual("2", m_properties["b"]);
            Assert.AreEqual(2, m_properties.Count);
            // Keys and Values come back in insertion order: a before b, and 1 before 2.
            AssertForeach("a;b;", m_properties.Keys);
            AssertForeach("1;2;", m_properties.Values);
            // After Clear the earlier keys read as null and both arrays are empty.
            m_properties.Clear();
            Assert.IsNull(m_properties["any"]);
            Assert.IsNull(m_properties["a"]);
            Assert.IsNull(m_properties["b"]);
            AssertForeach("", m_properties.Keys);
            AssertForeach("", m_properties.Values);
        }
        #endregion

        #region Instance variables
        /// <summary>
        /// Properties being tested
        /// </summary>
        private PropertyCollection m_properties;
        #endregion

        #region Auxiliar code

        /// <summary>
        /// Joins each string with a trailing semicolon, so {"a","b"} gives "a;b;" and an empty
        /// array gives an empty string.
        /// </summary>
        private void AssertForeach(string expectedTrace, string[] actual)
        {
            string actualTrace = string.Empty;
            foreach (string item in actual)
            {
                actualTrace += string.Format("{0};", item);
            }
            Assert.AreEqual(expectedTrace, actualTrace);
        }
        #endregion
    }
}
