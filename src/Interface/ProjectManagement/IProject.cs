/*
 * Declares a project as the application sees it. It has a name, the container project behind it, a
 * machine holding its devices and connection points, and settable creation, modification and
 * access metadata. Callers add logical devices and connection points through it, look a device up
 * by id, and save or close it.
 */
using System;
using System.Collections.Generic;
using OEMFDTContainer.Runtime;
using OEMFDTContainer.Runtime.DTMCatalogData;

namespace PowerSuite.ApplicationBase.Interface.ProjectManagement
{
    /// <summary>
    /// A user or shadow project: its container project, its devices and its metadata.
    /// </summary>
    public interface IProject
    {
        string Name { get; }

        IFrameProject ProjectInternal { get; }

        IMachine Machine { get; }

        List<IConnectionPoint> ConnectionPoints { get; }

        string ProjectTempPath { get; set; }

        DateTime Created { get; set; }

        string Creator { get; set; }

        string CreatedTool { get; set; }

        DateTime ModifiedDate { get; set; }

        DateTime AccessedDate { get; set; }

        ILogicalDevice AddLogicalDevice(DeviceTypeInfo deviceTypeInfo);

        IConnectionPoint AddConnectionPoint(DeviceTypeInfo deviceTypeInfo);

        IConnectionPoint AddConnectionPoint(IDTMListItem dtmListItem);

        ILogicalDevice GetLogicalDevice(string id);

        void SaveProject(bool saveAll);

        void CloseProject(bool force);
    }
}
