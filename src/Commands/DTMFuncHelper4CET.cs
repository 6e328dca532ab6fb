/*
 * Builds a tree of helper objects from a function-description XML string, one helper per
 * Functions, StandardFunctions, Function, StandardFunction or Document element. DTMFuncHelper4CET
 * passes the text to the supplied validator, which returns the XmlDocument and a namespace
 * manager. It binds the ns, fdt and appId prefixes, finds ns:FDT/ns:Functions under one of two
 * schema namespaces and hands that element to DTMFuncHelperFunctions4CET. Each helper's base
 * constructor keeps the element's outer XML and reads its Status and Icon children, then the
 * subclass constructor reads its own attributes and, for the two list kinds, recursively builds
 * child helpers into an ArrayList. Callers read the tree through properties and get application,
 * function and help identifiers through SetIDs, which dispatches to each subclass's SetData.
 */
using System;
using System.Collections;
using System.Resources;
using System.Text;
using System.Xml;
using OEMFDTContainer.Runtime;

namespace PowerSuite.ApplicationBase.Module.Commands
{
    /// <summary>
    /// Common base for every helper node. The base constructor runs before the subclass body, so
    /// the outer XML, status and icon are ready before a subclass sets type and its own fields. The
    /// nsMgr passed in must bind the ns prefix, because both child lookups use ns-qualified XPath.
    /// </summary>
    internal abstract class DTMFuncHelperBase4CET
    {
        /// <summary>
        /// Keeps its default, Functions (the first enum member), until a subclass constructor
        /// assigns it.
        /// </summary>
        protected DTMFunctionType type;
        // Visual Properties
        protected string fdtNodeId;
        protected string help = string.Empty;
        protected string xmlData = string.Empty;

        /// <summary>
        /// Non-null after construction even when the element has no Status child; the status object
        /// then keeps its defaults.
        /// </summary>
        private DTMFuncHelperStatus4CET status;
        private DTMFuncHelperIcon4CET icon;

        /// <summary>
        /// Chains to the three-argument constructor with a null node id, so FdtNodeId stays null
        /// until its setter assigns one.
        /// </summary>
        public DTMFuncHelperBase4CET(XmlElement xml, XmlNamespaceManager nsMgr) : this(xml, nsMgr, null) { }

        public DTMFuncHelperBase4CET(XmlElement xml, XmlNamespaceManager nsMgr, string Id)
        {
            // OuterXml keeps the element together with its attributes and children as text, so
            // XmlData carries the whole subtree.
            this.xmlData = xml.OuterXml;
            this.fdtNodeId = Id;

            this.status = new DTMFuncHelperStatus4CET();
            this.status.GenerateStatusData(xml, nsMgr);

            this.icon = new DTMFuncHelperIcon4CET();
            this.icon.GenerateIconData(xml, nsMgr);
        }

        /// <summary>
        /// Each subclass writes the identifiers it knows into the ref arguments; any argument it
        /// does not assign keeps the value the caller passed in.
        /// </summary>
        protected abstract void SetData(ref string appId, ref string functionId, ref string helpId);


        #region Internals...
        internal string FdtNodeId
        {
            get { return fdtNodeId; }
            set { fdtNodeId = value; }
        }

        internal string Help
        {
            get { return help; }
            set { help = value; }
        }

        internal DTMFuncHelperStatus4CET Status
        {
            get { return status; }
        }

        internal DTMFuncHelperIcon4CET Icon
        {
            get { return icon; }
        }

        internal DTMFunctionType FunctionType
        {
            get { return type; }
        }

        internal string XmlData
        {
            get { return xmlData; }
            set { xmlData = value; }
        }

        /// <summary>
        /// Forwards to the subclass override. For example, a Document writes its path into appId
        /// and its help text into helpId, and leaves functionId unchanged.
        /// </summary>
        internal void SetIDs(
                                ref string appId,
                                ref string functionId,
                                ref string helpId
                                )
        {
            SetData(ref appId, ref functionId, ref helpId);
        }

