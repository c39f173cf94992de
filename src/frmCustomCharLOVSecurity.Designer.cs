namespace CustomProperties
{
    partial class frmCustomCharLOVSecurity
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCustomCharLOVSecurity));
            this.imgImages16 = new System.Windows.Forms.ImageList(this.components);
            this.imgImages32 = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabLOV = new System.Windows.Forms.TabControl();
            this.tabLovGroup = new System.Windows.Forms.TabPage();
            this.xtlLovUserObjects = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn37 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn38 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn39 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.xtlGroups = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn3 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn4 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.xtlListOFvalues = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn11 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn12 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn13 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn14 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn15 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.xtlExplorer = new DevExpress.XtraTreeList.TreeList();
            this.tlcGenoKey = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcParentGenoyKey = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcLevelNumber = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcObject = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcLevelCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcLevelDescr = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn10 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.btnRight = new System.Windows.Forms.Button();
            this.btnLeft = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.cboObjectType = new System.Windows.Forms.ComboBox();
            this.xtlLOVSeelectedgrp = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn5 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn6 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn7 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.chkCanAdd = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.treeListColumn8 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.chkCanModify = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.treeListColumn9 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.chkCanView = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.tabLovUser = new System.Windows.Forms.TabPage();
            this.xtlLovUserObjectsTypes = new DevExpress.XtraTreeList.TreeList();
            this.xtlUsers = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn16 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.grdusersecchar = new DevExpress.XtraGrid.GridControl();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn7 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn8 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdUserLov = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn18 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn19 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn20 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn21 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn22 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.xtlUserseclevels = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn23 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn24 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn25 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn26 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn27 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn28 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn29 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbObjectType = new System.Windows.Forms.ComboBox();
            this.xtlUserRights = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn31 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn32 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn34 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn35 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn36 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.btnClear = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.panel1.SuspendLayout();
            this.tabLOV.SuspendLayout();
            this.tabLovGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlLovUserObjects)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlGroups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlListOFvalues)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlExplorer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlLOVSeelectedgrp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCanAdd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCanModify)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCanView)).BeginInit();
            this.tabLovUser.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlLovUserObjectsTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlUsers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdusersecchar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdUserLov)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlUserseclevels)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlUserRights)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // imgImages16
            // 
            this.imgImages16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgImages16.ImageStream")));
            this.imgImages16.TransparentColor = System.Drawing.Color.Transparent;
            this.imgImages16.Images.SetKeyName(0, "32Wrench.ico");
            this.imgImages16.Images.SetKeyName(1, "Documents.ico");
            this.imgImages16.Images.SetKeyName(2, "Task.ico");
            this.imgImages16.Images.SetKeyName(3, "Part.ico");
            this.imgImages16.Images.SetKeyName(4, "CR.ico");
            this.imgImages16.Images.SetKeyName(5, "CN.ico");
            this.imgImages16.Images.SetKeyName(6, "Projects.ico");
            this.imgImages16.Images.SetKeyName(7, "WBS.ico");
            this.imgImages16.Images.SetKeyName(8, "BOM.ico");
            this.imgImages16.Images.SetKeyName(9, "Product Structure.ico");
            this.imgImages16.Images.SetKeyName(10, "MOM.ico");
            this.imgImages16.Images.SetKeyName(11, "close.ico");
            this.imgImages16.Images.SetKeyName(12, "Open.ico");
            this.imgImages16.Images.SetKeyName(13, "Configuration settingsl.ico");
            this.imgImages16.Images.SetKeyName(14, "desktop.ico");
            this.imgImages16.Images.SetKeyName(15, "mail.ico");
            this.imgImages16.Images.SetKeyName(16, "Reminders.ico");
            this.imgImages16.Images.SetKeyName(17, "Search.ico");
            this.imgImages16.Images.SetKeyName(18, "Transmittal.ico");
            this.imgImages16.Images.SetKeyName(19, "mydocument.gif");
            // 
            // imgImages32
            // 
            this.imgImages32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgImages32.ImageStream")));
            this.imgImages32.TransparentColor = System.Drawing.Color.Transparent;
            this.imgImages32.Images.SetKeyName(0, "32Wrench.ico");
            this.imgImages32.Images.SetKeyName(1, "Documents.ico");
            this.imgImages32.Images.SetKeyName(2, "Task.ico");
            this.imgImages32.Images.SetKeyName(3, "Part.ico");
            this.imgImages32.Images.SetKeyName(4, "CR.ico");
            this.imgImages32.Images.SetKeyName(5, "CN.ico");
            this.imgImages32.Images.SetKeyName(6, "Projects.ico");
            this.imgImages32.Images.SetKeyName(7, "WBS.ico");
            this.imgImages32.Images.SetKeyName(8, "BOM.ico");
            this.imgImages32.Images.SetKeyName(9, "Product Structure.ico");
            this.imgImages32.Images.SetKeyName(10, "MOM.ico");
            this.imgImages32.Images.SetKeyName(11, "close.ico");
            this.imgImages32.Images.SetKeyName(12, "Open.ico");
            this.imgImages32.Images.SetKeyName(13, "Configuration settingsl.ico");
            this.imgImages32.Images.SetKeyName(14, "desktop.ico");
            this.imgImages32.Images.SetKeyName(15, "mail.ico");
            this.imgImages32.Images.SetKeyName(16, "Reminders.ico");
            this.imgImages32.Images.SetKeyName(17, "Search.ico");
            this.imgImages32.Images.SetKeyName(18, "Transmittal.ico");
            this.imgImages32.Images.SetKeyName(19, "mydocument.gif");
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.tabLOV);
            this.panel1.Name = "panel1";
            // 
            // tabLOV
            // 
            resources.ApplyResources(this.tabLOV, "tabLOV");
            this.tabLOV.Controls.Add(this.tabLovGroup);
            this.tabLOV.Controls.Add(this.tabLovUser);
            this.tabLOV.Name = "tabLOV";
            this.tabLOV.SelectedIndex = 0;
            this.tabLOV.SelectedIndexChanged += new System.EventHandler(this.tabLOV_SelectedIndexChanged);
            // 
            // tabLovGroup
            // 
            resources.ApplyResources(this.tabLovGroup, "tabLovGroup");
            this.tabLovGroup.Controls.Add(this.xtlLovUserObjects);
            this.tabLovGroup.Controls.Add(this.xtlGroups);
            this.tabLovGroup.Controls.Add(this.gridControl1);
            this.tabLovGroup.Controls.Add(this.xtlListOFvalues);
            this.tabLovGroup.Controls.Add(this.xtlExplorer);
            this.tabLovGroup.Controls.Add(this.btnRight);
            this.tabLovGroup.Controls.Add(this.btnLeft);
            this.tabLovGroup.Controls.Add(this.label1);
            this.tabLovGroup.Controls.Add(this.cboObjectType);
            this.tabLovGroup.Controls.Add(this.xtlLOVSeelectedgrp);
            this.tabLovGroup.Name = "tabLovGroup";
            this.tabLovGroup.UseVisualStyleBackColor = true;
            // 
            // xtlLovUserObjects
            // 
            resources.ApplyResources(this.xtlLovUserObjects, "xtlLovUserObjects");
            this.xtlLovUserObjects.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn37,
            this.treeListColumn38,
            this.treeListColumn39});
            this.xtlLovUserObjects.Name = "xtlLovUserObjects";
            this.xtlLovUserObjects.OptionsBehavior.Editable = false;
            this.xtlLovUserObjects.OptionsMenu.EnableColumnMenu = false;
            this.xtlLovUserObjects.OptionsMenu.EnableFooterMenu = false;
            this.xtlLovUserObjects.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlLovUserObjects.OptionsView.ShowIndicator = false;
            this.xtlLovUserObjects.OptionsView.ShowRoot = false;
            this.xtlLovUserObjects.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.xtlLovUserObjects_FocusedNodeChanged);
            // 
            // treeListColumn37
            // 
            resources.ApplyResources(this.treeListColumn37, "treeListColumn37");
            this.treeListColumn37.FieldName = "ROW_STATUS";
            this.treeListColumn37.Name = "treeListColumn37";
            // 
            // treeListColumn38
            // 
            this.treeListColumn38.FieldName = "ID";
            this.treeListColumn38.Name = "treeListColumn38";
            this.treeListColumn38.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn38.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn39
            // 
            resources.ApplyResources(this.treeListColumn39, "treeListColumn39");
            this.treeListColumn39.FieldName = "DESCR";
            this.treeListColumn39.Name = "treeListColumn39";
            this.treeListColumn39.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn39.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // xtlGroups
            // 
            resources.ApplyResources(this.xtlGroups, "xtlGroups");
            this.xtlGroups.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn3,
            this.treeListColumn4});
            this.xtlGroups.Name = "xtlGroups";
            this.xtlGroups.OptionsBehavior.Editable = false;
            this.xtlGroups.OptionsMenu.EnableColumnMenu = false;
            this.xtlGroups.OptionsMenu.EnableFooterMenu = false;
            this.xtlGroups.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlGroups.OptionsSelection.MultiSelect = true;
            this.xtlGroups.OptionsView.ShowRoot = false;
            // 
            // treeListColumn3
            // 
            resources.ApplyResources(this.treeListColumn3, "treeListColumn3");
            this.treeListColumn3.FieldName = "GROUP_CODE";
            this.treeListColumn3.Name = "treeListColumn3";
            // 
            // treeListColumn4
            // 
            resources.ApplyResources(this.treeListColumn4, "treeListColumn4");
            this.treeListColumn4.FieldName = "GROUP_DESC";
            this.treeListColumn4.Name = "treeListColumn4";
            // 
            // gridControl1
            // 
            resources.ApplyResources(this.gridControl1, "gridControl1");
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2,
            this.gridColumn3,
            this.gridColumn4});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.GroupCount = 1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumn1, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView1_FocusedRowChanged);
            // 
            // gridColumn1
            // 
            resources.ApplyResources(this.gridColumn1, "gridColumn1");
            this.gridColumn1.FieldName = "CLASS_NAME";
            this.gridColumn1.Name = "gridColumn1";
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
            // gridColumn4
            // 
            resources.ApplyResources(this.gridColumn4, "gridColumn4");
            this.gridColumn4.FieldName = "CHAR_ID";
            this.gridColumn4.Name = "gridColumn4";
            // 
            // xtlListOFvalues
            // 
            resources.ApplyResources(this.xtlListOFvalues, "xtlListOFvalues");
            this.xtlListOFvalues.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn11,
            this.treeListColumn12,
            this.treeListColumn13,
            this.treeListColumn14,
            this.treeListColumn15});
            this.xtlListOFvalues.Name = "xtlListOFvalues";
            this.xtlListOFvalues.OptionsBehavior.Editable = false;
            this.xtlListOFvalues.OptionsMenu.EnableColumnMenu = false;
            this.xtlListOFvalues.OptionsMenu.EnableFooterMenu = false;
            this.xtlListOFvalues.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlListOFvalues.OptionsSelection.MultiSelect = true;
            this.xtlListOFvalues.OptionsView.ShowRoot = false;
            this.xtlListOFvalues.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.xtlListOFvalues_FocusedNodeChanged);
            // 
            // treeListColumn11
            // 
            resources.ApplyResources(this.treeListColumn11, "treeListColumn11");
            this.treeListColumn11.FieldName = "LOV_VALUE";
            this.treeListColumn11.Name = "treeListColumn11";
            // 
            // treeListColumn12
            // 
            resources.ApplyResources(this.treeListColumn12, "treeListColumn12");
            this.treeListColumn12.FieldName = "LOV_DESCRIPTION";
            this.treeListColumn12.Name = "treeListColumn12";
            // 
            // treeListColumn13
            // 
            resources.ApplyResources(this.treeListColumn13, "treeListColumn13");
            this.treeListColumn13.FieldName = "CLASS_ID";
            this.treeListColumn13.Name = "treeListColumn13";
            // 
            // treeListColumn14
            // 
            resources.ApplyResources(this.treeListColumn14, "treeListColumn14");
            this.treeListColumn14.FieldName = "CHAR_ID";
            this.treeListColumn14.Name = "treeListColumn14";
            // 
            // treeListColumn15
            // 
            resources.ApplyResources(this.treeListColumn15, "treeListColumn15");
            this.treeListColumn15.FieldName = "LOV_ID";
            this.treeListColumn15.Name = "treeListColumn15";
            // 
            // xtlExplorer
            // 
            resources.ApplyResources(this.xtlExplorer, "xtlExplorer");
            this.xtlExplorer.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcGenoKey,
            this.tlcParentGenoyKey,
            this.tlcLevelNumber,
            this.tlcObject,
            this.tlcLevelCode,
            this.tlcLevelDescr,
            this.treeListColumn10});
            this.xtlExplorer.Name = "xtlExplorer";
            this.xtlExplorer.OptionsBehavior.Editable = false;
            this.xtlExplorer.OptionsView.ShowColumns = false;
            this.xtlExplorer.OptionsView.ShowHorzLines = false;
            this.xtlExplorer.OptionsView.ShowIndicator = false;
            this.xtlExplorer.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.xtlExplorer_FocusedNodeChanged);
            // 
            // tlcGenoKey
            // 
            resources.ApplyResources(this.tlcGenoKey, "tlcGenoKey");
            this.tlcGenoKey.FieldName = "GENO_KEY";
            this.tlcGenoKey.Name = "tlcGenoKey";
            this.tlcGenoKey.OptionsColumn.AllowEdit = false;
            this.tlcGenoKey.OptionsColumn.AllowFocus = false;
            this.tlcGenoKey.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcGenoKey.OptionsColumn.ReadOnly = true;
            this.tlcGenoKey.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcParentGenoyKey
            // 
            resources.ApplyResources(this.tlcParentGenoyKey, "tlcParentGenoyKey");
            this.tlcParentGenoyKey.FieldName = "PARENT_GENO_KEY";
            this.tlcParentGenoyKey.Name = "tlcParentGenoyKey";
            this.tlcParentGenoyKey.OptionsColumn.AllowEdit = false;
            this.tlcParentGenoyKey.OptionsColumn.AllowFocus = false;
            this.tlcParentGenoyKey.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcParentGenoyKey.OptionsColumn.ReadOnly = true;
            this.tlcParentGenoyKey.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcLevelNumber
            // 
            resources.ApplyResources(this.tlcLevelNumber, "tlcLevelNumber");
            this.tlcLevelNumber.FieldName = "LEVEL_NUMBER";
            this.tlcLevelNumber.Name = "tlcLevelNumber";
            // 
            // tlcObject
            // 
            resources.ApplyResources(this.tlcObject, "tlcObject");
            this.tlcObject.FieldName = "OBJECT";
            this.tlcObject.Name = "tlcObject";
            // 
            // tlcLevelCode
            // 
            resources.ApplyResources(this.tlcLevelCode, "tlcLevelCode");
            this.tlcLevelCode.FieldName = "LEVEL_CODE";
            this.tlcLevelCode.Name = "tlcLevelCode";
            this.tlcLevelCode.OptionsColumn.AllowEdit = false;
            this.tlcLevelCode.OptionsColumn.AllowFocus = false;
            this.tlcLevelCode.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcLevelCode.OptionsColumn.ReadOnly = true;
            this.tlcLevelCode.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcLevelDescr
            // 
            resources.ApplyResources(this.tlcLevelDescr, "tlcLevelDescr");
            this.tlcLevelDescr.FieldName = "LEVEL_DESCRIPTION";
            this.tlcLevelDescr.Name = "tlcLevelDescr";
            // 
            // treeListColumn10
            // 
            resources.ApplyResources(this.treeListColumn10, "treeListColumn10");
            this.treeListColumn10.FieldName = "IDOC_ID";
            this.treeListColumn10.Name = "treeListColumn10";
            // 
            // btnRight
            // 
            resources.ApplyResources(this.btnRight, "btnRight");
            this.btnRight.Name = "btnRight";
            this.btnRight.Click += new System.EventHandler(this.btnRight_Click);
            // 
            // btnLeft
            // 
            resources.ApplyResources(this.btnLeft, "btnLeft");
            this.btnLeft.Name = "btnLeft";
            this.btnLeft.Click += new System.EventHandler(this.btnLeft_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cboObjectType
            // 
            this.cboObjectType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboObjectType.FormattingEnabled = true;
            this.cboObjectType.Items.AddRange(new object[] {
            resources.GetString("cboObjectType.Items"),
            resources.GetString("cboObjectType.Items1"),
            resources.GetString("cboObjectType.Items2"),
            resources.GetString("cboObjectType.Items3"),
            resources.GetString("cboObjectType.Items4")});
            resources.ApplyResources(this.cboObjectType, "cboObjectType");
            this.cboObjectType.Name = "cboObjectType";
            this.cboObjectType.SelectedIndexChanged += new System.EventHandler(this.cboObjectType_SelectedIndexChanged);
            // 
            // xtlLOVSeelectedgrp
            // 
            resources.ApplyResources(this.xtlLOVSeelectedgrp, "xtlLOVSeelectedgrp");
            this.xtlLOVSeelectedgrp.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1,
            this.treeListColumn2,
            this.treeListColumn5,
            this.treeListColumn6,
            this.treeListColumn7,
            this.treeListColumn8,
            this.treeListColumn9});
            this.xtlLOVSeelectedgrp.Name = "xtlLOVSeelectedgrp";
            this.xtlLOVSeelectedgrp.OptionsMenu.EnableColumnMenu = false;
            this.xtlLOVSeelectedgrp.OptionsMenu.EnableFooterMenu = false;
            this.xtlLOVSeelectedgrp.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlLOVSeelectedgrp.OptionsSelection.MultiSelect = true;
            this.xtlLOVSeelectedgrp.OptionsView.ShowRoot = false;
            this.xtlLOVSeelectedgrp.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.chkCanAdd,
            this.chkCanModify,
            this.chkCanView});
            // 
            // treeListColumn1
            // 
            resources.ApplyResources(this.treeListColumn1, "treeListColumn1");
            this.treeListColumn1.FieldName = "CLASS_ID";
            this.treeListColumn1.Name = "treeListColumn1";
            this.treeListColumn1.OptionsColumn.AllowEdit = false;
            // 
            // treeListColumn2
            // 
            resources.ApplyResources(this.treeListColumn2, "treeListColumn2");
            this.treeListColumn2.FieldName = "CHAR_ID";
            this.treeListColumn2.Name = "treeListColumn2";
            this.treeListColumn2.OptionsColumn.AllowEdit = false;
            // 
            // treeListColumn5
            // 
            resources.ApplyResources(this.treeListColumn5, "treeListColumn5");
            this.treeListColumn5.FieldName = "GROUP_DESC";
            this.treeListColumn5.Name = "treeListColumn5";
            this.treeListColumn5.OptionsColumn.AllowEdit = false;
            // 
            // treeListColumn6
            // 
            resources.ApplyResources(this.treeListColumn6, "treeListColumn6");
            this.treeListColumn6.FieldName = "GROUP_ID";
            this.treeListColumn6.Name = "treeListColumn6";
            this.treeListColumn6.OptionsColumn.AllowEdit = false;
            // 
            // treeListColumn7
            // 
            resources.ApplyResources(this.treeListColumn7, "treeListColumn7");
            this.treeListColumn7.ColumnEdit = this.chkCanAdd;
            this.treeListColumn7.FieldName = "CAN_ADD";
            this.treeListColumn7.Name = "treeListColumn7";
            // 
            // chkCanAdd
            // 
            resources.ApplyResources(this.chkCanAdd, "chkCanAdd");
            this.chkCanAdd.Name = "chkCanAdd";
            this.chkCanAdd.ValueChecked = 1;
            this.chkCanAdd.ValueUnchecked = 0;
            // 
            // treeListColumn8
            // 
            resources.ApplyResources(this.treeListColumn8, "treeListColumn8");
            this.treeListColumn8.ColumnEdit = this.chkCanModify;
            this.treeListColumn8.FieldName = "CAN_MODIFY";
            this.treeListColumn8.Name = "treeListColumn8";
            // 
            // chkCanModify
            // 
            resources.ApplyResources(this.chkCanModify, "chkCanModify");
            this.chkCanModify.Name = "chkCanModify";
            this.chkCanModify.ValueChecked = 1;
            this.chkCanModify.ValueUnchecked = 0;
            // 
            // treeListColumn9
            // 
            resources.ApplyResources(this.treeListColumn9, "treeListColumn9");
            this.treeListColumn9.ColumnEdit = this.chkCanView;
            this.treeListColumn9.FieldName = "CAN_VIEW";
            this.treeListColumn9.Name = "treeListColumn9";
            // 
            // chkCanView
            // 
            resources.ApplyResources(this.chkCanView, "chkCanView");
            this.chkCanView.Name = "chkCanView";
            this.chkCanView.ValueChecked = 1;
            this.chkCanView.ValueUnchecked = 0;
            // 
            // tabLovUser
            // 
            resources.ApplyResources(this.tabLovUser, "tabLovUser");
            this.tabLovUser.Controls.Add(this.xtlLovUserObjectsTypes);
            this.tabLovUser.Controls.Add(this.xtlUsers);
            this.tabLovUser.Controls.Add(this.grdusersecchar);
            this.tabLovUser.Controls.Add(this.grdUserLov);
            this.tabLovUser.Controls.Add(this.xtlUserseclevels);
            this.tabLovUser.Controls.Add(this.button1);
            this.tabLovUser.Controls.Add(this.button2);
            this.tabLovUser.Controls.Add(this.label2);
            this.tabLovUser.Controls.Add(this.cmbObjectType);
            this.tabLovUser.Controls.Add(this.xtlUserRights);
            this.tabLovUser.Name = "tabLovUser";
            this.tabLovUser.UseVisualStyleBackColor = true;
            // 
            // xtlLovUserObjectsTypes
            // 
            resources.ApplyResources(this.xtlLovUserObjectsTypes, "xtlLovUserObjectsTypes");
            this.xtlLovUserObjectsTypes.Name = "xtlLovUserObjectsTypes";
            this.xtlLovUserObjectsTypes.OptionsBehavior.Editable = false;
            this.xtlLovUserObjectsTypes.OptionsMenu.EnableColumnMenu = false;
            this.xtlLovUserObjectsTypes.OptionsMenu.EnableFooterMenu = false;
            this.xtlLovUserObjectsTypes.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlLovUserObjectsTypes.OptionsView.ShowIndicator = false;
            this.xtlLovUserObjectsTypes.OptionsView.ShowRoot = false;
            // 
            // xtlUsers
            // 
            resources.ApplyResources(this.xtlUsers, "xtlUsers");
            this.xtlUsers.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn16});
            this.xtlUsers.Name = "xtlUsers";
            this.xtlUsers.OptionsBehavior.Editable = false;
            this.xtlUsers.OptionsMenu.EnableColumnMenu = false;
            this.xtlUsers.OptionsMenu.EnableFooterMenu = false;
            this.xtlUsers.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlUsers.OptionsSelection.MultiSelect = true;
            this.xtlUsers.OptionsView.ShowRoot = false;
            // 
            // treeListColumn16
            // 
            resources.ApplyResources(this.treeListColumn16, "treeListColumn16");
            this.treeListColumn16.FieldName = "LOGIN_NAME";
            this.treeListColumn16.Name = "treeListColumn16";
            // 
            // grdusersecchar
            // 
            resources.ApplyResources(this.grdusersecchar, "grdusersecchar");
            this.grdusersecchar.MainView = this.gridView2;
            this.grdusersecchar.Name = "grdusersecchar";
            this.grdusersecchar.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView2});
            // 
            // gridView2
            // 
            this.gridView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn5,
            this.gridColumn6,
            this.gridColumn7,
            this.gridColumn8});
            this.gridView2.GridControl = this.grdusersecchar;
            this.gridView2.GroupCount = 1;
            this.gridView2.Name = "gridView2";
            this.gridView2.OptionsBehavior.Editable = false;
            this.gridView2.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView2.OptionsView.ShowGroupPanel = false;
            this.gridView2.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumn5, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridView2.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView2_FocusedRowChanged);
            // 
            // gridColumn5
            // 
            resources.ApplyResources(this.gridColumn5, "gridColumn5");
            this.gridColumn5.FieldName = "CLASS_NAME";
            this.gridColumn5.Name = "gridColumn5";
            // 
            // gridColumn6
            // 
            resources.ApplyResources(this.gridColumn6, "gridColumn6");
            this.gridColumn6.FieldName = "CHAR_NAME";
            this.gridColumn6.Name = "gridColumn6";
            // 
            // gridColumn7
            // 
            resources.ApplyResources(this.gridColumn7, "gridColumn7");
            this.gridColumn7.FieldName = "CLASS_ID";
            this.gridColumn7.Name = "gridColumn7";
            // 
            // gridColumn8
            // 
            resources.ApplyResources(this.gridColumn8, "gridColumn8");
            this.gridColumn8.FieldName = "CHAR_ID";
            this.gridColumn8.Name = "gridColumn8";
            // 
            // grdUserLov
            // 
            resources.ApplyResources(this.grdUserLov, "grdUserLov");
            this.grdUserLov.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn18,
            this.treeListColumn19,
            this.treeListColumn20,
            this.treeListColumn21,
            this.treeListColumn22});
            this.grdUserLov.Name = "grdUserLov";
            this.grdUserLov.OptionsBehavior.Editable = false;
            this.grdUserLov.OptionsMenu.EnableColumnMenu = false;
            this.grdUserLov.OptionsMenu.EnableFooterMenu = false;
            this.grdUserLov.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.grdUserLov.OptionsSelection.MultiSelect = true;
            this.grdUserLov.OptionsView.ShowRoot = false;
            this.grdUserLov.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.grdUserLov_FocusedNodeChanged_1);
            // 
            // treeListColumn18
            // 
            resources.ApplyResources(this.treeListColumn18, "treeListColumn18");
            this.treeListColumn18.FieldName = "LOV_VALUE";
            this.treeListColumn18.Name = "treeListColumn18";
            // 
            // treeListColumn19
            // 
            resources.ApplyResources(this.treeListColumn19, "treeListColumn19");
            this.treeListColumn19.FieldName = "LOV_DESCRIPTION";
            this.treeListColumn19.Name = "treeListColumn19";
            // 
            // treeListColumn20
            // 
            resources.ApplyResources(this.treeListColumn20, "treeListColumn20");
            this.treeListColumn20.FieldName = "CLASS_ID";
            this.treeListColumn20.Name = "treeListColumn20";
            // 
            // treeListColumn21
            // 
            resources.ApplyResources(this.treeListColumn21, "treeListColumn21");
            this.treeListColumn21.FieldName = "CHAR_ID";
            this.treeListColumn21.Name = "treeListColumn21";
            // 
            // treeListColumn22
            // 
            resources.ApplyResources(this.treeListColumn22, "treeListColumn22");
            this.treeListColumn22.FieldName = "LOV_ID";
            this.treeListColumn22.Name = "treeListColumn22";
            // 
            // xtlUserseclevels
            // 
            resources.ApplyResources(this.xtlUserseclevels, "xtlUserseclevels");
            this.xtlUserseclevels.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn23,
            this.treeListColumn24,
            this.treeListColumn25,
            this.treeListColumn26,
            this.treeListColumn27,
            this.treeListColumn28,
            this.treeListColumn29});
            this.xtlUserseclevels.Name = "xtlUserseclevels";
            this.xtlUserseclevels.OptionsBehavior.Editable = false;
            this.xtlUserseclevels.OptionsView.ShowColumns = false;
            this.xtlUserseclevels.OptionsView.ShowHorzLines = false;
            this.xtlUserseclevels.OptionsView.ShowIndicator = false;
            this.xtlUserseclevels.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.xtlUserseclevels_FocusedNodeChanged);
            // 
            // treeListColumn23
            // 
            resources.ApplyResources(this.treeListColumn23, "treeListColumn23");
            this.treeListColumn23.FieldName = "GENO_KEY";
            this.treeListColumn23.Name = "treeListColumn23";
            this.treeListColumn23.OptionsColumn.AllowEdit = false;
            this.treeListColumn23.OptionsColumn.AllowFocus = false;
            this.treeListColumn23.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn23.OptionsColumn.ReadOnly = true;
            this.treeListColumn23.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn24
            // 
            resources.ApplyResources(this.treeListColumn24, "treeListColumn24");
            this.treeListColumn24.FieldName = "PARENT_GENO_KEY";
            this.treeListColumn24.Name = "treeListColumn24";
            this.treeListColumn24.OptionsColumn.AllowEdit = false;
            this.treeListColumn24.OptionsColumn.AllowFocus = false;
            this.treeListColumn24.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn24.OptionsColumn.ReadOnly = true;
            this.treeListColumn24.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn25
            // 
            resources.ApplyResources(this.treeListColumn25, "treeListColumn25");
            this.treeListColumn25.FieldName = "LEVEL_NUMBER";
            this.treeListColumn25.Name = "treeListColumn25";
            // 
            // treeListColumn26
            // 
            resources.ApplyResources(this.treeListColumn26, "treeListColumn26");
            this.treeListColumn26.FieldName = "OBJECT";
            this.treeListColumn26.Name = "treeListColumn26";
            // 
            // treeListColumn27
            // 
            resources.ApplyResources(this.treeListColumn27, "treeListColumn27");
            this.treeListColumn27.FieldName = "LEVEL_CODE";
            this.treeListColumn27.Name = "treeListColumn27";
            this.treeListColumn27.OptionsColumn.AllowEdit = false;
            this.treeListColumn27.OptionsColumn.AllowFocus = false;
            this.treeListColumn27.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn27.OptionsColumn.ReadOnly = true;
            this.treeListColumn27.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn28
            // 
            resources.ApplyResources(this.treeListColumn28, "treeListColumn28");
            this.treeListColumn28.FieldName = "LEVEL_DESCRIPTION";
            this.treeListColumn28.Name = "treeListColumn28";
            // 
            // treeListColumn29
            // 
            resources.ApplyResources(this.treeListColumn29, "treeListColumn29");
            this.treeListColumn29.FieldName = "IDOC_ID";
            this.treeListColumn29.Name = "treeListColumn29";
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // cmbObjectType
            // 
            this.cmbObjectType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbObjectType.FormattingEnabled = true;
            this.cmbObjectType.Items.AddRange(new object[] {
            resources.GetString("cmbObjectType.Items"),
            resources.GetString("cmbObjectType.Items1"),
            resources.GetString("cmbObjectType.Items2"),
            resources.GetString("cmbObjectType.Items3"),
            resources.GetString("cmbObjectType.Items4")});
            resources.ApplyResources(this.cmbObjectType, "cmbObjectType");
            this.cmbObjectType.Name = "cmbObjectType";
            this.cmbObjectType.SelectedIndexChanged += new System.EventHandler(this.cmbObjectType_SelectedIndexChanged);
            // 
            // xtlUserRights
            // 
            resources.ApplyResources(this.xtlUserRights, "xtlUserRights");
            this.xtlUserRights.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn31,
            this.treeListColumn32,
            this.treeListColumn34,
            this.treeListColumn35,
            this.treeListColumn36});
            this.xtlUserRights.Name = "xtlUserRights";
            this.xtlUserRights.OptionsMenu.EnableColumnMenu = false;
            this.xtlUserRights.OptionsMenu.EnableFooterMenu = false;
            this.xtlUserRights.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlUserRights.OptionsSelection.MultiSelect = true;
            this.xtlUserRights.OptionsView.ShowRoot = false;
            this.xtlUserRights.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.chkCanAdd,
            this.chkCanModify,
            this.chkCanView});
            // 
            // treeListColumn31
            // 
            resources.ApplyResources(this.treeListColumn31, "treeListColumn31");
            this.treeListColumn31.FieldName = "LOV_ID";
            this.treeListColumn31.Name = "treeListColumn31";
            this.treeListColumn31.OptionsColumn.AllowEdit = false;
            // 
            // treeListColumn32
            // 
            resources.ApplyResources(this.treeListColumn32, "treeListColumn32");
            this.treeListColumn32.FieldName = "LOGIN_NAME";
            this.treeListColumn32.Name = "treeListColumn32";
            this.treeListColumn32.OptionsColumn.AllowEdit = false;
            // 
            // treeListColumn34
            // 
            resources.ApplyResources(this.treeListColumn34, "treeListColumn34");
            this.treeListColumn34.ColumnEdit = this.chkCanAdd;
            this.treeListColumn34.FieldName = "CAN_ADD";
            this.treeListColumn34.Name = "treeListColumn34";
            // 
            // treeListColumn35
            // 
            resources.ApplyResources(this.treeListColumn35, "treeListColumn35");
            this.treeListColumn35.ColumnEdit = this.chkCanModify;
            this.treeListColumn35.FieldName = "CAN_MODIFY";
            this.treeListColumn35.Name = "treeListColumn35";
            // 
            // treeListColumn36
            // 
            resources.ApplyResources(this.treeListColumn36, "treeListColumn36");
            this.treeListColumn36.ColumnEdit = this.chkCanView;
            this.treeListColumn36.FieldName = "CAN_VIEW";
            this.treeListColumn36.Name = "treeListColumn36";
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSave,
            this.toolStripSeparator4,
            this.btnClear,
            this.toolStripSeparator1,
            this.toolStripButton1});
            this.toolStrip1.Name = "toolStrip1";
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // btnClear
            // 
            resources.ApplyResources(this.btnClear, "btnClear");
            this.btnClear.Name = "btnClear";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripButton1
            // 
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // frmCustomCharLOVSecurity
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "frmCustomCharLOVSecurity";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmCustomCharLOVSecurity_Load);
            this.panel1.ResumeLayout(false);
            this.tabLOV.ResumeLayout(false);
            this.tabLovGroup.ResumeLayout(false);
            this.tabLovGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlLovUserObjects)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlGroups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlListOFvalues)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlExplorer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlLOVSeelectedgrp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCanAdd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCanModify)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCanView)).EndInit();
            this.tabLovUser.ResumeLayout(false);
            this.tabLovUser.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlLovUserObjectsTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlUsers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdusersecchar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdUserLov)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlUserseclevels)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlUserRights)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        public System.Windows.Forms.ImageList imgImages16;
        public System.Windows.Forms.ImageList imgImages32;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnSave;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton btnClear;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.TabControl tabLOV;
        private System.Windows.Forms.TabPage tabLovGroup;
        private DevExpress.XtraTreeList.TreeList xtlGroups;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn3;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn4;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraTreeList.TreeList xtlListOFvalues;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn11;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn12;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn13;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn14;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn15;
        private DevExpress.XtraTreeList.TreeList xtlExplorer;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcGenoKey;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcParentGenoyKey;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLevelNumber;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcObject;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLevelCode;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLevelDescr;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn10;
        private System.Windows.Forms.Button btnRight;
        private System.Windows.Forms.Button btnLeft;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cboObjectType;
        private DevExpress.XtraTreeList.TreeList xtlLOVSeelectedgrp;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn2;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn5;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn6;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn7;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn8;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn9;
        private System.Windows.Forms.TabPage tabLovUser;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit chkCanAdd;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit chkCanModify;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit chkCanView;
        private DevExpress.XtraTreeList.TreeList xtlUsers;
        private DevExpress.XtraGrid.GridControl grdusersecchar;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn8;
        private DevExpress.XtraTreeList.TreeList grdUserLov;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn18;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn19;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn20;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn21;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn22;
        private DevExpress.XtraTreeList.TreeList xtlUserseclevels;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn23;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn24;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn25;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn26;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn27;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn28;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn29;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbObjectType;
        private DevExpress.XtraTreeList.TreeList xtlUserRights;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn31;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn32;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn34;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn35;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn36;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn16;
        private DevExpress.XtraTreeList.TreeList xtlLovUserObjectsTypes;
        private DevExpress.XtraTreeList.TreeList xtlLovUserObjects;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn37;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn38;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn39;
    }
}
