using System;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	#region NowPlaying
	/// <summary>
	/// The non-blocking now-playing screen; its message holds the lines separated by ';'. Ok,
	/// GoHome and GoDJList answer Ok as in Notification.
	/// </summary>
	internal sealed class NowPlaying : PromptBase, IPrompt, IHandle
	{
		#region Constructor - Destructor

		public NowPlaying(IPromptManager promptManager, string title, string message, int timeout, bool isInterruptible) : base(promptManager, title, message, timeout, isInterruptible)
		{
			m_isBlocking = false;
			m_nbMessageLines = 0;
		}

		#endregion

		#region Methods - Overrides

		public override void Process(string promptResult, params object[] parameters)
		{
			Log.MethodEntry();
			Log.Info("User has answered " + promptResult.ToString());
			// Results other than the three handled below set no answer and leave the prompt
			// manager un-notified.
			switch (promptResult)
			{
				case "Ok":
					Answer = PromptAnswer.Ok;
					m_promptManager.NotifyPromptAnswered(this);
					break;
				case "GoHome":
					// This case and GoDJList run identical steps, so they differ only in the
					// result string that was logged.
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
