using System;


namespace Calbelia.StreamPoint.Source.Music.Core
{
    /// <summary>
    /// A class used to get music files' information.
    /// </summary>
    public class MusicTagHelper : Disposable
    {
        private const int InvalidMediaFormatErrorCode = unchecked((int)0xC00D0BB8);
        #region Constructors



        /// <summary>
        /// Instantiates a MusicTagHelper.
        /// </summary>        
        public MusicTagHelper()
        {
            m_musicTagRetriever = new MusicTagRetriever();
        }


        #endregion



        #region Disposal



        /// <summary>
        /// Releases the tag retriever used by this instance.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Log.Info(String.Format("{0}.Dispose({1})", GetType().FullName, disposing));

            // The retriever is released only on an explicit Dispose, not during finalization.
            if (disposing)
            {
                m_musicTagRetriever.Dispose();
            }
        }


        #endregion



        #region Public methods



        /// <summary>
        /// Fills the provided IMusicTrack with the tag retrieved from the associated filed.
        /// </summary>
        /// <param name="track">The track to fill</param>
        public void Fill(IMusicTrack track)
        {
            // The test is case-sensitive and expects the upper-case type that MusicTrack.Create
            // sets from the file extension.
            if(track.Type != "MP3" && track.Type != "WMA")
            {
                return;
            }
            
            // Any failure is logged and swallowed, so a bad file leaves the track partly filled or
            // unchanged.
            try
            {
                Open(track.Url);
                
                CopyTo(track);
            }
            catch(Exception e)
            {
                Log.Warning("Could not process  {0}, reason {1}", track.Url, e.Message);
            }
            finally
            {
                // Closing runs even after a failure, which also clears the stored path.
                Close();
            }
        }


        /// <summary>
        /// Opens the specified element used to load the tag information.
        /// </summary>        
        public void Open(string path)
        {
            m_path = path;
                        
            m_musicTagRetriever.InitializeEditor(m_path);
        }
        
        public bool IsContentProtected(string path)
        {
            return m_musicTagRetriever.IsContentProtected(path);
        }
        #endregion



        #region Public properties
        
        
        // Title

        /// <summary>
        /// The title read from file tag.
        /// </summary>        
        public string Title
        {
            get
            { 
                // With no title tag, the file name without its extension is used.
                return m_musicTagRetriever.GetAttributeByName("Title",  
                            System.IO.Path.GetFileNameWithoutExtension(m_path)); 
            }
        }


        // Artist
        
        /// <summary>
        /// The artist read from file tag.
        /// </summary>                
        public string Artist
        {
            get 
            { 
                return m_musicTagRetriever.GetAttributeByName("Author", Resources.UnknownArtist); 
            }
        }


        // Album
        
        /// <summary>
        /// The album read from file tag.
        /// </summary>        
        public string Album
        {
            get
            { 
                return m_musicTagRetriever.GetAttributeByName("WM/AlbumTitle", 
                            Resources.UnknownAlbum); 
           }
        }


        // Genre
        
        /// <summary>
        /// The genre read from file tag.
        /// </summary>        
        public string Genre
        {
            get 
            { 
                return m_musicTagRetriever.GetAttributeByName("WM/Genre", Resources.UnknownGenre); 
            }
        }


        // Year
        
        /// <summary>
        /// The year of the album as read from file tag.
        /// </summary>        
        public string Year
        {
            get 
            {
                return m_musicTagRetriever.GetAttributeByName("WM/Year", "");
            }
        }
        
        
        // Comments

        /// <summary>
        /// The comments as read from file tag.
        /// </summary>        
        public string Comments
        {
            get 
            {
                return m_musicTagRetriever.GetAttributeByName("Description", ""); 
            }
        }


        // Track
        
        /// <summary>
        /// Returns the number of the track using the form x/n where x is the track number on the disk
        /// and n is total number of tracks on the disk
        /// </summary>        
        public string Track
        {
            get 
            { 
                // Defaults to "1" so a track without a number tag still parses.
                return m_musicTagRetriever.GetAttributeByName("WM/TrackNumber", "1"); 
            }
        }


        // TrackNumber
        
        /// <summary>
        /// The number of the track on the disk.
        /// </summary>                
        public string TrackNumber
        {
            get
            {
                // Formats the number as three digits, e.g. "7/12" becomes "007".
                return this.ParseTrackNumber(Track).ToString(MusicTrack.TrackNumberFormat);
            }            
        }
        

        // Time
        
        /// <summary>
        /// The duration (in seconds) of the track as read from file tag.
        /// </summary>        
        public int Time
        {
            get
            { 
                try
                {
                    // Duration is read in 100-nanosecond ticks, e.g. 1,800,000,000 ticks is 180
                    // seconds; unreadable values give 0.
                    return Convert.ToInt32(long.Parse(m_musicTagRetriever.GetAttributeByName("Duration", "0")) / TimeSpan.TicksPerSecond);
                }
                catch
                {
                    return 0;
                }
            }
        }


        // Bitrate
        
        /// <summary>
        /// The bitrate read from file tag.
        /// </summary>        
        public int Bitrate
        {
            get
            { 
                try
                {
                    return Int32.Parse(m_musicTagRetriever.GetAttributeByName("Bitrate", "0"));
                }
                catch
                {
                    return 0;
                }
            }
        }


        // LicenseUrl
        
        /// <summary>
        /// The url of the license.
        /// </summary>        
        public string LicenseUrl
        {
            get
            { 
                return m_musicTagRetriever.GetDRMProperty("DRMHeader.LAINFO", "");
            }
        }


        #endregion



        #region Private methods



        // Close
        private void Close()
        {
            m_musicTagRetriever.CloseEditor();
            
            m_path = null;
        }


        // CopyTo
        private void CopyTo(IMusicTrack to)
        {
            // Assignments go through the track setters, so tag values marked unknown leave known
            // fields on the track as they were.
            to.Name = Title;
            to.Album = Album;
            to.Artist = Artist;
            to.Genre = Genre;
            to.Time = Time;
            to.BitRate = Bitrate;
            to.TrackNumber = TrackNumber;
            to.LicenceUrl = LicenseUrl;
        }


        // ParseTrackNumber
        private int ParseTrackNumber(string trackNumber)
        {
            // Track one is the fallback for empty, malformed or non-numeric input.
            int index = 1;
            
            // if null, early out
            if(trackNumber == null || trackNumber.Length == 0)
            {
                return index;
            }
                        
            // check if not x/n format
            int i = trackNumber.IndexOf('/');
            
            // Takes the part before the slash, e.g. "3/10" gives "3"; "/10" gives an empty string
            // and therefore 1.
            string str = (i == -1 ? trackNumber : trackNumber.Substring(0, i));

            if(str == null || str.Length == 0)
            {
                // invalid, early return
                return index;
            }

            try
            {
                // Non-numeric text such as "A1" throws here and leaves the fallback 1.
                index = Convert.ToInt32(str);
            }
            catch
            {
            }
            
            return index;
        }


        #endregion
        
        
        #region Private data fields



        // Log
        [NonSerialized]
        private static Diagnostics.Log.Log Log = new Diagnostics.Log.Log();
        private MusicTagRetriever m_musicTagRetriever;
        private string m_path;
		

        #endregion
    }
}
