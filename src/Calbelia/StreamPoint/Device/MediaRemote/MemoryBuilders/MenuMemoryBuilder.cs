/*
 * Turns an XML menu specification into the device's in-memory menu tree. DoBuildMenuComponent
 * first builds one menu's character map, binding list, stencil and attribute list, then
 * DoBuildMenuChildren adds a child for each static MenuItem node, or one child per item that a
 * data provider returns for a Source node. Every component carries a MenuComponentTag holding its
 * spec node, properties, query and ChildrenAreBuilt flag. BuildForward, RebuildLayers and
 * RemoveUnusedLayers read that tag to build deeper levels on demand or to free branches that can
 * no longer be reached. Building runs under a lock on the physical memory manager, and cancelable
 * calls check a shared cancel flag between steps.
 */
namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryBuilders {
    using Base;
    using Diagnostics;
    using Menu;
    using MemoryObjects;
    using Calbelia.StreamPoint.Source.Core;
    using System;
    using Vmm;
    using Xml;

    /// <summary>
    /// Abstract base implementation of the <see cref="IMemoryBuilder"/> interface that handles components of type <see cref="IMenuBase"/>.
    /// </summary>
    internal abstract class MenuMemoryBuilder: MemoryBuilderBase {

        /// <summary>
        /// Backing field of MenuConstructionIsCanceled; only that property's setter assigns it, so
        /// once set it stops every later cancelable step until a caller clears it.
        /// </summary>
        private bool m_menuConstructionIsCanceled = false;

        /// <summary>
        /// Matches direct MenuItem children; a nonzero match count is what marks a spec node as
        /// having children to build.
        /// </summary>
        protected static readonly string HasChildrenXPath = string.Format("{0}", "MenuItem");
        /// <summary>
        /// Matches MenuItem nodes nested two levels down; a count of zero means building more than
        /// one level from this node could add nothing.
        /// </summary>
        private static readonly string HasGrandChildrenXPath = string.Format("{0}/{1}", HasChildrenXPath, HasChildrenXPath);
        /// <summary>
        /// Selects the Source node of the last MenuItem child; its presence gives the menu a Query
        /// on its tag, and it lets DoBuildMenuChildren reuse an item collection the caller already
        /// fetched for that same Source.
        /// </summary>
        protected static readonly string LastChildSourceNodeXPath = string.Format("{0}[last()]/{1}", "MenuItem", "Source");

        /// <summary>
        /// Creates a <see cref="IMenuBase"/> component.
        /// </summary>
        protected abstract IMenuBase CreateMenuComponent(ICharacterMapResource characterMap, IAttributeList attributes, IBindingList bindingList, IStencil stencil, IItem sourceItem, int menuDepth, string menuId);

        /// <summary>
        /// Constructor.
        /// </summary>
        protected MenuMemoryBuilder() {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="mediaRemote">The <see cref="IMediaRemoteDevice"/> object that will contain the created memory components.</param>
        public MenuMemoryBuilder(IMediaRemoteDevice mediaRemote) : base(mediaRemote) {
        }        

        /// <summary>
        /// Executes the creation of the memory components.
        /// </summary>
        public override object Build(XmlVarNode specificationNode, IItem sourceItem, int menuDepth, int nbMenuLevelsToBuild, bool cancelable) {
            // Delegates to the virtual DoBuildMenuComponent so derived builders can change how the
            // component and its first levels are produced.
            return DoBuildMenuComponent(specificationNode, sourceItem, menuDepth, nbMenuLevelsToBuild, cancelable);
        }

        /// <summary>
        /// Executes the creation of the memory components.
        /// </summary>
        public override object Build(XmlVarNode specificationNode, int menuDepth, int nbMenuLevelsToBuild, bool cancelable) {
            // Without a source item the tag's Properties are left as CreateMenuComponent set them,
            // and child queries read those instead.
            return Build(specificationNode, (IItem)null, menuDepth, nbMenuLevelsToBuild, cancelable);
        }

        /// <summary>
        /// Executes the creation of child <see cref="IMenuItem"/> memory components of a parent <see cref="IMenuBase"/> memory component.
        /// </summary>
        public void BuildForward(IMenuBase menu, int nbMenuLevelsToBuild, bool cancelable) {
            // With no prepared collection, every Source child queries its own data provider.
            BuildForward(menu, (IItemCollection)null, nbMenuLevelsToBuild, cancelable);
        }

        /// <summary>
        /// Executes the creation of child <see cref="IMenuItem"/> memory components of a parent <see cref="IMenuBase"/> memory component.
        /// </summary>
        public void BuildForward(IMenuBase menu, IItemCollection sourceItems, int nbMenuLevelsToBuild, bool cancelable) {
            Log.MethodEntry(menu, nbMenuLevelsToBuild, cancelable);
            // Nothing happens when the menu has no item collection or no levels are requested; a
            // count of 1 means this menu's own children.
            if (menu.Items != null && nbMenuLevelsToBuild > 0) {
                MenuComponentTag tag = menu.Tag as MenuComponentTag;
                // Children already exist, so only deeper levels can need work; with exactly one
                // level requested this branch does nothing.
                if (tag.ChildrenAreBuilt) {
                    if (nbMenuLevelsToBuild > 1) {
                        // Returns early when no child spec node has children of its own, since
                        // recursing could not add anything.
                        if (tag.Node.SelectNodes(HasGrandChildrenXPath).Count == 0) return;
                        foreach (IMenuItem child in menu.Items) {
                            if (cancelable && MenuConstructionIsCanceled) return;
                            XmlVarNode node = ((child as IMenuBase).Tag as MenuComponentTag).Node;
                            string builderKey = node.GetVariable("@builder", string.Empty);
                            // Each child is extended by the builder named in its own spec node, so
                            // one tree may mix builder types; the recursion asks for one level
                            // fewer, e.g. 3 here becomes 2 for each child.
                            IMemoryBuilder builder = MemoryBuilders[builderKey];
                            (builder as MenuMemoryBuilder).BuildForward(child as IMenuBase, nbMenuLevelsToBuild - 1, cancelable);
                        }
                    }
                }
                else {
                    // Children are still missing, so they are built now unless construction was
                    // canceled.
                    if (cancelable && MenuConstructionIsCanceled) return;
                    // The memory object is marked dirty whether or not any child node exists,
                    // before any child is added.
                    tag.MemoryObject.SetDirty();
                    if (tag.Node.SelectNodes(HasChildrenXPath).Count > 0) {
                        // Building children allocates device memory, so the physical memory
                        // manager stays locked for the whole pass.
                        lock (m_mediaRemote.PhysicalMemoryManager) {
                            try {
                                DoBuildMenuChildren(tag.Node, menu, tag.Properties, sourceItems, tag.VmPriority, nbMenuLevelsToBuild, cancelable);
                            }
                            catch (Vmm.InsufficientMemoryException) {
                                // Running out of memory deletes every child added so far, so the
                                // menu is not left half built.
                                tag.DeleteAllChildMenuItems(m_mediaRemote);
                            }
                        }
                    }
                    else {
                        // A spec node without MenuItem children is marked built, so later calls
                        // take the already-built path at once.
                        tag.ChildrenAreBuilt = true;
                    }
                }
            }
            MemoryBuilderBase.Log.MethodExit();
        }

        /// <summary>
        /// Rebuilds the specified layers.
        /// </summary>
        public void RebuildLayers(IMenuItem menuItem, int delta, bool cancelable) {
            Log.MethodEntry(menuItem, delta, cancelable);
            if (cancelable && MenuConstructionIsCanceled) return;
            // Finds the ancestor delta levels above the item. For example, an item at level 4 with
            // delta 2 gives the level-2 menu, which is then built forward 2 levels, down to the
            // item's own level.
            int levelOfTopMenu = (menuItem as IMenuBase).Level - delta;
            // A level below 1 would lie above the top menu, so nothing is rebuilt.
            if (levelOfTopMenu < 1) {
                MemoryBuilderBase.Log.MethodExit();
                return;
            }
            IMenuBase topMenu = menuItem.GetAncestorAt(levelOfTopMenu);
            BuildForward(topMenu, delta, cancelable);
            MemoryBuilderBase.Log.MethodExit();
        }

        /// <summary>
        /// Removes the menu items of the specified layers than cannot be reached from first level menu.
        /// </summary>
        public void RemoveUnusedLayers(IMenuItem menuItem, int delta, bool cancelable) {
            Log.MethodEntry(menuItem, delta, cancelable);
            if (cancelable && MenuConstructionIsCanceled) return;
            // For example, an item at level 5 with delta 2 gives its level-3 ancestor; the
            // children of that ancestor's siblings are deleted, and only the branch leading to
            // menuItem is kept.
            int levelOfMenuToClean = (menuItem as IMenuBase).Level - delta;
            // A result of 1 or less stops here, so first-level menu items are never cleaned this
            // way.
            if (levelOfMenuToClean <= 1) {
                MemoryBuilderBase.Log.MethodExit();
                return;
            }
            IMenuItem menuItemAtLevelToClean = menuItem.GetAncestorAt(levelOfMenuToClean) as IMenuItem;
            RemoveChildrenOfSiblingMenuItems(menuItemAtLevelToClean, cancelable);
            MemoryBuilderBase.Log.MethodExit();
        }

        /// <summary>
        /// Builds in a fixed order: character map, binding list, stencil and attribute list come
        /// first because CreateMenuComponent needs them; the tag fields come next because child
        /// queries read tag.Properties; the children come last.
        /// </summary>
        protected virtual IMenuBase DoBuildMenuComponent(XmlVarNode menuNode, IItem sourceItem, int menuDepth, int nbMenuLevelsToBuild, bool cancelable) {
            string characterMapId = menuNode.GetVariable("@characterMap", string.Empty);
            // An empty characterMap attribute falls back to the main index table's character map.
            ICharacterMapResource characterMap = (characterMapId.Length > 0) ? m_mediaRemote.CharacterMaps[characterMapId] : m_mediaRemote.MainIndexTable.CharacterMap;

            XmlVarNode bindingListNode = menuNode.SelectSingleNode("BindingList");
            IBindingList bindingList;
            lock(m_mediaRemote.PhysicalMemoryManager){
                // An empty PrivateBindingList is the result when the spec has no BindingList node.
                bindingList = new PrivateBindingList();
                if (bindingListNode != null) {
                    bindingList = MemoryBuilders[typeof(BindingListMemoryBuilder)].Build(bindingListNode, menuDepth, nbMenuLevelsToBuild, cancelable) as IBindingList;
                }
            }
            string stencilId = menuNode.GetVariable("Stencil/@ref", string.Empty);     
            // Without a Stencil ref the component receives a null stencil.
            IStencil stencil = (stencilId.Length > 0) ? m_mediaRemote.Stencils[stencilId] : null;
            XmlVarNode attributeListNode = menuNode.SelectSingleNode("AttributeList");
            IAttributeList attributes;
            string menuId;
            lock(m_mediaRemote.PhysicalMemoryManager){
                IMemoryBuilder attributeListMemoryBuilder = MemoryBuilders[typeof(AttributeListMemoryBuilder)];
                // The attribute list builder is called even when no AttributeList node exists, and
                // it receives the source item along with the node.
                attributes = attributeListMemoryBuilder.Build(attributeListNode, sourceItem, menuDepth, nbMenuLevelsToBuild, cancelable) as IAttributeList;
            }
            menuId = menuNode.GetVariable("@menuId", string.Empty);
            
            IMenuBase component;
            lock (m_mediaRemote.PhysicalMemoryManager) {
                component = CreateMenuComponent(characterMap, attributes, bindingList, stencil, sourceItem, menuDepth, menuId);
            }

            MenuComponentTag tag = component.Tag as MenuComponentTag;
                // The tag keeps the spec node so that later BuildForward calls can find the child
                // nodes without a caller supplying them.
                tag.Node = menuNode;
            if (sourceItem != null) {
                    // A source item becomes the tag's properties, and child queries built from
                    // this menu read their Property values from it.
                    tag.Properties = sourceItem;
            }

            XmlVarNode lastChildSourceItemsNode = menuNode.SelectSingleNode(LastChildSourceNodeXPath);
            if (lastChildSourceItemsNode != null) {
                    // The last child's query is computed here and kept on the tag.
                    tag.Query = GetQuery(lastChildSourceItemsNode, tag.Properties);
            }
            if (tag.Id.Length > 0) {
                // A menu whose tag has a nonempty Id is recorded with its component and node in
                // the device's MenuBuildInfoCollection, keyed by the menuId attribute.
                m_mediaRemote.MenuBuildInfoCollection[menuId] = new MenuBuildInfo(tag.Id, component, menuNode);
            }

            if (tag.Node.SelectNodes(HasChildrenXPath).Count > 0) {
                    lock (m_mediaRemote.PhysicalMemoryManager) {
                        try {
                            // With nbMenuLevelsToBuild of 0, DoBuildMenuChildren returns at once
                            // and ChildrenAreBuilt stays false, so BuildForward can add the
                            // children later.
                            DoBuildMenuChildren(menuNode, component, tag.Properties, null, menuDepth, nbMenuLevelsToBuild, cancelable);
                        }
                        catch (Vmm.InsufficientMemoryException) {
                            tag.DeleteAllChildMenuItems(m_mediaRemote);
                        }
                    }
                }
                else {
                    tag.ChildrenAreBuilt = true;
                }

                return component;
        }

        /// <summary>
        /// Adds one level of children from the MenuItem nodes, then goes deeper through
        /// BuildForward when more levels are asked for. It marks the menu built only after the
        /// children have been added.
        /// </summary>
        protected void DoBuildMenuChildren(XmlVarNode menuNode, IMenuBase menu, IPropertyCollection properties, IItemCollection lastChildSourceItems, int menuDepth, int nbMenuLevelsToBuild, bool cancelable) {
                MenuComponentTag tag = menu.Tag as MenuComponentTag;

                if (nbMenuLevelsToBuild == 0) return;
                if (cancelable && MenuConstructionIsCanceled) return;

                // Found once so that every Source child can be compared with it below.
                XmlVarNode lastChildSourceItemsNode = menuNode.SelectSingleNode(LastChildSourceNodeXPath);
                foreach (XmlVarNode childMenuItemNode in menuNode.SelectNodes("MenuItem")) {
                    string builderKey = childMenuItemNode.GetVariable("@builder", string.Empty);
                    // Each child node's builder attribute picks the builder that creates its
                    // components.
                    IMemoryBuilder builder = MemoryBuilders[builderKey];
                    XmlVarNode menuCardinalSourceNode = childMenuItemNode.SelectSingleNode("Source");

                    if (menuCardinalSourceNode != null) {   // We have to iterate over source items
                        string dataProviderKey = menuCardinalSourceNode.GetVariable("@dataProvider", string.Empty);
                        IDataProvider dataProvider = m_mediaRemote.StreamPoint.GetDataProvider(dataProviderKey);

                        IItemCollection sourceItemCollection;
                        if (lastChildSourceItems != null) {
                            // The caller's collection is reused only for the Source that is the
                            // last MenuItem's Source; any other Source runs its own query against
                            // the parent's properties.
                            if (lastChildSourceItemsNode != null && lastChildSourceItemsNode.Equals(menuCardinalSourceNode)) {
                                sourceItemCollection = lastChildSourceItems;
                            }
                            else {
                                Query query = GetQuery(menuCardinalSourceNode, tag.Properties);
                                sourceItemCollection = dataProvider.SelectItems(query);
                            }
                        }
                        else {
                            Query query = GetQuery(menuCardinalSourceNode, tag.Properties);
                            sourceItemCollection = dataProvider.SelectItems(query);
                        }
                        int cardinal = sourceItemCollection.Count;
                        string updateParentCardinal = menuCardinalSourceNode.GetVariable("@updateParentCardinal", false.ToString());
                        // bool.ToString yields "True", so the attribute must read exactly that;
                        // the count then replaces the second attribute, and only a parent holding
                        // exactly two attributes qualifies.
                        if (updateParentCardinal == true.ToString() && tag.Attributes.Count == 2) {
                            UpdateCardinal(menu, cardinal);
                        }
                        // Through the virtual BuildItems, each source item becomes one child one
                        // level deeper.
                        BuildItems(menu, sourceItemCollection, builder, childMenuItemNode, menuDepth);
                    }
                    else {
                        // Static children are built with zero further levels, so their own
                        // children wait for BuildForward.
                        IMenuItem component = builder.Build(childMenuItemNode, menuDepth + 1, 0, cancelable) as IMenuItem;
                        // Convert.ToBoolean accepts "true" or "false" in any case; an absent
                        // attribute defaults to "False".
                        bool isSelected = System.Convert.ToBoolean(childMenuItemNode.GetVariable("@selected", false.ToString()));
                        MenuComponentTag componentTag = (component as IMenuBase).Tag as MenuComponentTag;
                        componentTag.Node = childMenuItemNode;

                        string dynamicBranch = childMenuItemNode.GetVariable("@dynamicBranch", string.Empty);
                        if (dynamicBranch.Length > 0) {
                            componentTag.DynamicBranch = dynamicBranch;
                        }
                        menu.Items.Add(component);
                        // A selected child becomes the memory object's selected item.
                        if (isSelected) {
                            (tag.MemoryObject as IMenuItemCollectionMemoryObject).SelectedChildItem = component;
                            int indexInMenu = 0;
                            int componentIndex = component.Index;
                            // The row offset is the child's index only while that index is inside
                            // the stencil's visible rows. For example, with RowCount 5, index 3
                            // gives offset 3 and index 7 gives offset 0.
                            if (componentIndex < tag.Stencil.RowCount) indexInMenu = componentIndex;
                            (tag.MemoryObject as IMenuItemCollectionMemoryObject).SelectedRowOffset = indexInMenu;
                        }
                    }
                }
            if (nbMenuLevelsToBuild > 1 && tag.Node.SelectNodes(HasGrandChildrenXPath).Count > 0) {
                // Set before BuildForward so that call takes its already-built path and recurses
                // into the children instead of rebuilding this level.
                tag.ChildrenAreBuilt = true;
                BuildForward(menu, nbMenuLevelsToBuild, cancelable);
            }
            // A tagged menu with items in the device's DynamicMenuGroups under its Id is
            // registered as a dynamic menu.
            if (tag.Id.Length > 0 && m_mediaRemote.DynamicMenuGroups.GetItems(tag.Id).Count > 0) {
                    (m_mediaRemote as Component).SetDynamicMenu(tag.Id);
                }
                // Reached after all the children are added, whether or not deeper levels were
                // built.
                tag.ChildrenAreBuilt = true;
        }

        /// <summary>
        /// Virtual hook; the base version builds one child per source item at parentDepth + 1, and
        /// an empty collection adds nothing.
        /// </summary>
        protected virtual void BuildItems(IMenuBase parentMenu, IItemCollection sourceItemCollection, IMemoryBuilder builder, XmlVarNode childMenuItemNode, int parentDepth) {
            if (sourceItemCollection.Count > 0) {
                BuildSourceItemCollectionMenuItems(parentMenu, sourceItemCollection, builder, childMenuItemNode, parentDepth + 1);
            }
        }

        /// <summary>
        /// Virtual hook that returns the menu unchanged here; derived builders can override it.
        /// </summary>
        protected virtual IMenuBase InsertShortcuts(IMenuBase menu, IItemCollection sourceItemCollection, IMemoryBuilder builder, XmlVarNode menuNode, ref int menuDepth, bool cancelable) {
            return menu;
        }

        /// <summary>
        /// Replaces the second attribute, at index 1, with an AttributeWithCardinal holding count,
        /// keeping its key.
        /// </summary>
        private void UpdateCardinal(IMenuBase menu, int count) {
            MenuComponentTag tag = menu.Tag as MenuComponentTag;
            // An attribute that already carries a cardinal is replaced only when the count
            // differs, keeping its format.
            if (tag.Attributes[1] is IAttributeWithCardinal) {
                IAttributeWithCardinal attribute = tag.Attributes[1] as IAttributeWithCardinal;
                int oldCardinal = attribute.Cardinal;
                if (count != oldCardinal) {
                    string format = attribute.Format;
                    byte key = tag.Attributes[1].Key;
                    // The list's memory is freed before the list changes and reserved again
                    // afterwards at the tag's VmPriority, so the reservation is made for the
                    // changed list.
                    tag.Attributes.MemoryObject.Free();
                    tag.Attributes.RemoveAt(1);
                    attribute = new AttributeWithCardinal(key, count, format);
                    // Add appends; the new attribute lands back at index 1 only because the caller
                    // allows this only when the list holds exactly two attributes.
                    tag.Attributes.Add(attribute);
                    tag.Attributes.MemoryObject.Reserve(m_mediaRemote.VirtualMemoryManager, tag.VmPriority);
                }
            }
            else {
                // use second attribute
                string valueString = tag.Attributes[1].Value.ToString();
                // Here the old value's string becomes the format of the new cardinal attribute.
                byte key = tag.Attributes[1].Key;
                tag.Attributes.MemoryObject.Free();
                tag.Attributes.RemoveAt(1);
                IAttributeWithCardinal attributeWithCardinal = new AttributeWithCardinal(key, count, valueString);
                tag.Attributes.Add(attributeWithCardinal);
                tag.Attributes.MemoryObject.Reserve(m_mediaRemote.VirtualMemoryManager, tag.VmPriority);
            }
        }

        private void BuildSourceItemCollectionMenuItems(IMenuBase parentMenu, IItemCollection sourceItemCollection, IMemoryBuilder builder, XmlVarNode menuItemNode, int menuDepth) {
            foreach (IItem item in sourceItemCollection) {
                // Each item is built with zero further levels and as not cancelable; this loop
                // itself never checks the cancel flag, so the whole collection is always
                // processed.
                IMenuItem component = builder.Build(menuItemNode, item, menuDepth, 0, false) as IMenuItem;
                MenuComponentTag componentTag = (component as IMenuBase).Tag as MenuComponentTag;
                componentTag.Node = menuItemNode;
                // The shared spec node and this item as properties let the child's own Source
                // queries read values from it later.
                componentTag.Properties = item;

                string dynamicBranch = menuItemNode.GetVariable("@dynamicBranch", string.Empty);
                if (dynamicBranch.Length > 0) {
                    componentTag.DynamicBranch = dynamicBranch;
                }
                parentMenu.Items.Add(component);
            }
        }

            /// <summary>
            /// Concatenates the children of Query/Text, in document order, into the filter string.
            /// The node must contain Query with a Text child, because neither lookup is checked for
            /// null.
            /// </summary>
            protected Query GetQuery(XmlVarNode xmlNode, IPropertyCollection properties) {
            Diagnostics.DesignByContract.Require.IsNotNull(xmlNode);

            Query query = new Query();
            XmlVarNode queryNode = xmlNode.SelectSingleNode("Query");
            XmlVarNode textNode = queryNode.SelectSingleNode("Text");
            try {
                textNode.ChildNodes();
            }
            catch (Exception e) {
                Log.Error(e);
            }
            foreach (XmlVarNode textChildNode in textNode.ChildNodes()) {
                switch (textChildNode.Xml.Name) {
                    case "Property": // $NON-NLS$
                        string key = textChildNode.GetVariable("@ref", string.Empty);
                        try {
                            // Single quotes in a property value are doubled for a quoted string
                            // literal, e.g. it's becomes it''s. A failing property lookup is
                            // logged, and the rest of the filter is still built.
                            query.Filter += properties[key].Replace("\'", "''"); // $NON-NLS$
                        } catch (Exception e) {
                            Log.Error(e);
                        }
                        break;
                    case "#text": // $NON-NLS$
                        query.Filter += textChildNode.InnerText;
                        break;
                    default:
                        // Plain text and any element other than Property contribute their inner
                        // text unchanged.
                        query.Filter += textChildNode.InnerText;
                        break;
                }
            }
            XmlVarNode sortNode = queryNode.SelectSingleNode("Sort");
            // Sort is overwritten only when a Sort node exists; otherwise the Query's default sort
            // stays.
            query.Sort = (sortNode != null) ? sortNode.InnerText : query.Sort;
            return query;
        }

        /// <summary>
        /// Gets the menuItem that is <b>before</b> or <i>after</i> the menuItem passed has parameter, depending on the value of <b>downwards</b> and the
        /// <see cref="MenuAccelerationFunction"/> defined for the menu builder.
        /// </summary>
        /// <param name="menuItem">The menu item we want to calculate in regard to.</param>
        /// <param name="downwards">true if we are looking for a menu item after. False otherwise.</param>
        /// <returns>The menu item that is to be selected at the end of the fast scrolling, or null if no fast scroll was calculated.</returns>
        protected IMenuItem CalculateFastMenuItem(IMenuItem menuItem, bool downwards) {
            IMenuItem calculatedMenu = null;
            IMenuBase parentMenu = menuItem.Parent;
            int indexOfMenuItemToScroll = parentMenu.Items.IndexOf(menuItem);
            int totalCount = parentMenu.Items.Count;

            MenuAccelerationFunction function = m_mediaRemote.MenuAccelerationFunction;
            // The device's acceleration function turns the item count into the number of rows to
            // jump.
            int movementCount = function.Delta(totalCount);
            int newIndexAfterFastScroll;
            if (downwards) {
                newIndexAfterFastScroll = indexOfMenuItemToScroll + movementCount;
            }
            else {
                newIndexAfterFastScroll = indexOfMenuItemToScroll - movementCount;
            }

            // Overshooting the top clamps to the first item, except in the "DJList" menu, where
            // the rules below apply.
            if (newIndexAfterFastScroll < 0) {
                IMenuItem menuItemToBeSelected = null;
                if ((menuItem.Parent.Tag as MenuComponentTag).Id != "DJList") {
                    menuItemToBeSelected = parentMenu.Items[0];
                }
                else {
                    // check if we have inserted items
                    IMenuItem firstAfterInsertion = null;
                    // Finds the first item whose handle is an IKeyedHandle.
                    foreach (IMenuItem mItem in parentMenu.Items) {
                        IKeyedHandle h = ((mItem as IMenuBase).Tag as MenuComponentTag).Handle as IKeyedHandle;
                        if (h != null) {
                            firstAfterInsertion = mItem;
                            break;
                        }
                    }
                    // insert before the first inserted one, otherwhise we'll just go at the top of the scroll
                    if (firstAfterInsertion != null && indexOfMenuItemToScroll > firstAfterInsertion.Index) {
                        // The scroll stops on that first keyed item only when the current item
                        // lies below it; otherwise no target is set, and the result is null.
                        menuItemToBeSelected = firstAfterInsertion;
                    }
                }
                // A target equal to the current item means no movement, so null is returned.
                if (menuItem != menuItemToBeSelected) {
                    calculatedMenu = menuItemToBeSelected;
                }
            }
            else if (newIndexAfterFastScroll >= totalCount) {
                // Overshooting the bottom clamps to the last item. For example, with 10 items,
                // index 8 and a delta of 3, index 11 is out of range, so item 9 is chosen.
                IMenuItem menuItemToBeSelected = parentMenu.Items[totalCount - 1];
                if (menuItem != menuItemToBeSelected) {
                    calculatedMenu = menuItemToBeSelected;
                }
            }
            else {
                // An in-range jump takes the item directly; for example, index 2 moving down by 3
                // gives item 5.
                calculatedMenu = parentMenu.Items[newIndexAfterFastScroll];
                if ((menuItem.Parent.Tag as MenuComponentTag).Id == "DJList") {
                    IKeyedHandle k = ((calculatedMenu as IMenuBase).Tag as MenuComponentTag).Handle as IKeyedHandle;
                    // In "DJList", landing on an item without a keyed handle moves the target to
                    // the first keyed item, provided the current item lies below it.
                    if (k == null) {
                        IMenuItem firstAfterInsertion = null;
                        foreach (IMenuItem mItem in parentMenu.Items) {
                            k = ((mItem as IMenuBase).Tag as MenuComponentTag).Handle as IKeyedHandle;
                            if (k != null) {
                                firstAfterInsertion = mItem;
                                break;
                            }
                        }
                        // insert before the first inserted one, otherwhise we'll just go at the top of the scroll
                        if (firstAfterInsertion != null && indexOfMenuItemToScroll > firstAfterInsertion.Index) {
                            calculatedMenu = firstAfterInsertion;
                        }
                    }
                }
                // Returns null when the jump lands back on the current item.
                if (calculatedMenu == menuItem) {
                    calculatedMenu = null;
                }
            }
            return calculatedMenu;
        }

        /// <summary>
        /// The public setter lets code outside the build cancel it; cancelable methods check this
        /// between steps and do not interrupt a step already running.
        /// </summary>
        public bool MenuConstructionIsCanceled {
            get {
                return m_menuConstructionIsCanceled;
            }
            set {
                Log.MethodEntry(value);
                m_menuConstructionIsCanceled = value;
            }
        }

        private void RemoveChildrenOfSiblingMenuItems(IMenuItem menuItemAtLevelToClean, bool cancelable) {
            Log.MethodEntry(menuItemAtLevelToClean, cancelable);
            IMenuBase parentMenu = menuItemAtLevelToClean.Parent;
            foreach (IMenuItem menuItem in parentMenu.Items) {
                if (menuItem != menuItemAtLevelToClean) {
                    // A cancel stops the loop part way through, and siblings already cleaned stay
                    // without children.
                    if (cancelable && MenuConstructionIsCanceled) break;
                    ((menuItem as IMenuBase).Tag as MenuComponentTag).DeleteAllChildMenuItems(m_mediaRemote);
                }
            }
            MemoryBuilderBase.Log.MethodExit();
        }

    }
}
