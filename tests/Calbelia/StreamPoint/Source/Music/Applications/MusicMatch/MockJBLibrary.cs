/*
 * Stands in for the music library object behind ISupportLibrary and _ISupportLibraryEvents. Each
 * operation first runs an optional delegate that the test supplies and then builds an
 * ExecutionStep with the member name and its arguments, which it hands to the inherited
 * AddExecutionStep. Every operation has its own delegate type, private field and write-only
 * property, and a test assigns the property before the code under test makes the call. The
 * callback runs before the step is built, so a callback that throws leaves no step for that call.
 * Tracks and Playlists are stored references that the test sets and whose reads are logged.
 */
using System;
using System.Windows.Forms;

using DirectorLib; 
using Calbelia.Testing;

namespace Calbelia.StreamPoint.Source.Music.Applications.MusicMatch
{
	/// <summary>
	/// This mock class does not implement mock expectations yet. It has been coded manually.
	/// </summary>
	public class MockJBLibrary : AbstractMock, ISupportLibrary, _ISupportLibraryEvents
	{

		/// <summary>
		/// These are null until the test assigns Tracks or Playlists, so a read before that logs
		/// null and returns null.
		/// </summary>
		private CTracks tracks_;
		private CPlaylists playlists_; 

		/// <summary>
		/// If a callback is set it receives the URL, and then a step named "AddTrack" is logged
		/// with the URL as its only argument. For example, AddTrack("a.mp3") with no callback only
		/// logs ("AddTrack", ["a.mp3"]).
		/// </summary>
		public void AddTrack(string bstrTrackURL)
		{
			if(addTrackStringCallBack_ != null)
			{
				addTrackStringCallBack_(bstrTrackURL);
			}
			ExecutionStep addTrackExecutionStep = new ExecutionStep("AddTrack", new object[] { bstrTrackURL });
			AddExecutionStep(addTrackExecutionStep);
		}

		public delegate void AddTrackStringDelegate(string bstrTrackURL);

		/// <summary>
		/// A null field means no callback. The property has no getter, so assigning null is the
		/// only way to switch a callback off.
		/// </summary>
		private AddTrackStringDelegate addTrackStringCallBack_ = null;

		public AddTrackStringDelegate AddTrackStringCallBack
		{
			set
			{
				addTrackStringCallBack_ = value;
			}
		}
		
		/// <summary>
		/// DeleteTrack uses the same callback-then-step order with the GUID string as the only
		/// logged argument.
		/// </summary>
		public void DeleteTrack(string bstrTrackGUID)
		{
			if(deleteTrackStringCallBack_ != null)
			{
				deleteTrackStringCallBack_(bstrTrackGUID);
			}
			ExecutionStep deleteTrackExecutionStep = new ExecutionStep("DeleteTrack", new object[] { bstrTrackGUID });
			AddExecutionStep(deleteTrackExecutionStep);
		}

		public delegate void DeleteTrackStringDelegate(string bstrTrackGUID);

		private DeleteTrackStringDelegate deleteTrackStringCallBack_ = null;

		public DeleteTrackStringDelegate DeleteTrackStringCallBack
		{
			set
			{
				deleteTrackStringCallBack_ = value;
			}
		}
		
		/// <summary>
		/// The name and the URL array are passed to the callback and to the step as given. Neither
		/// the array's length nor the type of its elements is checked.
		/// </summary>
		public void AddPlaylist(string bstrPlaylistName, Array saTrackURLs)
		{
			if(addPlaylistStringArrayCallBack_ != null)
			{
				addPlaylistStringArrayCallBack_(bstrPlaylistName, saTrackURLs);
			}
			ExecutionStep addPlaylistStringArrayExecutionStep = new ExecutionStep("AddPlaylist", new object[] { bstrPlaylistName, saTrackURLs });
			AddExecutionStep(addPlaylistStringArrayExecutionStep);
		}

		public delegate void AddPlaylistStringArrayDelegate(string bstrPlaylistName, Array saTrackURLs);

		private AddPlaylistStringArrayDelegate addPlaylistStringArrayCallBack_ = null;

		public AddPlaylistStringArrayDelegate AddPlaylistStringArrayCallBack
		{
			set
			{
				addPlaylistStringArrayCallBack_ = value;
			}
		}
		
		/// <summary>
		/// DeletePlaylist logs only the playlist name and leaves the Playlists collection
		/// unchanged.
		/// </summary>
		public void DeletePlaylist(string bstrPlaylistName)
		{
			if(deletePlaylistStringCallBack_ != null)
			{
				deletePlaylistStringCallBack_(bstrPlaylistName);
			}
			ExecutionStep deletePlaylistStringExecutionStep = new ExecutionStep("DeletePlaylist", new object[] { bstrPlaylistName });
			AddExecutionStep(deletePlaylistStringExecutionStep);
		}

		public delegate void DeletePlaylistStringDelegate(string bstrPlaylistName);

		private DeletePlaylistStringDelegate deletePlaylistStringCallBack_ = null;

		public DeletePlaylistStringDelegate DeletePlaylistStringCallBack
		{
			set
			{
				deletePlaylistStringCallBack_ = value;
			}
		}
		
