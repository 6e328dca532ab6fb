using System;
using OEMFDTContainer.Runtime;
using PowerSuite.ApplicationBase.Interface.PropertyManagement;

namespace PowerSuite.ApplicationBase.Interface.ProjectManagement
{
    /// <summary>
    /// A device of a project, backed by one DTM. Its context id is the DTM ID.
    /// </summary>
    public interface ILogicalDevice : IContext
    {
        IDTMListItem DTMListItem { get; }

        void RegisterProxy(Type type, object proxy);

        void ExecuteFunction(string functionId);
    }
}
