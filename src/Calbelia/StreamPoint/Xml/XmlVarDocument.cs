using System;
using System.Xml;
using Calbelia.Diagnostics.Log;
using System.Xml.XPath;
using System.IO;

namespace Calbelia.StreamPoint.Xml
{
	/// <summary>
	/// An XmlVarNode bound to the root of a document loaded from a file or from an XML content.
	/// </summary>
	public class XmlVarDocument : XmlVarNode
	{
		/// <summary>
		/// This XmlDocument represents the Content of the file it is loaded from.
		/// </summary>
		private XmlDocument m_XmlDocument;
		/// <summary>
		/// Path to the file represented by the XmlDocument. It may be null.
		/// </summary>
		private string m_filePath;

		/// <summary>
		/// Creates an XmlVarDocument from a file. However, if the file path is null or the file does not exist,
		/// the content is parsed in place of the file.
		/// </summary>
		/// <param name="filePath">Filepath, may not contain environment variables.</param>
		/// <param name="content">Content (shouldn't be null)</param>
		public XmlVarDocument(string filePath, string content) : base(LoadDocument(filePath, content))
		{
			// When LoadDocument fails it returns null, and this line throws
			// NullReferenceException.
			m_XmlDocument = m_XmlNode.OwnerDocument;
			m_filePath = filePath;
		}

		/// <summary>
		/// Gets the full path to the file associated with this XmlVarDocument.
		/// May return null if the Content of the document is loaded from an XML content.
		/// </summary>
		public string FilePath
		{
			get
			{
				return m_filePath;
			}
		}

		/// <summary>
		/// Replace the content of the current Document with a new one read from an XML Content
		/// Do not modify the File Path.
		/// </summary>
		/// <param name="xmlContent">The content to replace the current XML document</param>
		public void LoadXml(string xmlContent)
		{
			m_XmlDocument.LoadXml(xmlContent);
			Reload(m_XmlDocument.DocumentElement);
		}

		/// <summary>
		/// Loads the XmlDocument to parse from the file when it exists, otherwise from the
		/// Content string. Returns null if the document cannot be loaded.
		/// </summary>
		private static XmlNode LoadDocument(string filePath, string Content)
		{
			try
			{
				XmlDocument doc = new XmlDocument();
				// Whitespace is kept so that saving the file does not reformat it.
				doc.PreserveWhitespace = true;
				// Check if the file exists, in which case it is used to Load the Document
				if (filePath == null)
				{
					doc.LoadXml(Content);
				} else if(System.IO.File.Exists(filePath))
				{
					doc.Load(filePath);
				}
				else
				{
					// A missing file falls back to the content string; the file is only written
					// later, by Save.
					doc.LoadXml(Content);
				}

				// Return the root of the document
				return doc.DocumentElement;
			}
			catch (Exception ex)
			{
                Log.Error(ex.Message);
				return null;
			}
		}

		#region Publics Methods
		/// <summary>
		/// Saves the current XMLContent of the Document to the File path.
		/// </summary>
		public void Save()
		{
			// Save writes to m_filePath; a document built from content alone with a null path
			// cannot be saved.
			m_XmlDocument.PreserveWhitespace = true;
			m_XmlDocument.Save(m_filePath);
		}
		#endregion

        /// <summary>
        /// Log used for tracing events
        /// </summary>
        [NonSerialized] static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();
	}
}
