// Stand-in for iTunes' automation library (iTunesLib COM): the application object with the members
// the iTunes wrapper calls. Its library is read from the "iTunes Music Library.xml" in the user's
// music folder (a run or test writes it); playlists made through it hold files or stream URLs; the
// player keeps state, volume, mute and a silent clock that gives the position in seconds, and
// raises the play event as the real program does on another thread. No sound is made.
using System;
using System.Collections;
using System.IO;
using System.Threading;
using System.Xml;

namespace iTunesLib
{
	public interface IITTrack
	{
		string Name { get; }
		string Artist { get; }
		string Genre { get; }
		/// <summary>Seconds; 0 for a stream.</summary>
		int Duration { get; }
		void Delete();
	}

	public interface IITFileOrCDTrack : IITTrack
	{
		string Location { get; }
	}

	public interface IITURLTrack : IITTrack
	{
		string URL { get; }
	}

	public interface IITTrackCollection : IEnumerable
	{
		int Count { get; }
	}

	public interface IITPlaylist
	{
		string Name { get; }
		IITTrackCollection Tracks { get; }
		void Delete();
		void PlayFirstTrack();
	}

	public interface IITLibraryPlaylist : IITPlaylist
	{
	}

	public interface IITUserPlaylist : IITPlaylist
	{
		object AddFile(string filePath);
		IITURLTrack AddURL(string url);
	}

	public interface IITPlaylistCollection : IEnumerable
	{
		IITPlaylist get_ItemByName(string name);
	}

	public interface IITSource
	{
		IITPlaylistCollection Playlists { get; }
	}

	public enum ITPlayerState
	{
		ITPlayerStateStopped,
		ITPlayerStatePlaying
	}

	public delegate void _IiTunesEvents_OnPlayerPlayEventEventHandler(object iTrack);
	public delegate void _IiTunesEvents_OnAboutToPromptUserToQuitEventEventHandler();
	public delegate void _IiTunesEvents_OnQuittingEventEventHandler();

	public interface iTunesApp
	{
		IITTrack CurrentTrack { get; }
		ITPlayerState PlayerState { get; }
		int PlayerPosition { get; set; }
		bool Mute { get; set; }
		int SoundVolume { get; set; }
		IITLibraryPlaylist LibraryPlaylist { get; }
		IITSource LibrarySource { get; }
		IITPlaylist CreatePlaylist(string playlistName);
		void Play();
		void Pause();
		void Stop();
		void Quit();
		event _IiTunesEvents_OnPlayerPlayEventEventHandler OnPlayerPlayEvent;
		event _IiTunesEvents_OnAboutToPromptUserToQuitEventEventHandler OnAboutToPromptUserToQuitEvent;
		event _IiTunesEvents_OnQuittingEventEventHandler OnQuittingEvent;
	}

	public class iTunesAppClass : iTunesApp
	{
		internal const string LibraryFileName = "iTunes Music Library.xml";

		private readonly Playlist m_library;
		private readonly ArrayList m_playlists = new ArrayList();
		private Track m_current;
		private ITPlayerState m_state = ITPlayerState.ITPlayerStateStopped;
		private int m_position;
		private DateTime m_playingSince;
		private bool m_mute;
		private int m_volume = 100;

		public iTunesAppClass()
		{
			m_library = new Playlist(this, "Library");
			m_playlists.Add(m_library);
			// The library is read once, when the object is made, so a library file written later
			// is not seen; iTunes itself keeps its library live.
			LoadLibrary(Path.Combine(Path.Combine(MusicFolder, "iTunes"), LibraryFileName));
		}

		public event _IiTunesEvents_OnPlayerPlayEventEventHandler OnPlayerPlayEvent;
		public event _IiTunesEvents_OnAboutToPromptUserToQuitEventEventHandler OnAboutToPromptUserToQuitEvent;
		public event _IiTunesEvents_OnQuittingEventEventHandler OnQuittingEvent;

		public IITTrack CurrentTrack
		{
			get { lock (this) { return m_current; } }
		}

		public ITPlayerState PlayerState
		{
			get { lock (this) { UpdateClock(); return m_state; } }
		}

		public int PlayerPosition
		{
			get { lock (this) { UpdateClock(); return m_position; } }
			set
			{
				lock (this)
				{
					UpdateClock();
					m_position = Math.Max(0, m_current == null ? 0 : Math.Min(value, m_current.Duration));
				}
			}
		}

