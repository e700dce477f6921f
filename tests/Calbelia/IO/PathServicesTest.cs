/*
 * NUnit fixture that inherits from PathServices so its tests can call the path helpers directly,
 * and pins their behaviour with example inputs. It covers converting between trailing-backslash
 * directory forms and bare forms, the "(C:)" drive-root notation, name validity, splitting paths
 * into drive, directory segments and file name, folder depth and relative paths. Two tests instead
 * pin how System.IO.Path and Directory behave. Some tests depend on the machine: an environment
 * variable, the current drive, an unmapped Z: drive and an existing C: drive.
 */
using Calbelia.Diagnostics;
using NUnit.Framework;
using System;
using System.IO;
using System.Reflection;
using Calbelia.IO;

namespace Calbelia.IO
{
	/// <summary>
	/// Summary description for PathServicesTest.
	/// </summary>
	[TestFixture]
	public class PathServicesTest: PathServices
	{
		/// <summary>
		/// Runs once before any test in the fixture, so error feedback is already off when the
		/// expected-exception tests make the helpers fail.
		/// </summary>
		[TestFixtureSetUp()]
		public void TestFixtureSetUp()
		{
			// Disable error feedback
			Log.Log.ErrorFeedback	= false;
		}
		[Test]
		public void GetLocalDirectoryTest()
		{
            // Reads the Ixsavel environment variable, so the test only passes where it points at
            // the checkout holding the test binaries; only the roots are compared, not the full
            // paths.
            Assert.IsTrue(HasSameRoot(Environment.GetEnvironmentVariable("Ixsavel")
                + "\\DotNet\\Core\\Test\\bin\\", GetLocalDirectory(Assembly.GetExecutingAssembly())));
		}
		[Test]
		public void HasSameRoot()
		{
			// Different drive letters give different roots.
			Assert.IsFalse(HasSameRoot(@"c:\nothere", @"d:\notheXreneither"));
            // Root comparison ignores case, and it does not matter which argument is the longer
            // path.
            Assert.IsTrue(HasSameRoot(@"c:\NOTHERE\a", @"c:\nothere"));
            Assert.IsTrue(HasSameRoot(@"c:\nothere", @"c:\noTHERE\a"));
            // Relative paths that share their leading segment also count as the same root, down to
            // two empty strings.
            Assert.IsTrue(HasSameRoot(@".\temp\folder", @".\temp"));
		    Assert.IsTrue(HasSameRoot(@"temp\folder", @"temp"));
		    Assert.IsTrue(HasSameRoot(@".\", @".\"));
		    Assert.IsTrue(HasSameRoot(@"", @""));
		}
		[Test]
		public void Diff()
		{
		}

		/// <summary>
		/// MakeNiceDirectoryName drops one trailing backslash and a leading ".\" prefix, and leaves
		/// UNC paths otherwise unchanged.
		/// </summary>
		[Test]
		public void MakeNiceDirectoryName()
		{
            Assert.AreEqual(@"C:\Documents and Settings\jdoe\My Documents\My io Documents", 
				MakeNiceDirectoryName(@"C:\Documents and Settings\jdoe\My Documents\My io Documents"));
            Assert.AreEqual(@"C:\Documents and Settings\jdoe\My Documents\My io Documents",
				MakeNiceDirectoryName(@"C:\Documents and Settings\jdoe\My Documents\My io Documents\"));
            // The current directory alone, ".\", collapses to an empty string.
            Assert.AreEqual(@"",
				MakeNiceDirectoryName(@".\"));
            Assert.AreEqual(@"temp\folder",
				MakeNiceDirectoryName(@".\temp\folder\"));
            Assert.AreEqual(@"temp\folder",
				MakeNiceDirectoryName(@".\temp\folder\"));
            Assert.AreEqual(@"\\fileserver.example\Originals",
				MakeNiceDirectoryName(@"\\fileserver.example\Originals\"));
            Assert.AreEqual(@"\\fileserver.example\Originals",
				MakeNiceDirectoryName(@"\\fileserver.example\Originals\"));
            // A drive root keeps its backslash, because "C:" alone would be a drive-relative path
            // rather than the root.
            Assert.AreEqual(@"C:\", MakeNiceDirectoryName(@"C:\"));
		}

		/// <summary>
		/// ForceDirectory works the other way from MakeNiceDirectoryName: it appends a trailing
		/// backslash and prefixes ".\" to relative paths, while rooted and UNC paths only gain the
		/// backslash.
		/// </summary>
		[Test]
		public void ForceDirectory()
		{
			Assert.AreEqual(@"C:\", ForceDirectory(@"C:\"));
            Assert.AreEqual(@"C:\Documents and Settings\jdoe\My Documents\My io Documents\",
				ForceDirectory(@"C:\Documents and Settings\jdoe\My Documents\My io Documents"));
            Assert.AreEqual(@"C:\Documents and Settings\jdoe\My Documents\My io Documents\",
				ForceDirectory(@"C:\Documents and Settings\jdoe\My Documents\My io Documents\"));
            // Both the empty string and "." resolve to ".\".
            Assert.AreEqual(@".\", ForceDirectory(@""));
            Assert.AreEqual(@".\", ForceDirectory(@""));
            Assert.AreEqual(@".\", ForceDirectory(@".\"));
            Assert.AreEqual(@".\", ForceDirectory(@"."));
            Assert.AreEqual(@".\temp\folder\", ForceDirectory(@"temp\folder"));
            Assert.AreEqual(@"\\fileserver.example\Originals\", ForceDirectory(@"\\fileserver.example\Originals"));
            // "(C:)" is not recognised as a drive here; it is treated as a relative folder name,
            // giving ".\(C:)\".
            Assert.AreEqual(@".\(C:)\", ForceDirectory(@"(C:)"));
		}

		/// <summary>
		/// Checks that the two conversions undo each other. Example: ".\temp\folder\" becomes
		/// "temp\folder" through MakeNiceDirectoryName, and ForceDirectory turns that back into
		/// ".\temp\folder\".
		/// </summary>
		[Test]
		public void MakeNiceDirectoryName_ForceDirectory_AreInverse()
		{
            string path = @"\\fileserver.example\Originals\";
			Assert.AreEqual(path, ForceDirectory(path));
			Assert.AreEqual(path, ForceDirectory(MakeNiceDirectoryName(path)));

			path = @"C:\temp\folder\";
			Assert.AreEqual(path, ForceDirectory(path));
			Assert.AreEqual(path, ForceDirectory(MakeNiceDirectoryName(path)));

			path = @".\temp\folder\";
			Assert.AreEqual(path, ForceDirectory(path));
			Assert.AreEqual(path, ForceDirectory(MakeNiceDirectoryName(path)));

			path = @".\";
			Assert.AreEqual(path, ForceDirectory(path));
			Assert.AreEqual(path, ForceDirectory(MakeNiceDirectoryName(path)));

            // From here the paths start in the bare form, so the round trip goes through
            // ForceDirectory first.
            path = @"\\fileserver.example\Originals";
            Assert.AreEqual(path, MakeNiceDirectoryName(path));
            Assert.AreEqual(path, MakeNiceDirectoryName(ForceDirectory(path)));

            path = @"C:\temp\folder";
            Assert.AreEqual(path, MakeNiceDirectoryName(path));
            Assert.AreEqual(path, MakeNiceDirectoryName(ForceDirectory(path)));

            path = @"temp\folder";
            Assert.AreEqual(path, MakeNiceDirectoryName(path));
            Assert.AreEqual(path, MakeNiceDirectoryName(ForceDirectory(path)));

            path = @"(C:)";
            Assert.AreEqual(path, MakeNiceDirectoryName(path));
            Assert.AreEqual("(C:)", MakeNiceDirectoryName(ForceDirectory(path)));

			// A name that begins with a dot must not be mistaken for a ".\" prefix and stripped.
			path = @".pen";
			Assert.AreEqual(path, MakeNiceDirectoryName(path));
			Assert.AreEqual(path, MakeNiceDirectoryName(ForceDirectory(path)));
		}

		/// <summary>
		/// Expects the same results as MakeNiceDirectoryName, except that a drive root becomes the
		/// "(C:)" form.
		/// </summary>
		[Test]
		public void MakeSmartDirectoryName()
		{
            Assert.AreEqual(@"C:\Documents and Settings\jdoe\My Documents\My io Documents",
				MakeSmartDirectoryName(@"C:\Documents and Settings\jdoe\My Documents\My io Documents"));
            Assert.AreEqual(@"C:\Documents and Settings\jdoe\My Documents\My io Documents",
				MakeSmartDirectoryName(@"C:\Documents and Settings\jdoe\My Documents\My io Documents\"));
            Assert.AreEqual(@"",
				MakeSmartDirectoryName(@".\"));
            Assert.AreEqual(@"temp\folder",
				MakeSmartDirectoryName(@".\temp\folder\"));
            Assert.AreEqual(@"temp\folder",
				MakeSmartDirectoryName(@".\temp\folder\"));
            Assert.AreEqual(@"\\fileserver.example\Originals",
				MakeSmartDirectoryName(@"\\fileserver.example\Originals\"));
            Assert.AreEqual(@"\\fileserver.example\Originals",
				MakeSmartDirectoryName(@"\\fileserver.example\Originals\"));
            Assert.AreEqual(@"(C:)", MakeSmartDirectoryName(@"C:\"));
		}
		/// <summary>
		/// Among these inputs, only the parenthesised drive form is reported as a smart drive root.
		/// </summary>
		[Test]
		public void IsSmartLogicalDriveRoot()
		{
            string path = @"\\fileserver.example\Originals";
			Assert.IsFalse(IsSmartLogicalDriveRoot(path));
            path = @"C:\temp\folder";
			Assert.IsFalse(IsSmartLogicalDriveRoot(path));
            path = @".\temp\folder";
			Assert.IsFalse(IsSmartLogicalDriveRoot(path));
            path = @".";
			Assert.IsFalse(IsSmartLogicalDriveRoot(path));
            path = @"(C:)";
			Assert.IsTrue(IsSmartLogicalDriveRoot(path));
		}
		
		/// <summary>
		/// A drive specification with two letters is rejected with ArgumentException.
		/// </summary>
		[Test]
		[ExpectedException(typeof(ArgumentException))]
		public void MakeSmartDriveRootInvalid()
		{
			MakeSmartDriveRoot(@"XX:\");
		}

		/// <summary>
		/// Passes only if Z: is unmapped; a drive that does not exist must also throw.
		/// </summary>
		[Test]
		[ExpectedException(typeof(ArgumentException))]
		public void MakeSmartDriveRootNotMapped()
		{
			Console.WriteLine("Make sure Z:\\ is not a mapped drive on your machine!!!");
			MakeSmartDriveRoot(@"Z:\");
		}
		
		[Test]
		public void MakeSmartDriveRoot()
		{
            Assert.AreEqual(@"(C:)", MakeSmartDriveRoot(@"C:\"));
		}
		/// <summary>
		/// ForceLogicalDriveRoot accepts only the "(C:)" form, so a plain "C:\" is rejected.
		/// </summary>
		[Test]
		[ExpectedException(typeof(ArgumentException))]
		public void ForceLogicalDriveRootInvalid()
		{
            ForceLogicalDriveRoot(@"C:\");
		}
		
		/// <summary>
		/// Reverses MakeSmartDriveRoot: "(C:)" goes back to "C:\".
		/// </summary>
		[Test]
		public void ForceLogicalDriveRoot()
		{
            Assert.AreEqual(@"C:\", ForceLogicalDriveRoot(@"(C:)"));
		}

		/// <summary>
		/// IsNameValid accepts a trailing space but rejects a leading space, a trailing dot, a
		/// backslash, and each character in InvalidCharsInName.
		/// </summary>
		[Test]
		public void IsNameValid()
		{
            string name = "My Io Documents";
            Assert.IsTrue(IsNameValid(name));
            Assert.IsTrue(IsNameValid(name + " "));
            Assert.IsFalse(IsNameValid(name + " \\test"));
            Assert.IsFalse(IsNameValid(" " + name));
            Assert.IsFalse(IsNameValid(name + "."));
			foreach(char invalidChar in InvalidCharsInName)
			{
                string testName = name + new string(invalidChar, 1);
				Assert.IsFalse(IsNameValid(testName));
			}
		}

		/// <summary>
		/// Tests the length limit at its boundary: 252 characters are accepted and 253 are
		/// rejected.
		/// </summary>
		[Test]
		public void IsNameTooLong()
		{
			string name = string.Empty;
			for (int i=0; i<252; i++)
			{
				name += "a";
			}

			Assert.IsTrue(IsNameValid(name));
			Assert.IsFalse(IsNameValid(name + "x"));
		}

		/// <summary>
		/// Split returns the drive with its backslash, the directory part without the drive, and an
		/// empty file name when the path ends in a backslash. SplitDirectory keeps each segment's
		/// trailing backslash, so this path gives 6 segments.
		/// </summary>
		[Test]
		public void SplitAbsoluteDirectoryPath()
		{
			string drive = string.Empty;
            string path = string.Empty;
            string fileName = string.Empty;
			string localName = @"C:\Documents and Settings\jdoe\My Documents\My io Documents\Projects\Candide2\";
			Split(localName, out drive, out path, out fileName);
			Assert.AreEqual(@"C:\", drive);
            Assert.AreEqual(@"Documents and Settings\jdoe\My Documents\My io Documents\Projects\Candide2\", path);
			Assert.AreEqual(@"", fileName);

            string[] dirs = SplitDirectory(path);
			Assert.AreEqual(6, dirs.Length);
			Assert.AreEqual(@"Documents and Settings\", dirs[0]);
			Assert.AreEqual(@"jdoe\", dirs[1]);
			Assert.AreEqual(@"My Documents\", dirs[2]);
			Assert.AreEqual(@"My io Documents\", dirs[3]);
			Assert.AreEqual(@"Projects\", dirs[4]);
			Assert.AreEqual(@"Candide2\", dirs[5]);
		}
		/// <summary>
		/// A relative path has an empty drive, and its directory part is returned as given.
		/// </summary>
		[Test]
		public void SplitRelativeDirectoryPath()
		{
			string drive = string.Empty;
            string path = string.Empty;
            string fileName = string.Empty;
            string localName = @"Projects\Candide2\";
			Split(localName, out drive, out path,out fileName);
			Assert.AreEqual(@"", drive);
            Assert.AreEqual(@"Projects\Candide2\", path);
			Assert.AreEqual(@"", fileName);

            string[] dirs = SplitDirectory(path);
			Assert.AreEqual(2, dirs.Length);
			Assert.AreEqual(@"Projects\", dirs[0]);
			Assert.AreEqual(@"Candide2\", dirs[1]);
		}
		/// <summary>
		/// The file name is everything after the last backslash, including its parentheses and
		/// extension.
		/// </summary>
		[Test]
		public void SplitAbsoluteFilePath()
		{
			string drive = string.Empty;
            string path = string.Empty;
			string fileName = string.Empty;
			string localName = @"C:\Documents and Settings\jdoe\My Documents\My io Documents\Post-it(R) Note(24).pen";
			Split(localName, out drive, out path,out fileName);
			Assert.AreEqual(@"C:\", drive);
            Assert.AreEqual(@"Documents and Settings\jdoe\My Documents\My io Documents\", path);
			Assert.AreEqual(@"Post-it(R) Note(24).pen", fileName);

            string[] dirs = SplitDirectory(path);
			Assert.AreEqual(4, dirs.Length);
			Assert.AreEqual(@"Documents and Settings\", dirs[0]);
			Assert.AreEqual(@"jdoe\", dirs[1]);
			Assert.AreEqual(@"My Documents\", dirs[2]);
			Assert.AreEqual(@"My io Documents\", dirs[3]);
		}

		/// <summary>
		/// A null folder throws ArgumentNullException before any result is produced, so the
		/// assertion is never reached.
		/// </summary>
		[Test]
		[ExpectedException(typeof(ArgumentNullException))]
		public void FolderLevelNullInvalid()
		{
            Assert.AreEqual(0, FolderLevel((string) null, @"C:\a"));
		}

		/// <summary>
		/// An empty super folder throws ArgumentOutOfRangeException rather than being treated as a
		/// root.
		/// </summary>
		[Test]
		[ExpectedException(typeof(ArgumentOutOfRangeException))]
		public void FolderLevelEmptyInvalid()
		{
            Assert.AreEqual(0, FolderLevel(@"C:\a", string.Empty));
		}

		/// <summary>
		/// FolderLevel(folder, superFolder) counts how many levels the folder lies below the super
		/// folder, ignoring trailing backslashes. It returns 0 when they are equal and -1 when the
		/// folder is outside or above it. Example: "C:\a\b\c\d\e\f" under "C:\a\b\c" leaves d, e
		/// and f, so the result is 3.
		/// </summary>
		[Test]
		public void FolderLevelInsideSuperFolderTest()
		{
            Assert.AreEqual(-1, FolderLevel(@"C:\b", @"C:\a"));
            Assert.AreEqual(0, FolderLevel(@"C:\a", @"C:\a"));
            Assert.AreEqual(0, FolderLevel(@"C:\a\", @"C:\a"));
            Assert.AreEqual(0, FolderLevel(@"C:\a", @"C:\a\"));
            Assert.AreEqual(1, FolderLevel(@"C:\a\b", @"C:\a"));
            Assert.AreEqual(2, FolderLevel(@"C:\a\b\c", @"C:\a"));
            Assert.AreEqual(0, FolderLevel(@"C:\a\b\c", @"C:\a\b\c"));
            Assert.AreEqual(3, FolderLevel(@"C:\a\b\c\d\e\f", @"C:\a\b\c"));
            Assert.AreEqual(-1, FolderLevel(@"C:\a\b\c", @"C:\a\b\c\d\e\f"));
		}
		/// <summary>
		/// RelativePath(basePath, target) returns the rest of the target after the base, and the
		/// base's trailing backslash is optional. Identical paths give an empty string, and a
		/// target not under the base gives null.
		/// </summary>
		[Test]
		public void RelativePath()
		{
            string folder = @"C:\Documents\MyIoDocuments\Documents\";
            Assert.AreEqual(@"MyIoDocuments\Documents\", RelativePath(@"C:\Documents\", folder));
            Assert.AreEqual(@"Documents\", RelativePath(@"C:\Documents\MyIoDocuments\", folder));
            Assert.AreEqual(@"Documents\", RelativePath(@"C:\Documents\MyIoDocuments", folder));
			Assert.AreEqual(string.Empty, RelativePath("A", "A"));
			Assert.IsNull(RelativePath("A", "B"));
			Assert.IsNull(RelativePath(@"A\B\C", @"A\B\D"));
            Assert.IsNull(RelativePath(@"C:\Windows\Common\", @"C:\Program Files\Calbelia"));
            // A base that is deeper than the target also gives null.
            Assert.IsNull(RelativePath(@"C:\Documents\My IoDocuments\test", @"C:\Documents\My IoDocuments\"));
            // A file inside the base folder yields a result, so the target does not need to be a
            // directory.
            Assert.IsNotNull(RelativePath(@"C:\Documents\My IoDocuments", @"C:\Documents\My IoDocuments\test.pen"));
            Assert.IsNull(RelativePath(@"C:\Documents\My IoDocuments", @"C:\Documents\test.pen"));
		}

		/// <summary>
		/// Pins the framework behaviour for a drive root: GetDirectoryName returns null and
		/// GetFileName returns an empty string.
		/// </summary>
		[Test]
		public void GetDirectoryNameFileNameSpike()
		{
            string drive = @"C:\";
			Assert.IsNull(Path.GetDirectoryName(drive));
			Assert.AreEqual(string.Empty, Path.GetFileName(drive));
		}
		/// <summary>
		/// GetPathRoot returns an empty string for a relative path, but GetDirectoryRoot resolves
		/// it against the current directory. That assertion therefore passes only when the current
		/// directory is on D:. For UNC paths, both return the server and share.
		/// </summary>
		[Test]
		public void GetPathRootDirectoryRoot()
		{
            Assert.AreEqual(@"C:\", Path.GetPathRoot(@"C:\"));
            Assert.AreEqual(@"C:\", Directory.GetDirectoryRoot(@"C:\WUTemp\"));
            Assert.AreEqual(@"", Path.GetPathRoot(@".\temp\toto.pen"));
            Assert.AreEqual(@"D:\", Directory.GetDirectoryRoot(@".\temp\toto.pen"));
            Assert.AreEqual(@"C:\", Path.GetPathRoot(@"C:\toto.pen"));
            Assert.AreEqual(@"C:\", Directory.GetDirectoryRoot(@"C:\toto.pen"));
            Assert.AreEqual(@"\\fileserver.example\temp", Path.GetPathRoot(@"\\fileserver.example\temp\toto.pen"));
            Assert.AreEqual(@"\\fileserver.example\temp", Directory.GetDirectoryRoot(@"\\fileserver.example\temp\toto.pen"));
		}

        /// <summary>
        /// Makes no assertions; it only prints the results, so it fails only if a call throws.
        /// </summary>
        [Test]
		public void GetShortPath()
		{
			Console.WriteLine(GetShortPath(@"C:\Documents and Settings\asmith\My Documents\My io documents\newfolder"));
			Console.WriteLine(GetShortPath(@"C:\Documents and Settings\asmith\My Documents\My io documents\newfolder\"));
			Console.WriteLine(GetShortPath(@"C:\Documents and Settings\asmith\My Documents\My io documents\new folder"));
			Console.WriteLine(GetShortPath(@"C:\Documents and Settings\asmith\My Documents\My io documents\new folder\"));
			Console.WriteLine(GetShortPath(@"C:\Documents and Settings\asmith\My Documents\My io documents\"));
			Console.WriteLine(GetShortPath(@"C:\Documents and Settings\asmith\My Documents\My io documents"));
			Console.WriteLine(GetShortPath(@"C:\Documents and Settings\asmith\My new folder"));
		}

	}
}
