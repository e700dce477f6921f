/*
 * Passes playback events from the music sequencer on to whichever command is currently set as the
 * executing command. The constructor subscribes to the sequencer's seven events, and explicit
 * disposal unsubscribes them. Each private handler logs its entry and exit and forwards the event
 * only while an executing command is set, so events that arrive with no command are dropped. The
 * two public handlers are not subscribed here; whoever raises device-idle or prompt-answer
 * notifications must attach them.
 */
using System;

using Calbelia;
using Calbelia.Diagnostics;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Core;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
	public class StreamingNotifier :
		Disposable,
		IStreamingNotifier
	{
		[NonSerialized] static private Log Log = new Log();

		/// <summary>
		/// Not checked for null; a null sequencer throws in RegisterToEvents during construction.
		/// </summary>
		private IMusicSequencer m_sequencer;
		/// <summary>
		/// Receives every forwarded notification and can be replaced only through the
		/// ExecutingCommand setter.
		/// </summary>
		private Commands.IMusicCommand m_executingCommand;
		private Commands.IMusicCommand m_playingCommand;

		public StreamingNotifier(IMusicSequencer sequencer)
		{
			m_sequencer = sequencer;

			// Both start empty, so events raised before a command is assigned reach no one.
			m_executingCommand = null;
			m_playingCommand = null;

			RegisterToEvents();
		}

		#region Disposable overrides

		// Dispose method
		protected override void Dispose(bool disposing)
		{
			Log.Info(string.Format("{0}.Dispose({1})", GetType().FullName, disposing));

			// When disposing is false, the handlers stay attached to the sequencer.
			if (disposing)
			{
				UnregisterToEvents();
			}
		}
		#endregion

		#region Public methods and properties

		// ExecutingCommand property
		public Commands.IMusicCommand ExecutingCommand
		{
			// Write-only. The next event goes to the new value, and setting it to null stops all
			// forwarding.
			set { m_executingCommand = value; }
		}

		// PlayingCommand property
		public Commands.IMusicCommand PlayingCommand
		{
			set { m_playingCommand = value; }
		}

		// OnDeviceIdle method
		public void OnDeviceIdle(object sender, EventArgs e)
		{
			// Notify command
			if (m_executingCommand != null)
			{
				m_executingCommand.OnDeviceIdle(sender, e);
			}
		}

		// OnNonBlockingPromptAnsweredByTheUser method
		public void OnNonBlockingPromptAnsweredByTheUser(object sender, PromptBoxAnsweredEventArgs e)
		{
			// Notify command
			if (m_executingCommand != null)
			{
				m_executingCommand.OnNonBlockingPromptAnsweredByTheUser(sender, e);
			}
		}

		#endregion

		#region Private methods

		#region Event registration/unregistration

		// RegisterToEvents method
		private void RegisterToEvents()
		{
			m_sequencer.TrackStreaming += new StreamingEventHandler(OnTrackStreaming);
			m_sequencer.TrackFinished += new EventHandler(OnTrackFinished);
			m_sequencer.TrackPlayingError += new TrackEventHandler(OnTrackPlayingError);
			m_sequencer.RadioStreaming += new StreamingEventHandler(OnRadioStreaming);
			m_sequencer.RadioPlayingError += new RadioEventHandler(OnRadioPlayingError);
			m_sequencer.AudioSinkChanged += new EventHandler(OnAudioSinkChanged);
			m_sequencer.Closed += new EventHandler(OnPlayerClosed);
		}

		// UnregisterToEvents method
		private void UnregisterToEvents()
		{
			// Each -= builds a new delegate, but it still removes the one added in
			// RegisterToEvents because delegates compare equal by method and target.
			m_sequencer.TrackStreaming -= new StreamingEventHandler(OnTrackStreaming);
			m_sequencer.TrackFinished -= new EventHandler(OnTrackFinished);
			m_sequencer.TrackPlayingError -= new TrackEventHandler(OnTrackPlayingError);
			m_sequencer.RadioStreaming -= new StreamingEventHandler(OnRadioStreaming);
			m_sequencer.RadioPlayingError -= new RadioEventHandler(OnRadioPlayingError);
			m_sequencer.AudioSinkChanged -= new EventHandler(OnAudioSinkChanged);
			m_sequencer.Closed -= new EventHandler(OnPlayerClosed);
		}
		#endregion

		#region Event handlers

		// OnTrackStreaming method
		private void OnTrackStreaming(object sender, StreamingEventArgs e)
		{
			Log.MethodEntry();

			if (m_executingCommand != null)
			{
				// The sequencer raises TrackStreaming only while it has a current track. Radio
				// streams arrive through OnRadioStreaming instead.
				m_executingCommand.OnTrackStreaming(sender, e);
			}

			Log.MethodExit();
		}

		// OnTrackFinished method
		private void OnTrackFinished(object sender, EventArgs e)
		{
			Log.MethodEntry();

			if (m_executingCommand != null)
			{
				// The sequencer has already cleared its current track, set Streaming false and
				// moved its navigator forward before raising this, so NextTrack already points
				// past the finished track.
				m_executingCommand.OnTrackFinished(sender, e);
			}

			Log.MethodExit();
		}

		// OnTrackPlayingError method
		private void OnTrackPlayingError(object sender, TrackEventArgs e)
		{
			Log.MethodEntry();

			if (m_executingCommand != null)
			{
				// The sequencer has already set Streaming false, and e carries the track that was
				// current when the media error arrived.
				m_executingCommand.OnTrackPlayingError(sender, e);
			}

			Log.MethodExit();
		}

		// OnRadioStreaming method
		private void OnRadioStreaming(object sender, StreamingEventArgs e)
		{
			Log.MethodEntry();

			if (m_executingCommand != null)
			{
				m_executingCommand.OnRadioStreaming(sender, e);
			}

			Log.MethodExit();
		}

		// OnRadioPlayingError method
		private void OnRadioPlayingError(object sender, RadioEventArgs e)
		{
			Log.MethodEntry();

			if (m_executingCommand != null)
			{
				m_executingCommand.OnRadioPlayingError(sender, e);
			}

			Log.MethodExit();
		}

		// OnAudioSinkChanged method
		private void OnAudioSinkChanged(object sender, EventArgs e)
		{
			Log.MethodEntry();

			if (m_executingCommand != null)
			{
				m_executingCommand.OnAudioSinkChanged(sender, e);
			}

			Log.MethodExit();
		}

		// OnPlayerClosed method
		private void OnPlayerClosed(object sender, EventArgs e)
		{
			Log.MethodEntry();

			if (m_executingCommand != null)
			{
				// Before raising Closed, the sequencer clears its current track and radio and sets
				// Streaming false, so the command sees nothing playing.
				m_executingCommand.OnPlayerClosed(sender, e);
			}

			Log.MethodExit();
		}

		#endregion

		#endregion
	}
}
