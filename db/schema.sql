-- Tables that CustomProperties reads and writes (see shared/survey/database.md §2), in PostgreSQL's dialect.
-- Names are unquoted (they fold to lower case; the code writes them in any case). Ids, flags and
-- permits are integers; text is citext, so names and values compare without case as under SQL
-- Server's default collation; dates are timestamps. Needs stubs/bridge.sql (citext) loaded first.

-- Custom-property core
CREATE TABLE custom_char_mstr (
  char_id integer PRIMARY KEY, char_name citext NOT NULL, data_type integer NOT NULL DEFAULT 1,
  field_size integer, decimal_size integer, is_mandatory integer NOT NULL DEFAULT 0,
  lov_type integer NOT NULL DEFAULT 0, query citext, default_value citext, field_name citext,
  table_id integer NOT NULL DEFAULT 1);
CREATE TABLE custom_class_mstr (class_id integer PRIMARY KEY, class_name citext NOT NULL, inherit_on_revise integer NOT NULL DEFAULT 0);
CREATE TABLE custom_class_char_mstr (
  class_id integer NOT NULL, char_id integer NOT NULL, is_obsolete integer NOT NULL DEFAULT 0,
  is_mandatory integer, multiple_lov integer NOT NULL DEFAULT 0, inherit_on_revise integer NOT NULL DEFAULT 0,
  PRIMARY KEY (class_id, char_id));
CREATE TABLE custom_obj_type_class_link (
  o_c_link_id integer PRIMARY KEY, obj_type integer NOT NULL, obj_type_id integer NOT NULL,
  class_id integer NOT NULL, field_object_type integer, is_modified integer NOT NULL DEFAULT 0);
CREATE TABLE custom_object_type_char_link (char_id integer NOT NULL, object_type integer NOT NULL, field_name citext NOT NULL);
CREATE TABLE custom_lov_mstr (
  lov_id integer PRIMARY KEY, class_id integer NOT NULL, char_id integer NOT NULL,
  lov_value citext, lov_description citext, lov_display citext);
CREATE TABLE custom_project_lov (lov_id integer NOT NULL, order_id integer NOT NULL);
CREATE TABLE custom_object_char_lov_values (object_type integer NOT NULL, object_id integer NOT NULL, object_rev_no integer NOT NULL DEFAULT 0, char_id integer NOT NULL, lov_id integer NOT NULL);
CREATE TABLE custom_object_char_lov_values_rev (LIKE custom_object_char_lov_values INCLUDING DEFAULTS);
-- The value tables: CREATE_CUSTOM_CHAR adds one CHAR_<id> column to both, in the same order.
CREATE TABLE custom_object_char_details (object_type integer NOT NULL, object_id integer NOT NULL, object_rev_no integer NOT NULL DEFAULT 0,
  PRIMARY KEY (object_type, object_id, object_rev_no));
CREATE TABLE custom_object_char_details_rev (object_type integer NOT NULL, object_id integer NOT NULL, object_rev_no integer NOT NULL DEFAULT 0,
  PRIMARY KEY (object_type, object_id, object_rev_no));
CREATE TABLE class_char_dependencies (class_id integer, char_id integer, dep_char_ids citext, position integer, value citext);
CREATE TABLE custom_class_workflow_link (
  o_c_link_id integer, class_id integer, char_id integer, wf_id integer, wf_team_id integer,
  source_stage_id integer, destination_stage_id integer, is_mandatory integer);
CREATE TABLE personal_folder_custom_char_lov (lov_id integer, folder_id integer);
CREATE TABLE personal_folder (folder_id integer PRIMARY KEY, object_type integer, object_sub_type integer);
CREATE TABLE counters_master (next_custom_lov_id integer NOT NULL);
CREATE TABLE mapping_master (field_name citext, table_name citext, field_name_display citext);
CREATE TABLE trans_mail_tmpl_field_dtls (field_name citext, field_caption citext);
CREATE TABLE object_geno_fields (view_id integer, geno_key integer, field_name citext, default_value citext, customize_object integer DEFAULT 0, is_custom integer DEFAULT 0);
CREATE TABLE wrench_drive_path_static (path_id integer, geno_key integer);
CREATE TABLE wrench_drive_path_static_det (path_id integer, char_field citext);
CREATE TABLE wrench_drive_path_dynamic (logic_id integer, geno_key integer);
CREATE TABLE wrench_drive_path_dynamic_det (logic_id integer, path_node_field_name citext);

