/*
 * Keeps a music library in an ADO.NET DataSet of four tables (tracks, playlists, radios, and a
 * library table holding an aggregation date and mode per library id) and hands out domain objects
 * built from their rows. Select methods filter a table with a DataTable.Select expression under
 * the dataset read lock. Each row then becomes an object through a Get method that first looks in
 * a per-kind cache guarded by a second lock, and the result is sorted. Albums, artists and genres
 * are not stored; they are derived from track rows on every call. Load and Save move the DataSet
 * through the injected serializer, and callers bracket multi-step changes with BeginWrite and
 * EndWrite, which take both locks.
 */
using System;
using System.Collections;
using System.Data;
using System.Runtime.CompilerServices;
using System.Text;
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.Diagnostics.Log;
using Calbelia.IO;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Core;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Threading;
using Calbelia.Timers;

namespace Calbelia.StreamPoint.Source.Music.Core
{
	/// <summary>
	/// This class manages two groups of tables: Audio and System.
	/// <para> Audio is made of the different collections your could think of: 
	/// all tracks of the library, all stations of radios, all playlists, all albums, all stations, all genres, all artists, etc. Audio tables are marked with a 'AudioExport' inline comment.
	/// Each track, radio, playlist table row corresponds to a unique element which is identified by a key (unique sequential id)
	/// The list of albums, artists and genres is dynamically rebuilt to reflect the elements contained in the tracktable.
	/// </para>
	/// <para> System is made of tables that are used by the audio source in order to preserve its states.
	/// For example, the AggregationDate cell remembers the last aggretion date in order for the aggregation engine to know if it needs to scan a directory or not.
	/// These tables are marked with a 'SystemExport' inline comment.</para>
	/// </summary>	
	public class MusicRepository : IMusicRepository
	{
		/// <summary>
		/// Mode stored for a library id that has no row yet, and returned by GetAggregationMode
		/// when no row is found.
		/// </summary>
		private const string DefaultAggregationMode = "None";
		private string m_path;
		private IRepositorySerializer m_serializer;
		/// <summary>
		/// Holds all four tables; Load replaces it with the serializer's DataSet, so table
		/// accessors always look tables up by name instead of keeping references.
		/// </summary>
		private DataSet m_dataset;
		/// <summary>
		/// Guards reads of the tables through the SafeSelect helpers and is taken for writing by
		/// BeginWrite.
		/// </summary>
		private IReaderWriterLock m_datasetLock;
		/// <summary>
		/// Object caches keyed by row key (tracks, playlists, radios) or by name (albums, artists,
		/// genres), so repeated selects return the same instances.
		/// </summary>
		private IMusicTrackCollection m_trackCache;
		private IMusicArtistCollection m_artistCache;
		private IMusicGenreCollection m_genreCache;
		private IMusicAlbumCollection m_albumCache;
		private IMusicAlbumCollection m_uniqueAlbumCache;
		private IMusicPlaylistCollection m_playlistCache;
		private IRadioCollection m_radioCache;
		/// <summary>
		/// Guards the caches; it is separate from the dataset lock so cache lookups do not block
		/// table reads.
		/// </summary>
		private IReaderWriterLock m_cachesLock;
		[NonSerialized]
		private static Log Log = new Log ();

		//AudioExport
		public MusicRepository (IRepositorySerializer serializer)
		{
			// The serializer is required because CreateDataSet hands it the new DataSet
			// immediately.
			Require.IsNotNull (serializer);
			m_serializer = serializer;
			// Both locks must exist before CreateDataSet and CreateCache, since every later read
			// and write goes through them.
			m_datasetLock = new ReaderWriterLockFactory ().Create (ReaderWriterLockType.ReaderWriter);
			m_cachesLock = new ReaderWriterLockFactory ().Create (ReaderWriterLockType.ReaderWriter);
			CreateDataSet ();
			CreateCache ();
		}

		//AudioExport
		public override string ToString ()
		{
			return ToString (2);
		}

		//AudioExport
		public string ToString (int indent)
		{
			// Each cell is prefixed with the indent, so with the default of 2 a row of key 3 named
			// "X" prints as "  3   X " and so on, one row per line.
			string nextIndent = new string (' ', indent);
			// Only the track, playlist and radio tables are dumped; the library table is left out.
			string result = string.Format ("REP : {0}\n", Path);
			result += string.Format ("TrackTable:\n");
			foreach (DataRow row in TrackTable.Rows) {
				foreach (DataColumn column in TrackTable.Columns) {
					result += string.Format ("{0}{1} ", nextIndent, row [column.ColumnName]);
				}
				result += string.Format ("\n");
			}
			result += string.Format ("\n");
			result += string.Format ("PlaylistTable:\n");
			foreach (DataRow row in PlaylistTable.Rows) {
				foreach (DataColumn column in PlaylistTable.Columns) {
					result += string.Format ("{0}{1} ", nextIndent, row [column.ColumnName]);
				}
				result += string.Format ("\n");
			}
			result += string.Format ("\n");
			result += string.Format ("RadioTable:\n");
			foreach (DataRow row in RadioTable.Rows) {
				foreach (DataColumn column in RadioTable.Columns) {
					result += string.Format ("{0}{1} ", nextIndent, row [column.ColumnName]);
				}
				result += string.Format ("\n");
			}

			result += string.Format ("\n");
			result += string.Format ("\n");

			return result;
		}

		/// <summary>This method allows the caller to start an atomic operation (write operation) on the library.</summary>
		public void BeginWrite ()
		{
			Log.MethodEntry ();
			// The dataset lock is taken before the caches lock, and EndWrite releases them in the
			// reverse order; any other code taking both should keep this order.
			m_datasetLock.BeginWrite ();
			m_cachesLock.BeginWrite ();
			Log.MethodExit ();
		}

		/// <summary>This method allows the caller to end an atomic operation (write operation) on the library.</summary>
		public void EndWrite ()
		{
			Log.MethodEntry ();
			m_cachesLock.EndWrite ();
			m_datasetLock.EndWrite ();
			Log.MethodExit ();
		}

		//AudioExport
		public string Path {
			get {
				return m_path;
			}
			set {
				Require.IsNotNull (value);
				// The serializer's path is kept equal to m_path, because Load and Save work
				// through the serializer while Save uses m_path to create the folder.
				m_serializer.Path = m_path = value;
			}
		}

