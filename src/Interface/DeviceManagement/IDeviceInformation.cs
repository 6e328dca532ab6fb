namespace PowerSuite.ApplicationBase.Interface.DeviceManagement
{
    /// <summary>
    /// Name and id of a device.
    /// </summary>
    public interface IDeviceInformation
    {
    }
}
