namespace Calbelia.Resources
{
	/// <summary>
	/// Resources of an assembly, by name: strings, images, icons, fonts.
	/// </summary>
	public interface IResourceTable
	{
		string GetString(string name);

		object GetObject(string name);

		string GetString(string name, System.Globalization.CultureInfo culture);
	}
}
