// Stand-in for Musicmatch Jukebox's automation library (DirectorLib COM), library side: the
// library object with its tracks and playlists, as the program's callers and mocks use them. The
// stand-in keeps the jukebox database as XML in the program's usual place (a run or test writes
// it): <library><track path=".."/>...<playlist name=".."><item path=".."/></playlist>
// <radio><category name=".."><station name=".." id=".."/></category></radio></library>.
// A track's name, artist, album, genre, bit rate and length come from the file's tags (TagLibSharp).
using System;
using System.Collections;
using System.IO;
using System.Xml;

namespace DirectorLib
{
	public enum mmUpdateType
	{
		mmutAdded,
		mmutDeleted,
		mmutChanged
	}

	public enum mmSortType
	{
		mmstName,
		mmstArtist,
		mmstAlbum
	}

	public interface ITrack
	{
		string Name { get; }
		string Album { get; }
		string Artist { get; }
		string Genre { get; }
		/// <summary>Bytes of audio.</summary>
		int SongLength { get; }
		/// <summary>Bits a second.</summary>
		int Bitrate { get; }
		string TrackNumber { get; }
		string FilePath { get; }
	}

	public interface CTrack : ITrack
	{
	}

	public interface ITracks
	{
		int Count { get; }
		CTrack this[int nIndex] { get; }
		CTrack get_Track(int nIndex);
	}

	public interface CTracks : ITracks
	{
	}

	public interface IPlaylist
	{
		string Name { get; }
		int Count { get; }
		CTrack this[int index] { get; }
		CTrack get_Track(int index);
	}

	public interface CPlaylist : IPlaylist
	{
	}

	public interface IPlaylists
	{
		int Count { get; }
		CPlaylist this[int nIndex] { get; }
		CPlaylist get_Playlist(int nIndex);
	}

	public interface CPlaylists : IPlaylists
	{
	}

	public interface ISupportLibrary
	{
		CTracks Tracks { get; }
		CPlaylists Playlists { get; }
	}

	public interface _ISupportLibraryEvents
	{
		void TracksChanged(mmUpdateType mmutUpdateType, object pTrack);
		void PlaylistsChanged(mmUpdateType mmutUpdateType, object pPlaylist);
	}

	public class SupportLibraryClass : ISupportLibrary
	{
		/// <summary>The jukebox database, read again on each use.</summary>
		internal static string DatabasePath
		{
			get
			{
				return Path.Combine(Path.Combine(Path.Combine(Path.Combine(
					Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Musicmatch"), "MIM"), "Database"), "Default.mdb");
			}
		}

		internal static XmlDocument Database
		{
			get
			{
				XmlDocument document = new XmlDocument();
				document.XmlResolver = null;
				if (File.Exists(DatabasePath))
					document.Load(DatabasePath);
				else
					document.LoadXml("<library/>");
				return document;
			}
		}

		public CTracks Tracks
		{
			get
			{
				Tracks tracks = new Tracks();
				foreach (XmlElement track in Database.SelectNodes("library/track"))
					tracks.Items.Add(new Track(track.GetAttribute("path")));
				return tracks;
			}
		}

		public CPlaylists Playlists
		{
			get
			{
				Playlists playlists = new Playlists();
				foreach (XmlElement element in Database.SelectNodes("library/playlist"))
				{
					Playlist playlist = new Playlist(element.GetAttribute("name"));
					foreach (XmlElement item in element.SelectNodes("item"))
						playlist.Items.Add(new Track(item.GetAttribute("path")));
					playlists.Items.Add(playlist);
				}
				return playlists;
			}
		}
	}

	internal class Track : CTrack
	{
		private readonly string m_path;
		private string m_name = "", m_album = "", m_artist = "", m_genre = "", m_number = "";
		private int m_bitrate, m_length;

		public Track(string path)
		{
			m_path = path;
			m_name = Path.GetFileNameWithoutExtension(path);
			try
			{
				using (TagLib.File file = TagLib.File.Create(path))
				{
					if (file.Tag.Title != null) m_name = file.Tag.Title;
					m_album = file.Tag.Album == null ? "" : file.Tag.Album;
					m_artist = file.Tag.FirstPerformer == null ? "" : file.Tag.FirstPerformer;
					m_genre = file.Tag.FirstGenre == null ? "" : file.Tag.FirstGenre;
					m_number = file.Tag.Track == 0 ? "" : file.Tag.Track.ToString();
					m_bitrate = file.Properties.AudioBitrate * 1000;
					m_length = (int)(file.Properties.Duration.TotalSeconds * m_bitrate / 8);
				}
			}
			catch (Exception)
			{
				// A file without readable tags keeps its file name only.
			}
		}

		public string Name { get { return m_name; } }
		public string Album { get { return m_album; } }
		public string Artist { get { return m_artist; } }
		public string Genre { get { return m_genre; } }
		public int SongLength { get { return m_length; } }
		public int Bitrate { get { return m_bitrate; } }
		public string TrackNumber { get { return m_number; } }
		public string FilePath { get { return m_path; } }
	}

	internal class Tracks : CTracks
	{
		public readonly ArrayList Items = new ArrayList();
		public int Count { get { return Items.Count; } }
		public CTrack this[int nIndex] { get { return (CTrack)Items[nIndex]; } }
		public CTrack get_Track(int nIndex) { return this[nIndex]; }
	}

	internal class Playlist : CPlaylist
	{
		private readonly string m_name;
		public readonly ArrayList Items = new ArrayList();
		public Playlist(string name) { m_name = name; }
		public string Name { get { return m_name; } }
		public int Count { get { return Items.Count; } }
		public CTrack this[int index] { get { return (CTrack)Items[index]; } }
		public CTrack get_Track(int index) { return this[index]; }
	}

	internal class Playlists : CPlaylists
	{
		public readonly ArrayList Items = new ArrayList();
		public int Count { get { return Items.Count; } }
		public CPlaylist this[int nIndex] { get { return (CPlaylist)Items[nIndex]; } }
		public CPlaylist get_Playlist(int nIndex) { return this[nIndex]; }
	}
}
