/*
 * Reads media-file tags through the Windows Media Format SDK editor interfaces. InitializeEditor
 * creates the metadata editor, opens the file with retries, and casts the same object to
 * header-info and DRM views. It must run before GetAttributeByName, GetDRMProperty or CloseEditor.
 * Both getters ask for the value's size first, then fetch its bytes and turn them into text with
 * FormatAttribute. Dispose drops the COM references and forces a garbage collection.
 */
using System;
using Calbelia;
using Calbelia.StreamPoint.Source.WMF;

namespace Calbelia.StreamPoint.Source.Music.Core
{
	public class MusicTagRetriever : Disposable
	{
		[NonSerialized] private static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();

		#region Constructors & Destructor

		public MusicTagRetriever()
		{
			m_retry = new Retry();
		}
		#endregion
		
		#region Disposing

		protected override void Dispose(bool disposing)
		{
			Log.Info("{0}.Dispose({1})", GetType().FullName, disposing);

			if (m_metadataEditor != null)
			{
				m_metadataEditor = null;
				// GetTotalMemory(true) lets a full collection run before it returns, so the
				// released COM wrapper can be reclaimed right away.
				GC.GetTotalMemory(true);
			}
			if (m_headerInfo3 != null)
			{
				m_headerInfo3 = null;
				GC.GetTotalMemory(true);
			}
		}
		#endregion

		/// <summary>
		/// COM error code that GetAttributeByName maps to the caller's default value.
		/// </summary>
		private const int NotFoundTagErrorCode = -1072887824;

		private Calbelia.StreamPoint.Source.WMF.IWMMetadataEditor m_metadataEditor;
		private Calbelia.StreamPoint.Source.WMF.IWMHeaderInfo3 m_headerInfo3;
		private Calbelia.StreamPoint.Source.WMF.IWMDRMEditor m_drmEditor;
		private Retry m_retry;

		public void InitializeEditor(string path)
		{
			// Each call creates a new editor, which replaces any earlier one.
			Calbelia.StreamPoint.Source.WMF.WMFSDKFunctions.WMCreateEditor(out m_metadataEditor);

			// Try to open file, many times
			m_retry.Process(100, 20, SafeOpen, path);

			// Both casts query the same COM object, so they see the file opened above.
			m_headerInfo3 = (Calbelia.StreamPoint.Source.WMF.IWMHeaderInfo3)m_metadataEditor;
			m_drmEditor = (Calbelia.StreamPoint.Source.WMF.IWMDRMEditor)m_metadataEditor;
		}

		/// <summary>
		/// Asks the SDK directly by path, so no open editor is needed.
		/// </summary>
		public bool IsContentProtected(string path)
		{
			bool isProtected = false;
			Calbelia.StreamPoint.Source.WMF.WMFSDKFunctions.WMIsContentProtected(path, out isProtected);

			return isProtected;
		}

		public void CloseEditor()
		{
			m_metadataEditor.Close();		  
		}

		public string GetAttributeByName(string attrName, string defaultValue)
		{
			// Returns defaultValue when the tag is absent or formats to empty text; any other COM
			// error is rethrown.
			try
			{
				ushort wStream = Convert.ToUInt16(0); 
				WMT_ATTR_DATATYPE attribDataType = new WMT_ATTR_DATATYPE();
				byte[] pbValue = null;
				ushort pwSize = 0;

				// This first call passes a null buffer and only reports the needed size in pwSize.
				m_headerInfo3.GetAttributeByName(ref(wStream), attrName, ref(attribDataType), pbValue, ref(pwSize));

				pbValue = new byte[pwSize];

				// The buffer is now sized from that report, and this second call fills it.
				m_headerInfo3.GetAttributeByName(ref(wStream), attrName, ref(attribDataType), pbValue, ref(pwSize));

				// wStream is passed on, but FormatAttribute does not use it.
				string attr = FormatAttribute(wStream, attribDataType, pbValue, pwSize);
				if(attr.Length == 0)
				{
					attr = defaultValue;
				}

				return attr.Trim();
			}
			catch(System.Runtime.InteropServices.COMException e)
			{
				if (e.ErrorCode == NotFoundTagErrorCode)
					return defaultValue;
				else
					throw e;
			}
		}

		public string GetDRMProperty(string attrName, string defaultValue)
		{
			// Uses the same two-call pattern against the DRM editor. Unlike GetAttributeByName,
			// any COM error is logged and yields null.
			try
			{
				ushort wStream = Convert.ToUInt16(0); 
				WMT_ATTR_DATATYPE attribDataType = new WMT_ATTR_DATATYPE();
				byte[] pbValue = null;
				ushort pwSize = 0;

				m_drmEditor.GetDRMProperty(attrName, ref(attribDataType), pbValue, ref(pwSize));

				pbValue = new byte[pwSize];

				m_drmEditor.GetDRMProperty(attrName, ref(attribDataType), pbValue, ref(pwSize));

				string attr = FormatAttribute(wStream, attribDataType, pbValue, pwSize);
				if(attr.Length == 0)
				{
					attr = defaultValue;
				}

				return attr.Trim();
			}
			catch(System.Runtime.InteropServices.COMException e)
			{
				Log.Warning(e);
				return null;
			}
		}


