using System;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	#region Notification
	/// <summary>
	/// A non-blocking prompt with four message lines. Ok, GoHome and GoDJList answer Ok; the last
	/// two also mark the prompt not to return to the navigation menu.
	/// </summary>
	internal sealed class Notification : PromptBase, IPrompt, IHandle
	{
		#region Constructor - Destructor

		public Notification(IPromptManager promptManager, string title, string message, int timeout, bool isInterruptible, bool inlineMessage) : base(promptManager, title, message, timeout, isInterruptible, inlineMessage)
		{
			m_isBlocking = false;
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
				case "Ok":
					Answer = PromptAnswer.Ok;
					m_promptManager.NotifyPromptAnswered(this);
					break;
				case "GoHome":
					m_dontGoBackToNavigationMenu = true;
					Answer = PromptAnswer.Ok;
					m_promptManager.NotifyPromptAnswered(this);
					break;
				case "GoDJList":
					m_dontGoBackToNavigationMenu = true;
					Answer = PromptAnswer.Ok;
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
