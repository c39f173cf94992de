/*
 * Lets a user link custom-property classes to one object of a chosen kind. Picking a kind in
 * cboObjectType fills either the xtlExplorer genealogy tree or the flat xtlObjectType list.
 * Focusing a node or item loads its assigned classes into grdClassChar through the working copy
 * oDsClassAssignedTonode, and checkbox edits mark ROW_STATUS. btnOk_Click turns the marked rows
 * into SQL commands, then web API link and unlink posts, then workflow-link rows. The workflow
 * link label opens frmWorkFlowClassLink and keeps its edited rows in oDsWorkFlowLink until OK
 * writes them. Callers set EditObject, EditGenKey and CalledForEdit before the form loads to
 * preselect an object.
 */
using System;
using System.Drawing;
using System.IO;
using System.Collections;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Nucleus_GateWay;
using WBizLogics;
using FileManager;
using Services;
using System.Collections.Generic;
using WMsg;
using Nucleus_GateWay.Utilities;
using Nucleus_GateWay.Masters;

namespace CustomProperties
{
    /// <summary>
    /// Shown as a dialog. DialogResult becomes OK only at the end of btnOk_Click's save path, and
    /// btnCancel carries Cancel. AcceptButton and CancelButton map Enter and Escape to those two
    /// buttons.
    /// </summary>
    public class frmCustomObjectClassLink : System.Windows.Forms.Form
    {
        #region Variables
       /// <summary>
       /// Shared tools instance received by reference in the constructor. It supplies GetData,
       /// ExecuteSQL, error logging, status messages, the login name and the session token, and it
       /// is handed on to every helper built here: FileManager, Custom, Functions, cWebAPI,
       /// CWEIManager and CCustomProperties.
       /// </summary>
       private Shared.Tools oTools;
        /// <summary>
        /// Working copy of the class rows for the focused node or list item, and the grid's data
        /// source, so checkbox edits land here. Both focus handlers replace it. btnOk_Click and the
        /// workflow link read IS_SELECTED, ROW_STATUS, CLASS_ID and CLASS_NAME from Tables[0] and
        /// characteristics from Tables[1]. It has no tables until something is focused, which
        /// btnOk_Click tests first.
        /// </summary>
        DataSet oDsClassAssignedTonode = new DataSet();
        /// <summary>
        /// Workflow-link rows for one object, fetched by GetWFDetails and edited in
        /// frmWorkFlowClassLink. OBJ_TYPE_ID in its first row identifies the owning object, and
        /// both focus handlers replace it with an empty set when a different object is focused.
        /// btnOk_Click writes these rows to CUSTOM_CLASS_WORKFLOW_LINK.
        /// </summary>
        DataSet oDsWorkFlowLink = new DataSet(); 
        /// <summary>
        /// Snapshot of oDsWorkFlowLink taken just before the workflow dialog opens. It is restored
        /// when that dialog is cancelled without fewer rows than it was given.
        /// </summary>
        DataSet oDsWF = null;       
        /// <summary>
        /// GENO_KEY of the focused explorer node, set in xtlExplorer_FocusedNodeChanged. It is null
        /// until a tree node is focused. For tree kinds it is the object id in the link commands,
        /// the web API requests and the workflow-link write.
        /// </summary>
        private System.Nullable<int> iGenKey = null;
        /// <summary>
        /// Module code of the kind chosen in cboObjectType, set at the top of each case in
        /// cboObjectType_SelectedIndexChanged. It is passed into every link command and web API
        /// request, and it is null until a kind is chosen.
        /// </summary>
        private System.Nullable<int> iObjectType = null;
        /// <summary>
        /// IS_SELECTED of the first selected grid row, captured in gvClasses_CellValueChanging and
        /// read by gvClasses_CellValueChanged.
        /// </summary>
        private int iStatus = 0;
        /// <summary>
        /// Key of the node or item to focus when the form opens for edit, set through EditGenKey
        /// and used only in Load.
        /// </summary>
        private int iEditGenKey = 0;
        /// <summary>
        /// When this is 1, Load focuses iEditGenKey. Any other value makes Load expand the first
        /// explorer root instead.
        /// </summary>
        private int iCalledForEdit = 0;
        /// <summary>
        /// Combo position that Load derives from EditObject. It stays null when EditObject is empty
        /// or matches no known name.
        /// </summary>
        private System.Nullable<int> iCboSelectedIndex = null;
        /// <summary>
        /// Name of the object kind the caller wants preselected. Load compares it in upper case
        /// against fixed names and combo texts.
        /// </summary>
        private string sEditObject = string.Empty;


        /// <summary>
        /// Genealogy tree for the tree kinds. Nodes link through GENO_KEY and PARENT_GENO_KEY, and
        /// icons come from IMAGE_INDEX in imgImages16.
        /// </summary>
        private DevExpress.XtraTreeList.TreeList xtlExplorer;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcGenoKey;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcParentGenoyKey;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLevelNumber;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcObject;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLevelCode;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLevelDescr;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn10;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Drop-down list of object kinds. The designer fills it from resources, Load removes Part
        /// and BOM entries when those integrations are off, and CheckModuleLicenseDetails appends
        /// licensed kinds at the end.
        /// </summary>
        private System.Windows.Forms.ComboBox cboObjectType;
        /// <summary>
        /// Small icon list used as the explorer's SelectImageList. The designer loads twenty
        /// images, keys 0 to 19, and the genealogy fills append downloaded icons after them, so on
        /// the first fill the first appended icon gets index 20.
        /// </summary>
        public System.Windows.Forms.ImageList imgImages16;
        /// <summary>
        /// Large icon list. The genealogy fills append large icons here in step with the small
        /// ones, but no tree binds to it.
        /// </summary>
        public System.Windows.Forms.ImageList imgImages32;
        /// <summary>
        /// Class grid. Its main view gvClasses lists classes, and its detail level gridView3 shows
        /// characteristics through a relation named ClassChar, so the bound data set needs that
        /// relation for details to appear.
        /// </summary>
        private DevExpress.XtraGrid.GridControl grdClassChar;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        /// <summary>
        /// Class view whose IS_SELECTED column is the only editable one. CellValueChanging and
        /// CellValueChanged keep ROW_STATUS in line with the checkbox.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView gvClasses;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn14;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn15;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        /// <summary>
        /// Checkbox editor that stores 1 and 0 in IS_SELECTED. chkSelect_EditValueChanging can veto
        /// a change to 1 on an obsolete class.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit chkSelect;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.ComponentModel.IContainer components = null;
        
        #endregion
        #region Declaration Section
        /// <summary>
        /// Write-only. When CalledForEdit is 1, Load looks this value up as GENO_KEY in the tree or
        /// as ID in the flat list.
        /// </summary>
        public int EditGenKey
        {
            set
            {
                this.iEditGenKey = value;
            }
        }

        /// <summary>
        /// Load turns this name into a combo position. An empty value leaves the combo unselected,
        /// so nothing is filled until the user picks a kind.
        /// </summary>
        public string EditObject
        {
            get
            {
                return this.sEditObject;
            }
            set
            {
                this.sEditObject = value;
            }
        }
        /// <summary>
        /// Write-only. Set it to 1, together with EditObject and EditGenKey, to open the form
        /// focused on an existing object.
        /// </summary>
        public int CalledForEdit
        {
            set
            {
                this.iCalledForEdit = value;
            }
        }
        /// <summary>
        /// Flat list shown in place of xtlExplorer for kinds whose items come from a master table
        /// or from top-level genealogy rows. Each bound row carries ID, DESCR and ROW_STATUS, and
        /// it is keyed on ID.
        /// </summary>
        private DevExpress.XtraTreeList.TreeList xtlObjectType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcrow;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDesc;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLevelCodeDispString;
        /// <summary>
        /// cboObjectType_SelectedIndexChanged enables this only for DOCUMENT, TASK, PART, CHANGE
        /// PROPOSAL, CHANGE NOTE and BOM USAGE. btnOk_Click runs the workflow-link write only while
        /// it is enabled.
        /// </summary>
        private System.Windows.Forms.LinkLabel llbWfClassLink;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        /// <summary>
        /// Read-only checkbox showing IS_OBSOLETE with values 1 and 0. chkSelect_EditValueChanging
        /// reads that column to block selecting obsolete classes.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit chkObsolete;
        #endregion
        #region SectionOne

