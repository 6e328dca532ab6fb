/*
 * String constants: path fragments that begin with a backslash, for component, DTM, help and
 * language entries, plus the element and attribute names used in device-group and
 * supported-language XML.
 */
namespace PowerSuite.ApplicationBase.Module.Constants
{
    public static class ProductDatabaseConstants
    {
        /// <summary>
        /// This fragment and DTM_PROPERTY_LANGUAGES also end with a backslash, so a following name
        /// can be appended without adding a separator.
        /// </summary>
        public const string DTM_PROPERTY_PATH = @"\Components\Dtms\";
        public const string DTM_PROPERTY_SUPPORTS_SOMOVELITE = @"\SupportsFdtSoMoveLite";
        public const string DTM_PROPERTY_SUPPORTS_LOADER = @"\SupportsLoader";
        public const string DTM_PROPERTY_COMPONENTS_DATAS = @"\ComponentsDatas";
        public const string FDT_SUPPORTEDDEVICES_PATH = @"\Components\FDT\FDT SoMove\ProductDepartments\Supported";
        public const string XML_ROOTNODE_DEVICEGROUPS = "DeviceGroups";
        public const string XML_NODE_DEVICEGROUP = "DeviceGroup";
        public const string XML_ATTRIBUTE_ID = "id";
        public const string DTM_PROPERTY_LANGUAGES = @"\Languages\";
        public const string DTM_PROPERTY_HELP = @"\Help";
        public const string DTM_PROPERTY_LANGUAGES_SUPPORTED = @"\Supported";
        public const string XML_NODE_ROOTNODE_SUPPORTED = "Supported";
        public const string XML_NODE_LANG = "Lang";
    }
}
