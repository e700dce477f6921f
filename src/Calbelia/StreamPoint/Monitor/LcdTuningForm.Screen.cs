using System.Drawing;

using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Device.Core;
using Calbelia.StreamPoint.Device.MediaRemote;
using Calbelia.StreamPoint.IO.Atlanta;

namespace Calbelia.StreamPoint.Monitor
{
    internal partial class LcdTuningForm
    {
        /// <summary>
        /// The screen's size is the remote's, as its capabilities report it.
        /// </summary>
        public LcdTuningForm(IStreamPoint streamPoint, IDevice device) : base(streamPoint, device)
        {
            InitializeComponent();
            DeviceCapabilities capabilities = ((IMediaRemoteDevice)device).DeviceCapabilities;
            m_lcdResolution = new Size(capabilities.ScreenWidth, capabilities.ScreenHeight);
        }

        /// <summary>
        /// The block of the bitmap whose top left pixel is (x, y): one byte a pixel column, the
        /// top pixel in the lowest two bits, each pixel the index of its colour in m_bitmapColors.
        /// </summary>
        private byte[] GetBitmapData(Bitmap bitmap, int x, int y)
        {
            byte[] data = new byte[ImageBlockSize.Width * ImageBlockSize.Height * BitCountPerPixel / BitCountPerByte];
            for (int column = 0; column < ImageBlockSize.Width; column++)
            {
                for (int row = 0; row < ImageBlockSize.Height; row++)
                {
                    Color color = bitmap.GetPixel(x + column, y + row);
                    int shade = m_bitmapColors.IndexOf(Color.FromArgb(color.R, color.G, color.B));
                    data[column] |= (byte)(shade << (row * BitCountPerPixel));
                }
            }
            return data;
        }
    }
}
