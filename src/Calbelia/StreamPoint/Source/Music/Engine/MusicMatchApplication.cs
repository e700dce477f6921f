/*
 * Wraps an installed Musicmatch jukebox as a music application. The constructor checks Available,
 * and only when it is true does it build the jukebox automation object, plus a library and a
 * player for whichever configurations are present. Those children reach the jukebox through the
 * MusicMatch property, which stays null if the application was unavailable at construction.
 * Disposal releases the jukebox object before the base class cleans up.
 */
using System;
using System.IO;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Applications.MusicMatch;
using Log = Calbelia.Diagnostics.Log.Log;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public class MusicMatchApplication : MusicApplicationBase, IMusicApplication
    {
        [NonSerialized]
        private static Log Log = new Log();
		private IApplicationConfiguration m_configuration;
		private IMusicMatch m_musicMatch;

		public MusicMatchApplication(IApplicationConfiguration configuration, IMusic music) : base(configuration, music)
		{
			// When Available is false, nothing is initialized, so m_musicMatch, the library and
			// the player all stay unset.
			if (Available) Initialize(configuration, music);
		}


		protected override void Dispose(bool disposing)
		{
			Log.Info(string.Format("{0}.Dispose({1}), {2}", GetType().FullName, disposing, Id.ToString()));
			try
			{
				// The finally block makes base.Dispose run even if releasing the jukebox object
				// throws.
				if (disposing && m_musicMatch != null) m_musicMatch.Dispose();
			} 
			finally
			{
				base.Dispose(disposing);
			}
		}

		#region Management - interface

		public override string Name
		{
			get{return Resources.MusicmatchDisplayName;}
		}

        public bool Available
        {
            get
            {
                // The checks short-circuit in this order: installed, version at least 9.0.5085 (so
                // 9.0.5084 fails), then the database file from MusicMatchLibrary.DatabaseFilePath
                // must exist.
                return Applications.MusicMatch.MusicMatch.Installed && Version.CompareTo(new Version(9, 0, 5085)) >= 0 && File.Exists(MusicMatchLibrary.DatabaseFilePath);
            }
        }

		public Version Version
		{
			get{return Applications.MusicMatch.MusicMatch.Version;}
		}

		public IMusicMatch MusicMatch
		{
			get{return m_musicMatch;}
		}
		#endregion

		#region Internal
		private void Initialize(IApplicationConfiguration configuration, IMusic music)
		{
			m_configuration = configuration;
			// Without a player configuration, the operation timeout passed on is 0.
			int operationTimeout = (configuration.PlayerConfiguration == null) ? 0 : configuration.PlayerConfiguration.OperationTimeout;
			m_musicMatch = new Applications.MusicMatch.MusicMatch(configuration.LaunchTimeout, configuration.ExitTimeout, operationTimeout);
			if ((m_configuration.LibraryConfiguration != null)) m_library = new MusicMatchLibrary(this, m_configuration.LibraryConfiguration, music);
			if ((m_configuration.PlayerConfiguration != null)) m_player = new MusicMatchPlayer(this, m_configuration.PlayerConfiguration, music);

			// The jukebox is launched at start only if that is configured and the library runs in
			// Enum mode; with Import mode or no library it is not launched.
			if (Available && m_configuration.LaunchOnStart && m_library != null && m_library.AggregationMode == AggregationMode.Enum) MusicMatch.Launch();
		}
		#endregion
	}
}
