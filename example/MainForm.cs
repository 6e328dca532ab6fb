/*
 * Builds the main window around the root WorkItem that Host.Start returns, and drives the module's
 * IProjectService from menu clicks. Each menu action goes through Run, so a thrown exception
 * becomes an error box rather than escaping the handler. The window keeps no project state of its
 * own. Handlers on the module's project event topics redraw the title and list through
 * ShowProject. The ActiveDeviceChanged topic rebuilds the Functions menu, and selecting a listed
 * device writes the service's ActiveNode.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using OEMFDTContainer.Runtime;
using OEMFDTContainer.Runtime.DTMCatalogData;
using PowerSuite.ApplicationBase.Interface.ProjectManagement;
using PowerSuite.ApplicationBase.Interface.Services;
using PowerSuite.ApplicationBase.Module;
using PowerSuite.ApplicationBase.Module.Commands;

namespace ExampleHost
{
    /// <summary>
    /// The host's main window: the File menu, a menu that adds catalog devices, the active device's
    /// Functions menu, and the list of the project's devices and connection points, where the
    /// selected device becomes the active one.
    /// </summary>
    public class MainForm : Form
    {
        private readonly WorkItem rootWorkItem;
        private readonly IProjectService projectService;
        private readonly MenuStrip menuStrip = new MenuStrip();
        private readonly ListBox deviceList = new ListBox { Dock = DockStyle.Fill, DisplayMember = "Name" };
        /// <summary>
        /// Read once at construction from the Commands folder beside the module assembly, and
        /// reused for every Functions menu.
        /// </summary>
        private readonly string menuTemplate;
        /// <summary>
        /// Null while no device is active or its DTM gave no menu; otherwise it is the menu now in
        /// menuStrip.
        /// </summary>
        private ToolStripMenuItem functionsMenu;

        public MainForm()
        {
            ClientSize = new System.Drawing.Size(640, 360);
            // The services and the module must exist before projectService is fetched, so Start
            // runs before any menu is built.
            rootWorkItem = Host.Start(this);
            projectService = rootWorkItem.Services.Get<IProjectService>();
            menuTemplate = File.ReadAllText(Path.Combine(
                Path.GetDirectoryName(typeof(ApplicationBaseModuleInit).Assembly.Location), "Commands", "DeviceMenuTemplate.xml"));

            ToolStripMenuItem fileMenu = new ToolStripMenuItem("&File");
            fileMenu.DropDownItems.Add("&New...", null, (s, e) => Run(NewProject));
            fileMenu.DropDownItems.Add("&Open...", null, (s, e) => Run(OpenProject));
            fileMenu.DropDownItems.Add("&Save", null, (s, e) => Run(() => projectService.SaveProject(string.Empty, null)));
            fileMenu.DropDownItems.Add("Save &As...", null, (s, e) => Run(SaveProjectAs));
            fileMenu.DropDownItems.Add("&Close", null, (s, e) => Run(() => projectService.CloseProject(false)));
            ToolStripMenuItem addMenu = new ToolStripMenuItem("&Add");
            // Generic DTMs get no Add entry; device and device-type DTMs alike become menu items.
            foreach (DeviceTypeInfo deviceType in Catalog.Where(type => type.DTMType != DTMType.GENERIC_DTM))
            {
                // A copy per pass, so each item's handler keeps its own device type.
                DeviceTypeInfo type = deviceType;
                addMenu.DropDownItems.Add(type.Name, null, (s, e) => Run(() => AddDevice(type)));
            }
            menuStrip.Items.AddRange(new ToolStripItem[] { fileMenu, addMenu });
            deviceList.SelectedIndexChanged += (s, e) => SelectDevice();
            // The Fill list is added before the menu, so the menu docks at the top first and the
            // list takes the space left.
            Controls.Add(deviceList);
            Controls.Add(menuStrip);
            MainMenuStrip = menuStrip;

            // Each of these topics can change the title, the dirty mark or the items, so all of
            // them redraw through ShowProject.
            foreach (string topic in new[] { "ProjectCreated", "ProjectOpen", "ProjectSaved", "ProjectClosed", "ProjectDirty", "ProjectClean", "DeviceAdded" })
            {
                rootWorkItem.EventTopics[topic].Fired += (s, e) => ShowProject();
            }
            rootWorkItem.EventTopics["ActiveDeviceChanged"].Fired += (s, e) => BuildFunctionsMenu();
            ShowProject();
        }

        public WorkItem RootWorkItem
        {
            get { return rootWorkItem; }
        }

        /// <summary>
        /// The Functions menu of the active device, or null when there is none.
        /// </summary>
        public ToolStripMenuItem FunctionsMenu
        {
            get { return functionsMenu; }
        }

        /// <summary>
        /// A fresh array from the container's catalog on each read; it needs FdtContainer to have
        /// been set up.
        /// </summary>
        private DeviceTypeInfo[] Catalog
        {
            get { return rootWorkItem.Services.Get<IfdtContainerService>().FdtContainer.DeviceCatalog.ToArray(); }
        }

        /// <summary>
        /// Opens the project at the path, or creates it with a first device of the catalog type.
        /// </summary>
        public void OpenOrCreate(string path, string deviceTypeId)
        {
            // Opening or creating and the marking all run inside Run, so a failure shows an error
            // box and skips the marking.
            Run(() =>
            {
                // An existing folder is opened read-write for database and file; any other path is
                // created as a new project.
                if (Directory.Exists(path))
                {
                    projectService.OpenProject(path, DataAccessModeEnum.DAM_DATABASE_AND_FILE_READWRITE, null);
                }
                else
                {
                    // First throws when no catalog type has that id, and Run shows this as an
                    // error.
                    projectService.CreateProject(path, Catalog.First(type => type.Id == deviceTypeId));
                }
                MarkDefaultConnectionPoint();
            });
        }

        private void NewProject()
        {
            using (PathDialog dialog = new PathDialog("New project", Catalog.Where(type => type.DTMType == DTMType.dtmTypeDevice)))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    projectService.CreateProject(dialog.ProjectPath, dialog.DeviceType);
                }
            }
        }

        private void OpenProject()
        {
            using (PathDialog dialog = new PathDialog("Open project", null))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    projectService.OpenProject(dialog.ProjectPath, DataAccessModeEnum.DAM_DATABASE_AND_FILE_READWRITE, null);
                    // After an open, the first connection point is made default if none is.
                    MarkDefaultConnectionPoint();
                }
            }
        }

        private void SaveProjectAs()
        {
            using (PathDialog dialog = new PathDialog("Save project as", null))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    projectService.SaveProject(dialog.ProjectPath, null);
                }
            }
        }

        /// <summary>
        /// A device becomes the active one; a connection point is added to the topology.
        /// </summary>
        private void AddDevice(DeviceTypeInfo deviceType)
        {
            // A device-type DTM is added as a connection point of the topology, not as a device,
            // and does not become the active node.
            if (deviceType.DTMType == DTMType.dtmTypeDeviceType)
            {
                projectService.AddConnectionPoint(deviceType);
                MarkDefaultConnectionPoint();
                ShowProject();
            }
            else
            {
                projectService.ActiveNode = projectService.AddDevice(deviceType);
            }
        }

        /// <summary>
        /// The first connection point is the host's communication connection point.
        /// </summary>
        private void MarkDefaultConnectionPoint()
        {
            IProject project = projectService.Project;
            // Marking happens only with an open project that has connection points and no default
            // yet. With two points and no default, the first becomes default, and a second call
            // changes nothing.
            if (project != null && project.ConnectionPoints.Count > 0 && projectService.DefaultConnectionPoint == null)
            {
                project.ConnectionPoints[0].IsDefault = true;
            }
        }

        private void ShowProject()
        {
            IProject project = projectService.Project;
            // With no project the title is the product name alone. With project Plant and unsaved
            // changes it is the product name, " - Plant" and an asterisk.
            Text = project == null
                ? Application.ProductName
                : Application.ProductName + " - " + project.Name + (projectService.IsDirty ? "*" : string.Empty);
            deviceList.Items.Clear();
            if (project != null)
            {
                foreach (ILogicalDevice device in project.Machine.Devices)
                {
                    deviceList.Items.Add(new ListEntry(device.DTMListItem, device));
                }
                foreach (IConnectionPoint point in project.ConnectionPoints)
                {
                    // Connection points carry no device, so selecting one never changes the active
                    // node.
                    deviceList.Items.Add(new ListEntry(point.DTMListItem, null));
                }
            }
        }

        private void SelectDevice()
        {
            ListEntry entry = deviceList.SelectedItem as ListEntry;
            // Ignores an empty selection, connection points and the device already active, so
            // reselecting does not assign ActiveNode again.
            if (entry != null && entry.Device != null && entry.Device != projectService.ActiveNode)
            {
                projectService.ActiveNode = entry.Device;
            }
        }

        /// <summary>
        /// Builds the active device's Functions menu from its DTM and the module's menu template.
        /// </summary>
        private void BuildFunctionsMenu()
        {
            // The old menu is removed first, so the strip holds at most one Functions menu, and
            // the field stays null if the new build gives none.
            if (functionsMenu != null)
            {
                menuStrip.Items.Remove(functionsMenu);
                functionsMenu = null;
            }
            ILogicalDevice device = projectService.ActiveNode;
            if (device == null)
            {
                return;
            }
            DevicemenuBuilder builder = new DevicemenuBuilder(device.DTMListItem.DTMDeviceTypeInfo.DTMType.ToString(), menuTemplate, projectService);
            // The DTM proxy lives only while the menu is built and is disposed right after.
            using (IDTMProxy proxy = device.DTMListItem.OpenDTM())
            {
                functionsMenu = builder.GetMenuFromDTM(proxy);
            }
            if (functionsMenu != null)
            {
                menuStrip.Items.Add(functionsMenu);
            }
        }

        /// <summary>
        /// Runs a UI action and turns any exception into a modal error box over this window,
        /// captioned with the product name; nothing is rethrown.
        /// </summary>
        private void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// A project item as the device list shows it.
        /// </summary>
        private class ListEntry
        {
            /// <summary>
            /// Name joins the DTM type and the DTM ID with a space, and the list shows it through
            /// DisplayMember; device is null for connection points.
            /// </summary>
            public ListEntry(IDTMListItem item, ILogicalDevice device)
            {
                Name = item.DTMDeviceTypeInfo.DTMType + " " + item.DTMID;
                Device = device;
            }

            public string Name { get; private set; }

            public ILogicalDevice Device { get; private set; }
        }
    }
}
