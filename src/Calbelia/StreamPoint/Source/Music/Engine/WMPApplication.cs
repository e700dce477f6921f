using System;
using System.Diagnostics;
using System.IO;

using Calbelia.Configuration;
using Calbelia.Configuration.Registry;
using Calbelia.Diagnostics.Log;
using Calbelia.IO;

using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Microsoft.Win32;

using Path = System.IO.Path;
using Calbelia.StreamPoint.IO;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
   /// <summary>
   /// Represents Windows MediaPlayer application.
   /// </summary>
   public class WMPApplication: MusicApplicationBase, IMusicApplication
   {
      /// <summary>
      /// Instantiates a new Windows MediaPlayer application object.
      /// </summary>
      /// <param name="configuration">Window MediaPlayer configuration.</param>
      /// <param name="music">The owner music.</param>
      public WMPApplication(IApplicationConfiguration configuration, IMusic music): base(configuration, music)
      {
         // Parts are created only when the player is usable, so otherwise this application has no
         // library and no player.
         if (Available)
         {
            Initialize(configuration, music);
         }
      }

      protected override void Dispose(bool disposing)
      {
         Log.Info(string.Format("{0}.Dispose({1}), {2}", GetType().FullName, disposing, Id));

         try
         {
         }
         finally
         {
            // The try block is empty, so disposal simply defers to the base class.
            base.Dispose(disposing);
         }
      }

      /// <summary>
      /// Returns the Windows Media Player display name.
      /// </summary>
      public override string Name
      {
         get
         {
            return Resources.WindowsMediaPlayerDisplayName;
         }
      }

      /// <summary>
      /// Returns an indication whether this device support Windows Media Player.
      /// </summary>
      public bool Available
      {
         get
         {
            // The checks run in order and stop at the first failure, so the COM test and
            // re-registration run only for version 9.0 or later.
            return File.Exists(WMPExecutablePath) &&
                   Version.CompareTo(new Version(9, 0)) >= 0 &&
                   WorksProperly() &&
                   File.Exists(WMPLibrary.DatabaseFilePath);
         }
      }

      /// <summary>
      /// Returns the Windows Media Player version string.
      /// </summary>
      public Version Version
      {
         get
         {
            return ApplicationVersion;
         }
      }

      /// <summary>
      /// Returns the mapped Windows Media Player version.
      /// </summary>
      static public Version ApplicationVersion
      {
         get
         {
            return VersionOf(WMPExecutablePath);
         }
      }

      static string WMPInstallationPath
      {
         get
         {
            IConfiguration configuration = new RegistryManager();

            // The value is the open command, with the quoted or plain executable path followed by
            // "/Open".
            string commandString = configuration.GetString(WMPRegistryKeyPath, String.Empty);

            if (commandString.Length == 0)
            {
               return null;
            }

            // A quoted path ends at its closing quote; a plain path ends before the first switch,
            // or at the end of the command when no switch follows.
            string path;
            if (commandString.StartsWith("\""))
            {
               int closingQuote = commandString.IndexOf('"', 1);
               path = closingQuote > 0 ? commandString.Substring(1, closingQuote - 1) : commandString.Substring(1);
            }
            else
            {
               int delimiter = commandString.IndexOf(" /");
               path = delimiter >= 0 ? commandString.Substring(0, delimiter) : commandString;
            }

            // The directory is returned with a trailing separator, so the executable name can be
            // appended directly.
            return PathServices.ForceDirectory(Path.GetDirectoryName(path));
         }
      }

      static string WMPExecutablePath
      {
         get
         {
            // When the registry entry is missing this becomes just the executable name, which
            // File.Exists then resolves against the current directory.
            return WMPInstallationPath + WMPExecutableName;
         }
      }

      static Version VersionOf(string path)
      {
         return 
            FileUtils.GetVersion(
               FileVersionInfo.GetVersionInfo(path).ProductVersion.ToString());
      }

      void Initialize(IApplicationConfiguration configuration, IMusic music)
      {
         // Save it for later use.
         m_configuration = configuration;

         // Append a library object.
         ILibraryConfiguration libraryConfiguration = 
            m_configuration.LibraryConfiguration;
         // A missing library or player configuration simply leaves that part absent.
         if (libraryConfiguration != null)
         {
            m_library = new WMPLibrary(this, libraryConfiguration, music);
         }

         // Append a player object.
         IPlayerConfiguration playerConfiguration = 
            m_configuration.PlayerConfiguration;
         if (playerConfiguration != null)
         {
            m_player = new WMPPlayer(this, playerConfiguration, music);
         }
      }


      bool WorksProperly()
      {
         //
         // Intended to detect problem reported with Wmp9 and Hotfix
         //
         Log.LogMethodEntry();

         try
         {
            // A successful creation of the COM player and a read of its version are taken as proof
            // that it works.
            TestWmp();
         }
         catch (Exception e)
         {
            Log.LogWarning(e);

            // Re-register the Windows Media Player component and test again.

            try
            {
               // Registers the component again silently, waits for the registration to finish, and
               // then repeats the test once.
               RegisterWmp();
               TestWmp();
            }
            catch (Exception e1)
            {
               Log.LogWarning(e1);
               return false;
            }
         }

         return true;
      }

      void TestWmp()
      {
         Log.LogMethodEntry();
         WMPLib.WindowsMediaPlayerClass wmp = new WMPLib.WindowsMediaPlayerClass();

         // The value is read only so that the COM call happens; any failure surfaces as an
         // exception.
         string s = wmp.versionInfo;
      }

      void RegisterWmp()
      {
         Log.LogMethodEntry();

         ProcessStartInfo processStartInfo = new ProcessStartInfo(
            @"regsvr32",
            @"/s C:\Windows\System32\wmp.dll"
            );

         // Starts regsvr32 through the shell, with the DLL path given as a fixed argument.
         processStartInfo.UseShellExecute = true;

         Process process = Process.Start(processStartInfo);
         process.WaitForExit();
      }

      void SimulateWmpCrash(int maxCrashCount)
      {
         // The counter is static, so the throws are counted across all instances: the first
         // maxCrashCount calls throw.
         if (++m_crashCount <= maxCrashCount)
         {
            throw new ApplicationException("WMP crash simulation");
         }
      }

      private IApplicationConfiguration m_configuration;

      [NonSerialized]
      static private Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();
      static readonly string WMPRegistryKeyPath = @"HKEY_CLASSES_ROOT\applications\wmplayer.exe\shell\open\command\";
      static readonly string WMPExecutableName = @"wmplayer.exe";
      static int m_crashCount = 0;

   }

}
