/*
 * Tests the routed PlayDJList command and what happens when the current track ends or fails, using
 * mock player, prompt, remote-control and file persistence objects. SetUp requires each test to
 * start with an empty DJ list. FourTracksInDJList_FirstPlaying appends four tracks ordered by
 * TrackNumber and plays track 1. Every other four-track test runs it first, resets traces, then
 * raises Finished on the mock player to move on to track 2. Missing-file cases record FileExists
 * answers on the file persistence mock, while streaming cases raise a media error after Finished.
 * The PromptAnswer chooses Stop, Retry or Skip.
 */
using System;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Base.Device;
using Calbelia.StreamPoint.Base.Security;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using NUnit.Framework;

namespace Calbelia.StreamPoint.Source.Music.Engine.Application.Commands.Routed
{
    [TestFixture]
    [Ignore("Not maintained any more")]
    public class PlayDJListTest : CommandsTest
    {
      [System.NonSerialized]
      private static readonly Log Log = new Log();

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
        // This check runs after base.SetUp and guards the empty start that NoTracksInDJList and
        // the later count of 4 depend on.
        Assert.AreEqual(0, GetDJList().Tracks.Count);
      }

      [TearDown]
      public override void TearDown()
      {
        base.TearDown();
      }

      [Test]
      public void NoTracksInDJList()
      {
        // PlayDJList is called on the empty list with no specification entries added.
        CallPlayDJListCommand();
        LogAndAssertTraces();
      }

      [Test]
      public void FourTracksInDJList_FirstPlaying()
      {
        // The empty first argument with TrackNumber ascending gives four tracks with track 1
        // first. The count is asserted before ResetTraces, so a wrong collection fails here rather
        // than in the trace check.
        CallAppendCollectionToDJListCommand(new Query("", "TrackNumber ASC"));
        Assert.AreEqual(4, GetDJList().Tracks.Count);
        ResetTraces();
        m_playerSpecification.Add("Play", m_track1);
        // The placeholder now-playing text comes first, and track 1's fields follow. Its 1:40
        // equals 100 seconds, matching UpdateDuration(100, 0) and the 100 in the streaming event
        // raised below.
        m_promptProviderSpecification.Add("CreateNowPlaying", new object[] { ";Preparing to play;with DirectX;;" }, m_promptBox);
        m_promptProviderSpecification.Add("CreateNowPlaying", new object[] { "Title1;Artist1;Album1;1:40;1" }, m_promptBox);
        m_mediaRemoteControlSpecification.Add("UpdatePosition", 0);
        m_mediaRemoteControlSpecification.Add("UpdateDuration", 0, 0);
        m_mediaRemoteControlSpecification.Add("UpdatePlayStatus", Convert.ToInt32(Status.Playing));
        m_mediaRemoteControlSpecification.Add("UpdateDuration", 100, 0);
        m_mediaRemoteControlSpecification.Add("UpdatePosition", 0);
        CallPlayDJListCommand();
        // Status is set to Playing before the streaming event is raised, and the now-playing
        // details for track 1 are expected to follow from that event.
        m_mockPlayer.Status = Status.Playing;
        m_mockPlayer.RaiseStreaming(this, new StreamingEventArgs("artist", "genre", 100, 100));
        LogAndAssertTraces();
      }

