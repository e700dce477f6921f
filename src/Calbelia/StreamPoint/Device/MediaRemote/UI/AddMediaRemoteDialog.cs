using Calbelia.StreamPoint.IO;

namespace Calbelia.StreamPoint.Device.MediaRemote.UI
{
	/// <summary>
	/// Looks for the media remote: the remote's USB dongle searches the remotes in range and pairs
	/// the one it finds.
	/// </summary>
	internal class AddMediaRemoteDialog : AddGatewayDialog
	{
		public AddMediaRemoteDialog()
		{
			Text = "Connect the media remote";
		}

		protected override bool IsMaster(IDevice device)
		{
			return device is INavigatorDongle;
		}

		protected override string SearchingText { get { return "Searching for your media remote. Switch it on and keep it near the USB dongle."; } }
		protected override string FoundText { get { return "Your media remote was found and connected."; } }
		protected override string NotFoundText { get { return "No media remote was found. Check its batteries, keep it near the USB dongle, then try again."; } }
	}
}
