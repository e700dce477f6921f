/*
 * Exercises the previous-track command on a four-track DJ list; NUnit skips the fixture because of
 * its Ignore attribute. FourTracksInDJList_LastPlaying builds the base state by appending the
 * collection and stepping through tracks 1 to 4 with Next. The no-error test and the file-error
 * tests build on that state, and the streaming-error tests build on the no-error test, so a change
 * to an earlier test shifts every later one. File errors are staged by rearming the
 * file-persistence mock, and streaming errors by raising a media error on the mock player.
 * PromptAnswer picks the stop, retry or skip path.
 */
using System;
using EasyMockNET;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.Testing;
using NUnit.Framework;

namespace Calbelia.StreamPoint.Source.Music.Engine.Application.Commands.Routed
{
    [TestFixture]
    [Ignore("Not maintained any more")]
    public class PreviousTest : CommandsTest
    {
        #region Setup/Teardown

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
        }

        [TearDown]
        public override void TearDown()
        {
            base.TearDown();
        }
        #endregion

        [Test]
        public void NoTracksInDJList()
        {
            // Runs the command on the empty DJ list with no entries added to any specification.
            CallPreviousCommand();
			LogAndAssertTraces();
        }

        [Test]
        public void FourTracksInDJList_LastPlaying()
        {
            CallAppendCollectionToDJListCommand(new Query(string.Empty, "TrackNumber ASC")); // 4 tracks
            // The assert guards the track count the Next steps below rely on: three Next calls
            // reach track3, and the fourth, the only one checked, plays track4.
            Assert.AreEqual(4, GetDJList().Tracks.Count);
            
            CallNextCommand(); // play track1
            CallNextCommand(); // play track2
            CallNextCommand(); // play track3
            ResetTraces();

            m_playerSpecification.Add("Play", m_track4);
            CallNextCommand(); // play track4, do not set its 'Status' to 'Stopped' or 'PlaybackEnded' (so that the previous code thinks that track4 is playing)
			m_mockPlayer.Status = Status.PLAYING; // Reset by Previous Command

			LogAndAssertTraces();
        }

        [Test]
        public void FourTracksInDJList_LastPlayingNoError()
        {
            FourTracksInDJList_LastPlaying();
            ResetTraces();

            // Going back from track4 expects a Stop, then Play of track3 with its now-playing
            // text, position and duration reset to 0, and a PLAYING status.
            m_playerSpecification.Add("Stop");
            m_playerSpecification.Add("Play", m_track3);
            m_promptProviderSpecification.Add("CreateNowPlaying", "Title3;Artist3;Album3;5:00;3", m_promptBox);
            m_mediaRemoteControlSpecification.Add("UpdatePosition", 0);
            m_mediaRemoteControlSpecification.Add("UpdateDuration", 0, 0);
            m_mediaRemoteControlSpecification.Add("UpdatePlayStatus", Convert.ToInt32(Status.PLAYING));
            CallPreviousCommand(); // play track3, stop track4
            m_mockPlayer.Status = Status.PLAYING;   // This is to avoid stop track3 when playing another track, basically we must set the status in each track!
            LogAndAssertTraces();
		}

        [Test]
        public void FourTracksInDJList_LastPlayingThirdFileErrorStop()
        {
            FourTracksInDJList_LastPlaying();
            ResetTraces();

            // When the file check fails and the prompt answer is STOP, only a single Stop is
            // expected.
            m_playerSpecification.Add("Stop");
            // Rearms the file-persistence mock so that, after Activate, the recorded FileExists
            // call answers false once.
            m_mockFilePersistence.Reset();
            m_filePersistence.FileExists(m_track1.Url);
            m_mockFilePersistence.SetReturnValue(false, 1);
            m_mockFilePersistence.Activate();
            PromptAnswer = PromptAnswer.STOP;
            CallPreviousCommand();
            LogAndAssertTraces();
        }

        [Test]
        public void FourTracksInDJList_LastPlayingThirdFileErrorRetry()
        {
            FourTracksInDJList_LastPlaying();
            ResetTraces();

            // With RETRY the file check answers false once and then true. The expected calls are
            // two Stops, a RETRY_CANCEL prompt naming track3's URL, an ERROR status with position
            // and duration reset, and then Play of track3.
            m_playerSpecification.Add("Stop");
            m_playerSpecification.Add("Stop");
            m_playerSpecification.Add("Play", m_track3);
            m_promptProviderSpecification.Add("CreatePrompt", Resources.CannotFindSong, m_track3.Url, Resources.CannotPlaySong, PromptSubType.RETRY_CANCEL, m_promptBox);
            m_mediaRemoteControlSpecification.Add("UpdatePosition", 0);
            m_mediaRemoteControlSpecification.Add("UpdateDuration", 0, 0);
            m_mediaRemoteControlSpecification.Add("UpdatePlayStatus", Convert.ToInt32(Status.ERROR));
            m_mockFilePersistence.Reset();
            m_filePersistence.FileExists(m_track3.Url);
            m_mockFilePersistence.SetReturnValue(false, 1);
            m_mockFilePersistence.SetReturnValue(true);
            m_mockFilePersistence.Activate();
            PromptAnswer = PromptAnswer.RETRY;
            CallPreviousCommand();
            LogAndAssertTraces();
        }

