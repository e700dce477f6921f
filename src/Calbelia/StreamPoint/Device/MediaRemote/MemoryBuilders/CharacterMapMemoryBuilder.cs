/*
 * Turns a CharacterMap specification node into a character map resource. It reads control ids and
 * icon bitmaps from the optional Controls and Icons lists, then the font, character span and
 * margins from required child nodes. Last, it looks up the map's address by id in the device's
 * "CharacterMaps" dictionary, so those dictionaries must be built first. Both public Build
 * overloads end in the same private method, so the source item, menu depth, level count and cancel
 * flag never change the result.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using Calbelia.Menu;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects;
using Calbelia.StreamPoint.Xml;

namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryBuilders
{
	/// <summary>
	/// Summary description for CharacterMapMemoryBuilder.
	/// </summary>
	internal sealed class CharacterMapMemoryBuilder : MemoryBuilderBase
	{
		#region Static Members
		/// <summary>
		/// Shared by every instance. A family found here is preferred over an installed font with
		/// the same name.
		/// </summary>
		private static PrivateFontCollection m_privateFontCollection;

		static CharacterMapMemoryBuilder()
		{
			// Initialize private font collection
			m_privateFontCollection = PrivateFontCollection.Instance;
		}
		#endregion

		#region Constructors
        //------------------------
        private CharacterMapMemoryBuilder()
		{
		}
        //------------------------
        public CharacterMapMemoryBuilder(IMediaRemoteDevice mediaRemote)
			: base(mediaRemote)
		{
		}
		#endregion

		#region Build objects according to specification
		public override object Build(XmlVarNode specificationNode, IItem sourceItem, int menuDepth, int nbMenuLevelsToBuild, bool cancelable)
		{
			// Build appropriate parent (NOTE: Doesn't depend on SourceItem)
			return Build(specificationNode, menuDepth, nbMenuLevelsToBuild, cancelable);
		}

		/// <summary>
		/// Gets a <see cref="ICharacterMapResource"/> object based on the specification for a Character Map and its dependencies
		/// </summary>
		/// <param name="specificationNode">The specification for the character map</param>
		/// <returns>The character map resource</returns>
		public override object Build(XmlVarNode specificationNode, int menuDepth, int nbMenuLevelsToBuild, bool cancelable)
		{
			return BuildCharacterMap(specificationNode);
		}

		/// <summary>
		/// Builds a <see cref="ICharacterMapResource"/> object based on the specification for a Character Map
		/// </summary>
		/// <param name="characterMapNode">The specification node for the character map</param>
		/// <returns>The character map resource</returns>
		private ICharacterMapResource BuildCharacterMap(XmlVarNode characterMapNode)
		{
			// Get ID
			string id = characterMapNode.GetVariable("@id", string.Empty);

			// Get controls
			XmlVarNode controlsSpec = characterMapNode.SelectSingleNode("Controls");
			ArrayList controlList = new ArrayList();

			// With no Controls node the list stays empty, so controls becomes a zero-length array
			// rather than null.
			if (controlsSpec != null)
			{
				foreach(XmlVarNode control in controlsSpec.SelectNodes("Control"))
				{
					// A Control without an id attribute adds an empty string, which keeps its
					// position in the array.
					string controlId = control.GetVariable("@id", string.Empty);
					controlList.Add(controlId);
				}
			}

			// ToArray(typeof(string)) returns a real string[], so the as cast does not yield null
			// here.
			string[] controls = controlList.ToArray(typeof(string)) as string[];

			// Get icons
			XmlVarNode iconsSpec = characterMapNode.SelectSingleNode("Icons");
			ArrayList iconList = new ArrayList();

			if (iconsSpec != null)
			{
				// Icons keep their order from the specification. As with controls, a missing Icons
				// node gives an empty array.
				foreach(XmlVarNode icon in iconsSpec.SelectNodes("Icon"))
				{
					string resourceName = icon.GetVariable("@resourceName", string.Empty);
					Bitmap bmp = Resources.GetMenuIcon(resourceName);
					iconList.Add(bmp);
				}
			}

			Bitmap[] icons = iconList.ToArray(typeof(Bitmap)) as Bitmap[];


			XmlVarNode fontSpec = characterMapNode.SelectSingleNode("Font");

			Font font;
			int offset, count, left, right;

			try
			{
				// Get font
				string name = fontSpec.SelectSingleNode("Name").InnerXml;
				// Parsing uses the invariant culture so the XML reads the same under any machine
				// locale; the size is later applied in pixels, not points.
				int size = Convert.ToInt32(fontSpec.SelectSingleNode("SizeInPixels").InnerXml, CultureInfo.InvariantCulture.NumberFormat);

				FontStyle style = FontStyle.Regular;
				// FontStyle is a flags enum, so Enum.Parse accepts one name such as "Bold" or a
				// comma list such as "Bold, Italic", which combines both flags. This overload is
				// case-sensitive.
				style = (FontStyle) Enum.Parse(style.GetType(), fontSpec.SelectSingleNode("Style").InnerXml);

				// A family registered in the private collection wins; otherwise the Font
				// constructor resolves the name among installed fonts.
				if (m_privateFontCollection.ContainsFontFamily(name))
					font = new Font(m_privateFontCollection.GetFontFamily(name), size, style, GraphicsUnit.Pixel);
				else
					font = new Font(name, size, style, GraphicsUnit.Pixel);

				// Get span
				offset = Convert.ToInt32(characterMapNode.SelectSingleNode("AsciiOffset").InnerXml, CultureInfo.InvariantCulture.NumberFormat);
				count = Convert.ToInt32(characterMapNode.SelectSingleNode("CharacterCount").InnerXml, CultureInfo.InvariantCulture.NumberFormat);

				// Get margins
				left = Convert.ToInt32(characterMapNode.SelectSingleNode("LeftMargin").InnerXml, CultureInfo.InvariantCulture.NumberFormat);
				right = Convert.ToInt32(characterMapNode.SelectSingleNode("RightMargin").InnerXml, CultureInfo.InvariantCulture.NumberFormat);
			}
			catch (Exception e)
			{
				// Every failure inside the block is reported against the Font node, with the
				// original exception kept as the inner one. This includes failures in the span and
				// margin values, which are read from the character map node itself.
				throw new InvalidConfigurationException(string.Format("Failed to read content of XML node <{0}>", new object[] {fontSpec.Xml.Name}), e, fontSpec);
			}

			// The dictionary value is a hexadecimal string, so "1A0" gives 416. This lookup sits
			// outside the try block, so its failures are not wrapped as configuration errors.
			int mrpbGpAddress = Convert.ToInt32((m_mediaRemote.Dictionaries["CharacterMaps"] as Hashtable)[id] as string, 16);

			return new CharacterMapResource(id, mrpbGpAddress, controls, icons, font, offset, count, left, right);
		}	
		#endregion
	}
}