      [Test]
      public void FourTracksInDJList_FirstFinishedSecondPlayingNoError()
      {
        FourTracksInDJList_FirstPlaying();
        ResetTraces();
        m_playerSpecification.Add("Play", m_track2);
        // Track 2's 3:20 equals 200 seconds, matching UpdateDuration(200, 0) and the 200 in the
        // streaming event raised after Finished.
        m_promptProviderSpecification.Add("CreateNowPlaying", new object[] { "Title2;Artist2;Album2;3:20;2" }, m_promptBox);
        m_mediaRemoteControlSpecification.Add("UpdatePosition", 0);
        m_mediaRemoteControlSpecification.Add("UpdateDuration", 0, 0);
        m_mediaRemoteControlSpecification.Add("UpdatePlayStatus", Convert.ToInt32(Status.Playing));
        m_mediaRemoteControlSpecification.Add("UpdateDuration", 200, 0);
        m_mediaRemoteControlSpecification.Add("UpdatePosition", 0);
        // No command is called in this test. The Finished event on track 1 alone is expected to
        // lead to the Play of m_track2.
        m_mockPlayer.RaiseFinished(this, EventArgs.Empty);
        m_mockPlayer.RaiseStreaming(this, new StreamingEventArgs("artist", "genre", 200, 200));
        LogAndAssertTraces();
      }

      [Test]
      public void FourTracksInDJList_FirstFinishedSecondFileErrorStop()
      {
        FourTracksInDJList_FirstPlaying();
        ResetTraces();
        m_playerSpecification.Add("Stop");
        m_promptProviderSpecification.Add("CreatePrompt",
                                 new object[] { Resources.CannotFindSong, 
                                                m_track2.Url, 
                                                Resources.CannotPlaySong, 
                                                PromptSubType.MediaConnection },
                                 m_promptBox);
        m_mediaRemoteControlSpecification.Add("UpdatePlayStatus", Convert.ToInt32(Status.Error));
        // FileExists on track 2's URL answers false for one call. With the Stop answer only Stop,
        // the missing-file prompt and the Error status are expected, and there is no Play.
        m_mockFilePersistence.Reset();
        m_filePersistence.FileExists(m_track2.Url);
        m_mockFilePersistence.SetReturnValue(false, 1);
        m_mockFilePersistence.Activate();
        PromptAnswer = PromptAnswer.Stop;
        // PromptAnswer is already set before Finished because the missing-file prompt is expected
        // during the handling of that event.
        m_mockPlayer.RaiseFinished(this, EventArgs.Empty);
        LogAndAssertTraces();
      }

      [Test]
      public void FourTracksInDJList_FirstFinishedSecondFileErrorRetry()
      {
        FourTracksInDJList_FirstPlaying();
        ResetTraces();
        m_playerSpecification.Add("Stop");
        m_playerSpecification.Add("Play", m_track2);
        m_promptProviderSpecification.Add("CreatePrompt",
                                 new object[] { Resources.CannotFindSong,
                                                m_track2.Url,
                                                Resources.CannotPlaySong,
                                                PromptSubType.MediaConnection },
                                 m_promptBox);
        m_mediaRemoteControlSpecification.Add("UpdatePlayStatus", Convert.ToInt32(Status.Error));
        m_mockFilePersistence.Reset();
        m_filePersistence.FileExists(m_track2.Url);
        m_mockFilePersistence.SetReturnValue(false, 1);
        // The check answers false once and then true, so Retry is expected to play m_track2 after
        // one Stop.
        m_mockFilePersistence.SetReturnValue(true);
        m_mockFilePersistence.Activate();
        PromptAnswer = PromptAnswer.Retry;
        m_mockPlayer.RaiseFinished(this, EventArgs.Empty);
        LogAndAssertTraces();
      }

      [Test]
      public void FourTracksInDJList_FirstFinishedSecondFileErrorSkip()
      {
        FourTracksInDJList_FirstPlaying();
        ResetTraces();
        m_playerSpecification.Add("Stop");
        m_playerSpecification.Add("Stop");
        m_playerSpecification.Add("Play", m_track3);
        m_promptProviderSpecification.Add("CreatePrompt",
                                 new object[] { Resources.CannotFindSong,
                                                m_track2.Url,
                                                Resources.CannotPlaySong,
                                                PromptSubType.MediaConnection },
                                 m_promptBox);
        m_mediaRemoteControlSpecification.Add("UpdatePlayStatus", Convert.ToInt32(Status.Error));
        m_mockFilePersistence.Reset();
        m_filePersistence.FileExists(m_track2.Url);
        m_mockFilePersistence.SetReturnValue(false, 1);
        // Track 2's check answers false once and track 3's answers true. Skip is expected to give
        // two Stop entries, then Play of m_track3.
        m_filePersistence.FileExists(m_track3.Url);
        m_mockFilePersistence.SetReturnValue(true);
        m_mockFilePersistence.Activate();
        PromptAnswer = PromptAnswer.Skip;
        m_mockPlayer.RaiseFinished(this, EventArgs.Empty);
        LogAndAssertTraces();
      }

