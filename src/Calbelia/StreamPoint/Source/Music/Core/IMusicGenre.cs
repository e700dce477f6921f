using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Source.Music.Core
{
	/// <summary>
	/// Summary description for IMusicGenre.
	/// </summary>
	public interface IMusicGenre : IItem, IPropertyCollection
	{
		#region Members

		string Genre
		{
			get;
			set;
		}
		#endregion
  }
}
