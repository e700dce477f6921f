/*
 * Exercises the music data providers against one in-memory repository seeded with three tracks,
 * one playlist and one radio. SetUp runs before every test and rebuilds everything used here, so
 * no test sees another's state: the mock music object, its single mock application, the repository
 * and all seven providers. The album, artist, genre, playlist and radio providers read the
 * repository and get a null-object source. The playlist-source and radio-source providers take the
 * mock music object as well. Each test queries one provider and checks the row count and, where
 * the order is fixed, the order of the rows.
 */
#region

using System;
using System.Runtime.CompilerServices;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Source.Music.Engine.DataProviders;
using NUnit.Framework;
using Calbelia.Runtime;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Source.Core;
using Calbelia.StreamPoint.Source.Music.Engine;

#endregion

namespace Calbelia.StreamPoint.Source.Music.Engine.Application.DataProviders
{
    [TestFixture]
    public class DataProviderTest : TestCase
    {
        /// <summary>
        /// m_music and m_mockMusic hold the same object: providers receive the interface-typed
        /// field, and the concrete one lets SetUp assign Applications.
        /// </summary>
        private IMusic m_music;
        private MockMusic m_mockMusic;

        /// <summary>
        /// Same pairing as above: m_mockApplication1 is m_application1 cast to its mock type so
        /// SetUp can set its properties.
        /// </summary>
        private IMusicApplication m_application1;
        private MockMusicApplication m_mockApplication1;

        private IMusicRepository m_repository;
        private IMusicTrack m_track1;
        private IMusicTrack m_track2;
        private IMusicTrack m_track3;
        private IRadio m_radio1;
        private IMusicPlaylist m_playlist1;

        /// <summary>
        /// Every provider is built anew in each SetUp, after the repository already holds all five
        /// items.
        /// </summary>
        private MusicAlbums m_musicAlbums;
        private MusicArtists m_musicArtists;
        private MusicGenres m_musicGenres;
        private MusicPlaylists m_musicPlaylists;
        private Calbelia.StreamPoint.Source.Music.Engine.DataProviders.Radios m_musicRadios;
        private MusicPlaylistSources m_musicPlaylistSources;
        private RadioSources m_radioSources;

        [TestFixtureSetUp]
        public override void FixtureSetUp()
        {
            base.FixtureSetUp();
        }

        [TestFixtureTearDown]
        public override void FixtureTearDown()
        {
            base.FixtureTearDown();
        }

        [SetUp]
        public override void SetUp()
        {
            base.SetUp();

            m_mockMusic = new MockMusic();
            m_music = m_mockMusic;

            IMusicApplicationCollection applications = new MusicApplicationCollection();
            m_application1 = new MockMusicApplication();
            m_mockApplication1 = m_application1 as MockMusicApplication;
            m_mockApplication1.Available = true;
            m_mockApplication1.Id = MusicApplicationIds.WindowsMediaPlayer;
            m_mockApplication1.Name = Resources.MusicmatchDisplayName;

            // Applications is assigned before the application is added. The later Add is still
            // seen through the music object because both refer to the same collection.
            m_mockMusic.Applications = applications;

            applications.Add(MusicApplicationIds.WindowsMediaPlayer, m_application1);

            // The serializer is a null object from NullObject.ForType, so no real serializer backs
            // this repository.
            m_repository = new MusicRepository(NullObject.ForType(typeof(IRepositorySerializer)) as
                                               IRepositorySerializer);
            m_track1 = MusicTrack.Create("Title1", "Album1", "Artist1", "Genre1", 100000,
                                         "C:\\MyMusic\\Artist\\Album\\track1.mp3",
                                         "MP3", 128000, "001", "MusicMatch", String.Empty);
            // track2 and track3 share title, album, artist and genre and differ only in path and
            // the 002/003 value. Grouping by album, artist or genre therefore collapses them, and
            // three tracks give two distinct values each. track2 also reuses track1's path.
            m_track2 = MusicTrack.Create("Title2", "Album2", "Artist2", "Genre2", 200000,
                                         "C:\\MyMusic\\Artist\\Album\\track1.mp3",
                                         "WMA", 132000, "002", "iTunes", String.Empty);
            m_track3 = MusicTrack.Create("Title2", "Album2", "Artist2", "Genre2", 200000,
                                         "C:\\MyMusic\\Artist\\Album\\track2.mp3",
                                         "WMA", 132000, "003", "iTunes", String.Empty);
            m_playlist1 = MusicPlaylist.Create(m_repository, -1, "Top Ten", "MusicMatch", String.Empty);
            m_radio1 = Calbelia.StreamPoint.Source.Music.Core.Radio.Create(-1, "Energy", "soupe", "http://energy.com",
                                                                           "MusicMatch");

            // Five items go in, and the track, album, artist, genre, playlist and radio queries
            // below all draw from them.
            m_repository.Add(m_track1);
            m_repository.Add(m_track2);
            m_repository.Add(m_track3);
            m_repository.Add(m_playlist1);
            m_repository.Add(m_radio1);
            // InvalidateCache runs once, after every Add and before any provider is constructed.
            m_repository.InvalidateCache();

            m_musicAlbums = new MusicAlbums(m_repository,
                                            NullObject.ForType(typeof(ISource)) as ISource);
            m_musicArtists = new MusicArtists(m_repository,
                                              NullObject.ForType(typeof(ISource)) as ISource);
            m_musicGenres = new MusicGenres(m_repository,
                                            NullObject.ForType(typeof(ISource)) as ISource);
            m_musicPlaylists = new MusicPlaylists(m_repository,
                                                  NullObject.ForType(typeof(ISource)) as ISource);
            m_musicRadios = new Calbelia.StreamPoint.Source.Music.Engine.DataProviders.Radios(m_repository,
                                                                                              NullObject.ForType(
                                                                                                  typeof(ISource)) as
                                                                                              ISource);
            // These two providers also take the music object, whose only application is the mock
            // configured above.
            m_musicPlaylistSources = new MusicPlaylistSources(m_repository, m_music);
            m_radioSources = new RadioSources(m_repository, m_music);
        }

