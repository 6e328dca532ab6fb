using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using System.Windows.Forms;
using Jigfdt.Fdt100;
using PowerSuite.Infrastructure.Interface.Services;
using OEMFDTContainer.Runtime.Callbacks;

using PowerSuite.ApplicationBase.Interface.Services;
using PowerSuite.ApplicationBase.Interface;
using PowerSuite.ApplicationBase.Interface.DeviceManagement;
using PowerSuite.ApplicationBase.Interface.PropertyManagement;
using PowerSuite.ApplicationBase.Module.Views;
using PowerSuite.Infrastructure.Interface;


namespace PowerSuite.ApplicationBase.Module.FDT
{
    /// <summary>
    /// Environment GUI callback for DTMs. Dialogs open as hosted windows, windows open as views in
    /// the device workspace, and DTM message options are mapped to Windows Forms message boxes.
    /// </summary>
    public class EnvironmentGUICallBack : ServiceInjectionBase, IEnvironmentGui
    {
            #region Constructor
        /// <summary>
        /// Creates new instance of <see cref="EnvironmentGUICallBack"/>
        /// </summary>
        /// <param name="projectService"><see cref="IProjectService"/> Instance</param>
        [InjectionConstructor]
        public EnvironmentGUICallBack([ServiceDependency()] IProjectService projectService)
        {
            // Property-injected services are filled in only after the constructor runs, so only
            // projectService may be used here.
            this.projectService = projectService;
            // This object becomes the default GUI callback only when the project's environment is
            // an EnvironmentCallBack. Any other environment is left as it is.
            EnvironmentCallBack objEnvironmentCallBack = projectService.Environment as EnvironmentCallBack;
            if (objEnvironmentCallBack != null)
            {
                objEnvironmentCallBack.SetDefaultEnviromentCallBack(this);
            }
        }

        #endregion 

        #region ServiceDependency
        /// <summary>
        /// Shell Service
        /// </summary>
        [ServiceDependency(Required = true, Type = typeof(IShellUIService))]
        public IShellUIService ShellService { get; set; }

        /// <summary>
        /// Context Service
        /// </summary>
        [ServiceDependency(Required = true, Type = typeof(IContextService))]
        public IContextService ContextService
        { get; set; }
        /// <summary>
        /// Message Box service
        /// </summary>
        [ServiceDependency(Required = true)]
        public IMessageBoxService MessageService { get; set; }
        #endregion

        #region Local attributes
        private IProjectService projectService;
        #endregion

        #region IEnvironmentGui Members

        /// <summary>
        /// Indicates the window's title. If the property <BR> <I>defaultCaptionIsApplicationID </I> is true, then the <BR> <I> defaultCaption</I> contains the Application-ID and not a text which can be displayed, so that the environment can generate the GUI-Text itself.
        /// </summary>
        /// <param name="dtmID">( in) Contains the DTM-ID of the DTM, which wants to open a window or a dialog.</param>
        /// <param name="defaultCaption">( in) Graphical title of the window / dialog. If the DTM is a database
        /// DTM (application), then this contains the DTM-ID. In all other cases it contains the
        /// enriched graphical name. The description of the enriched title can be found in
        /// 2.5.2.4 Enriched window and element caption.</param>
        /// <param name="defaultCaptionIsApplicationID">( in) Contains <B>True</B>, when the caption is an ApplicationID (generated at GetApplication() ) or
        /// <B>False </B>at DTMs summary GUI (database window). The Application-ID is a unique identifier in the form of a string which has not to be displayed.
        /// This text may start with a forward slash <B>‘/’</B> and may contain forward slashes <B>‘/’</B>, backslashes <B>‘\‘</B> and colons <B>‘:’</B>
        /// like a normal path. However, these characters are <B>NOT</B> directory separator signs which
        /// control the creation of folders but are simply normal characters like letters or numbers.</param>
        public string GetWindowCaption(string dtmID, string defaultCaption, bool defaultCaptionIsApplicationID)
        {
            // The caption is returned unchanged, even when defaultCaptionIsApplicationID is true.
            // The dtmID is not consulted.
            return defaultCaption;
        }

        /// <summary>
        /// Opens a Dialog Window
        /// </summary>
        /// <param name="dtmID">( in) Contains the DTM-ID of the DTM, which wants to open a window or a dialog.</param>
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
        /// <returns>New Dialog Window</returns>
        public IEnvironmentDialog OpenDialog(string dtmID,
                                            string caption,
                                            bool captionIsApplicationID,
                                            bool sizable,
                                            IEnvironmentWindowCallback callback)
        {
            // The border flag comes from the DTM's context property. Caption, sizable flag and
            // callback pass straight to the host window.
            ActiveXHostWindow dialog = new ActiveXHostWindow(dtmID, caption, sizable, callback, true, GetBorderStyle(dtmID));
            dialog.StartPosition = FormStartPosition.CenterScreen;
            // ShellService must already be injected, because it is read on every call.
            dialog.ShellHandle = ShellService.GetShellHandle();
            return dialog;
        }

