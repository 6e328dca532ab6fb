using System.Windows.Forms;

namespace PowerSuite.Infrastructure.Interface.Services
{
    /// <summary>
    /// Shows message boxes for the application.
    /// </summary>
    public interface IMessageBoxService
    {
        DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton);
    }
}
