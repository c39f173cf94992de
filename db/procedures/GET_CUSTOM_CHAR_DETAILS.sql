-- GET_CUSTOM_CHAR_DETAILS objTypeId, objType, N'login'  (Custom.cs:445/533/655, Custom.ValueDialog.cs:106, Custom.ValuesAndChecks.cs:39, Custom.MandatoryCheck.cs:105)
-- One row per characteristic linked, through the classes assigned to the genealogy node / object
-- (CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID = objTypeId, OBJ_TYPE = objType), that the login may view.
-- A characteristic in several classes comes once per class (the callers de-duplicate on CHAR_ID).
-- CHAR_VALUE is an empty text column that the callers fill; OBJ_TYPE_ID echoes objTypeId (their cache
-- check); there is no OBJECT_ID column (the callers add it).
-- Rights, per class link and characteristic: the login's own row in CUSTOM_CHAR_SEC_USER wins; else
-- the best of the rows of the login's groups in CUSTOM_CHAR_SEC_USER_GRP. When no right row exists at
-- all for that link and characteristic, nobody has restricted it: it is visible with every right (a
-- characteristic shows on its objects as soon as its class is assigned, before anyone sets rights).
-- When rows exist but none is the login's or its groups', the login has no right and the row is left out.
CREATE FUNCTION get_custom_char_details(p_obj_type_id integer, p_obj_type integer, p_login_name citext)
RETURNS TABLE (char_id integer, class_id integer, char_name citext, field_name citext, table_id integer,
  data_type integer, field_size integer, decimal_size integer, lov_type integer, is_mandatory integer,
  is_obsolete integer, multiple_lov integer, inherit_on_revise integer, can_add integer, can_modify integer,
  can_view integer, default_value citext, char_value text, obj_type_id integer)
LANGUAGE sql STABLE AS $$
  SELECT m.char_id, l.class_id, m.char_name, m.field_name, m.table_id, m.data_type, m.field_size, m.decimal_size,
         m.lov_type, coalesce(cc.is_mandatory, m.is_mandatory), cc.is_obsolete, cc.multiple_lov, cc.inherit_on_revise,
         r.can_add, r.can_modify, r.can_view, m.default_value, NULL::text, p_obj_type_id
    FROM custom_obj_type_class_link l
    JOIN custom_class_char_mstr cc ON cc.class_id = l.class_id
    JOIN custom_char_mstr m ON m.char_id = cc.char_id
    CROSS JOIN LATERAL (
      SELECT coalesce(u.can_add, g.can_add, CASE WHEN x.n = 0 THEN 1 ELSE 0 END) AS can_add,
             coalesce(u.can_modify, g.can_modify, CASE WHEN x.n = 0 THEN 1 ELSE 0 END) AS can_modify,
             coalesce(u.can_view, g.can_view, CASE WHEN x.n = 0 THEN 1 ELSE 0 END) AS can_view
        FROM (SELECT (SELECT count(*) FROM custom_char_sec_user s WHERE s.o_c_link_id = l.o_c_link_id AND s.char_id = m.char_id)
                   + (SELECT count(*) FROM custom_char_sec_user_grp s WHERE s.o_c_link_id = l.o_c_link_id AND s.char_id = m.char_id) AS n) x
        LEFT JOIN custom_char_sec_user u
          ON u.o_c_link_id = l.o_c_link_id AND u.char_id = m.char_id AND u.login_name = p_login_name
        LEFT JOIN (SELECT max(s.can_add) AS can_add, max(s.can_modify) AS can_modify, max(s.can_view) AS can_view
                     FROM custom_char_sec_user_grp s JOIN users_in_group ug ON ug.group_code = s.user_group_id
                    WHERE s.o_c_link_id = l.o_c_link_id AND s.char_id = m.char_id AND ug.login_name = p_login_name
                   HAVING count(*) > 0) g ON true
      ) r
   WHERE l.obj_type_id = p_obj_type_id AND l.obj_type = p_obj_type AND r.can_view = 1
   ORDER BY l.class_id, m.char_id
$$;
