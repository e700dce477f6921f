using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using Calbelia.Diagnostics.Log;
using Calbelia;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.Diagnostics.DesignByContract;


namespace Calbelia.StreamPoint.Source.Music.Applications.iTunes
{
	/// <summary>
	/// Reads one exported library file and builds tracks, playlists and radios from it. Each getter
	/// reloads the file, and the playlist step reuses tracks cached by an earlier Tracks call.
	/// </summary>
	public class iTunesLibrarySerializer : ICancelable
    {
        #region Variables
        private const int DefaultTrackNumber = 1;
        private const int DefaultTotalTime = 1;
        private const int DefaultBitRate = 128000;
        /// <summary>
        /// The library file path. The constructor requires it to be non-empty.
        /// </summary>
        private string m_path = null;
        /// <summary>
        /// Playlists with exactly this name are never exported, and are never used as a radio's
        /// name.
        /// </summary>
        private string m_privatePlaylistName = null;
        private XmlDocument m_xmlDocument = null;
        /// <summary>
        /// Maps the "Track ID" text to the IMusicTrack built from it. Only Reset clears it, so
        /// entries carry over between calls.
        /// </summary>
        private Hashtable m_trackCache = null;
        private bool m_cancelRequested = false;
        [NonSerialized] private static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();
 		#endregion

		#region Construction

		public iTunesLibrarySerializer(string path, string privatePlaylistName)
		{			
			Require.IsNotEmpty(path);
			Require.IsNotEmpty(privatePlaylistName);

			m_path = path;
			m_privatePlaylistName = privatePlaylistName;
			m_xmlDocument = new XmlDocument();
			m_trackCache = new Hashtable();
			m_cancelRequested = false;
		}

		#endregion

		#region ICancelable

		public virtual bool CancelRequested
		{
			set{m_cancelRequested = value;}
		}

		protected void CheckCancellation()
		{
			// Polled once per node. A cancel therefore stops the work between items, never in the
			// middle of one.
			if(m_cancelRequested)
			{
				Log.Info("CheckCancellation {0}", m_cancelRequested);
				// The exception leaves the getter, so the caller gets no partial collection.
				throw new Calbelia.OperationCanceledException("FileSystemSerializer");
			}

			return;
		}

		#endregion
	
		/// <summary>
		/// Remove from the encoded URI the leading "file://localhost" in some cases
		/// and pass it through a conversion to replace URI escaped values with their
		/// localized characters.
		/// </summary>
		/// <param name="location">The URL of the location</param>
		/// <returns>An decoded URI representation of the location</returns>
		public static string DecodePath(string location)
		{
			// This translation doesn't seem to be needed to have XmlDocument reading nodes
			// but if we want to force file existence checking, we need a decoded URI
			Uri uri = new Uri(location, false);
			string path = uri.LocalPath;
			// A volume separator means a drive-letter path, where the host shows up as a UNC
			// prefix instead of a bare segment.
			bool containsVolumeSeparator = path.IndexOf(Path.VolumeSeparatorChar)!=-1;
			// For example, "\\localhost\C:\Music\a.mp3" becomes "C:\Music\a.mp3".
			string cleanpath = path.Replace(containsVolumeSeparator?"\\\\localhost\\":"localhost\\", string.Empty);
			return cleanpath;
		}

		/// <summary>
		/// Convert special characters in a file name to URL-encoded.
		/// </summary>
		/// <param name="location">File location</param>
		/// <returns>URL-encoded represenation of the location</returns>
		public static string DecodeUrl(string location)
		{
			Uri uri = new Uri(location, false);
			
            return uri.ToString();
		}
		
		/// <summary>
		/// Would check the last modified time of the file pointed by the path
		/// against a stored version, to prevent to reload file data that has not changed.
		/// At each launch of the profiler, an iTunes XML file is XSLTed which implies
		/// the XSLT engine creates a temporary file for output. Each time, the last modified
		/// has a new value. So we can't optimize this for now.
		/// </summary>
		/// <param name="path">The path to the source of the serialization</param>
		/// <returns>Alwaus yielding true </returns>
		public bool ChangedFrom(string path)
		{
			return true;
		}

		/// <summary>
		/// Reset the internal track cache used during playlist parsing.
		/// </summary>
		public void Reset()
		{
			m_trackCache.Clear();
		}

