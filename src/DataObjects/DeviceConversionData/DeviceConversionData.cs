namespace PowerSuite.ApplicationBase.Module.DataObjects.DeviceConversionData
{
    #pragma warning disable 1591
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SupportedConversions {
        /// <remarks/>
        private SupportedConversionsDeviceType[] sourceDeviceTypesField;

        /// <remarks/>
        private SupportedConversionsApplicationType[] applicationTypesField;

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("DeviceType", IsNullable=false)]
        public SupportedConversionsDeviceType[] SourceDeviceTypes {
            get {
                return this.sourceDeviceTypesField;
            }
            set {
                this.sourceDeviceTypesField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("ApplicationType", IsNullable=false)]
        public SupportedConversionsApplicationType[] ApplicationTypes {
            get {
                return this.applicationTypesField;
            }
            set {
                this.applicationTypesField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class SupportedConversionsDeviceType {
        
        /// <remarks/>
        private string idField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class SupportedConversionsApplicationType {
        
        /// <remarks/>
        private SupportedConversionsApplicationTypeLocalizedInfo[] localizedInfoField;
        
        /// <remarks/>
        private string idField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("LocalizedInfo")]
        public SupportedConversionsApplicationTypeLocalizedInfo[] LocalizedInfo {
            get {
                return this.localizedInfoField;
            }
            set {
                this.localizedInfoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class SupportedConversionsApplicationTypeLocalizedInfo {
        
        /// <remarks/>
        private ushort idField;
        
        /// <remarks/>
        private string valueField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ushort id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    #pragma warning restore 1591
}