      [Test]
      public void FourTracksInDJList_FirstFinishedSecondStreamingErrorStop()
      {
        FourTracksInDJList_FirstPlaying();
        ResetTraces();
        // Play of m_track2 comes first because Finished starts track 2 normally. The media error
        // for its URL then leads to the prompt, and Stop ends playback.
        m_playerSpecification.Add("Play", m_track2);
        m_playerSpecification.Add("Stop");
        m_promptProviderSpecification.Add("CreatePrompt",
                                 new object[] { "Streaming error",
                                                Resources.CannotPlaySong,
                                                PromptSubType.MediaConnection },
                                 m_promptBox);
        m_mediaRemoteControlSpecification.Add("UpdatePlayStatus", Convert.ToInt32(Status.Error));
        m_mockPlayer.RaiseFinished(this, EventArgs.Empty);
        // PromptAnswer is set after Finished and before the media error, because in this scenario
        // the prompt is expected from the error.
        PromptAnswer = PromptAnswer.Stop;
        m_mockPlayer.RaiseMediaError(this, new ErrorEventArgs(m_track2.Url));
        LogAndAssertTraces();
      }

      [Test]
      public void FourTracksInDJList_FirstFinishedSecondStreamingErrorRetry()
      {
        FourTracksInDJList_FirstPlaying();
        ResetTraces();
        m_playerSpecification.Add("Play", m_track2);
        m_playerSpecification.Add("Stop");
        // With Retry, track 2 is expected to be played, stopped and played again.
        m_playerSpecification.Add("Play", m_track2);
        m_promptProviderSpecification.Add("CreatePrompt",
                                 new object[] { "Streaming error",
                                                Resources.CannotPlaySong,
                                                PromptSubType.MediaConnection },
                                 m_promptBox);
        m_mediaRemoteControlSpecification.Add("UpdatePlayStatus", Convert.ToInt32(Status.Error));
        m_mockPlayer.RaiseFinished(this, EventArgs.Empty);
        PromptAnswer = PromptAnswer.Retry;
        m_mockPlayer.RaiseMediaError(this, new ErrorEventArgs(m_track2.Url));
        LogAndAssertTraces();
      }

      [Test]
      public void FourTracksInDJList_FirstFinishedSecondStreamingErrorSkip()
      {
        FourTracksInDJList_FirstPlaying();
        ResetTraces();
        m_playerSpecification.Add("Play", m_track2);
        m_playerSpecification.Add("Stop");
        m_playerSpecification.Add("Stop");
        // With Skip, track 2 is expected to play, then two Stop entries follow, then m_track3
        // plays.
        m_playerSpecification.Add("Play", m_track3);
        m_promptProviderSpecification.Add("CreatePrompt",
                                 new object[] { "Streaming error",
                                                Resources.CannotPlaySong,
                                                PromptSubType.MediaConnection },
                                 m_promptBox);
        m_mediaRemoteControlSpecification.Add("UpdatePlayStatus", Convert.ToInt32(Status.Error));
        m_mockPlayer.RaiseFinished(this, EventArgs.Empty);
        PromptAnswer = PromptAnswer.Skip;
        m_mockPlayer.RaiseMediaError(this, new ErrorEventArgs(m_track2.Url));
        LogAndAssertTraces();
      }
    }
}
