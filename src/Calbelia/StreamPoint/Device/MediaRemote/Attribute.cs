/*
 * Key/value pair with a memory object bound to it at construction. The public constructor takes a
 * string value and also gives that memory object a string resource built from the same text.
 */
using Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects;
namespace Calbelia.StreamPoint.Device.MediaRemote {
	internal class Attribute : IAttribute	{
		private byte		m_key;
		private object		m_value;
        private IAttributeMemoryObject m_memoryObject;

		/// <summary>
		/// Every constructor path, including those of derived classes, runs through here, so
		/// MemoryObject is set before any other field.
		/// </summary>
		protected Attribute() 
		{
            m_memoryObject = new AttributeMemoryObject(this);
		}

		private Attribute(byte key, object val) 
            : this() {

			m_key = key;
			m_value = val;
		}
      
        public Attribute(byte key, string val)
            : this(key, (object) val)
        {
            m_memoryObject.ResourceMemoryObject = new MemoryObjects.StringResourceMemoryObject(val);
        }

		public override string ToString()
		{
			return string.Format("[Attribute: Key=0x{0:X02}, Value={1}]", Key, Value);
		}

		public byte Key
		{
			get { return m_key; }
		}

		public object Value
		{
			get { return m_value; }
		}

        public IAttributeMemoryObject MemoryObject
        {
            get { return m_memoryObject; }
        }
	}
}
