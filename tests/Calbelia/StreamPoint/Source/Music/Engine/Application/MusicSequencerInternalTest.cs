/*
 * Tests the sequencer's two array shuffling routines through a nested subclass that makes them
 * publicly callable. Before each test, SetUp builds a repository, four tracks with one shared
 * album and artist, a sequencer wired to null-object collaborators, and a mock random generator.
 * The mock's two-argument Next always returns its upper bound, so the two plain tests can assert
 * one exact order. Tests tagged Spike use a real generator, shuffle generated or loaded tracks and
 * only print the results for inspection. TearDown disposes the sequencer that each SetUp creates.
 */
using System ;
using NUnit.Framework;
using Calbelia.Runtime ;
using Calbelia.Testing;
using Calbelia.StreamPoint.Source.Music.Core ;

namespace Calbelia.StreamPoint.Source.Music.Engine.Application
{
	[TestFixture]
	public class MusicSequencerInternalTest : TestCase
	{
		/// <summary>
		/// If the variable is not defined, ExpandEnvironmentVariables leaves the %...% text in the
		/// path unchanged, so the resource file will not be found.
		/// </summary>
		private static readonly string MusicResourceFolderPath = Environment.ExpandEnvironmentVariables(@"%Streampoint%\Application\Sources\Music\Engine\Test\Resource\");
		/// <summary>
		/// Used only by the Bug2135 spike, which loads this file with the XML serializer.
		/// </summary>
		private static readonly string Bug2125MusicRepositoryPath = MusicResourceFolderPath + @"Bug2135MusicRepository.xml";

		public MusicSequencerInternalTest()
		{
		}

		/// <summary>
		/// All of these fields are rebuilt in every SetUp, so no test sees state left by another.
		/// </summary>
		private IMusicRepository m_repository;
		private IMusicTrack m_track0, m_track1, m_track2, m_track3;
		private IMusicTrack[] m_tracks;
		private IMusicSequencer m_sequencer;
		/// <summary>
		/// Holds the same object as m_sequencer, typed so the forwarding shuffle methods can be
		/// called.
		/// </summary>
		private TestableMusicSequencer m_testableSequencer;
		private IRandomGenerator m_randomGenerator;
		/// <summary>
		/// Holds the same object as m_randomGenerator, typed so its callback can be set.
		/// </summary>
		private MockRandomGenerator m_mockRandomGenerator;
		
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
            // The serializer is a null object rather than a real one, and the path comes from the
            // test base class.
            m_repository = new MusicRepository(NullObject.ForType(typeof(IRepositorySerializer)) as IRepositorySerializer);
            m_repository.Path  = TestCase.RepositoryFilePath;
            // The four tracks differ only in id, name, duration and file path; all share album0
            // and artist0, so the artist-variety shuffle gets a single artist.
            m_track0 = MusicTrack.Create(0, "name0", "album0", "artist0", "genre0", 100000, @"C:\temp\song0.mp3", "MP3", 128000, "0", "source1", String.Empty);
            m_track1 = MusicTrack.Create(1, "name1", "album0", "artist0", "genre0", 200000, @"C:\temp\song1.mp3", "MP3", 128000, "0", "source1", String.Empty);
            m_track2 = MusicTrack.Create(2, "name2", "album0", "artist0", "genre0", 200000, @"C:\temp\song2.mp3", "MP3", 128000, "0", "source1", String.Empty);
            m_track3 = MusicTrack.Create(3, "name3", "album0", "artist0", "genre0", 200000, @"C:\temp\song3.mp3", "MP3", 128000, "0", "source1", String.Empty);
			// The input order is track0..track3. The shuffles take the array by ref and may
			// replace or reorder it, so it must be rebuilt for each test.
			m_tracks = new IMusicTrack[] { m_track0, m_track1, m_track2, m_track3 };
            m_sequencer = new TestableMusicSequencer(
				m_repository, 
				NullObject.ForType(typeof(IMusicPlayerCoordinator)) as IMusicPlayerCoordinator, 
				NullObject.ForType(typeof(IO.IFilePersistence)) as IO.IFilePersistence,
				NullObject.ForType(typeof(IStreamingState)) as IStreamingState
				) ;
			m_testableSequencer = m_sequencer as TestableMusicSequencer;
			m_randomGenerator = new MockRandomGenerator();
			m_mockRandomGenerator = m_randomGenerator as MockRandomGenerator;
			// Every Next(inf, sup) call now returns sup, which makes the shuffle results
			// repeatable.
			m_mockRandomGenerator.NextIntIntCallBack = RandomNext;
		}

