/*
 * A dialog that creates or edits one product: its name, unit, category, code, barcodes, supplier
 * prices, per-warehouse prices, photos and notes. ShownEvent loads the product, or a new code from
 * the database, into the controls and into tables held in the shared DataSet ds.
 * WarehouseChangedEvent then fills the price fields for the chosen warehouse. SaveProduct
 * validates the input, opens one transaction on base.Conn and writes the product row, then passes
 * that transaction to the price, barcode, supplier-price, photo and business steps in that order.
 * Any failing step rolls back, shows a message and returns false, and the transaction is committed
 * only after every step succeeds. Photo uploads and deletions are written at once outside that
 * transaction, and a background worker downloads the current photo for display, using the shared
 * fields i_ID, isNew, systemdate and current_photo_id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Data.SqlClient;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
using System.IO;
using System.Drawing.Imaging;
using FOnlineFileStaffs;
using PluginForms;
using PluginInterface;

namespace Sto_Product
{
    public partial class Manage : FormPlugin
    {
        #region 参数定义

        /// <summary>
        /// Holds every table the dialog uses. Several unrelated queries fill the table named
        /// "dt_product" as scratch space, so its rows are read right after each fill and not relied
        /// on later.
        /// </summary>
        private DataSet ds = new DataSet();
        /// <summary>
        /// Id of the product being edited; -1 stands for a product not yet saved. ShownEvent reads
        /// it to choose between new and edit mode, SaveProduct sets it to the new identity after an
        /// insert, and failing save steps put it back to -1 for a new product. Every branch that
        /// differs between new and saved products compares it with -1.
        /// </summary>
        public int i_ID = -1;
        /// <summary>
        /// Name of the barcode table, bound to gcInout and written by InOutCommandSave.
        /// </summary>
        private string dt_inout = "dt_inout";
        /// <summary>
        /// Name of the supplier price table, bound to gcSupplierPrice; SearchCostEvent replaces
        /// this table with the result of a stored procedure.
        /// </summary>
        private string dt_supplier = "dt_supplier";
        /// <summary>
        /// Name of the photo table used by the viewer pane; RefreshPhotoData rebuilds it, and its
        /// row order gives the positions shown in the label lb.
        /// </summary>
        private string dt_photo = "dt_photo";
        /// <summary>
        /// Name of the photo detail table bound to gcPhoto; PhotoInOutSave writes its detail column
        /// back.
        /// </summary>
        private string dt_relinout = "dt_relinout";
        /// <summary>
        /// Ids of saved barcode rows the user removed from the grid. InOutCommandSave deletes them
        /// in the database and clears the list once its step succeeds. Rows that were never saved
        /// have no id and are not recorded.
        /// </summary>
        private List<int> del_inout_id = new List<int>();
        /// <summary>
        /// Ids of saved supplier price rows removed from the grid, deleted and cleared by
        /// SupplierCommandSave in the same way as the barcode list.
        /// </summary>
        private List<int> del_supplier_id = new List<int>();
        /// <summary>
        /// Set to true only when the dialog opened for a new product. It stays true after a
        /// successful insert, so CreateNewEvent keeps refusing and the failure paths keep resetting
        /// i_ID for the rest of the session.
        /// </summary>
        private bool isNew;
        /// <summary>
        /// Result of LoadBaseData, kept so the same-price checkbox can lock the warehouse lookup
        /// but never unlock a lookup the base data locked.
        /// </summary>
        private bool isWarehouseReadOnly;
        /// <summary>
        /// Product code as loaded for editing; at save time pro_product_change_code gets it as the
        /// old code next to the current text.
        /// </summary>
        private string old_code = string.Empty;
        /// <summary>
        /// Time the dialog loaded. It tags photo work for a new product, is the insert date of a
        /// new product row, and is passed to the price history, price table and photo viewer
        /// dialogs.
        /// </summary>
        private DateTime systemdate;
        /// <summary>
        /// Id of the photo row shown in pePhoto, or -1 when there is none; the background worker
        /// downloads the file of this row.
        /// </summary>
        private int current_photo_id = -1;
        /// <summary>
        /// Maximum notes length, used by the tip label, the save check and the size of the notes
        /// parameter.
        /// </summary>
        private int notes_max_lenth = 700;
        /// <summary>
        /// Green cover shown while loading; ShownEvent disposes it and sets the field to null, so
        /// no code may touch it after the dialog has been shown.
        /// </summary>
        private Panel loadingPanel = new Panel();
        /// <summary>
        /// Key code from the last KeyDown in the barcode cell editor; KeyPressEvent, which follows
        /// for the same key, reads it.
        /// </summary>
        private Keys lastKeyCode;
        /// <summary>
        /// Counts timer ticks so that only the first tick starts a photo download.
        /// </summary>
        private int download_count;

        /// <summary>
        /// 最低进价
        /// </summary>
        public double cost;

        #endregion

        #region 构造函数

        /// <summary>
        /// Builds the controls only; data is loaded later, in LoadEvent and ShownEvent.
        /// </summary>
        public Manage()
        {
            InitializeComponent();
            // DevExpress's cross-thread detection stays off; the background worker sets pePhoto
            // through Invoke.
            DevExpress.Data.CurrencyDataController.DisableThreadingProblemsDetection = true;
        }

        #endregion

        #region 关闭时释放线程资源
        /// <summary>
        /// Runs when the dialog has closed: stops the photo worker if it is running and releases
        /// the image shown in pePhoto.
        /// </summary>
        private void FormClosedEvent(object sender, FormClosedEventArgs e)
        {
            //关闭线程
            if (this.backgroundWorker1.IsBusy)
            {
                // CancelAsync only raises the worker's cancellation flag and does not wait for it;
                // it is allowed here because the designer sets WorkerSupportsCancellation, without
                // which it throws InvalidOperationException.
                this.backgroundWorker1.CancelAsync();
            }

            // The shown image comes from a stream the worker created, so it is disposed here
            // rather than left to the control.
            if (pePhoto.Image != null)
            {
                pePhoto.Image.Dispose();
            }
        }

        #endregion

        #region 窗体Load加载事件

        /// <summary>
        /// Prepares the form before it appears: records the session time, lays a loading cover over
        /// the whole form, sets button images and configures the unit and category pickers.
        /// </summary>
        private void LoadEvent(object sender, EventArgs e)
        {
            // Taken before any photo can be uploaded, so every photo added in this session carries
            // a later delete_date tag than this value (see AddPhotoEvent).
            systemdate = DateTime.Now;

            // The cover takes the form's size at this moment and starts at the top-left corner,
            // hiding every control until ShownEvent removes it.
            loadingPanel.BackColor = Color.LightGreen;
            loadingPanel.Left = 0;
            loadingPanel.Top = 0;
            loadingPanel.Width = this.Width;
            loadingPanel.Height = this.Height;

            Label loadingLabel = new Label();
            loadingLabel.Text = "正在加载，请稍候……";
            loadingLabel.Parent = loadingPanel;
            // Centres the label with integer division; for a panel 400 high and a label 20 high,
            // Top is (400 - 20) / 2 = 190.
            loadingLabel.Top = (loadingPanel.Height - loadingLabel.Height) / 2;
            loadingLabel.Left = (loadingPanel.Width - loadingLabel.Width) / 2;
            // Setting Parent adds the panel to the form's controls, and BringToFront puts it above
            // the controls the designer created.
            loadingPanel.Parent = this;
            loadingPanel.BringToFront();

            // Button images are taken by key from the shared resource manager _static.rm.
            btnUpdate.Image = (Image)_static.rm.GetObject("browse_16");
            btnCancel.Image = (Image)_static.rm.GetObject("reupdate_16");

            btnCreateNew.Image = (Image)_static.rm.GetObject("refresh_16");

            // Each _btnEdit picker gets a module name, the SQL of its choice list and the column
            // to show; the chosen ids are read back through _choosed_id.
            bteCategory._moduleName = "ProductCategoryList";
            bteCategory._sSQL = "SELECT id,name,code FROM vi_pro_category_code";
            bteCategory._sViewValue = "name";
            // Subscribes RemoveTopMost, so this form stops being topmost whenever the picker
            // raises its topmost event.
            bteCategory._topmost += new _btnEdit.topmost(RemoveTopMost);

            bteUnit._moduleName = "ProductUnitList";
            bteUnit._sSQL = "SELECT id,name FROM vi_pro_unit";
            bteUnit._sViewValue = "name";
            bteUnit._topmost += new _btnEdit.topmost(RemoveTopMost);

            // The tip states the limit at first; NoteChanged replaces it with the remaining count
            // while the user types.
            lb11rmtip.Text = "*不能大于" + notes_max_lenth.ToString() + "个字符*";
        }

        #endregion 

        #region RemoveTopMost

        /// <summary>
        /// Turns off TopMost for this form when a picker raises its topmost event.
        /// </summary>
        private void RemoveTopMost()
        {
            this.TopMost = false;
        }

        #endregion

        #region 窗体shown事件

        /// <summary>
        /// Loads the product after the form is visible: base data, warehouse choice, product fields
        /// or a new code, the grids and photos, then the price fields for the warehouse. It ends by
        /// removing the loading cover and starting the photo timer.
        /// </summary>
        private void ShownEvent(object sender, EventArgs e)
        {
            // LoadBaseData runs inside ShowLoading; its result decides whether the warehouse
            // lookup is read-only.
            FormPlugin.ShowLoading(delegate
            {
                isWarehouseReadOnly = LoadBaseData();
            });
            this.bteWarehouse.Properties.ReadOnly = isWarehouseReadOnly;

            // The manufacturer lookup is bound to the manufacturer table present in ds after
            // LoadBaseData.
            cbeManufactor.Properties.DataSource = ds.Tables["dt_manufactor"];

            // These controls are hidden by the designer and shown only when com_is_supplier;
            // SaveProduct writes their values only in that case too, through BusinessCommandSave.
            if (FormPlugin.com_is_supplier)
            {
                cbpPhotoDisplay.Visible = true;
                cbIsSnProduct.Visible = true;
                label12.Visible = true;
                tbStORReplenishmentQty.Visible = true;
                cbeIsSamePriceUsed.Visible = true;
            }

            this.bteWarehouse.Properties.DataSource = ds.Tables["dt_warehouse"];
            // The default warehouse is the active one from the settings when it is in the list,
            // otherwise the first row; with rows 2 and 5 and active id 5 it picks 5, with rows 2
            // and 3 it picks 2.
            if (ds.Tables["dt_warehouse"].Rows.Count > 0)
            {
                if (ds.Tables["dt_warehouse"].Select("id = " + FormPlugin.DefaultSettings.active_warehouse_id.ToString()).Length != 0)
                {
                    bteWarehouse.EditValue = FormPlugin.DefaultSettings.active_warehouse_id;
                }
                else
                {
                    bteWarehouse.EditValue = ds.Tables["dt_warehouse"].Rows[0]["id"];
                }
                
            }
            else
            {
                // With no warehouse nothing can be priced, so saving and grid editing are turned
                // off; WarehouseChangedEvent at the end reaches the same state, since an empty
                // warehouse counts as disabled.
                this.btnUpdate.Enabled = false;
                this.btnInsert.Enabled = false;
                this.btnDelete.Enabled = false;
                this.btnInsert2.Enabled = false;
                this.btnDelete2.Enabled = false;
                this.bteSuppliers.Properties.ReadOnly = true;
            }

            // Default for a new product; WarehouseChangedEvent overwrites it from the saved price
            // row of an existing product.
            cbePOSCanSalePriceNotInlimit.Checked = true;

            // 插入产品
            if (i_ID == -1)
            {
                this.Text = "新增产品";
                // A new product starts with unit id 1 when the unit picker's own list has a row
                // with that id; otherwise no unit is chosen and the save check asks for one.
                DataRow[] drs = bteUnit.ds.Tables[0].Select("id = 1");
                if (drs.Length != 0)
                {
                    bteUnit._choosed_id = System.Convert.ToInt32(drs[0]["id"]);
                }

                isNew = true;

                // A new product starts with the price set by the warehouse rather than by central
                // price management.
                rbtnOutWardHouse.Checked = true;

                // A stored procedure proposes the next code; the first column of its first row is
                // used unless it is empty.
                FormPlugin.DBRes.Fill(ds, "pro_product_get_new_code", "dt_product", CommandType.StoredProcedure);

                if (ds.Tables["dt_product"].Rows.Count > 0 && !FormPlugin.NULL.Contains(ds.Tables["dt_product"].Rows[0][0]))
                {
                    tbeProductCode.EditValue = ds.Tables["dt_product"].Rows[0][0].ToString();
                }
            }
            else //生成Product
            {
                this.Text = "编辑产品";
                // i_ID is an int, so the concatenated SQL holds only digits; Rows[0] expects the
                // product row to exist.
                FormPlugin.DBRes.Fill(ds, "SELECT * FROM pro_product WHERE id=" + i_ID.ToString(), "dt_product");
                DataRow drProduct = ds.Tables["dt_product"].Rows[0];
                tbeProductName.Text = drProduct["name"].ToString();

                // Nullable columns are applied only when their value is not in FormPlugin.NULL;
                // otherwise the control keeps its designer default.
                if (!FormPlugin.NULL.Contains(drProduct["unit_id"]))
                {
                    bteUnit._choosed_id = System.Convert.ToInt32(drProduct["unit_id"]);
                }

                if (!FormPlugin.NULL.Contains(drProduct["category_id"]))
                {
                    bteCategory._choosed_id = System.Convert.ToInt32(drProduct["category_id"]);
                }

                tbeProductCode.Text = drProduct["code"].ToString();
                // Kept so that pro_product_change_code receives the code this product had when the
                // dialog opened.
                this.old_code = tbeProductCode.Text;
                // The cost handed in through the public field shows first; WarehouseChangedEvent
                // replaces it with the warehouse's cost when a price row exists.
                teCost.EditValue = this.cost;
                teStandardQty.EditValue = drProduct["standard_quantity"];
                tbeProductDetail.EditValue = drProduct["category_detail"];
                teNotes.EditValue = drProduct["notes"];
                cbeManufactor.EditValue = drProduct["manufactor_id"];

                if (!FormPlugin.NULL.Contains(drProduct["min_price_need_limit"]))
                {
                    cbMinPriceManagerCheck.Checked = System.Convert.ToBoolean(drProduct["min_price_need_limit"]);
                }

                if (!FormPlugin.NULL.Contains(drProduct["panel_display"]))
                {
                    cbpPhotoDisplay.Checked = System.Convert.ToBoolean(drProduct["panel_display"]);
                }

                if (!FormPlugin.NULL.Contains(drProduct["is_sn_product"]))
                {
                    cbIsSnProduct.Checked = System.Convert.ToBoolean(drProduct["is_sn_product"]);
                }

                tbStORReplenishmentQty.EditValue = drProduct["StORReplenishmentQty"];
                
                // An empty IsSamePriceUsed value falls back to checked.
                if (!FormPlugin.NULL.Contains(drProduct["IsSamePriceUsed"]))
                {
                    cbeIsSamePriceUsed.EditValue = drProduct["IsSamePriceUsed"];
                }
                else
                {
                    cbeIsSamePriceUsed.EditValue = true;
                }

                tbeProductName.DeselectAll();

                // The code of a saved product can't be edited here, and the GS1 list button, which
                // fills name and barcode, is turned off.
                this.tbeProductCode.Properties.ReadOnly = true;
                this.btnQueryCode.Enabled = false;

            }

            // These loaders run after the product fields are set, because InitialPhotoGrid reads
            // the code from tbeProductCode.
            InitialInoutGrid();
            InitialSupplierGrid();
            RefreshPhotoData();
            InitialPhotoGrid();

            if (i_ID == -1)
            {
                // A new product starts with one empty barcode row opened for typing.
                InsertInOutEvent(null, null);
            }

            // Users who may not see costs get neither the current cost nor the lowest purchase
            // price field.
            if (!is_can_see_cost)
            {
                this.teCost.Visible = false;
                this.tbeMinInPrice.Visible = false;
            }
            this.btnUpdate.Enabled = isEditable;
            isLoading = false;

            // When the settings turn same-price on, the box is forced checked and locked; its
            // CheckedChanged handler then locks the warehouse lookup as well.
            cbeIsSamePriceCheck.Checked = FormPlugin.DefaultSettings.IsSamePriceChecked;

            if (FormPlugin.DefaultSettings.IsSamePriceChecked)
            {
                this.cbeIsSamePriceCheck.Properties.ReadOnly = true;
            }

            // Without sale-price units in the settings, the unit price can't be typed and is saved
            // as loaded.
            if (!FormPlugin.DefaultSettings.is_use_sale_price_unit)
            {
                this.tbeUnitPrice.Properties.ReadOnly = true;
            }

            // Called directly so the price fields and button states are computed after everything
            // above is set, even if setting the warehouse value already raised EditValueChanged.
            WarehouseChangedEvent(null, null);

            // The cover goes only after all loading is done; from here on loadingPanel is null.
            loadingPanel.Dispose();
            loadingPanel = null;

            // The timer's first tick, about one second later with the designer's interval of 1000
            // ms, starts the first photo download.
            timer1.Start();
        }

        #endregion

        #region 加载条码列表

        /// <summary>
        /// Loads the barcodes linked to this product through its code, in id order, and binds them
        /// to gcInout; even with no matching rows the fill gives the table its columns, which
        /// InsertInOutEvent needs to add a row.
        /// </summary>
        private void InitialInoutGrid()
        {
            // The parameter added through DBRes belongs to the Fill on the next line.
            FormPlugin.DBRes.AddParam(new SqlParameter("@id", SqlDbType.Int)).Value = this.i_ID;
            FormPlugin.DBRes.Fill(ds, "SELECT a.* FROM pro_product_barcode a INNER JOIN pro_product b ON a.product_code=b.code WHERE b.id=@id ORDER BY a.id", dt_inout);
            gcInout.DataSource = ds.Tables[dt_inout];
        }

        #endregion

        #region 加载供应商价格列表

        /// <summary>
        /// Loads this product's supplier prices, newest date first and, for equal dates, highest id
        /// first.
        /// </summary>
        private void InitialSupplierGrid()
        {
            FormPlugin.DBRes.AddParam(new SqlParameter("@id", SqlDbType.Int)).Value = this.i_ID;
            FormPlugin.DBRes.Fill(ds, "SELECT a.* FROM pro_supplier_price a INNER JOIN pro_product b ON a.product_code=b.code WHERE b.id=@id ORDER BY a.date DESC,a.id DESC", dt_supplier);
            gcSupplierPrice.DataSource = ds.Tables[dt_supplier];
        }

        #endregion

        #region 刷新照片列表数据

        /// <summary>
        /// Rebuilds dt_photo and updates the position label lb for current_photo_id; with no
        /// current photo it picks the first row.
        /// </summary>
        private void RefreshPhotoData()
        {
            // A saved product lists its photos that are not deleted. A new one lists photos with
            // no code that this user marked after this session started, which finds the rows
            // added in this session (a photo deleted here is marked with the session start).
            if (this.i_ID > -1)
            {
                FormPlugin.DBRes.AddParam(new SqlParameter("@id", SqlDbType.Int)).Value = this.i_ID;
                // For a saved product @date is NULL, so delete_date>@date is never true and only
                // rows with both delete columns empty are listed.
                FormPlugin.DBRes.AddParam(new SqlParameter("@date", SqlDbType.DateTime)).Value = DBNull.Value;
                FormPlugin.DBRes.AddParam(new SqlParameter("@user_id", SqlDbType.Int)).Value = DBNull.Value;
            }
            else
            {
                FormPlugin.DBRes.AddParam(new SqlParameter("@id", SqlDbType.Int)).Value = DBNull.Value;
                // Example: the session starts at time T and a photo uploaded at T plus five
                // minutes is tagged with that later time, so it passes delete_date>@date; deleting
                // it stores T, which fails the test and drops the photo.
                FormPlugin.DBRes.AddParam(new SqlParameter("@date", SqlDbType.DateTime)).Value = this.systemdate;
                FormPlugin.DBRes.AddParam(new SqlParameter("@user_id", SqlDbType.Int)).Value = FormPlugin.UserID;
            }
            FormPlugin.DBRes.Fill(ds, "SELECT * FROM vi_pro_product_photo WHERE (product_id=@id OR (product_id IS NULL AND @id IS NULL)) AND ((delete_date IS NULL AND delete_user IS NULL) OR (delete_date>@date AND delete_user = @user_id))", dt_photo);

            if (ds.Tables[dt_photo].Rows.Count > 0)
            {
                // With no photo chosen yet, the first row becomes the current photo.
                if (current_photo_id == -1)
                {
                    current_photo_id = System.Convert.ToInt32(ds.Tables[dt_photo].Rows[0]["id"]);
                }

                // The label shows the row index plus one over the count; the current id found at
                // row 2 of 4 gives "3/4".
                for (int i = 0; i < ds.Tables[dt_photo].Rows.Count; i++)
                {
                    if (System.Convert.ToInt32(ds.Tables[dt_photo].Rows[i]["id"]) == current_photo_id)
                    {
                        lb.Text = (i + 1).ToString() + "/" + ds.Tables[dt_photo].Rows.Count.ToString();
                        return;
                    }
                }

                // The current id is not in the list: the label keeps its old text and the picture
                // box shows the downloading text.
                this.pePhoto.Properties.NullText = "正在下载照片……";
                return;
            }

            // No photos: nothing is current and the label reads "0/0".
            current_photo_id = -1;
            this.lb.Text = "0/0";
        }

        #endregion

        #region 读取供应商数据

        /// <summary>
        /// Fills the supplier lookup with the suppliers of the chosen warehouse, ordered by name;
        /// with no warehouse the parameter is NULL, which warehouse_id=NULL never matches, so the
        /// list is empty.
        /// </summary>
        private void RefreshSupplierData()
        {
            FormPlugin.DBRes.AddParam(new SqlParameter("@login_warehouse_id", SqlDbType.Int)).Value = FormPlugin.NULL.Contains(this.bteWarehouse.EditValue) ? DBNull.Value : this.bteWarehouse.EditValue;
            FormPlugin.DBRes.Fill(ds, "SELECT id,supplier_name,notes FROM vi_com_supplier WHERE warehouse_id=@login_warehouse_id ORDER BY supplier_name", "dt_supplier_list");
            this.cbeSupplier.Properties.DataSource = ds.Tables["dt_supplier_list"];
        }

        #endregion

        #region 加载照片说明列表
        /// <summary>
        /// Loads the rows of the photo detail grid; a saved product matches by its code among rows
        /// with no delete date, while for a new product product_code=NULL matches nothing and the
        /// table starts empty.
        /// </summary>
        private void InitialPhotoGrid()
        {
            if (this.i_ID > -1)
            {
                FormPlugin.DBRes.AddParam(new SqlParameter("@product_code", SqlDbType.NVarChar, 200)).Value = ConvertAsciiToUnicode(tbeProductCode.Text.Trim());
            }
            else
            {
                FormPlugin.DBRes.AddParam(new SqlParameter("@product_code", SqlDbType.NVarChar, 200)).Value = DBNull.Value;
            }
            FormPlugin.DBRes.Fill(ds, "SELECT * FROM vi_pro_product_photo WHERE product_code=@product_code AND delete_date IS NULL", dt_relinout);
            gcPhoto.DataSource = ds.Tables[dt_relinout];
        }

        #endregion 

        #region UpdateEvent

        /// <summary>
        /// Save button handler; everything happens in SaveProduct.
        /// </summary>
        private void UpdateEvent(object sender, EventArgs e)
        {
            SaveProduct();
        }

        #endregion

        #region 产品保存事件
        /// <summary>
        /// Validates the form, then writes the product and all its related data in one transaction,
        /// as the file overview describes; on success it commits, sets IsDBChanged and closes the
        /// dialog with OK.
        /// </summary>
        private void SaveProduct()
        {
            string msg = string.Empty;

            // Every check runs and appends its own line, so one message lists all problems; an
            // empty name and no barcode give two lines.
            if (tbeProductName.Text.Trim() == string.Empty)
            {
                msg += "【名称】不能为空.\r\n";
            }

            if (bteUnit._choosed_id == -1)
            {
                msg += "【单位】没有选择.\r\n";
            }

            if (bteCategory._choosed_id == -1)
            {
                msg += "【归类】没有选择.\r\n";
            }

            // A batch quantity below 1, such as 0.5, is rejected.
            if (teStandardQty.Value < 1)
            {
                msg += "【每批次生产数量】不能小于1.\r\n";
            }

            if (tbeProductCode.Text.Trim().Length == 0)
            {
                msg += "【编码】不能为空.\r\n";
            }

            // Counts every row of the barcode table, blank ones too; blanks are only dropped in
            // InOutCommandSave.
            if (ds.Tables[dt_inout].Rows.Count == 0)
            {
                msg += "【条码】至少要录入一个.\r\n";
            }

            // The trimmed notes are measured, so 701 characters after trimming fail and 700 pass.
            if (this.teNotes.Text.Trim().Length > notes_max_lenth)
            {
                msg = msg + "【备注】不能大于" + notes_max_lenth.ToString() + "个字符.\r\n";
            }

            if (msg != string.Empty)
            {
                FormPlugin.SetOrShowErrMsg(msg);
                return;
            }

            // One transaction covers every write below; each save step attaches its own command to
            // it.
            SqlCommand cmd = new SqlCommand(string.Empty, base.Conn);
            SqlTransaction sqltran = base.Conn.BeginTransaction();
            cmd.Transaction = sqltran;

            // A new product is inserted and the same statement returns the identity of the new
            // row.
            if (i_ID == -1) //insert
            {
                cmd.CommandText = "INSERT INTO pro_product(name,unit_id,category_id,code,standard_quantity,category_detail,notes,user_id,manufactor_id,min_price_need_limit,date,local) VALUES(@name,@unit_id,@category_id,@product_code,@warehouse_standard,@category_detail,@notes,@user_id,@manufactor_id,@min_price_need_limit,@date,@local);SELECT SCOPE_IDENTITY()";
                cmd.Parameters.Add("@name", SqlDbType.NVarChar, 200).Value = ConvertAsciiToUnicode(tbeProductName.Text.Trim());
                cmd.Parameters.Add("@unit_id", SqlDbType.Int).Value = bteUnit._choosed_id;
                cmd.Parameters.Add("@category_id", SqlDbType.Int).Value = bteCategory._choosed_id;
                cmd.Parameters.Add("@product_code", SqlDbType.NVarChar, 200).Value = ConvertAsciiToUnicode(this.tbeProductCode.Text.Trim());
                cmd.Parameters.Add("@warehouse_standard", SqlDbType.Decimal).Value = this.teStandardQty.Value;
                cmd.Parameters.Add("@category_detail", SqlDbType.NVarChar, 200).Value = ConvertAsciiToUnicode(this.tbeProductDetail.Text.Trim());
                cmd.Parameters.Add("@notes", SqlDbType.NVarChar, notes_max_lenth).Value = ConvertAsciiToUnicode(this.teNotes.Text.Trim());
                cmd.Parameters.Add("@user_id", SqlDbType.Int).Value = FormPlugin.UserID;

                if (!FormPlugin.NULL.Contains(cbeManufactor.EditValue))
                {
                    cmd.Parameters.Add("@manufactor_id", SqlDbType.Int).Value = cbeManufactor.EditValue;
                }
                else
                {
                    cmd.Parameters.Add("@manufactor_id", SqlDbType.Int).Value = DBNull.Value;
                }

                cmd.Parameters.Add("@min_price_need_limit", SqlDbType.Bit).Value = this.cbMinPriceManagerCheck.Checked;
                cmd.Parameters.Add("@date", SqlDbType.DateTime).Value = this.systemdate;
                // The local column records the machine as "/" + computer name + "/" +
                // local_macAddress + "/".
                cmd.Parameters.Add("@local", SqlDbType.NVarChar, 500).Value = "/" + System.Windows.Forms.SystemInformation.ComputerName + "/" + PluginInterface.FormPlugin.local_macAddress  + "/";

                try
                {
                    // SCOPE_IDENTITY returns a numeric value, converted to int; from here i_ID is
                    // the new id, which later steps use, for example the barcode check in
                    // InOutCommandSave.
                    this.i_ID = System.Convert.ToInt32(cmd.ExecuteScalar());
                }
                catch (SqlException ex)
                {
                    // Rollback sits in its own try because the failed statement may already have
                    // ended the transaction; a second failure is ignored so the message is still
                    // shown.
                    try
                    {
                        sqltran.Rollback();
                    }
                    catch
                    { }

                    // The rollback removed the inserted row, so i_ID goes back to -1 and a retry
                    // inserts again instead of updating a row that no longer exists.
                    if (isNew)
                    {
                        i_ID = -1;
                    }

                    // A duplicate code is recognized by the unique index name in the exception
                    // message.
                    if (ex.Message.Contains("IX_pro_product_unique"))
                    {
                        FormPlugin.SetOrShowErrMsg("产品编码重复，请重新输入！");
                    }
                    else
                    {
                        FormPlugin.SetOrShowErrMsg("保存产品失败：" + ex.Message);
                    }

                    return;

                }


            }
            else //update
            {
                // The update leaves the code out of its SET list; the code is changed by the
                // procedure that follows.
                cmd.CommandText = "UPDATE pro_product SET name=@name,unit_id=@unit_id,category_id=@category_id,standard_quantity=@warehouse_standard,user_id=@user_id,category_detail=@category_detail,notes=@notes,manufactor_id=@manufactor_id,min_price_need_limit=@min_price_need_limit,local=@local WHERE id=" + i_ID.ToString();
                cmd.Parameters.Clear();
                cmd.Parameters.Add("@name", SqlDbType.NVarChar, 200).Value = ConvertAsciiToUnicode(tbeProductName.Text.Trim());
                cmd.Parameters.Add("@unit_id", SqlDbType.Int).Value = bteUnit._choosed_id;
                cmd.Parameters.Add("@category_id", SqlDbType.Int).Value = bteCategory._choosed_id;
                cmd.Parameters.Add("@warehouse_standard", SqlDbType.Decimal).Value = this.teStandardQty.Value;
                cmd.Parameters.Add("@user_id", SqlDbType.Int).Value = FormPlugin.UserID;
                cmd.Parameters.Add("@category_detail", SqlDbType.NVarChar, 200).Value = ConvertAsciiToUnicode(this.tbeProductDetail.Text.Trim());
                cmd.Parameters.Add("@notes", SqlDbType.NVarChar, notes_max_lenth).Value = ConvertAsciiToUnicode(this.teNotes.Text.Trim());

                if (!FormPlugin.NULL.Contains(cbeManufactor.EditValue))
                {
                    cmd.Parameters.Add("@manufactor_id", SqlDbType.Int).Value = cbeManufactor.EditValue;
                }
                else
                {
                    cmd.Parameters.Add("@manufactor_id", SqlDbType.Int).Value = DBNull.Value;
                }

                cmd.Parameters.Add("@min_price_need_limit", SqlDbType.Bit).Value = this.cbMinPriceManagerCheck.Checked;
                cmd.Parameters.Add("@local", SqlDbType.NVarChar, 500).Value = "/" + System.Windows.Forms.SystemInformation.ComputerName + "/" + PluginInterface.FormPlugin.local_macAddress + "/";

                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (SqlException ex)
                {
                    try
                    {
                        sqltran.Rollback();
                    }
                    catch
                    { }

                    if (isNew)
                    {
                        i_ID = -1;
                    }

                    if (ex.Message.Contains("IX_pro_product_unique"))
                    {
                        FormPlugin.SetOrShowErrMsg("产品编码重复，请重新输入！");
                    }
                    else
                    {
                        FormPlugin.SetOrShowErrMsg("更新产品失败：" + ex.Message);
                    }

                    return;

                }

                cmd.Parameters.Clear();
                // The procedure receives the old and new code and runs in the same transaction, so
                // its failure also undoes the update above.
                cmd.CommandText = "EXEC pro_product_change_code @old_product_code,@new_product_code";
                cmd.Parameters.Add("@old_product_code", SqlDbType.NVarChar, 200).Value = this.old_code;
                cmd.Parameters.Add("@new_product_code", SqlDbType.NVarChar, 200).Value = ConvertAsciiToUnicode(this.tbeProductCode.Text.Trim());
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (SqlException ex)
                {
                    try
                    {
                        sqltran.Rollback();
                    }
                    catch
                    { }

                    if (isNew)
                    {
                        i_ID = -1;
                    }

                    FormPlugin.SetOrShowErrMsg("更新产品编码失败：" + ex.Message);
                    return;
                }
            }

            cmd.Dispose();

            // A new product uses the trimmed text; a saved product's code box is read-only, so its
            // text is used as it stands.
            string productCode = tbeProductCode.Text.Trim();

            if (!isNew)
            {
                productCode = tbeProductCode.Text;
            }

            // Each step returns false only after it has rolled back and shown its message, so
            // returning here leaves nothing uncommitted and the dialog open.
            if (!CommandArchivesSave(sqltran, ConvertAsciiToUnicode(productCode)))
            {
                return;
            }

            if (!InOutCommandSave(sqltran, ConvertAsciiToUnicode(productCode)))
            {
                return;
            }

            if (!SupplierCommandSave(sqltran, ConvertAsciiToUnicode(productCode)))
            {
                return;
            }

            if (!PhotoInOutSave(sqltran, ConvertAsciiToUnicode(productCode)))
            {
                return;
            }

            // The business settings are written only when com_is_supplier, matching the controls
            // ShownEvent shows.
            if (FormPlugin.com_is_supplier && !BusinessCommandSave(sqltran, ConvertAsciiToUnicode(productCode)))
            {
                return;
            }

            // Commit only after every step succeeded; IsDBChanged tells the caller the data
            // changed and DialogResult OK closes the modal dialog.
            sqltran.Commit();
            IsDBChanged = true;
            this.DialogResult = DialogResult.OK;
        }

        #endregion

        #region CommandArchivesSave

        /// <summary>
        /// Writes the price settings of the chosen warehouse through a stored procedure, then runs
        /// a second procedure that removes unused POS price entries for the code; both run inside
        /// sqltran, and either failure rolls back and returns false.
        /// </summary>
        private bool CommandArchivesSave(SqlTransaction sqltran, string productCode)
        {
            SqlCommand cmd = new SqlCommand(string.Empty, base.Conn);
            cmd.Transaction = sqltran;

            // The checked same-price box selects the _check variant of the procedure; both
            // variants take the same parameter list.
            if (!cbeIsSamePriceCheck.Checked)
            {
                cmd.CommandText = "EXEC pro_product_save_price_command @login_warehouse_id,@product_code,@curr_product_cost,@user_sale_price,@min_in_price,@is_price_managed,@user_id,@lowest_sale_price,@is_pos_can_sale_price_not_inlimit,@supplier_id,@check_lowest_sale_price,@local";
            }
            else
            {
                cmd.CommandText = "EXEC pro_product_save_price_command_check @login_warehouse_id,@product_code,@curr_product_cost,@user_sale_price,@min_in_price,@is_price_managed,@user_id,@lowest_sale_price,@is_pos_can_sale_price_not_inlimit,@supplier_id,@check_lowest_sale_price,@local";
            }

            // The warehouse comes from the lookup, and the value of bteSuppliers is sent as the
            // current product cost.
            cmd.Parameters.Add("@login_warehouse_id", SqlDbType.Int).Value = this.bteWarehouse.EditValue;
            cmd.Parameters.Add("@product_code", SqlDbType.NVarChar, 50).Value = ConvertAsciiToUnicode(productCode);
            cmd.Parameters.Add("@curr_product_cost", SqlDbType.Decimal).Value = this.bteSuppliers.EditValue;
            cmd.Parameters.Add("@user_sale_price", SqlDbType.Decimal).Value = this.tbeUnitPrice.Value;
            cmd.Parameters.Add("@min_in_price", SqlDbType.Decimal).Value = this.tbeMinInPrice.Value;
            cmd.Parameters.Add("@is_price_managed", SqlDbType.Bit).Value = this.rbeIsPriceManaged.Checked;
            cmd.Parameters.Add("@user_id", SqlDbType.Int).Value = FormPlugin.UserID;
            cmd.Parameters.Add("@lowest_sale_price", SqlDbType.Decimal).Value = this.tbLowestSalePrice.EditValue;
            cmd.Parameters.Add("@is_pos_can_sale_price_not_inlimit", SqlDbType.Bit).Value = this.cbePOSCanSalePriceNotInlimit.Checked;

            // The supplier is optional; an empty choice is stored as NULL.
            if (!FormPlugin.NULL.Contains(this.cbeSupplier.EditValue))
            {
                cmd.Parameters.Add("@supplier_id", SqlDbType.Int).Value = this.cbeSupplier.EditValue;
            }
            else
            {
                cmd.Parameters.Add("@supplier_id", SqlDbType.Int).Value = DBNull.Value;
            }

            cmd.Parameters.Add("@check_lowest_sale_price", SqlDbType.Bit).Value = this.cbLowestSalePriceCheck.Checked;
            cmd.Parameters.Add("@local", SqlDbType.NVarChar, 500).Value = "/" + System.Windows.Forms.SystemInformation.ComputerName + "/" + PluginInterface.FormPlugin.local_macAddress + "/";

            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                try
                {
                    sqltran.Rollback();
                }
                catch
                { }

                if (isNew)
                {
                    i_ID = -1;
                }

                if (ex.Message.Contains("IX_pro_product_unique"))
                {
                    FormPlugin.SetOrShowErrMsg("该仓库的价格记录重复！");
                }
                else
                {
                    FormPlugin.SetOrShowErrMsg("保存价格信息失败：" + ex.Message);
                }
                return false;
            }

            cmd.Parameters.Clear();
            // The command is reused for the second procedure after its parameters are cleared;
            // only the product code is passed.
            cmd.CommandText = "EXEC pro_product_delete_unused_pos_command @product_code";
            cmd.Parameters.Add("@product_code", SqlDbType.NVarChar, 200).Value = ConvertAsciiToUnicode(productCode);

            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                try
                {
                    sqltran.Rollback();
                }
                catch
                { }

                if (isNew)
                {
                    i_ID = -1;
                }

                if (ex.Message.Contains("IX_pro_product_unique"))
                {
                    FormPlugin.SetOrShowErrMsg("清理POS价格记录时出现重复数据！");
                }
                else
                {
                    FormPlugin.SetOrShowErrMsg("保存价格信息失败：" + ex.Message);
                }
                return false;
            }

            cmd.Dispose();

            return true;
        }
        #endregion

        #region InOutCommandSave

        /// <summary>
        /// Removes blank barcode rows, checks that no other product uses any remaining barcode,
        /// deletes the barcodes removed in the grid, and then inserts or updates every row inside
        /// sqltran. On any failure it rolls back, shows a message and returns false.
        /// </summary>
        private bool InOutCommandSave(SqlTransaction sqltran, string productCode)
        {
            //移除空条码
            int empty_count = ds.Tables[dt_inout].Select("barcode IS NULL OR TRIM(barcode) = ''").Length;
            // Walk example: rows [A, "", B, null] give a count of 2; A stays and index becomes 1,
            // "" is removed, B stays and index becomes 2, null is removed, and the count reaches
            // 0.
            int index = 0;
            while (empty_count > 0)
            {
                DataRow dr = ds.Tables[dt_inout].Rows[index];
                if (FormPlugin.NULL.Contains(dr["barcode"]) || dr["barcode"].ToString().Trim() == string.Empty)
                {
                    ds.Tables[dt_inout].Rows.Remove(dr);
                    empty_count--;
                }
                else
                {
                    index++;
                }
            }

            //重复条码判断
            string msg = string.Empty;
            // A row blank after trimming stops the check; a row that is not blank is looked up
            // among the barcodes of other products.
            foreach (DataRow dr in ds.Tables[dt_inout].Rows)
            {
                if (dr["barcode"].ToString().Trim() == string.Empty)
                {
                    msg += "条码不能为空！";
                    break;
                }

                FormPlugin.DBRes.AddParam(new SqlParameter("@barcode", SqlDbType.NVarChar)).Value = dr["barcode"].ToString().Trim();
                // The Fill gets base.Conn and sqltran because SqlClient refuses a command on a
                // connection with a pending local transaction unless the command is enlisted in
                // it, and inside it the query also sees the product row inserted above. b.id<>i_ID
                // excludes this product's own barcodes, so a barcode held by product 7 is rejected
                // while editing product 9.
                FormPlugin.DBRes.Fill(ds, "SELECT a.id FROM pro_product_barcode a INNER JOIN pro_product b ON a.product_code=b.code WHERE a.barcode=@barcode AND b.id<>" + i_ID.ToString(), "dt_product", CommandType.Text, false, base.Conn, sqltran);
                if (ds.Tables["dt_product"].Rows.Count > 0)
                {
                    msg = msg + dr["barcode"].ToString().Trim() + " 条码已被其他产品使用！";
                    break;
                }
            }

            if (msg != string.Empty)
            {
                // Nothing of this step is written yet, but the rollback also undoes the product
                // row and prices written earlier in SaveProduct.
                sqltran.Rollback();
                if (isNew)
                {
                    i_ID = -1;
                }
                FormPlugin.SetOrShowErrMsg(msg);
                return false;
            }

            SqlCommand cmd = new SqlCommand(string.Empty, base.Conn);
            cmd.Transaction = sqltran;

            string ids = string.Empty;

            // Ids are joined with a leading separator: [3, 7] gives ", 3, 7", and Substring(2)
            // turns it into "3, 7" for the IN list.
            foreach (int id in del_inout_id)
            {
                ids = ids + ", " + id.ToString();
            }

            if (ids != string.Empty)
            {
                ids = ids.Substring(2);
                cmd.CommandText = "DELETE FROM pro_product_barcode WHERE id IN(" + ids + ")";

                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (SqlException ex)
                {
                    try
                    {
                        sqltran.Rollback();
                    }
                    catch
                    { }

                    if (isNew)
                    {
                        i_ID = -1;
                    }

                    FormPlugin.SetOrShowErrMsg("删除条码失败：" + ex.Message);
                    return false;
                }
            }

            // One statement serves both cases. With a null id it inserts and returns the new
            // identity, which is written back into the row. With an id it updates and returns
            // nothing. A row added here stays added until the dialog closes, so after a
            // rolled-back save it is inserted again.
            cmd.CommandText = "IF @id IS NULL BEGIN INSERT INTO pro_product_barcode(product_code,barcode) VALUES(@product_code,@barcode);SELECT SCOPE_IDENTITY() END ELSE UPDATE pro_product_barcode SET product_code=@product_code,barcode=@barcode WHERE id=@id";

            // After the blank rows are removed, every remaining row passes this filter.
            foreach (DataRow dr in ds.Tables[dt_inout].Select("barcode IS NOT NULL"))
            {
                cmd.Parameters.Clear();
                // Rows added in the grid send a NULL id so the statement inserts them; loaded rows
                // send their id and are updated.
                if (dr.RowState != DataRowState.Added)
                {
                    cmd.Parameters.Add("@id", SqlDbType.Int).Value = dr["id"];
                }
                else
                {
                    cmd.Parameters.Add("@id", SqlDbType.Int).Value = DBNull.Value;
                }

                cmd.Parameters.Add("@product_code", SqlDbType.NVarChar, 200).Value = productCode;
                cmd.Parameters.Add("@barcode", SqlDbType.NVarChar, 200).Value = dr["barcode"];

                try
                {
                    if (dr.RowState == DataRowState.Added)
                    {
                        // The returned identity is written into the row's id, so the row now
                        // carries a database id.
                        dr["id"] = cmd.ExecuteScalar();
                    }
                    else
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (SqlException ex)
                {
                    try
                    {
                        sqltran.Rollback();
                    }
                    catch
                    { }

                    if (isNew)
                    {
                        i_ID = -1;
                    }

                    if (ex.Message.Contains("IX_pro_product_unique"))
                    {
                        FormPlugin.SetOrShowErrMsg("条码重复！");
                    }
                    else
                    {
                        FormPlugin.SetOrShowErrMsg("保存条码失败：" + ex.Message);
                    }

                    return false;
                }
            }

            // The pending deletions are cleared once this step has succeeded.
            del_inout_id.Clear();

            return true;
        }

        #endregion 

        #region SupplierCommandSave

        /// <summary>
        /// Deletes the supplier prices removed in the grid, then inserts or updates every row that
        /// has a price, all inside sqltran; on failure it rolls back, shows a message and returns
        /// false.
        /// </summary>
        private bool SupplierCommandSave(SqlTransaction sqltran, string productCode)
        {
            SqlCommand cmd = new SqlCommand(string.Empty, base.Conn);
            cmd.Transaction = sqltran;

            string ids = string.Empty;

            foreach (int id in del_supplier_id)
            {
                ids = ids + ", " + id.ToString();
            }

            if (ids != string.Empty)
            {
                // Same id join as for barcodes: [4, 9] becomes "4, 9".
                ids = ids.Substring(2);
                cmd.CommandText = "DELETE FROM pro_supplier_price WHERE id IN(" + ids + ")";

                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (SqlException ex)
                {
                    try
                    {
                        sqltran.Rollback();
                    }
                    catch
                    { }

                    if (isNew)
                    {
                        i_ID = -1;
                    }

                    FormPlugin.SetOrShowErrMsg("删除供应商价格失败：" + ex.Message);
                    return false;
                }
            }

            // Rows without a price are skipped entirely, neither inserted nor updated.
            foreach (DataRow dr in ds.Tables[dt_supplier].Select("price IS NOT NULL"))
            {
                cmd.Parameters.Clear();
                // One command is reused: a row with no id gets the INSERT text, any other row the
                // UPDATE text with its id.
                if (FormPlugin.NULL.Contains(dr["id"]))
                {
                    cmd.CommandText = "INSERT INTO pro_supplier_price(product_code,comp_preson,price,date) VALUES(@product_code,@comp_preson,@price,@date)";
                }
                else
                {
                    cmd.CommandText = "UPDATE pro_supplier_price SET product_code=@product_code,comp_preson=@comp_preson,price=@price,date=@date WHERE id=@id";
                    cmd.Parameters.Add("@id", SqlDbType.Int).Value = dr["id"];
                }

                cmd.Parameters.Add("@comp_preson", SqlDbType.NVarChar, 200).Value = ConvertAsciiToUnicode(dr["comp_preson"].ToString());
                cmd.Parameters.Add("@price", SqlDbType.Decimal).Value = dr["price"];
                cmd.Parameters.Add("@date", SqlDbType.DateTime).Value = dr["date"];
                cmd.Parameters.Add("@product_code", SqlDbType.NVarChar, 200).Value = productCode;

                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (SqlException ex)
                {
                    try
                    {
                        sqltran.Rollback();
                    }
                    catch
                    { }

                    if (isNew)
                    {
                        i_ID = -1;
                    }

                    if (ex.Message.Contains("IX_pro_product_unique"))
                    {
                        FormPlugin.SetOrShowErrMsg("供应商价格重复！");
                    }
                    else
                    {
                        FormPlugin.SetOrShowErrMsg("保存供应商价格失败：" + ex.Message);
                    }

                    return false;
                }
            }

            del_supplier_id.Clear();

            return true;
        }

        #endregion 

        #region PhotoInOutSave

        /// <summary>
        /// Gives photos their product code and writes the detail text from the photo detail grid,
        /// inside sqltran; on failure it rolls back, shows a message and returns false.
        /// </summary>
        private bool PhotoInOutSave(SqlTransaction sqltran, string productCode)
        {
            SqlCommand cmd = new SqlCommand(string.Empty, base.Conn);
            cmd.Transaction = sqltran;

            // A new product's photos have no code and no row in the notes table yet: the ones
            // this session added (see RefreshPhotoData) get the code and lose their tag.
            if (isNew)
            {
                cmd.CommandText = "UPDATE pro_product_photo SET product_code=@product_code,delete_date=NULL,delete_user=NULL WHERE product_code IS NULL AND delete_date>@date AND delete_user=@user_id";
                cmd.Parameters.Add("@product_code", SqlDbType.NVarChar, 200).Value = productCode;
                cmd.Parameters.Add("@date", SqlDbType.DateTime).Value = this.systemdate;
                cmd.Parameters.Add("@user_id", SqlDbType.Int).Value = FormPlugin.UserID;
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (SqlException ex)
                {
                    try
                    {
                        sqltran.Rollback();
                    }
                    catch
                    { }

                    // This branch runs only for a new product, so i_ID always goes back to -1
                    // here.
                    i_ID = -1;
                    FormPlugin.SetOrShowErrMsg("保存照片失败：" + ex.Message);
                    return false;
                }
            }

            // Every detail row gets the code again and its detail text.
            cmd.CommandText = "UPDATE pro_product_photo SET product_code=@product_code,detail=@detail WHERE id=@id";

            foreach (DataRow dr in ds.Tables[dt_relinout].Rows)
            {
                cmd.Parameters.Clear();
                cmd.Parameters.Add("@product_code", SqlDbType.NVarChar, 200).Value = productCode;
                cmd.Parameters.Add("@id", SqlDbType.Int).Value = dr["id"];
                // A detail that is blank after trimming, such as "  ", is stored as NULL.
                if (dr["detail"].ToString().Trim().Length > 0)
                {
                    cmd.Parameters.Add("@detail", SqlDbType.NVarChar, 500).Value = dr["detail"].ToString().Trim();
                }
                else
                {
                    cmd.Parameters.Add("@detail", SqlDbType.NVarChar, 500).Value = DBNull.Value;
                }

                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (SqlException ex)
                {
                    try
                    {
                        sqltran.Rollback();
                    }
                    catch
                    { }

                    if (isNew)
                    {
                        i_ID = -1;
                    }

                    FormPlugin.SetOrShowErrMsg("保存照片说明失败：" + ex.Message);
                    return false;
                }
            }

            return true;
        }

        #endregion

        #region BusinessCommandSave

        /// <summary>
        /// Writes the business settings through one stored procedure inside sqltran; SaveProduct
        /// calls it only when com_is_supplier. On failure it rolls back and returns false.
        /// </summary>
        private bool BusinessCommandSave(SqlTransaction sqltran, string productCode)
        {
            SqlCommand cmd = new SqlCommand(string.Empty, base.Conn);
            cmd.Transaction = sqltran;

            cmd.CommandText = "EXEC pro_product_update_business @product_code,@panel_display,@is_sn_product,@StORReplenishmentQty,@IsSamePriceUsed";
            cmd.Parameters.Add("@product_code", SqlDbType.NVarChar, 200).Value = productCode;
            cmd.Parameters.Add("@panel_display", SqlDbType.Bit).Value = this.cbpPhotoDisplay.Checked;
            cmd.Parameters.Add("@is_sn_product", SqlDbType.Bit).Value = this.cbIsSnProduct.Checked;
            cmd.Parameters.Add("@StORReplenishmentQty", SqlDbType.Decimal).Value = this.tbStORReplenishmentQty.Value;
            cmd.Parameters.Add("@IsSamePriceUsed", SqlDbType.Bit).Value = this.cbeIsSamePriceUsed.Checked;
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                try
                {
                    sqltran.Rollback();
                }
                catch
                { }

                if (isNew)
                {
                    i_ID = -1;
                }
                FormPlugin.SetOrShowErrMsg("保存业务信息失败：" + ex.Message);
                return false;
            }

            cmd.Parameters.Clear();

            cmd.Dispose();
            return true;
        }

        #endregion

        #region InsertInOutEvent

        /// <summary>
        /// Adds an empty barcode row and opens it for typing; ShownEvent and QueryCodeEvent call it
        /// directly with null arguments.
        /// </summary>
        private void InsertInOutEvent(object sender, EventArgs e)
        {
            // The filter and sort are cleared so the row appended to the table is the last row of
            // the view, where the focus is placed.
            gvInout.ActiveFilter.Clear();
            gvInout.ClearSorting();
            ds.Tables[dt_inout].Rows.Add(ds.Tables[dt_inout].NewRow());
            gvInout.FocusedRowHandle = gvInout.RowCount - 1;
            gvInout.FocusedColumn = gvInout.VisibleColumns[0];
            gvInout.ShowEditor();
        }

        #endregion

        #region DeleteDInOutEvent

        /// <summary>
        /// Removes the focused barcode row; a saved row is confirmed first and its id recorded for
        /// deletion at save, while an unsaved row goes without asking.
        /// </summary>
        private void DeleteDInOutEvent(object sender, EventArgs e)
        {
            if (gvInout.FocusedRowHandle >= 0)
            {
                if (!FormPlugin.NULL.Contains(gvInout.GetRowCellValue(gvInout.FocusedRowHandle, "id")))
                {
                    if (MessageBox.Show("确定要删除吗？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    {
                        return;
                    }

                    del_inout_id.Add(System.Convert.ToInt32(gvInout.GetRowCellValue(gvInout.FocusedRowHandle, "id")));
                }

                // GetDataSourceRowIndex maps the view's row handle to the table index, which
                // differs from the handle when the view is sorted or filtered.
                ds.Tables[dt_inout].Rows.RemoveAt(gvInout.GetDataSourceRowIndex(gvInout.FocusedRowHandle));
            }
        }

        #endregion

        #region KeyDownEvent

        /// <summary>
        /// Stores the key so the KeyPress that follows can tell which physical key produced the
        /// character.
        /// </summary>
        private void KeyDownEvent(object sender, KeyEventArgs e)
        {
            lastKeyCode = e.KeyCode;
        }
        #endregion

        #region KeyPressEvent

        /// <summary>
        /// A top-row digit key always types its plain digit: Keys.D0 through Keys.D9 are
        /// consecutive values, so the range test picks exactly those ten, and KeyChar is replaced,
        /// so Shift+2 types '2'. Numpad digits are other Keys values and pass unchanged.
        /// </summary>
        private void KeyPressEvent(object sender, KeyPressEventArgs e)
        {
            if (lastKeyCode >= Keys.D0 && lastKeyCode <= Keys.D9)
            {
                switch (lastKeyCode)
                {
                    case Keys.D0:
                        e.KeyChar = '0';
                        break;
                    case Keys.D1:
                        e.KeyChar = '1';
                        break;
                    case Keys.D2:
                        e.KeyChar = '2';
                        break;
                    case Keys.D3:
                        e.KeyChar = '3';
                        break;
                    case Keys.D4:
                        e.KeyChar = '4';
                        break;
                    case Keys.D5:
                        e.KeyChar = '5';
                        break;
                    case Keys.D6:
                        e.KeyChar = '6';
                        break;
                    case Keys.D7:
                        e.KeyChar = '7';
                        break;
                    case Keys.D8:
                        e.KeyChar = '8';
                        break;
                    case Keys.D9:
                        e.KeyChar = '9';
                        break;
                }
            }
        }

        #endregion

        #region WarehouseChangedEvent

        /// <summary>
        /// Runs when the warehouse changes and once at the end of ShownEvent: turns editing on or
        /// off by the warehouse's enabled flag, reloads its supplier list and, for a saved product,
        /// loads the warehouse's prices into the price fields.
        /// </summary>
        private void WarehouseChangedEvent(object sender, EventArgs e)
        {
            bool warehouseEnabled = false;
            // The enabled column of the selected warehouse decides; an empty warehouse or an empty
            // flag counts as disabled.
            if (!FormPlugin.NULL.Contains(bteWarehouse.EditValue) && !FormPlugin.NULL.Contains(bteWarehouse.GetColumnValue("enabled")))
            {
                warehouseEnabled = System.Convert.ToBoolean(bteWarehouse.GetColumnValue("enabled"));
            }
            // Every editing control follows isEditable & warehouseEnabled; an editable user with a
            // disabled warehouse gets all of them off.
            this.btnUpdate.Enabled = isEditable & warehouseEnabled;
            this.btnInsert.Enabled = isEditable & warehouseEnabled;
            this.btnDelete.Enabled = isEditable & warehouseEnabled;
            this.btnInsert2.Enabled = isEditable & warehouseEnabled;
            this.btnDelete2.Enabled = isEditable & warehouseEnabled;
            this.bteSuppliers.Properties.ReadOnly = !(isEditable & warehouseEnabled);

            this.cbeSupplier.Properties.ReadOnly = !(isEditable & warehouseEnabled);
            // Buttons 1 and 2 are the ellipsis and clear buttons the designer added; the dropdown
            // button 0 stays usable.
            this.cbeSupplier.Properties.Buttons[1].Enabled = isEditable & warehouseEnabled;
            this.cbeSupplier.Properties.Buttons[2].Enabled = isEditable & warehouseEnabled;
            RefreshSupplierData();

            // Only a saved product has price rows to load.
            if (i_ID > -1)
            {
                FormPlugin.DBRes.AddParam(new SqlParameter("@login_warehouse_id", SqlDbType.Int)).Value = this.bteWarehouse.EditValue;
                // The table function is called with the warehouse and NULL, and filtered to this
                // product's id.
                FormPlugin.DBRes.Fill(ds, "SELECT * FROM dbo.fun_pro_product_warehouse(@login_warehouse_id,NULL) WHERE id=" + i_ID.ToString(), "dt_product");
                if (ds.Tables["dt_product"].Rows.Count > 0)
                {
                    DataRow dr = ds.Tables["dt_product"].Rows[0];
                    this.bteSuppliers.EditValue = dr["in_price"];
                    this.tbeUnitPrice.EditValue = dr["user_out_price"];
                    this.tbeMinInPrice.EditValue = dr["min_in_price"];
                    this.teCost.EditValue = dr["cost"];
                    this.tbLowestSalePrice.EditValue = dr["lowest_sale_price"];

                    this.cbePOSCanSalePriceNotInlimit.EditValue = true;
                    if (!FormPlugin.NULL.Contains(dr["pos_can_sale_price_not_inlimit"]))
                    {
                        this.cbePOSCanSalePriceNotInlimit.EditValue = dr["pos_can_sale_price_not_inlimit"];
                    }

                    // Both radio buttons sit in groupBox1, so checking one unchecks the other: the
                    // warehouse option is checked first, and is_price_managed true switches to
                    // central pricing while false leaves it.
                    this.rbtnOutWardHouse.Checked = true;
                    if (!FormPlugin.NULL.Contains(dr["is_price_managed"]))
                    {
                        this.rbeIsPriceManaged.Checked = System.Convert.ToBoolean(dr["is_price_managed"]);
                    }

                    if (!FormPlugin.NULL.Contains(dr["pos_can_sale_price_not_inlimit"]))
                    {
                        this.cbePOSCanSalePriceNotInlimit.Checked = System.Convert.ToBoolean(dr["pos_can_sale_price_not_inlimit"]);
                    }
                    else
                    {
                        this.cbePOSCanSalePriceNotInlimit.Checked = true;
                    }

                    this.cbeSupplier.EditValue = dr["supplier_id"];

                    if (!FormPlugin.NULL.Contains(dr["check_lowest_sale_price"]))
                    {
                        this.cbLowestSalePriceCheck.Checked = System.Convert.ToBoolean(dr["check_lowest_sale_price"]);
                    }
                    else
                    {
                        this.cbLowestSalePriceCheck.Checked = true;
                    }
                }
                else
                {
                    // Without a price row for this warehouse the cost shows 0, the default options
                    // apply and no supplier is chosen.
                    this.bteSuppliers.EditValue = 0;
                    this.rbtnOutWardHouse.Checked = true;
                    this.cbePOSCanSalePriceNotInlimit.Checked = true;
                    this.cbeSupplier.EditValue = null;
                }
            }
        }

        #endregion

        #region InsertSupplierEvent

        /// <summary>
        /// Adds an empty supplier price row and opens it for typing, the same way InsertInOutEvent
        /// does for barcodes.
        /// </summary>
        private void InsertSupplierEvent(object sender, EventArgs e)
        {
            gvSupplierPrice.ActiveFilter.Clear();
            gvSupplierPrice.ClearSorting();
            ds.Tables[dt_supplier].Rows.Add(ds.Tables[dt_supplier].NewRow());
            gvSupplierPrice.FocusedRowHandle = gvSupplierPrice.RowCount - 1;
            gvSupplierPrice.FocusedColumn = gvSupplierPrice.VisibleColumns[0];
            gvSupplierPrice.ShowEditor();
        }

        #endregion

        #region DeleteSupplierEvent

        /// <summary>
        /// Removes the focused supplier price row; a saved row is confirmed first and its id kept
        /// for SupplierCommandSave.
        /// </summary>
        private void DeleteSupplierEvent(object sender, EventArgs e)
        {
            if (gvSupplierPrice.FocusedRowHandle >= 0)
            {
                if (!FormPlugin.NULL.Contains(gvSupplierPrice.GetRowCellValue(gvSupplierPrice.FocusedRowHandle, "id")))
                {
                    if (MessageBox.Show("确定要删除吗？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    {
                        return;
                    }

                    del_supplier_id.Add(System.Convert.ToInt32(gvSupplierPrice.GetRowCellValue(gvSupplierPrice.FocusedRowHandle, "id")));
                }

                ds.Tables[dt_supplier].Rows.RemoveAt(gvSupplierPrice.GetDataSourceRowIndex(gvSupplierPrice.FocusedRowHandle));
            }
        }

        #endregion

        #region cbeIsSamePriceCheck_CheckedChanged

        private void cbeIsSamePriceCheck_CheckedChanged(object sender, EventArgs e)
        {
            // Same price for all warehouses locks the warehouse choice; a lock from the base
            // data stays.
            this.bteWarehouse.Properties.ReadOnly = cbeIsSamePriceCheck.Checked || isWarehouseReadOnly;
        }

        #endregion

        #region TipEvent

        /// <summary>
        /// The "?" button next to the pricing options explains that the cost is set through price
        /// rules.
        /// </summary>
        private void TipEvent(object sender, EventArgs e)
        {
            FormPlugin.SetOrShowErrMsg("成本价请通过【从价格规则生成】进行设置。");
        }

        #endregion

        #region ViewPriceHistoryEvent

        /// <summary>
        /// bteSuppliers has a single button of the default kind, Ellipsis, so a click opens the
        /// price history for this product with the session time and edit right.
        /// </summary>
        private void ViewPriceHistoryEvent(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)
            {
                FPriceHistory fph = new FPriceHistory() { Conn = base.Conn, i_ID = this.i_ID, systemdate = this.systemdate, isEditable = this.isEditable };
                fph.ShowDialog();
                fph.Dispose();
            }
        }

        #endregion

        #region AddPhotoEvent

        /// <summary>
        /// Uploads a chosen picture as a photo of the product: a thumbnail of at most 300 by 300
        /// when the picture is larger, then the original file. It records both archive ids in a
        /// photo row and shows the new photo.
        /// </summary>
        private void AddPhotoEvent(object sender, EventArgs e)
        {
            // The limit of 10 counts the rows currently in the photo list.
            if (ds.Tables[dt_photo].Rows.Count >= 10)
            {
                FormPlugin.SetOrShowErrMsg("照片最多只能上传10张！");
                return;
            }

            // Uploading needs the archive folder from the settings.
            if (FormPlugin.DefaultSettings.FileArchive_Folder.Trim() == string.Empty)
            {
                FormPlugin.SetOrShowErrMsg("请先在系统设置里设置文件存档目录！");
                return;
            }

            string filename = string.Empty;

            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "图片文件|*.jpg;*.jpeg;*.png;*.bmp";
            // A cancelled dialog leaves filename empty, and the method returns.
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                filename = ofd.FileName;
            }
            ofd.Dispose();

            if (filename == string.Empty)
            {
                return;
            }

            Image img = null;
            try
            {
                // Image.FromFile keeps the file open until the image is disposed.
                img = Image.FromFile(filename);
            }
            catch (Exception ex)
            {
                FormPlugin.SetOrShowErrMsg("图片打开失败！" + ex.Message);
                return;
            }

            if (img == null)
            {
                return;
            }

            string small_filename = string.Empty;
            int archive_id = -1;
            int small_archive_id = -1;

            // A thumbnail is made only when a side exceeds 300; a 200 by 250 picture is uploaded
            // once, with no small archive id.
            if (img.Width > 300 || img.Height > 300)
            {
                string extension = Path.GetExtension(filename);
                Image smallImage = ResizeImage(img, 300, 300);
                if (smallImage == null)
                {
                    return;
                }

                // The thumbnail is written next to the original with "small" before the extension:
                // "C:\pics\cat.jpg" becomes "C:\pics\catsmall.jpg".
                small_filename = filename.Substring(0, filename.Length - extension.Length) + "small" + extension;
                
                try
                {
                    // The extension is compared in lower case, so ".JPG" writes a JPEG too.
                    switch (extension.ToLower())
                    {
                        case ".jpg":
                            smallImage.Save(small_filename, ImageFormat.Jpeg);
                            break;
                        case ".jpeg":
                            smallImage.Save(small_filename, ImageFormat.Jpeg);
                            break;
                        case ".png":
                            smallImage.Save(small_filename, ImageFormat.Png);
                            break;
                        case ".bmp":
                            smallImage.Save(small_filename, ImageFormat.Bmp);
                            break;
                    }
                }
                catch (IOException ex)
                {                
                    FormPlugin.SetOrShowErrMsg("压缩图片保存失败：" + ex.Message);                    
                    return;
                }
                finally
                {
                    smallImage.Dispose();
                }
            
                // A failed or cancelled thumbnail upload leaves small_archive_id at -1.
                FUploadFileProcess fufp2 = new FUploadFileProcess();
                fufp2.Conn = this.Conn;
                fufp2.file_name = small_filename;
                fufp2.Action = "上传中";
                if (fufp2.ShowDialog() == DialogResult.OK)
                {
                    small_archive_id = fufp2.archive_id;
                }
                fufp2.Dispose();
            }
            
            // The source image is released before the original file is uploaded, so GDI+ no longer
            // holds the file.
            img.Dispose();
            FUploadFileProcess fufp = new FUploadFileProcess();
            fufp.Conn = this.Conn;
            fufp.file_name = filename;
            fufp.Action = "上传中";
            if (fufp.ShowDialog() == DialogResult.OK)
            {
                archive_id = fufp.archive_id;
            }
            fufp.Dispose();
            
            // The method stops only when both uploads failed; with one success the missing id is
            // stored as NULL.
            if (small_archive_id == -1 && archive_id ==-1)
            {
                FormPlugin.SetOrShowErrMsg("照片上传失败！");
                return;
            }

            // This insert runs on the connection directly, not inside the save transaction, so the
            // photo row exists even if the product is never saved. For a product not yet saved,
            // the code is null and the row is tagged with the upload time and this user in the
            // delete columns. RefreshPhotoData uses those columns to find the photos of a new
            // product, and PhotoInOutSave gives them the code.
            SqlCommand cmd = new SqlCommand("INSERT INTO pro_product_photo(product_code,archive_id,archive_small_id,delete_date,delete_user) VALUES(@product_code,@archive_id,@archive_small_id,@date,@user_id)", base.Conn);
            
            if (i_ID > -1)
            {
                cmd.Parameters.Add("@product_code", SqlDbType.NVarChar, 50).Value = ConvertAsciiToUnicode(tbeProductCode.Text.Trim());
            }
            else
            {
                cmd.Parameters.Add("@product_code", SqlDbType.NVarChar, 50).Value = DBNull.Value;
            }

            if (archive_id > -1)
            {
                cmd.Parameters.Add("@archive_id", SqlDbType.Int).Value = archive_id;
            }
            else
            {
                cmd.Parameters.Add("@archive_id", SqlDbType.Int).Value = DBNull.Value;
            }

            if (small_archive_id > -1)
            {
                cmd.Parameters.Add("@archive_small_id", SqlDbType.Int).Value = small_archive_id;
            }
            else
            {
                cmd.Parameters.Add("@archive_small_id", SqlDbType.Int).Value = DBNull.Value;
            }

            cmd.Parameters.Add("@date", SqlDbType.DateTime).Value = i_ID > -1 ? (object)DBNull.Value : DateTime.Now;
            cmd.Parameters.Add("@user_id", SqlDbType.Int).Value = i_ID > -1 ? (object)DBNull.Value : FormPlugin.UserID;
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                FormPlugin.SetOrShowErrMsg("保存照片失败：" + ex.Message);
                cmd.Dispose();
                return;
            }

            cmd.Dispose();

            IsDBChanged = true;

            // Shows the new photo next: its photo row is found by the archive ids just recorded.
            // RefreshPhotoData then looks for this id in the photo list.
            FormPlugin.DBRes.AddParam(new SqlParameter("@archive_id", SqlDbType.Int)).Value = archive_id;
            FormPlugin.DBRes.AddParam(new SqlParameter("@archive_small_id", SqlDbType.Int)).Value = small_archive_id;
            // The new photo row is found through either archive id, and its first match becomes
            // the current photo.
            FormPlugin.DBRes.Fill(ds, "SELECT id FROM pro_product_photo WHERE archive_id=@archive_id OR archive_small_id=@archive_small_id", "dt_product");
            current_photo_id = System.Convert.ToInt32(ds.Tables["dt_product"].Rows[0]["id"]);
               
            // RefreshPhotoData finds the new id in the rebuilt list and sets the position label
            // for it.
            RefreshPhotoData();

            pePhoto.Image =null;
            this.pePhoto.Properties.NullText = "正在下载照片……";

            // A worker that is still busy is not restarted, so no new download begins in that
            // case.
            if (!this.backgroundWorker1.IsBusy)
            {
                this.backgroundWorker1.RunWorkerAsync();
            }
        }

        #endregion

        #region DeletePhotoEvent

        /// <summary>
        /// Deletes the current photo: removes its original and small files from the file archive,
        /// then marks its photo row deleted, then picks a neighbouring photo and downloads it.
        /// </summary>
        private void DeletePhotoEvent(object sender, EventArgs e)
        {
            if (ds.Tables[dt_photo].Rows.Count == 0 || current_photo_id == -1)
            {
                return;
            }

            if (MessageBox.Show("确定要删除这张照片吗？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {              
                return;
            }

            int archive_id = -1;

            int small_archive_id = -1;

            string file_name = string.Empty;
            string file_small_name = string.Empty;

            // Missing archive ids stay at -1.
            if (!(FormPlugin.NULL.Contains(ds.Tables[dt_photo].Select("id = " + current_photo_id.ToString())[0]["archive_id"])))
            {
                archive_id = System.Convert.ToInt32(ds.Tables[dt_photo].Select("id = " + current_photo_id.ToString())[0]["archive_id"]);
            }

            if (!(FormPlugin.NULL.Contains(ds.Tables[dt_photo].Select("id = " + current_photo_id.ToString())[0]["archive_small_id"])))
            {
                small_archive_id = System.Convert.ToInt32(ds.Tables[dt_photo].Select("id = " + current_photo_id.ToString())[0]["archive_small_id"]);
            }

            // Looks up the file names of both archive ids in one query; an id of -1 takes part in
            // the IN list like any other number.
            FormPlugin.DBRes.Fill(ds, "SELECT * FROM sys_file_archive WHERE id IN(" + archive_id.ToString() + ", " + small_archive_id.ToString() + ")", "dt_product");

            if (ds.Tables["dt_product"].Select("id=" + archive_id.ToString()).Length != 0)
            {
                file_name = ds.Tables["dt_product"].Select("id=" + archive_id.ToString())[0]["filename"].ToString();
            }
            if (ds.Tables["dt_product"].Select("id=" + small_archive_id.ToString()).Length != 0)
            {
                file_small_name = ds.Tables["dt_product"].Select("id=" + small_archive_id.ToString())[0]["filename"].ToString();
            }

            // Each file is deleted through FUploadFileProcess in delete mode; when that fails the
            // user may stop, which leaves the photo row unchanged.
            if (file_name != string.Empty)
            {
                FUploadFileProcess fdfp = new FUploadFileProcess();
                fdfp.Conn = this.Conn;
                fdfp.Action = "删除中";
                fdfp.file_name = file_name;

                if (fdfp.ShowDialog() != DialogResult.OK)
                {
                    fdfp.Dispose();
                    if (MessageBox.Show("服务器文件删除失败！是否继续？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    {
                        return;
                    }
                }
                else
                {
                    fdfp.Dispose();
                }
            }

            if (file_small_name != string.Empty)
            {
                FUploadFileProcess fdfp = new FUploadFileProcess();
                fdfp.Conn = this.Conn;
                fdfp.Action = "删除中";
                fdfp.file_name = file_small_name;

                if (fdfp.ShowDialog() != DialogResult.OK)
                {
                    fdfp.Dispose();
                    if (MessageBox.Show("服务器文件删除失败！是否继续？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    {
                        return;
                    }
                }
                else
                {
                    fdfp.Dispose();
                }
            }

            // The rows are marked with the session start and this user. A saved product drops them
            // because delete_date is no longer NULL; a new product drops them because the session
            // start is not later than itself.
            SqlCommand cmd = new SqlCommand("UPDATE pro_product_photo SET delete_date=@date,delete_user=@user_id WHERE archive_id IN(" + archive_id.ToString() + ", " + small_archive_id.ToString() + ")", base.Conn);
            if (i_ID > -1)
            {
                cmd.Parameters.Add("@product_code", SqlDbType.NVarChar, 50).Value = ConvertAsciiToUnicode(tbeProductCode.Text.Trim());
            }
            else
            {
                cmd.Parameters.Add("@product_code", SqlDbType.NVarChar, 50).Value = DBNull.Value;
            }
            cmd.Parameters.Add("@archive_id", SqlDbType.Int).Value = current_photo_id;
            cmd.Parameters.Add("@date", SqlDbType.DateTime).Value = this.systemdate;
            cmd.Parameters.Add("@user_id", SqlDbType.Int).Value = FormPlugin.UserID;
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                FormPlugin.SetOrShowErrMsg("删除照片失败：" + ex.Message);
                cmd.Dispose();
                return;
            }
            cmd.Dispose();

            IsDBChanged = true;

            // The label's position minus one is the deleted row's index, stepped back by one
            // unless it is the first. Deleting photo 3 of 5 gives index 1, so after the refresh
            // row 1 is shown as "2/4"; deleting photo 1 of 3 keeps index 0, shown as "1/2".
            int index = System.Convert.ToInt32(lb.Text.Split('/')[0]) - 1;
            if (index > 0)
            {
                index--;
            }
            // Cleared so RefreshPhotoData falls back to the first row; the code below then moves
            // to the chosen index when it exists.
            current_photo_id = -1;
            RefreshPhotoData();

            // When the last photo was deleted the list is empty, the id stays -1 and the label
            // keeps "0/0".
            if (ds.Tables[dt_photo].Rows.Count - 1 >= index)
            {
                current_photo_id = System.Convert.ToInt32(ds.Tables[dt_photo].Rows[index]["id"]);
            }

            if (current_photo_id > -1)
            {
                lb.Text = (index + 1).ToString() + "/" + ds.Tables[dt_photo].Rows.Count.ToString();
            }

            pePhoto.Image = null;
            this.pePhoto.Properties.NullText = "正在下载照片……";

            if (!this.backgroundWorker1.IsBusy)
            {
                this.backgroundWorker1.RunWorkerAsync();
            }
        }

        #endregion

        #region ViewPhotoEvent

        /// <summary>
        /// Opens the photo viewer on the current photo; a saved product passes its code as
        /// group_num and a new product an empty one, with the session time.
        /// </summary>
        private void ViewPhotoEvent(object sender, EventArgs e)
        {
            if (ds.Tables[dt_photo].Rows.Count == 0)
            {
                return;
            }
            FPhotoViewer fpv = new FPhotoViewer();
            fpv.Conn = this.Conn;
            if (i_ID > -1)
            {
                fpv.group_num = this.tbeProductCode.Text.Trim();
            }
            else
            {
                fpv.group_num = string.Empty;
            }

            fpv.systemdate = this.systemdate;
            // The current photo's file name comes from its row in the photo list.
            fpv.file_name = ds.Tables[dt_photo].Select("id=" + current_photo_id.ToString())[0]["filename"].ToString();
            fpv.ShowDialog();
            fpv.Dispose();
        }

        #endregion

        #region PrevPhotoEvent

        /// <summary>
        /// Steps to the previous photo in the list, updates the label and starts its download.
        /// </summary>
        private void PrevPhotoEvent(object sender, EventArgs e)
        {
            if (ds.Tables[dt_photo].Rows.Count == 0)
            {
                return;
            }

            // The label position minus one is the current index, so row index - 1 is the previous
            // photo. The first photo has nowhere to go back to.
            int index = System.Convert.ToInt32(lb.Text.Split('/')[0]) - 1;
            if (index <= 0)
            {
                return;
            }

            current_photo_id = System.Convert.ToInt32(ds.Tables[dt_photo].Rows[index - 1]["id"]);
            lb.Text = index.ToString() + "/" + ds.Tables[dt_photo].Rows.Count.ToString();

            pePhoto.Image = null;
            this.pePhoto.Properties.NullText = "正在下载照片……";

            if (!this.backgroundWorker1.IsBusy)
            {
                this.backgroundWorker1.RunWorkerAsync();
            }
        }

        #endregion

        #region NextPhotoEvent

        /// <summary>
        /// Steps to the next photo: the label "2/5" gives index 1, which is below the last index 4,
        /// so row 2 is chosen and the label reads "3/5"; at the last photo nothing changes.
        /// </summary>
        private void NextPhotoEvent(object sender, EventArgs e)
        {
            if (ds.Tables[dt_photo].Rows.Count == 0)
            {
                return;
            }

            int index = System.Convert.ToInt32(lb.Text.Split('/')[0]) - 1;
            if (index >= ds.Tables[dt_photo].Rows.Count - 1)
            {
                return;
            }

            index++;
            current_photo_id = System.Convert.ToInt32(ds.Tables[dt_photo].Rows[index]["id"]);
            lb.Text = (index + 1).ToString() + "/" + ds.Tables[dt_photo].Rows.Count.ToString();

            pePhoto.Image = null;
            this.pePhoto.Properties.NullText = "正在下载照片……";

            if (!this.backgroundWorker1.IsBusy)
            {
                this.backgroundWorker1.RunWorkerAsync();
            }
        }

        #endregion

        #region TimerTickEvent

        /// <summary>
        /// Starts the first photo download on the first tick only; the count keeps rising
        /// afterwards, so a worker that is busy at that tick is not started again by the timer.
        /// </summary>
        private void TimerTickEvent(object sender, EventArgs e)
        {
            download_count++;
            if (download_count == 1 && !this.backgroundWorker1.IsBusy)
            {
                this.backgroundWorker1.RunWorkerAsync();
            }
        }

        #endregion

        #region BackgroundWorkerDoWork

        /// <summary>
        /// Runs on the worker thread. pePhoto and the photo table belong to the UI thread, so
        /// they are read and set there through Invoke; only the download runs here.
        /// </summary>
        private void BackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // The local filename is set inside Invoke, which runs the delegate on the UI thread
            // and waits for it, so the value is in place when the worker reads it below.
            string filename = string.Empty;
            this.Invoke((MethodInvoker)delegate
            {
                if (pePhoto.Image != null)
                {
                    pePhoto.Image.Dispose();
                }

                pePhoto.Image = null;

                if (ds.Tables[dt_photo].Rows.Count == 0)
                {
                    this.pePhoto.Properties.NullText = "没有照片";
                    return;
                }

                try
                {
                    // A current id missing from the list gives an empty Select; indexing it
                    // throws, the catch returns, and filename stays empty.
                    filename = ds.Tables[dt_photo].Select("id=" + current_photo_id.ToString())[0]["filename"].ToString();
                }
                catch
                {
                    return;
                }

                // Only jpg, jpeg and png are previewed; a bmp upload shows the format message
                // instead.
                string ext = Path.GetExtension(filename).ToLower();

                if (ext != ".jpg" && ext != ".jpeg" && ext != ".png")
                {
                    this.pePhoto.Properties.NullText = "该文件格式不能预览";
                    filename = string.Empty;
                    return;
                }

                this.pePhoto.Properties.NullText = "正在下载照片……";
            });
            if (filename == string.Empty)
            {
                return;
            }

            // The URL joins the download address, the archive folder and the escaped file name
            // without added separators; "a b.jpg" is sent as "?filename=a%20b.jpg".
            System.Net.WebRequest wr = System.Net.WebRequest.Create(FormPlugin.DefaultSettings.FileArchive_DownloadURL + FormPlugin.DefaultSettings.FileArchive_Folder + "?filename=" + Uri.EscapeDataString(filename));
            try
            {
                using (System.Net.WebResponse wrp = wr.GetResponse())
                {
                    using (System.IO.Stream strm = wrp.GetResponseStream())
                    {
                        // GDI+ reads the image's stream for as long as the image lives, so the
                        // image gets a copy of the response that is never closed under it.
                        MemoryStream ms = new MemoryStream();
                        strm.CopyTo(ms);
                        Image image = Image.FromStream(ms);
                        // The image is built on the worker thread and handed to pePhoto through
                        // Invoke.
                        this.Invoke((MethodInvoker)delegate { pePhoto.Image = image; });
                    }
                }

            }
            catch (System.Net.WebException ex)
            {
                // Only a WebException is shown in the picture box; any other exception ends the
                // work and reaches RunWorkerCompleted in its Error property.
                this.Invoke((MethodInvoker)delegate { this.pePhoto.Properties.NullText = "照片下载失败：" + ex.Message; });
            }
        }

        #endregion

        #region BackgroundWorkerRunWorkerCompleted

        /// <summary>
        /// Handler for the end of the worker; it leaves e.Error and e.Cancelled unread.
        /// </summary>
        private void BackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        #endregion

        #region ResizeImage

        /// <summary>
        /// 等比缩放
        /// </summary>
        /// <param name="image"></param>
        /// <param name="max_width"></param>
        /// <param name="max_height"></param>
        /// <returns></returns>
        public Image ResizeImage(Image image, int max_width, int max_height)
        {
            // Scales the image to fit a max_width by max_height box with its shape kept, then
            // draws it into a new bitmap; on failure it shows a message and returns null. Example:
            // 1200x800 has ratio 1.5, giving 300 by 200; 600x900 has ratio about 0.667, giving 200
            // by 300.
            int ow = 0, oh = 0;
            // An image smaller than the box on both sides keeps its size.
            if (image.Width < max_width && image.Height < max_height)
            {
                ow = image.Width;
                oh = image.Height;
            }
            else
            {
                double ratio = ((double)image.Width) / ((double)image.Height);
                // max_width / ratio <= max_width holds exactly when ratio >= 1, that is when the
                // width is at least the height, so the width is fitted; otherwise the height is.
                if (max_width / ratio <= max_width)
                {
                    ow = max_width;
                    oh = System.Convert.ToInt32(max_width / ratio);
                }
                else
                {
                    ow = System.Convert.ToInt32(max_height * ratio);
                    oh = max_height;
                }
            }

            Rectangle destRect = new Rectangle(0, 0, ow, oh);
            Bitmap bitmap = new Bitmap(ow, oh);
            try
            {
                // The bitmap gets the source's resolution, so its DPI matches the original.
                bitmap.SetResolution(image.HorizontalResolution, image.VerticalResolution);
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    // SourceCopy replaces pixels instead of blending them, and the other settings
                    // choose the high-quality paths for the bicubic downscale.
                    graphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                    graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                    graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                    using (ImageAttributes imageAttributes = new ImageAttributes())
                    {
                        // With TileFlipXY, interpolation at the edges samples mirrored pixels
                        // instead of empty ones, which avoids a faint dark border around the
                        // result.
                        imageAttributes.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);

                        graphics.DrawImage(image, destRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, imageAttributes);
                    }
                }
            }
            catch (Exception ex)
            {
                // The caller treats null as failure and stops the upload.
                FormPlugin.SetOrShowErrMsg("图片压缩失败：" + ex.Message);
                return null;
            }

            return bitmap;
        }

        #endregion

        #region 获得编码器
        /// <summary>
        /// 获得编码器
        /// </summary>
        /// <param name="format">图片格式</param>
        /// <returns>编码器</returns>
        private ImageCodecInfo GetEncoderInfo(System.Drawing.Imaging.ImageFormat format)
        {
            // Looks through the installed image decoders for one whose FormatID equals the
            // format's Guid and returns the first match, or null when none matches.
            ImageCodecInfo[] icis = ImageCodecInfo.GetImageDecoders();
            ImageCodecInfo ici = null;
            foreach (ImageCodecInfo codec in icis)
            {
                if (codec.FormatID == format.Guid)
                {
                    ici = codec;
                    break;
                }
            }
            return ici;
        }
        #endregion

        #region CreateNewEvent

        /// <summary>
        /// Opens the price rules dialog for a product loaded for editing. It passes in the batch
        /// quantity, unit, same-price choice and session time, and on OK reads those values back
        /// and reloads the supplier list and prices.
        /// </summary>
        private void CreateNewEvent(object sender, EventArgs e)
        {
            // isNew stays true for the whole session, so a product created in this dialog can't
            // open its price rules until it is opened again for editing.
            if (this.isNew)
            {
                FormPlugin.SetOrShowErrMsg("请先保存产品，再设置价格规则！");
                return;
            }

            FPriceTable fpt = new FPriceTable();
            fpt.Conn = this.Conn;
            fpt.isEditable = this.isEditable;
            fpt.i_ID = this.i_ID;
            fpt.systemdate = this.systemdate;
            fpt.tbInQty.EditValue = this.teStandardQty.EditValue;
            fpt.bteUnit._choosed_id = this.bteUnit._choosed_id;
            fpt.chIsPriceForAll.Checked = this.cbeIsSamePriceCheck.Checked;
            fpt.parent_form = this;
            if (fpt.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                IsDBChanged = true;
                // The supplier list is reloaded only when the price table reports supplier
                // changes.
                if (fpt.IsTaviurDBChanged)
                {
                    RefreshSupplierData();
                }

                // Reloads the prices of the current warehouse, which the price rules may have
                // changed.
                WarehouseChangedEvent(null, null);
                this.teStandardQty.EditValue = fpt.tbInQty.EditValue;
                this.bteUnit._choosed_id = fpt.bteUnit._choosed_id;
                this.cbeIsSamePriceCheck.Checked = fpt.chIsPriceForAll.Checked;
            }

            fpt.Dispose();

        }

        #endregion

        #region ManageManufactors
        /// <summary>
        /// 设置生产厂家
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ManageManufactors(object sender, ButtonPressedEventArgs e)
        {
            // The ellipsis button opens the manufacturer list and reloads the lookup when that
            // list changed; the delete button clears the choice.
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)
            {
                FManu fm = new FManu() { Conn = base.Conn, isEditable = this.isEditable };
                fm.ShowDialog();
                if (fm.IsDBChanged)
                {
                    FormPlugin.DBRes.Fill(ds, "SELECT id,name,notes FROM pro_manufactor ORDER BY name", "dt_manufactor");
                    this.cbeManufactor.Properties.DataSource = ds.Tables["dt_manufactor"];
                }

                fm.Dispose();
            }

            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)
            {
                cbeManufactor.EditValue = DBNull.Value;
            }
        }
        #endregion

        #region FindSupplier
        /// <summary>
        /// The ellipsis button opens the supplier list of the chosen warehouse with the current
        /// choice preselected, reloads the lookup when that list changed, and takes over the chosen
        /// id; the delete button clears the choice.
        /// </summary>
        private void FindSupplier(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)
            {
                if (FormPlugin.NULL.Contains(this.bteWarehouse.EditValue))
                {
                    FormPlugin.SetOrShowErrMsg("请先选择仓库！");
                    return;
                }

                FTaviur ftav = new FTaviur();
                ftav.Conn = base.Conn;
                ftav.warehouse_id = System.Convert.ToInt32(bteWarehouse.EditValue);
                ftav.isEditable = this.isEditable;
                if (!FormPlugin.NULL.Contains(this.cbeSupplier.EditValue))
                {
                    ftav.iChoosed_ID = System.Convert.ToInt32(this.cbeSupplier.EditValue);
                }
                ftav.ShowDialog();
                if (ftav.IsDBChanged)
                {
                    RefreshSupplierData();
                }

                // An id of -1 means nothing was chosen, so the current supplier stays.
                if (ftav.iChoosed_ID > -1)
                {
                    cbeSupplier.EditValue = ftav.iChoosed_ID;
                }

                ftav.Dispose();
            }

            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)
            {
                cbeSupplier.EditValue = DBNull.Value;
            }
        }

        #endregion

        #region QueryCodeEvent

        /// <summary>
        /// Fills the name and the first barcode from the row picked in the GS1 code list; it is
        /// turned off for saved products.
        /// </summary>
        private void QueryCodeEvent(object sender, EventArgs e)
        {
            FGS1CodeList fgl = new FGS1CodeList();
            fgl.Conn = base.Conn;
            if (fgl.ShowDialog() == DialogResult.OK)
            {
                DataRow dr = fgl.gvGrid.GetFocusedDataRow();
                tbeProductName.EditValue = dr["name"].ToString().Trim();
                gvInout.ActiveFilter.Clear();
                gvInout.SortInfo.Clear();
                // A new row is added only when the view is empty, so there is always a first table
                // row to write into.
                if (gvInout.RowCount <= 0)
                {
                    InsertInOutEvent(null, null);
                }
                // The barcode goes into the first row of the table, whichever row has the focus,
                // and replaces its value.
                ds.Tables[dt_inout].Rows[0]["barcode"] = dr["barcode"].ToString().Trim();
            }
            fgl.Dispose();
        }

        #endregion

        #region NoteChanged
        /// <summary>
        /// Shows the remaining count from the untrimmed length: 650 characters give 50, and 720
        /// give -20.
        /// </summary>
        private void NoteChanged(object sender, EventArgs e)
        {
            lb11rmtip.Text = string.Format("* 当前还可再输入【{0}】位字符 *", notes_max_lenth - teNotes.Text.Length);
        }

        #endregion

        #region 获取供应商最近的价格

        /// <summary>
        /// 获取供应商最近的价格
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SearchCostEvent(object sender, EventArgs e)
        {
            // Replaces the supplier price grid with the latest purchase prices for this warehouse;
            // it needs a saved product with a code.
            if (this.i_ID < 0 || tbeProductCode.Text.Trim() == string.Empty)
            {
                FormPlugin.SetOrShowErrMsg("请先保存产品！");
                return;
            }
            gcSupplierPrice.DataSource = null;
            // The grid is detached and the table removed, so the next fill creates it anew with
            // the procedure's columns.
            if (ds.Tables.IndexOf(this.dt_supplier) >= 0)
            {
                ds.Tables.Remove(this.dt_supplier);
            }

            FormPlugin.ShowLoading(RefreshSupplierPrice);

            gcSupplierPrice.DataSource = ds.Tables[dt_supplier];
        }
        #endregion

        #region 查询供应商最新的进价
        /// <summary>
        /// Calls pro_warehouse_get_last_detail with the code, the warehouse and the current time,
        /// filling the supplier price table.
        /// </summary>
        private void RefreshSupplierPrice()
        {
            FormPlugin.DBRes.AddParam(new SqlParameter("@product_code", SqlDbType.NVarChar, 200)).Value = this.tbeProductCode.Text.Trim();
            FormPlugin.DBRes.AddParam(new SqlParameter("@login_warehouse_id", SqlDbType.Int)).Value = this.bteWarehouse.EditValue;
            FormPlugin.DBRes.AddParam(new SqlParameter("@date", SqlDbType.DateTime)).Value = DateTime.Now;
            FormPlugin.DBRes.Fill(ds, "pro_warehouse_get_last_detail", dt_supplier, System.Data.CommandType.StoredProcedure);
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Disposes the designer's component container, which holds timer1, and then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region InitializeComponent

        /// <summary>
        /// Creates and lays out the controls. Among its event hookups, the Save button calls
        /// UpdateEvent, a warehouse change calls WarehouseChangedEvent, the barcode cell editor
        /// sends KeyDown and KeyPress to the digit mapping, timer1 ticks every 1000 ms, and the
        /// worker supports cancellation. btnCancel is the CancelButton with DialogResult Cancel,
        /// bteSuppliers starts with the value "-1", and the business controls start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Manage));
            this.pnlBottom = new DevExpress.XtraEditors.PanelControl();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnUpdate = new DevExpress.XtraEditors.SimpleButton();
            this.tbeProductName = new DevExpress.XtraEditors.TextEdit();
            this.label1 = new DevExpress.XtraEditors.LabelControl();
            this.label2 = new DevExpress.XtraEditors.LabelControl();
            this.label3 = new DevExpress.XtraEditors.LabelControl();
            this.label4 = new DevExpress.XtraEditors.LabelControl();
            this.bteCategory = new _btnEdit();
            this.bteUnit = new _btnEdit();
            this.label5 = new DevExpress.XtraEditors.LabelControl();
            this.gcInout = new DevExpress.XtraGrid.GridControl();
            this.gvInout = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnInsert = new DevExpress.XtraEditors.SimpleButton();
            this.btnDelete = new DevExpress.XtraEditors.SimpleButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbLowestSalePriceCheck = new DevExpress.XtraEditors.CheckEdit();
            this.tbeUnitPrice = new DevExpress.XtraEditors.CalcEdit();
            this.label76 = new DevExpress.XtraEditors.LabelControl();
            this.cbeSupplier = new DevExpress.XtraEditors.LookUpEdit();
            this.btnCreateNew = new DevExpress.XtraEditors.SimpleButton();
            this.label26 = new DevExpress.XtraEditors.LabelControl();
            this.tbLowestSalePrice = new DevExpress.XtraEditors.CalcEdit();
            this.cbePOSCanSalePriceNotInlimit = new DevExpress.XtraEditors.CheckEdit();
            this.bteSuppliers = new DevExpress.XtraEditors.ButtonEdit();
            this.cbeIsSamePriceCheck = new DevExpress.XtraEditors.CheckEdit();
            this.rbeIsPriceManaged = new System.Windows.Forms.RadioButton();
            this.label38 = new DevExpress.XtraEditors.LabelControl();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.bteWarehouse = new DevExpress.XtraEditors.LookUpEdit();
            this.rbtnOutWardHouse = new System.Windows.Forms.RadioButton();
            this.label15 = new DevExpress.XtraEditors.LabelControl();
            this.teStandardQty = new DevExpress.XtraEditors.CalcEdit();
            this.label11 = new DevExpress.XtraEditors.LabelControl();
            this.teCost = new DevExpress.XtraEditors.CalcEdit();
            this.label20 = new DevExpress.XtraEditors.LabelControl();
            this.label8 = new DevExpress.XtraEditors.LabelControl();
            this.tbeMinInPrice = new DevExpress.XtraEditors.CalcEdit();
            this.btnDelete2 = new DevExpress.XtraEditors.SimpleButton();
            this.btnInsert2 = new DevExpress.XtraEditors.SimpleButton();
            this.gcSupplierPrice = new DevExpress.XtraGrid.GridControl();
            this.gvSupplierPrice = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemDateEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.pePhoto = new DevExpress.XtraEditors.PictureEdit();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lb = new DevExpress.XtraEditors.LabelControl();
            this.btnPrevPhoto = new DevExpress.XtraEditors.SimpleButton();
            this.btnNextPhoto = new DevExpress.XtraEditors.SimpleButton();
            this.btnSelectPhoto = new DevExpress.XtraEditors.SimpleButton();
            this.btnInsertPhoto = new DevExpress.XtraEditors.SimpleButton();
            this.btnDeletePhoto = new DevExpress.XtraEditors.SimpleButton();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.lb11rmtip = new DevExpress.XtraEditors.LabelControl();
            this.lbln = new DevExpress.XtraEditors.LabelControl();
            this.teNotes = new DevExpress.XtraEditors.MemoEdit();
            this.xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnSupplierPriceRefresh = new DevExpress.XtraEditors.SimpleButton();
            this.xtraTabPage4 = new DevExpress.XtraTab.XtraTabPage();
            this.gcPhoto = new DevExpress.XtraGrid.GridControl();
            this.gvPhoto = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn7 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.label7 = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabPage5 = new DevExpress.XtraTab.XtraTabPage();
            this.label12 = new DevExpress.XtraEditors.LabelControl();
            this.tbStORReplenishmentQty = new DevExpress.XtraEditors.CalcEdit();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.cbeManufactor = new DevExpress.XtraEditors.LookUpEdit();
            this.label61 = new DevExpress.XtraEditors.LabelControl();
            this.btnQueryCode = new DevExpress.XtraEditors.SimpleButton();
            this.cbMinPriceManagerCheck = new DevExpress.XtraEditors.CheckEdit();
            this.cbpPhotoDisplay = new DevExpress.XtraEditors.CheckEdit();
            this.tbeProductDetail = new DevExpress.XtraEditors.TextEdit();
            this.label41 = new DevExpress.XtraEditors.LabelControl();
            this.cbIsSnProduct = new DevExpress.XtraEditors.CheckEdit();
            this.tbeProductCode = new DevExpress.XtraEditors.TextEdit();
            this.cbeIsSamePriceUsed = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBottom)).BeginInit();
            this.pnlBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbeProductName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bteCategory.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bteUnit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcInout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvInout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit3)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbLowestSalePriceCheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbeUnitPrice.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeSupplier.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbLowestSalePrice.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbePOSCanSalePriceNotInlimit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bteSuppliers.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeIsSamePriceCheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bteWarehouse.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teStandardQty.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teCost.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbeMinInPrice.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcSupplierPrice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSupplierPrice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pePhoto.Properties)).BeginInit();
            this.panel2.SuspendLayout();
            this.xtraTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teNotes.Properties)).BeginInit();
            this.xtraTabPage3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.xtraTabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcPhoto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvPhoto)).BeginInit();
            this.xtraTabPage5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbStORReplenishmentQty.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeManufactor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbMinPriceManagerCheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbpPhotoDisplay.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbeProductDetail.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbIsSnProduct.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbeProductCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeIsSamePriceUsed.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnCancel);
            this.pnlBottom.Controls.Add(this.btnUpdate);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 492);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(779, 46);
            this.pnlBottom.TabIndex = 10;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(678, 11);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(91, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "关闭";
            // 
            // btnUpdate
            // 
            this.btnUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUpdate.Location = new System.Drawing.Point(581, 11);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(91, 23);
            this.btnUpdate.TabIndex = 0;
            this.btnUpdate.Text = "保存";
            this.btnUpdate.Click += new System.EventHandler(this.UpdateEvent);
            // 
            // tbeProductName
            // 
            this.tbeProductName.Location = new System.Drawing.Point(148, 12);
            this.tbeProductName.Name = "tbeProductName";
            this.tbeProductName.Size = new System.Drawing.Size(198, 20);
            this.tbeProductName.TabIndex = 0;
            this.tbeProductName.ToolTip = "可输入中文、英文或数字";
            // 
            // label1
            // 
            this.label1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(108, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(34, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "名称：";
            // 
            // label2
            // 
            this.label2.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(51, 37);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(91, 13);
            this.label2.TabIndex = 15;
            this.label2.Text = "单位：";
            // 
            // label3
            // 
            this.label3.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(81, 59);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(61, 13);
            this.label3.TabIndex = 17;
            this.label3.Text = "类别：";
            // 
            // label4
            // 
            this.label4.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(402, 10);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(80, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "条码：";
            // 
            // bteCategory
            // 
            this.bteCategory._choosed_id = -1;
            this.bteCategory._moduleName = string.Empty;
            this.bteCategory._sSQL = string.Empty;
            this.bteCategory._sViewValue = string.Empty;
            this.bteCategory._user_id = -1;
            this.bteCategory.IsForBarcode = false;
            this.bteCategory.Location = new System.Drawing.Point(148, 56);
            this.bteCategory.Name = "bteCategory";
            this.bteCategory.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.bteCategory.Properties.NullText = string.Empty;
            this.bteCategory.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this.bteCategory.Properties.ShowHeader = false;
            this.bteCategory.Size = new System.Drawing.Size(198, 20);
            this.bteCategory.TabIndex = 2;
            // 
            // bteUnit
            // 
            this.bteUnit._choosed_id = -1;
            this.bteUnit._moduleName = string.Empty;
            this.bteUnit._sSQL = string.Empty;
            this.bteUnit._sViewValue = string.Empty;
            this.bteUnit._user_id = -1;
            this.bteUnit.IsForBarcode = false;
            this.bteUnit.Location = new System.Drawing.Point(148, 34);
            this.bteUnit.Name = "bteUnit";
            this.bteUnit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.bteUnit.Properties.NullText = string.Empty;
            this.bteUnit.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this.bteUnit.Properties.ShowHeader = false;
            this.bteUnit.Size = new System.Drawing.Size(198, 20);
            this.bteUnit.TabIndex = 1;
            // 
            // label5
            // 
            this.label5.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.label5.Location = new System.Drawing.Point(56, 81);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(86, 13);
            this.label5.TabIndex = 50;
            this.label5.Text = "编码：";
            // 
            // gcInout
            // 
            this.gcInout.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gcInout.Location = new System.Drawing.Point(402, 29);
            this.gcInout.MainView = this.gvInout;
            this.gcInout.Name = "gcInout";
            this.gcInout.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit3});
            this.gcInout.Size = new System.Drawing.Size(367, 172);
            this.gcInout.TabIndex = 10;
            this.gcInout.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvInout});
            // 
            // gvInout
            // 
            this.gvInout.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn5});
            this.gvInout.GridControl = this.gcInout;
            this.gvInout.Name = "gvInout";
            this.gvInout.OptionsView.ColumnAutoWidth = false;
            this.gvInout.OptionsView.ShowFooter = true;
            this.gvInout.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn1
            // 
            this.gridColumn1.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn1.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.gridColumn1.Caption = "条码";
            this.gridColumn1.ColumnEdit = this.repositoryItemTextEdit3;
            this.gridColumn1.FieldName = "barcode";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Count, "barcode", "共{0}条")});
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 0;
            this.gridColumn1.Width = 200;
            // 
            // repositoryItemTextEdit3
            // 
            this.repositoryItemTextEdit3.AutoHeight = false;
            this.repositoryItemTextEdit3.Name = "repositoryItemTextEdit3";
            this.repositoryItemTextEdit3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDownEvent);
            this.repositoryItemTextEdit3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPressEvent);
            // 
            // gridColumn5
            // 
            this.gridColumn5.AppearanceCell.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gridColumn5.AppearanceCell.Options.UseBackColor = true;
            this.gridColumn5.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn5.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn5.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.gridColumn5.Caption = "录入时间";
            this.gridColumn5.DisplayFormat.FormatString = "yyyy-MM-dd";
            this.gridColumn5.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.gridColumn5.FieldName = "create_date";
            this.gridColumn5.Name = "gridColumn5";
            this.gridColumn5.OptionsColumn.AllowEdit = false;
            this.gridColumn5.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn5.Visible = true;
            this.gridColumn5.VisibleIndex = 1;
            this.gridColumn5.Width = 120;
            // 
            // btnInsert
            // 
            this.btnInsert.Location = new System.Drawing.Point(402, 204);
            this.btnInsert.Name = "btnInsert";
            this.btnInsert.Size = new System.Drawing.Size(24, 23);
            this.btnInsert.TabIndex = 56;
            this.btnInsert.Text = "+";
            this.btnInsert.Click += new System.EventHandler(this.InsertInOutEvent);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(429, 204);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(24, 23);
            this.btnDelete.TabIndex = 57;
            this.btnDelete.Text = "-";
            this.btnDelete.Click += new System.EventHandler(this.DeleteDInOutEvent);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbLowestSalePriceCheck);
            this.groupBox1.Controls.Add(this.tbeUnitPrice);
            this.groupBox1.Controls.Add(this.label76);
            this.groupBox1.Controls.Add(this.cbeSupplier);
            this.groupBox1.Controls.Add(this.btnCreateNew);
            this.groupBox1.Controls.Add(this.label26);
            this.groupBox1.Controls.Add(this.tbLowestSalePrice);
            this.groupBox1.Controls.Add(this.cbePOSCanSalePriceNotInlimit);
            this.groupBox1.Controls.Add(this.bteSuppliers);
            this.groupBox1.Controls.Add(this.cbeIsSamePriceCheck);
            this.groupBox1.Controls.Add(this.rbeIsPriceManaged);
            this.groupBox1.Controls.Add(this.label38);
            this.groupBox1.Controls.Add(this.btnOk);
            this.groupBox1.Controls.Add(this.bteWarehouse);
            this.groupBox1.Controls.Add(this.rbtnOutWardHouse);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this.teStandardQty);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.teCost);
            this.groupBox1.Controls.Add(this.label20);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.tbeMinInPrice);
            this.groupBox1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupBox1.Location = new System.Drawing.Point(12, 101);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(379, 266);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "库存 / 成本";
            // 
            // cbLowestSalePriceCheck
            // 
            this.cbLowestSalePriceCheck.EditValue = true;
            this.cbLowestSalePriceCheck.Location = new System.Drawing.Point(137, 242);
            this.cbLowestSalePriceCheck.Name = "cbLowestSalePriceCheck";
            this.cbLowestSalePriceCheck.Properties.Appearance.Options.UseTextOptions = true;
            this.cbLowestSalePriceCheck.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.cbLowestSalePriceCheck.Properties.Caption = "是否启用最低售价管理";
            this.cbLowestSalePriceCheck.Size = new System.Drawing.Size(236, 19);
            this.cbLowestSalePriceCheck.TabIndex = 80;
            // 
            // tbeUnitPrice
            // 
            this.tbeUnitPrice.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbeUnitPrice.Location = new System.Drawing.Point(256, 70);
            this.tbeUnitPrice.Name = "tbeUnitPrice";
            this.tbeUnitPrice.Properties.DisplayFormat.FormatString = "N4";
            this.tbeUnitPrice.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tbeUnitPrice.Properties.EditFormat.FormatString = "N4";
            this.tbeUnitPrice.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tbeUnitPrice.Properties.Mask.EditMask = "N4";
            this.tbeUnitPrice.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.tbeUnitPrice.Properties.NullText = "0";
            this.tbeUnitPrice.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tbeUnitPrice.Size = new System.Drawing.Size(78, 20);
            this.tbeUnitPrice.TabIndex = 78;
            this.tbeUnitPrice.ToolTip = "自动由售价和折率计算得出。";
            // 
            // label76
            // 
            this.label76.Location = new System.Drawing.Point(88, 223);
            this.label76.Name = "label76";
            this.label76.Size = new System.Drawing.Size(43, 13);
            this.label76.TabIndex = 76;
            this.label76.Text = "供应商：";
            // 
            // cbeSupplier
            // 
            this.cbeSupplier.Location = new System.Drawing.Point(137, 220);
            this.cbeSupplier.Name = "cbeSupplier";
            this.cbeSupplier.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.cbeSupplier.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("supplier_name", 200, "供应商"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("notes", 150, "备注")});
            this.cbeSupplier.Properties.DisplayMember = "supplier_name";
            this.cbeSupplier.Properties.NullText = string.Empty;
            this.cbeSupplier.Properties.PopupWidth = 350;
            this.cbeSupplier.Properties.ValueMember = "id";
            this.cbeSupplier.Size = new System.Drawing.Size(198, 20);
            this.cbeSupplier.TabIndex = 75;
            this.cbeSupplier.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.FindSupplier);
            // 
            // btnCreateNew
            // 
            this.btnCreateNew.Location = new System.Drawing.Point(246, 18);
            this.btnCreateNew.Name = "btnCreateNew";
            this.btnCreateNew.Size = new System.Drawing.Size(115, 23);
            this.btnCreateNew.TabIndex = 74;
            this.btnCreateNew.Text = "从价格规则生成";
            this.btnCreateNew.Click += new System.EventHandler(this.CreateNewEvent);
            // 
            // label26
            // 
            this.label26.Location = new System.Drawing.Point(11, 180);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(119, 13);
            this.label26.TabIndex = 73;
            this.label26.Text = "最低售价：";
            // 
            // tbLowestSalePrice
            // 
            this.tbLowestSalePrice.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbLowestSalePrice.Location = new System.Drawing.Point(136, 177);
            this.tbLowestSalePrice.Name = "tbLowestSalePrice";
            this.tbLowestSalePrice.Properties.DisplayFormat.FormatString = "N2";
            this.tbLowestSalePrice.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tbLowestSalePrice.Properties.EditFormat.FormatString = "N2";
            this.tbLowestSalePrice.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tbLowestSalePrice.Properties.Mask.EditMask = "N2";
            this.tbLowestSalePrice.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.tbLowestSalePrice.Properties.NullText = "0";
            this.tbLowestSalePrice.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tbLowestSalePrice.Size = new System.Drawing.Size(65, 20);
            this.tbLowestSalePrice.TabIndex = 8;
            // 
            // cbePOSCanSalePriceNotInlimit
            // 
            this.cbePOSCanSalePriceNotInlimit.Location = new System.Drawing.Point(136, 199);
            this.cbePOSCanSalePriceNotInlimit.Name = "cbePOSCanSalePriceNotInlimit";
            this.cbePOSCanSalePriceNotInlimit.Properties.Caption = "POS可灵活变价(低于最低售价也可以销售)";
            this.cbePOSCanSalePriceNotInlimit.Size = new System.Drawing.Size(241, 19);
            this.cbePOSCanSalePriceNotInlimit.TabIndex = 70;
            // 
            // bteSuppliers
            // 
            this.bteSuppliers.EditValue = "-1";
            this.bteSuppliers.Location = new System.Drawing.Point(136, 70);
            this.bteSuppliers.Name = "bteSuppliers";
            this.bteSuppliers.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.bteSuppliers.Properties.Appearance.Options.UseFont = true;
            this.bteSuppliers.Properties.Appearance.Options.UseTextOptions = true;
            this.bteSuppliers.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.bteSuppliers.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.bteSuppliers.Properties.DisplayFormat.FormatString = "N4";
            this.bteSuppliers.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.bteSuppliers.Properties.EditFormat.FormatString = "N4";
            this.bteSuppliers.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.bteSuppliers.Properties.Mask.EditMask = "N4";
            this.bteSuppliers.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.bteSuppliers.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.bteSuppliers.Properties.NullValuePrompt = "没有供应商";
            this.bteSuppliers.Size = new System.Drawing.Size(117, 20);
            this.bteSuppliers.TabIndex = 0;
            this.bteSuppliers.ToolTip = "点击按钮查看历史价格";
            this.bteSuppliers.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.ViewPriceHistoryEvent);
            // 
            // cbeIsSamePriceCheck
            // 
            this.cbeIsSamePriceCheck.Location = new System.Drawing.Point(118, 20);
            this.cbeIsSamePriceCheck.Name = "cbeIsSamePriceCheck";
            this.cbeIsSamePriceCheck.Properties.Caption = "价格变动后库存里的成本同步变动";
            this.cbeIsSamePriceCheck.Size = new System.Drawing.Size(122, 19);
            this.cbeIsSamePriceCheck.TabIndex = 48;
            this.cbeIsSamePriceCheck.ToolTip = "价格变动后，库存里的成本价将自动同步。";
            this.cbeIsSamePriceCheck.CheckedChanged += new System.EventHandler(this.cbeIsSamePriceCheck_CheckedChanged);
            // 
            // rbeIsPriceManaged
            // 
            this.rbeIsPriceManaged.AutoSize = true;
            this.rbeIsPriceManaged.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.rbeIsPriceManaged.Location = new System.Drawing.Point(136, 93);
            this.rbeIsPriceManaged.Name = "rbeIsPriceManaged";
            this.rbeIsPriceManaged.Size = new System.Drawing.Size(151, 17);
            this.rbeIsPriceManaged.TabIndex = 2;
            this.rbeIsPriceManaged.TabStop = true;
            this.rbeIsPriceManaged.Text = "由价格管理统一定价";
            this.rbeIsPriceManaged.UseVisualStyleBackColor = true;
            // 
            // label38
            // 
            this.label38.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.label38.Location = new System.Drawing.Point(40, 51);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(90, 13);
            this.label38.TabIndex = 44;
            this.label38.Text = "所属仓库：";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(310, 93);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(24, 36);
            this.btnOk.TabIndex = 69;
            this.btnOk.Text = "?";
            this.btnOk.Click += new System.EventHandler(this.TipEvent);
            // 
            // bteWarehouse
            // 
            this.bteWarehouse.Location = new System.Drawing.Point(136, 48);
            this.bteWarehouse.Name = "bteWarehouse";
            this.bteWarehouse.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.bteWarehouse.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("name", "仓库")});
            this.bteWarehouse.Properties.DisplayMember = "name";
            this.bteWarehouse.Properties.NullText = string.Empty;
            this.bteWarehouse.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this.bteWarehouse.Properties.ValueMember = "id";
            this.bteWarehouse.Size = new System.Drawing.Size(198, 20);
            this.bteWarehouse.TabIndex = 1;
            this.bteWarehouse.EditValueChanged += new System.EventHandler(this.WarehouseChangedEvent);
            // 
            // rbtnOutWardHouse
            // 
            this.rbtnOutWardHouse.AutoSize = true;
            this.rbtnOutWardHouse.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.rbtnOutWardHouse.Location = new System.Drawing.Point(136, 112);
            this.rbtnOutWardHouse.Name = "rbtnOutWardHouse";
            this.rbtnOutWardHouse.Size = new System.Drawing.Size(136, 17);
            this.rbtnOutWardHouse.TabIndex = 3;
            this.rbtnOutWardHouse.TabStop = true;
            this.rbtnOutWardHouse.Text = "由仓库自行定价";
            this.rbtnOutWardHouse.UseVisualStyleBackColor = true;
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(22, 136);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(108, 13);
            this.label15.TabIndex = 65;
            this.label15.Text = "每批次生产（入库）数量：";
            // 
            // teStandardQty
            // 
            this.teStandardQty.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.teStandardQty.Location = new System.Drawing.Point(136, 133);
            this.teStandardQty.Name = "teStandardQty";
            this.teStandardQty.Properties.DisplayFormat.FormatString = "N2";
            this.teStandardQty.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.teStandardQty.Properties.EditFormat.FormatString = "N2";
            this.teStandardQty.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.teStandardQty.Properties.Mask.EditMask = "N2";
            this.teStandardQty.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.teStandardQty.Properties.NullText = "0";
            this.teStandardQty.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.teStandardQty.Size = new System.Drawing.Size(65, 20);
            this.teStandardQty.TabIndex = 4;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(36, 73);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(94, 13);
            this.label11.TabIndex = 40;
            this.label11.Text = "成本价：";
            // 
            // teCost
            // 
            this.teCost.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.teCost.Location = new System.Drawing.Point(267, 155);
            this.teCost.Name = "teCost";
            this.teCost.Properties.DisplayFormat.FormatString = "N4";
            this.teCost.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.teCost.Properties.EditFormat.FormatString = "N4";
            this.teCost.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.teCost.Properties.Mask.EditMask = "N4";
            this.teCost.Properties.NullText = "0";
            this.teCost.Properties.ReadOnly = true;
            this.teCost.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.teCost.Size = new System.Drawing.Size(67, 20);
            this.teCost.TabIndex = 6;
            this.teCost.TabStop = false;
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(207, 158);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(54, 13);
            this.label20.TabIndex = 9;
            this.label20.Text = "当前成本：";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(61, 158);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(69, 13);
            this.label8.TabIndex = 47;
            this.label8.Text = "最低进价：";
            // 
            // tbeMinInPrice
            // 
            this.tbeMinInPrice.Location = new System.Drawing.Point(136, 155);
            this.tbeMinInPrice.Name = "tbeMinInPrice";
            this.tbeMinInPrice.Properties.DisplayFormat.FormatString = "N4";
            this.tbeMinInPrice.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tbeMinInPrice.Properties.EditFormat.FormatString = "N4";
            this.tbeMinInPrice.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tbeMinInPrice.Properties.Mask.EditMask = "N4";
            this.tbeMinInPrice.Properties.NullText = "没有供应商";
            this.tbeMinInPrice.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tbeMinInPrice.Size = new System.Drawing.Size(65, 20);
            this.tbeMinInPrice.TabIndex = 5;
            // 
            // btnDelete2
            // 
            this.btnDelete2.Location = new System.Drawing.Point(153, 6);
            this.btnDelete2.Name = "btnDelete2";
            this.btnDelete2.Size = new System.Drawing.Size(24, 23);
            this.btnDelete2.TabIndex = 69;
            this.btnDelete2.Text = "-";
            this.btnDelete2.Click += new System.EventHandler(this.DeleteSupplierEvent);
            // 
            // btnInsert2
            // 
            this.btnInsert2.Location = new System.Drawing.Point(126, 6);
            this.btnInsert2.Name = "btnInsert2";
            this.btnInsert2.Size = new System.Drawing.Size(24, 23);
            this.btnInsert2.TabIndex = 68;
            this.btnInsert2.Text = "+";
            this.btnInsert2.Click += new System.EventHandler(this.InsertSupplierEvent);
            // 
            // gcSupplierPrice
            // 
            this.gcSupplierPrice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcSupplierPrice.Location = new System.Drawing.Point(0, 0);
            this.gcSupplierPrice.MainView = this.gvSupplierPrice;
            this.gcSupplierPrice.Name = "gcSupplierPrice";
            this.gcSupplierPrice.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit1,
            this.repositoryItemDateEdit1});
            this.gcSupplierPrice.Size = new System.Drawing.Size(366, 181);
            this.gcSupplierPrice.TabIndex = 67;
            this.gcSupplierPrice.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvSupplierPrice});
            // 
            // gvSupplierPrice
            // 
            this.gvSupplierPrice.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn2,
            this.gridColumn3,
            this.gridColumn4});
            this.gvSupplierPrice.GridControl = this.gcSupplierPrice;
            this.gvSupplierPrice.Name = "gvSupplierPrice";
            this.gvSupplierPrice.OptionsView.ColumnAutoWidth = false;
            this.gvSupplierPrice.OptionsView.ShowFooter = true;
            this.gvSupplierPrice.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn2
            // 
            this.gridColumn2.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn2.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn2.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.gridColumn2.Caption = "联系人";
            this.gridColumn2.ColumnEdit = this.repositoryItemTextEdit1;
            this.gridColumn2.FieldName = "comp_preson";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Count, "barcode", "共{0}条")});
            this.gridColumn2.Visible = true;
            this.gridColumn2.VisibleIndex = 0;
            this.gridColumn2.Width = 130;
            // 
            // repositoryItemTextEdit1
            // 
            this.repositoryItemTextEdit1.AutoHeight = false;
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // gridColumn3
            // 
            this.gridColumn3.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn3.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn3.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.gridColumn3.Caption = "价格";
            this.gridColumn3.DisplayFormat.FormatString = "N2";
            this.gridColumn3.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumn3.FieldName = "price";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.Visible = true;
            this.gridColumn3.VisibleIndex = 1;
            this.gridColumn3.Width = 85;
            // 
            // gridColumn4
            // 
            this.gridColumn4.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn4.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn4.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.gridColumn4.Caption = "日期";
            this.gridColumn4.ColumnEdit = this.repositoryItemDateEdit1;
            this.gridColumn4.DisplayFormat.FormatString = "yyyy-MM-dd HH:mm";
            this.gridColumn4.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.gridColumn4.FieldName = "date";
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.Visible = true;
            this.gridColumn4.VisibleIndex = 2;
            this.gridColumn4.Width = 110;
            // 
            // repositoryItemDateEdit1
            // 
            this.repositoryItemDateEdit1.AutoHeight = false;
            this.repositoryItemDateEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemDateEdit1.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemDateEdit1.DisplayFormat.FormatString = "yyyy-MM-dd HH:mm";
            this.repositoryItemDateEdit1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.repositoryItemDateEdit1.EditFormat.FormatString = "yyyy-MM-dd HH:mm";
            this.repositoryItemDateEdit1.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.repositoryItemDateEdit1.Mask.EditMask = "\\d{4}-\\d{2}-\\d{2} \\d{2}:\\d{2}";
            this.repositoryItemDateEdit1.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.repositoryItemDateEdit1.Name = "repositoryItemDateEdit1";
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.AppearancePage.Header.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.xtraTabControl1.AppearancePage.Header.Options.UseFont = true;
            this.xtraTabControl1.Location = new System.Drawing.Point(402, 233);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl1.Size = new System.Drawing.Size(372, 244);
            this.xtraTabControl1.TabIndex = 70;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2,
            this.xtraTabPage3,
            this.xtraTabPage4,
            this.xtraTabPage5});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.pePhoto);
            this.xtraTabPage1.Controls.Add(this.panel2);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(366, 216);
            this.xtraTabPage1.Text = "照片";
            // 
            // pePhoto
            // 
            this.pePhoto.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pePhoto.Location = new System.Drawing.Point(0, 0);
            this.pePhoto.Name = "pePhoto";
            this.pePhoto.Properties.NullText = "...";
            this.pePhoto.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.pePhoto.Size = new System.Drawing.Size(302, 216);
            this.pePhoto.TabIndex = 72;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lb);
            this.panel2.Controls.Add(this.btnPrevPhoto);
            this.panel2.Controls.Add(this.btnNextPhoto);
            this.panel2.Controls.Add(this.btnSelectPhoto);
            this.panel2.Controls.Add(this.btnInsertPhoto);
            this.panel2.Controls.Add(this.btnDeletePhoto);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(302, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(64, 216);
            this.panel2.TabIndex = 71;
            // 
            // lb
            // 
            this.lb.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lb.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lb.Location = new System.Drawing.Point(6, 125);
            this.lb.Name = "lb";
            this.lb.Size = new System.Drawing.Size(51, 13);
            this.lb.TabIndex = 73;
            this.lb.Text = "0 / 0";
            // 
            // btnPrevPhoto
            // 
            this.btnPrevPhoto.Location = new System.Drawing.Point(6, 96);
            this.btnPrevPhoto.Name = "btnPrevPhoto";
            this.btnPrevPhoto.Size = new System.Drawing.Size(24, 23);
            this.btnPrevPhoto.TabIndex = 71;
            this.btnPrevPhoto.Text = "<";
            this.btnPrevPhoto.ToolTip = "上一张";
            this.btnPrevPhoto.Click += new System.EventHandler(this.PrevPhotoEvent);
            // 
            // btnNextPhoto
            // 
            this.btnNextPhoto.Location = new System.Drawing.Point(33, 96);
            this.btnNextPhoto.Name = "btnNextPhoto";
            this.btnNextPhoto.Size = new System.Drawing.Size(24, 23);
            this.btnNextPhoto.TabIndex = 72;
            this.btnNextPhoto.Text = ">";
            this.btnNextPhoto.ToolTip = "下一张";
            this.btnNextPhoto.Click += new System.EventHandler(this.NextPhotoEvent);
            // 
            // btnSelectPhoto
            // 
            this.btnSelectPhoto.Image = ((System.Drawing.Image)(resources.GetObject("btnSelectPhoto.Image")));
            this.btnSelectPhoto.Location = new System.Drawing.Point(6, 5);
            this.btnSelectPhoto.Name = "btnSelectPhoto";
            this.btnSelectPhoto.Size = new System.Drawing.Size(24, 23);
            this.btnSelectPhoto.TabIndex = 70;
            this.btnSelectPhoto.ToolTip = "查看大图";
            this.btnSelectPhoto.Click += new System.EventHandler(this.ViewPhotoEvent);
            // 
            // btnInsertPhoto
            // 
            this.btnInsertPhoto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnInsertPhoto.Location = new System.Drawing.Point(6, 187);
            this.btnInsertPhoto.Name = "btnInsertPhoto";
            this.btnInsertPhoto.Size = new System.Drawing.Size(24, 23);
            this.btnInsertPhoto.TabIndex = 68;
            this.btnInsertPhoto.Text = "+";
            this.btnInsertPhoto.ToolTip = "添加照片";
            this.btnInsertPhoto.Click += new System.EventHandler(this.AddPhotoEvent);
            // 
            // btnDeletePhoto
            // 
            this.btnDeletePhoto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDeletePhoto.Location = new System.Drawing.Point(33, 187);
            this.btnDeletePhoto.Name = "btnDeletePhoto";
            this.btnDeletePhoto.Size = new System.Drawing.Size(24, 23);
            this.btnDeletePhoto.TabIndex = 69;
            this.btnDeletePhoto.Text = "-";
            this.btnDeletePhoto.ToolTip = "删除照片";
            this.btnDeletePhoto.Click += new System.EventHandler(this.DeletePhotoEvent);
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.lb11rmtip);
            this.xtraTabPage2.Controls.Add(this.lbln);
            this.xtraTabPage2.Controls.Add(this.teNotes);
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(366, 216);
            this.xtraTabPage2.Text = "备注";
            // 
            // lb11rmtip
            // 
            this.lb11rmtip.Location = new System.Drawing.Point(271, 7);
            this.lb11rmtip.Name = "lb11rmtip";
            this.lb11rmtip.Size = new System.Drawing.Size(35, 13);
            this.lb11rmtip.TabIndex = 83;
            this.lb11rmtip.Text = "*";
            // 
            // lbln
            // 
            this.lbln.Location = new System.Drawing.Point(6, 7);
            this.lbln.Name = "lbln";
            this.lbln.Size = new System.Drawing.Size(259, 13);
            this.lbln.TabIndex = 79;
            this.lbln.Text = "备注：";
            // 
            // teNotes
            // 
            this.teNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.teNotes.Location = new System.Drawing.Point(3, 25);
            this.teNotes.Name = "teNotes";
            this.teNotes.Size = new System.Drawing.Size(360, 188);
            this.teNotes.TabIndex = 64;
            this.teNotes.EditValueChanged += new System.EventHandler(this.NoteChanged);
            // 
            // xtraTabPage3
            // 
            this.xtraTabPage3.Controls.Add(this.gcSupplierPrice);
            this.xtraTabPage3.Controls.Add(this.panel1);
            this.xtraTabPage3.Name = "xtraTabPage3";
            this.xtraTabPage3.Size = new System.Drawing.Size(366, 216);
            this.xtraTabPage3.Text = "供应商价格";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnSupplierPriceRefresh);
            this.panel1.Controls.Add(this.btnInsert2);
            this.panel1.Controls.Add(this.btnDelete2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 181);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(366, 35);
            this.panel1.TabIndex = 70;
            // 
            // btnSupplierPriceRefresh
            // 
            this.btnSupplierPriceRefresh.Location = new System.Drawing.Point(6, 6);
            this.btnSupplierPriceRefresh.Name = "btnSupplierPriceRefresh";
            this.btnSupplierPriceRefresh.Size = new System.Drawing.Size(117, 23);
            this.btnSupplierPriceRefresh.TabIndex = 70;
            this.btnSupplierPriceRefresh.Text = "查询最新进价";
            this.btnSupplierPriceRefresh.Click += new System.EventHandler(this.SearchCostEvent);
            // 
            // xtraTabPage4
            // 
            this.xtraTabPage4.Controls.Add(this.gcPhoto);
            this.xtraTabPage4.Name = "xtraTabPage4";
            this.xtraTabPage4.Size = new System.Drawing.Size(366, 216);
            this.xtraTabPage4.Text = "照片说明";
            // 
            // gcPhoto
            // 
            this.gcPhoto.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcPhoto.Location = new System.Drawing.Point(0, 0);
            this.gcPhoto.MainView = this.gvPhoto;
            this.gcPhoto.Name = "gcPhoto";
            this.gcPhoto.Size = new System.Drawing.Size(366, 147);
            this.gcPhoto.TabIndex = 72;
            this.gcPhoto.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvPhoto});
            // 
            // gvPhoto
            // 
            this.gvPhoto.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn6,
            this.gridColumn7});
            this.gvPhoto.GridControl = this.gcPhoto;
            this.gvPhoto.Name = "gvPhoto";
            this.gvPhoto.OptionsView.ColumnAutoWidth = false;
            this.gvPhoto.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn6
            // 
            this.gridColumn6.AppearanceCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.gridColumn6.AppearanceCell.Options.UseBackColor = true;
            this.gridColumn6.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn6.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn6.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.gridColumn6.Caption = "名称";
            this.gridColumn6.FieldName = "name";
            this.gridColumn6.Name = "gridColumn6";
            this.gridColumn6.OptionsColumn.AllowEdit = false;
            this.gridColumn6.OptionsColumn.AllowMove = false;
            this.gridColumn6.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn6.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Count, "barcode", "共{0}条")});
            this.gridColumn6.Visible = true;
            this.gridColumn6.VisibleIndex = 0;
            this.gridColumn6.Width = 130;
            // 
            // gridColumn7
            // 
            this.gridColumn7.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn7.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn7.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.gridColumn7.Caption = "说明";
            this.gridColumn7.FieldName = "detail";
            this.gridColumn7.Name = "gridColumn7";
            this.gridColumn7.OptionsColumn.AllowMove = false;
            this.gridColumn7.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn7.Visible = true;
            this.gridColumn7.VisibleIndex = 1;
            this.gridColumn7.Width = 195;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(26, 27);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(155, 13);
            this.label7.TabIndex = 77;
            this.label7.Text = "业务设置";
            // 
            // xtraTabPage5
            // 
            this.xtraTabPage5.Controls.Add(this.label12);
            this.xtraTabPage5.Controls.Add(this.tbStORReplenishmentQty);
            this.xtraTabPage5.Name = "xtraTabPage5";
            this.xtraTabPage5.Size = new System.Drawing.Size(366, 216);
            this.xtraTabPage5.Text = "业务";
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(15, 95);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(196, 13);
            this.label12.TabIndex = 80;
            this.label12.Text = "补货数量：";
            this.label12.Visible = false;
            // 
            // tbStORReplenishmentQty
            // 
            this.tbStORReplenishmentQty.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbStORReplenishmentQty.Location = new System.Drawing.Point(217, 92);
            this.tbStORReplenishmentQty.Name = "tbStORReplenishmentQty";
            this.tbStORReplenishmentQty.Properties.DisplayFormat.FormatString = "N2";
            this.tbStORReplenishmentQty.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tbStORReplenishmentQty.Properties.EditFormat.FormatString = "N2";
            this.tbStORReplenishmentQty.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tbStORReplenishmentQty.Properties.Mask.EditMask = "N2";
            this.tbStORReplenishmentQty.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.tbStORReplenishmentQty.Properties.NullText = "0";
            this.tbStORReplenishmentQty.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tbStORReplenishmentQty.Size = new System.Drawing.Size(78, 20);
            this.tbStORReplenishmentQty.TabIndex = 79;
            this.tbStORReplenishmentQty.ToolTip = "自动由售价和折率计算得出。";
            this.tbStORReplenishmentQty.Visible = false;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BackgroundWorkerDoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BackgroundWorkerRunWorkerCompleted);
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.TimerTickEvent);
            // 
            // cbeManufactor
            // 
            this.cbeManufactor.Location = new System.Drawing.Point(149, 373);
            this.cbeManufactor.Name = "cbeManufactor";
            this.cbeManufactor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.cbeManufactor.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("name", 150, "名称"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("notes", 150, "备注")});
            this.cbeManufactor.Properties.DisplayMember = "name";
            this.cbeManufactor.Properties.NullText = string.Empty;
            this.cbeManufactor.Properties.PopupWidth = 300;
            this.cbeManufactor.Properties.ValueMember = "id";
            this.cbeManufactor.Size = new System.Drawing.Size(198, 20);
            this.cbeManufactor.TabIndex = 7;
            this.cbeManufactor.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.ManageManufactors);
            // 
            // label61
            // 
            this.label61.Location = new System.Drawing.Point(72, 376);
            this.label61.Name = "label61";
            this.label61.Size = new System.Drawing.Size(71, 13);
            this.label61.TabIndex = 73;
            this.label61.Text = "生产厂家：";
            // 
            // btnQueryCode
            // 
            this.btnQueryCode.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.btnQueryCode.Location = new System.Drawing.Point(348, 11);
            this.btnQueryCode.Name = "btnQueryCode";
            this.btnQueryCode.Size = new System.Drawing.Size(23, 21);
            this.btnQueryCode.TabIndex = 74;
            this.btnQueryCode.Text = "...";
            this.btnQueryCode.ToolTip = "从GS1编码列表选择";
            this.btnQueryCode.Click += new System.EventHandler(this.QueryCodeEvent);
            // 
            // cbMinPriceManagerCheck
            // 
            this.cbMinPriceManagerCheck.Location = new System.Drawing.Point(24, 417);
            this.cbMinPriceManagerCheck.Name = "cbMinPriceManagerCheck";
            this.cbMinPriceManagerCheck.Properties.Appearance.Options.UseTextOptions = true;
            this.cbMinPriceManagerCheck.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.cbMinPriceManagerCheck.Properties.Caption = "如果低于这里设置的最低价，必须先修改本信息才能进行销售。";
            this.cbMinPriceManagerCheck.Size = new System.Drawing.Size(368, 19);
            this.cbMinPriceManagerCheck.TabIndex = 75;
            // 
            // cbpPhotoDisplay
            // 
            this.cbpPhotoDisplay.Location = new System.Drawing.Point(24, 435);
            this.cbpPhotoDisplay.Name = "cbpPhotoDisplay";
            this.cbpPhotoDisplay.Properties.Appearance.Options.UseTextOptions = true;
            this.cbpPhotoDisplay.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.cbpPhotoDisplay.Properties.Caption = "发布到企业门户小太阳系统（需要先在架构管理的功能模块管理里设置）";
            this.cbpPhotoDisplay.Size = new System.Drawing.Size(368, 19);
            this.cbpPhotoDisplay.TabIndex = 76;
            this.cbpPhotoDisplay.Visible = false;
            // 
            // tbeProductDetail
            // 
            this.tbeProductDetail.Location = new System.Drawing.Point(149, 395);
            this.tbeProductDetail.Name = "tbeProductDetail";
            this.tbeProductDetail.Size = new System.Drawing.Size(198, 20);
            this.tbeProductDetail.TabIndex = 8;
            this.tbeProductDetail.ToolTip = "可输入中文、英文或数字";
            // 
            // label41
            // 
            this.label41.Location = new System.Drawing.Point(36, 398);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(107, 13);
            this.label41.TabIndex = 78;
            this.label41.Text = "商品明细规格：";
            // 
            // cbIsSnProduct
            // 
            this.cbIsSnProduct.EditValue = true;
            this.cbIsSnProduct.Location = new System.Drawing.Point(24, 453);
            this.cbIsSnProduct.Name = "cbIsSnProduct";
            this.cbIsSnProduct.Properties.Appearance.Options.UseTextOptions = true;
            this.cbIsSnProduct.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.cbIsSnProduct.Properties.Caption = "是否为序列号商品";
            this.cbIsSnProduct.Size = new System.Drawing.Size(368, 19);
            this.cbIsSnProduct.TabIndex = 79;
            this.cbIsSnProduct.Visible = false;
            // 
            // tbeProductCode
            // 
            this.tbeProductCode.Location = new System.Drawing.Point(148, 78);
            this.tbeProductCode.Name = "tbeProductCode";
            this.tbeProductCode.Size = new System.Drawing.Size(198, 20);
            this.tbeProductCode.TabIndex = 3;
            this.tbeProductCode.ToolTip = "可输入中文、英文或数字";
            // 
            // cbeIsSamePriceUsed
            // 
            this.cbeIsSamePriceUsed.EditValue = true;
            this.cbeIsSamePriceUsed.Location = new System.Drawing.Point(24, 471);
            this.cbeIsSamePriceUsed.Name = "cbeIsSamePriceUsed";
            this.cbeIsSamePriceUsed.Properties.Appearance.Options.UseTextOptions = true;
            this.cbeIsSamePriceUsed.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.cbeIsSamePriceUsed.Properties.Caption = "保存成本的时候，按价格变动同步库存成本。";
            this.cbeIsSamePriceUsed.Size = new System.Drawing.Size(368, 19);
            this.cbeIsSamePriceUsed.TabIndex = 80;
            this.cbeIsSamePriceUsed.Visible = false;
            // 
            // Manage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(779, 538);
            this.Controls.Add(this.cbeIsSamePriceUsed);
            this.Controls.Add(this.tbeProductCode);
            this.Controls.Add(this.cbIsSnProduct);
            this.Controls.Add(this.tbeProductDetail);
            this.Controls.Add(this.label41);
            this.Controls.Add(this.cbpPhotoDisplay);
            this.Controls.Add(this.cbMinPriceManagerCheck);
            this.Controls.Add(this.btnQueryCode);
            this.Controls.Add(this.label61);
            this.Controls.Add(this.cbeManufactor);
            this.Controls.Add(this.xtraTabControl1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnInsert);
            this.Controls.Add(this.gcInout);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.bteUnit);
            this.Controls.Add(this.bteCategory);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbeProductName);
            this.Controls.Add(this.pnlBottom);
            this.MaximizeBox = false;
            this.Name = "Manage";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Manage";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormClosedEvent);
            this.Load += new System.EventHandler(this.LoadEvent);
            this.Shown += new System.EventHandler(this.ShownEvent);
            ((System.ComponentModel.ISupportInitialize)(this.pnlBottom)).EndInit();
            this.pnlBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tbeProductName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bteCategory.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bteUnit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcInout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvInout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit3)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbLowestSalePriceCheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbeUnitPrice.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeSupplier.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbLowestSalePrice.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbePOSCanSalePriceNotInlimit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bteSuppliers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeIsSamePriceCheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bteWarehouse.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teStandardQty.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teCost.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbeMinInPrice.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcSupplierPrice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSupplierPrice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pePhoto.Properties)).EndInit();
            this.panel2.ResumeLayout(false);
            this.xtraTabPage2.ResumeLayout(false);
            this.xtraTabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.teNotes.Properties)).EndInit();
            this.xtraTabPage3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.xtraTabPage4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcPhoto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvPhoto)).EndInit();
            this.xtraTabPage5.ResumeLayout(false);
            this.xtraTabPage5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbStORReplenishmentQty.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeManufactor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbMinPriceManagerCheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbpPhotoDisplay.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbeProductDetail.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbIsSnProduct.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbeProductCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeIsSamePriceUsed.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region 声明组件

        /// <summary>
        /// Container for components such as timer1; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.PanelControl pnlBottom;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnUpdate;
        private DevExpress.XtraEditors.TextEdit tbeProductName;
        private DevExpress.XtraEditors.LabelControl label1;
        private DevExpress.XtraEditors.LabelControl label2;
        private DevExpress.XtraEditors.LabelControl label3;
        private DevExpress.XtraEditors.LabelControl label4;
        /// <summary>
        /// Unit picker; its _choosed_id is the unit saved with the product and is passed to and
        /// read back from the price table dialog.
        /// </summary>
        private _btnEdit bteUnit;
        private DevExpress.XtraEditors.LabelControl label5;

        /// <summary>
        /// 产品类别
        /// </summary>
        public _btnEdit bteCategory;

        private DevExpress.XtraGrid.GridControl gcInout;
        private DevExpress.XtraGrid.Views.Grid.GridView gvInout;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraEditors.SimpleButton btnInsert;
        private DevExpress.XtraEditors.SimpleButton btnDelete;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit3;
        private System.Windows.Forms.GroupBox groupBox1;
        private DevExpress.XtraEditors.LabelControl label38;
        /// <summary>
        /// Warehouse lookup whose value is the warehouse id; its change drives
        /// WarehouseChangedEvent and every price read and write.
        /// </summary>
        private DevExpress.XtraEditors.LookUpEdit bteWarehouse;
        private DevExpress.XtraEditors.LabelControl label15;
        private DevExpress.XtraEditors.CalcEdit teStandardQty;
        private DevExpress.XtraEditors.SimpleButton btnDelete2;
        private DevExpress.XtraEditors.SimpleButton btnInsert2;
        private DevExpress.XtraGrid.GridControl gcSupplierPrice;
        private DevExpress.XtraGrid.Views.Grid.GridView gvSupplierPrice;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit1;
        private DevExpress.XtraEditors.CheckEdit cbeIsSamePriceCheck;
        private DevExpress.XtraEditors.CheckEdit cbePOSCanSalePriceNotInlimit;
        private DevExpress.XtraEditors.ButtonEdit bteSuppliers;
        private System.Windows.Forms.RadioButton rbeIsPriceManaged;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private System.Windows.Forms.RadioButton rbtnOutWardHouse;
        private DevExpress.XtraEditors.LabelControl label11;
        private DevExpress.XtraEditors.CalcEdit teCost;
        private DevExpress.XtraEditors.LabelControl label20;
        private DevExpress.XtraEditors.LabelControl label8;
        private DevExpress.XtraEditors.CalcEdit tbeMinInPrice;
        private DevExpress.XtraEditors.LabelControl label26;
        private DevExpress.XtraEditors.CalcEdit tbLowestSalePrice;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private System.Windows.Forms.Panel panel2;
        private DevExpress.XtraEditors.SimpleButton btnInsertPhoto;
        private DevExpress.XtraEditors.SimpleButton btnDeletePhoto;
        /// <summary>
        /// Shows the current photo; the worker sets its image through Invoke and uses its NullText
        /// for status messages.
        /// </summary>
        private DevExpress.XtraEditors.PictureEdit pePhoto;
        /// <summary>
        /// Downloads the current photo; each navigation, upload or deletion starts it unless it is
        /// still busy.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private DevExpress.XtraEditors.SimpleButton btnSelectPhoto;
        /// <summary>
        /// Position label in the form "n/count", which the photo navigation parses to find the
        /// current index.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl lb;
        private DevExpress.XtraEditors.SimpleButton btnPrevPhoto;
        private DevExpress.XtraEditors.SimpleButton btnNextPhoto;
        /// <summary>
        /// One-second timer started at the end of ShownEvent to start the first photo download.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private DevExpress.XtraEditors.LookUpEdit cbeManufactor;
        private DevExpress.XtraEditors.LabelControl label61;
        private DevExpress.XtraEditors.SimpleButton btnCreateNew;
        private DevExpress.XtraEditors.LabelControl label76;
        private DevExpress.XtraEditors.LookUpEdit cbeSupplier;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage4;
        private DevExpress.XtraGrid.GridControl gcPhoto;
        private DevExpress.XtraGrid.Views.Grid.GridView gvPhoto;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
        private DevExpress.XtraEditors.CalcEdit tbeUnitPrice;
        private DevExpress.XtraEditors.SimpleButton btnQueryCode;
        private DevExpress.XtraEditors.CheckEdit cbMinPriceManagerCheck;
        private DevExpress.XtraEditors.CheckEdit cbpPhotoDisplay;
        private DevExpress.XtraEditors.TextEdit tbeProductDetail;
        private DevExpress.XtraEditors.LabelControl label41;
        private DevExpress.XtraEditors.CheckEdit cbIsSnProduct;
        private DevExpress.XtraEditors.TextEdit tbeProductCode;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        /// <summary>
        /// Notes box; NoteChanged shows the characters left and SaveProduct rejects more than
        /// notes_max_lenth after trimming.
        /// </summary>
        private DevExpress.XtraEditors.MemoEdit teNotes;
        private DevExpress.XtraEditors.LabelControl lbln;
        private DevExpress.XtraEditors.LabelControl lb11rmtip;
        private DevExpress.XtraEditors.SimpleButton btnSupplierPriceRefresh;
        private DevExpress.XtraEditors.LabelControl label7;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage5;
        private DevExpress.XtraEditors.LabelControl label12;
        /// <summary>
        /// Replenishment quantity, shown and saved only when com_is_supplier.
        /// </summary>
        private DevExpress.XtraEditors.CalcEdit tbStORReplenishmentQty;
        private DevExpress.XtraEditors.CheckEdit cbLowestSalePriceCheck;
        private DevExpress.XtraEditors.CheckEdit cbeIsSamePriceUsed;

        #endregion
    }
}
