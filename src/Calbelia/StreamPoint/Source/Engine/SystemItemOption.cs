/*
 * An item with a property collection that adds nothing to ItemBase; its constructor only calls the
 * base constructor.
 */
namespace Calbelia.StreamPoint.Source.Engine
{
    using Calbelia.StreamPoint.Base;
    using Calbelia.StreamPoint.Source.Core;

    /// <summary>
    /// Additional for SystemItemOption
    /// </summary>
    public class SystemItemOption : ItemBase, IItem, IPropertyCollection
    {
        public SystemItemOption ()
            : base ()
        {
        }
    }
}
