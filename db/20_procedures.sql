-- Sto_Product procedures (MariaDB 10.11). Parameter names = the T-SQL names without '@', in the order the callers pass them.
-- Inside the bodies every column is qualified by its table alias: an unqualified name that equals a parameter means the parameter.
SET NAMES utf8mb4;
DELIMITER //

-- Manage (new product): a suggested code, the largest all-digit code + 1 (100001 on an empty table).
CREATE PROCEDURE pro_product_get_new_code()
BEGIN
  SELECT CAST(IFNULL(MAX(CAST(p.code AS UNSIGNED)), 100000) + 1 AS CHAR(200)) AS code
  FROM pro_product p WHERE p.code REGEXP '^[0-9]{1,18}$';
END //

-- Manage (save): renames a product code in the product and every row keyed by it; no-op when old = new.
CREATE PROCEDURE pro_product_change_code(old_product_code NVARCHAR(200), new_product_code NVARCHAR(200))
BEGIN
  IF NOT (BINARY old_product_code <=> BINARY new_product_code) THEN
    UPDATE pro_product p SET p.code = new_product_code WHERE p.code = old_product_code;
    UPDATE pro_product_barcode b SET b.product_code = new_product_code WHERE b.product_code = old_product_code;
    UPDATE pro_supplier_price s SET s.product_code = new_product_code WHERE s.product_code = old_product_code;
    UPDATE pro_product_photo f SET f.product_code = new_product_code WHERE f.product_code = old_product_code;
    UPDATE pro_product_warehouse w SET w.product_code = new_product_code WHERE w.product_code = old_product_code;
    UPDATE pro_pos_command c SET c.product_code = new_product_code WHERE c.product_code = old_product_code;
    UPDATE sto_moves m SET m.group_num = new_product_code WHERE m.group_num = old_product_code;
    UPDATE sto_old_price o SET o.group_num = new_product_code WHERE o.group_num = old_product_code;
    UPDATE sto_change_products c SET c.group_num = new_product_code WHERE c.group_num = old_product_code;
    UPDATE sto_change_products c SET c.new_group_num = new_product_code WHERE c.new_group_num = old_product_code;
    UPDATE tb_XBox001Trace x SET x.product_id = new_product_code WHERE x.product_id = old_product_code;
  END IF;
END //

