/*
 * Lets the user pick list-of-values rows for one class and characteristic. FillLOV loads every
 * CUSTOM_LOV_MSTR row into oDsLOV with a CHK flag and binds it to the grid. CHK is 1 when the row
 * is already linked to the current order in CUSTOM_PROJECT_LOV. Row clicks toggle CHK, the
 * select-all box rewrites CHK for every row from a fresh query, and the grid's edit handler keeps
 * that box in step without re-running the query. On Select the CHK=1 rows are copied into the
 * public oDtSelectedLOV and the dialog returns OK, while Exit returns Cancel.
 */
namespace CustomProperties
{
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using Shared;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using WMsg;

    public class frmSelectLOVs : Form
    {
        private Button btnExit;
        private Button btnSelect;
        private IContainer components = null;
        private CheckBox chkAll;
        /// <summary>
        /// These three ids are only read when building SQL text; the order id decides which
        /// CUSTOM_PROJECT_LOV links mark a row as already chosen.
        /// </summary>
        private int iChar_Id = 0;
        private int iClass_Id = 0;
        private int iOrder_id = 0;
        private GroupBox groupBox1;
        private GridColumn gcLOVCode;
        private GridColumn gcLOVDesc;
        private GridColumn gcLOVID;
        private GridColumn gcSelect;
        private GridColumn gcLovDisplay;
        private GridControl grdCharLOV;
        private GridView gridView1;
        private RepositoryItemCheckEdit rpiSelect;
        /// <summary>
        /// Table 0 is both the grid's data source and the only copy of the selection state, and
        /// every handler reads or writes its CHK column.
        /// </summary>
        private DataSet oDsLOV = new DataSet();
        /// <summary>
        /// Filled only by btnSelect_Click with the checked rows; callers read it after an OK
        /// result.
        /// </summary>
        public DataTable oDtSelectedLOV = new DataTable();
        private Tools oTools = null;

        /// <summary>
        /// Only stores the ids and the tools object; no data is read until the Load event runs
        /// FillLOV.
        /// </summary>
        public frmSelectLOVs(ref Tools roTools, int irOrder_id, int irClass_Id, int irChar_Id)
        {
            this.InitializeComponent();
            this.iOrder_id = irOrder_id;
            this.iClass_Id = irClass_Id;
            this.iChar_Id = irChar_Id;
            this.oTools = roTools;
        }

