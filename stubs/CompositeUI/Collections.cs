// Stand-in for the Composite UI Application Block's collections of a WorkItem (items, child work items,
// workspaces, commands and services), with only the members the module and its host call.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Microsoft.Practices.CompositeUI.Collections
{
    public class ManagedObjectCollection
    {
        private readonly Dictionary<string, object> items = new Dictionary<string, object>();
        private readonly WorkItem workItem;

        internal ManagedObjectCollection(WorkItem workItem)
        {
            this.workItem = workItem;
        }

        /// <summary>
        /// Builds a new T and keeps it under id; an id already in use throws.
        /// </summary>
        public T AddNew<T>(string id) where T : new()
        {
            T item = new T();
            items.Add(id, item);
            workItem.BuildUp(item);
            return item;
        }

        /// <summary>
        /// The item kept under id, or null when there is none of that type.
        /// </summary>
        public T Get<T>(string id) where T : class
        {
            object item;
            items.TryGetValue(id, out item);
            return item as T;
        }

        public void Remove(object item)
        {
            foreach (string id in items.Where(pair => pair.Value == item).Select(pair => pair.Key).ToList())
                items.Remove(id);
        }
    }

    public class WorkItemCollection
    {
        private readonly WorkItem parent;

        internal WorkItemCollection(WorkItem parent)
        {
            this.parent = parent;
        }

        public T AddNew<T>() where T : WorkItem, new()
        {
            T child = new T();
            child.Parent = parent;
            child.BuildUp(child);
            return child;
        }
    }

    public class WorkspaceCollection
    {
        private readonly Dictionary<string, IWorkspace> workspaces = new Dictionary<string, IWorkspace>();
        private readonly WorkItem workItem;

        internal WorkspaceCollection(WorkItem workItem)
        {
            this.workItem = workItem;
        }

        /// <summary>
        /// The workspace added under name to this work item or, failing that, to one of its parents.
        /// </summary>
        public IWorkspace this[string name]
        {
            get
            {
                IWorkspace workspace;
                if (workspaces.TryGetValue(name, out workspace) || workItem.Parent == null)
                    return workspace;
                return workItem.Parent.Workspaces[name];
            }
        }

        public void Add(IWorkspace workspace, string name)
        {
            workspaces.Add(name, workspace);
        }
    }

    public class CommandCollection
    {
        private readonly Dictionary<string, Command> commands = new Dictionary<string, Command>();

        /// <summary>
        /// The command of that name, made on first use.
        /// </summary>
        public Command this[string name]
        {
            get
            {
                Command command;
                if (!commands.TryGetValue(name, out command))
                    commands.Add(name, command = new Command());
                return command;
            }
        }
    }
}

namespace Microsoft.Practices.CompositeUI.Services
{
    public class ServiceCollection
    {
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();
        private readonly WorkItem workItem;

        internal ServiceCollection(WorkItem workItem)
        {
            this.workItem = workItem;
        }

        public void Add<TService>(TService service)
        {
            services.Add(typeof(TService), service);
        }

        /// <summary>
        /// The service added under that type to this work item or one of its parents, or null.
        /// </summary>
        public object Get(Type serviceType)
        {
            object service;
            if (services.TryGetValue(serviceType, out service) || workItem.Parent == null)
                return service;
            return workItem.Parent.Services.Get(serviceType);
        }
    }
}
