/*
 * Supplies the small data types shared by the StreamPoint device layer. These are a positioned
 * text item and event arguments for device discovery, stop, restart and arrival. They also include
 * two device identifier structs, the DfuException thrown by the DFU response checks, and the
 * MemoryBlock that DFU reads return and DFU writes send. The identifiers and MemoryBlock override
 * equality and hashing so that instances compare by content. Most of these types only store their
 * constructor arguments and expose them read-only.
 */
using System;
using System.Drawing;
using Microsoft.Win32;

using Calbelia.Collections;
using Calbelia.IO;
using Calbelia.IO.Bluetooth;
using Calbelia.Diagnostics;
using Calbelia.Diagnostics.Log;
using Calbelia.Diagnostics.DesignByContract;

namespace Calbelia.StreamPoint.IO
{
   /// <summary>
   /// Immutable pairing of a string with the point where it is placed.
   /// </summary>
   [Serializable]
   public struct TextItem
   {
      public TextItem(Point location, string text)
      {
         m_location = location;
         m_text   = text;
      }

      public Point Location {get {return m_location;}}
      public string Text {get {return m_text;}}

      public override string ToString()
      {
         return string.Format("[TextItem : Text = '{0}', Location = {1}]", Text, m_location.ToString());
      }

      #region "member variables"
      Point  m_location;
      string m_text;
      #endregion
   }
   
   
   [Serializable] 
   public class DeviceDiscoveryDoneArgs : EventArgs
   {
      /// <summary>
      /// This form stores Address.Null as the discovered address.
      /// </summary>
      public DeviceDiscoveryDoneArgs(DeviceDiscoveryStatus status) : this(status, Address.Null) {}

      public DeviceDiscoveryDoneArgs(DeviceDiscoveryStatus status, Address discoveredAddress)
      {
         m_status             = status;
         m_discoveredAddress  = discoveredAddress;
      }

      public DeviceDiscoveryStatus Status {get {return m_status;}}
      public Address DiscoveredAddress {get {return m_discoveredAddress;}}

      #region "member variables"
      DeviceDiscoveryStatus m_status;
      Address m_discoveredAddress    = Address.Null;
      #endregion
   }


   /// <summary>
   /// Connection and running state passed with a device-stopped event.
   /// </summary>
   [Serializable] 
   public class DeviceStoppedArgs : EventArgs
   {
      public DeviceStoppedArgs(bool connected, bool running)
      {
         m_connected    = connected;
         m_running      = running;
      }

      public bool Connected {get {return m_connected;}}
      public bool Running {get {return m_running;}}

      #region "member variables"
      bool m_connected  = false;
      bool m_running    = false;
      #endregion
   }


   /// <summary>
   /// Connection and running state passed with a device-restarted event.
   /// </summary>
   [Serializable] 
   public class DeviceRestartedArgs : EventArgs
   {
      public DeviceRestartedArgs(bool connected, bool running)
      {
         m_connected    = connected;
         m_running      = running;
      }

      public bool Connected {get {return m_connected;}}
      public bool Running {get {return m_running;}}

      #region "member variables"
      bool m_connected  = false;
      bool m_running    = false;
      #endregion
   }


   /// <summary>
   /// Identifies a device by its Bluetooth address; equality, hashing and text all delegate to that
   /// address.
   /// </summary>
   [Serializable]
   public struct BluetoothDeviceId : IDeviceId
   {
      public BluetoothDeviceId(Address address)
      { 
         Log.MethodEntry(address);
         m_address = address;
      }

      #region "overriding object methods"

      public override bool Equals(object obj)
      {
         if(object.ReferenceEquals(this, obj))
         {
            return true;
         }

         if(!(obj is BluetoothDeviceId))
         {
            return false;
         }

         BluetoothDeviceId id = (BluetoothDeviceId) obj;

         return m_address.Equals(id.m_address);
      }


      public override int GetHashCode()
      {
         return m_address.GetHashCode();
      }

      public override string ToString()
      {
         return m_address.ToString();
      }

      #endregion

      public Address Address {get {return m_address;}}

      #region "comparison"
      
