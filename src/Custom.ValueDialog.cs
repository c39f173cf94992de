/*
 * Loads the custom characteristic rows for one object, fills their values and either reports a
 * mandatory-field result or lets the user edit them in a modal form. ShowCustomCharValues either
 * reuses the caller's dataset or rebuilds it from a stored procedure plus a join query against the
 * object's master table. When any LOV-type value is longer than 99 characters, it then overwrites
 * CHAR_VALUE with comma-joined list-of-values text from CollectLovValues. The fields
 * bIsForWorkflow and WorkflowData are read during the mandatory check and cleared at the end of
 * every call, so callers must set them again before each call. The two CollectLovValues overloads
 * build FOR XML PATH queries that fold every LOV entry of a characteristic into one string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared;
using System.Data;
using System.Windows.Forms;
using System.Collections;

namespace CustomProperties
{
    public partial class Custom
    {
        /// <summary>
        /// Shows custom dialogue for the object type and object id.
        /// </summary>
        /// <param name="iObjectTypeId">Object Type</param>
        /// <param name="ObjID">Object Id.</param>
        /// <param name="ObjType">Object where Characters stored.</param>
        /// <param name="oDsCharacters">DataSet containing the values</param>
        /// <param name="isUpdatable">Flag informing that not to udpate.</param>
        /// <param name="MandatoryCheck">To check for mandatory values.</param>
        /// <param name="blDataEntered">To identify from whether its being called from create screens or not</param>
        /// <param name="rsErr">Refernce to error string.</param>
        public int ShowCustomCharValues(int iObjectTypeId, int ObjID, int ObjType, ref DataSet oDsCharacters, int isUpdatable,int MandatoryCheck,bool blDataEntered, ref string rsErr)
        {
            int iRetVal = -1,iCharId = -1;
            // Object types with an empty case below (Assemblies, SubAssemblies, Units, Quality)
            // keep this starting value, as does any type not listed at all.
            int iObjType = (int)Enumerators.Objects.MinusOne;
            string[] sQry = new string[4];
            string[] sExQry = new string[1];
            // oDsVal starts as the caller's own dataset, so the reuse branch edits the caller's
            // rows in place; the query branch has GetData fill it through ref instead.
            DataSet oDsVal = oDsCharacters, oDsCustomValues = null,oDsLOVValues=null;
            DataRow[] foundCustomRows = null;
            // Never changed in this method, so the LOV lookup below always reads revision 0.
            int iRevNo = 0;
            
            Custom ocolB = new Custom(ref oTools);
            try
            {
                // Maps the caller's object type to the code passed as the second argument of
                // GET_CUSTOM_CHAR_DETAILS. OrderType and OrderSystem get the literals 500 and 501,
                // and Bill_of_Materials passes its own enum value unchanged; the later raw ObjType
                // comparisons do not use this mapped code.
                switch ((Shared.Enumerators.Objects)(ObjType))
                {
                    case Enumerators.Objects.Documents:
                        iObjType = (int)Enumerators.Objects.Zero;
                        break;
                    case Enumerators.Objects.OrderMaster:
                        iObjType = (int)Enumerators.Objects.Five;
                        break;
                    case Enumerators.Objects.WBSElement:
                        iObjType = (int)Enumerators.Objects.One;
                        break;

                    case Enumerators.Objects.OrderType:
                         iObjType=500;
                        break;
                    case Enumerators.Objects.OrderSystem:
                         iObjType=501;
                        break;
                    case Enumerators.Objects.Part:
                        iObjType = (int)Enumerators.Objects.Two;
                        break;
                    case Enumerators.Objects.Bill_of_Materials:
                         iObjType=(int)Enumerators.Objects.Bill_of_Materials;
                        break;
                    case Enumerators.Objects.ChangeRequest:
                        iObjType = (int)Enumerators.Objects.Three;
                        break;

                    case Enumerators.Objects.DesignChangeNotification:
                        iObjType = (int)Enumerators.Objects.Four;
                        break;
                    case Enumerators.Objects.Assemblies:
                        break;
                    case Enumerators.Objects.SubAssemblies:
                        break;
                    case Enumerators.Objects.Units:
                        break;
                    case Enumerators.Objects.Quality:
                        break;




                }


                // Reuse is decided only from the first row, compared as strings: iObjectTypeId 7
                // with OBJ_TYPE_ID "7" reuses the rows and skips every query; "8" reloads
                // everything from the database.
                if (oDsCharacters != null && oDsVal.Tables.Count > 0 && oDsVal.Tables[0].Rows.Count > 0 && iObjectTypeId.ToString() == oDsVal.Tables[0].Rows[0]["OBJ_TYPE_ID"].ToString())
                {
                    oDsVal = oDsCharacters;
                    //Check if the CHAR_VALUE is empty then copy the DEFAULT_VALUE value over to CHAR_VALUE -- this is to adddress the issue where if the user doesn't add the value and just choose to save the doc, it doesn't have the default value applied
                    foreach (DataRow oRow in oDsVal.Tables[0].Rows)
                    {
                        // ToString turns DBNull into an empty string, so a null CHAR_VALUE also
                        // receives the default. These edits are not followed by AcceptChanges in
                        // this branch.
                        if (oRow["CHAR_VALUE"].ToString() == string.Empty && oRow["DEFAULT_VALUE"].ToString() != string.Empty)
                        {
                            oRow["CHAR_VALUE"] = oRow["DEFAULT_VALUE"];
                        }
                    }
                    
                }
                else
                {
                    // Doubling single quotes keeps a login name such as O'Neil inside the N'...'
                    // literal passed to the procedure.
                    sQry[0] = "*, GET_CUSTOM_CHAR_DETAILS " + iObjectTypeId + "," + iObjType + ", N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "'";
                    // The second query's result is read later as Tables[1].MAX_TABLE_ID; ISNULL
                    // makes it 0 when CUSTOM_CHAR_MSTR is empty.
                    sQry[1] = "*,SELECT ISNULL(MAX(TABLE_ID),0) as MAX_TABLE_ID FROM CUSTOM_CHAR_MSTR";

                    iRetVal = oTools.GetData(oTools.Native, sQry, ref oDsVal, ref rsErr);

                    // A bare throw lands in the catch below, which returns -1 and puts the
                    // exception message into rsErr.
                    if (iRetVal == -1) throw new Exception();

                    //get all the unique character on table1 only
                    if (ObjType == (int)Enumerators.Objects.OrderMaster)
                    {
                        // For order masters the procedure can return the same CHAR_ID more than
                        // once. dt gets CHAR_ID as its primary key, so merging the full table
                        // updates the matching key row instead of appending. Each CHAR_ID then
                        // ends with the column values of the last source row carrying it. The
                        // table is cleared and refilled from dt.
                        string[] pstrColumns = new string[1];
                        pstrColumns[0] = "CHAR_ID";
                        DataTable dt = SelectDistinct(oDsVal.Tables[0], pstrColumns);
                        DataColumn[] key = new DataColumn[1];
                        key[0] = dt.Columns["CHAR_ID"];
                        dt.PrimaryKey = key;
                        //add the rows of other filters to main 
                        dt.Merge(oDsVal.Tables[0]);
                        oDsVal.Tables[0].Clear();
                        oDsVal.Tables[0].Merge(dt);

                    }
                    // An empty definition set is handed back to the caller as is, with -1, before
                    // any value lookup or dialog.
                    if (oDsVal == null || oDsVal.Tables.Count == 0 || oDsVal.Tables[0].Rows.Count == 0)
                    {
                        oDsCharacters = oDsVal;
                        return -1;
                    }

                    // OBJECT_ID is added empty; AcceptChanges then marks the loaded rows
                    // Unchanged, so later row states reflect only edits made after loading.
                    oDsVal.Tables[0].Columns.Add("OBJECT_ID", typeof(System.Int32));
                    oDsVal.AcceptChanges();

                    // -1 means no stored object yet (for example a create screen), so only
                    // definitions and defaults are shown.
                    if (ObjID != -1)
                    {
                        String strCol=string.Empty;
                        String strCaseCol = string.Empty;
                        System.Collections.ArrayList sTblName = new ArrayList();
                        int iMaxTableId = 0;
                        string strTableName = string.Empty;
                        // Each FIELD_NAME is qualified with this table name to form the SELECT
                        // list of the value query.
                        strTableName= oTools.GetCustomObjectTableName(ObjType , false );
                        // Example: FIELD_NAME rows F1 and F2 with table name T give "T.F1,T.F2,".
                        // The line after the loop drops the trailing comma. The list is never
                        // empty because an empty table returned -1 above.
                        foreach (DataRow r in oDsVal.Tables[0].Rows)
                        {
                            iMaxTableId = Convert.ToInt32((r["TABLE_ID"]).ToString());
                            strCol = strCol + strTableName + "." + r["FIELD_NAME"].ToString() + ",";
                            
                        }
                        int iLength = strCol.Length;
                        strCol = strCol.Remove(iLength - 1, 1);

                        // The definitions' TABLE_ID read in the loop above is replaced by the
                        // single maximum from the second result table.
                        iMaxTableId = Convert.ToInt32(oDsVal.Tables[1].Rows[0]["MAX_TABLE_ID"].ToString());
                        // The list gets a single entry when MAX_TABLE_ID is 1 or more, so the
                        // table is joined once and the filter has one OBJECT_TYPE term, whatever
                        // the value of MAX_TABLE_ID.
                        for (int i = 1; i <= iMaxTableId; i++)
                        {

                            if (!sTblName.Contains("CUSTOM_OBJECT_CHAR_DETAILS")) sTblName.Add("CUSTOM_OBJECT_CHAR_DETAILS");
                        }
                        // These raw ObjType codes pick the master table to select from. The join
                        // and WHERE chains below test the same nine codes, so adding an object
                        // type needs a branch in all three.
                        if (ObjType == 0)//document
                        {
                            strCaseCol = "*,SELECT " + strCol + " FROM DOC_INFO LEFT OUTER JOIN ";
                        }
                        else if (ObjType == 1)//WBS
                        {
                            strCaseCol = "*,SELECT " + strCol + " FROM WBS_DETAILS LEFT OUTER JOIN ";
                        }
                        else if (ObjType == 5)//order master
                        {
                            strCaseCol = "*,SELECT " + strCol + " FROM ORDER_MASTER LEFT OUTER JOIN ";
                        }

                        else if (ObjType == 11)//order type
                        {
                            strCaseCol = "*,SELECT " + strCol + " FROM ORDER_TYPE LEFT OUTER JOIN ";
                        }
                        else if (ObjType == 10)//order system
                        {
                            strCaseCol = "*,SELECT " + strCol + " FROM ORDER_SYSTEM LEFT OUTER JOIN ";
                        }
                        else if (ObjType == 2)//part
                        {
                            strCaseCol = "*,SELECT " + strCol + " FROM PART_MASTER LEFT OUTER JOIN ";
                        }
                        else if (ObjType == 502)//BOM
                        {
                            strCaseCol = "*,SELECT " + strCol + " FROM BOM_HDR LEFT OUTER JOIN ";
                        }
                        else if (ObjType == 3)//cr
                        {
                            strCaseCol = "*,SELECT " + strCol + " FROM CR_MST LEFT OUTER JOIN ";
                        }
                        else if (ObjType == 4)//dcn
                        {
                            strCaseCol = "*,SELECT " + strCol + " FROM DCN_MST LEFT OUTER JOIN ";
                        }
                       


                        for (int j = 0; j < sTblName.Count; j++)
                        {
                            if (j > 0)
                            {
                                strCaseCol=strCaseCol +" LEFT OUTER JOIN ";
                            }
                            if (ObjType == 0)//document
                            {
                                // Example for a document with ObjID 42 and table name T: "*,SELECT
                                // T.F1 FROM DOC_INFO LEFT OUTER JOIN CUSTOM_OBJECT_CHAR_DETAILS ON
                                // DOC_INFO.IDOC_ID = CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_ID AND
                                // CUSTOM_OBJECT_CHAR_DETAILS.OBJECT_TYPE=0", with the WHERE clause
                                // added below.
                                strCaseCol += sTblName[j] + " ON " + " DOC_INFO.IDOC_ID = " + sTblName[j] + ".OBJECT_ID" + " AND " + sTblName[j] + ".OBJECT_TYPE=" + ObjType;
                            }
                            else if (ObjType == 1)//WBS
                            {
                                strCaseCol += sTblName[j] + " ON " + " WBS_DETAILS.TASK_ID = " + sTblName[j] + ".OBJECT_ID" + " AND " + sTblName[j] + ".OBJECT_TYPE=" + ObjType;
                            }
                            else if (ObjType == 5)//order master
                            {
                                strCaseCol += sTblName[j] + " ON " + " ORDER_MASTER.ORDER_ID = " + sTblName[j] + ".OBJECT_ID" + " AND " + sTblName[j] + ".OBJECT_TYPE=" + ObjType;
                            }

                            else if (ObjType == 11)//order type
                            {
                                strCaseCol += sTblName[j] + " ON " + " ORDER_TYPE.ORD_ITEM_ID = " + sTblName[j] + ".OBJECT_ID" + " AND " + sTblName[j] + ".OBJECT_TYPE=" + ObjType;
                            }
                            else if (ObjType == 10)//order system
                            {
                                strCaseCol += sTblName[j] + " ON " + " ORDER_SYSTEM.ORD_SYS_ID = " + sTblName[j] + ".OBJECT_ID" + " AND " + sTblName[j] + ".OBJECT_TYPE=" + ObjType;
                            }
                            else if (ObjType == 2)//part
                            {
                                strCaseCol += sTblName[j] + " ON " + " PART_MASTER.PART_ID = " + sTblName[j] + ".OBJECT_ID" + " AND " + sTblName[j] + ".OBJECT_TYPE=" + ObjType;
                            }
                            else if (ObjType == 502)//BOM
                            {
                                strCaseCol += sTblName[j] + " ON " + " BOM_HDR.BOM_ID = " + sTblName[j] + ".OBJECT_ID" + " AND " + sTblName[j] + ".OBJECT_TYPE=" + ObjType;
                            }
                            else if (ObjType == 3)//cr
                            {
                                strCaseCol += sTblName[j] + " ON " + " CR_MST.CR_ID = " + sTblName[j] + ".OBJECT_ID" + " AND " + sTblName[j] + ".OBJECT_TYPE=" + ObjType;
                            }
                            else if (ObjType == 4)//dcn
                            {
                                strCaseCol += sTblName[j] + " ON " + " DCN_MST.DCN_ID = " + sTblName[j] + ".OBJECT_ID" + " AND " + sTblName[j] + ".OBJECT_TYPE=" + ObjType;
                            }
                        }

                        if (ObjType == 0)//document
                        {
                            // The WHERE column matches the key column used in the join for the
                            // same object type.
                            sExQry[0] = strCaseCol + " WHERE IDOC_ID = " + ObjID.ToString();
                        }
                        else if (ObjType == 1)//WBS
                        {
                            sExQry[0] = strCaseCol + " WHERE TASK_ID = " + ObjID.ToString();
                        }
                        else if (ObjType == 5)//order master
                        {
                            sExQry[0] = strCaseCol + " WHERE ORDER_ID = " + ObjID.ToString();
                        }

                        else if (ObjType == 11)//order type
                        {
                            sExQry[0] = strCaseCol + " WHERE ORD_ITEM_ID = " + ObjID.ToString();
                        }
                        else if (ObjType == 10)//order system
                        {
                            sExQry[0] = strCaseCol + " WHERE ORD_SYS_ID = " + ObjID.ToString();
                        }
                        else if (ObjType == 2)//part
                        {
                            sExQry[0] = strCaseCol + " WHERE PART_ID = " + ObjID.ToString();
                        }
                        else if (ObjType == 502)//BOM
                        {
                            sExQry[0] = strCaseCol + " WHERE BOM_ID = " + ObjID.ToString();
                        }
                        else if (ObjType == 3)//cr
                        {
                            sExQry[0] = strCaseCol + " WHERE CR_ID = " + ObjID.ToString();
                        }
                        else if (ObjType == 4)//dcn
                        {
                            sExQry[0] = strCaseCol + " WHERE DCN_ID = " + ObjID.ToString();
                        }
                        

                        // Repeating OBJECT_TYPE in WHERE means an object with no matching
                        // CUSTOM_OBJECT_CHAR_DETAILS row returns no rows at all. In that case no
                        // value is copied and CHAR_VALUE keeps what the procedure returned.
                        sExQry[0] = sExQry[0] + " AND ( ";
                        for (int k = 0; k < sTblName.Count; k++)
                        {
                            if (k == 0)
                            {
                                sExQry[0] = sExQry[0] + "  "  + sTblName[k] + ".OBJECT_TYPE=" + ObjType;
                            }
                            else
                            {
                                sExQry[0] = sExQry[0] + " OR " + sTblName[k] + ".OBJECT_TYPE=" + ObjType;
                            }
                        }
                        sExQry[0] = sExQry[0] + " ) ";
                        //to get the custom fields values for the object
                        iRetVal = oTools.GetData(oTools.Native, sExQry, ref oDsCustomValues, ref rsErr);
                        // Only a GetData result equal to Enumerators.Objects.One counts as success
                        // here; any other result, or a null dataset, ends the call with -1.
                        if (iRetVal != (int)Enumerators.Objects.One) throw new Exception();
                        if (oDsCustomValues == null) throw new Exception();
                        System.Collections.ArrayList sColumnName = new ArrayList();
                        if (iRetVal != (int)Enumerators.Objects.MinusOne) //To skip if the query fails or no table_id available in data table
                        {
                            // The result columns carry the bare field names (F1, not T.F1), which
                            // is what the match against FIELD_NAME below relies on.
                            foreach (DataColumn c in oDsCustomValues.Tables[0].Columns)
                            {
                                sColumnName.Add(c.ColumnName);
                            }


                            // Only the first result row is used. Every definition row whose
                            // FIELD_NAME equals a column name gets that column's value, DBNull
                            // included.
                            if (oDsCustomValues.Tables[0].Rows.Count > 0)
                            {
                                for (int i = 0; i < sColumnName.Count; i++)
                                {
                                    String strFieldName = sColumnName[i].ToString();
                                    object strFieldValue = oDsCustomValues.Tables[0].Rows[0][strFieldName];
                                    foreach (DataRow oRow in oDsVal.Tables[0].Rows )
                                    {
                                        if (oRow["FIELD_NAME"].ToString() == strFieldName)
                                        {
                                            oRow["CHAR_VALUE"] = strFieldValue;
                                        }
                                    }
                                    oDsVal.AcceptChanges();
                                }
                                
                            }
                        }

                    }
                }
                //get LOV VALUES
                if (ObjID > (int)Enumerators.Objects.Zero && oDsVal != null && oDsVal.Tables.Count > 0 && oDsVal.Tables[0].Rows.Count > 0)
                {
                    // The LOV lookup runs only for a stored object (ObjID above zero) and only if
                    // at least one LOV_TYPE 1 row holds a value longer than 99 characters.
                    if (oDsVal.Tables[0].Select("LEN(CHAR_VALUE)>99 AND LOV_TYPE=1").Length > (int)Enumerators.Objects.Zero)
                            {
                        oDsLOVValues = new DataSet();
                        // CollectLovValues returns GetData's result; any result not above zero
                        // leaves CHAR_VALUE as loaded.
                        if (CollectLovValues(ObjID, ObjType, iRevNo, ref oDsLOVValues, ref rsErr) > (int)Enumerators.Objects.Zero)
                        {
                            if (oDsLOVValues != null && oDsLOVValues.Tables.Count > 0 && oDsLOVValues.Tables[0].Rows.Count > 0)
                            {
                                for (int i = 0; i <= oDsLOVValues.Tables[0].Rows.Count-1; i++)
                                {
                                    // If CHAR_ID does not parse, iCharId becomes 0 and the filter
                                    // searches for CHAR_ID=0.
                                    int.TryParse(oDsLOVValues.Tables[0].Rows[i]["CHAR_ID"].ToString(), out iCharId);
                                    foundCustomRows = oDsVal.Tables[0].Select("CHAR_ID=" + iCharId);
                                    if (foundCustomRows != null && foundCustomRows.Length > 0)
                                    {
                                        // Only the first definition row with that CHAR_ID takes
                                        // the joined text, e.g. "A,B" for LOV values A and B.
                                        foundCustomRows[0]["CHAR_VALUE"] = oDsLOVValues.Tables[0].Rows[i]["LOV_VALUE"].ToString();
                                    }
                                }
                                oDsVal.AcceptChanges();
                            }
                        
                        }//collectlovvalues
                    }//if char_value

                }
                // Outcome of this block: 1 when every visible, non-obsolete mandatory field has a
                // value; 2 when one is empty and the object is an order master. Neither of these
                // shows a form. Any other object with an empty mandatory field falls through to
                // the dialog.
                if (MandatoryCheck == (int)Enumerators.Objects.One)
                {
                    int ind = (int)Enumerators.Objects.MinusOne;
                    // The RowFilter stays set on the table's DefaultView after this block, so the
                    // dataset reaches the caller or form with it.
                    oDsVal.Tables[0].DefaultView.RowFilter = "IS_MANDATORY=1 AND CAN_VIEW=1 AND IS_OBSOLETE=0";
                    DataTable table2 = oDsVal.Tables[0].DefaultView.ToTable();   
                   foreach (DataRow row in table2.Rows)
                    {
                        // Whitespace-only values count as empty, and one empty row is enough to
                        // set the flag.
                        if (row["CHAR_VALUE"].ToString().Trim() == "")
                                     {
                            ind = (int)Enumerators.Objects.One;
                                          
                        }

                    }

                 //for the workflow transition screen, user may have selected and configured a field to be be mandatory
                    string sFieldName = "";
                    // Workflow rules add mandatory fields on top of the stored IS_MANDATORY flags.
                    // Tables[1] is consulted only when Tables[0] is missing or has no rows.
                    if (bIsForWorkflow)
                    {
                        if (WorkflowData != null && WorkflowData.Tables.Count > 0 && WorkflowData.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < WorkflowData.Tables[0].Rows.Count; i++)
                            {
                                if (WorkflowData.Tables[0].Rows[i]["IS_MANDATORY"].ToString() == "1")//this is being used here as field value
                                {
                                    sFieldName = WorkflowData.Tables[0].Rows[i]["FIELD_NAME"].ToString();

                                    // The field name is quoted into a DataTable filter expression;
                                    // only the first matching row is checked and flagged.
                                    DataRow[] dr = oDsVal.Tables[0].Select("FIELD_NAME ='" + sFieldName + "'");
                                    if (dr.Length > 0)
                                    {
                                        if (dr[0]["CHAR_VALUE"].ToString().Trim() == "")
                                        {
                                            // Setting IS_MANDATORY on the row carries the workflow
                                            // requirement into the dataset that is returned or
                                            // shown.
                                            dr[0]["IS_MANDATORY"] = "1";
                                            ind = (int)Enumerators.Objects.One;
                                        }
                                    }
                                }
                                
                            }

                        }
                        else if (WorkflowData != null && WorkflowData.Tables.Count > 1 && WorkflowData.Tables[1].Rows.Count > 0) //transition custom fields is at odstwf.tables[1]
                        {
                            for (int i = 0; i < WorkflowData.Tables[1].Rows.Count; i++)
                            {
                                if (WorkflowData.Tables[1].Rows[i]["IS_MANDATORY"].ToString() == "1")//this is being used here as field value
                                {
                                    sFieldName = WorkflowData.Tables[1].Rows[i]["FIELD_NAME"].ToString();

                                    DataRow[] dr = oDsVal.Tables[0].Select("FIELD_NAME ='" + sFieldName + "'");
                                    if (dr.Length > 0)
                                    {
                                        if (dr[0]["CHAR_VALUE"].ToString().Trim() == "")
                                        {
                                            dr[0]["IS_MANDATORY"] = "1";
                                            ind = (int)Enumerators.Objects.One;
                                        }
                                    }
                                }

                            }

                        }
                    }

                    oDsVal.AcceptChanges();
                    // ind still at its starting value means no empty mandatory field was found by
                    // either check.
                    if (ind == (int)Enumerators.Objects.MinusOne)
                    {
                        oDsCharacters = oDsVal;
                        return 1;
                    }
                    else if (ind == (int)Enumerators.Objects.One && ObjType == (int)Enumerators.Objects.OrderMaster   ) //open the custom screen only if its order_master
                    {
                        oDsCharacters = oDsVal;
                        return 2;
                    }
                                    }
                // bIsShowDialogue is a field of this class. When it is false, callers get the
                // filled dataset and 1 without any form, even when a mandatory value is missing.
                if (!bIsShowDialogue)
                {
                    oDsCharacters = oDsVal;
                    return 1;
                }
                #region Windows Form for dialogue
                // The form receives the whole dataset rather than a single table, and the caller
                // gets back whatever dataset the form holds when it closes.
                frmCUstomCharValues oFrmCustProp = new frmCUstomCharValues(ref oTools);
                oFrmCustProp.ObjectId=ObjID;
                oFrmCustProp.ObjectType=ObjType;
                oFrmCustProp.IsUpdatable = isUpdatable;
                
                oFrmCustProp.Datasourse = oDsVal; //need to assign the entire dataset.
                oFrmCustProp.StartPosition = FormStartPosition.CenterScreen;

                oFrmCustProp.iOrderID = iOrderID;
                // This compares the mapped code from the switch at the top, not the raw ObjType.
                if (iObjType == 3) oFrmCustProp.isFromCRPropertyValues = 1; //change request custom props - to not to show the additional LOV
                oFrmCustProp.ShowDialog();
                iUpdated = oFrmCustProp.DialogResult == DialogResult.OK ? 1 : 0; //1: the user confirmed the edited values
                // The form's dataset is handed back whether the user confirmed or cancelled;
                // iUpdated is what tells the two apart.
                oDsCharacters = oFrmCustProp.Datasourse;
                #endregion
                return 1;
            }
            catch (Exception exc)
            {
                // Every failure above, including the bare throws, ends here with -1.
                rsErr = exc.Message;
                return -1;
            }
            finally
            {
                // Runs on every exit path, including the early returns, so workflow settings apply
                // to exactly one call.
                WorkflowData = null;
                bIsForWorkflow = false;
            }
        }
        /// <summary>
        /// Returns one row per CHAR_ID of the object and revision, with all its LOV_VALUEs folded
        /// into one comma-separated LOV_VALUE column. The result is GetData's return code, or -1 if
        /// building or running the query throws.
        /// </summary>
        public int CollectLovValues(int iObjID, int ObjType, int iRevNo,  ref DataSet oDsLov, ref string sErr)
        {
             // sErr is reset first so a caller never sees text left over from an earlier failure.
             sErr = string.Empty;
              String[] sQry = new String[1];

              int iRet =-1;
            try
            {
                //for LOV
                sQry[0] = "*,SELECT DISTINCT COBL1.CHAR_ID,COBL1.OBJECT_ID,STUFF ((SELECT DISTINCT(','+CLM.LOV_VALUE) FROM CUSTOM_LOV_MSTR CLM  INNER JOIN CUSTOM_OBJECT_CHAR_LOV_VALUES COBL ON COBL.LOV_ID=CLM.LOV_ID WHERE COBL.OBJECT_ID=" + iObjID + " AND COBL.OBJECT_TYPE=" + ObjType + " AND  COBL.OBJECT_REV_NO=" + iRevNo + "  AND COBL.CHAR_ID=COBL1.CHAR_ID FOR XML PATH(''), root('sWrench'), type).value('/sWrench[1]','varchar(max)'),1,1,'')AS LOV_VALUE FROM CUSTOM_OBJECT_CHAR_LOV_VALUES COBL1  WHERE COBL1.OBJECT_ID=" + iObjID + " AND COBL1.OBJECT_TYPE=" + ObjType + " AND COBL1.OBJECT_REV_NO=" + iRevNo;
                // The inner FOR XML PATH('') concatenates ",A" and ",B" into ",A,B", and .value()
                // reads it back as plain text. STUFF(...,1,1,'') removes the leading comma to give
                // "A,B". The outer DISTINCT keeps one row per CHAR_ID.
                iRet = oTools.GetData(oTools.Native, sQry, ref oDsLov, ref sErr);
               
            }
            catch (Exception exc)
            {
                sErr = exc.Message;
                iRet = -1;
            }
            return iRet;
        }
        // for Revision We need to iterate the object ids and Rev No.
        public int CollectLovValues(int[] iObjIDs, int ObjType, int[] iRevNos, ref DataSet oDsLov, ref string sErr)
        {
            sErr = string.Empty;
            String[] sQry = new String[1];

            int iRet = -1;
            try
            {
                //for LOV
                for (int j = 0; j < iObjIDs.Length; j++) 
                {
                    // The first pair starts the query with the "*," prefix used by every query in
                    // this class; each later pair is appended with UNION, which also drops
                    // duplicate rows across objects.
                    if (j > 0)
                    {
                        // oTools.iCustomLOVDisplayStyle picks the folded text. For LOV_VALUE A
                        // with description Alpha: value gives "A", valueanddesc "A(Alpha)", desc
                        // "Alpha", descandvalue "Alpha(A)". A style outside these four adds
                        // nothing for that pair.
                        switch ((Enumerators.CustomLOVDisplay)oTools.iCustomLOVDisplayStyle)
                        {
                            case Enumerators.CustomLOVDisplay.value:
                                sQry[0] += " union SELECT  COBL1.CHAR_ID,COBL1.OBJECT_ID,STUFF ((SELECT DISTINCT(','+CLM.LOV_VALUE) FROM CUSTOM_LOV_MSTR CLM WITH (NOLOCK)  INNER JOIN CUSTOM_OBJECT_CHAR_LOV_VALUES COBL WITH (NOLOCK) ON COBL.LOV_ID=CLM.LOV_ID WHERE COBL.OBJECT_ID=" + iObjIDs[j] + " AND COBL.OBJECT_TYPE=" + ObjType + " AND  COBL.OBJECT_REV_NO=" + iRevNos[j] + "  AND COBL.CHAR_ID=COBL1.CHAR_ID FOR XML PATH(''),root('sWrench'), type).value('/sWrench[1]','varchar(max)'),1,1,'')as LOV_VALUE FROM CUSTOM_OBJECT_CHAR_LOV_VALUES COBL1 WITH (NOLOCK)   WHERE COBL1.OBJECT_ID=" + iObjIDs[j] + " AND COBL1.OBJECT_TYPE=" + ObjType + " AND COBL1.OBJECT_REV_NO=" + iRevNos[j];
                                break;
                            case Enumerators.CustomLOVDisplay.valueanddesc:
                                sQry[0] += " union SELECT  COBL1.CHAR_ID,COBL1.OBJECT_ID,STUFF ((SELECT DISTINCT(','+CLM.LOV_VALUE + '(' + CLM.LOV_DESCRIPTION + ')') FROM CUSTOM_LOV_MSTR CLM WITH (NOLOCK)  INNER JOIN CUSTOM_OBJECT_CHAR_LOV_VALUES COBL WITH (NOLOCK) ON COBL.LOV_ID=CLM.LOV_ID WHERE COBL.OBJECT_ID=" + iObjIDs[j] + " AND COBL.OBJECT_TYPE=" + ObjType + " AND  COBL.OBJECT_REV_NO=" + iRevNos[j] + "  AND COBL.CHAR_ID=COBL1.CHAR_ID FOR XML PATH(''),root('sWrench'), type).value('/sWrench[1]','varchar(max)'),1,1,'')as LOV_VALUE FROM CUSTOM_OBJECT_CHAR_LOV_VALUES COBL1 WITH (NOLOCK)  WHERE COBL1.OBJECT_ID=" + iObjIDs[j] + " AND COBL1.OBJECT_TYPE=" + ObjType + " AND COBL1.OBJECT_REV_NO=" + iRevNos[j];
                                break;
                            case Enumerators.CustomLOVDisplay.desc:
                                sQry[0] += " union SELECT  COBL1.CHAR_ID,COBL1.OBJECT_ID,STUFF ((SELECT DISTINCT(','+CLM.LOV_DESCRIPTION) FROM CUSTOM_LOV_MSTR CLM WITH (NOLOCK)  INNER JOIN CUSTOM_OBJECT_CHAR_LOV_VALUES COBL WITH (NOLOCK) ON COBL.LOV_ID=CLM.LOV_ID WHERE COBL.OBJECT_ID=" + iObjIDs[j] + " AND COBL.OBJECT_TYPE=" + ObjType + " AND  COBL.OBJECT_REV_NO=" + iRevNos[j] + "  AND COBL.CHAR_ID=COBL1.CHAR_ID FOR XML PATH(''),root('sWrench'), type).value('/sWrench[1]','varchar(max)'),1,1,'')as LOV_VALUE FROM CUSTOM_OBJECT_CHAR_LOV_VALUES COBL1 WITH (NOLOCK)  WHERE COBL1.OBJECT_ID=" + iObjIDs[j] + " AND COBL1.OBJECT_TYPE=" + ObjType + " AND COBL1.OBJECT_REV_NO=" + iRevNos[j];
                                break;
                            case Enumerators.CustomLOVDisplay.descandvalue:
                                sQry[0] += " union SELECT  COBL1.CHAR_ID,COBL1.OBJECT_ID,STUFF ((SELECT DISTINCT(','+CLM.LOV_DESCRIPTION + '(' + CLM.LOV_VALUE + ')') FROM CUSTOM_LOV_MSTR CLM WITH (NOLOCK)  INNER JOIN CUSTOM_OBJECT_CHAR_LOV_VALUES COBL WITH (NOLOCK) ON COBL.LOV_ID=CLM.LOV_ID WHERE COBL.OBJECT_ID=" + iObjIDs[j] + " AND COBL.OBJECT_TYPE=" + ObjType + " AND  COBL.OBJECT_REV_NO=" + iRevNos[j] + "  AND COBL.CHAR_ID=COBL1.CHAR_ID FOR XML PATH(''),root('sWrench'), type).value('/sWrench[1]','varchar(max)'),1,1,'')as LOV_VALUE FROM CUSTOM_OBJECT_CHAR_LOV_VALUES COBL1 WITH (NOLOCK)  WHERE COBL1.OBJECT_ID=" + iObjIDs[j] + " AND COBL1.OBJECT_TYPE=" + ObjType + " AND COBL1.OBJECT_REV_NO=" + iRevNos[j];
                                break;
                        }
                    }

                    else
                    {
                        switch ((Enumerators.CustomLOVDisplay)oTools.iCustomLOVDisplayStyle)
                        {
                            case Enumerators.CustomLOVDisplay.value:
                                sQry[0] = "*,SELECT  COBL1.CHAR_ID,COBL1.OBJECT_ID,STUFF ((SELECT DISTINCT(','+CLM.LOV_VALUE) FROM CUSTOM_LOV_MSTR CLM WITH (NOLOCK)  INNER JOIN CUSTOM_OBJECT_CHAR_LOV_VALUES COBL WITH (NOLOCK) ON COBL.LOV_ID=CLM.LOV_ID WHERE COBL.OBJECT_ID=" + iObjIDs[j] + " AND COBL.OBJECT_TYPE=" + ObjType + " AND  COBL.OBJECT_REV_NO=" + iRevNos[j] + "  AND COBL.CHAR_ID=COBL1.CHAR_ID FOR XML PATH(''),root('sWrench'), type).value('/sWrench[1]','varchar(max)'),1,1,'')as LOV_VALUE FROM CUSTOM_OBJECT_CHAR_LOV_VALUES COBL1 WITH (NOLOCK)  WHERE COBL1.OBJECT_ID=" + iObjIDs[j] + " AND COBL1.OBJECT_TYPE=" + ObjType + " AND COBL1.OBJECT_REV_NO=" + iRevNos[j];
                                break;
                            case Enumerators.CustomLOVDisplay.valueanddesc:
                                sQry[0] = "*,SELECT  COBL1.CHAR_ID,COBL1.OBJECT_ID,STUFF ((SELECT DISTINCT(','+CLM.LOV_VALUE + '(' + CLM.LOV_DESCRIPTION + ')') FROM CUSTOM_LOV_MSTR CLM WITH (NOLOCK)  INNER JOIN CUSTOM_OBJECT_CHAR_LOV_VALUES COBL WITH (NOLOCK) ON COBL.LOV_ID=CLM.LOV_ID WHERE COBL.OBJECT_ID=" + iObjIDs[j] + " AND COBL.OBJECT_TYPE=" + ObjType + " AND  COBL.OBJECT_REV_NO=" + iRevNos[j] + "  AND COBL.CHAR_ID=COBL1.CHAR_ID FOR XML PATH(''),root('sWrench'), type).value('/sWrench[1]','varchar(max)'),1,1,'')as LOV_VALUE FROM CUSTOM_OBJECT_CHAR_LOV_VALUES COBL1 WITH (NOLOCK)  WHERE COBL1.OBJECT_ID=" + iObjIDs[j] + " AND COBL1.OBJECT_TYPE=" + ObjType + " AND COBL1.OBJECT_REV_NO=" + iRevNos[j];
                                break;
                            case Enumerators.CustomLOVDisplay.desc:
                                sQry[0] = "*,SELECT  COBL1.CHAR_ID,COBL1.OBJECT_ID,STUFF ((SELECT DISTINCT(','+CLM.LOV_DESCRIPTION) FROM CUSTOM_LOV_MSTR CLM WITH (NOLOCK)  INNER JOIN CUSTOM_OBJECT_CHAR_LOV_VALUES COBL WITH (NOLOCK) ON COBL.LOV_ID=CLM.LOV_ID WHERE COBL.OBJECT_ID=" + iObjIDs[j] + " AND COBL.OBJECT_TYPE=" + ObjType + " AND  COBL.OBJECT_REV_NO=" + iRevNos[j] + "  AND COBL.CHAR_ID=COBL1.CHAR_ID FOR XML PATH(''),root('sWrench'), type).value('/sWrench[1]','varchar(max)'),1,1,'')as LOV_VALUE FROM CUSTOM_OBJECT_CHAR_LOV_VALUES COBL1 WITH (NOLOCK)  WHERE COBL1.OBJECT_ID=" + iObjIDs[j] + " AND COBL1.OBJECT_TYPE=" + ObjType + " AND COBL1.OBJECT_REV_NO=" + iRevNos[j];
                                break;
                            case Enumerators.CustomLOVDisplay.descandvalue:
                                sQry[0] = "*,SELECT COBL1.CHAR_ID,COBL1.OBJECT_ID,STUFF ((SELECT DISTINCT(','+CLM.LOV_DESCRIPTION + '(' + CLM.LOV_VALUE + ')') FROM CUSTOM_LOV_MSTR CLM WITH (NOLOCK)  INNER JOIN CUSTOM_OBJECT_CHAR_LOV_VALUES COBL WITH (NOLOCK) ON COBL.LOV_ID=CLM.LOV_ID WHERE COBL.OBJECT_ID=" + iObjIDs[j] + " AND COBL.OBJECT_TYPE=" + ObjType + " AND  COBL.OBJECT_REV_NO=" + iRevNos[j] + "  AND COBL.CHAR_ID=COBL1.CHAR_ID FOR XML PATH(''),root('sWrench'), type).value('/sWrench[1]','varchar(max)'),1,1,'')as LOV_VALUE FROM CUSTOM_OBJECT_CHAR_LOV_VALUES COBL1  WHERE COBL1.OBJECT_ID=" + iObjIDs[j] + " AND COBL1.OBJECT_TYPE=" + ObjType + " AND COBL1.OBJECT_REV_NO=" + iRevNos[j];
                                break;
                        }
                    }
                }


                // All pairs are read in one GetData call. With an empty iObjIDs array, no query
                // text is built before this call.
                iRet = oTools.GetData(oTools.Native, sQry, ref oDsLov, ref sErr);

            }
            catch (Exception exc)
            {
                sErr = exc.Message;
                iRet = -1;
            }
            return iRet;
        }
    }
}
