/*
 * Collects every DynamicMenuGroup child of the specification into a dynamic menu group list. Each
 * one is built through the DynamicMenuGroupMemoryBuilder found in the shared builder collection.
 * The source item is ignored, and the depth, level count and cancel flag reach each child build
 * unchanged. Groups keep document order, and a node with no children gives an empty list.
 */
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Xml;

namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryBuilders
{
	/// <summary>
	/// Summary description for DynamicMenuGroupListMemoryBuilder.
	/// </summary>
    internal sealed class DynamicMenuGroupListMemoryBuilder : MemoryBuilderBase
	{
        #region Constructors
        //------------------------
        private DynamicMenuGroupListMemoryBuilder()
		{
		}
        //------------------------
        public DynamicMenuGroupListMemoryBuilder(IMediaRemoteDevice mediaRemote)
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
			// Create empty list
			IDynamicMenuGroupList dynamicMenuGroupList = new DynamicMenuGroupList();

			// Build dynamic menu group objects
            IMemoryBuilder builder = MemoryBuilders[typeof(DynamicMenuGroupMemoryBuilder)];

			foreach(XmlVarNode dynamicMenuGroupSpec in specificationNode.SelectNodes("DynamicMenuGroup")) 
			{
				// The as cast turns any result that is not a DynamicMenuGroup into null, which
				// would then be added. The group builder as written always returns a
				// DynamicMenuGroup.
				DynamicMenuGroup resource = builder.Build(dynamicMenuGroupSpec, menuDepth, nbMenuLevelsToBuild, cancelable) as DynamicMenuGroup;

				// Add dynamic menu group to list
				dynamicMenuGroupList.Add(resource);
			}

			return dynamicMenuGroupList;
		}
		#endregion
	}
}
