/*
 * Round-trips a lexicon through the serializer. A static, application-owned lexicon is created
 * under the configured path for the name given, filled with six words, saved, then loaded again by
 * the same id.
 */
using System;
using NUnit.Framework;
using Calbelia.Testing;
using Calbelia.Lexicons;
using Calbelia.ApplicationInterfacers;

namespace Calbelia.ApplicationInterfacers.LexiconsApp
{
	[TestFixture]
	public class LexiconsAppDataTest : TestCase
	{		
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
		{}

		[Test]
		public void SaveAndLoad()
		{
			string path = LexiconConfiguration.GetLexiconPath("Contacts");
			LexiconId id = new LexiconId(LexiconType.Static, LexiconOwner.Application, path);
			ILexicon lexicon = Lexicon.Create(id);

			lexicon.AddWord("Nadia");
			lexicon.AddWord("Omar");
			lexicon.AddWord("Lina");
			lexicon.AddWord("Hugo");
			lexicon.AddWord("Ines");
			lexicon.AddWord("Karl");

			Console.WriteLine("XML file in: " + LexiconConfiguration.GetLexiconPath(lexicon.Id.Name));
			Console.WriteLine("Lexicon Path: " + lexicon.Id.Path);
			Console.WriteLine("Lexicon Name: " + lexicon.Id.Name);

			LexiconSerializer.Save(lexicon);

			// The reload goes by the first lexicon's id, so both word collections must come from
			// the same stored lexicon.
			ILexicon lexicon2 = LexiconSerializer.Load(lexicon.Id);
			
			Assert.AreEqual(lexicon.Words, lexicon2.Words);
			// Also checks membership directly for the first word added.
			Assert.IsTrue(lexicon2.Words.Contains("Nadia"));

			foreach(string lexiconWordRefTemp in lexicon.Words)
			{
				Console.WriteLine("XML file value0: " + lexiconWordRefTemp);
			}
		}
	}
}