        /// <summary>
        /// Rewrites CHK on every loaded row from a new query whenever the select-all box changes.
        /// It returns early if the table is empty or has no CHK column.
        /// </summary>
        private void chkAll_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                int iCheckBox = 0;
                DataSet oDSLov = new DataSet();
                string strQry = string.Empty;
                string[] strQryArr = new string[1];
                string sQry = string.Empty;
                DataRow[] drRowDuplicateCK = null;
                string sDupLOVDisplay = string.Empty;
                string sMsg = string.Empty;
                if (this.chkAll.CheckState == CheckState.Checked)
                {
                    iCheckBox = 1;
                }
                if (((this.oDsLOV != null) && (this.oDsLOV.Tables.Count > 0)) && (this.oDsLOV.Tables[0].Rows.Count > 0))
                {
                    if (!this.oDsLOV.Tables[0].Columns.Contains("CHK"))
                    {
                        return;
                    }
                    if (iCheckBox == 1)
                    {

                        // Checked case: each LOV whose LOV_DISPLAY occurs once for this class and
                        // characteristic comes back with CHK 1. Rows sharing a display text with
                        // another row come back CHK 0, so select-all never picks two rows showing
                        // the same text. {0} is the characteristic id and {1} the class id.
                        strQryArr[0] = string.Format(@"*, SELECT 1 AS CHK,  CLM.* FROM CUSTOM_LOV_MSTR CLM 
                                        LEFT JOIN CUSTOM_PROJECT_LOV CP ON CP.LOV_ID=CLM.LOV_ID AND CP.ORDER_ID=0
                                        WHERE CLM.CLASS_ID ={1}   AND CLM.CHAR_ID ={0}
                                        AND LOV_DISPLAY NOT IN ( 
	                                        SELECT  LOV_DISPLAY  FROM   CUSTOM_LOV_MSTR
	                                        WHERE CLASS_ID={1} AND CHAR_ID={0}
	                                        GROUP  BY   LOV_DISPLAY
	                                        HAVING COUNT(*) > 1 )
                                        UNION ALL
                                        SELECT 0 AS CHK,  CLM.* FROM CUSTOM_LOV_MSTR CLM 
                                        LEFT JOIN CUSTOM_PROJECT_LOV CP ON CP.LOV_ID=CLM.LOV_ID AND CP.ORDER_ID=0
                                        WHERE CLM.CLASS_ID ={1}   AND CLM.CHAR_ID ={0} 
                                        AND LOV_DISPLAY  IN ( 
	                                        SELECT  LOV_DISPLAY  FROM   CUSTOM_LOV_MSTR
	                                        WHERE CLASS_ID={1} AND CHAR_ID={0}
	                                        GROUP  BY   LOV_DISPLAY 
	                                        HAVING COUNT(*) > 1 ) ORDER BY CHK DESC,LOV_VALUE", iChar_Id, iClass_Id);
                        // A result below 1 counts as failure, and the returned sQry text becomes
                        // the exception message reported by the catch below.
                        if (oTools.GetData(oTools.Native, strQryArr, ref oDSLov, ref sQry) < 1)
                            throw new Exception(sQry);

                        if (oDSLov != null && oDSLov.Tables.Count > 0 && oDSLov.Tables[0].Rows.Count > 0)
                        {
                            // Keying on LOV_ID makes Merge update CHK on the existing rows instead
                            // of appending. Only the distinct CHK and LOV_ID pairs are merged, so
                            // the other grid columns keep their loaded values.
                            this.oDsLOV.Tables[0].PrimaryKey = new DataColumn[] { oDsLOV.Tables[0].Columns["LOV_ID"] };
                            this.oDsLOV.Tables[0].Merge(new DataView(oDSLov.Tables[0]).ToTable(true, new string[] { "CHK", "LOV_ID" }));
                        }

                        //concatenate duplicate lov displays left unselected
                        drRowDuplicateCK = this.oDsLOV.Tables[0].Select("CHK = 0");
                        // Builds a comma list of unique LOV_DISPLAY values among unselected rows;
                        // this needs at least two CHK=0 rows. Wrapping both sides in commas makes
                        // Contains match whole entries, so 'A' is not found inside 'AB,C'.
                        if (drRowDuplicateCK != null && drRowDuplicateCK.Length > 1)
                        {
                            for (int k = 0; k < drRowDuplicateCK.Length; k++)
                            {
                                if (!("," + sDupLOVDisplay + ",").Contains("," + drRowDuplicateCK[k]["LOV_DISPLAY"].ToString() + ","))
                                    if (sDupLOVDisplay == string.Empty)
                                        sDupLOVDisplay = drRowDuplicateCK[k]["LOV_DISPLAY"].ToString();
                                    else
                                        sDupLOVDisplay = sDupLOVDisplay + "," + drRowDuplicateCK[k]["LOV_DISPLAY"].ToString();
                            }
                        }

                    }
                    else
                    {
                        // Unchecked case: every row comes back with CHK 0, which clears the whole
                        // selection.
                        strQryArr[0] = string.Format(@"*,SELECT 0 AS CHK,  CLM.* FROM CUSTOM_LOV_MSTR CLM 
                                        LEFT JOIN CUSTOM_PROJECT_LOV CP ON CP.LOV_ID=CLM.LOV_ID AND CP.ORDER_ID=0
                                        WHERE CLM.CLASS_ID ={1}   AND CLM.CHAR_ID ={0} ORDER BY CHK DESC,LOV_VALUE", iChar_Id, iClass_Id);
                        if (oTools.GetData(oTools.Native, strQryArr, ref oDSLov, ref sQry) < 1)
                            throw new Exception(sQry);

                        if (oDSLov != null && oDSLov.Tables.Count > 0 && oDSLov.Tables[0].Rows.Count > 0)
                        {
                            this.oDsLOV.Tables[0].PrimaryKey = new DataColumn[] { oDsLOV.Tables[0].Columns["LOV_ID"] };
                            this.oDsLOV.Tables[0].Merge(new DataView(oDSLov.Tables[0]).ToTable(true, new string[] { "CHK", "LOV_ID" }));
                        }
                    }

                    // Commits the merged CHK values so the table holds no pending row changes.
                    this.oDsLOV.Tables[0].AcceptChanges();

                    // Tells the user which display texts were left out by putting the list into
                    // message M_9525 at <<LOVVALUE>>.
                    if (sDupLOVDisplay.Length > 0)
                    {
                        sMsg = MsgManager.GetMessage("M_9525");
                        sMsg = sMsg.Replace("<<LOVVALUE>>", sDupLOVDisplay);
                        MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch (Exception Err)
            {

                // Shows the full exception, then tries to log it; a logging failure is swallowed
                // so the handler never throws back into the UI.
                MessageBox.Show(Err.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(Err.ToString(), Err.Message, "", this.Name, "chkAll_CheckStateChanged");
                }
                catch
                {

                }
            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Any failure is swallowed, including a GetData result other than 1, which leaves the grid
        /// unbound.
        /// </summary>
        private void FillLOV()
        {
            string[] strLovArr = new string[1];
            string sQry = string.Empty;
            try
            {
                // Pins the checkbox column at 25 pixels so it cannot be moved or resized.
                this.gcSelect.OptionsColumn.AllowMove = false;
                this.gcSelect.OptionsColumn.AllowSize = false;
                this.gcSelect.MinWidth = 25;
                this.gcSelect.MaxWidth = 25;

                // CHK is 1 only when a CUSTOM_PROJECT_LOV row links the LOV to this order; ISNULL
                // turns a missing join match into 0. Arguments: {0} order, {1} class, {2}
                // characteristic.
                strLovArr[0] = string.Format(@"*, SELECT CASE WHEN ISNULL(CP.ORDER_ID,0)=0 THEN 0 ELSE 1 END AS CHK,  CLM.* FROM CUSTOM_LOV_MSTR CLM 
                        LEFT JOIN CUSTOM_PROJECT_LOV CP ON CP.LOV_ID=CLM.LOV_ID AND CP.ORDER_ID={0}
                        WHERE CLM.CLASS_ID ={1}   AND CLM.CHAR_ID ={2} ORDER BY CHK DESC,LOV_VALUE ", iOrder_id, iClass_Id, iChar_Id);
                int iLoadStandard = oTools.GetData(oTools.Native, strLovArr, ref oDsLOV, ref sQry);
                if (iLoadStandard != 1)
                    throw new System.Exception();
                if (iLoadStandard != -1)
                {
                    if (oDsLOV != null && oDsLOV.Tables.Count > 0)
                    {
                        grdCharLOV.DataSource = oDsLOV.Tables[0];
                    }
                }
            }
            catch
            {

            }

        }

        private void frmSelectLOVs_Load(object sender, EventArgs e)
        {
            this.chkAll.Visible = true;
            this.FillLOV();
            // The LOV_DISPLAY column is shown only for display styles 2 and 3.
            if ((this.oTools.iCustomLOVDisplayStyle == 3) || (this.oTools.iCustomLOVDisplayStyle == 2))
            {
                this.gcLovDisplay.Visible = true;
            }
            // When every row is already linked, setting the box raises chkAll_CheckStateChanged,
            // which re-runs the checked query and may unselect rows that share display text. An
            // empty table also passes (0 == 0), but the handler then returns early.
            if (this.oDsLOV.Tables.Count > 0 && this.oDsLOV.Tables[0].Select("CHK=1").Length == this.oDsLOV.Tables[0].Rows.Count)
            {
                this.chkAll.CheckState = CheckState.Checked;
            }
        }

        private void gridView1_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
        }

        /// <summary>
        /// Keeps the select-all box in line with a single CHK edit in the grid.
        /// </summary>
        private void gridView1_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            try
            {
                // Detached so that changing chkAll here only updates the box and does not trigger
                // the bulk re-query.
                chkAll.CheckStateChanged -= chkAll_CheckStateChanged;
                if (e.Column.Name == "gcSelect")
                {
                    int selectCount = 0;
                    if (oDsLOV != null && oDsLOV.Tables[0].Rows.Count > 0)
                    {
                        int checkStatus = oTools.ConvertToInt(e.Value.ToString());
                        // Counts rows whose stored CHK is not 1.
                        selectCount = oDsLOV.Tables[0].Select("CHK<>1").Length;
                        if (checkStatus == 0)
                        {
                            chkAll.CheckState = CheckState.Unchecked;
                        }
                        else
                        {
                            // With five rows of which four have CHK 1, ticking the fifth leaves
                            // the count at 0 or 1, which checks the box. Two or more unticked rows
                            // leave it unchecked.
                            if (selectCount > 1)
                            {
                                chkAll.CheckState = CheckState.Unchecked;
                            }
                            else
                            {
                                chkAll.CheckState = CheckState.Checked;
                            }
                        }
                    }
                    else
                    {
                        chkAll.CheckState = CheckState.Unchecked;
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Re-attached in finally so the box keeps driving the bulk query even after an
                // exception.
                chkAll.CheckStateChanged += chkAll_CheckStateChanged;
            }
        }

        private void gridView1_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
        }

        /// <summary>
        /// Designer layout. gcSelect binds to CHK through rpiSelect, whose checked and unchecked
        /// values are 1 and 0 so they match the integer flag. LOV_VALUE and LOV_DESCRIPTION are
        /// read-only. This method wires the grid, button, checkbox and Load events.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSelectLOVs));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnSelect = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.grdCharLOV = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcSelect = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiSelect = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gcLOVCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLOVDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLOVID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLovDisplay = new DevExpress.XtraGrid.Columns.GridColumn();
            this.chkAll = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdCharLOV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiSelect)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.btnSelect);
            this.groupBox1.Controls.Add(this.btnExit);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // btnSelect
            // 
            resources.ApplyResources(this.btnSelect, "btnSelect");
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // btnExit
            // 
            resources.ApplyResources(this.btnExit, "btnExit");
            this.btnExit.Name = "btnExit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // grdCharLOV
            // 
            resources.ApplyResources(this.grdCharLOV, "grdCharLOV");
            this.grdCharLOV.MainView = this.gridView1;
            this.grdCharLOV.Name = "grdCharLOV";
            this.grdCharLOV.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiSelect});
            this.grdCharLOV.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcSelect,
            this.gcLOVCode,
            this.gcLOVDesc,
            this.gcLOVID,
            this.gcLovDisplay});
            this.gridView1.GridControl = this.grdCharLOV;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsView.ShowAutoFilterRow = true;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView1_FocusedRowChanged);
            this.gridView1.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridView1_CellValueChanged);
            this.gridView1.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridView1_CellValueChanging);
            // 
            // gcSelect
            // 
            resources.ApplyResources(this.gcSelect, "gcSelect");
            this.gcSelect.ColumnEdit = this.rpiSelect;
            this.gcSelect.FieldName = "CHK";
            this.gcSelect.Name = "gcSelect";
            this.gcSelect.OptionsColumn.AllowMove = false;
            // 
            // rpiSelect
            // 
            resources.ApplyResources(this.rpiSelect, "rpiSelect");
            this.rpiSelect.Name = "rpiSelect";
            this.rpiSelect.ValueChecked = 1;
            this.rpiSelect.ValueUnchecked = 0;
            this.rpiSelect.Click += new System.EventHandler(this.rpiSelect_Click);
            // 
            // gcLOVCode
            // 
            resources.ApplyResources(this.gcLOVCode, "gcLOVCode");
            this.gcLOVCode.FieldName = "LOV_VALUE";
            this.gcLOVCode.Name = "gcLOVCode";
            this.gcLOVCode.OptionsColumn.AllowEdit = false;
            this.gcLOVCode.OptionsColumn.AllowMove = false;
            this.gcLOVCode.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcLOVDesc
            // 
            resources.ApplyResources(this.gcLOVDesc, "gcLOVDesc");
            this.gcLOVDesc.FieldName = "LOV_DESCRIPTION";
            this.gcLOVDesc.Name = "gcLOVDesc";
            this.gcLOVDesc.OptionsColumn.AllowEdit = false;
            this.gcLOVDesc.OptionsColumn.AllowMove = false;
            this.gcLOVDesc.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcLOVID
            // 
            resources.ApplyResources(this.gcLOVID, "gcLOVID");
            this.gcLOVID.FieldName = "LOV_ID";
            this.gcLOVID.Name = "gcLOVID";
            this.gcLOVID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcLovDisplay
            // 
            resources.ApplyResources(this.gcLovDisplay, "gcLovDisplay");
            this.gcLovDisplay.FieldName = "LOV_DISPLAY";
            this.gcLovDisplay.Name = "gcLovDisplay";
            // 
            // chkAll
            // 
            resources.ApplyResources(this.chkAll, "chkAll");
            this.chkAll.Name = "chkAll";
            this.chkAll.UseVisualStyleBackColor = true;
            this.chkAll.CheckStateChanged += new System.EventHandler(this.chkAll_CheckStateChanged);
            // 
            // frmSelectLOVs
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkAll);
            this.Controls.Add(this.grdCharLOV);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectLOVs";
            this.Load += new System.EventHandler(this.frmSelectLOVs_Load);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdCharLOV)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiSelect)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            // Setting Cancel tells the caller that oDtSelectedLOV was not filled.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Returns the checked rows. With an empty table nothing happens and the form stays open.
        /// </summary>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            DataRow[] dRowArr = null;
            try
            {
                if (oDsLOV != null && oDsLOV.Tables.Count > 0 && oDsLOV.Tables[0].Rows.Count > 0)
                {
                    dRowArr = oDsLOV.Tables[0].Select("CHK=1");
                    // CopyToDataTable throws on an empty sequence, so at least one checked row is
                    // needed before copying.
                    if (dRowArr.Length > 0)
                    {
                        oDtSelectedLOV = dRowArr.CopyToDataTable<DataRow>();
                        // Setting DialogResult closes a form shown with ShowDialog.
                        DialogResult = DialogResult.OK;
                        return;
                    }
                    else
                    {
                        MessageBox.Show("Please select atleast one LOV.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch (Exception Err)
            {
                MessageBox.Show(Err.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(Err.ToString(), Err.Message, "", this.Name, "CustomProperties");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Toggles CHK on the focused row directly in the table, then undoes the tick if another
        /// checked row has the same LOV_VALUE.
        /// </summary>
        private void rpiSelect_Click(object sender, EventArgs e)
        {
            DataRow[] dRowArr = null;
            try
            {
                // Negative handles do not map to data rows, so they are skipped.
                if (this.gridView1.FocusedRowHandle >= 0 && this.gridView1.FocusedRowHandle < this.oDsLOV.Tables[0].Rows.Count)
                {

                    DataRow dr = this.gridView1.GetDataRow(this.gridView1.FocusedRowHandle);
                    if (dr["CHK"].ToString() == "0")
                        dr["CHK"] = 1;
                    else if (dr["CHK"].ToString() == "1")
                        dr["CHK"] = 0;

                    // The value goes through oTools.CompileSQL before it is placed inside the
                    // quoted filter. Example: two rows with LOV_VALUE 'A', one already checked.
                    // Ticking the other finds two matches, warns, and resets it to 0.
                    dRowArr = oDsLOV.Tables[0].Select("CHK =1 AND LOV_VALUE= '" + oTools.CompileSQL(dr["LOV_VALUE"].ToString()) + "'");
                    if (dRowArr != null && dRowArr.Length > 1)
                    {
                        MessageBox.Show("Duplicate LOV's cannot be selected.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        if (dr["CHK"].ToString() == "1")
                            dr["CHK"] = 0;
                    }
                    // Commits the toggle so the row is not left as a pending change. Errors here
                    // are only logged, never shown.
                    this.oDsLOV.AcceptChanges();
                }
            }
            catch (Exception Err)
            {
                try
                {
                    oTools.ErrorLog(Err.ToString(), Err.Message, " rpiSelect_Click ", this.Name, " CustomProperties");
                }
                catch
                {
                }
            }
        }
    }
}
