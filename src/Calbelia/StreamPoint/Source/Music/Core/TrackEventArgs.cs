using System;


namespace Calbelia.StreamPoint.Source.Music.Core
{
	/// <summary>
	/// A class for a track.
	/// </summary>
    [Serializable]
	public class TrackEventArgs : System.EventArgs
	{
        #region Constructors



        /// <summary>
        /// Instantiates a default TrackEventArgs instance.
        /// </summary>        
        protected TrackEventArgs() : this(null)
        {
        }


        /// <summary>
        /// Instantiates a TrackEventArgs instance with a track.
        /// </summary>        
        public TrackEventArgs(IMusicTrack track)
        {
            // May be null, as with Empty.
            m_track = track;
        }


        #endregion



        #region Public statics



        /// <summary>
        /// Returns an empty instance of TrackEventArgs
        /// </summary>        
        public static TrackEventArgs Empty
        {
            get
            {
                // Returns a new instance with no track on every call.
                return new TrackEventArgs();
            }
        }


        #endregion



        #region Public methods



        /// <summary>
        /// Returns a string representation of the event.
        /// </summary>        
        public override string ToString()
        {
            // The track may be null, which is the case for the instance returned by Empty.
            return base.ToString() + ":" + (m_track == null ? string.Empty : m_track.ToString());
        }


        #endregion
		
		
		#region Public properties
        
        
        // Track

        /// <summary>
        /// The music track passed by this event.
        /// </summary>        
        public IMusicTrack Track
        {
            get
            { 
                return m_track;
            }
        }

        #endregion
        
        
        #region Private data members


        // Track
        private readonly IMusicTrack m_track;


        #endregion
	}
}
