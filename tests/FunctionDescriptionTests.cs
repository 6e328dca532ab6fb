/*
 * Tests how DTMFuncHelper4CET reads a DTM's XML function description and how DevicemenuBuilder
 * turns it into the Functions menu. Covered are description roots and read errors, status and icon
 * attributes, document entries, and the merge of the menu template with standard functions, hidden
 * entries, separators and document function ids. Description wraps each fragment in an
 * FDT/Functions root. DescriptionProxy hands the description to the builder without invoking any
 * function.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using OEMFDTContainer.Runtime;
using PowerSuite.ApplicationBase.Module.Commands;
using Xunit;

namespace PowerSuite.ApplicationBase.Module.Tests
{
    public class FunctionDescriptionTests
    {
        /// <summary>
        /// Read from the Commands folder beside the assembly of DevicemenuBuilder, so the template
        /// file must be deployed next to it.
        /// </summary>
        private static readonly string Template = File.ReadAllText(Path.Combine(
            Path.GetDirectoryName(typeof(DevicemenuBuilder).Assembly.Location), "Commands", "DeviceMenuTemplate.xml"));

        private static readonly FDTValidator Validator = new FDTValidator(Path.GetTempPath(), false);

        private static string Description(string functions, string schema = "DTMFunctionsSchema.xml")
        {
            // The default namespace names the schema. Passing DTMChannelFunctionsSchema.xml checks
            // that channel descriptions are read too, and the fdt and appId prefixes are declared
            // for the fragments that use them.
            return "<FDT xmlns='x-schema:" + schema + "' xmlns:fdt='x-schema:FDTDataTypesSchema.xml' " +
                "xmlns:appId='x-schema:FDTApplicationIdSchema.xml'><Functions>" + functions + "</Functions></FDT>";
        }

        private static List<T> Parse<T>(string functions, string schema = "DTMFunctionsSchema.xml")
        {
            // Cast<T> throws on any entry of another kind, so callers pass fragments holding one
            // kind only, or object.
            return new DTMFuncHelper4CET(Description(functions, schema), Validator).Functions.DataList.Cast<T>().ToList();
        }

        private static ToolStripMenuItem Menu(string functions, string template = null)
        {
            DevicemenuBuilder builder = new DevicemenuBuilder("dtmTypeDevice", template ?? Template, new TestHost().Projects);
            return builder.GetMenuFromDTM(new DescriptionProxy { FDTXmlFunctions = Description(functions) });
        }

        private static IEnumerable<ToolStripItem> All(ToolStripMenuItem menu)
        {
            // Flattens the menu depth-first, each item before its own children, so Item finds
            // entries at any depth.
            return menu.DropDownItems.Cast<ToolStripItem>()
                .SelectMany(item => new[] { item }.Concat(item is ToolStripMenuItem ? All((ToolStripMenuItem)item) : new ToolStripItem[0]));
        }

        private static DTMMenuItem4CET Item(ToolStripMenuItem menu, string text)
        {
            // Single fails on a missing text or on a text found at two places in the tree.
            return All(menu).OfType<DTMMenuItem4CET>().Single(item => item.Text == text);
        }

        [Fact]
        public void DescriptionRootAndReadErrors()
        {
            // A root in the channel-functions schema is accepted, and the functionId attribute
            // becomes FunctionDefinitionID.
            Assert.Equal("9", Parse<DTMFuncHelperFunction4CET>("<Function functionId='9'/>", "DTMChannelFunctionsSchema.xml").Single().FunctionDefinitionID);

            // Without the schema namespace the FDT/Functions element is not found, even though it
            // is present by name.
            Exception noRoot = Assert.Throws<Exception>(() => new DTMFuncHelper4CET("<FDT><Functions/></FDT>", Validator));
            Assert.Equal("The function description has no FDT/Functions element.", noRoot.Message);
            // "maybe" is not a boolean, so the resulting FormatException is wrapped in an
            // Exception with a fixed message.
            Exception unreadable = Assert.Throws<Exception>(() => Parse<object>("<Function><Status checked='maybe'/></Function>"));
            Assert.Equal("The function description could not be read.", unreadable.Message);
            Assert.IsType<FormatException>(unreadable.InnerException);
        }

        [Fact]
        public void StatusAndIconParsing()
        {
            List<DTMFuncHelperBase4CET> functions = Parse<DTMFuncHelperBase4CET>(
                "<Function><Status checked='true' enabled='false' hidden='1'/><Icon path='a.ico'/></Function>" +
                "<Function><Status separator='true'/><Icon/></Function><Function/>");

            // Hidden='1' counts as true. A missing Status gives checked false, enabled true,
            // hidden false and separator false. An Icon without a path gives an empty string,
            // while no Icon at all gives null.
            Func<DTMFuncHelperBase4CET, object[]> state = f => new object[] { f.Status.Checked, f.Status.Enabled, f.Status.Hidden, f.Status.Separator, f.Icon.IconPath };
            Assert.Equal(new object[] { true, false, true, false, "a.ico" }, state(functions[0]));
            Assert.Equal(new object[] { false, true, false, true, string.Empty }, state(functions[1]));
            Assert.Equal(new object[] { false, true, false, false, null }, state(functions[2]));
        }

        [Fact]
        public void DocumentOpenWithEntriesNeedAProgramName()
        {
            List<DTMFuncHelperDocument4CET> documents = Parse<DTMFuncHelperDocument4CET>("<Document><OpenWith/></Document>" +
                "<Document><OpenWith programName='A'/><OpenWith/><OpenWith programName='B'/></Document>");

            // An OpenWith without programName is dropped. A document whose entries are all dropped
            // gets null instead of an empty list, and the remaining names keep document order.
            Assert.Null(documents[0].OpenWith);
            Assert.Equal(new object[] { "A", "B" }, documents[1].OpenWith.Cast<object>());
        }

        [Fact]
        public void TemplateCaptionsAndTooltipsComeFromResources()
        {
            // With no functions, template entries still appear with captions and tooltips from
            // resources, but disabled.
            ToolStripMenuItem menu = Menu(string.Empty);

            Assert.Equal("Functions", menu.Text);
            DTMMenuItem4CET observe = Item(menu, "Observe");
            Assert.Equal("Displays device information and current data.", observe.ToolTipText);
            Assert.False(observe.Enabled);
            Assert.Contains(Item(menu, "Adjust/Set Value"), Item(menu, "Additional Functions").DropDownItems.Cast<ToolStripItem>());
        }

        [Fact]
        public void StandardFunctionsMergeIntoTemplateEntries()
        {
            // Watch, with fdtObserve and id 4, lands on the template's Observe entry, enabling it
            // with FunctionID 4 and without its own name. The Offline group fills Offline
            // Parameterization and keeps its Parameters child. The hidden Secret never appears.
            // Config with id 0 leaves &Configuration unavailable, and entries with no match stay
            // disabled.
            ToolStripMenuItem menu = Menu(
                "<StandardFunction fdt:name='Watch' functionId='4'><appId:ApplicationId applicationId='fdtObserve'/></StandardFunction>" +
                "<StandardFunctions fdt:name='Offline'><appId:ApplicationId applicationId='fdtOfflineParameterize'/>" +
                "<Function label='Parameters' functionId='2'/></StandardFunctions>" +
                "<StandardFunction fdt:name='Config' functionId='0'><appId:ApplicationId applicationId='fdtConfiguration'/></StandardFunction>" +
                "<Function label='Secret' functionId='8'><Status hidden='true'/></Function>");

            DTMMenuItem4CET observe = Item(menu, "Observe");
            Assert.True(observe.Enabled);
            Assert.Equal("4", observe.FunctionID);
            Assert.DoesNotContain(All(menu), item => item.Text == "Secret");
            DTMMenuItem4CET offline = Item(menu, "Offline Parameterization");
            Assert.True(offline.Enabled);
            Assert.Equal("2", Item(offline, "Parameters").FunctionID);
            Assert.False(Item(menu, "Online Parameterization").Enabled);
            Assert.False(Item(menu, "Diagnosis").Enabled);
            Assert.False(Item(menu, "&Configuration").Available);
            Assert.True(observe.Available);
        }

        [Fact]
        public void LeadingAndTrailingSeparatorsAreTrimmed()
        {
            // This template opens and closes with separators and holds the DTMFunctions slot
            // inside a submenu, after a separator.
            string template = "<Main><MenuTemplate><Separator/><StandardMenu appID='fdtObserve'/><Separator/>" +
                "<SubMenu ID='AdditionalFunctions'><StandardMenu appID='fdtAdjustSetValue'/><Separator/><DTMFunctions/></SubMenu>" +
                "<Separator/></MenuTemplate></Main>";
            ToolStripMenuItem menu;
            // A failed build shows its error in a message box.
            using (MessageBoxAnswer.Next("OK"))
            {
                // The build reports an error in a message box, answered with OK so the test is not
                // blocked, and a menu is still returned.
                menu = Menu(
                    "<Functions label='Group'><Function><Status separator='true'/></Function>" +
                    "<Function label='A' functionId='1'/><Function><Status separator='true'/></Function></Functions>", template);
            }

            Func<ToolStripMenuItem, IEnumerable<string>> texts = parent =>
                parent.DropDownItems.Cast<ToolStripItem>().Select(item => item is ToolStripSeparator ? "-" : item.Text);
            // Top-level leading and trailing separators are dropped and the middle one stays. A
            // StandardMenu entry with no matching function shows its appID as text.
            Assert.Equal(new[] { "fdtObserve", "-", "Additional Functions" }, texts(menu));
            // Inside Group, the separators before and after A are both trimmed, leaving only A.
            Assert.Equal(new[] { "A" }, texts(Item(menu, "Group")));
            // An entry of a template submenu that holds a separator gets its status.
            Assert.Equal(new[] { "fdtAdjustSetValue", "-", "Group" }, texts(Item(menu, "Additional Functions")));
        }

        [Fact]
        public void DocumentFunctionIds()
        {
            ToolStripMenuItem menu = Menu(
                "<Document label='Manual' path='m.pdf'><MimeType mime-type='application/pdf'/><OpenWith programName='Reader'/></Document>" +
                "<Document label='Sheet' path='s.txt'><OpenWith programName='Editor'/></Document>" +
                "<Document label='Notes' path='n.txt'><OpenWith programName='A'/><OpenWith programName='B'/></Document>" +
                "<Document label='Plain' path='p.txt'/>");

            // The FunctionID is built from the path: path;mime-type when a mime type is given,
            // even alongside OpenWith. With one program it is path;program. With two programs the
            // entry keeps the bare path and gets one child per program. With neither it is the
            // bare path.
            Assert.Equal("m.pdf;application/pdf", Item(menu, "Manual").FunctionID);
            Assert.Equal("s.txt;Editor", Item(menu, "Sheet").FunctionID);
            DTMMenuItem4CET notes = Item(menu, "Notes");
            Assert.Equal("n.txt", notes.FunctionID);
            Assert.Equal(new[] { "n.txt;A", "n.txt;B" }, notes.DropDownItems.Cast<DTMMenuItem4CET>().Select(item => item.FunctionID));
            Assert.Equal("p.txt", Item(menu, "Plain").FunctionID);
        }

        /// <summary>
        /// Minimal proxy: only FDTXmlFunctions carries data, and InvokeFunction always reports
        /// failure.
        /// </summary>
        private sealed class DescriptionProxy : IDTMProxy
        {
            public string DTMID { get { return "test"; } }

            public object FDTDTM { get { return null; } }

            public string FDTXmlFunctions { get; set; }

            public bool InvokeFunction(string functionId) { return false; }

            public void GoOffline(bool force) { }

            public void Dispose() { }
        }
    }
}
