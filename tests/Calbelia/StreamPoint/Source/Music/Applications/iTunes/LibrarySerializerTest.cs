/*
 * Tests a serializer that reads an XML music library file into tracks, playlists and radios, and
 * its static helpers that turn file URLs into Windows paths and leave stream URLs as they are.
 * SetUp gives every test a fresh serializer on the small library, with Reset called before
 * anything is read. RadioNames and WorkBench replace it with one built on another file. The spike
 * tests only record how HttpUtility and Uri handle the same kinds of strings. The resource paths
 * come from the Streampoint environment variable, so it must be set for any file-reading test.
 */
using System;
using System.Web;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.Testing;
using NUnit.Framework;

namespace Calbelia.StreamPoint.Source.Music.Applications.iTunes
{
    [TestFixture]
    public class LibrarySerializerTest : TestCase
    {
        /// <summary>
        /// Passed to every serializer's constructor together with the library file path.
        /// </summary>
        const string PrivatePlaylistName = "StreamPoint";
        /// <summary>
        /// Expanded once when the type loads; if Streampoint is not set, the %Streampoint% token
        /// stays in the string and the file cannot be found.
        /// </summary>
        static readonly string DatabaseFilePath = Environment.ExpandEnvironmentVariables(@"%Streampoint%\Application\Sources\Music\Applications\iTunes\Test\Resource\iTunesMusicLibrary.xml");
        static readonly string BigDatabaseFilePath = Environment.ExpandEnvironmentVariables(@"%Streampoint%\Application\Sources\Music\Applications\iTunes\Test\Resource\BigiTunesMusicLibrary.xml");
        static readonly string RadioDatabaseFilePath = Environment.ExpandEnvironmentVariables(@"%Streampoint%\Application\Sources\Music\Applications\iTunes\Test\Resource\RadioiTunesMusicLibrary.xml");
        /// <summary>
        /// Replaced in SetUp before each test, and again inside RadioNames and WorkBench, so no
        /// state carries over between tests.
        /// </summary>
        iTunesLibrarySerializer m_serializer;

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
            m_serializer = new iTunesLibrarySerializer(DatabaseFilePath, PrivatePlaylistName);
            // Reset runs on the fresh instance before any test reads Tracks, Playlists or Radios;
            // WorkBench repeats this on its own instance.
            m_serializer.Reset();
        }

        [TearDown]
        public override void TearDown()
        {
            base.TearDown();
        }

        [Test]
        [Platform("Win", Reason = "file URLs of Windows drives: Mono's Uri reads them as Unix paths")]
        public void DecodingPath()
        {
            string path = @"file://localhost/D:/Dev/SampleMedia/Music/10k/1k/Butch%20Walker/Letters/04%20-%20%231%20Summer%20Jam%20-%20Butch%20Walker.mp3";
            Assert.AreEqual(@"D:\Dev\SampleMedia\Music\10k\1k\Butch Walker\Letters\04 - #1 Summer Jam - Butch Walker.mp3", iTunesLibrarySerializer.DecodePath(path));
        }

        [Test]
        public void DecodingUrl()
        {
            string url = @"http://pri.kts-af.net/redir/index.pls?esid=88ecb4af3ac2e845d29fe6f7873f04b3&#38;url_no=1&#38;client_id=7&#38;uid=68efed4d03ec7e45fd3978262c107180&#38;clicksrc=xml";
            // DecodeUrl is expected to leave "&#38;" untouched; it is only resolved to '&' when
            // radios are read from the file, as the Radios test shows.
            Assert.AreEqual(url, iTunesLibrarySerializer.DecodeUrl(url));
        }

        [Test]
        [Platform("Win", Reason = "file URLs of Windows drives: Mono's Uri reads them as Unix paths")]
        public void Tracks()
        {
            // Tracks are expected in file order, with Time as a plain number and TrackNumber as a
            // three-digit zero-padded string ("001", "002").
            IMusicTrackCollection tracks = m_serializer.Tracks;
            Assert.AreEqual(2, tracks.Count);
            Assert.AreEqual(@"C:\Documents and Settings\jsmith\My Documents\My Music\Artist - Track 01.mp3", tracks[0].Url);
            Assert.AreEqual(144, tracks[0].Time);
            Assert.AreEqual("001", tracks[0].TrackNumber);
            Assert.AreEqual(@"C:\Documents and Settings\jsmith\My Documents\My Music\Artist - Track 02.mp3", tracks[1].Url);
            Assert.AreEqual(58, tracks[1].Time);
            Assert.AreEqual("002", tracks[1].TrackNumber);
        }

        [Test]
        public void PlaylistsWithoutTrackCachePrefilled()
        {
            IMusicPlaylistCollection playlists = m_serializer.Playlists;
            // The last playlist is the one checked; only the count of three and that playlist's
            // name and track count are pinned.
            Assert.AreEqual(3, playlists.Count);
            Assert.AreEqual("DemoPlaylist", playlists[playlists.Count-1].Name);
            Assert.AreEqual(2, playlists[playlists.Count-1].Tracks.Count);
        }