		/// <summary>
		/// Numeric types are read from the start of the buffer in the machine's byte order;
		/// valueLength is used only by the string and binary cases.
		/// </summary>
		private string FormatAttribute(ushort wStream,WMT_ATTR_DATATYPE attribDataType, byte[] value, uint valueLength)
		{
			string	attribValue = string.Empty;
	
			switch (attribDataType)
			{
				case WMT_ATTR_DATATYPE.WMT_TYPE_STRING: 
				{
					if (valueLength == 0)
					{
						// A zero-length string gets a visible placeholder instead of empty text,
						// so the caller returns it rather than its default.
						attribValue = "***** NULL *****";  
					}
					else if (254 == Convert.ToInt16(value[0])
						&& 255 == Convert.ToInt16(value[1]))
					{
						// A leading FE FF pair is treated as a byte-order mark and skipped; a
						// value shorter than four bytes gives empty text.
						attribValue = string.Empty;
						
						if (valueLength >= 4)
						{
							// Characters are read in two-byte steps after the two-byte mark, and
							// the last two bytes are skipped as the terminator; "AB" stored as 8
							// bytes gives 2 characters.
							for(int i = 2; i < value.Length - 2; i+=2)
							{
								attribValue += Convert.ToString(BitConverter.ToChar(value,i));
							}
						}
					}
					else if (255 == Convert.ToInt16(value[0])
						&& 254 == Convert.ToInt16(value[1]))
					{
						// The FF FE mark is skipped, and the rest is decoded in the same way as
						// after the other mark.
						attribValue = string.Empty;

						if (valueLength >= 4)
						{
							for(int i = 2; i < value.Length - 2; i+=2)
							{
								attribValue += Convert.ToString(BitConverter.ToChar(value,i));
							}
						}
					}
					else if (valueLength >= 2)
					{
						// With no mark, decoding starts at byte 0 and still skips the last two
						// bytes. For example, "AB" stored in 6 bytes is read at i = 0 and i = 2,
						// giving "AB".
						for(int i = 0; i < value.Length - 2; i+=2)
						{
							attribValue += Convert.ToString(BitConverter.ToChar(value,i));
						}
					}
					return attribValue;
				}
				case WMT_ATTR_DATATYPE.WMT_TYPE_BINARY:
				{
					// Binary values are not decoded, and only their size is shown, as in "[16
					// bytes]".
					attribValue = "[" + valueLength.ToString() + " bytes]";
					return attribValue;
				}
				case WMT_ATTR_DATATYPE.WMT_TYPE_BOOL:
				{
					// Only the first byte is tested, and any nonzero value gives "True".
					if (BitConverter.ToBoolean(value,0))
					{
						attribValue = "True"; 
					}
					else
					{
						attribValue = "False";
					}

					return attribValue;
				}
				case WMT_ATTR_DATATYPE.WMT_TYPE_DWORD: 
				{					
					uint lVal = BitConverter.ToUInt32(value,0);
					attribValue = lVal.ToString(); 
					return attribValue;
				}
				case WMT_ATTR_DATATYPE.WMT_TYPE_QWORD: 
				{
					ulong lVal = BitConverter.ToUInt64(value,0);
					attribValue = lVal.ToString(); 
					return attribValue;
				}
				case WMT_ATTR_DATATYPE.WMT_TYPE_WORD: 
				{
					ushort iVal = BitConverter.ToUInt16(value,0);
					attribValue = iVal.ToString();
					return attribValue;
				}
				case WMT_ATTR_DATATYPE.WMT_TYPE_GUID: 
				{
					// Gives dash-separated hex byte pairs in buffer order, not the braced GUID
					// form.
					attribValue = BitConverter.ToString(value,0,value.Length);
					return attribValue;
				}
				default: 
				{
					// This fixed text is non-empty, so the callers do not fall back to the default
					// value.
					return "Unknown";
				}
			}     
		}

		/// <summary>
		/// Has the params signature that Retry.Process calls, with the path in args[0]; it returns
		/// null because there is no result.
		/// </summary>
		private object SafeOpen(params object[] args)
		{
			string path = args[0] as string;
			try
			{
				m_metadataEditor.Open(path);
			}
			catch (System.Runtime.InteropServices.COMException e)
			{
				// On failure the editor is closed, and the error is wrapped and leaves SafeOpen
				// for the retry logic.
				m_metadataEditor.Close();
				throw new Exception(string.Format("could not open tag editor for {0}",path), e);
			}

			return null;
		}
	}
}
