using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.Commands;

namespace Qualerex.CompositeUI.Common
{
    /// <summary>
    /// What a screen offers its presenter to tell the user something.
    /// </summary>
    public interface IUserNotification
    {
        void UserNotification(string body);
        void UserNotification(string title, string body);
        DialogResult UserNotification(string title, string body, MessageBoxButtons buttons, MessageBoxIcon icon, bool localize);
        string UserNotification(string title, string message, string[] buttonsCaptions, string[] buttonsValues);
    }

    public static class WorkspaceNames
    {
        public const string PrimaryWorkspace = "PrimaryWorkspace";
    }

    public static class CustomCommandHelper
    {
        /// <summary>
        /// Runs each handler of the command with these event args, so that what a handler sets on them can
        /// be read back by the caller.
        /// </summary>
        public static void Execute(Command command, EventArgs e)
        {
            foreach (EventHandler handler in command.Handlers.ToArray())
                handler(command, e);
        }
    }
}
