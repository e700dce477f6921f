/*
 * Album item with settable album and artist names, a property collection, and cloning.
 */
using System;
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Source.Music.Core
{
	public interface IMusicAlbum : IItem, IPropertyCollection, ICloneable
	{
		#region Members

		string Album
		{
			get;
			set;
		}

		string Artist
		{
			get;
			set;
		}
		#endregion
  }
}