-- Helper of the two price procedures: upserts one warehouse's price row, logs a change of an existing row's sale price, purchase
-- price or cost in sto_old_price (creating the row logs none) and queues a POS command.
-- A negative purchase price (the editor's "-1" placeholder) counts as none. The cost is set from the purchase price when the row
-- has none yet, or always when p_sync_cost is set.
CREATE PROCEDURE pro_product_save_price_one(p_wh INT, p_code NVARCHAR(200), p_in DECIMAL(18,4), p_sale DECIMAL(18,4), p_min DECIMAL(18,4),
  p_managed TINYINT(1), p_user INT, p_lowest DECIMAL(18,4), p_pos TINYINT(1), p_set_sup TINYINT(1), p_sup INT, p_check TINYINT(1),
  p_local NVARCHAR(500), p_sync_cost TINYINT(1))
BEGIN
  DECLARE n INT; DECLARE o_sale, o_in, o_cost, n_cost DECIMAL(18,4);
  IF p_in < 0 THEN SET p_in = NULL; END IF;
  SELECT COUNT(*), MAX(w.user_out_price), MAX(w.in_price), MAX(w.cost) INTO n, o_sale, o_in, o_cost
    FROM pro_product_warehouse w WHERE w.warehouse_id = p_wh AND w.product_code = p_code;
  SET n_cost = IF(p_sync_cost = 1 OR o_cost IS NULL, p_in, o_cost);
  IF n = 0 THEN
    INSERT INTO pro_product_warehouse(warehouse_id, product_code, in_price, user_out_price, min_in_price, lowest_sale_price, cost,
      pos_can_sale_price_not_inlimit, is_price_managed, check_lowest_sale_price, supplier_id, price_date, price_user_id, user_id, local)
    VALUES (p_wh, p_code, p_in, p_sale, p_min, p_lowest, n_cost, p_pos, p_managed, p_check, IF(p_set_sup = 1, p_sup, NULL), NOW(), p_user, p_user, p_local);
  ELSE
    UPDATE pro_product_warehouse w SET w.in_price = p_in, w.user_out_price = p_sale, w.min_in_price = p_min, w.lowest_sale_price = p_lowest,
      w.cost = n_cost, w.pos_can_sale_price_not_inlimit = p_pos, w.is_price_managed = p_managed, w.check_lowest_sale_price = p_check,
      w.supplier_id = IF(p_set_sup = 1, p_sup, w.supplier_id),
      w.price_date = IF(o_sale <=> p_sale, w.price_date, NOW()), w.price_user_id = IF(o_sale <=> p_sale, w.price_user_id, p_user),
      w.user_id = p_user, w.local = p_local
    WHERE w.warehouse_id = p_wh AND w.product_code = p_code;
  END IF;
  IF n > 0 AND (NOT (o_sale <=> p_sale) OR NOT (o_in <=> p_in) OR NOT (o_cost <=> n_cost)) THEN
    INSERT INTO sto_old_price(warehouse_id, group_num, old_price, new_price, old_in_price, new_in_price, old_cost, new_cost, user_id, local)
    VALUES (p_wh, p_code, o_sale, p_sale, o_in, p_in, o_cost, n_cost, p_user, p_local);
  END IF;
  INSERT INTO pro_pos_command(warehouse_id, product_code, price, lowest_sale_price, pos_can_sale_price_not_inlimit, user_id)
  VALUES (p_wh, p_code, p_sale, p_lowest, p_pos, p_user);
END //

-- Manage (save, "same price" box off): the prices of the product in the login warehouse.
CREATE PROCEDURE pro_product_save_price_command(login_warehouse_id INT, product_code NVARCHAR(200), curr_product_cost DECIMAL(18,4),
  user_sale_price DECIMAL(18,4), min_in_price DECIMAL(18,4), is_price_managed TINYINT(1), user_id INT, lowest_sale_price DECIMAL(18,4),
  is_pos_can_sale_price_not_inlimit TINYINT(1), supplier_id INT, check_lowest_sale_price TINYINT(1), local NVARCHAR(500))
BEGIN
  CALL pro_product_save_price_one(login_warehouse_id, product_code, curr_product_cost, user_sale_price, min_in_price, is_price_managed,
    user_id, lowest_sale_price, is_pos_can_sale_price_not_inlimit, 1, supplier_id, check_lowest_sale_price, local, 0);
END //

-- Manage (save, box "价格变动后库存里的成本同步变动" on, which also locks the warehouse): the same prices in every warehouse, and the
-- stock cost follows the new purchase price. The supplier belongs to the login warehouse's supplier tree, so only that row gets it.
CREATE PROCEDURE pro_product_save_price_command_check(login_warehouse_id INT, product_code NVARCHAR(200), curr_product_cost DECIMAL(18,4),
  user_sale_price DECIMAL(18,4), min_in_price DECIMAL(18,4), is_price_managed TINYINT(1), user_id INT, lowest_sale_price DECIMAL(18,4),
  is_pos_can_sale_price_not_inlimit TINYINT(1), supplier_id INT, check_lowest_sale_price TINYINT(1), local NVARCHAR(500))
BEGIN
  DECLARE wh INT DEFAULT 0;
  l: LOOP
    SET wh = (SELECT MIN(w.id) FROM sto_warehouse w WHERE w.id > wh AND w.is_mark = 0);
    IF wh IS NULL THEN LEAVE l; END IF;
    CALL pro_product_save_price_one(wh, product_code, curr_product_cost, user_sale_price, min_in_price, is_price_managed,
      user_id, lowest_sale_price, is_pos_can_sale_price_not_inlimit, wh = login_warehouse_id, supplier_id, check_lowest_sale_price, local, 1);
  END LOOP l;
END //

-- Manage (after the price save): removes the code's unsent POS commands that a newer command of the same warehouse supersedes.
CREATE PROCEDURE pro_product_delete_unused_pos_command(product_code NVARCHAR(200))
BEGIN
  DELETE c FROM pro_pos_command c JOIN pro_pos_command n ON n.product_code = c.product_code AND n.warehouse_id = c.warehouse_id AND n.id > c.id
  WHERE c.product_code = product_code AND c.is_sent = 0;
END //

-- Manage (save with com_is_supplier): the product's business settings.
CREATE PROCEDURE pro_product_update_business(product_code NVARCHAR(200), panel_display TINYINT(1), is_sn_product TINYINT(1),
  StORReplenishmentQty DECIMAL(18,4), IsSamePriceUsed TINYINT(1))
BEGIN
  UPDATE pro_product p SET p.panel_display = panel_display, p.is_sn_product = is_sn_product,
    p.StORReplenishmentQty = StORReplenishmentQty, p.IsSamePriceUsed = IsSamePriceUsed
  WHERE p.code = product_code;
END //

-- Manage (查询最新进价): each supplier's latest purchase (sto_moves IN) of the product in the warehouse up to the date, as supplier-price
-- rows (id = the existing pro_supplier_price row of that supplier, so saving updates it), then the other saved supplier prices.
CREATE PROCEDURE pro_warehouse_get_last_detail(product_code NVARCHAR(200), login_warehouse_id INT, date DATETIME)
BEGIN
  SELECT x.id, x.comp_preson, x.price, x.date FROM (
    SELECT (SELECT MIN(s.id) FROM pro_supplier_price s WHERE s.product_code = product_code AND s.comp_preson = t.cName) AS id,
           t.cName AS comp_preson, m.price, m.date
    FROM sto_moves m JOIN Taviur t ON t.iTaviur = m.supplier_id
    WHERE m.id = (SELECT m2.id FROM sto_moves m2 WHERE m2.group_num = product_code AND m2.warehouse_id = login_warehouse_id
                  AND m2.supplier_id = m.supplier_id AND m2.move_type = 'IN' AND m2.date <= IFNULL(date, NOW())
                  ORDER BY m2.date DESC, m2.id DESC LIMIT 1)
    UNION ALL
    SELECT s.id, s.comp_preson, s.price, s.date FROM pro_supplier_price s
    WHERE s.product_code = product_code AND s.comp_preson NOT IN (
      SELECT t2.cName FROM sto_moves m3 JOIN Taviur t2 ON t2.iTaviur = m3.supplier_id
      WHERE m3.group_num = product_code AND m3.warehouse_id = login_warehouse_id AND m3.move_type = 'IN' AND m3.date <= IFNULL(date, NOW()))
  ) x ORDER BY x.date DESC, x.id DESC;
END //

-- PMain / Manage: the user's active warehouses (id = warehouse_id); enabled = is_allow (the user may edit products there).
CREATE PROCEDURE ooo_pkg_001_query_active_warehouse(user_id INT)
BEGIN
  SELECT w.id, w.id AS warehouse_id, w.name, w.is_stk, uw.is_allow, uw.is_allow AS enabled
  FROM sto_warehouse w JOIN sto_user_warehouse uw ON uw.warehouse_id = w.id
  WHERE uw.user_id = user_id AND w.is_mark = 0 AND w.enabled = 1 ORDER BY w.id;
END //

-- PMain 修改系列 (average-cost warehouses only): recomputes the cost series of every product of every average-cost warehouse as the
-- weighted average of its priced inflow moves (since the last unit conversion), and logs each changed cost in sto_old_price.
CREATE PROCEDURE p_modify_series()
BEGIN
  DROP TEMPORARY TABLE IF EXISTS tmp_avg_cost;
  CREATE TEMPORARY TABLE tmp_avg_cost AS
    SELECT m.warehouse_id, m.group_num, ROUND(SUM(m.in_qty * m.price) / SUM(m.in_qty), 4) AS avg_cost
    FROM sto_moves m JOIN sto_warehouse w ON w.id = m.warehouse_id AND w.is_stk = 0
    WHERE m.in_qty > 0 AND m.price IS NOT NULL
      AND m.id >= IFNULL((SELECT MAX(u.id) FROM sto_moves u WHERE u.group_num = m.group_num AND u.warehouse_id = m.warehouse_id AND u.move_type = 'UNIT'), 0)
    GROUP BY m.warehouse_id, m.group_num;
  INSERT INTO sto_old_price(warehouse_id, group_num, old_price, new_price, old_in_price, new_in_price, old_cost, new_cost, local)
    SELECT pw.warehouse_id, pw.product_code, pw.user_out_price, pw.user_out_price, pw.in_price, pw.in_price, pw.cost, a.avg_cost, 'p_modify_series'
    FROM pro_product_warehouse pw JOIN tmp_avg_cost a ON a.warehouse_id = pw.warehouse_id AND a.group_num = pw.product_code
    WHERE NOT (pw.cost <=> a.avg_cost);
  UPDATE pro_product_warehouse pw JOIN tmp_avg_cost a ON a.warehouse_id = pw.warehouse_id AND a.group_num = pw.product_code
    SET pw.cost = a.avg_cost;
  DROP TEMPORARY TABLE tmp_avg_cost;
END //

-- FChangeUnit: the user's default settings; column 0 = default unit (Unit.id), NULL when none.
CREATE PROCEDURE spTraceUserDefaultSetting(user_id INT)
BEGIN
  SELECT u.default_unit_id, u.warehouse_id FROM app_user u WHERE u.id = user_id;
END //

-- FChangeUnit: one product with its stock in the warehouse; column `warehouse` carries the product code (the form shows it as the code).
CREATE PROCEDURE spSelectProducts(warehouse_id INT, id INT)
BEGIN
  SELECT p.code AS warehouse, un.name AS unit, p.unit_id,
         IFNULL((SELECT SUM(m.in_qty - m.out_qty) FROM sto_moves m WHERE m.group_num = p.code AND m.warehouse_id = warehouse_id), 0) AS stock,
         p.notes AS note, p.name, p.id, p.code
  FROM pro_product p LEFT JOIN pro_unit un ON un.id = p.unit_id WHERE p.id = id;
END //

-- FChangeUnit (Mentés): `Exec spGoodsCard_DML 'EDIT', code, rate, from_unit_id, notes, unit_id, new_stock, user_id, from_pc`.
-- The unit is the product's, so the conversion applies in every warehouse: stock × rate (UNIT moves: the old quantity out at the
-- old cost, the new quantity in at cost ÷ rate, so running balances restart in the new unit), prices and
-- cost ÷ rate (logged in sto_old_price), the product gets the new unit. new_stock (the caller's warehouse result) is informational.
-- Returns one row per converted warehouse (warehouse2_id, code, stock).
CREATE PROCEDURE spGoodsCard_DML(action NVARCHAR(20), goods_code NVARCHAR(200), rate DECIMAL(18,4), from_unit_id INT, change_notes NVARCHAR(500),
  to_unit_id INT, new_stock DECIMAL(18,4), oper_user_id INT, from_pc TINYINT(1))
BEGIN
  IF action <> 'EDIT' THEN SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'spGoodsCard_DML: unknown action'; END IF;
  IF rate IS NULL OR rate <= 0 THEN SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'spGoodsCard_DML: rate must be above 0'; END IF;
  IF NOT EXISTS (SELECT 1 FROM pro_product p WHERE p.code = goods_code) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'spGoodsCard_DML: unknown product code';
  END IF;
  DROP TEMPORARY TABLE IF EXISTS tmp_unit_stock;
  CREATE TEMPORARY TABLE tmp_unit_stock AS
    SELECT m.warehouse_id, SUM(m.in_qty - m.out_qty) AS qty FROM sto_moves m WHERE m.group_num = goods_code GROUP BY m.warehouse_id;
  INSERT INTO sto_moves(warehouse_id, group_num, move_type, in_qty, out_qty, price, user_id, notes)
    SELECT t.warehouse_id, goods_code, 'UNIT', 0, t.qty, pw.cost, oper_user_id, change_notes
    FROM tmp_unit_stock t LEFT JOIN pro_product_warehouse pw ON pw.warehouse_id = t.warehouse_id AND pw.product_code = goods_code
    WHERE t.qty <> 0;
  INSERT INTO sto_moves(warehouse_id, group_num, move_type, in_qty, out_qty, price, user_id, notes)
    SELECT t.warehouse_id, goods_code, 'UNIT', ROUND(t.qty * rate, 4), 0, ROUND(pw.cost / rate, 4), oper_user_id, change_notes
    FROM tmp_unit_stock t LEFT JOIN pro_product_warehouse pw ON pw.warehouse_id = t.warehouse_id AND pw.product_code = goods_code
    WHERE t.qty <> 0;
  INSERT INTO sto_old_price(warehouse_id, group_num, old_price, new_price, old_in_price, new_in_price, old_cost, new_cost, user_id, local)
    SELECT pw.warehouse_id, pw.product_code, pw.user_out_price, ROUND(pw.user_out_price / rate, 4), pw.in_price, ROUND(pw.in_price / rate, 4),
           pw.cost, ROUND(pw.cost / rate, 4), oper_user_id, change_notes
    FROM pro_product_warehouse pw WHERE pw.product_code = goods_code;
  UPDATE pro_product_warehouse pw SET pw.in_price = ROUND(pw.in_price / rate, 4), pw.user_out_price = ROUND(pw.user_out_price / rate, 4),
    pw.min_in_price = ROUND(pw.min_in_price / rate, 4), pw.lowest_sale_price = ROUND(pw.lowest_sale_price / rate, 4),
    pw.cost = ROUND(pw.cost / rate, 4), pw.price_date = NOW(), pw.price_user_id = oper_user_id
  WHERE pw.product_code = goods_code;
  UPDATE pro_product p SET p.unit_id = to_unit_id WHERE p.code = goods_code;
  SELECT t.warehouse_id AS warehouse2_id, goods_code AS code, ROUND(t.qty * rate, 4) AS stock FROM tmp_unit_stock t;
  DROP TEMPORARY TABLE tmp_unit_stock;
END //

-- FReplaceProduct: the live products (product_id = code); is_used = the product has stock moves or a price row in the warehouse.
CREATE PROCEDURE sp_GetGroupedProducts(warehouse_id INT)
BEGIN
  DROP TEMPORARY TABLE IF EXISTS tmp_grouped;
  CREATE TEMPORARY TABLE tmp_grouped (product_id NVARCHAR(200), product_name NVARCHAR(200), is_used TINYINT(1), sort_no DECIMAL(18,0));
  INSERT INTO tmp_grouped
    SELECT p.code, p.name,
           EXISTS (SELECT 1 FROM sto_moves m WHERE m.group_num = p.code AND m.warehouse_id = warehouse_id)
           OR EXISTS (SELECT 1 FROM pro_product_warehouse w WHERE w.product_code = p.code AND w.warehouse_id = warehouse_id),
           ROW_NUMBER() OVER (ORDER BY p.code)
    FROM pro_product p WHERE p.is_mark = 0;
  SELECT g.product_id, g.product_name, g.is_used, g.sort_no FROM tmp_grouped g ORDER BY g.sort_no;
  DROP TEMPORARY TABLE tmp_grouped;
END //

-- FReplaceProduct (替换): replaces zouqishu units of product oldName by product newName in the operator's login warehouse
-- (app_user.warehouse_id; the call has no warehouse): an OUT move of the old and an IN move of the new product at the old
-- product's cost, and a sto_change_products row. Returns the two codes (product_id).
CREATE PROCEDURE sp_ChangeProductName(oldName NVARCHAR(200), newName NVARCHAR(200), zouqishu DECIMAL(18,4), oper_by_id INT, oper_by INT,
  from_pc TINYINT(1), notes NVARCHAR(500))
BEGIN
  DECLARE wh INT; DECLARE c DECIMAL(18,4);
  IF oldName = newName THEN SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'sp_ChangeProductName: the two products are the same'; END IF;
  IF zouqishu IS NULL OR zouqishu <= 0 THEN SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'sp_ChangeProductName: quantity must be above 0'; END IF;
  IF (SELECT COUNT(*) FROM pro_product p WHERE p.is_mark = 0 AND p.code IN (oldName, newName)) < 2 THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'sp_ChangeProductName: unknown product code';
  END IF;
  SET wh = IFNULL((SELECT u.warehouse_id FROM app_user u WHERE u.id = oper_by), (SELECT MIN(w.id) FROM sto_warehouse w WHERE w.is_mark = 0));
  SET c = (SELECT pw.cost FROM pro_product_warehouse pw WHERE pw.warehouse_id = wh AND pw.product_code = oldName);
  INSERT INTO sto_moves(warehouse_id, group_num, move_type, in_qty, out_qty, price, user_id, notes)
    VALUES (wh, oldName, 'REPL', 0, zouqishu, c, oper_by, notes), (wh, newName, 'REPL', zouqishu, 0, c, oper_by, notes);
  INSERT INTO sto_change_products(warehouse_id, group_num, new_group_num, qty, oper_by_id, user_id, from_pc, notes)
    VALUES (wh, oldName, newName, zouqishu, oper_by_id, oper_by, from_pc, notes);
  SELECT oldName AS product_id UNION ALL SELECT newName;
END //

-- FTaviur: the supplier tree of a warehouse; ID = iTaviur (the tree's key field), iParent NULL for roots.
CREATE PROCEDURE spGetTaviurList(iWarehouse_ID INT)
BEGIN
  SELECT t.iTaviur AS ID, t.iTaviur, t.cName, t.iParent, t.cCode, t.cNote, t.iWarehouse_ID
  FROM Taviur t WHERE t.iWarehouse_ID = iWarehouse_ID ORDER BY t.cName;
END //

DELIMITER ;
