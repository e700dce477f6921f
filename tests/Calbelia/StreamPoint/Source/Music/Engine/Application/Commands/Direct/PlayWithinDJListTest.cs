/*
 * Checks the command that plays a track from the DJ list, using the same mocked player, prompt
 * provider, media remote control and file persistence as the other command tests. SetUp requires
 * the DJ list to be empty. FourTracksInDJList_SecondPlaying fills the list with four tracks,
 * starts the second one and raises a streaming event. The later tests call it first, reset the
 * traces, and then drive what happens when that track finishes. They vary how the third track
 * fails, either a missing file or a streaming error, and pair each failure with the Stop, Retry
 * and Skip prompt answers.
 */
using System;
using EasyMockNET;

using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Test.Source.Music.Engine.Commands;
using Calbelia.StreamPoint.Test.Source.Music.Engine.Data;
using Calbelia.Testing;

using NUnit.Framework;

namespace Calbelia.StreamPoint.Source.Music.Engine.Application.Commands.Direct {
	[TestFixture]
	[Ignore("Not maintained any more")]
	public class PlayWithinDJListTest : CommandsTest {

		#region Logging

		[NonSerialized]
		private static Log Log = new Log();

		#endregion

		[TestFixtureSetUp]
		public override void FixtureSetUp() {
			base.FixtureSetUp();
		}

		[TestFixtureTearDown]
		public override void FixtureTearDown() {
			base.FixtureTearDown();
		}


		[SetUp]
		public override void SetUp() {
			base.SetUp();
			// Every test assumes it starts with an empty DJ list, and tests that need tracks add
			// them themselves.
			Assert.AreEqual(0, GetDJList().Tracks.Count);
		}

		[TearDown]
		public override void TearDown() {
			base.TearDown();
		}

		[Test]
		public void NoTracksInDJList() {
			// No expectations are recorded before this call, so the traces checked are only those
			// the command produces against an empty list.
			CallPlayWithinDJListCommand(m_track1);
			LogAndAssertTraces();
		}

		[Test]
		public void FourTracksInDJList_SecondPlaying() {
			// Appends the collection sorted by TrackNumber ascending, so the list order matches
			// the numbers 2, 3 and 4 at the end of the now-playing texts below.
			CallAppendCollectionToDJListCommand(new Query("", "TrackNumber ASC"));
			Assert.AreEqual(4, GetDJList().Tracks.Count);

			// Clears the traces left by filling the list, so only the calls from playing the
			// second track are compared.
			ResetTraces();

			m_playerSpecification.Add("Play", m_track2);
			// A preparing-to-play prompt is expected before the track's own now-playing text,
			// which ends with the length 3:20 and the number 2.
			m_promptProviderSpecification.Add("CreateNowPlaying", new object[] { ";Preparing to play;with DirectX;;" }, m_promptBox);
			m_promptProviderSpecification.Add("CreateNowPlaying", new object[] { "Title2;Artist2;Album2;3:20;2" }, m_promptBox);
			m_mediaRemoteControlSpecification.Add("UpdatePosition", 0);
			m_mediaRemoteControlSpecification.Add("UpdateDuration", 0, 0);
			m_mediaRemoteControlSpecification.Add("UpdatePlayStatus", Convert.ToInt32(Status.Playing));

			CallPlayWithinDJListCommand(m_track2);

			m_mockPlayer.Status = Status.Playing;
			// The 200 passed here equals the 3:20 shown for the second track: 3 × 60 + 20 = 200
			// seconds. The third-track test passes 300 for 5:00 in the same way.
			m_mockPlayer.RaiseStreaming(this, new StreamingEventArgs("artist", "genre", 200, 200));
			LogAndAssertTraces();
		}

