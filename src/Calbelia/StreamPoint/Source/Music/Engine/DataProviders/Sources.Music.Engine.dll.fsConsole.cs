namespace Calbelia.StreamPoint.Source.Music.Engine.DataProviders
{
    using System;
    using System.Collections;
    using System.Globalization;
    using System.Runtime.Serialization;

    using Calbelia.Diagnostics;
    using Calbelia.Diagnostics.DesignByContract;
    using Calbelia.StreamPoint.Base;
    using Calbelia.StreamPoint.Source.Core;
    using Calbelia.StreamPoint.Source.Music.Applications.Core;
    using Calbelia.StreamPoint.Source.Music.Core;

    #region MusicPlaylistSourceCollection
    /// <summary>
    /// A collection of music playlist sources.
    /// </summary>
    public class MusicPlaylistSourceCollection : ItemCollection, IMusicPlaylistSourceCollection
    {
        /// <summary>
        /// Initializes a new instance of the MusicPlaylistSourceCollection class.
        /// </summary>
        public MusicPlaylistSourceCollection()
            : base()
        {
        }


        #region ICollection implementation
        /// <summary>
        /// 
        /// </summary>
        /// <param name="musicPlaylistSource"></param>
        /// <returns></returns>
        public bool Contains(IMusicPlaylistSource musicPlaylistSource)
        {
            Require.IsNotNull(musicPlaylistSource);

            return m_items.Contains(musicPlaylistSource);
        }

        /// <summary>
        /// Removes all elements from the IItemCollection.
        /// </summary>
        public void Clear()
        {
            m_items.Clear();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="musicPlaylistSource"></param>
        public void Add(IMusicPlaylistSource musicPlaylistSource)
        {
            Require.IsNotNull(musicPlaylistSource);
            // Contains relies on the items' Equals, so the duplicate check follows whatever
            // equality the item type defines.
            Require.IsTrue(!Contains(musicPlaylistSource),
                    String.Format("'{0}' already exists", musicPlaylistSource), typeof(ExistingItemException));

            m_items.Add(musicPlaylistSource);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="musicPlaylistSource"></param>
        public void Remove(IMusicPlaylistSource musicPlaylistSource)
        {
            Require.IsNotNull(musicPlaylistSource);
            // Removing an item that is not present throws InexistentItemException instead of doing
            // nothing.
            Require.IsTrue(Contains(musicPlaylistSource),
                    String.Format("'{0}' does not exist", musicPlaylistSource), typeof(InexistentItemException));

            m_items.Remove(musicPlaylistSource);
        }
        #endregion
    }
    #endregion

    #region MusicPlaylistSources
    /// <summary>
    /// Provides collections containing MusicPlaylistSource items.
    /// </summary>
    public class MusicPlaylistSources : MusicDataProvider, IDataProvider
    {
        #region Constants
        /// <summary>
        /// 
        /// </summary>
        public const string Name = "DataProviders.MusicPlaylistSources";
        #endregion

        #region Members
        /// <summary>
        /// 
        /// </summary>
        [NonSerialized]
        private static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();
        /// <summary>
        /// 
        /// </summary>
        private IMusic m_music;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the MusicPlaylistSources class.
        /// </summary>
        public MusicPlaylistSources(IMusicRepository musicRepository, IMusic source)
            : base(musicRepository, source)
        {
            m_music = source;
        }
        #endregion

        #region Properties
        #region IDataProvider Members
        #region PropertyNames
        /// <summary>
        /// Gets the names of the MusicPlaylistSource properties.
        /// </summary>
        public string[] PropertyNames
        {
            get
            {
                return new string[] { "Id", "Name" };
            }
        }
        #endregion
        #endregion

        #region ISource Members
        /// <summary>
        /// Gets the data source of the music playlist sources.
        /// </summary>
        ISource IDataProvider.Source
        {
            get { return base.Source; }
        }

        #endregion
        #endregion

        #region Methods
        #region IDataProvider Members
        #region SelectItems
        /// <summary>
        /// Selects the items represented by a query.
        /// </summary>
        /// <param name="query">The query to be executed.</param>
        /// <returns>The items represented by the query.</returns>
        public IItemCollection SelectItems(Query query)
        {
            IItemCollection retVal = null;
            // m_music is read without a null check; the constructor stores whatever source was
            // passed, so a null IMusic fails here rather than at construction.
            retVal = GetMusicPlaylistSources(m_repository, m_music.Applications, query);
            
            return retVal;
        }
        #endregion
        #endregion
        #endregion

        #region Members
        /// <summary>
        /// 
        /// </summary>
        private IMusicPlaylistSourceCollection GetMusicPlaylistSources(IMusicRepository repository, IMusicApplicationCollection applications, Query query)
        {
            Require.IsNotNull(repository);
            Require.IsNotNull(query);

            Log.Verbose("Filter='{0}', sort='{1}'", query.Filter, query.Sort);

            string[] ids = repository.SelectMusicPlaylistSources(query.Filter);
            IMusicPlaylistSourceCollection retVal = new MusicPlaylistSourceCollection();

            // Ids that are not names of MusicApplicationIds are skipped silently, so unknown
            // repository entries never reach the result and never raise an error.
            foreach (string id in ids)
            {
                // Enum.IsDefined with a string is case-sensitive and matches member names only, so
                // "radio" or a numeric string such as "3" is dropped here even if Enum.Parse would
                // accept it.
                if (Enum.IsDefined(typeof(MusicApplicationIds), id))
                {
                    // The parsed id indexes the applications collection; what the indexer returns
                    // for an id it does not hold is decided by that collection, not here.
                    string name = applications[(MusicApplicationIds)Enum.Parse(typeof(MusicApplicationIds), id)].Name;
                    // A null application name is replaced by the fixed text "UnknownSource", which
                    // keeps RadioSource-style Create calls from failing on an empty-name check.
                    name = (name == null) ? "UnknownSource" : name;

                    // Add throws ExistingItemException when an equal item is already present, so a
                    // repository returning the same id twice aborts the whole selection.
                    retVal.Add(MusicPlaylistSource.Create(id, name));
                }
            }

            return retVal;
        }
        #endregion
    }
    #endregion

    #region MusicTracks
    /// <summary>
    /// Provides collections containing MusicTrack items.
    /// </summary>
    public class MusicTracks : MusicDataProvider, IDataProvider
    {
        #region Constants
        /// <summary>
        /// 
        /// </summary>
        public const string Name = "DataProviders.MusicTracks";
        #endregion

        #region Members
        /// <summary>
        /// 
        /// </summary>
        [NonSerialized]
        private static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the MusicTracks class.
        /// </summary>
        public MusicTracks(IMusicRepository musicRepository, ISource source)
            : base(musicRepository, source)
        {
        }
        #endregion

        #region Properties
        #region IDataProvider Members
        #region PropertyNames
        /// <summary>
        /// Gets the names of the MusicTrack properties.
        /// </summary>
        public string[] PropertyNames
        {
            get
            {
                return new string[]
                    {
                        "Key",
                        "Name",
                        "Album",
                        "Artist",
                        "Genre",
                        "Time",
                        "Url",
                        "Type",
                        "BitRate", 
                        "TrackNumber",
                        "Source",
                        "LicenceUrl",
                    };
            }
        }
        #endregion
        #endregion

        #region ISource Members
        /// <summary>
        /// Gets the data source of the music track.
        /// </summary>
        ISource IDataProvider.Source
        {
            get { return base.Source; }
        }

        #endregion
        #endregion

        #region Methods
        #region IDataProvider Members
        #region SelectItems
        /// <summary>
        /// Selects the items represented by a query.
        /// </summary>
        /// <param name="query">The query to be executed.</param>
        /// <returns>The items represented by the query.</returns>
        public IItemCollection SelectItems(Query query)
        {
            return GetMusicTracks(m_repository, query);
        }
        #endregion
        #endregion
        #endregion

    }
    #endregion

    #region MusicTracksInPlaylists
    /// <summary>
    /// Provides collections containing MusicTracksInPlaylists items.
    /// </summary>
    public class MusicTracksInPlaylists : MusicDataProvider, IDataProvider
    {
        #region Constants
        /// <summary>
        /// 
        /// </summary>
        public const string Name = "DataProviders.MusicTracksInPlaylists";
        #endregion

        #region Members
        /// <summary>
        /// 
        /// </summary>
        [NonSerialized]
        private static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the MusicTracksInPlaylists class.
        /// </summary>
        public MusicTracksInPlaylists(IMusicRepository musicRepository, ISource source)
            : base(musicRepository, source)
        {
        }
        #endregion

        #region Properties
        #region IDataProvider Members
        #region PropertyNames
        /// <summary>
        /// Gets the names of the MusicTrack properties.
        /// </summary>
        public string[] PropertyNames
        {
            get
            {
                // "Key" holds the id of the track in the playlist.
                return new string[]
                    {
                        "Key", // Id of the Track
                        "Name",
                        "Source",
                    };
            }
        }
        #endregion
        #endregion

        #region ISource Members
        /// <summary>
        /// Gets the data source of the music track.
        /// </summary>
        ISource IDataProvider.Source
        {
            get { return base.Source; }
        }

        #endregion
        #endregion

        #region Methods
        #region IDataProvider Members
        #region SelectItems
        /// <summary>
        /// Selects the items represented by a query.
        /// </summary>
        /// <param name="query">The query to be executed.</param>
        /// <returns>The items represented by the query.</returns>
        public IItemCollection SelectItems(Query query)
        {
            return GetMusicTracksInPlaylists(m_repository, query);
        }
        #endregion
        #endregion
        #endregion
    }
    #endregion

    #region Radios
    /// <summary>
    /// Provides collections containing Radios items.
    /// </summary>
    public class Radios : MusicDataProvider, IDataProvider
    {
        #region Constants
        /// <summary>
        /// 
        /// </summary>
        public const string Name = "DataProviders.Radios";
        #endregion

        #region Members
        /// <summary>
        /// 
        /// </summary>
        [NonSerialized]
        private static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the Radios class.
        /// </summary>
        public Radios(IMusicRepository musicRepository, ISource source)
            : base(musicRepository, source)
        {
        }
        #endregion

        #region Properties
        #region IDataProvider Members
        #region PropertyNames
        /// <summary>
        /// Gets the names of the Radio properties.
        /// </summary>
        public string[] PropertyNames
        {
            get
            {
                // "Genre" appears twice in this list, so callers that count or index property
                // names see it at two positions.
                return new string[]
                    {
                        "Key",
                        "Name",
                        "Genre",
                        "Url",
                        "Genre", 
                        "Source",
                    };
            }
        }
        #endregion
        #endregion

        #region ISource Members
        /// <summary>
        /// Gets the data source of the radio_source.
        /// </summary>
        ISource IDataProvider.Source
        {
            get { return base.Source; }
        }

        #endregion
        #endregion

        #region Methods
        #region IDataProvider Members
        #region SelectItems
        /// <summary>
        /// Selects the items represented by a query.
        /// </summary>
        /// <param name="query">The query to be executed.</param>
        /// <returns>The items represented by the query.</returns>
        public IItemCollection SelectItems(Query query)
        {
            return GetRadios(m_repository, query);
        }
        #endregion
        #endregion
        #endregion
    }
    #endregion

    #region RadioSource
    /// <summary>
    /// Provides the concept of a radio_source item.
    /// </summary>
    public class RadioSource : ItemBase, IRadioSource
    {
        #region Constants
        /// <summary>
        /// 
        /// </summary>
        public const string NamePropertyName = "Name";
        /// <summary>
        /// 
        /// </summary>
        public const string IdPropertyName = "Id";
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the RadioSource class.
        /// </summary>
        private RadioSource(string id, string name)
            : base()
        {
            // Both id and name must be non-empty; the collection providers pass "UnknownSource"
            // instead of null names to satisfy this.
            Require.IsNotEmpty(id);
            Require.IsNotEmpty(name);

            Id = id;
            Name = name;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        static public IRadioSource Create(string id, string name)
        {
            return new RadioSource(id, name);
        }
        #endregion

        #region Methods
        #region ToString
        /// <summary>
        /// Returns a human readable string.
        /// </summary>
        /// <returns>A human readable string.</returns>
        public override string ToString()
        {
            // The invariant culture keeps this text the same on every machine, e.g. "[RadioSource:
            // Id=Itunes, Name=iTunes]".
            return String.Format(CultureInfo.InvariantCulture, "[{0}: {1}={2}, {3}={4}]", GetType().Name,
                                    IdPropertyName, Id, NamePropertyName, Name);
        }
        #endregion

        #region Equals
        /// <summary>
        /// Determines if two <see cref="object"/> are equal.
        /// </summary>
        /// <param name="obj">The <see cref="object"/> to be compared to.</param>
        /// <returns>True if the specified <see cref="object"/> is equal to the current
        /// <see cref="object"/>; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            // Any object that is not an IRadioSource, including null, converts to null and so
            // compares as not equal.
            return Equals(obj as IRadioSource);
        }

        /// <summary>
        /// Determines if two <see cref="object"/> are equal.
        /// </summary>
        /// <param name="radioSource">The <see cref="object"/> to be compared to.</param>
        /// <returns>True if the specified <see cref="object"/> is equal to the current
        /// <see cref="object"/>; otherwise, false.</returns>
        public bool Equals(IRadioSource radioSource)
        {
            if (ReferenceEquals(radioSource, null))
            {
                return false;
            }

            // Equality depends only on Id, and string.Equals is ordinal and case-sensitive, so two
            // sources with the same Id but different names are equal.
            return string.Equals(Id, radioSource.Id);
        }
        #endregion

        #region GetHashCode
        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // The hash comes from the base class and not from Id, so equal instances may hash
            // differently; Contains on a list uses Equals only, but hashed containers may not
            // treat them as equal.
            return base.GetHashCode();
        }
        #endregion
        #endregion

        #region Properties
        #region Id
        /// <summary>
        /// Get or sets the name, used as Id, of the IRadioSource.
        /// </summary>
        public string Id
        {
            get { return this[IdPropertyName]; }
            set { this[IdPropertyName] = value; }
        }
        #endregion

        #region Name
        /// <summary>
        /// Get or sets the name of the IRadioSource.
        /// </summary>
        public string Name
        {
            get { return this[NamePropertyName]; }
            set { this[NamePropertyName] = value; }
        }
        #endregion
        #endregion
    }
    #endregion

    #region RadioSourceCollection
    /// <summary>
    /// A collection of radio_source.
    /// </summary>
    public class RadioSourceCollection : ItemCollection, IRadioSourceCollection
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the RadioSourceCollection class.
        /// </summary>
        public RadioSourceCollection()
            : base()
        {
        }
        #endregion

        #region Methods
        #region ICollection implementation
        /// <summary>
        /// 
        /// </summary>
        /// <param name="radioSource"></param>
        /// <returns></returns>
        public bool Contains(IRadioSource radioSource)
        {
            Require.IsNotNull(radioSource);

            return m_items.Contains(radioSource);
        }

        /// <summary>
        /// Removes all elements from the IItemCollection.
        /// </summary>
        public void Clear()
        {
            m_items.Clear();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="radioSource"></param>
        public void Add(IRadioSource radioSource)
        {
            Require.IsNotNull(radioSource);
            // Duplicates are detected through RadioSource.Equals, meaning by Id only; a second
            // source with the same Id and another name is rejected.
            Require.IsTrue(!Contains(radioSource),
                    String.Format("'{0}' already exists", radioSource), typeof(ExistingItemException));

            m_items.Add(radioSource);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="radioSource"></param>
        public void Remove(IRadioSource radioSource)
        {
            Require.IsNotNull(radioSource);
            // Removal also matches by Id, so any instance with the same Id removes the stored one.
            Require.IsTrue(Contains(radioSource),
                    String.Format("'{0}' does not exist", radioSource), typeof(InexistentItemException));

            m_items.Remove(radioSource);
        }
        #endregion
        #endregion
    }
    #endregion

    #region RadioSources
    /// <summary>
    /// Provides collections containing RadioSource items.
    /// </summary>
    public class RadioSources : MusicDataProvider, IDataProvider
    {
        #region Constants
        /// <summary>
        /// 
        /// </summary>
        public const string Name = "DataProviders.RadioSources";
        #endregion

        #region Members
        /// <summary>
        /// 
        /// </summary>
        [NonSerialized]
        private static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();
        /// <summary>
        /// 
        /// </summary>
        private IMusic m_music;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the RadioSources class.
        /// </summary>
        public RadioSources(IMusicRepository musicRepository, IMusic source)
            : base(musicRepository, source)
        {
            m_music = source;
        }
        #endregion

        #region Properties
        #region IDataProvider Members
        #region PropertyNames
        /// <summary>
        /// Gets the names of the RadioSource properties.
        /// </summary>
        public string[] PropertyNames
        {
            get
            {
                return new string[] { "Id", "Name" };
            }
        }
        #endregion
        #endregion

        #region ISource Members
        /// <summary>
        /// Gets the data source of the radio_source.
        /// </summary>
        ISource IDataProvider.Source
        {
            get { return base.Source; }
        }

        #endregion
        #endregion

        #region Methods
        #region IDataProvider Members
        #region SelectItems
        /// <summary>
        /// Selects the items represented by a query.
        /// </summary>
        /// <param name="query">The query to be executed.</param>
        /// <returns>The items represented by the query.</returns>
        public IItemCollection SelectItems(Query query)
        {
            IItemCollection retVal = null;
            retVal = GetRadioSources(m_repository, m_music.Applications, query);

            return retVal;
        }
        #endregion
        #endregion
        #endregion

        #region Members
        /// <summary>
        /// 
        /// </summary>
        private IRadioSourceCollection GetRadioSources(IMusicRepository repository, IMusicApplicationCollection applications, Query query)
        {
            Require.IsNotNull(repository);
            Require.IsNotNull(query);

            Log.Verbose("Filter='{0}', sort='{1}'", query.Filter, query.Sort);

            // The filter is passed to the repository as-is; the query sort is logged but not
            // applied to the result.
            string[] ids = repository.SelectRadioSources(query.Filter);
            IRadioSourceCollection retVal = new RadioSourceCollection();

            // Same rules as the playlist sources: undefined or non-matching ids are skipped, and a
            // duplicate id makes Add throw ExistingItemException.
            foreach (string id in ids)
            {
                if (Enum.IsDefined(typeof(MusicApplicationIds), id))
                {
                    MusicApplicationIds currentId = (MusicApplicationIds)Enum.Parse(typeof(MusicApplicationIds), id);

                    // The Radio application itself is excluded, so only the other applications
                    // appear as radio sources.
                    if (currentId != MusicApplicationIds.Radio)
                    {
                        string name = applications[currentId].Name;
                        // Null names become "UnknownSource" because RadioSource requires a
                        // non-empty name and would otherwise reject the item.
                        name = (name == null) ? "UnknownSource" : name;

                        retVal.Add(RadioSource.Create(id, name));
                    }
                }
            }

            return retVal;
        }
        #endregion
    }
    #endregion
}

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    using Calbelia.Diagnostics;
    using Calbelia.Diagnostics.DesignByContract;
    using Calbelia.Diagnostics.Log;
    using Calbelia.StreamPoint.Source.Core;
    using Calbelia.StreamPoint.Source.Music.Applications.Core;
    using Calbelia.StreamPoint.Source.Music.Core;

    #region NoPlayerException
    /// <summary>
    /// Exception thrown when a media player is not installed on the system.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
    [Serializable]
    public class NoPlayerException : StreampointException
    {
        /// <summary>
        /// Initializes a new instance of the NoPlayerException class.
        /// </summary>
        public NoPlayerException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the NoPlayerException class with
        /// a specified error message.
        /// </summary>
        /// <param name="message">The error message </param>
        public NoPlayerException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the NoPlayerException class 
        /// with a specified error message and a reference to the inner exception.
        /// </summary>
        /// <param name="message">The error message </param>
        /// <param name="inner">The inner exception.</param>
        public NoPlayerException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the NoPlayerException class with 
        /// serialized data <paramref name="info"/> and the streaming context 
        /// <paramref name="context"/>.
        /// </summary>
        /// <param name="info">The serialized information.</param>
        /// <param name="context">The serialized context.</param>
        protected NoPlayerException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
    #endregion

    #region StreamingException
    /// <summary>
    /// Exception thrown when a streaming entity failed.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
    [Serializable]
    public class StreamingException : StreampointException
    {
        /// <summary>
        /// Initializes a new instance of the StreamingException class.
        /// </summary>
        public StreamingException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the StreamingException class with
        /// a specified error message.
        /// </summary>
        /// <param name="message">The error message </param>
        public StreamingException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the StreamingException class 
        /// with a specified error message and a reference to the inner exception.
        /// </summary>
        /// <param name="message">The error message </param>
        /// <param name="inner">The inner exception.</param>
        public StreamingException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the StreamingException class with 
        /// serialized data <paramref name="info"/> and the streaming context 
        /// <paramref name="context"/>.
        /// </summary>
        /// <param name="info">The serialized information.</param>
        /// <param name="context">The serialized context.</param>
        protected StreamingException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
    #endregion

    #region MusicApplicationBase
    /// <summary>
    /// 
    /// </summary>
    public abstract class MusicApplicationBase : Disposable
    {
        #region Members
        /// <summary>
        /// 
        /// </summary>
        [NonSerialized]
        private static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();
        /// <summary>
        /// 
        /// </summary>
        private IApplicationConfiguration m_configuration;
        /// <summary>
        /// 
        /// </summary>
        private IMusic m_music;
        /// <summary>
        /// 
        /// </summary>
        protected IMusicPlayer m_player;
        /// <summary>
        /// 
        /// </summary>
        protected IMusicLibrary m_library;
        #endregion

        #region Constructor/Destructor
        /// <summary>
        /// Initializes a new instance of the MusicApplicationBase class.
        /// </summary>
        protected MusicApplicationBase(IApplicationConfiguration configuration) 
            : this(configuration, null)
        {
        }
        /// <summary>
        /// The configuration is required because Id and Name are read from it; music may be null
        /// and is stored as given.
        /// </summary>
        public MusicApplicationBase(IApplicationConfiguration configuration, IMusic music)
        {
            Require.IsNotNull(configuration);

            m_configuration = configuration;
            m_music = music;
        }

        /// <summary>
        /// Releases the resources of the object.
        /// </summary>
        /// <param name="disposing">True if managed objects
        /// should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The log line reads Id, which comes from the configuration, so it still works after
            // the player and library are gone.
            Log.Info(String.Format("{0}.Dispose({1}), {2}", GetType().FullName, disposing, Id.ToString()));

            if (disposing)
            {
                // Player and library are disposed only on an explicit Dispose call; finalization
                // leaves them to their own cleanup.
                if (Player != null)
                {
                    Player.Dispose();
                }

                if (Library != null)
                {
                    Library.Dispose();
                }
            }
        }
        #endregion

        #region Methods
        #region ToString
        /// <summary>
        /// Returns a human readable string.
        /// </summary>
        /// <returns>A human readable string.</returns>
        public override string ToString()
        {
            return Id.ToString();
        }
        #endregion
        #endregion

        #region Properties
        /// <summary>
        /// 
        /// </summary>
        protected IMusic Music
        {
            get { return m_music; }
        }

        /// <summary>
        /// 
        /// </summary>
        public MusicApplicationIds Id
        {
            get { return m_configuration.Id; }
        }
        /// <summary>
        /// 
        /// </summary>
        public virtual string Name
        {
            get { return Id.ToString(); }
        }

        /// <summary>
        /// 
        /// </summary>
        public IMusicPlayer Player
        {
            get { return m_player; }
        }
        /// <summary>
        /// 
        /// </summary>
        public IMusicLibrary Library
        {
            get { return m_library; }
        }
        #endregion

    }
    #endregion

    #region DirectXApplication
    /// <summary>
    /// 
    /// </summary>
    public class DirectXApplication : MusicApplicationBase, IMusicApplication
    {
        #region Members
        /// <summary>
        /// 
        /// </summary>
        [NonSerialized]
        private static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();
        /// <summary>
        /// 
        /// </summary>
        private IApplicationConfiguration m_configuration;
        #endregion

        #region Constructor/Destructor
        #region DirectXApplication
        /// <summary>
        /// 
        /// </summary>
        public DirectXApplication(IApplicationConfiguration configuration, IMusic music)
            : base(configuration, music)
        {
            m_configuration = configuration;
            // Initialize reads m_configuration, so it has to be set on the line before.
            Initialize(music);
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Releases the resources of the object.
        /// </summary>
        /// <param name="disposing">True if managed objects
        /// should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            Log.Info(String.Format("{0}.Dispose({1}), {2}", GetType().FullName, disposing, Id.ToString()));

            try
            {

            }
            finally
            {
                // The finally block makes sure the base class still disposes the player even if
                // code added to the try block throws.
                base.Dispose(disposing);
            }
        }
        #endregion
        #endregion

        #region Properties
        #region Available
        /// <summary>
        /// Gets a boolean value that indicates if the player is available.
        /// </summary>
        public bool Available
        {
            // Availability depends only on the installed DirectShow version and not on whether a
            // player was created.
            get { return Calbelia.StreamPoint.DirectShow.Utils.IsDirectShowVersion; }
        }
        #endregion

        #region Version
        /// <summary>
        /// Gets the version of the player.
        /// </summary>
        public Version Version
        {
            get { return Calbelia.StreamPoint.DirectShow.Utils.DirectXVersion; }
        }
        #endregion
        #endregion

        #region Methods
        /// <summary>
        /// 
        /// </summary>
        private void Initialize(IMusic music)
        {
            // Without a player configuration no player is created and Player stays null; the base
            // Dispose accepts this.
            IPlayerConfiguration playerConfiguration = m_configuration.PlayerConfiguration;
            if (playerConfiguration != null)
            {
                m_player = new DirectXPlayer(this, playerConfiguration);
            }

            // This application never provides a library, so Library is always null.
            m_library = null;
        }
        #endregion

    }
    #endregion

    #region MusicApplicationPartBase
    /// <summary>
    /// 
    /// </summary>
    public abstract class MusicApplicationPartBase : Disposable
    {
        #region Members
        /// <summary>
        /// 
        /// </summary>
        [NonSerialized]
        private static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();
        /// <summary>
        /// 
        /// </summary>
        IMusicApplication m_parent;
        /// <summary>
        /// 
        /// </summary>
        protected IMusic m_music;
        /// <summary>
        /// 
        /// </summary>
        protected bool m_cancelRequested;
        /// <summary>
        /// 
        /// </summary>
        private MusicApplicationIds m_id;
        #endregion

        #region Constructor/Destructor
        /// <summary>
        /// 
        /// </summary>
        protected MusicApplicationPartBase() : this(null, MusicApplicationIds.None, null)
        {
        }
        /// <summary>
        /// 
        /// </summary>
        public MusicApplicationPartBase(IMusicApplication parent, MusicApplicationIds id, IMusic music)
        {
            m_parent = parent;
            m_id = id;
            m_music = music;
        }

        /// <summary>
        /// Releases the resources of the object.
        /// </summary>
        /// <param name="disposing">True if managed objects
        /// should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            Log.MethodEntry(disposing);
        }
        #endregion

        #region Methods
        #region ToString
        /// <summary>
        /// Returns a human readable string.
        /// </summary>
        /// <returns>A human readable string.</returns>
        public override string ToString()
        {
            return Id.ToString();
        }
        #endregion
        #endregion

        #region Properties
        #region Music
        /// <summary>
        /// 
        /// </summary>
        protected IMusic Music
        {
            get { return m_music; }
        }
        #endregion

        #region Id
        /// <summary>
        /// 
        /// </summary>
        public MusicApplicationIds Id
        {
            get { return m_id; }
            set { m_id = value; }
        }
        #endregion

        #region Parent
        /// <summary>
        /// 
        /// </summary>
        public IMusicApplication Parent
        {
            get { return m_parent; }
        }
        #endregion

        #region Available
        /// <summary>
        /// 
        /// </summary>
        public bool Available
        {
            // Parent is null when the parameterless constructor was used, so reading Available
            // then throws.
            get { return m_parent.Available; }
        }
        #endregion

        #region CancelRequested
        /// <summary>
        /// 
        /// </summary>
        public virtual bool CancelRequested
        {
            // The property can only be set; derived classes read m_cancelRequested directly or
            // through CheckCancellation.
            set { m_cancelRequested = value; }
        }
        #endregion
        #endregion

        #region Methods
        /// <summary>
        /// 
        /// </summary>
        protected void CheckCancellation()
        {
            // Cancellation is cooperative: long operations call this between steps, and it does
            // nothing until CancelRequested is set to true.
            if (!m_cancelRequested)
            {
                return;
            }

            Log.Info("CheckCancellation {0}", m_cancelRequested);

            // throws exception
            throw new Calbelia.OperationCanceledException();
        }
        #endregion

    }
    #endregion

    #region MusicPlayerBase
    /// <summary>
    /// 
    /// </summary>
    public abstract class MusicPlayerBase : MusicApplicationPartBase
    {
        #region Members
        /// <summary>
        /// 
        /// </summary>
        [NonSerialized]
        private static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();
        /// <summary>
        /// 
        /// </summary>
        protected IPlayerConfiguration m_configuration;
        #endregion

        #region Constructor/Destructor
        #region MusicPlayerBase
        /// <summary>
        /// 
        /// </summary>
        public MusicPlayerBase(IMusicApplication parent, IPlayerConfiguration configuration, MusicApplicationIds id, IMusic music)
            : base(parent, id, music)
        {
            m_configuration = configuration;
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Releases the resources of the object.
        /// </summary>
        /// <param name="disposing">True if managed objects
        /// should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            Log.MethodEntry(disposing);

            try
            {

            }
            finally
            {
                base.Dispose(disposing);
            }
        }
        #endregion

        #endregion

        #region Properties
        #region Configuration
        /// <summary>
        /// 
        /// </summary>
        public bool UserVisible
        {
            // All configuration properties read m_configuration without a check, so they throw
            // when the player was built with a null configuration.
            get { return m_configuration.UserVisible; }
        }

        /// <summary>
        /// 
        /// </summary>
        public int DefaultPriority
        {
            get { return m_configuration.DefaultPriority; }
        }

        /// <summary>
        /// 
        /// </summary>
        public int Priority
        {
            // Priority writes go straight to the shared player configuration, so every holder of
            // that configuration sees the new value.
            get { return m_configuration.Priority; }
            set { m_configuration.Priority = value; }
        }

        /// <summary>
        /// 
        /// </summary>
        public int OperationTimeout
        {
            get { return m_configuration.OperationTimeout; }
        }

        /// <summary>
        /// 
        /// </summary>
        public string PrivatePlaylistName
        {
            get { return m_configuration.PrivatePlaylistName; }
        }
        #endregion

        #region CanChange
        /// <summary>
        /// 
        /// </summary>
        public virtual bool CanChange
        {
            // By default the volume cannot be changed, and subclasses have to override this to
            // allow it.
            get { return false; }
        }
        #endregion

        #region Maximum
        /// <summary>
        /// 
        /// </summary>
        public virtual int Maximum
        {
            // By default the volume range tops out at 100; subclasses that allow changes can
            // override this limit.
            get { return 100; }
        }
        #endregion

        #region VolumeName
        /// <summary>
        /// 
        /// </summary>
        public virtual string VolumeName
        {
            // By default the volume name is the application id name, e.g. "Radio".
            get { return Id.ToString(); }
        }
        #endregion
        #endregion

        #region Methods
        #region OnUnsubscribeStreaming
        /// <summary>
        /// 
        /// </summary>
        public virtual void OnUnsubscribeStreaming()
        {
            // nothing to do
        }
        #endregion
        #endregion

        #region Events
        #region Finished
        /// <summary>
        /// 
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly", Justification = "EventHandler is not used")]
        public event EventHandler Finished;

        /// <summary>
        /// 
        /// </summary>
        protected void RaiseFinished(object sender, EventArgs e)
        {
            Log.MethodEntry();

            // The null check and the call read the event field twice, so a handler removed on
            // another thread in between could leave a null delegate; copy to a local if this is
            // raised from several threads.
            if (Finished != null)
            {
                Finished(sender, e);
            }
        }
        #endregion

        #region Streaming
        /// <summary>
        /// 
        /// </summary>
        private event StreamingEventHandler m_streaming;
        /// <summary>
        /// 
        /// </summary>
        public event StreamingEventHandler Streaming
        {
            add
            {
                m_streaming += value;
            }
            remove
            {
                // OnUnsubscribeStreaming runs before the handler is removed and on every remove
                // call, even when the handler was never added.
                OnUnsubscribeStreaming();
                m_streaming -= value;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        protected void RaiseStreaming(object sender, StreamingEventArgs e)
        {
            Log.MethodEntry();

            // The same double read applies to the streaming delegate.
            if (m_streaming != null)
            {
                m_streaming(sender, e);
            }
        }
        #endregion

        #region MediaError
        /// <summary>
        /// 
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly")]
        public event ErrorEventHandler MediaError;

        /// <summary>
        /// 
        /// </summary>
        protected void RaiseMediaError(object sender, ErrorEventArgs e)
        {
            Log.MethodEntry();

            if (MediaError != null)
            {
                MediaError(sender, e);
            }
        }
        #endregion

        #region Closed
        /// <summary>
        /// 
        /// </summary>
        public event EventHandler Closed;

        /// <summary>
        /// 
        /// </summary>
        protected void RaiseClosed(object sender, EventArgs e)
        {
            Log.MethodEntry();

            if (Closed != null)
            {
                Closed(sender, e);
            }
        }
        #endregion
        #endregion

    }
    #endregion
}
