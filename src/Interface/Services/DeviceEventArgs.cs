using System;
using OEMFDTContainer.Runtime;

namespace PowerSuite.ApplicationBase.Interface.Services
{
    /// <summary>
    /// Names the device (DTM ID) an event is about, with the outcome and DTM state where the event
    /// has them.
    /// </summary>
    public class DeviceEventArgs : EventArgs
    {
        public DeviceEventArgs()
        {
        }

        public DeviceEventArgs(string deviceId)
        {
            DeviceId = deviceId;
        }

        public DeviceEventArgs(string deviceId, bool success, DTMStateEnum state)
            : this(deviceId)
        {
            Success = success;
            State = state;
        }

        public string DeviceId { get; private set; }

        public bool Success { get; private set; }

        public DTMStateEnum State { get; private set; }
    }

    /// <summary>
    /// A device function that finished, and whether it succeeded.
    /// </summary>
    public class DeviceFunctionEventArgs : DeviceEventArgs
    {
        public DeviceFunctionEventArgs(string deviceId, bool success, string functionId)
            : base(deviceId, success, default(DTMStateEnum))
        {
            FunctionId = functionId;
        }

        public string FunctionId { get; private set; }
    }

    /// <summary>
    /// Progress or an error message of a device.
    /// </summary>
    public class DeviceProgressEventArgs : DeviceEventArgs
    {
        public DeviceProgressEventArgs(string deviceId, int progress, string message)
            : base(deviceId)
        {
            Progress = progress;
            Message = message;
        }

        public int Progress { get; private set; }

        public string Message { get; private set; }
    }
}
