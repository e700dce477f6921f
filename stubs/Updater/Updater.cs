// Stand-in for the updater program that "Check for update" starts (the real one looks for a newer
// StreamPoint and installs it; no such program or server is here). It records the arguments it
// was started with, one line a start, in Updater.log beside it.
using System;
using System.IO;

namespace Calbelia.StreamPoint.Updater
{
	public class Updater
	{
		static void Main(string[] args)
		{
			// The engine starts it by a path whose last separator is a backslash.
			string location = typeof(Updater).Assembly.Location.Replace('\\', Path.DirectorySeparatorChar);
			string log = Path.Combine(Path.GetDirectoryName(location), "Updater.log");
			File.AppendAllText(log, string.Join(" ", args) + System.Environment.NewLine);
		}
	}
}
