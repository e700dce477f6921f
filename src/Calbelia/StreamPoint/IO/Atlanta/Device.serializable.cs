/*
 * Byte-sized codes for the Atlanta device: firmware-update (DFU) tokens, Saga tokens, event
 * tokens, global parameter ids and the values some parameters take. Several enums hold aliases
 * that share a value with an earlier member, so converting such a value back to a name can give
 * either alias. The per-model enums near the end define no new numbers; each reuses SagaToken
 * values to group tokens by model.
 */
namespace Calbelia.StreamPoint.IO.Atlanta
{
    using System;

    [Serializable]
    public enum DfuToken : byte
    {
        /// <summary>
        /// Counting from 0x10 gives each request an even value and its response the next odd one,
        /// e.g. WriteBlockRequest 0x12 and WriteBlockResponse 0x13, up to SetPairingInfoResponse
        /// 0x23; inserting a member shifts every later pair.
        /// </summary>
        ReadBlockRequest = 0x10,
        ReadBlockResponse,
        WriteBlockRequest,
        WriteBlockResponse,
        VerifyBlockRequest,
        VerifyBlockResponse,
        EraseBlockRequest,
        EraseBlockResponse,
        EraseChipRequest,
        EraseChipResponse,
        UpdateActivityBarRequest,
        UpdateActivityBarResponse,
        SetFwValidFlagRequest,
        SetFwValidFlagResponse,
        GetFwValidFlagRequest,
        GetFwValidFlagResponse,
        GetPairingInfoRequest,
        GetPairingInfoResponse,
        SetPairingInfoRequest,
        SetPairingInfoResponse
    }

    public enum FrameRateControl : byte
    {
        FourFrames,
        ThreeFrames
    }

    public enum GlobalParameterId : byte
    {
        PlayStatus,
        Volume,
        LcdContrast,
        LcdMode,
        LcdLightGreyLevel,
        LcdDarkGreyLevel,
        LcdWhiteLevel,
        LcdBlackLevel,
        Mute,
        /// <summary>
        /// Value 9 has no member: Mute is 8 and Duration is pinned to 10, so PositionTimeMinutes is
        /// 11 and the count runs on to StatusBarTextLength at 16.
        /// </summary>
        Duration = 10,
        PositionTimeMinutes,
        PositionTimeSeconds,
        KeypadBacklight,
        SleepTimeout,
        LcdDisplayLightDuration,
        StatusBarTextLength,

        /// <summary>
        /// Fifteen consecutive ids, 17 for Char00 through 31 for Char14, so slot n has id 17 + n
        /// (Char05 is 22); WaitingScreen follows at 32.
        /// </summary>
        StatusBarTextChar00,
        StatusBarTextChar01,
        StatusBarTextChar02,
        StatusBarTextChar03,
        StatusBarTextChar04,
        StatusBarTextChar05,
        StatusBarTextChar06,
        StatusBarTextChar07,
        StatusBarTextChar08,
        StatusBarTextChar09,
        StatusBarTextChar10,
        StatusBarTextChar11,
        StatusBarTextChar12,
        StatusBarTextChar13,
        StatusBarTextChar14,

        WaitingScreen
    }

    public enum Mode : byte
    {
        Normal,
        LcdTest
    }

    public enum MuteStatus : byte
    {
        /// <summary>
        /// On is 0xFF rather than 1; Mute and Unmute carry the same bytes as On and Off.
        /// </summary>
        On = 0xFF,
        Off = 0x00,
        Mute = On,
        Unmute = Off
    }

    public enum PlayStatus : byte
    {
        Stopped,
        Paused,
        Playing,
        Finished,
        Error
    }

    public enum PulseWriteModulation : byte
    {
        NineGrayLevels,
        /// <summary>
        /// Value 1 has no member: NineGrayLevels is 0, TwelveGrayLevels is pinned to 2 and
        /// FifteenGrayLevels follows as 3.
        /// </summary>
        TwelveGrayLevels = 2,
        FifteenGrayLevels
    }

    [Serializable]
    public enum SagaToken : byte
    {
        GetDeviceCapabilities = 1,
        GetVmCapabilities,
        InvalidateAllPhysicalPages,
        Restart,
        /// <summary>
        /// PoweredOn refers forward to StartNotifications, which C# allows in an enum, so both are
        /// 0x1F; members between pinned values count up, e.g. SendEventWord 0x30 to
        /// GetPhysicalBaseAddress 0x32 and Reply 0x40 to Prompt 0x46.
        /// </summary>
        PoweredOn = StartNotifications,
        StartNotifications = 0x1F,
        InvalidatePhysicalPage = 0x20,
        GetVirtualBaseAddress,
        NotifyChangeOfPhysicalPageCount,
        SendEventByte,
        GetGlobalParameter,
        ErrorNotification,
        SendEventWord = 0x30,
        SetGlobalParameter,
        GetPhysicalBaseAddress,
        WriteByte = 0x38,
        ReadData,
        ValidatePhysicalPage,
        PageFault,
        SendEventTriplet = 0x3D,
        Reply = 0x40,
        WriteData,
        SendEventVariable,
        RenderBitmap,
        Ping,
        DfuCommand,
        Prompt,
        /// <summary>
        /// Each alias from here on takes an existing member's value, e.g. VirtualMemoryPageFault is
        /// 0x3B, so adding one shifts nothing else.
        /// </summary>
        VirtualMemoryManagementEnable = StartNotifications,
        VirtualMemoryPageFault = PageFault,
        DeviceEvent1Model = SendEventByte,
        DeviceEvent2Model = SendEventWord,
        DeviceEvent4Model = SendEventVariable,
        DeviceEvent5Model = SendEventTriplet,
        Response = Reply
    }