-- Security
CREATE TABLE custom_char_sec_user_grp (o_c_link_id integer, char_id integer, user_group_id integer, can_add integer DEFAULT 0, can_modify integer DEFAULT 0, can_view integer DEFAULT 0);
CREATE TABLE custom_char_sec_user (o_c_link_id integer, char_id integer, login_name citext, can_add integer DEFAULT 0, can_modify integer DEFAULT 0, can_view integer DEFAULT 0);
CREATE TABLE custom_lov_sec_user_grp (lov_id integer, user_group_id integer, can_add integer DEFAULT 0, can_modify integer DEFAULT 0, can_view integer DEFAULT 0);
CREATE TABLE custom_lov_sec_user (lov_id integer, login_name citext, can_add integer DEFAULT 0, can_modify integer DEFAULT 0, can_view integer DEFAULT 0);
CREATE TABLE user_group_mstr (group_code integer PRIMARY KEY, group_desc citext);
CREATE TABLE user_mstr (login_id integer PRIMARY KEY, login_name citext UNIQUE NOT NULL);
CREATE TABLE users_in_group (group_code integer, login_name citext);

-- Legacy property schema (CL_/CH_ tables)
CREATE TABLE class_type_mstr (ct_code citext PRIMARY KEY, ct_desc citext);
CREATE TABLE class_mstr (cl_id integer PRIMARY KEY, cl_descr citext, ct_code citext);
CREATE TABLE char_mstr (ch_id integer PRIMARY KEY, caption citext, data_type integer, data_width integer, default_value citext, decimal_width integer, mandatory integer DEFAULT 0, lov integer DEFAULT 0);
CREATE TABLE class_char_mstr (cl_id integer, ch_id integer, last_edited_by citext, last_edited_on timestamp);
CREATE TABLE obj_type_class (
  link_id integer PRIMARY KEY, cl_id integer, doctyp_code citext, tsktyp_id integer, ordtyp_id integer,
  partgroup_code citext, part_number citext, iswbs integer DEFAULT 0, isorder integer DEFAULT 0);
CREATE TABLE ot_cls_chr_security (link_id integer, cl_id integer, ch_id integer, login_group integer, view_permit integer DEFAULT 0, edit_permit integer DEFAULT 0);
CREATE TABLE ot_cls_chr_lov_security (link_id integer, char_id integer, lov_id integer, login_group integer, view_permit integer DEFAULT 0, edit_permit integer DEFAULT 0,
  PRIMARY KEY (link_id, lov_id, login_group));
CREATE TABLE lov (lov_id integer PRIMARY KEY, lov_value citext, lov_descr citext, ch_id integer);
CREATE TABLE chr_values_doc (idoc_id integer, cl_id integer, ch_id integer, ch_value citext, last_edited_by citext, last_edited_on timestamp);
CREATE TABLE chr_values_task (task_id integer, task_char_group_id integer, cl_id integer, ch_id integer, ch_value citext, last_edited_by citext, last_edited_on timestamp);
CREATE TABLE chr_values_order (order_id integer, line_item_id integer, cl_id integer, ch_id integer, ch_value citext, last_edited_by citext, last_edited_on timestamp);
CREATE TABLE chr_values_order_si (order_id integer, si_id integer, part_group citext, cl_id integer, ch_id integer, ch_value citext, last_edited_by citext, last_edited_on timestamp);
CREATE TABLE chr_values_project (order_id integer, cl_id integer, ch_id integer, ch_value citext, last_edited_by citext, last_edited_on timestamp);
CREATE TABLE doc_type_mstr (doc_type_code citext PRIMARY KEY, descr citext);
CREATE TABLE wbs_task_char_group (task_char_group_id integer PRIMARY KEY, task_char_group citext);
-- One row: the code selects constants FROM sys_config. CUSTOM_LOV_DISPLAY_STYLE feeds Tools.GetCustomLovDisplayStyle.
CREATE TABLE sys_config (custom_lov_display_style integer NOT NULL DEFAULT 0);

