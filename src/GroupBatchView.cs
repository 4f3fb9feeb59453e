/*
 * Shows a grid of scheduling batches for one screen group and lets the user open a batch's details
 * by double-clicking a row or distribute a batch's letters with a button. Rows come from the
 * presenter's GroupBatchData table through the bsGroupBatch binding source. Binding the grid
 * raises InitializeLayout, which captions, orders, hides and formats the columns. After opening
 * details or distributing, the view calls ReloadBatch with the stored screen group key and rebinds
 * the grid. The IUserNotification members route messages to MessageBoxCS dialogs.
 */
using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using System.Windows.Forms;
using Qualerex.CompositeUI.Common;
using Velneto.RISr2.r2Common.ControlIntercept;

namespace MassScheduling.GroupBatch
{
    [SmartPart]
    public partial class GroupBatchView : UserControl, ISmartPartInfoProvider, IUserNotification
    {
        /// <summary>
        /// Filled by the object builder with a new presenter; the load handler, the grid layout
        /// handler and every click handler read it, so it must be set before Load.
        /// </summary>
        [CreateNew]
        public GroupBatchPresenter Presenter { get; set; }

        private WorkItem parentWorkItem;
        /// <summary>
        /// Supplied by the container through service dependency injection when the view is built.
        /// </summary>
        [ServiceDependency]
        public WorkItem ParentWorkItem
        {
            get { return parentWorkItem; }
            set { parentWorkItem = value; }
        }
        /// <summary>
        /// Screen group key passed to ReloadBatch after each detail or distribution action; it
        /// stays 0 until ScreenGroupKey is set.
        /// </summary>
        private decimal sgkey;

        public GroupBatchView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The designer sets this title to an empty string; the same value is passed to CloseForm
        /// when Close is clicked.
        /// </summary>
        public string Title
        {
            get { return tabSmartPartInfo1.Title; }
        }
        public decimal ScreenGroupKey
        {
            get { return sgkey; }
            set { sgkey = value; }
        }

        #region Events

        /// <summary>
        /// Order matters: the grid is bound before GenerateToolTips runs, because that method looks
        /// up grid columns by name and they exist only once the data source is set.
        /// </summary>
        private void GroupBatchView_Load(object sender, EventArgs e)
        {
            if (GroupBatchWorkItem.Logger.IsDebugEnabled)
                GroupBatchWorkItem.Logger.Debug(string.Format("GroupBatchView_onLoad"));
            BackColor = Velneto.RISr2.r2Common.Utils.ColourManager.getInstance().BackColour;

            btnClose.Text = Velneto.RISr2.r2Common.ControlIntercept.GUIIntercept.ApplyTranslation("Close");
            btnPrintLetters.Text = Velneto.RISr2.r2Common.ControlIntercept.GUIIntercept.ApplyTranslation("Distribute Letter(s)");
            PopulateGroupBatchGrid();
            GenerateToolTips();
        }

        /// <summary>
        /// The button tooltip texts are passed as written, while the column header tooltips go
        /// through translation first.
        /// </summary>
        private void GenerateToolTips()
        {
            toolTips.AddToolTip(btnClose, "Close", "Close the View Batch window");
            toolTips.AddToolTip(btnPrintLetters, "Distribute Invitation Letters", "Distribute all the invitation letters for the selected batch of scheduled patients.");

            // Bands[0] is the only band, since the designer sets ViewStyle to SingleBand.
            ugGroupBatch.DisplayLayout.Bands[0].Columns[Presenter.GroupBatchData.SCHEDULE_DATEColumn.ColumnName].Header.ToolTipText = Velneto.RISr2.r2Common.ControlIntercept.GUIIntercept.ApplyTranslation("The date on which the scheduling was performed for the batch.");
            ugGroupBatch.DisplayLayout.Bands[0].Columns[Presenter.GroupBatchData.CREATED_BYColumn.ColumnName].Header.ToolTipText = Velneto.RISr2.r2Common.ControlIntercept.GUIIntercept.ApplyTranslation("The user who performed the scheduling for the batch.");
            ugGroupBatch.DisplayLayout.Bands[0].Columns[Presenter.GroupBatchData.PRINTEDColumn.ColumnName].Header.ToolTipText = Velneto.RISr2.r2Common.ControlIntercept.GUIIntercept.ApplyTranslation("An indication of whether the batch invitation letters were sent to print.");
        }

