/*
 * Prepares the program's four XML configuration files at startup and checks the music repository
 * file. Create first makes sure the folder for each configuration path exists. It then handles the
 * StreamPoint, Music, SourceEngine and Device files in that order, through four methods of the
 * same shape. If a file is missing, it is built from an XML resource embedded in a component
 * assembly, stamped with this assembly's version and saved. The file is then loaded, and one that
 * fails to parse as XML is deleted and rebuilt from that resource. ValidateMusicRepositoryXml and
 * RemoveCorruptedRepositoryAndFileIndex apply a similar recovery to the music user file and the
 * file index.
 */
using System;
using Calbelia.IO;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Core.UI;
using Calbelia.StreamPoint.Device.Core;
using Calbelia.StreamPoint.Source.Core;
using System.Reflection;
using System.IO;
using System.Xml;
using System.Windows.Forms;

namespace Calbelia.StreamPoint.Engine
{

    sealed internal class AppSettings : Calbelia.StreamPoint.Core.Configuration
    {
        /// <summary>
        /// Shared by every static method here for entry, creation and error logging.
        /// </summary>
        [NonSerialized]
        private static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();

        /// <summary>
        /// Private and the only constructor, so the class is used solely through its static
        /// members.
        /// </summary>
        private AppSettings() { }

        /// <summary>
        /// The folders are ensured before the four file methods below run, since each of them may
        /// save a new file under those paths.
        /// </summary>
        public static void Create()
        {
            PathServices.EnsureFolderExists(Calbelia.StreamPoint.Core.Configuration.StreamPointConfigurationFilePath);
            PathServices.EnsureFolderExists(Calbelia.StreamPoint.Core.Configuration.MusicConfigurationFilePath);
            PathServices.EnsureFolderExists(Calbelia.StreamPoint.Core.Configuration.SourceEngineConfigurationFilePath);
            PathServices.EnsureFolderExists(Calbelia.StreamPoint.Core.Configuration.DeviceConfigurationFilePath);

            CreateStreamPointConfigFile();
            CreateMusicConfigFile();
            CreateSourceEngineConfigFile();
            CreateMediaRemoteConfigFile();
        }

        private static void UpdateVersionInConfigurationFile(ConfigurationBase configuration)
        {
            Assembly currentExecutingAssembly = Assembly.GetExecutingAssembly();
            configuration.Version = currentExecutingAssembly.GetName().Version.ToString();
        }


