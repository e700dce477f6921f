/*
 * Builds an attribute list by passing each Attribute child, in document order, to the shared
 * AttributeMemoryBuilder with the same item, depth and options, and collecting the results. The
 * shortcut builder reads attribute 0 as the display name, so the first Attribute child decides
 * that name.
 */
namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryBuilders
{
    using System;
    using Calbelia.Menu;
    using Calbelia.StreamPoint.Base;
    using Calbelia.StreamPoint.Xml;

    internal sealed class AttributeListMemoryBuilder : MemoryBuilderBase
    {
        #region Constructor

        AttributeListMemoryBuilder()
        {
        } // AttributeListMemoryBuilder

		public AttributeListMemoryBuilder(IMediaRemoteDevice mediaRemote) : 
			base(mediaRemote)
		{
        } // AttributeListMemoryBuilder

        #endregion // Constructor
        #region Methods

        public
		override
		object Build(XmlVarNode specificationNode, IItem sourceItem, int menuDepth, int nbMenuLevelsToBuild, bool cancelable)
        {
            IAttributeList attributes = new AttributeList();
            IMemoryBuilder builder = MemoryBuilders[typeof(AttributeMemoryBuilder)];
            // A node with no Attribute children yields an empty list.
            foreach (XmlVarNode attributeNode in specificationNode.SelectNodes("Attribute"))
            {
                IAttribute attribute = builder.Build(attributeNode, sourceItem, menuDepth, nbMenuLevelsToBuild, cancelable) as IAttribute;
                attributes.Add(attribute);
            }
            return attributes;
        } // Build

        /// <summary>
        /// Builds the same list with a null source item.
        /// </summary>
        public override object Build(XmlVarNode specificationNode, int menuDepth, int nbMenuLevelsToBuild, bool cancelable)
        {
            return Build(specificationNode, null, menuDepth, nbMenuLevelsToBuild, cancelable);
        }// Build

        #endregion // Methods
    } // AttributeListMemoryBuilder
} // Calbelia.StreamPoint.Device.MediaRemote.MemoryBuilders
