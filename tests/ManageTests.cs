/*
 * Drives the product dialog Manage through the host window PMain as a user would, one xUnit test
 * per behaviour. Each test seeds rows with App.Query or MakeProduct and opens Manage with PMain's
 * add or edit bar button. The handler that works the dialog's controls by name is registered with
 * Ui.Expect before that click, and it saves or cancels. After the dialog closes, the test checks
 * the database tables and, where useful, PMain's grid row. One PMain per test is created lazily by
 * Main, shared by every dialog the test opens, and closed in Dispose. Codes and barcodes are built
 * from Key, so each call yields a value no earlier call produced.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using FOnlineFileStaffs;
using PluginInterface;
using Xunit;

namespace Sto_Product.Tests
{
    // Manage (the product dialog), opened from PMain's 新增 / 修改 and driven as a user would.
    public class ManageTests : IDisposable
    {
        /// <summary>
        /// The main window, null until Main first runs; Dispose closes it only when a test actually
        /// opened it.
        /// </summary>
        PMain p0;
        /// <summary>
        /// xUnit creates a new instance for each test method, so App.Init and Ui.Reset run, in that
        /// order, before every test.
        /// </summary>
        public ManageTests() { App.Init(); Ui.Reset(); }
        /// <summary>
        /// Closed through Ui.Run, like every other access to PMain in this class.
        /// </summary>
        public void Dispose() { if (p0 != null) Ui.Run(() => p0.Close()); }

        [Fact]
        public void M1_Save_new_product_with_barcodes_prices_and_supplier_price()
        {
            // A prefix names the test, and the barcodes start with digits so that, with Key's
            // digits, they are all digits.
            string code = "M1" + Key(), b1 = "21" + Key(), b2 = "22" + Key();
            var date = new DateTime(2024, 5, 6, 7, 8, 0);
            Add(m =>
            {
                Assert.Equal("新增产品", m.Text);
                // A new product starts with unit id 1 already chosen; the database check below
                // expects unit_id 1 without any pick.
                Assert.Equal(1, G<_btnEdit>(m, "bteUnit")._choosed_id);   // unit 1 by default
                G<TextEdit>(m, "tbeProductName").Text = "M1 商品";
                Ui.Pick(m.bteCategory, 2);
                G<TextEdit>(m, "tbeProductCode").Text = code;
                TypeBarcode(m, b1);
                TypeBarcode(m, b2);
                // Despite its name, bteSuppliers holds the purchase price: its 12.5 is read back
                // from in_price of the warehouse 1 row.
                G<ButtonEdit>(m, "bteSuppliers").EditValue = 12.5m;
                G<CalcEdit>(m, "tbeMinInPrice").EditValue = 11m;
                G<CalcEdit>(m, "tbLowestSalePrice").EditValue = 15m;
                // Supplier id 2, which the warehouse row stores as supplier_id 2 and PMain shows
                // by that supplier's name.
                Ui.Pick(G<LookUpEdit>(m, "cbeSupplier"), 2);
                // Tab page 3 holds the supplier price grid and its own insert and delete buttons.
                Tab(m, 3);
                // The inserted row is focused, so the Cell calls below fill that row.
                Click(m, "btnInsert2");
                var sv = G<GridView>(m, "gvSupplierPrice");
                Cell(sv, "comp_preson", "甲供应商");
                Cell(sv, "price", 12m);
                Cell(sv, "date", date);
                Save(m);
            });
            int id = I(App.Scalar("SELECT id FROM pro_product WHERE code=@p0", code));
            var r = App.Query("SELECT name,unit_id,category_id FROM pro_product WHERE id=@p0", id).Rows[0];
            Assert.Equal(new object[] { "M1 商品", 1, 2 }, new[] { r[0], I(r[1]), I(r[2]) });
            Assert.Equal(new[] { b1, b2 }, Column("SELECT barcode FROM pro_product_barcode WHERE product_code=@p0 ORDER BY id", code));
            r = App.Query("SELECT in_price,min_in_price,lowest_sale_price,supplier_id FROM pro_product_warehouse WHERE product_code=@p0 AND warehouse_id=1", code).Rows[0];
            // D turns each column into decimal, so 12.5, 11, 15 and supplier 2 compare as decimals
            // regardless of column types.
            Assert.Equal(new[] { 12.5m, 11m, 15m, 2m }, r.ItemArray.Select(D));
            var s = App.Query("SELECT comp_preson,price,date FROM pro_supplier_price WHERE product_code=@p0", code);
            Assert.Single(s.Rows);
            // The date keeps its hour and minute through the save, not just the day.
            Assert.Equal(new object[] { "甲供应商", 12m, date }, new[] { s.Rows[0][0], D(s.Rows[0][1]), s.Rows[0][2] });
            Ui.Run(() =>   // listed in PMain and focused
            {
                var row = G<GridView>(p0, "gridView1").GetFocusedDataRow();
                // The supplier_name is the name of supplier id 2, written in traditional
                // characters, not the comp_preson typed into the price row.
                Assert.Equal(new object[] { id, code, b1, "甲供應商" }, new[] { I(row["id"]), row["group_num"], row["barcode"], row["supplier_name"] });
            });
        }

        [Fact]
        public void M2_Save_edited_product_with_code_change_and_business_settings()
        {
            string code = "M2" + Key(), code2 = "M2N" + Key(), b = "23" + Key();
            // The seeded product has one barcode and one supplier price under the old code, so
            // both can be followed through the rename.
            int id = MakeProduct(code, b);
            App.Query("INSERT INTO pro_supplier_price(product_code,comp_preson,price) VALUES(@p0,'甲',3)", code);
            Edit(id, m =>
            {
                Assert.Equal("编辑产品", m.Text);
                var tbCode = G<TextEdit>(m, "tbeProductCode");
                Assert.Equal(code, tbCode.Text);
                // In edit mode the code box is read-only.
                Assert.True(tbCode.Properties.ReadOnly);
                G<TextEdit>(m, "tbeProductName").Text = "M2 改名";
                Ui.Pick(m.bteCategory, 3);
                G<CalcEdit>(m, "teStandardQty").EditValue = 6m;
                tbCode.Text = code2;   // read-only to the user; the save still sends it through pro_product_change_code
                foreach (var n in new[] { "cbpPhotoDisplay", "cbIsSnProduct", "cbeIsSamePriceUsed" })
                    Assert.True(G<CheckEdit>(m, n).Visible);   // com_is_supplier
                G<CheckEdit>(m, "cbpPhotoDisplay").Checked = true;
                G<CheckEdit>(m, "cbIsSnProduct").Checked = false;
                G<CheckEdit>(m, "cbeIsSamePriceUsed").Checked = false;
                G<CalcEdit>(m, "tbStORReplenishmentQty").EditValue = 7m;
                Save(m);
            });
            var r = App.Query("SELECT code,name,category_id,standard_quantity,panel_display,is_sn_product,IsSamePriceUsed,StORReplenishmentQty FROM pro_product WHERE id=@p0", id).Rows[0];
            // Code and name compare as stored; the rest go through D, so category 3, quantity 6,
            // the three check boxes as 1 and 0, and quantity 7 compare as decimals.
            Assert.Equal(new object[] { code2, "M2 改名", 3m, 6m, 1m, 0m, 0m, 7m }, new object[] { r[0], r[1] }.Concat(r.ItemArray.Skip(2).Select(x => (object)D(x))));
            Assert.Equal(b, App.Scalar("SELECT barcode FROM pro_product_barcode WHERE product_code=@p0", code2));   // its rows follow the code
            Assert.Equal(1, I(App.Scalar("SELECT COUNT(*) FROM pro_supplier_price WHERE product_code=@p0", code2)));
            // PMainRow reads PMain's data set, where group_num carries the product code.
            Ui.Run(() => Assert.Equal(code2, PMainRow(id)["group_num"]));
        }

        [Fact]
        public void M3_Barcode_rows_add_delete_and_top_row_digits()
        {
            string code = "M3" + Key(), b1 = "31" + Key(), b2 = "32" + Key(), b3 = "33" + Key();
            // MakeProduct inserts the barcodes in the given order, so b1 has the lower id and is
            // row 0 of the grid.
            int id = MakeProduct(code, b1, b2);
            Edit(id, m =>
            {
                var v = G<GridView>(m, "gvInout");
                // Both seeded barcodes are listed.
                Assert.Equal(2, v.RowCount);
                v.FocusedRowHandle = 0;
                Click(m, "btnDelete");   // a saved row: asked, deleted at save
                Assert.Contains("确定要删除吗？", Ui.Messages);
                Click(m, "btnInsert");
                // Still two rows: the saved b1 row left the grid and the insert added an empty one
                // with its editor open.
                Assert.Equal(2, v.RowCount);
                var press = new KeyPressEventArgs('#');   // the top-row 3 key under a layout that gives a symbol there
                // The key down of D3 comes before the key press, so the editor sees which physical
                // key produced the symbol.
                Ui.Call(v.ActiveEditor, "OnKeyDown", new KeyEventArgs(Keys.D3));
                Ui.Call(v.ActiveEditor, "OnKeyPress", press);
                // The editor rewrote the pressed character to the digit of the key.
                Assert.Equal('3', press.KeyChar);
                v.ActiveEditor.EditValue = b3;
                v.CloseEditor();
                Save(m);
            });
            // Ordered by id: b1 is gone and b3, inserted last, follows b2.
            Assert.Equal(new[] { b2, b3 }, Column("SELECT barcode FROM pro_product_barcode WHERE product_code=@p0 ORDER BY id", code));
        }

        [Fact]
        public void M4_Supplier_price_rows_and_latest_purchase_prices()
        {
            string code = "M4" + Key();
            int id = MakeProduct(code, "41" + Key());
            // A saved price for the supplier named 甲供應商.
            App.Query("INSERT INTO pro_supplier_price(product_code,comp_preson,price,date) VALUES(@p0,'甲供應商',10,'2024-01-02')", code);
            // An IN move from supplier 3 at 9.5; the refresh below shows it as that supplier's
            // latest purchase.
            App.Query("INSERT INTO sto_moves(date,warehouse_id,group_num,move_type,in_qty,price,supplier_id,user_id) VALUES('2024-03-04',1,@p0,'IN',5,9.5,3,1)", code);
            Edit(id, m =>
            {
                Tab(m, 3);
                Assert.Equal(1, G<GridView>(m, "gvSupplierPrice").RowCount);
                Click(m, "btnSupplierPriceRefresh");   // 查询最新进价: each supplier's latest purchase, then the other saved prices
                var v = G<GridView>(m, "gvSupplierPrice");
                // Two rows after the refresh: supplier 3's purchase first, then the saved price of
                // 甲供應商.
                Assert.Equal(2, v.RowCount);
                Assert.Equal(new object[] { "乙供應商", 9.5m, "甲供應商" }, new[] { v.GetRowCellValue(0, "comp_preson"), D(v.GetRowCellValue(0, "price")), v.GetRowCellValue(1, "comp_preson") });
                Click(m, "btnInsert2");
                Cell(v, "comp_preson", "丙供應商");
                Cell(v, "price", 8m);
                // Row 1 is the saved row of 甲供應商.
                v.FocusedRowHandle = 1;   // 甲: a saved row, asked and deleted at save
                Click(m, "btnDelete2");
                Assert.Contains("确定要删除吗？", Ui.Messages);
                Save(m);
            });
            var t = App.Query("SELECT comp_preson,price FROM pro_supplier_price WHERE product_code=@p0 ORDER BY price", code);
            // Ordered by price: the added 8 and the refreshed 9.5 are saved, and the deleted row
            // of 甲供應商 is gone.
            Assert.Equal(new object[] { "丙供應商", 8m, "乙供應商", 9.5m }, t.Rows.Cast<DataRow>().SelectMany(r => new[] { r[0], D(r[1]) }));
        }

        [Fact]
        public void M5_Warehouse_switch_loads_its_prices_and_same_price_box_locks_it()
        {
            string code = "M5" + Key();
            int id = MakeProduct(code, "51" + Key());
            // Two warehouses with different prices and suppliers, so a switch shows which row was
            // loaded.
            App.Query("INSERT INTO pro_product_warehouse(warehouse_id,product_code,in_price,min_in_price,lowest_sale_price,cost,supplier_id) VALUES(1,@p0,10,9,12,10,2),(2,@p0,20,18,24,20,5)", code);
            Edit(id, m =>
            {
                var wh = G<LookUpEdit>(m, "bteWarehouse");
                var cost = G<ButtonEdit>(m, "bteSuppliers");
                var sup = G<LookUpEdit>(m, "cbeSupplier");
                // Warehouse 1 is loaded first.
                Assert.Equal(10m, D(cost.EditValue));
                Ui.Pick(wh, 2);
                // Switching to warehouse 2 reloads the cost, minimum purchase and lowest sale
                // price from its row.
                Assert.Equal(new[] { 20m, 18m, 24m }, new[] { D(cost.EditValue), G<CalcEdit>(m, "tbeMinInPrice").Value, G<CalcEdit>(m, "tbLowestSalePrice").Value });
                Assert.Equal("丙供應商", sup.Text);   // warehouse 2's supplier, from its own list
                Ui.Pick(wh, 1);
                // Switching back restores warehouse 1's values, not the ones last shown.
                Assert.Equal(10m, D(cost.EditValue));
                Assert.Equal("甲供應商", sup.Text);

                cost.EditValue = 11m;
                G<CheckEdit>(m, "cbeIsSamePriceCheck").Checked = true;   // same price in every warehouse: the warehouse box locks
                Assert.True(wh.Properties.ReadOnly);
                // Pressing the dropdown button of the read-only box opens no popup.
                wh.PerformClick(wh.Properties.Buttons[0]);
                Assert.Null(wh.PopupControl);
                Save(m);
            });
            var t = App.Query("SELECT in_price,cost,supplier_id FROM pro_product_warehouse WHERE product_code=@p0 ORDER BY warehouse_id", code);
            // With the same-price box checked, the save writes 11 as in_price and cost into both
            // warehouse rows; each keeps its own supplier, 2 and 5.
            Assert.Equal(new[] { 11m, 11m, 2m, 11m, 11m, 5m }, t.Rows.Cast<DataRow>().SelectMany(r => r.ItemArray.Select(D)));
        }

        [Fact]
        public void M6_Photos_add_preview_browse_view_large_and_delete()
        {
            string code = "M6" + Key();
            int id = MakeProduct(code, "61" + Key());
            // A fresh temporary folder per run keeps the image files of separate runs apart.
            string dir = Path.Combine(Path.GetTempPath(), "m6_" + Key());
            Directory.CreateDirectory(dir);
            // The two images differ in width, so the width of the shown image tells which photo is
            // displayed.
            string big = Png(dir, "big.png", 400, 300), small = Png(dir, "small.png", 200, 100);
            Edit(id, m =>
            {
                var worker = G<BackgroundWorker>(m, "backgroundWorker1");
                var pe = G<PictureEdit>(m, "pePhoto");
                var lb = G<Control>(m, "lb");
                // Waits for the background loading to finish and an image to appear, then returns
                // its width.
                Func<int> shown = () => { Until(() => !worker.IsBusy && pe.Image != null); return pe.Image.Width; };
                // Before any photo exists the picture box shows its empty text and the counter
                // reads 0/0.
                Until(() => !worker.IsBusy && pe.Properties.NullText == "没有照片");
                Assert.Equal("0/0", lb.Text);

                AnswerFileDialog(big);
                Click(m, "btnInsertPhoto");
                Assert.Equal("1/1", lb.Text);
                Assert.Equal(400, shown());
                // The photo row points at two archive entries: the uploaded file and its small
                // copy.
                var f = App.Query("SELECT a.filename, s.filename FROM pro_product_photo f JOIN sys_file_archive a ON a.id=f.archive_id JOIN sys_file_archive s ON s.id=f.archive_small_id WHERE f.product_code=@p0", code).Rows[0];
                Assert.Equal(File.ReadAllBytes(big), Download((string)f[0]));   // uploaded to the archive
                using (var img = Image.FromStream(new MemoryStream(Download((string)f[1]))))
                    Assert.Equal(new Size(300, 225), img.Size);   // and its small copy

                AnswerFileDialog(small);
                Click(m, "btnInsertPhoto");
                Assert.Equal("2/2", lb.Text);
                Assert.Equal(200, shown());
                Click(m, "btnPrevPhoto");
                Assert.Equal("1/2", lb.Text);
                Assert.Equal(400, shown());
                Click(m, "btnNextPhoto");
                Assert.Equal("2/2", lb.Text);
                Assert.Equal(200, shown());

                // The viewer must show the currently displayed photo, 200 by 100, at full size;
                // the click on btnSelectPhoto opens it.
                Ui.Expect<FPhotoViewer>(v =>
                {
                    Assert.Equal("查看大图 - " + code, v.Text);
                    Assert.Equal(new Size(200, 100), G<PictureEdit>(v, "pePhoto").Image.Size);
                    v.Close();
                });
                Click(m, "btnSelectPhoto");

                // The 200 by 100 photo is the one stored without a small copy, so a null
                // archive_small_id finds its archive file name.
                string second = (string)App.Scalar("SELECT a.filename FROM pro_product_photo f JOIN sys_file_archive a ON a.id=f.archive_id WHERE f.product_code=@p0 AND f.archive_small_id IS NULL", code);
                Click(m, "btnDeletePhoto");   // the shown one
                Assert.Contains("确定要删除这张照片吗？", Ui.Messages);
                Assert.Equal("1/1", lb.Text);
                // After the deletion the archive answers 404 for that file, so Download returns
                // null.
                Assert.Null(Download(second));
                // The kept 400-wide photo is displayed after the deletion.
                Assert.Equal(400, shown());
                // Cancelled, yet the photo changes are checked in the database below, so adding
                // and deleting photos of a saved product does not wait for the save.
                Click(m, "btnCancel");
            });
            // Column turns each value into a string; ordered by id, the first photo is kept and
            // the second has a delete date.
            Assert.Equal(new[] { "0", "1" }, Column("SELECT delete_date IS NOT NULL FROM pro_product_photo WHERE product_code=@p0 ORDER BY id", code));   // the second is marked deleted
            Edit(id, m =>   // reopened with the kept photo
            {
                // On reopening, the counter and the photo grid both show one photo.
                Assert.Equal("1/1", G<Control>(m, "lb").Text);
                Assert.Equal(1, G<GridView>(m, "gvPhoto").RowCount);
                Click(m, "btnCancel");
            });

            // a new product lists the photos added before its first save, and the save gives them its code
            string code2 = "M6N" + Key();
            // The photos are added before the product has a code in the database.
            Add(m =>
            {
                var lb = G<Control>(m, "lb");
                G<TextEdit>(m, "tbeProductName").Text = "M6 新商品";
                Ui.Pick(m.bteCategory, 1);
                G<TextEdit>(m, "tbeProductCode").Text = code2;
                TypeBarcode(m, "62" + Key());
                G<ButtonEdit>(m, "bteSuppliers").EditValue = 7m;
                AnswerFileDialog(small);
                Click(m, "btnInsertPhoto");
                Assert.Equal("1/1", lb.Text);
                // A third file written into the same folder.
                AnswerFileDialog(Png(dir, "other.png", 100, 80));
                Click(m, "btnInsertPhoto");
                Assert.Equal("2/2", lb.Text);
                Click(m, "btnDeletePhoto");   // the second leaves the list and is not saved with the product
                Assert.Equal("1/1", lb.Text);
                Save(m);
            });
            // Only the kept photo is stored under the new code without a delete date, and the
            // archive entry keeps its original file name.
            Assert.Equal(new[] { "small.png" }, Column("SELECT a.name FROM pro_product_photo f JOIN sys_file_archive a ON a.id=f.archive_id WHERE f.product_code=@p0 AND f.delete_date IS NULL", code2));
        }

        [Fact]
        public void M7_Photo_notes_saved_with_the_product()
        {
            string code = "M7" + Key();
            int id = MakeProduct(code, "71" + Key());
            // The archive row is inserted directly with a file name and no uploaded file; only its
            // name is checked.
            App.Query("INSERT INTO sys_file_archive(filename,name) VALUES(@p0,'a.png')", code + ".png");
            // The photo row links to the archive entry with the highest id, the one just inserted.
            App.Query("INSERT INTO pro_product_photo(product_code,archive_id) SELECT @p0, MAX(id) FROM sys_file_archive", code);
            Edit(id, m =>
            {
                // Tab page 4 holds the photo grid.
                Tab(m, 4);
                var v = G<GridView>(m, "gvPhoto");
                Assert.Equal(1, v.RowCount);
                Assert.Equal("a.png", v.GetRowCellValue(0, "name"));
                // The note is typed into the photo row and is written only by the save.
                Cell(v, "detail", "正面照");
                Save(m);
            });
            Assert.Equal("正面照", App.Scalar("SELECT detail FROM pro_product_photo WHERE product_code=@p0", code));
        }

        [Fact]
        public void M8_Supplier_dropdown_chooser_and_clear()
        {
            string code = "M8" + Key();
            int id = MakeProduct(code, "81" + Key());
            Edit(id, m =>
            {
                var sup = G<LookUpEdit>(m, "cbeSupplier");
                // Supplier id 2 is shown as 甲供應商.
                Ui.Pick(sup, 2);
                Assert.Equal("甲供應商", sup.Text);
                // After the clear button the value is one of the values FormPlugin.NULL treats as
                // empty.
                sup.PerformClick(sup.Properties.Buttons[2]);   // X
                Assert.True(FormPlugin.NULL.Contains(sup.EditValue));
                // The chooser opened by the ellipsis button is answered with the node whose
                // iTaviur is 3.
                Ui.Expect<FTaviur>(t =>
                {
                    var tree = G<TreeList>(t, "tlTaviur");
                    tree.FocusedNode = tree.FindNodeByFieldValue("iTaviur", 3);
                    var choose = G<SimpleButton>(t, "simpDelete");   // captioned "Выбрать" (choose); simpAccept deletes
                    Assert.Equal("Выбрать", choose.Text);
                    choose.PerformClick();
                });
                sup.PerformClick(sup.Properties.Buttons[1]);   // …
                Assert.Equal("乙供應商", sup.Text);
                Save(m);
            });
            // The supplier chosen in the tree, id 3, is saved into the warehouse 1 row.
            Assert.Equal(3, I(App.Scalar("SELECT supplier_id FROM pro_product_warehouse WHERE product_code=@p0 AND warehouse_id=1", code)));
        }

        [Fact]
        public void M9_Manufacturer_editor_adds_one_and_the_list_reloads()
        {
            string code = "M9" + Key(), manu = "M9廠" + Key();
            int id = MakeProduct(code, "91" + Key());
            Edit(id, m =>
            {
                var cb = G<LookUpEdit>(m, "cbeManufactor");
                // The manufacturer editor, opened by the box's button 1, adds one row and applies
                // it.
                Ui.Expect<FManu>(f =>
                {
                    G<SimpleButton>(f, "ibtnAdd").PerformClick();
                    var v = G<GridView>(f, "gridView1");
                    Cell(v, "ManuIdentifier", "X" + Key());
                    Cell(v, "ManuName", manu);
                    G<SimpleButton>(f, "sbtnApply").PerformClick();
                });
                cb.PerformClick(cb.Properties.Buttons[1]);
                // The new id is read from the Manu table, so the editor wrote it before closing,
                // and the box can select it only if its list was reloaded.
                Ui.Pick(cb, I(App.Scalar("SELECT ID FROM Manu WHERE ManuName=@p0", manu)));   // in the reloaded list
                Assert.Equal(manu, cb.Text);
                Save(m);
            });
            // PMain's brand column shows the manufacturer's name after the save.
            Ui.Run(() => Assert.Equal(manu, PMainRow(id)["brand"]));
        }

        [Fact]
        public void M10_Unit_and_category_pickers_dropdown_chooser_clear()
        {
            string code = "M10" + Key();
            int id = MakeProduct(code, "101" + Key());
            Edit(id, m =>
            {   // a choice from the dropdown, then the message loop goes on with a key; then a second dropdown of the form, by keys
                // Unit id 2, shown as 盒 in the last step.
                Ui.Pick(G<_btnEdit>(m, "bteUnit"), 2);
                Ui.Key(Keys.End);
            }, m =>
            {
                // The category dropdown is opened and worked only by keys: Down moves to the next
                // entry and Enter picks it.
                Ui.Open(m.bteCategory);
                Ui.Key(Keys.Down); Ui.Key(Keys.Enter);
            }, m =>
            {
                Assert.Equal("飲料", m.bteCategory.Text);
                Ui.Key(Keys.End);
            }, m =>
            {
                var unit = G<_btnEdit>(m, "bteUnit");
                // The unit chosen in the first step is still shown.
                Assert.Equal("盒", unit.Text);
                unit.PerformClick(unit.Properties.Buttons[2]);   // clear
                // Clearing sets the chosen id to -1.
                Assert.Equal(-1, unit._choosed_id);
                m.TopMost = true;
                // The chooser picks unit 4 while the dialog is top-most.
                Choose(unit, 4);
                Assert.False(m.TopMost);   // _topmost → RemoveTopMost
                Assert.Equal("公斤", unit.Text);
                Choose(m.bteCategory, 3);
                Assert.Equal("日用品", m.bteCategory.Text);
                Save(m);
            });
            var r = App.Query("SELECT unit_id,category_id FROM pro_product WHERE id=@p0", id).Rows[0];
            // The saved ids are the ones from the chooser, not the dropdown picks.
            Assert.Equal(new[] { 4, 3 }, new[] { I(r[0]), I(r[1]) });
        }

        [Fact]
        public void M11_GS1_code_list_fills_name_and_first_barcode()
        {
            Add(m =>
            {
                Ui.Expect<FGS1CodeList>(g =>
                {
                    // The filter leaves exactly one row, which is focused before OK.
                    G<TextEdit>(g, "tbFilter").Text = "绿茶";
                    var v = G<GridView>(g, "gvGrid");
                    Assert.Equal(1, v.RowCount);
                    v.FocusedRowHandle = 0;
                    G<SimpleButton>(g, "btnOk").PerformClick();
                });
                // btnQueryCode opens the list answered above.
                Click(m, "btnQueryCode");
                Assert.Equal("绿茶 500ml", G<TextEdit>(m, "tbeProductName").Text);
                // The code from the list goes into the first barcode row.
                Assert.Equal("4710000000028", G<GridView>(m, "gvInout").GetRowCellValue(0, "barcode"));
                Click(m, "btnCancel");
            });
        }

        [Fact]
        public void M12_Cost_box_button_shows_price_history()
        {
            string code = "M12" + Key();
            Add(m =>   // a new product's price row logs nothing; the change of its 成本价 is its history
            {
                G<TextEdit>(m, "tbeProductName").Text = "M12 商品";
                // The category id is set directly on the box instead of through a picker.
                m.bteCategory._choosed_id = 1;
                G<TextEdit>(m, "tbeProductCode").Text = code;
                TypeBarcode(m, "12" + Key());
                G<ButtonEdit>(m, "bteSuppliers").EditValue = 8m;
                Save(m);
            });
            int id = I(App.Scalar("SELECT id FROM pro_product WHERE code=@p0", code));
            // Changing the cost from 8 to 9 and saving logs one history row.
            Edit(id, m => { G<ButtonEdit>(m, "bteSuppliers").EditValue = 9m; Save(m); });
            Edit(id, m =>
            {
                Ui.Expect<FPriceHistory>(h =>
                {
                    var v = G<GridView>(h, "gvHistory");
                    Assert.Equal(1, v.RowCount);
                    // The single row holds the warehouse name, the old price 8 and the new price
                    // 9.
                    Assert.Equal(new object[] { "總倉", 8m, 9m }, new[] { v.GetRowCellValue(0, "warehouse_name"), D(v.GetRowCellValue(0, "old_in_price")), D(v.GetRowCellValue(0, "new_in_price")) });
                    h.Close();
                });
                var cost = G<ButtonEdit>(m, "bteSuppliers");
                // Button 0 of the cost box opens the history form answered above.
                cost.PerformClick(cost.Properties.Buttons[0]);
                Click(m, "btnCancel");
            });
        }

        [Fact]
        public void M13_Price_rules_set_the_prices_and_Manage_reloads_them()
        {
            string code = "M13" + Key();
            int id = MakeProduct(code, "131" + Key());
            // A standard quantity of 4 is what the price table shows as its input quantity.
            App.Query("UPDATE pro_product SET standard_quantity=4 WHERE id=@p0", id);
            App.Query("INSERT INTO pro_product_warehouse(warehouse_id,product_code,in_price,cost,supplier_id) VALUES(1,@p0,10,10,2)", code);
            Edit(id, m =>
            {
                Ui.Expect<FPriceTable>(t =>
                {
                    Assert.Equal(4m, t.tbInQty.Value);
                    Assert.Equal(1, t.bteUnit._choosed_id);
                    G<CalcEdit>(t, "tbTotal").EditValue = 200m;   // 200 / 4 = 50; rule 1: sale +30%, min purchase +5%, lowest sale +10%
                    t.chIsPriceForAll.Checked = true;
                    G<SimpleButton>(t, "btnOk").PerformClick();
                });
                // btnCreateNew opens the price table answered above.
                Click(m, "btnCreateNew");
                // The cost, sale, minimum purchase, lowest sale and cost box follow the 50 per
                // unit with rule 1's markups: 65, 52.5, 55 and 50.
                Assert.Equal(new[] { 50m, 65m, 52.5m, 55m, 50m }, new[] { D(G<ButtonEdit>(m, "bteSuppliers").EditValue), G<CalcEdit>(m, "tbeUnitPrice").Value,
                    G<CalcEdit>(m, "tbeMinInPrice").Value, G<CalcEdit>(m, "tbLowestSalePrice").Value, G<CalcEdit>(m, "teCost").Value });
                Assert.True(G<CheckEdit>(m, "cbeIsSamePriceCheck").Checked);   // copied back, which locks the warehouse
                Assert.True(G<LookUpEdit>(m, "bteWarehouse").Properties.ReadOnly);
                Click(m, "btnCancel");
            });
            // The dialog was cancelled and only warehouse 1 was seeded, so warehouse 2's 65 was
            // written by the price table itself, applied to every warehouse through
            // chIsPriceForAll.
            Assert.Equal(65m, D(App.Scalar("SELECT user_out_price FROM pro_product_warehouse WHERE product_code=@p0 AND warehouse_id=2", code)));
        }

        [Fact]
        public void M14_Notes_counter_and_tip()
        {
            Add(m =>
            {
                var tip = G<Control>(m, "lb11rmtip");
                // The tip starts with the 700-character limit.
                Assert.Equal("*不能大于700个字符*", tip.Text);
                G<MemoEdit>(m, "teNotes").Text = "十个字的备注内容呀！";
                // Ten characters typed leave 700 - 10 = 690.
                Assert.Equal("* 当前还可再输入【690】位字符 *", tip.Text);
                Click(m, "btnOk");   // ?
                // This button only shows a message pointing the user to the price rule form.
                Assert.Contains("成本价请通过【从价格规则生成】进行设置。", Ui.Messages);
                Click(m, "btnCancel");
            });
        }

        [Fact]
        public void Save_new_validates_each_field_and_refuses_what_needs_a_saved_product()
        {
            string code = "MV" + Key();
            Add(m =>
            {
                // Both buttons refuse on a product that was never saved, each with its own
                // message, in the order they were clicked.
                Click(m, "btnCreateNew");
                Tab(m, 3);
                Click(m, "btnSupplierPriceRefresh");
                Assert.Equal(new[] { "请先保存产品，再设置价格规则！", "请先保存产品！" }, Ui.Messages);

                var unit = G<_btnEdit>(m, "bteUnit");
                // Button 2 clears the unit.
                unit.PerformClick(unit.Properties.Buttons[2]);
                G<CalcEdit>(m, "teStandardQty").EditValue = 0m;
                G<TextEdit>(m, "tbeProductCode").Text = "";
                G<GridView>(m, "gvInout").CloseEditor();
                // A new product starts with one empty barcode row; deleting it leaves none.
                Click(m, "btnDelete");   // the empty barcode row
                // 701 characters, one over the limit.
                G<MemoEdit>(m, "teNotes").Text = new string('字', 701);
                Ui.Messages.Clear();
                Click(m, "btnUpdate");
                // All the failures are joined into one message, one per line and in this order, so
                // the user sees every problem at once.
                Assert.Equal(new[] { "【名称】不能为空.", "【单位】没有选择.", "【归类】没有选择.", "【每批次生产数量】不能小于1.", "【编码】不能为空.",
                                     "【条码】至少要录入一个.", "【备注】不能大于700个字符." }, Ui.Messages.Single().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries));

                Ui.Pick(unit, 1);   // all right but the name, the harmless slip: only it is reported, and nothing is saved
                Ui.Pick(m.bteCategory, 1);
                G<CalcEdit>(m, "teStandardQty").EditValue = 1m;
                G<TextEdit>(m, "tbeProductCode").Text = code;
                G<MemoEdit>(m, "teNotes").Text = "ok";
                TypeBarcode(m, "V" + Key());
                Ui.Messages.Clear();
                Click(m, "btnUpdate");
                Assert.Equal("【名称】不能为空.", Ui.Messages.Single().Trim());
                // DialogResult stays None, so the dialog stays open for corrections.
                Assert.Equal(DialogResult.None, m.DialogResult);
                Assert.Null(App.Scalar("SELECT id FROM pro_product WHERE code=@p0", code));
                G<TextEdit>(m, "tbeProductName").Text = "MV 商品";
                Save(m);
            });
            Assert.Equal("MV 商品", App.Scalar("SELECT name FROM pro_product WHERE code=@p0", code));
        }

        [Fact]
        public void Save_new_refuses_duplicate_code_duplicate_barcode_and_a_refused_supplier_price_and_saves_nothing()
        {
            string taken = "MD" + Key(), takenBarcode = "88" + Key(), code = "MDN" + Key(), fresh = "89" + Key();
            // An existing product holds both the code and the barcode that the new one will try to
            // reuse.
            MakeProduct(taken, takenBarcode);
            Add(m =>
            {
                G<TextEdit>(m, "tbeProductName").Text = "MD 商品";
                Ui.Pick(m.bteCategory, 1);
                G<TextEdit>(m, "tbeProductCode").Text = taken;
                TypeBarcode(m, fresh);
                G<ButtonEdit>(m, "bteSuppliers").EditValue = 7m;
                Click(m, "btnUpdate");
                // Only the duplicate code is reported, and the fresh barcode was not written.
                Assert.Equal("产品编码重复，请重新输入！", Ui.Messages.Single());
                Assert.Equal(DialogResult.None, m.DialogResult);
                Assert.Null(App.Scalar("SELECT id FROM pro_product_barcode WHERE barcode=@p0", fresh));

                G<TextEdit>(m, "tbeProductCode").Text = code;
                var v = G<GridView>(m, "gvInout");
                v.FocusedRowHandle = 0;
                // Row 0 now holds a barcode another product already uses.
                Cell(v, "barcode", takenBarcode);
                Ui.Messages.Clear();
                Click(m, "btnUpdate");
                Assert.Equal(takenBarcode + " 条码已被其他产品使用！", Ui.Messages.Single());
                Assert.Equal(DialogResult.None, m.DialogResult);
                // the product row and warehouse price written before the barcode check went back with the transaction
                Assert.Null(App.Scalar("SELECT id FROM pro_product WHERE code=@p0", code));
                Assert.Null(App.Scalar("SELECT id FROM pro_product_warehouse WHERE product_code=@p0", code));

                Cell(v, "barcode", fresh);   // corrected, but a supplier price the database refuses rolls back the inserted barcode too
                Tab(m, 3);
                Click(m, "btnInsert2");
                var sv = G<GridView>(m, "gvSupplierPrice");
                Cell(sv, "comp_preson", "乙供应商");
                // A price the database refuses to store.
                Cell(sv, "price", 1000000000000000m);
                Ui.Messages.Clear();
                Click(m, "btnUpdate");
                Assert.StartsWith("保存供应商价格失败", Ui.Messages.Single());
                // The failed supplier price also removed the barcode inserted in the same attempt.
                Assert.Null(App.Scalar("SELECT id FROM pro_product_barcode WHERE barcode=@p0", fresh));

                Cell(sv, "price", 9m);   // corrected: saved, once, with its barcode
                Save(m);
            });
            Assert.Equal(1, I(App.Scalar("SELECT COUNT(*) FROM pro_product WHERE code=@p0", code)));
            // The fresh barcode belongs to the new product, and the taken one still belongs to the
            // first product.
            Assert.Equal(new[] { code, taken }, new[] { fresh, takenBarcode }.Select(b => (string)App.Scalar("SELECT product_code FROM pro_product_barcode WHERE barcode=@p0", b)));
        }

        // ------------------------------------------------------------------ helpers

        static long seq = DateTime.UtcNow.Ticks / 10000 % 10000000000L;
        /// <summary>
        /// seq starts at the current milliseconds since year 1 (Ticks / 10000) modulo 10^10, so at
        /// most ten digits; Interlocked.Increment gives each call the next value even when called
        /// from several threads, e.g. a start of 1234567890 makes the first Key "1234567891".
        /// </summary>
        static string Key() => Interlocked.Increment(ref seq).ToString();   // digits, unique within and across runs

        /// <summary>
        /// Convert accepts whatever numeric or string type the database driver returns.
        /// </summary>
        static int I(object o) => Convert.ToInt32(o);
        static decimal D(object o) => Convert.ToDecimal(o);
        /// <summary>
        /// Every control lookup by name in these tests goes through Ui.Get.
        /// </summary>
        static T G<T>(object o, string name) => Ui.Get<T>(o, name);
        /// <summary>
        /// The first column of each row as a string, so booleans, numbers and text compare alike.
        /// </summary>
        static string[] Column(string sql, params object[] args) => App.Query(sql, args).Rows.Cast<DataRow>().Select(r => Convert.ToString(r[0])).ToArray();

        /// <summary>
        /// Seeds a product with unit 1, category 1, standard quantity 1 and user 1, plus its
        /// barcodes in the given order, and returns the new id found by code.
        /// </summary>
        static int MakeProduct(string code, params string[] barcodes)
        {
            App.Query("INSERT INTO pro_product(code,name,unit_id,category_id,standard_quantity,user_id) VALUES(@p0,@p1,1,1,1,1)", code, "品" + code);
            foreach (var b in barcodes) App.Query("INSERT INTO pro_product_barcode(product_code,barcode) VALUES(@p0,@p1)", code, b);
            return I(App.Scalar("SELECT id FROM pro_product WHERE code=@p0", code));
        }

        /// <summary>
        /// Creates and shows PMain only on the first call; later calls return the same window.
        /// </summary>
        PMain Main()   // the host's main window, opened once per test and closed by Dispose
        {
            if (p0 == null) { p0 = Ui.Run(() => { var m = new PMain(); m.Show(); return m; }); Ui.Run(() => { }); }
            return p0;
        }

        /// <summary>
        /// DataTable.Select with "id=N"; [0] throws when PMain's data set has no such row.
        /// </summary>
        DataRow PMainRow(int id) => G<DataSet>(p0, "ds").Tables["ds_001"].Select("id=" + id)[0];

        // 新增 / 修改 (on the row of product id) in PMain; act (or steps, see Ui.Expect) drives the Manage that opens.
        void Add(Action<Manage> act)
        {
            // The handler is registered before the click that opens the dialog, so it is in place
            // when the dialog appears.
            var p = Main();
            Ui.Expect(act);
            Ui.Run(() => G<BarButtonItem>(p, "btnInAdd").PerformClick());
        }

        void Edit(int id, params Action<Manage>[] steps)
        {
            var p = Main();
            Ui.Run(() =>
            {
                var view = G<GridView>(p, "gridView1");
                // Focuses the product's row in PMain's grid, since the edit button works on the
                // focused row; the assertion stops the test before it edits another product.
                p.SetFocusNewRow_OnGrid(view, G<DataSet>(p, "ds").Tables["ds_001"], id, "id");
                Assert.Equal(id, I(view.GetFocusedDataRow()["id"]));
            });
            Ui.Expect(steps);
            Ui.Run(() => G<BarButtonItem>(p, "btnInEdit").PerformClick());
        }

        static void Click(Form f, string button)
        {
            var b = G<SimpleButton>(f, button);
            // A hidden or disabled button fails here, naming the button, rather than letting a
            // later assertion fail for an unclear reason.
            Assert.True(b.Enabled && b.Visible, button + " is not clickable");
            b.PerformClick();
        }

        static void Save(Manage m)
        {
            Click(m, "btnUpdate");
            // The failure message lists every message shown, so a refused save shows its reason.
            Assert.True(m.DialogResult == DialogResult.OK, "not saved: " + string.Join(" | ", Ui.Messages));
        }

        /// <summary>
        /// Pages are found by name, xtraTabPage followed by n.
        /// </summary>
        static void Tab(Manage m, int n) => G<XtraTabControl>(m, "xtraTabControl1").SelectedTabPage = G<XtraTabPage>(m, "xtraTabPage" + n);

        // Types value into a cell of the focused row and leaves the cell.
        static void Cell(GridView v, string field, object value)
        {
            // An editor left open on another column is closed first, so its value is committed
            // before the focus moves.
            if (v.IsEditing && v.FocusedColumn.FieldName != field) v.CloseEditor();
            v.FocusedColumn = v.Columns[field];
            v.ShowEditor();
            // Fails when the column does not open an editor, such as a read-only column.
            Assert.True(v.IsEditing, field + " is not editable");
            v.ActiveEditor.EditValue = value;
            // Closing the editor commits the value to the row.
            v.CloseEditor();
        }

        // A barcode into the open empty row, or into a new row from "+".
        static void TypeBarcode(Manage m, string code)
        {
            var v = G<GridView>(m, "gvInout");
            // An empty barcode row with its editor open is reused; otherwise "+" adds a new row,
            // which opens the editor the next line writes to.
            if (!v.IsEditing || !FormPlugin.NULL.Contains(v.GetFocusedDataRow()["barcode"])) { v.CloseEditor(); Click(m, "btnInsert"); }
            v.ActiveEditor.EditValue = code;
            v.CloseEditor();
        }

        // The _btnEdit's … chooser (a form named "chooser"): picks the row with id, then OK.
        static void Choose(_btnEdit e, int id)
        {
            // The chooser form is recognised by its name; its list is bound to a DataTable, and
            // the row with the given id sets the selected index.
            Ui.Expect(f => f.Name == "chooser", f =>
            {
                var list = (ListBox)f.Controls["list"];
                var t = (DataTable)list.DataSource;
                list.SelectedIndex = t.Rows.IndexOf(t.Select("id=" + id)[0]);
                ((Button)f.Controls["ok"]).PerformClick();
            });
            // The ellipsis button is found by its kind, not by its position among the editor's
            // buttons.
            e.PerformClick(e.Properties.Buttons.Cast<EditorButton>().First(b => b.Kind == ButtonPredefines.Ellipsis));
        }

        // Answers the next OpenFileDialog with path: Mono's dialog form, its owner's file name box, then Open.
        static void AnswerFileDialog(string path)
        {
            // The dialog form is recognised by the end of its type name; its owner, the
            // FileDialog, is reached through the private owner field.
            Ui.Expect(f => f.GetType().FullName.EndsWith("CommonDialog+DialogForm"), f =>
            {
                const BindingFlags nf = BindingFlags.Instance | BindingFlags.NonPublic;
                // The owner's private file name box and open button are set and clicked the same
                // way, by reflection.
                var owner = f.GetType().GetField("owner", nf).GetValue(f);
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", nf).GetValue(owner)).Text = path;
                ((Button)typeof(FileDialog).GetField("openSaveButton", nf).GetValue(owner)).PerformClick();
            });
        }

        // Keeps the UI thread's messages going until cond holds (photo downloads run in the background).
        static void Until(Func<bool> cond)
        {
            // Gives up after 20 seconds with a TimeoutException instead of hanging the test run.
            var sw = Stopwatch.StartNew();
            while (!cond())
            {
                if (sw.ElapsedMilliseconds > 20000) throw new TimeoutException("condition not met");
                // Pumping messages every 20 ms lets the background worker's completion, delivered
                // through the UI thread's message queue, run while the test waits.
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        static string Png(string dir, string name, int w, int h)
        {
            // Writes an image of the given size with a filled background and an ellipsis, and
            // returns its path.
            string path = Path.Combine(dir, name);
            using (var b = new Bitmap(w, h))
            {
                b.SetResolution(96, 96);   // Mono's JPEGs carry 0 DPI, which ResizeImage cannot copy
                using (var g = Graphics.FromImage(b)) { g.Clear(Color.SteelBlue); g.FillEllipse(Brushes.Orange, 10, 10, w / 2, h / 2); }
                b.Save(path, ImageFormat.Png);
            }
            return path;
        }

        // The file archive's copy of a server file; null when it answers 404.
        static byte[] Download(string filename)
        {
            try
            {
                // The URL is the archive's download address and folder from the default settings,
                // with the file name escaped as a query value; the client is disposed after each
                // request, and any error other than 404 reaches the test.
                using (var c = new WebClient())
                    return c.DownloadData(FormPlugin.DefaultSettings.FileArchive_DownloadURL + FormPlugin.DefaultSettings.FileArchive_Folder + "?filename=" + Uri.EscapeDataString(filename));
            }
            catch (WebException e) when ((e.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.NotFound) { return null; }
        }
    }
}
