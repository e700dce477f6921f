using Calbelia.StreamPoint.Source.Music.Applications.Core;

namespace Calbelia.StreamPoint.Source.Music.UI
{
  /// <summary>
  /// Setup page of the Windows Media Player library: the same page as iTunes's, bound to its application.
  /// </summary>
  internal class WindowsMediaPlayerSetupView : ITunesSetupView
  {
    public WindowsMediaPlayerSetupView()
    {
    }

    public WindowsMediaPlayerSetupView( IMusicApplication musicApplication )
      : base( musicApplication )
    {
    }
  }
}
