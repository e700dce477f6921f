using System;


namespace Calbelia.StreamPoint.Source.Music.Core
{
	/// <summary>
	/// A class for Radio.
	/// </summary>
    [Serializable]
	public class RadioEventArgs : System.EventArgs
	{
        #region Constructors



        /// <summary>
        /// Instantiates a default RadioEventArgs instance.
        /// </summary>        
        protected RadioEventArgs() : this(null)
        {
        }


        /// <summary>
        /// Instantiates a RadioEventArgs instance with a IRadio.
        /// </summary>        
        public RadioEventArgs(IRadio radio)
        {
            // May be null, as with Empty.
            m_radio = radio;
        }


        #endregion



        #region Public statics



        /// <summary>
        /// Returns an empty instance of RadioEventArgs
        /// </summary>        
        public static RadioEventArgs Empty
        {
            get
            {
                // Returns a new instance with no radio on every call.
                return new RadioEventArgs();
            }
        }


        #endregion



        #region Public methods



        /// <summary>
        /// Returns a string representation of the event.
        /// </summary>        
        public override string ToString()
        {
            // The radio is null for the instance returned by Empty.
            return base.ToString() + ":" + (m_radio == null ? string.Empty : m_radio.ToString());
        }


        #endregion
		
		
		#region Public properties
        
        
        // Radio

        /// <summary>
        /// The music radio passed by this event.
        /// </summary>        
        public IRadio Radio
        {
            get
            { 
                return m_radio;
            }
        }

        #endregion
        
        
        #region Private data members


        // Radio
        private readonly IRadio m_radio;


        #endregion
	}
}
