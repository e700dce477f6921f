/*
 * Contract for loading a playlist from, and saving one to, an M3U file.
 */
namespace Calbelia.StreamPoint.Source.Music.Core
{
	public interface IM3USerializer
	{
		IMusicPlaylist Load(string filePath);
		void Save(IMusicPlaylist playlist, string folderPath);
	}
}
