// Stand-in for the DevExpress WinForms suite (XtraGrid views), own code written from the project's callers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;

namespace DevExpress.XtraGrid.Views.Base
{
    public enum GridAnimationType { Default, AnimateAllContent, AnimateFocusedItem, NeverAnimate }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value) { RowHandle = rowHandle; Column = column; Value = value; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object Value { get; }
    }

    public partial class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public GridControl GridControl { get; set; }
        public object DataSource => GridControl?.DataSource;
        /// <summary>Raised for keys pressed in the grid while no cell editor is open (sender: the view).</summary>
        public event KeyEventHandler KeyDown;
        internal void RaiseKeyDown(KeyEventArgs e) => KeyDown?.Invoke(this, e);
        internal virtual void Bind(object source) { }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public partial class ColumnView : BaseView { }

    /// <summary>The view's auto-filter: Clear() empties every column's FilterText.</summary>
    public partial class ViewFilter
    {
        readonly Grid.GridView view;
        internal ViewFilter(Grid.GridView view) { this.view = view; }
        public bool IsEmpty => view.Columns.All(c => c.FilterText.Length == 0);
        public void Clear() { foreach (var c in view.Columns) c.FilterText = ""; }
    }

    public partial class GridColumnSortInfoCollection
    {
        readonly Grid.GridView view;
        internal GridColumnSortInfoCollection(Grid.GridView view) { this.view = view; }
        public int Count => view.sortCols.Count;
        public void Clear() => view.ClearSorting();
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GridMultiSelectMode { RowSelect, CellSelect }

    /// <summary>What lies under a point of the grid (GridView.CalcHitInfo).</summary>
    public partial class GridHitInfo
    {
        public bool InRow { get; internal set; }
        public bool InRowCell { get; internal set; }
        public bool InColumn { get; internal set; }
        public int RowHandle { get; internal set; } = GridControl.InvalidRowHandle;
        public GridColumn Column { get; internal set; }
    }

    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);
    public class RowCellStyleEventArgs : EventArgs
    {
        public RowCellStyleEventArgs(int rowHandle, GridColumn column, AppearanceObject appearance, object cellValue)
        { RowHandle = rowHandle; Column = column; Appearance = appearance; CellValue = cellValue; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public AppearanceObject Appearance { get; }
        public object CellValue { get; }
    }

    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);
    public class RowStyleEventArgs : EventArgs
    {
        public RowStyleEventArgs(int rowHandle, AppearanceObject appearance) { RowHandle = rowHandle; Appearance = appearance; }
        public int RowHandle { get; }
        public AppearanceObject Appearance { get; }
    }

    public partial class GridViewAppearances
    {
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject OddRow { get; } = new AppearanceObject();
    }
    public partial class GridOptionsView
    {
        public bool ColumnAutoWidth { get; set; } = true;
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowFooter { get; set; }
        public bool ShowAutoFilterRow { get; set; }
        public bool ShowIndicator { get; set; } = true;
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
        public GridAnimationType AnimationType { get; set; }
    }
    public partial class GridOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
    }
    public partial class GridOptionsSelection
    {
        public bool MultiSelect { get; set; }
        public GridMultiSelectMode MultiSelectMode { get; set; }
    }
    public partial class OptionsColumnLayout { public bool StoreAllOptions { get; set; } public bool StoreAppearance { get; set; } }
    public partial class GridOptionsLayout
    {
        public OptionsColumnLayout Columns { get; } = new OptionsColumnLayout();
        public bool StoreAllOptions { get; set; }
        public bool StoreAppearance { get; set; }
    }
    public partial class GridOptionsMenu { public bool EnableFooterMenu { get; set; } = true; public bool EnableColumnMenu { get; set; } = true; }

    /// <summary>A grid of rows and columns over a DataTable/DataView. Row handles index the current (filtered, sorted) rows.</summary>
    public partial class GridView : ColumnView
    {
        internal readonly List<GridColumn> vis = new List<GridColumn>();
        internal readonly List<GridColumn> sortCols = new List<GridColumn>();
        DataTable table; DataView source; List<DataRow> rows = new List<DataRow>(); bool dirty;
        DataRow focusRow; int focusIdx; GridColumn focusCol;
        readonly Dictionary<DataRow, HashSet<GridColumn>> sel = new Dictionary<DataRow, HashSet<GridColumn>>();
        int anchorRow; GridColumn anchorCol;
        DataRow editRow; GridColumn editCol;
        internal int topRow;

        public GridView() { Columns = new GridColumnCollection(this); ActiveFilter = new ViewFilter(this); SortInfo = new GridColumnSortInfoCollection(this); }
        public GridColumnCollection Columns { get; }
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsLayout OptionsLayout { get; } = new GridOptionsLayout();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public int ColumnPanelRowHeight { get; set; } = -1;
        public ViewFilter ActiveFilter { get; }
        public GridColumnSortInfoCollection SortInfo { get; }

        public event RowCellStyleEventHandler RowCellStyle;
        public event RowStyleEventHandler RowStyle;
        public event CellValueChangedEventHandler CellValueChanged;

        // ---------------------------------------------------------------- data
        internal override void Bind(object src)
        {
            HideEditor();
            if (table != null) { table.RowChanged -= RowChanged; table.RowDeleted -= RowChanged; table.TableCleared -= Cleared; table.ColumnChanged -= CellChanged; }
            source = src as DataView; table = source?.Table ?? src as DataTable;
            if (table != null) { table.RowChanged += RowChanged; table.RowDeleted += RowChanged; table.TableCleared += Cleared; table.ColumnChanged += CellChanged; }
            if (Columns.Count == 0 && table != null && !(this is BandedGridView))
                foreach (DataColumn dc in table.Columns) Columns.Add(new GridColumn { FieldName = dc.ColumnName, Caption = dc.ColumnName, Visible = true });
            sel.Clear(); focusRow = null; focusIdx = 0; topRow = 0; dirty = true;
            Refresh();
        }
        void RowChanged(object s, DataRowChangeEventArgs e) { if (e.Action != DataRowAction.Change) dirty = true; Refresh(); }
        void Cleared(object s, DataTableClearEventArgs e) { dirty = true; Refresh(); }
        void CellChanged(object s, DataColumnChangeEventArgs e) => Refresh();
        internal void Refresh() { var g = GridControl; if (g != null && g.IsHandleCreated && !g.InvokeRequired) g.Invalidate(); }
        internal void OnLayoutChanged() => Refresh();
        internal void OnFilterChanged(GridColumn c) { dirty = true; GridControl?.SyncFilterBox(c); Refresh(); }
        internal void OnSortChanged(GridColumn c)
        {
            sortCols.Remove(c);
            if (c.SortOrder != ColumnSortOrder.None) sortCols.Add(c);
            dirty = true; Refresh();
        }

        internal List<DataRow> Rows { get { if (dirty) Rebuild(); return rows; } }

        void Rebuild()
        {
            dirty = false;
            IEnumerable<DataRow> src = source != null ? source.Cast<DataRowView>().Select(v => v.Row)
                : table != null ? table.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted && r.RowState != DataRowState.Detached)
                : Enumerable.Empty<DataRow>();
            var filters = Columns.Where(c => c.FilterText.Length > 0).ToList();
            if (filters.Count > 0) src = src.Where(r => filters.All(c => Matches(r, c)));
            if (sortCols.Count > 0) src = src.OrderBy(r => r, Comparer<DataRow>.Create(CompareRows));
            rows = src.ToList();
            int i = focusRow != null ? rows.IndexOf(focusRow) : -1;
            if (i < 0) i = Math.Max(0, Math.Min(focusIdx, rows.Count - 1));
            focusIdx = rows.Count == 0 ? 0 : i; focusRow = rows.Count == 0 ? null : rows[focusIdx];
        }

        static object Field(DataRow r, string field) =>
            r == null || string.IsNullOrEmpty(field) || r.RowState == DataRowState.Deleted || r.RowState == DataRowState.Detached || !r.Table.Columns.Contains(field) ? null : r[field];

        bool Matches(DataRow r, GridColumn c)
        {
            object v = Field(r, c.FieldName);
            if (v == null || v is DBNull) return false;
            string f = c.FilterText;
            var cond = c.OptionsFilter.AutoFilterCondition;
            bool numeric = v is decimal || v is double || v is float || v is int || v is long || v is short || v is byte;
            if (cond == AutoFilterCondition.Equals && numeric && c.FilterMode == ColumnFilterMode.Value && decimal.TryParse(f, out var d))
                return Convert.ToDecimal(v) == d;
            string t = c.FilterMode == ColumnFilterMode.DisplayText || c.ColumnEdit != null || v is DateTime || v is bool ? c.GetDisplayText(v) : Convert.ToString(v);
            switch (cond)
            {
                case AutoFilterCondition.Equals: return string.Equals(t, f, StringComparison.CurrentCultureIgnoreCase);
                case AutoFilterCondition.BeginsWith: case AutoFilterCondition.Like: return t.StartsWith(f, StringComparison.CurrentCultureIgnoreCase);
                case AutoFilterCondition.EndsWith: return t.EndsWith(f, StringComparison.CurrentCultureIgnoreCase);
                default: return t.IndexOf(f, StringComparison.CurrentCultureIgnoreCase) >= 0;
            }
        }

        int CompareRows(DataRow a, DataRow b)
        {
            foreach (var c in sortCols)
            {
                int r = CompareValues(Field(a, c.FieldName), Field(b, c.FieldName));
                if (r != 0) return c.SortOrder == ColumnSortOrder.Descending ? -r : r;
            }
            return 0;
        }
        static int CompareValues(object a, object b)
        {
            bool na = a == null || a is DBNull, nb = b == null || b is DBNull;
            if (na || nb) return na == nb ? 0 : na ? -1 : 1;
            if (a.GetType() == b.GetType() && a is IComparable ca) return ca.CompareTo(b);
            try { return Convert.ToDecimal(a).CompareTo(Convert.ToDecimal(b)); }
            catch (Exception) { return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture); }
        }

        public void ClearSorting()
        {
            foreach (var c in sortCols.ToList()) c.SortOrder = ColumnSortOrder.None;
        }

        internal string SummaryText(GridSummaryItem s)
        {
            var rs = Rows; object v;
            var vals = s.SummaryType == SummaryItemType.Count ? null
                : rs.Select(r => Field(r, s.FieldName)).Where(x => x != null && !(x is DBNull)).Select(x => Convert.ToDecimal(x)).ToList();
            switch (s.SummaryType)
            {
                case SummaryItemType.Count: v = rs.Count; break;
                case SummaryItemType.Sum: v = vals.Sum(); break;
                case SummaryItemType.Min: v = vals.Count > 0 ? vals.Min() : (object)null; break;
                case SummaryItemType.Max: v = vals.Count > 0 ? vals.Max() : (object)null; break;
                case SummaryItemType.Average: v = vals.Count > 0 ? vals.Average() : (object)null; break;
                default: return "";
            }
            if (v == null) return "";
            try { return string.IsNullOrEmpty(s.DisplayFormat) ? v.ToString() : string.Format(s.DisplayFormat, v); }
            catch (FormatException) { return v.ToString(); }
        }

        // ---------------------------------------------------------------- rows and cells
        public int RowCount => Rows.Count;
        internal virtual List<GridColumn> VisibleColumnList => vis.ToList();
        /// <summary>Visible columns in display order (band by band in a banded view).</summary>
        public List<GridColumn> VisibleColumns => VisibleColumnList;

        public DataRow GetDataRow(int rowHandle) { var r = Rows; return rowHandle >= 0 && rowHandle < r.Count ? r[rowHandle] : null; }
        public DataRow GetFocusedDataRow() => GetDataRow(FocusedRowHandle);
        public object GetRowCellValue(int rowHandle, string fieldName) => Field(GetDataRow(rowHandle), fieldName);
        public object GetRowCellValue(int rowHandle, GridColumn column) => column == null ? null : GetRowCellValue(rowHandle, column.FieldName);
        public string GetRowCellDisplayText(int rowHandle, GridColumn column) => column == null ? "" : column.GetDisplayText(GetRowCellValue(rowHandle, column));
        public string GetRowCellDisplayText(int rowHandle, string fieldName) => GetRowCellDisplayText(rowHandle, Columns[fieldName]);
        public void SetRowCellValue(int rowHandle, string fieldName, object value) => SetRowCellValue(rowHandle, Columns[fieldName] ?? new GridColumn { FieldName = fieldName }, value);
        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            var r = GetDataRow(rowHandle);
            if (r == null || column == null || !r.Table.Columns.Contains(column.FieldName)) return;
            r[column.FieldName] = value ?? DBNull.Value;
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, r[column.FieldName]));
        }
        /// <summary>Index of the handle's row in the bound DataTable's Rows (or DataView); -1 if none.</summary>
        public int GetDataSourceRowIndex(int rowHandle)
        {
            var r = GetDataRow(rowHandle);
            if (r == null) return -1;
            if (source != null) { for (int i = 0; i < source.Count; i++) if (source[i].Row == r) return i; return -1; }
            return table.Rows.IndexOf(r);
        }
        public int GetRowHandle(int dataSourceIndex)
        {
            DataRow r = source != null ? (dataSourceIndex >= 0 && dataSourceIndex < source.Count ? source[dataSourceIndex].Row : null)
                : table != null && dataSourceIndex >= 0 && dataSourceIndex < table.Rows.Count ? table.Rows[dataSourceIndex] : null;
            int h = r == null ? -1 : Rows.IndexOf(r);
            return h < 0 ? GridControl.InvalidRowHandle : h;
        }

        // ---------------------------------------------------------------- focus and selection
        /// <summary>The focused row; setting it (clamped to the rows) resets the selection to the focused cell.</summary>
        public int FocusedRowHandle
        {
            get { var r = Rows; return r.Count == 0 ? GridControl.InvalidRowHandle : focusIdx; }
            set { var r = Rows; if (r.Count > 0) FocusCell(Math.Max(0, Math.Min(value, r.Count - 1)), FocusedColumn, false, false); }
        }
        public GridColumn FocusedColumn
        {
            get { var v = VisibleColumnList; return focusCol != null && v.Contains(focusCol) ? focusCol : v.FirstOrDefault(); }
            set { if (Rows.Count > 0) FocusCell(focusIdx, value, false, false); else focusCol = value; }
        }

        internal void FocusCell(int h, GridColumn col, bool extend, bool toggle)
        {
            if (h != focusIdx || col != focusCol) CloseEditor();
            var r = Rows;
            if (h < 0 || h >= r.Count) return;
            focusIdx = h; focusRow = r[h]; focusCol = col;
            if (OptionsSelection.MultiSelect)
            {
                if (extend) { sel.Clear(); SelectCells(anchorRow, anchorCol, h, col); }
                else if (toggle) { if (IsCellSelected(h, col)) UnselectCell(h, col); else SelectCell(h, col); anchorRow = h; anchorCol = col; }
                else { sel.Clear(); SelectCell(h, col); anchorRow = h; anchorCol = col; }
            }
            GridControl?.MakeVisible(h, col);
            Refresh();
        }

        bool RowMode => OptionsSelection.MultiSelectMode == GridMultiSelectMode.RowSelect;
        public int SelectedRowsCount => GetSelectedRows().Length;
        /// <summary>Handles of the rows holding selected cells, in row order (the focused row when MultiSelect is off).</summary>
        public int[] GetSelectedRows()
        {
            if (!OptionsSelection.MultiSelect) return RowCount > 0 ? new[] { focusIdx } : new int[0];
            var r = Rows; var l = new List<int>();
            for (int i = 0; i < r.Count; i++) if (sel.ContainsKey(r[i])) l.Add(i);
            return l.ToArray();
        }
        /// <summary>The selected cells' columns of a row, in display order.</summary>
        public GridColumn[] GetSelectedCells(int rowHandle) => VisibleColumnList.Where(c => IsCellSelected(rowHandle, c)).ToArray();
        public bool IsCellSelected(int rowHandle, GridColumn column)
        {
            var r = GetDataRow(rowHandle);
            if (r == null) return false;
            if (!OptionsSelection.MultiSelect) return rowHandle == focusIdx && (RowMode || column == FocusedColumn);
            return sel.TryGetValue(r, out var s) && (s == null || s.Contains(column));
        }
        public void SelectCell(int rowHandle, GridColumn column)
        {
            var r = GetDataRow(rowHandle);
            if (r == null || !OptionsSelection.MultiSelect) return;
            if (RowMode) sel[r] = null;
            else if (column != null) { if (!sel.TryGetValue(r, out var s) || s == null) sel[r] = s = new HashSet<GridColumn>(); s.Add(column); }
            Refresh();
        }
        public void UnselectCell(int rowHandle, GridColumn column)
        {
            var r = GetDataRow(rowHandle);
            if (r == null || !sel.TryGetValue(r, out var s)) return;
            if (s == null || RowMode) sel.Remove(r); else { s.Remove(column); if (s.Count == 0) sel.Remove(r); }
            Refresh();
        }
        /// <summary>Selects the block of cells between two corners (rows and display-order columns inclusive).</summary>
        public void SelectCells(int startRowHandle, GridColumn startColumn, int endRowHandle, GridColumn endColumn)
        {
            var v = VisibleColumnList;
            int c1 = Math.Max(0, v.IndexOf(startColumn)), c2 = Math.Max(0, v.IndexOf(endColumn));
            for (int h = Math.Min(startRowHandle, endRowHandle); h <= Math.Max(startRowHandle, endRowHandle); h++)
                for (int c = Math.Min(c1, c2); c <= Math.Max(c1, c2) && c < v.Count; c++) SelectCell(h, v[c]);
        }
        public void SelectAll() { if (RowCount > 0 && VisibleColumnList.Count > 0) SelectCells(0, VisibleColumnList[0], RowCount - 1, VisibleColumnList.Last()); }
        public void ClearSelection() { sel.Clear(); Refresh(); }

        // ---------------------------------------------------------------- editing
        /// <summary>The open cell editor (created by the column's ColumnEdit.CreateEditor()), or null.</summary>
        public BaseEdit ActiveEditor { get; private set; }
        public bool IsEditing => ActiveEditor != null;
        bool CanEdit(GridColumn c) => c != null && OptionsBehavior.Editable && !OptionsBehavior.ReadOnly && c.OptionsColumn.AllowEdit
            && !c.OptionsColumn.ReadOnly && table != null && table.Columns.Contains(c.FieldName) && !table.Columns[c.FieldName].ReadOnly;

        /// <summary>Opens the editor of the focused cell when the view and column allow editing.</summary>
        public void ShowEditor()
        {
            var g = GridControl; var col = FocusedColumn; int h = FocusedRowHandle;
            if (IsEditing || g == null || h < 0 || !CanEdit(col)) return;
            g.MakeVisible(h, col);
            var ed = (col.ColumnEdit ?? new RepositoryItemTextEdit()).CreateEditor();
            ed.EditValue = GetRowCellValue(h, col);
            ed.IsModified = false;
            editRow = GetDataRow(h); editCol = col; ActiveEditor = ed;
            ed.Bounds = g.CellBounds(h, col);
            g.Controls.Add(ed);
            ed.Leave += (s, e) =>
            {
                if (ActiveEditor != ed) return;
                PostEditor();
                if (g.IsHandleCreated) g.BeginInvoke(new Action(() => { if (ActiveEditor == ed && !ed.ContainsFocus && !(ed is ButtonEdit b && b.IsPopupOpen)) HideEditor(); }));
            };
            ed.Focus();
            Refresh();
        }

        /// <summary>Writes the editor's value into the row (raising CellValueChanged when it changed).</summary>
        public bool PostEditor()
        {
            var ed = ActiveEditor;
            if (ed == null || editRow == null || editRow.RowState == DataRowState.Detached || editRow.RowState == DataRowState.Deleted) return false;
            object v = ed.EditValue, old = editRow[editCol.FieldName];
            Type t = editRow.Table.Columns[editCol.FieldName].DataType;
            try
            {
                if (v == null || v is string sv && sv.Length == 0 && t != typeof(string)) v = DBNull.Value;
                else if (!(v is DBNull) && v.GetType() != t) v = Convert.ChangeType(v, t);
            }
            catch (Exception) { return false; }
            if (Equals(old, v)) return true;
            try { editRow[editCol.FieldName] = v; }
            catch (Exception) { return false; }
            int h = Rows.IndexOf(editRow);
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(h, editCol, v));
            return true;
        }

        public void HideEditor()
        {
            var ed = ActiveEditor;
            if (ed == null) return;
            ActiveEditor = null;
            bool had = ed.ContainsFocus;
            var g = GridControl;
            if (had) g?.Focus();
            g?.Controls.Remove(ed);
            ed.Dispose();
            Refresh();
        }

        public void CloseEditor() { PostEditor(); HideEditor(); }

        // ---------------------------------------------------------------- hit test
        /// <summary>What is under a point of the grid control (client coordinates).</summary>
        public GridHitInfo CalcHitInfo(Point pt)
        {
            var hi = new GridHitInfo();
            var g = GridControl;
            if (g == null) return hi;
            var L = g.Lay();
            hi.Column = L.Cols.FirstOrDefault(c => pt.X >= c.X && pt.X < c.X + c.W).Col;
            if (pt.Y >= L.BandH && pt.Y < L.BandH + L.HeadH) hi.InColumn = hi.Column != null;
            else if (L.FiltH > 0 && pt.Y >= L.Top - L.FiltH && pt.Y < L.Top) hi.RowHandle = GridControl.AutoFilterRowHandle;
            else if (pt.Y >= L.Top && pt.Y < L.Top + L.DataH)
            {
                int h = topRow + (pt.Y - L.Top) / L.RH;
                if (h < RowCount && pt.X < L.Right) { hi.InRow = true; hi.RowHandle = h; hi.InRowCell = hi.Column != null; }
            }
            return hi;
        }

        // ---------------------------------------------------------------- painting support
        internal AppearanceObject CellAppearance(int h, GridColumn c, AppearanceObject row, bool gridFocused)
        {
            var a = new AppearanceObject { BackColor = row.BackColor, ForeColor = row.ForeColor };
            if (c.AppearanceCell.Options.UseBackColor) a.BackColor = c.AppearanceCell.BackColor;
            if (c.AppearanceCell.Options.UseForeColor) a.ForeColor = c.AppearanceCell.ForeColor;
            bool multi = OptionsSelection.MultiSelect;
            if (multi ? IsCellSelected(h, c) : h == focusIdx && (c == FocusedColumn && gridFocused))
            { a.BackColor = SystemColors.Highlight; a.ForeColor = SystemColors.HighlightText; }
            else if (h == focusIdx && !multi) { a.BackColor = Color.FromArgb(204, 224, 247); a.ForeColor = SystemColors.WindowText; }
            RowCellStyle?.Invoke(this, new RowCellStyleEventArgs(h, c, a, GetRowCellValue(h, c)));
            return a;
        }
        internal AppearanceObject RowAppearance(int h)
        {
            var a = new AppearanceObject { BackColor = SystemColors.Window, ForeColor = SystemColors.WindowText };
            var odd = h % 2 == 1 ? (OptionsView.EnableAppearanceOddRow ? Appearance.OddRow : null) : (OptionsView.EnableAppearanceEvenRow ? Appearance.EvenRow : null);
            if (odd != null && odd.Options.UseBackColor) a.BackColor = odd.BackColor;
            RowStyle?.Invoke(this, new RowStyleEventArgs(h, a));
            return a;
        }
        internal bool IsNumeric(GridColumn c)
        {
            if (c.ColumnEdit is RepositoryItemLookUpEditBase) return false;
            var t = table != null && table.Columns.Contains(c.FieldName) ? table.Columns[c.FieldName].DataType : null;
            return t == typeof(decimal) || t == typeof(double) || t == typeof(float) || t == typeof(int) || t == typeof(long) || t == typeof(short) || t == typeof(byte);
        }
        internal bool CanSort(GridColumn c) => c.OptionsColumn.AllowSort != DefaultBoolean.False;
        internal bool IsFocusedCell(int h, GridColumn c) => h == focusIdx && c == FocusedColumn;
    }
}

namespace DevExpress.XtraGrid.Views.Layout
{
    /// <summary>Named by a using directive only; no layout view is built.</summary>
    public partial class LayoutView : ColumnView { }
}

namespace DevExpress.XtraGrid.Menu
{
    /// <summary>Named by a using directive only; the grid shows no column menu.</summary>
    public partial class GridViewMenu { }
}
