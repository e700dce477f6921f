namespace Calbelia.StreamPoint.IO
{
    using System;
    using Calbelia.IO;
    using Calbelia.IO.Hidpp;

    /// <summary>
    /// Bytes of a device's Hot channel.
    /// </summary>
    [Serializable]
    public class DataArgs : EventArgs
    {
        byte[] m_data;

        public DataArgs(byte[] data) {m_data = data;}

        public byte[] Data {get {return m_data;}}
    }

    /// <summary>
    /// A HID++ report of a device.
    /// </summary>
    [Serializable]
    public class ReportArgs : EventArgs
    {
        Report m_report;

        public ReportArgs(Report report) {m_report = report;}

        public Report Report {get {return m_report;}}
    }

    /// <summary>
    /// A Saga packet of a device.
    /// </summary>
    [Serializable]
    public class SagaPacketArgs : EventArgs
    {
        SagaPacket m_packet;

        public SagaPacketArgs(SagaPacket packet) {m_packet = packet;}

        public SagaPacket Packet {get {return m_packet;}}
    }
}
