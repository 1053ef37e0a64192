using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Printing;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace PluginInterface
{
    /// <summary>Host settings the plug-in reads (FormPlugin.DefaultSettings); the host fills them.</summary>
    public class PluginSettings
    {
        public int active_warehouse_id;
        public bool IsSamePriceChecked, is_use_sale_price_unit, is_OF_DB;
        public string FileArchive_Folder = "", FileArchive_DownloadURL = "";
        /// <summary>The user's code; DBRes sends it as @c_num when a query uses @c_num and none was queued.</summary>
        public string c_num = "";
    }

    /// <summary>Base of every plug-in form. The host sets the statics: DBRes.conn (the open SqlConnection; also each form's
    /// default Conn), UserID, DefaultSettings, com_is_supplier, local_macAddress.</summary>
    public class FormPlugin : DevExpress.XtraEditors.XtraForm
    {
        public static DBRes DBRes = new DBRes();
        /// <summary>Contains(x) is true for null and DBNull.</summary>
        public static readonly List<object> NULL = new List<object> { null, DBNull.Value };
        public static int UserID;
        public static PluginSettings DefaultSettings = new PluginSettings();
        public static bool com_is_supplier;
        public static string local_macAddress = "";
        /// <summary>Every message box of PluginInterface goes through here (text, caption, buttons); tests may replace it.</summary>
        public static Func<string, string, MessageBoxButtons, DialogResult> MessageBoxShow = (t, c, b) => MessageBox.Show(t, c, b);
        /// <summary>ToExcel's save dialog: gets the default file name, returns the chosen path or null; tests may replace it.</summary>
        public static Func<string, string> SaveFileNameProvider = name =>
        {
            using (var d = new SaveFileDialog { FileName = name, Filter = "Excel (*.xls)|*.xls" })
                return d.ShowDialog() == DialogResult.OK ? d.FileName : null;
        };

        // The rights read by the last SetPermissionVars; forms made later start with them.
        static bool s_editable, s_see_cost;
        static List<string> s_errors;   // not null while ShowLoading runs its work
        static FLoadingForm s_loading;

        SqlConnection conn;
        public SqlConnection Conn { get { return conn ?? DBRes.conn; } set { conn = value; } }
        public bool isEditable = s_editable, is_can_see_cost = s_see_cost, IsDBChanged, isLoading = true;
        public object[] paramList, resultList;

        /// <summary>Outside ShowLoading: a message box. Inside: recorded, shown when the work ends, and the work counts as failed.</summary>
        public static void SetOrShowErrMsg(string msg)
        {
            if (s_errors != null) s_errors.Add(msg);
            else MessageBoxShow(msg, "", MessageBoxButtons.OK);
        }

        /// <summary>Shows msg in the loading window (nothing outside ShowLoading).</summary>
        public static void SetProcessMsg(string msg)
        {
            if (s_loading == null) return;
            s_loading.label.Text = msg;
            s_loading.Refresh();
        }

        public static void ShowLoading(FLoadingForm.TheProcess process) { ShowLoading(process, null); }

        /// <summary>Runs process to its end on this thread behind a loading window; then shows the messages given during it
        /// (or an exception's message), or, when there were none, runs succeed. Nested calls join the outer one.</summary>
        public static void ShowLoading(FLoadingForm.TheProcess process, FLoadingForm.TheActionIfSucceed succeed)
        {
            if (s_errors != null)
            {
                int n = s_errors.Count;
                try { process(); } catch (Exception ex) { s_errors.Add(ex.Message); }
                if (s_errors.Count == n && succeed != null) succeed();
                return;
            }
            var errors = s_errors = new List<string>();
            s_loading = new FLoadingForm { Owner = Form.ActiveForm };
            try
            {
                s_loading.Show();
                s_loading.Refresh();
                process();
            }
            catch (Exception ex) { errors.Add(ex.Message); }
            finally
            {
                s_errors = null;
                s_loading.Close();
                s_loading.Dispose();
                s_loading = null;
            }
            if (errors.Count > 0) MessageBoxShow(string.Join(Environment.NewLine, errors), "", MessageBoxButtons.OK);
            else if (succeed != null) succeed();
        }

        /// <summary>Print preview of a report, shown modally. report is either
        /// - a System.Drawing.Printing.PrintDocument: its BeginPrint / PrintPage (draw on e.Graphics inside e.MarginBounds, set
        ///   e.HasMorePages for more pages) / EndPrint make the pages; do not read e.PageSettings.PaperSize (it throws when no
        ///   printer is installed); or
        /// - a Control (a form, user control, panel...): its image (DrawToBitmap at its Size) is printed on one page, scaled
        ///   down to fit the margins.
        /// With a printer installed this is a PrintPreviewDialog (the user prints from it). Without one (e.g. Mono without
        /// CUPS, where PrintPreviewDialog cannot render) the pages are drawn on 850x1100 bitmaps (margins 100) and shown in a
        /// plain form named "PrintPreview" (a scrolling panel of PictureBoxes, one per page).</summary>
        public static void ShowPrint(object report)
        {
            var doc = report as PrintDocument;
            if (doc == null)
            {
                var c = (Control)report;
                var bmp = new Bitmap(Math.Max(1, c.Width), Math.Max(1, c.Height));
                c.DrawToBitmap(bmp, new Rectangle(Point.Empty, bmp.Size));
                doc = new PrintDocument();
                doc.PrintPage += (s, e) =>
                {
                    var m = e.MarginBounds;
                    float k = Math.Min(1f, Math.Min((float)m.Width / bmp.Width, (float)m.Height / bmp.Height));
                    e.Graphics.DrawImage(bmp, m.X, m.Y, bmp.Width * k, bmp.Height * k);
                };
            }
            if (doc.PrinterSettings.IsValid)
            {
                using (var d = new PrintPreviewDialog { Document = doc }) d.ShowDialog();
                return;
            }
            Action<string, EventArgs> raise = (name, e) =>
                typeof(PrintDocument).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(doc, new object[] { e });
            var pages = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false, BackColor = Color.Gray };
            raise("OnBeginPrint", new PrintEventArgs());
            for (bool more = true; more && pages.Controls.Count < 500;)
            {
                var b = new Bitmap(850, 1100);
                using (var g = Graphics.FromImage(b))
                {
                    g.Clear(Color.White);
                    var e = new PrintPageEventArgs(g, new Rectangle(100, 100, 650, 900), new Rectangle(0, 0, 850, 1100), doc.DefaultPageSettings);
                    raise("OnPrintPage", e);
                    more = e.HasMorePages && !e.Cancel;
                }
                pages.Controls.Add(new PictureBox { Image = b, SizeMode = PictureBoxSizeMode.AutoSize });
            }
            raise("OnEndPrint", new PrintEventArgs());
            using (var f = new Form { Name = "PrintPreview", Text = doc.DocumentName, Size = new Size(900, 800), StartPosition = FormStartPosition.CenterScreen })
            {
                f.Controls.Add(pages);
                f.ShowDialog();
            }
        }

        /// <summary>True when the file archive's URL answers (any HTTP status).</summary>
        public static bool CheckForInternetConnection()
        {
            try
            {
                var r = WebRequest.Create(DefaultSettings.FileArchive_DownloadURL);
                r.Timeout = 5000;
                r.GetResponse().Close();
                return true;
            }
            catch (WebException ex) when (ex.Response != null) { ex.Response.Close(); return true; }
            catch { return false; }
        }

        /// <summary>Legacy (Windows-1251 based) Mongolian fonts and keyboards put Ө ө Ү ү at the places of Є є Ї ї: maps those to
        /// the Unicode letters. Other text is unchanged, so applying it twice gives the same result.</summary>
        public string ConvertAsciiToUnicode(string s)
        {
            return s == null ? null : s.Replace('Є', 'Ө').Replace('є', 'ө').Replace('Ї', 'Ү').Replace('ї', 'ү');
        }

        /// <summary>Escapes a value for a DataTable.Select string literal / LIKE pattern.</summary>
        public string EscapeLikeValue(string s)
        {
            var b = new System.Text.StringBuilder();
            foreach (char ch in s)
                if (ch == '[' || ch == ']' || ch == '*' || ch == '%') b.Append('[').Append(ch).Append(']');
                else if (ch == '\'') b.Append("''");
                else b.Append(ch);
            return b.ToString();
        }

        /// <summary>Reads the rights of user UserID (app_user) into is_can_see_cost and isEditable.</summary>
        public virtual void SetPermissionVars()
        {
            var d = new DataSet();
            DBRes.AddParam(new SqlParameter("@id", SqlDbType.Int)).Value = UserID;
            if (!DBRes.Fill(d, "SELECT is_view_cost, is_editable FROM app_user WHERE id = @id", "u", CommandType.Text, false, Conn, null)
                || d.Tables["u"].Rows.Count == 0) return;
            var r = d.Tables["u"].Rows[0];
            s_see_cost = is_can_see_cost = !NULL.Contains(r[0]) && Convert.ToBoolean(r[0]);
            s_editable = isEditable = !NULL.Contains(r[1]) && Convert.ToBoolean(r[1]);
        }

        /// <summary>Focuses the row of dt whose field equals value (trimmed, case-blind text when textCompare); nothing if none.</summary>
        public void SetFocusNewRow_OnGrid(GridView view, DataTable dt, object value, string field, bool textCompare = false)
        {
            if (dt == null || NULL.Contains(value)) return;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                object v = dt.Rows[i].RowState == DataRowState.Deleted ? null : dt.Rows[i][field];
                if (NULL.Contains(v)) continue;
                if (textCompare ? string.Equals(v.ToString().Trim(), value.ToString().Trim(), StringComparison.OrdinalIgnoreCase)
                                : v.ToString() == value.ToString())
                {
                    int h = view.GetRowHandle(i);
                    if (h >= 0) view.FocusedRowHandle = h;
                    return;
                }
            }
        }

        /// <summary>Asks where to save (SaveFileNameProvider, default fileName), then exports the GridControl there.</summary>
        public void ToExcel(string fileName, object grid)
        {
            string path = SaveFileNameProvider(fileName);
            if (!string.IsNullOrEmpty(path)) ((GridControl)grid).ExportToXls(path);
        }
    }

    /// <summary>The small window ShowLoading shows while its work runs, and the delegates ShowLoading takes.</summary>
    public class FLoadingForm : Form
    {
        public delegate void TheProcess();
        public delegate void TheActionIfSucceed();
        internal readonly Label label = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = "..." };

        public FLoadingForm()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ControlBox = false;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(300, 60);
            Controls.Add(label);
        }
    }
}
