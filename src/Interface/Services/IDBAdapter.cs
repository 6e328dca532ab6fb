namespace PowerSuite.ApplicationBase.Interface.Services
{
    /// <summary>
    /// The project database that a project environment works with.
    /// </summary>
    public interface IDBAdapter
    {
    }
}
