using System;
using System.Windows.Forms;

namespace CustomProperties
{
    partial class frmObjectGenelogy
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmObjectGenelogy));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnAdd = new System.Windows.Forms.ToolStripButton();
            this.btnProperties = new System.Windows.Forms.ToolStripButton();
            this.btnRemove = new System.Windows.Forms.ToolStripButton();
            this.btnClose = new System.Windows.Forms.ToolStripButton();
            this.tsbHelp = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.grdCustomPropObjLink = new DevExpress.XtraGrid.GridControl();
            this.gvCustomPropObjLink = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcOBJECT = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcGENEALOGY_STRING = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCLASS_ASSIGNED = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcGENO_KEY = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCLASS_ID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcOBJ_TYPE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcClassIDs = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemButtonEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gridView17 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView18 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView19 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView20 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView21 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView22 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView23 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.toolStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdCustomPropObjLink)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvCustomPropObjLink)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView23)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAdd,
            this.btnProperties,
            this.btnRemove,
            this.btnClose,
            this.tsbHelp});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Tag = "8";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnProperties
            // 
            resources.ApplyResources(this.btnProperties, "btnProperties");
            this.btnProperties.Name = "btnProperties";
            this.btnProperties.Tag = "9";
            this.btnProperties.Click += new System.EventHandler(this.btnProperties_Click);
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Tag = "10";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.Tag = "12";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // tsbHelp
            // 
            resources.ApplyResources(this.tsbHelp, "tsbHelp");
            this.tsbHelp.Name = "tsbHelp";
            this.tsbHelp.Click += new System.EventHandler(this.tsbHelp_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.grdCustomPropObjLink);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // grdCustomPropObjLink
            // 
            this.grdCustomPropObjLink.AllowDrop = true;
            resources.ApplyResources(this.grdCustomPropObjLink, "grdCustomPropObjLink");
            this.grdCustomPropObjLink.MainView = this.gvCustomPropObjLink;
            this.grdCustomPropObjLink.Name = "grdCustomPropObjLink";
            this.grdCustomPropObjLink.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemButtonEdit1});
            this.grdCustomPropObjLink.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvCustomPropObjLink,
            this.gridView17,
            this.gridView18,
            this.gridView19,
            this.gridView20,
            this.gridView21,
            this.gridView22,
            this.gridView23});
            // 
            // gvCustomPropObjLink
            // 
            this.gvCustomPropObjLink.Appearance.GroupPanel.BackColor = System.Drawing.SystemColors.Control;
            this.gvCustomPropObjLink.Appearance.GroupPanel.ForeColor = System.Drawing.Color.Black;
            this.gvCustomPropObjLink.Appearance.GroupPanel.Options.UseBackColor = true;
            this.gvCustomPropObjLink.Appearance.GroupPanel.Options.UseForeColor = true;
            this.gvCustomPropObjLink.Appearance.GroupRow.BackColor = System.Drawing.SystemColors.Window;
            this.gvCustomPropObjLink.Appearance.GroupRow.ForeColor = System.Drawing.Color.Blue;
            this.gvCustomPropObjLink.Appearance.GroupRow.Options.UseBackColor = true;
            this.gvCustomPropObjLink.Appearance.GroupRow.Options.UseForeColor = true;
            this.gvCustomPropObjLink.Appearance.HeaderPanel.BackColor = System.Drawing.SystemColors.Control;
            this.gvCustomPropObjLink.Appearance.HeaderPanel.Options.UseBackColor = true;
            this.gvCustomPropObjLink.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcOBJECT,
            this.gcGENEALOGY_STRING,
            this.gcCLASS_ASSIGNED,
            this.gcGENO_KEY,
            this.gcCLASS_ID,
            this.gcOBJ_TYPE,
            this.gcClassIDs});
            this.gvCustomPropObjLink.GridControl = this.grdCustomPropObjLink;
            this.gvCustomPropObjLink.GroupCount = 1;
            resources.ApplyResources(this.gvCustomPropObjLink, "gvCustomPropObjLink");
            this.gvCustomPropObjLink.Name = "gvCustomPropObjLink";
            this.gvCustomPropObjLink.OptionsCustomization.AllowFilter = false;
            this.gvCustomPropObjLink.OptionsDetail.EnableDetailToolTip = true;
            this.gvCustomPropObjLink.OptionsMenu.EnableFooterMenu = false;
            this.gvCustomPropObjLink.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvCustomPropObjLink.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvCustomPropObjLink.OptionsView.ShowAutoFilterRow = true;
            this.gvCustomPropObjLink.OptionsView.ShowGroupPanel = false;
            this.gvCustomPropObjLink.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcOBJECT, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // gcOBJECT
            // 
            resources.ApplyResources(this.gcOBJECT, "gcOBJECT");
            this.gcOBJECT.FieldName = "OBJECT";
            this.gcOBJECT.Name = "gcOBJECT";
            this.gcOBJECT.OptionsColumn.ReadOnly = true;
            // 
            // gcGENEALOGY_STRING
            // 
            resources.ApplyResources(this.gcGENEALOGY_STRING, "gcGENEALOGY_STRING");
            this.gcGENEALOGY_STRING.FieldName = "GENEALOGY_STRING";
            this.gcGENEALOGY_STRING.Name = "gcGENEALOGY_STRING";
            this.gcGENEALOGY_STRING.OptionsColumn.ReadOnly = true;
            // 
            // gcCLASS_ASSIGNED
            // 
            resources.ApplyResources(this.gcCLASS_ASSIGNED, "gcCLASS_ASSIGNED");
            this.gcCLASS_ASSIGNED.FieldName = "CLASS_ASSIGNED";
            this.gcCLASS_ASSIGNED.Name = "gcCLASS_ASSIGNED";
            this.gcCLASS_ASSIGNED.OptionsColumn.ReadOnly = true;
            this.gcCLASS_ASSIGNED.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcGENO_KEY
            // 
            resources.ApplyResources(this.gcGENO_KEY, "gcGENO_KEY");
            this.gcGENO_KEY.FieldName = "GENO_KEY";
            this.gcGENO_KEY.Name = "gcGENO_KEY";
            this.gcGENO_KEY.OptionsColumn.ReadOnly = true;
            this.gcGENO_KEY.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcCLASS_ID
            // 
            resources.ApplyResources(this.gcCLASS_ID, "gcCLASS_ID");
            this.gcCLASS_ID.FieldName = "CLASS_ID";
            this.gcCLASS_ID.Name = "gcCLASS_ID";
            this.gcCLASS_ID.OptionsColumn.ReadOnly = true;
            this.gcCLASS_ID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcOBJ_TYPE
            // 
            resources.ApplyResources(this.gcOBJ_TYPE, "gcOBJ_TYPE");
            this.gcOBJ_TYPE.FieldName = "OBJ_TYPE";
            this.gcOBJ_TYPE.Name = "gcOBJ_TYPE";
            this.gcOBJ_TYPE.OptionsColumn.ReadOnly = true;
            this.gcOBJ_TYPE.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcClassIDs
            // 
            resources.ApplyResources(this.gcClassIDs, "gcClassIDs");
            this.gcClassIDs.FieldName = "CLASS_IDS";
            this.gcClassIDs.Name = "gcClassIDs";
            this.gcClassIDs.OptionsColumn.ReadOnly = true;
            this.gcClassIDs.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // repositoryItemButtonEdit1
            // 
            resources.ApplyResources(this.repositoryItemButtonEdit1, "repositoryItemButtonEdit1");
            this.repositoryItemButtonEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemButtonEdit1.Name = "repositoryItemButtonEdit1";
            // 
            // gridView17
            // 
            this.gridView17.GridControl = this.grdCustomPropObjLink;
            this.gridView17.Name = "gridView17";
            // 
            // gridView18
            // 
            this.gridView18.GridControl = this.grdCustomPropObjLink;
            this.gridView18.Name = "gridView18";
            // 
            // gridView19
            // 
            this.gridView19.GridControl = this.grdCustomPropObjLink;
            this.gridView19.Name = "gridView19";
            // 
            // gridView20
            // 
            this.gridView20.GridControl = this.grdCustomPropObjLink;
            this.gridView20.Name = "gridView20";
            // 
            // gridView21
            // 
            this.gridView21.GridControl = this.grdCustomPropObjLink;
            this.gridView21.Name = "gridView21";
            // 
            // gridView22
            // 
            this.gridView22.GridControl = this.grdCustomPropObjLink;
            this.gridView22.Name = "gridView22";
            // 
            // gridView23
            // 
            this.gridView23.GridControl = this.grdCustomPropObjLink;
            this.gridView23.Name = "gridView23";
            // 
            // treeListColumn1
            // 
            resources.ApplyResources(this.treeListColumn1, "treeListColumn1");
            this.treeListColumn1.FieldName = "treeListColumn1";
            this.treeListColumn1.Name = "treeListColumn1";
            // 
            // frmObjectGenelogy
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.Name = "frmObjectGenelogy";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmObjectGenelogy_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdCustomPropObjLink)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvCustomPropObjLink)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView23)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnAdd;
        private System.Windows.Forms.ToolStripButton btnProperties;
        private System.Windows.Forms.ToolStripButton btnRemove;
        private System.Windows.Forms.ToolStripButton btnClose;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private System.Windows.Forms.ToolStripButton tsbHelp;
        private DevExpress.XtraGrid.GridControl grdCustomPropObjLink;
        private DevExpress.XtraGrid.Views.Grid.GridView gvCustomPropObjLink;
        private DevExpress.XtraGrid.Columns.GridColumn gcOBJECT;
        private DevExpress.XtraGrid.Columns.GridColumn gcGENEALOGY_STRING;
        private DevExpress.XtraGrid.Columns.GridColumn gcCLASS_ASSIGNED;
        private DevExpress.XtraGrid.Columns.GridColumn gcGENO_KEY;
        private DevExpress.XtraGrid.Columns.GridColumn gcCLASS_ID;
        private DevExpress.XtraGrid.Columns.GridColumn gcOBJ_TYPE;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView17;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView18;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView19;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView20;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView21;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView22;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView23;
        private DevExpress.XtraGrid.Columns.GridColumn gcClassIDs;
    }
}
