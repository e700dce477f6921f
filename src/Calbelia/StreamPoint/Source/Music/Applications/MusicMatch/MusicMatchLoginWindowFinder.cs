using Calbelia.StreamPoint.Runtime;

namespace Calbelia.StreamPoint.Source.Music.Applications.MusicMatch
{
	/// <summary>
	/// Finds the login dialog that Musicmatch opens over its window.
	/// </summary>
	public class MusicMatchLoginWindowFinder : WindowFinder
	{
		public MusicMatchLoginWindowFinder() : base("#32770", Resources.MusicMatchLoginWindowCaptionRegex)
		{
		}
	}
}
