-- ADD_OBJECT_CLASS objectId, objType, classId  (frmCustomObjectClassLink.cs:1842, btnOk_Click: a class ticked on a row of a
-- list kind: project type, system, change proposal, change note, BOM usage, user origin, transmittal type, ...)
-- The same link as ASSIGN_CLASS_TO_OBJECTS, keyed by the row's ID: OBJ_TYPE_ID = IS_MODIFIED = objectId.
CREATE FUNCTION add_object_class(p_object_id integer, p_obj_type integer, p_class_id integer) RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
  PERFORM assign_class_to_objects(p_object_id, p_obj_type, p_class_id);
END $$;
