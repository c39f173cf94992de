/*
 * Reads and checks custom class assignments, and builds SQL fragments for searching objects by the
 * values of their custom characteristics. ListAssignedCLass loads all classes, each flagged as
 * linked or not for one object type key, and relates them to their characteristics on CLASS_ID.
 * The two check methods count existing usage and show a message box when an edit must be refused
 * or a query fails. GetSearchString turns the criteria rows in roDS, and the list selections in
 * its CHAR_LOV table, into join and where text. The caller appends that text to a query over the
 * object type's main table. Every query goes through oTools.GetData with a "*," prefix, and each
 * method catches its exceptions and reports -1 instead of throwing.
 */
using System;
using System.Linq;
using WSecurity;
using Shared;
using System.Data;
using Services;
using WBizLogics;
using WMsg;
using System.Windows.Forms;
using NucleusSrvr = Nucleus_GateWay.NucleusGateWay;
namespace CustomProperties
{
    public partial class Custom
    {
        //Custom Procedures

        public int ListAssignedCLass(int iGenKey, int ObjType, ref DataSet oDsClassAssigned, ref string sErr)
        {
            // retVal only holds GetData's code. The method returns 1 once the merge succeeds and
            // -1 on any failure.
            int retVal = -1;
            string[] strArrSql = new string[3];
            DataSet dsAssignedClass = null;

            // The inner join to CUSTOM_CLASS_CHAR_MSTR keeps only classes that have at least one
            // characteristic. The left join to the link table marks the classes already linked to
            // this object type key: for them IS_SELECTED and IS_SELECTED_NEW are 1 and ROW_STATUS
            // is 'O'; otherwise they are 0, 0 and ''. IS_OBSOLETE is 0 when the class has any
            // characteristic with IS_OBSOLETE = 0, and 1 otherwise.
            strArrSql[0] = "*," +
             "SELECT DISTINCT CM.CLASS_ID, CM.CLASS_NAME, CASE ISNULL( CL.CLASS_ID,0) WHEN 0 THEN 0 ELSE 1 END IS_SELECTED, CASE ISNULL( CL.CLASS_ID,0) WHEN 0 THEN 0 ELSE 1 END IS_SELECTED_NEW, CASE ISNULL( CL.CLASS_ID,0) WHEN 0 THEN '' ELSE 'O' END ROW_STATUS ," +
             "CASE WHEN OBS.CLASS_ID IS NOT NULL THEN 0 ELSE 1 END IS_OBSOLETE" +
             " FROM CUSTOM_CLASS_MSTR CM " +
             " LEFT JOIN CUSTOM_OBJ_TYPE_CLASS_LINK CL ON CM.CLASS_ID = CL.CLASS_ID AND OBJ_TYPE_ID = " + iGenKey + " AND OBJ_TYPE=" + ObjType +
             "INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCM ON CM.CLASS_ID=CCM.CLASS_ID " +
             "LEFT JOIN  (SELECT CLASS_ID FROM CUSTOM_CLASS_CHAR_MSTR WHERE IS_OBSOLETE = 0 GROUP BY CLASS_ID) OBS ON OBS.CLASS_ID = CCM.CLASS_ID ";
            

            // Lists every class and characteristic pair with the characteristic name. This result
            // becomes the child table that the ClassChar relation below ties to the first result
            // on CLASS_ID.
            strArrSql[1] = "*," + "SELECT  CUSTOM_CHAR_MSTR.CHAR_NAME, CUSTOM_CLASS_MSTR.CLASS_ID, CUSTOM_CLASS_MSTR.CLASS_NAME, " + "CUSTOM_CLASS_CHAR_MSTR.CHAR_ID FROM  CUSTOM_CLASS_CHAR_MSTR  " + "JOIN CUSTOM_CHAR_MSTR ON CUSTOM_CLASS_CHAR_MSTR.CHAR_ID = CUSTOM_CHAR_MSTR.CHAR_ID " + "INNER JOIN CUSTOM_CLASS_MSTR ON CUSTOM_CLASS_CHAR_MSTR.CLASS_ID = " + "CUSTOM_CLASS_MSTR.CLASS_ID ";

            // Returns the distinct CLASS_IDs that have characteristics and are linked to this
            // object type key. The method does not read this table itself; it only passes it on
            // through the merge.
            strArrSql[2] = "*,(SELECT DISTINCT CLASS_ID FROM " + " ( " + "SELECT  CUSTOM_CHAR_MSTR.CHAR_NAME, CUSTOM_CLASS_MSTR.CLASS_ID, CUSTOM_CLASS_MSTR.CLASS_NAME, CUSTOM_CLASS_CHAR_MSTR.CHAR_ID " + " FROM  CUSTOM_CLASS_CHAR_MSTR  " + "JOIN CUSTOM_CHAR_MSTR ON CUSTOM_CLASS_CHAR_MSTR.CHAR_ID = CUSTOM_CHAR_MSTR.CHAR_ID " + "INNER JOIN CUSTOM_CLASS_MSTR ON CUSTOM_CLASS_CHAR_MSTR.CLASS_ID " + "= CUSTOM_CLASS_MSTR.CLASS_ID" + ")  A " + " where A.CLASS_ID in (SELECT CLASS_ID FROM CUSTOM_OBJ_TYPE_CLASS_LINK where " + "OBJ_TYPE_ID = " + iGenKey + " AND OBJ_TYPE=" + ObjType + "))";
            try
            {
                // A code other than 1, or a null dataset, is turned into an exception so that the
                // catch returns -1. sErr keeps whatever GetData put there.
                retVal = oTools.GetData(oTools.Native, strArrSql, ref dsAssignedClass, ref sErr);
                if (retVal != 1) throw new Exception();
                if (dsAssignedClass == null) throw new Exception();

                // The code reads Tables[0] and Tables[1] as the results of the first and second
                // queries, in array order.
                DataColumn[] parentColumn = { dsAssignedClass.Tables[0].Columns["CLASS_ID"] };
                DataColumn[] childColumn = { dsAssignedClass.Tables[1].Columns["CLASS_ID"] };
                dsAssignedClass.AcceptChanges();
                // The relation is built with default constraints. Add therefore needs unique
                // CLASS_ID values in the parent table and a matching parent for every child
                // CLASS_ID. A violation throws, and the method returns -1.
                DataRelation ClassChar = new DataRelation("ClassChar", parentColumn, childColumn);
                dsAssignedClass.Relations.Add(ClassChar);
                dsAssignedClass.AcceptChanges();
                // Merge copies the tables and the relation into the caller's dataset, which must
                // already exist. A null oDsClassAssigned throws and ends in -1.
                oDsClassAssigned.Merge(dsAssignedClass);
                return 1;
            }
            catch (Exception exp)
            {
                return -1;
            }
        }