        [Test]
        [Platform("Win", Reason = "file URLs of Windows drives: Mono's Uri reads them as Unix paths")]
        public void PlaylistsWithTrackCachePrefilled()
        {
            // Both test bodies run on the same serializer, so Playlists is read after Tracks has
            // already been read, and must give the same results as when read first. The Platform
            // attribute is needed because the Tracks assertions depend on Windows path decoding.
            Tracks();
            PlaylistsWithoutTrackCachePrefilled();
        }

        [Test]
        public void Radios()
        {
            IRadioCollection radios = m_serializer.Radios;
            Assert.AreEqual(1, radios.Count);
            // Same query as in DecodingUrl, but every "&#38;" has become '&', so the entity is
            // resolved while reading radios from the file.
            Assert.AreEqual(@"http://pri.kts-af.net/redir/index.pls?esid=88ecb4af3ac2e845d29fe6f7873f04b3&url_no=1&client_id=7&uid=68efed4d03ec7e45fd3978262c107180&clicksrc=xml", radios[0].Url);
        }

        [Test]
        public void RadioNames()
        {
            // Unlike SetUp, Reset is not called on this instance before Radios is read.
            m_serializer = new iTunesLibrarySerializer(RadioDatabaseFilePath, PrivatePlaylistName);
            IRadioCollection radios = m_serializer.Radios;
            Assert.AreEqual(5, radios.Count);
            foreach (IRadio radio in radios)
            {
                // Printed for manual inspection only; the assertions below do not depend on this
                // output.
                Console.WriteLine("Name {0}", radio.Name);
                Console.WriteLine("  Url {0}", radio.Url);
            }
            Assert.AreEqual(@"The Spirit of Jazz", radios[0].Name);
            Assert.AreEqual(@"Absolutely Smooth Jazz on Sky.fm", radios[1].Name);
            Assert.AreEqual(@"Lounge", radios[2].Name);
            // The name must keep an en dash and a non-breaking space (U+00A0) exactly as stored,
            // so no whitespace normalisation may happen on radio names.
            Assert.AreEqual("1.FM – \u00A0Bay Smooth Jazz", radios[3].Name);
            Assert.AreEqual(@"AmericanBlues1", radios[4].Name);
        }

        [Test]
        [Category("Performance")]
        public void WorkBench()
        {
            m_serializer = new iTunesLibrarySerializer(BigDatabaseFilePath, PrivatePlaylistName);
            Performance performance = new Performance();
            
            // Start and Step bracket only the Reset and the reading of the three collections; the
            // printing below comes after Step.
            performance.Start();
            m_serializer.Reset();
            IMusicTrackCollection tracks = m_serializer.Tracks;
            IMusicPlaylistCollection playlists = m_serializer.Playlists;
            IRadioCollection radios = m_serializer.Radios;
            performance.Step();
            
            Console.WriteLine("Tracks {0}", tracks.Count);
            Console.WriteLine("Playlists {0}", playlists.Count);
            foreach (IMusicPlaylist playlist in playlists)
            {
                Console.WriteLine("  {0} {1} tracks", playlist.Name, playlist.Tracks.Count);
            }
            Console.WriteLine("Radios {0}", radios.Count);
            Console.WriteLine();
            Console.WriteLine("Time {0}", performance.ElapsedSinceStart);
            Console.WriteLine("Memory {0}", performance.UsedMemorySinceStart);
            Console.WriteLine("Leaks {0}", performance.LeakingMemorySinceStart);
        }

        #region Spikes

        [Test]
        [Category("Spike")]
        public void HtmlEncodingDecodingSpike()
        {
            string clear = "this is <a string with a '&' and a \">";
            // HtmlEncode turns '<', '>', '&' and '"' into entities but leaves the apostrophe as
            // is, and HtmlDecode restores the original.
            Assert.AreEqual("this is &lt;a string with a '&amp;' and a &quot;&gt;", HttpUtility.HtmlEncode(clear));
            Assert.AreEqual(clear, HttpUtility.HtmlDecode(HttpUtility.HtmlEncode(clear)));
            // Percent escapes pass through both HtmlEncode and HtmlDecode unchanged, so HTML
            // decoding alone never turns %20 into a space.
            Assert.AreEqual("C:/A%20B/", HttpUtility.HtmlEncode(@"C:/A%20B/"));
            Assert.AreEqual("C:/A%20B/", HttpUtility.HtmlDecode(@"C:/A%20B/"));
        }

        [Test]
        [Category("Spike")]
        public void UriEncodingSpike()
        {
            string localUrl = @"file://localhost/D:/Dev/SampleMedia/Music/10k/1k/Butch%20Walker/Letters/04%20-%20%231%20Summer%20Jam%20-%20Butch%20Walker.mp3";
            Uri uri = new Uri(localUrl, false);
            // Uri.LocalPath keeps "localhost" as a UNC server prefix ("\\localhost\D:\..."),
            // unlike the drive path that DecodingPath expects from DecodePath.
            Assert.AreEqual("\\\\localhost\\D:\\Dev\\SampleMedia\\Music\\10k\\1k\\Butch Walker\\Letters\\04 - #1 Summer Jam - Butch Walker.mp3", uri.LocalPath);
            Console.WriteLine("AbsolutePath {0}", uri.AbsolutePath);
            Console.WriteLine("AbsoluteUri {0}", uri.AbsoluteUri);
            Console.WriteLine("Fragment {0}", uri.Fragment);
        }

        #endregion Spikes
    }
}
