/*
 * Builds, sends and decodes the request and response messages of the Saga device protocol. Each
 * command class pairs a static BeginRequest with a static EndRequest. BeginRequest wraps a command
 * byte and its arguments in a SagaRequest and hands it to ISagaDevice.Send. EndRequest takes that
 * same request object and reads its response, then returns the raw payload, parses it into a
 * result object, or only validates it. DFU commands use DfuSagaRequest, which frames an opcode and
 * data with a big-endian length and a 16-bit checksum; their EndRequest methods recheck that frame
 * and then the opcode, length and status byte, throwing DfuException on any mismatch. The other
 * classes hold byte value limits, the LCD mode byte encoding and event argument wrappers for
 * incoming packets.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using Microsoft.Win32;
using Calbelia.Collections;
using Calbelia.IO;
using Calbelia.Diagnostics;
using Calbelia.Diagnostics.Log;
using Calbelia.Diagnostics.DesignByContract;

namespace Calbelia.StreamPoint.IO.Atlanta
{
   /// <summary>
   /// Parsed reply to the DeviceCapabilities command: versions, identifier, screen geometry, power,
   /// radio, firmware and DFU state. A per-user registry key can override some of these values.
   /// </summary>
   [Serializable] 
   public class DeviceCapabilities
   {

      #region "request static methods"
      /// <summary>
      /// Sends a request with no argument bytes; the returned request is the handle to pass to
      /// EndRequest.
      /// </summary>
      public static ISagaRequest BeginRequest(ISagaDevice device)
      {
         SagaRequest request = new SagaRequest((byte) RequestCommand.DeviceCapabilities);
         device.Send(request);
         return request;
      }

      public static DeviceCapabilities EndRequest(ISagaRequest request)
      {
         // The whole response payload goes to the parsing constructor, so any change to the layout
         // is made there.
         return new DeviceCapabilities((byte[]) request.GetResponse());
      }
      #endregion


      /// <summary>
      /// Sentinel RSSI value. It is also the field's initial value, and IsRssiLevelValid compares
      /// against it.
      /// </summary>
      public const int InvalidRssiLevel = 30;

      /// <summary>
      /// Reads the payload strictly in order with one running index; two-byte fields are
      /// big-endian. Example: screen width bytes 0x01 0x40 give (1 &lt;&lt; 8) + 64 = 320.
      /// </summary>
      public DeviceCapabilities(byte[] payload)
      {
         int index = 0;

         m_majorVersion = Convert.ToInt32(payload[index++]);
         m_minorVersion = Convert.ToInt32(payload[index++]);

         // The identifier is ASCII ending at the first 0x00 byte. The scan leaves index one past
         // that terminator, so the length passed excludes it. Example: 'A', 'B', 0x00 starting at
         // index 2 leave index at 5, and the length is 5 - 2 - 1 = 2.
         int startIndex = index;
         while (payload[index++] != 0x00);
         m_deviceIdentifier = Encoding.ASCII.GetString(payload, startIndex, index - startIndex - 1);
 
         m_screenWidth = (payload[index++] << 8) + payload[index++];
         m_screenHeight = (payload[index++] << 8) + payload[index++];
         m_screenDepth = payload[index++];
         m_batteryLevel = payload[index++];
         m_isCharging = (payload[index++] != 0x00);
         m_isDocked = (payload[index++] != 0x00);
         // The byte is reinterpreted as signed, so 0xF6 becomes -10 and any value from 0x80 upward
         // is negative.
         m_rssiLevel = (sbyte) payload[index++];
         // Major and minor come from one byte each and the build from the next two bytes,
         // big-endian. C# evaluates arguments left to right, which keeps the index order correct.
         m_fwVersion = new Version(payload[index++], payload[index++], (payload[index++] << 8) + payload[index++]);
         m_hwVersion = payload[index++];
         m_dfuMode = (payload[index++] != 0x00);
         // The last field is read without advancing the index; no later bytes are consumed.
         m_dfuVersion = payload[index];

         // Read these values from the registry if we're in DFU/PC_Control_Mode
         RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(@"Software\Calbelia\StreamPoint\CurrentVersion\DfuTest\");
         // Overrides apply only when the key exists and PcControlMode converts to true. Each of
         // the four values is replaced only if it is present. DfuVersion, RssiLevel and
         // BatteryLevel are unboxed straight to int, so they need to be stored as 32-bit DWORD
         // values for the cast to succeed.
         if (registryKey != null)
         {
            object regObject = registryKey.GetValue("PcControlMode");
            if ((regObject != null) && Convert.ToBoolean(regObject))
            {
               regObject = registryKey.GetValue("DfuMode");
               if (regObject != null) {m_dfuMode = Convert.ToBoolean(regObject);}

               regObject = registryKey.GetValue("DfuVersion");
               if (regObject != null) {m_dfuVersion = (int) regObject;}

               regObject = registryKey.GetValue("RssiLevel");
               if (regObject != null) {m_rssiLevel = (int) regObject;}

               regObject = registryKey.GetValue("BatteryLevel");
               if (regObject != null) {m_batteryLevel = (int) regObject;}
            }
         }

         // Make sure batteryLevel is valid.
         Assert.InRange(m_batteryLevel, "batteryLevel", 0, 4);
      }

      /// <summary>
      /// One-line debug description of every parsed field.
      /// </summary>
      public override string ToString()
      {
         return String.Format("[DeviceCapabilities: Version={0:02}.{1:02}, DeviceId={2}, ScreenSize=({3}, {4}), ScreenDepth={5}, BatteryLevel={6}, IsCharging={7}, IsDocked={8}, RssiLevel={9}, FWVersion={10}, HWVersion={11},  DFUMode={12}, DFUVersion={13}]",
                              MajorVersion, MinorVersion, DeviceIdentifier, ScreenWidth, ScreenHeight, ScreenDepth,
                              BatteryLevel, IsCharging, IsDocked, RssiLevel, FwVersion, HwVersion, DfuMode, DfuVersion);
      }

      public int MajorVersion {get {return m_majorVersion;}}
      public int MinorVersion {get {return m_minorVersion;}}
      public string DeviceIdentifier {get {return m_deviceIdentifier;}}
      public int ScreenWidth {get {return m_screenWidth;}}
      public int ScreenHeight {get {return m_screenHeight;}}
      public int ScreenDepth {get {return m_screenDepth;}}
      public int BatteryLevel {get {return m_batteryLevel;}}
      public bool IsCharging {get {return m_isCharging;}}
      public int RssiLevel {get {return m_rssiLevel;}}
      /// <summary>
      /// False only when the reading equals 30, whether that came from the device byte or from the
      /// registry override.
      /// </summary>
      public bool IsRssiLevelValid {get {return RssiLevel != InvalidRssiLevel;}}
      public Version FwVersion {get {return m_fwVersion;}}
      public int HwVersion {get {return m_hwVersion;}}
      public bool DfuMode {get {return m_dfuMode;}}
      public int DfuVersion {get {return m_dfuVersion;}}
      /// <summary>
      /// The only settable property; every other value is fixed once the constructor has run.
      /// </summary>
      public bool IsDocked {get {return m_isDocked;}
                            set {m_isDocked = value;}}
 
      #region "member variables"
      /// <summary>
      /// A constructor that completes overwrites each of these initial values, because every field
      /// is read from the payload.
      /// </summary>
      int     m_majorVersion = 0;
      int     m_minorVersion = 0;
      string  m_deviceIdentifier = "";
      int     m_screenWidth = 0;
      int     m_screenHeight = 0;
      int     m_screenDepth = 0;
      int     m_batteryLevel = 0;
      bool    m_isCharging = false;
      bool    m_isDocked = false;
      int     m_rssiLevel = InvalidRssiLevel;
      Version m_fwVersion = null;
      int     m_hwVersion = 0;
      bool    m_dfuMode = false;
      int     m_dfuVersion = 0;
      #endregion

   }


   /// <summary>
   /// Erases the device chip over the DFU channel; the reply carries one status byte that must be
   /// 1.
   /// </summary>
   [Serializable] 
   public class DfuChipErase
   {
      public static ISagaRequest BeginRequest(ISagaDevice device)
      {
         DfuSagaRequest request;
         // With no data, the framed packet is just the opcode, the checksum and a zero length.
         request = new DfuSagaRequest((byte) ExtendedCommand.ChipEraseRequest);
         
         device.Send(request);
         return request;
      }

      public static void EndRequest(ISagaRequest request)
      {
         SagaPacket response = request.GetResponse();
         // Reports failure by throwing DfuException rather than by returning a status; a normal
         // return means the erase was reported successful.
         CheckResponseValid(response);
      }

      /// <summary>
      /// The checks run in order: generic frame and checksum first, then the opcode at index 0,
      /// then a total length of 6 (five header bytes plus one status byte), then the status at
      /// index 5.
      /// </summary>
      private static void CheckResponseValid(SagaPacket sagaPacket)
      {
         DfuSagaRequest.CheckResponseValid(sagaPacket);

         Require.AreEqual((byte) ExtendedCommand.ChipEraseResponse, sagaPacket[0],
                          "Invalid Response", typeof (DfuException));
         Require.AreEqual(6, sagaPacket.Length, "Invalid Length", typeof (DfuException));
         Require.AreEqual((byte) 1, sagaPacket[5], "Chip erasure failed", typeof (DfuException));
      }
   }


   /// <summary>
   /// Reads up to 255 bytes from a banked memory location in DFU mode and returns them as a
   /// MemoryBlock.
   /// </summary>
   [Serializable] 
   public class DfuReadBlock
   {
      public static ISagaRequest BeginRequest(ISagaDevice device, MemoryLocation memoryLocation, int length)
      {
         DfuSagaRequest request = BuildDfuSagaRequest(memoryLocation, length);
         
         device.Send(request);
         return request;
      }

      /// <summary>
      /// Response layout after the 5-byte frame header: bank at 5, big-endian address offset at 6
      /// and 7, data length at 8, and data from 9. Example: bytes 0x02 0x01 0x00 0x04 give bank 2,
      /// offset 0x0100 = 256, and four data bytes copied from index 9.
      /// </summary>
      public static MemoryBlock EndRequest(ISagaRequest request)
      {
         SagaPacket response = request.GetResponse();
         CheckResponseValid(response);

         byte   bank          = response[5];
         int    addressOffset = (response[6] << 8) + response[7];
         int    dataLength    = response[8];
         byte[] data          = new byte[dataLength];

         // CheckResponseValid has already ensured that the packet is exactly 9 + dataLength bytes
         // long, so this copy stays in bounds.
         Array.Copy((byte[]) response, 9, data, 0, data.Length);

         MemoryBlock memoryBlock = new MemoryBlock(new MemoryLocation(bank, addressOffset), data);
         return memoryBlock;
      }
      
      /// <summary>
      /// Public so the packet can be built without sending it. The payload is the bank, the address
      /// high and low bytes, then the length. Convert.ToByte throws OverflowException for a length
      /// outside 0 to 255.
      /// </summary>
      public static DfuSagaRequest BuildDfuSagaRequest(MemoryLocation memoryLocation, int length)
      {
         byte[] payload = new byte[4];

         payload[0] = memoryLocation.Bank;
         payload[1] = memoryLocation.AddressMsb;
         payload[2] = memoryLocation.AddressLsb;
         payload[3] = Convert.ToByte(length);

         return new DfuSagaRequest((byte) ExtendedCommand.DfuReadBlockRequest, payload);
      }
      
      private static void CheckResponseValid(SagaPacket sagaPacket)
      {
         DfuSagaRequest.CheckResponseValid(sagaPacket);

         Require.AreEqual((byte) ExtendedCommand.DfuReadBlockResponse, sagaPacket[0],
                          "Invalid Response", typeof (DfuException));
         // This minimum of 9 bytes protects the read of index 8, both in the next check and in
         // EndRequest.
         Require.IsTrue(sagaPacket.Length >= 9, "length must be > 8", typeof (DfuException));
         Require.AreEqual(sagaPacket.Length, 9 + sagaPacket[8], "Invalid data length", typeof (DfuException));
      }
   }


   /// <summary>
   /// Sets or clears the device's firmware-valid flag; the one argument byte is 1 for true and 0
   /// for false.
   /// </summary>
   [Serializable] 
   public class DfuSetFwValidFlag
   {
      public static ISagaRequest BeginRequest(ISagaDevice device, bool fwValid)
      {
         DfuSagaRequest request;
         request = new DfuSagaRequest((byte) ExtendedCommand.SetFwValidFlagRequest,
                                      (byte)(fwValid ? 1 : 0));
         
         device.Send(request);
         return request;
      }

      public static void EndRequest(ISagaRequest request)
      {
         SagaPacket response = request.GetResponse();
         CheckResponseValid(response);
      }

      private static void CheckResponseValid(SagaPacket sagaPacket)
      {
         DfuSagaRequest.CheckResponseValid(sagaPacket);

         Require.AreEqual((byte) ExtendedCommand.SetFwValidFlagResponse, sagaPacket[0],
                          "Invalid Response", typeof (DfuException));
         Require.AreEqual(6, sagaPacket.Length, "Invalid Length", typeof (DfuException));
         // Any status other than 1 raises DfuException with this message.
         Require.AreEqual((byte) 1, sagaPacket[5], "Set FW valid flag failed", typeof (DfuException));
      }
   }

   
   /// <summary>
   /// Writes one MemoryBlock to device memory through DFU and checks the one-byte status reply.
   /// </summary>
   [Serializable] 
   public class DfuWriteBlock
   {
      public static ISagaRequest BeginRequest(ISagaDevice device, MemoryBlock memoryBlock)
      {
         DfuSagaRequest request = BuildDfuSagaRequest(memoryBlock);
         
         device.Send(request);
         return request;
      }

      public static void EndRequest(ISagaRequest request)
      {
         SagaPacket response = request.GetResponse();
         CheckResponseValid(response);
      }

      /// <summary>
      /// Same header as the read request, with the block's bytes appended: bank, address high,
      /// address low, data length, then the data. A block longer than 255 bytes makes
      /// Convert.ToByte throw OverflowException before anything is sent.
      /// </summary>
      public static DfuSagaRequest BuildDfuSagaRequest(MemoryBlock memoryBlock)
      {
         byte[] payload = new byte[4 + memoryBlock.Data.Length];
         payload[0] = memoryBlock.MemoryLocation.Bank;
         payload[1] = memoryBlock.MemoryLocation.AddressMsb;
         payload[2] = memoryBlock.MemoryLocation.AddressLsb;
         payload[3] = Convert.ToByte(memoryBlock.Data.Length);
         Array.Copy(memoryBlock.Data, 0, payload, 4, memoryBlock.Data.Length);

         return new DfuSagaRequest((byte) ExtendedCommand.DfuWriteBlockRequest, payload);
      }

      private static void CheckResponseValid(SagaPacket sagaPacket)
      {
         DfuSagaRequest.CheckResponseValid(sagaPacket);

         Require.AreEqual((byte) ExtendedCommand.DfuWriteBlockResponse, sagaPacket[0],
                          "Invalid Response", typeof (DfuException));
         Require.AreEqual(6, sagaPacket.Length, "Invalid Length", typeof (DfuException));
         Require.AreEqual((byte) 1, sagaPacket[5], "Dfu write block failed", typeof (DfuException));
      }
   }


   /// <summary>
   /// Reads a global parameter by id and returns the reply unparsed. The id must fit in one byte,
   /// or Convert.ToByte throws OverflowException.
   /// </summary>
   [Serializable] 
   public class GlobalParameter
   {
      #region "request static methods"
      public static ISagaRequest BeginRequest(ISagaDevice device, int parameterId)
      {
         SagaRequest request = new SagaRequest((byte) RequestCommand.ReadPdGlobalParameter, Convert.ToByte(parameterId));
         device.Send(request);
         return request;
      }

      public static byte[] EndRequest(ISagaRequest request)
      {
         return (byte[]) request.GetResponse();
      }

      #endregion
   }


   /// <summary>
   /// Limits for a volume level byte: 0x00 to 0x40 (64).
   /// </summary>
   public class Volume
   {
      public const byte MinLevel = 0x00;
      public const byte MaxLevel = 0x40;
   }


   /// <summary>
   /// Limits for a duration byte: 0x00 to 0x80 (128).
   /// </summary>
   public class Duration
   {
      public const byte MinLevel = 0x00;
      public const byte MaxLevel = 0x80;
   }


   /// <summary>
   /// Limits for a seconds field: 0x00 to 0x3B, which is 0 to 59.
   /// </summary>
   public class PositionTimeSeconds
   {
      public const byte MinLevel = 0x00;
      public const byte MaxLevel = 0x3B;
   }

   
   /// <summary>
   /// Converts between an LCD mode byte in the range 0x90 to 0x97 and its two parts. The pulse
   /// write modulation sits in the low two bits and the frame rate control in bit 2.
   /// </summary>
   public class LcdMode
   {
       public LcdMode(PulseWriteModulation pwm, FrameRateControl frc)
       {
          m_pulseWriteModulation = pwm;
          m_frameRateControl = frc;
       }

       public LcdMode(byte mode)
       {
          // Make sure the passed in value is what we expect.
          Assert.InRange(mode, "mode", MinByteValue, MaxByteValue);

          // The bit pattern 01 is mapped to NineGrayLevels by name; the patterns 00, 10 and 11 are
          // cast straight to the enum. Example: 0x96 has low bits 10 and bit 2 set.
          if ((mode & 0x03) == 0x01)
          {
              m_pulseWriteModulation = PulseWriteModulation.NineGrayLevels;
          }
          else
          {
              m_pulseWriteModulation = (PulseWriteModulation) (mode & 0x03);
          }
          // Bit 2 alone selects the frame rate control. The range check already limits the higher
          // bits to the fixed 0x90 prefix.
          m_frameRateControl = (FrameRateControl) ((mode >> 2) & 0x01);
       }

       private PulseWriteModulation PulseWriteModulation {get {return m_pulseWriteModulation;}}
       private FrameRateControl FrameRateControl {get {return m_frameRateControl;}}

       /// <summary>
       /// Rebuilds the byte as 0x90 + frame rate control * 4 + modulation. Example: frame rate
       /// control 1 and modulation 2 give 0x90 + 4 + 2 = 0x96.
       /// </summary>
       public static implicit operator byte  (LcdMode lcdMode)
       {
           return (byte) (MinByteValue + 
               ((byte) lcdMode.FrameRateControl     ) * 0x04 +
               ((byte) lcdMode.PulseWriteModulation)      );
       }

       private const byte MinByteValue = (byte) 0x90;
       private const byte MaxByteValue = (byte) 0x97;

       private FrameRateControl m_frameRateControl;
       private PulseWriteModulation m_pulseWriteModulation;
    }


   /// <summary>
   /// Asks the device which physical base address maps a given virtual base address, and whether
   /// that mapping is valid.
   /// </summary>
   [Serializable] 
   public class PhysicalBaseAddress
   {
      #region "request static methods"
      /// <summary>
      /// The masks keep only the low 16 bits of the virtual address, which is sent as two
      /// big-endian bytes. Example: 0x1234 goes out as 0x12, 0x34.
      /// </summary>
      public static ISagaRequest BeginRequest(ISagaDevice device, int virtualBaseAddress)
      {
         SagaRequest request = new SagaRequest((byte) RequestCommand.PhysicalBaseAddress,
                                               Convert.ToByte((virtualBaseAddress >> 8) & 0xff),
                                               Convert.ToByte((virtualBaseAddress     ) & 0xff));
         device.Send(request);
         return request;
      }

      public static PhysicalBaseAddress EndRequest(ISagaRequest request)
      {
         return new PhysicalBaseAddress((byte[]) request.GetResponse());
      }

      public PhysicalBaseAddress(byte[] payload)
      {
         int index = 0;
         m_physicalBaseAddress = payload[index++];
         // Only a byte of exactly 0x01 counts as valid; any other value gives false.
         m_isValid = payload[index++] == 0x01;
      }

      public int Value {get {return m_physicalBaseAddress;}}
      public bool IsValid {get {return m_isValid;}}

      #endregion

      #region "member variables"
      int     m_physicalBaseAddress = 0;
      bool    m_isValid             = false;
      #endregion

   }


   /// <summary>
   /// Sends caller-supplied bytes with the Ping command and returns the raw reply payload.
   /// </summary>
   [Serializable] 
   public class Ping
   {
      #region "request static methods"
      public static ISagaRequest BeginRequest(ISagaDevice device, byte[] data)
      {
         SagaRequest request = new SagaRequest((byte) RequestCommand.Ping, data);
         // Unlike the other requests here, this one is sent with SagaWriteMode.Expedited.
         device.Send(request, SagaWriteMode.Expedited);
         return request;
      }

      public static byte[] EndRequest(ISagaRequest request)
      {
         return (byte[]) request.GetResponse();
      }

      #endregion

   }


   /// <summary>
   /// Reads a range of bytes from a physical page at a byte offset and returns the reply payload
   /// unparsed.
   /// </summary>
   [Serializable] 
   public class ReadData
   {
      #region "request static methods"
      public static ISagaRequest BeginRequest(ISagaDevice device, int physicalBaseAddress, int offset,
                                              int length)
      {
         // The length is sent as length - 1 so the full range 1 to 256 fits in one byte. Example:
         // 256 is sent as 0xFF and 1 as 0x00. The base address and offset must each be 0 to 255,
         // or Convert.ToByte throws.
         Assert.InRange(length, "length", 0x01, 0x100);

         SagaRequest request = new SagaRequest((byte) RequestCommand.VmReadData,
                                               Convert.ToByte(physicalBaseAddress),
                                               Convert.ToByte(offset),
                                               Convert.ToByte(length - 1));
         device.Send(request);
         return request;
      }

      public static byte[] EndRequest(ISagaRequest request)
      {
         return (byte[]) request.GetResponse();
      }

      #endregion

   }


   /// <summary>
   /// Inverse of PhysicalBaseAddress: sends one physical base address byte and parses a 16-bit
   /// virtual base address plus a validity flag.
   /// </summary>
   [Serializable] 
   public class VirtualBaseAddress
   {
      #region "request static methods"
      public static ISagaRequest BeginRequest(ISagaDevice device, int physicalBaseAddress)
      {
         SagaRequest request = new SagaRequest((byte) RequestCommand.VirtualBaseAddress, Convert.ToByte(physicalBaseAddress));
         device.Send(request);
         return request;
      }

      public static VirtualBaseAddress EndRequest(ISagaRequest request)
      {
         return new VirtualBaseAddress((byte[]) request.GetResponse());
      }

      public VirtualBaseAddress(byte[] payload)
      {
         int index = 0;
         // Big-endian 16-bit value. Example: bytes 0x12, 0x34 give 0x1200 + 0x34 = 0x1234.
         m_virtualBaseAddress = (UInt16) (payload[index++] << 8);
         m_virtualBaseAddress += payload[index++];
         m_isValid = payload[index++] == 0x01;
      }

      public UInt16 Value {get {return m_virtualBaseAddress;}}
      public bool IsValid {get {return m_isValid;}}

      #endregion

      #region "member variables"
      UInt16   m_virtualBaseAddress = 0;
      bool     m_isValid            = false;
      #endregion

   }


   /// <summary>
   /// Parsed reply to the VmCapabilities command, describing payload and paging limits.
   /// </summary>
   [Serializable] 
   public class VmCapabilities
   {
      #region "request static methods"
      public static ISagaRequest BeginRequest(ISagaDevice device)
      {
         SagaRequest request = new SagaRequest((byte) RequestCommand.VmCapabilities);
         device.Send(request);
         return request;
      }

      public static VmCapabilities EndRequest(ISagaRequest request)
      {
         return new VmCapabilities((byte[]) request.GetResponse());
      }

      #endregion

      /// <summary>
      /// Fields are read in order with a running index, and two-byte fields are big-endian. The
      /// page-size list is a count byte followed by that many two-byte sizes. Example: a count of 2
      /// followed by 0x01 0x00 0x02 0x00 yields sizes 256 and 512.
      /// </summary>
      public VmCapabilities(byte[] payload)
      {
         int index = 0;

         m_majorVersion                 = Convert.ToInt32(payload[index++]);
         m_minorVersion                 = Convert.ToInt32(payload[index++]);
         m_maximumPayloadLength         = (payload[index++] << 8) + payload[index++];
         m_startPhysicalBaseAddress     = Convert.ToInt32(payload[index++]);
         m_maximumNumberOfPages         = (payload[index++] << 8) + payload[index++];
         m_minimumNumberOfPages         = (payload[index++] << 8) + payload[index++];
         int supportedPageSizesLength   = Convert.ToInt32(payload[index++]);
         m_supportedPageSizes = new int[supportedPageSizesLength];
         for (int i = 0; i < supportedPageSizesLength; i++)
         {
            m_supportedPageSizes[i] = (payload[index++] << 8) + payload[index++];
         }
      }

      public override string ToString()
      {
         StringBuilder sb = new StringBuilder();
         sb.AppendFormat("[VMCapabilities: Version={0:02}.{1:02}, MaximumPayloadLength={2}, " +
                         "StartPhysicalBaseAddress={3}, MaximumNumberOfPages={4}, MinimumNumberOfPages={5}, " +
                         "SupportedPageSizes=[", MajorVersion, MinorVersion, MaximumPayloadLength,
                         StartPhysicalBaseAddress, MaximumNumberOfPages, MinimumNumberOfPages);
         // Writes every size but the last with a trailing separator, then the last with the
         // closing brackets. This needs at least one supported page size.
         for (int i = 0; i < SupportedPageSizes.Length - 1; i++)
         {
            sb.AppendFormat("{0}, ", SupportedPageSizes[i]);
         }
         sb.AppendFormat("{0}]]", SupportedPageSizes[SupportedPageSizes.Length - 1]);
         return sb.ToString();
      }

      public int MajorVersion {get {return m_majorVersion;}}
      public int MinorVersion {get {return m_minorVersion;}}
      public int MaximumPayloadLength {get {return m_maximumPayloadLength;}}
      public int StartPhysicalBaseAddress {get {return m_startPhysicalBaseAddress;}}
      public int MaximumNumberOfPages {get {return m_maximumNumberOfPages;}}
      public int MinimumNumberOfPages {get {return m_minimumNumberOfPages;}}
      public int[] SupportedPageSizes {get {return m_supportedPageSizes;}}

      #region "member variables"
      int    m_majorVersion = 0;
      int    m_minorVersion = 0;
      int    m_maximumPayloadLength = 0;
      int    m_startPhysicalBaseAddress = 0;
      int    m_maximumNumberOfPages = 0;
      int    m_minimumNumberOfPages = 0;
      int[]  m_supportedPageSizes = null;
      #endregion
   }


   // This class provides a UI/application layer interface to the Saga stack.
   [Serializable]
   public class SagaRequest : AbstractSagaRequest
   {
      // Constructors.
      public SagaRequest(byte command) : base(command) {}
      public SagaRequest(byte command, byte byte1) : base(command, byte1) {}
      public SagaRequest(byte command, byte byte1, byte byte2) : base(command, byte1, byte2) {}
      public SagaRequest(byte command, byte byte1, byte byte2, byte byte3) : base(command, byte1, byte2, byte3) {}
      public SagaRequest(byte command, byte[] payload) : base(command, payload) {}
      /// <summary>
      /// Takes an already framed packet; DfuSagaRequest uses this form to pass its checksummed
      /// packet through.
      /// </summary>
      public SagaRequest(SagaPacket packet) : base(packet) {}

      /// <summary>
      /// Decides by token whether an incoming packet completes this request. A normal response
      /// completes it. A NotHandled reply completes it with an error recorded. Any other token
      /// returns false.
      /// </summary>
      public override bool IsResponse(SagaPacket packet)
      {
         switch (packet.Token)
         {
            case (int) RequestResponseCommand.SagaResponse:
               return true;

            case (int) RequestResponseCommand.NotHandled:
               // Assigning through the overridden property below stores this IOException wrapped
               // in a DeviceNotAvailableException.
               base.IoException = new IOException();
               return true;

            default:
               return false;
         }
      }

      public override Exception IoException
      {
         get {return base.IoException;}
         // Every value assigned through this property, null included, becomes the inner exception
         // of a new DeviceNotAvailableException, so reading it back gives the wrapper.
         set {base.IoException = new DeviceNotAvailableException("saga request canceled", value);}
      }
   }


   /// <summary>
   /// A SagaRequest whose packet carries a DFU frame under the RawDataAsRequest token. The frame is
   /// the opcode, a 16-bit checksum, a 16-bit data length, then the data.
   /// </summary>
   [Serializable] 
   public class DfuSagaRequest : SagaRequest
   {
      // Constructors.
      public DfuSagaRequest(byte dfuOpCode) : base(BuildDfuSagaPacket((byte) RequestResponseCommand.RawDataAsRequest, dfuOpCode, new byte[0])) {}
      /// <summary>
      /// A single argument byte becomes a one-byte data section.
      /// </summary>
      public DfuSagaRequest(byte dfuOpCode, byte byte1) : base(BuildDfuSagaPacket((byte) RequestResponseCommand.RawDataAsRequest, dfuOpCode, new byte[] {byte1})) {}
      public DfuSagaRequest(byte dfuOpCode, byte[] payload) : base(BuildDfuSagaPacket((byte) RequestResponseCommand.RawDataAsRequest, dfuOpCode, payload)) {}

      /// <summary>
      /// Static so that each DFU response class can run it before its own checks. It first requires
      /// the total length to equal 5 plus the big-endian length held at bytes 3 and 4. It then
      /// recomputes the checksum over the token, the opcode byte and every byte from index 3
      /// onward, skipping the two checksum bytes, and compares the result with bytes 1 and 2.
      /// </summary>
      public static void CheckResponseValid(SagaPacket sagaPacket)
      {
         Require.IsTrue(sagaPacket.Length >= 5, "length must be > 4", typeof (DfuException));
         Require.AreEqual(sagaPacket.Length, 5 + (sagaPacket[3] << 8) + sagaPacket[4], "Invalid data length", typeof(DfuException));

         int checksum = sagaPacket.Token;
         checksum += sagaPacket[0];
         // While bit 16 is clear, the mask is 0xFFFF and keeps the low 16 bits. BuildDfuSagaPacket
         // uses the same expression, so sender and checker agree.
         checksum = checksum & (0xFFFF + ((checksum & 0x10000) >> 16));
         for (int i = 3; i < sagaPacket.Length; i++)
         {
            checksum += sagaPacket[i];
            checksum = checksum & (0xFFFF + ((checksum & 0x10000) >> 16));
         }

         Require.AreEqual(sagaPacket[1], (byte) ((checksum & 0xFF00) >> 8), "Invalid CRC(MSB)", typeof(DfuException));
         Require.AreEqual(sagaPacket[2], (byte) (checksum & 0x00FF), "Invalid CRC(LSB)", typeof(DfuException));
      }

      /// <summary>
      /// Assembles opcode, length high byte, length low byte and data, and sums the token with
      /// those bytes. It then inserts the checksum high and low bytes right after the opcode.
      /// Example: with a token of 0x20, opcode 0x05 and no data, the sum is 0x25 and the payload
      /// becomes 0x05, 0x00, 0x25, 0x00, 0x00.
      /// </summary>
      private static SagaPacket BuildDfuSagaPacket(byte sagaToken, byte dfuOpCode, byte[] data)
      {
         ArrayList payload = new ArrayList();

         payload.Add(dfuOpCode);
         payload.Add((byte) ((data.Length & 0xFF00) >> 8));
         payload.Add((byte) (data.Length & 0x00FF));
         payload.AddRange(data);

         int checksum = sagaToken;
         foreach (byte b in payload)
         {
            checksum += b;
            checksum = checksum & (0xFFFF + ((checksum & 0x10000) >> 16));
         }

         // Inserting only after summing keeps the checksum bytes out of their own sum, which
         // matches how CheckResponseValid skips indexes 1 and 2.
         payload.Insert(1, (byte) ((checksum & 0xFF00) >> 8));
         payload.Insert(2, (byte) (checksum & 0x00FF));

         return new SagaPacket(sagaToken, (byte[]) payload.ToArray(typeof(byte)));
      }
   }


   /// <summary>
   /// Event data for a page fault packet; the faulting virtual address is the first three packet
   /// bytes read big-endian.
   /// </summary>
   [Serializable] 
   public class PageFaultArgs : EventArgs
   {
      public PageFaultArgs(SagaPacket packet) {m_packet = packet;}

      public SagaPacket Packet {get {return m_packet;}}
      /// <summary>
      /// Example: bytes 0x01, 0x02, 0x03 give 0x010203 = 66051. The packet must hold at least three
      /// bytes.
      /// </summary>
      public int VirtualAddress {get {return (m_packet[0] << 16 | m_packet[1] << 8 | m_packet[2]);}}

      #region "member variables"
      SagaPacket m_packet = null;
      #endregion
   }


   /// <summary>
   /// Event data that carries only the received packet, for handlers to decode.
   /// </summary>
   [Serializable] 
   public class EventReceivedArgs : EventArgs
   {
      public EventReceivedArgs(SagaPacket packet) { m_packet = packet;}

      public SagaPacket Packet {get {return m_packet;}}
      #region "member variables"
      SagaPacket m_packet = null;
      #endregion
   }


   /// <summary>
   /// Limits for a light duration byte; 0x00 and 0xFF fall outside the range.
   /// </summary>
   public class LightDuration 
   {
      public const byte Min  = 0x01;
      public const byte Max  = 0xFE;
   }


   /// <summary>
   /// Byte value 0x01 used for the Off power mode.
   /// </summary>
   public class PowerModeRequest
   {
      public const byte Off = 0x01;
   }


   /// <summary>
   /// Step values for a volume update: 0x00, 0x01 and 0xFF, which is -1 when read as a signed byte.
   /// </summary>
   public class UpdateVolume 
   {
      public const byte Diplay = 0x00;
      public const byte Up     = 0x01;
      public const byte Down   = 0xFF;
   }

}
