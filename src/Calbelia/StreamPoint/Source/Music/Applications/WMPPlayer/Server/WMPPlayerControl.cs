namespace Calbelia.StreamPoint.Source.Music.Applications.WMPPlayer.Server
{
	using System;
	using System.Runtime.InteropServices;

	using WMPLib;
	using Calbelia.StreamPoint.Source.Music.Applications.Core;

	/// <summary>
	/// The player control's creation and release, and the hookup of its events.
	/// </summary>
	public partial class WMPPlayer
	{
		private void Initialize(WindowsMediaPlayerClass wmp)
		{
			m_wmp = wmp;
			m_status = Status.Stopped;
			CreateTimer();
			m_wmp.PlayStateChange += new _WMPOCXEvents_PlayStateChangeEventHandler(OnPlayStateChanged);
			m_wmp.MediaError += new _WMPOCXEvents_MediaErrorEventHandler(OnMediaError);
		}

		/// <summary>
		/// Unhooks and closes the control; a failure of the control while it goes is only logged.
		/// </summary>
		private void SafeReleaseCOM()
		{
			WindowsMediaPlayer wmp = m_wmp;
			m_wmp = null;
			if ( wmp == null )
				return;

			try
			{
				wmp.PlayStateChange -= new _WMPOCXEvents_PlayStateChangeEventHandler(OnPlayStateChanged);
				wmp.MediaError -= new _WMPOCXEvents_MediaErrorEventHandler(OnMediaError);
				wmp.close();
				if ( Marshal.IsComObject(wmp) )
					Marshal.ReleaseComObject(wmp);
			}
			catch ( Exception e )
			{
				Log.Warning(e);
			}
		}
	}
}
