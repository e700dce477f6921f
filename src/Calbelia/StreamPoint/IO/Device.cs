/*
 * Remoting interfaces through which clients reach devices, their manager and engine, plus the
 * event-id enums these objects use. Every interface except IMixable derives from IRemoteObject,
 * and the device interfaces stack from IDevice through IHidppDevice-based IHotDevice and
 * ISagaDevice up to IAtlantaMediaRemote, which adds typed commands on top of ISagaDevice's packet
 * sending. The event enums chain: each family starts at the previous family's Next, so non-alias
 * ids stay distinct across DeviceEvent, BluetoothEvent, HidppDeviceEvent, HotDeviceEvent,
 * SagaDeviceEvent and AtlantaMediaRemoteEvent, ending at 24.
 */
namespace Calbelia.StreamPoint.IO
{
    using IO.Atlanta;
    using System;
    using Calbelia.Runtime.Remoting;
    using Calbelia.IO;
    using System.Drawing;

    /// <summary>
    /// The Begin-prefixed members all return void and cover only commands and setters, so nothing
    /// that returns data (ReadData, Ping, the Get methods, DfuReadBlock) and none of the Dfu
    /// commands has a Begin form, while BeginShowWaitingScreen, BeginHideWaitingScreen and
    /// BeginRaiseEventReceived have no synchronous form.
    /// </summary>
    public interface IAtlantaMediaRemote : ISagaDevice, IHotDevice, IHidppDevice, IDevice, IEventSender, IRemoteObject
    {
        void StartNotifications();
        void Restart();
        void Prompt(Point location, string message);
        /// <summary>
        /// Takes params, unlike BeginPrompt(TextItem[]), which has to be given an explicit array.
        /// </summary>
        void Prompt(params TextItem[] items);
        void InvalidateAllPhysicalPages();
        void InvalidatePhysicalPage(int physicalBaseAddress);
        void ValidatePhysicalPage(int physicalBaseAddress, int virtualBaseAddress);
        void RenderBitmap(Rectangle bounds, byte[] bitmapData);
        void WriteByte(int physicalBaseAddress, int offset, byte singleByte);
        void WriteData(int physicalBaseAddress, int offset, byte[] data);
        byte[] ReadData(int physicalBaseAddress, int offset, int length);
        byte[] Ping(byte[] data);
        DeviceCapabilities GetDeviceCapabilities();
        VmCapabilities GetVmCapabilities();
        VirtualBaseAddress GetVirtualBaseAddress(int physicalBaseAddress);
        PhysicalBaseAddress GetPhysicalBaseAddress(int virtualBaseAddress);
        void DfuChipErase();
        void DfuSetFwValidFlag(bool fwValid);
        void DfuWriteBlock(MemoryBlock memoryBlock);
        MemoryBlock DfuReadBlock(MemoryLocation memoryLocation, int length);
        /// <summary>
        /// GetGlobalParameter returns a byte array while SetGlobalParameter has byte and int
        /// overloads; a plain int argument binds to the int overload, so reaching the byte one
        /// needs a byte-typed value or a cast.
        /// </summary>
        byte[] GetGlobalParameter(int parameterId);
        void SetGlobalParameter(int parameterId, byte value);
        void SetGlobalParameter(int parameterId, int value);
        void SetStatusBarChar(int charIndex, byte character);

        // properties
        PlayStatus PlayStatus { get; set; }
        MuteStatus MuteStatus { get; set; }
        bool Mute { get; set; }
        int VolumeLevel { get; set; }
        int LcdContrast { get; set; }
        LcdMode LcdMode { get; set; }
        int LcdLightGreyLevel { get; set; }
        int LcdDarkGreyLevel { get; set; }
        int LcdWhiteLevel { get; set; }
        int LcdBlackLevel { get; set; }
        int LcdDisplayLightDuration { get; set; }
        int Duration { get; set; }
        int PositionTimeMinutes { get; set; }
        int PositionTimeSeconds { get; set; }
        int KeypadBacklight { get; set; }
        int SleepTimeout { get; set; }
        int StatusBarTextLength { get; set; }

        // original methods
        void SendEvent(int eventId);
        void SendEvent(int eventId, byte byte1);
        void SendEvent(int eventId, byte byte1, byte byte2);
        void SendEvent(int eventId, byte[] data);
        void OpenParent();
        void OpenSelected();
        void SelectPrevious();
        void SelectNext();
        void Redraw();
        void DisplayVolume();
        void VolumeUp();
        void VolumeDown();
        void PowerOff();
        void ScrollNormal();
        /// <summary>
        /// With both a bool and an int overload, a literal such as Light(1) binds to the int
        /// duration form, not to on.
        /// </summary>
        void Light(bool on);
        void Light(int duration);
        void SwitchMode(Mode mode);
        void OpenItem(int virtualAddress);
        void ScrollFast(int virtualAddress);

