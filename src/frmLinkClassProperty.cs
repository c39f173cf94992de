/*
 * Lets a user pick a class in the left tree list, tick the characteristics linked to it in the
 * right tree list, and write those links to CLASS_CHAR_MSTR. On load the form reads classes and
 * characteristics through oTools.GetData. The characteristic table is kept in the field oDs and
 * carries two computed columns: CHK for the tick, and ROWSTATUS, which is 'O' for an untouched row
 * and 'U' for an edited one. Selecting a class rebuilds the ticks from the stored links, and
 * editing a cell flips that row to 'U'. The update button deletes and re-inserts the link for each
 * 'U' row, resets every row to 'O' and raises the cache version of CLASS_CHAR_MSTR.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Shared;
using WMsg;
using WSecurity;


namespace CustomProperties
{
    /// <summary>
    /// This class links class and charactristices.
    /// </summary>
    public class frmLinkClassProperty : Form
    {
        /// <summary>
        /// Created afresh inside btnUpdate_Click on each save and used only there, to raise the
        /// cache version of CLASS_CHAR_MSTR.
        /// </summary>
        private CacheManager oCacheManager;
        /// <summary>
        /// Keeps the passed Tools object, through which every query, message, date lookup and log
        /// call in the form goes. InitializeComponent only builds and wires the controls, so
        /// running it before the assignment is harmless.
        /// </summary>
        public frmLinkClassProperty(ref Shared.Tools roTools)
        {
            InitializeComponent();
            oTools = roTools;
        }

        private Shared.Tools oTools;
        /// <summary>
        /// Stays false until FormLoad has filled both tree lists. This keeps selection events
        /// raised while the class list is being bound from calling Check before oDs has its
        /// characteristic table and primary key.
        /// </summary>
        private bool bflag;
        /// <summary>
        /// Holds the characteristic table filled by FillTreelistCT. Check, both DeleteLinkProperty
        /// overloads, the list-based AddLinkProperty and chkView_CheckedChanged all read or change
        /// this one table, while FillTreelist uses a local of the same name instead.
        /// </summary>
        DataSet oDs = new DataSet();
        #region Designer Section

        private IContainer components = null;
        private DevExpress.XtraTreeList.TreeList xtlClass;
        private CheckBox chkView;
        private Button btnViewLOV;
        private Button btnUpdate;
        private Button btnExit;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcClId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcClassDesc;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCtCode;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCtDesc;
        private DevExpress.XtraTreeList.TreeList xtlChDetails;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcChId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnCaption;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnDataType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnMANDATORY;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnLOV;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnData_Width;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnDECIMAL_WIDTH;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnDEFAULT_VALUE;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit chkIsmandatory;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit chkIsLOV;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcChk;
        /// <summary>
        /// Check editor on the CHK column; it stores 1 when ticked and 0 when cleared, which is why
        /// the code compares CHK with 1 after Convert.ToInt32.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rstCheck;
        #endregion

        /// <summary>
        /// Loads the Charactristice details in the grid.
        /// </summary>
        private void LoadCharDetails()
        {
            int iStat = -1;
            string rsErr = string.Empty;
            DataSet oCharDs = null;
            string strCharQuery = "*,Select * from CUSTOM_CHAR_MSTR";
            string[] arrQuery = new string[] { strCharQuery };

            // Any exception in this method, including a failed conversion of DATA_TYPE, is
            // swallowed by the empty catch, so the method neither reports nor logs anything.
            try
            {
                iStat = oTools.GetData(oTools.Native, arrQuery, ref oCharDs, ref rsErr);
                // The status is tested only against -1, so any other value counts as success and
                // Tables[0] is read.
                if (iStat != -1)
                {
                    // FIELD_TYPE_NAME is added after the fetch to hold a readable name for the
                    // numeric DATA_TYPE code.
                    oCharDs.Tables[0].Columns.Add(new DataColumn("FIELD_TYPE_NAME", typeof(string)));
                    foreach (DataRow oRow in oCharDs.Tables[0].Rows)
                    {
                        // Codes 0 to 3 map to Integer, Nvarchar, Decimal and DateTime; for
                        // example, DATA_TYPE 2 gives "Decimal". Any other code leaves
                        // FIELD_TYPE_NAME as DBNull, and a DBNull DATA_TYPE turns into an empty
                        // string that Convert.ToInt32 rejects with an exception.
                        switch (Convert.ToInt32(oRow["DATA_TYPE"].ToString()))
                        {
                            case 0:
                                oRow["FIELD_TYPE_NAME"] = "Integer";
                                break;
                            case 1:
                                oRow["FIELD_TYPE_NAME"] = "Nvarchar";
                                break;
                            case 2:
                                oRow["FIELD_TYPE_NAME"] = "Decimal";
                                break;
                            case 3:
                                oRow["FIELD_TYPE_NAME"] = "DateTime";
                                break;
                        }
                    }
                    // FormLoad calls FillTreelistCT right after this method, and that sets
                    // xtlChDetails.DataSource again, so the data source set here is replaced by
                    // the CHAR_MSTR view.
                    xtlChDetails.DataSource = oCharDs.Tables[0];
                    xtlChDetails.KeyFieldName = "CHAR_ID";
                  
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads the class details in the grid.
        /// </summary>
        private void LoadClass()
        {
            int iStat = -1;
            string rsErr = string.Empty;
            DataSet oclassDs = null;
            string strCharQuery = "*,Select * from CUSTOM_CLASS_MSTR";
            string[] arrQuery = new string[] { strCharQuery };

            // Binds the DefaultView rather than the table, so a RowFilter set on that view would
            // also filter the tree list; a failed fetch leaves the tree list as it was.
            iStat = oTools.GetData(oTools.Native, arrQuery, ref oclassDs, ref rsErr);
            if (iStat != -1)
            {
                xtlClass.DataSource = oclassDs.Tables[0].DefaultView;
                xtlClass.KeyFieldName = "CLASS_ID";
            }
        }

        /// <summary>
        /// Deletes the selected link property.
        /// </summary>
        /// <param name="rsErr">Returns an error message on error condition if any.</param>
        /// <returns>Returns an integer value 1 on successful execution.
        /// Returns negative value on error.</returns>
        private int DeleteLinkProperty(ref string rsErr)
        {
            // Deletes the link between the first selected class and the first selected
            // characteristic, and returns the ExecuteSQL status or -1 after an exception.
            int Stat = -1;
            string[] strNQry = new string[1];
            string[] strOQry = new string[1];

            String sClId, sChId;
            try
            {
                // The id is converted to an integer and back to a string, so only a whole number
                // reaches the SQL text, and a non-numeric value throws before any SQL runs.
                // Indexing an empty selection also ends in an exception, which the catch turns
                // into -1 with the message in rsErr.
                sClId = Convert.ToInt32(xtlClass.Selection[0]["CL_ID"].ToString()).ToString();
                sChId = xtlChDetails.Selection[0].GetValue(xtlChDetails.Columns.ColumnByName("tlcChId").AbsoluteIndex).ToString();
                strOQry[0] = "Delete from CLASS_CHAR_MSTR "
                + " Where  "
                + "  CL_ID = " + sClId
                + " and  CH_ID = " + sChId;
                Stat = oTools.ExecuteSQL(oTools.Native, strOQry, ref strNQry, ref rsErr);
                // AcceptChanges marks the pending edits in oDs as unchanged only when the delete
                // reports exactly 1.
                if (Stat == 1)
                {
                    oDs.AcceptChanges();
                }
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                Stat = -1;
                try
                {
                    // The log call has its own empty catch, so a failing logger cannot replace the
                    // original error already stored in rsErr.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }

            return Stat;
        }

        /// <summary>
        /// Defines the get date.
        /// </summary>
        /// <returns>Returns the date in string format.</returns>
        public string fGetDate()
        {
            // Returns the date text from oTools.GetDate. When GetDate reports a status other than
            // 1, the method warns and still returns whatever _rsDate holds, which is empty unless
            // GetDate filled it. Only an exception yields the literal "Error".
            int Stat = -1;
            string _rsErrMsg = "";
            string _rsDate = "";
            string sReturn = "Error";
            try
            {
                Stat = oTools.GetDate(ref _rsDate, ref _rsErrMsg); ;
                if (Stat != 1)
                {
                    MessageBox.Show(_rsErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties");
                }
                catch { }
                return sReturn;
            }
            return _rsDate;
        }


        /// <summary>
        /// Adds the required link property.
        /// </summary>
        /// <param name="sErr">Returns an error message on error condition, if any.</param>
        /// <returns>Returns an integer value 1, on successful execution.
        /// Returns negative value on error condition.</returns>
        private int AddLinkProperty(ref string sErr)
        {
            // Rewrites all links of the selected class in one pass: every CLASS_CHAR_MSTR row for
            // that CL_ID is deleted first, then one row is inserted for each characteristic whose
            // CHK is 1, so unticked characteristics end up unlinked.
            int Stat = -1;
            try
            {
                string[] strNQry = new string[1];
                string[] strOQry = new string[1];
                strNQry[0] = "delete from CLASS_CHAR_MSTR where CL_ID=" + Convert.ToInt32(xtlClass.Selection[0]["CL_ID"].ToString()); ;
                Stat = oTools.ExecuteSQL(oTools.Native, strNQry, ref strOQry, ref sErr);
                // A negative status from the delete aborts before any insert. The message built
                // from GetMessage with code 500031 reaches sErr through the catch below.
                if (Stat < 0)
                {
                    throw new Exception(oTools.GetMessage("Error in updation...", 500031, true));
                }

                int iCL_ID = Convert.ToInt32(xtlClass.Selection[0]["CL_ID"].ToString());
                int iCH_ID;
                string sTime;
                // Example: for CL_ID 5 with CHK 1 on CH_ID 3 and 7, all rows for 5 are deleted,
                // then (5,3) and (5,7) are inserted.
                foreach (DataRow row in oDs.Tables[0].Rows)
                {
                    if (Convert.ToInt32(row["Chk"].ToString()) == 1)
                    {
                        iCH_ID = Convert.ToInt32(row["CH_ID"].ToString()); ;
                        string[] strNewQry = new string[1];
                        string[] strOldQry = new string[1];
                        // The timestamp is fetched once for each inserted row, so rows written in
                        // one pass can carry different LAST_EDITED_ON values.
                        sTime = fGetDate();
                        // Single quotes in the login name and the date are doubled so that they
                        // stay inside their SQL string literals.
                        strNewQry[0] = "INSERT INTO CLASS_CHAR_MSTR " +
                        "(CL_ID, CH_ID, LAST_EDITED_BY, LAST_EDITED_ON) " +
                        " VALUES ( " + iCL_ID + ", " + iCH_ID + ", '" + (oTools.LoginName.Trim().Replace("'", "''")) + " ', '" + (sTime.Trim().Replace("'", "''")) + " ')";

                        Stat = oTools.ExecuteSQL(oTools.Native, strNewQry, ref strOldQry, ref sErr);
                        // Any status other than 1 stops the loop and returns that status, with
                        // sErr set to message 500032. Rows already deleted or inserted in this
                        // pass stay as they are.
                        if (Stat != 1)
                        {
                            sErr = oTools.GetMessage(MsgManager.GetMessage("M_5722"), 500032, true);
                            return Stat;
                        }
                        // AcceptChanges runs after each insert, committing the in-memory edits of
                        // oDs row by row.
                        oDs.AcceptChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                Stat = -1;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties");
                }
                catch { }
                return Stat;
            }
            // Reached only when the delete and every insert succeeded; with no ticked rows, the
            // class simply ends with no links.
            Stat = 1;
            return Stat;
        }
        /// <summary>
        /// Filles Tree view with class type data.
        /// </summary>
        /// <param name="xtlClass">TreeList containing the tree to be loaded.</param>
        /// <returns>Returns an integer value 1 on successful execution.
        /// Returns negative value on error.</returns>
        public int FillTreelist(DevExpress.XtraTreeList.TreeList xtlClass)
        {
            int iStat = -1;
            string sErrMsg = "";
            string[] strQry = new string[1];
            // This local oDs hides the field of the same name, so the class data never enters the
            // shared characteristic dataset.
            DataSet oDs = new DataSet();

            // Nodes are cleared before the query runs, so the list stays empty if the query fails.
            xtlClass.ClearNodes();
            try
            {
                // Joins each class to its class type so the tree list can show CT_CODE and CT_DESC
                // beside CL_DESCR, sorted by description.
                strQry[0] = "*,SELECT CLASS_MSTR.CL_DESCR, CLASS_TYPE_MSTR.CT_DESC, "
                +" CLASS_MSTR.CL_ID, CLASS_TYPE_MSTR.CT_CODE  FROM CLASS_TYPE_MSTR INNER JOIN "
                +" CLASS_MSTR ON CLASS_TYPE_MSTR.CT_CODE = CLASS_MSTR.CT_CODE "
                + " order by CLASS_MSTR.CL_DESCR";
                iStat = oTools.GetData(oTools.Native, strQry, ref oDs, ref sErrMsg);
                // Unlike LoadCharDetails, only a status of exactly 1 counts as success here.
                if (iStat != 1)
                {
                    MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return iStat;
                }

                xtlClass.DataSource = oDs.Tables[0].DefaultView;
                xtlClass.KeyFieldName = "CL_Id";
                // Making CL_ID the primary key requires each class id to appear only once in the
                // joined result. A duplicate makes the assignment throw, and the catch reports it
                // and returns -1.
                oDs.Tables[0].PrimaryKey = new DataColumn[] { oDs.Tables[0].Columns["CL_ID"] };
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                iStat = -1;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
            return iStat;
        }

        /// <summary>
        /// Rebuilds the CHK ticks in oDs for the first selected class: it reads that class's CH_IDs
        /// from CLASS_CHAR_MSTR, sets CHK to 0 on every characteristic row, then sets it to 1 on
        /// each row found by primary key. A failed read returns before any tick changes.
        /// </summary>
        public int Check()
        {  
            int iStat = -1;
            string sErrMsg = "";
            string[] strQry = new string[1];
            DataSet oDs1 = new DataSet();
            try
            {
                // With no class selected, the query is skipped and iStat stays -1, yet the code
                // below still clears every tick.
                if (xtlClass.Selection.Count > 0)
                {
                    strQry[0] = "*,SELECT CH_ID FROM CLASS_CHAR_MSTR WHERE CL_ID=" + Convert.ToInt32(xtlClass.Selection[0]["CL_ID"].ToString());
                    iStat = oTools.GetData(oTools.Native, strQry, ref oDs1, ref sErrMsg);
                    if (iStat != 1)
                    {
                        MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return iStat;
                    }
                }
            }//try ends
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                iStat = -1;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties");
                }
                catch { }
                return iStat;
            }
            DataRow dr;
            //for intialising Chk to 0
            foreach (DataRow dr3 in oDs.Tables[0].Rows)
            {
                // Every row is reset first, so ticks from the previously selected class do not
                // carry over.
                dr3["CHK"] = 0;
            }
            if (oDs1.Tables.Count > 0 && oDs1.Tables[0].Rows.Count > 0)
            {
                //setting Chk to 1  for all charactristics linked to the class type
                foreach (DataRow dr2 in oDs1.Tables[0].Rows)
                {
                    // Rows.Find relies on the CH_ID primary key set in FillTreelistCT. A CH_ID
                    // that is linked in CLASS_CHAR_MSTR but absent from CHAR_MSTR gives null, and
                    // the next line then throws.
                    dr = oDs.Tables[0].Rows.Find(dr2["CH_ID"]);
                    dr["CHK"] = 1;
                }
                // AcceptChanges makes these ticks the unchanged baseline. ROWSTATUS is not
                // touched, so rows already marked 'U' stay marked. Example: a class linked to
                // CH_ID 3 and 7 leaves CHK 1 on those two rows and 0 on all others.
                oDs.AcceptChanges();
            }
            return iStat;
        }

        /// <summary>
        /// Filles Tree view with charactristic data.
        /// </summary>
        /// <param name="xtlChDetails">TreeList containing the tree to be loaded.</param>
        /// <returns>Returns an integer value 1 on successful execution.
        /// Returns negative value on error.</returns>
        public int FillTreelistCT(DevExpress.XtraTreeList.TreeList xtlChDetails)
        {
            int iStat = -1;
            string sErrMsg = "";
            string[] strQry = new string[1];

            xtlChDetails.ClearNodes();
            try
            {
                // CHK starts at 0 and ROWSTATUS at 'O' for every row; Check later sets the ticks,
                // and the cell-change handlers set 'U'.
                strQry[0] = "*,SELECT 0 AS CHK, CH_ID,CAPTION, DATA_TYPE, DATA_WIDTH, DEFAULT_VALUE, DECIMAL_WIDTH, MANDATORY, LOV,"
                +"'O' AS ROWSTATUS FROM CHAR_MSTR order by CAPTION";
                // Fills the field oDs by ref, so this table is the one that Check,
                // chkView_CheckedChanged and the add and delete methods work on.
                iStat = oTools.GetData(oTools.Native, strQry, ref oDs, ref sErrMsg);
                if (iStat != 1)
                {
                    MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return iStat;
                }
                xtlChDetails.DataSource = oDs.Tables[0].DefaultView;
                xtlChDetails.KeyFieldName = "CH_Id";
                // The CH_ID primary key is what lets Check find rows with Rows.Find.
                oDs.Tables[0].PrimaryKey = new DataColumn[] { oDs.Tables[0].Columns["CH_ID"] };
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                iStat = -1;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }

            return iStat;
        }

        private void FormLoad(object sender, EventArgs e)
        {
            // Runs the start-up sequence in order: access check, data loads, then the first tick
            // rebuild.
            oTools.Msg("Initilising...");
            Cursor.Current = Cursors.WaitCursor;
            int iStat = -1;
            string strErrMsg = "";
            string LoginName = oTools.LoginName;
            WSecurity.Tools oTools1 = new WSecurity.Tools(ref oTools);
            // A GetAdminAccess result of 0 disables the update button; any other returned value
            // leaves it enabled.
            iStat = oTools1.GetAdminAccess(LoginName, ref strErrMsg);
            if (iStat == 0)
            {
                btnUpdate.Enabled = false;
            }
            try
            {
                // The order matters: FillTreelistCT must fill oDs before bflag is set, because
                // Check reads oDs.Tables[0] and finds rows by its CH_ID key.
                LoadCharDetails();
                FillTreelist(xtlClass);
                FillTreelistCT(xtlChDetails);
                bflag = true;
                // Calls the selection handler directly once so Check runs, then clears both
                // selections so the form opens with nothing selected. Clearing the class selection
                // can raise SelectionChanged again, and Check then resets every tick to 0.
                xtlClass_SelectionChanged(sender, e);
                xtlChDetails.Selection.Clear();
                xtlClass.Selection.Clear();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }

            // The status text and cursor are reset even after an error, since the catch does not
            // return.
            oTools.Msg();
            Cursor.Current = Cursors.Default;
        }

        private void btnViewLOV_Click(object sender, EventArgs e)
        {
            try
            {
                // Does nothing unless a characteristic is selected and its LOV cell holds 1.
                if (xtlChDetails.Selection.Count > 0)
                {
                    int iChId = int.Parse(xtlChDetails.Selection[0].GetValue(xtlChDetails.Columns.ColumnByName("tlcChId").AbsoluteIndex).ToString());

                    // Equals(1) compares against a boxed Int32, so the cell must hold an Int32
                    // value of 1; the same value stored as another numeric type does not match.
                    if (xtlChDetails.Selection[0].GetValue(xtlChDetails.Columns.ColumnByName("treeListColumnLOV").AbsoluteIndex).Equals(1))
                    {
                        // Opens the list-of-values form for the selected CH_ID as a topmost,
                        // non-modal window; each click opens a new instance.
                        frmListOfValues objLOV = new frmListOfValues(ref oTools, ref iChId);
                        objLOV.WindowState = FormWindowState.Normal;
                        objLOV.TopMost = true;
                        objLOV.Show();
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }


        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void frmLinkClassProperty_Load(object sender, EventArgs e)
        {
            try
            {
                 // FormLoad runs first. RALNEVIAManager.Initialise then receives the executing
                 // module's file name, the form name, the form itself and an empty tag, the last
                 // two by ref.
                 this.FormLoad(sender, e);
                RALNEVIAManager mCnfg = new RALNEVIAManager(ref oTools);
                object frm = this;
                string sTag = string.Empty;
                mCnfg.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref frm, ref sTag);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            String sErr = "";
            int iStat = -1;
            oTools.Msg("Updating data...");
            Cursor.Current = Cursors.WaitCursor;
            // Nothing is written unless both tree lists have nodes and a selection. In those cases
            // iStat is set to 1 and the method ends without a message.
            if ((xtlClass.Nodes.Count <= 0)
                   || (xtlClass.Selection.Count == 0))
            {
                iStat = 1;
            }
            else if ((xtlChDetails.Nodes.Count <= 0)
                   || (xtlChDetails.Selection.Count == 0))
            {
                iStat = 1;
            }
            else
            {
                try
                {
                    DataTable dtUpdatedTable;
                    // ToTable copies only the rows the DataView currently exposes, so while
                    // chkView applies the CHK=1 filter, only ticked rows are processed.
                    dtUpdatedTable = ((DataView)xtlChDetails.DataSource).ToTable();
                    foreach (DataRow row in dtUpdatedTable.Rows)
                    {
                        // Only rows edited since the last save carry 'U'; all other rows are
                        // skipped.
                        if (row["ROWSTATUS"].ToString() == "U")
                        {
                            // Each edited row's link is deleted first, so the insert below does
                            // not meet an existing (CL_ID, CH_ID) pair, and a row whose CHK is 0
                            // ends unlinked.
                            iStat = DeleteLinkProperty(Convert.ToInt32(xtlClass.Selection[0]["CL_ID"].ToString()), Convert.ToInt32(row["CH_ID"].ToString()), ref sErr);
                            if (iStat < 0)
                            {
                                throw new Exception(sErr);
                            }

                            // Example: ticking CH_ID 7 for class 5 gives delete (5,7) then insert
                            // (5,7); unticking CH_ID 3 gives the delete only.
                            if (Convert.ToInt32(row["CHK"].ToString()) == 1)
                            {
                                iStat = AddLinkProperty(Convert.ToInt32(xtlClass.Selection[0]["CL_ID"].ToString()), Convert.ToInt32(row["CH_ID"].ToString()), ref sErr);
                                if (iStat < 0)
                                {
                                    throw new Exception(sErr);
                                }
                            }
                        }
                    }

                    // Every node goes back to 'O' only after all rows were written. An exception
                    // above skips this step and leaves edited rows marked 'U' for the next
                    // attempt.
                    foreach (DevExpress.XtraTreeList.Nodes.TreeListNode Node in xtlChDetails.Nodes)
                    {
                        Node["ROWSTATUS"] = "O";
                    }

                    #region Updating CACHE VERSION
                    // The cache version of CLASS_CHAR_MSTR is raised after the writes. A -1 result
                    // shows message 500033, but the links written above remain in the database.
                    oCacheManager = new CacheManager(ref oTools);
                    iStat = oCacheManager.UpdateCacheVersion("CLASS_CHAR_MSTR", ref sErr);
                    if (iStat == -1)
                    {
                        MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_1021"), 500033, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        iStat = 1;
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    // The catch keeps the message in sErr; it is shown below, after the cursor is
                    // restored.
                    iStat = -1;
                    sErr = ex.Message;
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties");
                    }
                    catch { }
                }
            }
            oTools.Msg();
            Cursor.Current = Cursors.Default;
            // Only failures with a non-empty message are shown; a successful save shows nothing.
            if (iStat < 0)
            {
                if (sErr != "")
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

            }
        }

        private void xtlClass_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // Also called from xtlClass_AfterFocusNode and from FormLoad. Check reports its
                // own query errors with a message box, so only exceptions escaping it reach this
                // catch.
                if (bflag)
                {
                    Check();
               }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
        }

        /// <summary>
        /// Inserts one (CL_ID, CH_ID) link stamped with the login name and the date from
        /// oTools.GetDate, and returns 1 or throws. A failed GetDate throws before the try, so that
        /// error is not logged here.
        /// </summary>
        private int AddLinkProperty(int iClId, int iChID, ref string rsErr)
        {
            string[] strNewQry = new string[1];
            string[] strOldQry = new string[1];
            string sTime = "";
            int iRVal = -1;
            iRVal = oTools.GetDate(ref sTime, ref rsErr);
            if (iRVal < 0)
            {
                throw new Exception(rsErr);
            }
            try
            {
                strNewQry[0] = "INSERT INTO CLASS_CHAR_MSTR " +
                "(CL_ID, CH_ID, LAST_EDITED_BY, LAST_EDITED_ON) " +
                " VALUES ( " + iClId + ", " + iChID + ", '" + (oTools.LoginName.Trim().Replace("'", "''")) + " ', '" + (sTime.Replace("'", "''")) + " ')";


                iRVal = oTools.ExecuteSQL(oTools.Native, strNewQry, ref strOldQry, ref rsErr);
                if (iRVal < 0)
                {
                    throw new Exception(rsErr);
                }
                iRVal = 1;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties");
                }
                catch { }
                // The logged exception is rethrown as a new Exception carrying only its message;
                // btnUpdate_Click catches it and shows that message.
                throw new Exception(ex.Message);
            }
            return iRVal;
        }

        /// <summary>
        /// Deletes the single link for the given ids. Any non-negative status from ExecuteSQL is
        /// turned into 1, and a negative one is logged and rethrown as a new Exception with its
        /// message.
        /// </summary>
        private int DeleteLinkProperty(int Cl_ID, int CH_ID, ref string rsErr)
        {
            int iRVal = -1;
            try
            {
                string[] strNewQry = new string[1];
                string[] strOldQry = new string[1];
                strNewQry[0] = "Delete from CLASS_CHAR_MSTR "
                + " Where  "
                + "  CL_ID = " + Cl_ID
                + " and  CH_ID = " + CH_ID;
                iRVal = oTools.ExecuteSQL(oTools.Native, strNewQry, ref strOldQry, ref rsErr);
                if (iRVal < 0)
                {
                    throw new Exception(rsErr);
                }
                iRVal = 1;
            }//try ends
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties");
                }
                catch { }
                throw new Exception(ex.Message);
            }
        return iRVal;
        }

        private void chkView_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Filtering the DefaultView bound to xtlChDetails shows only ticked rows; clearing
                // the filter shows every row again, with the same view still bound.
                if (chkView.Checked)
                {
                    oDs.Tables[0].DefaultView.RowFilter = "CHK=1";
                    xtlChDetails.DataSource = oDs.Tables[0].DefaultView;
                }
                else
                {
                    oDs.Tables[0].DefaultView.RowFilter = "";
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void frmLinkClassProperty_Activated(object sender, EventArgs e)
        {
            try
            {

                // Runs on every activation, so the form moves back to the top-left corner at 900
                // by 600 each time it regains focus, undoing any move by the user.
                this.Top = 0;
                this.Left = 0;
                this.Width = 900;
                this.Height = 600;
            }
            catch
            {}
        }

        private void xtlClass_AfterFocusNode(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
            // Focus changes go through the same handler, so they also trigger Check, still guarded
            // by bflag.
            xtlClass_SelectionChanged(sender, e);
        }

        private void rstCheck_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void rstCheck_Click(object sender, EventArgs e)
        {

        }

        private void xtlChDetails_CellValueChanging(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
        {
            try
            {
                // Marks the first selected characteristic row 'U' when one of its cells starts
                // changing, then commits the edit. It reads the selection rather than e.Node, and
                // rows already marked 'U' are left alone.
                if (xtlChDetails.Selection[0]["ROWSTATUS"].ToString() == "O")
                {
                    xtlChDetails.Selection[0]["ROWSTATUS"] = "U";
                    xtlChDetails.EndCurrentEdit();

                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties");
                }
                catch { }
                // Exceptions are logged and then rethrown out of the event handler, so they reach
                // whatever raised the event instead of a message box.
                throw new Exception(ex.Message);
            }
        }

        private void xtlChDetails_CellValueChanged(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
        {
            try
            {
                // Repeats the marking once the new value is committed; if CellValueChanging has
                // already set 'U', this does nothing.
                if (xtlChDetails.Selection[0]["ROWSTATUS"].ToString() == "O")
                {
                    xtlChDetails.Selection[0]["ROWSTATUS"] = "U";
                    xtlChDetails.EndCurrentEdit();

                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties");
                }
                catch { }
                throw new Exception(ex.Message);
            }
       }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer's components container is disposed here; base.Dispose releases the
            // form and its child controls.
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
          void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLinkClassProperty));
            this.xtlClass = new DevExpress.XtraTreeList.TreeList();
            this.tlcClId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcClassDesc = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcCtCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcCtDesc = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.chkView = new System.Windows.Forms.CheckBox();
            this.btnViewLOV = new System.Windows.Forms.Button();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.xtlChDetails = new DevExpress.XtraTreeList.TreeList();
            this.tlcChId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnCaption = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnDataType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnMANDATORY = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.chkIsmandatory = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.treeListColumnLOV = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.chkIsLOV = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.treeListColumnData_Width = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnDECIMAL_WIDTH = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnDEFAULT_VALUE = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcChk = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.rstCheck = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlClass)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlChDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsmandatory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsLOV)).BeginInit();
            this.SuspendLayout();
            // 
            // xtlClass
            // 
            this.xtlClass.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcClId,
            this.tlcClassDesc,
            this.tlcCtCode,
            this.tlcCtDesc});
            resources.ApplyResources(this.xtlClass, "xtlClass");
            this.xtlClass.Name = "xtlClass";
            this.xtlClass.OptionsBehavior.Editable = false;
            this.xtlClass.OptionsMenu.EnableColumnMenu = false;
            this.xtlClass.OptionsMenu.EnableFooterMenu = false;
            this.xtlClass.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlClass.OptionsView.ShowFocusedFrame = false;
            this.xtlClass.OptionsView.ShowRoot = false;
            this.xtlClass.AfterFocusNode += new DevExpress.XtraTreeList.NodeEventHandler(this.xtlClass_AfterFocusNode);
            this.xtlClass.SelectionChanged += new System.EventHandler(this.xtlClass_SelectionChanged);
            // 
            // tlcClId
            // 
            resources.ApplyResources(this.tlcClId, "tlcClId");
            this.tlcClId.FieldName = "CL_ID";
            this.tlcClId.Name = "tlcClId";
            this.tlcClId.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcClId.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcClassDesc
            // 
            resources.ApplyResources(this.tlcClassDesc, "tlcClassDesc");
            this.tlcClassDesc.FieldName = "CL_DESCR";
            this.tlcClassDesc.Name = "tlcClassDesc";
            this.tlcClassDesc.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcClassDesc.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcCtCode
            // 
            resources.ApplyResources(this.tlcCtCode, "tlcCtCode");
            this.tlcCtCode.FieldName = "CT_CODE";
            this.tlcCtCode.Name = "tlcCtCode";
            this.tlcCtCode.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcCtCode.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcCtDesc
            // 
            resources.ApplyResources(this.tlcCtDesc, "tlcCtDesc");
            this.tlcCtDesc.FieldName = "CT_DESC";
            this.tlcCtDesc.Name = "tlcCtDesc";
            this.tlcCtDesc.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcCtDesc.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // chkView
            // 
            resources.ApplyResources(this.chkView, "chkView");
            this.chkView.Name = "chkView";
            this.chkView.CheckedChanged += new System.EventHandler(this.chkView_CheckedChanged);
            // 
            // btnViewLOV
            // 
            resources.ApplyResources(this.btnViewLOV, "btnViewLOV");
            this.btnViewLOV.Name = "btnViewLOV";
            this.btnViewLOV.Click += new System.EventHandler(this.btnViewLOV_Click);
            // 
            // btnUpdate
            // 
            resources.ApplyResources(this.btnUpdate, "btnUpdate");
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // btnExit
            // 
            resources.ApplyResources(this.btnExit, "btnExit");
            this.btnExit.Name = "btnExit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // xtlChDetails
            // 
            this.xtlChDetails.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcChk,
            this.tlcChId,
            this.treeListColumnCaption,
            this.treeListColumn1,
            this.treeListColumnType,
            this.treeListColumnDataType,
            this.treeListColumnMANDATORY,
            this.treeListColumnLOV,
            this.treeListColumnData_Width,
            this.treeListColumnDECIMAL_WIDTH,
            this.treeListColumnDEFAULT_VALUE});
            resources.ApplyResources(this.xtlChDetails, "xtlChDetails");
            this.xtlChDetails.Name = "xtlChDetails";
            this.xtlChDetails.OptionsMenu.EnableColumnMenu = false;
            this.xtlChDetails.OptionsMenu.EnableFooterMenu = false;
            this.xtlChDetails.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlChDetails.OptionsView.ShowFocusedFrame = false;
            this.xtlChDetails.OptionsView.ShowRoot = false;
            this.xtlChDetails.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.chkIsmandatory,
            this.chkIsLOV,
            this.rstCheck});
            this.xtlChDetails.CellValueChanging += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.xtlChDetails_CellValueChanging);
            this.xtlChDetails.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.xtlChDetails_CellValueChanged);
            // 
            // tlcChk
            // 
            resources.ApplyResources(this.tlcChk, "tlcChk");
            this.tlcChk.ColumnEdit = this.rstCheck;
            this.tlcChk.FieldName = "CHK";
            this.tlcChk.Name = "tlcChk";
            // 
            // rstCheck
            // 
            this.rstCheck.Name = "rstCheck";
            this.rstCheck.ValueChecked = 1;
            this.rstCheck.ValueUnchecked = 0;
            this.rstCheck.CheckedChanged += new System.EventHandler(this.rstCheck_CheckedChanged);
            this.rstCheck.Click += new System.EventHandler(this.rstCheck_Click);
            // 
            // tlcChId
            // 
            resources.ApplyResources(this.tlcChId, "tlcChId");
            this.tlcChId.FieldName = "CH_ID";
            this.tlcChId.Name = "tlcChId";
            this.tlcChId.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcChId.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumnCaption
            // 
            resources.ApplyResources(this.treeListColumnCaption, "treeListColumnCaption");
            this.treeListColumnCaption.FieldName = "CAPTION";
            this.treeListColumnCaption.Name = "treeListColumnCaption";
            this.treeListColumnCaption.OptionsColumn.AllowEdit = false;
            this.treeListColumnCaption.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumnCaption.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn1
            // 
            resources.ApplyResources(this.treeListColumn1, "treeListColumn1");
            this.treeListColumn1.FieldName = "FIELD_NAME";
            this.treeListColumn1.Name = "treeListColumn1";
            // 
            // treeListColumnType
            // 
            resources.ApplyResources(this.treeListColumnType, "treeListColumnType");
            this.treeListColumnType.FieldName = "DATA_TYPE";
            this.treeListColumnType.Name = "treeListColumnType";
            this.treeListColumnType.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumnType.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumnDataType
            // 
            resources.ApplyResources(this.treeListColumnDataType, "treeListColumnDataType");
            this.treeListColumnDataType.FieldName = "FIELD_SIZE";
            this.treeListColumnDataType.Name = "treeListColumnDataType";
            this.treeListColumnDataType.OptionsColumn.AllowEdit = false;
            this.treeListColumnDataType.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumnDataType.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumnMANDATORY
            // 
            resources.ApplyResources(this.treeListColumnMANDATORY, "treeListColumnMANDATORY");
            this.treeListColumnMANDATORY.ColumnEdit = this.chkIsmandatory;
            this.treeListColumnMANDATORY.FieldName = "MANDATORY";
            this.treeListColumnMANDATORY.Name = "treeListColumnMANDATORY";
            this.treeListColumnMANDATORY.OptionsColumn.AllowEdit = false;
            this.treeListColumnMANDATORY.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumnMANDATORY.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // chkIsmandatory
            // 
            resources.ApplyResources(this.chkIsmandatory, "chkIsmandatory");
            this.chkIsmandatory.Name = "chkIsmandatory";
            this.chkIsmandatory.ValueChecked = 1;
            this.chkIsmandatory.ValueUnchecked = 0;
            // 
            // treeListColumnLOV
            // 
            resources.ApplyResources(this.treeListColumnLOV, "treeListColumnLOV");
            this.treeListColumnLOV.ColumnEdit = this.chkIsLOV;
            this.treeListColumnLOV.FieldName = "LOV";
            this.treeListColumnLOV.Name = "treeListColumnLOV";
            this.treeListColumnLOV.OptionsColumn.AllowEdit = false;
            this.treeListColumnLOV.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumnLOV.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // chkIsLOV
            // 
            resources.ApplyResources(this.chkIsLOV, "chkIsLOV");
            this.chkIsLOV.Name = "chkIsLOV";
            this.chkIsLOV.ValueChecked = 1;
            this.chkIsLOV.ValueUnchecked = 0;
            // 
            // treeListColumnData_Width
            // 
            resources.ApplyResources(this.treeListColumnData_Width, "treeListColumnData_Width");
            this.treeListColumnData_Width.FieldName = "DATA_WIDTH";
            this.treeListColumnData_Width.Name = "treeListColumnData_Width";
            this.treeListColumnData_Width.OptionsColumn.AllowEdit = false;
            this.treeListColumnData_Width.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumnData_Width.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumnDECIMAL_WIDTH
            // 
            resources.ApplyResources(this.treeListColumnDECIMAL_WIDTH, "treeListColumnDECIMAL_WIDTH");
            this.treeListColumnDECIMAL_WIDTH.FieldName = "DECIMAL_WIDTH";
            this.treeListColumnDECIMAL_WIDTH.Name = "treeListColumnDECIMAL_WIDTH";
            this.treeListColumnDECIMAL_WIDTH.OptionsColumn.AllowEdit = false;
            this.treeListColumnDECIMAL_WIDTH.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumnDECIMAL_WIDTH.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumnDEFAULT_VALUE
            // 
            resources.ApplyResources(this.treeListColumnDEFAULT_VALUE, "treeListColumnDEFAULT_VALUE");
            this.treeListColumnDEFAULT_VALUE.FieldName = "DEFAULT_VALUE";
            this.treeListColumnDEFAULT_VALUE.Name = "treeListColumnDEFAULT_VALUE";
            this.treeListColumnDEFAULT_VALUE.OptionsColumn.AllowEdit = false;
            this.treeListColumnDEFAULT_VALUE.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumnDEFAULT_VALUE.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // frmLinkClassProperty
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.xtlChDetails);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.btnViewLOV);
            this.Controls.Add(this.chkView);
            this.Controls.Add(this.xtlClass);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmLinkClassProperty";
            this.ShowInTaskbar = false;
            this.Activated += new System.EventHandler(this.frmLinkClassProperty_Activated);
            this.Load += new System.EventHandler(this.frmLinkClassProperty_Load);
            ((System.ComponentModel.ISupportInitialize)(this.xtlClass)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlChDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsmandatory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsLOV)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
