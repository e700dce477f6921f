/*
 * Exercises DataProviderCollection through its IDataProviderCollection interface with NUnit. SetUp
 * builds an empty collection and two stub providers before every test, so no test sees another
 * test's items. Each precondition test makes one bad call and passes only if that call throws the
 * exception type named in ExpectedException. The state tests chain: TwoItems reruns OneItem, the
 * remove and clear tests rerun TwoItems, and TwoItems_ClearedToEmpty reuses Empty to check a
 * cleared collection. AssertForeach checks enumeration by joining each item's ToString, which for
 * the stub is its id.
 */
using System;
using System.Collections.Generic;
using NUnit.Framework;

#region Additional namespaces
using Calbelia.StreamPoint;
using Calbelia.Diagnostics.Log;
using Calbelia.Testing;
using Calbelia.StreamPoint.Base;
#endregion

namespace Calbelia.StreamPoint.Source.Core
{
    /// <summary>
    /// Test fixture for DataProviderCollection
    /// </summary>
    [TestFixture]
    public class DataProviderCollectionTest
    {
        #region Tests methods
        /// <summary>
        /// Set up that runs once for the entire fixture
        /// </summary>
        [TestFixtureSetUp]
        public void TestFixtureSetUp()
        {
            // Set once before any test in the fixture runs and left off for all of them, including
            // the tests that deliberately make the collection throw.
            Log.ErrorFeedback = false;
        }

        /// <summary>
        /// Create the test fixture
        /// </summary>
        [SetUp]
        public void SetUp()
        {
            m_dataProviderCollection = new DataProviderCollection();
            m_dataProvider1 = new DataProvider("DataProvider1");
            m_dataProvider2 = new DataProvider("DataProvider2");
        }

        /// <summary>
        /// Destroy the test fixture
        /// </summary>
        [TearDown]
        public void TearDown()
        {
        }

        /// <summary>
        /// Check preconditions: index is too low
        /// </summary>
        [Test]
        [ExpectedException(typeof(ArgumentOutOfRangeException))]
        public void IntIndexer_precondition_too_low()
        {
            // The result is assigned only because C# does not accept a bare indexer read as a
            // statement; the read itself must throw for -1.
            IDataProvider item = m_dataProviderCollection[-1];
        }

        /// <summary>
        /// Check preconditions: index is too high
        /// </summary>
        [Test]
        [ExpectedException(typeof(ArgumentOutOfRangeException))]
        public void IntIndexer_precondition_too_high()
        {
            // Index 0 is already past the end here, since SetUp leaves Count at 0.
            IDataProvider item = m_dataProviderCollection[0];
        }

        /// <summary>
        /// Check preconditions: key not existent
        /// </summary>
        [Test]
        [ExpectedException(typeof(ArgumentOutOfRangeException))]
        public void StringIndexer_precondition()
        {
            // The empty key must throw, whereas Empty shows that a non-empty key that was never
            // added returns null.
            IDataProvider item = m_dataProviderCollection[""];
        }

        /// <summary>
        /// Check preconditions: key is null
        /// </summary>
        [Test]
        [ExpectedException(typeof(ArgumentOutOfRangeException))]
        public void Contains_precondition()
        {
            // A null key is reported as ArgumentOutOfRangeException, not ArgumentNullException.
            m_dataProviderCollection.Contains(null);
        }

        /// <summary>
        /// Check preconditions: key is null
        /// </summary>
        [Test]
        [ExpectedException(typeof(ArgumentOutOfRangeException))]
        public void Add_precondition_NullKey()
        {
            // With both arguments null, the expected type is the key's
            // ArgumentOutOfRangeException, so the key must be checked before the value; the next
            // test shows what a null value alone raises.
            m_dataProviderCollection.Add(null, null);
        }

        /// <summary>
        /// Check preconditions: value is null
        /// </summary>
        [Test]
        [ExpectedException(typeof(ArgumentNullException))]
        public void Add_precondition_NullValue()
        {
            // A valid key with a null value yields ArgumentNullException instead.
            m_dataProviderCollection.Add("k", null);
        }

        /// <summary>
        /// Check preconditions: item was added before
        /// </summary>
        [Test]
        [ExpectedException(typeof(ExistingItemException))]
        public void Add_precondition_Duplicated()
        {
            // The first Add succeeds and the second reuses the same key and the same instance, so
            // this test does not tell whether the key or the item is what counts as existing.
            m_dataProviderCollection.Add("k1", m_dataProvider1);
            m_dataProviderCollection.Add("k1", m_dataProvider1);
        }

        /// <summary>
        /// Check preconditions: key is null
        /// </summary>
        [Test]
        [ExpectedException(typeof(ArgumentOutOfRangeException))]
        public void Remove_precondition_Null()
        {
            m_dataProviderCollection.Remove(null);
        }

        /// <summary>
        /// Check preconditions: key doesn't exist
        /// </summary>
        [Test]
        [ExpectedException(typeof(InexistentItemException))]
        public void Remove_precondition_Inexistent()
        {
            // SetUp leaves the collection empty, so this key is absent and Remove must throw
            // rather than do nothing.
            m_dataProviderCollection.Remove("DataProvider1");
        }
        
