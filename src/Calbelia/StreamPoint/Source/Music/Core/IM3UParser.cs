using System.Text.RegularExpressions;

namespace Calbelia.StreamPoint.Source.Music.Core
{
	/// <summary>
	/// Fills a playlist from lines already matched from an M3U file's content; relative paths are
	/// taken from the playlist's folder.
	/// </summary>
	public interface IM3UParser
	{
		void Parse(MatchCollection matches, IMusicPlaylist playlist, string folderPath);
	}
}
