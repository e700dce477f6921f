/*
 * Checks that Paper.GetSize maps a PaperKind to a PaperSize named after the enum member, with the
 * expected width and height.
 */
using System;
using System.Drawing.Printing;

using NUnit.Framework;
using Calbelia.Diagnostics.Log;


namespace Calbelia.Conversion
{
	/// <summary>
	/// Summary description for paperTest.
	/// </summary>
	[TestFixture]
	public class PaperTest
	{
		#region Data
		#endregion

		#region Initialization/Termination
		[TestFixtureSetUp]
		public void TesFixtureSetUp()
		{
			Log.ErrorFeedback = false;
		}

		[SetUp]
		public void SetUp()
		{
		}

		[TearDown]
		public void TearDown() 
		{
		}
		#endregion

		#region Tests
		[Test]
		public void PaperSize()
		{
			PaperSize paper = Paper.GetSize(PaperKind.A4);
			Assert.AreEqual(Enum.GetName(typeof(PaperKind), PaperKind.A4), paper.PaperName);
			Assert.AreEqual(826, paper.Width);
			Assert.AreEqual(1169, paper.Height);

			paper = Paper.GetSize(PaperKind.Standard10x11);
			Assert.AreEqual(Enum.GetName(typeof(PaperKind), PaperKind.Standard10x11), paper.PaperName);
			// PaperSize measures in hundredths of an inch, so the 10 by 11 inch kind gives 1000 by
			// 1100.
			Assert.AreEqual(1000, paper.Width);
			Assert.AreEqual(1100, paper.Height);
		}
		#endregion
	}
}
