namespace Calbelia.StreamPoint.Device.MediaRemote
{
	#region [rgn] Imports

	using Calbelia.StreamPoint.Base;
	using Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects;

	#endregion

	/// <summary>
	/// Interface declaring external prompts.
	/// </summary>
	internal interface IPromptCreator
	{
        #region [rgn] CreateAndDisplayPrompt Method
        /// <summary>
        /// Creates a prompt and displays it on the remote device.
        /// </summary>
        /// <param name="promptHandle">the prompt handle</param>
        void CreateAndDisplayPrompt(IHandle promptHandle);
        #endregion

        #region [rgn] RemovePromptFromMemory Method
        /// <summary>
        /// Removes a prompt from memory.
        /// </summary>
        /// <param name="promptHandle">the prompt handle</param>
        void RemovePromptFromMemory(IHandle promptHandle);
        #endregion

        #region [rgn] NotifyNonBlockingPromptBoxAnsweredByTheUser Method
        /// <summary>
        /// Notify a non-blocking prompt that is has been answered by the user.
        /// </summary>
        /// <param name="promptBox"></param>
        /// <param name="type"></param>
        void NotifyNonBlockingPromptBoxAnsweredByTheUser(IPromptBox promptBox, PromptType type);
        #endregion
	}
}
