/*
 * Fills dt_warehouse with the warehouse list for the current user, adding the @user_id parameter
 * first, and fills dt_manufactor with every manufacturer sorted by name. WarehouseEdit returns
 * bteWarehouse.
 */
using System.Data;
using System.Data.SqlClient;
using PluginInterface;

namespace Sto_Product
{
    public partial class Manage
    {
        #region 加载基础数据

        /// <summary>
        /// 加载用户可用的仓库和生产厂家列表。返回值：仓库是否锁定（统一价格时不能切换仓库）。
        /// </summary>
        private bool LoadBaseData()
        {
            FormPlugin.DBRes.AddParam(new SqlParameter("@user_id", SqlDbType.Int)).Value = FormPlugin.UserID;
            FormPlugin.DBRes.Fill(ds, "ooo_pkg_001_query_active_warehouse", "dt_warehouse");

            FormPlugin.DBRes.Fill(ds, "SELECT id,name,notes FROM pro_manufactor ORDER BY name", "dt_manufactor");

            // The result ignores the data just loaded; it is the saved same-price setting alone.
            return FormPlugin.DefaultSettings.IsSamePriceChecked;
        }

        #endregion

        /// <summary>
        /// 当前仓库（FPriceTable 按此仓库生成并保存价格）。
        /// </summary>
        internal DevExpress.XtraEditors.LookUpEdit WarehouseEdit
        {
            get { return bteWarehouse; }
        }
    }
}
