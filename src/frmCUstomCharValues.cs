/*
 * Edits one object's custom characteristic values in a tree bound to a filtered view over
 * Tables[0] of Datasourse, so every edit lands in the caller's own rows. On each focus change the
 * value column gets an editor chosen by the row's LOV_TYPE. The first LOV button press loads the
 * object's saved picks into oDsLov, which then collects the picks of every characteristic for the
 * rest of the dialog. OK checks a copy of the set, then writes oDsLov back as CHAR_LOV. Closing
 * any other way rolls the set back.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using Shared;

namespace CustomProperties
{
    /// <summary>
    /// Shows an object's custom characteristics with their values (Custom.ShowCustomCharValues)
    /// and lets the user edit them when IsUpdatable is 1. The edited set comes back through Datasourse.
    /// An LOV characteristic (LOV_TYPE 1) is picked in frmSearchLOV; its picks go with the set as table
    /// CHAR_LOV (CHAR_ID, LOV_ID, SELECTED), the one Custom.SaveCustomChar saves. A query LOV (LOV_TYPE 2)
    /// offers the rows of its query, except for change requests (isFromCRPropertyValues 1), which type it.
    /// OK checks mandatory values, then data type and width (Functions.ValidateCustomPropertiesForSearch);
    /// Cancel hands the set back unchanged.
    /// </summary>
    public partial class frmCUstomCharValues : Form
    {
        private Tools oTools = null;
        /// <summary>
        /// Null until the first LOV button press and kept after it; if it is still null at OK, the
        /// set's CHAR_LOV table is left as it came.
        /// </summary>
        private DataSet oDsLov = null;
        private TreeList xtlValues = new TreeList();
        private TreeListColumn tlcName = new TreeListColumn(), tlcValue = new TreeListColumn(), tlcMandatory = new TreeListColumn();
        /// <summary>
        /// riLov serves LOV_TYPE 1 rows, riQueryLov serves LOV_TYPE 2 rows, and riMandatory shows
        /// IS_MANDATORY 1/0 as a check box.
        /// </summary>
        private RepositoryItemButtonEdit riLov = new RepositoryItemButtonEdit();
        private RepositoryItemComboBox riQueryLov = new RepositoryItemComboBox();
        private RepositoryItemCheckEdit riMandatory = new RepositoryItemCheckEdit();
        private Button btnOk = new Button(), btnCancel = new Button();

        /// <summary>
        /// ObjectType and ObjectId select the saved picks in CUSTOM_OBJECT_CHAR_LOV_VALUES and are
        /// handed to the picker.
        /// </summary>
        public int ObjectId { get; set; }
        public int ObjectType { get; set; }
        public int IsUpdatable { get; set; }
        public int iOrderID { get; set; }
        public int isFromCRPropertyValues { get; set; }
        /// <summary>
        /// Tables[0] rows need CHAR_NAME, CHAR_VALUE, IS_MANDATORY, LOV_TYPE, CLASS_ID and CHAR_ID,
        /// and OK's mandatory filter also reads CAN_VIEW and IS_OBSOLETE.
        /// </summary>
        public DataSet Datasourse { get; set; }

        public frmCUstomCharValues(ref Tools roTools)
        {
            oTools = roTools;
            InitializeComponent();
        }

        /// <summary>
        /// The tree is added ahead of the button panel, so WinForms docks it last and it fills what
        /// the bottom panel leaves. Both buttons dock Right, so Cancel takes the right edge and OK
        /// sits to its left. riLov disables typing, so an LOV value changes only through the
        /// picker.
        /// </summary>
        private void InitializeComponent()
        {
            tlcName.FieldName = "CHAR_NAME"; tlcName.Caption = "Characteristic"; tlcName.Width = 200; tlcName.VisibleIndex = 0;
            tlcName.OptionsColumn.AllowEdit = false;
            tlcValue.FieldName = "CHAR_VALUE"; tlcValue.Caption = "Value"; tlcValue.Width = 260; tlcValue.VisibleIndex = 1;
            tlcMandatory.FieldName = "IS_MANDATORY"; tlcMandatory.Caption = "Mandatory"; tlcMandatory.Width = 70; tlcMandatory.VisibleIndex = 2;
            tlcMandatory.OptionsColumn.AllowEdit = false;
            riMandatory.ValueChecked = 1; riMandatory.ValueUnchecked = 0;
            tlcMandatory.ColumnEdit = riMandatory;
            riLov.Buttons.Add(new EditorButton(ButtonPredefines.Ellipsis));
            riLov.TextEditStyle = TextEditStyles.DisableTextEditor;
            riLov.ButtonClick += new ButtonPressedEventHandler(riLov_ButtonClick);
            riQueryLov.TextEditStyle = TextEditStyles.DisableTextEditor;
            xtlValues.Columns.AddRange(new TreeListColumn[] { tlcName, tlcValue, tlcMandatory });
            xtlValues.Dock = DockStyle.Fill;
            xtlValues.FocusedNodeChanged += new FocusedNodeChangedEventHandler(xtlValues_FocusedNodeChanged);
            btnOk.Text = "OK"; btnOk.Dock = DockStyle.Right; btnOk.Click += new EventHandler(btnOk_Click);
            btnCancel.Text = "Cancel"; btnCancel.Dock = DockStyle.Right; btnCancel.Click += new EventHandler(btnCancel_Click);
            Panel pnlButtons = new Panel { Dock = DockStyle.Bottom, Height = 30, Padding = new Padding(4) };
            pnlButtons.Controls.AddRange(new Control[] { btnOk, btnCancel });
            Controls.AddRange(new Control[] { xtlValues, pnlButtons });
            Text = "Custom Properties";
            Width = 620; Height = 360;
            MinimizeBox = false; MaximizeBox = false; ShowInTaskbar = false;
            Load += new EventHandler(frmCUstomCharValues_Load);
            FormClosed += new FormClosedEventHandler(frmCUstomCharValues_FormClosed);
        }

        private void frmCUstomCharValues_Load(object sender, EventArgs e)
        {
            // With no set the tree stays empty, and OK then closes with OK and no checks.
            if (Datasourse == null || Datasourse.Tables.Count == 0) return;
            // A view of its own: the caller may leave a mandatory filter on the table's DefaultView.
            DataView oView = new DataView(Datasourse.Tables[0]);
            // ISNULL makes a null IS_OBSOLETE count as 0, so such a row is shown, and only rows
            // with a non-zero flag are hidden.
            if (Datasourse.Tables[0].Columns.Contains("IS_OBSOLETE")) oView.RowFilter = "ISNULL(IS_OBSOLETE,0)=0";
            xtlValues.OptionsBehavior.Editable = IsUpdatable == 1;
            xtlValues.DataSource = oView;
            // The handler is called by hand so the first focused row gets its editor; it never
            // reads e, so null is fine.
            xtlValues_FocusedNodeChanged(xtlValues, null);
        }

        private DataRow FocusedRow()
        {
            object oRecord = xtlValues.FocusedNode == null ? null : xtlValues.GetDataRecordByNode(xtlValues.FocusedNode);
            // The record is a DataRowView when the tree is bound to the view, and null when no
            // node is focused.
            return oRecord is DataRowView ? ((DataRowView)oRecord).Row : oRecord as DataRow;
        }

        /// <summary>The focused characteristic's editor: LOV picker, query LOV list or plain text; editable only when updatable and modifiable.</summary>
        private void xtlValues_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            string sErr = string.Empty;
            DataRow oRow = FocusedRow();
            int iLovType = oRow == null ? 0 : oTools.ConvertToInt(oRow["LOV_TYPE"].ToString());
            // A missing CAN_MODIFY column counts as modifiable. A row whose CAN_MODIFY is "0"
            // stays read-only even when IsUpdatable is 1.
            tlcValue.OptionsColumn.AllowEdit = oRow != null && IsUpdatable == 1
                && !(oRow.Table.Columns.Contains("CAN_MODIFY") && oRow["CAN_MODIFY"].ToString() == "0");
            // The reset keeps a plain-text row from inheriting the previous row's LOV editor.
            tlcValue.ColumnEdit = null;
            if (iLovType == 1)
                tlcValue.ColumnEdit = riLov;
            else if (iLovType == 2 && isFromCRPropertyValues != 1)
            {
                DataSet oDsQuery = null;
                // The query runs again on every focus change, and only the first column of each
                // result row becomes an item. If the query fails, the list is left empty but is
                // still used as the editor.
                riQueryLov.Items.Clear();
                if (new Custom(ref oTools).LoadWrenchLov(oTools.ConvertToInt(oRow["CLASS_ID"].ToString()), oTools.ConvertToInt(oRow["CHAR_ID"].ToString()), ref oDsQuery, ref sErr) == 1
                    && oDsQuery != null && oDsQuery.Tables.Count > 0)
                    foreach (DataRow oItem in oDsQuery.Tables[0].Rows) riQueryLov.Items.Add(oItem[0].ToString());
                tlcValue.ColumnEdit = riQueryLov;
            }
        }

        /// <summary>Picks the focused LOV characteristic's values in frmSearchLOV (the earlier picks ticked) and keeps them.</summary>
        private void riLov_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            string sErr = string.Empty;
            DataRow oRow = FocusedRow();
            if (oRow == null) return;
            try
            {
                int iCharId = oTools.ConvertToInt(oRow["CHAR_ID"].ToString());
                // The table loads only once; later presses, even for other characteristics, reuse
                // and change this same copy.
                if (oDsLov == null)
                {
                    // The object's saved picks (all characteristics): the save replaces them with this table.
                    if (Datasourse.Tables.Contains("CHAR_LOV"))
                    {
                        oDsLov = new DataSet();
                        // The table is copied, so picks change the set only when OK writes them
                        // back.
                        oDsLov.Tables.Add(Datasourse.Tables["CHAR_LOV"].Copy());
                    }
                    else if (oTools.GetData(oTools.Native, new string[] { "*,SELECT CHAR_ID, LOV_ID, 1 AS SELECTED FROM CUSTOM_OBJECT_CHAR_LOV_VALUES WHERE OBJECT_TYPE = "
                        + ObjectType + " AND OBJECT_ID = " + ObjectId }, ref oDsLov, ref sErr) != 1)
                        throw new Exception(sErr);
                }
                // The picker gets only this characteristic's earlier picks, with the same columns,
                // so it can tick them.
                DataTable oDtPicked = oDsLov.Tables[0].Clone();
                foreach (DataRow oPick in oDsLov.Tables[0].Select("CHAR_ID=" + iCharId)) oDtPicked.ImportRow(oPick);
                frmSearchLOV oFrmLov = new frmSearchLOV(ref oTools, oTools.ConvertToInt(oRow["CLASS_ID"].ToString()), iCharId, ObjectType, ObjectId, 0, oDtPicked, false);
                oFrmLov.iOrderID = iOrderID;
                oFrmLov.StartPosition = FormStartPosition.CenterParent;
                // On Cancel both the picks and the shown value stay as they were.
                if (oFrmLov.ShowDialog(this) != DialogResult.OK) return;
                // The earlier picks of this characteristic are marked unselected, so CollectingCustomLovs drops them.
                foreach (DataRow oPick in oDsLov.Tables[0].Select("CHAR_ID=" + iCharId)) oPick["SELECTED"] = 0;
                if (new Custom(ref oTools).CollectingCustomLovs(ref oDsLov, oFrmLov.coDs, iCharId, false, ref sErr) != 1)
                    throw new Exception(sErr);
                oRow["CHAR_VALUE"] = oFrmLov.sLOVvalues;
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "riLov_ButtonClick", Name, "CustomProperties");
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>Closes with the edited set when no mandatory value is empty and every value fits its data type and width.</summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty, sMissing = string.Empty;
            try
            {
                // Commits the cell being edited; without this the last typed value would be left
                // out of the check.
                xtlValues.PostEditor();
                if (Datasourse != null && Datasourse.Tables.Count > 0)
                {
                    // The check runs on a copy, so nothing ValidateCustomPropertiesForSearch does
                    // through its ref argument reaches the caller's set.
                    DataSet oDsCheck = Datasourse.Copy();
                    // A value of only spaces counts as empty. For example, two empty mandatory
                    // rows put both names, one per line, after the message.
                    foreach (DataRow oRow in oDsCheck.Tables[0].Select("IS_MANDATORY=1 AND CAN_VIEW=1 AND IS_OBSOLETE=0"))
                        if (oRow["CHAR_VALUE"].ToString().Trim() == "") sMissing += "\n" + oRow["CHAR_NAME"];
                    if (sMissing.Length > 0)
                        sErr = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_6394"), 510034, true) + sMissing;
                    else if (new Functions(ref oTools).ValidateCustomPropertiesForSearch(ref oDsCheck, ref sErr) != 1 && sErr.Length == 0)
                        sErr = "Invalid value.";
                }
                if (sErr.Length > 0)
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (oDsLov != null)
                {
                    // All collected picks, for every characteristic touched, replace whatever
                    // CHAR_LOV the caller passed in.
                    if (Datasourse.Tables.Contains("CHAR_LOV")) Datasourse.Tables.Remove("CHAR_LOV");
                    DataTable oDtLov = oDsLov.Tables[0].Copy();
                    oDtLov.TableName = "CHAR_LOV";
                    Datasourse.Tables.Add(oDtLov);
                }
                // DialogResult is set before Close, so FormClosed keeps the edits.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "btnOk_Click", Name, "CustomProperties");
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>Without OK the caller gets its set back as it came.</summary>
        private void frmCUstomCharValues_FormClosed(object sender, FormClosedEventArgs e)
        {
            // RejectChanges undoes every change since the set's last AcceptChanges, which includes
            // the tree edits and the picker-set values.
            if (DialogResult != DialogResult.OK && Datasourse != null) Datasourse.RejectChanges();
        }
    }
}
