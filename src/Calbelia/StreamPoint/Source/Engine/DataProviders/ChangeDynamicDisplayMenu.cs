/*
 * A data provider that answers every query with a single selected item built from the query's
 * Filter string, used both as the item's name and as the name of a new SystemHandle; no stored
 * data is consulted.
 */
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Core;

namespace Calbelia.StreamPoint.Source.Engine.DataProviders
{
    public class ChangeDynamicDisplayMenu : DataProviderBase, IDataProvider
    {
        public static readonly string Name = "DataProviders.ChangeDynamicDisplayMenu";

        public ChangeDynamicDisplayMenu(ISource source)
            : base(source)
        {
        }

        #region Implementation of IDataProvider

        ISource IDataProvider.Source
        {
            get { return base.Source; }
        }

        public string[] PropertyNames
        {
            get { return new string[] { "ChangeDynamicDisplayMenu" }; }
        }

        public IItemCollection SelectItems(Query query)
        {
            SelectedItemCollection selectedItems = new SelectedItemCollection();
            selectedItems.Add(new SelectedItem(query.Filter, new SystemHandle(query.Filter)));
            return selectedItems;
        }

        #endregion
    }
}
