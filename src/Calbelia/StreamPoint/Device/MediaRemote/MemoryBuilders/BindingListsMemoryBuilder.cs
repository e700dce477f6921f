/*
 * Builds the set of shared binding lists from the BindingList children of one node, each named by
 * @id. A list whose @ref names another list is chained to it. The referenced list is built first,
 * by looking up its id, even when it appears later in the document. Finished lists are kept in the
 * set, so a list reached both through a reference and in document order is built only once.
 */
namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryBuilders
{
    using System;
    using System.Collections;
    using Calbelia.Menu;
    using Calbelia.StreamPoint.Base;
    using Calbelia.StreamPoint.Xml;

    internal sealed class BindingListsMemoryBuilder : MemoryBuilderBase
    {
        #region Constructor

        BindingListsMemoryBuilder()
        {
        } // BindingListsMemoryBuilder

		public BindingListsMemoryBuilder(IMediaRemoteDevice mediaRemote) : 
			base(mediaRemote)
		{
		} // BindingListsMemoryBuilder

        #endregion // Constructor
        #region Methods

        /// <summary>
        /// The source item plays no part in shared binding lists.
        /// </summary>
        public
		override
		object Build(XmlVarNode specificationNode, IItem sourceItem, int menuDepth, int nbMenuLevelsToBuild, bool cancelable)
        {
            return Build(specificationNode, menuDepth, nbMenuLevelsToBuild, cancelable);
        } // Build

        public override object Build(XmlVarNode specificationNode, int menuDepth, int nbMenuLevelsToBuild, bool cancelable)
        {
            ISharedBindingListSet bindingListSet = new SharedBindingListSet();

            BuildAllBindingLists(specificationNode, bindingListSet);

            return bindingListSet;
        } // Build

        #endregion // Methods
        #region Implementation

        void BuildAllBindingLists(XmlVarNode bindingListListNode, ISharedBindingListSet bindingListSet)
        {
            foreach(XmlVarNode bindingListNode in bindingListListNode.SelectNodes("BindingList"))
            { 
                BuildSingleBindingList(bindingListListNode, bindingListNode, bindingListSet);
            }
        }

        ISharedBindingList BuildSingleBindingList(XmlVarNode bindingListListNode, string bindingListId, ISharedBindingListSet bindingListSet)
        {
            return BuildSingleBindingList(bindingListListNode, bindingListListNode.SelectSingleNode(string.Format("{0}[@id='{1}']", "BindingList", bindingListId)), bindingListSet);
        }

        ISharedBindingList BuildSingleBindingList(XmlVarNode bindingListListNode, XmlVarNode bindingListNode, ISharedBindingListSet bindingListSet)
        {
            // The id is required because lists are stored and referenced by it.
            string bindingListId = bindingListNode.GetVariable("@id", string.Empty);
            
            if (0 == bindingListId.Length)
            {
                throw new InvalidConfigurationException("@id", bindingListNode);
            }

            // A list already built, for example as the target of an earlier @ref, is returned
            // instead of being built again.
            if(bindingListSet.Contains(bindingListId))
            {
                return bindingListSet[bindingListId];
            }

            ISharedBindingList bindingList;

            string refBindingList = bindingListNode.GetVariable("@ref", string.Empty);            
            if (0 < refBindingList.Length)
            {
                IBindingList refBindingListSet;
           
                if(bindingListSet.Contains(refBindingList))
                {
                    refBindingListSet = bindingListSet[refBindingList];
                }
                else
                {
                    // Recurse
                    refBindingListSet = BuildSingleBindingList(bindingListListNode, refBindingList, bindingListSet);
                }

                // The new list chains to the referenced list, which the recursion has already
                // filled before returning.
                bindingList = new SharedBindingList(bindingListId, refBindingListSet);
            }
            else
            {
                bindingList = new SharedBindingList(bindingListId);
            }
            BindingListMemoryBuilder.FillBindingList(m_mediaRemote.Dictionaries["HardwareEvents"] as Hashtable, m_mediaRemote.Dictionaries["Actions"] as Hashtable, bindingListNode, bindingList);

            // The list is added to the set only if it is not already there.
            if(!bindingListSet.Contains(bindingList))
            {
                bindingListSet.Add(bindingList);
            }
            return bindingList;
        }
        #endregion // Implementation
    } // BindingListsMemoryBuilder
} // Calbelia.StreamPoint.Device.MediaRemote.MemoryBuilders
