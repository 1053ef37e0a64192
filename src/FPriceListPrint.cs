/*
 * Shows one warehouse's price list in a read-only grid and prints it as a paged preview. On Load,
 * a single query fills the price_list table, and the table is bound to the grid. The print handler
 * reads from the grid view rather than the table, so the printout follows the user's filter and
 * sort. A row counter shared by the page handler carries the position across pages.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Printing;
using PluginInterface;

namespace Sto_Product
{
    /// <summary>價格表: the live products with their prices in warehouse_id; 預覽列印 prints the grid's rows (as filtered and
    /// sorted) through FormPlugin.ShowPrint as a print preview.</summary>
    public class FPriceListPrint : FormPlugin
    {
        DataSet ds = new DataSet();
        public int warehouse_id = -1;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton btnPrint;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn colGroupNum;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraGrid.Columns.GridColumn colUnit;
        private DevExpress.XtraGrid.Columns.GridColumn colSpec;
        private DevExpress.XtraGrid.Columns.GridColumn colBarcode;
        private DevExpress.XtraGrid.Columns.GridColumn colPrice;
        private DevExpress.XtraGrid.Columns.GridColumn colPriceTax;

        public FPriceListPrint()
        {
            InitializeComponent();
            btnPrint.Image = (Image)_static.rm.GetObject("form_print_16x16");
        }

        private void FPriceListPrint_Load(object sender, EventArgs e)
        {
            DBRes.AddParam(new SqlParameter("@warehouse_id", SqlDbType.Int)).Value = warehouse_id;
            // Every product with is_mark = 0 is listed; one with no price row for this warehouse
            // gets null price and price_tax. The barcode shown is the lowest of its barcodes. The
            // tax rate is the largest tax_rate setting, or 0 when there is none, so a rate of 0.05
            // turns a price of 100 into 105.
            DBRes.Fill(ds,
                "SELECT p.id, p.group_num, p.name, un.name AS unit, p.spec, "
                + "(SELECT MIN(b.barcode) FROM pro_product_barcode b WHERE b.product_code = p.group_num) AS barcode, "
                + "pw.user_out_price AS price, pw.user_out_price * (1 + tx.rate) AS price_tax, w.name AS warehouse_name "
                + "FROM sto_products p LEFT JOIN pro_unit un ON un.id = p.unit_id "
                + "LEFT JOIN pro_product_warehouse pw ON pw.product_code = p.group_num AND pw.warehouse_id = @warehouse_id "
                + "LEFT JOIN sto_warehouse w ON w.id = @warehouse_id "
                + "CROSS JOIN (SELECT COALESCE(MAX(CAST(value AS DECIMAL(18,4))), 0) AS rate FROM app_config WHERE name = 'tax_rate') tx "
                + "WHERE p.is_mark = 0 ORDER BY p.group_num", "price_list");
            DataTable t = ds.Tables["price_list"];
            // The warehouse is joined on the parameter, so every row has the same name and row 0
            // suffices; with no rows the title stays 價格表.
            if (t.Rows.Count > 0) this.Text = "價格表 - " + Convert.ToString(t.Rows[0]["warehouse_name"]);
            gridControl1.DataSource = t;
            isLoading = false;
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            string[] fields = { "group_num", "name", "unit", "spec", "barcode", "price", "price_tax" };
            // The fractions sum to 1.00, so the seven columns span the margin width exactly; on a
            // 650-unit margin the name column gets 0.28 × 650 = 182.
            float[] widths = { 0.14f, 0.28f, 0.07f, 0.14f, 0.17f, 0.10f, 0.10f };
            int row = 0;
            PrintDocument doc = new PrintDocument();
            doc.DocumentName = this.Text;
            // Each print run restarts at the first row instead of where a previous run of this
            // document stopped.
            doc.BeginPrint += (s, a) => row = 0;
            doc.PrintPage += (s, a) =>
            {
                Rectangle m = a.MarginBounds;
                using (Font title = new Font(this.Font.FontFamily, 14, FontStyle.Bold))
                using (Font font = new Font(this.Font.FontFamily, 9))
                using (Font bold = new Font(this.Font.FontFamily, 9, FontStyle.Bold))
                {
                    // The title, headers and rule are redrawn at the top of every page.
                    float y = m.Top, h = font.GetHeight(a.Graphics) + 4;
                    a.Graphics.DrawString(this.Text + "    " + DateTime.Now.ToString("yyyy/MM/dd"), title, Brushes.Black, m.Left, y);
                    y += title.GetHeight(a.Graphics) + 8;
                    float x = m.Left;
                    for (int i = 0; i < fields.Length; i++)
                    {
                        a.Graphics.DrawString(gridView1.Columns[fields[i]].Caption, bold, Brushes.Black, new RectangleF(x, y, widths[i] * m.Width, h));
                        x += widths[i] * m.Width;
                    }
                    y += h;
                    a.Graphics.DrawLine(Pens.Black, m.Left, y, m.Right, y);
                    // A row is drawn only if it fits above the bottom margin. With h = 18 and 850
                    // units left, 47 rows fit and the 48th starts the next page. An empty grid
                    // prints a single page of headers.
                    for (; row < gridView1.RowCount && y + h <= m.Bottom; row++, y += h)
                    {
                        x = m.Left;
                        for (int i = 0; i < fields.Length; i++)
                        {
                            // Using display text keeps the grid's n2 price format, and row indices
                            // follow the view's filtered, sorted order.
                            a.Graphics.DrawString(gridView1.GetRowCellDisplayText(row, gridView1.Columns[fields[i]]), font, Brushes.Black,
                                new RectangleF(x, y + 2, widths[i] * m.Width, h));
                            x += widths[i] * m.Width;
                        }
                    }
                    a.HasMorePages = row < gridView1.RowCount;
                }
            };
            ShowPrint(doc);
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
            this.btnPrint = new DevExpress.XtraEditors.SimpleButton();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colGroupNum = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUnit = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSpec = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBarcode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPrice = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPriceTax = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.btnPrint);
            this.panelControl1.Controls.Add(this.btnClose);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.Location = new System.Drawing.Point(0, 361);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(724, 40);
            this.panelControl1.TabIndex = 1;
            // 
            // btnPrint
            // 
            this.btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrint.Location = new System.Drawing.Point(526, 8);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(100, 23);
            this.btnPrint.TabIndex = 0;
            this.btnPrint.Text = "預覽列印";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(632, 8);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "關閉";
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.Location = new System.Drawing.Point(0, 0);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(724, 361);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colGroupNum, this.colName, this.colUnit, this.colSpec, this.colBarcode, this.colPrice, this.colPriceTax});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsView.ShowAutoFilterRow = true;
            this.gridView1.OptionsView.ShowFooter = true;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // colGroupNum
            // 
            this.colGroupNum.Caption = "商品編號";
            this.colGroupNum.FieldName = "group_num";
            this.colGroupNum.Name = "colGroupNum";
            this.colGroupNum.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Count, "group_num", "{0:n0}")});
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
            // colUnit
            // 
            this.colUnit.Caption = "單位";
            this.colUnit.FieldName = "unit";
            this.colUnit.Name = "colUnit";
            this.colUnit.Visible = true;
            this.colUnit.VisibleIndex = 2;
            this.colUnit.Width = 50;
            // 
            // colSpec
            // 
            this.colSpec.Caption = "規格";
            this.colSpec.FieldName = "spec";
            this.colSpec.Name = "colSpec";
            this.colSpec.Visible = true;
            this.colSpec.VisibleIndex = 3;
            this.colSpec.Width = 100;
            // 
            // colBarcode
            // 
            this.colBarcode.Caption = "條碼";
            this.colBarcode.FieldName = "barcode";
            this.colBarcode.Name = "colBarcode";
            this.colBarcode.Visible = true;
            this.colBarcode.VisibleIndex = 4;
            this.colBarcode.Width = 120;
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
            // colPriceTax
            // 
            this.colPriceTax.Caption = "含稅";
            this.colPriceTax.DisplayFormat.FormatString = "n2";
            this.colPriceTax.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colPriceTax.FieldName = "price_tax";
            this.colPriceTax.Name = "colPriceTax";
            this.colPriceTax.Visible = true;
            this.colPriceTax.VisibleIndex = 6;
            // 
            // FPriceListPrint
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(724, 401);
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.panelControl1);
            this.Name = "FPriceListPrint";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "價格表";
            this.Load += new System.EventHandler(this.FPriceListPrint_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
