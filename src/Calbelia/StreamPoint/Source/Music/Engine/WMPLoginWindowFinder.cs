/*
 * Finds a standard Windows dialog, class #32770, whose caption matches a resource regular
 * expression.
 */
using Calbelia.StreamPoint.Runtime;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
    public class WMPLoginWindowFinder : WindowFinder
    {
        public WMPLoginWindowFinder() :
            base(@"#32770", Resources.WmpLoginWindowCaptionRegex)
        {
        }
    }
}
