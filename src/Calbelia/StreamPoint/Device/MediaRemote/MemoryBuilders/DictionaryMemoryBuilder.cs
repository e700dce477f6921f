using System;
using System.Collections;
using Calbelia.StreamPoint.Xml;

namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryBuilders
{
	/// <summary>
	/// Summary description for DictionaryMemoryBuilder.
	/// </summary>
    internal sealed class DictionaryMemoryBuilder : MemoryBuilderBase
	{
		#region Constructors
        //------------------------
        private DictionaryMemoryBuilder()
		{
		}
        //------------------------
        public DictionaryMemoryBuilder(IMediaRemoteDevice mediaRemote)
			: base(mediaRemote)
		{
		}
		#endregion

		#region Build objects according to specification
		/// <summary>
		/// The source item is ignored, because a dictionary depends only on its specification node.
		/// </summary>
		public override object Build(XmlVarNode specificationNode, Calbelia.StreamPoint.Base.IItem sourceItem, int menuDepth, int nbMenuLevelsToBuild, bool cancelable)
		{
			// Build appropriate parent (NOTE: Doesn't depend on SourceItem)
			return Build(specificationNode, menuDepth, nbMenuLevelsToBuild, cancelable);
		}

		public override object Build(XmlVarNode specificationNode, int menuDepth, int nbMenuLevelsToBuild, bool cancelable)
		{
			// Depth, level count and cancel flag play no part in building a dictionary.
			return GetDictionary(specificationNode);
		}
		
		/// <summary>
		/// Builds a dictionary according to the specification
		/// </summary>
		/// <param name="dictionaryNode">The specification for the dictionary</param>
		/// <returns>The dictionary containing the elements</returns>
		private Hashtable GetDictionary(XmlVarNode dictionaryNode)
		{
			// Values are kept as text; callers such as the character map and stencil builders
			// parse them as hexadecimal addresses.
			Hashtable dictionary = new Hashtable();

			foreach(XmlVarNode entrySpec in dictionaryNode.SelectNodes("Entry"))
			{
				// Duplicate entry ids throw from Hashtable.Add; an entry without an id is keyed by
				// the empty string.
				dictionary.Add(entrySpec.GetVariable("@id", String.Empty), (string) entrySpec.InnerText);
			}

			return dictionary;
		}
		#endregion
	}
}
