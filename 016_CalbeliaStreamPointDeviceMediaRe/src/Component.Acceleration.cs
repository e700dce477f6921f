using System;
using System.Globalization;
using Calbelia.StreamPoint.Xml;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	public sealed partial class Component
	{
		/// <summary>
		/// Reads the fast-scroll settings of Device.xml: Acceleration @enabled, @goFastScrollingTime
		/// (milliseconds the user must scroll) and @goFastScrollingSpeed (items a second), and the
		/// item-jump function of its Function child (@c0, @c1, @c1Max). Without the node fast
		/// scrolling is off and the default function stays.
		/// </summary>
		private void InitAcceleration()
		{
			XmlVarNode acceleration = m_configuration.Acceleration;
			if (acceleration == null)
			{
				m_menuAccelerationConfiguration = new MenuAccelerationConfiguration(false, TimeSpan.Zero, 0F);
				return;
			}

			NumberFormatInfo format = CultureInfo.InvariantCulture.NumberFormat;
			m_menuAccelerationConfiguration = new MenuAccelerationConfiguration(
				Convert.ToBoolean(acceleration.GetVariable("@enabled", "false")),
				TimeSpan.FromMilliseconds(Convert.ToDouble(acceleration.GetVariable("@goFastScrollingTime", "0"), format)),
				Convert.ToSingle(acceleration.GetVariable("@goFastScrollingSpeed", "0"), format));

			XmlVarNode function = acceleration.SelectSingleNode("Function");
			if (function != null)
			{
				m_menuAccelerationFunction = new MenuAccelerationFunction(
					Convert.ToSingle(function.GetVariable("@c0"), format),
					Convert.ToSingle(function.GetVariable("@c1"), format),
					Convert.ToSingle(function.GetVariable("@c1Max"), format));
			}
		}
	}
}
