/*
 * Builds menu trees out of a root menu at level 0, submenus that hold children, and leaves, with
 * separators as a kind of leaf. The factories on RootMenu create items with no parent. An item
 * gets its parent only when it is added or inserted into a menu's Items, which is a
 * MenuItemCollection created on first access. Level, Index, Root and siblings are computed on each
 * access by following Parent back-references and searching the parent's Items; none of them is
 * stored. NonSeparatorItems is a filtered view that re-walks the parent's Items on every query,
 * and Accept walks the tree depth-first, visiting each node before its children.
 */
using System;
using System.Collections;
using Calbelia.Diagnostics.DesignByContract;

namespace Calbelia.Menu
{
    /// <summary>
    /// A childless item: it has no Items collection, so nothing can be added beneath it, and it
    /// never counts as a parent or ancestor. SeparatorLeafMenuItem derives from it.
    /// </summary>
    internal class LeafMenuItem : MenuItem, ILeafMenuItem
    {
        public LeafMenuItem()
        {
        }

        public LeafMenuItem(String text)
            : base(text)
        {
        }

        public LeafMenuItem(IMenuBase parentMenu)
            : base(parentMenu)
        {
        }

        public LeafMenuItem(IMenuBase parentMenu, String text)
            : base(parentMenu, text)
        {
        }

        public override string ToString()
        {
            return string.Format("[LeafMenuItem: Text={0}, Level={1}, Index={2}]", Text, Level, Index);
        }

        #region Props

        /// <summary>
        /// Returns null instead of an empty collection, so code walking a tree must stop at leaves
        /// rather than enumerate their Items.
        /// </summary>
        public override IMenuItemCollection Items
        {
            get { return null; }
        }

        public override bool IsParent
        {
            get { return false; }
        }

        #endregion

        #region Implementiton of IMenuItem

        /// <summary>
        /// A leaf has no children, so it is never an ancestor of anything.
        /// </summary>
        public override bool IsAncestorOf(IMenuItem menuItem)
        {
            return false;
        }

        public override string Path
        {
            get { return null; }
        }

        /// <summary>
        /// Visits only this node, since a leaf has nothing to descend into. Separators also arrive
        /// through VisitLeaf.
        /// </summary>
        public override void Accept(IMenuVisitor visitor)
        {
            visitor.VisitLeaf(this);
        }

        /// <summary>
        /// False for ordinary leaves. SeparatorLeafMenuItem overrides this to true, and that is the
        /// flag the non-separator view filters on.
        /// </summary>
        public override bool IsSeparator
        {
            get { return false; }
        }

        #endregion
    }

    // This class implements a smart collection of IMenuItem objects.
    // As items are added to this collection, they are parented to the
    // owning menu system.
    internal sealed class MenuItemCollection : IMenuItemCollection
    {
        /// <summary>
        /// Backing list, created lazily by the Items property. Every member goes through that
        /// property, so this field is never read while it is null.
        /// </summary>
        private ArrayList m_menuItems;

        private ArrayList Items
        {
            get { return m_menuItems ?? (m_menuItems = new ArrayList()); }
        }

        /// <summary>
        /// The menu that owns this collection; every item that is added or inserted gets it as its
        /// Parent.
        /// </summary>
        private readonly IMenuBase m_parentMenu;

        private IMenuBase Parent
        {
            get { return m_parentMenu; }
        }

        private MenuItemCollection()
        {
        }

        /// <summary>
        /// The private parameterless constructor makes this the only public way to create a
        /// collection.
        /// </summary>
        public MenuItemCollection(IMenuBase parentMenu)
            : this()
        {
            m_parentMenu = parentMenu;
        }

        public IEnumerator GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        public int Count
        {
            get { return Items.Count; }
        }

        public IMenuItem this[int index]
        {
            // Uses ArrayList's indexer, which throws ArgumentOutOfRangeException for an index
            // outside 0..Count-1. RemoveAt, by contrast, ignores such indexes.
            get { return Items[index] as IMenuItem; }
        }

