using System.ComponentModel;

namespace Calbelia.StreamPoint.Monitor
{
	/// <summary>
	/// Converter of a pointer property of a memory object: the grid shows and edits it as the text
	/// of the object pointed at.
	/// </summary>
	public class PtrObjectBaseTypeConverter : StringConverter
	{
	}
}
