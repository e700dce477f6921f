using System;
using System.Threading;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	#region PromptBox
	/// <summary>
	/// What a source holds for a prompt it asked for. Show creates the prompt through the prompt
	/// manager, waits for the prompt before it to finish, has the prompt creator build and display
	/// its screens, waits for the answer (or the timeout, in milliseconds), then removes the screens
	/// and releases the next prompt. A blocking prompt does this on the caller's thread and returns
	/// the answer; a non-blocking one does it on its own thread, returns Undef at once and reports a
	/// user's answer through NotifyNonBlockingPromptBoxAnsweredByTheUser.
	/// </summary>
	internal sealed class PromptBox : IPromptBox
	{
		#region Constructor - Destructor

		public PromptBox(IPromptCreator promptCreator, IMediaRemoteControl mediaRemoteControl, IPromptManager promptManager,
			PromptType promptType, PromptSubType promptSubType, string title, string message, int timeout,
			bool isInterruptible, bool inlineMessage)
		{
			m_promptCreator      = promptCreator;
			m_mediaRemoteControl = mediaRemoteControl;
			m_promptManager      = promptManager;
			m_promptType         = promptType;
			m_promptSubType      = promptSubType;
			m_title              = title;
			m_message            = message;
			m_timeout            = timeout;
			m_isInterruptible    = isInterruptible;
			m_inlineMessage      = inlineMessage;
		}

		#endregion

		#region IPromptBox

		public PromptAnswer Show()
		{
			Log.MethodEntry(m_promptType, m_promptSubType, m_title);
			// Without a prompt manager the remote's menus are not built yet, so nothing can be shown.
			if (m_promptManager == null)
			{
				Log.MethodExit(PromptAnswer.Terminated);
				return PromptAnswer.Terminated;
			}

			m_prompt = m_promptManager.CreatePrompt(m_promptType, m_promptSubType, m_title, m_message, m_timeout, m_isInterruptible, m_inlineMessage);
			if (m_prompt.IsBlocking)
			{
				Run();
				Log.MethodExit(m_prompt.Answer);
				return m_prompt.Answer;
			}

			Thread thread = new Thread(new ThreadStart(Run));
			thread.Name = "PromptBox " + m_promptType;
			thread.IsBackground = true;
			thread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
			thread.Start();
			Log.MethodExit(PromptAnswer.Undef);
			return PromptAnswer.Undef;
		}

		public void ClosePromptIfDisplayed(bool dontGoBackToNavigationMenu)
		{
			IPrompt prompt = m_prompt;
			if (prompt == null || m_closed)
			{
				return;
			}
			prompt.DontGoBackToNavigationMenu = dontGoBackToNavigationMenu;
			if (prompt.Answer == PromptAnswer.Undef)
			{
				prompt.Answer = PromptAnswer.Terminated;
			}
			m_promptManager.NotifyPromptAnswered(prompt);
		}

		public void ClosePromptIfDisplayed()
		{
			ClosePromptIfDisplayed(false);
		}

		#endregion

		#region Private methods

		private void Run()
		{
			IPrompt prompt = m_prompt;
			m_promptManager.WaitUntilNoPromptDisplayed(prompt);
			try
			{
				// A shut down manager shows nothing more: the prompt is answered at once.
				if (m_promptManager.IsTerminated)
				{
					prompt.Answer = PromptAnswer.Shutdown;
					return;
				}

				m_promptCreator.CreateAndDisplayPrompt(prompt);

				if (prompt.Timeout > 0)
				{
					if (!prompt.PromptAnsweredEvent.WaitOne(prompt.Timeout, false))
					{
						prompt.Answer = PromptAnswer.Terminated;
					}
				}
				else
				{
					m_promptManager.WaitPromptAnswered(prompt);
				}

				if (prompt.Answer != PromptAnswer.Shutdown)
				{
					m_promptCreator.RemovePromptFromMemory(prompt);
					if (!prompt.DontGoBackToNavigationMenu && prompt.ParentMenu != null)
					{
						m_mediaRemoteControl.OpenItem((prompt.ParentMenu.Tag as MenuComponentTag).MemoryObject.VirtualAddress);
					}
				}
			}
			catch (Exception e)
			{
				Log.Error(e);
			}
			finally
			{
				m_closed = true;
				m_promptManager.NotifyCompletionOfPrompt(prompt);
			}

			if (!prompt.IsBlocking && IsUserAnswer(prompt.Answer))
			{
				m_promptCreator.NotifyNonBlockingPromptBoxAnsweredByTheUser(this, m_promptType);
			}
		}

		private static bool IsUserAnswer(PromptAnswer answer)
		{
			return answer != PromptAnswer.Undef && answer != PromptAnswer.Terminated && answer != PromptAnswer.Interrupted;
		}

		#endregion

		#region Data Members
		[NonSerialized]
		private static Log Log = new Log();

		private IPromptCreator      m_promptCreator;
		private IMediaRemoteControl m_mediaRemoteControl;
		private IPromptManager      m_promptManager;
		private PromptType          m_promptType;
		private PromptSubType       m_promptSubType;
		private string              m_title;
		private string              m_message;
		private int                 m_timeout;
		private bool                m_isInterruptible;
		private bool                m_inlineMessage;
		private volatile IPrompt    m_prompt;
		private volatile bool       m_closed;
		#endregion
	}
	#endregion
}