        public IMenuItem[] ToArray()
        {
            // ArrayList.ToArray(Type) builds a typed IMenuItem[] copy, so changes to the returned
            // array do not affect the collection.
            return Items.ToArray(typeof (IMenuItem)) as IMenuItem[];
        }

        public bool Contains(IMenuItem menuItem)
        {
            return Items.Contains(menuItem);
        }

        public int IndexOf(IMenuItem menuItem)
        {
            return Items.IndexOf(menuItem);
        }

        /// <summary>
        /// Sets the item's Parent before storing it, so from then on the item's Level, Index and
        /// Root follow this menu. The item must be a MenuItem, because the Parent setter lives on
        /// that class. Returns the position from ArrayList.Add, which is the old Count: adding to a
        /// menu with 2 items returns 2.
        /// </summary>
        public int Add(IMenuItem menuItem)
        {
            (menuItem as MenuItem).Parent = Parent;
            return Items.Add(menuItem);
        }

        /// <summary>
        /// Parents and appends the items one at a time in array order. An item already held by
        /// another collection is re-parented here but also stays in that other list.
        /// </summary>
        public void AddRange(IMenuItem[] menuItems)
        {
            foreach (IMenuItem menuItem  in menuItems)
            {
                (menuItem as MenuItem).Parent = Parent;
                Items.Add(menuItem);
            }
        }

        /// <summary>
        /// Parents the item the same way as Add. The index may be 0..Count, where Count appends.
        /// Items after the insertion point shift up by one, so their Index values change.
        /// </summary>
        public void Insert(int index, IMenuItem menuItem)
        {
            (menuItem as MenuItem).Parent = Parent;
            Items.Insert(index, menuItem);
        }

        /// <summary>
        /// Removes only the entry. The item's Parent still refers to this menu, so afterwards its
        /// Index is -1 while its Level and Root still follow that Parent.
        /// </summary>
        public void Remove(IMenuItem menuItem)
        {
            Items.Remove(menuItem);
        }

        public void RemoveAt(int index)
        {
            // Indexes out of range, including negative ones, are ignored instead of throwing.
            if (index >= 0 && index < Items.Count)
                Items.RemoveAt(index);
        }

        /// <summary>
        /// Like Remove, this leaves each former item's Parent unchanged.
        /// </summary>
        public void Clear()
        {
            Items.Clear();
        }
    }

    /// <summary>
    /// A live, read-only view over the owning menu's Items that skips separators. It keeps no copy
    /// of the items, so every query re-enumerates the owner's list.
    /// </summary>
    internal sealed class NonSeparatorMenuItemCollection : INonSeparatorMenuItemCollection
    {
        private ArrayList m_menuItems;

        private ArrayList Items
        {
            get { return m_menuItems ?? (m_menuItems = new ArrayList()); }
        }

        private readonly IMenuBase m_parentMenu;

        private IMenuBase Parent
        {
            get { return m_parentMenu; }
        }

        private NonSeparatorMenuItemCollection()
        {
        }

        public NonSeparatorMenuItemCollection(IMenuBase parentMenu)
            : this()
        {
            m_parentMenu = parentMenu;
        }

        /// <summary>
        /// Wraps the owner's Items enumerator and advances past separator entries, so once MoveNext
        /// returns true, Current is always a non-separator.
        /// </summary>
        private class Enumerator : IEnumerator
        {
            public Enumerator(IMenuBase menuComponent)
            {
                // Reads the owner's Items at construction. If that list changes afterwards, the
                // wrapped ArrayList enumerator throws InvalidOperationException on its next
                // MoveNext.
                m_allItemEnumerator = menuComponent.Items.GetEnumerator();
                Reset();
            }

            public object Current
            {
                get { return m_allItemEnumerator.Current; }
            }

            public bool MoveNext()
            {
                // Skip separator menu items.
                return SkipSeparators();
            }

            public void Reset()
            {
                m_allItemEnumerator.Reset();
            }