		public bool Mute
		{
			get { return m_mute; }
			set { m_mute = value; }
		}

		public int SoundVolume
		{
			get { return m_volume; }
			set { m_volume = Math.Max(0, Math.Min(100, value)); }
		}

		public IITLibraryPlaylist LibraryPlaylist
		{
			get { return m_library; }
		}

		public IITSource LibrarySource
		{
			get { return new Source(m_playlists); }
		}

		public IITPlaylist CreatePlaylist(string playlistName)
		{
			Playlist playlist = new Playlist(this, playlistName);
			lock (m_playlists)
				m_playlists.Add(playlist);
			return playlist;
		}

		public void Play()
		{
			Track track;
			lock (this)
			{
				UpdateClock();
				if (m_current == null || m_state == ITPlayerState.ITPlayerStatePlaying)
					return;
				if (m_current.Duration > 0 && m_position >= m_current.Duration)
					m_position = 0;
				m_state = ITPlayerState.ITPlayerStatePlaying;
				m_playingSince = DateTime.Now;
				track = m_current;
			}
			RaisePlay(track);
		}

		public void Pause()
		{
			lock (this)
			{
				UpdateClock();
				m_state = ITPlayerState.ITPlayerStateStopped;
			}
		}

		public void Stop()
		{
			lock (this)
			{
				m_state = ITPlayerState.ITPlayerStateStopped;
				m_position = 0;
			}
		}

		public void Quit()
		{
			Stop();
			if (OnQuittingEvent != null)
				OnQuittingEvent();
		}

		/// <summary>What the program does when its user closes it while it is automated.</summary>
		public void PromptUserToQuit()
		{
			if (OnAboutToPromptUserToQuitEvent != null)
				OnAboutToPromptUserToQuitEvent();
		}

		internal void Start(Track track)
		{
			lock (this)
			{
				m_current = track;
				m_position = 0;
				m_state = ITPlayerState.ITPlayerStateStopped;
			}
			Play();
		}

		internal void Remove(Playlist playlist)
		{
			lock (m_playlists)
				m_playlists.Remove(playlist);
		}

		internal void Remove(Track track)
		{
			m_library.Items.Remove(track);
			lock (this)
			{
				if (m_current == track)
				{
					m_current = null;
					m_state = ITPlayerState.ITPlayerStateStopped;
				}
			}
		}

		/// <summary>The library's track of that file, or a new one added to the library.</summary>
		internal Track TrackOf(string path)
		{
			foreach (Track track in m_library.Items)
				if (track.Location != null && string.Compare(track.Location, path, true) == 0)
					return track;
			Track added = FileTrack(path);
			m_library.Items.Add(added);
			return added;
		}

		/// <summary>The clock runs while playing; at the end of a file the player stops there.</summary>
		private void UpdateClock()
		{
			if (m_state != ITPlayerState.ITPlayerStatePlaying)
				return;
			DateTime now = DateTime.Now;
			int elapsed = (int)(now - m_playingSince).TotalSeconds;
			if (elapsed <= 0)
				return;
			m_playingSince = m_playingSince.AddSeconds(elapsed);
			m_position += elapsed;
			if (m_current.Duration > 0 && m_position >= m_current.Duration)
			{
				m_position = m_current.Duration;
				m_state = ITPlayerState.ITPlayerStateStopped;
			}
		}

		private void RaisePlay(Track track)
		{
			_IiTunesEvents_OnPlayerPlayEventEventHandler handler = OnPlayerPlayEvent;
			if (handler != null)
				ThreadPool.QueueUserWorkItem(delegate { handler(track); });
		}

		private static string MusicFolder
		{
			get
			{
				string folder = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
				return folder.Length > 0 && Directory.Exists(folder) ? folder : Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
			}
		}

		/// <summary>A file's track: its title (else the file's name), artist, genre and length from its tags.</summary>
		private Track FileTrack(string path)
		{
			try
			{
				using (TagLib.File file = TagLib.File.Create(path))
					return new Track(this, string.IsNullOrEmpty(file.Tag.Title) ? Path.GetFileNameWithoutExtension(path) : file.Tag.Title,
						file.Tag.FirstPerformer, file.Tag.FirstGenre, (int)Math.Ceiling(file.Properties.Duration.TotalSeconds), path, null);
			}
			catch (Exception)
			{
				return new Track(this, Path.GetFileNameWithoutExtension(path), "", "", 0, path, null);
			}
		}

