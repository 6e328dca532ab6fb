using System.Linq;
using System.Windows.Forms;

namespace PowerSuite.ApplicationBase.Module.Tests
{
    /// <summary>
    /// Answers the next modal window, as a user would, by clicking its button with the given text.
    /// </summary>
    public static class MessageBoxAnswer
    {
        public static void Next(string buttonText)
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Button button = Application.OpenForms.Cast<Form>().Where(form => form.Modal)
                    .SelectMany(form => form.Controls.Cast<Control>()).OfType<Button>()
                    .FirstOrDefault(b => b.Text.Replace("&", string.Empty) == buttonText);
                if (button != null)
                {
                    timer.Dispose();
                    button.PerformClick();
                }
            };
            timer.Start();
        }
    }
}
