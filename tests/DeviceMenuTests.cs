/*
 * Builds the main form and creates a project with one MotorDrive device through the form's own
 * project service. It then walks the Functions menu built from the template, clicks Parameters
 * under Offline Parameterization and expects a single DeviceView in DeviceWorkSpace showing the
 * tag "Drive 1".
 */
using System.Linq;
using System.Windows.Forms;
using ExampleHost;
using Microsoft.Practices.CompositeUI.SmartParts;
using PowerSuite.ApplicationBase.Interface.Services;
using PowerSuite.ApplicationBase.Module.Views;
using Xunit;

namespace PowerSuite.ApplicationBase.Module.Tests
{
    public class DeviceMenuTests
    {
        private static ToolStripMenuItem Item(ToolStripMenuItem menu, string text)
        {
            // Single fails when no entry or more than one entry has the text, so a missing or
            // duplicated menu entry fails the test here. OfType skips separators.
            return menu.DropDownItems.OfType<ToolStripMenuItem>().Single(item => item.Text == text);
        }

        [Fact]
        public void FunctionsMenuFromTemplateRunsFunctionOnActiveDevice()
        {
            MainForm mainForm = new MainForm();
            IProjectService projects = mainForm.RootWorkItem.Services.Get<IProjectService>();
            projects.CreateProject(new TestHost().ProjectPath, new TestHost().DeviceType("MotorDrive"));

            ToolStripMenuItem menu = mainForm.FunctionsMenu;
            Assert.Equal("Functions", menu.Text);
            ToolStripMenuItem offline = Item(menu, "Offline Parameterization");
            Assert.Contains("Settings", Item(menu, "Additional Functions").DropDownItems.Cast<ToolStripItem>().Select(item => item.Text));

            Item(offline, "Parameters").PerformClick();

            IWorkspace workspace = mainForm.RootWorkItem.Workspaces["DeviceWorkSpace"];
            DeviceView view = Assert.IsType<DeviceView>(Assert.Single(workspace.SmartParts));
            Assert.Equal("Drive 1", view.Controls.Find("Tag", true).Single().Text);
        }
    }
}
