/*
 * Loads and saves a DataSet as an XML file at a path set from outside.
 */
using System.IO;
using System.Data;
using System.Text;
using System.Xml;

namespace Calbelia.StreamPoint.Source.Music.Core
{
	public class XmlRepositorySerializer : IRepositorySerializer
	{
		private string m_path;
		private DataSet m_dataset;

		public XmlRepositorySerializer()
		{
		}

		#region IRepositoryService Members

		public string Path
		{
			set { m_path = value; }
		}

		public DataSet DataSet
		{
			
			get { return m_dataset; }
			set {m_dataset = value;}
        
		}

		/// <summary>
		/// Path and DataSet must be set first. The DataSet is cleared even when the file is
		/// missing, so a missing file leaves empty tables.
		/// </summary>
		public void Load()
		{
			m_dataset.Clear();

			// If not empty, load tracks from repository
			if (!File.Exists(m_path))
			{
				return;		 
			}

			XmlReaderSettings settings = new XmlReaderSettings();
			// DTDs are rejected, and no external resources are resolved while the file is read.
			settings.DtdProcessing = DtdProcessing.Prohibit;
			settings.XmlResolver = null;
			using (XmlReader reader = XmlReader.Create(m_path, settings))
			{
				m_dataset.ReadXml(reader);
			}
		}

		public void Save()
		{
			TextWriter file = new StreamWriter(m_path, false, System.Text.Encoding.UTF8);
			// Only the data is written, with no inline schema; the file is overwritten in UTF-8.
			m_dataset.WriteXml(file, XmlWriteMode.IgnoreSchema);
			file.Close();
		}

		#endregion


	}
}
