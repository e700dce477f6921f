/*
 * Reads one DynamicMenuGroup specification into a DynamicMenuGroup object. It takes the group's
 * own id, the id named by the ParentMenu element's ref attribute, and the text of ActiveBranch.
 * Nothing is reserved in device memory here and no dictionary is consulted.
 */
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Xml;

namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryBuilders
{
	/// <summary>
	/// Summary description for DynamicMenuGroupMemoryBuilder.
	/// </summary>
    internal sealed class DynamicMenuGroupMemoryBuilder : MemoryBuilderBase
    {
        #region Constructors
        //------------------------
        private DynamicMenuGroupMemoryBuilder()
		{
		}
        //------------------------
        public DynamicMenuGroupMemoryBuilder(IMediaRemoteDevice mediaRemote)
			: base(mediaRemote)
		{
		}
		#endregion

		#region Build objects according to specification
		//------------------------
		public override object Build(XmlVarNode specificationNode, IItem sourceItem, int menuDepth, int nbMenuLevelsToBuild, bool cancelable)
		{
			// Build appropriate parent (NOTE: Doesn't depend on SourceItem)
			return Build(specificationNode, menuDepth, nbMenuLevelsToBuild, cancelable);
		}
		//------------------------
		public override object Build(XmlVarNode specificationNode, int menuDepth, int nbMenuLevelsToBuild, bool cancelable)
		{
			string id = specificationNode.GetVariable("@id", string.Empty);
			
			XmlVarNode parentMenuRef = specificationNode.SelectSingleNode("ParentMenu");
			// A ParentMenu element without a ref attribute gives an empty parent menu id.
			string parentMenu = parentMenuRef.GetVariable("@ref", string.Empty);

			XmlVarNode activeBranchRef = specificationNode.SelectSingleNode("ActiveBranch");
			string activeBranch = activeBranchRef.InnerText;

			// The constructor takes the parent menu first and the group id second, the reverse of
			// the order in which they are read above.
			DynamicMenuGroup dynamicMenuGroup = new DynamicMenuGroup(parentMenu, id, activeBranch);

			return dynamicMenuGroup;
		}
		#endregion
	}
}
