// Stand-in for the composite UI framework used by the module: a small working replacement
// written from the module's calls.

namespace Microsoft.Practices.CompositeUI.Commands
{
    /// <summary>
    /// State of a command in the UI.
    /// </summary>
    public enum CommandStatus
    {
        /// <summary>Shown and usable.</summary>
        Enabled,
        /// <summary>Shown but not usable.</summary>
        Disabled,
        /// <summary>Not shown.</summary>
        Unavailable
    }
}
