using System;
using System.Globalization;
using Calbelia.StreamPoint.Xml;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	public sealed partial class Component
	{
		/// <summary>
		/// Reads the fast-scroll settings of Device.xml: Acceleration @enabled, and its
		/// GoFastThresholdScrollingTime (milliseconds the user must keep scrolling) and
		/// GoFastThresholdScrollingSpeed (items a second) children. Without the node fast scrolling
		/// is off.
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
			bool enabled = Convert.ToBoolean(acceleration.GetVariable(XmlNodeNames.Attributes.Enabled, false.ToString()));
			double time = Convert.ToDouble(acceleration.SelectSingleNode(XmlNodeNames.Elements.GoFastThresholdScrollingTime).InnerText, format);
			float speed = Convert.ToSingle(acceleration.SelectSingleNode(XmlNodeNames.Elements.GoFastThresholdScrollingSpeed).InnerText, format);
			m_menuAccelerationConfiguration = new MenuAccelerationConfiguration(enabled, TimeSpan.FromMilliseconds(time), speed);
		}
	}
}
