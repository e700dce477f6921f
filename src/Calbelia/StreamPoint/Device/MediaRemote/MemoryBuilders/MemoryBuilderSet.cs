/*
 * Holds one instance of each memory builder type for a media remote device and hands them out by
 * name or by type. The constructor creates all of them up front with the same device. The name and
 * type indexers reduce a type to the same key, so asking either way returns the same instance.
 */
using System;
using System.Collections;

namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryBuilders
{
	public sealed class MemoryBuilderSet : IEnumerable
	{
		#region Members
		private Hashtable m_memoryBuilders;
		#endregion

		#region Constructors
		//------------------------
		private MemoryBuilderSet()
		{
		}
		//------------------------
		/// <summary>
		/// Initializes a new instance of the <see cref="MemoryBuilderSet"/> class. 
		/// </summary>
		public MemoryBuilderSet(IMediaRemoteDevice mediaRemote)
		{
			m_memoryBuilders = new Hashtable();

			foreach(IMemoryBuilder memoryBuilder in new IMemoryBuilder[]
               {
                   new AttributeListMemoryBuilder(mediaRemote),
                   new AttributeMemoryBuilder(mediaRemote),
                   new BindingListMemoryBuilder(mediaRemote),
                   new BindingListsMemoryBuilder(mediaRemote),
                   new CharacterMapMemoryBuilder(mediaRemote),
                   new CharacterMapsMemoryBuilder(mediaRemote),
                   new DictionariesMemoryBuilder(mediaRemote),
                   new DictionaryMemoryBuilder(mediaRemote),
                   new LeafMenuItemMemoryBuilder(mediaRemote),
                   new MenuItemCollectionMemoryBuilder(mediaRemote),
                   new RoomLeafMenuItemMemoryBuilder(mediaRemote),
                   new RootMenuMemoryBuilder(mediaRemote),
                   new StencilListMemoryBuilder(mediaRemote),
                   new StencilMemoryBuilder(mediaRemote),
                   new DynamicMenuGroupListMemoryBuilder(mediaRemote),
                   new DynamicMenuGroupMemoryBuilder(mediaRemote),
                   new AdvancedCollectionMemoryBuilder(mediaRemote)
               })
			{
				// The key is the class name with "MemoryBuilder" removed, so
				// CharacterMapMemoryBuilder is stored as "CharacterMap". Hashtable.Add throws on a
				// duplicate key, so two builder classes that reduce to the same name would fail
				// here.
				m_memoryBuilders.Add(memoryBuilder.GetType().Name.Replace("MemoryBuilder", string.Empty), memoryBuilder);
			}
		}
		#endregion

		#region IEnumerable Members
		//------------------------
		public IEnumerator GetEnumerator()
		{
			// Hashtable keeps no fixed order, so the order in which builders are enumerated cannot
			// be relied on.
			return m_memoryBuilders.Values.GetEnumerator();
		}
		#endregion

		#region Properties

		public int Count
		{
			get
			{
				return m_memoryBuilders.Count;
			}
		}

		public bool Contains(string name)
		{
			return m_memoryBuilders.ContainsKey(name);
		}

		public IMemoryBuilder this[string name]
		{
			get
			{
				// An unknown name returns null rather than throwing.
				return m_memoryBuilders[name] as IMemoryBuilder;
			}
		}

		public IMemoryBuilder this[Type type]
		{
			get
			{
				// Applies the same reduction as the constructor, so typeof(StencilMemoryBuilder)
				// looks up "Stencil".
				return this[type.Name.Replace("MemoryBuilder", string.Empty)];
			}
		}
		#endregion
	}
}
