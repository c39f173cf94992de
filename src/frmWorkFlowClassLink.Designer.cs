namespace CustomProperties
{
	partial class frmWorkFlowClassLink
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton tsbRemove;
		private System.Windows.Forms.ToolStripButton tsbClose;
		private System.Windows.Forms.Panel panel1;
		private DevExpress.XtraGrid.GridControl grdWfClassLink;
		private DevExpress.XtraGrid.Views.Grid.GridView gcvWFclassLink;
		private DevExpress.XtraGrid.Columns.GridColumn gcClass;
		private DevExpress.XtraGrid.Columns.GridColumn gcChar;
		private DevExpress.XtraGrid.Columns.GridColumn gcWorkFlow;
		private DevExpress.XtraGrid.Columns.GridColumn gcStage;
		private DevExpress.XtraGrid.Columns.GridColumn gcMandatory;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiCmboClass;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiCboChar;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiCboStage;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiChkMandatory;
		private DevExpress.XtraGrid.Columns.GridColumn gcWorfflow_Team_Id;
		private DevExpress.XtraGrid.Columns.GridColumn gcStageId;
		private DevExpress.XtraGrid.Columns.GridColumn gcClassId;
		private DevExpress.XtraGrid.Columns.GridColumn gcCharId;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit ribWF;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private DevExpress.XtraGrid.Columns.GridColumn gcError;
		private DevExpress.XtraGrid.Columns.GridColumn gcWFid;
		private DevExpress.XtraGrid.Columns.GridColumn gcWFdesign;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit rbiWFDesign;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel panel2;
		private DevExpress.XtraGrid.Columns.GridColumn gcLinkId;
		private DevExpress.XtraGrid.Columns.GridColumn gcDestStage;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiCboDestStage;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWorkFlowClassLink));
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.tsbRemove = new System.Windows.Forms.ToolStripButton();
			this.tsbClose = new System.Windows.Forms.ToolStripButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.grdWfClassLink = new DevExpress.XtraGrid.GridControl();
			this.gcvWFclassLink = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gcClass = new DevExpress.XtraGrid.Columns.GridColumn();
			this.rpiCmboClass = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.gcChar = new DevExpress.XtraGrid.Columns.GridColumn();
			this.rpiCboChar = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.gcWorkFlow = new DevExpress.XtraGrid.Columns.GridColumn();
			this.ribWF = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.gcStage = new DevExpress.XtraGrid.Columns.GridColumn();
			this.rpiCboStage = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.gcDestStage = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcMandatory = new DevExpress.XtraGrid.Columns.GridColumn();
			this.rpiChkMandatory = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.gcWorfflow_Team_Id = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcStageId = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcClassId = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcCharId = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcError = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcWFid = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcWFdesign = new DevExpress.XtraGrid.Columns.GridColumn();
			this.rbiWFDesign = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.gcLinkId = new DevExpress.XtraGrid.Columns.GridColumn();
			this.rpiCboDestStage = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.toolStrip1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdWfClassLink)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gcvWFclassLink)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rpiCmboClass)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rpiCboChar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ribWF)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rpiCboStage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rpiChkMandatory)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbiWFDesign)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rpiCboDestStage)).BeginInit();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tsbRemove,
			this.tsbClose});
			resources.ApplyResources(this.toolStrip1, "toolStrip1");
			this.toolStrip1.Name = "toolStrip1";
			// 
			// tsbRemove
			// 
			resources.ApplyResources(this.tsbRemove, "tsbRemove");
			this.tsbRemove.Name = "tsbRemove";
			this.tsbRemove.Click += new System.EventHandler(this.tsbRemove_Click);
			// 
			// tsbClose
			// 
			resources.ApplyResources(this.tsbClose, "tsbClose");
			this.tsbClose.Name = "tsbClose";
			this.tsbClose.Click += new System.EventHandler(this.tsbClose_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.panel3);
			this.panel1.Controls.Add(this.panel2);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.grdWfClassLink);
			resources.ApplyResources(this.panel3, "panel3");
			this.panel3.Name = "panel3";
			// 
			// grdWfClassLink
			// 
			resources.ApplyResources(this.grdWfClassLink, "grdWfClassLink");
			this.grdWfClassLink.MainView = this.gcvWFclassLink;
			this.grdWfClassLink.Name = "grdWfClassLink";
			this.grdWfClassLink.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.rpiCmboClass,
			this.rpiCboChar,
			this.rpiCboStage,
			this.rpiChkMandatory,
			this.ribWF,
			this.rbiWFDesign,
			this.rpiCboDestStage});
			this.grdWfClassLink.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gcvWFclassLink});
			// 
			// gcvWFclassLink
			// 
			this.gcvWFclassLink.ActiveFilterEnabled = false;
			this.gcvWFclassLink.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.gcClass,
			this.gcChar,
			this.gcWorkFlow,
			this.gcStage,
			this.gcDestStage,
			this.gcMandatory,
			this.gcWorfflow_Team_Id,
			this.gcStageId,
			this.gcClassId,
			this.gcCharId,
			this.gcError,
			this.gcWFid,
			this.gcWFdesign,
			this.gcLinkId});
			this.gcvWFclassLink.GridControl = this.grdWfClassLink;
			this.gcvWFclassLink.Name = "gcvWFclassLink";
			resources.ApplyResources(this.gcvWFclassLink, "gcvWFclassLink");
			this.gcvWFclassLink.OptionsCustomization.AllowFilter = false;
			this.gcvWFclassLink.OptionsMenu.EnableColumnMenu = false;
			this.gcvWFclassLink.OptionsMenu.EnableFooterMenu = false;
			this.gcvWFclassLink.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.gcvWFclassLink.OptionsSelection.EnableAppearanceHideSelection = false;
			this.gcvWFclassLink.OptionsSelection.MultiSelect = true;
			this.gcvWFclassLink.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Top;
			this.gcvWFclassLink.OptionsView.ShowAutoFilterRow = true;
			this.gcvWFclassLink.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
			this.gcvWFclassLink.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.gcvWFclassLink_InitNewRow);
			this.gcvWFclassLink.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gcvWFclassLink_FocusedRowChanged);
			this.gcvWFclassLink.InvalidValueException += new DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler(this.gcvWFclassLink_InvalidValueException);
			// 
			// gcClass
			// 
			resources.ApplyResources(this.gcClass, "gcClass");
			this.gcClass.ColumnEdit = this.rpiCmboClass;
			this.gcClass.FieldName = "CLASS_NAME";
			this.gcClass.Name = "gcClass";
			this.gcClass.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
			this.gcClass.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			// 
			// rpiCmboClass
			// 
			resources.ApplyResources(this.rpiCmboClass, "rpiCmboClass");
			this.rpiCmboClass.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiCmboClass.Buttons"))))});
			this.rpiCmboClass.Name = "rpiCmboClass";
			this.rpiCmboClass.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			this.rpiCmboClass.SelectedIndexChanged += new System.EventHandler(this.rpiCmboClass_SelectedIndexChanged);
			this.rpiCmboClass.Click += new System.EventHandler(this.rpiCmboClass_Click);
			// 
			// gcChar
			// 
			resources.ApplyResources(this.gcChar, "gcChar");
			this.gcChar.ColumnEdit = this.rpiCboChar;
			this.gcChar.FieldName = "CHAR_NAME";
			this.gcChar.Name = "gcChar";
			this.gcChar.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			// 
			// rpiCboChar
			// 
			resources.ApplyResources(this.rpiCboChar, "rpiCboChar");
			this.rpiCboChar.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiCboChar.Buttons"))))});
			this.rpiCboChar.Name = "rpiCboChar";
			this.rpiCboChar.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			this.rpiCboChar.SelectedIndexChanged += new System.EventHandler(this.rpiCboChar_SelectedIndexChanged);
			this.rpiCboChar.Click += new System.EventHandler(this.rpiCboChar_Click);
			// 
			// gcWorkFlow
			// 
			resources.ApplyResources(this.gcWorkFlow, "gcWorkFlow");
			this.gcWorkFlow.ColumnEdit = this.ribWF;
			this.gcWorkFlow.FieldName = "WF_TEAM_NAME";
			this.gcWorkFlow.Name = "gcWorkFlow";
			this.gcWorkFlow.OptionsColumn.AllowIncrementalSearch = false;
			this.gcWorkFlow.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			// 
			// ribWF
			// 
			resources.ApplyResources(this.ribWF, "ribWF");
			this.ribWF.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ribWF.Buttons"))), resources.GetString("ribWF.Buttons1"), ((int)(resources.GetObject("ribWF.Buttons2"))), ((bool)(resources.GetObject("ribWF.Buttons3"))), ((bool)(resources.GetObject("ribWF.Buttons4"))), ((bool)(resources.GetObject("ribWF.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("ribWF.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("ribWF.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, resources.GetString("ribWF.Buttons8"), resources.GetObject("ribWF.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("ribWF.Buttons10"))), ((bool)(resources.GetObject("ribWF.Buttons11")))),
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ribWF.Buttons12"))), resources.GetString("ribWF.Buttons13"), ((int)(resources.GetObject("ribWF.Buttons14"))), ((bool)(resources.GetObject("ribWF.Buttons15"))), ((bool)(resources.GetObject("ribWF.Buttons16"))), ((bool)(resources.GetObject("ribWF.Buttons17"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("ribWF.Buttons18"))), ((System.Drawing.Image)(resources.GetObject("ribWF.Buttons19"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject2, resources.GetString("ribWF.Buttons20"), resources.GetObject("ribWF.Buttons21"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("ribWF.Buttons22"))), ((bool)(resources.GetObject("ribWF.Buttons23"))))});
			this.ribWF.Name = "ribWF";
			this.ribWF.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			this.ribWF.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.ribWF_ButtonClick);
			this.ribWF.EditValueChanged += new System.EventHandler(this.ribWF_EditValueChanged);
			this.ribWF.Click += new System.EventHandler(this.ribWF_Click);
			// 
			// gcStage
			// 
			resources.ApplyResources(this.gcStage, "gcStage");
			this.gcStage.ColumnEdit = this.rpiCboStage;
			this.gcStage.FieldName = "STAGE_NAME";
			this.gcStage.Name = "gcStage";
			this.gcStage.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			// 
			// rpiCboStage
			// 
			resources.ApplyResources(this.rpiCboStage, "rpiCboStage");
			this.rpiCboStage.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiCboStage.Buttons"))))});
			this.rpiCboStage.Name = "rpiCboStage";
			this.rpiCboStage.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			this.rpiCboStage.SelectedIndexChanged += new System.EventHandler(this.rpiCboStage_SelectedIndexChanged);
			this.rpiCboStage.Click += new System.EventHandler(this.rpiCboStage_Click);
			// 
			// gcDestStage
			// 
			resources.ApplyResources(this.gcDestStage, "gcDestStage");
			this.gcDestStage.ColumnEdit = this.rpiCboDestStage;
			this.gcDestStage.FieldName = "DEST_STAGE_NAME";
			this.gcDestStage.Name = "gcDestStage";
			// 
			// gcMandatory
			// 
			resources.ApplyResources(this.gcMandatory, "gcMandatory");
			this.gcMandatory.ColumnEdit = this.rpiChkMandatory;
			this.gcMandatory.FieldName = "IS_MANDATORY";
			this.gcMandatory.Name = "gcMandatory";
			this.gcMandatory.OptionsColumn.AllowMove = false;
			this.gcMandatory.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			// 
			// rpiChkMandatory
			// 
			resources.ApplyResources(this.rpiChkMandatory, "rpiChkMandatory");
			this.rpiChkMandatory.Name = "rpiChkMandatory";
			this.rpiChkMandatory.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Grayed;
			this.rpiChkMandatory.ValueChecked = ((short)(1));
			this.rpiChkMandatory.ValueUnchecked = ((short)(0));
			this.rpiChkMandatory.CheckedChanged += new System.EventHandler(this.rpiChkMandatory_CheckedChanged);
			// 
			// gcWorfflow_Team_Id
			// 
			resources.ApplyResources(this.gcWorfflow_Team_Id, "gcWorfflow_Team_Id");
			this.gcWorfflow_Team_Id.FieldName = "WF_TEAM_ID";
			this.gcWorfflow_Team_Id.Name = "gcWorfflow_Team_Id";
			this.gcWorfflow_Team_Id.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.gcWorfflow_Team_Id.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gcStageId
			// 
			resources.ApplyResources(this.gcStageId, "gcStageId");
			this.gcStageId.FieldName = "STAGE_ID";
			this.gcStageId.Name = "gcStageId";
			this.gcStageId.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.gcStageId.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gcClassId
			// 
			resources.ApplyResources(this.gcClassId, "gcClassId");
			this.gcClassId.FieldName = "CLASS_ID";
			this.gcClassId.Name = "gcClassId";
			this.gcClassId.OptionsColumn.AllowIncrementalSearch = false;
			this.gcClassId.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gcCharId
			// 
			resources.ApplyResources(this.gcCharId, "gcCharId");
			this.gcCharId.FieldName = "CHAR_ID";
			this.gcCharId.Name = "gcCharId";
			this.gcCharId.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.gcCharId.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gcError
			// 
			resources.ApplyResources(this.gcError, "gcError");
			this.gcError.FieldName = "ERRORS";
			this.gcError.MinWidth = 60;
			this.gcError.Name = "gcError";
			this.gcError.OptionsColumn.AllowEdit = false;
			this.gcError.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.gcError.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gcWFid
			// 
			resources.ApplyResources(this.gcWFid, "gcWFid");
			this.gcWFid.FieldName = "WF_ID";
			this.gcWFid.Name = "gcWFid";
			this.gcWFid.OptionsColumn.AllowEdit = false;
			this.gcWFid.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.gcWFid.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gcWFdesign
			// 
			resources.ApplyResources(this.gcWFdesign, "gcWFdesign");
			this.gcWFdesign.ColumnEdit = this.rbiWFDesign;
			this.gcWFdesign.FieldName = "DESIGN_NAME";
			this.gcWFdesign.MinWidth = 75;
			this.gcWFdesign.Name = "gcWFdesign";
			this.gcWFdesign.OptionsColumn.AllowIncrementalSearch = false;
			this.gcWFdesign.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			// 
			// rbiWFDesign
			// 
			resources.ApplyResources(this.rbiWFDesign, "rbiWFDesign");
			this.rbiWFDesign.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rbiWFDesign.Buttons"))), resources.GetString("rbiWFDesign.Buttons1"), ((int)(resources.GetObject("rbiWFDesign.Buttons2"))), ((bool)(resources.GetObject("rbiWFDesign.Buttons3"))), ((bool)(resources.GetObject("rbiWFDesign.Buttons4"))), ((bool)(resources.GetObject("rbiWFDesign.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("rbiWFDesign.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("rbiWFDesign.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject3, resources.GetString("rbiWFDesign.Buttons8"), resources.GetObject("rbiWFDesign.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("rbiWFDesign.Buttons10"))), ((bool)(resources.GetObject("rbiWFDesign.Buttons11")))),
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rbiWFDesign.Buttons12"))), resources.GetString("rbiWFDesign.Buttons13"), ((int)(resources.GetObject("rbiWFDesign.Buttons14"))), ((bool)(resources.GetObject("rbiWFDesign.Buttons15"))), ((bool)(resources.GetObject("rbiWFDesign.Buttons16"))), ((bool)(resources.GetObject("rbiWFDesign.Buttons17"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("rbiWFDesign.Buttons18"))), ((System.Drawing.Image)(resources.GetObject("rbiWFDesign.Buttons19"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject4, resources.GetString("rbiWFDesign.Buttons20"), resources.GetObject("rbiWFDesign.Buttons21"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("rbiWFDesign.Buttons22"))), ((bool)(resources.GetObject("rbiWFDesign.Buttons23"))))});
			this.rbiWFDesign.Name = "rbiWFDesign";
			this.rbiWFDesign.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			this.rbiWFDesign.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rbiWFDesign_ButtonClick);
			this.rbiWFDesign.EditValueChanged += new System.EventHandler(this.rbiWFDesign_EditValueChanged);
			this.rbiWFDesign.Click += new System.EventHandler(this.rbiWFDesign_Click);
			// 
			// gcLinkId
			// 
			resources.ApplyResources(this.gcLinkId, "gcLinkId");
			this.gcLinkId.FieldName = "O_C_LINK_ID";
			this.gcLinkId.Name = "gcLinkId";
			this.gcLinkId.OptionsColumn.AllowEdit = false;
			this.gcLinkId.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.gcLinkId.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// rpiCboDestStage
			// 
			resources.ApplyResources(this.rpiCboDestStage, "rpiCboDestStage");
			this.rpiCboDestStage.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiCboDestStage.Buttons"))))});
			this.rpiCboDestStage.Name = "rpiCboDestStage";
			this.rpiCboDestStage.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			this.rpiCboDestStage.SelectedIndexChanged += new System.EventHandler(this.rpiCboDestStage_SelectedIndexChanged);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.btnOK);
			this.panel2.Controls.Add(this.btnCancel);
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// frmWorkFlowClassLink
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.toolStrip1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmWorkFlowClassLink";
			this.Load += new System.EventHandler(this.frmWorkFlowClassLink_Load);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdWfClassLink)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gcvWFclassLink)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rpiCmboClass)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rpiCboChar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ribWF)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rpiCboStage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rpiChkMandatory)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbiWFDesign)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rpiCboDestStage)).EndInit();
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
