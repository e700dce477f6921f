/*
 * Presents local files as a music application. Its constructor builds a file-system library from
 * the application's library configuration. When that configuration has none, no library is
 * created. It always reports itself as available and uses the operating system's version as its
 * own.
 */
using System;
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.StreamPoint.Source.Engine;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.Diagnostics.Log;

namespace Calbelia.StreamPoint.Source.Music.Engine {
    public class FileSystemApplication : MusicApplicationBase, IMusicApplication {
		[NonSerialized()]
		private static Log Log = new Log();
        private IApplicationConfiguration m_configuration;

        public FileSystemApplication(IApplicationConfiguration configuration, IMusic music): base(configuration, music) {
            m_configuration = configuration;
			Initialize(music);
		}

		protected override void Dispose(bool disposing) {
			Log.Info(String.Format("{0}.Dispose({1}), {2}", this.GetType().FullName, disposing, Id.ToString()));
			try {
            } finally {
				base.Dispose(disposing);
			}
		}

		public override string Name {
			get {return Resources.FileSystemDisplayName;}
		}

		public Boolean Available {
			get {return true;}
		}

		public Version Version {
            get{ return Environment.OSVersion.Version; }
		}

		/// <summary>
		/// m_configuration must be assigned before this runs, which the constructor does. The "as"
		/// cast passes null to the library when the configuration is not a file-system one.
		/// </summary>
		private void Initialize(IMusic music) {
			ILibraryConfiguration configuration = m_configuration.LibraryConfiguration;
			if (configuration == null) return;

			m_library = new FileSystemLibrary(this, configuration as IFileSystemLibraryConfiguration, music);
			(m_library as IFileSystemLibrary).Repositories = (m_library as IFileSystemLibrary).Repositories;
			(m_library as IFileSystemLibrary).SupportedFiles = (m_library as IFileSystemLibrary).SupportedFiles;
        }

    }
}
