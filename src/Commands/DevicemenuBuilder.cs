/*
 * Builds the DTM function menu for one device type. A Main/MenuTemplate XML fragment first lays
 * out disabled placeholder items, separators and submenus. The DTM's function descriptors are then
 * merged in: each one claims a placeholder whose application id matches, or becomes a new item.
 * GetMenuFromDTM runs GenerateTemplateMenu, InsertFunctions, ReplaceTempAppEntries and
 * RemoveUnnecessarySeparators in turn, all on the shared root held in menu, with nameList and
 * additionalCommandBranch carrying state between the steps. Clicking an item that has a descriptor
 * hands its function id to ProjectService.DisplayFunction.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using OEMFDTContainer.Runtime;
using OEMFDTContainer.Runtime.Callbacks;
using OEMFDTContainer.Runtime.DataStructs;
using PowerSuite.ApplicationBase.Interface.Services;
using PowerSuite.ApplicationBase.Module.Services;
using PowerSuite.ApplicationBase.Module.Properties;


namespace PowerSuite.ApplicationBase.Module.Commands
{
    /// <summary>
    /// Each GetMenuFromDTM call replaces the built menu rather than updating it, and the build
    /// steps share state through instance fields, so one instance builds one menu at a time.
    /// </summary>
    public class DevicemenuBuilder
    {
        /// <summary>
        /// An id X is looked up as Command_X for the caption and Tooltip_Command_X for the tooltip;
        /// a key missing from the resources leaves an empty string.
        /// </summary>
        private const string COMMAND_RES_PREFIX = "Command_";
        private const string COMMAND_TOOLTIP_RES_PREFIX = "Tooltip_Command_";
        /// <summary>
        /// Root of the last built menu. It is a plain ToolStripMenuItem, so SetStatus skips it and
        /// FindStandardFunction starts from its drop-down items.
        /// </summary>
        private ToolStripMenuItem menu;

        // Tags Xml
        private const string standardMenu = "StandardMenu";
        /// <summary>
        /// Element names recognised inside MenuTemplate, along with standardMenu;
        /// InsertTemplateElement ignores any other element name.
        /// </summary>
        private const string separator = "Separator";
        private const string subMenu = "SubMenu";
        private const string dtmFunctions = "DTMFunctions";

        /// <summary>
        /// Created only when a ProjectService is supplied; it is passed to DTMFuncHelper4CET
        /// together with the DTM's function XML.
        /// </summary>
        private readonly FDTValidator validator;
        private readonly ProjectService proj;
        /// <summary>
        /// Passed with every function id to DisplayFunction.
        /// </summary>
        private readonly string dtmType;
        /// <summary>
        /// The template is parsed once in the constructor, and the parsed document is read again on
        /// every menu build.
        /// </summary>
        private readonly string xmlTemplate;
        private readonly XmlDocument xmlDoc;

        /// <summary>
        /// Caption and help text per standard-function id from StandardFunctionNames;
        /// GenerateTemplateMenu fills it and ReplaceTempAppEntries applies it.
        /// </summary>
        private ArrayList nameList = new ArrayList();
        /// <summary>
        /// Submenu that holds the first DTMFunctions template element. If it is set, new function
        /// items that would land on the root go here instead.
        /// </summary>
        private DTMMenuItem4CET additionalCommandBranch;
        /// <summary>
        /// Parsed functions of the current DTM; GetMenuFromDTM sets it before GenerateMenu reads
        /// it.
        /// </summary>
        private DTMFuncHelper4CET functionDefinition;

        /// <summary>
        /// Used to to check on update
        /// </summary>
        public virtual ToolStripMenuItem DTMFunctionMenu
        {
            // Null until a build has run.
            get { return menu; }
        }

        /// <summary>
        /// functions is the template XML and is parsed right away, so text that is not well-formed
        /// makes the constructor throw.
        /// </summary>
        public DevicemenuBuilder(string dtmType, string functions, IProjectService projectservice)
        {
            xmlTemplate = functions;
            xmlDoc = new XmlDocument();
            // With no resolver set, the parser does not fetch external DTDs or entities that the
            // template references.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(xmlTemplate);

            // Only a ProjectService is used. With any other implementation proj and validator stay
            // null, and clicks end in the exception that Item_Click shows.
            proj = projectservice as ProjectService;
            if (proj != null)
            {
                validator = new FDTValidator(proj.SchemaPath, false);
            }
            this.dtmType = dtmType;
        }

        /// <summary>
        /// Each call parses the DTM's current function XML and rebuilds the whole menu from the
        /// template. If the helper constructor throws, GenerateMenu is not reached and the return
        /// value is the menu of an earlier call, or null on the first call. An exception inside
        /// GenerateMenu leaves a partly built menu.
        /// </summary>
        public ToolStripMenuItem GetMenuFromDTM(IDTMProxy dtmProxy)
        {
            try
            {
                functionDefinition = new DTMFuncHelper4CET(dtmProxy.FDTXmlFunctions, validator);
                GenerateMenu();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return DTMFunctionMenu;
        }

        void Item_Click(object sender, EventArgs e)
        {
            // MakeOrUseMenuItem attaches this handler only to DTMMenuItem4CET items, so the cast
            // holds.
            DTMMenuItem4CET item = (DTMMenuItem4CET)sender;
            // Only items with a descriptor and a non-empty FunctionID dispatch; template
            // placeholders have no Tag. Errors from DisplayFunction are shown in a message box.
            if (item.Tag != null && !string.IsNullOrEmpty(item.FunctionID))
            {
                try
                {
                    // FunctionID is the value SetIDs took from the descriptor. For documents it is
                    // the path, possibly followed by a semicolon and a MIME type or an open-with
                    // entry.
                    proj.DisplayFunction(dtmType, item.FunctionID);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        #region Generation of Menus from DTM and Template
        /// <summary>
        /// The steps must run in this order. Placeholders must exist before descriptors are merged
        /// so FindStandardFunction can match them. Captions are replaced afterwards so that items
        /// the DTM added are covered too. Separators are trimmed last, once every level is final.
        /// </summary>
        private void GenerateMenu()
        {
            // The root text comes from resources; the template and the descriptors then fill its
            // drop-down items.
            menu = new ToolStripMenuItem(Resources.Command_Functions);
            GenerateTemplateMenu();
            if (functionDefinition == null)
            {
                return;
            }

            DTMFuncHelperFunctions4CET funcs = functionDefinition.Functions;
            // Because top is true, the descriptor root maps onto menu itself instead of onto a new
            // child. SetStatus then returns false for the plain root, so only its DataList takes
            // effect.
            InsertFunctions(menu, funcs, true);

            ReplaceTempAppEntries(menu);
          
            RemoveUnnecessarySeparators(menu);
        }

        /// <summary>
        /// Searches the whole tree under the current root.
        /// </summary>
        private DTMMenuItem4CET FindStandardFunction(string appId)
        {
            return FindStandardFunction(menu.DropDownItems, appId);
        }

        //SPR416524: Uniquename is now stored in Tag.AppID; compare it here with the original AppID name
        private static DTMMenuItem4CET FindStandardFunction(ToolStripItemCollection collection, string appId)
        {
            // An empty id never matches, so functions and documents, which pass an empty id,
            // always get a new item.
            if (appId.Length == 0)
            {
                return null;
            }

            // Depth-first in menu order: an item is checked before its children and the first
            // match wins. Only DTMMenuItem4CET children are descended into. The match uses ApplID,
            // which for descriptor items comes from SetIDs rather than from the appID argument.
            foreach (ToolStripItem item in collection)
            {
                DTMMenuItem4CET menuItem = item as DTMMenuItem4CET;
                if (menuItem != null)
                {
                    if (menuItem.ApplID == appId)
                    {
                        return menuItem;
                    }

                    DTMMenuItem4CET menuitm = FindStandardFunction(menuItem.DropDownItems, appId);
                    if (menuitm != null)
                    {
                        return menuitm;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Clears nameList and additionalCommandBranch first. Otherwise a rebuild would append
        /// duplicate names and keep a branch that belongs to the discarded menu.
        /// </summary>
        private void GenerateTemplateMenu()
        {
            additionalCommandBranch = null;
            nameList = new ArrayList();

            if (string.IsNullOrEmpty(xmlTemplate))
            {
                return;
            }

            XmlNode mainNode = xmlDoc.SelectSingleNode("Main");
            XmlNode stdFunctionNamesNode = null;
            if (mainNode != null)
            {
                stdFunctionNamesNode = mainNode.SelectSingleNode("StandardFunctionNames");
            }

            XmlNodeList stdFunctionData = null;
            if (stdFunctionNamesNode != null)
            {
                stdFunctionData = stdFunctionNamesNode.SelectNodes("Data");
            }

            if (stdFunctionData != null)
            {
                // Each Data element maps an appID to texts from resources. For example, appID X
                // becomes a DTMStdFunctionTemplateNames4CET holding the Command_X and
                // Tooltip_Command_X texts. Elements with no appID or an empty one are skipped.
                foreach (XmlNode node in stdFunctionData)
                {
                    if (node.GetType() == typeof(XmlElement))
                    {
                        XmlElement xmlElm = (XmlElement)node;
                        string id;
                        string name = string.Empty;
                        string tooltip = string.Empty;

                        XmlAttribute idAttr = xmlElm.GetAttributeNode("appID");
                        if (idAttr != null)
                        {
                            id = idAttr.Value;
                            if (id.Length != 0)
                            {
                                // Command
                                string qname = Resources.ResourceManager.GetString(COMMAND_RES_PREFIX + id, Resources.Culture);
                                if (qname != null)
                                {
                                    name = qname;
                                }
                                // Tooltip - Hilfe
                                string qtooltip = Resources.ResourceManager.GetString(COMMAND_TOOLTIP_RES_PREFIX + id, Resources.Culture);
                                if (qtooltip != null)
                                {
                                    tooltip = qtooltip;
                                }

                                DTMStdFunctionTemplateNames4CET names4CET = new DTMStdFunctionTemplateNames4CET(id, name, tooltip);
                                nameList.Add(names4CET);
                            }
                            else
                            {
                                continue;
                            }
                        }
                    }
                }
            }

            // Top-level template elements go straight under the root. A DTMFunctions element at
            // this level has no effect, because InsertTemplateElement accepts it only inside a
            // submenu.
            XmlNode menuTemplateNode = mainNode.SelectSingleNode("MenuTemplate");
            foreach (XmlNode child in menuTemplateNode.ChildNodes)
            {
                if (child.GetType() != typeof(XmlElement))
                {
                    continue;
                }
                XmlElement xmlElm = (XmlElement)child;
                InsertTemplateElement(xmlElm, menu);
            }
        }

        private DTMMenuItem4CET GetAdditionalCommandsMenuItem()
        {
            return additionalCommandBranch;
        }

        //SPR416524: introduce a unique name for each standard menu item, so there cann't be incorrectly assigned standard menu entries
        //Everywhere, where an AppID is processed, this must be replaced by the unique menu item name, as well for the different
        //templates (template menu and default menu). But not for the function point, the AppID must be omitted, because name collisions
        //will happen (there are different AppIDs refreshing following functions, but the refreshing function is the same => name collision!)
        private DTMMenuItem4CET MakeOrUseMenuItem(ToolStripMenuItem currentBranch, string appID, string caption,
                                              DTMFuncHelperBase4CET funcBase)
        {
            //find a default (template menu) or added standard function menu item
            DTMMenuItem4CET item = FindStandardFunction(appID);
            
            // Neither a placeholder nor an earlier item has this id, so a new entry is made.
            if (item == null)
            {
                //if it is a seperator (used for custom menu)
                if (funcBase.Status.Separator)
                {
                    // For a separator, only a ToolStripSeparator enters the menu. The returned
                    // item is detached and disabled, so the caller's SetStatus changes nothing
                    // visible.
                    item = new DTMMenuItem4CET(appID, "-", string.Empty);
                    currentBranch.DropDownItems.Add(new ToolStripSeparator());
                    return item;
                }
                item = new DTMMenuItem4CET(appID, caption, funcBase);
                item.Click += Item_Click;

                //if the complete new entry shall be isnerted no template than add it to the last created branch
                if (currentBranch.GetType() != typeof(DTMMenuItem4CET))
                {
                    //if Additional Commands Menu position not given we can't add to cross template branches (is not readed from xml today)
                    DTMMenuItem4CET addMenu = GetAdditionalCommandsMenuItem();
                    // Only an item headed for the root is redirected: currentBranch is the root
                    // exactly when its type is plain ToolStripMenuItem. A DTMFunctions branch
                    // exists only when the template declared one inside a submenu.
                    if (addMenu != null)
                    {
                        currentBranch = addMenu;
                    }
                }

                currentBranch.DropDownItems.Add(item);
            }
            else
            {
                // An existing item stays where the template or an earlier descriptor placed it.
                // Its descriptor is attached only while unclaimed, so the first of several
                // descriptors sharing an id keeps the Tag. Example: placeholder P starts with
                // AlreadySet false; descriptor D1 sets Tag and the flag, and D2 with the same id
                // gets P back unchanged.
                if (!item.AlreadySet)
                {
                    item.Tag = funcBase;
                }
                item.AlreadySet = true;
            }
            return item;
        }

        //template standard entry
        private DTMMenuItem4CET MakeOrUseMenuItem(ToolStripDropDownItem currentBranch, string appID, string caption, string tooltip)
        {
            DTMMenuItem4CET item = FindStandardFunction(appID);
            // Template placeholders start disabled and without a descriptor. They become active
            // only when SetStatus applies the status of a descriptor that claims them.
            if (item == null)
            {
                item = new DTMMenuItem4CET(appID, caption, tooltip);
                item.Click += Item_Click;
                currentBranch.DropDownItems.Add(item);
            }
            else
            {
                // A repeated template id reuses the item and marks it unclaimed again, so the next
                // descriptor with that id attaches its Tag.
                item.AlreadySet = false;
            }
            return item;
        }

        /// <summary>
        /// Recursive: SubMenu children go under the submenu item, and everything else goes under
        /// menuItem.
        /// </summary>
        private void InsertTemplateElement(XmlElement xmlElm, ToolStripMenuItem menuItem)
        {
            string tag = xmlElm.Name;
            string uniqueName;
            if (tag == standardMenu)
            {
                string id = string.Empty;
                XmlAttribute idAttr = xmlElm.GetAttributeNode("appID");
                if (idAttr != null)
                {
                    id = idAttr.Value;
                }
                // Caption and tooltip both start as the id; ReplaceTempAppEntries later swaps in
                // the texts from StandardFunctionNames. A missing appID gives an empty id, which
                // FindStandardFunction never matches, so a fresh disabled item is added each time.
                MakeOrUseMenuItem(menuItem, id, id, id);
            }
            else if (tag == separator)
            {
                menuItem.DropDownItems.Add(new ToolStripSeparator());
            }
            else if (tag == subMenu)
            {
                string name = string.Empty;
                string tooltip = string.Empty;
                uniqueName = string.Empty;
                // A SubMenu without an ID attribute is dropped together with all of its children.
                XmlAttribute uniqueNameAttr = xmlElm.GetAttributeNode("ID");
                if (uniqueNameAttr != null)
                {
                    uniqueName = uniqueNameAttr.Value;
                    // Command
                    string qname = Resources.ResourceManager.GetString(COMMAND_RES_PREFIX + uniqueName, Resources.Culture);
                    if (qname != null)
                    {
                        name = qname;
                    }
                    // Tooltip - Hilfe
                    string qtooltip = Resources.ResourceManager.GetString(COMMAND_TOOLTIP_RES_PREFIX + uniqueName, Resources.Culture);
                    if (qtooltip != null)
                    {
                        tooltip = qtooltip;
                    }

                    // The submenu is itself an item keyed by its ID, so a descriptor whose
                    // application id equals that ID can claim it.
                    DTMMenuItem4CET item = MakeOrUseMenuItem(menuItem, uniqueName, name, tooltip);
                    // Marks the item so that SetStatus derives its Enabled state from its entries.
                    item.TemplateSubmenu = true;

                    foreach (XmlNode child in xmlElm.ChildNodes)
                    {
                        if (child.GetType() != typeof(XmlElement))
                        {
                            continue;
                        }
                        XmlElement elm = child as XmlElement;
                        InsertTemplateElement(elm, item);
                    }
                }
            }
            else if (tag == dtmFunctions && menuItem.GetType() == typeof(DTMMenuItem4CET))
            {
                // Only the first DTMFunctions element counts; later ones have no effect until the
                // next template pass resets the field.
                if (additionalCommandBranch == null) // only to have one Data functions
                {
                    additionalCommandBranch = (DTMMenuItem4CET)menuItem;
                }
            }
        }

        /// <summary>
        /// Returns false without changes when there is no status or the item is not exactly
        /// DTMMenuItem4CET, which is the case for the root.
        /// </summary>
        private bool SetStatus(ToolStripMenuItem menuItm, DTMFuncHelperStatus4CET status, DTMFuncHelperIcon4CET icon)
        {
            if (status == null)
            {
                return false;
            }
            if (menuItm.GetType() != typeof(DTMMenuItem4CET))
            {
                return false;
            }

            DTMMenuItem4CET item = (DTMMenuItem4CET)menuItm;
            item.Checked = status.Checked;
            item.Enabled = status.Enabled;

            //perhaps this is a submenu and must also disabled or undisabled (not the path is always set => failure in appid!)
            if (item.OwnerItem is ToolStripMenuItem)
            {
                // This is recomputed after each entry's update, so the last call leaves the
                // submenu matching all entries, including placeholders that no descriptor enabled.
                ToolStripMenuItem owner = (ToolStripMenuItem)item.OwnerItem;
                if (typeof(DTMMenuItem4CET) == owner.GetType())
                {
                    DTMMenuItem4CET dtmMenu = (DTMMenuItem4CET)owner;
                    if (dtmMenu.TemplateSubmenu)
                    //if we have a template submenu we don't want to set the function status, if it is an entry of it!
                    {
                        // The item's own Enabled is already set above, so it counts in this OR.
                        // The submenu stays enabled while any entry is; separators do not count.
                        bool sumStatus = false;
                        foreach (ToolStripMenuItem subItem in owner.DropDownItems.OfType<ToolStripMenuItem>())
                        {
                            sumStatus |= subItem.Enabled;
                        }
                        dtmMenu.Enabled = sumStatus;
                    }
                }
            }
            // Hidden items stay in the collection, so RemoveUnnecessarySeparators still treats
            // them as entries.
            item.Visible = !status.Hidden;
            // The icon is loaded only if the file exists. A load failure keeps the previous image.
            // The item gets a copy, so the file is not kept open.
            if (icon != null && File.Exists(icon.IconPath))
            {
                try
                {
                    using (Image image = Image.FromFile(icon.IconPath))
                    {
                        item.Image = new Bitmap(image);
                    }
                }
                catch (Exception)
                {
                }
            }
            return true;
        }

        /// <summary>
        /// Hidden descriptors are skipped before any item is made. A hidden entry without a
        /// template placeholder never appears, and one with a placeholder leaves that placeholder
        /// disabled. Function types other than the five listed are ignored.
        /// </summary>
        private void InsertDataFunctions(ToolStripMenuItem parent, ArrayList funcList)
        {
            foreach (DTMFuncHelperBase4CET t in funcList)
            {
                if (t.Status.Hidden)
                {
                    continue;
                }
                switch (t.FunctionType)
                {
                    case DTMFunctionType.StandardFunctions:
                        InsertStandardFunctions(parent, (DTMFuncHelperStandardFunctions4CET)t);
                        break;
                    case DTMFunctionType.Functions:
                        InsertFunctions(parent, (DTMFuncHelperFunctions4CET)t, false);
                        break;
                    case DTMFunctionType.StandardFunction:
                        InsertStandardFunction(parent, (DTMFuncHelperStandardFunction4CET)t);
                        break;
                    case DTMFunctionType.Function:
                        InsertFunction(parent, (DTMFuncHelperFunction4CET)t);
                        break;
                    case DTMFunctionType.Document:
                        InsertDocument(parent, (DTMFuncHelperDocument4CET)t);
                        break;
                }
            }
        }

        /// <summary>
        /// When top is set, the descriptor maps onto parent itself. Otherwise an item keyed by
        /// AppId is found or created under parent with the descriptor's Label. Nested entries are
        /// inserted recursively through InsertDataFunctions.
        /// </summary>
        private void InsertFunctions(ToolStripMenuItem parent, DTMFuncHelperFunctions4CET funcs, bool top)
        {
            ToolStripMenuItem item;
            if (top)
            {
                item = parent;
            }
            else
            {
                item = MakeOrUseMenuItem(parent, funcs.AppId, funcs.Label, funcs);
            }
            SetStatus(item, funcs.Status, funcs.Icon);
            if (funcs.DataList != null)
            {
                InsertDataFunctions(item, funcs.DataList);
            }
        }

        /// <summary>
        /// The caption is FdtName. Only Functions and Function entries of FunctionList are
        /// inserted; null entries and other types are skipped. Hidden entries are not filtered out
        /// here, so SetStatus makes them invisible instead.
        /// </summary>
        private void InsertStandardFunctions(ToolStripMenuItem parent, DTMFuncHelperStandardFunctions4CET stdfunc)
        {
            DTMMenuItem4CET item = MakeOrUseMenuItem(parent, stdfunc.AppId, stdfunc.FdtName, stdfunc);
            SetStatus(item, stdfunc.Status, stdfunc.Icon);
           
            foreach (DTMFuncHelperBase4CET descriptorBase in stdfunc.FunctionList)
            {
                if (descriptorBase != null)
                {
                    switch (descriptorBase.FunctionType)
                    {
                        case DTMFunctionType.Functions:
                            DTMFuncHelperFunctions4CET funcs = descriptorBase as DTMFuncHelperFunctions4CET;
                            if (funcs != null)
                            {
                                InsertFunctions(item, funcs, false);
                            }
                            break;
                        case DTMFunctionType.Function:
                            DTMFuncHelperFunction4CET func = descriptorBase as DTMFuncHelperFunction4CET;
                            if (func != null)
                            {
                                InsertFunction(item, func);
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The empty id never matches a placeholder, so each function gets its own item.
        /// </summary>
        private void InsertFunction(ToolStripMenuItem parent, DTMFuncHelperFunction4CET func)
        {
            DTMMenuItem4CET item = MakeOrUseMenuItem(parent, string.Empty, func.Label, func);
            SetStatus(item, func.Status, func.Icon);
        }

        private void InsertStandardFunction(ToolStripMenuItem parent, DTMFuncHelperStandardFunction4CET func)
        {
            DTMMenuItem4CET item = MakeOrUseMenuItem(parent, func.AppId, func.AppId, func);
            // An fdtConfiguration entry stays in the menu, but the descriptor's own status is set
            // to hidden, so SetStatus makes the item invisible.
            if ("fdtConfiguration".Equals(func.AppId))
            {
                func.Status.Hidden = true;
            }
            SetStatus(item, func.Status, func.Icon);
        }

        /// <summary>
        /// FunctionID is built from the document path. With MIME type M it becomes path;M. Without
        /// one, a single open-with entry E gives path;E, and several entries each get a child item
        /// with path;entry while the parent keeps the bare path. Example: path P with entries E1
        /// and E2 gives children P;E1 and P;E2.
        /// </summary>
        private void InsertDocument(ToolStripMenuItem parent, DTMFuncHelperDocument4CET func)
        {
            DTMMenuItem4CET item = MakeOrUseMenuItem(parent, string.Empty, func.Label, func);
            // Overwrites the id that SetIDs supplied, making the path the default.
            item.FunctionID = func.Path;
            item.Text = func.Label;
            StringBuilder sb = new StringBuilder(func.Path);
            if (func.MimeType.Length > 0)
            {
                item.FunctionID = sb.Append(";").Append(func.MimeType).ToString();
            }
            else
            {
                if (func.OpenWith != null)
                {
                    if (func.OpenWith.Count > 1)
                    {
                        foreach (string elem in func.OpenWith)
                        {
                            DTMMenuItem4CET docItem = MakeOrUseMenuItem(item, String.Empty, elem, func);
                            docItem.FunctionID = new StringBuilder(func.Path).Append(";").Append(elem).ToString();
                        }
                    }
                    else if (func.OpenWith.Count == 1)
                    {
                        item.FunctionID = sb.Append(";").Append(func.OpenWith[0]).ToString();
                    }
                }
            }
        }
        #endregion

        #region Menu helper methods
        /// <summary>
        /// Applies the StandardFunctionNames texts to every DTMMenuItem4CET in the tree whose
        /// ApplID matches an entry; the first matching entry wins. The plain root is only walked,
        /// not changed.
        /// </summary>
        private void ReplaceTempAppEntries(ToolStripMenuItem menuItem)
        {
            if (typeof(DTMMenuItem4CET) == menuItem.GetType())
            {
                DTMMenuItem4CET dtmMenu = (DTMMenuItem4CET)menuItem;
                foreach (DTMStdFunctionTemplateNames4CET names in nameList)
                {
                    if (names.Id == dtmMenu.ApplID)
                    {
                        if (dtmMenu.Tag != null)
                        {
                            // Help is copied onto the descriptor as well as onto the item, whose
                            // tooltip follows it.
                            dtmMenu.Tag.Help = names.Help;
                        }
                        dtmMenu.Help = names.Help;
                        dtmMenu.Text = names.Caption;
                        break;
                    }
                }
            }

            foreach (Object subItem in menuItem.DropDownItems)
            {
                DTMMenuItem4CET subMenu = subItem as DTMMenuItem4CET;
                if (subMenu != null)
                {
                    ReplaceTempAppEntries(subMenu);
                }
            }
        }

        /// <summary>
        /// Removes at most one leading and one trailing separator per level, then recurses into
        /// DTMMenuItem4CET children. Example: [sep, sep, A, sep] becomes [sep, A]; separators
        /// between items stay.
        /// </summary>
        private static void RemoveUnnecessarySeparators(ToolStripMenuItem menuItem)
        {
            if (menuItem.DropDownItems.Count == 0)
            {
                return;
            }

            if (menuItem.DropDownItems[0] is ToolStripSeparator)
            {
                menuItem.DropDownItems.RemoveAt(0);
            }

            // Counted after the leading removal, so a level that held a single separator is empty
            // here and the check is skipped.
            int lastItemNr = menuItem.DropDownItems.Count;
            if (lastItemNr > 0 && menuItem.DropDownItems[lastItemNr - 1] is ToolStripSeparator)
            {
                menuItem.DropDownItems.RemoveAt(lastItemNr - 1);
            }

            foreach (var elm in menuItem.DropDownItems)
            {
                if (elm is DTMMenuItem4CET)
                {
                    RemoveUnnecessarySeparators(elm as DTMMenuItem4CET);
                }
            }
        }
        #endregion
    }   //end class

    /// <summary>
    /// Immutable id, caption and help built from a StandardFunctionNames entry and the resources.
    /// </summary>
    class DTMStdFunctionTemplateNames4CET
    {
        private string id;
        private string caption;
        private string help;

        public DTMStdFunctionTemplateNames4CET(string id, string caption, string help)
        {
            this.id = id;
            this.caption = caption;
            this.help = help;
        }

        public string Id
        {
            get { return id; }
        }

        public string Caption
        {
            get { return caption; }
        }

        public string Help
        {
            get { return help; }
        }
    }

    /// <summary>
    /// Menu item that carries an FDT function descriptor in a typed Tag, together with the ids
    /// taken from it. Template placeholders use the string constructor and have no descriptor until
    /// MakeOrUseMenuItem attaches one.
    /// </summary>
    class DTMMenuItem4CET : ToolStripMenuItem
    {
        protected DTMFuncHelperBase4CET tag;
        protected string uniqueName;
        protected string appId;
        protected string functionId;
        protected string help;
        protected bool set;
        protected bool templateSubmenu;

        /// <summary>
        /// uniqueName keeps the appID argument, while ApplID, FunctionID and help are filled from
        /// the descriptor through SetIDs; with a null descriptor they stay null.
        /// </summary>
        public DTMMenuItem4CET(string appID, string text, DTMFuncHelperBase4CET dtmfunchelperbase4cet)
            : base(text) 
        {
            this.tag = dtmfunchelperbase4cet;
            this.uniqueName = appID;
            if (this.tag != null)
            {
                this.tag.SetIDs(ref this.appId, ref this.functionId, ref this.help);
            }
        }

        public DTMMenuItem4CET()
        {
        }

        /// <summary>
        /// Placeholder and separator form: ApplID is the given id, the tooltip is help, and the
        /// item starts disabled.
        /// </summary>
        internal DTMMenuItem4CET(string appID, string text, string help) 
            : base(text)
        {
            this.uniqueName = appID;
            this.tag = null;
            this.appId = appID;
            this.help = help;
            ToolTipText = help;
            Enabled = false;
        }

        internal string UniqueName
        {
            get { return uniqueName; }
        }

        /// <summary>
        /// Hides ToolStripItem.Tag. Setting a descriptor refreshes ApplID and FunctionID through
        /// SetIDs but discards the help it yields, so a template tooltip survives. Setting null
        /// keeps the old ids.
        /// </summary>
        public new DTMFuncHelperBase4CET Tag
        {
            get{ return tag;}
            set
            {
                tag = value;
                if (tag != null)
                {
                    string tagDummy = string.Empty;
                    tag.SetIDs(ref appId, ref functionId, ref tagDummy);
                }
            }
        }

        public string ApplID
        {
            get { return appId; }
        }

        public string FunctionID
        {
            get { return functionId; }
            set { functionId = value; }
        }

        /// <summary>
        /// Setting help also updates the tooltip.
        /// </summary>
        public string Help
        {
            get { return help; }
            set
            {
                help = value;
                ToolTipText = help;
            }
        }

        /// <summary>
        /// False for a placeholder after the template pass; true once a descriptor has claimed the
        /// item.
        /// </summary>
        internal bool AlreadySet
        {
            get { return set; }
            set { set = value; }
        }

        /// <summary>
        /// Set on template SubMenu items; it makes SetStatus derive Enabled from the entries.
        /// </summary>
        internal bool TemplateSubmenu
        {
            get { return templateSubmenu; }
            set { templateSubmenu = value; }
        }
    }
}
