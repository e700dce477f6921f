namespace Calbelia.StreamPoint.Source.Music.UI
{
  /// <summary>
  /// Settings page of the Musicmatch Jukebox library: the same page as iTunes's.
  /// </summary>
  internal class MusicmatchEditView : ITunesEditView
  {
  }
}
