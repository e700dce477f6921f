/*
 * Contract for a cancelable album collection. It offers a typed indexer, lookup by album object or
 * by album and artist names, copying to an array, and add, range-add, remove and clear.
 */
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Source.Music.Core
{
	public interface IMusicAlbumCollection : IItemCollection, ICancelable
	{
		#region Members

		new IMusicAlbum this[int index]
		{
			get;
		}

		bool Contains(IMusicAlbum album);
		IMusicAlbum Find(IMusicAlbum album);
		IMusicAlbum Find(string album, string artist);
		IMusicAlbum[] ToArray();
		
		void Clear();
		void Add(IMusicAlbum album);
		void AddRange(IMusicAlbumCollection artists);
		void AddRange(IMusicAlbum[] artists);
		void Remove(IMusicAlbum album);
		#endregion
	}
}
