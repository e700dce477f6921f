/*
 * Runs the shared profile suite against IniProfile. Clean deletes the file for each principal and
 * product id pair the suite uses.
 */
using System.IO;
using NUnit.Framework;
using Calbelia.IO;

namespace Calbelia.Profile
{
	[TestFixture()]
	public class IniTest : BaseTest
	{
		protected override IProfile CreateProfile(Principal principal, ProductId productId)
		{
			return new IniProfile((IniProfileId)
				new IniProfileId(principal, productId)
			);
		}


		protected override void Clean()
		{
			Clean(Principal.CurrentUser);
			Clean(Principal.LocalMachine);
		}

		private void Clean(Principal principal)
		{
			Clean(principal, BaseTest.ProductId1);
			Clean(principal, BaseTest.ProductId2);
		}

		private void Clean(Principal principal, ProductId productId)
		{
			// The path comes from the same id type the profile is built with, so Clean targets
			// exactly the file the tests write.
			string path = new IniProfileId(principal,productId).Path;
			FileSystemCleaner.DeleteFile(path);
		}
	}
}
