/*
 * Holds a serializable USB vendor id and product id pair, set only by the constructor and printed
 * in a fixed text form.
 */
using System;

namespace Calbelia.IO.Usb
{
	/// <summary>
	/// A USB vendor id and product id.
	/// </summary>
	[Serializable]
	public struct VidPid
	{
		private int m_vendorId;
		private int m_productId;

		public VidPid(int vendorId, int productId)
		{
			m_vendorId = vendorId;
			m_productId = productId;
		}

		public int VendorId
		{
			get { return m_vendorId; }
		}

		public int ProductId
		{
			get { return m_productId; }
		}

		public override string ToString()
		{
			// X4 pads each id to at least four uppercase hex digits: ids 0x1A2B and 0x3C print as
			// VID_1A2B&PID_003C.
			return string.Format("VID_{0:X4}&PID_{1:X4}", m_vendorId, m_productId);
		}
	}
}