            /// <summary>
            /// Advances the inner enumerator until it lands on a non-separator and returns true
            /// there, or returns false once the list runs out. Example: over [A, separator, B],
            /// successive calls stop at A, then at B (skipping the separator), then return false.
            /// </summary>
            private bool SkipSeparators()
            {
                while (m_allItemEnumerator.MoveNext())
                {
                    if ((m_allItemEnumerator.Current as IMenuItem).IsSeparator == false)
                        return true;
                }

                return false;
            }

            private readonly IEnumerator m_allItemEnumerator;
        }

        public IEnumerator GetEnumerator()
        {
            // Each call builds a fresh enumerator over the owner's current Items, so the view
            // reflects items added or removed since the view was created.
            return new Enumerator(Parent);
        }

        public int Count
        {
            // Counts by a full walk, so the cost is linear in the owner's item count. For [A,
            // separator, B] it returns 2.
            get
            {
                int count = 0;
                IEnumerator enumerator = GetEnumerator();
                while (enumerator.MoveNext())
                {
                    ++count;
                }
                return count;
            }
        }

        public int IndexOf(IMenuItem menuItem)
        {
            // Returns the position among non-separators only, matching by reference. With [A,
            // separator, B], B is at 1 here but at 2 in Items, and the separator itself gives -1.
            int index = 0;
            foreach (IMenuItem item in this)
            {
                if (item == menuItem)
                    return index;
                ++index;
            }

            return -1;
        }

        public IMenuItem this[int index]
        {
            // Walks until it reaches the index-th non-separator. A negative index, or one not less
            // than Count, never matches the counter and yields null rather than an exception.
            get
            {
                IMenuItem menuItem = null;
                int count = 0;
                IEnumerator enumerator = GetEnumerator();
                while (enumerator.MoveNext())
                {
                    if (count == index)
                    {
                        menuItem = enumerator.Current as IMenuItem;
                        break;
                    }
                    ++count;
                }

                return menuItem;
            }
        }
    }

    /// <summary>
    /// Top of a menu tree: it is at level 0, is its own Root, and ends every item's Parent chain.
    /// It also supplies the factories for unparented items.
    /// </summary>
    public sealed class RootMenu : MenuBase, IRootMenu
    {
        public RootMenu()
        {
        }

        public RootMenu(string text)
            : base(text)
        {
        }

        public override string ToString()
        {
            return string.Format("[RootMenu: Text={0}]", Text);
        }

        /// <summary>
        /// Answers true for any argument without inspecting it.
        /// </summary>
        public override bool IsAncestorOf(IMenuItem menuItem)
        {
            return true;
        }

        public override IRootMenu Root
        {
            get { return this; }
        }

        /// <summary>
        /// Level 0 anchors the item levels: a direct child computes 0 + 1 = 1, and a grandchild
        /// computes 2.
        /// </summary>
        public override int Level
        {
            get { return 0; }
        }

        public override string Path
        {
            get { return null; }
        }

        /// <summary>
        /// Pre-order walk: the visitor sees the root first, then each child in Items order. Each
        /// submenu's own Accept recurses into its children before the next sibling is visited.
        /// </summary>
        public override void Accept(IMenuVisitor visitor)
        {
            visitor.VisitRootMenu(this);
            foreach (IMenuItem menuItem in Items)
                menuItem.Accept(visitor);
        }

        #region Factories

        /// <summary>
        /// Created items have no Parent, so their Level and Index are -1 and their Root is null
        /// until they are added to some menu's Items.
        /// </summary>
        public static ISubmenuMenuItem CreateSubmenu()
        {
            return new SubmenuMenuItem();
        }

        public static ISubmenuMenuItem CreateSubmenu(string text)
        {
            return new SubmenuMenuItem(text);
        }

        public static ILeafMenuItem CreateLeaf()
        {
            return new LeafMenuItem();
        }

        public static ILeafMenuItem CreateLeaf(string text)
        {
            return new LeafMenuItem(text);
        }

        /// <summary>
        /// Separators made here get the text "-" and report IsSeparator as true.
        /// </summary>
        public static ILeafMenuItem CreateSeparator()
        {
            return new SeparatorLeafMenuItem();
        }

