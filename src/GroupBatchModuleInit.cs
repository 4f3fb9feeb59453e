/*
 * Module entry point that, when loaded, creates a GroupBatchWorkItem under the parent work item
 * and runs it.
 */
using Microsoft.Practices.CompositeUI;

namespace MassScheduling.GroupBatch
{
    public class GroupBatchModuleInit : ModuleInit
    {
         private WorkItem parentWorkItem;
         /// <summary>
         /// Injected by CAB before Load runs, which relies on it being set.
         /// </summary>
         [ServiceDependency]
         public WorkItem ParentWorkItem
        {
            set 
            {
                this.parentWorkItem = value;
            }
        }


         public override void Load()
         {
             if (GroupBatchWorkItem.Logger.IsDebugEnabled)
                 GroupBatchWorkItem.Logger.Debug(string.Format("GroupBatchModuleInit_Init"));
             base.Load();
             // AddNew builds the child work item and registers it in the parent's collection
             // before Run starts it.
             GroupBatchWorkItem wi = parentWorkItem.WorkItems.AddNew<GroupBatchWorkItem>();
             wi.Run();
         }
    }
}
