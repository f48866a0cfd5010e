/*
 * Builds a small modal dialog in code, with the text in a label and a single button, and shows it
 * with ShowDialog. A timer started once the dialog is on screen closes it after timeout
 * milliseconds. A flag set by that tick makes Show return defaultResult instead of the dialog's
 * own answer.
 */
using System.Drawing;
using System.Windows.Forms;

namespace App.Connections
{
    /// <summary>
    /// A message box that closes itself after the given time, answering the default result.
    /// Every caller asks for the OK button alone, so that is the one button it shows.
    /// </summary>
    public static class AutoClosingMessageBox
    {
        public static DialogResult Show(string text, string caption, int timeout)
        {
            return Show(text, caption, timeout, MessageBoxButtons.OK, DialogResult.None);
        }

        public static DialogResult Show(string text, string caption, int timeout, MessageBoxButtons buttons, DialogResult defaultResult)
        {
            using (Form box = new Form())
            using (Timer timer = new Timer())
            {
                box.Text = caption;
                box.FormBorderStyle = FormBorderStyle.FixedDialog;
                box.StartPosition = FormStartPosition.CenterScreen;
                box.MinimizeBox = false;
                box.MaximizeBox = false;
                box.ShowInTaskbar = false;
                box.TopMost = true;
                box.ClientSize = new Size(360, 120);
                // The button's text is the enum name, so MessageBoxButtons.OK reads "OK"; whatever
                // value buttons has, a click answers OK.
                Button okButton = new Button { Text = buttons.ToString(), DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                box.Controls.Add(new Label { Text = text, Dock = DockStyle.Fill, Padding = new Padding(10) });
                box.Controls.Add(okButton);
                box.AcceptButton = okButton;
                bool timedOut = false;
                // A WinForms Timer rejects an Interval below 1 with ArgumentOutOfRangeException,
                // so timeout must be at least one millisecond.
                timer.Interval = timeout;
                timer.Tick += (sender, e) =>
                {
                    timer.Stop();
                    timedOut = true;
                    box.Close();
                };
                box.Shown += (sender, e) => timer.Start();
                DialogResult answer = box.ShowDialog();
                // Closing the dialog from the tick makes ShowDialog return Cancel, so the flag
                // decides the result, not answer. With the short overload, a timeout gives
                // DialogResult.None.
                return timedOut ? defaultResult : answer;
            }
        }
    }
}
