-- Sto_Product schema (MariaDB 10.11). One product table (pro_product) under every product name the code uses;
-- product code = pro_product.code = sto_products.group_num = product_id of the pickers. Booleans are TINYINT(1).
SET NAMES utf8mb4;

-- users and settings
CREATE TABLE app_user (
  id INT AUTO_INCREMENT PRIMARY KEY,
  c_num NVARCHAR(50) NOT NULL,                -- user code (login name)
  name NVARCHAR(100), firstname NVARCHAR(100), familyname NVARCHAR(100),
  is_view_cost TINYINT(1) DEFAULT 0,          -- may see cost (PMain's cost band, FormPlugin.is_can_see_cost)
  is_editable TINYINT(1) DEFAULT 0,           -- FormPlugin.isEditable
  warehouse_id INT,                           -- the user's login warehouse (= host's active_warehouse_id)
  default_unit_id INT,                        -- spTraceUserDefaultSetting
  is_mark TINYINT(1) NOT NULL DEFAULT 0,
  UNIQUE KEY IX_app_user_c_num (c_num)
);
CREATE TABLE app_config (id INT AUTO_INCREMENT PRIMARY KEY, name NVARCHAR(100) NOT NULL, value NVARCHAR(500));

-- warehouses
CREATE TABLE sto_warehouse (
  id INT AUTO_INCREMENT PRIMARY KEY,
  name NVARCHAR(100) NOT NULL,
  is_stk TINYINT(1) NOT NULL DEFAULT 0,       -- 1 = FIFO/lot costing, 0 = moving average
  enabled TINYINT(1) NOT NULL DEFAULT 1,
  is_mark TINYINT(1) NOT NULL DEFAULT 0
);
CREATE TABLE sto_user_warehouse (
  user_id INT NOT NULL, warehouse_id INT NOT NULL,
  is_allow TINYINT(1) NOT NULL DEFAULT 1,     -- the user may edit products in this warehouse
  PRIMARY KEY (user_id, warehouse_id)
);

-- storage places (PMain tree)
CREATE TABLE sto_places (
  id INT AUTO_INCREMENT PRIMARY KEY,
  name NVARCHAR(100) NOT NULL,
  father INT NULL,                            -- parent place, NULL = root
  is_mark TINYINT(1) NOT NULL DEFAULT 0
);

-- units, categories, manufacturers, suppliers
CREATE TABLE pro_unit (id INT AUTO_INCREMENT PRIMARY KEY, name NVARCHAR(50) NOT NULL, remark NVARCHAR(200));
CREATE TABLE pro_category (id INT AUTO_INCREMENT PRIMARY KEY, name NVARCHAR(100) NOT NULL, code NVARCHAR(50));
CREATE TABLE Manu (ID INT AUTO_INCREMENT PRIMARY KEY, ManuIdentifier NVARCHAR(200), ManuName NVARCHAR(500));
CREATE TABLE Taviur (
  iTaviur INT AUTO_INCREMENT PRIMARY KEY,     -- = supplier id everywhere (vi_com_supplier.id, supplier_id)
  cName NVARCHAR(200) NOT NULL,
  cCode NVARCHAR(50), cNote NVARCHAR(500),
  iParent INT NULL,                           -- parent node, NULL = root
  iWarehouse_ID INT NOT NULL,
  iUser_ID INT,
  dCreate DATETIME DEFAULT CURRENT_TIMESTAMP
);

