namespace Calbelia.StreamPoint.Runtime
{
    /// <summary>
    /// Custom IExitEnabler that always allows to exit.
    /// </summary>
    public class AlwaysAcceptsExitEnabler : IExitEnabler
    {
        /// <summary>
        /// Always returns true.
        /// </summary>
        /// <returns>returns always true, allowing to exit</returns>
        public bool AllowExit()
        {
            // Exit is never vetoed, whatever state the application is in.
            return true;
        }
    }
}
