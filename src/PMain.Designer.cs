namespace Sto_Product
{
    using PluginInterface;
    using System;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraEditors;
    using DevExpress.XtraBars;
    using DevExpress.XtraGrid;
    using DevExpress.Utils;
    using DevExpress.XtraGrid.Views.BandedGrid;
    using DevExpress.XtraGrid.Views.Grid;

    public partial class PMain : PluginInterface.FormPlugin
    {
        #region 複雜變數宣告
        System.Data.DataSet ds = new System.Data.DataSet();
        string tb_name = "ds_001";
        string tree_tb_name = "treeList";
        System.Collections.Generic.List<int> w_ids = new System.Collections.Generic.List<int>();
        #endregion

        #region 自定義
        public PMain()
        {
            InitializeComponent();

            #region 換button圖示    
            btnInAdd.Glyph = (System.Drawing.Image)PluginInterface._static.rm.GetObject("form_clear_16x16");
            btnInEdit.Glyph = (System.Drawing.Image)PluginInterface._static.rm.GetObject("form_del_16x16");
            btnInDel.Glyph = (System.Drawing.Image)PluginInterface._static.rm.GetObject("form_edit_16x16");
            btnOk.Glyph = (System.Drawing.Image)PluginInterface._static.rm.GetObject("form_check_16x16");
            btnCancel.Glyph = (System.Drawing.Image)PluginInterface._static.rm.GetObject("type_convert_16x16");
            btnExport.Glyph = (System.Drawing.Image)PluginInterface._static.rm.GetObject("form_page_excel_16x16");
            btnPriceList.Glyph = (System.Drawing.Image)PluginInterface._static.rm.GetObject("form_print_16x16");
            btnReLoad.Glyph = (System.Drawing.Image)PluginInterface._static.rm.GetObject("source_one_to_one_16x16");
            btnMultipleSearch.Glyph = (System.Drawing.Image)PluginInterface._static.rm.GetObject("source_one_to_one_16x16");
            btnPriceChangeHistory.Glyph = (System.Drawing.Image)PluginInterface._static.rm.GetObject("form_tree_64x64");
            btnPriceChangeMany.Glyph = (System.Drawing.Image)PluginInterface._static.rm.GetObject("form_tree_64x64");
            btnWriteOff.Glyph = (System.Drawing.Image)PluginInterface._static.rm.GetObject("button_run_16x16");
            miReplaceProduct.Image = (System.Drawing.Image)PluginInterface._static.rm.GetObject("button_run_16x16");
            miChangeUnit.Image = (System.Drawing.Image)PluginInterface._static.rm.GetObject("form_del_64x64");
            btnModifySeries.Glyph = (System.Drawing.Image)PluginInterface._static.rm.GetObject("form_report_16x16");
            miInEdit.Image = (System.Drawing.Image)PluginInterface._static.rm.GetObject("form_del_16x16");
            miInDel.Image = (System.Drawing.Image)PluginInterface._static.rm.GetObject("form_edit_16x16");
            btnBarcodePrint.Glyph = (System.Drawing.Image)PluginInterface._static.rm.GetObject("form_print_16x16");
            miProductMoves.Image = (System.Drawing.Image)PluginInterface._static.rm.GetObject("form_delete_16x16");
            miUldThruHistory.Image = (System.Drawing.Image)PluginInterface._static.rm.GetObject("form_delete_16x16");
            #endregion
            gridView1.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(gridView1_RowCellStyle);

        }
        string GetSelectedCellsText(GridView g)
        {
            string cellSeparator = "\t";
            string rowSeparator = "\r\n";
            string result = string.Empty;
            for (int i = 0; i < g.SelectedRowsCount; i++)
            {
                int RowHandle = g.GetSelectedRows()[i];
                string r_result = string.Empty;
                foreach (GridColumn col in g.GetSelectedCells(RowHandle))
                    r_result += (r_result != string.Empty ? cellSeparator : string.Empty) + g.GetRowCellDisplayText(RowHandle, col);
                result += (result != string.Empty ? rowSeparator : string.Empty) + r_result;
            }
            return result;
        }
        void gridView1_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            GridView view = sender as GridView;
            if (view.IsCellSelected(e.RowHandle, e.Column))
            {
                e.Appearance.BackColor = System.Drawing.Color.Blue;
                e.Appearance.ForeColor = System.Drawing.Color.White;
            }
            else
            {
                if (e.Column.FieldName == "wh_qty" && e.RowHandle >= 0 &&
                    !NULL.Contains(view.GetRowCellValue(e.RowHandle, "wh_qty_isMinus")) &&
                    Convert.ToBoolean(view.GetRowCellValue(e.RowHandle, "wh_qty_isMinus"))
                   )
                {
                    e.Appearance.BackColor = System.Drawing.Color.Red;
                    e.Appearance.ForeColor = System.Drawing.Color.White;
                }
            }
        }
        //TreeList Data連線
        void tree_DataSource()
        {
            DBRes.Fill(ds,
                "select id,name,ISNULL(father,-1) father "
                + "from sto_places "
                + "where is_mark=0 "
            , tree_tb_name);
            treeList1.DataSource = ds.Tables[tree_tb_name];
            treeList1.ExpandAll();
        }
        void AddChildNodeIds(DevExpress.XtraTreeList.Nodes.TreeListNode parentNode)
        {
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in parentNode.Nodes)
            {
                AddChildNodeIds(node);
                w_ids.Add(Convert.ToInt32(node["id"]));
            }
        }
        void DataSource(object _id)
        {
            isLoading = true;
            //把目前代號起來，用於表格重整後顯示用
            int RowHandle = gridView1.FocusedRowHandle;
            string tw_id = string.Empty;
            if (_id != null && Convert.ToInt32(_id) != -1)
            {
                //清除串列
                w_ids.Clear();
                //判斷節點是否為 TreeList內容，不同時，必需搜尋
                DevExpress.XtraTreeList.Nodes.TreeListNode _FocusedNode = treeList1.FocusedNode;
                if (Convert.ToInt32(_FocusedNode["id"]) != Convert.ToInt32(_id))
                    _FocusedNode = treeList1.FindNodeByKeyID(_id);
                w_ids.Add(Convert.ToInt32(_FocusedNode["id"]));
                //取得所有子節點
                AddChildNodeIds(_FocusedNode);

                foreach (int placeId in w_ids)
                    tw_id += "," + placeId.ToString();
                if (tw_id != string.Empty)
                    tw_id = tw_id.Substring(1);
            }
            ShowLoading(delegate ()
            {
                DataSource_Query(tw_id);
            });
            gridControl1.DataSource = ds.Tables[tb_name];
            //仍然選在原來代號那行
            if (RowHandle > -1)
            {
                if (gridView1.RowCount > RowHandle)
                    gridView1.FocusedRowHandle = RowHandle;
                else
                    gridView1.FocusedRowHandle = gridView1.RowCount - 1;
            }
            isLoading = false;
        }
        void BandedGridView1_update()
        {
            for (int i = 0; i < this.gridView1.Columns.Count; i++)
            {
                if (this.gridView1.Columns[i].FieldName.Length > 9 &&
                    this.gridView1.Columns[i].FieldName.Substring(0, 9) == "only_note"
                    )
                    this.gridView1.Columns[i].Visible = false;
            }
            gridBand12.Visible = false;
            DBRes.Fill(ds, "select  * from app_config where 1 <> 1", "ds_010");
            if (ds.Tables["ds_010"].Rows.Count > 0)
                gridBand12.Visible = true;
            for (int i = 0; i < ds.Tables["ds_010"].Rows.Count; i++)
            {
                this.gridView1.Columns["only_note" + (i + 1).ToString()].Caption = ds.Tables["ds_010"].Rows[i]["name"].ToString();
                this.gridView1.Columns["only_note" + (i + 1).ToString()].VisibleIndex = i;
            }
        }
        private void treeList1_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            if (isLoading) return;
            if (treeList1.FocusedNode != null && !NULL.Contains(treeList1.FocusedNode["id"]))
            {
                DataSource(treeList1.FocusedNode["id"]);
            }
            else
            {
                DataSource(null);
            }
        }
        #endregion
        private void Form_Main_Load(object sender, EventArgs e)
        {
            //變更使用者權限後，設定在這Form的權限
            SetPermissionVars();
            /*隱藏成本*/
            DBRes.Fill(ds, "SELECT  TOP 1 ISNULL(is_view_cost,0) is_view_cost FROM app_user WHERE c_num= @c_num", "ds_027");
            if (NULL.Contains(ds.Tables["ds_027"].Rows[0][0]) || !Convert.ToBoolean(ds.Tables["ds_027"].Rows[0][0]))
            {
                gridBand5.Visible = false;
            }
            /*預設日期*/
            btnModifyDate.EditValue = DateTime.Now;

            DBRes.AddParam(new System.Data.SqlClient.SqlParameter("@user_id", System.Data.SqlDbType.Int)).Value = UserID;
            DBRes.Fill(ds, "ooo_pkg_001_query_active_warehouse", "ds_005");
            riLueWarehouse.DataSource = ds.Tables["ds_005"];
            //若有DefaultSettings 顯示為DefaultSettings倉庫，無則顯示第一倉
            if (ds.Tables["ds_005"].Rows.Count > 0)
            {
                if (ds.Tables["ds_005"].Select("warehouse_id = " + DefaultSettings.active_warehouse_id.ToString()).Length > 0)
                {
                    lueWarehouse.EditValue = DefaultSettings.active_warehouse_id;
                }
                else
                {
                    lueWarehouse.EditValue = ds.Tables["ds_005"].Rows[0]["id"];
                }
            }
            else //沒倉庫就關掉
            {
                btnInAdd.Enabled = false;
                btnInDel.Enabled = false;
                miInDel.Enabled = false;
                miChangeUnit.Enabled = false;
                miReplaceProduct.Enabled = false;
                btnModifySeries.Enabled = false;
            }
            /*搜尋類型*/
            btnSelectType.EditValue = "1.模擬關鍵字";
            BandedGridView1_update();
            if (!is_can_see_cost)
            {
                gridBand2.Visible = false;
                gridBand4.Visible = false;
                gridBand3.Visible = false;
            }
            if (paramList != null && paramList.Length > 0)
            {
                btnOk.Visibility = BarItemVisibility.Always;
                btnCancel.Visibility = BarItemVisibility.Always;
                resultList = new object[] { -1, false };
            }
            miUldThruHistory.Visible = false;
        }
        private void Form_Main_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            if (DialogResult != System.Windows.Forms.DialogResult.OK)
            {
                if (resultList != null)
                {
                    resultList[0] = -1;
                    resultList[1] = IsDBChanged;
                }
            }
        }
        private void Form_Main_Shown(object sender, EventArgs e)
        {
            tree_DataSource();
            if (treeList1.Nodes.Count > 0)
                treeList1.SetFocusedNode(treeList1.Nodes[0]);
            DataSource(null);
            if (paramList != null && paramList.Length > 0 && !NULL.Contains(paramList[0]))
                SetFocusNewRow_OnGrid(gridView1, ds.Tables["ds_001"], Convert.ToInt32(paramList[0]), "id");
            isLoading = false;
        }
        private void miInEdit_Click(object sender, EventArgs e)
        {
            btnInEdit_Click(null, null);
        }
        private void miInDel_Click(object sender, EventArgs e)
        {
            miDel_Click(null, null);
        }
        private void btnSetForStoPlaces_Click(object sender, EventArgs e)
        {
            if (gridView1.FocusedRowHandle < 0) return;
            FReplaceProduct s = new FReplaceProduct();
            s.Conn = Conn;
            s.lueGroupNum1.EditValue = this.gridView1.GetFocusedDataRow()["group_num"].ToString();

            if (s.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (treeList1.FocusedNode != null && !NULL.Contains(treeList1.FocusedNode["id"]))
                    DataSource(treeList1.FocusedNode["id"]);
                else
                    DataSource(null);
            }
            s.Dispose();
        }

        private void miProductMoves_Click(object sender, EventArgs e)
        {
            string group_num = string.Empty;
            try
            {
                group_num = this.gridView1.GetFocusedDataRow()["group_num"].ToString();
            }
            catch
            {
                return;
            }
            bool is_stk = false;
            if (!NULL.Contains(ds.Tables["ds_005"].Select("warehouse_id = " + lueWarehouse.EditValue.ToString())[0]["is_stk"]))
                is_stk = Convert.ToBoolean(ds.Tables["ds_005"].Select("warehouse_id = " + lueWarehouse.EditValue.ToString())[0]["is_stk"]);
            if (!is_stk)
            {

                PluginForms.FProductMovesByAvg f = new PluginForms.FProductMovesByAvg();
                f.group_num = group_num;
                f.Conn = Conn;
                f.lueWarehouse.EditValue = lueWarehouse.EditValue;
                f.is_can_see_cost = is_can_see_cost;
                f.ShowDialog();
                f.Dispose();
            }
            else
            {
                PluginForms.FProductMovesByFifo f = new PluginForms.FProductMovesByFifo();
                f.group_num = group_num;
                f.Conn = Conn;
                f.lueWarehouse.EditValue = lueWarehouse.EditValue;
                f.is_can_see_cost = is_can_see_cost;
                f.ShowDialog();
                f.Dispose();
            }
        }
        private void miUldThruHistory_Click(object sender, EventArgs e)
        {
            string group_num = string.Empty;
            try
            {
                group_num = this.gridView1.GetFocusedDataRow()["group_num"].ToString();
            }
            catch
            {
                return;
            }
            PluginForms.FProductUldThruHistory f = new PluginForms.FProductUldThruHistory();
            f.group_num = group_num;
            f.Conn = Conn;
            f.lueWarehouse.EditValue = lueWarehouse.EditValue;
            f.is_can_see_cost = is_can_see_cost;
            f.ShowDialog();
            f.Dispose();
        }
        //單位轉換
        private void miChangeUnit_Click(object sender, EventArgs e)
        {
            int i_id = -1;
            try
            {
                i_id = Convert.ToInt32(this.gridView1.GetFocusedDataRow()["id"]);
            }
            catch
            {
                return;
            }
            FChangeUnit f = new FChangeUnit();
            f.Conn = Conn;
            f.i_ID = i_id;
            f.ShowDialog();
            if (f.IsDBChanged)
            {
                if (treeList1.FocusedNode != null && !NULL.Contains(treeList1.FocusedNode["id"]))
                    DataSource(treeList1.FocusedNode["id"]);
                else
                    DataSource(null);
                IsDBChanged = true;
                SetFocusNewRow_OnGrid(gridView1, ds.Tables["ds_001"], f.tbName.Text.Trim(), "name", true);
            }
            f.Dispose();
        }
        private void miReplaceProduct_Click(object sender, EventArgs e)
        {
            string group_num = string.Empty;
            try
            {
                group_num = this.gridView1.GetFocusedDataRow()["group_num"].ToString();
            }
            catch
            {
                return;
            }
            FReplaceProduct f = new FReplaceProduct();
            f.Conn = Conn;
            f.warehouse_id = Convert.ToInt32(lueWarehouse.EditValue);
            f.lueProductName1.EditValue = group_num;
            if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (treeList1.FocusedNode != null && !NULL.Contains(treeList1.FocusedNode["id"]))
                    DataSource(treeList1.FocusedNode["id"]);
                else
                    DataSource(null);

                IsDBChanged = true;

                SetFocusNewRow_OnGrid(gridView1, ds.Tables["ds_001"], f.lueProductName2.EditValue.ToString(), "group_num", true);
            }
            f.Dispose();
        }
        //交易歷史
        private void miTransactionHistory_Click(object sender, EventArgs e)
        {
            string group_num = string.Empty;
            try
            {
                group_num = this.gridView1.GetFocusedDataRow()["group_num"].ToString();
            }
            catch
            {
                return;
            }
            FStoProductHistory f = new FStoProductHistory();
            f.Conn = Conn;
            f.group_num = group_num;
            f.ShowDialog();
            f.Dispose();
        }
        private void gridControl1_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (PluginInterface._static._MouseCheck(e, this.gridView1))
            {
                if (paramList != null && paramList.Length > 0)
                {
                    btnOk_ItemClick(null, null);

                }
                else
                {
                    btnInEdit_Click(null, null);
                }
            }
        }

        private void gridView1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                return;
            }
            DevExpress.XtraGrid.Views.Grid.GridView view = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            if (e.Control)
            {
                if (e.KeyCode == System.Windows.Forms.Keys.C || e.KeyCode == System.Windows.Forms.Keys.Insert)
                {
                    if (!view.IsEditing)
                    {
                        System.Windows.Forms.Clipboard.SetDataObject(GetSelectedCellsText(view));
                        e.Handled = true;
                    }
                }
            }
        }

        private void btnInAdd_Click(object sender, ItemClickEventArgs e)
        {
            Manage f = new Manage();
            f.Conn = Conn;
            f.isEditable = isEditable;
            if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (treeList1.FocusedNode != null && !NULL.Contains(treeList1.FocusedNode["id"]))
                    DataSource(treeList1.FocusedNode["id"]);
                else
                    DataSource(null);
                SetFocusNewRow_OnGrid(gridView1, ds.Tables["ds_001"], f.i_ID, "id");
                IsDBChanged = true;
            }
            f.Dispose();
        }
        private void btnInEdit_Click(object sender, ItemClickEventArgs e)
        {
            int id = -1;
            try
            {
                id = Convert.ToInt32(this.gridView1.GetFocusedDataRow()["id"]);
            }
            catch
            {
                return;
            }
            Manage f = new Manage();
            f.i_ID = id;
            if (!NULL.Contains(this.gridView1.GetFocusedDataRow()["cost"]))
                f.cost = Convert.ToDouble(this.gridView1.GetFocusedDataRow()["cost"]);
            f.Conn = Conn;
            f.isEditable = isEditable;
            if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK || f.IsDBChanged)
            {
                IsDBChanged = true;
                if (treeList1.FocusedNode != null && !NULL.Contains(treeList1.FocusedNode["id"]))
                    DataSource(treeList1.FocusedNode["id"]);
                else
                    DataSource(null);
            }
            f.Dispose();
        }
        private void miDel_Click(object sender, ItemClickEventArgs e)
        {
            string group_num = string.Empty;
            try
            {
                group_num = this.gridView1.GetFocusedDataRow()["group_num"].ToString();
            }
            catch
            {
                return;
            }
            int id = -1;
            try
            {
                id = Convert.ToInt32(this.gridView1.GetFocusedDataRow()["id"]);
            }
            catch
            {
                return;
            }
            if (System.Windows.Forms.MessageBox.Show("確定要刪除？", "訊息", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
                return;
            DBRes.AddParam(new System.Data.SqlClient.SqlParameter("@group_num", System.Data.SqlDbType.NVarChar, 100)).Value = group_num;
            DBRes.Fill(ds, "select group_num from sto_change_products WHERE group_num = @group_num", "ds_027");
            if (ds.Tables["ds_027"].Rows.Count > 0)
            {
                SetOrShowErrMsg("換貨明細有使用中，無法刪除。");
                return;
            }
            DBRes.AddParam(new System.Data.SqlClient.SqlParameter("@group_num", System.Data.SqlDbType.NVarChar, 100)).Value = group_num;
            DBRes.Fill(ds, "select group_num from sto_moves WHERE group_num = @group_num", "ds_027");
            if (ds.Tables["ds_027"].Rows.Count > 0)
            {
                SetOrShowErrMsg("異動明細有使用中，無法刪除。");
                return;
            }
            DBRes.AddParam(new System.Data.SqlClient.SqlParameter("@group_num", System.Data.SqlDbType.NVarChar, 100)).Value = group_num;
            DBRes.Fill(ds, "select group_num from sto_old_price WHERE group_num = @group_num", "ds_027");
            if (ds.Tables["ds_027"].Rows.Count > 0)
            {
                SetOrShowErrMsg("調價明細有使用中，無法刪除。");
                return;
            }
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand("UPDATE sto_products SET is_mark = 1 WHERE id = @id ", Conn);
            System.Data.SqlClient.SqlTransaction st = Conn.BeginTransaction();
            cmd.Transaction = st;
            //id
            cmd.Parameters.Add("@id", System.Data.SqlDbType.Int).Value = id;
            cmd.Parameters.Add("@user_id", System.Data.SqlDbType.Int).Value = UserID;
            cmd.Parameters.Add("@for_trigger_web_id", System.Data.SqlDbType.NVarChar, 500).Value = "Page:" + System.Windows.Forms.SystemInformation.ComputerName + ",MAC:" + local_macAddress + ",";
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                try
                {
                    st.Rollback();
                }
                catch { }
                st.Dispose();
                cmd.Dispose();
                SetOrShowErrMsg("請回報：" + ex.Message);
                return;
            }
            st.Commit();
            st.Dispose();
            cmd.Dispose();
            if (treeList1.FocusedNode != null && !NULL.Contains(treeList1.FocusedNode["id"]))
                DataSource(treeList1.FocusedNode["id"]);
            else
                DataSource(null);
            IsDBChanged = true;
        }
        private void btnOk_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            int id = -1;
            try
            {
                id = Convert.ToInt32(this.gridView1.GetFocusedDataRow()["id"]);
            }
            catch
            {
                return;
            }
            resultList[0] = id;
            resultList[1] = IsDBChanged;
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }
        private void miNoSelect_Click(object sender, ItemClickEventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
        private void miReLoad_Click(object sender, ItemClickEventArgs e)
        {
            if (treeList1.FocusedNode != null && !NULL.Contains(treeList1.FocusedNode["id"]))
            {
                DataSource(treeList1.FocusedNode["id"]);
                return;
            }
            DataSource(null);
        }

        private void btnMultipleSearch_Click(object sender, ItemClickEventArgs e)
        {
            FSearchByBarcode f = new FSearchByBarcode();
            f.Conn = Conn;
            f.warehouse_id = Convert.ToInt32(lueWarehouse.EditValue);
            if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                SetFocusNewRow_OnGrid(gridView1, ds.Tables["ds_001"], f.product_id, "id");
            }
            f.Dispose();
        }

        private void btnPriceList_Click(object sender, ItemClickEventArgs e)
        {
            FPriceListPrint f = new FPriceListPrint();
            f.Conn = Conn;
            f.warehouse_id = Convert.ToInt32(lueWarehouse.EditValue);
            f.ShowDialog();
            f.Dispose();
        }
        private void btnBarcodePrint_Click(object sender, ItemClickEventArgs e)
        {
            FPrintBarcode f = new FPrintBarcode();
            f.Conn = Conn;
            f.ShowDialog();
            f.Dispose();
        }

        private void miPriceChangeHistory_Click(object sender, ItemClickEventArgs e)
        {
            FPriceLogList f = new FPriceLogList();
            f.Conn = Conn;
            f.ShowDialog();
            f.Dispose();
        }

        private void btnExport_ItemClick(object sender, ItemClickEventArgs e)
        {
            ToExcel("商品物品.xls", gridControl1);
        }

        private void btnSelectType_EditValueChanged(object sender, EventArgs e)
        {
            if (isLoading) return;
            if (treeList1.FocusedNode != null && !NULL.Contains(treeList1.FocusedNode["id"]))
                DataSource(treeList1.FocusedNode["id"]);
            else
                DataSource(null);
        }

        private void btnPriceChangeMany_ItemClick(object sender, ItemClickEventArgs e)
        {
            FPriceChangeMany f = new FPriceChangeMany();
            f.Conn = Conn;
            f.isEditable = isEditable;
            f.ShowDialog();
            if (f.IsDBChanged)
            {
                f.Dispose();
                DataSource(null);
                return;
            }
            f.Dispose();
        }

        private void lueWarehouse_EditValueChanged(object sender, EventArgs e)
        {
            bool is_stk = false;
            if (!NULL.Contains(lueWarehouse.EditValue) && !NULL.Contains(ds.Tables["ds_005"].Select("warehouse_id = " + lueWarehouse.EditValue.ToString())[0]["is_stk"]))
                is_stk = Convert.ToBoolean(ds.Tables["ds_005"].Select("warehouse_id = " + lueWarehouse.EditValue.ToString())[0]["is_stk"]);
            bool is_allow = false;
            if (!NULL.Contains(lueWarehouse.EditValue) && !NULL.Contains(ds.Tables["ds_005"].Select("warehouse_id = " + lueWarehouse.EditValue.ToString())[0]["is_allow"]))
                is_allow = Convert.ToBoolean(ds.Tables["ds_005"].Select("warehouse_id = " + lueWarehouse.EditValue.ToString())[0]["is_allow"]);

            btnInAdd.Enabled = isEditable & is_allow;
            btnInDel.Enabled = isEditable & is_allow;
            miInDel.Enabled = isEditable & is_allow;
            miChangeUnit.Enabled = isEditable & is_allow;
            miReplaceProduct.Enabled = isEditable & is_allow;
            if (!is_stk)
            {
                btnModifySeries.Visibility = BarItemVisibility.Always;
                btnModifySeries.Enabled = isEditable & is_allow;
            }
            else
            {
                btnModifySeries.Visibility = BarItemVisibility.Never;
            }
        }

        private void btnWriteOff_ItemClick(object sender, ItemClickEventArgs e)
        {
            FReplaceProduct f = new FReplaceProduct();
            f.Conn = Conn;
            f.warehouse_id = Convert.ToInt32(lueWarehouse.EditValue);
            if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (treeList1.FocusedNode != null && !NULL.Contains(treeList1.FocusedNode["id"]))
                    DataSource(treeList1.FocusedNode["id"]);
                else
                    DataSource(null);

                IsDBChanged = true;
                SetFocusNewRow_OnGrid(gridView1, ds.Tables["ds_001"], f.lueProductName2.EditValue.ToString(), "group_num", true);
            }
            f.Dispose();
        }

        private void btnModifySeries_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (System.Windows.Forms.MessageBox.Show(this, "請確認是否要此操作？", "訊息", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
                return;
            ShowLoading(ModifySeries, ModifySeries_Succeed);
        }

        void ModifySeries()
        {
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand("EXEC p_modify_series", Conn);
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                SetOrShowErrMsg("執行失敗：" + ex.Message);
                cmd.Dispose();
                return;
            }
            cmd.Dispose();
        }

        void ModifySeries_Succeed()
        {
            miReLoad_Click(null, null);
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
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.sbtnDel = new DevExpress.XtraEditors.SimpleButton();
            this.sbtnEdit = new DevExpress.XtraEditors.SimpleButton();
            this.sbtnAdd = new DevExpress.XtraEditors.SimpleButton();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.btnInAdd = new DevExpress.XtraBars.BarButtonItem();
            this.btnInEdit = new DevExpress.XtraBars.BarButtonItem();
            this.btnInDel = new DevExpress.XtraBars.BarButtonItem();
            this.btnModifyDate = new DevExpress.XtraBars.BarEditItem();
            this.riModifyDate = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.lueWarehouse = new DevExpress.XtraBars.BarEditItem();
            this.riLueWarehouse = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.btnReLoad = new DevExpress.XtraBars.BarButtonItem();
            this.btnSelectType = new DevExpress.XtraBars.BarEditItem();
            this.riSelectType = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.btnMultipleSearch = new DevExpress.XtraBars.BarButtonItem();
            this.btnOk = new DevExpress.XtraBars.BarButtonItem();
            this.btnCancel = new DevExpress.XtraBars.BarButtonItem();
            this.btnExport = new DevExpress.XtraBars.BarButtonItem();
            this.btnPriceList = new DevExpress.XtraBars.BarButtonItem();
            this.btnBarcodePrint = new DevExpress.XtraBars.BarButtonItem();
            this.btnPriceChangeHistory = new DevExpress.XtraBars.BarButtonItem();
            this.btnPriceChangeMany = new DevExpress.XtraBars.BarButtonItem();
            this.btnWriteOff = new DevExpress.XtraBars.BarButtonItem();
            this.btnModifySeries = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.repositoryItemDateEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miInEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.miInDel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.miProductMoves = new System.Windows.Forms.ToolStripMenuItem();
            this.miUldThruHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.miChangeUnit = new System.Windows.Forms.ToolStripMenuItem();
            this.miReplaceProduct = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.miTransactionHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridView();
            this.gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colGroupNum = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colName = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colUnit = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colWhQty = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colSafeQty = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridBand2 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colCost = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colCostTax = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colCostRate = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridBand3 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colPrice = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colPriceTax = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colPriceRate = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colPriceDate = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colPriceUser = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridBand4 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colLastPrice = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colLastPriceTax = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colLastPriceRate = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridBand6 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colPlaceName = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colInQty = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colOutQty = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colBarcode = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colSpec = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colBrand = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colSupplier = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colCategory = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colOrigin = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colModel = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colColor = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colSize = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colCreateDate = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridBand5 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colLastSupplier = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colLastInNo = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colLastInPrice = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colLastInUser = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridBand7 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colNote = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridBand12 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colOnlyNote1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colOnlyNote2 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colOnlyNote3 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colOnlyNote4 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colOnlyNote5 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colOnlyNote6 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colOnlyNote7 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colOnlyNote8 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colOnlyNote9 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colOnlyNote10 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.treeList1 = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.splitter1 = new System.Windows.Forms.Splitter();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riModifyDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riModifyDate.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riLueWarehouse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riSelectType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.CalendarTimeProperties)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
            this.SuspendLayout();
            // 
            // gridColumn1
            // 
            this.gridColumn1.Name = "gridColumn1";
            // 
            // gridColumn2
            // 
            this.gridColumn2.Name = "gridColumn2";
            // 
            // gridColumn3
            // 
            this.gridColumn3.Name = "gridColumn3";
            // 
            // gridColumn4
            // 
            this.gridColumn4.Name = "gridColumn4";
            // 
            // gridColumn5
            // 
            this.gridColumn5.Name = "gridColumn5";
            // 
            // sbtnDel
            // 
            this.sbtnDel.Location = new System.Drawing.Point(222, 5);
            this.sbtnDel.Name = "sbtnDel";
            this.sbtnDel.Size = new System.Drawing.Size(99, 23);
            this.sbtnDel.TabIndex = 2;
            this.sbtnDel.Text = "刪除";
            // 
            // sbtnEdit
            // 
            this.sbtnEdit.Location = new System.Drawing.Point(117, 5);
            this.sbtnEdit.Name = "sbtnEdit";
            this.sbtnEdit.Size = new System.Drawing.Size(99, 23);
            this.sbtnEdit.TabIndex = 1;
            this.sbtnEdit.Text = "修改";
            // 
            // sbtnAdd
            // 
            this.sbtnAdd.Location = new System.Drawing.Point(12, 5);
            this.sbtnAdd.Name = "sbtnAdd";
            this.sbtnAdd.Size = new System.Drawing.Size(99, 23);
            this.sbtnAdd.TabIndex = 0;
            this.sbtnAdd.Text = "新增";
            // 
            // barManager1
            // 
            this.barManager1.AllowCustomization = false;
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnInAdd,
            this.btnInEdit,
            this.btnInDel,
            this.btnOk,
            this.btnCancel,
            this.btnModifyDate,
            this.btnReLoad,
            this.btnExport,
            this.btnPriceList,
            this.btnMultipleSearch,
            this.lueWarehouse,
            this.btnBarcodePrint,
            this.btnSelectType,
            this.btnPriceChangeHistory,
            this.btnPriceChangeMany,
            this.btnWriteOff,
            this.btnModifySeries});
            this.barManager1.MainMenu = this.bar1;
            this.barManager1.MaxItemId = 27;
            this.barManager1.MdiMenuMergeStyle = DevExpress.XtraBars.BarMdiMenuMergeStyle.Never;
            this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemDateEdit1,
            this.riModifyDate,
            this.riLueWarehouse,
            this.riSelectType});
            this.barManager1.ShowFullMenus = true;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.FloatSize = new System.Drawing.Size(0, 40);
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnInAdd),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnInEdit),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnInDel),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnModifyDate, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.lueWarehouse),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnReLoad),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Width, this.btnSelectType, "", false, true, true, 143),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnMultipleSearch),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnOk),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnCancel, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnExport),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnPriceList, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnBarcodePrint),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnPriceChangeHistory, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnPriceChangeMany),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnWriteOff),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnModifySeries)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DisableClose = true;
            this.bar1.OptionsBar.DisableCustomization = true;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.MultiLine = true;
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.Text = "Tools";
            // 
            // btnInAdd
            // 
            this.btnInAdd.Caption = "新增";
            this.btnInAdd.Id = 0;
            this.btnInAdd.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N));
            this.btnInAdd.Name = "btnInAdd";
            this.btnInAdd.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnInAdd.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnInAdd_Click);
            // 
            // btnInEdit
            // 
            this.btnInEdit.Caption = "修改";
            this.btnInEdit.Id = 1;
            this.btnInEdit.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F2);
            this.btnInEdit.Name = "btnInEdit";
            this.btnInEdit.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnInEdit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnInEdit_Click);
            // 
            // btnInDel
            // 
            this.btnInDel.Caption = "刪除";
            this.btnInDel.Id = 2;
            this.btnInDel.Name = "btnInDel";
            this.btnInDel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.miDel_Click);
            // 
            // btnModifyDate
            // 
            this.btnModifyDate.Edit = this.riModifyDate;
            this.btnModifyDate.EditWidth = 100;
            this.btnModifyDate.Id = 13;
            this.btnModifyDate.Name = "btnModifyDate";
            // 
            // riModifyDate
            // 
            this.riModifyDate.AutoHeight = false;
            this.riModifyDate.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.riModifyDate.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riModifyDate.DisplayFormat.FormatString = "yyyy/MM/dd";
            this.riModifyDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.riModifyDate.EditFormat.FormatString = "yyyy/MM/dd";
            this.riModifyDate.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.riModifyDate.Mask.EditMask = "yyyy/MM/dd";
            this.riModifyDate.Name = "riModifyDate";
            // 
            // lueWarehouse
            // 
            this.lueWarehouse.Edit = this.riLueWarehouse;
            this.lueWarehouse.EditWidth = 130;
            this.lueWarehouse.Id = 20;
            this.lueWarehouse.Name = "lueWarehouse";
            this.lueWarehouse.EditValueChanged += new System.EventHandler(this.lueWarehouse_EditValueChanged);
            // 
            // riLueWarehouse
            // 
            this.riLueWarehouse.AutoHeight = false;
            this.riLueWarehouse.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.riLueWarehouse.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("name", "倉庫")});
            this.riLueWarehouse.DisplayMember = "name";
            this.riLueWarehouse.Name = "riLueWarehouse";
            this.riLueWarehouse.NullText = "";
            this.riLueWarehouse.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this.riLueWarehouse.ValueMember = "id";
            // 
            // btnReLoad
            // 
            this.btnReLoad.Caption = "重新整理";
            this.btnReLoad.Id = 14;
            this.btnReLoad.Name = "btnReLoad";
            this.btnReLoad.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnReLoad.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.miReLoad_Click);
            // 
            // btnSelectType
            // 
            this.btnSelectType.Edit = this.riSelectType;
            this.btnSelectType.Id = 22;
            this.btnSelectType.Name = "btnSelectType";
            this.btnSelectType.EditValueChanged += new System.EventHandler(this.btnSelectType_EditValueChanged);
            // 
            // riSelectType
            // 
            this.riSelectType.AutoHeight = false;
            this.riSelectType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.riSelectType.Items.AddRange(new object[] {
            "1.模擬關鍵字",
            "2.精確比對",
            "3.前段比對"});
            this.riSelectType.Name = "riSelectType";
            this.riSelectType.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // btnMultipleSearch
            // 
            this.btnMultipleSearch.Caption = "條碼搜尋";
            this.btnMultipleSearch.Id = 18;
            this.btnMultipleSearch.Name = "btnMultipleSearch";
            this.btnMultipleSearch.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnMultipleSearch.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnMultipleSearch_Click);
            // 
            // btnOk
            // 
            this.btnOk.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.btnOk.Caption = "選擇";
            this.btnOk.Id = 4;
            this.btnOk.Name = "btnOk";
            this.btnOk.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnOk.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.btnOk.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnOk_ItemClick);
            // 
            // btnCancel
            // 
            this.btnCancel.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.btnCancel.Caption = "取消";
            this.btnCancel.Id = 5;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.btnCancel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.miNoSelect_Click);
            // 
            // btnExport
            // 
            this.btnExport.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.btnExport.Caption = "匯出Excel";
            this.btnExport.Id = 15;
            this.btnExport.Name = "btnExport";
            this.btnExport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExport_ItemClick);
            // 
            // btnPriceList
            // 
            this.btnPriceList.Caption = "價格表";
            this.btnPriceList.Id = 17;
            this.btnPriceList.Name = "btnPriceList";
            this.btnPriceList.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnPriceList_Click);
            // 
            // btnBarcodePrint
            // 
            this.btnBarcodePrint.Caption = "條碼列印";
            this.btnBarcodePrint.Id = 21;
            this.btnBarcodePrint.Name = "btnBarcodePrint";
            this.btnBarcodePrint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnBarcodePrint_Click);
            // 
            // btnPriceChangeHistory
            // 
            this.btnPriceChangeHistory.Caption = "調價記錄";
            this.btnPriceChangeHistory.Id = 23;
            this.btnPriceChangeHistory.Name = "btnPriceChangeHistory";
            this.btnPriceChangeHistory.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.miPriceChangeHistory_Click);
            // 
            // btnPriceChangeMany
            // 
            this.btnPriceChangeMany.Caption = "批次調價";
            this.btnPriceChangeMany.Id = 24;
            this.btnPriceChangeMany.Name = "btnPriceChangeMany";
            this.btnPriceChangeMany.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnPriceChangeMany_ItemClick);
            // 
            // btnWriteOff
            // 
            this.btnWriteOff.Caption = "商品替換";
            this.btnWriteOff.Id = 25;
            this.btnWriteOff.Name = "btnWriteOff";
            this.btnWriteOff.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnWriteOff_ItemClick);
            // 
            // btnModifySeries
            // 
            this.btnModifySeries.Caption = "修改系列";
            this.btnModifySeries.Id = 26;
            this.btnModifySeries.Name = "btnModifySeries";
            this.btnModifySeries.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnModifySeries_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(1013, 51);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 394);
            this.barDockControlBottom.Size = new System.Drawing.Size(1013, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 51);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 343);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1013, 51);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 343);
            // 
            // repositoryItemDateEdit1
            // 
            this.repositoryItemDateEdit1.AutoHeight = false;
            this.repositoryItemDateEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemDateEdit1.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemDateEdit1.DisplayFormat.FormatString = "yyyy/MM/dd";
            this.repositoryItemDateEdit1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.repositoryItemDateEdit1.EditFormat.FormatString = "yyyy/MM/dd";
            this.repositoryItemDateEdit1.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.repositoryItemDateEdit1.Mask.EditMask = "yyyy/MM/dd";
            this.repositoryItemDateEdit1.Name = "repositoryItemDateEdit1";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miInEdit,
            this.miInDel,
            this.toolStripSeparator1,
            this.miProductMoves,
            this.miUldThruHistory,
            this.toolStripSeparator2,
            this.miChangeUnit,
            this.miReplaceProduct,
            this.toolStripSeparator3,
            this.miTransactionHistory});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(308, 176);
            // 
            // miInEdit
            // 
            this.miInEdit.Name = "miInEdit";
            this.miInEdit.Size = new System.Drawing.Size(307, 22);
            this.miInEdit.Text = "修改";
            this.miInEdit.Click += new System.EventHandler(this.miInEdit_Click);
            // 
            // miInDel
            // 
            this.miInDel.Name = "miInDel";
            this.miInDel.Size = new System.Drawing.Size(307, 22);
            this.miInDel.Text = "刪除";
            this.miInDel.Click += new System.EventHandler(this.miInDel_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(304, 6);
            // 
            // miProductMoves
            // 
            this.miProductMoves.Name = "miProductMoves";
            this.miProductMoves.Size = new System.Drawing.Size(307, 22);
            this.miProductMoves.Text = "異動明細";
            this.miProductMoves.Click += new System.EventHandler(this.miProductMoves_Click);
            // 
            // miUldThruHistory
            // 
            this.miUldThruHistory.Name = "miUldThruHistory";
            this.miUldThruHistory.Size = new System.Drawing.Size(307, 22);
            this.miUldThruHistory.Text = "出入明細";
            this.miUldThruHistory.Click += new System.EventHandler(this.miUldThruHistory_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(304, 6);
            // 
            // miChangeUnit
            // 
            this.miChangeUnit.Name = "miChangeUnit";
            this.miChangeUnit.Size = new System.Drawing.Size(307, 22);
            this.miChangeUnit.Text = "單位轉換";
            this.miChangeUnit.Click += new System.EventHandler(this.miChangeUnit_Click);
            // 
            // miReplaceProduct
            // 
            this.miReplaceProduct.Name = "miReplaceProduct";
            this.miReplaceProduct.Size = new System.Drawing.Size(307, 22);
            this.miReplaceProduct.Text = "商品替換";
            this.miReplaceProduct.Click += new System.EventHandler(this.miReplaceProduct_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(304, 6);
            // 
            // miTransactionHistory
            // 
            this.miTransactionHistory.Name = "miTransactionHistory";
            this.miTransactionHistory.Size = new System.Drawing.Size(307, 22);
            this.miTransactionHistory.Text = "交易歷史";
            this.miTransactionHistory.Click += new System.EventHandler(this.miTransactionHistory_Click);
            // 
            // gridControl1
            // 
            this.gridControl1.ContextMenuStrip = this.contextMenuStrip1;
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.Location = new System.Drawing.Point(204, 51);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.MenuManager = this.barManager1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(809, 343);
            this.gridControl1.TabIndex = 32;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            this.gridControl1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.gridControl1_MouseDoubleClick);
            // 
            // gridView1
            // 
            this.gridView1.Appearance.OddRow.BackColor = System.Drawing.Color.AliceBlue;
            this.gridView1.Appearance.OddRow.Options.UseBackColor = true;
            this.gridView1.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand1,
            this.gridBand2,
            this.gridBand3,
            this.gridBand4,
            this.gridBand6,
            this.gridBand5,
            this.gridBand7,
            this.gridBand12});
            this.gridView1.ColumnPanelRowHeight = 35;
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.colPlaceName,
            this.colGroupNum,
            this.colName,
            this.colUnit,
            this.colInQty,
            this.colWhQty,
            this.colSafeQty,
            this.colCost,
            this.colCostTax,
            this.colCostRate,
            this.colPrice,
            this.colPriceTax,
            this.colPriceRate,
            this.colPriceDate,
            this.colPriceUser,
            this.colLastPrice,
            this.colLastPriceTax,
            this.colLastPriceRate,
            this.colOutQty,
            this.colBarcode,
            this.colSpec,
            this.colBrand,
            this.colSupplier,
            this.colCategory,
            this.colOrigin,
            this.colModel,
            this.colColor,
            this.colSize,
            this.colCreateDate,
            this.colOnlyNote1,
            this.colOnlyNote2,
            this.colOnlyNote3,
            this.colOnlyNote4,
            this.colOnlyNote5,
            this.colOnlyNote6,
            this.colOnlyNote7,
            this.colOnlyNote8,
            this.colOnlyNote9,
            this.colOnlyNote10,
            this.colLastSupplier,
            this.colLastInNo,
            this.colLastInPrice,
            this.colLastInUser,
            this.colNote});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsLayout.Columns.StoreAllOptions = true;
            this.gridView1.OptionsLayout.Columns.StoreAppearance = true;
            this.gridView1.OptionsLayout.StoreAllOptions = true;
            this.gridView1.OptionsLayout.StoreAppearance = true;
            this.gridView1.OptionsMenu.EnableFooterMenu = false;
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.gridView1.OptionsView.AnimationType = DevExpress.XtraGrid.Views.Base.GridAnimationType.AnimateFocusedItem;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.EnableAppearanceOddRow = true;
            this.gridView1.OptionsView.ShowAutoFilterRow = true;
            this.gridView1.OptionsView.ShowFooter = true;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridView1_KeyDown);
            // 
            // gridBand1
            // 
            this.gridBand1.Columns.Add(this.colGroupNum);
            this.gridBand1.Columns.Add(this.colName);
            this.gridBand1.Columns.Add(this.colUnit);
            this.gridBand1.Columns.Add(this.colWhQty);
            this.gridBand1.Columns.Add(this.colSafeQty);
            this.gridBand1.MinWidth = 20;
            this.gridBand1.Name = "gridBand1";
            this.gridBand1.VisibleIndex = 0;
            this.gridBand1.Width = 525;
            // 
            // colGroupNum
            // 
            this.colGroupNum.AppearanceHeader.Options.UseTextOptions = true;
            this.colGroupNum.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colGroupNum.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colGroupNum.Caption = "商品編號";
            this.colGroupNum.FieldName = "group_num";
            this.colGroupNum.Name = "colGroupNum";
            this.colGroupNum.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Count, "group_num", "{0:n0}")});
            this.colGroupNum.Visible = true;
            this.colGroupNum.Width = 100;
            // 
            // colName
            // 
            this.colName.AppearanceHeader.Options.UseTextOptions = true;
            this.colName.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colName.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colName.Caption = "商品名稱";
            this.colName.FieldName = "name";
            this.colName.Name = "colName";
            this.colName.Visible = true;
            this.colName.Width = 200;
            // 
            // colUnit
            // 
            this.colUnit.AppearanceHeader.Options.UseTextOptions = true;
            this.colUnit.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colUnit.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colUnit.Caption = "單位";
            this.colUnit.FieldName = "unit";
            this.colUnit.Name = "colUnit";
            this.colUnit.Visible = true;
            this.colUnit.Width = 50;
            // 
            // colWhQty
            // 
            this.colWhQty.AppearanceHeader.Options.UseTextOptions = true;
            this.colWhQty.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colWhQty.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colWhQty.Caption = "庫存量";
            this.colWhQty.DisplayFormat.FormatString = "n2";
            this.colWhQty.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colWhQty.FieldName = "wh_qty";
            this.colWhQty.Name = "colWhQty";
            this.colWhQty.Visible = true;
            this.colWhQty.Width = 100;
            // 
            // colSafeQty
            // 
            this.colSafeQty.AppearanceHeader.Options.UseTextOptions = true;
            this.colSafeQty.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colSafeQty.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colSafeQty.Caption = "安全量";
            this.colSafeQty.DisplayFormat.FormatString = "n2";
            this.colSafeQty.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colSafeQty.FieldName = "safe_qty";
            this.colSafeQty.Name = "colSafeQty";
            this.colSafeQty.Visible = true;
            // 
            // gridBand2
            // 
            this.gridBand2.AppearanceHeader.Options.UseTextOptions = true;
            this.gridBand2.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridBand2.Caption = "成本";
            this.gridBand2.Columns.Add(this.colCost);
            this.gridBand2.Columns.Add(this.colCostTax);
            this.gridBand2.Columns.Add(this.colCostRate);
            this.gridBand2.Name = "gridBand2";
            this.gridBand2.VisibleIndex = 1;
            this.gridBand2.Width = 215;
            // 
            // colCost
            // 
            this.colCost.AppearanceHeader.Options.UseTextOptions = true;
            this.colCost.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colCost.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colCost.Caption = "成本";
            this.colCost.DisplayFormat.FormatString = "n2";
            this.colCost.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colCost.FieldName = "cost";
            this.colCost.Name = "cost";
            this.colCost.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colCost.Visible = true;
            this.colCost.Width = 100;
            // 
            // colCostTax
            // 
            this.colCostTax.AppearanceHeader.Options.UseTextOptions = true;
            this.colCostTax.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colCostTax.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colCostTax.Caption = "含稅";
            this.colCostTax.DisplayFormat.FormatString = "n2";
            this.colCostTax.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colCostTax.FieldName = "cost_tax";
            this.colCostTax.Name = "colCostTax";
            this.colCostTax.ToolTip = "含稅成本";
            this.colCostTax.Visible = true;
            // 
            // colCostRate
            // 
            this.colCostRate.AppearanceHeader.Options.UseTextOptions = true;
            this.colCostRate.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colCostRate.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colCostRate.Caption = "比率";
            this.colCostRate.DisplayFormat.FormatString = "p0";
            this.colCostRate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colCostRate.FieldName = "cost_rate";
            this.colCostRate.Name = "colCostRate";
            this.colCostRate.Visible = true;
            this.colCostRate.Width = 40;
            // 
            // gridBand3
            // 
            this.gridBand3.AppearanceHeader.Options.UseTextOptions = true;
            this.gridBand3.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridBand3.Caption = "售價";
            this.gridBand3.Columns.Add(this.colPrice);
            this.gridBand3.Columns.Add(this.colPriceTax);
            this.gridBand3.Columns.Add(this.colPriceRate);
            this.gridBand3.Columns.Add(this.colPriceDate);
            this.gridBand3.Columns.Add(this.colPriceUser);
            this.gridBand3.Name = "gridBand3";
            this.gridBand3.VisibleIndex = 2;
            this.gridBand3.Width = 395;
            // 
            // colPrice
            // 
            this.colPrice.AppearanceHeader.Options.UseTextOptions = true;
            this.colPrice.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colPrice.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colPrice.Caption = "售價";
            this.colPrice.DisplayFormat.FormatString = "n2";
            this.colPrice.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colPrice.FieldName = "price";
            this.colPrice.Name = "colPrice";
            this.colPrice.Visible = true;
            this.colPrice.Width = 100;
            // 
            // colPriceTax
            // 
            this.colPriceTax.AppearanceHeader.Options.UseTextOptions = true;
            this.colPriceTax.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colPriceTax.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colPriceTax.Caption = "含稅";
            this.colPriceTax.DisplayFormat.FormatString = "n2";
            this.colPriceTax.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colPriceTax.FieldName = "price_tax";
            this.colPriceTax.Name = "colPriceTax";
            this.colPriceTax.Visible = true;
            // 
            // colPriceRate
            // 
            this.colPriceRate.AppearanceHeader.Options.UseTextOptions = true;
            this.colPriceRate.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colPriceRate.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colPriceRate.Caption = "比率";
            this.colPriceRate.DisplayFormat.FormatString = "p2";
            this.colPriceRate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colPriceRate.FieldName = "price_rate";
            this.colPriceRate.Name = "colPriceRate";
            this.colPriceRate.Visible = true;
            this.colPriceRate.Width = 45;
            // 
            // colPriceDate
            // 
            this.colPriceDate.AppearanceHeader.Options.UseTextOptions = true;
            this.colPriceDate.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colPriceDate.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colPriceDate.Caption = "調價日期";
            this.colPriceDate.DisplayFormat.FormatString = "yyyy/MM/dd HH:mm";
            this.colPriceDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colPriceDate.FieldName = "price_date";
            this.colPriceDate.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            this.colPriceDate.Name = "colPriceDate";
            this.colPriceDate.Visible = true;
            this.colPriceDate.Width = 100;
            // 
            // colPriceUser
            // 
            this.colPriceUser.AppearanceHeader.Options.UseTextOptions = true;
            this.colPriceUser.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colPriceUser.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colPriceUser.Caption = "調價人員";
            this.colPriceUser.FieldName = "price_user";
            this.colPriceUser.Name = "colPriceUser";
            this.colPriceUser.Visible = true;
            // 
            // gridBand4
            // 
            this.gridBand4.AppearanceHeader.Options.UseTextOptions = true;
            this.gridBand4.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridBand4.Caption = "最近進價";
            this.gridBand4.Columns.Add(this.colLastPrice);
            this.gridBand4.Columns.Add(this.colLastPriceTax);
            this.gridBand4.Columns.Add(this.colLastPriceRate);
            this.gridBand4.Name = "gridBand4";
            this.gridBand4.VisibleIndex = 3;
            this.gridBand4.Width = 215;
            // 
            // colLastPrice
            // 
            this.colLastPrice.AppearanceHeader.Options.UseTextOptions = true;
            this.colLastPrice.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colLastPrice.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colLastPrice.Caption = "最近進價";
            this.colLastPrice.DisplayFormat.FormatString = "n2";
            this.colLastPrice.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colLastPrice.FieldName = "last_price";
            this.colLastPrice.Name = "colLastPrice";
            this.colLastPrice.Visible = true;
            this.colLastPrice.Width = 100;
            // 
            // colLastPriceTax
            // 
            this.colLastPriceTax.AppearanceHeader.Options.UseTextOptions = true;
            this.colLastPriceTax.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colLastPriceTax.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colLastPriceTax.Caption = "含稅";
            this.colLastPriceTax.DisplayFormat.FormatString = "n2";
            this.colLastPriceTax.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colLastPriceTax.FieldName = "last_price_tax";
            this.colLastPriceTax.Name = "colLastPriceTax";
            this.colLastPriceTax.ToolTip = "含稅進價";
            this.colLastPriceTax.Visible = true;
            // 
            // colLastPriceRate
            // 
            this.colLastPriceRate.AppearanceHeader.Options.UseTextOptions = true;
            this.colLastPriceRate.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colLastPriceRate.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colLastPriceRate.Caption = "比率";
            this.colLastPriceRate.DisplayFormat.FormatString = "p0";
            this.colLastPriceRate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colLastPriceRate.FieldName = "last_price_rate";
            this.colLastPriceRate.Name = "colLastPriceRate";
            this.colLastPriceRate.Visible = true;
            this.colLastPriceRate.Width = 40;
            // 
            // gridBand6
            // 
            this.gridBand6.Columns.Add(this.colPlaceName);
            this.gridBand6.Columns.Add(this.colInQty);
            this.gridBand6.Columns.Add(this.colOutQty);
            this.gridBand6.Columns.Add(this.colBarcode);
            this.gridBand6.Columns.Add(this.colSpec);
            this.gridBand6.Columns.Add(this.colBrand);
            this.gridBand6.Columns.Add(this.colSupplier);
            this.gridBand6.Columns.Add(this.colCategory);
            this.gridBand6.Columns.Add(this.colOrigin);
            this.gridBand6.Columns.Add(this.colModel);
            this.gridBand6.Columns.Add(this.colColor);
            this.gridBand6.Columns.Add(this.colSize);
            this.gridBand6.Columns.Add(this.colCreateDate);
            this.gridBand6.MinWidth = 20;
            this.gridBand6.Name = "gridBand6";
            this.gridBand6.VisibleIndex = 4;
            this.gridBand6.Width = 1230;
            // 
            // colPlaceName
            // 
            this.colPlaceName.AppearanceHeader.Options.UseTextOptions = true;
            this.colPlaceName.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colPlaceName.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colPlaceName.Caption = "儲位";
            this.colPlaceName.FieldName = "place_name";
            this.colPlaceName.Name = "colPlaceName";
            this.colPlaceName.Visible = true;
            this.colPlaceName.Width = 150;
            // 
            // colInQty
            // 
            this.colInQty.AppearanceHeader.Options.UseTextOptions = true;
            this.colInQty.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colInQty.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colInQty.Caption = "進貨量";
            this.colInQty.DisplayFormat.FormatString = "n2";
            this.colInQty.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colInQty.FieldName = "in_qty";
            this.colInQty.Name = "colInQty";
            this.colInQty.Visible = true;
            // 
            // colOutQty
            // 
            this.colOutQty.AppearanceHeader.Options.UseTextOptions = true;
            this.colOutQty.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colOutQty.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colOutQty.Caption = "出貨量";
            this.colOutQty.DisplayFormat.FormatString = "n2";
            this.colOutQty.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colOutQty.FieldName = "out_qty";
            this.colOutQty.Name = "colOutQty";
            this.colOutQty.Visible = true;
            this.colOutQty.Width = 90;
            // 
            // colBarcode
            // 
            this.colBarcode.AppearanceHeader.Options.UseTextOptions = true;
            this.colBarcode.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colBarcode.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colBarcode.Caption = "條碼";
            this.colBarcode.FieldName = "barcode";
            this.colBarcode.Name = "colBarcode";
            this.colBarcode.Visible = true;
            this.colBarcode.Width = 100;
            // 
            // colSpec
            // 
            this.colSpec.AppearanceHeader.Options.UseTextOptions = true;
            this.colSpec.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colSpec.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colSpec.Caption = "規格";
            this.colSpec.FieldName = "spec";
            this.colSpec.Name = "colSpec";
            this.colSpec.Visible = true;
            // 
            // colBrand
            // 
            this.colBrand.AppearanceHeader.Options.UseTextOptions = true;
            this.colBrand.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colBrand.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colBrand.Caption = "品牌";
            this.colBrand.FieldName = "brand";
            this.colBrand.Name = "colBrand";
            this.colBrand.Visible = true;
            this.colBrand.Width = 100;
            // 
            // colSupplier
            // 
            this.colSupplier.AppearanceHeader.Options.UseTextOptions = true;
            this.colSupplier.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colSupplier.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colSupplier.Caption = "供應商";
            this.colSupplier.FieldName = "supplier_name";
            this.colSupplier.Name = "colSupplier";
            this.colSupplier.Visible = true;
            this.colSupplier.Width = 100;
            // 
            // colCategory
            // 
            this.colCategory.AppearanceHeader.Options.UseTextOptions = true;
            this.colCategory.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colCategory.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colCategory.Caption = "類別";
            this.colCategory.FieldName = "category_name";
            this.colCategory.Name = "colCategory";
            this.colCategory.Visible = true;
            this.colCategory.Width = 100;
            // 
            // colOrigin
            // 
            this.colOrigin.AppearanceHeader.Options.UseTextOptions = true;
            this.colOrigin.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colOrigin.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colOrigin.Caption = "產地";
            this.colOrigin.FieldName = "origin";
            this.colOrigin.Name = "colOrigin";
            this.colOrigin.Visible = true;
            this.colOrigin.Width = 110;
            // 
            // colModel
            // 
            this.colModel.AppearanceHeader.Options.UseTextOptions = true;
            this.colModel.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colModel.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colModel.Caption = "型號";
            this.colModel.FieldName = "model";
            this.colModel.Name = "colModel";
            this.colModel.Visible = true;
            // 
            // colColor
            // 
            this.colColor.AppearanceHeader.Options.UseTextOptions = true;
            this.colColor.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colColor.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colColor.Caption = "顏色";
            this.colColor.FieldName = "color";
            this.colColor.Name = "colColor";
            this.colColor.Visible = true;
            // 
            // colSize
            // 
            this.colSize.AppearanceHeader.Options.UseTextOptions = true;
            this.colSize.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colSize.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colSize.Caption = "尺寸";
            this.colSize.FieldName = "size";
            this.colSize.Name = "colSize";
            this.colSize.Visible = true;
            // 
            // colCreateDate
            // 
            this.colCreateDate.AppearanceHeader.Options.UseTextOptions = true;
            this.colCreateDate.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colCreateDate.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colCreateDate.Caption = "建立日期";
            this.colCreateDate.DisplayFormat.FormatString = "yyyy/MM/dd HH:mm";
            this.colCreateDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colCreateDate.FieldName = "create_date";
            this.colCreateDate.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            this.colCreateDate.Name = "colCreateDate";
            this.colCreateDate.Visible = true;
            this.colCreateDate.Width = 105;
            // 
            // gridBand5
            // 
            this.gridBand5.AppearanceHeader.Options.UseTextOptions = true;
            this.gridBand5.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridBand5.Caption = "最近進貨";
            this.gridBand5.Columns.Add(this.colLastSupplier);
            this.gridBand5.Columns.Add(this.colLastInNo);
            this.gridBand5.Columns.Add(this.colLastInPrice);
            this.gridBand5.Columns.Add(this.colLastInUser);
            this.gridBand5.Name = "gridBand5";
            this.gridBand5.VisibleIndex = 5;
            this.gridBand5.Width = 375;
            // 
            // colLastSupplier
            // 
            this.colLastSupplier.AppearanceHeader.Options.UseTextOptions = true;
            this.colLastSupplier.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colLastSupplier.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colLastSupplier.Caption = "最近供應商";
            this.colLastSupplier.FieldName = "last_supplier";
            this.colLastSupplier.Name = "colLastSupplier";
            this.colLastSupplier.Visible = true;
            this.colLastSupplier.Width = 100;
            // 
            // colLastInNo
            // 
            this.colLastInNo.AppearanceHeader.Options.UseTextOptions = true;
            this.colLastInNo.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colLastInNo.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colLastInNo.Caption = "最近進貨單號";
            this.colLastInNo.FieldName = "last_in_no";
            this.colLastInNo.Name = "colLastInNo";
            this.colLastInNo.Visible = true;
            this.colLastInNo.Width = 100;
            // 
            // colLastInPrice
            // 
            this.colLastInPrice.AppearanceHeader.Options.UseTextOptions = true;
            this.colLastInPrice.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colLastInPrice.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colLastInPrice.Caption = "進貨單價";
            this.colLastInPrice.DisplayFormat.FormatString = "n4";
            this.colLastInPrice.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colLastInPrice.FieldName = "last_in_price";
            this.colLastInPrice.Name = "colLastInPrice";
            this.colLastInPrice.Visible = true;
            // 
            // colLastInUser
            // 
            this.colLastInUser.AppearanceHeader.Options.UseTextOptions = true;
            this.colLastInUser.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colLastInUser.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colLastInUser.Caption = "進貨人員";
            this.colLastInUser.FieldName = "last_in_user";
            this.colLastInUser.Name = "colLastInUser";
            this.colLastInUser.Visible = true;
            this.colLastInUser.Width = 100;
            // 
            // gridBand7
            // 
            this.gridBand7.Columns.Add(this.colNote);
            this.gridBand7.Name = "gridBand7";
            this.gridBand7.VisibleIndex = 6;
            this.gridBand7.Width = 100;
            // 
            // colNote
            // 
            this.colNote.AppearanceHeader.Options.UseTextOptions = true;
            this.colNote.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colNote.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colNote.Caption = "備註";
            this.colNote.FieldName = "note";
            this.colNote.Name = "colNote";
            this.colNote.Visible = true;
            this.colNote.Width = 100;
            // 
            // gridBand12
            // 
            this.gridBand12.AppearanceHeader.Options.UseTextOptions = true;
            this.gridBand12.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridBand12.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.gridBand12.Caption = "自訂欄位";
            this.gridBand12.Columns.Add(this.colOnlyNote1);
            this.gridBand12.Columns.Add(this.colOnlyNote2);
            this.gridBand12.Columns.Add(this.colOnlyNote3);
            this.gridBand12.Columns.Add(this.colOnlyNote4);
            this.gridBand12.Columns.Add(this.colOnlyNote5);
            this.gridBand12.Columns.Add(this.colOnlyNote6);
            this.gridBand12.Columns.Add(this.colOnlyNote7);
            this.gridBand12.Columns.Add(this.colOnlyNote8);
            this.gridBand12.Columns.Add(this.colOnlyNote9);
            this.gridBand12.Columns.Add(this.colOnlyNote10);
            this.gridBand12.Name = "gridBand12";
            this.gridBand12.VisibleIndex = 7;
            this.gridBand12.Width = 1000;
            // 
            // colOnlyNote1
            // 
            this.colOnlyNote1.AppearanceHeader.Options.UseTextOptions = true;
            this.colOnlyNote1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colOnlyNote1.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colOnlyNote1.Caption = "only_note1";
            this.colOnlyNote1.FieldName = "only_note1";
            this.colOnlyNote1.Name = "colOnlyNote1";
            this.colOnlyNote1.Visible = true;
            this.colOnlyNote1.Width = 100;
            // 
            // colOnlyNote2
            // 
            this.colOnlyNote2.AppearanceHeader.Options.UseTextOptions = true;
            this.colOnlyNote2.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colOnlyNote2.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colOnlyNote2.Caption = "only_note2";
            this.colOnlyNote2.FieldName = "only_note2";
            this.colOnlyNote2.Name = "colOnlyNote2";
            this.colOnlyNote2.Visible = true;
            this.colOnlyNote2.Width = 100;
            // 
            // colOnlyNote3
            // 
            this.colOnlyNote3.AppearanceHeader.Options.UseTextOptions = true;
            this.colOnlyNote3.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colOnlyNote3.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colOnlyNote3.Caption = "only_note3";
            this.colOnlyNote3.FieldName = "only_note3";
            this.colOnlyNote3.Name = "colOnlyNote3";
            this.colOnlyNote3.Visible = true;
            this.colOnlyNote3.Width = 100;
            // 
            // colOnlyNote4
            // 
            this.colOnlyNote4.AppearanceHeader.Options.UseTextOptions = true;
            this.colOnlyNote4.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colOnlyNote4.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colOnlyNote4.Caption = "only_note4";
            this.colOnlyNote4.FieldName = "only_note4";
            this.colOnlyNote4.Name = "colOnlyNote4";
            this.colOnlyNote4.Visible = true;
            this.colOnlyNote4.Width = 100;
            // 
            // colOnlyNote5
            // 
            this.colOnlyNote5.AppearanceHeader.Options.UseTextOptions = true;
            this.colOnlyNote5.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colOnlyNote5.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colOnlyNote5.Caption = "only_note5";
            this.colOnlyNote5.FieldName = "only_note5";
            this.colOnlyNote5.Name = "colOnlyNote5";
            this.colOnlyNote5.Visible = true;
            this.colOnlyNote5.Width = 100;
            // 
            // colOnlyNote6
            // 
            this.colOnlyNote6.AppearanceHeader.Options.UseTextOptions = true;
            this.colOnlyNote6.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colOnlyNote6.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colOnlyNote6.Caption = "only_note6";
            this.colOnlyNote6.FieldName = "only_note6";
            this.colOnlyNote6.Name = "colOnlyNote6";
            this.colOnlyNote6.Visible = true;
            this.colOnlyNote6.Width = 100;
            // 
            // colOnlyNote7
            // 
            this.colOnlyNote7.AppearanceHeader.Options.UseTextOptions = true;
            this.colOnlyNote7.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colOnlyNote7.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colOnlyNote7.Caption = "only_note7";
            this.colOnlyNote7.FieldName = "only_note7";
            this.colOnlyNote7.Name = "colOnlyNote7";
            this.colOnlyNote7.Visible = true;
            this.colOnlyNote7.Width = 100;
            // 
            // colOnlyNote8
            // 
            this.colOnlyNote8.AppearanceHeader.Options.UseTextOptions = true;
            this.colOnlyNote8.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colOnlyNote8.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colOnlyNote8.Caption = "only_note8";
            this.colOnlyNote8.FieldName = "only_note8";
            this.colOnlyNote8.Name = "colOnlyNote8";
            this.colOnlyNote8.Visible = true;
            this.colOnlyNote8.Width = 100;
            // 
            // colOnlyNote9
            // 
            this.colOnlyNote9.AppearanceHeader.Options.UseTextOptions = true;
            this.colOnlyNote9.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colOnlyNote9.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colOnlyNote9.Caption = "only_note9";
            this.colOnlyNote9.FieldName = "only_note9";
            this.colOnlyNote9.Name = "colOnlyNote9";
            this.colOnlyNote9.Visible = true;
            this.colOnlyNote9.Width = 100;
            // 
            // colOnlyNote10
            // 
            this.colOnlyNote10.AppearanceHeader.Options.UseTextOptions = true;
            this.colOnlyNote10.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colOnlyNote10.AppearanceHeader.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.colOnlyNote10.Caption = "only_note10";
            this.colOnlyNote10.FieldName = "only_note10";
            this.colOnlyNote10.Name = "colOnlyNote10";
            this.colOnlyNote10.Visible = true;
            this.colOnlyNote10.Width = 100;
            // 
            // treeList1
            // 
            this.treeList1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1});
            this.treeList1.Cursor = System.Windows.Forms.Cursors.Default;
            this.treeList1.Dock = System.Windows.Forms.DockStyle.Left;
            this.treeList1.Location = new System.Drawing.Point(0, 51);
            this.treeList1.Name = "treeList1";
            this.treeList1.OptionsBehavior.Editable = false;
            this.treeList1.ParentFieldName = "father";
            this.treeList1.Size = new System.Drawing.Size(200, 343);
            this.treeList1.TabIndex = 37;
            this.treeList1.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeList1_FocusedNodeChanged);
            // 
            // treeListColumn1
            // 
            this.treeListColumn1.AppearanceHeader.Options.UseTextOptions = true;
            this.treeListColumn1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.treeListColumn1.Caption = "儲位";
            this.treeListColumn1.FieldName = "name";
            this.treeListColumn1.Name = "treeListColumn1";
            this.treeListColumn1.Visible = true;
            this.treeListColumn1.VisibleIndex = 0;
            this.treeListColumn1.Width = 350;
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(200, 51);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(4, 343);
            this.splitter1.TabIndex = 38;
            this.splitter1.TabStop = false;
            // 
            // PMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1013, 394);
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.treeList1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "PMain";
            this.ShowIcon = false;
            this.Text = "商品資料";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form_Main_FormClosed);
            this.Load += new System.EventHandler(this.Form_Main_Load);
            this.Shown += new System.EventHandler(this.Form_Main_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riModifyDate.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riModifyDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riLueWarehouse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riSelectType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraEditors.SimpleButton sbtnDel;
        private DevExpress.XtraEditors.SimpleButton sbtnEdit;
        private DevExpress.XtraEditors.SimpleButton sbtnAdd;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarButtonItem btnInAdd;
        private DevExpress.XtraBars.BarButtonItem btnInEdit;
        private DevExpress.XtraBars.BarButtonItem btnInDel;
        private DevExpress.XtraBars.BarButtonItem btnOk;
        private DevExpress.XtraBars.BarButtonItem btnCancel;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit1;
        private DevExpress.XtraBars.BarEditItem btnModifyDate;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit riModifyDate;
        private DevExpress.XtraBars.BarButtonItem btnReLoad;
        private DevExpress.XtraBars.BarButtonItem btnExport;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem miInEdit;
        private System.Windows.Forms.ToolStripMenuItem miInDel;
        private DevExpress.XtraBars.BarButtonItem btnPriceList;
        private DevExpress.XtraBars.BarButtonItem btnMultipleSearch;
        private DevExpress.XtraBars.BarEditItem lueWarehouse;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit riLueWarehouse;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridView gridView1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colPlaceName;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colGroupNum;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colName;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colUnit;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colWhQty;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colCategory;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colCost;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colInQty;
        private DevExpress.XtraBars.BarButtonItem btnBarcodePrint;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colOrigin;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colModel;
        private DevExpress.XtraBars.BarEditItem btnSelectType;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox riSelectType;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colBarcode;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem miProductMoves;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colLastPrice;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colOutQty;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colColor;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colCostTax;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colCostRate;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colLastPriceTax;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colLastPriceRate;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colSpec;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colCreateDate;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colBrand;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem miChangeUnit;
        private System.Windows.Forms.ToolStripMenuItem miReplaceProduct;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colOnlyNote1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colOnlyNote2;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colOnlyNote3;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colOnlyNote4;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colOnlyNote5;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colOnlyNote6;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colOnlyNote7;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colOnlyNote8;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colOnlyNote9;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colOnlyNote10;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colSafeQty;
        private System.Windows.Forms.ToolStripMenuItem miUldThruHistory;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colSize;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colLastSupplier;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colSupplier;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colLastInNo;
        private DevExpress.XtraBars.BarButtonItem btnPriceChangeHistory;
        private System.Windows.Forms.Splitter splitter1;
        private DevExpress.XtraTreeList.TreeList treeList1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colPrice;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colPriceTax;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colPriceRate;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colPriceDate;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colPriceUser;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colLastInPrice;
        private DevExpress.XtraBars.BarButtonItem btnPriceChangeMany;
        private DevExpress.XtraBars.BarButtonItem btnWriteOff;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colNote;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand1;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand2;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand3;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand4;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand6;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand5;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colLastInUser;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand7;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand12;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem miTransactionHistory;
        private DevExpress.XtraBars.BarButtonItem btnModifySeries;
    }
}
