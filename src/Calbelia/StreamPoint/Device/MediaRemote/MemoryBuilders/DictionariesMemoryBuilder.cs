/*
 * Builds a table of dictionaries keyed by each Dictionary child's id and hands the contents of
 * each to DictionaryMemoryBuilder. The result is a Hashtable of Hashtables. This is the same
 * two-level shape that the character map and stencil builders index, first by dictionary name and
 * then by id.
 */
using System.Collections;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Xml;

namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryBuilders
{
	/// <summary>
	/// Summary description for DictionariesMemoryBuilder.
	/// </summary>
    internal sealed class DictionariesMemoryBuilder : MemoryBuilderBase
	{
		#region Constructors
        //------------------------
        private DictionariesMemoryBuilder()
		{
		}
        //------------------------
        public DictionariesMemoryBuilder(IMediaRemoteDevice mediaRemote)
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
			// Get dictionaries
			Hashtable dictionaries = new Hashtable();

			// Get the DictionaryMemoryBuilder
			DictionaryMemoryBuilder builder = MemoryBuilders[typeof(DictionaryMemoryBuilder)] as DictionaryMemoryBuilder;

			// Build dictionaries
			foreach(XmlVarNode dictionarySpec in specificationNode.SelectNodes("Dictionary"))
			{
				// A Dictionary element without an id attribute gets the empty string as its key.
				string id = dictionarySpec.GetVariable("@id", string.Empty);

				// Hashtable.Add throws ArgumentException on a repeated key, so two Dictionary
				// nodes with the same id, or two with no id, stop the build.
				dictionaries.Add(id, builder.Build(dictionarySpec, menuDepth, nbMenuLevelsToBuild));
			}

			return dictionaries;
		}
		#endregion
	}
}
