/*
 * Hosts a DTM's GUI window as a smart part in a CompositeUI workspace and links it to the FDT
 * window callbacks. Initialize must run first: it stores the options and sets the view caption.
 * Closing can start from either side. When the user closes the smart part, CloseView asks the DTM
 * to close through the close callback. When the DTM closes, CloseWindow tears down the view and
 * unhooks the workspace. Global DeviceControlActivated and DeviceControlRemoved events tell
 * subscribers when a control is added or removed.
 */
using System;
using System.Windows.Forms;
using PowerSuite.ApplicationBase.Module.Views;
using PowerSuite.Infrastructure.Interface;
using OEMFDTContainer.Runtime.Callbacks;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using System.Diagnostics;



namespace PowerSuite.ApplicationBase.Module.DeviceManagement
{
    public class DeviceViewPresenter : Presenter<IDeviceView>, IEnvironmentWindowEx, IEnvironmentWindow
    {
        #region fields

        private EnvironmentGUIOptions options;
        private Microsoft.Practices.CompositeUI.SmartParts.IWorkspace workSpace;
        private IEnvironmentWindowCallback closeCallBack;
        /// <summary>
        /// Set by CloseWindow so that a closing notification raised during or after that teardown
        /// does not ask the DTM to close again.
        /// </summary>
        private bool closeRequestfromDTM = false;

        #endregion fields

        #region IEnvironmentWindowEx Members

        /// <summary>
        /// Initializes the environment GUI service.
        /// </summary>
        public void Initialize(EnvironmentGUIOptions envOptions)
        {
            if (envOptions == null)
            {
                throw new ArgumentNullException("envOptions");
            }

            options = envOptions;

            View.Text = options.Caption;
        }

        public Microsoft.Practices.CompositeUI.SmartParts.IWorkspace WorkSpace
        {
            set
            {
                workSpace = value;
                // The handler receives every smart part closing in this workspace, not only this
                // view's.
                workSpace.SmartPartClosing += new EventHandler<Microsoft.Practices.CompositeUI.SmartParts.WorkspaceCancelEventArgs>(workSpace_SmartPartClosing);
            }
        }

        public IEnvironmentWindowCallback CloseCallBack
        {
            set { closeCallBack = value; }
        }

        private void workSpace_SmartPartClosing(object sender, Microsoft.Practices.CompositeUI.SmartParts.WorkspaceCancelEventArgs e)
        {
            //The DeviceControlDock must close the dockable ReanControl
            WorkItem.EventTopics["DeviceControlRemoved"].Fire(null, EventArgs.Empty, WorkItem, PublicationScope.Global);

            // The removal event above fires for any smart part. Only this view's closing, when the
            // DTM did not start it, asks the DTM to close.
            if (e.SmartPart == View && closeRequestfromDTM == false)
            {
                CloseView();
            }
        }

        /// <summary>
        /// Only be triggerd from Client
        /// </summary>
        public object AddActiveXControl(string progID)
        {
            return View.AddActiveXControl(progID);
        }

        /// <summary>
        /// Does nothing when no callback is set, which is the case after CloseWindow.
        /// </summary>
        protected override void CloseView()
        {
            if (null != closeCallBack)
            {
                Trace.WriteLine("Close View call on ActiveX");
                closeCallBack.CloseRequest(false);
            }
        }

        /// <summary>
        /// The device control will be closed by the DTM.<br/>
        /// That means the activation by DeviceManager via the DeviceDocument.CloseRequest is finished.<br/> 
        /// </summary>
        public void CloseWindow()
        {
            //The DTM calls this-method to close the DTM GUI window or an intern a exception occurs.
            closeRequestfromDTM = true;

            View.Dispose();
            if (WorkItem.SmartParts.ContainsObject(View))
            {
                WorkItem.SmartParts.Remove(View);
            }

            if (WorkItem.Items.ContainsObject(View))
            {
                WorkItem.Items.Remove(View);
            }

            // Dropping the callback and the view makes any later CloseView call do nothing.
            closeCallBack = null;
            View = null;
            if (workSpace != null)
            {
                workSpace.SmartPartClosing -= workSpace_SmartPartClosing;
            }
        }

        public void Resize(int length, int width)
        {
        }

        public bool Sizable
        {
            get { return false; }
            set { options.IsSizable = value; }
        }

        #endregion

        #region IEnvironmentWindow Members

        /// <summary>
        /// The control itself is the sender of DeviceControlActivated.
        /// </summary>
        public void AddControl(object control)
        {
            View.AddControl(control);

            //Tell DockManager to init the new dock of DTM control
            WorkItem.EventTopics["DeviceControlActivated"].Fire(control, EventArgs.Empty, WorkItem, PublicationScope.Global);
        }

        #endregion
    }
}
