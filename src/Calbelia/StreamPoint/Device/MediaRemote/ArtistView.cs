/*
 * Defines string constants naming the two ways to view an artist.
 */
namespace Calbelia.StreamPoint.Device.MediaRemote
{
	public class ArtistView
	{
		public const string ViewByAlbums = "ViewByAlbums";
		public const string ViewBySongs  = "ViewBySongs";
	}
}
