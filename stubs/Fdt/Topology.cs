// Stand-in for the FDT container runtime's project topology: the nodes placed in a project,
// kept in its project file.
using System.Collections.Generic;

namespace OEMFDTContainer.Runtime
{
    /// <summary>The topology of one project.</summary>
    public class Topology
    {
        private readonly List<TopologyNode> nodes = new List<TopologyNode>();

        internal Topology()
        {
            Events = new TopologyEvents();
        }

        /// <summary>Topology events.</summary>
        public TopologyEvents Events { get; private set; }

        internal IList<TopologyNode> Nodes
        {
            get { return nodes; }
        }

        /// <summary>
        /// Places a DTM as a node under a parent node and channel (both may be null) and raises
        /// NodeAdded. The flag is not used by the stand-in.
        /// </summary>
        public void AddDTM(string dtmId, string parentNodeId, string channelId, bool flag)
        {
            nodes.Add(new TopologyNode(dtmId, parentNodeId, channelId));
            Events.RaiseNodeAdded(this, dtmId, parentNodeId);
        }
    }

    /// <summary>Topology events; only NodeAdded is raised by the stand-in.</summary>
    public class TopologyEvents
    {
        public event TopologyNodeEventHandler NodeAdded;

        public event TopologyNodeMovedEventHandler NodeMoved;

        public event TopologyNodeEventHandler NodeRemoved;

        public event ProgressEventHandler Progress;

        internal void RaiseNodeAdded(object sender, string nodeId, string parentNodeId)
        {
            TopologyNodeEventHandler handler = NodeAdded;
            if (handler != null)
            {
                handler(sender, nodeId, parentNodeId);
            }
        }
    }

    /// <summary>A DTM placed in the topology.</summary>
    internal sealed class TopologyNode
    {
        internal TopologyNode(string id, string parentId, string channelId)
        {
            Id = id;
            ParentId = parentId;
            ChannelId = channelId;
        }

        internal string Id { get; private set; }

        internal string ParentId { get; private set; }

        internal string ChannelId { get; private set; }
    }
}
