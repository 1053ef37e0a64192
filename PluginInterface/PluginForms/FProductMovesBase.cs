/*
 * On load the form fills lueWarehouse with the user's warehouses and replays the product's moves;
 * choosing another warehouse replays them again. LoadMoves runs one query and walks the rows in
 * date then id order, carrying the running state in the protected fields and writing five computed
 * columns into each row. Subclasses hook into that walk: Reset once before the first row, Receive
 * for each incoming quantity and Issue for each outgoing one, both called before Balance and Value
 * change, so they see the stock as it stood before the move.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PluginInterface;

namespace PluginForms
{
    /// <summary>Movement ledger of product group_num in the warehouse of lueWarehouse (set by the caller before showing; changing
    /// it reloads): its moves (sto_moves) oldest first with running balance. Receive/Issue price the moves: this base issues at the
    /// moving average (stock value ÷ balance); subclasses replace the costing. Cost columns show only with is_can_see_cost.</summary>
    public class FProductMovesBase : FormPlugin
    {
        DataSet ds = new DataSet();
        public string group_num = string.Empty;
        /// <summary>
        /// Quantity on hand, its total value and the last unit cost used; they hold meaning only
        /// during a replay and are read by Issue.
        /// </summary>
        protected decimal Balance, Value, LastCost;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        public DevExpress.XtraEditors.LookUpEdit lueWarehouse;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn colDate;
        private DevExpress.XtraGrid.Columns.GridColumn colMoveType;
        private DevExpress.XtraGrid.Columns.GridColumn colDocNo;
        private DevExpress.XtraGrid.Columns.GridColumn colSupplier;
        private DevExpress.XtraGrid.Columns.GridColumn colInQty;
        private DevExpress.XtraGrid.Columns.GridColumn colOutQty;
        private DevExpress.XtraGrid.Columns.GridColumn colBalance;
        private DevExpress.XtraGrid.Columns.GridColumn colUnitCost;
        private DevExpress.XtraGrid.Columns.GridColumn colAmount;
        private DevExpress.XtraGrid.Columns.GridColumn colAvgCost;
        private DevExpress.XtraGrid.Columns.GridColumn colStockValue;
        private DevExpress.XtraGrid.Columns.GridColumn colNotes;

        public FProductMovesBase()
        {
            InitializeComponent();
        }

        /// <summary>False: a plain in/out list, the cost columns stay hidden.</summary>
        protected virtual bool HasCost { get { return true; } }
        /// <summary>
        /// Called after the base fields are zeroed on every reload, so any costing state a subclass
        /// keeps is rebuilt from the first move.
        /// </summary>
        protected virtual void Reset() { }
        /// <summary>qty comes in at unit price price.</summary>
        protected virtual void Receive(decimal qty, decimal price) { }
        /// <summary>The cost of qty going out.</summary>
        protected virtual decimal Issue(decimal qty) { return qty * (Balance > 0 ? Value / Balance : LastCost); }

        private void FProductMovesBase_Load(object sender, EventArgs e)
        {
            // Runs once per load, so the title gets a single suffix.
            this.Text += " - " + group_num;
            // The procedure's bare name contains no white space, so Fill runs it as a stored
            // procedure with this queued @user_id.
            DBRes.AddParam(new SqlParameter("@user_id", SqlDbType.Int)).Value = UserID;
            DBRes.Fill(ds, "ooo_pkg_001_query_active_warehouse", "warehouse");
            // isLoading is still true here, so setting the data source triggers no reload; the
            // first LoadMoves uses the EditValue the caller set.
            lueWarehouse.Properties.DataSource = ds.Tables["warehouse"];
            LoadMoves();
            // Balance stays visible either way; only the four money columns are hidden.
            if (!is_can_see_cost || !HasCost)
                colUnitCost.Visible = colAmount.Visible = colAvgCost.Visible = colStockValue.Visible = false;
            isLoading = false;
        }

        private void lueWarehouse_EditValueChanged(object sender, EventArgs e)
        {
            // Skips change events raised while the form is still loading.
            if (isLoading) return;
            LoadMoves();
        }

        void LoadMoves()
        {
            DataSet d = new DataSet();
            DBRes.AddParam(new SqlParameter("@group_num", SqlDbType.NVarChar, 200)).Value = group_num;
            // With no warehouse chosen the parameter becomes DBNull, and "warehouse_id = NULL"
            // matches no row, so the grid comes up empty.
            DBRes.AddParam(new SqlParameter("@warehouse_id", SqlDbType.Int)).Value = NULL.Contains(lueWarehouse.EditValue) ? null : (object)Convert.ToInt32(lueWarehouse.EditValue);
            DBRes.Fill(d,
                "SELECT m.id, m.date, CASE m.move_type WHEN 'IN' THEN N'進貨' WHEN 'OUT' THEN N'銷貨' WHEN 'ADJ' THEN N'調整' "
                + "WHEN 'UNIT' THEN N'單位轉換' WHEN 'REPL' THEN N'商品替換' ELSE m.move_type END AS move_type, m.doc_no, "
                + "t.cName AS supplier_name, m.in_qty, m.out_qty, m.price, m.notes "
                + "FROM sto_moves m LEFT JOIN Taviur t ON t.iTaviur = m.supplier_id "
                + "WHERE m.group_num = @group_num AND m.warehouse_id = @warehouse_id ORDER BY m.date, m.id", "moves");
            DataTable t = d.Tables["moves"];
            // If the query failed, Fill still leaves an empty "moves" table in this new DataSet,
            // so the columns are added and the loop runs over no rows.
            foreach (string c in new[] { "balance", "unit_cost", "amount", "avg_cost", "stock_value" })
                t.Columns.Add(c, typeof(decimal));
            Balance = Value = LastCost = 0;
            Reset();
            foreach (DataRow r in t.Rows)
            {
                decimal qin = NULL.Contains(r["in_qty"]) ? 0 : Convert.ToDecimal(r["in_qty"]);
                decimal qout = NULL.Contains(r["out_qty"]) ? 0 : Convert.ToDecimal(r["out_qty"]);
                decimal amount = 0;
                if (qin != 0)
                {
                    // A receipt without a price comes in at the current average, e.g. Balance 10
                    // and Value 50 give 5, or at LastCost when nothing is on hand.
                    decimal p = NULL.Contains(r["price"]) ? (Balance > 0 ? Value / Balance : LastCost) : Convert.ToDecimal(r["price"]);
                    Receive(qin, p);
                    LastCost = p;
                    Balance += qin;
                    Value += qin * p;
                    amount += qin * p;
                }
                if (qout != 0)
                {
                    // With the base Issue, Balance 10, Value 50 and 4 out cost 20, leaving Balance
                    // 6 and Value 30.
                    decimal c = Issue(qout);
                    Balance -= qout;
                    Value -= c;
                    amount += c;
                    // On rows that both receive and issue, LastCost keeps the receipt price.
                    if (qin == 0) LastCost = c / qout;
                }
                r["balance"] = Balance;
                r["amount"] = Math.Round(amount, 4);
                // E.g. 2 in at 5 plus 1 out costing 5 gives amount 15 and unit_cost 15 / 3 = 5;
                // rows with no quantity leave unit_cost empty, and avg_cost stays empty while
                // Balance is 0.
                if (qin + qout != 0) r["unit_cost"] = Math.Round(amount / (qin + qout), 4);
                r["stock_value"] = Math.Round(Value, 4);
                if (Balance != 0) r["avg_cost"] = Math.Round(Value / Balance, 4);
            }
            // The new table replaces the old one, so each reload rebinds the grid.
            gridControl1.DataSource = t;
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
            this.lueWarehouse = new DevExpress.XtraEditors.LookUpEdit();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMoveType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDocNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSupplier = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInQty = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOutQty = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBalance = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUnitCost = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAvgCost = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStockValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNotes = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lueWarehouse.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.labelControl1);
            this.panelControl1.Controls.Add(this.lueWarehouse);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(944, 40);
            this.panelControl1.TabIndex = 0;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(12, 13);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(24, 14);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "倉庫";
            // 
            // lueWarehouse
            // 
            this.lueWarehouse.Location = new System.Drawing.Point(48, 10);
            this.lueWarehouse.Name = "lueWarehouse";
            this.lueWarehouse.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lueWarehouse.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("name", "倉庫")});
            this.lueWarehouse.Properties.DisplayMember = "name";
            this.lueWarehouse.Properties.NullText = "";
            this.lueWarehouse.Properties.ValueMember = "id";
            this.lueWarehouse.Size = new System.Drawing.Size(160, 20);
            this.lueWarehouse.TabIndex = 1;
            this.lueWarehouse.EditValueChanged += new System.EventHandler(this.lueWarehouse_EditValueChanged);
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.Location = new System.Drawing.Point(0, 40);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(944, 381);
            this.gridControl1.TabIndex = 2;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colDate, this.colMoveType, this.colDocNo, this.colSupplier, this.colInQty, this.colOutQty,
            this.colBalance, this.colUnitCost, this.colAmount, this.colAvgCost, this.colStockValue, this.colNotes});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // colDate
            // 
            this.colDate.Caption = "日期";
            this.colDate.DisplayFormat.FormatString = "yyyy/MM/dd HH:mm";
            this.colDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colDate.FieldName = "date";
            this.colDate.Name = "colDate";
            this.colDate.Visible = true;
            this.colDate.VisibleIndex = 0;
            this.colDate.Width = 110;
            // 
            // colMoveType
            // 
            this.colMoveType.Caption = "類別";
            this.colMoveType.FieldName = "move_type";
            this.colMoveType.Name = "colMoveType";
            this.colMoveType.Visible = true;
            this.colMoveType.VisibleIndex = 1;
            // 
            // colDocNo
            // 
            this.colDocNo.Caption = "單號";
            this.colDocNo.FieldName = "doc_no";
            this.colDocNo.Name = "colDocNo";
            this.colDocNo.Visible = true;
            this.colDocNo.VisibleIndex = 2;
            this.colDocNo.Width = 100;
            // 
            // colSupplier
            // 
            this.colSupplier.Caption = "供應商";
            this.colSupplier.FieldName = "supplier_name";
            this.colSupplier.Name = "colSupplier";
            this.colSupplier.Visible = true;
            this.colSupplier.VisibleIndex = 3;
            this.colSupplier.Width = 100;
            // 
            // colInQty
            // 
            this.colInQty.Caption = "入庫量";
            this.colInQty.DisplayFormat.FormatString = "n2";
            this.colInQty.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colInQty.FieldName = "in_qty";
            this.colInQty.Name = "colInQty";
            this.colInQty.Visible = true;
            this.colInQty.VisibleIndex = 4;
            // 
            // colOutQty
            // 
            this.colOutQty.Caption = "出庫量";
            this.colOutQty.DisplayFormat.FormatString = "n2";
            this.colOutQty.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colOutQty.FieldName = "out_qty";
            this.colOutQty.Name = "colOutQty";
            this.colOutQty.Visible = true;
            this.colOutQty.VisibleIndex = 5;
            // 
            // colBalance
            // 
            this.colBalance.Caption = "結存量";
            this.colBalance.DisplayFormat.FormatString = "n2";
            this.colBalance.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colBalance.FieldName = "balance";
            this.colBalance.Name = "colBalance";
            this.colBalance.Visible = true;
            this.colBalance.VisibleIndex = 6;
            // 
            // colUnitCost
            // 
            this.colUnitCost.Caption = "單位成本";
            this.colUnitCost.DisplayFormat.FormatString = "n4";
            this.colUnitCost.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colUnitCost.FieldName = "unit_cost";
            this.colUnitCost.Name = "colUnitCost";
            this.colUnitCost.Visible = true;
            this.colUnitCost.VisibleIndex = 7;
            // 
            // colAmount
            // 
            this.colAmount.Caption = "成本金額";
            this.colAmount.DisplayFormat.FormatString = "n2";
            this.colAmount.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colAmount.FieldName = "amount";
            this.colAmount.Name = "colAmount";
            this.colAmount.Visible = true;
            this.colAmount.VisibleIndex = 8;
            // 
            // colAvgCost
            // 
            this.colAvgCost.Caption = "結存單價";
            this.colAvgCost.DisplayFormat.FormatString = "n4";
            this.colAvgCost.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colAvgCost.FieldName = "avg_cost";
            this.colAvgCost.Name = "colAvgCost";
            this.colAvgCost.Visible = true;
            this.colAvgCost.VisibleIndex = 9;
            // 
            // colStockValue
            // 
            this.colStockValue.Caption = "結存金額";
            this.colStockValue.DisplayFormat.FormatString = "n2";
            this.colStockValue.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colStockValue.FieldName = "stock_value";
            this.colStockValue.Name = "colStockValue";
            this.colStockValue.Visible = true;
            this.colStockValue.VisibleIndex = 10;
            // 
            // colNotes
            // 
            this.colNotes.Caption = "備註";
            this.colNotes.FieldName = "notes";
            this.colNotes.Name = "colNotes";
            this.colNotes.Visible = true;
            this.colNotes.VisibleIndex = 11;
            this.colNotes.Width = 150;
            // 
            // FProductMovesBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(944, 421);
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.panelControl1);
            this.Name = "FProductMovesBase";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "異動明細";
            this.Load += new System.EventHandler(this.FProductMovesBase_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lueWarehouse.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
