-- DELETE_CLASS_FROM_OBJECTS genoKey, objType, classId  (frmCustomObjectClassLink.cs:1782, btnOk_Click: a class unticked on
-- a genealogy node; frmObjectGenelogy.cs:722, btnRemove_Click: every class of a document, task, part, project or risk node)
-- Removes the link and what hangs on its O_C_LINK_ID, as btnOk_Click does by hand for the list kinds (:1883-1902): the
-- rights of groups and users on its characteristics, its workflow-stage links, then the link. The callers have already
-- kept the classes whose characteristics hold values (Custom.CheckClassCanbeDelinked). No such link: nothing happens.
CREATE FUNCTION delete_class_from_objects(p_geno_key integer, p_obj_type integer, p_class_id integer) RETURNS void
LANGUAGE sql AS $$
  DELETE FROM custom_char_sec_user_grp WHERE o_c_link_id IN (SELECT o_c_link_id FROM custom_obj_type_class_link
   WHERE obj_type_id = p_geno_key AND obj_type = p_obj_type AND class_id = p_class_id);
  DELETE FROM custom_char_sec_user WHERE o_c_link_id IN (SELECT o_c_link_id FROM custom_obj_type_class_link
   WHERE obj_type_id = p_geno_key AND obj_type = p_obj_type AND class_id = p_class_id);
  DELETE FROM custom_class_workflow_link WHERE o_c_link_id IN (SELECT o_c_link_id FROM custom_obj_type_class_link
   WHERE obj_type_id = p_geno_key AND obj_type = p_obj_type AND class_id = p_class_id);
  DELETE FROM custom_obj_type_class_link WHERE obj_type_id = p_geno_key AND obj_type = p_obj_type AND class_id = p_class_id;
$$;
