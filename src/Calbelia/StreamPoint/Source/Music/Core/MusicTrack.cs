using System;
using System.IO;

using Calbelia.StreamPoint.Source.Core;


namespace Calbelia.StreamPoint.Source.Music.Core
{
    /// <summary>
    /// Represents a music track definition.
    /// </summary>
    public class MusicTrack : MusicItem, IMusicTrack
    {
        #region Public constants



        /// <summary>
        /// The separator used in track keys.
        /// </summary>
        public const char TrackKeySeparator = ';';

        /// <summary>
        /// The separator used in track sources.
        /// </summary>
        public const char TrackSourceSeparator = ';';

        /// <summary>
        /// The format specifier used when formatting track numbers.
        /// </summary>
        public const string TrackNumberFormat = "000";



        #endregion



        #region Constructors



        /// <summary>
        /// Creates an empty MusicTrack instance.
        /// </summary>
        private MusicTrack() : this(-1)
        {
        }


        /// <summary>
        /// Creates an empty MusicTrack instance with the specifed key.
        /// </summary>
        private MusicTrack(int key) : 
            base(key, new MusicHandle(key))
        {
            // Starts each descriptive field at its unknown placeholder so the setters below can
            // tell an undefined value from a real one.
            this.Album = Resources.UnknownAlbum;
            this.Artist = Resources.UnknownArtist;
            this.Genre = Resources.UnknownGenre;
            this.Time = 0;
            this.BitRate = 0;
            // A fresh track counts as track one, stored as text to match the tag reader's
            // formatted numbers.
            this.TrackNumber = "1";
            // This becomes the source list that MergeSource appends to and RemoveSource cuts from.
            this.Source = "unknown";
        }


        /// <summary>
        /// Creates a MusicTrack instance.
        /// </summary>
        private MusicTrack(int key, string name, string album, string artist, string genre, int time, string url, string type, int bitrate, string trackNumber, string source, string licenceUrl) : 
            this(key)
        {
            // Name, url and source are required; album, artist, genre and licence url may be null
            // and fall back through the property setters.
            Diagnostics.DesignByContract.Require.IsNotNull(name);
            Diagnostics.DesignByContract.Require.IsNotNull(url);
            Diagnostics.DesignByContract.Require.IsNotNull(source);

            this.Name = name;
            this.Album = album;
            this.Artist = artist;
            this.Genre = genre;
            this.Time = time;
            this.Url = url;
            this.Type = type;
            this.BitRate = bitrate;
            this.TrackNumber = trackNumber;
            // The source is stored as a mark ending in ';' so several sources can be concatenated,
            // e.g. "a" then "b" gives "a;b;".
            this.Source = SourceMark(source);
            this.LicenceUrl = licenceUrl;
        }

        #endregion



        #region Public properties



        /// <summary>
        /// Gets an empty IMusicTrack instance.
        /// </summary>
        public static IMusicTrack Empty
        {
            get
            {
                // Returns a new instance on every call, so callers may change it without touching
                // other empty tracks.
                return new MusicTrack(); 
            }
        }


        #endregion



        #region Public factory methods


        /// <summary>
        /// Creates an IMusicTrack instance from a FileInfo object.
        /// </summary>
        public static IMusicTrack Create(FileInfo fileInfo, string source)
        {
            // The type is the extension without its dot, upper-cased, e.g. ".mp3" gives "MP3", the
            // form MusicTagHelper.Fill checks for.
            return new MusicTrack(-1, Path.GetFileNameWithoutExtension(fileInfo.FullName), String.Empty, String.Empty, String.Empty,
                0, fileInfo.FullName, fileInfo.Extension.TrimStart('.').ToUpper(), 0, "1", source, null);
        }


        /// <summary>
        /// Creates an IMusicTrack instance.
        /// </summary>
        public static IMusicTrack Create(string name, string album, string artist, string genre, int time, string url, string type, int bitrate, string trackNumber, string source, string licenceUrl)
        {
            return new MusicTrack(-1, name, album, artist, genre, time, url, type, bitrate, trackNumber, source, licenceUrl);
        }


        /// <summary>
        /// Creates an IMusicTrack instance with a user-defined key.
        /// </summary>
        public static IMusicTrack Create(int key, string name, string album, string artist, string genre, int time, string url, string type, int bitrate, string trackNumber, string source, string licenceUrl)
        {
            return new MusicTrack(key, name, album, artist, genre, time, url, type, bitrate, trackNumber, source, licenceUrl);
        }
    
    
        #endregion