        #endregion
    }




    /// <summary>
    /// Holds a node's checked, enabled, hidden and separator flags. Enabled defaults to true and
    /// the other three to false until GenerateStatusData reads a Status element.
    /// </summary>
    internal class DTMFuncHelperStatus4CET
    {
        private bool isChecked;
        private bool isEnabled = true;
        private bool isHidden;
        private bool separator;

        internal bool Checked { get { return isChecked; } }
        internal bool Enabled { get { return isEnabled; } }
        internal bool Hidden
        {
            get { return isHidden; }
            set { isHidden = value; }
        }
        internal bool Separator { get { return separator; } }

        /// <summary>
        /// Returns false without touching any flag when the element has no ns:Status child. Each
        /// attribute that is present is parsed with XmlConvert.ToBoolean, which accepts true,
        /// false, 1 or 0 and throws FormatException on anything else, so a value such as yes throws
        /// out of the helper constructor.
        /// </summary>
        internal bool GenerateStatusData(XmlElement xmlData, XmlNamespaceManager nsMgr)
        {
            XmlElement statusElement = (XmlElement)xmlData.SelectSingleNode("ns:Status", nsMgr);
            if (statusElement == null) { return false; }
            XmlAttribute xmlAttr = statusElement.GetAttributeNode("checked");
            if (xmlAttr != null) { isChecked = XmlConvert.ToBoolean(xmlAttr.Value); }
            else { isChecked = false; }
            // Unlike checked, a missing enabled or hidden attribute leaves the current value, so
            // enabled stays true by default.
            xmlAttr = statusElement.GetAttributeNode("enabled");
            if (xmlAttr != null) { isEnabled = XmlConvert.ToBoolean(xmlAttr.Value); }
            xmlAttr = statusElement.GetAttributeNode("hidden");
            if (xmlAttr != null) { isHidden = XmlConvert.ToBoolean(xmlAttr.Value); }
            xmlAttr = statusElement.GetAttributeNode("separator");
            if (xmlAttr != null)
            {
                return this.separator = XmlConvert.ToBoolean(xmlAttr.Value);
            }
            return true;
        }

    }

    /// <summary>
    /// Reads the path attribute of a node's ns:Icon child. IconPath stays null when there is no
    /// Icon child and becomes empty when the child has no path attribute.
    /// </summary>
    internal class DTMFuncHelperIcon4CET
    {
        private string iconPath;

        internal string IconPath { get { return iconPath; } }

        internal bool GenerateIconData(XmlElement xmlData, XmlNamespaceManager nsMgr)
        {
            XmlElement iconElemt = (XmlElement)xmlData.SelectSingleNode("ns:Icon", nsMgr);
            if (iconElemt == null) { return false; }
            XmlAttribute xmlAttr = iconElemt.GetAttributeNode("path");
            if (xmlAttr != null) { iconPath = xmlAttr.Value; }
            else { iconPath = string.Empty; }
            return true;
        }
    }

    /// <summary>
    /// Leaf node for a Document element. It reads the label, help, path and Icon attributes, the
    /// mime-type attribute of an ns:MimeType child and the programName of each ns:OpenWith child.
    /// </summary>
    internal class DTMFuncHelperDocument4CET : DTMFuncHelperBase4CET
    {
        /// <summary>
        /// Created only when the first OpenWith element with a programName is found, so OpenWith
        /// returns null rather than an empty list when there is none.
        /// </summary>
        private readonly ArrayList openWith;

        // Visual Properties
        private readonly string label = string.Empty;
        private string path = string.Empty;
        private string iconPath = string.Empty;
        private readonly string mimeType = string.Empty;

