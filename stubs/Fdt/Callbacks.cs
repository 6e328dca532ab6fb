// Stand-in for the FDT container runtime's callback interfaces: what the hosting program
// implements so that DTMs can open windows, dialogs and message boxes.
using System.Windows.Forms;

namespace OEMFDTContainer.Runtime.Callbacks
{
    /// <summary>Environment a project's DTMs run in.</summary>
    public interface IEnvironment
    {
        /// <summary>GUI services for the DTMs.</summary>
        IEnvironmentGui EnvironmentGui { get; }
    }

    /// <summary>Windows, dialogs and message boxes offered to DTMs.</summary>
    public interface IEnvironmentGui
    {
        string GetWindowCaption(string dtmID, string defaultCaption, bool defaultCaptionIsApplicationID);

        IEnvironmentDialog OpenDialog(string dtmID, string caption, bool captionIsApplicationID, bool sizable, IEnvironmentWindowCallback callback);

        IEnvironmentWindow OpenWindow(string dtmID, string caption, bool captionIsApplicationID, bool sizable, IEnvironmentWindowCallback callback);

        DTMDialog.ResultMessageEnum ShowDialog(string dtmID, string text, string caption, DTMDialog.MessageButtonsEnum buttons, DTMDialog.MessageTypeEnum icon, DTMDialog.DefaultMessageButtonsEnum defaultButton, string helpFile, string helpContext);
    }

    /// <summary>A window opened for a DTM.</summary>
    public interface IEnvironmentWindow
    {
        void AddControl(object control);

        void CloseWindow();
    }

    /// <summary>A window that can also create a control from its class id.</summary>
    public interface IEnvironmentWindowEx : IEnvironmentWindow
    {
        object AddActiveXControl(string progID);
    }

    /// <summary>A modal dialog opened for a DTM.</summary>
    public interface IEnvironmentDialog
    {
        void AddControl(object control);

        DialogResult ShowDialog();
    }

    /// <summary>Lets the environment ask a DTM to close its window.</summary>
    public interface IEnvironmentWindowCallback
    {
        void CloseRequest(bool force);
    }

    /// <summary>Communication channels of the environment.</summary>
    public interface IEnvironmentCommChannels
    {
    }

    /// <summary>Multi-user services of the environment.</summary>
    public interface IMultiUserEnvironment
    {
    }

    /// <summary>Intercepts calls from DTMs to the environment.</summary>
    public interface IDTMCallbackInterceptor
    {
    }

    /// <summary>Options and answers of DTM message boxes.</summary>
    public static class DTMDialog
    {
        public enum MessageButtonsEnum
        {
            btnAbortRetryIgnore,
            btnOk,
            btnOkCancel,
            btnRetryCancel,
            btnYesNo,
            btnYesNoCancel
        }

        public enum MessageTypeEnum
        {
            btnExclame,
            btnInfo,
            btnQuestion,
            btnStop
        }

        public enum DefaultMessageButtonsEnum
        {
            grftmDefaultButton1 = 1,
            grftmDefaultButton2 = 2,
            grftmDefaultButton3 = 3,
            grftmDefaultButton4 = 4,
            grftmDefaultButton5 = 5,
            grftmDefaultButton6 = 6,
            grftmDefaultButton7 = 7
        }

        public enum ResultMessageEnum
        {
            rmAbort,
            rmCancel,
            rmIgnore,
            rmNo,
            rmNone,
            rmOk,
            rmRetry,
            rmYes
        }
    }
}
