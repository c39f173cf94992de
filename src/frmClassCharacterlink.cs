/*
 * Lets a user choose which characters belong to a class and saves those links. With a positive
 * class id, Load calls ClassCharLink, which binds every character together with its link state for
 * that class; otherwise LoadCharDetails binds a list in which nothing is ticked. Each row carries
 * a ROW_STATUS code (O linked, N unlinked, A to add, R to remove) that CellValueChanging and
 * CellValueChanged keep in step with the tick box. EnableLOV decides which columns can be edited.
 * On OK, LinkClassChar validates the choice, turns those codes into INSERT, DELETE and UPDATE
 * statements, runs them as one batch and then posts the changes to a web API.
 */
namespace CustomProperties
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Windows.Forms;
    using DevExpress.XtraEditors.Controls;
    using global::WMsg;
    using Nucleus_GateWay;
    using Nucleus_GateWay.Masters;
    using Nucleus_GateWay.Utilities;

    public partial class frmClassCharacterlink : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shared tools object from the caller. Every database read, batch run, int conversion,
        /// error log, relogin and web token in this form goes through it.
        /// </summary>
        private Shared.Tools oTools;
        #region Constructors
        /// <summary>
        /// For callers that know the class's inherit-on-revise setting. InHeritOnRevise becomes the
        /// INHERIT_ON_REVISE value ClassCharLink shows for characters not yet linked. When iClsId
        /// is 0 or less nothing is stored, so the class id stays 0 and Load takes the
        /// LoadCharDetails path.
        /// </summary>
        public frmClassCharacterlink(ref Shared.Tools roTools, int iClsId, string sClsName, int InHeritOnRevise)
        {
            InitializeComponent();
            oTools = roTools;
            if (iClsId > 0)
            {
                iClass_Id = iClsId;
                sCLass_Name = sClsName;
                iInHeritOnRevise = InHeritOnRevise;
            };
        }

        /// <summary>
        /// Same as the four-argument constructor except that iInHeritOnRevise stays 0, so unlinked
        /// characters are shown with INHERIT_ON_REVISE 0.
        /// </summary>
        public frmClassCharacterlink(ref Shared.Tools roTools, int iClsId, string sClsName)
        {
            InitializeComponent();
            oTools = roTools;
            if (iClsId > 0)
            {
                iClass_Id = iClsId;
                sCLass_Name = sClsName;
            };
        }

        #endregion

        #region Properties
        /// <summary>
        /// Setting this to 0 disables the LOV button. Load checks it only on the class path, after
        /// ClassCharLink has returned something other than -1.
        /// </summary>
        public int ShowLOVButton
        {
            get { return iShowLOVButton; }
            set { iShowLOVButton = value; }
        }
        #endregion

        #region Instances

        /// <summary>
        /// The default of 1 leaves the LOV button enabled.
        /// </summary>
        int iShowLOVButton = 1;
        /// <summary>
        /// 0 means no class. Load, viewLOV, validation and every save statement read this value.
        /// </summary>
        int iClass_Id = 0;
        int iInHeritOnRevise = 0;
        /// <summary>
        /// Result flag for the caller. Only bok_Click sets it true, and only after LinkClassChar
        /// returns 1; Cancel and a save that returns -1 leave it false.
        /// </summary>
        public bool Bok = false;
        string sCLass_Name = string.Empty;
        DataSet oDsNew = null;
        string sEmptyString = string.Empty;
        /// <summary>
        /// Grid data shared by the two load methods, the ROW_STATUS handlers, validation and
        /// LinkClassChar. Its first table holds one row per character, keyed by CHAR_ID.
        /// </summary>
        DataSet oDsChar = null;
        /// <summary>
        /// ROW_STATUS of the edited row as it was before the edit, upper-cased. CellValueChanging
        /// writes it and CellValueChanged reads it.
        /// </summary>
        string sOldValue = string.Empty;

        #endregion

        #region events
        private void frmClassCharacterlink_Load(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            int iRetVal = -1;
            string sErr = string.Empty;
            try
            {
                // The class name becomes the window title only when both a class id and a name
                // were given.
                if (iClass_Id > 0 && sCLass_Name != "")
                {
                    this.Text = sCLass_Name;
                }
                // With no class, only the unlinked list is loaded and iRetVal stays -1. So the
                // block below (SelectedChars, the LOV button state and the WEI setup) runs only
                // for a class whose ClassCharLink call did not return -1.
                if (iClass_Id <= 0)
                    LoadCharDetails();
                else
                    iRetVal = ClassCharLink(iClass_Id, ref sErr);
                if (iRetVal != -1)
                {
                    SelectedChars();

                    if (iShowLOVButton == 0)
                        button1.Enabled = false;

                    // CWEIManager is initialised with the module name, this form's name and the
                    // form itself. The text it returns in sMessage is not read afterwards.
                    Shared.CWEIManager oWEIMgr = null;
                    object oForm = null;
                    string sMessage = string.Empty;
                    oWEIMgr = new Shared.CWEIManager(ref oTools);
                    oForm = this;
                    oWEIMgr.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oForm, ref sMessage);
                }
            }
            catch (Exception)
            {
            }
            // The cursor is reset after the try/catch, so it goes back to the default even when
            // loading threw and the exception was swallowed.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

        }

        private void bcancel_Click(object sender, System.EventArgs e)
        {
            // Closing through Cancel leaves Bok false, so the caller knows nothing was saved.
            Bok = false;
            this.Close();
        }

        private void bok_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            int iRetVal = -1;
            string sErr = string.Empty;
            try
            {
                // EndCurrentEdit commits a value still held in an open cell editor, so the last
                // checkbox click reaches oDsChar before LinkClassChar reads it.
                xtlChDetails.EndCurrentEdit();
                iRetVal = LinkClassChar(iClass_Id, ref sErr);
                // A result of -1 keeps the dialog open so the user can correct the selection. A
                // result of 1 sets Bok, raises RefreshDisplay and then closes. Any other value
                // would do neither.
                if (iRetVal == -1)
                {
                    Bok = false;
                }
                else if (iRetVal == 1)
                {
                    Bok = true;
                    if (RefreshDisplay != null)
                    {
                        RefreshDisplay(this, new System.EventArgs());
                    }
                    this.Close();
                }
            }
            catch (Exception)
            {
            }
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Keeps ROW_STATUS in step with the tick box, using the status captured just before the
        /// edit. LinkClassChar later reads these codes to decide between insert, delete and update.
        /// </summary>
        private void xtlChDetails_CellValueChanged(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
        {
            string sErr = string.Empty;
            try
            {
                // EnableLOV runs first, so the column locks follow the row's new IS_SELECTED
                // value.
                EnableLOV(ref sErr);
                // Unticking a row: a linked row (O) becomes R and is deleted on save. A row added
                // in this session (A) goes back to N, so no insert is made for it.
                if (Convert.ToInt32(e.Node["IS_SELECTED"]) == 0)
                {
                    if (sOldValue.ToString() == "O")
                        e.Node["ROW_STATUS"] = "R";
                    if (sOldValue.ToUpper() == "A")
                        e.Node["ROW_STATUS"] = "N";
                }
                // Ticking a row: R goes back to O, N becomes A and is inserted on save, and a
                // blank status also becomes A. Worked case: a linked row unticked and ticked again
                // goes O, R, O, so LinkClassChar treats it as an update, not a delete.
                if (Convert.ToInt32(e.Node["IS_SELECTED"]) == 1)
                {
                    if (sOldValue.ToString().ToUpper() == "R")
                        e.Node["ROW_STATUS"] = "O";
                    if (sOldValue.ToString().ToUpper() == "N")
                        e.Node["ROW_STATUS"] = "A";
                    if (sOldValue.ToString().ToUpper() == "O")
                    {
                        e.Node["ROW_STATUS"] = "R";
                    }
                    else if (sOldValue.ToString().Trim() == "")
                    {
                        e.Node["ROW_STATUS"] = "A";
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs before the new value is stored. It keeps the row's current ROW_STATUS so
        /// CellValueChanged can choose the next status from it.
        /// </summary>
        private void xtlChDetails_CellValueChanging(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
        {
            try
            {
                sOldValue = e.Node["ROW_STATUS"].ToString().ToUpper();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Applies a filter that hides R and N rows to a copy of oDsNew. Because it works on a
        /// copy, the filter and the AcceptChanges calls leave the grid's bound table and its row
        /// states as they are.
        /// </summary>
        private void SelectedChars()
        {
            try
            {
                xtlChDetails.EndCurrentEdit();
                DataSet oDSCh = oDsNew.Copy();
                oDSCh.AcceptChanges();
                oDSCh.Tables[0].DefaultView.RowFilter = "ROW_STATUS <> 'R' AND ROW_STATUS <> 'N'";
                oDSCh.AcceptChanges();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens the list-of-values editor for the first selected grid row. It returns -1 when
        /// nothing is selected, when the character's LOV_TYPE is 0 or 2, when the lookup fails or
        /// finds no linking class, or when a row value cannot be converted. It returns 1 once the
        /// editor is shown.
        /// </summary>
        private int viewLOV(int clsId, ref string sErr)
        {
            int? iClsId = null;
            int? CharId = null;
            int? DataType = null;
            int iRetVal = -1;
            DataSet oDS = null;
            string sMsg = string.Empty;
            try
            {
                iClsId = clsId;
                if (xtlChDetails.Selection.Count <= 0)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_3220"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return iRetVal;
                }
                // CHAR_ID and DATA_TYPE go through Convert.ToInt32 on their text. An empty or
                // non-numeric value throws, the catch below takes it, and the method returns -1.
                CharId = Convert.ToInt32(xtlChDetails.Selection[0]["CHAR_ID"].ToString());
                DataType = Convert.ToInt32(xtlChDetails.Selection[0]["DATA_TYPE"].ToString());
                // Only characters whose LOV_TYPE is neither 0 nor 2 get an editor; otherwise the
                // M_3890 message explains why nothing opens.
                if (Convert.ToInt32(xtlChDetails.Selection[0]["LOV_TYPE"].ToString()) == 0 || Convert.ToInt32(xtlChDetails.Selection[0]["LOV_TYPE"].ToString()) == 2)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_3890"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return iRetVal;
                }
                string[] args = new string[1];
                // Checks that at least one class in the database links this character. A character
                // linked to no class has no CUSTOM_CLASS_CHAR_MSTR row, so M_4117 is shown instead
                // of the editor.
                args[0] = "*,select class_id from CUSTOM_CLASS_CHAR_MSTR where CHAR_ID = " + CharId;
                iRetVal = oTools.GetData(oTools.Native, args, ref oDS, ref sMsg);
                if (iRetVal == -1) return iRetVal;

                if (oDS.Tables[0].Rows.Count <= 0)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_4117"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return iRetVal;
                }

                // The editor opens modeless through Show, so this method returns 1 straight away
                // and the grid stays usable behind it. The editor's width and decimal settings
                // come from FIELD_SIZE and DECIMAL_SIZE of the same row.
                frmClassCharLov oCharLov = new frmClassCharLov(ref oTools, iClsId, CharId, DataType);
                oCharLov.StartPosition = FormStartPosition.CenterScreen;
                oCharLov.sDataType = xtlChDetails.Selection[0]["DATA_TYPE"].ToString();
                oCharLov.iWidth = Convert.ToInt32(xtlChDetails.Selection[0]["FIELD_SIZE"].ToString());
                oCharLov.iDecimel = Convert.ToInt32(xtlChDetails.Selection[0]["DECIMAL_SIZE"].ToString());
                oCharLov.Show();
                iRetVal = 1;
            }
            catch
            {
            }
            return iRetVal;
        }
        #endregion

        #region helper methods/functions
        /// <summary>
        /// Builds every statement first and runs them in a single ExecuteSQL call after the user
        /// confirms, so a conflict, a blocked delink or a "No" writes nothing. Returns -1 only when
        /// validation, the delink check or a failed batch stops the save. Every other path ends with 1 and the
        /// caller closes the dialog, including a caught exception or the user answering No.
        /// </summary>
        private int LinkClassChar(int clsId, ref string sErr)
        {
            int iRetVal = -1;
            int? iclID = null;
            string sMessage = string.Empty;
            string sCmd = string.Empty;
            string[] sArrErr = new string[1];
            System.Collections.ArrayList oAryList = new System.Collections.ArrayList();
            string[] sArr;
            int iAssigned = -1;
            DataRow[] oDr = null;
            string sCharIds = string.Empty;
            DataSet oDSChar = new DataSet();
            string strErrMsg = string.Empty;
            try
            {
                iclID = new Nullable<int>(clsId);
                // PostEditor pushes the active cell editor's value into the row, so the Select
                // calls below see the latest tick.
                xtlChDetails.PostEditor();

                int actionIns = -1;
                int actionDel = -1;
                int actionCharDel = -1;
                DataSet oCharSets = new DataSet();
                // Fills oCharSets with the distinct characters of every class that shares an
                // object type with this class. A failure here sets only strErrMsg and does not
                // stop the save.
                ListAllAssignedCharacters(iClass_Id, ref oCharSets, ref strErrMsg);
                // Validation runs before any statement is built, so a conflict stops the save with
                // nothing queued.
                if (ValidateClassCharLink(ref sErr) != 1)
                {
                    return -1;
                }
                // Rows ticked in this session (A and still selected) become inserts with
                // IS_OBSOLETE 0. The row's mandatory, multiple-LOV and inherit flags are each
                // passed through ConvertToInt.
                oDr = oDsChar.Tables[0].Select("ROW_STATUS='A' AND IS_SELECTED=1");
                for (int i = 0; i < oDr.Length; i++)
                {
                    sCmd = "INSERT INTO CUSTOM_CLASS_CHAR_MSTR (CLASS_ID,CHAR_ID,IS_OBSOLETE,IS_MANDATORY,MULTIPLE_LOV,INHERIT_ON_REVISE) VALUES( " + iclID + "," + oTools.ConvertToInt(oDr[i]["CHAR_ID"].ToString()) + ",0," + oTools.ConvertToInt(oDr[i]["IS_MANDATORY"].ToString()) + "," + oTools.ConvertToInt(oDr[i]["MULTIPLE_LOV"].ToString()) + "," + oTools.ConvertToInt(oDr[i]["INHERIT_ON_REVISE"].ToString()) + ")";
                    oAryList.Add(sCmd);
                    actionIns = 1;
                }

                // Rows marked R and no longer ticked form the delink set. The same array drives
                // both the check loop and the delete loop below.
                oDr = oDsChar.Tables[0].Select("ROW_STATUS='R' AND IS_SELECTED=0");

                for (int k = 0; k < oDr.Length; k++)
                {
                    // Each character is checked on its own together with the class id. The first
                    // check that returns rows shows them in a detail grid, without CHAR_ID and
                    // OBJECT_TYPE, and aborts before any delete is queued. So a delink that is
                    // blocked for one character removes nothing.
                    sArrErr[0] = "*,EXEC SP_VALIDATE_CLASS_CHARACTER_CAN_DELINK " + oTools.ConvertToInt(oDr[k]["CHAR_ID"].ToString()) + "," + iClass_Id;
                    iRetVal = oTools.GetData(oTools.Native, sArrErr, ref oDSChar, ref sErr);
                    if (oDSChar != null && oDSChar.Tables.Count > 0 && oDSChar.Tables[0].Rows.Count > 0)
                    {
                        oDSChar.Tables[0].Columns.Remove("CHAR_ID");
                        oDSChar.Tables[0].Columns.Remove("OBJECT_TYPE");

                        oTools.oIShowObj.ShowDetailErrorGrid(oDSChar, "CustomProperty", MsgManager.GetMessage("M_3778"));
                        return -1;
                    }
                }
                for (int i = 0; i < oDr.Length; i++)
                {
                    // Each delinked character gets two deletes: its class link, and that class's
                    // LOV entries for the character.
                    sCmd = "DELETE FROM CUSTOM_CLASS_CHAR_MSTR WHERE CLASS_ID = " + iclID + " AND CHAR_ID = " + oTools.ConvertToInt(oDr[i]["CHAR_ID"].ToString());
                    oAryList.Add(sCmd);
                    sCmd = "DELETE FROM CUSTOM_LOV_MSTR WHERE CLASS_ID = " + iClass_Id + " AND CHAR_ID = " + oTools.ConvertToInt(oDr[i]["CHAR_ID"].ToString());
                    oAryList.Add(sCmd);
                    // Example: delinking characters 5 and 9 from class 12 builds "5,9" and then
                    // EXEC CLEAR_CUSTOM_VALUES_CHAR 12 , N'5,9'. The stored values for all
                    // delinked characters are thus cleared in one call that comes after their
                    // deletes.
                    if (sCharIds.Length > 0)
                        sCharIds = sCharIds + ",";
                    sCharIds = sCharIds + oTools.ConvertToInt(oDr[i]["CHAR_ID"].ToString());
                    actionCharDel = 1;
                }
                if (sCharIds.Length > 0)
                {
                    sCharIds = " N'" + sCharIds + "'";
                    sCmd = " EXEC CLEAR_CUSTOM_VALUES_CHAR " + iclID + " , " + sCharIds;
                    oAryList.Add(sCmd);
                }

                // Every ticked row that was not newly added gets an UPDATE of its three flags,
                // whether or not they changed. Rows still marked O fall here.
                oDr = oDsChar.Tables[0].Select("ROW_STATUS<>'A' AND IS_SELECTED=1");
                for (int i = 0; i < oDr.Length; i++)
                {
                    sCmd = "UPDATE CUSTOM_CLASS_CHAR_MSTR SET MULTIPLE_LOV=" + oTools.ConvertToInt(oDr[i]["MULTIPLE_LOV"].ToString()) + ", IS_MANDATORY = " + oTools.ConvertToInt(oDr[i]["IS_MANDATORY"].ToString()) + ", INHERIT_ON_REVISE = " + oTools.ConvertToInt(oDr[i]["INHERIT_ON_REVISE"].ToString()) + " WHERE CHAR_ID=" + oTools.ConvertToInt(oDr[i]["CHAR_ID"].ToString()) + " AND CLASS_ID=" + iclID;
                    oAryList.Add(sCmd);
                }

                // When the class is already assigned (CheckClassIsAssigned above 0) and characters
                // are being removed, the user must confirm. The message is CheckClassIsAssigned's
                // own text when only removing, and M_3527 when also adding. Answering No returns 1
                // with nothing executed.
                Custom oClass = new Custom(ref oTools);
                iAssigned = oClass.CheckClassIsAssigned(iclID.Value, ref sMessage);
                if (iAssigned > 0 && actionIns == -1 && actionCharDel == 1)
                {
                    if (MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return 1;
                    }
                }
                else if (iAssigned > 0 && actionIns == 1 && actionCharDel == 1)
                {
                    if (MessageBox.Show(MsgManager.GetMessage("M_3527"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return 1;
                    }
                }


                // The queued statements go to ExecuteSQL as one array. A result of -1 shows
                // strErrMsg and returns -1, so the dialog stays open.
                sArr = new string[oAryList.Count];
                sArrErr = new string[sArr.Length];
                oAryList.CopyTo(sArr);

                if (sArr.Length > 0)
                {
                    iRetVal = oTools.ExecuteSQL(oTools.Native, sArr, ref sArrErr, ref strErrMsg);
                    if (iRetVal == -1)
                    {
                        MessageBox.Show(strErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return -1;
                    }
                }
                else
                {
                    if (actionIns != 1 && actionDel == 1 && iAssigned == 1)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_7895"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }



                // iRetVal here comes from ExecuteSQL. When nothing was queued it still holds the
                // last delink check's result or its starting -1, so with no changes and no delink
                // M_571 is skipped, yet the method still returns 1.
                if (iRetVal != -1)
                {

                    MessageBox.Show(MsgManager.GetMessage("M_571"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                // Runs only after a batch ran and returned 1. It sends one
                // ManageObjectCustomProperty post per added character (OPERATION_ID 0) and one per
                // removed character (OPERATION_ID 2), each with object id and type -1 and only the
                // class id in its link.
                if (sArr.Length > 0 && iRetVal == 1)
                {
                    cWebAPI oAPI = new cWebAPI(ref oTools);
                    oDr = oDsChar.Tables[0].Select("ROW_STATUS='A' AND IS_SELECTED=1");
                    if (oDr != null && oDr.Length > 0)
                    {
                        for (int i = 0; i < oDr.Length; i++)
                        {
                            ProcessResponse proResponse = new ProcessResponse();
                            CustomCharClassObjectLinkMasterRequest charRequest = new CustomCharClassObjectLinkMasterRequest();
                            CustomCharClassObjectLinkMaster charClass = new CustomCharClassObjectLinkMaster()
                            {
                                OBJECT_ID = -1,
                                OBJECT_TYPE = -1,
                                OPERATION_ID = 0,
                                PROCESS_ID = 1,
                                customCharClassLinks = new System.Collections.Generic.List<CustomCharClassLinks>() { new CustomCharClassLinks() { OPERATION_ID = 0,CLASS_ID= Convert.ToInt32(iclID) } }
                            };
                            charRequest.classObjectLinkMaster = new System.Collections.Generic.List<CustomCharClassObjectLinkMaster>();
                            charRequest.classObjectLinkMaster.Add(charClass);
                            charRequest.Token = oTools.sToken;
                            proResponse = oAPI.Post<CustomCharClassObjectLinkMasterRequest, ProcessResponse>("CustomProperties/ManageObjectCustomProperty", charRequest);
                            // An empty token in the response is taken as an expired session.
                            // Relogin is tried once and, if it returns 1, the same request is sent
                            // again with the refreshed oTools.sToken. No other part of the
                            // response is checked.
                            if (proResponse != null && proResponse.Token.ToString().Length == 0)
                            {
                                string sToken = string.Empty;
                                if (oTools.Relogin(ref sToken) == 1)
                                {
                                    charRequest.Token = oTools.sToken;
                                    proResponse = oAPI.Post<CustomCharClassObjectLinkMasterRequest, ProcessResponse>("CustomProperties/ManageObjectCustomProperty", charRequest);
                                }
                            }
                        }
                    }
                    oDr = oDsChar.Tables[0].Select("ROW_STATUS='R' AND IS_SELECTED=0");
                    if (oDr != null && oDr.Length > 0)
                    {
                        for (int i = 0; i < oDr.Length; i++)
                        {
                            ProcessResponse proResponse = new ProcessResponse();
                            CustomCharClassObjectLinkMasterRequest charRequest = new CustomCharClassObjectLinkMasterRequest();
                            CustomCharClassObjectLinkMaster charClass = new CustomCharClassObjectLinkMaster()
                            {
                                OBJECT_ID = -1,
                                OBJECT_TYPE = -1,
                                OPERATION_ID = 2,
                                PROCESS_ID = 1,
                                customCharClassLinks = new System.Collections.Generic.List<CustomCharClassLinks>() { new CustomCharClassLinks() { OPERATION_ID = 2,CLASS_ID= Convert.ToInt32(iclID) } }
                            };
                            charRequest.classObjectLinkMaster = new System.Collections.Generic.List<CustomCharClassObjectLinkMaster>();
                            charRequest.classObjectLinkMaster.Add(charClass);
                            charRequest.Token = oTools.sToken;
                            proResponse = oAPI.Post<CustomCharClassObjectLinkMasterRequest, ProcessResponse>("CustomProperties/ManageObjectCustomProperty", charRequest);
                            // Same expired-token handling as for added characters: one Relogin,
                            // then a single resend with the new token.
                            if (proResponse != null && proResponse.Token.ToString().Length == 0)
                            {
                                string sToken = string.Empty;
                                if (oTools.Relogin(ref sToken) == 1)
                                {
                                    charRequest.Token = oTools.sToken;
                                    proResponse = oAPI.Post<CustomCharClassObjectLinkMasterRequest, ProcessResponse>("CustomProperties/ManageObjectCustomProperty", charRequest);
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            iRetVal = 1;
            return iRetVal;
        }

        /// <summary>
        /// This method will takes all the assigned characters for classes which belongs to same obj types.
        /// </summary>
        private void ListAllAssignedCharacters(int iClassId, ref DataSet oDSChars, ref string rsErr)
        {
            string[] sql = new string[1];
            string strErrMsg = string.Empty;
            int iRetVal = 1;
            try
            {
                // Three nested lookups: the object types linked to this class, then every class
                // linked to any of those types, then the distinct CHAR_IDs of those classes. A
                // character therefore appears once, however many classes share it.
                sql[0] = "*,select distinct char_id from CUSTOM_CLASS_CHAR_MSTR where class_id in(select distinct class_id from CUSTOM_OBJ_TYPE_CLASS_LINK where obj_type_id in(select obj_type_id from CUSTOM_OBJ_TYPE_CLASS_LINK where class_id=" + iClassId + "))";
                iRetVal = oTools.GetData(oTools.Native, sql, ref oDSChars, ref strErrMsg);
                if (iRetVal == -1)
                {
                    // A -1 from GetData is turned into an exception, so the failure is logged and
                    // reported back through rsErr.
                    throw (new Exception(strErrMsg));
                }


            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
        }


        /// <summary>
        /// Blocks linking a ticked character that another class already uses on an object type this
        /// class is also linked to. It returns 1 when there is no data, nothing is ticked or no
        /// conflict remains. It returns -1 on a conflict or on any error; errors are also logged
        /// and put in sErr.
        /// </summary>
        private int ValidateClassCharLink(ref string sErr)
        {
            int iRetVal = -1;
            string[] args = new string[1];
            DataSet oDSCharErr = null;
            string sCharIds = string.Empty;
            DataRow[] oDr = null;
            try
            {
                if (oDsChar == null || oDsChar.Tables.Count == 0 || oDsChar.Tables[0].Rows.Count == 0) return 1;

                oDr = oDsChar.Tables[0].Select("IS_SELECTED=1");
                if (oDr == null || oDr.Length == 0) return 1;
                // Example: ticked CHAR_IDs 3 and 7 give "3,7", which fills both IN ({1}) clauses.
                // {0} is the class id, used to find the shared object types and to leave out this
                // class's own links.
                for (int i = 0; i < oDr.Length; i++)
                {
                    if (sCharIds.Length > 0)
                        sCharIds = sCharIds + ",";
                    sCharIds = sCharIds + oTools.ConvertToInt(oDr[i]["CHAR_ID"].ToString());
                }

                if (sCharIds.Length > 0)
                {
                    // The first half reports conflicts for object types 0 to 5, 8 and 14, named
                    // from GENEALOGY. The second half covers types above 14; it gives types 20,
                    // 23, 33, 34, 35 and 41 fixed labels and takes their descriptions from the
                    // matching master tables.
                    args[0] = String.Format(@"*,SELECT DISTINCT CL.OBJ_TYPE,CL.OBJ_TYPE_ID,
                                 G.LEVEL_CODE AS [Object Type],CASE WHEN ISNULL(G1.GENEALOGY_STRING,'')<>''  THEN G1.GENEALOGY_STRING ELSE G.LEVEL_CODE END AS Object 
                                ,CM1.CLASS_NAME [Class Name],  CM.CHAR_NAME [Character Name]
                                FROM CUSTOM_OBJ_TYPE_CLASS_LINK CL
                                INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCM ON CCM.CLASS_ID=	CL.CLASS_ID
                                INNER JOIN CUSTOM_CHAR_MSTR CM ON CM.CHAR_ID=CCM.CHAR_ID
                                INNER JOIN CUSTOM_CLASS_MSTR CM1 ON CM1.CLASS_ID=CCM.CLASS_ID
                                INNER JOIN GENEALOGY G ON G.OBJECT= OBJ_TYPE AND  G.OBJECT IN(0,1,2,3,4,5,8,14) and g.Level_number=-1

                                INNER JOIN GENEALOGY G1 ON G1.OBJECT= OBJ_TYPE AND  G1.OBJECT IN(0,1,2,3,4,5,8,14) AND G1.GENO_KEY=CL.OBJ_TYPE_ID
                                WHERE  OBJ_TYPE_ID IN(SELECT OBJ_TYPE_ID FROM CUSTOM_OBJ_TYPE_CLASS_LINK WHERE CLASS_ID={0})
                                AND CCM.CHAR_ID IN ({1}) AND CL.CLASS_ID<>{0}
                                UNION
                                SELECT DISTINCT CL.OBJ_TYPE,CL.OBJ_TYPE_ID,
                                CASE WHEN  OBJ_TYPE=20 THEN 'Users' ELSE 
                                CASE WHEN  OBJ_TYPE=23 THEN 'Transmittal Type' ELSE  
                                CASE WHEN  OBJ_TYPE=33 THEN 'Project Type' ELSE 
                                CASE WHEN  OBJ_TYPE=34 THEN 'System' ELSE  
                                CASE WHEN  OBJ_TYPE=35 THEN 'BOM Usage' ELSE 
                                CASE WHEN  OBJ_TYPE=41 THEN 'Submittal Type' ELSE
                                '' END END END END END END AS  [Object Type],
                                CASE WHEN ISNULL(TM.TRANS_TYPE_ID,0)<>0 THEN TM.TRANS_DESC ELSE 
                                CASE WHEN ISNULL(O.ID,0)<>0 THEN O.DESCR ELSE 
                                CASE WHEN ISNULL(PG.GROUP_ID,0)<>0 THEN PG.GROUP_DESC ELSE 
                                CASE WHEN ISNULL(OT.ORDER_TYPE_ID,0)<>0 THEN OT.ORDER_TYPE_DESC ELSE 

                                CASE WHEN ISNULL(BU.BOM_USAGE_ID,0)<>0 THEN BU.BOM_USAGE_DESC ELSE
                                CASE WHEN ISNULL(O.ID,-1)>= 0 THEN O.DESCR ELSE   
                                '' END END END END END END AS Object ,CM1.CLASS_NAME [Class Name] ,CM.CHAR_NAME [Character Name]
                                FROM CUSTOM_OBJ_TYPE_CLASS_LINK CL
                                INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCM ON CCM.CLASS_ID=	CL.CLASS_ID
                                INNER JOIN CUSTOM_CHAR_MSTR CM ON CM.CHAR_ID=CCM.CHAR_ID
                                INNER JOIN CUSTOM_CLASS_MSTR CM1 ON CM1.CLASS_ID=CCM.CLASS_ID
                                LEFT JOIN TRANSMITTAL_TYPE_MSTR TM ON TM.TRANS_TYPE_ID=CL.OBJ_TYPE_ID  and OBJ_TYPE in(23,41)
                                LEFT JOIN DOC_ORG_MSTR O ON O.ID=CL.OBJ_TYPE_ID  and OBJ_TYPE =20
                                LEFT JOIN PART_GROUP_MSTR PG ON PG.GROUP_ID=CL.OBJ_TYPE_ID  and OBJ_TYPE =34
                                LEFT JOIN ORDER_TYPE_MSTR OT ON OT.ORDER_TYPE_ID=CL.OBJ_TYPE_ID  and OBJ_TYPE =33
                                LEFT JOIN BOM_USAGE_MASTER BU ON BU.BOM_USAGE_ID=CL.OBJ_TYPE_ID  and OBJ_TYPE =35
                                WHERE CL.OBJ_TYPE >14   AND  OBJ_TYPE_ID IN(SELECT OBJ_TYPE_ID FROM CUSTOM_OBJ_TYPE_CLASS_LINK WHERE CLASS_ID={0})
                                AND CCM.CHAR_ID IN ({1}) AND CL.CLASS_ID<>{0}
                                ORDER By OBJ_TYPE ,OBJECT ,CLASS_NAME,CHAR_NAME", iClass_Id, sCharIds);

                    iRetVal = oTools.GetData(oTools.Native, args, ref oDSCharErr, ref sErr);
                    if (iRetVal == -1)
                    {
                        throw (new Exception(sErr));
                    }
                    if (oDSCharErr != null && oDSCharErr.Tables.Count > 0 && oDSCharErr.Tables[0].Rows.Count > 0)
                    {
                        // Rows whose Object came out empty, where no description matched, are
                        // dropped, so they never cause a refusal.
                        oDr = oDSCharErr.Tables[0].Select("OBJECT=''");
                        if (oDr.Length > 0)
                        {
                            for (int i = oDr.Length - 1; i >= 0; i--)
                            {
                                oDSCharErr.Tables[0].Rows.Remove(oDr[i]);
                            }
                            oDSCharErr.Tables[0].AcceptChanges();
                        }
                        if (oDSCharErr.Tables[0].Rows.Count > 0)
                        {
                            // The id columns are removed before display. The user may choose to
                            // see the grid, but the link is refused either way.
                            oDSCharErr.Tables[0].Columns.Remove("OBJ_TYPE");
                            oDSCharErr.Tables[0].Columns.Remove("OBJ_TYPE_ID");
                            if (MessageBox.Show("Failed to link characters. Some of the selected characters are already assigned to different objects. Do you want to see the details?", oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                oTools.oIShowObj.ShowErrorGrid(oDSCharErr, "Character already linked to objects are displayed below.");
                            }
                            return -1;
                        }
                    }
                }
                return 1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties");
                }
                catch { }
                return -1;
            }
        }

        /// <summary>
        /// Looks for a class, linked on object type 0 to a genealogy key that this form's class
        /// (the iClass_Id field) also uses, that links iCharId. It returns 1 when there is none.
        /// Otherwise it returns -1 with sErr naming the first match's genealogy string and
        /// character name; a failed query also gives -1.
        /// </summary>
        private int CheckSameGenealogyExists(int iClassId, int iCharId, ref string sErr)
        {
            int iRetVal = -1;
            string[] sqlArray = new string[1];
            DataSet dsET = null;
            try
            {
                sqlArray[0] = @"*, SELECT CUSTOMCHARNAME.char_name 
                                       ,CA.genealogy_string 
                                FROM   custom_obj_type_class_link COC 
                                       CROSS apply (SELECT CC.char_id 
                                                    FROM   custom_class_char_mstr CC 
                                                    WHERE  CC.class_id = COC.class_id 
                                                           AND CC.char_id = " + iCharId.ToString() + @") CUSTOMCHARID 
                                       CROSS apply(SELECT char_name 
                                                   FROM   custom_char_mstr CCM 
                                                   WHERE  CCM.char_id = CUSTOMCHARID.char_id) CUSTOMCHARNAME 
                                       CROSS apply(SELECT G.gen_str_disp_style_code_descr AS GENEALOGY_STRING 
                                                          ,G.geno_key 
                                                   FROM   genealogy G 
                                                   WHERE  G.geno_key = COC.obj_type_id) CA 
                                WHERE  obj_type = 0 
                                       AND EXISTS(SELECT 1 
                                                  FROM   custom_obj_type_class_link COC1 
                                                  WHERE  COC1.class_id = " + iClass_Id.ToString() + @" 
                                                         AND COC1.obj_type_id = CA.geno_key) ";

                if (oTools.GetData(oTools.Native, sqlArray, ref dsET, ref sErr) != 1)
                    throw (new ApplicationException(sErr));

                if (dsET != null && dsET.Tables.Count > 0 && dsET.Tables[0].Rows.Count > 0)
                {
                    throw (new ApplicationException("Failed to assign custom property. In the genealogy " + dsET.Tables[0].Rows[0]["genealogy_string"].ToString()
                        + " , selected custom property (" + dsET.Tables[0].Rows[0]["char_name"].ToString() + ") is already assigned to a different class."));
                }
                else
                {
                    iRetVal = 1;
                }
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
            }

            return iRetVal;
        }

        /// <summary>
        /// Looks up iCharId in a CHAR_ID list such as ListAllAssignedCharacters fills. It returns 1
        /// when found, 0 when absent or when the set is empty, and -1 after logging an error.
        /// </summary>
        private int CheckCharacterExists(int iCharId, ref DataSet oDSChars, ref string rsErr)
        {
            try
            {
                if (oDSChars != null && oDSChars.Tables.Count > 0 && oDSChars.Tables[0].Rows.Count > 0)
                {
                    // CHAR_ID is made the primary key so Rows.Find can search by value. Setting
                    // the key throws if the column holds duplicates or nulls, and that case ends
                    // in the catch.
                    oDSChars.Tables[0].PrimaryKey = new DataColumn[] { oDSChars.Tables[0].Columns["CHAR_ID"] };
                    DataRow oDRCheck = null;
                    oDRCheck = oDSChars.Tables[0].Rows.Find(iCharId);
                    if (oDRCheck != null && oDRCheck["CHAR_ID"].ToString() != string.Empty)
                    {
                        return 1;
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties");
                }
                catch { }
                return -1;
            }
        }

        /// <summary>
        /// Used when no class was given. It binds every character joined to its object-type link,
        /// all unticked with ROW_STATUS and ROW_STATUS_ORG 'N' and MULTIPLE_LOV seeded from
        /// LOV_TYPE. FIELD_TYPE_NAME is derived from DATA_TYPE: 0 and 2 give Number, 1 gives Text,
        /// 3 gives Date, anything else is blank.
        /// </summary>
        private void LoadCharDetails()
        {
            int iRetVal = -1;
            string strErrMsg = string.Empty;
            string sqlFormat = "*,Select CM.CHAR_ID,CM.CHAR_NAME,COT.FIELD_NAME,CM.DATA_TYPE,CM.FIELD_SIZE,CM.DECIMAL_SIZE,CM.IS_MANDATORY, CM.LOV_TYPE,CM.DEFAULT_VALUE,CM.TABLE_ID,0 AS IS_SELECTED,'N' as ROW_STATUS,'N' as ROW_STATUS_ORG,CM.LOV_TYPE as MULTIPLE_LOV  , case  when DATA_TYPE=0 then 'Number' when DATA_TYPE=1 then 'Text' when DATA_TYPE=2 then  'Number'    when DATA_TYPE=3  then 'Date' else '' end  as FIELD_TYPE_NAME  from CUSTOM_CHAR_MSTR CM INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CM.CHAR_ID = COT.CHAR_ID ";
            string[] strArr = new string[1];
            strArr[0] = sqlFormat;
            try
            {
                iRetVal = oTools.GetData(oTools.Native, strArr, ref oDsChar, ref strErrMsg);
                if (iRetVal != -1)
                {
                    oDsChar.Tables[0].PrimaryKey = new DataColumn[] { oDsChar.Tables[0].Columns["CHAR_ID"] };
                    // The table itself, not a view, becomes the tree's data source, with CHAR_ID
                    // as its key field.
                    xtlChDetails.DataSource = oDsChar.Tables[0];
                    xtlChDetails.KeyFieldName = "CHAR_ID";
                    // The caption is set to a single space, so the tick column shows no header
                    // text.
                    xtlChDetails.Columns["IS_SELECTED"].Caption = ((char)32).ToString();                    
                }
            }
            catch { }
        }
        /// <summary>
        /// Binds every character with its state for class iClID through a left join. Linked
        /// characters come in ticked, with ROW_STATUS 'O' and their stored flags. The rest come in
        /// unticked, with 'N' and defaults. It returns -1 only when GetData returns -1; otherwise
        /// 1, including when iClID is not positive or an exception was caught.
        /// </summary>
        private int ClassCharLink(int iClID, ref string sErr)
        {
            int iRetVal = -1;
            string sqlFormat = string.Empty;
            DataSet oDSChar = new DataSet();
            string[] sqlArray = new string[1];
            try
            {
                if (iClID > 0)
                {
                    // Example: with iInHeritOnRevise 1 and class 12, an unlinked character reads
                    // IS_SELECTED 0, ROW_STATUS N, INHERIT_ON_REVISE 1 and the character's own
                    // IS_MANDATORY. A linked character keeps the values stored in its link row.
                    sqlArray[0] = "*, SELECT " +
                        " CASE WHEN CCM.CLASS_ID IS NULL THEN 0 ELSE 1 END IS_SELECTED," +
                        " CASE WHEN CCM.CLASS_ID IS NULL THEN 'N' ELSE 'O' END ROW_STATUS," +
                              " CM.CHAR_ID,CM.CHAR_NAME,CM.DATA_TYPE,CM.FIELD_SIZE,CM.DECIMAL_SIZE,ISNULL(CCM.IS_MANDATORY,CM.IS_MANDATORY) IS_MANDATORY, CM.LOV_TYPE,CM.DEFAULT_VALUE,CM.TABLE_ID," +
                        " ISNULL(CCM.MULTIPLE_LOV,CM.LOV_TYPE) MULTIPLE_LOV," +
                        " ISNULL(CCM.INHERIT_ON_REVISE," + iInHeritOnRevise + ") INHERIT_ON_REVISE , " +
                        @"  case
                        when CM.DATA_TYPE=0 then 'Number'
                        when CM.DATA_TYPE=1 then 'Text'
                        when CM.DATA_TYPE=2 then  'Number'
                        when CM.DATA_TYPE=3  then 'Date'
                        else '' end  as FIELD_TYPE_NAME 
                        FROM CUSTOM_CHAR_MSTR CM
                        LEFT OUTER JOIN CUSTOM_CLASS_CHAR_MSTR CCM ON CCM.CHAR_ID = CM.CHAR_ID AND CCM.CLASS_ID = " + iClID;

                    iRetVal = oTools.GetData(oTools.Native, sqlArray, ref oDsChar, ref sErr);
                    if (iRetVal == -1) return iRetVal;
                    // The primary key on CHAR_ID lets rows be matched by character id; each
                    // character appears once because the join is limited to one class.
                    oDsChar.Tables[0].PrimaryKey = new DataColumn[] { oDsChar.Tables[0].Columns["CHAR_ID"] };
                    xtlChDetails.KeyFieldName = "CHAR_Id";
                    // Bound through DefaultView, so Select calls on the underlying table in
                    // LinkClassChar and ValidateClassCharLink see the same edited rows.
                    xtlChDetails.DataSource = oDsChar.Tables[0].DefaultView;
                }
            }
            catch
            {
            }
            iRetVal = 1;
            return iRetVal;
        }
        #endregion
        #region " Button actions "

        private void btnselected_Click(object sender, EventArgs e)
        {
            try
            {
                SelectedChars();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Opens the LOV editor for the selected row through viewLOV. The return value is not used
        /// here, because viewLOV shows its own messages.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            int iRetVal = -1;
            string sErr = string.Empty;
            try
            {
                if (iClass_Id > 0 && sCLass_Name != "")
                {
                    this.Text = sCLass_Name;
                }
                iRetVal = viewLOV(iClass_Id, ref sErr);
            }
            catch
            {
            }
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Raised by bok_Click after a save returns 1 and before Close, so subscribers run after
        /// the batch has been executed.
        /// </summary>
        public event EventHandler RefreshDisplay;
        #endregion

        /// <summary>
        /// Sets which grid columns accept edits, based on the first selected node. A ticked row may
        /// edit mandatory and inherit-on-revise, and MULTIPLE_LOV as well only when LOV_TYPE is 1;
        /// an unticked row may edit none of the three. It returns 1, or -1 after logging an
        /// exception into sErr.
        /// </summary>
        private int EnableLOV(ref string sErr)
        {
            DataTable dtReturn = new DataTable();

            try
            {
                // With no selection the current column settings are left as they are.
                if (xtlChDetails.Selection.Count > 0)
                {
                    // Column options apply to the whole grid, not to one row, which is why this is
                    // worked out again on focus change, on value change and on the checkbox
                    // clicks.
                    if (oTools.ConvertToInt(xtlChDetails.Selection[0]["IS_SELECTED"].ToString()) == 1)
                    {
                        treeListColumnMANDATORY.OptionsColumn.AllowEdit = true;
                        tlcInheritOnRevision.OptionsColumn.AllowEdit = true;

                        if (oTools.ConvertToInt(xtlChDetails.Selection[0]["LOV_TYPE"].ToString()) == 1)
                        {
                            tlcMultipleSelection.OptionsColumn.AllowEdit = true;
                        }
                        else
                        {
                            tlcMultipleSelection.OptionsColumn.AllowEdit = false;
                        }

                    }
                    else
                    {
                        tlcMultipleSelection.OptionsColumn.AllowEdit = false;
                        treeListColumnMANDATORY.OptionsColumn.AllowEdit = false;
                        tlcInheritOnRevision.OptionsColumn.AllowEdit = false;
                    }

                }


                return 1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Document");
                }
                catch { }
                return -1;
            }
            finally
            {
                dtReturn = null;
            }
        }

        /// <summary>
        /// Clicking the multi-select checkbox runs EnableLOV again, so the column locks once more
        /// if the row's LOV_TYPE is not 1.
        /// </summary>
        private void rpiMultiSelect_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            try
            {
                EnableLOV(ref sErr);
            }
            catch{ }
        }

        /// <summary>
        /// Each focus change works out the column locks again for the newly selected row.
        /// </summary>
        private void xtlChDetails_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            string sErr = string.Empty;
            try
            {
                EnableLOV(ref sErr);
            }
            catch { }   
        }

        /// <summary>
        /// For an unticked row, INHERIT_ON_REVISE is set back to 0 and the column is locked, so an
        /// unlinked character carries no inherit flag into the save. For a ticked row the column
        /// simply stays editable.
        /// </summary>
        private void rpiInheritOnRevision_Click(object sender, EventArgs e)
        {
            try
            {
                if (xtlChDetails.Selection.Count > 0)
                {
                    if (oTools.ConvertToInt(xtlChDetails.Selection[0]["IS_SELECTED"].ToString()) == 1)
                    {
                        tlcInheritOnRevision.OptionsColumn.AllowEdit = true;
                    }
                    else
                    {
                        xtlChDetails.Selection[0]["INHERIT_ON_REVISE"] = 0;
                        tlcInheritOnRevision.OptionsColumn.AllowEdit = false;
                    }

                }
            }
            catch { }

        }

    }

}
