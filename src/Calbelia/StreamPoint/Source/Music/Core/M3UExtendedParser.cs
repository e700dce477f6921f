using System;
using System.Text.RegularExpressions;
using System.IO;

namespace Calbelia.StreamPoint.Source.Music.Core
{
	/// <summary>
	/// Expects the header line first, followed by alternating info and path lines; any trailing
	/// unpaired line is ignored.
	/// </summary>
	public class M3UExtendedParser : M3USimpleParser, IM3UParser
	{
		public const string TrackPrefix = "#EXTINF";

		public M3UExtendedParser(MusicTagHelper musicTagHelper, string applicationId) :
			base(musicTagHelper, applicationId)
		{
		}

		public override void Parse(MatchCollection matches, IMusicPlaylist playlist, string folderPath)
		{
			// Pair c uses matches 2c-1 (info) and 2c (path), so c=1 reads entries 1 and 2,
			// skipping the header at 0.
			for (int c = 1; c <= (matches.Count - 1)/2; c++)
			{
				// format:    #EXTINF:91,Aerodynamic sunspot -  Video Effects Volume 4

				string sourceLine = matches[c * 2 - 1].Groups["LINE"].Value; 
				string audioLine = matches[c * 2].Groups["LINE"].Value; 

				FileInfo fileInfo = new FileInfo(Path.Combine(folderPath, audioLine));
				if(fileInfo.Exists)
				{
                    IMusicTrack track = MusicTrack.Create(fileInfo, m_applicationId);


                    m_musicTagHelper.Fill(track);

                    // Tag values are overwritten by the info line. The artist ends at the first
                    // " - ", else at the last hyphen, so "A-B - C - D" gives artist "A-B" and name
                    // "C - D"; a title with no hyphen is the name alone, and the artist of the tags
                    // stays.
                    Match match = Regex.Match(sourceLine, string.Format(@"{0}:(?<TIME>-?\d+),((?<ARTIST>.+?) - |(?<ARTIST>.+)-)?(?<NAME>.+)", TrackPrefix));
                    track.Name = match.Groups["NAME"].Value.TrimStart().TrimEnd();
                    track.Artist = match.Groups["ARTIST"].Value.TrimStart().TrimEnd();
                    // A missing or non-numeric duration leaves the group empty, Convert throws,
                    // and the exception leaves this method. A negative one (length unknown) keeps
                    // the time of the tags.
                    int time = Convert.ToInt32(match.Groups["TIME"].Value);
                    if (time >= 0)
                    {
                        track.Time = time;
                    }

					playlist.Tracks.Add(track);
				}
			}
		}
	}
}
