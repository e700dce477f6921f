/*
 * Character map resources indexed by their Id in a Hashtable, so lookups, Contains and Remove all
 * go by Id rather than by instance.
 */
using System;
using System.Collections;
using Calbelia.StreamPoint.Device.Vmm;

namespace Calbelia.StreamPoint.Device.MediaRemote {
	internal class CharacterMapList : ICharacterMapList
	{
		private Hashtable	m_characterMaps;

		private Hashtable CharacterMaps
		{ get { return m_characterMaps;	} }

		public CharacterMapList()
		{
			m_characterMaps = new Hashtable();
		}

		public IEnumerator GetEnumerator()
		{
			// Enumerates the maps themselves, in Hashtable order rather than insertion order.
			return CharacterMaps.Values.GetEnumerator();
		}

		public int Count
		{ get { return CharacterMaps.Count;} }

		public bool Contains(string characterMapId)
		{ return CharacterMaps.Contains(characterMapId); }

		public ICharacterMapResource this[string characterMapId]
		{ get { return CharacterMaps[characterMapId] as ICharacterMapResource; } }

		public bool Contains(ICharacterMapResource characterMap)
		{
			return Contains(characterMap.Id);
		}

		public void Add(ICharacterMapResource characterMap)
		{
			// Adding a second map whose Id is already present throws ArgumentException, and a null
			// Id throws ArgumentNullException.
			CharacterMaps.Add(characterMap.Id, characterMap);
		}

		public void Remove(ICharacterMapResource characterMap)
		{
			CharacterMaps.Remove(characterMap.Id);
		}

		public void Clear()
		{
			CharacterMaps.Clear();
		}
	}
}
