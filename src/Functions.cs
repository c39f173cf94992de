/*
 * Opens the modal custom-property dialog for an order or an order system, counts the property
 * characteristics that apply to an order, lists property classes and checks search values against
 * their declared type and width. SetOrderProperties first calls GetNumberOfCharForProject and
 * builds the dialog only when at least one characteristic applies. The two
 * SetOrderSystemProperties overloads go straight to the dialog. Each method returns 1 on success
 * and -1 on failure, with the message in rsErr. The result code iRet, the query array sSql, the
 * scratch column ocol and the dialog oPropValues are instance fields shared by the methods rather
 * than locals.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;
using WMsg;

namespace CustomProperties
{
    public class Functions
    {
        #region VARIABLES

        public const int Document = 1;
        /// <summary>
        /// Holds the last dialog built; each Set method disposes it and replaces it with a new one.
        /// </summary>
        private frmPropertyValuesNew oPropValues = null;
        private Tools oTools = null;
        /// <summary>
        /// Holds the query batch handed to oTools.GetData; each method that queries replaces the
        /// array before use.
        /// </summary>
        private string[] sSql = null;
        private string[] sStatus = null;
        private DataSet oDsDocumentProperties = new DataSet();
        private DataSet oDsTaskProperties = new DataSet();
        private DataSet oDsOrderProperties = new DataSet();
        private DataSet oDsPartGroupProperties = new DataSet();
        private string sPartGroupCode = "";
        private string sPartNumber = "";
        private string sErr = "";
        private string sDate = "";
        private string sqlString = "";

        private int iDocument_Id = 0;
        private int iOrder_Id = 0;
        private int iTask_Id = 0;
        private int iWBS_Id = 0;
        /// <summary>
        /// Shared result code set by the order, count and class methods.
        /// ValidateCustomPropertiesForSearch declares its own local iRet, so it leaves this field
        /// untouched.
        /// </summary>
        private int iRet = 0;
        /// <summary>
        /// Scratch column, reused each time GetNumberOfCharForProject adds a missing column.
        /// </summary>
        private DataColumn ocol = null;
        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// Keeps the caller's Tools instance, which supplies database access, messages, the login
        /// name and error logging to every method.
        /// </summary>
        public Functions(ref Tools roTools)
        {
            oTools = roTools;        
        }

        #endregion FUNCTIONS

        #region FUNCTIONS

        /// <summary>
        /// Shows the order's property dialog only when at least one characteristic applies to the
        /// order. Returns -1 when the count fails, 1 when the count is zero (after an information
        /// box, with no dialog), and 1 after the dialog closes. AllowEdit is passed unchanged to
        /// the dialog.
        /// </summary>
        public int SetOrderProperties(int Order_ID, int AllowEdit, ref string rsErr)
        {
            iOrder_Id = Order_ID;
            iRet = -1;
            int iNumberOfChars = 0;
            iRet = GetNumberOfCharForProject(this.iOrder_Id, ref iNumberOfChars, ref rsErr);
            // A failed count has already filled rsErr, so it is passed straight back without
            // showing anything.
            if (iRet == -1)
                return iRet;
            if (iNumberOfChars <= 0)
            {
                MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_2103"), 510004, true) + System.Environment.NewLine + this.sErr, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                // With no characteristics the call still returns 1, the same value as after a
                // shown dialog.
                iRet = 1;
                return iRet;
            }

            try
            {
                // The dialog is built again on each call, so it uses the order id and edit flag
                // passed in.
                if (oPropValues != null && !oPropValues.IsDisposed)
                {
                    oPropValues.Dispose();
                }
                if (oPropValues == null || oPropValues.IsDisposed)
                {
                    // This call uses the constructor form with the id first and the "ORDER" tag;
                    // the order-system methods use the form with the tag first.
                    oPropValues = new frmPropertyValuesNew(ref oTools, iOrder_Id, "ORDER", AllowEdit);
                }
                oPropValues.WindowState = FormWindowState.Normal;
                // ShowDialog blocks until the user closes the form, so iRet becomes 1 only
                // afterwards.
                oPropValues.ShowDialog();
                iRet = 1;
            }
            catch (Exception errmsg)
            {
                // Any failure while building or showing the dialog returns -1 with the exception
                // text. A failure inside logging is ignored, so the original message survives.
                this.iRet = -1;
                rsErr = errmsg.Message;
                try
                {
                    this.oTools.ErrorLog(errmsg.ToString(), errmsg.Message, "", "Functions", "CustomProperties");
                }
                catch
                { }
            }
            return iRet;
        }

        /// <summary>
        /// Counts the characteristics that apply to orders, choosing its query by oTools.DB_Type.
        /// iNumberOfChars gets the row count of the first result table, or 0 when there is none.
        /// The permissions and values merged on the Oracle path stay in the local DataSet and are
        /// discarded.
        /// </summary>
        private int GetNumberOfCharForProject(int iObjID, ref int iNumberOfChars, ref string rsErr)
        {
            this.iRet = -1;
            DataSet ds = new DataSet();
            try
            {
                // On Oracle, three queries run in one GetData call and come back as tables 0, 1
                // and 2. These are the characteristic definitions of classes marked ISORDER = 1,
                // the view and edit rights for the user's login groups, and the values saved for
                // this order.
                if (this.oTools.DB_Type == Enumerators.ControlData.DatabaseType.Oracle)//Oracle
                {
                    sqlString = "";

                    this.sSql = new string[3];
                    this.sSql[0] = "*,SELECT CLASS_MSTR.CL_ID, CLASS_MSTR.CL_DESCR, CHAR_MSTR.CH_ID, CHAR_MSTR.CAPTION, CHAR_MSTR.DATA_TYPE, CHAR_MSTR.DATA_WIDTH, " +
                        "CHAR_MSTR.DEFAULT_VALUE, CHAR_MSTR.DECIMAL_WIDTH, CHAR_MSTR.MANDATORY, CHAR_MSTR.LOV, OBJ_TYPE_CLASS.DOCTYP_CODE, OBJ_TYPE_CLASS.TSKTYP_ID, OBJ_TYPE_CLASS.ORDTYP_ID, " +
                        "OBJ_TYPE_CLASS.PARTGROUP_CODE, OBJ_TYPE_CLASS.PART_NUMBER, OBJ_TYPE_CLASS.ISWBS, OBJ_TYPE_CLASS.ISORDER " +
                        "FROM CLASS_CHAR_MSTR INNER JOIN OBJ_TYPE_CLASS ON CLASS_CHAR_MSTR.CL_ID = OBJ_TYPE_CLASS.CL_ID " +
                        "INNER JOIN CLASS_MSTR ON CLASS_CHAR_MSTR.CL_ID = CLASS_MSTR.CL_ID INNER JOIN CHAR_MSTR ON CLASS_CHAR_MSTR.CH_ID = CHAR_MSTR.CH_ID " +
                        " WHERE (OBJ_TYPE_CLASS.ISORDER =1)";

                    this.sSql[1] = "*,SELECT LOGIN_GROUP, VIEW_PERMIT, EDIT_PERMIT, CL_ID, CH_ID FROM OT_CLS_CHR_SECURITY WHERE (LOGIN_GROUP IN " +
                        "(SELECT GROUP_CODE FROM  USERS_IN_GROUP WHERE  (LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "')))";
                    this.sSql[2] = "*,SELECT ORDER_ID, CL_ID, CH_ID, CH_VALUE FROM CHR_VALUES_PROJECT WHERE (ORDER_ID =" + iObjID + ")";
                    iRet = oTools.GetData(this.oTools.Native, this.sSql, ref ds, ref rsErr);
                    // A negative result is raised as an exception, so the catch below logs it and
                    // returns -1.
                    if (iRet < 0)
                    {
                        throw new Exception(rsErr);
                    }
                    // The definitions query selects no permission or value columns, so they are
                    // added with defaults. A characteristic without a security row stays viewable
                    // and editable (1), and one without a saved value reads as an empty string.
                    if (!ds.Tables[0].Columns.Contains("VIEW_PERMIT"))
                    {
                        ocol = new DataColumn();
                        ocol.ColumnName = "VIEW_PERMIT";
                        ocol.DataType = System.Type.GetType("System.Decimal");
                        ocol.DefaultValue = 1;
                        ds.Tables[0].Columns.Add(ocol);
                        ds.AcceptChanges();
                    }

                    if (!ds.Tables[0].Columns.Contains("EDIT_PERMIT"))
                    {
                        ocol = new DataColumn();
                        ocol.ColumnName = "EDIT_PERMIT";
                        ocol.DataType = System.Type.GetType("System.Decimal");
                        ocol.DefaultValue = 1;
                        ds.Tables[0].Columns.Add(ocol);
                        ds.AcceptChanges();
                    }

                    if (!ds.Tables[0].Columns.Contains("CH_VALUE"))
                    {
                        ocol = new DataColumn();
                        ocol.ColumnName = "CH_VALUE";
                        ocol.DataType = System.Type.GetType("System.String");
                        ocol.DefaultValue = "";
                        ds.Tables[0].Columns.Add(ocol);
                        ds.AcceptChanges();
                    }

                    DataRow[] oRows, drSec;
                    // Each definition row takes the first security row and the first saved value
                    // with the same CL_ID and CH_ID; later matches are ignored. For example, a row
                    // with CL_ID 3 and CH_ID 7 takes its rights from the first table 1 row
                    // matching "CL_ID=3 AND CH_ID=7".
                    foreach (DataRow oDr in ds.Tables[0].Rows)
                    {
                        // The ids are converted to int before the filter is built, so a
                        // non-numeric id throws and the count ends with -1.
                        oRows = ds.Tables[1].Select("CL_ID=" + Convert.ToInt32(oDr["CL_ID"].ToString()) + " AND CH_ID=" + Convert.ToInt32(oDr["CH_ID"].ToString()));
                        if (oRows.Length > 0)
                        {
                            oDr["VIEW_PERMIT"] = Convert.ToInt32(oRows[0]["VIEW_PERMIT"].ToString());
                            oDr["EDIT_PERMIT"] = Convert.ToInt32(oRows[0]["EDIT_PERMIT"].ToString());
                            ds.AcceptChanges();
                        }

                        drSec = ds.Tables[2].Select("CL_ID=" + Convert.ToInt32(oDr["CL_ID"].ToString()) + " AND CH_ID=" + Convert.ToInt32(oDr["CH_ID"].ToString()));
                        if (drSec.Length > 0)
                        {
                            oDr["CH_VALUE"] = drSec[0]["CH_VALUE"].ToString();
                            ds.AcceptChanges();
                        }
                    }
                }

                // On SQL Server, a single stored procedure call receives the login name and the
                // order id, and its first table is counted below. Only a result of exactly -1
                // stops here.
                if (this.oTools.DB_Type == Enumerators.ControlData.DatabaseType.MicrosoftSqlServer)// SqlServer
                {
                    sqlString = "";

                    this.sSql = new string[1];
                    sqlString = "exec CHAR_SECURITY_PROJECT @sLoginName =  N'" + oTools.CompileSQL(this.oTools.LoginName) + "',@iOrderID = " + iObjID;
                    this.sSql[0] = "*," + sqlString;
                    iRet = oTools.GetData(this.oTools.Native, this.sSql, ref ds, ref rsErr);
                    if (iRet == -1)
                    {
                        return -1;
                    }
                }

                // Any other database type leaves ds without tables, which counts as 0. For
                // example, four definition rows give iNumberOfChars = 4.
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    iNumberOfChars = ds.Tables[0].Rows.Count;
                }
                else
                {
                    iNumberOfChars = 0;
                }
            }
            catch (Exception errmsg)
            {
                // Errors set rsErr and return -1, leaving iNumberOfChars as it was when the
                // exception hit.
                rsErr = errmsg.Message;
                this.iRet = -1;
                try
                {
                    this.oTools.ErrorLog(errmsg.ToString(), errmsg.Message, "", "Functions", "CustomProperties");
                }
                catch
                { }
                return iRet;
            }
            iRet = 1;
            return iRet;
        }
        /// <summary>
        /// Method to Set Order -System Custom Properties
        /// </summary>
        /// <param name="OrderId">OrderId</param>
        /// <param name="SystemId">SystemId</param>
        /// <param name="PartGroupCode">PartGroupCode</param>
        public int SetOrderSystemProperties(int OrderId, int SystemId, string PartGroupCode, ref string rsErr)
        {

            try
            {
                // Any earlier dialog is disposed first. A new one is built for OrderId, SystemId
                // and PartGroupCode with edit flag 1, without counting characteristics beforehand.
                if (oPropValues != null && !oPropValues.IsDisposed)
                {
                    oPropValues.Dispose();
                }
                if (oPropValues == null || oPropValues.IsDisposed)
                {
                    oPropValues = new frmPropertyValuesNew(ref oTools, "OrderSystem", OrderId, SystemId, PartGroupCode, 1);
                }
                oPropValues.WindowState = FormWindowState.Normal;
                oPropValues.ShowDialog();
                // iRet is set to 1 only after the modal dialog closes; on an exception the catch
                // sets it to -1.
                iRet = 1;
            }
            catch (Exception errmsg)
            {
                rsErr = errmsg.Message;
                this.iRet = -1;
                try
                {
                    this.oTools.ErrorLog(errmsg.ToString(), errmsg.Message, "", "Functions", "CustomProperties");
                }
                catch
                { }
            }
            return iRet;
        }

        /// <summary>
        /// Same as the overload above, except the edit flag comes from iCanEdit instead of being
        /// fixed at 1.
        /// </summary>
        public int SetOrderSystemProperties(int OrderId, int SystemId, string PartGroupCode, int iCanEdit, ref string rsErr)
        {

            try
            {
                if (oPropValues != null && !oPropValues.IsDisposed)
                {
                    oPropValues.Dispose();
                }
                if (oPropValues == null || oPropValues.IsDisposed)
                {
                    oPropValues = new frmPropertyValuesNew(ref oTools, "OrderSystem", OrderId, SystemId, PartGroupCode, iCanEdit);
                }
                oPropValues.WindowState = FormWindowState.Normal;
                oPropValues.ShowDialog();
                iRet = 1;
            }
            catch (Exception errmsg)
            {
                rsErr = errmsg.Message;
                this.iRet = -1;
                try
                {
                    this.oTools.ErrorLog(errmsg.ToString(), errmsg.Message, "", "Functions", "CustomProperties");
                }
                catch
                { }
            }
            return iRet;
        }


        /// <summary>
        /// Reads the legacy classes (CLASS_MSTR) into roDs, table 0 with CL_ID and CL_DESCR.
        /// </summary>
        public int Get_Class(ref DataSet roDs, ref string rsErr)
        {
            this.iRet = -1;
            try
            {
                this.sSql = new string[1];
                this.sSql[0] = "*,SELECT CL_ID, CL_DESCR FROM CLASS_MSTR ORDER BY CL_DESCR";
                // The result table lands in the caller's roDs. A negative GetData result is raised
                // as an exception, so it is logged and returned as -1 with rsErr.
                iRet = oTools.GetData(this.oTools.Native, this.sSql, ref roDs, ref rsErr);
                if (iRet < 0)
                {
                    throw new Exception(rsErr);
                }
                iRet = 1;
            }
            catch (Exception errmsg)
            {
                rsErr = errmsg.Message;
                this.iRet = -1;
                try
                {
                    this.oTools.ErrorLog(errmsg.ToString(), errmsg.Message, "", "Functions", "CustomProperties");
                }
                catch
                { }
            }
            return iRet;
        }

        /// <summary>
        /// Method to validate Custom Properties for Advanced Search
        /// </summary>
        /// <param name="roDsCustomProperties">Dataset containing Custom Properties</param>
        /// <param name="rsErr">Error Occurred</param>
        /// <returns>(-1) in case of error , (1) in case of success</returns>
        public int ValidateCustomPropertiesForSearch(ref DataSet roDsCustomProperties, ref string rsErr)
        {
            // This local iRet shadows the shared field, so validation does not change the result
            // code seen by the other methods.
            int iRet = -1;
            int iRows = 0;
            int iRowCount = 0;
            int iFieldSize = 0;
            int iDataType = 1;
            int iIntValue = 0;
            int iLovType = 0;
            DateTime ChkDt = new DateTime();
            string sValue = "";
            string sCaption = "";
            // A null DataSet is an error with a message. A DataSet with no tables counts as valid
            // because there is nothing to check.
            if (roDsCustomProperties == null)
            {
                rsErr = this.oTools.GetMessage(MsgManager.GetMessage("M_6298"), 510009, true);
                return iRet;
            }
            if (roDsCustomProperties.Tables.Count == 0)
            {
                iRet = 1;
                return iRet;
            }
            try
            {
                // Missing EDIT_PERMIT and VIEW_PERMIT columns are added to the caller's table with
                // default 1 and accepted. The DataSet passed in is therefore changed even when
                // validation fails later.
                if (!roDsCustomProperties.Tables[0].Columns.Contains("EDIT_PERMIT"))
                {
                    DataColumn ocol = new DataColumn();
                    ocol.ColumnName = "EDIT_PERMIT";
                    ocol.DataType = System.Type.GetType("System.Int32");
                    ocol.DefaultValue = 1;
                    roDsCustomProperties.Tables[0].Columns.Add(ocol);
                }
                if (!roDsCustomProperties.Tables[0].Columns.Contains("VIEW_PERMIT"))
                {
                    DataColumn ocol = new DataColumn();
                    ocol.ColumnName = "VIEW_PERMIT";
                    ocol.DataType = System.Type.GetType("System.Int32");
                    ocol.DefaultValue = 1;
                    roDsCustomProperties.Tables[0].Columns.Add(ocol);
                }
                roDsCustomProperties.AcceptChanges();

                // When the table has a DATA_TYPE column, every non-empty CHAR_VALUE is first tried
                // as a date, whatever its type. A value that parses to a year before 1800 is
                // rejected with its CHAR_NAME. The first value that does not parse throws into the
                // empty catch, which ends this pass without an error.
                if (roDsCustomProperties != null && roDsCustomProperties.Tables.Count > 0 && roDsCustomProperties.Tables[0].Rows.Count > 0)
                {
                    try
                    {
                        if (roDsCustomProperties.Tables[0].Columns.Contains("DATA_TYPE"))
                        {
                            foreach (DataRow dr in roDsCustomProperties.Tables[0].Rows)
                            {
                                if (dr["CHAR_VALUE"].ToString().Trim() != "")
                                {
                                    ChkDt = Convert.ToDateTime(dr["CHAR_VALUE"].ToString());
                                    if (ChkDt.Year < 1800)
                                    {
                                        rsErr = MsgManager.GetMessage("M_6731") + dr["CHAR_NAME"].ToString();
                                        return iRet;
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                // Each row must carry DATA_TYPE, FIELD_SIZE, LOV_TYPE, CHAR_VALUE and CHAR_NAME. A
                // missing column, or a non-numeric type or size, throws to the outer catch and
                // returns -1 with the exception text.
                iRowCount = roDsCustomProperties.Tables[0].Rows.Count;
                for (iRows = 0; iRows < iRowCount; iRows++)
                {
                    iDataType = Convert.ToInt32(roDsCustomProperties.Tables[0].Rows[iRows]["DATA_TYPE"].ToString());
                    iFieldSize = Convert.ToInt32(roDsCustomProperties.Tables[0].Rows[iRows]["FIELD_SIZE"].ToString());
                    iLovType = Convert.ToInt32(roDsCustomProperties.Tables[0].Rows[iRows]["LOV_TYPE"].ToString());
                    sValue = roDsCustomProperties.Tables[0].Rows[iRows]["CHAR_VALUE"].ToString();
                    sCaption = roDsCustomProperties.Tables[0].Rows[iRows]["CHAR_NAME"].ToString();

                    // Empty values are not search criteria and are skipped.
                    if (sValue.ToString().Trim().Equals(""))
                    {
                        continue;
                    }
                    // Rows with LOV_TYPE 1 skip every width and type check.
                    if (iLovType != 1)
                    {
                        // Decimal values must parse and then fit the declared widths. At most
                        // DECIMAL_SIZE digits may follow the point, and at most FIELD_SIZE minus
                        // DECIMAL_SIZE may precede it (minus signs removed). The whole string
                        // without minus signs may be at most FIELD_SIZE plus one. Integer parts
                        // "0" and "-0" skip the last two checks.
                        if (iDataType == DataType.Decimal)
                        {
                            decimal decVal;
                            decVal = 0;
                            try
                            {
                                if (!decimal.TryParse(sValue, out decVal))
                                {
                                    rsErr = this.oTools.GetMessage("Property '" + sCaption + "' should be a decimal field", 510011, true);
                                    return iRet;
                                }
                                string[] aVal = sValue.Split('.');
                                int iDecimalSize = 0;
                                // An empty or non-numeric DECIMAL_SIZE gives 0, so any digits
                                // after the point then fail. A missing column throws into the
                                // catch below.
                                int.TryParse(roDsCustomProperties.Tables[0].Rows[iRows]["DECIMAL_SIZE"].ToString(),out iDecimalSize);
                                if (aVal.Length > 1 && aVal[1].ToString().Trim().Length > iDecimalSize)
                                {
                                    rsErr = "Mismatch in Decimal Width and value definition for the property  '" + sCaption + "' ";
                                    return iRet;
                                }
                                // For example, with FIELD_SIZE 5 and DECIMAL_SIZE 2, "123.45"
                                // passes (2 fraction digits, 3 integer digits, length 6). "1234.5"
                                // fails here because its 4 integer digits exceed 5 - 2 = 3.
                                if (aVal[0].ToString().Replace("-", "").Trim().Length > (iFieldSize - iDecimalSize) && aVal[0].ToString() != "0")
                                {
                                    if (aVal[0].ToString() != "-0")
                                    {
                                        rsErr = "Mismatch in Decimal Width and value definition for the property  '" + sCaption + "' ";
                                        return iRet;
                                    }
                                }
                                // The extra one leaves room for the decimal point.
                                if (sValue.Replace("-", "").Length > (iFieldSize + 1) && aVal[0].ToString() != "0")
                                {
                                    if (aVal[0].ToString() != "-0")
                                    {
                                        rsErr = this.oTools.GetMessage("Maximum allowed length for property '" + sCaption + "' is: " + iFieldSize, 510010, true);
                                        return iRet;
                                    }
                                }
                            }
                            catch
                            {
                                // Any exception inside the decimal checks is reported as a type
                                // error for the property.
                                rsErr = this.oTools.GetMessage("Property '" + sCaption + "' should be a decimal field", 510011, true);
                                return iRet;
                            }
                        }
                        else
                        {
                            // Values of any type other than date and decimal are limited to
                            // FIELD_SIZE characters; dates have no length limit.
                            if (iDataType != DataType.Date && sValue.Length > iFieldSize)
                            {
                                rsErr = this.oTools.GetMessage("Maximum allowed length for property '" + sCaption + "' is: " + iFieldSize, 510010, true);
                                return iRet;
                            }
                        }
                        if (iDataType != DataType.Text)
                        {
                            if (iDataType == DataType.Number)
                            {
                                try
                                {
                                    // Numbers must convert to a 32-bit int, so "12.5" or a value
                                    // beyond the Int32 range fails.
                                    iIntValue = Convert.ToInt32(sValue);
                                }
                                catch
                                {
                                    rsErr = this.oTools.GetMessage("Property '" + sCaption + "' should be a numeric field", 510011, true);
                                    return iRet;
                                }
                            }
                            else if (iDataType == DataType.Date)
                            {
                                try
                                {
                                    if (sValue != "")
                                    {
                                        // Dates must be accepted by Convert.ToDateTime. The
                                        // short-date text is kept only in the local sValue, not
                                        // written back to the row.
                                        sValue = Convert.ToDateTime(sValue).ToShortDateString();
                                    }
                                }
                                catch
                                {
                                    rsErr = this.oTools.GetMessage("Property '" + sCaption + "' should be a date field", 510012, true);
                                    return iRet;
                                }
                            }

                        }                        
                    }
                }
            }
            catch (Exception errmsg)
            {
                // Unexpected errors are logged and return -1 with the exception text.
                rsErr = errmsg.Message;
                try
                {
                    this.oTools.ErrorLog(errmsg.ToString(), errmsg.Message, "", "Functions", "CustomProperties");
                }
                catch
                { }
                return iRet;
            }
            // Reached only when no row failed a check.
            iRet = 1;
            return iRet;
        }
        #endregion FUNCTIONS END
    }

}
