using Calbelia.StreamPoint.Base;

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
