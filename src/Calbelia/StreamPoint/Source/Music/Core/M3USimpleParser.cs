/*
 * Builds playlist tracks from plain M3U lines. Each line is combined with the playlist's folder,
 * and every line that names an existing file becomes a tagged track; all other lines, such as
 * comments, are ignored.
 */
using System;
using System.Text.RegularExpressions;
using System.IO;
using Calbelia.Diagnostics.DesignByContract;

namespace Calbelia.StreamPoint.Source.Music.Core
{
	public class M3USimpleParser : IM3UParser
	{
		protected MusicTagHelper m_musicTagHelper;
		protected string m_applicationId;
		
		public M3USimpleParser(MusicTagHelper musicTagHelper, string applicationId)
		{
			Require.IsNotNull(musicTagHelper);
			Require.IsNotEmpty(applicationId);
		
			m_musicTagHelper = musicTagHelper;
			m_applicationId = applicationId;			
		}

		public virtual void Parse(MatchCollection matches, IMusicPlaylist playlist, string folderPath)
		{
			// Every matched line, including the first, is tried as a path.
			for (int i = 0; i < matches.Count; i++)
			{
				string line = matches[i].Groups["LINE"].Value; 

				FileInfo fileInfo = new FileInfo(Path.Combine(folderPath, line));
				if(fileInfo.Exists)
				{
					IMusicTrack track = MusicTrack.Create(fileInfo, m_applicationId);
					m_musicTagHelper.Fill(track);

					playlist.Tracks.Add(track);
				}
			}
		}

		protected string ParseFileType(string filePath)
		{
			// Returns the extension without its dot, upper-cased. A path with no extension makes
			// Substring throw.
			return new FileInfo(filePath).Extension.Substring(1).ToUpper();
		}	
	}
}
