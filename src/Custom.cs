/*
 * Resolves list-of-value (LOV) entries and custom characteristic sets for objects. Each method
 * builds a batch of query strings, passes it to oTools.GetData, and then works on the returned
 * DataSet in memory. GetLovDtls checks a character and class in one four-query batch and copies
 * the matching LOV rows into a table the caller keeps across calls. LoadCustomCharValues picks one
 * source for characteristic rows, reduces them to one row per CHAR_ID with SelectDistinct, and
 * applies mandatory checks. Those checks read the public flags and WorkflowData, which the caller
 * sets before the call. Results are mostly -1 for error, 0 for nothing found and 1 for success;
 * LoadCustomCharValues can also return 2.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Nucleus_GateWay;
using Shared;

namespace CustomProperties
{
    public partial class Custom
    {
        #region Variables

        /// <summary>
        /// When false, LoadCustomCharValues returns the characteristic set with 1 right after the
        /// mandatory check. It skips the bSave test, the LOV text lookup and the SERIAL_NO column.
        /// </summary>
        public bool OpenShowDialogue { get { return bIsShowDialogue; } set { bIsShowDialogue = value; } }

        private bool bIsShowDialogue = true;

        /// <summary>
        /// Read only together with the blDataEntered argument of LoadCustomCharValues; both must be
        /// true before WorkflowData can add mandatory characteristics.
        /// </summary>
        public bool IsForWorkflow { get { return bIsForWorkflow; } set { bIsForWorkflow = value; } }

        /// <summary>
        /// When true, LoadCustomCharValues reloads the definitions through GET_CUSTOM_CHAR_DETAILS
        /// even for a positive ObjID, instead of reading stored values through cCustomProperties.
        /// </summary>
        public bool HasGenoChanged { get { return bHasGenoChanged; } set { bHasGenoChanged = value; } }

        private bool bIsForWorkflow = false;
        private bool bHasGenoChanged = false;
        #endregion
        /// <summary>
        /// Shared Tools instance from the constructor; every query here goes through its GetData,
        /// Native, CompileSQL and LoginName members.
        /// </summary>
        private Tools oTools;

        public int iUpdated = 0;
        /// <summary>
        /// Inside GetLovDtls a parameter with the same name hides this field, so that method never
        /// reads it.
        /// </summary>
        public int iOrderID = 0;
        /// <summary>
        /// Set by the caller. LoadCustomCharValues reads FIELD_NAME and IS_MANDATORY from its first
        /// table, or from its second table when the first is missing or empty.
        /// </summary>
        public DataSet WorkflowData = null;

        public bool bMandatoryTransCustPropertyUpdated = true;
        /// <summary>
        /// When true, LoadCustomCharValues returns 1 early if every row flagged IS_MANDATORY 1 has
        /// a non-empty CHAR_VALUE.
        /// </summary>
        public bool bSave = false;

        /// <summary>
        /// This is the constructor method which accepts the session details.
        /// </summary>
        /// <param name="roTools"></param>
        public Custom(ref Tools roTools)
        {
            // The Tools object is shared by reference, so changes the caller later makes to that
            // object are seen by this class.
            oTools = roTools; //Sets the value to module level variable.
        }

        /// <summary>
        /// Builds a table holding only the named columns, with one row per distinct value
        /// combination. It sorts the source rows by those fields and keeps the last added values; a
        /// row is added only when it differs from the previous one. After sorting, equal
        /// combinations are adjacent, so they collapse. Example: CHAR_ID values 7, 3, 7 sort to 3,
        /// 7, 7 and give rows 3 and 7.
        /// </summary>
        private static DataTable SelectDistinct(DataTable SourceTable, params string[] FieldNames)
        {
            // An empty array is rejected here too, not only a null one.
            if (FieldNames == null || FieldNames.Length == 0)
                throw new ArgumentNullException("FieldNames");

            // lastValues starts as all nulls, which fieldValuesAreEqual counts as unequal, so the
            // first sorted row is always added.
            object[] lastValues = new object[FieldNames.Length];
            // A null field name adds no column. Each column copies its type from the source, so
            // the source must contain every named column.
            DataTable newTable = new DataTable();

            foreach (string fieldName in FieldNames)
                if (fieldName != null) newTable.Columns.Add(fieldName, SourceTable.Columns[fieldName].DataType);

            // An empty filter keeps all rows; the sort is what makes comparing with the single
            // previous row enough. Unsorted, the 7 in 7, 3, 7 would be added twice.
            DataRow[] orderedRows = SourceTable.Select("", string.Join(", ", FieldNames));

            foreach (DataRow sourceRow in orderedRows)
            {
                if (!fieldValuesAreEqual(lastValues, sourceRow, FieldNames))
                {
                    newTable.Rows.Add(createRowClone(sourceRow, newTable.NewRow(), FieldNames));
                    setLastValues(lastValues, sourceRow, FieldNames);
                }
            }
            return newTable;
        }

        /// <summary>
        /// Returns true only when every field equals the stored value under object.Equals, and it
        /// stops at the first difference. A null stored value is a difference. Two DBNull values
        /// compare equal because both are the single DBNull.Value instance.
        /// </summary>
        private static bool fieldValuesAreEqual(object[] lastValues, DataRow currentRow, string[] fieldNames)
        {
            bool areEqual = true;
            for (int i = 0; i < fieldNames.Length; i++)
                if (lastValues[i] == null || !lastValues[i].Equals(currentRow[fieldNames[i]]))
                {
                    areEqual = false;
                    break;
                }
            return areEqual;
        }

        /// <summary>
        /// Copies only the named fields into newRow, which must come from a table holding those
        /// columns; the caller adds the row.
        /// </summary>
        private static DataRow createRowClone(DataRow sourceRow, DataRow newRow, string[] fieldNames)
        {
            foreach (string field in fieldNames)
                newRow[field] = sourceRow[field];
            return newRow;
        }

        /// <summary>
        /// Records the row just added, so the next sorted row is compared against it.
        /// </summary>
        private static void setLastValues(object[] lastValues, DataRow sourceRow, string[] fieldNames)
        {
            for (int i = 0; i < fieldNames.Length; i++)
                lastValues[i] = sourceRow[fieldNames[i]];
        }

        /// <summary>
        /// This method will retrieve the LOV values for a character of a class.
        /// </summary>
        /// <param name="iObjectID"></param>
        /// <param name="sOBJ_Field_Name"></param>
        /// <param name="iCharId"></param>
        /// <param name="iClassId"></param>
        /// <param name="iConvertOption"></param>
        /// <param name="ePattern"></param>
        /// <param name="iOrderID"></param>
        /// <param name="sLovs"></param>
        /// <param name="oDtLOVDtls"></param>
        /// <param name="sErr"></param>
        /// <returns></returns>
        public int GetLovDtls(int iObjectID, string sOBJ_Field_Name, int iCharId, int iClassId, int iConvertOption, Shared.NucleusEnumerators.Utilities.CustomLOVDisplayStyle ePattern, int iOrderID, string sLovs, ref DataTable oDtLOVDtls, ref string sErr)
        {
            //Variable declarations;
            string[] saQry = new string[4]; ;
            // GetLovDtls fills the caller's table with LOV rows for one character and class. It
            // validates the input, removes rows left by earlier calls for the same keys and adds
            // any missing default columns. It then sends four queries in one batch, checks that
            // the character, class and link exist, and imports one LOV row per comma-separated
            // entry of sLovs. It returns 1 on success, 0 when fewer than four tables come back, -1
            // on a failed check or exception, and otherwise the GetData result unchanged.
            DataSet odsData = new DataSet();

            string sOrderBy = string.Empty;
            string sPattern = string.Empty;

            string[] sArLov = null;
            string sCondition = string.Empty;
            DataRow[] odrArrTemp = null;

            try
            {
                #region Validities

                // Both ids must be positive and sLovs must hold non-blank text. A null sLovs
                // throws here, and the catch turns that into -1.
                if (!(iCharId > 0 && iClassId > 0) || sLovs.Trim().Length == 0)
                {
                    sErr = "Mandatory details are not provided.";
                    return -1;
                }

                // 0 matches entries against DISPLAY_VALUE and 1 against LOV_ID; any other value is
                // rejected.
                if (iConvertOption < 0 || iConvertOption > 1)
                {
                    sErr = "Provided data is not valid.";
                    return -1;
                }

                // A null table is replaced by a new one, which the caller gets back through ref.
                // Only a table that already has columns must contain sOBJ_Field_Name; a table with
                // no columns gets it added below.
                if (oDtLOVDtls == null)
                    oDtLOVDtls = new DataTable();
                else if (oDtLOVDtls.Columns.Count > 0)
                {
                    if (iObjectID > 0)
                    {
                        if (!oDtLOVDtls.Columns.Contains(sOBJ_Field_Name))
                        {
                            sErr = "Object field name does not existing in the datatable.";
                            return -1;
                        }
                    }
                }

                // Selects rows loaded earlier for this character and class (and object, when
                // given), so repeated calls replace them instead of appending. Example: char 5,
                // class 2, object 9 in field OBJ_ID gives "CHAR_ID=5 AND CLASS_ID = 2 AND OBJ_ID =
                // 9".
                sCondition = string.Format(" CHAR_ID={0} AND CLASS_ID = {1} ", iCharId, iClassId);
                string sObjID = string.Empty;
                if (iObjectID > 0)
                {
                    // Puts the object id into the select list as a constant column, so each
                    // imported row carries the object key. Example: "9 AS OBJ_ID,"; the trailing
                    // comma joins it to CLM.LOV_ID in the query.
                    sObjID = iObjectID.ToString() + " AS " + sOBJ_Field_Name + ",";
                    sCondition += string.Format(" AND {0} = {1} ", sOBJ_Field_Name, iObjectID);
                    if (!oDtLOVDtls.Columns.Contains(sOBJ_Field_Name))
                        oDtLOVDtls.Columns.Add(sOBJ_Field_Name, typeof(int));
                }

                //Delete the previous rows if they exists.
                if (oDtLOVDtls.Rows.Count > 0)
                {
                    // Matching rows are collected first and removed afterwards, so the table is
                    // not changed while it is searched. AcceptChanges then commits the removals.
                    odrArrTemp = oDtLOVDtls.Select(sCondition);
                    if (odrArrTemp.Length > 0)
                    {
                        for (int j = odrArrTemp.Length - 1; j >= 0; j--)
                        {
                            oDtLOVDtls.Rows.Remove(odrArrTemp[j]);
                        }
                        oDtLOVDtls.AcceptChanges();
                    }
                }

                // Add the default columns if they does not exists.
                if (!oDtLOVDtls.Columns.Contains("LOV_ID")) oDtLOVDtls.Columns.Add("LOV_ID", typeof(int));
                // Columns are added only when missing, so a table holding rows from earlier calls
                // keeps its schema. The query returns columns with these names, so ImportRow can
                // fill them.
                if (!oDtLOVDtls.Columns.Contains("CHAR_ID")) oDtLOVDtls.Columns.Add("CHAR_ID", typeof(int));
                if (!oDtLOVDtls.Columns.Contains("CLASS_ID")) oDtLOVDtls.Columns.Add("CLASS_ID", typeof(int));
                if (!oDtLOVDtls.Columns.Contains("LOV_VALUE")) oDtLOVDtls.Columns.Add("LOV_VALUE", typeof(string));
                if (!oDtLOVDtls.Columns.Contains("LOV_DESCRIPTION")) oDtLOVDtls.Columns.Add("LOV_DESCRIPTION", typeof(string));
                if (!oDtLOVDtls.Columns.Contains("DISPLAY_VALUE")) oDtLOVDtls.Columns.Add("DISPLAY_VALUE", typeof(string));
                if (!oDtLOVDtls.Columns.Contains("ORDER_ID")) oDtLOVDtls.Columns.Add("ORDER_ID", typeof(int));

                #endregion Validities

                //Splitting the LOV values.
                sArLov = sLovs.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);


                //Setting the display pattern.
                if (ePattern == Shared.NucleusEnumerators.Utilities.CustomLOVDisplayStyle.LOV_VALUE)
                    sPattern = "CLM.LOV_VALUE";
                else if (ePattern == Shared.NucleusEnumerators.Utilities.CustomLOVDisplayStyle.LOV_DESCRIPTION)
                    sPattern = "CLM.LOV_DESCRIPTION";
                else if (ePattern == Shared.NucleusEnumerators.Utilities.CustomLOVDisplayStyle.LOV_VALUE_DESCRIPTION)
                    sPattern = " CLM.LOV_VALUE+'('+ CLM.LOV_DESCRIPTION + ')'";
                else if (ePattern == Shared.NucleusEnumerators.Utilities.CustomLOVDisplayStyle.LOV_DESCRIPTION_VALUE)
                    sPattern = " CLM.LOV_DESCRIPTION+'('+ CLM.LOV_VALUE + ')'";

                //Formulating the query.
                if (iOrderID > 0)
                {
                    // sPattern, set just above from ePattern, is the SQL for DISPLAY_VALUE. Value
                    // A with description Red displays as "A(Red)" or "Red(A)" in the combined
                    // styles. With an order id, the left join brings in that order's ORDER_ID and
                    // falls back to 0 when the LOV has no project link.
                    saQry[0] = string.Format("*, select {4} CLM.LOV_ID,CLM.CHAR_ID,CLM.CLASS_ID,CLM.LOV_VALUE,CLM.LOV_DESCRIPTION,{0} AS DISPLAY_VALUE,ISNULL(CPL.ORDER_ID,0) AS ORDER_ID  from CUSTOM_LOV_MSTR CLM\r\n                                            LEFT JOIN CUSTOM_PROJECT_LOV CPL ON CPL.LOV_ID=CLM.LOV_ID AND CPL.ORDER_ID={3}\r\n                                           WHERE CHAR_ID={1} AND CLASS_ID={2}", sPattern, iCharId, iClassId, iOrderID, sObjID);
                }
                else
                {
                    // With no order id, every row gets ORDER_ID 0, so the order filter below never
                    // applies.
                    saQry[0] = string.Format("*, select  {3} CLM.LOV_ID,CLM.CHAR_ID,CLM.CLASS_ID,CLM.LOV_VALUE,CLM.LOV_DESCRIPTION,{0} AS DISPLAY_VALUE,0 AS ORDER_ID from CUSTOM_LOV_MSTR CLM\r\n                                          WHERE CHAR_ID={1} AND CLASS_ID={2}", sPattern, iCharId, iClassId, sObjID);
                }
                // The query order sets the table order: Tables[0] holds the LOVs, [1] the
                // class-character link, [2] the character name and [3] the class name.
                saQry[1] = string.Format("*, select * FROM CUSTOM_CLASS_CHAR_MSTR  \r\n                                         WHERE CHAR_ID={0} AND CLASS_ID={1}", iCharId, iClassId);
                saQry[2] = string.Format("*, select CHAR_NAME FROM CUSTOM_CHAR_MSTR  \r\n                                         WHERE CHAR_ID={0}", iCharId);
                saQry[3] = string.Format("*, select CLASS_NAME FROM CUSTOM_CLASS_MSTR  \r\n                                         WHERE  CLASS_ID={0}", iClassId);

                int iRes = -1;
                #region Get data
                iRes = oTools.GetData(oTools.Native, saQry, ref odsData, ref sErr);
                #endregion Get data

                //If result is valid.
                if (iRes == 1)
                {
                    if (odsData != null && odsData.Tables.Count > 3)
                    {
                        // Character and class are checked before the link, because the link
                        // message reads row 0 of tables 2 and 3.
                        if (odsData.Tables[2].Rows.Count == 0)
                        {
                            sErr = "Character does not exists.";
                            return -1;
                        }

                        if (odsData.Tables[3].Rows.Count == 0)
                        {
                            sErr = "Class does not exists.";
                            return -1;
                        }

                        if (odsData.Tables[1].Rows.Count == 0)
                        {
                            sErr = "Character(" + odsData.Tables[2].Rows[0]["CHAR_NAME"].ToString() + ") is not linked into the class(" + odsData.Tables[3].Rows[0]["CLASS_NAME"].ToString() + ")";
                            return -1;
                        }

                        if (odsData.Tables[0].Rows.Count == 0)
                        {
                            sErr = "LOV is not assigned.";
                            return -1;
                        }

                        sCondition = string.Empty;
                        // The order filter is used only if some LOV row carries that order.
                        // Otherwise every LOV of the character and class is eligible, so an order
                        // with no project entries gets the full list.
                        if (iOrderID > 0)
                        {
                            if (odsData.Tables[0].Select("ORDER_ID=" + iOrderID).Length > 0)
                            {
                                sCondition = " AND ORDER_ID=" + iOrderID + " ";
                            }
                        }
                        // sErr is cleared so it collects only the entries that found no match;
                        // these misses leave the return value at 1.
                        sErr = string.Empty;
                        // sArLov came from splitting on commas with empty pieces dropped, so
                        // "a,,b" gives two entries; entries are not trimmed, so " b" keeps its
                        // space.
                        for (int j = 0; j < sArLov.Length; j++)
                        {
                            // An exception for one entry is swallowed, so the rest still run; that
                            // entry gets no row and no message.
                            try
                            {
                                // For option 0 only the first row with the same display text is
                                // imported, even if several match.
                                if (iConvertOption == 0)
                                {
                                    odrArrTemp = odsData.Tables[0].Select("DISPLAY_VALUE='" + oTools.CompileSQL(sArLov[j]) + "'" + sCondition);
                                    if (odrArrTemp.Length > 0)
                                    {
                                        oDtLOVDtls.ImportRow(odrArrTemp[0]);
                                    }
                                    else
                                    {
                                        sErr = sErr + "No matching entry is found for the Value(" + sArLov[j] + ").\r\n";
                                    }
                                }
                                else
                                {
                                    // For option 1 a single match is imported. Several matches
                                    // import nothing and add no message; only zero matches adds
                                    // one.
                                    odrArrTemp = odsData.Tables[0].Select("LOV_ID in ('" + oTools.CompileSQL(sArLov[j]) + "')" + sCondition);
                                    if (odrArrTemp.Length == 1)
                                        oDtLOVDtls.ImportRow(odrArrTemp[0]);
                                    else if (odrArrTemp.Length == 0)
                                    {
                                        sErr = sErr + "No matching entry is found for the Value(" + sArLov[j] + ").\r\n";
                                    }

                                }

                            }
                            catch (Exception)
                            {
                            }
                        }
                        // Marks the imported rows as unchanged.
                        oDtLOVDtls.AcceptChanges();
                        iRes = 1;
                    }
                    else
                    {
                        sErr = "No records rerieved.";
                        return 0;
                    }
                }

                return iRes;
            }
            catch (Exception ex)
            {
                try
                {
                    // A failure while logging is swallowed, so the method still returns -1.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "GetLovValue", "Custom.cs", "CustomProperties");
                }
                catch
                {
                }
                return -1;
            }
        }
        /// <summary>
        /// Reports whether any value in the comma-separated sLov exists as an LOV_VALUE for the
        /// character and class. It returns 1 for at least one match, 0 when there is none, -1 on an
        /// exception, and otherwise the GetData result.
        /// </summary>
        public int GetLovValue(int iCharId, int iClassId, string sLov)
        {
            //Variable declarations;
            string[] saQry = new string[1];
            DataSet odsData = new DataSet();

            int IRes = 0;

            string sErr = string.Empty;
            string sLov_id = string.Empty;
            int iLOV_count = 0;
            try
            {
                sLov_id = oTools.CompileSQL(sLov);
                // Turning each comma into "','" inside the quoted literal builds an IN list: "A,B"
                // becomes "A','B" and the query then holds IN( N'A','B').
                sLov_id = sLov_id.Replace(",", "','");
                string[] saArrLov = sLov_id.Split(new char[] { ',' });



                saQry[0] = "*,SELECT  LOV_VALUE FROM CUSTOM_LOV_MSTR  WHERE CLASS_ID =" + iClassId + " And CHAR_ID =" + iCharId + "and LOV_VALUE IN( N'" + sLov_id + "')";

                #region Get data
                IRes = oTools.GetData(oTools.Native, saQry, ref odsData, ref sErr);
                #endregion Get data

                //If result is valid.
                if (IRes == 1)
                {
                    // A single matching row gives 1, even when other listed values have no match.
                    if (
                            odsData == null ||
                            odsData.Tables.Count == 0 ||
                            odsData.Tables[0].Rows.Count == 0
                       )
                    {
                        IRes = 0;
                    }
                    else if (
                                odsData != null &&
                                odsData.Tables.Count != 0 &&
                                odsData.Tables[0].Rows.Count != 0
                            )
                    {
                        if (saArrLov != null)
                            iLOV_count = saArrLov.Length;
                    }
                }


                return IRes;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "GetLovValue", "Custom.cs", "CustomProperties");
                }
                catch
                {
                }
                return -1;
            }
        }

        /// <summary>
        /// This method will retrieve the characters without Character Values for a given Genovariant objects.
        /// </summary>
        /// <param name="iGenoKey"></param>
        /// <param name="ObjType"></param>
        /// <param name="oDsCustomChar"></param>
        /// <param name="rsErr"></param>
        /// <returns></returns>
        public int GetCustomChar(int iGenoKey, int ObjType, ref DataSet oDsCustomChar, ref string rsErr)
        {
            // GetCustomChar fetches characteristic definitions from GET_CUSTOM_CHAR_DETAILS for
            // the key, object type and login user. It blanks every CHAR_VALUE so the set works as
            // an empty template, and returns 1 or -1.
            int iRetVal = -1;
            string sErr = string.Empty;
            string[] saQry = new string[3];

            try
            {
                saQry[0] = "*, GET_CUSTOM_CHAR_DETAILS " + iGenoKey + "," + ObjType + ", N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                iRetVal = oTools.GetData(oTools.Native, saQry, ref oDsCustomChar, ref sErr);

                // Any GetData result other than -1, including 0, counts as success. The first
                // table must then exist, or the catch returns -1 with the exception message.
                if (iRetVal != -1)
                {
                    foreach (DataRow dr in oDsCustomChar.Tables[0].Rows)
                    {
                        dr["CHAR_VALUE"] = DBNull.Value;
                    }
                    // Committing after the blanking makes the empty values the rows' original
                    // state rather than pending edits.
                    oDsCustomChar.AcceptChanges();
                }
                else
                {
                    rsErr = sErr;
                    return -1;
                }
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// This method will retrieve the characters along with Character Values for a given Genovariant objects.
        /// </summary>
        /// <param name="iObjectTypeId"></param>
        /// <param name="ObjID"></param>
        /// <param name="ObjType"></param>
        /// <param name="iObjRev"></param>
        /// <param name="oDsCharacters"></param>
        /// <param name="isUpdatable"></param>
        /// <param name="MandatoryCheck"></param>
        /// <param name="blDataEntered"></param>
        /// <param name="rsErr"></param>
        /// <returns></returns>
        public int LoadCustomCharValues(int iObjectTypeId, int ObjID, int ObjType, int iObjRev, ref DataSet oDsCharacters, int isUpdatable, int MandatoryCheck, bool blDataEntered, ref string rsErr, bool DisAllowWindowClose_WithoutMandatoryProps = false, bool bTransRelease = false)
        {
            // LoadCustomCharValues takes its rows from one of four sources. If data was entered,
            // it reuses the caller's set when the type matches. Otherwise it runs
            // GET_CUSTOM_CHAR_DETAILS when HasGenoChanged is set or ObjID is not positive, and
            // cCustomProperties for an existing object. It then checks mandatory values, may
            // resolve LOV text and adds SERIAL_NO. It returns 1, 0 when no rows exist, 2 for a
            // TRANS_RELEASE_BUILD with a missing mandatory value, or -1 with rsErr set.
            int iRetVal = -1;
            string[] saQry = new string[4];
            string[] saQry1 = new string[1];
            DataSet odsCharacters = new DataSet();

            int iObjTypeGET_CUSTOM_CHAR_DETAILS = -1;

            try
            {

                // The ids are compared as text, so any numeric column type matches. The reused set
                // is the caller's own object, so filling in defaults changes the caller's rows
                // directly.
                if (blDataEntered && oDsCharacters != null && oDsCharacters.Tables.Count > 0 && oDsCharacters.Tables[0].Rows.Count > 0 && iObjectTypeId.ToString() == oDsCharacters.Tables[0].Rows[0]["OBJ_TYPE_ID"].ToString())
                {
                    odsCharacters = oDsCharacters;
                    foreach (DataRow dr in odsCharacters.Tables[0].Rows)
                    {
                        // Only empty values take the default; values already entered are kept.
                        if (dr["CHAR_VALUE"].ToString() == string.Empty && dr["DEFAULT_VALUE"].ToString() != string.Empty)
                        {
                            dr["CHAR_VALUE"] = dr["DEFAULT_VALUE"];
                        }
                    }
                }
                else
                {
                    if (bHasGenoChanged)
                    {
                        // ARTWORK maps to GENOPROTOFOLIO and ARTWORK_SHOOT to GENOFEATURE; other
                        // types pass unchanged. The ObjID path below uses a different mapping.
                        iObjTypeGET_CUSTOM_CHAR_DETAILS = ObjType;

                        switch ((Shared.NucleusEnumerators.Nucleus_Objects)ObjType)
                        {
                            case NucleusEnumerators.Nucleus_Objects.ARTWORK:

                                iObjTypeGET_CUSTOM_CHAR_DETAILS = (int)NucleusEnumerators.Nucleus_Objects.GENOPROTOFOLIO;

                                break;
                            case NucleusEnumerators.Nucleus_Objects.ARTWORK_SHOOT:

                                iObjTypeGET_CUSTOM_CHAR_DETAILS = (int)NucleusEnumerators.Nucleus_Objects.GENOFEATURE;

                                break;
                            default:

                                break;
                        }

                        #region Retrive CHrs of type 8 or 34                        
                        // The second query returns the highest TABLE_ID, or 0, into Tables[1] of
                        // the set returned.
                        saQry[0] = "*, GET_CUSTOM_CHAR_DETAILS " + iObjectTypeId + "," + iObjTypeGET_CUSTOM_CHAR_DETAILS + ", N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                        saQry[1] = "*,SELECT ISNULL(MAX(TABLE_ID),0) as MAX_TABLE_ID FROM CUSTOM_CHAR_MSTR";

                        int iRes = -1;
                        #region Get data
                        iRes = oTools.GetData(oTools.Native, saQry, ref odsCharacters, ref rsErr);
                        #endregion Get data
                        if (iRes == -1)
                        {
                            iRetVal = -1;
                            // The catch puts this exception's default message into rsErr,
                            // replacing the text GetData wrote there.
                            throw new Exception();
                        }
                        // The procedure can return several rows per CHAR_ID, and this collapses
                        // them. Merging the full rows into the keyed distinct table overwrites
                        // each key with later rows, and MissingSchemaAction.Add brings in the
                        // other columns. Example: rows 4(a), 4(b), 9 leave two rows, with 4
                        // holding b's values.
                        if (!blDataEntered || ObjType == (int)NucleusEnumerators.Nucleus_Objects.TRANS_RELEASE_BUILD)
                        {
                            string[] fields = new string[] { "CHAR_ID" };
                            DataTable dt = SelectDistinct(odsCharacters.Tables[0], fields);
                            dt.PrimaryKey = new DataColumn[] { dt.Columns["CHAR_ID"] };
                            dt.Merge(odsCharacters.Tables[0], false, MissingSchemaAction.Add);
                            odsCharacters.Tables[0].Clear();
                            // The original table is cleared and refilled from the keyed table, so
                            // its schema stays while its rows become unique.
                            odsCharacters.Tables[0].Merge(dt);
                        }
                        //If result is invalid.
                        if (odsCharacters == null || odsCharacters.Tables.Count == 0)
                        {
                            return -1;
                        }


                        //If no record returned.
                        if (odsCharacters.Tables[0].Rows.Count == 0)
                        {
                            // 0 means no characteristics are defined; the caller's dataset is left
                            // unchanged.
                            return 0;
                        }
                        // Adds an empty OBJECT_ID column to the rows from the procedure.
                        odsCharacters.Tables[0].Columns.Add("OBJECT_ID", typeof(System.Int32));

                        // Marks the merged rows as unchanged, so they start with no pending edits.
                        odsCharacters.AcceptChanges();

                        #endregion Retrive CHrs of type 8 or 34


                    }
                    else
                    {
                        // An existing object reads its stored values through cCustomProperties.
                        // The mapping differs here: ARTWORK_PROTOFOLIO maps to GENOPROTOFOLIO and
                        // GENOFEATURE to ARTWORK_SHOOT.
                        if (ObjID > 0)
                        {
                            iObjTypeGET_CUSTOM_CHAR_DETAILS = ObjType;

                            switch ((Shared.NucleusEnumerators.Nucleus_Objects)ObjType)
                            {
                                case NucleusEnumerators.Nucleus_Objects.ARTWORK_PROTOFOLIO:
                                    iObjTypeGET_CUSTOM_CHAR_DETAILS = (int)NucleusEnumerators.Nucleus_Objects.GENOPROTOFOLIO;
                                    break;
                                case NucleusEnumerators.Nucleus_Objects.GENOFEATURE:
                                    iObjTypeGET_CUSTOM_CHAR_DETAILS = (int)NucleusEnumerators.Nucleus_Objects.ARTWORK_SHOOT;
                                    break;
                                default:

                                    break;
                            }

                            #region Retrive chrs GET_CUSTOM_PROPERTIES
                            string sErr = string.Empty;
                            odsCharacters = new DataSet();
                            cCustomProperties oCustomProperties = new cCustomProperties(ref oTools);
                            NucleusEnumerators.ReturnCode_Nucleus eReturnCode = NucleusEnumerators.ReturnCode_Nucleus.iERROR;

                            // A return code other than iERROR or iSUCCESS skips both checks, and
                            // processing goes on with whatever the set holds.
                            eReturnCode = oCustomProperties.GetCustomProperties(iObjTypeGET_CUSTOM_CHAR_DETAILS, ObjID, iObjRev, ref odsCharacters, ref sErr);
                            //Return code:
                            //-1: For Error.
                            // 1: For successful retrieval.
                            if (eReturnCode == NucleusEnumerators.ReturnCode_Nucleus.iERROR)
                            {
                                iRetVal = -1;
                                // The catch copies sErr into rsErr.
                                throw new Exception(sErr);
                            }
                            if (eReturnCode == NucleusEnumerators.ReturnCode_Nucleus.iSUCCESS)
                            {
                                //If result is invalid.
                                if (odsCharacters == null || odsCharacters.Tables.Count == 0)
                                {
                                    return -1;
                                }

                                //If no record returned.
                                if (odsCharacters.Tables[0].Rows.Count == 0)
                                {
                                    return 0;
                                }
                            }
                            #endregion Retrive data
                        }
                        else
                        {
                            // With no object id, this repeats the definition load of the
                            // HasGenoChanged branch, with the same type mapping and CHAR_ID
                            // deduplication.
                            iObjTypeGET_CUSTOM_CHAR_DETAILS = ObjType;

                            switch ((Shared.NucleusEnumerators.Nucleus_Objects)ObjType)
                            {
                                case NucleusEnumerators.Nucleus_Objects.ARTWORK:
                                    iObjTypeGET_CUSTOM_CHAR_DETAILS = (int)NucleusEnumerators.Nucleus_Objects.GENOPROTOFOLIO;
                                    break;
                                case NucleusEnumerators.Nucleus_Objects.ARTWORK_SHOOT:
                                    iObjTypeGET_CUSTOM_CHAR_DETAILS = (int)NucleusEnumerators.Nucleus_Objects.GENOFEATURE;
                                    break;
                                default:

                                    break;
                            }

                            #region Retrive CHrs of type 8 or 34                        
                            saQry[0] = "*, GET_CUSTOM_CHAR_DETAILS " + iObjectTypeId + "," + iObjTypeGET_CUSTOM_CHAR_DETAILS + ", N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                            saQry[1] = "*,SELECT ISNULL(MAX(TABLE_ID),0) as MAX_TABLE_ID FROM CUSTOM_CHAR_MSTR";
                            int iRes = -1;
                            #region Get data
                            iRes = oTools.GetData(oTools.Native, saQry, ref odsCharacters, ref rsErr);
                            #endregion Get data
                            if (iRes == -1)
                            {
                                iRetVal = -1;
                                throw new Exception();
                            }
                            if (!blDataEntered || ObjType == (int)NucleusEnumerators.Nucleus_Objects.TRANS_RELEASE_BUILD)
                            {
                                string[] fields = new string[] { "CHAR_ID" };
                                DataTable dt = SelectDistinct(odsCharacters.Tables[0], fields);
                                dt.PrimaryKey = new DataColumn[] { dt.Columns["CHAR_ID"] };
                                dt.Merge(odsCharacters.Tables[0], false, MissingSchemaAction.Add);
                                odsCharacters.Tables[0].Clear();
                                odsCharacters.Tables[0].Merge(dt);
                            }
                            //If result is invalid.
                            if (odsCharacters == null || odsCharacters.Tables.Count == 0)
                            {
                                return -1;
                            }


                            //If no record returned.
                            if (odsCharacters.Tables[0].Rows.Count == 0)
                            {
                                return 0;
                            }
                            odsCharacters.Tables[0].Columns.Add("OBJECT_ID", typeof(System.Int32));

                            odsCharacters.AcceptChanges();

                            #endregion Retrive CHrs of type 8 or 34
                        }
                    }
                }

                #region if mandatory charachters should be checked
                // Copies the mandatory, viewable, non-obsolete rows through the default view, then
                // clears the filter so the returned table's view is not left filtered. Any such
                // row with a blank value sets iMandatoryCheck to 1.
                if (MandatoryCheck == (int)NucleusEnumerators.Utility.CheckMandatoryCharachter.YES)
                {
                    int iMandatoryCheck = -1;
                    odsCharacters.Tables[0].DefaultView.RowFilter = "IS_MANDATORY=1 AND CAN_VIEW=1 AND IS_OBSOLETE=0";
                    DataTable dtMandSelected = odsCharacters.Tables[0].DefaultView.ToTable();
                    odsCharacters.Tables[0].DefaultView.RowFilter = "";

                    foreach (DataRow dmsr in dtMandSelected.Rows)
                    {
                        if (dmsr["CHAR_VALUE"].ToString().Trim() == "")
                        {
                            iMandatoryCheck = 1;
                        }
                    }

                    string sMandatoryChar = "";

                    sMandatoryChar = "";

                    // Both operands are plain bools, so the non-short-circuit & gives the same
                    // result as &&.
                    if (bIsForWorkflow & blDataEntered)
                    {
                        // The first workflow table is used when it has rows; the second is used
                        // only if the first is missing or empty. Each workflow row with
                        // IS_MANDATORY "1" names a FIELD_NAME. Example: FIELD_NAME COLOR with a
                        // blank COLOR characteristic sets that row's IS_MANDATORY to "1" and
                        // counts as missing.
                        if (WorkflowData != null && WorkflowData.Tables.Count > 0 && WorkflowData.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < WorkflowData.Tables[0].Rows.Count; i++)
                            {

                                if (WorkflowData.Tables[0].Rows[i]["IS_MANDATORY"].ToString() == "1")
                                {
                                    sMandatoryChar = WorkflowData.Tables[0].Rows[i]["FIELD_NAME"].ToString();
                                    // Only the first characteristic with that FIELD_NAME is
                                    // checked.
                                    DataRow[] dr = odsCharacters.Tables[0].Select("FIELD_NAME ='" + sMandatoryChar + "'");
                                    if (dr.Length > 0)
                                    {
                                        if (dr[0]["CHAR_VALUE"].ToString().Trim() == "")
                                        {
                                            dr[0]["IS_MANDATORY"] = "1";
                                            iMandatoryCheck = 1;
                                        }
                                    }
                                }

                            }
                        }
                        else if (WorkflowData != null && WorkflowData.Tables.Count > 1 && WorkflowData.Tables[1].Rows.Count > 0)
                        {
                            for (int i = 0; i < WorkflowData.Tables[1].Rows.Count; i++)
                            {
                                if (WorkflowData.Tables[1].Rows[i]["IS_MANDATORY"].ToString() == "1")
                                {
                                    sMandatoryChar = WorkflowData.Tables[1].Rows[i]["FIELD_NAME"].ToString();
                                    DataRow[] dr = odsCharacters.Tables[0].Select("FIELD_NAME ='" + sMandatoryChar + "'");
                                    if (dr.Length > 0)
                                    {
                                        if (dr[0]["CHAR_VALUE"].ToString().Trim() == "")
                                        {
                                            dr[0]["IS_MANDATORY"] = "1";
                                            iMandatoryCheck = 1;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Commits the IS_MANDATORY flags set from the workflow data.
                    odsCharacters.AcceptChanges();
                    // When nothing is missing, the method returns 1 with the set. A missing value
                    // on TRANS_RELEASE_BUILD returns 2; on any other type, processing goes on to
                    // the dialog and save checks.
                    if (iMandatoryCheck == -1)
                    {
                        oDsCharacters = odsCharacters;
                        return 1;
                    }
                    else if (iMandatoryCheck == 1 && ObjType == (int)NucleusEnumerators.Nucleus_Objects.TRANS_RELEASE_BUILD)
                    {
                        oDsCharacters = odsCharacters;
                        return 2;
                    }
                }
                #endregion
                // Without a dialog the set is returned as 1 even if mandatory values are missing.
                if (!bIsShowDialogue)
                {
                    oDsCharacters = odsCharacters;
                    return 1;
                }
                if (bSave)
                {
                    if (odsCharacters != null
                       && odsCharacters.Tables.Count > 0
                       && odsCharacters.Tables[0].Rows.Count > 0)
                    {
                        // oDsCharacters points at the new set before the test, so if the test
                        // fails the later LOV text step is skipped.
                        oDsCharacters = odsCharacters;
                        bool flag = true;
                        for (int i = 0; i < oDsCharacters.Tables[0].Rows.Count; i++)
                        {
                            // A DBNull in IS_MANDATORY makes this conversion throw, and the catch
                            // returns -1.
                            if (Convert.ToInt16(oDsCharacters.Tables[0].Rows[i]["IS_MANDATORY"]) == 1)
                            {
                                if (oDsCharacters.Tables[0].Rows[i]["CHAR_VALUE"].ToString() == "")
                                {
                                    flag = false;
                                }
                            }
                        }

                        if (flag)
                            return 1;
                    }
                }

                // With no mandatory check the set is handed over as is, with no LOV text lookup.
                if (MandatoryCheck == (int)NucleusEnumerators.Utility.CheckMandatoryCharachter.NO)
                {
                    #region Set DataSet
                    oDsCharacters = odsCharacters;
                    #endregion Set DataSet
                }
                else
                {
                    // Only for these build types does an empty set return 1 here, leaving
                    // oDsCharacters unchanged.
                    switch (ObjType)
                    {
                        case (int)NucleusEnumerators.Nucleus_Objects.GENOVARIANT_BUILD:
                        case (int)NucleusEnumerators.Nucleus_Objects.ARTWORK_BUILD:
                        case (int)NucleusEnumerators.Nucleus_Objects.TRANS_RELEASE_BUILD_LINE:
                            if (odsCharacters == null || odsCharacters.Tables.Count == 0 ||
                                                            odsCharacters.Tables[0].Rows.Count == 0)
                            {
                                return 1;
                            }
                            break;
                    }
                    // LOV text is resolved only when the caller's set is null or empty, so a set
                    // handed in or assigned above keeps its stored values.
                    if (!(oDsCharacters != null && oDsCharacters.Tables.Count > 0 && oDsCharacters.Tables[0].Rows.Count > 0))
                    {
                        #region Set LOV text
                        if (odsCharacters != null && odsCharacters.Tables.Count > 0 && odsCharacters.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in odsCharacters.Tables[0].Rows)
                            {
                                // A CHAR_VALUE containing "..." is replaced by the LOV_DISPLAY
                                // values stored for this object, character and class. They are
                                // joined through FOR XML PATH, and STUFF removes only the first
                                // comma. Example: Red and Blue give ", Red, Blue", then " Red,
                                // Blue" with a leading space; DISTINCT fixes no order.
                                if (dr["CHAR_VALUE"].ToString().Contains("..."))
                                {
                                    string[] saLovQry = new string[1];
                                    DataSet odsData = new DataSet();
                                    string sErr = string.Empty;
                                    saLovQry[0] = "*,select\r\n                                               stuff((\r\n                                                       select distinct\r\n                                                           ', ' + cast(LOV_DISPLAY as varchar(max))           \r\n                                                          FROM CUSTOM_LOV_MSTR CLM INNER JOIN CUSTOM_CHAR_MSTR ON CUSTOM_CHAR_MSTR.CHAR_ID=CLM.CHAR_ID   \r\n                                            INNER JOIN CUSTOM_CLASS_MSTR CCM ON CCM.CLASS_ID=CLM.CLASS_ID\r\n                                            inner join CUSTOM_OBJECT_CHAR_LOV_VALUES COCLV on COCLV.CHAR_ID=CLM.CHAR_ID  and COCLV.LOV_ID = CLM.LOV_ID  \r\n                                            LEFT JOIN CUSTOM_PROJECT_LOV CPV on CPV.LOV_ID=CLM.LOV_ID \r\n                                            WHERE  CUSTOM_CHAR_MSTR.CHAR_ID = "
                                        + dr["CHAR_ID"] + " AND CCM.CLASS_ID=" + dr["CLASS_ID"] + " AND COCLV.OBJECT_ID=" + ObjID + " AND COCLV.OBJECT_TYPE=" + ObjType
                                        + "\r\n                                                     for\r\n                                                       xml path(''), root('MyString'), type \r\n                                                        ).value('/MyString[1]','varchar(max)') ,1, 1, '') as Lov_Value_string";

                                    // A GetData result below 1 throws with its error text, which
                                    // the catch returns as -1.
                                    if (oTools.GetData(oTools.Native, saLovQry, ref odsData, ref sErr) < 1)
                                        throw new ApplicationException(sErr);
                                    if (odsData != null && odsData.Tables.Count > 0 && odsData.Tables[0].Rows.Count > 0)
                                    {
                                        dr["CHAR_VALUE"] = odsData.Tables[0].Rows[0]["Lov_Value_string"].ToString();
                                    }
                                }
                            }
                            odsCharacters.AcceptChanges();
                        }
                        #endregion Set LOV text
                    }
                }

                // Hands the working set back only when it has rows; otherwise the caller's set is
                // kept.
                if (odsCharacters != null && odsCharacters.Tables.Count > 0 && odsCharacters.Tables[0].Rows.Count > 0) oDsCharacters = odsCharacters;

                if (oDsCharacters != null && oDsCharacters.Tables.Count > 0 && oDsCharacters.Tables[0].Rows.Count > 0)
                {
                    // SERIAL_NO is added once as a string column; a later call with the same set
                    // skips it.
                    if (!oDsCharacters.Tables[0].Columns.Contains("SERIAL_NO"))
                    {
                        oDsCharacters.Tables[0].Columns.Add("SERIAL_NO");
                        oDsCharacters.AcceptChanges();
                    }
                }

                // Reached when mandatory values may still be missing, so 1 here does not mean
                // every mandatory characteristic is filled.
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }
    }
}
