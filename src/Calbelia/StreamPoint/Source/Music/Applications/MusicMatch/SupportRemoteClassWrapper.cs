/*
 * Adapts the Musicmatch COM remote object to ISupportRemote. Each call passes window handles as
 * 32-bit integers and forwards to the object through Remote. Once Dispose has cleared the field,
 * Remote throws ObjectDisposedException.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Calbelia.StreamPoint.Source.Music.Applications.MusicMatch
{
	/// <summary>
	/// ISupportRemote over Musicmatch's COM remote object; Dispose releases the object.
	/// </summary>
	public class SupportRemoteClassWrapper : ISupportRemote
	{
		private DirectorLib.SupportRemoteClass m_remote = new DirectorLib.SupportRemoteClass();

		public void RegisterInteropWindow(IWin32Window hWnd)
		{
			Remote.RegisterInteropWindow(hWnd.Handle.ToInt32());
		}

		public void AsyncCommand(IWin32Window hSrc, int cmd)
		{
			Remote.AsyncCommand(hSrc.Handle.ToInt32(), cmd);
		}

		public void AsyncCommandWithData(IWin32Window hSrc, int cmd, string data)
		{
			Remote.AsyncCommandWithData(hSrc.Handle.ToInt32(), cmd, data);
		}

		public string RetrieveData(int hData)
		{
			return Remote.RetrieveData(hData);
		}

		public string InteropWindowMessage
		{
			get { return Remote.InteropWindowMessage; }
		}

		public void Dispose()
		{
			// The field is cleared before the release, so a second Dispose finds null and releases
			// nothing, and any later call fails through Remote.
			DirectorLib.SupportRemoteClass remote = m_remote;
			m_remote = null;
			if (remote != null && Marshal.IsComObject(remote))
				Marshal.ReleaseComObject(remote);
		}

		private DirectorLib.SupportRemoteClass Remote
		{
			get
			{
				if (m_remote == null)
					throw new ObjectDisposedException("SupportRemoteClassWrapper");
				return m_remote;
			}
		}
	}
}
