/*
 * Shows a dialog that lists the predefined values (LOV rows) of one characteristic, optionally
 * limited to one class, one order and one personal folder, lets the user tick one or several of
 * them and hands the choice back through public fields. Callers set the public flags, iOrderID,
 * bDontAllowMultySelect and sLOVvalues before the form loads, because the Load handler passes them
 * to LoadLov. LoadLov queries the database through oTools, fills the shared oDs, decides single or
 * multi-select, pre-ticks rows and binds the grid. The check-box, select-all and double-click
 * handlers edit the SELECTED column of oDs and refuse duplicate values. SelectLOV then copies the
 * chosen rows into coDs and builds sLOVvalues and sLOVIDs for the caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Nucleus_GateWay;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Reflection;
using Shared;
using ToolsUI;
using System.Linq;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;

namespace CustomProperties
{
    /// <summary>
    /// Every query in LoadLov returns the same column set (LOV_ID, CLASS_ID, CHAR_ID, DATA_TYPE,
    /// FIELD_SIZE, DECIMAL_SIZE, LOV_VALUE, LOV_DESCRIPTION, LOV_DISPLAY, SELECTED, LOGIC,
    /// CLASS_NAME), and SelectLOV and the grid handlers index those columns by name, so a changed
    /// query must keep them.
    /// </summary>
    public class frmSearchLOV : System.Windows.Forms.Form
    {
        #region Private Attributes

        /// <summary>
        /// Tools object shared with the caller by reference; it runs every query, supplies the
        /// application name for message boxes and writes the error log.
        /// </summary>
        private Shared.Tools oTools;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.GroupBox gbSearchLogic;
        private System.Windows.Forms.RadioButton rdbAnd;
        private System.Windows.Forms.RadioButton rdbOr;
        private System.Windows.Forms.Label label1;
        private string sLovValue = string.Empty;
        private System.Windows.Forms.ToolStripButton tslSelect;
        private System.Windows.Forms.ToolStripButton tslClear;
        private System.Windows.Forms.ToolStripButton tslClose;
        DevExpress.XtraGrid.GridControl gcLOVSelect;
        private DevExpress.XtraGrid.Views.Grid.GridView gvLOVSelect;
        private DevExpress.XtraGrid.Columns.GridColumn gcCheckBox;
        private DevExpress.XtraGrid.Columns.GridColumn gcLOVValue;
        private DevExpress.XtraGrid.Columns.GridColumn gcLOVDescription;
        private CheckBox chkSelectAll;
        private ToolStripButton tbsNew;
        /// <summary>
        /// When true, LoadLov's first query returns a constant MULTIPLE_LOV of 1 instead of reading
        /// the flag from the class-characteristic link.
        /// </summary>
        private bool isPersonalFolderLOV = false;
        /// <summary>
        /// -1 means no folder; a positive id makes LoadLov look up the folder's type and, when that
        /// type equals iObjectType, use the folder-aware value query.
        /// </summary>
        private int iFolder_ID = -1;
        /// <summary>
        /// Output of SelectLOV: a copy of oDs's schema holding only the chosen rows, with LOGIC set
        /// from the And/Or choice when bSearch is true.
        /// </summary>
        public DataSet coDs = new DataSet();
        /// <summary>
        /// These caller flags, together with bfromNewLov, decide whether LoadLov ticks the rows
        /// named in sLOVvalues; with all of them false that comma list is ignored on load.
        /// </summary>
        public bool bfromAddDocument = false;
        public bool bfromDocumentDetails = false;
        public bool bfromUICustmization = false;
        public bool bfromBulkUpdate = false;
        public bool bfromTimeSheet = false;
        public bool bfromTaskDetails = false;
        /// <summary>
        /// Set by the caller to grant the New button without a security check; SetAdminAccess also
        /// stores the result of that check here.
        /// </summary>
        public bool bCanManage = false;
        public bool bfromProject = false;
        public bool bfromPersonalFolderRule = false;
        /// <summary>
        /// Works both ways: on entry a comma-separated list of LOV_DISPLAY texts to pre-tick, and
        /// after SelectLOV the comma-separated LOV_DISPLAY texts of the chosen rows.
        /// </summary>
        public string sLOVvalues = string.Empty;
        /// <summary>
        /// Filled by SelectLOV with the LOV_ID of each chosen row, comma-separated and in the same
        /// order as sLOVvalues.
        /// </summary>
        public string sLOVIDs = string.Empty;
        public bool searchfiler = false;
        /// <summary>
        /// The And/Or group is shown only when both this and bSearch are true.
        /// </summary>
        public bool bShowSearchLogic=true;
        /// <summary>
        /// A positive order id makes LoadLov count the LOVs assigned to that order and, when any
        /// exist, limit the list to them.
        /// </summary>
        public int iOrderID = 0;
        /// <summary>
        /// When true, LoadLov hides the check column and select-all box and SelectLOV returns only
        /// the focused row.
        /// </summary>
        public bool bDontAllowMultySelect = false;
        public bool bfromOrderSearch = false;
        private DevExpress.XtraGrid.Columns.GridColumn gcLOVDisplay;
        DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit2;
        /// <summary>
        /// Class and characteristic passed to the constructors; the Load, Clear and New handlers
        /// cast them to int, so a null here throws there.
        /// </summary>
        private int? iClassId = null;
        private int? iCharId = null;
        private int? iLovType = null;
        /// <summary>
        /// Object context from the second constructor; iObjectType is compared with the folder type
        /// to choose the folder-aware query.
        /// </summary>
        private int? iObjectType = -1;
        private int? iObjectId = -1;
        private int? iObjectRev = -1;
        /// <summary>
        /// When true the LOGIC column of each returned row carries the And/Or choice (1 for And, 0
        /// for Or) and the search-logic group can be shown.
        /// </summary>
        private bool bSearch = true;
        /// <summary>
        /// Rows shown in the grid; LoadLov fills it, and every handler reads and writes its first
        /// table, so it must be loaded before any of them run.
        /// </summary>
        DataSet oDs = new DataSet();
        /// <summary>
        /// Rows of the characteristic already chosen before the form opened; LoadLov ticks the
        /// matching rows by LOV_ID, or by LOV_DISPLAY when the table has no LOV_ID column.
        /// </summary>
        DataTable oDtCharLov = new DataTable();
        /// <summary>
        /// Chosen by LoadLov; true makes SelectLOV return every ticked row, false only the focused
        /// one.
        /// </summary>
        private bool blMultipleLOV = true;
        /// <summary>
        /// Set after a value is added through the New button so the next LoadLov runs the
        /// sLOVvalues highlight pass even without a caller flag.
        /// </summary>
        private bool bfromNewLov = false;
        /// <summary>
        /// With WrenchDriveEnabled set and a positive GenoKey, SelectLOV rejects a single value
        /// whose text has characters not allowed in a path, if the characteristic takes part in
        /// that genealogy's paths.
        /// </summary>
        private bool bWrenchDriveEnabled = false;
        private int iGenoKey = 0;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Site Generated Code

        // This is where you add any constructor code required
        public frmSearchLOV(ref Shared.Tools roTools, int? viClassID, int? viCharId)
        {
            // InitializeComponent must run first because the grid and buttons it creates are used
            // by LoadLov during Load.
            InitializeComponent();
            oTools = roTools;
            iClassId = viClassID;
            iCharId = viCharId;

        }

        /// <summary>
        /// Used when the caller already holds chosen values in vdtChar so they can be pre-ticked;
        /// vbSearch turns the And/Or logic on or off.
        /// </summary>
        public frmSearchLOV(ref Shared.Tools roTools, int? viClassID, int? viCharId, int? viObjectType, int? viObjectId, int?viObjectRev, DataTable vdtChar, bool vbSearch)
        {
            InitializeComponent();
            oTools = roTools;
            iClassId = viClassID;
            iCharId = viCharId;
            iObjectType = viObjectType;
            iObjectId = viObjectId;
            iObjectRev = viObjectRev;
            // Kept by reference, not copied, so it reflects the caller's table until tbsNew_Click
            // replaces it with a snapshot.
            oDtCharLov = vdtChar;
            bSearch = vbSearch;
        }

        #endregion

        #region Site Generated Destroy

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            // Releases only designer components; the DataSets are left to the garbage collector.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout: the check column is bound to SELECTED and stores 1 for ticked and 0 for
        /// unticked, the value columns are read-only, the auto filter row is on, and the button,
        /// double-click, check-box, select-all and Load events are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSearchLOV));
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tbsNew = new System.Windows.Forms.ToolStripButton();
            this.tslSelect = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tslClear = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tslClose = new System.Windows.Forms.ToolStripButton();
            this.gbSearchLogic = new System.Windows.Forms.GroupBox();
            this.rdbAnd = new System.Windows.Forms.RadioButton();
            this.rdbOr = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.gcLOVSelect = new DevExpress.XtraGrid.GridControl();
            this.gvLOVSelect = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcCheckBox = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gcLOVValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLOVDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLOVDisplay = new DevExpress.XtraGrid.Columns.GridColumn();
            this.chkSelectAll = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.gbSearchLogic.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcLOVSelect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvLOVSelect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).BeginInit();
            this.SuspendLayout();
            // 
            // repositoryItemCheckEdit1
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            this.repositoryItemCheckEdit1.ValueChecked = 1;
            this.repositoryItemCheckEdit1.ValueUnchecked = 0;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbsNew,
            this.tslSelect,
            this.toolStripSeparator1,
            this.tslClear,
            this.toolStripSeparator2,
            this.tslClose});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // tbsNew
            // 
            resources.ApplyResources(this.tbsNew, "tbsNew");
            this.tbsNew.Name = "tbsNew";
            this.tbsNew.Click += new System.EventHandler(this.tbsNew_Click);
            // 
            // tslSelect
            // 
            resources.ApplyResources(this.tslSelect, "tslSelect");
            this.tslSelect.Name = "tslSelect";
            this.tslSelect.Click += new System.EventHandler(this.tslSelect_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // tslClear
            // 
            resources.ApplyResources(this.tslClear, "tslClear");
            this.tslClear.Name = "tslClear";
            this.tslClear.Click += new System.EventHandler(this.tslClear_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // tslClose
            // 
            resources.ApplyResources(this.tslClose, "tslClose");
            this.tslClose.Name = "tslClose";
            this.tslClose.Click += new System.EventHandler(this.tslClose_Click);
            // 
            // gbSearchLogic
            // 
            this.gbSearchLogic.Controls.Add(this.rdbAnd);
            this.gbSearchLogic.Controls.Add(this.rdbOr);
            this.gbSearchLogic.Controls.Add(this.label1);
            resources.ApplyResources(this.gbSearchLogic, "gbSearchLogic");
            this.gbSearchLogic.Name = "gbSearchLogic";
            this.gbSearchLogic.TabStop = false;
            // 
            // rdbAnd
            // 
            resources.ApplyResources(this.rdbAnd, "rdbAnd");
            this.rdbAnd.Name = "rdbAnd";
            this.rdbAnd.UseVisualStyleBackColor = true;
            // 
            // rdbOr
            // 
            resources.ApplyResources(this.rdbOr, "rdbOr");
            this.rdbOr.Checked = true;
            this.rdbOr.Name = "rdbOr";
            this.rdbOr.TabStop = true;
            this.rdbOr.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // gcLOVSelect
            // 
            resources.ApplyResources(this.gcLOVSelect, "gcLOVSelect");
            this.gcLOVSelect.MainView = this.gvLOVSelect;
            this.gcLOVSelect.Name = "gcLOVSelect";
            this.gcLOVSelect.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit2});
            this.gcLOVSelect.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvLOVSelect});
            this.gcLOVSelect.DoubleClick += new System.EventHandler(this.gcLOVSelect_DoubleClick);
            // 
            // gvLOVSelect
            // 
            this.gvLOVSelect.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcCheckBox,
            this.gcLOVValue,
            this.gcLOVDescription,
            this.gcLOVDisplay});
            this.gvLOVSelect.GridControl = this.gcLOVSelect;
            this.gvLOVSelect.Name = "gvLOVSelect";
            this.gvLOVSelect.OptionsView.ShowAutoFilterRow = true;
            this.gvLOVSelect.OptionsView.ShowGroupPanel = false;
            // 
            // gcCheckBox
            // 
            resources.ApplyResources(this.gcCheckBox, "gcCheckBox");
            this.gcCheckBox.ColumnEdit = this.repositoryItemCheckEdit2;
            this.gcCheckBox.FieldName = "SELECTED";
            this.gcCheckBox.Name = "gcCheckBox";
            this.gcCheckBox.OptionsColumn.AllowMove = false;
            this.gcCheckBox.OptionsColumn.ShowInCustomizationForm = false;
            this.gcCheckBox.OptionsFilter.AllowFilter = false;
            // 
            // repositoryItemCheckEdit2
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit2, "repositoryItemCheckEdit2");
            this.repositoryItemCheckEdit2.Name = "repositoryItemCheckEdit2";
            this.repositoryItemCheckEdit2.ValueChecked = 1;
            this.repositoryItemCheckEdit2.ValueUnchecked = 0;
            this.repositoryItemCheckEdit2.Click += new System.EventHandler(this.repositoryItemCheckEdit2_Click);
            // 
            // gcLOVValue
            // 
            resources.ApplyResources(this.gcLOVValue, "gcLOVValue");
            this.gcLOVValue.FieldName = "LOV_VALUE";
            this.gcLOVValue.Name = "gcLOVValue";
            this.gcLOVValue.OptionsColumn.AllowEdit = false;
            this.gcLOVValue.OptionsColumn.AllowMove = false;
            this.gcLOVValue.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcLOVValue.OptionsColumn.ReadOnly = true;
            this.gcLOVValue.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcLOVDescription
            // 
            resources.ApplyResources(this.gcLOVDescription, "gcLOVDescription");
            this.gcLOVDescription.FieldName = "LOV_DESCRIPTION";
            this.gcLOVDescription.Name = "gcLOVDescription";
            this.gcLOVDescription.OptionsColumn.AllowEdit = false;
            this.gcLOVDescription.OptionsColumn.AllowMove = false;
            this.gcLOVDescription.OptionsColumn.ReadOnly = true;
            this.gcLOVDescription.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcLOVDisplay
            // 
            resources.ApplyResources(this.gcLOVDisplay, "gcLOVDisplay");
            this.gcLOVDisplay.FieldName = "LOV_DISPLAY";
            this.gcLOVDisplay.MinWidth = 10;
            this.gcLOVDisplay.Name = "gcLOVDisplay";
            this.gcLOVDisplay.OptionsColumn.AllowEdit = false;
            this.gcLOVDisplay.OptionsColumn.AllowMove = false;
            this.gcLOVDisplay.OptionsColumn.ReadOnly = true;
            this.gcLOVDisplay.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // chkSelectAll
            // 
            resources.ApplyResources(this.chkSelectAll, "chkSelectAll");
            this.chkSelectAll.Name = "chkSelectAll";
            this.chkSelectAll.UseVisualStyleBackColor = true;
            this.chkSelectAll.CheckedChanged += new System.EventHandler(this.chkSelectAll_CheckedChanged);
            // 
            // frmSearchLOV
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkSelectAll);
            this.Controls.Add(this.gcLOVSelect);
            this.Controls.Add(this.gbSearchLogic);
            this.Controls.Add(this.toolStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSearchLOV";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmSearchLOV_Load);
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.gbSearchLogic.ResumeLayout(false);
            this.gbSearchLogic.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcLOVSelect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvLOVSelect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Properties
        /// <summary>
        /// Marks the list as one used for a personal folder; read by LoadLov when building its
        /// first query.
        /// </summary>
        public bool PersonalFolderLOV
        {
            get { return isPersonalFolderLOV; }
            set { isPersonalFolderLOV = value; }
        }
        /// <summary>
        /// Personal folder whose LOV links can narrow the list; -1 by default.
        /// </summary>
        public int Folder_ID
        {
            get { return iFolder_ID; }
            set { iFolder_ID = value; }
        }

        /// <summary>
        /// Plain string property; it has no effect on loading or selection in this form.
        /// </summary>
        public string LovValue
        {
            get { return sLovValue; }
            set { sLovValue = value; }
        }

        /// <summary>
        /// Together with GenoKey enables the path-character check in SelectLOV.
        /// </summary>
        public bool WrenchDriveEnabled
        {
            get { return bWrenchDriveEnabled; }
            set { bWrenchDriveEnabled = value; }
        }

        /// <summary>
        /// Genealogy key used in that check; only values above zero trigger it.
        /// </summary>
        public int GenoKey
        {
            get { return iGenoKey; }
            set { iGenoKey = value; }
        }
        #endregion

        /// <summary>
        /// Reads the OBJECT_TYPE of the personal folder iFolder_ID into the ref argument; if no row
        /// is found the argument keeps the value the caller passed.
        /// </summary>
        private int GetFolderType(ref int iFolderType)
        {
            int iRetVal = -1;
            string sErr = string.Empty;
            string[] sSQLs = new string[1];
            // This local oDs hides the form's oDs field, so the folder lookup leaves the grid's
            // data alone.
            DataSet oDs = null;
            try
            { 
                sSQLs[0] = @"*, SELECT  OBJECT_TYPE AS FOLDER_TYPE,  OBJECT_SUB_TYPE AS FOLDER_SUB_TYPE FROM PERSONAL_FOLDER " +
                            " WHERE FOLDER_ID = " + iFolder_ID;
                // GetData returning anything but 1 is treated as failure here and turned into an
                // exception with its error text.
                if (oTools.GetData(oTools.Native, sSQLs, ref oDs, ref sErr) != 1)
                    throw new Exception(sErr);

                if (oDs != null && oDs.Tables[0].Rows.Count > 0)
                { 
                    // TryParse leaves 0 in iFolderType when the column is not a whole number.
                    int.TryParse(oDs.Tables[0].Rows[0]["FOLDER_TYPE"].ToString(), out iFolderType);
                }
            }
            catch (Exception oExc)
            {
                // Errors are shown to the user rather than logged; the method returns the same
                // value on both paths, so callers read the ref argument, not the return value.
                MessageBox.Show(oExc.Message, oTools.ApplicationName, 
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return iRetVal;
            }
            return iRetVal;
        }

        /// <summary>
        /// Builds and runs the queries for the value list, fills oDs, decides multi-select,
        /// pre-ticks rows and binds the grid; returns 1 on success and -1 on failure. Inside this
        /// method iClassId names the int parameter while iCharId is still the form's field.
        /// bRefresh true (Clear button) skips all pre-ticking, so every row comes back with
        /// SELECTED 0.
        /// </summary>
        private int LoadLov(int iClassId, int iChatId, bool bRefresh, ref string sErr)
        {
            int iRetVal = -1;
            string sSQL = string.Empty;
            string[] sSQLs = new string[1];
            string[] sSQLs1 = new string[3];
            DataSet oDsChar = new DataSet();
            string sClassName = string.Empty;
            bool bOrderIDAssigned = false;
            int iFolderType = -1;

            

            try
            {
                // The folder type is needed below to decide between the folder-aware query and the
                // plain class query.
                if (iFolder_ID > 0)
                {
                    GetFolderType(ref iFolderType);
                }

                // Three queries go in one batch: table 0 gives MULTIPLE_LOV, table 1 the
                // characteristic name for the caption, table 2 the order assignment count.
                if (isPersonalFolderLOV)
                {
                    sSQLs1[0] = @"*, SELECT 1 AS MULTIPLE_LOV FROM CUSTOM_CLASS_CHAR_MSTR WHERE CHAR_ID = "
                        + iCharId + " AND CLASS_ID=" + iClassId;
                }
                else 
                {
                    if (iClassId > 0)
                    {
                        sSQLs1[0] = @"*, SELECT MULTIPLE_LOV  FROM CUSTOM_CLASS_CHAR_MSTR WHERE CHAR_ID = "
                        + iCharId + " AND CLASS_ID=" + iClassId;
                    }
                    else
                    {
                        // Without a class the multi-select state is settled here from
                        // bDontAllowMultySelect alone; the class branch below only runs when a
                        // class is given.
                        sSQLs1[0] = "*, SELECT MULTIPLE_LOV  FROM CUSTOM_CLASS_CHAR_MSTR WHERE CHAR_ID = " + iCharId;
                        if (!bDontAllowMultySelect)
                        {
                            blMultipleLOV = true;
                            chkSelectAll.Visible = true;
                        }
                        else
                        {
                            blMultipleLOV = false;
                            chkSelectAll.Visible = false;
                            gcCheckBox.Visible = false;
                        }
                    }
                }

                sSQLs1[1] = "*,SELECT CHAR_NAME FROM CUSTOM_CHAR_MSTR  WHERE CHAR_ID = " + iCharId;

                // Counts this characteristic's LOVs that are assigned to the order, filtered to
                // the class when one is given; the count decides bOrderIDAssigned below.
                if (iOrderID > 0 && iClassId > 0)
                    sSQLs1[2] = string.Format(@"*,SELECT count(*) CNT
                            FROM CUSTOM_LOV_MSTR CLM 
                            INNER JOIN CUSTOM_CHAR_MSTR ON CUSTOM_CHAR_MSTR.CHAR_ID=CLM.CHAR_ID   
                            INNER JOIN CUSTOM_CLASS_MSTR CCM ON CCM.CLASS_ID=CLM.CLASS_ID  
                            INNER JOIN CUSTOM_PROJECT_LOV CPV on CPV.LOV_ID=CLM.LOV_ID AND CPV.ORDER_ID={0} 
                            WHERE  CUSTOM_CHAR_MSTR.CHAR_ID = {1} AND CCM.CLASS_ID={2}  ", iOrderID, iCharId, iClassId);
                else if (iOrderID > 0 && iClassId <= 0)
                        sSQLs1[2] = string.Format(@"*,SELECT count(*) CNT
                            FROM CUSTOM_LOV_MSTR CLM 
                            INNER JOIN CUSTOM_CHAR_MSTR ON CUSTOM_CHAR_MSTR.CHAR_ID=CLM.CHAR_ID                               
                            INNER JOIN CUSTOM_PROJECT_LOV CPV on CPV.LOV_ID=CLM.LOV_ID AND CPV.ORDER_ID={0} 
                            WHERE  CUSTOM_CHAR_MSTR.CHAR_ID = {1}  ", iOrderID, iCharId);


                iRetVal = oTools.GetData(oTools.Native, sSQLs1, ref oDsChar, ref sErr);
                if (iRetVal != -1)
                {
                    if (oDsChar != null || oDsChar.Tables.Count > 0)
                    {
                        // Either value of MULTIPLE_LOV leads to the same settings here:
                        // multi-select with the check column and select-all box shown, unless
                        // bDontAllowMultySelect forces single selection.
                        if (iClassId > 0)
                            if (oDsChar.Tables[0].Rows.Count > 0)
                            {
                                if (Convert.ToInt32(oDsChar.Tables[0].Rows[0]["MULTIPLE_LOV"]) == 0 && iClassId > 0)
                                {
                                    if (!bDontAllowMultySelect)
                                    {
                                        blMultipleLOV = true;
                                        chkSelectAll.Visible = true;
                                        gcCheckBox.Visible = true;
                                    }
                                    else
                                    {
                                        blMultipleLOV = false;
                                        chkSelectAll.Visible = false;
                                        gcCheckBox.Visible = false;
                                    }
                                }
                                else
                                {
                                    if (!bDontAllowMultySelect)
                                    {
                                        blMultipleLOV = true;
                                        chkSelectAll.Visible = true;
                                        gcCheckBox.Visible = true;
                                    }
                                    else
                                    {
                                        blMultipleLOV = false;
                                        chkSelectAll.Visible = false;
                                        gcCheckBox.Visible = false;
                                    }
                                }
                            }

                        // Tables.Count > 2 guards the case where no order count query was sent.
                        if (iOrderID > 0 && oDsChar.Tables.Count>2 && oDsChar.Tables[2].Rows.Count>0)
                        {
                            if (oTools.ConvertToInt(oDsChar.Tables[2].Rows[0]["CNT"].ToString()) > 0)
                            {
                                bOrderIDAssigned = true;
                            }
                            else
                            {
                                bOrderIDAssigned = false;
                            }
                        }

                        // The caption is the message text for key M_8408 followed by the
                        // characteristic name, and stays unchanged when the name is blank.
                        if (oDsChar.Tables[1].Rows.Count > 0 && oDsChar.Tables[1].Rows[0]["CHAR_NAME"].ToString().Trim().Length > 0)
                        {
                            this.Text = WMsg.MsgManager.GetCaptions("M_8408") + " " + oDsChar.Tables[1].Rows[0]["CHAR_NAME"].ToString();
                        }
                    }
                }

                // Four value queries: folder-aware for a class when the folder type matches,
                // class-only (optionally limited to the order), and two class-less ones that set
                // LOV_ID and CLASS_ID to 0 and merge values across classes.
                if (iClassId > 0)
                {
                    // This query prefers, in order: LOVs linked to both the order and the folder;
                    // else, when the folder has none, the order's LOVs; else, when the order has
                    // none, the folder's LOVs; else every LOV of the class and characteristic.
                    if (iFolder_ID > 0 && iFolderType == iObjectType)
                    { 
                    sSQL = string.Format(@"*,SELECT DISTINCT 
 		                                            CLOV.LOV_ID,CLOV.CLASS_ID, CLOV.CHAR_ID,CM.DATA_TYPE,CM.FIELD_SIZE,  CM.DECIMAL_SIZE,  CLOV.LOV_VALUE, 
		                                            CLOV.LOV_DESCRIPTION,CLOV.LOV_DISPLAY,0 AS SELECTED,0 AS LOGIC, CCM.CLASS_NAME  
                                            FROM    CUSTOM_LOV_MSTR CLOV 
                                            INNER JOIN CUSTOM_CHAR_MSTR CM ON CM.CHAR_ID = CLOV.CHAR_ID
                                            INNER JOIN CUSTOM_CLASS_MSTR CCM   ON CCM.CLASS_ID = CLOV.CLASS_ID 
                                            OUTER APPLY(
			                                            SELECT DISTINCT 1 AS CNT,CPL.ORDER_ID,CFL.FOLDER_ID FROM  CUSTOM_LOV_MSTR CLM 
			                                            INNER JOIN CUSTOM_PROJECT_LOV CPL ON CPL.LOV_ID=CLM.LOV_ID AND CPL.ORDER_ID={2} 
			                                            INNER JOIN PERSONAL_FOLDER_CUSTOM_CHAR_LOV  CFL ON CLM.LOV_ID=CFL.LOV_ID AND CFL.FOLDER_ID ={3}
			                                            WHERE CLM.CLASS_ID ={0} AND CLM.CHAR_ID= {1} 
		                                            )PRJ_FLD_EXITS
                                            OUTER APPLY(
			                                            SELECT DISTINCT 1  AS CNT,CPL.ORDER_ID FROM  CUSTOM_LOV_MSTR CLM 
			                                             INNER JOIN CUSTOM_PROJECT_LOV CPL ON CPL.LOV_ID=CLM.LOV_ID AND CPL.ORDER_ID={2}
			                                            WHERE CLM.CLASS_ID ={0} AND CLM.CHAR_ID ={1} 
		                                            )PRJ_EXITS
                                             OUTER APPLY(
			                                            SELECT DISTINCT 1  AS CNT,CFL.FOLDER_ID FROM   PERSONAL_FOLDER_CUSTOM_CHAR_LOV  CFL 
                                                            INNER JOIN CUSTOM_LOV_MSTR CL ON  CL.LOV_ID=CFL.LOV_ID
			                                            WHERE CL.CLASS_ID ={0} AND CL.CHAR_ID ={1}   AND CFL.FOLDER_ID = {3}
		                                            )FLD_EXITS

		                                            OUTER APPLY(
			                                            SELECT  CLM.LOV_ID,ORDER_ID,FOLDER_ID  FROM  CUSTOM_LOV_MSTR CLM 
			                                            INNER JOIN CUSTOM_PROJECT_LOV CPL ON CPL.LOV_ID=CLM.LOV_ID AND CPL.ORDER_ID= {2}
			                                            INNER JOIN PERSONAL_FOLDER_CUSTOM_CHAR_LOV  CFL ON CLM.LOV_ID=CFL.LOV_ID AND CFL.FOLDER_ID = {3}
			                                            WHERE CLM.CLASS_ID = {0} AND CLM.CHAR_ID =  {1}  AND CLOV.LOV_ID=CLM.LOV_ID
		                                            )PRJ_FLD_LOV
                                            OUTER APPLY(
			                                            SELECT   CLM.LOV_ID,ORDER_ID FROM  CUSTOM_LOV_MSTR CLM 
			                                             INNER JOIN CUSTOM_PROJECT_LOV CPL ON CPL.LOV_ID=CLM.LOV_ID AND CPL.ORDER_ID= {2}
			                                            WHERE CLM.CLASS_ID ={0} AND CLM.CHAR_ID =  {1}  AND CLOV.LOV_ID=CLM.LOV_ID
		                                            )PRJ_LOV
                                             OUTER APPLY(
			                                            SELECT   CFL.LOV_ID,FOLDER_ID FROM  PERSONAL_FOLDER_CUSTOM_CHAR_LOV  CFL
                                                             INNER JOIN CUSTOM_LOV_MSTR CL ON  CL.LOV_ID=CFL.LOV_ID  
			                                            WHERE CL.CLASS_ID ={0} AND CL.CHAR_ID =  {1}  AND CFL.FOLDER_ID =  {3} AND CFL.LOV_ID=CLOV.LOV_ID 
		                                            )FLD_LOV
                                            WHERE CLOV.CLASS_ID = {0} AND CLOV.CHAR_ID = {1} 
                                            AND 
                                            (
		                                            (ISNULL(PRJ_FLD_EXITS.CNT,0)=1 AND PRJ_FLD_LOV.LOV_ID=CLOV.LOV_ID)
		                                            OR
		                                            (ISNULL(PRJ_FLD_EXITS.CNT,0)<>1 AND ISNULL(FLD_EXITS.CNT,0)<>1 AND ISNULL(PRJ_EXITS.CNT,0)=1 AND PRJ_LOV.LOV_ID=CLOV.LOV_ID)
		                                            OR
		                                            (ISNULL(PRJ_FLD_EXITS.CNT,0)<>1 AND ISNULL(PRJ_EXITS.CNT,0)<>1 AND ISNULL(FLD_EXITS.CNT,0)=1 AND FLD_LOV.LOV_ID=CLOV.LOV_ID)
		                                            OR
		                                            (ISNULL(PRJ_FLD_EXITS.CNT,0)<>1 AND ISNULL(PRJ_EXITS.CNT,0)<>1 AND ISNULL(FLD_EXITS.CNT,0)<>1 
		                                            AND CLOV.LOV_ID>0)
                                            )ORDER  BY LOV_VALUE ", iClassId, iCharId, iOrderID, iFolder_ID);

                    }
                    else
                    {
                        // Plain class query; DISTINCT plus the joins give one row per LOV of this
                        // class and characteristic, sorted by LOV_VALUE.
                        sSQL = @"*, SELECT distinct CLM.LOV_ID,CCM.CLASS_ID,CUSTOM_CHAR_MSTR.CHAR_ID, DATA_TYPE,FIELD_SIZE,DECIMAL_SIZE,LOV_VALUE, LOV_DESCRIPTION,LOV_DISPLAY,0 AS SELECTED,0 AS LOGIC ,CCM.CLASS_NAME  FROM CUSTOM_LOV_MSTR CLM INNER JOIN CUSTOM_CHAR_MSTR ON CUSTOM_CHAR_MSTR.CHAR_ID=CLM.CHAR_ID   INNER JOIN CUSTOM_CLASS_MSTR CCM ON CCM.CLASS_ID=CLM.CLASS_ID  ";
                        if (bOrderIDAssigned)
                        {
                            // The inner join keeps only LOVs assigned to the order, and is added
                            // only when the batch above counted at least one.
                            sSQL += " INNER JOIN CUSTOM_PROJECT_LOV CPV on CPV.LOV_ID=CLM.LOV_ID AND CPV.ORDER_ID=" + iOrderID + " ";
                        }
                        sSQL += " WHERE  CUSTOM_CHAR_MSTR.CHAR_ID = " + iCharId + " AND CCM.CLASS_ID=" + iClassId + " order by LOV_VALUE";
                    }

                }
                else
                {
                    // Without a class, values assigned to the order are joined with the values of
                    // every class that has none assigned to the order; UNION drops identical rows
                    // because LOV_ID and CLASS_ID are both 0.
                    if (bOrderIDAssigned)
                    {
                        sSQL = string.Format(@"*,SELECT DISTINCT 0 AS LOV_ID,0 AS CLASS_ID,CUSTOM_CHAR_MSTR.CHAR_ID, DATA_TYPE,FIELD_SIZE,DECIMAL_SIZE,LOV_VALUE, LOV_DESCRIPTION,LOV_DISPLAY,0 AS SELECTED,0 AS LOGIC ,''  CLASS_NAME  
                            FROM CUSTOM_LOV_MSTR CLM  
                            INNER JOIN CUSTOM_CHAR_MSTR ON CUSTOM_CHAR_MSTR.CHAR_ID=CLM.CHAR_ID  
                            INNER JOIN CUSTOM_CLASS_MSTR CCM ON CCM.CLASS_ID=CLM.CLASS_ID   
                            INNER JOIN CUSTOM_PROJECT_LOV CPV ON CPV.LOV_ID=CLM.LOV_ID AND CPV.ORDER_ID={1} 
                            WHERE  CUSTOM_CHAR_MSTR.CHAR_ID = {0}  
                            UNION
                            SELECT DISTINCT 0 AS LOV_ID,0 AS CLASS_ID,CUSTOM_CHAR_MSTR.CHAR_ID, DATA_TYPE,FIELD_SIZE,DECIMAL_SIZE,LOV_VALUE, LOV_DESCRIPTION,LOV_DISPLAY,0 AS SELECTED,0 AS LOGIC ,''  CLASS_NAME  
                            FROM CUSTOM_LOV_MSTR CLM  
                            INNER JOIN CUSTOM_CHAR_MSTR ON CUSTOM_CHAR_MSTR.CHAR_ID=CLM.CHAR_ID  
                            INNER JOIN CUSTOM_CLASS_MSTR CCM ON CCM.CLASS_ID=CLM.CLASS_ID  
                            WHERE  CUSTOM_CHAR_MSTR.CHAR_ID = {0}  AND  CLM.CLASS_ID NOT IN
                            ( 
                            SELECT DISTINCT CLASS_ID FROM CUSTOM_LOV_MSTR CLM
                            INNER JOIN CUSTOM_PROJECT_LOV CPV ON CPV.LOV_ID=CLM.LOV_ID
                            WHERE  CHAR_ID = {0} AND CPV.ORDER_ID={1} )", iCharId, iOrderID);
                    }
                    else
                    {
                        // Class-less list of every value of the characteristic from classes that
                        // carry it; the constant 0 LOV_ID means these rows are matched by
                        // LOV_DISPLAY later, not by id.
                        sSQL = @"*, SELECT distinct 0 as LOV_ID,0 as CLASS_ID,CUSTOM_CHAR_MSTR.CHAR_ID, DATA_TYPE,FIELD_SIZE,DECIMAL_SIZE,LOV_VALUE, LOV_DESCRIPTION,LOV_DISPLAY,0 AS SELECTED,0 AS LOGIC ,'' CLASS_NAME  FROM CUSTOM_LOV_MSTR CLM  INNER JOIN CUSTOM_CHAR_MSTR ON CUSTOM_CHAR_MSTR.CHAR_ID=CLM.CHAR_ID   INNER JOIN CUSTOM_CLASS_MSTR CCM ON CCM.CLASS_ID=CLM.CLASS_ID   INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCCM ON CCCM.CLASS_ID=CLM.CLASS_ID and CCCM.CHAR_ID= CUSTOM_CHAR_MSTR.CHAR_ID  WHERE  CUSTOM_CHAR_MSTR.CHAR_ID = " + iCharId + " order by LOV_VALUE";
                    }
                }

                // The result goes into the form's oDs field, which every handler and SelectLOV
                // read afterwards.
                sSQLs[0] = sSQL;
                iRetVal = oTools.GetData(oTools.Native, sSQLs, ref oDs, ref sErr);

                if (iRetVal != -1)
                {

                    if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                    {
                    }

                    DataRow[] oRow = null;
                    DataRow[] oRows1 = null;

                        // Pre-ticks rows from oDtCharLov by LOV_ID; rows of that table whose
                        // LOV_ID is 0 or less are skipped.
                        if (!bRefresh && oDtCharLov != null && oDtCharLov.Rows.Count > 0 && oDtCharLov.Columns.Contains("LOV_ID"))
                        {
                            foreach (DataRow oRow1 in oDtCharLov.Rows)
                            {
                                oRow = null;
                                if (oTools.ConvertToInt(oRow1["LOV_ID"].ToString()) > 0)
                                {
                                    oRow = oDs.Tables[0].Select("LOV_ID=" + oRow1["LOV_ID"]);

                                    if (oRow.Length != 0)
                                    {
                                        oRow[0]["SELECTED"] = 1;
                                        // AcceptChanges right after each tick makes the Select
                                        // below see SELECTED=1 for this row.
                                        oDs.AcceptChanges();

                                        // Check if lov is grouptype,if so check if value matches any of the
                                        // field values for the selected lov_id, if yes, uncheck and check
                                        // the set field value
                                        if (oDtCharLov.Columns.Contains("LOV_VALUE"))
                                        {
                                            oRows1 = oDs.Tables[0].Select("SELECTED=1 AND LOV_VALUE='" + oTools.CompileSQL(oRow1["LOV_VALUE"].ToString()) + "'");
                                            // If another row with the same LOV_VALUE is already
                                            // ticked, this one is unticked again, so one value
                                            // text is never ticked twice. Example: ids 4 and 9
                                            // both hold "Red"; 4 is ticked first, then 9 finds two
                                            // ticked "Red" rows and reverts.
                                            if (oRows1 != null && oRows1.Length > 1)
                                                oRow[0]["SELECTED"] = 0;
                                        }
                                    }

                                }
                            }
                            oDs.AcceptChanges();
                        }else if (!bRefresh && oDtCharLov != null && oDtCharLov.Rows.Count > 0
                                    && oDtCharLov.Columns.Contains("LOV_DISPLAY"))
                        {
                            foreach (DataRow oRow1 in oDtCharLov.Rows)
                            {
                                oRow = null;
                                // CompileSQL is applied to the text before it is placed in quotes
                                // in the filter expression.
                                oRow = oDs.Tables[0].Select("LOV_DISPLAY='" + oTools.CompileSQL(oRow1["LOV_DISPLAY"].ToString()) + "'");

                                if (oRow.Length != 0)
                                {
                                    oRow[0]["SELECTED"] = 1;

                                    // Check if lov is grouptype,if so check if value matches any of the
                                    // field values for the selected lov_id, if yes, uncheck and check
                                    // the set field value
                                    if (oDtCharLov.Columns.Contains("LOV_VALUE"))
                                    {
                                        oRows1 = oDs.Tables[0].Select("SELECTED=1 AND LOV_VALUE='" + oTools.CompileSQL(oRow1["LOV_VALUE"].ToString()) + "'");
                                        if (oRows1 != null && oRows1.Length > 1)
                                            oRow[0]["SELECTED"] = 0;
                                    }

                                }
                            }
                            oDs.AcceptChanges();
                        }
                    // LOV_ID is a key only for class lists; class-less lists set every LOV_ID to
                    // 0, and a primary key over duplicate values would throw.
                    if (iClassId > 0)
                    {
                        oDs.Tables[0].PrimaryKey = new DataColumn[] { oDs.Tables[0].Columns["LOV_ID"] };
                    }
                    // Binding the DefaultView means grid edits write straight into oDs.Tables[0].
                    gcLOVSelect.DataSource = oDs.Tables[0].DefaultView; 
                    gvLOVSelect.ExpandAllGroups();
                    var view = gvLOVSelect;
                    view.ClearSelection();
                    var col = view.Columns["SELECTED"];
                    if (col != null)
                    {
                        // LocateByValue searches from handle 0 for the first row with SELECTED = 1
                        // and focuses it, so the first ticked value is on screen when the form
                        // opens.
                        var rowHandle = view.LocateByValue(0, col, 1);
                        if (rowHandle != DevExpress.XtraGrid.GridControl.InvalidRowHandle)
                        {
                            view.FocusedRowHandle = rowHandle;
                            view.FocusedColumn = col;
                            view.SelectRow(rowHandle);
                        }
                    }

                    try
                    {
                        // Pre-ticks the display texts in sLOVvalues for the listed callers and
                        // after a new LOV was added; the Clear reload (bRefresh) and an empty list
                        // skip it.
                        if (bfromAddDocument || bfromDocumentDetails || bfromUICustmization || bfromNewLov
                        || bfromBulkUpdate || bfromTaskDetails || bfromTimeSheet || bfromPersonalFolderRule || bfromOrderSearch)
                        {
                            if (!bRefresh)
                            {
                                if (sLOVvalues.Length > 0)
                                {

                                    // Split values seperated by comma
                                    string[] lovValues; // set by other modules to highlight
                                    string valueToBeHighlighted = string.Empty;
                                    string origValToBeHighlighted = string.Empty;
                                    // Example: "Red,Blue" gives two passes, one for "Red" and one
                                    // for "Blue".
                                    lovValues = sLOVvalues.Split(',');
                                    for (int i = 0; i < lovValues.Length; i++)
                                    {
                                        // Get the value to be checked in lov checkbox
                                        valueToBeHighlighted = string.Empty;
                                        valueToBeHighlighted = lovValues[i];
                                        origValToBeHighlighted = lovValues[i];

                                        // Check if valueToBeHighlighted is a decimal data type
                                        // Add necessary number of decimal places for decimal precision
                                        if (oDs.Tables[0].Rows[0]["DATA_TYPE"].ToString() == "2")
                                        {
                                            int iDecimalSize = 0;
                                            int.TryParse(oDs.Tables[0].Rows[0]["DECIMAL_SIZE"].ToString(), out iDecimalSize);
                                            int iVDP = 0;
                                            if (valueToBeHighlighted.Contains("."))
                                            {
                                                string sVal = string.Empty;
                                                int iPostion = valueToBeHighlighted.IndexOf(".");
                                                // Digits after the point; e.g. "1.5" has position 1
                                                // and length 3, so iVDP is 1 and, with DECIMAL_SIZE
                                                // 3, two zeros give "1.500".
                                                iVDP = valueToBeHighlighted.Length - iPostion - 1;
                                                if (iDecimalSize > iVDP)
                                                {
                                                    for (int j = iVDP; j < iDecimalSize; j++)
                                                    {
                                                        valueToBeHighlighted += "0";
                                                        iVDP += 1;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // A value without a point gets one plus DECIMAL_SIZE
                                                // zeros; e.g. "7" with scale 2 becomes "7.00".
                                                iVDP = 0;
                                                if (iDecimalSize > iVDP)
                                                {
                                                    valueToBeHighlighted += ".";
                                                    for (int j = iVDP; j < iDecimalSize; j++)
                                                    {
                                                        valueToBeHighlighted += "0";
                                                        iVDP += 1;
                                                    }
                                                }
                                            }
                                        }

                                        // Both lookups below compare LOV_DISPLAY with the value as
                                        // it arrived in sLOVvalues, not with the padded text.
                                        if (valueToBeHighlighted.Length > 0 && origValToBeHighlighted.Length > 0)
                                        {
                                            // Check if the value is already selected
                                            oRow = oDs.Tables[0].Select("LOV_DISPLAY='" + oTools.CompileSQL(origValToBeHighlighted) + "' AND SELECTED=1");

                                            if (oRow.Length == 0)
                                            {
                                                // Value is not checked, find the record to be checked
                                                oRow = oDs.Tables[0].Select("LOV_DISPLAY='" + oTools.CompileSQL(origValToBeHighlighted) + "' AND SELECTED=0");
                                                // Only the first unticked row with that display text
                                                // is ticked, so a display shared by several rows
                                                // ticks one of them.
                                                if (oRow.Length != 0)
                                                    oRow[0]["SELECTED"] = 1;
                                            }
                                        }
                                    }
                                    oDs.AcceptChanges();
                                    if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                                    {
                                        DataRow[] oRowSelectAll = null;
                                        oRowSelectAll = oDs.Tables[0].Select("SELECTED=1");
                                        if (oRowSelectAll != null && oRowSelectAll.Length > 0)
                                        {
                                            // When every row is now ticked the select-all box is
                                            // checked; that raises CheckedChanged, which runs
                                            // chkSelectAll_CheckedChanged against the same rows.
                                            if (oDs.Tables[0].Rows.Count == oRowSelectAll.Length)
                                            {
                                                chkSelectAll.Checked = true;
                                            }
                                        }
                                    }

                                    if (iClassId > 0)
                                    {
                                        oDs.Tables[0].PrimaryKey = new DataColumn[] { oDs.Tables[0].Columns["LOV_ID"] };
                                    }
                                    gcLOVSelect.DataSource = oDs.Tables[0].DefaultView;
                                    gvLOVSelect.ExpandAllGroups();
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    { }
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
            catch (Exception oExc)
            {
                // Errors in the queries are shown to the user and reported as -1; the grid keeps
                // whatever it was bound to before.
                MessageBox.Show(oExc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return -1;
            }
        }

        /// <summary>
        /// Turns the ticked rows (multi-select) or the focused row (single select) into coDs,
        /// sLOVvalues and sLOVIDs, then sets DialogResult OK and hides the form. Returning early
        /// leaves coDs empty and sLOVvalues blank, while sLOVIDs keeps its old content.
        /// </summary>
        private void SelectLOV()
        {
            string sErr = string.Empty;
            try
            {
                sLOVvalues = string.Empty;

                // Clone copies only the schema, so coDs starts with the same columns and no rows.
                coDs = oDs.Clone();

                // No highlighted grid row means nothing is returned, even when rows are ticked.
                if (gvLOVSelect.SelectedRowsCount == 0)
                {        
                     return;
                }

                // PostEditor pushes a check box still being edited into the row before SELECTED is
                // read.
                gvLOVSelect.PostEditor();
                oDs.AcceptChanges();

                if (blMultipleLOV == true)
                {
                    // Example: ticked rows "Red" (id 4) and "Blue" (id 9) give sLOVvalues
                    // "Red,Blue" and sLOVIDs "4,9", in the table's row order.
                    DataRow[] oRow = oDs.Tables[0].Select("SELECTED =1 ");
                    if (oRow.Length > 0)
                    {
                        sLOVvalues = string.Empty;
                        sLOVIDs=string.Empty;
                        DataRow newRow;
                        for (int i = 0; i < oRow.Length; i++)
                        {
                            newRow = coDs.Tables[0].NewRow();
                            // Column 0 of every query is LOV_ID; it is set here as text and then
                            // again from LOV_ID below.
                            newRow[0] = oRow[i].ItemArray[0].ToString();
                            newRow["LOV_VALUE"] = oRow[i]["LOV_VALUE"].ToString();
                            newRow["LOV_DESCRIPTION"] = oRow[i]["LOV_DESCRIPTION"].ToString();
                            newRow["CHAR_ID"] = oRow[i]["CHAR_ID"];
                            newRow["CLASS_ID"] = oRow[i]["CLASS_ID"];
                            newRow["LOV_DISPLAY"] = oRow[i]["LOV_DISPLAY"];
                            newRow["LOV_ID"] = oRow[i]["LOV_ID"];

                            if (sLOVvalues.Length > 0)
                                sLOVvalues += ",";
                            sLOVvalues += oRow[i]["LOV_DISPLAY"].ToString();

                            if (sLOVIDs.Length > 0)
                                sLOVIDs += ",";
                            sLOVIDs += oRow[i]["LOV_ID"].ToString();

                            if (bSearch)
                            {
                                if (rdbAnd.Checked)
                                    newRow["LOGIC"] = 1;
                                else
                                    newRow["LOGIC"] = 0;
                            }
                            newRow["SELECTED"] = 1;
                            coDs.Tables[0].Rows.Add(newRow);
                        }
                        coDs.AcceptChanges();
                    }
                }
                else
                {
                    //Get the focused row
                    DataRow dataRow = gvLOVSelect.GetDataRow(gvLOVSelect.FocusedRowHandle);
                    if (dataRow == null)
                    {
                        return;
                    }
                    int iLovId = Convert.ToInt32(dataRow["LOV_ID"].ToString());

                    // LOV_ID 0 or less comes from class-less lists, where several rows share the
                    // id, so the first highlighted grid row is used instead of a lookup by id.
                    if (iLovId <= 0)
                    {
                        DataRow newRow;
                        DataRow oMDr = null;
                        GridView mastergridView = gcLOVSelect.DefaultView as GridView;
                        sLOVvalues = string.Empty;
                        oMDr = mastergridView.GetDataRow(mastergridView.GetSelectedRows()[0]);
                        newRow = coDs.Tables[0].NewRow();
                        newRow[0] = oMDr.ItemArray[0].ToString();
                        newRow["LOV_VALUE"] = oMDr["LOV_VALUE"].ToString();
                        newRow["LOV_DESCRIPTION"] = oMDr["LOV_DESCRIPTION"].ToString();
                        newRow["CHAR_ID"] = oMDr["CHAR_ID"];
                        newRow["CLASS_ID"] = oMDr["CLASS_ID"];
                        newRow["LOV_DISPLAY"] = oMDr["LOV_DISPLAY"];
                        newRow["LOV_ID"] = iLovId;
                        sLOVvalues = oMDr["LOV_DISPLAY"].ToString();
                        sLOVIDs = iLovId.ToString();
                        if (bSearch)
                        {
                            if (rdbAnd.Checked)
                                newRow["LOGIC"] = 1;
                            else
                                newRow["LOGIC"] = 0;
                        }
                        coDs.Tables[0].Rows.Add(newRow);
                        coDs.AcceptChanges();
                    }
                    else
                    {
                        string sCharfield = string.Empty;
                        string sVal = string.Empty;
                        // With a positive id the lookup by LOV_ID finds the row; class lists have
                        // LOV_ID as primary key, so one row is expected.
                        DataRow[] drArr= oDs.Tables[0].Select("LOV_ID =" + iLovId);
                        if (drArr.Length > 0)
                        {
                            // The characteristic appears in the path tables as a field named
                            // "CHAR_" plus its id, e.g. "CHAR_12" for CHAR_ID 12.
                            sCharfield = "CHAR_" + drArr[0]["CHAR_ID"].ToString();
                            sLOVvalues = string.Empty;
                            sLOVIDs = string.Empty;
                            DataRow newRow;
                            for (int i = 0; i < drArr.Length; i++)
                            {
                                if (bWrenchDriveEnabled && iGenoKey > 0)
                                {

                                    // Counts static and dynamic path definitions of the genealogy
                                    // that use this characteristic field; UNION merges ids found
                                    // in both.
                                    string sSQL = string.Format(@"SELECT COUNT(*) FROM
                                    (
                                    SELECT ST.PATH_ID FROM WRENCH_DRIVE_PATH_STATIC ST
                                    INNER JOIN WRENCH_DRIVE_PATH_STATIC_DET STD ON ST.PATH_ID=STD.PATH_ID
                                    WHERE ST.GENO_KEY={0} AND STD.CHAR_FIELD=N'{1}'
                                    UNION 
                                    SELECT DY.LOGIC_ID PATH_ID FROM WRENCH_DRIVE_PATH_DYNAMIC DY
                                    INNER JOIN WRENCH_DRIVE_PATH_DYNAMIC_DET DYD ON DY.LOGIC_ID=DYD.LOGIC_ID
                                    WHERE DY.GENO_KEY={0} AND DYD.PATH_NODE_FIELD_NAME=N'{1}'
                                    ) A",iGenoKey,sCharfield);
                                    oTools.GetFieldValue(sSQL, ref sVal, ref sErr);

                                    if (oTools.ConvertToInt(sVal) > 0)
                                    {
                                      // FindIllegalCharacters returning less than 1 is taken as
                                      // the value containing a disallowed character; the thrown
                                      // message ends the selection without setting DialogResult.
                                      if (oTools.FindIllegalCharacters(drArr[i]["LOV_VALUE"].ToString(), ref sErr) < 1)
                                          throw new Exception("The selected value contains some of the characters:  /,\\,:,*,?,<,>,| which cannot be allowed as wrench drive is enabled for this genealogy.");
                                    }

                                }

                                newRow = coDs.Tables[0].NewRow();
                                newRow[0] = drArr[i].ItemArray[0].ToString();
                                newRow["LOV_VALUE"] = drArr[i]["LOV_VALUE"].ToString();
                                newRow["LOV_DESCRIPTION"] = drArr[i]["LOV_DESCRIPTION"].ToString();
                                newRow["CHAR_ID"] = drArr[i]["CHAR_ID"];
                                newRow["CLASS_ID"] = drArr[i]["CLASS_ID"];
                                newRow["LOV_DISPLAY"] = drArr[i]["LOV_DISPLAY"];
                                newRow["LOV_ID"] = drArr[i]["LOV_ID"];

                                if (sLOVvalues.Length > 0)
                                    sLOVvalues += ",";
                                sLOVvalues += drArr[i]["LOV_DISPLAY"].ToString();

                                if (sLOVIDs.Length > 0)
                                    sLOVIDs += ",";
                                sLOVIDs += drArr[i]["LOV_ID"].ToString();

                                if (bSearch)
                                {
                                    if (rdbAnd.Checked)
                                        newRow["LOGIC"] = 1;
                                    else
                                        newRow["LOGIC"] = 0;
                                }
                                coDs.Tables[0].Rows.Add(newRow);
                            }
                            coDs.AcceptChanges();
                        }
                    }
                }
                // Hide rather than Close keeps the form object alive so the caller can read coDs,
                // sLOVvalues and sLOVIDs afterwards.
                this.DialogResult = DialogResult.OK;
                this.Hide();
            }
            catch (Exception oExc)
            {
                MessageBox.Show(oExc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        private void FilterLOV()
        { }
        #region eWorkFlow Interface functions
        /// <summary>
        /// Loads the list, then sets which controls show; a null class or characteristic id makes
        /// the int cast throw, which the catch only logs, leaving an empty grid.
        /// </summary>
        private void frmSearchLOV_Load(object sender, System.EventArgs e)
        {
            string sErr = string.Empty;
            try
            {
                LoadLov((int)iClassId, (int)iCharId, false, ref sErr);

                // The And/Or group is hidden by design default and only brought forward for
                // searches that want it.
                if (bSearch && bShowSearchLogic)
                {
                    gbSearchLogic.Visible = true;
                    gbSearchLogic.BringToFront();
                }
                // Adding a value needs both a class and a characteristic, so the New button is
                // hidden when either is missing.
                if (iClassId <= 0 || iCharId <= 0)
                {
                    tbsNew.Visible = false;
                }

                // Display styles 2 and 3 show the LOV_DISPLAY column next to value and
                // description.
                if (oTools.iCustomLOVDisplayStyle == 3 || oTools.iCustomLOVDisplayStyle == 2)
                {
                    this.gcLOVDisplay.Visible = true;
                }

                // Runs after LoadLov, so New is enabled or disabled only after the list exists.
                SetAdminAccess();
                
                CWEIManager oWEIManager = null;
                object oInvokingObject = null;
                string sNativeErr = string.Empty;
                oWEIManager = new CWEIManager(ref oTools);
                oInvokingObject = this;
                // Registers the form with the workflow manager under the module name and form
                // name, passing the form itself as the invoking object.
                if (oWEIManager.Initialise(Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oInvokingObject, ref sNativeErr) != 1)
                    return;
            }
            catch(Exception oExc)
            {
                try
                {
                    oTools.ErrorLog(oExc.ToString(), oExc.Message, "frmSearchLOV_Load ",
                                        "frmSearchLOV", " CustomProperties");
                }
                catch { }
            }
        }

        /*
         * Function:		SetAdminAccess
         * Purpose:			Sets Admin access
         */
         
        private void SetAdminAccess()
        {
            string sErr = String.Empty;
            bool bAdmin = false;
            try
            {
                {
                    tbsNew.Enabled = true;

                    // UserInAdminGroup sets bAdmin through the ref argument; it stays false if the
                    // call does not set it.
                    oTools.oIShowObj.UserInAdminGroup(ref bAdmin, ref sErr);
                    if (!bAdmin)
                    {
                        // If not admin, get manage lovs permission
                        if (!bCanManage)
                        {
                            tbsNew.Enabled = false;

                            Shared.NucleusEnumerators.Nucleus_Objects oObjectType =
                                    Shared.NucleusEnumerators.Nucleus_Objects.LOV;
                            int iActivityId = 30;
                            WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);
                            // The result is kept in bCanManage, so the check is not repeated on a
                            // later call.
                            bCanManage = oSecurity.SM_CheckSecurity(oObjectType, iActivityId,
                                oTools.LoginName, WSecurity.CSecurity.SecurityAccess.ReadWrite, ref sErr);
                            if (bCanManage)
                            {
                                tbsNew.Enabled = true;
                            }
                        }
                    }

                }
            }
            catch (Exception oExc)
            {
                try
                {
                    // Failures are only logged; New keeps whatever Enabled state was reached
                    // before the error.
                    oTools.ErrorLog(oExc.ToString(), oExc.Message.ToString(), "SetAdminAccess()", this.Name, "CustomProperties");
                }
                catch { }
            }

        }
        #endregion
        #region Funtions related to the Form

        /// <summary>
        /// SelectLOV sets DialogResult itself on success; setting it again here means the form
        /// returns OK even when SelectLOV returned early with no selection.
        /// </summary>
        private void tslSelect_Click(object sender, System.EventArgs e)
        {
            SelectLOV();
            this.DialogResult = DialogResult.OK;
            
        }

        private void tslClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Reloads with bRefresh true, so no row is ticked, unchecks select-all, clears grid
        /// filters and rebuilds coDs from the ticked rows of the reload.
        /// </summary>
        private void tslClear_Click(object sender, System.EventArgs e)
        {
            string sErr = string.Empty;
            try
            {
                // Runs first so the filters and coDs below work on the fresh, unticked rows.
                LoadLov((int)iClassId, (int)iCharId, true, ref sErr);
                // Unchecking raises CheckedChanged, which writes SELECTED 0 to every row again.
                chkSelectAll.Checked = false;
                gvLOVSelect.ClearColumnsFilter();

                // initialize the output dataset
                coDs = oDs.Clone();
                // Initialize dataset based on selected rows
                DataRow[] oRows = oDs.Tables[0].Select("SELECTED=1");
                coDs.Tables.Add();
                for (int i = 0; i < oRows.Length; i++)
                    coDs.Tables[0].Rows.Add(oRows[i]);
                coDs.AcceptChanges();
            }
            catch (Exception oExc)
            {
                try
                {
                    oTools.ErrorLog(oExc.ToString(), oExc.Message, "tslClear_Click ",
                                    "frmSearchLOV", " CustomProperties");
                }
                catch { }
            }
        }

        private void tsmSearchIn_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }

        private void tsmcbLookFor_TextChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Enter in the look-for box confirms the selection; exceptions are dropped without
        /// logging.
        /// </summary>
        private void tsmcbLookFor_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Enter)
                {
                    SelectLOV();
                }
            }
            catch (Exception oExc)
            {
            }
        }

        private void tsmbtnSearch_Click(object sender, System.EventArgs e)
        {

        }

        private void chkSelect_CheckedChanged(object sender, System.EventArgs e)
        {

        }

        private void xtlLOVSelect_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {

        }

        /// <summary>
        /// Ticks or unticks every row. Unticking clears all rows. Ticking skips a display text
        /// already ticked once and refuses display texts shared by several rows, listing them in
        /// one message. Example: displays A, B, B tick A, leave both B rows and report "B".
        /// </summary>
        private void chkSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                DataRow[] oRow = null;
                int iSelect = 0;
                if (this.chkSelectAll.Checked)
                    iSelect = 1;

                string sDuplicateDisplays = string.Empty;
                string sMsg = string.Empty;

                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < oDs.Tables[0].Rows.Count; i++)
                    {
                        if (iSelect == 1)
                        {
                            // Exactly one ticked row with this display means it is already
                            // covered, so nothing changes for it.
                            oRow = oDs.Tables[0].Select("SELECTED=1 AND LOV_DISPLAY='" + oTools.CompileSQL(oDs.Tables[0].Rows[i]["LOV_DISPLAY"].ToString()) + "'");
                            if (oRow != null && oRow.Length == 1) { 
                            }
                            else { oRow = oDs.Tables[0].Select("LOV_DISPLAY='" + oTools.CompileSQL(oDs.Tables[0].Rows[i]["LOV_DISPLAY"].ToString()) + "'");
                              if (oRow != null && oRow.Length > 1)
                              {
                                   // Wrapping the list in commas lets Contains match whole
                                   // entries, so each duplicate text is listed once; e.g. ",B," is
                                   // searched in ",B,C,".
                                   if (!("," + sDuplicateDisplays + ",").Contains("," + oDs.Tables[0].Rows[i]["LOV_DISPLAY"].ToString() + ","))
                                        if (sDuplicateDisplays == string.Empty)
                                            sDuplicateDisplays = oDs.Tables[0].Rows[i]["LOV_DISPLAY"].ToString();
                                        else
                                            sDuplicateDisplays = sDuplicateDisplays + "," + oDs.Tables[0].Rows[i]["LOV_DISPLAY"].ToString();
                              }
                              else
                                   oDs.Tables[0].Rows[i]["SELECTED"] = iSelect;
                            }
                        }
                        else
                        { oDs.Tables[0].Rows[i]["SELECTED"] = iSelect; }

                    }

                    oDs.Tables[0].AcceptChanges();

                    if (sDuplicateDisplays.Length > 0)
                    {
                        sMsg = string.Empty;
                        // The message text for key M_9525 has its <<LOVVALUE>> marker replaced
                        // with the comma-separated duplicate texts.
                        sMsg = WMsg.MsgManager.GetMessage("M_9525");
                        sMsg = sMsg.Replace("<<LOVVALUE>>", sDuplicateDisplays);
                        MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    oDs.AcceptChanges();
                }
            }
            catch (Exception oExc)
            {
                try
                {
                    oTools.ErrorLog(oExc.ToString(), oExc.Message, " chkSelect_CheckedChanged ",
                                this.Name, " CustomProperties");
                }
                catch { }
            }
        }

        /// <summary>
        /// Double-clicking a data row ticks it unless a different LOV with the same LOV_VALUE is
        /// already ticked, then confirms the selection right away.
        /// </summary>
        private void gcLOVSelect_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // Negative handles, such as the auto filter row, are skipped so a click there does
                // not confirm anything.
                if (gvLOVSelect.FocusedRowHandle > -1)
                {
                    DataRow dataRow = gvLOVSelect.GetDataRow(gvLOVSelect.FocusedRowHandle);
                    if (dataRow != null)
                    {
                        DataRow[] oRow = oDs.Tables[0].Select("SELECTED=1 AND LOV_ID <>" + dataRow["LOV_ID"].ToString() +" AND LOV_VALUE='" + oTools.CompileSQL(dataRow["LOV_VALUE"].ToString()) + "'");
                        // The string "1" is converted by the DataColumn to the column's type when
                        // stored.
                        if (oRow.Length == 0)
                            dataRow["SELECTED"] = "1";
                    }
                    SelectLOV();
                    this.DialogResult = DialogResult.OK;
                }
            }
            catch (Exception oExc)
            {
                MessageBox.Show(oExc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        //check/uncheck checkbox in lov grid
        private void repositoryItemCheckEdit1_Click(object sender, EventArgs e)
        {
            // Toggles SELECTED of the focused row between 0 and 1; any other stored value is left
            // as it is.
            if (gvLOVSelect.FocusedRowHandle > 0 && gvLOVSelect.FocusedRowHandle < oDs.Tables[0].Rows.Count)
            {
                DataRow oRow = gvLOVSelect.GetDataRow(gvLOVSelect.FocusedRowHandle);
                if (oRow["SELECTED"].ToString() == "0")
                    oRow["SELECTED"] = 1;
                else if (oRow["SELECTED"].ToString() == "1")
                    oRow["SELECTED"] = 0;

                oDs.AcceptChanges();
            }

        }
        #endregion

        /// <summary>
        /// Opens the LOV maintenance form for this class and characteristic, then reloads the list
        /// and re-ticks the rows that were ticked before.
        /// </summary>
        private void tbsNew_Click(object sender, EventArgs e)
        {
           
            string[] sSQL = new string[1];
            DataSet oDsChar = new DataSet();
            DataRow[] oRowsArr = null;

            string sErr = string.Empty;
            string sDataType = string.Empty;
            int iRetval = -1;
            int iType = -1;
            int iWidth = -1;
            int iDecimel = -1;
            int iIsAdmin = 1;

            try
            {
                // Reads the characteristic's type, width and scale so the maintenance form can
                // check new values.
                sSQL[0] = "*, SELECT DATA_TYPE,FIELD_SIZE,DECIMAL_SIZE FROM CUSTOM_CHAR_MSTR WHERE CHAR_ID=" + iCharId;
                iRetval = oTools.GetData(oTools.Native, sSQL, ref oDsChar, ref sErr);
                if (iRetval == -1)
                    throw new Exception(sErr);
                if (oDsChar != null && oDsChar.Tables.Count > 0 && oDsChar.Tables[0].Rows.Count > 0)
                {
                    int.TryParse(oDsChar.Tables[0].Rows[0]["DATA_TYPE"].ToString(), out iType);
                    // Types 0 to 3 map to Number, Text, Decimal and Date; any other value leaves
                    // sDataType empty.
                    switch (iType)
                    {
                        case 0:
                            sDataType = "Number";
                            break;
                        case 1:
                            sDataType = "Text";
                            break;
                        case 2:
                            sDataType = "Decimal";
                            break;
                        case 3:
                            sDataType = "Date";
                            break;


                    }

                    int.TryParse(oDsChar.Tables[0].Rows[0]["FIELD_SIZE"].ToString(), out iWidth);
                    int.TryParse(oDsChar.Tables[0].Rows[0]["DECIMAL_SIZE"].ToString(), out iDecimel);
                }

                // Posting the editor first makes a tick still being edited count as selected.
                gcLOVSelect.FocusedView.PostEditor();
                oDs.Tables[0].AcceptChanges();
                oRowsArr = oDs.Tables[0].Select("SELECTED = 1 ");
                if (oRowsArr != null && oRowsArr.Length > 0)
                {
                    sLOVvalues = string.Empty;
                    // Builds the comma list from LOV_VALUE, e.g. "10,20"; the reload below matches
                    // that list against LOV_DISPLAY.
                    for (int i = 0; i < oRowsArr.Length; i++)
                    {
                        if (sLOVvalues.Length == 0)
                            sLOVvalues = oRowsArr[i]["LOV_VALUE"].ToString();
                        else
                            sLOVvalues = sLOVvalues + "," + oRowsArr[i]["LOV_VALUE"].ToString();
                    }
                }
                // iIsAdmin is always 1 here; access to this button was decided earlier by
                // SetAdminAccess.
                frmClassCharLov objfrmClassCharLov = new frmClassCharLov(iIsAdmin, ref oTools, iClassId, iCharId);
                objfrmClassCharLov.StartPosition = FormStartPosition.CenterScreen;
                objfrmClassCharLov.sDataType = sDataType;
                objfrmClassCharLov.iWidth = iWidth;
                objfrmClassCharLov.iDecimel = iDecimel;

                //Disable change order when order id exists
                if (iOrderID > 0)
                {
                    objfrmClassCharLov.iOrderId = iOrderID;
                    if (iOrderID > 0 && iClassId > 0)
                    {
                        string sSQLIDAssigned = string.Empty;
                        string sVal = string.Format(@"SELECT count(*) CNT
                            FROM CUSTOM_LOV_MSTR CLM 
                            INNER JOIN CUSTOM_CHAR_MSTR ON CUSTOM_CHAR_MSTR.CHAR_ID=CLM.CHAR_ID   
                            INNER JOIN CUSTOM_CLASS_MSTR CCM ON CCM.CLASS_ID=CLM.CLASS_ID  
                            INNER JOIN CUSTOM_PROJECT_LOV CPV on CPV.LOV_ID=CLM.LOV_ID AND CPV.ORDER_ID={0} 
                            WHERE  CUSTOM_CHAR_MSTR.CHAR_ID = {1} AND CCM.CLASS_ID={2}  ", iOrderID, iCharId, iClassId);
                        oTools.GetFieldValue(sVal, ref sSQLIDAssigned, ref sErr);

                        if (oTools.ConvertToInt(sSQLIDAssigned) > 0)
                        {
                            objfrmClassCharLov.bCanChangeOrder = false;
                        }
                        else
                        {
                            objfrmClassCharLov.bCanChangeOrder = true;
                        }

                    }
                }
                objfrmClassCharLov.ShowDialog();

                // Makes the next LoadLov run the sLOVvalues highlight pass even if no caller flag
                // is set.
                bfromNewLov = true;

                // Recall value lov dataset to select value selected in custom lov form list
                if (oDs != null && oDs.Tables.Count > 0)
                {
                    oDtCharLov = new DataTable();
                    if (oDs.Tables[0].Rows.Count > 0)
                    {
                        try
                        {
                            oDtCharLov = oDs.Tables[0].Clone();
                            // CopyToDataTable throws when no row is ticked; the empty catch then
                            // leaves the schema-only clone with no rows, so LoadLov skips the
                            // pre-tick by id.
                            oDtCharLov = oDs.Tables[0].Select("SELECTED=1").CopyToDataTable();
                        }
                        catch
                        { }
                    }
                }

                // Reloads with bRefresh false so the new value appears and the earlier ticks come
                // back.
                LoadLov((int)iClassId, (int)iCharId, false, ref sErr);
            }
            catch (Exception oExc)
            {
                // Only exceptions with a message are shown; every exception is also logged.
                if (oExc.Message.Length > 0)
                    MessageBox.Show(oExc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                try
                {
                    oTools.ErrorLog(oExc.ToString(), oExc.Message, " tbsNew_Click ",
                                    this.Name, " CustomProperties");
                }
                catch { }
            }
            finally
            {
                oRowsArr = null;
                oDsChar = null;
                sSQL = null;
            }
        }

        /// <summary>
        /// Handles a click on the grid's check box: toggles SELECTED of the focused row, then
        /// unticks it again with a warning if another ticked row has the same LOV_VALUE. Example:
        /// "Red" is ticked; ticking a second "Red" finds two ticked rows, warns and reverts the
        /// second one.
        /// </summary>
        private void repositoryItemCheckEdit2_Click(object sender, EventArgs e)
        {
            DataRow[] oRow = null;
            try
            {
                // Handles from 0 up to the row count minus one are accepted, so the auto filter
                // row and rows past the table are ignored.
                if (gvLOVSelect.FocusedRowHandle >= 0 && gvLOVSelect.FocusedRowHandle < oDs.Tables[0].Rows.Count)
                {
                    DataRow oDr = gvLOVSelect.GetDataRow(gvLOVSelect.FocusedRowHandle);
                    if (oDr["SELECTED"].ToString() == "0")
                        oDr["SELECTED"] = 1;
                    else if (oDr["SELECTED"].ToString() == "1")
                        oDr["SELECTED"] = 0;

                    oRow = oDs.Tables[0].Select("SELECTED =1 AND LOV_VALUE= '" + oTools.CompileSQL(oDr["LOV_VALUE"].ToString()) + "'");
                    if (oRow != null && oRow.Length > 1)
                    {
                        MessageBox.Show("Duplicate LOV's cannot be selected.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        if (oDr["SELECTED"].ToString() == "1")
                            oDr["SELECTED"] = 0;
                    }

                    // Errors here are dropped silently, leaving the row in whatever state it
                    // reached.
                    oDs.AcceptChanges();
                }
            }
            catch { }
        }
       }
}
