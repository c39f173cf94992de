-- ADD_LOV_SEC_USER_GROUP lovId, groupCode, canAdd, canModify, canView
-- (frmCustomCharLOVSecurity.btnSave_Click, one call per group of the rights tree).
-- Upsert: the group's right on that LOV value is set to the three flags.
CREATE FUNCTION add_lov_sec_user_group(p_lov_id integer, p_user_group_id integer,
  p_can_add integer, p_can_modify integer, p_can_view integer) RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
  UPDATE custom_lov_sec_user_grp SET can_add = p_can_add, can_modify = p_can_modify, can_view = p_can_view
   WHERE lov_id = p_lov_id AND user_group_id = p_user_group_id;
  IF NOT FOUND THEN
    INSERT INTO custom_lov_sec_user_grp (lov_id, user_group_id, can_add, can_modify, can_view)
    VALUES (p_lov_id, p_user_group_id, p_can_add, p_can_modify, p_can_view);
  END IF;
END $$;