        /// <summary>
        /// Returns the fixed-border flag for a DTM dialog. It stays true when there is no context
        /// for the id, or when the PrivateDialogBorderStyle property is null or empty.
        /// </summary>
        private bool GetBorderStyle(string dtmID)
        {
            bool fixedBorder = true;

            IContext context = ContextService.GetContext(dtmID);
            if(context != null)
            {
                string borderProperty = context.GetPropertyProvider().GetProperty("PrivateDialogBorderStyle");
                if (!String.IsNullOrEmpty(borderProperty))
                {
                    // TryParse ignores case, so "False" gives false and "TRUE" gives true. A value
                    // it cannot parse, such as "1" or "no", also gives false, because TryParse
                    // writes false to its out argument on failure.
                    Boolean.TryParse(borderProperty, out fixedBorder);
                }
            }
            return fixedBorder;
        }

        /// <summary>
        /// Opens a Window.
        /// </summary>
        /// <param name="dtmID">( in) Contains the DTM-ID of the DTM, which wants to open a window or a dialog.</param>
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
        /// <returns>new window</returns>
        public IEnvironmentWindow OpenWindow(string dtmID,
                                            string caption,
                                            bool captionIsApplicationID,
                                            bool sizable,
                                            IEnvironmentWindowCallback callback)
        {
            // Every window opened here goes into the one workspace named "DeviceWorkSpace" in this
            // object's WorkItem.
            IWorkspace workspace = this.WorkItem.Workspaces["DeviceWorkSpace"];

            // SmartPartInfo takes the title first and the description second. The caption becomes
            // the title and the DTM id the description.
            SmartPartInfo spi = new SmartPartInfo(caption, dtmID);
            // Every call creates a new DeviceView under its own id starting with "DTMDeviceView".
            DeviceView deviceView = this.WorkItem.SmartParts.AddNew<DeviceView>(Helper.GenerateUniqueId("DTMDeviceView"));
            workspace.Show(deviceView, spi);
                
            // The close callback and the workspace reach the presenter only after Show, so they
            // are unset while the view is being shown.
            deviceView.Presenter.CloseCallBack = callback;
            deviceView.Presenter.WorkSpace = workspace;
            // The DTM receives the presenter, not the view, as its IEnvironmentWindow.
            return deviceView.Presenter;
        }

