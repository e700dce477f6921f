/*
 * Immutable, serializable event data that names the changed setting through a Type and carries the
 * new value. The setters pass that value as SelectedMenuId even when it is a contrast or timeout
 * value.
 */
using System;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
    [Serializable]
    public class MediaRemoteDeviceConfigurationEventArgs : EventArgs
    {
        private readonly Type m_type;
        private readonly string m_selectedMenuId;
        
        public MediaRemoteDeviceConfigurationEventArgs(Type type, string selectedMenuId)
        {
            m_type = type;
            m_selectedMenuId = selectedMenuId;
        }

        public Type Type
        {
            get { return m_type; }
        }

        public string SelectedMenuId
        {
            get {return m_selectedMenuId;}
        }
    }
}
