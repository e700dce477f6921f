/*
 * Drives a real DirectXPlayer through play, pause, seek and stop on an MP3 track and a WAV track,
 * and checks that the expected notifications arrive in time. SetUp builds a new player for each
 * test, subscribes handlers to its Finished and Streaming events, and creates four
 * AutoResetEvents. Each handler sets one of those events. Each WaitFor helper blocks on one event
 * and fails the test if it is not set in time. TearDown disposes the player, so every test starts
 * with a new one.
 */
using System;
using System.Threading;
using NUnit.Framework;

using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Source.Music.Engine.MusicApplications.DirectX.Configuration;
using Calbelia.StreamPoint.Source.Music.Engine.MusicApplications.DirectX.Player;
using Calbelia.Runtime;

namespace Calbelia.StreamPoint.Source.Music.Engine.Application.MusicApplications.DirectX.Player
{
    [TestFixture]
    [Category("EndToEnd")]
    public class EndToEndTest : TestCase
    {
        // Attributes
        private static int EventDelay = 5000;
        private DirectXPlayer m_directXPlayer;
        private IMusicTrack m_mp3Track;
        private IMusicTrack m_wavTrack;
        /// <summary>
        /// These are auto-reset events: one Set releases exactly one WaitOne and then resets, so
        /// each signal is used up by the single wait it satisfies.
        /// </summary>
        private AutoResetEvent m_finishedEvent;
        private AutoResetEvent m_playingEvent;
        private AutoResetEvent m_pausedEvent;
        private AutoResetEvent m_stoppedEvent;

        // TestFixture Methods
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

        // SetUp/TearDown Support Methods
        [SetUp]
        public override void SetUp()
        {
            base.SetUp();
            Console.WriteLine("SetUp ----------- Create DirectX Player");
            // The configuration comes from NullObject.ForType for IPlayerConfiguration. The as
            // cast yields null instead of throwing if the returned object does not implement that
            // interface.
            m_directXPlayer = new DirectXPlayer(null, NullObject.ForType(typeof(IPlayerConfiguration)) as IPlayerConfiguration);
            Assert.IsNotNull(m_directXPlayer, "Cant create DirectXPlayer");
            m_directXPlayer.Finished += OnFinished;
            m_directXPlayer.Streaming += OnDurationChanged;
            // The events are created again in every SetUp, so a signal left over from an earlier
            // test cannot satisfy a wait in the next one.
            m_finishedEvent = new AutoResetEvent(false);
            m_playingEvent = new AutoResetEvent(false);
            m_pausedEvent = new AutoResetEvent(false);
            m_stoppedEvent = new AutoResetEvent(false);
            m_mp3Track = TestUtilities.GetMp3MusicTrack();
            m_wavTrack = TestUtilities.GetWavMusicTrack();
        }
        [TearDown]
        public override void TearDown()
        {
            base.TearDown();
            Console.WriteLine("TearDown ----------- Dispose ressources");
            // The field is still null here if the constructor call in SetUp threw, so Dispose is
            // called only when a player exists.
            if (m_directXPlayer != null)
            {
                m_directXPlayer.Dispose();
            }
            m_directXPlayer = null;

        }

        // Test Methods
        [Category("Interactive")]
        [Test]
        public void PlayDing()
        {
            Console.WriteLine("PlayDing with : {0}", m_wavTrack.Url);
            m_directXPlayer.Play(m_wavTrack);
            WaitForFinishedEvent();
        }
        [Category("Interactive")]
        [Test]
        public void PlayPausePlayStop()
        {
            Console.WriteLine("PlayPauseStop with : {0}", m_mp3Track.Url);
            m_directXPlayer.Play(m_mp3Track);
            WaitForPlayingEvent();
            m_directXPlayer.Pause();
            WaitForPausedEvent();
            // A second Pause is followed by a wait on the playing event, so this sequence expects
            // Pause to resume a paused player. That wait needs a fresh Set, because the earlier
            // playing wait already used up the first one.
            m_directXPlayer.Pause();
            WaitForPlayingEvent();
            m_directXPlayer.Stop();
            WaitForStoppedEvent();
        }
        [Category("Interactive")]
        [Test]
        public void Play5SecondSeekBackward5SecondStop()
        {
            Console.WriteLine("Play5SecondSeekForward5SecondStop with : {0}", m_mp3Track.Url);
            m_directXPlayer.Play(m_mp3Track);
            WaitForPlayingEvent();
            // Sleeping lets about five seconds of audio play before the seek and again after it.
            // No event is checked during these pauses.
            Thread.Sleep(5000);
            Console.WriteLine("Seeking.");
            m_directXPlayer.SeekBackward();
            Thread.Sleep(5000);
            m_directXPlayer.Stop();
            WaitForStoppedEvent();
        }

        // Support Methods
        [Category("Interactive")]
        private void OnFinished(object sender, EventArgs e)
        {
            Console.WriteLine("Stream Finished.");
            // Releases the WaitForFinishedEvent that PlayDing blocks on after starting the WAV
            // track.
            m_finishedEvent.Set();
        }
        private void OnPlaying(object sender, EventArgs e)
        {
            Console.WriteLine("Playing media...");
            m_playingEvent.Set();
        }
        private void OnPaused(object sender, EventArgs e)
        {
            Console.WriteLine("Paused media...");
            m_pausedEvent.Set();
        }
        private void OnStopped(object sender, EventArgs e)
        {
            Console.WriteLine("Stopped media...");
            m_stoppedEvent.Set();
        }
        private void OnDurationChanged(object sender, StreamingEventArgs e)
        {
            // Only logs the StreamingEventArgs through ToString. It sets no event, so Streaming
            // notifications never satisfy or fail a wait.
            Console.WriteLine("Duration Changed : " + e.ToString());
        }
        private void WaitForFinishedEvent()
        {
            Console.WriteLine("Wait for finished event...");
            // WaitOne returns false if no Set arrives within EventDelay (5000 ms, five seconds),
            // and the assertion then fails with the given message. Passing false for exitContext
            // keeps the wait in the current synchronization context.
            Assert.IsTrue(m_finishedEvent.WaitOne(EventDelay, false), "Finished event missing");
        }
        private void WaitForPlayingEvent()
        {
            Console.WriteLine("Wait for playing event...");
            Assert.IsTrue(m_playingEvent.WaitOne(EventDelay, false), "Playing event missing");
        }
        private void WaitForPausedEvent()
        {
            Console.WriteLine("Wait for paused event...");
            Assert.IsTrue(m_pausedEvent.WaitOne(EventDelay, false), "Paused event missing");
        }
        private void WaitForStoppedEvent()
        {
            Console.WriteLine("Wait for stop event...");
            Assert.IsTrue(m_stoppedEvent.WaitOne(EventDelay, false), "Stopped event missing");
        }

    } // End of class EndToEndTest

} // End of namespace Calbelia.StreamPoint.Source.Music.Engine.Application.MusicApplications.DirectX.Player
