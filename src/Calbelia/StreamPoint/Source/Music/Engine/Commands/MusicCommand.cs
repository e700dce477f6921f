/*
 * Runs music commands and reacts to player events. Sealed Execute wraps each subclass's DoExecute
 * between Commit and Rollback; on each failure it resets the sequencer, cancels pending commands
 * and prompts the user. Event handlers for streaming progress, track end, playback errors, device
 * idle and player close update the play status, status bar, DJList check marks and menus, and the
 * "now playing" dialog. Play state lives in static fields that all command instances share, so a
 * flag set while handling one command changes what the others show. Sequencer access is done under
 * the sequencer's SyncRoot, and prompt display under the command's own lock.
 */
using System;
using System.Net.Sockets;

using Calbelia;
using Calbelia.Diagnostics;
using Calbelia.Diagnostics.Log;

using Calbelia.IO;
using Calbelia.Net.Sockets;

using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Core;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine.Commands
{
	/// <summary>
	/// Subclasses supply only DoExecute; the error handling lives in the sealed Execute.
	/// </summary>
	public abstract class MusicCommand: CommandBase, IMusicCommand
	{
		/// <summary>
		/// Branch names passed to ChangeDynamicMenu to switch the DJList menu between its playing
		/// and stopped variants.
		/// </summary>
		private const string PlayDJListBranch = "Streaming";
		private const string StopPlayingDJListBranch = "NotStreaming";

		private const string Undefined = "undefined";

		[NonSerialized]
		private static Log Log = new Log();

		// Instance variables.

		protected IPromptProvider m_promptProvider;
		private IMediaRemoteControl m_mediaRemoteControl;
		protected IMusicRepository m_repository;
		protected IMusicSequencer m_sequencer;
		protected IStreamingNotifier m_streamingNotifier;
		/// <summary>
		/// One-shot per instance: set just before CreateAndDisplayNowPlayingTrack when the
		/// sequencer has not yet moved to the next track, and cleared by TrackNowPlayingMessage
		/// once read.
		/// </summary>
		private bool m_nowPlayingDescribesNextTrack;

		// Static variables

		private static Status m_currentPlayStatus;
		private static DateTime m_previousStreamingEventDateTime = DateTime.MinValue;

		/// <summary>
		/// Set by the playing-error handlers; while true, the Track* and Radio* status methods
		/// return early. Retry and the Play* methods clear it.
		/// </summary>
		private static bool m_mediaErrorReceived = false;
		/// <summary>
		/// Set by PlayInternetRadio and cleared by PlayDJListFromCurrentPosition; track-end
		/// handling and the "when DJList not displayed" play do nothing while it is set.
		/// </summary>
		protected static bool m_playingARadio = false;
		/// <summary>
		/// Set on pause; while set, TrackPlaying skips the menu switch and the check mark. The
		/// Play* methods clear it.
		/// </summary>
		protected static bool m_restartAfterPause;
		/// <summary>
		/// Set when the user closes the now-playing dialog; it stops streaming events from
		/// reopening it until DisplayNowPlaying or a new play clears it.
		/// </summary>
		protected static bool m_nowPlayingManuallyExited;
		protected static bool m_nowPlayingDisplayed;
		/// <summary>
		/// Position taken from the last streaming event; DisplayNowPlaying uses it to restore the
		/// progress display.
		/// </summary>
		private static int m_elapsedSeconds;

		protected abstract void DoExecute();

		static MusicCommand()
		{
			// Puts the pause and now-playing flags into their cleared state before any command
			// runs.
			Reset();
		}

		// Instance methods.

		public MusicCommand(IPromptProvider promptProvider,
			IMediaRemoteControl mediaRemoteControl,
			IMusicRepository musicRepository,
			IMusicSequencer sequencer,
			IStreamingNotifier streamingNotifier,
			bool mayLastLong) : base(mayLastLong)
		{
			this.m_promptProvider = promptProvider;
			this.m_mediaRemoteControl = mediaRemoteControl;
			this.m_repository = musicRepository;
			this.m_sequencer = sequencer;
			this.m_streamingNotifier = streamingNotifier;
		}

		/// <summary>
		/// There is no state of its own to release; the base class still gets disposed through the
		/// finally block.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			try
			{
			}
			finally
			{
				base.Dispose( disposing );
			}
		}

		public sealed override void Execute()
		{
			Log.MethodEntry();

			if(this.m_streamingNotifier != null)
			{
				// The notifier is told which command is running before DoExecute starts.
				this.m_streamingNotifier.ExecutingCommand = this as IMusicCommand;
			}

			// The waiting screen appears only for commands built as possibly long-running; the
			// matching hide follows the try block, so it also runs after a handled failure.
			if(this.m_mayLastLong)
			{
				this.m_mediaRemoteControl.ShowWaitingScreen();
			}

			try
			{
				this.DoExecute();
				// Commit is reached only when DoExecute returns without throwing.
				this.Commit();
			}
			catch(SocketException e)
			{
				// Every handler resets the streaming state under the sequencer lock and then drops
				// queued commands, so none of them run against the reset sequencer.
				lock(this.m_sequencer.SyncRoot)
				{
					this.m_sequencer.ResetStreamingState();
				}
				this.m_commandManager.CancelPendingCommands();
				SocketServices.Process(e);
			}
			catch(DeviceNotAvailableException)
			{
				this.Rollback();
				lock(this.m_sequencer.SyncRoot)
				{
					this.m_sequencer.ResetStreamingState();
				}
				this.m_commandManager.CancelPendingCommands();
				this.PlayerNotAvailable( m_sequencer.CurrentPlayerName );
			}
			catch(ApplicationNotAvailableException)
			{
				this.Rollback();
				lock(this.m_sequencer.SyncRoot)
				{
					this.m_sequencer.ResetStreamingState();
				}
				this.m_commandManager.CancelPendingCommands();
				this.PlayerNotAvailable( m_sequencer.CurrentPlayerName );
			}
			catch(TrackMissingException x)
			{
				this.Rollback();
				lock(this.m_sequencer.SyncRoot)
				{
					this.m_sequencer.ResetStreamingState();
				}
				this.m_commandManager.CancelPendingCommands();
				this.TrackMissing( x.Message );
			}
			catch(TimeoutException y)
			{
				this.Rollback();
				lock(this.m_sequencer.SyncRoot)
				{
					this.m_sequencer.ResetStreamingState();
				}
				this.m_commandManager.CancelPendingCommands();
				this.OperationTimeout(m_sequencer.CurrentPlayerName,
						y.Message);
			}
			catch(OperationCanceledException)
			{
				this.Rollback();
				lock(this.m_sequencer.SyncRoot)
				{
					this.m_sequencer.ResetStreamingState();
				}
				this.m_commandManager.CancelPendingCommands();
				// The user has evidently seeked to cancel
				// the execution of the current command, thus
				// no reason to report an error to her.
			}
			catch(Exception e)
			{
				lock(this.m_sequencer.SyncRoot)
				{
					this.m_sequencer.ResetStreamingState();
				}
				this.m_commandManager.CancelPendingCommands();
				FatalException.Rethrow(e);
				this.Rollback();
				Log.Error(e);
				this.UnforecastError();
			}

			if(this.m_mayLastLong)
			{
				this.m_mediaRemoteControl.HideWaitingScreen();
			}

			Log.MethodExit();
		}

		/// <summary>
		/// Leaves m_mediaErrorReceived, m_playingARadio and the play status untouched.
		/// </summary>
		public static void Reset()
		{
			m_restartAfterPause = false;
			m_nowPlayingManuallyExited = false;
			m_nowPlayingDisplayed = false;
		}

		/// <summary>
		/// When resuming after a pause, only the status and status bar change; the restart flag
		/// stays set until a Play* method clears it.
		/// </summary>
		protected void TrackPlaying()
		{
			Log.MethodEntry();

			if(m_mediaErrorReceived)
			{
				// Playback media error ongoing, therefore no more update should be performed.
				return;
			}

			this.UpdatePlayStatus( Status.IsPlaying );

			// Shows a one-based position, e.g. position 2 of 10 tracks gives "3/10".
			this.UpdateStatusBarText();
			
			if( !m_restartAfterPause )
			{
				this.ChangeAndDisplayPlayingDJListMenus();
				this.MarkCurrentTrackInDJList();
				m_restartAfterPause = false;
			}

			Log.MethodExit();
		}

		protected void TrackPaused()
		{
			Log.MethodEntry();

			if(m_mediaErrorReceived)
			{
				// Playback media error ongoing, therefore no more update should be performed.
				return;
			}

			this.UpdatePlayStatus( Status.IsPaused );
			m_restartAfterPause = true;
			
			Log.MethodExit();
		}

		protected virtual void TrackStopped()
		{
			Log.MethodEntry();

			if(m_mediaErrorReceived)
			{
				// Playback media error ongoing, therefore no more update should be performed.
				return;
			}

			this.UpdatePlayStatus( Status.IsStopped );
			this.ResetStatusBarText();
			this.UnmarkPreviousTrackInDJList();
			this.CloseCurrentNowPlaying();
			this.ChangeAndDisplayStopPlayingDJListMenus();

			Log.MethodExit();
		}

		protected void RadioPlaying()
		{
			Log.MethodEntry();

			if(m_mediaErrorReceived)
			{
				// Playback media error ongoing, therefore no more update should be performed.
				return;
			}

			this.UpdatePlayStatus( Status.IsPlaying );

			Log.MethodExit();
		}

		protected void RadioPaused()
		{
			Log.MethodEntry();

			if(m_mediaErrorReceived)
			{
				// Playback media error ongoing, therefore no more update should be performed.
				return;
			}

			this.UpdatePlayStatus( Status.IsPaused );
			m_restartAfterPause = true;
			
			Log.MethodExit();
		}

		/// <summary>
		/// Unlike TrackStopped, this leaves the status bar, menus and check marks as they are.
		/// </summary>
		protected void RadioStopped()
		{
			Log.MethodEntry();

			if(m_mediaErrorReceived)
			{
				// Playback media error ongoing, therefore no more update should be performed.
				return;
			}

			this.UpdatePlayStatus( Status.IsStopped );
			this.CloseCurrentNowPlaying();

			Log.MethodExit();
		}

		public void OnTrackStreaming(object sender,
				StreamingEventArgs e)
		{
			Log.MethodEntry(e.ToString());

			// Values are used as named. For example, Duration 240 and RemainingSeconds 60 give
			// remainingSeconds 180, which becomes the shown position and the stored
			// m_elapsedSeconds.
			int elapsedSeconds = e.RemainingSeconds;
			int totalSeconds = e.Duration;
			int remainingSeconds = totalSeconds - elapsedSeconds;

			// Update Duration and Elapsedseconds
			// Those wont be fired by StreamPoint.
			if(m_nowPlayingDisplayed)
			{
				UpdateDuration( totalSeconds, remainingSeconds );
				UpdatePosition( remainingSeconds );
			}

			// Runs on every event; it returns true only when the stored track time differed and
			// was written.
			bool currentTrackDurationUpdatedInRepository = this.UpdateCurrentTrackDurationInRepository(totalSeconds);

			// While the user browses the DJList, the dialog is closed so that it does not cover
			// the list.
			if( MediaRemoteControl.UserIsInDJList() == true )
			{
				CloseCurrentNowPlaying();
			}
			// Change display each time the duration is updated in repository.
			else if(currentTrackDurationUpdatedInRepository || !m_nowPlayingDisplayed)
			{
				// /!\ The "now playing" message has to be displayed only when it is asked
				//     explicitly by the user. Otherwise, when the player uses its own GUI,
				//     a streamingsource (let's say Last.fm here) tracking the duration
				//     of the played song would show up again and again the "now playing"
				//     message, which is was just been closed.
				if( !m_nowPlayingManuallyExited )
				{
					this.CreateAndDisplayNowPlayingTrack();
				}
			}

			m_elapsedSeconds = remainingSeconds;

			Log.MethodExit();
		}

		public void OnTrackFinished(object sender,
				EventArgs e)
		{
			Log.MethodEntry();

			// Radio streams have no next track to advance to.
			if(m_playingARadio)
			{
				return;
			}

			lock( this.m_sequencer.SyncRoot )
			{
				this.UnmarkPreviousTrackInDJList();

				// With no next track, the play list has ended; the lock is released by the return.
				if( m_sequencer.NextTrack == null)
				{
					this.UpdatePlayStatus( Status.Ended );
					this.ResetStatusBarText();
					this.CloseCurrentNowPlaying();
					this.ChangeAndDisplayStopPlayingDJListMenus();
					return;
				}
			}

			// Otherwise the routed PlayDJListFromCurrentPosition command starts the next track,
			// outside the sequencer lock.
			ICommand playDJListCommand =
				this.m_commandManager.GetRoutedCommand(
						global::Calbelia.StreamPoint.Source.Music.Engine.Commands.PlayDJListFromCurrentPosition.CommandId);
			playDJListCommand.Execute();

			Log.MethodExit();
		}

		public void OnTrackPlayingError(object sender,
				TrackEventArgs e)
		{
			Log.MethodEntry();

			this.UpdatePlayStatus( Status.PlaybackError );
			// The flag is set after the status so that later Track* notifications do not overwrite
			// PlaybackError until Retry or a new play.
			m_mediaErrorReceived = true;

			PromptAnswer answer = PromptAnswer.NotAnswered;

			lock(this.SyncRoot)
			{
				// Skip is offered only when SkipDisabled is false, i.e. there is more than one
				// track and the current one is not the last.
				IPromptBox prompt = this.m_promptProvider.CreatePrompt(Resources.CannotPlaySong, e.Track.Name, (this.SkipDisabled()) ? PromptSubType.RetryDisabled : PromptSubType.RetrySkipAvailable);
				answer = prompt.Show();
			}

			switch(answer)
			{
			case PromptAnswer.Retry:
				this.Retry();
				break;
			case PromptAnswer.Skip:
				this.Skip();
				break;
			// Cancel stops the sequencer, then Stop reverts menus, check mark and status bar.
			case PromptAnswer.Cancel:
				lock(m_sequencer.SyncRoot)
				{
					m_sequencer.Stop();
				}
				this.Stop();
				break;
			// The error flag stays set, so status updates remain suppressed until the user acts.
			case PromptAnswer.NotAnswered:
			case PromptAnswer.Dismissed:
			default:
				// Do nothing, let user try again.
				break;
			}

			Log.MethodExit();
		}

		/// <summary>
		/// Unlike tracks, radio progress is not written to the repository, and the dialog opens
		/// only when none is shown.
		/// </summary>
		public void OnRadioStreaming(object sender,
				StreamingEventArgs e)
		{
			Log.MethodEntry(e.ToString());

			int elapsedSeconds = e.RemainingSeconds;
			int totalSeconds = e.Duration;
			int remainingSeconds = totalSeconds - elapsedSeconds;

			// Update Duration and Elapsedseconds
			// Those wont be fired by StreamPoint.
			if(m_nowPlayingDisplayed)
			{
				UpdateDuration( totalSeconds, remainingSeconds );
				UpdatePosition( remainingSeconds );
			}

			if(MediaRemoteControl.UserIsInDJList() == true)
			{
				this.CloseCurrentNowPlaying();
			}
			else if(!m_nowPlayingDisplayed && !m_nowPlayingManuallyExited )
			{
				CreateAndDisplayNowPlayingRadio();
			}

			m_elapsedSeconds = remainingSeconds;

			Log.MethodExit();
		}

		public void OnRadioPlayingError(object sender,
				RadioEventArgs e)
		{
			Log.MethodEntry();

			this.UpdatePlayStatus( Status.PlaybackError );
			m_mediaErrorReceived = true;

			PromptAnswer answer = PromptAnswer.NotAnswered;

			lock(this.SyncRoot)
			{
				// A null radio name is shown as empty text.
				IPromptBox prompt = this.m_promptProvider.CreatePrompt(Resources.CannotPlayRadio, (e.Radio.Name == null) ? string.Empty : e.Radio.Name, PromptSubType.RetryOKAvailable);
				answer = prompt.Show();
			}

			switch(answer)
			{
			case PromptAnswer.Retry:
				this.Retry();
				break;
			// OK stops the sequencer, but the menus are left unchanged.
			case PromptAnswer.OK:
				lock(m_sequencer.SyncRoot)
				{
					m_sequencer.Stop();
				}
				break;
			case PromptAnswer.Skip:
			case PromptAnswer.NotAnswered:
			case PromptAnswer.Dismissed:
			default:
				// Do nothing, let user try again.
				break;
			}

			Log.MethodExit();
		}

		public void OnAudioSinkChanged(object sender,
				EventArgs e)
		{
			ICommand command = this.m_commandManager.GetRoutedCommand(ChangeAudioOutput.CommandId);
			command.Execute();
		}

		/// <summary>
		/// Acts only while the sequencer reports IsPlaying. Any exception from the marking or
		/// display is discarded, so none leaves the handler.
		/// </summary>
		public void OnDeviceIdle(object sender,
				EventArgs e)
		{
			Log.MethodEntry();

			try
			{
				if( this.m_sequencer.Status != Status.IsPlaying )
				{
					return;
				}

				MarkCurrentTrackInDJList();

				if( MediaRemoteControl.UserIsInDJList() == true )
				{
					return;
				}

				DisplayNowPlaying();
			}
			catch( Exception )
			{
			}

			Log.MethodExit();
		}

		public void OnNonBlockingPromptAnsweredByTheUser(object sender,
				PromptBoxAnsweredEventArgs e)
		{
			Log.MethodEntry();

			// Only dialog-box prompts, the type used for now playing, count as the user leaving
			// that display; a repeated answer changes nothing.
			if( e.PromptType != PromptType.DialogBox )
			{
				return;
			}

			if(m_nowPlayingManuallyExited)
			{
				return;
			}

			m_nowPlayingManuallyExited = true;
			m_nowPlayingDisplayed = false;
			Log.MethodExit();
		}

		public void OnPlayerClosed(object sender,
				EventArgs e)
		{
			Log.MethodEntry();

			this.UpdatePlayStatus( Status.IsStopped );
			this.CloseCurrentPrompt();
			this.RollbackMenusWhenNotPlaying();

			Log.MethodExit();
		}

		// Instance properties.

		private object SyncRoot
		{
			get
			{
				return this;
			}
		}

		protected IMediaRemoteControl MediaRemoteControl
		{
			get
			{
				return m_mediaRemoteControl;
			}
		}

		/// <summary>
		/// Compared with PlayDJListFromCurrentPosition, this keeps the manual-exit and radio flags,
		/// leaves the menus alone, honours a manual exit and does nothing during radio play.
		/// </summary>
		protected void PlayDJListFromCurrentPositionWhenDJListNotDisplayed()
		{
			if(m_playingARadio)
			{
				return;
			}

			m_mediaErrorReceived = false;

			this.ResetStatusBarText();
			this.UpdatePosition(0);
			this.UpdateDuration(0, 0);

			m_elapsedSeconds = 0;
			m_restartAfterPause = false;

			lock(this.m_sequencer.SyncRoot)
			{
				// NextTrack is checked, described and played within one hold of the sequencer
				// lock.
				if(this.m_sequencer.NextTrack != null)
				{
					// When the next track needs a different player application, a "preparing"
					// message replaces the track details.
					if(this.m_sequencer.ApplicationWillChangeFor(
							m_sequencer.NextTrack))
					{
						this.CreateAndDisplayPlayerPreparingToPlayMessage();
					}
					else if( MediaRemoteControl.UserIsInDJList() == false &&
							!m_nowPlayingManuallyExited )
					{
						m_nowPlayingDescribesNextTrack = true;
						this.CreateAndDisplayNowPlayingTrack();
					}

					this.m_sequencer.Play();
					this.TrackPlaying();
				}
			}
		}

		/// <summary>
		/// With no next track it returns before any state is reset.
		/// </summary>
		protected void PlayDJListFromCurrentPosition()
		{
			if(this.m_sequencer.NextTrack == null)
			{
				return;
			}

			m_mediaErrorReceived = false;

			this.ResetStatusBarText();
			this.UpdatePosition(0);
			this.UpdateDuration(0, 0);

			m_elapsedSeconds = 0;
			m_restartAfterPause = false;
			// All display and radio flags are cleared, so the new play list starts fresh and may
			// show now playing again.
			m_nowPlayingManuallyExited = false;
			m_nowPlayingDisplayed = false;
			m_playingARadio = false;

			this.ChangeAndDisplayPlayingDJListMenus();

			lock(this.m_sequencer.SyncRoot)
			{
				if(this.m_sequencer.ApplicationWillChangeFor(m_sequencer.NextTrack))
				{
					this.CreateAndDisplayPlayerPreparingToPlayMessage();
				}
				else if( MediaRemoteControl.UserIsInDJList() == false )
				{
					m_nowPlayingDescribesNextTrack = true;
					this.CreateAndDisplayNowPlayingTrack();
				}

				this.m_sequencer.Play();
				this.TrackPlaying();
			}
		}

		protected void PlayInternetRadio(IRadio radio)
		{
			// The sequencer lock is taken separately for Stop and for Play, with the display
			// updates done in between.
			m_mediaErrorReceived = false;

			lock(this.m_sequencer.SyncRoot)
			{
				this.m_sequencer.Stop();
			}

			this.ResetStatusBarText();
			this.UpdatePosition(0);
			this.UpdateDuration(0, 0);

			m_playingARadio = true;
			m_nowPlayingManuallyExited = false;
			m_nowPlayingDisplayed = false;

			CreateAndDisplayRadioConnectionMessage( radio );

			lock(this.m_sequencer.SyncRoot)
			{
				this.m_sequencer.Play(radio);
			}

			// The error flag was cleared above, so RadioPlaying does set IsPlaying here.
			RadioPlaying();
		}

		private bool UpdateCurrentTrackDurationInRepository(int duration)
		{
			bool result = false;

			IMusicTrack currentTrack;
			lock(m_sequencer.SyncRoot)
			{
				currentTrack	= this.m_sequencer.CurrentTrack;
			}

			// Returns false when nothing is playing or the stored time already matches.
			if(currentTrack == null || currentTrack.Time == duration)
			{
				return result;
			}

			// The key becomes a quoted filter with single quotes doubled, e.g. ab'c gives Key =
			// 'ab''c'.
			IItemCollection tracksToUpdate =
				this.m_repository.SelectMusicTracks(
						string.Format("Key = '{0}'", Convert.ToString(currentTrack.Key).Replace("'", "''")),
						string.Empty);

			if(tracksToUpdate.Count == 0)
			{
				return result;
			}

			// The in-memory track gets the new time before the write begins, so it keeps that time
			// even if Update throws.
			currentTrack.Time = duration;

			try
			{
				this.m_repository.BeginWrite();
				this.m_repository.Update(currentTrack);
				result = true;

				this.m_repository.InvalidateCache(currentTrack);
			}
			finally
			{
				this.m_repository.Save();
				this.m_repository.EndWrite();
			}

			return result;
		}

		private void RollbackMenusWhenNotPlaying()
		{
			this.MediaRemoteControl.RollbackMenusWhenNotPlaying();
		}

		/// <summary>
		/// Same prompt pattern as OnTrackPlayingError, but it neither sets the error flag nor stops
		/// the sequencer on Cancel.
		/// </summary>
		private void TrackMissing(string trackName)
		{
			Log.MethodEntry(trackName);

			this.UpdatePlayStatus( Status.PlaybackError );

			PromptAnswer answer = PromptAnswer.NotAnswered;

			lock(this.SyncRoot)
			{
				IPromptBox prompt = this.m_promptProvider.CreatePrompt(Resources.CannotFindSong, trackName, (this.SkipDisabled()) ? PromptSubType.RetryDisabled : PromptSubType.RetrySkipAvailable);
				answer = prompt.Show();
			}

			switch(answer)
			{
			case PromptAnswer.Retry:
				this.Retry();
				break;
			case PromptAnswer.Skip:
				this.Skip();
				break;
			case PromptAnswer.Cancel:
				this.Stop();
				break;
			case PromptAnswer.NotAnswered:
			case PromptAnswer.Dismissed:
			default:
				break;
			}

			Log.MethodExit();
		}

		private void PlayerNotAvailable(string playerName)
		{
			Log.MethodEntry();

			// Captured before PlaybackError replaces it, so that OK can restore the earlier state
			// through Cancel.
			Status previousState =
				MusicCommand.m_currentPlayStatus;
			this.UpdatePlayStatus( Status.PlaybackError );

			PromptAnswer answer = PromptAnswer.NotAnswered;

			lock(this.SyncRoot)
			{
				IPromptBox prompt = this.m_promptProvider.CreatePrompt(Resources.PlayerProblem(playerName == null ? "MUSIC PLAYER" : playerName), Resources.OperationFailed, PromptSubType.RetryOKAvailable);
				answer = prompt.Show();
			}

			switch(answer)
			{
			case PromptAnswer.Retry:
				this.Retry();
				break;
			case PromptAnswer.OK:
				this.Cancel( previousState );
				break;
			case PromptAnswer.Skip:
			case PromptAnswer.NotAnswered:
			case PromptAnswer.Dismissed:
			default:
				break;
			}

			Log.MethodExit();
		}

		/// <summary>
		/// The OK-only prompt's answer is not used; the player is relaunched afterwards.
		/// </summary>
		private void OperationTimeout(string playerName,
				string operation)
		{
			Log.MethodEntry(operation);

			this.UpdatePlayStatus( Status.PlaybackError );

			lock(this.SyncRoot)
			{
				IPromptBox prompt = this.m_promptProvider.CreatePrompt(Resources.PlayerProblem(playerName == null ? "MUSIC PLAYER" : playerName), Resources.OperationFailed,
					PromptSubType.OK);
				prompt.Show();
			}

			this.RelaunchPlayer();

			Log.MethodExit();
		}

		/// <summary>
		/// Stops the status, closes any prompt, reverts the menus and relaunches the player.
		/// </summary>
		private void UnforecastError()
		{
			this.UpdatePlayStatus( Status.IsStopped );

			this.CloseCurrentPrompt();
			this.RollbackMenusWhenNotPlaying();

			this.RelaunchPlayer();
		}

		private void RelaunchPlayer()
		{
			lock(this.m_sequencer.SyncRoot)
			{
				this.m_sequencer.RelaunchCurrentPlayer();
			}
		}

		/// <summary>
		/// For example, with 5 tracks the result is true at position 4, or whenever the list holds
		/// one track.
		/// </summary>
		protected virtual bool SkipDisabled()
		{
			return this.m_sequencer.Tracks.Count == 1 ||
					this.m_sequencer.CurrentPosition == ( this.m_sequencer.Tracks.Count - 1 );
		}

		/// <summary>
		/// Clears the error flag, moves the sequencer back to LastPosition and runs the command
		/// again through the base class's parameterized Execute, passing the stored parameters.
		/// </summary>
		protected virtual void Retry()
		{
			Log.MethodEntry();

			m_mediaErrorReceived = false;

			lock(this.m_sequencer.SyncRoot)
			{
				this.m_sequencer.MoveTo(this.m_sequencer.LastPosition);
			}

			base.Execute((object[])this.m_parameters);

			Log.MethodExit();
		}

		protected virtual void Skip()
		{
			Log.MethodEntry();

			this.PlayNextTrack();

			Log.MethodExit();
		}

		/// <summary>
		/// Only the menus, check mark and status bar are updated; the sequencer itself is left
		/// alone.
		/// </summary>
		private void Stop()
		{
			Log.MethodEntry();

			this.ChangeAndDisplayStopPlayingDJListMenus();
			this.UnmarkPreviousTrackInDJList();
			this.ResetStatusBarText();

			Log.MethodExit();
		}

		/// <summary>
		/// Restores the pre-failure state: if it was neither playing nor paused, the menus switch
		/// to stopped; otherwise the previous track is re-marked and its status sent again.
		/// </summary>
		private void Cancel(Status currentPlayStatus)
		{
			Log.MethodEntry();

			if(currentPlayStatus != Status.IsPlaying
					&& currentPlayStatus != Status.IsPaused)
			{
				this.ChangeAndDisplayStopPlayingDJListMenus();
			}
			else
			{
				this.MarkPreviousTrackInDJList();
				this.UpdatePlayStatus( currentPlayStatus );
			}

			Log.MethodExit();
		}

		protected void PlayPreviousTrack()
		{
			ICommand command = this.m_commandManager.GetRoutedCommand(Previous.CommandId);
			command.Execute();
		}

		protected void PlayNextTrack()
		{
			ICommand command = this.m_commandManager.GetRoutedCommand(Next.CommandId);
			command.Execute();
		}

		private string RemoveExtension(string stringToProcess)
		{
			return stringToProcess.Replace(".wma", string.Empty);
		}
		/// <summary>
		/// ';' separates the message fields, so it becomes a space, e.g. "A;B" gives "A B".
		/// </summary>
		private string RemoveSemiColons(string stringToProcess)
		{
			return stringToProcess.Replace(';', ' ');
		}

		private void UpdateDuration(int totalSeconds,
				int elapsedSeconds)
		{
			MediaRemoteControl.UpdateDuration( totalSeconds, elapsedSeconds );
		}


		private void UpdatePosition(int elapsedSeconds)
		{
			MediaRemoteControl.UpdatePosition( elapsedSeconds );
		}

		/// <summary>
		/// Rebuilds the DJList menu from the given items and times the rebuild in the log.
		/// </summary>
		protected void RefreshDJList(IItemCollection sourceItems)
		{
			Log.StartTimer("RefreshDJList", "");
			MediaRemoteControl.RebuildMenuContent("DJList", sourceItems);
			Log.ShowTimer("RefreshDJList", "");
		}

		/// <summary>
		/// Keeps a static copy of the status and sends the enum's integer value to the remote
		/// control.
		/// </summary>
		protected void UpdatePlayStatus(Status status)
		{
			m_currentPlayStatus = status;
			MediaRemoteControl.UpdatePlayStatus( (int)status );
		}


		protected void UpdateStatusBarText()
		{
			string currentProgressBarText =
			String.Join("/", new string[]{(this.m_sequencer.CurrentPosition + 1).ToString(), this.m_sequencer.Tracks.Count.ToString()});
			this.UpdateStatusBarText(currentProgressBarText);
		}

		protected void UpdateStatusBarText(string statusBarText)
		{
			MediaRemoteControl.UpdateStatusBarText(statusBarText);
		}

		/// <summary>
		/// Both flags are cleared so that the next streaming event can replace this message with
		/// the track's now-playing text.
		/// </summary>
		private void CreateAndDisplayPlayerPreparingToPlayMessage()
		{
			lock(this.SyncRoot)
			{
				m_nowPlayingManuallyExited = false;
				m_nowPlayingDisplayed = false;
				IPromptBox prompt = this.m_promptProvider.CreateNowPlaying( this.PlayerPreparingToPlayMessage );
				prompt.Show();
			}
		}

		private void CreateAndDisplayNowPlayingTrack()
		{
			lock(this.SyncRoot)
			{
				m_nowPlayingDisplayed = true;
				IPromptBox prompt = this.m_promptProvider.CreateNowPlaying( this.TrackNowPlayingMessage );
				prompt.Show();
			}
		}

		private void CreateAndDisplayRadioConnectionMessage(IRadio radio)
		{
			lock(this.SyncRoot)
			{
				m_nowPlayingManuallyExited = false;
				m_nowPlayingDisplayed = false;
				IPromptBox prompt = this.m_promptProvider.CreateNowPlaying( this.GetRadioConnectionMessage(radio) );
				prompt.Show();
			}
		}

		private void CreateAndDisplayNowPlayingRadio()
		{
			lock(this.SyncRoot)
			{
				m_nowPlayingDisplayed = true;
				IPromptBox prompt = this.m_promptProvider.CreateNowPlaying( this.RadioNowPlayingMessage );
				prompt.Show();
			}
		}

		private void CreateAndDisplayEmptyNowPlaying()
		{
			lock(this.SyncRoot)
			{
				m_nowPlayingDisplayed = true;
				IPromptBox prompt = this.m_promptProvider.CreateNowPlaying( this.EmptyNowPlayingMessage );
				prompt.Show();
			}
		}

		/// <summary>
		/// An explicit request clears the manual exit. A track gets its duration and position, a
		/// radio gets only the position, and with neither the display is emptied.
		/// </summary>
		protected void DisplayNowPlaying()
		{
			m_nowPlayingManuallyExited = false;

			if(m_sequencer.CurrentTrack != null)
			{
				int duration = -1;
				lock(m_sequencer.SyncRoot)
				{
					duration = m_sequencer.CurrentTrack.Time;
				}

				this.UpdateDuration(duration, m_elapsedSeconds);
				this.UpdatePosition(m_elapsedSeconds);
				this.CreateAndDisplayNowPlayingTrack();
			}
			else if( m_sequencer.CurrentRadio != null )
			{
				this.UpdatePosition(m_elapsedSeconds);
				this.CreateAndDisplayNowPlayingRadio();
			}
			else
			{
				this.ResetStatusBarText();
				this.UpdatePosition(0);
				this.UpdateDuration(0, 0);
				this.CreateAndDisplayEmptyNowPlaying();
			}
		}

		protected void ChangeAndDisplayPlayingDJListMenus()
		{
			Log.MethodEntry();

			this.MediaRemoteControl.ChangeDynamicMenu("DJList", "DJList",
					PlayDJListBranch);

			Log.MethodExit();
		}

		protected void ChangeAndDisplayStopPlayingDJListMenus()
		{
			Log.MethodEntry();
			
			this.MediaRemoteControl.ChangeDynamicMenu("DJList", "DJList",
					StopPlayingDJListBranch);

			Log.MethodExit();
		}

		private void CloseCurrentPrompt()
		{
			this.m_promptProvider.CloseCurrentPrompt();
		}

		protected void CloseCurrentNowPlaying()
		{
			this.m_promptProvider.CloseCurrentPrompt(PromptType.DialogBox);
		}

		/// <summary>
		/// Returns when there is no previous track to unmark.
		/// </summary>
		protected void UnmarkPreviousTrackInDJList()
		{
			if(this.m_sequencer.LastTrack == null)
			{
				return;
			}

			lock(this.m_sequencer.SyncRoot)
			{
				MediaRemoteControl.UpdateDJListNowPlayingCheckMark(this.m_sequencer.LastTrack.Key, this.m_sequencer.LastPosition, false);
			}
		}
		protected void MarkPreviousTrackInDJList()
		{
			lock(this.m_sequencer.SyncRoot)
			{
				MediaRemoteControl.UpdateDJListNowPlayingCheckMark(this.m_sequencer.LastTrack.Key, this.m_sequencer.LastPosition, true);
			}
		}


		protected void MarkCurrentTrackInDJList()
		{
			if(this.m_sequencer.CurrentTrack == null)
			{
				return;
			}

			lock(this.m_sequencer.SyncRoot)
			{
				MediaRemoteControl.UpdateDJListNowPlayingCheckMark(this.m_sequencer.CurrentTrack.Key, this.m_sequencer.CurrentPosition, true);
			}
		}
		private void ResetStatusBarText()
		{
			this.UpdateStatusBarText(string.Empty);
		}

		/// <summary>
		/// Five empty fields, which gives ";;;;".
		/// </summary>
		private string EmptyNowPlayingMessage
		{
			get
			{
				return string.Join(";", new string[]{string.Empty,
					string.Empty,
					string.Empty,
					string.Empty,
					string.Empty});
			}
		}

		/// <summary>
		/// Fields: blank, preparing text, player name for the next track, the My Music label,
		/// blank.
		/// </summary>
		private string PlayerPreparingToPlayMessage
		{
			get
			{
				string defaultPlayerName = string.Empty;
				lock(m_sequencer.SyncRoot)
				{
					defaultPlayerName = m_sequencer.ApplicationNameFor( m_sequencer.NextTrack );
				}
				return string.Join(";", new string[]{string.Empty,
					Resources.PreparingToPlay,
					Resources.WithPlayer(defaultPlayerName),
					Resources.MyMusic,
					string.Empty});
			}
		}

		private string TrackNowPlayingMessage
		{
			get
			{
				IMusicTrack musicTrack = null;
				lock(m_sequencer.SyncRoot)
				{
					// Before Play the message describes NextTrack. Otherwise it describes
					// CurrentTrack.
					musicTrack	= m_nowPlayingDescribesNextTrack ? m_sequencer.NextTrack : m_sequencer.CurrentTrack;
					// Cleared here so that the next message describes CurrentTrack unless the flag
					// is set again.
					m_nowPlayingDescribesNextTrack = false;
				}

				// Time 245 gives "4:05". Times of 60 minutes or more show as "0:00", e.g. 3700
				// gives minutes 61 and then "0:00".
				int minutes = musicTrack.Time / 60;
				int seconds = musicTrack.Time % 60;
				seconds = (minutes < 60) ? seconds : 0;
				minutes = (minutes < 60) ? minutes : 0;
				string duration =
					String.Join(":", new string[]{minutes.ToString(),
							seconds.ToString("D02")});

				// Fields in order: name, artist, album, duration, track number.
				return string.Join(";", new string[]{RemoveSemiColons(musicTrack.Name),
					RemoveSemiColons(musicTrack.Artist),
					RemoveSemiColons(musicTrack.Album),
					RemoveSemiColons(duration),
					RemoveSemiColons(musicTrack.TrackNumber)});
			}
		}

		/// <summary>
		/// Fields: radio name, connecting text, blank, radio label, blank.
		/// </summary>
		private string GetRadioConnectionMessage(IRadio radio)
		{
			return string.Join(";", new string[]{RemoveSemiColons(radio.Name),
							Resources.ConnectingMessage,
							string.Empty,
							RemoveSemiColons(Resources.Radio),
							string.Empty});
		}

		private string RadioNowPlayingMessage
		{
			get
			{
				IRadio radio = null;
				lock(m_sequencer.SyncRoot)
				{
					radio = m_sequencer.CurrentRadio;
				}

				// Same five-field layout as the connecting message, with the radio name and label
				// only.
				return string.Join(";", new string[]{RemoveSemiColons(radio.Name), string.Empty, string.Empty, RemoveSemiColons(Resources.Radio), string.Empty});
			}
		}
	}
}
