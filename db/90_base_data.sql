-- Sto_Product base data: what no screen of the plug-in creates. No products: the screens and the tests make them.
SET NAMES utf8mb4;

-- user 1 (host settings: user id 1, c_num admin, active warehouse 1)
INSERT INTO app_user(id, c_num, name, firstname, familyname, is_view_cost, is_editable, warehouse_id, default_unit_id)
VALUES (1, 'admin', '系統管理員', 'Admin', 'Rendszergazda', 1, 1, 1, NULL);
INSERT INTO app_config(name, value) VALUES ('tax_rate', '0.05');

-- warehouse 1 FIFO (is_stk), warehouse 2 moving average
INSERT INTO sto_warehouse(id, name, is_stk, enabled) VALUES (1, '總倉', 1, 1), (2, '門市倉', 0, 1);
INSERT INTO sto_user_warehouse(user_id, warehouse_id, is_allow) VALUES (1, 1, 1), (1, 2, 1);

-- storage places (new products go to place 1, the root)
INSERT INTO sto_places(id, name, father) VALUES
  (1, '全部儲位', NULL), (2, 'A區', 1), (3, 'B區', 1), (4, 'A-01貨架', 2), (5, 'A-02貨架', 2), (6, 'B-01貨架', 3);

INSERT INTO pro_unit(id, name, remark) VALUES (1, '個', 'piece'), (2, '盒', 'box'), (3, '箱', 'carton'), (4, '公斤', 'kg'), (5, '包', 'pack');
INSERT INTO pro_category(id, name, code) VALUES (1, '食品', 'F01'), (2, '飲料', 'D01'), (3, '日用品', 'H01');
INSERT INTO Manu(ID, ManuIdentifier, ManuName) VALUES (1, 'M001', '統一企業');

-- suppliers: a small tree per warehouse
INSERT INTO Taviur(iTaviur, cName, cCode, cNote, iParent, iWarehouse_ID, iUser_ID) VALUES
  (1, '批發商', 'S100', NULL, NULL, 1, 1), (2, '甲供應商', 'S101', '台北', 1, 1, 1), (3, '乙供應商', 'S102', '台中', 1, 1, 1),
  (4, '門市進貨', 'S200', NULL, NULL, 2, 1), (5, '丙供應商', 'S201', '高雄', 4, 2, 1);

INSERT INTO pro_price_rule(name, sale_rate, min_rate, lowest_rate) VALUES ('标准 (加价30%)', 0.30, 0.05, 0.10), ('促销 (加价15%)', 0.15, 0, 0.05);
INSERT INTO pro_gs1_code(name, barcode) VALUES
  ('矿泉水 600ml', '4710000000011'), ('绿茶 500ml', '4710000000028'), ('苏打饼干 200g', '4710000000035'), ('洗衣粉 1kg', '6901234567892');