		//AudioExport
		public void Load ()
		{
			Log.StartTimer ("Load", "");
			m_serializer.Load ();
			// The serializer's DataSet replaces the current one wholesale, so every table accessor
			// now reads the loaded tables.
			m_dataset = m_serializer.DataSet;
			// Cached objects were built from rows of the previous DataSet, so all caches are
			// emptied to force rebuilding from the new rows.
			InvalidateCache ();
			Log.ShowTimer ("Load", "");
		}

		public void Save ()
		{
			Log.StartTimer ("Save", "");
			// The folder for m_path is created first so the serializer can write into it.
			PathServices.EnsureFolderExists (m_path);
			m_serializer.DataSet = m_dataset;
			m_serializer.Save ();
			Log.ShowTimer ("Save", "");
		}

		public string[] GetSources ()
		{
			Log.StartTimer ("GetSources", "");
			// A Hashtable used as a set: each source name is a key, so a source shared by many
			// items appears once.
			Hashtable sourceMap = new Hashtable ();
			FindSourcesForItems (SafeSelectTrackTable (string.Empty), TrackSourcePropertyName, sourceMap);
			FindSourcesForItems (SafeSelectPlaylistTable (string.Empty), PlaylistSourcePropertyName, sourceMap);
			FindSourcesForItems (SafeSelectRadioTable (string.Empty), RadioSourcePropertyName, sourceMap);
			// Splitting on ';' yields empty pieces for trailing or doubled separators; for example
			// "a;b;" gives "a", "b" and "", and this removal drops the "".
			sourceMap.Remove (string.Empty);
			string[] result = new string[sourceMap.Count];
			sourceMap.Keys.CopyTo (result, 0);
			Log.ShowTimer ("GetSources", "");
			return result;
		}

		/// <summary>
		/// Adds every ';'-separated name in the given column of each row to the map; the source
		/// columns of all three tables are declared non-nullable.
		/// </summary>
		private void FindSourcesForItems (DataRow[] rows, string sourcePropertyName, Hashtable sourceMap)
		{
			foreach (DataRow row in rows) {
				string sourceNames = row [sourcePropertyName] as string;

				string[] sourceNamesArray = sourceNames.Split (';');
				foreach (string sourceName in sourceNamesArray) {
					sourceMap [sourceName] = true;
				}
			}
		}

		//AudioExport
		public IMusicAlbumCollection SelectMusicAlbums (string query, string sort)
		{
			// Both arguments are required; an empty query selects every track row and an empty
			// sort is passed through to the collection's Sort.
			Require.IsNotNull (query);
			Require.IsNotNull (sort);
			Log.StartTimer (string.Format ("SelectMusicAlbums({0},{1})", query, sort), "");
			DataRow[] rows = SafeSelectTrackTable (query);
			IMusicAlbumCollection albumCollection = new MusicAlbumCollection ();
			foreach (DataRow row in rows) {
				IMusicAlbum album = GetAlbum (row);
				// Albums come from the cache, so rows of the same album and artist yield the same
				// instance and are added once.
				if (!albumCollection.Contains (album)) {
					albumCollection.Add (album);
				}
			}
			// Merges albums sharing a title into one entry, so the result is not the same as the
			// distinct album-artist pairs collected above.
			IMusicAlbumCollection rVal = GetUniqueAlbums (albumCollection);
			rVal.Sort (sort);
			Log.ShowTimer (string.Format ("SelectMusicAlbums({0},{1})", query, sort), "");
			return rVal;
		}

		//AudioExport
		public int GetMusicAlbumCount ()
		{
			// Counts albums after title merging; two artists with an album called "Hits" count as
			// one.
			return SelectMusicAlbums (string.Empty, string.Empty).Count;
		}

		//AudioExport
		public IMusicArtistCollection SelectMusicArtists (string query, string sort)
		{
			Require.IsNotNull (query);
			Require.IsNotNull (sort);
			Log.StartTimer (string.Format ("SelectMusicArtists({0},{1})", query, sort), "");
			DataRow[] rows = SafeSelectTrackTable (query);
			IMusicArtistCollection artistCollection = new MusicArtistCollection ();
			foreach (DataRow row in rows) {
				IMusicArtist artist = GetArtist (row);
				// Artists are distinct by the artist column via the cache, so duplicates across
				// tracks are skipped.
				if (!artistCollection.Contains (artist)) {
					artistCollection.Add (artist);
				}
			}
			artistCollection.Sort (sort);
			Log.ShowTimer (string.Format ("SelectMusicArtists({0},{1})", query, sort), "");
			return artistCollection;
		}

		//AudioExport
		public int GetMusicArtistCount ()
		{
			// Builds the full artist collection just to count it, so it costs one pass over all
			// tracks.
			return SelectMusicArtists (string.Empty, string.Empty).Count;
		}

		//AudioExport
		public IMusicGenreCollection SelectMusicGenres (string query, string sort)
		{
			Require.IsNotNull (query);
			Require.IsNotNull (sort);
			Log.StartTimer (string.Format ("SelectMusicGenres({0},{1})", query, sort), "");

			DataRow[] rows = SafeSelectTrackTable (query);
			IMusicGenreCollection genreCollection = new MusicGenreCollection ();
			foreach (DataRow row in rows) {
				IMusicGenre genre = GetGenre (row);
				// One genre object per distinct genre string, as GetGenre returns the cached
				// instance.
				if (!genreCollection.Contains (genre)) {
					genreCollection.Add (genre);
				}
			}
			genreCollection.Sort (sort);
			Log.ShowTimer (string.Format ("SelectMusicGenres({0},{1})", query, sort), "");
			return genreCollection;
		}

		//AudioExport
		public int GetMusicGenreCount ()
		{
			// Builds and sorts every genre from the track rows only to return their number.
			return SelectMusicGenres (string.Empty, string.Empty).Count;
		}

		//AudioExport
		public IMusicTrackCollection SelectMusicTracks (string query, string sort)
		{
			Require.IsNotNull (query);
			Require.IsNotNull (sort);
			DataRow[] rows = SafeSelectTrackTable (query);
			IMusicTrackCollection trackCollection = new MusicTrackCollection ();
			foreach (DataRow row in rows) {
				// Tracks are not de-duplicated; each matching row yields one object, taken from
				// the cache when already built.
				trackCollection.Add (GetTrack (row));
			}
			trackCollection.Sort (sort);
			return trackCollection;
		}

		//AudioExport
		public int GetMusicTrackCount ()
		{
			// Reads the row count directly under the read lock without building any objects.
			try {
				m_datasetLock.BeginRead ();
				return TrackTable.Rows.Count;
			} finally {
				m_datasetLock.EndRead ();
			}
		}

