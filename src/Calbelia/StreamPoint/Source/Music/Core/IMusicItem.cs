/*
 * Keyed music item with a settable name and a read-only source string; IMusicPlaylist builds on
 * it.
 */
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Core;

namespace Calbelia.StreamPoint.Source.Music.Core
{
	/// <summary>
	/// Summary description for IMusicItem.
	/// </summary>
	public interface IMusicItem : IKeyedItem
	{
		#region Members

		string Name
		{
			get;
			set;
		}

		string Source
		{ 
			get;
		}

		#endregion
	}
}