		[Test]
		public void FourTracksInDJList_SecondFinishedThirdPlayingNoError() {
			// Reuses the whole second-track test as setup, including its LogAndAssertTraces, then
			// resets the traces so only the calls after it are checked.
			FourTracksInDJList_SecondPlaying();
			
			ResetTraces();

			m_playerSpecification.Add("Play", m_track3);
			m_promptProviderSpecification.Add("CreateNowPlaying", new object[] { "Title3;Artist3;Album3;5:00;3" }, m_promptBox);
			m_mediaRemoteControlSpecification.Add("UpdatePosition", 0);
			m_mediaRemoteControlSpecification.Add("UpdateDuration", 0, 0);
			m_mediaRemoteControlSpecification.Add("UpdatePlayStatus", Convert.ToInt32(Status.Playing));

			// Finishing the second track is expected to advance to m_track3, with its 5:00
			// now-playing text and a Playing status.
			m_mockPlayer.RaiseFinished(this, EventArgs.Empty);
			m_mockPlayer.RaiseStreaming(this, new StreamingEventArgs("artist", "genre", 300, 300));
			LogAndAssertTraces();
		}

		[Test]
		public void FourTracksInDJList_SecondFinishedThirdFileErrorStop() {
			FourTracksInDJList_SecondPlaying();

			ResetTraces();

			m_playerSpecification.Add("Stop");
			m_promptProviderSpecification.Add("CreatePrompt", new object[] { Resources.CannotFindSong, m_track3.Url,
				Resources.CannotPlaySong, PromptSubType.ContentErrorTroubleshooting }, m_promptBox);
			m_mediaRemoteControlSpecification.Add("UpdatePlayStatus", Convert.ToInt32(Status.Stopped));

			// Re-records the file persistence mock so that FileExists for the third track returns
			// false once, which sends the finished event down the missing-file path. Activate
			// switches the mock from recording to replay.
			m_mockFilePersistence.Reset();
			m_filePersistence.FileExists(m_track3.Url);
			m_mockFilePersistence.SetReturnValue(false, 1);
			m_mockFilePersistence.Activate();

			// Stop is expected to end playback with a Stopped status and no further Play.
			PromptAnswer = PromptAnswer.Stop;
			m_mockPlayer.RaiseFinished(this, EventArgs.Empty);
			LogAndAssertTraces();
		}

		[Test]
		public void FourTracksInDJList_SecondFinishedThirdFileErrorRetry() {
			FourTracksInDJList_SecondPlaying();

			ResetTraces();

			m_playerSpecification.Add("Stop");
			m_playerSpecification.Add("Play", m_track3);
			m_promptProviderSpecification.Add("CreatePrompt", new object[] { Resources.CannotFindSong, m_track3.Url,
				Resources.CannotPlaySong, PromptSubType.ContentErrorTroubleshooting }, m_promptBox);
			m_promptProviderSpecification.Add("CreateNowPlaying", new object[] { "Title3;Artist3;Album3;5:00;3" }, m_promptBox);
			m_mediaRemoteControlSpecification.Add("UpdatePlayStatus", Convert.ToInt32(Status.Stopped));

			m_mockFilePersistence.Reset();
			m_filePersistence.FileExists(m_track3.Url);
			m_mockFilePersistence.SetReturnValue(false, 1);
			// After the first false, FileExists returns true, so the Retry answer finds the file
			// and the third track is played.
			m_mockFilePersistence.SetReturnValue(true);
			m_mockFilePersistence.Activate();

			PromptAnswer = PromptAnswer.Retry;
			m_mockPlayer.RaiseFinished(this, EventArgs.Empty);
			LogAndAssertTraces();
		}

