using System;

using Calbelia.StreamPoint.Source.Core;


namespace Calbelia.StreamPoint.Source.Music.Core
{
    /// <summary>
    /// Represents a radio definition.
    /// </summary>
    public class Radio : MusicItem, IRadio
    {
        #region Constructors

        /// <summary>
        /// Creates a Radio instance.
        /// </summary>        
        private Radio(int key, string name, string genre, string url,  string source) 
            : base (key, new MusicHandle(key))
        {
            // Name, url and source must not be null, while genre may be; the setter falls back to
            // the unknown placeholder.
            Diagnostics.DesignByContract.Require.IsNotNull(name);
            Diagnostics.DesignByContract.Require.IsNotNull(url);
			Diagnostics.DesignByContract.Require.IsNotNull(source);
            	
            this.Url = url;
            this.Name = name;
            this.Genre = genre;
            // Unlike tracks, the source is stored as given with no separator mark, so a station
            // holds exactly one source.
            this.Source = source;
        }
        
        #endregion



        #region Public factory methods



        /// <summary>
        /// Creates an IRadio instance.
        /// </summary>
        public static IRadio Create()
        {
            // The arguments are empty strings, which the contract checks above accept.
            return new Radio(-1, String.Empty, String.Empty, String.Empty, String.Empty);
        }


        /// <summary>
        /// Creates an IRadio instance.
        /// </summary>
        public static IRadio Create(string name, string genre, string url, string source)
        {
            return new Radio(-1, name, genre, url, source);
        }


        /// <summary>
        /// Creates an IRadio instance with a user specified key.
        /// </summary>
        public static IRadio Create(int key, string name, string genre, string url, string source)
        {
            return new Radio(key, name, genre, url, source);
        }
    
    
        #endregion



        #region Public methods



        /// <summary>
        /// Returns a string representation of this instance.
        /// </summary>
        public override string ToString()
        {
            return String.Format("[{0}: Name={1}, Genre={2}, Url={3}, Source={4}]", 
                                    GetType().Name, Name, Genre, Url, Source);
        }
    
    
        /// <summary>
        /// Indicates whether the specified object is equal to this instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as IRadio);
        }


        /// <summary>
        /// Indicates whether the specified IRadio instance is equal to this instance.
        /// </summary>
        public bool Equals(IRadio radio)
        {
            if (Object.ReferenceEquals(radio, null))
            {
                return false;
            }

            // Equality needs the same source and the same url, compared with case; one url from
            // two sources gives two stations.
            return this.Source.Equals(radio.Source) && Url.Equals(radio.Url);
        }


        /// <summary>
        /// Gets the hash code for this instance. Returns the same hash code as the underlying key.
        /// </summary>
        public override int GetHashCode()
        {
            // The hash follows source and url, as Equals does.
            return this.Source.GetHashCode() ^ this.Url.GetHashCode();
        }


        #endregion



        #region Public properties for the IRadio interface



        // Genre

        /// <summary>
        /// The genre to which this radio stream belongs.
        /// </summary>
        public string Genre
        {
            get
            { 
                return this["Genre"]; 
            }
        
            set
            { 
                // Same rule as on tracks: a known genre is kept when the new value is unknown.
                this["Genre"] = this.ContainsInfo(Genre, Resources.UnknownGenre) && !this.ContainsInfo(value, Resources.UnknownGenre) ? 
                                    Genre : this.NewInfo(value, Resources.UnknownGenre);
            }
        }


        // Url

        /// <summary>
        /// The url of this radio stream.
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


        #endregion



        #region Public methods for the IRadio interface



        /// <summary>
        /// Merges this station with the source station. Properties that contain undefined values such as unknown_genre
        /// are overwritten with their real counterparts found in the source, while defined properties are left intact.
        /// </summary>
        public void Merge(IRadio radio)
        {
            // Only name and genre are copied; url and source already match, because that is what
            // Find matched on.
            CopyFrom(radio);
        }
        
        
        #endregion



        #region Private methods


        // CopyFrom

        private void CopyFrom(IRadio radio)
        {
            this.Name = radio.Name;
            this.Genre = radio.Genre;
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

            set
            { 
                base.Key = value;
            }
        }


        #endregion
    }
}
