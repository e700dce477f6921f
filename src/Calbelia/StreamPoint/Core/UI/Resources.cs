namespace Calbelia.StreamPoint.Core.UI
{
    using System.Reflection;
    using Calbelia.Resources;

    /// <summary>
    /// The strings of the Calbelia.StreamPoint.Core.UI namespace that the dialogs and the tray
    /// share (Resources.resx beside this file).
    /// </summary>
    public class Resources
    {
        static Resources()
        {
            m_resourceTable = ResourceTable.Get(Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// Caption of the program's message boxes and dialogs.
        /// </summary>
        public static string MessageBoxCaption
        {
            get { return m_resourceTable.GetString("MessageBoxCaption"); }
        }

        /// <summary>
        /// Message shown when the help file cannot be opened.
        /// </summary>
        public static string HelpFileAccessError
        {
            get { return m_resourceTable.GetString("HelpFileAccessError"); }
        }

        /// <summary>
        /// Message shown when the updater program cannot be started.
        /// </summary>
        public static string CalbeliaUpdaterFileAccessError
        {
            get { return m_resourceTable.GetString("CalbeliaUpdaterFileAccessError"); }
        }

        private static IResourceTable m_resourceTable;
    }
}
