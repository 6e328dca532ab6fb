// Stand-in for the composite UI framework used by the module: a small working replacement
// written from the module's calls.
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Microsoft.Practices.CompositeUI
{
    /// <summary>
    /// Workspaces of a work item by name.
    /// </summary>
    public class WorkspaceCollection
    {
        private readonly Dictionary<string, IWorkspace> workspaces = new Dictionary<string, IWorkspace>();

        /// <summary>The workspace added under <paramref name="name"/>.</summary>
        /// <exception cref="KeyNotFoundException">No workspace has that name.</exception>
        public IWorkspace this[string name]
        {
            get
            {
                IWorkspace workspace;
                if (!workspaces.TryGetValue(name, out workspace))
                {
                    throw new KeyNotFoundException("No workspace named '" + name + "'.");
                }
                return workspace;
            }
        }

        /// <summary>Adds <paramref name="workspace"/> under <paramref name="name"/>.</summary>
        public void Add(IWorkspace workspace, string name)
        {
            workspaces.Add(name, workspace);
        }
    }
}
