/*
 * Exercises SourceCollection through ISourceCollection with NUnit, storing MockSource instances as
 * the sources. SetUp makes a new empty collection and two mocks before every test. Each
 * precondition test passes only on its expected exception, and the state tests chain: TwoItems
 * reruns OneItem, the remove and clear tests rerun TwoItems, and the clear test reuses Empty.
 * AssertForeach records only type names, so both mocks look alike in its trace, and the order of
 * items is checked through the Keys array instead.
 */
using System;
using System.Collections.Generic;
using NUnit.Framework;

#region Additional namespaces
using Calbelia.StreamPoint;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Base;
using Calbelia.Testing;
#endregion

namespace Calbelia.StreamPoint.Source.Core
{
    /// <summary>
    /// Test fixture for SourceCollection
    /// </summary>
    [TestFixture]
    public class SourceCollectionTest
    {
        #region Tests methods
        /// <summary>
        /// Set up that runs once for the entire fixture
        /// </summary>
        [TestFixtureSetUp]
        public void TestFixtureSetUp()
        {
            // Set once before any test in the fixture runs, including the tests that expect
            // exceptions.
            Log.ErrorFeedback = false;
        }

        /// <summary>
        /// Create the test fixture
        /// </summary>
        [SetUp]
        public void SetUp()
        {
            m_sourceCollection = new SourceCollection();
            m_source1 = new MockSource();
            // The as casts give the same objects typed as MockSource; they cannot be null here
            // because both were just created as MockSource.
            m_mockSource1 = m_source1 as MockSource;
            m_source2 = new MockSource();
            m_mockSource2 = m_source2 as MockSource;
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
            // Assigned only so that the indexer read is a valid statement; the read must throw for
            // -1.
            ISource item = m_sourceCollection[-1];
        }

        /// <summary>
        /// Check preconditions: index is too high
        /// </summary>
        [Test]
        [ExpectedException(typeof(ArgumentOutOfRangeException))]
        public void IntIndexer_precondition_too_high()
        {
            // Index 0 is past the end of the empty collection.
            ISource item = m_sourceCollection[0];
        }

        /// <summary>
        /// Check preconditions: key not existent
        /// </summary>
        [Test]
        [ExpectedException(typeof(ArgumentOutOfRangeException))]
        public void StringIndexer_precondition()
        {
            // The empty key throws, while Empty shows that an unknown non-empty key returns null.
            ISource item = m_sourceCollection[""];
        }

        /// <summary>
        /// Check preconditions: key is null
        /// </summary>
        [Test]
        [ExpectedException(typeof(ArgumentOutOfRangeException))]
        public void Contains_precondition()
        {
            // A null key is reported as ArgumentOutOfRangeException.
            m_sourceCollection.Contains(null);
        }

        /// <summary>
        /// Check preconditions: key is null
        /// </summary>
        [Test]
        [ExpectedException(typeof(ArgumentOutOfRangeException))]
        public void Add_precondition_NullKey()
        {
            // With key and value both null, the key's exception is expected, so the key is checked
            // first.
            m_sourceCollection.Add(null, null);
        }

        /// <summary>
        /// Check preconditions: value is null
        /// </summary>
        [Test]
        [ExpectedException(typeof(ArgumentNullException))]
        public void Add_precondition_NullValue()
        {
            // A valid key with a null source yields ArgumentNullException.
            m_sourceCollection.Add("k", null);
        }

        /// <summary>
        /// Check preconditions: source was added before
        /// </summary>
        [Test]
        [ExpectedException(typeof(ExistingItemException))]
        public void Add_precondition_Duplicated()
        {
            // The same key and the same instance are added twice; the second Add must throw
            // ExistingItemException.
            m_sourceCollection.Add("k1", m_source1);
            m_sourceCollection.Add("k1", m_source1);
        }


        /// <summary>
        /// Check preconditions: key is null
        /// </summary>
        [Test]
        [ExpectedException(typeof(ArgumentOutOfRangeException))]
        public void Remove_precondition_Null()
        {
            m_sourceCollection.Remove(null);
        }

        /// <summary>
        /// Check preconditions: key doesn't exist
        /// </summary>
        [Test]
        [ExpectedException(typeof(InexistentItemException))]
        public void Remove_precondition_Inexistent()
        {
            // Nothing was added, so removing Source1 must throw.
            m_sourceCollection.Remove("Source1");
        }
        