		[Test]
		public void FourTracksInDJList_SecondFinishedThirdFileErrorSkip() {
			FourTracksInDJList_SecondPlaying();

			ResetTraces();

			m_playerSpecification.Add("Stop");
			m_playerSpecification.Add("Stop");
			m_playerSpecification.Add("Play", m_track4);
			m_promptProviderSpecification.Add("CreatePrompt", new object[] { Resources.CannotFindSong, m_track3.Url,
				Resources.CannotPlaySong, PromptSubType.ContentErrorTroubleshooting }, m_promptBox);
			m_promptProviderSpecification.Add("CreateNowPlaying", new object[] { "Title4;Artist4;Album4;6:40;4" }, m_promptBox);
			m_mediaRemoteControlSpecification.Add("UpdatePlayStatus", Convert.ToInt32(Status.Stopped));

			m_mockFilePersistence.Reset();
			m_filePersistence.FileExists(m_track3.Url);
			m_mockFilePersistence.SetReturnValue(false, 1);
			// Only the third track's file is missing and the fourth exists, so Skip moves on and
			// plays m_track4, whose 6:40 length is 400 seconds.
			m_filePersistence.FileExists(m_track4.Url);
			m_mockFilePersistence.SetReturnValue(true);
			m_mockFilePersistence.Activate();

			PromptAnswer = PromptAnswer.Skip;
			m_mockPlayer.RaiseFinished(this, EventArgs.Empty);
			LogAndAssertTraces();
		}

		[Test]
		public void FourTracksInDJList_SecondFinishedThirdStreamingErrorStop() {
			FourTracksInDJList_SecondPlaying();

			ResetTraces();

			m_playerSpecification.Add("Play", m_track3);
			m_playerSpecification.Add("Stop");
			m_promptProviderSpecification.Add("CreatePrompt", new object[] { "Streaming error", Resources.CannotPlaySong,
				PromptSubType.ContentErrorTroubleshooting }, m_promptBox);
			m_mediaRemoteControlSpecification.Add("UpdatePlayStatus", Convert.ToInt32(Status.Stopped));

			// Unlike the file-error tests, the file mock is not re-recorded here, and Play of
			// m_track3 is expected before the media error that leads to the streaming-error
			// prompt.
			m_mockPlayer.RaiseFinished(this, EventArgs.Empty);

			PromptAnswer = PromptAnswer.Stop;
			m_mockPlayer.RaiseMediaError(this, new ErrorEventArgs(m_track3.Url));
			LogAndAssertTraces();
		}

		[Test]
		public void FourTracksInDJList_SecondFinishedThirdStreamingErrorRetry() {
			FourTracksInDJList_SecondPlaying();

			ResetTraces();

			m_playerSpecification.Add("Play", m_track3);
			m_playerSpecification.Add("Stop");
			// Retry is expected to stop playback and then play the same third track again.
			m_playerSpecification.Add("Play", m_track3);
			m_promptProviderSpecification.Add("CreatePrompt", new object[] { "Streaming error", Resources.CannotPlaySong,
				PromptSubType.ContentErrorTroubleshooting }, m_promptBox);
			m_mediaRemoteControlSpecification.Add("UpdatePlayStatus", Convert.ToInt32(Status.Stopped));

			m_mockPlayer.RaiseFinished(this, EventArgs.Empty);

			PromptAnswer = PromptAnswer.Retry;
			m_mockPlayer.RaiseMediaError(this, new ErrorEventArgs(m_track3.Url));
			LogAndAssertTraces();
		}

		[Test]
		public void FourTracksInDJList_SecondFinishedThirdStreamingErrorSkip() {
			FourTracksInDJList_SecondPlaying();

			ResetTraces();

			m_playerSpecification.Add("Play", m_track3);
			m_playerSpecification.Add("Stop");
			// Skip expects two Stop calls before the fourth track is played, the same sequence as
			// in the missing-file Skip test.
			m_playerSpecification.Add("Stop");
			m_playerSpecification.Add("Play", m_track4);
			m_promptProviderSpecification.Add("CreatePrompt", new object[] { "Streaming error", Resources.CannotPlaySong,
				PromptSubType.ContentErrorTroubleshooting }, m_promptBox);
			m_mediaRemoteControlSpecification.Add("UpdatePlayStatus", Convert.ToInt32(Status.Stopped));

			m_mockPlayer.RaiseFinished(this, EventArgs.Empty);

			PromptAnswer = PromptAnswer.Skip;
			m_mockPlayer.RaiseMediaError(this, new ErrorEventArgs(m_track4.Url));
			LogAndAssertTraces();
		}
	}
}
