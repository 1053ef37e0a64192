/*
 * Lets the user pick one record from a tree of "Taviur" rows for one warehouse, and add, edit or
 * delete those rows. Load reads paramList (preselected id, warehouse id), seeds resultList and
 * fills dbDataSet through spGetTaviurList; Shown then focuses the preselected row. Adding and
 * editing go through a modal FTaviur_Manage dialog, deleting runs a SQL DELETE on Conn, and each
 * success sets IsDBChanged and reloads. Accepting writes the focused id and IsDBChanged into
 * resultList and closes with OK.
 */
#region ЗАГОЛОВОЧНЫЕ ФАЙЛЫ

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;

#endregion ЗАГОЛОВОЧНЫЕ ФАЙЛЫ

namespace Sto_Product
{
    public class FTaviur : PluginInterface.FormPlugin
    {
        #region ФОРМЫ

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.PanelControl pcCommand;
        private DevExpress.XtraEditors.SimpleButton simpCancel;
        private DevExpress.XtraEditors.SimpleButton simpAccept;
        private ContextMenuStrip cmsContext;
        private ToolStripMenuItem tsmiNew;
        private DevExpress.XtraEditors.SimpleButton simpNew;
        private DevExpress.XtraEditors.SimpleButton simpDelete;
        private DevExpress.XtraTreeList.TreeList tlTaviur;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcTaviur_ID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcTaviur_Name;
        private Panel pnFilter;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.TextEdit tbName;
        private DevExpress.XtraEditors.SimpleButton simpDel;
        private ToolStripMenuItem tsmiDelete;
        /// <summary>
        /// Holds the one table named by strTable, refilled by each LoadDBValue call.
        /// </summary>
        private System.Data.DataSet dbDataSet = new System.Data.DataSet();

        #endregion ФОРМЫ

        /// <summary>
        /// Serves both as the DataSet table name and as the table name in the DELETE statement.
        /// </summary>
        string strTable = "Taviur";

        /// <summary>
        /// -1 means no choice; set from paramList[0] on load and from the focused node on accept.
        /// </summary>
        public int iChoosed_ID = -1;
        public int warehouse_id = -1;

        #region СОБЫТИЯ

        //Загрузочные события
        public FTaviur()
        {
            InitializeComponent();
            simpDelete.Image = (System.Drawing.Image)PluginInterface._static.rm.GetObject("PB_Delete");
            simpNew.Image = (System.Drawing.Image)PluginInterface._static.rm.GetObject("PB_New");
            simpDel.Image = (System.Drawing.Image)PluginInterface._static.rm.GetObject("PB_Cancel");
            simpAccept.Image = (System.Drawing.Image)PluginInterface._static.rm.GetObject("PB_Accept");
            tsmiNew.Image = (System.Drawing.Image)PluginInterface._static.rm.GetObject("PB_New");
            tsmiDelete.Image = (System.Drawing.Image)PluginInterface._static.rm.GetObject("PB_Cancel");
        }

        //Прогрузка данных
        void LoadDBValue()
        {
            // Remembers the focused key before the reload so focus can be put back afterwards;
            // stays -1 when NULL.Contains holds for the focused node.
            int iTaviur_ID = -1;
            if (!NULL.Contains(tlTaviur.FocusedNode))
            {
                iTaviur_ID = Convert.ToInt32(tlTaviur.FocusedNode[tcTaviur_ID]);
            }

            // Added right before Fill so the procedure call receives the warehouse filter.
            DBRes.AddParam(new SqlParameter("@iWarehouse_ID", SqlDbType.Int)).Value = warehouse_id;
            DBRes.Fill(dbDataSet, "spGetTaviurList", strTable);
            tlTaviur.DataSource = dbDataSet.Tables[strTable];
            tlTaviur.ExpandAll();

            if (iTaviur_ID > -1)
            {
                // For id 12 the filter is "iTaviur = 12"; if the row vanished after the reload,
                // focus is left where the rebind put it.
                DataRow[] rows = dbDataSet.Tables[strTable].Select("iTaviur = " + iTaviur_ID.ToString());

                if (rows.Length > 0)
                {
                    tlTaviur.FocusedNode = tlTaviur.FindNodeByFieldValue(tcTaviur_ID.FieldName, rows[0][tcTaviur_ID.FieldName]);
                }
            }
        }

