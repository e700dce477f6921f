/*
 * Contract for a cancelable artist collection. It offers a typed indexer, lookup by artist object
 * or by name, copying to an array, and add, range-add, remove and clear.
 */
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Source.Music.Core
{
	public interface IMusicArtistCollection : IItemCollection, ICancelable
	{
		#region Members

		new IMusicArtist this[int index]
		{
			get;
		}

		bool Contains(IMusicArtist artist);
		IMusicArtist Find(IMusicArtist artist);
		IMusicArtist Find(string artist);
		IMusicArtist[] ToArray();
		
		void Clear();
		void Add(IMusicArtist artist);
		void AddRange(IMusicArtistCollection artists);
		void AddRange(IMusicArtist[] artists);
		void Remove(IMusicArtist artist);
		#endregion
  }
}
