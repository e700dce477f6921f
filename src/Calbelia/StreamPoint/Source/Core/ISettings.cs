using Calbelia.StreamPoint.Xml;

namespace Calbelia.StreamPoint.Source.Core
{
	//--------------------------------------------------------------------------------
	// ISettings
	//--------------------------------------------------------------------------------
	public interface ISettings
	{
		/// <summary>
		/// Returns the settings as an XML node from Calbelia.StreamPoint.Xml.
		/// </summary>
		XmlVarNode GetConfigXml();
	}
}
