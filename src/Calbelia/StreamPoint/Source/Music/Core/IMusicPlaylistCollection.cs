/*
 * Contract for a cancelable playlist collection. It supports lookup by index, by key or by an
 * equal playlist, and both plain and unique adds. Its merges return int values, and it offers a
 * view sorted by key. FileSystemSerializer fills one through AddUnique.
 */
using System.Collections;
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Source.Music.Core
{
	public interface IMusicPlaylistCollection : IItemCollection, ICancelable
	{
		#region Members

		IEnumerable SortedByKey
		{
			get;
		}

		new IMusicPlaylist this[int index]
		{
			get;
		}

		bool Contains(IMusicPlaylist playlist);
		IMusicPlaylist Find(IMusicPlaylist playlist);
		IMusicPlaylist Find(int key);

		void Clear();
		void Add(IMusicPlaylist playlist);
		void AddUnique(IMusicPlaylist playlist);
		void AddRange(IMusicPlaylistCollection playlists);
		void AddRange(IMusicPlaylist[] playlists);
		int Merge(IMusicPlaylist playlist);
		int[] MergeRange(IMusicPlaylistCollection playlists);
		int[] MergeRange(IMusicPlaylist[] playlists);
		void Remove(IMusicPlaylist playlist);
		#endregion
	}
}
