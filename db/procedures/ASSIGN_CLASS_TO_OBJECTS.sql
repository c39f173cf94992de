-- ASSIGN_CLASS_TO_OBJECTS genoKey, objType, classId  (frmCustomObjectClassLink.cs:1732, btnOk_Click: a class ticked on a
-- genealogy node of a document, task, part, project, rule or risk kind; ADD_OBJECT_CLASS does the same for list kinds)
-- Links the class to the node: one CUSTOM_OBJ_TYPE_CLASS_LINK row with the next O_C_LINK_ID, FIELD_OBJECT_TYPE = 0
-- (Custom.LovValues.cs:228 joins it to CUSTOM_OBJECT_TYPE_CHAR_LINK.OBJECT_TYPE: every kind keeps its values in the one value
-- table, whose columns CREATE_CUSTOM_CHAR links once, as object type 0) and IS_MODIFIED = genoKey (btnOk_Click then finds the
-- links of the node by OBJ_TYPE_ID, :2099, to save their workflow stages).
-- A class already linked to the node fails with the text that btnOk_Click turns into message M_7044.
CREATE FUNCTION assign_class_to_objects(p_geno_key integer, p_obj_type integer, p_class_id integer) RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
  LOCK TABLE custom_obj_type_class_link IN SHARE ROW EXCLUSIVE MODE;
  IF EXISTS (SELECT 1 FROM custom_obj_type_class_link
              WHERE obj_type_id = p_geno_key AND obj_type = p_obj_type AND class_id = p_class_id) THEN
    RAISE EXCEPTION 'The class is already assigned to this level';
  END IF;
  INSERT INTO custom_obj_type_class_link (o_c_link_id, obj_type, obj_type_id, class_id, field_object_type, is_modified)
  SELECT coalesce(max(o_c_link_id), 0) + 1, p_obj_type, p_geno_key, p_class_id, 0, p_geno_key
    FROM custom_obj_type_class_link;
END $$;
