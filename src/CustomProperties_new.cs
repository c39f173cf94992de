/*
 * Saves and revises the custom characteristic values of an object, either by writing SQL directly
 * against the custom tables or by filling input tables for the Nucleus custom-properties gateway,
 * chosen by oTools.TransactionStatus. SaveCustomChar and ReviseCustomChar are the public entry
 * points; each forwards to a _Client helper when the status is 1 and to a _NucleusIntegrated
 * helper otherwise. Input arrives as a DataSet whose first table holds one row per characteristic
 * with FIELD_NAME, CHAR_VALUE, DATA_TYPE and LOV_TYPE columns. Date values (DATA_TYPE 3) are
 * rewritten as yyyy/MM/dd HH:mm in the en-US culture, and drop-down text is split on commas.
 * FormatDocumentCustomChars flattens the same kind of input into rows of a caller-supplied table.
 * The helpers and FormatDocumentCustomChars catch their exceptions and pass the message out
 * through a ref string, while the two dispatchers show a message box.
 */
#region Using directives

using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using Nucleus_GateWay;
using Services;
using WSecurity;
using FileManager;
using Shared;


#endregion

namespace CustomProperties
{
    /// <summary>
    /// Class provides various methods for manipulating the Custom Characteristics of an Object.
    /// </summary>   
    public partial class Custom
    {
        #region Custom Characteristics Methods

