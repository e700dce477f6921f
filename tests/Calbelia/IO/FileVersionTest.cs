/*
 * NUnit checks for FileVersion, built from a dotted version string: which parts it exposes, how
 * versions order through ==, !=, <, <=, >, >= and CompareTo, which strings are rejected with
 * FormatException, and that Clone gives an equal copy. Each test builds its own instances.
 */
using System;

using NUnit.Framework;

namespace Calbelia.IO
{
	/// <summary>
	/// Name: FileVersionTest
	/// Description: This class is the nunit's test for FileVersion
	/// </summary>
	[TestFixture]
	public class FileVersionTest
	{
		#region Text Fixture
		
		/// <summary>
		/// All common initialisation.
		/// </summary>
		[TestFixtureSetUp]
		public void TestFixtureSetUp()
		{
			Calbelia.Diagnostics.Log.Log.ErrorFeedback = false;
		}

		#endregion

		#region Comparators

		[Test]
		public void Basic()
		{
			FileVersion fileVersion = new FileVersion( "4.1.2.3" );
			Assert.AreEqual( fileVersion.Major, 4 );
			Assert.AreEqual( fileVersion.Minor, 1 );
		}

		[Test]
		public void Equal()
		{
			// Two instances built from the same string compare equal, so equality goes by value,
			// not by reference.
			FileVersion fileVersion1 = new FileVersion( "4.1" );
			FileVersion fileVersion2 = new FileVersion( "4.1" );
			FileVersion fileVersion3 = new FileVersion( "4.3" );

			Assert.AreEqual( fileVersion1, fileVersion2 );
			Assert.IsTrue( fileVersion1 != fileVersion3 );
		}

		[Test]
		public void Comparaisons()
		{
			FileVersion fileVersionSmall = new FileVersion( "4.1" );
			// 4.2.4 > 4.2.3: when major and minor match, the third part decides.
			FileVersion fileVersionSmallWithSub = new FileVersion( "4.2.3" );
			FileVersion fileVersionSmallWithSubLarger = new FileVersion( "4.2.4" );
			FileVersion fileVersionSmallWithSubEqual = new FileVersion( "4.2.3" );
			Assert.IsTrue( fileVersionSmallWithSubLarger == fileVersionSmallWithSubLarger );
			Assert.IsTrue( fileVersionSmallWithSubLarger > fileVersionSmallWithSub );
			Assert.IsTrue( fileVersionSmallWithSub <= fileVersionSmallWithSub );
			Assert.IsTrue( fileVersionSmallWithSub <= fileVersionSmallWithSubEqual );
			Assert.IsTrue( fileVersionSmallWithSub < fileVersionSmallWithSubLarger );
			Assert.IsFalse( fileVersionSmallWithSub == fileVersionSmallWithSubLarger );
			Assert.IsFalse( fileVersionSmallWithSub != fileVersionSmallWithSub );
			Assert.IsFalse( fileVersionSmallWithSub < fileVersionSmallWithSub );
			Assert.IsFalse( fileVersionSmallWithSub > fileVersionSmallWithSub );
			Assert.IsFalse( fileVersionSmallWithSubLarger < fileVersionSmallWithSub );
			Assert.IsFalse( fileVersionSmallWithSubLarger <= fileVersionSmallWithSub );
			Assert.IsFalse( fileVersionSmallWithSub >= fileVersionSmallWithSubLarger );
		}

		[Test]
		public void Comparator()
		{
			// 4.1 < 4.2.3 because minor 1 < 2 settles it before any third part; CompareTo returns
			// a negative number.
			FileVersion fileVersionSmall = new FileVersion( "4.1" );
			FileVersion fileVersionSmallWithSub = new FileVersion( "4.2.3" );
			Assert.IsTrue( fileVersionSmall.CompareTo( fileVersionSmallWithSub ) < 0 );
		}

		#endregion

		#region Format

		[Test]
		[ExpectedException( typeof( FormatException ) )]
		public void BadFormat1()
		{
			// An empty part is rejected, as are ".2.3" and the empty string.
			FileVersion fileVersion = new FileVersion( "." );
		}

		[Test]
		[ExpectedException( typeof( FormatException ) )]
		public void BadFormat2()
		{
			FileVersion fileVersion = new FileVersion( ".2.3" );
		}

		[Test]
		[ExpectedException( typeof( FormatException ) )]
		public void BadFormat3()
		{
			FileVersion fileVersion = new FileVersion( "" );
		}

		[Test]
		[ExpectedException( typeof( FormatException ) )]
		public void BadFormat4()
		{
			// A lone number is rejected while "4.1" parses, so both a major and a minor part are
			// required.
			FileVersion fileVersion = new FileVersion( "1" );
		}
		#endregion

		#region IClonable

		[Test]
		public void Clone()
		{
			FileVersion fileVersion = new FileVersion( "3.1.0.25" );
			// Clone returns a FileVersion with no cast, and the copy is == to the source.
			FileVersion other = fileVersion.Clone();
			Assert.IsTrue( fileVersion == other );
		}

		#endregion
	}
}
