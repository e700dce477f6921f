/*
 * Reads the Windows Media Player library through a lazily created COM player object and turns its
 * media into tracks, playlists and radios. Each of the three collection properties first ensures
 * the COM object exists, then walks the native collections, calling CheckCancellation before each
 * item so a long read can be cancelled. Items that fail to convert are logged and skipped instead
 * of aborting the whole read. Tracks are cached by source URL so the same file yields one shared
 * track object. The library database file is watched for changes while aggregation mode is
 * Immediate, and its write time decides whether re-aggregation is needed.
 */
using System;
using System.Collections;
using System.IO;
using Calbelia.IO;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Core;
using Environment = Calbelia.Core.Environment;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
   /// <summary>
   /// Represents the windows Media Player music applications part of type library.
   /// </summary>
   public class WMPLibrary: MusicLibraryBase, IMusicLibrary, ICancelable
   {
      private const char PlaylistNameFilterSeparator = ';';

      /// <summary>
      /// WMPLibrary constructor.
      /// </summary>
      /// <param name="parent">The parent of this library.</param>
      /// <param name="configuration">The library configuration.</param>
      /// <param name="music">The owner music.</param>
      public WMPLibrary(
         IMusicApplication parent,
         ILibraryConfiguration configuration,
         IMusic music)
         : base(parent, configuration, MusicApplicationIds.WMP, music)
      {
         // Sets up the database watcher on the database path found at construction time and
         // creates the track cache that ConvertTrack relies on.
         Initialize();
      }

      /// <summary>
      /// The COM object is released on both paths, including finalization, while the watcher is
      /// only stopped and disposed on an explicit dispose.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         Log.Info(string.Format("{0}.Dispose({1}), {2}", GetType().FullName, disposing, Id));

         try
         {
            if (disposing)
            {
               EndWatchingLibraryDatabase();

               if (m_fileSystemWatcher != null)
               {
                  m_fileSystemWatcher.Dispose();
                  m_fileSystemWatcher = null;
               }
            }

            ReleaseCOM();
         }
         finally
         {
            base.Dispose(disposing);
         }
      }

      protected override void AggregationModeHasChanged(AggregationMode oldMode, AggregationMode newMode)
      {
         base.AggregationModeHasChanged(oldMode, newMode);

         // Watching is always stopped first, so changing from Immediate to Immediate restarts it
         // rather than starting a second watch.
         EndWatchingLibraryDatabase();

         if (newMode == AggregationMode.Immediate)
         {
            StartWatchingLibraryDatabase();
         }
      }

      /// <summary>
      /// Besides the base rule, aggregation is needed when the database was written at or after the
      /// last aggregation; the &gt;= treats an equal timestamp as changed.
      /// </summary>
      protected override bool AggregationNeeded
      {
         get
         {
            if (base.AggregationNeeded)
            {
               return true;
            }

            FileInfo databaseFileInfo = new FileInfo(DatabaseFilePath);

            return databaseFileInfo.LastWriteTime >= LastAggregatedOn;
         }
      }

      /// <summary>
      /// Returns a collection of music tracks.
      /// </summary>
      public override IMusicTrackCollection Tracks
      {
         get
         {
            // The cache is cleared only here, so within one read the all-tracks list and the
            // playlist tracks share the same objects for the same file, but no track survives from
            // an earlier read.
            CreateCOM();
            m_trackCache.Clear();

            IMusicTrackCollection tracks = new MusicTrackCollection();

            // Only media whose MediaType attribute is audio are taken for the all-tracks list;
            // playlist contents are added after it, so a file can appear both here and in a
            // playlist.
            WMPLib.IWMPPlaylist wmpPlayList = m_wmp.mediaCollection.getByAttribute("MediaType", "audio");

            // Tracks in all track list...
            tracks.AddRange(GetTracks(wmpPlayList));

            // Tracks in all regular play lists...
            IMusicPlaylistCollection playLists = Playlists;
            foreach (IMusicPlaylist playList in playLists)
            {
               tracks.AddRange(playList.Tracks);
            }

            return tracks;
         }
      }

      /// <summary>
      /// Converts every medium of a native playlist, dropping those ConvertTrack rejects and
      /// logging any that throw; an empty playlist gives an empty collection.
      /// </summary>
      private IMusicTrackCollection GetTracks(WMPLib.IWMPPlaylist playList)
      {
         IMusicTrackCollection tracks = new MusicTrackCollection();

         // Tracks...
         for (int i = 0; i < playList.count; i++)
         {
            CheckCancellation();

            WMPLib.IWMPMedia media = playList.get_Item(i);

            try
            {
               IMusicTrack track = ConvertTrack(media);
               if (track == null)
               {
                  continue;
               }

               tracks.Add(track);
            }
            catch (Exception e)
            {
               Log.Warning("Failed to process Wmp track {0}, reason {1}", media.sourceURL, e.Message);
            }
         }

         return tracks;
      }

      /// <summary>
      /// Returns a collection of music playlists.
      /// </summary>
      public override IMusicPlaylistCollection Playlists
      {
         get
         {
            CreateCOM();
            IMusicPlaylistCollection playlists = new MusicPlaylistCollection();

            WMPLib.IWMPPlaylistArray wmpPlayLists = m_wmp.playlistCollection.getAll();

            for (int i = 0; i < wmpPlayLists.count; i++)
            {
               CheckCancellation();

               // GetPlaylist returns null when the native item cannot be read, so that index is
               // skipped.
               WMPLib.IWMPPlaylist nativePlaylist = GetPlaylist(wmpPlayLists, i);
               if (nativePlaylist == null) continue;

               try
               {
                  IMusicPlaylist playlist = ConvertPlaylist(nativePlaylist);
                  if (playlist == null)
                  {
                     continue;
                  }

                  IMusicTrackCollection tracks = GetTracks(nativePlaylist);
                  // Playlists left with no convertible tracks are dropped, and AddUnique keeps
                  // duplicates out of the result.
                  if (tracks.Count == 0)
                  {
                     continue;
                  }

                  playlist.Tracks.AddRange(tracks);

                  playlists.AddUnique(playlist);
               }
               catch (Exception e)
               {
                  Log.Warning("Failed to process Wmp playlist {0}, reason {1}", nativePlaylist.name, e.Message);
               }
            }

            return playlists;
         }
      }

      /// <summary>
      /// Returns a collection of radios.
      /// </summary>
      public override IRadioCollection Radios
      {
         get
         {
            CreateCOM();
            RadioCollection radios = new RadioCollection();

            WMPLib.IWMPPlaylistArray wmpPlayLists = m_wmp.playlistCollection.getAll();

            // Radios come from inside playlists: every non-file medium of every playlist is a
            // candidate.
            for (int i = 0; i < wmpPlayLists.count; i++)
            {
               CheckCancellation();

               WMPLib.IWMPPlaylist wmpPlayList = GetPlaylist(wmpPlayLists, i);
               if (wmpPlayList == null) continue;

               for (int j = 0; j < wmpPlayList.count; j++)
               {
                  CheckCancellation();

                  WMPLib.IWMPMedia wmpMedium = wmpPlayList.get_Item(j);

                  try
                  {
                     IRadio radio = ConvertRadio(wmpMedium);
                     if (radio == null)
                     {
                        continue;
                     }

                     // Contains drops a station already found in an earlier playlist, so the first
                     // occurrence wins.
                     if (radios.Contains(radio))
                     {
                        continue;
                     }

                     // When a playlist holds exactly one station, the playlist's name replaces the
                     // medium's name.
                     if (wmpPlayList.count == 1)
                     {
                        // So that we keep the pobulated station name...
                        radio.Name = wmpPlayList.name;
                     }

                     radios.Add(radio);
                  }
                  catch (Exception e)
                  {
                     Log.Warning("Failed to process Wmp radio {0}, reason {1}", wmpMedium.sourceURL, e.Message);
                  }
               }
            }

            return radios;
         }
      }

      /// <summary>
      /// Returns Wmp library database file path.
      /// </summary>
      public static string DatabaseFilePath
      {
         // The directory is created if missing; of the files matching CurrentDataBase*.wmdb, the
         // most recently written is taken, and with >= a tie goes to the later one enumerated.
         // With no match, a path to Unknown.wmdb in that directory is returned, which
         // WMPApplication.Available then finds absent unless such a file exists.
         get
         {
            // The most recently written database file is the current database.
            DirectoryInfo databaseDirectoryInfo = Directory.CreateDirectory(Environment.LocalCurrentUserDataDirectory + @"Microsoft\Media Player\");

            DateTime lastWriteTime = DateTime.MinValue;
            FileInfo currentDatabaseFileInfo = null;
            foreach (FileInfo fileInfo in databaseDirectoryInfo.GetFiles(@"CurrentDataBase*.wmdb"))
            {
               if (fileInfo.LastWriteTime >= lastWriteTime)
               {
                  currentDatabaseFileInfo = fileInfo;
                  
                  lastWriteTime = currentDatabaseFileInfo.LastWriteTime;
               }
            }

            if (currentDatabaseFileInfo == null)
            {
               return PathServices.ForceDirectory(databaseDirectoryInfo.FullName) + "Unknown.wmdb";
            }

            return currentDatabaseFileInfo.FullName;
         }
      }

      private void Initialize()
      {
         InitializeLibraryDatabaseWatcher(DatabaseFilePath);

         m_trackCache = new Hashtable();
      }
      
      /// <summary>
      /// Creates the COM player on first use and keeps it until ReleaseCOM.
      /// </summary>
      private WMPLib.WindowsMediaPlayerClass Wmp
      {
         get
         {
            if (m_wmp == null)
            {
               Initialize(new WMPLib.WindowsMediaPlayerClass());
            }

            return m_wmp;
         }
      }

      /// <summary>
      /// Idempotent: a second call keeps the existing COM object.
      /// </summary>
      private void CreateCOM()
      {
         if (m_wmp != null)
         {
            return;
         }

         Initialize(new WMPLib.WindowsMediaPlayerClass());
      }

      private void ReleaseCOM()
      {
         SafeReleaseCOM(ref m_wmp);
      }

      /// <summary>
      /// Drops the reference and forces a full garbage collection, so the dropped COM wrapper
      /// becomes eligible for reclaiming at once.
      /// </summary>
      private void SafeReleaseCOM(ref WMPLib.WindowsMediaPlayerClass wmp)
      {
         if (wmp == null)
         {
            return;
         }

         wmp = null;
         GC.GetTotalMemory(true);
      }

      private void Initialize(WMPLib.WindowsMediaPlayerClass wmp)
      {
         m_wmp = wmp;
      }
      
      /// <summary>
      /// A medium becomes a track only if it has a source URL, that URL is a file URI, the file
      /// exists, and its extension is MP3, WAV or WMA; otherwise null is returned. A track number
      /// of "3/12" is stored as "003".
      /// </summary>
      private IMusicTrack ConvertTrack(WMPLib.IWMPMedia wmpMedia)
      {
         if (wmpMedia == null)
         {
            return null;
         }

         Log.Verbose("Name:{0} SourceURL:{1}", wmpMedia.name, wmpMedia.sourceURL);

         if (wmpMedia.sourceURL == null)
         {
            return null;
         }

         if (!IsTrack(wmpMedia))
         {
            return null;
         }

         if (!File.Exists(wmpMedia.sourceURL))
         {
            return null;
         }

         string fileType = ParseFileType(wmpMedia.sourceURL);
         if (fileType == "NotSupported")
         {
            return null;
         }

         // A cached track is reused as is, so metadata changed in the player since the cache was
         // filled is not reread until Tracks clears the cache.
         IMusicTrack track = m_trackCache[wmpMedia.sourceURL] as IMusicTrack;
         if (track == null)
         {
            track = 
               MusicTrack.Create(
                  wmpMedia.name,
                  wmpMedia.getItemInfo("Album"),
                  wmpMedia.getItemInfo("Artist"),
                  wmpMedia.getItemInfo("Genre"),
                  ParseDuration(wmpMedia.duration),
                  wmpMedia.sourceURL,
                  fileType,
                  ParseBitRate(wmpMedia.getItemInfo("BitRate")),
                  ParseTrackNum(wmpMedia.getItemInfo("WM/TrackNumber")).ToString("000"),
                  Id.ToString(),
                  null);

            m_trackCache[wmpMedia.sourceURL] = track;
         }

         return track;
      }

      /// <summary>
      /// Convert.ToInt32 rounds to the nearest integer, halves to even: 214.5 gives 214 and 215.5
      /// gives 216; a value it cannot convert yields 0.
      /// </summary>
      private int ParseDuration(double duration)
      {
         int durationInSeconds = 0;
         try
         {
            durationInSeconds = Convert.ToInt32(duration);
         }
         catch
         {
         }
         return durationInSeconds;
      }

      /// <summary>
      /// A null string converts to 0; non-numeric text also gives 0.
      /// </summary>
      private int ParseBitRate(string bitRate)
      {
         int bitRateInKbps = 0;
         try
         {
            bitRateInKbps = Convert.ToInt32(bitRate);
         }
         catch
         {
         }
         return bitRateInKbps;
      }

      /// <summary>
      /// Only the part before a slash counts: "5/10" gives 5. Empty or unparsable text gives 1.
      /// </summary>
      private int ParseTrackNum(string trackNumber)
      {
         int trackNum = 1;
         int delimitor = trackNumber.IndexOf('/');
         string tempTrackNum = delimitor == -1 ? trackNumber : trackNumber.Substring(0, delimitor);
         if (tempTrackNum == null || tempTrackNum.Length == 0)
         {
            return trackNum;
         }
         try
         {
            trackNum = Convert.ToInt32(tempTrackNum);
         }
         catch
         {
         }
         return trackNum;
      }

      private string ParseFileType(string filePath)
      {
         // The dot is dropped and the extension uppercased, so "song.Mp3" gives "MP3"; any other
         // extension maps to "NotSupported", which ConvertTrack rejects.
         string extension = new FileInfo(filePath).Extension.Substring(1).ToUpper();

         if (extension.ToUpper() == "MP3")
         {
            return "MP3";
         }

         if (extension.ToUpper() == "WAV")
         {
            return "WAV";
         }

         if (extension.ToUpper() == "WMA")
         {
            return "WMA";
         }

         return "NotSupported";
      }

      /// <summary>
      /// Reading an item can fail for a single playlist; the failure is logged and null returned so
      /// callers can skip that index.
      /// </summary>
      private WMPLib.IWMPPlaylist GetPlaylist(WMPLib.IWMPPlaylistArray wmpPlayLists, int index)
      {
         WMPLib.IWMPPlaylist playList = null;
         try
         {
            playList = wmpPlayLists.Item(index);
         }
         catch (Exception e)
         {
            Log.Warning(String.Format("Could not process playlist of index {0}, reason {1}",
                                      index, e.Message));
         }

         return playList;
      }

      private IMusicPlaylist ConvertPlaylist(WMPLib.IWMPPlaylist wmpPlaylist)
      {
         Log.Verbose(wmpPlaylist.name);
         // Each playlist is created against the owner music's repository and tagged with this
         // library's id.
         return MusicPlaylist.Create(Music.Repository, wmpPlaylist.name, Id.ToString(), String.Empty);
      }

      /// <summary>
      /// Only non-file media become radios, and those recognized by IsUrgeRadio are excluded.
      /// </summary>
      private IRadio ConvertRadio(WMPLib.IWMPMedia wmpMedia)
      {
         Log.Verbose("Name:{0} SourceURL:{1}", wmpMedia.name, wmpMedia.sourceURL);

         if (!IsRadio(wmpMedia))
         {
            return null;
         }

         if (IsUrgeRadio(wmpMedia))
         {
            return null;
         }

         return Radio.Create(wmpMedia.name, wmpMedia.getItemInfo("Genre"), wmpMedia.sourceURL, Id.ToString());
      }

      private bool IsTrack(WMPLib.IWMPMedia wmpMedia)
      {
         // A local path such as C:\Music\a.mp3 parses as a file URI, while an http stream URL does
         // not; a string that cannot be parsed throws, which callers catch and log.
         Uri uri = new Uri(wmpMedia.sourceURL);
         return uri.IsFile;
      }

      private bool IsRadio(WMPLib.IWMPMedia wmpMedia)
      {
         return !IsTrack(wmpMedia);
      }


      private bool IsUrgeRadio(WMPLib.IWMPMedia wmpMedia)
      {
         if (wmpMedia.name.ToLower().StartsWith("urge"))
         {
            return true;
         }
         if (wmpMedia.sourceURL.ToLower().StartsWith("vnd.ms.wmpcp://"))
         {
            return true;
         }
         return false;
      }

      /// <summary>
      /// Logs every attribute name and value of a playlist at verbose level; an attribute that
      /// cannot be read is logged as "???".
      /// </summary>
      private void DisplayAttributes(WMPLib.IWMPPlaylist wmpPlaylist)
      {
         Log.Verbose("Wmp playlist {0}", wmpPlaylist.name);
         for (int j = 0; j < wmpPlaylist.attributeCount; j++)
         {
            try
            {
               string AttributeName = wmpPlaylist.get_attributeName(j);
               string AttributeValue = wmpPlaylist.getItemInfo(AttributeName);
               Log.Verbose("  wmpPlaylist attribute {0} = {1}", AttributeName, AttributeValue);
            }
            catch
            {
               Log.Verbose("  wmpPlaylist attribute {0} = {1}", "???", "???");
            }
         }
      }

      /// <summary>
      /// Same as the playlist overload, but for the attributes of a single medium.
      /// </summary>
      private void DisplayAttributes(WMPLib.IWMPMedia wmpMedia)
      {
         Log.Verbose("Wmp track {0}", wmpMedia.name);
         for (int j = 0; j < wmpMedia.attributeCount; j++)
         {
            try
            {
               string AttributeName = wmpMedia.getAttributeName(j);
               string AttributeValue = wmpMedia.getItemInfo(AttributeName);
               Log.Verbose("  wmpMedia attribute {0} = {1}", AttributeName, AttributeValue);
            }
            catch
            {
               Log.Verbose("  wmpMedia attribute {0} = {1}", "???", "???");
            }
         }
      }

      /// <summary>
      /// Null until first needed and again after ReleaseCOM; CreateCOM recreates it on the next
      /// read.
      /// </summary>
      private WMPLib.WindowsMediaPlayerClass m_wmp;
      private Hashtable m_trackCache;

      /// <summary>
      /// Shared by all instances, as the field is static.
      /// </summary>
      [NonSerialized]
      private static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();
      
   }
}
