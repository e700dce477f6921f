using Calbelia.StreamPoint.Source.Core;

namespace Calbelia.StreamPoint.Source.Music.Core
{
	/// <summary>
	/// Handle of a music item (track, playlist, radio): the music commands read its Key to find
	/// the item in the repository.
	/// </summary>
	public interface IMusicHandle : IKeyedHandle
	{
	}
}
