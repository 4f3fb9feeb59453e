using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GroupBatchShell;
using GroupBatchShell.Datastore;
using Infragistics.Win.UltraWinGrid;
using MassScheduling.GroupBatch;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Qualerex.CompositeUI.Common;
using Qualerex.MassScheduling.Common;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MassScheduling.GroupBatch.Tests
{
    /// <summary>
    /// Each test joins the module as the host example does, with a fresh datastore, and works it through
    /// its commands, buttons and grids; dialogs are answered from their own message loop.
    /// </summary>
    public class GroupBatchTests : IDisposable
    {
        private readonly Form shell = new Form();
        private readonly XmlGroupBatchData datastore = new XmlGroupBatchData(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "datastore.xml"));
        private readonly WorkItem root;
        private readonly List<string> said = new List<string>();
        private readonly List<string> commands = new List<string>();

        /// <summary>
        /// xUnit builds a new instance for every test, so each one gets its own shell, root work
        /// item and datastore. Tests run one at a time because they share Application.OpenForms and
        /// the message loop.
        /// </summary>
        public GroupBatchTests()
        {
            root = Program.Start(shell, datastore);
            // These handlers only note what the commands were asked to do.
            // DistributionCountsEveryIdOrNone clears them to see what a command with no handler
            // gives.
            root.Commands["OpenPdfPreviewCommand"].Handlers.Add((sender, e) => commands.Add("preview " + ((OpenPdfPreviewEventArgs)e).SPSId));
            root.Commands["DistributeMassReportsCommand"].Handlers.Add((sender, e) => commands.Add("mass " + string.Join(",", ((DistributeMassCallInLettersEventArgs)e).SPSIDs)));
            // Shown so the shell, and the views later placed in it, get their window handles as
            // they would in the host.
            shell.Show();
        }

        public void Dispose()
        {
            shell.Dispose();
        }

        private IWorkspace Workspace
        {
            get { return root.Workspaces[WorkspaceNames.PrimaryWorkspace]; }
        }

        private GroupBatchView Open(decimal screeningGroupId, string screeningGroupName)
        {
            Program.OpenScreeningGroup(root, screeningGroupId, screeningGroupName);
            // Pumps the messages queued while the group was opened before the workspace is read.
            Application.DoEvents();
            // Single throws when reopening a group leaves more than one tab.
            return (GroupBatchView)Workspace.SmartParts.Single();
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Runs act on the newest modal dialog once one is open, from within its message loop.
        /// </summary>
        private static Timer OnDialog(Action<Form> act)
        {
            // A WinForms timer ticks on the UI thread. While ShowDialog blocks the test, the
            // dialog's own message loop runs these ticks, so the timer must be started before the
            // dialog is opened.
            Timer timer = new Timer();
            timer.Interval = 20;
            timer.Tick += delegate
            {
                // The newest modal form is picked, so a message box over a details dialog is
                // answered before the dialog itself.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(form => form.Modal);
                if (dialog == null)
                    return;
                // Disposed before act runs, because act may open further dialogs, and those must
                // be left to their own timers.
                timer.Dispose();
                act(dialog);
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// Notes "caption: message" of the next message box and presses its first button.
        /// </summary>
        private Timer AnswerMessage()
        {
            return OnDialog(box =>
            {
                // A box with no caption is noted as ": message".
                said.Add(box.Text + ": " + box.Controls.OfType<Label>().Single().Text);
                ((Button)box.AcceptButton).PerformClick();
            });
        }

        /// <summary>
        /// Double-clicks the batch's row in the batch list, as a user does, and runs inDetails on the details
        /// dialog that opens.
        /// </summary>
        private void OpenDetails(GroupBatchView view, decimal batchKey, Action<GroupBatchDetails> inDetails)
        {
            UltraGrid grid = Find<UltraGrid>(view, "ugGroupBatch");
            UltraGridRow row = grid.Rows.Single(r => (decimal)r.Cells["MM_SCREEN_GROUP_BATCH_KEY"].Value == batchKey);
            // Closing the dialog ends its modal loop, so the double-click call below can return.
            OnDialog(details => { inDetails((GroupBatchDetails)details); details.Close(); });
            // The stub grid raises DoubleClickRow only from a real cell double-click. The view's
            // private handler is therefore called by name, so renaming it breaks these tests only
            // at run time.
            typeof(GroupBatchView).GetMethod("ugGroupBatch_DoubleClickRow", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { grid, new DoubleClickRowEventArgs(row) });
        }

        private static object BatchValue(GroupBatchView view, decimal batchKey, string column)
        {
            return view.Presenter.GroupBatchData.Single(b => (decimal)b["MM_SCREEN_GROUP_BATCH_KEY"] == batchKey)[column];
        }

        [Fact]
        public void OpeningAScreeningGroupShowsItsBatchListTab()
        {
            CustomCommandHelper.Execute(root.Commands["OpenScheduledGroupBatchCommand"], EventArgs.Empty);
            Assert.Empty(Workspace.SmartParts);

            GroupBatchView view = Open(1, "North");

            Assert.Equal("Screening Group Schedule Details:North", view.Title);
            Assert.Equal(3, Find<UltraGrid>(view, "ugGroupBatch").Rows.Count);
            Assert.All(view.Presenter.GroupBatchData, batch => Assert.NotEqual("", batch["Action Details"]));
        }

        [Fact]
        public void OpeningTheSameGroupAgainLeavesOneTabWithReloadedData()
        {
            GroupBatchView first = Open(1, "North");
            // Batch 11 starts with only 1101 distributed, so the count of 2 shows that the
            // reopened view read the datastore again.
            datastore.MarkDistributed(new[] { 1102m });

            GroupBatchView second = Open(1, "North");

            Assert.NotSame(first, second);
            Assert.Equal(2m, BatchValue(second, 11, "DISTRIBUTED_PATIENTS"));
        }

        [Fact]
        public void CloseButtonRemovesTheTab()
        {
            GroupBatchView view = Open(1, "North");

            Find<Button>(view, "btnClose").PerformClick();

            Assert.Empty(Workspace.SmartParts);
        }

        [Fact]
        public void BatchDetailsHoldItsPatientsUntickedWithDistributedYesOrNo()
        {
            GroupBatchView view = Open(1, "North");
            DataTable shown = null;
            GroupBatchDetails firstDialog = null;
            OpenDetails(view, 11, details => { firstDialog = details; shown = details.Presenter.GroupBatchDetailsData; });

            Assert.Equal("Batch Details for Batch No. 11", firstDialog.Text);
            Assert.Equal(new[] { 1101m, 1102m, 1103m, 1104m }, shown.AsEnumerable().Select(p => (decimal)p["SPS_ID"]));
            Assert.All(shown.AsEnumerable(), p => Assert.False((bool)p["Distribute"]));
            Assert.Equal(new[] { "Y", "N", "N", "N" }, shown.AsEnumerable().Select(p => (string)p["was_distributed"]));

            // The dialog of a batch is reused, with its patients read again.
            datastore.MarkDistributed(new[] { 1104m });
            GroupBatchDetails secondDialog = null;
            OpenDetails(view, 11, details => { secondDialog = details; shown = details.Presenter.GroupBatchDetailsData; });

            Assert.Same(firstDialog, secondDialog);
            Assert.Equal(new[] { "Y", "N", "N", "Y" }, shown.AsEnumerable().Select(p => (string)p["was_distributed"]));
        }

        [Fact]
        public void DistributingTickedPatientsTakesTheSinglePathForOneTheListPathForSeveralAndPromptsForNone()
        {
            GroupBatchView view = Open(1, "North");
            OpenDetails(view, 11, details =>
            {
                DataTable patients = details.Presenter.GroupBatchDetailsData;
                Button distribute = Find<Button>(details, "btnPrint");
                // Each click blocks in its message box, so the answer is armed before the click.
                // With nothing ticked the user is prompted; one tick takes the preview path, two
                // take the mass path.
                AnswerMessage();
                distribute.PerformClick();
                patients.Rows[1]["Distribute"] = true;
                AnswerMessage();
                distribute.PerformClick();
                patients.Rows[1]["Distribute"] = false;
                patients.Rows[2]["Distribute"] = patients.Rows[3]["Distribute"] = true;
                AnswerMessage();
                distribute.PerformClick();
            });

            Assert.Equal(new[] { "preview 1102", "mass 1103,1104" }, commands);
            Assert.Equal(new[]
            {
                ": Please choose at least one patient to distribute",
                "Distribution Notification: 1 invitation letter was sent to the Distribution process.",
                "Distribution Notification: 2 invitation letters were sent to the Distribution process."
            }, said);
            // 1101 was already distributed, and 1102, 1103 and 1104 were sent, which makes 4.
            Assert.Equal(4m, BatchValue(view, 11, "DISTRIBUTED_PATIENTS"));
        }

        [Fact]
        public void DistributingABatchHandsItsSpsIdsOnAndReportsTheCount()
        {
            GroupBatchView view = Open(1, "North");
            DataGridView cells = Find<UltraGrid>(view, "ugGroupBatch").Controls.OfType<DataGridView>().Single();
            Button distribute = Find<Button>(view, "btnPrintLetters");

            // Row 1 holds batch 12, the single-patient batch; row 0 holds batch 11. Placing the
            // current cell makes the row the grid's ActiveRow.
            foreach (int row in new[] { 1, 0 })
            {
                cells.CurrentCell = cells.Rows[row].Cells["Action Details"];
                AnswerMessage();
                distribute.PerformClick();
            }

            Assert.Equal(new[] { "preview 1201", "mass 1101,1102,1103,1104" }, commands);
            Assert.Equal(new[]
            {
                "Distribution Notification: 1 invitation letter was sent to the Distribution process.",
                "Distribution Notification: 4 invitation letters were sent to the Distribution process."
            }, said);
            Assert.Equal(1m, BatchValue(view, 12, "DISTRIBUTED_PATIENTS"));
        }

        [Fact]
        public void ActionDetailsSummariseMAndSBatchesAndLeaveOtherActionsEmpty()
        {
            GroupBatchWorkItem workItem = (GroupBatchWorkItem)Open(1, "North").ParentWorkItem;

            var summaries = workItem.CreateGroupBatchTable(1).Concat(workItem.CreateGroupBatchTable(2)).ToDictionary(b => (decimal)b["MM_SCREEN_GROUP_BATCH_KEY"], b => b["Action Details"]);

            // Batch 11 has 4 patients, of whom only 1101 is already distributed. Batch 22 has
            // another action, so its details stay empty.
            Assert.Equal(string.Format("Selected schedule: 4 patients from {0} to {1}, Total Distributed 1/4 Letters", new DateTime(2026, 3, 16).ToShortDateString(), new DateTime(2026, 3, 18).ToShortDateString()), summaries[11]);
            Assert.Equal(string.Format("Single schedule: 1 patient on {0}, Total Distributed 0/1 Letter", new DateTime(2026, 3, 19).ToShortDateString()), summaries[12]);
            Assert.Equal("", summaries[22]);
        }

        [Fact]
        public void DistributionCountsEveryIdOrNone()
        {
            GroupBatchWorkItem workItem = (GroupBatchWorkItem)Open(1, "North").ParentWorkItem;
            List<decimal> batch13 = new List<decimal> { 1301, 1302, 1303 };

            Assert.Equal(3, workItem.Distribute(batch13));
            // With no handler left, the same ids give a count of 0.
            root.Commands["DistributeMassReportsCommand"].Handlers.Clear();
            root.Commands["OpenPdfPreviewCommand"].Handlers.Clear();
            Assert.Equal(0, workItem.Distribute(batch13));
            Assert.Equal(0, workItem.DistributeSingle(1201));
        }

        [Fact]
        public void NotificationIsSilentForNoneSingularForOneAndCountedForMore()
        {
            GroupBatchView view = Open(1, "North");

            // No box opens for a count of zero, so the timer is disposed at once. Left running, it
            // would also catch the next box and note it twice.
            using (AnswerMessage())
                view.Presenter.notifyUserUponDistribution(0);
            foreach (int count in new[] { 1, 3 })
            {
                AnswerMessage();
                view.Presenter.notifyUserUponDistribution(count);
            }

            Assert.Equal(new[]
            {
                "Distribution Notification: 1 invitation letter was sent to the Distribution process.",
                "Distribution Notification: 3 invitation letters were sent to the Distribution process."
            }, said);
        }
    }
}
