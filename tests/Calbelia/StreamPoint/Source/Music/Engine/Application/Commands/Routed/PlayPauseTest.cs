/*
 * Exercises the play/pause command against the mocks set up by CommandsTest; NUnit skips the
 * fixture because of its Ignore attribute. A private helper first plays track1 by replacing the DJ
 * list. Pause starts from that helper, and the later tests call Pause directly, so the tests form
 * a chain. Each step adds expected calls to the player, prompt-provider and media-remote-control
 * specifications, runs a command, and ends with LogAndAssertTraces.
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
    [Ignore("Not maintained any more")]
    [TestFixture]
    public class PlayPauseTest : CommandsTest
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
            // Traces are reset again after the base teardown, ahead of the next test.
            ResetTraces();
        }

        /// <summary>
        /// Puts track1 in the DJ list through the replace-and-play command and sets the calls that
        /// start it: Play on the player, a "preparing to play" now-playing prompt, a DJList menu
        /// rebuild with m_tracks, and a PLAYING status.
        /// </summary>
        private void ReplaceDJListAdPlay()
        {
            CallReplaceDJListAndPlayCommand(m_track1);
            // m_tracks is the list passed to the RebuildMenuContent expectation, so it must hold
            // track1 before that entry is added.
            m_tracks.Add(m_track1);
            m_playerSpecification.Add("Play", m_track1);
            m_promptProviderSpecification.Add("CreateNowPlaying", ";Preparing to play;with DirectX;;", m_promptBox);
            m_mediaRemoteControlSpecification.Add("RebuildMenuContent", "DJList", m_tracks);
            m_mediaRemoteControlSpecification.Add("UpdatePlayStatus", Convert.ToInt32(Status.PLAYING));
            LogAndAssertTraces();
        }
        #endregion

        [Test]
        public void Pause()
        {
            ReplaceDJListAdPlay();
            ResetTraces();

            CallPlayPauseCommand();
            m_playerSpecification.Add("Pause");
            m_mediaRemoteControlSpecification.Add("UpdatePlayStatus", Convert.ToInt32(Status.PAUSED));
            LogAndAssertTraces();
        }

        [Test]
        public void PausePlay()
        {
            Pause();
            ResetTraces();

            m_playerSpecification.Clear();
            m_playerSpecification.Add("Pause");
            m_mediaRemoteControlSpecification.Clear();
            CallPlayPauseCommand();
            LogAndAssertTraces();
        }

        [Test]
        public void PausePlayFileError()
        {
            Pause();
            ResetTraces();
            m_promptProviderSpecification.Add("CreateNotification", Resources.CannotFindSong, m_track1.Url, Resources.CannotPlaySong, true, m_promptBox);
            m_mediaRemoteControlSpecification.Add("UpdatePlayStatus", Convert.ToInt32(Status.ERROR));
            // The mock is reset, the FileExists call on track1's URL is recorded to answer false
            // once, and Activate switches the mock to replay, so the play/pause call finds the
            // file missing and must show a not-found notification and report ERROR.
            m_mockFilePersistence.Reset();
            m_filePersistence.FileExists(m_track1.Url);
            m_mockFilePersistence.SetReturnValue(false, 1);
            m_mockFilePersistence.Activate();
            CallPlayPauseCommand();
            LogAndAssertTraces();
        }

        [Test]
        public void PausePlayStreamingError()
        {
            Pause();
            ResetTraces();
            m_playerSpecification.Add("Pause");
            m_promptProviderSpecification.Add("CreateNotification", "Streaming error", Resources.CannotPlaySong, true, m_promptBox);
            m_mediaRemoteControlSpecification.Add("UpdatePlayStatus", Convert.ToInt32(Status.ERROR));
            CallPlayPauseCommand();
            LogAndAssertTraces();
        }



        #region Non-Public Members

        [NonSerialized]
        private static Log Log = new Log();

        #endregion
    }
}
