namespace Calbelia.StreamPoint.Base
{
	/// <summary>
	/// Summary description for IPromptBox.
	/// </summary>
	public interface IPromptBox
	{
		PromptAnswer Show();
		/// <summary>
		/// The flag controls whether closing returns to the navigation menu.
		/// </summary>
		void ClosePromptIfDisplayed(bool dontGoBackToNavigationMenu);
		void ClosePromptIfDisplayed();
	}
}
