/*
 * Builds the full list of character maps. Each CharacterMap child of the specification node is
 * passed to the CharacterMapMemoryBuilder taken from the shared builder collection. The resulting
 * resources are added to one list in document order, and a node with no CharacterMap children
 * gives an empty list.
 */
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Xml;

namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryBuilders
{
	internal sealed class CharacterMapsMemoryBuilder : MemoryBuilderBase
	{
		#region Constructors
		//------------------------
		private CharacterMapsMemoryBuilder()
		{
		}
		//------------------------
		public CharacterMapsMemoryBuilder(IMediaRemoteDevice mediaRemote)
			: base(mediaRemote)
		{
		}
		#endregion

		#region Build objects according to specification
		//------------------------
		public override object Build(XmlVarNode specificationNode, IItem item, int menuDepth, int nbMenuLevelsToBuild, bool cancelable)
		{
            // Build appropriate parent (NOTE: Doesn't depend on SourceItem)
			return Build(specificationNode, menuDepth, nbMenuLevelsToBuild, cancelable);
		}
		//------------------------
		public override object Build(XmlVarNode specificationNode, int menuDepth, int nbMenuLevelsToBuild, bool cancelable)
		{
			// Create empty list
			ICharacterMapList characterMapList = new CharacterMapList();

			// Build character map memory objects
            CharacterMapMemoryBuilder builder = MemoryBuilders[typeof(CharacterMapMemoryBuilder)] as CharacterMapMemoryBuilder;

			foreach (XmlVarNode characterMapSpec in specificationNode.SelectNodes("CharacterMap")) 
			{
				// The level count is passed as -1 because the character map builder ignores it;
				// the depth and cancel flag pass through unchanged.
				ICharacterMapResource resource = builder.Build(characterMapSpec, menuDepth, -1, cancelable) as ICharacterMapResource;

				// Add character map to list
				characterMapList.Add(resource);
			}

			return characterMapList;
		}
		#endregion
	}
}
