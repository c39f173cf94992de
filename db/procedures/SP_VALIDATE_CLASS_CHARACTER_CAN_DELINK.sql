-- EXEC SP_VALIDATE_CLASS_CHARACTER_CAN_DELINK charId, classId  (frmClassCharacterlink.cs:331, LinkClassChar, before a
-- characteristic unticked in a class is removed from it)
-- One row per genealogy node the class is assigned to (CUSTOM_OBJ_TYPE_CLASS_LINK) on whose documents (DOC_INFO), tasks
-- (WBS_DETAILS), parts (PART_MASTER) or projects (ORDER_MASTER), found by GENO_KEY, the characteristic holds a value: its
-- CHAR_<id> column in CUSTOM_OBJECT_CHAR_DETAILS is not null, or one of its LOV values is picked
-- (CUSTOM_OBJECT_CHAR_LOV_VALUES). No row: it may be delinked. The caller drops CHAR_ID and OBJECT_TYPE and shows the
-- rest under M_3778 (the characteristic holds values). Other object kinds have no objects here.
CREATE FUNCTION sp_validate_class_character_can_delink(p_char_id integer, p_class_id integer)
RETURNS TABLE (char_id integer, object_type integer, characteristic citext, genealogy citext, objects bigint)
LANGUAGE plpgsql STABLE AS $$
DECLARE
  v_col text := (SELECT c.column_name FROM custom_char_mstr m JOIN information_schema.columns c ON c.table_schema = current_schema()
                   AND c.table_name = 'custom_object_char_details' AND c.column_name = lower(m.field_name) WHERE m.char_id = p_char_id);
  r record;
BEGIN
  FOR r IN SELECT DISTINCT l.obj_type, l.obj_type_id, g.genealogy_string, m.char_name
             FROM custom_obj_type_class_link l JOIN custom_char_mstr m ON m.char_id = p_char_id
             LEFT JOIN genealogy g ON g.geno_key = l.obj_type_id
            WHERE l.class_id = p_class_id AND l.obj_type IN (0, 1, 2, 5) ORDER BY l.obj_type, l.obj_type_id LOOP
    EXECUTE format('SELECT count(*) FROM (%s) o WHERE EXISTS (SELECT 1 FROM custom_object_char_details d WHERE d.object_type = $2 '
                   'AND d.object_id = o.id AND %s) OR EXISTS (SELECT 1 FROM custom_object_char_lov_values v WHERE v.object_type = $2 '
                   'AND v.object_id = o.id AND v.char_id = $3)',
                   CASE r.obj_type WHEN 0 THEN 'SELECT idoc_id AS id FROM doc_info WHERE geno_key = $1'
                                   WHEN 1 THEN 'SELECT task_id AS id FROM wbs_details WHERE geno_key = $1'
                                   WHEN 2 THEN 'SELECT part_id AS id FROM part_master WHERE geno_key = $1'
                                   ELSE 'SELECT order_id AS id FROM order_master WHERE geno_key = $1' END,
                   CASE WHEN v_col IS NULL THEN 'false' ELSE format('d.%I IS NOT NULL', v_col) END)
      INTO objects USING r.obj_type_id, r.obj_type, p_char_id;
    IF objects > 0 THEN
      char_id := p_char_id; object_type := r.obj_type; characteristic := r.char_name; genealogy := r.genealogy_string;
      RETURN NEXT;
    END IF;
  END LOOP;
END $$;
