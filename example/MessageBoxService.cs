/*
 * Passes the module's message box requests straight to the Windows Forms MessageBox, with no owner
 * window, and returns the button chosen.
 */
using System.Windows.Forms;
using PowerSuite.Infrastructure.Interface.Services;

namespace ExampleHost
{
    /// <summary>
    /// Shows the module's message boxes.
    /// </summary>
    public class MessageBoxService : IMessageBoxService
    {
        public DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return MessageBox.Show(text, caption, buttons, icon, defaultButton);
        }
    }
}
