/*
 * A CAB controller that holds the batch and batch-detail tables shared with views, and forwards
 * form closing, detail-view creation and letter distribution to its GroupBatchWorkItem. Each
 * action first casts WorkItem to GroupBatchWorkItem and, if the cast fails, logs at debug level
 * and returns without doing anything. The three distribution methods pass the count returned by
 * the work item to notifyUserUponDistribution, which reports it through View.
 */
using System.Collections.Generic;
using Qualerex.CompositeUI.Common;
using Velneto.RISr2.Datastore.WebReference;
using System.Data;
using Velneto.RISr2.r2Common.ControlIntercept;

namespace MassScheduling.GroupBatch
{
    public class GroupBatchPresenter : Microsoft.Practices.CompositeUI.Controller
    {
        /// <summary>
        /// Typed batch table, refreshed by ReloadBatch.
        /// </summary>
        public MammoGroupBatch.MM_SCREEN_GROUP_BATCHDataTable GroupBatchData { get; set; }
        /// <summary>
        /// Read by GroupBatchDetails when it binds its grid, so it must be set before that form
        /// loads.
        /// </summary>
        public DataTable GroupBatchDetailsData { get; set; }
        public ApplicationUser AppUserLookup { get; set; }
        /// <summary>
        /// Target for distribution messages; must be assigned before any distribution result is
        /// reported.
        /// </summary>
        public IUserNotification View { get; set; }

        public void CloseForm(string formID)
        {
            if (GroupBatchWorkItem.Logger.IsDebugEnabled)
                GroupBatchWorkItem.Logger.Debug(string.Format("GroupBatchPresenter_CloseForm with formID = {0}", formID));
            // An "as" cast is used so that a controller in some other work item ends the call
            // quietly instead of throwing.
            GroupBatchWorkItem gbWI = WorkItem as GroupBatchWorkItem;
            if (gbWI == null)
            {
                if (GroupBatchWorkItem.Logger.IsDebugEnabled)
                    GroupBatchWorkItem.Logger.Debug(string.Format("GroupBatchPresenter_CloseForm gbWI is NULL!"));
                return;
            }
            gbWI.CloseForm(formID);
        }

        public void CreateDetailedBatchScreen(decimal screenGrpBatchKey)
        {
            if (GroupBatchWorkItem.Logger.IsDebugEnabled)
                GroupBatchWorkItem.Logger.Debug(string.Format("GroupBatchPresenter_CreateDetailedBatchScreen with screenGrpBatchKey = {0}", screenGrpBatchKey));
            
            GroupBatchWorkItem gbWI = WorkItem as GroupBatchWorkItem;
            if (gbWI == null)
            {
                if (GroupBatchWorkItem.Logger.IsDebugEnabled)
                    GroupBatchWorkItem.Logger.Debug(string.Format("GroupBatchPresenter_CloseForm gbWI is NULL!"));
                return;
            }
            gbWI.CreateDetailedBatchView(screenGrpBatchKey);

        }

        public void DistributeBatch(decimal batchKey)
        {
            if (GroupBatchWorkItem.Logger.IsDebugEnabled)
                GroupBatchWorkItem.Logger.Debug("GroupBatchPresenter_DistributeBatch");
            GroupBatchWorkItem gbWI = WorkItem as GroupBatchWorkItem;
            if (gbWI == null)
            {
                if (GroupBatchWorkItem.Logger.IsDebugEnabled)
                    GroupBatchWorkItem.Logger.Debug(string.Format("GroupBatchPresenter_CloseForm gbWI is NULL!"));
                return;
            }
            // The work item returns how many letters it sent, which decides the message shown.
            notifyUserUponDistribution(gbWI.DistributeBatch(batchKey));
        }

        public void Distribute(List<decimal> spss)
        {
            if (GroupBatchWorkItem.Logger.IsDebugEnabled)
                GroupBatchWorkItem.Logger.Debug("GroupBatchPresenter_DistributeBatch");
            GroupBatchWorkItem gbWI = WorkItem as GroupBatchWorkItem;
            if (gbWI == null)
            {
                if (GroupBatchWorkItem.Logger.IsDebugEnabled)
                    GroupBatchWorkItem.Logger.Debug(string.Format("GroupBatchPresenter_CloseForm gbWI is NULL!"));
                return;
            }
            // The whole list of SPS_ID values chosen in the details grid goes to the work item in
            // one call.
            notifyUserUponDistribution(gbWI.Distribute(spss));
        }

        public void DistributeSingle(decimal spsId)
        {
            if (GroupBatchWorkItem.Logger.IsDebugEnabled)
                GroupBatchWorkItem.Logger.Debug(string.Format("GroupBatchPresenter_DistributeSingle with sps_id :{0}",spsId.ToString()));
            GroupBatchWorkItem gbWI = WorkItem as GroupBatchWorkItem;
            if (gbWI == null)
            {
                if (GroupBatchWorkItem.Logger.IsDebugEnabled)
                    GroupBatchWorkItem.Logger.Debug(string.Format("GroupBatchPresenter_CloseForm gbWI is NULL!"));
                return;
            }
            notifyUserUponDistribution(gbWI.DistributeSingle(spsId));
        }

        /// <summary>
        /// Replaces GroupBatchData with a table built by the work item for the given key.
        /// </summary>
        public void ReloadBatch(decimal sgkey)
        {
            GroupBatchWorkItem gbWI = WorkItem as GroupBatchWorkItem;
            GroupBatchData = gbWI.CreateGroupBatchTable(sgkey);
        }

        /// <summary>
        /// For example, 3 shows "3 invitation letters were sent…", 1 shows the singular sentence,
        /// and 0 or a negative count shows nothing. Both texts go through translation before
        /// display.
        /// </summary>
        public void notifyUserUponDistribution(int num_distributed)
        {
            if (num_distributed > 1)
            {
                View.UserNotification(GUIIntercept.ApplyTranslation("Distribution Notification"), string.Format(GUIIntercept.ApplyTranslation("{0} invitation letters were sent to the Distribution process."), num_distributed.ToString()));
            }
            else if (num_distributed == 1)
            {
                View.UserNotification(GUIIntercept.ApplyTranslation("Distribution Notification"), GUIIntercept.ApplyTranslation("1 invitation letter was sent to the Distribution process."));
            }
        }
    }
}
