// Stand-in for the program file of an outside music program: iTunes.exe, wmplayer.exe and mmjb.exe
// (Musicmatch Jukebox) are this one source, built once a program with that program's name and
// version (MusicPrograms.csproj). It only waits, so that the music applications find the program
// installed (register.sh), read its version and see its process run, while stubs/iTunesLib,
// stubs/WMPLib and stubs/DirectorLib do the program's work.
using System.Threading;

namespace MusicProgram
{
	public class MusicProgram
	{
		static void Main()
		{
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
