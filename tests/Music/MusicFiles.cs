using System.IO;
using System.Reflection;

namespace Calbelia.StreamPoint.Tests.Music
{
	/// <summary>A folder of tagged MP3 files for the music tests (tags written with TagLibSharp).</summary>
	internal static class MusicFiles
	{
		public static string NewFolder(string name)
		{
			string folder = Path.Combine(Path.GetTempPath(), "StreamPointTests", name);
			if (Directory.Exists(folder))
				Directory.Delete(folder, true);
			Directory.CreateDirectory(folder);
			return folder;
		}

		public static string Mp3(string folder, string fileName, string title, string artist, string album, string genre, uint track)
		{
			string path = Path.Combine(folder, fileName);
			// The 0.6 s sound repeated: a minute of audio, so that a track plays on while a test runs.
			byte[] sound;
			using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Calbelia.StreamPoint.Tests.TestSound.mp3"))
			using (BinaryReader reader = new BinaryReader(stream))
				sound = reader.ReadBytes((int)stream.Length);
			using (FileStream file = File.Create(path))
				for (int i = 0; i < 100; i++)
					file.Write(sound, 0, sound.Length);
			using (TagLib.File tags = TagLib.File.Create(path))
			{
				tags.Tag.Title = title;
				tags.Tag.Performers = new string[] { artist };
				tags.Tag.Album = album;
				tags.Tag.Genres = new string[] { genre };
				tags.Tag.Track = track;
				tags.Save();
			}
			return path;
		}
	}
}
