// Stand-in for the composite UI framework used by the module: a small working replacement
// written from the module's calls.

namespace Microsoft.Practices.CompositeUI
{
    /// <summary>
    /// Base class of a module's start class. The host builds it with Items.AddNew and then
    /// calls <see cref="Load"/>.
    /// </summary>
    public class ModuleInit
    {
        /// <summary>Starts the module; does nothing here.</summary>
        public virtual void Load()
        {
        }
    }
}