		/// <summary>
		/// Loads the Library Musical Collection from an iTunes library
		/// </summary>
		public IMusicTrackCollection Tracks
		{
			get
			{
				// Each enumeration clears the flag first, so a cancel requested before this call
				// has no effect.
				m_cancelRequested = false;
				IMusicTrackCollection collection = new MusicTrackCollection();

				if(!File.Exists(m_path))
				{
					Log.Warning(string.Format("Could not find file {0}", m_path));
					return collection;
				}

				LoadFile();

				// The selector looks complicated but is needed because the key/following-sibling:dict
				// may appear elsewhere or separated by annotations
				//
				XmlNodeList dictTrackList = m_xmlDocument.SelectNodes("plist/dict/key[.='Tracks']/following-sibling::dict/key/following-sibling::dict");
				
				foreach(XmlNode node in dictTrackList)
				{
					CheckCancellation();

					IMusicTrack track = CreateTrack(node);
					if(track != null)
					{
						XmlNode trackIDNode = node.SelectSingleNode("key[.='Track ID']/following-sibling::integer");
						string trackID = (trackIDNode==null?string.Empty:trackIDNode.InnerText);
						// Tracks without a "Track ID" all share the empty key, and the last one
						// wins. A later Playlists call reads this cache before searching the XML.
						m_trackCache[trackID] = track;

						collection.Add(track);
					}
				}
				
				return collection;
			}
		}

		/// <summary>
		/// Load Playlists from the music database
		/// </summary>
		public IMusicPlaylistCollection Playlists
		{
			get
			{
				m_cancelRequested = false;
				IMusicPlaylistCollection collection = new MusicPlaylistCollection();

				if(!File.Exists(m_path))
				{
					Log.Warning(string.Format("Could not find file {0}", m_path));
					return collection;
				}

				LoadFile();

				XmlNodeList dictPlaylistList = m_xmlDocument.SelectNodes("plist/dict/key[.='Playlists']/following-sibling::array/dict");
				
				foreach(XmlNode node in dictPlaylistList)
				{
					CheckCancellation();

					IMusicPlaylist playlist = CreatePlaylist(node);
					if(playlist!=null)
					{
						IMusicTrackCollection tracks = CreateTracksForPlaylist(node);
						// A playlist with no tracks that resolve to files is left out. AddUnique
						// keeps duplicates out of the result.
						if(tracks.Count != 0)
						{
							playlist.Tracks.AddRange(tracks);
							collection.AddUnique(playlist);
						}
					}
				}

				return collection;
			}
		}

		/// <summary>
		/// Iterates through the Tracks section of the iTunes library, 
		/// then searches through Playlist sections to determine a 
		/// radio's playlist.
		/// </summary>
		public IRadioCollection Radios
		{
			get
			{
				// As in Tracks, each enumeration starts with a cleared cancel flag.
				m_cancelRequested = false;
				IRadioCollection collection = new RadioCollection();

				if(!File.Exists(m_path))
				{
					Log.Warning(string.Format("Could not find file {0}", m_path));
					return collection;
				}

				LoadFile();

				// The selector looks complicated but is needed because the key/following-sibling:dict
				// may appear elsewhere or separated by annotations
				//
				XmlNodeList dictTrackList = m_xmlDocument.SelectNodes("plist/dict/key[.='Tracks']/following-sibling::dict/key/following-sibling::dict");
				
				foreach(XmlNode node in dictTrackList)
				{
					CheckCancellation();

					IRadio track = CreateRadio(node);
					if(track != null)
					{
						XmlNode trackIDNode = node.SelectSingleNode("key[.='Track ID']/following-sibling::integer");
						string trackID = (trackIDNode==null?string.Empty:trackIDNode.InnerText);
						
                        // The playlist name won't be properly set (except for a private playlist maybe) 
                        // since playlist data are not loaded at the time the radios are created.
                        // => Update the radio name now we have all the playlists
                        string radioPlaylistName = GetNameofFirstPlaylistContainingOnlyRadio(trackID);
                        // Without a single-item playlist, the radio keeps the name stored in its
                        // track entry.
                        if (radioPlaylistName != null)
                        {
                            track.Name = radioPlaylistName;
                        }

						collection.Add(track);
					}
				}

				return collection;
			}
		}

