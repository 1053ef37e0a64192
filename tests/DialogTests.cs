/*
 * Drives four plug-in dialogs against the test database, one user session at a time. Each test
 * seeds rows with App.Query and builds its dialog through Show. Show hands the driving lambda to
 * Ui.Expect and then shows the form modally through Ui.Run. Once the dialog has closed, the test
 * checks its DialogResult and IsDBChanged, the last entry of Ui.Messages and the rows left in the
 * tables. Codes from NewCode keep one run's rows apart from another's, and Product and Supplier
 * read back the id of the row they insert.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using PluginInterface;
using Xunit;

namespace Sto_Product.Tests
{
    // U1 FChangeUnit, R1 FReplaceProduct, T1 FTaviur, F1 FManu: each dialog opened as its caller opens it and driven as a user would.
    public class DialogTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this runs before each one. App.Init is
        /// empty, but touching App runs its static constructor once, which configures the host and
        /// reads the connection string.
        /// </summary>
        public DialogTests() { App.Init(); Ui.Reset(); }

        /// <summary>
        /// Counter used by NewCode so that two codes made within the same tenth of a second still
        /// differ: the first call adds 7 and the second adds 14. The largest result stays near
        /// 800000000, within int range.
        /// </summary>
        static int seq;
        /// <summary>A new all-digit product code (an int, so the operator picker's _choosed_id can hold it).</summary>
        static string NewCode() => (300000000 + (int)(DateTime.UtcNow.Ticks / 1000000 % 500000000) + 7 * ++seq).ToString();

        /// <summary>A product with stock in warehouse 1 (one IN move at cost) and, when cost is given, its price row there.</summary>
        static int Product(string code, int unitId, decimal stock, decimal? cost)
        {
            App.Query("INSERT INTO pro_product(code, name, unit_id, user_id) VALUES (@p0, @p1, @p2, 1)", code, "品" + code, unitId);
            // Zero stock inserts no move, so Stock finds no rows and IFNULL turns the empty sum
            // into 0. With cost null, the IN move's price is NULL.
            if (stock != 0)
                App.Query("INSERT INTO sto_moves(warehouse_id, group_num, move_type, in_qty, price, user_id) VALUES (1, @p0, 'IN', @p1, @p2, 1)", code, stock, cost);
            // The price row sets in_price and cost to the given cost and user_out_price to twice
            // it, e.g. 5, 5 and 10. With cost null there is no price row at all.
            if (cost != null)
                App.Query("INSERT INTO pro_product_warehouse(warehouse_id, product_code, in_price, user_out_price, cost) VALUES (1, @p0, @p1, @p2, @p1)", code, cost, cost * 2);
            // The id is read back by code, which NewCode keeps unique.
            return Convert.ToInt32(App.Scalar("SELECT id FROM pro_product WHERE code = @p0", code));
        }

        /// <summary>
        /// Net stock of a code in warehouse 1, summed over all its moves. R1 expects 10 in, less 4
        /// replaced, to leave 6.
        /// </summary>
        static decimal Stock(string code) => Convert.ToDecimal(App.Scalar("SELECT IFNULL(SUM(in_qty - out_qty), 0) FROM sto_moves WHERE group_num = @p0 AND warehouse_id = 1", code));

        /// <summary>Opens the form that make builds as a modal dialog, driven by act (see Ui.Expect); returns it once it has closed.</summary>
        static T Show<T>(Func<T> make, Action<T> act) where T : Form
        {
            // ShowDialog blocks until the form closes, so the action is handed to Ui.Expect first.
            // Every action here ends by closing the dialog with OK, Cancel or a choosing control.
            var form = Ui.Run(make);
            Ui.Expect(act);
            Ui.Run(() => form.ShowDialog());
            return form;
        }

        /// <summary>
        /// Gives "" when Ui.Messages is empty, so Contains and StartsWith fail as assertions rather
        /// than throwing on an index.
        /// </summary>
        static string Last => Ui.Messages.Count == 0 ? "" : Ui.Messages[Ui.Messages.Count - 1];

        // ------------------------------------------------------------------ U1 FChangeUnit
        [Fact]
        public void U1_ChangeUnit_converts_the_stock_and_saves_the_new_unit()
        {
            string code = NewCode();
            // Stock 12 at cost 5 in warehouse 1, unit 1.
            int id = Product(code, 1, 12m, 5m);
            var f = Show(() => new FChangeUnit { Conn = FormPlugin.DBRes.conn, i_ID = id }, d =>
            {
                Assert.Equal(code, Ui.Get<TextEdit>(d, "txtProdCode").Text);
                var stock = Ui.Get<CalcEdit>(d, "cedStock");
                Assert.Equal(12m, stock.Value);
                // The target unit is set through _choosed_id directly.
                Ui.Get<_btnEdit>(d, "btnUnit")._choosed_id = 4;
                Ui.Get<CalcEdit>(d, "cedRate").EditValue = 2.5m;
                // The converted stock must show at once: 12 × 2.5 = 30.
                Assert.Equal(30m, stock.Value);
                Ui.Get<SimpleButton>(d, "btnOK").PerformClick();
            });
            Assert.Equal(DialogResult.OK, f.DialogResult);
            Assert.True(f.IsDBChanged);
            // The confirmation text may be any entry of Ui.Messages, while the success text must
            // be the last.
            Assert.Contains("Biztosan folytatja", string.Join("|", Ui.Messages));
            Assert.Equal("Mértékegység módosítva!", Last);
            Assert.Equal(4, Convert.ToInt32(App.Scalar("SELECT unit_id FROM pro_product WHERE id = @p0", id)));
            Assert.Equal(30m, Stock(code));
            // Cost is expected to be divided by the rate: 5 / 2.5 = 2.
            Assert.Equal(2m, Convert.ToDecimal(App.Scalar("SELECT cost FROM pro_product_warehouse WHERE product_code = @p0", code)));
        }

        [Fact]
        public void U1_ChangeUnit_refuses_bad_input_and_a_no_answer()
        {
            string code = NewCode();
            int id = Product(code, 1, 12m, null);
            var f = Show(() => new FChangeUnit { Conn = FormPlugin.DBRes.conn, i_ID = id }, d =>
            {
                var ok = Ui.Get<SimpleButton>(d, "btnOK");
                var unit = Ui.Get<_btnEdit>(d, "btnUnit");
                var rate = Ui.Get<CalcEdit>(d, "cedRate");
                unit.EditValue = null;                           // no target unit, rate left at 1
                ok.PerformClick();
                // Both refusals are expected in the one last message, not in two separate entries.
                Assert.Contains("Ezzel a váltószámmal nem lehet mentést végezni!", Last);
                Assert.Contains("Mértékegység kiválasztása kötelező!", Last);
                unit._choosed_id = 2; rate.Value = 0m;           // rate 0 makes the new stock 0
                ok.PerformClick();
                Assert.Contains("nulla (0)", Last);
                Assert.Contains("Váltószám nem lehet 0!", Last);
                // Once a unit is chosen, its complaint must be gone from the new message.
                Assert.DoesNotContain("Mértékegység kiválasztása", Last);
                rate.Value = 3m;
                // With Ui.Answer set to No, the confirmation is the last message and the dialog
                // stays open with DialogResult None.
                Ui.Answer = DialogResult.No;
                ok.PerformClick();
                Assert.Equal("Biztosan folytatja ?", Last);
                Assert.Equal(DialogResult.None, d.DialogResult);
                Ui.Answer = DialogResult.Yes;
                FormPlugin.DefaultSettings.is_OF_DB = true;   // the offline sync's insert is refused: all is rolled back
                // The finally block resets is_OF_DB even when the click throws, so later tests run
                // with it off.
                try { ok.PerformClick(); } finally { FormPlugin.DefaultSettings.is_OF_DB = false; }
                Assert.StartsWith("Hiba:", Last);
                Assert.True(FormPlugin.DBRes.Fill(new DataSet(), "SELECT 1", "t"));   // no transaction left open on the connection
                Assert.Equal(DialogResult.None, d.DialogResult);
                Ui.Get<SimpleButton>(d, "btnCancel").PerformClick();
            });
            // After Cancel nothing is kept: the unit is still 1 and the stock still 12, even after
            // the Yes attempt.
            Assert.False(f.IsDBChanged);
            Assert.Equal(1, Convert.ToInt32(App.Scalar("SELECT unit_id FROM pro_product WHERE id = @p0", id)));
            Assert.Equal(12m, Stock(code));
        }

        // ------------------------------------------------------------------ R1 FReplaceProduct
        static int PickOperator(FReplaceProduct d, string code)
        {
            // Picks the operator by setting EditValue to a row of the picker's list table. The
            // test expects _choosed_id to follow EditValue.
            var op = Ui.Get<_btnEdit>(d, "_btnEdit1");
            int id = Convert.ToInt32(App.Scalar("SELECT id FROM pro_product WHERE code = @p0", code));
            // The row wanted is the one whose first column equals the product id looked up by
            // code. First throws if no row holds it.
            op.EditValue = op.ds.Tables["list"].Rows.Cast<DataRow>().First(r => Convert.ToInt32(r[0]) == id)[0];
            Assert.Equal(id, op._choosed_id);
            return op._choosed_id;
        }

        [Fact]
        public void R1_ReplaceProduct_moves_the_count_to_the_new_product_and_logs_it()
        {
            string a = NewCode(), b = NewCode(), other = NewCode();
            Product(a, 1, 10m, 6m); Product(b, 1, 0m, null); Product(other, 1, 0m, null);
            // product_id is given codes here. The BO box carries the other product's code and the
            // BX box carries a's code; only the BX box is expected to be marked.
            App.Query("INSERT INTO tb_XBox001Trace(box_code, product_id) VALUES (@p0, @p1)", "BO" + a, other);
            App.Query("INSERT INTO tb_XBox001Trace(box_code, product_id) VALUES (@p0, @p1)", "BX" + a, a);
            int oper = 0;
            FormPlugin.DefaultSettings.is_OF_DB = true;   // only the replaced products' boxes are marked for the sync
            FReplaceProduct f;
            // lueProductName1 is preset before the form is shown, so the dialog opens with a
            // already chosen.
            try { f = Show(() => { var r = new FReplaceProduct { Conn = FormPlugin.DBRes.conn, warehouse_id = 1 }; r.lueProductName1.EditValue = a; return r; }, d =>
            {
                Assert.Equal(a, Convert.ToString(d.lueGroupNum1.EditValue));        // the preset old product fills its pair
                Assert.Equal("品" + a, d.lueProductName1.Text);
                d.lueProductName2.EditValue = b;
                // Choosing b is expected to set the editor named lue to b as well.
                Assert.Equal(b, Convert.ToString(Ui.Get<LookUpEdit>(d, "lue").EditValue));
                // Replaces 4 of a's 10.
                Ui.Get<CalcEdit>(d, "calcEdit1").Value = 4m;
                oper = PickOperator(d, a);
                Ui.Get<SimpleButton>(d, "btnOK").PerformClick();
            }); }
            finally { FormPlugin.DefaultSettings.is_OF_DB = false; }
            Assert.Equal(DialogResult.OK, f.DialogResult);
            // The box for the other product stays unmarked (sync_status NULL), while a's box gets
            // status 1 and log "1".
            Assert.Equal(DBNull.Value, App.Scalar("SELECT sync_status FROM tb_XBox001Trace WHERE box_code = @p0", "BO" + a));
            var box = App.Query("SELECT sync_status, sync_log FROM tb_XBox001Trace WHERE box_code = @p0", "BX" + a).Rows[0];
            Assert.Equal(1, Convert.ToInt32(box["sync_status"]));
            Assert.Equal("1", box["sync_log"]);
            Assert.True(f.IsDBChanged);
            Assert.Equal("产品容器替换成功", Last);
            // Exactly one log row is expected: b, quantity 4, the operator picked in the dialog,
            // user 1.
            var log = App.Query("SELECT new_group_num, qty, oper_by_id, user_id, warehouse_id FROM sto_change_products WHERE group_num = @p0", a);
            Assert.Single(log.Rows);
            Assert.Equal(b, log.Rows[0]["new_group_num"]);
            Assert.Equal(4m, Convert.ToDecimal(log.Rows[0]["qty"]));
            Assert.Equal(oper, Convert.ToInt32(log.Rows[0]["oper_by_id"]));
            Assert.Equal(1, Convert.ToInt32(log.Rows[0]["user_id"]));
            // Stock moves 10 → 6 for a and 0 → 4 for b.
            Assert.Equal(6m, Stock(a));
            Assert.Equal(4m, Stock(b));
            // b's REPL move is expected to carry a's cost of 6.
            Assert.Equal(6m, Convert.ToDecimal(App.Scalar("SELECT price FROM sto_moves WHERE group_num = @p0 AND move_type = 'REPL'", b)));
        }

        [Fact]
        public void R1_ReplaceProduct_refuses_bad_input_and_reports_a_database_refusal()
        {
            string a = NewCode(), b = NewCode();
            // a has stock 10 but no price row.
            Product(a, 1, 10m, null); Product(b, 1, 0m, null);
            var f = Show(() => new FReplaceProduct { Conn = FormPlugin.DBRes.conn, warehouse_id = 1 }, d =>
            {
                var ok = Ui.Get<SimpleButton>(d, "btnOK");
                var count = Ui.Get<CalcEdit>(d, "calcEdit1");
                count.Value = 0m;
                ok.PerformClick();
                // All four empty-or-zero checks are expected in the same last message.
                foreach (var m in new[] { "产品名称不能为空！", "请输入大于0的数字！", "被替换的产品名称不能为空！", "请选择人员。" }) Assert.Contains(m, Last);
                d.lueProductName1.EditValue = a; d.lueProductName2.EditValue = a;
                count.Value = 2m;
                PickOperator(d, a);
                ok.PerformClick();
                // The same product on both sides is refused. Trim lets whitespace around the
                // message differ.
                Assert.Equal("产品名称和被替换的产品名称不能为一样的产品！", Last.Trim());
                d.lueProductName2.EditValue = b;
                App.Query("UPDATE pro_product SET is_mark = 1 WHERE code = @p0", b);   // deleted meanwhile: the procedure refuses
                ok.PerformClick();
                // The database's own text is expected inside the form's failure message.
                Assert.Contains("保存单据信息时失败", Last);
                Assert.Contains("unknown product code", Last);
                Assert.Equal(DialogResult.None, d.DialogResult);
                Ui.Get<SimpleButton>(d, "btnCancel").PerformClick();
            });
            // After Cancel no log row exists and a keeps all 10.
            Assert.False(f.IsDBChanged);
            Assert.Equal(0, Convert.ToInt32(App.Scalar("SELECT COUNT(*) FROM sto_change_products WHERE group_num = @p0", a)));
            Assert.Equal(10m, Stock(a));
        }

        // ------------------------------------------------------------------ T1 FTaviur
        static TreeListNode Node(FTaviur d, int id) => Ui.Get<TreeList>(d, "tlTaviur").FindNodeByFieldValue("iTaviur", id);
        /// <summary>
        /// Reads iTaviur of the focused node and throws when no node is focused.
        /// </summary>
        static int Focused(FTaviur d) => Convert.ToInt32(Ui.Get<TreeList>(d, "tlTaviur").FocusedNode["iTaviur"]);
        /// <summary>
        /// cName also serves as cCode, and the id is read back by name, so names must be unique;
        /// the NewCode suffix keeps them so. A null parent is sent as DBNull and makes a root.
        /// </summary>
        static int Supplier(string name, int? parent)
        {
            App.Query("INSERT INTO Taviur(cName, cCode, iParent, iWarehouse_ID, iUser_ID) VALUES (@p0, @p0, @p1, 1, 1)", name, parent);
            return Convert.ToInt32(App.Scalar("SELECT iTaviur FROM Taviur WHERE cName = @p0", name));
        }

        [Fact]
        public void T1_Taviur_chooses_deletes_filters_and_opens_its_manage_dialogs()
        {
            string u = NewCode();
            // root has two children, kid and gone. kid's name has 號 after the suffix, so "T1甲"+u
            // matches it only as a prefix.
            int root = Supplier("T1根" + u, null), kid = Supplier("T1甲" + u + "號", root), gone = Supplier("T1乙" + u, root);
            // The preset goes into iChoosed_ID; -1 presets nothing.
            Func<int, FTaviur> make = preset => new FTaviur { Conn = FormPlugin.DBRes.conn, warehouse_id = 1, isEditable = true, iChoosed_ID = preset };

            // the preset is focused, the tree links parents; the wide button chooses the focused node
            var f = Show(() => make(kid), d =>
            {
                Assert.Equal(kid, Focused(d));
                Assert.Equal(root, Convert.ToInt32(Node(d, kid).ParentNode["iTaviur"]));
                // Focus moves to root, and then simpDelete is expected to choose root and close
                // with OK.
                Ui.Get<TreeList>(d, "tlTaviur").FocusedNode = Node(d, root);
                Ui.Get<SimpleButton>(d, "simpDelete").PerformClick();
            });
            Assert.Equal(DialogResult.OK, f.DialogResult);
            Assert.Equal(root, f.iChoosed_ID);

            // the filter box focuses the first name starting with the text, or the exact name; Enter chooses it
            f = Show(() => make(-1), d =>
            {
                var box = Ui.Get<TextEdit>(d, "tbName");
                // The prefix "T1甲"+u focuses kid, and the exact root name focuses root.
                box.Text = "T1甲" + u;
                Assert.Equal(kid, Focused(d));
                box.Text = "T1根" + u;
                Assert.Equal(root, Focused(d));
                box.Text = "no such supplier";
                // Text that matches no name leaves the focus where it was.
                Assert.Equal(root, Focused(d));
                // Enter goes through ProcessDialogKey and chooses the focused root.
                Ui.Call(box, "ProcessDialogKey", Keys.Enter);
            });
            Assert.Equal(DialogResult.OK, f.DialogResult);
            Assert.Equal(root, f.iChoosed_ID);

            // double click chooses; delete (button or context menu) asks first and removes the row after Yes
            f = Show(() => make(-1), d =>
            {
                var tree = Ui.Get<TreeList>(d, "tlTaviur");
                tree.FocusedNode = Node(d, gone);
                // With No, simpAccept only asks and gone stays in the tree.
                Ui.Answer = DialogResult.No;
                Ui.Get<SimpleButton>(d, "simpAccept").PerformClick();
                Assert.Equal("Вы действительно хотите удалить данные?", Last);
                Assert.NotNull(Node(d, gone));
                Ui.Answer = DialogResult.Yes;
                // With Yes, the context menu item removes gone and sets IsDBChanged.
                Ui.Get<ToolStripMenuItem>(d, "tsmiDelete").PerformClick();
                Assert.Null(Node(d, gone));
                Assert.True(d.IsDBChanged);
                tree.FocusedNode = Node(d, kid);
                // A double click chooses the focused kid and closes with OK.
                Ui.Call(tree, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
            });
            Assert.Equal(DialogResult.OK, f.DialogResult);
            Assert.Equal(kid, f.iChoosed_ID);
            // gone is deleted from Taviur, and kid is still listed in vi_com_supplier.
            Assert.Equal(0, Convert.ToInt32(App.Scalar("SELECT COUNT(*) FROM Taviur WHERE iTaviur = @p0", gone)));
            Assert.Equal(1, Convert.ToInt32(App.Scalar("SELECT COUNT(*) FROM vi_com_supplier WHERE id = @p0", kid)));

            // new and edit open FTaviur_Manage: its SQL is hidden, so its database work ends in the database's message;
            // its parent chooser is the same tree
            bool chooserShown = false, newShown = false, editShown = false;
            f = Show(() => make(kid), d =>
            {
                // Each Expect is registered before the click that opens its dialog: FTaviur_Manage
                // before simpNew, and FTaviur_ChooseParent before the parent button.
                Ui.Expect<FTaviur_Manage>(m =>
                {
                    newShown = true;
                    Ui.Get<TextEdit>(m, "txtName").Text = "T1新" + u;
                    Ui.Get<TextEdit>(m, "txtCode").Text = "N" + u;
                    // Save is expected to add a message and leave the dialog open.
                    int n = Ui.Messages.Count;
                    Ui.Get<SimpleButton>(m, "btnSave").PerformClick();
                    Assert.True(Ui.Messages.Count > n);
                    Assert.Equal(DialogResult.None, m.DialogResult);
                    // The chooser must show the same tree, kid included. A double click on root
                    // picks it.
                    Ui.Expect<FTaviur_ChooseParent>(c =>
                    {
                        chooserShown = true;
                        Assert.NotNull(Node(c, kid));
                        var tree = Ui.Get<TreeList>(c, "tlTaviur");
                        tree.FocusedNode = Node(c, root);
                        Ui.Call(tree, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
                    });
                    n = Ui.Messages.Count;
                    var parent = Ui.Get<ButtonEdit>(m, "btnParent");
                    parent.PerformClick(parent.Properties.Buttons[0]);     // the chosen parent's name is read by hidden SQL
                    Assert.True(Ui.Messages.Count > n);
                });
                Ui.Get<SimpleButton>(d, "simpNew").PerformClick();
                // A second FTaviur_Manage is expected from simpDel and is cancelled at once.
                Ui.Expect<FTaviur_Manage>(m => { editShown = true; Ui.Get<SimpleButton>(m, "btnCancel").PerformClick(); });
                int before = Ui.Messages.Count;
                Ui.Get<SimpleButton>(d, "simpDel").PerformClick();
                Assert.True(editShown);
                // That path adds a message, yet IsDBChanged stays false.
                Assert.True(Ui.Messages.Count > before);
                Assert.False(d.IsDBChanged);
                Ui.Get<SimpleButton>(d, "simpCancel").PerformClick();
            });
            Assert.True(newShown && chooserShown);
            // The supplier typed into the Manage dialog never reaches Taviur.
            Assert.Equal(0, Convert.ToInt32(App.Scalar("SELECT COUNT(*) FROM Taviur WHERE cName = @p0", "T1新" + u)));
        }

        // ------------------------------------------------------------------ F1 FManu
        static int RowOf(GridView v, int id)
        {
            // Compares as strings, so an ID cell of any numeric type matches. Returns -1 when the
            // id is not in the grid.
            for (int h = 0; h < v.RowCount; h++) if (Convert.ToString(v.GetRowCellValue(h, "ID")) == id.ToString()) return h;
            return -1;
        }

        [Fact]
        public void F1_Manu_lists_adds_edits_deletes_and_saves()
        {
            string u = NewCode();
            // One row to edit and one to delete, told apart by the E and D identifiers.
            App.Query("INSERT INTO Manu(ManuIdentifier, ManuName) VALUES (@p0, @p1), (@p2, @p3)", "E" + u, "F1改" + u, "D" + u, "F1刪" + u);
            int edit = Convert.ToInt32(App.Scalar("SELECT ID FROM Manu WHERE ManuIdentifier = @p0", "E" + u));
            int del = Convert.ToInt32(App.Scalar("SELECT ID FROM Manu WHERE ManuIdentifier = @p0", "D" + u));
            var f = Show(() => new FManu { Conn = FormPlugin.DBRes.conn, isEditable = true }, d =>
            {
                var v = Ui.Get<GridView>(d, "gridView1");
                // The grid must list every Manu row, other tests' rows included.
                Assert.Equal(Convert.ToInt32(App.Scalar("SELECT COUNT(*) FROM Manu")), v.RowCount);
                // Add is expected to append a row, focus it as the last one and open an editor.
                Ui.Get<SimpleButton>(d, "ibtnAdd").PerformClick();
                int h = v.FocusedRowHandle;
                Assert.Equal(v.RowCount - 1, h);
                Assert.NotNull(v.ActiveEditor);
                // The value is typed into the open editor and posted. It is later found as notes
                // in pro_manufactor.
                v.ActiveEditor.EditValue = "A" + u;
                v.PostEditor();
                v.SetRowCellValue(h, "ManuName", "F1新" + u);
                v.SetRowCellValue(RowOf(v, edit), "ManuName", "F1已改" + u);
                // sBtnCancel is expected to drop the focused row from the grid before anything is
                // saved.
                v.FocusedRowHandle = RowOf(v, del);
                Ui.Get<SimpleButton>(d, "sBtnCancel").PerformClick();
                Assert.Equal(-1, RowOf(v, del));
                // sbtnApply saves the added, edited and dropped rows and closes with OK.
                Ui.Get<SimpleButton>(d, "sbtnApply").PerformClick();
            });
            Assert.Equal(DialogResult.OK, f.DialogResult);
            Assert.True(f.IsDBChanged);
            // The added row reaches pro_manufactor with its identifier as notes, the edited name
            // is in Manu, and the dropped row is gone.
            Assert.Equal("F1新" + u, App.Scalar("SELECT name FROM pro_manufactor WHERE notes = @p0", "A" + u));
            Assert.Equal("F1已改" + u, App.Scalar("SELECT ManuName FROM Manu WHERE ID = @p0", edit));
            Assert.Equal(0, Convert.ToInt32(App.Scalar("SELECT COUNT(*) FROM Manu WHERE ID = @p0", del)));
        }
    }
}
