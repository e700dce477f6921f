using Calbelia.Diagnostics.Log;

namespace Calbelia.Testing
{
	/// <summary>
	/// Base of the fixtures: they override these hooks and mark them with the NUnit attributes.
	/// Errors logged by the code under test are not shown to a user.
	/// </summary>
	public abstract class TestCase
	{
		/// <summary>The folder of the fixtures' working files, ending with a separator.</summary>
		public static readonly string TestFolderPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "StreamPointTests") + System.IO.Path.DirectorySeparatorChar;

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