        /// <summary>
        /// iClass is not used. iLovID is looked up in the current and revision value tables, and
        /// iCharId in the drive path table. Any hit shows a message and gives -1, so -1 stands for
        /// both a refused edit and a failed query.
        /// </summary>
        public int CheckIsAssigned(int iClass, int iCharId, int iLovID, ref string sErr)
        {
            int iRetVal = 1;
            // sErr is cleared first, so text left by the caller does not come back with a later
            // result.
            sErr = "";
            try
            {
                DataSet dsAssigned = null;
                string[] strArrSql = new string[3];

                // string.Format below fills {0} with iLovID for both tables. Because UNION drops
                // duplicate rows, equal counts from the two tables collapse to one row. The sum
                // then counts only one table, but it stays above zero whenever either count does,
                // and that is all the check needs.
                strArrSql[0] = "*,SELECT SUM(CNT) CNT " + @"
                                FROM
                                (
                                SELECT COUNT(LOV_ID) CNT FROM CUSTOM_OBJECT_CHAR_LOV_VALUES WHERE LOV_ID={0}
                                UNION 
                                SELECT COUNT(LOV_ID) CNT  FROM CUSTOM_OBJECT_CHAR_LOV_VALUES_REV WHERE LOV_ID={0}
                                )
                                LOV";
                strArrSql[0] = string.Format(strArrSql[0], iLovID);

                // Counts the drive path entries whose CHAR_FIELD equals the FIELD_NAME of iCharId.
                strArrSql[1] = @"*,SELECT COUNT(CM.CHAR_ID) CNT FROM WRENCH_DRIVE_PATH_STATIC_DET WD
                                INNER JOIN CUSTOM_CHAR_MSTR CM ON CM.FIELD_NAME=WD.CHAR_FIELD 
                                WHERE CM.CHAR_ID={0}";
                strArrSql[1] = string.Format(strArrSql[1], iCharId);

                iRetVal = oTools.GetData(oTools.Native, strArrSql, ref dsAssigned, ref sErr);
                // Only -1 counts as a failed fetch here. Any other code from GetData continues
                // and, when nothing is found, becomes the return value.
                if (iRetVal != -1)
                {
                    // With fewer than two tables nothing is checked and the fetch code is
                    // returned, so both counts must come back for an edit to be refused.
                    if (dsAssigned != null && dsAssigned.Tables.Count > 1)
                    {
                        // The list value check runs first, so when both counts are positive only
                        // the list value message is shown.
                        if (dsAssigned.Tables[0].Rows.Count > 0 && oTools.ConvertToInt(dsAssigned.Tables[0].Rows[0]["CNT"].ToString()) > 0)
                        {
                            throw new Exception("This LOV is already assigned to an Object, So you cannot modify.");
                        }

                        if (dsAssigned.Tables[1].Rows.Count > 0 && oTools.ConvertToInt(dsAssigned.Tables[1].Rows[0]["CNT"].ToString()) > 0)
                        {
                            throw new Exception("This character field is already assigned to Wrench Drive, So you cannot modify.");
                        }
                    }
                }
                else
                {
                    throw new Exception(sErr);
                }
            }
            catch (Exception exp)
            {
                // The refusal text goes only to the message box. sErr is not set to it.
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                iRetVal = -1;
            }
            return iRetVal;
        }

