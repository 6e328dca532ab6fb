// Stand-in for the FDT container runtime's device type data: catalog entries, the device type
// info of a project's DTMs, and DTM import data.
using System;
using System.Collections.Generic;
using System.Xml;
using OEMFDTContainer.Runtime.DTMCatalogData;

namespace OEMFDTContainer.Runtime
{
    /// <summary>Kind of DTM.</summary>
    public enum DTMType
    {
        dtmTypeDevice,
        dtmTypeDeviceType,
        GENERIC_DTM
    }

    /// <summary>Device type of a DTM in a project.</summary>
    public class DTMDeviceTypeInfo
    {
        /// <summary>Wraps a device type, as listed in the catalog or named by the caller.</summary>
        public DTMDeviceTypeInfo(DeviceTypeInfo deviceTypeInfo)
        {
            if (deviceTypeInfo == null)
            {
                throw new ArgumentNullException("deviceTypeInfo");
            }
            DeviceTypeInfo = deviceTypeInfo;
        }

        /// <summary>Kind of DTM.</summary>
        public DTMType DTMType
        {
            get { return DeviceTypeInfo.DTMType; }
        }

        /// <summary>Device type info XML from the catalog; null for a type the catalog lacks.</summary>
        public string XmlDeviceTypeInfo
        {
            get { return DeviceTypeInfo.XmlDeviceTypeInfo; }
        }

        internal DeviceTypeInfo DeviceTypeInfo { get; private set; }
    }
}

namespace OEMFDTContainer.Runtime.DTMCatalogData
{
    /// <summary>A device type, as offered by the catalog.</summary>
    public class DeviceTypeInfo
    {
        /// <summary>Names a device type; one the catalog lacks cannot be added to a project.</summary>
        public DeviceTypeInfo(string id, string name, DTMType dtmType)
        {
            Id = id;
            Name = name;
            DTMType = dtmType;
        }

        public string Id { get; private set; }

        public string Name { get; private set; }

        public DTMType DTMType { get; private set; }

        internal string XmlDeviceTypeInfo { get; set; }
    }

    /// <summary>
    /// A DTM's device type and parameter values read from XML such as
    /// <c>&lt;DTM deviceType="id"&gt;&lt;Parameter name="n" value="v"/&gt;&lt;/DTM&gt;</c>.
    /// </summary>
    public class DTMImportExportData
    {
        private readonly List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();

        /// <summary>Reads the data; malformed XML or another root element throws.</summary>
        public void ImportFromXML(string xml)
        {
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.LoadXml(xml);
            XmlElement root = document.DocumentElement;
            if (root.Name != "DTM")
            {
                throw new FormatException("The DTM import data must have the root element DTM.");
            }
            string deviceType = root.GetAttribute("deviceType");
            DeviceTypeId = deviceType.Length == 0 ? null : deviceType;
            parameters.Clear();
            foreach (XmlElement parameter in root.SelectNodes("Parameter"))
            {
                parameters.Add(new KeyValuePair<string, string>(parameter.GetAttribute("name"), parameter.GetAttribute("value")));
            }
        }

        internal string DeviceTypeId { get; private set; }

        internal IList<KeyValuePair<string, string>> Parameters
        {
            get { return parameters; }
        }
    }
}
