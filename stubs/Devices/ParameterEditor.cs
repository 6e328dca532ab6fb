// Stand-in for a device tool's editor control: shows its DTM's parameters for editing and the
// frame's "ShowArea" value; the host can create it from its class id.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SchneiderElectric.Cet.FrameDtm;

namespace StandIn.Devices
{
    /// <summary>
    /// Editor of a DTM's parameters: a Label and a TextBox (named after the parameter) per
    /// parameter, and a Label named "ShowArea" with the frame's ShowArea value.
    /// </summary>
    [Guid(ClassId)]
    public class ParameterEditor : UserControl, ICetDtmActiveX
    {
        /// <summary>Class id by which a window creates the editor.</summary>
        internal const string ClassId = "46c49786-e5fa-4e8c-871f-0e06f43e552a";

        private readonly TableLayoutPanel table;
        private readonly Label showArea;
        private CatalogDtm dtm;
        private bool dirty;
        private bool binding;

        /// <summary>Creates an editor not yet bound to a DTM.</summary>
        public ParameterEditor()
        {
            table = new TableLayoutPanel();
            table.Dock = DockStyle.Top;
            table.AutoSize = true;
            table.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            table.ColumnCount = 2;
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            showArea = new Label();
            showArea.Name = "ShowArea";
            showArea.AutoSize = true;
            showArea.Anchor = AnchorStyles.Left;
            Dock = DockStyle.Fill;
            AutoScroll = true;
            Controls.Add(table);
        }

        /// <summary>Shows the DTM's parameters; edits from now on go to that DTM.</summary>
        internal void Bind(CatalogDtm owner)
        {
            binding = true;
            dtm = owner;
            dirty = false;
            table.Controls.Clear();
            table.RowCount = 0;
            foreach (KeyValuePair<string, string> parameter in owner.Parameters)
            {
                Label label = new Label();
                label.Text = parameter.Key;
                label.AutoSize = true;
                label.Anchor = AnchorStyles.Left;
                TextBox box = new TextBox();
                box.Name = parameter.Key;
                box.Text = parameter.Value;
                box.Dock = DockStyle.Fill;
                box.TextChanged += OnTextChanged;
                table.Controls.Add(label, 0, table.RowCount);
                table.Controls.Add(box, 1, table.RowCount);
                table.RowCount++;
            }
            Label showAreaCaption = new Label();
            showAreaCaption.Text = "Show area";
            showAreaCaption.AutoSize = true;
            showAreaCaption.Anchor = AnchorStyles.Left;
            table.Controls.Add(showAreaCaption, 0, table.RowCount);
            table.Controls.Add(showArea, 1, table.RowCount);
            table.RowCount++;
            binding = false;
        }

        /// <summary>Answers "Dirty" (<c>&lt;Dirty value="true|false"/&gt;</c>) and "PropertyList"; 4 otherwise.</summary>
        public int GetProperty(string propID, out string value)
        {
            if (propID == "Dirty")
            {
                value = dirty ? "<Dirty value=\"true\"/>" : "<Dirty value=\"false\"/>";
                return 0;
            }
            if (propID == "PropertyList" && dtm != null)
            {
                value = dtm.PropertyList();
                return 0;
            }
            value = null;
            return 4;
        }

        /// <summary>Shows a "ShowArea" value; 4 for other events.</summary>
        public int Event(string sourceID, string eventID, string value)
        {
            if (eventID != "ShowArea")
            {
                return 4;
            }
            showArea.Text = value ?? string.Empty;
            return 0;
        }

        private void OnTextChanged(object sender, EventArgs e)
        {
            if (binding)
            {
                return;
            }
            TextBox box = (TextBox)sender;
            dirty = true;
            dtm.SetParameter(box.Name, box.Text);
        }
    }
}
