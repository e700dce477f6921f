/*
 * Test double for IMediaRemoteControl that lets a test script each interface method and then
 * inspect what was called. Every interface method takes the same two steps: if a test has assigned
 * the matching write-only CallBack property, the call goes to that delegate first; then the method
 * name and its arguments are packed into an ExecutionStep and passed to the inherited
 * AddExecutionStep. UserIsInDJList, the one method with a result, returns the callback's value or
 * false and also records that value. Within this class, the NonBlockingPromptBoxAnsweredByTheUser
 * event fires only when a test calls RaiseNonBlockingPromptBoxAnsweredByTheUser.
 */
using Calbelia.Testing;
using Calbelia.Core.Interfaces;

namespace Calbelia.StreamPoint.Base
{
/// <summary>
/// Each callback property has only a setter, so a test can install or replace a behaviour but
/// cannot read it back; assigning null returns a method to doing nothing but recording.
/// </summary>
public class MockMediaRemoteControl:AbstractMock,IMediaRemoteControl
    {
		/// <summary>
		/// Backing delegate for the event; it is null until the first handler is added and becomes
		/// null again when the last one is removed.
		/// </summary>
		private PromptBoxAnsweredEventHandler mockNonBlockingPromptBoxAnsweredByTheUserHandler;
		/// <summary>
		/// Explicit accessors keep the handlers in a field this class can invoke directly, while
		/// code outside the class can only subscribe or unsubscribe.
		/// </summary>
		public event PromptBoxAnsweredEventHandler NonBlockingPromptBoxAnsweredByTheUser
		{
			// Synchronized makes the accessor lock on this instance, so handlers added from
			// different threads are combined one at a time.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				mockNonBlockingPromptBoxAnsweredByTheUserHandler += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				mockNonBlockingPromptBoxAnsweredByTheUserHandler -= value;
			}
		}
		/// <summary>
		/// Lets a test simulate the user answering a non-blocking prompt: sender and e go unchanged
		/// to every subscribed handler. Unlike the interface methods below, this call is not
		/// recorded as an ExecutionStep.
		/// </summary>
		public void RaiseNonBlockingPromptBoxAnsweredByTheUser(object sender, PromptBoxAnsweredEventArgs e)
		{
			// With no subscribers the field is null and the raise is skipped instead of throwing.
			if(mockNonBlockingPromptBoxAnsweredByTheUserHandler!=null)
			{
				mockNonBlockingPromptBoxAnsweredByTheUserHandler(sender, e);
			}
		}
        /// <summary>
        /// Every interface method gets its own nested delegate type matching its signature, so a
        /// test can assign a lambda with the same parameters, for example (total, elapsed) =&gt;
        /// seen = elapsed.
        /// </summary>
        public delegate void UpdateDurationIntIntDelegate(int totalSeconds,int elapsedSeconds);
        /// <summary>
        /// Null by default, meaning the call is only recorded.
        /// </summary>
        private UpdateDurationIntIntDelegate updateDurationIntIntCallBack_ = null;
        public UpdateDurationIntIntDelegate UpdateDurationIntIntCallBack
        {
            // Plain assignment, not +=, so a second assignment replaces the first callback.
            set{updateDurationIntIntCallBack_ = value;}           
        }
        public void UpdateDuration(int totalSeconds,int elapsedSeconds)
        {
            // The callback runs before the step is recorded; if it throws, the exception leaves
            // the method and no ExecutionStep is added for this call.
            if(updateDurationIntIntCallBack_ != null)
            {updateDurationIntIntCallBack_.Invoke(totalSeconds,elapsedSeconds);}
				string methodName="UpdateDuration";
				object[] methodArguments=new object[]{totalSeconds,elapsedSeconds};
                // Example: UpdateDuration(240, 30) invokes the callback with (240, 30) if one is
                // set and records a step named "UpdateDuration" with {240, 30}, the ints boxed
                // into the object array in parameter order.
                AddExecutionStep(new ExecutionStep(methodName,methodArguments));
        }
        public delegate void UpdateMuteStatusBoolDelegate(bool muteOn);
        private UpdateMuteStatusBoolDelegate updateMuteStatusBoolCallBack_ = null;
        public UpdateMuteStatusBoolDelegate UpdateMuteStatusBoolCallBack
        {
            set{updateMuteStatusBoolCallBack_ = value;}           
        }
        /// <summary>
        /// Same pattern for a single bool: UpdateMuteStatus(true) records "UpdateMuteStatus" with
        /// {true}.
        /// </summary>
        public void UpdateMuteStatus(bool muteOn)
        {
            if(updateMuteStatusBoolCallBack_ != null)
            {updateMuteStatusBoolCallBack_.Invoke(muteOn);}
				string methodName="UpdateMuteStatus";
				object[] methodArguments=new object[]{muteOn};
                AddExecutionStep(new ExecutionStep(methodName,methodArguments));
        }
        public delegate void UpdatePlayStatusIntDelegate(int playStatus);
        private UpdatePlayStatusIntDelegate updatePlayStatusIntCallBack_ = null;
        public UpdatePlayStatusIntDelegate UpdatePlayStatusIntCallBack
        {
            set{updatePlayStatusIntCallBack_ = value;}           
        }
        /// <summary>
        /// playStatus is forwarded and recorded as a raw int; nothing here checks it against a
        /// range.
        /// </summary>
        public void UpdatePlayStatus(int playStatus)
        {
            if(updatePlayStatusIntCallBack_ != null)
            {updatePlayStatusIntCallBack_.Invoke(playStatus);}
				string methodName="UpdatePlayStatus";
				object[] methodArguments=new object[]{playStatus};
                AddExecutionStep(new ExecutionStep(methodName,methodArguments));
        }
        public delegate void UpdatePositionIntDelegate(int elapsedSeconds);
        private UpdatePositionIntDelegate updatePositionIntCallBack_ = null;
        public UpdatePositionIntDelegate UpdatePositionIntCallBack
        {
            set{updatePositionIntCallBack_ = value;}           
        }
        /// <summary>
        /// A test comparing steps sees {elapsedSeconds} under the name "UpdatePosition".
        /// </summary>
        public void UpdatePosition(int elapsedSeconds)
        {
            if(updatePositionIntCallBack_ != null)
            {updatePositionIntCallBack_.Invoke(elapsedSeconds);}
				string methodName="UpdatePosition";
				object[] methodArguments=new object[]{elapsedSeconds};
                AddExecutionStep(new ExecutionStep(methodName,methodArguments));
        }
        public delegate void UpdateStatusBarTextStringDelegate(string statusBarText);
        private UpdateStatusBarTextStringDelegate updateStatusBarTextStringCallBack_ = null;
        public UpdateStatusBarTextStringDelegate UpdateStatusBarTextStringCallBack
        {
            set{updateStatusBarTextStringCallBack_ = value;}           
        }
        /// <summary>
        /// A null statusBarText is passed to the callback and stored in the argument array as null;
        /// nothing here rejects it.
        /// </summary>
        public void UpdateStatusBarText(string statusBarText)
        {
            if(updateStatusBarTextStringCallBack_ != null)
            {updateStatusBarTextStringCallBack_.Invoke(statusBarText);}
				string methodName="UpdateStatusBarText";
				object[] methodArguments=new object[]{statusBarText};
                AddExecutionStep(new ExecutionStep(methodName,methodArguments));
        }
        public delegate void UpdateVolumeStatusIntDelegate(int volume);
        private UpdateVolumeStatusIntDelegate updateVolumeStatusIntCallBack_ = null;
        public UpdateVolumeStatusIntDelegate UpdateVolumeStatusIntCallBack
        {
            set{updateVolumeStatusIntCallBack_ = value;}           
        }
        /// <summary>
        /// The volume is recorded exactly as given, including negative or out-of-range values.
        /// </summary>
        public void UpdateVolumeStatus(int volume)
        {
            if(updateVolumeStatusIntCallBack_ != null)
            {updateVolumeStatusIntCallBack_.Invoke(volume);}
				string methodName="UpdateVolumeStatus";
				object[] methodArguments=new object[]{volume};
                AddExecutionStep(new ExecutionStep(methodName,methodArguments));
        }
        public delegate void ShowWaitingScreenDelegate();
        private ShowWaitingScreenDelegate showWaitingScreenCallBack_ = null;
        public ShowWaitingScreenDelegate ShowWaitingScreenCallBack
        {
            set{showWaitingScreenCallBack_ = value;}           
        }
        /// <summary>
        /// Parameterless methods still invoke their callback and record a step.
        /// </summary>
        public void ShowWaitingScreen()
        {
            if(showWaitingScreenCallBack_ != null)
            {showWaitingScreenCallBack_.Invoke();}
				string methodName="ShowWaitingScreen";
				// An empty array, not null, is stored, so the step still carries an argument
				// array, here of length 0.
				object[] methodArguments=new object[]{};
                AddExecutionStep(new ExecutionStep(methodName,methodArguments));
        }
        public delegate void HideWaitingScreenDelegate();
        private HideWaitingScreenDelegate hideWaitingScreenCallBack_ = null;
        public HideWaitingScreenDelegate HideWaitingScreenCallBack
        {
            set{hideWaitingScreenCallBack_ = value;}           
        }
        /// <summary>
        /// Mirrors ShowWaitingScreen: the optional callback runs, then a "HideWaitingScreen" step
        /// with no arguments is recorded.
        /// </summary>
        public void HideWaitingScreen()
        {
            if(hideWaitingScreenCallBack_ != null)
            {hideWaitingScreenCallBack_.Invoke();}
				string methodName="HideWaitingScreen";
				object[] methodArguments=new object[]{};
                AddExecutionStep(new ExecutionStep(methodName,methodArguments));
        }
        public delegate void UpdateVolumeMuteStatusIntBoolDelegate(int volume,bool mute);
        private UpdateVolumeMuteStatusIntBoolDelegate updateVolumeMuteStatusIntBoolCallBack_ = null;
        public UpdateVolumeMuteStatusIntBoolDelegate UpdateVolumeMuteStatusIntBoolCallBack
        {
            set{updateVolumeMuteStatusIntBoolCallBack_ = value;}           
        }
        /// <summary>
        /// Both values keep parameter order; UpdateVolumeMuteStatus(50, false) records {50, false}.
        /// </summary>
        public void UpdateVolumeMuteStatus(int volume,bool mute)
        {
            if(updateVolumeMuteStatusIntBoolCallBack_ != null)
            {updateVolumeMuteStatusIntBoolCallBack_.Invoke(volume,mute);}
				string methodName="UpdateVolumeMuteStatus";
				object[] methodArguments=new object[]{volume,mute};
                AddExecutionStep(new ExecutionStep(methodName,methodArguments));
        }
        public delegate void JumpToMenuStringDelegate(string menuId);
        private JumpToMenuStringDelegate jumpToMenuStringCallBack_ = null;
        public JumpToMenuStringDelegate JumpToMenuStringCallBack
        {
            set{jumpToMenuStringCallBack_ = value;}           
        }
        /// <summary>
        /// menuId passes unchanged to the callback and into the recorded arguments.
        /// </summary>
        public void JumpToMenu(string menuId)
        {
            if(jumpToMenuStringCallBack_ != null)
            {jumpToMenuStringCallBack_.Invoke(menuId);}
				string methodName="JumpToMenu";
				object[] methodArguments=new object[]{menuId};
                AddExecutionStep(new ExecutionStep(methodName,methodArguments));
        }
        public delegate void GoBackDelegate();
        private GoBackDelegate goBackCallBack_ = null;
        public GoBackDelegate GoBackCallBack
        {
            set{goBackCallBack_ = value;}           
        }
        /// <summary>
        /// Records "GoBack" with an empty argument array after the optional callback.
        /// </summary>
        public void GoBack()
        {
            if(goBackCallBack_ != null)
            {goBackCallBack_.Invoke();}
				string methodName="GoBack";
				object[] methodArguments=new object[]{};
                AddExecutionStep(new ExecutionStep(methodName,methodArguments));
        }
        public delegate void ChangeDynamicMenuStringStringStringDelegate(string menuId,string groupId,string branchToDisplay);
        private ChangeDynamicMenuStringStringStringDelegate changeDynamicMenuStringStringStringCallBack_ = null;
        public ChangeDynamicMenuStringStringStringDelegate ChangeDynamicMenuStringStringStringCallBack
        {
            set{changeDynamicMenuStringStringStringCallBack_ = value;}           
        }
        /// <summary>
        /// The three string parameters share one delegate type whose name lists all three.
        /// </summary>
        public void ChangeDynamicMenu(string menuId,string groupId,string branchToDisplay)
        {
            if(changeDynamicMenuStringStringStringCallBack_ != null)
            {changeDynamicMenuStringStringStringCallBack_.Invoke(menuId,groupId,branchToDisplay);}
				string methodName="ChangeDynamicMenu";
				// Order matters to tests that compare arguments: index 0 is menuId, 1 is groupId,
				// 2 is branchToDisplay.
				object[] methodArguments=new object[]{menuId,groupId,branchToDisplay};
                AddExecutionStep(new ExecutionStep(methodName,methodArguments));
        }
        public delegate void OpenItemIntDelegate(int virtualAddress);
        private OpenItemIntDelegate openItemIntCallBack_ = null;
        public OpenItemIntDelegate OpenItemIntCallBack
        {
            set{openItemIntCallBack_ = value;}           
        }
        /// <summary>
        /// virtualAddress is recorded as a boxed int.
        /// </summary>
        public void OpenItem(int virtualAddress)
        {
            if(openItemIntCallBack_ != null)
            {openItemIntCallBack_.Invoke(virtualAddress);}
				string methodName="OpenItem";
				object[] methodArguments=new object[]{virtualAddress};
                AddExecutionStep(new ExecutionStep(methodName,methodArguments));
        }
        public delegate void OpenShortcutDelegate();
        private OpenShortcutDelegate openShortcutCallBack_ = null;
        public OpenShortcutDelegate OpenShortcutCallBack
        {
            set{openShortcutCallBack_ = value;}           
        }
        /// <summary>
        /// Records "OpenShortcut" with no arguments.
        /// </summary>
        public void OpenShortcut()
        {
            if(openShortcutCallBack_ != null)
            {openShortcutCallBack_.Invoke();}
				string methodName="OpenShortcut";
				object[] methodArguments=new object[]{};
                AddExecutionStep(new ExecutionStep(methodName,methodArguments));
        }
        public delegate void OpenGrandFatherDelegate();
        private OpenGrandFatherDelegate openGrandFatherCallBack_ = null;
        public OpenGrandFatherDelegate OpenGrandFatherCallBack
        {
            set{openGrandFatherCallBack_ = value;}           
        }
        /// <summary>
        /// Records "OpenGrandFather" with no arguments.
        /// </summary>
        public void OpenGrandFather()
        {
            if(openGrandFatherCallBack_ != null)
            {openGrandFatherCallBack_.Invoke();}
				string methodName="OpenGrandFather";
				object[] methodArguments=new object[]{};
                AddExecutionStep(new ExecutionStep(methodName,methodArguments));
        }
        public delegate void RebuildMenuContentStringDelegate(string menuId);
        private RebuildMenuContentStringDelegate rebuildMenuContentStringCallBack_ = null;
        public RebuildMenuContentStringDelegate RebuildMenuContentStringCallBack
        {
            set{rebuildMenuContentStringCallBack_ = value;}           
        }
        /// <summary>
        /// First of two RebuildMenuContent overloads; each has its own delegate type and callback
        /// property, so a callback set for one overload does not fire for the other.
        /// </summary>
        public void RebuildMenuContent(string menuId)
        {
            if(rebuildMenuContentStringCallBack_ != null)
            {rebuildMenuContentStringCallBack_.Invoke(menuId);}
				string methodName="RebuildMenuContent";
				object[] methodArguments=new object[]{menuId};
                AddExecutionStep(new ExecutionStep(methodName,methodArguments));
        }
        public delegate void RebuildMenuContentStringIItemCollectionDelegate(string menuId,IItemCollection sourceItems);
        private RebuildMenuContentStringIItemCollectionDelegate rebuildMenuContentStringIItemCollectionCallBack_ = null;
        public RebuildMenuContentStringIItemCollectionDelegate RebuildMenuContentStringIItemCollectionCallBack
        {
            set{rebuildMenuContentStringIItemCollectionCallBack_ = value;}           
        }
        /// <summary>
        /// Recorded under the same name as the one-argument overload; the two are told apart only
        /// by the argument array, which has two entries here, for example {"main", items} against
        /// {"main"}.
        /// </summary>
        public void RebuildMenuContent(string menuId,IItemCollection sourceItems)
        {
            if(rebuildMenuContentStringIItemCollectionCallBack_ != null)
            {rebuildMenuContentStringIItemCollectionCallBack_.Invoke(menuId,sourceItems);}
				string methodName="RebuildMenuContent";
				object[] methodArguments=new object[]{menuId,sourceItems};
                AddExecutionStep(new ExecutionStep(methodName,methodArguments));
        }
        /// <summary>
        /// The only delegate in this class that returns a value; that value becomes the method's
        /// result.
        /// </summary>
        public delegate bool UserIsInDJListDelegate();
        private UserIsInDJListDelegate userIsInDJListCallBack_ = null;
        public UserIsInDJListDelegate UserIsInDJListCallBack
        {
            set{userIsInDJListCallBack_ = value;}           
        }
        public bool UserIsInDJList()
        {
            // Without a callback the answer is false; with one, whatever the callback returns is
            // used.
            bool retVal = ( userIsInDJListCallBack_ == null ? false : userIsInDJListCallBack_.Invoke() );
				string methodName="UserIsInDJList";
				object[] methodArguments=new object[]{};
                // The three-argument ExecutionStep also takes retVal, so a check on this step can
                // see what was answered, for example false when no callback was set.
                AddExecutionStep(new ExecutionStep(methodName,methodArguments,retVal));
            return retVal;
        }
        public delegate void UnmarkDJListTracksDelegate();
        private UnmarkDJListTracksDelegate unmarkDJListTracksCallBack_ = null;
        public UnmarkDJListTracksDelegate UnmarkDJListTracksCallBack
        {
            set{unmarkDJListTracksCallBack_ = value;}           
        }
        /// <summary>
        /// Records "UnmarkDJListTracks" with an empty argument array.
        /// </summary>
        public void UnmarkDJListTracks()
        {
            if(unmarkDJListTracksCallBack_ != null)
            {unmarkDJListTracksCallBack_.Invoke();}
				string methodName="UnmarkDJListTracks";
				object[] methodArguments=new object[]{};
                AddExecutionStep(new ExecutionStep(methodName,methodArguments));
        }
        public delegate void UpdateDJListNowPlayingCheckMarkIntIntBoolDelegate(int key,int occurence,bool check);
        private UpdateDJListNowPlayingCheckMarkIntIntBoolDelegate updateDJListNowPlayingCheckMarkIntIntBoolCallBack_ = null;
        public UpdateDJListNowPlayingCheckMarkIntIntBoolDelegate UpdateDJListNowPlayingCheckMarkIntIntBoolCallBack
        {
            set{updateDJListNowPlayingCheckMarkIntIntBoolCallBack_ = value;}           
        }
        /// <summary>
        /// UpdateDJListNowPlayingCheckMark(7, 2, true) records {7, 2, true}: key, occurence and
        /// check in that order.
        /// </summary>
        public void UpdateDJListNowPlayingCheckMark(int key,int occurence,bool check)
        {
            if(updateDJListNowPlayingCheckMarkIntIntBoolCallBack_ != null)
            {updateDJListNowPlayingCheckMarkIntIntBoolCallBack_.Invoke(key,occurence,check);}
				string methodName="UpdateDJListNowPlayingCheckMark";
				object[] methodArguments=new object[]{key,occurence,check};
                AddExecutionStep(new ExecutionStep(methodName,methodArguments));
        }
        public delegate void UpdateShuffleModeCheckMarkBoolDelegate(bool shuffleMaximizeArtistVariety);
        private UpdateShuffleModeCheckMarkBoolDelegate updateShuffleModeCheckMarkBoolCallBack_ = null;
        public UpdateShuffleModeCheckMarkBoolDelegate UpdateShuffleModeCheckMarkBoolCallBack
        {
            set{updateShuffleModeCheckMarkBoolCallBack_ = value;}           
        }
        /// <summary>
        /// The bool is stored as given in a one-element argument array, whether true or false.
        /// </summary>
        public void UpdateShuffleModeCheckMark(bool shuffleMaximizeArtistVariety)
        {
            if(updateShuffleModeCheckMarkBoolCallBack_ != null)
            {updateShuffleModeCheckMarkBoolCallBack_.Invoke(shuffleMaximizeArtistVariety);}
				string methodName="UpdateShuffleModeCheckMark";
				object[] methodArguments=new object[]{shuffleMaximizeArtistVariety};
                AddExecutionStep(new ExecutionStep(methodName,methodArguments));
        }
        public delegate void ChangeArtistViewStringDelegate(string artistView);
        private ChangeArtistViewStringDelegate changeArtistViewStringCallBack_ = null;
        public ChangeArtistViewStringDelegate ChangeArtistViewStringCallBack
        {
            set{changeArtistViewStringCallBack_ = value;}           
        }
        /// <summary>
        /// artistView is forwarded and recorded without any check of its content.
        /// </summary>
        public void ChangeArtistView(string artistView)
        {
            if(changeArtistViewStringCallBack_ != null)
            {changeArtistViewStringCallBack_.Invoke(artistView);}
				string methodName="ChangeArtistView";
				object[] methodArguments=new object[]{artistView};
                AddExecutionStep(new ExecutionStep(methodName,methodArguments));
        }
        public delegate void ChangeContrastStringDelegate(string contrast);
        private ChangeContrastStringDelegate changeContrastStringCallBack_ = null;
        public ChangeContrastStringDelegate ChangeContrastStringCallBack
        {
            set{changeContrastStringCallBack_ = value;}           
        }
        /// <summary>
        /// Same pass-through for contrast; any string, null included, is recorded.
        /// </summary>
        public void ChangeContrast(string contrast)
        {
            if(changeContrastStringCallBack_ != null)
            {changeContrastStringCallBack_.Invoke(contrast);}
				string methodName="ChangeContrast";
				object[] methodArguments=new object[]{contrast};
                AddExecutionStep(new ExecutionStep(methodName,methodArguments));
        }
        public delegate void ChangeKeypadBacklightStringDelegate(string duration);
        private ChangeKeypadBacklightStringDelegate changeKeypadBacklightStringCallBack_ = null;
        public ChangeKeypadBacklightStringDelegate ChangeKeypadBacklightStringCallBack
        {
            set{changeKeypadBacklightStringCallBack_ = value;}           
        }
        /// <summary>
        /// duration arrives as a string and is recorded as that string; nothing here parses it.
        /// </summary>
        public void ChangeKeypadBacklight(string duration)
        {
            if(changeKeypadBacklightStringCallBack_ != null)
            {changeKeypadBacklightStringCallBack_.Invoke(duration);}
				string methodName="ChangeKeypadBacklight";
				object[] methodArguments=new object[]{duration};
                AddExecutionStep(new ExecutionStep(methodName,methodArguments));
        }
        public delegate void ChangeLcdDisplayLightStringDelegate(string duration);
        private ChangeLcdDisplayLightStringDelegate changeLcdDisplayLightStringCallBack_ = null;
        public ChangeLcdDisplayLightStringDelegate ChangeLcdDisplayLightStringCallBack
        {
            set{changeLcdDisplayLightStringCallBack_ = value;}           
        }
        /// <summary>
        /// Same shape as ChangeKeypadBacklight but with its own callback, so the two can be
        /// scripted separately.
        /// </summary>
        public void ChangeLcdDisplayLight(string duration)
        {
            if(changeLcdDisplayLightStringCallBack_ != null)
            {changeLcdDisplayLightStringCallBack_.Invoke(duration);}
				string methodName="ChangeLcdDisplayLight";
				object[] methodArguments=new object[]{duration};
                AddExecutionStep(new ExecutionStep(methodName,methodArguments));
        }
        public delegate void ChangeSleepTimeoutStringDelegate(string timeout);
        private ChangeSleepTimeoutStringDelegate changeSleepTimeoutStringCallBack_ = null;
        public ChangeSleepTimeoutStringDelegate ChangeSleepTimeoutStringCallBack
        {
            set{changeSleepTimeoutStringCallBack_ = value;}           
        }
        /// <summary>
        /// Records the timeout string unchanged.
        /// </summary>
        public void ChangeSleepTimeout(string timeout)
        {
            if(changeSleepTimeoutStringCallBack_ != null)
            {changeSleepTimeoutStringCallBack_.Invoke(timeout);}
				string methodName="ChangeSleepTimeout";
				object[] methodArguments=new object[]{timeout};
                AddExecutionStep(new ExecutionStep(methodName,methodArguments));
        }
        public delegate void RollbackMenusWhenNotPlayingDelegate();
        private RollbackMenusWhenNotPlayingDelegate rollbackMenusWhenNotPlayingCallBack_ = null;
        public RollbackMenusWhenNotPlayingDelegate RollbackMenusWhenNotPlayingCallBack
        {
            set{rollbackMenusWhenNotPlayingCallBack_ = value;}           
        }
        /// <summary>
        /// Records "RollbackMenusWhenNotPlaying" with no arguments; the class keeps no play state
        /// of its own to consult.
        /// </summary>
        public void RollbackMenusWhenNotPlaying()
        {
            if(rollbackMenusWhenNotPlayingCallBack_ != null)
            {rollbackMenusWhenNotPlayingCallBack_.Invoke();}
				string methodName="RollbackMenusWhenNotPlaying";
				object[] methodArguments=new object[]{};
                AddExecutionStep(new ExecutionStep(methodName,methodArguments));
        }
    }
}
