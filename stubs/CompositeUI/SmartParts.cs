// Stand-in for the Composite UI Application Block's smart parts and workspaces: the smart part info that
// titles a view, its provider, and TabWorkspace, a TabControl that shows each smart part in a tab.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.Practices.CompositeUI.SmartParts
{
    [AttributeUsage(AttributeTargets.Class)]
    public class SmartPartAttribute : Attribute
    {
    }

    public interface ISmartPartInfo
    {
        string Title { get; set; }
        string Description { get; set; }
    }

    public interface ISmartPartInfoProvider
    {
        ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType);
    }

    public interface IWorkspace
    {
        ReadOnlyCollection<object> SmartParts { get; }
        void Show(object smartPart);
        void Close(object smartPart);
    }

    public class SmartPartInfoProvider : Component, ISmartPartInfoProvider
    {
        private readonly List<ISmartPartInfo> items = new List<ISmartPartInfo>();

        public List<ISmartPartInfo> Items { get { return items; } }

        /// <summary>
        /// The first item of the given type, or null.
        /// </summary>
        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            return items.Find(smartPartInfoType.IsInstanceOfType);
        }
    }
}

namespace Microsoft.Practices.CompositeUI.WinForms
{
    using Microsoft.Practices.CompositeUI.SmartParts;

    public class TabSmartPartInfo : Component, ISmartPartInfo
    {
        public string Title { get; set; }
        public string Description { get; set; }
    }

    public class TabWorkspace : TabControl, IWorkspace
    {
        public ReadOnlyCollection<object> SmartParts
        {
            get { return TabPages.Cast<TabPage>().Select(page => (object)page.Controls[0]).ToList().AsReadOnly(); }
        }

        /// <summary>
        /// Adds a tab for the smart part, titled by its TabSmartPartInfo, unless it is shown already, and
        /// selects it.
        /// </summary>
        public void Show(object smartPart)
        {
            TabPage page = PageOf(smartPart);
            if (page == null)
            {
                ISmartPartInfoProvider provider = smartPart as ISmartPartInfoProvider;
                page = new TabPage(provider == null ? string.Empty : provider.GetSmartPartInfo(typeof(TabSmartPartInfo)).Title);
                Control control = (Control)smartPart;
                control.Dock = DockStyle.Fill;
                page.Controls.Add(control);
                TabPages.Add(page);
            }
            SelectedTab = page;
        }

        public void Close(object smartPart)
        {
            TabPage page = PageOf(smartPart);
            if (page == null)
                return;
            // The active control leaves the tab first: Mono's TabControl fails when it goes with the tab.
            Form form = FindForm();
            if (form != null && page.Contains(form.ActiveControl))
                form.ActiveControl = this;
            TabPages.Remove(page);
        }

        private TabPage PageOf(object smartPart)
        {
            return TabPages.Cast<TabPage>().FirstOrDefault(page => page.Controls.Contains(smartPart as Control));
        }
    }
}