        private void FTaviur_Load(object sender, EventArgs e)
        {
            // Needs at least two parameters; otherwise both ids stay -1 and resultList is left as
            // it is.
            if (paramList != null && paramList.Length > 1)
            {
                if (!NULL.Contains(paramList[0]))
                {
                    iChoosed_ID = Convert.ToInt32(paramList[0]);
                }

                if (!NULL.Contains(paramList[1]))
                {
                    warehouse_id = Convert.ToInt32(paramList[1]);
                }

                // Default answer for a cancelled dialog: index 0 is the chosen id, index 1 whether
                // the database changed.
                resultList = new object[] { -1, false };
            }

            LoadDBValue();

            tbName.Select();
            tbName.SelectAll();

            // By the wiring in InitializeComponent these gate the select, add and delete buttons;
            // the small edit button stays enabled.
            simpDelete.Enabled = isEditable;
            simpNew.Enabled = isEditable;
            simpAccept.Enabled = isEditable;
        }

        /// <summary>
        /// Runs after Load, so the table is already filled when the preselected row is looked up.
        /// </summary>
        private void FTaviur_Shown(object sender, EventArgs e)
        {
            if (iChoosed_ID > -1)
            {
                DataRow[] rows = dbDataSet.Tables[strTable].Select("iTaviur = " + iChoosed_ID.ToString());

                if (rows.Length > 0)
                {
                    tlTaviur.FocusedNode = tlTaviur.FindNodeByFieldValue(tcTaviur_ID.FieldName, rows[0][tcTaviur_ID.FieldName]);
                }
            }
        }

        //Сохранение параметров
        private void simpAccept_Click(object sender, EventArgs e)
        {
            // With no focused node or an id that won't convert, the choice is reset to -1 and the
            // form stays open.
            try
            {
                iChoosed_ID = Convert.ToInt32(tlTaviur.FocusedNode[tcTaviur_ID]);
            }
            catch
            {
                iChoosed_ID = -1;
                return;
            }

            // Only filled when Load created resultList, i.e. when at least two parameters came in.
            if (resultList != null && resultList.Length > 1)
            {
                resultList[0] = iChoosed_ID;
                resultList[1] = IsDBChanged;
            }

            // Setting DialogResult closes the modal form.
            DialogResult = DialogResult.OK;
        }
        #endregion СОБЫТИЯ

        #region ФУНКЦИИ И ЭВЕНТЫ

        //Добавление записи
        private void simpNew_Click(object sender, EventArgs e)
        {
            // No iTaviur_ID is set, so the dialog starts a new record.
            FTaviur_Manage frm = new FTaviur_Manage();
            frm.Conn = Conn;
            frm.warehouse_id = warehouse_id;
            frm.isEditable = isEditable;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                IsDBChanged = true;

                LoadDBValue();

                isLoading = true;
                // Focuses the row whose id the dialog exposes in iTaviur_ID after it closes, with
                // isLoading raised around the change.
                DataRow[] rows = dbDataSet.Tables[strTable].Select("iTaviur = " + frm.iTaviur_ID.ToString());

                if (rows.Length > 0)
                {
                    tlTaviur.FocusedNode = tlTaviur.FindNodeByFieldValue(tcTaviur_ID.FieldName, rows[0][tcTaviur_ID.FieldName]);
                }

                isLoading = false;
            }

            // A form shown with ShowDialog is not disposed on close, so it is disposed here.
            frm.Dispose();
        }

