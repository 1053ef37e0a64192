/*
 * A read-only grid of one product's price change records, loaded once when the form opens. The
 * caller sets i_ID before showing the form. A single query fills the grid, and the close button,
 * which is also the cancel button, dismisses the form.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PluginInterface;

namespace Sto_Product
{
    /// <summary>
    /// 历史价格：产品在各仓库的进价、售价和成本的变动记录（sto_old_price）。
    /// </summary>
    public partial class FPriceHistory : FormPlugin
    {
        private DataSet ds = new DataSet();
        public int i_ID = -1;
        public DateTime systemdate;

        public FPriceHistory()
        {
            InitializeComponent();
        }

        private void LoadEvent(object sender, EventArgs e)
        {
            // i_ID is read only here at load, so setting it after the form has opened changes
            // nothing.
            FormPlugin.DBRes.AddParam(new SqlParameter("@id", SqlDbType.Int)).Value = this.i_ID;
            // Records link to the product through group_num = code rather than the id. The LEFT
            // JOINs keep a record whose warehouse or user row is absent, with a null name in that
            // column. Rows run newest first, and id DESC orders records that share a date.
            FormPlugin.DBRes.Fill(ds, "SELECT a.date,w.name AS warehouse_name,a.old_in_price,a.new_in_price,a.old_price,a.new_price,u.name AS user_name FROM sto_old_price a INNER JOIN pro_product p ON a.group_num=p.code LEFT JOIN sto_warehouse w ON w.id=a.warehouse_id LEFT JOIN app_user u ON u.id=a.user_id WHERE p.id=@id ORDER BY a.date DESC,a.id DESC", "dt_history");
            gcHistory.DataSource = ds.Tables["dt_history"];
            isLoading = false;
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
            this.gcHistory = new DevExpress.XtraGrid.GridControl();
            this.gvHistory = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colWarehouse = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOldInPrice = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNewInPrice = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOldPrice = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNewPrice = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUser = new DevExpress.XtraGrid.Columns.GridColumn();
            this.pnlBottom = new DevExpress.XtraEditors.PanelControl();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.gcHistory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvHistory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBottom)).BeginInit();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // gcHistory
            // 
            this.gcHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcHistory.Location = new System.Drawing.Point(0, 0);
            this.gcHistory.MainView = this.gvHistory;
            this.gcHistory.Name = "gcHistory";
            this.gcHistory.Size = new System.Drawing.Size(634, 375);
            this.gcHistory.TabIndex = 0;
            this.gcHistory.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvHistory});
            // 
            // gvHistory
            // 
            this.gvHistory.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colDate,
            this.colWarehouse,
            this.colOldInPrice,
            this.colNewInPrice,
            this.colOldPrice,
            this.colNewPrice,
            this.colUser});
            this.gvHistory.GridControl = this.gcHistory;
            this.gvHistory.Name = "gvHistory";
            this.gvHistory.OptionsBehavior.Editable = false;
            this.gvHistory.OptionsView.ColumnAutoWidth = false;
            this.gvHistory.OptionsView.ShowFooter = true;
            this.gvHistory.OptionsView.ShowGroupPanel = false;
            // 
            // colDate
            // 
            this.colDate.Caption = "日期";
            this.colDate.DisplayFormat.FormatString = "yyyy-MM-dd HH:mm";
            this.colDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colDate.FieldName = "date";
            this.colDate.Name = "colDate";
            this.colDate.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Count, "date", "共{0}条")});
            this.colDate.Visible = true;
            this.colDate.VisibleIndex = 0;
            this.colDate.Width = 110;
            // 
            // colWarehouse
            // 
            this.colWarehouse.Caption = "仓库";
            this.colWarehouse.FieldName = "warehouse_name";
            this.colWarehouse.Name = "colWarehouse";
            this.colWarehouse.Visible = true;
            this.colWarehouse.VisibleIndex = 1;
            this.colWarehouse.Width = 100;
            // 
            // colOldInPrice
            // 
            this.colOldInPrice.Caption = "原进价";
            this.colOldInPrice.DisplayFormat.FormatString = "N4";
            this.colOldInPrice.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colOldInPrice.FieldName = "old_in_price";
            this.colOldInPrice.Name = "colOldInPrice";
            this.colOldInPrice.Visible = true;
            this.colOldInPrice.VisibleIndex = 2;
            this.colOldInPrice.Width = 75;
            // 
            // colNewInPrice
            // 
            this.colNewInPrice.Caption = "新进价";
            this.colNewInPrice.DisplayFormat.FormatString = "N4";
            this.colNewInPrice.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colNewInPrice.FieldName = "new_in_price";
            this.colNewInPrice.Name = "colNewInPrice";
            this.colNewInPrice.Visible = true;
            this.colNewInPrice.VisibleIndex = 3;
            this.colNewInPrice.Width = 75;
            // 
            // colOldPrice
            // 
            this.colOldPrice.Caption = "原售价";
            this.colOldPrice.DisplayFormat.FormatString = "N4";
            this.colOldPrice.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colOldPrice.FieldName = "old_price";
            this.colOldPrice.Name = "colOldPrice";
            this.colOldPrice.Visible = true;
            this.colOldPrice.VisibleIndex = 4;
            this.colOldPrice.Width = 75;
            // 
            // colNewPrice
            // 
            this.colNewPrice.Caption = "新售价";
            this.colNewPrice.DisplayFormat.FormatString = "N4";
            this.colNewPrice.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colNewPrice.FieldName = "new_price";
            this.colNewPrice.Name = "colNewPrice";
            this.colNewPrice.Visible = true;
            this.colNewPrice.VisibleIndex = 5;
            this.colNewPrice.Width = 75;
            // 
            // colUser
            // 
            this.colUser.Caption = "操作员";
            this.colUser.FieldName = "user_name";
            this.colUser.Name = "colUser";
            this.colUser.Visible = true;
            this.colUser.VisibleIndex = 6;
            this.colUser.Width = 80;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnClose);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 375);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(634, 46);
            this.pnlBottom.TabIndex = 1;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(533, 11);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(91, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "关闭";
            // 
            // FPriceHistory
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(634, 421);
            this.Controls.Add(this.gcHistory);
            this.Controls.Add(this.pnlBottom);
            this.MaximizeBox = false;
            this.Name = "FPriceHistory";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "历史价格";
            this.Load += new System.EventHandler(this.LoadEvent);
            ((System.ComponentModel.ISupportInitialize)(this.gcHistory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvHistory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBottom)).EndInit();
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraGrid.GridControl gcHistory;
        private DevExpress.XtraGrid.Views.Grid.GridView gvHistory;
        private DevExpress.XtraGrid.Columns.GridColumn colDate;
        private DevExpress.XtraGrid.Columns.GridColumn colWarehouse;
        private DevExpress.XtraGrid.Columns.GridColumn colOldInPrice;
        private DevExpress.XtraGrid.Columns.GridColumn colNewInPrice;
        private DevExpress.XtraGrid.Columns.GridColumn colOldPrice;
        private DevExpress.XtraGrid.Columns.GridColumn colNewPrice;
        private DevExpress.XtraGrid.Columns.GridColumn colUser;
        private DevExpress.XtraEditors.PanelControl pnlBottom;
        private DevExpress.XtraEditors.SimpleButton btnClose;
    }
}
