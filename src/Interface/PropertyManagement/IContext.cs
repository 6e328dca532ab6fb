namespace PowerSuite.ApplicationBase.Interface.PropertyManagement
{
    /// <summary>
    /// Something whose properties are reached by its id through the context service.
    /// </summary>
    public interface IContext
    {
        string Id { get; }

        IPropertyProvider GetPropertyProvider();
    }
}
