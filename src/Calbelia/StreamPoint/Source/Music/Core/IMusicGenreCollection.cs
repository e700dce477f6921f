/*
 * Contract for a cancelable genre collection. It offers a typed indexer, lookup by genre object or
 * by name, copying to an array, and add, range-add, remove and clear.
 */
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Source.Music.Core
{
	public interface IMusicGenreCollection : IItemCollection, ICancelable
	{
		#region Members

		new IMusicGenre this[int index]
		{
			get;
		}

		bool Contains(IMusicGenre genre);
		IMusicGenre Find(IMusicGenre genre);
		IMusicGenre Find(string genre);
		IMusicGenre[] ToArray();
		
		void Clear();
		void Add(IMusicGenre genre);
		void AddRange(IMusicGenreCollection artists);
		void AddRange(IMusicGenre[] artists);
		void Remove(IMusicGenre genre);
		#endregion
  }
}
