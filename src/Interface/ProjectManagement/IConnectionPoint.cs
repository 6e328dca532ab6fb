using OEMFDTContainer.Runtime;

namespace PowerSuite.ApplicationBase.Interface.ProjectManagement
{
    /// <summary>
    /// A communication connection point of a project, backed by one DTM.
    /// </summary>
    public interface IConnectionPoint
    {
        string Id { get; }

        IDTMListItem DTMListItem { get; }

        bool IsDefault { get; set; }

        void DisConnect(bool force);
    }
}