        /// <summary>
        /// Manifest resource names carry a namespace and folder prefix, so a suffix match is used:
        /// "Music.xml" matches a name like "Some.Namespace.Music.xml". The first match in manifest
        /// order wins, and String.Empty is returned when no name ends with the given text.
        /// </summary>
        private static string GetConfigXmlResourceName(string defaultConfigurationResourceName, Assembly configurationResourceAssembly)
        {
            // Get a list of resource names from the manifest. 
            string[] resNames = configurationResourceAssembly.GetManifestResourceNames();         
            foreach (string resName in resNames)
            {                
                if (resName.EndsWith(defaultConfigurationResourceName))
                {
                    return resName;  
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// Reads the whole embedded resource found by GetConfigXmlResourceName as text, using
        /// StreamReader's default UTF-8 decoding with byte-order-mark detection.
        /// </summary>
        private static string GetConfigurationFileContent(string defaultConfigurationResourceName, Assembly configurationResourceAssembly)
        {
            Stream input = null;
            StreamReader reader = null;
            String defaultStreamPointConfigurationFileContent = String.Empty;

            String configResourceName = GetConfigXmlResourceName(defaultConfigurationResourceName, configurationResourceAssembly);
            try
            {
                input = configurationResourceAssembly.GetManifestResourceStream(configResourceName);
                reader = new StreamReader(input);
                defaultStreamPointConfigurationFileContent = reader.ReadToEnd();
            }
            finally
            {
                // Both the stream and the reader are closed even when reading throws, so the
                // resource stream is not left open.
                if (input != null)
                {
                    input.Close();
                }
                if (reader != null)
                {
                    reader.Close();
                }
                input = null;
                reader = null;
            }
            return defaultStreamPointConfigurationFileContent;
        }

        /// <summary>
        /// Creates the StreamPoint file from StreamPoint.xml in the Engine component assembly when
        /// it is absent, then loads it to check that it parses.
        /// </summary>
        private static void CreateStreamPointConfigFile()
        {
            if (false == File.Exists(Core.Configuration.StreamPointConfigurationFilePath))
            {                
                string configXml = GetConfigurationFileContent("StreamPoint.xml", Assembly.GetAssembly(typeof(Calbelia.StreamPoint.Engine.Component)));
                
                // The two-argument constructor builds the configuration from the given XML text,
                // which Save then writes to the path.
                StreamPointConfiguration streamPointConfiguration = new StreamPointConfiguration(Core.Configuration.StreamPointConfigurationFilePath, configXml);

                UpdateVersionInConfigurationFile(streamPointConfiguration);

                streamPointConfiguration.Save();

                Log.DoLog("Created config file '{0}'", Core.Configuration.StreamPointConfigurationFilePath);
            }

            StreamPointConfiguration configuration;
            try
            {
                // The one-argument constructor reads the file from disk, and malformed XML
                // surfaces here as XmlException.
                configuration = new StreamPointConfiguration(Core.Configuration.StreamPointConfigurationFilePath);
            }
            catch (XmlException xmlException)
            {
                Log.Error(false, xmlException);
                
                MessageBox.Show(Resources.RecoveryMessage, Calbelia.StreamPoint.Core.UI.Resources.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Once the bad file is deleted, the recursive call finds no file and rebuilds it
                // from the embedded default. This frame then returns, so its own Default check
                // below is skipped.
                File.Delete(Core.Configuration.StreamPointConfigurationFilePath);

                CreateStreamPointConfigFile();
                return;
            }

            // After the first successful load, a Default flag that is true is cleared and saved,
            // so later starts find it false and skip the save.
            if (configuration.Default == true)
            {
                configuration.Default = false;
                configuration.Save();
            }            
        }

        /// <summary>
        /// Same sequence as CreateStreamPointConfigFile, using SourceConfiguration and Music.xml
        /// from the music source engine assembly.
        /// </summary>
        private static void CreateMusicConfigFile()
        {
            Log.LogMethodEntry();
            if (false == File.Exists(Core.Configuration.MusicConfigurationFilePath))
            {                
                string configXml = GetConfigurationFileContent("Music.xml", Assembly.GetAssembly(typeof(Calbelia.StreamPoint.Source.Music.Engine.Component)));

                SourceConfiguration musicConfiguration = new SourceConfiguration(Core.Configuration.MusicConfigurationFilePath, configXml);

                UpdateVersionInConfigurationFile(musicConfiguration);

                musicConfiguration.Save();

                Log.DoLog("Created config file '{0}'", Core.Configuration.MusicConfigurationFilePath);
            }

            SourceConfiguration configuration;
            try
            {                
                configuration = new SourceConfiguration(Core.Configuration.MusicConfigurationFilePath);
            }
            catch (XmlException xmlException)
            {
                Log.Error(false, xmlException);
                MessageBox.Show(Resources.RecoveryMessage, Calbelia.StreamPoint.Core.UI.Resources.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);

                File.Delete(Core.Configuration.MusicConfigurationFilePath);

                CreateMusicConfigFile();
                return;
            }

            if (configuration.Default == true)
            {
                configuration.Default = false;
                configuration.Save();
            }            
        }

        /// <summary>
        /// Same sequence for the source engine file, built from SourceEngine.xml in the source
        /// engine assembly.
        /// </summary>
        private static void CreateSourceEngineConfigFile()
        {
            Log.LogMethodEntry();
            if (false == File.Exists(Core.Configuration.SourceEngineConfigurationFilePath))
            {                
                string configXml = GetConfigurationFileContent("SourceEngine.xml", Assembly.GetAssembly(typeof(Calbelia.StreamPoint.Source.Engine.Component)));

                Calbelia.StreamPoint.Source.Engine.SourceEngineConfiguration sourceEngineConfiguration = new Calbelia.StreamPoint.Source.Engine.SourceEngineConfiguration(Core.Configuration.SourceEngineConfigurationFilePath, configXml);

                UpdateVersionInConfigurationFile(sourceEngineConfiguration);

                sourceEngineConfiguration.Save();

                Log.DoLog("Created config file '{0}'", Core.Configuration.SourceEngineConfigurationFilePath);
            }

            Calbelia.StreamPoint.Source.Engine.SourceEngineConfiguration configuration;
            try
            {
                configuration = new Calbelia.StreamPoint.Source.Engine.SourceEngineConfiguration(Core.Configuration.SourceEngineConfigurationFilePath);
            }
            catch (XmlException xmlException)
            {
                Log.Error(false, xmlException);                
                MessageBox.Show(Resources.RecoveryMessage, Calbelia.StreamPoint.Core.UI.Resources.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                File.Delete(Core.Configuration.SourceEngineConfigurationFilePath);
                CreateSourceEngineConfigFile();
                return;
            }

            if (configuration.Default == true)
            {
                configuration.Default = false;
                configuration.Save();
            }            
        }

        /// <summary>
        /// Same sequence for the device file, built from Device.xml in the media remote device
        /// assembly and stored at the device configuration path.
        /// </summary>
        private static void CreateMediaRemoteConfigFile()
        {
            if (false == File.Exists(Core.Configuration.DeviceConfigurationFilePath))
            {
                string configXml = GetConfigurationFileContent("Device.xml", Assembly.GetAssembly(typeof(Calbelia.StreamPoint.Device.MediaRemote.Component)));

                DeviceConfiguration mediaControllerConfiguration = new DeviceConfiguration(Core.Configuration.DeviceConfigurationFilePath, configXml);

                UpdateVersionInConfigurationFile(mediaControllerConfiguration);

                mediaControllerConfiguration.Save();

                Log.DoLog("Created config file '{0}'", Core.Configuration.DeviceConfigurationFilePath);
            }

            DeviceConfiguration configuration;
            try
            {
                configuration = new DeviceConfiguration(Core.Configuration.DeviceConfigurationFilePath);
            }
            catch (XmlException xmlException)
            {
                Log.Error(false, xmlException);
                MessageBox.Show(Resources.RecoveryMessage, Calbelia.StreamPoint.Core.UI.Resources.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                File.Delete(Core.Configuration.DeviceConfigurationFilePath);
                CreateMediaRemoteConfigFile();
                return;
            }

            if (configuration.Default == true)
            {
                configuration.Default = false;
                configuration.Save();
            }            
        }

        /// <summary>
        /// Loads the music user file only to test that it is well-formed XML, and the document is
        /// then discarded. When the file is missing nothing happens. Only XmlException is caught,
        /// so other load errors reach the caller.
        /// </summary>
        internal static void ValidateMusicRepositoryXml()
        {
            XmlDocument musicDocument = new XmlDocument();
            try
            {                                                
                if (File.Exists(Core.Configuration.MusicUserFilePath))
                    musicDocument.Load(Core.Configuration.MusicUserFilePath);
                   
            }
            catch (XmlException xmlException)
            {
                Log.Error(false, xmlException);               
                MessageBox.Show(Resources.RecoveryMessage, Calbelia.StreamPoint.Core.UI.Resources.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);               
                // The file index is removed along with the repository file, so neither is left
                // behind without the other.
                RemoveCorruptedRepositoryAndFileIndex();                 
            }            
        }

        /// <summary>
        /// File.Delete does not throw when a file is missing, so this can be called whether or not
        /// either file exists.
        /// </summary>
        internal static void RemoveCorruptedRepositoryAndFileIndex()
        {
            File.Delete(Core.Configuration.MusicUserFilePath);            
            File.Delete(Core.Configuration.FileIndexFilePath);           
        }
    }
}
