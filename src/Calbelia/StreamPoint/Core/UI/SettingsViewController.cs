namespace Calbelia.StreamPoint.Core.UI
{
	/// <summary>
	/// View controller for the settings views.
	/// </summary>
	public class SettingsViewController : ViewControllerBase
	{
		/// <summary>
		/// ctor.
		/// </summary>
		public SettingsViewController()
		{
		}
	}
}
