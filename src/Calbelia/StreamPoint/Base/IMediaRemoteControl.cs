/*
 * Defines the calls that push playback state to a media remote display, such as duration,
 * position, volume, mute and play status, and that drive its menus, waiting screen, settings and
 * DJ list marks; it also raises an event when a non-blocking prompt box is answered.
 */
namespace Calbelia.StreamPoint.Base
{
	#region IMediaRemoteControl

	public interface IMediaRemoteControl
	{
		/// <summary>
		/// Durations and positions are passed as whole seconds.
		/// </summary>
		void UpdateDuration(int totalSeconds, int elapsedSeconds);

		void UpdateMuteStatus(bool muteOn);

		void UpdatePlayStatus(int playStatus);

		void UpdatePosition(int elapsedSeconds);

		void UpdateStatusBarText(string statusBarText);

		void UpdateVolumeStatus(int volume);

		void ShowWaitingScreen();
		
		void HideWaitingScreen();

		void UpdateVolumeMuteStatus(int volume, bool mute);

		void JumpToMenu(string menuId);

		void GoBack();

		void ChangeDynamicMenu(string menuId, string groupId, string branchToDisplay);

		void OpenItem(int virtualAddress);

		void OpenShortcut();

		void OpenGrandFather();

		void RebuildMenuContent(string menuId);

		/// <summary>
		/// This overload supplies the items to rebuild from instead of leaving the source to the
		/// implementation.
		/// </summary>
		void RebuildMenuContent(string menuId, IItemCollection sourceItems);

		bool UserIsInDJList();

		void UnmarkDJListTracks();

		void UpdateDJListNowPlayingCheckMark(int key, int occurence, bool check);

		void UpdateShuffleModeCheckMark(bool shuffleMaximizeArtistVariety);

		void ChangeArtistView(string artistView);

		void ChangeContrast(string contrast);

		void ChangeKeypadBacklight(string duration);

		void ChangeLcdDisplayLight(string duration);

		void ChangeSleepTimeout(string timeout);

		event PromptBoxAnsweredEventHandler NonBlockingPromptBoxAnsweredByTheUser;

		void RollbackMenusWhenNotPlaying();
	}

	#endregion
}