        /// <summary>
        /// Returns 1 with the M_6842 message in sErr when the class is linked to any object type,
        /// and 0 when it is linked to none. It returns -1 after a message box when the fetch fails.
        /// </summary>
        public int CheckClassIsAssigned(int iClass, ref string sErr)
        {
            int iRetVal = 1;
            sErr = "";
            try
            {
                DataSet dsAssigned = null;
                string strSql = "*,SELECT OBJ_TYPE_ID FROM  CUSTOM_OBJ_TYPE_CLASS_LINK where CLASS_ID =" + iClass;
                string[] strArrSql = new string[3];
                strArrSql[0] = strSql;

                iRetVal = oTools.GetData(oTools.Native, strArrSql, ref dsAssigned, ref sErr);
                if (iRetVal != -1)
                {
                    if (dsAssigned != null && dsAssigned.Tables.Count > 0)
                    {
                        if (dsAssigned.Tables[0].Rows.Count > 0)
                        {
                            sErr = WMsg.MsgManager.GetMessage("M_6842");
                            return 1;
                        }
                        return 0;
                    }
                    // A fetch that returns no table is treated as a failure, not as 'not linked'.
                    throw new Exception("Unable to fetch data.");
                }
                throw new Exception(sErr);
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                iRetVal = -1;
            }
            return iRetVal;
        }

