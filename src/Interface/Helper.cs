using System;

namespace PowerSuite.ApplicationBase.Interface
{
    /// <summary>
    /// Small helpers shared by the application base.
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// Returns the prefix followed by a new unique value, so two calls never give the same id.
        /// </summary>
        public static string GenerateUniqueId(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N");
        }
    }
}
