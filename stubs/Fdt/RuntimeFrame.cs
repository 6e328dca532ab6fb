// Stand-in for the FDT container runtime's entry point: creates and opens projects on disk and
// offers the device types of the embedded catalog.
using System;
using System.Collections.Generic;
using OEMFDTContainer.Runtime.Callbacks;
using OEMFDTContainer.Runtime.DTMCatalogData;
using OEMFDTContainer.Runtime.Exceptions;
using StandIn.Devices;

namespace OEMFDTContainer.Runtime
{
    /// <summary>The container runtime: its device catalog and its open projects.</summary>
    public class RuntimeFrame
    {
        private readonly List<DeviceTypeEntry> catalog;
        private readonly List<FrameProject> openProjects = new List<FrameProject>();

        /// <summary>Creates the runtime and reads the embedded device catalog.</summary>
        public RuntimeFrame()
        {
            catalog = CatalogFile.Load();
        }

        /// <summary>The device types that can be added to a project.</summary>
        public IEnumerable<DeviceTypeInfo> DeviceCatalog
        {
            get { return catalog.ConvertAll(e => e.Info); }
        }

        internal IEnumerable<FrameProject> OpenProjects
        {
            get { return openProjects; }
        }

        /// <summary>
        /// Makes a new project in a folder at the given path and writes its file at once. The
        /// project's name is the path.
        /// </summary>
        public IFrameProject CreateProject(string path, IEnvironment environment, ILogEventListener log)
        {
            FrameProject project = FrameProject.Create(this, path, environment, log);
            openProjects.Add(project);
            return project;
        }

        /// <summary>
        /// Opens the project at the given path; null when it has no project file. No user
        /// information is reported. A read-only project refuses to save.
        /// </summary>
        public IFrameProject OpenProject(string path, IEnvironment environment, DataAccessModeEnum mode, out UserInformation[] userInformation, ILogEventListener log)
        {
            userInformation = new UserInformation[0];
            bool readOnly = mode == DataAccessModeEnum.DAM_DATABASE_AND_FILE_RDONLY;
            FrameProject project = FrameProject.Open(this, path, readOnly, environment, log);
            if (project != null)
            {
                openProjects.Add(project);
            }
            return project;
        }

        /// <summary>Collects garbage and waits for pending finalizers.</summary>
        public void ForceGarbageCollection()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>Returns the catalog entry of a device type; throws DTMException for an unknown one.</summary>
        internal DeviceTypeEntry GetEntry(string deviceTypeId)
        {
            DeviceTypeEntry entry = catalog.Find(e => e.Info.Id == deviceTypeId);
            if (entry == null)
            {
                throw new DTMException("The device type " + deviceTypeId + " is not in the catalog.");
            }
            return entry;
        }

        internal void Forget(FrameProject project)
        {
            openProjects.Remove(project);
        }
    }
}