    // The Saga tokens by the device model they belong to, as the IO server sends them.
    public enum DeviceStatusModel : byte { Restart = SagaToken.Restart }
    public enum DeviceConfigurationModel : byte { SetGlobalEmul = SagaToken.SetGlobalParameter }
    public enum DisplayDriverModel : byte { RenderBitmapToDisplayMem = SagaToken.RenderBitmap }
    public enum VirtualMemoryStatusModel : byte
    {
        /// <summary>
        /// EnableToken carries 0x1F and InvalidatePhysicalPhysicalAccess 0x20, the values of
        /// StartNotifications and InvalidatePhysicalPage.
        /// </summary>
        EnableToken = SagaToken.StartNotifications,
        InvalidatePhysicalPhysicalAccess = SagaToken.InvalidatePhysicalPage
    }
    public enum VirtualMemoryManagementModel : byte
    {
        InvalidateAllPhysicalPages = SagaToken.InvalidateAllPhysicalPages,
        ValidatePhysicalPage = SagaToken.ValidatePhysicalPage,
        WriteByte = SagaToken.WriteByte,
        WriteData = SagaToken.WriteData,
        /// <summary>
        /// WriteDataBuffers takes SagaToken.Prompt's value, 0x46.
        /// </summary>
        WriteDataBuffers = SagaToken.Prompt
    }
    public enum DeviceEvent1Model : byte { SoftKeysGenericEventOne = SagaToken.SendEventByte }
    public enum DeviceEvent2Model : byte { SoftKeysGenericEventTwo = SagaToken.SendEventWord }
    public enum DeviceEvent4Model : byte { SoftKeysGenericEventFourWriteOneBuffer = SagaToken.SendEventVariable }
    public enum DeviceEvent5Model : byte { SoftKeysGenericEventFive = SagaToken.SendEventTriplet }

    [Serializable]
    public enum SendEventToken : byte
    {
        None,
        /// <summary>
        /// Members between pinned values count up: OpenParent 0x10 to DisplayVolume 0x15, Light
        /// 0x20 to SelectedOff 0x22 and PowerModeRequest 0x24 to UpdateVolume 0x26, leaving 0x23
        /// without a member.
        /// </summary>
        OpenParent = 0x10,
        OpenSelected,
        SelectPrevious,
        SelectNext,
        Redraw,
        DisplayVolume,
        Light = 0x20,
        SelectedOn,
        SelectedOff,
        PowerModeRequest = 0x24,
        SwitchMode,
        UpdateVolume,
        OpenItem = 0x40,      // parameter = item state virtual address
        BuzzNow,
        BuzzAppend,
        SetSelected,          // parameter = index of selected state
        Execute,              // parameter = execute method address
        ScrollNormal = 0x48,
        ScrollFast,
        LoadFont = 0x50,
        Blink,
        CopyToStaticRam = 0x5F,
        CopyToFlash = 0x60,
        /// <summary>
        /// NotifyParam1 at 0xA0 makes KeyPressed 0xA1; the pinned values that follow are not in
        /// ascending order, OpenSelectedFailed 0xC1 coming after NotifyParam5 0xE0, and
        /// SelectedItem counting on to 0xE1.
        /// </summary>
        NotifyParam1 = 0xA0,
        KeyPressed,
        NotifyParam2 = 0xB0,
        NotifyParam4 = 0xD0,
        NotifyParam5 = 0xE0,
        OpenSelectedFailed = 0xC1,
        SelectedItem = 0xE1,

        // Commands for the Music Player's parameters
        CommandToPC_Emit = 0xA3,       // "Emit" a digital command
        CommandToPC_Recv = 0xD3,       // "Receive" an already scanned digital command
        /// <summary>
        /// Each alias reuses an earlier value, e.g. MediaLevelAdjust is UpdateVolume at 0x26 and
        /// ChangeDirectory is OpenItem at 0x40.
        /// </summary>
        LightBackLight = Light,
        MediaLevelAdjust = UpdateVolume,
        EventNonReported = PowerModeRequest,
        MediaSetEnabled = SwitchMode,
        ChangeDirectory = OpenItem,
        HideStatusBarScrollMsg = ScrollNormal,
        MenuItemSelected = 0xD1       // parameters = action code, item virtual address
    }
}
