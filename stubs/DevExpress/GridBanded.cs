// Stand-in for the DevExpress WinForms suite (XtraGrid banded view), own code written from the project's callers.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    /// <summary>A grid view whose visible columns are grouped under bands (a hidden band hides its columns).</summary>
    public partial class BandedGridView : GridView
    {
        public BandedGridView() { Bands = new GridBandCollection(this); }
        public GridBandCollection Bands { get; }

        /// <summary>Visible bands in VisibleIndex order (then collection order).</summary>
        internal List<GridBand> VisibleBands =>
            Bands.Select((b, i) => (b, i)).Where(t => t.b.Visible)
                 .OrderBy(t => t.b.VisibleIndex < 0 ? int.MaxValue : t.b.VisibleIndex).ThenBy(t => t.i).Select(t => t.b).ToList();

        internal override List<GridColumn> VisibleColumnList => VisibleBands.SelectMany(b => b.vis).ToList();
    }

    public partial class BandedGridColumn : GridColumn
    {
        public GridBand OwnerBand { get; internal set; }
    }

    public partial class GridBand
    {
        bool visible = true; int visibleIndex = -1;
        internal readonly List<GridColumn> vis = new List<GridColumn>();
        public GridBand() { Columns = new GridBandColumnCollection(this); }
        public string Name { get; set; }
        public string Caption { get; set; } = "";
        public int Width { get; set; } = 75;
        public int MinWidth { get; set; }
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public GridBandColumnCollection Columns { get; }
        public BandedGridView View { get; internal set; }
        public bool Visible { get => visible; set { visible = value; View?.OnLayoutChanged(); } }
        public int VisibleIndex { get => visibleIndex; set { visibleIndex = value; View?.OnLayoutChanged(); } }
        public override string ToString() => Caption;
    }

    public partial class GridBandCollection : Collection<GridBand>
    {
        readonly BandedGridView view;
        public GridBandCollection(BandedGridView view) { this.view = view; }
        public void AddRange(GridBand[] bands) { foreach (var b in bands) Add(b); }
        /// <summary>
        /// Only insertion is handled here: a band removed from this collection keeps its View, and
        /// the view gets no layout notice. Removing a band from the library's collection updates
        /// the view.
        /// </summary>
        protected override void InsertItem(int index, GridBand item) { base.InsertItem(index, item); item.View = view; view.OnLayoutChanged(); }
    }

    public partial class GridBandColumnCollection : Collection<BandedGridColumn>
    {
        readonly GridBand band;
        public GridBandColumnCollection(GridBand band) { this.band = band; }
        protected override void InsertItem(int index, BandedGridColumn item)
        {
            base.InsertItem(index, item);
            item.OwnerBand = band; item.Attach(); band.View?.OnLayoutChanged();
        }
    }
}
