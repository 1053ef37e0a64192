/*
 * Shows, in a read-only grid, every stock move recorded for one product group number, with the
 * warehouse, supplier and user names joined in and the move codes turned into labels. The caller
 * sets group_num before the form loads. The Load handler then puts group_num in the window title,
 * adds it as the query parameter, fills the history table into ds and binds the grid to that
 * table.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PluginInterface;

namespace Sto_Product
{
    /// <summary>交易歷史: every stock move (sto_moves) of product group_num, newest first.</summary>
    public class FStoProductHistory : FormPlugin
    {
        DataSet ds = new DataSet();
        /// <summary>
        /// Read only in Load, so it must be set before the form is shown.
        /// </summary>
        public string group_num = string.Empty;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn colDate;
        private DevExpress.XtraGrid.Columns.GridColumn colWarehouse;
        private DevExpress.XtraGrid.Columns.GridColumn colMoveType;
        private DevExpress.XtraGrid.Columns.GridColumn colDocNo;
        private DevExpress.XtraGrid.Columns.GridColumn colSupplier;
        private DevExpress.XtraGrid.Columns.GridColumn colInQty;
        private DevExpress.XtraGrid.Columns.GridColumn colOutQty;
        private DevExpress.XtraGrid.Columns.GridColumn colPrice;
        private DevExpress.XtraGrid.Columns.GridColumn colAmount;
        private DevExpress.XtraGrid.Columns.GridColumn colUser;
        private DevExpress.XtraGrid.Columns.GridColumn colNotes;

        public FStoProductHistory()
        {
            InitializeComponent();
        }

        private void FStoProductHistory_Load(object sender, EventArgs e)
        {
            this.Text = "交易歷史 - " + group_num;
            DBRes.AddParam(new SqlParameter("@group_num", SqlDbType.NVarChar, 200)).Value = group_num;
            // Unknown move codes fall through the CASE unchanged. The LEFT JOINs keep moves whose
            // warehouse, supplier or user row is missing, with a null name. Amount is (in_qty +
            // out_qty) * price, so in 5, out 0 and price 12 give 60.
            DBRes.Fill(ds,
                "SELECT m.id, m.date, w.name AS warehouse_name, "
                + "CASE m.move_type WHEN 'IN' THEN N'進貨' WHEN 'OUT' THEN N'銷貨' WHEN 'ADJ' THEN N'調整' WHEN 'UNIT' THEN N'單位轉換' "
                + "WHEN 'REPL' THEN N'商品替換' ELSE m.move_type END AS move_type, m.doc_no, t.cName AS supplier_name, "
                + "m.in_qty, m.out_qty, m.price, (m.in_qty + m.out_qty) * m.price AS amount, u.name AS user_name, m.notes "
                + "FROM sto_moves m LEFT JOIN sto_warehouse w ON w.id = m.warehouse_id "
                + "LEFT JOIN Taviur t ON t.iTaviur = m.supplier_id LEFT JOIN app_user u ON u.id = m.user_id "
                + "WHERE m.group_num = @group_num ORDER BY m.date DESC, m.id DESC", "history");
            // The column FieldNames in InitializeComponent must match these query aliases; a
            // renamed alias leaves its column blank.
            gridControl1.DataSource = ds.Tables["history"];
            isLoading = false;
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
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colWarehouse = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMoveType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDocNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSupplier = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInQty = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOutQty = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPrice = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUser = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNotes = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.Location = new System.Drawing.Point(0, 0);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(884, 411);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colDate, this.colWarehouse, this.colMoveType, this.colDocNo, this.colSupplier, this.colInQty,
            this.colOutQty, this.colPrice, this.colAmount, this.colUser, this.colNotes});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.ShowAutoFilterRow = true;
            this.gridView1.OptionsView.ShowFooter = true;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // colDate
            // 
            this.colDate.Caption = "日期";
            this.colDate.DisplayFormat.FormatString = "yyyy/MM/dd HH:mm";
            this.colDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colDate.FieldName = "date";
            this.colDate.Name = "colDate";
            this.colDate.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Count, "date", "{0:n0}")});
            this.colDate.Visible = true;
            this.colDate.VisibleIndex = 0;
            this.colDate.Width = 110;
            // 
            // colWarehouse
            // 
            this.colWarehouse.Caption = "倉庫";
            this.colWarehouse.FieldName = "warehouse_name";
            this.colWarehouse.Name = "colWarehouse";
            this.colWarehouse.Visible = true;
            this.colWarehouse.VisibleIndex = 1;
            // 
            // colMoveType
            // 
            this.colMoveType.Caption = "類別";
            this.colMoveType.FieldName = "move_type";
            this.colMoveType.Name = "colMoveType";
            this.colMoveType.Visible = true;
            this.colMoveType.VisibleIndex = 2;
            // 
            // colDocNo
            // 
            this.colDocNo.Caption = "單號";
            this.colDocNo.FieldName = "doc_no";
            this.colDocNo.Name = "colDocNo";
            this.colDocNo.Visible = true;
            this.colDocNo.VisibleIndex = 3;
            this.colDocNo.Width = 100;
            // 
            // colSupplier
            // 
            this.colSupplier.Caption = "供應商";
            this.colSupplier.FieldName = "supplier_name";
            this.colSupplier.Name = "colSupplier";
            this.colSupplier.Visible = true;
            this.colSupplier.VisibleIndex = 4;
            this.colSupplier.Width = 100;
            // 
            // colInQty
            // 
            this.colInQty.Caption = "進貨量";
            this.colInQty.DisplayFormat.FormatString = "n2";
            this.colInQty.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colInQty.FieldName = "in_qty";
            this.colInQty.Name = "colInQty";
            this.colInQty.Visible = true;
            this.colInQty.VisibleIndex = 5;
            // 
            // colOutQty
            // 
            this.colOutQty.Caption = "出貨量";
            this.colOutQty.DisplayFormat.FormatString = "n2";
            this.colOutQty.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colOutQty.FieldName = "out_qty";
            this.colOutQty.Name = "colOutQty";
            this.colOutQty.Visible = true;
            this.colOutQty.VisibleIndex = 6;
            // 
            // colPrice
            // 
            this.colPrice.Caption = "單價";
            this.colPrice.DisplayFormat.FormatString = "n2";
            this.colPrice.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colPrice.FieldName = "price";
            this.colPrice.Name = "colPrice";
            this.colPrice.Visible = true;
            this.colPrice.VisibleIndex = 7;
            // 
            // colAmount
            // 
            this.colAmount.Caption = "金額";
            this.colAmount.DisplayFormat.FormatString = "n2";
            this.colAmount.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colAmount.FieldName = "amount";
            this.colAmount.Name = "colAmount";
            this.colAmount.Visible = true;
            this.colAmount.VisibleIndex = 8;
            // 
            // colUser
            // 
            this.colUser.Caption = "人員";
            this.colUser.FieldName = "user_name";
            this.colUser.Name = "colUser";
            this.colUser.Visible = true;
            this.colUser.VisibleIndex = 9;
            // 
            // colNotes
            // 
            this.colNotes.Caption = "備註";
            this.colNotes.FieldName = "notes";
            this.colNotes.Name = "colNotes";
            this.colNotes.Visible = true;
            this.colNotes.VisibleIndex = 10;
            this.colNotes.Width = 150;
            // 
            // FStoProductHistory
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 411);
            this.Controls.Add(this.gridControl1);
            this.Name = "FStoProductHistory";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "交易歷史";
            this.Load += new System.EventHandler(this.FStoProductHistory_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
