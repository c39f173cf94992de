/*
 * Runs a window that lists custom characteristics with their class assignment, lets the user
 * search, add, edit, view and remove them, and opens the list-of-values window for one of them.
 * Every database call goes through the shared Tools instance, and the grid is always bound to the
 * first table of the latest query: LoadCharDetails binds the full list, and tsbtnSearch_Click
 * binds a filtered one. Add, edit and remove first pass a security check, and edit and remove also
 * check whether the characteristic already holds values, before opening a dialog or running SQL.
 * After a dialog closes, the list is reloaded or searched again so the grid shows the change.
 * Recent search texts are kept per login name in an XML file under the application's Cache folder
 * and fill the look-for box.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Shared;

namespace CustomProperties
{
    public partial class frmCustomCharMaster : Form
    {
        #region Declarations
        /// <summary>
        /// Created on the first toolbar action that needs a security check and reused by later
        /// ones.
        /// </summary>
        private WSecurity.CSecurity oCsecurity = null;
        /// <summary>
        /// Result of the most recent security check; reset to false before each check.
        /// </summary>
        bool bSecurity = false;
        /// <summary>
        /// Stays 0 until the Load handler sets it to 1; it is passed to the list-of-values window.
        /// </summary>
        private int iIsAdmin = 0;
        private Tools oTools;
        /// <summary>
        /// Holds the full characteristic list. Edit clones its schema to build the one-row data set
        /// it passes to the edit dialog.
        /// </summary>
        public System.Data.DataSet oDsChar = new System.Data.DataSet();
        public int iCanPaint = 1;
        /// <summary>
        /// Passed to frmNewCustomChar by Edit; tsbView_Click sets it to true and tsbEdit_Click sets
        /// it to false just before calling Edit.
        /// </summary>
        public bool bView = false;
        #endregion

        public frmCustomCharMaster(string sView, ref Tools roTools)
        {
            InitializeComponent();
            // Keeps the caller's Tools instance, which every query and log call in this class
            // uses.
            oTools = roTools;
        }

        private delegate void LoadChars();
        /// <summary>
        /// Loads every characteristic left-joined to its class, so a characteristic in several
        /// classes yields one row per class, and one with no class yields CLASS_ID 0 and the class
        /// name 'Not assigned'. Any failure is swallowed and the grid keeps its previous data
        /// source.
        /// </summary>
        private void LoadCharDetails()
        {
            int iChk = -1;
            string sErr = string.Empty;
            string[] sSql = new string[1];
            // The query starts with the same "*," prefix that every query in this class passes to
            // GetData; the ordering by class name groups rows by class in the grid.
            sSql[0] = "*,SELECT CUSTOM_CHAR_MSTR.*,CUSTOM_CHAR_MSTR.DATA_TYPE as FIELD_TYPE_NAME, ISNULL(CUSTOM_CLASS_MSTR.CLASS_ID,0) CLASS_ID , " +
                " case when CUSTOM_CLASS_MSTR.CLASS_NAME is null then 'Not assigned' else  CUSTOM_CLASS_MSTR.CLASS_NAME end  CLASS_NAME " +
                " FROM CUSTOM_CHAR_MSTR LEFT JOIN CUSTOM_CLASS_CHAR_MSTR ON CUSTOM_CHAR_MSTR.CHAR_ID = CUSTOM_CLASS_CHAR_MSTR.CHAR_ID " +
                " LEFT JOIN CUSTOM_CLASS_MSTR ON CUSTOM_CLASS_CHAR_MSTR.CLASS_ID = CUSTOM_CLASS_MSTR.CLASS_ID ORDER BY CUSTOM_CLASS_MSTR.CLASS_NAME ";
            try
            {
                iChk = oTools.GetData(oTools.Native, sSql, ref oDsChar, ref sErr);
                // The empty exceptions only leave the method through the empty catch below, so a
                // failed load makes no message.
                if (iChk == -1) throw new System.Exception();
                if (oDsChar == null) throw new System.Exception();
                if (oDsChar.Tables.Count == 0) throw new System.Exception();

                if (iChk != -1)
                {
                    // CHAR_ID together with CLASS_ID identifies a row, because one characteristic
                    // can appear once for each class it belongs to.
                    oDsChar.Tables[0].PrimaryKey = new DataColumn[] { 
                        oDsChar.Tables[0].Columns["CHAR_ID"], oDsChar.Tables[0].Columns["CLASS_ID"] };
                    grdChar.DataSource = oDsChar.Tables[0];
                }
            }
            catch { }

        }

        /// <summary>
        /// To Check Whether Constraints are created.
        /// Returns 
        /// 1 when Constraint already exists.
        /// 0 when Constraint really not exist.
        /// -1 while getting Error.
        /// </summary>
        /// <param name="sConName">Constraint name need to be checked.</param>
        /// <param name="rsErr">Error String.</param>
        /// <returns>int</returns>
        private int checkConstraints(String sConName, ref String rsErr)
        {
            // Starts at -1 so any path that ends early reports an error.
            int iRet = -1;
            System.Data.DataSet oDs = new System.Data.DataSet();
            string[] sSql = new string[1];
            string sErr = string.Empty;

            try
            {
                // Single quotes in the name are doubled before it is put inside the N'...'
                // literal; a null name is searched as an empty string.
                sSql[0] = "*,SELECT * FROM SYSOBJECTS WHERE NAME =  N'" + (sConName ?? "").Replace("'", "''") + "'";
                iRet = oTools.GetData(oTools.Native, sSql, ref oDs, ref sErr);
                // Any GetData result other than 1 counts as an error and ends in the catch, which
                // returns -1.
                if (iRet != 1) throw new Exception();
                if (oDs == null) throw new Exception();
                if (iRet != -1)
                {
                    // Returns 1 when SYSOBJECTS has a row with that name and 0 when it has none.
                    if (oDs.Tables[0].Rows.Count > 0)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
                else
                {
                    return -1;
                }
            }
            catch
            {
                return -1;
            }
        }


        /// <summary>
        /// To Check Whether Characteristics assigned to any class.
        /// Returns 
        /// 1 when Characteristics already assigned to some class.
        /// 0 when Characteristics really not assigned to class.
        /// -1 while getting Error.
        /// </summary>
        /// <param name="ichId">Characteristics ID need to be checked.</param>
        /// <param name="isLinked">Is the characteristics already assigned to any class.</param>
        /// <param name="sErr">Error String.</param>
        /// <returns>int</returns>
        private int isCharLinkedwithClass(int ichId, ref int isLinked, ref string sErr)
        {
            // The return value tells only whether the query worked; the link state comes back
            // through isLinked.
            int iRet = -1;
            string[] sSql = new string[1];
            System.Data.DataSet dsCls = new System.Data.DataSet();
            int iCls = 0;

            try
            {
                // The id is an int, so it is put into the SQL as a plain number.
                sSql[0] = "*,SELECT  COUNT(CH_ID)  FROM  CLASS_CHAR_MSTR WHERE (CH_ID =" + ichId + ")";
                iRet = oTools.GetData(oTools.Native, sSql, ref dsCls, ref sErr);

                // On a failed query isLinked is left as the caller passed it.
                if (iRet < 0)
                {
                    iRet = -1;
                    return iRet;
                }

                if (dsCls.Tables.Count > 0 && dsCls.Tables[0].Rows.Count > 0)
                {
                    // The count comes back in the first cell; for example a count of 3 gives
                    // isLinked = 1 and a count of 0 gives isLinked = 0.
                    iCls = Convert.ToInt32(dsCls.Tables[0].Rows[0][0].ToString());
                    if (iCls > 0)
                    {
                        isLinked = 1;
                    }
                    else
                    {
                        isLinked = 0;
                    }
                }
                else
                {
                    // An empty result is treated as no link.
                    isLinked = 0;
                }
            }
            catch (Exception err)
            {
                // The message goes back through sErr and the full exception is also written to the
                // error log; a failing log call is ignored.
                sErr = err.Message;
                iRet = -1;
                try
                {
                    oTools.ErrorLog(err.ToString(), err.Message, "", this.Name, "CustomProperties");
                }
                catch { }
                return iRet;
            }
            iRet = 1;
            return iRet;
        }

        /// <summary>
        /// Reloads the full list; errors are logged instead of shown.
        /// </summary>
        private void oClassLink_RefreshDisplay(object sender, EventArgs e)
        {
            try
            {
                LoadCharDetails();
            }
            catch (Exception err)
            {
                try
                {
                    oTools.ErrorLog(err.ToString(), err.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
        }

        /// <summary>
        /// Same as the other constructor, which also takes a string.
        /// </summary>
        public frmCustomCharMaster(ref Tools roTools)
        {
            InitializeComponent();
            oTools = roTools;
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch { }
        }

        private void tsbClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch { }
        }

        /// <summary>
        /// Checks Add rights, opens the new-characteristic dialog, then reloads the list and moves
        /// the focus to the row whose name matches the one the dialog exposes.
        /// </summary>
        private void tbsNew_Click(object sender, EventArgs e)
        {

            try
            {
                string sMsg = string.Empty;
                if (oCsecurity == null) oCsecurity = new WSecurity.CSecurity(ref oTools);
                bSecurity = false;
                // Asks whether the login may add custom properties; the method returns early only
                // when the check fails and a message comes back.
                bSecurity = oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.CUSTOM_PROP, 30, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Add, ref sMsg);
                if ((!(bSecurity)) && sMsg != string.Empty)
                {
                    MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                frmNewCustomChar oNew = new frmNewCustomChar(ref oTools);
                oNew.StartPosition = FormStartPosition.CenterScreen;
                // Modal: the reload below runs only after the dialog closes.
                oNew.ShowDialog();
                string sDesc = oNew.sCharDesc;
                LoadCharDetails();
                DevExpress.XtraGrid.Views.Base.ColumnView view = gvChar;
                view.ClearSelection();
                DevExpress.XtraGrid.Columns.GridColumn col = gcCHAR_NAME;
                if (col != null)
                {
                    // Searches the visible CHAR_NAME text from row 0; DevExpress returns
                    // int.MinValue when no row matches, and the focus is then left unchanged.
                    int rh = view.LocateByDisplayText(0, col, sDesc);
                    if (rh != int.MinValue)
                    {
                        view.FocusedRowHandle = rh;
                        view.FocusedColumn = col;
                        // The selection was cleared first, so only the new row ends up selected.
                        view.SelectRow(rh);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Loads the list, focuses its first row, fills both search boxes and sets up the form
        /// through CWEIManager; any error is swallowed so the form still opens.
        /// </summary>
        private void frmCustomCharMaster_Load(object sender, EventArgs e)
        {
            int res = -1;
            try
            {
                // Every user is given 1 here; the value is later handed to frmClassCharLov.
                iIsAdmin = 1;

                tbsViewLOV.Visible = true;
                LoadCharDetails();
                if (oDsChar != null && oDsChar.Tables.Count > 0 && oDsChar.Tables[0].Rows.Count > 0)
                {
                    try
                    {
                        // Handle 0 is the first visible row; this runs only when the load returned
                        // at least one row.
                        gvChar.FocusedRowHandle = 0;
                    }
                    catch { }

                }
                // Setting the first search criterion here also raises SelectedIndexChanged, which
                // shows the look-for box and hides the data-type list.
                FillSearchCriteria();
                // Fills the look-for box's drop-down with the texts this login searched for
                // before.
                FillSearchCombo(tsLookFor, SearhModule.CustCharacteristics);
                CWEIManager oCWEI = null;
                object oForm = null;
                oCWEI = new CWEIManager(ref oTools);
                oForm = this;
                string sErr = string.Empty;
                // The assembly module name and the form name are passed with the form itself; a
                // result other than 1 is ignored.
                res = oCWEI.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oForm, ref sErr);
                if (res != 1) { }
            }
            catch { }			
        }

        /// <summary>
        /// Edits the first selected row; it needs a selection, Change rights, and a characteristic
        /// that holds no values yet.
        /// </summary>
        private void tsbEdit_Click(object sender, EventArgs e)
        {
            int res = -1;
            string sMsg = string.Empty;
            CustomProperties.Custom oPro = new Custom(ref oTools);
            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView oGdView = grdChar.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                int[] irows = oGdView.GetSelectedRows();
                // GetSelectedRows is read again here instead of irows; with no selected row the
                // user is told to select one.
                if (oGdView.GetSelectedRows() == null || oGdView.GetSelectedRows().Length < 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3212"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // Only the first selected row is used, even when several are selected.
                DataRow oRow = oGdView.GetDataRow(oGdView.GetSelectedRows()[0]);
                if (oRow == null) return;

                string sErr = string.Empty;
                if (oCsecurity == null) oCsecurity = new WSecurity.CSecurity(ref oTools);
                bSecurity = false;
                bSecurity = oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.CUSTOM_PROP, 30, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Change, ref sErr);
                if ((!(bSecurity)) && sErr != string.Empty)
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // A missing or non-positive CHAR_ID ends the action without a message.
                int iCharID = oTools.ConvertToInt(oRow["CHAR_ID"].ToString());
                if (!(iCharID > 0)) return;
                // CharHasValue returns 1 when values already exist, -1 on error, anything else
                // lets the edit go on.
                res = oPro.CharHasValue(iCharID, ref sMsg);
                if (res == 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_7836"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                else if (res == -1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1040"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // Opens the dialog in edit mode, unlike tsbView_Click.
                bView = false;
                Edit(oRow);
                // Re-runs the current search so the grid keeps the filter the user had, replacing
                // the full list Edit just loaded.
                tsbtnSearch_Click(sender, e);

            }
            catch { }
        }

        /// <summary>
        /// Opens frmNewCustomChar for one row and reloads the list when it closes; errors are
        /// written to the log, not shown.
        /// </summary>
        private void Edit(DataRow oDrSel)
        {
            try
            {
                if (oDrSel != null)
                {
                    int rowId = -1;
                    // The focus is restored by row handle, which is a position, so if reloading
                    // moves rows it can land on another characteristic.
                    rowId = gvChar.FocusedRowHandle;
                    int iCharId = oTools.ConvertToInt(oDrSel["CHAR_ID"].ToString());
                    int iClassId = oTools.ConvertToInt(oDrSel["CLASS_ID"].ToString());
                    string sErr = string.Empty;
                    int iLov = 0;
                    int iLovType = oTools.ConvertToInt(oDrSel["LOV_TYPE"].ToString());
                    // For a characteristic with LOV_TYPE 1, the list-of-values lookup must work
                    // before the dialog opens; a result of 0 or 1 does not stop the edit.
                    if (iLovType == 1)
                    {
                        string sMs = "";

                        iLov = SearchLovValues(iClassId, iCharId, ref sMs);
                        if (iLov == -1)
                        {
                            MessageBox.Show(sMs.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }

                    System.Data.DataSet oDs;
                    // Clone copies the table structure without rows, and ImportRow then adds only
                    // the selected row, so the dialog gets a one-row data set with the grid's
                    // columns.
                    oDs = oDsChar.Clone();
                    if (oDs.Tables.Count > 0) oDs.Tables[0].ImportRow(oDrSel); else return;
                    frmNewCustomChar oEdit = new frmNewCustomChar(ref oTools, oDs, bView);
                    // Class, list-of-values type and characteristic id are set on the dialog
                    // before it is shown, since ShowDialog blocks until it closes.
                    oEdit.CalForEdit = 1;
                    oEdit.iClassId = iClassId;
                    oEdit.iIsLov = iLovType;
                    oEdit.CharId = iCharId;
                    oEdit.StartPosition = FormStartPosition.CenterScreen;
                    oEdit.ShowDialog();
                    LoadCharDetails();
                    gvChar.FocusedRowHandle = rowId;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
        }
       
        /// <summary>
        /// Removes the first selected characteristic: checks Delete rights, refuses when it holds
        /// values or when the validation procedure reports uses, asks for confirmation, then runs
        /// one batch that deletes its rows and drops its column from each object table it is linked
        /// to.
        /// </summary>
        private void tsbRemove_Click(object sender, EventArgs e)
        {
            // Starts with three slots for the DELETE statements; four ALTER TABLE statements are
            // added for each object-type link.
            string[] sSql = new string[3];
            string[] sSql1 = new string[3];
            string[] sTable = new string[2];
            string sErr = "";
            CustomProperties.Custom oPro = new Custom(ref oTools);
            DataSet dsErr = new DataSet();
            DataSet dsChDetails = new DataSet();
            try
            {
                DataSet oDscharCk = new DataSet();
                int iRet = -1;
                string sMsg = string.Empty;
                DevExpress.XtraGrid.Views.Grid.GridView oGdView = grdChar.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                int[] irows = oGdView.GetSelectedRows();
                if (oGdView.GetSelectedRows() == null || oGdView.GetSelectedRows().Length < 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3212"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                DataRow oRow = oGdView.GetDataRow(oGdView.GetSelectedRows()[0]);
                if (oRow == null) return;
                if (oCsecurity == null) oCsecurity = new WSecurity.CSecurity(ref oTools);
                bSecurity = false;
                bSecurity = oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.CUSTOM_PROP, 30, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Delete, ref sMsg);
                if ((!(bSecurity)) && sMsg != string.Empty)
                {
                    MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // TABLE_ID is read here but no later step uses it.
                int iTableId = oTools.ConvertToInt(oRow["TABLE_ID"].ToString());
                string sTable2 = "CUSTOM_OBJECT_CHAR_DETAILS";
                string sConstraint = "";
                string sConstraint1 = "";
                string sFld = "";
                string sFldNew = "";

                int iCharId = oTools.ConvertToInt(oRow["CHAR_ID"].ToString());
                // The field name is needed for the mapping and mail-template deletes and as the
                // column to drop.
                sFld = oRow["FIELD_NAME"].ToString();
                iRet = oPro.CharHasValue(iCharId, ref sErr);
                if (iRet == -1) throw new Exception();
                // When values exist, a message is shown and the throw leaves through the catch,
                // which logs it.
                if (iRet == 1) { MessageBox.Show(WMsg.MsgManager.GetMessage("M_3778"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information); throw new Exception(); }

                // sSql[0] is used once for the validation procedure and overwritten by the first
                // DELETE below.
                sSql[0] = "*,EXEC SP_VALIDATE_CHARACTER_CAN_DELETE " + iCharId;
                iRet = oTools.GetData(oTools.Native, sSql, ref dsErr, ref sErr);
                if (iRet == -1) throw new Exception();
                if (dsErr != null && dsErr.Tables.Count > 0 && dsErr.Tables[0].Rows.Count > 0)
                {
                    // These two columns are removed so the error grid shows only the remaining
                    // columns of each row the procedure returned.
                    dsErr.Tables[0].Columns.Remove("CHAR_ID");
                    dsErr.Tables[0].Columns.Remove("OBJECT_TYPE");
                    oTools.oIShowObj.ShowDetailErrorGrid(dsErr, "CustomProperty", WMsg.MsgManager.GetMessage("M_3778"));
                    return;
                }

                else
                {
                    // Answering No cancels with nothing changed.
                    if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_334"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        return;
                }
                sSql[0] = "DELETE FROM CUSTOM_CHAR_MSTR WHERE CHAR_ID=" + iCharId;
                // Single quotes in the field name are doubled before it goes into the N'...'
                // literals.
                sSql[1] = "DELETE FROM MAPPING_MASTER WHERE FIELD_NAME= N'" + sFld.Replace("'", "''") + "' AND TABLE_NAME = 'CUSTOM_OBJECT_CHAR_DETAILS'";
                sSql[2] = "DELETE FROM TRANS_MAIL_TMPL_FIELD_DTLS WHERE FIELD_NAME= N'" + sFld.Replace("'", "''") + "'";
                // Looks up every object type linked to this characteristic; if that lookup fails,
                // only the three DELETE statements run.
                iRet = GetCharDetails(iCharId, ref dsChDetails, ref sErr);
                if (iRet != -1)
                {
                    if (dsChDetails != null)
                    {
                        if (dsChDetails.Tables.Count > 0 && dsChDetails.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < dsChDetails.Tables[0].Rows.Count; i++)
                            {
                                // Each link row supplies the column name and the object type,
                                // which Tools maps to two table names, one with false and one with
                                // true.
                                sFld = dsChDetails.Tables[0].Rows[i]["FIELD_NAME"].ToString();
                                sTable2 = oTools.GetCustomObjectTableName(Convert.ToInt32(dsChDetails.Tables[0].Rows[i]["OBJECT_TYPE"]), false);
                                sFldNew = oTools.GetCustomObjectTableName(Convert.ToInt32(dsChDetails.Tables[0].Rows[i]["OBJECT_TYPE"]), true);


                                // The default constraint name is "DF_" + table + "_" + field, so
                                // table T and field F give DF_T_F.
                                sConstraint = "DF_" + sTable2 + "_" + sFld;
                                iRet = checkConstraints(sConstraint, ref sErr);
                                // No constraint exists.
                                if (iRet == 0)
                                {
                                    // When the default constraint does not exist it is created at
                                    // once, outside the final batch, so the DROP CONSTRAINT
                                    // appended below always has something to drop.
                                    sTable[0] = "ALTER TABLE  " + sTable2 + " ADD CONSTRAINT " + sConstraint + " DEFAULT  N'' for " + sFld;
                                    iRet = oTools.ExecuteSQL(oTools.Native, sTable, ref sSql1, ref sErr);
                                    if (iRet != 1) throw new Exception("Error while collecting constraint details");
                                }
                                else if (iRet == -1)
                                {
                                    // A failed constraint lookup stops the removal before the
                                    // batch runs, but constraints already created for earlier
                                    // links stay.
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1041"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return;
                                }

                                sConstraint1 = "DF_" + sFldNew + "_" + sFld;
                                iRet = checkConstraints(sConstraint1, ref sErr);
                                // No constraint exists.
                                if (iRet == 0)
                                {
                                    sTable[0] = "ALTER TABLE  " + sFldNew + " ADD CONSTRAINT " + sConstraint1 + " DEFAULT  N'' for " + sFld;
                                    iRet = oTools.ExecuteSQL(oTools.Native, sTable, ref sSql1, ref sErr);
                                    if (iRet != 1) throw new Exception("Error while collecting constraint details");
                                }
                                else if (iRet == -1)
                                {
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1041"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return;
                                }
                                // Each link adds four statements in this order: drop both
                                // constraints, then drop the column from both tables, since the
                                // column cannot be dropped while its default constraint exists.
                                // Two links give 3 + 8 = 11 statements.
                                Array.Resize(ref sSql, sSql.Length + 1);
                                sSql[sSql.Length - 1] = "ALTER TABLE  " + sTable2 + " DROP CONSTRAINT " + sConstraint;
                                Array.Resize(ref sSql, sSql.Length + 1);
                                sSql[sSql.Length - 1] = "ALTER TABLE  " + sFldNew + " DROP CONSTRAINT " + sConstraint1;
                                Array.Resize(ref sSql, sSql.Length + 1);
                                sSql[sSql.Length - 1] = "ALTER TABLE " + sTable2 + "  DROP COLUMN " + sFld;
                                Array.Resize(ref sSql, sSql.Length + 1);
                                sSql[sSql.Length - 1] = "ALTER TABLE " + sFldNew + "  DROP COLUMN " + sFld;
                            }
                        }
                    }
                }

                // The second array passed to ExecuteSQL is sized to match the statement count
                // before the call.
                Array.Resize(ref sSql1, sSql.Length);
                iRet = oTools.ExecuteSQL(oTools.Native, sSql, ref sSql1, ref sErr);
                if (iRet == -1)
                {
                    // On failure the message is shown and the throw leads to the catch, which logs
                    // the error; the list is not reloaded.
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_479"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    throw new Exception();
                }
               
                LoadCharDetails();

                
            }
            catch (Exception err)
            {
                sErr = err.Message;
                try
                {
                    oTools.ErrorLog(err.ToString(), err.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
        }

        /// <summary>
        /// The text after the 1000 spaces is not read anywhere in this class: the search picks its
        /// WHERE clause only from SelectedIndex, so this item order (0 name, 1 data type, 2 default
        /// value, 3 class name) must match the branches in tsbtnSearch_Click.
        /// </summary>
        private void FillSearchCriteria()
        {
            tsSearchcryteria.Items.Add("Character Name" + oTools.GetString(" ", 1000) + "CUSTOM_CHAR_MSTR.CHAR_NAME");
            tsSearchcryteria.Items.Add("Data Type" + oTools.GetString(" ", 1000) + "CUSTOM_CHAR_MSTR.DATA_TYPE");
            tsSearchcryteria.Items.Add("Default Value" + oTools.GetString(" ", 1000) + "CUSTOM_CHAR_MSTR.DEFAULT_VALUE");
            tsSearchcryteria.Items.Add("Class Name" + oTools.GetString(" ", 1000) + "CUSTOM_CLASS_MSTR.CLASS_NAME");
            tsSearchcryteria.SelectedIndex = tsSearchcryteria.Items.Count > 0 ? 0 : -1;
        }

        /// <summary>
        /// Returns 1 when the link query works and gives at least one table, even with no rows, so
        /// callers still check the row count; every other case returns -1.
        /// </summary>
        private int GetCharDetails(int iCharId, ref DataSet oDsCharDetails, ref string rsErr)
        {
            int iRet = -1;
            string[] sSql = new string[1];
            sSql[0] = "*,SELECT * FROM CUSTOM_OBJECT_TYPE_CHAR_LINK WHERE CHAR_ID = " + iCharId;

            iRet = oTools.GetData(oTools.Native, sSql, ref oDsCharDetails, ref rsErr);
            if (iRet != -1)
            {
                if (oDsCharDetails != null)
                {
                    if (oDsCharDetails.Tables.Count > 0)
                    {
                        return 1;
                    }
                    else
                    {
                        return -1;
                    }
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Counts list-of-values rows for one class and characteristic: 0 rows gives 0, one or more
        /// gives 1, and a failed query gives -1 with a message in sEr.
        /// </summary>
        private int SearchLovValues(int iClass, int iChar, ref string sEr)
        {
            try
            {
                string[] sql = new string[1];
                DataSet dslov = new DataSet();
                sEr = "";
                sql[0] = "*,SELECT COUNT(*) FROM  CUSTOM_LOV_MSTR WHERE  (CLASS_ID = " + iClass + ") AND (CHAR_ID =" + iChar + " )";
                int iLov = oTools.GetData(oTools.Native, sql, ref dslov, ref sEr);
                if (iLov == -1)
                {
                    return iLov;
                }
                if (dslov.Tables.Count > 0 && dslov.Tables[0].Rows.Count > 0)
                {
                    // The count is the first cell; for example a count of 5 gives 1.
                    if (Convert.ToInt32(dslov.Tables[0].Rows[0][0].ToString()) < 1)
                        return 0;
                    else
                        return 1;
                }
                else
                {
                    // A result with no table or no row counts as failure.
                    sEr = "Failed to collect the data";
                    return -1;
                }
            }
            catch (Exception e1)
            {
                sEr = e1.ToString();
                try
                {
                    oTools.ErrorLog(e1.ToString(), e1.Message, "", this.Name, "CustomProperties");
                }
                catch { }
                return -1; ;
            }


        }

        /// <summary>
        /// Builds one filtered query from the chosen criterion and binds its result to the grid.
        /// There is no try/catch here, so callers that need one wrap the call.
        /// </summary>
        private void tsbtnSearch_Click(object sender, EventArgs e)
        {
            string[] sSql = new string[1];
            string sKey = "";
            string sErr = "";
            DataSet dsSearchResult = new DataSet();
            int iChk = -1;
            // Unlike LoadCharDetails this query returns the raw class name, so rows with no class
            // get their 'Not assigned' label in the loop below.
            sSql[0] = "*, SELECT CUSTOM_CHAR_MSTR.*,CUSTOM_CHAR_MSTR.DATA_TYPE as FIELD_TYPE_NAME, ISNULL(CUSTOM_CLASS_MSTR.CLASS_ID,0) CLASS_ID, CUSTOM_CLASS_MSTR.CLASS_NAME FROM CUSTOM_CHAR_MSTR LEFT JOIN CUSTOM_CLASS_CHAR_MSTR ON CUSTOM_CHAR_MSTR.CHAR_ID = CUSTOM_CLASS_CHAR_MSTR.CHAR_ID LEFT JOIN CUSTOM_CLASS_MSTR ON CUSTOM_CLASS_CHAR_MSTR.CLASS_ID = CUSTOM_CLASS_MSTR.CLASS_ID ";
            if (tsSearchcryteria.SelectedIndex == 0)
            {

                // Index 0 matches names that start with the typed text; for example "Col" finds
                // "Color" and "Column".
                sKey = sKey + " WHERE CHAR_NAME LIKE  N'" + oTools.CompileSQL(tsLookFor.Text.ToString()) + "%'";

            }
            if (tsSearchcryteria.SelectedIndex == 1)
            {
                // Numeric
                if (tsLookForDataType.Text == "Number")
                    sKey = " WHERE DATA_TYPE = " + 0 + " OR DATA_TYPE = " + 2 + "";

                // Text
                else if (tsLookForDataType.Text == "Text")
                    sKey = " WHERE DATA_TYPE = " + 1 + "";

                // Date
                else if (tsLookForDataType.Text == "Date")
                    sKey = " WHERE DATA_TYPE = " + 3 + "";

                else
                    sKey = " WHERE DATA_TYPE = ' N'";
            }
            if (tsSearchcryteria.SelectedIndex == 2)
            {
                sKey = sKey + " WHERE DEFAULT_VALUE LIKE N'" + oTools.CompileSQL(tsLookFor.Text.ToString()) + "%'";

            }
            if (tsSearchcryteria.SelectedIndex == 3)
            {
                sKey = sKey + " WHERE CLASS_NAME LIKE  N'" + oTools.CompileSQL(tsLookFor.Text.ToString()) + "%'";

            }
            // With no criterion selected sKey stays empty and every characteristic is returned.
            sSql[0] = sSql[0] + sKey + " ORDER BY CUSTOM_CLASS_MSTR.CLASS_NAME ";
            iChk = oTools.GetData(oTools.Native, sSql, ref dsSearchResult, ref sErr);
            // Any result other than 1 shows the error text and leaves the grid as it was.
            if (iChk != 1)
            {
                MessageBox.Show(sErr.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                // The look-for box is hidden when the data-type criterion is chosen, so data-type
                // searches are not added to the history.
                if (tsLookFor.Visible)
                {
                    SaveSearchCombo(tsLookFor, SearhModule.CustCharacteristics);
                }
                foreach (DataRow row in dsSearchResult.Tables[0].Rows)
                {
                    // A null class name from the left join gives "" through ToString, so it is
                    // also labelled 'Not assigned'.
                    if (row["CLASS_NAME"].ToString().Trim() == "")
                    {
                        row["CLASS_NAME"] = "Not assigned";
                    }

                }
                // Uses the same CHAR_ID and CLASS_ID key as LoadCharDetails.
                dsSearchResult.Tables[0].PrimaryKey = new DataColumn[] { 
                    dsSearchResult.Tables[0].Columns["CHAR_ID"], dsSearchResult.Tables[0].Columns["CLASS_ID"] };
                grdChar.DataSource = dsSearchResult.Tables[0];
            }
        }


        /// <summary>
        /// Reloads the full list, empties the look-for box and selects the first criterion.
        /// </summary>
        private void tsbClear_Click(object sender, EventArgs e)
        {
            try
            {

                LoadCharDetails();
                tsLookFor.Text = "";
                // If the index was not already 0, this raises SelectedIndexChanged, which shows
                // the look-for box again.
                tsSearchcryteria.SelectedIndex = 0;
            }
            catch { }
        }

        /// <summary>
        /// Shows the data-type list for criterion 1 and the free-text box for 0, 2 and 3, so only
        /// one search input is visible at a time.
        /// </summary>
        private void tsSearchcryteria_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (tsSearchcryteria.SelectedIndex == 1)
                {
                    tsLookForDataType.Visible = true;
                    // The first data type is selected so a search never starts with an empty
                    // choice.
                    tsLookForDataType.SelectedIndex = tsLookForDataType.Items.Count > 0 ? 0 : -1;
                    tsLookFor.Visible = false;
                }

                if (tsSearchcryteria.SelectedIndex == 0 || tsSearchcryteria.SelectedIndex == 2 ||
                    tsSearchcryteria.SelectedIndex == 3)
                {
                    tsLookFor.Visible = true;
                    tsLookForDataType.Visible = false;
                    // Clearing the text keeps an old search term from carrying over to the new
                    // criterion.
                    tsLookFor.Text = "";
                }
            }
            catch { }
        }

        /// <summary>
        /// Opens the list-of-values window for the first selected row, only when that row has
        /// LOV_TYPE 1 and has a class.
        /// </summary>
        private void tbsViewLOV_Click(object sender, EventArgs e)
        {
            int iLov = -1;
            int iCls = -1;
            int iCh = -1;
            string sMsg = string.Empty;
            CustomProperties.Custom ocls = new Custom(ref oTools);
            string sClassName = string.Empty;
            string sCharName = string.Empty;
            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView oGdView = grdChar.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                int[] irows = oGdView.GetSelectedRows();
                if (oGdView.GetSelectedRows() == null || oGdView.GetSelectedRows().Length < 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3212"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                DataRow oRow = oGdView.GetDataRow(oGdView.GetSelectedRows()[0]);
                if (oRow == null)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2563"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                if (oTools.ConvertToInt(oRow["LOV_TYPE"].ToString()) == 1)
                {

                    iCh = oTools.ConvertToInt(oRow["CHAR_ID"].ToString());
                    // A result of 0 from CheckCharInClass stops with a message.
                    iLov = ocls.CheckCharInClass(iCh, ref sMsg);
                    if (iLov == 0)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_4116"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    iCls = oTools.ConvertToInt(oRow["CLASS_ID"].ToString());
                    // CLASS_ID 0 comes from the ISNULL in the list query and marks a row with no
                    // class.
                    if (iCls == 0 && iLov > 0)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_9395"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    sClassName = oRow["CLASS_NAME"].ToString();
                    sCharName = oRow["CHAR_NAME"].ToString();
                    frmClassCharLov oLov = new frmClassCharLov(iIsAdmin, ref oTools, iCls, iCh, sClassName, sCharName);
                    oLov.StartPosition = FormStartPosition.CenterScreen;
                    oLov.sDataType = oRow["FIELD_TYPE_NAME"].ToString();
                    // The window gets the data type, FIELD_SIZE as width and DECIMAL_SIZE as
                    // decimals so it can handle values of that type.
                    oLov.iWidth = oTools.ConvertToInt(oRow["FIELD_SIZE"].ToString());
                    oLov.iDecimel = oTools.ConvertToInt(oRow["DECIMAL_SIZE"].ToString());
                    oLov.ShowDialog();
                }
                else
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_4118"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            catch { }

        }


        /// <summary>
        /// Stored as an int in the SEARCH_MODULE column of the cache file, so changing a number
        /// would attach saved history to another module.
        /// </summary>
        public enum SearhModule
        {
            CustCharacteristics = 0,
            CustClass = 1
        }

        /// <summary>
        /// Replaces the box's items with the values saved for the current login and module; with
        /// nothing saved the box is left empty.
        /// </summary>
        private void FillSearchCombo(ToolStripComboBox ComboBoxToFill, SearhModule ModuleName)
        {
            try
            {
                ComboBoxToFill.Items.Clear();
                ArrayList arlValue = Get_SearchValueFromCache(ModuleName);
                if (arlValue.Count == 0)
                    return;
                for (int i = 0; i < arlValue.Count; i++)
                    ComboBoxToFill.Items.Add(arlValue[i].ToString());
            }
            catch { }
        }

        /// <summary>
        /// Adds a non-blank search text to the cache file and to the box's items, unless the box
        /// already holds that text.
        /// </summary>
        private void SaveSearchCombo(ToolStripComboBox SourceComboBox, SearhModule ModuleName)
        {
            try
            {
                if (SourceComboBox.Text.Trim().ToString() == "")
                    return;
                // This check runs on the untrimmed text while the trimmed text is saved.
                if (SourceComboBox.Items.Contains(SourceComboBox.Text))
                    return;
                Save_SearchValueToCache(SourceComboBox.Text.Trim().ToString(), ModuleName);
                SourceComboBox.Items.Add(SourceComboBox.Text);
            }
            catch { }
        }

        /// <summary>
        /// Reads the saved search values for the current login and module; a missing file or any
        /// read error gives an empty list.
        /// </summary>
        private ArrayList Get_SearchValueFromCache(SearhModule eSearchModule)
        {
            ArrayList arlValue = new ArrayList(0);
            try
            {
                string sPath = Path.Combine(oTools.ApplicationPath, "Cache", "CurrentSearchValues.XML");
                if (!File.Exists(sPath))
                    throw new Exception(oTools.GetMessage("Cash file does not exist.", 1500000, true));
                DataSet dsCurrentSearchValues = new DataSet();
                dsCurrentSearchValues.ReadXml(sPath, XmlReadMode.ReadSchema);
                // Single quotes in the login name are doubled so they cannot break the
                // DataTable.Select filter.
                string sFilterExp = "LOGIN_NAME = '" + (oTools.LoginName ?? "").Replace("'", "''") + "'" +
                                    " AND SEARCH_MODULE = " + (int)eSearchModule;
                DataRow[] drValue = dsCurrentSearchValues.Tables[0].Select(sFilterExp);
                foreach (DataRow drSearchRecord in drValue)
                    arlValue.Add(drSearchRecord["SEARCH_VALUE"].ToString());
            }
            catch
            {/*Do nothing*/}
            return arlValue;
        }

        /// <summary>
        /// Creates the cache folder and file with their schema when missing, then reads the file
        /// back, adds one row and writes it out again.
        /// </summary>
        private void Save_SearchValueToCache(string sValue, SearhModule eSearchModule)
        {
            try
            {
                DataSet dsCurrentSearchValues = null;
                string sPath = Path.Combine(oTools.ApplicationPath, "Cache", "CurrentSearchValues.XML");
                if (!Directory.Exists(Path.GetDirectoryName(sPath)))
                    Directory.CreateDirectory(Path.GetDirectoryName(sPath));
                if (!File.Exists(sPath))
                {
                    dsCurrentSearchValues = new DataSet();
                    dsCurrentSearchValues.Tables.Add();
                    dsCurrentSearchValues.Tables[0].Columns.Add("SEARCH_VALUE", typeof(string));
                    dsCurrentSearchValues.Tables[0].Columns.Add("LOGIN_NAME", typeof(string));
                    dsCurrentSearchValues.Tables[0].Columns.Add("SEARCH_MODULE", typeof(int));
                    // The key spans value, login and module, so adding the same value twice for
                    // one login and module throws, and the catch below drops the row without a
                    // message.
                    dsCurrentSearchValues.Tables[0].PrimaryKey =
                        new DataColumn[] { dsCurrentSearchValues.Tables[0].Columns["SEARCH_VALUE"]
                            , dsCurrentSearchValues.Tables[0].Columns["LOGIN_NAME"]
                            , dsCurrentSearchValues.Tables[0].Columns["SEARCH_MODULE"] };
                    dsCurrentSearchValues.AcceptChanges();
                    // The schema is written with the data so the ReadXml below restores the column
                    // types and key.
                    dsCurrentSearchValues.WriteXml(sPath, XmlWriteMode.WriteSchema);
                }
                dsCurrentSearchValues = null;
                dsCurrentSearchValues = new DataSet();
                dsCurrentSearchValues.ReadXml(sPath, XmlReadMode.ReadSchema);
                DataRow drNew = dsCurrentSearchValues.Tables[0].NewRow();
                drNew["SEARCH_VALUE"] = sValue;
                drNew["LOGIN_NAME"] = oTools.LoginName;
                drNew["SEARCH_MODULE"] = (int)eSearchModule;
                dsCurrentSearchValues.Tables[0].Rows.Add(drNew);
                dsCurrentSearchValues.AcceptChanges();
                dsCurrentSearchValues.WriteXml(sPath, XmlWriteMode.WriteSchema);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Each key release in any of the three search boxes runs a full database search; errors
        /// from the search are swallowed here.
        /// </summary>
        private void Search_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                tsbtnSearch_Click(sender, e);
            }
            catch { }
        }

        /// <summary>
        /// Each activation of the form resets the search and reloads the full list.
        /// </summary>
        private void frmCustomCharMaster_Activated(object sender, EventArgs e)
        {
            try
            {
                tsbClear_Click(null, null);
            }
            catch (Exception err)
            {
                try
                {
                    oTools.ErrorLog(err.ToString(), err.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
        }

        private void frmCustomCharMaster_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Runs the same reset as the Activated handler, logging any error.
        /// </summary>
        private void oBack_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                tsbClear_Click(null, null);
            }
            catch (Exception err)
            {
                try
                {
                    oTools.ErrorLog(err.ToString(), err.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
        }

        private void xtlChDetails_Click(object sender, EventArgs e)
        {
            try
            {                
            }
            catch (Exception err)
            {
                try
                {
                    oTools.ErrorLog(err.ToString(), err.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
        }

        private void tsLookFor_Click(object sender, EventArgs e)
        {

        }

        private void frmCustomCharMaster_Enter(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception err)
            {
                try
                {
                    oTools.ErrorLog(err.ToString(), err.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
        }

        /// <summary>
        /// Not wrapped in try/catch, so an error from ShowHelp_Event leaves this handler.
        /// </summary>
        private void tsbHelp_Click(object sender, EventArgs e)
        {
            oTools.ShowHelp_Event();
        }

        private void grdChar_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Reloads the full list without touching the search boxes.
        /// </summary>
        private void tsbRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                LoadCharDetails();                
            }
            catch (Exception)
            {
                
            }

        }

        /// <summary>
        /// Opens the first selected row with bView set to true; unlike tsbEdit_Click it does no
        /// security or has-value check, then re-runs the current search.
        /// </summary>
        private void tsbView_Click(object sender, EventArgs e)
        {
            int res = -1;
            string sMsg = string.Empty;
            CustomProperties.Custom oPro = new Custom(ref oTools);
            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView oGdView = grdChar.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                int[] irows = oGdView.GetSelectedRows();
                if (oGdView.GetSelectedRows() == null || oGdView.GetSelectedRows().Length < 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3212"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                DataRow oRow = oGdView.GetDataRow(oGdView.GetSelectedRows()[0]);
                if (oRow == null) return;
                bView = true;
                Edit(oRow);
                tsbtnSearch_Click(sender, e);
            }
            catch { }
        }

        /// <summary>
        /// A double-click anywhere in the grid view acts like the View button on the selected row.
        /// </summary>
        private void gvChar_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                tsbView_Click(sender,e);
            }
            catch (Exception)
            {
                
            }
        }
    }
}
