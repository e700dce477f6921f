namespace Calbelia.StreamPoint.Device.MediaRemote
{
	#region [rgn] Imports

	using Calbelia.StreamPoint.Base;
	using Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects;

	#endregion

    #region [rgn] IPromptManager Interface Declaration

    /// <summary>
    /// Interface for prompt managment.
    /// </summary>
    internal interface IPromptManager : IRecord
    {
        #region [rgn] Public Methods or Properties

        #region [rgn] CurrentPrompt Property

        /// <summary>
        /// Gets the current prompt.
        /// </summary>
        IPrompt CurrentPrompt
        {
            get;
        }
        #endregion

        /// <summary>
        ///  Call this method to reset the service before shutting it down.
        ///  It waits that all prompts are removed before shhuting down the service.
        /// </summary>
        void Reset();

        /// <summary>
        /// Creates a new prompt. This prompt has to be validated before it can
        /// be displayed on the PC Remote and the RME.
        /// </summary>
        /// <param name="promptType">
        /// The type of prompt that has to be created.
        /// </param>
        /// <param name="promptSubType">
        /// The prompt sub type that has to be created.
        /// </param>
        /// <param name="title">
        /// The prompt title.
        /// </param>
        /// <param name="message">
        /// The prompt message.
        /// </param>
        /// <param name="timeout">
        /// The prompt timeout.
        /// </param>
        /// <param name="isInterruptible">
        /// Indicates whether the prompt is interruptablest.
        /// </param>
        /// <param name="inlineMessage">
        /// Indicates whether a message can be displayed on multiple lines, false if it must
        /// fit a single line.
        /// </param>
        /// <returns>
        /// The created prompt.
        /// </returns>
        IPrompt CreatePrompt(PromptType promptType, PromptSubType promptSubType, string title, string message, int timeout, bool isInterruptible, bool inlineMessage);

        /// <summary>
        /// Waits until there is no prompt displayed (in case a prompt is already
        /// displayed and that we want the PC Remote menu over it. It returns the actual currently active prompt, or null if no prompt is active.
        /// Whiles the OnTabReleaseHandler and OnWheelPositionChangedHandler of the FoldersRootMenu class are executed, the prompt manager posts a event (throught the UxInputPostEvent API), 
        /// this event make the UxModule to call the UxInput.OnActivation and to change the hardware focus.
        /// The FolderRootMenu class post the removing of previous prompt and use the WaitUntilNoPromptDisplayed method to wait for the user to answer the prompt before changing the .
        /// UxInputProcessEvent and the UxInput.OnActivation and the change of the hardware focus occur in a asynchronous way and may be occur before the user answer the prompt.
        /// This situation produce a exception in the UxInput.OnActivation if the current prompt is still null. This is workaround only. The specificity of the FolderRootMenu class should be removed in a
        /// future version (see LIFTIII-7144 for more information).
        /// </summary>
        /// <param name="prompt">The previous existing active prompt.</param>
        IPrompt WaitUntilNoPromptDisplayed(IPrompt prompt);

        /// <summary>
        /// Waits until a prompt is answered by the user.
        /// Whiles the OnTabReleaseHandler and OnWheelPositionChangedHandler of the FoldersRootMenu class are executed, the prompt manager posts a event (throught the UxInputPostEvent API), 
        /// this event make the UxModule to call the UxInput.OnActivation and to change the hardware focus.
        /// The FolderRootMenu class post the removing of previous prompt and use the WaitUntilNoPromptDisplayed method to wait for the user to answer the prompt before changing the .
        /// UxInputProcessEvent and the UxInput.OnActivation and the change of the hardware focus occur in a asynchronous way and may be occur before the user answer the prompt.
        /// This situation produce a exception in the UxInput.OnActivation if the current prompt is still null. This is workaround only. The specificity of the FolderRootMenu class should be removed in a
        /// future version (see LIFTIII-7144 for more information).
        /// </summary>
        /// <param name="prompt">the active prompt waiting for the user answer.</param>
        IPrompt WaitPromptAnswered(IPrompt prompt);

        /// <summary>
        /// Notifies the prompt manager that a prompt has been answered.
        /// </summary>
        /// <param name="prompt">the answered prompt.</param>
        void NotifyPromptAnswered(IPrompt prompt);

        /// <summary>
        /// Notifies the prompt manager of a non blocking prompt that is completed (the remote notified us it is completely removed).
        /// </summary>
        /// <param name="prompt">the answered prompt.</param>
        void NotifyCompletionOfPrompt(IPrompt prompt);

        /// <summary>
        /// Property defining whether the Prompt Manager is terminated or not
        /// There is the need to have this just before the Uninit of the Post System which triggers a Goodbye Bye to the Remote device.
        /// </summary>
        bool IsTerminated
        {
            get;
        }

        /// <summary>
        /// Method called just before RmeSession free to ensure pagefaults are still handled when remaining prompts disappear.
        /// </summary>
        void ShutDown();

        /// <summary>
        /// Called by the mediaDevice to ask a IPromptManager to exit the pc control mode.
        /// Only called for requestpin mode
        /// </summary>
        void ExitPCControlMode(string promptResult);

        /// <summary>
        /// The virtual address identifies which item to open.
        /// </summary>
        void OpenItem(int virtualAddress);

        #endregion
	}

	#endregion
}
