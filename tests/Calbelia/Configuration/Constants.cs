/*
 * Paths shared by the configuration tests: two text files in the user's temp folder, and the
 * registry subkey that ProcessRegistrationTest registers under and deletes.
 */
using System.IO;

namespace Calbelia.Configuration
{
	/// <summary>
	/// Summary description for Constants.
	/// </summary>
	public class Constants
	{
		public static readonly string INSTALL_RESOURCE_PATH = System.IO.Path.GetTempPath() + @"InstallResource.txt";
		public static readonly string CURRENT_USER_RESOURCE_PATH = System.IO.Path.GetTempPath() + @"CurrentUserResource.txt";
        public const string REGISTRY_KEY_PATH = @"Software\Calbelia\RegistryTests\IoWare\V2.0\";
    }
}