        /// <summary>
        /// Fills xtlExplorer with the document genealogy (OBJECT 0) and an icon per node. One
        /// GetData call returns tree rows, LEVEL_MASTER icon rows and the user's shortcuts. Each
        /// icon is cached under the application's Cache folder and appended to the image lists,
        /// IMAGE_INDEX is set on every tree row, and then the tree is bound. On any error the
        /// message is shown and logged, and the tree keeps its previous data source.
        /// </summary>
        private void FillDocumentGenealogy()
        {
            int iReturn = -1;
            string sError = "";
            // The code reads Tables[0] as tree rows and Tables[1] as icon rows, so the array order
            // must match that. Each query string starts with "*," as every GetData call in this
            // form does.
            string[] sSql = new string[3];
            DataSet oDS = null;
            try
            {
                sSql[0] = "*,SELECT     GENEALOGY.GENO_KEY, GENEALOGY.PARENT_GENO_KEY, GENEALOGY.OBJECT, GENEALOGY.LEVEL_NUMBER,DOC_INFO.IDOC_ID,DOC_INFO.DOC_NO as LEVEL_CODE,GENEALOGY.LEVEL_DESCRIPTION,LEVEL_MASTER.LARGE_ICON_FILE_ID AS LARGE_ICON,LEVEL_MASTER.SMALL_ICON_FILE_ID AS SMALL_ICON,LVL_CODE_DISP_STRING FROM GENEALOGY INNER JOIN DOC_INFO ON GENEALOGY.GENO_KEY = DOC_INFO.GENO_KEY LEFT OUTER JOIN LEVEL_MASTER ON GENEALOGY.OBJECT = LEVEL_MASTER.OBJECT AND GENEALOGY.LEVEL_NUMBER = LEVEL_MASTER.LEVEL_NUMBER  WHERE     (GENEALOGY.IS_HIDDEN_IN_TREE = 0) AND (GENEALOGY.OBJECT = 0) UNION SELECT GENEALOGY.GENO_KEY,GENEALOGY.PARENT_GENO_KEY, GENEALOGY.OBJECT,GENEALOGY.LEVEL_NUMBER,IDOC_ID = null, GENEALOGY.LEVEL_CODE,GENEALOGY.LEVEL_DESCRIPTION,LEVEL_MASTER.LARGE_ICON_FILE_ID AS LARGE_ICON, LEVEL_MASTER.SMALL_ICON_FILE_ID AS SMALL_ICON,LVL_CODE_DISP_STRING FROM GENEALOGY LEFT OUTER JOIN LEVEL_MASTER  ON GENEALOGY.OBJECT = LEVEL_MASTER.OBJECT AND GENEALOGY.LEVEL_NUMBER = LEVEL_MASTER.LEVEL_NUMBER WHERE GENEALOGY.IS_HIDDEN_IN_TREE=0 And GENEALOGY.OBJECT = 0 ";
                // Reads every visible genealogy row of object 0 with the icon ids of its level.
                // The LEFT OUTER JOIN keeps rows whose level has no LEVEL_MASTER entry, leaving
                // LARGE_ICON empty, so those rows get the fixed index 11 below. IDOC_ID is
                // returned as null.
                sSql[0] = @"*,	SELECT GENEALOGY.GENO_KEY,GENEALOGY.PARENT_GENO_KEY, GENEALOGY.OBJECT,GENEALOGY.LEVEL_NUMBER,IDOC_ID = null, GENEALOGY.LEVEL_CODE,GENEALOGY.LEVEL_DESCRIPTION,LEVEL_MASTER.LARGE_ICON_FILE_ID AS LARGE_ICON, LEVEL_MASTER.SMALL_ICON_FILE_ID AS SMALL_ICON,LVL_CODE_DISP_STRING FROM GENEALOGY LEFT OUTER JOIN LEVEL_MASTER  ON GENEALOGY.OBJECT = LEVEL_MASTER.OBJECT AND GENEALOGY.LEVEL_NUMBER = LEVEL_MASTER.LEVEL_NUMBER WHERE GENEALOGY.IS_HIDDEN_IN_TREE=0 And GENEALOGY.OBJECT = 0 ";
                // Lists only levels 0 and up that have both icon ids. Levels -2 and -1 get fixed
                // indexes in the switch below, so they need no downloaded icon.
                sSql[1] = "*, SELECT OBJECT, LEVEL_NUMBER, LARGE_ICON_FILE_ID, SMALL_ICON_FILE_ID FROM LEVEL_MASTER  WHERE LEVEL_NUMBER > -1 AND LARGE_ICON_FILE_ID IS NOT NULL AND SMALL_ICON_FILE_ID IS NOT NULL ";
                // Doubling single quotes keeps a login name containing an apostrophe inside the
                // N'...' literal.
                sSql[2] = "*, SELECT OBJECT, OBJECT_ID, SHORTCUT_NAME, SHORTCUT_DESCR FROM SHORTCUTS  WHERE LOGIN_NAME= N'" + Convert.ToString(oTools.LoginName).Replace("'", "''") + "'";
                // Any status other than SUCCESS becomes an exception carrying sError, which the
                // outer catch shows and logs.
                iReturn = oTools.GetData(oTools.Native, sSql, ref oDS, ref sError);
                if (iReturn != (int)eFunctionResultStatus.SUCCESS)
                    throw (new Exception(sError));

                // With no tree rows the method returns before adding columns, and xtlExplorer
                // keeps whatever it was bound to before.
                if (oDS.Tables.Count == 0 || oDS.Tables[0].Rows.Count == 0)
                    return;

                // Both tables get IMAGE_INDEX. Icon rows record where their image landed in the
                // list, and tree rows copy that number from the matching icon row. AcceptChanges
                // marks all rows unchanged before the loops edit them.
                oDS.Tables[0].Columns.Add("IMAGE_INDEX", typeof(System.Int32));
                oDS.Tables[1].Columns.Add("IMAGE_INDEX", typeof(System.Int32));
                oDS.AcceptChanges();
                oTools.Msg("Downloading logo files...");
                // Built with the same tools instance. Its Copy call fetches a stored file by id
                // and writes it to a local path.
                FileManager.FileManager oFM = new FileManager.FileManager(ref oTools);

                // get all the icons
                foreach (DataRow oDSLogoRow in oDS.Tables[1].Rows)
                {
                    // Each icon row has its own try, so a bad id, a failed download or an
                    // unreadable image skips that row and the loop moves to the next one.
                    try
                    {
                        // An empty or blank LARGE_ICON_FILE_ID skips the large image, and the
                        // small-image test below runs on its own.
                        if (!oDSLogoRow["LARGE_ICON_FILE_ID"].ToString().Trim().Equals(String.Empty))
                        {
                            int iFileID = Convert.ToInt32(oDSLogoRow["LARGE_ICON_FILE_ID"].ToString());
                            // The Cache folder is created on first use, under the application
                            // path.
                            if (!Directory.Exists(oTools.ApplicationPath + "\\Cache"))
                                Directory.CreateDirectory(oTools.ApplicationPath + "\\Cache");
                            // The cache file is named by file id alone, so an icon downloaded once
                            // is reused on later fills and by the other genealogy fills without
                            // calling Copy again.
                            string sCacheFilePath = oTools.ApplicationPath + "\\Cache\\" + oDSLogoRow["LARGE_ICON_FILE_ID"].ToString();
                            if (!File.Exists(sCacheFilePath))
                            {
                                // Copy runs only when the file is absent. Its result is judged by
                                // the File.Exists test that follows rather than by a return value,
                                // so a failed copy leaves the row without an IMAGE_INDEX.
                                oFM.Copy(iFileID, sCacheFilePath, ref sError, 0);
                            }
                            if (File.Exists(sCacheFilePath))
                            {
                                // The large image is appended and its position stored. With the
                                // twenty designer images and nothing appended yet, the first one
                                // gets index 20.
                                imgImages32.Images.Add(Image.FromFile(sCacheFilePath));
                                oDSLogoRow["IMAGE_INDEX"] = imgImages32.Images.Count - 1;
                            }
                        }
                        if (!oDSLogoRow["SMALL_ICON_FILE_ID"].ToString().Trim().Equals(String.Empty))
                        {
                            int iFileID = Convert.ToInt32(oDSLogoRow["SMALL_ICON_FILE_ID"].ToString());
                            // The small icon uses the same file-id naming in the same Cache
                            // folder.
                            string sCacheFilePath = oTools.ApplicationPath + "\\Cache\\" + oDSLogoRow["SMALL_ICON_FILE_ID"].ToString();
                            if (!File.Exists(sCacheFilePath))
                            {
                                oFM.Copy(iFileID, sCacheFilePath, ref sError, 0);
                            }
                            if (File.Exists(sCacheFilePath))
                            {
                                // IMAGE_INDEX is overwritten with the small-list position. When
                                // both icons load, the row ends with the index in imgImages16, the
                                // list xtlExplorer draws from.
                                imgImages16.Images.Add(Image.FromFile(sCacheFilePath));
                                oDSLogoRow["IMAGE_INDEX"] = imgImages16.Images.Count - 1;
                            }
                        }
                    }
                    catch { }
                }

                oTools.Msg("Setting image details...");
                // Picks IMAGE_INDEX from LEVEL_NUMBER. Level -2 gets 0, and level -1 gets OBJECT +
                // 1, which is 1 for documents. Any other level takes its icon row's index, or the
                // fixed value 11 when the level has no large icon id.
                foreach (DataRow oDSRow in oDS.Tables[0].Rows)
                {
                    int iLevelNumber = System.Convert.ToInt32(oDSRow["LEVEL_NUMBER"]);
                    int iObject = System.Convert.ToInt32(oDSRow["OBJECT"]);
                    switch (iLevelNumber)
                    {
                        case -2:
                            oDSRow["IMAGE_INDEX"] = 0;
                            break;
                        case -1:
                            oDSRow["IMAGE_INDEX"] = iObject + 1;
                            break;
                        default:
                            if (oDSRow["LARGE_ICON"].ToString() != "")
                            {
                                // Finds the icon row by its large file id. When nothing matches,
                                // for example because that icon failed to load, IMAGE_INDEX stays
                                // DBNull.
                                DataRow[] oDRLargeIconRows = oDS.Tables[1].Select("LARGE_ICON_FILE_ID=" + oDSRow["LARGE_ICON"].ToString());
                                if (oDRLargeIconRows != null && oDRLargeIconRows.Length > 0)
                                    oDSRow["IMAGE_INDEX"] = oDRLargeIconRows[0]["IMAGE_INDEX"];
                            }
                            else
                            {
                                oDSRow["IMAGE_INDEX"] = 11;
                            }
                            break;
                    }
                    // Each row is committed after its edit, so the bound table holds no pending
                    // changes.
                    oDSRow.AcceptChanges();
                }
                oTools.Msg("Loading explorer view...");
                try
                {
                    // Field names, image field and image list are set first, and the view of table
                    // 0 is bound last. An exception while binding is caught and ignored, so the
                    // fill still ends normally.
                    xtlExplorer.KeyFieldName = "GENO_KEy";
                    xtlExplorer.ParentFieldName = "PARENT_GENO_KEy";
                    xtlExplorer.ImageIndexFieldName = "IMAGE_INDEX";
                    xtlExplorer.SelectImageList = imgImages16;
                    xtlExplorer.DataSource = oDS.Tables[0].DefaultView;
                }
                catch { }
            }
            catch (Exception e)
            {
                // The user sees the error first, and then it is logged. A failure inside logging
                // is ignored.
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
        }

        /// <summary>
        /// Same steps as FillDocumentGenealogy, applied to the part genealogy (OBJECT 2). The same
        /// Cache folder and image lists are shared, so icons already cached by an earlier fill are
        /// not downloaded again.
        /// </summary>
        private void FillPartGenealogy()
        {
            int iReturn = -1;
            string sError = "";
            string[] sSql = new string[3];
            DataSet oDS = null;
            try
            {
                sSql[0] = "*,SELECT     GENEALOGY.GENO_KEY, GENEALOGY.PARENT_GENO_KEY, GENEALOGY.OBJECT, GENEALOGY.LEVEL_NUMBER,PART_MASTER.PART_ID,PART_MASTER.PART_NO as LEVEL_CODE,GENEALOGY.LEVEL_DESCRIPTION,LEVEL_MASTER.LARGE_ICON_FILE_ID AS LARGE_ICON,LEVEL_MASTER.SMALL_ICON_FILE_ID AS SMALL_ICON,LVL_CODE_DISP_STRING FROM GENEALOGY INNER JOIN PART_MASTER ON GENEALOGY.GENO_KEY = PART_MASTER.GENO_KEY LEFT OUTER JOIN LEVEL_MASTER ON GENEALOGY.OBJECT = LEVEL_MASTER.OBJECT AND GENEALOGY.LEVEL_NUMBER = LEVEL_MASTER.LEVEL_NUMBER  WHERE     (GENEALOGY.IS_HIDDEN_IN_TREE = 0) AND (GENEALOGY.OBJECT = 2) UNION SELECT GENEALOGY.GENO_KEY,GENEALOGY.PARENT_GENO_KEY, GENEALOGY.OBJECT,GENEALOGY.LEVEL_NUMBER,IDOC_ID = null, GENEALOGY.LEVEL_CODE,GENEALOGY.LEVEL_DESCRIPTION,LEVEL_MASTER.LARGE_ICON_FILE_ID AS LARGE_ICON, LEVEL_MASTER.SMALL_ICON_FILE_ID AS SMALL_ICON,LVL_CODE_DISP_STRING FROM GENEALOGY LEFT OUTER JOIN LEVEL_MASTER  ON GENEALOGY.OBJECT = LEVEL_MASTER.OBJECT AND GENEALOGY.LEVEL_NUMBER = LEVEL_MASTER.LEVEL_NUMBER WHERE GENEALOGY.IS_HIDDEN_IN_TREE=0 And GENEALOGY.OBJECT = 2 ";
                // Returns PART_ID as null in place of the document fill's IDOC_ID. The other
                // columns match the document query, so the shared loops below work unchanged. Rows
                // hidden in the tree are filtered out.
                sSql[0] = @"*,	SELECT GENEALOGY.GENO_KEY,GENEALOGY.PARENT_GENO_KEY, GENEALOGY.OBJECT,GENEALOGY.LEVEL_NUMBER,PART_ID = null, GENEALOGY.LEVEL_CODE,GENEALOGY.LEVEL_DESCRIPTION,LEVEL_MASTER.LARGE_ICON_FILE_ID AS LARGE_ICON, LEVEL_MASTER.SMALL_ICON_FILE_ID AS SMALL_ICON,LVL_CODE_DISP_STRING FROM GENEALOGY LEFT OUTER JOIN LEVEL_MASTER  ON GENEALOGY.OBJECT = LEVEL_MASTER.OBJECT AND GENEALOGY.LEVEL_NUMBER = LEVEL_MASTER.LEVEL_NUMBER WHERE GENEALOGY.IS_HIDDEN_IN_TREE=0 And GENEALOGY.OBJECT = 2 ";
                sSql[1] = "*, SELECT OBJECT, LEVEL_NUMBER, LARGE_ICON_FILE_ID, SMALL_ICON_FILE_ID FROM LEVEL_MASTER  WHERE LEVEL_NUMBER > -1 AND LARGE_ICON_FILE_ID IS NOT NULL AND SMALL_ICON_FILE_ID IS NOT NULL ";
                sSql[2] = "*, SELECT OBJECT, OBJECT_ID, SHORTCUT_NAME, SHORTCUT_DESCR FROM SHORTCUTS  WHERE LOGIN_NAME= N'" + Convert.ToString(oTools.LoginName).Replace("'", "''") + "'";
                iReturn = oTools.GetData(oTools.Native, sSql, ref oDS, ref sError);
                if (iReturn != (int)eFunctionResultStatus.SUCCESS)
                    throw (new Exception(sError));

                // An empty part genealogy returns early and leaves the previous tree on screen.
                if (oDS.Tables.Count == 0 || oDS.Tables[0].Rows.Count == 0)
                    return;

                oDS.Tables[0].Columns.Add("IMAGE_INDEX", typeof(System.Int32));
                oDS.Tables[1].Columns.Add("IMAGE_INDEX", typeof(System.Int32));
                oDS.AcceptChanges();
                oTools.Msg("Downloading logo files...");
                FileManager.FileManager oFM = new FileManager.FileManager(ref oTools);

                // get all the icons
                foreach (DataRow oDSLogoRow in oDS.Tables[1].Rows)
                {
                    try
                    {
                        if (!oDSLogoRow["LARGE_ICON_FILE_ID"].ToString().Trim().Equals(String.Empty))
                        {
                            int iFileID = Convert.ToInt32(oDSLogoRow["LARGE_ICON_FILE_ID"].ToString());
                            if (!Directory.Exists(oTools.ApplicationPath + "\\Cache"))
                                Directory.CreateDirectory(oTools.ApplicationPath + "\\Cache");
                            string sCacheFilePath = oTools.ApplicationPath + "\\Cache\\" + oDSLogoRow["LARGE_ICON_FILE_ID"].ToString();
                            if (!File.Exists(sCacheFilePath))
                            {
                                oFM.Copy(iFileID, sCacheFilePath, ref sError, 0);
                            }
                            if (File.Exists(sCacheFilePath))
                            {
                                imgImages32.Images.Add(Image.FromFile(sCacheFilePath));
                                // Large-list position, later replaced by the small-list position
                                // when the small icon also loads.
                                oDSLogoRow["IMAGE_INDEX"] = imgImages32.Images.Count - 1;
                            }
                        }
                        if (!oDSLogoRow["SMALL_ICON_FILE_ID"].ToString().Trim().Equals(String.Empty))
                        {
                            int iFileID = Convert.ToInt32(oDSLogoRow["SMALL_ICON_FILE_ID"].ToString());
                            string sCacheFilePath = oTools.ApplicationPath + "\\Cache\\" + oDSLogoRow["SMALL_ICON_FILE_ID"].ToString();
                            if (!File.Exists(sCacheFilePath))
                            {
                                oFM.Copy(iFileID, sCacheFilePath, ref sError, 0);
                            }
                            if (File.Exists(sCacheFilePath))
                            {
                                imgImages16.Images.Add(Image.FromFile(sCacheFilePath));
                                // Small-list position, the value the explorer uses through
                                // imgImages16.
                                oDSLogoRow["IMAGE_INDEX"] = imgImages16.Images.Count - 1;
                            }
                        }
                    }
                    catch { }
                }

                oTools.Msg("Setting image details...");
                foreach (DataRow oDSRow in oDS.Tables[0].Rows)
                {
                    int iLevelNumber = System.Convert.ToInt32(oDSRow["LEVEL_NUMBER"]);
                    int iObject = System.Convert.ToInt32(oDSRow["OBJECT"]);
                    switch (iLevelNumber)
                    {
                        case -2:
                            oDSRow["IMAGE_INDEX"] = 0;
                            break;
                        case -1:
                            // Part rows have OBJECT 2, so a level -1 row gets index 3.
                            oDSRow["IMAGE_INDEX"] = iObject + 1;
                            break;
                        default:
                            if (oDSRow["LARGE_ICON"].ToString() != "")
                            {
                                DataRow[] oDRLargeIconRows = oDS.Tables[1].Select("LARGE_ICON_FILE_ID=" + oDSRow["LARGE_ICON"].ToString());
                                if (oDRLargeIconRows != null && oDRLargeIconRows.Length > 0)
                                    oDSRow["IMAGE_INDEX"] = oDRLargeIconRows[0]["IMAGE_INDEX"];
                            }
                            else
                            {
                                // Levels without a large icon id use the fixed index 11, as in the
                                // document fill.
                                oDSRow["IMAGE_INDEX"] = 11;
                            }
                            break;
                    }
                    oDSRow.AcceptChanges();
                }
                oTools.Msg("Loading explorer view...");
                try
                {
                    xtlExplorer.KeyFieldName = "GENO_KEy";
                    xtlExplorer.ParentFieldName = "PARENT_GENO_KEy";
                    xtlExplorer.ImageIndexFieldName = "IMAGE_INDEX";
                    xtlExplorer.SelectImageList = imgImages16;
                    // Rebinding replaces the nodes of whatever genealogy was shown before.
                    xtlExplorer.DataSource = oDS.Tables[0].DefaultView;
                }
                catch { }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
        }

        /// <summary>
        /// Fills xtlExplorer from the OBJECT 1 genealogy with icons, following the same steps as
        /// the other genealogy fills. With bFromTask true, OBJECT keeps its stored value. With
        /// false, which is how the RULE choice calls it, every row's OBJECT is returned as 48.
        /// xtlExplorer_FocusedNodeChanged passes OBJECT on to ListAssignedCLass, so this one tree
        /// serves two object kinds.
        /// </summary>
        private void FillTaskGenealogy(bool bFromTask)
        {
            int iReturn = -1;
            string sError = "";
            string[] sSql = new string[3];
            DataSet oDS = null;
            try
            {
                if (bFromTask)
                {
                    // Unlike the document and part fills, this query has no IS_HIDDEN_IN_TREE
                    // filter, so rows hidden in the tree are included.
                    sSql[0] = @"*, SELECT GENEALOGY.GENO_KEY, GENEALOGY.PARENT_GENO_KEY, GENEALOGY.OBJECT, GENEALOGY.LEVEL_NUMBER,  GENEALOGY.LEVEL_CODE, GENEALOGY.LEVEL_DESCRIPTION, LEVEL_MASTER.LARGE_ICON_FILE_ID AS LARGE_ICON,  LEVEL_MASTER.SMALL_ICON_FILE_ID AS SMALL_ICON,LVL_CODE_DISP_STRING FROM GENEALOGY LEFT OUTER JOIN LEVEL_MASTER  ON GENEALOGY.OBJECT = LEVEL_MASTER.OBJECT AND GENEALOGY.LEVEL_NUMBER = LEVEL_MASTER.LEVEL_NUMBER  WHERE  GENEALOGY.OBJECT = 1 ";
                }
                else
                {
                    // Same rows as the task query, but the literal 48 replaces OBJECT in every
                    // row.
                    sSql[0] = @"*, SELECT GENEALOGY.GENO_KEY, GENEALOGY.PARENT_GENO_KEY, 48 AS OBJECT, GENEALOGY.LEVEL_NUMBER,  GENEALOGY.LEVEL_CODE, GENEALOGY.LEVEL_DESCRIPTION, LEVEL_MASTER.LARGE_ICON_FILE_ID AS LARGE_ICON,  LEVEL_MASTER.SMALL_ICON_FILE_ID AS SMALL_ICON,LVL_CODE_DISP_STRING FROM GENEALOGY LEFT OUTER JOIN LEVEL_MASTER  ON GENEALOGY.OBJECT = LEVEL_MASTER.OBJECT AND GENEALOGY.LEVEL_NUMBER = LEVEL_MASTER.LEVEL_NUMBER  WHERE  GENEALOGY.OBJECT = 1 ";
                }
                sSql[1] = "*, SELECT OBJECT, LEVEL_NUMBER, LARGE_ICON_FILE_ID, SMALL_ICON_FILE_ID FROM LEVEL_MASTER  WHERE LEVEL_NUMBER > -1 AND LARGE_ICON_FILE_ID IS NOT NULL AND SMALL_ICON_FILE_ID IS NOT NULL ";
                sSql[2] = "*, SELECT OBJECT, OBJECT_ID, SHORTCUT_NAME, SHORTCUT_DESCR FROM SHORTCUTS  WHERE LOGIN_NAME= N'" + Convert.ToString(oTools.LoginName).Replace("'", "''") + "'";
                iReturn = oTools.GetData(oTools.Native, sSql, ref oDS, ref sError);
                if (iReturn != (int)eFunctionResultStatus.SUCCESS)
                    throw (new Exception(sError));

                // No rows: return early and leave the previous tree bound.
                if (oDS.Tables.Count == 0 || oDS.Tables[0].Rows.Count == 0)
                    return;

                oDS.Tables[0].Columns.Add("IMAGE_INDEX", typeof(System.Int32));
                oDS.Tables[1].Columns.Add("IMAGE_INDEX", typeof(System.Int32));
                oDS.AcceptChanges();
                oTools.Msg("Downloading logo files...");
                FileManager.FileManager oFM = new FileManager.FileManager(ref oTools);

                // get all the icons
                foreach (DataRow oDSLogoRow in oDS.Tables[1].Rows)
                {
                    try
                    {
                        if (!oDSLogoRow["LARGE_ICON_FILE_ID"].ToString().Trim().Equals(String.Empty))
                        {
                            int iFileID = Convert.ToInt32(oDSLogoRow["LARGE_ICON_FILE_ID"].ToString());
                            if (!Directory.Exists(oTools.ApplicationPath + "\\Cache"))
                                Directory.CreateDirectory(oTools.ApplicationPath + "\\Cache");
                            string sCacheFilePath = oTools.ApplicationPath + "\\Cache\\" + oDSLogoRow["LARGE_ICON_FILE_ID"].ToString();
                            if (!File.Exists(sCacheFilePath))
                            {
                                oFM.Copy(iFileID, sCacheFilePath, ref sError, 0);
                            }
                            if (File.Exists(sCacheFilePath))
                            {
                                imgImages32.Images.Add(Image.FromFile(sCacheFilePath));
                                // Large-list position, replaced below when the small icon also
                                // loads.
                                oDSLogoRow["IMAGE_INDEX"] = imgImages32.Images.Count - 1;
                            }
                        }
                        if (!oDSLogoRow["SMALL_ICON_FILE_ID"].ToString().Trim().Equals(String.Empty))
                        {
                            int iFileID = Convert.ToInt32(oDSLogoRow["SMALL_ICON_FILE_ID"].ToString());
                            string sCacheFilePath = oTools.ApplicationPath + "\\Cache\\" + oDSLogoRow["SMALL_ICON_FILE_ID"].ToString();
                            if (!File.Exists(sCacheFilePath))
                            {
                                oFM.Copy(iFileID, sCacheFilePath, ref sError, 0);
                            }
                            if (File.Exists(sCacheFilePath))
                            {
                                imgImages16.Images.Add(Image.FromFile(sCacheFilePath));
                                // Small-list position, the one the explorer draws from.
                                oDSLogoRow["IMAGE_INDEX"] = imgImages16.Images.Count - 1;
                            }
                        }
                    }
                    catch { }
                }

                oTools.Msg("Setting image details...");
                foreach (DataRow oDSRow in oDS.Tables[0].Rows)
                {
                    int iLevelNumber = System.Convert.ToInt32(oDSRow["LEVEL_NUMBER"]);
                    int iObject = System.Convert.ToInt32(oDSRow["OBJECT"]);
                    switch (iLevelNumber)
                    {
                        case -2:
                            oDSRow["IMAGE_INDEX"] = 0;
                            break;
                        case -1:
                            // Relabelled rows take index 2, the same value a stored OBJECT of 1
                            // gets from OBJECT + 1, so level -1 shows the same icon in both
                            // variants instead of using 49.
                            if (iObject == 48)
                            {
                                oDSRow["IMAGE_INDEX"] = 2;
                            }
                            else
                            {
                                oDSRow["IMAGE_INDEX"] = iObject + 1;
                            }
                            break;
                        default:
                            if (oDSRow["LARGE_ICON"].ToString() != "")
                            {
                                DataRow[] oDRLargeIconRows = oDS.Tables[1].Select("LARGE_ICON_FILE_ID=" + oDSRow["LARGE_ICON"].ToString());
                                if (oDRLargeIconRows != null && oDRLargeIconRows.Length > 0)
                                    oDSRow["IMAGE_INDEX"] = oDRLargeIconRows[0]["IMAGE_INDEX"];
                            }
                            else
                            {
                                // Levels without a large icon id use the fixed index 11.
                                oDSRow["IMAGE_INDEX"] = 11;
                            }
                            break;
                    }
                    oDSRow.AcceptChanges();
                }
                oTools.Msg("Loading explorer view...");
                try
                {
                    xtlExplorer.KeyFieldName = "GENO_KEy";
                    xtlExplorer.ParentFieldName = "PARENT_GENO_KEy";
                    xtlExplorer.ImageIndexFieldName = "IMAGE_INDEX";
                    xtlExplorer.SelectImageList = imgImages16;
                    // Rebinding replaces the nodes of the previously shown genealogy.
                    xtlExplorer.DataSource = oDS.Tables[0].DefaultView;
                }
                catch { }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
        }
        /// <summary>
        /// Builds the risk category tree from RISK_CATEGORY_MASTER in one recursive query and binds
        /// it to xtlExplorer. It downloads no icons, because IMAGE_INDEX comes from the query. On
        /// error it shows and logs the message and leaves the tree unchanged.
        /// </summary>
        private void FillRiskDetails()        
        {
            int iReturn = -1;
            string sError = "";
            string[] sSql = new string[3];
            DataSet dsRiskDetails = null;
            try
            {
                // The CTE starts from categories with no parent, giving them parent -1, then adds
                // each child through its parent id. The outer SELECT adds a root row with key -1
                // and no parent, so top categories hang under it. Example: category 7 without a
                // parent shows under the root, and category 9 with parent 7 shows under 7. OBJECT
                // holds the RISK_REGISTER code, and IMAGE_INDEX is 1 for the root and 11 for
                // categories.
                sSql[0] = string.Format(@"*,WITH CTE AS
                            (
	                            SELECT	 RISK_CATEGORY_ID,-1 RISK_CATEGORY_PARENT_ID,RISK_CATEGORY_CODE,RISK_CATEGORY_DESC
	                             FROM RISK_CATEGORY_MASTER WHERE RISK_CATEGORY_PARENT_ID is null
	                            UNION ALL
	                            SELECT	 OA.RISK_CATEGORY_ID,OA.RISK_CATEGORY_PARENT_ID,OA.RISK_CATEGORY_CODE,OA.RISK_CATEGORY_DESC FROM RISK_CATEGORY_MASTER OA 
	                            INNER JOIN CTE
	                            ON CTE.RISK_CATEGORY_ID = OA.RISK_CATEGORY_PARENT_ID
                            )
                            select -1 GENO_KEY,Null PARENT_GENO_KEY,'Risk' LEVEL_CODE,'Risk' LVL_CODE_DISP_STRING,{0} OBJECT,1 as IMAGE_INDEX
                            union all
                            select RISK_CATEGORY_ID GENO_KEY,RISK_CATEGORY_PARENT_ID PARENT_GENO_KEY,RISK_CATEGORY_CODE LEVEL_CODE,
                            RISK_CATEGORY_DESC LVL_CODE_DISP_STRING,{0} OBJECT,11 AS IMAGE_INDEX from cte", (int)eModule.RISK_REGISTER); 
                iReturn = oTools.GetData(oTools.Native, sSql, ref dsRiskDetails, ref sError);
                if (iReturn != (int)eFunctionResultStatus.SUCCESS)
                    throw (new Exception(sError));

                // Binds only when rows came back. An empty result leaves the previous tree on
                // screen.
                if (dsRiskDetails != null && dsRiskDetails.Tables.Count > 0 && dsRiskDetails.Tables[0].Rows.Count >0)
                {
                    xtlExplorer.KeyFieldName = "GENO_KEY";
                    xtlExplorer.ParentFieldName = "PARENT_GENO_KEY";
                    xtlExplorer.ImageIndexFieldName = "IMAGE_INDEX";
                    xtlExplorer.SelectImageList = imgImages16;
                    xtlExplorer.DataSource = dsRiskDetails.Tables[0].DefaultView;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }

        }
        /// <summary>
        /// Reads order types as ID and DESCR rows for the flat list, sorted by description. Any
        /// status other than FAILURE is reported as SUCCESS, so the caller sees only those two
        /// values.
        /// </summary>
        private int GetProjectLineItems(ref DataSet oDsLineItems, ref string rsErr)
        {
            int iRetVal = (int)eFunctionResultStatus.FAILURE;
            string[] strArrSelect = new string[1];
            strArrSelect[0] = "*,SELECT  ORDER_TYPE_ID AS ID, ORDER_TYPE_DESC AS DESCR FROM ORDER_TYPE_MSTR ORDER BY ORDER_TYPE_DESC ";
            iRetVal = oTools.GetData(oTools.Native, strArrSelect, ref oDsLineItems, ref rsErr);
            if (iRetVal != (int)eFunctionResultStatus.FAILURE)
            {
                return (int)eFunctionResultStatus.SUCCESS;
            }
            else
            {
                return (int)eFunctionResultStatus.FAILURE;
            }

        }

        /// <summary>
        /// Reads part groups as ID and DESCR rows, with the same two-value status mapping as
        /// GetProjectLineItems. There is no ORDER BY, so row order is not fixed.
        /// </summary>
        private int GetPartGroup(ref DataSet oDsPartGroup, ref string rsErr)
        {
            int iRetVal = (int)eFunctionResultStatus.FAILURE;
            string[] strArrSelect = new string[1];
            strArrSelect[0] = "*,SELECT GROUP_ID AS ID, GROUP_DESC AS DESCR FROM PART_GROUP_MSTR ";
            iRetVal = oTools.GetData(oTools.Native, strArrSelect, ref oDsPartGroup, ref rsErr);
            if (iRetVal != (int)eFunctionResultStatus.FAILURE)
            {
                return (int)eFunctionResultStatus.SUCCESS;
            }
            else
            {
                return (int)eFunctionResultStatus.FAILURE;
            }

        }


        /// <summary>
        /// Fills xtlExplorer from the OBJECT 5 genealogy with icons, following the same steps as
        /// the document fill. Only two queries are filled in, so no shortcuts table is requested.
        /// There is no IS_HIDDEN_IN_TREE filter here either.
        /// </summary>
        private void FillProjectGenealogy()
        {
            int iReturn = -1;
            string sError = "";
            string[] sSql = new string[3];
            DataSet oDS = null;
            try
            {
                // All genealogy rows of object 5, with the icon ids of their level.
                sSql[0] = "*, SELECT GENEALOGY.GENO_KEY, GENEALOGY.PARENT_GENO_KEY, GENEALOGY.OBJECT, GENEALOGY.LEVEL_NUMBER,  GENEALOGY.LEVEL_CODE, GENEALOGY.LEVEL_DESCRIPTION, LEVEL_MASTER.LARGE_ICON_FILE_ID AS LARGE_ICON,  LEVEL_MASTER.SMALL_ICON_FILE_ID AS SMALL_ICON,LVL_CODE_DISP_STRING FROM GENEALOGY LEFT OUTER JOIN LEVEL_MASTER  ON GENEALOGY.OBJECT = LEVEL_MASTER.OBJECT AND GENEALOGY.LEVEL_NUMBER = LEVEL_MASTER.LEVEL_NUMBER  WHERE  GENEALOGY.OBJECT = 5 ";
                sSql[1] = "*, SELECT OBJECT, LEVEL_NUMBER, LARGE_ICON_FILE_ID, SMALL_ICON_FILE_ID FROM LEVEL_MASTER  WHERE LEVEL_NUMBER > -1 AND LARGE_ICON_FILE_ID IS NOT NULL AND SMALL_ICON_FILE_ID IS NOT NULL ";
                iReturn = oTools.GetData(oTools.Native, sSql, ref oDS, ref sError);
                if (iReturn != (int)eFunctionResultStatus.SUCCESS)
                    throw (new Exception(sError));

                // No rows: return early and leave the previous tree bound.
                if (oDS.Tables.Count == 0 || oDS.Tables[0].Rows.Count == 0)
                    return;

                oDS.Tables[0].Columns.Add("IMAGE_INDEX", typeof(System.Int32));
                oDS.Tables[1].Columns.Add("IMAGE_INDEX", typeof(System.Int32));
                oDS.AcceptChanges();
                oTools.Msg("Downloading logo files...");
                FileManager.FileManager oFM = new FileManager.FileManager(ref oTools);

                // get all the icons
                foreach (DataRow oDSLogoRow in oDS.Tables[1].Rows)
                {
                    try
                    {
                        if (!oDSLogoRow["LARGE_ICON_FILE_ID"].ToString().Trim().Equals(String.Empty))
                        {
                            int iFileID = Convert.ToInt32(oDSLogoRow["LARGE_ICON_FILE_ID"].ToString());
                            if (!Directory.Exists(oTools.ApplicationPath + "\\Cache"))
                                Directory.CreateDirectory(oTools.ApplicationPath + "\\Cache");
                            string sCacheFilePath = oTools.ApplicationPath + "\\Cache\\" + oDSLogoRow["LARGE_ICON_FILE_ID"].ToString();
                            if (!File.Exists(sCacheFilePath))
                            {
                                oFM.Copy(iFileID, sCacheFilePath, ref sError, 0);
                            }
                            if (File.Exists(sCacheFilePath))
                            {
                                imgImages32.Images.Add(Image.FromFile(sCacheFilePath));
                                // Large-list position, replaced below when the small icon also
                                // loads.
                                oDSLogoRow["IMAGE_INDEX"] = imgImages32.Images.Count - 1;
                            }
                        }
                        if (!oDSLogoRow["SMALL_ICON_FILE_ID"].ToString().Trim().Equals(String.Empty))
                        {
                            int iFileID = Convert.ToInt32(oDSLogoRow["SMALL_ICON_FILE_ID"].ToString());
                            string sCacheFilePath = oTools.ApplicationPath + "\\Cache\\" + oDSLogoRow["SMALL_ICON_FILE_ID"].ToString();
                            if (!File.Exists(sCacheFilePath))
                            {
                                oFM.Copy(iFileID, sCacheFilePath, ref sError, 0);
                            }
                            if (File.Exists(sCacheFilePath))
                            {
                                imgImages16.Images.Add(Image.FromFile(sCacheFilePath));
                                // Small-list position, the one the explorer draws from.
                                oDSLogoRow["IMAGE_INDEX"] = imgImages16.Images.Count - 1;
                            }
                        }
                    }
                    catch { }
                }

                oTools.Msg("Setting image details...");
                foreach (DataRow oDSRow in oDS.Tables[0].Rows)
                {
                    int iLevelNumber = System.Convert.ToInt32(oDSRow["LEVEL_NUMBER"]);
                    int iObject = System.Convert.ToInt32(oDSRow["OBJECT"]);
                    switch (iLevelNumber)
                    {
                        case -2:
                            oDSRow["IMAGE_INDEX"] = 0;
                            break;
                        case -1:
                            // A level -1 row of object 5 gets index 6.
                            oDSRow["IMAGE_INDEX"] = iObject + 1;
                            break;
                        default:
                            if (oDSRow["LARGE_ICON"].ToString() != "")
                            {
                                DataRow[] oDRLargeIconRows = oDS.Tables[1].Select("LARGE_ICON_FILE_ID=" + oDSRow["LARGE_ICON"].ToString());
                                if (oDRLargeIconRows != null && oDRLargeIconRows.Length > 0)
                                    oDSRow["IMAGE_INDEX"] = oDRLargeIconRows[0]["IMAGE_INDEX"];
                            }
                            else
                            {
                                oDSRow["IMAGE_INDEX"] = 11;
                            }
                            break;
                    }
                    oDSRow.AcceptChanges();
                }
                oTools.Msg("Loading explorer view...");
                try
                {
                    xtlExplorer.KeyFieldName = "GENO_KEy";
                    xtlExplorer.ParentFieldName = "PARENT_GENO_KEy";
                    xtlExplorer.ImageIndexFieldName = "IMAGE_INDEX";
                    xtlExplorer.SelectImageList = imgImages16;
                    xtlExplorer.DataSource = oDS.Tables[0].DefaultView;
                }
                catch { }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
        }

        
        /// <summary>
        /// Lists the top-level (LEVEL_NUMBER -1) genealogy rows of the CHANGE_PROPOSAL module as
        /// ID, DESCR and ROW_STATUS 0, the shape xtlObjectType binds to. GetData's status is
        /// returned unchanged, and an exception returns FAILURE.
        /// </summary>
        private int DisplayCR(ref DataSet oDsCR, ref string sErr)
        {
            try
            {
                string[] strSql = new string[1];
                int iReturn = -1;
                strSql[0] = @"*,SELECT GENO_KEY AS ID,LEVEL_CODE AS DESCR,0 AS ROW_STATUS FROM GENEALOGY WHERE OBJECT=" + Convert.ToInt32(eModule.CHANGE_PROPOSAL) + " AND LEVEL_NUMBER=-1";
                iReturn = oTools.GetData(oTools.Native, strSql, ref oDsCR, ref sErr);
                return iReturn;
            }
            catch
            {
                return (int)eFunctionResultStatus.FAILURE;
            }
        }

        /// <summary>
        /// Same top-level genealogy listing as DisplayCR, for the SNAG_ADMIN module.
        /// </summary>
        private int DisplaySnags(ref DataSet oDsCR, ref string sErr)
        {
            try
            {
                string[] strSql = new string[1];
                int iReturn = -1;
                strSql[0] = @"*,SELECT GENO_KEY AS ID,LEVEL_CODE AS DESCR,0 AS ROW_STATUS FROM GENEALOGY WHERE OBJECT=" + Convert.ToInt32(eModule.SNAG_ADMIN) + " AND LEVEL_NUMBER=-1";
                iReturn = oTools.GetData(oTools.Native, strSql, ref oDsCR, ref sErr);
                return iReturn;
            }
            catch
            {
                return (int)eFunctionResultStatus.FAILURE;
            }
        }
        /// <summary>
        /// Same top-level genealogy listing, for the RULES_REGISTER module.
        /// </summary>
        private int DisplayRules(ref DataSet oDsCR, ref string sErr)
        {
            try
            {
                string[] strSql = new string[1];
                int iReturn = -1;
                strSql[0] = @"*,SELECT GENO_KEY AS ID,LEVEL_CODE AS DESCR,0 AS ROW_STATUS FROM GENEALOGY WHERE OBJECT=" + Convert.ToInt32(eModule.RULES_REGISTER) + " AND LEVEL_NUMBER=-1";
                iReturn = oTools.GetData(oTools.Native, strSql, ref oDsCR, ref sErr);
                return iReturn;
            }
            catch
            {
                return (int)eFunctionResultStatus.FAILURE;
            }
        }
        /// <summary>
        /// Same top-level genealogy listing, for the ISSUE_ADMIN module.
        /// </summary>
        private int DisplayIssues(ref DataSet oDsCR, ref string sErr)
        {
            try
            {
                string[] strSql = new string[1];
                int iReturn = -1;
                strSql[0] = @"*,SELECT GENO_KEY AS ID,LEVEL_CODE AS DESCR,0 AS ROW_STATUS FROM GENEALOGY WHERE OBJECT=" + Convert.ToInt32(eModule.ISSUE_ADMIN) + " AND LEVEL_NUMBER=-1";
                iReturn = oTools.GetData(oTools.Native, strSql, ref oDsCR, ref sErr);
                return iReturn;
            }
            catch
            {
                return (int)eFunctionResultStatus.FAILURE;
            }
        }

        /// <summary>
        /// Same top-level genealogy listing, for the NON_CONFORMANCES_SAFETY_ADMIN module.
        /// </summary>
        private int DisplayNCRSafety(ref DataSet oDsCR, ref string sErr)
        {
            try
            {
                string[] strSql = new string[1];
                int iReturn = -1;
                strSql[0] = @"*,SELECT GENO_KEY AS ID,LEVEL_CODE AS DESCR,0 AS ROW_STATUS FROM GENEALOGY WHERE OBJECT=" + Convert.ToInt32(eModule.NON_CONFORMANCES_SAFETY_ADMIN) + " AND LEVEL_NUMBER=-1";
                iReturn = oTools.GetData(oTools.Native, strSql, ref oDsCR, ref sErr);
                return iReturn;
            }
            catch
            {
                return (int)eFunctionResultStatus.FAILURE;
            }
        }

        /// <summary>
        /// Same top-level genealogy listing, for the NON_CONFORMANCES_QUALITY_ADMIN module.
        /// </summary>
        private int DisplayNCRQuality(ref DataSet oDsCR, ref string sErr)
        {
            try
            {
                string[] strSql = new string[1];
                int iReturn = -1;
                strSql[0] = @"*,SELECT GENO_KEY AS ID,LEVEL_CODE AS DESCR,0 AS ROW_STATUS FROM GENEALOGY WHERE OBJECT=" + Convert.ToInt32(eModule.NON_CONFORMANCES_QUALITY_ADMIN) + " AND LEVEL_NUMBER=-1";
                iReturn = oTools.GetData(oTools.Native, strSql, ref oDsCR, ref sErr);
                return iReturn;
            }
            catch
            {
                return (int)eFunctionResultStatus.FAILURE;
            }
        }

        /// <summary>
        /// Same top-level genealogy listing, for the CHANGE_NOTICE module. The CHANGE NOTE combo
        /// entry uses it.
        /// </summary>
        private int DisplayCN(ref DataSet oDsCN, ref string sErr)
        {
            try
            {
                string[] strSql = new string[1];
                int iReturn = -1;
                strSql[0] = @"*,SELECT GENO_KEY AS ID,LEVEL_CODE AS DESCR,0 AS ROW_STATUS FROM GENEALOGY WHERE OBJECT=" + Convert.ToInt32(eModule.CHANGE_NOTICE) + " AND LEVEL_NUMBER=-1";
                iReturn = oTools.GetData(oTools.Native, strSql, ref oDsCN, ref sErr);
                return iReturn;
            }
            catch
            {
                return (int)eFunctionResultStatus.FAILURE;
            }
        }
        /// <summary>
        /// Same top-level genealogy listing, for the TIMESHEET module.
        /// </summary>
        private int DisplayTimeSheet(ref DataSet oDsTimesheet, ref string sErr)
        {
            try
            {
                string[] strSql = new string[1];
                int iReturn = -1;
                strSql[0] = @"*,SELECT GENO_KEY AS ID,LEVEL_CODE AS DESCR,0 AS ROW_STATUS FROM GENEALOGY WHERE OBJECT=" + Convert.ToInt32(eModule.TIMESHEET) + " AND LEVEL_NUMBER=-1";
                iReturn = oTools.GetData(oTools.Native, strSql, ref oDsTimesheet, ref sErr);
                return iReturn;
            }
            catch
            {
                return (int)eFunctionResultStatus.FAILURE;
            }
        }

        /// <summary>
        /// Same top-level listing for the BOM_ITEM module, except that DESCR is the constant text
        /// 'BOM Item' on every row rather than LEVEL_CODE.
        /// </summary>
        private int DisplayBOMITem(ref DataSet oDsBOMItem, ref string sErr)
        {
            try
            {
                string[] strSql = new string[1];
                int iReturn = -1;
                strSql[0] = @"*,SELECT GENO_KEY AS ID,'BOM Item' AS DESCR,0 AS ROW_STATUS FROM GENEALOGY WHERE OBJECT=" + Convert.ToInt32(eModule.BOM_ITEM) + " AND LEVEL_NUMBER=-1";
                iReturn = oTools.GetData(oTools.Native, strSql, ref oDsBOMItem, ref sErr);
                return iReturn;
            }
            catch
            {
                return (int)eFunctionResultStatus.FAILURE;
            }
        }

        /// <summary>
        /// Reads BOM usages as ID and DESCR rows sorted by name, with the same two-value status
        /// mapping as GetProjectLineItems.
        /// </summary>
        private int GetAllBomUsages(ref DataSet oDsBomUsage, ref string rsErr)
        {
            int iRetVal = (int)eFunctionResultStatus.FAILURE;
            string[] strArrSelect = new string[1];
            strArrSelect[0] = "*,SELECT  BOM_USAGE_ID AS ID, BOM_USAGE AS DESCR FROM BOM_USAGE_MASTER ORDER BY BOM_USAGE ";
            iRetVal = oTools.GetData(oTools.Native, strArrSelect, ref oDsBomUsage, ref rsErr);
            if (iRetVal != (int)eFunctionResultStatus.FAILURE)
            {
                return (int)eFunctionResultStatus.SUCCESS;
            }
            else
            {
                return (int)eFunctionResultStatus.FAILURE;
            }
        }

        /// <summary>
        /// Asks the web API for the modules that need a license and appends a combo entry for each
        /// licensed one. Module 1002 adds Snag, 1003 adds Issue, and 1004 adds both Non
        /// Conformances entries. Entries go to the end of the combo after Load's removals. An empty
        /// license list still returns SUCCESS with nothing added. Errors are shown, logged and
        /// return FAILURE.
        /// </summary>
        private int CheckModuleLicenseDetails()
        {
            cWebAPI oWebAPI = new cWebAPI(ref oTools);
            DataSet oDsLicense = new DataSet();
            try
            {
                DataRequest oRequest = new DataRequest();
                DataResponse oResponse = new DataResponse();
                string sError = string.Empty;
                oRequest.filterCriteria = new List<FilterCriteria>();
                // One filter, LICENSE_REQUIRED equal to 1. The OPERATOR and DATA_TYPE values are
                // sent as they stand.
                oRequest.filterCriteria.Add(new FilterCriteria() { PROPERTY = "LICENSE_REQUIRED", PROPERTY_VALUE = "1", OPERATOR = 1, DATA_TYPE = 0 });
                // The session token from oTools authorises the request.
                oRequest.Token = oTools.sToken;
                oResponse = oWebAPI.Post<DataRequest, DataResponse>("Utilities/GetModuleLicenseDetails", oRequest);
                // A null response means no answer came back. It is logged, and the method returns
                // FAILURE without touching the combo.
                if (oResponse == null)
                {
                    try
                    {
                        oTools.ErrorLog("Nucleus WebAPI: Utilities/GetModuleLicenseDetails response is null", "Nucleus WebAPI not accessible.", " CheckModuleLicenseDetails", this.Name, " CustomProperties");
                    }
                    catch { }
                    return (int)eFunctionResultStatus.FAILURE;
                }
                // Only the first error of the first process detail is checked. The
                // missing-license-file message passes through, so the method goes on and, without
                // licensed rows, adds nothing. Any other message becomes an exception.
                if (oResponse.ProcessDetails != null && oResponse.ProcessDetails[0].ErrorDetails != null && oResponse.ProcessDetails[0].ErrorDetails.Count > 0 && !string.IsNullOrWhiteSpace(oResponse.ProcessDetails[0].ErrorDetails[0].ErrorMsg))
                {
                    if (oResponse.ProcessDetails[0].ErrorDetails[0].ErrorMsg.ToString() != "License file missing. Please contact Administrator.")
                    {
                        throw new Exception(oResponse.ProcessDetails[0].ErrorDetails[0].ErrorMsg);
                    }
                }
                // The Select filters below expect MODULE_ID and LICENSED columns in the first
                // table of this converted set.
                oDsLicense = oWebAPI.ConvertDataListToDataSet(oResponse.DataList);
                if (oDsLicense != null && oDsLicense.Tables.Count > 0 && oDsLicense.Tables[0].Rows.Count > 0)
                {
                    // Each module is tested separately, so any combination of licensed modules
                    // adds just its own entries.
                    if (oDsLicense.Tables[0].Select("MODULE_ID=1002  AND LICENSED=1").Length > 0)
                    {
                        cboObjectType.Items.Add("Snag");
                    }
                    if (oDsLicense.Tables[0].Select("MODULE_ID=1003  AND LICENSED=1").Length > 0)
                    {
                        cboObjectType.Items.Add("Issue");
                    }
                    if (oDsLicense.Tables[0].Select("MODULE_ID=1004  AND LICENSED=1").Length > 0)
                    {
                        cboObjectType.Items.Add("Non Conformances - Quality");
                        cboObjectType.Items.Add("Non Conformances - Safety");
                    }
                }
                return (int)eFunctionResultStatus.SUCCESS;
            }
            catch (Exception oException)
            {
                // The user sees the error, it is logged, and FAILURE is returned. Entries added
                // before the error stay in the combo.
                MessageBox.Show(oException.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(oException.ToString(), oException.Message, " ", this.Name, " CustomProperties");
                }
                catch { }
                return (int)eFunctionResultStatus.FAILURE;
            }
        }
        #endregion SectionOne

        #region Constructor
        /// <summary>
        /// Stores the caller's tools instance after the designer builds the controls. No data is
        /// loaded until Load runs.
        /// </summary>
        public frmCustomObjectClassLink(string sExplorer, ref  Shared.Tools roTools)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            oTools = roTools;
        }
        #endregion

        #region Low Event
        /// <summary>
        /// Prepares the combo and, when EditObject is set, selects the matching entry. Selecting it
        /// runs cboObjectType_SelectedIndexChanged, which fills the tree or list before the edit
        /// item is looked up. Any exception ends Load silently and leaves the form open with
        /// whatever was filled so far.
        /// </summary>
        private void frmCustomObjectClassLink_Load(object sender, System.EventArgs e)
        {

            try
            {
                int iRetVal = 0;

                // Items.Remove matches entries by value. Each removal moves every later entry up
                // one place, which the index adjustment below accounts for.
                if (oTools.IntegratePart == 0)
                    cboObjectType.Items.Remove("Part");
                if (oTools.IntegrateBOM == 0)
                {
                    cboObjectType.Items.Remove("BOM Usage");
                    cboObjectType.Items.Remove("BOM Item");
                }
                // License entries are appended after the removals, so they land at the end of the
                // shortened list.
                CheckModuleLicenseDetails();

                #region .. check for which screen the call it made and the node if it is for edit ..
                if (EditObject.Trim().Length > 0)
                {
                    // Maps a known name to its position in the full designer list, 0 through 18.
                    // Names not listed here, such as the licensed kinds, leave the index null.
                    switch (EditObject.ToUpper())
                    {
                        case "DOCUMENT":
                            this.iCboSelectedIndex = 0;
                            break;
                        case "PROJECT":
                            this.iCboSelectedIndex = 1;
                            break;
                        case "PROJECT TYPE":
                            this.iCboSelectedIndex = 2;
                            break;
                        case "TASK":
                            this.iCboSelectedIndex = 3;
                            break;
                        case "SYSTEM":
                            this.iCboSelectedIndex = 4;
                            break;
                        case "CHANGE PROPOSAL":
                            this.iCboSelectedIndex = 5;
                            break;
                        case "CHANGE NOTE":
                            this.iCboSelectedIndex = 6;
                            break;
                        case "PART":
                            this.iCboSelectedIndex = 7;
                            break;
                        case "BOM USAGE":
                            this.iCboSelectedIndex = 8;
                            break;
                        case "BOM ITEM":
                            this.iCboSelectedIndex = 9;
                            break;
                        case "TRANSMITTAL TYPE":
                            this.iCboSelectedIndex = 10;
                            break;
                        case "USER ORIGIN":
                            this.iCboSelectedIndex = 11;
                            break;
                        case "TIMESHEET":
                            this.iCboSelectedIndex = 12;
                            // iRetVal keeps the timesheet position for the focus test below.
                            iRetVal = 12;
                            break;
                        case "SUBMITTAL TYPE":
                            this.iCboSelectedIndex = 13;
                            break;
                        case "COMMENT RESPONSE SHEET":
                            this.iCboSelectedIndex = 14;
                            break;
                        case "SPECIALISATION":
                            this.iCboSelectedIndex = 15;
                            break;
                        case "RULE":
                            this.iCboSelectedIndex = 16;
                            break;
                        case "BID SPECIFICATIONS":
                            this.iCboSelectedIndex = 17;
                            break;
                        case "RISK":
                            this.iCboSelectedIndex = 18;
                            break;


                    }
                    // Positions above 9 come after the Part and BOM entries, so each removal moves
                    // them up. For example, TIMESHEET at 12 becomes 11 without Part, 10 without
                    // BOM, and 9 without both. A null index compares false and is left unchanged.
                    if (this.iCboSelectedIndex > 9)
                    {
                        if (oTools.IntegratePart == 0)
                            this.iCboSelectedIndex -= 1;
                        if (oTools.IntegrateBOM == 0)
                        {
                            this.iCboSelectedIndex -= 1;
                            this.iCboSelectedIndex -= 1;
                        }
                    }
                    // Licensed kinds have no fixed position, so the combo is scanned for the name
                    // in upper case. If the name occurs twice the last match wins, and a match is
                    // used only when its index is above 0.
                    if (EditObject.ToUpper() == "SNAG" || EditObject.ToUpper() == "ISSUE" || EditObject.ToUpper() == "NON CONFORMANCES - SAFETY" || EditObject.ToUpper() == "NON CONFORMANCES - QUALITY")
                    {
                        int iIndex = -1;
                        for (int i = 0; i < cboObjectType.Items.Count; ++i)
                            if (cboObjectType.Items[i].ToString().ToUpper() == EditObject.ToUpper())
                                iIndex = i;
                        if (iIndex > 0)
                            this.iCboSelectedIndex = iIndex;
                    }
                    // For TIMESHEET, iRetVal takes the adjusted position so the focus test
                    // compares against where the entry now is.
                    if (EditObject.ToUpper() == "TIMESHEET")
                        iRetVal = Convert.ToInt32(this.iCboSelectedIndex);
                    // Setting SelectedIndex raises SelectedIndexChanged, which fills xtlExplorer
                    // or xtlObjectType. An EditObject that matched nothing leaves the index null,
                    // so .Value throws and the catch ends Load with no kind selected.
                    this.cboObjectType.SelectedIndex = this.iCboSelectedIndex.Value;
                }
                // With CalledForEdit 1 and EditObject empty, the index is still null, and the
                // .Value reads below throw into the catch.
                if (iCalledForEdit == 1)
                {
                    // Positions 0, 1, 3, 7 and 13, the position held in iRetVal, and the RISK name
                    // all take the tree branch and search GENO_KEY. Every other position searches
                    // ID in the flat list. iRetVal is 0 unless EditObject is TIMESHEET.
                    if (!(this.iCboSelectedIndex.Value != 0 && this.iCboSelectedIndex.Value != 3 && this.iCboSelectedIndex.Value != 7 && this.iCboSelectedIndex.Value != 13 && this.iCboSelectedIndex.Value != 1 && this.iCboSelectedIndex.Value != iRetVal) || EditObject.ToUpper() == "RISK")
                    {
                        DevExpress.XtraTreeList.Nodes.TreeListNode oTreeListNode = null;
                        // FindNodeByFieldValue returns null when no node carries that key.
                        oTreeListNode = this.xtlExplorer.FindNodeByFieldValue("GENO_KEY", this.iEditGenKey);
                        // Focusing the node raises the tree's focus event, which loads that
                        // object's classes into the grid.
                        this.xtlExplorer.SetFocusedNode(oTreeListNode);
                    }
                    else
                    {
                        DevExpress.XtraTreeList.Nodes.TreeListNode oTreeListNode = null;
                        oTreeListNode = this.xtlObjectType.FindNodeByFieldValue("ID", this.iEditGenKey);
                        // Focusing the item raises xtlObjectType_FocusedNodeChanged, which loads
                        // its classes.
                        this.xtlObjectType.SetFocusedNode(oTreeListNode);
                    }
                }
                else
                {
                    // Not opened for edit: expand the first root so its children show.
                    if (this.xtlExplorer.Nodes.Count > 0)
                        this.xtlExplorer.Nodes.FirstNode.Expanded = true;
                }
                #endregion .. check for which screen the call it made and the node if it is for edit ..
                Shared.CWEIManager oCWei  = null;
                object oObject = null;               
                string sMessage =string.Empty;
                oCWei = new Shared.CWEIManager(ref oTools);
                oObject = this;
                // Initialise receives the executing module's name, the form name and the form
                // itself. A FAILURE result leads to no action.
                if (oCWei.Initialise(Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name,ref oObject, ref sMessage) == (int)eFunctionResultStatus.FAILURE)
                {
                }
               
            }
            catch
            {
                return;
            }
        
        
        }
        /// <summary>
        /// Switches the form to the chosen kind. It sets iObjectType, shows either the genealogy
        /// tree or the flat list, and fills that control. DOCUMENT, TASK, PROJECT, PART, RULE and
        /// RISK use the tree. The others fill xtlObjectType from a helper query or, for BID
        /// SPECIFICATIONS, from one in-memory row. The grid is not cleared here; the focus handlers
        /// reload it.
        /// </summary>
        private void cboObjectType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int iReturn = (int)eFunctionResultStatus.FAILURE;
            string _sError = string.Empty;          
            DataSet oDsWorkFlow = new DataSet();
            DataSet oDsFilterWF = new DataSet();
            DataSet oDsWorkFlowData = new DataSet();
            DataSet oDsClassChar = new DataSet();
            DataSet oDsCustomObjClassCharStageLink = new DataSet();
            DataSet oDsCR = null;
            DataSet oDsCN = null;
            DataSet oDsBomUsage = null;
            DataSet oDsTimesheet = null;
            try
            {
                // Disabled first and enabled again at the end only for the six kinds listed there,
                // so a thrown error leaves it off.
                this.llbWfClassLink.Enabled = false;
                // Matching uses the trimmed upper-case combo text. An entry whose text matches no
                // case changes nothing except disabling the link label.
                switch (cboObjectType.Text.Trim().ToUpper())
                {
                    case "DOCUMENT":
                        iObjectType = (int)eModule.DOCUMENT;
                        this.xtlExplorer.Visible = true;
                        this.xtlObjectType.Visible = false;
                        FillDocumentGenealogy();
                        break;
                    case "TASK":
                        iObjectType = (int)eModule.TASK;
                        this.xtlExplorer.Visible = true;
                        this.xtlObjectType.Visible = false;
                        FillTaskGenealogy(true);
                        break;
                    case "PROJECT":
                         // An empty data set is created here and the error text reset, but the
                         // project tree comes from FillProjectGenealogy.
                         DataSet oDsGetProjectByWfId=new DataSet();
                        _sError = string.Empty;
                        iObjectType = (int)eModule.PROJECT;
                        this.xtlExplorer.Visible = true;
                        this.xtlObjectType.Visible = false;
                        FillProjectGenealogy();
                        break;
                    case "PROJECT TYPE":
                        DataSet oDsProjectLineitems=new DataSet();
                        _sError=string.Empty;
                        iObjectType=(int)eModule.PROJECT_ORDER;
                        // On FAILURE, visibility and data source stay as they were, while
                        // iObjectType already holds the new code.
                        iReturn = GetProjectLineItems(ref oDsProjectLineitems, ref _sError);
                        if (iReturn != (int) eFunctionResultStatus.FAILURE)
                        {
                            this.xtlObjectType.Visible = true;
                            this.xtlExplorer.Visible = false;                            
                            xtlObjectType.DataSource = oDsProjectLineitems.Tables[0].DefaultView;
                            // The key field is set after binding, and the list is keyed on its ID
                            // column.
                            xtlObjectType.KeyFieldName = "Id";
                        }
                        break;
                    case "SYSTEM":
                        DataSet oDsProjectSys=new DataSet();
                        _sError=string.Empty;
                        iObjectType=(int)eModule.PART_GROUP;
                        iReturn = GetPartGroup(ref oDsProjectSys, ref _sError);
                        if (iReturn != (int)eFunctionResultStatus.FAILURE)
                        {
                            this.xtlObjectType.Visible = true;
                            this.xtlExplorer.Visible = false;                            
                            xtlObjectType.DataSource = oDsProjectSys.Tables[0].DefaultView;
                            xtlObjectType.KeyFieldName = "Id";
                        }
                        break;
                    case "PART":
                        iObjectType = (int)eModule.PART;
                        this.xtlExplorer.Visible = true;
                        this.xtlObjectType.Visible = false;
                        FillPartGenealogy();
                        break;
                    case "CHANGE PROPOSAL":
                        // A new data set for each selection, so rows from a previous choice are
                        // not carried over.
                        oDsCR = new DataSet();                       
                        iObjectType = (int)eModule.CHANGE_PROPOSAL;
                        iReturn = DisplayCR(ref oDsCR, ref _sError);
                        if (iReturn != (int)eFunctionResultStatus.FAILURE)
                        {
                            this.xtlObjectType.Visible =true;
                            this.xtlExplorer.Visible = false;                          
                            xtlObjectType.DataSource = oDsCR.Tables[0].DefaultView;
                            xtlObjectType.KeyFieldName = "Id";
                        }
                        break;
                    case "BOM USAGE":
                        oDsBomUsage = new DataSet();
                        iObjectType = (int)eModule.BOM_USAGE;
                        // BOM usages come from BOM_USAGE_MASTER rather than GENEALOGY.
                        iReturn = GetAllBomUsages(ref oDsBomUsage, ref _sError);
                        if (iReturn != (int)eFunctionResultStatus.FAILURE)
                        {
                            this.xtlObjectType.Visible = true;
                            this.xtlExplorer.Visible = false;
                            xtlObjectType.DataSource = oDsBomUsage.Tables[0].DefaultView;
                            xtlObjectType.KeyFieldName = "ID";
                        }
                       break;
                    case "CHANGE NOTE":
                        oDsCN = new DataSet();
                        iObjectType = (int)eModule.CHANGE_NOTICE;
                        iReturn = DisplayCN(ref oDsCN, ref _sError);
                        if (iReturn != (int)eFunctionResultStatus.FAILURE)
                        {
                            this.xtlObjectType.Visible = true;
                            this.xtlExplorer.Visible = false;
                            xtlObjectType.DataSource = oDsCN.Tables[0].DefaultView;
                            xtlObjectType.KeyFieldName = "Id";
                        }
                        break;
                    case "BOM ITEM":
                        DataSet oDsBOMItem = new DataSet();
                        iObjectType = (int)eModule.BOM_ITEM;
                        iReturn = DisplayBOMITem(ref oDsBOMItem, ref _sError);
                        if (iReturn != (int)eFunctionResultStatus.FAILURE)
                        {
                            this.xtlObjectType.Visible = true;
                            this.xtlExplorer.Visible = false;
                            xtlObjectType.DataSource = oDsBOMItem.Tables[0].DefaultView;
                            xtlObjectType.KeyFieldName = "Id";
                        }
                        break;
                    case "TRANSMITTAL TYPE":                        
                        DataSet oDsTransType = new DataSet();
                        _sError = string.Empty;
                        iObjectType = (int)eModule.TRANSMITTAL_TYPE;
                        // Transmittal types are the CATEGORY 0 rows of TRANSMITTAL_TYPE_MSTR.
                        iReturn = GetTransmittalType(ref oDsTransType, ref _sError);
                        if (iReturn != (int)eFunctionResultStatus.FAILURE)
                        {
                            this.xtlObjectType.Visible = true;
                            this.xtlExplorer.Visible = false;                         
                            xtlObjectType.DataSource = oDsTransType.Tables[0].DefaultView;
                            xtlObjectType.KeyFieldName = "Id";
                        }
                        break;
                    case "USER ORIGIN":
                        DataSet oDsUserOrigin = new DataSet();
                        iObjectType = (int)eModule.SENDER_ORGANIZATION;
                        iReturn = DisplayUserAccount(ref oDsUserOrigin, ref _sError);
                        if (iReturn != (int)eFunctionResultStatus.FAILURE)
                        {
                            this.xtlObjectType.Visible = true;
                            this.xtlExplorer.Visible = false;
                            // RootValue is reset to null before this list is bound.
                            xtlObjectType.RootValue = null;
                            xtlObjectType.DataSource = oDsUserOrigin.Tables[0].DefaultView;
                            xtlObjectType.KeyFieldName = "Id";
                        }
                        break;
                    case "TIMESHEET":
                        oDsTimesheet = new DataSet();
                        iObjectType = (int)eModule.TIMESHEET;
                        iReturn = DisplayTimeSheet(ref oDsTimesheet, ref _sError);
                        if (iReturn != (int)eFunctionResultStatus.FAILURE)
                        {
                            this.xtlObjectType.Visible = true;
                            this.xtlExplorer.Visible = false;
                            xtlObjectType.DataSource = oDsTimesheet.Tables[0].DefaultView;
                            xtlObjectType.KeyFieldName = "Id";
                        }
                        break;
                    case "SUBMITTAL TYPE":
                        DataSet oDsSubmittalType = new DataSet();
                        iObjectType = (int)eModule.SUBMITTAL_TYPE;
                        // Submittal types are the CATEGORY 1 rows of the same table as transmittal
                        // types.
                        iReturn = GetSubmittalType(ref oDsSubmittalType, ref _sError);
                        if (iReturn != (int)eFunctionResultStatus.FAILURE)
                        {
                            this.xtlObjectType.Visible = true;
                            this.xtlExplorer.Visible = false;
                            xtlObjectType.DataSource = oDsSubmittalType.Tables[0].DefaultView;
                            xtlObjectType.KeyFieldName = "Id";
                        }
                        break;
                    case "COMMENT RESPONSE SHEET":
                        DataSet oDsCrs = new DataSet();
                        iObjectType = (int)eModule.COMMENT_RESPONSE;
                        iReturn = DisplayCRS(ref oDsCrs, ref _sError);
                        if (iReturn != (int)eFunctionResultStatus.FAILURE)
                        {
                            this.xtlObjectType.Visible = true;
                            this.xtlExplorer.Visible = false;
                            xtlObjectType.DataSource = oDsCrs.Tables[0].DefaultView;
                            xtlObjectType.KeyFieldName = "Id";
                        }
                        break;
                    case "SPECIALISATION":
                        DataSet oDsSpecialisation = new DataSet();
                        iObjectType = (int)eModule.SPECIALISATION;
                        iReturn = GetSpecialisationType(ref oDsSpecialisation, ref _sError);
                        if (iReturn != (int)eFunctionResultStatus.FAILURE)
                        {
                            this.xtlObjectType.Visible = true;
                            this.xtlExplorer.Visible = false;
                            xtlObjectType.DataSource = oDsSpecialisation.Tables[0].DefaultView;
                            xtlObjectType.KeyFieldName = "Id";
                        }
                        break;
                    case "SNAG":
                        DataSet oDsSnags = new DataSet();
                        iObjectType = (int)eModule.SNAG_ADMIN;
                        iReturn = DisplaySnags(ref oDsSnags, ref _sError);                        
                        if (iReturn != (int)eFunctionResultStatus.FAILURE)
                        {
                            this.xtlObjectType.Visible = true;
                            this.xtlExplorer.Visible = false;
                            xtlObjectType.DataSource = oDsSnags.Tables[0].DefaultView;
                            xtlObjectType.KeyFieldName = "Id";
                        }
                        break;
                    case "ISSUE":
                        DataSet oDsIssues = new DataSet();
                        iObjectType = (int)eModule.ISSUE_ADMIN;
                        iReturn = DisplayIssues(ref oDsIssues, ref _sError);
                        if (iReturn != (int)eFunctionResultStatus.FAILURE)
                        {
                            this.xtlObjectType.Visible = true;
                            this.xtlExplorer.Visible = false;
                            xtlObjectType.DataSource = oDsIssues.Tables[0].DefaultView;
                            xtlObjectType.KeyFieldName = "Id";
                        }
                        break;
                    case "NON CONFORMANCES - QUALITY":
                        DataSet dsNCRQuality = new DataSet();
                        iObjectType = (int)eModule.NON_CONFORMANCES_QUALITY_ADMIN;
                        iReturn = DisplayNCRQuality(ref dsNCRQuality, ref _sError);
                        if (iReturn != (int)eFunctionResultStatus.FAILURE)
                        {
                            this.xtlObjectType.Visible = true;
                            this.xtlExplorer.Visible = false;
                            xtlObjectType.DataSource = dsNCRQuality.Tables[0].DefaultView;
                            xtlObjectType.KeyFieldName = "Id";
                        }
                        break;
                    case "NON CONFORMANCES - SAFETY":
                        DataSet dsNCRSafety = new DataSet();
                        iObjectType = (int)eModule.NON_CONFORMANCES_SAFETY_ADMIN;
                        iReturn = DisplayNCRSafety(ref dsNCRSafety, ref _sError);
                        if (iReturn != (int)eFunctionResultStatus.FAILURE)
                        {
                            this.xtlObjectType.Visible = true;
                            this.xtlExplorer.Visible = false;
                            xtlObjectType.DataSource = dsNCRSafety.Tables[0].DefaultView;
                            xtlObjectType.KeyFieldName = "Id";
                        }
                        break;
                    case "RULE":
                        iObjectType = (int)eModule.RULES_REGISTER;
                        this.xtlExplorer.Visible = true;
                        this.xtlObjectType.Visible = false;
                        // RULE reuses the OBJECT 1 genealogy with OBJECT returned as 48, so
                        // focused nodes report that code to ListAssignedCLass.
                        FillTaskGenealogy(false);
                        break;
                    case "RISK":
                        iObjectType = (int)eModule.RISK_REGISTER;
                        this.xtlExplorer.Visible = true;
                        this.xtlObjectType.Visible = false;
                        // The risk tree comes from RISK_CATEGORY_MASTER, and each row carries the
                        // RISK_REGISTER code.
                        FillRiskDetails();
                        break;
                    case "BID SPECIFICATIONS":
                        iObjectType = (int)eModule.BID_SPECIFICATIONS;
                        this.xtlExplorer.Visible = false;
                        this.xtlObjectType.Visible = true;
                        // Bid specifications have one fixed item with ID 0, built in memory rather
                        // than read from the database. Focusing it lists the classes for object id
                        // 0 of that module.
                        DataSet oDsClaType = new DataSet();
                        oDsClaType.Tables.Add("Bid_Specification");
                        oDsClaType.Tables[0].Columns.Add("ID", typeof(System.Int32));
                        oDsClaType.Tables[0].Columns.Add("DESCR", typeof(System.String));
                        oDsClaType.Tables[0].Columns.Add("ROW_STATUS", typeof(string));
                        DataRow oDRClaType = oDsClaType.Tables[0].NewRow();
                        oDRClaType["ID"] = 0;
                        oDRClaType["DESCR"] = "Bid Specifications";
                        oDRClaType["ROW_STATUS"] = 0;
                        oDsClaType.Tables[0].Rows.Add(oDRClaType);
                        oDsClaType.AcceptChanges();
                        xtlObjectType.DataSource = oDsClaType.Tables[0].DefaultView;
                        xtlObjectType.KeyFieldName = "ID";
                        break;
                }

                // When the list has nodes but no selection, MoveFirst focuses the first node,
                // which triggers xtlObjectType_FocusedNodeChanged and loads its classes.
                if (this.xtlObjectType.Nodes.Count > 0 && this.xtlObjectType.Selection.Count == 0)
                {
                    this.xtlObjectType.MoveFirst();
                }

                // The workflow link is offered only for these six kinds. btnOk_Click's
                // workflow-link write depends on the same state.
                if (cboObjectType.Text.Trim().ToUpper() == "DOCUMENT" || cboObjectType.Text.Trim().ToUpper() == "TASK" || cboObjectType.Text.Trim().ToUpper() == "PART" || cboObjectType.Text.Trim().ToUpper() == "CHANGE PROPOSAL" || cboObjectType.Text.Trim().ToUpper() == "CHANGE NOTE" || cboObjectType.Text.Trim().ToUpper() == "BOM USAGE")
                {
                    this.llbWfClassLink.Enabled = true;
                }
                // The first explorer root is expanded only when it is already selected.
                if (this.xtlExplorer.Nodes.Count > 0 && this.xtlExplorer.Nodes.FirstNode.Selected)
                {
                    this.xtlExplorer.Nodes.FirstNode.Expanded = true;
                }
                    
            }
            catch (Exception oException)
            {
                // Errors here are logged, not shown.
                _sError = oException.Message;
                try
                {
                    oTools.ErrorLog(oException.ToString(), oException.Message, "", this.Name, "CustomProperties"); 
                }
                catch { }
            }
        }
        /// <summary>
        /// Same top-level genealogy listing as DisplayCR, for the COMMENT_RESPONSE module.
        /// </summary>
        private int DisplayCRS(ref DataSet oDsCrs, ref string sErr)
        {
            try
            {
                string[] strSql = new string[1];
                int iReturn = -1;
                strSql[0] = @"*,SELECT GENO_KEY AS ID,LEVEL_CODE AS DESCR,0 AS ROW_STATUS FROM GENEALOGY WHERE OBJECT=" + Convert.ToInt32(eModule.COMMENT_RESPONSE) + " AND LEVEL_NUMBER=-1";
                iReturn = oTools.GetData(oTools.Native, strSql, ref oDsCrs, ref sErr);
                return iReturn;
            }
            catch
            {
                return (int)eFunctionResultStatus.FAILURE;
            }
        }
        /// <summary>
        /// Reads all specialisations as ID and DESCR rows, with ROW_STATUS 0 for the flat list.
        /// </summary>
        private int GetSpecialisationType(ref DataSet oDsSpecialisation, ref string sErr)
        {
            try
            {
                string[] strSql = new string[1];
                int iReturn = -1;
                strSql[0] = @"*,SELECT  SPECIALISATION_ID AS ID,SPECIALISATION_NAME AS DESCR,0 AS ROW_STATUS FROM SPECIALISATION_MASTER";
                iReturn = oTools.GetData(oTools.Native, strSql, ref oDsSpecialisation, ref sErr);
                return iReturn;
            }
            catch
            {
                return (int)eFunctionResultStatus.FAILURE;
            }
        }
        #endregion 

        #region Explorer Events

        /// <summary>
        /// Loads the classes assigned to the focused tree node. GENO_KEY and OBJECT are read from
        /// the selection, Custom.ListAssignedCLass fetches the class rows, and the grid is rebound
        /// to a merged copy. Held workflow rows that belong to another object are dropped. Any
        /// exception is ignored, and the grid keeps its old rows.
        /// </summary>
        private void xtlExplorer_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {

            string sError = string.Empty;
            DataSet oDsCheckedClasses = new DataSet();
            try
            {
                // The key is read from Selection[0], not from the event arguments. With nothing
                // selected this throws, and the catch leaves iGenKey and the grid as they were.
                iGenKey = System.Convert.ToInt32(this.xtlExplorer.Selection[0]["GENO_KEY"].ToString());
                // OBJECT, not iObjectType, decides which kind's classes are listed. For the rule
                // tree it is 48, from FillTaskGenealogy(false).
                int iObject = System.Convert.ToInt32(this.xtlExplorer.Selection[0]["OBJECT"].ToString());
                Custom oCustClass = new Custom(ref oTools);
                // Errors from the call land in sError, which is not read. An empty result makes
                // Tables[0] throw below.
                oCustClass.ListAssignedCLass(this.iGenKey.Value, iObject, ref oDsCheckedClasses, ref sError);
                this.grdClassChar.DataSource = null;
                this.grdClassChar.DataSource = oDsCheckedClasses.Tables[0];
               
                    this.oDsClassAssignedTonode = null;
                    this.oDsClassAssignedTonode = new DataSet();
                    // Merge copies the fetched tables and their relations into a fresh data set.
                    // The grid's ClassChar detail level and CheckCharacterDuplication both need
                    // the characteristics table present, and later checkbox edits change only this
                    // copy.
                    this.oDsClassAssignedTonode.Merge(oDsCheckedClasses);
               
                this.grdClassChar.DataSource = this.oDsClassAssignedTonode.Tables[0];
                if (oDsWorkFlowLink != null) 
                {
                    if (oDsWorkFlowLink.Tables.Count > 0)
                    {
                        if (oDsWorkFlowLink.Tables[0].Rows.Count > 0)
                        {
                            // OBJ_TYPE_ID of the first workflow row tells whose rows are held. A
                            // different key swaps in an empty set, so those rows are not written
                            // for this node.
                            if (iGenKey != oTools.ConvertToInt(oDsWorkFlowLink.Tables[0].Rows[0]["OBJ_TYPE_ID"].ToString()))
                            {
                                oDsWorkFlowLink = new DataSet();
                            }
                        }

                    }
                }

            }

            catch (Exception)
            {
            }


        }
        #endregion

        #region OkCancelEvents
        /// <summary>
        /// Closes without saving. The button's DialogResult is Cancel.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Finds characteristics shared by two or more selected classes. Selected classes
        /// (IS_SELECTED 1) are walked in table order, and each class's rows from Tables[1] go into
        /// dtTemp1. A CHAR_ID already there appends its CHAR_NAME to rsChar. Example: class A has
        /// characteristics 5 and 6, and class B has 6 and 7; A seeds 5 and 6, B reports 6 and adds
        /// 7, so the result is 1. rsChar must be empty on entry, because existing text also yields
        /// 1.
        /// </summary>
        private int CheckCharacterDuplication(DataSet oDSClassChar, ref string rsChar)
        {
            // Both row filters are set on the tables' shared DefaultView, and the selection filter
            // is cleared before returning.
            oDSClassChar.Tables[0].DefaultView.RowFilter = "IS_SELECTED=1";
            DataTable dtTemp = oDSClassChar.Tables[0].DefaultView.ToTable();
             DataTable dtTemp1 =null;
             DataTable dtSub;
            foreach (DataRow dr in dtTemp.Rows)
            {
                oDSClassChar.Tables[1].DefaultView.RowFilter = "CLASS_ID=" + dr["CLASS_ID"].ToString();
                dtSub = oDSClassChar.Tables[1].DefaultView.ToTable();

                // The first class that has characteristics seeds the list. A class with none
                // leaves dtTemp1 empty, so the next class seeds it instead.
                if (dtTemp1 == null || dtTemp1.Rows.Count == 0)
                {
                    dtTemp1 = dtSub.Copy();
                    continue;
                }
                else
                {
                    foreach (DataRow drSub in dtSub.Rows)
                    {
                        // The lookup is by CHAR_ID within the gathered rows. A duplicate is
                        // reported under the characteristic name from the later class's row.
                        dtTemp1.DefaultView.RowFilter = "CHAR_ID=" + drSub["CHAR_ID"].ToString();
                        DataTable dtRecords = dtTemp1.DefaultView.ToTable();
                        if (dtRecords.Rows.Count > 0)
                        {
                            if(rsChar.Length>0)
                            {
                                rsChar = rsChar + "," + drSub["CHAR_NAME"].ToString();
                            }
                            else
                            {
                                rsChar = drSub["CHAR_NAME"].ToString();
                            }
                            oDSClassChar.Tables[0].DefaultView.RowFilter = "";
                        }
                        else
                            dtTemp1.ImportRow(drSub);
                    }
                }
            }
            oDSClassChar.Tables[0].DefaultView.RowFilter = "";
            // The result depends only on rsChar being non-empty.
            if (rsChar.Length > 0)
                return 1;
            else
                return 0;
                
        }
        /// <summary>
        /// Saves the class links. It validates the selection, queues link and delink commands for
        /// the marked rows and runs them in one ExecuteSQL call. It then posts each addition and
        /// removal to the web API, refreshes the mail mapping, and rewrites workflow-link rows
        /// while the link label is enabled. A closing message reports the outcome and the form
        /// closes with OK. Early returns keep the form open, and exceptions are only logged.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            

               int iRetVal = (int)eFunctionResultStatus.FAILURE;
               string sError = string.Empty;
               string[] sSql = new string[1];
               int iStatus = 0;
               DevExpress.XtraGrid.Views.Grid.GridView gvParent = (DevExpress.XtraGrid.Views.Grid.GridView)grdClassChar.FocusedView;
               string[] rsArrUpdate = new string[1];
               int iClassId;
               int iCreatedBy = 0;
               Functions oFunctions = new Functions(ref oTools);
               Custom oCust = new Custom(ref oTools);
               System.Collections.ArrayList arrQuery = new System.Collections.ArrayList();
               string sQuery = string.Empty;
               bool bClassHasDocuments= false;
               bool bClassLinkedToMailConfig =false ;
               bool bCheckDelink = false;
               bool bCheckMailLink = false;
               string sClassName = string.Empty;
               string sName = string.Empty;
               DataSet oUsers = new DataSet();

                string sChar = string.Empty;
            try
            {
                  // No object kind or node chosen yet: there is no class list, and the M_3281 check
                  // further down would not be reached.
                  if (this.oDsClassAssignedTonode.Tables.Count == 0)
                  {
                      MessageBox.Show(WMsg.MsgManager.GetMessage("M_3281"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                      return;
                  }
                  // Characteristics shared between selected classes block the save. sChar holds
                  // their names for the message.
                  if (CheckCharacterDuplication(this.oDsClassAssignedTonode, ref sChar) == 1)
                  {                    
                      MessageBox.Show(WMsg.MsgManager.GetMessage("M_572") + " Characteristic(s) " + sChar + "  exists in more than one selected class.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;                    
                  }
                 // Tree kinds: the object is the focused genealogy node, iGenKey.
                 if (cboObjectType.Text.Trim().ToUpper() == "DOCUMENT" || cboObjectType.Text.Trim().ToUpper() == "TASK" || cboObjectType.Text.Trim().ToUpper() == "PART" || cboObjectType.Text.Trim().ToUpper() == "PROJECT" || cboObjectType.Text.Trim().ToUpper() == "RULE" || cboObjectType.Text.Trim().ToUpper() == "RISK")
                {
                    foreach (DataRow dr in this.oDsClassAssignedTonode.Tables[0].Rows)
                    {
                        // iStatus counts the checked classes for this save.
                        if (Convert.ToInt32(dr["IS_SELECTED"].ToString()) == 1)
                        {
                            iStatus++;
                        }
                        iClassId = Convert.ToInt32(dr["CLASS_ID"].ToString());

                        // ROW_STATUS A with the box checked means a new link. R with the box
                        // cleared means an existing link to remove. Rows in any other state queue
                        // nothing, including A rows that were checked and then unchecked again.
                        if (dr["ROW_STATUS"].ToString().ToUpper() == "A" && dr["IS_SELECTED"].ToString() == "1")
                        {
                            // The stored procedure gets node key, module code and class id in that
                            // order. For example, node 120 and class 7 give
                            // ASSIGN_CLASS_TO_OBJECTS 120, then the module code, then 7.
                            sQuery = "ASSIGN_CLASS_TO_OBJECTS " + iGenKey + "," + iObjectType.Value + "," + iClassId;
                            arrQuery.Add(sQuery);

                            iCreatedBy += 1;
                        }
                        else if (dr["ROW_STATUS"].ToString().ToUpper() == "R" && dr["IS_SELECTED"].ToString() == "0")
                        {
                            // A delink is validated before anything is queued. When the procedure
                            // returns rows, they are shown without CHAR_ID and OBJECT_TYPE, and
                            // answering No or Cancel abandons the whole save before any command
                            // runs.
                            sSql[0] = "*, EXEC SP_VALIDATE_CLASS_GENO_CAN_DELINK " + iClassId + "," + iGenKey + "," + iObjectType;
                            iRetVal = oTools.GetData(oTools.Native, sSql, ref oUsers, ref sError);
                            if (oUsers != null && oUsers .Tables.Count > 0 && oUsers .Tables[0]  .Rows.Count > 0)
                            {
                                string sReturn = string.Empty;
                                oUsers.Tables[0].Columns.Remove("CHAR_ID");
                                oUsers.Tables[0].Columns.Remove("OBJECT_TYPE");
                                oTools.oIShowObj.ShowMultipleHelpWindow(WMsg.MsgManager.GetMessage("M_17672"), oUsers, "CustomProperty", true, ref sReturn);
                                if (sReturn.ToUpper() == "NO" || sReturn.ToUpper() == "CANCEL")
                                    return;
                            }

                            // When this returns SUCCESS, the link is kept. The class name is
                            // collected for the closing message, the two flags choose the reason
                            // given, and IS_SELECTED is set back to 1 so the web API removal pass
                            // below skips the row. Only a result other than SUCCESS queues the
                            // delete. sName starts empty for each class: the call appends this class's fields.
                            sName = string.Empty;
                            if (oCust.CheckClassCanbeDelinked(iGenKey.Value, iClassId, iObjectType.Value, ref sName, ref bClassLinkedToMailConfig, ref bClassHasDocuments, ref sError) == (int)eFunctionResultStatus.SUCCESS)
                            {
                                if (sClassName == string .Empty)
                                {
                                    sClassName = dr["CLASS_NAME"].ToString();
                                }
                                else
                                {
                                    sClassName = sClassName + "," + dr["CLASS_NAME"].ToString();
                                }
                                if (bClassLinkedToMailConfig == true)
                                {
                                    bCheckMailLink = true;
                                }
                                if (bClassHasDocuments == true)
                                {
                                    bCheckDelink = true;
                                }
                                dr["IS_SELECTED"] = 1;                               
                            }
                            else
                            {
                                // The delink procedure takes the same arguments in the same order
                                // as the assign call.
                                sQuery = "DELETE_CLASS_FROM_OBJECTS " + iGenKey + "," + iObjectType.Value + "," + iClassId;


                                arrQuery.Add(sQuery);                                

                                 // For documents, sName lists the field names gathered by
                                 // CheckClassCanbeDelinked. They are placed as given inside
                                 // IN(...), and their CUSTOM_OBJECT_CHAR_DETAILS mapping rows are
                                 // removed together with the link.
                                 if (cboObjectType.Text.Trim().ToUpper() == "DOCUMENT")
                                        {
                                            if (sName.Length > 0)
                                            {                                                
                                                sQuery = "DELETE FROM MAPPING_MASTER WHERE FIELD_NAME IN(" + sName + ") AND TABLE_NAME='CUSTOM_OBJECT_CHAR_DETAILS'";
                                                arrQuery.Add(sQuery);                                                
                                            }
                                        }
                                iCreatedBy += 1;

                            }
                 
                        }

                    }

                }
                else
                {
                    // Flat-list kinds: the object is the item selected in xtlObjectType, read
                    // again for every class row.
                    string sSelectedClassNames = string.Empty;
                    

                    foreach (DataRow dr in this.oDsClassAssignedTonode.Tables[0].Rows)
                    {
                        if (Convert.ToInt32(dr["IS_SELECTED"].ToString()) == 1)
                        {
                            iStatus++;
                            if (sSelectedClassNames.Trim().Length > 0)
                                sSelectedClassNames += ",";
                            // Names of the checked classes, comma separated. They are gathered
                            // here and not shown afterwards.
                            sSelectedClassNames += dr["CLASS_NAME"].ToString();
                        }
                        iClassId = Convert.ToInt32(dr["CLASS_ID"].ToString());



                        // With no item selected, the message is shown and the thrown exception
                        // reaches the outer catch, which only logs it. The form stays open and
                        // nothing is written.
                        if (this.xtlObjectType.Selection.Count == 0)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_3281"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            throw (new Exception());
                        }

                        int iObjectId;
                        iObjectId = System.Convert.ToInt32(this.xtlObjectType.Selection[0]["ID"].ToString());
                        

                        if (dr["ROW_STATUS"].ToString().ToUpper() == "A" && dr["IS_SELECTED"].ToString() == "1")
                        {
                            // New links use ADD_OBJECT_CLASS with the list item's ID in place of a
                            // genealogy key.
                            sQuery = "ADD_OBJECT_CLASS " + iObjectId + "," + iObjectType.Value + "," + iClassId;
                            arrQuery.Add(sQuery);

                            iCreatedBy += 1;
                        }



                        else if (dr["ROW_STATUS"].ToString().ToUpper() == "R" && dr["IS_SELECTED"].ToString() == "0")
                        {
                            // Same check as for tree kinds, but keyed on the list item. sName is
                            // not reset before this call.
                            if (oCust.CheckClassCanbeDelinked(iObjectId, iClassId, iObjectType.Value, ref sName, ref bClassLinkedToMailConfig, ref bClassHasDocuments, ref sError) == (int)eFunctionResultStatus.SUCCESS)
                            {
                                if (sClassName == string.Empty)
                                {
                                    sClassName = dr["CLASS_NAME"].ToString();
                                }
                                else
                                {
                                    sClassName = sClassName + "," + dr["CLASS_NAME"].ToString();
                                }
                                if (bClassLinkedToMailConfig == true)
                                {
                                    bCheckMailLink = true;
                                }
                                if (bClassHasDocuments == true)
                                {
                                    bCheckDelink = true;
                                }
                                dr["IS_SELECTED"] = 1;
                            }

                                else
                                {
                                    // Dependent rows are removed first: user-group security, then
                                    // user security, both found through the link's O_C_LINK_ID,
                                    // and finally the link itself. Deleting the link earlier would
                                    // make both subqueries find nothing and leave those rows
                                    // behind.
                                    iCreatedBy += 1;
                                    sQuery = "DELETE FROM CUSTOM_CHAR_SEC_USER_GRP WHERE O_C_LINK_ID = " +
                                            "(SELECT O_C_LINK_ID FROM CUSTOM_OBJ_TYPE_CLASS_LINK " +
                                            " WHERE OBJ_TYPE_ID=" + iObjectId +
                                            " AND OBJ_TYPE=" + iObjectType.Value +
                                            " AND CLASS_ID = " + iClassId + ")";
                                    arrQuery.Add(sQuery);

                                    iCreatedBy += 1;
                                    sQuery = "DELETE FROM CUSTOM_CHAR_SEC_USER WHERE O_C_LINK_ID = " +
                                           "(SELECT O_C_LINK_ID FROM CUSTOM_OBJ_TYPE_CLASS_LINK " +
                                           " WHERE OBJ_TYPE_ID=" + iObjectId +
                                           " AND OBJ_TYPE=" + iObjectType.Value +
                                           " AND CLASS_ID = " + iClassId + ")";
                                    arrQuery.Add(sQuery);

                                    iCreatedBy += 1;
                                    sQuery = "DELETE FROM CUSTOM_OBJ_TYPE_CLASS_LINK" +
                                            " WHERE OBJ_TYPE_ID=" + iObjectId +
                                            " AND OBJ_TYPE=" + iObjectType.Value +
                                            " AND CLASS_ID = " + iClassId;
                                    arrQuery.Add(sQuery);
                                    iCreatedBy += 1;
                                }
                        }
                      }
                }
                // All queued commands go to one ExecuteSQL call, in queue order. With nothing
                // queued the save counts as successful and still reaches the web API and workflow
                // steps.
                if (arrQuery.Count > 0)
                {
                    sError = string.Empty;
                    sSql = new string[arrQuery.Count];
                    rsArrUpdate = new string[arrQuery.Count];
                    arrQuery.CopyTo(sSql);
                    iRetVal = oTools.ExecuteSQL(oTools.Native, sSql, ref rsArrUpdate, ref sError);
                }
                else
                {
                    iRetVal = (int)eFunctionResultStatus.SUCCESS;
                }

                if (iRetVal == (int)eFunctionResultStatus.SUCCESS)
                {
                    cWebAPI oWebAPI = new cWebAPI(ref oTools);
                    DataRow[] drLinks = null;
                    // Each row marked for adding is posted as its own request with OPERATION_ID 0.
                    // Rows marked for removal follow with OPERATION_ID 2.
                    drLinks = this.oDsClassAssignedTonode.Tables[0].Select("ROW_STATUS = 'A' AND IS_SELECTED = 1");
                    if (drLinks != null && drLinks.Length > 0)
                    {
                        for (int iLink = 0; iLink < drLinks.Length; iLink++)
                        {
                            ProcessResponse oResponse = new ProcessResponse();
                            CustomCharClassObjectLinkMasterRequest oRequest = new CustomCharClassObjectLinkMasterRequest();
                            CustomCharClassObjectLinkMaster oLinkMaster = new CustomCharClassObjectLinkMaster();
                            // OBJECT_ID uses the genealogy key for tree kinds and the selected
                            // list ID otherwise, the same split as the SQL above.
                            if (cboObjectType.Text.Trim().ToUpper() == "DOCUMENT" || cboObjectType.Text.Trim().ToUpper() == "TASK" || cboObjectType.Text.Trim().ToUpper() == "PART" || cboObjectType.Text.Trim().ToUpper() == "PROJECT" || cboObjectType.Text.Trim().ToUpper() == "RULE" || cboObjectType.Text.Trim().ToUpper() == "RISK")
                                oLinkMaster.OBJECT_ID = iGenKey;
                            else
                                oLinkMaster.OBJECT_ID = System.Convert.ToInt32(this.xtlObjectType.Selection[0]["ID"].ToString());
                            oLinkMaster.OBJECT_TYPE = iObjectType;
                            oLinkMaster.OPERATION_ID = 0;
                            oLinkMaster.PROCESS_ID = 1;
                            oLinkMaster.customCharClassLinks = new List<CustomCharClassLinks>();
                            oLinkMaster.customCharClassLinks.Add(new CustomCharClassLinks() { OPERATION_ID = 0, CLASS_ID = Convert.ToInt32(drLinks[iLink]["CLASS_ID"]) });
                            oRequest.classObjectLinkMaster = new List<CustomCharClassObjectLinkMaster>();
                            oRequest.classObjectLinkMaster.Add(oLinkMaster);
                            oRequest.Token = oTools.sToken;
                            oResponse = oWebAPI.Post<CustomCharClassObjectLinkMasterRequest, ProcessResponse>("CustomProperties/ManageObjectCustomProperty", oRequest);
                            // An empty token in the response is treated as an expired session.
                            // Relogin refreshes oTools.sToken, and the same request is posted once
                            // more.
                            if (oResponse != null && oResponse.Token.ToString().Length == 0)
                            {
                                string sReloginError = string.Empty;
                                if (oTools.Relogin(ref sReloginError) == (int)eFunctionResultStatus.SUCCESS)
                                {
                                    oRequest.Token = oTools.sToken;
                                    oResponse = oWebAPI.Post<CustomCharClassObjectLinkMasterRequest, ProcessResponse>("CustomProperties/ManageObjectCustomProperty", oRequest);
                                }
                            }
                        }
                    }
                    drLinks = null;
                    // Removals are posted in the same way, one class per request, with
                    // OPERATION_ID 2 on both the master and the class entry.
                    drLinks = this.oDsClassAssignedTonode.Tables[0].Select("ROW_STATUS = 'R' AND IS_SELECTED = 0");
                    if (drLinks != null && drLinks.Length > 0)
                    {
                        for (int iLink = 0; iLink < drLinks.Length; iLink++)
                        {
                            ProcessResponse oResponse = new ProcessResponse();
                            CustomCharClassObjectLinkMasterRequest oRequest = new CustomCharClassObjectLinkMasterRequest();
                            CustomCharClassObjectLinkMaster oLinkMaster = new CustomCharClassObjectLinkMaster();
                            if (cboObjectType.Text.Trim().ToUpper() == "DOCUMENT" || cboObjectType.Text.Trim().ToUpper() == "TASK" || cboObjectType.Text.Trim().ToUpper() == "PART" || cboObjectType.Text.Trim().ToUpper() == "PROJECT" || cboObjectType.Text.Trim().ToUpper() == "RULE" || cboObjectType.Text.Trim().ToUpper() == "RISK")
                                oLinkMaster.OBJECT_ID = iGenKey;
                            else
                                oLinkMaster.OBJECT_ID = System.Convert.ToInt32(this.xtlObjectType.Selection[0]["ID"].ToString());
                            oLinkMaster.OBJECT_TYPE = iObjectType;
                            oLinkMaster.OPERATION_ID = 2;
                            oLinkMaster.PROCESS_ID = 1;
                            oLinkMaster.customCharClassLinks = new List<CustomCharClassLinks>();
                            oLinkMaster.customCharClassLinks.Add(new CustomCharClassLinks() { OPERATION_ID = 2, CLASS_ID = Convert.ToInt32(drLinks[iLink]["CLASS_ID"]) });
                            oRequest.classObjectLinkMaster = new List<CustomCharClassObjectLinkMaster>();
                            oRequest.classObjectLinkMaster.Add(oLinkMaster);
                            oRequest.Token = oTools.sToken;
                            oResponse = oWebAPI.Post<CustomCharClassObjectLinkMasterRequest, ProcessResponse>("CustomProperties/ManageObjectCustomProperty", oRequest);
                            if (oResponse != null && oResponse.Token.ToString().Length == 0)
                            {
                                string sReloginError = string.Empty;
                                if (oTools.Relogin(ref sReloginError) == (int)eFunctionResultStatus.SUCCESS)
                                {
                                    oRequest.Token = oTools.sToken;
                                    oResponse = oWebAPI.Post<CustomCharClassObjectLinkMasterRequest, ProcessResponse>("CustomProperties/ManageObjectCustomProperty", oRequest);
                                }
                            }
                        }
                    }
                }

                // A failed SQL batch stops here and the form stays open. The server's
                // duplicate-assignment text is replaced with message M_7044, and an empty error
                // shows nothing.
                if (iRetVal != (int)eFunctionResultStatus.SUCCESS)
                {
                    if (sError.Contains("The class is already assigned to this level"))
                    {
                        sError = WMsg.MsgManager.GetMessage("M_7044");
                    }
                    if (sError.Length > 0)
                        MessageBox.Show(sError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                else
                {
                    CCustomProperties oCCustomProperties = new CCustomProperties(ref oTools);
                    // The mail mapping is refreshed for this module code once the links have been
                    // written.
                    oCCustomProperties.UpdateMailMappingTable((int)iObjectType);
                }
                
               string[] arrSql = new string[1];
                
                string sWarning = string.Empty;

                // The workflow-link write runs only while the label is enabled, that is for
                // DOCUMENT, TASK, PART, CHANGE PROPOSAL, CHANGE NOTE and BOM USAGE.
                if (this.llbWfClassLink.Enabled == true)
                {
                    DataSet oDsWFData = null;
                    
                    string[] sarrQuery = new string[1];

                    string scboObjectText;
                    string sInsQry;
                    DataSet oDsWfLink = new DataSet();
                    int iobject_type = -1;

                    int i = 0;                    
                    int iObject = -1;
                    scboObjectText = cboObjectType.Text.Trim().ToUpper();
                    sInsQry = "";
                    oDsWFData = new DataSet();
                  
                    iobject_type = -1;

                    i = 0;
                    
                    // For DOCUMENT, TASK and PART the object is the genealogy node. For CHANGE
                    // PROPOSAL, CHANGE NOTE and BOM USAGE it is the selected list ID.
                    if (cboObjectType.Text.Trim().ToUpper() == "DOCUMENT" || cboObjectType.Text.Trim().ToUpper() == "TASK" || cboObjectType.Text.Trim().ToUpper() == "PART" || cboObjectType.Text.Trim().ToUpper() == "PROJECT")
                    {
                        iObject = iGenKey.Value;
                    }
                    else
                    {
                        iObject = System.Convert.ToInt32(this.xtlObjectType.Selection[0]["ID"].ToString());
                    }
                    sError = "";
                    // Module code for the link table. BOM USAGE uses the literal 502 here rather
                    // than an enum member, and other kinds leave -1.
                    switch (scboObjectText)
                    {
                        case "DOCUMENT":
                            iobject_type = (int)eModule.DOCUMENT;
                            break;
                        case "TASK":
                            iobject_type = (int)eModule.TASK;
                            break;
                        case "CHANGE PROPOSAL":
                            iobject_type = (int)eModule.CHANGE_PROPOSAL;
                            break;
                        case "PART":
                            iobject_type = (int)eModule.PART;
                            break;
                        case "CHANGE NOTE":
                            iobject_type = (int)eModule.CHANGE_NOTICE;
                            break;
                        case "BOM USAGE":
                            iobject_type = 502;
                            break;
                    }

                    // Reads the object's current class links. Their O_C_LINK_ID values are what
                    // the workflow rows attach to.
                    sarrQuery[0] = @"*,SELECT O_C_LINK_ID,CLASS_ID FROM CUSTOM_OBJ_TYPE_CLASS_LINK WHERE OBJ_TYPE_ID = " + iObject + " AND OBJ_TYPE = " + iobject_type + "";
                    iRetVal = oTools.GetData(oTools.Native, sarrQuery, ref oDsWFData, ref sError);
                    if (oDsWFData != null && oDsWFData.Tables.Count > 0 && oDsWFData.Tables[0].Rows.Count > 0)
                    {
                       
                        // When workflow rows are held, the old workflow links for each held
                        // O_C_LINK_ID are deleted first, one ExecuteSQL call per row. After that
                        // the upsert commands are built.
                        if (oDsWorkFlowLink != null && oDsWorkFlowLink.Tables.Count > 0 && oDsWorkFlowLink.Tables[0].Rows.Count > 0)
                        {                            
                            for (int i1 = 0; i1 < oDsWorkFlowLink.Tables[0].Rows.Count; i1++)
                            {
                                if (Convert.ToString(oDsWorkFlowLink.Tables[0].Rows[i1]["O_C_LINK_ID"]).Length > 0)
                                {
                                    sarrQuery[0] = "DELETE FROM CUSTOM_CLASS_WORKFLOW_LINK WHERE O_C_LINK_ID =" + Convert.ToInt32(oDsWorkFlowLink.Tables[0].Rows[i1]["O_C_LINK_ID"]);
                                    iRetVal = oTools.ExecuteSQL(oTools.Native, sarrQuery, ref arrSql, ref sError);
                                }
                            }                           
                            // There is one command slot per pair of a class link and a workflow
                            // row, and i3 advances for every pair. For example, 2 links and 3
                            // workflow rows give 6 slots, and slots whose CLASS_ID values differ
                            // stay null.
                            sarrQuery = new string[oDsWFData.Tables[0].Rows.Count * oDsWorkFlowLink.Tables[0].Rows.Count];
                            int iOrgCharId = -1;
                            int iOrgWfTeamId = -1;
                            int iOrgStageId = -1;
                            int iOrgWfId = -1;
                            int iO_C_LINK_ID = -1;
                            int iClassidinDataset = -1;
                            int iChaRid = -1;
                            int iWFId = -1;
                            int iWFTeamId = -1;
                            int iSRCSTAGEID = -1;
                            int iDESTSTAGEID = -1;
                            int iMANDATORY = -1;
                            int i3 = 0;
                            for (int i2 = 0; i2 < oDsWFData.Tables[0].Rows.Count; i2++)
                            {
                                for (int j = 0; j < oDsWorkFlowLink.Tables[0].Rows.Count; j++)
                                {
                                    // ORG_ values are the keys each row had when the workflow
                                    // dialog opened, copied in LlbWfClassLink_LinkClicked, and
                                    // they locate the stored record. The plain values are the
                                    // edited ones written back. TryParse leaves 0 for an empty or
                                    // non-numeric field.
                                    int.TryParse(oDsWorkFlowLink.Tables[0].Rows[j]["ORG_CHAR_ID"].ToString(), out iOrgCharId);
                                    int.TryParse(oDsWorkFlowLink.Tables[0].Rows[j]["ORG_WF_ID"].ToString(), out iOrgWfId);
                                    int.TryParse(oDsWorkFlowLink.Tables[0].Rows[j]["ORG_WF_TEAM_ID"].ToString(), out iOrgWfTeamId);
                                    int.TryParse(oDsWorkFlowLink.Tables[0].Rows[j]["ORG_STAGE_ID"].ToString(), out iOrgStageId);

                                    int.TryParse(oDsWFData.Tables[0].Rows[i2]["O_C_LINK_ID"].ToString(), out iO_C_LINK_ID);
                                    int.TryParse(oDsWFData.Tables[0].Rows[i2]["CLASS_ID"].ToString(), out iClassidinDataset);

                                    int.TryParse(oDsWorkFlowLink.Tables[0].Rows[j]["CHAR_ID"].ToString(), out iChaRid);
                                    int.TryParse(oDsWorkFlowLink.Tables[0].Rows[j]["WF_ID"].ToString(), out iWFId);
                                    int.TryParse(oDsWorkFlowLink.Tables[0].Rows[j]["WF_TEAM_ID"].ToString(), out iWFTeamId);
                                    int.TryParse(oDsWorkFlowLink.Tables[0].Rows[j]["STAGE_ID"].ToString(), out iSRCSTAGEID);
                                    int.TryParse(oDsWorkFlowLink.Tables[0].Rows[j]["IS_MANDATORY"].ToString(), out iMANDATORY);
                                    int.TryParse(oDsWorkFlowLink.Tables[0].Rows[j]["DESTINATION_STAGE_ID"].ToString(), out iDESTSTAGEID);
                                    // if the class id assigned is having an entry in workfloww link table
                                    if (oDsWFData.Tables[0].Rows[i2]["CLASS_ID"].ToString() == oDsWorkFlowLink.Tables[0].Rows[j]["CLASS_ID"].ToString())
                                    {
                                        // IF EXISTS looks up the record by its original keys and
                                        // updates it to the edited values. Otherwise a new record
                                        // is inserted with the edited values.
                                        sInsQry = "IF EXISTS (SELECT 1 FROM CUSTOM_CLASS_WORKFLOW_LINK WHERE O_C_LINK_ID =" + iO_C_LINK_ID + " and CLASS_ID =" + iClassidinDataset + " and CHAR_ID = " + iOrgCharId + " and WF_ID = " + iOrgWfId + " and WF_TEAM_ID = " + iOrgWfTeamId + " and DESTINATION_STAGE_ID = " + iDESTSTAGEID + " and SOURCE_STAGE_ID = " + iOrgStageId + ") UPDATE CUSTOM_CLASS_WORKFLOW_LINK SET O_C_LINK_ID =" + iO_C_LINK_ID + ",CLASS_ID = " + iClassidinDataset + ",CHAR_ID = " + iChaRid + ",WF_ID = " + iWFId + ",WF_TEAM_ID = " + iWFTeamId + ",SOURCE_STAGE_ID = " + iSRCSTAGEID + ",DESTINATION_STAGE_ID = " + iDESTSTAGEID + ",IS_MANDATORY = " + iMANDATORY + " WHERE O_C_LINK_ID =" + iO_C_LINK_ID + " and CLASS_ID =" + iClassidinDataset + " and CHAR_ID = " + iOrgCharId + " and WF_ID = " + iOrgWfId + " and WF_TEAM_ID = " + iOrgWfTeamId + " and SOURCE_STAGE_ID = " + iOrgStageId + " ELSE INSERT INTO CUSTOM_CLASS_WORKFLOW_LINK (O_C_LINK_ID,CLASS_ID,CHAR_ID,WF_ID,WF_TEAM_ID,SOURCE_STAGE_ID,IS_MANDATORY, DESTINATION_STAGE_ID)VALUES (" + iO_C_LINK_ID + "," + iClassidinDataset + "," + iChaRid + "," + iWFId + "," + iWFTeamId + "," + iSRCSTAGEID + "," + iMANDATORY + "," + iDESTSTAGEID + ")";
                                        sarrQuery[i3] = sInsQry;

                                    }

                                    i3++;
                                }
                            }

                            // On failure the error is shown and the method returns with the form
                            // open. Class links committed earlier stay in place.
                            iRetVal = oTools.ExecuteSQL(oTools.Native, sarrQuery, ref arrSql, ref sError);
                            if (iRetVal != (int)eFunctionResultStatus.SUCCESS)
                            {
                                if (sError.Length > 0)
                                    MessageBox.Show(sError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                          
                        }
                    }
                    else if (cboObjectType.Text.Trim().ToUpper() == "DOCUMENT" || cboObjectType.Text.Trim().ToUpper() == "TASK" || cboObjectType.Text.Trim().ToUpper() == "PART")
                    {
                        // When the object has no class links of its own, DOCUMENT, TASK and PART
                        // look at the node and all its descendants. The recursive CTE walks
                        // PARENT_GENO_KEY down from iObject and joins each key to
                        // CUSTOM_OBJ_TYPE_CLASS_LINK.
                        sarrQuery[0] = @"*,;WITH CTE AS(
                                                        SELECT	GENO_KEY, PARENT_GENO_KEY FROM GENEALOGY 
                                                        WHERE	GENO_KEY = " + iObject + @"
                                                        UNION	ALL	
                                                        SELECT	G.GENO_KEY, G.PARENT_GENO_KEY FROM GENEALOGY G
                                                        INNER	JOIN CTE ON G.PARENT_GENO_KEY = CTE.GENO_KEY)
                                                        SELECT G.GENO_KEY,C.O_C_LINK_ID,C.CLASS_ID FROM CTE G 
                                                        INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK C ON G.GENO_KEY = C.OBJ_TYPE_ID;
		                                               ";
                        iRetVal = oTools.GetData(oTools.Native, sarrQuery, ref oDsWfLink, ref sError);
                        if (oDsWfLink != null && oDsWfLink.Tables.Count > 0 && oDsWfLink.Tables[0].Rows.Count > 0)
                        {

                            if (oDsWorkFlowLink != null && oDsWorkFlowLink.Tables.Count > 0 && oDsWorkFlowLink.Tables[0].Rows.Count > 0)
                            {                            
                                // There is one slot per pair of a descendant link and a workflow
                                // row. Pairs whose classes differ get an empty string, and i
                                // counts every pair.
                                sarrQuery = new string[oDsWfLink.Tables[0].Rows.Count * oDsWorkFlowLink.Tables[0].Rows.Count];

                              // The {0} to {6} placeholders in the IF NOT EXISTS part are filled
                              // by string.Format from rsArg once the VALUES list is complete, so
                              // an identical existing record is left alone. For example, link 15,
                              // class 7, characteristic 3, workflow 2, team 4, stage 10, mandatory
                              // 1 and destination -1 end as VALUES (15,7,3,2,4,10,1,-1).
                              sInsQry = "IF NOT EXISTS (SELECT 1 FROM CUSTOM_CLASS_WORKFLOW_LINK WHERE O_C_LINK_ID = {0} and CLASS_ID = {1} and CHAR_ID = {2} and WF_ID = {3} and WF_TEAM_ID = {4} and SOURCE_STAGE_ID = {5} and DESTINATION_STAGE_ID={6})INSERT INTO CUSTOM_CLASS_WORKFLOW_LINK (O_C_LINK_ID,CLASS_ID,CHAR_ID,WF_ID,WF_TEAM_ID,SOURCE_STAGE_ID,IS_MANDATORY,DESTINATION_STAGE_ID)VALUES ( ";                                

                              for (int j1 = 0; j1 < oDsWfLink.Tables[0].Rows.Count; j1++)
                                {
                                    for (int j2 = 0; j2 < oDsWorkFlowLink.Tables[0].Rows.Count; j2++)
                                    {
                                        if (oDsWfLink.Tables[0].Rows[j1]["CLASS_ID"].ToString() == oDsWorkFlowLink.Tables[0].Rows[j2]["CLASS_ID"].ToString())
                                        {
                                            sarrQuery[i] = sInsQry + Convert.ToInt32(oDsWfLink.Tables[0].Rows[j1]["O_C_LINK_ID"].ToString()) + "," + Convert.ToInt32(oDsWfLink.Tables[0].Rows[j1]["CLASS_ID"].ToString()) + "," + Convert.ToInt32(oDsWorkFlowLink.Tables[0].Rows[j2]["CHAR_ID"].ToString()) + ",";
                                            object[] rsArg = new object[7];
                                            rsArg[0] = Convert.ToInt32(oDsWfLink.Tables[0].Rows[j1]["O_C_LINK_ID"].ToString());
                                            rsArg[1] = Convert.ToInt32(oDsWfLink.Tables[0].Rows[j1]["CLASS_ID"].ToString());
                                            rsArg[2] = Convert.ToInt32(oDsWorkFlowLink.Tables[0].Rows[j2]["CHAR_ID"].ToString());

                                            // Empty WF_ID and WF_TEAM_ID become 0 both in VALUES
                                            // and in the existence check.
                                            if (oDsWorkFlowLink.Tables[0].Rows[j2]["WF_ID"].ToString() != "")
                                            {
                                                sarrQuery[i] = sarrQuery[i] + Convert.ToInt32(oDsWorkFlowLink.Tables[0].Rows[j2]["WF_ID"].ToString()) + ",";
                                                rsArg[3] = Convert.ToInt32(oDsWorkFlowLink.Tables[0].Rows[j2]["WF_ID"].ToString());
                                            }
                                            else
                                            {
                                                sarrQuery[i] = sarrQuery[i] + "0,";
                                                rsArg[3] = "0";
                                            }
                                            if (oDsWorkFlowLink.Tables[0].Rows[j2]["WF_TEAM_ID"].ToString() != "")
                                            {
                                                sarrQuery[i] = sarrQuery[i] + Convert.ToInt32(oDsWorkFlowLink.Tables[0].Rows[j2]["WF_TEAM_ID"].ToString()) + ",";
                                                rsArg[4] = Convert.ToInt32(oDsWorkFlowLink.Tables[0].Rows[j2]["WF_TEAM_ID"].ToString());
                                            }
                                            else
                                            {
                                                sarrQuery[i] = sarrQuery[i] + "0,";
                                                rsArg[4] = "0";
                                            }
                                            // STAGE_ID and DESTINATION_STAGE_ID have no empty
                                            // fallback. An empty value throws, and the outer catch
                                            // logs it.
                                            sarrQuery[i] = sarrQuery[i] + Convert.ToInt32(oDsWorkFlowLink.Tables[0].Rows[j2]["STAGE_ID"].ToString()) + ",";
                                            rsArg[5] = Convert.ToInt32(oDsWorkFlowLink.Tables[0].Rows[j2]["STAGE_ID"].ToString());

                                            // IS_MANDATORY appears only in the inserted values,
                                            // not in the existence check.
                                            if (oDsWorkFlowLink.Tables[0].Rows[j2]["IS_MANDATORY"].ToString() != "")
                                            {
                                                sarrQuery[i] = sarrQuery[i] + Convert.ToInt32(oDsWorkFlowLink.Tables[0].Rows[j2]["IS_MANDATORY"].ToString()) + ",";
                                            }
                                            else
                                            {
                                                sarrQuery[i] = sarrQuery[i] + "0,";
                                            }
                                            
                                            sarrQuery[i] = sarrQuery[i] + Convert.ToInt32(oDsWorkFlowLink.Tables[0].Rows[j2]["DESTINATION_STAGE_ID"].ToString()) + ")";
                                            rsArg[6] = Convert.ToInt32(oDsWorkFlowLink.Tables[0].Rows[j2]["DESTINATION_STAGE_ID"].ToString());
                                            sarrQuery[i] = string .Format (sarrQuery[i], rsArg);


                                        }
                                        else
                                        {
                                            sarrQuery[i] = "";
                                        }
                                        i++;
                                    }
                                }
                               

                                    // Empty slots from unmatched pairs are passed to ExecuteSQL
                                    // together with the commands.
                                    iRetVal = oTools.ExecuteSQL(oTools.Native, sarrQuery, ref arrSql, ref sError);
                                   if (iRetVal != (int)eFunctionResultStatus.SUCCESS)
                                    {                                     
                                        if (sError.Length > 0)
                                            MessageBox.Show(sError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        return;
                                    }

                                    }
                                }
                            }                    
                }
                   // Any last status other than -1 starts the message with the linked/delinked
                   // sentence.
                   if(iRetVal !=-1)
                   sWarning = "The selected class(s) is linked/delinked to the object.";
                
                   // Classes that CheckClassCanbeDelinked kept are named in the message. When both
                   // flags are set, the assigned-values reason is the one shown.
                   if (sClassName != string.Empty)
                   {
                     if (bCheckDelink == true)
                       {
                          sWarning = sWarning + "Since values are already assigned to the characters, following class(s) cannot be removed from the object:" + sClassName;
                       }
                       else if (bCheckDelink == false && bCheckMailLink == true)
                       {
                           sWarning = sWarning + "Since characters have been used for configuring mail, following class(s) cannot be removed from the object:" + sClassName;                      
                       }
                   }
                MessageBox.Show(sWarning, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // DialogResult is set before Close, so the caller sees OK.
                this.DialogResult = DialogResult.OK;
                this.Close();

            }
            catch (Exception oException)
            {
                sError = oException.Message;
                try
                {
                    oTools.ErrorLog(oException.ToString(), oException.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
         
        }


        #endregion

        #region GridEvents
        /// <summary>
        /// Copies IS_SELECTED of the first selected grid row into iStatus for
        /// gvClasses_CellValueChanged, calling PostEditor before and after the read. Exceptions,
        /// for example from having no selected row, are ignored.
        /// </summary>
        private void gvClasses_CellValueChanging(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {

            DevExpress.XtraGrid.Views.Grid.GridView gvParent = (DevExpress.XtraGrid.Views.Grid.GridView)grdClassChar.FocusedView;
            try
            {
                this.gvClasses.PostEditor();
                this.iStatus = Convert.ToInt32(gvParent.GetDataRow(gvParent.GetSelectedRows()[0])["IS_SELECTED"].ToString());
                this.gvClasses.PostEditor();

            }
            catch
            { }
        }

        /// <summary>
        /// After a cell edit, sets ROW_STATUS on the first selected row, and an empty status
        /// becomes A, the mark btnOk_Click reads to queue a new link. A row checked and then
        /// unchecked keeps A, but btnOk_Click queues A only with the box checked, so nothing is
        /// sent for it. Exceptions are ignored.
        /// </summary>
        private void gvClasses_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {

            this.gvClasses.PostEditor();
            DevExpress.XtraGrid.Views.Grid.GridView gvParent = (DevExpress.XtraGrid.Views.Grid.GridView)grdClassChar.FocusedView;
            try
            {
                if (iStatus == 1)
                {
                    if (gvParent.GetDataRow(gvParent.GetSelectedRows()[0])["ROW_STATUS"].ToString() == "R")
                        gvParent.GetDataRow(gvParent.GetSelectedRows()[0])["ROW_STATUS"] = "O";
                    if (gvParent.GetDataRow(gvParent.GetSelectedRows()[0])["ROW_STATUS"].ToString() == "O")
                        gvParent.GetDataRow(gvParent.GetSelectedRows()[0])["ROW_STATUS"] = "R";
                    if (gvParent.GetDataRow(gvParent.GetSelectedRows()[0])["ROW_STATUS"].ToString() == "")
                        gvParent.GetDataRow(gvParent.GetSelectedRows()[0])["ROW_STATUS"] = "A";

                }

                if (iStatus == 0)
                {
                    if (gvParent.GetDataRow(gvParent.GetSelectedRows()[0])["ROW_STATUS"].ToString() == "R")
                        gvParent.GetDataRow(gvParent.GetSelectedRows()[0])["ROW_STATUS"] = "O";
                    if (gvParent.GetDataRow(gvParent.GetSelectedRows()[0])["ROW_STATUS"].ToString() == "O")
                        gvParent.GetDataRow(gvParent.GetSelectedRows()[0])["ROW_STATUS"] = "R";
                    if (gvParent.GetDataRow(gvParent.GetSelectedRows()[0])["ROW_STATUS"].ToString() == "")
                        gvParent.GetDataRow(gvParent.GetSelectedRows()[0])["ROW_STATUS"] = "A";

                }
                this.gvClasses.PostEditor();
            }

            catch
            {

            }
        }
        #endregion GridEvents
        /// <summary>
        /// Flat-list counterpart of xtlExplorer_FocusedNodeChanged. The selected ID and the module
        /// code for the combo kind go to ListAssignedCLass, and the result replaces the grid data
        /// and oDsClassAssignedTonode. Kinds without a case leave oDsCheckedClasses empty, so
        /// Tables[0] throws and the catch keeps the grid unchanged.
        /// </summary>
        private void xtlObjectType_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            string sError = string.Empty;
            DataSet oDsCheckedClasses = new DataSet();
            int iSelect = -1;
            try
            {
                Custom oCustClass = new Custom(ref oTools);

                switch (cboObjectType.Text.Trim().ToUpper())
                {
                    case "PROJECT TYPE":
                        // Every case reads the ID column of the first selected node. With nothing
                        // selected this throws, and nothing changes.
                        iSelect = System.Convert.ToInt32(this.xtlObjectType.Selection[0]["ID"].ToString());

                        oCustClass.ListAssignedCLass(iSelect, (int)eModule.PROJECT_ORDER, ref oDsCheckedClasses, ref sError);
                        break;
                    case "SYSTEM":
                        iSelect = System.Convert.ToInt32(this.xtlObjectType.Selection[0]["ID"].ToString());
                        oCustClass.ListAssignedCLass(iSelect, (int)eModule.PART_GROUP, ref oDsCheckedClasses, ref sError);
                        break;
                    case "CHANGE PROPOSAL":
                        iSelect = System.Convert.ToInt32(this.xtlObjectType.Selection[0]["ID"].ToString());
                        oCustClass.ListAssignedCLass(iSelect, (int)eModule.CHANGE_PROPOSAL, ref oDsCheckedClasses, ref sError);
                        break;
                    case "BOM USAGE":
                        iSelect = System.Convert.ToInt32(this.xtlObjectType.Selection[0]["ID"].ToString());
                        oCustClass.ListAssignedCLass(iSelect, (int)eModule.BOM_USAGE, ref oDsCheckedClasses, ref sError);
                        break;
                    case "CHANGE NOTE":
                        iSelect = System.Convert.ToInt32(this.xtlObjectType.Selection[0]["ID"].ToString());
                        oCustClass.ListAssignedCLass(iSelect, (int)eModule.CHANGE_NOTICE, ref oDsCheckedClasses, ref sError);
                        break;
                    case "BOM ITEM":
                        iSelect = System.Convert.ToInt32(this.xtlObjectType.Selection[0]["ID"].ToString());
                        oCustClass.ListAssignedCLass(iSelect, (int)eModule.BOM_ITEM, ref oDsCheckedClasses, ref sError);
                        break;
                    case "USER ORIGIN":
                        iSelect = System.Convert.ToInt32(this.xtlObjectType.Selection[0]["ID"].ToString());
                        oCustClass.ListAssignedCLass(iSelect, (int)(eModule.SENDER_ORGANIZATION), ref oDsCheckedClasses, ref sError);
                        break;

                    case "TRANSMITTAL TYPE":
                        iSelect = System.Convert.ToInt32(this.xtlObjectType.Selection[0]["ID"].ToString());

                        oCustClass.ListAssignedCLass(iSelect, (int)eModule.TRANSMITTAL_TYPE, ref oDsCheckedClasses, ref sError);
                        break;
                    case "TIMESHEET":
                        iSelect = System.Convert.ToInt32(this.xtlObjectType.Selection[0]["ID"].ToString());

                        oCustClass.ListAssignedCLass(iSelect, (int)eModule.TIMESHEET, ref oDsCheckedClasses, ref sError);
                        break;
                    case "SUBMITTAL TYPE":
                        iSelect = System.Convert.ToInt32(this.xtlObjectType.Selection[0]["ID"].ToString());
                        oCustClass.ListAssignedCLass(iSelect, (int)eModule.SUBMITTAL_TYPE, ref oDsCheckedClasses, ref sError);
                        break;
                    case "COMMENT RESPONSE SHEET":
                        iSelect = System.Convert.ToInt32(this.xtlObjectType.Selection[0]["ID"].ToString());
                        oCustClass.ListAssignedCLass(iSelect, (int)eModule.COMMENT_RESPONSE, ref oDsCheckedClasses, ref sError);
                        break;
                    case "SPECIALISATION":
                        iSelect = System.Convert.ToInt32(this.xtlObjectType.Selection[0]["ID"].ToString());
                        oCustClass.ListAssignedCLass(iSelect, (int)(eModule.SPECIALISATION), ref oDsCheckedClasses, ref sError);
                        break;
                    case "SNAG":
                        iSelect = System.Convert.ToInt32(this.xtlObjectType.Selection[0]["ID"].ToString());
                        oCustClass.ListAssignedCLass(iSelect, (int)(eModule.SNAG_ADMIN), ref oDsCheckedClasses, ref sError);
                        break;
                    case "ISSUE":
                        iSelect = System.Convert.ToInt32(this.xtlObjectType.Selection[0]["ID"].ToString());
                        oCustClass.ListAssignedCLass(iSelect, (int)(eModule.ISSUE_ADMIN), ref oDsCheckedClasses, ref sError);
                        break;
                    case "NON CONFORMANCES - QUALITY":
                        iSelect = System.Convert.ToInt32(this.xtlObjectType.Selection[0]["ID"].ToString());
                        oCustClass.ListAssignedCLass(iSelect, (int)(eModule.NON_CONFORMANCES_QUALITY_ADMIN), ref oDsCheckedClasses, ref sError);
                        break;
                    case "NON CONFORMANCES - SAFETY":
                        iSelect = System.Convert.ToInt32(this.xtlObjectType.Selection[0]["ID"].ToString());
                        oCustClass.ListAssignedCLass(iSelect, (int)(eModule.NON_CONFORMANCES_SAFETY_ADMIN), ref oDsCheckedClasses, ref sError);
                        break;
                    case "RULE":
                        iSelect = System.Convert.ToInt32(this.xtlObjectType.Selection[0]["ID"].ToString());
                        oCustClass.ListAssignedCLass(iSelect, (int)(eModule.RULES_REGISTER), ref oDsCheckedClasses, ref sError);
                        break;
                    case "RISK":
                        iSelect = System.Convert.ToInt32(this.xtlObjectType.Selection[0]["ID"].ToString());
                        oCustClass.ListAssignedCLass(iSelect, (int)(eModule.RISK_REGISTER), ref oDsCheckedClasses, ref sError);
                        break;
                    case "BID SPECIFICATIONS":
                        iSelect = System.Convert.ToInt32(this.xtlObjectType.Selection[0]["ID"].ToString());
                        oCustClass.ListAssignedCLass(iSelect, (int)(eModule.BID_SPECIFICATIONS), ref oDsCheckedClasses, ref sError);
                        break;


                }

                this.grdClassChar.DataSource = null;
                this.grdClassChar.DataSource = oDsCheckedClasses.Tables[0];
                    this.oDsClassAssignedTonode = null;
                    this.oDsClassAssignedTonode = new DataSet();
                    // Merge copies the fetched tables and relations into a fresh set. Checkbox
                    // edits then change only this copy, which btnOk_Click reads.
                    this.oDsClassAssignedTonode.Merge(oDsCheckedClasses);

                this.grdClassChar.DataSource = this.oDsClassAssignedTonode.Tables[0];

                // Held workflow rows for another ID are replaced with an empty set, as in the tree
                // handler. iSelect is the item's ID here.
                if (oDsWorkFlowLink != null)
                {
                    if (oDsWorkFlowLink.Tables.Count > 0)
                    {
                        if (oDsWorkFlowLink.Tables[0].Rows.Count > 0)
                        {
                            if (iSelect != oTools.ConvertToInt(oDsWorkFlowLink.Tables[0].Rows[0]["OBJ_TYPE_ID"].ToString()))
                            {
                                oDsWorkFlowLink = new DataSet();
                            }
                        }

                    }
                }
            }

            catch
            {
            }

        }

        /// <summary>
        /// Opens frmWorkFlowClassLink for the current object and its selected classes. At least one
        /// class must be selected, and no characteristic may be shared between selected classes.
        /// Workflow rows are fetched only when none are held for this object, and just the rows of
        /// selected classes are kept. After the ORG_ key copies are added, the dialog's result
        /// decides whether its rows or the snapshot are kept. Exceptions are shown.
        /// </summary>
        private void LlbWfClassLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            string sChar = string.Empty;
            string sError = string.Empty;
            string[] args = null;
            DevExpress.XtraGrid.Views.Grid.GridView gvParent = (DevExpress.XtraGrid.Views.Grid.GridView)grdClassChar.FocusedView;
            string[] rsArrUpdate = new string[1];
            int iClassId;
            int iObjectId;
            int iSelected = 0;
            Functions oFunctions = new Functions(ref oTools);
            Custom oCust = new Custom(ref oTools);
            string sLogData = string.Empty;
            string sObjectName = "";
            try
            {
                   // Message M_573 is followed by the names and a closing quote.
                   if (CheckCharacterDuplication(this.oDsClassAssignedTonode, ref sChar) == 1)
                  {
                      MessageBox.Show(WMsg .MsgManager .GetMessage ("M_573")+ sChar + "' exists in more than one selected class.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                  }
                bool bGetWFDetails;
                DataRow[] drSelected;
                string sFilter;
                frmWorkFlowClassLink oWForm;
                 // Tree kinds only count checked classes. Flat-list kinds also require a selected
                 // item.
                 if (cboObjectType.Text.Trim().ToUpper() == "DOCUMENT" || cboObjectType.Text.Trim().ToUpper() == "TASK" || cboObjectType.Text.Trim().ToUpper() == "PART" || cboObjectType.Text.Trim().ToUpper() == "PROJECT")
                {
                    foreach (DataRow dr in this.oDsClassAssignedTonode.Tables[0].Rows)
                    {
                        if (Convert.ToInt32(dr["IS_SELECTED"].ToString()) == 1)
                        {
                            iSelected++;
                        }
                    }
                    if (iSelected == 0)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3223"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                }
                else
                {
                    foreach (DataRow dr in this.oDsClassAssignedTonode.Tables[0].Rows)
                    {
                        if (Convert.ToInt32(dr["IS_SELECTED"].ToString()) == 1)
                        {
                            iSelected++;
                        }
                        iClassId = Convert.ToInt32(dr["CLASS_ID"].ToString());
                        // This test does not depend on the row, so an empty list selection returns
                        // on the first class row.
                        if (this.xtlObjectType.Selection.Count == 0)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_3281"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }

                        
                    }
                    if (iSelected == 0)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3223"),oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                // Object id for the dialog: the genealogy node for the four tree kinds, the
                // selected list ID otherwise.
                if (cboObjectType.Text.Trim().ToUpper() == "DOCUMENT" || cboObjectType.Text.Trim().ToUpper() == "TASK" || cboObjectType.Text.Trim().ToUpper() == "PART" || cboObjectType.Text.Trim().ToUpper() == "PROJECT")
                {
                    iObjectId = iGenKey.Value;
                }
                else
                {
                    iObjectId = System.Convert.ToInt32(this.xtlObjectType.Selection[0]["ID"].ToString());
                }
                sObjectName = cboObjectType.Text.Trim().ToUpper();
                bGetWFDetails = true;
                drSelected = null;
                sFilter = string.Empty;
                // Held rows for this same object are reused, so edits from an earlier dialog
                // survive reopening it. Otherwise GetWFDetails replaces them.
                if (oDsWorkFlowLink != null && oDsWorkFlowLink.Tables.Count > 0 && oDsWorkFlowLink.Tables[0].Rows.Count > 0)
                {
                    if (oTools.ConvertToInt(oDsWorkFlowLink.Tables[0].Rows[0]["OBJ_TYPE_ID"].ToString()) == iObjectId)
                    {
                        bGetWFDetails = false;
                    }
                }
                if (bGetWFDetails)
                    GetWFDetails(ref oDsWorkFlowLink, iObjectId, ref sError);
                if (oDsWorkFlowLink != null && oDsWorkFlowLink.Tables.Count > 0 && oDsWorkFlowLink.Tables[0].Rows.Count > 0)
                {
                    if (oDsClassAssignedTonode != null && oDsClassAssignedTonode.Tables.Count > 0 && oDsClassAssignedTonode.Tables[0].Rows.Count > 0)
                    {
                        // Builds a filter that excludes each selected class. For example, classes
                        // 7 and 9 give CLASS_ID <> 7 AND CLASS_ID <> 9, and each id passes through
                        // oTools.CompileSQL.
                        drSelected = oDsClassAssignedTonode.Tables[0].Select("IS_SELECTED = 1");
                        if (drSelected.Length > 0)
                        {
                            for (int iRow = 0; iRow < drSelected.Length; iRow++)
                            {
                                if (sFilter.Length > 0)
                                    sFilter += " AND ";
                                sFilter = sFilter + "  CLASS_ID <> " + oTools.CompileSQL(drSelected[iRow]["CLASS_ID"].ToString());
                            }
                        }
                        else
                        {
                            // With no class selected, the held rows are cleared and the dialog is
                            // not opened.
                            oDsWorkFlowLink.Tables[0].Clear();
                            return;
                        }
                        drSelected = null;
                        // The filter matches rows of unselected classes, which are removed from
                        // the held set and then committed.
                        drSelected = oDsWorkFlowLink.Tables[0].Select(sFilter);
                        if (drSelected.Length > 0)
                        {
                            for (int iRow = drSelected.Length - 1; iRow >= 0; iRow--)
                            {
                                oDsWorkFlowLink.Tables[0].Rows.Remove(drSelected[iRow]);
                            }
                            oDsWorkFlowLink.Tables[0].AcceptChanges();
                        }
                    }
                }
                // The snapshot is taken before the ORG_ columns are added, so a restored snapshot
                // lacks them until the next open adds them again.
                oDsWF = oDsWorkFlowLink.Copy();
                if (!oDsWorkFlowLink.Tables[0].Columns.Contains("ORG_WF_TEAM_ID"))
                    oDsWorkFlowLink.Tables[0].Columns.Add("ORG_WF_TEAM_ID", typeof(System.Int32));
                if (!oDsWorkFlowLink.Tables[0].Columns.Contains("ORG_STAGE_ID"))
                    oDsWorkFlowLink.Tables[0].Columns.Add("ORG_STAGE_ID", typeof(System.Int32));
                if (!oDsWorkFlowLink.Tables[0].Columns.Contains("ORG_CLASS_ID"))
                    oDsWorkFlowLink.Tables[0].Columns.Add("ORG_CLASS_ID", typeof(System.Int32));
                if (!oDsWorkFlowLink.Tables[0].Columns.Contains("ORG_CHAR_ID"))
                    oDsWorkFlowLink.Tables[0].Columns.Add("ORG_CHAR_ID", typeof(System.Int32));
                if (!oDsWorkFlowLink.Tables[0].Columns.Contains("ORG_WF_ID"))
                    oDsWorkFlowLink.Tables[0].Columns.Add("ORG_WF_ID", typeof(System.Int32));
                // ORG_ columns keep each row's keys as they were before editing. btnOk_Click uses
                // them to find the record to update.
                for (int i = 0; i < oDsWorkFlowLink.Tables[0].Rows.Count; i++)
                {
                    oDsWorkFlowLink.Tables[0].Rows[i]["ORG_WF_TEAM_ID"] = oDsWorkFlowLink.Tables[0].Rows[i]["WF_TEAM_ID"];
                    oDsWorkFlowLink.Tables[0].Rows[i]["ORG_STAGE_ID"] = oDsWorkFlowLink.Tables[0].Rows[i]["STAGE_ID"];
                    oDsWorkFlowLink.Tables[0].Rows[i]["ORG_CLASS_ID"] = oDsWorkFlowLink.Tables[0].Rows[i]["CLASS_ID"];
                    oDsWorkFlowLink.Tables[0].Rows[i]["ORG_CHAR_ID"] = oDsWorkFlowLink.Tables[0].Rows[i]["CHAR_ID"];
                    oDsWorkFlowLink.Tables[0].Rows[i]["ORG_WF_ID"] = oDsWorkFlowLink.Tables[0].Rows[i]["WF_ID"];
                }
                // The dialog receives the class copy, the workflow rows, the object id and the
                // upper-case kind name.
                oWForm = new frmWorkFlowClassLink(oDsClassAssignedTonode, oDsWorkFlowLink, iObjectId, sObjectName, ref oTools);
                oWForm.ShowDialog();

                // On Cancel, the dialog's set is kept only when it has fewer rows than it was
                // given, and otherwise the snapshot is restored. On OK the dialog's set is taken.
                if (oWForm.DialogResult == DialogResult.Cancel)
                {
                    if (oWForm.oDsWflink.Tables[0].Rows.Count < oDsWorkFlowLink.Tables[0].Rows.Count)
                    {
                        oDsWorkFlowLink = oWForm.oDsWflink;
                    }
                    else
                    {
                        oDsWorkFlowLink.Tables[0].Clear();
                        oDsWorkFlowLink = oDsWF.Copy();
                    }
                }
                else if (oWForm.DialogResult == DialogResult.OK)
                {
                    oDsWorkFlowLink = oWForm.oDsWflink;
                }

                oWForm.Dispose();
            }
            catch (Exception oException)
            {
                MessageBox.Show(oException.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Fetches the workflow links of one object id into oDsWflink. Each row joins a link to its
        /// class, characteristic, workflow, team, and source and destination stage names, and a
        /// destination of -1 shows as 'Any'. The UNION runs the same select twice, resolving stages
        /// once through the team's workflow and once through the link's WF_ID, and drops duplicate
        /// rows. Failures are shown with a Hand icon.
        /// </summary>
        private void GetWFDetails(ref DataSet oDsWflink, int iObject_id, ref string sError)
        {
            int iRetVal = -1;
            string[] sSql = new string[1];
            try
            {
                // Only OBJ_TYPE_ID filters the links. {0} is replaced with the object id by
                // string.Format.
                sSql[0] = string.Format(@"*,SELECT	CTCL.OBJ_TYPE_ID AS OBJ_TYPE_ID,WTM.WF_TEAM_NAME AS WF_TEAM_NAME,CCWL.WF_TEAM_ID AS WF_TEAM_ID,
		                                                WSD.STAGE_NAME AS STAGE_NAME, CASE WHEN CCWL.DESTINATION_STAGE_ID =-1 THEN 'Any'  ELSE WS.STAGE_NAME END  DEST_STAGE_NAME ,
                                                        CCWL.SOURCE_STAGE_ID AS STAGE_ID, CASE WHEN CCWL.DESTINATION_STAGE_ID =-1 THEN -1  ELSE CCWL.DESTINATION_STAGE_ID END  DESTINATION_STAGE_ID ,
                                                        CCWL.CLASS_ID AS CLASS_ID,
		                                                CCM.CLASS_NAME AS CLASS_NAME,CCWL.CHAR_ID AS CHAR_ID,  CCCM.CHAR_NAME AS CHAR_NAME,
		                                                CCWL.IS_MANDATORY AS IS_MANDATORY,WFM.WF_ID AS WF_ID,WFM.WF_NAME AS DESIGN_NAME,CCWL.O_C_LINK_ID  
                                                FROM	CUSTOM_CLASS_WORKFLOW_LINK CCWL 
                                                JOIN	CUSTOM_OBJ_TYPE_CLASS_LINK CTCL ON CCWL.O_C_LINK_ID = CTCL.O_C_LINK_ID 
		                                                and CTCL.OBJ_TYPE_ID = {0}
                                                JOIN	CUSTOM_CHAR_MSTR CCCM ON  CCWL.CHAR_ID = CCCM.CHAR_ID 
                                                JOIN	CUSTOM_CLASS_MSTR CCM ON CCWL.CLASS_ID = CCM.CLASS_ID 
                                           LEFT JOIN	WF_TEAM_MST WTM  ON CCWL.WF_TEAM_ID = WTM.WF_TEAM_ID
                                           LEFT JOIN    WF_MST WFM ON CCWL.WF_ID = WFM.WF_ID 
                                                JOIN	WF_STAGE_DET  WSD ON WTM.WF_ID = WSD.WF_ID  
		                                                and CCWL.SOURCE_STAGE_ID = wsd.STAGE_ID
                                            LEFT JOIN	WF_STAGE_DET  WS ON WTM.WF_ID = WS.WF_ID  
                                                        and CCWL.DESTINATION_STAGE_ID = WS.STAGE_ID
                                        UNION                      
		                        
                                             SELECT	CTCL.OBJ_TYPE_ID AS OBJ_TYPE_ID,WTM.WF_TEAM_NAME AS WF_TEAM_NAME,CCWL.WF_TEAM_ID AS WF_TEAM_ID,
		                                                WSD.STAGE_NAME AS STAGE_NAME, CASE WHEN CCWL.DESTINATION_STAGE_ID =-1 THEN 'Any'  ELSE WS.STAGE_NAME END  DEST_STAGE_NAME ,
                                                        CCWL.SOURCE_STAGE_ID AS STAGE_ID, CASE WHEN CCWL.DESTINATION_STAGE_ID =-1 THEN -1  ELSE CCWL.DESTINATION_STAGE_ID END  DESTINATION_STAGE_ID ,
                                                        CCWL.CLASS_ID AS CLASS_ID,
		                                                CCM.CLASS_NAME AS CLASS_NAME,CCWL.CHAR_ID AS CHAR_ID,  CCCM.CHAR_NAME AS CHAR_NAME,
		                                                CCWL.IS_MANDATORY AS IS_MANDATORY,WFM.WF_ID AS WF_ID,WFM.WF_NAME AS DESIGN_NAME,CCWL.O_C_LINK_ID  
                                                FROM	CUSTOM_CLASS_WORKFLOW_LINK CCWL 
                                                JOIN	CUSTOM_OBJ_TYPE_CLASS_LINK CTCL ON CCWL.O_C_LINK_ID = CTCL.O_C_LINK_ID 
		                                                and CTCL.OBJ_TYPE_ID = {0}
                                                JOIN	CUSTOM_CHAR_MSTR CCCM ON  CCWL.CHAR_ID = CCCM.CHAR_ID 
                                                JOIN	CUSTOM_CLASS_MSTR CCM ON CCWL.CLASS_ID = CCM.CLASS_ID 
                                           LEFT JOIN	WF_TEAM_MST WTM  ON CCWL.WF_TEAM_ID = WTM.WF_TEAM_ID
                                           LEFT JOIN    WF_MST WFM ON CCWL.WF_ID = WFM.WF_ID 
                                                JOIN	WF_STAGE_DET  WSD ON WFM.WF_ID = WSD.WF_ID  
		                                                and CCWL.SOURCE_STAGE_ID = wsd.STAGE_ID	
                                            LEFT JOIN   WF_STAGE_DET  WS ON WFM.WF_ID = WS.WF_ID  
                                                        and CCWL.DESTINATION_STAGE_ID = WS.STAGE_ID ", iObject_id);
                iRetVal = oTools.GetData(oTools.Native, sSql, ref oDsWflink, ref sError);
                if (iRetVal != (int)eFunctionResultStatus.SUCCESS)
                    throw (new Exception(sError));
            }
            catch (Exception _sError)
            {
                MessageBox.Show(_sError.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            finally
            {
            }
        }


        /// <summary>
        /// Reads the workflow teams usable by an object kind, and their stages, into two tables
        /// renamed WORKFLOW DETAILS and WORKFLOW STAGE DETAILS. sObject is matched in upper case,
        /// and an unknown name leaves iObjType at -1 in both queries. Errors are logged and the
        /// last status is returned.
        /// </summary>
        int GetWorkFLowMasterData(string sObject, ref DataSet oDsWorkFlow, ref string sError)
        {
            int iRetVal = (int)eFunctionResultStatus.FAILURE;
            string[] sSql = new string[2];
            int iObjType = -1;
            try
            {
                switch (sObject)
                {

                    case "DOCUMENT":
                        iObjType = (int)eModule.DOCUMENT;
                        break;
                    case "TASK":
                        iObjType = (int)eModule.TASK;
                        break;
                    case "CHANGE PROPOSAL":
                        iObjType = (int)eModule.CHANGE_PROPOSAL;
                        break;
                    case "PART":
                        iObjType = (int)eModule.PART;
                        break;
                    case "CHANGE NOTE":
                        iObjType = (int)eModule.CHANGE_NOTICE;
                        break;
                    case "BOM USAGE":
                        iObjType = 502;
                        break;


                }

                       // Active teams (STATUS 1) registered for the module, excluding team -999
                       // and workflow 1, sorted by team name.
                       sSql[0] = "*, SELECT WF_TEAM_MST.WF_TEAM_ID, WF_TEAM_MST.WF_TEAM_NAME,WF_MST.WF_NAME,WF_TEAM_MST.WF_ID " +
                                  " FROM  WF_TEAM_MST LEFT OUTER JOIN WF_MST " +
                                " ON  WF_TEAM_MST.WF_ID = WF_MST.WF_ID " +
                         " WHERE  WF_TEAM_MST.WF_TEAM_ID <> -999" +
                        " AND WF_MST.WF_ID<>1  And WF_TEAM_MST.STATUS = 1 AND WF_TEAM_MST.WF_TEAM_ID IN (SELECT WF_TEAM_ID FROM WF_MODULE_MANGER WHERE MODULE_ID=" + iObjType + ") " + " ORDER BY WF_TEAM_MST.WF_TEAM_NAME ";
                        // Stages of the module's teams whose status is not 2, excluding team 1.
                        sSql[1] = "*, SELECT  T.WF_TEAM_ID,STAGE_NAME,STAGE_ID FROM WF_TEAM_MST T " +
                " INNER JOIN WF_TEAM_STAGE_DET TS ON T.WF_TEAM_ID=TS.WF_TEAM_ID " +
                 "INNER JOIN WF_MODULE_MANGER WMM ON WMM.WF_TEAM_ID=T.WF_TEAM_ID" +
                " WHERE T.STATUS<>2 AND WMM.MODULE_ID=" + iObjType + " and T.WF_TEAM_ID<>1 ";



                iRetVal = oTools.GetData(oTools.Native, sSql, ref oDsWorkFlow, ref sError);
                // Tables are renamed only when the first has rows, and Tables[1] is then expected
                // to exist.
                if (oDsWorkFlow != null && oDsWorkFlow.Tables.Count > 0 && oDsWorkFlow.Tables[0].Rows.Count > 0)
                {
                    oDsWorkFlow.Tables[0].TableName = "WORKFLOW DETAILS";
                    oDsWorkFlow.Tables[1].TableName = "WORKFLOW STAGE DETAILS";
                }

                return iRetVal;
            }
            catch (Exception oException)
            {
                try
                {
                    oTools.ErrorLog(oException.ToString(), oException.Message, "GetWorkFLowMasterData", this.Name, "CustomProperties");
                }
                catch { }
                return iRetVal;
            }
            finally
            {
            }

        }
        #region FillData
        /// <summary>
        /// Reads every DOC_ORG_MSTR row as ID, DESCR and ROW_STATUS 0 for the USER ORIGIN list.
        /// </summary>
        private int DisplayUserAccount(ref DataSet oDsUserAccount, ref string sErr)
        {
            try
            {
                string[] strSql = new string[1];
                int iReturn = -1;
                strSql[0] = "*,SELECT   ID,DESCR ,0 AS ROW_STATUS FROM DOC_ORG_MSTR";
                iReturn = oTools.GetData(oTools.Native, strSql, ref oDsUserAccount, ref sErr);
                return iReturn;
            }
            catch
            {
                return (int)eFunctionResultStatus.FAILURE;
            }
        }
        /// <summary>
        /// Transmittal types are the CATEGORY 0 rows of TRANSMITTAL_TYPE_MSTR.
        /// </summary>
        private int GetTransmittalType(ref DataSet oDsTransType, ref string sErr)
        {
            try
            {
                string[] strSql = new string[1];
                int iReturn = -1;
                strSql[0] = "*,SELECT  TRANS_TYPE_ID AS ID,TRANS_CODE AS DESCR,0 AS ROW_STATUS FROM TRANSMITTAL_TYPE_MSTR WHERE CATEGORY = 0";
                iReturn = oTools.GetData(oTools.Native, strSql, ref oDsTransType, ref sErr);
                return iReturn;
            }
            catch
            {
                return (int)eFunctionResultStatus.FAILURE;
            }
        }
        /// <summary>
        /// Submittal types are the CATEGORY 1 rows of the same table.
        /// </summary>
        private int GetSubmittalType(ref DataSet oDsSubmittalType, ref string sErr)
        {
            try
            {
                string[] strSql = new string[1];
                int iReturn = -1;
                strSql[0] = "*,SELECT  TRANS_TYPE_ID AS ID,TRANS_CODE AS DESCR,0 AS ROW_STATUS FROM TRANSMITTAL_TYPE_MSTR WHERE CATEGORY = 1";
                iReturn = oTools.GetData(oTools.Native, strSql, ref oDsSubmittalType, ref sErr);
                return iReturn;
            }
            catch
            {
                return (int)eFunctionResultStatus.FAILURE;
            }
        }
        #endregion FillData

        /// <summary>
        /// Blocks checking an obsolete class. When the box goes from 0 to 1 on a row with
        /// IS_OBSOLETE 1 and IS_SELECTED_NEW not 1, the new value is reset to the old one.
        /// Unchecking is never blocked. Errors are logged and shown as warnings.
        /// </summary>
        private void chkSelect_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            try
            {
                DataRow dr = gvClasses.GetDataRow(gvClasses.FocusedRowHandle);
                if (dr != null)
                {
                    // Only a change that starts from 0 is examined, and a null old value passes
                    // through.
                    if (e.OldValue != null && e.OldValue.ToString() == "0")
                    {
                        if (dr["IS_OBSOLETE"].ToString() == "1" && e.NewValue.ToString()=="1" && dr["IS_SELECTED_NEW"].ToString()!="1")
                        {
                            e.NewValue = e.OldValue;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    // Logs under the current method's name and this form's namespace.
                    oTools.ErrorLog(ex.ToString(), ex.Message, MethodBase.GetCurrentMethod().Name, this.Name, this.GetType().Namespace);
                }
                catch { }
                if (ex.Message.ToString().Trim().Length > 0)
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }  
        #region Cleanups
        /// <summary>
        /// Disposing the designer container also disposes the two image lists, since
        /// InitializeComponent created both inside it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region .. Section Windows Form Designer generated code ..
        /// <summary>
        /// Designer-built layout. grdClassChar shows gvClasses with a ClassChar detail level in
        /// gridView3, chkSelect and chkObsolete store 1 and 0, and the combo items and image lists
        /// load from resources. The handlers for the combo, both trees, the grid, the check editor,
        /// the link label and the buttons are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCustomObjectClassLink));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdClassChar = new DevExpress.XtraGrid.GridControl();
            this.gvClasses = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn14 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn15 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.chkSelect = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.chkObsolete = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.xtlExplorer = new DevExpress.XtraTreeList.TreeList();
            this.tlcGenoKey = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcParentGenoyKey = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcLevelNumber = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcObject = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcLevelCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcLevelDescr = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn10 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcLevelCodeDispString = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.llbWfClassLink = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.cboObjectType = new System.Windows.Forms.ComboBox();
            this.imgImages16 = new System.Windows.Forms.ImageList(this.components);
            this.imgImages32 = new System.Windows.Forms.ImageList(this.components);
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.xtlObjectType = new DevExpress.XtraTreeList.TreeList();
            this.tlcrow = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDesc = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdClassChar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvClasses)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSelect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkObsolete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlExplorer)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlObjectType)).BeginInit();
            this.SuspendLayout();
            // 
            // gridView3
            // 
            this.gridView3.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2});
            this.gridView3.DetailHeight = 600;
            this.gridView3.GridControl = this.grdClassChar;
            this.gridView3.Name = "gridView3";
            this.gridView3.OptionsBehavior.Editable = false;
            this.gridView3.OptionsCustomization.AllowFilter = false;
            this.gridView3.OptionsMenu.EnableColumnMenu = false;
            this.gridView3.OptionsMenu.EnableFooterMenu = false;
            this.gridView3.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView3.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView3.OptionsSelection.MultiSelect = true;
            this.gridView3.OptionsView.ColumnAutoWidth = false;
            this.gridView3.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridView3.OptionsView.ShowGroupPanel = false;
            this.gridView3.OptionsView.ShowIndicator = false;
            // 
            // gridColumn1
            // 
            resources.ApplyResources(this.gridColumn1, "gridColumn1");
            this.gridColumn1.FieldName = "CHAR_ID";
            this.gridColumn1.Name = "gridColumn1";
            // 
            // gridColumn2
            // 
            resources.ApplyResources(this.gridColumn2, "gridColumn2");
            this.gridColumn2.FieldName = "CHAR_NAME";
            this.gridColumn2.Name = "gridColumn2";
            // 
            // grdClassChar
            // 
            resources.ApplyResources(this.grdClassChar, "grdClassChar");
            gridLevelNode1.LevelTemplate = this.gridView3;
            gridLevelNode1.RelationName = "ClassChar";
            this.grdClassChar.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.grdClassChar.MainView = this.gvClasses;
            this.grdClassChar.Name = "grdClassChar";
            this.grdClassChar.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.chkSelect,
            this.chkObsolete});
            this.grdClassChar.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvClasses,
            this.gridView3});
            // 
            // gvClasses
            // 
            this.gvClasses.Appearance.Row.Font = ((System.Drawing.Font)(resources.GetObject("gvClasses.Appearance.Row.Font")));
            this.gvClasses.Appearance.Row.Options.UseFont = true;
            this.gvClasses.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn14,
            this.gridColumn15,
            this.gridColumn3,
            this.gridColumn4});
            this.gvClasses.DetailHeight = 600;
            this.gvClasses.GridControl = this.grdClassChar;
            this.gvClasses.Name = "gvClasses";
            this.gvClasses.OptionsCustomization.AllowColumnMoving = false;
            this.gvClasses.OptionsCustomization.AllowFilter = false;
            this.gvClasses.OptionsDetail.ShowDetailTabs = false;
            this.gvClasses.OptionsMenu.EnableColumnMenu = false;
            this.gvClasses.OptionsMenu.EnableFooterMenu = false;
            this.gvClasses.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvClasses.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvClasses.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gvClasses.OptionsView.ShowGroupPanel = false;
            this.gvClasses.OptionsView.ShowIndicator = false;
            this.gvClasses.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gvClasses_CellValueChanged);
            this.gvClasses.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gvClasses_CellValueChanging);
            // 
            // gridColumn14
            // 
            this.gridColumn14.AppearanceCell.Font = ((System.Drawing.Font)(resources.GetObject("gridColumn14.AppearanceCell.Font")));
            this.gridColumn14.AppearanceCell.Options.UseFont = true;
            this.gridColumn14.AppearanceHeader.Font = ((System.Drawing.Font)(resources.GetObject("gridColumn14.AppearanceHeader.Font")));
            resources.ApplyResources(this.gridColumn14, "gridColumn14");
            this.gridColumn14.FieldName = "CLASS_NAME";
            this.gridColumn14.Name = "gridColumn14";
            this.gridColumn14.OptionsColumn.AllowEdit = false;
            this.gridColumn14.OptionsColumn.AllowFocus = false;
            this.gridColumn14.OptionsColumn.AllowMove = false;
            this.gridColumn14.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn15
            // 
            this.gridColumn15.AppearanceHeader.Font = ((System.Drawing.Font)(resources.GetObject("gridColumn15.AppearanceHeader.Font")));
            this.gridColumn15.AppearanceHeader.Options.UseFont = true;
            resources.ApplyResources(this.gridColumn15, "gridColumn15");
            this.gridColumn15.FieldName = "CLASS_ID";
            this.gridColumn15.Name = "gridColumn15";
            this.gridColumn15.OptionsColumn.AllowEdit = false;
            this.gridColumn15.OptionsColumn.AllowFocus = false;
            this.gridColumn15.OptionsColumn.AllowMove = false;
            this.gridColumn15.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn3
            // 
            resources.ApplyResources(this.gridColumn3, "gridColumn3");
            this.gridColumn3.ColumnEdit = this.chkSelect;
            this.gridColumn3.FieldName = "IS_SELECTED";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.OptionsColumn.AllowMove = false;
            // 
            // chkSelect
            // 
            resources.ApplyResources(this.chkSelect, "chkSelect");
            this.chkSelect.Name = "chkSelect";
            this.chkSelect.ValueChecked = 1;
            this.chkSelect.ValueUnchecked = 0;
            this.chkSelect.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.chkSelect_EditValueChanging);
            // 
            // gridColumn4
            // 
            resources.ApplyResources(this.gridColumn4, "gridColumn4");
            this.gridColumn4.ColumnEdit = this.chkObsolete;
            this.gridColumn4.FieldName = "IS_OBSOLETE";
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.OptionsColumn.AllowEdit = false;
            this.gridColumn4.OptionsColumn.ReadOnly = true;
            // 
            // chkObsolete
            // 
            resources.ApplyResources(this.chkObsolete, "chkObsolete");
            this.chkObsolete.Name = "chkObsolete";
            this.chkObsolete.ValueChecked = 1;
            this.chkObsolete.ValueUnchecked = 0;
            // 
            // xtlExplorer
            // 
            this.xtlExplorer.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcGenoKey,
            this.tlcParentGenoyKey,
            this.tlcLevelNumber,
            this.tlcObject,
            this.tlcLevelCode,
            this.tlcLevelDescr,
            this.treeListColumn10,
            this.tlcLevelCodeDispString});
            resources.ApplyResources(this.xtlExplorer, "xtlExplorer");
            this.xtlExplorer.Name = "xtlExplorer";
            this.xtlExplorer.OptionsBehavior.Editable = false;
            this.xtlExplorer.OptionsView.ShowColumns = false;
            this.xtlExplorer.OptionsView.ShowHorzLines = false;
            this.xtlExplorer.OptionsView.ShowIndicator = false;
            this.xtlExplorer.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.xtlExplorer_FocusedNodeChanged);
            // 
            // tlcGenoKey
            // 
            resources.ApplyResources(this.tlcGenoKey, "tlcGenoKey");
            this.tlcGenoKey.FieldName = "GENO_KEY";
            this.tlcGenoKey.Name = "tlcGenoKey";
            this.tlcGenoKey.OptionsColumn.AllowEdit = false;
            this.tlcGenoKey.OptionsColumn.AllowFocus = false;
            this.tlcGenoKey.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcGenoKey.OptionsColumn.ReadOnly = true;
            this.tlcGenoKey.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcParentGenoyKey
            // 
            resources.ApplyResources(this.tlcParentGenoyKey, "tlcParentGenoyKey");
            this.tlcParentGenoyKey.FieldName = "PARENT_GENO_KEY";
            this.tlcParentGenoyKey.Name = "tlcParentGenoyKey";
            this.tlcParentGenoyKey.OptionsColumn.AllowEdit = false;
            this.tlcParentGenoyKey.OptionsColumn.AllowFocus = false;
            this.tlcParentGenoyKey.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcParentGenoyKey.OptionsColumn.ReadOnly = true;
            this.tlcParentGenoyKey.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcLevelNumber
            // 
            resources.ApplyResources(this.tlcLevelNumber, "tlcLevelNumber");
            this.tlcLevelNumber.FieldName = "LEVEL_NUMBER";
            this.tlcLevelNumber.Name = "tlcLevelNumber";
            // 
            // tlcObject
            // 
            resources.ApplyResources(this.tlcObject, "tlcObject");
            this.tlcObject.FieldName = "OBJECT";
            this.tlcObject.Name = "tlcObject";
            // 
            // tlcLevelCode
            // 
            resources.ApplyResources(this.tlcLevelCode, "tlcLevelCode");
            this.tlcLevelCode.FieldName = "LEVEL_CODE";
            this.tlcLevelCode.Name = "tlcLevelCode";
            this.tlcLevelCode.OptionsColumn.AllowEdit = false;
            this.tlcLevelCode.OptionsColumn.AllowFocus = false;
            this.tlcLevelCode.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcLevelCode.OptionsColumn.ReadOnly = true;
            this.tlcLevelCode.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcLevelDescr
            // 
            resources.ApplyResources(this.tlcLevelDescr, "tlcLevelDescr");
            this.tlcLevelDescr.FieldName = "LEVEL_DESCRIPTION";
            this.tlcLevelDescr.Name = "tlcLevelDescr";
            // 
            // treeListColumn10
            // 
            resources.ApplyResources(this.treeListColumn10, "treeListColumn10");
            this.treeListColumn10.FieldName = "IDOC_ID";
            this.treeListColumn10.Name = "treeListColumn10";
            // 
            // tlcLevelCodeDispString
            // 
            resources.ApplyResources(this.tlcLevelCodeDispString, "tlcLevelCodeDispString");
            this.tlcLevelCodeDispString.FieldName = "LVL_CODE_DISP_STRING";
            this.tlcLevelCodeDispString.Name = "tlcLevelCodeDispString";
            this.tlcLevelCodeDispString.OptionsColumn.AllowEdit = false;
            this.tlcLevelCodeDispString.OptionsColumn.AllowFocus = false;
            this.tlcLevelCodeDispString.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcLevelCodeDispString.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.llbWfClassLink);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cboObjectType);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // llbWfClassLink
            // 
            resources.ApplyResources(this.llbWfClassLink, "llbWfClassLink");
            this.llbWfClassLink.Name = "llbWfClassLink";
            this.llbWfClassLink.TabStop = true;
            this.llbWfClassLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LlbWfClassLink_LinkClicked);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cboObjectType
            // 
            this.cboObjectType.AutoCompleteCustomSource.AddRange(new string[] {
            resources.GetString("cboObjectType.AutoCompleteCustomSource"),
            resources.GetString("cboObjectType.AutoCompleteCustomSource1"),
            resources.GetString("cboObjectType.AutoCompleteCustomSource2"),
            resources.GetString("cboObjectType.AutoCompleteCustomSource3"),
            resources.GetString("cboObjectType.AutoCompleteCustomSource4")});
            this.cboObjectType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboObjectType.Items.AddRange(new object[] {
            resources.GetString("cboObjectType.Items"),
            resources.GetString("cboObjectType.Items1"),
            resources.GetString("cboObjectType.Items2"),
            resources.GetString("cboObjectType.Items3"),
            resources.GetString("cboObjectType.Items4"),
            resources.GetString("cboObjectType.Items5"),
            resources.GetString("cboObjectType.Items6"),
            resources.GetString("cboObjectType.Items7"),
            resources.GetString("cboObjectType.Items8"),
            resources.GetString("cboObjectType.Items9"),
            resources.GetString("cboObjectType.Items10"),
            resources.GetString("cboObjectType.Items11"),
            resources.GetString("cboObjectType.Items12"),
            resources.GetString("cboObjectType.Items13"),
            resources.GetString("cboObjectType.Items14"),
            resources.GetString("cboObjectType.Items15"),
            resources.GetString("cboObjectType.Items16"),
            resources.GetString("cboObjectType.Items17"),
            resources.GetString("cboObjectType.Items18")});
            resources.ApplyResources(this.cboObjectType, "cboObjectType");
            this.cboObjectType.Name = "cboObjectType";
            this.cboObjectType.SelectedIndexChanged += new System.EventHandler(this.cboObjectType_SelectedIndexChanged);
            // 
            // imgImages16
            // 
            this.imgImages16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgImages16.ImageStream")));
            this.imgImages16.TransparentColor = System.Drawing.Color.Transparent;
            this.imgImages16.Images.SetKeyName(0, "32Wrench.ico");
            this.imgImages16.Images.SetKeyName(1, "Documents.ico");
            this.imgImages16.Images.SetKeyName(2, "Task-01.png");
            this.imgImages16.Images.SetKeyName(3, "Part.ico");
            this.imgImages16.Images.SetKeyName(4, "CR.ico");
            this.imgImages16.Images.SetKeyName(5, "CN.ico");
            this.imgImages16.Images.SetKeyName(6, "Projects.ico");
            this.imgImages16.Images.SetKeyName(7, "WBS.ico");
            this.imgImages16.Images.SetKeyName(8, "BOM.ico");
            this.imgImages16.Images.SetKeyName(9, "Product Structure.ico");
            this.imgImages16.Images.SetKeyName(10, "MOM.ico");
            this.imgImages16.Images.SetKeyName(11, "close.ico");
            this.imgImages16.Images.SetKeyName(12, "Open.ico");
            this.imgImages16.Images.SetKeyName(13, "Configuration settingsl.ico");
            this.imgImages16.Images.SetKeyName(14, "desktop.ico");
            this.imgImages16.Images.SetKeyName(15, "mail.ico");
            this.imgImages16.Images.SetKeyName(16, "Reminders.ico");
            this.imgImages16.Images.SetKeyName(17, "Search.ico");
            this.imgImages16.Images.SetKeyName(18, "Transmittal.ico");
            this.imgImages16.Images.SetKeyName(19, "mydocument.gif");
            // 
            // imgImages32
            // 
            this.imgImages32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgImages32.ImageStream")));
            this.imgImages32.TransparentColor = System.Drawing.Color.Transparent;
            this.imgImages32.Images.SetKeyName(0, "32Wrench.ico");
            this.imgImages32.Images.SetKeyName(1, "Documents.ico");
            this.imgImages32.Images.SetKeyName(2, "Task-01.png");
            this.imgImages32.Images.SetKeyName(3, "Part.ico");
            this.imgImages32.Images.SetKeyName(4, "CR.ico");
            this.imgImages32.Images.SetKeyName(5, "CN.ico");
            this.imgImages32.Images.SetKeyName(6, "Projects.ico");
            this.imgImages32.Images.SetKeyName(7, "WBS.ico");
            this.imgImages32.Images.SetKeyName(8, "BOM.ico");
            this.imgImages32.Images.SetKeyName(9, "Product Structure.ico");
            this.imgImages32.Images.SetKeyName(10, "MOM.ico");
            this.imgImages32.Images.SetKeyName(11, "close.ico");
            this.imgImages32.Images.SetKeyName(12, "Open.ico");
            this.imgImages32.Images.SetKeyName(13, "Configuration settingsl.ico");
            this.imgImages32.Images.SetKeyName(14, "desktop.ico");
            this.imgImages32.Images.SetKeyName(15, "mail.ico");
            this.imgImages32.Images.SetKeyName(16, "Reminders.ico");
            this.imgImages32.Images.SetKeyName(17, "Search.ico");
            this.imgImages32.Images.SetKeyName(18, "Transmittal.ico");
            this.imgImages32.Images.SetKeyName(19, "mydocument.gif");
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // xtlObjectType
            // 
            this.xtlObjectType.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcrow,
            this.tlcID,
            this.tlcDesc});
            resources.ApplyResources(this.xtlObjectType, "xtlObjectType");
            this.xtlObjectType.Name = "xtlObjectType";
            this.xtlObjectType.OptionsBehavior.Editable = false;
            this.xtlObjectType.OptionsMenu.EnableColumnMenu = false;
            this.xtlObjectType.OptionsMenu.EnableFooterMenu = false;
            this.xtlObjectType.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlObjectType.OptionsView.ShowIndicator = false;
            this.xtlObjectType.OptionsView.ShowRoot = false;
            this.xtlObjectType.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.xtlObjectType_FocusedNodeChanged);
            // 
            // tlcrow
            // 
            resources.ApplyResources(this.tlcrow, "tlcrow");
            this.tlcrow.FieldName = "ROW_STATUS";
            this.tlcrow.Name = "tlcrow";
            // 
            // tlcID
            // 
            this.tlcID.FieldName = "ID";
            this.tlcID.Name = "tlcID";
            this.tlcID.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcDesc
            // 
            resources.ApplyResources(this.tlcDesc, "tlcDesc");
            this.tlcDesc.FieldName = "DESCR";
            this.tlcDesc.Name = "tlcDesc";
            this.tlcDesc.OptionsColumn.AllowFocus = false;
            this.tlcDesc.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDesc.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // frmCustomObjectClassLink
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.grdClassChar);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.xtlExplorer);
            this.Controls.Add(this.xtlObjectType);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmCustomObjectClassLink";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmCustomObjectClassLink_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdClassChar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvClasses)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSelect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkObsolete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlExplorer)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlObjectType)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion .. Section Windows Form Designer generated code ..

    }

}
