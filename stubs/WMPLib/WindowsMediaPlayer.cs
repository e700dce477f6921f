// Stand-in for Windows Media Player's control (WMPLib COM): the player object with the members the
// program calls. Its media collection is the audio files under the user's music folder, its
// playlists the .wpl files of "My Playlists" there (a run or test puts them there); tags come from
// the files (TagLibSharp). The player loads a URL, keeps state, volume, mute and a silent clock, and
// reports play-state changes and media errors on another thread, as the control does. No sound.
using System;
using System.Collections;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml;

namespace WMPLib
{
	public enum WMPPlayState
	{
		wmppsUndefined = 0,
		wmppsStopped = 1,
		wmppsPaused = 2,
		wmppsPlaying = 3,
		wmppsMediaEnded = 8,
		wmppsTransitioning = 9,
		wmppsReady = 10
	}

	public delegate void _WMPOCXEvents_PlayStateChangeEventHandler(int NewState);
	public delegate void _WMPOCXEvents_MediaErrorEventHandler(object pMediaObject);

	public interface IWMPMedia
	{
		string name { get; }
		string sourceURL { get; }
		/// <summary>Seconds.</summary>
		double duration { get; }
		int attributeCount { get; }
		string getAttributeName(int lIndex);
		string getItemInfo(string bstrItemName);
	}

	public interface IWMPPlaylist
	{
		string name { get; }
		int count { get; }
		int attributeCount { get; }
		string get_attributeName(int lIndex);
		string getItemInfo(string bstrName);
		IWMPMedia get_Item(int lIndex);
		[IndexerName("Media")]
		IWMPMedia this[int lIndex] { get; }
	}

	public interface IWMPPlaylistArray
	{
		int count { get; }
		IWMPPlaylist Item(int lIndex);
	}

	public interface IWMPMediaCollection
	{
		IWMPPlaylist getByAttribute(string bstrAttribute, string bstrValue);
	}

	public interface IWMPPlaylistCollection
	{
		IWMPPlaylistArray getAll();
	}

	public interface IWMPControls
	{
		double currentPosition { get; set; }
		void play();
		void pause();
		void stop();
	}

	public interface IWMPSettings
	{
		bool mute { get; set; }
		int volume { get; set; }
	}

	[ComImport, Guid("6BF52A52-394A-11D3-B153-00C04F79FAA6"), CoClass(typeof(WindowsMediaPlayerClass))]
	public interface WindowsMediaPlayer
	{
		string URL { get; set; }
		string versionInfo { get; }
		WMPPlayState playState { get; }
		IWMPControls controls { get; }
		IWMPSettings settings { get; }
		IWMPMedia currentMedia { get; }
		IWMPMediaCollection mediaCollection { get; }
		IWMPPlaylistCollection playlistCollection { get; }
		void close();
		event _WMPOCXEvents_PlayStateChangeEventHandler PlayStateChange;
		event _WMPOCXEvents_MediaErrorEventHandler MediaError;
	}

	public class WindowsMediaPlayerClass : WindowsMediaPlayer, IWMPControls, IWMPSettings, IWMPMediaCollection, IWMPPlaylistCollection
	{
		private const int ClockPeriod = 200;
		private static readonly string[] AudioExtensions = { ".mp3", ".wma", ".wav" };

		private Media m_media;
		private WMPPlayState m_state = WMPPlayState.wmppsUndefined;
		private double m_position;
		private DateTime m_playingSince;
		private Timer m_clock;
		private bool m_mute;
		private int m_volume = 50;

		public event _WMPOCXEvents_PlayStateChangeEventHandler PlayStateChange;
		public event _WMPOCXEvents_MediaErrorEventHandler MediaError;

		/// <summary>
		/// A fixed version string in this stub, while the real control reports the version of the
		/// player that is installed.
		/// </summary>
		public string versionInfo { get { return "11.0"; } }
		public WMPPlayState playState { get { return m_state; } }
		public IWMPControls controls { get { return this; } }
		public IWMPSettings settings { get { return this; } }
		public IWMPMediaCollection mediaCollection { get { return this; } }
		public IWMPPlaylistCollection playlistCollection { get { return this; } }

		public IWMPMedia currentMedia
		{
			get { return m_media; }
		}

		/// <summary>Loading a URL stops what plays.</summary>
		public string URL
		{
			get { return m_media == null ? "" : m_media.sourceURL; }
			set
			{
				// Loading stops the player and leaves it stopped until play is called, unlike the
				// real control, whose default autoStart setting starts playback as soon as the URL
				// is set.
				stop();
				m_media = Media.Of(value);
			}
		}

		public void close()
		{
			stop();
			lock (this)
			{
				m_media = null;
				StopClock();
			}
		}

