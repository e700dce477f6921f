using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Calbelia.Diagnostics.Log;

namespace Calbelia.StreamPoint.Core.UI
{
    /// <summary>
    /// Base of every wizard and settings page: a user control with a help provider on the
    /// product's help file, and the dialog entry (StreamPoint.xml) that the page was made for.
    /// </summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class ViewBase : UserControl, IView
    {
        [NonSerialized]
        private static Log Log = new Log();

        private const string HelpFileName = "StreamPoint.chm";

        protected System.Windows.Forms.HelpProvider helpProvider;
        protected IDialogInfo m_dialogInfo;

        public ViewBase()
        {
            helpProvider = new System.Windows.Forms.HelpProvider();
            helpProvider.HelpNamespace = GetHelpFileAbsolutePath();
        }

        /// <summary>
        /// The help file beside the program.
        /// </summary>
        public static string GetHelpFileAbsolutePath()
        {
            return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), HelpFileName);
        }

        /// <summary>
        /// The dialog entry that the coordinator made this view for; its Configured flag is saved
        /// with the configuration.
        /// </summary>
        [Browsable(false)]
        public IDialogInfo DialogInfo
        {
            get { return m_dialogInfo; }
            set { m_dialogInfo = value; }
        }

        public virtual void OnEnter()
        {
        }

        public virtual void OnLeave()
        {
        }

        public virtual void OnAbort()
        {
        }

        public virtual void OnHelp()
        {
            ShowHelp();
        }

        /// <summary>
        /// Opens the help file on this view's keyword, or on its contents when it has none.
        /// </summary>
        public virtual void ShowHelp()
        {
            try
            {
                string keyword = helpProvider.GetHelpKeyword(this);
                if (keyword == null || keyword.Length == 0)
                    Help.ShowHelp(this, GetHelpFileAbsolutePath(), HelpNavigator.TableOfContents);
                else
                    Help.ShowHelp(this, GetHelpFileAbsolutePath(), helpProvider.GetHelpNavigator(this), keyword);
            }
            catch (Exception e)
            {
                Log.Error(e);
                MessageBox.Show(Resources.HelpFileAccessError, Resources.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && helpProvider != null)
                helpProvider.Dispose();
            base.Dispose(disposing);
        }
    }
}
