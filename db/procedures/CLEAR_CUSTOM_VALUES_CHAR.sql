-- EXEC CLEAR_CUSTOM_VALUES_CHAR classId, N'charId,charId,..'  (frmClassCharacterlink.cs:362, LinkClassChar, in the batch that
-- delinks those characteristics from the class)
-- Clears what the objects of the class keep of those characteristics: on the documents, tasks, parts and projects of each
-- genealogy node the class is assigned to (as SP_VALIDATE_CLASS_CHARACTER_CAN_DELINK finds them), the CHAR_<id> column is
-- set to NULL in CUSTOM_OBJECT_CHAR_DETAILS and its _REV table, and the picked LOV values go from
-- CUSTOM_OBJECT_CHAR_LOV_VALUES and its _REV table. The delink check has refused values of current objects, so this
-- mostly clears the revisions.
CREATE FUNCTION clear_custom_values_char(p_class_id integer, p_char_ids text)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE
  v_objects text := 'SELECT l.obj_type, o.id FROM custom_obj_type_class_link l JOIN (SELECT 0 AS t, idoc_id AS id, geno_key FROM doc_info '
    'UNION ALL SELECT 1, task_id, geno_key FROM wbs_details UNION ALL SELECT 2, part_id, geno_key FROM part_master '
    'UNION ALL SELECT 5, order_id, geno_key FROM order_master) o ON o.t = l.obj_type AND o.geno_key = l.obj_type_id WHERE l.class_id = $1';
  v_ids integer[] := string_to_array(regexp_replace(coalesce(p_char_ids, ''), '\s', '', 'g'), ',')::integer[];
  r record;
  v_table text;
BEGIN
  FOR r IN SELECT c.table_name, c.column_name FROM custom_char_mstr m JOIN information_schema.columns c ON c.table_schema = current_schema()
             AND c.table_name IN ('custom_object_char_details', 'custom_object_char_details_rev') AND c.column_name = lower(m.field_name)
            WHERE m.char_id = ANY (v_ids) LOOP
    EXECUTE format('UPDATE %I d SET %I = NULL WHERE (d.object_type, d.object_id) IN (%s)', r.table_name, r.column_name, v_objects) USING p_class_id;
  END LOOP;
  FOREACH v_table IN ARRAY ARRAY['custom_object_char_lov_values', 'custom_object_char_lov_values_rev'] LOOP
    EXECUTE format('DELETE FROM %I v WHERE v.char_id = ANY ($2) AND (v.object_type, v.object_id) IN (%s)', v_table, v_objects) USING p_class_id, v_ids;
  END LOOP;
  RETURN 1;
END $$;
