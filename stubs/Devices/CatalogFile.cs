// Stand-in for the installed device tools' registry: reads the device catalog data file
// (DeviceCatalog.xml) embedded in this assembly.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using OEMFDTContainer.Runtime;
using OEMFDTContainer.Runtime.Callbacks;
using OEMFDTContainer.Runtime.DTMCatalogData;

namespace StandIn.Devices
{
    /// <summary>Reads the embedded device catalog.</summary>
    internal static class CatalogFile
    {
        internal const string ResourceName = "StandIn.Devices.DeviceCatalog.xml";
        private const string FdtDataTypes = "x-schema:FDTDataTypesSchema.xml";

        /// <summary>Reads every device type of the catalog.</summary>
        internal static List<DeviceTypeEntry> Load()
        {
            XmlDocument document = new XmlDocument();
            using (Stream stream = typeof(CatalogFile).Assembly.GetManifestResourceStream(ResourceName))
            {
                if (stream == null)
                {
                    throw new InvalidOperationException("The device catalog resource " + ResourceName + " is missing.");
                }
                document.Load(stream);
            }
            List<DeviceTypeEntry> entries = new List<DeviceTypeEntry>();
            foreach (XmlElement element in document.DocumentElement.SelectNodes("DeviceType"))
            {
                entries.Add(ReadDeviceType(element));
            }
            return entries;
        }

        private static DeviceTypeEntry ReadDeviceType(XmlElement element)
        {
            DTMType dtmType = (DTMType)Enum.Parse(typeof(DTMType), element.GetAttribute("dtmType"));
            DeviceTypeInfo info = new DeviceTypeInfo(element.GetAttribute("id"), element.GetAttribute("name"), dtmType);
            info.XmlDeviceTypeInfo = FirstChildElement(element, "DeviceTypeInfo").OuterXml;
            XmlElement functions = FirstChildElement(element, "FunctionDescription");
            DeviceTypeEntry entry = new DeviceTypeEntry(info, functions.OuterXml);
            foreach (XmlElement parameter in element.SelectNodes("Parameters/Parameter"))
            {
                entry.Parameters.Add(new KeyValuePair<string, string>(parameter.GetAttribute("name"), parameter.GetAttribute("value")));
            }
            foreach (XmlElement gui in element.SelectNodes("FunctionGuis/Gui"))
            {
                FunctionGui functionGui = ReadGui(gui, functions);
                if (functionGui.AnswerParameter != null && !entry.Declares(functionGui.AnswerParameter))
                {
                    throw new FormatException("Device type " + info.Id + " does not declare " + functionGui.AnswerParameter + ".");
                }
                entry.Guis.Add(functionGui.FunctionId, functionGui);
            }
            return entry;
        }

        private static FunctionGui ReadGui(XmlElement gui, XmlElement functions)
        {
            FunctionGui result = new FunctionGui();
            result.FunctionId = gui.GetAttribute("functionId");
            result.Label = FindLabel(functions, result.FunctionId);
            result.Opens = gui.GetAttribute("opens");
            result.Sizable = gui.GetAttribute("sizable") == "true";
            result.Reports = gui.GetAttribute("reports");
            switch (result.Opens)
            {
                case "window":
                case "activex":
                case "dialog":
                    break;
                case "message":
                    result.Text = gui.GetAttribute("text");
                    result.Buttons = (DTMDialog.MessageButtonsEnum)Enum.Parse(typeof(DTMDialog.MessageButtonsEnum), gui.GetAttribute("buttons"));
                    result.Icon = (DTMDialog.MessageTypeEnum)Enum.Parse(typeof(DTMDialog.MessageTypeEnum), gui.GetAttribute("icon"));
                    result.DefaultButton = (DTMDialog.DefaultMessageButtonsEnum)Enum.Parse(typeof(DTMDialog.DefaultMessageButtonsEnum), gui.GetAttribute("defaultButton"));
                    result.AnswerParameter = gui.GetAttribute("answerParameter");
                    break;
                default:
                    throw new FormatException("Function " + result.FunctionId + " opens an unknown kind of GUI: " + result.Opens);
            }
            return result;
        }

        /// <summary>The label (or else fdt:name) of the function with that id in the function description.</summary>
        private static string FindLabel(XmlElement functions, string functionId)
        {
            foreach (XmlElement function in functions.GetElementsByTagName("*"))
            {
                if (function.GetAttribute("functionId") == functionId)
                {
                    if (function.HasAttribute("label"))
                    {
                        return function.GetAttribute("label");
                    }
                    return function.GetAttribute("name", FdtDataTypes);
                }
            }
            throw new FormatException("The function description lacks the function " + functionId + ".");
        }

        private static XmlElement FirstChildElement(XmlElement parent, string name)
        {
            XmlElement holder = (XmlElement)parent.SelectSingleNode(name);
            foreach (XmlNode child in holder.ChildNodes)
            {
                XmlElement element = child as XmlElement;
                if (element != null)
                {
                    return element;
                }
            }
            throw new FormatException(name + " holds no element.");
        }
    }

    /// <summary>A device type of the catalog with its DTM set-up.</summary>
    internal sealed class DeviceTypeEntry
    {
        internal DeviceTypeEntry(DeviceTypeInfo info, string functionsXml)
        {
            Info = info;
            FunctionsXml = functionsXml;
            Parameters = new List<KeyValuePair<string, string>>();
            Guis = new Dictionary<string, FunctionGui>();
        }

        internal DeviceTypeInfo Info { get; private set; }

        /// <summary>FDT function description XML.</summary>
        internal string FunctionsXml { get; private set; }

        /// <summary>Declared parameters with their default values, in catalog order.</summary>
        internal List<KeyValuePair<string, string>> Parameters { get; private set; }

        /// <summary>What each function id opens.</summary>
        internal Dictionary<string, FunctionGui> Guis { get; private set; }

        internal bool Declares(string parameter)
        {
            return Parameters.Exists(p => p.Key == parameter);
        }
    }

    /// <summary>What one function opens: a window, an editor created by class id, a dialog or a message.</summary>
    internal sealed class FunctionGui
    {
        internal string FunctionId;
        internal string Label;
        internal string Opens;
        internal bool Sizable;
        internal string Text;
        internal DTMDialog.MessageButtonsEnum Buttons;
        internal DTMDialog.MessageTypeEnum Icon;
        internal DTMDialog.DefaultMessageButtonsEnum DefaultButton;
        internal string AnswerParameter;
        /// <summary>The error the DTM reports once the function ran, such as "DTM_Disconnect"; empty for none.</summary>
        internal string Reports;
    }
}
