-- SP_VALIDATE_CLASS_GENO_CAN_DELINK classId, genoKey [, objType]  (frmCustomObjectClassLink.cs:1743 with three arguments,
-- before a class unticked on a genealogy node is removed; Custom.ValuesAndChecks.cs:816 with two, in CheckClassCanbeDelinked)
-- One row per characteristic of the class that holds a value (its CHAR_<id> column in CUSTOM_OBJECT_CHAR_DETAILS is
-- not null) on an object of that node: documents (DOC_INFO), tasks (WBS_DETAILS), parts (PART_MASTER) or projects
-- (ORDER_MASTER) whose GENO_KEY is genoKey. No row: the class can go. The caller drops CHAR_ID and OBJECT_TYPE and shows
-- the rest (the characteristic and how many objects hold a value) for the user to confirm.
-- Without objType, the node's own GENEALOGY.OBJECT is taken. Other object kinds have no objects here: no rows.
CREATE FUNCTION sp_validate_class_geno_can_delink(p_class_id integer, p_geno_key integer, p_obj_type integer DEFAULT NULL)
RETURNS TABLE (char_id integer, object_type integer, characteristic citext, objects bigint)
LANGUAGE plpgsql STABLE AS $$
DECLARE
  v_type integer := coalesce(p_obj_type, (SELECT g.object FROM genealogy g WHERE g.geno_key = p_geno_key));
  v_objects text := CASE v_type WHEN 0 THEN 'SELECT idoc_id FROM doc_info WHERE geno_key = $1'
                                WHEN 1 THEN 'SELECT task_id FROM wbs_details WHERE geno_key = $1'
                                WHEN 2 THEN 'SELECT part_id FROM part_master WHERE geno_key = $1'
                                WHEN 5 THEN 'SELECT order_id FROM order_master WHERE geno_key = $1' END;
  r record;
BEGIN
  IF v_objects IS NULL THEN RETURN; END IF;
  FOR r IN SELECT m.char_id AS id, m.char_name AS name, lower(m.field_name) AS col
             FROM custom_class_char_mstr cc JOIN custom_char_mstr m ON m.char_id = cc.char_id
             JOIN information_schema.columns c ON c.table_schema = current_schema()
              AND c.table_name = 'custom_object_char_details' AND c.column_name = lower(m.field_name)
            WHERE cc.class_id = p_class_id ORDER BY m.char_id LOOP
    EXECUTE format('SELECT count(*) FROM custom_object_char_details d WHERE d.object_type = $2 AND d.object_id IN (%s) AND d.%I IS NOT NULL',
                   v_objects, r.col) INTO objects USING p_geno_key, v_type;
    IF objects > 0 THEN
      char_id := r.id; object_type := v_type; characteristic := r.name;
      RETURN NEXT;
    END IF;
  END LOOP;
END $$;
