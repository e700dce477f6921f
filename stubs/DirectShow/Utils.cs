// Stand-in for the DirectShow/DirectX installation query: the GraphBuilder stand-in in this folder
// is the renderer present on this machine, and it plays the part of DirectX 9.0.
using System;

namespace Calbelia.StreamPoint.DirectShow
{
	public sealed class Utils
	{
		private static readonly Version s_version = new Version(9, 0);

		private Utils() {}

		public static Version DirectXVersion { get { return s_version; } }

		/// <summary>True when the installed DirectX plays files through DirectShow (8.0 and later).</summary>
		public static bool IsDirectShowVersion { get { return DirectXVersion >= new Version(8, 0); } }
	}
}
