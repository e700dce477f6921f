/*
 * Builds one attribute: a byte key found by the node's @ref in the Attributes dictionary, paired
 * with text built from the node's children. Property children contribute the source item's value
 * for their @ref, and other children are resolved by the base builder.
 */
namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryBuilders
{
    using System;
    using Attribute = Calbelia.StreamPoint.Device.MediaRemote.Attribute;
    using System.Collections;
    using System.Xml;
    using Calbelia.Menu;
    using Calbelia.StreamPoint.Base;
    using Calbelia.StreamPoint.Xml;

    internal sealed class AttributeMemoryBuilder : MemoryBuilderBase
    {
        #region Constructor

        AttributeMemoryBuilder()
        {
        } // AttributeMemoryBuilder

		public AttributeMemoryBuilder(IMediaRemoteDevice mediaRemote) : 
			base(mediaRemote)
		{
		} // AttributeMemoryBuilder

        #endregion // Constructor
        #region Methods

        public 
		override
		object Build(XmlVarNode specificationNode, IItem sourceItem, int menuDepth, int nbMenuLevelsToBuild, bool cancelable)
        {
            Hashtable dictionary = m_mediaRemote.Dictionaries["Attributes"] as Hashtable;
            string nameRef = specificationNode.GetVariable("@ref", string.Empty);
            byte key;
            try
            {
                // Dictionary values are hex strings, so "1A" gives key 26. A value that is not hex
                // or is above FF is reported with the ref name. A missing entry gives null, which
                // Convert.ToByte returns as 0 instead of throwing.
                key = Convert.ToByte(dictionary[nameRef] as string, 16);
            }
            catch (Exception ex)
            {
                throw new InvalidConfigurationException("Failed to get attribute (ref='" + nameRef + "')", ex, specificationNode);
            }
            string text = ResolveSingleNode(specificationNode, sourceItem);

            return new Attribute(key, text);
        } // Build

        public override object Build(XmlVarNode specificationNode, int menuDepth, int nbMenuLevelsToBuild, bool cancelable)
        {
            return Build(specificationNode, null, menuDepth, nbMenuLevelsToBuild, cancelable);
        }// Build

        #endregion // Methods
        #region Implementation

        /// <summary>
        /// Joins the text of every child in order with no separator, so Property children with
        /// values Abba and 1976 give Abba1976.
        /// </summary>
        protected
		override
		string ResolveSingleNode(XmlVarNode specificationNode, IItem sourceItem)
		{
			string result = string.Empty;
			foreach (XmlVarNode child in specificationNode.ChildNodes())
			{
				switch (child.Xml.Name)
				{
					case "Property":
						string propertyRef = child.GetVariable("@ref", string.Empty);
						// A Property child with an empty @ref adds nothing.
						if (0 < propertyRef.Length)
						{
							result += ((IPropertyCollection)sourceItem)[propertyRef];
						}
						break;
					default:
						result += base.ResolveSingleNode(child, sourceItem);
						break;
				}
			}
			return result;
		} // ResolveSingleNode

        #endregion // Implementation
    } // AttributeMemoryBuilder
} // Calbelia.StreamPoint.Device.MediaRemote.MemoryBuilders
