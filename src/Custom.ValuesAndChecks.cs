/*
 * Reads and checks the values of custom characteristics stored for business objects by building
 * SQL text and running it through oTools.GetData. GetCustomCharValues loads the characteristic
 * rows for an object type, selects the matching fields from the object's base table joined to a
 * detail table, and copies the first result row into each characteristic's CHAR_VALUE.
 * CheckCharInClass, CharHasValue and the two CheckClassCanbeDelinked overloads answer
 * integer-coded questions (a class id, or 1, 0 and -1) asked before a characteristic or class is
 * unlinked. CharHasValue reads the master row through GetCharDetails, and the string overload
 * normalises its id list with BuildIdList before inserting it. The methods share only the oTools
 * instance; ObjType chooses base table, key column and filter in each query.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Shared;


namespace CustomProperties
{
    public partial class Custom
    {
        #region Method to get custom char values for an object
        /// <summary>
        /// Method to check the class char core
        /// </summary>
        /// <param name="iObjectTypeId">Class ID</param>
        /// <param name="ObjID">Obj ID</param>
        /// <param name="ObjType">Type of the obj</param>
        /// <param name="iObjRev">Rev Number</param>
        /// <param name="oDsCharacters">Dataset object</param>
        /// <returns>Returns 1 : Sucess, -1 : Error  </returns>
        public int GetCustomCharValues(int iObjectTypeId, int ObjID, int ObjType, int iObjRev, ref DataSet oDsCharacters)
        {
            int i = -1;
            string lsErr = string.Empty;
            string[] saFieldNames = new string[4];
            string[] saFieldNames1 = new string[1];
            DataSet odsCustomCharData = null;
            DataSet odsFinalData = null;
            try
            {
                //  GET_CUSTOM_CHAR_DETAILS procedure will return the custom char details for the selected object type
                // by referring to GENO_KEY.If ObjectID is passed, then the char valus for the same will be mapped
                // along with the charcater mater information.
                saFieldNames[0] = "*, GET_CUSTOM_CHAR_DETAILS " + iObjectTypeId + "," + ObjType + ", N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "'";


                //Get the Maximum Table ID 
                saFieldNames[1] = "*,SELECT ISNULL(MAX(TABLE_ID),0) as MAX_TABLE_ID FROM CUSTOM_CHAR_MSTR";


                // Both query strings go to GetData in one call, and the code then reads Tables[0]
                // as the characteristic rows and Tables[1] as the single MAX_TABLE_ID row, so the
                // order of the array entries has to match those reads. The return value i is not
                // tested here; success is judged only by the returned DataSet.
                i = oTools.GetData(oTools.Native, saFieldNames, ref odsCustomCharData, ref lsErr);

                // No characteristic rows for this object type gives -1, the same code the catch
                // block returns for an exception, so a caller cannot tell the two apart.
                if (odsCustomCharData == null || odsCustomCharData.Tables.Count == 0 || odsCustomCharData.Tables[0].Rows.Count == 0)
                {
                    return -1;
                }

                // Commits the loaded rows so they, together with the CHAR_VALUE edits later
                // committed by their own AcceptChanges, reach the final Merge in the Unchanged
                // state.
                odsCustomCharData.AcceptChanges();

                string sColumnName = string.Empty;
                string sTableName = string.Empty;
                string sTable = string.Empty;
                string sQuery = string.Empty;
                string sTempTableName = string.Empty;
                ArrayList almtableNames = new ArrayList();
                int iMaxTableID = 0;
                string sCreateObjectType = string.Empty;
                string sRole = string.Empty;
                string sPersonnel = string.Empty;
                string sCreateDate = string.Empty;

                //***COLUMN NAMES***//

                foreach (DataRow dr in odsCustomCharData.Tables[0].Rows)
                {
                    // The table name depends only on ObjType, so every field in the select list is
                    // qualified with the same table name, whatever row it comes from.
                    sTempTableName = oTools.GetCustomObjectTableName(ObjType, false);
                    iMaxTableID = Convert.ToInt32(dr["TABLE_ID"].ToString());
                    // Builds a comma-terminated select list; for FIELD_NAME values F1 and F2 and
                    // table name T the text becomes "T.F1,T.F2,".
                    sColumnName = sColumnName + sTempTableName + "." + dr["FIELD_NAME"].ToString() + ",";


                }
                // The early return on zero rows guarantees at least one field was appended, so x
                // is at least 2 and Remove never gets a negative index; "T.F1,T.F2," (length 10)
                // loses index 9 and becomes "T.F1,T.F2".
                int x = sColumnName.Length;
                sColumnName = sColumnName.Remove(x - 1, 1);

                int Max_Table_ID = 0;

                // ISNULL in the query makes this 0 when CUSTOM_CHAR_MSTR is empty, and in that
                // case the loop below adds no table name and almtableNames stays empty.
                Max_Table_ID = Convert.ToInt32(odsCustomCharData.Tables[1].Rows[0]["MAX_TABLE_ID"].ToString());

                //***TABLE NAMES***//

                for (int i1 = 1; i1 <= Max_Table_ID; i1++)
                {
                    // The table is listed once, so it is joined once whatever MAX_TABLE_ID is.
                    if (!almtableNames.Contains("CUSTOM_OBJECT_CHAR_DETAILS")) almtableNames.Add("CUSTOM_OBJECT_CHAR_DETAILS");
                }

                //***QUERY***//

                if (ObjType == 0)
                {
                    // ObjType picks the base table: 0 DOC_INFO, 1 WBS_DETAILS, 5 ORDER_MASTER, 500
                    // ORDER_TYPE_MSTR, 501 PART_GROUP_MSTR, 2 PART_MASTER, 3 CR_MST. Any other
                    // value leaves sQuery empty.
                    sQuery = "*,SELECT " + sColumnName + " FROM DOC_INFO LEFT OUTER JOIN ";

                }

                else if (ObjType == 1)
                {
                    sQuery = "*,SELECT " + sColumnName + " FROM WBS_DETAILS LEFT OUTER JOIN ";
                }

                else if (ObjType == 5)
                {
                    sQuery = "*,SELECT " + sColumnName + " FROM ORDER_MASTER LEFT OUTER JOIN ";
                }

                else if (ObjType == 500)
                {
                    sQuery = "*,SELECT " + sColumnName + " FROM ORDER_TYPE_MSTR LEFT OUTER JOIN ";
                }

                else if (ObjType == 501)
                {
                    sQuery = "*,SELECT " + sColumnName + " FROM PART_GROUP_MSTR LEFT OUTER JOIN ";

                }
                else if (ObjType == 2)
                {
                    sQuery = "*,SELECT " + sColumnName + " FROM PART_MASTER LEFT OUTER JOIN ";
                }
                else if (ObjType == 3)
                {
                    sQuery = "*,SELECT " + sColumnName + " FROM CR_MST LEFT OUTER JOIN ";
                }

                // almtableNames holds at most one name, so with the current list only the i1 == 0
                // branch runs; it appends the ON clause linking the base table's key to OBJECT_ID
                // and restricting the detail rows to this OBJECT_TYPE.
                for (int i1 = 0; i1 < almtableNames.Count; i1++)
                {
                    if (i1 == 0)
                    {
                        if (ObjType == 0)
                        {
                            // For ObjType 0 the query now reads roughly: SELECT ... FROM DOC_INFO
                            // LEFT OUTER JOIN CUSTOM_OBJECT_CHAR_DETAILS ON DOC_INFO.IDOC_ID =
                            // CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_ID AND
                            // CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_TYPE=0.
                            sQuery = sQuery + almtableNames[i1] + " ON  DOC_INFO.IDOC_ID = " + almtableNames[i1] + ".OBJECT_ID " +
                                    "AND " + almtableNames[i1] + ".OBJECT_TYPE=" + ObjType + "";
                        }
                        else if (ObjType == 1)
                        {
                            sQuery = sQuery + almtableNames[i1] + " ON  WBS_DETAILS.TASK_ID = " + almtableNames[i1] + ".OBJECT_ID " +
                                   "AND " + almtableNames[i1] + ".OBJECT_TYPE=" + ObjType + "";
                        }
                        else if (ObjType == 5)
                        {
                            sQuery = sQuery + almtableNames[i1] + " ON  ORDER_MASTER.ORDER_ID = " + almtableNames[i1] + ".OBJECT_ID " +
                                    "AND " + almtableNames[i1] + ".OBJECT_TYPE=" + ObjType + "";
                        }
                        else if (ObjType == 500)
                        {
                            sQuery = sQuery + almtableNames[i1] + " ON  ORDER_TYPE_MSTR.ORDER_TYPE_ID = " + almtableNames[i1] + ".OBJECT_ID " +
                                  "AND " + almtableNames[i1] + ".OBJECT_TYPE=" + ObjType + "";
                        }
                        else if (ObjType == 501)
                        {
                            sQuery = sQuery + almtableNames[i1] + " ON  PART_GROUP_MSTR.GROUP_ID = " + almtableNames[i1] + ".OBJECT_ID " +
                                   "AND " + almtableNames[i1] + ".OBJECT_TYPE=" + ObjType + "";
                        }
                        else if (ObjType == 2)
                        {
                            sQuery = sQuery + almtableNames[i1] + " ON  PART_MASTER.PART_ID = " + almtableNames[i1] + ".OBJECT_ID " +
                                   "AND " + almtableNames[i1] + ".OBJECT_TYPE=" + ObjType + "";
                        }
                        else if (ObjType == 3)
                        {
                            sQuery = sQuery + almtableNames[i1] + " ON  CR_MST.CR_ID = " + almtableNames[i1] + ".OBJECT_ID " +
                                   "AND " + almtableNames[i1] + ".OBJECT_TYPE=" + ObjType + "";
                        }


                    }
                    else
                    {
                        // Further tables, when listed, join differently: for ObjType 1 each one is
                        // tied straight to WBS_DETAILS.TASK_ID; for the other types each is
                        // chained to the OBJECT_ID of the table before it.
                        if (ObjType == 1)
                        {
                            sQuery = sQuery + " LEFT OUTER JOIN " + almtableNames[i1] + " ON  WBS_DETAILS.TASK_ID = " + almtableNames[i1] + ".OBJECT_ID" +
                                    "";
                        }
                        else
                        {
                            sQuery = sQuery + " LEFT OUTER JOIN " + almtableNames[i1] + " ON " + almtableNames[i1 - 1] + ".OBJECT_ID = " + almtableNames[i1] + ".OBJECT_ID";
                        }
                    }
                }

                if (ObjType == 0)
                {
                    // The WHERE clause limits the result to the one object ObjID through the base
                    // table's key column, written unqualified.
                    saFieldNames1[0] = sQuery + " WHERE IDOC_ID = " + ObjID + "";
                }

                else if (ObjType == 1)
                {
                    saFieldNames1[0] = sQuery + " WHERE TASK_ID = " + ObjID + "";
                }

                else if (ObjType == 5)
                {
                    saFieldNames1[0] = sQuery + " WHERE ORDER_ID = " + ObjID + "";
                }

                else if (ObjType == 500)
                {
                    saFieldNames1[0] = sQuery + " WHERE ORDER_TYPE_ID = " + ObjID + "";
                }

                else if (ObjType == 501)
                {
                    saFieldNames1[0] = sQuery + " WHERE GROUP_ID = " + ObjID + "";
                }
                else if (ObjType == 2)
                {
                    saFieldNames1[0] = sQuery + " WHERE PART_ID = " + ObjID + "";
                }
                else if (ObjType == 3)
                {
                    saFieldNames1[0] = sQuery + " WHERE CR_ID = " + ObjID + "";
                }

                // Two OR groups follow, one over OBJECT_TYPE and one over OBJECT_REV_NO. With a
                // single table and ObjID 42, revision 3, ObjType 0 the tail reads roughly: WHERE
                // IDOC_ID = 42 AND ( CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_TYPE=0 ) AND (
                // CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_REV_NO=3 ). Because these tests sit in WHERE
                // on the joined table, an object with no detail row for that type and revision
                // yields no result row.
                saFieldNames1[0] = saFieldNames1[0] + " AND ( ";
                for (int i1 = 0; i1 < almtableNames.Count; i1++)
                {
                    if (i1 == 0)
                    {
                        saFieldNames1[0] = saFieldNames1[0] + "  " + almtableNames[i1] + ".OBJECT_TYPE=" + ObjType + "";
                    }
                    else
                    {
                        saFieldNames1[0] = saFieldNames1[0] + " OR " + almtableNames[i1] + ".OBJECT_TYPE=" + ObjType + "";
                    }
                }

                saFieldNames1[0] = saFieldNames1[0] + " ) AND (";
                for (int i1 = 0; i1 < almtableNames.Count; i1++)
                {
                    if (i1 == 0)
                    {
                        saFieldNames1[0] = saFieldNames1[0] + "  " + almtableNames[i1] + ".OBJECT_REV_NO=" + iObjRev + "";
                    }
                    else
                    {
                        saFieldNames1[0] = saFieldNames1[0] + " OR " + almtableNames[i1] + ".OBJECT_REV_NO=" + iObjRev + "";
                    }
                }

                saFieldNames1[0] = saFieldNames1[0] + " )";


                // Only i == -1 counts as failure of the value query; in that case, as when it
                // returns no row, the method still reports 1 with the CHAR_VALUE columns as loaded
                // by the first query.
                i = oTools.GetData(oTools.Native, saFieldNames1, ref odsFinalData, ref lsErr);
                ArrayList alColumns = new ArrayList();

                if (i != -1)
                {
                    // A table-qualified select item such as T.F1 comes back under its bare name
                    // F1, so each result column name can be compared directly with a FIELD_NAME of
                    // the first query.
                    foreach (DataColumn dcColumn in odsFinalData.Tables[0].Columns)
                    {
                        alColumns.Add(dcColumn.ColumnName);
                    }

                    // Only the first result row is used; further rows for the same object are
                    // ignored.
                    if (odsFinalData.Tables[0].Rows.Count > 0)
                    {
                        for (int i1 = 0; i1 < alColumns.Count; i1++)
                        {
                            string sField = alColumns[i1].ToString();
                            object sValue = odsFinalData.Tables[0].Rows[0][sField];

                            // Every characteristic row whose FIELD_NAME equals the column gets the
                            // value, so duplicate field names all receive it; a NULL field is
                            // stored as DBNull.Value.
                            foreach (DataRow dr in odsCustomCharData.Tables[0].Rows)
                            {
                                if (dr["FIELD_NAME"].ToString() == sField)
                                {
                                    dr["CHAR_VALUE"] = sValue;
                                }
                            }
                            odsCustomCharData.AcceptChanges();
                        }
                    }
                }

                // The caller may pass null or an existing DataSet; both tables of
                // odsCustomCharData, including the MAX_TABLE_ID table, are merged into it
                // alongside anything it already holds.
                if (oDsCharacters == null) oDsCharacters = new DataSet();
                oDsCharacters.Merge(odsCustomCharData);

                return 1;
            }
            catch
            {
                // Any exception, including a missing TABLE_ID column or a non-numeric
                // MAX_TABLE_ID, is swallowed and reported only as -1.
                return -1;
            }
        }
        #endregion

        #region Method to Check Char is in Class
        /// <summary>
        /// Method to check the char is in class
        /// </summary>
        /// <param name="iCharid">ChatId</param>
        /// <param name="rsErr">Error message</param>
        /// <returns>Returns Class ID : Char is in class, 0 : Not in any class, -1 : Error  </returns>
        public int CheckCharInClass(int iCharid, ref string rsErr)
        {
            int i = -1;
            int? iClassCount = null;
            DataSet odsCharDetails = new DataSet();
            string[] sFieldNames = new string[1];
            //GET CHAR DETAILS FOR A GIVEN CHAR ID
            sFieldNames[0] = "*,SELECT CUSTOM_CHAR_MSTR.CHAR_ID ,CUSTOM_CHAR_MSTR.CHAR_NAME ,CUSTOM_CLASS_CHAR_MSTR.CLASS_ID " +
                              "" +
                             " FROM  CUSTOM_CHAR_MSTR INNER JOIN CUSTOM_CLASS_CHAR_MSTR" +
                             " ON CUSTOM_CHAR_MSTR.CHAR_ID = CUSTOM_CLASS_CHAR_MSTR.CHAR_ID" +
                             " WHERE  CUSTOM_CHAR_MSTR.CHAR_ID = " + iCharid;

            //CONSTRUCT THE GET DATA FUNCTION
            i = oTools.GetData(oTools.Native, sFieldNames, ref odsCharDetails, ref rsErr);
            // Unlike most methods in this file, which treat only -1 as failure, any GetData result
            // other than exactly 1 counts as an error here.
            if (i != 1)
            {
                return -1;
            }
            // Each shape problem (no DataSet, no table) maps to -1; only a readable table with
            // zero rows means the characteristic is in no class.
            if (odsCharDetails != null)
            {
                if (odsCharDetails.Tables.Count > 0)
                {
                    iClassCount = odsCharDetails.Tables[0].Rows.Count;
                    if (iClassCount != null)
                    {
                        // A characteristic in several classes has several rows; the query has no
                        // ORDER BY, so which CLASS_ID comes first, and is returned, depends on the
                        // database.
                        if (iClassCount > 0)
                        {
                            int iClassId = 0;
                            iClassId = oTools.ConvertToInt(odsCharDetails.Tables[0].Rows[0]["CLASS_ID"].ToString());
                            return iClassId;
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
        /// GetCharDetails
        /// </summary>
        /// <param name="iCharId">ChatId</param>
        /// <param name="oDsCharDetails">Dataset object</param>
        /// <returns>Returns 1 : Sucess, -1 : Error  </returns>
        private int GetCharDetails(int iCharId, ref DataSet oDsCharDetails, ref string rsErr)
        {
            int i = -1;
            //GET CHAR DETAILS FOR A GIVEN CHAR ID
            string[] sFieldNames = new string[1];
            // SELECT * returns every master column, which CharHasValue relies on for TABLE_ID and
            // FIELD_NAME.
            sFieldNames[0] = "*,SELECT * FROM CUSTOM_CHAR_MSTR WHERE CHAR_ID = " + iCharId;
            //CONSTRUCT THE GET DATA FUNCTION
            i = oTools.GetData(oTools.Native, sFieldNames, ref oDsCharDetails, ref rsErr);
            // Success needs only i != -1 and at least one table; a table with no rows (an unknown
            // CHAR_ID) still returns 1, so callers must check the row count themselves.
            if (i != -1)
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
        /// Method to validate if char has value and can be delinked
        /// </summary>
        /// <param name="iCharId">ChatId</param>
        /// <returns>Returns 1 : Has values, 0 : No values, -1 : Error  </returns>
        public int CharHasValue(int iCharId, ref string rsErr)
        {
            int i = -1;
            int? iTableId = null;
            string sColumnName = string.Empty;
            string sTableName = string.Empty;
            string sGetData = string.Empty;
            string[] sFieldNames = new string[1];
            DataSet odsCharDetails = null;
            DataSet odsData = null;
            DataSet odsObjTypes = new DataSet();
            //GET CHAR DETAILS FOR A GIVEN CHAR ID
            i = GetCharDetails(iCharId, ref odsCharDetails, ref rsErr);
            if (i != -1)
            {
                if (odsCharDetails != null)
                {
                    if (odsCharDetails.Tables.Count > 0)
                    {
                        // The first row is read directly, so this relies on the CHAR_ID existing
                        // in CUSTOM_CHAR_MSTR; with no row the indexer throws, and this method has
                        // no catch. A DBNull TABLE_ID also throws in Convert.ToInt32.
                        iTableId = Convert.ToInt32(odsCharDetails.Tables[0].Rows[0]["TABLE_ID"].ToString());
                        sColumnName = odsCharDetails.Tables[0].Rows[0]["FIELD_NAME"].ToString();

                        // The link table lists each object type the characteristic is attached to,
                        // each with its own FIELD_NAME; these, not the master FIELD_NAME, are the
                        // columns actually scanned below.
                        sFieldNames[0] = "*, SELECT OBJECT_TYPE,FIELD_NAME FROM CUSTOM_OBJECT_TYPE_CHAR_LINK WHERE CHAR_ID = " + iCharId + "";
                        i = oTools.GetData(oTools.Native, (sFieldNames), ref odsObjTypes, ref rsErr);

                        // A characteristic linked to no object type cannot hold values, so it
                        // returns 0 without scanning any table.
                        if (odsObjTypes != null && odsObjTypes.Tables.Count > 0 && odsObjTypes.Tables[0].Rows.Count > 0)
                        {
                            // The master row's FIELD_NAME serves only this non-empty check;
                            // iTableId was assigned from an int and so is never null at this
                            // point.
                            if (iTableId != null && sColumnName.Length > 0)
                            {
                                for (int i1 = 0; i1 < odsObjTypes.Tables[0].Rows.Count; i1++)
                                {
                                    // sColumnName is overwritten with the link row's field name,
                                    // so each object type is scanned under its own column name.
                                    sColumnName = odsObjTypes.Tables[0].Rows[i1]["FIELD_NAME"].ToString();

                                    sTableName = oTools.GetCustomObjectTableName(Convert.ToInt32(odsObjTypes.Tables[0].Rows[i1]["OBJECT_TYPE"]), false);
                                    // COUNT(column) already skips NULLs; with field CF_3 on table
                                    // T the text is "select count( CF_3) as COUNT from T where
                                    // CF_3 is not null".
                                    sGetData = "*,select count( " + sColumnName + ") as COUNT from " + sTableName + " where " + sColumnName + " is not null";
                                    sFieldNames[0] = sGetData;

                                    i = oTools.GetData(oTools.Native, sFieldNames, ref odsData, ref rsErr);

                                    if (i != -1)
                                    {
                                        if (odsData.Tables.Count > 0)
                                        {
                                            // The first object type with a positive count ends the
                                            // scan with 1; later object types are not queried.
                                            if (odsData.Tables[0].Rows.Count > 0 && Convert.ToInt32(odsData.Tables[0].Rows[0][0]) > 0)
                                            {
                                                return 1;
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
                                // Reached only after every linked object type returned a zero
                                // count.
                                return 0;
                            }
                            else
                            {
                                return -1;
                            }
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
        /// Method to validate if chars data is not null for the given classs's charid is mapped with
        /// </summary>
        /// <param name="iObjectTypeId">Document Geno Key</param>
        /// <param name="sClassId">Class Id</param>
        /// <param name="ObjType">Object Type</param>
        /// <returns>Returns 1 : Cannot Delink Class, 0 : Can be delinked, -1 : Error</returns>
        public int CheckClassCanbeDelinked(int iObjectTypeId, string sClassId, int ObjType, ref string rsErr)
        {
            int i = -1;
            string[] sFieldNames = new string[4];
            string[] sFieldNames1 = new string[1];
            DataSet odsCharDetails = new DataSet();
            DataSet odsGetData = null;
            string sColumnName = string.Empty;
            string sQuery = string.Empty;
            string sCondition = string.Empty;
            string sTempColumnName = string.Empty;
            string sTempTableName = string.Empty;
            string sTempConditionTableName = string.Empty;
            string sTableName = string.Empty;

            ArrayList almtableNames = new ArrayList();
            int iMaxTableID = 0;
            try
            {
                // The id list is validated before it is put into the IN clause; for example "3,
                // 7,,12" becomes "3,7,12", while "3,a" yields null and the method reports an
                // invalid list.
                string sClassIdList = BuildIdList(sClassId);
                if (sClassIdList == null)
                {
                    rsErr = "Invalid class id list.";
                    return -1;
                }
                // A null or blank class list leaves nothing to check, so the class counts as
                // delinkable.
                if (sClassIdList.Length == 0)
                {
                    return 0;
                }

                // The link join here is not filtered by object type, so a characteristic linked to
                // several object types produces one row per link, each contributing its FIELD_NAME
                // to the select list and to the condition.
                sFieldNames[0] = "*,SELECT CM.CHAR_ID,CHAR_NAME,COT.FIELD_NAME,TABLE_ID FROM CUSTOM_CLASS_CHAR_MSTR CM " +
                                " INNER JOIN CUSTOM_CHAR_MSTR CHM ON  CM.CHAR_ID=CHM.CHAR_ID INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CHM.CHAR_ID = COT.CHAR_ID WHERE CM.CLASS_ID in (" + sClassIdList + ")";
                sFieldNames[1] = "*,SELECT ISNULL(MAX(TABLE_ID),0) as MAX_TABLE_ID FROM CUSTOM_CHAR_MSTR";

                i = oTools.GetData(oTools.Native, sFieldNames, ref odsCharDetails, ref rsErr);

                // GetData's return value is not checked; no characteristic rows, for whatever
                // reason, is treated as 0 (can be delinked) rather than as an error.
                if (odsCharDetails == null || odsCharDetails.Tables.Count == 0 || odsCharDetails.Tables[0].Rows.Count == 0)
                {
                    return 0;
                }


                sTempTableName = oTools.GetCustomObjectTableName(ObjType, false);

                foreach (DataRow dr in odsCharDetails.Tables[0].Rows)
                {
                    iMaxTableID = Convert.ToInt32(dr["TABLE_ID"].ToString());
                    // sCondition gathers one IS NOT NULL test per field joined by OR; for fields
                    // F1 and F2 on table T it reads " T.F1 IS NOT NULL OR T.F2 IS NOT NULL".
                    sColumnName = sColumnName + sTempTableName + "." + dr["FIELD_NAME"].ToString() + ",";
                    if (sCondition.ToString() != string.Empty)
                        sCondition = sCondition + " OR " + sTempTableName + "." + dr["FIELD_NAME"].ToString() + " IS NOT NULL";
                    else
                        sCondition = " " + sTempTableName + "." + dr["FIELD_NAME"].ToString() + " IS NOT NULL";


                }
                // Safe because the early return at zero rows ensures at least one field and
                // trailing comma were appended.
                int x = sColumnName.Length;
                sColumnName = sColumnName.Remove(x - 1, 1);


                int Max_Table_ID = 0;

                //Used For Finding How MANY Custom Object tables are available

                Max_Table_ID = Convert.ToInt32(odsCharDetails.Tables[1].Rows[0]["MAX_TABLE_ID"].ToString());

                for (int i1 = 1; i1 <= Max_Table_ID; i1++)
                {
                    if (!almtableNames.Contains("CUSTOM_OBJECT_CHAR_DETAILS")) almtableNames.Add("CUSTOM_OBJECT_CHAR_DETAILS");
                }

                // The base tables for 500 and 501 here are ORDER_TYPE and ORDER_SYSTEM, unlike
                // GetCustomCharValues; ObjType values outside 0, 1, 5, 500 and 501 leave sQuery
                // empty.
                if (ObjType == 0)
                {
                    sQuery = "*,SELECT " + sColumnName + " FROM DOC_INFO LEFT OUTER JOIN ";
                }

                else if (ObjType == 1)
                {
                    sQuery = "*,SELECT " + sColumnName + " FROM WBS_DETAILS LEFT OUTER JOIN ";
                }

                else if (ObjType == 5)
                {
                    sQuery = "*,SELECT " + sColumnName + " FROM ORDER_MASTER LEFT OUTER JOIN ";
                }

                else if (ObjType == 500)
                {
                    sQuery = "*,SELECT " + sColumnName + " FROM ORDER_TYPE LEFT OUTER JOIN ";
                }

                else if (ObjType == 501)
                {
                    sQuery = "*,SELECT " + sColumnName + " FROM ORDER_SYSTEM LEFT OUTER JOIN ";

                }

                for (int i1 = 0; i1 < almtableNames.Count; i1++)
                {
                    if (i1 == 0)
                    {
                        if (ObjType == 0)
                        {
                            sQuery = sQuery + almtableNames[i1] + " ON  DOC_INFO.IDOC_ID = " + almtableNames[i1] + ".OBJECT_ID";
                        }
                        else if (ObjType == 1)
                        {
                            sQuery = sQuery + almtableNames[i1] + " ON  WBS_DETAILS.TASK_ID = " + almtableNames[i1] + ".OBJECT_ID";
                        }
                        else if (ObjType == 5)
                        {
                            sQuery = sQuery + almtableNames[i1] + " ON  ORDER_MASTER.ORDER_ID = " + almtableNames[i1] + ".OBJECT_ID";
                        }
                        else if (ObjType == 500)
                        {
                            sQuery = sQuery + almtableNames[i1] + " ON  ORDER_TYPE.ORD_ITEM_ID = " + almtableNames[i1] + ".OBJECT_ID";
                        }
                        else if (ObjType == 501)
                        {
                            sQuery = sQuery + almtableNames[i1] + " ON  ORDER_SYSTEM.ORD_SYS_ID = " + almtableNames[i1] + ".OBJECT_ID";
                            // For ObjType 501 a second join fragment is kept in sTableName,
                            // pointing the same detail table at PART_MASTER.PART_ID, for the
                            // PART_MASTER half of the UNION built below.
                            sTableName = sTableName + almtableNames[i1] + " ON PART_MASTER.PART_ID = " + almtableNames[i1] + ".OBJECT_ID ";
                        }


                    }
                    else
                    {
                        sQuery = sQuery + " LEFT OUTER JOIN " + almtableNames[i1] + " ON " + almtableNames[i1 - 1] + ".OBJECT_ID = " + almtableNames[i1] + ".OBJECT_ID";
                    }
                }

                // The WHERE clause scans every object of the type rather than one object: 0 and 1
                // take all records whose GENO_KEY equals iObjectTypeId, 5 matches on the object
                // column alone, 500 takes the order items of order type iObjectTypeId with object
                // value 11, and 501 combines order systems and parts of the part group
                // iObjectTypeId with object values 10 and 2.
                if (ObjType == 0)
                {
                    sFieldNames1[0] = sQuery + " WHERE IDOC_ID IN (SELECT IDOC_ID FROM DOC_INFO WHERE GENO_KEY=" + iObjectTypeId + ") AND OBJECT_TYPE=" + ObjType + "";
                }

                else if (ObjType == 1)
                {
                    sFieldNames1[0] = sQuery + " WHERE TASK_ID IN (SELECT TASK_ID FROM WBS_DETAILS WHERE GENO_KEY=" + iObjectTypeId + ") AND OBJECT=" + ObjType + "";
                }

                else if (ObjType == 5)
                {
                    sFieldNames1[0] = sQuery + " WHERE OBJECT=" + ObjType + "";
                }

                else if (ObjType == 500)
                {
                    sFieldNames1[0] = sQuery + " WHERE ORD_ITEM_ID IN (SELECT ORD_ITEM_ID FROM ORDER_TYPE WHERE ORDER_TYPE_ID="+iObjectTypeId+") AND OBJECT=" + 11 + "";
                }

                else if (ObjType == 501)
                {
                    sFieldNames1[0] = sQuery + " WHERE ORD_SYS_ID IN (SELECT ORD_SYS_ID FROM ORDER_SYSTEM WHERE SYSTEM_CODE=" +
                        "(SELECT GROUP_CODE FROM PART_GROUP_MSTR WHERE GROUP_ID="+ iObjectTypeId +")) AND OBJECT="+ 10 +" AND (" + sCondition + ")" +
                        " UNION SELECT " + sColumnName + " FROM PART_MASTER LEFT OUTER JOIN  " + sTableName +
                        " WHERE PART_ID IN (SELECT PART_ID FROM PART_MASTER WHERE GROUP_CODE=(SELECT GROUP_CODE FROM PART_GROUP_MSTR WHERE GROUP_ID=" + iObjectTypeId + "))" +
                        " AND OBJECT=" + 2 + "";

                }

                // The condition is appended after the whole WHERE. For 501 it binds to the last
                // SELECT of the UNION; the first SELECT got it before the UNION.
                sFieldNames1[0] = sFieldNames1[0] + " AND (" + sCondition + ")";

                // GetData's result code is ignored; only the returned DataSet decides between -1,
                // 1 and 0.
                i = oTools.GetData(oTools.Native, sFieldNames1, ref odsGetData, ref rsErr);

                if (odsGetData == null || odsGetData.Tables.Count == 0)
                {
                    return -1;
                }

                // Any row means some object still holds a value in one of the class's fields, so
                // the class must not be delinked.
                if (odsGetData.Tables[0].Rows.Count > 0)
                {
                    return 1;
                }

                return 0;
            }
            catch (Exception ex)
            {
                // The exception message is handed back through rsErr together with -1.
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Builds a comma separated list of integer ids, or returns null if an entry is not an integer
        /// </summary>
        private static string BuildIdList(string sIds)
        {
            // A null input gives an empty string, which CheckClassCanbeDelinked treats as no
            // classes to check.
            if (sIds == null) return string.Empty;
            List<string> ids = new List<string>();
            foreach (string sPart in sIds.Split(','))
            {
                string sTrimmed = sPart.Trim();
                // Blank entries such as those in "," or "1,,2" are skipped, so input holding only
                // commas and spaces also yields an empty string.
                if (sTrimmed.Length == 0) continue;
                int iId;
                // NumberStyles.Integer accepts surrounding whitespace and a leading sign under the
                // invariant culture; a single entry outside the int range or not numeric makes the
                // whole result null.
                if (!int.TryParse(sTrimmed, NumberStyles.Integer, CultureInfo.InvariantCulture, out iId)) return null;
                // Each id is re-formatted from the parsed value, so "+07" is written as "7" and
                // only plain digits, with an optional minus sign, reach the SQL text.
                ids.Add(iId.ToString(CultureInfo.InvariantCulture));
            }
            return string.Join(",", ids);
        }

        /// <summary>
        /// Method to validate if chars data is not null for the given classs's charid is mapped with
        /// </summary>
        /// <param name="iObjectTypeId">Document Geno Key</param>
        /// <param name="iClassId">Class Id</param>
        /// <param name="ObjType">Object Type</param>
        /// <param name="bIsConfiguredForMail">Is configured for mail, ref parameter</param>
        /// <returns>Returns 1 : Cannot Delink Class (values held, see bIsLinkedToObjects), 0 : Can be delinked, -1 : Error</returns>
        public int CheckClassCanbeDelinked(int iObjectTypeId, int iClassId, int ObjType, ref string sMailMapFields, ref bool bIsConfiguredForMail, ref bool bIsLinkedToObjects, ref string rsErr)
        {
            // Return code: 1 with bIsLinkedToObjects set when some record holds a value (the callers
            // then keep the class), 0 when none does, or -1 on error. bIsConfiguredForMail is only
            // ever set false in this method.
            int i = -1;
            string[] sFieldNames = new string[4];
            string[] sFieldNames1 = new string[1];
            DataSet odsCharDetails = new DataSet();
            DataSet odsGetData = null;
            string sColumnName = string.Empty;
            string sQuery = string.Empty;
            string sCondition = string.Empty;
            string sTempColumnName = string.Empty;
            string sTempTableName = string.Empty;
            string sTempConditionTableName = string.Empty;
            string sTableName = string.Empty;
            ArrayList almtableNames = new ArrayList();
            int iMaxTableID = 0;
            string sReturnMsg = string.Empty;

            // Both ref flags are reset first, so every return path, including early returns and
            // the catch, leaves them false unless set later in the method.
            bIsConfiguredForMail = false;
            bIsLinkedToObjects = false;
            try
            {
                // Unlike the string overload, the link join is restricted to COT.OBJECT_TYPE =
                // ObjType, so only field names used by this object type enter the select list.
                sFieldNames[0] = "*,SELECT CM.CHAR_ID,CHAR_NAME,COT.FIELD_NAME,TABLE_ID FROM CUSTOM_CLASS_CHAR_MSTR CM " +
                                " INNER JOIN CUSTOM_CHAR_MSTR CHM ON  CM.CHAR_ID=CHM.CHAR_ID INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CHM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = " + ObjType + " WHERE CM.CLASS_ID =" + iClassId + "";
                sFieldNames[1] = "*,SELECT ISNULL(MAX(TABLE_ID),0) as MAX_TABLE_ID FROM CUSTOM_CHAR_MSTR";
                sFieldNames[2] = "*, EXEC SP_VALIDATE_CLASS_GENO_CAN_DELINK " + iClassId + "," + iObjectTypeId + "";
                i = oTools.GetData(oTools.Native, sFieldNames, ref odsCharDetails, ref rsErr);

                // GetData's return is not checked; no characteristic rows for the class and object
                // type means 0, nothing to keep the class linked.
                if (odsCharDetails == null || odsCharDetails.Tables.Count == 0 || odsCharDetails.Tables[0].Rows.Count == 0)
                {
                    return 0;
                }

                sTempTableName = oTools.GetCustomObjectTableName(ObjType, false);

                foreach (DataRow dr in odsCharDetails.Tables[0].Rows)
                {
                    iMaxTableID = Convert.ToInt32(dr["TABLE_ID"].ToString());
                    sColumnName = sColumnName + sTempTableName + "." + dr["FIELD_NAME"].ToString() + ",";
                    // sMailMapFields is appended to, not replaced, so it must be non-null on
                    // entry; starting from "" with fields F1 and F2 it becomes " N'F1', N'F2'",
                    // and any text already present is kept, followed by a comma.
                    if (sMailMapFields.Length > 0)
                        sMailMapFields += ",";
                    sMailMapFields += " N'" + dr["FIELD_NAME"].ToString() + "'";
                    if (sCondition.ToString() != string.Empty)
                        sCondition = sCondition + " OR " + sTempTableName + "." + dr["FIELD_NAME"].ToString() + " IS NOT NULL";
                    else
                        sCondition = " " + sTempTableName + "." + dr["FIELD_NAME"].ToString() + " IS NOT NULL";


                }
                int x = sColumnName.Length;
                sColumnName = sColumnName.Remove(x - 1, 1);


                int Max_Table_ID = 0;

                //Used For Finding How MANY Custom Object tables are available

                Max_Table_ID = Convert.ToInt32(odsCharDetails.Tables[1].Rows[0]["MAX_TABLE_ID"].ToString());

                for (int i1 = 1; i1 <= Max_Table_ID; i1++)
                {
                    // This overload lists the object table from GetCustomObjectTableName, where
                    // the others list CUSTOM_OBJECT_CHAR_DETAILS, once.
                    if (!almtableNames.Contains(sTempTableName)) almtableNames.Add(sTempTableName);
                }

                // This overload adds base tables for ObjType 69 (SNAG_HDR), 70 (ISSUE_HDR) and
                // both 78 and 79 (NCR_HDR); other unmapped values leave sQuery empty.
                if (ObjType == 0)
                {
                    sQuery = "*,SELECT " + sColumnName + " FROM DOC_INFO LEFT OUTER JOIN ";
                }

                else if (ObjType == 1)
                {
                    sQuery = "*,SELECT " + sColumnName + " FROM WBS_DETAILS LEFT OUTER JOIN ";
                }

                else if (ObjType == 5)
                {
                    sQuery = "*,SELECT " + sColumnName + " FROM ORDER_MASTER LEFT OUTER JOIN ";
                }

                else if (ObjType == 500)
                {
                    sQuery = "*,SELECT " + sColumnName + " FROM ORDER_TYPE LEFT OUTER JOIN ";
                }

                else if (ObjType == 501)
                {
                    sQuery = "*,SELECT " + sColumnName + " FROM ORDER_SYSTEM LEFT OUTER JOIN ";
                }
                else if (ObjType == 69)
                {
                    sQuery = "*,SELECT " + sColumnName + " FROM SNAG_HDR LEFT OUTER JOIN ";
                }
                else if (ObjType == 70)
                {
                    sQuery = "*,SELECT " + sColumnName + " FROM ISSUE_HDR LEFT OUTER JOIN ";
                }
                else if (ObjType == 79 || ObjType == 78)
                {
                    sQuery = "*,SELECT " + sColumnName + " FROM NCR_HDR LEFT OUTER JOIN ";
                }

                for (int i1 = 0; i1 < almtableNames.Count; i1++)
                {
                    if (i1 == 0)
                    {
                        if (ObjType == 0)
                        {
                            sQuery = sQuery + almtableNames[i1] + " ON  DOC_INFO.IDOC_ID = " + almtableNames[i1] + ".OBJECT_ID";
                        }
                        else if (ObjType == 1)
                        {
                            sQuery = sQuery + almtableNames[i1] + " ON  WBS_DETAILS.TASK_ID = " + almtableNames[i1] + ".OBJECT_ID";
                        }
                        else if (ObjType == 5)
                        {
                            sQuery = sQuery + almtableNames[i1] + " ON  ORDER_MASTER.ORDER_ID = " + almtableNames[i1] + ".OBJECT_ID";
                        }
                        else if (ObjType == 500)
                        {
                            sQuery = sQuery + almtableNames[i1] + " ON  ORDER_TYPE.ORD_ITEM_ID = " + almtableNames[i1] + ".OBJECT_ID";
                        }
                        else if (ObjType == 501)
                        {
                            sQuery = sQuery + almtableNames[i1] + " ON  ORDER_SYSTEM.ORD_SYS_ID = " + almtableNames[i1] + ".OBJECT_ID";
                            sTableName = sTableName + almtableNames[i1] + " ON PART_MASTER.PART_ID = " + almtableNames[i1] + ".OBJECT_ID ";
                        }
                        if (ObjType == 69)
                        {
                            sQuery = sQuery + almtableNames[i1] + " ON  SNAG_HDR.SNAG_ID = " + almtableNames[i1] + ".OBJECT_ID";
                        }
                        if (ObjType == 70)
                        {
                            sQuery = sQuery + almtableNames[i1] + " ON  ISSUE_HDR.ISSUE_ID = " + almtableNames[i1] + ".OBJECT_ID";
                        }


                        if (ObjType == 78)
                        {
                            // Types 78 and 79 share NCR_HDR and are told apart by NCR_TYPE_ID 1 or
                            // 2 in the join condition.
                            sQuery = sQuery + almtableNames[i1] + " ON  NCR_HDR.NCR_ID = " + almtableNames[i1] + ".OBJECT_ID " +
                                "AND NCR_HDR.NCR_TYPE_ID = 1 ";
                        }
                        if (ObjType == 79)
                        {
                            sQuery = sQuery + almtableNames[i1] + " ON  NCR_HDR.NCR_ID = " + almtableNames[i1] + ".OBJECT_ID " +
                                "AND NCR_HDR.NCR_TYPE_ID = 2 ";
                        }
                    }
                    else
                    {
                        sQuery = sQuery + " LEFT OUTER JOIN " + almtableNames[i1] + " ON " + almtableNames[i1 - 1] + ".OBJECT_ID = " + almtableNames[i1] + ".OBJECT_ID";
                    }
                }

                // For 0 and 1 the scan covers all records with GENO_KEY iObjectTypeId; for 5, 69,
                // 70, 78 and 79 it covers every row whose OBJECT_TYPE matches, regardless of
                // iObjectTypeId; 500 and 501 use the object column with fixed values as in the
                // string overload.
                if (ObjType == 0)
                {
                    sFieldNames1[0] = sQuery + " WHERE IDOC_ID IN (SELECT IDOC_ID FROM DOC_INFO WHERE GENO_KEY=" + iObjectTypeId + ")";
                }

                else if (ObjType == 1)
                {
                    sFieldNames1[0] = sQuery + " WHERE TASK_ID IN (SELECT TASK_ID FROM WBS_DETAILS WHERE GENO_KEY=" + iObjectTypeId + ")";
                }

                else if (ObjType == 5)
                {
                    sFieldNames1[0] = sQuery + " WHERE OBJECT_TYPE=" + ObjType + "";
                }
                else if (ObjType == 70)
                {
                    sFieldNames1[0] = sQuery + " WHERE OBJECT_TYPE=" + ObjType + "";
                }
                else if (ObjType == 69)
                {
                    sFieldNames1[0] = sQuery + " WHERE OBJECT_TYPE=" + ObjType + "";
                }
                else if (ObjType == 79)
                {
                    sFieldNames1[0] = sQuery + " WHERE OBJECT_TYPE=" + ObjType + "";
                }
                else if (ObjType == 78)
                {
                    sFieldNames1[0] = sQuery + " WHERE OBJECT_TYPE=" + ObjType + "";
                }

                else if (ObjType == 500)
                {
                    sFieldNames1[0] = sQuery + " WHERE ORD_ITEM_ID IN (SELECT ORD_ITEM_ID FROM ORDER_TYPE WHERE ORDER_TYPE_ID=" + iObjectTypeId + ") AND OBJECT=" + 11 + "";
                }

                else if (ObjType == 501)
                {
                    sFieldNames1[0] = sQuery + " WHERE ORD_SYS_ID IN (SELECT ORD_SYS_ID FROM ORDER_SYSTEM WHERE SYSTEM_CODE=" +
                        "(SELECT GROUP_CODE FROM PART_GROUP_MSTR WHERE GROUP_ID=" + iObjectTypeId + ")) AND OBJECT=" + 10 + "" +
                        " UNION SELECT " + sColumnName + " FROM PART_MASTER LEFT OUTER JOIN  " + sTableName +
                        " WHERE PART_ID IN (SELECT PART_ID FROM PART_MASTER WHERE GROUP_CODE=(SELECT GROUP_CODE FROM PART_GROUP_MSTR WHERE GROUP_ID=" + iObjectTypeId + "))" +
                        " AND OBJECT=" + 2 + "";
                }

                // When ObjType matched no WHERE branch the query is skipped, odsGetData stays null
                // and the method falls through to return 0.
                if (sFieldNames1[0] != null && sFieldNames1[0].ToString().Length > 0)
                {
                    sFieldNames1[0] = sFieldNames1[0] + " AND (" + sCondition + ")";

                    i = oTools.GetData(oTools.Native, sFieldNames1, ref odsGetData, ref rsErr);

                    if (odsGetData == null || odsGetData.Tables.Count == 0)
                    {
                        return -1;
                    }
                }
                if (odsGetData != null && odsGetData.Tables.Count > 0 && odsGetData.Tables[0].Rows.Count > 0)
                {
                    // string.Join renders DBNull as an empty string, so a row whose fields are all
                    // NULL or empty joins to "" and is skipped; values (NULL, 'A') join to "A" and
                    // mark the class as linked.
                    foreach (DataRow dr in odsGetData.Tables[0].Rows)
                    {
                        // Any filled field (one per characteristic) marks the class as linked.
                        if (string.Join("", dr.ItemArray) != string.Empty)
                        {
                            bIsLinkedToObjects = true;
                            return 1;
                        }
                    }
                }

                if (bIsConfiguredForMail)
                {
                    return 1;
                }
                return 0;
            }
            catch (Exception ex)
            {
                // Exceptions, such as a null sMailMapFields or a failing conversion of TABLE_ID,
                // are reported through rsErr with -1.
                rsErr = ex.Message;
                return -1;
            }
        }
        #endregion
    }
}