		//AudioExport
		public IMusicPlaylistCollection SelectMusicPlaylists (string query, string sort)
		{
			Require.IsNotNull (query);
			Require.IsNotNull (sort);
			DataRow[] rows = SafeSelectPlaylistTable (query);
			IMusicPlaylistCollection playlistCollection = new MusicPlaylistCollection ();
			foreach (DataRow row in rows) {
				playlistCollection.Add (GetPlaylist (row));
			}
			playlistCollection.Sort (sort);
			return playlistCollection;
		}

		//AudioExport
		public int GetMusicPlaylistCount ()
		{
			try {
				m_datasetLock.BeginRead ();
				return PlaylistTable.Rows.Count;
			} finally {
				m_datasetLock.EndRead ();
			}
		}
		//AudioExport
		public IMusicPlaylistCollection SelectMusicPlaylistsContaining (IMusicTrack track)
		{
			// The Tracks column stores keys as ";5;12;" with a ';' on both sides of every key, so
			// the pattern for key 2 is "*;2;*" and matches ";2;" but not ";12;".
			return SelectMusicPlaylists (string.Format ("{0} LIKE '*;{1};*'", PlaylistTracksPropertyName, track.Key), string.Empty);
		}

		//AudioExport
		public string[] SelectMusicPlaylistSources (string query)
		{
			// Collects the distinct values of the Source column of the matching playlists; unlike
			// GetSources, an empty source is kept.
			Require.IsNotNull (query);
			Hashtable sourceMap = new Hashtable ();
			DataRow[] rows = SafeSelectPlaylistTable (query);
			foreach (DataRow row in rows) {
				// The Source cell is used as the key directly, without splitting on ';'.
				sourceMap [row ["Source"]] = true;
			}
			string[] result = new string[sourceMap.Count];
			sourceMap.Keys.CopyTo (result, 0);
			return result;
		}

		//AudioExport
		public IRadioCollection SelectRadios (string query, string sort)
		{
			Require.IsNotNull (query);
			Require.IsNotNull (sort);
			DataRow[] rows = SafeSelectRadioTable (query);
			IRadioCollection radioCollection = new RadioCollection ();
			foreach (DataRow row in rows) {
				radioCollection.Add (GetRadio (row));
			}
			radioCollection.Sort (sort);
			return radioCollection;
		}

		//AudioExport
		public int GetRadioCount ()
		{
			try {
				m_datasetLock.BeginRead ();
				return RadioTable.Rows.Count;
			} finally {
				m_datasetLock.EndRead ();
			}
		}

		//AudioExport
		public string[] SelectRadioSources (string query)
		{
			// Same scheme as SelectMusicPlaylistSources, applied to the radio table.
			Require.IsNotNull (query);
			Hashtable sourceMap = new Hashtable ();
			DataRow[] rows = SafeSelectRadioTable (query);
			foreach (DataRow row in rows) {
				sourceMap [row ["Source"]] = true;
			}
			string[] result = new string[sourceMap.Count];
			sourceMap.Keys.CopyTo (result, 0);
			return result;
		}

		//AudioExport
		public void Clear ()
		{
			// Only the track, playlist and radio tables are recreated; the library table, and with
			// it every aggregation date and mode, survives.
			ResetDataSet ();
			// Emptied after the reset because cached objects refer to keys of rows that no longer
			// exist.
			InvalidateCache ();
		}

		//AudioExport
		public void RemoveItemsForSource (string source)
		{
			Log.StartTimer ("RemoveItemsForSource", source);

			// Finds tracks whose Source column contains the mark built by MusicTrack.SourceMark;
			// the track table is queried directly here, not through SafeSelectTrackTable.
			DataRow[] rows = TrackTable.Select (string.Format ("{0} LIKE '*{1}*'", TrackSourcePropertyName, MusicTrack.SourceMark (source)));
			IMusicTrack item;
			foreach (DataRow row in rows) {
				item = GetTrack (row);
				// A track may belong to several sources; it is deleted only when this was its last
				// one, otherwise its row is rewritten with the shorter source list.
				item.RemoveSource (source);
				if (item.Source.Length == 0) {
					// Remove also rewrites every playlist that referenced the track.
					Remove (item);
				} else {
					Update (item);
				}
			}

			// Playlists and radios hold a single source, so they are matched by equality on the
			// quoted source and deleted outright; a null source becomes the empty string first.
			rows = PlaylistTable.Select (string.Format ("{0}='{1}'", PlaylistSourcePropertyName, NormalizedForQuery (source ?? string.Empty)));
			foreach (DataRow row in rows) {
				PlaylistTable.Rows.Remove (row);
			}
			rows = RadioTable.Select (string.Format ("{0}='{1}'", RadioSourcePropertyName, NormalizedForQuery (source ?? string.Empty)));
			foreach (DataRow row in rows) {
				RadioTable.Rows.Remove (row);
			}

			Log.ShowTimer ("RemoveItemsForSource", source);
		}

		//AudioExport
		public void InvalidateCache ()
		{
			Log.MethodEntry ();
			// All seven caches are cleared, so the next select rebuilds every object from the
			// rows.
			m_trackCache.Clear ();
			m_albumCache.Clear ();
			m_uniqueAlbumCache.Clear ();
			m_artistCache.Clear ();
			m_genreCache.Clear ();
			m_playlistCache.Clear ();
			m_radioCache.Clear ();
			Log.MethodExit ();
		}

		//AudioExport
		/// <summary>
		/// This method is meant to be used when an external entity modifies directly a track. This is the case of a remote source for instance.
		/// </summary>
		public void InvalidateCache (IMusicTrack track)
		{
			// Only the given object is dropped; the next GetTrack for its key builds a fresh
			// instance from the row.
			if (!m_trackCache.Contains (track)) {
				return;
			}
			m_trackCache.Remove (track);
		}

		//AudioExport
		/// <summary>
		/// This method is meant to be used when an external entity modifies directly a playlist. This is the case of a remote source for instance.
		/// </summary>
		public void InvalidateCache (IMusicPlaylist playlist)
		{
			if (!m_playlistCache.Contains (playlist)) {
				return;
			}
			m_playlistCache.Remove (playlist);
		}

