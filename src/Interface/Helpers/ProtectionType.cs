namespace PowerSuite.ApplicationBase.Interface.Helpers
{
    /// <summary>
    /// How a project is protected.
    /// </summary>
    public enum ProtectionType
    {
        None
    }
}
