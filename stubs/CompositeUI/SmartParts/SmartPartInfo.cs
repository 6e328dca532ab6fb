// Stand-in for the composite UI framework used by the module: a small working replacement
// written from the module's calls.

namespace Microsoft.Practices.CompositeUI.SmartParts
{
    /// <summary>
    /// How a workspace presents a smart part.
    /// </summary>
    public class SmartPartInfo
    {
        /// <summary>Creates the info with a title and a description.</summary>
        public SmartPartInfo(string title, string description)
        {
            Title = title;
            Description = description;
        }

        /// <summary>The title, e.g. a window caption.</summary>
        public string Title { get; }

        /// <summary>The description.</summary>
        public string Description { get; }
    }
}
