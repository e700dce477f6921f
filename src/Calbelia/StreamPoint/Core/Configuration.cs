/*
 * Holds configuration file locations and key names in one place. Machine-wide XML files for
 * StreamPoint, Device, Music and SourceEngine sit under the all-users data directory plus a shared
 * relative folder. The music repository and file index sit under that same relative folder in the
 * current user's local data directory. Paths are built by plain string concatenation once, when
 * the class is first used. Menu, option and source names are compile-time constants.
 */
using System;
using Calbelia.Core;

namespace Calbelia.StreamPoint.Core
{
    public class Configuration
    {
        /// <summary>
        /// Ends with a backslash so file names can be appended directly; for example, the device
        /// file path becomes AllUsersDataDirectory +
        /// @"Calbelia\StreamPoint\CurrentVersion\Device.xml".
        /// </summary>
        public const string RootConfigurationFolderName = @"Calbelia\StreamPoint\CurrentVersion\";

        public static readonly string RootConfigurationFolderPath = Calbelia.Core.Environment.AllUsersDataDirectory +
                                                                    RootConfigurationFolderName;
        public const string StreamPointConfigurationFileName = "StreamPoint.xml";
        /// <summary>
        /// Static initializers run in textual order, so a field built from other static fields must
        /// stay below them. A field read before its own initializer is still null, and the
        /// concatenation would then yield a bare file name.
        /// </summary>
        public static readonly string UserFolderPath = Calbelia.Core.Environment.LocalCurrentUserDataDirectory +
                                                       RootConfigurationFolderName;
        public static readonly string StreamPointConfigurationFilePath = RootConfigurationFolderPath +
                                                                   StreamPointConfigurationFileName;
        public const string DeviceConfigurationFileName = "Device.xml";
        public static readonly string DeviceConfigurationFilePath = RootConfigurationFolderPath + DeviceConfigurationFileName;
        public const string MusicConfigurationFileName = "Music.xml";
        public const string SourceEngineConfigurationFileName = "SourceEngine.xml";

        public static readonly string SourceEngineConfigurationFilePath = RootConfigurationFolderPath +
                                                                   SourceEngineConfigurationFileName;
        public static readonly string MusicConfigurationFilePath = RootConfigurationFolderPath + MusicConfigurationFileName;
        public const string MusicUserFileName = "MusicRepository.xml";
        /// <summary>
        /// Both per-user paths reuse UserFolderPath, so the music repository and the file index end
        /// up in the same folder.
        /// </summary>
        public static readonly string MusicUserFolderPath = UserFolderPath;
        public static readonly string MusicUserFilePath = MusicUserFolderPath + MusicUserFileName;

        public const string FileIndexFileName = "FileIndex.txt";
        public static readonly string FileIndexFolderPath = UserFolderPath;
        public static readonly string FileIndexFilePath = FileIndexFolderPath + FileIndexFileName;

        // Root menus
        public const string MyMusic = "MyMusic";
        public const string DJList = "DJList";
        public const string Radio = "Radio";
        public const string RadioBySource = "RadioBySource";
        public const string AllRadio = "AllRadio";
        public const string MusicPlaylists = "MusicPlaylists";
        public const string MusicPlaylistsBySource = "MusicPlaylistsBySource";
        public const string AllMusicPlaylists = "AllMusicPlaylists";

        // General Configuration options
        public const string Rooms = "Rooms";
        public const string Artists = "Artists";
        public const string ArtistView = "ArtistView";
        public const string ShuffleMode = "ShuffleMode";
        public const string KeypadBacklight = "KeypadBacklight";
        public const string LcdDisplayLightDuration = "LcdDisplayLightDuration";
        public const string Contrast = "Contrast";
        public const string SleepTimeout = "SleepTimeout";
        public const string Home = "Home";

        // StreamPoint sources
        public const string StreamPointSource = "StreamPoint";
        public const string Query = "Query";
        public const string Sort = "Sort";
        public const string Target = "Target";
        public const string Property = "Property";
        public const string Text = "Text";
        /// <summary>
        /// Unlike the plain names above, these two values carry the '#' and '@' prefixes as part of
        /// the string.
        /// </summary>
        public const string InnerText = "#text";
        public const string Ref = "@ref";
    }
}
