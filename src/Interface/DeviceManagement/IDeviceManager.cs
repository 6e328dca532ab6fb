namespace PowerSuite.ApplicationBase.Interface.DeviceManagement
{
    /// <summary>
    /// Routes the windows and dialogs of DTMs to their devices.
    /// </summary>
    public interface IDeviceManager
    {
        void RegisterDevice(string dtmID, IDevice device);
    }
}
