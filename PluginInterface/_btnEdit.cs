using System;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;

namespace PluginInterface
{
    /// <summary>A lookup over the rows of _sSQL (loaded into ds.Tables[0] when _sSQL is set; value = the first column,
    /// display = _sViewValue). Combo drops the rows down, Ellipsis opens a chooser listing them (raising _topmost first;
    /// the host module _moduleName is not part of the plug-in), Delete clears the choice.</summary>
    public class _btnEdit : LookUpEdit
    {
        public delegate void topmost();
        public event topmost _topmost;
        public DataSet ds = new DataSet();
        string sql = "", view = "";
        public string _moduleName { get; set; } = "";
        public int _user_id { get; set; } = -1;
        public bool IsForBarcode { get; set; }

        public _btnEdit() { ButtonClick += OnButton; }

        public string _sSQL
        {
            get { return sql; }
            set
            {
                sql = value ?? "";
                if (sql.Trim().Length == 0) return;
                FormPlugin.DBRes.Fill(ds, sql, "list");
                var t = ds.Tables["list"];
                Properties.ValueMember = t.Columns.Count > 0 ? t.Columns[0].ColumnName : "";
                Properties.DataSource = t;
            }
        }

        public string _sViewValue { get { return view; } set { view = value ?? ""; Properties.DisplayMember = view; } }

        /// <summary>The first column of the chosen row as an int; -1 when none. Setting it selects and shows that row.</summary>
        public int _choosed_id
        {
            get { int i; return FormPlugin.NULL.Contains(EditValue) || !int.TryParse(Convert.ToString(EditValue), out i) ? -1 : i; }
            set { EditValue = value == -1 ? null : (object)value; }
        }

        void OnButton(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == ButtonPredefines.Delete) EditValue = null;
            else if (e.Button.Kind == ButtonPredefines.Ellipsis && !Properties.ReadOnly) Choose();
        }

        void Choose()
        {
            _topmost?.Invoke();
            var t = ds.Tables["list"];
            var list = new ListBox { Name = "list", Dock = DockStyle.Fill, IntegralHeight = false };
            var ok = new Button { Name = "ok", Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            using (var f = new Form { Name = "chooser", Text = _moduleName, Size = new Size(320, 400), StartPosition = FormStartPosition.CenterParent,
                                      MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false, AcceptButton = ok })
            {
                f.Controls.Add(list);
                f.Controls.Add(ok);
                if (t != null && t.Columns.Count > 0)
                {
                    list.DisplayMember = view.Length > 0 ? view : t.Columns[0].ColumnName;
                    list.ValueMember = t.Columns[0].ColumnName;
                    list.DataSource = t;
                    if (!FormPlugin.NULL.Contains(EditValue))
                        for (int i = 0; i < t.Rows.Count; i++)
                            if (Convert.ToString(t.Rows[i][0]) == Convert.ToString(EditValue)) list.SelectedIndex = i;
                }
                list.DoubleClick += (s, e) => { if (list.SelectedIndex >= 0) f.DialogResult = DialogResult.OK; };
                if (f.ShowDialog(FindForm()) == DialogResult.OK && list.SelectedIndex >= 0) EditValue = list.SelectedValue;
            }
        }
    }

    public static class _static
    {
        /// <summary>No art ships: every key gives the same blank (transparent 16x16) image.</summary>
        public static readonly ResourceManager rm = new BlankImages();

        class BlankImages : ResourceManager
        {
            readonly Bitmap blank = new Bitmap(16, 16);
            public override object GetObject(string name) { return blank; }
            public override object GetObject(string name, CultureInfo culture) { return blank; }
        }

        /// <summary>True when the mouse event hit a data row of view.</summary>
        public static bool _MouseCheck(MouseEventArgs e, GridView view)
        {
            var hi = view.CalcHitInfo(e.Location);
            return (hi.InRow || hi.InRowCell) && hi.RowHandle >= 0;
        }
    }
}
