/*
 * Shows the rows of the presenter's GroupBatchDetailsData table in a grid and lets the user tick
 * rows whose invitation letters should be distributed. On load it applies the shared back colour
 * and translated button captions, binds the grid through a BindingSource and then adds tooltips.
 * The grid layout handler expects "Distribute" and "SPS_ID" columns, and the distribute button
 * turns the ticked rows into SPS_ID values for the presenter. The form also implements
 * IUserNotification with message boxes, so it can serve as the presenter's View for distribution
 * results.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI.SmartParts;
using Qualerex.CompositeUI.Common;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI;
using Velneto.RISr2.r2Common.Controls;
using Infragistics.Win.UltraWinGrid;
using Velneto.RISr2.r2Common.ControlIntercept;
using Velneto.RISr2.r2Common.Utils;
using Velneto.RISr2.Datastore.WebReference;
using System.Globalization;

namespace MassScheduling.GroupBatch
{
    [SmartPart]
    public class GroupBatchDetails : Form, ISmartPartInfoProvider, IUserNotification
    {
        #region member variables

        private System.Windows.Forms.SplitContainer splitContainer1;
        private Infragistics.Win.UltraWinGrid.UltraGrid ugBatchDetails;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnPrint;
        private Microsoft.Practices.CompositeUI.WinForms.TabSmartPartInfo tabSmartPartInfo1;
        private System.Windows.Forms.BindingSource bsGroupBatchDetails;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager toolTipMgr;
        private Velneto.RISr2.r2Common.Controls.UltraToolTipR2 toolTips;
        private Microsoft.Practices.CompositeUI.SmartParts.SmartPartInfoProvider infoProvider;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// CAB's [CreateNew] has ObjectBuilder build a fresh presenter for this form, so its data
        /// tables must be filled on that instance before the form loads.
        /// </summary>
        [CreateNew]
        public GroupBatchPresenter Presenter { get; set; }
        public decimal ScreenGroupBatchKey { get; set; }

        #endregion
        #region constructor
        public GroupBatchDetails()
        {
            InitializeComponent();
        }
        #endregion

        #region ISmartPartInfo Members
        /// <summary>
        /// Delegates to infoProvider, which holds tabSmartPartInfo1 (added in InitializeComponent),
        /// so a tab workspace gets the "Group Batch Details" description.
        /// </summary>
        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            return infoProvider.GetSmartPartInfo(smartPartInfoType);
        }
        #endregion

        #region event handlers

        /// <summary>
        /// The grid is populated before tooltips are added; Presenter must already be injected here
        /// or the data binding throws.
        /// </summary>
        private void GroupBatchDetails_Load(object sender, EventArgs e)
        {
            if (GroupBatchWorkItem.Logger.IsDebugEnabled)
                GroupBatchWorkItem.Logger.Debug(string.Format("GroupBatchDetails_Load"));
            this.BackColor = ColourManager.getInstance().BackColour;
            btnClose.Text = GUIIntercept.ApplyTranslation("Close");
            btnPrint.Text = GUIIntercept.ApplyTranslation("Distribute Letter");
            PopulateGroupBatchDetailsGrid();
            GenerateToolTips();
        }

        private void GenerateToolTips()
        {
            toolTips.AddToolTip(btnClose, "Close", "Close the Batch Details window.");
            toolTips.AddToolTip(btnPrint, "Distribute Invitation Letters", "Distribute the invitation letter for the selected patients.");
            
        }

        #region helpers

        private void PopulateGroupBatchDetailsGrid()
        {
            if (GroupBatchWorkItem.Logger.IsDebugEnabled)
                GroupBatchWorkItem.Logger.Debug(string.Format("PopulateGroupBatchDetailsGrid"));
            // Binding the BindingSource to the grid raises InitializeLayout, so the column setup
            // in ugBatchDetails_InitializeLayout runs during this step.
            bsGroupBatchDetails.DataSource = Presenter.GroupBatchDetailsData;            
            ugBatchDetails.DataSource = bsGroupBatchDetails;
            // The grid is passed by ref, so the helper can change the reference as well as the
            // headers.
            Velneto.RISr2.UI.Utils.UtilsLib.ModifyGridHeaders(ref ugBatchDetails);
            // Column widths are sized from the rows currently visible, not from every row in the
            // table.
            ugBatchDetails.DisplayLayout.Bands[0].PerformAutoResizeColumns(false, PerformAutoSizeType.VisibleRows);
        }

        #endregion
        #endregion

        #region button clicks
        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

        #region grid events
        /// <summary>
        /// Every DateTime column gets the "g" short date and time format in the current culture and
        /// is made read-only. "Distribute" is then made editable with edit-on-click, so a checkbox
        /// toggles on one click despite the designer's RowSelect default. Indexing "Distribute" or
        /// "SPS_ID" throws if the bound table lacks either column.
        /// </summary>
        private void ugBatchDetails_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            foreach (UltraGridColumn col in e.Layout.Bands[0].Columns)
            {
                if (col.DataType.Name == "DateTime")
                {
                    e.Layout.Bands[0].Columns[col.Index].Format = "g";
                    e.Layout.Bands[0].Columns[col.Index].FormatInfo = CultureInfo.CurrentCulture;
                    e.Layout.Bands[0].Columns[col.Index].MaskInput = "{date} {time}";
                    e.Layout.Bands[0].Columns[col.Index].CellActivation = Activation.Disabled;
                }
            }
            e.Layout.Bands[0].Columns["Distribute"].CellActivation = Activation.AllowEdit;
            e.Layout.Bands[0].Columns["Distribute"].CellClickAction = CellClickAction.Edit;
            // SPS_ID is only hidden, not removed, because btnPrint_Click still reads it from each
            // row.
            e.Layout.Bands[0].Columns["SPS_ID"].Hidden = true;
            e.Layout.Bands[0].Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            e.Layout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
            e.Layout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            e.Layout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
        }
        #endregion

        /// <summary>
        /// Each Distribute cell must hold a bool and each SPS_ID a decimal; a DBNull value in
        /// either makes the unboxing cast throw.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            List<decimal> sps_ids = new List<decimal>();
            foreach (UltraGridRow gr in ugBatchDetails.Rows)
            {
                if ((bool)gr.Cells["Distribute"].Value == true)
                {
                    sps_ids.Add((decimal)gr.Cells["SPS_ID"].Value);
                }
            }
            // For example, one ticked row calls DistributeSingle(id), three ticked rows call
            // Distribute with a three-item list, and none shows a prompt through the presenter's
            // View.
            if (sps_ids.Count == 1)
            {
                Presenter.DistributeSingle(sps_ids[0]);
            }
            else if (sps_ids.Count > 1)
            {
                Presenter.Distribute(sps_ids);
            }
            else
            {
                Presenter.View.UserNotification("Please choose at least one patient to distribute");
            }
        }

        #region IUserNotification members
        public void UserNotification(string body)
        {
            MessageBoxCS.Show(body);
        }

        public void UserNotification(string title, string body)
        {
            MessageBoxCS.Show(body, title, false);
        }

        /// <summary>
        /// Returns the button the user pressed, so callers can branch on the answer.
        /// </summary>
        public DialogResult UserNotification(string title, string body, MessageBoxButtons buttons, MessageBoxIcon icon, bool localize)
        {
            return MessageBoxCS.Show(body, title, buttons, icon, localize);
        }

        /// <summary>
        /// Captions and values are paired by index, so buttonsValues must be at least as long as
        /// buttonsCaptions; the result is whatever value mbCS.Show returns for the clicked button.
        /// </summary>
        public string UserNotification(string title, string message, string[] buttonsCaptions, string[] buttonsValues)
        {
            MessageBoxCS mbCS = new MessageBoxCS();
            for (int i = 0; i < buttonsCaptions.Length; i++)
            {
                mbCS.AddButton(buttonsCaptions[i], buttonsValues[i]);
            }
            mbCS.Text = message;
            mbCS.Caption = title;

            return mbCS.Show();
        }

        #endregion

        #region form designer

        /// <summary>
        /// The components container owns bsGroupBatchDetails, so disposing it releases the binding
        /// source with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid fills the left split panel and both buttons sit in the right panel, with the
        /// splitter at 801 of the form's 924 pixel width.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.ugBatchDetails = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.toolTipMgr = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager();
            this.toolTips = new Velneto.RISr2.r2Common.Controls.UltraToolTipR2(this.toolTipMgr);
            this.infoProvider = new Microsoft.Practices.CompositeUI.SmartParts.SmartPartInfoProvider();
            this.tabSmartPartInfo1 = new Microsoft.Practices.CompositeUI.WinForms.TabSmartPartInfo();
            this.bsGroupBatchDetails = new System.Windows.Forms.BindingSource(this.components);
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ugBatchDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsGroupBatchDetails)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.ugBatchDetails);
            this.splitContainer1.Panel2.Controls.Add(this.btnClose);
            this.splitContainer1.Panel2.Controls.Add(this.btnPrint);
            this.splitContainer1.Size = new System.Drawing.Size(924, 520);
            this.splitContainer1.SplitterDistance = 801;
            this.splitContainer1.TabIndex = 0;
            // 
            // ugBatchDetails
            // 
            this.ugBatchDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ugBatchDetails.Location = new System.Drawing.Point(0, 0);
            this.ugBatchDetails.Name = "ugBatchDetails";
            this.ugBatchDetails.Size = new System.Drawing.Size(801, 520);
            this.ugBatchDetails.TabIndex = 0;
            this.ugBatchDetails.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ugBatchDetails_InitializeLayout);
            this.ugBatchDetails.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.ugBatchDetails.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.ugBatchDetails.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.ugBatchDetails.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(10, 494);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(97, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrint.Location = new System.Drawing.Point(10, 3);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(97, 23);
            this.btnPrint.TabIndex = 0;
            this.btnPrint.Text = "Distribute Letter";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // toolTipMgr
            // 
            this.toolTipMgr.ContainingControl = this;
            this.toolTipMgr.DisplayStyle = Infragistics.Win.ToolTipDisplayStyle.Office2007;
            // 
            // tabSmartPartInfo1
            // 
            this.tabSmartPartInfo1.Description = "Group Batch Details";
            this.tabSmartPartInfo1.Title = "";
            this.infoProvider.Items.Add(this.tabSmartPartInfo1);
            // 
            // GroupBatchDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(924, 520);
            this.Controls.Add(this.splitContainer1);
            this.Name = "GroupBatchDetails";
            this.Load += new System.EventHandler(this.GroupBatchDetails_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ugBatchDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsGroupBatchDetails)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
