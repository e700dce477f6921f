/*
 * Tests DJListNavigator, a cursor over the tracks of a DJ playlist, with zero, one and two tracks.
 * SetUp builds a repository and an empty playlist, plus two sample tracks, and wraps the playlist
 * in a new navigator. Each test then adds tracks to the playlist, so the navigator is always built
 * before the tracks exist. The tests check the move, peek and reset behaviour, then end with
 * AssertForwardIteration.
 */
using System;
using NUnit.Framework;

using Calbelia.Runtime;
using Calbelia.StreamPoint.Source.Music.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine.Application
{
	/// <summary>
	/// Summary description for DJListNavigatorTest.
	/// </summary>
	[TestFixture]
    public class DJListNavigatorTest
    {
        private IMusicRepository m_repository;
        private IMusicPlaylist m_djList;
        private IMusicTrack m_track0;
        private IMusicTrack m_track1;
        private IDJListNavigator m_navigator;

        [SetUp]
        public void SetUp() {
            // The repository gets a null-object serializer, so nothing it holds is persisted
            // during the tests.
            m_repository = new MusicRepository(NullObject.ForType(typeof(IRepositorySerializer)) as IRepositorySerializer);
            // The playlist is created with an id of -1 and starts with no tracks.
            m_djList = MusicPlaylist.Create(m_repository, -1, "DJList", "StreamPoint", string.Empty);
            m_track0 = MusicTrack.Create(0, "name0", "album0", "artist0", "genre0", 100000, @"C:\temp\song0.mp3",
                "MP3", 128000, "0", "source1", string.Empty);
            m_track1 = MusicTrack.Create(1, "name1", "album1", "artist1", "genre1", 200000, @"C:\temp\song1.mp3",
                "MP3", 128000, "1", "source2", string.Empty);
            // The navigator is made while the playlist is still empty, so the tests also show that
            // it sees tracks added later.
            m_navigator = new DJListNavigator(m_djList);
        }

		[TearDown]
		public void TearDown()
		{
 			
		}

		[Test]
		public void Empty()
		{
            // A position of -1 means the cursor sits before the first track, and Current is null
            // there.
            Assert.AreEqual(-1, m_navigator.CurrentPosition);
            Assert.IsNull(m_navigator.Current);
            // On an empty list both peeks return null instead of failing.
            Assert.IsNull(m_navigator.TryMoveNext());
            Assert.IsNull(m_navigator.TryMovePrevious());
            AssertForwardIteration(String.Empty);
        }

        [Test]
        public void OneItem()
        {
            // Arrange
            m_djList.Tracks.Add(m_track0);

            // Assert initial state
            Assert.AreEqual(-1, m_navigator.CurrentPosition);
            Assert.IsNull(m_navigator.Current);
            Assert.IsNull(m_navigator.TryMovePrevious());
            // TryMoveNext only peeks: after it, MovePrevious still fails and the position stays
            // -1, so the cursor has not moved.
            Assert.AreEqual(m_track0, m_navigator.TryMoveNext());

            // Move forward
            Assert.IsFalse(m_navigator.MovePrevious());
            Assert.AreEqual(-1, m_navigator.CurrentPosition);
            Assert.IsNull(m_navigator.Current);
            Assert.IsTrue(m_navigator.MoveNext());
            Assert.AreEqual(0, m_navigator.CurrentPosition);
            Assert.AreEqual(m_track0, m_navigator.Current);
            // At position 0 of a one-track list there is nothing on either side, so both peeks
            // return null.
            Assert.IsNull(m_navigator.TryMovePrevious());
            Assert.IsNull(m_navigator.TryMoveNext());

            // Move backwards
            Assert.IsFalse(m_navigator.MoveNext());
            Assert.AreEqual(m_track0, m_navigator.TryMovePrevious());
            Assert.IsNull(m_navigator.TryMoveNext());
            Assert.IsTrue(m_navigator.MovePrevious());
            Assert.AreEqual(0, m_navigator.CurrentPosition);
            Assert.AreEqual(m_track0, m_navigator.Current);
            Assert.IsNull(m_navigator.TryMovePrevious());
            Assert.IsNull(m_navigator.TryMoveNext());

            // Assert end state
            AssertForwardIteration("name0;");
        }

        [Test]
        public void TwoItems()
        {
            // Arrange
            m_djList.Tracks.Add(m_track0);
            m_djList.Tracks.Add(m_track1);

            // Assert initial state
            Assert.AreEqual(-1, m_navigator.CurrentPosition);
            Assert.IsNull(m_navigator.Current);
            Assert.IsNull(m_navigator.TryMovePrevious());
            Assert.AreEqual(m_track0, m_navigator.TryMoveNext());

            // Move forward
            Assert.IsTrue(m_navigator.MoveNext());
            Assert.AreEqual(0, m_navigator.CurrentPosition);
            Assert.AreEqual(m_track0, m_navigator.Current);
            Assert.IsNull(m_navigator.TryMovePrevious());
            Assert.AreEqual(m_track1, m_navigator.TryMoveNext());
            Assert.IsTrue(m_navigator.MoveNext());
            Assert.AreEqual(1, m_navigator.CurrentPosition);
            Assert.AreEqual(m_track1, m_navigator.Current);
            // At position 1 the previous-peek sees track0 and the next-peek sees nothing.
            Assert.AreEqual(m_track0, m_navigator.TryMovePrevious());
            Assert.IsNull(m_navigator.TryMoveNext());

            // Assert end state
            AssertForwardIteration("name0;name1;");
        }

        /// <summary>
        /// Reset puts the cursor back before the first track, whatever the test did before. Then
        /// MoveNext walks the list and appends "Name;" for each track. With two tracks this gives
        /// "name0;name1;", and an empty list gives an empty string.
        /// </summary>
        private void AssertForwardIteration(String expectedTrace) {
            String actualTrace = String.Empty;
            m_navigator.Reset();
            while (m_navigator.MoveNext())
                actualTrace += String.Format("{0};", ((IMusicTrack) m_navigator.Current).Name);
            Assert.AreEqual(expectedTrace, actualTrace);
        }
    }
}
