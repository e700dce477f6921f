/*
 * Checks that MusicMatchRadioSerializer parses a radio-station XML resource file into two queries,
 * MyStations and AllButMyStations. Each SetUp reads the file into a string and builds a new
 * serializer from it. Every expected count and value depends on what the resource file contains.
 */
using System;
using System.IO;
using NUnit.Framework;

using Calbelia.StreamPoint.Source.Music.Applications.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine.Application.MusicApplications.MusicMatch.Library
{
	/// <summary>
	/// Summary description for MusicMatchRadioSerializerTest.
	/// </summary>
	[TestFixture]
    public class MusicMatchRadioSerializerTest : TestCase
    {
        /// <summary>
        /// The path is expanded once, when the type is first used. If the Streampoint variable is
        /// unset, the %Streampoint% text stays as it is and opening the file fails.
        /// </summary>
        private static readonly string RadioFilePath = System.Environment.ExpandEnvironmentVariables("%Streampoint%\\Application\\Sources\\Music\\Engine\\Test\\Resource\\MMRadios.xml");

        private MusicMatchRadioSerializer m_serializer;

        [TestFixtureSetUp]
		public override void FixtureSetUp()
		{
			base.FixtureSetUp();
		}

		[TestFixtureTearDown]
		public override void FixtureTearDown()
		{
			base.FixtureTearDown();
		}

		[SetUp]
		public override void SetUp()
		{
			base.SetUp();

            // The whole file is read into memory and the reader is closed before the serializer
            // sees the text.
            StreamReader reader = File.OpenText(MusicMatchRadioSerializerTest.RadioFilePath);
            string xml = reader.ReadToEnd();
            reader.Close();
            
            m_serializer = new MusicMatchRadioSerializer(xml);
        }
		
		[TearDown]
		public override void TearDown()
		{
 			base.TearDown();
		}

        [Test]
        public void Queries()
        {
            Core.IRadioCollection radios = m_serializer.MyStations;
            // Only the first two of the three stations are checked field by field.
            Assert.AreEqual(3, radios.Count);
            Assert.AreEqual("The Best of Jazz", radios[0].Name);
            // Url holds a query-string fragment, not a full address.
            Assert.AreEqual("&stationid=1132742314", radios[0].Url);
            Assert.AreEqual(MusicApplicationIds.MusicMatch.ToString(), radios[0].Source);
            Assert.AreEqual("The Best of Brazilian Jazz", radios[1].Name);
            Assert.AreEqual("&stationid=1132751034", radios[1].Url);
            Assert.AreEqual(MusicApplicationIds.MusicMatch.ToString(), radios[1].Source);

            radios = m_serializer.AllButMyStations;
            // AllButMyStations is checked only by its count.
            Assert.AreEqual(53, radios.Count);
        }
    }
}
