namespace Calbelia.ExtensionInterface
{
	/// <summary>
	/// An example of an adaptable object.
	/// </summary>
	public class File : AdaptableObject, IFile
	{
		string m_fileName = null;

		public File(string fileName)
		{
			m_fileName = fileName;
		}

		public string Name
		{
			get{ return m_fileName; }
		}
	}
}
