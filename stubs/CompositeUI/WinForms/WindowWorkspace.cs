// Stand-in for the composite UI framework used by the module: a small working replacement
// written from the module's calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Microsoft.Practices.CompositeUI.WinForms
{
    /// <summary>
    /// Shows each smart part (a Control) docked in a modeless Form of its own, titled with the
    /// smart part info's title.
    /// </summary>
    public class WindowWorkspace : IWorkspace
    {
        /// <summary>The Form of each smart part that is shown and not yet closed or disposed.</summary>
        private readonly Dictionary<object, Form> forms = new Dictionary<object, Form>();
        private readonly List<object> smartParts = new List<object>();

        /// <summary>Smart parts whose SmartPartClosing handlers are running now.</summary>
        private readonly HashSet<object> asking = new HashSet<object>();

        /// <summary>
        /// Raised when a smart part's Form is about to close, by the user or by
        /// <see cref="Close"/>; not when the smart part was disposed.
        /// </summary>
        public event EventHandler<WorkspaceCancelEventArgs> SmartPartClosing;

        /// <summary>The smart parts shown now.</summary>
        public ReadOnlyCollection<object> SmartParts
        {
            get { return smartParts.AsReadOnly(); }
        }

        /// <summary>
        /// Shows <paramref name="smartPart"/> in a new Form; a smart part already shown has its
        /// Form brought to the front.
        /// </summary>
        public void Show(object smartPart, SmartPartInfo smartPartInfo)
        {
            Form form;
            if (forms.TryGetValue(smartPart, out form))
            {
                form.Activate();
                return;
            }

            Control control = (Control)smartPart;
            form = new Form();
            form.Text = smartPartInfo.Title;
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.FormClosing += (sender, e) => OnFormClosing(smartPart, e);
            form.FormClosed += (sender, e) => Release(smartPart);
            control.Disposed += (sender, e) => OnSmartPartDisposed(smartPart);

            forms.Add(smartPart, form);
            smartParts.Add(smartPart);
            form.Show();
        }

        /// <summary>
        /// Closes the Form of <paramref name="smartPart"/>; SmartPartClosing is raised first and
        /// may cancel. Does nothing while that smart part is already closing.
        /// </summary>
        public void Close(object smartPart)
        {
            Form form;
            if (forms.TryGetValue(smartPart, out form) && !asking.Contains(smartPart))
            {
                form.Close();
            }
        }

        private void OnFormClosing(object smartPart, FormClosingEventArgs e)
        {
            // A released smart part (disposed) closes without asking, and a closing that is
            // already asking does not ask again.
            if (!forms.ContainsKey(smartPart) || asking.Contains(smartPart))
            {
                return;
            }

            WorkspaceCancelEventArgs args = new WorkspaceCancelEventArgs(smartPart);
            asking.Add(smartPart);
            try
            {
                SmartPartClosing?.Invoke(this, args);
            }
            finally
            {
                asking.Remove(smartPart);
            }

            // A handler that disposed the smart part has released it: the closing goes on.
            if (args.Cancel && forms.ContainsKey(smartPart))
            {
                e.Cancel = true;
            }
        }

        private void OnSmartPartDisposed(object smartPart)
        {
            Form form;
            if (!forms.TryGetValue(smartPart, out form))
            {
                return;
            }

            Release(smartPart);
            // While its SmartPartClosing handlers run, the Form is closing already.
            if (!asking.Contains(smartPart))
            {
                form.Close();
            }
        }

        private void Release(object smartPart)
        {
            forms.Remove(smartPart);
            smartParts.Remove(smartPart);
        }
    }
}
