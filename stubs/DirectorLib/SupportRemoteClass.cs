// Stand-in for Musicmatch Jukebox's automation library (DirectorLib COM), remote side: the remote
// object that passes numbered commands to the jukebox and posts its answers and notifications
// to the registered window (the process's message dispatcher) as the "interop" window message,
// with the data kept until RetrieveData. The jukebox's player is simulated: it loads the file's
// length from its tags, keeps state, volume, mute and output mixer, counts the seconds silently
// and notifies playing, streaming, paused, stopped and finished. The command numbers are the
// wrapper's (Commands, Queries, Notifications). A radio's notifications give the name of the
// station that was asked for, from the radio guide.
using System;
using System.Collections;
using System.Threading;
using System.Xml;
using Calbelia.StreamPoint.Source.Music.Applications.MusicMatch;
using Calbelia.Win32;

namespace DirectorLib
{
	public class SupportRemoteClass
	{
		private const string MessageName = "MusicMatch.Interop";
		private const string Mixers = "Speakers;Line Out";

		private int m_window;
		private int m_nextHandle = 1;
		private readonly Hashtable m_data = new Hashtable();

		private string m_artist = "", m_genre = "";
		private int m_duration, m_elapsed;
		private bool m_playing, m_paused;
		private int m_volume = 50, m_mixer;
		private bool m_mute;
		private Timer m_clock;

		public string InteropWindowMessage
		{
			get { return MessageName; }
		}

		public void RegisterInteropWindow(int hWnd)
		{
			m_window = hWnd;
		}

		public void AsyncCommand(int hSrc, int cmd)
		{
			AsyncCommandWithData(hSrc, cmd, null);
		}

		public void AsyncCommandWithData(int hSrc, int cmd, string data)
		{
			switch (cmd)
			{
				case Commands.PlayTrack: Load(data); Start(); break;
				case Commands.PlayRadio: m_duration = 0; m_artist = Station(data); m_genre = ""; m_elapsed = 0; Start(); break;
				case Commands.Play: if (m_paused) Start(); break;
				case Commands.Pause:
					if (m_playing) { m_playing = false; m_paused = true; Notify(Notifications.Paused, null); }
					else if (m_paused) Start();
					break;
				case Commands.Stop: Stop(Notifications.Stopped); break;
				case Commands.Forward: lock (this) m_elapsed = Math.Min(m_duration, m_elapsed + 5); break;
				case Commands.Rewind: lock (this) m_elapsed = Math.Max(0, m_elapsed - 5); break;
				case Commands.Volume: m_volume = Convert.ToInt32(data); break;
				case Commands.Mute: m_mute = !m_mute; break;
				case Commands.SetOutputMixer: m_mixer = Convert.ToInt32(data); break;
				case Queries.GetMixers: Notify(cmd, Mixers); break;
				case Queries.GetVolume: Notify(cmd, m_volume.ToString()); break;
				case Queries.GetRadios: Notify(cmd, Radios(data)); break;
			}
		}

		public string RetrieveData(int hData)
		{
			lock (m_data)
			{
				string data = (string)m_data[hData];
				m_data.Remove(hData);
				return data;
			}
		}

		/// <summary>The stations of the database's radio guide; "saved" gives the user's.</summary>
		private static string Radios(string which)
		{
			XmlNode radio = SupportLibraryClass.Database.SelectSingleNode("library/radio");
			if (radio == null)
				return "<radio/>";
			if (which == "saved")
			{
				XmlNode copy = radio.CloneNode(true);
				foreach (XmlNode category in copy.SelectNodes("category[not(@name='savedStation')]"))
					copy.RemoveChild(category);
				return copy.OuterXml;
			}
			return radio.OuterXml;
		}

		/// <summary>The name of the radio guide's station of that id, which its notifications give.</summary>
		private static string Station(string id)
		{
			foreach (XmlElement station in SupportLibraryClass.Database.SelectNodes("library/radio/category/station"))
				if (station.GetAttribute("id") == id)
					return station.GetAttribute("name");
			return "";
		}

		private void Load(string path)
		{
			Track track = new Track(path);
			m_artist = track.Artist;
			m_genre = track.Genre;
			m_duration = track.Bitrate == 0 ? 0 : (int)Math.Ceiling(track.SongLength * 8.0 / track.Bitrate);
			m_elapsed = 0;
			if (!System.IO.File.Exists(path))
				throw new System.Runtime.InteropServices.COMException("File not found " + path);
		}

		private void Start()
		{
			lock (this)
			{
				m_playing = true;
				m_paused = false;
				if (m_clock == null)
					m_clock = new Timer(new TimerCallback(OnClock), null, 1000, 1000);
			}
			Notify(Notifications.Playing, null);
		}

		private void Stop(int notification)
		{
			lock (this)
			{
				m_playing = m_paused = false;
				m_elapsed = 0;
				if (m_clock != null)
					m_clock.Dispose();
				m_clock = null;
			}
			Notify(notification, null);
		}

		private void OnClock(object state)
		{
			int remaining;
			lock (this)
			{
				if (!m_playing)
					return;
				m_elapsed++;
				remaining = m_duration - m_elapsed;
			}
			Notify(Notifications.Streaming, string.Format("{0};{1};{2};{3}", m_duration, Math.Max(0, remaining), m_artist, m_genre));
			if (m_duration > 0 && remaining <= 0)
				Stop(Notifications.Finished);
		}

		/// <summary>Posts to the registered window; the data waits for RetrieveData under its handle.</summary>
		private void Notify(int code, string data)
		{
			if (m_window == 0 || m_window != WindowMessageDispatcher.Window.Handle.ToInt32())
				return;
			int handle = 0;
			if (data != null)
			{
				lock (m_data)
				{
					handle = m_nextHandle++;
					m_data[handle] = data;
				}
			}
			WindowMessageDispatcher.Post(MessageName, new IntPtr(handle), new IntPtr(code));
		}
	}
}
