-- CHAR_SECURITY_PROJECT @sLoginName = N'login', @iOrderID = n  (Functions.GetNumberOfCharForProject, SQL Server branch;
-- frmPropertyValuesNew.FillClassGrid "ORDER", Oracle branch). The server side of what Functions' Oracle branch does in
-- memory: one row per characteristic of the classes linked to orders (OBJ_TYPE_CLASS.ISORDER = 1), with the view and
-- edit permits of the login's groups for that class and characteristic (OT_CLS_CHR_SECURITY; the best of its groups,
-- NULL when none of them has a row: the callers take that as permitted) and the order's stored value
-- (CHR_VALUES_PROJECT). Rows the login's groups may not view are left out: Functions counts the visible rows and
-- opens the dialog only when there are some. The grid binds the columns by these names.
CREATE FUNCTION char_security_project(sLoginName citext, iOrderID integer)
RETURNS TABLE (cl_id integer, cl_descr citext, ch_id integer, caption citext, data_type integer, data_width integer,
  default_value citext, decimal_width integer, mandatory integer, lov integer, view_permit integer, edit_permit integer,
  ch_value citext)
LANGUAGE sql STABLE AS $$
  SELECT c.cl_id, c.cl_descr, m.ch_id, m.caption, m.data_type, m.data_width, m.default_value, m.decimal_width,
         m.mandatory, m.lov, s.view_permit, s.edit_permit, v.ch_value
    FROM class_char_mstr cc
    JOIN obj_type_class o ON o.cl_id = cc.cl_id AND o.isorder = 1
    JOIN class_mstr c ON c.cl_id = cc.cl_id
    JOIN char_mstr m ON m.ch_id = cc.ch_id
    LEFT JOIN LATERAL (SELECT max(t.view_permit) AS view_permit, max(t.edit_permit) AS edit_permit
                         FROM ot_cls_chr_security t
                        WHERE t.cl_id = cc.cl_id AND t.ch_id = cc.ch_id
                          AND t.login_group IN (SELECT g.group_code FROM users_in_group g WHERE g.login_name = sLoginName)) s ON true
    LEFT JOIN LATERAL (SELECT p.ch_value FROM chr_values_project p
                        WHERE p.order_id = iOrderID AND p.cl_id = cc.cl_id AND p.ch_id = cc.ch_id LIMIT 1) v ON true
   WHERE coalesce(s.view_permit, 1) <> 0
$$;
