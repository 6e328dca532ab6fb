using System;

namespace PowerSuite.ApplicationBase.Interface.Services
{
    /// <summary>
    /// Names the project an event is about; empty when there is none.
    /// </summary>
    public class ProjectEventArgs : EventArgs
    {
        public ProjectEventArgs()
            : this(string.Empty)
        {
        }

        public ProjectEventArgs(string projectName)
        {
            ProjectName = projectName;
        }

        public string ProjectName { get; private set; }
    }
}