-- Host application tables (read only for this library)
CREATE TABLE genealogy (
  geno_key integer PRIMARY KEY, parent_geno_key integer, object integer NOT NULL, level_number integer NOT NULL,
  level_code citext, level_description citext, is_hidden_in_tree integer NOT NULL DEFAULT 0, lvl_code_disp_string citext,
  genealogy_string citext, gen_str_disp_style_code_descr citext, object_category integer);
CREATE TABLE level_master (object integer, level_number integer, large_icon_file_id integer, small_icon_file_id integer);
CREATE TABLE shortcuts (object integer, object_id integer, shortcut_name citext, shortcut_descr citext, login_name citext);
CREATE TABLE doc_info (idoc_id integer PRIMARY KEY, geno_key integer, doc_no citext, int_rev_no integer DEFAULT 0);
CREATE TABLE wbs_details (task_id integer PRIMARY KEY, geno_key integer, task_char_group_id integer);
CREATE TABLE order_master (order_id integer PRIMARY KEY, geno_key integer, order_no citext);
CREATE TABLE order_type_mstr (order_type_id integer PRIMARY KEY, order_type_desc citext);
CREATE TABLE order_type (ord_item_id integer PRIMARY KEY, order_id integer, order_type_id integer);
CREATE TABLE order_system (ord_sys_id integer PRIMARY KEY, order_id integer, system_code citext);
CREATE TABLE part_group_mstr (group_id integer PRIMARY KEY, group_code citext, group_desc citext);
CREATE TABLE part_master (part_id integer PRIMARY KEY, part_no citext, geno_key integer, group_code citext);
CREATE TABLE bom_usage_master (bom_usage_id integer PRIMARY KEY, bom_usage citext, bom_usage_desc citext);
CREATE TABLE bom_hdr (bom_id integer PRIMARY KEY, bom_usage_id integer, bom_category_id integer);
CREATE TABLE bom_dtl (bom_id integer, item_id integer);
CREATE TABLE cr_mst (cr_id integer PRIMARY KEY);
CREATE TABLE dcn_mst (dcn_id integer PRIMARY KEY);
CREATE TABLE snag_hdr (snag_id integer PRIMARY KEY);
CREATE TABLE issue_hdr (issue_id integer PRIMARY KEY);
CREATE TABLE ncr_hdr (ncr_id integer PRIMARY KEY, ncr_type_id integer);
CREATE TABLE doc_org_mstr (id integer PRIMARY KEY, descr citext);
CREATE TABLE transmittal_type_mstr (trans_type_id integer PRIMARY KEY, trans_code citext, trans_desc citext, category integer);
CREATE TABLE specialisation_master (specialisation_id integer PRIMARY KEY, specialisation_name citext);
CREATE TABLE risk_category_master (
  risk_category_id integer PRIMARY KEY, risk_category_parent_id integer, risk_category_code citext,
  risk_category_desc citext, is_obsolete integer NOT NULL DEFAULT 0);
CREATE TABLE wf_mst (wf_id integer PRIMARY KEY, wf_name citext);
CREATE TABLE wf_team_mst (wf_team_id integer PRIMARY KEY, wf_team_name citext, wf_id integer, status integer DEFAULT 1);
CREATE TABLE wf_stage_det (wf_id integer, stage_id integer, stage_name citext);
CREATE TABLE wf_team_stage_det (wf_team_id integer, stage_id integer, stage_name citext);
CREATE TABLE wf_link_det (wf_id integer, source_stage_id integer, destination_stage_id integer);
CREATE TABLE wf_team_link_det (wf_team_id integer, source_stage_id integer, destination_stage_id integer);
CREATE TABLE wf_module_manger (wf_team_id integer, module_id integer);
-- Read-only relations that nothing in the code writes: the classes linked to genealogy nodes, and those linked
-- to rows of the list kinds (project type, system, ...), both from the links of CUSTOM_OBJ_TYPE_CLASS_LINK.
CREATE VIEW custom_genealogy_and_class AS SELECT l.obj_type_id AS geno_key, l.class_id FROM custom_obj_type_class_link l
  WHERE EXISTS (SELECT 1 FROM genealogy g WHERE g.geno_key = l.obj_type_id AND g.object = l.obj_type);
CREATE VIEW custom_object_and_class AS SELECT l.obj_type_id AS object_id, l.class_id FROM custom_obj_type_class_link l
  WHERE NOT EXISTS (SELECT 1 FROM genealogy g WHERE g.geno_key = l.obj_type_id AND g.object = l.obj_type);
