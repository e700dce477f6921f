/*
 * Exercises MusicPlayerCollection, a collection of music players keyed by application id, using
 * two mock players that SetUp creates fresh for every test. Each test starts from an empty
 * collection. TwoItems, TwoItems_OneRemoved and TwoItems_ClearedToEmpty call earlier test methods
 * directly, so their assertions run in sequence on one shared state. AssertForeach checks both
 * membership and order by enumerating SortedByPriority into a string of ids.
 */
using System;
using System.Collections.Generic;
using NUnit.Framework;
using Calbelia.StreamPoint.Source.Music.Applications.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine.Application.MusicApplications
{
	[TestFixture]
	public class MusicPlayerCollectionTest
	{
		#region fields

		/// <summary>
		/// Rebuilt in SetUp before each test, so no test sees items added by another test run.
		/// </summary>
		private IMusicPlayerCollection m_players;
		/// <summary>
		/// Each interface field and its Mock field refer to the same object; the mock view is used
		/// to set Priority.
		/// </summary>
		private IMusicPlayer m_player1;
		private MockMusicPlayer m_mockPlayer1;
		private IMusicPlayer m_player2;
		private MockMusicPlayer m_mockPlayer2;

		#endregion

		#region SetUp and TearDown

		/// <summary>
		/// Runs once before any test in the fixture, so the log flag stays off for all of them.
		/// </summary>
		[TestFixtureSetUp]
		public void TestFixtureSetUp()
		{
			Calbelia.Diagnostics.Log.Log.ErrorFeedback = false;
		}

		[SetUp]
		public void SetUp()
		{
			m_players = new MusicPlayerCollection();

			m_player1 = new MockMusicPlayer();
			m_mockPlayer1 = m_player1 as MockMusicPlayer;
			m_mockPlayer1.Id = MusicApplicationIds.DirectX;
			// With priorities 1 and 2, DirectX enumerates before iTunes unless a test changes
			// them.
			m_mockPlayer1.Priority = 1;

			m_player2 = new MockMusicPlayer();
			m_mockPlayer2 = m_player2 as MockMusicPlayer;
			m_mockPlayer2.Id = MusicApplicationIds.iTunes;
			m_mockPlayer2.Priority = 2;
		}

		[TearDown]
		public void TearDown()
		{
		}
		#endregion

		[Test]
		[ExpectedException(typeof(ArgumentNullException))]
		public void Add_precondition_NullValue()
		{
			m_players.Add(MusicApplicationIds.DirectX, null);
		}

		[Test]
		[ExpectedException(typeof(ExistingItemException))]
		public void Add_precondition_Duplicated()
		{
			m_players.Add(MusicApplicationIds.DirectX, m_player1);
			// The first Add must succeed; only the repeated key throws.
			m_players.Add(MusicApplicationIds.DirectX, m_player1);
		}

		[Test]
		[ExpectedException(typeof(InexistentItemException))]
		public void Remove_precondition_Inexistent()
		{
			m_players.Remove(MusicApplicationIds.DirectX);
		}

		[Test]
		public void Empty()
		{
			Assert.AreEqual(0, m_players.Count);
			Assert.IsFalse(m_players.Contains(MusicApplicationIds.DirectX));
			// The indexer returns null for an absent key instead of throwing.
			Assert.IsNull(m_players[MusicApplicationIds.DirectX]);
			Assert.IsNull(m_players[MusicApplicationIds.iTunes]);
			Assert.IsFalse(m_players.Contains(MusicApplicationIds.iTunes));
			AssertForeach("");
		}

		[Test]
		public void OneItem()
		{
			// The Id is set to a different value first to show that Add overwrites it with the
			// key.
			m_player1.Id = MusicApplicationIds.YahooMusicEngine;
			m_players.Add(MusicApplicationIds.DirectX, m_player1);
			Assert.AreEqual(MusicApplicationIds.DirectX, m_player1.Id);

			Assert.AreEqual(1, m_players.Count);
			Assert.IsNotNull(m_players[MusicApplicationIds.DirectX]);
			Assert.IsNull(m_players[MusicApplicationIds.iTunes]);
			Assert.IsTrue(m_players.Contains(MusicApplicationIds.DirectX));
			Assert.IsFalse(m_players.Contains(MusicApplicationIds.iTunes));
			AssertForeach("DirectX;");
		}

		[Test]
		public void TwoItems()
		{
			// Reuses OneItem's state; SetUp has run only once for this test.
			OneItem();
			m_player2.Id = MusicApplicationIds.YahooMusicEngine;
			m_players.Add(MusicApplicationIds.iTunes, m_player2);
			Assert.AreEqual(MusicApplicationIds.iTunes, m_player2.Id);

			Assert.AreEqual(2, m_players.Count);
			Assert.IsNotNull(m_players[MusicApplicationIds.iTunes]);
			Assert.IsTrue(m_players.Contains(MusicApplicationIds.DirectX));
			Assert.IsTrue(m_players.Contains(MusicApplicationIds.iTunes));
			AssertForeach("DirectX;iTunes;");
		}

		[Test]
		public void TwoItems_OneRemoved()
		{
			TwoItems();
			m_players.Remove(MusicApplicationIds.DirectX);
			// Removing a player leaves the Id that Add gave it.
			Assert.AreEqual(MusicApplicationIds.DirectX, m_player1.Id);

			Assert.AreEqual(1, m_players.Count);
			Assert.IsNull(m_players[MusicApplicationIds.DirectX]);
			Assert.IsNotNull(m_players[MusicApplicationIds.iTunes]);
			Assert.IsFalse(m_players.Contains(MusicApplicationIds.DirectX));
			Assert.IsTrue(m_players.Contains(MusicApplicationIds.iTunes));
			AssertForeach("iTunes;");
		}

		[Test]
		public void TwoItems_ClearedToEmpty()
		{
			TwoItems();
			m_players.Clear();
			// Re-runs every check of the empty case on the cleared collection.
			Empty();
		}

		[Test]
		public void SortByPriority()
		{
			m_players.Add(MusicApplicationIds.DirectX, m_player1);
			m_players.Add(MusicApplicationIds.iTunes, m_player2);

			// Priorities change after Add, and the order still follows them, lowest first: 0
			// before 2 puts DirectX first, then 0 before 1 puts iTunes first.
			m_mockPlayer1.Priority = 0;
			m_mockPlayer2.Priority = 2;
			AssertForeach("DirectX;iTunes;");

			m_mockPlayer1.Priority = 1;
			m_mockPlayer2.Priority = 0;
			AssertForeach("iTunes;DirectX;");
		}

		private void AssertForeach(string expectedTrace)
		{
			string actualTrace = string.Empty;
			// The string gets one "Id;" per player in enumeration order, e.g. "DirectX;iTunes;";
			// it stays empty when there are no players.
			foreach(IMusicPlayer player in m_players.SortedByPriority)
			{
				actualTrace += string.Format("{0};", player.Id);
			}
			Assert.AreEqual(expectedTrace, actualTrace);
		}
	}
}
