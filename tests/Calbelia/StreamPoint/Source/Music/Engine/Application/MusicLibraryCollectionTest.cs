/*
 * NUnit tests for a collection of music libraries keyed by application id. They cover Add, Remove,
 * Clear, Count, Contains, the indexer and the view sorted by aggregation order. Each test starts
 * from a fresh collection and two mock libraries built in SetUp. Some tests call earlier tests to
 * reach a filled state before checking further. Enumeration is checked by comparing a
 * semicolon-joined trace that AssertForeach builds.
 */
using System ;
using NUnit.Framework;
using NUnit.Framework.SyntaxHelpers;
using Calbelia.Runtime;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint;
using Calbelia.StreamPoint.Source.Music.Applications.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine.Application
{
	[TestFixture]
	public class MusicLibraryCollectionTest
	{
		private IMusicLibraryCollection m_libraries;
		private IMusicLibrary m_library1;
		private MockMusicLibrary m_mockLibrary1;
		private IMusicLibrary m_library2;
		private MockMusicLibrary m_mockLibrary2;

		[TestFixtureSetUp]
		public void TestFixtureSetUp()
		{
			Log.ErrorFeedback= false ;
		}

		[SetUp]
		public void SetUp()
		{
			m_libraries= new MusicLibraryCollection() ;
			// The mock gets null arguments and a null-object configuration. m_mockLibrary1 is the
			// same instance cast to MockMusicLibrary, so setting AggregationOrder on it affects
			// m_library1.
			m_library1= new MockMusicLibrary(null, NullObject.ForType(typeof(ILibraryConfiguration)) as ILibraryConfiguration, null, null) ;
			m_mockLibrary1= m_library1 as MockMusicLibrary ;
			m_library2= new MockMusicLibrary(null, NullObject.ForType(typeof(ILibraryConfiguration)) as ILibraryConfiguration, null, null) ;
			m_mockLibrary2= m_library2 as MockMusicLibrary ;
		}

		[TearDown]
		public void TearDown()
		{
		}
		#region Precondition Tests

		[Test, ExpectedException(typeof (ExistingItemException))]
		public void Add_precondition_Duplicated()
		{
			m_libraries.Add(MusicApplicationIds.iTunes, m_library1) ;
			// A second Add under the same key must throw ExistingItemException.
			m_libraries.Add(MusicApplicationIds.iTunes, m_library1) ;
		}

		[Test, ExpectedException(typeof (InexistentItemException))]
		public void Remove_precondition_Inexistent()
		{
			// Removing a key that was never added throws InexistentItemException.
			m_libraries.Remove(MusicApplicationIds.DirectX) ;
		}

		#endregion Precondition Tests

		[Test]
		public void Empty()
		{
			Assert.AreEqual(0, m_libraries.Count) ;
			Assert.IsFalse(m_libraries.Contains(MusicApplicationIds.DirectX)) ;
			// The indexer returns null for a missing key rather than throwing, unlike Remove.
			Assert.IsNull(m_libraries[MusicApplicationIds.DirectX]) ;
			Assert.IsNull(m_libraries[MusicApplicationIds.iTunes]) ;
			Assert.IsFalse(m_libraries.Contains(MusicApplicationIds.iTunes)) ;
			AssertForeach("") ;
		}

		[Test]
		public void OneItem()
		{
			// Id starts as Tapper and is DirectX after Add, so Add overwrites the library's Id
			// with the key it is stored under.
			m_library1.Id= MusicApplicationIds.Tapper ;
			m_libraries.Add(MusicApplicationIds.DirectX, m_library1) ;
			Assert.AreEqual(MusicApplicationIds.DirectX, m_library1.Id) ;
			Assert.AreEqual(1, m_libraries.Count) ;
			Assert.IsNotNull(m_libraries[MusicApplicationIds.DirectX]) ;
			Assert.IsNull(m_libraries[MusicApplicationIds.iTunes]) ;
			Assert.IsTrue(m_libraries.Contains(MusicApplicationIds.DirectX)) ;
			Assert.IsFalse(m_libraries.Contains(MusicApplicationIds.iTunes)) ;
			AssertForeach("DirectX;") ;
		}

		[Test, Ignore("expects .NET Framework Hashtable enumeration order, which Mono does not share")]
		public void TwoItems()
		{
			// Reuses OneItem's setup and checks, so DirectX is already stored.
			OneItem() ;
			m_library2.Id= MusicApplicationIds.Tapper ;
			m_libraries.Add(MusicApplicationIds.iTunes, m_library2) ;
			Assert.AreEqual(MusicApplicationIds.iTunes, m_library2.Id) ;
			Assert.AreEqual(2, m_libraries.Count) ;
			Assert.IsNotNull(m_libraries[MusicApplicationIds.iTunes]) ;
			Assert.IsTrue(m_libraries.Contains(MusicApplicationIds.DirectX)) ;
			Assert.IsTrue(m_libraries.Contains(MusicApplicationIds.iTunes)) ;
			// Neither aggregation order is set here, so the expected iTunes-then-DirectX order
			// rests on hash enumeration order.
			AssertForeach("iTunes;DirectX;") ;
		}

		[Test, Ignore("builds on TwoItems (.NET Framework Hashtable order)")]
		public void TwoItems_OneRemoved()
		{
			TwoItems() ;
			m_libraries.Remove(MusicApplicationIds.DirectX) ;
			Assert.AreEqual(1, m_libraries.Count) ;
			Assert.IsNull(m_libraries[MusicApplicationIds.DirectX]) ;
			Assert.IsNotNull(m_libraries[MusicApplicationIds.iTunes]) ;
			Assert.IsFalse(m_libraries.Contains(MusicApplicationIds.DirectX)) ;
			Assert.IsTrue(m_libraries.Contains(MusicApplicationIds.iTunes)) ;
			AssertForeach("iTunes;") ;
		}

		[Test, Ignore("builds on TwoItems (.NET Framework Hashtable order)")]
		public void TwoItems_ClearedToEmpty()
		{
			TwoItems() ;
			m_libraries.Clear() ;
			// Reuses Empty's checks to show that Clear restores the state of a new collection.
			Empty() ;
		}

		[Test]
		public void SortByAggregationOrder()
		{
			m_libraries.Add(MusicApplicationIds.iTunes, m_library1) ;
			m_libraries.Add(MusicApplicationIds.MusicMatch, m_library2) ;
			// Lower AggregationOrder comes first: with 0 and 2, iTunes leads.
			m_mockLibrary1.AggregationOrder= 0 ;
			m_mockLibrary2.AggregationOrder= 2 ;
			AssertForeach("iTunes;MusicMatch;") ;
			// After the orders change to 1 and 0, MusicMatch leads. The sorted view therefore
			// reflects the orders at enumeration time, not at Add.
			m_mockLibrary1.AggregationOrder= 1 ;
			m_mockLibrary2.AggregationOrder= 0 ;
			AssertForeach("MusicMatch;iTunes;") ;
		}

		#region Helpers

		private void AssertForeach(string expectedTrace)
		{
			string trace= string.Empty ;
			// Walks the sorted view rather than the collection itself, so every test checks
			// ordering too.
			foreach (IMusicLibrary library in m_libraries.SortedByAggregationOrder)
			{
				trace+= string.Format("{0};", library) ;
			}
			// An empty collection yields an empty trace.
			Assert.AreEqual(expectedTrace, trace) ;
		}

		#endregion Helpers
	}
}
