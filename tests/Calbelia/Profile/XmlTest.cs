/*
 * Runs the shared profile suite against XmlProfile. Clean deletes the file for each principal and
 * product id pair the suite uses.
 */
using System.IO;
using NUnit.Framework;
using Calbelia.Win32;
using Calbelia.IO;

namespace Calbelia.Profile
{
	[TestFixture()]
	public class XmlTest : BaseTest
	{
		protected override IProfile CreateProfile(Principal principal, ProductId productId)
		{
			return new XmlProfile((XmlProfileId)
				new XmlProfileId(principal, productId)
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
			// Uses the same id type as CreateProfile, so the deleted path is the one each test's
			// profile writes to.
			string path = new XmlProfileId(principal,productId).Path;
			FileSystemCleaner.DeleteFile(path);
		}
	}
}
