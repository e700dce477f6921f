/*
 * Tests a music sequencer that drives a mocked player coordinator through a queue of repository
 * tracks. Before every test, SetUp builds a fresh repository with four tracks and a two-track
 * playlist, two mock applications that each own a mock player, and a mock coordinator whose player
 * lookup calls back into this class. It also builds a record-and-replay file persistence mock that
 * answers true when asked whether track 0's file exists. Tests fill the queue with Append, move
 * through it with Next, Play, Pause, Stop, Home, Previous and MoveTo, and raise the coordinator's
 * finished event by hand to advance playback. Most tests end by comparing the coordinator's
 * recorded calls with an expected call trace; others cover the DJList playlist, its save and
 * reload, and timing runs.
 */
using System;
using System.IO;
using System.Threading;
using NUnit.Framework;
using NUnit.Framework.Extensions;
//
using Calbelia.Testing;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.IO;
using Calbelia.Runtime;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Source.Music.Engine.DataProviders;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
//
using EasyMockNET;

namespace Calbelia.StreamPoint.Source.Music.Engine.Application {
	/// <summary>
	/// SetUp rebuilds all fixture state before every test, so tests share no sequencer, repository
	/// or mock with each other; the constants below configure the repeated shuffle tests and the
	/// timing runner.
	/// </summary>
	[TestFixture]
	public class MusicSequencerTest : TestCase {
		/// <summary>
		/// Number of times each method marked RepeatedTest runs, here 2, so each shuffle test walks
		/// two separate shuffles.
		/// </summary>
		private const int TestRepetitionCount = 2;
		//
		public const int RepositorySize = 10000;
		/// <summary>
		/// RoundCount and RepetitionCount, both 1, are the first two arguments of the TestRunner
		/// built in SetUp for the timing tests.
		/// </summary>
		private const int RoundCount = 1;
		private const int RepetitionCount = 1;
		//
		private const bool Deterministic = true;
		private const bool NonDeterministic = false;
		private const bool SummaryOnly = true;
		private const bool WithDetails = false;
		//
		[NonSerialized]
		static private Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();
		/// <summary>
		/// Rebuilt in every SetUp; the sequencer selects tracks from it, and the DJList tests
		/// select the DJList playlist from it.
		/// </summary>
		private IMusicRepository m_repository;
		private IMusicPlaylist m_djList;
		/// <summary>
		/// Tracks keyed 0 to 3; a query such as Key = '2' in a test selects exactly one of them for
		/// Append.
		/// </summary>
		private IMusicTrack m_track0;
		private IMusicTrack m_track1;
		private IMusicTrack m_track2;
		private IMusicTrack m_track3;
		/// <summary>
		/// Playlist keyed 0 that SetUp fills with tracks 0 and 1; AppendPlaylist_PlayFinished
		/// selects it.
		/// </summary>
		private IMusicPlaylist m_playlist1;
		/// <summary>
		/// Radio used only by PlayRadio, which plays it without queuing it.
		/// </summary>
		private IRadio m_radio1;
		/// <summary>
		/// One mock coordinator object seen three ways: through the interface given to the
		/// sequencer, as the concrete mock used to set CurrentPlayer and raise Finished, and as
		/// IMock used to read and compare its recorded calls.
		/// </summary>
		private IMusicPlayerCoordinator m_playerCoordinator;
		private MockMusicPlayerCoordinator m_mockPlayerCoordinator;
		private IMock m_playerCoordinatorImpl;
		/// <summary>
		/// Expected coordinator calls; tests clear it, add the calls they expect, and compare it
		/// with the mock's recorded trace at the end.
		/// </summary>
		private IExecutionTrace m_playerCoordinatorSpecification;
		/// <summary>
		/// Two mock applications, each parent of one mock player: player1 has priority 1 under
		/// application1, player2 has priority 2 under application2.
		/// </summary>
		private IMusicApplication m_application1;
		private MockMusicApplication m_mockApplication1;
		private IMusicApplication m_application2;
		private MockMusicApplication m_mockApplication2;
		private IMusicPlayer m_musicPlayer1;
		private MockMusicPlayer m_mockMusicPlayer1;
		private IMusicPlayer m_musicPlayer2;
		private MockMusicPlayer m_mockMusicPlayer2;
		/// <summary>
		/// Object under test, built in SetUp over the repository, coordinator and persistence mocks
		/// and disposed in TearDown.
		/// </summary>
		private IMusicSequencer m_sequencer;
		/// <summary>
		/// m_filePersistence is the proxy handed to the sequencer; m_mockFilePersistence is the
		/// control that records its expected calls and switches it to replay.
		/// </summary>
		private IFilePersistence m_filePersistence;
		private IMockControl m_mockFilePersistence;
		private Performance m_performance;
		/// <summary>
		/// Runner that executes the delegates the timing tests add and returns their TestResults.
		/// </summary>
		private TestRunner m_testRunner;
		/// <summary>
		/// A Query built with no arguments; DoAppendAllRepositoryTracksToDJList passes it to
		/// MusicDataProvider when it appends repository tracks.
		/// </summary>
		private Query m_query;
		/// <summary>
		/// Player that PlayerForIMusicTrack returns to the mock coordinator whatever the track;
		/// tests assign it to choose which application the sequencer sees, and null means no
		/// player.
		/// </summary>
		private IMusicPlayer m_playerForMusicTrack;

		/// <summary>
		/// The fixture-level hooks only defer to the TestCase base class; all per-test state is
		/// built in SetUp.
		/// </summary>
		[TestFixtureSetUp]
		override public void FixtureSetUp() {
			base.FixtureSetUp();
		}

		[TestFixtureTearDown]
		override public void FixtureTearDown() {
			base.FixtureTearDown();
		}

