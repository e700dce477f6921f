/*
 * Shows the monitor's errors in message boxes under one caption; Exception shows the exception's
 * full ToString text, stack trace included.
 */
using System;
using System.Windows.Forms;

namespace Calbelia.StreamPoint.Monitor
{
	/// <summary>
	/// The monitor's message boxes.
	/// </summary>
	public sealed class Display
	{
		private const string Caption = "StreamPoint Monitor";

		private Display()
		{
		}

		public static void Error(string message)
		{
			MessageBox.Show(message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public static void Exception(Exception exception)
		{
			Error(exception.ToString());
		}
	}
}
