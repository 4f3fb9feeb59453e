/*
 * Provides the client's dialog and tool-tip helpers, passing texts through
 * GUIIntercept.ApplyTranslation. A MessageBoxCS collects caption and value pairs through
 * AddButton, and Show then builds a modal form at run time, with a label above a row of buttons,
 * and returns the value of the button clicked. The static Show overloads turn a MessageBoxButtons
 * value into such pairs and parse the returned value back into a DialogResult. UltraToolTipR2
 * wraps the tool-tip manager handed to it and translates the title and text before setting them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolTip;
using Velneto.RISr2.r2Common.ControlIntercept;

namespace Velneto.RISr2.r2Common.Controls
{
    /// <summary>
    /// The client's message box: a dialog with the message and one button per caption, which returns the
    /// value paired with the button pressed (null when the dialog is closed without one).
    /// </summary>
    public class MessageBoxCS
    {
        /// <summary>
        /// Buttons appear left to right in the order they were added, and the first one becomes the
        /// dialog's accept button.
        /// </summary>
        private readonly List<KeyValuePair<string, string>> buttons = new List<KeyValuePair<string, string>>();

        public string Text { get; set; }
        public string Caption { get; set; }

        public void AddButton(string caption, string value)
        {
            buttons.Add(new KeyValuePair<string, string>(caption, value));
        }

        public string Show()
        {
            // Stays null unless a button is clicked, for example when the user closes the dialog
            // with the title bar's close box.
            string result = null;
            using (Form dialog = new Form())
            {
                dialog.Text = Caption;
                dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                dialog.StartPosition = FormStartPosition.CenterScreen;
                dialog.MinimizeBox = dialog.MaximizeBox = dialog.ShowInTaskbar = false;
                Label message = new Label();
                message.Text = Text;
                message.AutoSize = true;
                message.Location = new Point(12, 12);
                FlowLayoutPanel row = new FlowLayoutPanel();
                row.AutoSize = true;
                row.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                foreach (KeyValuePair<string, string> button in buttons)
                {
                    Button control = new Button();
                    control.Text = button.Key;
                    string value = button.Value;
                    // Each handler captures its own value. Close ends ShowDialog, and result then
                    // holds that value after the form has been disposed.
                    control.Click += delegate { result = value; dialog.Close(); };
                    row.Controls.Add(control);
                }
                dialog.Controls.Add(message);
                dialog.Controls.Add(row);
                // Places the row 12 pixels below the label. For example, a label with Right 212, a
                // row with Right 180 and a row Bottom of 80 give a client size of 224 by 92.
                row.Location = new Point(12, message.Bottom + 12);
                dialog.ClientSize = new Size(Math.Max(message.Right, row.Right) + 12, row.Bottom + 12);
                // With no buttons there is no accept button, and only the close box can end the
                // dialog, which then returns null.
                if (row.Controls.Count > 0)
                    dialog.AcceptButton = (Button)row.Controls[0];
                dialog.ShowDialog();
            }
            return result;
        }

        public static DialogResult Show(string text)
        {
            return Show(text, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None, true);
        }

        public static DialogResult Show(string text, string caption, bool localize)
        {
            return Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, localize);
        }

        /// <summary>
        /// One button for each result that buttons names (OKCancel gives OK and Cancel); closing the
        /// dialog without one gives Cancel. The icon is not drawn.
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, bool localize)
        {
            MessageBoxCS box = new MessageBoxCS();
            // With localize false the text and caption are shown as given, but the button captions
            // below are still translated.
            box.Text = localize ? GUIIntercept.ApplyTranslation(text) : text;
            box.Caption = localize ? GUIIntercept.ApplyTranslation(caption) : caption;
            // Splits the enum name before each capital letter that is followed by a lowercase one,
            // except at the start, so OKCancel gives OK and Cancel and YesNoCancel gives Yes, No
            // and Cancel. Only the caption is translated, and the raw name is kept as the value so
            // that Enum.Parse can read it back.
            foreach (string name in Regex.Split(buttons.ToString(), "(?<=.)(?=[A-Z][a-z])"))
                box.AddButton(GUIIntercept.ApplyTranslation(name), name);
            string pressed = box.Show();
            // A dialog closed without a button gives Cancel, even when the only button is OK.
            // Every name produced by the split is also a DialogResult member, so the parse finds
            // it.
            return pressed == null ? DialogResult.Cancel : (DialogResult)Enum.Parse(typeof(DialogResult), pressed);
        }
    }

    /// <summary>
    /// Sets translated, titled tool tips through an UltraToolTipManager.
    /// </summary>
    public class UltraToolTipR2
    {
        private readonly UltraToolTipManager manager;

        public UltraToolTipR2(UltraToolTipManager manager)
        {
            this.manager = manager;
        }

        public void AddToolTip(Control control, string title, string text)
        {
            manager.SetToolTip(control, GUIIntercept.ApplyTranslation(title), GUIIntercept.ApplyTranslation(text));
        }
    }
}
