/*
 * NUnit fixture that checks FileServices against a small folder tree under the user's Documents
 * folder, rebuilt before every test. SetUp wipes the tree with DeleteFiles, rebuilds it with
 * CreateFiles, and then adds an empty Document file and an empty Folder directory for the
 * attribute tests. The culture tests read that tree through GetFilePathWithFallBack, whose answers
 * depend on which culture subfolder or culture-suffixed file holds each name, while the
 * CultureFallBack tests fix the order in which cultures are tried. The attribute tests switch
 * Hidden, ReadOnly and Archive on Document and Folder and compare the raw integer from
 * File.GetAttributes before and after. The fixture derives from FileServices, and the last region
 * holds spikes that print or assert raw values.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Globalization;

using NUnit.Framework;

using Calbelia.Testing;

namespace Calbelia.IO
{
	/// <summary>
	/// Tests for FileServices.
	/// </summary>
	[TestFixture]
	public class FileServicesTest : FileServices
	{
		//---------------------------------------------------------------------
		#region Constants

		/// <summary>
		/// A test folder
		/// </summary>
		private static readonly string TEST_FOLDER = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "\\Tests\\";
		
		/// <summary>
		/// A test folder for Neutral culture
		/// </summary>
		private static readonly string TEST_NEUTRAL_FOLDER = TEST_FOLDER + "fr\\";
		
		/// <summary>
		/// A test folder for local culture
		/// </summary>
		private static readonly string TEST_LOCAL_FOLDER = TEST_NEUTRAL_FOLDER + "fr-CH\\";

		/// <summary>
		/// The name of a invariant file in the test folder
		/// </summary>
		private const string TODO_FILE_NAME = "todo.xls";

		/// <summary>
		/// The name of a invariant file in the neutral test folder
		/// </summary>
		private const string README_FILE_NAME = "readme.txt";

		/// <summary>
		/// The name of a invariant file in the local test folder
		/// </summary>
		private const string HELP_FILE_NAME = "help.chm";

		/// <summary>
		/// The name of a inexistant file
		/// </summary>
		private const string NOWHERE_FILE_NAME = "nowhere.data";

		/// <summary>
		/// The path of the todo file name
		/// </summary>
		private static readonly string TODO_FILE_PATH	= TEST_FOLDER + TODO_FILE_NAME;
		/// <summary>
		/// The path of the readme file name
		/// </summary>
		private static readonly string README_FILE_PATH	= TEST_NEUTRAL_FOLDER + README_FILE_NAME;

		/// <summary>
		/// The path of the help file name
		/// </summary>
		private static readonly string HELP_FILE_PATH = TEST_LOCAL_FOLDER + HELP_FILE_NAME;

		/// <summary>
		/// The path of the nowhere file name
		/// </summary>
		private static readonly string NOWHERE_FILE_PATH = TEST_LOCAL_FOLDER + NOWHERE_FILE_NAME;

		/// <summary>
		/// The name of a invariant file in the test folder
		/// </summary>
		private const string PROPERTY_FILE1_NAME = "PlugIn1.resx";

		/// <summary>
		/// The name of a neutral file in the test folder
		/// </summary>
		private const string FR_PROPERTY_FILE1_NAME = "PlugIn1.fr.resx";

		/// <summary>
		/// The name of a local file in the test folder
		/// </summary>
		private const string FR_CA_PROPERTY_FILE1_NAME = "PlugIn1.fr-CA.resx";

		/// <summary>
		/// The path of the property file1 name
		/// </summary>
		private static readonly string PROPERTY_FILE1_PATH	= TEST_FOLDER + PROPERTY_FILE1_NAME;

		/// <summary>
		/// The path of the neutral file in the test folder
		/// </summary>
		private static readonly string FR_PROPERTY_FILE1_PATH	= TEST_FOLDER + FR_PROPERTY_FILE1_NAME;

		/// <summary>
		/// The path of the local file in the test folder
		/// </summary>
		private static readonly string FR_CA_PROPERTY_FILE1_PATH	= TEST_FOLDER + FR_CA_PROPERTY_FILE1_NAME;

		/// <summary>
		/// The name of a invariant file in the test folder
		/// </summary>
		private const string PROPERTY_FILE2_NAME = "PlugIn2.resx";

		/// <summary>
		/// The name of a neutral file in the test folder
		/// </summary>
		private const string FR_PROPERTY_FILE2_NAME = "PlugIn2.fr.resx";

		/// <summary>
		/// The name of a local file in the test folder
		/// </summary>
		private const string FR_CA_PROPERTY_FILE2_NAME = "PlugIn2.fr-CA.resx";

		/// <summary>
		/// The name of a invariant file in the test folder
		/// </summary>
		private const string PROPERTY_FILE3_NAME = "PlugIn3.resx";

		/// <summary>
		/// The name of a neutral file in the test folder
		/// </summary>
		private const string FR_PROPERTY_FILE3_NAME = "PlugIn3.fr.resx";

		/// <summary>
		/// The name of a local file in the test folder
		/// </summary>
		private const string FR_CA_PROPERTY_FILE3_NAME = "PlugIn3.fr-CA.resx";

		#endregion
		//---------------------------------------------------------------------
		#region Members

		private string					m_documentPath;
		/// <summary>
		/// Path of the empty directory SetUp creates in the test folder; the folder attribute tests
		/// flip its Hidden and ReadOnly flags.
		/// </summary>
		private string					m_folderPath;
		/// <summary>
		/// Timer built once in TestFixtureSetUp and used only by the performance test.
		/// </summary>
		private Calbelia.Testing.Performance	m_performance;

		#endregion
		//---------------------------------------------------------------------
		#region Text Fixture

		/// <summary>
		/// Returns the full path for a test file
		/// </summary>
		/// <param name="fileName">The name of the file</param>
		protected static string FilePath(string fileName)
		{
			// TEST_FOLDER already ends with a backslash, so plain concatenation yields a child
			// path, e.g. "Document" becomes the Documents folder plus \Tests\Document.
			return	TEST_FOLDER + fileName;
		}

		/// <summary>
		/// All common initialisation.
		/// </summary>
		[TestFixtureSetUp]
		public void TestFixtureSetUp()
		{
			m_performance = new Calbelia.Testing.Performance();
			// Set once for the whole fixture, before any test runs.
			Calbelia.Diagnostics.Log.Log.ErrorFeedback = false;
		}


		/// <summary>
		/// Specific initialisation of a fixture.
		/// </summary>
		[SetUp]
		public void SetUp()
		{
			// The tree is deleted and rebuilt before every test, so each test starts from the same
			// files whatever attributes or files an earlier test left. TearDown does no cleanup,
			// so the tree from the last test stays on disk until the next run.
			DeleteFiles();
			CreateFiles();
			m_documentPath = FilePath( "Document" );
			// File.Create leaves the new file open; the stream is closed only after the folder
			// exists, before any test touches the file.
			FileStream stream = File.Create( m_documentPath );
			m_folderPath = FilePath( "Folder" );
			Directory.CreateDirectory( m_folderPath );
			stream.Close();
		}


		/// <summary>
		/// Cleanup any garbage generated during a fixture.
		/// </summary>
		[TearDown]
		public void TearDown()
		{
		}

		/// <summary>
		/// Delete the test files
		/// </summary>
		protected void DeleteFiles()
		{
			// On a first run the tree does not exist yet and there is nothing to delete.
			if(	Directory.Exists( TEST_FOLDER ) )
			{
				// Called on the whole tree before the recursive delete, because tests such as
				// ConvertionSpike and SettingAndRemovingFolderAttributes leave Document and Folder
				// with ReadOnly set.
				FileServices.EnableFolderDeletion( TEST_FOLDER );
				Directory.Delete( TEST_FOLDER, true );
			}
		}

		/// <summary>
		/// Create the test files
		/// </summary>
		protected void CreateFiles()
		{
			Directory.CreateDirectory( TEST_FOLDER );
			CreateFile( TODO_FILE_PATH );
			CreateFile( PROPERTY_FILE1_PATH );
			CreateFile( FR_PROPERTY_FILE1_PATH );
			CreateFile( FR_CA_PROPERTY_FILE1_PATH );
			Directory.CreateDirectory( TEST_NEUTRAL_FOLDER );
			CreateFile( README_FILE_PATH );
			Directory.CreateDirectory( TEST_LOCAL_FOLDER );
			CreateFile( HELP_FILE_PATH );

		}

		/// <summary>
		/// Create an empty text file
		/// </summary>
		private void CreateFile( string filePath )
		{
			// File.CreateText creates or truncates the file; closing the writer at once leaves an
			// empty file with no handle held open.
			TextWriter textWriter = File.CreateText( filePath );
			textWriter.Close();
		}

		#endregion
		//---------------------------------------------------------------------
		#region CultureFallBack

		[Test]
		[ExpectedException( typeof( ArgumentException ) )]
		public void InvalidCulture()
		{
			// Passes only if an ArgumentException escapes this line, whether from building the
			// culture or from the CultureFallBack constructor.
			FileServices.CultureFallBack cultureFallBack = new FileServices.CultureFallBack( new CultureInfo( "silly-FOOL" ) );
		}

		/// <summary>
		/// Starting from the invariant culture, the sequence holds exactly one element, the
		/// invariant culture itself.
		/// </summary>
		[Test]
		public void FromInvariantCulture()
		{
			FileServices.CultureFallBack cultureFallBack = new FileServices.CultureFallBack( CultureInfo.InvariantCulture );

			Assert.IsTrue( cultureFallBack.MoveNext() );
			Assert.AreEqual( CultureInfo.InvariantCulture, cultureFallBack.Current );
			Assert.IsFalse( cultureFallBack.MoveNext() );
		}

		/// <summary>
		/// A specific culture is walked to its parent and then to the invariant culture: fr-CH, fr,
		/// invariant, then the end, three elements from specific to general.
		/// </summary>
		[Test]
		public void SuccessiveCultures()
		{
			FileServices.CultureFallBack cultureFallBack = new FileServices.CultureFallBack( new CultureInfo( "fr-CH" ) );

			// Reset before the first MoveNext must leave the enumerator at its start, just like a
			// fresh one.
			cultureFallBack.Reset();
			Assert.IsTrue( cultureFallBack.MoveNext() );
			Assert.AreEqual( new CultureInfo( "fr-CH" ), cultureFallBack.Current );
			Assert.IsTrue( cultureFallBack.MoveNext() );
			Assert.AreEqual( new CultureInfo( "fr" ), cultureFallBack.Current );
			Assert.IsTrue( cultureFallBack.MoveNext() );
			Assert.AreEqual( CultureInfo.InvariantCulture, cultureFallBack.Current );
			Assert.IsFalse( cultureFallBack.MoveNext() );
		}

		#endregion
		//---------------------------------------------------------------------
		#region Cultures

		/// <summary>
		/// Test file existing in local folder
		/// </summary>
		[Test]
		public void FileExistingInLocalFolderCulture()
		{
			// help.chm exists only in fr\fr-CH, so the expected result for fr-CH is TEST_FOLDER
			// plus fr\fr-CH\help.chm, each culture folder nested in its parent's. Looking up from
			// fr or the invariant culture never descends into a more specific folder, so both give
			// null.
			Assert.AreEqual( HELP_FILE_PATH, FileServices.GetFilePathWithFallBack( TEST_FOLDER, HELP_FILE_NAME, new CultureInfo( "fr-CH" ) ) );
			Assert.IsNull( FileServices.GetFilePathWithFallBack( TEST_FOLDER, HELP_FILE_NAME, new CultureInfo( "fr") ) );
			Assert.IsNull( FileServices.GetFilePathWithFallBack( TEST_FOLDER, HELP_FILE_NAME, CultureInfo.InvariantCulture ) );
		}

		/// <summary>
		/// Test file existing in neturale folder
		/// </summary>
		[Test]
		public void FileExistingInNeutralFolderCulture()
		{
			// readme.txt sits in fr, so fr-CH finds it by falling back to fr, and fr finds it
			// directly; the invariant culture looks only in the root and gets null.
			Assert.AreEqual( README_FILE_PATH, FileServices.GetFilePathWithFallBack( TEST_FOLDER, README_FILE_NAME, new CultureInfo( "fr-CH" ) ) );
			Assert.AreEqual( README_FILE_PATH, FileServices.GetFilePathWithFallBack( TEST_FOLDER, README_FILE_NAME, new CultureInfo( "fr") ) );
			Assert.IsNull( FileServices.GetFilePathWithFallBack( TEST_FOLDER, README_FILE_NAME, CultureInfo.InvariantCulture ) );
		}

		/// <summary>
		/// Test file existing in invariant folder
		/// </summary>
		[Test]
		public void FileExistingInInvariantFolderCulture()
		{
			Assert.AreEqual( TODO_FILE_PATH, FileServices.GetFilePathWithFallBack( TEST_FOLDER, TODO_FILE_NAME, new CultureInfo( "fr-CH" ) ) );
			Assert.AreEqual( TODO_FILE_PATH, FileServices.GetFilePathWithFallBack( TEST_FOLDER, TODO_FILE_NAME, new CultureInfo( "fr") ) );
			Assert.AreEqual( TODO_FILE_PATH, FileServices.GetFilePathWithFallBack( TEST_FOLDER, TODO_FILE_NAME, CultureInfo.InvariantCulture ) );
		}

		/// <summary>
		/// Test file existing in no folder
		/// </summary>
		[Test]
		public void FileExistingInNoFolder()
		{
			// A name found in no folder yields null rather than an exception, for every culture.
			Assert.IsNull( FileServices.GetFilePathWithFallBack( TEST_FOLDER, NOWHERE_FILE_NAME, new CultureInfo( "fr-CH" ) ) );
			Assert.IsNull( FileServices.GetFilePathWithFallBack( TEST_FOLDER, NOWHERE_FILE_NAME, new CultureInfo( "fr") ) );
			Assert.IsNull( FileServices.GetFilePathWithFallBack( TEST_FOLDER, NOWHERE_FILE_NAME, CultureInfo.InvariantCulture ) );
		}

		/// <summary>
		/// Test file existing in invariant, neutral and local culture versions
		/// </summary>
		[Test]
		public void FileExistingInInvariantNeutralAndLocalCulture()
		{
			// The two-argument overload looks for culture-suffixed names next to the base file
			// instead of in subfolders: fr-CA gives PlugIn1.fr-CA.resx, fr gives PlugIn1.fr.resx
			// and invariant gives the base path. All three variants exist, so each culture gets
			// its own.
			Assert.AreEqual( FR_CA_PROPERTY_FILE1_PATH, FileServices.GetFilePathWithFallBack( PROPERTY_FILE1_PATH, new CultureInfo( "fr-CA" ) ) );
			Assert.AreEqual( FR_PROPERTY_FILE1_PATH, FileServices.GetFilePathWithFallBack( PROPERTY_FILE1_PATH, new CultureInfo( "fr") ) );
			Assert.AreEqual( PROPERTY_FILE1_PATH, FileServices.GetFilePathWithFallBack( PROPERTY_FILE1_PATH, CultureInfo.InvariantCulture ) );
		}

		/// <summary>
		/// Test file existing in no culture version
		/// </summary>
		[Test]
		public void FileExistingNoWhere()
		{
			// Appending x gives PlugIn1.resxx; neither it nor variants such as PlugIn1.fr-CA.resxx
			// exist, so every culture gets null.
			Assert.IsNull( FileServices.GetFilePathWithFallBack( PROPERTY_FILE1_PATH + "x", new CultureInfo( "fr-CA" ) ) );
			Assert.IsNull( FileServices.GetFilePathWithFallBack( PROPERTY_FILE1_PATH + "x", new CultureInfo( "fr") ) );
			Assert.IsNull( FileServices.GetFilePathWithFallBack( PROPERTY_FILE1_PATH + "x", CultureInfo.InvariantCulture ) );
		}


		/// <summary>
		/// Test the localized path built for a file
		/// </summary>
		[Test]
		public void GetLocalizedFilePath()
		{
			// The culture name goes between the file name and its extension: the invariant culture
			// (empty name) leaves the path unchanged, fr gives Alphabet.fr.xml and fr-CH gives
			// Alphabet.fr-CH.xml. The fixture never creates this path.
			Assert.AreEqual( "C:\\temp\\Alphabet.xml", FileServices.GetLocalizedFilePath( "C:\\temp\\Alphabet.xml", new CultureInfo( "" ) ) );
			Assert.AreEqual( "C:\\temp\\Alphabet.fr.xml", FileServices.GetLocalizedFilePath( "C:\\temp\\Alphabet.xml", new CultureInfo( "fr" ) ) );
			Assert.AreEqual( "C:\\temp\\Alphabet.fr-CH.xml", FileServices.GetLocalizedFilePath( "C:\\temp\\Alphabet.xml", new CultureInfo( "fr-CH" ) ) );
		}
		#endregion
		//---------------------------------------------------------------------
		#region File Attributes

		[Test]
		public void IncorrectParameter()
		{
			// Each call has its own try block so that every method is checked for
			// ArgumentNullException on a null path. Assert.Fail runs only when a call returns
			// normally, and NUnit's failure exception is not an ArgumentNullException, so the
			// catch does not swallow it.
			try
			{
				FileServices.ContainsFileAttribute( null, FileAttributes.Archive );
				Assert.Fail("Should have raised an exception");
			}
			catch( ArgumentNullException )
			{
			}

			try
			{
				FileServices.EnableFolderDeletion( null );
				Assert.Fail("Should have raised an exception");
			}
			catch( ArgumentNullException )
			{
			}

			try
			{
				FileServices.EnableDeletion( null );
				Assert.Fail("Should have raised an exception");
			}
			catch( ArgumentNullException )
			{
			}

			try
			{
				FileServices.RemoveFileAttribute( null, FileAttributes.Archive );
				Assert.Fail("Should have raised an exception");
			}
			catch( ArgumentNullException )
			{
			}

			try
			{
				FileServices.AddFileAttribute( null, FileAttributes.Archive );
				Assert.Fail("Should have raised an exception");
			}
			catch( ArgumentNullException )
			{
			}

			try
			{
				FileServices.ContainsFileAttribute( null, FileAttributes.Archive );
				Assert.Fail("Should have raised an exception");
			}
			catch( ArgumentNullException )
			{
			}

			try
			{
				FileServices.IsWritable( null );
				Assert.Fail("Should have raised an exception");
			}
			catch( ArgumentNullException )
			{
			}

		}

		[Test]
		public void InexistentPath()
		{
			// Same pattern with a path in the test folder that SetUp never creates; each method
			// must throw ArgumentException. The catch also accepts subclasses such as
			// ArgumentNullException.
			try
			{
				FileServices.ContainsFileAttribute( FilePath( "NotThere" ), FileAttributes.Archive );
				Assert.Fail("Should have raised an exception");
			}
			catch( ArgumentException )
			{
			}

			try
			{
				FileServices.EnableFolderDeletion( FilePath( "NotThere" ) );
				Assert.Fail("Should have raised an exception");
			}
			catch( ArgumentException )
			{
			}

			try
			{
				FileServices.EnableDeletion( FilePath( "NotThere" ) );
				Assert.Fail("Should have raised an exception");
			}
			catch( ArgumentException )
			{
			}

			try
			{
				FileServices.RemoveFileAttribute( FilePath( "NotThere" ), FileAttributes.Archive );
				Assert.Fail("Should have raised an exception");
			}
			catch( ArgumentException )
			{
			}

			try
			{
				FileServices.AddFileAttribute( FilePath( "NotThere" ), FileAttributes.Archive );
				Assert.Fail("Should have raised an exception");
			}
			catch( ArgumentException )
			{
			}

			try
			{
				FileServices.ContainsFileAttribute( FilePath( "NotThere" ), FileAttributes.Archive );
				Assert.Fail("Should have raised an exception");
			}
			catch( ArgumentException )
			{
			}
			
			try
			{
				FileServices.IsWritable( FilePath( "NotThere" ) );
				Assert.Fail("Should have raised an exception");
			}
			catch( ArgumentException )
			{
			}
		}
		[Test]
		public void SettingAndRemovingFileAttributes()
		{
			// A new empty file starts with Archive only (32, see ConvertionSpike). Each block adds
			// or removes one flag, checks all three with ContainsFileAttribute, undoes the change
			// and compares the raw integer with initial, proving the other flags were left alone.
			int initial = Convert.ToInt32( File.GetAttributes( m_documentPath ) );
			Assert.IsTrue( FileServices.ContainsFileAttribute( m_documentPath, FileAttributes.Archive ), "File should be archive" );
			Assert.IsFalse(FileServices.ContainsFileAttribute( m_documentPath, FileAttributes.Hidden ), "File should not be hidden" );
			Assert.IsFalse(FileServices.ContainsFileAttribute( m_documentPath, FileAttributes.ReadOnly ), "File should not be readonly" );
			FileServices.AddFileAttribute( m_documentPath, FileAttributes.Hidden );
			Assert.IsTrue( FileServices.ContainsFileAttribute( m_documentPath, FileAttributes.Archive ), "File should be archive" );
			Assert.IsTrue( FileServices.ContainsFileAttribute( m_documentPath, FileAttributes.Hidden ), "File should be hidden" );
			Assert.IsFalse(FileServices.ContainsFileAttribute( m_documentPath, FileAttributes.ReadOnly ), "File should not be readonly" );
			FileServices.RemoveFileAttribute( m_documentPath, FileAttributes.Hidden );
			int now = Convert.ToInt32( File.GetAttributes( m_documentPath ) );
			Assert.AreEqual( initial, now );

			FileServices.AddFileAttribute( m_documentPath, FileAttributes.ReadOnly );
			Assert.IsTrue( FileServices.ContainsFileAttribute( m_documentPath, FileAttributes.Archive ), "File should be archive" );
			Assert.IsFalse(FileServices.ContainsFileAttribute( m_documentPath, FileAttributes.Hidden ), "File should not be hidden" );
			Assert.IsTrue( FileServices.ContainsFileAttribute( m_documentPath, FileAttributes.ReadOnly ), "File should be readonly" );
			FileServices.RemoveFileAttribute( m_documentPath, FileAttributes.ReadOnly );
			now = Convert.ToInt32( File.GetAttributes( m_documentPath ) );
			Assert.AreEqual( initial, now );

			FileServices.AddFileAttribute( m_documentPath, FileAttributes.Hidden );
			FileServices.AddFileAttribute( m_documentPath, FileAttributes.ReadOnly );
			// initial is retaken with Hidden and ReadOnly both set: 32 + 2 + 1 = 35. Removing
			// Archive must work on a read-only file and leave 3; adding it back restores 35.
			initial = Convert.ToInt32( File.GetAttributes( m_documentPath ) );
			Assert.IsTrue( FileServices.ContainsFileAttribute( m_documentPath, FileAttributes.Archive ), "File should be archive" );
			Assert.IsTrue( FileServices.ContainsFileAttribute( m_documentPath, FileAttributes.Hidden ), "File should be hidden" );
			Assert.IsTrue( FileServices.ContainsFileAttribute( m_documentPath, FileAttributes.ReadOnly ), "File should be readonly" );
			FileServices.RemoveFileAttribute( m_documentPath, FileAttributes.Archive );
			Assert.IsFalse( FileServices.ContainsFileAttribute( m_documentPath, FileAttributes.Archive ), "File should not be archive" );
			Assert.IsTrue( FileServices.ContainsFileAttribute( m_documentPath, FileAttributes.Hidden ), "File should be hidden" );
			Assert.IsTrue( FileServices.ContainsFileAttribute( m_documentPath, FileAttributes.ReadOnly ), "File should be readonly" );
			FileServices.AddFileAttribute( m_documentPath, FileAttributes.Archive );
			now = Convert.ToInt32( File.GetAttributes( m_documentPath ) );
			Assert.AreEqual( initial, now );

			// Same round trip for Hidden while ReadOnly stays set.
			FileServices.RemoveFileAttribute( m_documentPath, FileAttributes.Hidden );
			Assert.IsTrue( FileServices.ContainsFileAttribute( m_documentPath, FileAttributes.Archive ), "File should be archive" );
			Assert.IsFalse(FileServices.ContainsFileAttribute( m_documentPath, FileAttributes.Hidden ), "File should not be hidden" );
			Assert.IsTrue( FileServices.ContainsFileAttribute( m_documentPath, FileAttributes.ReadOnly ), "File should be readonly" );
			FileServices.AddFileAttribute( m_documentPath, FileAttributes.Hidden );
			now = Convert.ToInt32( File.GetAttributes( m_documentPath ) );
			Assert.AreEqual( initial, now );

			// Same round trip for ReadOnly; the file ends hidden and read-only until the next
			// SetUp.
			FileServices.RemoveFileAttribute( m_documentPath, FileAttributes.ReadOnly );
			Assert.IsTrue( FileServices.ContainsFileAttribute( m_documentPath, FileAttributes.Archive ), "File should be archive" );
			Assert.IsTrue( FileServices.ContainsFileAttribute( m_documentPath, FileAttributes.Hidden ), "File should be hidden" );
			Assert.IsFalse( FileServices.ContainsFileAttribute( m_documentPath, FileAttributes.ReadOnly ), "File should not be readonly" );
			FileServices.AddFileAttribute( m_documentPath, FileAttributes.ReadOnly );
			now = Convert.ToInt32( File.GetAttributes( m_documentPath ) );
			Assert.AreEqual( initial, now );

		}

		[Test]
		public void SettingAndRemovingFolderAttributes()
		{
			// Same sequence on the directory; Archive is not checked on a fresh directory.
			int initial = Convert.ToInt32( File.GetAttributes( m_folderPath ) );
			Assert.IsFalse(FileServices.ContainsFileAttribute( m_folderPath, FileAttributes.Hidden ), "File should not be hidden" );
			Assert.IsFalse(FileServices.ContainsFileAttribute( m_folderPath, FileAttributes.ReadOnly ), "File should not be readonly" );
			FileServices.AddFileAttribute( m_folderPath, FileAttributes.Hidden );
			Assert.IsTrue( FileServices.ContainsFileAttribute( m_folderPath, FileAttributes.Hidden ), "File should be hidden" );
			Assert.IsFalse(FileServices.ContainsFileAttribute( m_folderPath, FileAttributes.ReadOnly ), "File should not be readonly" );
			FileServices.RemoveFileAttribute( m_folderPath, FileAttributes.Hidden );

			FileServices.AddFileAttribute( m_folderPath, FileAttributes.ReadOnly );
			Assert.IsFalse(FileServices.ContainsFileAttribute( m_folderPath, FileAttributes.Hidden ), "File should not be hidden" );
			Assert.IsTrue( FileServices.ContainsFileAttribute( m_folderPath, FileAttributes.ReadOnly ), "File should be readonly" );
			FileServices.RemoveFileAttribute( m_folderPath, FileAttributes.ReadOnly );

			FileServices.AddFileAttribute( m_folderPath, FileAttributes.Hidden );
			FileServices.AddFileAttribute( m_folderPath, FileAttributes.ReadOnly );
			initial = Convert.ToInt32( File.GetAttributes( m_folderPath ) );
			Assert.IsTrue( FileServices.ContainsFileAttribute( m_folderPath, FileAttributes.Hidden ), "Folder should be hidden" );
			Assert.IsTrue( FileServices.ContainsFileAttribute( m_folderPath, FileAttributes.ReadOnly ), "Folder should be readonly" );
			// Removing Archive from a hidden, read-only folder must leave the other two flags set.
			FileServices.RemoveFileAttribute( m_folderPath, FileAttributes.Archive );
			Assert.IsTrue( FileServices.ContainsFileAttribute( m_folderPath, FileAttributes.Hidden ), "Folder should be hidden" );
			Assert.IsTrue( FileServices.ContainsFileAttribute( m_folderPath, FileAttributes.ReadOnly ), "Folder should be readonly" );
			FileServices.AddFileAttribute( m_folderPath, FileAttributes.Archive );

			FileServices.RemoveFileAttribute( m_folderPath, FileAttributes.Hidden );
			Assert.IsFalse(FileServices.ContainsFileAttribute( m_folderPath, FileAttributes.Hidden ), "File should not be hidden" );
			Assert.IsTrue( FileServices.ContainsFileAttribute( m_folderPath, FileAttributes.ReadOnly ), "Folder should be readonly" );
			FileServices.AddFileAttribute( m_folderPath, FileAttributes.Hidden );

			FileServices.RemoveFileAttribute( m_folderPath, FileAttributes.ReadOnly );
			Assert.IsTrue( FileServices.ContainsFileAttribute( m_folderPath, FileAttributes.Hidden ), "Folder should be hidden" );
			Assert.IsFalse(FileServices.ContainsFileAttribute( m_folderPath, FileAttributes.ReadOnly ), "File should not be readonly" );
			// Folder ends hidden and read-only; the next SetUp removes it through DeleteFiles.
			FileServices.AddFileAttribute( m_folderPath, FileAttributes.ReadOnly );
		}

		[Test]
		public void FolderAttributesSpike()
		{
			// Prints the directory's raw attribute value and asserts nothing.
			int initial = Convert.ToInt32( File.GetAttributes( m_folderPath ) );
			Console.WriteLine( initial );
		}

		#endregion
		//---------------------------------------------------------------------
		#region Read only medium

		[Test]
		[Ignore("Test with a CD-ROM")]
		public void ReadOnlyMedium()
		{
			// Ignored by default; running it needs a read-only medium such as a CD-ROM at
			// F:\DotNet\, while Document sits on a writable drive and must report true.
			Assert.IsTrue( FileServices.IsWritable( m_documentPath ), "File is not on a readonly drive" );
			Assert.IsFalse( FileServices.IsWritable( @"F:\DotNet\" ), "File is a readonly drive" );
		}

		#endregion
		//---------------------------------------------------------------------
		#region Spiked

		[Test]
		public void ConvertionSpike()
		{
			// FileAttributes values: Archive 32, Hidden 2, ReadOnly 1. Flags combine bitwise: 32 |
			// 2 = 34, then | 1 = 35, and adding Archive again stays at 35 because its bit is
			// already set, so AddFileAttribute must not add the number arithmetically.
			Assert.AreEqual( 32, Convert.ToInt32( FileAttributes.Archive ) );
			Assert.AreEqual( 2, Convert.ToInt32( FileAttributes.Hidden ) );
			Assert.AreEqual( 1, Convert.ToInt32( FileAttributes.ReadOnly ) );
			// A file fresh from SetUp carries only Archive.
			Assert.AreEqual( 32, Convert.ToInt32( File.GetAttributes( m_documentPath ) ) );
			FileServices.AddFileAttribute( m_documentPath, FileAttributes.Hidden );
			Assert.AreEqual( 34, Convert.ToInt32( File.GetAttributes( m_documentPath ) ) );
			FileServices.AddFileAttribute( m_documentPath, FileAttributes.ReadOnly );
			Assert.AreEqual( 35, Convert.ToInt32( File.GetAttributes( m_documentPath ) ) );
			FileServices.AddFileAttribute( m_documentPath, FileAttributes.Archive );
			Assert.AreEqual( 35, Convert.ToInt32( File.GetAttributes( m_documentPath ) ) );
		}


		[Test]
		[Category("Performance")]
		public void GetCurrentProcessProcessName()
		{
			// Times two calls of Process.GetCurrentProcess().ProcessName, reading
			// ElapsedSinceStart after the first Step and ElapsedSincePreviousStep after the
			// second. Both values are only printed; nothing is asserted.
			m_performance.Start();
			// Test most time consuming functions
			string result = Process.GetCurrentProcess().ProcessName;
			m_performance.Step();
			double time = m_performance.ElapsedSinceStart;
			Console.WriteLine( time );
			result = Process.GetCurrentProcess().ProcessName;
			m_performance.Step();
			time = m_performance.ElapsedSincePreviousStep;
			Console.WriteLine( time );
		}


		[Test]
		public void ConvertionFileExtensions()
		{
			// FileInfo only parses the path here, so this file need not exist.
			string path = @"C:\temp\toto.tata.txt";
			FileInfo fi = new FileInfo( path );
			Assert.AreEqual( "toto.tata", FileNameWithoutExtension(fi) );
		}

		private string FileNameWithoutExtension(FileInfo fileInfo)
		{
			// Extension holds only the last suffix with its dot: for toto.tata.txt, Name length 13
			// minus ".txt" length 4 leaves 9 characters, toto.tata. A name with no extension has
			// an empty Extension and comes back whole.
			return fileInfo.Name.Substring( 0, fileInfo.Name.Length - fileInfo.Extension.Length );
		}
		#endregion
	}
}
