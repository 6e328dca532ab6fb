/*
 * Defines the service that creates, opens, saves and closes the user project and adds devices and
 * connection points to it. Open and save take a container progress callback, and each lifecycle
 * call returns a bool. It also exposes the environment, a dirty flag and a settable active node.
 */
using OEMFDTContainer.Runtime;
using OEMFDTContainer.Runtime.Callbacks;
using OEMFDTContainer.Runtime.DTMCatalogData;
using PowerSuite.ApplicationBase.Interface.ProjectManagement;

namespace PowerSuite.ApplicationBase.Interface.Services
{
    /// <summary>
    /// Creates, opens, saves and closes the user project and holds its active device.
    /// </summary>
    public interface IProjectService
    {
        IEnvironment Environment { get; }

        IProject Project { get; }

        IProject ActiveProject { get; }

        /// <summary>
        /// This is the only settable member of the service, so the active device is chosen from
        /// outside.
        /// </summary>
        ILogicalDevice ActiveNode { get; set; }

        IConnectionPoint DefaultConnectionPoint { get; }

        bool IsDirty { get; }

        bool CreateProject(string fileName, DeviceTypeInfo deviceTypeInfo);

        bool OpenProject(string projectName, DataAccessModeEnum accessMode, ProgressEventHandler progressHandler);

        bool SaveProject(string newName, ProgressEventHandler progressHandler);

        bool CloseProject(bool forced);

        ILogicalDevice AddDevice(DeviceTypeInfo deviceTypeInfo);

        IConnectionPoint AddConnectionPoint(DeviceTypeInfo deviceInfo);
    }
}
