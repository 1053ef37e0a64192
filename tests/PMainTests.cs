/*
 * Drives the product main form PMain end to end through its user interface. Each test seeds
 * product, price, move or log rows with the static helpers, opens the form, and presses its bar
 * items, menu items, keys or grid events. It then checks both the grid cells and the database.
 * Dialogs the form opens are driven by callbacks given to Ui.Expect, and every callback is set up
 * before the press that opens its dialog. Product codes carry the run-unique suffix U, and each
 * test closes its form in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using PluginInterface;
using Xunit;

namespace Sto_Product.Tests
{
    /// <summary>
    /// Every test uses the seeded warehouses and places by number. The assertions show warehouse 1
    /// as FIFO (is_stk) and warehouse 2 as average cost, and unit ids 1, 2 and 3 showing as 個, 盒
    /// and 箱.
    /// </summary>
    public class PMainTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so App.Init and Ui.Reset run again before
        /// each one.
        /// </summary>
        public PMainTests() { App.Init(); Ui.Reset(); }

        // A run-unique part for product codes, so that tests don't depend on each other's data or order.
        static readonly string U = (DateTime.Now.Ticks / 10000 % 100000000).ToString("00000000");

        /// <summary>
        /// The form is created and shown inside Ui.Run. Parameters go into paramList before Show,
        /// so the form already has them when it is shown. The second, empty Ui.Run is one more
        /// round trip to the UI thread before the form is handed back.
        /// </summary>
        static PMain Open(params object[] paramList)
        {
            var f = Ui.Run(() => { var m = new PMain(); if (paramList.Length > 0) m.paramList = paramList; m.Show(); return m; });
            Ui.Run(() => { });
            return f;
        }

        /// <summary>
        /// The IsDisposed check covers forms that have already closed themselves, so the finally
        /// blocks can call this unconditionally.
        /// </summary>
        static void Close(Form f) { Ui.Run(() => { if (!f.IsDisposed) f.Close(); }); }

        /// <summary>Setup row: a live product (unit 個, category 食品) in a storage place; returns its id.</summary>
        static int Product(string code, string name, int place = 1)
        {
            // Unit 1 and category 1 are fixed, and place defaults to 1. P1 passes other place ids
            // to build its tree.
            App.Query("INSERT INTO pro_product(code, name, unit_id, category_id, place_id) VALUES(@p0, @p1, 1, 1, @p2)", code, name, place);
            // The id is read back by code, so the code must be unique across runs; that is what
            // the U suffix guarantees.
            return Convert.ToInt32(App.Scalar("SELECT id FROM pro_product WHERE code = @p0", code));
        }

        /// <summary>
        /// The product code is stored as group_num. A null date falls back to the database NOW()
        /// through COALESCE.
        /// </summary>
        static void Move(string code, int wh, decimal inQty, decimal outQty, decimal? price = null, string date = null)
        {
            // The move type follows from inQty. Move(code, 1, 0, 5) writes an OUT row with out_qty
            // 5, and Move(code, 1, 10, 0) writes an IN row.
            App.Query("INSERT INTO sto_moves(date, warehouse_id, group_num, move_type, in_qty, out_qty, price) VALUES(COALESCE(@p0, NOW()), @p1, @p2, @p3, @p4, @p5, @p6)",
                date, wh, code, inQty > 0 ? "IN" : "OUT", inQty, outQty, price);
        }

        /// <summary>
        /// Writes one price row per product and warehouse.
        /// </summary>
        static void Price(string code, int wh, decimal cost, decimal sale)
        {
            // @p2 is bound twice, so in_price and cost both start at the given cost. The sale
            // value goes to user_out_price.
            App.Query("INSERT INTO pro_product_warehouse(warehouse_id, product_code, in_price, cost, user_out_price) VALUES(@p0, @p1, @p2, @p2, @p3)", wh, code, cost, sale);
        }

        /// <summary>
        /// All these helpers look controls up by their field names on the form, so renaming a field
        /// in the designer breaks them.
        /// </summary>
        static BandedGridView View(PMain f) => Ui.Get<BandedGridView>(f, "gridView1");
        static BarItem Bar(Form f, string name) => Ui.Get<BarItem>(f, name);
        /// <summary>
        /// PerformClick runs on the UI thread, so handlers a press opens run before Press returns.
        /// </summary>
        static void Press(Form f, string name) => Ui.Run(() => Bar(f, name).PerformClick());
        static void Menu(Form f, string name) => Ui.Run(() => Ui.Get<ToolStripMenuItem>(f, name).PerformClick());

        /// <summary>Ids of the grid's rows as shown (filter applied).</summary>
        static List<int> Ids(PMain f) => Ui.Run(() =>
        {
            // RowCount counts only the rows that pass the current filter. Handles 0 to RowCount-1
            // therefore give the rows as shown, in display order.
            var v = View(f); var l = new List<int>();
            for (int h = 0; h < v.RowCount; h++) l.Add(Convert.ToInt32(v.GetRowCellValue(h, "id")));
            return l;
        });

        /// <summary>
        /// Returns -1 when the product is not listed, because IndexOf returns -1.
        /// </summary>
        static int Handle(PMain f, int id) => Ids(f).IndexOf(id);
        /// <summary>
        /// First throws when no row carries the code, which fails the calling test.
        /// </summary>
        static int RowOf(GridView v, string code) => Enumerable.Range(0, v.RowCount).First(i => Convert.ToString(v.GetRowCellValue(i, "group_num")) == code);
        static decimal D(object v) => Convert.ToDecimal(v);
        /// <summary>
        /// Formats with 0.##, so 35.00 becomes "35" and 5.50 becomes "5.5". The expected strings
        /// depend on this.
        /// </summary>
        static string N(object v) => D(v).ToString("0.##");
        /// <summary>
        /// The assertion turns a missing product into a readable failure instead of focusing handle
        /// -1.
        /// </summary>
        static void FocusId(PMain f, int id) { int h = Handle(f, id); Assert.True(h >= 0, "product not listed"); Ui.Run(() => View(f).FocusedRowHandle = h); }
        static object Cell(PMain f, int id, string field) { int h = Handle(f, id); return Ui.Run(() => View(f).GetRowCellValue(h, field)); }
        /// <summary>
        /// Reads id from the DataRow behind the focused row, not from a handle, so the result does
        /// not depend on the current filter.
        /// </summary>
        static int FocusedId(PMain f) => Ui.Run(() => Convert.ToInt32(View(f).GetFocusedDataRow()["id"]));

        /// <summary>Fills Manage as a user does (name, unit, category, code, one barcode typed in a new row) and saves.</summary>
        static void FillManageAndSave(Manage m, string name, int unit, string code, string barcode)
        {
            // Sets the chooser's _choosed_id directly rather than going through its popup.
            Ui.Get<TextEdit>(m, "tbeProductName").EditValue = name;
            Ui.Get<_btnEdit>(m, "bteUnit")._choosed_id = unit;
            m.bteCategory._choosed_id = 1;
            // A null code leaves the existing code untouched, which is how the edit tests rename a
            // product without changing its code.
            if (code != null) Ui.Get<TextEdit>(m, "tbeProductCode").EditValue = code;
            if (barcode != null)
            {
                // btnInsert adds a barcode row and opens its editor. The value is typed into
                // ActiveEditor, and CloseEditor commits it to the row before save.
                var gv = Ui.Get<GridView>(m, "gvInout");
                Ui.Get<SimpleButton>(m, "btnInsert").PerformClick();
                gv.ActiveEditor.EditValue = barcode;
                gv.CloseEditor();
            }
            // btnUpdate saves, and the form then closes back to PMain.
            Ui.Get<SimpleButton>(m, "btnUpdate").PerformClick();
        }

        /// <summary>新增 → Manage (with 成本价 cost, when given) → 保存; returns the new product's id.</summary>
        static int AddThroughManage(PMain f, string code, string name, string barcode, decimal? cost = null)
        {
            // The cost goes into bteSuppliers before the rest is filled. Unit 2 is what later
            // shows as 盒.
            Ui.Expect<Manage>(m => { if (cost != null) Ui.Get<ButtonEdit>(m, "bteSuppliers").EditValue = cost; FillManageAndSave(m, name, 2, code, barcode); });
            Press(f, "btnInAdd");
            // The new id is read from the database by code, since the dialog does not return it.
            return Convert.ToInt32(App.Scalar("SELECT id FROM pro_product WHERE code = @p0", code));
        }

        [Fact]
        public void P1_List_shows_tree_and_products_of_the_warehouse()
        {
            // Places 2, 4 and 3 are used here, and 5 further down. Per the test's comments, 4 and
            // 5 sit under place 2 (A區) and 3 does not.
            int a = Product("P1A" + U, "P1 A區商品", 2), a1 = Product("P1A1" + U, "P1 A-01商品", 4), b = Product("P1B" + U, "P1 B區商品", 3);
            // The A product gets 10 in warehouse 1 and 3 in warehouse 2. The grid shows 10 at
            // first and 3 after the warehouse switch.
            Move("P1A" + U, 1, 10, 0); Move("P1A" + U, 2, 3, 0);
            var f = Open();
            try
            {
                var tree = Ui.Get<TreeList>(f, "treeList1");
                Assert.True(Ui.Run(() => tree.Nodes.Count) > 0);
                // The warehouse box opens on warehouse 1.
                Assert.Equal(1, Ui.Run(() => Convert.ToInt32(Ui.Get<BarEditItem>(f, "lueWarehouse").EditValue)));
                var all = Ids(f);
                Assert.Contains(a, all); Assert.Contains(a1, all); Assert.Contains(b, all);
                Assert.Equal(10m, D(Cell(f, a, "wh_qty")));
                Assert.Equal("個", Cell(f, a, "unit"));

                // clicking A區 lists A區 and its sub-places only
                Ui.Run(() => tree.FocusedNode = tree.FindNodeByKeyID(2));
                // Focusing tree node 2 narrows the list to that place and its sub-places, so b
                // (place 3) drops out.
                var inA = Ids(f);
                Assert.Contains(a, inA); Assert.Contains(a1, inA); Assert.DoesNotContain(b, inA);

                // 重新整理 keeps the place and shows a product added meanwhile (A-02貨架 is under A區)
                int a2 = Product("P1A2" + U, "P1 A-02商品", 5);
                // Reloading keeps the focused place, so the new place-5 product appears while b
                // stays hidden.
                Press(f, "btnReLoad");
                Assert.Contains(a2, Ids(f)); Assert.DoesNotContain(b, Ids(f));

                // the warehouse box, chosen from its dropdown: the next key goes to the form again (F2 edits the focused product),
                // and after 重新整理 the stock is that warehouse's
                FocusId(f, a);
                int edited = 0;
                // Records which product the Manage dialog opened on.
                Ui.Expect<Manage>(m => edited = m.i_ID);
                // Picking from the dropdown and then pressing F2 in the same UI-thread call shows
                // that the key reaches the form, not the box.
                Ui.Run(() => { Ui.Pick((LookUpEdit)Ui.Get<BarEditItem>(f, "lueWarehouse").Editor, 2); Ui.Key(Keys.F2); });
                Assert.Equal(a, edited);
                Press(f, "btnReLoad");
                // Only after reload does wh_qty switch to warehouse 2's stock, which is 3 instead
                // of 10.
                Assert.Equal(3m, D(Cell(f, a, "wh_qty")));
            }
            finally { Close(f); }
        }

        [Fact]
        public void P2_Add_through_Manage_lists_and_focuses_the_new_product()
        {
            var f = Open();
            try
            {
                string code = "P2" + U;
                // Manage's initial state can only be read while the dialog is open, so the check
                // runs inside the callback and is asserted afterwards.
                bool empty = false;
                Ui.Expect<Manage>(m =>
                {
                    // An empty name together with i_ID -1 marks the dialog as opened for a new
                    // product.
                    empty = Ui.Get<TextEdit>(m, "tbeProductName").Text == "" && m.i_ID == -1;
                    FillManageAndSave(m, "P2 新商品", 2, code, "P2BC" + U);
                });
                Press(f, "btnInAdd");
                Assert.True(empty, "Manage did not open empty");
                int id = Convert.ToInt32(App.Scalar("SELECT id FROM pro_product WHERE code = @p0", code));
                // After saving, the new product must be the focused row.
                Assert.Equal(id, FocusedId(f));
                Assert.Equal("P2 新商品", Cell(f, id, "name"));
                // Unit 2 shows as 盒.
                Assert.Equal("盒", Cell(f, id, "unit"));
                Assert.Equal("P2BC" + U, Cell(f, id, "barcode"));
            }
            finally { Close(f); }
        }

        [Fact]
        public void P3_Edit_opens_Manage_on_the_focused_product_from_each_entry()
        {
            var f = Open();
            try
            {
                string code = "P3" + U;
                int id = AddThroughManage(f, code, "P3 商品", "P3BC" + U);
                var opened = new List<int>();

                // 修改: rename and save
                FocusId(f, id);
                // The 修改 path also saves, renaming the product to 改名一.
                Ui.Expect<Manage>(m => { opened.Add(m.i_ID); FillManageAndSave(m, "P3 改名一", 2, null, null); });
                Press(f, "btnInEdit");
                Assert.Equal("P3 改名一", Cell(f, id, "name"));

                // F2 and the menu open it too (closed without saving)
                FocusId(f, id);
                // This records -2 instead of the id if the dialog does not show the saved name, so
                // the final list comparison catches stale data.
                Ui.Expect<Manage>(m => opened.Add(Ui.Get<TextEdit>(m, "tbeProductName").Text == "P3 改名一" ? m.i_ID : -2));
                // OnKeyDown is protected, so Ui.Call reaches it to press F2 on the form itself.
                Ui.Run(() => Ui.Call(f, "OnKeyDown", new KeyEventArgs(Keys.F2)));
                Ui.Expect<Manage>(m => opened.Add(m.i_ID));
                Menu(f, "miInEdit");

                // double click on the row: rename again
                FocusId(f, id);
                var grid = Ui.Get<GridControl>(f, "gridControl1");
                var pt = Ui.Run(() =>
                {
                    var v = View(f);
                    // Scans x = 40 every 3 pixels down the grid for a point inside the focused
                    // row. Point.Empty means no such point was found.
                    for (int y = 0; y < grid.Height; y += 3)
                        if (v.CalcHitInfo(new Point(40, y)).RowHandle == v.FocusedRowHandle && v.CalcHitInfo(new Point(40, y)).InRow) return new Point(40, y);
                    return Point.Empty;
                });
                Assert.NotEqual(Point.Empty, pt);
                Ui.Expect<Manage>(m => { opened.Add(m.i_ID); FillManageAndSave(m, "P3 改名二", 3, null, null); });
                // Sends a left-button event with a click count of 2 to the grid's
                // OnMouseDoubleClick at that point.
                Ui.Run(() => Ui.Call(grid, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, pt.X, pt.Y, 0)));

                // Four opens, one each from 修改, F2, the menu and the double click, all on the same
                // product.
                Assert.Equal(new[] { id, id, id, id }, opened);
                Assert.Equal("P3 改名二", Cell(f, id, "name"));
                // The last save picked unit 3, which shows as 箱.
                Assert.Equal("箱", Cell(f, id, "unit"));
                Assert.Equal("P3 改名二", App.Scalar("SELECT name FROM pro_product WHERE id = @p0", id));
            }
            finally { Close(f); }
        }

        [Fact]
        public void P4_Delete_refuses_a_product_with_moves_and_marks_a_free_one_deleted()
        {
            int used = Product("P4U" + U, "P4 已異動");
            Move("P4U" + U, 1, 5, 0);
            var f = Open();
            try
            {
                int free = AddThroughManage(f, "P4F" + U, "P4 可刪除", null, 8m);   // its new price row logs no price change

                FocusId(f, used);
                Press(f, "btnInDel");
                // The confirmation appears first, then the refusal because sto_moves still
                // references the code.
                Assert.Contains(Ui.Messages, s => s.Contains("確定要刪除？"));
                Assert.Contains(Ui.Messages, s => s.Contains("異動明細有使用中，無法刪除。"));
                Assert.Contains(used, Ids(f));
                // A refused delete leaves is_mark at 0.
                Assert.Equal(0, Convert.ToInt32(App.Scalar("SELECT is_mark FROM pro_product WHERE id = @p0", used)));

                FocusId(f, free);
                Press(f, "btnInDel");
                // Deleting is soft: the row stays in pro_product with is_mark 1, and the grid
                // hides it.
                Assert.Equal(1, Convert.ToInt32(App.Scalar("SELECT is_mark FROM pro_product WHERE id = @p0", free)));
                Assert.DoesNotContain(free, Ids(f));
                Assert.Contains(used, Ids(f));
            }
            finally { Close(f); }
        }

        [Fact]
        public void P5_ChangeUnit_converts_stock_prices_and_unit()
        {
            string code = "P5" + U;
            int id = Product(code, "P5 換單位" + U);   // PMain refocuses by name
            // Cost 10 and sale 20 in warehouse 1, plus 12 units in at price 10.
            Price(code, 1, 10, 20);
            Move(code, 1, 12, 0, 10);
            var f = Open();
            try
            {
                FocusId(f, id);
                decimal shown = 0;
                // The callback chooses unit 3 and rate 2, then reads the converted stock the
                // dialog shows before OK.
                Ui.Expect<FChangeUnit>(u =>
                {
                    Ui.Get<_btnEdit>(u, "btnUnit")._choosed_id = 3;
                    Ui.Get<CalcEdit>(u, "cedRate").Value = 2m;
                    shown = Ui.Get<CalcEdit>(u, "cedStock").Value;
                    Ui.Get<SimpleButton>(u, "btnOK").PerformClick();
                });
                Menu(f, "miChangeUnit");
                // 12 in stock times rate 2 gives the 24 shown.
                Assert.Equal(24m, shown);
                Assert.Contains(Ui.Messages, s => s.Contains("Mértékegység módosítva!"));
                Assert.Equal(3, Convert.ToInt32(App.Scalar("SELECT unit_id FROM pro_product WHERE id = @p0", id)));
                Assert.Equal(24m, D(App.Scalar("SELECT SUM(in_qty - out_qty) FROM sto_moves WHERE group_num = @p0 AND warehouse_id = 1", code)));
                // The cost is divided by the rate: 10 / 2 = 5.
                Assert.Equal(5m, D(App.Scalar("SELECT cost FROM pro_product_warehouse WHERE product_code = @p0 AND warehouse_id = 1", code)));
                // After the change the same product is focused again.
                Assert.Equal(id, FocusedId(f));
                Assert.Equal("箱", Cell(f, id, "unit"));
                Assert.Equal(24m, D(Cell(f, id, "wh_qty")));
                Assert.Equal(10m, D(Cell(f, id, "price")));
            }
            finally { Close(f); }
        }

        [Fact]
        public void P6_ReplaceProduct_from_bar_and_menu_logs_and_focuses_the_new_product()
        {
            string oldCode = "P6O" + U, newCode = "P6N" + U;
            int oldId = Product(oldCode, "P6 舊商品"), newId = Product(newCode, "P6 新商品");
            Price(oldCode, 1, 8, 15);
            Move(oldCode, 1, 10, 0, 8);
            var f = Open();
            try
            {
                // pickOld false leaves the old-product box as the dialog preset it. Each run moves
                // quantity 3, with id 1 chosen in _btnEdit1.
                Action<FReplaceProduct, bool> replace = (r, pickOld) =>
                {
                    if (pickOld) r.lueProductName1.EditValue = oldCode;
                    r.lueProductName2.EditValue = newCode;
                    Ui.Get<CalcEdit>(r, "calcEdit1").Value = 3m;
                    Ui.Get<_btnEdit>(r, "_btnEdit1")._choosed_id = 1;
                    Ui.Get<SimpleButton>(r, "btnOK").PerformClick();
                };
                // bar 商品替換: both products picked in the dialog
                Ui.Expect<FReplaceProduct>(r => replace(r, true));
                // The bar item btnWriteOff opens this replace dialog.
                Press(f, "btnWriteOff");
                Assert.Equal(newId, FocusedId(f));

                // menu 商品替換: the focused product comes preset as the old one
                FocusId(f, oldId);
                object preset = null;
                Ui.Expect<FReplaceProduct>(r => { preset = r.lueProductName1.EditValue; replace(r, false); });
                Menu(f, "miReplaceProduct");
                // From the menu, the dialog comes preset with the focused product's code.
                Assert.Equal(oldCode, Convert.ToString(preset));
                Assert.Equal(newId, FocusedId(f));

                Assert.Equal(2, Ui.Messages.Count(s => s.Contains("产品容器替换成功")));
                var log = App.Query("SELECT qty, oper_by_id FROM sto_change_products WHERE group_num = @p0 AND new_group_num = @p1", oldCode, newCode);
                // Two replacements give two log rows, each with qty 3.
                Assert.Equal(2, log.Rows.Count);
                Assert.All(log.Rows.Cast<DataRow>(), r => Assert.Equal(3m, D(r["qty"])));
                // 10 units on the old product minus 2 × 3 leaves 4, and the new product holds 6.
                Assert.Equal(6m, D(Cell(f, newId, "wh_qty")));
                Assert.Equal(4m, D(Cell(f, oldId, "wh_qty")));
            }
            finally { Close(f); }
        }

        [Fact]
        public void P7_ProductMoves_is_FIFO_in_an_is_stk_warehouse_and_average_elsewhere()
        {
            string code = "P7" + U;
            int id = Product(code, "P7 異動");
            // Both warehouses get the same moves: 10 in at 5, 10 in at 7, then 15 out. Only the
            // costing method differs.
            foreach (int wh in new[] { 1, 2 })
            {
                Move(code, wh, 10, 0, 5, "2024-01-01"); Move(code, wh, 10, 0, 7, "2024-01-02"); Move(code, wh, 0, 15, null, "2024-01-03");
            }
            var f = Open();
            try
            {
                var seen = new List<string>();
                Action<PluginForms.FProductMovesBase> read = d =>
                {
                    var v = Ui.Get<GridView>(d, "gridView1");
                    // The last row holds the final balance and stock value.
                    int last = v.RowCount - 1;
                    seen.Add(d.GetType().Name + " wh" + d.lueWarehouse.EditValue + " rows" + v.RowCount + " balance" + N(v.GetRowCellValue(last, "balance")) + " value" + N(v.GetRowCellValue(last, "stock_value")));
                };
                FocusId(f, id);
                Ui.Expect<PluginForms.FProductMovesByFifo>(d => read(d));
                Menu(f, "miProductMoves");

                // Changing the warehouse takes a reload, and the product is focused again
                // afterwards because the row handles may change.
                Ui.Run(() => Ui.Get<BarEditItem>(f, "lueWarehouse").EditValue = 2);
                Press(f, "btnReLoad");
                FocusId(f, id);
                Ui.Expect<PluginForms.FProductMovesByAvg>(d => read(d));
                Menu(f, "miProductMoves");

                // FIFO: 15 out take 10@5 + 5@7, leaving 5@7; average: 15 out at 6, leaving 5@6
                Assert.Equal(new[] { "FProductMovesByFifo wh1 rows3 balance5 value35", "FProductMovesByAvg wh2 rows3 balance5 value30" }, seen);
            }
            finally { Close(f); }
        }

        [Fact]
        public void P8_TransactionHistory_lists_the_product_moves_newest_first()
        {
            string code = "P8" + U;
            int id = Product(code, "P8 歷史");
            // Warehouse 1 gets 4 in at 3 in February. Warehouse 2 gets 1 out at 9 in March.
            Move(code, 1, 4, 0, 3, "2024-02-01"); Move(code, 2, 0, 1, 9, "2024-03-01");
            var f = Open();
            try
            {
                FocusId(f, id);
                var rows = new List<string>();
                Ui.Expect<FStoProductHistory>(h =>
                {
                    var v = Ui.Get<GridView>(h, "gridView1");
                    for (int i = 0; i < v.RowCount; i++)
                        rows.Add(v.GetRowCellValue(i, "move_type") + "/" + v.GetRowCellValue(i, "warehouse_name") + "/" + N(v.GetRowCellValue(i, "amount")));
                });
                Menu(f, "miTransactionHistory");
                // Newest first: the March row has amount 1 × 9 = 9, then the February row has 4 ×
                // 3 = 12.
                Assert.Equal(new[] { "銷貨/門市倉/9", "進貨/總倉/12" }, rows);
            }
            finally { Close(f); }
        }

        [Fact]
        public void P9_BarcodeSearch_focuses_the_found_product()
        {
            string code = "P9" + U;
            int id = Product(code, "P9 條碼");
            App.Query("INSERT INTO pro_product_barcode(product_code, barcode) VALUES(@p0, @p1)", code, "P9BC" + U);
            var f = Open();
            try
            {
                // Row 0 is focused first, so the final assertion shows the search moved the focus.
                Ui.Run(() => View(f).FocusedRowHandle = 0);
                int found = 0;
                Ui.Expect<FSearchByBarcode>(s =>
                {
                    var box = Ui.Get<TextEdit>(s, "txtBarcode");
                    box.EditValue = "P9BC" + U;
                    // Enter in the barcode box runs the search, and the result grid should list
                    // exactly the one product.
                    Ui.Call(box, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                    found = Ui.Get<GridView>(s, "gridView1").RowCount;
                    Ui.Get<SimpleButton>(s, "btnOK").PerformClick();
                });
                Press(f, "btnMultipleSearch");
                Assert.Equal(1, found);
                Assert.Equal(id, FocusedId(f));
            }
            finally { Close(f); }
        }

        [Fact]
        public void P10_PriceList_lists_the_warehouse_prices_and_shows_a_print_preview()
        {
            string code = "P10" + U;
            Product(code, "P10 價格");
            Price(code, 1, 10, 20);
            var f = Open();
            try
            {
                string row = null; int pages = 0;
                Ui.Expect<FPriceListPrint>(p =>
                {
                    // The price list covers other products too, so the row is found by code.
                    var v = Ui.Get<GridView>(p, "gridView1"); int i = RowOf(v, code);
                    row = N(v.GetRowCellValue(i, "price")) + "/" + N(v.GetRowCellValue(i, "price_tax"));
                    // This inner expectation is set up inside the price-list callback before
                    // btnPrint is clicked, so it is in place when the preview opens. Page count is
                    // taken as the first control's child count, with a floor of 1.
                    Ui.Expect(o => o.Name == "PrintPreview" || o is PrintPreviewDialog,
                        o => pages = Math.Max(1, o.Controls.Count > 0 ? o.Controls[0].Controls.Count : 0));
                    Ui.Get<SimpleButton>(p, "btnPrint").PerformClick();
                });
                Press(f, "btnPriceList");
                // Price 20 is listed with a taxed price of 21.
                Assert.Equal("20/21", row);
                Assert.True(pages >= 1, "no print preview");
            }
            finally { Close(f); }
        }

        [Fact]
        public void P11_BarcodePrint_opens_and_its_hidden_SQL_ends_in_a_message()
        {
            var f = Open();
            try
            {
                bool opened = false;
                Ui.Expect<FPrintBarcode>(p => opened = true);
                Press(f, "btnBarcodePrint");
                Assert.True(opened);
                Assert.Contains(Ui.Messages, s => s.Contains("-1959576189"));   // the hidden product query reached the database
            }
            finally { Close(f); }
        }

        [Fact]
        public void P12_PriceLog_lists_price_changes()
        {
            string code = "P12" + U;
            var f = Open();
            try
            {
                // added through Manage with 成本价 8, then 修改 to 9: one change, listed, and it keeps 刪除 from the product
                int id = AddThroughManage(f, code, "P12 調價", "P12BC" + U, 8m);
                FocusId(f, id);
                Ui.Expect<Manage>(m => { Ui.Get<ButtonEdit>(m, "bteSuppliers").EditValue = 9m; Ui.Get<SimpleButton>(m, "btnUpdate").PerformClick(); });
                Press(f, "btnInEdit");
                var rows = new List<string>();
                Ui.Expect<FPriceLogList>(l =>
                {
                    var v = Ui.Get<GridView>(l, "gridView1");
                    // The log lists every product's changes, so only rows with this code are kept.
                    foreach (int i in Enumerable.Range(0, v.RowCount).Where(i => Convert.ToString(v.GetRowCellValue(i, "group_num")) == code))
                        rows.Add($"{v.GetRowCellValue(i, "name")}/{v.GetRowCellValue(i, "warehouse_name")}/{v.GetRowCellValue(i, "old_in_price"):0.##}>{v.GetRowCellValue(i, "new_in_price"):0.##}");
                });
                Press(f, "btnPriceChangeHistory");
                Assert.Equal(new[] { "P12 調價/總倉/8>9" }, rows);
                FocusId(f, id);
                Press(f, "btnInDel");
                // The price log now references the product, so the delete is refused and is_mark
                // stays 0.
                Assert.Contains(Ui.Messages, s => s.Contains("調價明細有使用中，無法刪除。"));
                Assert.Equal(0, Convert.ToInt32(App.Scalar("SELECT is_mark FROM pro_product WHERE id = @p0", id)));
            }
            finally { Close(f); }
        }

        [Fact]
        public void P13_PriceChangeMany_opens()
        {
            var f = Open();
            try
            {
                bool opened = false;
                Ui.Expect<FPriceChangeMany>(p => opened = true);
                Press(f, "btnPriceChangeMany");
                Assert.True(opened);
                // Like P11, the test expects a message carrying this number.
                Assert.Contains(Ui.Messages, s => s.Contains("-1959563058"));
            }
            finally { Close(f); }
        }

        [Fact]
        public void P14_ModifySeries_recomputes_average_cost_and_reloads()
        {
            string code = "P14" + U;
            int id = Product(code, "P14 系列");
            Price(code, 2, 1, 9);
            Move(code, 2, 10, 0, 4); Move(code, 2, 10, 0, 6);
            var f = Open();
            try
            {
                Assert.Equal(BarItemVisibility.Never, Ui.Run(() => Bar(f, "btnModifySeries").Visibility));   // warehouse 1 is FIFO
                Ui.Run(() => Ui.Get<BarEditItem>(f, "lueWarehouse").EditValue = 2);
                // The button is shown only when the chosen warehouse is an average-cost one.
                Assert.Equal(BarItemVisibility.Always, Ui.Run(() => Bar(f, "btnModifySeries").Visibility));
                Press(f, "btnModifySeries");
                Assert.Contains(Ui.Messages, s => s.Contains("請確認是否要此操作？"));
                // The recomputed average is (10 × 4 + 10 × 6) / 20 = 5, replacing the cost of 1
                // set by Price.
                Assert.Equal(5m, D(App.Scalar("SELECT cost FROM pro_product_warehouse WHERE product_code = @p0 AND warehouse_id = 2", code)));
                Assert.Equal(5m, D(Cell(f, id, "cost")));
            }
            finally { Close(f); }
        }

        [Fact]
        public void P15_Export_writes_the_grid_rows_to_a_spreadsheet_file()
        {
            Product("P15" + U + "A", "P15 匯出一"); Product("P15" + U + "B", "P15 匯出二");
            string path = Path.Combine(Path.GetTempPath(), "P15_" + U + ".xls"), asked = null;
            // The provider is saved here and restored in the finally block, so later tests get the
            // real file dialog again.
            var provider = FormPlugin.SaveFileNameProvider;
            var f = Open();
            try
            {
                // Returns the temp path and records the file name the form suggested.
                FormPlugin.SaveFileNameProvider = name => { asked = name; return path; };
                // The column filter leaves just the two P15 products.
                Ui.Run(() => Ui.Get<GridColumn>(f, "colGroupNum").FilterText = "P15" + U);
                Assert.Equal(2, Ids(f).Count);
                Press(f, "btnExport");
                Assert.Equal("商品物品.xls", asked);
                string xml = File.ReadAllText(path);
                Assert.Contains("Workbook", xml);
                Assert.Contains("商品編號", xml);
                Assert.Contains("P15" + U + "A", xml); Assert.Contains("P15 匯出二", xml);
                // Three <Row> elements: the header plus the two filtered products.
                Assert.Equal(3, xml.Split(new[] { "<Row>" }, StringSplitOptions.None).Length - 1);
            }
            finally { FormPlugin.SaveFileNameProvider = provider; Close(f); File.Delete(path); }
        }

        [Fact]
        public void P16_CtrlC_copies_the_selected_cells_tab_separated()
        {
            Product("P16" + U + "A", "P16 複製一"); Product("P16" + U + "B", "P16 複製二");
            var f = Open();
            try
            {
                var view = View(f);
                var grid = Ui.Get<GridControl>(f, "gridControl1");
                string text = Ui.Run(() =>
                {
                    Ui.Get<GridColumn>(f, "colGroupNum").FilterText = "P16" + U;
                    view.FocusedRowHandle = 0;
                    view.ClearSelection();
                    // Selects rows 0 and 1 from colGroupNum through colName.
                    view.SelectCells(0, Ui.Get<GridColumn>(f, "colGroupNum"), 1, Ui.Get<GridColumn>(f, "colName"));
                    var e = new KeyEventArgs(Keys.Control | Keys.C);
                    Ui.Call(grid, "OnKeyDown", e);
                    // Handled shows the grid's own handler consumed Ctrl+C.
                    Assert.True(e.Handled);
                    return Clipboard.GetText();
                });
                // Cells are joined by tabs and rows by CRLF, with no trailing newline.
                Assert.Equal("P16" + U + "A\tP16 複製一\r\nP16" + U + "B\tP16 複製二", text);
            }
            finally { Close(f); }
        }

        [Fact]
        public void P17_Picker_focuses_the_given_product_and_returns_the_choice()
        {
            int a = Product("P17A" + U, "P17 甲"), b = Product("P17B" + U, "P17 乙");
            // The picker opens on b. The callback checks that b is focused, moves focus to a and
            // presses OK, so the host prints a's id.
            Assert.Equal("id=" + a + " IsDBChanged=False", Picker(b, f =>
            {
                Assert.Equal(BarItemVisibility.Always, Bar(f, "btnOk").Visibility);
                var v = View(f);
                Assert.Equal(b, Convert.ToInt32(v.GetFocusedDataRow()["id"]));
                v.FocusedRowHandle = Enumerable.Range(0, v.RowCount).First(h => Convert.ToInt32(v.GetRowCellValue(h, "id")) == a);
                Bar(f, "btnOk").PerformClick();
            }));
            // Cancel returns id -1.
            Assert.Equal("id=-1 IsDBChanged=False", Picker(a, f => Bar(f, "btnCancel").PerformClick()));
        }

        /// <summary>Runs the host as `./start id` (PMain as a picker on id), with act driving PMain; returns what the host prints.</summary>
        static string Picker(int id, Action<PMain> act)
        {
            // The Modal assertion runs before act, so a non-modal picker fails before any button
            // is pressed.
            Ui.Expect<PMain>(f => { Assert.True(f.Modal, "not shown modally: its DialogResult would not close it"); act(f); });
            // Console output is redirected to capture what the host prints. The finally block
            // restores it even if Main throws.
            var output = new StringWriter(); var console = Console.Out;
            Console.SetOut(output);
            try { Ui.Run(() => Host.Program.Main(new[] { id.ToString() })); }
            finally { Console.SetOut(console); }
            return output.ToString().Trim();
        }

        [Fact]
        public void SearchType_box_sets_contains_equals_or_begins_with_filtering()
        {
            string n = "ST" + U + "茶";
            // Three names: exactly n, n followed by one more character, and n with a prefix.
            int exact = Product("STA" + U, n), longer = Product("STB" + U, n + "葉"), inner = Product("STC" + U, "X" + n);
            var f = Open();
            try
            {
                Func<string, List<int>> filter = type =>
                {
                    Ui.Run(() => Ui.Get<BarEditItem>(f, "btnSelectType").EditValue = type);
                    Ui.Run(() => Ui.Get<GridColumn>(f, "colName").FilterText = n);
                    return Ids(f);
                };
                // The contains mode lists all three in insertion order, equals keeps only the
                // exact one, and begins-with drops the prefixed one.
                Assert.Equal(new[] { exact, longer, inner }, filter("1.模擬關鍵字"));
                Assert.Equal(new[] { exact }, filter("2.精確比對"));
                Assert.Equal(new[] { exact, longer }, filter("3.前段比對"));
            }
            finally { Close(f); }
        }

        [Fact]
        public void Negative_stock_is_painted_red_unless_the_cell_is_selected()
        {
            int neg = Product("NEG" + U, "負庫存"), pos = Product("POS" + U, "正庫存");
            Move("NEG" + U, 1, 0, 5); Move("POS" + U, 1, 5, 0);
            var f = Open();
            try
            {
                var view = View(f);
                var col = Ui.Get<GridColumn>(f, "colWhQty");
                // CellAppearance is non-public, so it is called by reflection with the row handle,
                // the column, a fresh AppearanceObject and true.
                var paint = typeof(GridView).GetMethod("CellAppearance", BindingFlags.Instance | BindingFlags.NonPublic);
                Func<int, Color> back = id => { int h = Handle(f, id); return Ui.Run(() => ((AppearanceObject)paint.Invoke(view, new object[] { h, col, new AppearanceObject(), true })).BackColor); };
                Assert.Equal(-5m, D(Cell(f, neg, "wh_qty")));
                Ui.Run(() => view.ClearSelection());
                // The -5 stock is painted red, while positive stock is not.
                Assert.Equal(Color.Red, back(neg));
                Assert.NotEqual(Color.Red, back(pos));
                int hn = Handle(f, neg);
                Ui.Run(() => view.SelectCell(hn, col));
                // Once the cell is selected, blue replaces red.
                Assert.Equal(Color.Blue, back(neg));
            }
            finally { Close(f); }
        }

        [Fact]
        public void Delete_refusals_name_the_log_that_uses_the_product_and_No_keeps_it()
        {
            int chg = Product("DC" + U, "換貨用"), keep = Product("DK" + U, "不刪");
            // A replacement-log row references the DC code, so deleting that product is refused.
            App.Query("INSERT INTO sto_change_products(group_num, new_group_num, qty) VALUES(@p0, @p1, 1)", "DC" + U, "DK" + U);
            var f = Open();
            try
            {
                FocusId(f, chg); Press(f, "btnInDel");
                Assert.Contains(Ui.Messages, s => s.Contains("換貨明細有使用中，無法刪除。"));
                // Answering No at the confirmation must leave DK unmarked, so the sum of is_mark
                // over both stays 0.
                Ui.Answer = DialogResult.No;
                FocusId(f, keep); Press(f, "btnInDel");
                Assert.Equal(0, Convert.ToInt32(App.Scalar("SELECT SUM(is_mark) FROM pro_product WHERE code IN (@p0, @p1)", "DC" + U, "DK" + U)));
                Assert.Contains(keep, Ids(f));
            }
            finally { Close(f); }
        }

        [Fact]
        public void Stock_is_as_of_the_date_box()
        {   // the date is picked in the box's calendar: ▶ to next month, then its first Saturday; stock counts moves up to that day's end
            // next is the first day of next month, which is also the month the calendar's
            // next-month button shows.
            var next = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(1);
            // Days to add is (6 − weekday + 7) % 7. A month starting on Wednesday (3) adds 3,
            // giving the 4th. A month starting on Saturday adds 0.
            var sat = next.AddDays(((int)DayOfWeek.Saturday - (int)next.DayOfWeek + 7) % 7);
            string code = "AS" + U;
            int id = Product(code, "日期庫存");
            // Yesterday's 7 is already counted at today's date. The Saturday 18:00 move and the
            // Sunday move lie ahead.
            Move(code, 1, 7, 0, null, DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"));
            Move(code, 1, 5, 0, null, sat.ToString("yyyy-MM-dd 18:00")); Move(code, 1, 4, 0, null, sat.AddDays(1).ToString("yyyy-MM-dd"));
            var f = Open();
            try
            {
                Assert.Equal(7m, D(Cell(f, id, "wh_qty")));
                var box = (DateEdit)Ui.Get<BarEditItem>(f, "btnModifyDate").Editor;
                // Walks every pixel row by row and returns the first point whose HitTest matches.
                Point At(MonthCalendar c, Func<MonthCalendar.HitTestInfo, bool> hit) =>
                    Enumerable.Range(0, c.Width * c.Height).Select(i => new Point(i % c.Width, i / c.Width)).First(p => hit(c.HitTest(p)));
                Ui.Run(() =>
                {
                    // Clicking the box's first button opens its calendar popup.
                    box.PerformClick(box.Properties.Buttons[0]);
                    var cal = (MonthCalendar)box.PopupControl;
                    Ui.Click(cal, At(cal, h => h.HitArea == MonthCalendar.HitArea.NextMonthButton));
                    Ui.Click(cal, At(cal, h => h.HitArea == MonthCalendar.HitArea.Date && h.Time == sat));
                });
                Assert.Equal(sat, Ui.Run(() => ((DateTime)box.EditValue).Date));
                Press(f, "btnReLoad");
                // Up to Saturday's end, 7 + 5 = 12 are counted. The 4 on Sunday are left out.
                Assert.Equal(12m, D(Cell(f, id, "wh_qty")));
                Assert.Equal(12m, D(Cell(f, id, "in_qty")));
            }
            finally { Close(f); }
        }
    }
}