		//AudioExport
		/// <summary>
		/// This method is meant to be used when an external entity modifies directly a radio. This is the case of a remote source for instance.
		/// </summary>
		public void InvalidateCache (IRadio radio)
		{
			if (!m_radioCache.Contains (radio)) {
				return;
			}
			m_radioCache.Remove (radio);
		}
		//AudioExport
		public void Add (IMusicTrack track)
		{
			Require.IsNotNull (track);

			object key = null;
			// A key of -1 means the track has no key yet; passing null for the auto-increment key
			// column lets the table assign the next number.
			if (track.Key != -1) {
				key = track.Key;
			}
			DataRow row = TrackTable.NewRow ();
			// Values must follow the column order of AddTrackTable exactly, because ItemArray
			// assigns by position.
			row.ItemArray = new object[] { key, track.Name, track.Album, track.Artist, track.Genre, track.Time, track.Url, track.Type, track.BitRate, track.TrackNumber, track.Source, track.LicenceUrl };

			TrackTable.Rows.Add (row);
			// The key, whether kept or newly assigned, is written back so the caller's object
			// matches its row.
			track.Key = (int)row [TrackKeyPropertyName];
		}

		//AudioExport
		public void AddRange (IMusicTrackCollection tracks)
		{
			Require.IsNotNull (tracks);
			// Tracks are added in key order, and tracks that already have keys keep them.
			foreach (IMusicTrack track in tracks.SortedByKey) {
				Add (track);
			}
		}

		//AudioExport
		public void Update (IMusicTrack track)
		{
			Require.IsNotNull (track);

			// The key is compared as a quoted string in the filter expression, for example "Key =
			// '42'".
			DataRow[] rows = TrackTable.Select (string.Format ("{0} = '{1}'", TrackKeyPropertyName, track.Key));

			// Exactly one row must match; zero rows fails with InexistentItemException, the
			// exception type passed to Require.AreEqual.
			Require.AreEqual (1, rows.Length, string.Format ("Track with key : {0}", track.Key), typeof(InexistentItemException));

			rows [0] [TrackKeyPropertyName] = track.Key;
			rows [0] [TrackNamePropertyName] = track.Name;
			rows [0] [TrackAlbumPropertyName] = track.Album;
			rows [0] [TrackArtistPropertyName] = track.Artist;
			rows [0] [TrackGenrePropertyName] = track.Genre;
			rows [0] [TrackTimePropertyName] = track.Time;
			rows [0] [TrackUrlPropertyName] = track.Url;
			rows [0] [TrackTypePropertyName] = track.Type;
			rows [0] [TrackBitRatePropertyName] = track.BitRate;
			rows [0] [TrackNumberPropertyName] = track.TrackNumber;
			rows [0] [TrackSourcePropertyName] = track.Source;
			rows [0] [TrackLicenceUrlPropertyName] = track.LicenceUrl;
		}

		//AudioExport
		public void Remove (IMusicTrack track)
		{
			Require.IsNotNull (track);
			DataRow[] rows = TrackTable.Select (string.Format ("{0} = '{1}'", TrackKeyPropertyName, track.Key));
			Require.AreEqual (1, rows.Length, string.Format ("Track with key : {0}", track.Key), typeof(InexistentItemException));
			// The row is deleted before the playlists are searched so no later lookup resolves
			// this track.
			TrackTable.Rows.Remove (rows [0]);
			IMusicPlaylistCollection playlists = SelectMusicPlaylistsContaining (track);
			foreach (IMusicPlaylist playlist in playlists) {
				// Each playlist loses the track in memory and is then removed and re-added under
				// its existing key, which rewrites its Tracks column without the deleted key.
				playlist.Tracks.Remove (track);
				Remove (playlist);
				Add (playlist);
			}
		}

		//AudioExport
		public void Add (IMusicPlaylist playlist)
		{
			Require.IsNotNull (playlist);
			DataRow row = PlaylistTable.NewRow ();
			object key = null;
			if (playlist.Key != -1) {
				key = playlist.Key;
			}

			// The Tracks column is rebuilt from the playlist's tracks: each is resolved by Url to
			// a track row, and only tracks found in the track table are kept.
			row.ItemArray = new object[] { key, playlist.Name, playlist.Source, DumpKeys (ConsolidateTracks (playlist)) };
			playlist.Key = (int)row [PlaylistkKeyPropertyName];

			PlaylistTable.Rows.Add (row);

		}

		//AudioExport
		public void AddRange (IMusicPlaylistCollection playlists)
		{
			Require.IsNotNull (playlists);
			// Adds in key order, preserving existing keys as in the track variant.
			foreach (IMusicPlaylist playlist in playlists.SortedByKey) {
				Add (playlist);
			}
		}

		//AudioExport
		public void Update (IMusicPlaylist playlist)
		{
			Require.IsNotNull (playlist);
			DataRow[] rows = PlaylistTable.Select (string.Format ("{0} = '{1}'", PlaylistkKeyPropertyName, playlist.Key));
			Require.AreEqual (1, rows.Length, string.Format ("Playlist with key : {0}", playlist.Key), typeof(InexistentItemException));
			rows [0] [PlaylistkKeyPropertyName] = playlist.Key;
			rows [0] [PlaylistNamePropertyName] = playlist.Name;
			rows [0] [PlaylistSourcePropertyName] = playlist.Source;
			// Track keys are re-resolved by Url on every update, so tracks no longer in the track
			// table drop out of the stored list.
			rows [0] [PlaylistTracksPropertyName] = DumpKeys (ConsolidateTracks (playlist));
		}

		//AudioExport
		public void Remove (IMusicPlaylist playlist)
		{
			Require.IsNotNull (playlist);
			DataRow[] rows = PlaylistTable.Select (string.Format ("{0} = '{1}'", PlaylistkKeyPropertyName, playlist.Key));
			Require.AreEqual (1, rows.Length, string.Format ("Playlist with key : {0}", playlist.Key), typeof(InexistentItemException));
			// Only the playlist row is deleted; the tracks it referenced stay in the track table.
			PlaylistTable.Rows.Remove (rows [0]);
		}

		//AudioExport
		public void Add (IRadio radio)
		{
			Require.IsNotNull (radio);
			DataRow row = RadioTable.NewRow ();
			object key = null;
			if (radio.Key != -1) {
				key = radio.Key;
			}
			// Values follow the column order of AddRadioTable: key, name, genre, url, source.
			row.ItemArray = new object[] { key, radio.Name, radio.Genre, radio.Url, radio.Source };

			RadioTable.Rows.Add (row);
			// The key assigned by the table is written back to the radio object.
			radio.Key = (int)row [RadioKeyPropertyName];
		}

		//AudioExport
		public void AddRange (IRadioCollection radios)
		{
			Require.IsNotNull (radios);
			// Radios are added in key order, keeping any keys they already have.
			foreach (IRadio radio in radios.SortedByKey) {
				Add (radio);
			}
		}