		/// <summary>
		/// Load an iTunes Library
		/// </summary>
		private void LoadFile()
		{
			StreamReader reader = new StreamReader(m_path, Encoding.UTF8);
			reader.Close();
			// With no resolver, external references such as the plist DOCTYPE are not fetched
			// while loading.
			m_xmlDocument.XmlResolver = null;
			m_xmlDocument.Load(m_path);
		}

		private IMusicTrack CreateTrack(XmlNode node)
		{
			XmlNode trackType = node.SelectSingleNode("key[.='Track Type']/following-sibling::string");
			// Only local file entries become tracks. URL entries are handled by CreateRadio, and
			// other types are skipped.
			if(trackType==null || trackType.InnerText!="File")
			{
				return null;
			}

			// Decode the encoded URI to use the plain local representation
			XmlNode locationNode = node.SelectSingleNode("key[.='Location']/following-sibling::string");
			string location = (locationNode==null?string.Empty:locationNode.InnerText);
			location = (location.Length == 0 ? location : DecodePath(location));

			// A missing file is only logged. The track is still created, so a library on a drive
			// that is not present still lists its tracks.
			if(!File.Exists(location))
			{
				Log.Warning(string.Format("Could not find track file {0}", location));
			}

			// Extract other track data from the track section of the library (dict/key/following-sibling::dict)

			locationNode = node.SelectSingleNode("key[.='Name']/following-sibling::string");
			string name = (locationNode==null?string.Empty:locationNode.InnerText);

			locationNode = node.SelectSingleNode("key[.='Album']/following-sibling::string");
			string album = (locationNode==null?string.Empty:locationNode.InnerText);

			locationNode = node.SelectSingleNode("key[.='Artist']/following-sibling::string");
			string artist = (locationNode==null?string.Empty:locationNode.InnerText);

			locationNode = node.SelectSingleNode("key[.='Genre']/following-sibling::string");
			string genre = (locationNode==null?string.Empty:locationNode.InnerText);

			locationNode = node.SelectSingleNode("key[.='Total Time']/following-sibling::integer");
			string totalTime = (locationNode==null?string.Empty:locationNode.InnerText);

			locationNode = node.SelectSingleNode("key[.='Bit Rate']/following-sibling::integer");
			string bitRate = (locationNode==null?string.Empty:locationNode.InnerText);

            locationNode = node.SelectSingleNode("key[.='Track Number']/following-sibling::integer");
            string trackNumber = (locationNode == null ? string.Empty : locationNode.InnerText);

            IMusicTrack track = MusicTrack.Create(
				name,
				album,
				artist,
				genre,
				GetInt(totalTime, DefaultTotalTime)/1000, // in msec => sec
				location,
				Path.GetExtension(location).Trim(new char[]{'.'}),
				GetInt(bitRate, DefaultBitRate),
                ParseTrackNumber(trackNumber, DefaultTrackNumber).ToString("000"),
                "iTunes",
                       null);
            

			return track;
		}

        private IRadio CreateRadio(XmlNode node)
        {
            XmlNode trackType = node.SelectSingleNode("key[.='Track Type']/following-sibling::string");
            // Only "URL" entries are radio stations. Their Location is kept as it is and is not
            // decoded as a file path.
            if (trackType == null || trackType.InnerText != "URL")
            {
                return null;
            }


            // Extract other track data from the track section of the library (dict/key/following-sibling::dict)

            XmlNode locationNode = node.SelectSingleNode("key[.='Name']/following-sibling::string");
            string name = (locationNode == null ? string.Empty : locationNode.InnerText);

            locationNode = node.SelectSingleNode("key[.='Genre']/following-sibling::string");
            string genre = (locationNode == null ? string.Empty : locationNode.InnerText);
            
            locationNode = node.SelectSingleNode("key[.='Location']/following-sibling::string");
            string location = (locationNode == null ? string.Empty : locationNode.InnerText);
            
            
            
            IRadio track = Radio.Create(
                name,
                genre,
                location,
                "iTunes");

            return track;
        }

        private IMusicPlaylist CreatePlaylist(XmlNode node)
		{
            // The master playlist holds the whole library, so it is skipped.
            XmlNode masterPlaylistNode = node.SelectSingleNode("key[.='Master']/following-sibling::true");
            bool isMaster = (masterPlaylistNode != null);

            if (isMaster)
			{
				return null;
            }

            XmlNode playlistNameNode = node.SelectSingleNode("key[.='Name']/following-sibling::string");
            string name = (playlistNameNode == null ? string.Empty : playlistNameNode.InnerText);

            // An exact, case-sensitive match on the name hides the private playlist.
            if(name == m_privatePlaylistName)
            {
                return null;
            }
            
			return MusicPlaylist.Create(null, name, "iTunes", string.Empty);
		}

