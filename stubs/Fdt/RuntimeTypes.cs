// Stand-in for the FDT container runtime: the small shared types (enums, delegates, event
// arguments, log listener, validator, exception) that the module uses.
using System;
using System.Xml;

namespace OEMFDTContainer.Runtime
{
    /// <summary>How a project is opened.</summary>
    public enum DataAccessModeEnum
    {
        DAM_DATABASE_AND_FILE_RDONLY,
        DAM_DATABASE_AND_FILE_READWRITE
    }

    /// <summary>State a DTM reports through DTMStateChanged.</summary>
    public enum DTMStateEnum
    {
        DTM_OFFLINE
    }

    /// <summary>Communication error attached to a state change.</summary>
    public enum CommunicationError
    {
        None
    }

    /// <summary>Kind of a log entry.</summary>
    public enum LogEventTypeEnum
    {
        Information,
        Error
    }

    /// <summary>Receives the runtime's log entries.</summary>
    public interface ILogEventListener
    {
        void LogEvent(LogEventTypeEnum eventType, string eventSource, string message);

        void LogEvent(LogEventTypeEnum eventType, string eventSource, string message, string parameters);
    }

    /// <summary>User holding write rights on a project; the stand-in reports none.</summary>
    public class UserInformation
    {
    }

    /// <summary>Progress of a long operation, in percent.</summary>
    public class ProgressEventArgs : EventArgs
    {
        /// <summary>Creates the arguments for the given percentage.</summary>
        public ProgressEventArgs(int progress)
        {
            Progress = progress;
        }

        /// <summary>Percentage done, 0 to 100.</summary>
        public int Progress { get; private set; }
    }

    /// <summary>Handles project and topology progress.</summary>
    public delegate void ProgressEventHandler(object sender, ProgressEventArgs args);

    /// <summary>Handles a DTM error.</summary>
    public delegate void DTMErrorEventHandler(object sender, string dtmID, string message);

    /// <summary>Handles a DTM notice that carries only the DTM ID.</summary>
    public delegate void DTMEventHandler(object sender, string dtmID);

    /// <summary>Handles the end of a DTM download or upload.</summary>
    public delegate void DTMTransferFinishedEventHandler(object sender, string dtmID, bool success);

    /// <summary>Handles DTM progress.</summary>
    public delegate void DTMProgressEventHandler(object sender, string dtmID, int progress, string message, bool show);

    /// <summary>Handles a DTM state change.</summary>
    public delegate void DTMStateChangedEventHandler(object sender, string dtmID, DTMStateEnum dtmState, CommunicationError error);

    /// <summary>Handles a DTM print request.</summary>
    public delegate void DTMPrintEventHandler(object sender, string dtmID, string functionID);

    /// <summary>Handles the end of a DTM function.</summary>
    public delegate void DTMFunctionFinishedEventHandler(object sender, string dtmID, string functionID, bool success);

    /// <summary>Handles a project notice without data.</summary>
    public delegate void FrameProjectEventHandler(object sender);

    /// <summary>Handles a topology node being added or removed.</summary>
    public delegate void TopologyNodeEventHandler(object sender, string nodeID, string parentNodeID);

    /// <summary>Handles a topology node being moved.</summary>
    public delegate void TopologyNodeMovedEventHandler(object sender, string nodeID, string fromTopologyNodeID, string fromChannelID, string toTopologyNodeID, string toChannelID);

    /// <summary>Handle on a DTM's state machine.</summary>
    public interface IDTMStatemachineManipulator
    {
    }

    /// <summary>
    /// Reads FDT XML. The stand-in has no schemas, so it only parses the text.
    /// </summary>
    public class FDTValidator
    {
        /// <summary>Creates a validator; the schema path and flag are not used by the stand-in.</summary>
        public FDTValidator(string schemaPath, bool flag)
        {
        }

        /// <summary>
        /// Parses the XML and returns it with a namespace manager on its name table. Malformed XML
        /// throws.
        /// </summary>
        public XmlDocument ValidateXmlDataDocument(string xml, out XmlNamespaceManager nsMgr)
        {
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.LoadXml(xml);
            nsMgr = new XmlNamespaceManager(document.NameTable);
            return document;
        }
    }
}

namespace OEMFDTContainer.Runtime.Exceptions
{
    /// <summary>Raised when the runtime cannot do what was asked of a DTM.</summary>
    public class DTMException : Exception
    {
        /// <summary>Creates the exception with a message.</summary>
        public DTMException(string message)
            : base(message)
        {
        }
    }
}
