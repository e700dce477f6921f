using System;
using System.IO;
using System.Collections;
using System.Threading;
using NUnit.Framework;
using NUnit.Framework.Extensions;

using Calbelia;
using Calbelia.Testing;

using Calbelia.StreamPoint;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Base;

using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Source.Music.Applications.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine.Application
{
	// Unit test class for Calbelia.StreamPoint.Source.Music.Engine.Application.MusicLibraryCoordinator
	// Test all the public members of MusicLibraryCoordinator
	[TestFixture]
	public class MusicLibraryCoordinatorTest : TestCase
	{
		// Constants

		// Name of the repository sample file
		private static readonly string DatabaseFileName = "Repository.xml";
		// Path of the repository sample file
		private static readonly string DatabaseFilePath = TestFolderPath + DatabaseFileName;

		// Number of executions for the repeated tests
		private const int TestRepetitionCount = 5;

		// Mock object for mapping MusicLibraryCoordinator's IMusic
		private IMusic m_music;
		private MockMusic m_mockMusic;
		// Mock object for mapping iTunesLibrary's IConfiguration
		private ILibraryConfiguration m_libraryConfiguration1;
		private MockLibraryConfiguration m_mockLibraryConfiguration1;
		// Mock object for mapping iTunesLibrary's IConfiguration
		private ILibraryConfiguration m_libraryConfiguration2;
		private MockLibraryConfiguration m_mockLibraryConfiguration2;
		// Mock object for mapping iTunesLibrary's IRepository
		private IMusicRepository m_repository;

		// Mock object for mapping MusicLibraryCoordinator's IRepository
		private IMusicLibraryCollection m_musicLibraries;
		//	Mock object for mapping application MusicMatch
		private IMusicApplication m_musicApplication1;
		private MockMusicApplication m_mockMusicApplication1;
		//	Mock object for mapping library MusicMatch
		private IMusicLibrary m_library1;
		private MockMusicLibrary m_mockLibrary1;
		//	Mock object for mapping application iTunes
		private IMusicApplication m_musicApplication2;
		private MockMusicApplication m_mockMusicApplication2;
		//	Mock object for mapping library iTunes
		private IMusicLibrary m_library2;
		private MockMusicLibrary m_mockLibrary2;

		// Mock object for mapping library MusicMatch track
		private IMusicTrackCollection m_tracks1;
		// Mock object for mapping library iTunes track
		private IMusicTrackCollection m_tracks2;

		// Mock object for mapping track 1
		private IMusicTrack m_track1;
		// Mock object for mapping track 2
		private IMusicTrack m_track2;
		// Mock object for mapping track 3
		private IMusicTrack m_track3;
		// Mock object for mapping track 4
		private IMusicTrack m_track4;

		// Mock object for mapping MusicMatch library's playlist
		private IMusicPlaylistCollection m_playlists1;
		// Mock object for mapping iTunes library's playlist
		private IMusicPlaylistCollection m_playlists2;

		// Mock object for mapping playlist 1
		private IMusicPlaylist m_playlist1;
		// Mock object for mapping playlist 2
		private IMusicPlaylist m_playlist2;
		// Mock object for mapping playlist 3
		private IMusicPlaylist m_playlist1SameName;
		// Mock object for mapping playlist 4
		private IMusicPlaylist m_playlist2SameName;

		// Mock object for mapping MusicMatch library's radio
		private IRadioCollection m_radios1;
		// Mock object for mapping iTunes library's radio
		private IRadioCollection m_radios2;

		// Mock object for mapping radio 1
		private IRadio m_radio1;
		// Mock object for mapping radio 2
		private IRadio m_radio2;
		// Mock object for mapping radio 3
		private IRadio m_radio1SameName;
		// Mock object for mapping radio 4
		private IRadio m_radio2SameName;

		// MusicLibraryCoordinator instance
		private IMusicLibraryCoordinator m_musicLibraryCoordinator;

		// Random number generator
		private RandomGenerator m_randomGenerator;

		// Library 1 trace specification
		private ExecutionTrace m_library1Specification;
		// Library 1 trace implementation
		private ExecutionTrace m_library1Implementation;
		// Library 2 trace specification
		private ExecutionTrace m_library2Specification;
		// Library 2 trace implementation
		private ExecutionTrace m_library2Implementation;

		// Auto reset event for the library 1 end of aggragation
		private AutoResetEvent m_aggregationLibrary1Ended;
		// Auto reset event for the library 2 end of aggragation
		private AutoResetEvent m_aggregationLibrary2Ended;

		#region [MusicLibraryCoordinatorTest] Fixture

		// Called before any test of the fixture is run
		[TestFixtureSetUp]
		public override void FixtureSetUp()
		{
			base.FixtureSetUp();
		}

		// Called after all the tests of the fixture has been run
		[TestFixtureTearDown]
		public override void FixtureTearDown()
		{
			base.FixtureTearDown();
		}

		// Called before each test of the fixture is run
		[SetUp]
		public override void SetUp()
		{
			base.SetUp();

			// The repository is file-backed by the XML sample at DatabaseFilePath, so every test
			// starts from whatever that file holds when SetUp runs.
			m_repository = new MusicRepository( new XmlRepositorySerializer() as IRepositorySerializer );
			m_repository.Path = DatabaseFilePath;
			m_musicLibraries = new MusicLibraryCollection();

			m_music = new MockMusic();
			m_mockMusic = m_music as MockMusic;
			m_libraryConfiguration1 = new MockLibraryConfiguration();
			m_mockLibraryConfiguration1 = m_libraryConfiguration1 as MockLibraryConfiguration;
			m_libraryConfiguration2 = new MockLibraryConfiguration();
			m_mockLibraryConfiguration2 = m_libraryConfiguration1 as MockLibraryConfiguration;

			// Just to be sure everything is properly set
			m_mockMusic.Repository = m_repository;

			m_musicApplication1 = new MockMusicApplication();
			m_mockMusicApplication1 = m_musicApplication1 as MockMusicApplication;
			m_library1 = new MockMusicLibrary( null, m_libraryConfiguration1, null, m_music );
			m_mockLibrary1 = m_library1 as MockMusicLibrary;

			m_musicApplication2 = new MockMusicApplication();
			m_mockMusicApplication2 = m_musicApplication2 as MockMusicApplication;
			m_library2 = new MockMusicLibrary( null, m_libraryConfiguration2, null, m_music );
			m_mockLibrary2 = m_library2 as MockMusicLibrary;

			m_tracks1 = new MusicTrackCollection();
			m_playlists1 = new MusicPlaylistCollection();
			m_radios1 = new RadioCollection();
			m_tracks2 = new MusicTrackCollection();
			m_playlists2 = new MusicPlaylistCollection();
			m_radios2 = new RadioCollection();

			m_mockMusicApplication1.Available = true;
			m_mockLibrary1.Parent = m_musicApplication1;
			m_mockLibrary1.SetTracks( m_tracks1 );
			m_mockLibrary1.SetPlaylists( m_playlists1 );
			m_mockLibrary1.SetRadios( m_radios1 );

			m_mockMusicApplication2.Available = true;
			m_mockLibrary2.Parent = m_musicApplication2;
			m_mockLibrary2.SetTracks( m_tracks2 );
			m_mockLibrary2.SetPlaylists( m_playlists2 );
			m_mockLibrary2.SetRadios( m_radios2 );

			m_track1 = MusicTrack.Create( 11, "name1", "album1", "artist1", "genre1", 100000, @"C:\temp\song1.mp3", "MP3", 128000, "1", "MusicMatch", String.Empty );
			m_track2 = MusicTrack.Create( 12, "name2", "album2", "artist2", "genre2", 200000, @"C:\temp\song2.mp3", "MP3", 32000, "2", "MusicMatch", String.Empty );
			m_track3 = MusicTrack.Create( 13, "name3", "album3", "artist3", "genre3", 200000, @"C:\temp\song3.mp3", "MP3", 32000, "3", "iTunes", String.Empty );
			// Track 4 differs from track 1 in key, name, album, artist, bitrate and source, but it
			// points at the same file path as track 1.
			m_track4 = MusicTrack.Create( 14, "name4", "album4", "artist4", "genre4", 200000, @"C:\temp\song1.mp3", "MP3", 32000, "4", "iTunes", String.Empty );
			Assert.IsFalse( m_track1.Equals( m_track2 ) );
			Assert.IsFalse( m_track2.Equals( m_track3 ) );
			// The duplicate tests depend on this equality: track 4 must compare equal to track 1
			// despite its other fields, so the coordinator treats it as the same track.
			Assert.IsTrue( m_track1.Equals( m_track4 ) );

			m_playlist1 = MusicPlaylist.Create( null, 21, "playlist1", "MusicMatch", String.Empty );
			m_playlist2SameName = MusicPlaylist.Create( null, "playlist1", "iTunes", String.Empty );
			m_playlist2 = MusicPlaylist.Create( null, 22, "playlist2", "iTunes", String.Empty );
			m_playlist1SameName = MusicPlaylist.Create( null, "playlist1", "MusicMatch", String.Empty );
			m_playlist2SameName = MusicPlaylist.Create( null, "playlist1", "iTunes", String.Empty );

			m_radio1 = Radio.Create( 31, "radio1", "genre1", "url1", "MusicMatch" );
			m_radio2 = Radio.Create( 32, "radio2", "genre2", "url2", "iTunes" );
			// The same-name radios carry no key and differ only in source, so
			// FromSeveralSourcesWithSameName checks that source alone keeps two entries apart.
			m_radio1SameName = Radio.Create( "radio1", "genre1", "url1", "MusicMatch" );
			m_radio2SameName = Radio.Create( "radio1", "genre1", "url1", "iTunes" );

			// Both libraries report that they need aggregation and have every item kind enabled,
			// so each test only has to pick an AggregationMode.
			m_mockLibrary1.SetAggregationNeeded( true );
			m_mockLibrary1.TracksAggregationEnabled = true;
			m_mockLibrary1.PlaylistsAggregationEnabled = true;
			m_mockLibrary1.RadiosAggregationEnabled = true;
			// Library 1 is ordered before library 2, which matches the merged source string
			// "MusicMatch;iTunes;" asserted in the duplicate tests.
			m_mockLibrary1.AggregationOrder = 1;

			m_mockLibrary2.SetAggregationNeeded( true );
			m_mockLibrary2.TracksAggregationEnabled = true;
			m_mockLibrary2.PlaylistsAggregationEnabled = true;
			m_mockLibrary2.RadiosAggregationEnabled = true;
			m_mockLibrary2.AggregationOrder = 2;

			// Initialize the random number generator
			m_randomGenerator = new RandomGenerator();
			// The seed comes from the clock, so CancelAggregation takes a different path on each
			// run; the delay is logged so a failing run can be traced.
			m_randomGenerator.SeedWithClock();

			m_library1Specification = new ExecutionTrace();
			m_library1Implementation = new ExecutionTrace();
			m_library2Specification = new ExecutionTrace();
			m_library2Implementation = new ExecutionTrace();

			// The events start unsignalled and auto-reset after each successful wait, so every
			// WaitOne needs its own Finished event from the matching library.
			m_aggregationLibrary1Ended = new AutoResetEvent( false );
			m_aggregationLibrary2Ended = new AutoResetEvent( false );
		}

		// Called after each test of the fixture is run
		[TearDown]
		public override void TearDown()
		{
			base.TearDown();
		}

		#endregion

		#region [MusicLibraryCoordinator] Aggregation

		// Test IMusicLibraryCoordinator.AggregateAll()
		// Requirement : no library to aggregate
		// Result      : IRepository must be empty
		[Test]
		public void Aggregate_NoLibrary()
		{
			// Create the engine
			CreateLibraryCoordinator();

			Log( m_repository.ToString() );
			// There is no wait here because, with no library registered, no Finished event is
			// raised and a wait would only run out its timeout.
			m_musicLibraryCoordinator.AggregateAll();
			Log( m_repository.ToString() );

			// Assertion : nothing has been aggregated
			Assert.AreEqual( 0, m_repository.SelectMusicTracks( String.Empty, String.Empty ).Count );
			Assert.AreEqual( 0, m_repository.SelectMusicPlaylists( String.Empty, String.Empty ).Count );
			Assert.AreEqual( 0, m_repository.SelectRadios( String.Empty, String.Empty ).Count );

			Log( m_library1Implementation );
			// StrictlySimilar returns null when the recorded trace matches the expected one; here
			// both are empty because no library produced any event.
			Assert.AreEqual( null, m_library1Implementation.StrictlySimilar( m_library1Specification ) );
		}

		// Test IMusicLibraryCoordinator.AggregateAll()
		// Requirement : an empty library
		// Result      : IRepository must be empty
		[Test]
		public void Aggregate_EmptyLibrary()
		{
			// Set up the library
			m_libraryConfiguration1.AggregationMode = AggregationMode.LibraryOnly;
			m_musicLibraries.Add( MusicApplicationIds.MusicMatch, m_library1 );

			// Create the engine
			CreateLibraryCoordinator();

			Log( m_repository.ToString() );
			m_musicLibraryCoordinator.AggregateAll();
			// AggregateAll returns before the work is done, so the test blocks until the library's
			// Finished handler signals, failing after one second.
			Assert.IsTrue( m_aggregationLibrary1Ended.WaitOne( 1000, false ) );
			Log( m_repository.ToString() );

			// Assertion : nothing has been aggregated
			Assert.AreEqual( 0, m_repository.SelectMusicTracks( String.Empty, String.Empty ).Count );
			Assert.AreEqual( 0, m_repository.SelectMusicPlaylists( String.Empty, String.Empty ).Count );
			Assert.AreEqual( 0, m_repository.SelectRadios( String.Empty, String.Empty ).Count );

			Log( m_library1Implementation );
			// Even an empty library is expected to raise Added, Started and Ended, in that order.
			m_library1Specification.Add( "Added", MusicApplicationIds.MusicMatch );
			m_library1Specification.Add( "Started", MusicApplicationIds.MusicMatch );
			m_library1Specification.Add( "Ended", MusicApplicationIds.MusicMatch );
			Assert.AreEqual( null, m_library1Implementation.StrictlySimilar( m_library1Specification ) );
		}

		// Test IMusicLibraryCoordinator.AggregateAll()
		// Requirement : 1 item (track, playlist and radio) from 1 library
		// Result      : IRepository must has 1 item (track, playlist and radio) from 1 library
		[Test]
		public void Aggregate_OneItemOfEachFromOneLibrary()
		{
			// Set up the library
			m_libraryConfiguration1.AggregationMode = AggregationMode.LibraryOnly;
			m_tracks1.Add( m_track1 );
			m_playlists1.Add( m_playlist1 );
			m_radios1.Add( m_radio1 );
			m_musicLibraries.Add( MusicApplicationIds.MusicMatch, m_library1 );

			// Create the engine
			CreateLibraryCoordinator();

			Log( m_repository.ToString() );
			m_musicLibraryCoordinator.AggregateAll();
			Assert.IsTrue( m_aggregationLibrary1Ended.WaitOne( 1000, false ) );
			Log( m_repository.ToString() );

			// Assertion : one track, has been aggregated
			Assert.AreEqual( 1, m_repository.SelectMusicTracks( String.Empty, String.Empty ).Count );
			Assert.AreEqual( 1, m_repository.SelectMusicPlaylists( String.Empty, String.Empty ).Count );
			Assert.AreEqual( 1, m_repository.SelectRadios( String.Empty, String.Empty ).Count );

			Log( m_library1Implementation );
			m_library1Specification.Add( "Added", MusicApplicationIds.MusicMatch );
			m_library1Specification.Add( "Started", MusicApplicationIds.MusicMatch );
			m_library1Specification.Add( "Ended", MusicApplicationIds.MusicMatch );
			Assert.AreEqual( null, m_library1Implementation.StrictlySimilar( m_library1Specification ) );
		}

		// Test IMusicLibraryCoordinator.AggregateAll()
		// Requirement : one item (track, playlist and radio) from 2 libraries
		// Result      : IRepository must has 2 items (tracks, playlists and radios) from 2 libraries
		[Test]
		public void Aggregate_OneItemOfEachFromTwoLibraries()
		{
			// Set up the libraries
			m_libraryConfiguration1.AggregationMode = AggregationMode.LibraryOnly;
			m_tracks1.Add( m_track1 );
			m_playlists1.Add( m_playlist1 );
			m_radios1.Add( m_radio1 );
			m_musicLibraries.Add( MusicApplicationIds.MusicMatch, m_library1 );
			m_libraryConfiguration2.AggregationMode = AggregationMode.LibraryOnly;
			m_tracks2.Add( m_track3 );
			m_playlists2.Add( m_playlist2 );
			m_radios2.Add( m_radio2 );
			m_musicLibraries.Add( MusicApplicationIds.iTunes, m_library2 );

			// Create the engine
			CreateLibraryCoordinator();

			Log( m_repository.ToString() );
			m_musicLibraryCoordinator.AggregateAll();
			Assert.IsTrue( m_aggregationLibrary1Ended.WaitOne( 1000, false ) );
			Assert.IsTrue( m_aggregationLibrary2Ended.WaitOne( 1000, false ) );
			Log( m_repository.ToString() );

			// Assertion : two tracks, playlists and radios have been aggregated
			Assert.AreEqual( 2, m_repository.SelectMusicTracks( String.Empty, String.Empty ).Count );
			Assert.AreEqual( 2, m_repository.SelectMusicPlaylists( String.Empty, String.Empty ).Count );
			Assert.AreEqual( 2, m_repository.SelectRadios( String.Empty, String.Empty ).Count );

			Log( m_library1Implementation );
			m_library1Specification.Add( "Added", MusicApplicationIds.MusicMatch );
			m_library1Specification.Add( "Started", MusicApplicationIds.MusicMatch );
			m_library1Specification.Add( "Ended", MusicApplicationIds.MusicMatch );
			m_library2Specification.Add( "Added", MusicApplicationIds.iTunes );
			m_library2Specification.Add( "Started", MusicApplicationIds.iTunes );
			m_library2Specification.Add( "Ended", MusicApplicationIds.iTunes );
			Assert.AreEqual( null, m_library1Implementation.StrictlySimilar( m_library1Specification ) );
			Assert.AreEqual( null, m_library2Implementation.StrictlySimilar( m_library2Specification ) );
		}

		// Test IMusicLibraryCoordinator.AggregateAll()
		// Requirement : Two tracks are identical
		// Result      : IRepository must contains one track instead of two
		[Test]
		public void Aggregate_ManageTrackDuplicates_RemoveObsoleteNonDuplicate()
		{
			// Set up the libraries
			m_libraryConfiguration1.AggregationMode = AggregationMode.LibraryOnly;
			m_tracks1.Add( m_track1 );
			m_musicLibraries.Add( MusicApplicationIds.MusicMatch, m_library1 );
			m_libraryConfiguration2.AggregationMode = AggregationMode.LibraryOnly;
			m_tracks2.Add( m_track3 );
			m_tracks2.Add( m_track4 );
			m_musicLibraries.Add( MusicApplicationIds.iTunes, m_library2 );

			// Create the engine
			CreateLibraryCoordinator();

			Log( m_repository.ToString() );
			m_musicLibraryCoordinator.AggregateAll();
			Assert.IsTrue( m_aggregationLibrary1Ended.WaitOne( 1000, false ) );
			Assert.IsTrue( m_aggregationLibrary2Ended.WaitOne( 1000, false ) );
			Log( m_repository.ToString() );
			IMusicTrackCollection tracks = m_repository.SelectMusicTracks( String.Empty, String.Empty );
			// The merged duplicate comes first in the results, then the iTunes-only track.
			Assert.AreEqual( 2, tracks.Count );
			// The merged track carries the name of the iTunes copy, name4, while its source lists
			// both libraries in aggregation order, each followed by a semicolon.
			Assert.AreEqual( "name4", tracks[0].Name );
			Assert.AreEqual( "MusicMatch;iTunes;", tracks[0].Source );
			Assert.AreEqual( "name3", tracks[1].Name );
			Assert.AreEqual( "iTunes;", tracks[1].Source );
			Assert.AreEqual( 0, m_repository.SelectMusicPlaylists( String.Empty, String.Empty ).Count );
			Assert.AreEqual( 0, m_repository.SelectRadios( String.Empty, String.Empty ).Count );

			// Remove the track which has no duplicate
			m_tracks2.Remove( m_track3 );
			// This confirms the removal took effect before the library is aggregated again.
			Assert.AreEqual( 1, m_tracks2.Count );
			Log( m_repository.ToString() );
			m_musicLibraryCoordinator.AggregateAll();
			// The second pass needs fresh Finished signals, because the first ones were consumed
			// by the earlier waits.
			Assert.IsTrue( m_aggregationLibrary1Ended.WaitOne( 1000, false ) );
			// Library 2 is given a longer timeout here than on the first pass.
			Assert.IsTrue( m_aggregationLibrary2Ended.WaitOne( 2000, false ) );

			Log( m_repository.ToString() );
			tracks = m_repository.SelectMusicTracks( String.Empty, String.Empty );
			// Track 3 is gone from the repository once its only source no longer lists it.
			Assert.AreEqual( 1, tracks.Count );
			Assert.AreEqual( "name4", tracks[0].Name );
			// The merged track keeps key 11 from track 1, not key 14 from track 4, across both
			// passes.
			Assert.AreEqual( 11, tracks[0].Key );
			Assert.AreEqual( "MusicMatch;iTunes;", tracks[0].Source );

			Log( m_library1Implementation );
			m_library1Specification.Add( "Added", MusicApplicationIds.MusicMatch );
			m_library1Specification.Add( "Started", MusicApplicationIds.MusicMatch );
			m_library1Specification.Add( "Ended", MusicApplicationIds.MusicMatch );
			m_library1Specification.Add( "Added", MusicApplicationIds.MusicMatch );
			m_library1Specification.Add( "Started", MusicApplicationIds.MusicMatch );
			m_library1Specification.Add( "Ended", MusicApplicationIds.MusicMatch );
			m_library2Specification.Add( "Added", MusicApplicationIds.iTunes );
			m_library2Specification.Add( "Started", MusicApplicationIds.iTunes );
			m_library2Specification.Add( "Ended", MusicApplicationIds.iTunes );
			m_library2Specification.Add( "Added", MusicApplicationIds.iTunes );
			m_library2Specification.Add( "Started", MusicApplicationIds.iTunes );
			m_library2Specification.Add( "Ended", MusicApplicationIds.iTunes );
			Assert.AreEqual( null, m_library1Implementation.StrictlySimilar( m_library1Specification ) );
			Assert.AreEqual( null, m_library2Implementation.StrictlySimilar( m_library2Specification ) );
		}

		// Test IMusicLibraryCoordinator.AggregateAll()
		// Requirement : Two tracks are identical
		// Result      : IRepository must contains one track instead of two
		[Test]
		public void Aggregate_ManageTrackDuplicates_RemoveObsoleteDuplicate()
		{
			// Set up the libraries
			m_libraryConfiguration1.AggregationMode = AggregationMode.LibraryOnly;
			m_tracks1.Add( m_track1 );
			m_musicLibraries.Add( MusicApplicationIds.MusicMatch, m_library1 );
			m_libraryConfiguration2.AggregationMode = AggregationMode.LibraryOnly;
			m_tracks2.Add( m_track3 );
			m_tracks2.Add( m_track4 );
			m_musicLibraries.Add( MusicApplicationIds.iTunes, m_library2 );

			// Create the engine
			CreateLibraryCoordinator();

			Log( m_repository.ToString() );
			m_musicLibraryCoordinator.AggregateAll();
			Assert.IsTrue( m_aggregationLibrary1Ended.WaitOne( 1000, false ) );
			Assert.IsTrue( m_aggregationLibrary2Ended.WaitOne( 1000, false ) );
			Log( m_repository.ToString() );
			IMusicTrackCollection tracks = m_repository.SelectMusicTracks( String.Empty, String.Empty );
			Assert.AreEqual( 2, tracks.Count );
			Assert.AreEqual( "name4", tracks[0].Name );
			Assert.AreEqual( 11, tracks[0].Key );
			Assert.AreEqual( "MusicMatch;iTunes;", tracks[0].Source );
			Assert.AreEqual( "name3", tracks[1].Name );
			Assert.AreEqual( 13, tracks[1].Key );
			Assert.AreEqual( "iTunes;", tracks[1].Source );
			Assert.AreEqual( 0, m_repository.SelectMusicPlaylists( String.Empty, String.Empty ).Count );
			Assert.AreEqual( 0, m_repository.SelectRadios( String.Empty, String.Empty ).Count );

			// Remove the duplicate track and keep track3
			m_tracks2.Clear();
			m_tracks2.Add( m_track3 );
			Assert.AreEqual( 1, m_tracks2.Count );
			Log( m_repository.ToString() );
			m_musicLibraryCoordinator.AggregateAll();
			Assert.IsTrue( m_aggregationLibrary1Ended.WaitOne( 1000, false ) );
			Assert.IsTrue( m_aggregationLibrary2Ended.WaitOne( 2000, false ) );

			Log( m_repository.ToString() );
			tracks = m_repository.SelectMusicTracks( String.Empty, String.Empty );
			Assert.AreEqual( 2, tracks.Count );
			// With the iTunes copy gone, the merged entry goes back to track 1's name and lists
			// MusicMatch as its only source, still under key 11.
			Assert.AreEqual( "name1", tracks[0].Name );
			Assert.AreEqual( 11, tracks[0].Key );
			Assert.AreEqual( "MusicMatch;", tracks[0].Source );
			Assert.AreEqual( "name3", tracks[1].Name );
			Assert.AreEqual( 13, tracks[1].Key );
			Assert.AreEqual( "iTunes;", tracks[1].Source );

			Log( m_library1Implementation );
			m_library1Specification.Add( "Added", MusicApplicationIds.MusicMatch );
			m_library1Specification.Add( "Started", MusicApplicationIds.MusicMatch );
			m_library1Specification.Add( "Ended", MusicApplicationIds.MusicMatch );
			m_library1Specification.Add( "Added", MusicApplicationIds.MusicMatch );
			m_library1Specification.Add( "Started", MusicApplicationIds.MusicMatch );
			m_library1Specification.Add( "Ended", MusicApplicationIds.MusicMatch );
			m_library2Specification.Add( "Added", MusicApplicationIds.iTunes );
			m_library2Specification.Add( "Started", MusicApplicationIds.iTunes );
			m_library2Specification.Add( "Ended", MusicApplicationIds.iTunes );
			m_library2Specification.Add( "Added", MusicApplicationIds.iTunes );
			m_library2Specification.Add( "Started", MusicApplicationIds.iTunes );
			m_library2Specification.Add( "Ended", MusicApplicationIds.iTunes );
			Assert.AreEqual( null, m_library1Implementation.StrictlySimilar( m_library1Specification ) );
			Assert.AreEqual( null, m_library2Implementation.StrictlySimilar( m_library2Specification ) );
		}


		// Test IMusicLibraryCoordinator.AggregateAll()
		// Requirement : Obsolete playlist
		// Result      : IRepository must not contain obsolete playlist
		[Test]
		public void Aggregate_Playlists_RemoveObsolete()
		{
			// Set up the library
			m_libraryConfiguration1.AggregationMode = AggregationMode.LibraryOnly;
			m_repository.Add( m_playlist1 );
			// The cache is invalidated after the direct Add so the following select reads the item
			// just written.
			m_repository.InvalidateCache();
			Assert.AreEqual( 1, m_repository.SelectMusicPlaylists( String.Empty, String.Empty ).Count );
			m_musicLibraries.Add( MusicApplicationIds.MusicMatch, m_library1 );

			// Create the engine
			CreateLibraryCoordinator();

			Log( m_repository.ToString() );
			m_musicLibraryCoordinator.AggregateAll();
			Assert.IsTrue( m_aggregationLibrary1Ended.WaitOne( 1000, false ) );
			Log( m_repository.ToString() );

			// Assertion : playlist removed
			Assert.AreEqual( 0, m_repository.SelectMusicPlaylists( String.Empty, String.Empty ).Count );

			Log( m_library1Implementation );
			m_library1Specification.Add( "Added", MusicApplicationIds.MusicMatch );
			m_library1Specification.Add( "Started", MusicApplicationIds.MusicMatch );
			m_library1Specification.Add( "Ended", MusicApplicationIds.MusicMatch );
			Assert.AreEqual( null, m_library1Implementation.StrictlySimilar( m_library1Specification ) );
		}

		// Test IMusicLibraryCoordinator.AggregateAll()
		// Requirement : generating new keys should not delete the already existing keys
		[Test]
		public void Aggregate_Playlists_PreserveExistingKey()
		{
			// Set up the library
			m_libraryConfiguration1.AggregationMode = AggregationMode.LibraryOnly;
			m_repository.Add( m_playlist1 );
			m_repository.InvalidateCache();
			Assert.AreEqual( 1, m_repository.SelectMusicPlaylists( String.Empty, String.Empty ).Count );
			Assert.AreEqual( 21, m_repository.SelectMusicPlaylists( String.Empty, String.Empty )[0].Key );
			// The library copy has the same name and source but a different key, 999; the stored
			// key 21 must survive, which shows playlists are matched by name and source, not by
			// key.
			m_playlists1.Add( MusicPlaylist.Create( null, 999, m_playlist1.Name, m_playlist1.Source, String.Empty ) );
			m_musicLibraries.Add( MusicApplicationIds.MusicMatch, m_library1 );

			// Create the engine
			CreateLibraryCoordinator();

			Log( m_repository.ToString() );
			m_musicLibraryCoordinator.AggregateAll();
			Assert.IsTrue( m_aggregationLibrary1Ended.WaitOne( 1000, false ) );
			Log( m_repository.ToString() );

			// Assertion : plyalist was not removed, and its key has been preserved
			Assert.AreEqual( 1, m_repository.SelectMusicPlaylists( String.Empty, String.Empty ).Count );
			Assert.AreEqual( 21, m_repository.SelectMusicPlaylists( String.Empty, String.Empty )[0].Key );

			Log( m_library1Implementation );
			m_library1Specification.Add( "Added", MusicApplicationIds.MusicMatch );
			m_library1Specification.Add( "Started", MusicApplicationIds.MusicMatch );
			m_library1Specification.Add( "Ended", MusicApplicationIds.MusicMatch );
			Assert.AreEqual( null, m_library1Implementation.StrictlySimilar( m_library1Specification ) );
		}

		// Test IMusicLibraryCoordinator.AggregateAll()
		// Requirement : Playlist are aggregated from MusicMatch and iTunes
		// Result      : IRepository contains the two playlists
		[Test]
		public void Aggregate_Playlists_FromSeveralSourcesWithSameName()
		{
			// Set up the library
			m_libraryConfiguration1.AggregationMode = AggregationMode.LibraryOnly;
			m_libraryConfiguration2.AggregationMode = AggregationMode.LibraryOnly;
			Assert.AreEqual( 0, m_repository.SelectMusicPlaylists( String.Empty, String.Empty ).Count );

			m_playlists1.Add( m_playlist1SameName );
			m_musicLibraries.Add( MusicApplicationIds.MusicMatch, m_library1 );
			m_playlists2.Add( m_playlist2SameName );
			m_musicLibraries.Add( MusicApplicationIds.iTunes, m_library2 );

			// Create the engine
			CreateLibraryCoordinator();

			Log( m_repository.ToString() );
			m_musicLibraryCoordinator.AggregateAll();
			Assert.IsTrue( m_aggregationLibrary1Ended.WaitOne( 1000, false ) );
			Assert.IsTrue( m_aggregationLibrary2Ended.WaitOne( 1000, false ) );
			Log( m_repository.ToString() );

			// Assertion : both playlists are aggregated
			Assert.AreEqual( 2, m_repository.SelectMusicPlaylists( String.Empty, String.Empty ).Count );

			Log( m_library1Implementation );
			m_library1Specification.Add( "Added", MusicApplicationIds.MusicMatch );
			m_library1Specification.Add( "Started", MusicApplicationIds.MusicMatch );
			m_library1Specification.Add( "Ended", MusicApplicationIds.MusicMatch );
			m_library2Specification.Add( "Added", MusicApplicationIds.iTunes );
			m_library2Specification.Add( "Started", MusicApplicationIds.iTunes );
			m_library2Specification.Add( "Ended", MusicApplicationIds.iTunes );
			Assert.AreEqual( null, m_library1Implementation.StrictlySimilar( m_library1Specification ) );
			Assert.AreEqual( null, m_library2Implementation.StrictlySimilar( m_library2Specification ) );
		}

		// Test IMusicLibraryCoordinator.AggregateAll()
		// Requirement : A track is added to an already aggregated playlist
		// Result      : The aggregated playlist contains the added track
		[Test]
		public void Aggregate_Playlists_AddTrackToExistingPlaylist()
		{
			// Set up the library
			m_libraryConfiguration1.AggregationMode = AggregationMode.LibraryOnly;
			Assert.AreEqual( 0, m_repository.SelectMusicPlaylists( String.Empty, String.Empty ).Count );

			m_tracks1.Add( m_track1 );
			m_playlists1.Add( m_playlist1 );
			// The track is in the library as well as in the playlist, so the playlist's track
			// reference can be resolved during aggregation.
			m_playlist1.Tracks.Add( m_track1 );
			m_musicLibraries.Add( MusicApplicationIds.MusicMatch, m_library1 );

			// Create the engine
			CreateLibraryCoordinator();

			Log( m_repository.ToString() );
			m_musicLibraryCoordinator.AggregateAll();
			Assert.IsTrue( m_aggregationLibrary1Ended.WaitOne( 1000, false ) );
			Log( m_repository.ToString() );

			// Assertion : one playlist has been aggregated
			IMusicPlaylistCollection playlists = m_repository.SelectMusicPlaylists( String.Empty, String.Empty );
			Assert.AreEqual( 1, m_repository.SelectMusicPlaylists( String.Empty, String.Empty ).Count );
			Assert.AreEqual( m_playlist1.Name, playlists[0].Name );
			// Only the playlist's track count is checked, not which tracks it holds.
			Assert.AreEqual( 1, playlists[0].Tracks.Count );

			// Add a new track to the playlist
			m_tracks1.Add( m_track2 );
			m_playlist1.Tracks.Add( m_track1 );
			// The coordinator is reused, so this second pass must update the stored playlist in
			// place rather than add another one.
			m_musicLibraryCoordinator.AggregateAll();
			Assert.IsTrue( m_aggregationLibrary1Ended.WaitOne( 1000, false ) );
			Log( m_repository.ToString() );
			playlists = m_repository.SelectMusicPlaylists( String.Empty, String.Empty );
			Assert.AreEqual( 1, m_repository.SelectMusicPlaylists( String.Empty, String.Empty ).Count );
			Assert.AreEqual( m_playlist1.Name, playlists[0].Name );
			// A second aggregation has to bring the stored playlist up to date with the library's
			// current contents.
			Assert.AreEqual( 2, playlists[0].Tracks.Count );
		}

		// Test IMusicLibraryCoordinator.AggregateAll()
		// Requirement : Obsolete radio
		// Result      : IRepository must not contain obsolete radio
		[Test]
		public void Aggregate_Radios_RemoveObsolete()
		{
			// Set up the library
			m_libraryConfiguration1.AggregationMode = AggregationMode.LibraryOnly;
			m_repository.Add( m_radio1 );
			m_repository.InvalidateCache();
			Assert.AreEqual( 1, m_repository.SelectRadios( String.Empty, String.Empty ).Count );
			m_musicLibraries.Add( MusicApplicationIds.MusicMatch, m_library1 );

			// Create the engine
			CreateLibraryCoordinator();

			Log( m_repository.ToString() );
			m_musicLibraryCoordinator.AggregateAll();
			Assert.IsTrue( m_aggregationLibrary1Ended.WaitOne( 1000, false ) );
			Log( m_repository.ToString() );

			// Assertion : radio removed
			Assert.AreEqual( 0, m_repository.SelectRadios( String.Empty, String.Empty ).Count );

			Log( m_library1Implementation );
			m_library1Specification.Add( "Added", MusicApplicationIds.MusicMatch );
			m_library1Specification.Add( "Started", MusicApplicationIds.MusicMatch );
			m_library1Specification.Add( "Ended", MusicApplicationIds.MusicMatch );
			Assert.AreEqual( null, m_library1Implementation.StrictlySimilar( m_library1Specification ) );
		}

		// Test IMusicLibraryCoordinator.AggregateAll()
		// Requirement : generating new keys should not delete the already existing keys
		[Test]
		public void Aggregate_Radios_PreserveExistingKey()
		{
			// Set up the library
			m_libraryConfiguration1.AggregationMode = AggregationMode.LibraryOnly;
			m_repository.Add( m_radio1 );
			m_repository.InvalidateCache();
			Assert.AreEqual( 1, m_repository.SelectRadios( String.Empty, String.Empty ).Count );
			Assert.AreEqual( 31, m_repository.SelectRadios( String.Empty, String.Empty )[0].Key );
			// Same name, genre, url and source with key 999; the stored key 31 must be kept.
			m_radios1.Add( Radio.Create( 999, m_radio1.Name, m_radio1.Genre, m_radio1.Url, m_radio1.Source ) );
			m_musicLibraries.Add( MusicApplicationIds.MusicMatch, m_library1 );

			// Create the engine
			CreateLibraryCoordinator();

			Log( m_repository.ToString() );
			m_musicLibraryCoordinator.AggregateAll();
			Assert.IsTrue( m_aggregationLibrary1Ended.WaitOne( 1000, false ) );
			Log( m_repository.ToString() );

			// Assertion : radio was not removed, and its key has been preserved
			Assert.AreEqual( 1, m_repository.SelectRadios( String.Empty, String.Empty ).Count );
			Assert.AreEqual( 31, m_repository.SelectRadios( String.Empty, String.Empty )[0].Key );

			Log( m_library1Implementation );
			m_library1Specification.Add( "Added", MusicApplicationIds.MusicMatch );
			m_library1Specification.Add( "Started", MusicApplicationIds.MusicMatch );
			m_library1Specification.Add( "Ended", MusicApplicationIds.MusicMatch );
			Assert.AreEqual( null, m_library1Implementation.StrictlySimilar( m_library1Specification ) );
		}

		// Test IMusicLibraryCoordinator.AggregateAll()
		// Requirement : Radio are aggregated from MusicMatch and iTunes
		// Result      : IRepository contains the two radios
		[Test]
		public void Aggregate_Radios_FromSeveralSourcesWithSameName()
		{
			// Set up the library
			m_libraryConfiguration1.AggregationMode = AggregationMode.LibraryOnly;
			m_libraryConfiguration2.AggregationMode = AggregationMode.LibraryOnly;
			Assert.AreEqual( 0, m_repository.SelectRadios( String.Empty, String.Empty ).Count );

			m_radios1.Add( m_radio1SameName );
			m_musicLibraries.Add( MusicApplicationIds.MusicMatch, m_library1 );
			m_radios2.Add( m_radio2SameName );
			m_musicLibraries.Add( MusicApplicationIds.iTunes, m_library2 );

			// Create the engine
			CreateLibraryCoordinator();

			Log( m_repository.ToString() );
			m_musicLibraryCoordinator.AggregateAll();
			Assert.IsTrue( m_aggregationLibrary1Ended.WaitOne( 1000, false ) );
			Assert.IsTrue( m_aggregationLibrary2Ended.WaitOne( 1000, false ) );
			Log( m_repository.ToString() );

			// Assertion : both radios are aggregated
			Assert.AreEqual( 2, m_repository.SelectRadios( String.Empty, String.Empty ).Count );

			Log( m_library1Implementation );
			m_library1Specification.Add( "Added", MusicApplicationIds.MusicMatch );
			m_library1Specification.Add( "Started", MusicApplicationIds.MusicMatch );
			m_library1Specification.Add( "Ended", MusicApplicationIds.MusicMatch );
			m_library2Specification.Add( "Added", MusicApplicationIds.iTunes );
			m_library2Specification.Add( "Started", MusicApplicationIds.iTunes );
			m_library2Specification.Add( "Ended", MusicApplicationIds.iTunes );
			Assert.AreEqual( null, m_library1Implementation.StrictlySimilar( m_library1Specification ) );
			Assert.AreEqual( null, m_library2Implementation.StrictlySimilar( m_library2Specification ) );
		}


		// Test IMusicLibraryCoordinator.AggregateAll()
		// Requirement : One of the two libraries is no longer aggregated
		// Result      : The artefacts from the removed library are removed from the repository
		[Test]
		public void RemoveLibrary()
		{
			// Prepopulate the database
			m_repository.Add( m_track1 );
			m_repository.Add( m_playlist1 );
			m_repository.Add( m_radio1 );

			// Set up the library
			m_libraryConfiguration1.AggregationMode = AggregationMode.None;
			m_musicLibraries.Add( MusicApplicationIds.MusicMatch, m_library1 );
			m_libraryConfiguration2.AggregationMode = AggregationMode.LibraryOnly;
			m_tracks2.Add( m_track3 );
			m_playlists2.Add( m_playlist2 );
			m_radios2.Add( m_radio2 );
			m_musicLibraries.Add( MusicApplicationIds.iTunes, m_library2 );

			// Create the engine
			CreateLibraryCoordinator();

			Log( m_repository.ToString() );
			m_musicLibraryCoordinator.AggregateAll();
			Assert.IsTrue( m_aggregationLibrary1Ended.WaitOne( 1000, false ) );
			Assert.IsTrue( m_aggregationLibrary2Ended.WaitOne( 1000, false ) );
			Log( m_repository.ToString() );

			// Assertion : only the objects from iTunes have been aggregated
			Assert.AreEqual( 1, m_repository.SelectMusicTracks( String.Empty, String.Empty ).Count );
			// AreEqual compares through Equals, so this checks that the stored track matches track
			// 3, not that it is the same object.
			Assert.AreEqual( m_track3, m_repository.SelectMusicTracks( String.Empty, String.Empty )[0] );
			Assert.AreEqual( 1, m_repository.SelectMusicPlaylists( String.Empty, String.Empty ).Count );
			Assert.AreEqual( m_playlist2, m_repository.SelectMusicPlaylists( String.Empty, String.Empty )[0] );
			Assert.AreEqual( 1, m_repository.SelectRadios( String.Empty, String.Empty ).Count );
			Assert.AreEqual( m_radio2, m_repository.SelectRadios( String.Empty, String.Empty )[0] );

			Log( m_library1Implementation );
			m_library1Specification.Add( "Added", MusicApplicationIds.MusicMatch );
			m_library1Specification.Add( "Started", MusicApplicationIds.MusicMatch );
			m_library1Specification.Add( "Ended", MusicApplicationIds.MusicMatch );
			m_library2Specification.Add( "Added", MusicApplicationIds.iTunes );
			m_library2Specification.Add( "Started", MusicApplicationIds.iTunes );
			m_library2Specification.Add( "Ended", MusicApplicationIds.iTunes );

			Assert.AreEqual( null, m_library1Implementation.StrictlySimilar( m_library1Specification ) );
			Assert.AreEqual( null, m_library2Implementation.StrictlySimilar( m_library2Specification ) );
		}


		// Test IMusicLibraryCoordinator.CancelAggregation()
		// Requirement : The aggregation is canceled
		// Result      : The repository is implementation dependent
		[RepeatedTest( TestRepetitionCount )]
		public void CancelAggregation()
		{
			// Set up the libraries
			m_libraryConfiguration1.AggregationMode = AggregationMode.LibraryOnly;
			m_tracks1.Add( m_track1 );
			m_playlists1.Add( m_playlist1 );
			m_radios1.Add( m_radio1 );
			m_musicLibraries.Add( MusicApplicationIds.MusicMatch, m_library1 );
			// Each mock library pauses between items so that the cancel can land while aggregation
			// is still running.
			m_mockLibrary1.SleepingDelay = 10;
			// A random track limit varies how far each library gets before the cancel.
			m_mockLibrary1.MaxTracksCount = m_randomGenerator.Next( 0, 20 );
			m_libraryConfiguration2.AggregationMode = AggregationMode.LibraryOnly;
			m_tracks2.Add( m_track3 );
			m_playlists2.Add( m_playlist2 );
			m_radios2.Add( m_radio2 );
			m_musicLibraries.Add( MusicApplicationIds.iTunes, m_library2 );
			m_mockLibrary2.SleepingDelay = 10;
			m_mockLibrary2.MaxTracksCount = m_randomGenerator.Next( 0, 20 );

			// Create the engine
			CreateLibraryCoordinator();

			m_musicLibraryCoordinator.AggregateAll();
			// The pause before cancelling is random, so across the repetitions the cancel can land
			// before a library starts, while it runs, or after it has finished.
			int milliseconds = m_randomGenerator.Next( 0, 1000 );
			Log( String.Format( "Waiting {0}ms", milliseconds ) );
			Thread.Sleep( m_randomGenerator.Next( 0, milliseconds ) );
			// The cancel is issued from the test thread while aggregation may still be running.
			m_musicLibraryCoordinator.CancelAggregation();
			// A cancelled library raises no Finished event, so a fixed sleep replaces the events;
			// it is longer than the one-second timeouts used elsewhere.
			Thread.Sleep( 1300 );

			// Each library must end in exactly one of these three sequences: a normal end, a
			// cancel after start, or a cancel before start. Any mixed or partial trace fails.
			AssertTraceIn( new string[] {
                "Added(MusicMatch);Started(MusicMatch);Ended(MusicMatch)",
                "Added(MusicMatch);Started(MusicMatch);Canceled(MusicMatch)",
                "Added(MusicMatch);Canceled(MusicMatch)"}, m_library1Implementation.ToString() );
			AssertTraceIn( new string[] {
                "Added(iTunes);Started(iTunes);Ended(iTunes)",
                "Added(iTunes);Started(iTunes);Canceled(iTunes)",
                "Added(iTunes);Canceled(iTunes)"}, m_library2Implementation.ToString() );
		}

		// Checks the string representation of the minimal date
		[Test, Category( "Spike" )]
		public void DateTimeSpike()
		{
			// DateTime.ToString uses the current culture, so this expected text only matches under
			// a culture with day.month.year order and a 24-hour clock.
			string testExpected = "01.01.0001 00:00:00";

			DateTime dt = DateTime.MinValue;
			Assert.AreEqual( testExpected, dt.ToString() );
		}


		private void Log( string message )
		{
			Console.WriteLine( message );
			// Flushing keeps log lines in order with output written by handlers on other threads.
			Console.Out.Flush();
		}

		private void Log( ExecutionTrace trace )
		{
			// This is the trace's indented form, used for logging only; AssertTraceIn compares
			// against the plain ToString form.
			Console.WriteLine( trace.ToString( 0 ) );
			Console.Out.Flush();
		}

		private void CreateLibraryCoordinator()
		{
			// The aggregator receives the same library collection as the coordinator, so libraries
			// added in a test before this call are seen by both.
			m_musicLibraryCoordinator = new MusicLibraryCoordinator( m_musicLibraries, m_repository, new Aggregator( m_musicLibraries, ThreadPriority.Normal ) );
			// Handlers are attached right after construction and before any AggregateAll, so no
			// event from a run can be missed.
			m_musicLibraryCoordinator.AggregationAdded += new AggregationEventHandler( OnAggregationAdded );
			m_musicLibraryCoordinator.AggregationStarted += new AggregationEventHandler( OnAggregationStarted );
			m_musicLibraryCoordinator.AggregationCanceled += new AggregationEventHandler( OnAggregationCanceled );
			m_musicLibraryCoordinator.AggregationFinished += new AggregationEventHandler( OnAggregationFinished );
		}

		// Called when an aggregation is added
		private void OnAggregationAdded( object sender, AggregationEventArgs e )
		{
			// Events are filtered by reference, so each trace records only its own library and
			// anything else is ignored.
			if ( e.Library == m_library1 )
				m_library1Implementation.Add( "Added", e.Library.Id );
			if ( e.Library == m_library2 )
				m_library2Implementation.Add( "Added", e.Library.Id );
		}

		// Called when an aggregation started
		private void OnAggregationStarted( object sender, AggregationEventArgs e )
		{
			if ( e.Library == m_library1 )
				m_library1Implementation.Add( "Started", e.Library.Id );
			if ( e.Library == m_library2 )
				m_library2Implementation.Add( "Started", e.Library.Id );
		}

		// Called when an aggregation is canceled
		private void OnAggregationCanceled( object sender, AggregationEventArgs e )
		{
			if ( e.Library == m_library1 )
				m_library1Implementation.Add( "Canceled", e.Library.Id );
			if ( e.Library == m_library2 )
				m_library2Implementation.Add( "Canceled", e.Library.Id );
		}

		// Called when an aggregation ended
		private void OnAggregationFinished( object sender, AggregationEventArgs e )
		{
			Log( String.Format( "OnAggregationFinished : {0}", e.Library.Id ) );

			// The trace entry is added before the event is set, because the waiting test thread
			// reads the trace as soon as WaitOne returns.
			if ( e.Library == m_library1 )
				m_library1Implementation.Add( "Ended", e.Library.Id );
			if ( e.Library == m_library2 )
				m_library2Implementation.Add( "Ended", e.Library.Id );

			// Only Finished signals the events; Added, Started and Canceled never wake a waiting
			// test.
			if ( e.Library == m_library1 )
				m_aggregationLibrary1Ended.Set();
			if ( e.Library == m_library2 )
				m_aggregationLibrary2Ended.Set();
		}

		// Test the existence of a trace among allowed ones
		private void AssertTraceIn( string[] allowedTraces, string effectiveTrace )
		{
			// Matching is exact string equality, so the trace's separators and letter case must
			// match the allowed entries exactly.
			ArrayList list = new ArrayList( allowedTraces );
			Assert.IsTrue( list.Contains( effectiveTrace ), String.Format( "Trace : {0} is not valid", effectiveTrace ) );
		}

		#endregion
	}
}
