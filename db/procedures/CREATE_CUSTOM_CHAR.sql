-- CREATE_CUSTOM_CHAR N'name', dataType, width, decimals, mandatory, lovType, N'query' [, N'default']  (frmNewCustomChar.cs:575)
-- Adds a characteristic: the CUSTOM_CHAR_MSTR row (next CHAR_ID, FIELD_NAME CHAR_<id>, TABLE_ID 1, the
-- one value table pair of database.md 2.2), its value column CHAR_<id> on CUSTOM_OBJECT_CHAR_DETAILS and
-- on its _REV table (same order in both), and one CUSTOM_OBJECT_TYPE_CHAR_LINK row (OBJECT_TYPE 0) naming
-- that column: the edit (ALTER COLUMN), CharHasValue and the delete (DROP COLUMN) find the column through it.
-- Column type as the edit path gives it (frmNewCustomChar.cs:689, 724-747, 958-971): an LOV list (lovType 1)
-- is text of 1024 (comma lists of values); otherwise Number 0 -> integer, Text 1 -> varchar(width),
-- Decimal 2 -> numeric(width, decimals), Date 3 -> timestamp. The default value is kept in the master row
-- only (the code fills it in for new objects); the column gets no default.
-- A CHAR_ID is never handed out twice: the delete leaves the old link row, so the next id is taken past
-- both the master and the link table.
CREATE FUNCTION create_custom_char(p_char_name citext, p_data_type integer, p_width integer, p_decimals integer,
  p_mandatory integer, p_lov_type integer, p_query citext, p_default citext DEFAULT NULL)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE
  v_id integer;
  v_field text;
  v_type text;
BEGIN
  SELECT greatest((SELECT max(char_id) FROM custom_char_mstr), (SELECT max(char_id) FROM custom_object_type_char_link), 0) + 1
    INTO v_id;
  v_field := 'CHAR_' || v_id;
  v_type := CASE WHEN p_lov_type = 1 THEN 'varchar(1024)'
                 WHEN p_data_type = 0 THEN 'integer'
                 WHEN p_data_type = 1 THEN format('varchar(%s)', p_width)
                 WHEN p_data_type = 2 THEN format('numeric(%s,%s)', p_width, coalesce(p_decimals, 0))
                 WHEN p_data_type = 3 THEN 'timestamp' END;
  IF v_type IS NULL THEN
    RAISE EXCEPTION 'Unknown data type %.', p_data_type;
  END IF;
  INSERT INTO custom_char_mstr (char_id, char_name, data_type, field_size, decimal_size, is_mandatory, lov_type, query, default_value, field_name, table_id)
  VALUES (v_id, trim(p_char_name), p_data_type, p_width, coalesce(p_decimals, 0), coalesce(p_mandatory, 0), coalesce(p_lov_type, 0),
          p_query, nullif(p_default, ''), v_field, 1);
  INSERT INTO custom_object_type_char_link (char_id, object_type, field_name) VALUES (v_id, 0, v_field);
  EXECUTE format('ALTER TABLE custom_object_char_details ADD COLUMN %I %s', lower(v_field), v_type);
  EXECUTE format('ALTER TABLE custom_object_char_details_rev ADD COLUMN %I %s', lower(v_field), v_type);
  RETURN 1;
END $$;
