#region System
using System;
using System.Drawing;
using System.Reflection;
#endregion
#region Calbelia
using Calbelia.Collections;
using Calbelia.Runtime.Remoting;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Device.Core;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Source.Core;
using System.IO;

#endregion

#region [rgn] Namespace Declarations

namespace Calbelia.StreamPoint.Device.MediaRemote 
{
	#region [rgn] Generic pourpose Resources Class

    /// <summary>
    /// This is a generic pourpose Resources class for my Forms.
    /// </summary>
	public class Resources 
	{
		#region [rgn] Private Fields
        /// <summary>
        /// The assembly which is from this class.  Assigned in Background constructor.
        /// </summary>
        private static Assembly m_assembly;

        #endregion

		#region [rgn] Static Constructor
		/// <summary>
		/// Constructor
		/// </summary>
        static Resources()
        {
            // regardless which assembly is the first to be loaded, the correct resource registration occurs.
                m_assembly = System.Reflection.Assembly.GetAssembly(typeof(Resources));
            // The static constructor runs once, before any member is used, so the resource table
            // is registered before the first GetObject.
            ResourcePool.Register(m_assembly);
        }
		#endregion

        #region [rgn] Public Methods


        /// <summary>
        /// Returns the stream of the font file for the indicated file name.
        /// </summary>
        public static Stream GetFontStream(string fileName)
        {
            // Embedded resource ids are prefixed with their folder, so "X.TTF" is looked up as
            // "Fonts.X.TTF".
            return GetObject("Fonts." + fileName) as Stream;
        }

        /// <summary>
        /// Returns the bitmap for the indicated icon file name.
        /// </summary>
        public static Bitmap GetMenuIcon(string fileName)
        {
            // Icons use the "Icons." prefix; a resource that is not a Bitmap gives null.
            return GetObject("Icons." + fileName) as Bitmap;
        }
        #endregion
        #region [rgn] Public Read-Only Properties
        /// <summary>
        /// Returns the internet radio root menu name.
        /// </summary>
        public static string InternetRadio
        {
            get { return GetObject("InternetRadio") as string; }
        }

        /// <summary>
        /// Returns the format used to show the total number of stations current displayed
        /// in a suffix to the root menu name.
        /// </summary>
        public static string NoStations
        {
            get
            {
                string noStationsFormat = GetObject("NumberOfStationsFormat") as string;
                // The format string may hold several parts separated by '/'; only the first part
                // is returned. A missing resource makes Split throw.
                return noStationsFormat.Split('/')[0];
            }
        }

        /// <summary>
        /// Returns the string for "All" media type.
        /// </summary>
        public static string All
        {
            get { return GetObject("All") as string; }
        }
        #endregion

        #region [rgn] Private Methods
        /// <summary>
        /// Gets a resource object from the assembly.
        /// </summary>
        /// <param name="id">ID of the object needed (.resx filename is added suffix)</param>
        /// <returns>The object</returns>
        private static object GetObject(string id)
        {
            // Callers cast the result with "as", so a missing resource or one of the wrong type
            // reaches them as null.
            return ResourcePool.GetResourceTable(m_assembly).GetObject(id);
        }
        #endregion
    }

	#endregion
}
#endregion