        // async remoting method management for all SAGA Device methods.
        void BeginStartNotifications();
        void BeginRestart();
        void BeginPrompt(Point location, string message);
        void BeginPrompt(TextItem[] items);
        void BeginInvalidateAllPhysicalPages();
        void BeginInvalidatePhysicalPage(int physicalBaseAddress);
        void BeginValidatePhysicalPage(int physicalBaseAddress, int virtualBaseAddress);
        void BeginRenderBitmap(Rectangle bounds, byte[] bitmapData);
        void BeginWriteByte(int physicalBaseAddress, int offset, byte singleByte);
        void BeginWriteData(int physicalBaseAddress, int offset, byte[] data);
        void BeginSetGlobalParameter(int parameterId, byte value);
        void BeginSetGlobalParameter(int parameterId, int value);
        void BeginSetPlayStatus(PlayStatus playStatus);
        void BeginSetMuteStatus(MuteStatus muteStatus);
        void BeginMute(bool mute);
        void BeginSetVolumeLevel(int volumeLevel);
        void BeginSetLcdContrast(int lcdContrast);
        void BeginSetLcdMode(LcdMode lcdMode);
        void BeginSetLcdLightGreyLevel(int lcdLightGreyLevel);
        void BeginSetLcdDarkGreyLevel(int lcdDarkGreyLevel);
        void BeginSetLcdWhiteLevel(int lcdWhiteLevel);
        void BeginSetLcdBlackLevel(int lcdBlackLevel);
        void BeginSetLcdDisplayLightDuration(int lcdDisplayLightDuration);
        void BeginSetDuration(int duration);
        void BeginSetPositionTimeMinutes(int positionTimeMinutes);
        void BeginSetPositionTimeSeconds(int positionTimeSeconds);
        void BeginSetKeypadBacklight(int keypadBacklight);
        void BeginSetSleepTimeout(int sleepTimeout);
        void BeginSetStatusBarTextLength(int statusBarTextLength);
        void BeginSetStatusBarChar(int charIndex, byte character);
        void BeginShowWaitingScreen();
        void BeginHideWaitingScreen();
        void BeginSendEvent(int eventId);
        void BeginSendEvent(int eventId, byte byte1);
        void BeginSendEvent(int eventId, byte byte1, byte byte2);
        void BeginSendEvent(int eventId, byte[] data);
        void BeginOpenParent();
        void BeginOpenSelected();
        void BeginSelectPrevious();
        void BeginSelectNext();
        void BeginRedraw();
        void BeginDisplayVolume();
        void BeginVolumeUp();
        void BeginVolumeDown();
        void BeginPowerOff();
        void BeginScrollNormal();
        void BeginLight(bool on);
        void BeginLight(int duration);
        void BeginSwitchMode(Mode mode);
        void BeginOpenItem(int virtualAddress);
        void BeginScrollFast(int virtualAddress);
        /// <summary>
        /// Takes a SagaPacket, the same type ISagaDevice.Send accepts.
        /// </summary>
        void BeginRaiseEventReceived(SagaPacket packet);
    }

    public interface IBluetoothDevice : IDevice, IEventSender, IRemoteObject
    {
        // properties
        Calbelia.IO.Bluetooth.Address Address { get; }
    }

    /// <summary>
    /// Paired slaves are exposed both as objects (PairedDevices) and as plain addresses, with
    /// unsupported ones listed apart; Unpair accordingly takes either a slave or an address.
    /// </summary>
    public interface IBluetoothMaster : IBluetoothDevice, IDevice, IEventSender, IRemoteObject
    {
        // properties
        bool HasLinkSupport { get; }
        IBluetoothSlave[] PairedDevices { get; }
        Calbelia.IO.Bluetooth.Address[] PairedAddresses { get; }
        Calbelia.IO.Bluetooth.Address[] UnsupportedPairedAddresses { get; }
        bool IsDiscoveringDevices { get; }

        // original methods
        void DiscoverDevices();
        void CancelDiscovery();
        void Link(IBluetoothSlave device);
        void Unpair(IBluetoothSlave device);
        void Unpair(Calbelia.IO.Bluetooth.Address address);
    }

    public interface IBluetoothSlave : IBluetoothDevice, IDevice, IEventSender, IRemoteObject
    {
        // properties
        IBluetoothMaster Master { get; }
        bool IsPaired { get; }
        bool HasUnlinkSupport { get; }

