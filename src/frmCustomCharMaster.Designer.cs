namespace CustomProperties
{
    partial class frmCustomCharMaster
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCustomCharMaster));
            this.button1 = new System.Windows.Forms.Button();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.tsLookForDataType = new System.Windows.Forms.ToolStripComboBox();
            this.tsLookFor = new System.Windows.Forms.ToolStripComboBox();
            this.tsSearchcryteria = new System.Windows.Forms.ToolStripComboBox();
            this.tsbtnSearch = new System.Windows.Forms.ToolStripButton();
            this.tsbClear = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tbsViewLOV = new System.Windows.Forms.ToolStripButton();
            this.tsbRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tbsNew = new System.Windows.Forms.ToolStripButton();
            this.tsbEdit = new System.Windows.Forms.ToolStripButton();
            this.tsbRemove = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbClose = new System.Windows.Forms.ToolStripButton();
            this.tsbHelp = new System.Windows.Forms.ToolStripButton();
            this.tsbView = new System.Windows.Forms.ToolStripButton();
            this.grdChar = new DevExpress.XtraGrid.GridControl();
            this.gvChar = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcCLASS_NAME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCHAR_NAME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcFIELD_TYPE_NAME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiDataType = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gcMandatory = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiChk = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gcLOV_TYPE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiCharType = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gcDEFAULT_VALUE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcFIELD_NAME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDATA_WIDTH = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDECIMAL_SIZE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCHAR_ID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCLASS_ID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcFIELD_SIZE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTABLE_ID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdChar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvChar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDataType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiChk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCharType)).BeginInit();
            this.SuspendLayout();
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.tsLookForDataType,
            this.tsLookFor,
            this.tsSearchcryteria,
            this.tsbtnSearch,
            this.tsbClear,
            this.toolStripSeparator4,
            this.tbsViewLOV,
            this.tsbRefresh,
            this.toolStripSeparator3,
            this.tbsNew,
            this.tsbEdit,
            this.tsbRemove,
            this.toolStripSeparator2,
            this.tsbClose,
            this.tsbHelp,
            this.tsbView});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
            // 
            // tsLookForDataType
            // 
            this.tsLookForDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsLookForDataType.DropDownWidth = 120;
            this.tsLookForDataType.Items.AddRange(new object[] {
            resources.GetString("tsLookForDataType.Items"),
            resources.GetString("tsLookForDataType.Items1"),
            resources.GetString("tsLookForDataType.Items2")});
            this.tsLookForDataType.Name = "tsLookForDataType";
            resources.ApplyResources(this.tsLookForDataType, "tsLookForDataType");
            this.tsLookForDataType.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Search_KeyUp);
            // 
            // tsLookFor
            // 
            this.tsLookFor.Name = "tsLookFor";
            resources.ApplyResources(this.tsLookFor, "tsLookFor");
            this.tsLookFor.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Search_KeyUp);
            this.tsLookFor.Click += new System.EventHandler(this.tsLookFor_Click);
            // 
            // tsSearchcryteria
            // 
            this.tsSearchcryteria.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsSearchcryteria.Name = "tsSearchcryteria";
            resources.ApplyResources(this.tsSearchcryteria, "tsSearchcryteria");
            this.tsSearchcryteria.SelectedIndexChanged += new System.EventHandler(this.tsSearchcryteria_SelectedIndexChanged);
            this.tsSearchcryteria.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Search_KeyUp);
            // 
            // tsbtnSearch
            // 
            resources.ApplyResources(this.tsbtnSearch, "tsbtnSearch");
            this.tsbtnSearch.Name = "tsbtnSearch";
            this.tsbtnSearch.Click += new System.EventHandler(this.tsbtnSearch_Click);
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
            // tbsViewLOV
            // 
            resources.ApplyResources(this.tbsViewLOV, "tbsViewLOV");
            this.tbsViewLOV.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.tbsViewLOV.Name = "tbsViewLOV";
            this.tbsViewLOV.Click += new System.EventHandler(this.tbsViewLOV_Click);
            // 
            // tsbRefresh
            // 
            resources.ApplyResources(this.tsbRefresh, "tsbRefresh");
            this.tsbRefresh.Name = "tsbRefresh";
            this.tsbRefresh.Click += new System.EventHandler(this.tsbRefresh_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // tbsNew
            // 
            resources.ApplyResources(this.tbsNew, "tbsNew");
            this.tbsNew.Name = "tbsNew";
            this.tbsNew.Click += new System.EventHandler(this.tbsNew_Click);
            // 
            // tsbEdit
            // 
            resources.ApplyResources(this.tsbEdit, "tsbEdit");
            this.tsbEdit.Name = "tsbEdit";
            this.tsbEdit.Click += new System.EventHandler(this.tsbEdit_Click);
            // 
            // tsbRemove
            // 
            resources.ApplyResources(this.tsbRemove, "tsbRemove");
            this.tsbRemove.Name = "tsbRemove";
            this.tsbRemove.Click += new System.EventHandler(this.tsbRemove_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // tsbClose
            // 
            resources.ApplyResources(this.tsbClose, "tsbClose");
            this.tsbClose.Name = "tsbClose";
            this.tsbClose.Click += new System.EventHandler(this.tsbClose_Click);
            // 
            // tsbHelp
            // 
            resources.ApplyResources(this.tsbHelp, "tsbHelp");
            this.tsbHelp.Name = "tsbHelp";
            this.tsbHelp.Click += new System.EventHandler(this.tsbHelp_Click);
            // 
            // tsbView
            // 
            resources.ApplyResources(this.tsbView, "tsbView");
            this.tsbView.Name = "tsbView";
            this.tsbView.Click += new System.EventHandler(this.tsbView_Click);
            // 
            // grdChar
            // 
            resources.ApplyResources(this.grdChar, "grdChar");
            this.grdChar.MainView = this.gvChar;
            this.grdChar.Name = "grdChar";
            this.grdChar.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiChk,
            this.rpiCharType,
            this.rpiDataType});
            this.grdChar.Click += new System.EventHandler(this.grdChar_Click);
            this.grdChar.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvChar});
            // 
            // gvChar
            // 
            this.gvChar.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcCLASS_NAME,
            this.gcCHAR_NAME,
            this.gcFIELD_TYPE_NAME,
            this.gcMandatory,
            this.gcLOV_TYPE,
            this.gcDEFAULT_VALUE,
            this.gcFIELD_NAME,
            this.gcDATA_WIDTH,
            this.gcDECIMAL_SIZE,
            this.gcCHAR_ID,
            this.gcCLASS_ID,
            this.gcFIELD_SIZE,
            this.gcTABLE_ID});
            this.gvChar.GridControl = this.grdChar;
            this.gvChar.Name = "gvChar";
            this.gvChar.OptionsView.ShowGroupPanel = false;
            this.gvChar.DoubleClick += new System.EventHandler(this.gvChar_DoubleClick);
            // 
            // gcCLASS_NAME
            // 
            resources.ApplyResources(this.gcCLASS_NAME, "gcCLASS_NAME");
            this.gcCLASS_NAME.FieldName = "CLASS_NAME";
            this.gcCLASS_NAME.Name = "gcCLASS_NAME";
            this.gcCLASS_NAME.OptionsColumn.AllowEdit = false;
            // 
            // gcCHAR_NAME
            // 
            resources.ApplyResources(this.gcCHAR_NAME, "gcCHAR_NAME");
            this.gcCHAR_NAME.FieldName = "CHAR_NAME";
            this.gcCHAR_NAME.Name = "gcCHAR_NAME";
            this.gcCHAR_NAME.OptionsColumn.AllowEdit = false;
            // 
            // gcFIELD_TYPE_NAME
            // 
            resources.ApplyResources(this.gcFIELD_TYPE_NAME, "gcFIELD_TYPE_NAME");
            this.gcFIELD_TYPE_NAME.ColumnEdit = this.rpiDataType;
            this.gcFIELD_TYPE_NAME.FieldName = "FIELD_TYPE_NAME";
            this.gcFIELD_TYPE_NAME.Name = "gcFIELD_TYPE_NAME";
            this.gcFIELD_TYPE_NAME.OptionsColumn.AllowEdit = false;
            // 
            // rpiDataType
            // 
            resources.ApplyResources(this.rpiDataType, "rpiDataType");
            this.rpiDataType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiDataType.Buttons"))))});
            this.rpiDataType.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiDataType.Items"), resources.GetObject("rpiDataType.Items1"), ((int)(resources.GetObject("rpiDataType.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiDataType.Items3"), resources.GetObject("rpiDataType.Items4"), ((int)(resources.GetObject("rpiDataType.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiDataType.Items6"), resources.GetObject("rpiDataType.Items7"), ((int)(resources.GetObject("rpiDataType.Items8")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiDataType.Items9"), resources.GetObject("rpiDataType.Items10"), ((int)(resources.GetObject("rpiDataType.Items11"))))});
            this.rpiDataType.Name = "rpiDataType";
            // 
            // gcMandatory
            // 
            resources.ApplyResources(this.gcMandatory, "gcMandatory");
            this.gcMandatory.ColumnEdit = this.rpiChk;
            this.gcMandatory.FieldName = "IS_MANDATORY";
            this.gcMandatory.Name = "gcMandatory";
            this.gcMandatory.OptionsColumn.AllowEdit = false;
            // 
            // rpiChk
            // 
            resources.ApplyResources(this.rpiChk, "rpiChk");
            this.rpiChk.Name = "rpiChk";
            this.rpiChk.ValueChecked = 1;
            this.rpiChk.ValueUnchecked = 0;
            // 
            // gcLOV_TYPE
            // 
            resources.ApplyResources(this.gcLOV_TYPE, "gcLOV_TYPE");
            this.gcLOV_TYPE.ColumnEdit = this.rpiCharType;
            this.gcLOV_TYPE.FieldName = "LOV_TYPE";
            this.gcLOV_TYPE.Name = "gcLOV_TYPE";
            this.gcLOV_TYPE.OptionsColumn.AllowEdit = false;
            // 
            // rpiCharType
            // 
            resources.ApplyResources(this.rpiCharType, "rpiCharType");
            this.rpiCharType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiCharType.Buttons"))))});
            this.rpiCharType.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiCharType.Items"), resources.GetObject("rpiCharType.Items1"), ((int)(resources.GetObject("rpiCharType.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiCharType.Items3"), resources.GetObject("rpiCharType.Items4"), ((int)(resources.GetObject("rpiCharType.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiCharType.Items6"), resources.GetObject("rpiCharType.Items7"), ((int)(resources.GetObject("rpiCharType.Items8"))))});
            this.rpiCharType.Name = "rpiCharType";
            // 
            // gcDEFAULT_VALUE
            // 
            resources.ApplyResources(this.gcDEFAULT_VALUE, "gcDEFAULT_VALUE");
            this.gcDEFAULT_VALUE.FieldName = "DEFAULT_VALUE";
            this.gcDEFAULT_VALUE.Name = "gcDEFAULT_VALUE";
            this.gcDEFAULT_VALUE.OptionsColumn.AllowEdit = false;
            // 
            // gcFIELD_NAME
            // 
            resources.ApplyResources(this.gcFIELD_NAME, "gcFIELD_NAME");
            this.gcFIELD_NAME.FieldName = "FIELD_NAME";
            this.gcFIELD_NAME.Name = "gcFIELD_NAME";
            this.gcFIELD_NAME.OptionsColumn.AllowEdit = false;
            this.gcFIELD_NAME.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcDATA_WIDTH
            // 
            resources.ApplyResources(this.gcDATA_WIDTH, "gcDATA_WIDTH");
            this.gcDATA_WIDTH.FieldName = "DATA_WIDTH";
            this.gcDATA_WIDTH.Name = "gcDATA_WIDTH";
            this.gcDATA_WIDTH.OptionsColumn.AllowEdit = false;
            this.gcDATA_WIDTH.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcDECIMAL_SIZE
            // 
            resources.ApplyResources(this.gcDECIMAL_SIZE, "gcDECIMAL_SIZE");
            this.gcDECIMAL_SIZE.FieldName = "DECIMAL_SIZE";
            this.gcDECIMAL_SIZE.Name = "gcDECIMAL_SIZE";
            this.gcDECIMAL_SIZE.OptionsColumn.AllowEdit = false;
            this.gcDECIMAL_SIZE.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcCHAR_ID
            // 
            resources.ApplyResources(this.gcCHAR_ID, "gcCHAR_ID");
            this.gcCHAR_ID.FieldName = "CHAR_ID";
            this.gcCHAR_ID.Name = "gcCHAR_ID";
            this.gcCHAR_ID.OptionsColumn.AllowEdit = false;
            this.gcCHAR_ID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcCLASS_ID
            // 
            resources.ApplyResources(this.gcCLASS_ID, "gcCLASS_ID");
            this.gcCLASS_ID.FieldName = "CLASS_ID";
            this.gcCLASS_ID.Name = "gcCLASS_ID";
            this.gcCLASS_ID.OptionsColumn.AllowEdit = false;
            this.gcCLASS_ID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcFIELD_SIZE
            // 
            resources.ApplyResources(this.gcFIELD_SIZE, "gcFIELD_SIZE");
            this.gcFIELD_SIZE.FieldName = "FIELD_SIZE";
            this.gcFIELD_SIZE.Name = "gcFIELD_SIZE";
            this.gcFIELD_SIZE.OptionsColumn.AllowEdit = false;
            this.gcFIELD_SIZE.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcTABLE_ID
            // 
            resources.ApplyResources(this.gcTABLE_ID, "gcTABLE_ID");
            this.gcTABLE_ID.FieldName = "TABLE_ID";
            this.gcTABLE_ID.Name = "gcTABLE_ID";
            this.gcTABLE_ID.OptionsColumn.AllowEdit = false;
            this.gcTABLE_ID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // frmCustomCharMaster
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grdChar);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "frmCustomCharMaster";
            this.Activated += new System.EventHandler(this.frmCustomCharMaster_Activated);
            this.Load += new System.EventHandler(this.frmCustomCharMaster_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmCustomCharMaster_Paint);
            this.Enter += new System.EventHandler(this.frmCustomCharMaster_Enter);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdChar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvChar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDataType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiChk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCharType)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton tbsNew;
        private System.Windows.Forms.ToolStripButton tsbEdit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tsbRemove;
        private System.Windows.Forms.ToolStripButton tsbClear;
        private System.Windows.Forms.ToolStripButton tsbClose;
        private System.Windows.Forms.ToolStripComboBox tsSearchcryteria;
        private System.Windows.Forms.ToolStripComboBox tsLookFor;
        private System.Windows.Forms.ToolStripButton tsbtnSearch;
        private System.Windows.Forms.ToolStripButton tbsViewLOV;
        private System.Windows.Forms.ToolStripComboBox tsLookForDataType;
        private System.Windows.Forms.ToolStripButton tsbHelp;
        private DevExpress.XtraGrid.GridControl grdChar;
        private DevExpress.XtraGrid.Views.Grid.GridView gvChar;
        private DevExpress.XtraGrid.Columns.GridColumn gcCLASS_NAME;
        private DevExpress.XtraGrid.Columns.GridColumn gcCHAR_NAME;
        private DevExpress.XtraGrid.Columns.GridColumn gcFIELD_TYPE_NAME;
        private DevExpress.XtraGrid.Columns.GridColumn gcMandatory;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiChk;
        private DevExpress.XtraGrid.Columns.GridColumn gcLOV_TYPE;
        private DevExpress.XtraGrid.Columns.GridColumn gcDEFAULT_VALUE;
        private DevExpress.XtraGrid.Columns.GridColumn gcFIELD_NAME;
        private DevExpress.XtraGrid.Columns.GridColumn gcDATA_WIDTH;
        private DevExpress.XtraGrid.Columns.GridColumn gcDECIMAL_SIZE;
        private DevExpress.XtraGrid.Columns.GridColumn gcCHAR_ID;
        private DevExpress.XtraGrid.Columns.GridColumn gcCLASS_ID;
        private DevExpress.XtraGrid.Columns.GridColumn gcFIELD_SIZE;
        private DevExpress.XtraGrid.Columns.GridColumn gcTABLE_ID;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton tsbRefresh;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpiCharType;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpiDataType;
        private System.Windows.Forms.ToolStripButton tsbView;
    }
}
