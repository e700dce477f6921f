using Calbelia.StreamPoint.Source.Music.Applications.Core;

namespace Calbelia.StreamPoint.Source.Music.UI
{
  /// <summary>
  /// Setup page of the Musicmatch Jukebox library: the same page as iTunes's, bound to its application.
  /// </summary>
  internal class MusicmatchSetupView : ITunesSetupView
  {
    public MusicmatchSetupView()
    {
    }

    public MusicmatchSetupView( IMusicApplication musicApplication )
      : base( musicApplication )
    {
    }
  }
}
