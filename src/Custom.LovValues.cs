/*
 * Reads, clears, saves and merges the list-of-values selections (CHAR_ID and LOV_ID pairs) that
 * objects hold for custom characteristics in CUSTOM_OBJECT_CHAR_LOV_VALUES, and fills dependent
 * characteristic values in memory. All database work goes through oTools: GetData fills a DataSet
 * from "*,"-prefixed query strings, and ExecuteSQL runs an array of statements in one call. The
 * methods report through an int, 1 for success and -1 for failure with the text in the ref error
 * string; one merge check returns 0 instead. Saving builds its deletes ahead of its inserts in one
 * batch. Merging, dependency filling and stored-query loading change the caller's DataSets in
 * place.
 */
using Shared;
using WBizzLogics;
using FileManager;
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Reflection;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;
using WMsg;
using DevExpress.XtraGrid;

namespace CustomProperties
{
    public partial class Custom
    {
        /// <summary>
        /// Clears the stored values of the object's custom characteristics that are not obsolete
        /// and are marked INHERIT_ON_REVISE = 0. It also deletes their list selections of the object.
        /// Returns 1 on success and -1 on a failed lookup, after showing a message. On an
        /// exception, rsErr holds the message.
        /// </summary>
        private int InheritCustomProperties(int iObjectId,int iObjType, ref string rsErr)
        {

            // Holds the result of the last oTools call. It is forced to 1 only after every step
            // has run, and the catch block returns whatever value it had when the exception was
            // thrown.
            int iRet = -1;
            NucleusEnumerators.Nucleus_Objects oNucObjects;
            string[] sSqls = null;
            string[] sResultsLst = null;
            // This is the key under which the object's class links are stored. If a lookup below
            // returns no row, it keeps -1 for the class link query. If the row holds DBNull or
            // non-numeric text, TryParse sets it to 0.
            int iModuleID = -1;
            DataSet oDsModule = null;
            // Created up front because GetData takes the DataSet by ref and fills it.
            DataSet oDsCharacteristic = new DataSet();
            try
            {
                // The integer type is cast to the enum. Any value that no case below names falls
                // to the default branch.
                oNucObjects = (NucleusEnumerators.Nucleus_Objects)iObjType;
                // Each case runs one query that reads the object's module key under the alias
                // MODULE_ID. Only the first returned row is used. A failed query shows a message
                // box and returns -1 before anything is cleared.
                switch (oNucObjects)
                {
                    // DOCUMENT and ISSUE share this lookup, which reads DOC_INFO by IDOC_ID.
                    case NucleusEnumerators.Nucleus_Objects.DOCUMENT:
                    case NucleusEnumerators.Nucleus_Objects.ISSUE:
                        oDsModule = new DataSet();
                        sSqls = new string[1];
                        sSqls[0] = "*," + "SELECT GENO_KEY AS MODULE_ID FROM DOC_INFO WHERE IDOC_ID = " + iObjectId;//find module from id
                        iRet = oTools.GetData(oTools.Native, sSqls, ref oDsModule, ref rsErr);
                        if (iRet != 1)
                        {
                            MessageBox.Show(oTools.GetMessage("Failed to retrieve Genology details.", WMsg.NotificationCodes.NUC_UNKNOWN_EXCEPTION), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return -1;
                        }
                        if (oDsModule != null && oDsModule.Tables.Count > 0 && oDsModule.Tables[0].Rows.Count > 0)
                        {
                            // Int32.TryParse writes 0 to iModuleID when the text does not parse.
                            // For example, a NULL GENO_KEY gives the text "", so iModuleID becomes
                            // 0 rather than staying -1.
                            Int32.TryParse(oDsModule.Tables[0].Rows[0]["MODULE_ID"].ToString(), out iModuleID);
                        }
                        break;
                    // Tasks are read from WBS_DETAILS by TASK_ID, in the same way as documents.
                    case NucleusEnumerators.Nucleus_Objects.TASK:
                        oDsModule = new DataSet();
                        sSqls = new string[1];
                        sSqls[0] = "*," + "SELECT GENO_KEY AS MODULE_ID FROM WBS_DETAILS WHERE TASK_ID = " + iObjectId;
                        iRet = oTools.GetData(oTools.Native, sSqls, ref oDsModule, ref rsErr);
                        if (iRet != 1)
                        {
                            MessageBox.Show(oTools.GetMessage("Failed to retrieve object Genology details.", WMsg.NotificationCodes.NUC_UNKNOWN_EXCEPTION), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return -1;
                        }
                        if (oDsModule != null && oDsModule.Tables.Count > 0 && oDsModule.Tables[0].Rows.Count > 0)
                        {
                            Int32.TryParse(oDsModule.Tables[0].Rows[0]["MODULE_ID"].ToString(), out iModuleID);
                        }
                        break;
                    // Projects read GENO_KEY from ORDER_MASTER by ORDER_ID.
                    case NucleusEnumerators.Nucleus_Objects.PROJECT:
                        oDsModule = new DataSet();
                        sSqls = new string[1];
                        sSqls[0] = "*," + "SELECT GENO_KEY AS MODULE_ID FROM ORDER_MASTER WHERE ORDER_ID = " + iObjectId;
                        iRet = oTools.GetData(oTools.Native, sSqls, ref oDsModule, ref rsErr);
                        if (iRet != 1)
                        {
                            MessageBox.Show(oTools.GetMessage("Failed to retrieve object Genology details.", WMsg.NotificationCodes.NUC_UNKNOWN_EXCEPTION), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return -1;
                        }
                        if (oDsModule != null && oDsModule.Tables.Count > 0 && oDsModule.Tables[0].Rows.Count > 0)
                        {
                            Int32.TryParse(oDsModule.Tables[0].Rows[0]["MODULE_ID"].ToString(), out iModuleID);
                        }
                        break;
                    // Parts read GENO_KEY from PART_MASTER by PART_ID.
                    case NucleusEnumerators.Nucleus_Objects.PART:
                        oDsModule = new DataSet();
                        sSqls = new string[1];
                        sSqls[0] = "*," + "SELECT  GENO_KEY AS MODULE_ID FROM PART_MASTER WHERE PART_ID = " + iObjectId;
                        iRet = oTools.GetData(oTools.Native, sSqls, ref oDsModule, ref rsErr);
                        if (iRet != 1)
                        {
                            MessageBox.Show(oTools.GetMessage("Failed to retrieve object Genology details.", WMsg.NotificationCodes.NUC_UNKNOWN_EXCEPTION), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return -1;
                        }
                        if (oDsModule != null && oDsModule.Tables.Count > 0 && oDsModule.Tables[0].Rows.Count > 0)
                        {
                            Int32.TryParse(oDsModule.Tables[0].Rows[0]["MODULE_ID"].ToString(), out iModuleID);
                        }
                        break;

                    // A BOM header takes its BOM_USAGE_ID as the module key rather than a
                    // genealogy key.
                    case NucleusEnumerators.Nucleus_Objects.BOM_USAGE_HDR:
                        oDsModule = new DataSet();
                        sSqls = new string[1];
                        sSqls[0] = "*," + "SELECT BOM_USAGE_ID AS MODULE_ID FROM BOM_HDR WHERE BOM_ID =  " + iObjectId;
                        iRet = oTools.GetData(oTools.Native, sSqls, ref oDsModule, ref rsErr);
                        if (iRet != 1)
                        {
                            MessageBox.Show(oTools.GetMessage("Failed to retrieve BOM Usage details.", WMsg.NotificationCodes.NUC_UNKNOWN_EXCEPTION), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return -1;
                        }
                        if (oDsModule != null && oDsModule.Tables.Count > 0 && oDsModule.Tables[0].Rows.Count > 0)
                        {
                            Int32.TryParse(oDsModule.Tables[0].Rows[0]["MODULE_ID"].ToString(), out iModuleID);
                        }
                        break;

                    // A project system row is resolved through its SYSTEM_CODE to the matching
                    // PART_GROUP_MSTR GROUP_ID. The inner join with ORDER_MASTER also requires the
                    // system's order to exist, or no row comes back.
                    case NucleusEnumerators.Nucleus_Objects.PROJ_SYS_BREAKDOWN:
                        oDsModule = new DataSet();
                        sSqls = new string[1];
                        sSqls[0] = $@"*,SELECT PGM.GROUP_ID AS MODULE_ID FROM 
                                                     ORDER_SYSTEM OS INNER JOIN PART_GROUP_MSTR PGM ON OS.SYSTEM_CODE = PGM.GROUP_CODE
                                                     INNER JOIN ORDER_MASTER OM ON OS.ORDER_ID = OM .ORDER_ID WHERE ORD_SYS_ID ={iObjectId} ";
                        iRet = oTools.GetData(oTools.Native, sSqls, ref oDsModule, ref rsErr);
                        if (iRet != 1)
                        {
                            MessageBox.Show(oTools.GetMessage("Failed to retrieve project system details.", WMsg.NotificationCodes.NUC_UNKNOWN_EXCEPTION), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return -1;
                        }
                        if (oDsModule != null && oDsModule.Tables.Count > 0 && oDsModule.Tables[0].Rows.Count > 0)
                        {
                            Int32.TryParse(oDsModule.Tables[0].Rows[0]["MODULE_ID"].ToString(), out iModuleID);
                        }
                        sSqls = new string[1];
                        break;
                    // This query does not use iObjectId. It reads the genealogy row at
                    // LEVEL_NUMBER -1 for the change request type, so every change request gets
                    // the same module key.
                    case NucleusEnumerators.Nucleus_Objects.CHANGE_REQUEST:
                        oDsModule = new DataSet();
                        sSqls = new string[1];
                        sSqls[0] =$@"*,SELECT GENO_KEY AS MODULE_ID FROM GENEALOGY WHERE LEVEL_NUMBER = -1 AND OBJECT = {(int)NucleusEnumerators.Nucleus_Objects.CHANGE_REQUEST} ";
                        iRet = oTools.GetData(oTools.Native, sSqls, ref oDsModule, ref rsErr);
                        if (iRet != 1)
                        {
                            MessageBox.Show(oTools.GetMessage("Failed to retrieve change request details.", WMsg.NotificationCodes.NUC_UNKNOWN_EXCEPTION), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return -1;
                        }
                        if (oDsModule != null && oDsModule.Tables.Count > 0 && oDsModule.Tables[0].Rows.Count > 0)
                        {
                            Int32.TryParse(oDsModule.Tables[0].Rows[0]["MODULE_ID"].ToString(), out iModuleID);
                        }
                        sSqls = new string[1];
                        break;
                    // As with change requests, the key comes from the LEVEL_NUMBER -1 genealogy
                    // row of the change note type, whatever the object ID.
                    case NucleusEnumerators.Nucleus_Objects.CHANGE_NOTE:
                        oDsModule = new DataSet();
                        sSqls = new string[1];
                        sSqls[0] =$@"*,SELECT GENO_KEY AS MODULE_ID FROM GENEALOGY WHERE LEVEL_NUMBER = -1 AND OBJECT = {(int)NucleusEnumerators.Nucleus_Objects.CHANGE_NOTE} ";
                        iRet = oTools.GetData(oTools.Native, sSqls, ref oDsModule, ref rsErr);
                        if (iRet != 1)
                        {
                            MessageBox.Show(oTools.GetMessage("Failed to retrieve Chang eNote details.", WMsg.NotificationCodes.NUC_UNKNOWN_EXCEPTION), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return -1;
                        }
                        if (oDsModule != null && oDsModule.Tables.Count > 0 && oDsModule.Tables[0].Rows.Count > 0)
                        {
                            Int32.TryParse(oDsModule.Tables[0].Rows[0]["MODULE_ID"].ToString(), out iModuleID);
                        }
                        break;
                    case NucleusEnumerators.Nucleus_Objects.BOM_USAGE_DTL:
                        oDsModule = new DataSet();
                        sSqls = new string[1];
                        // The item's BOM_DTL row gives its header's BOM_CATEGORY_ID. That category
                        // picks the genealogy row of the BOM header type whose GENO_KEY becomes
                        // the module key.
                        sSqls[0] = $@"*,SELECT GENO_KEY AS MODULE_ID FROM GENEALOGY WHERE OBJECT_CATEGORY = (
                                                    SELECT BOM_CATEGORY_ID FROM BOM_HDR BH INNER JOIN BOM_DTL BD ON BH.BOM_ID=BD.BOM_ID
                                                    AND BD.ITEM_ID={iObjectId}) AND OBJECT={(int)NucleusEnumerators.Nucleus_Objects.BOM_USAGE_HDR} ";
                        iRet = oTools.GetData(oTools.Native, sSqls, ref oDsModule, ref rsErr);
                        if (iRet != 1)
                        {
                            MessageBox.Show(oTools.GetMessage("Failed to retrieve BOM Item details.", WMsg.NotificationCodes.NUC_UNKNOWN_EXCEPTION), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return -1;
                        }
                        if (oDsModule != null && oDsModule.Tables.Count > 0 && oDsModule.Tables[0].Rows.Count > 0)
                        {
                            Int32.TryParse(oDsModule.Tables[0].Rows[0]["MODULE_ID"].ToString(), out iModuleID);
                        }
                        // A BOM item takes its characteristics from its BOM header's category, so
                        // its class links are found as BOM_USAGE_HDR. Its values stay under its own
                        // type, which the UPDATE and DELETE below use.
                        oNucObjects = NucleusEnumerators.Nucleus_Objects.BOM_USAGE_HDR;
                        break;
                    // A project order type is looked up in ORDER_TYPE by ORD_ITEM_ID, and its
                    // class links are then read under ORDERITEMS_MASTER. Unlike the BOM item case,
                    // iValueObjType below follows oNucObjects, so the values are also cleared
                    // under ORDERITEMS_MASTER.
                    case NucleusEnumerators.Nucleus_Objects.PROJECT_ORDER_TYPE:
                        oDsModule = new DataSet();
                        sSqls = new string[1];
                        sSqls[0] = $@"*,SELECT ORDER_TYPE_ID AS MODULE_ID FROM ORDER_TYPE WHERE ORD_ITEM_ID = {iObjectId} ";
                        iRet = oTools.GetData(oTools.Native, sSqls, ref oDsModule, ref rsErr);
                        if (iRet != 1)
                        {
                            MessageBox.Show(oTools.GetMessage("Failed to retrieve Project Order Type details.", WMsg.NotificationCodes.NUC_UNKNOWN_EXCEPTION), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return -1;
                        }
                        if (oDsModule != null && oDsModule.Tables.Count > 0 && oDsModule.Tables[0].Rows.Count > 0)
                        {
                            Int32.TryParse(oDsModule.Tables[0].Rows[0]["MODULE_ID"].ToString(), out iModuleID);
                        }

                        oNucObjects = NucleusEnumerators.Nucleus_Objects.ORDERITEMS_MASTER;
                        break;

                    // Other types run no query. The object ID itself serves as the module key, and
                    // iRet stays -1 until the class link query replaces it.
                    default:
                        iModuleID = iObjectId;
                        break;
                }


                // This query finds every characteristic of the classes linked to the resolved type
                // and module key, together with the FIELD_NAME column that holds its value for the
                // link's FIELD_OBJECT_TYPE. It keeps only characteristics that are not obsolete
                // and have INHERIT_ON_REVISE = 0. A characteristic reached through several classes
                // appears once per class.
                sSqls = new string[1];
                sSqls[0] =
                    $@"*,SELECT CCCM.CHAR_ID,COT.FIELD_NAME FROM CUSTOM_OBJ_TYPE_CLASS_LINK COTCL 
                                        INNER JOIN CUSTOM_CLASS_MSTR CCM ON CCM.CLASS_ID = COTCL.CLASS_ID 
                                        INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCCM ON CCCM.CLASS_ID = CCM.CLASS_ID 
                                        INNER JOIN CUSTOM_CHAR_MSTR CM ON CM.CHAR_ID = CCCM.CHAR_ID
                                        INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = COTCL.FIELD_OBJECT_TYPE
                                        WHERE COTCL.OBJ_TYPE = {(int)oNucObjects} AND COTCL.OBJ_TYPE_ID = {iModuleID}  
                                        AND CCCM.IS_OBSOLETE = 0 AND CCCM.INHERIT_ON_REVISE = 0 ";
                iRet = oTools.GetData(oTools.Native, sSqls, ref oDsCharacteristic, ref rsErr);
                if (iRet != 1)
                {
                    MessageBox.Show(oTools.GetMessage("Failed to retrieve Custom property details.", WMsg.NotificationCodes.NUC_UNKNOWN_EXCEPTION), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return -1;
                }
                // When no characteristic qualifies, no statement runs and the method still reaches
                // iRet = 1.
                if (oDsCharacteristic != null && oDsCharacteristic.Tables.Count > 0 && oDsCharacteristic.Tables[0].Rows.Count > 0)
                {
                    int Instcounter = 0;
                    // Each characteristic takes two slots, with the UPDATE at an even index and
                    // the DELETE at the next odd one. For example, 3 rows size both arrays to 6
                    // and fill indexes 0 to 5.
                    sResultsLst = new string[oDsCharacteristic.Tables[0].Rows.Count * 2];
                    sSqls = new string[oDsCharacteristic.Tables[0].Rows.Count * 2];
                    // Only a BOM item keeps its own type for the value rows. For example,
                    // BOM_USAGE_DTL stays BOM_USAGE_DTL even though oNucObjects was switched to
                    // BOM_USAGE_HDR, while PROJECT_ORDER_TYPE becomes ORDERITEMS_MASTER.
                    int iValueObjType = iObjType == (int)NucleusEnumerators.Nucleus_Objects.BOM_USAGE_DTL ? iObjType : (int)oNucObjects;
                    for (int i = 0; i < oDsCharacteristic.Tables[0].Rows.Count; i++)
                    {
                        // This is the table that holds custom values for iValueObjType. It is
                        // looked up again for every row.
                        string TableName = oTools.GetCustomObjectTableName(iValueObjType);
                        // Sets this characteristic's column to null on every value row of the
                        // object. The condition names only the type and ID, with no revision.
                        sSqls[Instcounter] = "UPDATE " + TableName +
                                            " SET " + oDsCharacteristic.Tables[0].Rows[i]["FIELD_NAME"] + " = null WHERE OBJECT_TYPE = " + iValueObjType + " AND OBJECT_ID = " + iObjectId;

                        // The DELETE removes this characteristic's list selections of the object,
                        // for every revision.
                        sSqls[Instcounter + 1] = "DELETE FROM CUSTOM_OBJECT_CHAR_LOV_VALUES "
                                            + " WHERE OBJECT_TYPE = " + iValueObjType 
                                            + " AND OBJECT_ID = " + iObjectId + " AND CHAR_ID = " + oDsCharacteristic.Tables[0].Rows[i]["CHAR_ID"];

                        Instcounter = Instcounter + 2;
                    }
                    // All UPDATE and DELETE pairs go to ExecuteSQL in one call. Only a return of
                    // -1 is turned into an exception here, and its text becomes rsErr in the
                    // catch.
                    iRet = oTools.ExecuteSQL(oTools.Native, sSqls, ref sResultsLst, ref rsErr);
                    if (iRet == -1) throw (new Exception(rsErr));
                }
                iRet = 1;//success
            }
            catch (Exception ex)
            {
                // rsErr receives the exception text, and iRet is returned as it stood when the
                // exception was thrown.
                rsErr = ex.Message;
            }
            return iRet;
        }

        //INPUT PARM: LOV Table(from Text Processor) 
        //            OBJECT, OBJECT_ID, OBJECT_REV_NO, CHAR_ID, VALUE, VALUE_TABLE_NAME, VALUE_FIELD_NAME)
        public int SaveCustomLovInObjects(ref ArrayList vArrSql, DataTable voDtCustom, int viObject, int viObjecId, int viObjectRev, ref string sErr)
        {
            // Replaces an object's stored list selections with the CHAR_ID and LOV_ID rows of
            // voDtCustom. It builds the statements into vArrSql and runs them with ExecuteSQL,
            // returning 1 on success. Any failure is logged and gives -1 with the text in sErr.
            string sSql = string.Empty;
            string sInsSql = string.Empty;
            // Remembers which object IDs have already had a DELETE queued, so each ID is cleared
            // once even when many rows name it. It compares IDs only, not type or revision.
            ArrayList vArrObj = new ArrayList(0);
            // A new list replaces whatever the caller passed in. On return the caller's reference
            // holds the statements that were built.
            vArrSql = new ArrayList(0);
            bool bIsIndividual = false;

            try
            {
                if (!(voDtCustom != null && voDtCustom.Rows.Count > 0 &&
                     voDtCustom.Columns.Contains("CHAR_ID")) || !voDtCustom.Columns.Contains("LOV_ID"))
                {
                    sErr = WMsg.MsgManager.GetMessage("M_7134");
                }
                // This first DELETE clears the selections of the object, type and revision given
                // as parameters. Because it comes first in the list, the inserts that follow are
                // not removed by it.
                vArrSql.Add("DELETE FROM CUSTOM_OBJECT_CHAR_LOV_VALUES" +
                        " WHERE OBJECT_TYPE=" + viObject +
                        " AND OBJECT_REV_NO=" + viObjectRev +
                        " AND OBJECT_ID=" + viObjecId);
                //Check if Individual TPLOV cumulative table 
                if (voDtCustom.Columns.Contains("OBJECT")
                    && voDtCustom.Columns.Contains("OBJECT_ID")
                    && voDtCustom.Columns.Contains("OBJECT_REV_NO"))
                {
                    // When each row carries OBJECT, OBJECT_ID and OBJECT_REV_NO, each row says
                    // which object it belongs to, and the parameters serve only the first DELETE
                    // above.
                    bIsIndividual = true;
                    viObjectRev = 0; //DEFAULT VALUE FOR REV
                }

                foreach (DataRow drItem in voDtCustom.Rows)
                {
                    //Object, Object ID and Object Rev will be different accordingly
                    if (bIsIndividual)
                    {
                        //overwrite viObject and viObjecId accordingly from datatable
                        Int32.TryParse(drItem["OBJECT"].ToString(), out viObject);
                        // A value that does not parse becomes 0, so the INSERT and DELETE would
                        // then use object ID 0 or revision 0.
                        Int32.TryParse(drItem["OBJECT_ID"].ToString(), out viObjecId);
                        Int32.TryParse(drItem["OBJECT_REV_NO"].ToString(), out viObjectRev);

                        // For example, rows naming objects 5, 5 and 7 queue one DELETE for 5 and
                        // one for 7, plus three inserts. The DELETE for an ID uses the type and
                        // revision of the first row that named it.
                        if (!vArrObj.Contains(viObjecId))
                        {
                            vArrObj.Add(viObjecId);
                            vArrSql.Add("DELETE FROM CUSTOM_OBJECT_CHAR_LOV_VALUES" +
                                       " WHERE OBJECT_TYPE=" + viObject +
                                       " AND OBJECT_REV_NO=" + viObjectRev +
                                       " AND OBJECT_ID=" + viObjecId);
                        }
                    }//END BIND INDIVIDUAL FOR MULTIPLE COMMODITIES

                    // The trimmed text of CHAR_ID and LOV_ID is placed straight into the VALUES
                    // list, so both must be numeric text. An empty value would leave a gap in the
                    // statement.
                    sInsSql = "INSERT INTO CUSTOM_OBJECT_CHAR_LOV_VALUES" +
                      " (OBJECT_TYPE,OBJECT_ID,OBJECT_REV_NO,CHAR_ID,LOV_ID) " +
                      " VALUES(" + viObject + "," + viObjecId + "," + viObjectRev + "," + drItem["CHAR_ID"].ToString().Trim() + "," + drItem["LOV_ID"].ToString().Trim() + ")";
                    vArrSql.Add(sInsSql);
                }//END OF EACH DR IN DT

                // The count is never below 1 here, because the first DELETE is always added.
                // ExecuteSQL therefore always runs.
                int iCount = vArrSql.Count;
                if (iCount > 0)
                {
                    string[] sRetStr = new string[iCount];
                    string[] strResultsLst = new string[iCount];
                    // CopyTo into a string array works because every item added to vArrSql is a
                    // string.
                    vArrSql.CopyTo(sRetStr);

                    // Statements run in list order, so the deletes come before the inserts that
                    // follow them. Any return other than 1 raises an exception that carries sErr.
                    if (oTools.ExecuteSQL(oTools.Native, sRetStr, ref strResultsLst, ref sErr) != 1)
                        throw new Exception("Failed to update LOV of Custom characteristics. \nReason:" + sErr);
                }
                return 1;//success
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                try
                {
                    // Errors thrown while logging are swallowed, so the caller still gets -1 and
                    // the message in sErr.
                    oTools.ErrorLog(ex.ToString(), ex.Message, " MakeSqlForCustomLov ", "Custom", " CustomProperties");
                }
                catch (Exception) { }
                return -1;
            }
        }

        /// <summary>
        /// Reads the SQL text stored in the characteristic's QUERY column and runs it. The result
        /// goes into oDsDetails only when it has at least one row. iClassId plays no part in the
        /// lookup.
        /// </summary>
        public int LoadWrenchLov(int iClassId, int iCharId, ref DataSet oDsDetails, ref string sErr)
        {
            string[] sSqls = new string[1];
            int iRet = -1;

            DataSet oDsResult = new DataSet();
            DataSet oDsQuery = new DataSet();
            List<object> lstParams = new List<object>();

            try
            {
                // Only the first row's QUERY is used. When no characteristic row exists, nothing
                // else runs and 1 is still returned.
                sSqls[0] = $"*, SELECT QUERY FROM CUSTOM_CHAR_MSTR WHERE CHAR_ID = {iCharId}";

                if (oTools.GetData(oTools.Native, sSqls, ref oDsResult, ref sErr) != 1)
                {
                    throw new Exception(sErr);
                }
                if (oDsResult != null && oDsResult.Tables.Count > 0 && oDsResult.Tables[0].Rows.Count > 0)
                {
                    // The stored text gets the same "*," prefix as the other queries before it
                    // goes to GetData.
                    sSqls[0] = "*," + oDsResult.Tables[0].Rows[0]["QUERY"].ToString().Trim();

                    iRet = oTools.GetData(oTools.Native, sSqls, ref oDsQuery, ref sErr);
                    // If the stored query fails or returns no rows, no exception is raised.
                    // oDsDetails keeps what the caller passed and the method still returns 1.
                    if (iRet == 1)
                    {
                        if(oDsQuery != null && oDsQuery.Tables.Count>0 && oDsQuery.Tables[0].Rows.Count > 0)
                        {
                            oDsDetails = oDsQuery;
                        }
                    }
                }
                return 1;//success
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, MethodBase.GetCurrentMethod().Name, "", GetType().Namespace);
                }
                catch (Exception) { }
                // The warning box appears only when the exception carries non-empty text, and -1
                // is returned either way.
                if (ex.Message.ToString().Trim().Length > 0)
                    System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return -1;
            }
        }

        
        ///Add CUSTOM LOV values into (new)Table
        public int CollectingCustomLovs(ref DataSet oDsCustomLov, DataSet voDsCustom, int iCharID, bool bSearch, ref string sErr,int iClassId=0)
        {
            // The method first copies SELECTED flags into the existing LOV table, then checks the
            // incoming columns. Next it seeds, or removes the unselected rows of iCharID from,
            // oDsCustomLov before merging the incoming rows. Both DataSets are changed in place.
            DataRow[] drNot = null;
            DataTable dtTemp = null;

            try
            {
                //Updating Existing Lov
                if (oDsCustomLov != null && oDsCustomLov.Tables.Count > 0 && oDsCustomLov.Tables[0].Rows.Count > 0)
                {

                    if (voDsCustom != null && voDsCustom.Tables.Count > 0 && voDsCustom.Tables[0].Rows.Count > 0)
                    {
                        // Each incoming row updates the existing rows with the same CHAR_ID,
                        // CLASS_ID and LOV_ID. This runs only when the existing table has
                        // CLASS_ID, and then the incoming table must also have CLASS_ID and
                        // SELECTED, or the lookup throws and -1 is returned.
                        foreach (DataRow drCustom in voDsCustom.Tables[0].Rows)
                        {
                            //update class link wise lovs in dataset
                            if (oDsCustomLov.Tables[0].Columns.Contains("CLASS_ID"))
                            {
                                foreach (DataRow dr in oDsCustomLov.Tables[0].Select("CHAR_ID=" + drCustom["CHAR_ID"] + " AND CLASS_ID=" + drCustom["CLASS_ID"] + " AND LOV_ID=" + drCustom["LOV_ID"]))
                                {
                                    dr["SELECTED"] = drCustom["SELECTED"];
                                }
                            }
                        }
                    }

                }

                // This check runs after the SELECTED update. An incoming table without CHAR_ID or
                // LOV_ID stops the merge with message M_6028 and a return of 0.
                if (!(voDsCustom != null && voDsCustom.Tables.Count > 0 && voDsCustom.Tables[0].Columns.Contains("CHAR_ID"))
                    || !voDsCustom.Tables[0].Columns.Contains("LOV_ID"))
                {
                    sErr = WMsg.MsgManager.GetMessage("M_6028");
                    return 0;
                }
                // The loop below walks a schema-only clone, because removing columns from the
                // collection being enumerated would throw.
                dtTemp = voDsCustom.Tables[0].Clone();
                if (!bSearch)
                {
                    // Outside search mode the caller's own incoming table loses every column
                    // except CHAR_ID, LOV_ID and SELECTED. Later steps and the caller both see the
                    // trimmed table.
                    foreach (DataColumn dc in dtTemp.Columns)
                        if (dc.ColumnName.ToString().Trim() != "CHAR_ID" && dc.ColumnName.ToString().Trim() != "LOV_ID" && dc.ColumnName.ToString().Trim() != "SELECTED")
                            voDsCustom.Tables[0].Columns.Remove(dc.ColumnName);
                    voDsCustom.AcceptChanges();
                }
                //If lov is empty
                if (oDsCustomLov == null || !(oDsCustomLov.Tables.Count > 0))
                {
                    // With no existing tables, the result becomes a copy of the (possibly trimmed)
                    // incoming DataSet, so later changes to one do not touch the other.
                    oDsCustomLov = voDsCustom.Copy();
                    return 1;
                }//---End
                //If lov has no rows
                if (!(oDsCustomLov != null && oDsCustomLov.Tables.Count > 0) || !(oDsCustomLov.Tables[0].Rows.Count > 0))
                {
                    // LOV_ID becomes the primary key, so Merge matches incoming rows by LOV_ID. An
                    // incoming LOV_ID that appears twice updates one row instead of adding a
                    // second.
                    oDsCustomLov.Tables[0].PrimaryKey = new DataColumn[] { oDsCustomLov.Tables[0].Columns["LOV_ID"] };
                    oDsCustomLov.Tables[0].Merge(voDsCustom.Tables[0]);
                    return 1;
                }//---End
                 //Extract NOT CONTAINS, NOT STARTS WITH for this char id

                if (oDsCustomLov.Tables[0].Columns.Contains("SELECTED"))
                    drNot = oDsCustomLov.Tables[0].Select("CHAR_ID=" + iCharID + " and SELECTED=0");
                else
                    drNot = oDsCustomLov.Tables[0].Select("CHAR_ID=" + iCharID);
                // drNot holds the existing rows of iCharID that are unselected, or all of them
                // when there is no SELECTED column. They are removed so the merge below can bring
                // in the incoming rows for that characteristic.
                if (drNot != null && drNot.Length > 0)
                {
                    for (int i = 0; i < drNot.Length; i++)
                    {
                        // A positive iClassId limits removal to rows of that class. For example,
                        // with iClassId 2, an unselected row of class 2 is removed while one of
                        // class 3 stays. The existing table must then have a CLASS_ID column.
                        if (iClassId > 0)
                        {
                            if (oTools.ConvertToInt(drNot[i]["CLASS_ID"].ToString()) == iClassId)
                            {
                                oDsCustomLov.Tables[0].Rows.Remove(drNot[i]);
                            }
                            else { continue; }
                        }
                        else
                        {
                            oDsCustomLov.Tables[0].Rows.Remove(drNot[i]);
                        }

                    }
                    // This commits the row removals and also the SELECTED edits made earlier.
                    oDsCustomLov.AcceptChanges();
                }//--END
                //MergeData
                if (voDsCustom.Tables[0].Columns.Count == oDsCustomLov.Tables[0].Columns.Count)
                    oDsCustomLov.Tables[0].Merge(voDsCustom.Tables[0]);
                // This point is reached whether or not the merge ran. When the two tables differ
                // in column count, nothing is merged and 1 is still returned.
                return 1;//SUCCESS
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " CollectingCustomLovs ", "Custom", " CustomProperties");
                }
                catch (Exception) { }
                return -1;
            }
        }

        /// <summary>
        /// Applies the first dependency set of the class that mentions CharId and whose conditions
        /// all hold against oDsProperties. Each set is a distinct CLASS_ID, DEP_CHAR_IDS and
        /// POSITION group of CLASS_CHAR_DEPENDENCIES. When every listed characteristic's current
        /// value matches the set, the set's VALUE for each property row is copied in, and the
        /// search stops.
        /// </summary>
        public int Apply_Dependant_CustomProperty(int ClassId, int CharId, ref DataSet oDsProperties, ref string sErr)
        {
            string[] sSqls = new string[1];
            DataSet ods = new DataSet();
            DataSet oDsGetHierarchy = new DataSet();
            DataRow[] drArr;
            //ArrayList: Contains Dependency Char Id Hierarchy---Eg:[20384,21481,16445]
            System.Collections.ArrayList DepCharIdHierarchyArr = new System.Collections.ArrayList();
            sErr = "";
            int iMatchedCounter;
            iMatchedCounter = 0;
            int iPosition = 0;
            string sDependentText;
            string[] sFilterColumnsLst = new string[3];
            try
            {
                sSqls[0] = "*, SELECT * FROM CLASS_CHAR_DEPENDENCIES where CLASS_ID=" + ClassId;
                // Unlike most queries in this class, this call passes oTools.ApplicationName as
                // its first argument. Any return other than 1 throws a fixed message.
                if (oTools.GetData(oTools.ApplicationName, sSqls, ref ods, ref sErr) != 1) throw (new Exception("Failed to collect custom Values"));

                //Columns to add in table
                sFilterColumnsLst[0] = "CLASS_ID";
                sFilterColumnsLst[1] = "DEP_CHAR_IDS";
                sFilterColumnsLst[2] = "POSITION";

                oDsProperties.Tables[0].DefaultView.Sort = "CLASS_ID, CHAR_ID";
                oDsProperties.AcceptChanges();
                //get ClassId,Dependent CharIds, Position and create in Datatable 
                if (ods != null && ods.Tables[0].Rows.Count > 0)
                {
                    //__________________DataTable of ClassId,Hierarchy combinations___________________________________

                    //Creating new table from DataTable.DefaultView.ToTable(True, A): True = Distinct rows only, A = List of existing column names 
                    DataTable dtCharId = ods.Tables[0].DefaultView.ToTable(true, sFilterColumnsLst);
                    DataRow[] drRefreshArr = null;//Buffer where each Hierarchy details filtered from DT will be stored
                    // Each distinct group is tested on its own. The counter and the list of IDs
                    // are reset at the start of every pass.
                    for (int iDep = 0; iDep < dtCharId.Rows.Count; iDep++)
                    {
                        //Clearing filter parameters(search criteria) for every dependent char
                        sDependentText = "";
                        DepCharIdHierarchyArr.Clear();
                        iMatchedCounter = 0;


                        // DEP_CHAR_IDS is cut down to its inner text and split on "#". For
                        // example, "#14441#14445#" (13 characters) gives "14441#14445" after
                        // Substring(1, 12) and Substring(0, 11). That splits into two IDs, so two
                        // matches are needed.
                        int.TryParse(dtCharId.Rows[iDep]["POSITION"].ToString(), out iPosition);
                        //Results Eg- "#14441#"
                        sDependentText = dtCharId.Rows[iDep]["DEP_CHAR_IDS"].ToString();

                        //Results after subString: 14441
                        sDependentText = sDependentText.Substring(1, sDependentText.Length - 1).Substring(0, sDependentText.Length - 2);
                        //Results of dividing string by using "#" as a string separator : {14441}
                        //values present in this array are used in search criteria
                        DepCharIdHierarchyArr.AddRange(sDependentText.Split(new string[] { "#" }, StringSplitOptions.None));

                        //Restore existing value of variable
                        sDependentText = dtCharId.Rows[iDep]["DEP_CHAR_IDS"].ToString();


                        //Filter data from main datatable(DataTable.DefaultView.ToTable(True, A):A=List od existing column names)
                        //Filter data such that where CLASSID AND DEPENDENT CHAR ID set is same as from DataSet 
                        drArr = ods.Tables[0].Select("CLASS_ID = " + ClassId + " AND DEP_CHAR_IDS = '" + sDependentText + "' AND POSITION= " + System.Convert.ToInt32(dtCharId.Rows[iDep]["POSITION"]) + " ");

                        //Check for contains
                        if (sDependentText.Contains("#" + System.Convert.ToString(CharId) + "#"))
                        {
                            //Get each row filtered from main DataTable
                            foreach (DataRow dr1 in oDsProperties.Tables[0].Select("CLASS_ID = " + ClassId))
                            {
                                //Get each row from intermediate DataTable
                                foreach (DataRow dr2 in drArr)
                                {
                                    //Check whether intermediate Datatable from config client Values contain CHARID which is dependent on others
                                    if (sDependentText.Contains("#" + dr1["CHAR_ID"].ToString() + "#"))
                                    {
                                        //Field Characteristic-
                                        //Result-
                                        //DT row 1->    National(14441)
                                        //DT row 2->    Date1(14445) on National(14441) (#14445#)
                                        if (System.Convert.ToInt32(dr1["DATA_TYPE"]) == 3)
                                        {
                                            // Only the dependency row for the same characteristic
                                            // as the property row is compared.
                                            if (dr2["CHAR_ID"].ToString() == dr1["CHAR_ID"].ToString())
                                            {
                                                //NOTE: If datatype=Char, For findFirst search value can either be NULL or String.Empty 
                                                if (dr1["VALUE"] == DBNull.Value || dr1["VALUE"].ToString() == string.Empty)
                                                {
                                                    // An empty current value counts as a match only when
                                                    // the dependency row's VALUE is DBNull.
                                                    if (dr2["VALUE"].Equals(DBNull.Value))
                                                    {
                                                        // Each matched condition adds 1 to the counter. When
                                                        // it equals the number of IDs parsed from
                                                        // DEP_CHAR_IDS, every condition of the set holds.
                                                        iMatchedCounter = iMatchedCounter + 1;

                                                        //Used if selected Date changed be null
                                                        if ((iMatchedCounter) == DepCharIdHierarchyArr.Count)
                                                        {
                                                            // Every property row of the class looks for the
                                                            // set's row with the same characteristic and
                                                            // position and takes its VALUE. Rows without a match
                                                            // keep their value. POSITION is compared through
                                                            // quoted text.
                                                            foreach (DataRow dr3 in oDsProperties.Tables[0].Select("CLASS_ID = " + ClassId))
                                                            {
                                                                //Get from intermediate configClient Values where 
                                                                //ClassId =(Same as inner now), set =(Same as present working),CharId=datatype char,Position Same as present working
                                                                drRefreshArr = ods.Tables[0].Select("CLASS_ID=" + System.Convert.ToInt32(dr3["CLASS_ID"]) + " AND DEP_CHAR_IDS = '" + sDependentText + "' AND CHAR_ID= " + System.Convert.ToInt32(dr3["CHAR_ID"]) + "AND POSITION='" + iPosition + "'");
                                                                //assign value-
                                                                if (drRefreshArr.Length > 0)
                                                                    dr3["VALUE"] = drRefreshArr[0]["VALUE"];
                                                            }
                                                            // This break leaves only the dependency-row loop.
                                                            // The outer property loop stops at the counter check
                                                            // below.
                                                            break;
                                                        }//Currently Selected Date equals Null

                                                    }//Incoming DataRow from Intermediate DataTable

                                                }//Datatype as Date with set id but no value
                                                else
                                                {
                                                    //To condition on CHECKS if Date == DATE  
                                                    if (dr2["VALUE"].Equals(System.Convert.ToDateTime(dr1["VALUE"]).ToString()))
                                                    {
                                                        // The current value is converted to DateTime and
                                                        // back to text, then compared with the dependency
                                                        // VALUE by object Equals. The match therefore holds
                                                        // only when the stored VALUE is a string with the
                                                        // same formatted text.
                                                        iMatchedCounter = iMatchedCounter + 1;
                                                        if ((iMatchedCounter) == DepCharIdHierarchyArr.Count)
                                                        {
                                                            foreach (DataRow dr3 in oDsProperties.Tables[0].Select("CLASS_ID = " + ClassId))
                                                            {
                                                                //RefreshDatset
                                                                //Filter data for refreshing
                                                                drRefreshArr = ods.Tables[0].Select("CLASS_ID=" + System.Convert.ToInt32(dr3["CLASS_ID"]) + " AND DEP_CHAR_IDS = '" + sDependentText + "' AND CHAR_ID= " + System.Convert.ToInt32(dr3["CHAR_ID"]) + "AND POSITION='" + iPosition + "'");
                                                                if (drRefreshArr.Length > 0)
                                                                    dr3["VALUE"] = drRefreshArr[0]["VALUE"];
                                                            }
                                                            // Leaves the dependency-row loop once the set is
                                                            // complete, as in the branch for an empty value.
                                                            break;
                                                        }
                                                    }
                                                }
                                            }

                                        }
                                        //Numeric, String, LOV Charac
                                        else
                                        {
                                            // For every other data type, only the dependency row
                                            // for the same characteristic is compared.
                                            if (dr2["CHAR_ID"].ToString() == dr1["CHAR_ID"].ToString())
                                            {
                                                //Null check for chars where data from main datatable, includes id 
                                                if (dr1["VALUE"] == DBNull.Value || dr1["VALUE"].ToString() == string.Empty)
                                                {

                                                    // Here an empty current value counts as a match
                                                    // whatever the dependency row holds, unlike the
                                                    // DBNull check in the DATA_TYPE 3 branch.
                                                    iMatchedCounter = iMatchedCounter + 1;
                                                    if ((iMatchedCounter) == DepCharIdHierarchyArr.Count)
                                                    {
                                                        foreach (DataRow dr3 in oDsProperties.Tables[0].Select("CLASS_ID = " + ClassId))
                                                        {
                                                            //RefreshDatset
                                                            //Filter data for refreshing
                                                            drRefreshArr = ods.Tables[0].Select("CLASS_ID=" + System.Convert.ToInt32(dr3["CLASS_ID"]) + " AND DEP_CHAR_IDS = '" + sDependentText + "' AND CHAR_ID= " + System.Convert.ToInt32(dr3["CHAR_ID"]) + "AND POSITION='" + iPosition + "'");
                                                            if (drRefreshArr.Length > 0)
                                                                dr3["VALUE"] = drRefreshArr[0]["VALUE"];
                                                        }
                                                        // In this branch the copied values are committed
                                                        // with AcceptChanges, which the DATA_TYPE 3 branches
                                                        // do not do.
                                                        oDsProperties.AcceptChanges();
                                                        break;
                                                    }

                                                }
                                                else
                                                {
                                                    //Supporting values (!null)
                                                    if (dr2["VALUE"].Equals(dr1["VALUE"]))
                                                    {
                                                        // Object Equals also compares types. For example, an
                                                        // Int32 5 and the string "5" do not match, so the
                                                        // column types of both tables must agree.
                                                        iMatchedCounter = iMatchedCounter + 1;
                                                        if ((iMatchedCounter) == DepCharIdHierarchyArr.Count)
                                                        {
                                                            foreach (DataRow dr3 in oDsProperties.Tables[0].Select("CLASS_ID = " + ClassId))
                                                            {
                                                                //RefreshDatset
                                                                //Filter data for refreshing
                                                                drRefreshArr = ods.Tables[0].Select("CLASS_ID=" + System.Convert.ToInt32(dr3["CLASS_ID"]) + " AND DEP_CHAR_IDS = '" + sDependentText + "' AND CHAR_ID= " + System.Convert.ToInt32(dr3["CHAR_ID"]) + "AND POSITION='" + iPosition + "'");
                                                                if (drRefreshArr.Length > 0)
                                                                    dr3["VALUE"] = drRefreshArr[0]["VALUE"];
                                                            }
                                                            oDsProperties.AcceptChanges();
                                                            break;

                                                        }
                                                    }
                                                }

                                            }//For incoming char, one of its dep chars matches one of list chars

                                        }

                                    }

                                }//Loops for all dep charac which are selected and matched DataSet check is reset by another integer value
                                // Once the set is complete, the scan of the class's property rows
                                // stops.
                                if (iMatchedCounter == DepCharIdHierarchyArr.Count) { break; }// No for loop for Each Field Properties
                            }// Break is used to exit dependency characteristic loop and continue with checks for another dependent char


                        }
                        else
                        {
                            // Sets whose DEP_CHAR_IDS does not contain "#CharId#" are skipped.
                            // Together with the break after this block, the first complete set
                            // wins and later sets are not checked.
                            continue;
                        }
                        //Break point is inline with custom family classes, not a common property from config Client properties
                        if (iMatchedCounter == DepCharIdHierarchyArr.Count) { break; }
                    }
                }
                // Returns 1 whether or not any set matched, and oDsProperties is changed only when
                // one did.
                return 1;
            }
            catch (Exception ex)
            {
                // Failures are not logged here. The caller gets only the message and -1.
                sErr = ex.Message;
                return -1;
            }
        }


        /// <summary>
        /// Returns the CHAR_ID and LOV_ID pairs stored for exactly one object type, ID and
        /// revision. oDsCustomLov is replaced with a new DataSet first, so the caller's earlier
        /// DataSet is not filled.
        /// </summary>
        public int GetCustomLovValues(int viObjType, int viObjId, int viObjRev, ref DataSet oDsCustomLov, ref string sErr)
        {
            string[] sSqls = new string[1];
            oDsCustomLov = new DataSet();
            try
            {
                sSqls[0] = "*, SELECT CHAR_ID, LOV_ID " +
                            " FROM CUSTOM_OBJECT_CHAR_LOV_VALUES " +
                            " WHERE OBJECT_TYPE=" + viObjType + " AND OBJECT_ID=" + viObjId +
                            " AND OBJECT_REV_NO=" + viObjRev;
                // Any return other than 1 throws a fixed message, which replaces the text GetData
                // put in sErr.
                if (oTools.GetData(oTools.ApplicationName, sSqls, ref oDsCustomLov, ref sErr) != 1)
                    throw (new Exception("Failed to retrieve custom LOV details."));
                return 1;
            }
            catch (Exception ex)
            {
                // sErr ends up with the exception text, which is the fixed message on a failed
                // query. The error is logged, and errors from logging are swallowed.
                sErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " GetCustomLovValues ", "Custom", " CustomProperties");
                }
                catch (Exception) { }
                return -1;
            }
        }

    }


}
