using System;

namespace Calbelia
{
	/// <summary>Event arguments carrying a bool.</summary>
	[Serializable]
	public class BoolArgs : EventArgs
	{
		private bool m_value;

		public BoolArgs(bool value)
		{
			m_value = value;
		}

		public bool Value { get { return m_value; } }
	}

	/// <summary>Event arguments carrying an int.</summary>
	[Serializable]
	public class Int32Args : EventArgs
	{
		private int m_value;

		public Int32Args(int value)
		{
			m_value = value;
		}

		public int Value { get { return m_value; } }
	}
}
