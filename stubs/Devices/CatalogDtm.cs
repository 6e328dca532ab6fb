// Stand-in for the device tools (DTMs): one generic DTM class, set up per device type by the
// catalog data file, that keeps its parameters, answers and publishes them as properties, and
// opens the windows, dialogs and messages its catalog entry names.
using System;
using System.Collections.Generic;
using System.Xml;
using OEMFDTContainer.Runtime;
using OEMFDTContainer.Runtime.Callbacks;
using OEMFDTContainer.Runtime.DataStructs;
using SchneiderElectric.Cet.FrameDtm;

namespace StandIn.Devices
{
    /// <summary>A DTM instance of a catalog device type.</summary>
    internal sealed class CatalogDtm : ICetDtmCore, IEnvironmentWindowCallback
    {
        private const int Ok = 0;
        private const int Unknown = 4;
        private const string ShowArea = "ShowArea";

        private readonly string dtmId;
        private readonly DeviceTypeEntry entry;
        private readonly DTMList owner;
        private readonly List<KeyValuePair<string, string>> parameters;
        private readonly Dictionary<string, Dictionary<string, ICetEventable>> subscribers = new Dictionary<string, Dictionary<string, ICetEventable>>();
        private ICetFrame frame;
        private IEnvironmentWindow window;
        private ICetPropertyServer showAreaServer;
        private string showAreaTarget;
        private bool dialogOpen;

        internal CatalogDtm(string dtmId, DeviceTypeEntry entry, DTMList owner)
        {
            this.dtmId = dtmId;
            this.entry = entry;
            this.owner = owner;
            parameters = new List<KeyValuePair<string, string>>(entry.Parameters);
        }

        /// <summary>A copy of the current parameter values.</summary>
        internal IList<KeyValuePair<string, string>> Parameters
        {
            get { return parameters.ToArray(); }
        }

        /// <summary>Takes stored values; raises DTMError for each one the device type does not declare.</summary>
        internal void Load(IEnumerable<KeyValuePair<string, string>> stored)
        {
            foreach (KeyValuePair<string, string> value in stored)
            {
                int index = parameters.FindIndex(p => p.Key == value.Key);
                if (index >= 0)
                {
                    parameters[index] = value;
                }
                else
                {
                    owner.Events.RaiseError(dtmId, "The device type " + entry.Info.Id + " does not declare the stored parameter " + value.Key + ".");
                }
            }
        }

        /// <summary>Parameter names as <c>&lt;PropertyList&gt;&lt;Property name="..."/&gt;&lt;/PropertyList&gt;</c>.</summary>
        internal string PropertyList()
        {
            XmlDocument document = new XmlDocument();
            XmlElement root = document.CreateElement("PropertyList");
            document.AppendChild(root);
            foreach (KeyValuePair<string, string> parameter in parameters)
            {
                XmlElement property = document.CreateElement("Property");
                property.SetAttribute("name", parameter.Key);
                root.AppendChild(property);
            }
            return root.OuterXml;
        }

        /// <summary>
        /// Sets a parameter, tells that property's subscribers and raises DTMParameterChanged then
        /// DTMChanged.
        /// </summary>
        internal void SetParameter(string name, string value)
        {
            int index = parameters.FindIndex(p => p.Key == name);
            parameters[index] = new KeyValuePair<string, string>(name, value);
            Dictionary<string, ICetEventable> targets;
            if (subscribers.TryGetValue(name, out targets))
            {
                foreach (ICetEventable target in new List<ICetEventable>(targets.Values))
                {
                    target.Event(dtmId, name, value);
                }
            }
            owner.Events.RaiseParameterChanged(dtmId);
        }

        /// <summary>Runs a catalog function and raises DTMFunctionFinished; an unknown id raises DTMError.</summary>
        internal bool RunFunction(string functionId)
        {
            FunctionGui gui;
            if (functionId == null || !entry.Guis.TryGetValue(functionId, out gui))
            {
                owner.Events.RaiseError(dtmId, "The device type " + entry.Info.Id + " has no function " + functionId + ".");
                return false;
            }
            bool success;
            try
            {
                IEnvironment environment = owner.Project.Environment;
                IEnvironmentGui environmentGui = environment == null ? null : environment.EnvironmentGui;
                if (environmentGui == null)
                {
                    throw new InvalidOperationException("The project has no environment GUI.");
                }
                switch (gui.Opens)
                {
                    case "window":
                    case "activex":
                        success = OpenWindow(environmentGui, gui);
                        break;
                    case "dialog":
                        success = ShowEditorDialog(environmentGui, gui);
                        break;
                    default:
                        DTMDialog.ResultMessageEnum answer = environmentGui.ShowDialog(dtmId, gui.Text, gui.Label, gui.Buttons, gui.Icon, gui.DefaultButton, "", "");
                        SetParameter(gui.AnswerParameter, answer.ToString());
                        success = true;
                        break;
                }
                if (gui.Reports.Length > 0)
                {
                    owner.Events.RaiseError(dtmId, gui.Reports);
                }
            }
            catch (Exception ex)
            {
                owner.Events.RaiseError(dtmId, ex.Message);
                success = false;
            }
            owner.Events.RaiseFunctionFinished(dtmId, functionId, success);
            return success;
        }

