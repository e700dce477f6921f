/*
 * Opens the sample list form as a modal dialog so a person can try sorting by hand. The test is
 * marked ignored, so automated runs skip it.
 */
using NUnit.Framework;

namespace Calbelia.UI.Extensions
{
	/// <summary>
	/// Test framework for SortableListView
	/// </summary>
	[TestFixture]
	public class SortableListViewTest
	{
		[SetUp]
		public void SetUp()
		{
		}

		[TearDown]
		public void TearDown()
		{
		}

		[Test, Ignore("This is a UI test which require user interaction")]
		public void Launch()
		{
			ListViewContainerForm form = new ListViewContainerForm();
			form.ShowDialog();
		}
	}
}
