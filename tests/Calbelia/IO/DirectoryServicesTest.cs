/*
 * Tests the inherited DirectoryServices members against a small tree that is rebuilt for each test
 * under the user's Personal folder. Folder 1 holds 1.txt and 2.txt, plus subfolder 1 (11.txt,
 * 12.txt) and subfolder 2 (21.txt, 22.txt). SetUp creates the tree, and TearDown removes it along
 * with the copy target, folder 2, and clears the trace. Dir tests pass DirProgress as the
 * callback, which records each visited path relative to the root, so the expected string fixes
 * both the set and the order of visits.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

using Calbelia.Diagnostics;
using Calbelia.Diagnostics.Log;
using Calbelia.IO;
using NUnit.Framework;
	
namespace Calbelia.IO
{
	[TestFixture]
	public class DirectoryServicesTest : DirectoryServices
	{
		[TestFixtureSetUp]
		public void TestFixtureSetUp()
		{
			Log.ErrorFeedback = false;
		}

		[SetUp]
		public void SetUp()
		{
			CreateFiles();
		}

		[TearDown]
		public void TearDown()
		{
			DeleteFiles();
			// NUnit reuses the fixture instance across its tests, so the trace must be cleared
			// here.
			m_trace = string.Empty;
		}
	
		protected void DeleteFiles()
		{
			// Each delete is guarded by Exists because folder 2 exists only after a copy test;
			// passing true removes the whole subtree.
			if( Directory.Exists( Folder1 ) )
			{
				FileServices.EnableFolderDeletion( Folder1 );				
				Directory.Delete( Folder1, true );
			}

			if( Directory.Exists( Folder2 ) )
			{
				FileServices.EnableFolderDeletion( Folder2 );				
				Directory.Delete( Folder2, true );
			}
		}

		protected void CreateFiles()
		{
			Directory.CreateDirectory( Folder1 );
			Directory.CreateDirectory( Folder11 );
			Directory.CreateDirectory( Folder12 );
			CreateFile( File11 );
			CreateFile( File12 );
			CreateFile( File111 );
			CreateFile( File112 );
			CreateFile( File121 );
			CreateFile( File122 );
		}

		private void CreateFile( string filePath )
		{
			// CreateText makes an empty file or truncates an existing one; closing it at once
			// releases the handle so TearDown can delete it.
			TextWriter writer = File.CreateText( filePath );
			writer.Close();
		}
		
		[Test]
		public void IsLogicalDriveRoot()
		{
			// Only a bare drive root counts; a UNC share, a path below a drive root and relative
			// paths all return false.
			string dir = @"\\server.example\share\";
			Assert.IsFalse( IsLogicalDriveRoot( dir ) );

			dir = @"C:\temp\folder\";
			Assert.IsFalse( IsLogicalDriveRoot( dir ) );

			dir = @".\temp\folder\";
			Assert.IsFalse( IsLogicalDriveRoot( dir ) );

			dir = @".\";
			Assert.IsFalse( IsLogicalDriveRoot( dir ) );

			dir = @"C:\";
			Assert.IsTrue( IsLogicalDriveRoot( dir ) );
		}

		bool DirProgress( string rootDir, string path, bool isFile, 
			object arg, Match match )
		{
			// Assumes path starts with rootDir; for example, rootDir Folder1 and path Folder1 +
			// "1\11.txt" give "1\11.txt".
			string relativePath = path.Substring( rootDir.Length );

			Console.WriteLine( "rootDir={0}, path={1}, isFile={2}", 
				rootDir, relativePath, isFile );

			if( isFile )
			{
				Assert.IsTrue( File.Exists( path ) );
			}
			else
			{
				Assert.IsTrue( Directory.Exists( path ) );
			}
			
			// Each visit appends its relative path and a ';', so two files give "1.txt;2.txt;".
			m_trace += relativePath + ';';

			return true;
		}

		[Test]
		public void DirInvalidArguments()
		{
			// Assert.Fail throws an AssertionException, which the typed catch does not swallow, so
			// reaching it fails the test.
			try
			{
				Dir( null, new DirProgressHandler( DirProgress ) );
				Assert.Fail( "Should have raised an exception" );
			}
			catch( ArgumentNullException )
			{
			}

			try
			{
				Dir( Folder1, null );
				Assert.Fail( "Should have raised an exception" );
			}
			catch( ArgumentNullException )
			{
			}

			try
			{
				Dir( String.Empty, new DirProgressHandler( DirProgress ) );
				Assert.Fail( "Should have raised an exception" );
			}
			catch( ArgumentOutOfRangeException )
			{
			}

			try
			{
				// "C:\A" lacks the trailing backslash the other paths carry and is expected to be
				// out of range, while the absent but backslash-terminated folder below expects
				// IOException.
				Dir( "C:\\A", new DirProgressHandler( DirProgress ) );
				Assert.Fail( "Should have raised an exception" );
			}
			catch( ArgumentOutOfRangeException )
			{
			}

			try
			{
				// GUID is not a valid path.
				Dir( "C:\\{A9030080-9E7A-4f64-B5F9-6E79187D17CC}\\", 
					new DirProgressHandler( DirProgress ) );
				Assert.Fail( "Should have raised an exception" );
			}
			catch( IOException )
			{
			}
		}

		[Test]
		public void Dir()
		{
			// With recursion off, only the two files directly in folder 1 are visited, in name
			// order.
			Dir( Folder1, false, new DirProgressHandler( DirProgress ) );
			Assert.AreEqual( "1.txt;2.txt;", m_trace );
		}

		[Test]
		public void DirTree()
		{
			Dir( Folder1, true, new DirProgressHandler( DirProgress ) );
			// In the expected order, a folder's own files come first, then each subfolder as
			// "name\" followed by its contents.
			Assert.AreEqual( 
				"1.txt;2.txt;1\\;1\\11.txt;1\\12.txt;2\\;2\\21.txt;2\\22.txt;", 
				m_trace );
		}

		[Test]
		public void CopyInvalidArguments()
		{
			try
			{
				DirectoryServices.Copy( null, Folder2 );
				Assert.Fail( "Should have raised an exception" );
			}
			catch( ArgumentNullException )
			{
			}

			try
			{
				DirectoryServices.Copy( String.Empty, Folder2 );
				Assert.Fail( "Should have raised an exception" );
			}
			catch( ArgumentOutOfRangeException )
			{
			}

			try
			{
				DirectoryServices.Copy( "C:\\A", Folder2 );
				Assert.Fail( "Should have raised an exception" );
			}
			catch( ArgumentOutOfRangeException )
			{
			}

			try
			{
				// GUID is not a valid path.
				DirectoryServices.Copy( "C:\\{A9030080-9E7A-4f64-B5F9-6E79187D17CC}\\", 
					Folder2 );
				Assert.Fail( "Should have raised an exception" );
			}
			catch( IOException )
			{
			}

			try
			{
				DirectoryServices.Copy( Folder1, null );
				Assert.Fail( "Should have raised an exception" );
			}
			catch( ArgumentNullException )
			{
			}

			try
			{
				DirectoryServices.Copy( Folder1, String.Empty );
				Assert.Fail( "Should have raised an exception" );
			}
			catch( ArgumentOutOfRangeException )
			{
			}

			try
			{
				// The destination is held to the same rules as the source.
				DirectoryServices.Copy( Folder1, "C:\\A" );
				Assert.Fail( "Should have raised an exception" );
			}
			catch( ArgumentOutOfRangeException )
			{
			}
		}

		[Test]
		public void Copy()
		{
			// With recursion off, folder 2 is created but receives only the top-level files;
			// neither subfolder is copied.
			DirectoryServices.Copy( Folder1, Folder2, false );

			Assert.IsTrue( Directory.Exists( Folder2 ) );
			Assert.IsFalse( Directory.Exists( Folder21 ) );
			Assert.IsFalse( Directory.Exists( Folder22 ) );

			Assert.IsTrue( File.Exists( File21 ) );
			Assert.IsTrue( File.Exists( File22 ) );
			Assert.IsFalse( File.Exists( File211 ) );
			Assert.IsFalse( File.Exists( File212 ) );
			Assert.IsFalse( File.Exists( File221 ) );
			Assert.IsFalse( File.Exists( File222 ) );
		}

		[Test]
		public void CopyTree()
		{
			DirectoryServices.Copy( Folder1, Folder2, true );

			Assert.IsTrue( Directory.Exists( Folder2 ) );
			Assert.IsTrue( Directory.Exists( Folder21 ) );
			Assert.IsTrue( Directory.Exists( Folder22 ) );

			Assert.IsTrue( File.Exists( File21 ) );
			Assert.IsTrue( File.Exists( File22 ) );
			Assert.IsTrue( File.Exists( File211 ) );
			Assert.IsTrue( File.Exists( File212 ) );
			Assert.IsTrue( File.Exists( File221 ) );
			Assert.IsTrue( File.Exists( File222 ) );
		}

		/// <summary>
		/// Static initializers run in text order, so each path must follow the ones it builds on.
		/// Every folder path ends with a backslash; for example, PersonalFolder + '1' + '\' gives
		/// the personal folder followed by "1\".
		/// </summary>
		static readonly string PersonalFolder = 
			Environment.GetFolderPath( Environment.SpecialFolder.Personal ) + '\\';
		static readonly string Folder1 = PersonalFolder + '1' + '\\';
		static readonly string File11 = Folder1 + "1.txt";
		static readonly string File12 = Folder1 + "2.txt";
		static readonly string Folder11 = Folder1 + '1' + '\\';
		static readonly string File111 = Folder11 + "11.txt";
		static readonly string File112 = Folder11 + "12.txt";
		static readonly string Folder12 = Folder1 + '2' + '\\';
		static readonly string File121 = Folder12 + "21.txt";
		static readonly string File122 = Folder12 + "22.txt";

		static readonly string Folder2 = PersonalFolder + '2' + '\\';
		static readonly string File21 = Folder2 + "1.txt";
		static readonly string File22 = Folder2 + "2.txt";
		static readonly string Folder21 = Folder2 + '1' + '\\';
		static readonly string File211 = Folder21 + "11.txt";
		static readonly string File212 = Folder21 + "12.txt";
		static readonly string Folder22 = Folder2 + '2' + '\\';
		static readonly string File221 = Folder22 + "21.txt";
		static readonly string File222 = Folder22 + "22.txt";

		/// <summary>
		/// Built up by DirProgress in visit order and compared whole by the Dir tests.
		/// </summary>
		string m_trace = string.Empty;
	}
}
