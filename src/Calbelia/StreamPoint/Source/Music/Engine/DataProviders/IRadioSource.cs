/*
 * Radio source item with a string Id and a Name, shaped exactly like the playlist source and
 * likewise an IItem and a property collection.
 */
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Music.Core;

namespace Calbelia.StreamPoint.Source.Music.Engine.DataProviders
{
    public interface IRadioSource : IItem, IPropertyCollection
    {
        string Id
        {
            get;
        }
        string Name
        {
            get;
        }
    }
}
