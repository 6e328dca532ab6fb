using System;
using System.Windows.Forms;

namespace ExampleHost
{
    /// <summary>
    /// Starts the host. Optional arguments: a project path, and the catalog device type id of the
    /// first device when that project does not exist yet.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            MainForm mainForm = new MainForm();
            if (args.Length > 0)
            {
                mainForm.OpenOrCreate(args[0], args.Length > 1 ? args[1] : null);
            }
            Application.Run(mainForm);
        }
    }
}
