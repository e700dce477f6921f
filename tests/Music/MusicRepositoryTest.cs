/*
 * Tests for the music source's core types. They read an MP3's tags through MusicTagHelper,
 * round-trip a MusicRepository through an XML file, load and save M3U playlists, unmerge a track
 * from a collection, and create an empty playlist and radio. Each test makes its own folder
 * through MusicFiles.NewFolder, so no test reads another's files. Every MusicTagHelper is disposed
 * by a using block as soon as its tracks are read.
 */
using System.IO;
using Calbelia.StreamPoint.Tests.Music;
using NUnit.Framework;

namespace Calbelia.StreamPoint.Source.Music.Core
{
	/// <summary>The music repository as the music source makes it: DataSet saved as XML by XmlRepositorySerializer.</summary>
	[TestFixture]
	public class MusicRepositoryTest
	{
		[Test]
		public void TagsOfATrackAreReadThroughTheMediaSdk()
		{
			string folder = MusicFiles.NewFolder("Tags");
			string path = MusicFiles.Mp3(folder, "a.mp3", "Blue", "Miles", "Kind", "Jazz", 3);

			// The track starts from the file alone, and Fill then sets its tag properties from
			// what the media SDK reads in the file.
			IMusicTrack track = MusicTrack.Create(new FileInfo(path), "FileSystem");
			using (MusicTagHelper tags = new MusicTagHelper())
				tags.Fill(track);

			// The arrays are compared element by element, so the order Name, Artist, Album, Genre,
			// TrackNumber must match; the number 3 given to Mp3 is expected back as the
			// three-digit string "003".
			Assert.AreEqual(new object[] { "Blue", "Miles", "Kind", "Jazz", "003" },
				new object[] { track.Name, track.Artist, track.Album, track.Genre, track.TrackNumber });
		}

		[Test]
		public void SavesAndLoadsBack()
		{
			string folder = MusicFiles.NewFolder("Repository");
			MusicRepository repository = new MusicRepository(new XmlRepositorySerializer());
			repository.Path = Path.Combine(folder, "MusicRepository.xml");
			// Both adds and the aggregation mode are made between BeginWrite and EndWrite, and
			// Save is called only after EndWrite.
			repository.BeginWrite();
			repository.Add(MusicTrack.Create("Blue", "Kind", "Miles", "Jazz", 300, Path.Combine(folder, "a.mp3"), "MP3", 128, "1", "FileSystem", null));
			repository.Add(MusicTrack.Create("So What", "Kind", "Miles", "Jazz", 540, Path.Combine(folder, "b.mp3"), "MP3", 128, "2", "FileSystem", null));
			repository.SetAggregationMode("FileSystem", "Automatic");
			repository.EndWrite();
			repository.Save();

			// A second repository with its own serializer reads the file back, so the asserts see
			// only what went through the XML and none of the first repository's memory.
			MusicRepository loaded = new MusicRepository(new XmlRepositorySerializer());
			loaded.Path = repository.Path;
			loaded.Load();

			Assert.AreEqual(2, loaded.GetMusicTrackCount());
			// The first argument is a filter expression and the second is empty; of the two tracks
			// only "So What" has time 540, so it is at index 0.
			Assert.AreEqual("So What", loaded.SelectMusicTracks("Time = 540", "")[0].Name);
			// Both tracks have the album "Kind" by "Miles", so they count as one album.
			Assert.AreEqual(1, loaded.GetMusicAlbumCount());
			Assert.AreEqual("Automatic", loaded.GetAggregationMode("FileSystem"));
		}

		[Test]
		public void PlaylistLineWithUnknownLengthAndNoArtistIsRead()
		{
			string folder = MusicFiles.NewFolder("M3UInfo");
			string path = MusicFiles.Mp3(folder, "a.mp3", "Blue", "Miles", "Kind", "Jazz", 3);
			// The EXTINF line gives a length of -1 and a title with no " - " in it, so the
			// expected artist "Miles" and a positive time can only come from the file's own tags.
			File.WriteAllText(Path.Combine(folder, "Mix.m3u"), "#EXTM3U\n#EXTINF:-1,Blue in Green\n" + path + "\n");

			IMusicTrack track;
			using (MusicTagHelper tags = new MusicTagHelper())
				track = new M3USerializer(tags, "FileSystem").Load(Path.Combine(folder, "Mix.m3u")).Tracks[0];

			Assert.AreEqual(new object[] { "Blue in Green", "Miles" }, new object[] { track.Name, track.Artist });
			Assert.Greater(track.Time, 0);
		}

		[Test]
		public void PlaylistPathsAreTakenFromThePlaylistFolder()
		{
			string folder = MusicFiles.NewFolder("M3URelative");
			MusicFiles.Mp3(folder, "a.mp3", "Blue", "Miles", "Kind", "Jazz", 3);
			// The playlist holds the bare name "a.mp3", which is found only if it is resolved
			// against the folder of Mix.m3u.
			File.WriteAllText(Path.Combine(folder, "Mix.m3u"), "a.mp3\n");

			using (MusicTagHelper tags = new MusicTagHelper())
				Assert.AreEqual(1, new M3USerializer(tags, "FileSystem").Load(Path.Combine(folder, "Mix.m3u")).Tracks.Count);
		}

		[Test]
		public void SavedPlaylistLoadsBackWithHyphenatedName()
		{
			string folder = MusicFiles.NewFolder("M3URoundTrip");
			// The playlist is named "Mix", and the load below reads "Mix.M3U", the file name that
			// Save is expected to write into the folder.
			IMusicPlaylist playlist = MusicPlaylist.Create(null, "Mix", "FileSystem", "");
			// The track's name contains " - " while the file's own tag says "A Train", so the name
			// read back shows whether the hyphen was split into artist and title.
			playlist.Tracks.Add(MusicTrack.Create("Take the A Train - Live", "Live", "Duke", "Jazz", 60,
				MusicFiles.Mp3(folder, "a.mp3", "A Train", "Duke", "Live", "Jazz", 1), "MP3", 128, "1", "FileSystem", null));

			IMusicTrack track;
			using (MusicTagHelper tags = new MusicTagHelper())
			{
				M3USerializer serializer = new M3USerializer(tags, "FileSystem");
				serializer.Save(playlist, folder);
				track = serializer.Load(Path.Combine(folder, "Mix.M3U")).Tracks[0];
			}

			Assert.AreEqual(new object[] { "Take the A Train - Live", "Duke" }, new object[] { track.Name, track.Artist });
		}

		[Test]
		public void UnmergingATrackThatIsNotThereKeepsTheOthers()
		{
			MusicTrackCollection tracks = new MusicTrackCollection();
			tracks.Add(MusicTrack.Create("Blue", "Kind", "Miles", "Jazz", 300, "/music/a.mp3", "MP3", 128, "1", "FileSystem", null));
			// "So What" was never added, so the one track in the collection must stay.
			tracks.Unmerge(MusicTrack.Create("So What", "Kind", "Miles", "Jazz", 540, "/music/b.mp3", "MP3", 128, "2", "FileSystem", null), "FileSystem");
			Assert.AreEqual(1, tracks.Count);
		}

		[Test]
		public void APlaylistIsCreatedEmpty()
		{
			Assert.AreEqual(0, MusicPlaylist.Create().Tracks.Count);
		}

		[Test]
		public void ARadioIsCreatedEmpty()
		{
			// A new radio's Url is expected to be the empty string, not null.
			Assert.AreEqual(string.Empty, Radio.Create().Url);
		}
	}
}