        internal DTMFuncHelperDocument4CET(XmlElement xmlFunc, XmlNamespaceManager nsMgr)
            : base(xmlFunc, nsMgr)
        {
            type = DTMFunctionType.Document;
            // label
            XmlAttribute xmlAttr = xmlFunc.GetAttributeNode("label");
            if (xmlAttr != null) { label = xmlAttr.Value; }
            // help
            xmlAttr = xmlFunc.GetAttributeNode("help");
            // Stored through the base Help property, which is the value SetData later hands out as
            // helpId.
            if (xmlAttr != null) { Help = xmlAttr.Value; }
            // path
            xmlAttr = xmlFunc.GetAttributeNode("path");
            if (xmlAttr != null) { path = xmlAttr.Value; }
            // icon
            xmlAttr = xmlFunc.GetAttributeNode("Icon");
            // Read from an attribute named Icon on the element itself, separate from the ns:Icon
            // child parsed by the base constructor.
            if (xmlAttr != null) { iconPath = xmlAttr.Value; }
            // mime-type
            XmlElement xmlElmt = (XmlElement)xmlFunc.SelectSingleNode("ns:MimeType", nsMgr);
            if (xmlElmt != null)
            {
                xmlAttr = xmlElmt.GetAttributeNode("mime-type");
                if (xmlAttr != null) { mimeType = xmlAttr.Value; }
            }
            // Optional - Open With
            XmlNodeList openWithList = xmlFunc.SelectNodes("ns:OpenWith", nsMgr);
            if (openWithList != null)
            {
                foreach (XmlNode node in openWithList)
                {
                    // Exact type comparison: a node whose runtime type derives from XmlElement,
                    // rather than being XmlElement itself, is skipped.
                    if (typeof(XmlElement) == node.GetType())
                    {
                        xmlAttr = ((XmlElement)node).GetAttributeNode("programName");
                        if (xmlAttr != null)
                        {
                            if (openWith == null) { openWith = new ArrayList(); }
                            openWith.Add(xmlAttr.Value);
                        }
                    }
                }
            }
        }

        internal string Label { get { return label; } }

        internal string Path { get { return path; } }

        internal string MimeType { get { return mimeType; } }

        internal ArrayList OpenWith { get { return openWith; } }

        /// <summary>
        /// Maps the document path to appId; functionId is not written.
        /// </summary>
        protected override void SetData(ref string appId, ref string functionId, ref string helpId)
        {
            appId = path;
            helpId = help;
        }

    }



    /// <summary>
    /// Container node for a Functions element, and also the root of the tree. It reads label,
    /// fdt:name and help, then turns each child element into a helper, recursing through nested
    /// Functions and StandardFunctions.
    /// </summary>
    internal class DTMFuncHelperFunctions4CET : DTMFuncHelperBase4CET
    {
        /// <summary>
        /// Null when the element has no child elements. Once any child element is seen the list
        /// exists even if no name matched, so it can be empty.
        /// </summary>
        private ArrayList dataList;

        // Visual Properties
        private string appId = string.Empty;
        private readonly string fdtName = string.Empty;
        private readonly string label = string.Empty;

        internal DTMFuncHelperFunctions4CET(XmlElement xmlFunction, XmlNamespaceManager nsMgr)
            : base(xmlFunction, nsMgr)
        {
            type = DTMFunctionType.Functions;
            // label
            XmlAttribute xmlAttr = xmlFunction.GetAttributeNode("label");
            if (xmlAttr != null) { label = xmlAttr.Value; }
            // fdtName
            xmlAttr = xmlFunction.GetAttributeNode("fdt:name");
            // GetAttributeNode with a qualified name matches the literal attribute name fdt:name.
            // The prefix in the document must therefore be exactly fdt, whatever nsMgr binds.
            if (xmlAttr != null) { fdtName = xmlAttr.Value; }
            // help
            xmlAttr = xmlFunction.GetAttributeNode("help");
            if (xmlAttr != null) { Help = xmlAttr.Value; }

            GenerateListData(xmlFunction, nsMgr);
        }

        internal string AppId { get { return appId; } }

        internal string FdtName { get { return fdtName; } }

