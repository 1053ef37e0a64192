// Stand-in for the DevExpress WinForms suite (XtraTreeList), own code written from the project's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);
    public class FocusedNodeChangedEventArgs : EventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) { OldNode = oldNode; Node = node; }
        public TreeListNode OldNode { get; }
        public TreeListNode Node { get; }
    }

    public partial class TreeListOptionsBehavior { public bool Editable { get; set; } = true; }
    public partial class TreeListOptionsMenu { public bool EnableColumnMenu { get; set; } = true; public bool EnableFooterMenu { get; set; } = true; }
    public partial class TreeListOptionsView { public bool AutoWidth { get; set; } = true; }

    /// <summary>A tree over a DataTable/DataView: each row is a node, its parent the row whose KeyFieldName value equals
    /// the row's ParentFieldName value (names matched without case); rows with no such parent are roots.
    /// Shown as a TreeView whose node text is the visible columns' values.</summary>
    public partial class TreeList : TreeView, ISupportInitialize
    {
        object dataSource; TreeListNode focused; bool quiet;
        readonly List<TreeListNode> all = new List<TreeListNode>();

        public TreeList() { HideSelection = false; Nodes = new TreeListNodes(); Columns = new TreeListColumnCollection(); }
        public TreeListColumnCollection Columns { get; }
        public string KeyFieldName { get; set; } = "ID";
        public string ParentFieldName { get; set; } = "ParentID";
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        /// <summary>The root nodes.</summary>
        public new TreeListNodes Nodes { get; }
        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>Setting it rebuilds the nodes and focuses the first root node.</summary>
        public object DataSource { get => dataSource; set { dataSource = value; Rebuild(); } }

        /// <summary>The focused node; setting it (by code or by a click) raises FocusedNodeChanged when it changes.</summary>
        public TreeListNode FocusedNode
        {
            get => focused;
            set
            {
                if (value == focused) return;
                var old = focused; focused = value;
                quiet = true;
                try { SelectedNode = value?.tn; value?.tn.EnsureVisible(); } finally { quiet = false; }
                FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(old, value));
            }
        }
        public void SetFocusedNode(TreeListNode node) => FocusedNode = node;

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            if (!quiet) FocusedNode = e.Node?.Tag as TreeListNode;
        }

        public TreeListNode FindNodeByKeyID(object keyID) => FindNodeByFieldValue(KeyFieldName, keyID);
        public TreeListNode FindNodeByFieldValue(string fieldName, object value) => all.FirstOrDefault(n => Key(n[fieldName]) == Key(value) && Key(value) != null);

        /// <summary>Comparable form of a key: numbers by value, other values by text, null for null/DBNull.</summary>
        internal static string Key(object v)
        {
            if (v == null || v is DBNull) return null;
            if (v.GetType().IsPrimitive || v is decimal)
                try { return Convert.ToDecimal(v).ToString("G29", CultureInfo.InvariantCulture); } catch (Exception) { }
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        static DataColumn Col(DataTable t, string name) =>
            t == null || string.IsNullOrEmpty(name) ? null : t.Columns.Cast<DataColumn>().FirstOrDefault(c => string.Equals(c.ColumnName, name, StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// The nodes are built only when DataSource is set, so rows added, edited or deleted in the
        /// table afterwards leave the tree as it was, unlike DevExpress, which follows the bound
        /// data's change notifications.
        /// </summary>
        void Rebuild()
        {
            // Only a DataTable or a DataView is read here; any other source, such as a
            // BindingSource or a list of objects, gives an empty tree, unlike DevExpress, which
            // binds those as well.
            var dv = dataSource as DataView; var t = dv?.Table ?? dataSource as DataTable;
            var rows = dv != null ? dv.Cast<DataRowView>().Select(r => r.Row).ToList()
                : t != null ? t.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted).ToList() : new List<DataRow>();
            DataColumn kc = Col(t, KeyFieldName), pc = Col(t, ParentFieldName);
            all.Clear(); Nodes.list.Clear();
            foreach (var r in rows) all.Add(new TreeListNode(this, r) { Id = all.Count });
            var byKey = new Dictionary<string, TreeListNode>();
            if (kc != null) foreach (var n in all) { var k = Key(n.row[kc]); if (k != null && !byKey.ContainsKey(k)) byKey[k] = n; }
            foreach (var n in all)
            {
                var k = pc == null ? null : Key(n.row[pc]);
                TreeListNode p = null;
                if (k != null && byKey.TryGetValue(k, out p))
                    for (var a = p; a != null; a = a.ParentNode) if (a == n) { p = null; break; }
                n.ParentNode = p;
                (p?.Nodes ?? Nodes).list.Add(n);
            }
            quiet = true;
            try
            {
                BeginUpdate();
                base.Nodes.Clear();
                foreach (var n in Nodes) Add(base.Nodes, n);
                EndUpdate();
            }
            finally { quiet = false; }
            var old = focused; focused = null;
            if (Nodes.Count > 0) FocusedNode = Nodes[0];
            else if (old != null) FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(old, null));
        }

        void Add(TreeNodeCollection into, TreeListNode n)
        {
            var cols = Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
            if (cols.Count == 0 && Columns.Count > 0) cols.Add(Columns[0]);
            // Each node is a single TreeView line of the visible columns' raw values joined by two
            // spaces, where DevExpress draws the columns as a grid with headers, so Width and
            // AppearanceHeader have no effect in this stub.
            n.tn = new TreeNode(string.Join("  ", cols.Select(c => Convert.ToString(n[c])))) { Tag = n };
            into.Add(n.tn);
            foreach (var ch in n.Nodes) Add(n.tn.Nodes, ch);
        }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public partial class TreeListColumn
    {
        public string Name { get; set; }
        public string Caption { get; set; } = "";
        public string FieldName { get; set; } = "";
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; } = -1;
        public int Width { get; set; } = 75;
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public override string ToString() => Caption;
    }

    public partial class TreeListColumnCollection : Collection<TreeListColumn>
    {
        public TreeListColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);
        public void AddRange(TreeListColumn[] columns) { foreach (var c in columns) Add(c); }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public partial class TreeListNode
    {
        internal readonly DataRow row; internal TreeNode tn;
        internal TreeListNode(TreeList tree, DataRow row) { TreeList = tree; this.row = row; }
        public TreeList TreeList { get; }
        public int Id { get; internal set; }
        public TreeListNode ParentNode { get; internal set; }
        public TreeListNodes Nodes { get; } = new TreeListNodes();
        /// <summary>The row's value in a column found by name without case; null if there is no such column.</summary>
        public object this[string fieldName]
        {
            get
            {
                if (row.RowState == DataRowState.Deleted || row.RowState == DataRowState.Detached || string.IsNullOrEmpty(fieldName)) return null;
                int i = row.Table.Columns.IndexOf(fieldName);
                if (i < 0) i = row.Table.Columns.Cast<DataColumn>().ToList().FindIndex(c => string.Equals(c.ColumnName, fieldName, StringComparison.OrdinalIgnoreCase));
                return i < 0 ? null : row[i];
            }
        }
        public object this[TreeListColumn column] => column == null ? null : this[column.FieldName];
    }

    public partial class TreeListNodes : DevExpress.Utils.ItemList<TreeListNode>
    {
    }
}
