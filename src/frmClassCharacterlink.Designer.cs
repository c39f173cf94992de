namespace CustomProperties
{
    partial class frmClassCharacterlink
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmClassCharacterlink));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            this.chlSelect = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.chkISmndatory = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.chkIsLov = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.xtlChDetails = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn3 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcChId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnCaption = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnDataType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnMANDATORY = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnLOV = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.rpiCharType = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.treeListColumnData_Width = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnDECIMAL_WIDTH = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn4 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcMultipleSelection = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.rpiMultiSelect = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.tlcInheritOnRevision = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.rpiInheritOnRevision = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.button1 = new System.Windows.Forms.Button();
            this.bcancel = new System.Windows.Forms.Button();
            this.bok = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.chlSelect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkISmndatory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsLov)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlChDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCharType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiMultiSelect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiInheritOnRevision)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // chlSelect
            // 
            resources.ApplyResources(this.chlSelect, "chlSelect");
            this.chlSelect.Name = "chlSelect";
            this.chlSelect.ValueChecked = 1;
            this.chlSelect.ValueUnchecked = 0;
            // 
            // chkISmndatory
            // 
            resources.ApplyResources(this.chkISmndatory, "chkISmndatory");
            this.chkISmndatory.Name = "chkISmndatory";
            this.chkISmndatory.ValueChecked = 1;
            this.chkISmndatory.ValueUnchecked = 0;
            // 
            // chkIsLov
            // 
            resources.ApplyResources(this.chkIsLov, "chkIsLov");
            this.chkIsLov.Name = "chkIsLov";
            this.chkIsLov.ValueChecked = 1;
            this.chkIsLov.ValueUnchecked = 0;
            // 
            // xtlChDetails
            // 
            this.xtlChDetails.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn3,
            this.tlcChId,
            this.treeListColumnCaption,
            this.treeListColumn1,
            this.treeListColumnType,
            this.treeListColumnDataType,
            this.treeListColumnMANDATORY,
            this.treeListColumnLOV,
            this.treeListColumnData_Width,
            this.treeListColumnDECIMAL_WIDTH,
            this.treeListColumn4,
            this.tlcMultipleSelection,
            this.tlcInheritOnRevision});
            resources.ApplyResources(this.xtlChDetails, "xtlChDetails");
            this.xtlChDetails.Name = "xtlChDetails";
            this.xtlChDetails.OptionsBehavior.PopulateServiceColumns = true;
            this.xtlChDetails.OptionsMenu.EnableColumnMenu = false;
            this.xtlChDetails.OptionsMenu.EnableFooterMenu = false;
            this.xtlChDetails.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlChDetails.OptionsView.AutoWidth = false;
            this.xtlChDetails.OptionsView.ShowFocusedFrame = false;
            this.xtlChDetails.OptionsView.ShowRoot = false;
            this.xtlChDetails.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiMultiSelect,
            this.rpiInheritOnRevision,
            this.rpiCharType});
            this.xtlChDetails.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.xtlChDetails_FocusedNodeChanged);
            this.xtlChDetails.CellValueChanging += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.xtlChDetails_CellValueChanging);
            this.xtlChDetails.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.xtlChDetails_CellValueChanged);
            // 
            // treeListColumn3
            // 
            resources.ApplyResources(this.treeListColumn3, "treeListColumn3");
            this.treeListColumn3.ColumnEdit = this.chlSelect;
            this.treeListColumn3.FieldName = "IS_SELECTED";
            this.treeListColumn3.Name = "treeListColumn3";
            this.treeListColumn3.OptionsColumn.AllowMove = false;
            this.treeListColumn3.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn3.OptionsColumn.AllowSize = false;
            this.treeListColumn3.OptionsColumn.FixedWidth = true;
            // 
            // tlcChId
            // 
            resources.ApplyResources(this.tlcChId, "tlcChId");
            this.tlcChId.FieldName = "CH_ID";
            this.tlcChId.Name = "tlcChId";
            this.tlcChId.OptionsColumn.AllowMove = false;
            this.tlcChId.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcChId.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumnCaption
            // 
            resources.ApplyResources(this.treeListColumnCaption, "treeListColumnCaption");
            this.treeListColumnCaption.FieldName = "CHAR_NAME";
            this.treeListColumnCaption.Name = "treeListColumnCaption";
            this.treeListColumnCaption.OptionsColumn.AllowEdit = false;
            this.treeListColumnCaption.OptionsColumn.AllowMove = false;
            this.treeListColumnCaption.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumnCaption.OptionsColumn.AllowSize = false;
            this.treeListColumnCaption.OptionsColumn.FixedWidth = true;
            this.treeListColumnCaption.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn1
            // 
            resources.ApplyResources(this.treeListColumn1, "treeListColumn1");
            this.treeListColumn1.FieldName = "FIELD_NAME";
            this.treeListColumn1.Name = "treeListColumn1";
            this.treeListColumn1.OptionsColumn.AllowEdit = false;
            this.treeListColumn1.OptionsColumn.AllowMove = false;
            this.treeListColumn1.OptionsColumn.AllowSize = false;
            this.treeListColumn1.OptionsColumn.ReadOnly = true;
            // 
            // treeListColumnType
            // 
            resources.ApplyResources(this.treeListColumnType, "treeListColumnType");
            this.treeListColumnType.FieldName = "FIELD_TYPE_NAME";
            this.treeListColumnType.Name = "treeListColumnType";
            this.treeListColumnType.OptionsColumn.AllowEdit = false;
            this.treeListColumnType.OptionsColumn.AllowMove = false;
            this.treeListColumnType.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumnType.OptionsColumn.ReadOnly = true;
            this.treeListColumnType.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumnDataType
            // 
            resources.ApplyResources(this.treeListColumnDataType, "treeListColumnDataType");
            this.treeListColumnDataType.FieldName = "FIELD_SIZE";
            this.treeListColumnDataType.Name = "treeListColumnDataType";
            this.treeListColumnDataType.OptionsColumn.AllowEdit = false;
            this.treeListColumnDataType.OptionsColumn.AllowMove = false;
            this.treeListColumnDataType.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumnDataType.OptionsColumn.FixedWidth = true;
            this.treeListColumnDataType.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumnMANDATORY
            // 
            resources.ApplyResources(this.treeListColumnMANDATORY, "treeListColumnMANDATORY");
            this.treeListColumnMANDATORY.ColumnEdit = this.chkISmndatory;
            this.treeListColumnMANDATORY.FieldName = "IS_MANDATORY";
            this.treeListColumnMANDATORY.Name = "treeListColumnMANDATORY";
            this.treeListColumnMANDATORY.OptionsColumn.AllowMove = false;
            this.treeListColumnMANDATORY.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumnMANDATORY.OptionsColumn.AllowSize = false;
            this.treeListColumnMANDATORY.OptionsColumn.FixedWidth = true;
            this.treeListColumnMANDATORY.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumnLOV
            // 
            resources.ApplyResources(this.treeListColumnLOV, "treeListColumnLOV");
            this.treeListColumnLOV.ColumnEdit = this.rpiCharType;
            this.treeListColumnLOV.FieldName = "LOV_TYPE";
            this.treeListColumnLOV.Name = "treeListColumnLOV";
            this.treeListColumnLOV.OptionsColumn.AllowEdit = false;
            this.treeListColumnLOV.OptionsColumn.AllowMove = false;
            this.treeListColumnLOV.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumnLOV.OptionsColumn.FixedWidth = true;
            this.treeListColumnLOV.OptionsColumn.ReadOnly = true;
            this.treeListColumnLOV.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // rpiCharType
            // 
            resources.ApplyResources(this.rpiCharType, "rpiCharType");
            this.rpiCharType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiCharType.Buttons"))), resources.GetString("rpiCharType.Buttons1"), ((int)(resources.GetObject("rpiCharType.Buttons2"))), ((bool)(resources.GetObject("rpiCharType.Buttons3"))), ((bool)(resources.GetObject("rpiCharType.Buttons4"))), ((bool)(resources.GetObject("rpiCharType.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("rpiCharType.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("rpiCharType.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, resources.GetString("rpiCharType.Buttons8"), resources.GetObject("rpiCharType.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("rpiCharType.Buttons10"))), ((bool)(resources.GetObject("rpiCharType.Buttons11"))))});
            this.rpiCharType.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiCharType.Items"), resources.GetObject("rpiCharType.Items1"), ((int)(resources.GetObject("rpiCharType.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiCharType.Items3"), resources.GetObject("rpiCharType.Items4"), ((int)(resources.GetObject("rpiCharType.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiCharType.Items6"), resources.GetObject("rpiCharType.Items7"), ((int)(resources.GetObject("rpiCharType.Items8"))))});
            this.rpiCharType.Name = "rpiCharType";
            this.rpiCharType.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            // 
            // treeListColumnData_Width
            // 
            resources.ApplyResources(this.treeListColumnData_Width, "treeListColumnData_Width");
            this.treeListColumnData_Width.FieldName = "DATA_WIDTH";
            this.treeListColumnData_Width.Name = "treeListColumnData_Width";
            this.treeListColumnData_Width.OptionsColumn.AllowEdit = false;
            this.treeListColumnData_Width.OptionsColumn.AllowMove = false;
            this.treeListColumnData_Width.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumnData_Width.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumnDECIMAL_WIDTH
            // 
            resources.ApplyResources(this.treeListColumnDECIMAL_WIDTH, "treeListColumnDECIMAL_WIDTH");
            this.treeListColumnDECIMAL_WIDTH.FieldName = "DECIMAL_WIDTH";
            this.treeListColumnDECIMAL_WIDTH.Name = "treeListColumnDECIMAL_WIDTH";
            this.treeListColumnDECIMAL_WIDTH.OptionsColumn.AllowEdit = false;
            this.treeListColumnDECIMAL_WIDTH.OptionsColumn.AllowMove = false;
            this.treeListColumnDECIMAL_WIDTH.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumnDECIMAL_WIDTH.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn4
            // 
            resources.ApplyResources(this.treeListColumn4, "treeListColumn4");
            this.treeListColumn4.FieldName = "ROW_STATUS";
            this.treeListColumn4.Name = "treeListColumn4";
            this.treeListColumn4.OptionsColumn.AllowMove = false;
            // 
            // tlcMultipleSelection
            // 
            resources.ApplyResources(this.tlcMultipleSelection, "tlcMultipleSelection");
            this.tlcMultipleSelection.ColumnEdit = this.rpiMultiSelect;
            this.tlcMultipleSelection.FieldName = "MULTIPLE_LOV";
            this.tlcMultipleSelection.Name = "tlcMultipleSelection";
            this.tlcMultipleSelection.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcMultipleSelection.OptionsColumn.FixedWidth = true;
            // 
            // rpiMultiSelect
            // 
            resources.ApplyResources(this.rpiMultiSelect, "rpiMultiSelect");
            this.rpiMultiSelect.Name = "rpiMultiSelect";
            this.rpiMultiSelect.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.rpiMultiSelect.ValueChecked = 1;
            this.rpiMultiSelect.ValueUnchecked = 0;
            this.rpiMultiSelect.Click += new System.EventHandler(this.rpiMultiSelect_Click);
            // 
            // tlcInheritOnRevision
            // 
            resources.ApplyResources(this.tlcInheritOnRevision, "tlcInheritOnRevision");
            this.tlcInheritOnRevision.ColumnEdit = this.rpiInheritOnRevision;
            this.tlcInheritOnRevision.FieldName = "INHERIT_ON_REVISE";
            this.tlcInheritOnRevision.Name = "tlcInheritOnRevision";
            this.tlcInheritOnRevision.OptionsColumn.AllowMove = false;
            this.tlcInheritOnRevision.OptionsColumn.AllowSize = false;
            this.tlcInheritOnRevision.OptionsColumn.FixedWidth = true;
            this.tlcInheritOnRevision.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // rpiInheritOnRevision
            // 
            resources.ApplyResources(this.rpiInheritOnRevision, "rpiInheritOnRevision");
            this.rpiInheritOnRevision.Name = "rpiInheritOnRevision";
            this.rpiInheritOnRevision.ValueChecked = 1;
            this.rpiInheritOnRevision.ValueUnchecked = 0;
            this.rpiInheritOnRevision.Click += new System.EventHandler(this.rpiInheritOnRevision_Click);
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // bcancel
            // 
            resources.ApplyResources(this.bcancel, "bcancel");
            this.bcancel.Name = "bcancel";
            this.bcancel.UseVisualStyleBackColor = true;
            this.bcancel.Click += new System.EventHandler(this.bcancel_Click);
            // 
            // bok
            // 
            resources.ApplyResources(this.bok, "bok");
            this.bok.Name = "bok";
            this.bok.UseVisualStyleBackColor = true;
            this.bok.Click += new System.EventHandler(this.bok_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.xtlChDetails);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // frmClassCharacterlink
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.bok);
            this.Controls.Add(this.bcancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmClassCharacterlink";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmClassCharacterlink_Load);
            ((System.ComponentModel.ISupportInitialize)(this.chlSelect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkISmndatory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsLov)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlChDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCharType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiMultiSelect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiInheritOnRevision)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraTreeList.TreeList xtlChDetails;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn3;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcChId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnCaption;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnDataType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnMANDATORY;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnLOV;
        private System.Windows.Forms.Button bcancel;
        private System.Windows.Forms.Button bok;
        private System.Windows.Forms.Button button1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit chlSelect;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit chkISmndatory;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit chkIsLov;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnData_Width;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnDECIMAL_WIDTH;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn4;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcMultipleSelection;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiMultiSelect;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcInheritOnRevision;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiInheritOnRevision;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpiCharType;
    }
}