		//AudioExport
		public void Update (IRadio radio)
		{
			Require.IsNotNull (radio);
			// Matches by key as a quoted string and requires exactly one row, as for tracks and
			// playlists.
			DataRow[] rows = RadioTable.Select (string.Format ("{0} = '{1}'", RadioKeyPropertyName, radio.Key));
			Require.AreEqual (1, rows.Length, string.Format ("Radio with key : {0}", radio.Key), typeof(InexistentItemException));

			rows [0] [RadioKeyPropertyName] = radio.Key;
			rows [0] [RadioNamePropertyName] = radio.Name;
			rows [0] [RadioGenrePropertyName] = radio.Genre;
			rows [0] [RadioSourcePropertyName] = radio.Source;
		}

		//AudioExport
		public void Remove (IRadio radio)
		{
			Require.IsNotNull (radio);
			DataRow[] rows = RadioTable.Select (string.Format ("{0} = '{1}'", RadioKeyPropertyName, radio.Key));
			Require.AreEqual (1, rows.Length, string.Format ("Radio with key : {0}", radio.Key), typeof(InexistentItemException));
			// The cached radio object for this key is not removed here.
			RadioTable.Rows.Remove (rows [0]);
		}

		//SystemExport
		private const string LibraryTableName = "Library";
		public const string LibraryIdPropertyName = "Id";
		public const string LibraryAggregationDatePropertyName = "AggregationDate";
		public const string LibraryAggregationModePropertyName = "AggregationMode";

		//SystemExport
		/// <summary>
		/// This method allows one to know at which date a particular lib id was last aggregated.
		/// </summary>
		public DateTime GetAggregationDate (string libraryId)
		{
			// DateTime.MinValue stands for never aggregated and is returned when there is no row
			// or the cell cannot be cast to DateTime.
			DateTime result = DateTime.MinValue;
			// The id is quoted for the filter expression; a null id is treated as the empty
			// string.
			DataRow[] rows = SafeSelectLibraryTable (string.Format ("{0}='{1}'", LibraryIdPropertyName, NormalizedForQuery (libraryId ?? string.Empty)));
			if (rows.Length == 0) {
				return result;
			}
			try {
				result = (DateTime)rows [0] [LibraryAggregationDatePropertyName];
			} catch {
			}
			return result;
		}
		//SystemExport
		public void SetAggregationDate (string libraryId, DateTime date)
		{
			DataRow[] rows = SafeSelectLibraryTable (string.Format ("{0}='{1}'", LibraryIdPropertyName, NormalizedForQuery (libraryId ?? string.Empty)));
			if (rows.Length == 0) {
				DataRow newRow = LibraryTable.NewRow ();
				// A first call for an id creates its row with the default mode, so the mode reads
				// back as the default until it is set.
				newRow.ItemArray = new object[] { libraryId, date, DefaultAggregationMode };
				LibraryTable.Rows.Add (newRow);
				return;
			}
			// Rewriting the Id with the same value leaves the row's key unchanged; only the date
			// changes.
			rows [0] [LibraryIdPropertyName] = libraryId;
			rows [0] [LibraryAggregationDatePropertyName] = date;
		}

		//SystemExport
		public string GetAggregationMode (string libraryId)
		{
			// Returns the default when the id has no row; a stored null cell comes back as null
			// through the 'as string' cast.
			string result = DefaultAggregationMode;
			DataRow[] rows = SafeSelectLibraryTable (string.Format ("{0}='{1}'", LibraryIdPropertyName, NormalizedForQuery (libraryId ?? string.Empty)));
			if (rows.Length == 0) {
				return result;
			}
			try {
				result = rows [0] [LibraryAggregationModePropertyName] as string;
			} catch {
			}
			return result;
		}
		//SystemExport
		public void SetAggregationMode (string libraryId, string aggregationMode)
		{
			DataRow[] rows = SafeSelectLibraryTable (string.Format ("{0}='{1}'", LibraryIdPropertyName, NormalizedForQuery (libraryId ?? string.Empty)));
			if (rows.Length == 0) {
				DataRow newRow = LibraryTable.NewRow ();
				// A new row created by setting the mode gets DateTime.MinValue as its date, so
				// GetAggregationDate still reports it as never aggregated.
				newRow.ItemArray = new object[] { libraryId, DateTime.MinValue, aggregationMode };
				LibraryTable.Rows.Add (newRow);
				return;
			}
			rows [0] [LibraryIdPropertyName] = libraryId;
			rows [0] [LibraryAggregationModePropertyName] = aggregationMode;
		}

		//AudioExport
		private event EventHandler m_ChangedEvent;

		//AudioExport
		public event EventHandler Changed {
			// Synchronized accessors make subscribing and unsubscribing thread-safe against each
			// other.
			[MethodImpl (MethodImplOptions.Synchronized)]
			add {
				m_ChangedEvent += value;
			}
			[MethodImpl (MethodImplOptions.Synchronized)]
			remove {
				m_ChangedEvent -= value;
			}
		}

		//AudioExport
		/// <summary>
		/// Utility method to normalize string so that ODBC accepts it in a static query. IF the query uses jokers (mainly '*') then you must call NormalizedForStaticLikeQuery instead.
		/// </summary>
		public static string NormalizedForQuery (string expression)
		{
			// Doubles each single quote so the value can sit inside '...' in a DataTable filter
			// expression; for example Rock'n becomes Rock''n.
			string result = expression.Replace ("'", "''");
			return result;
		}

		//AudioExport
		/// <summary>
		/// Utility method to normalize string so that ODBC accepts it in a LIKE static query. To test for exact equality using LIKE, use NormalizedForQuery.
		/// </summary>
		public static string NormalizedForLikeQuery (string expression)
		{
			// Also wraps '[' in brackets so a LIKE pattern matches it literally; for example a[1]
			// becomes a[[]1].
			string result = expression.Replace ("'", "''").Replace ("[", "[[]");
			return result;
		}

		//AudioExport
		private void CreateDataSet ()
		{
			m_dataset = new DataSet ("MusicRepository");
			// The serializer receives the DataSet before the tables are added; tables are added
			// only to m_dataset.
			m_serializer.DataSet = m_dataset;
			AddTrackTable ();
			AddPlaylistTable ();
			AddRadioTable ();
			// The library table is created only here, never in ResetDataSet, which is why Clear
			// keeps it.
			AddLibraryTable ();
		}

		//AudioExport
		private void ResetDataSet ()
		{
			// The audio tables are removed and recreated instead of emptied, which also restarts
			// their auto-increment keys.
			m_dataset.Tables.Remove (TrackTable);
			m_dataset.Tables.Remove (PlaylistTable);
			m_dataset.Tables.Remove (RadioTable);
			AddTrackTable ();
			AddPlaylistTable ();
			AddRadioTable ();
		}

