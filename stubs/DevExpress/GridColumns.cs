// Stand-in for the DevExpress WinForms suite (XtraGrid columns and summaries), own code written from the project's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public enum ColumnFilterMode { Value, DisplayText }

    public partial class GridSummaryItem
    {
        public GridSummaryItem() { }
        public GridSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat)
        { SummaryType = summaryType; FieldName = fieldName; DisplayFormat = displayFormat; }
        public SummaryItemType SummaryType { get; set; } = SummaryItemType.None;
        public string FieldName { get; set; }
        public string DisplayFormat { get; set; }
    }

    public partial class GridColumnSummaryItem : GridSummaryItem
    {
        public GridColumnSummaryItem() { }
        public GridColumnSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat) : base(summaryType, fieldName, displayFormat) { }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>Match kind of a column's auto-filter text (Default = Contains).</summary>
    public enum AutoFilterCondition { Default, Like, Equals, Contains, BeginsWith, EndsWith }

    public partial class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool ReadOnly { get; set; }
        public DefaultBoolean AllowSort { get; set; } = DefaultBoolean.Default;
    }

    public partial class OptionsColumnFilter
    {
        public bool AllowFilter { get; set; } = true;
        public AutoFilterCondition AutoFilterCondition { get; set; }
    }

    public partial class GridColumnSummaryItemCollection : Collection<GridSummaryItem>
    {
        public void AddRange(GridSummaryItem[] items) { foreach (var i in items) Add(i); }
    }

    public partial class GridColumn
    {
        string filterText; ColumnSortOrder sortOrder; int pendVis = -1;
        public GridColumn() { }
        public string Name { get; set; }
        public string Caption { get; set; } = "";
        public string FieldName { get; set; } = "";
        public string ToolTip { get; set; }
        public int Width { get; set; } = 75;
        public object Tag { get; set; }
        public RepositoryItem ColumnEdit { get; set; }
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
        public ColumnFilterMode FilterMode { get; set; }
        public GridColumnSummaryItemCollection Summary { get; } = new GridColumnSummaryItemCollection();
        /// <summary>The view whose Columns hold this column.</summary>
        public GridView View { get; internal set; }

        /// <summary>Auto-filter row text of this column; non-empty text filters the view's rows
        /// (match kind: OptionsFilter.AutoFilterCondition; text compared without case).</summary>
        public string FilterText
        {
            get => filterText ?? "";
            set { if (FilterText == (value ?? "")) return; filterText = value; View?.OnFilterChanged(this); }
        }

        public ColumnSortOrder SortOrder
        {
            get => sortOrder;
            set { if (sortOrder == value) return; sortOrder = value; View?.OnSortChanged(this); }
        }

        /// <summary>The footer text of the column's summaries for the view's current rows.</summary>
        public string SummaryText => View == null ? "" : string.Join(" ", Summary.Select(View.SummaryText));

        /// <summary>The ordered list of visible columns this column belongs to (its band's in a banded view).</summary>
        internal List<GridColumn> VisList =>
            this is BandedGridColumn b && b.OwnerBand != null ? b.OwnerBand.vis :
            View != null && !(View is BandedGridView) ? View.vis : null;

        public bool Visible
        {
            get => VisibleIndex >= 0;
            set { if (value != Visible) VisibleIndex = value ? int.MaxValue : -1; }
        }

        public int VisibleIndex
        {
            get { var l = VisList; return l == null ? pendVis : l.IndexOf(this); }
            set
            {
                var l = VisList;
                if (l == null) { pendVis = value; return; }
                l.Remove(this);
                if (value >= 0) l.Insert(Math.Min(value, l.Count), this);
                View?.OnLayoutChanged();
            }
        }

        /// <summary>Called when the column joins a view or band: applies a visibility set before.</summary>
        internal void Attach()
        {
            var l = VisList;
            if (l != null && pendVis >= 0 && !l.Contains(this)) l.Insert(Math.Min(pendVis, l.Count), this);
        }

        /// <summary>Display text of a value: ColumnEdit's text (lookups, own formats) or DisplayFormat.</summary>
        public string GetDisplayText(object value)
        {
            if (value == null || value is DBNull) return "";
            if (ColumnEdit != null && (DisplayFormat.FormatType == FormatType.None || ColumnEdit.DisplayFormat.FormatType != FormatType.None || ColumnEdit is RepositoryItemLookUpEditBase))
                return ColumnEdit.GetDisplayText(value);
            if (DisplayFormat.FormatType != FormatType.None) return DisplayFormat.GetDisplayText(value);
            return value is DateTime d ? d.ToString(d.TimeOfDay.Ticks == 0 ? "d" : "g") : Convert.ToString(value);
        }

        public override string ToString() => Caption.Length > 0 ? Caption : FieldName;
    }

    /// <summary>A view's columns; the string indexer finds a column by FieldName (then by Name).</summary>
    public partial class GridColumnCollection : Collection<GridColumn>
    {
        readonly GridView view;
        public GridColumnCollection(GridView view) { this.view = view; }
        public GridColumn this[string fieldName] =>
            this.FirstOrDefault(c => c.FieldName == fieldName) ?? this.FirstOrDefault(c => c.Name == fieldName);
        public void AddRange(GridColumn[] columns) { foreach (var c in columns) Add(c); }
        /// <summary>
        /// Only insertion is handled here: a column removed from this collection keeps its View and
        /// stays in the view's visible list, so it is still shown. Removing a column from the
        /// library's collection takes it out of the view.
        /// </summary>
        protected override void InsertItem(int index, GridColumn item)
        {
            base.InsertItem(index, item);
            item.View = view; item.Attach(); view.OnLayoutChanged();
        }
    }
}
