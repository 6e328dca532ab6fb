namespace PowerSuite.ApplicationBase.Interface.PropertyManagement
{
    /// <summary>
    /// Gives the properties of one context and takes part in property subscriptions.
    /// </summary>
    public interface IPropertyProvider
    {
        string GetProperty(string propertyID);

        bool Subscribe(string propertyID);

        int NotifyChange(string source, string propertyID, string value);
    }
}
