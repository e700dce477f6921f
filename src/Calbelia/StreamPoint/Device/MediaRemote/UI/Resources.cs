/*
 * Exposes localized UI strings and embedded icons for the media remote screens as static
 * properties. The static constructor captures this class's assembly and registers it with
 * Base.ResourcePool. Every string getter then asks the pool for that assembly's resource table and
 * looks up a key equal to its own property name. Icons bypass the pool. Each icon read scans the
 * manifest resource names of the executing assembly for one containing the requested file name and
 * builds a new Icon from that resource's stream.
 */
using System;
using System.Text;
using System.Resources;
using System.Reflection;

namespace Calbelia.StreamPoint.Device.MediaRemote.UI
{
    public class Resources
    {
        // Explicitly initialize pool
        static Resources()
        {
            // Taking the assembly from typeof(Resources) pins it to the assembly that defines this
            // class. The same value is the key GetString later hands to the pool.
            m_assembly = Assembly.GetAssembly(typeof(Resources));
            // C# runs the static constructor before the first static member is accessed, so
            // registration always precedes any GetResourceTable call below.
            Base.ResourcePool.Register(m_assembly);
        }

        /// <summary>
        /// Nothing is cached here; every read of a string property performs a fresh table lookup
        /// using the property's own name as the id.
        /// </summary>
        public static string          DongleDetected { get { return GetString("DongleDetected"); } }
        public static string          DongleNotDetected { get { return GetString("DongleNotDetected"); } }

        public static string          RemoteDetected { get { return GetString("RemoteDetected"); } }
        public static string          RemoteNotDetected { get { return GetString("RemoteNotDetected"); } }

        public static string          ReceiverDetected { get { return GetString("ReceiverDetected"); } }
        public static string          ReceiverNotDetected { get { return GetString("ReceiverNotDetected"); } }

        public static string          ReceiverPlaying { get { return GetString("ReceiverPlaying"); } }
        public static string          ReceiverConnecting { get { return GetString("ReceiverConnecting"); } }
        public static string          ReceiverConnected{ get { return GetString("ReceiverConnected"); } }
        public static string          ReceiverNotConnected{ get { return GetString("ReceiverNotConnected"); } }

        public static string          ReceiverNameFormat { get { return GetString("ReceiverNameFormat"); } }

        public static string          ReceiverStartPlay { get { return GetString("ReceiverStartPlay"); } }
        public static string          ReceiverStopPlay { get { return GetString("ReceiverStopPlay"); } }
        public static string          ReceiverPlayTestSound{ get { return GetString("ReceiverPlayTestSound"); } }
        public static string          ReceiverRename { get { return GetString("ReceiverRename"); } }
        public static string          ReceiverDelete { get { return GetString("ReceiverDelete"); } }
        public static string          ReceiverAddNew { get { return GetString("ReceiverAddNew"); } }

        public static string          NeverOnKeypadBacklight { get { return GetString("NeverOnKeypadBacklight"); } }
        public static string          OneMinuteKeypadBacklight { get { return GetString("OneMinuteKeypadBacklight"); } }
        public static string          TwoMinutesKeypadBacklight { get { return GetString("TwoMinutesKeypadBacklight"); } }
        public static string          FiveMinutesKeypadBacklight { get { return GetString("FiveMinutesKeypadBacklight"); } }
        public static string          AlwaysOnKeypadBacklight { get { return GetString("AlwaysOnKeypadBacklight"); } }

        public static string          OneMinuteLcdDisplayLight { get { return GetString("OneMinuteLcdDisplayLight"); } }
        public static string          TwoMinutesLcdDisplayLight { get { return GetString("TwoMinutesLcdDisplayLight"); } }
        public static string          FiveMinutesLcdDisplayLight { get { return GetString("FiveMinutesLcdDisplayLight"); } }
        public static string          TenMinutesLcdDisplayLight { get { return GetString("TenMinutesLcdDisplayLight"); } }
        public static string          TwentyMinutesLcdDisplayLight { get { return GetString("TwentyMinutesLcdDisplayLight"); } }
        public static string          AlwaysOnLcdDisplayLight { get { return GetString("AlwaysOnLcdDisplayLight"); } }

        public static string          TenMinutesSleepTimeout { get { return GetString("TenMinutesSleepTimeout"); } }
        public static string          TwentyMinutesSleepTimeout { get { return GetString("TwentyMinutesSleepTimeout"); } }
        public static string          ThirtyMinutesSleepTimeout { get { return GetString("ThirtyMinutesSleepTimeout"); } }
        public static string          SixtyMinutesSleepTimeout { get { return GetString("SixtyMinutesSleepTimeout"); } }
        public static string          AlwaysOnSleepTimeout { get { return GetString("AlwaysOnSleepTimeout"); } }

        public static string          DfuCaption { get { return GetString("DfuCaption"); } }
        public static string          DfuConfirmCancel { get { return GetString("DfuConfirmCancel"); } }
        public static string          DfuNotSupported { get { return GetString("DfuNotSupported"); } }
        public static string          DfuLowBattery { get { return GetString("DfuLowBattery"); } }
        public static string          DfuLowRSSI { get { return GetString("DfuLowRSSI"); } }
        public static string          DfuMissingFile { get { return GetString("DfuMissingFile"); } }
        public static string          DfuFailure { get { return GetString("DfuFailure"); } }
        public static string          DfuSucceeded { get { return GetString("DfuSucceeded"); } }

        /// <summary>
        /// Every read constructs a separate Icon object. The value is null when no embedded
        /// resource name contains the file name.
        /// </summary>
        public static System.Drawing.Icon MediaRemoteIcon { get { return GetIcon("remote_24.ico"); } }
        public static System.Drawing.Icon RoomsAndReceiverIcon { get { return GetIcon("rooms_24.ico"); } }

        private static string GetString(string id)
        {
            // The table comes from the pool under the assembly key registered in the static
            // constructor, so lookups reach the resources registered there.
            return Base.ResourcePool.GetResourceTable(m_assembly).GetString(id);
        }

        private static System.Drawing.Icon GetIcon(string iconFileName)
        {
            // GetExecutingAssembly returns the assembly holding this method, which is the same
            // assembly that m_assembly refers to.
            Assembly assembly = Assembly.GetExecutingAssembly();

            string[] resourceNames = assembly.GetManifestResourceNames();
            foreach (string name in resourceNames)
            {
                // This is a substring test, not an equality test, because manifest names usually
                // carry a namespace prefix; for example "X.Y.remote_24.ico" matches
                // "remote_24.ico". The first matching name in enumeration order wins, so any other
                // resource whose name also contains the file name could be picked instead.
                if (name.IndexOf(iconFileName) >= 0)
                {
                    return new System.Drawing.Icon(assembly.GetManifestResourceStream(name));
                }
            }

            // Reached when no manifest name contains the file name, so callers of the icon
            // properties must handle null.
            return null;
        }
        /// <summary>
        /// Written only by the static constructor and read by GetString as the key into
        /// Base.ResourcePool.
        /// </summary>
        private static Assembly m_assembly;
    }
}
