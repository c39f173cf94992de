/*
 * A Windows Forms dialog that creates a new custom characteristic or edits an existing one. It
 * checks the name, data type, width, decimal places, default value and, for cmbCharType index 2, a
 * SQL query typed by the user. Callers pass a shared Tools instance and, for edit or view, a
 * DataSet whose first row describes the characteristic; they also set CalForEdit, CharId and
 * iIsLov before the form is shown, because the Load handler and LoadCharDetails read them. On OK,
 * create mode runs a CREATE_CUSTOM_CHAR command and posts a link request to a web API. Edit mode
 * measures the values already stored, then runs one batch that updates CUSTOM_CHAR_MSTR, alters
 * every linked column on the main and reverse object tables, and renames the field in two other
 * tables. The helper methods each run a query through Tools.GetData and return -1 when it fails.
 */
namespace CustomProperties
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Reflection;
    using System.Windows.Forms;
    using Nucleus_GateWay;
    using Nucleus_GateWay.Masters;
    using Nucleus_GateWay.Utilities;
    using Shared;
    using WMsg;

    public class frmNewCustomChar : Form
    {
        /// <summary>
        /// Shared data-access and utility object handed in by the constructor. Every query, message
        /// caption, error log entry and web API token in this form goes through it, so it must be
        /// ready before the form loads.
        /// </summary>
        private Tools oTools;
        /// <summary>
        /// Mode switch. A value of 1 sends btnOk_Click down the edit path and stops the Load
        /// handler from forcing cmbCharType to index 0. Any other value, including the default 0,
        /// means create.
        /// </summary>
        private int iCallForEdit;
        /// <summary>
        /// Details of the characteristic being edited or viewed. Only Tables[0].Rows[0] is read,
        /// for CHAR_ID, CHAR_NAME, DATA_TYPE, FIELD_SIZE, DECIMAL_SIZE, DEFAULT_VALUE,
        /// IS_MANDATORY, QUERY and FIELD_NAME. The first constructor leaves it as a DataSet with no
        /// tables.
        /// </summary>
        private DataSet oDsDetails = new DataSet();
        /// <summary>
        /// View-only flag set by the second constructor. When true, the Load handler disables the
        /// editing controls and btnOk, and it does not show the warning for characteristics that
        /// already hold values.
        /// </summary>
        private bool bVIEW = false;
        /// <summary>
        /// Receives the cboDataType text as loaded by LoadCharDetails for data type codes 0, 1 and
        /// 2. Date characteristics leave it empty.
        /// </summary>
        private string sOldDataType = "";
        /// <summary>
        /// Identifier of the characteristic under edit, set through CharId. The edit path reads it
        /// with .Value, so a null here raises an exception; the catch at the end of btnOk_Click
        /// shows and logs it.
        /// </summary>
        private int? iCharId = new int?();
        /// <summary>
        /// Result for the caller. After a successful create it holds the CompileSQL form of the
        /// entered name. After a failed create it is reset to an empty string.
        /// </summary>
        public string sCharDesc = "";
        /// <summary>
        /// Set by the caller before load. LoadCharDetails copies it into cmbCharType.SelectedIndex
        /// and locks the type controls when it is 1 or 2. The edit path uses it to choose between
        /// the per-field size query and the CUSTOM_LOV_MSTR-only size query.
        /// </summary>
        public int iIsLov = 0;
        public int iClassId = 0;
        /// <summary>
        /// Filled by LoadCharDetails with two result sets: the class links of the characteristic
        /// first, and a probe for stored values second.
        /// </summary>
        private DataSet oDsMst = new DataSet();
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Reports whether the characteristic is linked to any class, by joining CUSTOM_CHAR_MSTR
        /// with CUSTOM_CLASS_CHAR_MSTR on CHAR_ID. It returns 1 when at least one row comes back
        /// and 0 when none do. It returns -1 when GetData does not return exactly 1, or when no
        /// DataSet or table is produced. GetData's error text arrives in rsErr.
        /// </summary>
        private int CheckCharInClass(int iCharid, ref string rsErr)
        {
            int TmpStatus = -1;
            int? iCount = null;
            DataSet dsCharClass = new DataSet();
            string[] saQuery = new string[] { "*,SELECT CUSTOM_CHAR_MSTR.CHAR_ID ,CUSTOM_CHAR_MSTR.CHAR_NAME ,CUSTOM_CLASS_CHAR_MSTR.CLASS_ID  FROM  CUSTOM_CHAR_MSTR INNER JOIN CUSTOM_CLASS_CHAR_MSTR ON CUSTOM_CHAR_MSTR.CHAR_ID = CUSTOM_CLASS_CHAR_MSTR.CHAR_ID WHERE  CUSTOM_CHAR_MSTR.CHAR_ID = " + iCharid };
            TmpStatus = this.oTools.GetData(this.oTools.Native, saQuery, ref dsCharClass, ref rsErr);
            // Unlike the other helpers in this form, this one counts only a status of exactly 1 as
            // success; any other status, not just -1, gives -1.
            if (TmpStatus != 1)
            {
                return -1;
            }
            if (dsCharClass == null)
            {
                return -1;
            }
            if (dsCharClass.Tables.Count <= 0)
            {
                return -1;
            }
            iCount = new int?(dsCharClass.Tables[0].Rows.Count);
            if (iCount.HasValue)
            {
                if (iCount.GetValueOrDefault() > 0)
                {
                    return 1;
                }
                return 0;
            }
            return -1;
        }

        /// <summary>
        /// Returns the TABLE_ID column of the characteristic's CUSTOM_CHAR_MSTR row. It returns -1
        /// when GetData reports -1, when no DataSet comes back, or when the DataSet has no table.
        /// </summary>
        private int GetTableID(int iCharId, ref string rsErr)
        {
            int TmpStatus = -1;
            DataSet dsChar = new DataSet();
            string[] saQuery = new string[] { "*,SELECT TABLE_ID FROM CUSTOM_CHAR_MSTR WHERE CHAR_ID = " + iCharId };
            TmpStatus = this.oTools.GetData(this.oTools.Native, saQuery, ref dsChar, ref rsErr);
            if (TmpStatus != -1)
            {
                if (dsChar == null)
                {
                    return -1;
                }
                if (dsChar.Tables.Count > 0)
                {
                    // The first row is read without checking the row count. When no row matches,
                    // Rows[0] throws and, since there is no catch here, the exception goes to the
                    // caller. A database NULL becomes an empty string, which Convert.ToInt32 also
                    // rejects with an exception.
                    return Convert.ToInt32(dsChar.Tables[0].Rows[0]["TABLE_ID"].ToString());
                }
                return -1;
            }
            return -1;
        }

        /// <summary>
        /// Loads every CUSTOM_OBJECT_TYPE_CHAR_LINK row of the characteristic into the caller's
        /// DataSet. The edit path reads FIELD_NAME and OBJECT_TYPE from those rows to build ALTER
        /// TABLE statements. It returns 1 when GetData's status is anything other than -1 and a
        /// table exists, even one with zero rows; otherwise it returns -1.
        /// </summary>
        private int GetCharDetails(int iCharId, ref DataSet oDsCharDetails, ref string rsErr)
        {
            int TmpStatus = -1;
            string[] saQuery = new string[] { "*,SELECT * FROM CUSTOM_OBJECT_TYPE_CHAR_LINK WHERE CHAR_ID = " + iCharId };
            TmpStatus = this.oTools.GetData(this.oTools.Native, saQuery, ref oDsCharDetails, ref rsErr);
            if (TmpStatus != -1)
            {
                if (oDsCharDetails == null)
                {
                    return -1;
                }
                if (oDsCharDetails.Tables.Count > 0)
                {
                    return 1;
                }
                return -1;
            }
            return -1;
        }

        /// <summary>
        /// Looks up a database object by name in SYSOBJECTS. It returns 1 if a row is found and 0
        /// if none is, and -1 when GetData returns -1 or any exception is raised. GetData's error
        /// text goes to a local variable, so rsErr comes back unchanged. The edit path calls it
        /// with default-constraint names of the form DF_&lt;table&gt;_&lt;field&gt;.
        /// </summary>
        private int checkConstraints(string sConName, ref string rsErr)
        {
            int iStatus = -1;
            DataSet oDsCheck = new DataSet();
            string[] sQuery = new string[1];
            string dErrMsg = string.Empty;
            try
            {
                sQuery[0] = "*,SELECT * FROM SYSOBJECTS WHERE NAME =  N'" + sConName + "'";
                iStatus = this.oTools.GetData(this.oTools.Native, sQuery, ref oDsCheck, ref dErrMsg);
                if (iStatus != -1)
                {
                    // Tables[0] is indexed directly. If there is no table, the exception is turned
                    // into -1 by the catch below.
                    if (oDsCheck.Tables[0].Rows.Count > 0)
                    {
                        return 1;
                    }
                    return 0;
                }
                return -1;
            }
            catch
            {
                return -1;
            }
        }

        private Button btnOk;
        private Button btnClose;
        private GroupBox groupBox1;
        private DateTimePicker dtpDefault;
        private CheckBox chkMandatory;
        private TextBox txtDecimal;
        private TextBox txtWidth;
        private Label label5;
        private Label label3;
        private Label lblDescription;
        private ComboBox cboDataType;
        private TextBox txtName;
        private Label label1;
        private Label label6;
        private TextBox txtDefaultValue;
        private Button btnValidate;
        private GroupBox gbQuery;
        private RichTextBox rtbSql;
        private Label label2;
        private ComboBox cmbCharType;

        /// <summary>
        /// Sets and gets CharId.
        /// </summary>
        public int? CharId
        {
            get
            {
                return this.iCharId;
            }
            set
            {
                this.iCharId = value;
            }
        }

        /// <summary>
        /// Constructor without existing details. oDsDetails keeps its initial DataSet with no
        /// tables and bVIEW stays false, so the Load handler stops early; see the comment there.
        /// </summary>
        public frmNewCustomChar(ref Tools roTools)
        {
            this.oTools = roTools;
            InitializeComponent();
        }

        /// <summary>
        /// Constructor for edit or view. It stores the caller's DataSet and the view flag after
        /// InitializeComponent. This order is enough, because the Load handler that reads them runs
        /// only when the form is first shown.
        /// </summary>
        public frmNewCustomChar(ref Tools roTools, DataSet oDsCustomChar, bool bView = false)
        {
            this.oTools = roTools;
            InitializeComponent();
            this.oDsDetails = oDsCustomChar;
            this.bVIEW = bView;
        }

        /// <summary>
        /// Sets and gets iCalForEdit.
        /// </summary>        
        public int CalForEdit
        {
            get
            {
                return this.iCallForEdit;
            }
            set
            {
                this.iCallForEdit = value;
            }
        }

        private void tsbClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Checks the form and saves it. Checks shared by both modes run first: spacing in the
        /// name, special characters, commas and, for cmbCharType index 2, a non-empty query that
        /// passes Check_Query. iCallForEdit then picks the create path or the edit path. Failed
        /// checks show a message and return without writing, apart from a few silent returns in the
        /// edit path. Exceptions, including those thrown on purpose after a failed update, reach
        /// the catch at the end, which shows and logs them.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            string sCharName = string.Empty;
            string sErrMsg = string.Empty;
            // Stored DATA_TYPE code picked from the data-type list: 0, 1, 2 or 3. It stays null if
            // the list text matches none of the switch cases.
            int? iDatatype = null;
            int? iWidth = null;
            int? iIsMandatory = null;
            int? iDecimalPlaces = null;
            int? iLOV = null;
            string sDefaultVal = string.Empty;
            string[] QRYArray = new string[1];
            // Edit-mode batch of four statements: the CUSTOM_CHAR_MSTR update, the combined ALTER
            // COLUMN string, and the two caption updates. All four go to ExecuteSQL in one call.
            string[] saUpdateSql = new string[4];
            string[] sTablesAffected = new string[1];
            string sAlter = string.Empty;
            string sConstraint = string.Empty;
            DataSet dsCharname = null;
            DataSet oDsFields = new DataSet();
            // Holds a count of characters in the default value, adjusted for sign and decimal
            // point, for the width checks. Only in the edit path's integer branch does it later
            // hold the parsed default itself.
            int? iDVal = null;
            int iStatus = -1;
            int iMaxChar = -1;
            // Running maxima of the integer-digit and fractional-digit lengths found in existing
            // data. They start at -1 and are raised only by the edit path's size queries, so in
            // create mode they take no part.
            int iMaxLOVDec = -1;
            int iMaxLOVChar = -1;
            try
            {
                string sCheckSpaces = this.txtName.Text.ToString();
                if (sCheckSpaces != string.Empty && sCheckSpaces != "" && sCheckSpaces.Length > 0)
                {
                    // Trim removes only the outer spaces, so this rejects names with two or more
                    // spaces in a row inside the text, such as "Net  Cost", while allowing single
                    // spaces.
                    if (sCheckSpaces.Trim().Contains("  "))
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_9524"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                }
                // A name containing any one of these characters is not saved. The comma is not in
                // this set, so it gets its own message just below.
                string sSpecialCharacter = "%!@#$%^&*()?/><:;'\\|}]{[_~`+=-\"";
                char[] SCArry = sSpecialCharacter.ToCharArray();
                int GetSC = sCheckSpaces.IndexOfAny(SCArry);
                if (GetSC >= 0)
                {
                    MessageBox.Show("Special characters are not allowed in character name.", this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                if (this.txtName.Text.Contains(","))
                {
                    MessageBox.Show("Character name cannot be saved with special character comma (,).", this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // Index 2 of cmbCharType is the only choice that takes a query, so only then must
                // rtbSql be non-empty and pass Check_Query.
                if (this.cmbCharType.SelectedIndex == 2)
                {
                    if (this.rtbSql.Text == "")
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_2988"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    else 
                    {
                        // The save stops only when Check_Query returns -1 together with a
                        // non-empty message. Check_Query fills sErrMsg for each rejection it
                        // detects itself.
                        iStatus = Check_Query(ref sErrMsg);
                        if (iStatus == -1)
                        {
                            this.rtbSql.Focus();
                            if (sErrMsg != string.Empty)
                            {
                                MessageBox.Show(sErrMsg, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }
                        }
                    }
                }

                // Create path. The name must be new, non-empty and not one of three reserved
                // captions before any type checks run.
                if (this.iCallForEdit != 1)
                {
                    // Probes CUSTOM_CHAR_MSTR for the same name. When GetData returns -1 the probe
                    // is skipped and the save goes on.
                    QRYArray[0] = "*,SELECT * FROM CUSTOM_CHAR_MSTR WHERE CHAR_NAME =  N'" + this.oTools.CompileSQL(this.txtName.Text.Trim()) + "'";
                    iStatus = this.oTools.GetData(this.oTools.Native, QRYArray, ref dsCharname, ref sErrMsg);
                    if (iStatus != -1)
                    {
                        if (dsCharname.Tables.Count > 0)
                        {
                            if (dsCharname.Tables[0].Rows.Count > 0)
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_533"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                        }
                    }

                    // An empty name passes the character checks above, because IndexOfAny returns
                    // -1 on an empty string, so it is caught here with M_912.
                    if (this.txtName.Text.ToString().Trim() == "")
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_912"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    else
                    {
                        // The comparison is made in upper case after trimming, so "task code" and
                        // " Actual Start " are refused as well.
                        if (this.txtName.Text.ToString().Trim().ToUpper() == "TASK CODE" || this.txtName.Text.ToString().Trim().ToUpper() == "ACTUAL START" || this.txtName.Text.ToString().Trim().ToUpper() == "ACTUAL FINISH")
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_534"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                    }
                    sCharName = this.txtName.Text.ToString().Trim();
                    // A non-empty decimal count must pass both Tools.IsNumeric and int.TryParse,
                    // so text such as "1.5" is refused even if IsNumeric accepts it. Typed keys
                    // are already filtered on txtDecimal, so these checks matter for pasted or
                    // loaded text.
                    if (this.txtDecimal.Text.ToString().Trim() != "")
                    {
                        if (!Tools.IsNumeric(this.txtDecimal.Text.ToString().Trim()))
                        {
                            this.txtDecimal.Focus();
                            MessageBox.Show(MsgManager.GetMessage("M_679"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        int iCheckDecimal = -1;
                        if (!int.TryParse(this.txtDecimal.Text.Trim(), out iCheckDecimal))
                        {
                            this.txtDecimal.Focus();
                            MessageBox.Show(MsgManager.GetMessage("M_679"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                    }
                    // The data-type box is a drop-down list, so its text is empty only while
                    // nothing is selected.
                    if (this.cboDataType.Text.ToString().Trim() == "")
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_3304"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    // int.TryParse sets iMaxChar to 0 when the width is not an integer. The value
                    // is used only to choose between the integer and decimal storage codes below.
                    int.TryParse(this.txtWidth.Text.ToString().Trim(), out iMaxChar);

                    // Maps the chosen type to the stored DATA_TYPE code. Number becomes 0 when no
                    // decimals are given (empty or "0") and the width is at most 8, and 2
                    // otherwise. Text is 1 and Date is 3. For example, width 8 with no decimals
                    // gives 0, width 9 gives 2, and width 5 with 2 decimals gives 2.
                    switch (this.cboDataType.Text.ToUpper().Trim())
                    {
                        case "NUMBER":
                            if ((this.txtDecimal.Text.ToString().Trim() == "" && iMaxChar <= 8) || (this.txtDecimal.Text.ToString().Trim() == "0" && iMaxChar <= 8))
                            {
                                iDatatype = 0;
                            }
                            else
                            {
                                iDatatype = 2;
                            }
                            break;
                        case "TEXT":
                            iDatatype = 1;
                            break;
                        case "DATE":
                            iDatatype = 3;
                            break;
                        default:
                            break;
                    }

                    // Every non-date type takes this branch; a null iDatatype also compares
                    // unequal to 3 and lands here. ChkValues checks the width text, and may reset
                    // it, just before it is converted.
                    if (iDatatype != 3)
                    {
                        if (!this.ChkValues())
                        {
                            return;
                        }
                        
                        iWidth = Convert.ToInt32(this.oTools.CompileSQL(this.txtWidth.Text.ToString().Trim()));
                        
                        // Validations for numeric datatypes.
                        if (iDatatype == 0 || iDatatype == 2)
                        {
                            int iDValCheck = -1;
                            if (this.txtDefaultValue.Text.Trim().Length > 0)
                            {
                                // iDVal is the number of characters in the default text, not its
                                // value. One is taken off for a leading minus, and one more for
                                // code 2 whether or not a point is present. Example: "-123.45" has
                                // 7 characters; minus 1 for the sign and 1 for code 2 gives 5,
                                // which passes with a width of 5.
                                iDVal = Convert.ToInt32(this.oTools.CompileSQL(txtDefaultValue.Text.Length.ToString().Trim()));
                                if (this.txtDefaultValue.Text[0].ToString() == "-") //-ve value check.
                                {
                                    iDVal = iDVal - 1;
                                }
                                if (iDatatype == 2) //Decimal value.
                                {
                                    iDVal = iDVal - 1;
                                }
                                //Data width should be at least equal to length of default value.
                                if (iDVal > iWidth)
                                {
                                    MessageBox.Show(MsgManager.GetMessage("M_685"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }
                                //Default value should get converted to a numeric.
                                if (iDatatype == 2)
                                {
                                    if (this.txtDefaultValue.Text.Trim().Length > 0)
                                    {
                                        double dDecValCheck = 0;
                                        string sTmpChk = string.Empty;
                                        // Dots are removed before parsing, so only the digits and
                                        // sign are tested; "12.5" is parsed as 125.
                                        sTmpChk = this.txtDefaultValue.Text.Replace(".", "");
                                        if (!double.TryParse(sTmpChk, out dDecValCheck))
                                        {
                                            this.txtDefaultValue.Focus();
                                            MessageBox.Show(MsgManager.GetMessage("M_686"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                            return;
                                        }
                                    }
                                }
                                else if (this.txtDefaultValue.Text.Trim().Length > 0)
                                {
                                    // For integer code 0 the default must parse as an int, so
                                    // "12.5" or "abc" is refused with M_682.
                                    if (!int.TryParse(this.txtDefaultValue.Text.Trim(), out iDValCheck))
                                    {
                                        this.txtDefaultValue.Focus();
                                        MessageBox.Show(MsgManager.GetMessage("M_682"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        return;
                                    }
                                }
                                // A plus sign is stripped and written back to the text box, after
                                // the length check above has already counted it.
                                string sfinalDV = this.txtDefaultValue.Text.Trim().Replace("+", "");
                                this.txtDefaultValue.Text = sfinalDV;
                            }
                            //Maximum size for integer.
                            if (iWidth > 0 && iWidth > 15)
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_669"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                        }
                        // Decimal places: a plus or minus sign is refused with M_679 even if
                        // IsNumeric accepts it. An empty box means 0 decimals.
                        if (this.txtDecimal.Text.ToString().Trim() != "")
                        {
                            if (!Tools.IsNumeric(this.txtDecimal.Text.ToString().Trim()))
                            {
                                this.txtDecimal.Focus();
                                MessageBox.Show(MsgManager.GetMessage("M_679"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                            string ssDV = string.Empty;
                            if (this.txtDecimal.Text.Contains("+"))
                            {
                                this.txtDecimal.Focus();
                                MessageBox.Show(MsgManager.GetMessage("M_679"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                            else if (this.txtDecimal.Text.Contains("-"))
                            {
                                this.txtDecimal.Focus();
                                MessageBox.Show(MsgManager.GetMessage("M_679"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;

                            }
                            else
                            {
                                ssDV = this.txtDecimal.Text.Trim();
                                iDecimalPlaces = Convert.ToInt32(this.oTools.CompileSQL(ssDV));
                            }
                        }
                        else
                        {
                            iDecimalPlaces = 0;
                        }
                        // The decimal places must be fewer than the width, leaving at least one
                        // integer digit. With width 5, decimals of 5 or more are refused and 4 is
                        // accepted.
                        if (iDecimalPlaces >= iWidth)
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_17535"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        // Second pass over the default value. Numeric defaults must pass
                        // IsNumeric, and a default containing a point needs at least one decimal
                        // place, so "2.5" with decimals empty or "0" is refused with M_2985.
                        if (this.oTools.CompileSQL(this.txtDefaultValue.Text.ToString().Trim()) != "")
                        {
                            if (iDatatype == 0 || (iDatatype == 2 && this.txtDefaultValue.Visible))
                            {
                                if (!Tools.IsNumeric(this.txtDefaultValue.Text.ToString()))
                                {
                                    this.txtDefaultValue.Focus();
                                    MessageBox.Show(MsgManager.GetMessage("M_686"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }
                                if (this.txtDefaultValue.Text.ToString().Contains(".") && (this.txtDecimal.Text.ToString() == "" || (this.txtDecimal.Text.ToString() != "" && Convert.ToInt32(this.txtDecimal.Text.ToString()) < 1)))
                                {
                                    this.txtDecimal.Focus();
                                    MessageBox.Show(MsgManager.GetMessage("M_2985"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                                sDefaultVal = this.txtDefaultValue.Text.ToString().Trim();
                            }
                            else if (iDatatype == 1 && this.txtDefaultValue.Visible)
                            {
                                sDefaultVal = this.txtDefaultValue.Text.ToString().Trim();
                            }
                            // Recounts the default's characters with only the sign taken off. The
                            // check below allows code 2 one extra character for the point.
                            // Example: "-123.45" with width 5 gives 6, which is not above 5 + 1,
                            // so it passes.
                            iDVal = Convert.ToInt32(this.oTools.CompileSQL(txtDefaultValue.Text.Length.ToString().Trim()));
                            if (this.txtDefaultValue.Text[0].ToString() == "-") //-ve value check.
                            {
                                iDVal = iDVal - 1;
                            }
                        }
                        // When no default was entered, iDVal is still null, which makes both
                        // comparisons false, so the check passes.
                        if (iDatatype != 2)
                        {
                            if (iDVal > iWidth)
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_685"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                        }
                        else
                        {
                            if (iDVal > (iWidth + 1))
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_685"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                        }
                        //Decimal value cannot be greater than char size.
                        if (iDatatype == 2 && (Tools.IsNumeric(this.txtWidth.Text.ToString()) && Tools.IsNumeric(this.txtDecimal.Text.ToString())))
                        {
                            if (this.txtDecimal.Text.ToString() != "")
                            {
                                int iDecSize = Convert.ToInt32(this.txtDecimal.Text.ToString());
                                string sFinalDecDV = string.Empty;
                                if ((this.txtDefaultValue.Text.Trim().Length > 0) && this.txtDefaultValue.Text.Trim()[0].ToString() == "-")
                                    sFinalDecDV = this.txtDefaultValue.Text.Trim().Remove(0, 1);
                                else
                                    sFinalDecDV = this.txtDefaultValue.Text.ToString();
                                if (sFinalDecDV != "")
                                {
                                    string[] sNums = sFinalDecDV.Split('.');
                                    if (sNums.Length > 1)
                                    {
                                        if (sNums[1].ToString().Trim().Length > iDecSize)
                                        {
                                            MessageBox.Show(MsgManager.GetMessage("M_1997"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                            return;
                                        }
                                        else if (sNums[0].ToString().Trim().Length > (iWidth - iDecimalPlaces))
                                        {
                                            MessageBox.Show(MsgManager.GetMessage("M_1997"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                            return;
                                        }
                                    }
                                    else if (sNums.Length == 1)
                                    {
                                        if (sNums[0].ToString().Trim().Length > (iWidth - iDecSize))
                                        {
                                            MessageBox.Show(MsgManager.GetMessage("M_1997"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Date characteristics store no width or decimals, so both are sent as 0.
                        if (iDatatype == 3)
                        {
                            iDecimalPlaces = 0;
                            iWidth = 0;
                        }

                    }
                    // Final default value. When the date picker is showing, its text is used only
                    // if its check box is ticked. When the text box is showing, its trimmed text
                    // replaces whatever the earlier steps put in sDefaultVal. Both pass through
                    // CompileSQL here.
                    if (this.dtpDefault.Visible)
                    {
                        if (this.dtpDefault.Checked)
                        {
                            sDefaultVal = this.oTools.CompileSQL(this.dtpDefault.Text.ToString());
                        }
                        else
                        {
                            sDefaultVal = "";
                        }
                    }
                    if (this.txtDefaultValue.Visible)
                    {
                        if (this.txtDefaultValue.Text.ToString().Trim() != "")
                        {
                            sDefaultVal = this.oTools.CompileSQL(this.txtDefaultValue.Text.ToString().Trim()); 

                        }
                        else
                        {
                            sDefaultVal = string.Empty;
                        }

                    }


                    // The position of cmbCharType is stored directly as the LOV type, so the order
                    // of its items sets the stored values 0, 1 and 2.
                    iIsMandatory = this.chkMandatory.Checked ? 1 : 0;
                    iLOV =  this.cmbCharType.SelectedIndex;
                    // A text width above 4000 is refused here, although ChkValues allows up to
                    // 10000.
                    if (iDatatype == 1 && iWidth > 4000)
                    {
                        MessageBox.Show("Data Width of Non-LOV type should not be greated than 4000", this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    // For cmbCharType index 1 the width is capped at 256. txtWidth accepts up to
                    // three typed digits for that index, so values from 257 to 999 are stopped
                    // here.
                    if (iLOV == 1 && iWidth > 256)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_17196"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        this.txtWidth.Focus();
                        return;
                    }
                    // Builds one command with these arguments in order: name, type code, width,
                    // decimals, mandatory flag, cmbCharType index and query text. Null nullable
                    // values join the string as empty text. The default value is added as an
                    // eighth argument only when it is not empty.
                    QRYArray[0] = "CREATE_CUSTOM_CHAR  N'" + this.oTools.CompileSQL(sCharName) + "'," + iDatatype + "," + iWidth + "," + iDecimalPlaces + "," + iIsMandatory + "," + iLOV + ", N'" + this.oTools.CompileSQL(this.rtbSql.Text.ToString()) + "'";                    
                    

                    if (sDefaultVal != string.Empty)
                    {
                        QRYArray[0] += ", N'" + sDefaultVal + "'";
                    }
                
                    // An ExecuteSQL status of 1 means success. Any other status shows the error
                    // text and clears sCharDesc.
                    iStatus = this.oTools.ExecuteSQL(this.oTools.Native, QRYArray, ref sTablesAffected, ref sErrMsg);
                    
                    if (iStatus == 1)
                    {
                        // After a successful create, posts one CustomCharClassObjectLinkMaster to
                        // the CustomProperties/ManageObjectCustomProperty endpoint, with the
                        // session token from Tools. It carries OBJECT_ID, OBJECT_TYPE and CLASS_ID
                        // of -1, OPERATION_ID 0 and PROCESS_ID 1.
                        cWebAPI oWebAPI = new cWebAPI(ref oTools);
                        ProcessResponse oResponse = new ProcessResponse();
                        CustomCharClassObjectLinkMasterRequest oRequest = new CustomCharClassObjectLinkMasterRequest();
                        CustomCharClassObjectLinkMaster oLinkMaster = new CustomCharClassObjectLinkMaster();
                        oLinkMaster.OBJECT_ID = -1;
                        oLinkMaster.OBJECT_TYPE = -1;
                        oLinkMaster.OPERATION_ID = 0;
                        oLinkMaster.PROCESS_ID = 1;
                        oLinkMaster.customCharClassLinks = new List<CustomCharClassLinks>();
                        oLinkMaster.customCharClassLinks.Add(new CustomCharClassLinks() { OPERATION_ID = 0, CLASS_ID = -1 });
                        oRequest.classObjectLinkMaster = new List<CustomCharClassObjectLinkMaster>();
                        oRequest.classObjectLinkMaster.Add(oLinkMaster);
                        oRequest.Token = this.oTools.sToken;
                        //call webapi method
                        oResponse = oWebAPI.Post<CustomCharClassObjectLinkMasterRequest, ProcessResponse>("CustomProperties/ManageObjectCustomProperty", oRequest);
                        // An empty Token in the response is handled as an expired session.
                        // Tools.Relogin is tried once, and the request is repeated with the new
                        // token only when Relogin returns 1. The success message is shown whatever
                        // the web API returns.
                        if (oResponse != null && oResponse.Token.ToString().Length == 0)
                        { 
                            string sStatus = string.Empty;
                            if (this.oTools.Relogin(ref sStatus) == 1)
                            {
                                oRequest.Token = this.oTools.sToken;
                                oResponse = oWebAPI.Post<CustomCharClassObjectLinkMasterRequest, ProcessResponse>("CustomProperties/ManageObjectCustomProperty", oRequest);
                            }
                        }
                        MessageBox.Show(MsgManager.GetMessage("M_531"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        this.sCharDesc = this.oTools.CompileSQL(this.txtName.Text.ToString());
                        this.Close();
                    }
                    else
                    {
                        // A replication failure is recognised by the server's Subscriber DDL text
                        // and replaced with a publisher-only message. Other errors are shown as
                        // returned.
                        if (sErrMsg.Contains("The data definition language (DDL) command cannot be executed at the Subscriber"))
                        {
                            MessageBox.Show("This operation can be done only at the publisher server. Please contact system administrator.", this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            MessageBox.Show(sErrMsg.ToString(), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        this.sCharDesc = "";
                    }
                }
                else if (this.iCallForEdit == 1)
                {
                    string Datatype = string.Empty;
                    string sTypeStr = string.Empty;
                    string[] QRYArraySize = new string[1];
                    DataSet dsLOVlength = new DataSet();
                    string[] QRYArrayName = new string[1];
                    DataSet dsObjData = new DataSet();

                    #region Get Field size
                    // When iIsLov is not 1, each linked object column is measured on its main and
                    // reverse tables, together with this characteristic's CUSTOM_LOV_MSTR rows.
                    // When iIsLov is 1, only CUSTOM_LOV_MSTR is measured.
                    if (this.iIsLov != 1)
                    {
                        // Reads which object types and field names this characteristic is linked
                        // to. If the read fails, the loop below does not run and the save goes on.
                        QRYArrayName[0] = "*, SELECT OBJECT_TYPE,FIELD_NAME FROM CUSTOM_OBJECT_TYPE_CHAR_LINK WHERE CHAR_ID = " + this.iCharId + "";
                        iStatus = this.oTools.GetData(this.oTools.Native, QRYArrayName, ref dsObjData, ref sErrMsg);
                        if (dsObjData != null && dsObjData.Tables.Count > 0)
                        {
                            if (dsObjData.Tables[0].Rows.Count > 0)
                            {
                                for (int iStep = 0; iStep < dsObjData.Tables[0].Rows.Count; iStep++)
                                {
                                    // GetCustomObjectTableName is called with false and with true
                                    // to get the two table names that the query measures for this
                                    // object type.
                                    string sObCode = this.oTools.GetCustomObjectTableName(Convert.ToInt32(dsObjData.Tables[0].Rows[iStep]["OBJECT_TYPE"]), false);
                                    string sObRevCode = this.oTools.GetCustomObjectTableName(Convert.ToInt32(dsObjData.Tables[0].Rows[iStep]["OBJECT_TYPE"]), true);
                                    string sObjFldName = dsObjData.Tables[0].Rows[iStep]["FIELD_NAME"].ToString();
                                    // For numeric characteristics (data_type 0 or 2) the query
                                    // takes, for each value, the digits before the point with
                                    // signs removed and the characters after it. For other types
                                    // it takes the whole length. The outer SELECT keeps the
                                    // largest of each. Example: stored values "-12.345" and "7"
                                    // give char_length 2 and dec_length 3.
                                    QRYArraySize[0] = string.Format("*,\r\n                                    SELECT ISNULL(MAX(char_length),0) char_length,ISNULL(MAX(dec_length),0) dec_length FROM (\r\n                                    select  ISNULL(\r\n\t\t\t\t\t\t\t\t\tMAX(\r\n\t\t\t\t\t\t\t\t\tlen (\r\n\t\t\t\t\t\t\t\t\treplace(replace(\r\n\t\t\t\t\t\t\t\t\tleft ({0},charindex('.',{0})-1),'-',''),'+',''))),0) char_length,\r\n                                    ISNULL(MAX(len(substring(cast({0} as nvarchar(max)),charindex('.',{0})+1,len({0})-2))),0) dec_length \r\n                                    from {1} where {0} is not null and {0} like '%.%' and exists(select 1 from CUSTOM_OBJECT_TYPE_CHAR_LINK ccm  INNER JOIN CUSTOM_CHAR_MSTR CM ON CM.CHAR_ID=ccm.CHAR_ID where ccm.FIELD_NAME=N'{0}' and data_type in(2,0))\r\n                                    union all\r\n                                    select  ISNULL(MAX(len(replace(replace({0},'-',''),'+',''))),0) char_length,0 dec_length FROM {1}  where {0} is not null and {0} not like '%.%' and exists(select 1 from CUSTOM_OBJECT_TYPE_CHAR_LINK ccm INNER JOIN CUSTOM_CHAR_MSTR CM ON CM.CHAR_ID=ccm.CHAR_ID where ccm.FIELD_NAME=N'{0}' and data_type in(2,0))\r\n                                    UNION ALL\r\n                                    select  ISNULL(\r\n\t\t\t\t\t\t\t\t\tMAX(\r\n\t\t\t\t\t\t\t\t\tlen (\r\n\t\t\t\t\t\t\t\t\treplace(replace(\r\n\t\t\t\t\t\t\t\t\tleft ({0},charindex('.',{0})-1),'-',''),'+',''))),0) char_length,\r\n                                    ISNULL(MAX(len(substring(cast({0} as nvarchar(max)),charindex('.',{0})+1,len({0})-2))),0) dec_length \r\n                                    from {2} where {0} is not null and {0} like '%.%' and exists(select 1 from CUSTOM_OBJECT_TYPE_CHAR_LINK ccm INNER JOIN CUSTOM_CHAR_MSTR CM ON CM.CHAR_ID=ccm.CHAR_ID where ccm.FIELD_NAME=N'{0}' and data_type in(2,0))\r\n                                    union all\r\n                                    select  ISNULL(MAX(len(replace(replace({0},'-',''),'+',''))),0) char_length,0 dec_length FROM {2} where {0} is not null and {0} not like '%.%' and exists(select 1 from CUSTOM_OBJECT_TYPE_CHAR_LINK ccm INNER JOIN CUSTOM_CHAR_MSTR CM ON CM.CHAR_ID=ccm.CHAR_ID where ccm.FIELD_NAME=N'{0}' and data_type in(2,0))\r\n                                    union all \r\n\t\t\t\t\t\t\t\t\tselect ISNULL(MAX(len({0})),0) char_length,0 dec_length FROM {1} where {0} is not null and exists(select 1 from CUSTOM_OBJECT_TYPE_CHAR_LINK ccm INNER JOIN CUSTOM_CHAR_MSTR CM ON CM.CHAR_ID=ccm.CHAR_ID where ccm.FIELD_NAME=N'{0}' and data_type not in(2,0))\r\n\t\t\t\t\t\t\t\t\tunion all\r\n\t\t\t\t\t\t\t\t\tselect ISNULL(MAX(len({0})),0) char_length,0 dec_length FROM {2} where {0} is not null and exists(select 1 from CUSTOM_OBJECT_TYPE_CHAR_LINK ccm INNER JOIN CUSTOM_CHAR_MSTR CM ON CM.CHAR_ID=ccm.CHAR_ID where ccm.FIELD_NAME=N'{0}' and data_type not in(2,0))\r\n                                    \r\n                                    ", sObjFldName, sObCode, sObRevCode);
                                    QRYArraySize[0] = QRYArraySize[0] + string.Format("  union all\r\n\r\n                                    select ISNULL(\r\n\t\t\t\t\t\t\t\t\tMAX(\r\n\t\t\t\t\t\t\t\t\tlen (\r\n\t\t\t\t\t\t\t\t\treplace(replace(\r\n\t\t\t\t\t\t\t\t\tleft (LOV_VALUE,charindex('.',LOV_VALUE)-1),'-',''),'+',''))),0) char_length,ISNULL(MAX(len(substring(cast(LOV_VALUE as nvarchar(max)),charindex('.',LOV_VALUE)+1,len(LOV_VALUE)-2))),0) dec_length from CUSTOM_LOV_MSTR CLM \r\n                                                      INNER JOIN CUSTOM_CHAR_MSTR CCM ON CLM.CHAR_ID=CCM.CHAR_ID\r\n                                                      where CCM.CHAR_ID={0} and CCM.DATA_TYPE IN (0,2) and clm.LOV_VALUE like '%.%'\r\n                                    union all\r\n\r\n                                    select isnull(max(LEN(LOV_VALUE)),0) char_length, 0 dec_length  from CUSTOM_LOV_MSTR CLM \r\n                                                      INNER JOIN CUSTOM_CHAR_MSTR CCM ON CLM.CHAR_ID=CCM.CHAR_ID\r\n                                                      where CCM.CHAR_ID={0} and CCM.DATA_TYPE IN (0,2) and clm.LOV_VALUE not like '%.%'\r\n\r\n                                    union all\r\n\r\n                                    select isnull(max(LEN(LOV_VALUE)),0) char_length, 0 dec_length  from CUSTOM_LOV_MSTR CLM \r\n                                                      INNER JOIN CUSTOM_CHAR_MSTR CCM ON CLM.CHAR_ID=CCM.CHAR_ID\r\n                                                      where CCM.CHAR_ID={0} and CCM.DATA_TYPE not IN (0,2)\r\n                                    ) CUST ", this.iCharId);
                                    iStatus = this.oTools.GetData(this.oTools.Native, QRYArraySize, ref dsLOVlength, ref sErrMsg);
                                    // A failed size query ends the save with no message.
                                    if (iStatus != 1)
                                    {
                                        return;
                                    }
                                    // Keeps the largest values over all linked objects. They
                                    // become the lower limits for width and decimals in the checks
                                    // further down.
                                    if (iMaxLOVDec < Convert.ToInt32(dsLOVlength.Tables[0].Rows[0]["dec_length"])) iMaxLOVDec = Convert.ToInt32(dsLOVlength.Tables[0].Rows[0]["dec_length"]);
                                    if (iMaxLOVChar < Convert.ToInt32(dsLOVlength.Tables[0].Rows[0]["char_length"])) iMaxLOVChar = Convert.ToInt32(dsLOVlength.Tables[0].Rows[0]["char_length"]);
                                }
                            }
                        }
                    }
                    else
                    {
                        //To Get size of LOV char
                        QRYArraySize[0] = string.Format("*,\r\n                                    SELECT ISNULL(MAX(CHAR_LENGTH),0) CHAR_LENGTH,ISNULL(MAX(DEC_LENGTH),0) DEC_LENGTH FROM (\r\n                                    SELECT ISNULL(MAX(LEN(REPLACE(REPLACE(LEFT (LOV_VALUE,CHARINDEX('.',LOV_VALUE)-1),'-',''),'+',''))),0) CHAR_LENGTH,\r\n                                    ISNULL(MAX(LEN(SUBSTRING(CAST(LOV_VALUE AS NVARCHAR(MAX)),CHARINDEX('.',LOV_VALUE)+1,LEN(LOV_VALUE)-2))),0) DEC_LENGTH \r\n                                    FROM CUSTOM_LOV_MSTR CLM \r\n                                    INNER JOIN CUSTOM_CHAR_MSTR CCM ON CLM.CHAR_ID=CCM.CHAR_ID\r\n                                    WHERE CCM.CHAR_ID={0} AND CCM.DATA_TYPE IN (0,2) AND CLM.LOV_VALUE LIKE '%.%'\r\n                                    UNION ALL\r\n                                    SELECT ISNULL(MAX(LEN(LOV_VALUE)),0) CHAR_LENGTH, 0 DEC_LENGTH  FROM CUSTOM_LOV_MSTR CLM \r\n                                    INNER JOIN CUSTOM_CHAR_MSTR CCM ON CLM.CHAR_ID=CCM.CHAR_ID\r\n                                    WHERE CCM.CHAR_ID={0} AND CCM.DATA_TYPE IN (0,2) AND CLM.LOV_VALUE NOT LIKE '%.%'\r\n                                    UNION ALL\r\n                                    SELECT ISNULL(MAX(LEN(LOV_VALUE)),0) CHAR_LENGTH, 0 DEC_LENGTH  FROM CUSTOM_LOV_MSTR CLM \r\n                                    INNER JOIN CUSTOM_CHAR_MSTR CCM ON CLM.CHAR_ID=CCM.CHAR_ID\r\n                                    WHERE CCM.CHAR_ID={0} AND CCM.DATA_TYPE NOT IN (0,2)\r\n                                    ) CUST ", this.iCharId);
                        iStatus = this.oTools.GetData(this.oTools.Native, QRYArraySize, ref dsLOVlength, ref sErrMsg);
                        if (iStatus != 1)
                        {
                            return;
                        }
                        // The CUSTOM_LOV_MSTR-only query fills the same two maxima, so the later
                        // checks work the same way for both branches.
                        if (iMaxLOVDec < Convert.ToInt32(dsLOVlength.Tables[0].Rows[0]["dec_length"])) iMaxLOVDec = Convert.ToInt32(dsLOVlength.Tables[0].Rows[0]["dec_length"]);
                        if (iMaxLOVChar < Convert.ToInt32(dsLOVlength.Tables[0].Rows[0]["char_length"])) iMaxLOVChar = Convert.ToInt32(dsLOVlength.Tables[0].Rows[0]["char_length"]);
                    }
                    #endregion
                    // The link rows must load, even as an empty table, or the save stops with no
                    // message.
                    iStatus = this.GetCharDetails(this.iCharId.Value, ref oDsFields, ref sErrMsg);
                    if (iStatus != 1)
                    {
                        return;
                    }

                    // Index 1 forces every linked column to NVARCHAR(1024) in the ALTER
                    // statements. Indexes 0 and 2 leave the column type to be derived from the
                    // data type below.
                    if (this.cmbCharType.SelectedIndex == 0 || this.cmbCharType.SelectedIndex == 2)
                    {
                        sTypeStr = string.Empty;
                    }
                    else if (this.cmbCharType.SelectedIndex == 1)
                    {
                        sTypeStr = "NVARCHAR(1024)";
                    }
                    if (this.txtName.Text.ToString().Trim() == "")
                    {
                        this.txtName.Text = "";
                        this.txtName.Focus();
                        MessageBox.Show(MsgManager.GetMessage("M_912"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    // In edit mode the name passes through CompileSQL once here and is reused in
                    // all three UPDATE statements.
                    sCharName = this.oTools.CompileSQL(this.txtName.Text.ToString().Trim());
                    if (this.txtDecimal.Text.ToString().Trim() != "")
                    {
                        if (!Tools.IsNumeric(this.txtDecimal.Text.ToString().Trim()))
                        {
                            this.txtDecimal.Focus();
                            MessageBox.Show(MsgManager.GetMessage("M_679"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        int iCheckDecimal = -1;
                        if (!int.TryParse(this.txtDecimal.Text.Trim(), out iCheckDecimal))
                        {
                            this.txtDecimal.Focus();
                            MessageBox.Show(MsgManager.GetMessage("M_679"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                    }
                    if (this.cboDataType.Text.ToString() == "")
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_3304"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    int.TryParse(this.txtWidth.Text.Trim(), out iMaxChar);

                    // Same mapping as the create path, plus the SQL column type used in ALTER
                    // COLUMN. Here the text DECIMAL also maps straight to code 2.
                    switch (this.cboDataType.Text.ToUpper())
                    {
                        case "NUMBER":
                            if ((this.txtDecimal.Text.Trim() == "" && iMaxChar <= 8) || (this.oTools.ConvertToInt(this.txtDecimal.Text.Trim()) == 0 && iMaxChar <= 8))
                            {
                                iDatatype = 0;
                                Datatype = "INT";
                            }
                            else
                            {
                                iDatatype = 2;
                                Datatype = "Decimal";
                            }
                            break;
                        case "TEXT":
                            iDatatype = 1;
                            Datatype = "NVARCHAR";
                            break;
                        case "DECIMAL":
                            iDatatype = 2;
                            Datatype = "DECIMAL";
                            break;
                        case "DATE":
                            iDatatype = 3;
                            Datatype = "DATETIME";
                            break;
                    }
                    // The mandatory flag and cmbCharType index are read before the checks, so
                    // every UPDATE variant below can use them.
                    iIsMandatory = this.chkMandatory.Checked ? 1 : 0;
                    iLOV = this.cmbCharType.SelectedIndex;

                    if (iDatatype != 3)
                    {
                        // While the width is editable, the new width may not be smaller than the
                        // longest integer part already stored. iMaxLOVChar stays -1 when no size
                        // query produced a value, so nothing is blocked then.
                        if (this.txtWidth.Enabled && iMaxChar < iMaxLOVChar)
                        {
                            MessageBox.Show("Specified size is smaller than required to preserve existing data.", this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        if (!this.ChkValues())
                        {
                            return;
                        }
                        iWidth = Convert.ToInt32(this.oTools.CompileSQL(this.txtWidth.Text.ToString().Trim()));

                        if (iDatatype == 0 || iDatatype == 2)
                        {
                            // Same character count as in create mode, but it is computed even for
                            // an empty default: it then starts at 0 and becomes -1 for code 2. A
                            // negative count never exceeds the width.
                            iDVal = Convert.ToInt32(this.oTools.CompileSQL(txtDefaultValue.Text.Length.ToString().Trim()));
                            if ((this.txtDefaultValue.Text.Length > 0) && this.txtDefaultValue.Text[0].ToString() == "-") //-ve value check.
                            {
                                iDVal = iDVal - 1;
                            }
                            if (iDatatype == 2) //Decimal value.
                            {
                                iDVal = iDVal - 1;
                            }

                            //Data width should be at least equal to length of default value.
                            if (iDVal > iWidth)
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_685"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                            int iDValCheck = -1;
                            //Default value should get converted to a numeric.                            
                            if (iDatatype == 2)
                            {
                                if (this.txtDefaultValue.Text.Trim().Length > 0)
                                {
                                    // A decimal default may contain at most one point and at most
                                    // one minus sign. Each point becomes the digit 1 so the rest
                                    // can be parsed as a double: "-12.5" becomes "1215" once the
                                    // sign is dropped.
                                    string[] sSplitInt = this.txtDefaultValue.Text.Split('.');
                                    if (sSplitInt.Length > 2)
                                    {
                                        this.txtDefaultValue.Focus();
                                        MessageBox.Show(MsgManager.GetMessage("M_682"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        return;
                                    }
                                    string sTmpChk = this.txtDefaultValue.Text.Replace(".", "1");
                                    if (sTmpChk[0].ToString() == "-")
                                        sTmpChk = sTmpChk.Remove(0, 1);
                                    if (sTmpChk.Length > 0)
                                    {
                                        double dDecValCheck = 0;
                                        if (!double.TryParse(sTmpChk, out dDecValCheck))
                                        {
                                            this.txtDefaultValue.Focus();
                                            MessageBox.Show(MsgManager.GetMessage("M_682"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                            return;

                                        }
                                    }

                                    sSplitInt = this.txtDefaultValue.Text.Split('-');
                                    if (sSplitInt.Length > 2)
                                    {
                                        this.txtDefaultValue.Focus();
                                        MessageBox.Show(MsgManager.GetMessage("M_682"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        return;
                                    }
                                }
                            }
                            else if (this.txtDefaultValue.Text.Trim().Length > 0)
                            {
                                iDVal = Convert.ToInt32(this.oTools.CompileSQL(txtDefaultValue.Text.Length.ToString().Trim()));
                                if (iDVal > iWidth)
                                {
                                    MessageBox.Show(MsgManager.GetMessage("M_685"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }

                                if (!int.TryParse(this.txtDefaultValue.Text.Trim(), out iDValCheck))
                                {
                                    this.txtDefaultValue.Focus();
                                    MessageBox.Show(MsgManager.GetMessage("M_682"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }
                            }
                            string sfinalDV = this.txtDefaultValue.Text.Trim().Replace("+", "");
                            this.txtDefaultValue.Text = sfinalDV;

                            //Maximum size for integer.
                            if (iWidth > 0 && iWidth > 15)
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_669"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }

                        }
                        // Text defaults may not be longer than the width; a 12-character default
                        // with width 10 is refused with M_685.
                        if (iDatatype == 1)
                        {
                            int iChkDefValLength = txtDefaultValue.Text.Trim().Length;
                            if (iChkDefValLength > iWidth)
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_685"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                        }
                        // Decimal places follow the same sign rules as in create mode. An empty
                        // box gives 0 decimals.
                        if (this.txtDecimal.Text.ToString().Trim() != "")
                        {
                            if (!Tools.IsNumeric(this.txtDecimal.Text.ToString().Trim()))
                            {
                                this.txtDecimal.Focus();
                                MessageBox.Show(MsgManager.GetMessage("M_679"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                            string ssDV = string.Empty;
                            if (this.txtDecimal.Text.Contains("+"))
                            {
                                this.txtDecimal.Focus();
                                MessageBox.Show(MsgManager.GetMessage("M_679"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                            else if (this.txtDecimal.Text.Contains("-"))
                            {
                                this.txtDecimal.Focus();
                                MessageBox.Show(MsgManager.GetMessage("M_679"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;

                            }
                            else
                            {
                                ssDV = this.txtDecimal.Text.Trim();
                                iDecimalPlaces = Convert.ToInt32(this.oTools.CompileSQL(ssDV));
                            }

                            iDecimalPlaces = Convert.ToInt32(this.oTools.CompileSQL(this.txtDecimal.Text.ToString().Trim()));
                            // Same rule as in create mode: with width 10, decimals of 10 or more
                            // are refused.
                            if (iDecimalPlaces >= iWidth)
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_17535"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                            //Decimal value cannot be greater than char size.
                            if (iDatatype == 2 && (Tools.IsNumeric(this.txtWidth.Text.ToString()) && Tools.IsNumeric(this.txtDecimal.Text.ToString())))
                            {
                                if (this.txtDecimal.Text.ToString() != "" || Convert.ToInt32(this.txtDecimal.Text.Trim()) != 0)
                                {
                                    int iDecSize = Convert.ToInt32(this.txtDecimal.Text.ToString());
                                    string sFinalDecDV = string.Empty;
                                    if ((this.txtDefaultValue.Text.Trim().Length > 0) && this.txtDefaultValue.Text.Trim()[0].ToString() == "-")
                                        sFinalDecDV = this.txtDefaultValue.Text.Trim().Remove(0, 1);
                                    else
                                        sFinalDecDV = this.txtDefaultValue.Text.ToString();
                                    // A default without a point may have at most width minus
                                    // decimals digits: width 6 with 2 decimals allows "1234" but
                                    // not "12345".
                                    string[] sNums = sFinalDecDV.Split('.');
                                    if (sFinalDecDV != "")
                                    {
                                        if (sNums.Length == 1)
                                        {
                                            int iTmpChk = sNums[0].Trim().ToString().Length;
                                            if (iTmpChk > (iWidth - iDecimalPlaces))
                                            {
                                                MessageBox.Show(MsgManager.GetMessage("M_1997"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                return;
                                            }
                                        }
                                        else
                                        {
                                            if (sNums[1].ToString().Trim().Length > iDecSize)
                                            {
                                                MessageBox.Show(MsgManager.GetMessage("M_1997"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                return;
                                            }
                                            else if (sNums[0].ToString().Trim().Length > (iWidth - iDecimalPlaces))
                                            {
                                                MessageBox.Show(MsgManager.GetMessage("M_1997"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                return;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            iDecimalPlaces = 0;
                        }
                        // Existing-data limits for code 2. The decimals must be at least the
                        // longest stored fractional part, and width minus decimals at least the
                        // longest stored integer part. With stored "-12.345" and width 10,
                        // decimals of 2 or fewer are refused, and decimals of 9 leave 1 integer
                        // digit, below 2. These checks run only while txtWidth is enabled.
                        if (iDatatype == 2 && this.txtWidth.Enabled && iDecimalPlaces < iMaxLOVDec)
                        {
                            MessageBox.Show("Specified size is smaller than required to preserve existing data.", this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        if (iDatatype == 2 && this.txtWidth.Enabled && (iWidth - iDecimalPlaces) < iMaxLOVChar)
                        {

                            MessageBox.Show("Specified size is smaller than required to preserve existing data.", this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        // For integer code 0 only the fractional limit is checked. Its decimals
                        // are 0, so any stored value with a fractional part blocks the change.
                        if (iDatatype == 0 && this.txtWidth.Enabled && iDecimalPlaces < iMaxLOVDec)
                        {

                            MessageBox.Show("Specified size is smaller than required to preserve existing data.", this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        if (iDatatype == 1)
                        {
                            if (iWidth > 4000)
                            {
                                MessageBox.Show("Data Width of Non-LOV type should not be greated than 4000", this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                            // Column types for ALTER: code 1 becomes NVARCHAR(width) and code 2
                            // becomes Decimal(width,decimals), for example Decimal(10,2). Code 0
                            // keeps INT and code 3 keeps DATETIME.
                            Datatype = Datatype + "(" + iWidth + ")";
                        }
                        if (iDatatype == 2)
                        {
                            if (iDecimalPlaces > iWidth) //Decimal value cannot be greater than char size.
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_675"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                            Datatype = Datatype + "(" + iWidth + "," + iDecimalPlaces + ")";
                        }
                        // A non-empty sTypeStr, set for cmbCharType index 1, replaces the derived
                        // column type.
                        if (sTypeStr.Trim().Length > 0)
                        {
                            Datatype = sTypeStr;
                        }
                        // Integer code 0 with a visible default box: the default is stored as a
                        // bare number, or as NULL when it is empty.
                        if (iDatatype == 0 && this.txtDefaultValue.Visible)
                        {
                            if (this.txtDefaultValue.Text.Trim() != "")
                            {
                                if (!Tools.IsNumeric(this.txtDefaultValue.Text.ToString()))
                                {
                                    this.txtDefaultValue.Focus();
                                    MessageBox.Show(MsgManager.GetMessage("M_686"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }
                                if (this.txtDefaultValue.Text.ToString().Contains(".") && (this.txtDecimal.Text.ToString() == "" || (this.txtDecimal.Text.ToString() != "" && Convert.ToInt32(this.txtDecimal.Text.ToString()) < 1)))
                                {
                                    this.txtDecimal.Focus();
                                    MessageBox.Show(MsgManager.GetMessage("M_2985"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                            }
                            sDefaultVal = this.txtDefaultValue.Text.ToString().Trim();
                            if (sDefaultVal != "")
                            {
                                // Here iDVal becomes the parsed default itself, so its digit count
                                // is compared with the width. Leading zeros are dropped by the
                                // conversion, so "007" is stored as 7.
                                iDVal = Convert.ToInt32(this.oTools.CompileSQL(sDefaultVal));
                                if ((iDVal.ToString().Length > Convert.ToInt32(this.txtWidth.Text.Trim())))
                                {
                                    MessageBox.Show(MsgManager.GetMessage("M_685"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }
                            }
                            if (sDefaultVal == "")
                            {
                                saUpdateSql[0] = "UPDATE CUSTOM_CHAR_MSTR SET CHAR_NAME= N'" + sCharName + "',DATA_TYPE = " + iDatatype + ",FIELD_SIZE =" + iWidth + ",DECIMAL_SIZE = " + iDecimalPlaces + ",IS_MANDATORY = " + iIsMandatory + ",LOV_TYPE =" + iLOV + ",QUERY = N'" + this.oTools.CompileSQL(this.rtbSql.Text) + "', DEFAULT_VALUE =  null";
                            }
                            else
                            {
                                saUpdateSql[0] = "UPDATE CUSTOM_CHAR_MSTR SET CHAR_NAME= N'" + sCharName + "',DATA_TYPE = " + iDatatype + ",FIELD_SIZE =" + iWidth + ",DECIMAL_SIZE = " + iDecimalPlaces + ",IS_MANDATORY = " + iIsMandatory + ",LOV_TYPE =" + iLOV + ",QUERY = N'" + this.oTools.CompileSQL(this.rtbSql.Text) + "', DEFAULT_VALUE = " + iDVal;
                            }

                            iStatus = this.GetCharDetails(this.iCharId.Value, ref oDsFields, ref sErrMsg);
                            if (iStatus != -1)
                            {
                                if (oDsFields != null && oDsFields.Tables.Count > 0 && oDsFields.Tables[0].Rows.Count > 0)
                                {
                                    for (int iStep = 0; iStep < oDsFields.Tables[0].Rows.Count; iStep++)
                                    {
                                        string fieldname = oDsFields.Tables[0].Rows[iStep]["FIELD_NAME"].ToString();
                                        string osName = this.oTools.GetCustomObjectTableName(Convert.ToInt32(oDsFields.Tables[0].Rows[iStep]["OBJECT_TYPE"]), false);
                                        string osRevName = this.oTools.GetCustomObjectTableName(Convert.ToInt32(oDsFields.Tables[0].Rows[iStep]["OBJECT_TYPE"]), true);

                                        // Each linked field adds two ALTER COLUMN statements, one
                                        // on the object's main table and one on its reverse table.
                                        // They are joined with semicolons into one string that
                                        // becomes the second statement of the batch.
                                        if (sAlter.Length > 0)
                                            sAlter = sAlter + ";ALTER TABLE " + osName + " ALTER COLUMN " + fieldname + " " + Datatype + ";ALTER TABLE " + osRevName + " ALTER COLUMN " + fieldname + " " + Datatype;
                                        else
                                            sAlter = "ALTER TABLE " + osName + " ALTER COLUMN " + fieldname + " " + Datatype + ";ALTER TABLE " + osRevName + " ALTER COLUMN " + fieldname + " " + Datatype;
                                    }
                                }
                            }
                        }
                        else if ((iDatatype == 1) && this.txtDefaultValue.Visible)
                        {
                            sDefaultVal = this.txtDefaultValue.Text.ToString().Trim();
                            // The text default is stored quoted with an N prefix after passing
                            // through CompileSQL.
                            saUpdateSql[0] = "UPDATE CUSTOM_CHAR_MSTR SET CHAR_NAME= N'" + sCharName + "',DATA_TYPE = " + iDatatype + ",FIELD_SIZE =" + iWidth + ",DECIMAL_SIZE = " + iDecimalPlaces + ",IS_MANDATORY = " + iIsMandatory + ",LOV_TYPE =" + iLOV + ",QUERY = N'" + this.oTools.CompileSQL(this.rtbSql.Text) + "', DEFAULT_VALUE =  N'" + this.oTools.CompileSQL(sDefaultVal) + "'";
                            iStatus = this.GetCharDetails(this.iCharId.Value, ref oDsFields, ref sErrMsg);
                            if (iStatus != -1)
                            {
                                if (oDsFields != null && oDsFields.Tables.Count > 0 && oDsFields.Tables[0].Rows.Count > 0)
                                {
                                    for (int iStep = 0; iStep < oDsFields.Tables[0].Rows.Count; iStep++)
                                    {
                                        string fieldname = oDsFields.Tables[0].Rows[iStep]["FIELD_NAME"].ToString();
                                        string osName = this.oTools.GetCustomObjectTableName(Convert.ToInt32(oDsFields.Tables[0].Rows[iStep]["OBJECT_TYPE"]), false);
                                        string osRevName = this.oTools.GetCustomObjectTableName(Convert.ToInt32(oDsFields.Tables[0].Rows[iStep]["OBJECT_TYPE"]), true);
                                        // Text code 1: the constraint lookup only has to succeed.
                                        // Whether DF_<table>_<field> exists does not change the
                                        // statements, and a failed lookup stops the save with
                                        // M_1042.
                                        sConstraint = "DF_" + osName + "_" + fieldname;
                                        iStatus = checkConstraints(sConstraint, ref sErrMsg);
                                        if (sAlter.Length > 0)
                                            sAlter = sAlter + "; ALTER TABLE " + osName + " ALTER COLUMN " + fieldname + " " + Datatype + ";ALTER TABLE " + osRevName + " ALTER COLUMN " + fieldname + " " + Datatype;
                                        else
                                            sAlter = " ALTER TABLE " + osName + " ALTER COLUMN " + fieldname + " " + Datatype + ";ALTER TABLE " + osRevName + " ALTER COLUMN " + fieldname + " " + Datatype;
                                        if (iStatus == -1)
                                        {
                                            MessageBox.Show(MsgManager.GetMessage("M_1042"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                        else if (iDatatype == 2)
                        {
                            // Decimal code 2 builds its update and ALTER statements only while the
                            // default box is visible. The default is stored as quoted text.
                            if (this.txtDefaultValue.Visible)
                            {
                                sDefaultVal = this.txtDefaultValue.Text.ToString().Trim();
                                saUpdateSql[0] = "UPDATE CUSTOM_CHAR_MSTR SET CHAR_NAME= N'" + sCharName + "',DATA_TYPE = " + iDatatype + ",FIELD_SIZE =" + iWidth + ",DECIMAL_SIZE = " + iDecimalPlaces + ",IS_MANDATORY = " + iIsMandatory + ",LOV_TYPE =" + iLOV + ",QUERY = N'" + this.oTools.CompileSQL(this.rtbSql.Text) + "', DEFAULT_VALUE =  N'" + this.oTools.CompileSQL(sDefaultVal) + "'";
                                iStatus = this.GetCharDetails(this.iCharId.Value, ref oDsFields, ref sErrMsg);
                                if (iStatus != -1)
                                {
                                    if (oDsFields != null && oDsFields.Tables.Count > 0 && oDsFields.Tables[0].Rows.Count > 0)
                                    {
                                        for (int iStep = 0; iStep < oDsFields.Tables[0].Rows.Count; iStep++)
                                        {
                                            string fieldname = oDsFields.Tables[0].Rows[iStep]["FIELD_NAME"].ToString();
                                            string osName = this.oTools.GetCustomObjectTableName(Convert.ToInt32(oDsFields.Tables[0].Rows[iStep]["OBJECT_TYPE"]), false);
                                            string osRevName = this.oTools.GetCustomObjectTableName(Convert.ToInt32(oDsFields.Tables[0].Rows[iStep]["OBJECT_TYPE"]), true);
                                            if (sAlter.Length > 0)
                                                sAlter = sAlter + "; ALTER TABLE " + osName + " ALTER COLUMN " + fieldname + " " + Datatype + ";ALTER TABLE " + osRevName + " ALTER COLUMN " + fieldname + " " + Datatype;
                                            else
                                                sAlter = " ALTER TABLE " + osName + " ALTER COLUMN " + fieldname + " " + Datatype + ";ALTER TABLE " + osRevName + " ALTER COLUMN " + fieldname + " " + Datatype;
                                        }
                                    }
                                }
                            }
                        }


                    }
                    else
                    {
                        // Date code 3: width and decimals are stored as 0. The default comes from
                        // the picker only when the picker is shown and ticked; otherwise an empty
                        // string is written. Columns are altered to DATETIME.
                        if (iDatatype == 3)
                        {
                            iDecimalPlaces = 0;
                            iWidth = 0;
                            if (this.dtpDefault.Visible)
                            {
                                if (this.dtpDefault.Checked)
                                {
                                    sDefaultVal = this.dtpDefault.Text.ToString();
                                }
                            }
                            saUpdateSql[0] = "UPDATE CUSTOM_CHAR_MSTR SET CHAR_NAME= N'" + sCharName + "',DATA_TYPE = " + iDatatype + ",FIELD_SIZE =" + iWidth + ",DECIMAL_SIZE = " + iDecimalPlaces + ",IS_MANDATORY = " + iIsMandatory + ",LOV_TYPE =" + iLOV + ",QUERY = N'" + this.oTools.CompileSQL(this.rtbSql.Text) + "',DEFAULT_VALUE =  N'" + this.oTools.CompileSQL(sDefaultVal) + "'";

                            iStatus = this.GetCharDetails(this.iCharId.Value, ref oDsFields, ref sErrMsg);
                            if (iStatus != -1)
                            {
                                if (oDsFields != null && oDsFields.Tables.Count > 0 && oDsFields.Tables[0].Rows.Count > 0)
                                {
                                    for (int iStep = 0; iStep < oDsFields.Tables[0].Rows.Count; iStep++)
                                    {
                                        string fieldname = oDsFields.Tables[0].Rows[iStep]["FIELD_NAME"].ToString();
                                        string osName = this.oTools.GetCustomObjectTableName(Convert.ToInt32(oDsFields.Tables[0].Rows[iStep]["OBJECT_TYPE"]), false);
                                        string osRevName = this.oTools.GetCustomObjectTableName(Convert.ToInt32(oDsFields.Tables[0].Rows[iStep]["OBJECT_TYPE"]), true);

                                        if (sAlter.Length > 0)
                                            sAlter = sAlter + "; ALTER TABLE " + osName + " ALTER COLUMN " + fieldname + " " + Datatype + ";ALTER TABLE " + osRevName + " ALTER COLUMN " + fieldname + " " + Datatype;
                                        else
                                            sAlter = " ALTER TABLE " + osName + " ALTER COLUMN " + fieldname + " " + Datatype + ";ALTER TABLE " + osRevName + " ALTER COLUMN " + fieldname + " " + Datatype;
                                    }
                                }
                            }
                        }
                    }
                    // The WHERE clause takes CHAR_ID from oDsDetails rather than iCharId. The two
                    // caption updates match on FIELD_NAME from the same row. When no fields are
                    // linked, the ALTER statement is an empty string.
                    saUpdateSql[0] += " WHERE CHAR_ID=" + this.oDsDetails.Tables[0].Rows[0]["CHAR_ID"] + "";
                    saUpdateSql[1] = sAlter;
                    //Updated custom field name in template field details
                    saUpdateSql[2] = "UPDATE TRANS_MAIL_TMPL_FIELD_DTLS SET FIELD_CAPTION = '" + sCharName + "' WHERE FIELD_NAME = '" + this.oDsDetails.Tables[0].Rows[0]["FIELD_NAME"] + "'";

                    //Updated custom field name in mapping master
                    saUpdateSql[3] = "UPDATE MAPPING_MASTER SET FIELD_NAME_DISPLAY = '" + sCharName + "' WHERE FIELD_NAME = '" + this.oDsDetails.Tables[0].Rows[0]["FIELD_NAME"] + "'";

                    // A status of -1 means failure. Any other status shows M_535 and closes the
                    // form.
                    iStatus = this.oTools.ExecuteSQL(this.oTools.Native, saUpdateSql, ref sTablesAffected, ref sErrMsg);
                    if (iStatus != -1)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_535"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        Close();
                    }
                    else if (iStatus == -1)
                    {
                        // A failed batch is turned into an exception so the shared catch below
                        // shows and logs it. As in create mode, the replication text is swapped
                        // for a publisher-only message.
                        if (sErrMsg.Contains("The data definition language (DDL) command cannot be executed at the Subscriber"))
                        {
                            throw new Exception("This operation can be done only at the publisher server. Please contact system administrator.");
                        }
                        else
                        {
                            throw new Exception(sErrMsg);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // Shows a non-empty exception message and writes the full exception to the Tools
                // error log. A failure while logging is swallowed, so the user still sees the
                // original message.
                sErrMsg = exp.Message;
                if (exp.Message.ToString() != "")
                {
                    MessageBox.Show(exp.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                try { this.oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "CustomProperties"); }
                catch { }
            }
        }

        /// <summary>
        /// Matches the editors to the chosen data type by comparing the displayed text with the
        /// three items added in Load. Text and Number show the default text box and enable the
        /// width. Date shows the checkable date picker and disables width and decimals. Number
        /// enables decimals; Text clears and disables them. Exceptions are swallowed.
        /// </summary>
        private void cboDataType_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // These are exact, case-sensitive comparisons against the item texts added in the
                // Load handler.
                if (this.cboDataType.Text == "Text")
                {
                    this.dtpDefault.Visible = false;
                    this.dtpDefault.BringToFront();
                    this.txtDefaultValue.Visible = true;
                    this.txtWidth.Enabled = true;
                    this.txtDefaultValue.BringToFront();
                    this.txtDecimal.Text = "";
                    this.txtDecimal.Enabled = false;
                    this.cmbCharType.Enabled = true;

                }
                else if (this.cboDataType.Text == "Number")
                {
                    this.txtDecimal.Enabled = true;
                    this.txtWidth.Enabled = true;
                    this.txtDefaultValue.Visible = true;
                    this.txtDefaultValue.BringToFront();
                    this.dtpDefault.Visible = false;
                    this.cmbCharType.Enabled = true;
                }
                else if (this.cboDataType.Text == "Date")
                {
                    this.txtDecimal.Enabled = false;
                    this.txtWidth.Enabled = false;
                    this.txtDefaultValue.Visible = false;
                    if (this.cmbCharType.SelectedIndex == 1 || this.cmbCharType.SelectedIndex == 2)
                    {
                        this.dtpDefault.Enabled = false;
                    }
                    else if (this.cmbCharType.SelectedIndex == 0)
                    {
                        this.dtpDefault.Enabled = true;
                    }
                    this.dtpDefault.Checked = false;
                    this.dtpDefault.Visible = true;
                    this.dtpDefault.BringToFront();
                    // Date forces cmbCharType to index 0 and locks it. When the index actually
                    // changes, cmbCharType_SelectedIndexChanged runs and enables dtpDefault again,
                    // overriding the setting made just above.
                    this.cmbCharType.SelectedIndex = 0;
                    this.cmbCharType.Enabled = false;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fills the data-type list and warns and disables OK when Custom.CharHasValue reports
        /// stored values, unless the form is in view mode. It then loads the details, limits how
        /// many width digits can be typed, sets up CWEIManager for this form and applies the
        /// view-only locks. Any error is swallowed by the empty catch.
        /// </summary>
        private void frmNewCustomChar_Load(object sender, EventArgs e)
        {
            try
            {
                if (this.iCallForEdit != 1)
                {
                    // New characteristics start at cmbCharType index 0; in edit mode
                    // LoadCharDetails sets the index from iIsLov instead.
                    this.cmbCharType.SelectedIndex = 0;
                }
                // The item order sets the positions that LoadCharDetails and Check_Query rely on:
                // 0 is Number, 1 is Text, 2 is Date.
                this.cboDataType.Items.Add("Number");
                this.cboDataType.Items.Add("Text");
                this.cboDataType.Items.Add("Date");
                string sErrMsg = string.Empty;
                Custom oCustom = new Custom(ref this.oTools);

                int iCharHasValue;
                // oDsDetails is read here, before the null and row checks below. With the first
                // constructor it has no tables, so this throws and the catch skips the rest of
                // Load. Only the data-type list and, in create mode, cmbCharType index 0 are set.
                int iCharId = Convert.ToInt32(this.oDsDetails.Tables[0].Rows[0]["CHAR_ID"].ToString());
                iCharHasValue = oCustom.CharHasValue(iCharId, ref sErrMsg);
                // A characteristic that already holds values gets a warning and a disabled OK
                // button when editing. In view mode the button is disabled further down.
                if (iCharHasValue == 1 && !this.bVIEW)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_7837"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.btnOk.Enabled = false;
                }
                else
                {
                    this.btnOk.Enabled = true;
                }
                if (this.oDsDetails != null && this.oDsDetails.Tables.Count > 0)
                {
                    if (this.oDsDetails.Tables[0].Rows.Count > 0)
                    {
                        this.LoadCharDetails();
                        CWEIManager oCEI = null;
                        object oSender = null;

                        oCEI = new CWEIManager(ref this.oTools);

                        oSender = this;
                        string sInitErr = string.Empty;

                        // Three typed width digits are allowed for cmbCharType indexes 1 and 2,
                        // and four for index 0.
                        if (this.cmbCharType.SelectedIndex == 1 || this.cmbCharType.SelectedIndex == 2)
                        {
                            this.txtWidth.MaxLength = 3;
                        }
                        else if (this.cmbCharType.SelectedIndex == 0)
                        {
                            this.txtWidth.MaxLength = 4;
                        }

                        // CWEIManager receives the module name, the form name and the form itself.
                        // Its error text in sInitErr is not read here.
                        oCEI.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oSender, ref sInitErr);

                        if (this.bVIEW)
                        {

                            // View mode keeps rtbSql enabled but read-only, so the query text
                            // stays visible and selectable while edits are blocked.
                            this.txtName.Enabled = false;
                            this.chkMandatory.Enabled = false;
                            this.rtbSql.Enabled = true;
                            this.rtbSql.ReadOnly = true;
                            this.btnValidate.Enabled = false;
                            this.btnOk.Enabled = false;
                            this.btnClose.Enabled = true;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Copies the first details row into the controls and maps DATA_TYPE to a list position:
        /// codes 0 and 2 become Number, 1 becomes Text and 3 becomes Date. It restores cmbCharType
        /// from iIsLov. It locks the type-related controls when the characteristic is linked to a
        /// class or when iIsLov is 1 or 2.
        /// </summary>
        private void LoadCharDetails()
        {
            this.txtName.Enabled = true;
            // Values are copied as strings; a database NULL in any of these columns shows as an
            // empty box.
            this.txtDecimal.Text = this.oDsDetails.Tables[0].Rows[0]["DECIMAL_SIZE"].ToString();
            this.txtName.Text = this.oDsDetails.Tables[0].Rows[0]["CHAR_NAME"].ToString();
            this.txtWidth.Text = this.oDsDetails.Tables[0].Rows[0]["FIELD_SIZE"].ToString();
            this.rtbSql.Text = this.oDsDetails.Tables[0].Rows[0]["QUERY"].ToString();
            string sErr = string.Empty;
            if (Convert.ToInt32(this.oDsDetails.Tables[0].Rows[0]["DATA_TYPE"]) <= 1)
            {
                // This works because the list order is Number, Text, Date, so codes 0 and 1 match
                // positions directly. Setting SelectedIndex also runs cboDataType_TextChanged
                // through the change handlers.
                this.cboDataType.SelectedIndex = Convert.ToInt32(this.oDsDetails.Tables[0].Rows[0]["DATA_TYPE"]);
                this.txtDefaultValue.Text = this.oDsDetails.Tables[0].Rows[0]["DEFAULT_VALUE"].ToString().Trim();
                this.sOldDataType = this.cboDataType.Text.ToString();
            }
            if (Convert.ToInt32(this.oDsDetails.Tables[0].Rows[0]["DATA_TYPE"]) == 2)
            {
                this.cboDataType.SelectedIndex = 0;
                this.txtDefaultValue.Text = this.oDsDetails.Tables[0].Rows[0]["DEFAULT_VALUE"].ToString().Trim();
                this.sOldDataType = this.cboDataType.Text.ToString();
            }
            if (Convert.ToInt32(this.oDsDetails.Tables[0].Rows[0]["DATA_TYPE"]) == 3)
            {
                this.cboDataType.SelectedIndex = 2;
                this.dtpDefault.Visible = true;
                // The stored default text goes to the picker. Because the picker shows a check
                // box, its checked state decides later whether a date is saved.
                this.dtpDefault.Text = this.oDsDetails.Tables[0].Rows[0]["DEFAULT_VALUE"].ToString().Trim();
                this.txtDefaultValue.Visible = false;
            }
            if (Convert.ToInt32(this.oDsDetails.Tables[0].Rows[0]["IS_MANDATORY"]) == 1)
            {
                this.chkMandatory.Checked = true;
            }
            // When this changes the index, cmbCharType_SelectedIndexChanged runs. Indexes 0 and 1
            // clear rtbSql, and indexes 1 and 2 clear the default value loaded above.
            this.cmbCharType.SelectedIndex = this.iIsLov;
            try
            {
                string[] sSQLString = new string[2];
                int iRetval = -1;
                this.oDsMst = new DataSet();
                if (this.oDsDetails.Tables[0].Rows[0]["CHAR_NAME"].ToString().Length > 0)
                {
                    // Two result sets: the class links of this characteristic, and a TOP 1 probe
                    // for non-null values in column CHAR_<id> of the details and reverse details
                    // tables. Only the first decides whether the controls below are locked.
                    sSQLString[0] = string.Format(@"*,select CLASS_ID,CHAR_ID from CUSTOM_CLASS_CHAR_MSTR where char_id={0}", this.iCharId);
                    sSQLString[1] = string.Format(@"*,SELECT top 1 1 COUNT FROM CUSTOM_OBJECT_CHAR_DETAILS WHERE {0} IS NOT NULL
                                UNION ALL
                                SELECT top 1 1 COUNT FROM CUSTOM_OBJECT_CHAR_DETAILS_REV WHERE {0} IS NOT NULL", "CHAR_" + this.iCharId.ToString());
                    iRetval = this.oTools.GetData(this.oTools.Native, sSQLString, ref this.oDsMst, ref sErr);
                    if (this.oDsMst != null && this.oDsMst.Tables.Count > 0)
                    {
                        // Any class link locks the query, data type, default editors and
                        // cmbCharType. The name, width, decimals and mandatory flag are left
                        // editable here.
                        if (this.oDsMst.Tables[0].Rows.Count > 0)
                        {
                            this.rtbSql.Enabled = false;
                            this.cboDataType.Enabled = false;
                            this.dtpDefault.Enabled = false;
                            this.txtDefaultValue.Enabled = false;
                            this.cmbCharType.Enabled = false;
                        }
                    }
                }
            }
            catch
            {
            }
            // Characteristics loaded with iIsLov 1 or 2 cannot change data type, default or
            // cmbCharType.
            if (this.iIsLov == 1 || this.iIsLov == 2)
            {
                this.cboDataType.Enabled = false;
                this.txtDefaultValue.Enabled = false;
                this.cmbCharType.Enabled = false;
            }
        }

        /// <summary>
        /// Checks txtWidth for the non-date types. On a refused value it shows a message, resets
        /// the box to "1", focuses it and returns false. Accepted widths are whole numbers from 1
        /// to 10000, such as "250"; "2.5", "-3", "0" and an empty box are refused. The sign
        /// characters are in the special-character set.
        /// </summary>
        private bool ChkValues()
        {
            int iMaxChar = 0;

            string sMaxChar = "";
            sMaxChar = this.txtWidth.Text.ToString().Trim();
            if (sMaxChar != "")
            {
                try
                {
                    string sSpecialCharacter = "%!@#$%^&*()?/><:;,'\\|}]{[_~`+=-\"";
                    char[] SCArry = sSpecialCharacter.ToCharArray();
                    int GetSC = sMaxChar.IndexOfAny(SCArry);
                    if (GetSC >= 0)
                    {
                        MessageBox.Show("Special characters are not allowed in Data width.", this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                    if (sMaxChar.Contains("."))
                    {
                        MessageBox.Show("Decimals are not allowed in Data width.", this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                    if (!Tools.IsNumeric(sMaxChar))
                    {
                        this.txtWidth.Text = "1";
                        this.txtWidth.Focus();
                        MessageBox.Show(this.oTools.GetMessage(MsgManager.GetMessage("M_935"), 1500037, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                    // The text goes through double before int, so numeric text that IsNumeric
                    // accepts becomes a whole number. Values outside 1 to 10000 are refused with
                    // M_934.
                    iMaxChar = Convert.ToInt32(Convert.ToDouble(sMaxChar));
                    if (iMaxChar < 1 || iMaxChar > 10000)
                    {
                        this.txtWidth.Text = "1";
                        this.txtWidth.Focus();
                        MessageBox.Show(this.oTools.GetMessage(MsgManager.GetMessage("M_934"), 1500038, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                }
                catch
                {
                    // An exception in these checks resets the box and shows M_935, and the method
                    // then reaches the final return true.
                    this.txtWidth.Text = "1";
                    this.txtWidth.Focus();
                    MessageBox.Show(this.oTools.GetMessage(MsgManager.GetMessage("M_935"), 1500039, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            else
            {
                MessageBox.Show(MsgManager.GetMessage("M_920"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.txtWidth.Text = "1";
                this.txtWidth.Focus();
                return false;
            }

            return true;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void chkLOV_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Arrow keys change the selection of the drop-down list without the mouse. Running the
        /// TextChanged logic again keeps the editors matched to the type. The null sender and
        /// arguments are not used by that handler.
        /// </summary>
        private void cboDataType_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
                {
                    this.cboDataType_TextChanged(null, null);
                }
            }
            catch
            {
            }
        }

        private void cboDataType_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        /// <summary>
        /// Runs the same layout logic on every selection change, including changes made from code,
        /// such as the SelectedIndex assignments in LoadCharDetails.
        /// </summary>
        private void cboDataType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                this.cboDataType_TextChanged(null, null);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Blocks commas anywhere in the name, and a quote or equals sign as the first character
        /// only. The length test sees the text before the key is applied. btnOk_Click checks the
        /// saved name again.
        /// </summary>
        private void txtName_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (e.KeyChar == ',')
                {
                    e.Handled = true;
                }
                if (this.txtName.Text.Length == 0)
                {
                    if (e.KeyChar == '\'')
                    {
                        e.Handled = true;
                    }
                    else if (e.KeyChar == '=')
                    {
                        e.Handled = true;
                    }


                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Allows only digits and backspace (character code 8) to be typed into the width box; any
        /// other key is marked handled and dropped.
        /// </summary>
        private void txtWidth_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (!char.IsDigit(e.KeyChar) && e.KeyChar != Convert.ToChar(8))
                    e.Handled = true;
            }
            catch (Exception exp)
            {
                try
                {
                    this.oTools.ErrorLog(exp.ToString(), exp.Message, MethodInfo.GetCurrentMethod().Name, this.Name, this.GetType().Namespace);
                }
                catch { }
            }
        }

        /// <summary>
        /// Same filter for the decimal box: only digits and backspace can be typed, so signs and
        /// points reach it only by other means.
        /// </summary>
        private void txtDecimal_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (!char.IsDigit(e.KeyChar) && e.KeyChar != Convert.ToChar(8))
                    e.Handled = true;
            }
            catch (Exception exp)
            {
                try
                {
                    this.oTools.ErrorLog(exp.ToString(), exp.Message, MethodInfo.GetCurrentMethod().Name, this.Name, this.GetType().Namespace);
                }
                catch { }
            }
        }

        /// <summary>
        /// Keeps the query box and default editors matched to cmbCharType. Index 0 disables and
        /// clears the query, enables the defaults and allows four width digits. Index 1 also clears
        /// the query, clears and disables the defaults and allows three width digits. Index 2
        /// enables the query and clears the defaults. A negative index, when nothing is selected,
        /// is ignored.
        /// </summary>
        private void cmbCharType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.cmbCharType.SelectedIndex < 0)
                    return;

                if (this.cmbCharType.SelectedIndex == 0)
                {
                    this.gbQuery.Enabled = false;
                    this.btnValidate.Enabled = false;
                    this.rtbSql.Clear();
                    this.txtWidth.MaxLength = 4;
                    this.txtDefaultValue.Enabled = true;
                    this.dtpDefault.Enabled = true;
                }
                else if (this.cmbCharType.SelectedIndex == 1)
                {
                    this.gbQuery.Enabled = false;
                    this.btnValidate.Enabled = false;
                    this.rtbSql.Clear();
                    this.txtDefaultValue.Text = "";
                    this.txtDefaultValue.Enabled = false;
                    this.dtpDefault.Enabled = false;
                    this.dtpDefault.Text = "";
                    this.dtpDefault.Checked = false;
                    // MaxLength limits only typing, so a four-digit width already in the box is
                    // cleared when the limit drops from 4 to 3.
                    if (this.txtWidth.MaxLength == 4)
                    {
                        if (this.txtWidth.Text.Trim().Length > 3)
                        {
                            this.txtWidth.Text = "";
                            this.txtWidth.Focus();
                        }
                    }
                    this.txtWidth.MaxLength = 3;
                }
                else if (this.cmbCharType.SelectedIndex == 2)
                {
                    // Index 2 is the only choice that enables the query box and its Validate
                    // button.
                    this.gbQuery.Enabled = true;
                    this.btnValidate.Enabled = true;
                    this.txtDefaultValue.Text = "";
                    this.txtDefaultValue.Enabled = false;
                    this.dtpDefault.Enabled = false;
                    this.dtpDefault.Text = "";
                    this.dtpDefault.Checked = false;
                    if (this.txtWidth.MaxLength == 4)
                    {
                        if (this.txtWidth.Text.Trim().Length > 3)
                        {
                            this.txtWidth.Text = "";
                            this.txtWidth.Focus();
                        }
                    }
                    this.txtWidth.MaxLength = 3;
                }

            }
            catch (Exception ep)
            {
                try
                {
                    this.oTools.ErrorLog(ep.ToString(), ep.Message, MethodInfo.GetCurrentMethod().Name, this.Name, this.GetType().Namespace);
                }
                catch { }

                if (ep.Message.ToString().Trim().Length > 0) MessageBox.Show(ep.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Runs Check_Query on demand and reports the result. btnOk_Click runs the same check for
        /// index 2 before saving.
        /// </summary>
        private void btnValidate_Click(object sender, EventArgs e)
        {
            int iStatus = -1;
            string sErrMsg = string.Empty;
            try
            {
                if (this.rtbSql.Text.Trim() == "")
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2988"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                else
                {
                    iStatus = Check_Query(ref sErrMsg);
                    if (iStatus == -1)
                    {
                        this.rtbSql.Focus();
                        if (sErrMsg != string.Empty)
                        {
                            MessageBox.Show(sErrMsg, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                    else
                        MessageBox.Show("Query validated successfully.",this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ep)
            {
                try
                {
                    this.oTools.ErrorLog(ep.ToString(), ep.Message, MethodInfo.GetCurrentMethod().Name, this.Name, this.GetType().Namespace);
                }
                catch { }

                if (ep.Message.ToString().Trim().Length > 0) MessageBox.Show(ep.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Runs the rtbSql text through GetData. It accepts the query when it succeeds and returns
        /// at most one result set of at most two columns. When the data type is Number (list
        /// position 0), the first column must be System.Int32; Text and Date set no type limit.
        /// Each rejection sets sError to a message and is logged. The method returns 1 or -1 rather
        /// than throwing.
        /// </summary>
        private int Check_Query(ref string sError)
        {
            int iRetVal = -1;
            int iStatus = -1;
            string sErrMsg = string.Empty;
            string[] sTableAffected = new string[1];
            DataSet dsQuery = new DataSet();
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // The query text gets the same "*," prefix that every GetData call in this form
                // uses.
                sTableAffected[0] = "*," + this.rtbSql.Text.ToString().Trim();
                iStatus = this.oTools.GetData(this.oTools.Native, sTableAffected, ref dsQuery, ref sErrMsg);
                if (iStatus != 1)
                {
                    iRetVal = -1;
                    sError = MsgManager.GetMessage("M_17575");
                    // Throwing moves control to the catch below, which logs it and returns -1.
                    // sError is already set, so the caller can show it.
                    throw (new Exception(sError));
                }
                else
                {
                    if (dsQuery != null)
                    {
                        // More than one result set is refused with M_17576.
                        if (dsQuery.Tables.Count > 1)
                        {
                            iRetVal = -1;
                            sError = MsgManager.GetMessage("M_17576");
                            throw (new Exception(sError));
                        }
                        if (dsQuery.Tables.Count > 0)
                        {
                            // More than two columns are refused with M_17577. Only the first
                            // column's type is checked below.
                            if (dsQuery.Tables[0].Columns.Count > 2)
                            {
                                iRetVal = -1;
                                sError = MsgManager.GetMessage("M_17577");
                                throw (new Exception(sError));
                            }

                            else
                            {
                                // sLovType starts as the cboDataType position: 0 maps to
                                // System.Int32 and 1 to System.String, while Date stays "2". Only
                                // the Int32 case is compared with the first column's CLR type, so
                                // a Number query that returns a decimal column is refused with
                                // M_17578.
                                string sLovType = this.cboDataType.SelectedIndex.ToString();
                                string sQueryType = dsQuery.Tables[0].Columns[0].DataType.ToString();
                                if (sLovType == "0")
                                {
                                    sLovType = "System.Int32";
                                }
                                else if (sLovType == "1")
                                {
                                    sLovType = "System.String";
                                }

                                if ((sLovType == "System.Int32") && (sLovType != sQueryType))
                                {
                                    iRetVal = -1;
                                    sError = MsgManager.GetMessage("M_17578");
                                    throw (new Exception(sError));
                                }
                                else
                                {
                                    iRetVal = 1;
                                }
                            }
                        }
                        else
                        {
                            // A successful query with no result set, or a null DataSet, is
                            // accepted.
                            iRetVal = 1;
                        }
                    }
                    else
                    {
                        iRetVal = 1;
                    }
                }

            }
            catch (Exception obQryEx)
            {
                try
                {
                    this.oTools.ErrorLog(obQryEx.ToString(), obQryEx.Message, "", this.Name, "NumberGenerator");
                }
                catch
                {
                }

                iRetVal = -1;



            }
            return iRetVal;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNewCustomChar));
            this.btnOk = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cmbCharType = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnValidate = new System.Windows.Forms.Button();
            this.gbQuery = new System.Windows.Forms.GroupBox();
            this.rtbSql = new System.Windows.Forms.RichTextBox();
            this.dtpDefault = new System.Windows.Forms.DateTimePicker();
            this.chkMandatory = new System.Windows.Forms.CheckBox();
            this.txtDecimal = new System.Windows.Forms.TextBox();
            this.txtWidth = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.cboDataType = new System.Windows.Forms.ComboBox();
            this.txtName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.txtDefaultValue = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.gbQuery.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cmbCharType);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.btnValidate);
            this.groupBox1.Controls.Add(this.gbQuery);
            this.groupBox1.Controls.Add(this.dtpDefault);
            this.groupBox1.Controls.Add(this.chkMandatory);
            this.groupBox1.Controls.Add(this.txtDecimal);
            this.groupBox1.Controls.Add(this.txtWidth);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.lblDescription);
            this.groupBox1.Controls.Add(this.cboDataType);
            this.groupBox1.Controls.Add(this.txtName);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.txtDefaultValue);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // cmbCharType
            // 
            this.cmbCharType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCharType.FormattingEnabled = true;
            this.cmbCharType.Items.AddRange(new object[] {
            resources.GetString("cmbCharType.Items"),
            resources.GetString("cmbCharType.Items1"),
            resources.GetString("cmbCharType.Items2")});
            resources.ApplyResources(this.cmbCharType, "cmbCharType");
            this.cmbCharType.Name = "cmbCharType";
            this.cmbCharType.SelectedIndexChanged += new System.EventHandler(this.cmbCharType_SelectedIndexChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // btnValidate
            // 
            resources.ApplyResources(this.btnValidate, "btnValidate");
            this.btnValidate.Name = "btnValidate";
            this.btnValidate.UseVisualStyleBackColor = true;
            this.btnValidate.Click += new System.EventHandler(this.btnValidate_Click);
            // 
            // gbQuery
            // 
            this.gbQuery.Controls.Add(this.rtbSql);
            resources.ApplyResources(this.gbQuery, "gbQuery");
            this.gbQuery.Name = "gbQuery";
            this.gbQuery.TabStop = false;
            // 
            // rtbSql
            // 
            resources.ApplyResources(this.rtbSql, "rtbSql");
            this.rtbSql.Name = "rtbSql";
            // 
            // dtpDefault
            // 
            resources.ApplyResources(this.dtpDefault, "dtpDefault");
            this.dtpDefault.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpDefault.Name = "dtpDefault";
            this.dtpDefault.ShowCheckBox = true;
            // 
            // chkMandatory
            // 
            resources.ApplyResources(this.chkMandatory, "chkMandatory");
            this.chkMandatory.Name = "chkMandatory";
            // 
            // txtDecimal
            // 
            resources.ApplyResources(this.txtDecimal, "txtDecimal");
            this.txtDecimal.Name = "txtDecimal";
            this.txtDecimal.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtDecimal_KeyPress);
            // 
            // txtWidth
            // 
            resources.ApplyResources(this.txtWidth, "txtWidth");
            this.txtWidth.Name = "txtWidth";
            this.txtWidth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtWidth_KeyPress);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // lblDescription
            // 
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.Name = "lblDescription";
            // 
            // cboDataType
            // 
            this.cboDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDataType.FormattingEnabled = true;
            resources.ApplyResources(this.cboDataType, "cboDataType");
            this.cboDataType.Name = "cboDataType";
            this.cboDataType.SelectedIndexChanged += new System.EventHandler(this.cboDataType_SelectedIndexChanged);
            this.cboDataType.TextChanged += new System.EventHandler(this.cboDataType_TextChanged);
            this.cboDataType.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cboDataType_KeyPress);
            this.cboDataType.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cboDataType_KeyUp);
            // 
            // txtName
            // 
            resources.ApplyResources(this.txtName, "txtName");
            this.txtName.Name = "txtName";
            this.txtName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtName_KeyPress);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // txtDefaultValue
            // 
            resources.ApplyResources(this.txtDefaultValue, "txtDefaultValue");
            this.txtDefaultValue.Name = "txtDefaultValue";
            // 
            // frmNewCustomChar
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNewCustomChar";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmNewCustomChar_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gbQuery.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
