using System;
using System.IO;

namespace Calbelia.StreamPoint.Source.Music.Core.Performances {
	/// <summary>
	/// Performance test of the music repository kept in its Xml file: a repository filled with
	/// generated tracks, saved into and loaded from a file of a folder of its own, and queried in
	/// memory. Each step checks what it did and throws when the repository does not hold it.
	/// </summary>
	public class RepositoryXmlPersistence {
		/// <summary>
		/// The folder of the repository file, below the temporary folder.
		/// </summary>
		public static readonly string FolderPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "RepositoryXmlPersistence");
		public static readonly string FilePath = System.IO.Path.Combine(FolderPath, "MusicRepository.xml");

		IMusicRepository m_repository;
		int m_itemCount;

		public void FixtureSetUp() {
			Directory.CreateDirectory(FolderPath);
		}

		public void FixtureTearDown() {
			if (File.Exists(FilePath))
				File.Delete(FilePath);
		}

		public void SetUp() {
			m_repository = new MusicRepository(new XmlRepositorySerializer());
			m_repository.Path = FilePath;
			m_itemCount = 0;
		}

		public void TearDown() {
			m_repository.Clear();
			m_repository = null;
		}

		/// <summary>
		/// Adds itemCount tracks whose fields all derive from their index ("name5", "artist5"...).
		/// </summary>
		public void Populate(int itemCount) {
			m_repository.BeginWrite();
			try {
				for (int item = m_itemCount; item < m_itemCount + itemCount; item++) {
					m_repository.Add(MusicTrack.Create(
						String.Format("name{0}", item), String.Format("album{0}", item), String.Format("artist{0}", item), String.Format("genre{0}", item),
						item, String.Format("url{0}", item), "MP3", item, item.ToString(), String.Format("source{0}", item), null));
				}
			} finally {
				m_repository.EndWrite();
			}
			m_itemCount += itemCount;
		}

		public void Save() {
			m_repository.Save();
		}

		/// <summary>
		/// Reads the repository back from its file, which must hold every track populated.
		/// </summary>
		public void Load() {
			m_repository.Load();
			Check("loaded", m_itemCount, m_repository.GetMusicTrackCount());
		}

		/// <summary>
		/// Selects one track out of ten, sorted by artist.
		/// </summary>
		public void Query() {
			IMusicTrackCollection tracks = m_repository.SelectMusicTracks("Time % 10 = 0", "Artist ASC");
			Check("queried", (m_itemCount + 9) / 10, tracks.Count);
		}

		static void Check(string what, int expected, int actual) {
			if (expected != actual)
				throw new InvalidOperationException(String.Format("{0} tracks {1}: {2} expected", actual, what, expected));
		}
	}
}