        /// <summary>
        /// rsJOIN gets the custom table join plus the list joins, vsLovJoin gets the list joins
        /// alone, and rsWHERE gets the value conditions followed by the list conditions. Besides
        /// its value column, each criteria row needs CHAR_ID, LOV_TYPE, DATA_TYPE, CLASS_ID and
        /// FIELD_NAME. Returns 1, or -1 with rsErr built from M_5902 and the exception text.
        /// </summary>
        public int GetSearchString(int iObjType, ref DataSet roDS, ref string rsJOIN, ref string rsWHERE, ref string vsLovJoin, ref string rsErr)
        {
            int retval = -1;
            string strJoin = string.Empty;
            string strWhere = string.Empty;
            string strTableName = string.Empty;
            string strMainTableName = string.Empty;
            string strKeyField = string.Empty;
            string strRevField = string.Empty;
            string vsLovONJoin = string.Empty;

            // vsLovCharID holds the CHAR_ID most recently handled as a list or date
            // characteristic, and a row with that same id is skipped. vsTableKEY is set but never
            // read.
            int vsLovCharID, vsTableKEY;
            vsLovCharID = vsTableKEY = -1;

            DataTable dtLov = new DataTable();
            bool isLOV = false;
            DataRow[] dtRowLOV = null;
            string vsEXISTS = string.Empty;
            string strTableLov = "CUSTOM_OBJECT_CHAR_LOV_VALUES";
            string strGenealogyAlias = string.Empty;
            string strLovUD = string.Empty;
            string strLovClassLink = string.Empty;
            string strLovCharLink = string.Empty;
            string sFromDate = string.Empty;
            string sToDate = string.Empty;
            int iLovType = 0;
            int length = 0;
            int iOP = 0;
            // iClassCount numbers the table aliases (SCL, COCL, CCM, G), so each joined copy of
            // the link, characteristic and value tables gets a unique name across all
            // characteristics.
            int iClassCount = 0;
            try
            {
                #region Step 1 - MainTable

                // Maps the object type to its main table, key column and revision column. Only
                // documents (type 0) have a revision column, so only their joins also match
                // OBJECT_REV_NO. A type not listed here leaves all three names empty.
                if (iObjType == 0)
                {
                    strMainTableName = "DOC_INFO";
                    strKeyField = "IDOC_ID";
                    strRevField = "INT_REV_NO";
                }
                else if (iObjType == 5)
                {
                    strMainTableName = "ORDER_MASTER";
                    strKeyField = "ORDER_ID";
                    strRevField = string.Empty;
                }
                else if (iObjType == 2)
                {
                    strMainTableName = "PART_MASTER";
                    strKeyField = "PART_ID";
                    strRevField = string.Empty;
                }
                else if (iObjType == 3)
                {
                    strMainTableName = "CR_MST";
                    strKeyField = "CR_ID";
                    strRevField = string.Empty;
                }
                else if (iObjType == 4)
                {
                    strMainTableName = "DCN_MST";
                    strKeyField = "DCN_ID";
                    strRevField = string.Empty;
                }
                else if (iObjType == 502)
                {
                    strMainTableName = "BOM_HDR";
                    strKeyField = "BOM_ID";
                    strRevField = string.Empty;
                }
                else if (iObjType == 20)
                {
                    strMainTableName = "USER_MSTR";
                    strKeyField = "LOGIN_ID";
                    strRevField = string.Empty;
                }
                #endregion

                #region Step 2-CHAR_LOV check
                // CHAR_LOV holds one row per selected list value, with CHAR_ID, CLASS_ID, LOV_ID
                // and LOGIC. The copy lets the Select calls below work on a separate table.
                if (roDS.Tables.Contains("CHAR_LOV") && roDS.Tables["CHAR_LOV"].Rows.Count > 0)
                {
                    isLOV = true;
                    dtLov = roDS.Tables["CHAR_LOV"].Copy();
                }
                #endregion

                #region Where Clause fill using Char Value
                // The VALUE column is renamed in the caller's own table, so the change remains in
                // roDS after the call.
                if (roDS != null && roDS.Tables.Count > 0 && roDS.Tables[0].Rows.Count > 0)
                    if (!roDS.Tables[0].Columns.Contains("CHAR_VALUE"))
                    {
                        if (roDS.Tables[0].Columns.Contains("VALUE"))
                        {
                            roDS.Tables[0].Columns["VALUE"].ColumnName = "CHAR_VALUE";
                        }
                    }
                // The filter keeps every row whose CHAR_VALUE is not null, empty strings included.
                // The value branch below skips the empty ones, and list characteristics are chosen
                // by their CHAR_LOV rows, not by this value.
                DataRow[] dtRow = roDS.Tables[0].Select("CHAR_VALUE<>'' or CHAR_VALUE is not null");
                DataRow dr;
                DataRow[] dtRowLovAssign = null;
                string sLovClass = string.Empty;
                string[] saClassIds = null;

                for (int i = 0; i < dtRow.Length; i++)
                {


                    dr = dtRow[i];
                    if (dr == null)
                        continue;
                    // The custom value table name depends only on iObjType, so it is the same for
                    // every row.
                    strTableName = oTools.GetCustomObjectTableName(iObjType, false);
                    // Example: two adjacent date rows for characteristic 14445 (a from bound and a
                    // to bound). The first row builds the range from both and sets vsLovCharID to
                    // 14445, so the second row is skipped. The test compares only with the last
                    // list or date id, so a repeat after another list or date characteristic is
                    // handled again.
                    if (vsLovCharID != oTools.ConvertToInt(dr["CHAR_ID"].ToString()))
                    {
                        // LOV_TYPE is read only when the id changes, and a failed parse leaves
                        // iLovType at 0. For date characteristics it also selects the date format
                        // below.
                        int.TryParse(dr["LOV_TYPE"].ToString().Trim(), out iLovType);



                        // A characteristic takes the list path only when CHAR_LOV has rows,
                        // LOV_TYPE is 1 and it is not a date (DATA_TYPE 3). A list-type date goes
                        // to the value path instead and is matched with LIKE.
                        if (isLOV && iLovType == 1 && !dr["DATA_TYPE"].ToString().Trim().Equals("3"))
                        {
                            vsLovCharID = oTools.ConvertToInt(dr["CHAR_ID"].ToString());
                            vsTableKEY = oTools.ConvertToInt(dr["CLASS_ID"].ToString());
                            dtRowLovAssign = dtLov.Select(" CHAR_ID=" + vsLovCharID);
                            // if OR condition for multiple class // start 
                            if (dtRowLovAssign.Length == 0) continue;
                            // Collects the distinct CLASS_IDs of this characteristic's selections
                            // as '#id#' tokens, so that 1 does not match inside 12. Example:
                            // classes 12, 15 and 12 give '#12#,#15#', and then '12,15' once the
                            // markers are removed.
                            for (int j = 0; j < dtRowLovAssign.Length; j++)
                            {
                                if (sLovClass.Length == 0)
                                {
                                    sLovClass = "#" + dtRowLovAssign[j]["CLASS_ID"].ToString() + "#";
                                }
                                else if (!sLovClass.Contains("#" + dtRowLovAssign[j]["CLASS_ID"].ToString() + "#"))
                                {
                                    sLovClass = sLovClass + ",#" + dtRowLovAssign[j]["CLASS_ID"].ToString() + "#";

                                }
                            }
                            // sLovClass is not cleared between characteristics, so saClassIds can
                            // also hold classes gathered for earlier ones. The count check below
                            // skips any class with no selection for the current characteristic.
                            sLovClass = sLovClass.Replace("#", "");
                            saClassIds = sLovClass.Split(',');
                            // if OR condition for multiple class // start 
                            for (int iClassIdx = 0; iClassIdx < saClassIds.Length; iClassIdx++)
                            {
                                // Takes this class's selections for the characteristic. length
                                // counts down as each selection is written, so the code knows when
                                // the last one is reached.
                                dtRowLOV = dtLov.Select("CLASS_ID=" + saClassIds[iClassIdx] + " AND  CHAR_ID=" + vsLovCharID);
                                length = dtRowLOV.Length;
                                if (length <= 0) continue;

                                // IF Multiple class \ CLASS_ID
                                iClassCount++;
                                // Each class adds its own parenthesised group, joined to the rest
                                // with AND, so an object must satisfy the groups of all classes.
                                vsEXISTS += " AND ( ";
                                // LOGIC comes from the first selection of the class. With 1, each
                                // selected value gets its own copy of the value table, so all
                                // values must be present; with 0, the values are ORed against one
                                // copy. A non-numeric LOGIC throws, and the method returns -1.
                                iOP = Convert.ToInt32(dtRowLOV[0]["LOGIC"].ToString());
                                foreach (DataRow drLov in dtRowLOV)
                                {
                                    // Example for LOGIC 1, with iClassCount 0, characteristic 7,
                                    // class 12, values 100 and 101, and type 2. The increment
                                    // above makes iClassCount 1, and the two selections use
                                    // SCL1/COCL1 and SCL2/COCL2. The text becomes ' AND (
                                    // SCL1.CHAR_ID=7 AND COCL1.CLASS_ID=12 AND SCL1.LOV_ID=100 AND
                                    // SCL1.OBJECT_TYPE=2 AND SCL1.LOV_ID=100 AND ' followed by the
                                    // same for SCL2 and 101, then ' )'.
                                    if (iOP == 1)
                                    {
                                        strLovUD = "SCL" + iClassCount;
                                        strLovClassLink = "COCL" + iClassCount;
                                        strLovCharLink = "CCM" + iClassCount;
                                        strGenealogyAlias = "G" + iClassCount;
                                        iClassCount++;
                                        // Change notes (4) and change requests (3) reach their
                                        // class link through the GENEALOGY row for that object
                                        // with LEVEL_NUMBER -1. Other types use the main table's
                                        // GENO_KEY. All of these are left joins, so the where
                                        // conditions on their aliases decide which objects match.
                                        if (iObjType == 4)
                                        {
                                            vsLovONJoin += " LEFT JOIN GENEALOGY " + strGenealogyAlias + " ON  " + strGenealogyAlias + ".OBJECT=4 AND  " + strGenealogyAlias + ".LEVEL_NUMBER=-1 "
                                       + " LEFT JOIN CUSTOM_OBJ_TYPE_CLASS_LINK " + strLovClassLink + " ON " + strLovClassLink + ".OBJ_TYPE=" + iObjType +
                                       "  AND " + strLovClassLink + ".OBJ_TYPE_ID =  " + strGenealogyAlias + ".GENO_KEY " +
                                        " LEFT JOIN CUSTOM_CLASS_CHAR_MSTR " + strLovCharLink + " ON " + strLovClassLink + ".CLASS_ID=" + strLovCharLink + ".CLASS_ID " +
                                        " LEFT JOIN " + strTableLov + " " + strLovUD + " ON " + strMainTableName + "." + strKeyField + " =" +
                                        strLovUD + ".OBJECT_ID " +
                                        " AND " + strLovCharLink + ".CHAR_ID=" + strLovUD + ".CHAR_ID ";

                                        }

                                        else if (iObjType == 3)
                                        {
                                            vsLovONJoin += " LEFT JOIN GENEALOGY  " + strGenealogyAlias + " ON  " + strGenealogyAlias + ".OBJECT=3 AND  " + strGenealogyAlias + ".LEVEL_NUMBER=-1 "
                                       + " LEFT JOIN CUSTOM_OBJ_TYPE_CLASS_LINK " + strLovClassLink + " ON " + strLovClassLink + ".OBJ_TYPE=" + iObjType +
                                       "  AND " + strLovClassLink + ".OBJ_TYPE_ID =  " + strGenealogyAlias + ".GENO_KEY " +
                                 " LEFT JOIN CUSTOM_CLASS_CHAR_MSTR " + strLovCharLink + " ON " + strLovClassLink + ".CLASS_ID=" + strLovCharLink + ".CLASS_ID " +
                                 " LEFT JOIN " + strTableLov + " " + strLovUD + " ON " + strMainTableName + "." + strKeyField + " =" +
                                        strLovUD + ".OBJECT_ID " +
                                 " AND " + strLovCharLink + ".CHAR_ID=" + strLovUD + ".CHAR_ID ";

                                        }
                                        else
                                        {
                                            vsLovONJoin += " LEFT JOIN CUSTOM_OBJ_TYPE_CLASS_LINK " + strLovClassLink + " ON " + strLovClassLink + ".OBJ_TYPE=" + iObjType + "  AND " + strLovClassLink +
                                    ".OBJ_TYPE_ID=" + strMainTableName + ".GENO_KEY " +
                                  " LEFT JOIN CUSTOM_CLASS_CHAR_MSTR " + strLovCharLink + " ON " + strLovClassLink + ".CLASS_ID=" + strLovCharLink + ".CLASS_ID " +
                                  " LEFT JOIN " + strTableLov + " " + strLovUD + " ON " + strMainTableName + "." + strKeyField + " =" +
                                        strLovUD + ".OBJECT_ID " +
                                  " AND " + strLovCharLink + ".CHAR_ID=" + strLovUD + ".CHAR_ID ";

                                        }


                                        // Only documents have a revision field, so only their copy
                                        // of the value table is also matched on revision.
                                        if (strRevField != string.Empty)
                                            vsLovONJoin += " AND " + strLovUD + ".OBJECT_REV_NO = " + strMainTableName + "." + strRevField + " ";
                                        vsEXISTS += strLovUD + ".CHAR_ID=" + vsLovCharID + " AND " + strLovClassLink + ".CLASS_ID="
                                             + saClassIds[iClassIdx] + " AND "
                                                + strLovUD + ".LOV_ID=" + Convert.ToInt32(drLov["LOV_ID"].ToString()) + " AND "
                                                   + strLovUD + ".OBJECT_TYPE=" + iObjType + " AND ";
                                        vsEXISTS += strLovUD + ".LOV_ID=" + Convert.ToInt32(drLov["LOV_ID"].ToString());
                                    }
                                    else
                                    {

                                        // For LOGIC 0, only the first selection (while length
                                        // still equals the count) adds the joins and opens the
                                        // inner '('. Later selections only add their LOV_ID
                                        // against the same alias.
                                        if (length == dtRowLOV.Length)
                                        {
                                            strLovUD = "SCL" + iClassCount;
                                            strLovClassLink = "COCL" + iClassCount;
                                            strLovCharLink = "CCM" + iClassCount;
                                            strGenealogyAlias = "G" + iClassCount;

                                            if (iObjType == 4)
                                            {

                                                vsLovONJoin += " LEFT JOIN GENEALOGY  " + strGenealogyAlias + " ON " + strGenealogyAlias + ".OBJECT=4 AND  " + strGenealogyAlias + ".LEVEL_NUMBER=-1 "
                                             + " LEFT JOIN CUSTOM_OBJ_TYPE_CLASS_LINK " + strLovClassLink + " ON " + strLovClassLink + ".OBJ_TYPE=" + iObjType +
                                             "  AND " + strLovClassLink + ".OBJ_TYPE_ID =  " + strGenealogyAlias + ".GENO_KEY " +
                                             " LEFT JOIN CUSTOM_CLASS_CHAR_MSTR " + strLovCharLink + " ON " + strLovClassLink + ".CLASS_ID=" + strLovCharLink + ".CLASS_ID " +
                                             " LEFT JOIN " + strTableLov + " " + strLovUD + " ON " + strMainTableName + "." + strKeyField + " =" +
                                        strLovUD + ".OBJECT_ID " +
                                             " AND " + strLovCharLink + ".CHAR_ID=" + strLovUD + ".CHAR_ID ";

                                            }

                                            else if (iObjType == 3)
                                            {
                                                vsLovONJoin += " LEFT JOIN GENEALOGY " + strGenealogyAlias + " ON  " + strGenealogyAlias + ".OBJECT=3 AND  " + strGenealogyAlias + ".LEVEL_NUMBER=-1 "
                                             + " LEFT JOIN CUSTOM_OBJ_TYPE_CLASS_LINK " + strLovClassLink + " ON " + strLovClassLink + ".OBJ_TYPE=" + iObjType +
                                             "  AND " + strLovClassLink + ".OBJ_TYPE_ID =  " + strGenealogyAlias + ".GENO_KEY " +
                                             " LEFT JOIN CUSTOM_CLASS_CHAR_MSTR " + strLovCharLink + " ON " + strLovClassLink + ".CLASS_ID=" + strLovCharLink + ".CLASS_ID " +
                                                 " LEFT JOIN " + strTableLov + " " + strLovUD + " ON " + strMainTableName + "." + strKeyField + " =" +
                                        strLovUD + ".OBJECT_ID " +
                                             " AND " + strLovCharLink + ".CHAR_ID=" + strLovUD + ".CHAR_ID ";

                                            }
                                            else
                                            {
                                                vsLovONJoin += "LEFT JOIN CUSTOM_OBJ_TYPE_CLASS_LINK " + strLovClassLink + " ON " + strLovClassLink + ".OBJ_TYPE=" + iObjType + "  AND " + strLovClassLink +
                                            ".OBJ_TYPE_ID=" + strMainTableName + ".GENO_KEY " +
                                          " LEFT JOIN CUSTOM_CLASS_CHAR_MSTR " + strLovCharLink + " ON " + strLovClassLink + ".CLASS_ID=" + strLovCharLink + ".CLASS_ID " +
                                          " LEFT JOIN " + strTableLov + " " + strLovUD + " ON " + strMainTableName + "." + strKeyField + " =" +
                                        strLovUD + ".OBJECT_ID " +
                                          " AND " + strLovCharLink + ".CHAR_ID=" + strLovUD + ".CHAR_ID ";

                                            }

                                            if (strRevField != string.Empty)
                                                vsLovONJoin += " AND " + strLovUD + ".OBJECT_REV_NO = " + strMainTableName + "." + strRevField + " ";
                                            vsEXISTS += strLovUD + ".CHAR_ID=" + vsLovCharID + " AND " + strLovUD + ".OBJECT_TYPE=" + iObjType + " AND " + strLovClassLink + ".CLASS_ID="
                                                  + saClassIds[iClassIdx] + " AND (";

                                            iClassCount++;
                                        }
                                        // Example for LOGIC 0, with iClassCount 0, characteristic
                                        // 7, class 12, values 100 and 101, and type 2: ' AND (
                                        // SCL1.CHAR_ID=7 AND SCL1.OBJECT_TYPE=2 AND
                                        // COCL1.CLASS_ID=12 AND ( SCL1.LOV_ID=100 OR
                                        // SCL1.LOV_ID=101 ) )'.
                                        vsEXISTS += " " + strLovUD + ".LOV_ID=" + Convert.ToInt32(drLov["LOV_ID"].ToString());
                                    }
                                    // After the last selection, LOGIC 0 closes the inner '('
                                    // opened above. The outer group is closed after this loop for
                                    // both logics.
                                    length--;
                                    if (length > 0)
                                    {
                                        vsEXISTS += (iOP == 0 ? " OR " : " AND ");
                                    }
                                    else if (length == 0 && iOP == 0)
                                        vsEXISTS += " ) ";
                                }
                                vsEXISTS += " )";
                            }//for end 
                        }
                        else
                        {// Main Where Clause Join 
                            // Only non-empty values add a condition. The custom table join is
                            // added on the first such row only, because IndexOf finds it after
                            // that.
                            if (dr["CHAR_VALUE"] != null && dr["CHAR_VALUE"].ToString() != string.Empty)
                            {
                                if (strJoin.IndexOf(strTableName) < 0)
                                {
                                    strJoin = strJoin + " LEFT JOIN " + strTableName + " ON " + strTableName + ".OBJECT_ID = " + strMainTableName + "." + strKeyField;

                                    if (strRevField != string.Empty)
                                        strJoin = strJoin + " AND " + strTableName + ".OBJECT_REV_NO = " + strMainTableName + "." + strRevField;
                                }
                                // Conditions from different rows are joined with AND.
                                if (strWhere != string.Empty)
                                    strWhere += " AND ";
                                // Data types 0 and 2 match the value exactly, and type 1 matches
                                // it as a prefix. CompileSQL and CompileValueFilter prepare the
                                // text for the N'' literal, and each condition also ties the
                                // custom table's OBJECT_TYPE to iObjType.
                                if (dr["DATA_TYPE"].ToString().Trim() == "0"
                                 || dr["DATA_TYPE"].ToString().Trim() == "2")

                                    strWhere += " " + strTableName + "." + dr["FIELD_NAME"] + " =  N'" + oTools.CompileSQL(dr["CHAR_VALUE"].ToString().Trim()) + "' AND " +
                                        strTableName + ".OBJECT_TYPE = " + iObjType + " ";



                                else if (dr["DATA_TYPE"].ToString().Trim() == "1")
                                    strWhere += " " + strTableName + "." + dr["FIELD_NAME"] + " LIKE  N'" + oTools.CompileValueFilter(oTools.CompileSQL(dr["CHAR_VALUE"].ToString().Trim())) + "%' AND " +
                                        strTableName + ".OBJECT_TYPE = " + iObjType + " ";

                                else if (dr["DATA_TYPE"].ToString().Trim() == "3")
                                {
                                    // Setting vsLovCharID here makes the next row of the same date
                                    // characteristic skip, because both bounds are read now.
                                    vsLovCharID = Convert.ToInt32(dr["CHAR_ID"].ToString());
                                    // The first two rows for this characteristic and class are
                                    // taken as the from bound and the to bound, in table order.
                                    DataRow[] dtRowDate = roDS.Tables[0].Select("CHAR_ID=" + dr["CHAR_ID"].ToString() + " AND CLASS_ID=" + dr["CLASS_ID"].ToString());
                                    if (dtRowDate.Length > 1)
                                    {
                                        // Each date field starts without the bounds of the one before.
                                        sFromDate = sToDate = string.Empty;
                                        if (dtRowDate[0]["CHAR_VALUE"].ToString().Trim() != string.Empty)
                                        {
                                            // LOV_TYPE 1 dates are formatted as day, month name
                                            // and year and matched with LIKE. Other dates are
                                            // formatted as year, month name and day and compared
                                            // as a range.
                                            if (iLovType == 1)
                                                sFromDate = Convert.ToDateTime(dtRowDate[0]["CHAR_VALUE"].ToString()).ToString("dd-MMM-yyy", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                            else
                                                sFromDate = Convert.ToDateTime(dtRowDate[0]["CHAR_VALUE"].ToString()).ToString("yyyy/MMM/dd", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                        }
                                        if (dtRowDate[1]["CHAR_VALUE"].ToString().Trim() != string.Empty)
                                        {
                                            if (iLovType == 1)
                                                sToDate = Convert.ToDateTime(dtRowDate[1]["CHAR_VALUE"].ToString()).ToString("dd-MMM-yyy", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                            else
                                                sToDate = Convert.ToDateTime(dtRowDate[1]["CHAR_VALUE"].ToString()).ToString("yyyy/MMM/dd", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                        }
                                        // A from bound alone gives >=, a to bound alone gives <=,
                                        // and both give BETWEEN. With LOV_TYPE 1, each bound is
                                        // matched with LIKE and the two are joined with OR. When
                                        // both bounds are empty, nothing is added here.
                                        if (!sFromDate.Trim().Equals("") && sToDate.Trim().Equals(""))
                                        {
                                            if (iLovType == 1)
                                                strWhere += " " + strTableName + "." + dr["FIELD_NAME"] + " like N'%" + sFromDate + "%'";
                                            else
                                                strWhere += " " + strTableName + "." + dr["FIELD_NAME"] + " >=  N'" + sFromDate + "'";
                                        }
                                        else if (sFromDate.Trim().Equals("") && !sToDate.Trim().Equals(""))
                                        {
                                            if (iLovType == 1)
                                                strWhere += " " + strTableName + "." + dr["FIELD_NAME"] + " like N'%" + sToDate + "%'";
                                            else
                                                strWhere += " " + strTableName + "." + dr["FIELD_NAME"] + " <=  N'" + sToDate + "'";
                                        }
                                        else if (!sFromDate.Trim().Equals("") && !sToDate.Trim().Equals(""))
                                        {
                                            if (iLovType == 1)
                                                strWhere += "( " + strTableName + "." + dr["FIELD_NAME"] + " like N'%" + sFromDate + "%'" + " OR "
                                                    + strTableName + "." + dr["FIELD_NAME"] + " like N'%" + sToDate + "%')";
                                            else
                                                strWhere += " " + strTableName + "." + dr["FIELD_NAME"] + " between  N'" + sFromDate + "' and  N'" + sToDate + "'";

                                        }

                                    }
                                    else
                                    {
                                        // A single date row is matched with LIKE for LOV_TYPE 1.
                                        // Otherwise it is compared for equality with text in
                                        // year/month/day hour:minute form.
                                        if (iLovType == 1)
                                            strWhere += " " + strTableName + "." + dr["FIELD_NAME"] + " like N'%" + Convert.ToDateTime(dr["CHAR_VALUE"].ToString().Trim()).ToString("dd-MMM-yyy", System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) + "%'";
                                        else
                                            strWhere += " " + strTableName + "." + dr["FIELD_NAME"] + " =  N'" + Convert.ToDateTime(dr["CHAR_VALUE"].ToString().Trim()).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) + "'";

                                    }

                                    // The OBJECT_TYPE condition is added whenever strWhere has any
                                    // text, including conditions from earlier rows.
                                    if (strWhere.Trim().Length != 0)
                                    {
                                        strWhere += " AND " + strTableName + ".OBJECT_TYPE = " + iObjType + " ";
                                    }

                                }
                            }
                        }
                    }
                }
                #endregion

                #region final String
                // When no value condition was built, rsWHERE keeps the text the caller passed in,
                // and only the list conditions are appended to it.
                if (strWhere != string.Empty)
                {
                    rsWHERE = " And " + strWhere;
                }
                // vsEXISTS already starts with ' AND ', so it can follow the value conditions or
                // stand alone.
                rsWHERE = rsWHERE + vsEXISTS;
                vsLovJoin = vsLovONJoin;
                // rsJOIN carries both sets of joins, and vsLovJoin repeats the list joins on their
                // own.
                rsJOIN = strJoin + " " + vsLovONJoin;
                retval = 1;
                return retval;
                #endregion
            }
            catch (Exception exp)
            {
                // The M_5902 message text comes first, followed by the exception message.
                rsErr = WMsg.MsgManager.GetMessage("M_5902") + exp.Message;
                return -1;
            }
        }
    }

   
}
