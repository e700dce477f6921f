/*
 * Declares the contract for driving iTunes: library collections, playback commands, player
 * position, volume and mute, a cached status, and events for streaming progress and end of track,
 * on top of application lifecycle and exit approval.
 */
using System;

using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Runtime;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Core;

namespace Calbelia.StreamPoint.Source.Music.Applications.iTunes
{
	public interface IiTunes: IApplication, IExitEnabler
	{
		IMusicTrackCollection Tracks{get;}
		IMusicPlaylistCollection Playlists{get;}
		IRadioCollection Radios{get;}
		IMixer CurrentMixer{get;}
		/// <summary>
		/// Only asks the running library enumeration to stop and does not wait for it.
		/// </summary>
		void CancelLibraryEnumeration();
		Status Status{get;}
		iTunesLib.IITTrack CurrentTrack{get;}
		int PlayerPosition{get;set;}
		void PlayFile(string filePath);
		void OpenUrl(string url);
		void Pause();
		void Stop();
		void BeginStop();
		bool Mute{get;set;}
		int SoundVolume{get;set;}
		event StreamingEventHandler Streaming;
		event EventHandler Finished;
	}
}