        // original methods
        void Unlink(int delayBeforeReconnect);
    }

    /// <summary>
    /// Connection and run state are separate boolean flags (IsConnected and IsDisconnected,
    /// IsRunning and IsStopped, IsRestarted) rather than one state value, alongside the DeviceEvent
    /// ids of the same names.
    /// </summary>
    public interface IDevice : IEventSender, IRemoteObject
    {
        // properties
        IDeviceEngine Engine { get; }
        IDeviceManager Manager { get; }
        IDeviceId Id { get; }
        int VendorId { get; }
        int ProductId { get; }
        Calbelia.IO.Usb.VidPid VidPid { get; }
        string FriendlyName { get; }
        System.Version FirmwareVersion { get; }
        bool IsConnected { get; }
        bool IsDisconnected { get; }
        bool IsRunning { get; }
        bool IsStopped { get; }
        bool IsRestarted { get; }
        System.Collections.IDictionary Properties { get; }
        Object ClientLayer { get; set; }

        // original methods
        void Run();
    }

    public interface IDeviceEngine : IEventSender, IRemoteObject
    {
        // properties
        IDeviceManager DeviceManager { get; }
        ITest Test { get; }

        // original methods
        void Exit();
    }

    public interface IDeviceManager : IEventSender, IRemoteObject
    {
        // properties
        IDeviceEngine Engine { get; }
        /// <summary>
        /// Devices are reachable both by IDeviceId through this indexer and as the whole Devices
        /// array.
        /// </summary>
        IDevice this[IDeviceId id] { get; }
        IDevice[] Devices { get; }

        // original methods
        void Stop();
        void Restart();
    }

    public interface IHotDevice : IHidppDevice, IDevice, IEventSender, IRemoteObject
    {
        // properties
        long AutoFlushDelay { get; set; }

        // original methods
        void Write(byte[] data, int offset, int count);
    }

    public interface IMixable
    {
        // properties
        IMixer Mixer { get; }
    }

    public interface IMixer : IEventSender, IRemoteObject
    {
        // properties
        string Name { get; }
        bool Selected { get; }
        bool AutoSelectable { get; set; }
        /// <summary>
        /// Mixers form a tree: this indexer gives an IMixerLine per MixerLineType, each line's
        /// indexer gives an IMixerControl per MixerControlType, and lines and controls point back
        /// to their IMixer.
        /// </summary>
        IMixerLine this[Calbelia.IO.Audio.MixerLineType type] { get; }

        // original methods
        IMixer Select();
        void SelectNext();
    }

    public interface IMixerControl : IEventSender, IRemoteObject
    {
        // properties
        IMixer Mixer { get; }
        IMixerLine MixerLine { get; }
        Calbelia.IO.Audio.MixerControlType Type { get; }
        int Value { get; set; }
    }

    public interface IMixerLine : IEventSender, IRemoteObject
    {
        // properties
        IMixer Mixer { get; }
        Calbelia.IO.Audio.MixerLineType Type { get; }
        string Name { get; }

        // indexers
        IMixerControl this[Calbelia.IO.Audio.MixerControlType type] { get; }
    }

    public interface ISagaDevice : IHotDevice, IHidppDevice, IDevice, IEventSender, IRemoteObject
    {
        // original methods
        void Send(ISagaRequest request);
        /// <summary>
        /// Send takes either a typed ISagaRequest or a raw SagaPacket, each also with an overload
        /// adding a SagaWriteMode.
        /// </summary>
        void Send(ISagaRequest request, SagaWriteMode mode);
        void Send(SagaPacket packet);
        void Send(SagaPacket packet, SagaWriteMode mode);
        void Flush();
    }

    public interface ITest : IRemoteObject
    {
        // properties
        IDeviceEngine Engine { get; }

        // original methods
        void SimulateKhalConsoleDisconnect();
    }

    public enum AtlantaMediaRemoteEvent
    {
        /// <summary>
        /// SagaDeviceEvent.Next traces to 21 (DeviceEvent.Next 5, BluetoothEvent.Next 13,
        /// HidppDeviceEvent.Next 16, HotDeviceEvent.Next 18), so PoweredOn is 21, PageFault 22,
        /// EventReceived 23 and Next 24.
        /// </summary>
        PoweredOn = (int)SagaDeviceEvent.Next,
        PageFault,
        EventReceived,
        Next,
        Count = Next
    }

    public enum AudioOutputEvent
    {
        /// <summary>
        /// Pinned as a literal 5, the same value as DeviceEvent.Next, so it does not move if
        /// DeviceEvent grows.
        /// </summary>
        Next = 5,
        Count = Next
    }

