namespace Calbelia.StreamPoint.IO.Atlanta
{
    /// <summary>
    /// Saga tokens of the requests that expect an answer.
    /// </summary>
    public enum RequestCommand : byte
    {
        DeviceCapabilities = SagaToken.GetDeviceCapabilities,
        VmCapabilities = SagaToken.GetVmCapabilities,
        VirtualBaseAddress = SagaToken.GetVirtualBaseAddress,
        ReadPdGlobalParameter = SagaToken.GetGlobalParameter,
        PhysicalBaseAddress = SagaToken.GetPhysicalBaseAddress,
        VmReadData = SagaToken.ReadData,
        Ping = SagaToken.Ping
    }

    /// <summary>
    /// Saga tokens of the answers, and of the raw requests (DFU commands).
    /// </summary>
    public enum RequestResponseCommand : byte
    {
        NotHandled = SagaToken.ErrorNotification,
        SagaResponse = SagaToken.Reply,
        RawDataAsRequest = SagaToken.DfuCommand
    }

    /// <summary>
    /// DFU op codes carried in a RawDataAsRequest packet.
    /// </summary>
    public enum ExtendedCommand : byte
    {
        DfuReadBlockRequest = DfuToken.ReadBlockRequest,
        DfuReadBlockResponse = DfuToken.ReadBlockResponse,
        DfuWriteBlockRequest = DfuToken.WriteBlockRequest,
        DfuWriteBlockResponse = DfuToken.WriteBlockResponse,
        ChipEraseRequest = DfuToken.EraseChipRequest,
        ChipEraseResponse = DfuToken.EraseChipResponse,
        SetFwValidFlagRequest = DfuToken.SetFwValidFlagRequest,
        SetFwValidFlagResponse = DfuToken.SetFwValidFlagResponse
    }
}