		/// <summary>
		/// Runs before every test, so each test starts with an empty sequencer queue at position -1
		/// and a coordinator with no current player.
		/// </summary>
		[SetUp]
		override public void SetUp() {
			base.SetUp();
			//
			m_repository = new MusicRepository(new XmlRepositorySerializer());
			m_repository.Path = RepositoryFilePath;
			// Track keyed 0; its Url, the path given here, is the argument the FileExists
			// expectation below is recorded with. Tracks 1 to 3 differ in key, names, the larger
			// 200000 value and the source2 source, and each has its own artist.
			m_track0 = MusicTrack.Create(
				0,
				"name0",
				"album0",
				"artist0",
				"genre0",
				100000,
				@"C:\temp\song0.mp3",
				"MP3",
				128 * 1000,
				"0",
				"source1",
				string.Empty);
			m_track1 = MusicTrack.Create(
				1,
				"name1",
				"album1",
				"artist1",
				"genre1",
				200000,
				@"C:\temp\song1.mp3",
				"MP3",
				128 * 1000,
				"1",
				"source2",
				string.Empty);
			m_track2 = MusicTrack.Create(
				2,
				"name2",
				"album2",
				"artist2",
				"genre2",
				200000,
				@"C:\temp\song2.mp3",
				"MP3",
				128 * 1000,
				"2",
				"source2",
				string.Empty);
			m_track3 = MusicTrack.Create(
				3,
				"name3",
				"album3",
				"artist3",
				"genre3",
				200000,
				@"C:\temp\song3.mp3",
				"MP3",
				128 * 1000,
				"3",
				"source2",
				string.Empty);
			// Playlist keyed 0 in source2; since tracks 0 and 1 are added to it below, appending
			// its Tracks queues two entries.
			m_playlist1 = MusicPlaylist.Create(
				m_repository,
				0,
				"playlist1",
				"source2",
				string.Empty);
			m_radio1 = Radio.Create(
				1,
				"FranceMusique",
				"classique",
				"http://www.radiofrance.fr/chaines/france-musiques/direct/",
				"iTunes");
			// Built with key -1 and the DJList name and source that the DJList tests select on.
			m_djList = MusicPlaylist.Create(
				m_repository,
				-1,
				"DJList",
				"StreamPoint",
				string.Empty);
			// Adds the four tracks, fills playlist1 with tracks 0 and 1, then adds the filled
			// playlist to the repository.
			m_repository.Add(m_track0);
			m_repository.Add(m_track1);
			m_repository.Add(m_track2);
			m_repository.Add(m_track3);
			m_playlist1.Tracks.Add(m_track0);
			m_playlist1.Tracks.Add(m_track1);
			m_repository.Add(m_playlist1);
			m_repository.InvalidateCache();
			//
			m_application1 = new MockMusicApplication();
			m_mockApplication1 = m_application1 as MockMusicApplication;
			m_mockApplication1.Name = "application1";
			m_musicPlayer1 = new MockMusicPlayer();
			m_mockMusicPlayer1 = m_musicPlayer1 as MockMusicPlayer;
			m_mockMusicPlayer1.Priority = 1;
			// Parent links the player to its application; when the lookup returns this player,
			// ApplicationNameFor is expected to report application1's Name.
			m_mockMusicPlayer1.Parent = m_application1;
			m_application2 = new MockMusicApplication();
			m_mockApplication2 = m_application2 as MockMusicApplication;
			m_mockApplication2.Name = "application2";
			m_musicPlayer2 = new MockMusicPlayer();
			m_mockMusicPlayer2 = m_musicPlayer2 as MockMusicPlayer;
			m_mockMusicPlayer2.Priority = 2;
			m_mockMusicPlayer2.Parent = m_application2;
			m_playerCoordinator = new MockMusicPlayerCoordinator();
			m_mockPlayerCoordinator = m_playerCoordinator as MockMusicPlayerCoordinator;
			// The coordinator starts with no current player, which is the idle case that the seek
			// tests and the early Stop calls rely on.
			m_mockPlayerCoordinator.CurrentPlayer = null;
			// The mock's player lookup calls PlayerForIMusicTrack, which returns
			// m_playerForMusicTrack, so a test chooses the player for a track by assigning that
			// field.
			m_mockPlayerCoordinator.PlayerForIMusicTrackCallBack = new MockMusicPlayerCoordinator.PlayerForIMusicTrackDelegate(PlayerForIMusicTrack);
			m_playerCoordinatorImpl = m_playerCoordinator as IMock;
			// Fresh expected trace for each test; the tests that need one add their calls before
			// acting.
			m_playerCoordinatorSpecification = new ExecutionTrace();
			//
			m_mockFilePersistence = EasyMock.ControlFor(typeof(IFilePersistence));
			m_filePersistence = m_mockFilePersistence.GetMock() as IFilePersistence;
			m_sequencer = new MusicSequencer(m_repository, m_playerCoordinator, m_filePersistence, NullObject.ForType(typeof(IStreamingState)) as IStreamingState);
			//
			m_filePersistence.FileExists(m_track0.Url);
			m_mockFilePersistence.SetDefaultReturnValue(true);
			// Switches the mock to replay; the FileExists calls the sequencer makes from here on
			// get the recorded answer.
			m_mockFilePersistence.Activate();
			//
			m_testRunner = new TestRunner(RoundCount, RepetitionCount, Deterministic);
			m_performance = new Performance();
			m_performance.ComputeMemory = true;
			//
			m_query = new Query();
		}

		/// <summary>
		/// Disposes the sequencer after the base teardown; SetUp builds a new one before the next
		/// test.
		/// </summary>
		[TearDown]
		override public void TearDown() {
			base.TearDown();
			m_sequencer.Dispose();
		}

		//
		// Application
		//

		[Test]
		public void ApplicationNameForTrack_NoPlayer() {
			// With no current player and no player for the track, the sequencer is expected to
			// report no application change and a null application name.
			m_mockPlayerCoordinator.CurrentPlayer = null;
			m_playerForMusicTrack = null;
			Assert.IsFalse(m_sequencer.ApplicationWillChangeFor(m_track0));
			Assert.IsNull(m_sequencer.ApplicationNameFor(m_track0));
		}

		/// <summary>
		/// Walks four states: no current player with player1 for the track gives a change to
		/// application1; player1 as both current and last player gives no change; player2 for the
		/// track gives a change to application2; no player for the track gives a change with a null
		/// name.
		/// </summary>
		[Test]
		public void ApplicationNameForTrack_SeveralPlayers() {
			m_sequencer.Append(MusicDataProvider.GetMusicTracks(m_repository, new Query("Key = '0'")));
			m_mockPlayerCoordinator.CurrentPlayer = null;
			m_playerForMusicTrack = m_musicPlayer1;
			Assert.IsTrue(m_sequencer.ApplicationWillChangeFor(m_track0));
			Assert.IsNotNull(m_sequencer.ApplicationNameFor(m_track0));
			Assert.AreEqual(m_application1.Name, m_sequencer.ApplicationNameFor(m_track0));
			//
			m_mockPlayerCoordinator.CurrentPlayer = m_musicPlayer1;
			// LastPlayer is set together with CurrentPlayer, and the no-change answer is checked
			// with both equal to the track's player.
			m_mockPlayerCoordinator.LastPlayer = m_musicPlayer1;
			Assert.IsFalse(m_sequencer.ApplicationWillChangeFor(m_track0));
			Assert.IsNotNull(m_sequencer.ApplicationNameFor(m_track0));
			Assert.AreEqual(m_application1.Name, m_sequencer.ApplicationNameFor(m_track0));
			//
			m_playerForMusicTrack = m_musicPlayer2;
			Assert.IsTrue(m_sequencer.ApplicationWillChangeFor(m_track0));
			Assert.IsNotNull(m_sequencer.ApplicationNameFor(m_track0));
			Assert.AreEqual(m_application2.Name, m_sequencer.ApplicationNameFor(m_track0));
			//
			m_playerForMusicTrack = null;
			// Once a current player exists, a null player for the track still counts as a change,
			// but there is no application to name.
			Assert.IsTrue(m_sequencer.ApplicationWillChangeFor(m_track0));
			Assert.IsNull(m_sequencer.ApplicationNameFor(m_track0));
		}

		//
		// Append
		//

		[Test]
		public void AppendOneTrack_PlayFinishedClear() {
			// The expected trace holds one call, Play with track 0.
			m_playerCoordinatorSpecification.Clear();
			m_playerCoordinatorSpecification.Add("Play", m_track0);
			//
			m_sequencer.Append(MusicDataProvider.GetMusicTracks(m_repository, new Query("Key = '0'")));
			Assert.AreEqual(1, m_sequencer.Tracks.Count);
			Assert.AreEqual(-1, m_sequencer.CurrentPosition);
			Assert.IsNull(m_sequencer.CurrentTrack);
			// Stop followed by Next sets track 0 as NextTrack without playing it, and Next is
			// expected to return true.
			m_sequencer.Stop();
			Assert.IsTrue(m_sequencer.Next());
			Assert.AreEqual(m_track0, m_sequencer.NextTrack);
			// Play starts the track that Next selected: the position becomes 0 and track 0 becomes
			// the current track.
			m_sequencer.Play();
			Assert.AreEqual(0, m_sequencer.CurrentPosition);
			Assert.AreEqual(m_track0, m_sequencer.CurrentTrack);
			// Simulates the coordinator finishing a track: the sequencer moves the position to 1,
			// one past the only entry, and clears the current track.
			m_mockPlayerCoordinator.RaiseFinished(null, EventArgs.Empty);
			Assert.AreEqual(1, m_sequencer.CurrentPosition);
			Assert.IsNull(m_sequencer.CurrentTrack);
			// Clear empties the queue and resets the position to -1.
			m_sequencer.Clear();
			Assert.AreEqual(-1, m_sequencer.CurrentPosition);
			Assert.IsNull(m_sequencer.CurrentTrack);
			//
			Assert.AreEqual(null, m_playerCoordinatorImpl.StronglySimilar(m_playerCoordinatorSpecification));
		}
		
		//
		// SeekForward
		//

