// Stand-in for the Windows input queue (user32 SendInput), which Mono lacks: the keystroke
// commands' keys are recorded in the order they are asked to be sent, instead of being typed.
using System.Collections;
using static Calbelia.Win32.Constants;

namespace Calbelia.StreamPoint.Win32
{
	public sealed class SendInput
	{
		private static ArrayList m_sentKeys = new ArrayList();

		private SendInput() {}

		/// <summary>Presses and releases the key.</summary>
		public static void Execute(VirtualKey key)
		{
			lock (m_sentKeys)
			{
				m_sentKeys.Add(key);
			}
		}

		/// <summary>The keys sent so far, oldest first.</summary>
		public static VirtualKey[] SentKeys
		{
			get
			{
				lock (m_sentKeys)
				{
					return (VirtualKey[])m_sentKeys.ToArray(typeof(VirtualKey));
				}
			}
		}
	}
}
