/*
 * Abstract base for view factories that holds an IStreamPoint for subclasses to use.
 */
using System.Windows.Forms;
using System.Xml.XPath;

using Calbelia.StreamPoint.Core;
using Calbelia.Diagnostics.Log;

namespace Calbelia.StreamPoint.Core.UI
{
    ///<summary>
    ///ViewFactory
    ///</summary>
    public abstract class ViewFactory : IViewFactory
    {
        ///<summary>
        ///ViewFactory
        ///</summary>
        protected ViewFactory()
        {
        }

        ///<summary>
        ///ViewFactory
        ///</summary>
        public ViewFactory( IStreamPoint streamPoint )
        {
            // Stored as given with no null check; the parameterless constructor leaves it null.
            m_streamPoint = streamPoint;
        }

        ///<summary>
        ///Make
        ///</summary>
        virtual public ViewBase Make( string viewId )
        {
            // Ignores viewId and returns null, so any id yields null unless a subclass overrides
            // Make.
            return null;
        }

        protected IStreamPoint m_streamPoint;
    }
}
