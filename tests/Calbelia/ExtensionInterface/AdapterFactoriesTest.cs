using NUnit.Framework;

namespace Calbelia.ExtensionInterface
{
	[TestFixture]
	public class AdapterFactoriesTest
	{
		/// <summary>
		/// Test to verify that an adapted command can be executed.
		/// </summary>
		[Test]
		public void EndToEnd()
		{
			PlugIn instance = new PlugIn();
			// Init has to run before Use, which returns the value that was passed in once it has
			// been adapted.
			instance.Init();
			
			string val = instance.Use("V2");
			
			Assert.IsNotNull(val);
			Assert.AreEqual("V2", val);
		}
	}
}
