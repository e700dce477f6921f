namespace Calbelia.StreamPoint.Source.Music.UI
{
  /// <summary>
  /// Settings page of the Windows Media Player library: the same page as iTunes's.
  /// </summary>
  internal class WindowsMediaPlayerEditView : ITunesEditView
  {
  }
}
