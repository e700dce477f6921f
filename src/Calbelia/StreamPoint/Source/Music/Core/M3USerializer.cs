/*
 * Reads and writes M3U playlists. Load reads the whole file and splits it into non-empty lines
 * with a regular expression. When the first line holds the #EXTM3U header, it hands the lines to
 * the extended parser; otherwise it uses the simple parser. Both parsers resolve entries against
 * the playlist's folder. Save always writes the extended form: the header, then one info line and
 * one URL line per track.
 */
using System;
using System.Text.RegularExpressions;
using System.IO;
using Calbelia.IO;
using Calbelia.Diagnostics.DesignByContract;

namespace Calbelia.StreamPoint.Source.Music.Core
{
	/// <summary>
	/// Summary description for M3USerializer.
	/// </summary>
	public class M3USerializer : IM3USerializer
	{
		public const string PlaylistExtension = "M3U";
		public const string Header = "#EXTM3U";
		
		private MusicTagHelper m_musicTagHelper;
		private string m_applicationId;
		private IM3UParser m_m3UExtendedParser;
		private IM3UParser m_m3USimpleParser;

		public M3USerializer(MusicTagHelper musicTagHelper, string applicationId)
		{
			Require.IsNotNull(musicTagHelper);
			Require.IsNotNull(applicationId);
		
			m_musicTagHelper = musicTagHelper;
			m_applicationId = applicationId;

			m_m3UExtendedParser =   new M3UExtendedParser(m_musicTagHelper,applicationId);
			m_m3USimpleParser = new M3USimpleParser(m_musicTagHelper,applicationId);	
		}

		#region IM3USerializer Members

		public IMusicPlaylist Load(string filePath)
		{
			Require.IsNotEmpty(filePath);
			Require.IsTrue(File.Exists(filePath));

			StreamReader file = File.OpenText(filePath);
			string content = file.ReadToEnd();
			file.Close();

			// The playlist takes the file name without its extension, so "Party.m3u" gives
			// "Party".
			IMusicPlaylist playlist = MusicPlaylist.Create(null, Path.GetFileNameWithoutExtension(filePath), m_applicationId, string.Empty);
			// Lines ending in CRLF or LF are captured, as is a final line without a line break.
			MatchCollection matches = Regex.Matches(content, @"(?<LINE>[^\r\n]+)(\r\n|\n|$)");
			if (matches.Count == 0)
			{
				// An empty file, or one with only line breaks, gives an empty playlist.
				return playlist;
			}

			// is this an #EXTM3U playlist ?
			Match match = Regex.Match(matches[0].Value, Header);
			// The header is matched anywhere in the first line, not only at its start.
			if (match.Success)
			{				
				m_m3UExtendedParser.Parse(matches,playlist,Path.GetDirectoryName(filePath));
			}
			else   // simple playlist (WinAmp ?)
			{
				m_m3USimpleParser.Parse(matches,playlist,Path.GetDirectoryName(filePath));

			}

			return playlist;
		}
      
		public void Save(IMusicPlaylist playlist, string folderPath)
		{
			Require.IsNotNull(playlist);
			Require.IsNotEmpty(folderPath);

			if(!Directory.Exists(folderPath))
			{
				Directory.CreateDirectory(folderPath);
			}

			// The file is named after the playlist, with the .M3U extension.
			string path = string.Format("{0}{1}.{2}",PathServices.ForceDirectory(folderPath), playlist.Name, PlaylistExtension);
			// An existing file of that name is overwritten, and the text is written in UTF-8.
			StreamWriter file = new StreamWriter(path,false,System.Text.Encoding.UTF8);
			file.WriteLine(string.Format("{0}",Header));

			foreach (IMusicTrack track in playlist.Tracks)
			{
				// For Time 91, Artist "A" and Name "B", this writes "#EXTINF:91,A - B". The
				// extended parser splits the artist from the name at the first " - ".
				file.WriteLine(string.Format("{0}:{1},{2} - {3}",M3UExtendedParser.TrackPrefix, track.Time, track.Artist.TrimStart().TrimEnd(), track.Name.TrimStart().TrimEnd()));
				file.WriteLine(string.Format("{0}",track.Url));
			}

			file.Close();	  
		}

		#endregion
	}
}
