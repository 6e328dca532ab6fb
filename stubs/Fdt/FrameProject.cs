// Stand-in for the FDT container runtime's project: a folder holding one XML file with the
// project's DTMs, their parameters and the topology.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using OEMFDTContainer.Runtime.Callbacks;
using OEMFDTContainer.Runtime.DataStructs;
using StandIn.Devices;

namespace OEMFDTContainer.Runtime
{
    /// <summary>A project open in the runtime.</summary>
    public interface IFrameProject
    {
        string ProjectID { get; }

        /// <summary>The path the project was created or opened with.</summary>
        string ProjectName { get; }

        DTMList DTMs { get; }

        Topology Topology { get; }

        FrameProjectEvents Events { get; }

        /// <summary>Writes the project file; raises Progress per DTM saved.</summary>
        void SaveProject(bool saveAll);

        /// <summary>Releases the DTMs, leaves the runtime and raises Disposed; a second call does nothing.</summary>
        void DisposeRequest(bool force);

        /// <summary>Hands the culture to the DTMs.</summary>
        void ChangeCulture(CultureInfo culture);
    }

    /// <summary>A project kept as Project.xml in its folder.</summary>
    internal sealed class FrameProject : IFrameProject
    {
        private const string FileName = "Project.xml";
        private readonly string filePath;
        private readonly bool readOnly;
        private readonly ILogEventListener log;
        private bool disposed;

        private FrameProject(RuntimeFrame runtime, string path, string projectId, bool readOnly, IEnvironment environment, ILogEventListener log)
        {
            Runtime = runtime;
            ProjectName = path;
            ProjectID = projectId;
            filePath = Path.Combine(path, FileName);
            this.readOnly = readOnly;
            Environment = environment;
            this.log = log;
            Culture = CultureInfo.CurrentUICulture;
            DTMs = new DTMList(this);
            Topology = new Topology();
            Events = new FrameProjectEvents();
        }

        public string ProjectID { get; private set; }

        public string ProjectName { get; private set; }

        public DTMList DTMs { get; private set; }

        public Topology Topology { get; private set; }

        public FrameProjectEvents Events { get; private set; }

        internal RuntimeFrame Runtime { get; private set; }

        internal IEnvironment Environment { get; private set; }

        /// <summary>Culture last handed to the DTMs.</summary>
        internal CultureInfo Culture { get; private set; }

        /// <summary>Makes a new project and writes its (empty) file.</summary>
        internal static FrameProject Create(RuntimeFrame runtime, string path, IEnvironment environment, ILogEventListener log)
        {
            FrameProject project = new FrameProject(runtime, path, Guid.NewGuid().ToString(), false, environment, log);
            Directory.CreateDirectory(path);
            project.Write();
            project.Log("Project created", path);
            return project;
        }

        /// <summary>Reads a project back; null when there is no project file.</summary>
        internal static FrameProject Open(RuntimeFrame runtime, string path, bool readOnly, IEnvironment environment, ILogEventListener log)
        {
            string file = Path.Combine(path, FileName);
            if (!File.Exists(file))
            {
                if (log != null)
                {
                    log.LogEvent(LogEventTypeEnum.Error, "RuntimeFrame", "No project file", file);
                }
                return null;
            }
            XmlDocument document = new XmlDocument();
            using (FileStream stream = File.OpenRead(file))
            {
                document.Load(stream);
            }
            XmlElement root = document.DocumentElement;
            FrameProject project = new FrameProject(runtime, path, root.GetAttribute("id"), readOnly, environment, log);
            foreach (XmlElement dtm in root.SelectNodes("DTMs/DTM"))
            {
                List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();
                foreach (XmlElement parameter in dtm.SelectNodes("Parameter"))
                {
                    parameters.Add(new KeyValuePair<string, string>(parameter.GetAttribute("name"), parameter.GetAttribute("value")));
                }
                DeviceTypeEntry entry = runtime.GetEntry(dtm.GetAttribute("deviceType"));
                project.DTMs.Add(dtm.GetAttribute("id"), entry, parameters);
            }
            foreach (XmlElement node in root.SelectNodes("Topology/Node"))
            {
                project.Topology.Nodes.Add(new TopologyNode(node.GetAttribute("id"), OptionalAttribute(node, "parent"), OptionalAttribute(node, "channel")));
            }
            project.Log("Project opened", path);
            return project;
        }

        public void SaveProject(bool saveAll)
        {
            if (readOnly)
            {
                throw new InvalidOperationException("The project " + ProjectName + " is open read-only.");
            }
            Write();
            Log("Project saved", ProjectName);
        }

        public void DisposeRequest(bool force)
        {
            if (disposed)
            {
                return;
            }
            disposed = true;
            DTMs.DisposeAllDTMs(force);
            Runtime.Forget(this);
            Events.RaiseDisposed(this);
        }

        public void ChangeCulture(CultureInfo culture)
        {
            Culture = culture;
        }

        private void Write()
        {
            XmlDocument document = new XmlDocument();
            XmlElement root = document.CreateElement("Project");
            root.SetAttribute("id", ProjectID);
            document.AppendChild(root);
            XmlElement dtms = document.CreateElement("DTMs");
            root.AppendChild(dtms);
            XmlElement topology = document.CreateElement("Topology");
            root.AppendChild(topology);
            foreach (TopologyNode node in Topology.Nodes)
            {
                XmlElement element = document.CreateElement("Node");
                element.SetAttribute("id", node.Id);
                if (node.ParentId != null)
                {
                    element.SetAttribute("parent", node.ParentId);
                }
                if (node.ChannelId != null)
                {
                    element.SetAttribute("channel", node.ChannelId);
                }
                topology.AppendChild(element);
            }
            int count = DTMs.Items.Count;
            for (int i = 0; i < count; i++)
            {
                DTMListItem item = DTMs.Items[i];
                XmlElement element = document.CreateElement("DTM");
                element.SetAttribute("id", item.DTMID);
                element.SetAttribute("deviceType", item.Entry.Info.Id);
                foreach (KeyValuePair<string, string> parameter in item.CurrentParameters)
                {
                    XmlElement parameterElement = document.CreateElement("Parameter");
                    parameterElement.SetAttribute("name", parameter.Key);
                    parameterElement.SetAttribute("value", parameter.Value);
                    element.AppendChild(parameterElement);
                }
                dtms.AppendChild(element);
                Events.RaiseProgress(this, (i + 1) * 100 / count);
            }
            using (FileStream stream = File.Create(filePath))
            {
                document.Save(stream);
            }
        }

        private void Log(string message, string parameters)
        {
            if (log != null)
            {
                log.LogEvent(LogEventTypeEnum.Information, "RuntimeFrame", message, parameters);
            }
        }

        private static string OptionalAttribute(XmlElement element, string name)
        {
            return element.HasAttribute(name) ? element.GetAttribute(name) : null;
        }
    }
}
