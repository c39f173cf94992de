/*
 * Maintains per-characteristic access rights (add, modify, view) for user groups on the first tab
 * and for individual logins on the second. The user picks an object kind in a combo, which fills
 * either a genealogy tree or a flat list. Focusing a node loads the characteristics of the classes
 * linked to it into a grid grouped by class, and focusing a grid row loads the existing rights
 * rows for that characteristic and link. Groups or logins are added to the rights list in memory,
 * removals are deleted from the database at once, and saving runs one stored procedure call per
 * rights row, or one per characteristic of a whole class when a class heading is focused. The
 * fields iCharId and iOCLinkId carry the focused characteristic between these handlers, and
 * bRowValueChanged marks unsaved edits so that moving focus or switching tabs first asks whether
 * to save.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Shared;
using WSecurity;
using WMsg;
using DevExpress.XtraTreeList;
using DevExpress.XtraGrid.Views.Grid;
using Columns = DevExpress.XtraTreeList.Columns;


namespace CustomProperties
{
    public class frmCustomCharSecurity : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shared tools object handed in by the constructor; every query, command, message lookup,
        /// status text and error log in this form goes through it.
        /// </summary>
        private Shared.Tools oTools;
        /// <summary>
        /// Genealogy key supplied by the caller through the write-only GenId property.
        /// </summary>
        private int iGenId = 0;
        /// <summary>
        /// Object kind supplied through Obj; the explorer and list focus handlers overwrite it with
        /// the OBJECT or OBJECT_TYPE of the focused node before loading characteristics.
        /// </summary>
        private int iObject = 0;
        /// <summary>
        /// CHAR_ID of the characteristic focused in either grid; it stays 0 until a row is focused,
        /// and add, remove and save all use it.
        /// </summary>
        private int iCharId = 0;
        /// <summary>
        /// GROUP_CODE of the first selected group, recorded when the focused characteristic
        /// changes.
        /// </summary>
        private int iGroupId = 0;
        /// <summary>
        /// Opening mode read by the Load handler: 0 fills the group list, 1 picks the tab and list
        /// from CalledType.
        /// </summary>
        private int iCallForEdit = 0;
        /// <summary>
        /// Caller kind compared upper-cased with "USER" and "USER GROUP"; it starts empty, which in
        /// mode 1 matches neither and fills no list.
        /// </summary>
        private string sType = string.Empty;
        private ToolStripButton toolStripButton1;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnSave;
        private ToolStripButton btnClear;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStrip toolStrip1;
        private Panel panel1;
        private TabControl tabControl1;
        private TabPage tabPage1;
        /// <summary>
        /// Group list on the first tab; FillAvailableGroups binds it with SLNO as the key, and
        /// btnRight reads its first selected row.
        /// </summary>
        private TreeList xtlGroups;
        private Columns.TreeListColumn treeListColumn3;
        private Columns.TreeListColumn treeListColumn4;
        /// <summary>
        /// Genealogy tree on the first tab, filled by the four genealogy loaders and shown in place
        /// of xtlObjectType for those object kinds.
        /// </summary>
        private TreeList xtlExplorer;
        private Columns.TreeListColumn tlcGenoKey;
        private Columns.TreeListColumn tlcParentGenoyKey;
        private Columns.TreeListColumn tlcLevelNumber;
        private Columns.TreeListColumn tlcObject;
        private Columns.TreeListColumn tlcLevelCode;
        private Columns.TreeListColumn tlcLevelDescr;
        private Columns.TreeListColumn treeListColumn10;
        private Button btnRight;
        private Button btnLeft;
        /// <summary>
        /// Characteristic grid on the first tab, grouped by class name; its focused row sets
        /// iCharId, iclassId and iOCLinkId.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private System.Windows.Forms.Label label1;
        private ComboBox cboObjectType;
        /// <summary>
        /// Group rights list for the focused characteristic, bound to oDsRights; its three checkbox
        /// columns use the ricCan…G editors with 1 for checked and 0 for unchecked.
        /// </summary>
        private TreeList treeList1;
        private Columns.TreeListColumn treeListColumn1;
        private Columns.TreeListColumn treeListColumn2;
        private Columns.TreeListColumn treeListColumn5;
        private Columns.TreeListColumn treeListColumn6;
        private Columns.TreeListColumn treeListColumn7;
        private Columns.TreeListColumn treeListColumn8;
        private Columns.TreeListColumn treeListColumn9;
        private TabPage tabPage2;
        /// <summary>
        /// Login list on the second tab; button1 reads its first selected row.
        /// </summary>
        private TreeList xtlUsers;
        private Columns.TreeListColumn treeListColumn12;
        /// <summary>
        /// Genealogy tree on the second tab, the user-tab counterpart of xtlExplorer.
        /// </summary>
        private TreeList xtlUserExplorer;
        private Button button1;
        /// <summary>
        /// Characteristic grid on the second tab, filled by LoadUserCharDetails.
        /// </summary>
        private DevExpress.XtraGrid.GridControl grdUserChar;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn8;
        private Label label2;
        private ComboBox cmbUserSec;
        /// <summary>
        /// Login rights list for the focused characteristic on the second tab, bound to
        /// oDsUserRights.
        /// </summary>
        private TreeList xtlUserRights;
        private Columns.TreeListColumn treeListColumn20;
        private Columns.TreeListColumn treeListColumn21;
        private Columns.TreeListColumn treeListColumn22;
        private Columns.TreeListColumn treeListColumn24;
        private Columns.TreeListColumn treeListColumn25;
        private Columns.TreeListColumn treeListColumn26;
        private Columns.TreeListColumn treeListColumn13;
        private Columns.TreeListColumn treeListColumn14;
        private Columns.TreeListColumn treeListColumn15;
        private Columns.TreeListColumn treeListColumn16;
        private Columns.TreeListColumn treeListColumn17;
        private Columns.TreeListColumn treeListColumn18;
        private Columns.TreeListColumn treeListColumn19;
        /// <summary>
        /// Flat list of ID, DESCR and OBJECT_TYPE rows for object kinds that have no genealogy tree
        /// on the first tab.
        /// </summary>
        private TreeList xtlObjectType;
        private Columns.TreeListColumn tlcrow;
        private Columns.TreeListColumn tlcID;
        private Columns.TreeListColumn tlcDesc;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn9;
        /// <summary>
        /// Flat list counterpart of xtlObjectType on the second tab.
        /// </summary>
        private TreeList xtlUserObjectType;
        private Columns.TreeListColumn tlcRowStatus;
        private Columns.TreeListColumn tlcIDU;
        private Columns.TreeListColumn tlcObjDescU;
        private Columns.TreeListColumn tlcObjType;
        private Columns.TreeListColumn tlcObjTypeU;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit ricCanAddG;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit ricCanModifyG;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit ricCanViewG;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit ricCanAddU;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit ricCanModifyU;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit ricCanViewU;
        private Button btnRemoveUSec;
        private Columns.TreeListColumn tlcLevelDispString;
        private Columns.TreeListColumn tlcUserLevelDispString;



        /// <summary>
        /// Pending-edit flag set by every checkbox change, add and remove; SaveChanges,
        /// btnSave_Click and gridView2_FocusedRowChanged clear it after offering or running a save.
        /// </summary>
        private bool bRowValueChanged = false;



        /// <summary>
        /// CLASS_ID of the focused grid row, set by both grid focus handlers.
        /// </summary>
        private int iclassId = 0;

        /// <summary>
        /// O_C_LINK_ID of the focused grid row; with iCharId it identifies which rights rows are
        /// read, added, deleted and saved.
        /// </summary>
        private int iOCLinkId = 0;


        /// <summary>
        /// Starts null and receives the three result sets of ListAvailableCLass.
        /// </summary>
        DataSet oDsAvailableClass = null;
        /// <summary>
        /// Group rights of the focused characteristic: gridView1_FocusedRowChanged refills it,
        /// btnRight merges rows into it, btnLeft removes rows, and treeList1 shows its first table.
        /// </summary>
        DataSet oDsRights = new DataSet();
        /// <summary>
        /// Login rights of the focused characteristic, used the same way by the second tab's focus,
        /// add and remove handlers.
        /// </summary>
        DataSet oDsUserRights = new System.Data.DataSet();

        private ToolStripButton tsbHelp;
        /// <summary>
        /// Designer container that owns components such as the two image lists; Dispose releases
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Write-only; stores the genealogy key in iGenId.
        /// </summary>
        public int GenId
        {
            set
            {
                iGenId = value;
            }
        }
        /// <summary>
        /// Write-only; stores the object kind in iObject, which the focus handlers later replace.
        /// </summary>
        public int Obj
        {
            set
            {
                iObject = value;
            }
        }

        /// <summary>
        /// Opening mode read once by the Load handler; see iCallForEdit for the accepted values.
        /// </summary>
        public int IsEdit
        {
            get
            {
                return iCallForEdit;
            }
            set
            {
                iCallForEdit = value;
            }
        }


        /// <summary>
        /// Caller kind read by the Load handler when IsEdit is 1; compared after ToUpper, so "User"
        /// also matches.
        /// </summary>
        public string CalledType
        {
            get
            {
                return sType;
            }

            set
            {
                sType = value;
            }
        }

        /// <summary>
        /// Creates the controls first and then keeps the tools reference for all data access;
        /// nothing is loaded until the Load event.
        /// </summary>
        public frmCustomCharSecurity(ref Shared.Tools roTools)
        {
            InitializeComponent();
            oTools = roTools;
        }




        /// <summary>
        /// Loads three result sets in one GetData call: the distinct classes that have at least one
        /// characteristic, every class and characteristic pair, and the ids of classes linked to
        /// the given genealogy key. Classes found in the third set get IS_SELECTED 1 and ROW_STATUS
        /// "O", and a relation on CLASS_ID ties the class table to the pair table so the grid can
        /// show classes with their characteristics. The parameter hides the field of the same name.
        /// Failures are logged and then rethrown to the caller.
        /// </summary>
        private void ListAvailableCLass(int iGenId)
        {
            int iRet = -1;
            string sErr = string.Empty;
            string[] sSQL = new string[3];

            // The three statements share the same derived table A of class and characteristic
            // joins and differ only in the outer select, so tables 0, 1 and 2 below follow the
            // array order.
            sSQL[0] = "*,SELECT DISTINCT CLASS_ID, CLASS_NAME  FROM  ( SELECT  CUSTOM_CHAR_MSTR.CHAR_NAME, CUSTOM_CLASS_MSTR.CLASS_ID, CUSTOM_CLASS_MSTR.CLASS_NAME,CUSTOM_CLASS_CHAR_MSTR.CHAR_ID FROM  CUSTOM_CLASS_CHAR_MSTR  JOIN CUSTOM_CHAR_MSTR ON CUSTOM_CLASS_CHAR_MSTR.CHAR_ID = CUSTOM_CHAR_MSTR.CHAR_ID INNER JOIN CUSTOM_CLASS_MSTR ON CUSTOM_CLASS_CHAR_MSTR.CLASS_ID = CUSTOM_CLASS_MSTR.CLASS_ID)  A  ";

            sSQL[1] = "*,SELECT * FROM  ( SELECT  CUSTOM_CHAR_MSTR.CHAR_NAME, CUSTOM_CLASS_MSTR.CLASS_ID, CUSTOM_CLASS_MSTR.CLASS_NAME, CUSTOM_CLASS_CHAR_MSTR.CHAR_ID FROM  CUSTOM_CLASS_CHAR_MSTR  JOIN CUSTOM_CHAR_MSTR ON CUSTOM_CLASS_CHAR_MSTR.CHAR_ID = CUSTOM_CHAR_MSTR.CHAR_ID INNER JOIN CUSTOM_CLASS_MSTR ON CUSTOM_CLASS_CHAR_MSTR.CLASS_ID = CUSTOM_CLASS_MSTR.CLASS_ID)  A  ";

            // The genealogy key is an int concatenated into the text, so it needs no quoting; this
            // set holds only CLASS_ID values.
            sSQL[2] = "*,(SELECT DISTINCT CLASS_ID FROM  ( SELECT  CUSTOM_CHAR_MSTR.CHAR_NAME, CUSTOM_CLASS_MSTR.CLASS_ID, CUSTOM_CLASS_MSTR.CLASS_NAME, CUSTOM_CLASS_CHAR_MSTR.CHAR_ID  FROM  CUSTOM_CLASS_CHAR_MSTR  JOIN CUSTOM_CHAR_MSTR ON CUSTOM_CLASS_CHAR_MSTR.CHAR_ID = CUSTOM_CHAR_MSTR.CHAR_ID INNER JOIN CUSTOM_CLASS_MSTR ON CUSTOM_CLASS_CHAR_MSTR.CLASS_ID = CUSTOM_CLASS_MSTR.CLASS_ID)  A  where A.CLASS_ID in (SELECT CLASS_ID FROM CUSTOM_GENEALOGY_AND_CLASS where GENO_KEY = " + iGenId + "))";



            try
            {
                iRet = oTools.GetData(oTools.Native, sSQL, ref oDsAvailableClass, ref sErr);
                // A non-1 result, a null dataset or a dataset without tables becomes an exception
                // so the catch below logs it and rethrows.
                if (iRet != 1) throw new Exception();
                if (oDsAvailableClass == null) throw new Exception();
                if (oDsAvailableClass.Tables.Count == 0) throw new Exception();


                // The two extra columns are not in the SQL; every class starts unselected before
                // the linked classes are marked.
                oDsAvailableClass.Tables[0].Columns.Add(new DataColumn("IS_SELECTED", typeof(int)));
                oDsAvailableClass.Tables[0].Columns.Add(new DataColumn("ROW_STATUS", typeof(string)));
                foreach (DataRow oRow in oDsAvailableClass.Tables[0].Rows)
                {
                    oRow["IS_SELECTED"] = 0;
                }

                oDsAvailableClass.AcceptChanges();


                // Ids are compared as Convert.ToInt32 of their text, so the values match even if
                // the two result sets return different numeric column types.
                foreach (DataRow oRowExist in oDsAvailableClass.Tables[2].Rows)
                {
                    foreach (DataRow oRowAvail in oDsAvailableClass.Tables[0].Rows)
                    {

                        if (Convert.ToInt32(oRowExist["CLASS_ID"].ToString()) == Convert.ToInt32(oRowAvail["CLASS_ID"].ToString()))
                        {
                            oRowAvail["IS_SELECTED"] = 1;
                            oRowAvail["ROW_STATUS"] = "O";
                        }
                        else
                        {
                            oRowAvail["IS_SELECTED"] = 0;
                            oRowAvail["ROW_STATUS"] = "";

                        }
                    }
                }


                oDsAvailableClass.AcceptChanges();


                DataColumn[] parentcolumns = new DataColumn[1];
                DataColumn[] childcolumns = new DataColumn[1];
                parentcolumns[0] = oDsAvailableClass.Tables[0].Columns["CLASS_ID"];
                childcolumns[0] = oDsAvailableClass.Tables[1].Columns["CLASS_ID"];
                oDsAvailableClass.AcceptChanges();

                oDsAvailableClass.AcceptChanges();

                // Table 0 holds the distinct CLASS_ID values of the same joined rows that make up
                // table 1, so every child row has a parent and adding the relation's constraint
                // does not fail on orphan rows.
                DataRelation relation = new DataRelation("ClassChar", parentcolumns, childcolumns);
                oDsAvailableClass.Relations.Add(relation);

                oDsAvailableClass.AcceptChanges();

                // The grid shows the class table; the relation exposes each class's
                // characteristics below it.
                gridControl1.DataSource = oDsAvailableClass.Tables[0];

            }

            catch (Exception oEx)
            {
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, "", this.Name, "CustomProperties");
                }
                catch { }
                // The caller receives the same exception after it has been logged.
                throw oEx;
            }


        }

        /// <summary>
        /// Reads all user groups ordered by description, numbers them in a new SLNO column and
        /// binds them to xtlGroups with SLNO as the tree key. Returns the GetData result, so 1
        /// means the list was bound. Any other result or an exception shows a message built through
        /// oTools.GetMessage with the error text, and logs the exception.
        /// </summary>
        private int FillAvailableGroups(ref DataSet oDsAvailableGroups, ref string sErr)
        {
            string[] sSQL = new string[1];
            int iRet = -1;

            try
            {
                sSQL[0] = "*,SELECT GROUP_DESC, GROUP_CODE  FROM USER_GROUP_MSTR ORDER BY GROUP_DESC";

                iRet = oTools.GetData(oTools.Native, sSQL, ref oDsAvailableGroups, ref sErr);
                if (iRet != 1) throw new Exception();
                if (oDsAvailableGroups == null) throw new Exception();
                if (oDsAvailableGroups.Tables.Count == 0) throw new Exception();

                // GROUP_CODE becomes the primary key, so a duplicate code in the result throws
                // here and the list is not bound.
                oDsAvailableGroups.Tables[0].PrimaryKey = new DataColumn[] { oDsAvailableGroups.Tables[0].Columns["GROUP_CODE"] };

                // SLNO gives each row a distinct integer key for the tree: groups returned in the
                // order A, B, C get 1, 2 and 3.
                oDsAvailableGroups.Tables[0].Columns.Add("SLNO", typeof(int));
                oDsAvailableGroups.Tables[0].AcceptChanges();

                int iSLNo = 1;
                foreach (DataRow oRow in oDsAvailableGroups.Tables[0].Rows)
                {
                    oRow["SLNO"] = iSLNo;
                    iSLNo += 1;
                }

                // iRet is 1 here, because any other value threw above.
                if (iRet == 1)
                {
                    xtlGroups.KeyFieldName = "SLNO";
                    xtlGroups.DataSource = oDsAvailableGroups.Tables[0].DefaultView;
                    iRet = 1;
                }

            }
            catch (Exception oEx)
            {
                MessageBox.Show(oTools.GetMessage(oEx.Message + Environment.NewLine + sErr, 500048, true),
                                oTools.ApplicationName,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);

                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }

            return iRet;
        }


        /// <summary>
        /// Reads every LOGIN_NAME and binds the list to xtlUsers when GetData returns 1. The
        /// returned value is the GetData result, which callers compare with 1; exceptions show a
        /// message and are logged.
        /// </summary>
        private int FillAvailableUsers(ref DataSet oDsAvailableUsers, ref string sErr)
        {
            string[] sSQL = new string[1];
            int iRet = -1;

            try
            {
                sSQL[0] = "*,select LOGIN_NAME  from USER_MSTR";

                iRet = oTools.GetData(oTools.Native, sSQL, ref oDsAvailableUsers, ref sErr);

                oDsAvailableUsers.Tables[0].PrimaryKey = new DataColumn[] { oDsAvailableUsers.Tables[0].Columns["GROUP_CODE"] };

                oDsAvailableUsers.Tables[0].AcceptChanges();
                if (iRet == 1)
                {
                    xtlUsers.KeyFieldName = "LOGIN_NAMe";
                    xtlUsers.DataSource = oDsAvailableUsers.Tables[0].DefaultView;
                    iRet = 1;
                }
            }
            catch (Exception oEx)
            {
                System.Windows.Forms.MessageBox.Show(
                    oTools.GetMessage(oEx.Message + Environment.NewLine + sErr, 500048, true),
                    oTools.ApplicationName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);

                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }

            return iRet;
        }


        /// <summary>
        /// Builds the genealogy tree for object 0 in the given tree list. It loads the visible
        /// GENEALOGY rows with their level icon ids, the LEVEL_MASTER rows that have both icon ids,
        /// and the current login's shortcuts; downloads missing icon files into a Cache folder
        /// under the application path and appends them to the image lists; gives each genealogy row
        /// an IMAGE_INDEX; and binds the rows as a parent/child tree. An empty result leaves the
        /// tree as it was, and errors are shown and logged.
        /// </summary>
        private void FillDocumentGenealogy(TreeList oTreeList)
        {
            int iRetVal = -1;
            string sErr = "";
            string[] sSQL = new string[3];
            DataSet oDsGenealogy = null;

            try
            {

                // IDOC_ID = null adds an empty column for the explorer's IDOC_ID tree column to
                // bind to.
                sSQL[0] = "*,SELECT GENEALOGY.GENO_KEY,GENEALOGY.PARENT_GENO_KEY, GENEALOGY.OBJECT,GENEALOGY.LEVEL_NUMBER,IDOC_ID = null, GENEALOGY.LEVEL_CODE,GENEALOGY.LEVEL_DESCRIPTION,LEVEL_MASTER.LARGE_ICON_FILE_ID AS LARGE_ICON, LEVEL_MASTER.SMALL_ICON_FILE_ID AS SMALL_ICON,LVL_CODE_DISP_STRING FROM GENEALOGY LEFT OUTER JOIN LEVEL_MASTER  ON GENEALOGY.OBJECT = LEVEL_MASTER.OBJECT AND GENEALOGY.LEVEL_NUMBER = LEVEL_MASTER.LEVEL_NUMBER WHERE GENEALOGY.IS_HIDDEN_IN_TREE=0 And GENEALOGY.OBJECT = 0 ";

                sSQL[1] = "*, SELECT OBJECT, LEVEL_NUMBER, LARGE_ICON_FILE_ID, SMALL_ICON_FILE_ID FROM LEVEL_MASTER  WHERE LEVEL_NUMBER > -1 AND LARGE_ICON_FILE_ID IS NOT NULL AND SMALL_ICON_FILE_ID IS NOT NULL ";
                // The login name sits inside an N'…' literal with each single quote doubled, so a
                // name such as a'b is sent as a''b and stays one string.
                sSQL[2] = "*, SELECT OBJECT, OBJECT_ID, SHORTCUT_NAME, SHORTCUT_DESCR FROM SHORTCUTS  WHERE LOGIN_NAME= N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "'";

                iRetVal = oTools.GetData(oTools.Native, sSQL, ref oDsGenealogy, ref sErr);
                // A failed read throws with the GetData error text, which the outer catch shows to
                // the user.
                if (iRetVal != 1) throw new Exception(sErr);
                // No genealogy rows is not an error: the method returns before touching the tree
                // list.
                if (oDsGenealogy.Tables.Count == 0 || oDsGenealogy.Tables[0].Rows.Count == 0) return;

                // Both tables get IMAGE_INDEX: table 1 records where each downloaded icon landed
                // in an image list, and table 0 receives the index for its tree node.
                oDsGenealogy.Tables[0].Columns.Add("IMAGE_INDEX", typeof(int));
                oDsGenealogy.Tables[1].Columns.Add("IMAGE_INDEX", typeof(int));
                oDsGenealogy.AcceptChanges();

                // Download icons from filemanager
                oTools.Msg("Downloading logo files...");
                // One FileManager instance serves every download in the loop.
                FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);
                foreach (DataRow oRow in oDsGenealogy.Tables[1].Rows)
                {
                    // Each icon row has its own try, so a bad id, a failed copy or an unreadable
                    // image skips only that row, leaving its IMAGE_INDEX empty.
                    try
                    {
                        // Large icon file
                        if (!oRow["LARGE_ICON_FILE_ID"].ToString().Trim().Equals(string.Empty))
                        {

                            int iFileId = Convert.ToInt32(oRow["LARGE_ICON_FILE_ID"].ToString());
                            // The Cache folder is created on first use, before anything is copied
                            // into it.
                            if (!System.IO.Directory.Exists(oTools.ApplicationPath + @"\Cache")) System.IO.Directory.CreateDirectory(oTools.ApplicationPath + @"\Cache");
                            // The cached file is named by the file id alone, so an icon already
                            // downloaded in an earlier run is reused and Copy is skipped.
                            string sFullFileName = oTools.ApplicationPath + @"\Cache\" + oRow["LARGE_ICON_FILE_ID"].ToString();
                            // Check the image is already in cache
                            if (!System.IO.File.Exists(sFullFileName))
                            {
                                oFileManager.Copy(iFileId, sFullFileName, ref sErr);
                            }

                            if (System.IO.File.Exists(sFullFileName))
                            {
                                // Load the file into list
                                imgImages32.Images.Add(Image.FromFile(sFullFileName));
                                // The index is the position just added, Count - 1: if the list
                                // held 20 images, the first icon added here gets 20.
                                oRow["IMAGE_INDEX"] = imgImages32.Images.Count - 1;

                            }


                        }

                        // Small icon file
                        if (!oRow["SMALL_ICON_FILE_ID"].ToString().Trim().Equals(string.Empty))
                        {

                            // The small icon goes to the same Cache folder under its own file id.
                            int iFileId = Convert.ToInt32(oRow["SMALL_ICON_FILE_ID"].ToString());
                            string sFullFileName = oTools.ApplicationPath + @"\Cache\" + oRow["SMALL_ICON_FILE_ID"].ToString();
                            // Check the image is already in cache
                            if (!System.IO.File.Exists(sFullFileName))
                            {
                                oFileManager.Copy(iFileId, sFullFileName, ref sErr);
                            }

                            // Load the file into list
                            if (System.IO.File.Exists(sFullFileName))
                            {
                                imgImages16.Images.Add(Image.FromFile(sFullFileName));
                                // This overwrites the large-icon index written above, so when both
                                // files load the row points into imgImages16, the list the tree
                                // uses; the image lists are appended to on each call, so indexes
                                // keep growing with every reload.
                                oRow["IMAGE_INDEX"] = imgImages16.Images.Count - 1;
                            }
                        }
                    }
                    catch
                    { }
                }

                oTools.Msg("Setting image details...");

                // Second pass: each genealogy row's image is chosen by its LEVEL_NUMBER.
                foreach (DataRow oRow in oDsGenealogy.Tables[0].Rows)
                {

                    int iLevelNumber = Convert.ToInt32(oRow["LEVEL_NUMBER"]);
                    int iObject = Convert.ToInt32(oRow["OBJECT"]);

                    switch (iLevelNumber)
                    {

                        case -2:
                            // Root node
                            oRow["IMAGE_INDEX"] = 0;
                            break;

                        // Header rows use the object number plus one, so object 0 here gives index
                        // 1; the part, task and project loaders give 3, 2 and 6.
                        case -1:
                            // Header file
                            oRow["IMAGE_INDEX"] = iObject + 1;
                            break;

                        // Detail levels take the index recorded for their large icon id in table
                        // 1.
                        default:
                            // Details file
                            if (oRow["LARGE_ICON"].ToString() != "")
                            {
                                // Select icon index from the list
                                DataRow[] oRowResults = oDsGenealogy.Tables[1].Select("LARGE_ICON_FILE_ID=" + oRow["LARGE_ICON"].ToString());
                                // Only the first matching icon row is used; when none matches,
                                // IMAGE_INDEX stays DBNull.
                                if (oRowResults != null && oRowResults.Length != 0)
                                    oRow["IMAGE_INDEX"] = oRowResults[0]["IMAGE_INDEX"];
                            }
                            else
                            {
                                //No icon available, assign default image
                                oRow["IMAGE_INDEX"] = 11;
                            }
                            break;

                    }
                    // Commits the computed index so the row has no pending change when it is
                    // bound.
                    oRow.AcceptChanges();
                }

                oTools.Msg("Loading explorer view...");
                try
                {
                    // With these two fields the tree list builds the hierarchy itself: each row
                    // becomes a child of the row whose GENO_KEY equals its PARENT_GENO_KEY.
                    oTreeList.KeyFieldName = "GENO_KEY";
                    oTreeList.ParentFieldName = "PARENT_GENO_KEY";
                    oTreeList.ImageIndexFieldName = "IMAGE_INDEX";
                    oTreeList.SelectImageList = imgImages16;
                    oTreeList.DataSource = oDsGenealogy.Tables[0].DefaultView;
                    // Only the first top-level node is expanded.
                    if (oTreeList.Nodes.Count > 0) oTreeList.Nodes[0].Expanded = true;
                }
                catch { }

            }
            catch (Exception oEx)
            {
                System.Windows.Forms.MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }

        }

        /// <summary>
        /// Same steps as the document loader with the genealogy filter on object 2 instead of 0, so
        /// its header rows get image index 3.
        /// </summary>
        private void FillPartGenealogy(TreeList oTreeList)
        {
            int iRetVal = -1;
            string sErr = "";
            string[] sSQL = new string[3];
            DataSet oDsGenealogy = null;


            try
            {

                sSQL[0] = "*,SELECT GENEALOGY.GENO_KEY,GENEALOGY.PARENT_GENO_KEY, GENEALOGY.OBJECT,GENEALOGY.LEVEL_NUMBER,IDOC_ID = null, GENEALOGY.LEVEL_CODE,GENEALOGY.LEVEL_DESCRIPTION,LEVEL_MASTER.LARGE_ICON_FILE_ID AS LARGE_ICON, LEVEL_MASTER.SMALL_ICON_FILE_ID AS SMALL_ICON,LVL_CODE_DISP_STRING FROM GENEALOGY LEFT OUTER JOIN LEVEL_MASTER  ON GENEALOGY.OBJECT = LEVEL_MASTER.OBJECT AND GENEALOGY.LEVEL_NUMBER = LEVEL_MASTER.LEVEL_NUMBER WHERE GENEALOGY.IS_HIDDEN_IN_TREE=0 And GENEALOGY.OBJECT = 2 ";

                sSQL[1] = "*, SELECT OBJECT, LEVEL_NUMBER, LARGE_ICON_FILE_ID, SMALL_ICON_FILE_ID FROM LEVEL_MASTER  WHERE LEVEL_NUMBER > -1 AND LARGE_ICON_FILE_ID IS NOT NULL AND SMALL_ICON_FILE_ID IS NOT NULL ";
                sSQL[2] = "*, SELECT OBJECT, OBJECT_ID, SHORTCUT_NAME, SHORTCUT_DESCR FROM SHORTCUTS  WHERE LOGIN_NAME= N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "'";

                iRetVal = oTools.GetData(oTools.Native, sSQL, ref oDsGenealogy, ref sErr);
                if (iRetVal != 1) throw new Exception(sErr);
                if (oDsGenealogy.Tables.Count == 0 || oDsGenealogy.Tables[0].Rows.Count == 0) return;

                oDsGenealogy.Tables[0].Columns.Add("IMAGE_INDEX", typeof(int));
                oDsGenealogy.Tables[1].Columns.Add("IMAGE_INDEX", typeof(int));
                oDsGenealogy.AcceptChanges();

                // Download icons from filemanager
                oTools.Msg("Downloading logo files...");
                FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);
                foreach (DataRow oRow in oDsGenealogy.Tables[1].Rows)
                {
                    try
                    {
                        // Large icon file
                        if (!oRow["LARGE_ICON_FILE_ID"].ToString().Trim().Equals(string.Empty))
                        {

                            int iFileId = Convert.ToInt32(oRow["LARGE_ICON_FILE_ID"].ToString());
                            if (!System.IO.Directory.Exists(oTools.ApplicationPath + @"\Cache")) System.IO.Directory.CreateDirectory(oTools.ApplicationPath + @"\Cache");
                            string sFullFileName = oTools.ApplicationPath + @"\Cache\" + oRow["LARGE_ICON_FILE_ID"].ToString();
                            // Check the image is already in cache
                            if (!System.IO.File.Exists(sFullFileName))
                            {
                                oFileManager.Copy(iFileId, sFullFileName, ref sErr);
                            }

                            if (System.IO.File.Exists(sFullFileName))
                            {
                                // Load the file into list
                                imgImages32.Images.Add(Image.FromFile(sFullFileName));
                                oRow["IMAGE_INDEX"] = imgImages32.Images.Count - 1;

                            }


                        }

                        // Small icon file
                        if (!oRow["SMALL_ICON_FILE_ID"].ToString().Trim().Equals(string.Empty))
                        {

                            int iFileId = Convert.ToInt32(oRow["SMALL_ICON_FILE_ID"].ToString());
                            string sFullFileName = oTools.ApplicationPath + @"\Cache\" + oRow["SMALL_ICON_FILE_ID"].ToString();
                            // Check the image is already in cache
                            if (!System.IO.File.Exists(sFullFileName))
                            {
                                oFileManager.Copy(iFileId, sFullFileName, ref sErr);
                            }

                            // Load the file into list
                            if (System.IO.File.Exists(sFullFileName))
                            {
                                imgImages16.Images.Add(Image.FromFile(sFullFileName));
                                oRow["IMAGE_INDEX"] = imgImages16.Images.Count - 1;
                            }
                        }
                    }
                    catch
                    { }
                }

                oTools.Msg("Setting image details...");

                foreach (DataRow oRow in oDsGenealogy.Tables[0].Rows)
                {

                    int iLevelNumber = Convert.ToInt32(oRow["LEVEL_NUMBER"]);
                    int iObject = Convert.ToInt32(oRow["OBJECT"]);

                    switch (iLevelNumber)
                    {

                        case -2:
                            // Root node
                            oRow["IMAGE_INDEX"] = 0;
                            break;

                        case -1:
                            // Header file
                            oRow["IMAGE_INDEX"] = iObject + 1;
                            break;

                        default:
                            // Details file
                            if (oRow["LARGE_ICON"].ToString() != "")
                            {
                                // Select icon index from the list
                                DataRow[] oRowResults = oDsGenealogy.Tables[1].Select("LARGE_ICON_FILE_ID=" + oRow["LARGE_ICON"].ToString());
                                if (oRowResults != null && oRowResults.Length != 0)
                                    oRow["IMAGE_INDEX"] = oRowResults[0]["IMAGE_INDEX"];
                            }
                            else
                            {
                                //No icon available, assign default image
                                oRow["IMAGE_INDEX"] = 11;
                            }
                            break;

                    }
                    oRow.AcceptChanges();
                }

                oTools.Msg("Loading explorer view...");
                try
                {
                    oTreeList.KeyFieldName = "GENO_KEY";
                    oTreeList.ParentFieldName = "PARENT_GENO_KEY";
                    oTreeList.ImageIndexFieldName = "IMAGE_INDEX";
                    oTreeList.SelectImageList = imgImages16;
                    oTreeList.DataSource = oDsGenealogy.Tables[0].DefaultView;
                    if (oTreeList.Nodes.Count > 0) oTreeList.Nodes[0].Expanded = true;
                }
                catch { }

            }
            catch (Exception oEx)
            {
                System.Windows.Forms.MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }

        }


        /// <summary>
        /// Same steps as the document loader for object 1, except that its first query does not
        /// exclude rows with IS_HIDDEN_IN_TREE set and returns no IDOC_ID column. Header rows get
        /// image index 2.
        /// </summary>
        private void FillTaskGenealogy(TreeList oTreeList)
        {
            int iRetVal = -1;
            string sErr = "";
            string[] sSQL = new string[3];
            DataSet oDsGenealogy = null;


            try
            {

                sSQL[0] = "*, SELECT GENEALOGY.GENO_KEY, GENEALOGY.PARENT_GENO_KEY, GENEALOGY.OBJECT, GENEALOGY.LEVEL_NUMBER,  GENEALOGY.LEVEL_CODE, GENEALOGY.LEVEL_DESCRIPTION, LEVEL_MASTER.LARGE_ICON_FILE_ID AS LARGE_ICON,  LEVEL_MASTER.SMALL_ICON_FILE_ID AS SMALL_ICON,LVL_CODE_DISP_STRING FROM GENEALOGY LEFT OUTER JOIN LEVEL_MASTER  ON GENEALOGY.OBJECT = LEVEL_MASTER.OBJECT AND GENEALOGY.LEVEL_NUMBER = LEVEL_MASTER.LEVEL_NUMBER  WHERE GENEALOGY.OBJECT = 1 ";
                sSQL[1] = "*, SELECT OBJECT, LEVEL_NUMBER, LARGE_ICON_FILE_ID, SMALL_ICON_FILE_ID FROM LEVEL_MASTER  WHERE LEVEL_NUMBER > -1 AND LARGE_ICON_FILE_ID IS NOT NULL AND SMALL_ICON_FILE_ID IS NOT NULL ";
                sSQL[2] = "*, SELECT OBJECT, OBJECT_ID, SHORTCUT_NAME, SHORTCUT_DESCR FROM SHORTCUTS  WHERE LOGIN_NAME= N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "'";

                iRetVal = oTools.GetData(oTools.Native, sSQL, ref oDsGenealogy, ref sErr);
                if (iRetVal != 1) throw new Exception(sErr);
                if (oDsGenealogy.Tables.Count == 0 || oDsGenealogy.Tables[0].Rows.Count == 0) return;

                oDsGenealogy.Tables[0].Columns.Add("IMAGE_INDEX", typeof(int));
                oDsGenealogy.Tables[1].Columns.Add("IMAGE_INDEX", typeof(int));
                oDsGenealogy.AcceptChanges();

                // Download icons from filemanager
                oTools.Msg("Downloading logo files...");
                FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);
                foreach (DataRow oRow in oDsGenealogy.Tables[1].Rows)
                {
                    try
                    {
                        // Large icon file
                        if (!oRow["LARGE_ICON_FILE_ID"].ToString().Trim().Equals(string.Empty))
                        {

                            int iFileId = Convert.ToInt32(oRow["LARGE_ICON_FILE_ID"].ToString());
                            if (!System.IO.Directory.Exists(oTools.ApplicationPath + @"\Cache")) System.IO.Directory.CreateDirectory(oTools.ApplicationPath + @"\Cache");
                            string sFullFileName = oTools.ApplicationPath + @"\Cache\" + oRow["LARGE_ICON_FILE_ID"].ToString();
                            // Check the image is already in cache
                            if (!System.IO.File.Exists(sFullFileName))
                            {
                                oFileManager.Copy(iFileId, sFullFileName, ref sErr);
                            }

                            if (System.IO.File.Exists(sFullFileName))
                            {
                                // Load the file into list
                                imgImages32.Images.Add(Image.FromFile(sFullFileName));
                                oRow["IMAGE_INDEX"] = imgImages32.Images.Count - 1;

                            }


                        }

                        // Small icon file
                        if (!oRow["SMALL_ICON_FILE_ID"].ToString().Trim().Equals(string.Empty))
                        {

                            int iFileId = Convert.ToInt32(oRow["SMALL_ICON_FILE_ID"].ToString());
                            string sFullFileName = oTools.ApplicationPath + @"\Cache\" + oRow["SMALL_ICON_FILE_ID"].ToString();
                            // Check the image is already in cache
                            if (!System.IO.File.Exists(sFullFileName))
                            {
                                oFileManager.Copy(iFileId, sFullFileName, ref sErr);
                            }

                            // Load the file into list
                            if (System.IO.File.Exists(sFullFileName))
                            {
                                imgImages16.Images.Add(Image.FromFile(sFullFileName));
                                oRow["IMAGE_INDEX"] = imgImages16.Images.Count - 1;
                            }
                        }
                    }
                    catch
                    { }
                }

                oTools.Msg("Setting image details...");

                foreach (DataRow oRow in oDsGenealogy.Tables[0].Rows)
                {

                    int iLevelNumber = Convert.ToInt32(oRow["LEVEL_NUMBER"]);
                    int iObject = Convert.ToInt32(oRow["OBJECT"]);

                    switch (iLevelNumber)
                    {

                        case -2:
                            // Root node
                            oRow["IMAGE_INDEX"] = 0;
                            break;

                        case -1:
                            // Header file
                            oRow["IMAGE_INDEX"] = iObject + 1;
                            break;

                        default:
                            // Details file
                            if (oRow["LARGE_ICON"].ToString() != "")
                            {
                                // Select icon index from the list
                                DataRow[] oRowResults = oDsGenealogy.Tables[1].Select("LARGE_ICON_FILE_ID=" + oRow["LARGE_ICON"].ToString());
                                if (oRowResults != null && oRowResults.Length != 0)
                                    oRow["IMAGE_INDEX"] = oRowResults[0]["IMAGE_INDEX"];
                            }
                            else
                            {
                                //No icon available, assign default image
                                oRow["IMAGE_INDEX"] = 11;
                            }
                            break;

                    }
                    oRow.AcceptChanges();
                }

                oTools.Msg("Loading explorer view...");
                try
                {
                    oTreeList.KeyFieldName = "GENO_KEY";
                    oTreeList.ParentFieldName = "PARENT_GENO_KEY";
                    oTreeList.ImageIndexFieldName = "IMAGE_INDEX";
                    oTreeList.SelectImageList = imgImages16;
                    oTreeList.DataSource = oDsGenealogy.Tables[0].DefaultView;
                    if (oTreeList.Nodes.Count > 0) oTreeList.Nodes[0].Expanded = true;
                }
                catch { }


            }
            catch (Exception oEx)
            {
                System.Windows.Forms.MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }

        }

        /// <summary>
        /// Same steps as the document loader with the genealogy filter on object 5, so its header
        /// rows get image index 6.
        /// </summary>
        private void FillProjectGenealogy(TreeList oTreeList)
        {
            int iRetVal = -1;
            string sErr = "";
            string[] sSQL = new string[3];
            DataSet oDsGenealogy = null;


            try
            {

                sSQL[0] = "*,SELECT GENEALOGY.GENO_KEY,GENEALOGY.PARENT_GENO_KEY, GENEALOGY.OBJECT,GENEALOGY.LEVEL_NUMBER,IDOC_ID = null, GENEALOGY.LEVEL_CODE,GENEALOGY.LEVEL_DESCRIPTION,LEVEL_MASTER.LARGE_ICON_FILE_ID AS LARGE_ICON, LEVEL_MASTER.SMALL_ICON_FILE_ID AS SMALL_ICON,LVL_CODE_DISP_STRING FROM GENEALOGY LEFT OUTER JOIN LEVEL_MASTER  ON GENEALOGY.OBJECT = LEVEL_MASTER.OBJECT AND GENEALOGY.LEVEL_NUMBER = LEVEL_MASTER.LEVEL_NUMBER WHERE GENEALOGY.IS_HIDDEN_IN_TREE=0 And GENEALOGY.OBJECT = 5 ";

                sSQL[1] = "*, SELECT OBJECT, LEVEL_NUMBER, LARGE_ICON_FILE_ID, SMALL_ICON_FILE_ID FROM LEVEL_MASTER  WHERE LEVEL_NUMBER > -1 AND LARGE_ICON_FILE_ID IS NOT NULL AND SMALL_ICON_FILE_ID IS NOT NULL ";
                sSQL[2] = "*, SELECT OBJECT, OBJECT_ID, SHORTCUT_NAME, SHORTCUT_DESCR FROM SHORTCUTS  WHERE LOGIN_NAME= N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "'";

                iRetVal = oTools.GetData(oTools.Native, sSQL, ref oDsGenealogy, ref sErr);
                if (iRetVal != 1) throw new Exception(sErr);
                if (oDsGenealogy.Tables.Count == 0 || oDsGenealogy.Tables[0].Rows.Count == 0) return;

                oDsGenealogy.Tables[0].Columns.Add("IMAGE_INDEX", typeof(int));
                oDsGenealogy.Tables[1].Columns.Add("IMAGE_INDEX", typeof(int));
                oDsGenealogy.AcceptChanges();

                // Download icons from filemanager
                oTools.Msg("Downloading logo files...");
                FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);
                foreach (DataRow oRow in oDsGenealogy.Tables[1].Rows)
                {
                    try
                    {
                        // Large icon file
                        if (!oRow["LARGE_ICON_FILE_ID"].ToString().Trim().Equals(string.Empty))
                        {

                            int iFileId = Convert.ToInt32(oRow["LARGE_ICON_FILE_ID"].ToString());
                            if (!System.IO.Directory.Exists(oTools.ApplicationPath + @"\Cache")) System.IO.Directory.CreateDirectory(oTools.ApplicationPath + @"\Cache");
                            string sFullFileName = oTools.ApplicationPath + @"\Cache\" + oRow["LARGE_ICON_FILE_ID"].ToString();
                            // Check the image is already in cache
                            if (!System.IO.File.Exists(sFullFileName))
                            {
                                oFileManager.Copy(iFileId, sFullFileName, ref sErr);
                            }

                            if (System.IO.File.Exists(sFullFileName))
                            {
                                // Load the file into list
                                imgImages32.Images.Add(Image.FromFile(sFullFileName));
                                oRow["IMAGE_INDEX"] = imgImages32.Images.Count - 1;

                            }


                        }

                        // Small icon file
                        if (!oRow["SMALL_ICON_FILE_ID"].ToString().Trim().Equals(string.Empty))
                        {

                            int iFileId = Convert.ToInt32(oRow["SMALL_ICON_FILE_ID"].ToString());
                            string sFullFileName = oTools.ApplicationPath + @"\Cache\" + oRow["SMALL_ICON_FILE_ID"].ToString();
                            // Check the image is already in cache
                            if (!System.IO.File.Exists(sFullFileName))
                            {
                                oFileManager.Copy(iFileId, sFullFileName, ref sErr);
                            }

                            // Load the file into list
                            if (System.IO.File.Exists(sFullFileName))
                            {
                                imgImages16.Images.Add(Image.FromFile(sFullFileName));
                                oRow["IMAGE_INDEX"] = imgImages16.Images.Count - 1;
                            }
                        }
                    }
                    catch
                    { }
                }

                oTools.Msg("Setting image details...");

                foreach (DataRow oRow in oDsGenealogy.Tables[0].Rows)
                {

                    int iLevelNumber = Convert.ToInt32(oRow["LEVEL_NUMBER"]);
                    int iObject = Convert.ToInt32(oRow["OBJECT"]);

                    switch (iLevelNumber)
                    {

                        case -2:
                            // Root node
                            oRow["IMAGE_INDEX"] = 0;
                            break;

                        case -1:
                            // Header file
                            oRow["IMAGE_INDEX"] = iObject + 1;
                            break;

                        default:
                            // Details file
                            if (oRow["LARGE_ICON"].ToString() != "")
                            {
                                // Select icon index from the list
                                DataRow[] oRowResults = oDsGenealogy.Tables[1].Select("LARGE_ICON_FILE_ID=" + oRow["LARGE_ICON"].ToString());
                                if (oRowResults != null && oRowResults.Length != 0)
                                    oRow["IMAGE_INDEX"] = oRowResults[0]["IMAGE_INDEX"];
                            }
                            else
                            {
                                //No icon available, assign default image
                                oRow["IMAGE_INDEX"] = 11;
                            }
                            break;

                    }
                    oRow.AcceptChanges();
                }

                oTools.Msg("Loading explorer view...");
                try
                {
                    oTreeList.KeyFieldName = "GENO_KEY";
                    oTreeList.ParentFieldName = "PARENT_GENO_KEY";
                    oTreeList.ImageIndexFieldName = "IMAGE_INDEX";
                    oTreeList.SelectImageList = imgImages16;
                    oTreeList.DataSource = oDsGenealogy.Tables[0].DefaultView;
                    if (oTreeList.Nodes.Count > 0) oTreeList.Nodes[0].Expanded = true;
                }
                catch { }

            }
            catch (Exception oEx)
            {
                System.Windows.Forms.MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }

        }

        /// <summary>
        /// Lists the characteristics of every class linked to the given object id and object kind
        /// through CUSTOM_OBJ_TYPE_CLASS_LINK, one row per characteristic and link with its
        /// O_C_LINK_ID, and binds them to the first tab's grid, which groups them by class name.
        /// Callers pass a GENO_KEY from a genealogy tree or an ID from a flat list, with the
        /// matching object value. Exceptions are logged and rethrown; the focus handlers that call
        /// it swallow them.
        /// </summary>
        private void LoadCharDetails(int GenealogyID, int iObjectType)
        {
            int iRetVal = -1;
            string sErr = string.Empty;

            DataSet oDsCharDetails = null;
            string sql = string.Empty;
            // Both ids are ints concatenated into the SQL text.
            sql = "*,SELECT  CUSTOM_CHAR_MSTR.CHAR_NAME, CUSTOM_CLASS_MSTR.CLASS_ID, CUSTOM_CLASS_MSTR.CLASS_NAME, CUSTOM_CLASS_CHAR_MSTR.CHAR_ID,CUSTOM_OBJ_TYPE_CLASS_LINK.O_C_LINK_ID FROM  CUSTOM_CLASS_CHAR_MSTR  JOIN CUSTOM_CHAR_MSTR ON CUSTOM_CLASS_CHAR_MSTR.CHAR_ID = CUSTOM_CHAR_MSTR.CHAR_ID INNER JOIN CUSTOM_CLASS_MSTR ON CUSTOM_CLASS_CHAR_MSTR.CLASS_ID = CUSTOM_CLASS_MSTR.CLASS_ID INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK ON CUSTOM_CLASS_MSTR.CLASS_ID=CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID where OBJ_TYPE_ID = " + GenealogyID + " AND OBJ_TYPE=" + iObjectType;

            string[] SQL = new string[1];
            SQL[0] = sql;

            try
            {
                iRetVal = oTools.GetData(oTools.Native, SQL, ref oDsCharDetails, ref sErr);
                // Any result other than -1 counts as success here.
                if (iRetVal != -1)
                {

                    oDsCharDetails.Tables[0].Columns.Add(new DataColumn("FIELD_TYPE_NAME", typeof(string)));
                    oDsCharDetails.Tables[0].Columns.Add(new DataColumn("IS_SELECTED", typeof(int)));
                    oDsCharDetails.AcceptChanges();
                    // The key is CHAR_ID plus O_C_LINK_ID because the same characteristic can come
                    // back once per link; a duplicate pair would throw here.
                    oDsCharDetails.Tables[0].PrimaryKey = new DataColumn[] { oDsCharDetails.Tables[0].Columns["CHAR_ID"], oDsCharDetails.Tables[0].Columns["O_C_LINK_ID"] };
                    oDsCharDetails.AcceptChanges();

                    gridControl1.DataSource = oDsCharDetails.Tables[0].DefaultView;
                    // Opens every class group so the characteristics show without expanding each
                    // heading.
                    gridView1.ExpandAllGroups();
                }
            }
            catch (Exception oEx)
            {
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, "", this.Name, "CustomProperties");
                }
                catch { }
                throw oEx;
            }

        }

        /// <summary>
        /// Same query and key as LoadCharDetails for the second tab, but it binds grdUserChar only
        /// when rows come back and swallows every exception, so on failure or no rows the grid
        /// keeps its previous source; xtlUserExplorer_FocusedNodeChanged clears it before calling.
        /// </summary>
        private void LoadUserCharDetails(int GenealogyID, int iObjectType)
        {
            int iRetVal = -1;
            string sErr = string.Empty;

            DataSet oDsCharDetails = null;
            string sql = string.Empty;
            sql = "*,SELECT  CUSTOM_CHAR_MSTR.CHAR_NAME, CUSTOM_CLASS_MSTR.CLASS_ID, CUSTOM_CLASS_MSTR.CLASS_NAME, CUSTOM_CLASS_CHAR_MSTR.CHAR_ID,CUSTOM_OBJ_TYPE_CLASS_LINK.O_C_LINK_ID FROM  CUSTOM_CLASS_CHAR_MSTR  JOIN CUSTOM_CHAR_MSTR ON CUSTOM_CLASS_CHAR_MSTR.CHAR_ID = CUSTOM_CHAR_MSTR.CHAR_ID INNER JOIN CUSTOM_CLASS_MSTR ON CUSTOM_CLASS_CHAR_MSTR.CLASS_ID = CUSTOM_CLASS_MSTR.CLASS_ID INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK ON CUSTOM_CLASS_MSTR.CLASS_ID=CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID where OBJ_TYPE_ID = " + GenealogyID + " AND OBJ_TYPE=" + iObjectType;

            string[] SQL = new string[1];
            SQL[0] = sql;

            try
            {
                iRetVal = oTools.GetData(oTools.Native, SQL, ref oDsCharDetails, ref sErr);
                if (iRetVal != -1)
                {

                    oDsCharDetails.Tables[0].Columns.Add(new DataColumn("FIELD_TYPE_NAME", typeof(string)));
                    oDsCharDetails.Tables[0].Columns.Add(new DataColumn("IS_SELECTED", typeof(int)));
                    oDsCharDetails.AcceptChanges();

                    oDsCharDetails.Tables[0].PrimaryKey = new DataColumn[] { oDsCharDetails.Tables[0].Columns["CHAR_ID"], oDsCharDetails.Tables[0].Columns["O_C_LINK_ID"] };
                    oDsCharDetails.AcceptChanges();

                    if (oDsCharDetails.Tables[0].Rows.Count > 0)
                    {
                        grdUserChar.DataSource = oDsCharDetails.Tables[0].DefaultView;
                        gridView2.ExpandAllGroups();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Loads order types as ID and DESCR plus a constant OBJECT_TYPE column, the shape the flat
        /// list and its focus handler read. Any GetData result other than -1 is returned as 1.
        /// </summary>
        private int GetProjectLineItems(ref DataSet oDsLineItems, ref string rsErr)
        {
            int iRetVal = -1;
            string[] oSQL = new string[1];

            // The enum value is cast to int and written into the SQL as a literal, so every row
            // carries it as its OBJECT_TYPE.
            oSQL[0] = "*,SELECT  ORDER_TYPE_ID AS ID, ORDER_TYPE_DESC AS DESCR, " + (int)Shared.NucleusEnumerators.Nucleus_Objects.NUCLEUS_PROJECT_TYPE + " as OBJECT_TYPE  FROM ORDER_TYPE_MSTR ORDER BY ORDER_TYPE_DESC ";

            iRetVal = oTools.GetData(oTools.Native, oSQL, ref oDsLineItems, ref rsErr);

            if (iRetVal != -1)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }
        /// <summary>
        /// Loads part groups in the same ID, DESCR and OBJECT_TYPE shape, with OBJECT_TYPE taken
        /// from the PART_GROUP enum value; rows come back unordered. Returns 1 for any result but
        /// -1.
        /// </summary>
        private int GetPartGroup(ref DataSet oDsPartGroup, ref string rsErr)
        {
            int iRetVal = -1;
            string[] oSQL = new string[1];
            oSQL[0] = "*,SELECT GROUP_ID AS ID, GROUP_DESC AS DESCR, " + (int)Shared.NucleusEnumerators.Nucleus_Objects.PART_GROUP + " as OBJECT_TYPE  FROM PART_GROUP_MSTR ";
            iRetVal = oTools.GetData(oTools.Native, oSQL, ref oDsPartGroup, ref rsErr);
            if (iRetVal != -1)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }
        /// <summary>
        /// Loads the header rows (LEVEL_NUMBER -1) of the ORDERS genealogy as ID, DESCR, a
        /// ROW_STATUS of 0 and OBJECT_TYPE, returning the raw GetData result, or -1 if building or
        /// running the query throws.
        /// </summary>
        private int DisplayOrder(ref DataSet oDsOrder, ref string sErr)
        {
            try
            {
                string[] oSQLOrder = new string[1];

                int iRetVal = -1;
                oSQLOrder[0] = "*,select geno_key as ID,Level_Code as DESCR,0 as ROW_STATUS,OBJECT as OBJECT_TYPE from genealogy where object=" + (int)Shared.NucleusEnumerators.Nucleus_Objects.ORDERS + " and level_number=-1";

                iRetVal = oTools.GetData(oTools.Native, oSQLOrder, ref oDsOrder, ref sErr);
                return iRetVal;
            }
            catch
            {
                return -1;
            }

        }


        /// <summary>
        /// Trims both object combos to the integrations that are switched on, fills the list for
        /// the mode given by IsEdit and CalledType, and registers the form with CWEIManager.
        /// Exceptions are logged and the form still opens.
        /// </summary>
        private void frmCustomCharSecurity_Load(object sender, EventArgs e)
        {
            int iRetVal = -1;
            string sErr = string.Empty;
            DataSet oDsAvailableGroups = null;
            try
            {

                // Items are removed by their text, so these strings must match the combo texts
                // loaded from resources; Remove does nothing when no item matches.
                if (oTools.IntegratePart == 0)
                {
                    cboObjectType.Items.Remove("Part");
                    cmbUserSec.Items.Remove("Part");
                }
                if (oTools.IntegrateBOM == 0)
                {
                    cboObjectType.Items.Remove("BOM Usage");
                    cmbUserSec.Items.Remove("BOM Usage");
                    cboObjectType.Items.Remove("BOM Item");
                    cmbUserSec.Items.Remove("BOM Item");
                }


                WSecurity.Tools footer = new WSecurity.Tools(ref oTools);
                btnSave.Enabled = true;

                // Mode 0 fills the group list; mode 1 chooses the tab from CalledType; any other
                // value fills neither list.
                if (IsEdit == 0)
                {
                    iRetVal = FillAvailableGroups(ref oDsAvailableGroups, ref sErr);
                }
                else if (IsEdit == 1)
                {
                    // A null CalledType would throw at ToUpper and be logged by the catch below.
                    if (CalledType.ToUpper() == "USER")
                    {
                        DataSet oDsAvailableUsers = new DataSet();
                        tabControl1.SelectedIndex = 1;
                        iRetVal = FillAvailableUsers(ref oDsAvailableUsers, ref sErr);
                    }

                    if (CalledType.ToUpper() == "USER GROUP")
                    {
                        tabControl1.SelectedIndex = 0;
                        iRetVal = FillAvailableGroups(ref oDsAvailableGroups, ref sErr);
                    }
                }



                CWEIManager oCWEIManager = null;
                Object oForm = null;
                oCWEIManager = new CWEIManager(ref oTools);
                oForm = this;
                string oErr = string.Empty;

                // Initialise receives the module file name and the form name; the empty block
                // means a failed initialisation does not stop loading.
                if (oCWEIManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name,
                                                            this.Name, ref oForm, ref oErr) != 1)
                {

                }

            }
            catch (System.Exception oEx)
            {
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }

        }

        /// <summary>
        /// Fills the first tab's left pane for the chosen object kind. Document, task, part and
        /// project load xtlExplorer and hide the flat list; the other kinds load ID, DESCR and
        /// OBJECT_TYPE rows into xtlObjectType and hide the tree, but only when the loader did not
        /// return -1. Text matching no case, such as the empty text after btnClear resets the
        /// combo, changes nothing. Exceptions are swallowed.
        /// </summary>
        private void cboObjectType_SelectedIndexChanged(object sender, EventArgs e)
        {
            int iRetVal = -1;
            string sErr = string.Empty;
            DataSet oDsObjectTypes = new DataSet();
            DataSet oDsPartGroup = new DataSet();
            DataSet oDsCR = null;
            DataSet oDsBOMUsage = null;
            DataSet oDsCN = null;
            DataSet oDsBOMItem = null;
            try
            {
                // The switch compares the upper-cased displayed text, so the resource strings for
                // the items must read like these cases.
                switch (cboObjectType.Text.Trim().ToUpper())
                {
                    case "DOCUMENT":
                        this.FillDocumentGenealogy(xtlExplorer);
                        xtlObjectType.Visible = false;
                        xtlExplorer.Visible = true;
                        break;
                    case "TASK":
                        this.FillTaskGenealogy(xtlExplorer);
                        xtlObjectType.Visible = false;
                        xtlExplorer.Visible = true;
                        break;
                    case "PART":
                        this.FillPartGenealogy(xtlExplorer);
                        xtlObjectType.Visible = false;
                        xtlExplorer.Visible = true;
                        break;
                    case "PROJECT":
                        this.FillProjectGenealogy(xtlExplorer);
                        xtlObjectType.Visible = false;
                        xtlExplorer.Visible = true;
                        break;
                    case "PROJECT TYPE":
                        iRetVal = this.GetProjectLineItems(ref oDsObjectTypes, ref sErr);
                        if (iRetVal != -1)
                        {
                            xtlObjectType.Visible = true;
                            xtlExplorer.Visible = false;
                            xtlObjectType.DataSource = oDsObjectTypes.Tables[0].DefaultView;
                            // The flat list has no parent field, so the rows stay one flat level.
                            xtlObjectType.KeyFieldName = "Id";
                        }
                        break;

                    case "SYSTEM":
                        iRetVal = this.GetPartGroup(ref oDsPartGroup, ref sErr);
                        if (iRetVal != -1)
                        {
                            xtlObjectType.Visible = true;
                            xtlExplorer.Visible = false;
                            xtlObjectType.DataSource = oDsPartGroup.Tables[0].DefaultView;
                            xtlObjectType.KeyFieldName = "Id";
                        }
                        break;

                    case "CHANGE REQUEST":
                        oDsCR = new DataSet();
                        iRetVal = this.DisplayCR(ref oDsCR, ref sErr);
                        if (iRetVal != -1)
                        {
                            xtlObjectType.Visible = true;
                            xtlExplorer.Visible = false;
                            xtlObjectType.DataSource = oDsCR.Tables[0].DefaultView;
                            xtlObjectType.KeyFieldName = "Id";
                        }
                        break;
                    case "CHANGE NOTE":
                        oDsCN = new DataSet();
                        iRetVal = this.DisplayCN(ref oDsCN, ref sErr);
                        if (iRetVal != -1)
                        {
                            xtlObjectType.Visible = true;
                            xtlExplorer.Visible = false;
                            xtlObjectType.DataSource = oDsCN.Tables[0].DefaultView;
                            xtlObjectType.KeyFieldName = "Id";
                        }
                        break;
                    case "BOM USAGE":
                        oDsBOMUsage = new DataSet();
                        iRetVal = this.GetAllBOMUsages(ref oDsBOMUsage, ref sErr);
                        if (iRetVal != -1)
                        {
                            xtlObjectType.Visible = true;
                            xtlExplorer.Visible = false;
                            xtlObjectType.DataSource = oDsBOMUsage.Tables[0].DefaultView;
                            xtlObjectType.KeyFieldName = "Id";
                        }
                        break;
                    case "BOM ITEM":
                        oDsBOMItem = new DataSet();
                        iRetVal = this.DisplayBOMITem(ref oDsBOMItem, ref sErr);
                        if (iRetVal != -1)
                        {
                            xtlObjectType.Visible = true;
                            xtlExplorer.Visible = false;
                            xtlObjectType.DataSource = oDsBOMItem.Tables[0].DefaultView;
                            xtlObjectType.KeyFieldName = "Id";
                        }
                        break;
                }
            }
            catch { }

        }

        /// <summary>
        /// Loads header rows (LEVEL_NUMBER -1) of the ISSUE genealogy object as ID, DESCR,
        /// ROW_STATUS 0 and OBJECT_TYPE; returns the raw GetData result, or -1 on an exception.
        /// </summary>
        private int DisplayCR(ref DataSet oDsCR, ref string sErr)
        {
            try
            {
                string[] saQuery = new string[1];
                int iRetVal = -1;
                saQuery[0] = "*,SELECT GENO_KEY AS ID,LEVEL_CODE AS DESCR,0 AS ROW_STATUS,OBJECT AS OBJECT_TYPE FROM GENEALOGY WHERE OBJECT=" + (int)Shared.NucleusEnumerators.Nucleus_Objects.ISSUE + " AND LEVEL_NUMBER=-1";

                iRetVal = oTools.GetData(oTools.Native, saQuery, ref oDsCR, ref sErr);
                return iRetVal;
            }
            catch
            {
                return -1;
            }
        }
        /// <summary>
        /// Same as DisplayCR for the CHANGE genealogy object.
        /// </summary>
        private int DisplayCN(ref DataSet oDsCN, ref string sErr)
        {
            try
            {
                string[] saQuery = new string[1];
                int iRetVal = -1;
                saQuery[0] = "*,SELECT GENO_KEY AS ID,LEVEL_CODE AS DESCR,0 AS ROW_STATUS,OBJECT AS OBJECT_TYPE FROM GENEALOGY WHERE OBJECT=" + (int)Shared.NucleusEnumerators.Nucleus_Objects.CHANGE + " AND LEVEL_NUMBER=-1";

                iRetVal = oTools.GetData(oTools.Native, saQuery, ref oDsCN, ref sErr);
                return iRetVal;
            }
            catch
            {
                return -1;
            }
        }
        /// <summary>
        /// Same shape for the NUCLEUS_BOM_ITEM header rows, but DESCR is the fixed text 'BOM Item'
        /// on every row, so rows differ only by ID.
        /// </summary>
        private int DisplayBOMITem(ref DataSet oDsBOMItem, ref string sErr)
        {
            try
            {
                string[] saQuery = new string[1];
                int iRetVal = -1;
                saQuery[0] = "*,SELECT GENO_KEY AS ID,'BOM Item' AS DESCR,0 AS ROW_STATUS,OBJECT AS OBJECT_TYPE FROM GENEALOGY WHERE OBJECT=" + (int)Shared.NucleusEnumerators.Nucleus_Objects.NUCLEUS_BOM_ITEM + " AND LEVEL_NUMBER=-1";

                iRetVal = oTools.GetData(oTools.Native, saQuery, ref oDsBOMItem, ref sErr);
                return iRetVal;
            }
            catch
            {
                return -1;
            }
        }
        /// <summary>
        /// Loads BOM usages ordered by name in the ID, DESCR and OBJECT_TYPE shape; returns 1 for
        /// any GetData result but -1.
        /// </summary>
        private int GetAllBOMUsages(ref DataSet oDsBOMUsages, ref string rsErr)
        {
            int iRetVal = -1;
            string[] oSQL = new string[1];

            oSQL[0] = "*,SELECT  BOM_USAGE_ID AS ID, BOM_USAGE AS DESCR, " + (int)Shared.NucleusEnumerators.Nucleus_Objects.NUCLEUS_BOM_USAGE + " as OBJECT_TYPE  FROM BOM_USAGE_MASTER ORDER BY BOM_USAGE ";

            iRetVal = oTools.GetData(oTools.Native, oSQL, ref oDsBOMUsages, ref rsErr);

            if (iRetVal != -1)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }
        /// <summary>
        /// When the tree focus moves, offers to save pending rights edits, then clears the rights
        /// list and loads the characteristics for the newly selected node's GENO_KEY and OBJECT,
        /// with iRetVal reused to hold the key. Failures, such as no selected node, are swallowed.
        /// </summary>
        private void xtlExplorer_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            int iRetVal = 0;
            object objectdata = 0;
            DataSet dataSet = new DataSet();
            if (bRowValueChanged)
            {
                // The save runs before the rights list is cleared and the grid rebound, while
                // iCharId, iOCLinkId and treeList1 still describe the previous characteristic.
                iRetVal = SaveChanges();
            }
            try
            {
                treeList1.Nodes.Clear();
                // iObject takes the node's own OBJECT, replacing the value set through Obj.
                iObject = Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT"]);
                iRetVal = Convert.ToInt32(xtlExplorer.Selection[0]["GENO_KEY"]);
                this.LoadCharDetails(iRetVal, iObject);

            }
            catch
            {

            }
        }

        /// <summary>
        /// Adds the first selected group in xtlGroups to the focused characteristic's rights list
        /// with all three rights off. It runs only when a left pane has nodes and the focused grid
        /// row is a characteristic rather than a class heading. The row is merged into oDsRights in
        /// memory; nothing is written until save, and bRowValueChanged is set so the next focus
        /// change prompts for it.
        /// </summary>
        private void btnRight_Click(object sender, EventArgs e)
        {
            try
            {
                GridView oGridView;
                oGridView = (GridView)gridControl1.FocusedView;

                if ((xtlObjectType.Nodes.Count > 0 || xtlExplorer.Nodes.Count > 0) && !oGridView.IsGroupRow(oGridView.GetSelectedRows()[0]) && oGridView.GetSelectedRows().Length != 0)

                {

                    DataSet oRowtre = new DataSet();
                    DataTable dataTableRows = new DataTable();
                    DataColumn[] column = new DataColumn[4];
                    DataColumn[] column2 = new DataColumn[4];
                    DataTable datatabless = new DataTable();
                    dataTableRows.Columns.Add(new DataColumn("O_C_LINK_ID", typeof(int)));
                    dataTableRows.Columns.Add(new DataColumn("CHAR_ID", typeof(int)));
                    dataTableRows.Columns.Add(new DataColumn("USER_GROUP_ID", typeof(int)));
                    dataTableRows.Columns.Add(new DataColumn("GROUP_DESC", typeof(string)));
                    dataTableRows.Columns.Add(new DataColumn("CAN_ADD", typeof(int)));
                    dataTableRows.Columns.Add(new DataColumn("CAN_MODIFY", typeof(int)));
                    dataTableRows.Columns.Add(new DataColumn("CAN_VIEW", typeof(int)));


                    column[0] = datatabless.Columns["O_C_LINK_ID"];
                    column[1] = datatabless.Columns["CHAR_ID"];
                    column[2] = datatabless.Columns["USER_GROUP_ID"];
                    column[2] = datatabless.Columns["GROUP_DESC"];

                    column2[0] = oDsRights.Tables[0].Columns["O_C_LINK_ID"];                    
                    column2[1] = oDsRights.Tables[0].Columns["CHAR_ID"];
                    column2[2] = oDsRights.Tables[0].Columns["USER_GROUP_ID"];
                    column2[3] = oDsRights.Tables[0].Columns["GROUP_DESC"];
                    // The four-column key lets Merge match an incoming row with one already listed
                    // for the same link, characteristic, group and description instead of
                    // appending a second row.
                    oDsRights.Tables[0].PrimaryKey = column2;
                    oDsRights.AcceptChanges();

                    DataRow oDr = dataTableRows.NewRow();
                    oDr["GROUP_DESC"] = xtlGroups.Selection[0]["GROUP_DESC"].ToString();
                    // GROUP_CODE is parsed as an int; a non-numeric code throws, the catch
                    // swallows it and nothing is added.
                    oDr["USER_GROUP_ID"] = Convert.ToInt32(xtlGroups.Selection[0]["GROUP_CODE"].ToString());
                    // iCharId and iOCLinkId come from the last gridView1 focus change, so the new
                    // row belongs to that characteristic.
                    oDr["CHAR_ID"] = iCharId;
                    oDr["CAN_ADD"] = 0;
                    oDr["CAN_MODIFY"] = 0;
                    oDr["CAN_VIEW"] = 0;
                    oDr["O_C_LINK_ID"] = iOCLinkId;

                    dataTableRows.PrimaryKey = column;
                    dataTableRows.AcceptChanges();

                    dataTableRows.Rows.Add(oDr);
                    // The list is detached before the merge and rebound after it, so it rebuilds
                    // from the merged table.
                    treeList1.DataSource = null;
                    // With preserveChanges true, when a matching row exists the rights already
                    // edited on it are kept rather than replaced by the zeros of the new row.
                    oDsRights.Tables[0].Merge(dataTableRows, true);
                    
                    treeList1.KeyFieldName = "USER_GROUP_Id";
                    treeList1.DataSource = oDsRights.Tables[0].DefaultView;
                    if (oDsRights.Tables[0].Rows.Count > 0)
                        btnLeft.Enabled = true;
                    bRowValueChanged = true;

                }

            }
            catch
            {

            }

        }

        /// <summary>
        /// Saves the rights shown on the current tab after checking that the login has read-write
        /// access to the MODIFY_DOCUMENT_Conf application right. On the group tab each node in
        /// treeList1 becomes an ADD_CHARACTER_SEC_USER_GROUP call with its group id and three
        /// flags; on the user tab each node in xtlUserRights becomes an ADD_CHARACTER_SEC_USER call
        /// with its login. When the focused grid row is a class heading, the flags are written for
        /// every characteristic in that class. The first failed call shows its error and stops the
        /// save.
        /// </summary>
        private void cmdOk_Click(object sender, EventArgs e)
        {
            int iRetVal = -1;
            int iAdd = 0;
            int iModify = 0;
            int iView = 0;
            string sErr = string.Empty;
            string[] oSQL1 = new string[1];
            string[] oSQLRet = new string[1];
            ArrayList sLstIn = new ArrayList();
            try
            {
                string sSecErr = string.Empty;
                CSecurity oSecurity = new CSecurity(ref oTools);
                if (!oSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.NUCLEUS_APPLICATION, (int)Shared.NucleusEnumerators.Application_Security_Rights.MODIFY_DOCUMENT_Conf, oTools.LoginName, CSecurity.SecurityAccess.READ_WRITE, ref sSecErr))
                {
                    System.Windows.Forms.MessageBox.Show(sSecErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                switch (tabControl1.SelectedIndex)
                {
                    case 0:
                        // Nothing is saved unless at least one rights row is selected, although
                        // every row in the list is then written.
                        if (treeList1.Selection.Count > 0)
                        {
                            GridView oGridView;
                            oGridView = (GridView)gridControl1.FocusedView;
                            // A group row here is a class heading; getChildRows fills sLstIn with
                            // the DataRowViews of the characteristics under it.
                            if (oGridView.IsGroupRow(oGridView.GetSelectedRows()[0]))
                            {
                                sLstIn = new ArrayList();
                                getChildRows(oGridView, oGridView.GetSelectedRows()[0], sLstIn);

                            }
                            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode oRow in treeList1.Nodes)
                            {
                                iAdd = Convert.ToInt32(oRow["CAN_ADD"].ToString());
                                iModify = Convert.ToInt32(oRow["CAN_MODIFY"].ToString());
                                iView = Convert.ToInt32(oRow["CAN_VIEW"].ToString());
                                // With an empty list only the focused characteristic, identified
                                // by iOCLinkId and iCharId, is written.
                                if (sLstIn.Count <= 0)
                                {
                                    // The call is built as text: link, characteristic, group, then
                                    // add, modify and view as 0 or 1. For link 3, characteristic
                                    // 12 and group 7 with only view ticked it reads
                                    // ADD_CHARACTER_SEC_USER_GROUP 3,12,7,0,0,1.
                                    oSQL1[0] = "ADD_CHARACTER_SEC_USER_GROUP " + iOCLinkId + "," + iCharId + "," + Convert.ToInt32(oRow["USER_GROUP_ID"].ToString()) + "," + iAdd + "," + iModify + "," + iView;

                                    iRetVal = oTools.ExecuteSQL(oTools.Native, oSQL1, ref oSQLRet, ref sErr);
                                    if (iRetVal == -1)
                                    {
                                        System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                                        return;
                                    }
                                }
                                else
                                {
                                    int j = 0;
                                    // One statement slot per collected characteristic; rows whose
                                    // ids do not parse to positive values are skipped and j does
                                    // not advance for them.
                                    oSQL1 = new string[sLstIn.Count];
                                    oSQLRet = new string[sLstIn.Count];
                                    foreach (DataRowView oRowL in sLstIn)
                                    {
                                        // TryParse writes into locals, so iOCLinkId and iCharId
                                        // keep the ids of the row picked in the grid.
                                        int iRowLinkId = 0;
                                        int iRowCharId = 0;
                                        int.TryParse(oRowL["O_C_LINK_ID"].ToString(), out iRowLinkId);
                                        int.TryParse(oRowL["CHAR_ID"].ToString(), out iRowCharId);
                                        if (iRowLinkId > 0 && iRowCharId > 0)
                                        {
                                            oSQL1[j] = "ADD_CHARACTER_SEC_USER_GROUP " + iRowLinkId + "," + iRowCharId + "," + Convert.ToInt32(oRow["USER_GROUP_ID"].ToString()) + "," + iAdd + "," + iModify + "," + iView;
                                            j += 1;
                                        }
                                    }
                                        // The statements for one group go in a single ExecuteSQL
                                        // call; a negative result shows the error and stops the
                                        // save.
                                        if (oTools.ExecuteSQL(oTools.Native, oSQL1, ref oSQLRet, ref sErr) < 0)
                                        {
                                            System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            return;
                                        }

                                        iRetVal = 1;
                                    
                                }
                            }
                            sLstIn = new ArrayList();
                            // iRetVal holds the last call's result here, and anything but -1 shows
                            // the success message.
                            if (iRetVal != -1)
                            {

                                System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_1813"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                        break;
                    case 1:
                        if (xtlUserRights.Selection.Count > 0)
                        {
                            GridView oGridView;
                            oGridView = (GridView)grdUserChar.FocusedView;

                            if (oGridView.IsGroupRow(oGridView.GetSelectedRows()[0]))
                            {

                                getChildRows(oGridView, oGridView.GetSelectedRows()[0], sLstIn);

                            }

                            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode oRow in xtlUserRights.Nodes)
                            {
                                iAdd = Convert.ToInt32(oRow["CAN_ADD"].ToString());
                                iModify = Convert.ToInt32(oRow["CAN_MODIFY"].ToString());
                                iView = Convert.ToInt32(oRow["CAN_VIEW"].ToString());
                                if (sLstIn.Count <= 0)
                                {                                    
                                    // The login passes through CompileSQL before it goes into the
                                    // N'…' literal; otherwise the call matches the group one with
                                    // the login in place of the group id.
                                    oSQL1[0] = "ADD_CHARACTER_SEC_USER " + iOCLinkId + "," + iCharId + ", N'" + oTools.CompileSQL(oRow["LOGIN_NAME"].ToString()) + "'," + iAdd + "," + iModify + "," + iView;

                                    if (oTools.ExecuteSQL(oTools.Native, oSQL1, ref oSQLRet, ref sErr) < 0)
                                    {
                                        System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        return;
                                    }
                                    iRetVal = 1;
                                    
                                }
                                else
                                {
                                    int j = 0;
                                    oSQL1 = new string[sLstIn.Count];
                                    oSQLRet = new string[sLstIn.Count];
                                    foreach (DataRowView oRowL in sLstIn)
                                    {
                                        int iRowLinkId = 0;
                                        int iRowCharId = 0;
                                        int.TryParse(oRowL["O_C_LINK_ID"].ToString(), out iRowLinkId);
                                        int.TryParse(oRowL["CHAR_ID"].ToString(), out iRowCharId);
                                        if (iRowLinkId > 0 && iRowCharId > 0)
                                        {
                                            oSQL1[j] = "ADD_CHARACTER_SEC_USER " + iRowLinkId + "," + iRowCharId + ", N'" + oTools.CompileSQL(oRow["LOGIN_NAME"].ToString()) + "'," + iAdd + "," + iModify + "," + iView;
                                            j += 1;
                                        }
                                    }

                                    // As on the group tab, the statements for one login go in a
                                    // single call.
                                    if (oTools.ExecuteSQL(oTools.Native, oSQL1, ref oSQLRet, ref sErr) < 0)
                                    {
                                        System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                                        return;
                                    }
                                    iRetVal = 1;
                                }
                            }
                            if (iRetVal != -1)
                            {

                                System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_4403"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                        break;
                   

                }

            }
            catch
            { }
        }

        /// <summary>
        /// Closes the form; an exception from closing is swallowed.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();

            }
            catch
            { }
        }

        /// <summary>
        /// Loads the group rights of the focused characteristic. It stores CHAR_ID, CLASS_ID and
        /// O_C_LINK_ID of the focused data row in the shared fields, reads the first selected
        /// group's code, and fills oDsRights with one row per group holding rights on this link and
        /// characteristic, joined to the group description. When a class heading is focused the
        /// rights list is cleared instead.
        /// </summary>
        private void gridView1_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            int iRetVal = -1;
            string rsErr = string.Empty;
            DataRow[] orow = new DataRow[1];
            string[] SQL = new string[1];
            DataColumn[] column = new DataColumn[3];
            try
            {
                if (gridControl1.FocusedView.RowCount < 0)
                {
                    System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_3219"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // Group rows have negative row handles and data rows non-negative ones, so this
                // test separates characteristics from class headings.
                if (((GridView)gridControl1.FocusedView).GetSelectedRows()[0] >= 0)
                {
                    treeList1.DataSource = null;
                    orow[0] = ((GridView)gridControl1.FocusedView).GetDataRow(((GridView)gridControl1.FocusedView).GetSelectedRows()[0]);                    
                    iCharId = Convert.ToInt32(orow[0]["CHAR_ID"].ToString());
                    iclassId = Convert.ToInt32(orow[0]["CLASS_ID"].ToString());
                    // Reading the first selected group's code throws when no group is selected;
                    // the catch swallows it and the rights list, detached above, stays empty.
                    iGroupId = Convert.ToInt32(xtlGroups.Selection[0]["GROUP_CODE"].ToString());
                    iOCLinkId = Convert.ToInt32(orow[0]["O_C_LINK_ID"].ToString());
                    SQL[0] = "*,SELECT CUSTOM_CHAR_SEC_USER_GRP.O_C_LINK_ID, CUSTOM_CHAR_SEC_USER_GRP.CHAR_ID, CUSTOM_CHAR_SEC_USER_GRP.USER_GROUP_ID, USER_GROUP_MSTR.GROUP_DESC, CUSTOM_CHAR_SEC_USER_GRP.CAN_ADD, CUSTOM_CHAR_SEC_USER_GRP.CAN_MODIFY, CUSTOM_CHAR_SEC_USER_GRP.CAN_VIEW FROM CUSTOM_CHAR_SEC_USER_GRP INNER JOIN USER_GROUP_MSTR ON CUSTOM_CHAR_SEC_USER_GRP.USER_GROUP_ID = USER_GROUP_MSTR.GROUP_CODE  where  O_C_LINK_ID = " + iOCLinkId + " and char_id = " + iCharId;

                    iRetVal = oTools.GetData(oTools.Native, SQL, ref oDsRights, ref rsErr);
                    if (iRetVal != -1)
                    {

                        column[0] = oDsRights.Tables[0].Columns["O_C_LINK_ID"];
                        column[1] = oDsRights.Tables[0].Columns["CHAR_ID"];
                        column[2] = oDsRights.Tables[0].Columns["USER_GROUP_ID"];
                        // Keyed by link, characteristic and group, so each group has one rights
                        // row for this characteristic.
                        oDsRights.Tables[0].PrimaryKey = column;
                        oDsRights.AcceptChanges();
                        treeList1.KeyFieldName = "USER_GROUP_Id";
                        treeList1.DataSource = oDsRights.Tables[0].DefaultView;


                    }
                }
                else
                {
                    treeList1.DataSource = null;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Removes the first selected group's rights for the current characteristic: the row is
        /// deleted from CUSTOM_CHAR_SEC_USER_GRP at once, the matching row is dropped from
        /// oDsRights, and the button is disabled when none remain. A group added with btnRight but
        /// never saved has no database row, so the DELETE matches nothing and the in-memory row is
        /// still removed when the call succeeds.
        /// </summary>
        private void btnLeft_Click(object sender, EventArgs e)
        {
            int iRetVal = -1;
            string rsErr = string.Empty;
            string[] SQLOut = new string[1];
            string[] SQLRet = new string[1];

            try
            {
                if (treeList1.Selection.Count > 0)
                {
                    // All three values are integers, so the statement needs no quoting.
                    SQLOut[0] = "DELETE FROM CUSTOM_CHAR_SEC_USER_GRP WHERE O_C_LINK_ID = " + iOCLinkId + " and CHAR_ID =  " + iCharId + " and USER_GROUP_ID = " + Convert.ToInt32(treeList1.Selection[0]["USER_GROUP_ID"]);
                    iRetVal = oTools.ExecuteSQL(oTools.Native, SQLOut, ref SQLRet, ref rsErr);
                    if (iRetVal != -1)
                    {
                        // The same filter selects the in-memory row; only the first match is
                        // removed.
                        DataRow[] drDelete = oDsRights.Tables[0].Select("O_C_LINK_ID = " + iOCLinkId + " and CHAR_ID =  " + iCharId + " and USER_GROUP_ID = " + Convert.ToInt32(treeList1.Selection[0]["USER_GROUP_ID"]));
                        if (drDelete.Length > 0)
                        {
                            oDsRights.Tables[0].Rows.Remove(drDelete[0]);
                            oDsRights.AcceptChanges();
                        }
                        if (oDsRights.Tables[0].Rows.Count == 0)
                            btnLeft.Enabled = false;
                        else
                            btnLeft.Enabled = true;
                    }
                    // Set whenever a row was selected, even when the delete failed, so the next
                    // focus change prompts to save.
                    bRowValueChanged = true;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// User-tab counterpart of the explorer focus handler: offers to save pending edits, clears
        /// both rights lists and the user characteristic grid, then loads characteristics for the
        /// focused node's GENO_KEY and OBJECT into grdUserChar.
        /// </summary>
        private void xtlUserExplorer_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            int iRetVal = 0;
            string sErr = string.Empty;

            try
            {
                if (bRowValueChanged)
                {
                    iRetVal = SaveChanges();
                }
                treeList1.Nodes.Clear();
                xtlUserRights.Nodes.Clear();
                grdUserChar.DataSource = null;
                iObject = Convert.ToInt32(xtlUserExplorer.Selection[0]["OBJECT"]);
                iRetVal = Convert.ToInt32(xtlUserExplorer.Selection[0]["GENO_KEY"]);
                this.LoadUserCharDetails(iRetVal, iObject);
            }
            catch
            {
            }
        }

        /// <summary>
        /// User-tab counterpart of cboObjectType_SelectedIndexChanged: the same object kinds fill
        /// xtlUserExplorer or xtlUserObjectType, hiding the other pane, and exceptions are
        /// swallowed.
        /// </summary>
        private void cmbUserSec_SelectedIndexChanged(object sender, EventArgs e)
        {
            int iRetVal = 0;
            string sErr = string.Empty;

            DataSet oDsProjectTypes = new DataSet();

            DataSet oUserPartGroup = new DataSet();
            DataSet oDsCR = null;
            DataSet oDsBOMUsage = null;
            DataSet oDsCN = null;
            DataSet oDsBOMItem = null;
            try
            {
                switch (cmbUserSec.Text.Trim().ToUpper())
                {
                    case "DOCUMENT":
                        FillDocumentGenealogy(xtlUserExplorer);
                        xtlUserObjectType.Visible = false;
                        xtlUserExplorer.Visible = true;
                        break;
                    case "TASK":
                        FillTaskGenealogy(xtlUserExplorer);
                        xtlUserObjectType.Visible = false;
                        xtlUserExplorer.Visible = true;
                        break;
                    case "PART":
                        FillPartGenealogy(xtlUserExplorer);
                        xtlUserObjectType.Visible = false;
                        xtlUserExplorer.Visible = true;
                        break;
                    case "PROJECT":
                        FillProjectGenealogy(xtlUserExplorer);
                        xtlUserObjectType.Visible = false;
                        xtlUserExplorer.Visible = true;
                        break;
                    case "PROJECT TYPE":
                        iRetVal = this.GetProjectLineItems(ref oDsProjectTypes, ref sErr);
                        if (iRetVal != -1)
                        {
                            xtlUserObjectType.Visible = true;
                            xtlUserExplorer.Visible = false;
                            xtlUserObjectType.DataSource = oDsProjectTypes.Tables[0].DefaultView;
                            xtlUserObjectType.KeyFieldName = "Id";
                        }
                        break;
                    case "SYSTEM":
                        iRetVal = GetPartGroup(ref oUserPartGroup, ref sErr);
                        if (iRetVal != -1)
                        {
                            xtlUserObjectType.Visible = true;
                            xtlUserExplorer.Visible = false;
                            xtlUserObjectType.DataSource = oUserPartGroup.Tables[0].DefaultView;
                            xtlUserObjectType.KeyFieldName = "Id";
                        }
                        break;
                    case "CHANGE REQUEST":
                        oDsCR = new DataSet();
                        iRetVal = this.DisplayCR(ref oDsCR, ref sErr);
                        if (iRetVal != -1)
                        {
                            xtlUserObjectType.Visible = true;
                            xtlUserExplorer.Visible = false;
                            xtlUserObjectType.DataSource = oDsCR.Tables[0].DefaultView;
                            xtlUserObjectType.KeyFieldName = "Id";
                        }
                        break;
                    case "CHANGE NOTE":
                        oDsCN = new DataSet();
                        iRetVal = this.DisplayCN(ref oDsCN, ref sErr);
                        if (iRetVal != -1)
                        {
                            xtlUserObjectType.Visible = true;
                            xtlUserExplorer.Visible = false;
                            xtlUserObjectType.DataSource = oDsCN.Tables[0].DefaultView;
                            xtlUserObjectType.KeyFieldName = "Id";
                        }
                        break;
                    case "BOM USAGE":
                        oDsBOMUsage = new DataSet();
                        iRetVal = GetAllBOMUsages(ref oDsBOMUsage, ref sErr);
                        if (iRetVal != -1)
                        {
                            xtlUserObjectType.Visible = true;
                            xtlUserExplorer.Visible = false;
                            xtlUserObjectType.DataSource = oDsBOMUsage.Tables[0].DefaultView;
                            xtlUserObjectType.KeyFieldName = "ID";
                        }
                        break;
                    case "BOM ITEM":
                        oDsBOMItem = new DataSet();
                        iRetVal = this.DisplayBOMITem(ref oDsBOMItem, ref sErr);
                        if (iRetVal != -1)
                        {
                            xtlUserObjectType.Visible = true;
                            xtlUserExplorer.Visible = false;
                            xtlUserObjectType.DataSource = oDsBOMItem.Tables[0].DefaultView;
                            xtlUserObjectType.KeyFieldName = "Id";
                        }
                        break;

                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads the per-login rights of the focused characteristic on the user tab. Pending edits
        /// are first offered for saving in the same way SaveChanges does, while the shared ids
        /// still describe the previous characteristic; then the ids are taken from the new row and
        /// oDsUserRights is filled with every CUSTOM_CHAR_SEC_USER row for that link and
        /// characteristic.
        /// </summary>
        private void gridView2_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            int iRetVal = -1;
            string rsErr = string.Empty;
            string[] SQL = new string[1];
            DataRow[] orow = new DataRow[1];
            DataColumn[] column = new DataColumn[3];
            try
            {
                if (bRowValueChanged)
                {
                    if (MessageBox.Show(MsgManager.GetMessage("M_3556"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        btnSave_Click(null, null);
                    bRowValueChanged = false;
                }

                xtlUserRights.DataSource = null;
                if (((GridView)grdUserChar.FocusedView).GetSelectedRows()[0] >= 0)
                {
                    orow[0] = ((GridView)grdUserChar.FocusedView).GetDataRow(((GridView)grdUserChar.FocusedView).GetSelectedRows()[0]);
                    iCharId = Convert.ToInt32(orow[0]["CHAR_ID"].ToString());
                    iclassId = Convert.ToInt32(orow[0]["CLASS_ID"].ToString());
                    // The group selection belongs to the other tab, so it is read only when one
                    // exists.
                    if (xtlGroups.Selection.Count > 0)
                        iGroupId = Convert.ToInt32(xtlGroups.Selection[0]["GROUP_CODE"].ToString());
                    iOCLinkId = Convert.ToInt32(orow[0]["O_C_LINK_ID"].ToString());
                    SQL[0] = "*,select * from CUSTOM_CHAR_SEC_USER where O_C_LINK_ID =  " + iOCLinkId + " and CHAR_ID  =  " + iCharId;

                    iRetVal = oTools.GetData(oTools.Native, SQL, ref oDsUserRights, ref rsErr);
                    if (iRetVal != -1)
                    {
                        column[0] = oDsUserRights.Tables[0].Columns["O_C_LINK_ID"];
                        column[1] = oDsUserRights.Tables[0].Columns["CHAR_ID"];
                        column[2] = oDsUserRights.Tables[0].Columns["LOGIN_NAME"];
                        // Keyed by link, characteristic and login, so each login has at most one
                        // rights row per characteristic.
                        oDsUserRights.Tables[0].PrimaryKey = column;
                        oDsUserRights.Tables[0].AcceptChanges();
                        xtlUserRights.KeyFieldName = "LOGIN_NAMe";
                        xtlUserRights.DataSource = oDsUserRights.Tables[0].DefaultView;
                    }

                }
            }
            catch
            { }
        }

        /// <summary>
        /// On a tab change, offers to save pending edits, then reloads the list for the new tab:
        /// logins for index 1 (FormControls.Explorer) and groups for index 0 (FormControls.Tree). A
        /// load result other than 1 is thrown and swallowed, after the loader has shown its own
        /// message.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataSet oDsGroups = null;
            int iRetVal = -1;
            string sErr = string.Empty;

            try
            {
                if (bRowValueChanged)
                {
                    iRetVal = this.SaveChanges();

                }

                if (tabControl1.SelectedIndex == (int)FormControls.Explorer)
                {
                    DataSet oUsers = new DataSet();
                    iRetVal = this.FillAvailableUsers(ref oUsers, ref sErr);
                    if (iRetVal != 1) throw new Exception();
                }
                if (tabControl1.SelectedIndex == (int)FormControls.Tree)
                {
                    iRetVal = this.FillAvailableGroups(ref oDsGroups, ref sErr);
                    if (iRetVal != 1) throw new Exception();
                }
            }

            catch
            {
            }
        }
        /// <summary>
        /// Collects the data rows under a grid group row into childRows, descending into nested
        /// group rows recursively; a non-group handle adds nothing. Contains keeps each row object
        /// once, so reusing the same list adds no duplicates. With a DataView source the objects
        /// are DataRowViews, the type the save loops cast them to.
        /// </summary>
        private void getChildRows(GridView view, int groupRowHandle, ArrayList childRows)
        {
            if (!view.IsGroupRow(groupRowHandle)) return;
            int count = view.GetChildRowCount(groupRowHandle);
            for (int i = 0; i < count; i++)
            {
                int childHandle = view.GetChildRowHandle(groupRowHandle, i);
                if (view.IsGroupRow(childHandle)) getChildRows(view, childHandle, childRows);
                else
                {
                    object dataRow = view.GetRow(childHandle);
                    if (!childRows.Contains(dataRow))
                        childRows.Add(dataRow);
                }
            }
        }
        /// <summary>
        /// Toolbar save. It clears bRowValueChanged first, checks the same application right as
        /// cmdOk_Click, and then saves by tab: the group tab delegates to cmdOk_Click, which
        /// repeats the check, and the user tab runs its own copy of cmdOk_Click's user branch.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            int iRetVal = -1;
            int iAdd = 0;
            int iModify = 0;
            int iView = 0;
            string sErr = string.Empty;
            string[] oSQL1 = new string[1];
            string[] oSQLRet = new string[1];
            ArrayList sLstIn = new ArrayList();
            try
            {
                // Cleared before anything else so that SaveChanges, which calls this method, is
                // not prompted again; it is cleared even when the security check below refuses the
                // save.
                bRowValueChanged = false;
                bool bPrivilege = false;
                string sSecErr = string.Empty;
                CSecurity oSecurity = new CSecurity(ref oTools);
                bPrivilege = oSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.NUCLEUS_APPLICATION, (int)Shared.NucleusEnumerators.Application_Security_Rights.MODIFY_DOCUMENT_Conf, oTools.LoginName, CSecurity.SecurityAccess.READ_WRITE, ref sSecErr);
                if (!bPrivilege)
                {
                    System.Windows.Forms.MessageBox.Show(sSecErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                switch (tabControl1.SelectedIndex)
                {
                    case 0:
                        cmdOk_Click(null, null);

                        break;
                    case 1:
                        if (xtlUserRights.Selection.Count > 0)
                        {
                            GridView oGridView;
                            oGridView = (GridView)grdUserChar.FocusedView;

                            if (oGridView.IsGroupRow(oGridView.GetSelectedRows()[0]))
                            {

                                getChildRows(oGridView, oGridView.GetSelectedRows()[0], sLstIn);

                            }

                            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode oRow in xtlUserRights.Nodes)
                            {
                                iAdd = Convert.ToInt32(oRow["CAN_ADD"].ToString());
                                iModify = Convert.ToInt32(oRow["CAN_MODIFY"].ToString());
                                iView = Convert.ToInt32(oRow["CAN_VIEW"].ToString());
                                if (sLstIn.Count <= 0)
                                {
                                    // Same text shape as the group call with the login as an N'…'
                                    // string: for link 3, characteristic 12 and login x with all
                                    // rights it reads ADD_CHARACTER_SEC_USER 3,12, N'x',1,1,1.
                                    oSQL1[0] = "ADD_CHARACTER_SEC_USER " + iOCLinkId + "," + iCharId + ", N'" + oTools.CompileSQL(oRow["LOGIN_NAME"].ToString()) + "'," + iAdd + "," + iModify + "," + iView;

                                    if (oTools.ExecuteSQL(oTools.Native, oSQL1, ref oSQLRet, ref sErr) < 0)
                                    {
                                        System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        return;
                                    }
                                    iRetVal = 1;
                                }
                                else
                                {
                                    int j = 0;
                                    oSQL1 = new string[sLstIn.Count];
                                    oSQLRet = new string[sLstIn.Count];
                                    // One statement per characteristic under the focused class
                                    // heading, using each row's own ids.
                                    foreach (DataRowView oRowL in sLstIn)
                                    {
                                        int iRowLinkId = 0;
                                        int iRowCharId = 0;
                                        int.TryParse(oRowL["O_C_LINK_ID"].ToString(), out iRowLinkId);
                                        int.TryParse(oRowL["CHAR_ID"].ToString(), out iRowCharId);
                                        if (iRowLinkId > 0 && iRowCharId > 0)
                                        {
                                            oSQL1[j] = "ADD_CHARACTER_SEC_USER " + iRowLinkId + "," + iRowCharId + ", N'" + oTools.CompileSQL(oRow["LOGIN_NAME"].ToString()) + "'," + iAdd + "," + iModify + "," + iView;
                                            j += 1;
                                        }
                                    }
                                    // The statements for one login go in a single call; a negative
                                    // result shows the error and stops the save.
                                    if (oTools.ExecuteSQL(oTools.Native, oSQL1, ref oSQLRet, ref sErr) < 0)
                                    {
                                        System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                                        return;
                                    }
                                    iRetVal = 1;

                                }

                            }
                            // Any result but -1 shows the user-rights success message.
                            if (iRetVal != -1)
                            {

                                System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_4403"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                        break;

                }

            }
            catch
            { }
        }

        /// <summary>
        /// Adds the first selected login from xtlUsers to the focused characteristic's user rights
        /// with all rights off. The row is merged into oDsUserRights on the key link,
        /// characteristic and login, so a login already listed is matched rather than duplicated.
        /// It stays in memory until saved; bRowValueChanged is set and the remove button follows
        /// whether the list has rows.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                if (xtlUserExplorer.Nodes.Count > 0 || xtlUserObjectType.Nodes.Count > 0)
                {

                    DataSet oRowtre = new DataSet();
                    DataTable dataTableRows = new DataTable();
                    DataColumn[] column = new DataColumn[3];
                    DataColumn[] column2 = new DataColumn[3];
                    DataTable datatabless = new DataTable();
                    dataTableRows.Columns.Add(new DataColumn("O_C_LINK_ID", typeof(int)));
                    dataTableRows.Columns.Add(new DataColumn("CHAR_ID", typeof(int)));                    
                    dataTableRows.Columns.Add(new DataColumn("LOGIN_NAME", typeof(string)));
                    dataTableRows.Columns.Add(new DataColumn("CAN_ADD", typeof(int)));
                    dataTableRows.Columns.Add(new DataColumn("CAN_MODIFY", typeof(int)));
                    dataTableRows.Columns.Add(new DataColumn("CAN_VIEW", typeof(int)));


                    column[0] = dataTableRows.Columns["O_C_LINK_ID"];
                    column[1] = dataTableRows.Columns["CHAR_ID"];
                    column[2] = dataTableRows.Columns["LOGIN_NAME"];

                    column2[0] = oDsUserRights.Tables[0].Columns["O_C_LINK_ID"];
                    column2[1] = oDsUserRights.Tables[0].Columns["CHAR_ID"];
                    column2[2] = oDsUserRights.Tables[0].Columns["LOGIN_NAME"];

                    DataRow oDr = dataTableRows.NewRow();
                    oDr["LOGIN_NAME"] = xtlUsers.Selection[0]["LOGIN_NAME"].ToString();
                    oDr["CHAR_ID"] = iCharId;
                    oDr["CAN_ADD"] = 0;
                    oDr["CAN_MODIFY"] = 0;
                    oDr["CAN_VIEW"] = 0;
                    oDr["O_C_LINK_ID"] = iOCLinkId;

                    dataTableRows.Rows.Add(oDr);
                    xtlUserRights.DataSource = null;
                    dataTableRows.PrimaryKey = column;
                    dataTableRows.AcceptChanges();
                    oDsUserRights.Tables[0].PrimaryKey = column2;
                    oDsUserRights.AcceptChanges();

                    // With preserveChanges true, rights already edited on a matching row are kept
                    // instead of replaced by the zeros of the new row.
                    oDsUserRights.Tables[0].Merge(dataTableRows, true);
                    xtlUserRights.KeyFieldName = "LOGIN_NAMe";
                    xtlUserRights.DataSource = oDsUserRights.Tables[0].DefaultView;
                    if (oDsUserRights.Tables[0].Rows.Count > 0)
                        btnRemoveUSec.Enabled = true;
                    else
                        btnRemoveUSec.Enabled = false;
                    bRowValueChanged = true;

                }
            }

            catch
            {

            }
        }

        /// <summary>
        /// Toolbar close button.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Flat-list counterpart of the explorer focus handler: reads OBJECT_TYPE and ID from the
        /// focused row, which every list loader supplies under those names, and loads the
        /// characteristics for them. It does not offer to save pending edits first; exceptions are
        /// logged.
        /// </summary>
        private void xtlObjectType_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            int iRetVal = 0;
            string sErr = string.Empty;

            try
            {
                treeList1.Nodes.Clear();
                iObject = Convert.ToInt32(xtlObjectType.Selection[0]["OBJECT_TYPE"]);
                iRetVal = Convert.ToInt32(xtlObjectType.Selection[0]["ID"]);
                this.LoadCharDetails(iRetVal, iObject);
            }
            catch (Exception oEx)
            {
                sErr = oEx.Message;
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
        }

        /// <summary>
        /// Keeps a group's rights consistent when Add is toggled: if Add or Modify is now 1, View
        /// becomes 1, otherwise View becomes 0. Example: Add 0, Modify 0, View 1; ticking Add gives
        /// 1, 0, 1, and unticking it again gives 0, 0, 0. PostEditor runs first so the node holds
        /// the value just clicked before it is read.
        /// </summary>
        private void ricCanAddG_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                bRowValueChanged = true;
                treeList1.PostEditor();
                DevExpress.XtraTreeList.Nodes.TreeListNode oRow = treeList1.Selection[0];
                if (Convert.ToInt32(oRow["CAN_ADD"].ToString()) == 1 || Convert.ToInt32(oRow["CAN_MODIFY"].ToString()) == 1)
                {
                    oRow["CAN_VIEW"] = 1;
                }
                else
                {
                    oRow["CAN_VIEW"] = 0;
                }
                treeList1.PostEditor();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same rule as the Add handler, triggered by toggling Modify: either right set forces View
        /// to 1, neither forces it to 0.
        /// </summary>
        private void ricCanModifyG_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                bRowValueChanged = true;
                treeList1.PostEditor();
                DevExpress.XtraTreeList.Nodes.TreeListNode oRow = treeList1.Selection[0];
                if (Convert.ToInt32(oRow["CAN_ADD"].ToString()) == 1 || Convert.ToInt32(oRow["CAN_MODIFY"].ToString()) == 1)
                {
                    oRow["CAN_VIEW"] = 1;
                }
                else
                {
                    oRow["CAN_VIEW"] = 0;
                }
                treeList1.PostEditor();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reverse rule: unticking View clears Add and Modify, so 1, 1, 1 becomes 0, 0, 0; ticking
        /// View leaves the other two as they are.
        /// </summary>
        private void ricCanViewG_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                bRowValueChanged = true;
                treeList1.PostEditor();
                DevExpress.XtraTreeList.Nodes.TreeListNode oRow = treeList1.Selection[0];
                if (Convert.ToInt32(oRow["CAN_VIEW"].ToString()) == 0)
                {
                    oRow["CAN_ADD"] = 0;
                    oRow["CAN_MODIFY"] = 0;
                }
                treeList1.PostEditor();
            }
            catch
            {
            }
        }

        /// <summary>
        /// User-tab counterpart of ricCanAddG_CheckStateChanged on xtlUserRights: Add or Modify set
        /// forces View to 1, neither forces it to 0.
        /// </summary>
        private void ricCanAddU_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                bRowValueChanged = true;
                xtlUserRights.PostEditor();
                DevExpress.XtraTreeList.Nodes.TreeListNode oRow = xtlUserRights.Selection[0];
                if (Convert.ToInt32(oRow["CAN_ADD"].ToString()) == 1 || Convert.ToInt32(oRow["CAN_MODIFY"].ToString()) == 1)
                    oRow["CAN_VIEW"] = 1;
                else
                    oRow["CAN_VIEW"] = 0;
                xtlUserRights.PostEditor();
            }
            catch
            {
            }
        }

        /// <summary>
        /// User-tab counterpart of the group Modify handler, with the same rule on xtlUserRights.
        /// </summary>
        private void ricCanModifyU_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                bRowValueChanged = true;
                xtlUserRights.PostEditor();
                DevExpress.XtraTreeList.Nodes.TreeListNode oRow = xtlUserRights.Selection[0];
                if (Convert.ToInt32(oRow["CAN_ADD"].ToString()) == 1 || Convert.ToInt32(oRow["CAN_MODIFY"].ToString()) == 1)
                {
                    oRow["CAN_VIEW"] = 1;
                }
                else
                {
                    oRow["CAN_VIEW"] = 0;
                }
                xtlUserRights.PostEditor();
            }
            catch
            {
            }
        }

        /// <summary>
        /// User-tab counterpart of the group View handler: unticking View clears Add and Modify of
        /// the selected login.
        /// </summary>
        private void ricCanViewU_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                bRowValueChanged = true;
                xtlUserRights.PostEditor();
                DevExpress.XtraTreeList.Nodes.TreeListNode oRow = xtlUserRights.Selection[0];
                if (Convert.ToInt32(oRow["CAN_VIEW"].ToString()) == 0)
                {
                    oRow["CAN_ADD"] = 0;
                    oRow["CAN_MODIFY"] = 0;
                }
                xtlUserRights.PostEditor();
            }
            catch
            {
            }
        }


        /// <summary>
        /// User-tab flat-list handler: reads OBJECT_TYPE and ID from the focused row and loads the
        /// characteristics into grdUserChar; it clears treeList1 on the first tab first. Exceptions
        /// are logged.
        /// </summary>
        private void xtlUserObjectType_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            int iRetVal = 0;
            string sErr = string.Empty;

            try
            {
                treeList1.Nodes.Clear();
                iObject = Convert.ToInt32(xtlUserObjectType.Selection[0]["OBJECT_TYPE"]);

                iRetVal = Convert.ToInt32(xtlUserObjectType.Selection[0]["ID"]);

                this.LoadUserCharDetails(iRetVal, iObject);
            }
            catch (Exception oEx)
            {
                sErr = oEx.Message;
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
        }

        /// <summary>
        /// Deletes the first selected login's rights row for the current characteristic from
        /// CUSTOM_CHAR_SEC_USER, drops it from oDsUserRights and disables the button when none
        /// remain; bRowValueChanged is set only when the delete succeeded.
        /// </summary>
        private void btnRemoveUSec_Click(object sender, EventArgs e)
        {
            int iRetVal = -1;
            string rsErr = string.Empty;
            string[] SQLOut = new string[1];
            string[] SQLRet = new string[1];

            try
            {
                if (xtlUserRights.Selection.Count > 0)
                {
                    SQLOut[0] = "DELETE FROM CUSTOM_CHAR_SEC_USER WHERE O_C_LINK_ID = " + iOCLinkId + " and CHAR_ID =  " + iCharId + " and LOGIN_NAME =  N'" + xtlUserRights.Selection[0]["LOGIN_NAME"].ToString().Replace("'", "''") +"'";
                    iRetVal = oTools.ExecuteSQL(oTools.Native, SQLOut, ref SQLRet, ref rsErr);
                    if (iRetVal != -1)
                    {
                        // DataTable.Select string literals use the same doubled-quote escaping as
                        // SQL, so the login filter matches names that contain quotes.
                        DataRow[] drDelete = oDsUserRights.Tables[0].Select("O_C_LINK_ID = " + iOCLinkId + " and CHAR_ID =  " + iCharId + " and LOGIN_NAME = '" + xtlUserRights.Selection[0]["LOGIN_NAME"].ToString().Replace("'", "''") + "'");
                        if (drDelete.Length > 0)
                        {
                            oDsUserRights.Tables[0].Rows.Remove(drDelete[0]);
                            oDsUserRights.AcceptChanges();
                        }
                        if (oDsUserRights.Tables[0].Rows.Count == 0)
                            btnRemoveUSec.Enabled = false;
                        bRowValueChanged = true;
                    }
                }
            }
            catch
            { }
        }
        /// <summary>
        /// Resets both tabs. Setting each combo's SelectedIndex to -1 raises its
        /// SelectedIndexChanged handler with empty text, which matches no case and loads nothing;
        /// all panes are then unbound. The pending-edit flag and the shared ids keep their values.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            try
            {
                if (cboObjectType.Items.Count > 0)
                {
                    cboObjectType.SelectedIndex = -1;
                }
                xtlObjectType.DataSource = null;
                xtlExplorer.DataSource = null;
                xtlExplorer.Nodes.Clear();
                treeList1.DataSource = null;
                gridControl1.DataSource = null;

                if (cmbUserSec.Items.Count > 0)
                {
                    cmbUserSec.SelectedIndex = -1;
                }
                xtlUserObjectType.DataSource = null;
                xtlUserRights.DataSource = null;
                grdUserChar.DataSource = null;
                xtlUserExplorer.DataSource = null;

            }
            catch { }
        }

        /// <summary>
        /// Enables the add-group button only while a group is selected.
        /// </summary>
        private void xtlGroups_Click(object sender, EventArgs e)
        {
            try
            {
                if (xtlGroups.Selection.Count > 0)
                    btnRight.Enabled = true;
                else
                    btnRight.Enabled = false;
            }
            catch { }

        }

        /// <summary>
        /// Enables the remove-group button only while a rights row is selected.
        /// </summary>
        private void treeList1_Click(object sender, EventArgs e)
        {
            try
            {
                if (treeList1.Selection.Count > 0)
                    btnLeft.Enabled = true;
                else
                    btnLeft.Enabled = false;
            }
            catch { }
        }

        /// <summary>
        /// Enables the add-login button only while a login is selected.
        /// </summary>
        private void xtlUsers_Click(object sender, EventArgs e)
        {
            try
            {
                if (xtlUsers.Selection.Count > 0)
                    button1.Enabled = true;
                else
                    button1.Enabled = false;
            }
            catch { }
        }

        /// <summary>
        /// Enables the remove-login button only while a login rights row is selected.
        /// </summary>
        private void xtlUserRights_Click(object sender, EventArgs e)
        {
            try
            {
                if (xtlUserRights.Selection.Count > 0)
                    btnRemoveUSec.Enabled = true;
                else
                    btnRemoveUSec.Enabled = false;
            }
            catch { }
        }

        /// <summary>
        /// Moving focus between group rights rows goes through SaveChanges; because every checkbox
        /// handler sets bRowValueChanged, the prompt appears at the first focus change after an
        /// edit.
        /// </summary>
        private void treeList1_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            int iRetVal = -1;
            iRetVal = this.SaveChanges();
        }

        /// <summary>
        /// Pending-edit prompt shared by the focus and tab handlers: when bRowValueChanged is set
        /// it asks a yes/no question and runs btnSave_Click on Yes. The flag is cleared for either
        /// answer, so after No the edits remain only in memory until the next reload. Returns 1, or
        /// -1 after logging if the prompt or save throws.
        /// </summary>
        private int SaveChanges()
        {
            try
            {
                if (bRowValueChanged)
                {
                    if (MessageBox.Show(MsgManager.GetMessage("M_3556"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        btnSave_Click(null, null);
                    bRowValueChanged = false;
                }
                return 1;
            }
            catch (Exception oEx)
            {
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, "SaveChanges", "frmCustomCharSecurity", " CustomProperties");
                }
                catch { }
                return -1;

            }
        }

        /// <summary>
        /// Moving focus between login rights rows prompts through SaveChanges in the same way.
        /// </summary>
        private void xtlUserRights_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            int iRetVal = -1;
            iRetVal = this.SaveChanges();
        }

        private void ricCanModifyU_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs before the grid focus leaves a characteristic, so any save uses that
        /// characteristic's ids before gridView1_FocusedRowChanged replaces them; e.Allow is not
        /// changed, so the move is not blocked here.
        /// </summary>
        private void gridView1_BeforeLeaveRow(object sender, DevExpress.XtraGrid.Views.Base.RowAllowEventArgs e)
        {
            int iRetVal = -1;
            iRetVal = this.SaveChanges();
        }

        /// <summary>
        /// Opens help through the shared tools object.
        /// </summary>
        private void tsbHelp_Click(object sender, EventArgs e)
        {
            oTools.ShowHelp_Event();
        }


        /// <summary>
        /// Releases the designer components when disposing is true, then disposes the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            components = new System.ComponentModel.Container();
            DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCustomCharSecurity));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnSave = new System.Windows.Forms.ToolStripButton();
            this.btnClear = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbHelp = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.xtlGroups = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn3 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn4 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.btnRight = new System.Windows.Forms.Button();
            this.btnLeft = new System.Windows.Forms.Button();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn9 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.label1 = new System.Windows.Forms.Label();
            this.cboObjectType = new System.Windows.Forms.ComboBox();
            this.treeList1 = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn5 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn6 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn7 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.ricCanAddG = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.treeListColumn8 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.ricCanModifyG = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.treeListColumn9 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.ricCanViewG = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.xtlObjectType = new DevExpress.XtraTreeList.TreeList();
            this.tlcrow = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDesc = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcObjType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.xtlExplorer = new DevExpress.XtraTreeList.TreeList();
            this.tlcGenoKey = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcParentGenoyKey = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcLevelNumber = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcObject = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcLevelCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcLevelDescr = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn10 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcLevelDispString = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.btnRemoveUSec = new System.Windows.Forms.Button();
            this.xtlUsers = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn12 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.xtlUserExplorer = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn13 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn14 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn15 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn16 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn17 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn18 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn19 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcUserLevelDispString = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.button1 = new System.Windows.Forms.Button();
            this.grdUserChar = new DevExpress.XtraGrid.GridControl();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn7 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn8 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbUserSec = new System.Windows.Forms.ComboBox();
            this.xtlUserRights = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn20 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn21 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn22 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn24 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.ricCanAddU = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.treeListColumn25 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.ricCanModifyU = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.treeListColumn26 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.ricCanViewU = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.xtlUserObjectType = new DevExpress.XtraTreeList.TreeList();
            this.tlcRowStatus = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcIDU = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcObjDescU = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcObjTypeU = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdOk = new System.Windows.Forms.Button();
            this.imgImages32 = new System.Windows.Forms.ImageList(this.components);
            this.imgImages16 = new System.Windows.Forms.ImageList(this.components);
            gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.toolStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlGroups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricCanAddG)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricCanModifyG)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricCanViewG)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlObjectType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlExplorer)).BeginInit();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlUsers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlUserExplorer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdUserChar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlUserRights)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricCanAddU)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricCanModifyU)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricCanViewU)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlUserObjectType)).BeginInit();
            this.SuspendLayout();
            // 
            // gridColumn1
            // 
            resources.ApplyResources(gridColumn1, "gridColumn1");
            gridColumn1.FieldName = "CLASS_NAME";
            gridColumn1.Name = "gridColumn1";
            gridColumn1.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // toolStripButton1
            // 
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnClear
            // 
            resources.ApplyResources(this.btnClear, "btnClear");
            this.btnClear.Name = "btnClear";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSave,
            this.toolStripSeparator4,
            this.btnClear,
            this.toolStripSeparator1,
            this.toolStripButton1,
            this.tsbHelp});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // tsbHelp
            // 
            resources.ApplyResources(this.tsbHelp, "tsbHelp");
            this.tsbHelp.Name = "tsbHelp";
            this.tsbHelp.Click += new System.EventHandler(this.tsbHelp_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tabControl1);
            this.panel1.Controls.Add(this.cmdCancel);
            this.panel1.Controls.Add(this.cmdOk);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.xtlGroups);
            this.tabPage1.Controls.Add(this.btnRight);
            this.tabPage1.Controls.Add(this.btnLeft);
            this.tabPage1.Controls.Add(this.gridControl1);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.cboObjectType);
            this.tabPage1.Controls.Add(this.treeList1);
            this.tabPage1.Controls.Add(this.xtlObjectType);
            this.tabPage1.Controls.Add(this.xtlExplorer);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // xtlGroups
            // 
            this.xtlGroups.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn3,
            this.treeListColumn4});
            resources.ApplyResources(this.xtlGroups, "xtlGroups");
            this.xtlGroups.Name = "xtlGroups";
            this.xtlGroups.OptionsBehavior.Editable = false;
            this.xtlGroups.OptionsMenu.EnableColumnMenu = false;
            this.xtlGroups.OptionsMenu.EnableFooterMenu = false;
            this.xtlGroups.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlGroups.OptionsSelection.MultiSelect = true;
            this.xtlGroups.OptionsView.ShowRoot = false;
            this.xtlGroups.Click += new System.EventHandler(this.xtlGroups_Click);
            // 
            // treeListColumn3
            // 
            resources.ApplyResources(this.treeListColumn3, "treeListColumn3");
            this.treeListColumn3.FieldName = "GROUP_CODE";
            this.treeListColumn3.Name = "treeListColumn3";
            // 
            // treeListColumn4
            // 
            resources.ApplyResources(this.treeListColumn4, "treeListColumn4");
            this.treeListColumn4.FieldName = "GROUP_DESC";
            this.treeListColumn4.Name = "treeListColumn4";
            this.treeListColumn4.OptionsColumn.AllowEdit = false;
            this.treeListColumn4.OptionsColumn.AllowMove = false;
            // 
            // btnRight
            // 
            resources.ApplyResources(this.btnRight, "btnRight");
            this.btnRight.Name = "btnRight";
            this.btnRight.Click += new System.EventHandler(this.btnRight_Click);
            // 
            // btnLeft
            // 
            resources.ApplyResources(this.btnLeft, "btnLeft");
            this.btnLeft.Name = "btnLeft";
            this.btnLeft.Click += new System.EventHandler(this.btnLeft_Click);
            // 
            // gridControl1
            // 
            gridLevelNode1.RelationName = "Level1";
            this.gridControl1.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            resources.ApplyResources(this.gridControl1, "gridControl1");
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            gridColumn1,
            this.gridColumn2,
            this.gridColumn3,
            this.gridColumn4,
            this.gridColumn9});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.GroupCount = 1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridView1.OptionsFilter.AllowMRUFilterList = false;
            this.gridView1.OptionsMenu.EnableColumnMenu = false;
            this.gridView1.OptionsMenu.EnableFooterMenu = false;
            this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView1.OptionsNavigation.UseTabKey = false;
            this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(gridColumn1, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView1_FocusedRowChanged);
            this.gridView1.BeforeLeaveRow += new DevExpress.XtraGrid.Views.Base.RowAllowEventHandler(this.gridView1_BeforeLeaveRow);
            // 
            // gridColumn2
            // 
            resources.ApplyResources(this.gridColumn2, "gridColumn2");
            this.gridColumn2.FieldName = "CHAR_NAME";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.AllowIncrementalSearch = false;
            this.gridColumn2.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn3
            // 
            resources.ApplyResources(this.gridColumn3, "gridColumn3");
            this.gridColumn3.FieldName = "CLASS_ID";
            this.gridColumn3.Name = "gridColumn3";
            // 
            // gridColumn4
            // 
            resources.ApplyResources(this.gridColumn4, "gridColumn4");
            this.gridColumn4.FieldName = "CHAR_ID";
            this.gridColumn4.Name = "gridColumn4";
            // 
            // gridColumn9
            // 
            resources.ApplyResources(this.gridColumn9, "gridColumn9");
            this.gridColumn9.FieldName = "O_C_LINK_ID";
            this.gridColumn9.Name = "gridColumn9";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cboObjectType
            // 
            this.cboObjectType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboObjectType.FormattingEnabled = true;
            this.cboObjectType.Items.AddRange(new object[] {
            resources.GetString("cboObjectType.Items"),
            resources.GetString("cboObjectType.Items1"),
            resources.GetString("cboObjectType.Items2"),
            resources.GetString("cboObjectType.Items3"),
            resources.GetString("cboObjectType.Items4"),
            resources.GetString("cboObjectType.Items5"),
            resources.GetString("cboObjectType.Items6"),
            resources.GetString("cboObjectType.Items7")});
            resources.ApplyResources(this.cboObjectType, "cboObjectType");
            this.cboObjectType.Name = "cboObjectType";
            this.cboObjectType.SelectedIndexChanged += new System.EventHandler(this.cboObjectType_SelectedIndexChanged);
            // 
            // treeList1
            // 
            this.treeList1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1,
            this.treeListColumn2,
            this.treeListColumn5,
            this.treeListColumn6,
            this.treeListColumn7,
            this.treeListColumn8,
            this.treeListColumn9});
            this.treeList1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.ricCanAddG,
            this.ricCanModifyG,
            this.ricCanViewG});
            resources.ApplyResources(this.treeList1, "treeList1");
            this.treeList1.Name = "treeList1";
            this.treeList1.OptionsMenu.EnableColumnMenu = false;
            this.treeList1.OptionsMenu.EnableFooterMenu = false;
            this.treeList1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeList1.OptionsSelection.MultiSelect = true;
            this.treeList1.OptionsView.ShowRoot = false;
            this.treeList1.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeList1_FocusedNodeChanged);
            this.treeList1.Click += new System.EventHandler(this.treeList1_Click);
            // 
            // treeListColumn1
            // 
            resources.ApplyResources(this.treeListColumn1, "treeListColumn1");
            this.treeListColumn1.FieldName = "O_C_LINK_ID";
            this.treeListColumn1.Name = "treeListColumn1";
            this.treeListColumn1.OptionsColumn.AllowEdit = false;
            // 
            // treeListColumn2
            // 
            resources.ApplyResources(this.treeListColumn2, "treeListColumn2");
            this.treeListColumn2.FieldName = "CHAR_ID";
            this.treeListColumn2.Name = "treeListColumn2";
            this.treeListColumn2.OptionsColumn.AllowEdit = false;
            // 
            // treeListColumn5
            // 
            resources.ApplyResources(this.treeListColumn5, "treeListColumn5");
            this.treeListColumn5.FieldName = "GROUP_DESC";
            this.treeListColumn5.Name = "treeListColumn5";
            this.treeListColumn5.OptionsColumn.AllowEdit = false;
            this.treeListColumn5.OptionsColumn.AllowMove = false;
            this.treeListColumn5.OptionsColumn.AllowSort = false;
            this.treeListColumn5.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn6
            // 
            resources.ApplyResources(this.treeListColumn6, "treeListColumn6");
            this.treeListColumn6.FieldName = "USER_GROUP_ID";
            this.treeListColumn6.Name = "treeListColumn6";
            this.treeListColumn6.OptionsColumn.AllowEdit = false;
            // 
            // treeListColumn7
            // 
            this.treeListColumn7.ColumnEdit = this.ricCanAddG;
            resources.ApplyResources(this.treeListColumn7, "treeListColumn7");
            this.treeListColumn7.FieldName = "CAN_ADD";
            this.treeListColumn7.Name = "treeListColumn7";
            this.treeListColumn7.OptionsColumn.AllowMove = false;
            // 
            // ricCanAddG
            // 
            resources.ApplyResources(this.ricCanAddG, "ricCanAddG");
            this.ricCanAddG.Name = "ricCanAddG";
            this.ricCanAddG.ValueChecked = ((object)(1));
            this.ricCanAddG.ValueUnchecked = ((object)(0));
            this.ricCanAddG.CheckStateChanged += new System.EventHandler(this.ricCanAddG_CheckStateChanged);
            // 
            // treeListColumn8
            // 
            this.treeListColumn8.ColumnEdit = this.ricCanModifyG;
            resources.ApplyResources(this.treeListColumn8, "treeListColumn8");
            this.treeListColumn8.FieldName = "CAN_MODIFY";
            this.treeListColumn8.Name = "treeListColumn8";
            this.treeListColumn8.OptionsColumn.AllowMove = false;
            // 
            // ricCanModifyG
            // 
            resources.ApplyResources(this.ricCanModifyG, "ricCanModifyG");
            this.ricCanModifyG.Name = "ricCanModifyG";
            this.ricCanModifyG.ValueChecked = ((object)(1));
            this.ricCanModifyG.ValueUnchecked = ((object)(0));
            this.ricCanModifyG.CheckStateChanged += new System.EventHandler(this.ricCanModifyG_CheckStateChanged);
            // 
            // treeListColumn9
            // 
            this.treeListColumn9.ColumnEdit = this.ricCanViewG;
            resources.ApplyResources(this.treeListColumn9, "treeListColumn9");
            this.treeListColumn9.FieldName = "CAN_VIEW";
            this.treeListColumn9.Name = "treeListColumn9";
            this.treeListColumn9.OptionsColumn.AllowMove = false;
            this.treeListColumn9.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // ricCanViewG
            // 
            resources.ApplyResources(this.ricCanViewG, "ricCanViewG");
            this.ricCanViewG.Name = "ricCanViewG";
            this.ricCanViewG.ValueChecked = ((object)(1));
            this.ricCanViewG.ValueUnchecked = ((object)(0));
            this.ricCanViewG.CheckStateChanged += new System.EventHandler(this.ricCanViewG_CheckStateChanged);
            // 
            // xtlObjectType
            // 
            this.xtlObjectType.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcrow,
            this.tlcID,
            this.tlcDesc,
            this.tlcObjType});
            resources.ApplyResources(this.xtlObjectType, "xtlObjectType");
            this.xtlObjectType.Name = "xtlObjectType";
            this.xtlObjectType.OptionsBehavior.Editable = false;
            this.xtlObjectType.OptionsMenu.EnableColumnMenu = false;
            this.xtlObjectType.OptionsMenu.EnableFooterMenu = false;
            this.xtlObjectType.OptionsPrint.UsePrintStyles = true;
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
            // tlcObjType
            // 
            resources.ApplyResources(this.tlcObjType, "tlcObjType");
            this.tlcObjType.FieldName = "OBJECT_TYPE";
            this.tlcObjType.Name = "tlcObjType";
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
            this.tlcLevelDispString});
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
            // tlcLevelDispString
            // 
            resources.ApplyResources(this.tlcLevelDispString, "tlcLevelDispString");
            this.tlcLevelDispString.FieldName = "LVL_CODE_DISP_STRING";
            this.tlcLevelDispString.Name = "tlcLevelDispString";
            this.tlcLevelDispString.OptionsColumn.AllowEdit = false;
            this.tlcLevelDispString.OptionsColumn.AllowFocus = false;
            this.tlcLevelDispString.OptionsColumn.AllowMove = false;
            this.tlcLevelDispString.OptionsColumn.AllowSort = false;
            this.tlcLevelDispString.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.btnRemoveUSec);
            this.tabPage2.Controls.Add(this.xtlUsers);
            this.tabPage2.Controls.Add(this.xtlUserExplorer);
            this.tabPage2.Controls.Add(this.button1);
            this.tabPage2.Controls.Add(this.grdUserChar);
            this.tabPage2.Controls.Add(this.label2);
            this.tabPage2.Controls.Add(this.cmbUserSec);
            this.tabPage2.Controls.Add(this.xtlUserRights);
            this.tabPage2.Controls.Add(this.xtlUserObjectType);
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // btnRemoveUSec
            // 
            resources.ApplyResources(this.btnRemoveUSec, "btnRemoveUSec");
            this.btnRemoveUSec.Name = "btnRemoveUSec";
            this.btnRemoveUSec.Click += new System.EventHandler(this.btnRemoveUSec_Click);
            // 
            // xtlUsers
            // 
            this.xtlUsers.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn12});
            resources.ApplyResources(this.xtlUsers, "xtlUsers");
            this.xtlUsers.Name = "xtlUsers";
            this.xtlUsers.OptionsBehavior.Editable = false;
            this.xtlUsers.OptionsMenu.EnableColumnMenu = false;
            this.xtlUsers.OptionsMenu.EnableFooterMenu = false;
            this.xtlUsers.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlUsers.OptionsSelection.MultiSelect = true;
            this.xtlUsers.OptionsView.ShowRoot = false;
            this.xtlUsers.Click += new System.EventHandler(this.xtlUsers_Click);
            // 
            // treeListColumn12
            // 
            resources.ApplyResources(this.treeListColumn12, "treeListColumn12");
            this.treeListColumn12.FieldName = "LOGIN_NAME";
            this.treeListColumn12.Name = "treeListColumn12";
            this.treeListColumn12.OptionsColumn.AllowMove = false;
            // 
            // xtlUserExplorer
            // 
            this.xtlUserExplorer.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn13,
            this.treeListColumn14,
            this.treeListColumn15,
            this.treeListColumn16,
            this.treeListColumn17,
            this.treeListColumn18,
            this.treeListColumn19,
            this.tlcUserLevelDispString});
            resources.ApplyResources(this.xtlUserExplorer, "xtlUserExplorer");
            this.xtlUserExplorer.Name = "xtlUserExplorer";
            this.xtlUserExplorer.OptionsBehavior.Editable = false;
            this.xtlUserExplorer.OptionsView.ShowColumns = false;
            this.xtlUserExplorer.OptionsView.ShowHorzLines = false;
            this.xtlUserExplorer.OptionsView.ShowIndicator = false;
            this.xtlUserExplorer.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.xtlUserExplorer_FocusedNodeChanged);
            // 
            // treeListColumn13
            // 
            resources.ApplyResources(this.treeListColumn13, "treeListColumn13");
            this.treeListColumn13.FieldName = "GENO_KEY";
            this.treeListColumn13.Name = "treeListColumn13";
            // 
            // treeListColumn14
            // 
            resources.ApplyResources(this.treeListColumn14, "treeListColumn14");
            this.treeListColumn14.FieldName = "PARENT_GENO_KEY";
            this.treeListColumn14.Name = "treeListColumn14";
            // 
            // treeListColumn15
            // 
            resources.ApplyResources(this.treeListColumn15, "treeListColumn15");
            this.treeListColumn15.FieldName = "LEVEL_NUMBER";
            this.treeListColumn15.Name = "treeListColumn15";
            // 
            // treeListColumn16
            // 
            resources.ApplyResources(this.treeListColumn16, "treeListColumn16");
            this.treeListColumn16.FieldName = "OBJECT";
            this.treeListColumn16.Name = "treeListColumn16";
            // 
            // treeListColumn17
            // 
            resources.ApplyResources(this.treeListColumn17, "treeListColumn17");
            this.treeListColumn17.FieldName = "LEVEL_CODE";
            this.treeListColumn17.Name = "treeListColumn17";
            // 
            // treeListColumn18
            // 
            resources.ApplyResources(this.treeListColumn18, "treeListColumn18");
            this.treeListColumn18.FieldName = "LEVEL_DESCRIPTION";
            this.treeListColumn18.Name = "treeListColumn18";
            // 
            // treeListColumn19
            // 
            resources.ApplyResources(this.treeListColumn19, "treeListColumn19");
            this.treeListColumn19.FieldName = "IDOC_ID";
            this.treeListColumn19.Name = "treeListColumn19";
            // 
            // tlcUserLevelDispString
            // 
            resources.ApplyResources(this.tlcUserLevelDispString, "tlcUserLevelDispString");
            this.tlcUserLevelDispString.FieldName = "LVL_CODE_DISP_STRING";
            this.tlcUserLevelDispString.Name = "tlcUserLevelDispString";
            this.tlcUserLevelDispString.OptionsColumn.AllowEdit = false;
            this.tlcUserLevelDispString.OptionsColumn.AllowFocus = false;
            this.tlcUserLevelDispString.OptionsColumn.AllowMove = false;
            this.tlcUserLevelDispString.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcUserLevelDispString.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // grdUserChar
            // 
            resources.ApplyResources(this.grdUserChar, "grdUserChar");
            this.grdUserChar.MainView = this.gridView2;
            this.grdUserChar.Name = "grdUserChar";
            this.grdUserChar.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView2});
            // 
            // gridView2
            // 
            this.gridView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn5,
            this.gridColumn6,
            this.gridColumn7,
            this.gridColumn8});
            this.gridView2.GridControl = this.grdUserChar;
            this.gridView2.GroupCount = 1;
            this.gridView2.Name = "gridView2";
            this.gridView2.OptionsBehavior.Editable = false;
            this.gridView2.OptionsMenu.EnableColumnMenu = false;
            this.gridView2.OptionsMenu.EnableFooterMenu = false;
            this.gridView2.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView2.OptionsNavigation.UseTabKey = false;
            this.gridView2.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView2.OptionsView.ShowGroupPanel = false;
            this.gridView2.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumn5, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridView2.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView2_FocusedRowChanged);
            // 
            // gridColumn5
            // 
            resources.ApplyResources(this.gridColumn5, "gridColumn5");
            this.gridColumn5.FieldName = "CLASS_NAME";
            this.gridColumn5.Name = "gridColumn5";
            // 
            // gridColumn6
            // 
            resources.ApplyResources(this.gridColumn6, "gridColumn6");
            this.gridColumn6.FieldName = "CHAR_NAME";
            this.gridColumn6.Name = "gridColumn6";
            this.gridColumn6.OptionsColumn.AllowIncrementalSearch = false;
            this.gridColumn6.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumn6.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn7
            // 
            resources.ApplyResources(this.gridColumn7, "gridColumn7");
            this.gridColumn7.FieldName = "CLASS_ID";
            this.gridColumn7.Name = "gridColumn7";
            // 
            // gridColumn8
            // 
            resources.ApplyResources(this.gridColumn8, "gridColumn8");
            this.gridColumn8.FieldName = "CHAR_ID";
            this.gridColumn8.Name = "gridColumn8";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // cmbUserSec
            // 
            this.cmbUserSec.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUserSec.FormattingEnabled = true;
            this.cmbUserSec.Items.AddRange(new object[] {
            resources.GetString("cmbUserSec.Items"),
            resources.GetString("cmbUserSec.Items1"),
            resources.GetString("cmbUserSec.Items2"),
            resources.GetString("cmbUserSec.Items3"),
            resources.GetString("cmbUserSec.Items4"),
            resources.GetString("cmbUserSec.Items5"),
            resources.GetString("cmbUserSec.Items6"),
            resources.GetString("cmbUserSec.Items7")});
            resources.ApplyResources(this.cmbUserSec, "cmbUserSec");
            this.cmbUserSec.Name = "cmbUserSec";
            this.cmbUserSec.SelectedIndexChanged += new System.EventHandler(this.cmbUserSec_SelectedIndexChanged);
            // 
            // xtlUserRights
            // 
            this.xtlUserRights.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn20,
            this.treeListColumn21,
            this.treeListColumn22,
            this.treeListColumn24,
            this.treeListColumn25,
            this.treeListColumn26});
            this.xtlUserRights.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.ricCanAddU,
            this.ricCanModifyU,
            this.ricCanViewU});
            resources.ApplyResources(this.xtlUserRights, "xtlUserRights");
            this.xtlUserRights.Name = "xtlUserRights";
            this.xtlUserRights.OptionsMenu.EnableColumnMenu = false;
            this.xtlUserRights.OptionsMenu.EnableFooterMenu = false;
            this.xtlUserRights.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlUserRights.OptionsSelection.MultiSelect = true;
            this.xtlUserRights.OptionsView.ShowRoot = false;
            this.xtlUserRights.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.xtlUserRights_FocusedNodeChanged);
            this.xtlUserRights.Click += new System.EventHandler(this.xtlUserRights_Click);
            // 
            // treeListColumn20
            // 
            resources.ApplyResources(this.treeListColumn20, "treeListColumn20");
            this.treeListColumn20.FieldName = "CLASS_ID";
            this.treeListColumn20.Name = "treeListColumn20";
            this.treeListColumn20.OptionsColumn.AllowEdit = false;
            // 
            // treeListColumn21
            // 
            resources.ApplyResources(this.treeListColumn21, "treeListColumn21");
            this.treeListColumn21.FieldName = "CHAR_ID";
            this.treeListColumn21.Name = "treeListColumn21";
            this.treeListColumn21.OptionsColumn.AllowEdit = false;
            // 
            // treeListColumn22
            // 
            resources.ApplyResources(this.treeListColumn22, "treeListColumn22");
            this.treeListColumn22.FieldName = "LOGIN_NAME";
            this.treeListColumn22.Name = "treeListColumn22";
            this.treeListColumn22.OptionsColumn.AllowEdit = false;
            this.treeListColumn22.OptionsColumn.AllowMove = false;
            // 
            // treeListColumn24
            // 
            this.treeListColumn24.ColumnEdit = this.ricCanAddU;
            resources.ApplyResources(this.treeListColumn24, "treeListColumn24");
            this.treeListColumn24.FieldName = "CAN_ADD";
            this.treeListColumn24.Name = "treeListColumn24";
            this.treeListColumn24.OptionsColumn.AllowMove = false;
            // 
            // ricCanAddU
            // 
            resources.ApplyResources(this.ricCanAddU, "ricCanAddU");
            this.ricCanAddU.Name = "ricCanAddU";
            this.ricCanAddU.ValueChecked = ((object)(1));
            this.ricCanAddU.ValueUnchecked = ((object)(0));
            this.ricCanAddU.CheckStateChanged += new System.EventHandler(this.ricCanAddU_CheckStateChanged);
            // 
            // treeListColumn25
            // 
            this.treeListColumn25.ColumnEdit = this.ricCanModifyU;
            resources.ApplyResources(this.treeListColumn25, "treeListColumn25");
            this.treeListColumn25.FieldName = "CAN_MODIFY";
            this.treeListColumn25.Name = "treeListColumn25";
            this.treeListColumn25.OptionsColumn.AllowMove = false;
            // 
            // ricCanModifyU
            // 
            resources.ApplyResources(this.ricCanModifyU, "ricCanModifyU");
            this.ricCanModifyU.Name = "ricCanModifyU";
            this.ricCanModifyU.ValueChecked = ((object)(1));
            this.ricCanModifyU.ValueUnchecked = ((object)(0));
            this.ricCanModifyU.CheckedChanged += new System.EventHandler(this.ricCanModifyU_CheckedChanged);
            this.ricCanModifyU.CheckStateChanged += new System.EventHandler(this.ricCanModifyU_CheckStateChanged);
            // 
            // treeListColumn26
            // 
            this.treeListColumn26.ColumnEdit = this.ricCanViewU;
            resources.ApplyResources(this.treeListColumn26, "treeListColumn26");
            this.treeListColumn26.FieldName = "CAN_VIEW";
            this.treeListColumn26.Name = "treeListColumn26";
            this.treeListColumn26.OptionsColumn.AllowMove = false;
            this.treeListColumn26.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // ricCanViewU
            // 
            resources.ApplyResources(this.ricCanViewU, "ricCanViewU");
            this.ricCanViewU.Name = "ricCanViewU";
            this.ricCanViewU.ValueChecked = ((object)(1));
            this.ricCanViewU.ValueUnchecked = ((object)(0));
            this.ricCanViewU.CheckStateChanged += new System.EventHandler(this.ricCanViewU_CheckStateChanged);
            // 
            // xtlUserObjectType
            // 
            this.xtlUserObjectType.Appearance.FocusedRow.ForeColor = System.Drawing.Color.Transparent;
            this.xtlUserObjectType.Appearance.FocusedRow.Options.UseForeColor = true;
            this.xtlUserObjectType.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcRowStatus,
            this.tlcIDU,
            this.tlcObjDescU,
            this.tlcObjTypeU});
            resources.ApplyResources(this.xtlUserObjectType, "xtlUserObjectType");
            this.xtlUserObjectType.Name = "xtlUserObjectType";
            this.xtlUserObjectType.OptionsBehavior.Editable = false;
            this.xtlUserObjectType.OptionsMenu.EnableColumnMenu = false;
            this.xtlUserObjectType.OptionsMenu.EnableFooterMenu = false;
            this.xtlUserObjectType.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlUserObjectType.OptionsView.ShowIndicator = false;
            this.xtlUserObjectType.OptionsView.ShowRoot = false;
            this.xtlUserObjectType.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.xtlUserObjectType_FocusedNodeChanged);
            // 
            // tlcRowStatus
            // 
            resources.ApplyResources(this.tlcRowStatus, "tlcRowStatus");
            this.tlcRowStatus.FieldName = "ROW_STATUS";
            this.tlcRowStatus.Name = "tlcRowStatus";
            // 
            // tlcIDU
            // 
            resources.ApplyResources(this.tlcIDU, "tlcIDU");
            this.tlcIDU.FieldName = "ID";
            this.tlcIDU.Name = "tlcIDU";
            this.tlcIDU.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcIDU.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcObjDescU
            // 
            resources.ApplyResources(this.tlcObjDescU, "tlcObjDescU");
            this.tlcObjDescU.FieldName = "DESCR";
            this.tlcObjDescU.Name = "tlcObjDescU";
            this.tlcObjDescU.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcObjDescU.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcObjTypeU
            // 
            resources.ApplyResources(this.tlcObjTypeU, "tlcObjTypeU");
            this.tlcObjTypeU.FieldName = "OBJECT_TYPE";
            this.tlcObjTypeU.Name = "tlcObjTypeU";
            // 
            // cmdCancel
            // 
            resources.ApplyResources(this.cmdCancel, "cmdCancel");
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdOk
            // 
            resources.ApplyResources(this.cmdOk, "cmdOk");
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            // 
            // imgImages32
            // 
            this.imgImages32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgImages32.ImageStream")));
            this.imgImages32.TransparentColor = System.Drawing.Color.Transparent;
            this.imgImages32.Images.SetKeyName(0, "32Wrench.ico");
            this.imgImages32.Images.SetKeyName(1, "Documents.ico");
            this.imgImages32.Images.SetKeyName(2, "Task.ico");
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
            // imgImages16
            // 
            this.imgImages16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgImages16.ImageStream")));
            this.imgImages16.TransparentColor = System.Drawing.Color.Transparent;
            this.imgImages16.Images.SetKeyName(0, "32Wrench.ico");
            this.imgImages16.Images.SetKeyName(1, "Documents.ico");
            this.imgImages16.Images.SetKeyName(2, "Task.ico");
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
            // frmCustomCharSecurity
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "frmCustomCharSecurity";
            this.Load += new System.EventHandler(this.frmCustomCharSecurity_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlGroups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricCanAddG)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricCanModifyG)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricCanViewG)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlObjectType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlExplorer)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlUsers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlUserExplorer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdUserChar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlUserRights)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricCanAddU)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricCanModifyU)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricCanViewU)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlUserObjectType)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Large-icon list: the genealogy loaders append downloaded large icons to it, while the
        /// trees draw from imgImages16.
        /// </summary>
        public System.Windows.Forms.ImageList imgImages32;
        /// <summary>
        /// Closes the form through cmdCancel_Click.
        /// </summary>
        private System.Windows.Forms.Button cmdCancel;
        /// <summary>
        /// Runs cmdOk_Click, the save for the current tab.
        /// </summary>
        private System.Windows.Forms.Button cmdOk;
        /// <summary>
        /// Small-icon list used as the trees' SelectImageList; its designer positions are the fixed
        /// indexes the genealogy loaders assign, and downloaded small icons are appended after
        /// them.
        /// </summary>
        public System.Windows.Forms.ImageList imgImages16;
        /// <summary>
        /// Tab indexes compared with tabControl1.SelectedIndex: Tree is the group tab at 0 and
        /// Explorer the login tab at 1.
        /// </summary>
        private enum FormControls
        {
            Tree = 0,
            Explorer = 1
        }
    }
}