		//AudioExport
		private void RaiseChanged (object sender, EventArgs e)
		{
			// With no subscribers there is nothing to invoke.
			if (m_ChangedEvent == null)
				return;
			m_ChangedEvent (sender, e);
		}

		//AudioExport
		private void CreateCache ()
		{
			Log.MethodEntry ();
			// Starts with empty caches; each Get method fills its cache lazily from rows as they
			// are selected.
			m_trackCache = new MusicTrackCollection ();
			m_albumCache = new MusicAlbumCollection ();
			m_uniqueAlbumCache = new MusicAlbumCollection ();
			m_artistCache = new MusicArtistCollection ();
			m_genreCache = new MusicGenreCollection ();
			m_playlistCache = new MusicPlaylistCollection ();
			m_radioCache = new RadioCollection ();
			Log.MethodExit ();
		}

		//AudioExport
		/// <summary>
		/// The table contains tracks.
		/// Tracks have the following properties
		/// Key : unique sequential id (automatically handled by this code).
		/// Name : In ID3 parlance, this is the track Name.
		/// Album 
		/// Artist 
		/// Genre
		/// Url
		/// Type : The type of the track. Is this an mp3, a wma or an aac ?
		/// BitRate : the BitRate of the track (in kbps).
		/// TrackNumber : If the track belongs to a list of tracks (CD or Playlist), then this is its track number in the list.
		/// Source : The source ids to which this track belongs, separated by ';'.
		/// LicenceUrl : Source provided url pointing to protected track licence acquisition. Used when track is transfered to mtp device.
		/// </summary>
		private const string TrackTableName = "MusicTrack";
		public const string TrackKeyPropertyName = "Key";
		public const string TrackNamePropertyName = "Name";
		public const string TrackAlbumPropertyName = "Album";
		public const string TrackArtistPropertyName = "Artist";
		public const string TrackGenrePropertyName = "Genre";
		public const string TrackTimePropertyName = "Time";
		public const string TrackUrlPropertyName = "Url";
		public const string TrackTypePropertyName = "Type";
		public const string TrackBitRatePropertyName = "BitRate";
		public const string TrackNumberPropertyName = "TrackNumber";
		public const string TrackSourcePropertyName = "Source";
		public const string TrackLicenceUrlPropertyName = "LicenceUrl";
		public const string AlbumAlbumPropertyName = "Album";
		public const string AlbumArtistPropertyName = "Artist";
		public const string ArtistArtistPropertyName = "Artist";
		public const string GenreGenrePropertyName = "Genre";

		//AudioExport
		private DataTable TrackTable {
			get {
				return m_dataset.Tables [TrackTableName];
			}
		}

		private void AddTrackTable ()
		{
			DataTable trackTable = m_dataset.Tables.Add (TrackTableName);
			// The Key column is an int primary key, so AddColumn also makes it auto-increment.
			AddColumn (typeof(int), TrackKeyPropertyName, true, false, false, true, MappingType.Attribute, trackTable);
			AddColumn (typeof(string), TrackNamePropertyName, false, false, false, false, MappingType.Attribute, trackTable);
			AddColumn (typeof(string), TrackAlbumPropertyName, false, false, true, false, MappingType.Attribute, trackTable);
			AddColumn (typeof(string), TrackArtistPropertyName, false, false, true, false, MappingType.Attribute, trackTable);
			AddColumn (typeof(string), TrackGenrePropertyName, false, false, true, false, MappingType.Attribute, trackTable);
			AddColumn (typeof(int), TrackTimePropertyName, false, false, true, false, MappingType.Attribute, trackTable);
			AddColumn (typeof(string), TrackUrlPropertyName, false, false, true, false, MappingType.Attribute, trackTable);
			AddColumn (typeof(string), TrackTypePropertyName, false, false, true, false, MappingType.Attribute, trackTable);
			AddColumn (typeof(int), TrackBitRatePropertyName, false, false, true, false, MappingType.Attribute, trackTable);
			// TrackNumber is stored as a string, unlike Time and BitRate, which are ints.
			AddColumn (typeof(string), TrackNumberPropertyName, false, false, true, false, MappingType.Attribute, trackTable);
			// Source is non-nullable because the source scans split it as a string.
			AddColumn (typeof(string), TrackSourcePropertyName, false, false, false, false, MappingType.Attribute, trackTable);
			AddColumn (typeof(string), TrackLicenceUrlPropertyName, false, false, true, false, MappingType.Attribute, trackTable);
		}

		private IMusicTrack CreateTrack (DataRow row)
		{
			string source = row [TrackSourcePropertyName] as string;
			// Trailing separators are stripped before the object is built, so "a;b;" yields "a;b".
			source = source.TrimEnd (';');

			// The arguments follow the MusicTrack.Create signature; Time and BitRate are unboxed
			// as ints.
			return MusicTrack.Create ((int)row [TrackKeyPropertyName], row [TrackNamePropertyName] as string, row [TrackAlbumPropertyName] as string, row [TrackArtistPropertyName] as string, row [TrackGenrePropertyName] as string, (int)row [TrackTimePropertyName], row [TrackUrlPropertyName] as string, row [TrackTypePropertyName] as string, (int)row [TrackBitRatePropertyName], row [TrackNumberPropertyName] as string, source, row [TrackLicenceUrlPropertyName] as string);
		}

		private DataRow[] SafeSelectTrackTable (string query)
		{
			try {
				m_datasetLock.BeginRead ();
				// Select returns a snapshot array of rows, so the lock is held only while the
				// array is built.
				return TrackTable.Select (query);
			} finally {
				m_datasetLock.EndRead ();
			}
		}

		private IMusicTrack GetTrack (DataRow row)
		{
			IMusicTrack result;
			try {
				m_cachesLock.BeginRead ();
				// The cache is looked up by the row's key under the read lock, and that lock is
				// released before any object is built.
				result = m_trackCache.Find ((int)row [TrackKeyPropertyName]);
			} finally {
				m_cachesLock.EndRead ();
			}

			if (result != null) {
				return result;
			}
			// On a miss the object is built from the row outside any lock, then inserted under the
			// write lock, so later calls with the same key get this instance.
			result = CreateTrack (row);
			try {
				m_cachesLock.BeginWrite ();
				m_trackCache.Add (result);
			} finally {
				m_cachesLock.EndWrite ();
			}
			return result;
		}