        /// <summary>
        /// Test default values
        /// </summary>
        [Test]
        public void Empty()
        {
            // TwoItems_ClearedToEmpty also runs this after Clear, so a cleared collection must
            // match a new one, including an empty Keys array.
            Assert.AreEqual(0, m_sourceCollection.Count);
            Assert.IsFalse(m_sourceCollection.Contains("Source1"));
            Assert.IsNull(m_sourceCollection["Source1"]);
            Assert.IsNull(m_sourceCollection["Source2"]);
            Assert.IsFalse(m_sourceCollection.Contains("Source2"));
            ArrayAssert.AreEqual(new string[]{}, m_sourceCollection.Keys, "Keys differ");
            AssertForeach("");
        }

        /// <summary>
        /// Test one source
        /// </summary>
        [Test]
        public void OneItem()
        {
            m_sourceCollection.Add("Source1", m_source1);
            Assert.AreEqual(1, m_sourceCollection.Count);
            Assert.IsNotNull(m_sourceCollection[0]);
            Assert.IsNotNull(m_sourceCollection["Source1"]);
            Assert.IsNull(m_sourceCollection["Source2"]);
            Assert.IsTrue(m_sourceCollection.Contains("Source1"));
            Assert.IsFalse(m_sourceCollection.Contains("Source2"));
            // Keys lists the one added key.
            ArrayAssert.AreEqual(new string[]{"Source1"}, m_sourceCollection.Keys, "Keys differ");
            AssertForeach("MockSource;");
        }

        /// <summary>
        /// Test two sources
        /// </summary>
        [Test]
        public void TwoItems()
        {
            // Starts from the OneItem state, rerunning its asserts first.
            OneItem();
            m_sourceCollection.Add("Source2", m_source2);
            Assert.AreEqual(2, m_sourceCollection.Count);
            Assert.IsNotNull(m_sourceCollection[1]);
            Assert.IsNotNull(m_sourceCollection["Source2"]);
            Assert.IsTrue(m_sourceCollection.Contains("Source1"));
            Assert.IsTrue(m_sourceCollection.Contains("Source2"));
            // Keys puts the newest key first: Source2 before Source1.
            ArrayAssert.AreEqual(new string[]{"Source2", "Source1"}, m_sourceCollection.Keys, "Keys differ");
            // Both entries are MockSource, so the trace only confirms that two items are
            // enumerated.
            AssertForeach("MockSource;MockSource;");
        }

        /// <summary>
        /// Test two sources, one removed
        /// </summary>
        [Test]
        public void TwoItems_OneRemoved()
        {
            TwoItems();
            // Removing Source1 leaves Source2 at index 0 and alone in Keys.
            m_sourceCollection.Remove("Source1");
            Assert.AreEqual(1, m_sourceCollection.Count);
            Assert.IsNotNull(m_sourceCollection[0]);
            Assert.IsNull(m_sourceCollection["Source1"]);
            Assert.IsNotNull(m_sourceCollection["Source2"]);
            Assert.IsFalse(m_sourceCollection.Contains("Source1"));
            Assert.IsTrue(m_sourceCollection.Contains("Source2"));
            ArrayAssert.AreEqual(new string[]{"Source2"}, m_sourceCollection.Keys, "Keys differ");
            AssertForeach("MockSource;");
        }

        /// <summary>
        /// Test two sources, cleared
        /// </summary>
        [Test]
        public void TwoItems_ClearedToEmpty()
        {
            TwoItems();
            // Clear must restore every default that Empty checks.
            m_sourceCollection.Clear();
            Empty();
        }
        #endregion

        #region Instance variables
        /// <summary>
        /// Reassigned by SetUp before each test.
        /// </summary>
        private ISourceCollection m_sourceCollection;
        private ISource m_source1;
        private MockSource m_mockSource1;
        private ISource m_source2;
        private MockSource m_mockSource2;
        #endregion

        #region Auxiliar code

        private void AssertForeach(string expectedTrace)
        {
            string actualTrace = string.Empty;
            foreach (ISource item in m_sourceCollection)
            {
                // Records the runtime type name rather than ToString, so each MockSource adds
                // "MockSource;" whatever its key.
                actualTrace += string.Format("{0};", item.GetType().Name);
            }
            Assert.AreEqual(expectedTrace, actualTrace);
        }
        #endregion
    }
}
