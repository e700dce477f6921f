using System;
using System.Drawing;
using Calbelia.Menu;
using Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects;
using Calbelia.StreamPoint.Device.MediaRemote.MemoryBuilders;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	/// <summary>
	/// This class must be used to create MemoryObjects.
	/// </summary>
	public sealed class Factory
	{
		#region Ressources Memory Object

		/// <summary>
		/// Creates a DataResource memory object.
		/// </summary>
		/// <param name="payload">The payload of the data resource.</param>
		/// <returns>Returns the DataResource memory object.</returns>
		public static IResourceMemoryObject CreateDataResourceMemoryObject(byte[] payload)
		{
			// Every memory object and builder in this class is created new on each call, so
			// callers never share an instance.
			return new DataResourceMemoryObject(payload);
		}

		/// <summary>
		/// Creates a StringResource memory object.
		/// </summary>
		/// <param name="asciiString">The ASCII payload of the StringResource.</param>
		/// <returns>Returns the StringResource memory object.</returns>
		public static IStringResourceMemoryObject CreateStringResourceMemoryObject(string asciiString)
		{
			return new StringResourceMemoryObject(asciiString);
		}


		#endregion
        
        #region Ressources Memory Builder

		/// <summary>
		/// Creats a BindingListsMemoryBuilder object.
		/// </summary>
		/// <param name="mediaRemote">the MediaRemote object.</param>
		/// <returns>Returns the BindingListsMemoryBuilder object.</returns>
		public static IMemoryBuilder CreateBindingListsMemoryBuilder(IMediaRemoteDevice mediaRemote)
		{
			return new BindingListsMemoryBuilder(mediaRemote);
		}

		/// <summary>
		/// Creats a CharacterMapsMemoryBuilder object.
		/// </summary>
		/// <param name="mediaRemote">the MediaRemote object.</param>
		/// <returns>Returns the CharacterMapsMemoryBuilder object.</returns>
		public static IMemoryBuilder CreateCharacterMapsMemoryBuilder(IMediaRemoteDevice mediaRemote)
		{
			return new CharacterMapsMemoryBuilder(mediaRemote);
		}

		/// <summary>
		/// Creats a DictionariesMemoryBuilder object.
		/// </summary>
		/// <param name="mediaRemote">the MediaRemote object.</param>
		/// <returns>Returns the DictionariesMemoryBuilder object.</returns>
		public static IMemoryBuilder CreateDictionariesMemoryBuilder(IMediaRemoteDevice mediaRemote)
		{
			return new DictionariesMemoryBuilder(mediaRemote);
		}

		/// <summary>
		/// Creats a LeafMenuItemMemoryBuilder object.
		/// </summary>
		/// <param name="mediaRemote">the MediaRemote object.</param>
		/// <returns>Returns the LeafMenuItemMemoryBuilder object.</returns>
		public static IMemoryBuilder CreateLeafMenuItemMemoryBuilder(IMediaRemoteDevice mediaRemote)
		{
			return new LeafMenuItemMemoryBuilder(mediaRemote);
		}

		#endregion

		#region Object factories

        /// <summary>
        /// Creates a character map.
        /// </summary>
        /// <param name="id">The character map ID.</param>
        /// <param name="index">The character map index.</param>
        /// <param name="controlIds">The control IDs of the characters.</param>
        /// <param name="iconBitmaps">The character icons.</param>
        /// <param name="font">The font of the character map.</param>
        /// <param name="asciiOffset">The ASCII offset that the first character has in the map.</param>
        /// <param name="charCount">The number of characters in the map.</param>
        /// <param name="leftMargin">The left margin for text in the panel.</param>
        /// <param name="rightMargin">The right margin for text in the panel.</param>
        /// <returns>Returns the new character map.</returns>
        public static ICharacterMapResource CreateCharacterMap(string id, int index, string[] controlIds, Bitmap[] iconBitmaps, Font font, int asciiOffset, int charCount, int leftMargin, int rightMargin)
        {
            // The map covers the ASCII codes asciiOffset to asciiOffset+charCount-1. For example,
            // an offset of 32 with a count of 96 covers codes 32 to 127.
            return new CharacterMapResource(id, index, controlIds, iconBitmaps, font, asciiOffset, charCount, leftMargin, rightMargin);
        }

        /// <summary>
        /// Creates a stencil list.
        /// </summary>
        /// <returns>Returns the new stencil list.</returns>
        public static IStencilList CreateStencilList()
        {
            return new StencilList();
        }

        /// <summary>
        /// Creates a character map list.
        /// </summary>
        /// <returns>Returns the new character map list.</returns>
        public static ICharacterMapList CreateCharacterMapList()
        {
            return new CharacterMapList();
        }

		#endregion
	}
}