		#region Controls
		public double currentPosition
		{
			get { lock (this) { UpdatePosition(); return m_position; } }
			set
			{
				lock (this)
				{
					UpdatePosition();
					m_position = Math.Max(0, m_media == null || m_media.duration == 0 ? value : Math.Min(value, m_media.duration));
				}
			}
		}

		/// <summary>A file that cannot be read as audio gives a media error.</summary>
		public void play()
		{
			lock (this)
			{
				if (m_media == null || m_state == WMPPlayState.wmppsPlaying)
					return;
				if (m_media.IsFile && !m_media.Readable)
				{
					ThreadPool.QueueUserWorkItem(delegate { RaiseMediaError(m_media); });
					return;
				}
				m_playingSince = DateTime.Now;
				ChangeState(WMPPlayState.wmppsPlaying);
				if (m_clock == null)
					m_clock = new Timer(new TimerCallback(OnClock), null, ClockPeriod, ClockPeriod);
			}
		}

		public void pause()
		{
			lock (this)
			{
				if (m_state != WMPPlayState.wmppsPlaying)
					return;
				UpdatePosition();
				ChangeState(WMPPlayState.wmppsPaused);
			}
		}

		public void stop()
		{
			lock (this)
			{
				if (m_media == null || m_state == WMPPlayState.wmppsStopped)
					return;
				m_position = 0;
				ChangeState(WMPPlayState.wmppsStopped);
			}
		}
		#endregion

		#region Settings
		public bool mute
		{
			get { return m_mute; }
			set { m_mute = value; }
		}

		public int volume
		{
			get { return m_volume; }
			set { m_volume = Math.Max(0, Math.Min(100, value)); }
		}
		#endregion

		#region Library
		/// <summary>"MediaType" "audio": every audio file of the music folder.</summary>
		public IWMPPlaylist getByAttribute(string bstrAttribute, string bstrValue)
		{
			// Each call walks the music folder again and rereads the tags of every audio file in
			// it, where the real control answers from its own media library; an attribute the stub
			// does not store gives "", so it only matches an empty value.
			Playlist all = new Playlist("All " + bstrValue);
			foreach (string file in AudioFiles(MusicFolder))
			{
				Media media = Media.Of(file);
				if (media.getItemInfo(bstrAttribute) == bstrValue)
					all.Items.Add(media);
			}
			return all;
		}

		public IWMPPlaylistArray getAll()
		{
			Playlist.Array playlists = new Playlist.Array();
			// Only the .wpl files of that one folder count as playlists here, whereas the real
			// collection lists the playlists of the player's library.
			string folder = Path.Combine(MusicFolder, "My Playlists");
			if (Directory.Exists(folder))
				foreach (string file in Directory.GetFiles(folder, "*.wpl"))
					playlists.Items.Add(Playlist.Load(file));
			return playlists;
		}

		private static string MusicFolder
		{
			get
			{
				string folder = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
				return folder.Length > 0 && Directory.Exists(folder) ? folder : Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
			}
		}

		private static ArrayList AudioFiles(string folder)
		{
			ArrayList files = new ArrayList();
			if (!Directory.Exists(folder))
				return files;
			foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
				if (Array.IndexOf(AudioExtensions, Path.GetExtension(file).ToLower()) >= 0)
					files.Add(file);
			return files;
		}
		#endregion

		#region Clock
		private void OnClock(object state)
		{
			lock (this)
			{
				if (m_state != WMPPlayState.wmppsPlaying)
					return;
				UpdatePosition();
				if (m_media.duration > 0 && m_position >= m_media.duration)
				{
					m_position = 0;
					ChangeState(WMPPlayState.wmppsMediaEnded);
					ChangeState(WMPPlayState.wmppsStopped);
				}
			}
		}

		private void UpdatePosition()
		{
			if (m_state != WMPPlayState.wmppsPlaying)
				return;
			DateTime now = DateTime.Now;
			m_position += (now - m_playingSince).TotalSeconds;
			m_playingSince = now;
			if (m_media.duration > 0)
				m_position = Math.Min(m_position, m_media.duration);
		}

		private void StopClock()
		{
			if (m_clock != null)
				m_clock.Dispose();
			m_clock = null;
		}

		/// <summary>Events reach the handlers in order, on a thread of the pool.</summary>
		private void ChangeState(WMPPlayState state)
		{
			m_state = state;
			_WMPOCXEvents_PlayStateChangeEventHandler handler = PlayStateChange;
			if (handler != null)
				m_events.Enqueue(delegate { handler((int)state); });
		}

		private void RaiseMediaError(object media)
		{
			_WMPOCXEvents_MediaErrorEventHandler handler = MediaError;
			if (handler != null)
				handler(media);
		}

		private readonly EventQueue m_events = new EventQueue();

