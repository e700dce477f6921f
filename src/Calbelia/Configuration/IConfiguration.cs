namespace Calbelia.Configuration
{
	/// <summary>
	/// Typed values of a settings store, each named by its full path; a missing or unreadable
	/// value gives the default.
	/// </summary>
	public interface IConfiguration
	{
		string GetString(string key, string defaultValue);

		bool GetBoolean(string key, bool defaultValue);

		int GetInteger(string key, int defaultValue);

		void SetInteger(string key, int value);
	}
}
