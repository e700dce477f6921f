/*
 * Copies selected user settings into the current music and source-engine configuration files. The
 * settings come from backup copies of those files, kept in a folder under %TEMP%. MigrationNeeded
 * runs the migration only when both backups exist and the music backup's version starts with 1.0.
 * or 1.1.; Migrate then runs the two migrations independently. Each migration edits the current
 * file in memory with XPath lookups, saves it over the original and only then deletes its backup.
 */
namespace Calbelia.StreamPoint.Engine
{
    using System;
    using System.Xml;
    using Diagnostics.Log;

    public class UserSettingsMigrator
    {
        /// <summary>
        /// Expands %TEMP% to its environment value and appends the guid followed by BCKP as a
        /// folder name ending in a backslash.
        /// </summary>
        private static readonly string TempFolderPath = Environment.ExpandEnvironmentVariables( string.Format( @"%{0}%\{1}BCKP\", TempFolderPathEnvironmentVariable, Guid ) );
        /// <summary>
        /// Static readonly initializers run in textual order, so TempFolderPath must stay above
        /// these two; the constants it uses are compile-time values and are not affected.
        /// </summary>
        private static readonly string TempMusicConfigurationFilePath = TempFolderPath + "Music.xml";
        private static readonly string TempSourceEngineConfigurationFilePath = TempFolderPath + "SourceEngine.xml";

        // The application guid is used so that uninstallation can locate and remove the backup files generated during installation.
        private const string Guid = "{3A7542A6-1232-4E86-B2F0-A4FC22F595FB}";
        private const string TempFolderPathEnvironmentVariable = "TEMP";

        public static bool MigrationNeeded
        {
            get
            {
                // Both backups must exist, even though only the music backup's version is read.
                if( !System.IO.File.Exists( TempMusicConfigurationFilePath ) )
                {
                    return false;
                }
                if( !System.IO.File.Exists( TempSourceEngineConfigurationFilePath ) )
                {
                    return false;
                }
                XmlDocument doc = new XmlDocument();
                // With no resolver, external references in the file are not fetched.
                doc.XmlResolver = null;
                doc.Load( TempMusicConfigurationFilePath );
                //get the version number value
                string versionAttribField = doc.SelectSingleNode( "/Root/@version" ).InnerText;
                // Example: 1.1.5 qualifies, while 1.10.2 does not, because its fourth character is
                // 0 rather than a dot.
                if( versionAttribField.StartsWith( "1.0." ) || versionAttribField.StartsWith( "1.1." ) )
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public static void Migrate()
        {
            // Two separate try blocks: a failure in the music migration is logged as a warning and
            // the audio outputs are still migrated; nothing is rethrown.
            try
            {
                MigrateMusicSettings();
            }
            catch( Exception e )
            {
                Log.Warning( e );
            }
            try
            {
                MigrateAudioOutputs();
            }
            catch( Exception e )
            {
                Log.Warning( e );
            }
        }

        private static void MigrateMusicSettings()
        {
            // Without a current music file nothing is changed and the backup stays.
            if( !System.IO.File.Exists( StreamPoint.Core.Configuration.MusicConfigurationFilePath ) )
            {
                return;
            }
            // Load all settings
            XmlDocument oldDoc = new XmlDocument();
            oldDoc.XmlResolver = null;
            oldDoc.Load( TempMusicConfigurationFilePath );
            XmlDocument newDoc = new XmlDocument();
            newDoc.XmlResolver = null;
            newDoc.Load( StreamPoint.Core.Configuration.MusicConfigurationFilePath );
            // Save Shuffle Setting
            XmlNode oldShuffleNode = oldDoc.SelectSingleNode( "/Root/ShuffleMaximizeArtistVariety" );
            XmlNode newShuffleNode = newDoc.SelectSingleNode( "/Root/ShuffleMaximizeArtistVariety" );
            // Only the enabled attribute of the shuffle node is carried over.
            newShuffleNode.SelectSingleNode( "@enabled" ).InnerText = oldShuffleNode.SelectSingleNode( "@enabled" ).InnerText;
            // Restore all non-default settings
            foreach( XmlNode oldAppNode in oldDoc.SelectNodes( "/Root/Applications/Application" ) )
            {
                string appKey = oldAppNode.Attributes[ "id" ].InnerText;
                // Matched by id, which is written into the XPath predicate inside single quotes.
                XmlNode newAppNode = newDoc.SelectSingleNode( string.Format( "/Root/Applications/Application[@id='{0}']", appKey ) );
                // DirectX gets no library, content or folder settings, only the player priority
                // below.
                if( appKey != "DirectX" )
                {
                    // Restore Library Settings
                    XmlNode oldSourceNode = oldAppNode.SelectSingleNode( "Library" );
                    XmlNode newSourceNode = newAppNode.SelectSingleNode( "Library" );
                    // Aggregation mode is element text and aggregation order is an attribute of
                    // Library; both overwrite the new values.
                    newSourceNode.SelectSingleNode( "AggregationMode" ).InnerText = oldSourceNode.SelectSingleNode( "AggregationMode" ).InnerText;
                    newSourceNode.SelectSingleNode( "@aggregationOrder" ).InnerText = oldSourceNode.SelectSingleNode( "@aggregationOrder" ).InnerText;
                    // Restore Song Settings
                    XmlNode oldContentNode = oldSourceNode.SelectSingleNode( "Content" );
                    XmlNode newContentNode = newSourceNode.SelectSingleNode( "Content" );
                    // Track, playlist and radio switches are copied one by one; other content
                    // settings keep their new values.
                    newContentNode.SelectSingleNode( "Tracks/@enabled" ).InnerText = oldContentNode.SelectSingleNode( "Tracks/@enabled" ).InnerText;
                    newContentNode.SelectSingleNode( "Playlists/@enabled" ).InnerText = oldContentNode.SelectSingleNode( "Playlists/@enabled" ).InnerText;
                    newContentNode.SelectSingleNode( "Radios/@enabled" ).InnerText = oldContentNode.SelectSingleNode( "Radios/@enabled" ).InnerText;
                    if( appKey == "FileSystem" )
                    {
                        // Restore Folder Settings
                        XmlNode oldFoldersNode = oldSourceNode.SelectSingleNode( "Folders" );
                        XmlNode newFoldersNode = newSourceNode.SelectSingleNode( "Folders" );
                        newFoldersNode.SelectSingleNode( "@includeSubfolders" ).InnerText = oldFoldersNode.SelectSingleNode( "@includeSubfolders" ).InnerText;
                        // Backup folders are appended after any folders already in the new file;
                        // existing entries are not removed or checked for duplicates.
                        foreach( XmlNode oldFolderNode in oldFoldersNode.SelectNodes( "Folder" ) )
                        {
                            XmlNode newFolderNode = newFoldersNode.AppendChild( newDoc.CreateElement( "Folder" ) );
                            XmlAttribute pathAttrib = newFolderNode.Attributes.Append( newDoc.CreateAttribute( "path" ) );
                            pathAttrib.InnerText = oldFolderNode.SelectSingleNode( "@path" ).InnerText;
                        }
                    }
                }
                // Player priority is restored for every application except FileSystem and
                // MusicMatch, DirectX included.
                if( appKey != "FileSystem" && appKey != "MusicMatch" )
                {
                    // Restore Player Priority Settings
                    XmlNode oldPlayerNode = oldAppNode.SelectSingleNode( "Player" );
                    XmlNode newPlayerNode = newAppNode.SelectSingleNode( "Player" );
                    newPlayerNode.SelectSingleNode( "Priority/@current" ).InnerText = oldPlayerNode.SelectSingleNode( "Priority/@current" ).InnerText;
                }
            }
            // Save restored settings
            newDoc.Save( StreamPoint.Core.Configuration.MusicConfigurationFilePath );
            // Deleted only after the save; any earlier exception leaves the backup in place.
            System.IO.File.Delete( TempMusicConfigurationFilePath );

        }

        private static void MigrateAudioOutputs()
        {
            if( !System.IO.File.Exists( StreamPoint.Core.Configuration.SourceEngineConfigurationFilePath ) )
            {
                return;
            }
            // Load all settings
            XmlDocument oldDoc = new XmlDocument();
            oldDoc.XmlResolver = null;
            oldDoc.Load( TempSourceEngineConfigurationFilePath );
            XmlDocument newDoc = new XmlDocument();
            newDoc.XmlResolver = null;
            newDoc.Load( StreamPoint.Core.Configuration.SourceEngineConfigurationFilePath );
            XmlNode oldAudioNode = oldDoc.SelectSingleNode( "/Root/AudioOutputs" );
            // RemoveAll on this element strips its attributes as well as the child outputs.
            XmlNode newAudioNode = newDoc.SelectSingleNode( "/Root/AudioOutputs" );
            // Remove default audio outputs from new config
            newAudioNode.RemoveAll();
            // Restore all non-default settings
            foreach( XmlNode oldOutputNode in oldAudioNode.SelectNodes( "AudioOutput" ) )
            {
                string id = oldOutputNode.Attributes[ "key" ].InnerText;
                // Outputs keyed G1, G2 or G3 are dropped; every other output is rebuilt with only
                // its name, key and enabled attributes, in that order.
                if( id != "G1" && id != "G2" && id != "G3" )
                {
                    string name = oldOutputNode.Attributes[ "name" ].InnerText;
                    string enabled = oldOutputNode.Attributes[ "enabled" ].InnerText;
                    XmlNode newOutputNode = newAudioNode.AppendChild( newDoc.CreateElement( "AudioOutput" ) );
                    XmlAttribute nameAttrib = newOutputNode.Attributes.Append( newDoc.CreateAttribute( "name" ) );
                    nameAttrib.InnerText = name;
                    XmlAttribute keyAttrib = newOutputNode.Attributes.Append( newDoc.CreateAttribute( "key" ) );
                    keyAttrib.InnerText = id;
                    XmlAttribute enabledAttrib = newOutputNode.Attributes.Append( newDoc.CreateAttribute( "enabled" ) );
                    enabledAttrib.InnerText = enabled;
                }
            }
            // Save restored settings
            newDoc.Save( StreamPoint.Core.Configuration.SourceEngineConfigurationFilePath );
            // As with the music file, the backup is removed only after the save.
            System.IO.File.Delete( TempSourceEngineConfigurationFilePath );

        }

        [NonSerialized]
        private static Log Log = new Log();
    }
}
