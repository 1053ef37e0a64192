/*
 * Replaces one product with another in stored data and, in one mode, flags the affected boxes for
 * sync. On load it fills one product table through sp_GetGroupedProducts for warehouse_id and
 * binds it to four lookup editors, which work in two pairs that mirror one product_id each. The OK
 * button checks both products, the count and the chosen operator, asks for confirmation, then
 * hands StatusShow_Do to ShowLoading with StatusShow_Over as the success action. StatusShow_Do
 * runs sp_ChangeProductName in a transaction. When DefaultSettings.is_OF_DB is set, it also
 * updates each box of the returned products through saveBoxStatus on that same transaction before
 * it commits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ZXing;
using ZXing.QrCode;
using ZXing.Common;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using System.Data.SqlClient;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Menu;
using PluginInterface;

namespace Sto_Product
{
    public class FReplaceProduct : PluginInterface.FormPlugin
    {
        #region 声明变量

        /// <summary>
        /// Shared by load and save: it holds the product list, the procedure result table and the
        /// per-product box rows in tb_temp.
        /// </summary>
        private DataSet ds = new DataSet();
        /// <summary>
        /// Name of the product list table; all four lookup editors bind to this one DataTable, so
        /// they offer the same rows.
        /// </summary>
        private string PRODUCT = "tb_StandardProduct";
        #endregion

        #region 构造函数

        public FReplaceProduct()
        {
            InitializeComponent();
            this.btnOK.Image = ((Image)(_static.rm.GetObject("btnOK.Image")));
            this.btnCancel.Image = ((Image)(_static.rm.GetObject("btnCancel.Image")));
        }
        #endregion
        #region 加载窗体触发方法

        public int warehouse_id = -1;

        /// <summary>
        /// Attached to _btnEdit1's _topmost event in FReplaceProduct_Load; it turns off TopMost for
        /// this form when that event fires.
        /// </summary>
        private void topMost_Click()
        {
            this.TopMost = false;
        }

        private void FReplaceProduct_Load(object sender, EventArgs e)
        {
            // The parameter is added to DBRes before Fill runs the stored procedure into the
            // PRODUCT table of ds.
            DBRes.AddParam(new SqlParameter("@warehouse_id", System.Data.SqlDbType.Int)).Value = warehouse_id;
            DBRes.Fill(ds, "sp_GetGroupedProducts", PRODUCT);
            this.lueGroupNum1.Properties.DataSource = ds.Tables[PRODUCT];
            this.lueProductName1.Properties.DataSource = ds.Tables[PRODUCT];
            this.lue.Properties.DataSource = ds.Tables[PRODUCT];
            this.lueProductName2.Properties.DataSource = ds.Tables[PRODUCT];

            this._btnEdit1._moduleName = "MUserProduct";
            // The operator picker starts with _choosed_id at -1, as set in InitializeComponent,
            // and btnOK_Click treats -1 as no operator chosen.
            this._btnEdit1._sSQL = "SELECT product_id,product_name FROM dbo.vUserAuthentProduct WHERE user_id='" + UserID.ToString() + "'";
            this._btnEdit1._sViewValue = "product_name";
            this._btnEdit1._topmost += new _btnEdit.topmost(topMost_Click);
        }


        #endregion

        #region 窗体UI界面触发事件

        /// <summary>
        /// 批次触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        bool isChange1 = true;
        /// <summary>
        /// Setting the partner editor raises that editor's EditValueChanged, which would set this
        /// one back; isChange1 makes the echoed call return early. Example: the user picks id 7 in
        /// lueGroupNum1, the flag goes false, lueProductName1 becomes 7, its handler returns at
        /// once, and the flag is restored.
        /// </summary>
        private void lueGroup_EditValueChanged(object sender, EventArgs e)
        {
            if (!isChange1)
            {
                return;
            }
            isChange1 = false;
            this.lueProductName1.EditValue = this.lueGroupNum1.EditValue;
            isChange1 = true;
        }

        /// <summary>
        /// 产品名称1 触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lueProductName1_EditValueChanged(object sender, EventArgs e)
        {

            if (!isChange1)
            {
                return;
            }
            isChange1 = false;
            this.lueGroupNum1.EditValue = this.lueProductName1.EditValue;
            isChange1 = true;
        }
        bool isChange2 = true;
        /// <summary>
        /// Same mirroring for the second pair, lue and lueProductName2; it uses its own flag,
        /// isChange2, so an update in one pair never suppresses the other pair.
        /// </summary>
        private void lueProductName2_EditValueChanged(object sender, EventArgs e)
        {
            if (!isChange2)
            {
                return;
            }
            isChange2 = false;
            this.lue.EditValue = this.lueProductName2.EditValue;
            isChange2 = true;
        }

        private void lue_EditValueChanged(object sender, EventArgs e)
        {
            if (!isChange2)
            {
                return;
            }
            isChange2 = false;
            this.lueProductName2.EditValue = this.lue.EditValue;
            isChange2 = true;

        }
      

        /// <summary>
        /// Collects every failed check into one message, so the user sees all problems at once;
        /// nothing is saved if any check fails.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {

            ////UI界面校验方法

            string Msg = string.Empty;
            if (NULL.Contains(this.lueProductName1.EditValue))
            {
                Msg = Msg + "产品名称不能为空！" + "\r\n";
            }

            // calcEdit1 starts at 1 and uses the f0 mask, so zero or a negative whole number is
            // what this check rejects.
            if (this.calcEdit1.Value <= decimal.Zero)
            {
                Msg = Msg + "请输入大于0的数字！" + "\r\n";
            }

            if (NULL.Contains(this.lueProductName2.EditValue))
            {
                Msg = Msg + "被替换的产品名称不能为空！" + "\r\n";
            }
            // Both editors hold product_id values, because ValueMember is product_id, so choosing
            // the same product on both sides gives equal strings here.
            if (this.lueProductName1.EditValue != null && this.lueProductName2.EditValue != null && this.lueProductName1.EditValue.ToString() == this.lueProductName2.EditValue.ToString())
            {
                Msg = Msg + "产品名称和被替换的产品名称不能为一样的产品！" + "\r\n";
            }
            if (this._btnEdit1._choosed_id == -1)
            {
                Msg = Msg + "请选择人员。" + "\r\n";
            }

            if (Msg != string.Empty)
            {
                SetOrShowErrMsg(Msg);
                return;
            }

            #region 关闭窗口确认提示信息

            // Only a Yes answer starts the save; ShowLoading runs StatusShow_Do and is given
            // StatusShow_Over as the success action.
            if (MessageBox.Show(this, "你确定要保存产品替换吗？", "保存", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                ShowLoading(new FLoadingForm.TheProcess(StatusShow_Do), new FLoadingForm.TheActionIfSucceed(StatusShow_Over));
            }
            else
            {
                return;
            }
            #endregion
        }

        /// <summary>
        /// 设置盒子同步状态
        /// </summary>
        /// <param name="tran"></param>
        /// <param name="box_code"></param>
        /// <param name="sync_status"></param>
        /// <returns></returns>
        private bool saveBoxStatus(SqlTransaction tran, string box_code, string sync_status)
        {
            // Reuses the caller's transaction when it still has a connection; otherwise it opens
            // its own transaction and commits it at the end. On a SQL error it rolls back
            // whichever transaction it used, including the caller's, and returns false, so the
            // caller must stop and not commit.
            bool have_tran = false;
            if (tran != null && tran.Connection != null)
            {
                have_tran = true;
            }
            if (!have_tran)
            {
                tran = Conn.BeginTransaction();
            }

            SqlCommand thisCmd = new SqlCommand(string.Empty, Conn);
            thisCmd.Transaction = tran;
            // sync_status is placed into the SQL text and also appended to sync_log. Example:
            // sync_log "1" followed by a call with status 2 becomes "12".
            thisCmd.CommandText = @"update tb_XBox001Trace set sync_status=" + sync_status + ",sync_log=isnull(sync_log,'')+cast(" + sync_status + " as nvarchar),sync_by=@oper_by,sync_time=getdate() where box_code=@box_code";

            thisCmd.Parameters.Add("@box_code", SqlDbType.NVarChar, 200).Value = box_code;
            thisCmd.Parameters.Add("@oper_by", SqlDbType.Int).Value = UserID;

            try
            {
                thisCmd.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                try
                {
                    tran.Rollback();
                }
                catch { }

                // A non-negative error number is shown as a plain failure; a negative one takes
                // the reconnect path below.
                if (ex.Number >= 0)
                {
                    SetOrShowErrMsg("替换产品名称失败：" + ex.Message);
                }
                else
                {
                    #region 连接超时
                    try
                    {
                        Conn.Close();
                    }
                    catch { }
                    // The connection is reopened only if CheckForInternetConnection passes. The
                    // new connection is handed to DBRes, and the user is asked to press the
                    // replace button again.
                    if (CheckForInternetConnection())
                    {
                        try
                        {
                            Conn.Open();
                            DBRes.conn = Conn;
                        }
                        catch (SqlException ex2)
                        {
                            SetOrShowErrMsg("保存单据信息时失败：" + ex2.Message);
                        }
                        if (Conn.State == System.Data.ConnectionState.Open)
                        {
                            SetOrShowErrMsg("请点击 替换 按钮 重试操作。");
                        }
                        else
                        {
                            SetOrShowErrMsg("保存单据信息时失败：" + ex.Message);
                        }
                    }
                    else
                    {
                        SetOrShowErrMsg("当前操作无法自动连接服务器。");
                    }
                    #endregion
                }
                return false;
            }
            thisCmd.Dispose();
            if (!have_tran)
            {
                // Commits only a transaction this method began; a transaction passed in by the
                // caller is left for the caller to commit.
                tran.Commit();
            }
            return true;
        }

        #endregion

        #region 临时方法的代码

        private void button1_Click(object sender, EventArgs e)
        {
            // Shows the operating notes for the "?" button beside the count field.
            SetOrShowErrMsg("1、入库管家产品替换 e4: 替换盒中码产品名称" + Environment.NewLine + Environment.NewLine + "2、新版产品替换 e7: 替换盒内产品名称" + Environment.NewLine + Environment.NewLine + "3、那么如果箱、盘子如果不合格怎么办？在按码替换 e2 盒中产品名称里面搜索箱码，在替换 e2 取消箱码参与替换环节");
        }


        #endregion

        /// <summary>
        /// Releases the designer container's components before the base form disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 界面代码


        private System.ComponentModel.IContainer components;

        private DevExpress.XtraEditors.PanelControl panelControl1;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;

        private LabelControl labelControl1;
        private LabelControl labelControl2;


        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LookUpEdit lue;
        public DevExpress.XtraEditors.LookUpEdit lueProductName1;
        public DevExpress.XtraEditors.LookUpEdit lueGroupNum1;
        private DevExpress.XtraEditors.SimpleButton btnTest;
        private DevExpress.XtraEditors.LabelControl labelControl21;
        private DevExpress.XtraEditors.CalcEdit calcEdit1;
        private _btnEdit _btnEdit1;
        private LabelControl labelControl5;
        private LabelControl labelControl6;
        private LabelControl labelControl7;
        private LabelControl labelControl8;
        private LabelControl labelControl9;
        private LabelControl labelControl10;
        public LookUpEdit lueProductName2;

        #region UI代码

        /// <summary>
        /// 
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FReplaceProduct));
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.lueProductName2 = new DevExpress.XtraEditors.LookUpEdit();
            this.lue = new DevExpress.XtraEditors.LookUpEdit();
            this.lueProductName1 = new DevExpress.XtraEditors.LookUpEdit();
            this.lueGroupNum1 = new DevExpress.XtraEditors.LookUpEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.btnTest = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl21 = new DevExpress.XtraEditors.LabelControl();
            this.calcEdit1 = new DevExpress.XtraEditors.CalcEdit();
            this._btnEdit1 = new PluginInterface._btnEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lueProductName2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lueProductName1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lueGroupNum1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calcEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._btnEdit1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.btnOK);
            this.panelControl1.Controls.Add(this.btnCancel);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.Location = new System.Drawing.Point(0, 495);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(558, 39);
            this.panelControl1.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(320, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(149, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "替 换 (&E)";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(475, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "取消(&C)";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(84, 382);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(68, 13);
            this.labelControl1.TabIndex = 48;
            this.labelControl1.Text = "产品名称：";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(84, 404);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(71, 13);
            this.labelControl2.TabIndex = 47;
            this.labelControl2.Text = "替换名字：";
            // 
            // lueProductName2
            // 
            this.lueProductName2.Location = new System.Drawing.Point(173, 401);
            this.lueProductName2.Name = "lueProductName2";
            this.lueProductName2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo), new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus) });
            this.lueProductName2.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("product_name", 200, "产品名称"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("product_id", 100, "产品编号"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("is_used", 40, "启用"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("sort_no", "排序", 100, DevExpress.Utils.FormatType.Numeric, "", true, DevExpress.Utils.HorzAlignment.Default)});
            this.lueProductName2.Properties.DisplayMember = "product_name";
            this.lueProductName2.Properties.NullText = "";
            this.lueProductName2.Properties.PopupWidth = 450;
            this.lueProductName2.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this.lueProductName2.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.lueProductName2.Properties.ValueMember = "product_id";
            this.lueProductName2.Size = new System.Drawing.Size(271, 20);
            this.lueProductName2.TabIndex = 2;
            this.lueProductName2.EditValueChanged += new System.EventHandler(this.lueProductName2_EditValueChanged);
            // 
            // lue
            // 
            this.lue.Location = new System.Drawing.Point(173, 379);
            this.lue.Name = "lue";
            this.lue.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus)});
            this.lue.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("product_id", 100, "编号"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("product_name", 200, "产品名称"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("is_used", 40, "启用"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("sort_no", "排序", 100, DevExpress.Utils.FormatType.Numeric, "", true, DevExpress.Utils.HorzAlignment.Default)});
            this.lue.Properties.DisplayMember = "product_id";
            this.lue.Properties.NullText = "";
            this.lue.Properties.PopupWidth = 450;
            this.lue.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this.lue.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.lue.Properties.ValueMember = "product_id";
            this.lue.Size = new System.Drawing.Size(271, 20);
            this.lue.TabIndex = 1;
            this.lue.EditValueChanged += new System.EventHandler(this.lue_EditValueChanged);
            // 
            // lueProductName1
            // 
            this.lueProductName1.Location = new System.Drawing.Point(173, 160);
            this.lueProductName1.Name = "lueProductName1";
            this.lueProductName1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo), new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus) });
            this.lueProductName1.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("product_name", 200, "产品名称"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("product_id", 100, "产品编号"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("is_used", 40, "启用"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("sort_no", "排序", 100, DevExpress.Utils.FormatType.Numeric, "", true, DevExpress.Utils.HorzAlignment.Default)});
            this.lueProductName1.Properties.DisplayMember = "product_name";
            this.lueProductName1.Properties.NullText = "";
            this.lueProductName1.Properties.PopupWidth = 450;
            this.lueProductName1.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this.lueProductName1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.lueProductName1.Properties.ValueMember = "product_id";
            this.lueProductName1.Size = new System.Drawing.Size(271, 20);
            this.lueProductName1.TabIndex = 2;
            this.lueProductName1.EditValueChanged += new System.EventHandler(this.lueProductName1_EditValueChanged);
            // 
            // lueGroupNum1
            // 
            this.lueGroupNum1.Location = new System.Drawing.Point(173, 138);
            this.lueGroupNum1.Name = "lueGroupNum1";
            this.lueGroupNum1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo), new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus) });
            this.lueGroupNum1.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("product_id", 100, "编号"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("product_name", 200, "产品名称"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("is_used", 40, "启用"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("sort_no", "排序", 100, DevExpress.Utils.FormatType.Numeric, "", true, DevExpress.Utils.HorzAlignment.Default)});
            this.lueGroupNum1.Properties.DisplayMember = "product_id";
            this.lueGroupNum1.Properties.NullText = "";
            this.lueGroupNum1.Properties.PopupWidth = 450;
            this.lueGroupNum1.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this.lueGroupNum1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.lueGroupNum1.Properties.ValueMember = "product_id";
            this.lueGroupNum1.Size = new System.Drawing.Size(271, 20);
            this.lueGroupNum1.TabIndex = 1;
            this.lueGroupNum1.EditValueChanged += new System.EventHandler(this.lueGroup_EditValueChanged);
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(84, 163);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(71, 13);
            this.labelControl3.TabIndex = 47;
            this.labelControl3.Text = "替换名字：";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(84, 141);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(68, 13);
            this.labelControl4.TabIndex = 48;
            this.labelControl4.Text = "产品名称：";
            // 
            // btnTest
            // 
            this.btnTest.Location = new System.Drawing.Point(298, 202);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(25, 21);
            this.btnTest.TabIndex = 76;
            this.btnTest.Text = "?";
            this.btnTest.Click += new System.EventHandler(this.button1_Click);
            // 
            // labelControl21
            // 
            this.labelControl21.Appearance.Font = new System.Drawing.Font("微软雅黑", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl21.Location = new System.Drawing.Point(84, 206);
            this.labelControl21.Name = "labelControl21";
            this.labelControl21.Size = new System.Drawing.Size(126, 13);
            this.labelControl21.TabIndex = 75;
            this.labelControl21.Text = "替换 前查看操作说明";
            // 
            // calcEdit1
            // 
            this.calcEdit1.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.calcEdit1.Location = new System.Drawing.Point(216, 203);
            this.calcEdit1.Name = "calcEdit1";
            this.calcEdit1.Properties.DisplayFormat.FormatString = "f0";
            this.calcEdit1.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.calcEdit1.Properties.EditFormat.FormatString = "f0";
            this.calcEdit1.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.calcEdit1.Properties.Mask.EditMask = "f0";
            this.calcEdit1.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.calcEdit1.Properties.NullText = "键入数字";
            this.calcEdit1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.calcEdit1.Size = new System.Drawing.Size(80, 20);
            this.calcEdit1.TabIndex = 74;
            this.calcEdit1.TabStop = false;
            this.calcEdit1.ToolTip = "每隔几秒播报一次";
            // 
            // _btnEdit1
            // 
            this._btnEdit1._choosed_id = -1;
            this._btnEdit1._moduleName = "";
            this._btnEdit1._sSQL = "";
            this._btnEdit1._sViewValue = "";
            this._btnEdit1._user_id = -1;
            this._btnEdit1.IsForBarcode = false;
            this._btnEdit1.Location = new System.Drawing.Point(173, 469);
            this._btnEdit1.Name = "_btnEdit1";
            this._btnEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus)});
            this._btnEdit1.Properties.NullText = "";
            this._btnEdit1.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this._btnEdit1.Properties.ShowHeader = false;
            this._btnEdit1.Size = new System.Drawing.Size(271, 20);
            this._btnEdit1.TabIndex = 78;
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(84, 472);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(60, 13);
            this.labelControl5.TabIndex = 77;
            this.labelControl5.Text = "操作人员：";
            // 
            // labelControl6
            // 
            this.labelControl6.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.labelControl6.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl6.Location = new System.Drawing.Point(10, 230);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(541, 104);
            this.labelControl6.TabIndex = 79;
            this.labelControl6.Text = resources.GetString("labelControl6.Text");
            // 
            // labelControl7
            // 
            this.labelControl7.Appearance.Font = new System.Drawing.Font("微软雅黑", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl7.Location = new System.Drawing.Point(84, 119);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(187, 13);
            this.labelControl7.TabIndex = 80;
            this.labelControl7.Text = "需要替换的产品信息（产品名）";
            // 
            // labelControl8
            // 
            this.labelControl8.Appearance.Font = new System.Drawing.Font("微软雅黑", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl8.Location = new System.Drawing.Point(84, 360);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(183, 13);
            this.labelControl8.TabIndex = 81;
            this.labelControl8.Text = "需要替换的产品信息（批次）";
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(84, 450);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(358, 13);
            this.labelControl9.TabIndex = 82;
            this.labelControl9.Text = "无论有没有账号密码，请输入工号同源报损出库复核相同登录一致。";
            // 
            // labelControl10
            // 
            this.labelControl10.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.labelControl10.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl10.Location = new System.Drawing.Point(10, 12);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(541, 91);
            this.labelControl10.TabIndex = 83;
            this.labelControl10.Text = resources.GetString("labelControl10.Text");
            // 
            // FReplaceProduct
            // 
            this.Appearance.BackColor = System.Drawing.Color.White;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(558, 534);
            this.Controls.Add(this.labelControl10);
            this.Controls.Add(this.labelControl9);
            this.Controls.Add(this.labelControl8);
            this.Controls.Add(this.lueProductName2);
            this.Controls.Add(this.lueProductName1);
            this.Controls.Add(this.lue);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl7);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.lueGroupNum1);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.labelControl6);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this._btnEdit1);
            this.Controls.Add(this.labelControl5);
            this.Controls.Add(this.btnTest);
            this.Controls.Add(this.labelControl21);
            this.Controls.Add(this.calcEdit1);
            this.Controls.Add(this.panelControl1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FReplaceProduct";
            this.ShowIcon = false;
            this.Text = "替换产品";
            this.Load += new System.EventHandler(this.FReplaceProduct_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lueProductName2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lueProductName1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lueGroupNum1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calcEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._btnEdit1.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        #endregion

        #region 存储数据的代码

        /// <summary>
        /// Runs through ShowLoading. It calls sp_ChangeProductName in a new transaction and fills
        /// the returned rows into tb_ChangedProduct. In the is_OF_DB mode it marks every box of
        /// those products, commits only when every step succeeds, and then sets IsDBChanged.
        /// </summary>
        void StatusShow_Do()
        {
            const string table = "tb_ChangedProduct";
            SetProcessMsg("准备替换的数据。");
            SqlDataAdapter thisDA = new SqlDataAdapter("sp_ChangeProductName", Conn);
            thisDA.SelectCommand.CommandType = CommandType.StoredProcedure;

            SqlTransaction transaction = Conn.BeginTransaction();
            thisDA.SelectCommand.Transaction = transaction;
            // The old and new values are product_id values, taken from lueGroupNum1 and lue, which
            // mirror the name editors validated in btnOK_Click.
            thisDA.SelectCommand.Parameters.Add("@oldName", System.Data.SqlDbType.NVarChar, 200).Value = this.lueGroupNum1.EditValue.ToString();
            thisDA.SelectCommand.Parameters.Add("@newName", System.Data.SqlDbType.NVarChar, 200).Value = this.lue.EditValue.ToString();
            // The count from calcEdit1 is passed as @zouqishu.
            thisDA.SelectCommand.Parameters.Add("@zouqishu", System.Data.SqlDbType.Decimal).Value = this.calcEdit1.EditValue;
            thisDA.SelectCommand.Parameters.Add("@oper_by_id", System.Data.SqlDbType.Int).Value = this._btnEdit1._choosed_id;
            thisDA.SelectCommand.Parameters.Add("@oper_by", System.Data.SqlDbType.Int).Value = UserID;
            thisDA.SelectCommand.Parameters.Add("@from_pc", System.Data.SqlDbType.Bit).Value = true;
            // The note records the computer name and local_macAddress along with the change.
            thisDA.SelectCommand.Parameters.Add("@notes", System.Data.SqlDbType.NVarChar, 500).Value = "盐仓管家PC修 " + SystemInformation.ComputerName + "的网卡“ "+local_macAddress+" ”；";

            try
            {
                thisDA.Fill(ds, table);
            }
            catch (SqlException ex)
            {
                try
                {
                    transaction.Rollback();
                }
                catch { }
                #region 出错处理
                thisDA.SelectCommand.Parameters.Clear();
                thisDA.SelectCommand.Dispose();
                thisDA.Dispose();

                try
                {
                    transaction.Rollback();
                }
                catch { }
                // Same error handling as saveBoxStatus: a non-negative number is shown as is, and
                // a negative one tries to reconnect and asks the user to retry.
                if (ex.Number >= 0)
                {
                    SetOrShowErrMsg("保存单据信息时失败:" + ex.Message);
                }
                else
                {
                    #region 连接超时
                    try
                    {
                        Conn.Close();
                    }
                    catch { }
                    if (CheckForInternetConnection())
                    {
                        try
                        {
                            Conn.Open();
                            DBRes.conn = Conn;
                        }
                        catch (SqlException ex2)
                        {
                            SetOrShowErrMsg("保存单据信息时失败：" + ex2.Message);
                        }
                        if (Conn.State == System.Data.ConnectionState.Open)
                        {
                            SetOrShowErrMsg("请点击 替换 按钮 重试操作。");
                        }
                        else
                        {
                            SetOrShowErrMsg("保存单据信息时失败：" + ex.Message);
                        }
                    }
                    else
                    {
                        SetOrShowErrMsg("当前操作无法自动连接服务器。");
                    }
                    #endregion
                }
                return;
                #endregion
            }
            thisDA.SelectCommand.Parameters.Clear();
            thisDA.SelectCommand.Dispose();
            thisDA.Dispose();
            #region 判断是否不是前置仓，如果不是插入数据
            // Box sync flags are written only when DefaultSettings.is_OF_DB is set; otherwise the
            // procedure call alone is committed.
            if (DefaultSettings.is_OF_DB)
            {
                SetProcessMsg("推送替换数据到盐城FO。");
                // Rows come from the table that the procedure output was filled into, apart from
                // the product list loaded at form load.
                foreach (DataRow dr in ds.Tables[table].Rows)
                {
                    DBRes.AddParam(new SqlParameter("@product_id", System.Data.SqlDbType.NVarChar, 200)).Value = dr["product_id"].ToString();
                    // Loads the boxes for this product into tb_temp on the same connection and
                    // transaction, so the read stays inside the unfinished change.
                    DBRes.Fill(ds, @"select box_code,new_box_code from tb_XBox001Trace where product_id=@product_id", "tb_temp", CommandType.Text, false, Conn, transaction);
                    foreach (DataRow dr_temp in ds.Tables["tb_temp"].Rows)
                    {
                        // Status 1 marks a box with no new_box_code; status 2 marks a box that has
                        // one.
                        string sync_status = "1";
                        if (!NULL.Contains(dr_temp["new_box_code"]))
                        {
                            sync_status = "2";
                        }
                        // On failure saveBoxStatus has already rolled back the shared transaction,
                        // so returning here skips the commit.
                        if (!saveBoxStatus(transaction, dr_temp["box_code"].ToString(), sync_status))
                        {
                            return;
                        }
                    }
                }
            }

            // The commit comes only after the procedure and every box update have succeeded;
            // IsDBChanged is set afterwards.
            transaction.Commit();
            IsDBChanged = true;
            #endregion
        }


        /// <summary>
        /// Shows the success message and sets DialogResult to OK so the caller sees a completed
        /// replacement.
        /// </summary>
        void StatusShow_Over()
        {
            SetOrShowErrMsg("产品容器替换成功");
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }


        #endregion
    }
}
