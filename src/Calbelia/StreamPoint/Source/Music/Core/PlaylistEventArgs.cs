using System;


namespace Calbelia.StreamPoint.Source.Music.Core
{
	/// <summary>
	/// A class for a playlist.
	/// </summary>
    [Serializable]
	public class PlaylistEventArgs : System.EventArgs
	{
        #region Constructors



        /// <summary>
        /// Instantiates a default PlaylistEventArgs instance.
        /// </summary>        
        protected PlaylistEventArgs() : this(null)
        {
        }
        
        
        /// <summary>
        /// Instantiates a PlaylistEventArgs instance with the specified playlist.
        /// </summary>        
        public PlaylistEventArgs(IMusicPlaylist playlist)
        {
            // May be null, as with Empty.
            m_playlist = playlist;
        }


        #endregion



        #region Public statics



        /// <summary>
        /// Returns an empty instance of PlaylistEventArgs
        /// </summary>        
        public static PlaylistEventArgs Empty
        {
            get
            {
                // Returns a new instance with no playlist on every call.
                return new PlaylistEventArgs();
            }
        }


        #endregion



        #region Public methods



        /// <summary>
        /// Returns a string representation of the event.
        /// </summary>        
        public override string ToString()
        {
            // Uses an empty string when the playlist is null, which is the case for the instance returned by
            // Empty.
            return base.ToString() + ":" + (m_playlist == null ? string.Empty : m_playlist.ToString());
        }


        #endregion
		
		
		#region Public properties
        
        
        // Playlist

        /// <summary>
        /// The music playlist passed by this event.
        /// </summary>        
        public IMusicPlaylist Playlist
        {
            get
            { 
                return this.m_playlist;
            }
        }

        #endregion
        
        
        #region Private data members


        // Playlist
        private readonly IMusicPlaylist m_playlist;


        #endregion
	}
}
