using SchneiderElectric.Cet.FrameDtm;

namespace PowerSuite.ApplicationBase.Module.Services
{
    /// <summary>
    /// One property subscription: who subscribes to which property of which publisher, and the
    /// DTM-side target to notify where the subscriber has no context.
    /// </summary>
    public class PropertySubsciptionInfo
    {
        public PropertySubsciptionInfo(string subscriber, string publisher, string propertyID, ICetEventable target)
        {
            Subscriber = subscriber;
            Publisher = publisher;
            PropertyID = propertyID;
            Target = target;
        }

        public string Subscriber { get; private set; }

        public string Publisher { get; private set; }

        public string PropertyID { get; private set; }

        public ICetEventable Target { get; private set; }
    }
}
