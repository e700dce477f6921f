using Calbelia.StreamPoint.Base;
using Genre = Calbelia.StreamPoint.Source.Music.Core.MetaSchema.Genre;
using Explicit = Calbelia.StreamPoint.Source.Music.Core.MetaSchema.Explicit;

namespace Calbelia.StreamPoint.Source.Music.Core
{
	/// <summary>
	/// Summary description for IMusicArtist.
	/// </summary>
	public interface IMusicArtist : IItem, IPropertyCollection
	{
		#region Members

		string Artist
		{
			get;
			set;
		}
		#endregion
  }
}
