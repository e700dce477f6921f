/*
 * Keeps playlists in an ArrayList that only Add fills, and logs reads of Count and of single
 * elements as ExecutionSteps through the inherited AddExecutionStep.
 */
using System;
using System.Collections;

using DirectorLib; 
using Calbelia.Testing;

namespace Calbelia.StreamPoint.Source.Music.Applications.MusicMatch
{
	/// <summary>
	/// This mock class does not implement mock expectations yet. It has been coded manually.
	/// </summary>
	public class MockJBPlaylists : AbstractMock, CPlaylists, IPlaylists
	{
		#region Fields

		ArrayList playlists_ = null;

		#endregion
	
		#region Constructors

		public MockJBPlaylists()
		{
			playlists_ = new ArrayList();
		}

		#endregion
		
		#region Properties

		/// <summary>
		/// Count reads the list size and ignores assignments, so only Add changes it.
		/// </summary>
		public int Count
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_Count", playlists_.Count));
				return playlists_.Count;
			}
			set{}
		}
		
		/// <summary>
		/// The setter can only replace an existing slot, because ArrayList throws
		/// ArgumentOutOfRangeException outside 0..Count-1. In the getter that exception comes while
		/// the step is being built, so nothing is logged. An element that is not a CPlaylist comes
		/// back as null through the as cast.
		/// </summary>
		public CPlaylist this[int nIndex]
		{
			set
			{
				playlists_[nIndex] = value;
			}
			get
			{
				ExecutionStep cPlaylistExecutionStep = new ExecutionStep("get_Item", new object[] { nIndex }, playlists_[nIndex]);
				AddExecutionStep(cPlaylistExecutionStep);
				return playlists_[nIndex] as CPlaylist;
			}
		}

		/// <summary>
		/// Returns the same element as the indexer but logs under "get_Playlist".
		/// </summary>
		public CPlaylist get_Playlist(int nIndex)
		{
			ExecutionStep cPlaylistExecutionStep = new ExecutionStep("get_Playlist", new object[] { nIndex }, playlists_[nIndex]);
			AddExecutionStep(cPlaylistExecutionStep);
			return playlists_[nIndex] as CPlaylist;
		}

		#endregion

		/// <summary>
		/// Appends without logging anything. It takes an IPlaylist, and the getters cast it with as
		/// to CPlaylist.
		/// </summary>
		public void Add(IPlaylist playlist)
		{
			playlists_.Add(playlist);
		}
	}
}
