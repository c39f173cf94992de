/*
 * Shows custom list-of-values permissions in two tree lists: grants to user groups and grants to
 * single users. Through the toolbar the user can filter those trees or open a separate dialog that
 * adds or changes grants. On load the form checks admin access, fills the search-criteria list,
 * loads both trees with FillData and registers itself with CWEIManager. FillData puts two query
 * results into the shared oDs: table 0 feeds the group tree and table 1 feeds the user tree.
 * Search filters a copy of oDs and rebinds the trees through FillSearchData. Each search reloads
 * oDs first, so filtering always starts from fresh data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Shared;

namespace CustomProperties
{
	public class frmCustomLovSecurity : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
		private DevExpress.XtraTreeList.TreeList xtlActionItem;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn2;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn3;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn4;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn5;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn6;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn7;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn8;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn9;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn10;
		private DataSet oDsRights = new DataSet();
		private DataSet oDsUserRights = new DataSet();
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpicAdd;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpicEdit;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpicView;
		private DevExpress.XtraTreeList.TreeList xtlUsers;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn11;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn12;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn13;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn14;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn15;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn16;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn17;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn18;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn19;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn20;
		private ToolStrip toolStrip1;
		private ToolStripComboBox tscbLookFor;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripComboBox tscbSearchCriteria;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripButton tsbEdit;
		private ToolStripButton tsbSearch;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripButton tsbNew;
		private ToolStripLabel toolStripLabel1;
		private ToolStripButton tsbClear;
		private Label label1;
		private Label label2;

		/// <summary>
		/// Only the ref constructor assigns this. The Load handler, the searches, the error paths
		/// and the button handlers all read it.
		/// </summary>
		Tools oTools;
		/// <summary>
		/// Dialog shared by New and Edit. It is kept between clicks and rebuilt only when it is
		/// null or disposed.
		/// </summary>
		frmCustomCharLOVSecurity ofObjCharLOVSecurity = null;
		#region Global Variablles

		/// <summary>
		/// All six start at -1. Only iGenId and iObject are written in this class, through the
		/// GenId and Obj setters.
		/// </summary>
		int iGenId = -1;
		int iObject = -1;
		int iCharId = -1;
		int iclassId = -1;
		int iGroupId = -1;
		int iLovId = -1;
		DataSet oDsAvailableClass;
		DataSet oDsLovGroup;
		/// <summary>
		/// Rebuilt by every FillData call. Table 0 holds group header rows with their grant rows,
		/// and table 1 holds the same for users. Search works on a copy of it, never on this
		/// instance.
		/// </summary>
		DataSet oDs;
		/// <summary>
		/// Hold the filtered user and group rows that Search builds on each run. FillSearchData
		/// binds them to the trees.
		/// </summary>
		DataTable oDtUser = null;
		DataTable odtUserGroup = null;

		/// <summary>
		/// Last criterion and search text from the toolbar, after passing through
		/// oTools.CompileSQL.
		/// </summary>
		string sLookfor = "";
		string sSearch = "";
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The add, edit and view check editors map a stored 1 to checked and 0 to unchecked; the
		/// add and edit editors are read-only. Both trees use the same ten field names, so FillData
		/// and FillSearchData can bind either tree to any table in that layout. Both trees are set
		/// to non-editable. The Load event and the Search, Clear, New and Edit click handlers are
		/// wired here.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCustomLovSecurity));
			this.rpicAdd = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.rpicEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.rpicView = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.gridControl1 = new DevExpress.XtraGrid.GridControl();
			this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.xtlActionItem = new DevExpress.XtraTreeList.TreeList();
			this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn3 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn4 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn5 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn6 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn7 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn8 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn9 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn10 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.xtlUsers = new DevExpress.XtraTreeList.TreeList();
			this.treeListColumn11 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn12 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn13 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn14 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn15 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn16 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn17 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn18 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn19 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn20 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.tscbLookFor = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.tscbSearchCriteria = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbSearch = new System.Windows.Forms.ToolStripButton();
			this.tsbClear = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbNew = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbEdit = new System.Windows.Forms.ToolStripButton();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.rpicAdd)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rpicEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rpicView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xtlActionItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xtlUsers)).BeginInit();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// rpicAdd
			// 
			resources.ApplyResources(this.rpicAdd, "rpicAdd");
			this.rpicAdd.Name = "rpicAdd";
			this.rpicAdd.ReadOnly = true;
			this.rpicAdd.ValueChecked = ((object)(1));
			this.rpicAdd.ValueUnchecked = ((object)(0));
			// 
			// rpicEdit
			// 
			resources.ApplyResources(this.rpicEdit, "rpicEdit");
			this.rpicEdit.Name = "rpicEdit";
			this.rpicEdit.ReadOnly = true;
			this.rpicEdit.ValueChecked = ((object)(1));
			this.rpicEdit.ValueUnchecked = ((object)(0));
			// 
			// rpicView
			// 
			resources.ApplyResources(this.rpicView, "rpicView");
			this.rpicView.Name = "rpicView";
			this.rpicView.ValueChecked = ((object)(1));
			this.rpicView.ValueUnchecked = ((object)(0));
			// 
			// gridControl1
			// 
			resources.ApplyResources(this.gridControl1, "gridControl1");
			this.gridControl1.MainView = this.gridView2;
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView2});
			// 
			// gridView2
			// 
			this.gridView2.GridControl = this.gridControl1;
			this.gridView2.Name = "gridView2";
			// 
			// gridColumn2
			// 
			resources.ApplyResources(this.gridColumn2, "gridColumn2");
			this.gridColumn2.FieldName = "CHAR_NAME";
			this.gridColumn2.Name = "gridColumn2";
			// 
			// gridColumn3
			// 
			resources.ApplyResources(this.gridColumn3, "gridColumn3");
			this.gridColumn3.FieldName = "CLASS_ID";
			this.gridColumn3.Name = "gridColumn3";
			// 
			// xtlActionItem
			// 
			this.xtlActionItem.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1,
            this.treeListColumn2,
            this.treeListColumn3,
            this.treeListColumn4,
            this.treeListColumn5,
            this.treeListColumn6,
            this.treeListColumn7,
            this.treeListColumn8,
            this.treeListColumn9,
            this.treeListColumn10});
			resources.ApplyResources(this.xtlActionItem, "xtlActionItem");
			this.xtlActionItem.Name = "xtlActionItem";
			this.xtlActionItem.OptionsBehavior.Editable = false;
			this.xtlActionItem.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.xtlActionItem.OptionsView.ShowFocusedFrame = false;
			// 
			// treeListColumn1
			// 
			resources.ApplyResources(this.treeListColumn1, "treeListColumn1");
			this.treeListColumn1.FieldName = "OBJECT";
			this.treeListColumn1.Name = "treeListColumn1";
			this.treeListColumn1.OptionsColumn.AllowMove = false;
			// 
			// treeListColumn2
			// 
			resources.ApplyResources(this.treeListColumn2, "treeListColumn2");
			this.treeListColumn2.FieldName = "OBJECT_TYPE";
			this.treeListColumn2.Name = "treeListColumn2";
			this.treeListColumn2.OptionsColumn.AllowMove = false;
			this.treeListColumn2.OptionsColumn.ReadOnly = true;
			// 
			// treeListColumn3
			// 
			resources.ApplyResources(this.treeListColumn3, "treeListColumn3");
			this.treeListColumn3.FieldName = "KEY_VALUE";
			this.treeListColumn3.Name = "treeListColumn3";
			// 
			// treeListColumn4
			// 
			resources.ApplyResources(this.treeListColumn4, "treeListColumn4");
			this.treeListColumn4.FieldName = "PARENT_VALUE";
			this.treeListColumn4.Name = "treeListColumn4";
			// 
			// treeListColumn5
			// 
			resources.ApplyResources(this.treeListColumn5, "treeListColumn5");
			this.treeListColumn5.FieldName = "CLASS_NAME";
			this.treeListColumn5.Name = "treeListColumn5";
			this.treeListColumn5.OptionsColumn.AllowMove = false;
			// 
			// treeListColumn6
			// 
			resources.ApplyResources(this.treeListColumn6, "treeListColumn6");
			this.treeListColumn6.FieldName = "CHAR_NAME";
			this.treeListColumn6.Name = "treeListColumn6";
			this.treeListColumn6.OptionsColumn.AllowMove = false;
			// 
			// treeListColumn7
			// 
			resources.ApplyResources(this.treeListColumn7, "treeListColumn7");
			this.treeListColumn7.FieldName = "LOV_DESCRIPTION";
			this.treeListColumn7.Name = "treeListColumn7";
			this.treeListColumn7.OptionsColumn.AllowMove = false;
			// 
			// treeListColumn8
			// 
			resources.ApplyResources(this.treeListColumn8, "treeListColumn8");
			this.treeListColumn8.ColumnEdit = this.rpicAdd;
			this.treeListColumn8.FieldName = "CAN_ADD";
			this.treeListColumn8.Name = "treeListColumn8";
			this.treeListColumn8.OptionsColumn.AllowMove = false;
			// 
			// treeListColumn9
			// 
			resources.ApplyResources(this.treeListColumn9, "treeListColumn9");
			this.treeListColumn9.ColumnEdit = this.rpicEdit;
			this.treeListColumn9.FieldName = "CAN_MODIFY";
			this.treeListColumn9.Name = "treeListColumn9";
			this.treeListColumn9.OptionsColumn.AllowMove = false;
			// 
			// treeListColumn10
			// 
			resources.ApplyResources(this.treeListColumn10, "treeListColumn10");
			this.treeListColumn10.ColumnEdit = this.rpicView;
			this.treeListColumn10.FieldName = "CAN_VIEW";
			this.treeListColumn10.Name = "treeListColumn10";
			this.treeListColumn10.OptionsColumn.AllowMove = false;
			// 
			// xtlUsers
			// 
			this.xtlUsers.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn11,
            this.treeListColumn12,
            this.treeListColumn13,
            this.treeListColumn14,
            this.treeListColumn15,
            this.treeListColumn16,
            this.treeListColumn17,
            this.treeListColumn18,
            this.treeListColumn19,
            this.treeListColumn20});
			resources.ApplyResources(this.xtlUsers, "xtlUsers");
			this.xtlUsers.Name = "xtlUsers";
			this.xtlUsers.OptionsBehavior.Editable = false;
			this.xtlUsers.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.xtlUsers.OptionsView.ShowFocusedFrame = false;
			// 
			// treeListColumn11
			// 
			resources.ApplyResources(this.treeListColumn11, "treeListColumn11");
			this.treeListColumn11.FieldName = "OBJECT";
			this.treeListColumn11.Name = "treeListColumn11";
			this.treeListColumn11.OptionsColumn.AllowMove = false;
			// 
			// treeListColumn12
			// 
			resources.ApplyResources(this.treeListColumn12, "treeListColumn12");
			this.treeListColumn12.FieldName = "OBJECT_TYPE";
			this.treeListColumn12.Name = "treeListColumn12";
			this.treeListColumn12.OptionsColumn.AllowMove = false;
			this.treeListColumn12.OptionsColumn.ReadOnly = true;
			// 
			// treeListColumn13
			// 
			resources.ApplyResources(this.treeListColumn13, "treeListColumn13");
			this.treeListColumn13.FieldName = "KEY_VALUE";
			this.treeListColumn13.Name = "treeListColumn13";
			// 
			// treeListColumn14
			// 
			resources.ApplyResources(this.treeListColumn14, "treeListColumn14");
			this.treeListColumn14.FieldName = "PARENT_VALUE";
			this.treeListColumn14.Name = "treeListColumn14";
			// 
			// treeListColumn15
			// 
			resources.ApplyResources(this.treeListColumn15, "treeListColumn15");
			this.treeListColumn15.FieldName = "CLASS_NAME";
			this.treeListColumn15.Name = "treeListColumn15";
			this.treeListColumn15.OptionsColumn.AllowMove = false;
			// 
			// treeListColumn16
			// 
			resources.ApplyResources(this.treeListColumn16, "treeListColumn16");
			this.treeListColumn16.FieldName = "CHAR_NAME";
			this.treeListColumn16.Name = "treeListColumn16";
			this.treeListColumn16.OptionsColumn.AllowMove = false;
			// 
			// treeListColumn17
			// 
			resources.ApplyResources(this.treeListColumn17, "treeListColumn17");
			this.treeListColumn17.FieldName = "LOV_DESCRIPTION";
			this.treeListColumn17.Name = "treeListColumn17";
			this.treeListColumn17.OptionsColumn.AllowMove = false;
			// 
			// treeListColumn18
			// 
			resources.ApplyResources(this.treeListColumn18, "treeListColumn18");
			this.treeListColumn18.ColumnEdit = this.rpicAdd;
			this.treeListColumn18.FieldName = "CAN_ADD";
			this.treeListColumn18.Name = "treeListColumn18";
			this.treeListColumn18.OptionsColumn.AllowMove = false;
			// 
			// treeListColumn19
			// 
			resources.ApplyResources(this.treeListColumn19, "treeListColumn19");
			this.treeListColumn19.ColumnEdit = this.rpicEdit;
			this.treeListColumn19.FieldName = "CAN_MODIFY";
			this.treeListColumn19.Name = "treeListColumn19";
			this.treeListColumn19.OptionsColumn.AllowMove = false;
			// 
			// treeListColumn20
			// 
			resources.ApplyResources(this.treeListColumn20, "treeListColumn20");
			this.treeListColumn20.ColumnEdit = this.rpicView;
			this.treeListColumn20.FieldName = "CAN_VIEW";
			this.treeListColumn20.Name = "treeListColumn20";
			this.treeListColumn20.OptionsColumn.AllowMove = false;
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.tscbLookFor,
            this.toolStripSeparator1,
            this.tscbSearchCriteria,
            this.toolStripSeparator2,
            this.tsbSearch,
            this.tsbClear,
            this.toolStripSeparator4,
            this.tsbNew,
            this.toolStripSeparator3,
            this.tsbEdit});
			resources.ApplyResources(this.toolStrip1, "toolStrip1");
			this.toolStrip1.Name = "toolStrip1";
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.Name = "toolStripLabel1";
			resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
			// 
			// tscbLookFor
			// 
			this.tscbLookFor.Name = "tscbLookFor";
			resources.ApplyResources(this.tscbLookFor, "tscbLookFor");
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// tscbSearchCriteria
			// 
			this.tscbSearchCriteria.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.tscbSearchCriteria.Name = "tscbSearchCriteria";
			resources.ApplyResources(this.tscbSearchCriteria, "tscbSearchCriteria");
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			// 
			// tsbSearch
			// 
			resources.ApplyResources(this.tsbSearch, "tsbSearch");
			this.tsbSearch.Name = "tsbSearch";
			this.tsbSearch.Click += new System.EventHandler(this.tsbSearch_Click);
			// 
			// tsbClear
			// 
			resources.ApplyResources(this.tsbClear, "tsbClear");
			this.tsbClear.Name = "tsbClear";
			this.tsbClear.Click += new System.EventHandler(this.tsbClear_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
			// 
			// tsbNew
			// 
			resources.ApplyResources(this.tsbNew, "tsbNew");
			this.tsbNew.Name = "tsbNew";
			this.tsbNew.Click += new System.EventHandler(this.tsbNew_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
			// 
			// tsbEdit
			// 
			resources.ApplyResources(this.tsbEdit, "tsbEdit");
			this.tsbEdit.Name = "tsbEdit";
			this.tsbEdit.Click += new System.EventHandler(this.tsbEdit_Click);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// frmCustomLovSecurity
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.xtlUsers);
			this.Controls.Add(this.xtlActionItem);
			this.MaximizeBox = false;
			this.Name = "frmCustomLovSecurity";
			this.Load += new System.EventHandler(this.frmCustomLovSecurity_Load);
			((System.ComponentModel.ISupportInitialize)(this.rpicAdd)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rpicEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rpicView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xtlActionItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xtlUsers)).EndInit();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#region Construction

		/// <summary>
		/// Leaves oTools unassigned.
		/// </summary>
		public frmCustomLovSecurity()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The Tools reference is stored before the controls are built.
		/// </summary>
		public frmCustomLovSecurity(ref Tools roTools)
		{
			oTools = roTools;
			InitializeComponent();
		}

		/// <summary>
		/// The order matters: the access check runs first, then FillSearchCriteria fills the combo
		/// before FillData binds the trees, and the form is handed to CWEIManager last. Any
		/// exception shows its message and is logged.
		/// </summary>
		private void frmCustomLovSecurity_Load(object sender, System.EventArgs e)
		{
			try
			{
				int iRet = -1;
				string sRet = "";

				// Wraps the shared Tools in WSecurity.Tools to query admin rights for the current
				// login.
				WSecurity.Tools rootools = new WSecurity.Tools(ref this.oTools);
				iRet = rootools.GetAdminAccess(oTools.LoginName, ref sRet);
                // Only a return of exactly 1 keeps New and Edit enabled. For example, 0 or -1
                // disables both buttons, but searching still works.
                if (iRet != 1)
                {
                    tsbNew.Enabled = false;
                    tsbEdit.Enabled = false;
                }
				DataSet ods = new DataSet();
				sRet = string.Empty;
				FillSearchCriteria();
				FillData();
				Shared.CWEIManager ientmgr = null;
				System.Object oForm;

				ientmgr = new Shared.CWEIManager(ref oTools);
				oForm = this;
				string sInitErr = string.Empty;
				// Passes the executing module's file name, the form name and the form itself. The
				// error text written to sInitErr is not checked afterwards.
				ientmgr.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oForm, ref sInitErr);
			}
			catch (System.Exception oException)
			{
				System.Windows.Forms.MessageBox.Show(oException.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				// The nested try keeps a failing logger from throwing out of the handler after the
				// message box has been shown.
				try
				{
					oTools.ErrorLog(oException.ToString(), oException.Message, "", this.Name, "CustomProperties");
				}
				catch
				{ }
			}
		}

		/// <summary>
		/// Write-only; the value lands in iGenId.
		/// </summary>
		public int GenId
		{
			set
			{
				iGenId = value;
			}
		}

		/// <summary>
		/// Write-only; the value lands in iObject.
		/// </summary>
		public int Obj
		{
			set
			{
				iObject = value;
			}
		}
		#endregion

		#region Available Groups

		/// <summary>
		/// Loads all user groups into table 0, keys it on GROUP_CODE and numbers its rows in SLNO.
		/// It then adds a second table with one row per group for each of five object types. For
		/// example, 3 groups give 15 rows: SLNO runs from 1 to 15, and OBJECT_ID runs from 0 to 4
		/// within each group. Returns the GetData result, or -1 if an exception comes first; errors
		/// show message 500048 and are logged.
		/// </summary>
		int FillAvailableGroups(ref DataSet oDsAvailableGroups, ref string sErr)
		{
			string[] oDrs = new string[1];
			int iRet = -1;
			try
			{
				oDrs[0] = "*,SELECT GROUP_DESC, GROUP_CODE  FROM USER_GROUP_MSTR ORDER BY GROUP_DESC";
				iRet = oTools.GetData(oTools.Native, oDrs, ref oDsAvailableGroups, ref sErr);
				// Setting the key fails if GROUP_CODE repeats or table 0 is missing; the catch
				// below handles either case.
				oDsAvailableGroups.Tables[0].PrimaryKey = new DataColumn[] { oDsAvailableGroups.Tables[0].Columns["GROUP_CODE"] };
				// The new SLNO column is empty until the loop below fills it.
				oDsAvailableGroups.Tables[0].Columns.Add("SLNO", typeof(int));
				oDsAvailableGroups.Tables[0].AcceptChanges();
				int iSlno = 1;
				int iRow = 1;
				DataTable odtRights = oDsAvailableGroups.Tables.Add();
				odtRights.Columns.AddRange(new DataColumn[] {   new DataColumn("SLNO", typeof(int)),  
								new DataColumn ("GROUP_DESC",typeof (string)), 
								new DataColumn("OBJECT_TYPE",typeof(string)), 
								new DataColumn("OBJECT_ID", typeof(int)) });
				// The list order fixes OBJECT_ID: DOCUMENT gets 0, TASK 1, PROJECT 2, PROJECT TYPE
				// 3 and PART GROUP 4.
				String sObject = "DOCUMENT,TASK,PROJECT,PROJECT TYPE,PART GROUP";
				string[] arrSplit = sObject.Split(new char[] { ',' });
				DataRow dr;
				foreach (DataRow odrNew in oDsAvailableGroups.Tables[0].Rows)
				{
					odrNew["SLNO"] = iSlno;
					iSlno = iSlno + 1;
					int iCount = 0;
					foreach (string val in arrSplit)
					{
						dr = odtRights.NewRow();
						dr["SLNO"] = iRow;
						dr["GROUP_DESC"] = odrNew["GROUP_DESC"];
						dr["OBJECT_TYPE"] = val;
						dr["OBJECT_ID"] = iCount;
						odtRights.Rows.Add(dr);
						odtRights.AcceptChanges();
						iCount = iCount + 1;
						iRow = iRow + 1;
					}
				}
				oDsAvailableGroups.AcceptChanges();
				if (iRet == 1) iRet = 1;
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(oTools.GetMessage(ex.Message + System.Environment.NewLine + sErr, 500048, true), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties");
				}
				catch
				{ }
			}
			return iRet;
		}
		#endregion

		private void gridView1_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
		{

		}

		private void grdCLOV_Click(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Replaces oDs and rebinds both trees to its tables. Any failure is swallowed by the empty
		/// catch, so the trees keep whatever they showed before.
		/// </summary>
		private void FillData()
		{
			try
			{
				oDs = new DataSet();
				string sErr = "";
				string[] sSql = new String[2];

				// Three unioned parts. The first gives one header row per group that has grants,
				// with KEY_VALUE set to the group code and PARENT_VALUE -1, so it sits at the
				// root. The second gives grant rows for classes linked through genealogy, turning
				// object codes 0, 1 and 2 into names. The third gives grant rows for classes in
				// OBJ_TYPE_CLASS, labelled Project, Part Group or Project Line item. Grant rows
				// take KEY_VALUE -2 and the group code as PARENT_VALUE, which hangs them under
				// their header. The union takes its column names from the first part, so the
				// PARENT alias still arrives as PARENT_VALUE.
				sSql[0] = "*,SELECT DISTINCT USER_GROUP_MSTR.GROUP_CODE as KEY_VALUE,'' AS CAN_ADD, '' AS CAN_MODIFY, '' AS CAN_VIEW, '' AS CLASS_NAME, '' AS CHAR_NAME, USER_GROUP_MSTR.GROUP_DESC, USER_GROUP_MSTR.GROUP_DESC AS OBJECT, '' AS OBJECT_TYPE, '' AS LOV_DESCRIPTION, -1 AS PARENT_VALUE " +
							" FROM USER_GROUP_MSTR " +
							" INNER JOIN CUSTOM_LOV_SEC_USER_GRP " +
							" ON CUSTOM_LOV_SEC_USER_GRP.USER_GROUP_ID = USER_GROUP_MSTR.GROUP_CODE" +
							" UNION ALL " +
							" SELECT DISTINCT " +
							" -2 as KEY_VALUE,CUSTOM_LOV_SEC_USER_GRP.CAN_ADD, CUSTOM_LOV_SEC_USER_GRP.CAN_MODIFY, CUSTOM_LOV_SEC_USER_GRP.CAN_VIEW, " +
							" CUSTOM_CLASS_MSTR.CLASS_NAME, CUSTOM_CHAR_MSTR.CHAR_NAME, USER_GROUP_MSTR.GROUP_DESC, CASE OBJECT WHEN 0 THEN 'DOCUMENT' WHEN 1 THEN 'TASK' WHEN 2 THEN 'PROJECT' END AS OBJECT, " +
							" GENEALOGY.GENEALOGY_STRING " +
							" AS OBJECT_TYPE , CUSTOM_LOV_MSTR.LOV_DESCRIPTION, USER_GROUP_MSTR.GROUP_CODE AS PARENT_VALUE " +
							" FROM CUSTOM_LOV_MSTR INNER JOIN " +
							" CUSTOM_CLASS_MSTR ON CUSTOM_LOV_MSTR.CLASS_ID = CUSTOM_CLASS_MSTR.CLASS_ID INNER JOIN " +
							" CUSTOM_CHAR_MSTR ON CUSTOM_LOV_MSTR.CHAR_ID = CUSTOM_CHAR_MSTR.CHAR_ID INNER JOIN " +
							" CUSTOM_LOV_SEC_USER_GRP ON CUSTOM_LOV_MSTR.LOV_ID = CUSTOM_LOV_SEC_USER_GRP.LOV_ID INNER JOIN " +
							" USER_GROUP_MSTR ON CUSTOM_LOV_SEC_USER_GRP.USER_GROUP_ID = USER_GROUP_MSTR.GROUP_CODE INNER JOIN " +
							" CUSTOM_GENEALOGY_AND_CLASS ON CUSTOM_CLASS_MSTR.CLASS_ID = CUSTOM_GENEALOGY_AND_CLASS.CLASS_ID INNER JOIN " +
							" GENEALOGY ON CUSTOM_GENEALOGY_AND_CLASS.GENO_KEY = GENEALOGY.GENO_KEY " +
							" UNION ALL" +
							" SELECT DISTINCT " +
							" -2,CUSTOM_LOV_SEC_USER_GRP.CAN_ADD, CUSTOM_LOV_SEC_USER_GRP.CAN_MODIFY, " +
							" CUSTOM_LOV_SEC_USER_GRP.CAN_VIEW, " +
							" CUSTOM_CLASS_MSTR.CLASS_NAME, CUSTOM_CHAR_MSTR.CHAR_NAME, USER_GROUP_MSTR.GROUP_DESC, " +
							" case isnull(OBJ_TYPE_CLASS.ORDTYP_ID,-1) when -1  then (Case isorder when 1 then 'Project' else 'Part Group'end) else 'Project Line item' end " +
							"  AS OBJECT, " +
							" case isnull(OBJ_TYPE_CLASS.ORDTYP_ID,-1) when -1  then (Case isorder when 1 then 'Project' else PART_GROUP_MSTR.GROUP_DESC end) " +
							" else ORDER_TYPE_MSTR.ORDER_TYPE_DESC end " +
							" AS OBJECT_TYPE, " +
							" CUSTOM_LOV_MSTR.LOV_DESCRIPTION,USER_GROUP_MSTR.GROUP_CODE AS PARENT " +
							" FROM CUSTOM_LOV_MSTR INNER JOIN " +
							" CUSTOM_CLASS_MSTR ON CUSTOM_LOV_MSTR.CLASS_ID = CUSTOM_CLASS_MSTR.CLASS_ID INNER JOIN" +
							" CUSTOM_CHAR_MSTR ON CUSTOM_LOV_MSTR.CHAR_ID = CUSTOM_CHAR_MSTR.CHAR_ID INNER JOIN " +
							" CUSTOM_LOV_SEC_USER_GRP ON CUSTOM_LOV_MSTR.LOV_ID = CUSTOM_LOV_SEC_USER_GRP.LOV_ID INNER JOIN" +
							" USER_GROUP_MSTR ON CUSTOM_LOV_SEC_USER_GRP.USER_GROUP_ID = USER_GROUP_MSTR.GROUP_CODE INNER JOIN" +
							" OBJ_TYPE_CLASS ON CUSTOM_CLASS_MSTR.CLASS_ID = OBJ_TYPE_CLASS.CL_ID LEFT JOIN ORDER_TYPE_MSTR ON OBJ_TYPE_CLASS.ORDTYP_ID=ORDER_TYPE_MSTR.ORDER_TYPE_ID LEFT JOIN " +
							" PART_GROUP_MSTR ON OBJ_TYPE_CLASS.PARTGROUP_CODE=PART_GROUP_MSTR.GROUP_CODE  ORDER BY OBJECT ";


				// Same layout for individual users, keyed by LOGIN_NAME. Header rows have an empty
				// PARENT_VALUE, and grant rows have an empty KEY_VALUE with the login as parent.
				// Here the object-code CASE names only codes 0 and 1.
				sSql[1] = "*, SELECT DISTINCT  USER_MSTR.LOGIN_NAME AS KEY_VALUE,'' AS CAN_ADD, '' AS CAN_MODIFY, '' AS CAN_VIEW,  " +
						" '' AS CLASS_NAME, '' AS CHAR_NAME, USER_MSTR.LOGIN_NAME, USER_MSTR.LOGIN_NAME AS OBJECT, '' AS OBJECT_TYPE, '' AS LOV_DESCRIPTION, '' AS PARENT_VALUE " +
						" FROM USER_MSTR " +
						" INNER JOIN CUSTOM_LOV_SEC_USER " +
						" ON CUSTOM_LOV_SEC_USER.LOGIN_NAME = USER_MSTR.LOGIN_NAME" +
						" UNION ALL " +
						" SELECT DISTINCT '',CUSTOM_LOV_SEC_USER.CAN_ADD, CUSTOM_LOV_SEC_USER.CAN_MODIFY, CUSTOM_LOV_SEC_USER.CAN_VIEW, " +
						" CUSTOM_CLASS_MSTR.CLASS_NAME, CUSTOM_CHAR_MSTR.CHAR_NAME, USER_MSTR.LOGIN_NAME, CASE OBJECT WHEN 0 THEN 'DOCUMENT' WHEN 1 THEN 'TASK' END AS OBJECT, " +
						" GENEALOGY.GENEALOGY_STRING " +
						" AS OBJECT_TYPE , CUSTOM_LOV_MSTR.LOV_DESCRIPTION, USER_MSTR.LOGIN_NAME AS PARENT_VALUE " +
						" FROM CUSTOM_LOV_MSTR INNER JOIN " +
						" CUSTOM_CLASS_MSTR ON CUSTOM_LOV_MSTR.CLASS_ID = CUSTOM_CLASS_MSTR.CLASS_ID INNER JOIN" +
						" CUSTOM_CHAR_MSTR ON CUSTOM_LOV_MSTR.CHAR_ID = CUSTOM_CHAR_MSTR.CHAR_ID INNER JOIN " +
						" CUSTOM_LOV_SEC_USER ON CUSTOM_LOV_MSTR.LOV_ID = CUSTOM_LOV_SEC_USER.LOV_ID INNER JOIN" +
						" USER_MSTR ON CUSTOM_LOV_SEC_USER.LOGIN_NAME = USER_MSTR.LOGIN_NAME INNER JOIN" +
						" CUSTOM_GENEALOGY_AND_CLASS ON CUSTOM_CLASS_MSTR.CLASS_ID = CUSTOM_GENEALOGY_AND_CLASS.CLASS_ID INNER JOIN" +
						" GENEALOGY ON CUSTOM_GENEALOGY_AND_CLASS.GENO_KEY = GENEALOGY.GENO_KEY" +
						" UNION ALL" +
						" SELECT DISTINCT " +
						" '',CUSTOM_LOV_SEC_USER.CAN_ADD, CUSTOM_LOV_SEC_USER.CAN_MODIFY, " +
						" CUSTOM_LOV_SEC_USER.CAN_VIEW, " +
						" CUSTOM_CLASS_MSTR.CLASS_NAME, CUSTOM_CHAR_MSTR.CHAR_NAME, USER_MSTR.LOGIN_NAME, " +
						" case isnull(OBJ_TYPE_CLASS.ORDTYP_ID,-1) when -1  then (Case isorder when 1 then 'Project' else 'Part Group'end) else 'Project Line item' end " +
						" AS OBJECT, " +
						" case isnull(OBJ_TYPE_CLASS.ORDTYP_ID,-1) when -1  then (Case isorder when 1 then 'Project' else PART_GROUP_MSTR.GROUP_DESC end) " +
						" else ORDER_TYPE_MSTR.ORDER_TYPE_DESC end " +
					   " AS OBJECT_TYPE, " +
						" CUSTOM_LOV_MSTR.LOV_DESCRIPTION,USER_MSTR.LOGIN_NAME AS PARENT" +
						" FROM " +
						" CUSTOM_LOV_MSTR INNER JOIN" +
						" CUSTOM_CLASS_MSTR ON CUSTOM_LOV_MSTR.CLASS_ID = CUSTOM_CLASS_MSTR.CLASS_ID INNER JOIN" +
						" CUSTOM_CHAR_MSTR ON CUSTOM_LOV_MSTR.CHAR_ID = CUSTOM_CHAR_MSTR.CHAR_ID INNER JOIN " +
						" CUSTOM_LOV_SEC_USER ON CUSTOM_LOV_MSTR.LOV_ID = CUSTOM_LOV_SEC_USER.LOV_ID INNER JOIN " +
						" USER_MSTR ON CUSTOM_LOV_SEC_USER.LOGIN_NAME = USER_MSTR.LOGIN_NAME INNER JOIN" +
						" OBJ_TYPE_CLASS ON CUSTOM_CLASS_MSTR.CLASS_ID = OBJ_TYPE_CLASS.CL_ID LEFT JOIN" +
						" ORDER_TYPE_MSTR ON OBJ_TYPE_CLASS.ORDTYP_ID=ORDER_TYPE_MSTR.ORDER_TYPE_ID LEFT JOIN" +
						" PART_GROUP_MSTR ON OBJ_TYPE_CLASS.PARTGROUP_CODE=PART_GROUP_MSTR.GROUP_CODE " +
						" ORDER BY OBJECT ";


				// The return value and sErr are not checked. If tables are missing, the Tables
				// indexer throws before the trees are rebound.
				oTools.GetData(oTools.Native, sSql, ref oDs, ref sErr);
				// The key and parent field names tell the tree which columns link each grant row
				// to its header row.
				xtlActionItem.KeyFieldName = "KEY_VALUE";
				xtlActionItem.ParentFieldName = "PARENT_VALUE";
				xtlActionItem.DataSource = oDs.Tables[0].DefaultView;
				xtlUsers.KeyFieldName = "KEY_VALUE";
				xtlUsers.ParentFieldName = "PARENT_VALUE";
				xtlUsers.DataSource = oDs.Tables[1].DefaultView;
			}
			catch
			{ }
		}
		/// <summary>
		/// These texts must match the case labels in Search exactly; renaming one here makes its
		/// search do nothing. Items are appended, so a second call would list each one twice.
		/// </summary>
		private void FillSearchCriteria()
		{
			tscbSearchCriteria.Items.Add("User");
			tscbSearchCriteria.Items.Add("User Group");
			tscbSearchCriteria.Items.Add("Object");
			tscbSearchCriteria.Items.Add("Object Type");
			tscbSearchCriteria.Items.Add("Class");
			tscbSearchCriteria.Items.Add("Characteristics");
			tscbSearchCriteria.Items.Add("Lov");
			tscbSearchCriteria.SelectedIndex = tscbSearchCriteria.Items.Count > 0 ? 0 : -1;
		}
		/// <summary>
		/// Filters a copy of oDs so the RowFilter changes never touch the tables FillData bound.
		/// Every match is a prefix match, LIKE 'text%'. For User and User Group, only the matching
		/// side is filtered, and the other tree gets the whole copied table. For the other
		/// criteria, both sides start from their root header rows and the matching grant rows are
		/// merged in. For example, Object with "Doc" gives every group header plus the grant rows
		/// whose OBJECT starts with "Doc"; headers without matches stay visible.
		/// </summary>
		private void Search(string LookFor, string Search)
		{
			DataSet dsUserGroup = new DataSet();
			DataSet dsUser = new DataSet();
			oDtUser = new DataTable();
			odtUserGroup = new DataTable();
			dsUserGroup = oDs.Copy();
			dsUserGroup.AcceptChanges();
			int RowCountUser = 0;
			int RowCountUserGroup = 0;
			// Each flag is 1 only when that table has rows, so an empty side is neither filtered
			// nor merged.
			if (oDs.Tables[0] != null && oDs.Tables[0].Rows.Count > 0)
			{
				RowCountUserGroup = 1;
			}
			if (oDs.Tables[1] != null && oDs.Tables[1].Rows.Count > 0)
			{
				RowCountUser = 1;
			}
			// Seeds the group result with the root rows (PARENT_VALUE -1) so merged grant rows
			// have a parent to attach to. With empty search text nothing is seeded, and the first
			// Merge supplies the columns.
			if (RowCountUserGroup == 1 && Search != "User" && Search != "User Group" && LookFor != "")
			{
				dsUserGroup.Tables[0].DefaultView.RowFilter = "PARENT_VALUE = -1";
				odtUserGroup = dsUserGroup.Tables[0].DefaultView.ToTable();
			}
			if (RowCountUser == 1 && Search != "User" && Search != "User Group" && LookFor != "")
			{
				// User header rows are the ones with an empty PARENT_VALUE, matching the user
				// query in FillData.
				dsUserGroup.Tables[1].DefaultView.RowFilter = "PARENT_VALUE=''";
				oDtUser = dsUserGroup.Tables[1].DefaultView.ToTable();
			}

			try
			{
				switch (Search)
				{
					// Grant rows repeat their user's LOGIN_NAME, so the prefix filter keeps each
					// header together with its grants. If the user table is empty, oDtUser stays
					// null: FillSearchData then rebinds only the group tree, and its empty catch
					// absorbs the failure.
					case "User":
						{
							oDtUser = null;
							if (RowCountUser == 1)
							{
								dsUserGroup.Tables[1].DefaultView.RowFilter = "LOGIN_NAME LIKE'" + LookFor + "%'";
								oDtUser = dsUserGroup.Tables[1].DefaultView.ToTable();
							}
							FillSearchData(oDtUser, dsUserGroup.Tables[0]);
							break;
						}
					// Grant rows repeat their group's GROUP_DESC, so a matching group keeps its
					// whole subtree, and the user tree shows all users.
					case "User Group":
						{
							odtUserGroup = null;
							if (RowCountUserGroup == 1)
							{
								dsUserGroup.Tables[0].DefaultView.RowFilter = "GROUP_DESC LIKE'" + LookFor + "%'";
								odtUserGroup = dsUserGroup.Tables[0].DefaultView.ToTable();
							}
							FillSearchData(dsUserGroup.Tables[1], odtUserGroup);
							break;
						}
					// The remaining five cases differ only in the column they filter on.
					case "Object":
						{
							if (RowCountUserGroup == 1)
							{
								dsUserGroup.Tables[0].DefaultView.RowFilter = "OBJECT LIKE'" + LookFor + "%'";
								// Merge adds the filtered rows to the seeded header rows.
								odtUserGroup.Merge(dsUserGroup.Tables[0].DefaultView.ToTable());
							}
							if (RowCountUser == 1)
							{
								dsUserGroup.Tables[1].DefaultView.RowFilter = "OBJECT LIKE'" + LookFor + "%'";
								oDtUser.Merge(dsUserGroup.Tables[1].DefaultView.ToTable());
							}
							FillSearchData(oDtUser, odtUserGroup);
							break;
						}
					case "Object Type":
						{
							if (RowCountUserGroup == 1)
							{
								dsUserGroup.Tables[0].DefaultView.RowFilter = "OBJECT_TYPE LIKE'" + LookFor + "%'";
								odtUserGroup.Merge(dsUserGroup.Tables[0].DefaultView.ToTable());
							}
							if (RowCountUser == 1)
							{
								dsUserGroup.Tables[1].DefaultView.RowFilter = "OBJECT_TYPE LIKE'" + LookFor + "%'";
								oDtUser.Merge(dsUserGroup.Tables[1].DefaultView.ToTable());
							}
							FillSearchData(oDtUser, odtUserGroup);
							break;
						}
					case "Class":
						{
							if (RowCountUserGroup == 1)
							{
								dsUserGroup.Tables[0].DefaultView.RowFilter = "CLASS_NAME LIKE'" + LookFor + "%'";
								odtUserGroup.Merge(dsUserGroup.Tables[0].DefaultView.ToTable());
							}
							if (RowCountUser == 1)
							{
								dsUserGroup.Tables[1].DefaultView.RowFilter = "CLASS_NAME LIKE'" + LookFor + "%'";
								oDtUser.Merge(dsUserGroup.Tables[1].DefaultView.ToTable());
							}
							FillSearchData(oDtUser, odtUserGroup);
							break;
						}
					case "Characteristics":
						{
							if (RowCountUserGroup == 1)
							{
								dsUserGroup.Tables[0].DefaultView.RowFilter = "CHAR_NAME LIKE'" + LookFor + "%'";
								odtUserGroup.Merge(dsUserGroup.Tables[0].DefaultView.ToTable());
							}
							if (RowCountUser == 1)
							{
								dsUserGroup.Tables[1].DefaultView.RowFilter = "CHAR_NAME LIKE'" + LookFor + "%'";
								oDtUser.Merge(dsUserGroup.Tables[1].DefaultView.ToTable());
							}
							FillSearchData(oDtUser, odtUserGroup);
							break;
						}

					case "Lov":
						{
							if (RowCountUserGroup == 1)
							{
								dsUserGroup.Tables[0].DefaultView.RowFilter = "LOV_DESCRIPTION LIKE'" + LookFor + "%'";
								odtUserGroup.Merge(dsUserGroup.Tables[0].DefaultView.ToTable());
							}
							if (RowCountUser == 1)
							{
								dsUserGroup.Tables[1].DefaultView.RowFilter = "LOV_DESCRIPTION LIKE'" + LookFor + "%'";
								oDtUser.Merge(dsUserGroup.Tables[1].DefaultView.ToTable());
							}
							FillSearchData(oDtUser, odtUserGroup);
							break;
						}
				}
			}
			catch (System.Exception e)
			{
				// A malformed filter expression, for example search text that breaks the quoted
				// LIKE pattern, ends up here.
				System.Windows.Forms.MessageBox.Show(e.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				try
				{
					oTools.ErrorLog(e.ToString(), e.Message, "", this.Name, "CustomProperties");
				}
				catch
				{ }
			}
		}
		/// <summary>
		/// Note the parameter order: the user table comes first and goes to xtlUsers, the group
		/// table to xtlActionItem. The group tree is rebound first, so a null user table still
		/// leaves the group tree updated; the exception that follows is swallowed.
		/// </summary>
		private void FillSearchData(DataTable User, DataTable Group)
		{
			try
			{
				xtlActionItem.KeyFieldName = "KEY_VALUE";
				xtlActionItem.ParentFieldName = "PARENT_VALUE";
				xtlActionItem.DataSource = Group.DefaultView;
				xtlUsers.KeyFieldName = "KEY_VALUE";
				xtlUsers.ParentFieldName = "PARENT_VALUE";
				xtlUsers.DataSource = User.DefaultView;
			}
			catch
			{ }
		}

		/// <summary>
		/// A form closed after ShowDialog is hidden, not disposed, so the cached dialog and its
		/// state are normally reused. ShowDialog blocks until the dialog closes; FillData then
		/// reloads so new grants appear.
		/// </summary>
		private void tsbNew_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (ofObjCharLOVSecurity == null)
				{
					ofObjCharLOVSecurity = new frmCustomCharLOVSecurity(ref oTools);
				}
				if (ofObjCharLOVSecurity.IsDisposed)
				{
					ofObjCharLOVSecurity = new frmCustomCharLOVSecurity(ref oTools);
				}
				ofObjCharLOVSecurity.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
				ofObjCharLOVSecurity.BringToFront();
				ofObjCharLOVSecurity.MaximizeBox = false;
				ofObjCharLOVSecurity.MinimizeBox = false;
				ofObjCharLOVSecurity.ShowDialog();
				FillData();
			}
			catch (System.Exception oException)
			{
				System.Windows.Forms.MessageBox.Show(oException.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				try
				{
					oTools.ErrorLog(oException.ToString(), oException.Message, "", this.Name, "CustomProperties");
				}
				catch
				{
				}
			}
			// Runs on both the success path and the error path.
			oTools.Msg("Ready");
		}

		/// <summary>
		/// Opens the same cached dialog in the same way as New, without BringToFront. Nothing about
		/// the focused tree row is passed to it.
		/// </summary>
		private void tsbEdit_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (ofObjCharLOVSecurity == null)
				{
					ofObjCharLOVSecurity = new frmCustomCharLOVSecurity(ref oTools);
				}
				if (ofObjCharLOVSecurity.IsDisposed)
				{
					ofObjCharLOVSecurity = new frmCustomCharLOVSecurity(ref oTools);
				}
				ofObjCharLOVSecurity.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
				ofObjCharLOVSecurity.MaximizeBox = false;
				ofObjCharLOVSecurity.MinimizeBox = false;
				ofObjCharLOVSecurity.ShowDialog();
				FillData();
			}
			catch (System.Exception oException)
			{
				System.Windows.Forms.MessageBox.Show(oException.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				try
				{
					oTools.ErrorLog(oException.ToString(), oException.Message, "", this.Name, "CustomProperties");
				}
				catch
				{
				}
			}
			oTools.Msg("Ready");
		}

		/// <summary>
		/// Both toolbar texts pass through CompileSQL before use.
		/// </summary>
		private void tsbSearch_Click(object sender, System.EventArgs e)
		{
			{
				try
				{
					sSearch = oTools.CompileSQL(tscbSearchCriteria.Text.ToString().Trim());
					sLookfor = oTools.CompileSQL(tscbLookFor.Text.ToString().Trim());
					// The criteria combo is a drop-down list with a selection made on load, so
					// this branch is normally reached only if that selection is cleared.
					if (sSearch == "" && sLookfor == "")
					{
						FillData();
					}
					else
					{
						// Reloads first so the search runs against current database rows rather
						// than an earlier filtered view.
						FillData();
						if (oDs != null && oDs.Tables.Count > 0)
						{
							Search(sLookfor, sSearch);
						}
						else
						{
							// Shown when the reload produced no tables to search.
							MessageBox.Show(WMsg.MsgManager.GetMessage("M_4052"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
					}
				}
				catch (System.Exception oException)
				{
					MessageBox.Show(oException.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					try
					{
						oTools.ErrorLog(oException.ToString(), oException.Message, "", this.Name, "CustomProperties");
					}
					catch
					{ }

				}
				oTools.Msg("Ready");
			}
		}

		/// <summary>
		/// Restores the unfiltered trees and empties the search text. The selected criterion is
		/// left as it was.
		/// </summary>
		private void tsbClear_Click(object sender, System.EventArgs e)
		{
			try
			{
				FillData();
				tscbLookFor.Text = "";

			}
			catch (System.Exception oException)
			{
				MessageBox.Show(oException.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				try
				{
					oTools.ErrorLog(oException.ToString(), oException.Message, "", this.Name, "CustomProperties");
				}
				catch
				{ }
			}
		}
	}
}