        #endregion

        #region Implementation of IRootMenu

        /// <summary>
        /// These interface members forward to the static factories, so callers holding only an
        /// IRootMenu can also create items.
        /// </summary>
        ISubmenuMenuItem IRootMenu.CreateSubmenu()
        {
            return CreateSubmenu();
        }

        ISubmenuMenuItem IRootMenu.CreateSubmenu(String text)
        {
            return CreateSubmenu(text);
        }

        ILeafMenuItem IRootMenu.CreateLeaf()
        {
            return CreateLeaf();
        }

        ILeafMenuItem IRootMenu.CreateLeaf(String text)
        {
            return CreateLeaf(text);
        }

        ILeafMenuItem IRootMenu.CreateSeparator()
        {
            return CreateSeparator();
        }

        #endregion
    }

    /// <summary>
    /// Plain list of root menus. Roots have no Parent, so unlike MenuItemCollection, nothing is
    /// changed on the objects added here.
    /// </summary>
    public sealed class RootMenuCollection : IRootMenuCollection
    {
        private ArrayList m_rootMenus;

        private ArrayList RootMenus
        {
            get { return m_rootMenus ?? (m_rootMenus = new ArrayList()); }
        }

        public IEnumerator GetEnumerator()
        {
            return RootMenus.GetEnumerator();
        }

        public int Count
        {
            get { return RootMenus.Count; }
        }

        public IRootMenu this[int index]
        {
            get { return RootMenus[index] as IRootMenu; }
        }

        public IRootMenu[] ToArray()
        {
            return RootMenus.ToArray(typeof (IRootMenu)) as IRootMenu[];
        }

        public bool Contains(IRootMenu rootMenu)
        {
            return RootMenus.Contains(rootMenu);
        }

        public int IndexOf(IRootMenu rootMenu)
        {
            return RootMenus.IndexOf(rootMenu);
        }

        /// <summary>
        /// Returns the new entry's position, which is the previous Count. Duplicates are allowed,
        /// and Remove drops only the first match.
        /// </summary>
        public int Add(IRootMenu rootMenu)
        {
            return RootMenus.Add(rootMenu);
        }

        public void AddRange(IRootMenu[] rootMenus)
        {
            foreach (IRootMenu rootMenu in rootMenus)
            {
                RootMenus.Add(rootMenu);
            }
        }

        public void Insert(int index, IRootMenu rootMenu)
        {
            RootMenus.Insert(index, rootMenu);
        }

        public void Remove(IRootMenu rootMenu)
        {
            RootMenus.Remove(rootMenu);
        }

        public void RemoveAt(int index)
        {
            // Silently ignores indexes outside 0..Count-1.
            if (index >= 0 && index < RootMenus.Count)
                RootMenus.RemoveAt(index);
        }

        public void Clear()
        {
            RootMenus.Clear();
        }
    }

    /// <summary>
    /// A leaf that reports IsSeparator as true. The non-separator view, with its Count, IndexOf and
    /// indexer, skips it, while Accept still passes it to VisitLeaf.
    /// </summary>
    internal sealed class SeparatorLeafMenuItem : LeafMenuItem
    {
        public SeparatorLeafMenuItem()
            : base("-")
        {
        }

        /// <summary>
        /// This constructor leaves Text as the empty string set by MenuBase, not "-". As with
        /// MenuItem, it also does not add the item to the parent's Items.
        /// </summary>
        public SeparatorLeafMenuItem(IMenuBase parentMenu)
            : base(parentMenu)
        {
        }

        public override string ToString()
        {
            return string.Format("[SeparatorLeafMenuItem: Level={0}, Index={1}]", Level, Index);
        }

        #region Implementiton of IMenuItem

        public override bool IsSeparator
        {
            get { return true; }
        }

        #endregion
    }

    /// <summary>
    /// An item that can hold children through the Items collection inherited from MenuBase, so it
    /// can be an ancestor and is visited before its children.
    /// </summary>
    internal sealed class SubmenuMenuItem : MenuItem, ISubmenuMenuItem
    {
        public SubmenuMenuItem()
        {
        }