        /// <summary>
        /// Runs on load and again after each reload, so it must tolerate being called on an already
        /// bound grid.
        /// </summary>
        private void PopulateGroupBatchGrid()
        {
            if (GroupBatchWorkItem.Logger.IsDebugEnabled)
                GroupBatchWorkItem.Logger.Debug(string.Format("GroupBatchView_PopulateGroupBatchGrid"));
            // Assigning the binding source to the grid raises InitializeLayout, which applies all
            // the column settings.
            bsGroupBatch.DataSource = Presenter.GroupBatchData;
            ugGroupBatch.DataSource = bsGroupBatch;
            ugGroupBatch.DisplayLayout.Bands[0].PerformAutoResizeColumns(false, Infragistics.Win.UltraWinGrid.PerformAutoSizeType.VisibleRows);
            // With an empty table, for example right after a reload that returns no batches, the
            // distribute button is disabled.
            btnPrintLetters.Enabled = ugGroupBatch.Rows.Count > 0;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            if (GroupBatchWorkItem.Logger.IsDebugEnabled)
                GroupBatchWorkItem.Logger.Debug(string.Format("GroupBatchView_btnClose_Click"));
            Presenter.CloseForm(this.tabSmartPartInfo1.Title);
        }

        /// <summary>
        /// Delegates to the designer's provider, which holds tabSmartPartInfo1, so the workspace
        /// gets that tab's title and description.
        /// </summary>
        public Microsoft.Practices.CompositeUI.SmartParts.ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            return this.infoProvider.GetSmartPartInfo(smartPartInfoType);
        }

        private void ugGroupBatch_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            // Maps CREATED_BY person keys to user ids for display; for example, a cell holding
            // person key 42 shows the USERID of the APPLICATION_USER row whose PERSON_KEY is 42.
            Infragistics.Win.BindableValueList aScreenUserList = new Infragistics.Win.BindableValueList();
            aScreenUserList.DataSource = Presenter.AppUserLookup.APPLICATION_USER;
            aScreenUserList.DisplayMember = Presenter.AppUserLookup.APPLICATION_USER.USERIDColumn.ColumnName;
            aScreenUserList.ValueMember = Presenter.AppUserLookup.APPLICATION_USER.PERSON_KEYColumn.ColumnName;
            // Shares the control's BindingContext so the value list binds in the same context as
            // the grid.
            aScreenUserList.BindingContext = BindingContext;


            // Makes the whole grid read-only; the rows are only viewed, filtered, sorted and acted
            // on.
            e.Layout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            e.Layout.Bands[0].Columns[Presenter.GroupBatchData.MM_SCREEN_GROUP_BATCH_KEYColumn.ColumnName].Header.Caption = GUIIntercept.ApplyTranslation("Batch No.");
            e.Layout.Bands[0].Columns[Presenter.GroupBatchData.MM_SCREEN_GROUP_BATCH_KEYColumn.ColumnName].Header.VisiblePosition = 0;

            e.Layout.Bands[0].Columns[Presenter.GroupBatchData.MM_SCREEN_GROUP_KEYColumn.ColumnName].Hidden = true;
            e.Layout.Bands[0].Columns[Presenter.GroupBatchData.SCHEDULE_DATEColumn.ColumnName].Header.VisiblePosition = 1;
            e.Layout.Bands[0].Columns[Presenter.GroupBatchData.SCHEDULE_DATEColumn.ColumnName].Header.Caption = GUIIntercept.ApplyTranslation("Scheduling Date");
            e.Layout.Bands[0].Columns[Presenter.GroupBatchData.SCHEDULE_DATEColumn.ColumnName].Format = "g";
            e.Layout.Bands[0].Columns[Presenter.GroupBatchData.SCHEDULE_DATEColumn.ColumnName].FormatInfo = System.Globalization.CultureInfo.CurrentCulture;
            e.Layout.Bands[0].Columns[Presenter.GroupBatchData.SCHEDULE_DATEColumn.ColumnName].MaskInput = "{date} {time}";
            // Shows batches sorted by scheduling date, ascending, when the grid first appears.
            e.Layout.Bands[0].Columns[Presenter.GroupBatchData.SCHEDULE_DATEColumn.ColumnName].SortIndicator = Infragistics.Win.UltraWinGrid.SortIndicator.Ascending;
            e.Layout.Bands[0].Columns[Presenter.GroupBatchData.CREATED_BYColumn.ColumnName].ValueList = aScreenUserList;
            e.Layout.Bands[0].Columns[Presenter.GroupBatchData.CREATED_BYColumn.ColumnName].Header.VisiblePosition = 2;
            e.Layout.Bands[0].Columns[Presenter.GroupBatchData.CREATED_BYColumn.ColumnName].Header.Caption = GUIIntercept.ApplyTranslation("User ID");
            // These two columns are looked up by literal name rather than through typed column
            // properties, so the bound table must contain them.
            e.Layout.Bands[0].Columns["Action Details"].Header.VisiblePosition = 3;
            e.Layout.Bands[0].Columns["Action Details"].Header.Caption = GUIIntercept.ApplyTranslation("Action Details");
            e.Layout.Bands[0].Columns["DISTRIBUTED_PATIENTS"].Header.Caption = GUIIntercept.ApplyTranslation("DISTRIBUTED_PATIENTS");
            e.Layout.Bands[0].Columns[Presenter.GroupBatchData.PRINTEDColumn.ColumnName].Header.VisiblePosition = 4;
            e.Layout.Bands[0].Columns[Presenter.GroupBatchData.PRINTEDColumn.ColumnName].Header.Caption = GUIIntercept.ApplyTranslation("Letter Distributed");