		[TearDown]
		public override void TearDown()
		{
			base.TearDown();
			m_sequencer.Dispose();
		}
 
		#region Shuffling

		[Test]
		public void SimpleShuffle()
		{
			// With the mock generator, input 0,1,2,3 comes out as 3,0,1,2, a rotation by one
			// place.
			m_testableSequencer.SimpleShuffle(ref m_tracks, m_randomGenerator);
			Display(m_tracks);
			Assert.AreEqual(m_track3.Name, m_tracks[0].Name);
			Assert.AreEqual(m_track0.Name, m_tracks[1].Name);
			Assert.AreEqual(m_track1.Name, m_tracks[2].Name);
			Assert.AreEqual(m_track2.Name, m_tracks[3].Name);
		}

		[Test]
		public void MaximizeArtistVarietyShuffle()
		{
			// From the same input and the same mock, this shuffle produces the full reversal
			// 3,2,1,0.
			m_testableSequencer.MaximizeArtistVarietyShuffle(ref m_tracks, m_randomGenerator);
			Display(m_tracks);
			Assert.AreEqual(m_track3.Name, m_tracks[0].Name);
			Assert.AreEqual(m_track2.Name, m_tracks[1].Name);
			Assert.AreEqual(m_track1.Name, m_tracks[2].Name);
			Assert.AreEqual(m_track0.Name, m_tracks[3].Name);
		}

        [Test, Category("Spike")]
		public void SimpleShuffleRealCase_Homogeneous()
		{
			IMusicTrack [] tracks = PrepareTracksForShufflingHomogeneous();
			// Seeding from the clock makes each run differ, so these spikes print and assert
			// nothing. Because tracks is passed by ref, each of the ten rounds reshuffles the
			// previous round's result.
			IRandomGenerator rand = RandomGenerator.Make();
			rand.SeedWithClock();
			Console.WriteLine("SimpleShuffleRealCase_Homogeneous");
			for(int i=0 ; i < 10 ; i++)
			{
				m_testableSequencer.SimpleShuffle(ref tracks, rand);
				DisplayOnALine(tracks);
			}
		}

        [Test, Category("Spike")]
		public void MaximizeArtistVarietyShuffleRealCase_Homogeneous()
		{
			IMusicTrack [] tracks = PrepareTracksForShufflingHomogeneous();
			IRandomGenerator rand = RandomGenerator.Make();
			rand.SeedWithClock();
			Console.WriteLine("MaximizeArtistVarietyShuffleRealCase_Homogeneous");
            for (int i = 0; i < 10; i++)
			{
				m_testableSequencer.MaximizeArtistVarietyShuffle(ref tracks, rand);
				DisplayOnALine(tracks);
			}
		}

        [Test, Category("Spike")]
		public void SimpleShuffleRealCase_Heterogenous()
		{
			IMusicTrack [] tracks = PrepareTracksForShufflingHeterogenous();
			IRandomGenerator rand = RandomGenerator.Make();
			rand.SeedWithClock();
			Console.WriteLine("SimpleShuffleRealCase_Heterogenous");
			for(int i=0 ; i < 10 ; i++)
			{
				m_testableSequencer.SimpleShuffle(ref tracks, rand);
				DisplayOnALine(tracks);
			}
		}

