using System;

namespace Calbelia.StreamPoint.Source.Music.Applications.iTunes
{
	/// <summary>
	/// Construction of the iTunes wrapper and the hookup of the program's events.
	/// </summary>
	public sealed partial class iTunes
	{
		/// <summary>
		/// Timeouts in milliseconds; the private playlist is the one the wrapper plays through and
		/// that the library leaves out.
		/// </summary>
		public iTunes(int launchTimeout, int exitTimeout, int operationTimeout, string privatePlaylistName)
			: base(iTunesExecutablePath, new string[] { iTunesHelperExecutablePath }, new string[] { PopupClassName }, launchTimeout, exitTimeout)
		{
			m_operationTimeout = operationTimeout;
			m_privatePlaylistName = privatePlaylistName;
			Initialize();
		}

		private const string PopupClassName = "iTunesCustomModalDialog";

		private iTunesLib.iTunesApp m_eventSource;

		private void RegisterEvents(iTunesLib.iTunesApp iTunesApp)
		{
			m_eventSource = iTunesApp;
			iTunesApp.OnPlayerPlayEvent += new iTunesLib._IiTunesEvents_OnPlayerPlayEventEventHandler(OnPlayerPlayEvent);
			iTunesApp.OnAboutToPromptUserToQuitEvent += new iTunesLib._IiTunesEvents_OnAboutToPromptUserToQuitEventEventHandler(OnAboutToPromptUserToQuitEvent);
			iTunesApp.OnQuittingEvent += new iTunesLib._IiTunesEvents_OnQuittingEventEventHandler(OnQuittingEvent);
		}

		private void UnregisterEvents()
		{
			iTunesLib.iTunesApp iTunesApp = m_eventSource;
			m_eventSource = null;
			if (iTunesApp == null)
			{
				return;
			}
			iTunesApp.OnPlayerPlayEvent -= new iTunesLib._IiTunesEvents_OnPlayerPlayEventEventHandler(OnPlayerPlayEvent);
			iTunesApp.OnAboutToPromptUserToQuitEvent -= new iTunesLib._IiTunesEvents_OnAboutToPromptUserToQuitEventEventHandler(OnAboutToPromptUserToQuitEvent);
			iTunesApp.OnQuittingEvent -= new iTunesLib._IiTunesEvents_OnQuittingEventEventHandler(OnQuittingEvent);
		}
	}
}