-- products
CREATE TABLE pro_product (
  id INT AUTO_INCREMENT PRIMARY KEY,
  code NVARCHAR(200) NOT NULL,
  name NVARCHAR(200) NOT NULL,
  unit_id INT, category_id INT,
  standard_quantity DECIMAL(18,4),            -- Manage @warehouse_standard; PMain safe_qty
  category_detail NVARCHAR(200),              -- spec
  notes NVARCHAR(700),
  user_id INT,
  manufactor_id INT NULL,                     -- Manu.ID; brand = its name
  min_price_need_limit TINYINT(1),
  date DATETIME DEFAULT CURRENT_TIMESTAMP,    -- create date
  local NVARCHAR(500),
  panel_display TINYINT(1), is_sn_product TINYINT(1), StORReplenishmentQty DECIMAL(18,4), IsSamePriceUsed TINYINT(1),
  place_id INT NOT NULL DEFAULT 1,            -- sto_places.id; 1 = the root place of the base data
  origin NVARCHAR(100), model NVARCHAR(100), color NVARCHAR(50), size NVARCHAR(50),
  only_note1 NVARCHAR(200), only_note2 NVARCHAR(200), only_note3 NVARCHAR(200), only_note4 NVARCHAR(200), only_note5 NVARCHAR(200),
  only_note6 NVARCHAR(200), only_note7 NVARCHAR(200), only_note8 NVARCHAR(200), only_note9 NVARCHAR(200), only_note10 NVARCHAR(200),
  is_mark TINYINT(1) NOT NULL DEFAULT 0,      -- soft delete
  UNIQUE KEY IX_pro_product_unique (code)
);
CREATE TABLE pro_product_barcode (
  id INT AUTO_INCREMENT PRIMARY KEY,
  product_code NVARCHAR(200), barcode NVARCHAR(200) NOT NULL,
  create_date DATETIME DEFAULT CURRENT_TIMESTAMP,
  UNIQUE KEY IX_pro_product_unique (barcode), KEY IX_barcode_product (product_code)
);
CREATE TABLE pro_supplier_price (
  id INT AUTO_INCREMENT PRIMARY KEY,
  product_code NVARCHAR(200), comp_preson NVARCHAR(200), price DECIMAL(18,4), date DATETIME NULL,
  KEY IX_supplier_price_product (product_code)
);
-- prices and cost per product and warehouse (written by pro_product_save_price_command[_check])
CREATE TABLE pro_product_warehouse (
  id INT AUTO_INCREMENT PRIMARY KEY,
  warehouse_id INT NOT NULL, product_code NVARCHAR(200) NOT NULL,
  in_price DECIMAL(18,4),                     -- purchase price set in Manage
  user_out_price DECIMAL(18,4),               -- sale price (PMain price)
  min_in_price DECIMAL(18,4), lowest_sale_price DECIMAL(18,4),
  cost DECIMAL(18,4),                         -- stock cost (PMain cost)
  pos_can_sale_price_not_inlimit TINYINT(1), is_price_managed TINYINT(1), check_lowest_sale_price TINYINT(1),
  supplier_id INT NULL,                       -- Taviur.iTaviur
  price_date DATETIME, price_user_id INT,     -- last sale-price change
  user_id INT, local NVARCHAR(500),
  UNIQUE KEY IX_pro_product_unique (warehouse_id, product_code)
);
-- price commands sent to the POS (one per save; superseded unsent ones are removed)
CREATE TABLE pro_pos_command (
  id INT AUTO_INCREMENT PRIMARY KEY,
  warehouse_id INT NOT NULL, product_code NVARCHAR(200) NOT NULL,
  price DECIMAL(18,4), lowest_sale_price DECIMAL(18,4), pos_can_sale_price_not_inlimit TINYINT(1),
  create_date DATETIME DEFAULT CURRENT_TIMESTAMP, user_id INT, is_sent TINYINT(1) NOT NULL DEFAULT 0,
  KEY IX_pos_command_product (product_code, warehouse_id)
);
-- price rules (FPriceTable): sale = cost*(1+sale_rate), min_in = cost*(1+min_rate), lowest sale = cost*(1+lowest_rate)
CREATE TABLE pro_price_rule (
  id INT AUTO_INCREMENT PRIMARY KEY, name NVARCHAR(100) NOT NULL,
  sale_rate DECIMAL(18,4) NOT NULL DEFAULT 0, min_rate DECIMAL(18,4) NOT NULL DEFAULT 0, lowest_rate DECIMAL(18,4) NOT NULL DEFAULT 0
);
CREATE TABLE pro_gs1_code (id INT AUTO_INCREMENT PRIMARY KEY, name NVARCHAR(200) NOT NULL, barcode NVARCHAR(200) NOT NULL);

-- photos
CREATE TABLE sys_file_archive (
  id INT AUTO_INCREMENT PRIMARY KEY,
  filename NVARCHAR(260) NOT NULL,            -- server file name the file archive serves
  name NVARCHAR(260),                         -- original local file name
  file_size BIGINT, create_date DATETIME DEFAULT CURRENT_TIMESTAMP, user_id INT
);
CREATE TABLE pro_product_photo (
  id INT AUTO_INCREMENT PRIMARY KEY,
  product_code NVARCHAR(200) NULL, archive_id INT NULL, archive_small_id INT NULL,
  delete_date DATETIME(3) NULL, delete_user INT NULL, detail NVARCHAR(500) NULL   -- SQL Server datetime keeps milliseconds
);

