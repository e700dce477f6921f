namespace Calbelia.StreamPoint.Device.MediaRemote.UI
{
	/// <summary>
	/// The receivers settings page's "Add receiver": the same search for a new receiver as the
	/// setup wizard's troubleshooting.
	/// </summary>
	internal class AddNewReceiverDialog : AddGatewayDialog
	{
	}
}