      /// <summary>
      /// Like Equals, this ends up comparing the two addresses.
      /// </summary>
      public static bool operator == (BluetoothDeviceId id1, BluetoothDeviceId id2)
      {
         return (object.ReferenceEquals(id1, id2) ||
                 !object.ReferenceEquals(id1, null) && id1.Equals(id2));
      }

      public static bool operator != (BluetoothDeviceId id1, BluetoothDeviceId id2)
      {
         return !(id1 == id2);
      }

      #endregion


      #region "member variables"
      Address m_address;
      #endregion

      [NonSerialized]
      private static Log Log = new Log();
   }


   /// <summary>
   /// Identifies a device by a string. Two ids match when their strings are equal under the
   /// ordinal, case-sensitive comparison that string.Equals performs.
   /// </summary>
   [Serializable]
   public struct StringDeviceId : IDeviceId
   {
      public StringDeviceId(string id)
      { 
         Log.MethodEntry(id);
         m_id = id;
      }

      

      #region "overriding object methods"

      public override bool Equals(object obj)
      {
         if(object.ReferenceEquals(this, obj))
         {
            return true;
         }

         if(!(obj is StringDeviceId))
         {
            return false;
         }

         StringDeviceId id = (StringDeviceId) obj;

         // The other id's ToString returns its stored string, so this compares the two strings
         // directly.
         return m_id.Equals(id.ToString());
      }


      public override int GetHashCode()
      {
         return m_id.GetHashCode();
      }

      public override string ToString()
      {
         return m_id;
      }

      #endregion

      #region "member variables"
      string m_id;
      #endregion

      [NonSerialized]
      private static Log Log = new Log();
   }


   [Serializable] 
   public class NewDeviceArgs : EventArgs
   {
      public NewDeviceArgs(IDevice device) {m_device = device;}

      public IDevice Device {get {return m_device;}}

      #region "member variables"
      IDevice m_device = null;
      #endregion
   }


   /// <summary>
   /// Thrown by the DFU response checks when a frame, checksum, opcode, length or status byte is
   /// wrong. Each public constructor logs its arguments on entry.
   /// </summary>
   [Serializable] 
   public class DfuException : ApplicationException
   {
      public DfuException()
      {
         Log.MethodEntry();
      }

      public DfuException(string message) : base(message)
      {
         Log.MethodEntry(message);
      }

      public DfuException(string message, Exception innerException) : base(message, innerException)
      {
         Log.MethodEntry(message, innerException);
      } 

      /// <summary>
      /// Serialization constructor, used when the exception is deserialized.
      /// </summary>
      protected DfuException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}


      #region "private members"
      [NonSerialized]
      private static Log Log = new Log();
      #endregion

   }


   /// <summary>
   /// A span of device memory: a bank-and-address location with its bytes. The array passed in is
   /// kept by reference, so later changes to it show through Data.
   /// </summary>
   [Serializable]
   public class MemoryBlock
   {
      public MemoryBlock(MemoryLocation memoryLocation, byte[] data)
      {
         m_memoryLocation = memoryLocation;
         m_data = data;
      }

      public MemoryLocation MemoryLocation {get {return m_memoryLocation;}}
      public byte[] Data {get {return m_data;}}

      #region "overriding object methods"

      public override bool Equals(object obj)
      {
         if (object.ReferenceEquals(obj, null))
         {
            return false;
         }

         if (object.ReferenceEquals(this, obj))
         {
            return true;
         }

         // The as cast yields null for any object that is not a MemoryBlock, which is then
         // reported as unequal.
         MemoryBlock other = obj as MemoryBlock;
         if (other == null)
         {
            return false;
         }

         // Locations are compared by value equality, and data is compared by content.
         return object.Equals(other.MemoryLocation, this.MemoryLocation) && ArrayServices.AreEqual(other.Data, Data);
      }


      public override int GetHashCode()
      {
         // The hash depends only on the location, so blocks that compare equal hash alike.
         return object.ReferenceEquals(m_memoryLocation, null) ? 0 : m_memoryLocation.GetHashCode();
      }

      public override string ToString()
      {
         return string.Format("{{MemoryLocation = {0}, Data = {1}}}", MemoryLocation, ArrayServices.ToString(Data));
      }

      #endregion

      #region "member variables"
      MemoryLocation m_memoryLocation;
      byte[]         m_data;
      #endregion
   }


}
