/*
 * Base for plug-ins: keeps an IStreamPoint reference and offers empty virtual open, close and
 * execute hooks to override.
 */
namespace Calbelia.StreamPoint.Core
{
    public abstract class BasePluggable
    {
        protected IStreamPoint m_streamPointInstance;


        /// <summary>
        /// Leaves m_streamPointInstance null for derived classes to set.
        /// </summary>
        protected BasePluggable()
        {
        }

        public BasePluggable(IStreamPoint streamPointInstance)
        {
            m_streamPointInstance = streamPointInstance;
        }

        public virtual void OnOpening() { }
        public virtual void OnOpened() { }
        public virtual void OnClosing() { }
        public virtual void OnClosed() { }
        public virtual void OnExecute(params object[] args) { }
    }
}
