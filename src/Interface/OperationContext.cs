using System;

namespace PowerSuite.ApplicationBase.Interface
{
    /// <summary>
    /// Bit set of the operations the application currently supports. Values are combined bit by
    /// bit, and a context is valid when all of its bits are set in the current one.
    /// </summary>
    [Flags]
    public enum OperationContext
    {
        None = 0
    }
}
