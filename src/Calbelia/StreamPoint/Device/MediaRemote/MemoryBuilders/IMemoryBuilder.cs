/*
 * Builds an object from an XmlVarNode specification, with or without a source item and a
 * cancelable flag, starting at a menu depth and covering a given number of menu levels.
 */
using Calbelia.StreamPoint.Xml;
using Calbelia.StreamPoint.Base;

namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryBuilders
{
    public interface IMemoryBuilder
    {
        /// <summary>
        /// The return type is object, so callers cast the result to the type they expect.
        /// </summary>
        object Build(XmlVarNode specificationNode, IItem sourceItem, int menuDepth, int nbMenuLevelsToBuild);
        object Build(XmlVarNode specificationNode, IItem sourceItem, int menuDepth, int nbMenuLevelsToBuild, bool cancelable);

        object Build(XmlVarNode specificationNode, int menuDepth, int nbMenuLevelsToBuild);
        object Build(XmlVarNode specificationNode, int menuDepth, int nbMenuLevelsToBuild, bool cancelable);

    }
}