        [TearDown]
        public override void TearDown()
        {
            base.TearDown();
        }

        #region MusicDataProvider

        [Test]
        [ExpectedException(typeof(ArgumentNullException))]
        public void MusicTracks_Precondition()
        {
            // A null query is expected to raise ArgumentNullException.
            MusicDataProvider.GetMusicTracks(m_repository, null);
        }

        [Test]
        public void MusicTracks()
        {
            // An empty Query is expected to return all three tracks in the order they were added.
            IMusicTrackCollection collection = MusicDataProvider.GetMusicTracks(m_repository, new Query());

            Assert.AreEqual(3, collection.Count);
            Assert.AreEqual(m_track1.Name, collection[0].Name);
            Assert.AreEqual(m_track2.Name, collection[1].Name);
            Assert.AreEqual(m_track3.Name, collection[2].Name);
        }

        #endregion

        #region MusicAlbums

        [Test, Ignore("tied albums come out in .NET Framework Hashtable order, which Mono does not share")]
        public void Albums()
        {
            IItemCollection records = m_musicAlbums.SelectItems(Query.Empty);

            // Album1 from track1 and Album2, shared by track2 and track3, give two rows, and the
            // expected order puts Album2 first.
            Assert.AreEqual(2, records.Count);

            Assert.AreEqual(m_track2.Album, records.GetItem(0)["Album"]);
            Assert.AreEqual(m_track2.Artist, records.GetItem(0)["Artist"]);
            Assert.AreEqual(m_track1.Album, records.GetItem(1)["Album"]);
            Assert.AreEqual(m_track1.Artist, records.GetItem(1)["Artist"]);
        }

        #endregion

        #region MusicArtists

        [Test]
        public void Artists()
        {
            IItemCollection records = m_musicArtists.SelectItems(Query.Empty);

            // Artist1 and Artist2 give two rows, with track1's artist first.
            Assert.AreEqual(2, records.Count);

            Assert.AreEqual(m_track1.Artist, records.GetItem(0)["Artist"]);
            Assert.AreEqual(m_track2.Artist, records.GetItem(1)["Artist"]);
        }

        #endregion

        #region MusicGenres

        [Test]
        public void Genres()
        {
            // The second Query argument is a sort clause. Genre1 sorts before Genre2 ascending,
            // and the DESC query below must reverse the two rows.
            IItemCollection records = m_musicGenres.SelectItems(new Query("", "Genre ASC"));

            Assert.AreEqual(2, records.Count);

            Assert.AreEqual(m_track1.Genre, records.GetItem(0)["Genre"]);
            Assert.AreEqual(m_track2.Genre, records.GetItem(1)["Genre"]);

            records = m_musicGenres.SelectItems(new Query("", "Genre DESC"));

            Assert.AreEqual(2, records.Count);

            Assert.AreEqual(m_track2.Genre, records.GetItem(0)["Genre"]);
            Assert.AreEqual(m_track1.Genre, records.GetItem(1)["Genre"]);
        }

        #endregion

        #region MusicPlaylists

        [Test]
        [ExpectedException(typeof(ArgumentNullException))]
        public void MusicPlaylists_Precondition()
        {
            // Passing null to SelectItems is expected to throw ArgumentNullException.
            m_musicPlaylists.SelectItems(null);
        }

        [Test]
        public void MusicPlaylists()
        {
            IItemCollection records = m_musicPlaylists.SelectItems(Query.Empty);

            // Only m_playlist1 was added, so one row is expected.
            Assert.AreEqual(1, records.Count);
        }

        #endregion

        #region MusicPlaylistSources

        [Test, Ignore("the mock applications lack the playlist sources the data provider reads")]
        public void PlaylistSources()
        {
            IItemCollection records = m_musicPlaylistSources.SelectItems(Query.Empty);

            // The test is ignored, so this count is never checked.
            Assert.AreEqual(1, records.Count);
        }

        #endregion

        #region MusicRadios

        [Test]
        [ExpectedException(typeof(ArgumentNullException))]
        public void MusicRadios_Precondition()
        {
            // GetRadios is expected to reject a null query the same way GetMusicTracks does.
            MusicDataProvider.GetRadios(m_repository, null);
        }

        [Test]
        public void MusicRadios()
        {
            IItemCollection records = m_musicRadios.SelectItems(Query.Empty);

            // Only m_radio1 was added, so one row is expected.
            Assert.AreEqual(1, records.Count);
        }

        #endregion

        #region RadioSources

        [Test, Ignore("the mock applications lack the radio sources the data provider reads")]
        public void RadioSources()
        {
            IItemCollection records = m_radioSources.SelectItems(Query.Empty);

            // Ignored like PlaylistSources, so this count is never checked.
            Assert.AreEqual(1, records.Count);
        }

        #endregion
    }
}