        #region Public methods



        /// <summary>
        /// Returns a string representation of this instance.
        /// </summary>
        public override string ToString()
        {
            return String.Format("[{0}: Key={1}, Name={2}, Album={3}, Artist={4}, Genre={5}, " +
                "Time={6}, Url={7}, Type={8}, BitRate={9}, TrackNumber={10}, Source={11}, LicenceUrl={12}]", 
                GetType().Name, Key, Name, Album, Artist, Genre, 
                Time, Url, Type, BitRate, TrackNumber, Source, LicenceUrl);
        }
    
      
        /// <summary>
        /// Indicates whether the specified object is equal to this instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as IMusicTrack);
        }

        
        /// <summary>
        /// Indicates whether the specified IMusicTrack instance is equal to this instance. Two tracks are
        /// considered equal if they have the same normalized url.
        /// </summary>
        public bool Equals(IMusicTrack track)
        {
            if (Object.ReferenceEquals(track, null))
            {
                return false;
            }
            
            // Tracks with a null url are never equal, not even to themselves.
            if (!Object.ReferenceEquals(this.Url, null) &&
                !Object.ReferenceEquals(track.Url, null) &&
                this.NormalizedUrl.Equals(track.NormalizedUrl))
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// Indicates whether the specified IMusicTrack instance is equivalent to this instance. The two instances
        /// are considered equivalent if they have the same url or if the same name, artist, album and time.
        /// This is less strict than the Equals method.
        /// </summary>
        public bool Equivalent(IMusicTrack track)
        {
            if (Object.ReferenceEquals(track, null))
            {
                return false;
            }
            
            if (!Object.ReferenceEquals(this.Url, null) &&
                !Object.ReferenceEquals(track.Url, null) &&
                this.NormalizedUrl.Equals(track.NormalizedUrl))
            {
                return true;
            }
            
            // Time is compared first because it is the cheapest test; a different length rules out
            // equivalence whatever the names say.
            if (this.Time != track.Time)
            {
                return false;
            }
            
            // Name, album and artist are compared ignoring case, and all three must match.
            if (this.Name.ToLower() != track.Name.ToLower())
            {
                return false;
            }
          
            if (this.Album.ToLower() != track.Album.ToLower())
            {
                return false;
            }

            if (this.Artist.ToLower() != track.Artist.ToLower())
            {
                return false;
            }
            
            return true;
        }


        /// <summary>
        /// Gets the hash code for this instance. Returns the hash code of the normalized url, or of the
        /// underlying key when there is no url.
        /// </summary>
        public override int GetHashCode()
        {
            // The hash follows the normalized url, as Equals does, so equal tracks hash alike.
            return Object.ReferenceEquals(this.Url, null) ? base.GetHashCode() : this.NormalizedUrl.GetHashCode();
        }



        #endregion



        #region Public properties for the IMusicTrack interface



        // Album

        /// <summary>
        /// The album to which this music item belongs.
        /// </summary>
        public string Album
        {
            get
            { 
                return this["Album"];
            }
        
            set
            {
                // Once a real album is known, a later unknown or empty value does not overwrite
                // it; any other value replaces it.
                this["Album"] = this.ContainsInfo(Album, Resources.UnknownAlbum) && !this.ContainsInfo(value, Resources.UnknownAlbum) ? 
                                    Album : this.NewInfo(value, Resources.UnknownAlbum); 
            }
        }

  
        // Artist

        /// <summary>
        /// The artist with whom this music item is associated.
        /// </summary>
        public string Artist
        {
            get
            { 
                return this["Artist"];
            }
        
            set
            { 
                // Same rule as Album: a known artist is kept when the new value is unknown.
                this["Artist"] = this.ContainsInfo(Artist, Resources.UnknownArtist) && !this.ContainsInfo(value, Resources.UnknownArtist) ? 
                                    Artist : this.NewInfo(value, Resources.UnknownArtist);
            }
        }


        // Genre

        /// <summary>
        /// The genre to which this music item belongs.
        /// </summary>
        public string Genre
        {
            get
            { 
                return this["Genre"]; 
            }
        
            set
            { 
                // Same rule as Album: a known genre is kept when the new value is unknown.
                this["Genre"] = this.ContainsInfo(Genre, Resources.UnknownGenre) && !this.ContainsInfo(value, Resources.UnknownGenre) ? 
                                    Genre : this.NewInfo(value, Resources.UnknownGenre);
            }
        }


        // Time

        /// <summary>
        /// The length of this music item [seconds].
        /// </summary>
        public int Time
        {
            get
            { 
                // Parsing throws if the stored text is not a whole number; the setter only ever
                // stores int text.
                return Int32.Parse(this["Time"]);
            }
        
            set
            { 
                this["Time"] = value.ToString(); 
            }
        }


        // Url

        /// <summary>
        /// The url of this music item.
        /// </summary>
        public string Url
        {
            get
            { 
                return this["Url"];
            }
        
            set
            { 
                this["Url"] = value;
            }
        }


        // NormalizedUrl

        /// <summary>
        /// The normalized url of this music item.
        /// </summary>
        public string NormalizedUrl
        {
            get
            { 
                // This lower-cased form is the key of the collection's url index, so changing the
                // url of an indexed track leaves its index entry stale.
                return this.Url.ToLower();
            }
        }

        
        // Type

        /// <summary>
        /// The type of this music item (mp3, wma, mod, stream).
        /// </summary>
        public string Type
        {
            get
            { 
                return this["Type"]; 
            }
        
            set
            { 
                this["Type"] = value; 
            }
        }


        // BitRate

        /// <summary>
        /// The bit rate of this track.
        /// </summary>
        public int BitRate
        {
            get
            {
                return Convert.ToInt32(this["BitRate"]);
            }
    
            set
            {
                this["BitRate"] = value.ToString();
            }
        }


        // TrackNumber

        /// <summary>
        /// The number of this track on the device.
        /// </summary>
        public string TrackNumber
        {
            get
            {
                return this["TrackNumber"];
            }

            set
            {
                this["TrackNumber"] = value;
            }
        }


        // LicenceUrl

        /// <summary>
        /// The url to the licence associated with this track.
        /// </summary>
        public string LicenceUrl
        {
            get
            {
                return this["LicenceUrl"];
            }

            set
            {
                this["LicenceUrl"] = value;
            }
        }


        #endregion



        #region Public methods for the IMusicTrack interface



        /// <summary>
        /// Merges this track with the source track. Properties that contain undefined values such as unknown_artist
        /// are overwritten with their real counterparts found in the source, while defined properties are left intact.
        /// </summary>
        public void Merge(IMusicTrack track)
        {
            // Url and key are not copied, so the merged track keeps its identity in the collection
            // indexes.
            CopyFrom(track);
            
            // The incoming Source is already a mark, so it is appended as it stands.
            this.MergeSource(track.Source);
        }


        /// <summary>
        /// Removes the specified source from this track.
        /// </summary>
        public void RemoveSource(string source)
        {
            // Removing the mark "a;" from "a;b;" leaves "b;"; once every source is removed the
            // string is empty.
            this.Source = this.Source.Replace(SourceMark(source), String.Empty);
        }
        
        
        /// <summary>
        /// Returns the source mark character for the specified source.
        /// </summary>
        public static string SourceMark(string source)
        {
            return String.Format("{0}{1}", source, TrackSourceSeparator);
        }


        #endregion



        #region Private methods


        // CopyFrom

        private void CopyFrom(IMusicTrack track)
        {
            // Each assignment goes through the setters, so a known album, artist or genre survives
            // an unknown value from the other track.
            this.Name = track.Name;
            this.Album = track.Album;
            this.Artist = track.Artist;
            this.Genre = track.Genre;
            this.Time = track.Time;
            this.Type = track.Type;
            this.BitRate = track.BitRate;
            this.TrackNumber = track.TrackNumber;
            this.LicenceUrl = track.LicenceUrl;
        }


        // MergeSource
        private void MergeSource(string source)
        {
            // A plain substring test, so one source mark that contains another is treated as
            // already present.
            if (this.Source.IndexOf(source) != -1)
            {
                return;
            }

            this.Source = this.Source + source;
        }
        
        #endregion



        #region Private properties for IKeyedItem



        // Key

        int IKeyedItem.Key
        {
            get
            { 
                return base.Key;
            }

            // Lets the key be reassigned through the IKeyedItem interface while the public Key
            // stays as the base class defines it.
            set
            { 
                base.Key = value;
            }
        }


        #endregion
    }
}
