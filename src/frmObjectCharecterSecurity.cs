/*
 * Lets a user choose which user groups may view or edit each class characteristic linked to an
 * object type, and saves those choices to OT_CLS_CHR_SECURITY. Choosing an object type in the
 * combo fills the object tree. Picking an object loads its class/characteristic pairs, and picking
 * a pair loads the groups already granted, each read with ROW_STATUS 'O'. The move buttons and the
 * permit check boxes change only the in-memory selected-groups table, recording pending work in
 * ROW_STATUS as 'A', 'U' or 'D'. btnUpdate_Click turns those marks into INSERT, UPDATE and DELETE
 * statements keyed by the link, class and characteristic IDs held in fields. All reads and writes
 * go through the shared Tools object, and the available-groups list is read once, at load.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Shared;

namespace CustomProperties
{
    public partial class frmObjectCharecterSecurity : System.Windows.Forms.Form
    {
        /// <summary>
        /// Tools instance passed in by the caller. Every query, message lookup and error log in
        /// this form goes through it.
        /// </summary>
        Tools oTools = null;
        string sObjectType = null;

        /// <summary>
        /// Rows for the object tree. They are either read from a type table or, for Order and WBS,
        /// built in memory.
        /// </summary>
        DataSet oDsObjects = new DataSet();
        /// <summary>
        /// Class/characteristic pairs for the selected object, bound to xtlChar. Its LINK_ID, CL_ID
        /// and CH_ID columns identify the security rows.
        /// </summary>
        DataSet oDsCharacteristics = new DataSet();
        /// <summary>
        /// All user groups, keyed by GROUP_CODE, with a SLNO column added at load to serve as the
        /// tree key.
        /// </summary>
        DataSet oDsAvailableGroups = new DataSet();
        /// <summary>
        /// Groups granted on the selected pair, keyed by LOGIN_GROUP. ROW_STATUS holds the pending
        /// work: 'O' as read, 'A' added, 'U' permits changed, 'D' marked for deletion.
        /// AcceptChanges is called after each edit, so DataRowState does not track changes here.
        /// </summary>
        DataSet oDsSelectedGroups = new DataSet();

        /// <summary>
        /// Statement array passed to GetData and ExecuteSQL. Several methods replace it, so its
        /// contents belong to whichever call ran last.
        /// </summary>
        string[] sSQL = null;
        /// <summary>
        /// Status array passed to ExecuteSQL. Each update sizes it to the row count plus one.
        /// </summary>
        string[] sStatus = null;

        /// <summary>
        /// Result code shared by the fill methods and the handlers. Here 1 means success and -1
        /// means failure.
        /// </summary>
        int iRet;
        /// <summary>
        /// Error text filled by the Tools calls and appended to the messages shown in the catch
        /// blocks.
        /// </summary>
        string sErr = null;

        string sSelectedGroupCode = null;

        /// <summary>
        /// IDs of the characteristic row selected in xtlChar. FillSelectedGroups sets them,
        /// btnUpdate_Click sets them again, and both the INSERT values and the WHERE clauses use
        /// them.
        /// </summary>
        int iLinkID = 0;
        int iCL_ID = 0;
        int iCH_ID = 0;

        public frmObjectCharecterSecurity(ref Shared.Tools roTools)
        {
            InitializeComponent();
            oTools = roTools;
        }

        /// <summary>
        /// Reloads xtlChar with the class/characteristic pairs linked to the selected object. It
        /// returns early when no node is selected or the combo text is blank. When GetData returns
        /// -1, the previous list stays bound. xtlObjectType_FocusedNodeChanged also calls it.
        /// </summary>
        private void xtlObjectType_SelectionChanged(object sender, EventArgs e)
        {
            // Replaces the shared statement array with one slot for the query built below.
            sSQL = new string[1];
            string sSQLL = "";
            iRet = -1;

            try
            {
                if (xtlObjectType.Selection.Count == 0)
                {
                    return;
                }

                if (cboObjectType.Text.Trim() == "")
                {
                    return;
                }

                // Base join of object-type links, their classes and the classes' characteristics.
                // The WHERE clause appended below depends on the combo text, and text matching
                // none of the cases leaves the query unfiltered.
                sSQLL = "*," +
                        "SELECT " +
                        " CLASS_MSTR.CL_DESCR, " +
                        " CHAR_MSTR.CAPTION, " +
                        " OBJ_TYPE_CLASS.CL_ID, " +
                        " CLASS_CHAR_MSTR.CH_ID, " +
                        " OBJ_TYPE_CLASS.LINK_ID " +
                        " FROM OBJ_TYPE_CLASS INNER JOIN CLASS_MSTR ON OBJ_TYPE_CLASS.CL_ID = CLASS_MSTR.CL_ID " +
                        " INNER JOIN CLASS_CHAR_MSTR ON CLASS_MSTR.CL_ID = CLASS_CHAR_MSTR.CL_ID " +
                        " INNER JOIN CHAR_MSTR ON CLASS_CHAR_MSTR.CH_ID = CHAR_MSTR.CH_ID";

                // Document and Part Group IDs are string codes, so they are quoted and passed
                // through CompileSQL.
                if (cboObjectType.Text.Trim() == "Document")
                {
                    sSQLL += " WHERE (OBJ_TYPE_CLASS.DOCTYP_CODE = '" +
                                oTools.CompileSQL(xtlObjectType.Selection[0]["ID"].ToString()) + "') ";
                }

                // Order Line Item and Task IDs are parsed as integers first, so a non-numeric ID
                // throws and ends in the catch.
                if (cboObjectType.Text.Trim() == "Order Line Item")
                {
                    sSQLL += " WHERE  (OBJ_TYPE_CLASS.ORDTYP_ID = " +
                                Convert.ToInt32(xtlObjectType.Selection[0]["ID"].ToString()) + ")";
                }

                // Order and WBS filter on a flag column instead of the node's ID. Their object
                // tree holds one row with ID 1.
                if (cboObjectType.Text.Trim() == "Order")
                {
                    sSQLL += " WHERE  (OBJ_TYPE_CLASS.ISORDER = " + 1 + ")";
                }

                if (cboObjectType.Text.Trim() == "WBS")
                {
                    sSQLL += " WHERE  (OBJ_TYPE_CLASS.ISWBS = " + 1 + ")";
                }

                // Example: a Task with ID "12" appends " WHERE (OBJ_TYPE_CLASS.TSKTYP_ID = 12)".
                if (cboObjectType.Text.Trim() == "Task")
                {
                    sSQLL += " WHERE (OBJ_TYPE_CLASS.TSKTYP_ID = " +
                                Convert.ToInt32(xtlObjectType.Selection[0]["ID"].ToString()) + ")";
                }

                if (cboObjectType.Text.Trim() == "Part Group")
                {
                    sSQLL += " WHERE (OBJ_TYPE_CLASS.PARTGROUP_CODE ='" + oTools.CompileSQL(xtlObjectType.Selection[0]["ID"].ToString()) + "')";
                }

                sSQL[0] = sSQLL;
                iRet = oTools.GetData(oTools.Native, sSQL, ref oDsCharacteristics, ref sErr);
                if (iRet == -1)
                {
                    return;
                }

                xtlChar.DataSource = oDsCharacteristics.Tables[0].DefaultView;
                xtlChar.KeyFieldName = "cl_id";
            }
            catch (Exception err)
            {
                // Shows the exception text plus sErr under message number 500045, then logs the
                // error. A failure inside the log call is ignored.
                MessageBox.Show(oTools.GetMessage(err.Message + Environment.NewLine + sErr, 500045, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(err.ToString(), err.Message, "", this.Name, "CustomProperties"); }
                catch { }
            }
        }

        /// <summary>
        /// Fills xtlObjectType for the chosen object type and returns 1 on success, -1 otherwise.
        /// The tree is cleared first, so after a failure it stays empty. Exceptions are swallowed
        /// and leave -1. oTools.Msg() runs on both return paths.
        /// </summary>
        private int FillListOfObjects(ref DataSet oDsObjects, ref string sErr)
        {
            string[] sSQL = new string[1];

            // sErr starts as message 500046 and is then passed to GetData.
            sErr = oTools.GetMessage("", 500046, true);
            iRet = -1;
            xtlObjectType.Nodes.Clear();
            try
            {
                // Each type table's columns are aliased to ID and DESCR, the field names bound by
                // the tlcID and tlcDesc columns.
                if (cboObjectType.Text.Trim() == "Document")
                {
                    sSQL[0] = " *," +
                                "SELECT " +
                                " DOC_TYPE_CODE AS ID, " +
                                "DESCR AS DESCR " +
                                "FROM DOC_TYPE_MSTR " +
                                "ORDER BY DESCR";
                }

                if (cboObjectType.Text.Trim() == "Order Line Item")
                {
                    sSQL[0] = " *," +
                                "SELECT " +
                                " ORDER_TYPE_ID AS ID, " +
                                "ORDER_TYPE_DESC AS DESCR " +
                                "FROM ORDER_TYPE_MSTR " +
                                "ORDER BY ORDER_TYPE_DESC ";
                }

                if (cboObjectType.Text.Trim() == "Task")
                {
                    sSQL[0] = " *," +
                                "SELECT " +
                                "TASK_CHAR_GROUP_ID AS ID, " +
                                "TASK_CHAR_GROUP AS DESCR " +
                                " FROM WBS_TASK_CHAR_GROUP " +
                                "ORDER BY TASK_CHAR_GROUP";
                }

                if (cboObjectType.Text.Trim() == "Part Group")
                {
                    sSQL[0] = " *," +
                                "SELECT " +
                                "GROUP_CODE AS ID, " +
                                "GROUP_DESC AS DESCR " +
                                "FROM PART_GROUP_MSTR";
                }

                // Order and WBS have no type table. They are built as a one-row table with ID 1
                // and DESCR "ORDER" or "WBS". Selecting that row leads to the flag filters in
                // xtlObjectType_SelectionChanged.
                if (cboObjectType.Text.Trim() == "Order" || cboObjectType.Text.Trim() == "WBS")
                {
                    oDsObjects = new DataSet();
                    DataColumn oDataColumn;
                    DataTable TableLocal = new DataTable();
                    oDataColumn = new DataColumn("ID");
                    oDataColumn.DataType = System.Type.GetType("System.Int32");
                    oDataColumn.DefaultValue = 0;
                    TableLocal.Columns.Add(oDataColumn);
                    oDataColumn = new DataColumn("DESCR");
                    oDataColumn.DataType = System.Type.GetType("System.String");
                    TableLocal.Columns.Add(oDataColumn);
                    oDsObjects.Tables.Add(TableLocal);

                    DataRow dr = oDsObjects.Tables[0].NewRow();
                    dr["ID"] = 1;

                    if (cboObjectType.Text.Trim() == "Order")
                    {
                        dr["DESCR"] = "ORDER";
                    }

                    if (cboObjectType.Text.Trim() == "WBS")
                    {
                        dr["DESCR"] = "WBS";
                    }

                    oDsObjects.Tables[0].Rows.Add(dr);
                    oDsObjects.AcceptChanges();
                }
                else
                {
                    // Any result other than 1 shows sErr as a warning and returns before binding.
                    iRet = oTools.GetData(oTools.Native, sSQL, ref oDsObjects, ref sErr);
                    if (iRet != 1)
                    {
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        oTools.Msg();
                        return iRet;
                    }
                }

                xtlObjectType.DataSource = oDsObjects.Tables[0].DefaultView;
                xtlObjectType.KeyFieldName = "ID";

                iRet = 1;
            }
            catch
            {
            }

            oTools.Msg();

            return iRet;
        }

        /// <summary>
        /// Reads all user groups into oDsAvailableGroups and keys the table on GROUP_CODE. It then
        /// numbers the rows in SLNO from 1 in query order, which is GROUP_DESC order, so three
        /// groups get 1, 2 and 3. Returns 1 once bound, -1 otherwise.
        /// </summary>
        private int FillAvailableGroups(ref DataSet oDsAvailableGroups, ref string sErr)
        {
            sSQL = new string[1];

            iRet = -1;
            sErr = oTools.GetMessage("", 500047, true);

            try
            {
                sSQL[0] = "*," +
                           "SELECT GROUP_DESC, GROUP_CODE " +
                           " FROM USER_GROUP_MSTR " +
                           "ORDER BY GROUP_DESC";

                iRet = oTools.GetData(oTools.Native, sSQL, ref oDsAvailableGroups, ref sErr);
                // Making GROUP_CODE the primary key throws if the query returns a code twice.
                oDsAvailableGroups.Tables[0].PrimaryKey = new DataColumn[] { oDsAvailableGroups.Tables[0].Columns["GROUP_CODE"] };

                // SLNO is added after the query, so its values start empty and the loop below
                // fills them.
                oDsAvailableGroups.Tables[0].Columns.Add("SLNO", typeof(int));

                oDsAvailableGroups.Tables[0].AcceptChanges();

                int iSLNo = 1;
                foreach (DataRow dr in oDsAvailableGroups.Tables[0].Rows)
                {
                    dr["SLNO"] = iSLNo;
                    iSLNo++;
                }

                if (iRet == -1)
                {
                    return iRet;
                }

                // The tree is keyed on the sequence number, not on the group code.
                xtlAvailableGroups.KeyFieldName = "SLNO";
                xtlAvailableGroups.DataSource = oDsAvailableGroups.Tables[0].DefaultView;

                iRet = 1;
            }
            catch (Exception err)
            {
                MessageBox.Show(oTools.GetMessage(err.Message + Environment.NewLine + sErr, 500048, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(err.ToString(), err.Message, "", this.Name, "CustomProperties"); }
                catch { }
            }

            return iRet;
        }

        /// <summary>
        /// Loads the groups already granted on the characteristic selected in xtlChar and binds
        /// them to xtlSelectedGroups. With nothing selected it only clears the tree and returns -1.
        /// The row's three IDs are stored in the fields first, so later adds and updates use the
        /// same pair.
        /// </summary>
        private int FillSelectedGroups(ref DataSet oDsSelectedGroups, ref string sErr)
        {
            iRet = -1;

            try
            {
                xtlSelectedGroups.Nodes.Clear();
                if (xtlChar.Selection.Count > 0)
                {
                    iLinkID = Convert.ToInt32(xtlChar.Selection[0]["LINK_ID"].ToString());
                    iCL_ID = Convert.ToInt32(xtlChar.Selection[0]["CL_ID"].ToString());
                    iCH_ID = Convert.ToInt32(xtlChar.Selection[0]["CH_ID"].ToString());

                    sSQL = new string[1];

                    // Every row read here gets ROW_STATUS 'O'. The three IDs were parsed as
                    // integers, so they are joined in without quotes.
                    sSQL[0] = "*," +
                               "SELECT USER_GROUP_MSTR.GROUP_DESC AS GROUP_DESC, " +
                               " OT_CLS_CHR_SECURITY.VIEW_PERMIT AS VIEW_PERMIT, " +
                               " OT_CLS_CHR_SECURITY.EDIT_PERMIT AS EDIT_PERMIT, " +
                               " OT_CLS_CHR_SECURITY.CL_ID AS CL_ID, " +
                               " OT_CLS_CHR_SECURITY.CH_ID AS CH_ID, " +
                               " OT_CLS_CHR_SECURITY.LINK_ID AS LINK_ID, " +
                               " OT_CLS_CHR_SECURITY.LOGIN_GROUP AS LOGIN_GROUP, " +
                               "'O' AS ROW_STATUS " +
                               "FROM OBJ_TYPE_CLASS INNER JOIN OT_CLS_CHR_SECURITY " +
                               "ON OBJ_TYPE_CLASS.LINK_ID = OT_CLS_CHR_SECURITY.LINK_ID " +
                               "INNER JOIN USER_GROUP_MSTR " +
                               "ON OT_CLS_CHR_SECURITY.LOGIN_GROUP = USER_GROUP_MSTR.GROUP_CODE " +
                               "WHERE (OBJ_TYPE_CLASS.LINK_ID = " + iLinkID +
                               ") AND (OT_CLS_CHR_SECURITY.CH_ID =" + iCH_ID +
                               ") AND " +
                               " (OT_CLS_CHR_SECURITY.CL_ID = " + iCL_ID + ")";

                    iRet = oTools.GetData(oTools.Native, sSQL, ref oDsSelectedGroups, ref sErr);
                    if (iRet == -1)
                    {
                        // On failure shows message M_995 with sErr and leaves the tree empty.
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_995") + Environment.NewLine + sErr, 500049, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return iRet;
                    }

                    // LOGIN_GROUP becomes the key that btnLeft_Click, btnRight_Click and the check
                    // handlers pass to Rows.Find.
                    oDsSelectedGroups.Tables[0].PrimaryKey = new DataColumn[] { oDsSelectedGroups.Tables[0].Columns["LOGIN_GROUP"] };

                    xtlSelectedGroups.DataSource = oDsSelectedGroups.Tables[0].DefaultView;
                    xtlSelectedGroups.KeyFieldName = "GROUP_DESc";

                    iRet = 1;
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(oTools.GetMessage(err.Message + Environment.NewLine + sErr, 500050, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(err.ToString(), err.Message, "", this.Name, "CustomProperties"); }
                catch { }
            }

            return iRet;
        }

        /// <summary>
        /// Each change of object type rebuilds only the object list. xtlChar and the group trees
        /// are not cleared here.
        /// </summary>
        private void cboObjectType_SelectedIndexChanged(object sender, EventArgs e)
        {
            iRet = FillListOfObjects(ref oDsObjects, ref sErr);
        }

        /// <summary>
        /// Checks admin access for the login, and a result of 0 disables both move buttons and
        /// Update. It then loads the available groups and, only if that succeeds, initialises
        /// CWEIManager with the module name, the form name and the form itself. A thrown exception
        /// shows sErr as a warning.
        /// </summary>
        private void frmObjectCharecterSecurity_Load(object sender, EventArgs e)
        {
            string sLoginName = oTools.LoginName;
            WSecurity.Tools oSecTools = new WSecurity.Tools(ref oTools);
            iRet = oSecTools.GetAdminAccess(sLoginName, ref sErr);
            if (iRet == 0)
            {
                btnLeft.Enabled = false;
                btnRight.Enabled = false;
                btnUpdate.Enabled = false;
            }

            // Reset because the admin check reused iRet.
            iRet = -1;

            try
            {
                iRet = FillAvailableGroups(ref oDsAvailableGroups, ref sErr);
                if (iRet == -1)
                {
                    return;
                }

                Shared.CWEIManager oCWEIManager = new Shared.CWEIManager(ref oTools);
                object oForm = this;
                string sInitErr = string.Empty;
                oCWEIManager.Initialise(Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oForm, ref sInitErr);
            }
            catch
            {
                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Adds the group selected in xtlAvailableGroups to the groups of the current
        /// characteristic. A missing object, characteristic or group selection throws a
        /// message-numbered exception, which the catch shows.
        /// </summary>
        private void btnRight_Click(object sender, EventArgs e)
        {
            string sGroupCode = "";
            string sGroupDesc = "";

            try
            {
                if (xtlObjectType.Selection.Count == 0)
                {
                    throw new Exception(oTools.GetMessage("Object Type not selected.", 500051, true));
                }

                if (xtlChar.Selection.Count == 0)
                {
                    throw new Exception(oTools.GetMessage("Class and property not selected.", 500052, true));
                }

                // The new row takes its columns from the selected-groups table, so
                // FillSelectedGroups must already have loaded that table.
                DataRow dr = oDsSelectedGroups.Tables[0].NewRow();
                DataRow drGroup = null;

                if (xtlAvailableGroups.Selection.Count > 0)
                {
                    // Searches the LOGIN_GROUP key for the group code. A hit means the group is
                    // already in the list, possibly hidden as 'D'.
                    drGroup = oDsSelectedGroups.Tables[0].Rows.Find(xtlAvailableGroups.Selection[0]["GROUP_CODE"].ToString());
                }
                else
                {
                    throw new Exception(oTools.GetMessage("No user group selected in the available group.", 500053, true));
                }

                sGroupCode = xtlAvailableGroups.Selection[0]["GROUP_CODE"].ToString();
                sGroupDesc = xtlAvailableGroups.Selection[0]["GROUP_DESC"].ToString();


                // A new group starts with both permits 0 and status 'A', so btnUpdate_Click will
                // insert it. Its IDs come from the characteristic selected now.
                if (drGroup == null)
                {
                    dr["LOGIN_GROUP"] = sGroupCode;
                    dr["GROUP_DESC"] = sGroupDesc;
                    dr["VIEW_PERMIT"] = 0;
                    dr["EDIT_PERMIT"] = 0;
                    dr["CL_ID"] = Convert.ToInt32(xtlChar.Selection[0]["CL_ID"].ToString());
                    dr["CH_ID"] = Convert.ToInt32(xtlChar.Selection[0]["CH_ID"].ToString());
                    dr["LINK_ID"] = Convert.ToInt32(xtlChar.Selection[0]["LINK_ID"].ToString());
                    dr["ROW_STATUS"] = "A";
                    oDsSelectedGroups.Tables[0].Rows.Add(dr);
                    oDsSelectedGroups.AcceptChanges();
                }
                else
                {
                    // A found group whose status is not 'D' is left unchanged, so adding a group
                    // that is already listed adds nothing.
                    if (drGroup["GROUP_DESC"].ToString() == sGroupDesc)
                    {
                        // A stored group removed earlier in this session comes back with both
                        // permits cleared, to be updated rather than inserted again. No second row
                        // with the same key is added.
                        if (drGroup["ROW_STATUS"].ToString().Trim() == "D")
                        {
                            drGroup["VIEW_PERMIT"] = 0;
                            drGroup["EDIT_PERMIT"] = 0;
                            drGroup["ROW_STATUS"] = "U";
                            oDsSelectedGroups.AcceptChanges();
                        }
                    }
                }

                // Hides 'D' rows from the tree while they stay in the table for the update.
                oDsSelectedGroups.Tables[0].DefaultView.RowFilter = "ROW_STATUS<>'D'";

                xtlSelectedGroups.DataSource = oDsSelectedGroups.Tables[0].DefaultView;
                xtlSelectedGroups.KeyFieldName = "GROUP_DESc";
                xtlSelectedGroups.Refresh();

            }
            catch (Exception err)
            {
                MessageBox.Show(oTools.GetMessage(err.Message + Environment.NewLine + sErr, 500054, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(err.ToString(), err.Message, "", this.Name, "CustomProperties"); }
                catch { }
            }
        }

        /// <summary>
        /// Removes the selected group from the list. It returns silently when the object,
        /// characteristic or selected-group tree has no selection.
        /// </summary>
        private void btnLeft_Click(object sender, EventArgs e)
        {
            DataRow dr = null;
            try
            {
                if (xtlObjectType.Selection.Count == 0)
                {
                    return;
                }

                if (xtlChar.Selection.Count == 0)
                {
                    return;
                }

                if (xtlSelectedGroups.Selection.Count == 0)
                {
                    return;
                }

                // Looks up the row by the LOGIN_GROUP of the selected node.
                dr = oDsSelectedGroups.Tables[0].Rows.Find(xtlSelectedGroups.Selection[0]["LOGIN_GROUP"].ToString());

                // A stored row is only marked, not removed, so that btnUpdate_Click can still build
                // its DELETE. The row filter below hides it from the tree. A row added in this
                // session is not stored yet and is dropped.
                if (dr["ROW_STATUS"].ToString() == "A") dr.Delete(); else
                dr["ROW_STATUS"] = "D";
                // For an 'A' row, Delete followed by AcceptChanges removes it from the table. For
                // other rows this commits the new 'D' mark.
                oDsSelectedGroups.AcceptChanges();

                oDsSelectedGroups.Tables[0].DefaultView.RowFilter = "ROW_STATUS<>'D'";
                xtlSelectedGroups.DataSource = oDsSelectedGroups.Tables[0].DefaultView;
                xtlSelectedGroups.KeyFieldName = "GROUP_DESc";

                xtlSelectedGroups.Refresh();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(err.ToString(), err.Message, "", this.Name, "CustomProperties"); }
                catch { }
            }
        }

        /// <summary>
        /// Closes the form. Marks not yet sent by Update are not written.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Writes the pending changes for the current characteristic. It builds one statement per
        /// row of the selected table from ROW_STATUS and runs them in a single ExecuteSQL call. 'O'
        /// rows leave their slot null and do not set iFlag, so if no row is 'A', 'D' or 'U',
        /// nothing is sent.
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            if (oDsSelectedGroups.Tables.Count > 0)
            {
                if (oDsSelectedGroups.Tables[0].Rows.Count > 0)
                {
                    sStatus = new string[oDsSelectedGroups.Tables[0].Rows.Count + 1];
                }
            }

            int iSelectYN = 0;
            int iEditYN = 0;
            int iLoginGroup = 0;
            int iFlag = 0;

            try
            {
                // Refreshes the IDs from the current xtlChar selection. With no selection, the
                // values stored by FillSelectedGroups are kept.
                if (xtlChar.Selection.Count > 0)
                {
                    iLinkID = Convert.ToInt32(xtlChar.Selection[0]["LINK_ID"].ToString());
                    iCL_ID = Convert.ToInt32(xtlChar.Selection[0]["CL_ID"].ToString());
                    iCH_ID = Convert.ToInt32(xtlChar.Selection[0]["CH_ID"].ToString());
                }

                if (oDsSelectedGroups.Tables.Count > 0)
                {
                    if (oDsSelectedGroups.Tables[0].Rows.Count > 0)
                    {
                        sSQL = new string[oDsSelectedGroups.Tables[0].Rows.Count];

                        for (int i = 0; i < oDsSelectedGroups.Tables[0].Rows.Count; i++)
                        {
                            // LOGIN_GROUP and both permits are parsed as integers, so a
                            // non-numeric group code throws into the catch before anything is
                            // executed.
                            iLoginGroup = Convert.ToInt32(oDsSelectedGroups.Tables[0].Rows[i]["LOGIN_GROUP"].ToString());
                            iSelectYN = Convert.ToInt32(oDsSelectedGroups.Tables[0].Rows[i]["VIEW_PERMIT"].ToString());
                            iEditYN = Convert.ToInt32(oDsSelectedGroups.Tables[0].Rows[i]["EDIT_PERMIT"].ToString());

                            // Example: with LINK_ID 4, CL_ID 2 and CH_ID 9, an 'A' row for group 5
                            // with view 1 and edit 0 gives VALUES (4,2,9,'5',1,0).
                            if (oDsSelectedGroups.Tables[0].Rows[i]["ROW_STATUS"].ToString() == "A")
                            {
                                sSQL[i] = "INSERT INTO OT_CLS_CHR_SECURITY " +
                                            "(LINK_ID, CL_ID, CH_ID, LOGIN_GROUP, VIEW_PERMIT, EDIT_PERMIT) " +
                                            "VALUES (" + iLinkID + "," + iCL_ID + "," +
                                            iCH_ID + ",'" + iLoginGroup + "'," + iSelectYN + "," + iEditYN + ")";

                                iFlag = 1;
                            }

                            // DELETE and UPDATE both match on link, class, characteristic and
                            // login group.
                            if (oDsSelectedGroups.Tables[0].Rows[i]["ROW_STATUS"].ToString() == "D")
                            {
                                sSQL[i] = "DELETE FROM OT_CLS_CHR_SECURITY WHERE (CL_ID = " + iCL_ID + " ) " +
                                            "AND " +
                                            "(CH_ID = " + iCH_ID + ") " +
                                            "and " +
                                            "(LINK_ID= " + iLinkID + ") " +
                                            "and " +
                                            "(LOGIN_GROUP = " + (iLoginGroup) + ")";

                                iFlag = 1;
                            }

                            if (oDsSelectedGroups.Tables[0].Rows[i]["ROW_STATUS"].ToString() == "U")
                            {
                                sSQL[i] = "UPDATE OT_CLS_CHR_SECURITY SET VIEW_PERMIT =" + iSelectYN + ", " +
                                            "EDIT_PERMIT = " + iEditYN + " " +
                                            "WHERE (LINK_ID = " + iLinkID + ") " +
                                            "AND " +
                                            "(CL_ID =" + iCL_ID + ") " +
                                            "AND " +
                                            "(CH_ID =" + iCH_ID + ") " +
                                            "and " +
                                            "(LOGIN_GROUP = " + (iLoginGroup) + ")";

                                iFlag = 1;
                            }
                        }

                        if (iFlag == 1)
                        {
                            // On -1 shows M_1023 with sErr and keeps every mark, so a retry sends
                            // the same statements.
                            iRet = oTools.ExecuteSQL(oTools.Native, sSQL, ref sStatus, ref sErr);
                            if (iRet == -1)
                            {
                                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1023") + Environment.NewLine + sErr, 500055, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                            else
                            {
                                // Added rows are marked stored only once their INSERT has run, and
                                // removed rows are dropped once their DELETE has.
                                foreach (DataRow drRow in oDsSelectedGroups.Tables[0].Rows)
                                {
                                    // 'U' rows keep their mark after success, so a later Update
                                    // sends their UPDATE again.
                                    if (drRow["ROW_STATUS"].ToString() == "A")
                                    {
                                        drRow["ROW_STATUS"] = "O";
                                    }
                                    else if (drRow["ROW_STATUS"].ToString() == "D")
                                    {
                                        // For an unchanged row, Delete only marks it, so the loop
                                        // can keep enumerating. The AcceptChanges call below
                                        // removes the row.
                                        drRow.Delete();
                                    }
                                }
                                oDsSelectedGroups.AcceptChanges();
                                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4374"), 500056, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                    }
                }

                iRet = 1;
            }
            catch (Exception err)
            {
                MessageBox.Show(oTools.GetMessage(err.Message + Environment.NewLine + sErr, 500057, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(err.ToString(), err.Message, "", this.Name, "CustomProperties"); }
                catch { }
            }
        }

        /// <summary>
        /// Flips EDIT_PERMIT between 0 and 1 on the selected group's row and marks that row 'U',
        /// but only for rows with status 'O' or 'U'; added rows are not touched. Any exception,
        /// such as from an empty selection, is swallowed. The tree is then refiltered and rebound.
        /// </summary>
        private void rice_EditPermit_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                DataRow dr = null;
                dr = oDsSelectedGroups.Tables[0].Rows.Find(xtlSelectedGroups.Selection[0]["LOGIN_GROUP"].ToString());
                if (dr != null)
                {
                    if ((dr["ROW_STATUS"].ToString() == "O") || (dr["ROW_STATUS"].ToString() == "U"))
                    {
                        if (Convert.ToInt32(dr["EDIT_PERMIT"].ToString()) == 0)
                        {
                            dr["EDIT_PERMIT"] = 1;
                        }
                        else if (Convert.ToInt32(dr["EDIT_PERMIT"].ToString()) == 1)
                        {
                            dr["EDIT_PERMIT"] = 0;
                        }
                        dr["ROW_STATUS"] = "U";
                        oDsSelectedGroups.AcceptChanges();
                    }
                }

                oDsSelectedGroups.Tables[0].DefaultView.RowFilter = "ROW_STATUS<>'D'";
                xtlSelectedGroups.EndCurrentEdit();
                xtlSelectedGroups.DataSource = oDsSelectedGroups.Tables[0].DefaultView;
                xtlSelectedGroups.KeyFieldName = "GROUP_DESc";
                xtlSelectedGroups.Refresh();
            }
            catch
            {
            }

        }

        private void rice_ViewPermit_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Marks an 'O' or 'U' row as 'U' without changing its permits, then refilters the view,
        /// rebinds it and refreshes the tree.
        /// </summary>
        private void rice_EditPermit_CheckStateChanged(object sender, EventArgs e)
        {
            DataRow dr = null;
            dr = oDsSelectedGroups.Tables[0].Rows.Find(xtlSelectedGroups.Selection[0]["LOGIN_GROUP"].ToString());
            if ((dr != null) && ((dr["ROW_STATUS"].ToString() == "O") || (dr["ROW_STATUS"].ToString() == "U")))
            {
                int iEditPermit = Convert.ToInt32(dr["EDIT_PERMIT"].ToString());
                int iViewPermit = Convert.ToInt32(dr["EDIT_PERMIT"].ToString());
                dr["ROW_STATUS"] = "U";
                oDsSelectedGroups.AcceptChanges();
            }

            oDsSelectedGroups.Tables[0].DefaultView.RowFilter = "ROW_STATUS<>'D'";
            xtlSelectedGroups.DataSource = oDsSelectedGroups.Tables[0].DefaultView;
            xtlSelectedGroups.KeyFieldName = "GROUP_DESc";

            xtlSelectedGroups.Refresh();
        }

        /// <summary>
        /// Reloads the granted groups for the newly selected characteristic.
        /// xtlChar_FocusedNodeChanged also calls it.
        /// </summary>
        private void xtlChar_SelectionChanged(object sender, EventArgs e)
        {
            iRet = FillSelectedGroups(ref oDsSelectedGroups, ref sErr);
        }

        /// <summary>
        /// Runs while a check box in the selected-groups tree changes. It marks an 'O' row 'U' ('A'
        /// and 'U' keep their mark) and flips the edited column between 0 and 1, the values the
        /// check editors use for checked and unchecked. For example, VIEW_PERMIT 0 becomes 1.
        /// Values other than 0 and 1 are left alone.
        /// </summary>
        private void xtlSelectedGroups_CellValueChanging(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
        {
            if (xtlSelectedGroups.Selection.Count > 0)
            {
                if (xtlSelectedGroups.Selection[0]["ROW_STATUS"].ToString() == "O")
                {
                    xtlSelectedGroups.Selection[0]["ROW_STATUS"] = "U";
                }

                if (e.Column.FieldName == "VIEW_PERMIT")
                {
                    if (Convert.ToInt32(xtlSelectedGroups.Selection[0]["VIEW_PERMIT"].ToString()) == 0)
                    {
                        xtlSelectedGroups.Selection[0]["VIEW_PERMIT"] = 1;
                    }
                    else
                        if (Convert.ToInt32(xtlSelectedGroups.Selection[0]["VIEW_PERMIT"].ToString()) == 1)
                        {
                            xtlSelectedGroups.Selection[0]["VIEW_PERMIT"] = 0;
                        }
                }

                if (e.Column.FieldName == "EDIT_PERMIT")
                {
                    if (Convert.ToInt32(xtlSelectedGroups.Selection[0]["EDIT_PERMIT"].ToString()) == 0)
                    {
                        xtlSelectedGroups.Selection[0]["EDIT_PERMIT"] = 1;
                    }
                    else
                        if (Convert.ToInt32(xtlSelectedGroups.Selection[0]["EDIT_PERMIT"].ToString()) == 1)
                        {
                            xtlSelectedGroups.Selection[0]["EDIT_PERMIT"] = 0;
                        }
                }

                // Commits the node values to the bound row.
                xtlSelectedGroups.EndCurrentEdit();
            }
        }

        /// <summary>
        /// Every activation moves the form to the top-left corner and sizes it to 900 by 600,
        /// undoing any move or resize the user made. Errors are ignored.
        /// </summary>
        private void frmObjectCharecterSecurity_Activated(object sender, EventArgs e)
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

        /// <summary>
        /// Focus changes take the same path as selection changes, so moving focus in the object
        /// tree reloads xtlChar.
        /// </summary>
        private void xtlObjectType_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            this.xtlObjectType_SelectionChanged(sender, e);
        }

        /// <summary>
        /// Focus changes in xtlChar reload the granted groups, just as selection changes do.
        /// </summary>
        private void xtlChar_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            this.xtlChar_SelectionChanged(sender, e);
        }
    }
}
