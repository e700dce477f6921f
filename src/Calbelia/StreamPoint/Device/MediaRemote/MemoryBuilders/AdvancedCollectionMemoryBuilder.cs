/*
 * Builds a menu for a large item collection as a row of letter shortcuts followed by one complete
 * menu holding every item. Below MinItemCountForShortcut items the base builder lays out the items
 * as usual. Otherwise BuildItems gives the parent an id and a ShortcutGroup, BuildShortcuts
 * appends one shortcut submenu per run of items, and a tag-only copy of the parent made by
 * CopyFrom receives the full item list. Each entry of that complete menu gets the shared
 * InsertedMenu binding ahead of its own bindings. The thresholds are read from the current user's
 * registry, with constants as fallbacks.
 */
namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryBuilders
{
    using System;
    using Attribute = Calbelia.StreamPoint.Device.MediaRemote.Attribute;
    using System.Collections.Generic;
    using System.Collections;
    using Calbelia.Menu;
    using Calbelia.StreamPoint.Base;
    using Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects;
    using Calbelia.StreamPoint.Xml;
    using Calbelia.StreamPoint.Device.Vmm;
    using Microsoft.Win32;

    internal sealed class AdvancedCollectionMemoryBuilder : MenuMemoryBuilder
    {
        #region Constructor

        AdvancedCollectionMemoryBuilder()
        {
        } // AdvancedCollectionMemoryBuilder

        public AdvancedCollectionMemoryBuilder(IMediaRemoteDevice mediaRemote) :
            base(mediaRemote)
        {
        } // AdvancedCollectionMemoryBuilder

        #endregion // Constructor
        #region Methods

        #region MenuMemoryBuilder Overrides

        /// <summary>
        /// Every component this builder creates is a submenu, whatever the source item. Its memory
        /// object computes its fast form through the base class, and virtual memory is reserved at
        /// the priority of the new tag.
        /// </summary>
        protected
        override
        IMenuBase CreateMenuComponent
        (
            ICharacterMapResource characterMap,
            IAttributeList attributes,
            IBindingList bindingList,
            IStencil stencil,
            IItem sourceItem,
            int menuDepth,
            string menuId
        )
        {
            ISubmenuMenuItem submenu = RootMenu.CreateSubmenu();
            IMenuItemCollectionMemoryObject mo = new SubmenuMenuItemMemoryObject(submenu, new CalculateFastMenuItemDelegate(base.CalculateFastMenuItem));
                        
            submenu.Tag = new MenuComponentTag(mo, characterMap, attributes, bindingList, stencil, null != sourceItem ? sourceItem.Handle : null, menuId, menuDepth);
            mo.Reserve(m_mediaRemote.VirtualMemoryManager, (submenu.Tag as MenuComponentTag).VmPriority);

            return submenu;
        } // CreateMenuComponent

        #endregion // MenuMemoryBuilder Overrides

        #region MenuMemoryBuilderBase Overrides

        #region Items
        protected
        override
        void BuildItems
        (
            IMenuBase parentMenu,
            IItemCollection sourceItemCollection, 
            IMemoryBuilder builder,
            XmlVarNode menuItemNode,
            int menuDepth
        )
        {
            // With the default threshold of 100, a collection of 99 items takes the ordinary path
            // and one of 100 or more gets shortcuts.
            if (sourceItemCollection.Count < MinItemCountForShortcut)
            {
                base.BuildItems(parentMenu, sourceItemCollection, builder, menuItemNode, menuDepth);
            }
            else
            {
                MenuComponentTag parentTag = (parentMenu.Tag as MenuComponentTag);

                // The shortcut group and the dynamic-menu switch below are keyed by the parent's
                // id, so an anonymous parent gets a fresh GUID and is registered in
                // MenuBuildInfoCollection under it.
                if (0 == parentTag.Id.Length)
                {
                    // Generate new id if no id is specified
                    string id = System.Guid.NewGuid().ToString();

                    parentTag.Id = id;
                    m_mediaRemote.MenuBuildInfoCollection[id] = new MenuBuildInfo(id, parentMenu, parentTag.Node);
                }

                // Ensure static shortcut menu
                if (m_mediaRemote.DynamicMenuGroups.Contains(parentTag.Id, "ShortcutGroup") == false)
                {
                    // Contains is checked first, so building the same parent again does not add a
                    // second ShortcutGroup.
                    m_mediaRemote.DynamicMenuGroups.Add(new DynamicMenuGroup(parentTag.Id, "ShortcutGroup", "Shortcuts"));
                }
                
                // Copy the current items for the full menu
                IList subMenuItems = new ArrayList();
                // Items already in the parent are copied before any shortcuts are appended, so
                // that they end up inside the complete menu; they sit one level below it, at
                // menuDepth + 2.
                foreach (IMenuItem item in parentMenu.Items)
                {
                    subMenuItems.Add(CopyFrom((IMenuBase)item, menuDepth + 2));
                }

                // Build shortcut entries
                BuildShortcuts(parentMenu, sourceItemCollection, builder, menuItemNode, menuDepth);
                
                // Build the full menu with sub menus...
                IMenuBase completeMenu = CopyFrom(parentMenu, menuDepth + 1);
                // CopyFrom copies only the parent's tag data and no items, so the complete menu
                // starts empty and is marked with the CompleteMenu dynamic branch.
                MenuComponentTag completeMenuTag = completeMenu.Tag as MenuComponentTag;
                completeMenuTag.DynamicBranch = "CompleteMenu";

                foreach (IMenuBase subItem in subMenuItems)
                {
                    completeMenu.Items.Add(subItem as IMenuItem);
                }
                // The source collection is laid out a second time by the base builder, now into
                // the complete menu one level below the parent, after the copied earlier items.
                base.BuildItems(completeMenu, sourceItemCollection, builder, menuItemNode, menuDepth + 1);

                // Only the first binding of the shared InsertedMenu list is used, and it is cloned
                // for each entry so that no two entries share a binding object.
                IBinding insertedMenuBinding = ((IBindingList)m_mediaRemote.SharedBindingLists["InsertedMenu"])[0];
                foreach (IMenuBase entry in completeMenu.Items)
                {
                    MenuComponentTag entryTag = entry.Tag as MenuComponentTag;
                    // A shared list cannot be changed for one entry, so the entry gets a new
                    // private list holding the inserted binding and chained to the first non-empty
                    // list of its old chain.
                    if (!entryTag.Bindings.IsPrivate)
                    {
                        IBindingList shortcutMenuBindingList = new PrivateBindingList(entryTag.Bindings.FirstNotEmptyBindingList);
                        IBinding insertedMenuBindingClone = new Binding(insertedMenuBinding.HardwareEvent, insertedMenuBinding.Actions);	
                        shortcutMenuBindingList.Add(insertedMenuBindingClone);
                        entryTag.Bindings = shortcutMenuBindingList;
                        // Reserved at menuDepth + 2, the depth of entries inside the complete
                        // menu. The entry is marked dirty because its tag now points at a
                        // different binding list.
                        entryTag.Bindings.MemoryObject.Reserve(m_mediaRemote.VirtualMemoryManager, menuDepth + 2);
                        entryTag.MemoryObject.SetDirty();
                    }
                    else
                    {
                        // A private list is rebuilt rather than edited, so the inserted binding
                        // comes before clones of the old bindings. The new list keeps the old
                        // one's successor, and the old list's memory is freed only after the entry
                        // points at its replacement.
                        IBindingList oldBindingList = entryTag.Bindings;
                        IBindingList newBindingList;
                        if (null == entryTag.Bindings.NextBindingList)
                        {
                            newBindingList = new PrivateBindingList();
                        }
                        else
                        {
                            newBindingList = new PrivateBindingList(entryTag.Bindings.NextBindingList);
                        }

                        // Add InsertedMenu
                        IBinding insertedMenuBindingClone = new Binding(insertedMenuBinding.HardwareEvent, insertedMenuBinding.Actions);	
                        newBindingList.Add(insertedMenuBindingClone);

                        // Clone all the old bindings
                        foreach (IBinding bind in entryTag.Bindings)
                        {
                            IBinding bindClone = new Binding(bind.HardwareEvent, bind.Actions);	
                            newBindingList.Add(bindClone);
                        }
                        
                        entryTag.Bindings = newBindingList;
                        entryTag.Bindings.MemoryObject.Reserve(m_mediaRemote.VirtualMemoryManager, menuDepth + 2);
                        entryTag.MemoryObject.SetDirty();
                        oldBindingList.MemoryObject.Free();
                    }
                }
                
                // Add the full menu after the shortcuts
                parentMenu.Items.Add(completeMenu as IMenuItem);

                // The device switches to the dynamic menu only when the complete menu has an id
                // and at least one dynamic group is registered under it.
                if ((0 < completeMenuTag.Id.Length) && 
                    (0 < m_mediaRemote.DynamicMenuGroups.GetItems(completeMenuTag.Id).Count))
                {
                    (m_mediaRemote as Component).SetDynamicMenu(completeMenuTag.Id);
                }
                // Set whether or not the switch happened, since the complete menu's items were
                // filled above.
                completeMenuTag.ChildrenAreBuilt = true;
            }
        } // BuildItems
        #endregion

        #region Dynamic menus
        /// <summary>
        /// Walks the items in order and adds a shortcut at the first item of each run. A run ends
        /// when the first letter changes, when the items pass between letters and non-letters, or
        /// when shortcutsCount items have gone by since the last shortcut. The first and last items
        /// always propose a shortcut, but a proposal with the same name as the previous shortcut,
        /// ignoring case, is dropped. With one shortcut character, Abba, Adele and Beck yield A…
        /// from Abba and B… from Beck.
        /// </summary>
        void BuildShortcuts
            (
            IMenuBase parentMenu, 
            IItemCollection sourceItemCollection, 
            IMemoryBuilder builder,
            XmlVarNode menuItemNode,
            int parentMenuDepth)
        {
            int shortcutIndex = -1;
            char previousShortcutName = '\0';
            string previousShortcut = string.Empty;
            bool newShortcut = false;
            
            // With the default MinShortcutsCount of 1 this equals the item count, so no run is
            // ever forced to end. With a setting of 10 and 150 items it is 15, and a new shortcut
            // is forced 15 items after the last one added.
            int shortcutsCount = Math.Max(2, sourceItemCollection.Count / MinShortcutsCount);
            int indexOffset = 0;

            int shortcutCharactersCount = ShortcutCharactersCount;

            foreach (IItem item in sourceItemCollection)
            {
                shortcutIndex++;
                
                string shortcutName = string.Empty;

                // Attributes are built for every item only to read the display name from attribute
                // 0; an empty name yields no initial letter.
                XmlVarNode attributeListNode = menuItemNode.SelectSingleNode("AttributeList");

                IAttributeList attributes;
                lock (m_mediaRemote.PhysicalMemoryManager)
                {
                    IMemoryBuilder mb = MemoryBuilders[typeof(AttributeListMemoryBuilder)];
                    attributes = mb.Build(attributeListNode, item, parentMenuDepth + 1, 0, false) as IAttributeList;
                }

                shortcutName = this.GetShortcutName(attributes[0].Value as string, shortcutCharactersCount);
                // Falls back to the raw name's first character when the shortcut name is empty,
                // and to '\0' when both are empty; '\0' counts as a non-letter below.
                char firstCharName = (shortcutName.Length > 0) ? shortcutName[0] : ((attributes[0].Value as string).Length > 0 ? (attributes[0].Value as string)[0] : '\0');
                
                // indexOffset is the index of the last shortcut actually added, so the forced
                // break counts from there.
                int nextShortcutIndex = indexOffset + shortcutsCount;
                if (0 == shortcutIndex || 0 == shortcutIndex || shortcutIndex >= nextShortcutIndex || 
                    shortcutIndex == sourceItemCollection.Count-1)
                {
                    newShortcut = true;
                }
                else if (char.IsLetter(firstCharName) && !char.IsLetter(previousShortcutName))
                {
                    newShortcut = true;
                }
                else if (char.IsLetter(firstCharName) && (firstCharName < 127) &&
                         (0 != char.ToLower(previousShortcutName).CompareTo(char.ToLower(firstCharName))))
                {
                    // Letters are compared without regard to case and only when the new first
                    // letter is below code 127, so a non-ASCII letter after a letter does not
                    // start a shortcut by itself.
                    newShortcut = true;
                }
                else if (char.IsLetter(previousShortcutName) && !char.IsLetter(firstCharName))
                {
                    newShortcut = true;
                }
                else
                {
                    newShortcut = false;
                }
            
                // Comparing the labels drops a proposal that would repeat the previous shortcut,
                // such as a forced last item under the same letter.
                if (newShortcut && (0 != previousShortcut.ToLower().CompareTo(shortcutName.ToLower())))
                {
                    previousShortcutName = firstCharName;
                    previousShortcut = shortcutName;
                    indexOffset = shortcutIndex;

                    // Built from the item that opens the run, with no deeper levels and no
                    // cancellation, then given the parent's item node and that item as its
                    // properties.
                    IMenuItem shortcutEntry = DoBuildShortcut(menuItemNode, item, parentMenuDepth + 1, 0, false, shortcutName) as IMenuItem;

                    MenuComponentTag menuEntryTag = (shortcutEntry as IMenuBase).Tag as MenuComponentTag;
                    menuEntryTag.Node = menuItemNode;		
                    menuEntryTag.Properties = item;
                    
                    parentMenu.Items.Add(shortcutEntry);
                }
            }
        }

        /// <summary>
        /// Names that sort after "a" and no later than "ZZZZ" in the current culture lose their
        /// leading non-letters, keeping at least one character. A leading letter above code 127
        /// becomes the last of Z down to A that it sorts after, so a culture placing É between E
        /// and F gives E. With a count of 1, "beatles" becomes "B…"; with 3, "Abba" becomes "Abb…"
        /// and "Abc" stays as it is.
        /// </summary>
        string GetShortcutName(string itemName, int shortcutCharactersCount)
        {
            string shortcutName = itemName;
        
            if (itemName.CompareTo("a") > 0 && itemName.CompareTo("ZZZZ") <= 0)
            {
                while (!char.IsLetter(shortcutName[0]) && shortcutName.Length > 1)
                {
                    shortcutName = shortcutName.Substring(1, shortcutName.Length - 1);
                }

                if (char.IsLetter(shortcutName[0]) && shortcutName[0] > 127)
                {
                    for (char c = 'Z'; c >= 'A'; c--)
                    {
                        if (0 < shortcutName[0].ToString().CompareTo(c.ToString()))
                        {
                            shortcutName = c.ToString() + shortcutName.Substring(1, shortcutName.Length - 1);
                            break;
                        }
                    }            
                }
            }

            // A name exactly shortcutCharactersCount long keeps no ellipsis, except with a count
            // of 1, where any non-empty name is cut, upper-cased and marked.
            if (shortcutName.Length >= shortcutCharactersCount + 1 || (1 == shortcutCharactersCount && shortcutName.Length > 0))
            {
                shortcutName = shortcutName.Substring(0, shortcutCharactersCount);
                if (1 == shortcutCharactersCount)
                {
                    shortcutName = shortcutName.ToUpper();
                }
                shortcutName += '…';
            }
            
            return shortcutName;
        }

        IMenuBase DoBuildShortcut
            (
            XmlVarNode menuNode,
            IItem sourceItem,
            int menuDepth,
            int nbMenuLevelsToBuild,
            bool cancelable,
            string newName
            )
        {
            //
            // Resolve menu attributes
            //
            ICharacterMapResource characterMap;
            string characterMapRef = menuNode.GetVariable("@characterMap", string.Empty);
            if (characterMapRef.Length > 0)
            {
                characterMap = m_mediaRemote.CharacterMaps[characterMapRef];
            }
            else
            {
                characterMap = m_mediaRemote.MainIndexTable.CharacterMap;
            }

            //
            // Resolve binding list
            //
            XmlVarNode bindingListNode = menuNode.SelectSingleNode("BindingList");
            IBindingList bindingList = m_mediaRemote.SharedBindingLists["ShortcutsMenu"];

            //
            // Resolve stencil
            //
            string stencilRef = menuNode.GetVariable("Stencil/@ref", string.Empty);
            IStencil stencil = stencilRef.Length > 0 ? m_mediaRemote.Stencils[stencilRef] : null;

            //
            // Create attribute list
            //
            XmlVarNode attributeListNode = menuNode.SelectSingleNode("AttributeList");
            IAttributeList attributes;
            lock (m_mediaRemote.PhysicalMemoryManager)
            {
                IMemoryBuilder mb = MemoryBuilders[typeof(AttributeListMemoryBuilder)];
                attributes = mb.Build(attributeListNode, sourceItem, menuDepth, nbMenuLevelsToBuild, cancelable) as IAttributeList;
            }

            // 
            // Set new name
            //
            attributes = SetShortcutName(attributes, newName);

            //
            // Create menu
            //
            string menuId = menuNode.GetVariable("@menuId", string.Empty);
            IMenuBase menu;
            lock (m_mediaRemote.PhysicalMemoryManager)
            {
                // Runs under the physical memory manager's lock, like the attribute build, because
                // it reserves virtual memory for the new submenu.
                menu = CreateMenuComponent(characterMap, 
                                           attributes,
                                           bindingList,
                                           stencil, sourceItem, menuDepth, menuId);
            }
            MenuComponentTag menuTag = menu.Tag as MenuComponentTag;
            menuTag.Node = menuNode;
            if (null != sourceItem)
            {
                menuTag.Properties = sourceItem;
            }

            XmlVarNode lastChildSourceNode = menuNode.SelectSingleNode(MenuMemoryBuilder.LastChildSourceNodeXPath);
            if (null != lastChildSourceNode)
            {
                menuTag.Query = GetQuery(lastChildSourceNode, menuTag.Properties);
            }

            if (menuTag.Id.Length > 0)
            {
                m_mediaRemote.MenuBuildInfoCollection[menuId] = new MenuBuildInfo(menuTag.Id, menu, menuNode);
            }
        
            //
            // Create children
            //
            if (menuTag.Node.SelectNodes(MenuMemoryBuilder.HasChildrenXPath).Count > 0)
            {
                lock (m_mediaRemote.PhysicalMemoryManager)
                {
                    // If memory runs out, the children built so far are deleted and the shortcut
                    // is still returned, so the caller adds it without children.
                    try
                    {
                        DoBuildMenuChildren(menuNode, menu, menuTag.Properties, null, menuDepth, nbMenuLevelsToBuild, cancelable);
                    }
                    catch (Calbelia.StreamPoint.Device.Vmm.InsufficientMemoryException)
                    {
                        // The engine ran out of memory: drop the children built so far.
                        menuTag.DeleteAllChildMenuItems(m_mediaRemote);
                    }
                }
            }
            else
            {
                menuTag.ChildrenAreBuilt = true;
            }
            
            return menu;
        }

        /// <summary>
        /// Returns a new list: attribute 0 holds the label, the other values are copied as strings,
        /// and one extra attribute with attribute 0's key and the original name is appended. For
        /// example, Abba, X becomes A…, X, Abba. The input list is not changed.
        /// </summary>
        IAttributeList SetShortcutName(IAttributeList attributes, string newName)
        {
            string oldName = attributes[0].Value as string;
            
            // Order is important, set new name first:
            IAttributeList newAttributes = new AttributeList();
            for(int i = 0; i < attributes.Count; i++)
            {
                IAttribute newAttribute;
                if(0 == i)
                {
                    newAttribute = new Attribute(attributes[i].Key, newName);
                }
                else
                {
                    newAttribute = new Attribute(attributes[i].Key, (string)attributes[i].Value);
                }
                newAttributes.Add(newAttribute);
            }
            
            // Add first old name
            newAttributes.Add(new Attribute(attributes[0].Key, oldName));
            

            return newAttributes;
        }

        IMenuBase CopyFrom(IMenuBase menu, int menuDepth)
        {
            string menuName = (menu.Tag as MenuComponentTag).Attributes[0].Value as string;
            return CopyFrom(menu, menuDepth, menuName);
        }

        /// <summary>
        /// Makes a copy of one menu component without its items: a leaf for a leaf and a submenu
        /// otherwise. The copy takes the character map, stencil, attributes with newName in slot 0,
        /// node and properties, and gets an empty menu id. Memory is reserved at the priority of
        /// the new tag built for menuDepth.
        /// </summary>
        IMenuBase CopyFrom(IMenuBase menu, int menuDepth, string newName)
        {
            IMenuBase newMenu;
            IMenuItemMemoryObject memoryObject;
            if (menu is ILeafMenuItem)
            {
                newMenu = RootMenu.CreateLeaf();
                memoryObject = new LeafMenuItemMemoryObject(newMenu as ILeafMenuItem, new CalculateFastMenuItemDelegate(base.CalculateFastMenuItem));
            }
            else
            {
                newMenu = RootMenu.CreateSubmenu();
                memoryObject = new SubmenuMenuItemMemoryObject(newMenu as ISubmenuMenuItem, new CalculateFastMenuItemDelegate(base.CalculateFastMenuItem));
            }

            MenuComponentTag tag = menu.Tag as MenuComponentTag;
            IItem sourceItem = null;
            if (tag.Properties is IItem)
            {
                sourceItem = tag.Properties as IItem;
            } 

            IAttributeList newAttributes = new AttributeList();
            for(int i = 0; i < tag.Attributes.Count; i++)
            {
                IAttribute newAttribute;
                if(0 == i)
                {
                    newAttribute = new Attribute(tag.Attributes[i].Key, newName);
                }
                else
                {
                    newAttribute = new Attribute(tag.Attributes[i].Key, (string)tag.Attributes[i].Value);
                }
                newAttributes.Add(newAttribute);
            }

            // A shared binding list is reused by reference, and a private one is duplicated so
            // that the copy can change without touching the source.
            IBindingList newBindingList = tag.Bindings;
            if (tag.Bindings.IsPrivate)
            {
                IBindingList nextNonEmptyBindingList = tag.Bindings;
                // The duplicate chains straight to the first non-private list along the chain, or
                // to none if every list is private. It then receives clones of the bindings
                // enumerated from the source list.
                while (null != nextNonEmptyBindingList && nextNonEmptyBindingList.IsPrivate)
                {
                    nextNonEmptyBindingList = nextNonEmptyBindingList.NextBindingList;
                }
                
                if(null == nextNonEmptyBindingList) 
                {
                    newBindingList = new PrivateBindingList();
                }
                else
                {
                    newBindingList = new PrivateBindingList(nextNonEmptyBindingList);
                }

                foreach(IBinding binding in tag.Bindings)
                {
                    IBinding newBinding = new Binding(binding.HardwareEvent, binding.Actions);
                    newBindingList.Add(newBinding);
                }

                // Only the newly created private list needs memory of its own; a reused shared
                // list keeps what it has.
                newBindingList.MemoryObject.Reserve(m_mediaRemote.VirtualMemoryManager, menuDepth);
            }

            newMenu.Tag = new MenuComponentTag(memoryObject, tag.CharacterMap, newAttributes, 
                                               newBindingList, tag.Stencil, null != sourceItem ? sourceItem.Handle : null, string.Empty, menuDepth);

            MenuComponentTag t = newMenu.Tag as MenuComponentTag;
            memoryObject.Reserve(m_mediaRemote.VirtualMemoryManager, t.VmPriority);
            t.Node = tag.Node;		
            t.Properties = tag.Properties;
            
            return newMenu;
        }
        #endregion // Dynamic menus

        #endregion // MenuMemoryBuilderBase Overrides

        #endregion // Methods

        #region Implementation


        /// <summary>
        /// Opens the current user's Shortcuts key on every access and falls back to
        /// MinItemCountForShortcutDefault when the key or the value is absent.
        /// </summary>
        static public int MinItemCountForShortcut
        {
            get
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\Calbelia\\StreamPoint\\CurrentVersion\\Shortcuts\\");
                if (key != null)
                {
                    return (int)key.GetValue("MinItemCountForShortcut", MinItemCountForShortcutDefault);
                }
                return MinItemCountForShortcutDefault;
            }
        }

        /// <summary>
        /// BuildShortcuts divides the item count by this value to get the longest run before a
        /// shortcut is forced. It is read like MinItemCountForShortcut.
        /// </summary>
        static public int MinShortcutsCount
        {
            get
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\Calbelia\\StreamPoint\\CurrentVersion\\Shortcuts\\");
                if (key != null)
                {
                    return (int)key.GetValue("MinShortcutsCount", MinShortcutsCountDefault);
                }
                return MinShortcutsCountDefault;

            }
        }

        /// <summary>
        /// Number of leading characters a shortcut label keeps before the ellipsis, read the same
        /// way.
        /// </summary>
        static public int ShortcutCharactersCount
        {
            get
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\Calbelia\\StreamPoint\\CurrentVersion\\Shortcuts\\");
                if (key != null)
                {
                    return (int)key.GetValue("ShortcutCharactersCount", ShortcutCharactersCountDefault);
                }
                return ShortcutCharactersCountDefault;
            }
        }
        /// <summary>
        /// By default shortcuts begin at 100 items, a run may span the whole collection, and labels
        /// keep one character.
        /// </summary>
        public const int MinItemCountForShortcutDefault = 100;
        public const int MinShortcutsCountDefault = 1;
        public const int ShortcutCharactersCountDefault = 1;
        
        #endregion // Implementation
    } // AdvancedCollectionMemoryBuilder
} // Calbelia.StreamPoint.Device.MediaRemote.MemoryBuilders
