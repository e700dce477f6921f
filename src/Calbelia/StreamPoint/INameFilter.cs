namespace Calbelia.StreamPoint
{
	/// <summary>
	/// An interface to manage name filtering like Opened Devices or channels
	/// </summary>
	public interface INameFilter
	{
		/// <summary>
		/// Method to verify any name matching the filtering policy
		/// </summary>
		bool Filter(string name);

		/// <summary>
		/// Method used to add a new filtered name
		/// </summary>
		void Add(string filteredNamePattern);
	}
}
