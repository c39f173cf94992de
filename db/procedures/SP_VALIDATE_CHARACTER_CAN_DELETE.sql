-- EXEC SP_VALIDATE_CHARACTER_CAN_DELETE charId  (frmCustomCharMaster.cs:451, tsbRemove_Click)
-- The places that still use the characteristic; no row means it may be deleted. The delete removes only
-- the master row and the value columns, so a characteristic still in a class (CUSTOM_CLASS_CHAR_MSTR,
-- with its LOV values in CUSTOM_LOV_MSTR) is in use: one row per class and per object kind the class is
-- assigned to (CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE, NULL when it is assigned to none).
-- The caller removes CHAR_ID and OBJECT_TYPE and shows the other columns in its error grid.
CREATE FUNCTION sp_validate_character_can_delete(p_char_id integer)
RETURNS TABLE (char_id integer, object_type integer, "Characteristic" citext, "Class" citext)
LANGUAGE sql STABLE AS $$
  SELECT DISTINCT cc.char_id, l.obj_type, m.char_name, c.class_name
    FROM custom_class_char_mstr cc
    JOIN custom_char_mstr m ON m.char_id = cc.char_id
    JOIN custom_class_mstr c ON c.class_id = cc.class_id
    LEFT JOIN custom_obj_type_class_link l ON l.class_id = cc.class_id
   WHERE cc.char_id = p_char_id
   ORDER BY c.class_name, l.obj_type
$$;
