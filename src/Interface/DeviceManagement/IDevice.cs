using OEMFDTContainer.Runtime.Callbacks;

namespace PowerSuite.ApplicationBase.Interface.DeviceManagement
{
    /// <summary>
    /// A device that shows the windows and dialogs of its DTM.
    /// </summary>
    public interface IDevice
    {
        IEnvironmentWindow DisplayWindow(string caption, bool captionIsApplicationID, bool sizable, IEnvironmentWindowCallback callback);

        IEnvironmentDialog DisplayDialog(string caption, bool captionIsApplicationID, bool sizable, IEnvironmentWindowCallback callback);
    }
}
