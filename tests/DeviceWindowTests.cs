/*
 * Exercises how device tools' windows, dialogs and message boxes reach the user. A device function
 * opens a DeviceView in DeviceWorkSpace, which closes both from the user and from the device tool.
 * Modal dialogs take their border from the device. Tool message boxes are answered and the answer
 * is returned to the tool. Message options and results are mapped onto their Windows Forms
 * counterparts. A DeviceManager routes a tool's windows to the DeviceController registered for it.
 * Modal windows are handled through MessageBoxAnswer, so the tests never block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using OEMFDTContainer.Runtime;
using OEMFDTContainer.Runtime.Callbacks;
using PowerSuite.ApplicationBase.Interface.DeviceManagement;
using PowerSuite.ApplicationBase.Interface.ProjectManagement;
using PowerSuite.ApplicationBase.Interface.Services;
using PowerSuite.ApplicationBase.Module.DeviceManagement;
using PowerSuite.ApplicationBase.Module.FDT;
using PowerSuite.ApplicationBase.Module.Helpers;
using PowerSuite.ApplicationBase.Module.Views;
using PowerSuite.Infrastructure.Interface.Services;
using StandIn.Devices;
using Xunit;

namespace PowerSuite.ApplicationBase.Module.Tests
{
    public class DeviceWindowTests
    {
        /// <summary>
        /// Answers each message box with a given result and keeps the options it was shown with.
        /// </summary>
        private class MessageBoxRecorder : IMessageBoxService
        {
            /// <summary>
            /// Starts at OK, so a test that never sets Result still gets a defined answer.
            /// </summary>
            public DialogResult Result = DialogResult.OK;
            public MessageBoxButtons Buttons;
            public MessageBoxIcon Icon;
            public MessageBoxDefaultButton DefaultButton;

            /// <summary>
            /// Keeps only the options of the latest call, so each check must come before the next
            /// box is shown.
            /// </summary>
            public DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
            {
                Buttons = buttons;
                Icon = icon;
                DefaultButton = defaultButton;
                return Result;
            }
        }

        private static IWorkspace Workspace(TestHost host, string name)
        {
            return host.RootWorkItem.Workspaces[name];
        }

        /// <summary>
        /// Closes the next modal window and hands it to the check.
        /// </summary>
        private static void CloseNextDialog(Action<Form> check)
        {
            // The handler must be registered before the call that opens the window, because a
            // modal window blocks the calling code until it closes.
            MessageBoxAnswer.Next(form =>
            {
                check(form);
                form.Close();
                return true;
            });
        }

        [Fact]
        public void DtmWindowsAndDialogs()
        {
            TestHost host = new TestHost();
            host.Projects.CreateProject(host.ProjectPath, host.DeviceType("MotorDrive"));
            ILogicalDevice drive = host.Projects.ActiveNode;
            IWorkspace workspace = Workspace(host, "DeviceWorkSpace");

            // Function "2" is expected to show one DeviceView whose window caption is Parameters
            // and whose Tag control shows "Drive 1".
            drive.ExecuteFunction("2");
            DeviceView view = Assert.IsType<DeviceView>(workspace.SmartParts.Single());
            Assert.Equal("Parameters", view.ParentForm.Text);
            Assert.Equal("Drive 1", view.Controls.Find("Tag", true)[0].Text);

            // Closed by the user, the window asks its DTM, which closes it; the DTM can open it again.
            workspace.Close(view);
            // A close from the workspace leaves no smart part and disposes the view, so showing
            // the device again needs a new view.
            Assert.Empty(workspace.SmartParts);
            Assert.True(view.IsDisposed);
            drive.ExecuteFunction("3");
            // Function "3" then shows a fresh smart part whose first child is a ParameterEditor,
            // which shows the tool can reopen a window after the user closed one.
            Assert.IsType<ParameterEditor>(workspace.SmartParts.Cast<Control>().Single().Controls[0]);

            // A second device's window opens while the first one is open.
            host.Projects.AddDevice(host.DeviceType("SoftStarter")).ExecuteFunction("2");
            // A second device's window is added next to the first one rather than replacing it.
            Assert.Equal(2, workspace.SmartParts.Count);

            // Closed by the DTM, when the devices are closed.
            ((PowerSuite.ApplicationBase.Module.Services.ProjectService)host.Projects).CloseAllDevices(true);
            // Closing all devices must also remove their windows, leaving the workspace empty.
            Assert.Empty(workspace.SmartParts);

            host.Projects.CreateProject(host.ProjectPath + "B", host.DeviceType("MotorDrive"));
            Form dialog = null;
            // Queued before function "5" runs, because the dialog is modal. The handler keeps the
            // form, so its caption, border and contents can be checked after it closes.
            CloseNextDialog(form => dialog = form);
            host.Projects.Project.Machine.Devices[0].ExecuteFunction("5");
            Assert.IsType<ActiveXHostWindow>(dialog);
            Assert.Equal("Settings", dialog.Text);
            // The MotorDrive dialog is fixed-border, while DialogBorderFollowsDeviceProperty
            // expects no border for the SoftStarter device.
            Assert.Equal(FormBorderStyle.FixedDialog, dialog.FormBorderStyle);
            Assert.Equal("Drive 1", dialog.Controls.Find("Tag", true)[0].Text);
            // The environment callback returns the given caption "Title" unchanged for this
            // device.
            Assert.Equal("Title", ((EnvironmentCallBack)host.Projects.Environment).EnvironmentGui.GetWindowCaption(drive.Id, "Title", true));
        }

        [Fact]
        public void DialogBorderFollowsDeviceProperty()
        {
            TestHost host = new TestHost();
            host.Projects.CreateProject(host.ProjectPath, host.DeviceType("SoftStarter"));
            // Starts at Sizable, which differs from the expected None, so the assert passes only
            // if the handler ran and stored the dialog's border.
            FormBorderStyle border = FormBorderStyle.Sizable;
            CloseNextDialog(form => border = form.FormBorderStyle);
            host.Projects.ActiveNode.ExecuteFunction("7");
            Assert.Equal(FormBorderStyle.None, border);
        }

        [Fact]
        public void DtmMessageBoxes()
        {
            TestHost host = new TestHost();
            host.Projects.CreateProject(host.ProjectPath, host.DeviceType("MotorDrive"));
            IConnectionPoint link = host.Projects.AddConnectionPoint(host.DeviceType("SerialLink"));
            using (IDTMProxy proxy = link.DTMListItem.OpenDTM())
            {
                // The answer is queued before the function that shows the message. The tool stores
                // the result under the name of the ResultMessageEnum member, readable through its
                // ResetAnswer property.
                MessageBoxAnswer.Next("Cancel");
                proxy.InvokeFunction("2");
                Assert.Equal("rmCancel", Parameter(proxy, "ResetAnswer"));

                // An OK-only message of the default connection point is answered without a box.
                link.IsDefault = true;
                // The timer is still enabled after the call, which proves no box consumed the
                // queued answer. It is disposed so it cannot answer a later box.
                Timer answer = MessageBoxAnswer.Next("OK");
                proxy.InvokeFunction("1");
                Assert.True(answer.Enabled);
                answer.Dispose();
                Assert.Equal("rmOk", Parameter(proxy, "TestAnswer"));
            }
        }

        /// <summary>
        /// The return code of GetProperty is ignored; the tests check only the value it writes.
        /// </summary>
        private static string Parameter(IDTMProxy proxy, string name)
        {
            string value;
            ((SchneiderElectric.Cet.FrameDtm.ICetDtmCore)proxy.FDTDTM).GetProperty(name, out value);
            return value;
        }

        [Fact]
        public void MessageOptionAndAnswerRules()
        {
            TestHost host = new TestHost();
            MessageBoxRecorder recorder = new MessageBoxRecorder();
            // Made through the root work item, then its message service is replaced by the
            // recorder, so ShowDialog never shows a real box.
            EnvironmentGUICallBack callBack = host.RootWorkItem.Items.AddNew<EnvironmentGUICallBack>();
            callBack.MessageService = recorder;
            Func<DTMDialog.MessageButtonsEnum, DTMDialog.MessageTypeEnum, DTMDialog.DefaultMessageButtonsEnum, DTMDialog.ResultMessageEnum> show =
                (buttons, icon, defaultButton) => callBack.ShowDialog("Dtm", "Text", "Caption", buttons, icon, defaultButton, "", "");

            // The default button is translated relative to the buttons shown. grftmDefaultButton2
            // becomes Button3 for YesNoCancel but Button2 for YesNo. grftmDefaultButton6 becomes
            // Button1 for RetryCancel but Button2 for OkCancel.
            show(DTMDialog.MessageButtonsEnum.btnYesNoCancel, DTMDialog.MessageTypeEnum.btnStop, DTMDialog.DefaultMessageButtonsEnum.grftmDefaultButton2);
            Assert.Equal(MessageBoxDefaultButton.Button3, recorder.DefaultButton);
            Assert.Equal(MessageBoxIcon.Stop, recorder.Icon);
            show(DTMDialog.MessageButtonsEnum.btnYesNo, DTMDialog.MessageTypeEnum.btnInfo, DTMDialog.DefaultMessageButtonsEnum.grftmDefaultButton2);
            Assert.Equal(MessageBoxDefaultButton.Button2, recorder.DefaultButton);
            show(DTMDialog.MessageButtonsEnum.btnRetryCancel, DTMDialog.MessageTypeEnum.btnInfo, DTMDialog.DefaultMessageButtonsEnum.grftmDefaultButton6);
            Assert.Equal(MessageBoxDefaultButton.Button1, recorder.DefaultButton);
            Assert.Equal(MessageBoxButtons.RetryCancel, recorder.Buttons);
            show(DTMDialog.MessageButtonsEnum.btnOkCancel, DTMDialog.MessageTypeEnum.btnInfo, DTMDialog.DefaultMessageButtonsEnum.grftmDefaultButton6);
            Assert.Equal(MessageBoxDefaultButton.Button2, recorder.DefaultButton);

            // A value outside any of the three enums throws rather than falling back to a default
            // option.
            Assert.ThrowsAny<Exception>(() => show((DTMDialog.MessageButtonsEnum)99, DTMDialog.MessageTypeEnum.btnInfo, DTMDialog.DefaultMessageButtonsEnum.grftmDefaultButton1));
            Assert.ThrowsAny<Exception>(() => show(DTMDialog.MessageButtonsEnum.btnOk, (DTMDialog.MessageTypeEnum)99, DTMDialog.DefaultMessageButtonsEnum.grftmDefaultButton1));
            Assert.ThrowsAny<Exception>(() => show(DTMDialog.MessageButtonsEnum.btnOk, DTMDialog.MessageTypeEnum.btnInfo, (DTMDialog.DefaultMessageButtonsEnum)99));

            // The two arrays pair up by index: each DialogResult, None included, must map to the
            // rm value of the same name.
            DialogResult[] results = { DialogResult.Abort, DialogResult.Cancel, DialogResult.Ignore, DialogResult.No, DialogResult.None, DialogResult.OK, DialogResult.Retry, DialogResult.Yes };
            DTMDialog.ResultMessageEnum[] answers =
            {
                DTMDialog.ResultMessageEnum.rmAbort, DTMDialog.ResultMessageEnum.rmCancel, DTMDialog.ResultMessageEnum.rmIgnore, DTMDialog.ResultMessageEnum.rmNo,
                DTMDialog.ResultMessageEnum.rmNone, DTMDialog.ResultMessageEnum.rmOk, DTMDialog.ResultMessageEnum.rmRetry, DTMDialog.ResultMessageEnum.rmYes
            };
            for (int i = 0; i < results.Length; i++)
            {
                recorder.Result = results[i];
                Assert.Equal(answers[i], show(DTMDialog.MessageButtonsEnum.btnOk, DTMDialog.MessageTypeEnum.btnInfo, DTMDialog.DefaultMessageButtonsEnum.grftmDefaultButton1));
            }
        }

        [Fact]
        public void DeviceManagerRoutesWindowToRegisteredController()
        {
            TestHost host = new TestHost();
            DeviceManager manager = new DeviceManager();
            RuntimeFrame runtime = host.RootWorkItem.Services.Get<IfdtContainerService>().FdtContainer;
            // The new DeviceManager is the callback target of this project, so windows that its
            // DTMs open go through the manager.
            IFrameProject frameProject = runtime.CreateProject(host.ProjectPath, manager, Loglistener.Instance);
            IDTMListItem item = frameProject.DTMs.AddDTM(new DTMDeviceTypeInfo(host.DeviceType("MotorDrive")));
            DeviceController controller = host.RootWorkItem.Items.AddNew<DeviceController>();
            // Run is called before the DeviceActivated subscription. RegisterDevice binds the DTM
            // id to this controller, and the test then expects the tool's views in
            // LayoutWorkspace.
            controller.Run();
            bool activated = false;
            controller.DeviceActivated += (s, e) => activated = true;
            manager.RegisterDevice(item.DTMID, controller);

            using (IDTMProxy proxy = item.OpenDTM())
            {
                // Both functions must report success. After them, LayoutWorkspace is expected to
                // hold two views from this controller.
                Assert.True(proxy.InvokeFunction("5"));
                Assert.True(proxy.InvokeFunction("2"));

                // A question is asked with its own buttons, and the answer reaches the DTM.
                MessageBoxAnswer.Next(form => MessageBoxAnswer.Click(form, "No") || MessageBoxAnswer.Click(form, "OK"));
                proxy.InvokeFunction("6");
                Assert.Equal("rmNo", Parameter(proxy, "IdentifyAnswer"));
            }

            // Closing the view shown last asks once, however many views the controller showed.
            IWorkspace layout = Workspace(host, "LayoutWorkspace");
            DeviceView view = Assert.IsType<DeviceView>(layout.SmartParts.Last());
            Assert.Equal("Drive 1", view.Controls.Find("Tag", true)[0].Text);
            List<Form> prompts = new List<Form>();
            // Each answers every prompt opened inside the using block with Cancel and collects
            // them. Cancel keeps the view open, so two views remain.
            using (MessageBoxAnswer.Each("Cancel", prompts))
            {
                layout.Close(view);
            }
            Assert.Single(prompts);
            Assert.Equal(2, layout.SmartParts.Count);
            // Answering No lets the close go through: there are two prompts in all and one view
            // remains.
            using (MessageBoxAnswer.Each("No", prompts))
            {
                layout.Close(view);
            }
            Assert.Equal(2, prompts.Count);
            Assert.Single(layout.SmartParts);
            // Activating the root work item must raise the controller's DeviceActivated.
            host.RootWorkItem.Activate();
            Assert.True(activated);
        }
    }
}
