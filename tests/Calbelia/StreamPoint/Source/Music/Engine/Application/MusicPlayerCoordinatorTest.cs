/*
 * Tests how MusicPlayerCoordinator picks a player for tracks and radios, and how it reacts when
 * there is none. SetUp wires two available mock applications, MusicMatch and WindowsMediaPlayer,
 * into a real MusicApplicationCollection with no players attached, so each test chooses which
 * application gets a player. File rules come from a mock supported-file collection. Its
 * preferred-player list reads m_musicApplicationIdList through the two callback methods, so a test
 * adds ids to that list to set up a rule. Play is expected to store the chosen player as
 * CurrentPlayer, and the transport calls throw when no player is current.
 */
using System;
using System.Collections.Generic;
using NUnit.Framework;
using Calbelia.Collections;
using Calbelia.Runtime;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Source.Engine;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Source.Music.Engine.Application.MusicApplications;
using Calbelia.StreamPoint.Source.Music.Applications.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine.Application
{
	[TestFixture]
    public class MusicPlayerCoordinatorTest : TestCase
	{
		#region fields

		private IMusicPlayerCoordinator m_playerCoordinator;

		private Calbelia.StreamPoint.Source.Music.Applications.Core.IMusicApplicationCollection m_applications;
		/// <summary>
		/// Keyed by file type string; a test registers m_musicFile under "MP3" to create a rule for
		/// MP3 tracks.
		/// </summary>
		private IMusicFileCollection m_supportedFiles;
		private MockMusicFileCollection m_mockSupportedFiles;
		private IMusicFile m_musicFile;
		private MockMusicFile m_mockMusicFile;
		private Calbelia.StreamPoint.Source.Music.Applications.Core.IMusicApplicationIdCollection m_musicApplicationIdCollection;
		private MockMusicApplicationIdCollection m_mockMusicApplicationIdCollection;
		/// <summary>
		/// Backs the mock preferred-player collection through the callback methods, so its contents
		/// at call time are the rule's players.
		/// </summary>
		private System.Collections.ArrayList m_musicApplicationIdList;
		
		private Calbelia.StreamPoint.Source.Music.Applications.Core.IMusicApplication m_musicApplication1;
		private MockMusicApplication m_mockMusicApplication1;
		private Calbelia.StreamPoint.Source.Music.Applications.Core.IMusicPlayer m_musicPlayer1;
		private MockMusicPlayer m_mockMusicPlayer1;
		private Calbelia.StreamPoint.Source.Music.Applications.Core.IMusicApplication m_musicApplication2;
		private MockMusicApplication m_mockMusicApplication2;
		private Calbelia.StreamPoint.Source.Music.Applications.Core.IMusicPlayer m_musicPlayer2;
		private MockMusicPlayer m_mockMusicPlayer2;

		private ISoundController m_soundController;
		private MockSoundController m_mockSoundController;

		private IMusicRepository m_repository;

		private IMusicTrack m_track1;
		private IMusicTrack m_track2;
		private IMusicTrack m_drmTrack;
		private IMusicPlaylist m_playlist1;
		private IMusicPlaylist m_playlist2;
		private IRadio m_radio1;
		private IRadio m_radio2;
		#endregion

		#region SetUp and TearDown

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

			m_applications = new MusicApplicationCollection();

			m_supportedFiles = new MockMusicFileCollection();
			m_mockSupportedFiles = m_supportedFiles as MockMusicFileCollection;
			m_musicFile = new MockMusicFile();
			m_mockMusicFile = m_musicFile as MockMusicFile;

			m_musicApplicationIdCollection = new MockMusicApplicationIdCollection();
			m_mockMusicApplicationIdCollection = m_musicApplicationIdCollection as MockMusicApplicationIdCollection;

			m_musicApplicationIdList = new System.Collections.ArrayList();
			
			m_musicPlayer1 = new MockMusicPlayer();
			m_mockMusicPlayer1 = m_musicPlayer1 as MockMusicPlayer;
			// Priorities 1 and 2 mean player1 wins a tie between preferred players unless a test
			// swaps them.
			m_mockMusicPlayer1.Priority = 1;
			m_musicApplication1 = new MockMusicApplication();
			m_mockMusicApplication1 = m_musicApplication1 as MockMusicApplication;
			m_mockMusicApplication1.Available = true;
			m_mockMusicApplication1.Id = MusicApplicationIds.MusicMatch;

			m_musicPlayer2 = new MockMusicPlayer();
			m_mockMusicPlayer2 = m_musicPlayer2 as MockMusicPlayer;
			m_mockMusicPlayer2.Priority = 2;
			m_musicApplication2 = new MockMusicApplication();
			m_mockMusicApplication2 = m_musicApplication2 as MockMusicApplication;
			m_mockMusicApplication2.Available = true;
			m_mockMusicApplication2.Id = MusicApplicationIds.WindowsMediaPlayer;

			m_soundController = new MockSoundController();
			m_mockSoundController = m_soundController as MockSoundController;
			m_mockSoundController.CurrentAudioSink = NullObject.ForType(typeof(IAudioSink)) as IAudioSink;

			// The coordinator is built before the applications are added and before any test
			// attaches players. The tests still expect those changes to be seen, so lookups use
			// the collection and players as they are at each call.
			m_playerCoordinator = new MusicPlayerCoordinator(m_supportedFiles, m_applications, m_soundController);
			
			m_repository = new MusicRepository(NullObject.ForType(typeof(Core.IRepositorySerializer)) as Core.IRepositorySerializer);
			// track1 has type "MP3" and application MusicMatch. track2's "MP5" is never registered
			// as a supported file, so no file rule ever applies to it.
			m_track1 = MusicTrack.Create("track1", "album1", "artist1", "genre1", 10, "url1", "MP3", 100000, "1", MusicApplicationIds.MusicMatch.ToString(), string.Empty);
			m_track2 = MusicTrack.Create("track2", "album2", "artist2", "genre2", 20, "url2", "MP5", 200000, "2", MusicApplicationIds.WindowsMediaPlayer.ToString(), string.Empty);
			m_drmTrack = MusicTrack.Create("track3", "album3", "artist3", "genre3", 30, "url3", "WMA", 300000, "2", MusicApplicationIds.WindowsMediaPlayer.ToString(), "http://license.musicmatch.com");
			m_playlist1 = MusicPlaylist.Create(m_repository, -1, "playlist1", MusicApplicationIds.MusicMatch.ToString(), string.Empty);
			m_playlist2 = MusicPlaylist.Create(m_repository, -1, "playlist2", MusicApplicationIds.WindowsMediaPlayer.ToString(), string.Empty);
			// Each radio is tagged with one application, and PlayerFor only finds a player through
			// that application.
			m_radio1 = Radio.Create(-1, "radio1", "genre1", "url1", MusicApplicationIds.MusicMatch.ToString());
			m_radio2 = Radio.Create(-1, "radio2", "genre2", "url2", MusicApplicationIds.WindowsMediaPlayer.ToString());

			m_applications.Add(MusicApplicationIds.MusicMatch, m_musicApplication1);
			m_applications.Add(MusicApplicationIds.WindowsMediaPlayer, m_musicApplication2);
		}

		[TearDown]
		public override void TearDown()
		{
			base.TearDown();
		}
		#endregion

		[Test]
		public void PlayerForTrack_NoPlayer_NoBusinessRule()
		{
			// No application has a player yet, so neither track gets one.
			Assert.IsNull(m_playerCoordinator.PlayerFor(m_track2));
			Assert.IsNull(m_playerCoordinator.PlayerFor(m_track1));
		}

		[Test, Ignore("the mock preferred-player list has no Contains callback, which PlayerFor calls")]
		public void PlayerForTrack_NoPlayer_OneMatchingBusinessRule()
		{
			m_mockMusicApplication1.Player = m_musicPlayer1;
			m_mockSupportedFiles["MP3"] = m_musicFile;
			m_mockMusicFile.Type = "MP3";
			m_mockMusicFile.PreferedPlayers = m_musicApplicationIdCollection;
			// Only the enumerator callback is set here, while the other rule tests also set the
			// Contains callback.
			m_mockMusicApplicationIdCollection.GetEnumeratorCallBack = new MockMusicApplicationIdCollection.GetEnumeratorDelegate(MusicApplicationIdCollectionEnumeratorCallBack);
			m_musicApplicationIdList.Add(MusicApplicationIds.MusicMatch);

			Assert.IsNull(m_playerCoordinator.PlayerFor(m_track2));
			Assert.IsNotNull(m_playerCoordinator.PlayerFor(m_track1));
			Assert.AreEqual(MusicApplicationIds.MusicMatch, m_playerCoordinator.PlayerFor(m_track1).Id);
		}

		[Test]
		public void PlayerForTrack_OnePlayer_NoBusinessRule()
		{
			// With no file rule, track1 gets a player because its own application MusicMatch has
			// one. track2's WindowsMediaPlayer has none, so track2 gets null.
			m_mockMusicApplication1.Player = m_mockMusicPlayer1;

			Assert.IsNull(m_playerCoordinator.PlayerFor(m_track2));
			Assert.IsNotNull(m_playerCoordinator.PlayerFor(m_track1));
		}

		/// <summary>
		/// Returns a fresh enumerator over the list each time, so a rule enumerates whatever ids
		/// the test has added so far.
		/// </summary>
		private System.Collections.IEnumerator MusicApplicationIdCollectionEnumeratorCallBack()
		{
			return m_musicApplicationIdList.GetEnumerator();
		}

		/// <summary>
		/// Answers Contains for the mock preferred list from the same backing list as the
		/// enumerator.
		/// </summary>
		private bool MusicApplicationIdCollectionContainsCallBack(MusicApplicationIds id)
		{
			return m_musicApplicationIdList.Contains(id);
		}

		[Test]
		public void PlayerForTrack_OnePlayer_OneMatchingBusinessRule()
		{
			m_mockMusicApplication1.Player = m_mockMusicPlayer1;
			m_mockSupportedFiles["MP3"] = m_musicFile;
			m_mockMusicFile.Type = "MP3";
			m_mockMusicFile.PreferedPlayers = m_musicApplicationIdCollection;
			m_mockMusicApplicationIdCollection.GetEnumeratorCallBack = new MockMusicApplicationIdCollection.GetEnumeratorDelegate(MusicApplicationIdCollectionEnumeratorCallBack);
			m_mockMusicApplicationIdCollection.ContainsMusicApplicationIdsCallBack = new MockMusicApplicationIdCollection.ContainsMusicApplicationIdsDelegate(MusicApplicationIdCollectionContainsCallBack);
			// The MP3 rule names only MusicMatch. track1 resolves to it, and track2 still has no
			// rule and no player of its own application.
			m_musicApplicationIdList.Add(MusicApplicationIds.MusicMatch);

			Assert.IsNull(m_playerCoordinator.PlayerFor(m_track2));
			Assert.IsNotNull(m_playerCoordinator.PlayerFor(m_track1));
			Assert.AreEqual(MusicApplicationIds.MusicMatch, m_playerCoordinator.PlayerFor(m_track1).Id);
		}

		[Test]
		public void PlayerForTrack_TwoPlayers_OneMatchingBusinessRule()
		{
			m_mockMusicApplication1.Player = m_mockMusicPlayer1;
			m_mockMusicApplication2.Player = m_mockMusicPlayer2;

			m_mockSupportedFiles["MP3"] = m_musicFile;
			m_mockMusicFile.Type = "MP3";
			m_mockMusicFile.PreferedPlayers = m_musicApplicationIdCollection;
			m_mockMusicApplicationIdCollection.GetEnumeratorCallBack = new MockMusicApplicationIdCollection.GetEnumeratorDelegate(MusicApplicationIdCollectionEnumeratorCallBack);
			m_mockMusicApplicationIdCollection.ContainsMusicApplicationIdsCallBack = new MockMusicApplicationIdCollection.ContainsMusicApplicationIdsDelegate(MusicApplicationIdCollectionContainsCallBack);
			// Both applications are preferred for MP3, so priority decides: the player with the
			// lower value wins, whatever the list order.
			m_musicApplicationIdList.Add(MusicApplicationIds.MusicMatch);
			m_musicApplicationIdList.Add(MusicApplicationIds.WindowsMediaPlayer);
			m_mockMusicPlayer1.Priority = 1;
			m_mockMusicPlayer2.Priority = 2;

			// track2 has no rule and falls back to its own application, WindowsMediaPlayer, before
			// and after the priority swap.
			Assert.IsNotNull(m_playerCoordinator.PlayerFor(m_track2));
			Assert.AreEqual(MusicApplicationIds.WindowsMediaPlayer, m_playerCoordinator.PlayerFor(m_track2).Id);
			Assert.IsNotNull(m_playerCoordinator.PlayerFor(m_track1));
			// Priorities 1 and 2 give player1, so track1 resolves to MusicMatch.
			Assert.AreEqual(MusicApplicationIds.MusicMatch, m_playerCoordinator.PlayerFor(m_track1).Id);

			// After the swap WindowsMediaPlayer has priority 1, so track1 now resolves to it even
			// though MusicMatch is listed first.
			m_mockMusicPlayer1.Priority = 2;
			m_mockMusicPlayer2.Priority = 1;

			Assert.IsNotNull(m_playerCoordinator.PlayerFor(m_track2));
			Assert.AreEqual(MusicApplicationIds.WindowsMediaPlayer, m_playerCoordinator.PlayerFor(m_track2).Id);
			Assert.IsNotNull(m_playerCoordinator.PlayerFor(m_track1));
			Assert.AreEqual(MusicApplicationIds.WindowsMediaPlayer, m_playerCoordinator.PlayerFor(m_track1).Id);
		}

		[Test]
		public void RestoreDefaultPreferredPlayers_WithAnApplicationWithoutPlayer()
		{
			// As in Music.xml: the file system has a library and no player, DirectX a player only.
			MockMusicApplication fileSystem = new MockMusicApplication();
			fileSystem.Id = MusicApplicationIds.FileSystem;
			m_applications.Add(MusicApplicationIds.FileSystem, fileSystem);
			MockMusicPlayer directXPlayer = new MockMusicPlayer();
			// Default priorities 1, 2 and 3 are set while the current Priority values are 1, 2 and
			// unset, so the restore step has something to change.
			directXPlayer.DefaultPriority = 3;
			MockMusicApplication directX = new MockMusicApplication();
			directX.Available = true;
			directX.Id = MusicApplicationIds.DirectX;
			directX.Player = directXPlayer;
			m_applications.Add(MusicApplicationIds.DirectX, directX);
			m_mockMusicApplication1.Player = m_mockMusicPlayer1;
			m_mockMusicApplication2.Player = m_mockMusicPlayer2;
			m_mockMusicPlayer1.DefaultPriority = 1;
			m_mockMusicPlayer2.DefaultPriority = 2;

			// The file-system application has no player; the restore must pass over it and still
			// reset the other three.
			m_playerCoordinator.RestoreDefaultPreferredPlayers();

			// Each player's Priority is expected to equal its DefaultPriority after the restore.
			Assert.AreEqual(new int[] { 1, 2, 3 }, new int[] { m_mockMusicPlayer1.Priority, m_mockMusicPlayer2.Priority, directXPlayer.Priority });
		}

		[Test]
		public void PlayerForRadio_NoPlayer()
		{
			Assert.IsNull(m_playerCoordinator.PlayerFor(m_radio1));
			Assert.IsNull(m_playerCoordinator.PlayerFor(m_radio2));
		}

		[Test]
		public void PlayerForRadio_MatchingPlayer()
		{
			// Only WindowsMediaPlayer gets a player. radio1 belongs to MusicMatch and stays
			// without one even though another player exists.
			m_mockMusicApplication2.Player = m_mockMusicPlayer2;

			Assert.IsNull(m_playerCoordinator.PlayerFor(m_radio1));
			Assert.IsNotNull(m_playerCoordinator.PlayerFor(m_radio2));
			Assert.AreEqual(MusicApplicationIds.WindowsMediaPlayer, m_playerCoordinator.PlayerFor(m_radio2).Id);
		}

		[Test]
		[ExpectedException(typeof(Calbelia.StreamPoint.Source.Music.Engine.NoPlayerException))]
		public void PlayTrack_NoCurrentPlayer()
		{
			// Play throws NoPlayerException when no player can be found for the item.
			m_playerCoordinator.Play(m_track1);
		}

		[Test]
		public void PlayTrack_OnePlayer_OneMatchingBusinessRule()
		{
			m_mockMusicApplication1.Player = m_mockMusicPlayer1;
			m_mockSupportedFiles["MP3"] = m_musicFile;
			m_mockMusicFile.Type = "MP3";
			m_mockMusicFile.PreferedPlayers = m_musicApplicationIdCollection;
			m_mockMusicApplicationIdCollection.GetEnumeratorCallBack = new MockMusicApplicationIdCollection.GetEnumeratorDelegate(MusicApplicationIdCollectionEnumeratorCallBack);
			m_mockMusicApplicationIdCollection.ContainsMusicApplicationIdsCallBack = new MockMusicApplicationIdCollection.ContainsMusicApplicationIdsDelegate(MusicApplicationIdCollectionContainsCallBack);
			m_musicApplicationIdList.Add(MusicApplicationIds.MusicMatch);

			// Play stores the player that PlayerFor would choose as CurrentPlayer.
			m_playerCoordinator.Play(m_track1);
			Assert.IsNotNull(m_playerCoordinator.CurrentPlayer);
			Assert.AreEqual(MusicApplicationIds.MusicMatch, m_playerCoordinator.CurrentPlayer.Id);
		}

		[Test]
		public void PlayTrack_TwoPlayers_OneMatchingBusinessRule()
		{
			m_mockMusicApplication1.Player = m_mockMusicPlayer1;
			m_mockMusicApplication2.Player = m_mockMusicPlayer2;

			m_mockSupportedFiles["MP3"] = m_musicFile;
			m_mockMusicFile.Type = "MP3";
			m_mockMusicFile.PreferedPlayers = m_musicApplicationIdCollection;
			m_mockMusicApplicationIdCollection.GetEnumeratorCallBack = new MockMusicApplicationIdCollection.GetEnumeratorDelegate(MusicApplicationIdCollectionEnumeratorCallBack);
			m_mockMusicApplicationIdCollection.ContainsMusicApplicationIdsCallBack = new MockMusicApplicationIdCollection.ContainsMusicApplicationIdsDelegate(MusicApplicationIdCollectionContainsCallBack);
			m_musicApplicationIdList.Add(MusicApplicationIds.MusicMatch);
			m_musicApplicationIdList.Add(MusicApplicationIds.WindowsMediaPlayer);
			m_mockMusicPlayer1.Priority = 1;
			m_mockMusicPlayer2.Priority = 2;

			m_playerCoordinator.Play(m_track1);
			Assert.IsNotNull(m_playerCoordinator.CurrentPlayer);
			Assert.AreEqual(MusicApplicationIds.MusicMatch, m_playerCoordinator.CurrentPlayer.Id);

			// Swapping the priorities makes the next Play choose WindowsMediaPlayer, which
			// replaces CurrentPlayer.
			m_mockMusicPlayer1.Priority = 2;
			m_mockMusicPlayer2.Priority = 1;

			m_playerCoordinator.Play(m_track1);
			Assert.IsNotNull(m_playerCoordinator.CurrentPlayer);
			Assert.AreEqual(MusicApplicationIds.WindowsMediaPlayer, m_playerCoordinator.CurrentPlayer.Id);
		}

		[Test]
		[ExpectedException(typeof(Calbelia.StreamPoint.Source.Music.Engine.NoPlayerException))]
		public void PlayRadio_NoCurrentPlayer()
		{
			m_playerCoordinator.Play(m_radio1);
		}

		[Test]
		public void PlayRadio_MatchingPlayer()
		{
			m_mockMusicApplication2.Player = m_mockMusicPlayer2;

			// A radio is played through its own application's player, which then becomes
			// CurrentPlayer.
			m_playerCoordinator.Play(m_radio2);
			Assert.IsNotNull(m_playerCoordinator.CurrentPlayer);
			Assert.AreEqual(MusicApplicationIds.WindowsMediaPlayer, m_playerCoordinator.CurrentPlayer.Id);
		}

		[Test]
		[ExpectedException(typeof(Calbelia.StreamPoint.BadUsageException))]
		public void Stop_NoCurrentPlayer()
		{
			m_playerCoordinator.Stop();
		}

		[Test]
		[ExpectedException(typeof(Calbelia.StreamPoint.BadUsageException))]
		public void Pause_NoCurrentPlayer()
		{
			m_playerCoordinator.Pause();
		}

		[Test]
		[ExpectedException(typeof(Calbelia.StreamPoint.BadUsageException))]
		public void SeekForward_NoCurrentPlayer()
		{
			m_playerCoordinator.SeekForward();
		}

		[Test]
		[ExpectedException(typeof(Calbelia.StreamPoint.BadUsageException))]
		public void SeekBackward_NoCurrentPlayer()
		{
			m_playerCoordinator.SeekBackward();
		}

		private void Log(string message)
		{
			// Flushes right after writing so the message shows up at once in the runner's console
			// output.
			System.Console.WriteLine(message);
			System.Console.Out.Flush();
		}

		private class TestableMusicPlayerCoordinator: MusicPlayerCoordinator
		{
			/// <summary>
			/// Passes all three arguments unchanged to the MusicPlayerCoordinator constructor.
			/// </summary>
			public TestableMusicPlayerCoordinator(IMusicFileCollection supportedFiles, Applications.Core.IMusicApplicationCollection m_applications, ISoundController soundController) : base(supportedFiles, m_applications, soundController)
			{
			}
		}
	}
}
