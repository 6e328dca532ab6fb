using System.Collections.Generic;

namespace PowerSuite.ApplicationBase.Interface.ProjectManagement
{
    /// <summary>
    /// The logical devices and connection points of a project.
    /// </summary>
    public interface IMachine
    {
        List<ILogicalDevice> Devices { get; }

        List<IConnectionPoint> ConnectionPoints { get; }
    }
}
