/*
 * Wraps BaseState so its m_turnedOn flag reads and writes as a Connected property via SetState.
 */
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	public class MediaRemoteConnectionState : BaseState
	{
		public MediaRemoteConnectionState(bool connected) : base(connected)
		{
		}

		public bool Connected
		{
			get { return m_turnedOn; }
			set { SetState(value); }
		}
	}
}
