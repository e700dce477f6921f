/*
 * Tests PropertyView.GetPropertySource with three objects: it is expected to return null for
 * NonAdaptable and InadequateAdaptable, and a property source for Adaptable.
 */
using NUnit.Framework;

namespace Calbelia.ExtensionInterface
{
	/// <summary>
	/// Test cases that verify that an adaptable can be seen by the property view.
	/// </summary>
	[TestFixture]
	public class AdaptableTest
	{
		[Test]
		public void NonAdaptable()
		{
			NonAdaptable test = new NonAdaptable();
			PropertyView view = new PropertyView();
			Assert.IsNull(view.GetPropertySource(test));
		}

		[Test]
		public void InadequateAdaptable()
		{
			InadequateAdaptable test = new InadequateAdaptable();
			PropertyView view = new PropertyView();
			Assert.IsNull(view.GetPropertySource(test));
		}

		[Test]
		public void Adaptable()
		{			
			Adaptable test = new Adaptable("V1");
			PropertyView view = new PropertyView();
			IPropertySource propertySource = view.GetPropertySource(test);
			Assert.IsNotNull(propertySource);
			// The expected EditableValue is the name given to the Adaptable, "V1", read through
			// the adapter it returned.
			Assert.AreEqual("V1", propertySource.EditableValue);
		}
	}
}
