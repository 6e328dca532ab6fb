// Stand-in for the composite UI framework used by the module: a small working replacement
// written from the module's calls.
using System.ComponentModel;

namespace Microsoft.Practices.CompositeUI.SmartParts
{
    /// <summary>
    /// Args of <see cref="IWorkspace.SmartPartClosing"/>: the smart part and whether to cancel.
    /// </summary>
    public class WorkspaceCancelEventArgs : CancelEventArgs
    {
        /// <summary>Creates the args for <paramref name="smartPart"/>.</summary>
        public WorkspaceCancelEventArgs(object smartPart)
        {
            SmartPart = smartPart;
        }

        /// <summary>The smart part about to close.</summary>
        public object SmartPart { get; }
    }
}
