/*
 * Spike and interactive tests against Windows Media Player through WMPLib and the WMPPlayer
 * wrapper. RedirectOutput plays one MP3 test track twice, two seconds each, changing the mock
 * audio sink's FriendlyName between the plays. It then stops and disposes the player. The playlist
 * and radio tests open a WindowsMediaPlayer and print the names and URLs from its playlist
 * collection or media collection to the console. FindWindow searches the fixed ProcessId for the
 * login window. Each test gets a new AutoResetEvent and mock sink in SetUp, and TearDown disposes
 * the window finder if one exists.
 */
using System;
using NUnit.Framework;
using WMPLib;
using System.IO;
using System.Threading;

using Calbelia.Diagnostics.Log;
using Calbelia.Runtime;
using Calbelia.StreamPoint;
using Calbelia.StreamPoint.Source.Engine;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Source.Music.Engine;
using Calbelia.StreamPoint.Runtime;


namespace Calbelia.StreamPoint.Source.Music.Engine.Application.MusicApplications.Wmp
{
    /// <summary>
    /// Summary description for UnitTest.
    /// </summary>
    [TestFixture]
    public class UnitTest
    {
        private const int ProcessId = 5676;
        
        private IMusicTrack m_wavTrack;
        private IAudioSink m_audioSink;
        private MockAudioSink m_mockAudioSink;
        private IWindowFinder m_windowFinder;
        private AutoResetEvent m_windowFound;

        [TestFixtureSetUp]
        public void TestFixtureSetUp() {
            // Error feedback from the log is turned off once for the whole fixture.
            Log.ErrorFeedback = false;
        }

        [SetUp]
        public void SetUp()
        {
            m_windowFound = new AutoResetEvent(false);
            
            m_audioSink = new MockAudioSink();
            m_mockAudioSink = m_audioSink as MockAudioSink;
        }

        [TearDown]
        public void TearDown()
        {
            // Only FindWindow creates a finder, so the null check keeps other tests' teardown from
            // failing.
            if (m_windowFinder != null)
                m_windowFinder.Dispose();
        }

        [Test]
        [Category("Spike")]
        public void RedirectOutput()
        {
            // All three dependencies are null objects, so only the player itself does real work.
            WMPPlayer player = new WMPPlayer(NullObject.ForType(typeof(IMusicApplication)) as IMusicApplication,
                NullObject.ForType(typeof(IPlayerConfiguration)) as IPlayerConfiguration,
                NullObject.ForType(typeof(IMusic)) as IMusic);

            m_mockAudioSink.FriendlyName = "Calbelia USB Music Transmitter";
            m_mockAudioSink.CanChange = false;
            m_mockAudioSink.Mute = false;
            // Level is set to 100 with the sink unmuted and fixed in place.
            m_mockAudioSink.Level = 100;

            m_wavTrack = TestUtilities.GetMp3MusicTrack();

            // A new track is built from the sample track's Url file, and its tags are filled
            // before playing.
            IMusicTrack track = MusicTrack.Create(new FileInfo(m_wavTrack.Url), "Tests");
            new MusicTagHelper().Fill(track);
            player.Play(track);
            // The two-second sleep lets playback run before the next step; without it the second
            // Play would follow at once.
            Thread.Sleep(2000);

            // Only the sink name changes before the same track is played again.
            m_mockAudioSink.FriendlyName = "SoundMAX Digital Audio";
            player.Play(track);
            Thread.Sleep(2000);

            // The player is stopped before it is disposed.
            player.Stop();
            player.Dispose();
        }

        [Test]
        [Category("Spike")]
        public void MyPlaylistsTest1()
        {
            WindowsMediaPlayer wmp = new WindowsMediaPlayer();
            // getAll returns every playlist. The loop reads each playlist's count and items by
            // index from 0 to count - 1.
            IWMPPlaylistArray playlistArray = wmp.playlistCollection.getAll();

            for (int i = 0; i < playlistArray.count; i++)
            {
                Console.WriteLine("playlist name = " + playlistArray.Item(i).name);
                for (int j = 0; j < playlistArray.Item(i).count; j++)
                {
                    IWMPMedia media = playlistArray.Item(i)[j];
                    // getItemInfo("MediaType") reads the media type attribute for each item.
                    Console.WriteLine("media type = " + media.getItemInfo("MediaType") + " ; media name = " +
                        media.name + " ; URL = " + media.sourceURL);
                }
                Console.WriteLine("---");
            }
        }

        [Test]
        [Category("Spike")]
        public void MyPlaylistsTest2()
        {
            WindowsMediaPlayer wmp = new WindowsMediaPlayer();
            // getByAttribute returns one playlist made of the media whose MediaType equals
            // "playlist".
            IWMPPlaylist playlist = wmp.mediaCollection.getByAttribute("MediaType", "playlist");

            Console.WriteLine("playlist name = " + playlist.name);
            for (int j = 0; j < playlist.count; j++) {
                IWMPMedia media = playlist[j];
                Console.WriteLine("media name = " + media.name + " ; URL = " + media.sourceURL);
            }
        }

        [Test]
        [Category("Spike")]
        public void MyFavoritesRadiosTest()
        {
            WindowsMediaPlayer wmp = new WindowsMediaPlayer();
            // Here the same query selects media whose MediaType is "radio".
            IWMPPlaylist playlist = wmp.mediaCollection.getByAttribute("MediaType", "radio");

            Console.WriteLine("playlist name = " + playlist.name);
            for (int j = 0; j < playlist.count; j++)
            {
                IWMPMedia media = playlist[j];
                Console.WriteLine("radio name = " + media.name + " ; URL = " + media.sourceURL);
            }
        }

        [Test]
        [Category("Interactive")]
        public void FindWindow()
        {
            m_windowFinder = new WMPLoginWindowFinder();
            m_windowFinder.ProcessId = ProcessId;
            // The search limit of 10000 matches the one used in the MusicMatch finder tests.
            Calbelia.Win32.NativeWindowHandle windowHandle = m_windowFinder.Search(10000);
            Console.WriteLine("Window found : {0}", windowHandle != Calbelia.Win32.NativeWindowHandle.NullWindow);
        }

        private void OnWindowFound(object sender, EventArgs e)
        {
            m_windowFound.Set();
        }
    }
}
