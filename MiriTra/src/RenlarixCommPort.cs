/*
 * Enumerations of status codes: a command's result and the connection state, both carried by each
 * PacketEventArgs, plus the error and progress states of a firmware upload.
 */
using System.IO.Ports;
using HIDevices;

namespace MiriTra
{
    public enum CommResult
    {
        CmdGood,
        CmdErr,
        CmdTimeout,
        CmdNotSupported,
        CmdNotConnected
    };

    public enum CommState
    {
        CommDisconnected,
        CommSerial,
        CommEthernet,
        CommUSB,
        CommConfigured,
        CommSimulation
    }

    public enum FirmwareErrorCodes
    {
        NoError,
        FileLoadError,
        BootloaderNotResponding,
        PortOpenFail,
        UploadInterrupted
    }

    /// <summary>
    /// Separate from FirmwareErrorCodes: these mark upload progress, while those name a failure's
    /// cause.
    /// </summary>
    public enum FirmwareUploadStates
    {
        WaitingForBootloader,
        UploadingFile,
        UploadRetry,
        UploadComplete,
        UploadFailed
    }
}
