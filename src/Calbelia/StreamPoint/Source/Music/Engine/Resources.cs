/*
 * Supplies the music engine's localized texts and a test sound file. A static constructor
 * registers this assembly with ResourcePool before first use. Every text property then reads its
 * named entry from this assembly's resource table, and the formatting helpers insert a name into a
 * looked-up template. CreateAndReturnTestSoundFileName copies an embedded sound resource into a
 * folder on disk the first time it is needed and returns the file's path.
 */
using System;
using System.IO;
using System.Reflection;

using Calbelia.StreamPoint.Base;
using Calbelia.IO;

namespace Calbelia.StreamPoint.Source.Music.Engine
{

  public class Resources
  {

        #region Constructor
        /// <summary>
        /// Runs once before the first use of any member, so every GetString call below finds the
        /// assembly already registered with ResourcePool.
        /// </summary>
        static Resources()
        {
            m_assembly = Assembly.GetAssembly(typeof (Resources));
            ResourcePool.Register(m_assembly);
        }
        #endregion
    
        #region Public functions and methods

        #region Conveniency properties
        /// <summary>
        /// Each text property passes its resource entry name to GetString on every access. Renaming
        /// an entry in the resource file requires changing the matching string here.
        /// </summary>
        public static string SynchronizeActionText
        {
            get { return GetString("SynchronizeLibraryAction"); }
        }

        /// <summary>
        /// This is a plain name, not a resource lookup. It is used both to find the embedded
        /// resource and to name the copied file.
        /// </summary>
        public static string TestSoundFileName
        {
            get { return "TestSound.mp3"; }
        }

        /// <summary>
        /// Returns the destination path whether or not the file was just written. A file that
        /// already exists is left unchanged.
        /// </summary>
        public static string CreateAndReturnTestSoundFileName(string path)
        {
            Stream inStream = null;
            string res = string.Empty;
            string dest = string.Empty;

            string[] resNames = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceNames();
            foreach (string resName in resNames)
            {
                // Matches by substring, because manifest names carry a prefix before the file
                // name. The first name containing it wins, and res stays empty if none does.
                if (resName.IndexOf(TestSoundFileName) >= 0)
                {
                    res = resName;
                    break;
                }
            }

            BinaryReader reader = null;
            BinaryWriter writer = null;
            try
            {
                // Plain concatenation, so path must already end in a directory separator: a path
                // of dir\ gives dir\TestSound.mp3.
                dest = path + TestSoundFileName;
                
                PathServices.EnsureFolderExists(dest);
                if (!File.Exists(dest))
                {
                    inStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(res);
                    Stream outStream = File.Create(dest);
                    reader = new BinaryReader(inStream);
                    writer = new BinaryWriter(outStream);
                    // Reads the whole resource into memory in one call. The length is cast to int,
                    // which covers resources under 2 GB.
                    writer.Write(reader.ReadBytes((int)inStream.Length));
                    writer.Flush();
                }
            }
            finally
            {
                // Cleanup runs even if copying throws. Closing the writer also closes the file
                // stream created above, which has no variable of its own.
                if(inStream != null)
                {
                    inStream.Close();
                }
                if(writer != null)
                {
                    writer.Close();
                }
                if(reader != null)
                {
                    reader.Close();
                }
            }

            return dest;
        }

        public static string ConnectingMessage
        {
            get { return GetString("ConnectingMessage"); }
        }

        public static string Radio
        {
            get { return GetString("Radio"); }
        }

        public static string MyMusic
        {
            get { return GetString("MyMusic"); }
        }

        public static string CannotFindSong
        {
            get { return GetString("CannotFindSong"); }
        }

        public static string CannotPlaySong
        {
            get { return GetString("CannotPlaySong"); }
        }

        public static string CannotPlayRadio
        {
            get { return GetString("CannotPlayRadio"); }
        }

        public static string OperationFailed
        {
            get { return GetString("OperationFailed"); }
        }

        /// <summary>
        /// playerName fills placeholder {0} of the PlayerProblem template. A template without a
        /// placeholder comes back unchanged.
        /// </summary>
        public static string PlayerProblem(string playerName)
        {
            return string.Format(GetString("PlayerProblem"), playerName);
        }

        public static string PlayerBlocked
        {
            get { return GetString("PlayerBlocked"); }
        }

        public static string WmpLoginWindowCaptionRegex
        {
            get { return GetString("WmpLoginWindowCaptionRegex"); }
        }

        public static string WindowsMediaPlayerDisplayName
        {
            get
            {
                return GetString("WindowsMediaPlayerDisplayName");
            }
        }

        public static string ITunesDisplayName
        {
            get
            {
                return GetString("iTunesDisplayName");
            }
        }

        public static string MusicmatchDisplayName
        {
            get
            {
                return GetString("MusicmatchDisplayName");
            }
        }

        public static string FileSystemDisplayName
        {
            get
            {
                return GetString("FileSystemDisplayName");
            }
        }
        
        /// <summary>
        /// applicationName fills placeholder {0} of the LicenceAcquisitionMessage template.
        /// </summary>
        public static string GetLicenceAcquisitionMessageFor(string applicationName)
        {
            return string.Format(GetString("LicenceAcquisitionMessage"), applicationName);
        }

        public static string PreparingToPlay
        {
            get
            {
                return GetString("PreparingToPlay");
            }
        }
        
        /// <summary>
        /// applicationName fills placeholder {0} of the WithPlayer template.
        /// </summary>
        public static string WithPlayer(string applicationName)
        {
            return string.Format(GetString("WithPlayer"), applicationName);
        }
        #endregion
        #endregion
    
        #region Private functions and methods
        /// <summary>
        /// Every text goes through here. On each call the resource table registered for this
        /// assembly is fetched from ResourcePool and asked for entry id.
        /// </summary>
        private static string GetString(string id)
        {
            return ResourcePool.GetResourceTable(m_assembly).GetString(id);
        }
        #endregion
    
        #region Member Data
        private static Assembly m_assembly;
        #endregion
  }
}
