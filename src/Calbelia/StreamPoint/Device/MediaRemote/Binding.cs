/*
 * Pairs a hardware event byte with an array of actions and creates a memory object for the pair on
 * construction. ToString renders the event and every action code and parameter in hex.
 */
using System;
using System.Text;
using Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	internal sealed class Binding : IBinding
	{
        private byte m_hardwareEvent;
        private IAction[] m_actions;
        private IBindingMemoryObject m_memoryObject;

		private Binding()
		{
		    m_memoryObject = new BindingMemoryObject(this);
		}

        public Binding(byte hardwareEvent, IAction[] actions)
			: this()
		{
			m_hardwareEvent = hardwareEvent;
			m_actions = actions;
		}
		
		public override string ToString()
		{
    		StringBuilder text = new StringBuilder();

            // For event 0x05 with one action of code 0x81 and parameter 0x01, this yields
            // "[Binding: HardwareEvent=0x05, [Action: 0x81, 0x01]]".
            text.AppendFormat("[Binding: HardwareEvent=0x{0:X02}", HardwareEvent);

            foreach(IAction action in Actions)
			{
                text.AppendFormat(", [Action: 0x{0:X02}", action.Code);

				foreach(byte parameter in action.Parameters)
				{
					text.AppendFormat(", 0x{0:X02}", parameter);
				}

                text.Append("]");
			}

            text.Append("]");

			return text.ToString();
		}

        public byte HardwareEvent { get { return m_hardwareEvent; } }

        /// <summary>
        /// Returns the stored array itself, not a copy.
        /// </summary>
        public IAction[] Actions { get { return m_actions; } }

        public IBindingMemoryObject MemoryObject { get { return m_memoryObject; } }
    }
}
