// Stand-in for the program's look-and-feel service and the tool identity it carries.
namespace SchneiderElectric.Cet.Cet1.Core
{
    /// <summary>Name and version of the running program, set by the host.</summary>
    public class ToolIdentity
    {
        public string ProgramName { get; set; }

        public string ProgramVersion { get; set; }
    }
}

namespace SchneiderElectric.Cet.LookAndFeel
{
    using SchneiderElectric.Cet.Cet1.Core;

    /// <summary>Look-and-feel service.</summary>
    public interface ILookAndFeel
    {
        /// <summary>Identity of the running program.</summary>
        ToolIdentity ToolIdentity { get; }
    }
}
