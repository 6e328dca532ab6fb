using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace PowerSuite.ApplicationBase.Module.Tests
{
    /// <summary>
    /// Answers the next modal window as a user would. The returned timer stops once it answered.
    /// </summary>
    public static class MessageBoxAnswer
    {
        /// <summary>
        /// Clicks the button with this text.
        /// </summary>
        public static Timer Next(string buttonText)
        {
            return Next(form => Click(form, buttonText));
        }

        /// <summary>
        /// Clicks the form's button with this text; false when it has none.
        /// </summary>
        public static bool Click(Form form, string buttonText)
        {
            Button button = form.Controls.Cast<Control>().OfType<Button>()
                .FirstOrDefault(b => b.Text.Replace("&", string.Empty) == buttonText);
            if (button != null)
            {
                button.PerformClick();
            }
            return button != null;
        }

        /// <summary>
        /// Clicks the button with this text in every modal window until disposed, and adds each
        /// window to the list once.
        /// </summary>
        public static Timer Each(string buttonText, List<Form> answered)
        {
            return Next(form =>
            {
                if (!answered.Contains(form))
                {
                    answered.Add(form);
                }
                Click(form, buttonText);
                return false;
            });
        }

        /// <summary>
        /// Hands each modal window to the answer until it returns true.
        /// </summary>
        public static Timer Next(Func<Form, bool> answer)
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(form => form.Modal).ToList())
                {
                    timer.Stop();
                    if (answer(form))
                    {
                        return;
                    }
                    timer.Start();
                }
            };
            timer.Start();
            return timer;
        }
    }
}