		[Test]
		public void SeekForward_NoCurrentPlayer() {
			// With no current player the expected trace is only the CurrentPlayer read, checked
			// with StrictlySimilar, and no SeekForward reaches the coordinator.
			m_playerCoordinatorSpecification.Clear();
			m_playerCoordinatorSpecification.Add("get_CurrentPlayer", new object[0]);
			//
			m_mockPlayerCoordinator.CurrentPlayer = null;
			Assert.AreEqual(-1, m_sequencer.CurrentPosition);
			// Seeking works inside a track and never moves the queue position, which stays -1 in
			// all three seek cases.
			m_sequencer.SeekForward();
			Assert.AreEqual(-1, m_sequencer.CurrentPosition);
			//
			Assert.AreEqual(null, m_playerCoordinatorImpl.StrictlySimilar(m_playerCoordinatorSpecification));
		}

		[Test]
		public void SeekForward_SomeCurrentPlayerStopped() {
			// The current player is stopped: the expected trace has the CurrentPlayer read
			// returning player1 and no SeekForward call.
			m_playerCoordinatorSpecification.Clear();
			m_playerCoordinatorSpecification.Add("get_CurrentPlayer", new object[0], m_musicPlayer1);
			//
			m_mockPlayerCoordinator.CurrentPlayer = m_musicPlayer1;
			m_mockMusicPlayer1.Status = Status.Stopped;
			Assert.AreEqual(-1, m_sequencer.CurrentPosition);
			m_sequencer.SeekForward();
			Assert.AreEqual(-1, m_sequencer.CurrentPosition);
			//
			Assert.AreEqual(null, m_playerCoordinatorImpl.StronglySimilar(m_playerCoordinatorSpecification));
		}
		
		[Test]
		public void SeekForward_SomeCurrentPlayerPlaying() {
			// The current player is playing, so the expected trace holds SeekForward on the
			// coordinator, while the queue position stays -1.
			m_playerCoordinatorSpecification.Clear();
			m_playerCoordinatorSpecification.Add("SeekForward", new object[0]);
			//
			m_mockPlayerCoordinator.CurrentPlayer = m_musicPlayer1;
			m_mockMusicPlayer1.Status = Status.Playing;
			Assert.AreEqual(-1, m_sequencer.CurrentPosition);
			m_sequencer.SeekForward();
			Assert.AreEqual(-1, m_sequencer.CurrentPosition);
			//
			Assert.AreEqual(null, m_playerCoordinatorImpl.StronglySimilar(m_playerCoordinatorSpecification));
		}

		//
		// SeekBackward
		//

		[Test]
		public void SeekBackward_NoCurrentPlayer() {
			// Same as the forward case with no current player: only CurrentPlayer is read and no
			// SeekBackward is made.
			m_playerCoordinatorSpecification.Clear();
			m_playerCoordinatorSpecification.Add("get_CurrentPlayer", new object[0]);
			//
			m_mockPlayerCoordinator.CurrentPlayer = null;
			Assert.AreEqual(-1, m_sequencer.CurrentPosition);
			m_sequencer.SeekBackward();
			Assert.AreEqual(-1, m_sequencer.CurrentPosition);
			//
			Assert.AreEqual(null, m_playerCoordinatorImpl.StrictlySimilar(m_playerCoordinatorSpecification));
		}

		[Test]
		public void SeekBackward_SomeCurrentPlayerStopped() {
			// A stopped current player: CurrentPlayer is read and returns player1, and no
			// SeekBackward is expected.
			m_playerCoordinatorSpecification.Clear();
			m_playerCoordinatorSpecification.Add("get_CurrentPlayer", new object[0], m_musicPlayer1);
			//
			m_mockPlayerCoordinator.CurrentPlayer = m_musicPlayer1;
			m_mockMusicPlayer1.Status = Status.Stopped;
			Assert.AreEqual(-1, m_sequencer.CurrentPosition);
			m_sequencer.SeekBackward();
			Assert.AreEqual(-1, m_sequencer.CurrentPosition);
			//
			Assert.AreEqual(null, m_playerCoordinatorImpl.StronglySimilar(m_playerCoordinatorSpecification));
		}
		
		[Test]
		public void SeekBackward_SomeCurrentPlayerPlaying() {
			// A playing current player makes the sequencer pass SeekBackward to the coordinator.
			m_playerCoordinatorSpecification.Clear();
			m_playerCoordinatorSpecification.Add("SeekBackward", new object[0]);
			//
			m_mockPlayerCoordinator.CurrentPlayer = m_musicPlayer1;
			m_mockMusicPlayer1.Status = Status.Playing;
			Assert.AreEqual(-1, m_sequencer.CurrentPosition);
			m_sequencer.SeekBackward();
			Assert.AreEqual(-1, m_sequencer.CurrentPosition);
			//
			Assert.AreEqual(null, m_playerCoordinatorImpl.StronglySimilar(m_playerCoordinatorSpecification));
		}

		//
		// Empty
		//
		
		[Test]
		public void Empty_Play() {
			// The trace is left empty: Play on an empty queue must stay at -1 and, under
			// StrictlySimilar, must make no coordinator call.
			m_playerCoordinatorSpecification.Clear();
			//
			Assert.AreEqual(0, m_sequencer.Tracks.Count);
			Assert.AreEqual(-1, m_sequencer.CurrentPosition);
			Assert.IsNull(m_sequencer.CurrentTrack);
			m_sequencer.Play();
			Assert.AreEqual(-1, m_sequencer.CurrentPosition);
			//
			Assert.AreEqual(null, m_playerCoordinatorImpl.StrictlySimilar(m_playerCoordinatorSpecification));
		}

		[Test]
		public void AppendOneGhostTrack_Play() {
			// The expected trace is empty, so Play on a track whose file is missing must raise
			// TrackMissingException before any Play reaches the coordinator.
			m_playerCoordinatorSpecification.Clear();
			//
			m_sequencer.Append(MusicDataProvider.GetMusicTracks(m_repository, new Query("Key = '0'")));
			Assert.AreEqual(1, m_sequencer.Tracks.Count);
			Assert.AreEqual(-1, m_sequencer.CurrentPosition);
			Assert.IsNull(m_sequencer.CurrentTrack);
			m_sequencer.Stop();
			Assert.IsTrue(m_sequencer.Next());
			Assert.AreEqual(m_track0, m_sequencer.NextTrack);
			//
			m_mockFilePersistence.Reset();
			m_filePersistence.FileExists(m_track0.Url);
			m_mockFilePersistence.SetReturnValue(false,1);
			m_mockFilePersistence.Activate();
			//
			try {
				m_sequencer.Play();
				Assert.Fail("TrackMissingException not raised");
			} catch (TrackMissingException) {
			}
			// The failed Play still moved the position to 0 and recorded track 0 as LastTrack,
			// which also stays NextTrack, but there is no current track.
			Assert.AreEqual(0, m_sequencer.CurrentPosition);
			Assert.AreEqual(m_track0, m_sequencer.NextTrack);
			Assert.IsNull(m_sequencer.CurrentTrack);
			Assert.AreEqual(m_track0, m_sequencer.LastTrack);
			//
			Assert.AreEqual(null, m_playerCoordinatorImpl.StronglySimilar(m_playerCoordinatorSpecification));
		}

