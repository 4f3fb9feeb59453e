using System.Data;
using Velneto.RISr2.Datastore.WebReference;

namespace Qualerex.MassScheduling.Services.Interface
{
    /// <summary>
    /// The datastore's group batch calls; the shell hands the implementation in as a service.
    /// </summary>
    public interface IGroupBatchData
    {
        ApplicationUser GetAppUserLookup();
        MammoGroupBatch GetMammoGroupBatchData(decimal screenGroupKey);

        /// <summary>
        /// The batch's patients, one row per SPS, with at least SPS_ID (decimal) and was_distributed.
        /// </summary>
        DataTable GetGroupBatchDetails(decimal batchKey);
    }
}
