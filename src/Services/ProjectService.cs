using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;
using OEMFDTContainer.Runtime;
using OEMFDTContainer.Runtime.Callbacks;
using OEMFDTContainer.Runtime.DTMCatalogData;
using OEMFDTContainer.Runtime.Exceptions;
using SchneiderElectric.Cet.Cet1.Core;
using SchneiderElectric.Cet.LookAndFeel;
using PowerSuite.ApplicationBase.Interface;
using PowerSuite.ApplicationBase.Interface.DeviceManagement;
using PowerSuite.ApplicationBase.Interface.ProjectManagement;
using PowerSuite.ApplicationBase.Interface.PropertyManagement;
using PowerSuite.ApplicationBase.Interface.Services;
using PowerSuite.ApplicationBase.Module.ProjectManagement;
using PowerSuite.ApplicationBase.Module.Properties;
using Environment = PowerSuite.ApplicationBase.Interface.DeviceManagement.EnvironmentCallBack;

namespace PowerSuite.ApplicationBase.Module.Services
{
    /// <summary>
    /// Holds two projects: a hidden shadow project made at construction and the user project, of
    /// which there is at most one. TransientMode decides which of them ActiveProject returns.
    /// </summary>
    [Service(typeof(IProjectService))]
    public sealed class ProjectService : IProjectService
    {
        #region Class Data Members

        bool isNew;
        bool isDirty;
        bool busy;
        OperationContext operationContext;
        private ILogicalDevice activeNode;
        private readonly ProjectEvents events;
        private IProject transientProject;
        private IProject project;
        private IProject activeProject;

        //member variables
        private readonly IfdtContainerService fdtContainerService;
        private readonly IProjectStorageService storageService;
        private readonly IContextService contextService;
        private IEnvironment environment;
        private readonly WorkItem workItem;
        private bool isTransientMode;

        /// <summary>
        /// IProject shadow directory name
        /// </summary>
        private const string shadowDirectoryName = "ProjectData";

        /// <summary>
        /// look and feel service object
        /// </summary>
        private readonly ILookAndFeel lookAndFeelService;
        #endregion
        #region public interface
        /// <summary>
        /// Gets or sets the shell service.
        /// </summary>
        /// <value>The shell service.</value>
        [ServiceDependency]
        public IShellUIService ShellService
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectService"/> class.
        /// </summary>
        /// <param name="workItem">The _root work item.</param>
        /// <param name="fdtService">The FDT service.</param>
        /// <param name="storageService">The _storage service.</param>
        /// <param name="contextService">The context service.</param>
        /// <param name="lookAndFeelService"> look and feel service</param>
        [InjectionConstructor]
        public ProjectService(
            [ServiceDependency] WorkItem workItem,
            [ServiceDependency(Required = true)] IfdtContainerService fdtService,
            [ServiceDependency(Required = true)] IProjectStorageService storageService,
            [ServiceDependency(Required = true)] IContextService contextService,
            [ServiceDependency(Required = true)] ILookAndFeel lookAndFeelService
        )
        {
            events = workItem.Items.AddNew<ProjectEvents>();
            fdtContainerService = fdtService;
            this.storageService = storageService;
            this.contextService = contextService;
            this.lookAndFeelService = lookAndFeelService;
            this.workItem = workItem;
            // The runtime frame is initialized first because CreateShadowProject calls
            // FdtContainer.CreateProject.
            fdtContainerService.InitializeRuntimeFrame(null);
            // The environment must exist before the shadow project is created, since
            // CreateShadowProject passes it to the container.
            environment = new EnvironmentCallBack((IDBAdapter)this.storageService);
            CreateShadowProject(); //prepares the callback for the devices to load their shadows
            // The fields are set directly, not through IsDirty, so no ProjectDirty or ProjectClean
            // event is raised during construction.
            isNew = false;
            isDirty = false;
        }

        /// <summary>
        /// Gets or sets the work item.
        /// </summary>
        /// <value>The work item.</value>
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }


        /// <summary>
        /// Gets or sets the environment.
        /// </summary>
        /// <value>The environment.</value>
        public IEnvironment Environment
        {
            get { return environment; }
            set { environment = value; }
        }

        /// <summary>
        /// Gets the last DTM error identifier.
        /// </summary>
        /// <value>The last DTM error id.</value>
        public string LastDTMErrorId { get; private set; }

