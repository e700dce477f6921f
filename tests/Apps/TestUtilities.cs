using System.IO;
using System.Reflection;
using Calbelia.StreamPoint.Source.Music.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
	/// <summary>The music files that 034's player fixtures play: the test sound, written to the temporary folder.</summary>
	public sealed class TestUtilities
	{
		private TestUtilities() {}

		public static string TestMp3Path
		{
			get
			{
				string path = Path.Combine(Path.GetTempPath(), "StreamPointTestSound.mp3");
				using (Stream sound = Assembly.GetExecutingAssembly().GetManifestResourceStream("Calbelia.StreamPoint.Tests.TestSound.mp3"))
				using (FileStream file = File.Create(path))
					sound.CopyTo(file);
				return path;
			}
		}

		public static IMusicTrack GetMp3MusicTrack()
		{
			IMusicTrack track = MusicTrack.Create(new FileInfo(TestMp3Path), "Tests");
			new MusicTagHelper().Fill(track);
			return track;
		}
	}
}