        /// <summary>Raises DTMStateChanged with DTM_OFFLINE.</summary>
        internal void GoOffline()
        {
            owner.Events.RaiseStateChanged(dtmId, DTMStateEnum.DTM_OFFLINE);
        }

        /// <summary>Closes the open window, first unsubscribing its editor from the frame.</summary>
        public void CloseRequest(bool force)
        {
            if (window == null || dialogOpen)
            {
                return;
            }
            IEnvironmentWindow closing = window;
            window = null;
            if (showAreaServer != null)
            {
                showAreaServer.Unsubscribe(showAreaTarget, ShowArea);
                showAreaServer = null;
                showAreaTarget = null;
            }
            closing.CloseWindow();
        }

        public int SetFrameCallback(string dtmId, ICetFrame frame)
        {
            this.frame = frame;
            return Ok;
        }

        /// <summary>Answers a parameter, "PropertyList" or "Culture"; 4 when unknown.</summary>
        public int GetProperty(string propID, out string value)
        {
            if (propID == "PropertyList")
            {
                value = PropertyList();
                return Ok;
            }
            if (propID == "Culture")
            {
                value = owner.Project.Culture.Name;
                return Ok;
            }
            int index = parameters.FindIndex(p => p.Key == propID);
            value = index >= 0 ? parameters[index].Value : null;
            return index >= 0 ? Ok : Unknown;
        }

        public int Subscribe(string targetID, string propID, ICetEventable target)
        {
            Dictionary<string, ICetEventable> targets;
            if (!subscribers.TryGetValue(propID, out targets))
            {
                targets = new Dictionary<string, ICetEventable>();
                subscribers.Add(propID, targets);
            }
            targets[targetID] = target;
            return Ok;
        }

        public int Unsubscribe(string targetID, string propID)
        {
            Dictionary<string, ICetEventable> targets;
            return subscribers.TryGetValue(propID, out targets) && targets.Remove(targetID) ? Ok : Unknown;
        }

        /// <summary>Sets parameter <paramref name="eventID"/> to the value; 4 when there is no such parameter.</summary>
        public int Event(string sourceID, string eventID, string value)
        {
            if (!entry.Declares(eventID))
            {
                return Unknown;
            }
            SetParameter(eventID, value);
            return Ok;
        }

        private bool OpenWindow(IEnvironmentGui environmentGui, FunctionGui gui)
        {
            if (window != null)
            {
                return true;
            }
            IEnvironmentWindow opened = environmentGui.OpenWindow(dtmId, gui.Label, false, gui.Sizable, this);
            if (opened == null)
            {
                return false;
            }
            ParameterEditor editor;
            if (gui.Opens == "activex")
            {
                IEnvironmentWindowEx openedEx = opened as IEnvironmentWindowEx;
                editor = openedEx == null ? null : openedEx.AddActiveXControl(ParameterEditor.ClassId) as ParameterEditor;
                if (editor == null)
                {
                    opened.CloseWindow();
                    throw new InvalidOperationException("The window did not create the editor " + ParameterEditor.ClassId + ".");
                }
                editor.Bind(this);
            }
            else
            {
                editor = new ParameterEditor();
                editor.Bind(this);
                opened.AddControl(editor);
            }
            window = opened;
            if (frame != null)
            {
                string activeXId;
                ICetFrameActiveXPresenter presenter;
                frame.GetActiveXPresenter(dtmId, gui.FunctionId, editor, out activeXId, out presenter);
                showAreaServer = frame as ICetPropertyServer;
                if (showAreaServer != null)
                {
                    showAreaTarget = activeXId;
                    showAreaServer.Subscribe(activeXId, ShowArea, editor);
                }
            }
            return true;
        }

        private bool ShowEditorDialog(IEnvironmentGui environmentGui, FunctionGui gui)
        {
            IEnvironmentDialog dialog = environmentGui.OpenDialog(dtmId, gui.Label, false, gui.Sizable, this);
            if (dialog == null)
            {
                return true;
            }
            ParameterEditor editor = new ParameterEditor();
            editor.Bind(this);
            dialog.AddControl(editor);
            dialogOpen = true;
            try
            {
                dialog.ShowDialog();
            }
            finally
            {
                dialogOpen = false;
            }
            return true;
        }
    }
}