        /// <summary>
        /// Saves the Custom Characteristis of an Object on the Client side.
        /// </summary>
        /// <param name="ObjID">Holds the Object ID for which to set the value.</param>
        /// <param name="ObjType">Holds the Object Type for which to set the value.</param>
        /// <param name="oDsCharValues">Holds the values for the Class.</param>
        /// <returns>-1 if function fails, 1 if successful</returns>
        private int SaveCustomChar_Client(int ObjID, int ObjType, int iRev_NO, ref DataSet oDsCharValues, ref string rsErr)
        {
            // Writes the values of table 0 of oDsCharValues straight into the object's custom
            // table with one SQL statement. It issues an UPDATE when a row for this object, type
            // and revision already exists, and an INSERT otherwise. It then stores LOV picks from
            // a CHAR_LOV table if one is present. The result is the ExecuteSQL return value, or -1
            // when a step fails before that call or when the LOV save fails.
            int iRetVal = -1;
            string sErr = string.Empty;
            string sSQLString = string.Empty;
            string sWhere = string.Empty;
            // saQuery and saTextColumns each hold one growing string. The statement is built by
            // appending text for each row, and saQuery[0] finally carries the whole statement
            // handed to ExecuteSQL.
            string[] saQuery = new string[1];
            string[] saObjLinks = new string[1];
            string[] saObjects = new string[1];
            string[] saTextColumns = new string[1];
            ArrayList oListTemp = new ArrayList();
            string sObjectIDs = string.Empty;
            DataSet oObjectDetails = null;
            // iIndex stays 0; it only selects the single entry of the two builder arrays when the
            // INSERT halves are joined.
            int iIndex = 0;
            string sTableName = string.Empty;            

            try
            {
                saQuery[0] = string.Empty;
                saTextColumns[0] = string.Empty;
                int iTemp = 0;
                
                // false selects the table of current values; ReviseCustomChar_Client passes true
                // to get the revision table for the same object type.
                sTableName = oTools.GetCustomObjectTableName(ObjType, false);

                // Counts the rows already stored for this object, type and revision; that count
                // decides between the UPDATE and INSERT branches. The string keeps the "*, "
                // prefix that the other GetData query in this class also carries.
                saQuery[0] = "*, Select count(*) as ROW_COUNT from " + sTableName + " where OBJECT_ID = " + ObjID + " and OBJECT_TYPE = " + ObjType+ "and OBJECT_REV_NO=" +iRev_NO;
                if (oTools.GetData(oTools.Native, saQuery, ref oObjectDetails, ref sErr) == -1)
                    throw new Exception("Failed to read custom characteristics data");

                // The slot is cleared so the INSERT builder below can test it for emptiness to
                // tell the first row from later ones.
                saQuery[0] = string.Empty;
                // The count is read from the first cell of the first returned row. A missing table
                // or row throws here, so the method reports the error through rsErr and returns
                // -1.
                iTemp = System.Convert.ToInt32(oObjectDetails.Tables[0].Rows[0][0].ToString());

                // Update path: the first row opens "UPDATE T SET A= value" and each later row
                // appends ",B= value". With fields A and B, the text becomes "UPDATE T SET A=
                // N'x',B= null" before the WHERE clause is added.
                if (iTemp > 0)
                {
                    foreach (DataRow dr in oDsCharValues.Tables[0].Rows)
                    {
                        if (saTextColumns[0] != string.Empty)
                        {
                            // Free-hand dates (DATA_TYPE 3, LOV_TYPE not 1) are parsed by
                            // Convert.ToDateTime in the current culture and rewritten as
                            // yyyy/MM/dd HH:mm, which drops the seconds. A blank value is stored
                            // as null. Text that does not parse throws and aborts the whole save
                            // with -1.
                            if(dr["DATA_TYPE"].ToString().Trim()== "3" && !dr["LOV_TYPE"].ToString().Trim().Equals("1"))//Enum for DATA_TYPE Date Time & for LOV_TYPE 0 for Free Hands & 1 for Drop-Down
                            {   
                                if(dr["CHAR_VALUE"].ToString().Trim() !="")
                                    saTextColumns[0] = saTextColumns[0] + "," + dr["FIELD_NAME"].ToString() + "= N'" + System.Convert.ToDateTime(dr["CHAR_VALUE"].ToString().Trim()).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) + "'";
                                else
                                    saTextColumns[0] = saTextColumns[0] + "," + dr["FIELD_NAME"].ToString() + "= null";
                            }
                            else
                            {   
                                if(dr["CHAR_VALUE"].ToString().Trim() != "")
                                {
                                    // Drop-down values longer than 98 characters are cut to their
                                    // first 98 and given "..". A 150-character comma list is
                                    // therefore stored as exactly 100 characters, while free-hand
                                    // text is never cut. CompileSQL is applied to the text before
                                    // it is placed between N' and '.
                                    if (dr["CHAR_VALUE"].ToString().Length > 98 && dr["LOV_TYPE"].ToString().Trim().Equals("1"))
                                        saTextColumns[0] = saTextColumns[0] + "," + dr["FIELD_NAME"].ToString() + "= N'" + oTools.CompileSQL(dr["CHAR_VALUE"].ToString().Substring(0, 98) + "..") + "'";
                                    else
                                        saTextColumns[0] = saTextColumns[0] + "," + dr["FIELD_NAME"].ToString() + "= N'" + oTools.CompileSQL(dr["CHAR_VALUE"].ToString()) + "'";
                                }
                                else
                                    saTextColumns[0] = saTextColumns[0] + "," + dr["FIELD_NAME"].ToString() + "= null";
                            }
                        }
                        else
                        {
                            // The first row also opens the statement with "UPDATE table SET";
                            // otherwise it follows the same value rules as the later rows.
                            if (dr["DATA_TYPE"].ToString().Trim()== "3" && !dr["LOV_TYPE"].ToString().Trim().Equals("1"))//Enum for DATA_TYPE Date Time & for LOV_TYPE 0 for Free Hands & 1 for Drop-Down
                            {
                                if (dr["CHAR_VALUE"].ToString() != "")
                                    saTextColumns[0] = "UPDATE " + sTableName + " SET " + dr["FIELD_NAME"].ToString() + "= N'" + System.Convert.ToDateTime(dr["CHAR_VALUE"].ToString().Trim()).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) + "'";
                                else
                                    saTextColumns[0] = "UPDATE " + sTableName + " SET " + dr["FIELD_NAME"].ToString() + "= null";
                            }
                            else if (dr["CHAR_VALUE"] != DBNull.Value && dr["CHAR_VALUE"].ToString().Trim() != "")
                            {
                                if (dr["CHAR_VALUE"].ToString().Length > 98 && dr["LOV_TYPE"].ToString().Trim().Equals("1"))
                                {
                                    saTextColumns[0] = "UPDATE " + sTableName + " SET " + dr["FIELD_NAME"].ToString() + "= N'" + oTools.CompileSQL(dr["CHAR_VALUE"].ToString().Substring(0, 98) + "..") + "'";
                                }
                                else
                                {
                                    saTextColumns[0] = "UPDATE " + sTableName + " SET " + dr["FIELD_NAME"].ToString() + "= N'" + oTools.CompileSQL(dr["CHAR_VALUE"].ToString()) + "'";
                                }
                            }
                            else
                                saTextColumns[0] = "UPDATE " + sTableName + " SET " + dr["FIELD_NAME"].ToString() + "= null";
                        }
                    }
                    // The WHERE clause limits the update to the same object, type and revision
                    // that the count query checked.
                    saQuery[0] = saTextColumns[0] + " WHERE OBJECT_TYPE = " + ObjType + " AND OBJECT_ID = " + ObjID + " and OBJECT_REV_NO = " + iRev_NO; 
                }
                else
                {
                    // Insert path: column names and values are grown in parallel. saTextColumns[0]
                    // becomes "Insert into T (OBJECT_TYPE,OBJECT_ID,OBJECT_REV_NO,F1,F2" and
                    // saQuery[0] becomes "5,10,0, N'abc',null". Both lists therefore keep the
                    // order of the rows in table 0.
                    foreach (DataRow dr in oDsCharValues.Tables[0].Rows)
                    {
                        //Iterate to form SQL Queries and fill the array
                        if (saTextColumns[0] != string.Empty)
                            saTextColumns[0] = saTextColumns[0] + "," + dr["FIELD_NAME"].ToString();
                        else
                            saTextColumns[0] = "Insert into " + sTableName + " (OBJECT_TYPE,OBJECT_ID,OBJECT_REV_NO," + dr["FIELD_NAME"].ToString();

                        // A non-empty saQuery[0] means an earlier row already wrote the key
                        // values, so only ", value" is appended.
                        if (saQuery[0] != string.Empty)
                        {
                            if (dr["DATA_TYPE"].ToString().Trim() == "3" && !dr["LOV_TYPE"].ToString().Trim().Equals("1"))//Enum for DATA_TYPE Date Time & for LOV_TYPE 0 for Free Hands & 1 for Drop-Down
                            {
                                if (dr["CHAR_VALUE"].ToString().Trim() != "")
                                    saQuery[0] = saQuery[0] + ", N'" + System.Convert.ToDateTime(dr["CHAR_VALUE"].ToString().Trim()).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) + "'";
                                else saQuery[0] = saQuery[0] + ",null";
                            }
                            else
                            {
                                if(dr["CHAR_VALUE"].ToString().Trim()!="")
                                {
                                    if (dr["CHAR_VALUE"].ToString().Length > 98&& dr["LOV_TYPE"].ToString().Trim().Equals("1"))
                                        saQuery[0] = saQuery[0] + ", N'" + oTools.CompileSQL(dr["CHAR_VALUE"].ToString().Substring(0,98)+"..") + "'";
                                    else
                                        saQuery[0] = saQuery[0] + ", N'" + oTools.CompileSQL(dr["CHAR_VALUE"].ToString()) + "'";
                                    }
                                else
                                    saQuery[0] = saQuery[0] + ",null";
                            }
                        }
                        else
                        {
                            // The first row writes ObjType, ObjID and iRev_NO ahead of its own
                            // value, matching the three key columns that open the column list.
                            if (dr["DATA_TYPE"].ToString().Trim() == "3" && !dr["LOV_TYPE"].ToString().Trim().Equals("1"))//Enum for DATA_TYPE Date Time & for LOV_TYPE 0 for Free Hands & 1 for Drop-Down
                            {   
                                if (dr["CHAR_VALUE"].ToString().Trim() != "")
                                    saQuery[0] = ObjType.ToString() + "," + ObjID.ToString()+","+iRev_NO.ToString() + ", N'" + System.Convert.ToDateTime(dr["CHAR_VALUE"].ToString().Trim()).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) + "'";
                                else saQuery[0] = ObjType.ToString() + "," + ObjID.ToString()+","+iRev_NO.ToString() + ",null";
                            }
                            else
                            {
                                if (dr["CHAR_VALUE"].ToString().Trim() !="")
                                {
                                    if (dr["CHAR_VALUE"].ToString().Length > 98 && dr["LOV_TYPE"].ToString().Trim().Equals("1"))
                                    {
                                        saQuery[0] = ObjType.ToString() + "," + ObjID.ToString() + "," + iRev_NO.ToString() + ", N'" + oTools.CompileSQL(dr["CHAR_VALUE"].ToString().Substring(0, 98)+"..") + "'";
                                    }
                                    else
                                    {
                                        saQuery[0] = ObjType.ToString() + "," + ObjID.ToString() + "," + iRev_NO.ToString() + ", N'" + oTools.CompileSQL(dr["CHAR_VALUE"].ToString()) + "'";
                                    }
                                }
                                else
                                 saQuery[0] = ObjType.ToString() + "," + ObjID.ToString() + "," + iRev_NO.ToString() + ",null";
                            }
                        }
                    }
                    // When table 0 has rows, the two halves are joined, e.g. "Insert into T
                    // (OBJECT_TYPE,OBJECT_ID,OBJECT_REV_NO,F1,F2) VALUES (5,10,0, N'abc',null)".
                    // With no rows, both stay empty and ExecuteSQL receives an empty string.
                    if (saQuery[0] != string.Empty)
                    {
                        saQuery[0] = saTextColumns[iIndex] + ") VALUES (" + saQuery[iIndex] + ")";
                    }
                }

                //SAVE CHARACTERISTICS...
                iRetVal = oTools.ExecuteSQL(oTools.Native, saQuery, ref saObjects, ref sErr);
                // ExecuteSQL must return 1. Any other value is turned into an exception carrying
                // sErr, and that value is what the method returns.
                if (iRetVal != 1)
                    throw new Exception("Failed to save custom characteristics. ERROR : " + sErr);

                // LOV picks are saved only after the characteristic row has been written, and only
                // when the caller added a table named CHAR_LOV. SaveCustomLovInObjects receives
                // that table together with the same object type, id and revision.
                if (oDsCharValues.Tables.Contains("CHAR_LOV"))
                {
                    ArrayList oObjects = new ArrayList(0);
                    if (SaveCustomLovInObjects(ref oObjects, oDsCharValues.Tables["CHAR_LOV"], ObjType, ObjID, iRev_NO, ref rsErr) == -1)
                    {
                        // iRetVal still holds the successful ExecuteSQL result here. Without this
                        // reset, the method would return 1 even though the LOV save failed.
                        iRetVal = -1;
                        throw new Exception("Failed to save custom LOV collection\n" + rsErr);
                    }
                }                                                        
            }
            catch (Exception ex)
            {
                // rsErr receives the message of whichever step threw, replacing any text a helper
                // wrote into it. iRetVal keeps the value it had at that moment.
                rsErr = ex.Message;
            }
            return iRetVal;
        }

        /// <summary>
        /// To format the charvale based on the data type
        /// </summary>
        /// <param name="oDtCustom"></param>
        /// <param name="iDocid"></param>
        /// <param name="oDsCustomCharValues"></param>
        /// <param name="sErr"></param>
        /// <returns></returns>
        public int FormatDocumentCustomChars(ref DataTable oDtCustom, int iDocid, DataSet oDsCustomCharValues, ref string sErr)
        {
            // Appends to oDtCustom one row per characteristic of table 0. A drop-down
            // characteristic with a CHAR_VALUE_ID column instead gets one row per comma-separated
            // value. Every row carries iDocid as PROCESS_ID and OBJECT_ID and 0 as OBJECT_TYPE. A
            // null oDsCustomCharValues, or one without rows, adds nothing and still returns 1.
            int iRetVal = -1;
            
            string[] saValues = null;
            // saLov_id is set only when the CHAR_VALUE_ID column exists. That is a table-wide
            // test, so the array is either refreshed for every drop-down row or stays null
            // throughout.
            string[] saLov_id = null;
            try
            {                          
                if (oDsCustomCharValues != null)
                {
                    if (oDsCustomCharValues.Tables.Count != 0 && oDsCustomCharValues.Tables[0].Rows.Count != 0)
                    {
                        DataRow newRow;
                        for (int tempIndex = 0; tempIndex < oDsCustomCharValues.Tables[0].Rows.Count; tempIndex++)
                        {
                            if (oDsCustomCharValues.Tables[0].Rows[tempIndex]["LOV_TYPE"].ToString().Trim().Equals("1"))
                            {
                                // RemoveEmptyEntries drops empty pieces, so "Red,,Blue" gives two
                                // values and a value made only of commas gives none.
                                saValues = oDsCustomCharValues.Tables[0].Rows[tempIndex]["CHAR_VALUE"].ToString().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                if (oDsCustomCharValues.Tables[0].Columns.Contains("CHAR_VALUE_ID"))
                                    saLov_id = oDsCustomCharValues.Tables[0].Rows[tempIndex]["CHAR_VALUE_ID"].ToString().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                if (saValues != null && saValues.Length != 0)
                                {
                                    // Values and ids are paired by position: CHAR_VALUE "Red,Blue"
                                    // with CHAR_VALUE_ID "4,7" yields rows (Red, 4) and (Blue, 7).
                                    // If the id list is shorter, the index throws, the method
                                    // returns -1, and rows added so far stay in oDtCustom.
                                    if (saLov_id != null && saLov_id.Length != 0)
                                    {
                                        for (int tempIndex1 = 0; tempIndex1 < saValues.Length; tempIndex1++)
                                        {
                                            newRow = oDtCustom.NewRow();
                                            newRow["PROCESS_ID"] = iDocid;
                                            newRow["OBJECT_ID"] = iDocid;  
                                            newRow["OBJECT_TYPE"] = 0;
                                            newRow["CHAR_FIELD"] = oDsCustomCharValues.Tables[0].Rows[tempIndex]["FIELD_NAME"];
                                            // LOV_TYPE is 1 in this branch, so a date
                                            // characteristic is formatted piece by piece. The
                                            // free-hand checks elsewhere exclude drop-downs from
                                            // this formatting.
                                            if (oDsCustomCharValues.Tables[0].Rows[tempIndex]["DATA_TYPE"].ToString().Trim() == "3" && saValues[tempIndex1].ToString().Length > 0)
                                                newRow["CHAR_VALUE"] = System.Convert.ToDateTime(saValues[tempIndex1].ToString()).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                            else
                                                newRow["CHAR_VALUE"] = saValues[tempIndex1].ToString();
                                            newRow["LOV_ID"] = saLov_id[tempIndex1].ToString();
                                            oDtCustom.Rows.Add(newRow);
                                        }
                                    }
                                    else
                                    {
                                        // Without ids, the whole CHAR_VALUE, commas included, goes
                                        // into one row with no LOV_ID. The LOV_TYPE test in the
                                        // condition below cannot hold here, so the text is copied
                                        // as it is.
                                        newRow = oDtCustom.NewRow();
                                        newRow["PROCESS_ID"] = iDocid;
                                        newRow["OBJECT_ID"] = iDocid; 
                                        newRow["OBJECT_TYPE"] = 0;
                                        newRow["CHAR_FIELD"] = oDsCustomCharValues.Tables[0].Rows[tempIndex]["FIELD_NAME"];

                                        if (oDsCustomCharValues.Tables[0].Rows[tempIndex]["DATA_TYPE"].ToString().Trim() == "3" && !oDsCustomCharValues.Tables[0].Rows[tempIndex]["LOV_TYPE"].ToString().Trim().Equals("1") && oDsCustomCharValues.Tables[0].Rows[tempIndex]["CHAR_VALUE"].ToString().Length > 0)
                                            newRow["CHAR_VALUE"] = System.Convert.ToDateTime(oDsCustomCharValues.Tables[0].Rows[tempIndex]["CHAR_VALUE"]).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                        else
                                            newRow["CHAR_VALUE"] = oDsCustomCharValues.Tables[0].Rows[tempIndex]["CHAR_VALUE"];
                                        
                                        oDtCustom.Rows.Add(newRow);
                                    }
                                }
                                else
                                {
                                    // A drop-down whose value splits into nothing still gets a row
                                    // with an empty CHAR_VALUE, so each characteristic of table 0
                                    // appears in oDtCustom.
                                    newRow = oDtCustom.NewRow();
                                    newRow["PROCESS_ID"] = iDocid;
                                    newRow["OBJECT_ID"] = iDocid;
                                    newRow["OBJECT_TYPE"] = 0;
                                    newRow["CHAR_FIELD"] = oDsCustomCharValues.Tables[0].Rows[tempIndex]["FIELD_NAME"];
                                    newRow["CHAR_VALUE"] = "";
                                    oDtCustom.Rows.Add(newRow);
                                }
                            }
                            else
                            {
                                // A free-hand characteristic gives exactly one row. A non-empty
                                // DATA_TYPE 3 value is rewritten as yyyy/MM/dd HH:mm; if the cell
                                // is not a date, Convert.ToDateTime throws and the method ends
                                // with -1.
                                newRow = oDtCustom.NewRow();
                                newRow["PROCESS_ID"] = iDocid;
                                newRow["OBJECT_ID"] = iDocid;
                                newRow["OBJECT_TYPE"] = 0;
                                newRow["CHAR_FIELD"] = oDsCustomCharValues.Tables[0].Rows[tempIndex]["FIELD_NAME"];
                                if (oDsCustomCharValues.Tables[0].Rows[tempIndex]["DATA_TYPE"].ToString().Trim() == "3" && !oDsCustomCharValues.Tables[0].Rows[tempIndex]["LOV_TYPE"].ToString().Trim().Equals("1") && oDsCustomCharValues.Tables[0].Rows[tempIndex]["CHAR_VALUE"].ToString().Length > 0)
                                    newRow["CHAR_VALUE"] = System.Convert.ToDateTime(oDsCustomCharValues.Tables[0].Rows[tempIndex]["CHAR_VALUE"]).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                else
                                    newRow["CHAR_VALUE"] = oDsCustomCharValues.Tables[0].Rows[tempIndex]["CHAR_VALUE"];
                                oDtCustom.Rows.Add(newRow);
                            }                                                        
                        }                        
                    }
                }
                iRetVal = 1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
            }
            return iRetVal;
        }

        /// <summary>
        /// Saves custom characteristics using Nucleus API.
        /// </summary>
        /// <param name="ObjID">Holds the Object ID for which to save custom characteristics.</param>
        /// <param name="ObjType">Holds the Object Type for which to save custom characteristics.</param>
        /// <param name="oDsCharValues">Holds the custom property values.</param>
        /// <param name="rsErr">Outputs error, if any.</param>
        /// <returns>-1 if function fails, 1 if successful.</returns>
        private int SaveCustomChar_NucleusIntegrated(int ObjID, int ObjType, int iRev_NO, ref DataSet oDsCharValues, ref string rsErr)
        {
            // Builds the input DataSet for the gateway's SaveCustomProperties call instead of
            // writing SQL. It adds one INPUT_MAIN row for the object and one INPUT_PROPERTIES row
            // per value or per chosen LOV entry. Drop-down picks are checked against the LOV
            // catalog first, and any unknown display text fails the save before the gateway is
            // called.
            int iRetVal = -1;
            try
            {                
                #region ObjectType Conversion
                //This is for reading Custom Property Defaults if any
                //Enumerators in Nucleus is different from FENVAREN for this Object Types 
                int iRelatedObject = ObjType;
                // iRelatedObject is used only for the LOV catalog query; the object key sent to
                // the gateway keeps the original ObjType. The five listed types map to their
                // paired types, e.g. DEPARTMENT to SAMPLEDEPARTMENT and SAMPLEPROJECT to PROJECT.
                // Every other type passes through unchanged.
                if (ObjType == (int)NucleusEnumerators.NMCObject.DEPARTMENT)
                    iRelatedObject = (int)NucleusEnumerators.NMCObject.SAMPLEDEPARTMENT;
                else if (ObjType == (int)NucleusEnumerators.NMCObject.SPECIFICATION)
                    iRelatedObject = (int)NucleusEnumerators.NMCObject.SAMPLESPEC;
                else if (ObjType == (int)NucleusEnumerators.NMCObject.USER)
                    iRelatedObject = (int)NucleusEnumerators.NMCObject.SAMPLEUSER;
                else if (ObjType == (int)NucleusEnumerators.NMCObject.SAMPLEPROJECT)
                    iRelatedObject = (int)NucleusEnumerators.NMCObject.PROJECT;
                else if (ObjType == (int)NucleusEnumerators.NMCObject.SAMPLESTAGE)
                    iRelatedObject = (int)NucleusEnumerators.NMCObject.WORKFLOWSTAGE;
                #endregion

                DataSet oDsCustomProperties = new DataSet();
                string[] saLovQuery = new string[1];
                string sErr1 = string.Empty;
                // Loads every drop-down LOV entry of the classes linked to the related object
                // type. The LEFT JOIN keeps entries that have no CUSTOM_PROJECT_LOV row for
                // iOrderID, with ORDER_ID null. A later filter on ORDER_ID therefore narrows the
                // lookup to entries tied to that order.
                saLovQuery[0] = string.Format(@"*, SELECT CLM.LOV_ID,CCM.CLASS_ID,CLM.CHAR_ID, CPV.ORDER_ID,CLM.LOV_VALUE, CLM.LOV_DESCRIPTION,CLM.LOV_DISPLAY
                        FROM CUSTOM_LOV_MSTR CLM 
                        INNER JOIN CUSTOM_CHAR_MSTR CM  ON CM.CHAR_ID=CLM.CHAR_ID  
                        INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCM ON CCM.CLASS_ID=CLM.CLASS_ID AND  CCM.CHAR_ID=CLM.CHAR_ID  
                        INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK CCL ON CCL.CLASS_ID=CCM.CLASS_ID AND CCL.OBJ_TYPE={0}
                        left JOIN CUSTOM_PROJECT_LOV CPV on CPV.LOV_ID=CLM.LOV_ID AND CPV.ORDER_ID={1} 
                        WHERE CM.LOV_TYPE=1", iRelatedObject, iOrderID);


                // A GetData result other than 1 fails the save. An empty error text is replaced by
                // a fixed message, so the caller still receives a reason.
                if (oTools.GetData(oTools.Native, saLovQuery, ref oDsCustomProperties, ref sErr1) != 1)
                {
                    if (sErr1.Trim().Length == 0) { sErr1 = "Failed to retrieve custom property details"; }
                    throw new Exception(sErr1);
                }

                if (oDsCustomProperties == null || oDsCustomProperties.Tables.Count <= 0)
                    throw new Exception("Failed to retrieve custom property details");

                string sErr = string.Empty;
                DataSet oDsNInputData = new DataSet();
                string[] saLovValues = null;
                //Get schema of the method 'SaveCustomProperties'
                cCustomProperties oCusPropsGateway = new cCustomProperties(ref oTools);
                NucleusEnumerators.ReturnCode_Nucleus rCode = NucleusEnumerators.ReturnCode_Nucleus.RETURN_FAIL;
                // The gateway supplies the empty input tables. At least two are required, because
                // INPUT_MAIN and INPUT_PROPERTIES are then addressed by name.
                rCode = oCusPropsGateway.GetSchemaSaveCustomProperties(ref oDsNInputData, ref sErr);
                if (rCode == NucleusEnumerators.ReturnCode_Nucleus.RETURN_FAIL)
                {
                    throw new Exception(WMsg.MsgManager.GetMessage("M_5988"));
                }
                if (oDsNInputData == null || oDsNInputData.Tables.Count < 2)
                    throw new Exception(WMsg.MsgManager.GetMessage("M_5988"));
                // When oDsCharValues has no tables, nothing is added, and the gateway is still
                // called with the empty schema tables.
                if (oDsCharValues.Tables.Count > 0)
                {                    
                    DataRow drNew;
                    string sCharName = string.Empty;
                    string sCharVal = string.Empty;
                    string sLov = string.Empty;
                    string sFieldName = string.Empty;
                    string sInvalidLov = string.Empty;
                    int iCharID = 0;
                    int iClassID = 0;
                    int iMandatory = 0;
                    int iLOVType = 0;
                    int iDataType = 0;
                    DataRow[] drSelect = null;
                    DataRow dr = null;
                    Boolean bUseOrderID = false;
                    DataRow[] drSelectNew = null;


                    // PROCESS_ID is 1 here and on every INPUT_PROPERTIES row built below.
                    // OBJECT_REV_NO carries the revision being saved.
                    drNew = oDsNInputData.Tables["INPUT_MAIN"].NewRow();
                    drNew["PROCESS_ID"] = 1;
                    drNew["OBJECT_TYPE"] = ObjType;
                    drNew["OBJECT_ID"] = ObjID;
                    drNew["OBJECT_REV_NO"] = iRev_NO;                    
                    oDsNInputData.Tables["INPUT_MAIN"].Rows.Add(drNew);                    

                    // Every per-row local is reset on each pass, so nothing from the previous
                    // characteristic carries over.
                    for (int tempIndex = 0; tempIndex < oDsCharValues.Tables[0].Rows.Count; tempIndex++)
                    {
                        dr = oDsCharValues.Tables[0].Rows[tempIndex];
                        sCharName = string.Empty;
                        sCharVal = string.Empty;
                        sLov = string.Empty;
                        sFieldName = string.Empty;
                        iCharID = 0;
                        iClassID = 0;
                        iMandatory = 0;
                        iLOVType = 0;
                        iDataType = 0;
                        sCharName = dr["CHAR_NAME"].ToString();
                        sCharVal = dr["CHAR_VALUE"].ToString().Trim();
                        sFieldName = dr["FIELD_NAME"].ToString();                        
                        // ConvertToInt turns the id cells into numbers, which are placed unquoted
                        // in the DataTable.Select filters below.
                        iCharID = oTools.ConvertToInt(dr["CHAR_ID"].ToString());
                        iClassID = oTools.ConvertToInt(dr["CLASS_ID"].ToString());
                        // When the table has an IS_MANDATORY_WF column, it is read in place of
                        // IS_MANDATORY.
                        if (oDsCharValues.Tables[0].Columns.Contains("IS_MANDATORY_WF"))
                            iMandatory = oTools.ConvertToInt(dr["IS_MANDATORY_WF"].ToString());
                        else
                            iMandatory = oTools.ConvertToInt(dr["IS_MANDATORY"].ToString());
                        iLOVType = oTools.ConvertToInt(dr["LOV_TYPE"].ToString());
                        iDataType = oTools.ConvertToInt(dr["DATA_TYPE"].ToString());
                        bUseOrderID = false;
                        // For a drop-down with a value, each comma-separated display text becomes
                        // its own INPUT_PROPERTIES row with a LOV_ID. An empty drop-down value
                        // falls through to the free-hand branch and is sent as an empty string.
                        if (iLOVType == 1 && sCharVal.Length > 0) //Free Hand = 0, LOV=1
                        {
                            saLovValues = sCharVal.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                            // Reached when the value holds only commas, such as ",,". One row with
                            // an empty value is sent.
                            if (saLovValues.Length == 0)
                            {                                
                                drNew = oDsNInputData.Tables["INPUT_PROPERTIES"].NewRow();
                                drNew["PROCESS_ID"] = 1;
                                drNew["CHAR_FIELD"] = dr["FIELD_NAME"].ToString();
                                drNew["CHAR_VALUE"] = string.Empty;
                                oDsNInputData.Tables["INPUT_PROPERTIES"].Rows.Add(drNew);
                            }
                            else
                            {
                                // Order-specific entries are used only when iOrderID is positive
                                // and the catalog holds at least one entry for this characteristic
                                // and class under that order. Otherwise the lookups ignore
                                // ORDER_ID and can match any entry of the class.
                                if (iOrderID > 0)
                                {
                                    if (oDsCustomProperties.Tables[0].Select(@"CHAR_ID=" + iCharID + " AND CLASS_ID=" + iClassID + " AND ORDER_ID=" + iOrderID).Length > 0)
                                        bUseOrderID = true;
                                }

                                for (int tempIndex1 = 0; tempIndex1 < saLovValues.Length; tempIndex1++)
                                {
                                    sLov = saLovValues[tempIndex1];
                                    if (bUseOrderID)
                                    {                                        
                                        // Matching is by LOV_DISPLAY text; CompileSQL is applied
                                        // to the text before it is quoted inside the filter
                                        // expression.
                                        drSelect = oDsCustomProperties.Tables[0].Select(@"CHAR_ID=" + iCharID + " AND CLASS_ID=" + iClassID + " AND ORDER_ID=" + iOrderID +" AND LOV_DISPLAY='" +oTools.CompileSQL(sLov)+"'");
                                    }
                                    else
                                    {                                        
                                        drSelect = oDsCustomProperties.Tables[0].Select(@"CHAR_ID=" + iCharID + " AND CLASS_ID=" + iClassID + " AND LOV_DISPLAY='" + oTools.CompileSQL(sLov)+"'");
                                    }
                                    

                                    if (drSelect.Length > 0)
                                    {
                                        drSelectNew = null;
                                        // A LOV_DETAILS table sent with the values supplies the
                                        // LOV_ID when it has a row for the same characteristic,
                                        // class and display text. Otherwise the first catalog
                                        // match supplies it.
                                        if (oDsCharValues != null && oDsCharValues.Tables.Count > 0 && oDsCharValues.Tables.Contains("LOV_DETAILS")
                                            && oDsCharValues.Tables["LOV_DETAILS"].Columns.Contains("LOV_ID"))
                                            drSelectNew = oDsCharValues.Tables["LOV_DETAILS"].Select("CHAR_ID=" + iCharID + " AND CLASS_ID=" + iClassID + " AND LOV_DISPLAY='" + oTools.CompileSQL(sLov)  + "'");

                                        drNew = oDsNInputData.Tables["INPUT_PROPERTIES"].NewRow();
                                        drNew["PROCESS_ID"] = 1;
                                        drNew["CHAR_FIELD"] = dr["FIELD_NAME"].ToString();
                                        drNew["CHAR_VALUE"] = sLov;
                                        if (drSelectNew != null && drSelectNew.Length > 0)
                                            drNew["LOV_ID"] = drSelectNew[0]["LOV_ID"];
                                        else
                                            drNew["LOV_ID"] = drSelect[0]["LOV_ID"];
                                        oDsNInputData.Tables["INPUT_PROPERTIES"].Rows.Add(drNew);
                                    }
                                    else
                                    {
                                        // The first unknown display text ends this
                                        // characteristic's loop with one message. Other
                                        // characteristics are still processed, so every
                                        // characteristic with an unknown entry is reported in a
                                        // single error.
                                        sInvalidLov = sInvalidLov + "Invalid LOV given for " + sCharName + ". ";
                                        break;
                                    }
                                }
                            }                            
                        }
                        else
                        {
                            drNew = oDsNInputData.Tables["INPUT_PROPERTIES"].NewRow();
                            drNew["PROCESS_ID"] = 1;
                            drNew["CHAR_FIELD"] = dr["FIELD_NAME"].ToString();

                            // DATA_TYPE 3 text is rewritten as yyyy/MM/dd HH:mm. Other non-empty
                            // text is sent untrimmed, and an empty or whitespace-only value is
                            // sent as an empty string.
                            if (iDataType == 3 && sCharVal.Length > 0)
                                drNew["CHAR_VALUE"] = System.Convert.ToDateTime(dr["CHAR_VALUE"].ToString().Trim()).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                            else if (sCharVal.Length > 0)
                                drNew["CHAR_VALUE"] = dr["CHAR_VALUE"].ToString();
                            else if (sCharVal.Length == 0)
                            {
                                drNew["CHAR_VALUE"] = string.Empty;
                            }
                            oDsNInputData.Tables["INPUT_PROPERTIES"].Rows.Add(drNew);
                        }
                    }
                    // Any invalid LOV aborts here, before the gateway is called, so none of the
                    // values are saved.
                    if (sInvalidLov.Length > 0)
                        throw new Exception(sInvalidLov);
                }
                
                // Only RETURN_FAIL from the gateway counts as failure, with sErr as the message;
                // any other return code is treated as success.
                rCode = NucleusEnumerators.ReturnCode_Nucleus.RETURN_FAIL;
                //Call Save CUstom Properties Method
                rCode = oCusPropsGateway.SaveCustomProperties(ref oDsNInputData, ref sErr);
                if (rCode == NucleusEnumerators.ReturnCode_Nucleus.RETURN_FAIL)
                {
                    iRetVal = -1;
                    throw new Exception(sErr);
                }
                iRetVal = 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
            }
            return iRetVal;
        }

        /// <summary>
        /// Saves the custom characteristic values of an object (CHAR_VALUE of each row of table 0, and
        /// the LOV picks of a CHAR_LOV table): on the client when the transaction was started there,
        /// else through the Nucleus APIs.
        /// </summary>
        /// <returns>-1 if function fails, 1 if function succeeds.</returns>
        public int SaveCustomChar(int ObjID, int ObjType, int iRev_NO, ref DataSet oDsCharValues, ref string rsErr)
        {
            // TransactionStatus 1 routes the save to direct SQL, and any other value routes it
            // through the gateway. The helper's result and rsErr are handed back unchanged.
            int iRetVal = -1;
            try
            {
                if (oTools.TransactionStatus == 1)//Transactions is started by FENVAREN
                    iRetVal = SaveCustomChar_Client(ObjID, ObjType, iRev_NO, ref oDsCharValues, ref rsErr);
                else
                    iRetVal = SaveCustomChar_NucleusIntegrated(ObjID, ObjType, iRev_NO, ref oDsCharValues, ref rsErr);
            }
            catch (Exception ex)
            {
                // The helpers report their errors through rsErr. This box shows an exception that
                // escapes them, and the method then returns -1.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            return iRetVal;
        }

        /// <summary>
        /// Revises the custom characteristic for the specified object. This function
        /// will move the existing characteristic values for the object to the Revision
        /// table and increment the object's revision number.
        /// </summary>
        /// <param name="ObjID">Object ID for which to revise the characteristics</param>
        /// <param name="ObjType">Object type for which to revise the characteristics</param>
        /// <param name="rsErr">Error, if any.</param>
        /// <returns>-1 if function fails, 1 if function succeeds.</returns>
        public int ReviseCustomChar(int ObjID, int ObjType, ref string rsErr)
        {
            int iRetVal = -1;
            try
            {
                // Status 1 routes the revision to direct SQL; any other value routes it through
                // the gateway's ReviseCustomProperties.
                if (oTools.TransactionStatus == 1)//Transactions is started by FENVAREN
                {
                    iRetVal = ReviseCustomChar_Client(ObjID, ObjType, ref rsErr);
                }
                else
                {
                    //API Calls, as Transaction is started through Integration
                    iRetVal = ReviseCustomChar_NucleusIntegrated(ObjID, ObjType, ref rsErr);
                }
            }
            catch (Exception ex)
            {
                // As in SaveCustomChar, only an exception escaping the helper reaches this box,
                // and -1 is returned.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            return iRetVal;
        }

        /// <summary>
        /// Revises the custom characteristic for the specified object on the Client. If transaction is started through Client, else calls API
        /// </summary>
        /// <param name="ObjID">Object ID for which to revise the characteristics</param>
        /// <param name="ObjType">Object type for which to revise the characteristics</param>
        /// <param name="rsErr">Error returned in case Fails</param>
        /// <returns>-1 if function fails, 1 if function succeeds</returns>
        private int ReviseCustomChar_Client(int ObjID, int ObjType, ref string rsErr)
        {
            // Copies the object's current characteristic row and LOV rows into their revision
            // tables, then raises OBJECT_REV_NO by one in both current tables. Finally it calls
            // InheritCustomProperties, whose result becomes the return value.
            int iRetVal = -1;
            string[] saQuery = new string[4];
            string[] saQueryResult = new string[4];
            string sTableCurrent = string.Empty;
            string sTableRevision = string.Empty;

            try
            {
                sTableRevision = oTools.GetCustomObjectTableName(ObjType, true);
                sTableCurrent = oTools.GetCustomObjectTableName(ObjType, false);

                // The copies run before the increments, so the revision tables keep the old
                // number: rows at revision 2 are archived as 2 and the current rows become 3. The
                // filters match every row of the object whatever its revision. INSERT ... SELECT *
                // needs the revision table to have the same columns in the same order as the
                // current table.
                saQuery[0] = "INSERT INTO " + sTableRevision + " SELECT * FROM " + sTableCurrent + " WHERE OBJECT_TYPE = " + ObjType + " AND OBJECT_ID = " + ObjID;
                saQuery[1] = "UPDATE " + sTableCurrent + " SET OBJECT_REV_NO = OBJECT_REV_NO + 1 WHERE OBJECT_TYPE = " + ObjType + " AND OBJECT_ID = " + ObjID;
                saQuery[2] = "INSERT INTO CUSTOM_OBJECT_CHAR_LOV_VALUES_REV (OBJECT_TYPE, OBJECT_ID, OBJECT_REV_NO, CHAR_ID, LOV_ID) \r\n                                SELECT OBJECT_TYPE, OBJECT_ID, OBJECT_REV_NO, CHAR_ID, LOV_ID FROM CUSTOM_OBJECT_CHAR_LOV_VALUES WHERE OBJECT_TYPE = " + ObjType + " AND OBJECT_ID = " + ObjID;
                saQuery[3] = "UPDATE CUSTOM_OBJECT_CHAR_LOV_VALUES SET OBJECT_REV_NO = OBJECT_REV_NO + 1 WHERE OBJECT_TYPE = " + ObjType + " AND OBJECT_ID = " + ObjID;

                // All four statements go to ExecuteSQL in one call. Any result other than 1 stops
                // the method before InheritCustomProperties runs.
                iRetVal = oTools.ExecuteSQL(oTools.Native, saQuery, ref saQueryResult, ref rsErr);
                if (iRetVal != 1)
                    throw new Exception("Failed to revise custom characteristics. ERROR : " + rsErr);

                iRetVal = InheritCustomProperties(ObjID, ObjType, ref rsErr);
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
            }
            return iRetVal;
        }

         /// <summary>
        /// Revises the custom characteristics using Nucleus APIs
        /// </summary>
        /// <param name="ObjID">Holds the Object ID for which to Revise the custom characteristics.</param>
        /// <param name="ObjType">Holds the Object Type for which to Revise the custom characteristics.</param>
        /// <param name="rsErr">Outputs error, if any.</param>
        /// <returns>-1 if function fails, 1 if successful.</returns>
        private int ReviseCustomChar_NucleusIntegrated(int ObjID, int ObjType, ref string rsErr)
        {
            // Sends only ObjType and ObjID to the gateway's ReviseCustomProperties. No revision
            // number is supplied, and the object type is not remapped as it is in the save path.
            int iRetVal = -1;
            try
            {
                string sErr = string.Empty;
                DataSet oDsNInputData = new DataSet();
                cCustomProperties oCusPropsGateway = new cCustomProperties(ref oTools);
                NucleusEnumerators.ReturnCode_Nucleus rCode = NucleusEnumerators.ReturnCode_Nucleus.RETURN_FAIL;
                // Get Schema of method 'ReviseCustomProperties'
                rCode = oCusPropsGateway.GetSchemaReviseCustomProperties(ref oDsNInputData, ref sErr);                
                // When the schema cannot be fetched, a fixed message is raised instead of sErr.
                if (rCode == NucleusEnumerators.ReturnCode_Nucleus.RETURN_FAIL)
                {
                    throw new Exception(WMsg.MsgManager.GetMessage("M_5988"));
                }

                DataRow drNew;
                // INPUT_MAIN must exist in the returned schema, because it is addressed by name
                // with no table-count check.
                drNew = oDsNInputData.Tables["INPUT_MAIN"].NewRow();
                drNew["PROCESS_ID"] = 1;
                drNew["OBJECT_TYPE"] = ObjType;
                drNew["OBJECT_ID"] = ObjID;
                oDsNInputData.Tables["INPUT_MAIN"].Rows.Add(drNew);

                rCode = NucleusEnumerators.ReturnCode_Nucleus.RETURN_FAIL;
                //Call Revise CUstom Properties Method
                rCode = oCusPropsGateway.ReviseCustomProperties(ref oDsNInputData, ref sErr);
                // Only RETURN_FAIL counts as failure, with the gateway's sErr as the message
                // passed to rsErr; any other code returns 1.
                if (rCode == NucleusEnumerators.ReturnCode_Nucleus.RETURN_FAIL)
                {
                    iRetVal = -1;
                    throw new Exception(sErr);
                }
                iRetVal = 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
            }
            return iRetVal;
        }
        #endregion
    }
}
