/*
 * Checks how a lexicon created for a test file path stores words and matches them across letter
 * case. One lexicon is built, filled and queried. Its Words collection is cleared between
 * scenarios, so each block of asserts sees only the words added just before it. The asserts spell
 * out which stored casing matches which queried casing.
 */
using System.IO;

using NUnit.Framework;
using Calbelia.Testing;

namespace Calbelia.Lexicons
{
	[TestFixture]
	public class LexiconStringSetTest : Calbelia.Testing.TestCase
	{
		#region Initialization

		[TestFixtureSetUp] 
		public override void FixtureSetUp()
		{
			base.FixtureSetUp();
		}
		
		[SetUp]
		public override void SetUp()
		{
			base.SetUp();
		}
		
		[TearDown] 
		public override void TearDown()
		{
		}

		#endregion

        [Test]
        public void TestContainsAndAddWords()
        {
            string fileName = LexiconConfiguration.GetLexiconPath("Test");
            ILexicon lexicon = Lexicon.Create(new LexiconId(
                LexiconType.GlobalLexicon, LexiconOwner.ProjectCurrent, fileName));

            // Six adds in four casings are expected to leave two entries, and afterwards every
            // casing queried below matches.
            lexicon.AddWord("USB");
            lexicon.AddWord("Usb");
            lexicon.AddWord("usb");
            lexicon.AddWord("Usb");
            lexicon.AddWord("USB");
            lexicon.AddWord("UsB");

            Assert.IsTrue(lexicon.WordsCount == 2);

            Assert.IsTrue(lexicon.IsInLexicon("usb"));
            Assert.IsTrue(lexicon.IsInLexicon("Usb"));
            Assert.IsTrue(lexicon.IsInLexicon("USB"));
            Assert.IsTrue(lexicon.IsInLexicon("UsB"));

            lexicon.Words.Clear();

            lexicon.AddWord("Usb");

            // An entry in capitalized form matches itself and the all-caps form, but not the
            // all-lower-case form.
            Assert.IsFalse(lexicon.IsInLexicon("usb"));
            Assert.IsTrue(lexicon.IsInLexicon("Usb"));
            Assert.IsTrue(lexicon.IsInLexicon("USB"));

            lexicon.Words.Clear();

            lexicon.AddWord("USB");

            // An all-caps entry matches only the all-caps query.
            Assert.IsFalse(lexicon.IsInLexicon("usb"));
            Assert.IsFalse(lexicon.IsInLexicon("Usb"));
            Assert.IsTrue(lexicon.IsInLexicon("USB"));

            lexicon.Words.Clear();

            lexicon.AddWord("USB");
            lexicon.AddWord("Usb");

            // Adding the capitalized and all-caps forms in either order gives the same result as
            // the capitalized form alone.
            Assert.IsFalse(lexicon.IsInLexicon("usb"));
            Assert.IsTrue(lexicon.IsInLexicon("Usb"));
            Assert.IsTrue(lexicon.IsInLexicon("USB"));

            lexicon.Words.Clear();

            lexicon.AddWord("Usb");
            lexicon.AddWord("USB");

            Assert.IsFalse(lexicon.IsInLexicon("usb"));
            Assert.IsTrue(lexicon.IsInLexicon("Usb"));
            Assert.IsTrue(lexicon.IsInLexicon("USB"));
        }
	}
}
