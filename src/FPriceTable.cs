/*
 * Computes a product's purchase price from a batch's total cost and quantity. It derives the sale,
 * minimum purchase and lowest sale prices from the chosen rule's rates and writes them back in one
 * database transaction. LoadEvent reads the product row for the parent form's warehouse, presets
 * the total, rule and supplier, and then calls CalcEvent. Every change to the rule, quantity or
 * total reruns CalcEvent through EditValueChanged. SaveEvent validates, recalculates, and then
 * runs a save procedure followed by a cleanup procedure, committing only if both succeed. The
 * FTaviur dialog can edit suppliers, after which the supplier list is reloaded.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using PluginInterface;

namespace Sto_Product
{
    /// <summary>
    /// 从价格规则生成：按所选价格规则（pro_price_rule）由批次进货总额和入库数量算出进价、售价、最低进价和最低售价，
    /// 并保存到 Manage 当前仓库（勾选统一价格时保存到所有仓库）。
    /// </summary>
    public partial class FPriceTable : FormPlugin
    {
        /// <summary>
        /// Shared by every query in the form, holding the tables dt_price, dt_rule,
        /// dt_supplier_list and dt_save.
        /// </summary>
        private DataSet ds = new DataSet();
        /// <summary>
        /// Product id that LoadEvent filters on; it must be set before the form loads.
        /// </summary>
        public int i_ID = -1;
        public DateTime systemdate;
        /// <summary>
        /// Must be assigned before Load, because LoadEvent reads its WarehouseEdit for the
        /// warehouse id and the window title.
        /// </summary>
        public Manage parent_form;
        /// <summary>
        /// Set when the supplier dialog changed data, so the caller can tell that more than prices
        /// may have been modified.
        /// </summary>
        public bool IsTaviurDBChanged;
        /// <summary>
        /// Captured once at load, so later changes to the parent form's warehouse do not affect
        /// this dialog.
        /// </summary>
        private object warehouse_id;
        /// <summary>
        /// Null when the product has no row for this warehouse; SaveEvent then refuses to save.
        /// </summary>
        private DataRow price_row;

        public FPriceTable()
        {
            InitializeComponent();
            // SaveEvent later rejects the form while bteUnit._choosed_id is still -1.
            bteUnit._moduleName = "ProductUnitList";
            bteUnit._sSQL = "SELECT id,name FROM vi_pro_unit";
            bteUnit._sViewValue = "name";
        }

        private void LoadEvent(object sender, EventArgs e)
        {
            warehouse_id = parent_form.WarehouseEdit.EditValue;
            this.Text = "从价格规则生成 - " + parent_form.WarehouseEdit.Text;

            FormPlugin.DBRes.AddParam(new SqlParameter("@login_warehouse_id", SqlDbType.Int)).Value = warehouse_id;
            FormPlugin.DBRes.AddParam(new SqlParameter("@id", SqlDbType.Int)).Value = i_ID;
            FormPlugin.DBRes.Fill(ds, "SELECT * FROM dbo.fun_pro_product_warehouse(@login_warehouse_id,NULL) WHERE id=@id", "dt_price");
            // Only the first row is used, because the query filters on a single id.
            price_row = ds.Tables["dt_price"].Rows.Count > 0 ? ds.Tables["dt_price"].Rows[0] : null;

            // 进货总额默认为当前进价乘以入库数量
            if (price_row != null && !FormPlugin.NULL.Contains(price_row["in_price"]) && Convert.ToDecimal(price_row["in_price"]) > 0)
            {
                // tbInQty starts at 1 from the designer, so by default the total equals the
                // current in_price, and the recalculated cost reproduces it.
                tbTotal.EditValue = Convert.ToDecimal(price_row["in_price"]) * tbInQty.Value;
            }

            FormPlugin.DBRes.Fill(ds, "SELECT id,name,sale_rate,min_rate,lowest_rate FROM pro_price_rule ORDER BY id", "dt_rule");
            ((DevExpress.XtraEditors.Repository.RepositoryItemLookUpEditBase)lueRule.Properties).DataSource = ds.Tables["dt_rule"];
            if (ds.Tables["dt_rule"].Rows.Count > 0)
            {
                // Selects the rule with the lowest id; setting EditValue already fires CalcEvent
                // through EditValueChanged.
                lueRule.EditValue = ds.Tables["dt_rule"].Rows[0]["id"];
            }

            // The supplier list must be bound before the stored supplier_id is assigned, or the
            // lookup has no row to display.
            RefreshSupplierData();
            if (price_row != null)
            {
                cbeSupplier.EditValue = price_row["supplier_id"];
            }

            btnOk.Enabled = isEditable;
            // Recalculates explicitly once all defaults are in place, because the earlier
            // EditValueChanged calls ran with partial inputs.
            CalcEvent(null, null);
            isLoading = false;
        }

        private void RefreshSupplierData()
        {
            FormPlugin.DBRes.AddParam(new SqlParameter("@login_warehouse_id", SqlDbType.Int)).Value = warehouse_id;
            FormPlugin.DBRes.Fill(ds, "SELECT id,supplier_name,notes FROM vi_com_supplier WHERE warehouse_id=@login_warehouse_id ORDER BY supplier_name", "dt_supplier_list");
            ((DevExpress.XtraEditors.Repository.RepositoryItemLookUpEditBase)cbeSupplier.Properties).DataSource = ds.Tables["dt_supplier_list"];
        }

        /// <summary>
        /// Reads a rate column from the rule row selected in lueRule; a null-like value counts as
        /// 0, which makes that price equal to the cost.
        /// </summary>
        private decimal Rate(string field)
        {
            object v = lueRule.GetColumnValue(field);
            return FormPlugin.NULL.Contains(v) ? 0 : Convert.ToDecimal(v);
        }

        // 进价 = 进货总额 / 入库数量；售价、最低进价、最低售价 = 进价 × (1 + 规则比率)
        private void CalcEvent(object sender, EventArgs e)
        {
            // A quantity of 0 or less gives a cost of 0 instead of dividing by zero. For example,
            // a total of 100 and a quantity of 3 give 33.3333; a sale_rate of 0.2 gives 39.99996,
            // shown as 40.00, and a min_rate of 0.1 gives 36.6666.
            decimal cost = tbInQty.Value > 0 ? Math.Round(tbTotal.Value / tbInQty.Value, 4) : 0;
            teInPrice.EditValue = cost;
            teSalePrice.EditValue = Math.Round(cost * (1 + Rate("sale_rate")), 2);
            teMinInPrice.EditValue = Math.Round(cost * (1 + Rate("min_rate")), 4);
            teLowestSalePrice.EditValue = Math.Round(cost * (1 + Rate("lowest_rate")), 2);
        }

        /// <summary>
        /// The ellipsis button opens the supplier dialog, and the delete button clears the supplier
        /// to DBNull.
        /// </summary>
        private void FindSupplier(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == ButtonPredefines.Ellipsis)
            {
                FTaviur ftav = new FTaviur();
                ftav.Conn = base.Conn;
                ftav.warehouse_id = Convert.ToInt32(warehouse_id);
                ftav.isEditable = this.isEditable;
                if (!FormPlugin.NULL.Contains(cbeSupplier.EditValue))
                {
                    ftav.iChoosed_ID = Convert.ToInt32(cbeSupplier.EditValue);
                }
                // The list is reloaded whenever the dialog changed data, even if it was cancelled,
                // so newly added suppliers can be picked.
                if (ftav.ShowDialog() == DialogResult.OK || ftav.IsDBChanged)
                {
                    if (ftav.IsDBChanged)
                    {
                        IsTaviurDBChanged = true;
                        RefreshSupplierData();
                    }
                    // A chosen id of -1 means nothing was picked, so the current selection is
                    // kept.
                    if (ftav.iChoosed_ID > -1)
                    {
                        cbeSupplier.EditValue = ftav.iChoosed_ID;
                    }
                }
                ftav.Dispose();
            }

            if (e.Button.Kind == ButtonPredefines.Delete)
            {
                cbeSupplier.EditValue = DBNull.Value;
            }
        }

        /// <summary>
        /// Collects every validation message before showing them together, so the user sees all
        /// problems at once.
        /// </summary>
        private void SaveEvent(object sender, EventArgs e)
        {
            string msg = string.Empty;
            // A missing product row reports the same warehouse message as a missing warehouse.
            if (FormPlugin.NULL.Contains(warehouse_id) || price_row == null)
            {
                msg += "请先选择仓库！\r\n";
            }
            if (FormPlugin.NULL.Contains(lueRule.EditValue))
            {
                msg += "【价格规则】没有选择.\r\n";
            }
            if (tbInQty.Value < 1)
            {
                msg += "【入库数量】不能小于1.\r\n";
            }
            if (bteUnit._choosed_id == -1)
            {
                msg += "【单位】没有选择.\r\n";
            }
            if (msg != string.Empty)
            {
                FormPlugin.SetOrShowErrMsg(msg.Trim());
                return;
            }

            // Recalculates so the saved prices match the current inputs, even if an editor value
            // changed without firing CalcEvent.
            CalcEvent(null, null);
            string code = price_row["code"].ToString();
            // The save procedure and the cleanup procedure share this transaction, so either both
            // changes persist or neither does.
            SqlTransaction tran = base.Conn.BeginTransaction();
            FormPlugin.DBRes.AddParam(new SqlParameter("@login_warehouse_id", SqlDbType.Int)).Value = warehouse_id;
            FormPlugin.DBRes.AddParam(new SqlParameter("@product_code", SqlDbType.NVarChar, 200)).Value = code;
            FormPlugin.DBRes.AddParam(new SqlParameter("@curr_product_cost", SqlDbType.Decimal)).Value = teInPrice.EditValue;
            FormPlugin.DBRes.AddParam(new SqlParameter("@user_sale_price", SqlDbType.Decimal)).Value = teSalePrice.EditValue;
            FormPlugin.DBRes.AddParam(new SqlParameter("@min_in_price", SqlDbType.Decimal)).Value = teMinInPrice.EditValue;
            // A null flag in the product row falls back to false here, while the two flags below
            // fall back to true.
            FormPlugin.DBRes.AddParam(new SqlParameter("@is_price_managed", SqlDbType.Bit)).Value = FormPlugin.NULL.Contains(price_row["is_price_managed"]) ? false : price_row["is_price_managed"];
            FormPlugin.DBRes.AddParam(new SqlParameter("@user_id", SqlDbType.Int)).Value = FormPlugin.UserID;
            FormPlugin.DBRes.AddParam(new SqlParameter("@lowest_sale_price", SqlDbType.Decimal)).Value = teLowestSalePrice.EditValue;
            FormPlugin.DBRes.AddParam(new SqlParameter("@is_pos_can_sale_price_not_inlimit", SqlDbType.Bit)).Value = FormPlugin.NULL.Contains(price_row["pos_can_sale_price_not_inlimit"]) ? true : price_row["pos_can_sale_price_not_inlimit"];
            FormPlugin.DBRes.AddParam(new SqlParameter("@supplier_id", SqlDbType.Int)).Value = cbeSupplier.EditValue;
            FormPlugin.DBRes.AddParam(new SqlParameter("@check_lowest_sale_price", SqlDbType.Bit)).Value = FormPlugin.NULL.Contains(price_row["check_lowest_sale_price"]) ? true : price_row["check_lowest_sale_price"];
            // Records the workstation as "/" + computer name + "/" + MAC address + "/".
            FormPlugin.DBRes.AddParam(new SqlParameter("@local", SqlDbType.NVarChar, 500)).Value = "/" + SystemInformation.ComputerName + "/" + FormPlugin.local_macAddress + "/";
            // 统一价格时所有仓库同价，且库存成本同步变动
            bool ok = FormPlugin.DBRes.Fill(ds, (chIsPriceForAll.Checked ? "EXEC pro_product_save_price_command_check" : "EXEC pro_product_save_price_command") + " @login_warehouse_id,@product_code,@curr_product_cost,@user_sale_price,@min_in_price,@is_price_managed,@user_id,@lowest_sale_price,@is_pos_can_sale_price_not_inlimit,@supplier_id,@check_lowest_sale_price,@local", "dt_save", CommandType.Text, false, base.Conn, tran);
            if (ok)
            {
                FormPlugin.DBRes.AddParam(new SqlParameter("@product_code", SqlDbType.NVarChar, 200)).Value = code;
                // Runs only when the save succeeded, and for the same product code.
                ok = FormPlugin.DBRes.Fill(ds, "EXEC pro_product_delete_unused_pos_command @product_code", "dt_save", CommandType.Text, false, base.Conn, tran);
            }
            if (!ok)
            {
                // Either failed Fill rolls back both steps and leaves the dialog open with no
                // result set.
                tran.Rollback();
                return;
            }
            tran.Commit();
            // Tells the caller that prices were written; DialogResult OK then closes the form.
            IsDBChanged = true;
            this.DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.label1 = new DevExpress.XtraEditors.LabelControl();
            this.lueRule = new DevExpress.XtraEditors.LookUpEdit();
            this.label2 = new DevExpress.XtraEditors.LabelControl();
            this.tbInQty = new DevExpress.XtraEditors.CalcEdit();
            this.label3 = new DevExpress.XtraEditors.LabelControl();
            this.bteUnit = new PluginInterface._btnEdit();
            this.label4 = new DevExpress.XtraEditors.LabelControl();
            this.tbTotal = new DevExpress.XtraEditors.CalcEdit();
            this.label5 = new DevExpress.XtraEditors.LabelControl();
            this.cbeSupplier = new DevExpress.XtraEditors.LookUpEdit();
            this.chIsPriceForAll = new DevExpress.XtraEditors.CheckEdit();
            this.label6 = new DevExpress.XtraEditors.LabelControl();
            this.teInPrice = new DevExpress.XtraEditors.CalcEdit();
            this.label7 = new DevExpress.XtraEditors.LabelControl();
            this.teSalePrice = new DevExpress.XtraEditors.CalcEdit();
            this.label8 = new DevExpress.XtraEditors.LabelControl();
            this.teMinInPrice = new DevExpress.XtraEditors.CalcEdit();
            this.label9 = new DevExpress.XtraEditors.LabelControl();
            this.teLowestSalePrice = new DevExpress.XtraEditors.CalcEdit();
            this.pnlBottom = new DevExpress.XtraEditors.PanelControl();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.lueRule.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbInQty.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bteUnit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbTotal.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeSupplier.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chIsPriceForAll.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teInPrice.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teSalePrice.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teMinInPrice.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teLowestSalePrice.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBottom)).BeginInit();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(20, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 13);
            this.label1.TabIndex = 20;
            this.label1.Text = "价格规则：";
            // 
            // lueRule
            // 
            this.lueRule.Location = new System.Drawing.Point(120, 12);
            this.lueRule.Name = "lueRule";
            this.lueRule.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lueRule.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("name", 120, "规则"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("sale_rate", 60, "售价比率"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("min_rate", 60, "最低进价比率"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("lowest_rate", 60, "最低售价比率")});
            this.lueRule.Properties.DisplayMember = "name";
            this.lueRule.Properties.NullText = string.Empty;
            this.lueRule.Properties.PopupWidth = 300;
            this.lueRule.Properties.ValueMember = "id";
            this.lueRule.Size = new System.Drawing.Size(200, 20);
            this.lueRule.TabIndex = 0;
            this.lueRule.EditValueChanged += new System.EventHandler(this.CalcEvent);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(20, 41);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 13);
            this.label2.TabIndex = 21;
            this.label2.Text = "入库数量：";
            // 
            // tbInQty
            // 
            this.tbInQty.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.tbInQty.Location = new System.Drawing.Point(120, 38);
            this.tbInQty.Name = "tbInQty";
            this.tbInQty.Properties.DisplayFormat.FormatString = "N2";
            this.tbInQty.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tbInQty.Properties.EditFormat.FormatString = "N2";
            this.tbInQty.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tbInQty.Properties.Mask.EditMask = "N2";
            this.tbInQty.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.tbInQty.Properties.NullText = "0";
            this.tbInQty.Size = new System.Drawing.Size(100, 20);
            this.tbInQty.TabIndex = 1;
            this.tbInQty.EditValueChanged += new System.EventHandler(this.CalcEvent);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(20, 67);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(90, 13);
            this.label3.TabIndex = 22;
            this.label3.Text = "单位：";
            // 
            // bteUnit
            // 
            this.bteUnit._choosed_id = -1;
            this.bteUnit._moduleName = string.Empty;
            this.bteUnit._sSQL = string.Empty;
            this.bteUnit._sViewValue = string.Empty;
            this.bteUnit._user_id = -1;
            this.bteUnit.IsForBarcode = false;
            this.bteUnit.Location = new System.Drawing.Point(120, 64);
            this.bteUnit.Name = "bteUnit";
            this.bteUnit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.bteUnit.Properties.NullText = string.Empty;
            this.bteUnit.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this.bteUnit.Properties.ShowHeader = false;
            this.bteUnit.Size = new System.Drawing.Size(200, 20);
            this.bteUnit.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(20, 93);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(90, 13);
            this.label4.TabIndex = 23;
            this.label4.Text = "进货总额：";
            // 
            // tbTotal
            // 
            this.tbTotal.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbTotal.Location = new System.Drawing.Point(120, 90);
            this.tbTotal.Name = "tbTotal";
            this.tbTotal.Properties.DisplayFormat.FormatString = "N4";
            this.tbTotal.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tbTotal.Properties.EditFormat.FormatString = "N4";
            this.tbTotal.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tbTotal.Properties.Mask.EditMask = "N4";
            this.tbTotal.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.tbTotal.Properties.NullText = "0";
            this.tbTotal.Size = new System.Drawing.Size(100, 20);
            this.tbTotal.TabIndex = 3;
            this.tbTotal.ToolTip = "本批次入库数量的进货总金额";
            this.tbTotal.EditValueChanged += new System.EventHandler(this.CalcEvent);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(20, 119);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(90, 13);
            this.label5.TabIndex = 24;
            this.label5.Text = "供应商：";
            // 
            // cbeSupplier
            // 
            this.cbeSupplier.Location = new System.Drawing.Point(120, 116);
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
            this.cbeSupplier.Size = new System.Drawing.Size(200, 20);
            this.cbeSupplier.TabIndex = 4;
            this.cbeSupplier.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.FindSupplier);
            // 
            // chIsPriceForAll
            // 
            this.chIsPriceForAll.Location = new System.Drawing.Point(18, 142);
            this.chIsPriceForAll.Name = "chIsPriceForAll";
            this.chIsPriceForAll.Properties.Caption = "所有仓库统一价格，库存里的成本同步变动";
            this.chIsPriceForAll.Size = new System.Drawing.Size(302, 19);
            this.chIsPriceForAll.TabIndex = 5;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(20, 173);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(90, 13);
            this.label6.TabIndex = 25;
            this.label6.Text = "进价：";
            // 
            // teInPrice
            // 
            this.teInPrice.Location = new System.Drawing.Point(120, 170);
            this.teInPrice.Name = "teInPrice";
            this.teInPrice.Properties.DisplayFormat.FormatString = "N4";
            this.teInPrice.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.teInPrice.Properties.NullText = "0";
            this.teInPrice.Properties.ReadOnly = true;
            this.teInPrice.Size = new System.Drawing.Size(100, 20);
            this.teInPrice.TabIndex = 6;
            this.teInPrice.TabStop = false;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(20, 199);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(90, 13);
            this.label7.TabIndex = 26;
            this.label7.Text = "售价：";
            // 
            // teSalePrice
            // 
            this.teSalePrice.Location = new System.Drawing.Point(120, 196);
            this.teSalePrice.Name = "teSalePrice";
            this.teSalePrice.Properties.DisplayFormat.FormatString = "N2";
            this.teSalePrice.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.teSalePrice.Properties.NullText = "0";
            this.teSalePrice.Properties.ReadOnly = true;
            this.teSalePrice.Size = new System.Drawing.Size(100, 20);
            this.teSalePrice.TabIndex = 7;
            this.teSalePrice.TabStop = false;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(20, 225);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(90, 13);
            this.label8.TabIndex = 27;
            this.label8.Text = "最低进价：";
            // 
            // teMinInPrice
            // 
            this.teMinInPrice.Location = new System.Drawing.Point(120, 222);
            this.teMinInPrice.Name = "teMinInPrice";
            this.teMinInPrice.Properties.DisplayFormat.FormatString = "N4";
            this.teMinInPrice.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.teMinInPrice.Properties.NullText = "0";
            this.teMinInPrice.Properties.ReadOnly = true;
            this.teMinInPrice.Size = new System.Drawing.Size(100, 20);
            this.teMinInPrice.TabIndex = 8;
            this.teMinInPrice.TabStop = false;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(20, 251);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(90, 13);
            this.label9.TabIndex = 28;
            this.label9.Text = "最低售价：";
            // 
            // teLowestSalePrice
            // 
            this.teLowestSalePrice.Location = new System.Drawing.Point(120, 248);
            this.teLowestSalePrice.Name = "teLowestSalePrice";
            this.teLowestSalePrice.Properties.DisplayFormat.FormatString = "N2";
            this.teLowestSalePrice.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.teLowestSalePrice.Properties.NullText = "0";
            this.teLowestSalePrice.Properties.ReadOnly = true;
            this.teLowestSalePrice.Size = new System.Drawing.Size(100, 20);
            this.teLowestSalePrice.TabIndex = 9;
            this.teLowestSalePrice.TabStop = false;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnCancel);
            this.pnlBottom.Controls.Add(this.btnOk);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 284);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(344, 46);
            this.pnlBottom.TabIndex = 10;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(146, 11);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(91, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "保存";
            this.btnOk.Click += new System.EventHandler(this.SaveEvent);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(243, 11);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(91, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "关闭";
            // 
            // FPriceTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(344, 330);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lueRule);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbInQty);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.bteUnit);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tbTotal);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cbeSupplier);
            this.Controls.Add(this.chIsPriceForAll);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.teInPrice);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.teSalePrice);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.teMinInPrice);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.teLowestSalePrice);
            this.Controls.Add(this.pnlBottom);
            this.MaximizeBox = false;
            this.Name = "FPriceTable";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "从价格规则生成";
            this.Load += new System.EventHandler(this.LoadEvent);
            ((System.ComponentModel.ISupportInitialize)(this.lueRule.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbInQty.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bteUnit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbTotal.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeSupplier.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chIsPriceForAll.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teInPrice.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teSalePrice.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teMinInPrice.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teLowestSalePrice.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBottom)).EndInit();
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraEditors.LabelControl label1;
        private DevExpress.XtraEditors.LookUpEdit lueRule;
        private DevExpress.XtraEditors.LabelControl label2;
        /// <summary>
        /// Public, so an opener can preset the quantity before Load, where it is multiplied into
        /// the default total.
        /// </summary>
        public DevExpress.XtraEditors.CalcEdit tbInQty;
        private DevExpress.XtraEditors.LabelControl label3;
        public PluginInterface._btnEdit bteUnit;
        private DevExpress.XtraEditors.LabelControl label4;
        private DevExpress.XtraEditors.CalcEdit tbTotal;
        private DevExpress.XtraEditors.LabelControl label5;
        private DevExpress.XtraEditors.LookUpEdit cbeSupplier;
        /// <summary>
        /// Public, so an opener can preset it; its state picks which save procedure SaveEvent runs.
        /// </summary>
        public DevExpress.XtraEditors.CheckEdit chIsPriceForAll;
        private DevExpress.XtraEditors.LabelControl label6;
        private DevExpress.XtraEditors.CalcEdit teInPrice;
        private DevExpress.XtraEditors.LabelControl label7;
        private DevExpress.XtraEditors.CalcEdit teSalePrice;
        private DevExpress.XtraEditors.LabelControl label8;
        private DevExpress.XtraEditors.CalcEdit teMinInPrice;
        private DevExpress.XtraEditors.LabelControl label9;
        private DevExpress.XtraEditors.CalcEdit teLowestSalePrice;
        private DevExpress.XtraEditors.PanelControl pnlBottom;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
    }
}
