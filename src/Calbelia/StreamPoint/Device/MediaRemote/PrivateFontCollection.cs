#region System
using System;
using System.Drawing;
using System.IO;
using System.Drawing.Text;
#endregion
#region Calbelia
using Calbelia.StreamPoint.Base;
#endregion

#region [rgn] Namespace Declarations

namespace Calbelia.StreamPoint.Device.MediaRemote
{
    /// <summary>
    /// Class that encapsulate a <code>PrivateFontCollection</code>.
    /// </summary>
    /// <remarks>
    /// This class is implemented as a singleton because there is no simple way to unload
    /// the <code>PrivateFontCollection</code>. 
    /// </remarks>
    internal class PrivateFontCollection : Disposable
    {
        #region [rgn] Singleton methods
        /// <summary>
        /// Instance of the singleton.
        /// </summary>
        static PrivateFontCollection m_instance = null;

        /// <summary>
        /// Attribute that gives the unique allowed instance of <code>PrivateFontCollection</code>.
        /// </summary>
        public static PrivateFontCollection Instance
        {
            // The first access creates the instance and loads all fonts; later accesses return
            // that same instance.
            get 
            {
                if (m_instance == null)
                    return m_instance = new PrivateFontCollection();
                else
                    return m_instance;
            }
        }
        #endregion

        #region [rgn] Private Fields
        /// <summary>
        /// Encapsulated <code>System.Drawing.Private.FontCollection</code>
        /// used as a collection of private fonts.
        /// </summary>
        private System.Drawing.Text.PrivateFontCollection m_privateFontCollection;
        #endregion

        #region [rgn] Private methods

        /// <summary>
        /// Constructor : simply constructor and then call the <code>LoadFonts</code> method.
        /// </summary>
        private PrivateFontCollection()
        {
            // The collection must exist before LoadTenacityFonts adds files to it.
            m_privateFontCollection = new System.Drawing.Text.PrivateFontCollection();
            LoadTenacityFonts();
        }

        #endregion

        #region [rgn] Disposable Overridable Region

        /// <summary>
        /// Override of the <code>Disposable.Dispose()</code> method.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_privateFontCollection.Dispose();
            }
        }
        #endregion

        #region [rgn] Public Properties

        #region [rgn] FontFamilies Property

        /// <summary>
        /// Property that gives the fonts families defined in the encapsulated
        /// <code>System.Drawing.Private.FontCollection</code>.
        /// </summary>
        public FontFamily[] FontFamilies
        {
            get { return m_privateFontCollection.Families; }
        }
        #endregion

        #endregion

        #region [rgn] Public Methodss

        /// <summary>
        /// Check if this collection contains a font with the given Family Name.
        /// </summary>
        /// <param name="name">
        /// Family Name of the font to find in this collection.
        /// </param>
        /// <returns>
        /// True if the collection contains the font, false otherwise.
        /// </returns>
        public bool ContainsFontFamily(string name)
        {
            // Family names are compared exactly and are case sensitive.
            foreach (FontFamily fontFamily in this.FontFamilies)
            {
                if (fontFamily.Name == name)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Retreive a font with the given Family Name from this collection.
        /// </summary>
        /// <param name="name">
        /// Family Name of the font to reteive from this code.
        /// </param>
        /// <returns>
        /// The font if it is contained, null otherwise.
        /// </returns>
        public FontFamily GetFontFamily(string name)
        {
            // Returns the first family whose name matches, or null when none does.
            foreach (FontFamily fontFamily in this.FontFamilies)
            {
                if (fontFamily.Name == name)
                    return fontFamily;
            }
            return null;
        }
        #endregion

        #region [rgn] LoadTenacityFonts Method

        /// <summary>
        /// Method that add Tenacity fonts to the font collection.        
        /// </summary>
        /// <remarks>
		/// The fonts are loaded from embedded resources and saved using the loaded font names to a file
        /// in the Windows temporary file directory. The list of added font names depends on the list of font resources - Fonts folder
        /// in the Calbelia.MediaDevice.Resources project.
        /// </remarks>
        private void LoadTenacityFonts()
        {
			// Each name must match an embedded resource under "Fonts."; GetFontStream returns null
			// otherwise, and reading Length on that null throws.
			string[] tenacityFontNames = new string[]
			{
			"TENAB___.TTF",
			"TENAC___.TTF",
			"TENACB__.TTF",
			"TENACITY.TTF",
			"TENAE___.TTF",
			"TENAEB__.TTF"
			};

			foreach (string tenacityFontName in tenacityFontNames)
			{
				Stream stream = Resources.GetFontStream(tenacityFontName);
				BinaryReader br = new BinaryReader(stream);
				// The int cast assumes each font resource is smaller than 2 GB.
				int length = (int)stream.Length;
				byte[] bytes = br.ReadBytes(length);
				// AddFontFile takes a file path, so each font is copied to the temp folder under
				// its own name. FileMode.Create overwrites any earlier copy.
				string filePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(),tenacityFontName);
				FileStream fs = new FileStream(filePath,FileMode.Create, FileAccess.Write);
				fs.Write(bytes,0,length);
				fs.Close();

				// The file is closed first so that its whole content is on disk when GDI+ loads
				// it.
				m_privateFontCollection.AddFontFile(filePath);
			}
        }

        #endregion
    }
}

#endregion