        [Test, Category("Spike")]
		public void MaximizeArtistVarietyShuffleRealCase_Heterogenous()
		{
			IMusicTrack [] tracks = PrepareTracksForShufflingHeterogenous();
			IRandomGenerator rand = RandomGenerator.Make();
			rand.SeedWithClock();
			Console.WriteLine("MaximizeArtistVarietyShuffleRealCase_Heterogenous");
			for(int i=0 ; i < 10 ; i++)
			{
				m_testableSequencer.MaximizeArtistVarietyShuffle(ref tracks, rand);
				DisplayOnALine(tracks);
			}
		}

        /// <summary>
        /// Runs the four spikes in sequence, separated by blank lines, for side-by-side comparison
        /// of their console output.
        /// </summary>
        [Test, Category("Spike")]
        public void ShuffleWorkbench()
		{
			SimpleShuffleRealCase_Homogeneous();
			Console.WriteLine();
			SimpleShuffleRealCase_Heterogenous();
			Console.WriteLine();
			MaximizeArtistVarietyShuffleRealCase_Homogeneous();
			Console.WriteLine();
			MaximizeArtistVarietyShuffleRealCase_Heterogenous();
			Console.WriteLine();
        }

        [Test, Category("Spike")]
		public void Bug2135()
		{
			IRandomGenerator rand = RandomGenerator.Make();
			// This spike uses a fixed seed of zero instead of the clock.
			rand.Seed(0);
			IMusicRepository repository = new MusicRepository(new XmlRepositorySerializer());
			repository.Path = Bug2125MusicRepositoryPath;
			repository.Load();
			// The first query lists artists over all tracks, and the second only those on albums
			// matching the LIKE pattern; both are ordered by artist.
			IMusicArtistCollection artists = repository.SelectMusicArtists("", "Artist ASC");
			Display(artists, "All artists");
			string filter = "Album LIKE 'Forrest Gump*'";
			artists = repository.SelectMusicArtists(filter, "Artist ASC");
			Display(artists, "Artist among tracks where "+filter+" ");

			IMusicTrackCollection tracks = repository.SelectMusicTracks("","");
			// Clearing first means the sequencer holds only the tracks just loaded before the
			// artist-variety shuffle runs through the public Shuffle entry point.
			m_testableSequencer.Clear();
			m_testableSequencer.Append(tracks);
			bool maximize = true;
			m_testableSequencer.Shuffle(maximize);
			Console.WriteLine(@"Shuffling maximize artist variety {0}", maximize);
			Display((m_testableSequencer.Tracks as IMusicTrackCollection).ToArray());
		}

		#endregion // Shuffling

		#region Random Helpers

		/// <summary>
		/// Ignores inf; for example, Next(0, 4) returns 4.
		/// </summary>
		int RandomNext(int inf, int sup)
		{
			return sup;
		}

		#endregion // Random Helpers

		#region Display
		/// <summary>
		/// Prints all names on one line separated by spaces, such as "A3 B0 C7 ".
		/// </summary>
		void DisplayOnALine(IMusicTrack[] tracks)
		{
			foreach (IMusicTrack track in tracks)
				Console.Write("{0} ", track.Name);

			Console.WriteLine();
		}
		
		/// <summary>
		/// PadRight widens the columns to 50 characters but does not truncate, so longer values
		/// shift the columns after them.
		/// </summary>
		void Display(IMusicTrack[] tracks)
		{
			Console.WriteLine("Tracks {0}", tracks.Length);
			Console.WriteLine("  {0} {1} {2}", 
				"ALBUM".PadRight(50),
				"ARTIST".PadRight(50),
				"NAME");
			foreach (IMusicTrack track in tracks)
			{
				Console.WriteLine("  {0} {1} {2}", 
					track.Album.PadRight(50),
					track.Artist.PadRight(50),
					track.Name);
			}
		}
		
