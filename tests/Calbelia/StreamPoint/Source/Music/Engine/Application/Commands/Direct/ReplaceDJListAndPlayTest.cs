using System;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.Testing;
using NUnit.Framework;

namespace Calbelia.StreamPoint.Source.Music.Engine.Application.Commands.Direct
{
    /// <summary>
    /// The whole fixture is skipped by NUnit, so none of these expectations are checked until the
    /// Ignore attribute is removed.
    /// </summary>
    [Ignore("Not maintained any more"),TestFixture]public class ReplaceDJListAndPlayTest:CommandsTest
    {
        /// <summary>
        /// The four overrides only forward to CommandsTest, which builds the mocks and
        /// specifications used below.
        /// </summary>
        [TestFixtureSetUp]public override void FixtureSetUp()
        {
            base.FixtureSetUp();
        }

        [TestFixtureTearDown]public override void FixtureTearDown()
        {
            base.FixtureTearDown();
        }

        [SetUp]public override void SetUp()
        {
            base.SetUp();
        }

        [TearDown]public override void TearDown()
        {
            base.TearDown();
        }

        /// <summary>
        /// NonSerialized has no effect on a static field.
        /// </summary>
        [NonSerialized]
        private static Log Log=new Log();

        /// <summary>
        /// Test the behaviour when calling replace dj list and play command
        /// The DJ list contains only one song
        /// Then the playing is paused
        /// Finally, the playing is stopped
        /// </summary>
        [Test]public void PlayingPausedStopped()
        {
            // Expectations are queued in the order the calls are expected, and LogAndAssertTraces
            // compares the recorded calls with them.
            m_playerSpecification.Add("Play",m_track1);

            //The tracks in the playlist menu
            m_tracks.Add(m_track1);
            //Post the prompt
            m_promptProviderSpecification.Add("CreateNowPlaying",new object[]{";Preparing to play;with DirectX;;"},m_promptBox);
            //Post the prompt to show that the playing has started
            m_promptProviderSpecification.Add("CreateNowPlaying",new object[]{"Title1;Artist1;Album1;1:40;1"},m_promptBox);
            //Show the new playlist
            m_mediaRemoteControlSpecification.Add("RebuildMenuContent", "DJList", m_tracks);
            //Update the media remote control
            m_mediaRemoteControlSpecification.Add("UpdatePosition",0);
            // Before any streaming event the duration is still zero, so the remote control first
            // receives a zero duration.
            m_mediaRemoteControlSpecification.Add("UpdateDuration",0,0);
            // The command reports Paused while the track is being prepared, before the first
            // streaming event.
            m_mediaRemoteControlSpecification.Add("UpdatePlayStatus",Convert.ToInt32(Status.Paused));
            // The first streaming event carries a length of 100, which replaces the zero duration.
            m_mediaRemoteControlSpecification.Add("UpdateDuration",100,0);
            m_mediaRemoteControlSpecification.Add("UpdatePosition",0);

            //The next track becomes the current one
            m_mediaRemoteControlSpecification.Add("UpdateDuration",100,1);
            // Each streaming event advances the reported position by one, so the events at 100, 99
            // and 98 give positions 0, 1 and 2.
            m_mediaRemoteControlSpecification.Add("UpdatePosition",1);
            m_mediaRemoteControlSpecification.Add("UpdatePlayStatus",Convert.ToInt32(Status.Playing));

            // The third streaming event is expected to switch the status back to Paused.
            m_mediaRemoteControlSpecification.Add("UpdatePlayStatus",Convert.ToInt32(Status.Paused));
            m_mediaRemoteControlSpecification.Add("UpdateDuration",100,2);
            m_mediaRemoteControlSpecification.Add("UpdatePosition",2);

            

            //Call the command
            CallReplaceDJListAndPlayCommand(m_track1);
            // The fourth argument goes down from 100, and each event leads to one duration and
            // position update.
            m_mockPlayer.RaiseStreaming(this, new StreamingEventArgs("artist","genre",100,100));
            m_mockPlayer.RaiseStreaming(this, new StreamingEventArgs("artist","genre",100,99));
            m_mockPlayer.RaiseStreaming(this, new StreamingEventArgs("artist","genre",100,98));

            //Assert the traces
            LogAndAssertTraces();
        }

        /// <summary>
        /// Unlike the first test, every expectation here starts with an extra leading 0 argument.
        /// </summary>
        [Test]public void PlayingFinished()
        {
            m_playerSpecification.Add("Play",m_track1);

            //The tracks in the playlist menu
            m_tracks.Add(m_track1);
            //Post the prompt
            m_promptProviderSpecification.Add("CreateNowPlaying",new object[]{0,";Preparing to play;with DirectX;;"},m_promptBox);
            //Post the prompt to show that the playing has started
            m_promptProviderSpecification.Add("CreateNowPlaying",new object[]{0,"Title1;Artist1;Album1;1:40;1"},m_promptBox);
            //Show the new playlist
            m_mediaRemoteControlSpecification.Add("RebuildMenuContent", 0,"DJList", m_tracks);
            //Update the media remote control
            m_mediaRemoteControlSpecification.Add("UpdatePosition",0,0);
            // As in the first test, the duration starts at zero until the first streaming event
            // reports 100.
            m_mediaRemoteControlSpecification.Add("UpdateDuration",0,0,0);
            m_mediaRemoteControlSpecification.Add("UpdatePlayStatus",0,Convert.ToInt32(Status.Paused));
            m_mediaRemoteControlSpecification.Add("UpdateDuration",0,100,0);
            m_mediaRemoteControlSpecification.Add("UpdatePosition",0,0);

            //The next track becomes the current one
            m_mediaRemoteControlSpecification.Add("UpdateDuration",0,100,1);
            m_mediaRemoteControlSpecification.Add("UpdatePosition",0,1);
            m_mediaRemoteControlSpecification.Add("UpdatePlayStatus",0,Convert.ToInt32(Status.Playing));

            //The last track becomes finished one
            m_mediaRemoteControlSpecification.Add("UpdatePlayStatus",0,Convert.ToInt32(Status.Finished));

            //Call the command
            CallReplaceDJListAndPlayCommand(m_track1);
            m_mockPlayer.RaiseStreaming(this, new StreamingEventArgs("artist","genre",100,100));
            m_mockPlayer.RaiseStreaming(this, new StreamingEventArgs("artist","genre",100,99));
            // Raising Finished after two streaming events must produce only a Finished status,
            // with no further position update.
            m_mockPlayer.RaiseFinished(this,System.EventArgs.Empty);

            //Assert the traces
            LogAndAssertTraces();
        }

        /// <summary>
        /// No Play expectation is queued, because a missing file with a Cancel answer must never
        /// reach the player.
        /// </summary>
        [Test]public void FileErrorCancel()
        {
            m_tracks.Add(m_track1);

            //Ask the user if he wants to continue, retry or cancel the process
            m_promptProviderSpecification.Add("CreatePrompt",new object[]{0,Resources.CannotFindSong,m_track1.Url,Resources.CannotPlaySong,PromptSubType.YesNoCancel},m_promptBox);
            //Show the new playlist
            m_mediaRemoteControlSpecification.Add("RebuildMenuContent", 0,"DJList", m_tracks);
            //Update the media remote control
            m_mediaRemoteControlSpecification.Add("UpdatePosition",0,0);
            m_mediaRemoteControlSpecification.Add("UpdateDuration",0,0,0);
            // When the user cancels, the status ends as Stopped and no Now Playing prompt is
            // expected.
            m_mediaRemoteControlSpecification.Add("UpdatePlayStatus",0,Convert.ToInt32(Status.Stopped));

            // Reset, record FileExists, set a return value and then Activate: calls made before
            // Activate are recorded as expectations.
            m_mockFilePersistence.Reset();
            m_filePersistence.FileExists(m_track1.Url);
            // The default return value makes every FileExists call report a missing file, however
            // often it is asked.
            m_mockFilePersistence.SetDefaultReturnValue(false);
            m_mockFilePersistence.Activate();

            //Answer 'Cancel'
            base.PromptAnswer=PromptAnswer.Cancel;
            //Call the command, the file persistence does not find the music file
            CallReplaceDJListAndPlayCommand(m_track1);
            LogAndAssertTraces();
        }

        /// <summary>
        /// A Retry answer must check the file again and then play it once.
        /// </summary>
        [Test]public void FileErrorRetry()
        {
            //Retry playing the song:
            m_playerSpecification.Add("Play",m_track1);
            //Retry updating the UI
            m_tracks.Add(m_track1);

            //Ask the user if he wants to continue, retry or cancel the process
            m_promptProviderSpecification.Add("CreatePrompt",new object[]{0,Resources.CannotFindSong,m_track1.Url,Resources.CannotPlaySong,PromptSubType.YesNoCancel},m_promptBox);
            //Show the new playlist
            m_mediaRemoteControlSpecification.Add("RebuildMenuContent", 0,"DJList", m_tracks);
            //Update the media remote control
            m_mediaRemoteControlSpecification.Add("UpdatePlayStatus",0,Convert.ToInt32(Status.Stopped));

            m_mockFilePersistence.Reset();
            m_filePersistence.FileExists(m_track1.Url);
            // The first FileExists call returns false and the second returns true, so the retry is
            // expected to succeed.
            m_mockFilePersistence.SetReturnValue(false,1);
            m_mockFilePersistence.SetReturnValue(true,1);
            m_mockFilePersistence.Activate();

            //Answer 'Retry'
            base.PromptAnswer=PromptAnswer.Retry;
            //Call the command, the file persistence does not find the music file
            CallReplaceDJListAndPlayCommand(m_track1);
            LogAndAssertTraces();
        }

        /// <summary>
        /// The Cancel answer is set after the command starts, so it only applies to the prompt
        /// raised by the media error.
        /// </summary>
        [Test]public void PlayingStreamingErrorCancel()
        {
            m_playerSpecification.Add("Play",m_track1);

            //The tracks in the playlist menu
            m_tracks.Add(m_track1);
            //Post the prompt
            m_promptProviderSpecification.Add("CreateNowPlaying",new object[]{0,";Preparing to play;with DirectX;;"},m_promptBox);
            //Post the prompt to show that the playing has started
            m_promptProviderSpecification.Add("CreateNowPlaying",new object[]{0,"Title1;Artist1;Album1;1:40;1"},m_promptBox);
            //Ask the player if he wants to cancel the process
            m_promptProviderSpecification.Add("CreatePrompt",new object[]{0,"Streaming error",Resources.CannotPlaySong,PromptSubType.YesNoCancel},m_promptBox);
            //Show the new playlist
            m_mediaRemoteControlSpecification.Add("RebuildMenuContent", 0,"DJList", m_tracks);
            //Update the media remote control
            m_mediaRemoteControlSpecification.Add("UpdatePlayStatus",0,Convert.ToInt32(Status.Paused));
            // After a cancelled streaming error the last status update is Stopped.
            m_mediaRemoteControlSpecification.Add("UpdatePlayStatus",0,Convert.ToInt32(Status.Stopped));

            // The command is started before the error is raised, so the error occurs during
            // playback.
            CallReplaceDJListAndPlayCommand(m_track1);
            //The player is unable to stream the song
            PromptAnswer=PromptAnswer.Cancel;
            m_mockPlayer.RaiseMediaError(this, new ErrorEventArgs(m_track1.Url));

            //Assert the traces
            LogAndAssertTraces();
        }

        /// <summary>
        /// Play is expected twice: once from the command and once for the retry after the streaming
        /// error.
        /// </summary>
        [Test]public void PlayingStreamingErrorRetry()
        {
            m_playerSpecification.Add("Play",m_track1);
            m_playerSpecification.Add("Play",m_track1);

            m_tracks.Add(m_track1);
            //Show the new playlist
            m_mediaRemoteControlSpecification.Add("RebuildMenuContent", 0,"DJList", m_tracks);

            //The tracks in the playlist menu, when the dj list begin to play
            m_promptProviderSpecification.Add("CreateNowPlaying",new object[]{0,";Preparing to play;with DirectX;;"},m_promptBox);
            // Here the prompt and remote-control specifications are used in the same way as in
            // the other tests.
            m_mediaRemoteControlSpecification.Add("UpdatePlayStatus",0,Convert.ToInt32(Status.Paused));
            //Post the prompt to show that the playing has started
            m_promptProviderSpecification.Add("CreateNowPlaying",new object[]{0,"Title1;Artist1;Album1;1:40;1"},m_promptBox);
            //After streaming error
            m_mediaRemoteControlSpecification.Add("UpdatePlayStatus",0,Convert.ToInt32(Status.Stopped));
            //Ask the player if he wants to cancel the process
            m_promptProviderSpecification.Add("CreatePrompt",new object[]{0,"Streaming error",Resources.CannotPlaySong,PromptSubType.YesNoCancel},m_promptBox);

            CallReplaceDJListAndPlayCommand(m_track1);

            //The player is unable to stream the song
            PromptAnswer=PromptAnswer.Retry;
            // The media error carries the Url of the failing track.
            m_mockPlayer.RaiseMediaError(this, new ErrorEventArgs(m_track1.Url));

            //Assert the traces
            LogAndAssertTraces();
        }
    }
}
