namespace PowerSuite.ApplicationBase.Interface.Services
{
    /// <summary>
    /// Routes property subscriptions and change notices between contexts.
    /// </summary>
    public interface IPropertyService
    {
        bool IsDirty { get; }

        int RegisterCallback(string subscriberDomain, string publisherDomain, string propertyName);

        int NotifyChange(string publisherDomain, string propertyName, string value);

        string GetProperty(string domainId, string property);
    }
}