        [Test]
        public void FourTracksInDJList_LastPlayingThirdFileErrorSkip()
        {
            FourTracksInDJList_LastPlaying();
            ResetTraces();

            // With SKIP, track3's file is missing and track2's exists. After three Stops the
            // command moves one more step back and plays track2 instead of retrying track3.
            m_playerSpecification.Add("Stop");
            m_playerSpecification.Add("Stop");
            m_playerSpecification.Add("Stop");
            m_playerSpecification.Add("Play", m_track2);
            m_promptProviderSpecification.Add("CreatePrompt", Resources.CannotFindSong, m_track3.Url, Resources.CannotPlaySong, PromptSubType.RETRY_CANCEL, m_promptBox);
            m_mediaRemoteControlSpecification.Add("UpdatePlayStatus", Convert.ToInt32(Status.ERROR));
            m_mockFilePersistence.Reset();
            m_filePersistence.FileExists(m_track3.Url);
            m_mockFilePersistence.SetReturnValue(false, 1);
            m_filePersistence.FileExists(m_track2.Url);
            m_mockFilePersistence.SetReturnValue(true);
            m_mockFilePersistence.Activate();
            PromptAnswer = PromptAnswer.SKIP;
            CallPreviousCommand();
            LogAndAssertTraces();
        }

        [Test]
        public void FourTracksInDJList_LastPlayingThirdStreamingErrorStop()
        {
            FourTracksInDJList_LastPlayingNoError();
            ResetTraces();

            // A media error raised on the mock player, not a command, drives these tests. With
            // STOP the expectations are a Stop, a streaming-error RETRY_CANCEL prompt and an ERROR
            // status.
            m_playerSpecification.Add("Stop");
            m_promptProviderSpecification.Add("CreatePrompt", "Streaming error", Resources.CannotPlaySong, PromptSubType.RETRY_CANCEL, m_promptBox);
            m_mediaRemoteControlSpecification.Add("UpdatePlayStatus", Convert.ToInt32(Status.ERROR));
            PromptAnswer = PromptAnswer.STOP;
            m_mockPlayer.RaiseMediaError(this, new ErrorEventArgs(m_track2.Url));   // simulate Error Event Occurred
            LogAndAssertTraces();
        }

        [Test]
        public void ThreeTracksInDJList_LastPlayingThirdStreamingErrorRetry()
        {
            FourTracksInDJList_LastPlayingNoError();
            ResetTraces();

            // RETRY expects a Stop and a fresh Play of track3, the track the no-error test left
            // playing.
            m_playerSpecification.Add("Stop");
            m_playerSpecification.Add("Play", m_track3);
            m_promptProviderSpecification.Add("CreatePrompt", "Streaming error", Resources.CannotPlaySong, PromptSubType.RETRY_CANCEL, m_promptBox);
            m_mediaRemoteControlSpecification.Add("UpdatePlayStatus", Convert.ToInt32(Status.ERROR));
            PromptAnswer = PromptAnswer.RETRY;
            m_mockPlayer.RaiseMediaError(this, new ErrorEventArgs(m_track2.Url));
            LogAndAssertTraces();
        }

        [Test]
        public void FourTracksInDJList_LastPlayingThirdStreamingErrorSkip()
        {
            FourTracksInDJList_LastPlayingNoError();
            ResetTraces();

            // SKIP expects two Stops and Play of track2, one step further back from track3.
            m_playerSpecification.Add("Stop");
            m_playerSpecification.Add("Stop");
            m_playerSpecification.Add("Play", m_track2);
            m_promptProviderSpecification.Add("CreatePrompt", "Streaming error", Resources.CannotPlaySong, PromptSubType.RETRY_CANCEL, m_promptBox);
            m_mediaRemoteControlSpecification.Add("UpdatePlayStatus", Convert.ToInt32(Status.ERROR));
            PromptAnswer = PromptAnswer.SKIP;
            m_mockPlayer.RaiseMediaError(this, new ErrorEventArgs(m_track2.Url));
            LogAndAssertTraces();
        }

		#region Non-Public Members
		[NonSerialized]
        private static Log Log = new Log();
        #endregion
    }
}
