/*
 * ResolveInnerText joins an element's text with the characters named by Character elements and the
 * strings looked up by Resource elements.
 */
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Xml;
using NUnit.Framework;

namespace Calbelia.StreamPoint.Tests
{
	/// <summary>ConfigurationBase builds a text from its parts: text, Character codes and Resource strings.</summary>
	[TestFixture]
	public class ConfigurationBaseTest
	{
		private class Configuration : ConfigurationBase
		{
			/// <summary>
			/// The XML is passed in directly; the file name is never read here.
			/// </summary>
			public Configuration(string xml) : base("unused.xml", xml)
			{
			}
		}

		[Test]
		public void ResolvesTextCharactersAndResources()
		{
			// Lets the Resource element look up strings in this test assembly.
			ResourcePool.Register(typeof(ConfigurationBaseTest).Assembly);
			Configuration configuration = new Configuration(
				"<Menu><Label>Now<Character>3A</Character><Resource ref='Play' assembly='Calbelia.StreamPoint.Tests' indent='2'/></Label></Menu>");

			// Now, then hex 3A as a colon, then two spaces of indent before the resource string
			// Play.
			Assert.AreEqual("Now:  Play", configuration.ResolveInnerText(new XmlVarNode(configuration.Root, "Label")));
		}
	}
}
