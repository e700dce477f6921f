/*
 * Exposes localized strings and tray icons for the engine as static properties. The static
 * constructor loads this assembly's resource table and builds a culture from the value
 * RegistryHelper returns. Each string property then looks up its key in that table under that
 * culture on every access. Icon properties instead search this assembly's embedded manifest
 * resources for a name containing the given .ico file name and build a new Icon from it.
 */
#region using
using System;
using System.Reflection;
using System.Drawing;
using System.Globalization;
using Calbelia.Resources;
using Calbelia.StreamPoint.Base;
#endregion

namespace Calbelia.StreamPoint.Engine
{
    /// <summary>
    /// Data access layer for resources.
    /// </summary>
    public class Resources
    {
        /// <summary>
        /// Both fields are set once by the static constructor and read by GetString, and nothing
        /// reassigns them.
        /// </summary>
        private static IResourceTable m_resourceTable;
        private static CultureInfo currentUiCUlture;

        /// <summary>
        /// Runs once, before the first use of any member, so the culture read here stays in effect
        /// for the rest of the run and a later registry change is not picked up.
        /// </summary>
        static Resources()
        {
            m_resourceTable = ResourceTable.Get(Assembly.GetExecutingAssembly());
            // new CultureInfo throws for a name it does not recognise, which would surface as a
            // TypeInitializationException on the first use of this class.
            currentUiCUlture = new CultureInfo(RegistryHelper.GetCurrentCultureValue());
        }

        public static string CheckForUpdateMenuText
        {
            get { return GetString("CheckForUpdate"); }
        }

        public static string ChangeSettingsMenuText
        {
            get { return GetString("ChangeSettings"); }
        }

        public static string ExitMenuText
        {
            get { return GetString("Exit"); }
        }

        public static string HelpCenterMenuText
        {
            get { return GetString("HelpCenter"); }
        }        

        public static string MonitorMenuText
        {
            get { return GetString("Monitor"); }
        }

        public static string EnterPCControlModeMenuText
        {
            get { return GetString("EnterPCControlMode"); }
        }

        public static string ExitPCControlModeMenuText
        {
            get { return GetString("ExitPCControlMode"); }
        }

        public static string AboutStreamPointMenuText
        {
            get { return GetString("AboutStreamPoint"); }
        }

        public static string DefaultNewRoomName
        {
            get { return GetString("DefaultNewRoomName"); }
        }

        public static string ExitConfirmationMessage
        {
            get { return GetString("ExitConfirmationMessage"); }
        }

        public static string FatalError
        {
            get { return GetString("FatalError"); }
        }

        public static string RecoveryMessage
        {
            get { return GetString("RecoveryMessage"); }
        }

        /// <summary>
        /// Each icon property scans the resources again and returns a fresh Icon on every access,
        /// so the caller owns the returned object.
        /// </summary>
        public static Icon NotConnectedNormalIcon
        {
            get { return GetIcon("idle_normal.ico"); }
        }

        public static Icon NotConnectedAggregatingIcon
        {
            get { return GetIcon("idle_updating.ico"); }
        }

        public static Icon ConnectedNormalIcon
        {
            get { return GetIcon("connected_normal.ico"); }
        }

        public static Icon ConnectedAggregatingIcon
        {
            get { return GetIcon("connected_updating.ico"); }
        }

        public static Icon ConnectedBatteryIcon
        {
            get { return GetIcon("connected_battery.ico"); }
        }

        public static Icon StreamingNormalIcon
        {
            get { return GetIcon("streaming_normal.ico"); }
        }

        public static Icon StreamingAggregatingIcon
        {
            get { return GetIcon("streaming_updating.ico"); }
        }

        public static Icon StreamingBatteryIcon
        {
            get { return GetIcon("streaming_battery.ico"); }
        }

        public static string DefaultToolTip
        {
            get { return GetString("DefaultToolTip"); }
        }

        public static string MusicAggregationTooltip
        {
            get { return GetString("MusicAggregationTooltip"); }
        }

        public static string MediaRemoteStatusTooltip
        {
            get { return GetString("MediaRemoteStatusTooltip"); }
        }        

        public static string MusicReceiverStatusTooltip
        {
            get { return GetString("MusicReceiverStatusTooltip"); }
        }       
        
        public static string MediaRemoteBatteryStatusTooltip
        {
            get { return GetString("MediaRemoteBatteryStatusTooltip"); }
        }       

        public static string MusicStreamingTooltip
        {
            get { return GetString("MusicStreamingTooltip"); }
        }

        /// <summary>
        /// Looks up the key with the culture captured at start-up rather than the thread's current
        /// UI culture.
        /// </summary>
        private static string GetString(string id)
        {
            return m_resourceTable.GetString(id, currentUiCUlture);
        }

        /// <summary>
        /// Matches by substring, not suffix, so "idle_normal.ico" matches any manifest name that
        /// contains it. The first hit in manifest order is used, and null is returned when no name
        /// contains the text.
        /// </summary>
        private static Icon GetIcon(string iconFileName)
        {
            string[] resNames = Assembly.GetExecutingAssembly().GetManifestResourceNames();
            foreach (string resName in resNames)
            {

                if (resName.IndexOf(iconFileName) >= 0)
                {
                    Icon targetIcon = new Icon(Assembly.GetExecutingAssembly().GetManifestResourceStream(resName));
                    return targetIcon;
                }
            }
            return null;
        }
    }
}