        /// <summary>
        /// Shows a message dialog for the provided DTM
        /// </summary>
        /// <param name="dtmID"> the ID of the DTM which wants to show the dialog </param>
        /// <param name="text">( in) Display text of the dialog.</param>
        /// <param name="caption">( in) Display title of the dialog.</param>
        /// <param name="buttons">( in) Indicates which buttons are offered in the dialog,
        /// see <I>DTMDialog.MessageButtonsEnum</I>.</param>
        /// <param name="icon">( in) Symbol which is additionally displayed in the dialog,
        /// see <I>DTMDialog.MessageTypeEnum</I></param>
        /// <param name="defaultButton">( in) Provides that button to press if <SPAN  CLASS="FormalPara">& <SPAN 
        ///  CLASS="BOLD">#pressenter</SPAN ></SPAN>will be used.</param>
        /// <param name="helpFile">( in) Help file of the dialog.</param>
        /// <param name="helpContext">( in) Help context of the dialog.</param>
        /// <returns>specifies which button has been pressed in the dialog</returns>
        public DTMDialog.ResultMessageEnum ShowDialog(string dtmID,
                                                        string text,
                                                        string caption,
                                                        DTMDialog.MessageButtonsEnum buttons,
                                                        DTMDialog.MessageTypeEnum icon,
                                                        DTMDialog.DefaultMessageButtonsEnum defaultButton,
                                                        string helpFile,
                                                        string helpContext)
        {
            MessageBoxButtons messageButtons;

            // Each switch below throws for a value outside its listed cases, so an unknown button,
            // icon or default-button value never reaches the message box.
            switch (buttons)
            {
                case DTMDialog.MessageButtonsEnum.btnAbortRetryIgnore:
                    messageButtons = MessageBoxButtons.AbortRetryIgnore;
                    break;
                case DTMDialog.MessageButtonsEnum.btnOk:
                    {
                        // An OK-only message from the DTM that is the project's default connection
                        // point is answered rmOk at once, and no box is shown. This return comes
                        // before the icon and default-button switches, so their values are not
                        // checked in that case. Other button sets from that DTM still show a box.
                        if (projectService.DefaultConnectionPoint != null && projectService.DefaultConnectionPoint.Id == dtmID)
                        {
                            return DTMDialog.ResultMessageEnum.rmOk;
                        }
                        else
                        {
                            messageButtons = MessageBoxButtons.OK;
                            break;
                        }
                    }
                case DTMDialog.MessageButtonsEnum.btnOkCancel:
                    messageButtons = MessageBoxButtons.OKCancel;
                    break;
                case DTMDialog.MessageButtonsEnum.btnRetryCancel:
                    messageButtons = MessageBoxButtons.RetryCancel;
                    break;
                case DTMDialog.MessageButtonsEnum.btnYesNo:
                    messageButtons = MessageBoxButtons.YesNo;
                    break;
                case DTMDialog.MessageButtonsEnum.btnYesNoCancel:
                    messageButtons = MessageBoxButtons.YesNoCancel;
                    break;
                default:
                    throw new Exception("Unexpected value for button in dialog");
            }

            MessageBoxIcon msgBoxIcon;

            switch (icon)
            {
                case DTMDialog.MessageTypeEnum.btnExclame:
                    msgBoxIcon = MessageBoxIcon.Exclamation;
                    break;
                case DTMDialog.MessageTypeEnum.btnInfo:
                    msgBoxIcon = MessageBoxIcon.Information;
                    break;
                case DTMDialog.MessageTypeEnum.btnQuestion:
                    msgBoxIcon = MessageBoxIcon.Question;
                    break;
                case DTMDialog.MessageTypeEnum.btnStop:
                    msgBoxIcon = MessageBoxIcon.Stop;
                    break;
                default:
                    throw new Exception("Unexpected value for icon in dialog");
            }

            MessageBoxDefaultButton defButton;

            // DTM default-button values do not map one to one onto box positions. Values 1, 5 and
            // 7 give Button1, 3 gives Button3 and 4 gives Button2; values 2 and 6 depend on the
            // button set.
            switch (defaultButton)
            {
                case DTMDialog.DefaultMessageButtonsEnum.grftmDefaultButton1:
                    defButton = MessageBoxDefaultButton.Button1;
                    break;
                case DTMDialog.DefaultMessageButtonsEnum.grftmDefaultButton2:
                    {
                        // With YesNoCancel, value 2 selects Button3, the Cancel position. With any
                        // other set it selects Button2, so YesNo with value 2 defaults to No.
                        if (messageButtons == MessageBoxButtons.YesNoCancel)
                        {
                            defButton = MessageBoxDefaultButton.Button3;
                        }
                        else
                        {
                            defButton = MessageBoxDefaultButton.Button2;
                        }
                        break;
                    }
                case DTMDialog.DefaultMessageButtonsEnum.grftmDefaultButton3:
                    defButton = MessageBoxDefaultButton.Button3;
                    break;
                case DTMDialog.DefaultMessageButtonsEnum.grftmDefaultButton4:
                    defButton = MessageBoxDefaultButton.Button2;
                    break;
                case DTMDialog.DefaultMessageButtonsEnum.grftmDefaultButton5:
                    defButton = MessageBoxDefaultButton.Button1;
                    break;
                case DTMDialog.DefaultMessageButtonsEnum.grftmDefaultButton6:
                    {
                        // Value 6 selects Button1 (Retry) for RetryCancel and Button2 otherwise,
                        // so OKCancel with value 6 defaults to Cancel.
                        if (messageButtons == MessageBoxButtons.RetryCancel)
                        {
                            defButton = MessageBoxDefaultButton.Button1;
                        }
                        else
                        {
                            defButton = MessageBoxDefaultButton.Button2;
                        }
                        break;
                    }
                case DTMDialog.DefaultMessageButtonsEnum.grftmDefaultButton7:
                    defButton = MessageBoxDefaultButton.Button1;
                    break;
                default:
                    throw new Exception("Unexpected value for default button in dialog");
            }

            // The box is shown through the injected message box service.
            DialogResult result = MessageService.Show(text, caption, messageButtons, msgBoxIcon, defButton);

            // All eight DialogResult values are mapped, so the default branch is reached only by a
            // value outside the enum. None maps to rmNone and is not treated as a cancel.
            switch (result)
            {
                case DialogResult.Abort:
                    return DTMDialog.ResultMessageEnum.rmAbort;
                case DialogResult.Cancel:
                    return DTMDialog.ResultMessageEnum.rmCancel;
                case DialogResult.Ignore:
                    return DTMDialog.ResultMessageEnum.rmIgnore;
                case DialogResult.No:
                    return DTMDialog.ResultMessageEnum.rmNo;
                case DialogResult.None:
                    return DTMDialog.ResultMessageEnum.rmNone;
                case DialogResult.OK:
                    return DTMDialog.ResultMessageEnum.rmOk;
                case DialogResult.Retry:
                    return DTMDialog.ResultMessageEnum.rmRetry;
                case DialogResult.Yes:
                    return DTMDialog.ResultMessageEnum.rmYes;
                default:
                    throw new Exception("Unexpected return value of dialog");
            }
        }
        #endregion
    }
}
