/*
 * Source-level configuration that adds nothing to ConfigurationBase: one constructor passes only a
 * file path, the other a file path together with XML content, and both hand them straight to the
 * base.
 */
using _Log = Calbelia.Diagnostics.Log;
using Calbelia;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Source.Core;
using Calbelia.StreamPoint.Xml;

namespace Calbelia.StreamPoint.Source.Core
{
	//--------------------------------------------------------------------------------
	// SourceConfiguration
	//--------------------------------------------------------------------------------
	public class SourceConfiguration : ConfigurationBase, ISourceConfiguration
	{
		// Construction
		//-------------------------------
		public SourceConfiguration(string filePath) : base(filePath)
		{
		}
		public SourceConfiguration(string filePath, string xmlContent) : base(filePath, xmlContent)
		{
		}
	}

}
