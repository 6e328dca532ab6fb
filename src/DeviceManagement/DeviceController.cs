using System;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using OEMFDTContainer.Runtime.Callbacks;
using PowerSuite.ApplicationBase.Interface.ProjectManagement;
using PowerSuite.ApplicationBase.Interface;
using PowerSuite.ApplicationBase.Interface.PropertyManagement;

using PowerSuite.ApplicationBase.Interface.Services;
using PowerSuite.Infrastructure.Interface.Services;
using PowerSuite.ApplicationBase.Interface.DeviceManagement;
using PowerSuite.ApplicationBase.Module.Views;
using PowerSuite.Infrastructure.Interface;


namespace PowerSuite.ApplicationBase.Module.DeviceManagement
{
    /// <summary>
    /// class representing controller for devices
    /// A new object of the controller will be created for each device (DTM instance)
    /// </summary>
    public class DeviceController : WorkItemController, IDevice
    {
        #region Local Members

        /// <summary>
        /// The view most recently shown by DisplayWindow or DisplayDialog. Only the closing of this
        /// view asks about saving.
        /// </summary>
        private IDeviceView activeView;

        #endregion

        #region Events

        /// <summary>
        /// events will be notified when a device becomes active
        /// </summary>
        public event EventHandler DeviceActivated = delegate { };

        /// <summary>
        /// events will be notified when a device becomes inactive
        /// </summary>
        public event EventHandler DeviceDeactivated = delegate { };

        /// <summary>
        /// Event will be raised when the object is disposed.
        /// </summary>
        public event EventHandler Disposed = delegate { };

        #endregion

        #region IEnvironmentGui Members

        /// <summary>
        /// Displays a window for the device in the layout workspace.
        /// </summary>
        /// <param name="caption">( in) Graphical title of the window / dialog. If the DTM is a database
        /// DTM (application), then this contains the DTM-ID. In all other cases it contains the
        /// enriched graphical name. The description of the enriched title can be found in
        /// 2.5.2.4 Enriched window and element caption.</param>
        /// <param name="captionIsApplicationID">( in) Contains <B>True</B>, when the caption is an ApplicationID (generated at GetApplication() ) or
        /// <B>False </B>at DTMs summary GUI (database window). The Application-ID is a unique identifier in the form of a string which has not to be displayed.
        /// This text may start with a forward slash <B>‘/’</B> and may contain forward slashes <B>‘/’</B>, backslashes <B>‘\‘</B> and colons <B>‘:’</B>
        /// like a normal path. However, these characters are <B>NOT</B> directory separator signs which
        /// control the creation of folders but are simply normal characters like letters or numbers.</param>
        public IEnvironmentWindow DisplayWindow(string caption,
                                            bool captionIsApplicationID,
                                            bool sizable,
                                            IEnvironmentWindowCallback callback)
        {
           
            // Each call adds a new view, and the caption serves as both title and description of
            // its SmartPartInfo.
            IDeviceView deviceView = this.WorkItem.SmartParts.AddNew<DeviceView>();
            IWorkspace workspace = this.WorkItem.Workspaces["LayoutWorkspace"];

            SmartPartInfo sInfo = new SmartPartInfo(caption, caption);
            workspace.Show(deviceView, sInfo);
            // The handler is attached once to the shared LayoutWorkspace. It fires for every smart
            // part closing there and uses activeView to pick which one prompts.
            workspace.SmartPartClosing -= new EventHandler<WorkspaceCancelEventArgs>(WorkspaceSmartPartClosing);
            workspace.SmartPartClosing += new EventHandler<WorkspaceCancelEventArgs>(WorkspaceSmartPartClosing);

            // This replaces the previously tracked view, so earlier views from this controller
            // then close without the save prompt.
            activeView = deviceView;

            return deviceView.Presenter;
        }