		/// <summary>
		/// Prints a header with the count, then one padded album and artist row per entry.
		/// </summary>
		void Display(IMusicAlbumCollection albums, string message)
		{
			Console.WriteLine("{0} {1}", message, albums.Count);
			Console.WriteLine("  {0} {1}", 
				"ALBUM".PadRight(50),
				"ARTIST".PadRight(50));
			foreach (IMusicAlbum album in albums)
			{
				Console.WriteLine("  {0} {1}", 
					album.Album.PadRight(50),
					album.Artist.PadRight(50));
			}
		}
		
		void Display(IMusicArtistCollection artists, string message)
		{
			Console.WriteLine("{0} {1}", message, artists.Count);
			Console.WriteLine("  {0}", 
				"ARTIST");
			foreach (IMusicArtist artist in artists)
			{
				Console.WriteLine("  {0}",
					artist.Artist);
			}
		}
		#endregion // Display

		#region Internal Helpers

		/// <summary>
		/// Builds 40 tracks, 10 each for artists A to D. Each name is the letter plus the index
		/// (B3, for example), and album and artist are both the letter.
		/// </summary>
		IMusicTrack [] PrepareTracksForShufflingHomogeneous()
		{
			IMusicTrackCollection tracks = new MusicTrackCollection();
			
			for(int k = 0 ; k < 4 ; ++k)
			{
				for(int i = 0 ; i < 10 ; ++i)
				{
					// Adds k to the character code of 'A'; for example, k = 2 gives 'C'.
					string artistName = Convert.ToChar(Convert.ToInt32('A') + k).ToString();
					tracks.Add(
						MusicTrack.Create(
						string.Format("{0}{1}", artistName, i),
						artistName,
						artistName,
						"genre",
						0,
						"url",
						"mp3",
						128000,
						i.ToString(),
						"any",
						"licence url"));
				}
			}

			return tracks.ToArray();
		}

		/// <summary>
		/// Builds a skewed set of 40 tracks: 30 for A and 10 for B, a 3:1 ratio.
		/// </summary>
		IMusicTrack [] PrepareTracksForShufflingHeterogenous()
		{
			IMusicTrackCollection tracks = new MusicTrackCollection();
			AddTracks(tracks, 30, "A");
			AddTracks(tracks, 10, "B");

			return tracks.ToArray();
		}

		/// <summary>
		/// The album string is used as both album and artist, and names run from album0 to
		/// album(count - 1), such as A0 to A29.
		/// </summary>
		void AddTracks(IMusicTrackCollection tracks, int count, string album)
		{
			for(int i = 0 ; i < count ; ++i)
			{
				tracks.Add(
					MusicTrack.Create(
					String.Format("{0}{1}", album, i),
					album,
					album,
					"genre",
					0,
					"url",
					"mp3",
					128000,
					i.ToString(),
					"any",
					"licence url"));
			}
		}
		#endregion // Internal Helpers

		#region TestableMusicSequencer

		/// <summary>
		/// Only forwards the constructor and the two shuffle routines to MusicSequencer, so the
		/// tests can drive them directly with an array and a generator.
		/// </summary>
		class TestableMusicSequencer : MusicSequencer
		{
			public TestableMusicSequencer(IMusicRepository repository, IMusicPlayerCoordinator playerCoordinator, IO.IFilePersistence filePersistence, IStreamingState streamingState)
				: base(repository, playerCoordinator, filePersistence, streamingState)
			{}

			/// <summary>
			/// The array is passed on by ref, so if the base method replaces it, the caller's
			/// variable sees the new array.
			/// </summary>
			public void SimpleShuffle(ref IMusicTrack[] trackArray, IRandomGenerator randomGenerator)
			{
				base.SimpleShuffle(ref trackArray, randomGenerator);
			}

			public void MaximizeArtistVarietyShuffle(ref IMusicTrack[] trackArray, IRandomGenerator randomGenerator)
			{
				base.MaximizeArtistVarietyShuffle(ref trackArray, randomGenerator);
			}
		}
		#endregion // TestableMusicSequencer
	}
}