        /// <summary>
        /// Gets the last DTM error.
        /// </summary>
        /// <value>The last DTM error.</value>
        public string LastDTMError { get; private set; }
        #region IProjectservice Interface

        /// <summary>
        /// Creates a shadow IProject.
        /// </summary>
        /// <returns></returns>
        public void CreateShadowProject()
        {
            // A fresh GUID as the name gives each service instance its own shadow folder under
            // ProjectData.
            var frameProject = CreateShadowProject(Guid.NewGuid().ToString());
            transientProject = new Project(frameProject);
            // Must come after transientProject is assigned, because the setter copies
            // transientProject into activeProject at this moment.
            TransientMode = true;
        }

        public void CloseShadowProject()
        {
            if (transientProject != null)
            {
                transientProject.CloseProject(true);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ProjectService"/> is transient mode.
        /// </summary>
        /// <value><c>true</c> if transient mode; otherwise, <c>false</c>.</value>
        public bool TransientMode
        {
            get { return isTransientMode; }
            set
            {
                // activeProject is a copy taken here, not a live link, so each assignment to
                // project is followed by setting TransientMode again. Otherwise activeProject
                // keeps pointing at the old project.
                isTransientMode = value;
                activeProject = isTransientMode ? transientProject : project;
            }
        }
        #endregion

        /// <summary>
        /// Creates the _ project.
        /// </summary>
        /// <param name="projectName">IProject name.</param>
        /// <returns></returns>
        public bool CreateProject(string projectName)
        {
            // An empty name throws, while an already open project returns false. Only one user
            // project can be open, so callers must close the current one first.
            if (string.IsNullOrEmpty(projectName))
            {
                throw new ArgumentNullException("projectName", Resources.DT_Exception_ProjectNameIsEmpty);
            }
            if (project != null)
            {
                return false;
            }
            IFrameProject frameProject = fdtContainerService.FdtContainer.CreateProject(projectName, environment,
                                                                         Helpers.Loglistener.Instance);
            if (frameProject == null)
            {
                return false;
            }
            project = new Project(frameProject);
            TransientMode = false;
            try
            {
                // FileInfo throws on malformed paths. That failure only leaves ProjectTempPath
                // unset and creation goes on. For example, "C:\Work\Pump" gives "C:\Work", and a
                // relative name resolves against the current directory.
                project.ProjectTempPath = new FileInfo(projectName).DirectoryName;
            }
            catch (Exception)
            {
                // Do nothing
            }
            events.InvokeProjectCreated(new ProjectEventArgs(project.Name));
            IsDirty = true;
            // A created project counts as new until its first save.
            isNew = true;
            this.storageService.VisitToUpdate(project);
            RegisterEvents();
            return true;
        }

        /// <summary>
        /// Creates a project with the DTM related information OEMFDT2.0
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="deviceTypeInfo">The device type info.</param>
        /// <returns></returns>
        public bool CreateProject(string fileName, DeviceTypeInfo deviceTypeInfo)
        {
            // On success ProjectCreated is raised twice: once inside this call and again below,
            // after the first device is added.
            bool retVal = CreateProject(fileName);
            if (retVal)
            {
                // One timestamp is shared by Created, ModifiedDate and AccessedDate, so all three
                // are equal on a new project.
                DateTime time = DateTime.Now;
                project.Created = time;
                project.ModifiedDate = time;
                // Creator records the machine name, not the user name.
                project.Creator = System.Environment.MachineName;
                project.CreatedTool = string.Format("{0} {1}",
                                                    lookAndFeelService.ToolIdentity.ProgramName,
                                                    lookAndFeelService.ToolIdentity.ProgramVersion);
                project.AccessedDate = time;                
                try
                {
                    // AddDevice works on project, so it needs the project created above. The
                    // ActiveNode setter raises ActiveDeviceChanged.
                    ActiveNode = AddDevice(deviceTypeInfo);

                }
                catch (DTMException ex)
                {
                    Trace.WriteLine(ex.Message);
                    retVal = false;
                    throw;
                }
                finally
                {
                    // After a DTMException the new project is closed and dropped before the
                    // exception is rethrown. The code after this block is therefore reached only
                    // when a device was added.
                    if (!retVal)
                    {
                        project.CloseProject(true);
                        project = null;
                        IsDirty = false;
                    }
                }
                events.InvokeProjectCreated(new ProjectEventArgs(project.Name));
                // Only this overload fires the global ProjectActive topic.
                WorkItem.EventTopics["ProjectActive"].Fire(this, null, WorkItem, PublicationScope.Global);
                IsDirty = true;
                isNew = true;
            }
            else if (project == null)
            {
                // An open project keeps its dirty flag.
                IsDirty = false;
            }
            return retVal;
        }

        /// <summary>
        /// Opens the project.
        /// </summary>
        /// <param name="projectName">Name of the project.</param>
        /// <param name="accessMode">The access mode.</param>
        /// <param name="progressHandler">The progress handler.</param>
        /// <returns></returns>
        public bool OpenProject(string projectName, DataAccessModeEnum accessMode, ProgressEventHandler progressHandler)
        {
            if (string.IsNullOrEmpty(projectName))
            {
                throw new ArgumentNullException("projectName", Resources.DT_Exception_ProjectNameIsEmpty);
            }
            if (project != null)
            {
                return false;
            }
            RuntimeFrame runtimeFrame = fdtContainerService.FdtContainer;            
            try
            {
                UserInformation[] oWriteRights;
                IFrameProject frameProject = runtimeFrame.OpenProject(projectName, environment, accessMode, out oWriteRights,
                                                        Helpers.Loglistener.Instance);
                if (frameProject == null)
                {
                    return false;
                }
                // A project with no DTMs is disposed and rejected. This FormatException has no
                // inner exception, so the outer catch passes it on unchanged through the bare
                // throw.
                if (frameProject.DTMs.Count() == 0)
                {
                    frameProject.DisposeRequest(true);
                    throw new FormatException("The Project doesnot contain any devices");
                }
                // This handler is attached only while generic DTMs are being opened. Errors raised
                // in that window land in LastDTMErrorId and LastDTMError.
                frameProject.DTMs.Events.DTMError += new DTMErrorEventHandler(Events_DTMError);
                IDTMProxy proxy = null;
                try
                {
                    if (frameProject.DTMs.Count() != 0)
                    {
                        foreach (IDTMListItem listItem in frameProject.DTMs)
                        {
                            // Only generic DTMs are opened here. Any error while opening one is
                            // reported through the handler attached above.
                            if (listItem.DTMDeviceTypeInfo.DTMType == DTMType.GENERIC_DTM)
                            {
                                if (proxy != null)
                                {
                                    proxy.Dispose();
                                }
                                proxy = listItem.OpenDTM();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.Message);
                    //Error while opening the project. Requesting to dispose the project
                    frameProject.DTMs.Events.DTMError -= Events_DTMError;
                    frameProject.DisposeRequest(true);
                    throw;
                }
                finally
                {
                    if (frameProject.DTMs != null)
                    {
                        frameProject.DTMs.Events.DTMError -= Events_DTMError;
                    }
                    if (proxy != null)
                    {
                        proxy.Dispose();
                    }
                }                     
                // The wrapper is created only after the checks pass. Setting TransientMode
                // afterwards switches activeProject from the shadow project to this one.
                project = new Project(frameProject);
                TransientMode = false;
                storageService.VisitForUpdate(project);
            }
            catch (Exception e)
            {
                // Unwraps a FormatException that was wrapped by lower layers. Throwing the inner
                // exception this way starts a new stack trace at this line.
                if(e.InnerException is FormatException)
                {
                    throw e.InnerException;
                }
                else
                {
                    throw;
                }
            }
            // Initial active DevicePropertyProvider subject
            if (project.Machine.Devices.Count > 0)
            {
                // The first device becomes the active node. Every device then gets a property
                // provider proxy and a registered context, the same as devices added through
                // AddDevice.
                ActiveNode = project.Machine.Devices[0];

                foreach (ILogicalDevice device in project.Machine.Devices)
                {
                    AssignContext(device);
                }
            }
            RegisterEvents();
            events.InvokeProjectOpen(new ProjectEventArgs(projectName));
            // With project set, this raises ProjectClean carrying the project name.
            IsDirty = false;
            return true;
        }

        /// <summary>
        /// Gets the last error occurred in the OEMFDT
        /// </summary>
        void Events_DTMError(object sender, string dtmId, string message)
        {
            // These values persist until the next error reported during an open. They are never
            // cleared.
            LastDTMErrorId = dtmId;
            LastDTMError = message;
        }

        /// <summary>
        /// Opens the IProject.
        /// </summary>
        /// <param name="projectName">Name of the IProject.</param>
        /// <returns></returns>
        public bool OpenProject(string projectName)
        {
            // Defaults to read-only access with no progress handler.
            return OpenProject(projectName, DataAccessModeEnum.DAM_DATABASE_AND_FILE_RDONLY, null);
        }

        /// <summary>
        /// Opens the project internal. Internal return of project object is done in order to
        /// increase the performance. The identification card can be obtained from this project 
        /// object without opening of the project(which take lot of time).This project object cannot be used
        /// retrieve any information of DTM/connection point information
        /// </summary>
        /// <param name="projectName">Name of the project.</param>
        /// <returns></returns>
        public IFrameProject OpenProjectInternal(string projectName)
        {
            // Unlike OpenProject, this leaves project, TransientMode and event registration
            // untouched. The service keeps no reference to the result, so nothing here disposes
            // it.
            if (string.IsNullOrEmpty(projectName))
            {
                throw new ArgumentNullException("projectName", Resources.DT_Exception_ProjectNameIsEmpty);
            }
            RuntimeFrame runtimeFrame = fdtContainerService.FdtContainer;
            IFrameProject frameProject = null;
            try
            {
                UserInformation[] userInformation;
                frameProject = runtimeFrame.OpenProject(projectName, environment, DataAccessModeEnum.DAM_DATABASE_AND_FILE_RDONLY, out userInformation,
                                                        Helpers.Loglistener.Instance);
                if (frameProject == null)
                {
                    Trace.WriteLine("SoMove::ProjectService::OpenProject() Error While Opening the Project");
                    return null;
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged and swallowed, so a failed open returns null instead of
                // throwing.
                Trace.WriteLine("[Error]SoMove::ProjectService::OpenProject() Error=" + e.Message);
            }
            return frameProject;
        }
        /// <summary>
        /// Closes the project.
        /// </summary>
        /// <param name="forced">if set to <c>true</c> [forced].</param>
        /// <returns></returns>
        public bool CloseProject(bool forced)
        {
            // Closing with no open project counts as success and raises no events.
            if (project == null)
            {
                return true;
            }
            // Raised while project is still set, so subscribers can still reach it.
            events.InvokeProjectClosing(new ProjectEventArgs());
            //unregister all events.
            UnRegisterEvents();
            // The property provider proxies that AssignContext added leave the work item.
            foreach (ILogicalDevice device in project.Machine.Devices)
            {
                workItem.Items.Remove(device.GetPropertyProvider());
            }
            //request to close the IProject
            project.CloseProject(forced);
            //set the project object to null
            project = null;
            // Set Active node to null.
            ActiveNode = null;
            //set the new project flag to false
            isNew = false;
            //set the dirty flag to false.
            IsDirty = false;
            //switch to transient mode.
            TransientMode = true;
            // Runs before ProjectClosed is raised.
            fdtContainerService.FdtContainer.ForceGarbageCollection();
            events.InvokeProjectClosed(new ProjectEventArgs());
            return true;
        }

        /// <summary>
        /// Saves the project.
        /// </summary>
        /// <param name="newName">New name.</param>
        /// <param name="progressHandler">The progress handler.</param>
        /// <returns></returns>
        public bool SaveProject(string newName, ProgressEventHandler progressHandler)
        {
            // Returns false, rather than throwing, when nothing is open.
            if (project == null || project.ProjectInternal == null)
            {
                return false;
            }
            //call the events before the _ project is saved.
            WorkItem.EventTopics["BeforeProjectSaved"].Fire(this, null, workItem, PublicationScope.Global);
            DateTime systemDate = DateTime.Now;
            project.ModifiedDate = systemDate;
            project.AccessedDate = systemDate;
            // The storage visit and the frame save come before the storage service writes the
            // file. An empty newName saves in place; otherwise a save-as uses the same ProjectID.
            storageService.VisitToUpdate(project);
            project.SaveProject(true);
            if (string.IsNullOrEmpty(newName))
            {
                storageService.SaveProject(project.ProjectInternal.ProjectID);
            }
            else
            {
                storageService.SaveProjectAs(project.ProjectInternal.ProjectID, newName);
            }

            events.InvokeProjectSaved(new ProjectEventArgs(project.Name));
            IsDirty = false;
            // After the first save, IsNew becomes false.
            isNew = false;
            return true;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is new _ project.
        /// </summary>
        /// <value><c>true</c> if this instance is new _ project; otherwise, <c>false</c>.</value>
        public bool IsNew
        {
            get { return isNew; }
            set { isNew = value; }
        }

        /// <summary>
        /// Gits the is _ project dirty.Inidcates if any modification to the _ project was
        /// done since the project was last saved.
        /// </summary>
        /// <value><c>true</c> if this instance is the _ project dirty; otherwise, <c>false</c>.</value>
        public bool IsDirty
        {
            get { return isDirty; }
            set
            {
                // Setting true reads project.Name, so it is only valid while a project is loaded.
                // Setting false works with or without one.
                isDirty = value;
                if (isDirty)
                {
                    events.InvokeProjectDirty(new ProjectEventArgs(project.Name));
                }
                else
                {
                    events.InvokeProjectClean(project != null && project.ProjectInternal != null
                                                  ? new ProjectEventArgs(project.Name)
                                                  : new ProjectEventArgs(string.Empty));
                }
            }
        }

        /// <summary>
        /// Gets the current loaded project.
        /// </summary>
        /// <value>The _ project.</value>
        public IProject Project
        {
            get { return project; }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="ProjectService"/> is busy.
        /// </summary>
        /// <value><c>true</c> if busy; otherwise, <c>false</c>.</value>
        public bool Busy
        {
            get { return busy; }
            set { busy = value; }
        }

        /// <summary>
        /// Gets the schema path.
        /// </summary>
        /// <value>The schema path.</value>
        public string SchemaPath
        {
            get { return fdtContainerService.FdtSchemaPath; }
        }

        /// <summary>
        /// Gets or sets the operation context.
        /// </summary>
        /// <value>The operation context.</value>
        public OperationContext OperationContext
        {
            get { return operationContext; }
            set { operationContext = value; }
        }

        /// <summary>
        /// Determines whether the specified context is supported in the current operation.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>
        /// 	<c>true</c> if [is valid operation context] [the specified context]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsValidOperationContext(OperationContext context)
        {
            // True only when every bit of context is also set in operationContext. For example,
            // with operationContext 3, a context of 1 gives 3&1=1, which is true. A context of 5
            // gives 3&5=1, which is false. A context of 0 is always true.
            return (operationContext & context) == context;
        }

        /// <summary>
        /// Adds the device.
        /// </summary>
        /// <param name="deviceInfo">The device info.</param>
        /// <param name="parent">The parent.</param>
        /// <param name="channelID">The network ID.</param>
        /// <param name="validate">if set to <c>true</c> [validate].</param>
        /// <returns></returns>
        public ILogicalDevice AddDevice(DTMDeviceTypeInfo deviceInfo, IConnectionPoint parent, string channelID, bool validate)
        {
            events.InvokeDeviceAdded(new DeviceEventArgs(string.Empty));
            IsDirty = true;
            return null;
        }

        /// <summary>
        /// Needs an open user project and adds to it even while the service is in transient mode.
        /// The device gets its context before DeviceAdded is raised.
        /// </summary>
        public ILogicalDevice AddDevice(DeviceTypeInfo deviceTypeInfo)
        {
            var device = project.AddLogicalDevice(deviceTypeInfo);
            AssignContext(device);
            events.InvokeDeviceAdded(new DeviceEventArgs(device.Id));
            IsDirty = true;
            return device;
        }

        /// <summary>
        /// Each call adds a new DevicePropertyProviderProxy to the work item, until CloseProject
        /// removes it. Calling it twice for one device adds a second proxy.
        /// </summary>
        public void AssignContext(ILogicalDevice device)
        {
            //now register the provider with the device proxy
            var proxy = workItem.Items.AddNew<DevicePropertyProviderProxy>();
            // The proxy is bound to the device's DTM before being registered as its
            // IPropertyProvider.
            proxy.DTM = device.DTMListItem;

            device.RegisterProxy(typeof(IPropertyProvider), proxy);
            contextService.RegisterContext(device);
        }
        /// <summary>
        /// Removes the device from the _ project.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns></returns>
        public bool RemoveDevice(ILogicalDevice node)
        {
            events.InvokeDeviceRemoved(new DeviceEventArgs(string.Empty));
            IsDirty = true;
            return true;
        }

        /// <summary>
        /// Validates the mapping.
        /// </summary>
        /// <param name="deviceInfo">The device info.</param>
        /// <param name="parent">The parent.</param>
        /// <returns></returns>
        public bool ValidateMapping(DTMDeviceTypeInfo deviceInfo, IConnectionPoint parent)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Validates the mapping removal.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="parent">The parent.</param>
        /// <returns></returns>
        public bool ValidateMappingRemoval(ILogicalDevice node, IConnectionPoint parent)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the logical device associated with the TopologyNode 
        /// </summary>
        /// <param name="dtmID"></param>
        /// <returns></returns>
        public ILogicalDevice GetLogicalDevice(string dtmID)
        {
            // Throws a plain Exception, not a specific type, when no project is open.
            if (project == null)
            {
                throw new Exception("No Active Project!");
            }
            return project.GetLogicalDevice(dtmID);
        }

        /// <summary>
        /// Gets or sets the active node.Sets the device DTM Node the seleted device in the
        /// organization tree
        /// </summary>
        /// <value>The active node id.</value>
        public ILogicalDevice ActiveNode
        {
            get { return activeNode; }
            set { 
                // The event is raised on every set, even when the value is unchanged. A null value
                // gives a null id.
                activeNode = value; 
                events.InvokeActiveDeviceChanged(new DeviceEventArgs(value != null ? value.Id : null));
            }
        }

        /// <summary>
        /// Closes all opened devices for disposing the iproject.
        /// </summary>
        /// <param name="force">if set to <c>true</c> [force].</param>
        /// <returns></returns>
        public bool CloseAllDevices(bool force)
        {
            if (project == null)
            {
                return true;
            }
            // ProjectInternal is read without a null check, so this requires a project whose frame
            // project is still present.
            if (project.ProjectInternal.DTMs.Count() > 0)
            {
                try
                {
                    project.ProjectInternal.DisposeRequest(force);
                }
                catch (Exception)
                {
                    // A forced close swallows disposal errors. A non-forced close replaces them
                    // with a generic Exception carrying the resource message.
                    if (!force)
                    {
                        throw new Exception(Resources.DT_Exception_ErrorClosingDtms);
                    }
                }
                finally
                {
                    // Runs whether disposal succeeded or failed.
                    System.GC.Collect();
                }
            }
            return true;
        }

        /// <summary>
        /// Changes the culture.
        /// </summary>
        /// <param name="culture">The culture.</param>
        public void ChangeCulture(CultureInfo culture)
        {
            // Changing the culture with no open project does nothing.
            if (project == null)
            {
                return;
            }
            project.ProjectInternal.ChangeCulture(culture);
        }

        /// <summary>
        /// Gets the devices count.
        /// </summary>
        /// <value>The devices count.</value>
        public int NodesCount
        {
            // Requires an open project.
            get { return project.ProjectInternal.DTMs.Count(); }
        }

        public IFrameProject CreateShadowProject(string projectName)
        {
            // Plain concatenation, so with StartupPath "C:\App" and name "abc" the path is
            // "C:\App\ProjectData\abc".
            string projectShadowDirName = Application.StartupPath + "\\" + shadowDirectoryName + "\\" + projectName;
            return fdtContainerService.FdtContainer.CreateProject(projectShadowDirName, environment, Helpers.Loglistener.Instance);
        }

        public IProject ActiveProject
        {
            get
            {
                return activeProject;
            }
        }

        public IProject TransientProject
        {
            get { return transientProject; }
        }

        #endregion
        #region Event Registration
        /// <summary>
        /// Registers the events.
        /// </summary>
        private void RegisterEvents()
        {
            // Does nothing without a user project. The shadow project never gets these handlers.
            if (project != null)
            {
                var frameProjectEvents = project.ProjectInternal.Events;
                frameProjectEvents.Disposed += OnProjectDisposed;
                frameProjectEvents.Progress += OnProjectProgress;
                frameProjectEvents.DataChanged += OnProjectDataChanged;
                var proxyEvents = project.ProjectInternal.DTMs.Events;
                proxyEvents.DTMError += OnDTMError;
                proxyEvents.DTMChanged += OnDTMChanged;
                proxyEvents.DTMDownloadFinished += OnDTMDownloadFinished;
                proxyEvents.DTMParameterChanged += OnDTMParameterChanged;
                proxyEvents.DTMProgress += OnDTMProgress;
                proxyEvents.DTMStateChanged += OnDTMStateChanged;
                proxyEvents.DTMUploadFinished += OnDTMUploadFinished;
                proxyEvents.DTMPrint += OnDTMPrint;
                proxyEvents.DTMNavigation += OnDTMNavigation;
                proxyEvents.DTMFunctionFinished += OnDTMFunctionFinished;
                proxyEvents.DTMFunctionChanged += OnDTMFunctionChanged;
                TopologyEvents topologyEvents = project.ProjectInternal.Topology.Events;
                topologyEvents.NodeAdded += OnNodeAdded;
                topologyEvents.NodeMoved += OnNodeMoved;
                topologyEvents.NodeRemoved += OnNodeRemoved;
                topologyEvents.Progress += OnNodeProgress;
            }
        }

        void OnDTMFunctionChanged(object sender, string dtmID)
        {
            DeviceEventArgs args = new DeviceEventArgs(dtmID);
            events.InvokeDeviceFunctionChanged(args);
        }

        void OnDTMFunctionFinished(object sender, string dtmID, string functionID, bool success)
        {
            DeviceFunctionEventArgs args = new DeviceFunctionEventArgs(dtmID, success, functionID);
            events.InvokeDeviceFunctionFinished(args);
        }

        /// <summary>
        /// Unregisters the events.
        /// </summary>
        private void UnRegisterEvents()
        {
            if (project == null || project.ProjectInternal == null)
            {
                return;
            }
            //unregister the events of the IProject
            project.ProjectInternal.Events.Disposed -= OnProjectDisposed;
        }

        private void OnNodeRemoved(object sender, string nodeID, string parentNodeID)
        {
        }

        private void OnNodeProgress(object sender, ProgressEventArgs args)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        private void OnNodeMoved(object sender, string nodeID, string fromTopologyNodeID, string fromChannelID, string toTopologyNodeID, string toChannelID)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        private void OnNodeAdded(object sender, string nodeID, string parentNodeID)
        {
        }

        private void OnDTMNavigation(object sender, string dtmID)
        {
            // Navigation raises DeviceDataChanged but does not mark the project dirty.
            events.InvokeDeviceDataChanged(new DeviceEventArgs());
        }

        private void OnDTMPrint(object sender, string dtmID, string functionID)
        {
            events.InvokeDevicePrintRequested(new DeviceEventArgs());
        }

        private void OnDTMUploadFinished(object sender, string dtmID, bool success)
        {
            // An upload result is always reported with the DTM_OFFLINE state.
            DeviceEventArgs args = new DeviceEventArgs(dtmID, success, DTMStateEnum.DTM_OFFLINE);
            events.InvokeDeviceUploadFinished(args);
        }

        /// <summary>
        /// A single field shared by all DTMs. The state attached to a download result is whichever
        /// DTM last reported a state change.
        /// </summary>
        private DTMStateEnum lastDTMState;

        private void OnDTMStateChanged(object sender, string dtmID, DTMStateEnum dtmState, CommunicationError error)
        {
            lastDTMState = dtmState;
            // State changes are always reported with success set to true, whatever the
            // communication error.
            events.InvokeDeviceStateChanged(new DeviceEventArgs(dtmID,true ,dtmState));
        }

        private void OnDTMProgress(object sender, string dtmID, int progress, string message, bool show)
        {
            DeviceProgressEventArgs args = new DeviceProgressEventArgs(dtmID, progress, message);
            events.InvokeDeviceProgress(args);
        }

        private void OnDTMParameterChanged(object sender, string dtmID)
        {
            events.InvokeDeviceParametersChanged(this, new DeviceEventArgs());
            // Parameter and data changes mark the project dirty, which raises ProjectDirty.
            IsDirty = true;
        }

        private void OnDTMDownloadFinished(object sender, string dtmID, bool success)
        {
            DeviceEventArgs args = new DeviceEventArgs(dtmID, success, lastDTMState);
            events.InvokeDeviceDownloadFinished(args);
        }

        private void OnDTMChanged(object sender, string dtmID)
        {
            events.InvokeDeviceDataChanged(new DeviceEventArgs());
            IsDirty = true;
        }

        /// <summary>
        /// The comparison is ordinal and case-sensitive. Only the exact text "DTM_Disconnect"
        /// triggers the disconnect.
        /// </summary>
        private void OnDTMError(object sender, string dtmID, string message)
        {
            //this now means that the bus has disconnected
            //and the safest thing to do is to resest our comms object
            if (message.Equals("DTM_Disconnect"))
            {
                // Disconnects the default connection point of the active project, which is the
                // shadow project while in transient mode, if it has one. No DeviceError is raised
                // in this case.
                IConnectionPoint defaultConnectionPoint = DefaultConnectionPoint;
                if (defaultConnectionPoint != null)
                {
                    defaultConnectionPoint.DisConnect(true);
                }
                return;
            }
            // Errors are forwarded as progress arguments with progress 0.
            DeviceProgressEventArgs args = new DeviceProgressEventArgs(dtmID, 0, message);
            events.InvokeDeviceError(args);
        }

        private void OnProjectDataChanged(object sender)
        {
            IsDirty = true;
        }

        private void OnProjectProgress(object sender, ProgressEventArgs args)
        {
            // The incoming progress values are dropped, and a fixed text is passed in place of a
            // project name.
            events.InvokeProjectProgress(new ProjectEventArgs("Project Progress"));
        }

        private void OnProjectDisposed(object sender)
        {
        }
        #endregion
        /// <summary>
        /// Displays the info.
        /// </summary>
        public void DisplayFunction(string dtmType, string id)
        {
            // Does nothing without an active node. The main client area is refreshed before the
            // function runs.
            if (ActiveNode != null)
            {
                if (ShellService != null)
                {
                    ShellService.RefreshMainClientArea();
                }
                ActiveNode.ExecuteFunction(id);
            }
        }

        #region IConnectionPoint management

        /// <summary>
        /// Adds the device.
        /// </summary>
        /// <param name="deviceInfo">The device info.</param>
        /// <returns></returns>
        public IConnectionPoint AddConnectionPoint(DeviceTypeInfo deviceInfo)
        {
            // Needs an open user project and adds to it regardless of transient mode.
            return project.AddConnectionPoint(deviceInfo);
        }

        /// <summary>
        /// Adds the connection point.
        /// </summary>
        /// <param name="dtmListItem">The DTM list item.</param>
        /// <returns></returns>
        public IConnectionPoint AddConnectionPoint(IDTMListItem dtmListItem)
        {
            return project.AddConnectionPoint(dtmListItem);
        }

        /// <summary>
        /// Adds the connection point. The XML Buffer has the information about of generic iconnectionpoint
        /// </summary>
        /// <param name="xmlBuffer">The XML buffer.</param>
        /// <returns></returns>
        public IConnectionPoint AddConnectionPoint(string xmlBuffer)
        {
            DTMImportExportData dtmData = new DTMImportExportData();
            dtmData.ImportFromXML(xmlBuffer);
            // The imported DTM goes into the user project's DTM list. When the import yields no
            // item, this returns null.
            IDTMListItem dtmlistItem=project.ProjectInternal.DTMs.ImportDTM(dtmData);
            if(dtmlistItem!=null)
            {
                return project.AddConnectionPoint(dtmlistItem);
            }
            return null;
        }

        /// <summary>
        /// Removes the connection point.
        /// </summary>
        /// <param name="deviceInfo">The device info.</param>
        public bool RemoveConnectionPoint(DeviceTypeInfo deviceInfo)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the default IConnectionPoint from the _ project active/shadow _ project.
        /// </summary>
        /// <value>The default connection point.</value>
        public IConnectionPoint DefaultConnectionPoint
        {
            get
            {
                // Searches the active project, which is the shadow project in transient mode. The
                // first default point found wins, and null means there is none.
                foreach (IConnectionPoint point in activeProject.ConnectionPoints)
                {
                    if (point.IsDefault)
                    {
                        return point;
                    }
                }
                return null;
            }
        }
        #endregion
    }
}