		[Test]
		public void AppendOneTrack_PlayFinished() {
			// Also follows LastPosition and LastTrack: they stay -1 and null until the first Play,
			// then follow the played track and keep pointing at it after the finished event moves
			// CurrentPosition on.
			m_playerCoordinatorSpecification.Clear();
			m_playerCoordinatorSpecification.Add("Play", m_track0);
			//
			m_sequencer.Append(MusicDataProvider.GetMusicTracks(m_repository, new Query("Key = '0'", "")));
			Assert.AreEqual(1, m_sequencer.Tracks.Count);
			Assert.AreEqual(-1, m_sequencer.CurrentPosition);
			Assert.AreEqual(-1, m_sequencer.LastPosition);
			Assert.IsNull(m_sequencer.NextTrack);
			Assert.IsNull(m_sequencer.CurrentTrack);
			Assert.IsNull(m_sequencer.LastTrack);
			m_sequencer.Stop();
			Assert.IsTrue(m_sequencer.Next());
			Assert.AreEqual(m_track0, m_sequencer.NextTrack);
			Assert.IsNull(m_sequencer.CurrentTrack);
			Assert.IsNull(m_sequencer.LastTrack);
			m_sequencer.Play();
			Assert.AreEqual(0, m_sequencer.CurrentPosition);
			Assert.AreEqual(0, m_sequencer.LastPosition);
			Assert.AreEqual(m_track0, m_sequencer.CurrentTrack);
			Assert.AreEqual(m_track0, m_sequencer.LastTrack);
			m_mockPlayerCoordinator.RaiseFinished(null, EventArgs.Empty);
			Assert.AreEqual(1, m_sequencer.CurrentPosition);
			Assert.AreEqual(0, m_sequencer.LastPosition);
			Assert.IsNull(m_sequencer.CurrentTrack);
			Assert.AreEqual(m_track0, m_sequencer.LastTrack);
			//
			Assert.AreEqual(null, m_playerCoordinatorImpl.StronglySimilar(m_playerCoordinatorSpecification));
		}

		[Test]
		public void AppendTwoTracks_PlayFinishedPlayFinished() {
			// The expected trace lists Play for track 0 and then Play for track 1.
			m_playerCoordinatorSpecification.Clear();
			m_playerCoordinatorSpecification.Add("Play", m_track0);
			m_playerCoordinatorSpecification.Add("Play", m_track1);
			//
			m_sequencer.Append(MusicDataProvider.GetMusicTracks(m_repository, new Query("Key = '0'", "")));
			m_sequencer.Append(MusicDataProvider.GetMusicTracks(m_repository, new Query("Key = '1'", "")));
			Assert.AreEqual(2, m_sequencer.Tracks.Count);
			Assert.AreEqual(-1, m_sequencer.CurrentPosition);
			Assert.AreEqual(-1, m_sequencer.LastPosition);
			Assert.IsNull(m_sequencer.NextTrack);
			Assert.IsNull(m_sequencer.CurrentTrack);
			Assert.IsNull(m_sequencer.LastTrack);
			m_sequencer.Stop();
			Assert.IsTrue(m_sequencer.Next());
			Assert.AreEqual(m_track0, m_sequencer.NextTrack);
			Assert.IsNull(m_sequencer.CurrentTrack);
			Assert.IsNull(m_sequencer.LastTrack);
			m_sequencer.Play();
			Assert.AreEqual(0, m_sequencer.CurrentPosition);
			Assert.AreEqual(0, m_sequencer.LastPosition);
			Assert.AreEqual(m_track0, m_sequencer.CurrentTrack);
			Assert.AreEqual(m_track0, m_sequencer.LastTrack);
			m_mockPlayerCoordinator.RaiseFinished(null, EventArgs.Empty);
			Assert.AreEqual(1, m_sequencer.CurrentPosition);
			Assert.AreEqual(0, m_sequencer.LastPosition);
			Assert.IsNull(m_sequencer.CurrentTrack);
			Assert.AreEqual(m_track0, m_sequencer.LastTrack);
			// Play without Next starts the entry at the current position, here track 1 at position
			// 1, because the finished event already moved the position there.
			m_sequencer.Play();
			Assert.AreEqual(1, m_sequencer.CurrentPosition);
			Assert.AreEqual(1, m_sequencer.LastPosition);
			Assert.AreEqual(m_track1, m_sequencer.CurrentTrack);
			Assert.AreEqual(m_track1, m_sequencer.LastTrack);
			// The second finished event moves the position to 2, past the last of the two entries,
			// while LastPosition and LastTrack stay on track 1.
			m_mockPlayerCoordinator.RaiseFinished(null, EventArgs.Empty);
			Assert.AreEqual(2, m_sequencer.CurrentPosition);
			Assert.AreEqual(1, m_sequencer.LastPosition);
			Assert.IsNull(m_sequencer.CurrentTrack);
			Assert.AreEqual(m_track1, m_sequencer.LastTrack);
			//
			Assert.AreEqual(null, m_playerCoordinatorImpl.StronglySimilar(m_playerCoordinatorSpecification));
		}

		[Test]
		public void AppendTwoTracks_PlayFinished_AppendOneTrack_PlayFinished() {
			// Two Plays are expected even though a third track is appended halfway, because the
			// third entry is never played.
			m_playerCoordinatorSpecification.Clear();
			m_playerCoordinatorSpecification.Add("Play", m_track0);
			m_playerCoordinatorSpecification.Add("Play", m_track1);
			//
			m_sequencer.Append(MusicDataProvider.GetMusicTracks(m_repository, new Query("Key = '0'")));
			m_sequencer.Append(MusicDataProvider.GetMusicTracks(m_repository, new Query("Key = '1'")));
			Assert.AreEqual(2, m_sequencer.Tracks.Count);
			Assert.AreEqual(-1, m_sequencer.CurrentPosition);
			Assert.AreEqual(-1, m_sequencer.LastPosition);
			Assert.IsNull(m_sequencer.NextTrack);
			Assert.IsNull(m_sequencer.CurrentTrack);
			Assert.IsNull(m_sequencer.LastTrack);
			m_sequencer.Stop();
			Assert.IsTrue(m_sequencer.Next());
			Assert.AreEqual(m_track0, m_sequencer.NextTrack);
			Assert.IsNull(m_sequencer.CurrentTrack);
			Assert.IsNull(m_sequencer.LastTrack);
			m_sequencer.Play();
			Assert.AreEqual(0, m_sequencer.CurrentPosition);
			Assert.AreEqual(0, m_sequencer.LastPosition);
			Assert.AreEqual(m_track0, m_sequencer.CurrentTrack);
			Assert.AreEqual(m_track0, m_sequencer.LastTrack);
			m_mockPlayerCoordinator.RaiseFinished(null, EventArgs.Empty);
			Assert.AreEqual(1, m_sequencer.CurrentPosition);
			Assert.AreEqual(0, m_sequencer.LastPosition);
			Assert.IsNull(m_sequencer.CurrentTrack);
			Assert.AreEqual(m_track0, m_sequencer.LastTrack);
			// Appending between tracks adds track 2 at the end and leaves the position at 1 and
			// NextTrack on track 1.
			m_sequencer.Append(MusicDataProvider.GetMusicTracks(m_repository, new Query("Key = '2'")));
			Assert.AreEqual(3, m_sequencer.Tracks.Count);
			Assert.AreEqual(1, m_sequencer.CurrentPosition);
			Assert.AreEqual(0, m_sequencer.LastPosition);
			Assert.AreEqual(m_track1, m_sequencer.NextTrack);
			Assert.IsNull(m_sequencer.CurrentTrack);
			m_sequencer.Play();
			Assert.AreEqual(3, m_sequencer.Tracks.Count);
			Assert.AreEqual(1, m_sequencer.CurrentPosition);
			Assert.AreEqual(1, m_sequencer.LastPosition);
			Assert.AreEqual(m_track1, m_sequencer.NextTrack);
			Assert.AreEqual(m_track1, m_sequencer.CurrentTrack);
			Assert.AreEqual(m_track1, m_sequencer.LastTrack);
			//
			Assert.AreEqual(1, m_sequencer.LastPosition);
			Assert.AreEqual(m_track1, m_sequencer.LastTrack);
			// The final finished event moves the position to 2, where the third track waits
			// unplayed.
			m_mockPlayerCoordinator.RaiseFinished(null, EventArgs.Empty);
			Assert.AreEqual(2, m_sequencer.CurrentPosition);
			Assert.IsNull(m_sequencer.CurrentTrack);
			Assert.AreEqual(m_track1, m_sequencer.LastTrack);
			//
			Assert.AreEqual(null, m_playerCoordinatorImpl.StronglySimilar(m_playerCoordinatorSpecification));
		}

