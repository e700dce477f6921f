/*
 * Creates prompt boxes of several kinds, namely button prompts, notifications, waiting screens, PC
 * control mode and now playing, and closes the current one, optionally by PromptType; the provider
 * is disposable.
 */
namespace Calbelia.StreamPoint.Base
{
	/// <summary>
	/// Summary description for IPromptManager.
	/// </summary>
	public interface IPromptProvider : System.IDisposable
	{
		void CloseCurrentPrompt(PromptType type);

		void CloseCurrentPrompt();

		/// <summary>
		/// promptSubType picks one of the PromptSubType combinations, such as OkCancel or
		/// RetryCancel.
		/// </summary>
		IPromptBox CreatePrompt(string title, string message, PromptSubType promptSubType);
		
		IPromptBox CreatePrompt(bool inlineMessage, string title, string message, PromptSubType promptSubType);

		IPromptBox CreateNotification(string title, string message);

		/// <summary>
		/// Overloads without inlineMessage, timeout or isInterruptible leave those choices to the
		/// implementation.
		/// </summary>
		IPromptBox CreateNotification(string title, string message, int timeout);

		IPromptBox CreateNotification(string title, string message, bool isInterruptible);

		IPromptBox CreateNotification(string title, string message, int timeout, bool isInterruptible);

		IPromptBox CreateNotification(bool inlineMessage, string title, string message);

		IPromptBox CreateNotification(bool inlineMessage, string title, string message, int timeout);

		IPromptBox CreateNotification(bool inlineMessage, string title, string message, bool isInterruptible);

		IPromptBox CreateNotification(bool inlineMessage, string title, string message, int timeout, bool isInterruptible);

		IPromptBox CreateWaiting(string title, string message);

		IPromptBox CreateWaiting(string title, string message, int timeout);

		IPromptBox CreateWaiting(string title, string message, bool isInterruptible);

		IPromptBox CreateWaiting(string title, string message, int timeout, bool isInterruptible);

		/// <summary>
		/// PC control mode and now playing take no title or timeout arguments here.
		/// </summary>
		IPromptBox CreatePCControlMode();

		IPromptBox CreateNowPlaying();

		IPromptBox CreateNowPlaying(string message);
	}
}
