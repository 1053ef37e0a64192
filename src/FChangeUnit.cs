/*
 * A dialog that loads one product by i_ID for the active warehouse, shows its stock, and saves a
 * unit change through spGoodsCard_DML 'EDIT'. Load fills two unit pickers: btnUnit from the user's
 * Unit rows, preselected from the user's default setting, and btnFrUnit from ProdUnit, preset to
 * the product's unit_id. Typing a rate into cedRate rescales the stock shown from the loaded
 * value. btnOK_Click validates the input and hands ChangeUnit_DBTask and ChangeUnit_Finished to
 * ShowLoading. When DefaultSettings.is_OF_DB is set, the DB task also calls
 * ChangeUnit_TransactionSQLForDML inside the same transaction before committing, and every query
 * result lands in the shared DataSet ds.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using PluginInterface;
using System.ComponentModel;
using System.Data.SqlClient;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using System.Collections.Generic;

namespace Sto_Product
{
    /// <summary>
    /// i_ID must hold the product id before the form loads, because Load passes it to
    /// spSelectProducts and reads Rows[0] of the result.
    /// </summary>
    public class FChangeUnit : FormPlugin
    {
        //DATASET
        DataSet ds = new DataSet();

        //GLOBAL VARIABLES
        public int i_ID = -1;
        /// <summary>
        /// Holds the stock as it was read at load, so rate changes never compound: with 10 loaded,
        /// a rate of 2.5 shows 25, and changing the rate to 3 shows 30, not 75.
        /// </summary>
        decimal loadedStock;

        //CONTROLS
        private IContainer components = null;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.LabelControl lbProdModelNo;
        private DevExpress.XtraEditors.MemoEdit meNote;
        private DevExpress.XtraEditors.LabelControl lbNote;
        private DevExpress.XtraEditors.TextEdit txtProdCode;
        private DevExpress.XtraEditors.LabelControl lbProdCode;
        private DevExpress.XtraEditors.CalcEdit cedRate;
        private PluginInterface._btnEdit btnFrUnit;
        private DevExpress.XtraEditors.LabelControl lbFrUnit;
        private DevExpress.XtraEditors.LabelControl lbProdType;
        private DevExpress.XtraEditors.CalcEdit cedStock;
        private DevExpress.XtraEditors.LabelControl lbTitle;
        private DevExpress.XtraEditors.LabelControl chProdUnitStock;
        private DevExpress.XtraEditors.CheckEdit chEditRemark;
        private DevExpress.XtraEditors.SimpleButton btPlak;
        private DevExpress.XtraEditors.SimpleButton btPlus;
        private DevExpress.XtraEditors.LabelControl lbWarehouseGr;
        private PluginInterface._btnEdit btnUnit;
        public DevExpress.XtraEditors.TextEdit tbName;
        private DevExpress.XtraEditors.LabelControl label1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl3;

        public FChangeUnit()
        {
            // The button images are assigned after InitializeComponent because the buttons only
            // exist once it has run.
            InitializeComponent();

            //ADDING IMAGES FOR THE BUTTONS
            btnOK.Image = (Image)_static.rm.GetObject("refresh");
            btnCancel.Image = (Image)_static.rm.GetObject("plus");
        }

        //RELEASE THE TOPMOST STATE OF THE FORM
        void FChangeUnit_OnTopMost()
        {
            // Subscribed to the _topmost event of both unit pickers in Load, so either picker can
            // clear this form's TopMost flag.
            this.TopMost = false;
        }

        //EVENT HANDLER FOR FORM LOAD
        void FChangeUnit_Load(object sender, EventArgs e)
        {
            //UNIT CONTROL
            btnUnit._moduleName = "Unit";
            // The list is limited to the current user's Unit rows, ordered by Remark and then
            // Name, and the picker shows the Name column.
            btnUnit._sSQL = "SELECT Unit.* FROM Unit WHERE user_id = " + UserID.ToString() + " ORDER BY Remark,Name";
            btnUnit._sViewValue = "Name";
            //END UNIT CONTROL
            btnUnit._topmost += new _btnEdit.topmost(FChangeUnit_OnTopMost);
            DBRes.Fill(ds, "Exec spTraceUserDefaultSetting " + UserID.ToString(), "DefSetting1");
            // The default unit is preselected only when the setting query returns a row whose
            // first column is not in NULL; otherwise _choosed_id stays -1 from
            // InitializeComponent, and btnOK_Click rejects that.
            if (ds.Tables["DefSetting1"].Rows.Count > 0 && !NULL.Contains(ds.Tables["DefSetting1"].Rows[0][0])) btnUnit._choosed_id = Convert.ToInt32(ds.Tables["DefSetting1"].Rows[0][0]);
            //END OF DEFAULT UNIT CONTROL

            //ORIGINAL UNIT CONTROL
            btnFrUnit._moduleName = "ProdUnit";
            // This picker lists every ProdUnit row with no user filter and shows the unit column.
            btnFrUnit._sSQL = "SELECT ProdUnit.* FROM ProdUnit ORDER BY unit_id";
            btnFrUnit._sViewValue = "unit";
            //END ORIGINAL UNIT CONTROL
            btnFrUnit._topmost += new _btnEdit.topmost(FChangeUnit_OnTopMost);
            // Reuses the "DefSetting1" table name; Fill replaces its rows, so Rows[0] is the product
            // row. Throws if no row comes back.
            DBRes.Fill(ds, "EXEC spSelectProducts " + DefaultSettings.active_warehouse_id.ToString() + ", " + i_ID.ToString(), "DefSetting1");
            DataRow dr = ds.Tables["DefSetting1"].Rows[0];
            txtProdCode.EditValue = dr["warehouse"];
            tbName.EditValue = dr["name"];
            if (!NULL.Contains(dr["unit_id"]))
                btnFrUnit._choosed_id = Convert.ToInt32(dr["unit_id"]);
            cedStock.EditValue = dr["stock"];
            loadedStock = Convert.ToDecimal(cedStock.EditValue);
            meNote.EditValue = dr["note"];
            // The checkbox is forced on and made read-only, so the chEditRemark rule in
            // btnOK_Click always passes for this form.
            chEditRemark.Checked = true;
            chEditRemark.Properties.ReadOnly = true;
            isLoading = false;
        }

        //CHECKING VALIDITY OF UNIT
        void btnOK_Click(object sender, EventArgs e)
        {
            // Messages are collected so that every failed rule shows at once, each on its own
            // line: stock must be above 0, the rate must be above 0 and not exactly 1, and a
            // target unit must be chosen. cedRate starts at 1, so the user has to change it before
            // saving.
            string msg = string.Empty;
            if (cedStock.Value <= 0) msg += "\r\nLagerbe történő belépés nem lehetséges nulla (0) mennyiséggel!";
            if (cedRate.Value <= 0) msg += "\r\nVáltószám nem lehet 0!";
            if (cedRate.Value == 1) msg += "\r\nEzzel a váltószámmal nem lehet mentést végezni!";
            if (!chEditRemark.Checked) msg += "\r\nNem szerkeszthető mező szerkesztése nem engedélyezett!";
            if (btnUnit._choosed_id == -1) msg += "\r\nMértékegység kiválasztása kötelező!";
            if (msg != string.Empty)
            {
                SetOrShowErrMsg(msg);
                return;
            }

            // Any answer other than Yes returns without touching the database.
            if (MessageBox.Show(this, "Biztosan folytatja ?", "MÓDOSÍTÁS", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            ShowLoading(ChangeUnit_DBTask, ChangeUnit_Finished);
        }

        //INSERT AND UPDATE DATA IN TABLES
        bool ChangeUnit_TransactionSQLForDML(SqlTransaction tra, string ls_value, string ls_table)
        {
            // The helper uses the caller's transaction when it still has a connection; otherwise
            // it opens its own on Conn and commits it at the end. ls_table is joined into the SQL
            // as a table name, and ls_value is bound as @p1 for the name column.
            bool lb_internalTrans = false;
            if (tra != null && tra.Connection != null) lb_internalTrans = true;

            if (!lb_internalTrans) tra = Conn.BeginTransaction();
            SqlCommand cmdInsert = new SqlCommand(string.Empty, Conn);
            cmdInsert.Transaction = tra;
            // The INSERT adds a row stamped with GETDATE(). The UPDATE then rewrites the remark of
            // each row whose remark is null or lacks the "- Rö" prefix: the date (style 102 with
            // dots turned into dashes), the time (style 108) and the user's full name go in front.
            // Rows that already carry the prefix are skipped, so running it again leaves them
            // alone.
            cmdInsert.CommandText = "INSERT INTO " + ls_table + "(name,user_id,remark) VALUES(@p1, @p6, GETDATE())" +
                                    "; UPDATE x SET remark = case when remark is not null then  " +
                                    "'- Rögzítve: ' + REPLACE(CONVERT (varchar(50), remark, 102), '.', '-') + ' ' + stuff( CONVERT (varchar(50), remark, 108), 9, 0, '') + '" +
                                    " ,' +  (select max(firstname+' '+familyname) from users with(nolock) WHERE users.id = x.user_id)  +CHAR(10)+CHAR(13) + x.remark else '' end FROM " + ls_table +
                                    " x WHERE (remark IS NULL OR LEFT(remark, 4) <> N'- Rö')  OR remark IS null";

            SqlParameterCollection prc = cmdInsert.Parameters;
            prc.Add("@p1", SqlDbType.NVarChar, 200).Value = ls_value;
            prc.Add("@p6", SqlDbType.Int).Value = UserID;

            try
            {
                // Only SqlException is caught here, and it rolls back tra even when that
                // transaction belongs to the caller. A negative ex.Number is treated as a lost
                // connection, which leads to closing Conn, checking connectivity and reopening.
                // The method returns false in every one of these cases.
                cmdInsert.ExecuteNonQuery();
            } catch(SqlException ex)
            {
                try
                {
                    tra.Rollback();
                } catch { }
                if (ex.Number >= 0) SetOrShowErrMsg("Hiba: \r\n" + ex.Message);
                else
                {
                    //Kapcsolat megszakadt, vagy nincs
                    //Megpróbálunk újra csatlakozni
                    try
                    {
                        Conn.Close();
                    } catch { }
                    if (CheckForInternetConnection())
                    {
                        try
                        {
                            Conn.Open();
                            // DBRes keeps its own connection reference, so it is pointed at the
                            // reopened Conn.
                            DBRes.conn = Conn;
                        } catch (SqlException ex1)
                        {
                            SetOrShowErrMsg("Hálózati kapcsolat megszakadt:\r\n" + ex1.Message);
                        }
                        if (Conn.State == ConnectionState.Open) SetOrShowErrMsg("Kapcsolat újramegnyitása sikeres!");
                        else SetOrShowErrMsg("Hálózati kapcsolat megszakadt:\r\n" + ex.Message);
                    }
                    else SetOrShowErrMsg("Nincs hálózati kapcsolat!");
                }
                return false;
            }

            cmdInsert.Dispose();
            // Only a transaction this method opened is committed here; a caller's transaction is
            // left for the caller to commit.
            if (!lb_internalTrans) tra.Commit();
            return true;
        }

        //EVENT HANDLER FOR RATE VALUE CHANGED
        void cedRate_EditValueChanged(object sender, EventArgs e)
        {
            // The new stock is always loadedStock times the rate, never the current cedStock value
            // times the rate.
            cedStock.EditValue = loadedStock * cedRate.Value;
        }

        //EVENT HANDLER FOR THE PLAK BUTTON
        void btPlak_Click(object sender, EventArgs e)
        {
            // Only shows a message; no state changes.
            SetOrShowErrMsg("Ez a gomb egyelőre nincs használatban!");
        }

        //EVENT HANDLER FOR THE PLUS BUTTON
        private void btPlus_Click(object sender, EventArgs e)
        {
            // Shows a fixed message and touches no transaction or data.
            SetOrShowErrMsg("----------------------\r\nHiba\r\n----------------------" + Environment.NewLine + Environment.NewLine + "Megszakítva!" +
                Environment.NewLine + Environment.NewLine + "Tranzakciót visszacsináltam.");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The -1 _choosed_id on both pickers and the starting rate of 1 are what
        /// btnOK_Click checks against, and btnCancel with DialogResult Cancel is also the form's
        /// CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FChangeUnit));
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.lbProdModelNo = new DevExpress.XtraEditors.LabelControl();
            this.meNote = new DevExpress.XtraEditors.MemoEdit();
            this.lbNote = new DevExpress.XtraEditors.LabelControl();
            this.tbName = new DevExpress.XtraEditors.TextEdit();
            this.txtProdCode = new DevExpress.XtraEditors.TextEdit();
            this.lbProdCode = new DevExpress.XtraEditors.LabelControl();
            this.cedRate = new DevExpress.XtraEditors.CalcEdit();
            this.btnFrUnit = new PluginInterface._btnEdit();
            this.lbFrUnit = new DevExpress.XtraEditors.LabelControl();
            this.lbProdType = new DevExpress.XtraEditors.LabelControl();
            this.cedStock = new DevExpress.XtraEditors.CalcEdit();
            this.lbTitle = new DevExpress.XtraEditors.LabelControl();
            this.chProdUnitStock = new DevExpress.XtraEditors.LabelControl();
            this.chEditRemark = new DevExpress.XtraEditors.CheckEdit();
            this.btPlak = new DevExpress.XtraEditors.SimpleButton();
            this.btPlus = new DevExpress.XtraEditors.SimpleButton();
            this.lbWarehouseGr = new DevExpress.XtraEditors.LabelControl();
            this.btnUnit = new PluginInterface._btnEdit();
            this.label1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.meNote.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtProdCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cedRate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnFrUnit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cedStock.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chEditRemark.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnUnit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.btnOK);
            this.panelControl1.Controls.Add(this.btnCancel);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.Location = new System.Drawing.Point(0, 430);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(478, 39);
            this.panelControl1.TabIndex = 7;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(266, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(123, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "Mentés";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(395, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Mégsem";
            // 
            // lbProdModelNo
            // 
            this.lbProdModelNo.Location = new System.Drawing.Point(66, 40);
            this.lbProdModelNo.Name = "lbProdModelNo";
            this.lbProdModelNo.Size = new System.Drawing.Size(71, 13);
            this.lbProdModelNo.TabIndex = 7;
            this.lbProdModelNo.Text = "Mennyiség:";
            // 
            // meNote
            // 
            this.meNote.Location = new System.Drawing.Point(143, 351);
            this.meNote.Name = "meNote";
            this.meNote.Properties.ReadOnly = true;
            this.meNote.Size = new System.Drawing.Size(225, 64);
            this.meNote.TabIndex = 6;
            // 
            // lbNote
            // 
            this.lbNote.Location = new System.Drawing.Point(79, 353);
            this.lbNote.Name = "lbNote";
            this.lbNote.Size = new System.Drawing.Size(58, 13);
            this.lbNote.TabIndex = 9;
            this.lbNote.Text = "Megjegyzés:";
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(143, 37);
            this.tbName.Name = "tbName";
            this.tbName.Properties.ReadOnly = true;
            this.tbName.Size = new System.Drawing.Size(225, 20);
            this.tbName.TabIndex = 0;
            // 
            // txtProdCode
            // 
            this.txtProdCode.Location = new System.Drawing.Point(143, 14);
            this.txtProdCode.Name = "txtProdCode";
            this.txtProdCode.Properties.ReadOnly = true;
            this.txtProdCode.Size = new System.Drawing.Size(225, 20);
            this.txtProdCode.TabIndex = 1;
            // 
            // lbProdCode
            // 
            this.lbProdCode.Location = new System.Drawing.Point(69, 17);
            this.lbProdCode.Name = "lbProdCode";
            this.lbProdCode.Size = new System.Drawing.Size(68, 13);
            this.lbProdCode.TabIndex = 15;
            this.lbProdCode.Text = "Cikkszám / Kód:";
            // 
            // cedRate
            // 
            this.cedRate.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.cedRate.Location = new System.Drawing.Point(194, 60);
            this.cedRate.Name = "cedRate";
            this.cedRate.Properties.DisplayFormat.FormatString = "#,##0.####;(#,##0.####)";
            this.cedRate.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.cedRate.Properties.EditFormat.FormatString = "#,##0.####;(#,##0.####)";
            this.cedRate.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.cedRate.Properties.Mask.EditMask = "#,##0.####;(#,##0.####)";
            this.cedRate.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.cedRate.Properties.NullText = "0.0";
            this.cedRate.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cedRate.Size = new System.Drawing.Size(80, 20);
            this.cedRate.TabIndex = 3;
            this.cedRate.TabStop = false;
            this.cedRate.ToolTip = "Készlet";
            this.cedRate.EditValueChanged += new System.EventHandler(this.cedRate_EditValueChanged);
            // 
            // btnFrUnit
            // 
            this.btnFrUnit._choosed_id = -1;
            this.btnFrUnit._moduleName = "";
            this.btnFrUnit._sSQL = "";
            this.btnFrUnit._sViewValue = "";
            this.btnFrUnit._user_id = -1;
            this.btnFrUnit.IsForBarcode = false;
            this.btnFrUnit.Location = new System.Drawing.Point(143, 281);
            this.btnFrUnit.Name = "btnFrUnit";
            this.btnFrUnit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.btnFrUnit.Properties.NullText = "";
            this.btnFrUnit.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this.btnFrUnit.Properties.ShowHeader = false;
            this.btnFrUnit.Size = new System.Drawing.Size(131, 20);
            this.btnFrUnit.TabIndex = 2;
            // 
            // lbFrUnit
            // 
            this.lbFrUnit.Location = new System.Drawing.Point(36, 284);
            this.lbFrUnit.Name = "lbFrUnit";
            this.lbFrUnit.Size = new System.Drawing.Size(101, 13);
            this.lbFrUnit.TabIndex = 62;
            this.lbFrUnit.Text = "Eredeti:";
            // 
            // lbProdType
            // 
            this.lbProdType.Location = new System.Drawing.Point(52, 261);
            this.lbProdType.Name = "lbProdType";
            this.lbProdType.Size = new System.Drawing.Size(85, 13);
            this.lbProdType.TabIndex = 66;
            this.lbProdType.Text = "Új:";
            // 
            // cedStock
            // 
            this.cedStock.Location = new System.Drawing.Point(143, 258);
            this.cedStock.Name = "cedStock";
            this.cedStock.Properties.DisplayFormat.FormatString = "#,##0.####;(#,##0.####)";
            this.cedStock.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.cedStock.Properties.EditFormat.FormatString = "#,##0.####;(#,##0.####)";
            this.cedStock.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.cedStock.Properties.Mask.EditMask = "#,##0.####;(#,##0.####)";
            this.cedStock.Properties.NullText = "0.0";
            this.cedStock.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cedStock.Size = new System.Drawing.Size(131, 20);
            this.cedStock.TabIndex = 5;
            // 
            // lbTitle
            // 
            this.lbTitle.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.lbTitle.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lbTitle.Location = new System.Drawing.Point(7, 86);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new System.Drawing.Size(463, 130);
            this.lbTitle.TabIndex = 67;
            this.lbTitle.Text = resources.GetString("lbTitle.Text");
            // 
            // chProdUnitStock
            // 
            this.chProdUnitStock.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.chProdUnitStock.Location = new System.Drawing.Point(62, 63);
            this.chProdUnitStock.Name = "chProdUnitStock";
            this.chProdUnitStock.Size = new System.Drawing.Size(126, 13);
            this.chProdUnitStock.TabIndex = 68;
            this.chProdUnitStock.Text = "Készlet (feltöltésnél by.):";
            // 
            // chEditRemark
            // 
            this.chEditRemark.Location = new System.Drawing.Point(142, 234);
            this.chEditRemark.Name = "chEditRemark";
            this.chEditRemark.Properties.Caption = "Figyelmen kívül hagyás";
            this.chEditRemark.Size = new System.Drawing.Size(131, 19);
            this.chEditRemark.TabIndex = 71;
            this.chEditRemark.ToolTip = "Szerkeszthetetlen mező szerkesztésének engedélyezése";
            // 
            // btPlak
            // 
            this.btPlak.Location = new System.Drawing.Point(276, 233);
            this.btPlak.Name = "btPlak";
            this.btPlak.Size = new System.Drawing.Size(25, 21);
            this.btPlak.TabIndex = 72;
            this.btPlak.Text = "simpleButton3";
            this.btPlak.Click += new System.EventHandler(this.btPlak_Click);
            // 
            // btPlus
            // 
            this.btPlus.Location = new System.Drawing.Point(276, 59);
            this.btPlus.Name = "btPlus";
            this.btPlus.Size = new System.Drawing.Size(25, 21);
            this.btPlus.TabIndex = 73;
            this.btPlus.Text = "simpleButton3";
            this.btPlus.Click += new System.EventHandler(this.btPlus_Click);
            // 
            // lbWarehouseGr
            // 
            this.lbWarehouseGr.Location = new System.Drawing.Point(77, 331);
            this.lbWarehouseGr.Name = "lbWarehouseGr";
            this.lbWarehouseGr.Size = new System.Drawing.Size(60, 13);
            this.lbWarehouseGr.TabIndex = 75;
            this.lbWarehouseGr.Text = "Raktár:";
            // 
            // btnUnit
            // 
            this.btnUnit._choosed_id = -1;
            this.btnUnit._moduleName = "";
            this.btnUnit._sSQL = "";
            this.btnUnit._sViewValue = "";
            this.btnUnit._user_id = -1;
            this.btnUnit.IsForBarcode = false;
            this.btnUnit.Location = new System.Drawing.Point(143, 328);
            this.btnUnit.Name = "btnUnit";
            this.btnUnit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.btnUnit.Properties.NullText = "";
            this.btnUnit.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this.btnUnit.Properties.ShowHeader = false;
            this.btnUnit.Size = new System.Drawing.Size(225, 20);
            this.btnUnit.TabIndex = 76;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(276, 261);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(174, 13);
            this.label1.TabIndex = 77;
            this.label1.Text = "Mértéke";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(276, 284);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(182, 13);
            this.labelControl2.TabIndex = 78;
            this.labelControl2.Text = "A készlet utáni érték már feltöltve";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(77, 311);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(358, 13);
            this.labelControl3.TabIndex = 83;
            this.labelControl3.Text = "Mértéke hozzá";
            // 
            // FChangeUnit
            // 
            this.Appearance.BackColor = System.Drawing.Color.White;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(478, 469);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnUnit);
            this.Controls.Add(this.lbWarehouseGr);
            this.Controls.Add(this.btPlus);
            this.Controls.Add(this.btPlak);
            this.Controls.Add(this.chEditRemark);
            this.Controls.Add(this.chProdUnitStock);
            this.Controls.Add(this.lbTitle);
            this.Controls.Add(this.lbProdType);
            this.Controls.Add(this.cedStock);
            this.Controls.Add(this.cedRate);
            this.Controls.Add(this.btnFrUnit);
            this.Controls.Add(this.lbFrUnit);
            this.Controls.Add(this.txtProdCode);
            this.Controls.Add(this.lbProdCode);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.lbNote);
            this.Controls.Add(this.meNote);
            this.Controls.Add(this.lbProdModelNo);
            this.Controls.Add(this.panelControl1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FProdBarcode";
            this.ShowIcon = false;
            this.Text = "Raktári készlet belépés";
            this.Load += new System.EventHandler(this.FChangeUnit_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.meNote.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtProdCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cedRate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnFrUnit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cedStock.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chEditRemark.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnUnit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Runs the EDIT call in a transaction it opens on Conn. When offline sync is on, it runs
        /// the per-place DML inside that transaction and commits only if every step succeeds.
        /// </summary>
        private void ChangeUnit_DBTask()
        {
            string ls_tableName = "Units";

            SetProcessMsg("Raktári készlet belépése...");
            // Parameters bind by name, so the order in the EXEC text and the order of the Add
            // calls need not match.
            SqlDataAdapter da = new SqlDataAdapter("Exec spGoodsCard_DML 'EDIT', @p2, @p8, @p3, @p4, @p9, @p5, @p6, @p7", Conn);
            da.SelectCommand.CommandType = CommandType.Text;
            SqlTransaction tra = Conn.BeginTransaction();
            da.SelectCommand.Transaction = tra;
            // The product code sent is the "warehouse" column shown in txtProdCode at load.
            da.SelectCommand.Parameters.Add("@p2", SqlDbType.NVarChar, 200).Value = txtProdCode.EditValue.ToString();
            da.SelectCommand.Parameters.Add("@p8", SqlDbType.Decimal).Value = cedRate.EditValue;
            da.SelectCommand.Parameters.Add("@p3", SqlDbType.Int).Value = btnFrUnit._choosed_id;
            da.SelectCommand.Parameters.Add("@p9", SqlDbType.Int).Value = btnUnit._choosed_id;
            da.SelectCommand.Parameters.Add("@p5", SqlDbType.Decimal).Value = cedStock.Value;
            da.SelectCommand.Parameters.Add("@p6", SqlDbType.Int).Value = UserID;
            da.SelectCommand.Parameters.Add("@p7", SqlDbType.Bit).Value = true;
            // @p4 records the computer name and the inherited local_macAddress.
            da.SelectCommand.Parameters.Add("@p4", SqlDbType.NVarChar, 500).Value = "Számítógép=" + SystemInformation.ComputerName + ", Mac cím=" + local_macAddress + ".";
            try
            {

                // The rows the procedure returns are stored in ds under "Units", and the offline
                // sync below loops over them.
                da.Fill(ds, ls_tableName);
            } catch (SqlException ex)
            {
                try
                {
                    tra.Rollback();
                } catch { }
                da.SelectCommand.Parameters.Clear();
                da.SelectCommand.Dispose();
                da.Dispose();

                try
                {
                    tra.Rollback();
                } catch { }
                // The same reconnect handling as in ChangeUnit_TransactionSQLForDML, after which
                // the method returns without committing or setting IsDBChanged.
                if (ex.Number >= 0) SetOrShowErrMsg("Hiba: \r\n" + ex.Message);
                else
                {
                    //Kapcsolat megszakadt, vagy nincs
                    //Megpróbálunk újra csatlakozni
                    try
                    {
                        Conn.Close();
                    } catch { }
                    if (CheckForInternetConnection())
                    {
                        try
                        {
                            Conn.Open();
                            DBRes.conn = Conn;
                        } catch (SqlException ex1)
                        {
                            SetOrShowErrMsg("Hálózati kapcsolat megszakadt:\r\n" + ex1.Message);
                        }
                        if (Conn.State == ConnectionState.Open) SetOrShowErrMsg("Kapcsolat újramegnyitása sikeres!");
                        else SetOrShowErrMsg("Hálózati kapcsolat megszakadt:\r\n" + ex.Message);
                    }
                    else SetOrShowErrMsg("Nincs hálózati kapcsolat!");
                }
                return;
            }
            da.SelectCommand.Parameters.Clear();
            da.SelectCommand.Dispose();
            da.Dispose();

            if (DefaultSettings.is_OF_DB) //SZINKRONIZÁLÁS
            {
                SetProcessMsg("Offline adatbázis szinkronizálása...");
                foreach (DataRow dr in ds.Tables[ls_tableName].Rows)
                {
                    // Each returned row's warehouse2_id selects its Places entry, and the lookup
                    // runs on Conn inside tra so it sees the uncommitted EDIT.
                    DBRes.Fill(ds, "Select business_unit, conn_str from Places where id = " + dr["warehouse2_id"].ToString(), "PlacesOffline", CommandType.Text, false, Conn, tra);

                    foreach (DataRow dr2 in ds.Tables["PlacesOffline"].Rows)
                    {
                        string bu = "0";
                        // The table argument becomes "1" when business_unit has a value and "0"
                        // when it is in NULL; conn_str goes in as the value.
                        if (!NULL.Contains(dr2["business_unit"])) bu = "1";

                        // On failure, ChangeUnit_TransactionSQLForDML has already rolled back the
                        // shared transaction, so this returns before Commit.
                        if (!ChangeUnit_TransactionSQLForDML(tra, dr2["conn_str"].ToString(), bu)) return;
                    }
                }
            }
            // Reached only when the EDIT call and every offline step have succeeded; IsDBChanged
            // is set only after the commit.
            tra.Commit();
            IsDBChanged = true;
        }

        //ACTION AFTER THE SUCCESSFUL SQL PROCESS
        private void ChangeUnit_Finished()
        {
            SetOrShowErrMsg("Mértékegység módosítva!");
            // Setting DialogResult to OK closes the form when it is shown modally and reports
            // success to the caller.
            DialogResult = DialogResult.OK;
        }
    }
}