        public SubmenuMenuItem(String text)
            : base(text)
        {
        }

        public SubmenuMenuItem(IMenuBase parentMenu)
            : base(parentMenu)
        {
        }

        public SubmenuMenuItem(IMenuBase parentMenu, String text)
            : base(parentMenu, text)
        {
        }

        public override string ToString()
        {
            return string.Format("[SubmenuMenuItem: Text={0}, Level={1}, Index={2}]", Text, Level, Index);
        }

        /// <summary>
        /// Walks up from the candidate's parent until reaching this submenu's level, then checks
        /// that the node reached is this one. Example: with this submenu at level 1 and an item at
        /// level 3 whose parent is at level 2, one step up gives the level-1 ancestor, and the
        /// result is true only if that is this submenu. An item at level 1 or less has a parent
        /// below myLevel, so the loop does nothing and the level test gives false.
        /// </summary>
        public override bool IsAncestorOf(IMenuItem menuItem)
        {
            int myLevel = Level;

            IMenuBase parentMenu = menuItem.Parent;
            int parentLevel = parentMenu.Level;

            while (parentLevel > myLevel)
            {
                parentMenu = (parentMenu as IMenuItem).Parent;
                // Decrements the counter instead of reading Level again, since each Level read
                // walks the whole Parent chain.
                --parentLevel;
            }

            return (myLevel == parentLevel && parentMenu == this);
        }

        public override string Path
        {
            get { return null; }
        }

        /// <summary>
        /// Visits this submenu, then each child in order. A child submenu finishes its whole
        /// subtree before the next sibling is visited.
        /// </summary>
        public override void Accept(IMenuVisitor visitor)
        {
            visitor.VisitSubmenu(this);
            foreach (IMenuItem menuItem in Items)
                menuItem.Accept(visitor);
        }

        #region Implementiton of IMenuItem

        public override bool IsSeparator
        {
            get { return false; }
        }

        #endregion
    }

    #region Abstract base classes

    /// <summary>
    /// Common state for roots and items: fixed text, a lazily created child collection, a tag and a
    /// check flag. Members that describe tree position are left to subclasses.
    /// </summary>
    public abstract class MenuBase : IMenuBase
    {
        protected MenuBase()
        {
            m_text = string.Empty;
        }

        /// <summary>
        /// Chains to the parameterless constructor, which sets the empty string, then overwrites it
        /// with text, so a null text stays null.
        /// </summary>
        protected MenuBase(string text)
            : this()
        {
            m_text = text;
        }
        
        #region Implementation of IMenuBase

        public string Text
        {
            get { return m_text; }
        }

        private readonly string m_text;
        private IMenuItemCollection m_menuItems;

        public virtual IMenuItemCollection Items
        {
            // Created on first access with this node as owner, so items added through it get this
            // node as Parent. LeafMenuItem overrides this property to return null.
            get { return m_menuItems ?? (m_menuItems = new MenuItemCollection(this)); }
        }

        public INonSeparatorMenuItemCollection NonSeparatorItems
        {
            // Returns a new view on every access. The view holds no items and re-reads Items each
            // time it is queried.
            get { return new NonSeparatorMenuItemCollection(this); }
        }

        public virtual bool IsParent
        {
            get 
            {
                // Reads the field rather than the Items property, so asking does not create an
                // empty collection. A menu whose items have all been removed reports false again.
                if (m_menuItems == null)
                    return false;

                return (m_menuItems.Count > 0);
            }
        }

        public abstract bool IsAncestorOf(IMenuItem menuItem);

        public abstract IRootMenu Root { get; }

        public abstract int Level { get; }

        public abstract string Path { get; }

        /// <summary>
        /// Caller-defined data; the classes here only store it.
        /// </summary>
        private object m_tag;

        public object Tag
        {
            get { return m_tag; }
            set { m_tag = value; }
        }

        public abstract void Accept(IMenuVisitor visitor);

        /// <summary>
        /// Stored only; setting it on one item does not change any other item.
        /// </summary>
        private bool m_checked;

