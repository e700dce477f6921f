/*
 * Immutable command record holding a name, a one-byte code, parameter bytes and a sequence string.
 * The shorter constructors chain to the full one and fill the gaps with an empty parameter array
 * and an empty sequence.
 */
using System;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	public sealed class Action : IAction
	{
		public const string NoSequence = "None";

		private string m_name;
		private byte m_code;
		private byte[] m_parameters;
        private string m_sequence;

		private Action()
		{}

        public Action(string name, byte code, byte[] parameters, string sequence)
			: this()
		{
			m_name = name;
			m_code = code;
			m_parameters = parameters;
            m_sequence = sequence;
		}
        
        public Action(string name, byte code, byte[] parameters)
            : this(name, code, parameters, string.Empty)
        { }

		public Action(string name, byte code)
			: this(name, code, new byte[0], string.Empty)
		{ }
   
        public Action(string name, byte code, string sequence) 
			: this(name, code, new byte[0], sequence)
		{ }

		public string Name 
		{
			get { return m_name; }
		}

		public byte Code
		{
			get { return m_code; }
		}

		public byte[] Parameters
		{
			// Returns a fresh copy on each call, so callers can't change the stored bytes through
			// it.
			get { return m_parameters.Clone() as byte[]; }
		}

		public bool IsExecutableOnPC
		{
			// True when the code's high bit is set: 0x80 (128) gives true and 0x7F gives false.
			get { return Code >= 128; }
		}

        public string Sequence
		{
			get { return m_sequence; }
		}
	}
}
