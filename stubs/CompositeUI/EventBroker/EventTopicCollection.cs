// Stand-in for the composite UI framework used by the module: a small working replacement
// written from the module's calls.
using System.Collections.Generic;

namespace Microsoft.Practices.CompositeUI.EventBroker
{
    /// <summary>
    /// Event topics of a work item by name.
    /// </summary>
    public class EventTopicCollection
    {
        private readonly Dictionary<string, EventTopic> topics = new Dictionary<string, EventTopic>();

        /// <summary>The topic of that name, created on first use.</summary>
        public EventTopic this[string name]
        {
            get
            {
                EventTopic topic;
                if (!topics.TryGetValue(name, out topic))
                {
                    topic = new EventTopic();
                    topics.Add(name, topic);
                }
                return topic;
            }
        }
    }
}
