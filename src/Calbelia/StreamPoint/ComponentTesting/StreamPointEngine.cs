/*
 * A Validation fixture whose two tests write machine and installation details into the fixture's
 * Log as name/value pairs rather than checking anything.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using Calbelia.StreamPoint;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Device;
using Calbelia.StreamPoint.Source;
using Calbelia.StreamPoint.Source.Music.Engine;

namespace Calbelia.StreamPoint.ComponentTesting
{
	/// <summary>
    /// Summary description for StreamPointEngine.
	/// </summary>
	public class StreamPointEngine : StreamPointFixture
	{
        [Test(TestType.Validation, "Display the configuration of this machine")]
        public void SystemConfig()
        {
            // The user appears as user@domain. The third argument of every Log.Value call here is
            // left empty.
            Log.Value("User name",      SystemInformation.UserName + "@" + SystemInformation.UserDomainName,"");
            Log.Value ("Computer name", SystemInformation.ComputerName, "");
            Log.Value("Monitor count",  SystemInformation.MonitorCount.ToString(),"");
            Log.Value("Primary Monitor size", SystemInformation.PrimaryMonitorSize.ToString(),"");
        }

        [Test(TestType.Validation, "Display configuration and version information of the StreamPoint application")]
        public void ApplicationConfig()
        {
            string installationFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            Log.Value("Installation Folder ", installationFolder, "");
            FileVersionInfo fileVersionInfo;
            // Lists only files directly in the installation folder. The string == match is
            // case-sensitive, so an upper-case ".DLL" is skipped. The | operator evaluates both
            // tests but gives the same result as ||.
            foreach(string fileName in Directory.GetFiles (installationFolder))
                if (Path.GetExtension(fileName) == ".exe" | Path.GetExtension(fileName) == ".dll")
                {
                    fileVersionInfo = FileVersionInfo.GetVersionInfo(fileName);
                    // A file without a version resource has no FileVersion and no Comments; empty
                    // values are logged for it and the remaining files are still listed.
                    Log.Value ("Version of " + Path.GetFileName (fileName), fileVersionInfo.FileVersion ?? "", fileVersionInfo.Comments ?? "" );
                }
        }
	}
}
