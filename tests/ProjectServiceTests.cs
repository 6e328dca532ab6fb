/*
 * Tests ProjectService and the services it registers, driven through TestHost with the test device
 * types MotorDrive, SoftStarter, SerialLink and GenericDevice. Every test starts a new host, so
 * the transient shadow project is active before a real project is created. Event topics on the
 * root work item are recorded with host.Record or with Fired handlers to check which events fire,
 * how often and in what order. Several tests save, close and reopen a project in a second host to
 * check what the saved file keeps, and some cast the host's interfaces to ProjectService or
 * Project to reach members the interfaces do not expose.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using OEMFDTContainer.Runtime;
using OEMFDTContainer.Runtime.DTMCatalogData;
using OEMFDTContainer.Runtime.Exceptions;
using PowerSuite.ApplicationBase.Interface;
using PowerSuite.ApplicationBase.Interface.DeviceManagement;
using PowerSuite.ApplicationBase.Interface.ProjectManagement;
using PowerSuite.ApplicationBase.Interface.Services;
using PowerSuite.ApplicationBase.Module.FDT;
using PowerSuite.ApplicationBase.Module.Helpers;
using PowerSuite.ApplicationBase.Module.ProjectManagement;
using PowerSuite.ApplicationBase.Module.Services;
using SchneiderElectric.Cet.LookAndFeel;
using Xunit;

namespace PowerSuite.ApplicationBase.Module.Tests
{
    public class ProjectServiceTests
    {
        /// <summary>
        /// Executing device function "2" opens the device view in this workspace, so its SmartParts
        /// count shows whether a device window is open.
        /// </summary>
        private static IWorkspace DeviceWorkSpace(TestHost host)
        {
            return host.RootWorkItem.Workspaces["DeviceWorkSpace"];
        }

        [Fact]
        public void StartRegistersServicesAndActivatesShadowProject()
        {
            TestHost host = new TestHost();
            // The host's project service must be the concrete ProjectService, and the property
            // service, the view provider service and the GUI environment callback must already be
            // in place when the host is ready.
            ProjectService service = Assert.IsType<ProjectService>(host.Projects);
            Assert.IsType<PropertyService>(host.RootWorkItem.Services.Get<IPropertyService>());
            Assert.IsType<ViewProviderService>(host.RootWorkItem.Services.Get<IViewProviderService>());
            Assert.IsType<EnvironmentGUICallBack>(((EnvironmentCallBack)service.Environment).EnvironmentGui);
            // The shadow project's name is a directory that exists on disk, and it is the active
            // project while no real project is open.
            Assert.True(Directory.Exists(service.TransientProject.Name));
            Assert.Same(service.TransientProject, service.ActiveProject);

            // Creating a project makes it active; setting TransientMode afterwards makes
            // ActiveProject return the shadow project again.
            service.CreateProject(host.ProjectPath, host.DeviceType("MotorDrive"));
            Assert.Same(service.Project, service.ActiveProject);
            service.TransientMode = true;
            Assert.Same(service.TransientProject, service.ActiveProject);
        }

        [Fact]
        public void CreateProjectWithFirstDevice()
        {
            TestHost host = new TestHost();
            List<string> topics = new List<string>();
            // Handlers are attached before CreateProject so that every firing of these five topics
            // during creation is captured in order.
            foreach (string topic in new[] { "ProjectCreated", "DeviceAdded", "ActiveDeviceChanged", "ProjectActive", "ProjectDirty" })
            {
                host.RootWorkItem.EventTopics[topic].Fired += (s, e) => topics.Add(topic);
            }

            Assert.True(host.Projects.CreateProject(host.ProjectPath, host.DeviceType("MotorDrive")));

            IProject project = host.Projects.Project;
            Assert.Equal(host.ProjectPath, project.Name);
            // The project's temp path is the directory that holds the project file.
            Assert.Equal(Path.GetDirectoryName(host.ProjectPath), project.ProjectTempPath);
            Assert.Same(project.Machine.Devices[0], host.Projects.ActiveNode);
            Assert.True(host.Projects.IsDirty);
            Assert.True(((ProjectService)host.Projects).IsNew);
            // ProjectCreated fires twice, before the first device is added and again after it has
            // become the active node, and ProjectDirty fires three times, once after each of those
            // steps and once at the end.
            Assert.Equal(new[] { "ProjectCreated", "ProjectDirty", "DeviceAdded", "ProjectDirty", "ActiveDeviceChanged", "ProjectCreated", "ProjectActive", "ProjectDirty" }, topics);
            ILookAndFeel lookAndFeel = host.RootWorkItem.Services.Get<ILookAndFeel>();
            // CreatedTool is the look-and-feel program name and version joined by one space,
            // Creator is the machine name, and a new project starts with its modified and accessed
            // dates equal to its creation date.
            Assert.Equal(lookAndFeel.ToolIdentity.ProgramName + " " + lookAndFeel.ToolIdentity.ProgramVersion, project.CreatedTool);
            Assert.Equal(Environment.MachineName, project.Creator);
            Assert.Equal(project.Created, project.ModifiedDate);
            Assert.Equal(project.Created, project.AccessedDate);
        }

        [Fact]
        public void CreateProjectRules()
        {
            TestHost host = new TestHost();
            ProjectService service = (ProjectService)host.Projects;
            // An empty path is refused with ArgumentNullException, not with a plain
            // ArgumentException.
            Assert.Throws<ArgumentNullException>(() => service.CreateProject(string.Empty));

            // A DTMException while adding the first device closes the new project and is passed on.
            DeviceTypeInfo missing = new DeviceTypeInfo("Missing", "Missing", DTMType.dtmTypeDevice);
            Assert.Throws<DTMException>(() => service.CreateProject(host.ProjectPath, missing));
            // After the failed creation no project remains open and the service does not report
            // itself dirty.
            Assert.Null(service.Project);
            Assert.False(service.IsDirty);

            // A project may be created without a first device; while it is open, a second
            // CreateProject returns false with or without a device type, and the open project
            // stays dirty.
            Assert.True(service.CreateProject(host.ProjectPath + "A"));
            Assert.Empty(service.Project.Machine.Devices);
            Assert.False(service.CreateProject(host.ProjectPath + "B"));
            Assert.False(service.CreateProject(host.ProjectPath + "C", host.DeviceType("MotorDrive")));
            Assert.True(service.IsDirty);
        }

        [Fact]
        public void OpenSavedProject()
        {
            TestHost host = new TestHost();
            host.Projects.CreateProject(host.ProjectPath, host.DeviceType("MotorDrive"));
            host.Projects.AddDevice(host.DeviceType("SoftStarter"));
            // An empty path saves to the project's own path, which is why the second host can open
            // host.ProjectPath afterwards.
            host.Projects.SaveProject(string.Empty, null);
            host.Projects.CloseProject(false);

            TestHost other = new TestHost();
            // The recorder is attached before opening so that the single ProjectOpen event is
            // caught.
            List<EventArgs> opened = other.Record("ProjectOpen");
            // The project is opened by a second host, so everything checked below comes from the
            // saved file, not from the first host's memory.
            Assert.True(other.Projects.OpenProject(host.ProjectPath, DataAccessModeEnum.DAM_DATABASE_AND_FILE_READWRITE, null));

            List<ILogicalDevice> devices = other.Projects.Project.Machine.Devices;
            Assert.Equal(2, devices.Count);
            // After opening, the first device becomes the active node and each device is
            // registered with the context service under its own id, so a lookup by id returns the
            // same object.
            Assert.Same(devices[0], other.Projects.ActiveNode);
            Assert.Same(devices[1], other.RootWorkItem.Services.Get<IContextService>().GetContext(devices[1].Id));
            Assert.Equal("Starter 1", other.Property(devices[1].Id, "Tag"));
            Assert.Equal(Environment.MachineName, other.Projects.Project.Creator);
            Assert.Equal(host.ProjectPath, ((ProjectEventArgs)Assert.Single(opened)).ProjectName);
            // A project that has just been opened is not dirty, unlike a newly created one.
            Assert.False(other.Projects.IsDirty);
        }

        [Fact]
        public void OpenProjectRules()
        {
            TestHost host = new TestHost();
            ProjectService service = (ProjectService)host.Projects;
            service.CreateProject(host.ProjectPath);
            service.SaveProject(string.Empty, null);
            service.CloseProject(false);
            // A project saved without any device cannot be reopened: the one-argument open throws
            // FormatException.
            Assert.Throws<FormatException>(() => service.OpenProject(host.ProjectPath));

            // A generic DTM that fails while it is opened is recorded as the last DTM error.
            service.CreateProject(host.ProjectPath + "G", host.DeviceType("MotorDrive"));
            // AddConnectionPoint also takes DTM import XML; this GenericDevice carries a Colour
            // parameter, and its DTM fails when the saved project is reopened.
            IConnectionPoint generic = service.AddConnectionPoint("<DTM deviceType=\"GenericDevice\"><Parameter name=\"Colour\" value=\"red\"/></DTM>");
            service.SaveProject(string.Empty, null);
            service.CloseProject(false);
            // Opening still succeeds despite the failing DTM; its id and a message that names the
            // parameter are kept in LastDTMErrorId and LastDTMError.
            Assert.True(service.OpenProject(host.ProjectPath + "G"));
            Assert.Equal(generic.Id, service.LastDTMErrorId);
            Assert.Contains("Colour", service.LastDTMError);

            // The one-argument open is read-only.
            Assert.Throws<InvalidOperationException>(() => service.SaveProject(string.Empty, null));
        }

        [Fact]
        public void SaveAndSaveAs()
        {
            TestHost host = new TestHost();
            ProjectService service = (ProjectService)host.Projects;
            service.CreateProject(host.ProjectPath, host.DeviceType("MotorDrive"));
            // The creation date is taken before saving so the dates stamped by the save can be
            // compared with it.
            DateTime created = service.Project.Created;
            List<EventArgs> beforeSave = host.Record("BeforeProjectSaved");
            List<EventArgs> saved = host.Record("ProjectSaved");

            Assert.True(service.SaveProject(string.Empty, null));
            Assert.False(service.IsDirty);
            Assert.False(service.IsNew);
            // Saving stamps a modified date later than the creation date and sets the accessed
            // date to the same instant; it also clears the dirty and new flags and fires
            // BeforeProjectSaved and ProjectSaved once each.
            Assert.True(service.Project.ModifiedDate > created);
            Assert.Equal(service.Project.ModifiedDate, service.Project.AccessedDate);
            Assert.Single(beforeSave);
            Assert.Single(saved);

            string copyPath = host.ProjectPath + "Copy";
            // A non-empty path saves a copy; reopening the copy in a new host shows the same
            // modified date, the original creation date and the one device.
            Assert.True(service.SaveProject(copyPath, null));
            TestHost other = new TestHost();
            Assert.True(other.Projects.OpenProject(copyPath, DataAccessModeEnum.DAM_DATABASE_AND_FILE_READWRITE, null));
            Assert.Equal(service.Project.ModifiedDate, other.Projects.Project.ModifiedDate);
            Assert.Equal(created, other.Projects.Project.Created);
            Assert.Single(other.Projects.Project.Machine.Devices);
        }

        [Fact]
        public void CloseDevicesProjectAndShadowProject()
        {
            TestHost host = new TestHost();
            ProjectService service = (ProjectService)host.Projects;
            service.CreateProject(host.ProjectPath, host.DeviceType("MotorDrive"));
            // Function "2" opens the device view, so one smart part is in the workspace before
            // anything is closed.
            service.ActiveNode.ExecuteFunction("2");
            Assert.Single(DeviceWorkSpace(host).SmartParts);
            List<EventArgs> closing = host.Record("ProjectClosing");
            List<EventArgs> closed = host.Record("ProjectClosed");

            // CloseAllDevices removes the view; CloseProject then clears Project and ActiveNode,
            // falls back to the shadow project and fires ProjectClosing and ProjectClosed once
            // each.
            Assert.True(service.CloseAllDevices(false));
            Assert.Empty(DeviceWorkSpace(host).SmartParts);
            Assert.True(service.CloseProject(false));
            Assert.Null(service.Project);
            Assert.Null(service.ActiveNode);
            Assert.Same(service.TransientProject, service.ActiveProject);
            Assert.Single(closing);
            Assert.Single(closed);

            bool shadowDisposed = false;
            // The Disposed event of the shadow project's frame project shows that
            // CloseShadowProject disposes it.
            service.TransientProject.ProjectInternal.Events.Disposed += sender => shadowDisposed = true;
            service.CloseShadowProject();
            Assert.True(shadowDisposed);
        }

        [Fact]
        public void AddDevicesAndConnectionPoints()
        {
            TestHost host = new TestHost();
            ProjectService service = (ProjectService)host.Projects;
            service.CreateProject(host.ProjectPath, host.DeviceType("MotorDrive"));
            List<EventArgs> added = host.Record("DeviceAdded");
            List<string> nodes = new List<string>();
            // The NodeAdded handler is attached after the first device exists, so only nodes added
            // from here on are recorded.
            service.Project.ProjectInternal.Topology.Events.NodeAdded += (sender, nodeId, parentId) => nodes.Add(nodeId);

            ILogicalDevice starter = service.AddDevice(host.DeviceType("SoftStarter"));
            IConnectionPoint link = service.AddConnectionPoint(host.DeviceType("SerialLink"));
            // Three forms of AddConnectionPoint are used: from a device type, from a DTM list item
            // already in this project, and from import XML.
            IConnectionPoint listed = service.AddConnectionPoint(
                service.Project.ProjectInternal.DTMs.AddDTM(new DTMDeviceTypeInfo(host.DeviceType("SerialLink"))));
            IConnectionPoint imported = service.AddConnectionPoint("<DTM deviceType=\"SerialLink\"><Parameter name=\"Port\" value=\"COM4\"/></DTM>");

            // Only the soft starter raises DeviceAdded; the three connection points add topology
            // nodes but raise no DeviceAdded event.
            Assert.Equal(starter.Id, ((DeviceEventArgs)Assert.Single(added)).DeviceId);
            Assert.Same(starter, service.GetLogicalDevice(starter.Id));
            Assert.Equal(new[] { link, listed, imported }, service.Project.ConnectionPoints);
            Assert.Equal(new[] { link.Id, listed.Id, imported.Id }, nodes);
            // Five nodes in all: the drive, the starter and the three connection points.
            Assert.Equal(5, service.NodesCount);
            string port;
            // The imported Port parameter must reach the DTM itself: it is read back through the
            // Cet DTM core interface while the proxy is open, and the using block disposes the
            // proxy.
            using (IDTMProxy proxy = imported.DTMListItem.OpenDTM())
            {
                ((SchneiderElectric.Cet.FrameDtm.ICetDtmCore)proxy.FDTDTM).GetProperty("Port", out port);
            }
            Assert.Equal("COM4", port);

            // There is no default connection point until one point's IsDefault is set, and then
            // that point is returned.
            Assert.Null(service.DefaultConnectionPoint);
            listed.IsDefault = true;
            Assert.Same(listed, service.DefaultConnectionPoint);

            // A connection point of another open project is copied into this one.
            IFrameProject otherProject = host.RootWorkItem.Services.Get<IfdtContainerService>().FdtContainer
                .CreateProject(host.ProjectPath + "Other", null, Loglistener.Instance);
            // This frame project belongs to the same container but not to the service's project;
            // adding its connection point must put the point's DTM id into this project's DTM
            // list.
            IConnectionPoint other = new GenericConnectionPoint(otherProject.DTMs.AddDTM(new DTMDeviceTypeInfo(host.DeviceType("SerialLink"))));
            ((Project)service.Project).AddConnectionPoint(other);
            Assert.Contains(other.Id, service.Project.ProjectInternal.DTMs.Cast<IDTMListItem>().Select(item => item.DTMID));
        }

        [Fact]
        public void DtmEventsBecomeProjectEvents()
        {
            TestHost host = new TestHost();
            host.Projects.CreateProject(host.ProjectPath, host.DeviceType("MotorDrive"));
            host.Projects.SaveProject(string.Empty, null);
            List<EventArgs> parameters = host.Record("DeviceParametersChanged");
            List<EventArgs> dirty = host.Record("ProjectDirty");
            List<EventArgs> finished = host.Record("DeviceFunctionFinished");
            List<EventArgs> errors = host.Record("DeviceError");

            // Function "2" opens the drive view, editing its Tag field changes a parameter, and
            // function "99" is one the DTM does not have, so it is reported as a device error
            // whose message contains the id.
            host.Projects.ActiveNode.ExecuteFunction("2");
            DeviceWorkSpace(host).SmartParts.Cast<Control>().Single().Controls.Find("Tag", true)[0].Text = "Pump";
            host.Projects.ActiveNode.ExecuteFunction("99");

            // The edit yields exactly one DeviceParametersChanged event and makes the project
            // dirty, and the first finished function is "2" with success.
            Assert.Single(parameters);
            Assert.NotEmpty(dirty);
            Assert.True(host.Projects.IsDirty);
            DeviceFunctionEventArgs done = (DeviceFunctionEventArgs)finished[0];
            Assert.Equal("2", done.FunctionId);
            Assert.True(done.Success);
            Assert.Contains("99", ((DeviceProgressEventArgs)Assert.Single(errors)).Message);
        }

        [Fact]
        public void DisconnectErrorDisconnectsDefaultConnectionPoint()
        {
            TestHost host = new TestHost();
            host.Projects.CreateProject(host.ProjectPath, host.DeviceType("MotorDrive"));
            IConnectionPoint link = host.Projects.AddConnectionPoint(host.DeviceType("SerialLink"));
            link.IsDefault = true;
            List<EventArgs> states = host.Record("DeviceStateChanged");
            List<EventArgs> errors = host.Record("DeviceError");

            // Resetting the link answers OK, then the link reports "DTM_Disconnect".
            MessageBoxAnswer.Next("OK");
            // Function "2" on the link shows a modal box; the timer set up just before by
            // MessageBoxAnswer.Next clicks OK so that the call can return.
            using (IDTMProxy proxy = link.DTMListItem.OpenDTM())
            {
                proxy.InvokeFunction("2");
            }

            // The disconnect appears as one DeviceStateChanged event for the link, with the
            // offline state, and raises no DeviceError.
            DeviceEventArgs state = (DeviceEventArgs)Assert.Single(states);
            Assert.Equal(link.Id, state.DeviceId);
            Assert.Equal(DTMStateEnum.DTM_OFFLINE, state.State);
            Assert.Empty(errors);
        }

        [Fact]
        public void CultureChangeAndOperationContext()
        {
            TestHost host = new TestHost();
            ProjectService service = (ProjectService)host.Projects;
            // The first culture is set before any project exists; the second change, made with a
            // project open, must reach the active device, whose Culture property then reads fr-FR.
            service.ChangeCulture(new CultureInfo("de-DE"));
            service.CreateProject(host.ProjectPath, host.DeviceType("MotorDrive"));
            service.ChangeCulture(new CultureInfo("fr-FR"));
            Assert.Equal("fr-FR", host.Property(service.ActiveNode.Id, "Culture"));

            // Valid when every bit of the context is set in the current one.
            service.OperationContext = (OperationContext)3;
            // With the current context 3 (bits 1 and 2), context 1 is valid, None is valid, and 5
            // (bits 1 and 4) is not, because bit 4 is missing from 3.
            Assert.True(service.IsValidOperationContext((OperationContext)1));
            Assert.True(service.IsValidOperationContext(OperationContext.None));
            Assert.False(service.IsValidOperationContext((OperationContext)5));
        }
    }
}
