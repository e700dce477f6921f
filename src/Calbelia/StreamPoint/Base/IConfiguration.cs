/*
 * Defines an XML-backed configuration exposed as an XmlVarDocument that can be saved, reloaded
 * from an XML string or patched per node, and that raises HasChanged with the sender and change
 * arguments.
 */
using Calbelia.StreamPoint.Xml;


namespace Calbelia.StreamPoint.Base
{
	public delegate void ConfigurationChangeEventHandler(IConfiguration sender, ConfigurationChangeEventArgs args);

	/// <summary>
	/// Summary description for IConfiguration.
	/// </summary>
	public interface IConfiguration
	{
		#region methods
		void Save();
		#endregion

		[System.ComponentModel.Description("Raised when xml has changed")] 
		event ConfigurationChangeEventHandler HasChanged;

		[System.ComponentModel.Description("Used by Monitor only")] 
		void ApplyChanges(XmlVarNode affectedNode);

		[System.ComponentModel.Description("Used by Monitor only")] 
		void LoadXml(string xmlContent);

		XmlVarDocument Xml
		{
			get;
		}
	}
}
