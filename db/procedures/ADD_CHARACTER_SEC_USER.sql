-- ADD_CHARACTER_SEC_USER oCLinkId, charId, N'login', canAdd, canModify, canView
-- (frmCustomCharSecurity.cmdOk_Click / btnSave_Click, one call per login of the user rights tree).
-- Upsert: the login's own right on that class link and characteristic is set to the three flags.
CREATE FUNCTION add_character_sec_user(p_o_c_link_id integer, p_char_id integer, p_login_name citext,
  p_can_add integer, p_can_modify integer, p_can_view integer) RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
  UPDATE custom_char_sec_user SET can_add = p_can_add, can_modify = p_can_modify, can_view = p_can_view
   WHERE o_c_link_id = p_o_c_link_id AND char_id = p_char_id AND login_name = p_login_name;
  IF NOT FOUND THEN
    INSERT INTO custom_char_sec_user (o_c_link_id, char_id, login_name, can_add, can_modify, can_view)
    VALUES (p_o_c_link_id, p_char_id, p_login_name, p_can_add, p_can_modify, p_can_view);
  END IF;
END $$;
