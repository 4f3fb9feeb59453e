// Stand-in for the Infragistics grid (Infragistics.Win.UltraWinGrid), drawn by a WinForms DataGridView
// inside the control. Binding builds band 0 from the grid's columns and raises InitializeLayout; what the
// handlers set on the layout, band and columns is put on the DataGridView. Filter UI, input masks and the
// view style are kept as settings and not drawn.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public enum Activation { AllowEdit, Disabled }
    public enum CellClickAction { Default, Edit, RowSelect }
    public enum PerformAutoSizeType { VisibleRows }
    public enum FilterUIType { Default, HeaderIcons, FilterRow }
    public enum HeaderClickAction { Default, SortSingle }
    public enum AutoFitStyle { None, ResizeAllColumns }
    public enum ViewStyle { MultiBand, SingleBand }
    public enum SelectType { Default, Single }
    public enum SortIndicator { None, Ascending }

    public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);
    public delegate void DoubleClickRowEventHandler(object sender, DoubleClickRowEventArgs e);

    public class InitializeLayoutEventArgs : EventArgs
    {
        public InitializeLayoutEventArgs(UltraGridLayout layout)
        {
            Layout = layout;
        }

        public UltraGridLayout Layout { get; private set; }
    }

    public class DoubleClickRowEventArgs : EventArgs
    {
        public DoubleClickRowEventArgs(UltraGridRow row)
        {
            Row = row;
        }

        public UltraGridRow Row { get; private set; }
    }

    public class UltraGrid : Control, ISupportInitialize
    {
        private readonly DataGridView view = new DataGridView();
        private object dataSource;

        public UltraGrid()
        {
            DisplayLayout = new UltraGridLayout();
            view.Dock = DockStyle.Fill;
            view.AllowUserToAddRows = false;
            view.AllowUserToDeleteRows = false;
            view.CellFormatting += OnCellFormatting;
            view.CellDoubleClick += OnCellDoubleClick;
            // A ticked check box reaches the bound row at once, not only when the cell is left.
            view.CurrentCellDirtyStateChanged += delegate { view.CommitEdit(DataGridViewDataErrorContexts.Commit); };
            Controls.Add(view);
        }

        public event InitializeLayoutEventHandler InitializeLayout;
        public event DoubleClickRowEventHandler DoubleClickRow;

        public UltraGridLayout DisplayLayout { get; private set; }

        /// <summary>
        /// Binds the grid anew, then raises InitializeLayout with band 0 built from the bound columns.
        /// </summary>
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                view.DataSource = null;
                view.DataSource = value;
                DisplayLayout.Bands.Clear();
                DisplayLayout.Bands.Add(new UltraGridBand(view));
                if (InitializeLayout != null)
                    InitializeLayout(this, new InitializeLayoutEventArgs(DisplayLayout));
                ApplyLayout();
            }
        }

        public List<UltraGridRow> Rows
        {
            // New row objects are built on every read, so two reads never give the same object.
            // Infragistics keeps one row object per record.
            get { return view.Rows.Cast<DataGridViewRow>().Select(row => new UltraGridRow(row)).ToList(); }
        }

        public UltraGridRow ActiveRow
        {
            get { return view.CurrentRow == null ? null : new UltraGridRow(view.CurrentRow); }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private void ApplyLayout()
        {
            UltraGridOverride settings = DisplayLayout.Override;
            view.RowHeadersVisible = settings.RowSelectors != DefaultableBoolean.False;
            view.SelectionMode = settings.CellClickAction == CellClickAction.RowSelect ? DataGridViewSelectionMode.FullRowSelect : DataGridViewSelectionMode.RowHeaderSelect;
            view.MultiSelect = settings.SelectTypeRow != SelectType.Single;
            view.AutoSizeColumnsMode = DisplayLayout.AutoFitStyle == AutoFitStyle.ResizeAllColumns ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            foreach (UltraGridColumn column in DisplayLayout.Bands[0].Columns)
            {
                // A click that selects the row does not edit the cell, as in the grid stood in for.
                CellClickAction click = column.CellClickAction == CellClickAction.Default ? settings.CellClickAction : column.CellClickAction;
                column.Column.ReadOnly = settings.AllowUpdate == DefaultableBoolean.False || column.CellActivation == Activation.Disabled || click == CellClickAction.RowSelect;
                if (column.SortIndicator == SortIndicator.Ascending)
                    view.Sort(column.Column, ListSortDirection.Ascending);
            }
        }

        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            UltraGridColumn column = DisplayLayout.Bands[0].Columns[e.ColumnIndex];
            if (column.ValueList != null)
            {
                e.Value = column.ValueList.GetText(e.Value);
                e.FormattingApplied = true;
            }
        }

        private void OnCellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && DoubleClickRow != null)
                DoubleClickRow(this, new DoubleClickRowEventArgs(new UltraGridRow(view.Rows[e.RowIndex])));
        }
    }

    public class UltraGridLayout
    {
        public UltraGridLayout()
        {
            Bands = new List<UltraGridBand>();
            Override = new UltraGridOverride();
        }

        public List<UltraGridBand> Bands { get; private set; }
        public UltraGridOverride Override { get; private set; }
        public AutoFitStyle AutoFitStyle { get; set; }
        public ViewStyle ViewStyle { get; set; }
    }

    public class UltraGridOverride
    {
        public DefaultableBoolean AllowRowFiltering { get; set; }
        public FilterUIType FilterUIType { get; set; }
        public HeaderClickAction HeaderClickAction { get; set; }
        public CellClickAction CellClickAction { get; set; }
        public DefaultableBoolean RowSelectors { get; set; }
        public SelectType SelectTypeRow { get; set; }
        public DefaultableBoolean AllowUpdate { get; set; }
    }

    public class UltraGridBand
    {
        private readonly DataGridView view;

        internal UltraGridBand(DataGridView view)
        {
            this.view = view;
            Columns = new ColumnsCollection(view.Columns.Cast<DataGridViewColumn>().Select(column => new UltraGridColumn(column)));
            Override = new UltraGridOverride();
        }

        public ColumnsCollection Columns { get; private set; }
        public UltraGridOverride Override { get; private set; }

        /// <summary>
        /// Sizes each column to its content; where the columns fill the width, in proportion to it.
        /// </summary>
        public void PerformAutoResizeColumns(bool sizeHiddenColumns, PerformAutoSizeType autoSizeType)
        {
            DataGridViewAutoSizeColumnsMode mode = view.AutoSizeColumnsMode;
            view.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            view.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            foreach (DataGridViewColumn column in view.Columns)
            {
                column.FillWeight = column.Width;
            }
            view.AutoSizeColumnsMode = mode;
            view.PerformLayout();
        }
    }

    public class ColumnsCollection : List<UltraGridColumn>
    {
        internal ColumnsCollection(IEnumerable<UltraGridColumn> columns) : base(columns)
        {
        }

        /// <summary>
        /// The column bound to that field; a key the band lacks throws.
        /// </summary>
        public UltraGridColumn this[string key]
        {
            get
            {
                UltraGridColumn column = Find(c => c.Key == key);
                if (column == null)
                    throw new ArgumentException("Key not found: " + key, "key");
                return column;
            }
        }
    }

    public class UltraGridColumn
    {
        internal UltraGridColumn(DataGridViewColumn column)
        {
            Column = column;
            Header = new ColumnHeader(column);
        }

        internal DataGridViewColumn Column { get; private set; }
        public string Key { get { return Column.DataPropertyName; } }
        public Type DataType { get { return Column.ValueType; } }
        public int Index { get { return Column.Index; } }
        public ColumnHeader Header { get; private set; }
        public bool Hidden { get { return !Column.Visible; } set { Column.Visible = !value; } }
        public string Format { get { return Column.DefaultCellStyle.Format; } set { Column.DefaultCellStyle.Format = value; } }
        public IFormatProvider FormatInfo { get { return Column.DefaultCellStyle.FormatProvider; } set { Column.DefaultCellStyle.FormatProvider = value; } }
        public string MaskInput { get; set; }
        public Activation CellActivation { get; set; }
        public CellClickAction CellClickAction { get; set; }
        public SortIndicator SortIndicator { get; set; }
        public BindableValueList ValueList { get; set; }
    }

    public class ColumnHeader
    {
        private readonly DataGridViewColumn column;

        internal ColumnHeader(DataGridViewColumn column)
        {
            this.column = column;
        }

        public string Caption { get { return column.HeaderText; } set { column.HeaderText = value; } }
        public int VisiblePosition { get { return column.DisplayIndex; } set { column.DisplayIndex = value; } }
        public string ToolTipText { get { return column.ToolTipText; } set { column.ToolTipText = value; } }
    }

    public class UltraGridRow
    {
        internal UltraGridRow(DataGridViewRow row)
        {
            object item = row.DataBoundItem;
            Cells = TypeDescriptor.GetProperties(item).Cast<PropertyDescriptor>().ToDictionary(property => property.Name, property => new UltraGridCell(property.GetValue(item)));
        }

        /// <summary>
        /// The row's bound values, by field name.
        /// </summary>
        public Dictionary<string, UltraGridCell> Cells { get; private set; }
    }

    /// <summary>
    /// The filter row is not drawn, so no row is one.
    /// </summary>
    public class UltraGridFilterRow : UltraGridRow
    {
        private UltraGridFilterRow(DataGridViewRow row) : base(row)
        {
        }
    }

    public class UltraGridCell
    {
        internal UltraGridCell(object value)
        {
            Value = value;
        }

        /// <summary>
        /// Read once when the row object is built and never set again. In Infragistics a cell's
        /// Value can be set, and it reads the current data.
        /// </summary>
        public object Value { get; private set; }
    }
}
