namespace Calbelia.StreamPoint.Engine.UI
{
    using Calbelia.Resources;
	using System;
    	using System.Reflection;
    using System.Drawing;

    /// <summary>
    /// The <see cref="Resources"/> class contains static resources for 
    /// the Calbelia.StreamPoint.Engine.UI namespace.
    /// </summary>
    /// <remarks>
    /// The Calbelia.StreamPoint.Engine.UI namespace is used by the StreamPoint 
    /// Engine components to access string and graphic resources.
    /// </remarks>
    public class Resources
    {
	 	/// <summary>
	 	/// The table is built once, before first use of any member, from this assembly, so every
	 	/// string lookup draws on the same resources.
	 	/// </summary>
	 	static Resources()
		{
			// Create the resource table...
			//
            m_resourceTable = ResourceTable.Get(Assembly.GetExecutingAssembly());
		}
		
        /// <summary>
        /// Gets the resource string in the current language with the name <b>MoveUp</b>.
        ///
        /// Text associated with the Up arrow button to move a digit up
        ///
        /// <para>String resources are prefixed with the owner's namespace, but this
        /// prefix is removed in the name of the string resource.  Thus the full
        /// name of this string resource is <b>Calbelia.StreamPoint.Engine.UI.MoveUp</b></para>
        /// </summary>           
		public static string MoveUp
		{
			// The lookup name leaves out the namespace prefix; the full resource name is this
			// namespace followed by the name.
			get { return m_resourceTable.GetString("MoveUp"); }
		}
        /// <summary>
        /// Gets the resource string in the current language with the name <b>MoveDown</b>.
        ///
        /// Text associated with the Down arrow button to move a digit down
        ///
        /// <para>String resources are prefixed with the owner's namespace, but this
        /// prefix is removed in the name of the string resource.  Thus the full
        /// name of this string resource is <b>Calbelia.StreamPoint.Engine.UI.MoveDown</b></para>
        /// </summary>           
		public static string MoveDown
		{
			get { return m_resourceTable.GetString("MoveDown"); }
		}
        /// <summary>
        /// Gets the icon resource with the name <b>AboutIcon</b>.
        /// </summary>           
		public static Icon AboutIcon
		{
			get { return GetIcon("about_24.ico"); }
		}
        /// <summary>
        /// Gets the icon resource with the name <b>AdvancedIcon</b>.
        /// </summary>           
		public static Icon AdvancedIcon
		{
			get { return GetIcon("advanced_24.ico"); }
		}
        /// <summary>
        /// Helper to extract icon resources from the owning assembly
        /// </summary>      
		static private Icon GetIcon(string iconFileName)
		{
			// Manifest names carry a namespace and folder prefix, so icons are found by matching
			// the file name anywhere inside the full name.
			string[] names = Assembly.GetExecutingAssembly().GetManifestResourceNames();

			foreach (string resourceName in names)
			{
				// This is a substring match taking the first hit, so a file name contained in
				// another resource's name can return the wrong icon.
				if (resourceName.IndexOf(iconFileName) >= 0)
				{
					return new Icon(Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName));
				}
			}
			// A missing icon gives null rather than an exception, so callers must check before
			// use.
			return null;
		}

		private static IResourceTable m_resourceTable;

	}
}
