/*
 * Opens tabbed views of a screening group's schedule batches, shows a modal detail dialog per
 * batch, and sends letters for the patients in a batch. Batch data comes from the injected
 * DataBuilder service, so it must be set before any view, reload or distribute method runs. Group
 * views are stored in Items under a key made of the translated view name plus the group name.
 * Reopening a group closes and removes the existing view, then builds a fresh one, which is how
 * its data is refreshed. Distribution is handed to commands on the root work item, with one-row
 * batches taking the single preview path.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Collections;

using Qualerex.MassScheduling.Common;
using Qualerex.CompositeUI.Common;

using Qualerex.MassScheduling.Services.Interface;

using System.Linq;

using Velneto.RISr2.Datastore.WebReference;


namespace MassScheduling.GroupBatch
{
    public class GroupBatchWorkItem : CustomRootMassSchedulingWorkItem
    {
        public static readonly log4net.ILog Logger = Velneto.RISr2.Lib.LogWriter.LogManager.GetCachedLogger("Vue RIS");
        /// <summary>
        /// Used as the prefix of both the tab title and the Items key. CreateGroupBatchView and
        /// Action_OpenScheduledGroupScreen must build the same string, or the lookup misses and a
        /// second view is added.
        /// </summary>
        private const String viewName = "Screening Group Schedule Details:";
        private IGroupBatchData mDataBuilder;
        /// <summary>
        /// GroupBatch service object.
        /// </summary>
        [ServiceDependency]
        public IGroupBatchData DataBuilder
        {
            get
            {
                return this.mDataBuilder;
            }
            set
            {
                this.mDataBuilder = value;
            }
        }


        protected override void OnRunStarted()
        {
            if (Logger.IsDebugEnabled) Logger.Debug(String.Format("GroupBatchWorkItem_RunStarted"));
            base.OnRunStarted();
        }

        /// <summary>
        /// Create a new group batch view for a screening group
        /// </summary>
        public GroupBatchView CreateGroupBatchView(decimal sgkey, String sgName)
        {
            if (Logger.IsDebugEnabled) Logger.Debug(String.Format("GroupBatchWorkItem_CreateGroupBatchView with Screen_Group_Key = {0} and SCREEN_GROUP_NAME = {1}", sgkey, sgName));
            // The group name follows the translated prefix with no separator, so "North" gives
            // "Screening Group Schedule Details:North" when translation leaves the text unchanged.
            String title = Velneto.RISr2.r2Common.ControlIntercept.GUIIntercept.ApplyTranslation(viewName) + sgName;
            // The title doubles as the Items ID, so a view with the same title must be removed
            // before this call.
            GroupBatchView view = this.Items.AddNew<GroupBatchView>(title);
            view.ScreenGroupKey = sgkey;
            ISmartPartInfo sp = view.GetSmartPartInfo(typeof(TabSmartPartInfo));
            sp.Title = title;
            if (Logger.IsDebugEnabled) Logger.Debug(String.Format("GroupBatchWorkItem_CreateGroupBatchView title = {0}", title));
            // The presenter is handed the table and lookup data before its View is set.
            view.Presenter.GroupBatchData = this.CreateGroupBatchTable(sgkey);
            view.Presenter.AppUserLookup = this.DataBuilder.GetAppUserLookup();
            view.Presenter.View = view;
            return view;
        }

        /// <summary>
        /// Fetches the group's batch dataset, adds an untyped "Action Details" column and fills it
        /// with a readable summary per row, built from the row's ACTION code.
        /// </summary>
        public MammoGroupBatch.MM_SCREEN_GROUP_BATCHDataTable CreateGroupBatchTable(decimal sgkey)
        {
			if (Logger.IsDebugEnabled) Logger.Debug(String.Format("GroupBatchWorkItem_CreateGroupBatchTable"));
            MammoGroupBatch groupBatchData = this.DataBuilder.GetMammoGroupBatchData(sgkey);
            groupBatchData.MM_SCREEN_GROUP_BATCH.Columns.Add("Action Details");
            foreach (MammoGroupBatch.MM_SCREEN_GROUP_BATCHRow mm in groupBatchData.MM_SCREEN_GROUP_BATCH)
            {
                string sActionDescription = string.Empty;

                // Only "M" and "S" produce text; any other code leaves the column as an empty
                // string.
                switch (mm.ACTION)
                {

                    case "M":
                        // For example, 20 patients scheduled with 5 letters distributed ends in
                        // "Total Distributed 5/20 Letters". The first and last scheduled dates
                        // bound the range.
                        sActionDescription = string.Format("Selected schedule: {0} patients from {1} to {2}, Total Distributed {3}/{4} Letters", mm.NUMBER_OF_PATIENTS_SCHEDULED, mm.MIN_GROUP_SCHEDULED_DATE.ToShortDateString(), mm.MAX_GROUP_SCHEDULED_DATE.ToShortDateString(), mm.DISTRIBUTED_PATIENTS.ToString(), mm.NUMBER_OF_PATIENTS_SCHEDULED.ToString());
                        break;
                    case "S":
                        // A single schedule reports only the latest scheduled date as the
                        // patient's date.
                        sActionDescription = string.Format("Single schedule: 1 patient on {0}, Total Distributed {1}/{2} Letter", mm.MAX_GROUP_SCHEDULED_DATE.ToShortDateString(), mm.DISTRIBUTED_PATIENTS.ToString(), mm.NUMBER_OF_PATIENTS_SCHEDULED.ToString());
                        break;

                }
                mm["Action Details"] = sActionDescription;

            }
            // The full table dump runs only at debug level, since it walks every cell.
            if (Logger.IsDebugEnabled)  LogMammoGroupBatchData(groupBatchData.MM_SCREEN_GROUP_BATCH);

            return groupBatchData.MM_SCREEN_GROUP_BATCH;
        }


        /// <summary>
        /// Logs one line of column names, then one line per row in which every value is followed by
        /// a comma, including the last.
        /// </summary>
        private static void LogMammoGroupBatchData(MammoGroupBatch.MM_SCREEN_GROUP_BATCHDataTable mgbDT)
        {
            StringBuilder order = new StringBuilder();
            foreach (DataColumn column in mgbDT.Columns)
            {
                order.Append(column.ColumnName + "  ");
            }
            Logger.Debug(String.Format("GroupBatchWorkItem_CreateGroupBatchView MM_SCREEN_GROUP_BATCH.Columns : {0}", order));
            Logger.Debug(String.Format("GroupBatchWorkItem_CreateGroupBatchView MM_SCREEN_GROUP_BATCH.data : ")); 
            StringBuilder sb = new StringBuilder();

            foreach (DataRow r in mgbDT.Rows)
            {
                foreach (DataColumn c in mgbDT.Columns)
                {
                    sb.Append(r[c] + ",");
                }

                    sb.AppendLine();
            }
            Logger.Debug(sb);

        }

        public void CloseForm(string smartPartID)
        {
            if (Logger.IsDebugEnabled) Logger.Debug(String.Format("GroupBatchWorkItem_CloseForm with smartPartID = {0} ", smartPartID));
            // Relies on the Items ID matching the title that CreateGroupBatchView used.
            GroupBatchView gbView = this.Items.Get<GroupBatchView>(smartPartID);
            this.Workspaces[WorkspaceNames.PrimaryWorkspace].Close(gbView);
        }

        [CommandHandler("OpenScheduledGroupBatchCommand")]
        public void Action_OpenScheduledGroupScreen(object sender, EventArgs e)
        {
            if (Logger.IsDebugEnabled) Logger.Debug(String.Format("GroupBatchWorkItem_Action_OpenScheduledGroupScreen"));
            // The command can be fired with arguments of another type, and then nothing happens.
            ScreeningGroupEventArgs sgEventArgs = e as ScreeningGroupEventArgs;
            if (sgEventArgs == null)
            {
                if (Logger.IsDebugEnabled) Logger.Debug(String.Format("GroupBatchWorkItem_Action_OpenScheduledGroupScreen sgEventArgs is null!!"));
                return;
            }
            if (Logger.IsDebugEnabled) Logger.Debug(String.Format("GroupBatchWorkItem_Action_OpenScheduledGroupScreen trying to get viewName = {0} and sgEventArgs.ScreeningGroupName = {1}", viewName, sgEventArgs.ScreeningGroupName));
            GroupBatchView gbView = this.Items.Get<GroupBatchView>(Velneto.RISr2.r2Common.ControlIntercept.GUIIntercept.ApplyTranslation(viewName) + sgEventArgs.ScreeningGroupName);
            if (gbView == null) // first Time open this schedule group view withe screen group key
            {
                if (Logger.IsDebugEnabled) Logger.Debug(String.Format("GroupBatchWorkItem_Action_OpenScheduledGroupScreen gbView is null! Creating a new View with Screen_Group_Key = {0} and Screen_Group_name = {1}", sgEventArgs.ScreeningGroupId, sgEventArgs.ScreeningGroupName));
                gbView = CreateGroupBatchView(sgEventArgs.ScreeningGroupId, sgEventArgs.ScreeningGroupName);
            }
            else // refrash data again....
            {
                // Any open tab in the primary workspace whose title matches the stored view is
                // closed before the view is rebuilt.
                for (int i = 0; i < this.Workspaces[WorkspaceNames.PrimaryWorkspace].SmartParts.Count; i++)
                {
                    if (this.Workspaces[WorkspaceNames.PrimaryWorkspace].SmartParts[i] is GroupBatchView)
                    {
                        GroupBatchView tempview = (GroupBatchView)this.Workspaces[WorkspaceNames.PrimaryWorkspace].SmartParts[i];
                        if (tempview.Title == gbView.Title)
                        {
                            // The title is passed as the smart part ID because views are
                            // registered in Items under their title.
                            CloseForm(tempview.Title);
                        }
                    }

                }

                // Removing the old view frees its ID, so the AddNew inside CreateGroupBatchView
                // can reuse the same title.
                this.Items.Remove(gbView);
                gbView = CreateGroupBatchView(sgEventArgs.ScreeningGroupId, sgEventArgs.ScreeningGroupName);

            }

            Workspaces[WorkspaceNames.PrimaryWorkspace].Show(gbView);

        }



        /// <summary>
        /// Reuses the detail dialog for a batch if one already exists under its title. Otherwise it
        /// creates one and sets its tab and window titles. Either way it reloads the data and shows
        /// the dialog modally, so this call blocks until the dialog closes.
        /// </summary>
        public void CreateDetailedBatchView(decimal screenGrpBatchKey)
        {
            if (Logger.IsDebugEnabled) Logger.Debug(String.Format("GroupBatchWorkItem_CreateDetailedBatchView with screenGrpBatchKey = {0}", screenGrpBatchKey));

            // The translated template receives the key, so batch 42 gives "Batch Details for Batch
            // No. 42" when the template is unchanged.
            String title = string.Format(Velneto.RISr2.r2Common.ControlIntercept.GUIIntercept.ApplyTranslation("Batch Details for Batch No. {0}"), screenGrpBatchKey);
            if (Logger.IsDebugEnabled) Logger.Debug(String.Format("GroupBatchWorkItem_CreateDetailedBatchView title = {0}", title));
            GroupBatchDetails gbd = this.Items.Get<GroupBatchDetails>(title);
            if (gbd == null)
            {
                if (Logger.IsDebugEnabled) Logger.Debug(String.Format("GroupBatchWorkItem_CreateDetailedBatchView GroupBatchDetails view is null! going to create a new one"));
                gbd = this.Items.AddNew<GroupBatchDetails>(title);
                ISmartPartInfo sp = gbd.GetSmartPartInfo(typeof(TabSmartPartInfo));
                sp.Title = title;
                gbd.Text = title;

            }
            // These are assigned on every call, so a reused dialog also gets the current key and
            // fresh data.
            gbd.Presenter.View = gbd;
            gbd.ScreenGroupBatchKey = screenGrpBatchKey; 
            gbd.Presenter.GroupBatchDetailsData = this.ReloadBatchDetailData(gbd.ScreenGroupBatchKey);
            
            gbd.ShowDialog();
        }

        /// <summary>
        /// Fetches the detail rows, adds a Boolean "Distribute" column set to false, and normalises
        /// "was_distributed" to "Y" or "N". Any value other than exactly "Y", including lower-case
        /// "y" or DBNull, becomes "N". The fetched table must already contain a "was_distributed"
        /// column.
        /// </summary>
        public DataTable ReloadBatchDetailData(decimal screenGrpBatchKey)
        {
            // request the batch detail info from the web methods
            DataTable returnBatchdetails = this.DataBuilder.GetGroupBatchDetails(screenGrpBatchKey);

            // add distribute checkbox
            returnBatchdetails.Columns.Add("Distribute" , typeof(Boolean));
            foreach (DataRow drow in returnBatchdetails.Rows)
            {
                drow["Distribute"] = false;
                drow["was_distributed"] = (drow["was_distributed"].ToString() == "Y" ? "Y" : "N");
            }
            return returnBatchdetails;
        }

        /// <summary>
        /// Returns 1 when the preview command's handler has set Distributed on this same arguments
        /// object, and 0 otherwise. The group type key is taken from the base work item.
        /// </summary>
        public int DistributeSingle(decimal spsId)
        {
            //Distribute a single SPS
            OpenPdfPreviewEventArgs pdfEventArgs = new OpenPdfPreviewEventArgs();
            pdfEventArgs.SPSId = spsId;
            pdfEventArgs.SGTypeKey = this.ScreeningGroupTypeKey;

            CustomCommandHelper.Execute(this.Parent.RootWorkItem.Commands["OpenPdfPreviewCommand"], pdfEventArgs);
            if (pdfEventArgs.Distributed)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// All or nothing: the result is the full list count when the mass command reports success,
        /// and 0 otherwise. The flags ask for a batch run that shows its form and does not
        /// regenerate letters.
        /// </summary>
        public int Distribute(List<decimal> spss)
        {
             //Distribute a list of SPS

            DistributeMassCallInLettersEventArgs callInLettersEventArgs = new DistributeMassCallInLettersEventArgs();
            callInLettersEventArgs.SGTypeKey = this.ScreeningGroupTypeKey;
            callInLettersEventArgs.SPSIDs =spss.ToArray();
            callInLettersEventArgs.isBatch = true;
            callInLettersEventArgs.showForm = true;
            callInLettersEventArgs.reGenerate = false;
            CustomCommandHelper.Execute(this.Parent.RootWorkItem.Commands["DistributeMassReportsCommand"], callInLettersEventArgs);
            if (callInLettersEventArgs.Distributed)
            {
                return spss.Count;
            }
            return 0;
        }

        /// <summary>
        /// Fetches the batch rows again, not the table shown in the dialog, so the Distribute
        /// checkbox is not consulted. Each row's SPS_ID must hold a decimal for the cast to
        /// succeed.
        /// </summary>
        public int DistributeBatch(decimal batchKey)
        {
            DataTable batchData = this.DataBuilder.GetGroupBatchDetails(batchKey);

            List<decimal> spss= (from dr in batchData.Rows.Cast<DataRow>() select (decimal)dr["SPS_ID"]).ToList();
            // One row takes the single preview path. An empty batch goes to Distribute with an
            // empty array, and its result is 0 either way.
            if (spss.Count == 1)
            {
                return DistributeSingle(spss[0]);
            }

            return Distribute(spss);
            
        }

    }
}
