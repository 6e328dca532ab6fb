/*
 * Logical device over one DTM list item. IsSchneiderDevice parses the item's device type XML and
 * reports whether its DtmDeviceType root has a deviceTypeInformation attribute beginning with
 * "#STIE".
 */
using PowerSuite.ApplicationBase.Interface.ProjectManagement;
using OEMFDTContainer.Runtime;
using System.Xml;
namespace PowerSuite.ApplicationBase.Module.ProjectManagement
{
    public class GenericLogicalDevice : LogicalDevice
    {
        #region Constants
        private const string FDT_DATA_TYPES_SCHEMA = "x-schema:FDTDataTypesSchema.xml";
        private const string STIE_IDENTIFICATION_XPATH = "/fdt:DtmDeviceType/@deviceTypeInformation[starts-with(.,'#STIE')]";
        private const string FDT_ROOTNODE_NAME = "fdt";
        private const string TOPOLOGY_FUNCTION_ID = "0";
        private const string PARAMETER_FUNCTION_ID = "2";
        #endregion //Constants
        #region Constructor(s)
        public GenericLogicalDevice(IDTMListItem dtmListItem)
            : base(dtmListItem)
        { }
        #endregion

        public override bool IsSchneiderDevice()
        {
            DTMDeviceTypeInfo deviceInfo = this.DTMListItem.DTMDeviceTypeInfo;
            bool bResult = false;

            XmlDocument xmldocument = new XmlDocument();
            XmlNamespaceManager xmlnamespacemanager = new XmlNamespaceManager(xmldocument.NameTable);
            // Binds the fdt prefix used in the XPath to the schema URI. The XML must declare
            // exactly this namespace URI for its DtmDeviceType element, or the query finds
            // nothing.
            xmlnamespacemanager.AddNamespace(FDT_ROOTNODE_NAME, FDT_DATA_TYPES_SCHEMA);

            // Missing device info or empty XML gives false without parsing. Malformed XML makes
            // LoadXml throw XmlException to the caller.
            if (deviceInfo!= null && !string.IsNullOrEmpty(deviceInfo.XmlDeviceTypeInfo))
            {
            xmldocument.LoadXml(deviceInfo.XmlDeviceTypeInfo);
            // Example: a root fdt:DtmDeviceType with deviceTypeInformation="#STIE-X" gives true.
            // The value "STIE-X", without the leading #, gives false.
            bResult = (xmldocument.SelectSingleNode(STIE_IDENTIFICATION_XPATH, xmlnamespacemanager) != null);
            }
            return bResult;
        }
 
    }
}