        /// <summary>
        /// Test default values
        /// </summary>
        [Test]
        public void Empty()
        {
            // TwoItems_ClearedToEmpty also runs this after Clear, so every assert here must hold
            // for a cleared collection as well as a new one; a missing key returns null from the
            // string indexer instead of throwing.
            Assert.AreEqual(0, m_dataProviderCollection.Count);
            Assert.IsFalse(m_dataProviderCollection.Contains("DataProvider1"));
            Assert.IsNull(m_dataProviderCollection["DataProvider1"]);
            Assert.IsNull(m_dataProviderCollection["DataProvider2"]);
            Assert.IsFalse(m_dataProviderCollection.Contains("DataProvider2"));
            AssertForeach("");
        }

        /// <summary>
        /// Test one item
        /// </summary>
        [Test]
        public void OneItem()
        {
            // The key matches the provider's id, so the key lookups and the enumeration trace name
            // the same thing.
            m_dataProviderCollection.Add("DataProvider1", m_dataProvider1);
            Assert.AreEqual(1, m_dataProviderCollection.Count);
            Assert.IsNotNull(m_dataProviderCollection[0]);
            Assert.IsNotNull(m_dataProviderCollection["DataProvider1"]);
            Assert.IsNull(m_dataProviderCollection["DataProvider2"]);
            Assert.IsTrue(m_dataProviderCollection.Contains("DataProvider1"));
            Assert.IsFalse(m_dataProviderCollection.Contains("DataProvider2"));
            AssertForeach("DataProvider1;");
        }

        /// <summary>
        /// Test two items
        /// </summary>
        [Test]
        public void TwoItems()
        {
            // Starts from the OneItem state, rerunning its asserts first, so a failure there also
            // fails this test.
            OneItem();
            m_dataProviderCollection.Add("DataProvider2", m_dataProvider2);
            Assert.AreEqual(2, m_dataProviderCollection.Count);
            Assert.IsNotNull(m_dataProviderCollection[1]);
            Assert.IsNotNull(m_dataProviderCollection["DataProvider2"]);
            Assert.IsTrue(m_dataProviderCollection.Contains("DataProvider1"));
            Assert.IsTrue(m_dataProviderCollection.Contains("DataProvider2"));
            // Enumeration yields the last added item first, so the trace lists DataProvider2
            // before DataProvider1.
            AssertForeach("DataProvider2;DataProvider1;");
        }

        /// <summary>
        /// Test two items, one removed
        /// </summary>
        [Test]
        public void TwoItems_OneRemoved()
        {
            TwoItems();
            // After the first added item is removed, the one left is reachable at index 0.
            m_dataProviderCollection.Remove("DataProvider1");
            Assert.AreEqual(1, m_dataProviderCollection.Count);
            Assert.IsNotNull(m_dataProviderCollection[0]);
            Assert.IsNull(m_dataProviderCollection["DataProvider1"]);
            Assert.IsNotNull(m_dataProviderCollection["DataProvider2"]);
            Assert.IsFalse(m_dataProviderCollection.Contains("DataProvider1"));
            Assert.IsTrue(m_dataProviderCollection.Contains("DataProvider2"));
            AssertForeach("DataProvider2;");
        }

        /// <summary>
        /// Test two items, cleared
        /// </summary>
        [Test]
        public void TwoItems_ClearedToEmpty()
        {
            TwoItems();
            // Clear must bring back every default that Empty checks.
            m_dataProviderCollection.Clear();
            Empty();
        }
        #endregion

        #region Instance variables
        /// <summary>
        /// Reassigned by SetUp before each test.
        /// </summary>
        private IDataProviderCollection m_dataProviderCollection;
        private IDataProvider m_dataProvider1;
        private IDataProvider m_dataProvider2;
        #endregion

        #region Auxiliar code

        /// <summary>
        /// Appends each enumerated item's ToString and a semicolon: stubs with ids A and B,
        /// enumerated in that order, give "A;B;", and an empty collection gives an empty string.
        /// </summary>
        private void AssertForeach(string expectedTrace)
        {
            string actualTrace = string.Empty;
            foreach (IDataProvider item in m_dataProviderCollection)
            {
                actualTrace += string.Format("{0};", item);
            }
            Assert.AreEqual(expectedTrace, actualTrace);
        }

        /// <summary>
        /// Minimal provider for these tests; ToString returns the id given to the constructor,
        /// which is what AssertForeach records.
        /// </summary>
        public class DataProvider : DataProviderBase, IDataProvider
        {
            /// <summary>
            /// Passes null to the DataProviderBase constructor; the id is kept only in this class.
            /// </summary>
            public DataProvider(string id)
                : base(null)
            {
                m_id = id;
            }

            public override string ToString()
            {
                return m_id;
            }

            #region IDataProvider Members

            public string[] PropertyNames
            {
                get
                {
                    // Builds a new empty array on each read; this stub exposes no property names.
                    string[] retValue = new string[]{};
                    return retValue;
                }
            }

            #region SelectItems
            /// <summary>
            /// Selects the items according to the query
            /// </summary>
            public IItemCollection SelectItems(Query query)
            {
                // Returns null for every query.
                return null;
            }
            #endregion

            /// <summary>
            /// Explicit IDataProvider implementation that forwards to the Source of
            /// DataProviderBase.
            /// </summary>
            ISource IDataProvider.Source
            {
                get { return base.Source; }
            }

            private string m_id;

            #endregion
        }

        #endregion
    }
}
