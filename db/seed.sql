-- Reference rows of the host that the jobs start from (loaded last by stubs/db.sh; the tests start from them too).
-- The host's class and property masters, which nothing in src/ writes, get a few rows below. Custom characteristics
-- and their LOVs are not seeded: the jobs create them.

-- Logins and groups: admin (group 1 Administrators), guest (group 2 Users).
INSERT INTO user_mstr (login_id, login_name) VALUES (1, 'admin'), (2, 'guest');
INSERT INTO user_group_mstr (group_code, group_desc) VALUES (1, 'Administrators'), (2, 'Users');
INSERT INTO users_in_group (group_code, login_name) VALUES (1, 'admin'), (2, 'guest');

-- Genealogy: per object kind a header row (LEVEL_NUMBER -1, no parent) with nodes under it.
-- OBJECT: 0 documents, 1 tasks, 2 parts, 3 change proposals, 4 change notes, 5 projects.
INSERT INTO genealogy (geno_key, parent_geno_key, object, level_number, level_code, level_description, lvl_code_disp_string, genealogy_string, gen_str_disp_style_code_descr) VALUES
  (1,  NULL, 0, -1, 'Documents', 'Documents', 'Documents', 'Documents', 'Documents'),
  (2,  1,    0,  0, 'ENG', 'Engineering', 'ENG - Engineering', 'Documents\ENG', 'ENG - Engineering'),
  (3,  2,    0,  1, 'DWG', 'Drawings', 'DWG - Drawings', 'Documents\ENG\DWG', 'DWG - Drawings'),
  (4,  2,    0,  1, 'SPEC', 'Specifications', 'SPEC - Specifications', 'Documents\ENG\SPEC', 'SPEC - Specifications'),
  (10, NULL, 1, -1, 'Tasks', 'Tasks', 'Tasks', 'Tasks', 'Tasks'),
  (11, 10,   1,  0, 'DES', 'Design tasks', 'DES - Design tasks', 'Tasks\DES', 'DES - Design tasks'),
  (20, NULL, 2, -1, 'Parts', 'Parts', 'Parts', 'Parts', 'Parts'),
  (21, 20,   2,  0, 'MECH', 'Mechanical parts', 'MECH - Mechanical parts', 'Parts\MECH', 'MECH - Mechanical parts'),
  (30, NULL, 3, -1, 'Change Proposals', 'Change Proposals', 'Change Proposals', 'Change Proposals', 'Change Proposals'),
  (40, NULL, 4, -1, 'Change Notes', 'Change Notes', 'Change Notes', 'Change Notes', 'Change Notes'),
  (50, NULL, 5, -1, 'Projects', 'Projects', 'Projects', 'Projects', 'Projects'),
  (51, 50,   5,  0, 'CIV', 'Civil projects', 'CIV - Civil projects', 'Projects\CIV', 'CIV - Civil projects');
INSERT INTO level_master (object, level_number, large_icon_file_id, small_icon_file_id) VALUES
  (0, -1, NULL, NULL), (0, 0, NULL, NULL), (0, 1, NULL, NULL), (1, -1, NULL, NULL), (1, 0, NULL, NULL),
  (2, -1, NULL, NULL), (2, 0, NULL, NULL), (3, -1, NULL, NULL), (4, -1, NULL, NULL), (5, -1, NULL, NULL), (5, 0, NULL, NULL);
INSERT INTO shortcuts (object, object_id, shortcut_name, shortcut_descr, login_name) VALUES
  (0, 3, 'Drawings', 'Engineering drawings', 'admin');

-- One document, one project (order).
INSERT INTO doc_info (idoc_id, geno_key, doc_no, int_rev_no) VALUES (1, 3, 'DWG-0001', 0);
INSERT INTO order_master (order_id, geno_key, order_no) VALUES (1, 51, 'PRJ-0001');

-- Lists that the object-kind pickers show.
INSERT INTO order_type_mstr (order_type_id, order_type_desc) VALUES (1, 'Civil'), (2, 'Mechanical');
INSERT INTO part_group_mstr (group_id, group_code, group_desc) VALUES (1, 'ELEC', 'Electrical'), (2, 'HYD', 'Hydraulics');
INSERT INTO bom_usage_master (bom_usage_id, bom_usage, bom_usage_desc) VALUES (1, 'ENG', 'Engineering BOM'), (2, 'MFG', 'Manufacturing BOM');
INSERT INTO doc_org_mstr (id, descr) VALUES (1, 'Client'), (2, 'Contractor');
INSERT INTO transmittal_type_mstr (trans_type_id, trans_code, trans_desc, category) VALUES (1, 'TRN', 'Transmittal', 0), (2, 'SUB', 'Submittal', 1);
INSERT INTO specialisation_master (specialisation_id, specialisation_name) VALUES (1, 'Structural'), (2, 'Piping');
INSERT INTO risk_category_master (risk_category_id, risk_category_parent_id, risk_category_code, risk_category_desc, is_obsolete) VALUES
  (1, NULL, 'FIRE', 'Fire', 0), (2, 1, 'ELEC', 'Electrical', 0), (3, NULL, 'SAFE', 'Safety', 0);