    public enum BluetoothEvent
    {
        /// <summary>
        /// Starts at DeviceEvent.Next, 5, so DeviceDiscoveryStarted is 5 through ConnectionFailed
        /// at 12 and Next is 13.
        /// </summary>
        DeviceDiscoveryStarted = (int)DeviceEvent.Next,
        DeviceDiscoveryDone,
        DeviceDiscoveryBusySeeking,
        PairingFailed,
        Paired,
        Unpaired,
        AlreadyPaired,
        ConnectionFailed,
        Next,
        Count = Next,
        /// <summary>
        /// DeviceDiscoveryBusy is 7 and Connecting is 11; the last three reuse
        /// AtlantaMediaRemoteEvent's 21, 22 and 23, which are themselves derived from this enum's
        /// Next through the Hidpp, Hot and Saga chain.
        /// </summary>
        DeviceDiscoveryBusy = DeviceDiscoveryBusySeeking,
        Connecting = AlreadyPaired,
        StartNotificationsCompleted = AtlantaMediaRemoteEvent.PoweredOn,
        PageFault = AtlantaMediaRemoteEvent.PageFault,
        GenericEvent = AtlantaMediaRemoteEvent.EventReceived
    }

    public enum DeviceDiscoveryStatus
    {
        Success,
        Canceled,
        Timeout,
        MasterDisconnected,
        SlaveDisconnected,
        /// <summary>
        /// An implicit member after an alias counts on from the alias, so with Done at 0,
        /// DeviceNotAvailable is 1, ConnectFailed 2 and ClassOfDeviceRejected 3, the same numbers
        /// as Canceled, Timeout and MasterDisconnected.
        /// </summary>
        Done = Success,
        DeviceNotAvailable,
        ConnectFailed,
        ClassOfDeviceRejected
    }

    public enum DeviceEngineEvent
    {
        SessionLocked,
        SessionUnlocked,
        ConsoleDisconnect,
        ConsoleConnect,
        PostConsoleDisconnect,
        PostConsoleConnect,
        Logoff,
        Console,
        /// <summary>
        /// Connect is 3, Disconnect 2, Locked 0 and Unlocked 1.
        /// </summary>
        Connect = ConsoleConnect,
        Disconnect = ConsoleDisconnect,
        Locked = SessionLocked,
        Unlocked = SessionUnlocked
    }

    public enum DeviceEvent
    {
        Connected,
        Disconnected,
        Running,
        Stopped,
        Restarted,
        Next,
        Count = Next
    }

    public enum DeviceManagerEvent
    {
        NewDevice,
        Stopping, // device manager is about to be stopped / restarted
        Stopped, // the device manager has stopped / restarted
        Restarting, // device manager is about to be restarted
        Restarted, // device manager has restarted
        Modification = NewDevice, // a device arrival, announced to NewDevice subscribers when its pre handler made a new device
        StopRequest = Stopping,
        StopPerformed = Stopped,
        RestartRequest = Restarting,
        RestartPerformed = Restarted
    }

    public enum HidppDeviceEvent
    {
        /// <summary>
        /// Starts at BluetoothEvent.Next, 13, giving HidppNotification 13 through
        /// HidppRequestNotification 15 and Next 16.
        /// </summary>
        HidppNotification = (int)BluetoothEvent.Next,
        HidppResponseNotification,
        HidppRequestNotification,
        Next,
        Count = Next,
        Notification = HidppNotification,
        ResponseNotification = HidppResponseNotification,
        RequestNotification = HidppRequestNotification
    }

    public enum HotDeviceEvent
    {
        HotRequestNotification = (int)HidppDeviceEvent.Next,
        HotNotification,
        Next,
        Count = Next,
        /// <summary>
        /// RequestNotification has HotNotification's 17 and ResponseNotification has
        /// HotRequestNotification's 16.
        /// </summary>
        RequestNotification = HotNotification,
        ResponseNotification = HotRequestNotification
    }

    public enum MixerControlEvent
    {
        ValueChanged
    }

    public enum MixerEvent
    {
        Selected,
        SelectionChanged = Selected
    }

    public enum SagaDeviceEvent
    {
        /// <summary>
        /// Starts at HotDeviceEvent.Next, 18, so the three Saga notifications are 18, 19 and 20 and
        /// Next is 21.
        /// </summary>
        SagaRequestNotification = (int)HotDeviceEvent.Next,
        SagaResponseNotification,
        SagaNotification,
        Next,
        Count = Next,
        RequestNotification = SagaRequestNotification,
        ResponseNotification = SagaResponseNotification,
        Notification = SagaNotification
    }
}