		private IMusicAlbumCollection GetUniqueAlbums (IMusicAlbumCollection albums)
		{
			Hashtable uniqueAlbums = new Hashtable ();
			foreach (IMusicAlbum album in albums) {
				// Albums are cloned so changing the artist below does not alter the cached
				// instances returned by GetAlbum.
				IMusicAlbum tmpAlbum = album.Clone () as IMusicAlbum;
				IMusicAlbum existingAlbum = uniqueAlbums [tmpAlbum.Album] as IMusicAlbum;
				if (existingAlbum != null) {
					// A second album with the same title turns the kept entry into a
					// various-artists album; for example ("Hits", A) and ("Hits", B) become one
					// "Hits" with Resources.VariousArtists.
					existingAlbum.Artist = Resources.VariousArtists;
				} else {
					uniqueAlbums.Add (tmpAlbum.Album, tmpAlbum);
				}
			}
			IMusicAlbumCollection result = new MusicAlbumCollection ();
			// Hashtable values come back in no particular order; callers sort the result.
			foreach (IMusicAlbum album in uniqueAlbums.Values) {
				result.Add (album);
			}
			return result;
		}

		private IMusicAlbum CreateAlbum (DataRow row)
		{
			return new MusicAlbum (row [TrackAlbumPropertyName] as string, row [TrackArtistPropertyName] as string);
		}

		private IMusicAlbum GetAlbum (DataRow row)
		{
			IMusicAlbum result;
			try {
				m_cachesLock.BeginRead ();
				// Albums are cached by the pair of album title and artist, so the same title by
				// two artists gives two cache entries.
				result = m_albumCache.Find (row [TrackAlbumPropertyName] as string, row [TrackArtistPropertyName] as string);
			} finally {
				m_cachesLock.EndRead ();
			}

			if (result != null) {
				return result;
			}
			result = CreateAlbum (row);
			try {
				m_cachesLock.BeginWrite ();
				m_albumCache.Add (result);
			} finally {
				m_cachesLock.EndWrite ();
			}
			return result;
		}

		private IMusicArtist CreateArtist (DataRow row)
		{
			return new MusicArtist (row [TrackArtistPropertyName] as string);
		}

		private IMusicArtist GetArtist (DataRow row)
		{
			IMusicArtist result;
			try {
				m_cachesLock.BeginRead ();
				// Artists are cached by artist name; a null artist cell comes back as null through
				// the 'as string' cast.
				result = m_artistCache.Find (row [TrackArtistPropertyName] as string);
			} finally {
				m_cachesLock.EndRead ();
			}

			if (result != null) {
				return result;
			}
			result = CreateArtist (row);
			try {
				m_cachesLock.BeginWrite ();
				m_artistCache.Add (result);
			} finally {
				m_cachesLock.EndWrite ();
			}
			return result;
		}

		private IMusicGenre CreateGenre (DataRow row)
		{
			return new MusicGenre (row [TrackGenrePropertyName] as string);
		}

		private IMusicGenre GetGenre (DataRow row)
		{
			IMusicGenre result;
			try {
				m_cachesLock.BeginRead ();
				// Genres are cached by the genre string, one object per distinct value.
				result = m_genreCache.Find (row [TrackGenrePropertyName] as string);
			} finally {
				m_cachesLock.EndRead ();
			}

			if (result != null) {
				return result;
			}
			result = CreateGenre (row);
			try {
				m_cachesLock.BeginWrite ();
				m_genreCache.Add (result);
			} finally {
				m_cachesLock.EndWrite ();
			}
			return result;
		}

		/// <summary>
		/// The table contains playlists.
		/// Playlists have the following properties
		/// Key : unique sequential id (automatically handled by this code).
		/// Name : Name of the playlist.
		/// Source : The source to which this playlist belongs.
		/// Tracks : The tracks that are part of this playlist. ';' delimited the keys of the tracks. <see cref="ConsolidateTracks"/>
		/// </summary>
		private const string PlaylistTableName = "MusicPlaylist";
		public const string PlaylistkKeyPropertyName = "Key";
		public const string PlaylistNamePropertyName = "Name";
		public const string PlaylistSourcePropertyName = "Source";
		public const string PlaylistTracksPropertyName = "Tracks";

		private DataTable PlaylistTable {
			get {
				return m_dataset.Tables [PlaylistTableName];
			}
		}

		private void AddPlaylistTable ()
		{
			// The table is added first and then fetched again by name through PlaylistTable for
			// each column.
			m_dataset.Tables.Add (PlaylistTableName);
			AddColumn (typeof(int), PlaylistkKeyPropertyName, true, false, false, true, MappingType.Attribute, PlaylistTable);
			AddColumn (typeof(string), PlaylistNamePropertyName, false, false, false, false, MappingType.Attribute, PlaylistTable);
			AddColumn (typeof(string), PlaylistSourcePropertyName, false, false, false, false, MappingType.Attribute, PlaylistTable);
			// Tracks is written as an XML element rather than an attribute and may be null.
			AddColumn (typeof(string), PlaylistTracksPropertyName, false, false, true, false, MappingType.Element, PlaylistTable);
		}

		private int[] ConsolidateTracks (IMusicPlaylist playlist)
		{
			TimeAccumulator timer = new TimeAccumulator ();

			ArrayList keysAsArray = new ArrayList ();
			for (int i = 0; i < playlist.Tracks.Count; i++) {
				IMusicTrack track = playlist.Tracks [i];
				timer.Start ("SelectInLoop");
				// One filter query per track on the Url column, so cost grows with playlist size
				// times track count.
				DataRow[] rows = TrackTable.Select (string.Format ("Url = '{0}'", NormalizedForQuery (track.Url)));
				timer.Stop ("SelectInLoop");

				if (rows.Length != 0) {
					//We have found the track, so we set its key to the existing one.
					track.Key = (int)rows [0] [TrackKeyPropertyName];
					timer.Start ("AddKeyToArray");
					keysAsArray.Add (track.Key);
					timer.Stop ("AddKeyToArray");
				}
			}
			// For example tracks with Urls A (key 5), B (not stored) and C (key 9) give [5, 9].
			int[] trackKeys = keysAsArray.ToArray (typeof(int)) as int[];

			return trackKeys;
		}

		private string DumpKeys (int[] keys)
		{
			StringBuilder result = new StringBuilder ();
			// A leading ';' plus one after every key gives ";5;9;" for [5, 9] and ";" for an empty
			// list, which the LIKE query for playlists containing a track relies on.
			result.Append (';');
			foreach (int key in keys) {
				result.AppendFormat ("{0}{1}", key, ';');
			}
			return result.ToString ();
		}