		/// <summary>
		/// UpdatePlaylist has the same shape as AddPlaylist but is logged under "UpdatePlaylist",
		/// so a test can tell an update from an add with equal arguments.
		/// </summary>
		public void UpdatePlaylist(string bstrPlaylistName, Array saTrackURLs)
		{
			if(updatePlaylistStringArrayCallBack_ != null)
			{
				updatePlaylistStringArrayCallBack_(bstrPlaylistName, saTrackURLs);
			}
			ExecutionStep updatePlaylistStringArrayExecutionStep = new ExecutionStep("UpdatePlaylist", new object[] { bstrPlaylistName, saTrackURLs });
			AddExecutionStep(updatePlaylistStringArrayExecutionStep);
		}

		public delegate void UpdatePlaylistStringArrayDelegate(string bstrPlaylistName, Array saTrackURLs);

		private UpdatePlaylistStringArrayDelegate updatePlaylistStringArrayCallBack_ = null;

		public UpdatePlaylistStringArrayDelegate UpdatePlaylistStringArrayCallBack
		{
			set
			{
				updatePlaylistStringArrayCallBack_ = value;
			}
		}
		
		/// <summary>
		/// pTrack is set to null first because an out parameter must be assigned on every path, so
		/// with no callback the method reports no track. With a callback, whatever the callback
		/// writes to pTrack becomes the second logged argument and is what the caller receives.
		/// </summary>
		public void FindTrack(string bstrTrackURL, out CTrack pTrack)
		{
			pTrack = null;
			if(findTrackStringCTrackCallBack_ != null)
			{
				findTrackStringCTrackCallBack_(bstrTrackURL, out pTrack);
			}
			ExecutionStep findTrackStringCTrackExecutionStep = new ExecutionStep("FindTrack", new object[] { bstrTrackURL, pTrack });
			AddExecutionStep(findTrackStringCTrackExecutionStep);
		}

		/// <summary>
		/// The out parameter lets the test callback supply the track that FindTrack returns.
		/// </summary>
		public delegate void FindTrackStringCTrackDelegate(string bstrTrackURL, out CTrack pTrack);

		private FindTrackStringCTrackDelegate findTrackStringCTrackCallBack_ = null;

		public FindTrackStringCTrackDelegate FindTrackStringCTrackCallBack
		{
			set
			{
				findTrackStringCTrackCallBack_ = value;
			}
		}
		
		/// <summary>
		/// Only reads are logged, as "get_Tracks" with the current value. Setting the property adds
		/// no step, so a test can arrange state without polluting the log.
		/// </summary>
		public CTracks Tracks
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_Tracks", tracks_));
				return tracks_;
			}
			set
			{
				tracks_ = value;
			}
		}
		
		/// <summary>
		/// Playlists works like Tracks, logging reads as "get_Playlists".
		/// </summary>
		public CPlaylists Playlists
		{
			get
			{
				AddExecutionStep(new ExecutionStep("get_Playlists", playlists_));
				return playlists_;
			}
			set
			{
				playlists_ = value;
			}
		}
		
		/// <summary>
		/// The update type and the untyped track object go to the callback and then to the step, in
		/// that order.
		/// </summary>
		public void TracksChanged(mmUpdateType mmutUpdateType, object pTrack)
		{
			if(tracksChangedMmUpdateTypeObjectCallBack_ != null)
			{
				tracksChangedMmUpdateTypeObjectCallBack_(mmutUpdateType, pTrack);
			}
			ExecutionStep tracksChangedMmUpdateTypeObjectExecutionStep = new ExecutionStep("TracksChanged", new object[] { mmutUpdateType, pTrack });
			AddExecutionStep(tracksChangedMmUpdateTypeObjectExecutionStep);
		}
		
		public delegate void TracksChangedMmUpdateTypeObjectDelegate(mmUpdateType mmutUpdateType, object pTrack);

		private TracksChangedMmUpdateTypeObjectDelegate tracksChangedMmUpdateTypeObjectCallBack_ = null;

		public TracksChangedMmUpdateTypeObjectDelegate TracksChangedMmUpdateTypeObjectCallBack
		{
			set
			{
				tracksChangedMmUpdateTypeObjectCallBack_ = value;
			}
		}
		
		/// <summary>
		/// PlaylistsChanged mirrors TracksChanged with a playlist object in place of a track.
		/// </summary>
		public void PlaylistsChanged(mmUpdateType mmutUpdateType, object pPlaylist)
		{
			if(playlistsChangedMmUpdateTypeObjectCallBack_ != null)
			{
				playlistsChangedMmUpdateTypeObjectCallBack_(mmutUpdateType, pPlaylist);
			}
			ExecutionStep playlistsChangedMmUpdateTypeObjectExecutionStep = new ExecutionStep("PlaylistsChanged", new object[] { mmutUpdateType, pPlaylist });
			AddExecutionStep(playlistsChangedMmUpdateTypeObjectExecutionStep);
		}
		
		public delegate void PlaylistsChangedMmUpdateTypeObjectDelegate(mmUpdateType mmutUpdateType, object pPlaylist);

		private PlaylistsChangedMmUpdateTypeObjectDelegate playlistsChangedMmUpdateTypeObjectCallBack_ = null;

		public PlaylistsChangedMmUpdateTypeObjectDelegate PlaylistsChangedMmUpdateTypeObjectCallBack
		{
			set
			{
				playlistsChangedMmUpdateTypeObjectCallBack_ = value;
			}
		}
		
	}
}
