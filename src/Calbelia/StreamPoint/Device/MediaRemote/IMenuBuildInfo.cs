#region System
#endregion

#region Calbelia
using Calbelia.Menu;
using Calbelia.StreamPoint.Xml;
#endregion

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	/// <summary>
	/// This class is the export data for the RootMenu.
	/// </summary>
	public interface IMenuBuildInfo
	{
		/// <summary>
		/// Gets the menu id of this object.
		/// </summary>
		string Id{get;}

		/// <summary>
		/// Gets the native object's menu component.
		/// </summary>
		IMenuBase Menu{get; set;}

		/// <summary>
		/// Gets the node associated to this object.
		/// </summary>
		XmlVarNode Node{get;}
	}
}