		[Test]
		public void AppendTwoTracks_PlayFinishedStopPlayFinished() {
			// One Stop is expected: the first Stop runs with no current player, the second while
			// player1 is marked playing.
			m_playerCoordinatorSpecification.Clear();
			m_playerCoordinatorSpecification.Add("Play", m_track0);
			m_playerCoordinatorSpecification.Add("Stop", new object[0]);
			m_playerCoordinatorSpecification.Add("Play", m_track1);
			//
			m_sequencer.Append(MusicDataProvider.GetMusicTracks(m_repository, new Query("Key = '0'")));
			m_sequencer.Append(MusicDataProvider.GetMusicTracks(m_repository, new Query("Key = '1'")));
			Assert.AreEqual(2, m_sequencer.Tracks.Count);
			Assert.AreEqual(-1, m_sequencer.CurrentPosition);
			Assert.AreEqual(-1, m_sequencer.LastPosition);
			Assert.IsNull(m_sequencer.NextTrack);
			Assert.IsNull(m_sequencer.CurrentTrack);
			Assert.IsNull(m_sequencer.LastTrack);
			m_sequencer.Stop();
			Assert.IsTrue(m_sequencer.Next());
			Assert.AreEqual(m_track0, m_sequencer.NextTrack);
			Assert.IsNull(m_sequencer.CurrentTrack);
			Assert.IsNull(m_sequencer.LastTrack);
			m_sequencer.Play();
			// The test sets player1 as current and playing so that the later Stop finds an active
			// player.
			m_mockPlayerCoordinator.CurrentPlayer = m_musicPlayer1;
			m_mockMusicPlayer1.Status = Status.Playing;
			Assert.AreEqual(0, m_sequencer.CurrentPosition);
			Assert.AreEqual(0, m_sequencer.LastPosition);
			Assert.AreEqual(m_track0, m_sequencer.CurrentTrack);
			Assert.AreEqual(m_track0, m_sequencer.LastTrack);
			m_mockPlayerCoordinator.RaiseFinished(null, EventArgs.Empty);
			Assert.AreEqual(1, m_sequencer.CurrentPosition);
			Assert.AreEqual(0, m_sequencer.LastPosition);
			Assert.IsNull(m_sequencer.CurrentTrack);
			Assert.AreEqual(m_track0, m_sequencer.LastTrack);
			m_sequencer.Stop();
			// The player is marked stopped after Stop, so the next Play starts track 1 at position
			// 1, which the finished event then moves to 2.
			m_mockMusicPlayer1.Status = Status.Stopped;
			Assert.AreEqual(1, m_sequencer.CurrentPosition);
			m_sequencer.Play();
			//
			m_mockPlayerCoordinator.RaiseFinished(null, EventArgs.Empty);
			Assert.AreEqual(2, m_sequencer.CurrentPosition);
			Assert.AreEqual(1, m_sequencer.LastPosition);
			Assert.IsNull(m_sequencer.CurrentTrack);
			Assert.AreEqual(m_track1, m_sequencer.LastTrack);
			//
			Assert.AreEqual(null, m_playerCoordinatorImpl.StronglySimilar(m_playerCoordinatorSpecification));
		}

		[Test]
		public void AppendTwoTracks_PlayPausePauseFinished() {
			// Both Pause calls are expected on the coordinator: the first while playing, the
			// second while paused, after which the test marks the player playing again.
			m_playerCoordinatorSpecification.Clear();
			m_playerCoordinatorSpecification.Add("Play", m_track0);
			m_playerCoordinatorSpecification.Add("Pause", new object[0]);
			m_playerCoordinatorSpecification.Add("Pause", new object[0]);
			//
			m_sequencer.Append(MusicDataProvider.GetMusicTracks(m_repository, new Query("Key = '0'")));
			m_sequencer.Append(MusicDataProvider.GetMusicTracks(m_repository, new Query("Key = '1'")));
			Assert.AreEqual(2, m_sequencer.Tracks.Count);
			Assert.AreEqual(-1, m_sequencer.CurrentPosition);
			Assert.AreEqual(-1, m_sequencer.LastPosition);
			Assert.IsNull(m_sequencer.NextTrack);
			Assert.IsNull(m_sequencer.CurrentTrack);
			Assert.IsNull(m_sequencer.LastTrack);
			m_sequencer.Stop();
			Assert.IsTrue(m_sequencer.Next());
			Assert.AreEqual(m_track0, m_sequencer.NextTrack);
			m_sequencer.Play();
			m_mockPlayerCoordinator.CurrentPlayer = m_musicPlayer1;
			m_mockMusicPlayer1.Status = Status.Playing;
			Assert.AreEqual(0, m_sequencer.CurrentPosition);
			m_sequencer.Pause();
			m_mockMusicPlayer1.Status = Status.Paused;
			// Pausing and resuming never move the position; only the finished event moves it from
			// 0 to 1.
			Assert.AreEqual(0, m_sequencer.CurrentPosition);
			m_sequencer.Pause();
			m_mockMusicPlayer1.Status = Status.Playing;
			Assert.AreEqual(0, m_sequencer.CurrentPosition);
			m_mockPlayerCoordinator.RaiseFinished(null, EventArgs.Empty);
			Assert.AreEqual(1, m_sequencer.CurrentPosition);
			//
			Assert.AreEqual(null, m_playerCoordinatorImpl.StronglySimilar(m_playerCoordinatorSpecification));
		}

		[Test]
		public void AppendOneTrack_PlayDeletePause() {
			// No trace is checked; this test only requires Pause to raise TrackMissingException
			// when the playing track's file is gone.
			m_sequencer.Append(MusicDataProvider.GetMusicTracks(m_repository, new Query("Key = '0'")));
			Assert.IsTrue(m_sequencer.Next());
			m_sequencer.Play();
			m_mockPlayerCoordinator.CurrentPlayer = m_musicPlayer1;
			m_mockMusicPlayer1.Status = Status.Playing;
			// The file is gone while it plays.
			m_mockFilePersistence.Reset();
			m_filePersistence.FileExists(m_track0.Url);
			m_mockFilePersistence.SetDefaultReturnValue(false);
			m_mockFilePersistence.Activate();
			//
			try {
				m_sequencer.Pause();
				Assert.Fail("TrackMissingException not raised");
			} catch (TrackMissingException) {
			}
		}

		[Test]
		public void AppendTwoTracks_PlayPausePauseStop() {
			// Like the pause test but ending in Stop: the expected trace lists Play and two
			// Pauses.
			m_playerCoordinatorSpecification.Clear();
			m_playerCoordinatorSpecification.Add("Play", m_track0);
			m_playerCoordinatorSpecification.Add("Pause", new object[0]);
			m_playerCoordinatorSpecification.Add("Pause", new object[0]);
			//
			m_sequencer.Append(MusicDataProvider.GetMusicTracks(m_repository, new Query("Key = '0'")));
			m_sequencer.Append(MusicDataProvider.GetMusicTracks(m_repository, new Query("Key = '1'")));
			Assert.AreEqual(2, m_sequencer.Tracks.Count);
			Assert.AreEqual(-1, m_sequencer.CurrentPosition);
			Assert.AreEqual(-1, m_sequencer.LastPosition);
			Assert.IsNull(m_sequencer.NextTrack);
			Assert.IsNull(m_sequencer.CurrentTrack);
			Assert.IsNull(m_sequencer.LastTrack);
			m_sequencer.Stop();
			Assert.IsTrue(m_sequencer.Next());
			Assert.AreEqual(m_track0, m_sequencer.NextTrack);
			m_sequencer.Play();
			m_mockPlayerCoordinator.CurrentPlayer = m_musicPlayer1;
			m_mockMusicPlayer1.Status = Status.Playing;
			Assert.AreEqual(0, m_sequencer.CurrentPosition);
			m_sequencer.Pause();
			m_mockMusicPlayer1.Status = Status.Paused;
			Assert.AreEqual(0, m_sequencer.CurrentPosition);
			m_sequencer.Pause();
			m_mockMusicPlayer1.Status = Status.Playing;
			Assert.AreEqual(0, m_sequencer.CurrentPosition);
			// Stop keeps the position at 0; unlike a finished event, it does not advance the
			// queue.
			m_sequencer.Stop();
			m_mockMusicPlayer1.Status = Status.Stopped;
			Assert.AreEqual(0, m_sequencer.CurrentPosition);
			//
			Assert.AreEqual(null, m_playerCoordinatorImpl.StronglySimilar(m_playerCoordinatorSpecification));
		}

