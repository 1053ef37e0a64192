/*
 * Adds four parameters to DBRes, runs one statement that fills the table named by tb_name, then
 * resets the auto-filter match mode of every grid column. Stock is not read from a stored balance
 * but summed from the moves before the cutoff, so the chosen date changes both the quantities and
 * the last purchase shown.
 */
namespace Sto_Product
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using DevExpress.XtraGrid.Columns;

    public partial class PMain
    {
        /// <summary>Fills ds_001 with the live products of the places in tw_id (comma list of sto_places ids; all when empty),
        /// with stock, prices and latest purchase in lueWarehouse's warehouse as of the end of btnModifyDate's day; then sets how
        /// the auto-filter row matches from btnSelectType (1 contains, 2 equals, 3 begins with).</summary>
        void DataSource_Query(string tw_id)
        {
            // Any non-date editor value, such as null, falls back to now, so stock is counted
            // through the end of today.
            DateTime date = btnModifyDate.EditValue is DateTime ? (DateTime)btnModifyDate.EditValue : DateTime.Now;
            // When NULL.Contains accepts the editor value, the parameter is SQL NULL. warehouse_id
            // = NULL matches no row, so every product then shows 0 stock and null prices.
            DBRes.AddParam(new SqlParameter("@warehouse_id", SqlDbType.Int)).Value = NULL.Contains(lueWarehouse.EditValue) ? null : (object)Convert.ToInt32(lueWarehouse.EditValue);
            // This is midnight after the chosen day, compared with <. A pick of 14:30 on one day
            // gives the next midnight, so all of that day's moves count.
            DBRes.AddParam(new SqlParameter("@date_end", SqlDbType.DateTime)).Value = date.Date.AddDays(1);
            // A null list becomes empty, which the WHERE reads as every place.
            DBRes.AddParam(new SqlParameter("@places", SqlDbType.NVarChar, 4000)).Value = tw_id ?? string.Empty;
            // The places test wraps both the list and the id in commas: '3,12' becomes ',3,12,',
            // which matches '%,12,%' but not '%,2,%'. NULLIF makes the ratios null when the sale
            // price is 0. The tax rate is the largest tax_rate config value, or 0 if there is
            // none. The last purchase is the highest-id IN move on the latest IN date before the
            // cutoff.
            DBRes.Fill(ds,
                "SELECT p.id, p.group_num, p.name, un.name AS unit, "
                + "COALESCE(st.in_qty, 0) - COALESCE(st.out_qty, 0) AS wh_qty, "
                + "CASE WHEN COALESCE(st.in_qty, 0) - COALESCE(st.out_qty, 0) < 0 THEN 1 ELSE 0 END AS wh_qty_isMinus, p.safe_qty, "
                + "pw.cost, pw.cost * (1 + tx.rate) AS cost_tax, pw.cost / NULLIF(pw.user_out_price, 0) AS cost_rate, "
                + "pw.user_out_price AS price, pw.user_out_price * (1 + tx.rate) AS price_tax, "
                + "(pw.user_out_price - pw.cost) / NULLIF(pw.user_out_price, 0) AS price_rate, pw.price_date, pu.name AS price_user, "
                + "pw.in_price AS last_price, pw.in_price * (1 + tx.rate) AS last_price_tax, pw.in_price / NULLIF(pw.user_out_price, 0) AS last_price_rate, "
                + "pl.name AS place_name, COALESCE(st.in_qty, 0) AS in_qty, COALESCE(st.out_qty, 0) AS out_qty, "
                + "(SELECT MIN(b.barcode) FROM pro_product_barcode b WHERE b.product_code = p.group_num) AS barcode, "
                + "p.spec, mf.ManuName AS brand, sp.cName AS supplier_name, ca.name AS category_name, "
                + "p.origin, p.model, p.color, p.size, p.create_date, "
                + "ls.cName AS last_supplier, li.doc_no AS last_in_no, li.price AS last_in_price, lu.name AS last_in_user, p.note, "
                + "p.only_note1, p.only_note2, p.only_note3, p.only_note4, p.only_note5, p.only_note6, p.only_note7, p.only_note8, p.only_note9, p.only_note10 "
                + "FROM sto_products p "
                + "LEFT JOIN sto_places pl ON pl.id = p.place_id "
                + "LEFT JOIN pro_unit un ON un.id = p.unit_id "
                + "LEFT JOIN pro_category ca ON ca.id = p.category_id "
                + "LEFT JOIN Manu mf ON mf.ID = p.manufactor_id "
                + "LEFT JOIN pro_product_warehouse pw ON pw.product_code = p.group_num AND pw.warehouse_id = @warehouse_id "
                + "LEFT JOIN Taviur sp ON sp.iTaviur = pw.supplier_id "
                + "LEFT JOIN app_user pu ON pu.id = pw.price_user_id "
                + "LEFT JOIN (SELECT group_num, SUM(in_qty) AS in_qty, SUM(out_qty) AS out_qty FROM sto_moves "
                + "WHERE warehouse_id = @warehouse_id AND date < @date_end GROUP BY group_num) st ON st.group_num = p.group_num "
                + "LEFT JOIN sto_moves li ON li.id = (SELECT MAX(m.id) FROM sto_moves m WHERE m.group_num = p.group_num AND m.warehouse_id = @warehouse_id "
                + "AND m.move_type = 'IN' AND m.date = (SELECT MAX(m2.date) FROM sto_moves m2 WHERE m2.group_num = p.group_num "
                + "AND m2.warehouse_id = @warehouse_id AND m2.move_type = 'IN' AND m2.date < @date_end)) "
                + "LEFT JOIN Taviur ls ON ls.iTaviur = li.supplier_id "
                + "LEFT JOIN app_user lu ON lu.id = li.user_id "
                + "CROSS JOIN (SELECT COALESCE(MAX(CAST(value AS DECIMAL(18,4))), 0) AS rate FROM app_config WHERE name = 'tax_rate') tx "
                + "WHERE p.is_mark = 0 AND (@places = '' OR CONCAT(',', @places, ',') LIKE CONCAT('%,', p.place_id, ',%')) "
                + "ORDER BY p.group_num",
                tb_name);
            //搜尋類型：自動篩選列的比對方式
            string type = Convert.ToString(btnSelectType.EditValue);
            // Only the first character counts: 2 gives Equals, 3 gives BeginsWith, and anything
            // else, including an empty value, gives Contains.
            AutoFilterCondition c = type.StartsWith("2") ? AutoFilterCondition.Equals
                : type.StartsWith("3") ? AutoFilterCondition.BeginsWith : AutoFilterCondition.Contains;
            foreach (GridColumn col in gridView1.Columns)
                col.OptionsFilter.AutoFilterCondition = c;
        }
    }
}