-- logs
-- stock moves: stock = SUM(in_qty - out_qty); move_type IN purchase, OUT sale, ADJ adjustment, UNIT unit conversion, REPL replacement
CREATE TABLE sto_moves (
  id INT AUTO_INCREMENT PRIMARY KEY,
  date DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  warehouse_id INT NOT NULL, group_num NVARCHAR(200) NOT NULL,
  move_type VARCHAR(10) NOT NULL DEFAULT 'IN', doc_no NVARCHAR(50),
  in_qty DECIMAL(18,4) NOT NULL DEFAULT 0, out_qty DECIMAL(18,4) NOT NULL DEFAULT 0,
  price DECIMAL(18,4),                        -- unit price: purchase price (IN), sale price (OUT), cost (UNIT, REPL)
  supplier_id INT NULL,                       -- Taviur.iTaviur, for purchases
  user_id INT, notes NVARCHAR(500),
  KEY IX_moves_product (group_num, warehouse_id, date)
);
-- price-change log (also the price history)
CREATE TABLE sto_old_price (
  id INT AUTO_INCREMENT PRIMARY KEY,
  date DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  warehouse_id INT NOT NULL, group_num NVARCHAR(200) NOT NULL,
  old_price DECIMAL(18,4), new_price DECIMAL(18,4),       -- sale price
  old_in_price DECIMAL(18,4), new_in_price DECIMAL(18,4), -- purchase price
  old_cost DECIMAL(18,4), new_cost DECIMAL(18,4),
  user_id INT, local NVARCHAR(500),
  KEY IX_old_price_product (group_num, date)
);
-- product replacement log (sp_ChangeProductName)
CREATE TABLE sto_change_products (
  id INT AUTO_INCREMENT PRIMARY KEY,
  date DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  warehouse_id INT, group_num NVARCHAR(200) NOT NULL, new_group_num NVARCHAR(200) NOT NULL,
  qty DECIMAL(18,4), oper_by_id INT, user_id INT, from_pc TINYINT(1), notes NVARCHAR(500),
  KEY IX_change_products (group_num)
);
-- box trace (FReplaceProduct's offline sync, only when is_OF_DB)
CREATE TABLE tb_XBox001Trace (
  id INT AUTO_INCREMENT PRIMARY KEY,
  box_code NVARCHAR(200) NOT NULL, new_box_code NVARCHAR(200), product_id NVARCHAR(200),
  sync_status INT, sync_log NVARCHAR(1000), sync_by INT, sync_time DATETIME
);

-- views
CREATE VIEW sto_products AS
  SELECT id, code AS group_num, name, unit_id, category_id, place_id, manufactor_id, standard_quantity AS safe_qty,
         category_detail AS spec, notes AS note, origin, model, color, size, date AS create_date, user_id, is_mark,
         only_note1, only_note2, only_note3, only_note4, only_note5, only_note6, only_note7, only_note8, only_note9, only_note10
  FROM pro_product;
CREATE VIEW vUserAuthentProduct AS        -- every user may use every live product; FReplaceProduct's operator picker holds product_id as an int
  SELECT p.id AS product_id, p.name AS product_name, u.id AS user_id FROM pro_product p CROSS JOIN app_user u WHERE p.is_mark = 0;
CREATE VIEW pro_manufactor AS SELECT ID AS id, ManuName AS name, ManuIdentifier AS notes FROM Manu;
CREATE VIEW vi_com_supplier AS SELECT iTaviur AS id, cName AS supplier_name, cNote AS notes, iWarehouse_ID AS warehouse_id FROM Taviur;
CREATE VIEW vi_pro_unit AS SELECT id, name FROM pro_unit;
CREATE VIEW ProdUnit AS SELECT id AS unit_id, name AS unit, remark FROM pro_unit;
CREATE VIEW Unit AS SELECT u.id, u.name AS Name, u.remark AS Remark, a.id AS user_id FROM pro_unit u CROSS JOIN app_user a;
CREATE VIEW vi_pro_category_code AS SELECT id, name, code FROM pro_category;
CREATE VIEW vi_pro_product_photo AS
  SELECT ph.id, p.id AS product_id, ph.product_code, ph.delete_date, ph.delete_user, ph.archive_id, ph.archive_small_id,
         a.filename, a.name, ph.detail
  FROM pro_product_photo ph LEFT JOIN pro_product p ON p.code = ph.product_code LEFT JOIN sys_file_archive a ON a.id = ph.archive_id;
-- stock per product and warehouse (all moves; for an as-of date sum sto_moves with date <= @date)
CREATE VIEW vi_sto_stock AS
  SELECT group_num, warehouse_id, SUM(in_qty) - SUM(out_qty) AS qty, SUM(in_qty) AS in_qty, SUM(out_qty) AS out_qty
  FROM sto_moves GROUP BY group_num, warehouse_id;
-- the table function dbo.fun_pro_product_warehouse(warehouse_id, product_id): p_1 = warehouse id, p_2 = product id
CREATE VIEW fun_pro_product_warehouse_v AS
  SELECT p.id, p.code, p.name, pw.in_price, pw.user_out_price, pw.min_in_price, pw.cost, pw.lowest_sale_price,
         pw.pos_can_sale_price_not_inlimit, pw.is_price_managed, pw.supplier_id, pw.check_lowest_sale_price,
         w.id AS p_1, p.id AS p_2
  FROM pro_product p CROSS JOIN sto_warehouse w
  LEFT JOIN pro_product_warehouse pw ON pw.product_code = p.code AND pw.warehouse_id = w.id;
-- FChangeUnit's offline branch (is_OF_DB only)
CREATE VIEW Places AS SELECT id, name, CAST(NULL AS CHAR(100)) AS business_unit, CAST(NULL AS CHAR(500)) AS conn_str FROM sto_warehouse;
CREATE VIEW users AS SELECT id, firstname, familyname FROM app_user;
