using System.Windows.Forms;
using SchneiderElectric.Cet.Cet1.Core;
using SchneiderElectric.Cet.LookAndFeel;

namespace ExampleHost
{
    /// <summary>
    /// The host's identity, recorded in the projects it creates.
    /// </summary>
    public class LookAndFeel : ILookAndFeel
    {
        private readonly ToolIdentity toolIdentity = new ToolIdentity
        {
            ProgramName = Application.ProductName,
            ProgramVersion = Application.ProductVersion
        };

        public ToolIdentity ToolIdentity
        {
            get { return toolIdentity; }
        }
    }
}
