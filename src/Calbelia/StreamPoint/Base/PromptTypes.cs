/*
 * Declares the prompt button sets, prompt kinds and user answers as int-backed enums, plus the two
 * handler signatures for answered prompt events.
 */
namespace Calbelia.StreamPoint.Base
{
	#region Enums
	public enum PromptSubType : int
	{
		Unused						= 0,
		Ok							= 1,
		RetrySongStopAll			= 2,
		SkipSongRetrySongStopAll	= 3,
		OkCancel					= 4,
		OkCancelConnect				= 5,
		Cancel						= 6,
		SkipSongSkipAllRetryStop	= 7,
		RetryCancel					= 8,
		RetryCancelSelectRoom		= 9,
		/// <summary>
		/// Default and the later names are aliases sharing values with earlier members, so OK == Ok
		/// == 1 and a switch cannot list both as cases.
		/// </summary>
		Default						= Unused,
		OK = Ok, RetryDisabled = RetrySongStopAll, RetrySkipAvailable = SkipSongRetrySongStopAll, RetryOKAvailable = RetryCancel
	}

	public enum PromptType : int
	{
		Prompt		 = 0,
		Notification = 1,
		Waiting		 = 2,
		PCControlMode = 3,
		NowPlaying   = 4,
		Pass		 = Prompt,
		DialogBox = Prompt,
		/// <summary>
		/// Computed as NowPlaying + 1, giving 5, the next value after the aliases.
		/// </summary>
		FreeformEdit = NowPlaying + 1,
	}

	public enum PromptAnswer : int
	{
		Undef		  = 0,
		Ok            = 1,
        Yes			  = 2,
        No            = 3,
        Cancel        = 4,
        Abort         = 5,
        Retry         = 6,
        Skip          = 7,
        SkipAll       = 8,
        SkipSong      = 9,
		Stop          = 10,
		SelectRoom	  = 11,
		Terminated	  = 12,
		Interrupted	  = 13,
		/// <summary>
		/// Shutdown and Dismissed both equal Terminated (12), and NotAnswered equals Undef (0).
		/// </summary>
		Shutdown	  = Terminated,
		NotAnswered = Undef, OK = Ok, Dismissed = Terminated
	}
	#endregion

	#region PromptAnsweredEventHandler
	public delegate void PromptAnsweredEventHandler(object sender, PromptAnsweredEventArgs e);
	#endregion

	#region PromptBoxAnsweredEventHandler
	public delegate void PromptBoxAnsweredEventHandler(object sender, PromptBoxAnsweredEventArgs e);
	#endregion
}