		/// <summary>
		/// Resolves the "Playlist Items" track IDs to tracks, in playlist order. The cache is used
		/// first, then the Tracks dictionary.
		/// </summary>
		private IMusicTrackCollection CreateTracksForPlaylist(XmlNode node)
		{
			IMusicTrackCollection collection = new MusicTrackCollection();

			// Track pointers are tucked inside an "array dict" structure 
			XmlNodeList playlistItemList = node.SelectNodes("key[.='Playlist Items']/following-sibling::array/dict");

			foreach(XmlNode playlistItem in playlistItemList)
			{
				XmlNode trackIDNode = playlistItem.SelectSingleNode("key[.='Track ID']/following-sibling::integer");
				string trackID = (trackIDNode==null?string.Empty:trackIDNode.InnerText);				

				// As soon as we've already loaded the track used by the playlist, we get it from the cache                                
                IMusicTrack track = m_trackCache[trackID] as IMusicTrack;										
				if(track==null)
				{					
					// Building a statue where we clip the library to get only the information we need is useless
					// since the looking for it keeps costing time
					//
					string xPathString = string.Format("plist/dict/key[.='Tracks']/following-sibling::dict/key[.='{0}']/following-sibling::dict", trackID);
					XmlNode pointer = m_xmlDocument.SelectSingleNode(xPathString);
					if(pointer==null)
					{
						// An ID with no matching entry is skipped, and the rest of the playlist
						// still loads.
						continue;
					}

					// Tracks found here are not added to the cache. A non-file entry gives null
					// and is skipped below.
					track = CreateTrack(pointer);
				}
				
				if(track!=null)
				{
					collection.Add(track);
				}
			}

			return collection;
		}

		/// <summary>
		/// Accepts "n" or "n/total". Callers pass an empty string, never null, when the value is
		/// absent.
		/// </summary>
		private int ParseTrackNumber(string trackNumber, int defaultTrackNumber)
		{
			int pos = trackNumber.IndexOf('/');
			string number = (pos==-1?trackNumber:trackNumber.Substring(0, pos));
			
			if((number == null) || (number.Length == 0))
			{
				return defaultTrackNumber;
			}

			return GetInt(number, defaultTrackNumber);
		}

		private int GetInt(string input, int defaultValue)
		{
			int stime = defaultValue;
			try
			{
				// A non-numeric or out-of-range value throws, and the default is kept instead.
				stime = Convert.ToInt32(input);
			}
			catch{}
			
			return stime;
		}

        /// <summary>
        /// Returns the name of the first playlist whose only item is this track, or null when there
        /// is none or that playlist is the private one.
        /// </summary>
        private string GetNameofFirstPlaylistContainingOnlyRadio(string trackId)
        {            
            // Determine parent playlist for track
            XmlNodeList parentNodeList = m_xmlDocument.SelectNodes((string.Format("plist/dict/key[.='Playlists']/following-sibling::array/dict/key[.='Playlist Items']/following-sibling::array[count(dict)=1]/dict/key[.='Track ID']/following-sibling::integer[.='{0}']", trackId)));
            if (parentNodeList.Count == 0)
            {
                // Track is not present in any monoitem playlist
                return null;
            }

            if (parentNodeList.Count > 1)
            {
                // Even if this is a valid library state, we are only concerned with the first
                // monoitem playlist (we can't have a track as name for a playlist).
                Log.Warning("Radio with trackId {0} is present in several monoitem playlists", trackId);
            }

            // From the matched integer, the path climbs to the item dict, then to the items array,
            // then to the playlist dict that holds the Name.
            XmlNode playlistNameNode = parentNodeList[0].SelectSingleNode("../../../key[.='Name']/following-sibling::string");
            if (playlistNameNode == null)
            {
                return null;
            }

            Console.WriteLine(playlistNameNode.InnerText);

            string name = playlistNameNode.InnerText;
            if (name == m_privatePlaylistName)
            {
                return null;
            }


            return name;
        }
    }
}
