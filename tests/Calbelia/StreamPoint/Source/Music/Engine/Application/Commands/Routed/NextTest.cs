/*
 * Tests the routed Next command against a DJ list built from a query, using mock player, prompt
 * and remote-control objects. The scenarios chain together. FourTracksInDJList_FirstPlaying fills
 * the list with four tracks and starts track 1, and FourTracksInDJList_FirstPlayingNoError then
 * advances to track 2. Each error test starts from that state. Every step calls ResetTraces, adds
 * entries to the specification objects, performs one action (a command call or a raised mock
 * event) and ends with LogAndAssertTraces. The PromptAnswer set before the action chooses the
 * branch taken after an error: Stop, Retry or Skip.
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
  public class NextTest:CommandsTest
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
    }

    [TearDown]
    public override void TearDown()
    {
      base.TearDown();
    }
    
    [Test]
    public void NoTracksInDJList()
    {
      // With an empty DJ list, Next is called with no specification entries added after setup.
      CallNextCommand();
      LogAndAssertTraces();
    }

    /// <summary>
    /// This is not a test but a shared starting state that the Next tests call first. The query has
    /// an empty first argument and orders by TrackNumber ascending. The asserted count of 4 and the
    /// expected Play of m_track1 follow from that order.
    /// </summary>
    private void FourTracksInDJList_FirstPlaying()
    {
      CallAppendCollectionToDJListCommand(new Query("", "TrackNumber ASC"));
      Assert.AreEqual(4, GetDJList().Tracks.Count);
      // The traces are reset after the append, so the entries added next concern only playing the
      // list.
      ResetTraces();
      m_playerSpecification.Add("Play", m_track1);
      m_mediaRemoteControlSpecification.Add("UpdatePosition", 0, 0);
      m_mediaRemoteControlSpecification.Add("UpdateDuration", 0, 0, 0);
      // There are two CreateNowPlaying entries: placeholder text first, then track 1's fields. In
      // the second, 1:40 equals 100 seconds, the same 100 passed to StreamingEventArgs and to
      // UpdateDuration.
      m_mediaRemoteControlSpecification.Add("CreateNowPlaying", new object[] { 0, ";Preparing to play;with DirectX;;" }, m_promptBox);
      m_promptProviderSpecification.Add("UpdatePlayStatus", 0, Convert.ToInt32(Status.Playing));
      m_mediaRemoteControlSpecification.Add("CreateNowPlaying", new object[] { 0, "Title1;Artist1;Album1;1:40;1" }, m_promptBox);
      m_mediaRemoteControlSpecification.Add("UpdateDuration", 0, 100, 0);
      m_mediaRemoteControlSpecification.Add("UpdatePosition", 0, 0);
      CallPlayDJListCommand();
      m_mockPlayer.RaiseStreaming(this, new StreamingEventArgs("artist", "genre", 100, 100));
      m_mockPlayer.Status = Status.Playing;
      LogAndAssertTraces();
    }

    [Test]
    public void FourTracksInDJList_FirstPlayingNoError()
    {
      // This builds on the first-playing state. Next is expected to stop track 1 and play
      // m_track2, whose 3:20 equals 200 seconds.
      FourTracksInDJList_FirstPlaying();
      ResetTraces();
      m_playerSpecification.Add("Stop");
      m_playerSpecification.Add("Play", m_track2);
      m_mediaRemoteControlSpecification.Add("UpdatePosition", 0, 0);
      m_mediaRemoteControlSpecification.Add("UpdateDuration", 0, 0, 0);
      m_mediaRemoteControlSpecification.Add("UpdatePlayStatus", 0, Convert.ToInt32(Status.Playing));
      m_promptProviderSpecification.Add("CreateNowPlaying", new object[] { 0, "Title2;Artist2;Album2;3:20;2" }, m_promptBox);
      CallNextCommand();
      m_mockPlayer.Status = (Status.Playing);
      LogAndAssertTraces();
    }

    [Test]
    public void FourTracksInDJList_FirstPlayingSecondFileErrorStop()
    {
      FourTracksInDJList_FirstPlayingNoError();
      ResetTraces();
      m_playerSpecification.Add("Stop");
      m_promptProviderSpecification.Add("CreatePrompt",
                               new object[] { 0, 
                                              Resources.CannotFindSong,
                                              m_track3.Url,
                                              Resources.CannotPlaySong,
                                              PromptSubType.MediaConnection },
                               m_promptBox);
      m_mediaRemoteControlSpecification.Add("UpdatePlayStatus", 0, Convert.ToInt32(Status.Error));
      // The file persistence mock is recorded afresh. Reset clears it, a FileExists call on track
      // 3's URL is given the answer false for one call, and Activate is called before Next runs.
      m_mockFilePersistence.Reset();
      m_filePersistence.FileExists(m_track3.Url);
      m_mockFilePersistence.SetReturnValue(false, 1);
      m_mockFilePersistence.Activate();
      // With Stop as the answer, no Play entry is added. Only Stop, the missing-file prompt for
      // track 3's URL and the Error status are expected.
      PromptAnswer = PromptAnswer.Stop;
      CallNextCommand();
      LogAndAssertTraces();
    }

    [Test]
    public void FourTracksInDJList_FirstPlayingSecondFileErrorRetry()
    {
      FourTracksInDJList_FirstPlayingNoError();
      ResetTraces();
      m_playerSpecification.Add("Stop");
      m_playerSpecification.Add("Stop");
      m_playerSpecification.Add("Play", m_track3);
      m_promptProviderSpecification.Add("CreatePrompt",
                               new object[] { Resources.CannotFindSong,
                                              m_track3.Url,
                                              Resources.CannotPlaySong,
                                              PromptSubType.MediaConnection },
                               m_promptBox);
      m_mediaRemoteControlSpecification.Add("UpdatePlayStatus", Convert.ToInt32(Status.Error));
      m_mockFilePersistence.Reset();
      m_filePersistence.FileExists(m_track3.Url);
      // FileExists answers false once and then true, so the retry finds track 3. Two Stop entries
      // come before the Play of m_track3.
      m_mockFilePersistence.SetReturnValue(false, 1);
      m_mockFilePersistence.SetReturnValue(true);
      m_mockFilePersistence.Activate();
      PromptAnswer = PromptAnswer.Retry;
      CallNextCommand();
      LogAndAssertTraces();
    }

    [Test]
    public void FourTracksInDJList_FirstPlayingSecondFileErrorSkip()
    {
      FourTracksInDJList_FirstPlayingNoError();
      ResetTraces();
      m_playerSpecification.Add("Stop");
      m_playerSpecification.Add("Stop");
      m_playerSpecification.Add("Stop");
      m_playerSpecification.Add("Play", m_track4);
      m_promptProviderSpecification.Add("UpdatePlayStatus",  Convert.ToInt32(Status.Error));
      m_mediaRemoteControlSpecification.Add("CreatePrompt",
                               new object[] { Resources.CannotFindSong,
                                              m_track3.Url,
                                              Resources.CannotPlaySong,
                                              PromptSubType.MediaConnection },
                               m_promptBox);
      m_mockFilePersistence.Reset();
      m_filePersistence.FileExists(m_track3.Url);
      // Track 3's check answers false once and track 4's answers true. Skipping passes over track
      // 3 and expects m_track4 to play after three Stop entries.
      m_mockFilePersistence.SetReturnValue(false, 1);
      m_filePersistence.FileExists(m_track4.Url);
      m_mockFilePersistence.SetReturnValue(true);
      m_mockFilePersistence.Activate();
      PromptAnswer = PromptAnswer.Skip;
      CallNextCommand();
      LogAndAssertTraces();
    }

    [Test]
    public void FourTracksInDJList_FirstPlayingSecondStreamingErrorStop()
    {
      FourTracksInDJList_FirstPlayingNoError();
      ResetTraces();
      m_playerSpecification.Add("Stop");
      m_promptProviderSpecification.Add("UpdatePlayStatus", Convert.ToInt32(Status.Error));
      m_mediaRemoteControlSpecification.Add("CreatePrompt",
                                            new object[] { "Streaming error",
                                                           Resources.CannotPlaySong,
                                                           PromptSubType.MediaConnection },
                                            m_promptBox);
      PromptAnswer = PromptAnswer.Stop;
      // This is the streaming error path, so no file check is set up. The mock player raises a
      // media error for track 2's URL, and the prompt text is "Streaming error" with no URL
      // argument.
      m_mockPlayer.RaiseMediaError(this, new ErrorEventArgs(m_track2.Url));
      LogAndAssertTraces();
    }

    [Test]
    public void ThreeTracksInDJList_FirstPlayingSecondStreamingErrorRetry()
    {
      FourTracksInDJList_FirstPlayingNoError();
      ResetTraces();
      m_playerSpecification.Add("Stop");
      m_playerSpecification.Add("Play", m_track2);
      m_promptProviderSpecification.Add("UpdatePlayStatus", Convert.ToInt32(Status.Error));
      m_mediaRemoteControlSpecification.Add("CreatePrompt",
                                            new object[] { "Streaming error",
                                                           Resources.CannotPlaySong,
                                                           PromptSubType.MediaConnection },
                                            m_promptBox);
      PromptAnswer = PromptAnswer.Retry;
      // Retry after the streaming error expects m_track2 to be played again after one Stop.
      m_mockPlayer.RaiseMediaError(this, new ErrorEventArgs(m_track2.Url));
      LogAndAssertTraces();
    }

    [Test]
    public void FourTracksInDJList_FirstPlayingSecondStreamingErrorSkip()
    {
      FourTracksInDJList_FirstPlayingNoError();
      ResetTraces();
      m_playerSpecification.Add("Stop");
      m_playerSpecification.Add("Stop");
      m_playerSpecification.Add("Play", m_track3);
      m_promptProviderSpecification.Add("UpdatePlayStatus",  Convert.ToInt32(Status.Error));
      m_mediaRemoteControlSpecification.Add("CreatePrompt",
                                            new object[] { "Streaming error",
                                                           Resources.CannotPlaySong,
                                                           PromptSubType.MediaConnection },
                                            m_promptBox);
      PromptAnswer = PromptAnswer.Skip;
      // Skip after the streaming error expects m_track3 to play after two Stop entries.
      m_mockPlayer.RaiseMediaError(this, new ErrorEventArgs(m_track2.Url));
      LogAndAssertTraces();
    }
  }
}
