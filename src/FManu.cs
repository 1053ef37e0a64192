/*
 * Shows the Manu table in an editable grid and writes the user's edits back to the database in one
 * transaction when Save is clicked. On load, every Manu row is read into a DataSet table, and the
 * grid binds to that table. The "+" button and the Ctrl+N menu item add a blank row at the end,
 * and "-" removes the focused row, queuing its ID to be deleted later. On save, the queued IDs are
 * deleted, rows in the Added state are inserted and all other rows are updated. The first
 * SqlException rolls everything back, shows an error and leaves the form open.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.XtraGrid.Views.Grid;
using System.Data.SqlClient;
using PluginInterface;
using System.Data;
using System.Drawing;

namespace Sto_Product {
    public class FManu : FormPlugin {
        #region 界面设计
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.PanelControl panelControl5;
        private DevExpress.XtraEditors.SimpleButton sbtnCancel;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private GridView gridView1;
        private GridView gdvAssistGrid;
        private DevExpress.XtraEditors.SimpleButton sBtnCancel;
        private ContextMenuStrip cmMenu;
        private ToolStripMenuItem miNew;
        private DevExpress.XtraEditors.SimpleButton ibtnAdd;
        private DevExpress.XtraGrid.Columns.GridColumn gcolManuIdentifier;
        private DevExpress.XtraGrid.Columns.GridColumn gcolManuName;
        private DevExpress.XtraEditors.SimpleButton sbtnApply;

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.panelControl5 = new DevExpress.XtraEditors.PanelControl();
            this.cmMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miNew = new System.Windows.Forms.ToolStripMenuItem();
            this.sbtnApply = new DevExpress.XtraEditors.SimpleButton();
            this.sBtnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.sbtnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.ibtnAdd = new DevExpress.XtraEditors.SimpleButton();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcolManuIdentifier = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcolManuName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gdvAssistGrid = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl5)).BeginInit();
            this.panelControl5.SuspendLayout();
            this.cmMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gdvAssistGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl5
            // 
            this.panelControl5.ContextMenuStrip = this.cmMenu;
            this.panelControl5.Controls.Add(this.sbtnApply);
            this.panelControl5.Controls.Add(this.sBtnCancel);
            this.panelControl5.Controls.Add(this.sbtnCancel);
            this.panelControl5.Controls.Add(this.ibtnAdd);
            this.panelControl5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl5.Location = new System.Drawing.Point(0, 305);
            this.panelControl5.Name = "panelControl5";
            this.panelControl5.Size = new System.Drawing.Size(353, 46);
            this.panelControl5.TabIndex = 2;
            // 
            // cmMenu
            // 
            this.cmMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miNew});
            this.cmMenu.Name = "contextMenuStrip1";
            this.cmMenu.Size = new System.Drawing.Size(179, 26);
            // 
            // miNew
            // 
            this.miNew.Name = "miNew";
            this.miNew.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.miNew.Size = new System.Drawing.Size(178, 22);
            this.miNew.Text = "增行(&N)";
            this.miNew.Click += new System.EventHandler(this.InsertRows);
            // 
            // sbtnApply
            // 
            this.sbtnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.sbtnApply.Location = new System.Drawing.Point(135, 11);
            this.sbtnApply.Name = "sbtnApply";
            this.sbtnApply.Size = new System.Drawing.Size(111, 23);
            this.sbtnApply.TabIndex = 4;
            this.sbtnApply.Text = "确定并保存";
            this.sbtnApply.Click += new System.EventHandler(this.SaveRows);
            // 
            // sBtnCancel
            // 
            this.sBtnCancel.Location = new System.Drawing.Point(41, 11);
            this.sBtnCancel.Name = "sBtnCancel";
            this.sBtnCancel.Size = new System.Drawing.Size(23, 23);
            this.sBtnCancel.TabIndex = 6;
            this.sBtnCancel.Text = "-";
            this.sBtnCancel.Click += new System.EventHandler(this.DeleteRows);
            // 
            // sbtnCancel
            // 
            this.sbtnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.sbtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.sbtnCancel.Location = new System.Drawing.Point(252, 11);
            this.sbtnCancel.Name = "sbtnCancel";
            this.sbtnCancel.Size = new System.Drawing.Size(91, 23);
            this.sbtnCancel.TabIndex = 3;
            this.sbtnCancel.Text = "放弃";
            // 
            // ibtnAdd
            // 
            this.ibtnAdd.Location = new System.Drawing.Point(12, 11);
            this.ibtnAdd.Name = "ibtnAdd";
            this.ibtnAdd.Size = new System.Drawing.Size(23, 23);
            this.ibtnAdd.TabIndex = 5;
            this.ibtnAdd.Text = "+";
            this.ibtnAdd.Click += new System.EventHandler(this.AddRows);
            // 
            // gridControl1
            // 
            this.gridControl1.ContextMenuStrip = this.cmMenu;
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.Location = new System.Drawing.Point(0, 0);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(353, 305);
            this.gridControl1.TabIndex = 35;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1,
            this.gdvAssistGrid});
            // 
            // gridView1
            // 
            this.gridView1.Appearance.EvenRow.BackColor = System.Drawing.Color.AliceBlue;
            this.gridView1.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridView1.ColumnPanelRowHeight = 35;
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcolManuIdentifier,
            this.gcolManuName});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.ShowFooter = true;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // gcolManuIdentifier
            // 
            this.gcolManuIdentifier.AppearanceHeader.Options.UseTextOptions = true;
            this.gcolManuIdentifier.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcolManuIdentifier.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.gcolManuIdentifier.Caption = "厂家编码";
            this.gcolManuIdentifier.FieldName = "ManuIdentifier";
            this.gcolManuIdentifier.Name = "gcolManuIdentifier";
            this.gcolManuIdentifier.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Count, "ManuIdentifier", "共有[{0}]条记录")});
            this.gcolManuIdentifier.Visible = true;
            this.gcolManuIdentifier.VisibleIndex = 0;
            this.gcolManuIdentifier.Width = 150;
            // 
            // gcolManuName
            // 
            this.gcolManuName.AppearanceHeader.Options.UseTextOptions = true;
            this.gcolManuName.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcolManuName.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.gcolManuName.Caption = "厂家名称";
            this.gcolManuName.FieldName = "ManuName";
            this.gcolManuName.Name = "gcolManuName";
            this.gcolManuName.Visible = true;
            this.gcolManuName.VisibleIndex = 1;
            this.gcolManuName.Width = 150;
            // 
            // gdvAssistGrid
            // 
            this.gdvAssistGrid.GridControl = this.gridControl1;
            this.gdvAssistGrid.Name = "gdvAssistGrid";
            // 
            // FManu
            // 
            this.AcceptButton = this.sbtnApply;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.sbtnCancel;
            this.ClientSize = new System.Drawing.Size(353, 351);
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.panelControl5);
            this.Name = "FManu";
            this.ShowIcon = false;
            this.Text = "厂家";
            this.Load += new System.EventHandler(this.FManu_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl5)).EndInit();
            this.panelControl5.ResumeLayout(false);
            this.cmMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gdvAssistGrid)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        DataSet dsProduct = new DataSet();
        /// <summary>
        /// The loaded rows live in a DataSet table with this name; the load, the grid binding and
        /// the save all look the table up by it.
        /// </summary>
        string dtName = "Manu_0A4C6C2E_ECCD_4890_8BB1_6CD7F95F1EBC";
        /// <summary>
        /// Holds the IDs of removed rows that still need a database delete. The list is kept after
        /// a rolled-back save, so the next save tries those deletes again.
        /// </summary>
        List<int> DelRowIDs = new List<int>();
        public FManu() {
            InitializeComponent();
            sbtnApply.Image = (Image)_static.rm.GetObject("sbtnApply.Image");
        }
        private void FManu_Load(object sender, EventArgs e) {
            // Uses SELECT *, so the ID column is loaded too; updates and deletes are keyed on it.
            FormPlugin.DBRes.Fill(dsProduct, $"SELECT * FROM Manu", dtName);
            gridControl1.DataSource = dsProduct.Tables[dtName];
            // When isEditable is false, the cancel button is the only control left working.
            sbtnApply.Enabled = isEditable;
            sBtnCancel.Enabled = isEditable;
            ibtnAdd.Enabled = isEditable;
            gridView1.OptionsBehavior.Editable = isEditable;
        }
        private void SaveRows(object sender, EventArgs e) {
            // DBUpdate rolls the transaction back itself when it fails, so this method only has to
            // commit on success. Setting DialogResult to OK closes a form that was shown as a
            // dialog.
            SqlTransaction tx = Conn.BeginTransaction();
            if (!DBUpdate(tx)) return;
            tx.Commit();
            IsDBChanged = true;
            DialogResult = DialogResult.OK;
        }
        private bool DBUpdate(SqlTransaction tx) {
            SqlCommand cmd = new SqlCommand(string.Empty, Conn);
            cmd.Transaction = tx;
            string delRowIDs = string.Empty;
            // For example, queued IDs 3 and 7 build ", 3, 7", and Substring(2) trims that to "3,
            // 7". An empty list skips the DELETE entirely.
            foreach (int id in DelRowIDs) delRowIDs += ", " + id.ToString();
            if (delRowIDs != string.Empty) {
                delRowIDs = delRowIDs.Substring(2);
                cmd.CommandText = $"DELETE FROM Manu WHERE ID IN ({delRowIDs})";
                try { cmd.ExecuteNonQuery(); } catch (SqlException e) {
                    try { tx.Rollback(); } catch { }
                    SetOrShowErrMsg($"数据库作业时发生错误：{e.Message}"); return false;
                }
            }
            foreach (DataRow row in dsProduct.Tables[dtName].Rows) {
                cmd.Parameters.Clear();
                // Rows added here have no database row yet, so they are inserted; they stay added
                // (with their new ID) until the dialog closes, so after a rolled-back save they
                // are inserted again. All other rows are updated by ID.
                if (row.RowState == DataRowState.Added) {
                    // ExecuteScalar returns the identity value from the SELECT, and that value is
                    // written into the row's ID.
                    cmd.CommandText = $"INSERT INTO Manu (ManuIdentifier,ManuName) VALUES (@ManuIdentifier,@ManuName); SELECT @@IDENTITY AS InsertKey";
                    cmd.Parameters.Add("@ManuIdentifier", SqlDbType.NVarChar, 200).Value = ConvertAsciiToUnicode(row["ManuIdentifier"].ToString().Trim());
                    cmd.Parameters.Add("@ManuName", SqlDbType.NVarChar, 500).Value = ConvertAsciiToUnicode(row["ManuName"].ToString().Trim());
                    try { row["ID"] = cmd.ExecuteScalar(); } catch (SqlException e) {
                        try { tx.Rollback(); } catch { }
                        SetOrShowErrMsg($"数据库作业时发生错误：{e.Message}"); return false;
                    }
                } else {
                    cmd.CommandText = $"UPDATE Manu SET ManuIdentifier = @ManuIdentifier, ManuName = @ManuName WHERE ID = @ID";
                    cmd.Parameters.Add("@ID", SqlDbType.Int).Value = row["ID"];
                    cmd.Parameters.Add("@ManuIdentifier", SqlDbType.NVarChar, 200).Value = ConvertAsciiToUnicode(row["ManuIdentifier"].ToString().Trim());
                    cmd.Parameters.Add("@ManuName", SqlDbType.NVarChar, 500).Value = ConvertAsciiToUnicode(row["ManuName"].ToString().Trim());                   
                    try { cmd.ExecuteNonQuery(); } catch (SqlException e) {
                        try { tx.Rollback(); } catch { }
                        SetOrShowErrMsg($"数据库作业时发生错误：{e.Message}"); return false;
                    }
                }
            }
            // The queue is cleared only after every statement has succeeded.
            DelRowIDs.Clear();
            return true;
        }
        private void AddRows(object sender, EventArgs e) {
            // The new row is appended to the end of the table. Clearing the filter and sort makes
            // it the last visible row, which is the row that RowCount - 1 then focuses.
            gridView1.ActiveFilter.Clear();
            gridView1.ClearSorting();
            DataRow row = dsProduct.Tables[dtName].NewRow();
            dsProduct.Tables[dtName].Rows.Add(row);
            gridView1.FocusedRowHandle = gridView1.RowCount - 1;//光标指定到最后一行
            gridView1.FocusedColumn = gridView1.VisibleColumns[0];//光标锁定到第一列
            gridView1.ShowEditor();
        }
        private void DeleteRows(object sender, EventArgs e) {
            // A negative handle means no data row is focused, so nothing is removed.
            if (gridView1.FocusedRowHandle >= 0) {
                // An ID is queued for deletion only if it is not found in NULL. Either way, the
                // row is removed from the table, using the grid handle converted to a table index
                // because sorting and filtering can make the two differ.
                if (!NULL.Contains(gridView1.GetRowCellValue(gridView1.FocusedRowHandle, "ID"))) DelRowIDs.Add(Convert.ToInt32(gridView1.GetRowCellValue(gridView1.FocusedRowHandle, "ID")));//把删除行的ID保存起来
                dsProduct.Tables[dtName].Rows.RemoveAt(gridView1.GetDataSourceRowIndex(gridView1.FocusedRowHandle));
            }
        }
        private void InsertRows(object sender, EventArgs e) {
            // Handles the Ctrl+N menu item and behaves the same as the "+" button.
            AddRows(null, null);
        }
    }
}
