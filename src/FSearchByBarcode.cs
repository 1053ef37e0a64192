/*
 * Runs one parameterized query per search, binds the result table to the grid, and reports the
 * pick back through public fields rather than a return value. The caller sets warehouse_id before
 * showing the dialog and reads product_id after it closes with OK.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using PluginInterface;

namespace Sto_Product
{
    /// <summary>條碼搜尋: Enter (or 搜尋) lists the live products whose barcode contains the text, with stock and price in
    /// warehouse_id; 確定 (or a double click) returns the focused product's id in product_id with DialogResult OK.</summary>
    public class FSearchByBarcode : FormPlugin
    {
        /// <summary>
        /// Holds the single result table, which is refilled on each search and bound to the grid.
        /// </summary>
        DataSet ds = new DataSet();
        /// <summary>
        /// Used for both the stock and the price joins, so the caller must set it before searching.
        /// </summary>
        public int warehouse_id = -1;
        /// <summary>
        /// Remains -1 unless a row is confirmed with OK.
        /// </summary>
        public int product_id = -1;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.TextEdit txtBarcode;
        private DevExpress.XtraEditors.SimpleButton btnSearch;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn colGroupNum;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraGrid.Columns.GridColumn colBarcode;
        private DevExpress.XtraGrid.Columns.GridColumn colUnit;
        private DevExpress.XtraGrid.Columns.GridColumn colWhQty;
        private DevExpress.XtraGrid.Columns.GridColumn colPrice;

        public FSearchByBarcode()
        {
            InitializeComponent();
        }

        private void FSearchByBarcode_Load(object sender, EventArgs e)
        {
            isLoading = false;
        }

        /// <summary>
        /// Blank input returns early and leaves the previous results in the grid.
        /// </summary>
        void Search()
        {
            if (txtBarcode.Text.Trim() == string.Empty) return;
            DBRes.AddParam(new SqlParameter("@barcode", SqlDbType.NVarChar, 200)).Value = txtBarcode.Text.Trim();
            DBRes.AddParam(new SqlParameter("@warehouse_id", SqlDbType.Int)).Value = warehouse_id;
            // LIKE with wildcards on both sides matches the text anywhere in the barcode, and any
            // % or _ typed by the user also acts as a wildcard. A product appears once for each
            // matching barcode. Missing stock shows as 0 through COALESCE, and a missing warehouse
            // price stays null.
            DBRes.Fill(ds,
                "SELECT p.id, p.group_num, p.name, b.barcode, un.name AS unit, COALESCE(st.qty, 0) AS wh_qty, pw.user_out_price AS price "
                + "FROM pro_product_barcode b JOIN sto_products p ON p.group_num = b.product_code "
                + "LEFT JOIN pro_unit un ON un.id = p.unit_id "
                + "LEFT JOIN vi_sto_stock st ON st.group_num = p.group_num AND st.warehouse_id = @warehouse_id "
                + "LEFT JOIN pro_product_warehouse pw ON pw.product_code = p.group_num AND pw.warehouse_id = @warehouse_id "
                + "WHERE p.is_mark = 0 AND b.barcode LIKE CONCAT('%', @barcode, '%') ORDER BY b.barcode, p.group_num", "result");
            gridControl1.DataSource = ds.Tables["result"];
        }

        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            // Marking the key as handled keeps Enter from being processed further after the search
            // runs.
            if (e.KeyCode == Keys.Enter)
            {
                Search();
                e.Handled = true;
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            Search();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DataRow row = gridView1.GetFocusedDataRow();
            // With no focused row, the dialog stays open and product_id is unchanged.
            if (row == null) return;
            product_id = Convert.ToInt32(row["id"]);
            DialogResult = DialogResult.OK;
        }

        private void gridControl1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Confirms only when _static._MouseCheck accepts the click, then reuses the OK logic.
            if (_static._MouseCheck(e, gridView1))
                btnOK_Click(null, null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.txtBarcode = new DevExpress.XtraEditors.TextEdit();
            this.btnSearch = new DevExpress.XtraEditors.SimpleButton();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colGroupNum = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBarcode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUnit = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colWhQty = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPrice = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtBarcode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.labelControl1);
            this.panelControl1.Controls.Add(this.txtBarcode);
            this.panelControl1.Controls.Add(this.btnSearch);
            this.panelControl1.Controls.Add(this.btnOK);
            this.panelControl1.Controls.Add(this.btnCancel);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(634, 40);
            this.panelControl1.TabIndex = 0;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(12, 13);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(24, 14);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "條碼";
            // 
            // txtBarcode
            // 
            this.txtBarcode.Location = new System.Drawing.Point(48, 10);
            this.txtBarcode.Name = "txtBarcode";
            this.txtBarcode.Size = new System.Drawing.Size(220, 20);
            this.txtBarcode.TabIndex = 1;
            this.txtBarcode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBarcode_KeyDown);
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(276, 8);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(75, 23);
            this.btnSearch.TabIndex = 2;
            this.btnSearch.Text = "搜尋";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(466, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "確定";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(547, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "取消";
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.Location = new System.Drawing.Point(0, 40);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(634, 301);
            this.gridControl1.TabIndex = 5;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            this.gridControl1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.gridControl1_MouseDoubleClick);
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colGroupNum, this.colName, this.colBarcode, this.colUnit, this.colWhQty, this.colPrice});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // colGroupNum
            // 
            this.colGroupNum.Caption = "商品編號";
            this.colGroupNum.FieldName = "group_num";
            this.colGroupNum.Name = "colGroupNum";
            this.colGroupNum.Visible = true;
            this.colGroupNum.VisibleIndex = 0;
            this.colGroupNum.Width = 100;
            // 
            // colName
            // 
            this.colName.Caption = "商品名稱";
            this.colName.FieldName = "name";
            this.colName.Name = "colName";
            this.colName.Visible = true;
            this.colName.VisibleIndex = 1;
            this.colName.Width = 180;
            // 
            // colBarcode
            // 
            this.colBarcode.Caption = "條碼";
            this.colBarcode.FieldName = "barcode";
            this.colBarcode.Name = "colBarcode";
            this.colBarcode.Visible = true;
            this.colBarcode.VisibleIndex = 2;
            this.colBarcode.Width = 120;
            // 
            // colUnit
            // 
            this.colUnit.Caption = "單位";
            this.colUnit.FieldName = "unit";
            this.colUnit.Name = "colUnit";
            this.colUnit.Visible = true;
            this.colUnit.VisibleIndex = 3;
            this.colUnit.Width = 50;
            // 
            // colWhQty
            // 
            this.colWhQty.Caption = "庫存量";
            this.colWhQty.DisplayFormat.FormatString = "n2";
            this.colWhQty.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colWhQty.FieldName = "wh_qty";
            this.colWhQty.Name = "colWhQty";
            this.colWhQty.Visible = true;
            this.colWhQty.VisibleIndex = 4;
            // 
            // colPrice
            // 
            this.colPrice.Caption = "售價";
            this.colPrice.DisplayFormat.FormatString = "n2";
            this.colPrice.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colPrice.FieldName = "price";
            this.colPrice.Name = "colPrice";
            this.colPrice.Visible = true;
            this.colPrice.VisibleIndex = 5;
            // 
            // FSearchByBarcode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(634, 341);
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.panelControl1);
            this.Name = "FSearchByBarcode";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "條碼搜尋";
            this.Load += new System.EventHandler(this.FSearchByBarcode_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtBarcode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
