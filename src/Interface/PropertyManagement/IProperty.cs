namespace PowerSuite.ApplicationBase.Interface.PropertyManagement
{
    /// <summary>
    /// One property of a property provider.
    /// </summary>
    public interface IProperty
    {
    }
}
