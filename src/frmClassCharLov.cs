/*
 * Maintains the LOV rows of one custom property within one class, stored in CUSTOM_LOV_MSTR, and
 * can narrow that list to one project order through CUSTOM_PROJECT_LOV. LoadLov fills the shared
 * DataSet oDs. Its first table feeds the xtlLOV tree. Add, update, delete and delink write to the
 * database through oTools and then change oDs in place, so oDs and the tree must stay keyed on
 * LOV_ID. The caller sets sDataType, iWidth and iDecimel before the form loads; these drive the
 * checks on typed values, the keypress filter and the bulk Excel import, which repeats the same
 * checks row by row and writes failed rows back to the chosen file. Selecting a tree node fills
 * the edit boxes and records the values that the update path compares against.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using WSecurity;
using System.Linq;
using System.Collections.Generic;

namespace CustomProperties
{
    /// <summary>
    /// The form keeps no database code of its own. Every query and statement goes through the
    /// Shared.Tools object handed to the constructor, and results come back as DataSets, with 1 or
    /// -1 reporting success or failure.
    /// </summary>
    public class frmClassCharLov : System.Windows.Forms.Form
    {
        #region CONTROLS
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.GroupBox gboLOV;
        /// <summary>
        /// dPLOV and txtLOV sit in the same group box. Load shows one of them and hides the other,
        /// chosen by sDataType, and the add, update and import paths read whichever one is visible.
        /// </summary>
        private System.Windows.Forms.DateTimePicker dPLOV;
        private System.Windows.Forms.TextBox txtLOV;
        private System.Windows.Forms.Label lblDesc;
        private System.Windows.Forms.TextBox txtDesc;
        private System.Windows.Forms.Label lblLOV;
        /// <summary>
        /// Bound in LoadLov to the default view of oDs table 0. Its Selection[0] is the row that
        /// update, delete and delink act on, and its focus events refill the edit boxes.
        /// </summary>
        private DevExpress.XtraTreeList.TreeList xtlLOV;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCHId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLOVId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLOVDesc;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLOVValues;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnAdd;
        /// <summary>
        /// Bound to CLASS_ID, so the tree carries the class id of each row beside its value,
        /// description and property id.
        /// </summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        #endregion    
     
        #region VARIABLES
        /// <summary>
        /// Created anew on each template generation or import. It is only used for reading, writing
        /// and generating Excel files.
        /// </summary>
        AppLink.ExcelInterface oExcelInterface;
        string sLovValue = string.Empty;
        public string LovValue
        {
            get { return sLovValue; }
            set { sLovValue = value; }
        }    

        public bool bfromLOV = true;

        /// <summary>
        /// The shared tool object received from the caller. It supplies the Native argument passed
        /// to every query, the ID counter, the LOV display style, string escaping through
        /// CompileSQL, and error logging.
        /// </summary>
        Shared.Tools oTools;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtOrderID;
        private System.Windows.Forms.Button btnOrderRemove;
        private System.Windows.Forms.Button btnOrderNo;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnDelink;
        private System.Windows.Forms.Button btnImport;
        /// <summary>
        /// Starts GenerateTemplate. The template's columns are the value and description headers
        /// that ImportBulkLOV reads back.
        /// </summary>
        private System.Windows.Forms.LinkLabel LL_GenerateTemplate;
        /// <summary>
        /// Starts ImportBulkLOV, which shows a wait cursor while the file is processed.
        /// </summary>
        private System.Windows.Forms.LinkLabel LL_ImportLOC;

        /// <summary>
        /// Only used for the template file name and the import result messages. Only the
        /// six-argument constructor sets it, so with the other constructors those texts carry empty
        /// names.
        /// </summary>
        string sClassName = string.Empty;
        string sCharName = string.Empty;
        /// <summary>
        /// Both ids must be set before Load runs. Most paths read iClassId.Value and iCharId.Value,
        /// which throw when the caller passed null, and Load then stops silently in its empty
        /// catch.
        /// </summary>
        int? iClassId = null;
        int? iCharId = null;
        /// <summary>
        /// Only the two constructors taking viLovType set it. Load shows the date picker when it is
        /// 3, but the sDataType test that follows sets the final visibility of both editors.
        /// </summary>
        int? iLovType = null;
        /// <summary>
        /// Zero makes Load disable add, delete and update. SetAdminAccess then enables them again
        /// before its own check, so that check settles their final state.
        /// </summary>
        int iIsAdmin = 0;
        /// <summary>
        /// The caller passes a data type code from 0 to 3 or a type name. Load turns the codes into
        /// Number, Text, Decimal or Date, and every later check compares against those names.
        /// </summary>
        public string sDataType = "";
        /// <summary>
        /// Set by SetAdminAccess for users outside the admin group. It holds the result of the
        /// security check that decides whether the edit controls stay enabled.
        /// </summary>
        public bool bCanManage = false;
        /// <summary>
        /// Maximum value length. Text and Number count every character, including a minus sign.
        /// Decimal leaves out the sign and allows one extra character for the point, so only digits
        /// count against iWidth.
        /// </summary>
        public int iWidth = 0;
        /// <summary>
        /// Maximum number of digits after the decimal point. The integer part is limited to iWidth
        /// minus this: with iWidth 6 and iDecimel 2, 1234.56 fits but 12345.6 is refused.
        /// </summary>
        public int iDecimel = 0;
        /// <summary>
        /// sLovDesc and sLovVal hold the description and value of the row last selected.
        /// btnUpdate_Click compares the edited text against them to decide whether the duplicate
        /// check must run.
        /// </summary>
        string sLovDesc = string.Empty;
        string sLovVal = string.Empty;
        /// <summary>
        /// The list data: table 0 holds the LOV rows for this class and property and table 1 holds
        /// the order number. Table 0 gets LOV_ID as primary key, which the Rows.Find calls in
        /// update, delete and delink depend on.
        /// </summary>
        DataSet oDs = new DataSet();
        /// <summary>
        /// When above zero, LoadLov lists only the LOV rows linked to this order, and
        /// CheckLovDuplicate tests value uniqueness inside that order only.
        /// </summary>
        public int iOrderId = 0;
        /// <summary>
        /// True when a project was set on load but has no linked rows yet. btnAdd_Click then asks
        /// whether the new value should be linked to that project.
        /// </summary>
        bool bProjectAutoLoaded = false;
        /// <summary>
        /// When false, LoadLov disables the project select and remove buttons, and their handlers
        /// return at once.
        /// </summary>
        public bool bCanChangeOrder = true;
        private System.ComponentModel.IContainer components = null;
        #endregion
       
        #region Methodss

        /// <summary>
        /// Takes the next LOV_ID from the counter in COUNTERS_MASTER. Any failure, reported or
        /// thrown, comes back as -1, and callers refuse to insert when the id is not above zero.
        /// </summary>
        int GetNextLov()
        {
            try
            {
                int iNext = 0;
                string sMsg = string.Empty;
                // GetNextID reports success with 1 and writes the new value into iNext. The
                // message text in sMsg is not passed on.
                int i = oTools.GetNextID("NEXT_CUSTOM_LOV_ID ", "COUNTERS_MASTER", ref iNext, ref sMsg);
                if (i == 1)
                    return (iNext);

                return (-1);
            }
            catch
            {
                return (-1);
            }
        }

        /// <summary>
        /// Reloads oDs from the database and rebinds the tree, and also sets the enabled state of
        /// the project buttons, so every change of project calls it again. The class filter uses
        /// the parameter and the property filter uses the iCharId field; every caller passes the
        /// field values, so both refer to the same pair. It returns 1 on success and -1 on any
        /// failure.
        /// </summary>
        int LoadLov(int iClassId, int iChatId, ref string sErr)
        {
            int iRet = -1;
            string[] sSQL = new string[2];
            string sWhr = string.Empty;
            // Table 0 query. When a project is set, the inner join keeps only the rows linked to
            // that order.
            sWhr = "*, SELECT CLM.* FROM CUSTOM_LOV_MSTR CLM ";
            if (iOrderId > 0)
            {
                sWhr += " INNER JOIN CUSTOM_PROJECT_LOV CP ON CP.LOV_ID=CLM.LOV_ID AND CP.ORDER_ID=" + iOrderId;
            }
            sWhr += " WHERE CLM.CLASS_ID = " + iClassId + " And CLM.CHAR_ID = " + iCharId;

            sSQL[0] = sWhr;
            // Table 1 query, which reads the order number shown in txtOrderID. Without a project
            // this slot stays empty, and import and delink are switched off.
            if (iOrderId > 0)
            {
                sSQL[1] = string.Format("*,SELECT ORDER_NO FROM ORDER_MASTER WHERE ORDER_ID ={0}", iOrderId);
            }
            else
            {
                btnImport.Enabled = false;
                btnDelink.Enabled = false;
            }

            // Runs before loading, so the project buttons stay disabled even if the load fails.
            if (!bCanChangeOrder)
            {
                btnOrderNo.Enabled = false;
                btnOrderRemove.Enabled = false;
            }
            try
            {
                iRet = oTools.GetData(oTools.Native, sSQL, ref oDs, ref sErr);
                // A result other than 1 is turned into the -1 return by the catch below.
                if (iRet != 1)
                    throw (new Exception());
                if (iRet != -1)
                {
                    // The primary key on LOV_ID lets the Rows.Find calls locate a row by the id
                    // taken from the tree selection. Without it, Find throws.
                    oDs.Tables[0].PrimaryKey = new DataColumn[] { oDs.Tables[0].Columns["LOV_ID"] };
                    xtlLOV.DataSource = oDs.Tables[0].DefaultView;
                    xtlLOV.KeyFieldName = "LOV_Id";
                    // Only a project whose order row was found shows its number and enables import
                    // and delink. bProjectAutoLoaded becomes true when that project has no linked
                    // rows yet.
                    if (iOrderId > 0 && oDs.Tables.Count > 1 && oDs.Tables[1].Rows.Count > 0)
                    {
                        txtOrderID.Text = oDs.Tables[1].Rows[0]["ORDER_NO"].ToString();
                        txtOrderID.Tag = iOrderId;
                        btnImport.Enabled = true;
                        btnDelink.Enabled = true;
                        if (oDs.Tables[0].Rows.Count == 0)
                            bProjectAutoLoaded = true;
                        else
                            bProjectAutoLoaded = false;
                    }
                    else if (oDs != null && oDs.Tables.Count > 1 && oDs.Tables[1].Rows.Count == 0)
                    {
                        btnImport.Enabled = false;
                        btnDelink.Enabled = false;
                    }
                    return (1);
                }
                return (-1);
            }
            catch
            {
                return (-1);
            }
        }
        #endregion  
      
        #region CONSTRUCTORS

        /// <summary>
        /// All constructors build the controls first and then store the shared tools and the class
        /// and property ids. They differ only in whether they also take an admin flag, a LOV type,
        /// or class and property names.
        /// </summary>
        public frmClassCharLov(int iIsAdm, ref Shared.Tools roTools, int? viClassID, int? viCharId)
        {
            InitializeComponent();
            oTools = roTools;
            iClassId = viClassID;
            iCharId = viCharId;
            iIsAdmin = iIsAdm;
        }

        /// <summary>
        /// The only constructor that records the class and property names used by the template file
        /// name and the import messages.
        /// </summary>
        public frmClassCharLov(int iIsAdm, ref Shared.Tools roTools, int? viClassID, int? viCharId, string ClassName, string CharName)
        {
            InitializeComponent();
            oTools = roTools;
            iClassId = viClassID;
            iCharId = viCharId;
            iIsAdmin = iIsAdm;
            sClassName = ClassName;
            sCharName = CharName;
        }

        /// <summary>
        /// Sets both the LOV type and the admin flag. Load reads the LOV type only to choose the
        /// initial editor visibility.
        /// </summary>
        public frmClassCharLov(ref Shared.Tools roTools, int? viClassID, int? viCharId, int? viLovType, int iIsAdm)
        {
            InitializeComponent();
            oTools = roTools;
            iClassId = viClassID;
            iCharId = viCharId;
            iLovType = viLovType;
            iIsAdmin = iIsAdm;
        }

        /// <summary>
        /// Leaves iIsAdmin at 0, so Load first disables add, delete and update. SetAdminAccess then
        /// decides their final state.
        /// </summary>
        public frmClassCharLov(ref Shared.Tools roTools, int? viClassID, int? viCharId, int? viLovType)
        {
            InitializeComponent();
            oTools = roTools;
            iClassId = viClassID;
            iCharId = viCharId;
            iLovType = viLovType;

        }
        #endregion

        /// <summary>
        /// Validates the typed value and description, refuses duplicates, inserts a CUSTOM_LOV_MSTR
        /// row with a fresh id and, when a project is set, a link row. It then appends the row to
        /// oDs and focuses it. Each refusal shows a message and returns before anything is written.
        /// Exceptions are shown and logged.
        /// </summary>
        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            int iRet = -1;
            int iId = 0;
            string sMsg = string.Empty;
            string sErr = string.Empty;
            string sLov = string.Empty;
            string sDesc = string.Empty;
            string sQry = string.Empty;
            string[] sSQL = new string[1];
            string[] sSQL1 = new string[1];
            string[] sSQL2 = new string[1];
            DataRow oNewRow = null;
            DataSet oDsLOV = null;
            int iLen = -1;
            try
            {
                // The description is required for every data type and is checked before the value.
                if (txtDesc.Text.Trim() == "")
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_926"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                sDesc = txtDesc.Text.Trim();
                // Double quotes become two single quotes, both in the stored description and,
                // below, in a text value.
                sDesc = sDesc.Replace("\"", "''");
                if (txtLOV.Visible == true)
                {
                    if (txtLOV.Text.Trim() == "")
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_928"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    // Stored values are joined with commas in OBJECT_GENO_FIELDS.DEFAULT_VALUE,
                    // and btnUpdate_Click splits that text on commas. A comma inside a value would
                    // break that list, so it is refused here and blocked in the keypress handlers.
                    if (txtLOV.Text.Contains(","))
                    {
                        MessageBox.Show("Custom Property value cannot be saved with special character comma (,).", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    sLov = txtLOV.Text.Trim();
                    sLov = sLov.Replace("\"", "''");
                }
                else if (dPLOV.Visible == true)
                {
                    // In date mode the picker's formatted text is the stored value.
                    sLov =
                    dPLOV.Text.Trim();
                }

                // Counts rows in this class and property with the same value and description,
                // whatever the project. Any count above zero stops the add.
                sQry = "SELECT COUNT(LOV_ID) CNT FROM CUSTOM_LOV_MSTR WHERE CLASS_ID=" + iClassId + " AND  CHAR_ID=" + iCharId + " AND LOV_VALUE= N'" + oTools.CompileSQL(txtLOV.Text) + "' AND LOV_DESCRIPTION= N'" + oTools.CompileSQL(txtDesc.Text) + "'";

                string sCount = string.Empty;

                oTools.GetFieldValue(sQry, ref sCount, ref sErr);

                // ConvertToInt turns the count text into a number. The add goes on only when it
                // comes out as zero or less.
                if (oTools.ConvertToInt(sCount) > 0)
                {
                    MessageBox.Show("Selected LOV Value and Description is already existing.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // Applies when the project was set on load, may be changed, and still has no
                // linked rows. The user decides whether the first new value should be linked to
                // it.
                if (bCanChangeOrder && bProjectAutoLoaded && txtOrderID.Text.Length > 0 && oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count == 0)
                {
                    // Answering No drops the project: the order box and iOrderId are cleared, the
                    // unfiltered list is loaded, project buttons are disabled, and the value and
                    // description read earlier are put back into the boxes.
                    if (MessageBox.Show("Do you want to link this LOV to the selected project?", oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        txtOrderID.Text = string.Empty;
                        txtOrderID.Tag = string.Empty;
                        LoadLov(iClassId.Value, iCharId.Value, ref sErr);
                        txtOrderID.Text = string.Empty;
                        txtOrderID.Tag = null;
                        iOrderId = 0;
                        LoadLov(iClassId.Value, iCharId.Value, ref sErr);
                        btnImport.Enabled = false;
                        btnDelink.Enabled = false;
                        bProjectAutoLoaded = false;
                        txtLOV.Text = sLov;
                        txtDesc.Text = sDesc;
                    }
                }
                // With a project, this looks for the same value already linked to that order,
                // whatever its description. Without one, it looks for the same value and
                // description in the whole class and property.
                if (txtOrderID.Text.Length > 0)
                {
                    sSQL1[0] = "*,   SELECT CLM.LOV_VALUE,CLM.LOV_ID                                         FROM\t\t\tCUSTOM_LOV_MSTR CLM                                          INNER JOIN\t\tCUSTOM_PROJECT_LOV CPL ON CLM.LOV_ID=CPL.LOV_ID                                                                                        WHERE\t\t\tCPL.ORDER_ID= N'" + txtOrderID.Tag + "' AND                                          CLM.CLASS_ID=" + iClassId + "  AND                                          CLM.LOV_VALUE =  N'" + oTools.CompileSQL(sLov) + "' AND 				                                        CLM.CHAR_ID=" + iCharId;
                }
                else
                {
                    sSQL1[0] = "*,SELECT LOV_ID  FROM  CUSTOM_LOV_MSTR  WHERE (CLASS_ID =" + iClassId + ") AND (CHAR_ID = " + iCharId + ") AND (LOV_VALUE =  N'" + oTools.CompileSQL(sLov) + "') AND (LOV_DESCRIPTION= N'" + oTools.CompileSQL(sDesc) + "') ";
                }
                iRet = oTools.GetData(oTools.Native, sSQL1, ref oDsLOV, ref sMsg);

                if (iRet != 1)
                    throw (new Exception());
                // Any match stops the add. Without a project, message M_1952 is shown. With one,
                // the match is looked up in the rows shown in the tree.
                if (oDsLOV != null && oDsLOV.Tables.Count > 0 && oDsLOV.Tables[0].Rows.Count > 0)
                {
                    if (txtOrderID.Tag == null || oTools.ConvertToInt(txtOrderID.Tag.ToString()) == 0)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_1952"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    DataRow[] drR = null;
                    // Searches oDs table 0 by the matching LOV_ID. A hit means the value is
                    // already visible in this list.
                    if (oTools.ConvertToInt(oDsLOV.Tables[0].Rows[0]["LOV_ID"].ToString()) > 0)
                        drR = oDs.Tables[0].Select("LOV_ID=" + oTools.ConvertToInt(oDsLOV.Tables[0].Rows[0]["LOV_ID"].ToString()));
                    if (drR.Length != 0)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_1952"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    // The match exists in the database but not among the loaded rows. It gets its
                    // own message, and nothing is inserted either way.
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_9303"), oTools.ApplicationName,
                                       MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                if (txtLOV.Visible == true)
                {

                    // Repeats the empty-value check on the escaped text, so text that CompileSQL
                    // reduces to nothing is refused too.
                    if (oTools.CompileSQL(txtLOV.Text.Trim()) == "")
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_928"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }


                    // Text values are limited to iWidth characters, counted before trimming.
                    if (sDataType == "Text")
                    {
                        iLen = txtLOV.Text.Length;
                        if (iLen > iWidth)
                        {
                            txtLOV.Focus();
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_1958"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;

                        }
                        sLov = txtLOV.Text.Trim();
                        sLov = sLov.Replace("\"", "''");
                    }
                    else if (sDataType == "Number" || sDataType == "Decimal")
                    {
                        // Number and Decimal values must pass IsNumeric first. The length, parse
                        // and decimal place checks follow.
                        if (Shared.Tools.IsNumeric(txtLOV.Text.ToString()) == false)
                        {
                            txtLOV.Focus();
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_1962"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        // A leading plus or an upper-case E, as in 1E3, is refused even when
                        // IsNumeric accepted it, so the stored text has no sign prefix or
                        // exponent.
                        if (txtLOV.Text.Trim().StartsWith("+") || txtLOV.Text.Trim().Contains("E"))
                        {
                            txtLOV.Focus();
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_1962"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        double dN = -1;
                        // The minus sign does not count, and a point allows one extra character.
                        // With iWidth 5: -123.45 counts 6 and passes the iWidth + 1 limit, while
                        // 123456 counts 6 with no point and fails.
                        if (sDataType == "Decimal")
                        {
                            iLen = txtLOV.Text.Length;
                            if (txtLOV.Text.Trim()[0].ToString() == "-")
                                iLen--;

                            if (txtLOV.Text.Trim().ToString().Contains("."))
                            {
                                if (iLen > iWidth + 1)
                                {
                                    txtLOV.Focus();
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1958"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return;

                                }
                            }
                            else
                            {
                                if (iLen > iWidth)
                                {
                                    txtLOV.Focus();
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1958"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return;
                                }
                            }
                            string sVal = string.Empty;
                            // Every point is replaced by a digit before parsing, so the parse only
                            // tests the remaining characters. Example: 12.5 is parsed as 1215,
                            // while 12a.5 fails and is refused.
                            sVal = txtLOV.Text.Replace(".", "1");
                            if (!double.TryParse(sVal, out dN))
                            {
                                txtLOV.Focus();
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1962"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }

                        }
                        else
                            if (txtLOV.Text.Trim().Length > 0)
                            {
                                iLen = txtLOV.Text.Length;
                                if (sDataType == "Number")
                                {
                                    if (iLen > iWidth)
                                    {
                                        txtLOV.Focus();
                                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_1958"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        return;

                                    }
                                }
                                if (!double.TryParse(txtLOV.Text.Trim(), out dN))
                                {
                                    if (!txtLOV.Text.Trim().Contains("+") && !txtLOV.Text.Trim().Contains("-"))
                                    {
                                        decimal d = 0;
                                        if (decimal.TryParse(txtLOV.Text.Trim(), out d))
                                        {
                                            txtLOV.Focus();
                                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_1964"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            return;
                                        }
                                    }
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1962"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return;
                                }
                            }
                        // Repeats the Number length check on the untrimmed text before the decimal
                        // place test.
                        iLen = txtLOV.Text.Length;
                        if (sDataType == "Number")
                        {
                            if (iLen > iWidth)
                            {
                                txtLOV.Focus();
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1958"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;

                            }
                        }
                        // The value is parsed as decimal and its leading minus removed, so only
                        // digits and the point are split. Example with iWidth 6 and iDecimel 2:
                        // -1234.5 gives 1234 and 5, which passes; 12.345 has three decimals and
                        // gets M_676.
                        decimal dLOV = Convert.ToDecimal(txtLOV.Text.Trim().ToString());
                        string sLOV = string.Empty;
                        if (txtLOV.Text.Trim().Length > 0 && txtLOV.Text.Trim()[0].ToString() == "-")
                            sLOV = dLOV.ToString().Remove(0, 1);
                        else
                            sLOV = dLOV.ToString();
                        string[] sLOVSpl = sLOV.Split('.');
                        double dCnt = 0;
                        if (sLOVSpl.Length > 0)
                        {
                            if (sLOVSpl.Length > 1 && sLOVSpl[1].Length > iDecimel)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_676"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                            else if (sLOVSpl[0].Length > iWidth - iDecimel)
                            {
                                double.TryParse(sLOVSpl[0].ToString(), out dCnt);
                                if (dCnt != 0)
                                {
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1958"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return;
                                }
                            }
                        }
                        // The trimmed text is stored, not the parsed decimal, so 1.50 stays 1.50.
                        sLov = txtLOV.Text.Trim();
                    }
                }
                // Date mode takes the picker text as the value after checking it is not blank.
                if (dPLOV.Visible == true)
                {
                    if (dPLOV.Text.Trim() == "")
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_928"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    sLov = dPLOV.Text.Trim();
                }

                // Drawn only after all checks have passed, so a refused entry never uses up a
                // counter value.
                iId = GetNextLov();
                if (iId <= 0)
                {
                    MessageBox.Show("Failed to generate " + "ID.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                string dispVal = string.Empty;
                // The style is loaded once into oTools while it is still negative. Styles 0 to 3
                // give the value, the description, value(description) or description(value).
                // Example: value 10 with description Ten under style 2 gives 10(Ten). Any other
                // style leaves the display text empty.
                if (oTools.iCustomLOVDisplayStyle < 0)
                    oTools.GetCustomLovDisplayStyle(ref sErr);
                if (oTools.iCustomLOVDisplayStyle == 0)
                    dispVal = sLov;
                else if (oTools.iCustomLOVDisplayStyle == 1)
                    dispVal = sDesc;
                else if (oTools.iCustomLOVDisplayStyle == 2)
                    dispVal = sLov + "(" + sDesc + ")";
                else if (oTools.iCustomLOVDisplayStyle == 3)
                    dispVal = sDesc + "(" + sLov + ")";

                sQry = "Insert into CUSTOM_LOV_MSTR ( LOV_ID,CLASS_ID,CHAR_ID,LOV_VALUE,LOV_DESCRIPTION,LOV_DISPLAY) VALUES( " + iId + "," + iClassId + "," + iCharId + ", N'" + oTools.CompileSQL(sLov) + "', N'" + oTools.CompileSQL(sDesc) + "', N'" + oTools.CompileSQL(dispVal) + "')";
                // With a valid project id the array grows to two statements, so the master row and
                // its project link are sent in the same ExecuteSQL call.
                if (txtOrderID.Text.Trim().Length > 0 && txtOrderID.Tag != null && oTools.ConvertToInt(txtOrderID.Tag.ToString()) > 0)
                {
                    sSQL = new string[2];
                    sSQL[1] = "INSERT INTO CUSTOM_PROJECT_LOV(LOV_ID,ORDER_ID) VALUES (" + iId + "," + oTools.ConvertToInt(txtOrderID.Tag.ToString()) + ")";
                }
                sSQL[0] = sQry;
                // -1 means failure, and the message in sMsg is shown. Any other result counts as
                // success and the local list is updated.
                iRet = oTools.ExecuteSQL(oTools.Native, sSQL, ref sSQL1, ref sMsg);
                if (iRet != -1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1942"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(sMsg, oTools.ApplicationName,
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // The new row is added to oDs directly instead of reloading, then accepted so it
                // does not count as a pending change.
                oNewRow = oDs.Tables[0].NewRow();
                oNewRow["LOV_ID"] = iId;
                oNewRow["CLASS_ID"] = iClassId;
                oNewRow["CHAR_ID"] = iCharId;
                oNewRow["LOV_VALUE"] = sLov;
                // The local description is taken again from the box, trimmed but without the quote
                // replacement used for the stored one.
                oNewRow["LOV_DESCRIPTION"] = txtDesc.Text.ToString().Trim();
                oDs.Tables[0].Rows.Add(oNewRow);
                oDs.AcceptChanges();
                // Finds the new node by LOV_ID and focuses it, which through AfterFocusNode
                // refills the boxes and the update baseline.
                DevExpress.XtraTreeList.Nodes.TreeListNode node = xtlLOV.FindNodeByFieldValue("LOV_ID", iId);
                xtlLOV.FocusedNode = node;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "CustomProperties");
                }
                catch { }
            }
        }

        /// <summary>
        /// Normalises sDataType, loads the list, chooses the value editor, sets the length limits
        /// and access rights, and then passes the form to the security manager. Any exception,
        /// including a null class or property id, ends the method without a message.
        /// </summary>
        private void frmClassCharLov_Load(object sender, System.EventArgs e)
        {

            string sErr = string.Empty;

            try
            {
                // Callers pass DATA_TYPE (0-3) or its name (frmSearchLOV); a name is kept as it is.
                switch (int.TryParse(sDataType, out int iDataType) ? iDataType : -1)
                {
                    //number = 0;
                    //text = 1;
                    //decimal = 2;
                    //date = 3
                    case 0:
                        {
                            sDataType = "Number";
                            break;
                        }
                    case 1:
                        {
                            sDataType = "Text";
                            break;
                        }
                    case 2:
                        {
                            sDataType = "Decimal";
                            break;
                        }
                    case 3:
                        {
                            sDataType = "Date";
                            break;
                        }
                }
                // The project is chosen only through the selection dialog, never typed.
                txtOrderID.ReadOnly = true;
                // A first limit. The Text and Decimal branches below set it again for their types.
                txtLOV.MaxLength = iWidth;
                LoadLov(iClassId.Value, iCharId.Value, ref sErr);
                // Takes the description and value baseline that btnUpdate_Click compares against.
                // Selecting a node replaces it later.
                sLovDesc = txtDesc.Text.Trim();
                if (txtLOV.Visible == true)
                {
                    sLovVal = txtLOV.Text.Trim();
                }
                else if (dPLOV.Visible == true)
                {
                    sLovVal = dPLOV.Text.Trim();
                }
                // A type of 3 shows the date picker. The sDataType test right after sets both
                // editors again, so that test decides the final state.
                if (iLovType == 3)
                {
                    dPLOV.Visible = true;
                }
                else
                {
                    dPLOV.Visible = false;
                }
                // Only the Date type uses the picker. Every other type shows the text box and
                // brings it to the front over the picker.
                if (sDataType == "Date")
                {
                    dPLOV.Visible = true;
                    dPLOV.BringToFront();
                    txtLOV.Visible = false;
                }
                else
                {
                    dPLOV.Visible = false;
                    txtLOV.Visible = true;
                    txtLOV.BringToFront();
                }
                // Zero disables the three edit buttons, but SetAdminAccess below enables them
                // again before its own check.
                if (iIsAdmin == 0)
                {
                    btnAdd.Enabled = false;
                    btnDelete.Enabled = false;
                    btnUpdate.Enabled = false;
                }
                if (sDataType == "Text")
                {
                    txtLOV.MaxLength = iWidth;
                }
                // With decimals, one extra character is allowed for the point. Example: iWidth 5
                // and iDecimel 2 give a limit of 6, enough for 123.45.
                if (sDataType == "Decimal")
                {
                    if (iDecimel > 0)
                        txtLOV.MaxLength = iWidth + 1;
                    else
                        txtLOV.MaxLength = iWidth;
                }

                // Runs after the iIsAdmin block and sets the edit controls again from the user's
                // group and security rights.
                SetAdminAccess();

                #region SECURITY
                // Passes the form, with its module and form names, to CWEIManager.Initialise. A
                // result other than 1 leads to no action.
                Shared.CWEIManager oCWE;
                object o;
                string s;
                oCWE = null;
                o = null;
                 
                oCWE = new Shared.CWEIManager(ref oTools);
               
                o = this;
                s = string.Empty;

                if (oCWE.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref o, ref s) != 1)
                {
                }
                #endregion

            }
            catch
            {
            }
        }

        /// <summary>
        /// Enables all edit controls, then disables them unless the user is in the admin group or
        /// passes the CUSTOM_PROPERTIES check with level 30 and Read access. An error is only
        /// logged, so a failure after the first block leaves the controls enabled.
        /// </summary>
        private void SetAdminAccess()
        {
            string sErr = string.Empty;
            bool bIsAdmin = false;
            try
            {
                btnDelete.Enabled = true;
                btnAdd.Enabled = true;
                btnUpdate.Enabled = true;
                btnDelete.Enabled = true;
                btnClear.Enabled = true;
                txtDesc.Enabled = true;
                txtLOV.Enabled = true;

                oTools.oIShowObj.UserInAdminGroup(ref bIsAdmin, ref sErr);
                if (!bIsAdmin)
                {
                    CSecurity oSec = new CSecurity(ref oTools);
                    // Only non-admins reach this check. bCanManage keeps its result.
                    bCanManage = oSec.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.CUSTOM_PROPERTIES, 30, oTools.LoginName, CSecurity.SecurityAccess.Read, ref sErr);

                    if (bCanManage == false)
                    {
                        btnDelete.Enabled = false;
                        btnAdd.Enabled = false;
                        btnUpdate.Enabled = false;
                        btnDelete.Enabled = false;
                        btnClear.Enabled = false;
                        txtDesc.Enabled = false;
                        txtLOV.Enabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message.ToString(), "SetAdminAccess()", this.Name, "CustomProperties");
                }
                catch { }
            }
        }

        /// <summary>
        /// Closes the form. Nothing is saved on exit, because every change was written when its
        /// button was clicked.
        /// </summary>
        private void btnExit_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch
            {

            }
        }

        /// <summary>
        /// After a Yes/No prompt that defaults to No, deletes the selected LOV from the master
        /// table and removes its project links and personal folder links. On success the row is
        /// removed from oDs through Rows.Find, which needs the primary key set in LoadLov.
        /// </summary>
        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            
            string sErr = string.Empty;
            string sSQL = string.Empty;
            int iRet = -1;
            int? ilovId = null;
            string[] sSQL1 = new string[3];
            string[] sSQL2 = new string[3];
            DataRow oDeleRow = null;
            try
            {
                // Delete works on the first selected node only. Without a selection message M_2769
                // is shown.
                if (xtlLOV.Selection.Count <= 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2769"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                ilovId = Convert.ToInt32(xtlLOV.Selection[0]["CHAR_ID"].ToString());



                if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_297"), oTools.ApplicationName,
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                        MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    iRet = -1;
                    int id = Convert.ToInt32(xtlLOV.Selection[0]["LOV_ID"].ToString());
                    // The three deletes go to ExecuteSQL in a single call, keyed by the same
                    // LOV_ID.
                    sSQL = "DELETE FROM CUSTOM_LOV_MSTR WHERE LOV_ID = " + id;
                    sSQL1[0] = sSQL;
                    sSQL1[1] = "DELETE FROM CUSTOM_PROJECT_LOV  WHERE LOV_ID = " + id;
                    sSQL1[2] = "DELETE FROM PERSONAL_FOLDER_CUSTOM_CHAR_LOV  WHERE LOV_ID = " + id;

                    iRet = oTools.ExecuteSQL(oTools.Native, sSQL1, ref sSQL2, ref sErr);
                    // On -1 the error text is shown and oDs is left unchanged, so the tree still
                    // lists the row.
                    if (iRet == -1)
                    {
                        MessageBox.Show(sErr.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    if (iRet != -1)
                    {
                        oDeleRow = oDs.Tables[0].Rows.Find(xtlLOV.Selection[0].GetValue("LOV_ID"));
                        // Delete followed by AcceptChanges removes the row from the table for
                        // good, and the tree drops the node.
                        oDeleRow.Delete();
                        oDs.AcceptChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
        }

        /// <summary>
        /// Validates the edited value, refuses duplicates, updates the selected master row and then
        /// rewrites stored default values that held the old value. It then asks the gateway to
        /// resolve LOV values for the property and patches oDs. The update runs only when
        /// CheckIsAssigned returns 1.
        /// </summary>
        private void btnUpdate_Click(object sender, System.EventArgs e)
        {
            int iRet = -1;
            int iId = 0;
            string sMsg = string.Empty;
            string sErr = string.Empty;
            string sLov = string.Empty;
            string sDesc = string.Empty;
            string sQry = string.Empty;
            string[] sSQL = new string[1];
            string[] sSQL1 = new string[1];
            DataRow oUpdRow = null;
            try
            {
                // An empty tree and a missing selection get different messages, and neither goes
                // on.
                if (xtlLOV.Nodes.Count > 0)
                {
                    if (xtlLOV.Selection.Count == 0)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2721"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
                else
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3844"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                
                if (txtDesc.Text.Trim() == "")
                 {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_926"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                sDesc = txtDesc.Text.Trim();
                if (txtLOV.Visible == true)
                {
                    if (txtLOV.Text.Trim() == "")
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_928"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    if (txtLOV.Text.Contains(","))
                    {
                        MessageBox.Show("Custom Property value cannot be saved with special character comma (,).", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    // Text and Number count all trimmed characters against iWidth. Decimal drops a
                    // leading minus and allows iWidth + 1 whether or not a point is present,
                    // unlike the add path.
                    int iLen = txtLOV.Text.Trim().Length;
                    if (sDataType != "Decimal")
                    {
                        if (iLen > iWidth)
                        {
                            txtLOV.Focus();
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_1958"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }
                    else
                    {
                        if (txtLOV.Text.Trim().Length > 0 && txtLOV.Text.Trim()[0].ToString() == "-")
                            iLen--;

                        if (iLen > iWidth + 1)
                        {
                            txtLOV.Focus();
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_1958"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }
                    // Number values may not have more decimals than iDecimel. Example: with
                    // iDecimel 0, 12.5 splits into 12 and 5, and the one decimal digit gets M_676.
                    if (sDataType == "Number")
                    {
                        if (Shared.Tools.IsNumeric(txtLOV.Text.ToString()) == false)
                        {
                            txtLOV.Focus();
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_1961"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        decimal dLOV = Convert.ToDecimal(txtLOV.Text.Trim().ToString());
                        string sLOV = dLOV.ToString();
                        string[] sLOVSpl = sLOV.Split('.');
                        if (sLOVSpl.Length > 1)
                        {
                            if (sLOVSpl[1].Length > iDecimel)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_676"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                    }
                    else if (sDataType == "Decimal")
                    {
                        if (Shared.Tools.IsNumeric(txtLOV.Text.ToString()) == false)
                        {
                            txtLOV.Focus();
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_1961"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        decimal dLOV = Convert.ToDecimal(txtLOV.Text.Trim().ToString());
                        string sLOV = string.Empty;
                        if (txtLOV.Text.Trim().Length > 0 && txtLOV.Text.Trim()[0].ToString() == "-")
                            sLOV = dLOV.ToString().Remove(0, 1);
                        else
                            sLOV = dLOV.ToString();
                        string[] sLOVSpl = sLOV.Split('.');
                        if (sLOVSpl.Length > 1)
                        {
                            if (sLOVSpl[1].Length > iDecimel)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_676"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        else
                        {
                            if (sLOVSpl[0].Length > iWidth - iDecimel)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1958"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                    }
                    sLov = txtLOV.Text.Trim();
                }
                
                // In date mode the picker text becomes the new value.
                if (dPLOV.Visible == true)
                {
                    if (dPLOV.Text.Trim() == "")
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_928"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    sLov = dPLOV.Text.Trim();
                }

                // Same duplicate count as in the add path, but the selected row itself is left out
                // through LOV_ID <> its id.
                sQry = "SELECT COUNT(LOV_ID) CNT FROM CUSTOM_LOV_MSTR WHERE CLASS_ID=" + iClassId + " AND  CHAR_ID=" + iCharId + " AND LOV_VALUE= N'" + oTools.CompileSQL(txtLOV.Text) + "' AND LOV_DESCRIPTION= N'" + oTools.CompileSQL(txtDesc.Text) + "' AND LOV_ID<>" + oTools.ConvertToInt(xtlLOV.Selection[0]["LOV_ID"].ToString());

                string sCount = string.Empty;

                oTools.GetFieldValue(sQry, ref sCount, ref sErr);

                if (oTools.ConvertToInt(sCount) > 0)
                {
                    MessageBox.Show("Selected LOV Value and Description is already existing.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                

                // The rest of the update runs only when CheckIsAssigned returns 1. Any other
                // result ends the click with no message.
                Custom oCustonProperty = new Custom(ref oTools);
                iRet = oCustonProperty.CheckIsAssigned(iClassId.Value, iCharId.Value, oTools.ConvertToInt(xtlLOV.Selection[0]["LOV_ID"].ToString()), ref sErr);
                string sLOVValue = string.Empty;
                string sLOVDesc = string.Empty;
                if (iRet == 1)
                {
                    if (txtLOV.Visible == true)
                    {
                        sLOVValue = txtLOV.Text.Trim();
                        sLOVDesc = txtDesc.Text.Trim();
                    }

                    if (dPLOV.Visible == true)
                        sLOVValue = dPLOV.Text.Trim();
                    // With a project, the two tests below together run the check whenever the
                    // value changed, whatever happened to the description. A change in description
                    // alone is not checked.
                    if (iOrderId > 0)
                    {
                        if (sLOVValue != sLovVal && sLovDesc == sLOVDesc)
                        {
                            {
                                iRet = CheckLovDuplicate(sLOVValue, ref sErr, txtDesc.Text.Trim());
                                if (iRet == -1)
                                {
                                    MessageBox.Show(sErr.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return;
                                }
                            }
                        }
                        if (sLOVValue != sLovVal && sLovDesc != sLOVDesc)
                        {
                            {
                                iRet = CheckLovDuplicate(sLOVValue, ref sErr, txtDesc.Text.Trim());
                                if (iRet == -1)
                                {
                                    MessageBox.Show(sErr.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Without a project, a change to either value or description runs the
                        // check, which looks for the same value and description pair.
                        if (sLOVValue != sLovVal || sLovDesc != sLOVDesc)
                        {
                            {
                                iRet = CheckLovDuplicate(sLOVValue, ref sErr, txtDesc.Text.Trim());
                                if (iRet == -1)
                                {
                                    MessageBox.Show(sErr.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return;
                                }
                            }
                        }
                    }
                    string sOldVal = string.Empty;
                    string sSqlText = string.Empty;
                    string sDispVal = string.Empty;
                    // Same display style choice as in the add path, so an edited row gets a
                    // display text in the current style.
                    if (oTools.iCustomLOVDisplayStyle < 0)
                        oTools.GetCustomLovDisplayStyle(ref sErr);
                    if (oTools.iCustomLOVDisplayStyle == 0)
                        sDispVal = sLov;
                    else if (oTools.iCustomLOVDisplayStyle == 1)
                        sDispVal = sDesc;
                    else if (oTools.iCustomLOVDisplayStyle == 2)
                        sDispVal = sLov + "(" + sDesc + ")";
                    else if (oTools.iCustomLOVDisplayStyle == 3)
                        sDispVal = sDesc + "(" + sLov + ")";
                    // The old value is read before the update, because afterwards it is needed to
                    // find default values that still hold it.
                    sSqlText = "SELECT LOV_VALUE FROM CUSTOM_LOV_MSTR  WHERE LOV_ID = " + Convert.ToInt32(xtlLOV.Selection[0]["LOV_ID"].ToString());
                    oTools.GetFieldValue(sSqlText, ref sOldVal, ref sErr);
                    sQry = "UPDATE CUSTOM_LOV_MSTR SET LOV_VALUE = N'" + oTools.CompileSQL(sLov) + "', LOV_DESCRIPTION =  N'" + oTools.CompileSQL(sDesc) + "' ,LOV_DISPLAY= N'" + oTools.CompileSQL(sDispVal) + "' WHERE LOV_ID = " + Convert.ToInt32(xtlLOV.Selection[0]["LOV_ID"].ToString()) + "";
                    sSQL[0] = sQry;
                    iRet = oTools.ExecuteSQL(oTools.Native, sSQL, ref sSQL1, ref sErr);
                    if (iRet != -1)
                    {
                        // Runs only when an old value was found. It carries the rename into
                        // OBJECT_GENO_FIELDS default values that contain the old value.
                        if (sOldVal.Trim().Length > 0)
                        {
                            string[] sSql = new string[2];
                            // This local oDs hides the form's list data until the block ends. The
                            // row patch further down uses the form's field again.
                            DataSet oDs = new DataSet();
                            string sDefVal = string.Empty;
                            string[] sVals = null;
                            // Broad match: default values that contain the old text anywhere. It
                            // covers the parts marked Doc and Task, which differ in object type
                            // and CUSTOMIZE_OBJECT codes. This is the only table the loop below
                            // reads.
                            sSql[0] = string.Format("*, --Doc\r\n" +
                                                    @"     SELECT  OG.VIEW_ID,OG.FIELD_NAME,OG.DEFAULT_VALUE, OG.CUSTOMIZE_OBJECT FROM CUSTOM_LOV_MSTR LM 
                                                     INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCM ON CCM.CLASS_ID=LM.CLASS_ID AND  CCM.CHAR_ID=LM.CHAR_ID 
                                                     INNER JOIN CUSTOM_CHAR_MSTR CM ON CM.CHAR_ID=LM.CHAR_ID  
                                                     INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = 0
                                                     INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK CO ON CO.CLASS_ID=LM.CLASS_ID AND OBJ_TYPE=0
                                                     INNER JOIN OBJECT_GENO_FIELDS OG ON OG.GENO_KEY = CO.obj_type_id AND
			                                    OG.FIELD_NAME=COT.FIELD_NAME AND OG.IS_CUSTOM=1 AND  
			                                    OG.DEFAULT_VALUE IS NOT NULL AND OG.IS_CUSTOM=1 AND OG.DEFAULT_VALUE<>'' AND (OG.CUSTOMIZE_OBJECT=0 or OG.CUSTOMIZE_OBJECT=1 )
                                                     WHERE LM.LOV_ID={0}  AND OG.DEFAULT_VALUE LIKE N'%{1}%'
                                                     UNION
                                                     --Task
                                                      SELECT  OG.VIEW_ID,OG.FIELD_NAME,OG.DEFAULT_VALUE, OG.CUSTOMIZE_OBJECT FROM CUSTOM_LOV_MSTR LM 
                                                     INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCM ON CCM.CLASS_ID=LM.CLASS_ID AND  CCM.CHAR_ID=LM.CHAR_ID 
                                                     INNER JOIN CUSTOM_CHAR_MSTR CM ON CM.CHAR_ID=LM.CHAR_ID  
                                                     INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = 1 
                                                     INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK CO ON CO.CLASS_ID=LM.CLASS_ID AND OBJ_TYPE=1
                                                     INNER JOIN OBJECT_GENO_FIELDS OG ON OG.GENO_KEY = CO.obj_type_id AND
			                                    OG.FIELD_NAME=COT.FIELD_NAME AND OG.IS_CUSTOM=1 AND  
			                                    OG.DEFAULT_VALUE IS NOT NULL AND OG.IS_CUSTOM=1 AND OG.DEFAULT_VALUE<>'' AND ( OG.CUSTOMIZE_OBJECT=5 OR OG.CUSTOMIZE_OBJECT=4)
                                                     WHERE LM.LOV_ID={0}  AND OG.DEFAULT_VALUE LIKE N'%{1}%'
                                                ", Convert.ToInt32(xtlLOV.Selection[0]["LOV_ID"].ToString()), oTools.CompileSQL(sOldVal));

                            // Narrower match, where the old value is followed or preceded by a
                            // comma. It arrives as table 1 and is not read below.
                            sSql[1] = string.Format("*, --Doc\r\n" +
                                                    @"     SELECT  OG.VIEW_ID,OG.FIELD_NAME,OG.DEFAULT_VALUE, OG.CUSTOMIZE_OBJECT FROM CUSTOM_LOV_MSTR LM 
                                                     INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCM ON CCM.CLASS_ID=LM.CLASS_ID AND  CCM.CHAR_ID=LM.CHAR_ID 
                                                     INNER JOIN CUSTOM_CHAR_MSTR CM ON CM.CHAR_ID=LM.CHAR_ID
                                                     INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = 0   
                                                     INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK CO ON CO.CLASS_ID=LM.CLASS_ID AND OBJ_TYPE=0
                                                     INNER JOIN OBJECT_GENO_FIELDS OG ON OG.GENO_KEY = CO.obj_type_id AND
			                                    OG.FIELD_NAME=COT.FIELD_NAME AND OG.IS_CUSTOM=1 AND  
			                                    OG.DEFAULT_VALUE IS NOT NULL AND OG.IS_CUSTOM=1 AND OG.DEFAULT_VALUE<>'' AND (OG.CUSTOMIZE_OBJECT=0 or OG.CUSTOMIZE_OBJECT=1 )
                                                     WHERE LM.LOV_ID={0}  AND (OG.DEFAULT_VALUE LIKE N'%{1},%' OR OG.DEFAULT_VALUE LIKE N'%,{1}%')
                                                     UNION
                                                     --Task
                                                      SELECT  OG.VIEW_ID,OG.FIELD_NAME,OG.DEFAULT_VALUE, OG.CUSTOMIZE_OBJECT FROM CUSTOM_LOV_MSTR LM 
                                                     INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCM ON CCM.CLASS_ID=LM.CLASS_ID AND  CCM.CHAR_ID=LM.CHAR_ID 
                                                     INNER JOIN CUSTOM_CHAR_MSTR CM ON CM.CHAR_ID=LM.CHAR_ID  
                                                     INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = 1 
                                                     INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK CO ON CO.CLASS_ID=LM.CLASS_ID AND OBJ_TYPE=1
                                                     INNER JOIN OBJECT_GENO_FIELDS OG ON OG.GENO_KEY = CO.obj_type_id AND
			                                    OG.FIELD_NAME=COT.FIELD_NAME AND OG.IS_CUSTOM=1 AND  
			                                    OG.DEFAULT_VALUE IS NOT NULL AND OG.IS_CUSTOM=1 AND OG.DEFAULT_VALUE<>'' AND ( OG.CUSTOMIZE_OBJECT=5 OR OG.CUSTOMIZE_OBJECT=4)
                                                     WHERE LM.LOV_ID={0}   AND (OG.DEFAULT_VALUE LIKE N'%{1},%' OR OG.DEFAULT_VALUE LIKE N'%,{1}%')
                                                ", Convert.ToInt32(xtlLOV.Selection[0]["LOV_ID"].ToString()), oTools.CompileSQL(sOldVal));

                            iRet = oTools.GetData(oTools.Native, sSql, ref oDs, ref sErr);
                            if (iRet != 1)
                                throw (new Exception());
                            if (iRet == 1)
                            {
                                bool bIsResolved = false;
                                string sDefVals = string.Empty;
                                System.Collections.ArrayList oList = new System.Collections.ArrayList();
                                // Each comma-separated entry equal to the old value is replaced by
                                // the new one. Example: A,B,C with old B and new X becomes A,X,C.
                                // A default value such as BB, caught only by the LIKE, has no
                                // equal entry and stays unchanged.
                                for (int iCnt = 0; iCnt < oDs.Tables[0].Rows.Count; iCnt++)
                                {
                                    bIsResolved = false;
                                    sDefVals = string.Empty;
                                    sDefVal = oDs.Tables[0].Rows[iCnt]["DEFAULT_VALUE"].ToString();
                                    sVals = null;
                                    sSqlText = string.Empty;
                                    sVals = sDefVal.Split(',');
                                    for (int iCnt1 = 0; iCnt1 < sVals.Length; iCnt1++)
                                    {
                                        // A comma is added only once sDefVals has text, so empty
                                        // leading entries are dropped: ,B is rebuilt as B.
                                        if (sDefVals.Trim().Length > 0)
                                        {
                                            sDefVals += ",";
                                        }
                                        if (sVals[iCnt1] == sOldVal)
                                        {
                                            sDefVals += sLov;
                                            bIsResolved = true;
                                        }
                                        else
                                        {
                                        sDefVals += sVals[iCnt1].ToString();
                                        }
                                    }
                                    // Only rows where an entry was replaced get an update, keyed
                                    // by view, customize object and field name.
                                    if (bIsResolved)
                                {
                                        sSqlText = string.Format(@"Update OBJECT_GENO_FIELDS set DEFAULT_VALUE=N'{0}' 
                                                                WHERE IS_CUSTOM=1 AND  VIEW_ID={1} and CUSTOMIZE_OBJECT={2} AND FIELD_NAME=N'{3}'", oTools.CompileSQL(sDefVals), oDs.Tables[0].Rows[iCnt]["VIEW_ID"].ToString(), oDs.Tables[0].Rows[iCnt]["CUSTOMIZE_OBJECT"].ToString(), oTools.CompileSQL(oDs.Tables[0].Rows[iCnt]["FIELD_NAME"].ToString()));
                                        oList.Add(sSqlText);
                                    }
                                }
                                // All default value updates go in one ExecuteSQL call, and its
                                // result replaces iRet.
                                if (oList.Count > 0)
                                {
                                    sSql = new string[oList.Count];
                                    string[] sOutSql = new string[oList.Count];
                                    oList.CopyTo(sSql);
                                    iRet = oTools.ExecuteSQL(oTools.Native, sSql, ref sOutSql, ref sErr);
                                }
                            }
                        }
                        // The success message is shown before the gateway call, so a failure there
                        // comes after the user was told the update succeeded.
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_1944"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Nucleus_GateWay.cCustomProperties oNucCustom = new Nucleus_GateWay.cCustomProperties(ref oTools);
                        Shared.NucleusEnumerators.ReturnCode_Nucleus iRescode = Shared.NucleusEnumerators.ReturnCode_Nucleus.FAIL;
                        // Resolves the stored LOV values for the whole property. FAIL throws to
                        // the outer catch, and the database update stays in place.
                        iRescode = oNucCustom.ResolveCustomLovValues(iCharId.Value, ref sErr);
                        if (iRescode == Shared.NucleusEnumerators.ReturnCode_Nucleus.FAIL)
                        {
                            throw new Exception(sErr);
                        }
                    }
                    else
                    {
                        // A failed master update throws with its error text, which the outer catch
                        // shows and logs.
                        throw new Exception(sErr);
                    }
                    try
                    {
                        // iRet can hold the result of the default value batch, so a failure there
                        // leaves the local row unpatched.
                        if (iRet != -1)
                        {
                            // Uses the form's oDs and the primary key from LoadLov to find and
                            // patch the edited row.
                            oUpdRow = oDs.Tables[0].Rows.Find(xtlLOV.Selection[0].GetValue("LOV_ID"));
                            oUpdRow["LOV_VALUE"] = txtLOV.Text.Trim();
                            oUpdRow["LOV_DESCRIPTION"] = txtDesc.Text.Trim();
                            oDs.AcceptChanges();
                            // Selects the last node, which moves the selection away from the row
                            // just edited.
                            xtlLOV.Nodes.LastNode.Selected = true;
                        }
                    }
                    catch (Exception exp)
                    {
                        MessageBox.Show(exp.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        try
                        {
                            oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "CustomProperties");
                        }
                        catch { }
                    }

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
        }

        /// <summary>
        /// Copies the selected row into the edit boxes and stores it as the baseline that
        /// btnUpdate_Click compares against.
        /// </summary>
        private void xtlLOV_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                if (xtlLOV.Selection.Count > 0)
                {
                    if (dPLOV.Visible == true)
                    {
                        // In date mode the value must convert to a date. If it does not, the empty
                        // catch skips the rest and the boxes keep their old text.
                        dPLOV.Value = Convert.ToDateTime(xtlLOV.Selection[0]["LOV_VALUE"].ToString());
                    }
                    txtLOV.Text = xtlLOV.Selection[0]["LOV_VALUE"].ToString();
                    txtDesc.Text = xtlLOV.Selection[0]["LOV_DESCRIPTION"].ToString();
                    // The baseline takes the untrimmed text, while btnUpdate_Click compares
                    // trimmed text against it.
                    sLovDesc = txtDesc.Text;
                    sLovVal = txtLOV.Text;

                }
            }
            catch
            {
            }
        }



        /// <summary>
        /// Returns 1 when the value is free, and -1 with rsErr set when it is taken or the query
        /// fails. With a project, uniqueness is by value within that order. Without one, it is by
        /// value and description within the class and property.
        /// </summary>
        private int CheckLovDuplicate(string sLov, ref string rsErr, string sLovDescr)
        {
            try
            {
                string[] sSQL = new string[1];
                DataSet oDs = new DataSet();
                rsErr = "";
                // Joins the project links, so the same value linked to another order does not
                // count.
                if (iOrderId > 0)
                {
                    sSQL[0] = "*, SELECT COUNT(*) FROM  CUSTOM_LOV_MSTR CLM  INNER JOIN CUSTOM_PROJECT_LOV CPL ON CPL.LOV_ID=CLM.LOV_ID WHERE (CPL.ORDER_ID=" + iOrderId + ") AND (CLM.CLASS_ID =" + iClassId + ") AND (CLM.CHAR_ID = " + iCharId + ") AND ((CLM.LOV_VALUE =  N'" + oTools.CompileSQL(sLov) + "'))";
                }
                else
                {
                    // Without a project, only an identical value and description pair counts as a
                    // duplicate.
                    sSQL[0] = "*, SELECT COUNT(*) FROM  CUSTOM_LOV_MSTR  WHERE (CLASS_ID =" + iClassId + ") AND (CHAR_ID = " + iCharId + ") AND (LOV_VALUE =  N'" + oTools.CompileSQL(sLov) + "') AND (LOV_DESCRIPTION =  N'" + oTools.CompileSQL(sLovDescr) + "')";
                }

                int iRes = 0;
                iRes = oTools.GetData(oTools.Native, sSQL, ref oDs, ref rsErr);
                // A failed query returns -1 with the message GetData put into rsErr.
                if (iRes == -1)
                {
                    return iRes;
                }
                if (oDs == null) throw new Exception();
                if (oDs.Tables.Count <= 0 && !(oDs.Tables[0].Rows.Count > 0))
                {
                    rsErr = "Failed to collect the data";
                    return -1;
                }
                // The first column of the single row holds the count. Any count of one or more is
                // a duplicate.
                if (Convert.ToInt32(oDs.Tables[0].Rows[0][0].ToString()) >= 1)
                {
                    rsErr = " LOV Value already exists ";
                    return -1;
                }

                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.ToString();
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties");
                }
                catch { }
                return -1;
            }
        }

        /// <summary>
        /// Focus changes go through the same code as selection changes, so keyboard navigation also
        /// refills the boxes.
        /// </summary>
        private void xtlLOV_AfterFocusNode(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
            try
            {
                xtlLOV_SelectionChanged(sender, e);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clears the editor for a new entry. Focusing the first node and then none removes the
        /// focus, and the boxes are emptied afterwards so text filled by that focus change does not
        /// stay.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            try
            {
                if (xtlLOV.Nodes.Count > 0)
                {
                    xtlLOV.FocusedNode = xtlLOV.Nodes.FirstNode;
                    xtlLOV.FocusedNode = null;
                }
                txtDesc.Text = "";
                txtLOV.Text = "";
                dPLOV.ResetText();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Filters keys typed into the value box. A comma is blocked for every type. Number allows
        /// only digits and backspace. Decimal also allows a point until the decimal limit is
        /// reached.
        /// </summary>
        private void txtLOV_KeyPress(object sender, KeyPressEventArgs e)
        {
            string sPattern = string.Empty;
            try
            {
                // Sets Handled without returning. The type checks below may block the same key
                // again.
                if (e.KeyChar == ',')
                {
                    e.Handled = true;
                }
                if (sDataType == "Decimal")
                {
                    if (iDecimel > 0)
                    {
                        // Builds one digit token per decimal place. Example: iDecimel 2 gives
                        // \d\d, so the test below looks for a point followed by two digits.
                        for (int i = 0; i < iDecimel; i++)
                        {
                            sPattern += @"\d";
                        }
                        // Character code 8 is backspace and is always let through. Once the text
                        // holds a point followed by iDecimel digits, every other key is refused,
                        // wherever the caret sits.
                        if (!((char.IsDigit(e.KeyChar)) || (e.KeyChar == 8) || (e.KeyChar == '.')) || System.Text.RegularExpressions.Regex.IsMatch(txtLOV.Text, @"\." + sPattern) && !(e.KeyChar == 8))
                            e.Handled = true;
                    }
                    else
                    {
                        // With no decimals the point is refused as well, so only whole numbers can
                        // be typed.
                        if (!((char.IsDigit(e.KeyChar)) || (e.KeyChar == 8)))
                            e.Handled = true;
                    }
                }
                else if (sDataType == "Number")
                {
                    if (!((char.IsDigit(e.KeyChar)) || (e.KeyChar == 8)))
                        e.Handled = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Does nothing when the project may not be changed. Otherwise it opens the project
        /// selection, and errors are shown and logged.
        /// </summary>
        private void btnOrderNo_Click(object sender, EventArgs e)
        {
            try
            {

                if (!bCanChangeOrder)
                    return;
                SelectProject();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Masters");
                }
                catch { }
            }
        }

        /// <summary>
        /// Lets the user pick a project order, stores its number and id in txtOrderID and its id in
        /// iOrderId, and reloads the list filtered to it. Whatever happens, the finally block sets
        /// import and delink from whether an order number is shown.
        /// </summary>
        private void SelectProject()
        {
            string sErr = string.Empty;
            string sOrderID = string.Empty;
            DataSet poDS = new DataSet();
            try
            {
                try
                {
                    sOrderID = string.Empty;
                    if (txtOrderID.Tag != null)
                        sOrderID = txtOrderID.Tag.ToString();
                    int iRet = 0;
                    // The current id is passed as the starting choice. A result below zero shows
                    // the error, zero returns without changes, and a positive result brings the
                    // chosen order in poDS.
                    iRet =oTools.oIShowObj.Get_Order(ref poDS, ref sOrderID, ref sErr, false);
                    if (iRet < 0)
                    {
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    if (iRet == 0)
                    {
                        return;
                    }
                    if (poDS != null && poDS.Tables.Count > 0 && poDS.Tables[0].Rows.Count > 0)
                    {
                        txtOrderID.Text = poDS.Tables[0].Rows[0]["ORDER_NO"].ToString().Trim();
                        txtOrderID.Tag = poDS.Tables[0].Rows[0]["ORDER_ID"].ToString().Trim();
                        iOrderId = oTools.ConvertToInt(poDS.Tables[0].Rows[0]["ORDER_ID"].ToString().Trim());
                        // The cast makes this a reference comparison, so the same id held in a
                        // different string object still counts as a change and reloads the list.
                        if ((object)sOrderID != txtOrderID.Tag)
                        {
                            LoadLov(iClassId.Value, iCharId.Value, ref sErr);
                            btnImport.Enabled = true;
                            btnDelink.Enabled = true;
                        }

                        // A project chosen by the user is not treated as set on load, so the add
                        // path does not ask about linking.
                        bProjectAutoLoaded = false;
                    }

                }
                catch (Exception exp)
                {
                    MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            finally
            {
                // Runs even after an error or an early return, so the import and delink buttons
                // follow the order box.
                if (txtOrderID.Text.Trim().Length == 0)
                {
                    btnImport.Enabled = false;
                    btnDelink.Enabled = false;
                }
                else
                {
                    btnImport.Enabled = true;
                    btnDelink.Enabled = true;
                }
            }
        }
        /// <summary>
        /// Clears the project and reloads the full list for the class and property, when the
        /// project may be changed.
        /// </summary>
        private void btnOrderRemove_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            try
            {
                if (!bCanChangeOrder)
                    return;
                txtOrderID.Text = string.Empty;
                txtOrderID.Tag = null;
                iOrderId = 0;
                LoadLov(iClassId.Value, iCharId.Value, ref sErr);
                btnImport.Enabled = false;
                btnDelink.Enabled = false;
                bProjectAutoLoaded = false;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// After a prompt that defaults to No, removes the link between the selected LOV and the
        /// current project. The master row stays. On success the row leaves the local list, because
        /// that list shows only linked rows.
        /// </summary>
        private void btnDelink_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            int iRet = -1;
            int iLovId = 0;
            int iOrderID = 0;
            string[] sSql = new string[1];
            string[] sSql1 = new string[1];
            try
            {
                if (xtlLOV.Selection.Count <= 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2769"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                iLovId = Convert.ToInt32(xtlLOV.Selection[0]["LOV_ID"].ToString());
                if (txtOrderID.Tag != null)
                    iOrderID = oTools.ConvertToInt(txtOrderID.Tag.ToString());
                // Both a project id and a LOV id above zero are needed; otherwise the click does
                // nothing.
                if (iOrderID > 0 && iLovId > 0)
                {
                    if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_9306"), oTools.ApplicationName,
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                        MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        sSql[0] = string.Format("DELETE FROM CUSTOM_PROJECT_LOV WHERE LOV_ID={0} AND ORDER_ID={1}", iLovId, iOrderID);
                        iRet = oTools.ExecuteSQL(oTools.Native, sSql, ref sSql1, ref sErr);
                        if (iRet == -1)
                        {
                            MessageBox.Show(sErr.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        if (iRet != -1)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_9305"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            // Rows.Remove drops the row from the table at once. The following
                            // AcceptChanges leaves no pending change behind.
                            DataRow oDeleRow = oDs.Tables[0].Rows.Find(xtlLOV.Selection[0].GetValue("LOV_ID"));
                            oDs.Tables[0].Rows.Remove(oDeleRow);
                            oDs.AcceptChanges();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
        }

        /// <summary>
        /// Opens frmSelectLOVs for the current project and replaces the project's links for this
        /// class and property with the rows chosen there. Duplicate values among the chosen rows
        /// stop the import before anything is written.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {

            DataTable oDtRetrived = new DataTable();
            string[] strSql1 = null;
            string[] strSql2 = null;
            string sErr = string.Empty;
            int iResult = 0;
            int iLovId = 0;
            try
            {
                // A missing or empty project id shows M_2617 and stops, because the links need an
                // order.
                if ((txtOrderID.Tag == null) || (txtOrderID.Tag != null && txtOrderID.Tag.ToString().Length == 0))
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2617"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                int ioderid = oTools.ConvertToInt(txtOrderID.Tag.ToString());
                frmSelectLOVs oProj = new frmSelectLOVs(ref  oTools, ioderid, iClassId.Value, iCharId.Value);
                oProj.ShowDialog();
                if (oProj.DialogResult == DialogResult.OK)
                {
                    oDtRetrived = oProj.oDtSelectedLOV;
                    bool bSameLOVValue = false;
                    // Groups the chosen rows by LOV_VALUE and keeps the values that occur more
                    // than once. Any such value marks the selection as invalid.
                    var list = (from r in oDtRetrived.AsEnumerable() group r by r["LOV_VALUE"] into gr where gr.Count() > 1 select gr.Key).ToList();
                    foreach (object oObj in list)
                       bSameLOVValue = true;
                    // The single & evaluates both sides. The result matches && here, since both
                    // are plain booleans.
                    if (ioderid > 0 & bSameLOVValue)
                    {
                        MessageBox.Show("LOV value already exists", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    if (oDtRetrived != null)
                    {
                        // The selection column from the dialog is dropped before the rows are
                        // read.
                        if (oDtRetrived.Columns.Count > 0 && oDtRetrived.Columns.Contains("CHK"))
                        {
                            oDtRetrived.Columns.Remove("CHK");
                        }
                
                        if (oDtRetrived.Rows.Count > 0)
                        {
                            // One slot for the delete plus one insert per chosen row. Example:
                            // three chosen rows give an array of four statements.
                            strSql1 = new string[oDtRetrived.Rows.Count + 1];
                            strSql2 = new string[oDtRetrived.Rows.Count + 1];
                            // Removes every existing link of this order to any LOV of this class
                            // and property first, so after the run the project holds exactly the
                            // chosen rows.
                            strSql1[0] = string.Format(@"DELETE FROM CUSTOM_PROJECT_LOV WHERE ORDER_ID={0} AND LOV_ID IN(
                                        SELECT LOV_ID FROM CUSTOM_LOV_MSTR WHERE CHAR_ID={1} AND CLASS_ID={2})",ioderid, iCharId.Value, iClassId);

                            for (int iRow = 0; iRow < oDtRetrived.Rows.Count; iRow++)
                            {
                                iLovId = oTools.ConvertToInt(oDtRetrived.Rows[iRow]["LOV_ID"].ToString());

                                strSql1[iRow + 1] = string.Format("INSERT INTO CUSTOM_PROJECT_LOV (LOV_ID,ORDER_ID) VALUES({0},{1})", iLovId, ioderid);

                            }

                            iResult = oTools.ExecuteSQL(oTools.Native, strSql1, ref strSql2, ref sErr);
                            if (iResult != -1)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_9304"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                // Reloads the list only when the batch succeeded, so the tree
                                // shows the new set of links.
                                LoadLov(iClassId.Value, iCharId.Value, ref sErr);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }


        }

        /// <summary>
        /// Blocks typing a comma in the description, matching the comma rule checked on add, update
        /// and import.
        /// </summary>
        private void txtDesc_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (e.KeyChar == ',')
                {
                    e.Handled = true;
                }
            }
            catch
            {
            }

        }

        private void btnMakeTemplate_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// This method is used for compiling the special character in the given string.
        /// </summary>
        /// <param name="sString">input string which may contains special character.</param>
        public string CompileSpecialCharacterToUnderScore(ref string sString)
        {
            // Each listed character becomes a hyphen. The result is written back into sString and
            // also returned. Example: A/B (x) becomes A-B -x-.
            try
            {
                sString = sString.Replace('~', '-');
                sString = sString.Replace('@', '-');
                sString = sString.Replace('!', '-');
                sString = sString.Replace('#', '-');
                sString = sString.Replace('$', '-');
                sString = sString.Replace('%', '-');
                sString = sString.Replace('^', '-');
                sString = sString.Replace('&', '-');
                sString = sString.Replace('*', '-');
                sString = sString.Replace('(', '-');
                sString = sString.Replace(')', '-');
                sString = sString.Replace('-', '-');
                sString = sString.Replace('+', '-');
                sString = sString.Replace('=', '-');
                sString = sString.Replace('{', '-');
                sString = sString.Replace('}', '-');
                sString = sString.Replace('[', '-');
                sString = sString.Replace(']', '-');
                sString = sString.Replace('|', '-');
                sString = sString.Replace('\\', '-');
                sString = sString.Replace(';', '-');
                sString = sString.Replace(':', '-');
                sString = sString.Replace("'", "-");
                sString = sString.Replace('<', '-');
                sString = sString.Replace('>', '-');
                sString = sString.Replace('/', '-');
                sString = sString.Replace('?', '-');
            }
            catch { }
            return sString;
        }

        /// <summary>
        /// Asks for a save location, has the Excel interface write an import template with the
        /// value and description columns and the type limits, and then opens the file. Cancelling
        /// the dialog throws with message M_458, which the catch shows and logs.
        /// </summary>
        public void GenerateTemplate()
        {
            string sErr = string.Empty;
            string sFileName = string.Empty;
            string sUserPath = string.Empty;
            string sFinalFileName = string.Empty;

            oExcelInterface = new AppLink.ExcelInterface(ref oTools);

            string escapeChar = "~!@#$%^&*()-=+{}[]|\\:;" + "<" + ">" + ",.?/" + "'";
            try
            {
                // Not a file name. It holds the two column headers, comma-separated, that
                // ValidateColumnName maps back to LOV_VALUE and LOV_DESCRIPTION on import.
                sFileName = "LOV Value*," + "LOV Description*";
                SaveFileDialog oSavefileDialog = new SaveFileDialog();
                oSavefileDialog.RestoreDirectory = true;
                string sClassNameRplc = sClassName;
                // The suggested name joins the property name and the class name after hyphen
                // replacement, for example Size_Parts-A for property Size and class Parts/A.
                oSavefileDialog.FileName = sCharName+"_"+CompileSpecialCharacterToUnderScore(ref sClassNameRplc);
                oSavefileDialog.Filter = "Excel files (*.xlsx)|*.xlsx|Excel files (*.xls)|*.xls";
                if (oSavefileDialog.ShowDialog() == DialogResult.Cancel) throw new Exception(WMsg.MsgManager.GetMessage("M_458"));
                sUserPath = oSavefileDialog.FileName.ToString().Trim();
                // A path that ends in neither Excel extension gets .xlsx added.
                if ((!sUserPath.EndsWith(".xlsx")) && (!sUserPath.EndsWith(".xls")))
                    sUserPath = sUserPath + ".xlsx";
                sFinalFileName = sUserPath;
                // A result below 1 throws with the error text. The data type and limits are passed
                // so the template can match the checks applied on import.
                if (oExcelInterface.GenerateExcelTemplateforBulkImportLOVSSG(sFileName, sDataType, iWidth, iDecimel, ref sUserPath, ref sErr) < 1)
                    throw new ApplicationException(sErr);
                // The file is opened only when no error text came back, even after a successful
                // result.
                if (sErr.Length == 0)
                {
                    MessageBox.Show("Template generated successfully.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);


                    frmOpenDocument oOpenDoc = new frmOpenDocument(ref oTools, 0, sUserPath, "");
                    oOpenDoc.bCalledForGenerateTemplate = false;
                    oOpenDoc.ShowDialog();
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message.ToString(), "", this.Name, "CustomProperties");
                }
                catch { }
            }
        }

        private void btnImportLOV_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reads an Excel file picked by the user, imports its rows through ImportBulkLovDetails
        /// and reloads the list. If any row failed, only the failed rows, each with its error text,
        /// are written back into the same file, which is then opened. Errors are shown and logged.
        /// </summary>
        public void ImportBulkLOV()
        {
            DataSet oDsInputData = new DataSet();
            DataSet oDsValidateData = new DataSet();
            string sFileToUpload = string.Empty;
            string sErr = string.Empty;
            bool bResult = true;

            oExcelInterface = new AppLink.ExcelInterface(ref oTools);

            try
            {

                oExcelInterface = new AppLink.ExcelInterface(ref oTools);
                OpenFileDialog oFileDialog = new OpenFileDialog();
                oFileDialog.Filter = "Excel files (*.xlsx)|*.xlsx|Excel files (*.xls)|*.xls";
                if (oFileDialog.ShowDialog() != DialogResult.Cancel)
                {
                    sFileToUpload = oFileDialog.FileName.ToString().Trim();
                    // A path that ends in neither Excel extension gets .xlsx added before any
                    // access.
                    if ((!sFileToUpload.EndsWith(".xlsx")) && (!sFileToUpload.EndsWith(".xls")))
                        sFileToUpload = sFileToUpload + ".xlsx";

                    try
                    {
                        try
                        {
                            // Runs pending finalizers before the write test. A failure here is
                            // only logged.
                            GC.Collect();
                            GC.WaitForPendingFinalizers();
                        }
                        catch (Exception exc)
                        {

                            try
                            {
                                oTools.ErrorLog(exc.ToString(), exc.Message, "", this.Name, "Document");
                            }
                            catch { }
                        }
                        // The file must be writable, because failed rows are written back into it
                        // later. A file that cannot be written stops the import with M_3870.
                        if (!oTools.CanWrite(sFileToUpload, ref sErr))
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_3870"), oTools.ApplicationName,
                                 MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }

                    }
                    catch (Exception ex)
                    {

                        try
                        {
                            oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Document");
                        }
                        catch { }
                    }

                    if (oExcelInterface.GetExcelDataToDataSetSSG(sFileToUpload, ref oDsInputData) < 1)
                        throw new ApplicationException(sErr);

                    // On return oDsValidateData holds the result set, with a LOV_Details table
                    // carrying Error and IS_Error for every row.
                    ImportBulkLovDetails(oDsInputData, ref bResult, ref oDsValidateData);
                    if (bResult)
                    {
                        MessageBox.Show("LOVs successfully imported for custom property '" + sCharName + "' to class '" + sClassName + "'.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show("Failed to import LOV for custom property '" + sCharName + "' to class '" + sClassName + "'.\nPlease refer the excel for the details", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                        // Puts the header names back so the written file matches the template
                        // columns.
                        if (ValidateColumnName(ref oDsValidateData, 1) == 1)
                        {
                            if (oDsValidateData != null && oDsValidateData.Tables.Count > 0 && oDsValidateData.Tables[0].Rows.Count > 0)
                            {
                                // Keeps only failed rows and drops the flag column, leaving the
                                // value, description and error text in the file.
                                oDsValidateData.Tables[0].DefaultView.RowFilter = "IS_Error = 1";
                                DataTable dtData = oDsValidateData.Tables[0].DefaultView.ToTable();
                                DataTable dtTempExcelError = dtData;
                                if (dtTempExcelError.Columns.Contains(("IS_Error")))
                                    dtTempExcelError.Columns.Remove(("IS_Error"));

                                if (oExcelInterface.SaveDataToExcelUsingSSG(sFileToUpload, dtTempExcelError) == 1)
                                {
                                    frmOpenDocument oOpenDoc = new frmOpenDocument(ref oTools, 0, sFileToUpload, "");
                                    oOpenDoc.bCalledForGenerateTemplate = false;
                                    oOpenDoc.ShowDialog();
                                }
                            }
                        }
                    }

                    // Reloads after success and failure alike, since some rows may have been
                    // imported either way.
                    LoadLov(iClassId.Value, iCharId.Value, ref sErr);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
        }

        /// <summary>
        /// Checks each imported row with the same rules as the add path. It inserts new LOV rows,
        /// links rows to the current project, and records the outcome of each row in the Error and
        /// IS_Error columns of oDsResultDataToExcel. bResult turns false when any row fails. The
        /// method returns 1 after the loop and -1 when the setup throws.
        /// </summary>
        public int ImportBulkLovDetails(DataSet oDsValidateData, ref bool bResult, ref DataSet oDsResultDataToExcel)
        {
            int iRes = -1;
            int lovID = 0;
            int iCount = 0;
            string sSql = string.Empty;
            string sErr = string.Empty;
            string sLov = string.Empty;
            string sDesc = string.Empty;
            string sQry = string.Empty;
            string[] sSql1 = new string[1];
            string[] sTempSql = new string[1];
            string[] sSql2 = new string[3];
            DataRow oNewRow = null;
            DataSet oDsLOV = null;
            bool bLovExist = false;
            DataRow[] row = null;
            DataRow oLovRow = null;
            // The input gets the result columns too, so the merge below carries them into the
            // output table.
            if (!oDsValidateData.Tables[0].Columns.Contains("Error")) oDsValidateData.Tables[0].Columns.Add("Error", typeof(string));
            if (!oDsValidateData.Tables[0].Columns.Contains("IS_Error")) oDsValidateData.Tables[0].Columns.Add("IS_Error", typeof(int));

            // The output is always a fresh set with one LOV_Details table of four columns,
            // whatever the input held.
            oDsResultDataToExcel = new DataSet();

            if (!oDsResultDataToExcel.Tables.Contains("LOV_Details")) oDsResultDataToExcel.Tables.Add("LOV_Details");
            if (!oDsResultDataToExcel.Tables[0].Columns.Contains("LOV_VALUE")) oDsResultDataToExcel.Tables[0].Columns.Add("LOV_VALUE", typeof(string));
            if (!oDsResultDataToExcel.Tables[0].Columns.Contains("LOV_DESCRIPTION")) oDsResultDataToExcel.Tables[0].Columns.Add("LOV_DESCRIPTION", typeof(string));
            if (!oDsResultDataToExcel.Tables[0].Columns.Contains("Error")) oDsResultDataToExcel.Tables[0].Columns.Add("Error", typeof(string));
            if (!oDsResultDataToExcel.Tables[0].Columns.Contains("IS_Error")) oDsResultDataToExcel.Tables[0].Columns.Add("IS_Error", typeof(int));


            try
            {
                if (oDsValidateData != null && oDsValidateData.Tables.Count > 0 && oDsValidateData.Tables[0].Rows.Count > 0)
                {


                    // The count is read into iCount, which is raised for each inserted row but not
                    // read afterwards.
                    GetLOVCountAgainstClass(ref iCount);

                    // Table 0 lists the class and property's existing rows. With a project, table
                    // 1 lists the rows already linked to it. Both are checked for duplicates and
                    // grown as rows are imported.
                    sSql2[0] = "*,SELECT LOV_ID ,LOV_VALUE,LOV_DESCRIPTION FROM  CUSTOM_LOV_MSTR  WHERE CLASS_ID =" + iClassId + " AND CHAR_ID = " + iCharId;
                    if (txtOrderID.Text.Length > 0)
                    {
                        sSql2[1] = "*,   SELECT CLM.LOV_ID, CLM.LOV_VALUE,CLM.LOV_DESCRIPTION                                         FROM\t\t\tCUSTOM_LOV_MSTR CLM                                          INNER JOIN\t\tCUSTOM_PROJECT_LOV CPL ON CLM.LOV_ID=CPL.LOV_ID                                                                                        WHERE\t\t\tCPL.ORDER_ID= N'" + txtOrderID.Tag + "' AND                                          CLM.CLASS_ID=" + iClassId + "  AND   CLM.CHAR_ID=" + iCharId;
                    }

                    // If oDsLOV is still null afterwards, the checks below treat it as having no
                    // existing rows.
                    oTools.GetData(oTools.Native, sSql2, ref oDsLOV, ref sSql);

                    // DataSet.Merge matches tables by name, so the input table must be called
                    // LOV_Details to fill the output table instead of being added beside it.
                    oDsValidateData.Tables[0].TableName = "LOV_Details";
                    if (ValidateColumnName(ref oDsValidateData, 0) == 1)
                    {
                        oDsResultDataToExcel.Merge(oDsValidateData);

                        DataRow dr = null;
                        int i = 0;
                        // Each failed check writes its message, sets IS_Error to 1, clears bResult
                        // and jumps to EXIT. Only that row is skipped, and the loop moves on to
                        // the next one.
                        while (i < oDsResultDataToExcel.Tables[0].Rows.Count)
                        {
                            dr = oDsResultDataToExcel.Tables[0].Rows[i];
                            lovID = 0;
                            bLovExist = false;
                            int iLen = -1;

                            try
                            {
                                // An empty description fails first, before any value check, as in
                                // the add path.
                                if (dr["LOV_DESCRIPTION"].ToString() == "")
                                {
                                    dr["Error"] = WMsg.MsgManager.GetMessage("M_926");
                                    dr["IS_Error"] = 1;
                                    bResult = false;
                                    goto EXIT;
                                }
                                if (dr["LOV_DESCRIPTION"].ToString().Contains(","))
                                {
                                    dr["Error"] = WMsg.MsgManager.GetMessage("M_9572");
                                    dr["IS_Error"] = 1;
                                    bResult = false;
                                    goto EXIT;
                                }

                                sDesc = dr["LOV_DESCRIPTION"].ToString().Trim();
                                sDesc = sDesc.Replace("\"", "''");
                                // Value checks apply only when the text box is shown. In date mode
                                // sLov is not set from the row.
                                if (txtLOV.Visible == true)
                                {
                                    if (dr["LOV_VALUE"].ToString().Trim() == "")
                                    {
                                        dr["Error"] = WMsg.MsgManager.GetMessage("M_928");
                                        dr["IS_Error"] = 1;
                                        bResult = false;
                                        goto EXIT;
                                    }
                                    if (dr["LOV_VALUE"].ToString().Contains(","))
                                    {
                                        dr["Error"] = "Custom Property value cannot be saved with special character comma (,).";
                                        bResult = false;
                                        dr["IS_Error"] = 1;
                                        goto EXIT;
                                    }

                                    sLov = dr["LOV_VALUE"].ToString();
                                    sLov = sLov.Replace("\"", "''");
                                }
                                // A row whose value and description are already in the list reuses
                                // that LOV_ID. Without a project it fails as a duplicate. With a
                                // project it fails only when the value is already linked there,
                                // and otherwise it is just linked.
                                if (oDsLOV != null && oDsLOV.Tables.Count > 0 && oDsLOV.Tables[0].Rows.Count > 0)
                                {
                                    row = oDsLOV.Tables[0].Select("LOV_VALUE='" + oTools.CompileSQL(dr["LOV_VALUE"].ToString()) + "' AND LOV_DESCRIPTION='" + oTools.CompileSQL(dr["LOV_DESCRIPTION"].ToString()) + "'");
                                    if (row != null && row.Length > 0)
                                    {
                                        bLovExist = true;
                                        lovID = oTools.ConvertToInt(row[0]["LOV_ID"].ToString());
                                        if (txtOrderID.Text.Length > 0)
                                        {
                                            // Matches by value alone against the project's links,
                                            // the same rule CheckLovDuplicate applies with a
                                            // project.
                                            if (oDsLOV.Tables[1].Rows.Count > 0)
                                            {
                                                row = oDsLOV.Tables[1].Select("LOV_VALUE='" + oTools.CompileSQL(dr["LOV_VALUE"].ToString()) + "'");
                                                if (row != null && row.Length > 0)
                                                {
                                                    dr["Error"] = "Selected LOV Value and Description is already existing.";
                                                    bResult = false;
                                                    dr["IS_Error"] = 1;
                                                    goto EXIT;
                                                }

                                            }

                                        }
                                        else
                                        {
                                            dr["Error"] = "Selected LOV Value and Description is already existing.";
                                            bResult = false;
                                            dr["IS_Error"] = 1;
                                            goto EXIT;
                                        }
                                    }
                                }

                                // From here the row gets the type checks from btnAdd_Click, except
                                // that only a leading plus, not an exponent, is refused.
                                if (txtLOV.Visible == true)
                                {
                                    if (oTools.CompileSQL(dr["LOV_VALUE"].ToString().Trim()) == "")
                                    {
                                        dr["Error"] = WMsg.MsgManager.GetMessage("M_928");
                                        bResult = false;
                                        dr["IS_Error"] = 1;
                                        goto EXIT;
                                    }

                                    if (sDataType == "Text")
                                    {
                                        iLen = dr["LOV_VALUE"].ToString().Trim().Length;
                                        if (iLen > iWidth)
                                        {
                                            dr["Error"] = WMsg.MsgManager.GetMessage("M_1958");
                                            bResult = false;
                                            dr["IS_Error"] = 1;
                                            goto EXIT;
                                        }
                                        sLov = dr["LOV_VALUE"].ToString().Trim();
                                        sLov = sLov.Replace("\"", "''");
                                    }
                                    else if (sDataType == "Number" || sDataType == "Decimal")
                                    {
                                        if (Shared.Tools.IsNumeric(dr["LOV_VALUE"].ToString()) == false)
                                        {
                                            dr["Error"] = WMsg.MsgManager.GetMessage("M_1962");
                                            bResult = false;
                                            dr["IS_Error"] = 1;
                                            goto EXIT;
                                        }
                                        if (dr["LOV_VALUE"].ToString().StartsWith("+"))
                                        {
                                            dr["Error"] = WMsg.MsgManager.GetMessage("M_1962");
                                            bResult = false;
                                            dr["IS_Error"] = 1;
                                            goto EXIT;
                                        }
                                        double dN = -1;
                                        if (sDataType == "Decimal")
                                        {
                                            iLen = dr["LOV_VALUE"].ToString().Length;
                                            if (dr["LOV_VALUE"].ToString().Trim()[0].ToString() == "-")
                                            {
                                                iLen--;
                                            }

                                            if (dr["LOV_VALUE"].ToString().Contains("."))
                                            {
                                                if (iLen > iWidth + 1)
                                                {
                                                    dr["Error"] = WMsg.MsgManager.GetMessage("M_1958");
                                                    bResult = false;
                                                    dr["IS_Error"] = 1;
                                                    goto EXIT;

                                                }
                                            }
                                            else
                                            {
                                                if (iLen > iWidth)
                                                {
                                                    dr["Error"] = WMsg.MsgManager.GetMessage("M_1958");
                                                    bResult = false;
                                                    dr["IS_Error"] = 1;
                                                    goto EXIT;
                                                }
                                            }
                                            string sVal = string.Empty;
                                            // Same point-to-digit replacement as in the add path:
                                            // 12.5 is parsed as 1215, so only the other characters
                                            // are tested.
                                            sVal = dr["LOV_VALUE"].ToString().Replace(".", "1");
                                            if (!double.TryParse(sVal, out dN))
                                            {
                                                dr["Error"] = WMsg.MsgManager.GetMessage("M_1962");
                                                bResult = false;
                                                dr["IS_Error"] = 1;
                                                goto EXIT;
                                            }

                                        }
                                        else
                                            if (dr["LOV_VALUE"].ToString().Length > 0)
                                            {
                                                iLen = dr["LOV_VALUE"].ToString().Length;
                                                if (sDataType == "Number")
                                                {
                                                    if (iLen > iWidth)
                                                    {
                                                        dr["Error"] = WMsg.MsgManager.GetMessage("M_1958");
                                                        bResult = false;
                                                        dr["IS_Error"] = 1;
                                                        goto EXIT;
                                                    }
                                                }
                                                if (!double.TryParse(dr["LOV_VALUE"].ToString(), out dN))
                                                {
                                                    if (!dr["LOV_VALUE"].ToString().Trim().Contains("+") && !dr["LOV_VALUE"].ToString().Trim().Contains("-"))
                                                    {
                                                        decimal d = 0;
                                                        if (decimal.TryParse(dr["LOV_VALUE"].ToString().Trim(), out d))
                                                        {
                                                            dr["Error"] = WMsg.MsgManager.GetMessage("M_1964");
                                                            bResult = false;
                                                            dr["IS_Error"] = 1;
                                                            goto EXIT;
                                                        }
                                                    }
                                                    dr["Error"] = WMsg.MsgManager.GetMessage("M_1962");
                                                    bResult = false;
                                                    dr["IS_Error"] = 1;
                                                    goto EXIT;
                                                }
                                            }

                                        iLen = dr["LOV_VALUE"].ToString().Length;
                                        if (sDataType == "Number")
                                        {
                                            if (iLen > iWidth)
                                            {
                                                dr["Error"] = WMsg.MsgManager.GetMessage("M_1958");
                                                bResult = false;
                                                dr["IS_Error"] = 1;
                                                goto EXIT;
                                            }
                                        }
                                        // Decimal place and integer width test as in the add path.
                                        // Example with iWidth 5 and iDecimel 2: 123.456 has three
                                        // decimals and fails with M_676.
                                        decimal dLOV = Convert.ToDecimal(dr["LOV_VALUE"].ToString().Trim().ToString());
                                        string sLOV = string.Empty;
                                        double dvalue = -1;
                                        if (dr["LOV_VALUE"].ToString().Trim().Length > 0 && dr["LOV_VALUE"].ToString().Trim()[0].ToString() == "-")
                                            sLOV = dLOV.ToString().Remove(0, 1);
                                        else
                                            sLOV = dLOV.ToString();

                                        string[] sLOVSpl = sLOV.Split('.');
                                        if (sLOVSpl.Length > 0)
                                        {
                                            if (sLOVSpl.Length > 1 && sLOVSpl[1].Length > iDecimel)
                                            {
                                                dr["Error"] = WMsg.MsgManager.GetMessage("M_676");
                                                bResult = false;
                                                dr["IS_Error"] = 1;
                                                goto EXIT;
                                            }
                                            else if (sLOVSpl[0].Length > iWidth - iDecimel)
                                            {
                                                double.TryParse(sLOVSpl[0].ToString(), out dvalue);
                                                if (dvalue != 0)
                                                {
                                                    dr["Error"] = WMsg.MsgManager.GetMessage("M_1958");
                                                    bResult = false;
                                                    dr["IS_Error"] = 1;
                                                    goto EXIT;
                                                }
                                            }
                                        }

                                        sLov = dr["LOV_VALUE"].ToString().Trim();
                                    }
                                }


                                // Only new pairs draw an id. An existing pair keeps the LOV_ID
                                // found in table 0.
                                if (bLovExist == false)
                                {
                                    lovID = GetNextLov();
                                }
                                if (lovID <= 0)
                                {
                                    dr["Error"] = "Failed to generate " + "ID.";
                                    bResult = false;
                                    dr["IS_Error"] = 1;
                                    goto EXIT;
                                }
                                string dispVal = string.Empty;
                                if (oTools.iCustomLOVDisplayStyle < 0)
                                    oTools.GetCustomLovDisplayStyle(ref sErr);
                                if (oTools.iCustomLOVDisplayStyle == 0)
                                    dispVal = sLov;
                                else if (oTools.iCustomLOVDisplayStyle == 1)
                                    dispVal = sDesc;
                                else if (oTools.iCustomLOVDisplayStyle == 2)
                                    dispVal = sLov + "(" + sDesc + ")";
                                else if (oTools.iCustomLOVDisplayStyle == 3)
                                    dispVal = sDesc + "(" + sLov + ")";
                                sQry = string.Empty;
                                // A new pair gets an insert in slot 0. For an existing pair slot 0
                                // stays empty, and only the link in slot 1 is sent.
                                if (bLovExist == false)
                                {
                                    sSql1 = new string[2];
                                    sSql1[0] = "Insert into CUSTOM_LOV_MSTR ( LOV_ID,CLASS_ID,CHAR_ID,LOV_VALUE,LOV_DESCRIPTION,LOV_DISPLAY) VALUES( " + lovID + "," + iClassId + "," + iCharId + ", N'" + oTools.CompileSQL(sLov) + "', N'" + oTools.CompileSQL(sDesc) + "', N'" + oTools.CompileSQL(dispVal) + "')";
                                }
                                else
                                {
                                    // The value is already in the list: it is only linked to the project.
                                    sSql1 = new string[2];
                                }
                                // The link statement is added only with a valid project id.
                                // Without a project, an existing pair has already failed above, so
                                // it does not reach here.
                                if (txtOrderID.Text.Trim().Length > 0 && txtOrderID.Tag != null && oTools.ConvertToInt(txtOrderID.Tag.ToString()) > 0)
                                {
                                    sSql1[1] = "INSERT INTO CUSTOM_PROJECT_LOV(LOV_ID,ORDER_ID) VALUES (" + lovID + "," + oTools.ConvertToInt(txtOrderID.Tag.ToString()) + ")";
                                }
                                // Master insert and link go in one ExecuteSQL call. On -1 the row
                                // gets the error text instead of the success message.
                                iRes = oTools.ExecuteSQL(oTools.Native, sSql1, ref sTempSql, ref sErr);
                                if (iRes != -1)
                                {
                                    // Successful rows are added to the cached tables. A later row
                                    // in the same file with the same pair is then caught as a
                                    // duplicate: without a project through table 0, with a project
                                    // through table 1.
                                    if (bLovExist == false)
                                    {
                                        iCount++;

                                        if (oDsLOV != null && oDsLOV.Tables.Count > 0)
                                        {
                                            oLovRow = oDsLOV.Tables[0].NewRow();
                                            oLovRow["LOV_ID"] = lovID;
                                            oLovRow["LOV_VALUE"] = sLov;
                                            oLovRow["LOV_DESCRIPTION"] = sDesc;
                                            oDsLOV.Tables[0].Rows.Add(oLovRow);
                                        }
                                    }
                                    if (oDsLOV != null && oDsLOV.Tables.Count > 1)
                                    {
                                        oLovRow = oDsLOV.Tables[1].NewRow();
                                        oLovRow["LOV_ID"] = lovID;
                                        oLovRow["LOV_VALUE"] = sLov;
                                        oLovRow["LOV_DESCRIPTION"] = sDesc;
                                        oDsLOV.Tables[1].Rows.Add(oLovRow);
                                    }
                                    oDsLOV.AcceptChanges();
                                    // Success is recorded too, with message M_1942 and IS_Error 0,
                                    // so the row filter in ImportBulkLOV can tell it apart from
                                    // failures.
                                    dr["Error"] = WMsg.MsgManager.GetMessage("M_1942");
                                    dr["IS_Error"] = 0;
                                }
                                else
                                {
                                    dr["Error"] = sErr.ToString();
                                    dr["IS_Error"] = 1;
                                    bResult = false;
                                }

                            }
                            catch (Exception ex)
                            {
                                dr["Error"] = ex.Message;
                                dr["IS_Error"] = 1;
                                bResult = false;
                            }

                        // Every path through the row body, including the catch, ends here and
                        // moves to the next row.
                        EXIT:
                            i++;

                        }

                    }
                }
                // Reached after all rows, whatever their outcome. Row results are reported only
                // through bResult and the output table.
                iRes = 1;
            }
            catch
            {
                iRes = -1;
            }
            return iRes;
        }

        /// <summary>
        /// Counts the LOV rows of the property across all classes and stores the count in iCount.
        /// Returns 1 on success, and -1 with iCount left at 0 on any failure. An empty count text
        /// also leaves iCount at 0.
        /// </summary>
        public int GetLOVCountAgainstClass(ref int iCount)
        {
            string[] sSQL = new string[1];
            string sMsg = string.Empty;
            DataSet oDs = new DataSet();
            int iRet = -1;
            iCount = 0;
            try
            {
                sSQL[0] = "*,SELECT COUNT(LOV_ID) CNT FROM CUSTOM_LOV_MSTR WHERE   CHAR_ID=" + iCharId;

                if (oTools.GetData(oTools.Native, sSQL, ref oDs, ref sMsg) < 1) throw new ApplicationException(sMsg);
                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    if (oDs.Tables[0].Rows[0]["CNT"].ToString() != "")
                        iCount = Convert.ToInt32(oDs.Tables[0].Rows[0]["CNT"].ToString());
                }

                iRet = 1;
            }
            catch
            {
                iRet = -1;
            }
            return iRet;
        }

        /// <summary>
        /// Renames the two columns of table 0 between the template headers and the database names.
        /// Flag 0 maps headers to LOV_VALUE and LOV_DESCRIPTION, any other flag maps them back.
        /// Missing columns are skipped, and only an exception returns -1.
        /// </summary>
        public int ValidateColumnName(ref DataSet oDsData, int iFlg)
        {
            try
            {
                if (iFlg == 0)
                {
                    if (oDsData.Tables[0].Columns.Contains("LOV Value*"))
                        oDsData.Tables[0].Columns["LOV Value*"].ColumnName = "LOV_VALUE";
                    if (oDsData.Tables[0].Columns.Contains("LOV Description*"))
                        oDsData.Tables[0].Columns["LOV Description*"].ColumnName = "LOV_DESCRIPTION";

                }
                else
                {
                    if (oDsData.Tables[0].Columns.Contains("LOV_VALUE"))
                        oDsData.Tables[0].Columns["LOV_VALUE"].ColumnName = "LOV Value*";
                    if (oDsData.Tables[0].Columns.Contains("LOV_DESCRIPTION"))
                        oDsData.Tables[0].Columns["LOV_DESCRIPTION"].ColumnName = "LOV Description*";
                }
                oDsData.AcceptChanges();
                return 1;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Generates the import template. GenerateTemplate shows and logs its own errors.
        /// </summary>
        private void LL_GenerateTemplate_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            GenerateTemplate();            
        }

        /// <summary>
        /// The cursor goes back to default only when ImportBulkLOV returns normally. ImportBulkLOV
        /// catches its own errors, so that is the usual case.
        /// </summary>
        private void LL_ImportLOC_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ImportBulkLOV();
                this.Cursor = Cursors.Default;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Disposes the designer's component container when disposing, then lets the base form
        /// release its controls.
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
        /// Wires both AfterFocusNode and SelectionChanged of the tree to code that refills the edit
        /// boxes, and both description and value boxes to keypress filters. The tree is not
        /// editable, so all changes go through the buttons.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmClassCharLov));
            this.btnClear = new System.Windows.Forms.Button();
            this.gboLOV = new System.Windows.Forms.GroupBox();
            this.lblDesc = new System.Windows.Forms.Label();
            this.txtDesc = new System.Windows.Forms.TextBox();
            this.lblLOV = new System.Windows.Forms.Label();
            this.txtLOV = new System.Windows.Forms.TextBox();
            this.dPLOV = new System.Windows.Forms.DateTimePicker();
            this.xtlLOV = new DevExpress.XtraTreeList.TreeList();
            this.tlcCHId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcLOVId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcLOVDesc = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcLOVValues = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtOrderID = new System.Windows.Forms.TextBox();
            this.btnOrderRemove = new System.Windows.Forms.Button();
            this.btnOrderNo = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnDelink = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.LL_GenerateTemplate = new System.Windows.Forms.LinkLabel();
            this.LL_ImportLOC = new System.Windows.Forms.LinkLabel();
            this.gboLOV.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlLOV)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            resources.ApplyResources(this.btnClear, "btnClear");
            this.btnClear.Name = "btnClear";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            this.gboLOV.Controls.Add(this.lblDesc);
            this.gboLOV.Controls.Add(this.txtDesc);
            this.gboLOV.Controls.Add(this.lblLOV);
            this.gboLOV.Controls.Add(this.txtLOV);
            this.gboLOV.Controls.Add(this.dPLOV);
            resources.ApplyResources(this.gboLOV, "gboLOV");
            this.gboLOV.Name = "gboLOV";
            this.gboLOV.TabStop = false;
            resources.ApplyResources(this.lblDesc, "lblDesc");
            this.lblDesc.Name = "lblDesc";
            resources.ApplyResources(this.txtDesc, "txtDesc");
            this.txtDesc.Name = "txtDesc";
            this.txtDesc.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtDesc_KeyPress);
            resources.ApplyResources(this.lblLOV, "lblLOV");
            this.lblLOV.Name = "lblLOV";
            resources.ApplyResources(this.txtLOV, "txtLOV");
            this.txtLOV.Name = "txtLOV";
            this.txtLOV.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtLOV_KeyPress);
            resources.ApplyResources(this.dPLOV, "dPLOV");
            this.dPLOV.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dPLOV.Name = "dPLOV";
            this.xtlLOV.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcCHId,
            this.tlcLOVId,
            this.tlcLOVDesc,
            this.tlcLOVValues,
            this.treeListColumn1});
            resources.ApplyResources(this.xtlLOV, "xtlLOV");
            this.xtlLOV.Name = "xtlLOV";
            this.xtlLOV.OptionsBehavior.Editable = false;
            this.xtlLOV.OptionsMenu.EnableColumnMenu = false;
            this.xtlLOV.OptionsMenu.EnableFooterMenu = false;
            this.xtlLOV.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlLOV.OptionsView.ShowFocusedFrame = false;
            this.xtlLOV.OptionsView.ShowRoot = false;
            this.xtlLOV.AfterFocusNode += new DevExpress.XtraTreeList.NodeEventHandler(this.xtlLOV_AfterFocusNode);
            this.xtlLOV.SelectionChanged += new System.EventHandler(this.xtlLOV_SelectionChanged);
            resources.ApplyResources(this.tlcCHId, "tlcCHId");
            this.tlcCHId.FieldName = "CHAR_ID";
            this.tlcCHId.Name = "tlcCHId";
            this.tlcCHId.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcCHId.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcLOVId, "tlcLOVId");
            this.tlcLOVId.FieldName = "LOV_ID";
            this.tlcLOVId.Name = "tlcLOVId";
            this.tlcLOVId.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcLOVId.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcLOVDesc, "tlcLOVDesc");
            this.tlcLOVDesc.FieldName = "LOV_DESCRIPTION";
            this.tlcLOVDesc.Name = "tlcLOVDesc";
            this.tlcLOVDesc.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcLOVDesc.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcLOVValues, "tlcLOVValues");
            this.tlcLOVValues.FieldName = "LOV_VALUE";
            this.tlcLOVValues.Name = "tlcLOVValues";
            this.tlcLOVValues.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcLOVValues.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.treeListColumn1, "treeListColumn1");
            this.treeListColumn1.FieldName = "CLASS_ID";
            this.treeListColumn1.Name = "treeListColumn1";
            resources.ApplyResources(this.btnUpdate, "btnUpdate");
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            resources.ApplyResources(this.btnExit, "btnExit");
            this.btnExit.Name = "btnExit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            resources.ApplyResources(this.txtOrderID, "txtOrderID");
            this.txtOrderID.Name = "txtOrderID";
            resources.ApplyResources(this.btnOrderRemove, "btnOrderRemove");
            this.btnOrderRemove.Name = "btnOrderRemove";
            this.btnOrderRemove.Click += new System.EventHandler(this.btnOrderRemove_Click);
            resources.ApplyResources(this.btnOrderNo, "btnOrderNo");
            this.btnOrderNo.Name = "btnOrderNo";
            this.btnOrderNo.Click += new System.EventHandler(this.btnOrderNo_Click);
            this.groupBox1.Controls.Add(this.btnDelink);
            this.groupBox1.Controls.Add(this.btnImport);
            this.groupBox1.Controls.Add(this.txtOrderID);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.btnOrderRemove);
            this.groupBox1.Controls.Add(this.btnOrderNo);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            resources.ApplyResources(this.btnDelink, "btnDelink");
            this.btnDelink.Name = "btnDelink";
            this.btnDelink.Click += new System.EventHandler(this.btnDelink_Click);
            resources.ApplyResources(this.btnImport, "btnImport");
            this.btnImport.Name = "btnImport";
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            resources.ApplyResources(this.LL_GenerateTemplate, "LL_GenerateTemplate");
            this.LL_GenerateTemplate.Name = "LL_GenerateTemplate";
            this.LL_GenerateTemplate.TabStop = true;
            this.LL_GenerateTemplate.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LL_GenerateTemplate_LinkClicked);
            resources.ApplyResources(this.LL_ImportLOC, "LL_ImportLOC");
            this.LL_ImportLOC.Name = "LL_ImportLOC";
            this.LL_ImportLOC.TabStop = true;
            this.LL_ImportLOC.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LL_ImportLOC_LinkClicked);
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LL_ImportLOC);
            this.Controls.Add(this.LL_GenerateTemplate);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.gboLOV);
            this.Controls.Add(this.xtlLOV);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnAdd);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmClassCharLov";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmClassCharLov_Load);
            this.gboLOV.ResumeLayout(false);
            this.gboLOV.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlLOV)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
