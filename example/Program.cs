using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GroupBatchShell.Datastore;
using MassScheduling.GroupBatch;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.WinForms;
using Qualerex.CompositeUI.Common;
using Qualerex.MassScheduling.Common;
using Qualerex.MassScheduling.Services.Interface;

namespace GroupBatchShell
{
    /// <summary>
    /// Does the shell's part and no more: a root work item with the datastore as the IGroupBatchData
    /// service, a tab workspace as the primary workspace and the letter module; then the module is loaded
    /// and a screening group opened, as the client's screening group list does.
    /// </summary>
    public static class Program
    {
        public static WorkItem Start(Form shell, IGroupBatchData datastore)
        {
            WorkItem root = new WorkItem();
            root.Services.Add<IGroupBatchData>(datastore);
            TabWorkspace workspace = new TabWorkspace();
            workspace.Dock = DockStyle.Fill;
            shell.Controls.Add(workspace);
            root.Workspaces.Add(workspace, WorkspaceNames.PrimaryWorkspace);
            root.Items.AddNew<LetterModule>("LetterModule");
            root.Items.AddNew<GroupBatchModuleInit>("GroupBatchModuleInit").Load();
            return root;
        }

        public static void OpenScreeningGroup(WorkItem root, decimal screeningGroupId, string screeningGroupName)
        {
            ScreeningGroupEventArgs args = new ScreeningGroupEventArgs();
            args.ScreeningGroupId = screeningGroupId;
            args.ScreeningGroupName = screeningGroupName;
            CustomCommandHelper.Execute(root.Commands["OpenScheduledGroupBatchCommand"], args);
        }

        /// <summary>
        /// Arguments: the screening group key and name, e.g. 1 "North".
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            Form shell = new Form();
            shell.Text = "Scheduling";
            shell.Size = new Size(1100, 450);
            WorkItem root = Start(shell, new XmlGroupBatchData(Path.Combine(Application.StartupPath, "datastore.xml")));
            OpenScreeningGroup(root, decimal.Parse(args[0]), args[1]);
            Application.Run(shell);
        }
    }
}
