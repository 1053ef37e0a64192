/*
 * Tests, under xUnit, how the plugin's shared DBRes and FormPlugin.ShowLoading behave on the
 * connection the host opens. Each test body runs on the UI thread through Capture, which swaps
 * FormPlugin.MessageBoxShow for a recorder and restores it afterwards, so the assertions can read
 * every message the plugin would have shown. xUnit builds a new instance for each test method, so
 * the constructor calls App.Init and Ui.Reset before every test.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using PluginInterface;
using Xunit;

namespace Sto_Product.Tests
{
    // DBRes.Fill and FormPlugin.ShowLoading on the connection the host opens; PluginInterface's messages captured through MessageBoxShow.
    public class PluginInterfaceTests
    {
        public PluginInterfaceTests() { App.Init(); Ui.Reset(); }

        /// <summary>Runs a on the UI thread with PluginInterface's message boxes recorded (not shown).</summary>
        static List<string> Capture(Action a, List<string> shown = null)
        {
            // A caller may pass its own list, so work inside the captured action can read how many
            // messages have been recorded so far.
            shown = shown ?? new List<string>();
            var keep = FormPlugin.MessageBoxShow;
            // Every box only records its text and answers OK; the caption and buttons are ignored.
            FormPlugin.MessageBoxShow = (t, c, b) => { shown.Add(t); return DialogResult.OK; };
            // The finally puts the previous delegate back even when Ui.Run throws, so a failed
            // test leaves no recorder behind for the next one.
            try { Ui.Run(a); } finally { FormPlugin.MessageBoxShow = keep; }
            return shown;
        }

        static DBRes Db => FormPlugin.DBRes;
        static SqlParameter Warehouse(int id) { var p = Db.AddParam(new SqlParameter("@iWarehouse_ID", SqlDbType.Int)); p.Value = id; return p; }

        [Fact]
        public void Fill_runs_a_bare_name_as_procedure_with_the_queued_parameters_once_and_reports_failures()
        {
            var ds = new DataSet();
            // ok3 starts true, so Assert.False shows that the failing Fill really returned false
            // rather than never running.
            bool ok1 = false, ok2 = false, ok3 = true, ok4 = false, ok5 = false;
            int rows1 = -1;
            var shown = Capture(() =>
            {
                Warehouse(2);
                ok1 = Db.Fill(ds, "spGetTaviurList", "t");                       // stored procedure with @iWarehouse_ID
                rows1 = ds.Tables["t"].Rows.Count;
                ok2 = Db.Fill(ds, "spGetTaviurList", "t");                       // the queue was used up: no warehouse now
                Warehouse(2);
                ok3 = Db.Fill(ds, "SELECT * FROM no_such_table_x", "bad");       // fails, and still clears the queue
                Db.AddParam(new SqlParameter("@user_id", SqlDbType.Int)).Value = 1;
                ok4 = Db.Fill(ds, "ooo_pkg_001_query_active_warehouse", "w");    // a left-over @iWarehouse_ID would make this call fail
                ok5 = Db.Fill(ds, "SELECT id, c_num FROM app_user WHERE c_num = @c_num", "me");   // the user's code, queued by nobody
            });
            Assert.True(ok1 && ok2 && ok4 && ok5);
            Assert.False(ok3);
            // The row count must match the table's own count for warehouse 2, which shows the
            // procedure received the queued id of 2.
            Assert.Equal(Convert.ToInt32(App.Scalar("SELECT COUNT(*) FROM Taviur WHERE iWarehouse_ID = 2")), rows1);
            Assert.True(rows1 > 0);
            // The second Fill had no warehouse queued and left table t empty, so Fill replaced the
            // earlier rows rather than appending to them.
            Assert.Empty(ds.Tables["t"].Rows);
            // Only the bad SELECT reported anything. The other four calls, including the
            // parameterless second one, returned true silently.
            Assert.Single(shown);                                                  // the failure, reported through SetOrShowErrMsg
            Assert.Contains("no_such_table_x", shown[0]);
            Assert.NotNull(ds.Tables["bad"]);
            // Only @user_id was queued before this call, and for user 1 the procedure returns ids
            // 1 and 2, in that order.
            Assert.Equal(new[] { 1, 2 }, ds.Tables["w"].Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["id"])));
            Assert.Equal(1, Convert.ToInt32(ds.Tables["me"].Rows[0]["id"]));
            Assert.Equal(FormPlugin.DefaultSettings.c_num, ds.Tables["me"].Rows[0]["c_num"]);
        }

        [Fact]
        public void Fill_replaces_rows_keeps_columns_of_an_empty_result_and_adds_no_key()
        {
            var ds = new DataSet();
            DataTable first = null;
            var shown = Capture(() =>
            {
                Db.Fill(ds, "SELECT id, name FROM pro_unit WHERE id <= 3", "u");
                first = ds.Tables["u"];
                Db.Fill(ds, "SELECT id, name FROM pro_unit WHERE id = 2", "u");
                Db.Fill(ds, "SELECT id, name FROM pro_unit WHERE 1 = 0", "none");
                Db.Fill(ds, "SELECT * FROM Manu", "m");
            });
            Assert.Empty(shown);
            var u = ds.Tables["u"];
            Assert.Same(first, u);                                                  // the bound table stays, its rows are replaced
            Assert.Single(u.Rows);
            Assert.Equal(2, Convert.ToInt32(u.Rows[0]["id"]));
            var none = ds.Tables["none"];
            Assert.Empty(none.Rows);
            Assert.Equal(new[] { "id", "name" }, none.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            var m = ds.Tables["m"];
            // The Manu table gets no primary key and no auto-increment, so a row added by hand
            // keeps a null ID.
            Assert.Empty(m.PrimaryKey);
            Assert.False(m.Columns["ID"].AutoIncrement);
            var row = m.NewRow();
            m.Rows.Add(row);
            Assert.Equal(DBNull.Value, row["ID"]);                                  // FManu inserts rows whose ID is null
        }

        [Fact]
        public void ShowLoading_runs_succeed_only_when_the_work_reported_nothing()
        {
            var log = new List<string>();
            var shown = new List<string>();
            Capture(() =>
            {
                FormPlugin.ShowLoading(() =>
                {
                    FormPlugin.SetProcessMsg("step");
                    FormPlugin.SetOrShowErrMsg("first");
                    FormPlugin.SetOrShowErrMsg("second");
                    // shown.Count is 0 here, because messages set during the work are held until
                    // it ends.
                    log.Add("work1 shown " + shown.Count);
                }, () => log.Add("succeed1"));
                // ShowLoading catches the thrown exception and reports it, and it skips the
                // succeed callback.
                FormPlugin.ShowLoading(() => { log.Add("work2"); throw new InvalidOperationException("boom"); }, () => log.Add("succeed2"));
                // A failed Fill inside the work counts as a reported error, so succeed3 never
                // runs.
                FormPlugin.ShowLoading(() => Db.Fill(new DataSet(), "SELECT * FROM no_such_table_y", "x"), () => log.Add("succeed3"));
                FormPlugin.ShowLoading(() => { FormPlugin.SetProcessMsg("fine"); log.Add("work4"); },
                                       () => { log.Add("succeed4"); FormPlugin.SetOrShowErrMsg("done"); });
            }, shown);
            // Only the fourth run, which reported no error, reached its succeed callback.
            Assert.Equal(new[] { "work1 shown 0", "work2", "work4", "succeed4" }, log);
            // Four boxes: the first run's two messages joined into one, the exception, the Fill
            // failure, and succeed4's message.
            Assert.Equal(4, shown.Count);
            Assert.Contains("first", shown[0]);
            Assert.Contains("second", shown[0]);                                    // the work's messages, together, after it ended
            Assert.Contains("boom", shown[1]);
            Assert.Contains("no_such_table_y", shown[2]);
            Assert.Equal("done", shown[3]);                                         // outside the work a message shows at once
        }
    }
}
