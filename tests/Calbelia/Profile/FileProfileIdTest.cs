/*
 * Checks the file path that XmlProfileId computes for each principal. Given a ProductId,
 * user-scoped principals put the file in that principal's data directory, under a folder named by
 * ProductId.ToString(). LocalMachine instead puts it directly in the assembly's directory. Given
 * only a bare root name, LocalMachine still resolves to the assembly directory, while every
 * user-scoped principal is expected to throw ProfileException. A full path passed on its own is
 * returned unchanged.
 */
using System;
using NUnit.Framework;
using Calbelia.Core;
using Calbelia.IO;
using Calbelia.Properties;
using NUnit.Framework.SyntaxHelpers;


namespace Calbelia.Profile
{
	[TestFixture()]
	public class FileProfileIdTest
	{
		/// <summary>
		/// Spaces are stripped and ".xml" is appended. The name "Development\ProfileTest" has no
		/// spaces, so this gives "Development\ProfileTest.xml".
		/// </summary>
		private static readonly string Product1FileName =
			BaseTest.ProductId1.Name.Replace(" ", "") + ".xml";

		private const string FileRoot1 = "CommonSettings1";

		private const string FileName1 = "CommonSettings1.xml";

		private const string PathRoot1 = @"C:\CommonSettings1";

		private const string Path1 = @"C:\CommonSettings1.xml";


		
		[SetUp()]
		public void SetUp()
		{
			Calbelia.Diagnostics.Log.Log.ErrorFeedback=false;
		}

		[Test()]
		public void FileNames()
		{
			XmlProfileId fpid = new XmlProfileId(Principal.CurrentUser, BaseTest.ProductId1);
			// The expected value is built by plain concatenation, so it matches only if the
			// directory and ProductId.ToString() already end in the separators the path needs.
			Assert.AreEqual(
				Calbelia.Core.Environment.CurrentUserDataDirectory +
				BaseTest.ProductId1.ToString() + Product1FileName,
				fpid.Path
			);
			// Prints the computed path to the test output for inspection; it asserts nothing.
			System.Console.WriteLine(fpid.Path);
		}


		[Test()]
		public void UnknownPrincipal()
		{
			XmlProfileId fpid = new XmlProfileId(Path1);
			Assert.AreEqual(Path1, fpid.Path);
			System.Console.WriteLine(fpid.Path);
		}

		[Test()]
		public void LocalMachine()
		{
			XmlProfileId fpid = new XmlProfileId(Principal.LocalMachine, BaseTest.ProductId1);
			// Unlike the user principals, no ProductId folder is expected between the directory
			// and the file name.
			Assert.AreEqual(
				Calbelia.Core.Environment.CurrentAssemblyDirectory +
				Product1FileName,
				fpid.Path
			);
			System.Console.WriteLine(fpid.Path);
		}

		[Test()]
		public void CurrentUser()
		{
			XmlProfileId fpid = new XmlProfileId(Principal.CurrentUser, BaseTest.ProductId1);
			Assert.AreEqual(
				Calbelia.Core.Environment.CurrentUserDataDirectory +
				BaseTest.ProductId1.ToString() + Product1FileName,
				fpid.Path
			);
			System.Console.WriteLine(fpid.Path);
		}

		[Test()]
		public void LocalCurrentUser()
		{
			XmlProfileId fpid = new XmlProfileId(Principal.LocalCurrentUser, BaseTest.ProductId1);
			Assert.AreEqual(
				Calbelia.Core.Environment.LocalCurrentUserDataDirectory +
				BaseTest.ProductId1.ToString() + Product1FileName,
				fpid.Path
			);
			System.Console.WriteLine(fpid.Path);
		}

		[Test()]
		public void DefaultUser()
		{
			XmlProfileId fpid = new XmlProfileId(Principal.DefaultUser, BaseTest.ProductId1);
			Assert.AreEqual(
				Calbelia.Core.Environment.DefaultUserDataDirectory +
				BaseTest.ProductId1.ToString() + Product1FileName,
				fpid.Path
			);
			System.Console.WriteLine(fpid.Path);
		}

		[Test()]
		public void LocalDefaultUser()
		{
			XmlProfileId fpid = new XmlProfileId(Principal.LocalDefaultUser, BaseTest.ProductId1);
			Assert.AreEqual(
				Calbelia.Core.Environment.LocalDefaultUserDataDirectory +
				BaseTest.ProductId1.ToString() + Product1FileName,
				fpid.Path
			);
			System.Console.WriteLine(fpid.Path);
		}

		[Test()]
		public void AllUsers()
		{
			XmlProfileId fpid = new XmlProfileId(Principal.AllUsers, BaseTest.ProductId1);
			Assert.AreEqual(
				Calbelia.Core.Environment.AllUsersDataDirectory +
				BaseTest.ProductId1.ToString() + Product1FileName,
				fpid.Path
			);
			System.Console.WriteLine(fpid.Path);
		}



		[Test()]
		public void LocalMachineNoProductId()
		{
			// A bare root name is expected to get ".xml" appended, so "CommonSettings1" becomes
			// "CommonSettings1.xml".
			XmlProfileId fpid = new XmlProfileId(Principal.LocalMachine, FileRoot1);
			Assert.AreEqual(
				Calbelia.Core.Environment.CurrentAssemblyDirectory +
				FileName1,
				fpid.Path
			);
			System.Console.WriteLine(fpid.Path);
		}

		[Test()]
		[ExpectedException(typeof(ProfileException))]
		public void CurrentUserNoProductId()
		{
			XmlProfileId fpid = new XmlProfileId(Principal.CurrentUser, FileRoot1);
			// Path is read so the expected ProfileException is caught whether the constructor or
			// the path computation raises it.
			string path = fpid.Path;
		}

		[Test()]
		[ExpectedException(typeof(ProfileException))]
		public void LocalCurrentUserNoProductId()
		{
			XmlProfileId fpid = new XmlProfileId(Principal.LocalCurrentUser, FileRoot1);
			string path = fpid.Path;
		}

		[Test()]
		[ExpectedException(typeof(ProfileException))]
		public void DefaultUserNoProductId()
		{
			XmlProfileId fpid = new XmlProfileId(Principal.DefaultUser, FileRoot1);
			string path = fpid.Path;
		}

		[Test()]
		[ExpectedException(typeof(ProfileException))]
		public void LocalDefaultUserNoProductId()
		{
			XmlProfileId fpid = new XmlProfileId(Principal.LocalDefaultUser, FileRoot1);
			string path = fpid.Path;
		}

		[Test()]
		[ExpectedException(typeof(ProfileException))]
		public void AllUsersNoProductId()
		{
			XmlProfileId fpid = new XmlProfileId(Principal.AllUsers, FileRoot1);
			string path = fpid.Path;
		}
	}
}
