using System;
using System.Windows.Forms;
using OEMFDTContainer.Runtime.Callbacks;

namespace PowerSuite.ApplicationBase.Module.FDT
{
    /// <summary>
    /// Form that hosts the control of a DTM dialog. The DTM adds its control and shows the dialog
    /// modally; the dialog ends when the user closes it, so the window callback is not needed.
    /// </summary>
    public class ActiveXHostWindow : Form, IEnvironmentDialog
    {
        /// <summary>
        /// A fixed border is sizable or not as the DTM asks; without a fixed border the dialog has
        /// none. A dialog style window has no minimize or maximize box and no taskbar entry.
        /// </summary>
        public ActiveXHostWindow(string dtmID, string caption, bool sizable, IEnvironmentWindowCallback callback, bool dialogStyle, bool fixedBorder)
        {
            Text = caption;
            if (fixedBorder)
            {
                FormBorderStyle = sizable ? FormBorderStyle.Sizable : FormBorderStyle.FixedDialog;
            }
            else
            {
                FormBorderStyle = FormBorderStyle.None;
            }
            MinimizeBox = !dialogStyle;
            MaximizeBox = !dialogStyle;
            ShowInTaskbar = !dialogStyle;
        }

        /// <summary>
        /// Handle of the main window, which owns the dialog while it is shown.
        /// </summary>
        public IntPtr ShellHandle { get; set; }

        public void AddControl(object control)
        {
            Control hostedControl = (Control)control;
            hostedControl.Dock = DockStyle.Fill;
            Controls.Add(hostedControl);
        }

        DialogResult IEnvironmentDialog.ShowDialog()
        {
            Control shell = Control.FromHandle(ShellHandle);
            return shell != null ? ShowDialog(shell) : ShowDialog();
        }
    }
}
