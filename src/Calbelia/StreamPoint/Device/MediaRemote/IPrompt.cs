namespace Calbelia.StreamPoint.Device.MediaRemote
{
	#region [rgn] Imports

	using System;
	using System.Threading;
	using Calbelia.Menu;
	using Calbelia.StreamPoint.Base;
	using Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects;

	#endregion

	#region [rgn] IPrompt Interface Declaration

	/// <summary>
	/// Interface declaring a prompt. To be used by <code>IPromptManager</code>.
	/// </summary>
	internal interface IPrompt : IHandle
	{
        #region [rgn] Properties

        #region [rgn] Message Property

        /// <summary>
        /// Property allowing to change the message of the prompt.
        /// /// </summary>
        /// <value>The message of the prompt.</value>
        string Message
        {
            get;
            set;
        }
        #endregion

        #region [rgn] Title Property

        /// <summary>
        /// ro-property that gets the title of the prompt.
        /// </summary>
        /// <value>The tile of the prompt.</value>
        string Title
        {
            get;
        }
        #endregion

        #region [rgn] Timeout Property

        /// <summary>
        /// ro-property that gets the duration before the prompt disappears in milliseconds.
        /// If 0 is given, the prompt does not automatically disappear and must be cancelled programmatically.
        /// </summary>
        /// <value>The timeout of the prompt in milliseconds.</value>
        int Timeout
        {
            get;
        }
        #endregion

        #region [rgn] Answer Property

        /// <summary>
        /// Property allowing to get the choice returned by the user.
        /// </summary>
        /// <value>The choice returned by the user.</value>
        PromptAnswer Answer
        {
            get;
            set;
        }
        #endregion

        #region [rgn] RootMenus Property

        /// <summary>
        /// Returns the list of RootMenus that will be memorized and recall when this prompt is shown .
        /// </summary>
        /// <value>The list of pssible choices returned by the user.</value>
        IRootMenuCollection RootMenus
        {
            get;
        }
        #endregion

        #region [rgn] CurrentRootMenuIndex Property

        /// <summary>
        /// Returns the current root menu index
        /// </summary>
        /// <value>The current root menu index.</value>
        int CurrentRootMenuIndex
        {
            get;
        }
        #endregion

        #region [rgn] ParentMenu Property

        /// <summary>
        /// Property allowing to get the parent menu of the prompt. When this menu is displayed
        /// and the prompt showed, if it needs to be removed from the memory,
        /// the menu is pagefaulted back again in order to let the user browsing and restart
        /// the interactions from the menu it started.
        /// </summary>
        /// <value>The parent menu.</value>
        IMenuBase ParentMenu
        {
            get;
            set;
        }
        #endregion

        #region [rgn] DontGoBackToNavigationMenu Property

        /// <summary>
        /// Property allowing to get or set going back to the current root menu when the prompt is cancelled.
        /// </summary>
        /// <value>Whether or not the device should go back to the current root menu when the prompt is cancelled.</value>
        bool DontGoBackToNavigationMenu
        {
            get;
            set;
        }
        #endregion

        #region [rgn] IsBlocking Property

        /// <summary>
        /// ro-property that gets whether or not the prompt is blocking. If it gets blocking, the user cannot interact with the
        /// media device, and the system is frozen until the prompt is answered. Otherwise, the system is unfreezed and can be
        /// browsed with a popup loaded on top of the menu.
        /// </summary>
        /// <value>Whether or not the prompt is blocking.</value>
        bool IsBlocking
        {
            get;
        }
        #endregion

        #region [rgn] IsInterruptible Property

        /// <summary>
        /// ro-property that gets whether or not the prompt memory can be freed by the virtual memory manage if one page fault occurs,
        /// that is, the prompt ca be replaced by the needed page. This should be used with non-interruptible prompts like an alert message.
        /// PromptFrame use this property (IsInterruptible == False) when it tries to write the max length of prompt's message.
        /// If the prompt's message length is greater than the message length supported by the remote device,
        /// MessageLengthException is thrown.
        /// (SP-30780)
        /// </summary>
        bool IsInterruptible
        {
            get;
        }
        #endregion

        #region [rgn] NbMessageLines Property

        /// <summary>
        /// Get the number of lines of the message
        /// </summary>
        /// <value>Number of lines of the message</value>
        int NbMessageLines
        {
            get;
        }
        #endregion

        #region [rgn] InlineMessage Property

        /// <summary>
        /// Get whether a message is inline or displayed on one line only.
        /// </summary>
        /// <value>True if a message can be displayed on multiple lines, false if it must
        /// fit a single line.</value>
        bool InlineMessage
        {
            get;
        }
        #endregion

        #region [rgn] Index Property

        /// <summary>
        /// Gets the prompt index.
        /// </summary>
        int Index
        {
            get;
        }
        #endregion

        #region [rgn] PromptAnsweredEvent Property

        /// <summary>
        /// Gets the event on answer.
        /// </summary>
        AutoResetEvent PromptAnsweredEvent
        {
            get;
        }
        #endregion

        #region [rgn] PromptSemaphore Property
        /// <summary>
        /// Sempahore used for synchronisation purpose.
        /// </summary>
        AutoResetEvent PromptSemaphore
        {
            get;
        }
        #endregion

        #endregion
    }

	#endregion
}
