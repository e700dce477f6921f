/*
 * Abstract base for keyed music items that adds Name and Source strings, stored in the inherited
 * indexer under the names given by the property constants.
 */
namespace Calbelia.StreamPoint.Source.Music.Core
{
    #region Using directives

    using Calbelia.StreamPoint.Source.Core;

    #endregion Using directives

    public abstract class MusicItem : KeyedItem, IMusicItem
    {
        /// <summary>
        /// Marks an item with no assigned key; playlist factories use it when no key is given.
        /// </summary>
        public const int NoId = -1;

        public MusicItem(int key, IKeyedHandle handle) :
            base(key, handle)
        {
        }

        public const string NamePropertyName = "Name";
        public string Name
        {
            get { return this[NamePropertyName]; }
            set { this[NamePropertyName] = value; }
        }

        public const string SourcePropertyName = "Source";
        public string Source
        {
            get { return this[SourcePropertyName]; }
            set { this[SourcePropertyName] = value; }
        }

        #region IKeyedItem

        int IKeyedItem.Key
        {
            get { return Key; }
            set { Key = value; }
        }

        #endregion IKeyedItem
    }
}
