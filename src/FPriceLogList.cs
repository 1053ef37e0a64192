/*
 * Lists the price-change log in a read-only grid, newest first. Load fills price_log with one
 * query and binds it to the grid. It then hides the purchase-price and cost columns unless
 * is_can_see_cost is set.
 */
using System;
using System.Data;
using PluginInterface;

namespace Sto_Product
{
    /// <summary>調價記錄: the price-change log (sto_old_price), newest first; purchase price and cost columns only with is_can_see_cost.</summary>
    public class FPriceLogList : FormPlugin
    {
        DataSet ds = new DataSet();

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn colDate;
        private DevExpress.XtraGrid.Columns.GridColumn colWarehouse;
        private DevExpress.XtraGrid.Columns.GridColumn colGroupNum;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraGrid.Columns.GridColumn colOldPrice;
        private DevExpress.XtraGrid.Columns.GridColumn colNewPrice;
        private DevExpress.XtraGrid.Columns.GridColumn colOldInPrice;
        private DevExpress.XtraGrid.Columns.GridColumn colNewInPrice;
        private DevExpress.XtraGrid.Columns.GridColumn colOldCost;
        private DevExpress.XtraGrid.Columns.GridColumn colNewCost;
        private DevExpress.XtraGrid.Columns.GridColumn colUser;
        private DevExpress.XtraGrid.Columns.GridColumn colLocal;

        public FPriceLogList()
        {
            InitializeComponent();
        }

        private void FPriceLogList_Load(object sender, EventArgs e)
        {
            // The LEFT JOINs keep log rows whose warehouse, product or user no longer matches,
            // leaving those names null. For entries with the same date, higher ids come first.
            DBRes.Fill(ds,
                "SELECT o.id, o.date, w.name AS warehouse_name, o.group_num, p.name, o.old_price, o.new_price, "
                + "o.old_in_price, o.new_in_price, o.old_cost, o.new_cost, u.name AS user_name, o.local "
                + "FROM sto_old_price o LEFT JOIN sto_warehouse w ON w.id = o.warehouse_id "
                + "LEFT JOIN sto_products p ON p.group_num = o.group_num LEFT JOIN app_user u ON u.id = o.user_id "
                + "ORDER BY o.date DESC, o.id DESC", "price_log");
            gridControl1.DataSource = ds.Tables["price_log"];
            // The four in-price and cost fields are fetched whatever is_can_see_cost is; only
            // their columns are hidden.
            colOldInPrice.Visible = colNewInPrice.Visible = colOldCost.Visible = colNewCost.Visible = is_can_see_cost;
            isLoading = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// ColumnAutoWidth is off, so the twelve columns keep their set widths and the grid scrolls
        /// sideways. The date column filters on its displayed text and counts rows in the footer.
        /// </summary>
        private void InitializeComponent()
        {
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colWarehouse = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colGroupNum = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOldPrice = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNewPrice = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOldInPrice = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNewInPrice = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOldCost = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNewCost = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUser = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLocal = new DevExpress.XtraGrid.Columns.GridColumn();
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
            this.gridControl1.Size = new System.Drawing.Size(984, 461);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colDate, this.colWarehouse, this.colGroupNum, this.colName, this.colOldPrice, this.colNewPrice,
            this.colOldInPrice, this.colNewInPrice, this.colOldCost, this.colNewCost, this.colUser, this.colLocal});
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
            this.colDate.Caption = "調價日期";
            this.colDate.DisplayFormat.FormatString = "yyyy/MM/dd HH:mm";
            this.colDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colDate.FieldName = "date";
            this.colDate.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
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
            // colGroupNum
            // 
            this.colGroupNum.Caption = "商品編號";
            this.colGroupNum.FieldName = "group_num";
            this.colGroupNum.Name = "colGroupNum";
            this.colGroupNum.Visible = true;
            this.colGroupNum.VisibleIndex = 2;
            this.colGroupNum.Width = 100;
            // 
            // colName
            // 
            this.colName.Caption = "商品名稱";
            this.colName.FieldName = "name";
            this.colName.Name = "colName";
            this.colName.Visible = true;
            this.colName.VisibleIndex = 3;
            this.colName.Width = 160;
            // 
            // colOldPrice
            // 
            this.colOldPrice.Caption = "原售價";
            this.colOldPrice.DisplayFormat.FormatString = "n2";
            this.colOldPrice.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colOldPrice.FieldName = "old_price";
            this.colOldPrice.Name = "colOldPrice";
            this.colOldPrice.Visible = true;
            this.colOldPrice.VisibleIndex = 4;
            // 
            // colNewPrice
            // 
            this.colNewPrice.Caption = "新售價";
            this.colNewPrice.DisplayFormat.FormatString = "n2";
            this.colNewPrice.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colNewPrice.FieldName = "new_price";
            this.colNewPrice.Name = "colNewPrice";
            this.colNewPrice.Visible = true;
            this.colNewPrice.VisibleIndex = 5;
            // 
            // colOldInPrice
            // 
            this.colOldInPrice.Caption = "原進價";
            this.colOldInPrice.DisplayFormat.FormatString = "n2";
            this.colOldInPrice.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colOldInPrice.FieldName = "old_in_price";
            this.colOldInPrice.Name = "colOldInPrice";
            this.colOldInPrice.Visible = true;
            this.colOldInPrice.VisibleIndex = 6;
            // 
            // colNewInPrice
            // 
            this.colNewInPrice.Caption = "新進價";
            this.colNewInPrice.DisplayFormat.FormatString = "n2";
            this.colNewInPrice.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colNewInPrice.FieldName = "new_in_price";
            this.colNewInPrice.Name = "colNewInPrice";
            this.colNewInPrice.Visible = true;
            this.colNewInPrice.VisibleIndex = 7;
            // 
            // colOldCost
            // 
            this.colOldCost.Caption = "原成本";
            this.colOldCost.DisplayFormat.FormatString = "n2";
            this.colOldCost.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colOldCost.FieldName = "old_cost";
            this.colOldCost.Name = "colOldCost";
            this.colOldCost.Visible = true;
            this.colOldCost.VisibleIndex = 8;
            // 
            // colNewCost
            // 
            this.colNewCost.Caption = "新成本";
            this.colNewCost.DisplayFormat.FormatString = "n2";
            this.colNewCost.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colNewCost.FieldName = "new_cost";
            this.colNewCost.Name = "colNewCost";
            this.colNewCost.Visible = true;
            this.colNewCost.VisibleIndex = 9;
            // 
            // colUser
            // 
            this.colUser.Caption = "調價人員";
            this.colUser.FieldName = "user_name";
            this.colUser.Name = "colUser";
            this.colUser.Visible = true;
            this.colUser.VisibleIndex = 10;
            // 
            // colLocal
            // 
            this.colLocal.Caption = "備註";
            this.colLocal.FieldName = "local";
            this.colLocal.Name = "colLocal";
            this.colLocal.Visible = true;
            this.colLocal.VisibleIndex = 11;
            this.colLocal.Width = 150;
            // 
            // FPriceLogList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 461);
            this.Controls.Add(this.gridControl1);
            this.Name = "FPriceLogList";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "調價記錄";
            this.Load += new System.EventHandler(this.FPriceLogList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