INSERT INTO wf_mst (wf_id, wf_name) VALUES (1, 'Document review');
INSERT INTO wf_stage_det (wf_id, stage_id, stage_name) VALUES (1, 1, 'Draft'), (1, 2, 'Review'), (1, 3, 'Approved');
INSERT INTO wf_link_det (wf_id, source_stage_id, destination_stage_id) VALUES (1, 1, 2), (1, 2, 3);
INSERT INTO wf_team_mst (wf_team_id, wf_team_name, wf_id, status) VALUES (1, 'Review team', 1, 1);
INSERT INTO wf_team_stage_det (wf_team_id, stage_id, stage_name) VALUES (1, 1, 'Draft'), (1, 2, 'Review'), (1, 3, 'Approved');
INSERT INTO wf_team_link_det (wf_team_id, source_stage_id, destination_stage_id) VALUES (1, 1, 2), (1, 2, 3);
-- Workflow 1 and team 1 are the host's own (frmCustomObjectClassLink/frmWorkFlowClassLink leave them out); design 2 and
-- team 2 are offered for documents, tasks and parts (WF_MODULE_MANGER.MODULE_ID = object kind).
INSERT INTO wf_mst (wf_id, wf_name) VALUES (2, 'Drawing approval');
INSERT INTO wf_stage_det (wf_id, stage_id, stage_name) VALUES (2, 11, 'Prepared'), (2, 12, 'Checked'), (2, 13, 'Issued');
INSERT INTO wf_link_det (wf_id, source_stage_id, destination_stage_id) VALUES (2, 11, 12), (2, 12, 13), (2, 12, 11);
INSERT INTO wf_team_mst (wf_team_id, wf_team_name, wf_id, status) VALUES (2, 'Drawing team', 2, 1);
INSERT INTO wf_team_stage_det (wf_team_id, stage_id, stage_name) VALUES (2, 11, 'Prepared'), (2, 12, 'Checked'), (2, 13, 'Issued');
INSERT INTO wf_team_link_det (wf_team_id, source_stage_id, destination_stage_id) VALUES (2, 11, 12), (2, 12, 13), (2, 12, 11);
INSERT INTO wf_module_manger (wf_team_id, module_id) VALUES (2, 0), (2, 1), (2, 2);
INSERT INTO doc_type_mstr (doc_type_code, descr) VALUES ('DWG', 'Drawing'), ('SPEC', 'Specification');
INSERT INTO wbs_task_char_group (task_char_group_id, task_char_group) VALUES (1, 'General');
INSERT INTO class_type_mstr (ct_code, ct_desc) VALUES ('GEN', 'General');

-- Class masters of the host: custom classes (CUSTOM_CLASS_MSTR); legacy classes (CLASS_MSTR) and properties (CHAR_MSTR,
-- DATA_TYPE 0 number, 1 text; LOV = 1 picks from the LOV rows of its CH_ID).
INSERT INTO custom_class_mstr (class_id, class_name) VALUES (1, 'Drawing data'), (2, 'Paint');
INSERT INTO class_mstr (cl_id, cl_descr, ct_code) VALUES (1, 'Dimensions', 'GEN'), (2, 'Finish', 'GEN');
INSERT INTO char_mstr (ch_id, caption, data_type, data_width, default_value, decimal_width, mandatory, lov) VALUES
  (1, 'Length', 1, 20, '', 0, 0, 0), (2, 'Weight', 0, 8, '', 0, 0, 0), (3, 'Colour', 1, 10, '', 0, 0, 1);
INSERT INTO lov (lov_id, lov_value, lov_descr, ch_id) VALUES (1, 'RED', 'Red', 3), (2, 'BLUE', 'Blue', 3);

-- Counters and configuration.
INSERT INTO counters_master (next_custom_lov_id) VALUES (1);
INSERT INTO sys_config (custom_lov_display_style) VALUES (0);
