using Calbelia.Diagnostics.Log;

namespace Calbelia.Testing
{
	/// <summary>
	/// Base of the fixtures: they override these hooks and mark them with the NUnit attributes.
	/// Errors logged by the code under test are not shown to a user.
	/// </summary>
	public abstract class TestCase
	{
		public virtual void FixtureSetUp()
		{
			Log.ErrorFeedback = false;
		}

		public virtual void FixtureTearDown()
		{
		}

		public virtual void SetUp()
		{
		}

		public virtual void TearDown()
		{
		}
	}
}