        public bool Checked
        {
            get { return m_checked; }
            set { m_checked = value; }
        }

        #endregion
    }

    /// <summary>
    /// Base for submenus and leaves. It stores the Parent back-reference and derives Root, Level,
    /// Index and siblings from it on each access.
    /// </summary>
    internal abstract class MenuItem : MenuBase, IMenuItem
    {
        #region Ctors

        protected MenuItem()
        {
        }

        public MenuItem(String text)
            : base(text)
        {
        }

        /// <summary>
        /// Only records the back-reference. The item is not placed in the parent's Items, so its
        /// Index stays -1 until it is added there, for example through Items.Add, which also sets
        /// Parent.
        /// </summary>
        public MenuItem(IMenuBase parent)
            : this()
        {
            m_parent = parent;
        }

        /// <summary>
        /// Chains to MenuItem(String) for the text, then sets the parent the same way, again
        /// without adding the item to the parent's Items.
        /// </summary>
        public MenuItem(IMenuBase parent, String text)
            : this(text)
        {
            m_parent = parent;
        }

        #endregion

        #region Implemenation of IMenuItem

        /// <summary>
        /// Follows Parent upward until a RootMenu returns itself; an item with no Parent anywhere
        /// along the chain yields null.
        /// </summary>
        public override IRootMenu Root
        {
            // Never null for a valid item
            get { return Parent == null ? null : Parent.Root; }
        }

        /// <summary>
        /// Each step adds 1 to the parent's level: under the root (0) a submenu is at 1 and its
        /// child at 2. An unparented item gives -1, and its own children count up from there,
        /// starting at 0.
        /// </summary>
        public override int Level
        {
            // -1 for a never valid item because it has no ancestors
            get { return Parent == null ? -1 : Parent.Level + 1; }
        }

        /// <summary>
        /// Does a linear search of the parent's Items by reference on each access. It gives -1 when
        /// there is no Parent or when the item is not in that list, for example after Remove.
        /// </summary>
        public int Index
        {
            // -1 for a never valid item because it has no Parent
            get { return Parent == null ? -1 : Parent.Items.IndexOf(this); }
        }

        /// <summary>
        /// Recomputes Index, itself a linear search, up to twice. Gives null for the first item and
        /// for an item with no position.
        /// </summary>
        public IMenuItem PreviousItem
        {
            get { return Index > 0 ? Parent.Items[Index - 1] : null; }
        }

        /// <summary>
        /// Gives null for the last item. Example: with 3 siblings, Index 1 yields the item at 2,
        /// and Index 2 yields null because 2 is not less than 3 - 1.
        /// </summary>
        public IMenuItem NextItem
        {
            get { return Index < Parent.Items.Count - 1 ? Parent.Items[Index + 1] : null; }
        }

        /// <summary>
        /// Public setter used by MenuItemCollection when an item is added or inserted. Assigning it
        /// directly does not update either menu's Items.
        /// </summary>
        public IMenuBase Parent
        {
            get { return m_parent; }
            set { m_parent = value; }
        }

        public abstract bool IsSeparator { get; }

        #endregion

        #region Helpers

        /// <summary>
        /// Returns the ancestor at the given level, which must lie in 0..Level-1 as checked by
        /// Assert.InRange. It recurses upward one parent at a time until the parent's level equals
        /// level. Example: an item at level 3 asked for level 1 passes the request to its level-2
        /// parent, which returns its own parent, the level-1 submenu.
        /// </summary>
        public IMenuBase GetAncestorAt(int level)
        {
            Assert.InRange(level, "level", 0, Level - 1);
            if (level == Level - 1)
                return Parent;
            // Reached only when level is below the parent's level, so the parent is asked next and
            // repeats the same test.
            return (Parent as IMenuItem).GetAncestorAt(level);
        }

        #endregion

        #region Fields

        /// <summary>
        /// Set through the Parent property or a constructor; null until then.
        /// </summary>
        private IMenuBase m_parent;

        #endregion
    }

    #endregion
}