		private IMusicPlaylist CreatePlaylist (DataRow row)
		{
			// The repository itself is passed in along with the raw ';'-delimited key string from
			// the row.
			return MusicPlaylist.Create (this, (int)row [PlaylistkKeyPropertyName], row [PlaylistNamePropertyName] as string, row [PlaylistSourcePropertyName] as string, row [PlaylistTracksPropertyName] as string);
		}

		private DataRow[] SafeSelectPlaylistTable (string query)
		{
			try {
				m_datasetLock.BeginRead ();
				return PlaylistTable.Select (query);
			} finally {
				m_datasetLock.EndRead ();
			}
		}

		private IMusicPlaylist GetPlaylist (DataRow row)
		{
			IMusicPlaylist result;
			try {
				m_cachesLock.BeginRead ();
				// Playlists are cached by key like tracks; InvalidateCache(IMusicPlaylist) is the
				// way to drop one.
				result = m_playlistCache.Find ((int)row [PlaylistkKeyPropertyName]);
			} finally {
				m_cachesLock.EndRead ();
			}

			if (result != null) {
				return result;
			}
			// Built outside the lock and then inserted under the write lock, as in GetTrack.
			result = CreatePlaylist (row);
			try {
				m_cachesLock.BeginWrite ();
				m_playlistCache.Add (result);
			} finally {
				m_cachesLock.EndWrite ();
			}
			return result;
		}

		/// <summary>
		/// The table contains radios.
		/// Radios have the following properties
		/// Key : unique sequential id (automatically handled by this code).
		/// Name : name of the radio. usually encoded by the radio station owner.
		/// Genre : genre of the radio. usually encoded by the radio station owner.
		/// Url : url of the source radio to which this radio is linked to.
		/// Source : id of the source radio to which this radio is linked.
		/// </summary>
		private const string RadioTableName = "Radio";
		public const string RadioKeyPropertyName = "Key";
		public const string RadioNamePropertyName = "Name";
		public const string RadioGenrePropertyName = "Genre";
		public const string RadioUrlPropertyName = "Url";
		public const string RadioSourcePropertyName = "Source";

		private DataTable RadioTable {
			get {
				return m_dataset.Tables [RadioTableName];
			}
		}

		private void AddRadioTable ()
		{
			m_dataset.Tables.Add (RadioTableName);
			// Int key column made auto-increment through AddColumn, matching the other two audio
			// tables.
			AddColumn (typeof(int), RadioKeyPropertyName, true, false, false, true, MappingType.Attribute, RadioTable);
			AddColumn (typeof(string), RadioNamePropertyName, false, false, false, false, MappingType.Attribute, RadioTable);
			AddColumn (typeof(string), RadioGenrePropertyName, false, false, true, false, MappingType.Attribute, RadioTable);
			// Url and Source are required; only Genre may be null.
			AddColumn (typeof(string), RadioUrlPropertyName, false, false, false, false, MappingType.Attribute, RadioTable);
			AddColumn (typeof(string), RadioSourcePropertyName, false, false, false, false, MappingType.Attribute, RadioTable);
		}

		private IRadio CreateRadio (DataRow row)
		{
			return Radio.Create ((int)row [RadioKeyPropertyName], row [RadioNamePropertyName] as string, row [RadioGenrePropertyName] as string, row [RadioUrlPropertyName] as string, row [RadioSourcePropertyName] as string);
		}

		private DataRow[] SafeSelectRadioTable (string query)
		{
			try {
				m_datasetLock.BeginRead ();
				return RadioTable.Select (query);
			} finally {
				m_datasetLock.EndRead ();
			}
		}

		private IRadio GetRadio (DataRow row)
		{
			IRadio result;
			try {
				m_cachesLock.BeginRead ();
				// Radios are cached by key, following the same read-then-insert pattern as tracks
				// and playlists.
				result = m_radioCache.Find ((int)row [RadioKeyPropertyName]);
			} finally {
				m_cachesLock.EndRead ();
			}

			if (result != null) {
				return result;
			}
			result = CreateRadio (row);
			try {
				m_cachesLock.BeginWrite ();
				m_radioCache.Add (result);
			} finally {
				m_cachesLock.EndWrite ();
			}
			return result;
		}

		/// <summary>
		/// "Library" table carries key/value couples that are not meant to be audio in nature (these are not collections of tracks). 
		/// This table is known as the "System" table.
		/// </summary>
		//SystemExport
		private DataTable LibraryTable {
			get {
				return m_dataset.Tables [LibraryTableName];
			}
		}

		//SystemExport
		private void AddLibraryTable ()
		{
			m_dataset.Tables.Add (LibraryTableName);
			// The Id is a string primary key, so AddColumn gives it no auto-increment and callers
			// supply the id.
			AddColumn (typeof(string), LibraryIdPropertyName, true, false, false, true, MappingType.Attribute, LibraryTable);
			AddColumn (typeof(DateTime), LibraryAggregationDatePropertyName, false, false, false, false, MappingType.Attribute, LibraryTable);
			// The mode may be null, while the date column may not be.
			AddColumn (typeof(string), LibraryAggregationModePropertyName, false, false, true, false, MappingType.Attribute, LibraryTable);
		}

		//SystemExport
		private DataRow[] SafeSelectLibraryTable (string query)
		{
			try {
				m_datasetLock.BeginRead ();
				// Used by the get and set aggregation methods; the set methods then change rows
				// outside this lock.
				return LibraryTable.Select (query);
			} finally {
				m_datasetLock.EndRead ();
			}
		}

		/// <summary>
		/// This method simplifies column creation since we have very similar columns : pk and increment, nullable column etc.
		/// </summary>
		//GeneralUsage
		private DataColumn AddColumn (Type type, string name, bool primaryKey, bool readOnly, bool allowDBNull, bool unique, MappingType mappingType, DataTable table)
		{
			DataColumn column = new DataColumn ();
			column.DataType = type;
			column.ColumnName = name;
			column.ReadOnly = readOnly;
			column.AllowDBNull = allowDBNull;
			column.Unique = unique;
			column.ColumnMapping = mappingType;
			// The column is added to the table before it is made the primary key, since PrimaryKey
			// may only name columns of that table.
			table.Columns.Add (column);

			if (primaryKey) {
				table.PrimaryKey = new DataColumn[] { column };
				// Only int key columns auto-increment; a string key such as the library Id must be
				// given by the caller.
				column.AutoIncrement = column.DataType.Equals (typeof(int));
			}
			return column;
		}
	}
}