        //Редактирование записи
        private void simpEdit_Click(object sender, EventArgs e)
        {
            int iTaviur_ID = -1;

            try
            {
                iTaviur_ID = Convert.ToInt32(tlTaviur.FocusedNode[tcTaviur_ID]);
            }
            catch
            {
                return;
            }

            FTaviur_Manage frm = new FTaviur_Manage();
            frm.iTaviur_ID = iTaviur_ID;
            frm.warehouse_id = warehouse_id;
            frm.isEditable = isEditable;
            frm.Conn = Conn;

            if (frm.ShowDialog() == DialogResult.OK)
            {
                IsDBChanged = true;

                LoadDBValue();
            }

            frm.Dispose();
        }

        //Удаление записи
        private void simpDel_Click(object sender, EventArgs e)
        {
            int iTaviur_ID = -1;

            try
            {
                iTaviur_ID = Convert.ToInt32(tlTaviur.FocusedNode[tcTaviur_ID]);
            }
            catch
            {
                return;
            }

            // Anything but Yes cancels before any SQL runs.
            if (MessageBox.Show("Вы действительно хотите удалить данные?", "Удаление", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            // For id 7 the text is "DELETE FROM Taviur WHERE iTaviur = 7"; ExecuteNonQuery needs
            // Conn to be open.
            SqlCommand cmd = new SqlCommand("DELETE FROM " + strTable + " WHERE iTaviur = " + iTaviur_ID.ToString(), Conn);

            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (SqlException exc)
            {
                // On a SQL error the list is not reloaded and IsDBChanged keeps its value.
                SetOrShowErrMsg("Ошибка при удалении таблицы из БД - " + exc.Message);
                cmd.Dispose();
                return;
            }

            cmd.Dispose();

            IsDBChanged = true;
            LoadDBValue();
        }

        private void EditMenu_Items(object sender, EventArgs e)
        {
            simpEdit_Click(null, null);
        }

        private void tsmiNew_Click(object sender, EventArgs e)
        {
            simpNew_Click(null, null);
        }

        //Поиск по наименованию
        private void tbFilter_EditValueChanged(object sender, EventArgs e)
        {
            // Exact name match first, then prefix: typing "Ab" tries cName = 'Ab', then cName LIKE
            // 'Ab%'; the first hit is focused, and no hit leaves focus unchanged.
            DataRow[] rows = dbDataSet.Tables[strTable].Select("cName = '" + EscapeLikeValue(tbName.Text) + "'");

            if (rows.Length == 0)
            {
                rows = dbDataSet.Tables[strTable].Select("cName LIKE '" + EscapeLikeValue(tbName.Text) + "%'");
            }
            if (rows.Length > 0)
            {
                tlTaviur.FocusedNode = tlTaviur.FindNodeByFieldValue(tcTaviur_ID.FieldName, rows[0][tcTaviur_ID.FieldName]);
            }
        }
        #endregion ФУНКЦИИ И ЭВЕНТЫ

        /// <summary>
        /// Double-clicking the tree acts like accepting the focused row.
        /// </summary>
        private void tlTaviur_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            simpAccept_Click(null, null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Конструктор
        /// <summary>
        /// Click wiring differs from the button names: simpDel runs edit, simpDelete ("Выбрать",
        /// also AcceptButton) runs accept, simpAccept runs delete, simpNew and Ctrl+N add,
        /// tsmiDelete deletes, simpCancel returns Cancel; tlTaviur nests rows through iParent.
        /// </summary>
        private void InitializeComponent()
        {
            this.pcCommand = new DevExpress.XtraEditors.PanelControl();
            this.cmsContext = new System.Windows.Forms.ContextMenuStrip();
            this.tsmiNew = new System.Windows.Forms.ToolStripMenuItem();
            this.simpDel = new DevExpress.XtraEditors.SimpleButton();
            this.simpDelete = new DevExpress.XtraEditors.SimpleButton();
            this.simpAccept = new DevExpress.XtraEditors.SimpleButton();
            this.simpCancel = new DevExpress.XtraEditors.SimpleButton();
            this.simpNew = new DevExpress.XtraEditors.SimpleButton();
            this.tlTaviur = new DevExpress.XtraTreeList.TreeList();
            this.tcTaviur_ID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tcTaviur_Name = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.pnFilter = new System.Windows.Forms.Panel();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.tbName = new DevExpress.XtraEditors.TextEdit();
            this.tsmiDelete = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.pcCommand)).BeginInit();
            this.pcCommand.SuspendLayout();
            this.cmsContext.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tlTaviur)).BeginInit();
            this.pnFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pcCommand
            // 
            this.pcCommand.ContextMenuStrip = this.cmsContext;
            this.pcCommand.Controls.Add(this.simpDel);
            this.pcCommand.Controls.Add(this.simpDelete);
            this.pcCommand.Controls.Add(this.simpAccept);
            this.pcCommand.Controls.Add(this.simpCancel);
            this.pcCommand.Controls.Add(this.simpNew);
            this.pcCommand.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pcCommand.Location = new System.Drawing.Point(0, 305);
            this.pcCommand.Name = "pcCommand";
            this.pcCommand.Size = new System.Drawing.Size(469, 46);
            this.pcCommand.TabIndex = 2;
            // 
            // cmsContext
            // 
            this.cmsContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiNew,
            this.tsmiDelete});
            this.cmsContext.Name = "cmsContext";
            this.cmsContext.Size = new System.Drawing.Size(179, 70);
            // 
            // tsmiNew
            // 
            this.tsmiNew.Name = "tsmiNew";
            this.tsmiNew.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.tsmiNew.Size = new System.Drawing.Size(178, 22);
            this.tsmiNew.Text = "Добавить петрокарту";
            this.tsmiNew.Click += new System.EventHandler(this.tsmiNew_Click);
            // 
            // simpDel
            // 
            this.simpDel.Location = new System.Drawing.Point(41, 11);
            this.simpDel.Name = "simpDel";
            this.simpDel.Size = new System.Drawing.Size(23, 23);
            this.simpDel.TabIndex = 7;
            this.simpDel.Click += new System.EventHandler(this.simpEdit_Click);
            // 
            // simpDelete
            // 
            this.simpDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simpDelete.Location = new System.Drawing.Point(251, 11);
            this.simpDelete.Name = "simpDelete";
            this.simpDelete.Size = new System.Drawing.Size(111, 23);
            this.simpDelete.TabIndex = 4;
            this.simpDelete.Text = "Выбрать";
            this.simpDelete.Click += new System.EventHandler(this.simpAccept_Click);
            // 
            // simpAccept
            // 
            this.simpAccept.Location = new System.Drawing.Point(70, 11);
            this.simpAccept.Name = "simpAccept";
            this.simpAccept.Size = new System.Drawing.Size(23, 23);
            this.simpAccept.TabIndex = 6;
            this.simpAccept.Click += new System.EventHandler(this.simpDel_Click);
            // 
            // simpCancel
            // 
            this.simpCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simpCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.simpCancel.Location = new System.Drawing.Point(368, 11);
            this.simpCancel.Name = "simpCancel";
            this.simpCancel.Size = new System.Drawing.Size(91, 23);
            this.simpCancel.TabIndex = 3;
            this.simpCancel.Text = "Отмена";
            // 
            // simpNew
            // 
            this.simpNew.Location = new System.Drawing.Point(12, 11);
            this.simpNew.Name = "simpNew";
            this.simpNew.Size = new System.Drawing.Size(23, 23);
            this.simpNew.TabIndex = 5;
            this.simpNew.Click += new System.EventHandler(this.simpNew_Click);
            // 
            // tlTaviur
            // 
            this.tlTaviur.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tcTaviur_ID,
            this.tcTaviur_Name});
            this.tlTaviur.ContextMenuStrip = this.cmsContext;
            this.tlTaviur.Cursor = System.Windows.Forms.Cursors.Default;
            this.tlTaviur.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlTaviur.Location = new System.Drawing.Point(0, 32);
            this.tlTaviur.Name = "tlTaviur";
            this.tlTaviur.OptionsBehavior.Editable = false;
            this.tlTaviur.OptionsMenu.EnableColumnMenu = false;
            this.tlTaviur.OptionsMenu.EnableFooterMenu = false;
            this.tlTaviur.OptionsView.AutoWidth = false;
            this.tlTaviur.ParentFieldName = "iParent";
            this.tlTaviur.Size = new System.Drawing.Size(469, 273);
            this.tlTaviur.TabIndex = 4;
            this.tlTaviur.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.tlTaviur_MouseDoubleClick);
            // 
            // tcTaviur_ID
            // 
            this.tcTaviur_ID.AppearanceHeader.Options.UseTextOptions = true;
            this.tcTaviur_ID.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.tcTaviur_ID.Caption = "Код";
            this.tcTaviur_ID.FieldName = "iTaviur";
            this.tcTaviur_ID.Name = "tcTaviur_ID";
            this.tcTaviur_ID.Visible = true;
            this.tcTaviur_ID.VisibleIndex = 0;
            this.tcTaviur_ID.Width = 200;
            // 
            // tcTaviur_Name
            // 
            this.tcTaviur_Name.AppearanceHeader.Options.UseTextOptions = true;
            this.tcTaviur_Name.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.tcTaviur_Name.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.tcTaviur_Name.Caption = "Таврурия";
            this.tcTaviur_Name.FieldName = "cName";
            this.tcTaviur_Name.Name = "tcTaviur_Name";
            this.tcTaviur_Name.Visible = true;
            this.tcTaviur_Name.VisibleIndex = 1;
            this.tcTaviur_Name.Width = 200;
            // 
            // pnFilter
            // 
            this.pnFilter.Controls.Add(this.labelControl1);
            this.pnFilter.Controls.Add(this.tbName);
            this.pnFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnFilter.Location = new System.Drawing.Point(0, 0);
            this.pnFilter.Name = "pnFilter";
            this.pnFilter.Size = new System.Drawing.Size(469, 32);
            this.pnFilter.TabIndex = 3;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(27, 9);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(70, 13);
            this.labelControl1.TabIndex = 3;
            this.labelControl1.Text = "Наименование";
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(103, 6);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(234, 20);
            this.tbName.TabIndex = 0;
            this.tbName.EditValueChanged += new System.EventHandler(this.tbFilter_EditValueChanged);
            // 
            // tsmiDelete
            // 
            this.tsmiDelete.Name = "tsmiDelete";
            this.tsmiDelete.Size = new System.Drawing.Size(178, 22);
            this.tsmiDelete.Text = "Удалить петрокарту";
            this.tsmiDelete.Click += new System.EventHandler(this.simpDel_Click);
            // 
            // FTaviur
            // 
            this.AcceptButton = this.simpDelete;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.simpCancel;
            this.ClientSize = new System.Drawing.Size(469, 351);
            this.Controls.Add(this.tlTaviur);
            this.Controls.Add(this.pnFilter);
            this.Controls.Add(this.pcCommand);
            this.Name = "FTaviur";
            this.ShowIcon = false;
            this.Text = "Таврурии";
            this.Load += new System.EventHandler(this.FTaviur_Load);
            this.Shown += new System.EventHandler(this.FTaviur_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.pcCommand)).EndInit();
            this.pcCommand.ResumeLayout(false);
            this.cmsContext.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tlTaviur)).EndInit();
            this.pnFilter.ResumeLayout(false);
            this.pnFilter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbName.Properties)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion Конструктор
    }
}
