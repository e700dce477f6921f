// Stand-in for the Windows Media Format SDK (WMVCore.dll): WMCreateEditor, WMIsContentProtected and
// the metadata editor object with its header-info and DRM views. Tags are read with the served
// package TagLibSharp; the DRM licence URL comes from the ASF Content Encryption Object.
// Compiled into the library, beside the SDK's interfaces that part 001 declares.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Calbelia.StreamPoint.Source.WMF
{
	public sealed class WMFSDKFunctions
	{
		private WMFSDKFunctions() {}

		public static uint WMCreateEditor(out IWMMetadataEditor ppEditor)
		{
			ppEditor = new MetadataEditor();
			return 0;
		}

		public static uint WMIsContentProtected(string pwszFileName, out bool pfIsProtected)
		{
			pfIsProtected = MetadataEditor.FindLicenceUrl(pwszFileName) != null;
			return 0;
		}
	}

	/// <summary>The SDK's metadata editor: one file opened at a time, attributes read by name.</summary>
	internal sealed class MetadataEditor : IWMMetadataEditor, IWMHeaderInfo3, IWMDRMEditor
	{
		private const int NotFound = unchecked((int)0xC00D07F0);
		private const int InvalidMediaFormat = unchecked((int)0xC00D0BB8);
		private static readonly byte[] ContentEncryptionObject = new Guid("2211B3FB-BD23-11D2-B4B7-00A0C955FC6E").ToByteArray();

		private TagLib.File m_file;
		private string m_path;

		public void Open(string pwszFilename)
		{
			try
			{
				m_file = TagLib.File.Create(pwszFilename);
				m_path = pwszFilename;
			}
			catch (Exception e)
			{
				throw new COMException(e.Message, InvalidMediaFormat);
			}
		}

		public uint Close()
		{
			if (m_file != null)
				m_file.Dispose();
			m_file = null;
			m_path = null;
			return 0;
		}

		public uint Flush()
		{
			return 0;
		}

		public uint GetAttributeCount(ushort wStreamNum, out ushort pcAttributes)
		{
			throw new NotSupportedException();
		}

		public uint GetAttributeByIndex(ushort wIndex, ref ushort pwStreamNum, string pwszName, ref ushort pcchNameLen,
			out WMT_ATTR_DATATYPE pType, byte[] pValue, ref ushort pcbLength)
		{
			throw new NotSupportedException();
		}

		public uint GetAttributeByName(ref ushort pwStreamNum, string pszName, ref WMT_ATTR_DATATYPE pType, byte[] pValue, ref ushort pcbLength)
		{
			if (m_file == null)
				throw new COMException("No file is open", NotFound);
			TagLib.Tag tag = m_file.Tag;
			switch (pszName)
			{
				case "Title": return Text(tag.Title, ref pType, pValue, ref pcbLength);
				case "Author": return Text(tag.FirstPerformer, ref pType, pValue, ref pcbLength);
				case "WM/AlbumTitle": return Text(tag.Album, ref pType, pValue, ref pcbLength);
				case "WM/Genre": return Text(tag.FirstGenre, ref pType, pValue, ref pcbLength);
				case "WM/Year": return Text(tag.Year == 0 ? null : tag.Year.ToString(), ref pType, pValue, ref pcbLength);
				case "Description": return Text(tag.Comment, ref pType, pValue, ref pcbLength);
				case "WM/TrackNumber":
					if (tag.Track == 0) break;
					return Value(WMT_ATTR_DATATYPE.WMT_TYPE_DWORD, BitConverter.GetBytes(tag.Track), ref pType, pValue, ref pcbLength);
				case "Duration":
					return Value(WMT_ATTR_DATATYPE.WMT_TYPE_QWORD, BitConverter.GetBytes((ulong)m_file.Properties.Duration.Ticks), ref pType, pValue, ref pcbLength);
				case "Bitrate":
					return Value(WMT_ATTR_DATATYPE.WMT_TYPE_DWORD, BitConverter.GetBytes((uint)m_file.Properties.AudioBitrate * 1000), ref pType, pValue, ref pcbLength);
			}
			throw new COMException(pszName + " not found", NotFound);
		}

		public uint GetDRMProperty(string pwstrName, ref WMT_ATTR_DATATYPE pdwType, byte[] pValue, ref ushort pcbLength)
		{
			string url = pwstrName == "DRMHeader.LAINFO" && m_path != null ? FindLicenceUrl(m_path) : null;
			if (url == null)
				throw new COMException(pwstrName + " not found", NotFound);
			return Text(url, ref pdwType, pValue, ref pcbLength);
		}

		private static uint Text(string text, ref WMT_ATTR_DATATYPE type, byte[] value, ref ushort length)
		{
			if (text == null || text.Length == 0)
				throw new COMException("Attribute not found", NotFound);
			return Value(WMT_ATTR_DATATYPE.WMT_TYPE_STRING, Encoding.Unicode.GetBytes(text + "\0"), ref type, value, ref length);
		}

		/// <summary>Two-pass protocol: a null buffer asks for the size, a buffer receives the bytes.</summary>
		private static uint Value(WMT_ATTR_DATATYPE dataType, byte[] bytes, ref WMT_ATTR_DATATYPE type, byte[] value, ref ushort length)
		{
			type = dataType;
			if (value != null)
				Array.Copy(bytes, value, Math.Min(bytes.Length, value.Length));
			length = (ushort)bytes.Length;
			return 0;
		}

		/// <summary>
		/// Licence acquisition URL of an ASF file's Content Encryption Object (secret data, protection
		/// type, key id, then the URL, each after its 32-bit length), or null when the file has none.
		/// </summary>
		internal static string FindLicenceUrl(string path)
		{
			byte[] head = new byte[64 * 1024];
			int count;
			using (FileStream stream = File.OpenRead(path))
				count = stream.Read(head, 0, head.Length);
			for (int i = 0; i + 24 <= count; i++)
			{
				int j = 0;
				while (j < 16 && head[i + j] == ContentEncryptionObject[j]) j++;
				if (j < 16) continue;
				int at = i + 24;
				for (int field = 0; field < 3 && at + 4 <= count; field++)
					at += 4 + BitConverter.ToInt32(head, at);
				if (at + 4 > count) return null;
				int length = BitConverter.ToInt32(head, at);
				if (length < 0 || at + 4 + length > count) return null;
				return Encoding.ASCII.GetString(head, at + 4, length).TrimEnd('\0');
			}
			return null;
		}
	}
}
