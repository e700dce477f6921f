/*
 * Sets the Cancel answer when the remote reports "Cancel" and passes the prompt to the manager's
 * NotifyPromptAnswered; any other result leaves Answer unchanged and notifies nothing.
 */
using System;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	#region PromptCancel
	/// <summary>
	/// A blocking prompt with four message lines that answers Cancel.
	/// </summary>
	internal sealed class PromptCancel : PromptBase, IPrompt, IHandle
	{
		#region Constructor - Destructor

		public PromptCancel(IPromptManager promptManager, string title, string message, int timeout, bool isInterruptible, bool inlineMessage) : base(promptManager, title, message, timeout, isInterruptible, inlineMessage)
		{
			// Set after the base constructor runs, since PromptBase leaves these fields false and
			// 0.
			m_isBlocking = true;
			m_nbMessageLines = 4;
		}

		#endregion

		#region Methods - Overrides

		public override void Process(string promptResult, params object[] parameters)
		{
			Log.MethodEntry();
			Log.Info("User has answered " + promptResult.ToString());
			switch (promptResult)
			{
				case "Cancel":
					Answer = PromptAnswer.Cancel;
					m_promptManager.NotifyPromptAnswered(this);
					break;
			}
			Log.MethodExit();
		}

		#endregion

		#region Data Members
		[NonSerialized]
		private static Log Log = new Log();
		#endregion
	}
	#endregion
}