		[Test]
		public void AppendTwoTracks_PlayFinishedHome() {
			// The expected trace is Play for track 0 and one Stop, issued while player1 is marked
			// playing.
			m_playerCoordinatorSpecification.Clear();
			m_playerCoordinatorSpecification.Add("Play", m_track0);
			m_playerCoordinatorSpecification.Add("Stop", new object[0]);
			//
			m_sequencer.Append(MusicDataProvider.GetMusicTracks(m_repository, new Query("Key = '0'", "")));
			m_sequencer.Append(MusicDataProvider.GetMusicTracks(m_repository, new Query("Key = '1'", "")));
			Assert.AreEqual(2, m_sequencer.Tracks.Count);
			Assert.AreEqual(-1, m_sequencer.CurrentPosition);
			Assert.AreEqual(-1, m_sequencer.LastPosition);
			Assert.IsNull(m_sequencer.NextTrack);
			Assert.IsNull(m_sequencer.CurrentTrack);
			Assert.IsNull(m_sequencer.LastTrack);
			m_sequencer.Stop();
			Assert.IsTrue(m_sequencer.Next());
			Assert.AreEqual(m_track0, m_sequencer.NextTrack);
			m_sequencer.Play();
			m_mockPlayerCoordinator.CurrentPlayer = m_musicPlayer1;
			m_mockMusicPlayer1.Status = Status.Playing;
			Assert.AreEqual(0, m_sequencer.CurrentPosition);
			m_mockPlayerCoordinator.RaiseFinished(null, EventArgs.Empty);
			Assert.AreEqual(1, m_sequencer.CurrentPosition);
			Assert.AreEqual(0, m_sequencer.LastPosition);
			m_sequencer.Stop();
			// Home resets CurrentPosition and LastPosition to -1 and clears NextTrack, while
			// LastTrack still names track 0.
			m_sequencer.Home();
			Assert.AreEqual(-1, m_sequencer.CurrentPosition);
			Assert.AreEqual(-1, m_sequencer.LastPosition);
			Assert.IsNull(m_sequencer.NextTrack);
			Assert.IsNull(m_sequencer.CurrentTrack);
			Assert.AreEqual(m_track0, m_sequencer.LastTrack);
			//
			Assert.AreEqual(null, m_playerCoordinatorImpl.StronglySimilar(m_playerCoordinatorSpecification));
		}

		[Test]
		public void AppendTwoTracks_PlayNextFinished() {
			// Next while on track 0 steps over the rest of it: after Stop, Next moves to position
			// 1.
			m_playerCoordinatorSpecification.Clear();
			m_playerCoordinatorSpecification.Add("Play", m_track0);
			m_playerCoordinatorSpecification.Add("Stop", new object[0]);
			//
			m_sequencer.Append(MusicDataProvider.GetMusicTracks(m_repository, new Query("Key = '0'")));
			m_sequencer.Append(MusicDataProvider.GetMusicTracks(m_repository, new Query("Key = '1'")));
			Assert.AreEqual(2, m_sequencer.Tracks.Count);
			Assert.AreEqual(-1, m_sequencer.CurrentPosition);
			Assert.AreEqual(-1, m_sequencer.LastPosition);
			Assert.IsNull(m_sequencer.NextTrack);
			Assert.IsNull(m_sequencer.CurrentTrack);
			Assert.IsNull(m_sequencer.LastTrack);
			m_sequencer.Stop();
			Assert.IsTrue(m_sequencer.Next());
			Assert.AreEqual(m_track0, m_sequencer.NextTrack);
			m_sequencer.Play();
			m_mockPlayerCoordinator.CurrentPlayer = m_musicPlayer1;
			m_mockMusicPlayer1.Status = Status.Playing;
			Assert.AreEqual(0, m_sequencer.CurrentPosition);
			m_sequencer.Stop();
			// Next sets both CurrentPosition and LastPosition to 1 and sets track 1 as NextTrack,
			// but LastTrack stays track 0 since track 1 has not been played.
			m_sequencer.Next();
			Assert.AreEqual(1, m_sequencer.CurrentPosition);
			Assert.AreEqual(1, m_sequencer.LastPosition);
			Assert.AreEqual(m_track1, m_sequencer.NextTrack);
			Assert.IsNull(m_sequencer.CurrentTrack);
			Assert.AreEqual(m_track0, m_sequencer.LastTrack);
			//
			Assert.AreEqual(null, m_playerCoordinatorImpl.StronglySimilar(m_playerCoordinatorSpecification));
		}

		[Test]
		public void AppendTwoTracks_PlayFinishedPrevious() {
			// Previous after the first track finished goes back to position 0 and sets track 0 as
			// NextTrack again without playing it.
			m_playerCoordinatorSpecification.Clear();
			m_playerCoordinatorSpecification.Add("Play", m_track0);
			m_playerCoordinatorSpecification.Add("Stop", new object[0]);
			//
			m_sequencer.Append(MusicDataProvider.GetMusicTracks(m_repository, new Query("Key = '0'", "")));
			m_sequencer.Append(MusicDataProvider.GetMusicTracks(m_repository, new Query("Key = '1'", "")));
			Assert.AreEqual(2, m_sequencer.Tracks.Count);
			Assert.AreEqual(-1, m_sequencer.CurrentPosition);
			Assert.AreEqual(-1, m_sequencer.LastPosition);
			Assert.IsNull(m_sequencer.NextTrack);
			Assert.IsNull(m_sequencer.CurrentTrack);
			Assert.IsNull(m_sequencer.LastTrack);
			m_sequencer.Stop();
			Assert.IsTrue(m_sequencer.Next());
			Assert.AreEqual(m_track0, m_sequencer.NextTrack);
			m_sequencer.Play();
			m_mockPlayerCoordinator.CurrentPlayer = m_musicPlayer1;
			m_mockMusicPlayer1.Status = Status.Playing;
			Assert.AreEqual(0, m_sequencer.CurrentPosition);
			m_mockPlayerCoordinator.RaiseFinished(null, EventArgs.Empty);
			Assert.AreEqual(1, m_sequencer.CurrentPosition);
			m_sequencer.Stop();
			m_sequencer.Previous();
			Assert.AreEqual(0, m_sequencer.CurrentPosition);
			Assert.AreEqual(0, m_sequencer.LastPosition);
			Assert.AreEqual(m_track0, m_sequencer.NextTrack);
			Assert.IsNull(m_sequencer.CurrentTrack);
			Assert.AreEqual(m_track0, m_sequencer.LastTrack);
			//
			Console.WriteLine(m_playerCoordinatorImpl.ExecutionTrace.ToString(2));
			Assert.AreEqual(null, m_playerCoordinatorImpl.StronglySimilar(m_playerCoordinatorSpecification));
		}

		//
		// Shuffle
		//