        internal string Label { get { return label; } }

        internal ArrayList DataList { get { return dataList; } }


        /// <summary>
        /// Hands out AppId and help; functionId keeps the caller's value.
        /// </summary>
        protected override void SetData(ref string applicationId, ref string functionId, ref string helpId)
        {
            applicationId = AppId;
            helpId = help;
        }

        /// <summary>
        /// Walks direct children only, in document order, so DataList order matches the XML.
        /// Grandchildren are reached through the nested helper constructors.
        /// </summary>
        private void GenerateListData(XmlElement xmlDataElement, XmlNamespaceManager nsMgr)
        {
            // Get inner nodes
            foreach (XmlNode childNode in xmlDataElement.ChildNodes)
            {
                // Skips text, comment and whitespace nodes.
                if (childNode.GetType() == typeof(XmlElement))
                {
                    XmlElement element = childNode as XmlElement;
                    if (dataList == null) { dataList = new ArrayList(); }
                    if (element != null)
                        switch (element.Name)
                        {
                            // element.Name is the qualified name, so a child written with a
                            // prefix, such as ns:Function, matches no case and is dropped.
                            // Unrecognised names are dropped silently as well.
                            case "Function":
                                DTMFuncHelperFunction4CET helperFunction = new DTMFuncHelperFunction4CET(element, nsMgr);
                                dataList.Add(helperFunction);
                                break;
                            case "StandardFunction":
                                DTMFuncHelperStandardFunction4CET helperStandardFunction = new DTMFuncHelperStandardFunction4CET(element, nsMgr);
                                dataList.Add(helperStandardFunction);
                                break;
                            case "Document":
                                DTMFuncHelperDocument4CET helperDocument = new DTMFuncHelperDocument4CET(element, nsMgr);
                                dataList.Add(helperDocument);
                                break;
                            case "Functions":
                                // Recursive case: a nested Functions builds its own subtree before
                                // it is added.
                                DTMFuncHelperFunctions4CET helperFunctions = new DTMFuncHelperFunctions4CET(element, nsMgr);
                                dataList.Add(helperFunctions);
                                break;
                            case "StandardFunctions":
                                DTMFuncHelperStandardFunctions4CET helperStandardFunctions = new DTMFuncHelperStandardFunctions4CET(element, nsMgr);
                                dataList.Add(helperStandardFunctions);
                                break;
                        }
                }
            }
        }

    }

    /// <summary>
    /// Container for a StandardFunctions element. It reads fdt:name, help and the applicationId
    /// attribute of an appId:ApplicationId child, then collects only Function and Functions
    /// children.
    /// </summary>
    internal class DTMFuncHelperStandardFunctions4CET : DTMFuncHelperBase4CET
    {
        private ArrayList functionList;

        // Visual Properties
        private readonly string fdtName = string.Empty;
        private string appId = string.Empty;

        internal DTMFuncHelperStandardFunctions4CET(XmlElement xmlFunction, XmlNamespaceManager nsMgr)
            : base(xmlFunction, nsMgr)
        {
            type = DTMFunctionType.StandardFunctions;
            // fdtName
            XmlAttribute xmlAttr = xmlFunction.GetAttributeNode("fdt:name");
            if (xmlAttr != null) { fdtName = xmlAttr.Value; }
            // help
            xmlAttr = xmlFunction.GetAttributeNode("help");
            if (xmlAttr != null) { Help = xmlAttr.Value; }


            // The appId prefix must be bound in nsMgr, otherwise SelectSingleNode throws an
            // XPathException. A missing child leaves AppId empty.
            XmlElement appIdElement = (XmlElement)xmlFunction.SelectSingleNode("appId:ApplicationId", nsMgr);

            if (appIdElement != null)
            {
                xmlAttr = appIdElement.GetAttributeNode("applicationId");
            }
            else { xmlAttr = null; }

            // appId
            if (xmlAttr != null) { appId = xmlAttr.Value; }

            GenerateListFunction(xmlFunction, nsMgr);
        }

