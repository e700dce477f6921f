#region Header
//
// Core - ClipBoard Unit Test
//
#endregion

#region Using directives

using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using NUnit.Framework;

#endregion

namespace Calbelia.OS
{
	/// <summary>
	/// Unit Test Fixture for ClipBoard
	/// </summary>
	[TestFixture]
	public class ClipboardTest
	{
		#region Constants
		
		/// <summary>
		/// Both paths are built once when the type loads by expanding an environment variable. The
		/// test image files must exist there, or the image loads throw.
		/// </summary>
		private static readonly string IMAGE_BMP_PATH = Environment.ExpandEnvironmentVariables(
			"%Ixsavel%\\DotNet\\Core\\Test\\etc\\test.bmp");
		private static readonly string IMAGE_EMF_PATH = Environment.ExpandEnvironmentVariables(
			"%Ixsavel%\\DotNet\\Core\\Test\\etc\\test.emf");

		#endregion Constants

		#region Fields

		protected Clipboard m_clipboard = new Clipboard();

		#endregion Fields

		#region Member

		[SetUp]
		public void SetUp()
		{
			// Inside namespace Calbelia.OS, the bare name Clipboard binds to this project's
			// Clipboard class rather than the Windows Forms one, which is why the system clipboard
			// is named in full. Every test needs the clipboard empty on entry, so Empty must
			// succeed and neither format may be present.
			Assert.IsTrue(Clipboard.Empty()); 
			Assert.IsFalse(System.Windows.Forms.Clipboard.GetDataObject().GetDataPresent("Bitmap"));
			Assert.IsFalse(System.Windows.Forms.Clipboard.GetDataObject().GetDataPresent("EnhancedMetafile"));
		}

		[TearDown]
		public void TearDown(){}

		[Test]
		public void TypicalUseTest()
		{
			// Emf not supported
			Image metafile = new Metafile(IMAGE_EMF_PATH);

			// Only the bitmap is handed to CopyMultiFormatImage. Afterwards the system clipboard
			// must hold the Bitmap format and no EnhancedMetafile format.
			Bitmap bitmap = (Bitmap)Image.FromFile(IMAGE_BMP_PATH);

			// Bitmap added cause emf are not officialy supported
			Assert.IsTrue(Clipboard.CopyMultiFormatImage(bitmap, 300));
			Assert.IsTrue(System.Windows.Forms.Clipboard.GetDataObject().GetDataPresent("Bitmap"));
			Assert.IsFalse(System.Windows.Forms.Clipboard.GetDataObject().GetDataPresent("EnhancedMetafile"));
		}

		[Test]
		public void CopyBmp()
		{
			Bitmap bitmap = (Bitmap)Image.FromFile(IMAGE_BMP_PATH);

			// The second argument changes between tests (300, 150, 72) while the expected formats
			// stay the same.
			Assert.IsTrue(Clipboard.CopyMultiFormatImage(bitmap, 150));
			Assert.IsTrue(System.Windows.Forms.Clipboard.GetDataObject().GetDataPresent("Bitmap"));
			Assert.IsFalse(System.Windows.Forms.Clipboard.GetDataObject().GetDataPresent("EnhancedMetafile"));
		}

		[Test]
		public void CopyEmf()
		{
			// Emf not supported 


			Image metafile = new Metafile(IMAGE_EMF_PATH);
			
			metafile = null;

			// metafile is null at this point, so the call receives null, as in CopyNullImage. It
			// must return false and leave neither format on the clipboard.
			Assert.IsFalse(Clipboard.CopyMultiFormatImage(metafile, 150));
			Assert.IsFalse(System.Windows.Forms.Clipboard.GetDataObject().GetDataPresent("Bitmap"));
			Assert.IsFalse(System.Windows.Forms.Clipboard.GetDataObject().GetDataPresent("EnhancedMetafile"));
		}

		[Test]
		public void CopyNullImage()
		{
			Assert.IsFalse(Clipboard.CopyMultiFormatImage(null, 150));
			Assert.IsFalse(System.Windows.Forms.Clipboard.GetDataObject().GetDataPresent("Bitmap"));
			Assert.IsFalse(System.Windows.Forms.Clipboard.GetDataObject().GetDataPresent("EnhancedMetafile"));
		}

		[Test]
		public void TestEmpty()
		{
			Image metafile = new Metafile(IMAGE_EMF_PATH);
			Bitmap bitmap = (Bitmap)Image.FromFile(IMAGE_BMP_PATH);

			Assert.IsTrue(Clipboard.CopyMultiFormatImage(bitmap, 72));
			Assert.IsFalse(System.Windows.Forms.Clipboard.GetDataObject().GetDataPresent("EnhancedMetafile"));
			Assert.IsTrue(System.Windows.Forms.Clipboard.GetDataObject().GetDataPresent("Bitmap"));
			
			// Empty returns true and removes the Bitmap that the preceding copy placed.
			Assert.IsTrue(Clipboard.Empty());
			Assert.IsFalse(System.Windows.Forms.Clipboard.GetDataObject().GetDataPresent("Bitmap"));
			Assert.IsFalse(System.Windows.Forms.Clipboard.GetDataObject().GetDataPresent("EnhancedMetafile"));
		}

		[Test]
		public void ConsecutiveCopy()
		{
			Image metafile = new Metafile(IMAGE_EMF_PATH);
			Bitmap bitmap = (Bitmap)Image.FromFile(IMAGE_BMP_PATH);

			Assert.IsTrue(Clipboard.CopyMultiFormatImage(bitmap, 300));

			metafile = new Metafile(IMAGE_EMF_PATH);
			bitmap = (Bitmap)Image.FromFile(IMAGE_BMP_PATH);

			// A second copy onto a clipboard that already holds a bitmap must also succeed and
			// still leave only the Bitmap format.
			Assert.IsTrue(Clipboard.CopyMultiFormatImage(bitmap, 300));

			Assert.IsTrue(System.Windows.Forms.Clipboard.GetDataObject().GetDataPresent("Bitmap"));
			Assert.IsFalse(System.Windows.Forms.Clipboard.GetDataObject().GetDataPresent("EnhancedMetafile"));
		}

		#endregion Member
	}
}