		[RepeatedTest(TestRepetitionCount)]
		public void SimpleShuffleFourTracks_PlayFinished4Times() {
			// The fixed trace lists Plays of tracks 0 to 3; the actual trace is built from the
			// CurrentTrack each Play produces after the shuffle, and StrictlyEquivalent between
			// the two must return null.
			IExecutionTrace playerCoordinatorSpecification = new ExecutionTrace();
			playerCoordinatorSpecification.Add("Play", m_track0);
			playerCoordinatorSpecification.Add("Play", m_track1);
			playerCoordinatorSpecification.Add("Play", m_track2);
			playerCoordinatorSpecification.Add("Play", m_track3);
			IExecutionTrace playerCoordinatorSpecification2 = new ExecutionTrace();
			//
			m_sequencer.Append(MusicDataProvider.GetMusicTracks(m_repository, new Query("", "TrackNumber ASC")));
			// Shuffling does not start playback or select a track: the count stays 4 and every
			// position and track stays -1 or null.
			m_sequencer.Shuffle(false);
			Assert.AreEqual(4, m_sequencer.Tracks.Count);
			Assert.AreEqual(-1, m_sequencer.CurrentPosition);
			Assert.AreEqual(-1, m_sequencer.LastPosition);
			Assert.IsNull(m_sequencer.NextTrack);
			Assert.IsNull(m_sequencer.CurrentTrack);
			Assert.IsNull(m_sequencer.LastTrack);
			m_sequencer.Stop();
			Assert.IsTrue(m_sequencer.Next());
			m_sequencer.Play();
			Assert.AreEqual(0, m_sequencer.CurrentPosition);
			// Each current track is read right after Play and before the finished event clears it.
			playerCoordinatorSpecification2.Add("Play", m_sequencer.CurrentTrack);
			m_mockPlayerCoordinator.RaiseFinished(null, EventArgs.Empty);
			Assert.AreEqual(1, m_sequencer.CurrentPosition);
			m_sequencer.Play();
			playerCoordinatorSpecification2.Add("Play", m_sequencer.CurrentTrack);
			m_mockPlayerCoordinator.RaiseFinished(null, EventArgs.Empty);
			Assert.AreEqual(2, m_sequencer.CurrentPosition);
			m_sequencer.Play();
			playerCoordinatorSpecification2.Add("Play", m_sequencer.CurrentTrack);
			m_mockPlayerCoordinator.RaiseFinished(null, EventArgs.Empty);
			Assert.AreEqual(3, m_sequencer.CurrentPosition);
			m_sequencer.Play();
			playerCoordinatorSpecification2.Add("Play", m_sequencer.CurrentTrack);
			m_mockPlayerCoordinator.RaiseFinished(null, EventArgs.Empty);
			// Four finished events leave the position at 4, one past the last entry.
			Assert.AreEqual(4, m_sequencer.CurrentPosition);
			//
			Console.WriteLine(playerCoordinatorSpecification2.ToString(2));
			Assert.AreEqual(null, playerCoordinatorSpecification2.StrictlyEquivalent(playerCoordinatorSpecification));
		}

		/// <summary>
		/// Same walk as the plain shuffle test but with Shuffle(true); each of the four tracks has
		/// its own artist, artist0 to artist3.
		/// </summary>
		[RepeatedTest(TestRepetitionCount)]
		public void MaximizeArtistVarietyShuffleFourTracks_PlayFinished4Times() {
			IExecutionTrace playerCoordinatorSpecification = new ExecutionTrace();
			playerCoordinatorSpecification.Add("Play", m_track0);
			playerCoordinatorSpecification.Add("Play", m_track1);
			playerCoordinatorSpecification.Add("Play", m_track2);
			playerCoordinatorSpecification.Add("Play", m_track3);
			IExecutionTrace playerCoordinatorSpecification2 = new ExecutionTrace();
			//
			m_sequencer.Append(MusicDataProvider.GetMusicTracks(m_repository, new Query("", "TrackNumber ASC")));
			m_sequencer.Shuffle(true);
			Assert.AreEqual(4, m_sequencer.Tracks.Count);
			Assert.AreEqual(-1, m_sequencer.CurrentPosition);
			Assert.AreEqual(-1, m_sequencer.LastPosition);
			Assert.IsNull(m_sequencer.NextTrack);
			Assert.IsNull(m_sequencer.CurrentTrack);
			Assert.IsNull(m_sequencer.LastTrack);
			m_sequencer.Stop();
			Assert.IsTrue(m_sequencer.Next());
			m_sequencer.Play();
			Assert.AreEqual(0, m_sequencer.CurrentPosition);
			playerCoordinatorSpecification2.Add("Play", m_sequencer.CurrentTrack);
			m_mockPlayerCoordinator.RaiseFinished(null, EventArgs.Empty);
			Assert.AreEqual(1, m_sequencer.CurrentPosition);
			m_sequencer.Play();
			playerCoordinatorSpecification2.Add("Play", m_sequencer.CurrentTrack);
			m_mockPlayerCoordinator.RaiseFinished(null, EventArgs.Empty);
			Assert.AreEqual(2, m_sequencer.CurrentPosition);
			m_sequencer.Play();
			playerCoordinatorSpecification2.Add("Play", m_sequencer.CurrentTrack);
			m_mockPlayerCoordinator.RaiseFinished(null, EventArgs.Empty);
			Assert.AreEqual(3, m_sequencer.CurrentPosition);
			m_sequencer.Play();
			playerCoordinatorSpecification2.Add("Play", m_sequencer.CurrentTrack);
			m_mockPlayerCoordinator.RaiseFinished(null, EventArgs.Empty);
			Assert.AreEqual(4, m_sequencer.CurrentPosition);
			//
			Console.WriteLine(playerCoordinatorSpecification2.ToString(2));
			Assert.AreEqual(null, playerCoordinatorSpecification2.StrictlyEquivalent(playerCoordinatorSpecification));
		}

		//
		// Playlist
		//

		[Test]
		public void AppendPlaylist_PlayFinished() {
			// Only the first of the playlist's two tracks is played, so the trace holds a single
			// Play with track 0.
			m_playerCoordinatorSpecification.Clear();
			m_playerCoordinatorSpecification.Add("Play", m_track0);
			//
			IMusicPlaylistCollection playlists = m_repository.SelectMusicPlaylists("Key = '0'", "");
			Assert.AreEqual(1, playlists.Count);
			m_sequencer.Append(playlists[0].Tracks);
			Assert.AreEqual(2, m_sequencer.Tracks.Count);
			Assert.AreEqual(-1, m_sequencer.CurrentPosition);
			Assert.IsNull(m_sequencer.CurrentTrack);
			m_sequencer.Stop();
			Assert.IsTrue(m_sequencer.Next());
			Assert.AreEqual(m_track0, m_sequencer.NextTrack);
			m_sequencer.Play();
			Assert.AreEqual(0, m_sequencer.CurrentPosition);
			//
			m_mockPlayerCoordinator.RaiseFinished(null, EventArgs.Empty);
			Assert.AreEqual(1, m_sequencer.CurrentPosition);
			//
			Assert.AreEqual(null, m_playerCoordinatorImpl.StronglySimilar(m_playerCoordinatorSpecification));
		}

		//
		// DJList
		//

		[Test]
		public void RepositoryRecordsDJList() {
			// check DJList
			IMusicPlaylistCollection playlists = m_repository.SelectMusicPlaylists(string.Format("Name = '{0}' AND Source = '{1}'", "DJList", "StreamPoint"), "");
			// Before any Append the repository is expected to hold exactly one DJList, selected by
			// name and source, and the list is empty.
			Assert.AreEqual(1, playlists.Count);
			Assert.AreEqual(0, playlists[0].Tracks.Count);
			//
			m_sequencer.Append(MusicDataProvider.GetMusicTracks(m_repository, new Query("Key = '2'")));
			// check DJList
			playlists = m_repository.SelectMusicPlaylists(string.Format("Name = '{0}' AND Source = '{1}'", "DJList", "StreamPoint"), "");
			// Each Append is copied into the DJList: after the first, the list holds one entry,
			// compared by Url with track 2.
			Assert.AreEqual(1, playlists.Count);
			Assert.AreEqual(1, playlists[0].Tracks.Count);
			Assert.AreEqual(m_track2.Url, playlists[0].Tracks[0].Url);
			//
			m_sequencer.Append(MusicDataProvider.GetMusicTracks(m_repository, new Query("Key = '3'")));
			// check DJList
			playlists = m_repository.SelectMusicPlaylists(string.Format("Name = '{0}' AND Source = '{1}'", "DJList", "StreamPoint"), "");
			// The second Append lands at index 1, so the DJList keeps the order of the appends.
			Assert.AreEqual(1, playlists.Count);
			Assert.AreEqual(2, playlists[0].Tracks.Count);
			Assert.AreEqual(m_track3.Url, playlists[0].Tracks[1].Url);
		}

