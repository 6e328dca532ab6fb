using System;
using System.Collections.Generic;
using OEMFDTContainer.Runtime.Callbacks;
using Jigfdt.Fdt100;
using PowerSuite.ApplicationBase.Interface.DeviceManagement;
using System.Windows.Forms;
using PowerSuite.ApplicationBase.Interface.ProjectManagement;
using PowerSuite.ApplicationBase.Interface.Services;
using Microsoft.Practices.CompositeUI;
using PowerSuite.ApplicationBase.Module.FDT;


namespace PowerSuite.ApplicationBase.Module.DeviceManagement
{
    /// <summary>
    /// Environment for DTMs that routes window and dialog requests to the IDevice registered under
    /// the DTM id. It also serves as its own IEnvironmentGui.
    /// </summary>
    public class DeviceManager : IDeviceManager, IEnvironmentGui, IEnvironment
    {
        #region Members

        /// <summary>
        /// Keyed by DTM id. A null id makes the lookups below throw ArgumentNullException from the
        /// dictionary, not the not-found exception.
        /// </summary>
        private readonly Dictionary<string, IDevice> devices = new Dictionary<string, IDevice>();

        #endregion

        #region IDeviceManager members

        /// <summary>
        /// Registers the device that shows the windows and dialogs of the DTM with this id.
        /// </summary>
        public void RegisterDevice(string dtmID, IDevice device)
        {
            devices[dtmID] = device;
        }

        #endregion

        #region IEnvironment members

        /// <summary> 
        /// Gets the interface for elements provided by the standard GUI 
        /// </summary>
        public IEnvironmentGui EnvironmentGui
        {
            get
            {
                // Returns this object, so GUI calls land in the explicit IEnvironmentGui members
                // below.
                return this;
            }
        }

        /// <summary>
        /// Gets the interface for elements provided by the environment for communicationon with devices. 
        /// </summary>
        public IEnvironmentCommChannels EnvironmentCommChannels
        {
            get
            {
                // No communication channels are offered, so callers get null.
                return null;
            }
        }

        /// <summary>
        /// Depricated
        /// </summary>
        public IMultiUserEnvironment MultiUserEnvironment
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Get CallBack Interceptor
        /// </summary>
        public IDTMCallbackInterceptor CallbackInterceptor
        {
            get
            {
                // Each read creates a new pass-through interceptor. It holds no state, so the
                // instances are interchangeable.
                return new DeviceCallInterceptor();
            }
        }

        #endregion

        #region IEnvironmentGui Members

        /// <summary>
        /// The title of the window / dialog is returned (the application window). 
        /// If the property<i> defaultCaptionIsApplicationID </i> is true, then the <i> defaultCaption </i>
        /// contains the Application-ID and not a text which can be displayed, so that
        /// the environment can generate the GUI-Text itself. <p>This method was named GetWindowCaption().</p>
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
        string IEnvironmentGui.GetWindowCaption(string dtmID, string defaultCaption, bool defaultCaptionIsApplicationID)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Open a dialog
        /// </summary>
        /// <param name="dtmID">( in) Contains the DTM-ID of the DTM, which wants to open a window
        /// or a dialog.</param>
        /// <param name="caption">( in) Graphical title of the window / dialog. If the DTM is a database
        /// DTM (application), then this contains the DTM-ID. In all other cases it
        /// contains the enriched graphical name. The description of the enriched
        /// title can be found in 2.5.2.4 Enriched window and element caption.</param>
        /// <param name="captionIsApplicationID">( in) Contains <B>True</B>, when the caption is an
        /// ApplicationID (generated at GetApplication() ) or <B>False </B>at DTM's
        /// summary GUI (database window). The Application-ID is a unique
        /// identifier in the form of a string which has not to be displayed. This
        /// text may start with a forward slash <B>‘/’</B> and may contain forward
        /// slashes <B>‘/’</B>, backslashes <B>‘\‘</B> and colons <B>‘:’</B> like a normal path.
        /// However, these characters are <B>NOT</B> directory separator signs
        /// which control the creation of folders but are simply normal characters
        /// like letters or numbers.</param>
        /// <param name="sizable">( in) Indicates whether or not the window / dialog is sizable.</param>
        /// <param name="callback">( in) Callback interface of the window. </param>
        /// <returns>Dailog Window</returns>
        IEnvironmentDialog IEnvironmentGui.OpenDialog(string dtmID, string caption, bool captionIsApplicationID, bool sizable, IEnvironmentWindowCallback callback)
        {
            // A DTM id that is missing, or registered with a null device, throws. Otherwise the
            // device's own DisplayDialog result is returned.
            if (!devices.ContainsKey(dtmID) || devices[dtmID] == null)
            {
                throw new Exception("Requested DTM Not found !!");
            }
            return devices[dtmID].DisplayDialog(caption, captionIsApplicationID, sizable, callback);
        }

        /// <summary>
        /// Open a window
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
        /// <param name="callback">( in) Callback interface of the window. </param>
        /// <returns>environment window</returns>
        IEnvironmentWindow IEnvironmentGui.OpenWindow(string dtmID, string caption, bool captionIsApplicationID, bool sizable, IEnvironmentWindowCallback callback)
        {
            // Same lookup rule as OpenDialog: a missing id or a null device throws.
            if (!devices.ContainsKey(dtmID) || devices[dtmID] == null)
            {
                throw new Exception("Requested DTM Not found !!");
            }
            return devices[dtmID].DisplayWindow(caption, captionIsApplicationID, sizable, callback);
        }

        /// <summary>
        /// display a message
        /// </summary>
        /// <param name="dtmID">( in) Contains the DTM-ID of the DTM, which wants to open a window
        /// or a dialog.</param>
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
        /// <returns> value indicates the result </returns>
        DTMDialog.ResultMessageEnum IEnvironmentGui.ShowDialog(string dtmID, string text, string caption, DTMDialog.MessageButtonsEnum buttons, DTMDialog.MessageTypeEnum icon, DTMDialog.DefaultMessageButtonsEnum defaultButton, string helpFile, string helpContext)
        {
            // The box offers the requested buttons, icon and default button, and the pressed button
            // is returned.
            MessageInformation message = MessageTranslator.GetTranslatedMessage(text, buttons, icon, defaultButton);
            switch (MessageBox.Show(message.Message, caption, message.Buttons, message.Icon, message.DefaultButton))
            {
                case DialogResult.Abort:
                    return DTMDialog.ResultMessageEnum.rmAbort;
                case DialogResult.Cancel:
                    return DTMDialog.ResultMessageEnum.rmCancel;
                case DialogResult.Ignore:
                    return DTMDialog.ResultMessageEnum.rmIgnore;
                case DialogResult.No:
                    return DTMDialog.ResultMessageEnum.rmNo;
                case DialogResult.OK:
                    return DTMDialog.ResultMessageEnum.rmOk;
                case DialogResult.Retry:
                    return DTMDialog.ResultMessageEnum.rmRetry;
                case DialogResult.Yes:
                    return DTMDialog.ResultMessageEnum.rmYes;
                default:
                    return DTMDialog.ResultMessageEnum.rmNone;
            }
        }

        #endregion
    }

    public class DeviceSmartPartInfo
    {
    }
}