		/// <summary>The library's file and stream tracks, from the program's XML export (a property list).</summary>
		private void LoadLibrary(string path)
		{
			if (!File.Exists(path))
				return;
			XmlDocument document = new XmlDocument();
			document.XmlResolver = null;
			document.Load(path);
			foreach (XmlNode node in document.SelectNodes("plist/dict/key[.='Tracks']/following-sibling::dict[1]/dict"))
			{
				string kind = Value(node, "Track Type");
				string location = Value(node, "Location");
				if (kind == "File" && location != null)
					location = new Uri(location).LocalPath;
				else if (kind != "URL")
					continue;
				string time = Value(node, "Total Time");
				m_library.Items.Add(new Track(this, Value(node, "Name"), Value(node, "Artist"), Value(node, "Genre"),
					time == null ? 0 : int.Parse(time) / 1000, kind == "File" ? location : null, kind == "URL" ? location : null));
			}
		}

		private static string Value(XmlNode dict, string key)
		{
			XmlNode value = dict.SelectSingleNode(string.Format("key[.='{0}']/following-sibling::*[1]", key));
			return value == null ? null : value.InnerText;
		}

		internal class Track : IITFileOrCDTrack, IITURLTrack
		{
			private readonly iTunesAppClass m_application;
			private readonly string m_name, m_artist, m_genre, m_location, m_url;
			private readonly int m_duration;

			public Track(iTunesAppClass application, string name, string artist, string genre, int duration, string location, string url)
			{
				m_application = application;
				m_name = name;
				m_artist = artist == null ? "" : artist;
				m_genre = genre == null ? "" : genre;
				m_duration = duration;
				m_location = location;
				m_url = url;
			}

			public string Name { get { return m_name; } }
			public string Artist { get { return m_artist; } }
			public string Genre { get { return m_genre; } }
			public int Duration { get { return m_duration; } }
			public string Location { get { return m_location; } }
			public string URL { get { return m_url; } }

			public void Delete()
			{
				m_application.Remove(this);
			}
		}

		internal class Playlist : IITLibraryPlaylist, IITUserPlaylist, IITTrackCollection
		{
			private readonly iTunesAppClass m_application;
			private readonly string m_name;
			public readonly ArrayList Items = ArrayList.Synchronized(new ArrayList());

			public Playlist(iTunesAppClass application, string name)
			{
				m_application = application;
				m_name = name;
			}

			public string Name { get { return m_name; } }
			public IITTrackCollection Tracks { get { return this; } }
			public int Count { get { return Items.Count; } }

			public IEnumerator GetEnumerator()
			{
				return ((ArrayList)Items.Clone()).GetEnumerator();
			}

			public void Delete()
			{
				m_application.Remove(this);
			}

			public void PlayFirstTrack()
			{
				if (Items.Count > 0)
					m_application.Start((Track)Items[0]);
			}

			/// <summary>
			/// A missing file throws a COMException here; a file that exists is found in the
			/// library or added to it, then appended to this playlist at once.
			/// </summary>
			public object AddFile(string filePath)
			{
				if (!File.Exists(filePath))
					throw new System.Runtime.InteropServices.COMException("File not found " + filePath);
				Track track = m_application.TrackOf(filePath);
				Items.Add(track);
				// Always returns null, where iTunes returns an operation-status object for the
				// add.
				return null;
			}

			public IITURLTrack AddURL(string url)
			{
				Track track = new Track(m_application, url, "", "", 0, null, url);
				Items.Add(track);
				return track;
			}
		}

		private class Source : IITSource, IITPlaylistCollection
		{
			private readonly ArrayList m_playlists;

			public Source(ArrayList playlists)
			{
				m_playlists = playlists;
			}

			public IITPlaylistCollection Playlists { get { return this; } }

			public IITPlaylist get_ItemByName(string name)
			{
				lock (m_playlists)
					foreach (Playlist playlist in m_playlists)
						if (playlist.Name == name)
							return playlist;
				return null;
			}

			public IEnumerator GetEnumerator()
			{
				lock (m_playlists)
					return ((ArrayList)m_playlists.Clone()).GetEnumerator();
			}
		}
	}
}
