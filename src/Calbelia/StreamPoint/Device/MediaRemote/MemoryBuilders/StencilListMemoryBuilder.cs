/*
 * Builds a stencil list from every Stencil child of the specification node. Each one goes to the
 * StencilMemoryBuilder in the shared builder collection, and results are added in document order.
 * The source item is not used, and a node with no Stencil children gives an empty list.
 */
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Xml;

namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryBuilders
{
	/// <summary>
	/// Summary description for StencilListMemoryBuilder.
	/// </summary>
    internal sealed class StencilListMemoryBuilder : MemoryBuilderBase
    {
		#region Constructors
        //------------------------
        private StencilListMemoryBuilder()
		{
		}
        //------------------------
        public StencilListMemoryBuilder(IMediaRemoteDevice mediaRemote)
			: base(mediaRemote)
		{
		}
		#endregion

		#region Build objects according to specification
		public override object Build(XmlVarNode specificationNode, IItem sourceItem, int menuDepth, int nbMenuLevelsToBuild, bool cancelable)
		{
			// Build appropriate parent (NOTE: Doesn't depend on SourceItem)
			return Build(specificationNode, menuDepth, nbMenuLevelsToBuild, cancelable);
		}
		public override object Build(XmlVarNode specificationNode, int menuDepth, int nbMenuLevelsToBuild, bool cancelable)
		{
			// Create empty list
			IStencilList stencilList = new StencilList();

			IMemoryBuilder builder = MemoryBuilders[typeof(StencilMemoryBuilder)];

			foreach(XmlVarNode stencilSpec in specificationNode.SelectNodes("Stencil"))
			{
				// A result that is not an IStencil becomes null through the as cast and would be
				// added as null.
				IStencil stencil = builder.Build(stencilSpec, menuDepth, nbMenuLevelsToBuild, cancelable) as IStencil;
				stencilList.Add(stencil);
			}

			return stencilList;
		}
		#endregion
	}
}
