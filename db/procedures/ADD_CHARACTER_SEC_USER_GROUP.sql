-- ADD_CHARACTER_SEC_USER_GROUP oCLinkId, charId, groupCode, canAdd, canModify, canView
-- (frmCustomCharSecurity.cmdOk_Click, one call per group of the rights tree and characteristic).
-- Upsert: the group's right on that class link and characteristic is set to the three flags.
CREATE FUNCTION add_character_sec_user_group(p_o_c_link_id integer, p_char_id integer, p_user_group_id integer,
  p_can_add integer, p_can_modify integer, p_can_view integer) RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
  UPDATE custom_char_sec_user_grp SET can_add = p_can_add, can_modify = p_can_modify, can_view = p_can_view
   WHERE o_c_link_id = p_o_c_link_id AND char_id = p_char_id AND user_group_id = p_user_group_id;
  IF NOT FOUND THEN
    INSERT INTO custom_char_sec_user_grp (o_c_link_id, char_id, user_group_id, can_add, can_modify, can_view)
    VALUES (p_o_c_link_id, p_char_id, p_user_group_id, p_can_add, p_can_modify, p_can_view);
  END IF;
END $$;
