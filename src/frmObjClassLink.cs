/*
 * Maintains OBJ_TYPE_CLASS rows that tie a class (CL_ID from CLASS_MSTR) to the kind of object
 * chosen in the combo box. The object can be a document type code, an order type id, a task group
 * id or a part group code, or the kind can be marked only by the ISORDER or ISWBS flag. Changing
 * the combo fills the upper tree with objects of that kind. Selecting or focusing one runs
 * selectionChanged, which loads every class having rows in CLASS_CHAR_MSTR, ticks those already
 * linked and marks them ROW_STATUS 'O'. The add button runs UpdateClass, which turns ticked new
 * rows into INSERTs and unticked 'O' rows into DELETEs, while the delete button removes one
 * selected link. Every load reuses the shared oDs field, so what oDs.Tables[0] holds depends on
 * which load ran last.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Reflection;
using WMsg;
using Shared;
using WSecurity;
using FileManager;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;

namespace CustomProperties
{
	/// <summary>
	/// Links property classes to object types.
	/// </summary>
	public class frmObjClassLink : System.Windows.Forms.Form
	{
		#region Fields
		//------------------------------------------------------------------------
		
		private System.ComponentModel.IContainer components;
       
		/// <summary>
		/// Object-kind picker. Its trimmed text selects the SQL, the branch and the OBJ_TYPE_CLASS
		/// key column used by every load and save method below.
		/// </summary>
		private System.Windows.Forms.ComboBox cboObjectType;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Upper tree listing objects of the chosen kind through its ID and DESCR columns.
		/// Selection[0]["ID"] of this tree supplies the key value written to or deleted from
		/// OBJ_TYPE_CLASS.
		/// </summary>
		private DevExpress.XtraTreeList.TreeList xtlObjectType;
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.Button btnDeleteClass;
		private System.Windows.Forms.Button btnAddClass;
        /// <summary>
        /// Shared dataset reused by FillTreeList, selectionChanged, SearchClass and the combo
        /// handler. After an object-kind change, table 0 holds ID/DESCR rows. After
        /// selectionChanged, table 0 holds the class list (CHK, ROW_STATUS, CL_ID, CL_DESCR) and
        /// table 1 the existing links.
        /// </summary>
        private System.Data.DataSet oDs = new DataSet();
        private System.Data.DataSet oDsClass = new DataSet();
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDesc;
        private GroupBox groupBox1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcrow;
        /// <summary>
        /// Check editor for the CHK column: 0 is unticked, 1 ticked and 2 grayed. Grayed is only
        /// set for mixed results when several document types are selected, and UpdateClass acts on
        /// no row whose CHK is 2.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rptclass;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcChk;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcrowstatus;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcClassId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcClassDes;
        /// <summary>
        /// Lower, multi-select tree of classes. The CHK and ROW_STATUS values of its nodes drive
        /// UpdateClass, and its selection drives DeleteClass.
        /// </summary>
        private DevExpress.XtraTreeList.TreeList xtlClass_char_View;
        /// <summary>
        /// Helper through which the form runs all queries, statement execution, messages and error
        /// logging.
        /// </summary>
        private Shared.Tools oTools;
        /// <summary>
        /// Flags for the multi-document comparison in selectionChanged. bDiff records that the last
        /// compared pair of link rows had different CL_ID values; bDiffzero records that some
        /// selected document type had no links at all.
        /// </summary>
        bool bDiff;
        bool bDiffzero;
		//------------------------------------------------------------------------

		#endregion		

		#region Constructor Destructor
		//------------------------------------------------------------------------
        public frmObjClassLink(string sExplorer, ref Shared.Tools roTools)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Kept for every later database, message and logging call; the constructor receives it
            // by reference from the caller.
            oTools = roTools;

            // For Oracle, the designer's decimal check values are replaced with int 1 and 0, so a
            // CHK value that arrives as an integer still matches the ticked or unticked state of
            // the editor.
            if (oTools.DB_Type == Shared.Enumerators.ControlData.DatabaseType.Oracle)
            {
                rptclass.ValueChecked = 1;
                rptclass.ValueUnchecked = 0;
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only on an explicit Dispose call, not when running from a
			// finalizer.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		//------------------------------------------------------------------------

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmObjClassLink));
            this.cboObjectType = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.xtlObjectType = new DevExpress.XtraTreeList.TreeList();
            this.tlcrow = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDesc = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnDeleteClass = new System.Windows.Forms.Button();
            this.btnAddClass = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rptclass = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.tlcChk = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcrowstatus = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcClassId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcClassDes = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.xtlClass_char_View = new DevExpress.XtraTreeList.TreeList();
            ((System.ComponentModel.ISupportInitialize)(this.xtlObjectType)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rptclass)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlClass_char_View)).BeginInit();
            this.SuspendLayout();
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
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // xtlObjectType
            // 
            this.xtlObjectType.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcrow,
            this.tlcID,
            this.tlcDesc});
            resources.ApplyResources(this.xtlObjectType, "xtlObjectType");
            this.xtlObjectType.Name = "xtlObjectType";
            this.xtlObjectType.OptionsBehavior.Editable = false;
            this.xtlObjectType.OptionsMenu.EnableColumnMenu = false;
            this.xtlObjectType.OptionsMenu.EnableFooterMenu = false;
            this.xtlObjectType.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlObjectType.OptionsView.ShowIndicator = false;
            this.xtlObjectType.OptionsView.ShowRoot = false;
            this.xtlObjectType.AfterFocusNode += new DevExpress.XtraTreeList.NodeEventHandler(this.xtlObjectType_AfterFocusNode);
            this.xtlObjectType.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.xtlObjectType_FocusedNodeChanged);
            this.xtlObjectType.SelectionChanged += new System.EventHandler(this.xtlObjectType_SelectionChanged);
            // 
            // tlcrow
            // 
            resources.ApplyResources(this.tlcrow, "tlcrow");
            this.tlcrow.FieldName = "ROW_STATUS";
            this.tlcrow.Name = "tlcrow";
            // 
            // tlcID
            // 
            this.tlcID.FieldName = "ID";
            this.tlcID.Name = "tlcID";
            this.tlcID.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcDesc
            // 
            resources.ApplyResources(this.tlcDesc, "tlcDesc");
            this.tlcDesc.FieldName = "DESCR";
            this.tlcDesc.Name = "tlcDesc";
            this.tlcDesc.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDesc.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // btnExit
            // 
            resources.ApplyResources(this.btnExit, "btnExit");
            this.btnExit.Name = "btnExit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnDeleteClass
            // 
            resources.ApplyResources(this.btnDeleteClass, "btnDeleteClass");
            this.btnDeleteClass.Name = "btnDeleteClass";
            this.btnDeleteClass.Click += new System.EventHandler(this.btnDeleteClass_Click);
            // 
            // btnAddClass
            // 
            resources.ApplyResources(this.btnAddClass, "btnAddClass");
            this.btnAddClass.Name = "btnAddClass";
            this.btnAddClass.Click += new System.EventHandler(this.btnAddClass_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cboObjectType);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
            // 
            // rptclass
            // 
            this.rptclass.AllowGrayed = true;
            resources.ApplyResources(this.rptclass, "rptclass");
            this.rptclass.Name = "rptclass";
            this.rptclass.ValueChecked = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.rptclass.ValueGrayed = 2;
            this.rptclass.ValueUnchecked = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.rptclass.CheckedChanged += new System.EventHandler(this.rptclass_CheckedChanged);
            // 
            // tlcChk
            // 
            this.tlcChk.ColumnEdit = this.rptclass;
            this.tlcChk.FieldName = "CHK";
            this.tlcChk.Name = "tlcChk";
            resources.ApplyResources(this.tlcChk, "tlcChk");
            // 
            // tlcrowstatus
            // 
            resources.ApplyResources(this.tlcrowstatus, "tlcrowstatus");
            this.tlcrowstatus.FieldName = "ROW_STATUS";
            this.tlcrowstatus.Name = "tlcrowstatus";
            // 
            // tlcClassId
            // 
            this.tlcClassId.FieldName = "CL_ID";
            this.tlcClassId.Name = "tlcClassId";
            this.tlcClassId.OptionsColumn.AllowEdit = false;
            this.tlcClassId.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcClassId.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcClassDes
            // 
            resources.ApplyResources(this.tlcClassDes, "tlcClassDes");
            this.tlcClassDes.FieldName = "CL_DESCR";
            this.tlcClassDes.Name = "tlcClassDes";
            this.tlcClassDes.OptionsColumn.AllowEdit = false;
            this.tlcClassDes.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcClassDes.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // xtlClass_char_View
            // 
            this.xtlClass_char_View.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcChk,
            this.tlcrowstatus,
            this.tlcClassId,
            this.tlcClassDes});
            resources.ApplyResources(this.xtlClass_char_View, "xtlClass_char_View");
            this.xtlClass_char_View.Name = "xtlClass_char_View";
            this.xtlClass_char_View.OptionsMenu.EnableColumnMenu = false;
            this.xtlClass_char_View.OptionsMenu.EnableFooterMenu = false;
            this.xtlClass_char_View.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlClass_char_View.OptionsSelection.MultiSelect = true;
            this.xtlClass_char_View.OptionsView.ShowIndicator = false;
            this.xtlClass_char_View.OptionsView.ShowRoot = false;
            this.xtlClass_char_View.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rptclass});
            this.xtlClass_char_View.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.xtlClass_char_View_FocusedNodeChanged);
            this.xtlClass_char_View.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.xtlClass_char_View_CellValueChanged);
            // 
            // frmObjClassLink
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnAddClass);
            this.Controls.Add(this.btnDeleteClass);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.xtlObjectType);
            this.Controls.Add(this.xtlClass_char_View);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmObjClassLink";
            this.ShowInTaskbar = false;
            this.Activated += new System.EventHandler(this.frmObjClassLink_Activated);
            this.Load += new System.EventHandler(this.frmObjClassLink_Load);
            ((System.ComponentModel.ISupportInitialize)(this.xtlObjectType)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rptclass)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlClass_char_View)).EndInit();
            this.ResumeLayout(false);
		}
		#endregion

		#region Methods
		//------------------------------------------------------------------------
        private int FillTreeList(ref string[] rsSql, ref string sErr)
        {
            // Starts at -1, so any path that neither loads nor builds data reports failure.
            // Callers treat only a result of 1 as success.
            int nRec = -1;
            string[] sSQL = rsSql;

            try
            {
                // Project and WBS have no object table to read, so a one-row table is built in
                // memory and the SQL passed in is ignored. Because this test reads the combo text,
                // selectionChanged must not send the Project or WBS class query through this
                // method.
                if ((cboObjectType.Text.Trim() == "Project") || (cboObjectType.Text.Trim() == "WBS"))
                {
                    // A new DataSet replaces oDs, so tables built by earlier loads are no longer
                    // part of it.
                    oDs = new DataSet();
                    DataColumn odc;
                    DataTable otable = new DataTable();
                    odc = new DataColumn("ID");
                    odc.DataType = System.Type.GetType("System.Int32");
                    odc.DefaultValue = 0;
                    otable.Columns.Add(odc);
                    odc = new DataColumn("DESCR");
                    odc.DataType = System.Type.GetType("System.String");
                    otable.Columns.Add(odc);
                    oDs.Tables.Add(otable);
                    DataRow orow = oDs.Tables[0].NewRow();
                    // This ID is never written for these kinds; their OBJ_TYPE_CLASS rows use the
                    // ISORDER or ISWBS flag instead.
                    orow["ID"] = 1;
                    if (cboObjectType.Text.Trim() == "Project")
                    {
                        orow["DESCR"] = "ORDER";
                    }
                    if (cboObjectType.Text.Trim() == "WBS")
                    {
                        orow["DESCR"] = "WBS";
                    }
                    oDs.Tables[0].Rows.Add(orow);
                    // Accepting changes leaves the built row in the unchanged state, the same as
                    // rows read from the database.
                    oDs.AcceptChanges();
                    nRec = 1;
                }
                else
                {                    
                    // Other kinds run the given query into oDs. On any result but 1, the helper's
                    // error text is shown here and the result is passed back unchanged to the
                    // caller.
                    nRec = oTools.GetData(oTools.Native, sSQL, ref oDs, ref sErr);
                    if (nRec != 1)
                    {
                        MessageBox.Show(sErr, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        goto CleanUp;
                    }
                }
            }
            catch (System.Exception exc)
            {
                // Exceptions are shown and logged, and the logging call has its own guard so a
                // failure there cannot escape. nRec keeps whatever value it had reached.
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "", this.Name, "CustomProperties");
                }
                catch
                {
                }
            }

        CleanUp:
            return nRec;
        }

        /// <summary>
        /// Saves the tick state of the lower tree for the selected object. A node that is ticked
        /// with ROW_STATUS 'N' (not linked when loaded) becomes an INSERT, and these are collected
        /// for one batch at the end. A node that is unticked with 'O' (linked when loaded) becomes
        /// a DELETE that runs at once. Any other combination, including grayed 2, is left alone.
        /// Returns the last ExecuteSQL result, or -1 if it stopped before executing anything.
        /// </summary>
        private int UpdateClass()
        {
            int nRecAffc = -1;
            int nRecords=0;
            // One-element array reused for each immediate DELETE.
            string[] sqlDel = new string[1]; ;
            sqlDel[0] = "";
            int nLink_Id=0;
            string sErr = "";

            string[] sSql = null;
            string[] sql = new string[1];
            string sSql1 = "";
            string sType = "";
            // INSERT statements gathered during the node walk and executed together after it.
            System.Collections.ArrayList arStatement = new ArrayList(0);
            System.Collections.ArrayList arDel = new ArrayList(0);
            DataSet odsChar = new DataSet();
           
            try
            {
                // SelectedItem must be set; a null item throws and the catch below handles it.
                sType = cboObjectType.SelectedItem.ToString().Trim();
                switch (sType)
                {
                    case "Document":
                        // GetMaxID returns MAX(LINK_ID)+1, 1 for an empty table or 0 on failure,
                        // so any value below 1 stops the save before any statement runs.
                        nLink_Id = GetMaxID("OBJ_TYPE_CLASS", "LINK_ID");
                        if (nLink_Id < 1)
                        {
                            goto CleanUp;
                        }
                        // Nodes are walked in tree order. The selection test is repeated for each
                        // node, so with no selected object type no statement is built at all.
                        foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in xtlClass_char_View.Nodes)
                        {
                            
                            if ((this.xtlObjectType.Selection.Count > 0) )
                            {
                            // Example: with MAX(LINK_ID) at 7, GetMaxID returns 8. The counter is
                            // raised before each INSERT, so the first new link gets 9 and the next
                            // 10.
                            if ((Convert.ToInt32(node["CHK"]) == 1) && (node["ROW_STATUS"].ToString() == "N"))
                            {
                                nLink_Id = nLink_Id + 1;

                                // The selected node's ID is the document type code: it passes
                                // through CompileSQL and is quoted as text, while CL_ID goes in as
                                // an integer.
                                sSql1 = "INSERT INTO OBJ_TYPE_CLASS (LINK_ID, CL_ID, DOCTYP_CODE) VALUES ( " + nLink_Id + " ," + Convert.ToInt32(node["CL_ID"].ToString()) + ",'" + oTools.CompileSQL(xtlObjectType.Selection[0]["ID"].ToString().Trim()) + "')";

                                // Capacity is raised by one before each Add, so it stays equal to
                                // the number of statements and serves as the count when they are
                                // copied out below.
                                arStatement.Capacity = arStatement.Capacity + 1;
                                arStatement.Add(sSql1);

                            }

                            else if ((Convert.ToInt32(node["CHK"]) == 0) && (node["ROW_STATUS"].ToString() == "O"))
                            {
                                // Deletes are not batched; each one runs immediately, so they are
                                // already applied even if the later INSERT batch fails.
                                sqlDel[0] = "DELETE FROM OBJ_TYPE_CLASS WHERE DOCTYP_CODE= '" + oTools.CompileSQL(xtlObjectType.Selection[0]["ID"].ToString().Trim()) + "' AND CL_ID =" + Convert.ToInt32(node["CL_ID"].ToString());
                                nRecAffc = oTools.ExecuteSQL(this.oTools.Native, sqlDel, ref sql, ref sErr);
                                // Each delete whose result is not 1 is counted, and that count
                                // feeds the warning below.
                                if(nRecAffc != 1)
                                {
                                    nRecords++;
                                }
                            }
                            }
                        }
                        // The in-use warning appears only when more than one delete returned
                        // something other than 1. The inserts still run afterwards either way.
                        if (nRecords > 1)
                        {
                            MessageBox.Show(this.oTools.GetMessage("\nERROR: Data is used by other modules, cannot proceed", 500014, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        }
                        // The batch array is sized by the number of tree nodes, which is at least
                        // the number of inserts; any slots past the last statement stay null.
                        sSql = new string[xtlClass_char_View.Nodes.Count];
                        for (int i = 0; i < arStatement.Capacity; i++)
                        {
                            sSql[i] = arStatement[i].ToString();
                        }
                        // All collected INSERTs run in one ExecuteSQL call. Any result other than
                        // 1 shows the error and skips the reload at the end of the method.
                        nRecAffc = oTools.ExecuteSQL(this.oTools.Native, sSql, ref sql, ref sErr);
                        if (nRecAffc != 1)
                        {
                            MessageBox.Show(sErr, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            goto CleanUp;
                        }

                        // Message M_4369 is shown after a successful batch, with the warning icon
                        // the form uses throughout.
                        MessageBox.Show(MsgManager.GetMessage("M_4369"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                       break;

                    // Project links carry no object key: ISORDER is set to 1, and the selected
                    // node only has to exist.
                    case "Project":
                        nLink_Id = GetMaxID("OBJ_TYPE_CLASS", "LINK_ID");

                        if (nLink_Id < 1)
                        {
                            goto CleanUp;
                        }
                        foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in xtlClass_char_View.Nodes)
                        {

                            if ((this.xtlObjectType.Selection.Count > 0))
                            {
                                if ((Convert.ToInt32(node["CHK"]) == 1) && (node["ROW_STATUS"].ToString() == "N"))
                                {
                                    nLink_Id = nLink_Id + 1;

                                    // int.Parse("1") is concatenated as 1. For class 12 and link 9
                                    // this gives VALUES ( 9 ,12,'1').
                                    sSql1 = "INSERT INTO OBJ_TYPE_CLASS (LINK_ID, CL_ID, ISORDER) VALUES ( " + nLink_Id + " ," + Convert.ToInt32(node["CL_ID"].ToString()) + ",'" + int.Parse("1") + "')";

                                    arStatement.Capacity = arStatement.Capacity + 1;
                                    arStatement.Add(sSql1);

                                }

                                else if ((Convert.ToInt32(node["CHK"]) == 0) && (node["ROW_STATUS"].ToString() == "O"))
                                {
                                    // This removes the class from the Project kind as a whole,
                                    // because only ISORDER and CL_ID identify the row.
                                    sqlDel[0] = "DELETE FROM OBJ_TYPE_CLASS WHERE (ISORDER = 1) AND CL_ID =" + (Convert.ToInt32(node["CL_ID"].ToString()));
                                    nRecAffc = oTools.ExecuteSQL(this.oTools.Native, sqlDel, ref sql, ref sErr);
                                    if (nRecAffc != 1)
                                    {
                                        nRecords++;
                                    }
                                }
                            }
                        }
                        if (nRecords > 1)
                        {
                            MessageBox.Show(this.oTools.GetMessage("\nERROR: Data is used by other modules, cannot proceed", 500015, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        }
                        sSql = new string[xtlClass_char_View.Nodes.Count];
                        for (int i = 0; i < arStatement.Capacity; i++)
                        {
                            sSql[i] = arStatement[i].ToString();
                        }
                        nRecAffc = oTools.ExecuteSQL(this.oTools.Native, sSql, ref sql, ref sErr);
                        if (nRecAffc != 1)
                        {
                            MessageBox.Show(sErr, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            goto CleanUp;
                        }

                        MessageBox.Show(MsgManager.GetMessage("M_4369"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        break;

                    // WBS mirrors Project, with the ISWBS flag in place of ISORDER.
                    case "WBS":
                        nLink_Id = GetMaxID("OBJ_TYPE_CLASS", "LINK_ID");

                        if (nLink_Id < 1)
                        {
                            goto CleanUp;
                        }
                        foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in xtlClass_char_View.Nodes)
                        {

                            if ((this.xtlObjectType.Selection.Count > 0))
                            {
                                if ((Convert.ToInt32(node["CHK"]) == 1) && (node["ROW_STATUS"].ToString() == "N"))
                                {
                                    nLink_Id = nLink_Id + 1;

                                    sSql1 = "INSERT INTO OBJ_TYPE_CLASS (LINK_ID, CL_ID, ISWBS) VALUES ( " + nLink_Id + " ," + Convert.ToInt32(node["CL_ID"].ToString()) + ",'" + int.Parse("1") + "')";

                                    arStatement.Capacity = arStatement.Capacity + 1;
                                    arStatement.Add(sSql1);

                                }

                                else if ((Convert.ToInt32(node["CHK"]) == 0) && (node["ROW_STATUS"].ToString() == "O"))
                                {
                                    sqlDel[0] = "DELETE FROM OBJ_TYPE_CLASS WHERE  (ISWBS = 1) AND (CL_ID = " + Convert.ToInt32(node["CL_ID"].ToString()) + ")";
                                    nRecAffc = oTools.ExecuteSQL(this.oTools.Native, sqlDel, ref sql, ref sErr);
                                    if (nRecAffc != 1)
                                    {
                                        nRecords++;
                                    }
                                }
                            }
                        }
                        if (nRecords > 1)
                        {
                            MessageBox.Show(this.oTools.GetMessage("\nERROR: Data is used by other modules, cannot proceed", 500016, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        }
                        sSql = new string[xtlClass_char_View.Nodes.Count];
                        for (int i = 0; i < arStatement.Capacity; i++)
                        {
                            sSql[i] = arStatement[i].ToString();
                        }
                        nRecAffc = oTools.ExecuteSQL(this.oTools.Native, sSql, ref sql, ref sErr);
                        if (nRecAffc != 1)
                        {
                            MessageBox.Show(sErr, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            goto CleanUp;
                        }

                        MessageBox.Show(MsgManager.GetMessage("M_4369"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;

                    // Project Line Item keys on ORDTYP_ID, parsed as an integer from the selected
                    // ID. A non-numeric ID throws FormatException, which the catch shows and logs,
                    // after any earlier deletes have already run.
                    case "Project Line Item":
                        nLink_Id = GetMaxID("OBJ_TYPE_CLASS", "LINK_ID");
                      
                        if (nLink_Id < 1)
                        {
                            goto CleanUp;
                        }
                        foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in xtlClass_char_View.Nodes)
                        {
                            
                            if ((this.xtlObjectType.Selection.Count > 0) )
                            {
                            if ((Convert.ToInt32(node["CHK"]) == 1) && (node["ROW_STATUS"].ToString() == "N"))
                            {
                                nLink_Id = nLink_Id + 1;

                                sSql1 = "INSERT INTO OBJ_TYPE_CLASS (LINK_ID, CL_ID, ORDTYP_ID) VALUES ( " + nLink_Id + " ," + Convert.ToInt32(node["CL_ID"].ToString()) + ",'" + int.Parse(oTools.CompileSQL(xtlObjectType.Selection[0]["ID"].ToString())) + "')";

                                arStatement.Capacity = arStatement.Capacity + 1;
                                arStatement.Add(sSql1);

                            }

                            else if ((Convert.ToInt32(node["CHK"]) == 0) && (node["ROW_STATUS"].ToString() == "O"))
                            {
                                // Both values are parsed as integers and then quoted, so the
                                // DELETE compares them to text literals, for example ORDTYP_ID=
                                // '3'  AND CL_ID='12'.
                                sqlDel[0] = "DELETE FROM OBJ_TYPE_CLASS WHERE ORDTYP_ID= " + "'" + int.Parse(oTools.CompileSQL(xtlObjectType.Selection[0]["ID"].ToString().Trim())) + "'" + "  AND CL_ID=" + "'" + int.Parse(node["CL_ID"].ToString().Trim()) + "'";
                                nRecAffc= oTools.ExecuteSQL(this.oTools.Native, sqlDel ,ref sql, ref sErr);
                                if(nRecAffc != 1)
                                {
                                    nRecords++;
                                }
                            }
                            }
                        }
                        if (nRecords > 1)
                        {
                            MessageBox.Show(this.oTools.GetMessage("\nERROR: Data is used by other modules, cannot proceed", 500017, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        }
                        sSql = new string[xtlClass_char_View.Nodes.Count];
                        for (int i = 0; i < arStatement.Capacity; i++)
                        {
                            sSql[i] = arStatement[i].ToString();
                        }
                        nRecAffc = oTools.ExecuteSQL(this.oTools.Native, sSql, ref sql, ref sErr);
                        if (nRecAffc != 1)
                        {
                            MessageBox.Show(sErr, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            goto CleanUp;
                        }

                        MessageBox.Show(MsgManager.GetMessage("M_4369"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;

                    // Task keys on TSKTYP_ID in the same way as Project Line Item, with the same
                    // integer parsing of the selected ID.
                    case "Task":
                        nLink_Id = GetMaxID("OBJ_TYPE_CLASS", "LINK_ID");
                        if (nLink_Id < 1)
                        {
                            goto CleanUp;
                        }
                        foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in xtlClass_char_View.Nodes)
                        {
                            
                            if ((this.xtlObjectType.Selection.Count > 0) )
                            {
                                if ((Convert.ToInt32(node["CHK"]) == 1) && (node["ROW_STATUS"].ToString() == "N"))
                                {
                                    nLink_Id = nLink_Id + 1;

                                    sSql1 = "INSERT INTO OBJ_TYPE_CLASS (LINK_ID, CL_ID, TSKTYP_ID) VALUES ( " + nLink_Id + " ," + Convert.ToInt32(node["CL_ID"].ToString()) + ",'" + int.Parse(oTools.CompileSQL(xtlObjectType.Selection[0]["ID"].ToString())) + "' )";

                                    arStatement.Capacity = arStatement.Capacity + 1;
                                    arStatement.Add(sSql1);
                                }

                            else if((Convert.ToInt32(node["CHK"]) == 0) && (node["ROW_STATUS"].ToString() == "O"))
                            {
                                sqlDel[0] = " DELETE FROM OBJ_TYPE_CLASS WHERE TSKTYP_ID=  " + "'" + int.Parse(oTools.CompileSQL(xtlObjectType.Selection[0]["ID"].ToString().Trim())) + "'" + " AND CL_ID= " + "'" + int.Parse(node["CL_ID"].ToString().Trim()) + "'";
                                nRecAffc= oTools.ExecuteSQL(this.oTools.Native, sqlDel, ref sql, ref sErr);
                                if(nRecAffc != 1)
                                {
                                    nRecords++;
                                }
                            }
                          }
                        }
                            if (nRecords > 1)
                            {
                                MessageBox.Show(this.oTools.GetMessage("\nERROR: Data is used by other modules, cannot proceed", 500018, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                            }
                            sSql = new string[xtlClass_char_View.Nodes.Count];
                            for (int i = 0; i < arStatement.Capacity; i++)
                            {
                                sSql[i] = arStatement[i].ToString();
                            }
                            nRecAffc = oTools.ExecuteSQL(this.oTools.Native, sSql, ref sql, ref sErr);
                            if (nRecAffc != 1)
                            {
                                MessageBox.Show(sErr, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                goto CleanUp;
                            }

                            MessageBox.Show(MsgManager.GetMessage("M_4369"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;

                    // Part Group keys on the text column PARTGROUP_CODE, quoted as in the Document
                    // case.
                    case "Part Group":
                        nLink_Id = GetMaxID("OBJ_TYPE_CLASS", "LINK_ID");
                       
                        if (nLink_Id < 1)
                        {
                            goto CleanUp;
                        }
                        foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in xtlClass_char_View.Nodes)
                        {
                           
                            if ((this.xtlObjectType.Selection.Count > 0))
                            {
                            if ((Convert.ToInt32(node["CHK"]) == 1) && (node["ROW_STATUS"].ToString() == "N"))
                            {
                                nLink_Id = nLink_Id + 1;

                                sSql1 = "INSERT INTO OBJ_TYPE_CLASS (LINK_ID, CL_ID, PARTGROUP_CODE) VALUES ( " + nLink_Id + " ," + Convert.ToInt32(node["CL_ID"].ToString()) + ",'" + oTools.CompileSQL(xtlObjectType.Selection[0]["ID"].ToString()) + "' )";

                                arStatement.Capacity = arStatement.Capacity + 1;
                                arStatement.Add(sSql1);

                            }

                            else if ((Convert.ToInt32(node["CHK"]) == 0) && (node["ROW_STATUS"].ToString() == "O"))
                            {
                                sqlDel[0] = " DELETE FROM OBJ_TYPE_CLASS WHERE PARTGROUP_CODE=  " + "'" + oTools.CompileSQL(xtlObjectType.Selection[0]["ID"].ToString().Trim()) + "'" + "AND CL_ID= " + int.Parse(node["CL_ID"].ToString().Trim()) + "  ";
                                nRecAffc= oTools.ExecuteSQL(this.oTools.Native, sqlDel, ref sql, ref sErr);
                                if(nRecAffc != 1)
                                {
                                    nRecords++;
                                }
                            
                            }
                        }
                        }
                        if (nRecords > 1)
                        {
                            MessageBox.Show(this.oTools.GetMessage("\nERROR: Data is used by other modules, cannot proceed", 500019, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        }
                        sSql = new string[xtlClass_char_View.Nodes.Count];
                        for (int i = 0; i < arStatement.Capacity; i++)
                        {
                            sSql[i] = arStatement[i].ToString();
                        }
                        // Unlike the other cases, this one reports failure or success without
                        // jumping to CleanUp, so selectionChanged still reloads after a failed
                        // batch.
                        nRecAffc = oTools.ExecuteSQL(this.oTools.Native, sSql, ref sql, ref sErr);
                        if (nRecAffc != 1)
                        {
                            MessageBox.Show(sErr, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_4369"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        break;
                }
                // Reloads the class tree so ticks and ROW_STATUS reflect what is now stored.
                // Without it, a second save would build inserts again for rows still marked 'N'
                // and ticked.
                selectionChanged();           
            }
            catch (System.Exception exc)
            {
                // Any exception, such as a parse failure or a missing selection, is shown and
                // logged. nRecAffc keeps the last result reached.
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "", this.Name, "CustomProperties");
                }
                catch
                {
                }
            }
        
        CleanUp:
            return nRecAffc;
        }
        /// <summary>
        /// Links one class to the selected object with a single INSERT. The class is taken from the
        /// first row of the dataset that Functions.Get_Class fills, and is refused when
        /// CLASS_CHAR_MSTR has no row for it. Failures after the class is read are raised as
        /// exceptions so the shared catch shows and logs them.
        /// </summary>
        private int AddClass()
        {
            int nRecords = -1;
            int nRecAffc = -1;
            int nLink_Id = -1;
            string[] sqlAdd = new string[1]; ;
            sqlAdd[0] = "";
            string sErr = "";
            string[] sqlDel = new string[1];
            string sSql1 = "";
            DataSet odsChar = new DataSet();

            try
            {
                Functions oFncs = new Functions(ref oTools);
                
                // Get_Class fills odsChar; only its first table and first row are read, and any
                // result other than 1 shows sErr and ends the method.
                nRecords = oFncs.Get_Class(ref odsChar, ref sErr);
                if (nRecords != 1)
                {
                    MessageBox.Show(sErr, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    goto CleanUp;
                }

                // An empty result ends the method quietly with -1, without a message.
                if (odsChar == null || odsChar.Tables.Count == 0 || odsChar.Tables[0].Rows.Count == 0)
                    goto CleanUp;
                int nClassId = 0;
               
                  // CL_ID must parse as an integer, and a value below 1 also ends the method
                  // quietly.
                  nClassId = int.Parse(odsChar.Tables[0].Rows[0]["CL_ID"].ToString());
                  if (nClassId < 1)
                  {
                      goto CleanUp;
                  }

                DataSet odsClassCount = new DataSet();
                // Counts the rows in CLASS_CHAR_MSTR for the class. A count of 0 becomes the
                // exception below, so a class with no rows there cannot be linked.
                sqlDel[0] = "*,SELECT  COUNT(CL_ID)  FROM  CLASS_CHAR_MSTR WHERE (CL_ID =" + (nClassId) + ")";
                nRecords = oTools.GetData(this.oTools.Native, sqlDel, ref odsClassCount, ref sErr);
                if (nRecords < 0)
                {
                    throw new Exception(sErr);
                }

                if (Convert.ToInt32(odsClassCount.Tables[0].Rows[0][0].ToString()) <= 0)
                    throw new Exception(oTools.GetMessage("Class is not linked to any properties so cannot attach to an  object." + System.Environment.NewLine,500020,true));

                // Unlike UpdateClass, the value from GetMaxID is used as the new LINK_ID directly:
                // with MAX(LINK_ID) at 7 the new row gets 8.
                nLink_Id = GetMaxID("OBJ_TYPE_CLASS", "LINK_ID");
                if (nLink_Id < 1)
                {
                    MessageBox.Show(sErr, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    goto CleanUp;
                }
                
                string sType;
                sType = cboObjectType.SelectedItem.ToString().Trim();
                // Each kind fills the same three-column INSERT with a different key column.
                // Project Line Item and Task parse the selected ID as an integer, while Document
                // and Part Group quote it as text.
                switch (sType)
                {
                    case "Document":
                        sqlAdd[0] = "INSERT INTO OBJ_TYPE_CLASS (LINK_ID, CL_ID, DOCTYP_CODE) VALUES ( " + nLink_Id + " ," + nClassId + ",'" + oTools.CompileSQL(xtlObjectType.Selection[0]["ID"].ToString()) + "')";

                        break;

                    case "Project":
                        sqlAdd[0] = "INSERT INTO OBJ_TYPE_CLASS (LINK_ID, CL_ID, ISORDER) VALUES ( " + nLink_Id + " ," + nClassId + ",'" + "1" + "'" + "  )";
                        break;

                    case "WBS":
                        sqlAdd[0] = "INSERT INTO OBJ_TYPE_CLASS (LINK_ID, CL_ID, ISWBS) VALUES ( " + nLink_Id + " ," + nClassId + ",'" + ("1") + "')";
                        break;

                    case "Project Line Item":
                        sqlAdd[0] = "INSERT INTO OBJ_TYPE_CLASS (LINK_ID, CL_ID, ORDTYP_ID) VALUES ( " + nLink_Id + " ," + nClassId + ",'" + (int.Parse(xtlObjectType.Selection[0]["ID"].ToString())) + "'" + "  )";
                        break;

                    case "Task":
                        sqlAdd[0] = "INSERT INTO OBJ_TYPE_CLASS (LINK_ID, CL_ID, TSKTYP_ID) VALUES ( " + nLink_Id + " ," + nClassId + ",'" + (int.Parse(xtlObjectType.Selection[0]["ID"].ToString())) + "' )";
                        break;

                    case "Part Group":
                        sqlAdd[0] = "INSERT INTO OBJ_TYPE_CLASS (LINK_ID, CL_ID, PARTGROUP_CODE) VALUES ( " + nLink_Id + " ," + nClassId + ",'" + oTools.CompileSQL(xtlObjectType.Selection[0]["ID"].ToString()) + "' )";

                        break;
                }


                // sqlDel is used here only as the output argument of ExecuteSQL; a result other
                // than 1 is raised with the helper's error text appended.
                nRecAffc = oTools.ExecuteSQL(this.oTools.Native, sqlAdd, ref sqlDel, ref sErr);
                if (nRecAffc != 1)
                {
                    throw new Exception(oTools.GetMessage("Error in Object Class Link Updation"+ System.Environment.NewLine +  System.Environment.NewLine + sErr,500021 ,true));                   
                }
                // Reload so the new link appears ticked in the class tree.
                selectionChanged();                
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "", this.Name, "CustomProperties");
                }
                catch
                {
                }
            }

        CleanUp:
            return nRecAffc;

        }

        /// <summary>
        /// Removes the link between the selected object and the first selected class, after a
        /// Yes/No question whose default button is No. Only top-level class nodes can be deleted;
        /// for others, message M_4516 is shown. Returns the ExecuteSQL result, or -1 if the user
        /// declined, nothing was selected or a step failed.
        /// </summary>
        private int DeleteClass()
        {
            int nRecAffc = -1;
            string sType;
            string[] sqlAdd = new string[1]; ;
            string sErr = "";
            string[] sqlDel = new string[1];
            DataSet oDs1 = new DataSet();
        
            if (MessageBox.Show(this.oTools.GetMessage(MsgManager.GetMessage("M_265"), 500022, true), this.oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)  
            {
                // Without a selected object there is no key to delete by.
                if ((this.xtlObjectType.Selection.Count <= 0))
                    goto CleanUp;

                // An empty combo is reset to its first item so SelectedItem below is not null;
                // setting the index also raises SelectedIndexChanged, which reloads the object
                // tree.
                if (cboObjectType.SelectedIndex == -1)
                {
                    cboObjectType.SelectedIndex = 0;
                }


                sType = cboObjectType.SelectedItem.ToString().Trim();
                try
                {
                    switch (sType)
                    {
                        case "Document":
                            // The class tree's Selection[0] is read without a count check. With
                            // nothing selected it throws, and the empty catch below ends the
                            // method with -1.
                            if (xtlClass_char_View.Selection[0].Level == 0)
                            {
                                sqlAdd[0] = " DELETE FROM OBJ_TYPE_CLASS WHERE DOCTYP_CODE= " + "'" + oTools.CompileSQL(xtlObjectType.Selection[0]["ID"].ToString().Trim()) + "'"  + "  AND CL_ID=" + "'"+ int.Parse(xtlClass_char_View.Selection[0]["CL_ID"].ToString().Trim()) + "'" +" " ;
                            }
                            else
                            {
                                MessageBox.Show(this.oTools.GetMessage(MsgManager.GetMessage("M_4516"), 500023, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Question);
                                goto CleanUp;
                            }
                            break;

                        case "Project Line Item":
                            if (xtlClass_char_View.Selection[0].Level == 0)
                            {
                                sqlAdd[0] = " DELETE FROM OBJ_TYPE_CLASS WHERE ORDTYP_ID= " + "'" + int.Parse(xtlObjectType.Selection[0]["ID"].ToString().Trim()) + "'"  + "  AND CL_ID=" + "'"+ int.Parse(xtlClass_char_View.Selection[0]["CL_ID"].ToString().Trim()) + "'"+" " ;
                            }
                            else
                            {
                                MessageBox.Show(this.oTools.GetMessage(MsgManager.GetMessage("M_4516"), 500024, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Question);
                                goto CleanUp;
                            }
                            break;

                        case "Project":
                            if (xtlClass_char_View.Selection[0].Level == 0)
                            {
                                // For Project and WBS, every row carrying the flag and the class
                                // is deleted, so the selected object does not narrow the delete.
                                sqlAdd[0] = "DELETE FROM OBJ_TYPE_CLASS WHERE  (ISORDER = 1) AND (CL_ID = " + "'" + int.Parse(xtlClass_char_View.Selection[0]["CL_ID"].ToString().Trim()) + "'" + " )";
                            }
                            else
                            {
                                MessageBox.Show(this.oTools.GetMessage(MsgManager.GetMessage("M_4516"), 500025, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Question);
                                goto CleanUp;
                            }
                            break;

                        case "WBS":

                            if (xtlClass_char_View.Selection[0].Level == 0)
                            {
                                sqlAdd[0] = "DELETE FROM OBJ_TYPE_CLASS WHERE  (ISWBS = 1) AND (CL_ID = " + "'" + int.Parse(xtlClass_char_View.Selection[0]["CL_ID"].ToString().Trim()) + "'" + " )";
                            }
                            else
                            {
                                MessageBox.Show(this.oTools.GetMessage(MsgManager.GetMessage("M_4516"), 500026, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Question);
                                goto CleanUp;
                            }
                            break;

                        case "Task":
                            if (xtlClass_char_View.Selection[0].Level == 0)
                            {
                                // Task compares TSKTYP_ID and CL_ID here as unquoted numbers,
                                // while UpdateClass uses quoted values for the same columns.
                                sqlAdd[0] = " DELETE FROM OBJ_TYPE_CLASS WHERE TSKTYP_ID=  " + int.Parse(xtlObjectType.Selection[0]["ID"].ToString().Trim()) + "   AND CL_ID= " + int.Parse(xtlClass_char_View.Selection[0]["CL_ID"].ToString().Trim()) + "  ";
                            }
                            else
                            {
                                MessageBox.Show(this.oTools.GetMessage(MsgManager.GetMessage("M_4516"), 500027, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Question);
                                goto CleanUp;
                            }
                            break;

                        case "Part Group":
                            if (xtlClass_char_View.Selection[0].Level == 0)
                            {
                                sqlAdd[0] = " DELETE FROM OBJ_TYPE_CLASS WHERE PARTGROUP_CODE=  " + "'" + oTools.CompileSQL(xtlObjectType.Selection[0]["ID"].ToString().Trim()) + "'" + "AND CL_ID= " + int.Parse(xtlClass_char_View.Selection[0]["CL_ID"].ToString().Trim()) + "  ";
                            }
                            else
                            {
                                MessageBox.Show(this.oTools.GetMessage(MsgManager.GetMessage("M_4516"), 500028, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Question);
                                goto CleanUp;
                            }
                            break;
                    }

                    // Any result other than 1 shows the helper's error text.
                    nRecAffc = oTools.ExecuteSQL(this.oTools.Native, sqlAdd, ref sqlDel, ref sErr);
                    if (nRecAffc != 1)
                    {
                        MessageBox.Show(sErr, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        goto CleanUp;
                    }

                }
                catch
                {

                }
            }

        // Every exit passes through the parameterless Msg call, the same one that ends SearchClass
        // after its "Searching..." message.
        CleanUp:
            this.oTools.Msg();
            return nRecAffc;
        }

        /// <summary>
        /// Rebuilds the class tree for the current object selection. sql[0] lists every class
        /// present in CLASS_CHAR_MSTR with CHK 0 and ROW_STATUS 'N', and sql[1] lists the links for
        /// the selection. Rows of the first whose CL_ID appears in the second are set to CHK 1 and
        /// 'O'. Which branch loads and binds depends on the kind and on how many objects are
        /// selected; only Document handles several. Returns the load result, or -1 if nothing was
        /// loaded.
        /// </summary>
        private int selectionChanged()
        {
            int nRecAffc = -1;
            int nCount = 0;
            string sType = "";
            string[] sql = null;
            string sClId = string.Empty;
            string sErr = "";
            DataSet DS = new DataSet();
        
                // An empty combo is reset to the first item so SelectedItem is not null.
                if (cboObjectType.SelectedIndex == -1)
                {
                    cboObjectType.SelectedIndex = 0;
                }

                sType = cboObjectType.SelectedItem.ToString().Trim();

                try
                {
                    sql = new string[2];
                    // Both queries travel in one call, so oDs.Tables[0] receives the class list
                    // and Tables[1] the links.
                    sql[0] = "*,SELECT DISTINCT  0 AS CHK,'N' AS ROW_STATUS,CLASS_CHAR_MSTR.CL_ID, CLASS_MSTR.CL_DESCR FROM CLASS_CHAR_MSTR INNER JOIN CLASS_MSTR ON CLASS_CHAR_MSTR.CL_ID = CLASS_MSTR.CL_ID ORDER BY CLASS_MSTR.CL_DESCR";
                    switch (sType)
                    {
                        case "Document":
                            // With one document type selected, the switch only prepares sql[1];
                            // loading and ticking happen after the switch, in the single-selection
                            // branch.
                            if (xtlObjectType.Selection.Count == 1)
                            {
                                    sql[1] = "*,SELECT OBJ_TYPE_CLASS.DOCTYP_CODE, CLASS_MSTR.CL_DESCR ,CLASS_MSTR.CL_ID FROM OBJ_TYPE_CLASS, CLASS_MSTR WHERE OBJ_TYPE_CLASS.CL_ID = CLASS_MSTR.CL_ID and OBJ_TYPE_CLASS.DOCTYP_CODE='" + oTools.CompileSQL(xtlObjectType.Selection[0]["ID"].ToString().Trim()) + "'";
                                    break;
                            }

                            if (xtlObjectType.Selection.Count > 1)
                                {
                                // With several document types selected, all document links are
                                // loaded at once and split by type in memory.
                                sql[1] = "*,SELECT 'N' AS ROW_STATUS,OBJ_TYPE_CLASS.DOCTYP_CODE, CLASS_MSTR.CL_DESCR ,CLASS_MSTR.CL_ID FROM OBJ_TYPE_CLASS, CLASS_MSTR WHERE OBJ_TYPE_CLASS.CL_ID = CLASS_MSTR.CL_ID and OBJ_TYPE_CLASS.DOCTYP_CODE is not null";
                                nRecAffc = FillTreeList(ref sql, ref sErr);
                                oDs.AcceptChanges();

                                if (nRecAffc != 1)
                                {
                                    
                                    MessageBox.Show(sErr, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    goto CleanUp;
                                }

                                // One table per selected node is built from the links whose
                                // DOCTYP_CODE equals that node's ID. The tables are added to DS as
                                // DocRelation0, DocRelation1 and so on, in selection order.
                                foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in xtlObjectType.Selection)
                                {
                                    string sSql = "DOCTYP_CODE ='" + oTools.CompileSQL(node["ID"].ToString()) + "'";
                                    DataRow[] drDocTypeLinks = oDs.Tables[1].Select(sSql);
                                    DataTable dt = oDs.Tables[1].Clone();

                                    foreach (DataRow row in drDocTypeLinks)
                                    {
                                        dt.ImportRow(row);
                                    }
                                    dt.TableName = "DocRelation" + nCount++;
                                    DS.Tables.Add(dt);
                                }
                                
                                // Each link of the first selected type is compared only with the
                                // first link row of every other selected type, because the inner
                                // loop breaks after one row in both outcomes. Example: if types A
                                // and B both list class 12 first, bDiff is false and sClId is
                                // "12", so class 12 is ticked. If B's first link were class 15
                                // while sClId is still empty, every class row is grayed.
                                foreach (DataRow row in DS.Tables[0].Rows)
                                {
                                    for (int x = 1; x < DS.Tables.Count; x++)
                                    {
                                        // A selected type with no links sets bDiffzero and stops
                                        // the comparison for this row; the flag then grays every
                                        // class after the loops.
                                        if (DS.Tables[x].Rows.Count == 0)
                                        {
                                            bDiffzero = true;
                                            break;
                                        }
                                        foreach (DataRow row2 in DS.Tables[x].Rows)
                                        {

                                            if ((DS.Tables[x].Rows.Count == 0) || (!row["CL_ID"].Equals(row2["CL_ID"])))
                                            {
                                                bDiff = true;
                                                break;
                                            }
                                            else
                                            {
                                                bDiff = false;
                                                sClId = row["CL_ID"].ToString();
                                                break;
                                            }
                                        }
                                        if ((bDiff) && (sClId != ""))
                                        {
                                            // Rows other than the matched class are grayed (CHK 2)
                                            // and marked 'O'. UpdateClass skips grayed rows unless
                                            // the user changes them.
                                            foreach (DataRow drClass in oDs.Tables[0].Select("CL_ID <> " + Convert.ToInt32(sClId.ToString())))
                                            {
                                                drClass["CHK"] = 2;
                                                drClass["ROW_STATUS"] = 'O';
                                                oDs.AcceptChanges();
                                            }
                                        }
                                        else if ((!bDiff) && (sClId != ""))
                                        {
                                            foreach (DataRow drClass in oDs.Tables[0].Select("CL_ID =" + Convert.ToInt32(sClId.ToString())))
                                            {
                                                drClass["CHK"] = 1;
                                                drClass["ROW_STATUS"] = 'O';
                                                oDs.AcceptChanges();
                                            }
                                        }
                                        else
                                        {
                                            foreach (DataRow drClass in oDs.Tables[0].Rows)
                                            {
                                                drClass["CHK"] = 2;
                                                drClass["ROW_STATUS"] = 'O';
                                                oDs.AcceptChanges();
                                            }
                                        }
                                    }
                                }
                                // When any selected type had no links, every class is grayed,
                                // overriding the ticks set above.
                                if (bDiffzero)
                                {
                                    foreach (DataRow drClass in oDs.Tables[0].Rows)
                                    {
                                        drClass["CHK"] = 2;
                                        drClass["ROW_STATUS"] = 'O';
                                        oDs.AcceptChanges();
                                    }
                                }
                                // Bound here because the code after the switch binds only for
                                // Project, WBS or a single selection.
                                xtlClass_char_View.DataSource = oDs.Tables[0].DefaultView;
                            }
            
                            // With no document type selected, neither branch runs, nothing is
                            // loaded and the class tree keeps its previous data.
                            break;

                        case "Project":
                            // Project and WBS need no selected object; the link query filters only
                            // on the ISORDER or ISWBS flag.
                            sql[1] = "*,SELECT CLASS_MSTR.CL_DESCR, CLASS_MSTR.CL_ID, OBJ_TYPE_CLASS.ISORDER FROM OBJ_TYPE_CLASS INNER JOIN CLASS_MSTR ON OBJ_TYPE_CLASS.CL_ID = CLASS_MSTR.CL_ID WHERE (OBJ_TYPE_CLASS.ISORDER = 1)";
                            break;

                        case "WBS":
                            // Only CL_ID is read from these rows, so the ISORDER column listed in
                            // the WBS query has no effect on the result.
                            sql[1] = "*,SELECT CLASS_MSTR.CL_DESCR, CLASS_MSTR.CL_ID, OBJ_TYPE_CLASS.ISORDER FROM OBJ_TYPE_CLASS INNER JOIN CLASS_MSTR ON OBJ_TYPE_CLASS.CL_ID = CLASS_MSTR.CL_ID WHERE (OBJ_TYPE_CLASS.ISWBS = 1)";
                            break;

                        case "Project Line Item":
                            if (this.xtlObjectType.Selection.Count > 0)
                            {
                            sql[1] = "*,SELECT OBJ_TYPE_CLASS.ORDTYP_ID, CLASS_MSTR.CL_DESCR ,CLASS_MSTR.CL_ID FROM OBJ_TYPE_CLASS, CLASS_MSTR WHERE OBJ_TYPE_CLASS.CL_ID = CLASS_MSTR.CL_ID and OBJ_TYPE_CLASS.ORDTYP_ID='" + oTools.CompileSQL(xtlObjectType.Selection[0]["ID"].ToString().Trim()) + "'";
                            }
                            else
                            {
                                // With no selected order type there is no key to query by, so the
                                // method ends with -1 and the tree keeps its data.
                                goto CleanUp;
                            }
                            break;

                        case "Task":
                            if (this.xtlObjectType.Selection.Count > 0)
                            {
                                sql[1] = "*,SELECT OBJ_TYPE_CLASS.TSKTYP_ID, CLASS_MSTR.CL_DESCR ,CLASS_MSTR.CL_ID FROM OBJ_TYPE_CLASS, CLASS_MSTR WHERE OBJ_TYPE_CLASS.CL_ID = CLASS_MSTR.CL_ID and OBJ_TYPE_CLASS.TSKTYP_ID='" + oTools.CompileSQL(xtlObjectType.Selection[0]["ID"].ToString().Trim()) + "'";
                            }
                            else
                            {
                                goto CleanUp;
                            }
                            break;

                        case "Part Group":
                            if (this.xtlObjectType.Selection.Count > 0)
                            {

                                // Without a selection sql[1] stays null, and the single-selection
                                // test after the switch keeps it from being used.
                                sql[1] = "*,SELECT OBJ_TYPE_CLASS.PARTGROUP_CODE, CLASS_MSTR.CL_DESCR ,CLASS_MSTR.CL_ID FROM OBJ_TYPE_CLASS, CLASS_MSTR WHERE OBJ_TYPE_CLASS.CL_ID = CLASS_MSTR.CL_ID and OBJ_TYPE_CLASS.PARTGROUP_CODE='" + oTools.CompileSQL(xtlObjectType.Selection[0]["ID"].ToString().Trim()) + "'";
                                
                            }
                            break;

                    }

                    // Project and WBS call GetData directly, because FillTreeList would build its
                    // one-row object table for these kinds instead of running sql.
                    if ((sType == "Project") || (sType == "WBS"))
                    {
                        nRecAffc = oTools.GetData(this.oTools.Native, sql, ref oDs, ref sErr);
                        if (nRecAffc != 1)
                        {
                            MessageBox.Show(sErr, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            goto CleanUp;
                        }
                        foreach (DataRow dr in oDs.Tables[1].Rows)
                        {
                            if (dr != null)
                            {
                                // Each link ticks its class row. For example, a link with CL_ID 12
                                // sets CHK 1 and ROW_STATUS 'O' on class 12, which UpdateClass
                                // later reads as already linked.
                                foreach (DataRow drParent in oDs.Tables[0].Select("CL_ID ='" + dr["CL_ID"].ToString() + "'"))
                                {
                                    drParent["CHK"] = 1;
                                    drParent["ROW_STATUS"] = 'O';
                                }
                            }
                            // Accepting changes after each link keeps the marks from appearing as
                            // pending edits of the table.
                            oDs.AcceptChanges();

                        }
                        xtlClass_char_View.DataSource = oDs.Tables[0].DefaultView;                     
                    }
                    else if (this.xtlObjectType.Selection.Count == 1)
                    {
                        // Task, Part Group, Project Line Item and single-selection Document all
                        // load here; FillTreeList runs sql because the combo text is neither
                        // Project nor WBS.
                        nRecAffc = FillTreeList(ref sql, ref sErr);
                        oDs.AcceptChanges();
                        if (nRecAffc != 1)
                        {
                            MessageBox.Show(sErr, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            goto CleanUp;
                        }

                        foreach (DataRow dr in oDs.Tables[1].Rows)
                        {
                            if (dr != null)
                            {
                                foreach (DataRow drParent in oDs.Tables[0].Select("CL_ID ='" + dr["CL_ID"].ToString() + "'"))
                                {
                                    drParent["CHK"] = 1;
                                    drParent["ROW_STATUS"] = 'O';
                                }
                            }
                            oDs.AcceptChanges();

                        }
                        xtlClass_char_View.DataSource = oDs.Tables[0].DefaultView;
                    }
                }
                catch(Exception exc)
                {
                    // The exception is logged, and its text goes into sErr, which is not shown to
                    // the user.
                    sErr = exc.Message;
                    
                    try
                    {
                        oTools.ErrorLog(exc.ToString(), exc.Message, "", this.Name, "CustomProperties");
                    }
                    catch
                    {
                    }
                }
        CleanUp:
                oTools.Msg(); 
            return nRecAffc;

        }

        /// <summary>
        /// Loads the full class list into oDs and binds it to the class tree with nothing ticked
        /// and nothing selected. It is called from the Load handler, before any object has been
        /// chosen.
        /// </summary>
        private void SearchClass()
        {
            int nRecAffc = -1;
            string sErr = "";
            string[] sql = new string[1];

            oTools.Msg("Searching...");

            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            sql[0] = "*,SELECT DISTINCT  0 AS CHK,'N' AS ROW_STATUS,CLASS_CHAR_MSTR.CL_ID, CLASS_MSTR.CL_DESCR FROM CLASS_CHAR_MSTR INNER JOIN CLASS_MSTR ON CLASS_CHAR_MSTR.CL_ID = CLASS_MSTR.CL_ID ORDER BY CLASS_MSTR.CL_DESCR";

            try
            {
                nRecAffc = oTools.GetData(this.oTools.Native, sql, ref oDs, ref sErr);
                if (nRecAffc != 1)
                {
                    MessageBox.Show(sErr, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    goto CleanUp;
                }
                // An empty class list leaves the class tree unbound.
                if (oDs.Tables[0].Rows.Count == 0)
                    goto CleanUp;
                foreach (DataRow dr in oDs.Tables[0].Rows)
                {
                    dr["CHK"] = 0;
                }
                xtlClass_char_View.KeyFieldName = "CL_Id";
                // CL_ID becomes the table's primary key; the assignment throws if the loaded rows
                // repeat a CL_ID.
                oDs.Tables[0].PrimaryKey = new DataColumn[] { oDs.Tables[0].Columns["CL_ID"] }; 
                xtlClass_char_View.DataSource = oDs.Tables[0];
                if (xtlClass_char_View.Nodes.Count > 0)
                {
                    // Clears the default first-node selection so no class appears picked when the
                    // form opens.
                    xtlClass_char_View.Nodes.FirstNode.Selected = false;
                    xtlClass_char_View.Selection.Clear();
                }

               
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "", this.Name, "CustomProperties");
                }
                catch
                {
                }
            }

        CleanUp:
            oTools.Msg();
            Cursor.Current = Cursors.Default;
    
        }

       
            /// <summary>
            /// Returns the next free value of a numeric column as MAX+1. An empty table, where MAX
            /// is NULL, gives 1. A failed query or any exception gives 0, which callers treat as
            /// failure by testing for values below 1. Example: LINK_ID values 3, 7 and 5 give 8.
            /// </summary>
            private int GetMaxID(string vsTableName, string vsFieldName)
            {
                int nRes = -1;
                string[] sArray = new string[]{"*,SELECT MAX(" + vsFieldName + ")+1 as MaxValue FROM " + vsTableName };
                string sMsg = "";

                System.Data.DataSet odDataSet = null;

                try
                {
                    nRes = oTools.GetData(this.oTools.Native, sArray, ref odDataSet, ref sMsg);

                    // A GetData result of -1 is the only result treated as failure here; any other
                    // value goes on to read the first cell.
                    if (nRes == -1) return 0;
                    if (odDataSet.Tables[0].Rows[0][0] == System.DBNull.Value) return 1;
                    return Convert.ToInt32(odDataSet.Tables[0].Rows[0][0].ToString());

                }
                catch (Exception exc)
                {
                    sMsg = exc.Message;
                    try
                    {
                        oTools.ErrorLog(exc.ToString(), exc.Message, "", this.Name, "CustomProperties");
                    }
                    catch
                    {
                    }
                    return 0;
                }

            }

            //------------------------------------------------------------------------

		#endregion

		#region Events
		//------------------------------------------------------------------------

        private void xtlClass_char_View_CellValueChanged(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
        {
           
        }


       

        /// <summary>
        /// Prepares the form: it limits editing by admin access, selects the first object kind,
        /// loads the class list and starts the custom environment hook.
        /// </summary>
        private void frmObjClassLink_Load(object sender, System.EventArgs e)
        {
            int nRet = -1;
            string sMessage = "";
        
            try
            {
                string sUserCode = oTools.LoginName;
                WSecurity.Tools o = new WSecurity.Tools(ref this.oTools);
                // A result of 0 disables both the add and delete buttons. The checkboxes stay
                // editable, but their changes cannot be saved.
                nRet = o.GetAdminAccess(sUserCode,ref sMessage);
                if (nRet == 0)
                {
                    btnAddClass.Enabled = false;
                    btnDeleteClass.Enabled = false;
                }
                // Setting index 0 raises SelectedIndexChanged, which loads the object tree for the
                // first kind before SearchClass reloads oDs with the class list.
                cboObjectType.SelectedIndex = 0;

                try
                {
                    // SearchClass has its own catch as well; this inner guard keeps a failure
                    // there from skipping the custom environment call below.
                    SearchClass();
                }
                catch (Exception exc)
                {
                    MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    try
                    {
                        oTools.ErrorLog(exc.ToString(), exc.Message, "", this.Name, "CustomProperties");
                    }
                    catch
                    {
                    }
                }

                // Add Call for Custom Environment
                CWEIManager oCustomEnv = null;
                object oThis = null;
                oCustomEnv = new Shared.CWEIManager(ref this.oTools);
                oThis = this;
                string sErrMsg = string.Empty;
                // The hook receives the module file name, the form name and the form itself.
                // sErrMsg is filled by reference and is not examined afterwards.
                oCustomEnv.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oThis, ref sErrMsg);
                // End Custom Environment Call
               
            }
            catch(Exception exc)
            {
             MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
             try
             {
                 oTools.ErrorLog (exc.ToString(), exc.Message ,"",this.Name, "CustomProperties");
             }
             catch
             {
             }
            }
        }

        /// <summary>
        /// Reloads the object tree for the kind now shown in the combo, choosing the SQL by trimmed
        /// text. Project and WBS never reach the database, because FillTreeList builds their
        /// one-row table from the same text, so the WBS query set here is not run.
        /// </summary>
        private void cboObjectType_SelectedIndexChanged(object sender, System.EventArgs e)
        {

            int nRecords = -1;
            string[] sql = new string[1];
            string sErr = "";
            // Nodes are cleared first, so a failed load leaves the object tree empty.
            xtlObjectType.Nodes.Clear();
           

            try
            {
                if(cboObjectType.Text.Trim() == "Document")
                {
                    sql[0] = " *,SELECT DOC_TYPE_CODE AS ID, DESCR AS DESCR FROM DOC_TYPE_MSTR ORDER BY DESCR";
                }
                if(cboObjectType.Text.Trim() == "Project")
                {
                    sql[0] = "";
                }
                if (cboObjectType.Text.Trim() == "WBS")
                {
                    sql[0] = " *,SELECT  ORDER_TYPE_ID AS ID, ORDER_TYPE_DESC AS DESCR FROM ORDER_TYPE_MSTR ORDER BY ORDER_TYPE_DESC ";
                }
                if(cboObjectType.Text.Trim() == "Project Line Item")
                {
                    sql[0] = " *,SELECT  ORDER_TYPE_ID AS ID, ORDER_TYPE_DESC AS DESCR FROM ORDER_TYPE_MSTR ORDER BY ORDER_TYPE_DESC ";
                }
                if(cboObjectType.Text.Trim() == "Task")
                {
                    sql[0] = " *,SELECT TASK_CHAR_GROUP_ID AS ID, TASK_CHAR_GROUP AS DESCR FROM WBS_TASK_CHAR_GROUP";
                }
                if(cboObjectType.Text.Trim() == "Part Group")
                {
                    sql[0] = " *,SELECT GROUP_CODE AS ID, GROUP_DESC AS DESCR FROM PART_GROUP_MSTR";
                }
                if (cboObjectType.Text.Trim() == "Task Char Group")
                {
                    // Task Char Group uses the same query as Task.
                    sql[0] = " *,SELECT TASK_CHAR_GROUP_ID AS ID, TASK_CHAR_GROUP AS DESCR FROM WBS_TASK_CHAR_GROUP";
                }
             
                // A text matching none of the kinds leaves sql[0] null when it is passed on.
                nRecords = FillTreeList(ref sql, ref sErr);
                
                if (nRecords != 1)
                {
                    MessageBox.Show(sErr, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    goto CleanUp;
                }

                // ID becomes both the table's primary key and the tree's KeyFieldName, so nodes
                // are identified by ID.
                oDs.Tables[0].PrimaryKey = new DataColumn[] { oDs.Tables[0].Columns["ID"]}; 
                this.xtlObjectType.DataSource = oDs.Tables[0].DefaultView;
                this.xtlObjectType.KeyFieldName = "ID";
               
                if (xtlObjectType.Nodes.Count > 0)
                {
                    // Focusing the first node and then clearing focus and selection leaves no
                    // object chosen, so no object is tied to the class tree until the user picks
                    // one.
                    xtlObjectType.FocusedNode = xtlObjectType.Nodes.FirstNode;
                    xtlObjectType.FocusedNode = null;
                    xtlObjectType.Selection.Clear();
                }

            }
            catch
            {
            }

        CleanUp:
           
            this.oTools.Msg();
        }
        /// <summary>
        /// Each selection change rebuilds the class tree, discarding any ticks that have not been
        /// saved.
        /// </summary>
        private void xtlObjectType_SelectionChanged(object sender, System.EventArgs e)
        {
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                selectionChanged();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            catch
            {
            }
        }
        /// <summary>
        /// Focus changes trigger the same rebuild as selection changes.
        /// </summary>
        private void xtlObjectType_AfterFocusNode(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {           
            try
             {
               System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
               selectionChanged();
               System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
             }
             catch
             {
             }
        }

        /// <summary>
        /// The add button saves every tick change through UpdateClass. It needs a focused object
        /// node, and does nothing when the class tree is empty.
        /// </summary>
        private void btnAddClass_Click(object sender, System.EventArgs e)
        {
            try
            {
                DevExpress.XtraTreeList.Nodes.TreeListNode n = xtlObjectType.FocusedNode;
                if (n == null)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3236"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                if (xtlClass_char_View.Nodes.Count > 0)
                {
                    UpdateClass();
                }
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            catch
            {

            }
        }

        /// <summary>
        /// The class tree is rebuilt after the delete whether or not the delete actually ran.
        /// </summary>
        private void btnDeleteClass_Click(object sender, System.EventArgs e)
        {
            DeleteClass();
            selectionChanged();
        }

        private void btnExit_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Every activation moves the form to the top-left corner and resets it to 900 by 600,
        /// undoing any move made by the user.
        /// </summary>
        private void frmObjClassLink_Activated(object sender, EventArgs e)
        {
            try
            {
                this.Top = 0;
                this.Left = 0;
                this.Width = 900;
                this.Height = 600;
            }
            catch
            {
            }

        }
		//------------------------------------------------------------------------

		#endregion

        private void xtlObjectType_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
        }

        /// <summary>
        /// Wired in InitializeComponent but does nothing; class-tree edits are only read back when
        /// UpdateClass walks the nodes.
        /// </summary>
        private void xtlClass_char_View_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Warns when a box changes with no object focused, but leaves the new value in place. Such
        /// a change cannot be saved anyway, because btnAddClass_Click stops first when no object
        /// node is focused.
        /// </summary>
        private void rptclass_CheckedChanged(object sender, EventArgs e)
        {
            DevExpress.XtraTreeList.Nodes.TreeListNode n = xtlObjectType.FocusedNode;
            if (n == null)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3236"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
               
            }
        }

  }
}
