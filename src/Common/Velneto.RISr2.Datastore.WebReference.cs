/*
 * Two DataSets shaped like the datastore's results: MammoGroupBatch holds the
 * MM_SCREEN_GROUP_BATCH table of a screening group's batches, and ApplicationUser holds
 * APPLICATION_USER, which pairs person keys with user ids. Each DataSet constructor names the set
 * and adds its single table, and each table constructor declares its columns and their types. The
 * properties named after a table fetch it back from Tables by that name. The batch table also
 * overrides the row factory, so its rows come out as MM_SCREEN_GROUP_BATCHRow, whose getters read
 * columns by name. The caller fills the tables.
 */
using System;
using System.Data;

namespace Velneto.RISr2.Datastore.WebReference
{
    /// <summary>
    /// Typed DataSet of a screening group's scheduling batches, as the datastore returns them.
    /// </summary>
    public class MammoGroupBatch : DataSet
    {
        public MammoGroupBatch()
        {
            DataSetName = "MammoGroupBatch";
            // The table must be added here under the same name it sets as TableName, because the
            // MM_SCREEN_GROUP_BATCH property looks it up by that name.
            Tables.Add(new MM_SCREEN_GROUP_BATCHDataTable());
        }

        public MM_SCREEN_GROUP_BATCHDataTable MM_SCREEN_GROUP_BATCH
        {
            // Gives null if no table of that name is in the set, and throws InvalidCastException
            // if the table under that name is of another type.
            get { return (MM_SCREEN_GROUP_BATCHDataTable)Tables["MM_SCREEN_GROUP_BATCH"]; }
        }

        /// <summary>
        /// Deriving from TypedTableBase makes the table enumerable as MM_SCREEN_GROUP_BATCHRow
        /// without a cast on each row.
        /// </summary>
        public class MM_SCREEN_GROUP_BATCHDataTable : TypedTableBase<MM_SCREEN_GROUP_BATCHRow>
        {
            public MM_SCREEN_GROUP_BATCHDataTable()
            {
                TableName = "MM_SCREEN_GROUP_BATCH";
                // These names are the ones the row getters and the column properties below read,
                // so a renamed column must be renamed in both places.
                Columns.Add("MM_SCREEN_GROUP_BATCH_KEY", typeof(decimal));
                Columns.Add("MM_SCREEN_GROUP_KEY", typeof(decimal));
                Columns.Add("SCHEDULE_DATE", typeof(DateTime));
                Columns.Add("CREATED_BY", typeof(decimal));
                Columns.Add("PRINTED", typeof(string));
                Columns.Add("ACTION", typeof(string));
                Columns.Add("NUMBER_OF_PATIENTS_SCHEDULED", typeof(decimal));
                Columns.Add("MIN_GROUP_SCHEDULED_DATE", typeof(DateTime));
                Columns.Add("MAX_GROUP_SCHEDULED_DATE", typeof(DateTime));
                Columns.Add("DISTRIBUTED_PATIENTS", typeof(decimal));
            }

            public DataColumn MM_SCREEN_GROUP_BATCH_KEYColumn { get { return Columns["MM_SCREEN_GROUP_BATCH_KEY"]; } }
            public DataColumn MM_SCREEN_GROUP_KEYColumn { get { return Columns["MM_SCREEN_GROUP_KEY"]; } }
            public DataColumn SCHEDULE_DATEColumn { get { return Columns["SCHEDULE_DATE"]; } }
            public DataColumn CREATED_BYColumn { get { return Columns["CREATED_BY"]; } }
            public DataColumn PRINTEDColumn { get { return Columns["PRINTED"]; } }
            public DataColumn ACTIONColumn { get { return Columns["ACTION"]; } }
            public DataColumn NUMBER_OF_PATIENTS_SCHEDULEDColumn { get { return Columns["NUMBER_OF_PATIENTS_SCHEDULED"]; } }
            public DataColumn MIN_GROUP_SCHEDULED_DATEColumn { get { return Columns["MIN_GROUP_SCHEDULED_DATE"]; } }
            public DataColumn MAX_GROUP_SCHEDULED_DATEColumn { get { return Columns["MAX_GROUP_SCHEDULED_DATE"]; } }

            /// <summary>
            /// GetRowType and NewRowFromBuilder must agree: NewRow and loading build each row
            /// through NewRowFromBuilder, and the table reports GetRowType as its row type.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(MM_SCREEN_GROUP_BATCHRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new MM_SCREEN_GROUP_BATCHRow(builder);
            }
        }

        public class MM_SCREEN_GROUP_BATCHRow : DataRow
        {
            /// <summary>
            /// Being internal, only this assembly constructs these rows, which it does through the
            /// table's builder.
            /// </summary>
            internal MM_SCREEN_GROUP_BATCHRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>
            /// Each getter casts the stored object directly, so reading a column that holds DBNull
            /// throws InvalidCastException. An example is the two date columns of a batch with no
            /// patients, so such a row should be checked with IsNull first.
            /// </summary>
            public string ACTION { get { return (string)this["ACTION"]; } }
            public decimal NUMBER_OF_PATIENTS_SCHEDULED { get { return (decimal)this["NUMBER_OF_PATIENTS_SCHEDULED"]; } }
            public DateTime MIN_GROUP_SCHEDULED_DATE { get { return (DateTime)this["MIN_GROUP_SCHEDULED_DATE"]; } }
            public DateTime MAX_GROUP_SCHEDULED_DATE { get { return (DateTime)this["MAX_GROUP_SCHEDULED_DATE"]; } }
            public decimal DISTRIBUTED_PATIENTS { get { return (decimal)this["DISTRIBUTED_PATIENTS"]; } }
        }
    }

    /// <summary>
    /// Typed DataSet of the application's users, to look up the user id of a person key.
    /// </summary>
    public class ApplicationUser : DataSet
    {
        public ApplicationUser()
        {
            DataSetName = "ApplicationUser";
            Tables.Add(new APPLICATION_USERDataTable());
        }

        public APPLICATION_USERDataTable APPLICATION_USER
        {
            get { return (APPLICATION_USERDataTable)Tables["APPLICATION_USER"]; }
        }

        /// <summary>
        /// Unlike the batch table this is a plain DataTable, so its rows are untyped DataRow
        /// objects and are read by column name or through the two column properties.
        /// </summary>
        public class APPLICATION_USERDataTable : DataTable
        {
            public APPLICATION_USERDataTable()
            {
                TableName = "APPLICATION_USER";
                Columns.Add("PERSON_KEY", typeof(decimal));
                Columns.Add("USERID", typeof(string));
            }

            public DataColumn PERSON_KEYColumn { get { return Columns["PERSON_KEY"]; } }
            public DataColumn USERIDColumn { get { return Columns["USERID"]; } }
        }
    }
}
