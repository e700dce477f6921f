/*
 * Wraps an installed iTunes as a music application. If Available holds at construction, it builds
 * the iTunes automation object from the configured timeouts and private playlist name, then a
 * player and a library for whichever configurations exist. Those children reach iTunes through the
 * iTunes property, which otherwise stays null. Disposal releases the automation object, and the
 * base cleanup runs in a finally block.
 */
using System;
using System.IO;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Applications.iTunes;
using Log = Calbelia.Diagnostics.Log.Log;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
	public class iTunesApplication : MusicApplicationBase, IMusicApplication
	{
		[NonSerialized] private static Log Log = new Log();
		private IApplicationConfiguration m_configuration;
		private IiTunes m_iTunes;

		public iTunesApplication(IApplicationConfiguration configuration, IMusic music) : base(configuration, music)
		{
			if (Available) Initialize(configuration, music);
		}
		
		protected override void Dispose(bool disposing)
		{
			Log.Info(string.Format("{0}.Dispose({1}), {2}", GetType().FullName, disposing, Id.ToString()));
			try
			{
				if (disposing && m_iTunes != null) m_iTunes.Dispose();
			} 
			finally
			{
				base.Dispose(disposing);
			}
		}
		#region Management - interface

		public override string Name
		{
			get { return Resources.ITunesDisplayName; }
		}

		public bool Available
		{
			// Checked in this order: installed, version at least 6.0.2 (so 6.0.1 fails), and the
			// iTunes database file must exist.
			get { return Applications.iTunes.iTunes.Installed && Version.CompareTo(new Version(6, 0, 2)) >= 0 && File.Exists(Applications.iTunes.iTunes.DatabaseFilePath); }
		}

		public Version Version
		{
			get { return Applications.iTunes.iTunes.Version; }
		}
		#endregion

		public IiTunes iTunes
		{
			get { return m_iTunes; }
		}

		#region Internal
		private void Initialize(IApplicationConfiguration configuration, IMusic music)
		{
			m_configuration = configuration;
			int operationTimeout = (configuration.PlayerConfiguration == null) ? 0 : configuration.PlayerConfiguration.OperationTimeout;
			// Without a player configuration, the timeout is 0 and the private playlist name is
			// the placeholder "UnknownPrivatePlaylist".
			string privatePlaylistName = (configuration.PlayerConfiguration == null) ? "UnknownPrivatePlaylist" : configuration.PlayerConfiguration.PrivatePlaylistName;
			m_iTunes = new iTunes(configuration.LaunchTimeout, configuration.ExitTimeout, operationTimeout, privatePlaylistName);
			// The player is created before the library; both take this instance as parent and
			// reach iTunes through it.
			if ((m_configuration.PlayerConfiguration != null)) m_player = new iTunesPlayer(this, m_configuration.PlayerConfiguration, music);
			if ((m_configuration.LibraryConfiguration != null)) m_library = new iTunesLibrary(this, m_configuration.LibraryConfiguration, music);
		}
		#endregion
	}
}