		[Test]
		public void DJListPersistence() {
			// Reuses RepositoryRecordsDJList to build a two-track DJList, then saves the
			// repository to RepositoryFilePath.
			m_repository.Path = RepositoryFilePath;
			RepositoryRecordsDJList();
			m_repository.Save();
			//
			m_repository.Clear();
			// After Clear and InvalidateCache the select must find no DJList, which shows that the
			// list found afterwards came from Load.
			m_repository.InvalidateCache();
			IMusicPlaylistCollection playlists = m_repository.SelectMusicPlaylists(string.Format("Name = '{0}' AND Source = '{1}'", "DJList", "StreamPoint"), "");
			Assert.AreEqual(0, playlists.Count);
			m_repository.Load();
			//
			playlists = m_repository.SelectMusicPlaylists(string.Format("Name = '{0}' AND Source = '{1}'", "DJList", "StreamPoint"), "");
			// The reloaded DJList must hold tracks 2 and 3 in their appended order, compared by
			// Url.
			Assert.AreEqual(1, playlists.Count);
			Assert.AreEqual(2, playlists[0].Tracks.Count);
			Assert.AreEqual(m_track2.Url, playlists[0].Tracks[0].Url);
			Assert.AreEqual(m_track3.Url, playlists[0].Tracks[1].Url);
		}

		//
		// Radio
		//

		[Test]
		public void PlayRadio() {
			// Play with a radio goes straight to the coordinator as one Play call carrying the
			// radio; nothing is queued first.
			m_playerCoordinatorSpecification.Clear();
			m_playerCoordinatorSpecification.Add("Play", m_radio1);
			//
			m_sequencer.Stop();
			m_sequencer.Play(m_radio1);
			// The formatted trace is not used; the check below works on the recorded calls
			// themselves.
			m_playerCoordinatorImpl.ExecutionTrace.ToString(0);
			//
			Assert.AreEqual(null, m_playerCoordinatorImpl.StronglySimilar(m_playerCoordinatorSpecification));
		}

		[Test]
		public void MoveTo_Found() {
			// Queues tracks 0 to 2 and, with player1 playing, expects one Stop on the coordinator
			// and MoveTo(track 2) to move the position to 2, its index in the queue.
			m_sequencer.Append(MusicDataProvider.GetMusicTracks(m_repository, new Query("Key = '0'")));
			m_sequencer.Append(MusicDataProvider.GetMusicTracks(m_repository, new Query("Key = '1'")));
			m_sequencer.Append(MusicDataProvider.GetMusicTracks(m_repository, new Query("Key = '2'")));
			// The specification is fresh from SetUp, so Stop is added without a Clear.
			m_playerCoordinatorSpecification.Add("Stop");
			m_mockPlayerCoordinator.CurrentPlayer = m_musicPlayer1;
			m_mockMusicPlayer1.Status = Status.Playing;
			m_sequencer.Stop();
			m_sequencer.MoveTo(m_track2);
			Assert.AreEqual(2, m_sequencer.CurrentPosition);
			m_playerCoordinatorImpl.ExecutionTrace.ToString(0);
			//
			Assert.AreEqual(null, m_playerCoordinatorImpl.StronglySimilar(m_playerCoordinatorSpecification));
		}

		[Test]
		public void MoveTo_NotFound() {
			// Track 3 is in the repository but not in the queue; the expected position after
			// MoveTo is 3, equal to the queue's length of three.
			m_sequencer.Append(MusicDataProvider.GetMusicTracks(m_repository, new Query("Key = '0'")));
			m_sequencer.Append(MusicDataProvider.GetMusicTracks(m_repository, new Query("Key = '1'")));
			m_sequencer.Append(MusicDataProvider.GetMusicTracks(m_repository, new Query("Key = '2'")));
			m_playerCoordinatorSpecification.Add("Stop");
			m_mockPlayerCoordinator.CurrentPlayer = m_musicPlayer1;
			m_mockMusicPlayer1.Status = Status.Playing;
			m_sequencer.Stop();
			m_sequencer.MoveTo(m_track3);
			Assert.AreEqual(3, m_sequencer.CurrentPosition);
			m_playerCoordinatorImpl.ExecutionTrace.ToString(0);
			//
			Assert.AreEqual(null, m_playerCoordinatorImpl.StronglySimilar(m_playerCoordinatorSpecification));
		}

		[Test]
		[Category("Performance")]
		public void AppendAllRepositoryTracksToDJList() {
			// Adds 1000 generated tracks to the four from SetUp, runs the append delegate through
			// the runner and logs the results summary.
			PopulateRepository(1000);
			m_testRunner.AddTestCase(new TestProcDelegate(DoAppendAllRepositoryTracksToDJList), "AppendAllRepositoryTracksToDJList");
			TestResults results = m_testRunner.RunTests();
			Functions.LogMessage(results.ToString(false));
		}
		
		/// <summary>
		/// Creates itemCount tracks whose text fields carry the loop index, so item 7 gives name7,
		/// url7 and source7, and whose numeric arguments are the index itself; this Create call has
		/// no leading key argument and ends with null instead of an empty string.
		/// </summary>
		public void PopulateRepository(int itemCount) {
			for (int item = 0; item < itemCount; item++) {
				IMusicTrack track = MusicTrack.Create(
					string.Format("name{0}", item),
					string.Format("album{0}", item),
					string.Format("artist{0}", item),
					string.Format("genre{0}", item),
					item,
					string.Format("url{0}", item),
					"MP3", item, item.ToString(),
					string.Format("source{0}", item),
					null);
				m_repository.Add(track);
			}
			// One log line per call, giving the number of tracks just added.
			Functions.LogMessage(string.Format("Repository filled with {0} tracks", itemCount));
		}

		/// <summary>
		/// Delegate body run by the TestRunner; clearing first makes each run append the selected
		/// tracks to an empty queue.
		/// </summary>
		public void DoAppendAllRepositoryTracksToDJList(int i) {
			m_sequencer.Clear();
			// Selects tracks with the fixture's Query built without arguments and appends the
			// whole collection in one call.
			IMusicTrackCollection trackCollection = MusicDataProvider.GetMusicTracks(m_repository, m_query);
			m_sequencer.Append(trackCollection);
		}

		[Category("Performance")]
		[Category("Spike")]
		[Test]
		public void TestLogger() {
			// Runs DoTestLogger through the same runner and logs the results summary.
			m_testRunner.AddTestCase(new TestProcDelegate(DoTestLogger), "TestLogger");
			TestResults results = m_testRunner.RunTests();
			Functions.LogMessage(results.ToString(false));
		}

		/// <summary>
		/// Times a sleep of RepositorySize milliseconds, 10000 ms, between the Log timer's start
		/// and show calls.
		/// </summary>
		public void DoTestLogger(int i) {
			Log.StartTimer("DoTestLogger", "");
			Thread.Sleep(RepositorySize);
			Log.ShowTimer("DoTestLogger", "");
		}

		/// <summary>
		/// Returns the first playlist whose name and source match DJList, or null when the select
		/// finds none.
		/// </summary>
		private IMusicPlaylist GetDJList() {
			IMusicPlaylistCollection playlists = m_repository.SelectMusicPlaylists(string.Format("Name = '{0}' AND Source = '{1}'", "DJList", "StreamPoint"), "");
			if (playlists.Count != 0) {
				return playlists[0];
			}
			return null;
		}

		/// <summary>
		/// Callback installed on the mock coordinator in SetUp; it ignores the track and returns
		/// whatever m_playerForMusicTrack holds when it is called.
		/// </summary>
		private IMusicPlayer PlayerForIMusicTrack(IMusicTrack track) {
			return m_playerForMusicTrack;
		}

		/// <summary>
		/// Checks that Type.Name gives the bare class name and Type.FullName adds the namespace,
		/// using MusicRepositoryTest from the Core namespace.
		/// </summary>
		[Test]
		[Category("Spike")]
		public void TypeNameSpike() {
			Assert.AreEqual("MusicRepositoryTest", typeof(MusicRepositoryTest).Name);
			Assert.AreEqual("Calbelia.StreamPoint.Source.Music.Core.MusicRepositoryTest", typeof(MusicRepositoryTest).FullName);
		}
	}
}
