using System.Windows.Forms;

using Calbelia.StreamPoint.Core;

namespace Calbelia.StreamPoint.Monitor.Device
{
    /// <summary>
    /// Panel of the tree's root: the StreamPoint instance the devices serve, with its sources.
    /// </summary>
    public class RootControl : BaseControl
    {
        private IStreamPoint m_streamPoint;
        private Label m_sourcesLabel = new Label();

        public RootControl(IStreamPoint streamPoint)
        {
            m_streamPoint = streamPoint;
            m_sourcesLabel.Dock = DockStyle.Fill;
            Controls.Add(m_sourcesLabel);
        }

        public override void UpdateUi()
        {
            m_sourcesLabel.Text = "Sources: " + string.Join(", ", m_streamPoint.Sources.Keys)
                + "\r\nPC control mode: " + (m_streamPoint.PCControlModeOn ? "on" : "off");
        }
    }
}
