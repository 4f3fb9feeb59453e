using Velneto.RISr2.r2Common.Controls;
namespace MassScheduling.GroupBatch
{
    partial class GroupBatchView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnPrintLetters = new System.Windows.Forms.Button();
            this.ugGroupBatch = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.btnClose = new System.Windows.Forms.Button();
            this.toolTipMgr = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager();
            this.toolTips = new Velneto.RISr2.r2Common.Controls.UltraToolTipR2(this.toolTipMgr);
            this.tabSmartPartInfo1 = new Microsoft.Practices.CompositeUI.WinForms.TabSmartPartInfo();
            this.infoProvider = new Microsoft.Practices.CompositeUI.SmartParts.SmartPartInfoProvider();
            this.bsGroupBatch = new System.Windows.Forms.BindingSource(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            ((System.ComponentModel.ISupportInitialize)(this.ugGroupBatch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsGroupBatch)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnPrintLetters
            // 
            this.btnPrintLetters.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrintLetters.Location = new System.Drawing.Point(7, 3);
            this.btnPrintLetters.Name = "btnPrintLetters";
            this.btnPrintLetters.Size = new System.Drawing.Size(124, 23);
            this.btnPrintLetters.TabIndex = 0;
            this.btnPrintLetters.Text = "Distribute Letter(s)";
            this.btnPrintLetters.UseVisualStyleBackColor = true;
            this.btnPrintLetters.Click += new System.EventHandler(this.btnPrintLetters_Click);
            // 
            // ugGroupBatch
            // 
            this.ugGroupBatch.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            this.ugGroupBatch.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.ugGroupBatch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ugGroupBatch.Location = new System.Drawing.Point(0, 0);
            this.ugGroupBatch.Name = "ugGroupBatch";
            this.ugGroupBatch.Size = new System.Drawing.Size(588, 317);
            this.ugGroupBatch.TabIndex = 1;
            this.ugGroupBatch.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ugGroupBatch_InitializeLayout);
            this.ugGroupBatch.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.ugGroupBatch_DoubleClickRow);
            this.ugGroupBatch.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.ugGroupBatch.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.ugGroupBatch.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.ugGroupBatch.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(8, 291);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(123, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // toolTipMgr
            // 
            this.toolTipMgr.ContainingControl = this;
            this.toolTipMgr.DisplayStyle = Infragistics.Win.ToolTipDisplayStyle.UseAPIDefaults;
            // 
            // tabSmartPartInfo1
            // 
            this.tabSmartPartInfo1.Description = "Group Batch View";
            this.tabSmartPartInfo1.Title = "";
            this.infoProvider.Items.Add(this.tabSmartPartInfo1);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.ugGroupBatch);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.btnClose);
            this.splitContainer1.Panel2.Controls.Add(this.btnPrintLetters);
            this.splitContainer1.Size = new System.Drawing.Size(730, 317);
            this.splitContainer1.SplitterDistance = 588;
            this.splitContainer1.TabIndex = 3;
            // 
            // GroupBatchView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "GroupBatchView";
            this.Size = new System.Drawing.Size(730, 317);
            this.Load += new System.EventHandler(this.GroupBatchView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ugGroupBatch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsGroupBatch)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Button btnPrintLetters;
        private Infragistics.Win.UltraWinGrid.UltraGrid ugGroupBatch;
        private System.Windows.Forms.Button btnClose;
        private Microsoft.Practices.CompositeUI.WinForms.TabSmartPartInfo tabSmartPartInfo1;
        private System.Windows.Forms.BindingSource bsGroupBatch;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager toolTipMgr;
        private UltraToolTipR2 toolTips;
        private Microsoft.Practices.CompositeUI.SmartParts.SmartPartInfoProvider infoProvider;

    }
}
