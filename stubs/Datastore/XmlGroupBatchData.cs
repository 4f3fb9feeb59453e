// Stand-in for the datastore server: an IGroupBatchData over the XML data file datastore.xml (users,
// batches and their patients). A batch's patient count, first and last scheduled dates and distributed
// count are counted from its patients' rows. Letters marked distributed stay so for the life of the object;
// the file is not written.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Qualerex.MassScheduling.Services.Interface;
using Velneto.RISr2.Datastore.WebReference;

namespace GroupBatchShell.Datastore
{
    public class XmlGroupBatchData : IGroupBatchData
    {
        private readonly DataSet store = new DataSet("Datastore");

        public XmlGroupBatchData(string path)
        {
            AddTable("USER", "PERSON_KEY", typeof(decimal), "USERID", typeof(string));
            AddTable("BATCH", "MM_SCREEN_GROUP_BATCH_KEY", typeof(decimal), "MM_SCREEN_GROUP_KEY", typeof(decimal), "SCHEDULE_DATE", typeof(DateTime), "CREATED_BY", typeof(decimal), "PRINTED", typeof(string), "ACTION", typeof(string));
            AddTable("PATIENT", "SPS_ID", typeof(decimal), "BATCH_KEY", typeof(decimal), "PATIENT_NAME", typeof(string), "SCHEDULED_DATE", typeof(DateTime), "was_distributed", typeof(string));
            store.ReadXml(path, XmlReadMode.IgnoreSchema);
        }

        public ApplicationUser GetAppUserLookup()
        {
            ApplicationUser users = new ApplicationUser();
            users.APPLICATION_USER.Load(store.Tables["USER"].CreateDataReader());
            return users;
        }

        public MammoGroupBatch GetMammoGroupBatchData(decimal screenGroupKey)
        {
            MammoGroupBatch batches = new MammoGroupBatch();
            foreach (DataRow batch in store.Tables["BATCH"].Rows.Cast<DataRow>().Where(b => (decimal)b["MM_SCREEN_GROUP_KEY"] == screenGroupKey))
            {
                DataRow row = batches.MM_SCREEN_GROUP_BATCH.NewRow();
                foreach (DataColumn column in batch.Table.Columns)
                    row[column.ColumnName] = batch[column];
                DataRow[] patients = PatientsOf((decimal)batch["MM_SCREEN_GROUP_BATCH_KEY"]);
                row["NUMBER_OF_PATIENTS_SCHEDULED"] = patients.Length;
                row["DISTRIBUTED_PATIENTS"] = patients.Count(p => "Y".Equals(p["was_distributed"]));
                if (patients.Length > 0)
                {
                    row["MIN_GROUP_SCHEDULED_DATE"] = patients.Min(p => (DateTime)p["SCHEDULED_DATE"]);
                    row["MAX_GROUP_SCHEDULED_DATE"] = patients.Max(p => (DateTime)p["SCHEDULED_DATE"]);
                }
                batches.MM_SCREEN_GROUP_BATCH.Rows.Add(row);
            }
            return batches;
        }

        public DataTable GetGroupBatchDetails(decimal batchKey)
        {
            DataTable details = store.Tables["PATIENT"].Clone();
            foreach (DataRow patient in PatientsOf(batchKey))
                details.ImportRow(patient);
            details.Columns.Remove("BATCH_KEY");
            return details;
        }

        /// <summary>
        /// What the letter module does once letters went out: their patients' rows read distributed.
        /// </summary>
        public void MarkDistributed(IEnumerable<decimal> spsIds)
        {
            foreach (DataRow patient in store.Tables["PATIENT"].Rows.Cast<DataRow>().Where(p => spsIds.Contains((decimal)p["SPS_ID"])))
                patient["was_distributed"] = "Y";
        }

        private DataRow[] PatientsOf(decimal batchKey)
        {
            return store.Tables["PATIENT"].Rows.Cast<DataRow>().Where(p => (decimal)p["BATCH_KEY"] == batchKey).ToArray();
        }

        private void AddTable(string name, params object[] columns)
        {
            DataTable table = store.Tables.Add(name);
            for (int i = 0; i < columns.Length; i += 2)
                table.Columns.Add((string)columns[i], (Type)columns[i + 1]);
        }
    }
}
