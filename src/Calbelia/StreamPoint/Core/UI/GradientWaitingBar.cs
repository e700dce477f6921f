using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Calbelia.StreamPoint.Core.UI
{
    /// <summary>
    /// A busy indicator: while Enabled, a band shaded from GradientColor1 to GradientColor2 runs
    /// across the bar, Speed pixels every Interval milliseconds. Disabled, the bar shows only its
    /// BackColor.
    /// </summary>
    [ToolboxItem(true)]
    public class GradientWaitingBar : Control
    {
        private Timer m_timer = new Timer();
        private Color m_gradientColor1 = Color.White;
        private Color m_gradientColor2 = Color.Blue;
        private int m_speed = 1;
        private int m_position;

        public GradientWaitingBar()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
            m_timer.Interval = 50;
            m_timer.Tick += new EventHandler(OnTick);
        }

        public Color GradientColor1
        {
            get { return m_gradientColor1; }
            set { m_gradientColor1 = value; Invalidate(); }
        }

        public Color GradientColor2
        {
            get { return m_gradientColor2; }
            set { m_gradientColor2 = value; Invalidate(); }
        }

        /// <summary>
        /// Milliseconds between two steps.
        /// </summary>
        public int Interval
        {
            get { return m_timer.Interval; }
            set { m_timer.Interval = value; }
        }

        /// <summary>
        /// Pixels the band moves at each step.
        /// </summary>
        public int Speed
        {
            get { return m_speed; }
            set { m_speed = value; }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            m_position = 0;
            m_timer.Enabled = Enabled && !DesignMode;
            Invalidate();
        }

        private void OnTick(object sender, EventArgs e)
        {
            m_position += m_speed;
            if (m_position >= 2 * Width)
                m_position = 0;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            using (Brush back = new SolidBrush(BackColor))
                e.Graphics.FillRectangle(back, ClientRectangle);

            if (!Enabled || Width <= 0 || Height <= 0)
                return;

            // The band is as wide as the bar, enters on the left and leaves on the right.
            Rectangle band = new Rectangle(m_position - Width, 0, Width, Height);
            using (LinearGradientBrush brush = new LinearGradientBrush(band, m_gradientColor1, m_gradientColor2, LinearGradientMode.Horizontal))
            {
                brush.SetBlendTriangularShape(0.5f);
                e.Graphics.FillRectangle(brush, Rectangle.Intersect(band, ClientRectangle));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
