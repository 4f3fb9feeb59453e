// Stand-in for the Composite UI Application Block (CAB): WorkItem, ModuleInit, Controller and
// ServiceDependencyAttribute, with the ObjectBuilder work that AddNew does, written from what the module and
// its host call. Items and work items are built here: [CreateNew] properties get a new built object,
// [ServiceDependency] properties the work item or a service found through the parents, and
// [CommandHandler] methods are attached to their command.
using System;
using System.Reflection;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.ObjectBuilder;

namespace Microsoft.Practices.CompositeUI
{
    public class WorkItem
    {
        private readonly CommandCollection commands = new CommandCollection();

        public WorkItem()
        {
            Items = new ManagedObjectCollection(this);
            WorkItems = new WorkItemCollection(this);
            Workspaces = new WorkspaceCollection(this);
            Services = new ServiceCollection(this);
        }

        public WorkItem Parent { get; internal set; }
        public WorkItem RootWorkItem { get { return Parent == null ? this : Parent.RootWorkItem; } }
        public ManagedObjectCollection Items { get; private set; }
        public WorkItemCollection WorkItems { get; private set; }
        public WorkspaceCollection Workspaces { get; private set; }
        public ServiceCollection Services { get; private set; }

        /// <summary>
        /// One set of commands for the whole tree, kept by the root.
        /// </summary>
        public CommandCollection Commands { get { return RootWorkItem.commands; } }

        public void Run()
        {
            OnRunStarted();
        }

        protected virtual void OnRunStarted()
        {
        }

        internal object BuildUp(object item)
        {
            foreach (PropertyInfo property in item.GetType().GetProperties())
            {
                if (property.IsDefined(typeof(CreateNewAttribute), true))
                    property.SetValue(item, BuildUp(Activator.CreateInstance(property.PropertyType)), null);
                else if (property.IsDefined(typeof(ServiceDependencyAttribute), true))
                    property.SetValue(item, property.PropertyType.IsInstanceOfType(this) ? this : Services.Get(property.PropertyType), null);
            }
            foreach (MethodInfo method in item.GetType().GetMethods())
            {
                foreach (CommandHandlerAttribute handler in method.GetCustomAttributes(typeof(CommandHandlerAttribute), true))
                    Commands[handler.CommandName].Handlers.Add((EventHandler)Delegate.CreateDelegate(typeof(EventHandler), item, method));
            }
            return item;
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class ServiceDependencyAttribute : Attribute
    {
    }

    public class ModuleInit
    {
        public virtual void Load()
        {
        }
    }

    public class Controller
    {
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }
    }
}

namespace Microsoft.Practices.ObjectBuilder
{
    [AttributeUsage(AttributeTargets.Property)]
    public class CreateNewAttribute : Attribute
    {
    }
}
