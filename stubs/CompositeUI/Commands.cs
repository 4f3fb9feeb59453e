// Stand-in for the Composite UI Application Block's commands: a Command keeps the handlers that
// [CommandHandler] methods were attached as, for whoever executes it.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.CompositeUI.Commands
{
    public class Command
    {
        private readonly List<EventHandler> handlers = new List<EventHandler>();

        public List<EventHandler> Handlers { get { return handlers; } }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class CommandHandlerAttribute : Attribute
    {
        public CommandHandlerAttribute(string commandName)
        {
            CommandName = commandName;
        }

        public string CommandName { get; private set; }
    }
}
