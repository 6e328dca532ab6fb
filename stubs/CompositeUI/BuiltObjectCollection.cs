// Stand-in for the composite UI framework used by the module: a small working replacement
// written from the module's calls.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.CompositeUI
{
    /// <summary>
    /// Objects built with the work item's services injected and kept until removed.
    /// </summary>
    public class BuiltObjectCollection
    {
        private readonly WorkItem workItem;
        private readonly List<object> objects = new List<object>();
        private readonly Dictionary<string, object> objectsById = new Dictionary<string, object>();

        internal BuiltObjectCollection(WorkItem workItem)
        {
            this.workItem = workItem;
        }

        /// <summary>Builds a new <typeparamref name="T"/> and keeps it.</summary>
        public T AddNew<T>()
        {
            return (T)AddNew(typeof(T));
        }

        /// <summary>
        /// Builds a new <typeparamref name="T"/> and keeps it under the id. An id that an object
        /// kept here already has is refused with ArgumentException.
        /// </summary>
        public T AddNew<T>(string id)
        {
            if (objectsById.ContainsKey(id))
            {
                throw new ArgumentException("An object with the id " + id + " is already kept.", "id");
            }
            T built = (T)AddNew(typeof(T));
            objectsById.Add(id, built);
            return built;
        }

        /// <summary>Tells whether this very object is kept here.</summary>
        public bool ContainsObject(object o)
        {
            return objects.Exists(x => ReferenceEquals(x, o));
        }

        /// <summary>Stops keeping the object; does nothing when it is not kept.</summary>
        public void Remove(object o)
        {
            int index = objects.FindIndex(x => ReferenceEquals(x, o));
            if (index >= 0)
            {
                objects.RemoveAt(index);
            }
            foreach (KeyValuePair<string, object> entry in new List<KeyValuePair<string, object>>(objectsById))
            {
                if (ReferenceEquals(entry.Value, o))
                {
                    objectsById.Remove(entry.Key);
                }
            }
        }

        internal object AddNew(Type type)
        {
            object built = Builder.Build(workItem, type);
            objects.Add(built);
            return built;
        }
    }
}
