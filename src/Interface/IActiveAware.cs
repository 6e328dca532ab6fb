using System;

namespace PowerSuite.ApplicationBase.Interface
{
    /// <summary>
    /// An object that shares whether it is active and tells when that changes.
    /// </summary>
    public interface IActiveAware
    {
        bool IsActive { get; set; }

        event EventHandler IsActiveChanged;
    }
}
