/*
 * Turns one Stencil specification into a Stencil holding its id, address and row count. The
 * address comes from the device's "Stencils" dictionary, so the dictionaries must be built before
 * any stencil.
 */
using System;
using System.Collections;
using System.Globalization;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Xml;

namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryBuilders
{
	internal sealed class StencilMemoryBuilder : MemoryBuilderBase
    {
		#region Constructors
        //------------------------
        private StencilMemoryBuilder()
		{
		}
        //------------------------
        public StencilMemoryBuilder(IMediaRemoteDevice mediaRemote)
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
			string id = specificationNode.GetVariable("@id", string.Empty);

			// The stored value is a hexadecimal string, so "2F00" gives 12032.
			int mrpbGpAddress = Convert.ToInt32((m_mediaRemote.Dictionaries["Stencils"] as Hashtable)[id] as string, 16);

			// Get row count
			XmlVarNode rowCountSpec = specificationNode.SelectSingleNode("RowCount");
			// Parsed with the invariant culture. A missing or non-numeric RowCount throws, and the
			// exception is not wrapped here.
			int rowCount = Convert.ToInt32(rowCountSpec.InnerXml, CultureInfo.InvariantCulture);

			return new Stencil(id, mrpbGpAddress, rowCount);
		}
	
		#endregion
	}
}
