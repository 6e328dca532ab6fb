using PowerSuite.ApplicationBase.Interface.ProjectManagement;

namespace PowerSuite.ApplicationBase.Interface.Services
{
    /// <summary>
    /// Keeps what the application stores about a project beside the container's own data.
    /// </summary>
    public interface IProjectStorageService
    {
        /// <summary>
        /// Takes the project's current data, to be written by the next save.
        /// </summary>
        void VisitToUpdate(IProject project);

        /// <summary>
        /// Gives the stored data back to an opened project.
        /// </summary>
        void VisitForUpdate(IProject project);

        void SaveProject(string projectId);

        void SaveProjectAs(string projectId, string newName);
    }
}