        /// <summary>
        /// Displays a view for the device in the layout workspace; no dialog is returned.
        /// </summary>
        /// <param name="caption">( in) Graphical title of the window / dialog. If the DTM is a database
        /// DTM (application), then this contains the DTM-ID. In all other cases it contains the
        /// enriched graphical name. The description of the enriched title can be found in
        /// 2.5.2.4 Enriched window and element caption.</param>
        /// <param name="captionIsApplicationID">( in) Contains <B>True</B>, when the caption is an ApplicationID (generated at GetApplication() ) or
        /// <B>False </B>at DTMs summary GUI (database window). The Application-ID is a unique identifier in the form of a string which has not to be displayed.
        /// This text may start with a forward slash <B>‘/’</B> and may contain forward slashes <B>‘/’</B>, backslashes <B>‘\‘</B> and colons <B>‘:’</B>
        /// like a normal path. However, these characters are <B>NOT</B> directory separator signs which
        /// control the creation of folders but are simply normal characters like letters or numbers.</param>
        /// <param name="sizable">( in) Indicates whether or not the window / dialog is sizable.</param>
        /// <param name="callback">( in) Callback interface of the window.</param>
        public IEnvironmentDialog DisplayDialog(string caption,
                                            bool captionIsApplicationID,
                                            bool sizable,
                                            IEnvironmentWindowCallback callback)
        {
            // Same steps as DisplayWindow, except that the view's presenter is not handed back.
            IDeviceView deviceView = this.WorkItem.SmartParts.AddNew<DeviceView>();
            IWorkspace workspace = this.WorkItem.Workspaces["LayoutWorkspace"];

            SmartPartInfo sInfo = new SmartPartInfo(caption, caption);
            workspace.Show(deviceView, sInfo);
            workspace.SmartPartClosing -= new EventHandler<WorkspaceCancelEventArgs>(WorkspaceSmartPartClosing);
            workspace.SmartPartClosing += new EventHandler<WorkspaceCancelEventArgs>(WorkspaceSmartPartClosing);

            activeView = deviceView;
            return null;
        }
        #endregion

        #region Construction and Run Method
        /// <summary>
        /// Runs the controller
        /// </summary>
        public override void Run()
        {
            // Device activation events are relayed only after Run has attached these handlers.
            WorkItem.Activated += new EventHandler(WorkItemActivated);
            WorkItem.Deactivated += new EventHandler(WorkItemDeactivated);
        }

        #endregion

        #region Private and Protected Methods

        /// <summary>
        /// handler for closing of the smartpart
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WorkspaceSmartPartClosing(object sender, WorkspaceCancelEventArgs e)
        {
            // Other smart parts in the workspace close without a prompt.
            if (e.SmartPart != activeView)
            {
                return;
            }

            DialogResult res;
            // Application.ProductName is the title of the box.
            res = MessageBox.Show("Do you want to save the changes ?", Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
            // Only Cancel stops the close. Yes and No both let the view close, and this handler
            // saves nothing.
            switch (res)
            {
                case DialogResult.Cancel:
                    {
                        e.Cancel = true;
                        break;
                    }
                case DialogResult.No:
                    break;
                case DialogResult.Yes:
                    break;
            }
            // Once the view closes, the workspace no longer keeps this controller.
            if (!e.Cancel)
            {
                ((IWorkspace)sender).SmartPartClosing -= WorkspaceSmartPartClosing;
            }
        }

        /// <summary>
        /// event handler for the normal workitem activated event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WorkItemActivated(object sender, EventArgs e)
        {
            // Raised with this controller as sender, passing the WorkItem's event args on. Each
            // event starts with an empty delegate, so raising it needs no subscriber.
            if (DeviceActivated != null)
            {
                DeviceActivated(this, e);
            }
        }

        /// <summary>
        /// event handler for the normal workitem deactivated event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WorkItemDeactivated(object sender, EventArgs e)
        {
            if (DeviceDeactivated != null)
            {
                DeviceDeactivated(this, e);
            }
        }
        #endregion
    }

    /// <summary>
    /// Device information
    /// </summary>
    public class DeviceInformation : IDeviceInformation
    {
        private string deviceName;
        /// <summary>
        /// The constructor always overwrites this, so a null deviceID argument leaves DeviceID
        /// null, not empty.
        /// </summary>
        private string deviceID = String.Empty;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="deviceName"></param>
        /// <param name="deviceID"></param>
        public DeviceInformation(string deviceName, string deviceID)
        {
            this.deviceName = deviceName;
            this.deviceID = deviceID;
        }

        /// <summary>
        /// The devicename
        /// </summary>
        public string DeviceName
        {
            set
            {
                deviceName = value;
            }
            get
            {
                return deviceName;
            }
        }

        /// <summary>
        /// the deviceID
        /// </summary>
        public string DeviceID
        {
            set
            {
                deviceID = value;
            }
            get
            {
                return deviceID;
            }
        }
    }
}
