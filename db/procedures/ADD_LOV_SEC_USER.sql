-- ADD_LOV_SEC_USER lovId, N'login', canAdd, canModify, canView
-- (frmCustomCharLOVSecurity.btnSave_Click, one call per login of the user rights tree).
-- Upsert: the login's own right on that LOV value is set to the three flags.
CREATE FUNCTION add_lov_sec_user(p_lov_id integer, p_login_name citext,
  p_can_add integer, p_can_modify integer, p_can_view integer) RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
  UPDATE custom_lov_sec_user SET can_add = p_can_add, can_modify = p_can_modify, can_view = p_can_view
   WHERE lov_id = p_lov_id AND login_name = p_login_name;
  IF NOT FOUND THEN
    INSERT INTO custom_lov_sec_user (lov_id, login_name, can_add, can_modify, can_view)
    VALUES (p_lov_id, p_login_name, p_can_add, p_can_modify, p_can_view);
  END IF;
END $$;