        internal string AppId { get { return appId; } }

        internal string FdtName { get { return fdtName; } }

        internal ArrayList FunctionList { get { return functionList; } }

        protected override void SetData(ref string applicationId, ref string functionId, ref string helpId)
        {
            applicationId = AppId;
            helpId = help;
        }

        /// <summary>
        /// Same walk as GenerateListData but limited to Function and Functions. StandardFunction,
        /// Document and any other children are ignored.
        /// </summary>
        private void GenerateListFunction(XmlElement xmlDataElement, XmlNamespaceManager nsMgr)
        {
            // Get inner nodes
            foreach (XmlNode childNode in xmlDataElement.ChildNodes)
            {
                if (childNode.GetType() == typeof(XmlElement))
                {
                    XmlElement element = childNode as XmlElement;
                    if (functionList == null) { functionList = new ArrayList(); }
                    switch (element.Name)
                    {
                        case "Function":
                            DTMFuncHelperFunction4CET helperFunction = new DTMFuncHelperFunction4CET(element, nsMgr);
                            functionList.Add(helperFunction);
                            break;
                        case "Functions":
                            DTMFuncHelperFunctions4CET helperFunctions = new DTMFuncHelperFunctions4CET(element, nsMgr);
                            functionList.Add(helperFunctions);
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Leaf node for a Function element. It reads label, fdt:name, help, the hasGUI, printable and
    /// resizable flags, functionId and the Icon attribute.
    /// </summary>
    internal class DTMFuncHelperFunction4CET : DTMFuncHelperBase4CET
    {
        /// <summary>
        /// These flags are false when their attribute is absent. A present value goes through
        /// XmlConvert.ToBoolean and throws on text other than true, false, 1 or 0.
        /// </summary>
        private bool hasGUI;
        private bool printable;
        private bool resizable;
        private ArrayList applicationIds;

        // Visual Properties
        private readonly string label = string.Empty;
        private string fdtName = string.Empty;
        private string functionDefinitionID = string.Empty;
        private string iconPath = string.Empty;

        internal DTMFuncHelperFunction4CET(XmlElement xmlFunc, XmlNamespaceManager nsMgr)
            : base(xmlFunc, nsMgr)
        {
            type = DTMFunctionType.Function;
            // label
            XmlAttribute xmlAttr = xmlFunc.GetAttributeNode("label");
            if (xmlAttr != null) { label = xmlAttr.Value; }
            // fdtName
            xmlAttr = xmlFunc.GetAttributeNode("fdt:name");
            if (xmlAttr != null) { fdtName = xmlAttr.Value; }
            // help
            xmlAttr = xmlFunc.GetAttributeNode("help");
            if (xmlAttr != null) { Help = xmlAttr.Value; }
            // hasGUI
            xmlAttr = xmlFunc.GetAttributeNode("hasGUI");
            if (xmlAttr != null) { hasGUI = XmlConvert.ToBoolean(xmlAttr.Value); }
            // printable
            xmlAttr = xmlFunc.GetAttributeNode("printable");
            if (xmlAttr != null) { printable = XmlConvert.ToBoolean(xmlAttr.Value); }
            // resizable
            xmlAttr = xmlFunc.GetAttributeNode("resizable");
            if (xmlAttr != null) { resizable = XmlConvert.ToBoolean(xmlAttr.Value); }
            // functionDefinitionID
            xmlAttr = xmlFunc.GetAttributeNode("functionId");
            if (xmlAttr != null) { functionDefinitionID = xmlAttr.Value; }
            // icon
            xmlAttr = xmlFunc.GetAttributeNode("Icon");
            if (xmlAttr != null) { iconPath = xmlAttr.Value; }
        }


        internal string Label { get { return label; } }

        internal string FdtName { get { return fdtName; } }

        internal bool HasGUI { get { return hasGUI; } }

        internal bool Printable { get { return printable; } }

        internal bool Resizable { get { return resizable; } }

        internal string FunctionDefinitionID { get { return functionDefinitionID; } }

        internal string IconPath { get { return iconPath; } }

        internal ArrayList ApplicationIds { get { return applicationIds; } }


        /// <summary>
        /// A Function reports its fdt:name as appId, together with functionId and help. A
        /// StandardFunction instead reports the applicationId of its ApplicationId child.
        /// </summary>
        protected override void SetData(ref string appId, ref string functionId, ref string helpId)
        {
            appId = FdtName;
            functionId = FunctionDefinitionID;
            helpId = help;
        }

    }

    /// <summary>
    /// Leaf node for a StandardFunction element. It reads fdt:name, help, functionId, the Icon
    /// attribute and the applicationId of an appId:ApplicationId child.
    /// </summary>
    internal class DTMFuncHelperStandardFunction4CET : DTMFuncHelperBase4CET
    {
        private string functionDefinitionId = string.Empty;
        private string iconPath = string.Empty;
        private string appId = string.Empty;


        // Visual Properties
        private string fdtName = string.Empty;

        internal DTMFuncHelperStandardFunction4CET(XmlElement xmlFunc, XmlNamespaceManager nsMgr)
            : base(xmlFunc, nsMgr)
        {
            type = DTMFunctionType.StandardFunction;
            // fdtName
            XmlAttribute xmlAttr = xmlFunc.GetAttributeNode("fdt:name");
            if (xmlAttr != null) { fdtName = xmlAttr.Value; }
            // help
            xmlAttr = xmlFunc.GetAttributeNode("help");
            if (xmlAttr != null) { Help = xmlAttr.Value; }

            // functionDefinitionID
            xmlAttr = xmlFunc.GetAttributeNode("functionId");
            if (xmlAttr != null) { functionDefinitionId = xmlAttr.Value; }
            // icon
            xmlAttr = xmlFunc.GetAttributeNode("Icon");
            if (xmlAttr != null) { iconPath = xmlAttr.Value; }


            // The as-cast yields null for a missing child, which leaves AppId empty.
            XmlElement appIdElement = xmlFunc.SelectSingleNode("appId:ApplicationId", nsMgr) as XmlElement;

            if (appIdElement != null)
            {
                xmlAttr = appIdElement.GetAttributeNode("applicationId");
            }
            else { xmlAttr = null; }

            // appId
            if (xmlAttr != null) { appId = xmlAttr.Value; }
        }

        internal string FunctionDefinitionId { get { return functionDefinitionId; } }

        internal string IconPath { get { return iconPath; } }

        internal string AppId { get { return appId; } }

        /// <summary>
        /// Reports AppId, FunctionDefinitionId and help. An element without functionId gives an
        /// empty functionId rather than leaving the caller's value.
        /// </summary>
        protected override void SetData(ref string app, ref string functionId, ref string helpId)
        {
            app = AppId;
            functionId = FunctionDefinitionId;
            helpId = help;
        }

    }



    /// <summary>
    /// Entry point that turns the raw function XML into the helper tree exposed by Functions.
    /// </summary>
    internal class DTMFuncHelper4CET
    {
        private DTMFuncHelperFunctions4CET functionDefinitions;
        /// <summary>
        /// Supplies the parsed XmlDocument and the namespace manager that GenerateData extends with
        /// prefixes.
        /// </summary>
        private FDTValidator validator;
        // Resource Manager for messages.
        private static ResourceManager resourceManager;

        /// <summary>
        /// Parses at once, so construction throws on any validation or lookup failure, and a
        /// constructed instance has Functions set.
        /// </summary>
        internal DTMFuncHelper4CET(string FDTXmlFunctions, FDTValidator val)
        {
            validator = val;
            GenerateData(FDTXmlFunctions);
        }

        /// <summary>
        /// Can be called again to rebuild Functions from new text; on failure the previous tree
        /// stays in place. Any exception while building the tree, including a FormatException from
        /// a bad boolean attribute, is rethrown wrapped in an Exception carrying the
        /// DTMFunctionMenuCtrl003 message, with the original as its inner exception.
        /// </summary>
        internal void GenerateData(string FDTXmlFunctions)
        {
            XmlNamespaceManager nsMgr;
            XmlDocument xmlDataDoc = validator.ValidateXmlDataDocument(FDTXmlFunctions, out nsMgr);

            // Add the namespace
            nsMgr.AddNamespace("ns", "x-schema:DTMFunctionsSchema.xml");
            nsMgr.AddNamespace("fdt", "x-schema:FDTDataTypesSchema.xml");
            nsMgr.AddNamespace("appId", "x-schema:FDTApplicationIdSchema.xml");

            // First attempt: the FDT/Functions root path under the functions schema namespace. A
            // document in the channel functions namespace fails this lookup and takes the branch
            // below.
            XmlElement fdtFunctions = xmlDataDoc.SelectSingleNode("ns:FDT/ns:Functions", nsMgr) as XmlElement;
            if (fdtFunctions == null)
            {
                // Switch to the Channel Functions Schema
                nsMgr = new XmlNamespaceManager(xmlDataDoc.NameTable);
                // A fresh manager over the same name table replaces the validator's one, so only
                // these three prefixes are bound for the rest of parsing.
                nsMgr.AddNamespace("ns", "x-schema:DTMChannelFunctionsSchema.xml");
                nsMgr.AddNamespace("fdt", "x-schema:FDTDataTypesSchema.xml");
                nsMgr.AddNamespace("appId", "x-schema:FDTApplicationIdSchema.xml");
                fdtFunctions = xmlDataDoc.SelectSingleNode("ns:FDT/ns:Functions", nsMgr) as XmlElement;
                // Neither namespace matched, so this throws a plain Exception with the localized
                // DTMFunctionMenuCtrl002 text, or its ##-prefixed placeholder when that resource
                // is missing.
                if (fdtFunctions == null) { throw (new Exception(GetResString("DTMFunctionMenuCtrl002"))); }
            }

            // Generate the list based on the data selected
            try { functionDefinitions = new DTMFuncHelperFunctions4CET(fdtFunctions, nsMgr); }

            catch (Exception e) { throw new Exception(GetResString("DTMFunctionMenuCtrl003"), e); }
        }

        /// <summary>
        /// Root Functions node; it is replaced on each successful GenerateData call.
        /// </summary>
        internal DTMFuncHelperFunctions4CET Functions { get { return functionDefinitions; } }

        #region Resource Manager Resources

        /// <summary>
        /// Use this method to get the Language-specific String as contained in
        /// the resource file.
        /// </summary>
        /// <param name="resId">Resource ID</param>
        /// <returns>Language Specific String</returns>
        private static string GetResString(string resId)
        {
            //  Create the resource manager, if required
            if (resourceManager == null)
            {
                // Created on first lookup and then shared by every instance, since the field is
                // static. It reads resources embedded in the executing assembly under this base
                // name.
                resourceManager = new ResourceManager(
                                                        "OEMFDTContainer.Controls.Resources.VisualControls",
                                                        System.Reflection.Assembly.GetExecutingAssembly()
                                                    );
            }

            // Get the resource in the required language.
            string sResourceMessage = resourceManager.GetString(resId);
            // A missing resource yields a placeholder instead of null, so callers get text to show
            // in both cases. For example, resId DTMFunctionMenuCtrl002 with no entry gives
            // ##OEMFDTContainer.Controls.Resources.VisualControls:DTMFunctionMenuCtrl002.
            if (sResourceMessage == null)
            {
                // no resource message has been found
                // return a string with the resource name.
                return new StringBuilder("##").Append(resourceManager.BaseName)
                            .Append(":").Append(resId).ToString();
            }
            else return sResourceMessage;
        }
        #endregion


    }
}