            // PRINTED still gets a caption, a position and a header tooltip, but is hidden along
            // with the other columns listed here.
            e.Layout.Bands[0].Columns[Presenter.GroupBatchData.PRINTEDColumn.ColumnName].Hidden = true;
            e.Layout.Bands[0].Columns[Presenter.GroupBatchData.ACTIONColumn.ColumnName].Hidden = true;
            e.Layout.Bands[0].Columns[Presenter.GroupBatchData.NUMBER_OF_PATIENTS_SCHEDULEDColumn.ColumnName].Hidden = true;
            e.Layout.Bands[0].Columns[Presenter.GroupBatchData.MIN_GROUP_SCHEDULED_DATEColumn.ColumnName].Hidden = true;
            e.Layout.Bands[0].Columns[Presenter.GroupBatchData.MAX_GROUP_SCHEDULED_DATEColumn.ColumnName].Hidden = true;
            
            // Header icons provide the filtering; the double-click and distribute handlers check
            // for the filter row.
            e.Layout.Bands[0].Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            e.Layout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.HeaderIcons;
            e.Layout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            e.Layout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
        }

        private void ugGroupBatch_DoubleClickRow(object sender, Infragistics.Win.UltraWinGrid.DoubleClickRowEventArgs e)
        {
            // Ignores the filter row, which has no batch key value to read.
            if (e.Row is Infragistics.Win.UltraWinGrid.UltraGridFilterRow)
                return;
            // The unboxing cast requires the key cell to hold a decimal; a null or DBNull value
            // would make it throw.
            decimal aBatchKey = (decimal)e.Row.Cells[Presenter.GroupBatchData.MM_SCREEN_GROUP_BATCH_KEYColumn.ColumnName].Value;
            Presenter.CreateDetailedBatchScreen(aBatchKey);
            // The grid is reloaded with sgkey and rebound once CreateDetailedBatchScreen returns.
            Presenter.ReloadBatch(sgkey);
            PopulateGroupBatchGrid();
        }

        private void btnPrintLetters_Click(object sender, EventArgs e)
        {
            // An active filter row is not a batch, so nothing is distributed.
            if (ugGroupBatch.ActiveRow is Infragistics.Win.UltraWinGrid.UltraGridFilterRow)
                return;

            // ActiveRow is null until the user activates a row, so clicking with no row chosen
            // does nothing.
            if (ugGroupBatch.ActiveRow != null && ugGroupBatch.Rows.Count > 0)
            {
                // Distributes the batch whose key is in the active row, then reloads and rebinds
                // the grid the same way as after a double-click.
                Presenter.DistributeBatch((decimal)ugGroupBatch.ActiveRow.Cells[Presenter.GroupBatchData.MM_SCREEN_GROUP_BATCH_KEYColumn.ColumnName].Value);
                Presenter.ReloadBatch(sgkey);
                PopulateGroupBatchGrid();
            }
        }


        #endregion

        #region IUserNotification Members

        public void UserNotification(string body)
        {
            // Shows only the body text.
            Velneto.RISr2.r2Common.Controls.MessageBoxCS.Show(body);
        }

        public void UserNotification(string title, string body)
        {
            // Passes false as the third argument, the same position the five-argument overload
            // fills with its localize flag.
            Velneto.RISr2.r2Common.Controls.MessageBoxCS.Show(body, title, false);
        }

        public DialogResult UserNotification(string title, string body, MessageBoxButtons buttons, MessageBoxIcon icon, bool localize)
        {
            return Velneto.RISr2.r2Common.Controls.MessageBoxCS.Show(body, title, buttons, icon, localize);
        } 

        /// <summary>
        /// Captions and values are paired by index, so buttonsValues needs at least as many entries
        /// as buttonsCaptions or the loop throws; the result is whatever the dialog's Show returns.
        /// </summary>
        public string UserNotification(string title, string message, string[] buttonsCaptions, string[] buttonsValues)
        {
            Velneto.RISr2.r2Common.Controls.MessageBoxCS aMessageBox = new Velneto.RISr2.r2Common.Controls.MessageBoxCS();

            for (int i = 0; i < buttonsCaptions.Length; i++)
            {
                aMessageBox.AddButton(buttonsCaptions[i], buttonsValues[i]);
            }
            aMessageBox.Text = message;
            aMessageBox.Caption = title;

            return aMessageBox.Show();
        }

        #endregion

    }
}
