// Stand-in for the composite UI framework used by the module: a small working replacement
// written from the module's calls.
using System;
using System.Collections.ObjectModel;

namespace Microsoft.Practices.CompositeUI.SmartParts
{
    /// <summary>
    /// A place in the UI that shows smart parts (views).
    /// </summary>
    public interface IWorkspace
    {
        /// <summary>Raised before a shown smart part closes; setting Cancel keeps it.</summary>
        event EventHandler<WorkspaceCancelEventArgs> SmartPartClosing;

        /// <summary>The smart parts shown now.</summary>
        ReadOnlyCollection<object> SmartParts { get; }

        /// <summary>Shows <paramref name="smartPart"/> described by <paramref name="smartPartInfo"/>.</summary>
        void Show(object smartPart, SmartPartInfo smartPartInfo);

        /// <summary>Closes <paramref name="smartPart"/> unless a closing handler cancels.</summary>
        void Close(object smartPart);
    }
}
