/*
 * Small modal form that returns a typed project path and, when device types are given, the chosen
 * type. Callers read ProjectPath and DeviceType after ShowDialog returns OK.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using OEMFDTContainer.Runtime.DTMCatalogData;

namespace ExampleHost
{
    /// <summary>
    /// Asks for a project path and, for a new project, a catalog device type.
    /// </summary>
    public class PathDialog : Form
    {
        private readonly TextBox pathBox = new TextBox { Dock = DockStyle.Top };
        private readonly ComboBox deviceTypeBox = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name" };

        public PathDialog(string caption, IEnumerable<DeviceTypeInfo> deviceTypes)
        {
            Text = caption;
            ClientSize = new System.Drawing.Size(420, 90);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 32 };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            // Both buttons set DialogResult, so clicking one closes the dialog with that result.
            // Enter and Escape map to them through AcceptButton and CancelButton.
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.Add(buttons);
            // A null list, as the open and save dialogs pass, keeps the combo box off the form,
            // and DeviceType then returns null.
            if (deviceTypes != null)
            {
                foreach (DeviceTypeInfo deviceType in deviceTypes)
                {
                    deviceTypeBox.Items.Add(deviceType);
                }
                deviceTypeBox.SelectedIndex = 0;
                Controls.Add(deviceTypeBox);
            }
            // Added last, so the path box docks at the very top above the combo box; it also takes
            // the first keystrokes.
            Controls.Add(pathBox);
            ActiveControl = pathBox;
        }

        public string ProjectPath
        {
            get { return pathBox.Text; }
        }

        public DeviceTypeInfo DeviceType
        {
            get { return (DeviceTypeInfo)deviceTypeBox.SelectedItem; }
        }
    }
}