		private class EventQueue
		{
			private readonly Queue m_queue = new Queue();
			private bool m_running;

			public void Enqueue(ThreadStart call)
			{
				lock (m_queue)
				{
					m_queue.Enqueue(call);
					if (m_running)
						return;
					m_running = true;
				}
				ThreadPool.QueueUserWorkItem(delegate { Run(); });
			}

			private void Run()
			{
				while (true)
				{
					ThreadStart call;
					lock (m_queue)
					{
						if (m_queue.Count == 0)
						{
							m_running = false;
							return;
						}
						call = (ThreadStart)m_queue.Dequeue();
					}
					try
					{
						call();
					}
					catch (Exception)
					{
						// A handler's failure does not stop the control.
					}
				}
			}
		}
		#endregion

		/// <summary>A file (tags read from it) or a stream.</summary>
		private class Media : IWMPMedia
		{
			private string m_name, m_url;
			private double m_duration;
			private Hashtable m_info = new Hashtable();
			public bool IsFile, Readable;

			public static Media Of(string url)
			{
				Media media = new Media();
				media.m_url = url;
				Uri uri;
				media.IsFile = !Uri.TryCreate(url, UriKind.Absolute, out uri) || uri.IsFile;
				media.m_name = media.IsFile ? Path.GetFileNameWithoutExtension(url) : url;
				media.m_info["MediaType"] = media.IsFile ? "audio" : "radio";
				if (media.IsFile)
					media.ReadTags();
				return media;
			}

			private void ReadTags()
			{
				try
				{
					using (TagLib.File file = TagLib.File.Create(m_url))
					{
						Readable = (file.Properties.MediaTypes & TagLib.MediaTypes.Audio) != 0;
						m_duration = file.Properties.Duration.TotalSeconds;
						if (file.Tag.Title != null)
							m_name = file.Tag.Title;
						m_info["Album"] = file.Tag.Album;
						m_info["Artist"] = file.Tag.FirstPerformer;
						m_info["Genre"] = file.Tag.FirstGenre;
						m_info["BitRate"] = (file.Properties.AudioBitrate * 1000).ToString();
						m_info["WM/TrackNumber"] = file.Tag.Track.ToString();
					}
				}
				catch (Exception)
				{
					Readable = false;
				}
			}

			public string name { get { return m_name; } }
			public string sourceURL { get { return m_url; } }
			public double duration { get { return m_duration; } }
			public int attributeCount { get { return m_info.Count; } }

			public string getAttributeName(int lIndex)
			{
				// Only the few keys set by Of and ReadTags exist, in the Hashtable's own order,
				// which is not a fixed one; the real media object exposes many more attribute
				// names.
				return (string)new ArrayList(m_info.Keys)[lIndex];
			}

			public string getItemInfo(string bstrItemName)
			{
				object value = m_info[bstrItemName];
				return value == null ? "" : (string)value;
			}
		}

		/// <summary>A playlist (from a .wpl file: SMIL with a title and media sources).</summary>
		private class Playlist : IWMPPlaylist
		{
			private readonly string m_name;
			public readonly ArrayList Items = new ArrayList();

			public Playlist(string name)
			{
				m_name = name;
			}

			public static Playlist Load(string path)
			{
				XmlDocument document = new XmlDocument();
				document.XmlResolver = null;
				document.Load(path);
				XmlNode title = document.SelectSingleNode("smil/head/title");
				Playlist playlist = new Playlist(title != null ? title.InnerText : Path.GetFileNameWithoutExtension(path));
				foreach (XmlElement media in document.SelectNodes("smil/body/seq/media"))
				{
					string source = media.GetAttribute("src");
					Uri uri;
					if (Uri.TryCreate(source, UriKind.Absolute, out uri) || Path.IsPathRooted(source))
						playlist.Items.Add(Media.Of(source));
					else
						playlist.Items.Add(Media.Of(Path.GetFullPath(Path.Combine(Path.GetDirectoryName(path), source))));
				}
				return playlist;
			}

			public string name { get { return m_name; } }
			public int count { get { return Items.Count; } }
			public int attributeCount { get { return 1; } }
			public string get_attributeName(int lIndex) { return "Name"; }
			public string getItemInfo(string bstrName) { return bstrName == "Name" ? m_name : ""; }
			public IWMPMedia get_Item(int lIndex) { return (IWMPMedia)Items[lIndex]; }
			[IndexerName("Media")]
			public IWMPMedia this[int lIndex] { get { return get_Item(lIndex); } }

			public class Array : IWMPPlaylistArray
			{
				public readonly ArrayList Items = new ArrayList();
				public int count { get { return Items.Count; } }
				public IWMPPlaylist Item(int lIndex) { return (IWMPPlaylist)Items[lIndex]; }
			}
		}
	}
}
