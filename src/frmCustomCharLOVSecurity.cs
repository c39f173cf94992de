/*
 * Edits which user groups and which logins may add, modify and view each list-of-values entry of a
 * custom characteristic. On each tab an object-type combo fills either a genealogy tree or a flat
 * object list; focusing a node or object fills a characteristics grid, focusing a characteristic
 * fills a value list, and focusing a value loads its current rights into an editable checkbox
 * tree. The arrow buttons stage a group or login with all rights at 0 or delete one at once, and
 * Save sends one stored-procedure call per row of the rights tree. The staged rights live in the
 * shared datasets oDsRights and oDsUserRights between focus, add, remove and save, so a value must
 * be focused before its rights can be changed. All data access goes through the Tools object
 * handed to the constructor.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Shared;
using WSecurity;
using System.IO;
using Nucleus_GateWay;

namespace CustomProperties
{
	/// <summary>
	/// Summary description for frmCustomCharLOVSecurity.
	/// </summary>
	public partial class frmCustomCharLOVSecurity : System.Windows.Forms.Form
	{
        /// <summary>
        /// Helper kept from the caller. Every query (GetData), every statement (ExecuteSQL), every
        /// error log, and the login name and application path used here go through it. It is set in
        /// the constructor, before Load can run.
        /// </summary>
        private Shared.Tools oTools;

        /// <summary>
        /// Genealogy key given by the caller through GenId.
        /// </summary>
        int iGenId = 0;
        /// <summary>
        /// Object number of the last focused genealogy node on either tab, also settable through
        /// Obj; every node focus overwrites it.
        /// </summary>
        int iObject = 0;
        /// <summary>
        /// Characteristic and class of the last focused row in either characteristics grid. The
        /// focus handlers write both fields together, just before they query CUSTOM_LOV_MSTR for
        /// that pair.
        /// </summary>
        int iCharId = 0;
        int iclassId = 0;
        /// <summary>
        /// Value id last focused in grdUserLov on the user tab; btnSave_Click declares a local of
        /// the same name and reads the id afresh from the open tab.
        /// </summary>
        int iLovId = 0;
        
        /// <summary>
        /// Filled by ListAvailableCLass with three tables: distinct classes, class and
        /// characteristic pairs, and the classes linked to a genealogy key.
        /// </summary>
        DataSet oDsAvailableClass = null;
        /// <summary>
        /// Group rights for the value focused on the group tab. Focus on xtlListOFvalues loads it,
        /// btnRight_Click merges staged groups into it and btnLeft_Click removes groups from it. It
        /// backs xtlLOVSeelectedgrp, whose nodes btnSave_Click writes out.
        /// </summary>
        DataSet oDsRights = new DataSet();
        /// <summary>
        /// Same role on the user tab: login rights for the value focused in grdUserLov, extended by
        /// button1_Click, trimmed by button2_Click and bound to xtlUserRights.
        /// </summary>
        DataSet oDsUserRights = new DataSet();

        /// <summary>
        /// Mode set through IsEdit. Load treats 0 as the group list only and 1 as a tab chosen by
        /// SecurityType; any other value loads neither list.
        /// </summary>
        int iSEdit = 0;
        /// <summary>
        /// Compared in upper case with "USER GROUP" and "USER", and only when IsEdit is 1.
        /// </summary>
        string sSecurityType = string.Empty;

        private enum FormControls : int
        {
            Tree = 0,
            Explorer = 1,
        }

        #region Constructor

        /// <summary>
        /// Builds the controls and keeps the caller's Tools; no data is read until the Load event.
        /// The parameter is passed by reference but only read.
        /// </summary>
        public frmCustomCharLOVSecurity(ref Shared.Tools roTools)
		{
			//
			// Required for Windows Form Designer support
			//
            
			InitializeComponent();

            oTools = roTools;

        }

        #endregion 

        #region Private functions

        //**** Class ****//
        private void ListAvailableCLass(int iGenId)
        {
            // Fetches three result sets in one GetData call, marks the classes linked to the
            // genealogy key and binds the distinct classes to gridControl1. Any failure ends in
            // the empty catch, and the grid then keeps its previous data.
            int iRet = -1;
            string sErr = string.Empty;
            // Tables[0] holds the distinct CLASS_ID and CLASS_NAME pairs of classes that have
            // characteristics, and Tables[1] every class and characteristic pair. Tables[2] holds
            // the CLASS_ID values from that same join that are linked to iGenId in
            // CUSTOM_GENEALOGY_AND_CLASS. All three come from one join, so every CLASS_ID in
            // Tables[1] and Tables[2] also appears in Tables[0].
            string[] sSql = { "*,SELECT DISTINCT CLASS_ID, CLASS_NAME "+
                                " FROM  (	SELECT  CUSTOM_CHAR_MSTR.CHAR_NAME, CUSTOM_CLASS_MSTR.CLASS_ID, CUSTOM_CLASS_MSTR.CLASS_NAME," +
                                "	CUSTOM_CLASS_CHAR_MSTR.CHAR_ID " +
                                "				FROM  CUSTOM_CLASS_CHAR_MSTR "+
                                "				JOIN CUSTOM_CHAR_MSTR ON CUSTOM_CLASS_CHAR_MSTR.CHAR_ID = CUSTOM_CHAR_MSTR.CHAR_ID " +
                                "				INNER JOIN CUSTOM_CLASS_MSTR ON CUSTOM_CLASS_CHAR_MSTR.CLASS_ID = CUSTOM_CLASS_MSTR.CLASS_ID)" +                                
                                " A	",
                                "*,SELECT * FROM  (	SELECT  CUSTOM_CHAR_MSTR.CHAR_NAME, CUSTOM_CLASS_MSTR.CLASS_ID, CUSTOM_CLASS_MSTR.CLASS_NAME," +
                                " CUSTOM_CLASS_CHAR_MSTR.CHAR_ID " +
                                "				FROM  CUSTOM_CLASS_CHAR_MSTR "+
                                "				JOIN CUSTOM_CHAR_MSTR ON CUSTOM_CLASS_CHAR_MSTR.CHAR_ID = CUSTOM_CHAR_MSTR.CHAR_ID " +
                                "				INNER JOIN CUSTOM_CLASS_MSTR ON CUSTOM_CLASS_CHAR_MSTR.CLASS_ID = CUSTOM_CLASS_MSTR.CLASS_ID)" +                                
                                " A	",
                                "*,(SELECT DISTINCT CLASS_ID FROM  (	SELECT  CUSTOM_CHAR_MSTR.CHAR_NAME, CUSTOM_CLASS_MSTR.CLASS_ID, CUSTOM_CLASS_MSTR.CLASS_NAME," +
                                " CUSTOM_CLASS_CHAR_MSTR.CHAR_ID " +
                                "				FROM  CUSTOM_CLASS_CHAR_MSTR " +
                                "				JOIN CUSTOM_CHAR_MSTR ON CUSTOM_CLASS_CHAR_MSTR.CHAR_ID = CUSTOM_CHAR_MSTR.CHAR_ID " +
                                "				INNER JOIN CUSTOM_CLASS_MSTR ON CUSTOM_CLASS_CHAR_MSTR.CLASS_ID = CUSTOM_CLASS_MSTR.CLASS_ID)" +                                
                                " A	where A.CLASS_ID in (SELECT CLASS_ID FROM CUSTOM_GENEALOGY_AND_CLASS where GENO_KEY = " + iGenId +"))" 

            };
           
              try
            {
                // Only a return of 1 counts as success here. Any other code, a null dataset or a
                // dataset without tables throws into the empty catch.
                iRet = oTools.GetData(oTools.Native, sSql,ref oDsAvailableClass , ref sErr);
                if (iRet != 1) throw (new Exception());

                 if (oDsAvailableClass == null) throw (new Exception());
                if (oDsAvailableClass.Tables.Count == 0) throw (new Exception());

                // Both columns exist only in memory. IS_SELECTED is set to 0 on every row before
                // the links are applied, and ROW_STATUS starts as DBNull.
                oDsAvailableClass.Tables[0].Columns.Add(new DataColumn("IS_SELECTED", typeof(int)));
                oDsAvailableClass.Tables[0].Columns.Add(new DataColumn("ROW_STATUS", typeof(string)));

               
                foreach (DataRow item in oDsAvailableClass.Tables[0].Rows)
                {                    
                    item["IS_SELECTED"] = 0;
                }
                // Accepting here makes the zeroed IS_SELECTED the rows' original value, so the
                // marking below is the only pending change until the next AcceptChanges.
                oDsAvailableClass.AcceptChanges();
                // Each linked class is compared by CLASS_ID, as integers, with every available
                // class row. Within that pass a match gets IS_SELECTED 1 and ROW_STATUS "O", and
                // every other row gets 0 and an empty status. Example: a linked CLASS_ID 5 marks
                // the row whose CLASS_ID is 5.
                foreach (DataRow item in oDsAvailableClass.Tables[2].Rows)
                { 
                    foreach (DataRow item1 in oDsAvailableClass.Tables[0].Rows)
                    {


                        // Both sides go through ToString and ToInt32, so a DBNull CLASS_ID throws,
                        // and the method ends through the catch without binding.
                        if (Convert.ToInt32(item["CLASS_ID"].ToString()) == Convert.ToInt32(item1["CLASS_ID"].ToString()))
                        {
                            item1["IS_SELECTED"] = 1;                            
                            item1["ROW_STATUS"] = "O";
                        }
                        else
                        {
                            item1["IS_SELECTED"] = 0;
                            item1["ROW_STATUS"] = "";
                        }

                    }
                    
                }
                oDsAvailableClass.AcceptChanges();
                // The relation ties each class in Tables[0] to its characteristic rows in
                // Tables[1]. Adding it puts a unique constraint on the parent column, which holds
                // as long as each CLASS_ID carries one CLASS_NAME. It also puts a foreign key on
                // the child column, which holds because both tables come from the same join.
                DataColumn[] pc = new DataColumn[1];
                DataColumn[] cc = new DataColumn[1];
                pc[0] = oDsAvailableClass.Tables[0].Columns["CLASS_ID"];
                cc[0] = oDsAvailableClass.Tables[1].Columns["CLASS_ID"];
                oDsAvailableClass.AcceptChanges();

                oDsAvailableClass.AcceptChanges();
                DataRelation dr = new DataRelation("ClassChar", pc, cc);
            
                oDsAvailableClass.Relations.Add(dr);
                oDsAvailableClass.AcceptChanges();
               
                // Replaces whatever LoadCharDetails or LoadOrderCharDetails last bound to
                // gridControl1.
                gridControl1 .DataSource = oDsAvailableClass.Tables[0];

            }
            catch
            {
            }
            finally
            {
            }
     
        }
        //**** Characteristics ****//
        private void LoadCharDetails(int GenealogyID, object ObjectID, ref DataSet oDsChar)
        {
            // Runs the characteristics query for a genealogy node and an object and hands the
            // result back through oDsChar without binding it. Failures are swallowed, so the
            // caller must inspect the dataset itself.
            int iRet = -1;
            string sErr = string.Empty;
            string sSql = string.Empty;

            // A Missing argument becomes the SQL literal null. The object branch of the UNION then
            // compares OBJECT_ID = null, which matches no row under standard SQL null rules.
            if (ObjectID is System.Reflection.Missing)
            {
                ObjectID = "null";
            }

            // Example: GenealogyID 42 and ObjectID 17 give a filter ending in "where GENO_KEY = 42
            // UNION SELECT CLASS_ID FROM CUSTOM_OBJECT_AND_CLASS where OBJECT_ID = 17)". A
            // characteristic is returned when its class is linked to either the node or the
            // object.
            sSql = "*,SELECT * FROM  ( " +
                "SELECT  CUSTOM_CHAR_MSTR.CHAR_NAME, CUSTOM_CLASS_MSTR.CLASS_ID, CUSTOM_CLASS_MSTR.CLASS_NAME, CUSTOM_CLASS_CHAR_MSTR.CHAR_ID " +
                "FROM  CUSTOM_CLASS_CHAR_MSTR " +
                "JOIN CUSTOM_CHAR_MSTR ON CUSTOM_CLASS_CHAR_MSTR.CHAR_ID = CUSTOM_CHAR_MSTR.CHAR_ID" +
                " INNER JOIN CUSTOM_CLASS_MSTR ON CUSTOM_CLASS_CHAR_MSTR.CLASS_ID = CUSTOM_CLASS_MSTR.CLASS_ID " +
                ")" +
                " A	where A.CLASS_ID in (SELECT CLASS_ID FROM CUSTOM_GENEALOGY_AND_CLASS where GENO_KEY = " + GenealogyID +
                " UNION " +
                "SELECT CLASS_ID FROM CUSTOM_OBJECT_AND_CLASS where OBJECT_ID = " + ObjectID +")";

            string[] sSqlArr = new string[1];
            sSqlArr[0] = sSql;

              try
            {
                iRet = oTools.GetData(oTools.Native, sSqlArr, ref oDsChar, ref sErr);
                if (iRet != 1) throw (new Exception());

                if (oDsChar == null) throw (new Exception());
                if (oDsChar.Tables.Count == 0) throw (new Exception());

                // After the checks above iRet is 1, so this block runs whenever they pass; the two
                // added columns start as DBNull.
                if (iRet != -1)
                {
                    oDsChar.Tables[0].Columns.Add(new DataColumn("FIELD_TYPE_NAME", typeof(string)));
                    oDsChar.Tables[0].Columns.Add(new DataColumn("IS_SELECTED", typeof(int)));
                    oDsChar.AcceptChanges();
                    // Keying on CHAR_ID throws when two returned classes share a characteristic.
                    // The empty catch then leaves oDsChar filled but without a key.
                    oDsChar.Tables[0].PrimaryKey = new DataColumn[1] { oDsChar.Tables[0].Columns["CHAR_ID"] };
                    oDsChar.AcceptChanges();
                }

            }
            catch 
            {
               
            }
            finally
            {


            }
          
 
        }

        //**** Load User Groups ****//
        private int FillAvailableGroups(ref DataSet oDsAvailableGroups, ref string sErr)
        {
             // Loads every user group ordered by description, numbers the rows and binds them to
             // xtlGroups, the list btnRight_Click stages from. Returns 1 on success, otherwise the
             // code GetData gave or -1 after an exception, which is shown and logged.
             string[] sSql = new string[1];
             int iRet = -1;

            try
            {

             // Two columns only: GROUP_DESC for display and GROUP_CODE, which btnRight_Click
             // converts to an int USER_GROUP_ID.
             sSql[0] = "*,SELECT GROUP_DESC, GROUP_CODE " + 
                " FROM USER_GROUP_MSTR ORDER BY GROUP_DESC";

                //Get the group names  and group codes from the data base
             iRet = oTools.GetData(oTools.Native, sSql, ref oDsAvailableGroups, ref sErr);
            // GROUP_CODE becomes the key, so two groups with the same code throw into the catch,
            // which shows the message and leaves the tree unbound.
            oDsAvailableGroups.Tables[0].PrimaryKey = new DataColumn[1] { oDsAvailableGroups.Tables[0].Columns["GROUP_CODE"] };           
            // SLNO numbers the rows 1, 2, 3 and so on, in the order GROUP_DESC sorted them, and
            // serves as the tree's key field. Example: groups named A, B and C get 1, 2 and 3.
            oDsAvailableGroups.Tables[0].Columns.Add("SLNO", typeof(int));           
            oDsAvailableGroups.Tables[0].AcceptChanges();
            int iIndex = 1;
            foreach (DataRow dr in oDsAvailableGroups.Tables[0].Rows)
            {
                dr["SLNO"] = iIndex;
                iIndex++;
            }

            //Bind the group names to the grid
            if (iRet == 1)
            {
                // The tree is bound only when GetData returned 1, while the keying and numbering
                // above run whenever a table came back.
                xtlGroups.KeyFieldName = "SLNO";                
                xtlGroups.DataSource = oDsAvailableGroups.Tables[0].DefaultView;
                iRet = 1;

            }



            }
            #region catch
            catch (Exception exp)
            {
                // The message joins the exception text and GetData's error text through
                // GetMessage. The inner try keeps a logging failure from escaping the handler.
                System.Windows.Forms.MessageBox.Show(oTools.GetMessage(exp.Message + System.Environment.NewLine + sErr, 500048, true), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
            #endregion
            return iRet;
        }

        //**** Load User ****//
        private int FillAvailableUsers(ref DataSet oDsAvailableUsers, ref string sErr)
        {
            // Loads every LOGIN_NAME from USER_MSTR and binds them to xtlUsers, the list
            // button1_Click stages logins from. Errors are shown and logged the same way as for
            // groups.
            string[] sSql = new string[1];
            int iRet = -1;

            try
            {

                sSql[0] = "*,select LOGIN_NAME  from USER_MSTR";

                //Get the user names from the data base
                iRet = oTools.GetData(oTools.Native, sSql, ref oDsAvailableUsers, ref sErr);
                oDsAvailableUsers.Tables[0].PrimaryKey = new DataColumn[1] { oDsAvailableUsers.Tables[0].Columns["GROUP_CODE"] };
                oDsAvailableUsers.Tables[0].AcceptChanges();
                

                //Bind the user names to the grid
                if (iRet == 1)
                {
                    xtlUsers.KeyFieldName = "LOGIN_NAMe";
                    xtlUsers.DataSource = oDsAvailableUsers.Tables[0].DefaultView;
                    iRet = 1;

                }



            }
            #region catch
            catch (Exception exp)
            {
                System.Windows.Forms.MessageBox.Show(oTools.GetMessage(exp.Message + System.Environment.NewLine + sErr, 500048, true), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
            #endregion
            // Returns GetData's code, or -1 when an exception was caught before GetData returned.
            return iRet;
        }
        

       
        /// <summary>
        /// Builds the document genealogy tree on the group tab. It reads nodes, level icons and the
        /// login's shortcuts, downloads missing icons into a local cache, gives each node an image
        /// index and binds the nodes to xtlExplorer.
        /// </summary>
        private void FillDocumentGenealogy()
        {
            int iRet = -1;
            string sErr = "";
            string[] sSql = new string[3];


            DataSet oDsGenealogy = null;

            // The node query unions two sets of visible object 0 nodes. The first set is joined to
            // DOC_INFO, so it carries IDOC_ID and shows DOC_NO as LEVEL_CODE. The second set is
            // every such node with IDOC_ID null and its own LEVEL_CODE. Both sets take the icon
            // ids of the matching LEVEL_MASTER row, or null when there is none.
            try
            {
                //Query to get the details of genealogy and also the shorcuts for the login
                sSql[0] = "*,SELECT     GENEALOGY.GENO_KEY, GENEALOGY.PARENT_GENO_KEY, " +
                    "GENEALOGY.OBJECT, GENEALOGY.LEVEL_NUMBER,DOC_INFO.IDOC_ID,DOC_INFO.DOC_NO as LEVEL_CODE, " +
                    "GENEALOGY.LEVEL_DESCRIPTION,LEVEL_MASTER.LARGE_ICON_FILE_ID AS LARGE_ICON,LEVEL_MASTER.SMALL_ICON_FILE_ID AS SMALL_ICON " +
                    "FROM GENEALOGY " +
                    "INNER JOIN DOC_INFO ON GENEALOGY.GENO_KEY = DOC_INFO.GENO_KEY " +
                    "LEFT OUTER JOIN LEVEL_MASTER ON GENEALOGY.OBJECT = LEVEL_MASTER.OBJECT " +
                    "AND GENEALOGY.LEVEL_NUMBER = LEVEL_MASTER.LEVEL_NUMBER  " +
                    "WHERE     (GENEALOGY.IS_HIDDEN_IN_TREE = 0) AND (GENEALOGY.OBJECT = 0) " +
                    "UNION " +
                    "SELECT GENEALOGY.GENO_KEY,GENEALOGY.PARENT_GENO_KEY, GENEALOGY.OBJECT," +
                    "GENEALOGY.LEVEL_NUMBER,IDOC_ID = null, GENEALOGY.LEVEL_CODE, " +
                    "GENEALOGY.LEVEL_DESCRIPTION,LEVEL_MASTER.LARGE_ICON_FILE_ID AS LARGE_ICON, " +
                    "LEVEL_MASTER.SMALL_ICON_FILE_ID AS SMALL_ICON " +
                    "FROM GENEALOGY " +
                    "LEFT OUTER JOIN LEVEL_MASTER " +
                    " ON GENEALOGY.OBJECT = LEVEL_MASTER.OBJECT AND GENEALOGY.LEVEL_NUMBER = LEVEL_MASTER.LEVEL_NUMBER " +
                    "WHERE GENEALOGY.IS_HIDDEN_IN_TREE=0 And GENEALOGY.OBJECT = 0 ";

                // Level icons, from level 0 upward, where both icon ids are present, so each row
                // below goes through both download branches.
                sSql[1] = "*, SELECT OBJECT, LEVEL_NUMBER, LARGE_ICON_FILE_ID, SMALL_ICON_FILE_ID FROM LEVEL_MASTER " +
                        " WHERE LEVEL_NUMBER > -1 AND LARGE_ICON_FILE_ID IS NOT NULL AND SMALL_ICON_FILE_ID IS NOT NULL ";

                // Shortcuts of the current login. Quotes in the name are doubled and the name is
                // sent as a Unicode literal, so ab'c becomes N'ab''c'.
                sSql[2] = "*, SELECT OBJECT, OBJECT_ID, SHORTCUT_NAME, SHORTCUT_DESCR FROM SHORTCUTS " +
                        " WHERE LOGIN_NAME= N'" + oTools.LoginName.Replace("'", "''") + "'";

                // The code reads the results as Tables[0] for nodes and Tables[1] for level icons.
                iRet = oTools.GetData(oTools.Native, sSql,ref oDsGenealogy ,ref sErr);
                // A failure raises the error text into the outer catch, which shows it. An empty
                // node set returns quietly and leaves xtlExplorer bound to whatever it already
                // had.
                if (iRet != 1) throw new Exception(sErr);
                if (oDsGenealogy.Tables.Count == 0 || oDsGenealogy.Tables[0].Rows.Count == 0) return;

                //Add image index to genealogy reocrds and level master
                oDsGenealogy.Tables[0].Columns.Add("IMAGE_INDEX", typeof(int));
                // Tables[1] gets the column too: its icon rows store the image list position that
                // nodes copy further down.
                oDsGenealogy.Tables[1].Columns.Add("IMAGE_INDEX", typeof(int));
                oDsGenealogy.AcceptChanges();

                oTools.Msg("Downloading logo files...");
                FileManager.FileManager oFileMgr = new FileManager.FileManager(ref oTools);
                // Each icon file is cached under ApplicationPath\Cache, named by its file id, and
                // fetched through FileManager only when absent, so later loads reuse it. Example:
                // id 123 is stored as Cache\123.
                foreach (DataRow dr in oDsGenealogy.Tables[1].Rows)
                {
                    // A bad id, a failed copy or an unreadable image skips only that row, whose
                    // IMAGE_INDEX stays DBNull.
                    try
                    {

                        if (!dr["LARGE_ICON_FILE_ID"].ToString().Trim().Equals(string.Empty))
                        {
                            int iFileID = Convert.ToInt32(dr["LARGE_ICON_FILE_ID"].ToString());
                            // Only the large-icon branch creates the cache folder, and the
                            // small-icon branch relies on it. That holds because every row here
                            // has a large icon id and runs that branch first.
                            if (!System.IO.Directory.Exists(oTools.ApplicationPath + "\\Cache")) System.IO.Directory.CreateDirectory(oTools.ApplicationPath + "\\Cache");
                            string sLargeFile = oTools.ApplicationPath + "\\Cache\\" + dr["LARGE_ICON_FILE_ID"].ToString();
                            if (!System.IO.File.Exists(sLargeFile))
                            {
                                oFileMgr.Copy(iFileID, sLargeFile, ref sErr);
                            }
                            if (System.IO.File.Exists(sLargeFile))
                            {
                                //32 ICO file
                                imgImages32.Images.Add(System.Drawing.Image.FromFile(sLargeFile));
                                // This index first points into imgImages32. The small-icon step
                                // below overwrites it with a position in imgImages16, the list the
                                // tree draws from.
                                dr["IMAGE_INDEX"] = imgImages32.Images.Count - 1;
                            }

                        }


                        if (!dr["SMALL_ICON_FILE_ID"].ToString().Trim().Equals(string.Empty))
                        {
                            int iFileID = Convert.ToInt32(dr["SMALL_ICON_FILE_ID"].ToString());
                            string sSmallFile = oTools.ApplicationPath + "\\Cache\\" + dr["SMALL_ICON_FILE_ID"].ToString();
                            if (!System.IO.File.Exists(sSmallFile))
                            {
                                oFileMgr.Copy(iFileID, sSmallFile, ref sErr);
                            }

                            if (System.IO.File.Exists(sSmallFile))
                            {
                                //16  ICO file
                                imgImages16.Images.Add(System.Drawing.Image.FromFile(sSmallFile));
                                // Each call appends the icons again, so the stored positions are
                                // those of the copies added in this call. Example: with 20 images
                                // already in imgImages16, the first small icon added gets index
                                // 20.
                                dr["IMAGE_INDEX"] = imgImages16.Images.Count - 1;
                            }
                        }

                    }
                    catch { /*failed to load logo then continue*/  }

                }

                oTools.Msg("Setting image details...");
                // A node's image depends on LEVEL_NUMBER. Level -2 uses index 0 and level -1 uses
                // OBJECT + 1. Any other level copies the index of the level icon row with the same
                // large icon id, or uses 11 when the node has no large icon. Example: a level -1
                // node of OBJECT 0 gets index 1.
                foreach (DataRow dr in oDsGenealogy.Tables[0].Rows)
                {
                    int iLvlNo = Convert.ToInt32(dr["LEVEL_NUMBER"]);
                    int iObj = Convert.ToInt32(dr["OBJECT"]);

                    switch (iLvlNo)
                    {
                        case -2:    //Genealogy IMAGE                            
                            dr["IMAGE_INDEX"] = 0;
                            break;

                        case -1:    //Default Object IMAGE                            
                            dr["IMAGE_INDEX"] = iObj + 1;
                            break;

                        default:    //Image from Level Master                          
                            if (dr["LARGE_ICON"].ToString() != "")
                            {
                                // The filter is built from the id text, for example
                                // LARGE_ICON_FILE_ID=123. A missing icon row leaves the node's
                                // index DBNull.
                                DataRow[] icon_row = oDsGenealogy.Tables[1].Select("LARGE_ICON_FILE_ID=" + dr["LARGE_ICON"].ToString());
                                if (icon_row != null && icon_row.Length != 0)
                                    dr["IMAGE_INDEX"] = icon_row[0]["IMAGE_INDEX"];
                            }
                            else
                            {
                                dr["IMAGE_INDEX"] = 11;
                            }
                            break;
                    }

                    // Accepting each row keeps the added index from counting as a pending change.
                    dr.AcceptChanges();

                }


                //Setup Explorer View
                oTools.Msg("Loading explorer view...");
                try
                {
                    
                        // The tree nests rows by GENO_KEY and PARENT_GENO_KEY and draws each
                        // node's image from imgImages16 at its IMAGE_INDEX.
                        xtlExplorer.KeyFieldName= "GENO_KEY";
                        xtlExplorer.ParentFieldName  = "PARENT_GENO_KEY";
                        xtlExplorer.ImageIndexFieldName  = "IMAGE_INDEX";                                           
                        xtlExplorer.SelectImageList = imgImages16;
                        xtlExplorer.DataSource = oDsGenealogy.Tables[0].DefaultView;

                    
                }
                catch
                {
                }
                finally
                {
                   
                }



            }
            catch (Exception ex)
            {
                // Any failure outside the icon loop and the binding is shown with its plain
                // message and then logged.
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
        }
        /// <summary>
        /// Same load as FillDocumentGenealogy, with the same queries, icon cache and image rules,
        /// but the nodes are bound to xtlUserseclevels on the user tab.
        /// </summary>
        private void FillDocumentGenealogyForUseeSec()
        {
            int iRet = -1;
            string sErr = "";
            string[] sSql = new string[3];


            DataSet oDsGenealogy = null;

            try
            {
                //Query to get the details of genealogy and also the shorcuts for the login
                sSql[0] = "*,SELECT     GENEALOGY.GENO_KEY, GENEALOGY.PARENT_GENO_KEY, " +
                    "GENEALOGY.OBJECT, GENEALOGY.LEVEL_NUMBER,DOC_INFO.IDOC_ID,DOC_INFO.DOC_NO as LEVEL_CODE, " +
                    "GENEALOGY.LEVEL_DESCRIPTION,LEVEL_MASTER.LARGE_ICON_FILE_ID AS LARGE_ICON,LEVEL_MASTER.SMALL_ICON_FILE_ID AS SMALL_ICON " +
                    "FROM GENEALOGY " +
                    "INNER JOIN DOC_INFO ON GENEALOGY.GENO_KEY = DOC_INFO.GENO_KEY " +
                    "LEFT OUTER JOIN LEVEL_MASTER ON GENEALOGY.OBJECT = LEVEL_MASTER.OBJECT " +
                    "AND GENEALOGY.LEVEL_NUMBER = LEVEL_MASTER.LEVEL_NUMBER  " +
                    "WHERE     (GENEALOGY.IS_HIDDEN_IN_TREE = 0) AND (GENEALOGY.OBJECT = 0) " +
                    "UNION " +
                    "SELECT GENEALOGY.GENO_KEY,GENEALOGY.PARENT_GENO_KEY, GENEALOGY.OBJECT," +
                    "GENEALOGY.LEVEL_NUMBER,IDOC_ID = null, GENEALOGY.LEVEL_CODE, " +
                    "GENEALOGY.LEVEL_DESCRIPTION,LEVEL_MASTER.LARGE_ICON_FILE_ID AS LARGE_ICON, " +
                    "LEVEL_MASTER.SMALL_ICON_FILE_ID AS SMALL_ICON " +
                    "FROM GENEALOGY " +
                    "LEFT OUTER JOIN LEVEL_MASTER " +
                    " ON GENEALOGY.OBJECT = LEVEL_MASTER.OBJECT AND GENEALOGY.LEVEL_NUMBER = LEVEL_MASTER.LEVEL_NUMBER " +
                    "WHERE GENEALOGY.IS_HIDDEN_IN_TREE=0 And GENEALOGY.OBJECT = 0 ";

                sSql[1] = "*, SELECT OBJECT, LEVEL_NUMBER, LARGE_ICON_FILE_ID, SMALL_ICON_FILE_ID FROM LEVEL_MASTER " +
                        " WHERE LEVEL_NUMBER > -1 AND LARGE_ICON_FILE_ID IS NOT NULL AND SMALL_ICON_FILE_ID IS NOT NULL ";

                sSql[2] = "*, SELECT OBJECT, OBJECT_ID, SHORTCUT_NAME, SHORTCUT_DESCR FROM SHORTCUTS " +
                        " WHERE LOGIN_NAME= N'" + oTools.LoginName.Replace("'", "''") + "'";

                iRet = oTools.GetData(oTools.Native, sSql,ref oDsGenealogy ,ref sErr);
                if (iRet != 1) throw new Exception(sErr);
                // An empty node set returns without touching xtlUserseclevels.
                if (oDsGenealogy.Tables.Count == 0 || oDsGenealogy.Tables[0].Rows.Count == 0) return;

                //Add image index to genealogy reocrds and level master
                oDsGenealogy.Tables[0].Columns.Add("IMAGE_INDEX", typeof(int));
                oDsGenealogy.Tables[1].Columns.Add("IMAGE_INDEX", typeof(int));
                oDsGenealogy.AcceptChanges();

                oTools.Msg("Downloading logo files...");
                FileManager.FileManager oFileMgr = new FileManager.FileManager(ref oTools);
                // Same cache rule: one file per icon id under ApplicationPath\Cache, downloaded
                // only when absent.
                foreach (DataRow dr in oDsGenealogy.Tables[1].Rows)
                {
                    try
                    {

                        if (!dr["LARGE_ICON_FILE_ID"].ToString().Trim().Equals(string.Empty))
                        {
                            int iFileID = Convert.ToInt32(dr["LARGE_ICON_FILE_ID"].ToString());
                            if (!System.IO.Directory.Exists(oTools.ApplicationPath + "\\Cache")) System.IO.Directory.CreateDirectory(oTools.ApplicationPath + "\\Cache");
                            string sLargeFile = oTools.ApplicationPath + "\\Cache\\" + dr["LARGE_ICON_FILE_ID"].ToString();
                            if (!System.IO.File.Exists(sLargeFile))
                            {
                                oFileMgr.Copy(iFileID, sLargeFile, ref sErr);
                            }
                            if (System.IO.File.Exists(sLargeFile))
                            {
                                //32 ICO file
                                imgImages32.Images.Add(System.Drawing.Image.FromFile(sLargeFile));
                                dr["IMAGE_INDEX"] = imgImages32.Images.Count - 1;
                            }

                        }


                        if (!dr["SMALL_ICON_FILE_ID"].ToString().Trim().Equals(string.Empty))
                        {
                            int iFileID = Convert.ToInt32(dr["SMALL_ICON_FILE_ID"].ToString());
                            string sSmallFile = oTools.ApplicationPath + "\\Cache\\" + dr["SMALL_ICON_FILE_ID"].ToString();
                            if (!System.IO.File.Exists(sSmallFile))
                            {
                                oFileMgr.Copy(iFileID, sSmallFile, ref sErr);
                            }

                            if (System.IO.File.Exists(sSmallFile))
                            {
                                //16  ICO file
                                imgImages16.Images.Add(System.Drawing.Image.FromFile(sSmallFile));
                                dr["IMAGE_INDEX"] = imgImages16.Images.Count - 1;
                            }
                        }

                    }
                    catch { /*failed to load logo then continue*/  }

                }

                oTools.Msg("Setting image details...");
                // Same image rule: -2 gives 0, -1 gives OBJECT + 1, and other levels take the
                // matching level icon's index or 11.
                foreach (DataRow dr in oDsGenealogy.Tables[0].Rows)
                {
                    int iLvlNo = Convert.ToInt32(dr["LEVEL_NUMBER"]);
                    int iObj = Convert.ToInt32(dr["OBJECT"]);

                    switch (iLvlNo)
                    {
                        case -2:    //Genealogy IMAGE                            
                            dr["IMAGE_INDEX"] = 0;
                            break;

                        case -1:    //Default Object IMAGE                            
                            dr["IMAGE_INDEX"] = iObj + 1;
                            break;

                        default:    //Image from Level Master                          
                            if (dr["LARGE_ICON"].ToString() != "")
                            {
                                DataRow[] icon_row = oDsGenealogy.Tables[1].Select("LARGE_ICON_FILE_ID=" + dr["LARGE_ICON"].ToString());
                                if (icon_row != null && icon_row.Length != 0)
                                    dr["IMAGE_INDEX"] = icon_row[0]["IMAGE_INDEX"];
                            }
                            else
                            {
                                dr["IMAGE_INDEX"] = 11;
                            }
                            break;
                    }

                    dr.AcceptChanges();

                }


                //Setup Explorer View
                oTools.Msg("Loading explorer view...");
                try
                {

                    // Binding to the user-tab tree lets its focus handler load characteristics
                    // into grdusersecchar.
                    xtlUserseclevels.KeyFieldName = "GENO_KEY";
                    xtlUserseclevels.ParentFieldName = "PARENT_GENO_KEY";
                    xtlUserseclevels.ImageIndexFieldName = "IMAGE_INDEX";
                    xtlUserseclevels.SelectImageList = imgImages16;
                    xtlUserseclevels.DataSource = oDsGenealogy.Tables[0].DefaultView;


                }
                catch
                {
                }
                finally
                {

                }



            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
        }
        /// <summary>
        /// Task variant for xtlExplorer. The node query reads visible object 1 nodes without the
        /// document join, so the rows carry no IDOC_ID column; icons and image indexes follow the
        /// document rules.
        /// </summary>
        private void FillTaskGenealogy()
        {
            int iRet = -1;
            string sErr = "";
            string[] sSql = new string[3];
           


            DataSet oDsGenealogy = null;

            try
            {
                //Query to get the details of genealogy and also the shorcuts for the login
                sSql[0] = "*, SELECT GENEALOGY.GENO_KEY, GENEALOGY.PARENT_GENO_KEY, GENEALOGY.OBJECT, GENEALOGY.LEVEL_NUMBER, " +
                        " GENEALOGY.LEVEL_CODE, GENEALOGY.LEVEL_DESCRIPTION, LEVEL_MASTER.LARGE_ICON_FILE_ID AS LARGE_ICON, " +
                        " LEVEL_MASTER.SMALL_ICON_FILE_ID AS SMALL_ICON FROM GENEALOGY LEFT OUTER JOIN LEVEL_MASTER " +
                        " ON GENEALOGY.OBJECT = LEVEL_MASTER.OBJECT AND GENEALOGY.LEVEL_NUMBER = LEVEL_MASTER.LEVEL_NUMBER " +
                        " WHERE GENEALOGY.IS_HIDDEN_IN_TREE=0 And GENEALOGY.OBJECT = 1 ";

                sSql[1] = "*, SELECT OBJECT, LEVEL_NUMBER, LARGE_ICON_FILE_ID, SMALL_ICON_FILE_ID FROM LEVEL_MASTER " +
                        " WHERE LEVEL_NUMBER > -1 AND LARGE_ICON_FILE_ID IS NOT NULL AND SMALL_ICON_FILE_ID IS NOT NULL ";

                sSql[2] = "*, SELECT OBJECT, OBJECT_ID, SHORTCUT_NAME, SHORTCUT_DESCR FROM SHORTCUTS " +
                        " WHERE LOGIN_NAME= N'" + oTools.LoginName.Replace("'", "''") + "'";

                iRet = oTools.GetData(oTools.Native, sSql, ref oDsGenealogy, ref sErr);
                if (iRet != 1) throw new Exception(sErr);
                // An empty result leaves xtlExplorer as it was.
                if (oDsGenealogy.Tables.Count == 0 || oDsGenealogy.Tables[0].Rows.Count == 0) return;

                //Add image index to genealogy reocrds and level master
                oDsGenealogy.Tables[0].Columns.Add("IMAGE_INDEX", typeof(int));
                oDsGenealogy.Tables[1].Columns.Add("IMAGE_INDEX", typeof(int));
                oDsGenealogy.AcceptChanges();

                oTools.Msg("Downloading logo files...");
                FileManager.FileManager oFileMgr = new FileManager.FileManager(ref oTools);
                foreach (DataRow dr in oDsGenealogy.Tables[1].Rows)
                {
                    try
                    {

                        if (!dr["LARGE_ICON_FILE_ID"].ToString().Trim().Equals(string.Empty))
                        {
                            int iFileID = Convert.ToInt32(dr["LARGE_ICON_FILE_ID"].ToString());
                            if (!System.IO.Directory.Exists(oTools.ApplicationPath + "\\Cache")) System.IO.Directory.CreateDirectory(oTools.ApplicationPath + "\\Cache");
                            string sLargeFile = oTools.ApplicationPath + "\\Cache\\" + dr["LARGE_ICON_FILE_ID"].ToString();
                            if (!System.IO.File.Exists(sLargeFile))
                            {
                                oFileMgr.Copy(iFileID, sLargeFile, ref sErr);
                            }
                            if (System.IO.File.Exists(sLargeFile))
                            {
                                //32 ICO file
                                imgImages32.Images.Add(System.Drawing.Image.FromFile(sLargeFile));
                                dr["IMAGE_INDEX"] = imgImages32.Images.Count - 1;
                            }

                        }


                        if (!dr["SMALL_ICON_FILE_ID"].ToString().Trim().Equals(string.Empty))
                        {
                            int iFileID = Convert.ToInt32(dr["SMALL_ICON_FILE_ID"].ToString());
                            string sSmallFile = oTools.ApplicationPath + "\\Cache\\" + dr["SMALL_ICON_FILE_ID"].ToString();
                            if (!System.IO.File.Exists(sSmallFile))
                            {
                                oFileMgr.Copy(iFileID, sSmallFile, ref sErr);
                            }

                            if (System.IO.File.Exists(sSmallFile))
                            {
                                //16  ICO file
                                imgImages16.Images.Add(System.Drawing.Image.FromFile(sSmallFile));
                                dr["IMAGE_INDEX"] = imgImages16.Images.Count - 1;
                            }
                        }

                    }
                    catch { /*failed to load logo then continue*/  }

                }

                oTools.Msg("Setting image details...");
                // Example: a level -1 task node of OBJECT 1 gets index 2.
                foreach (DataRow dr in oDsGenealogy.Tables[0].Rows)
                {
                    int iLvlNo = Convert.ToInt32(dr["LEVEL_NUMBER"]);
                    int iObj = Convert.ToInt32(dr["OBJECT"]);

                    switch (iLvlNo)
                    {
                        case -2:    //Genealogy IMAGE                            
                            dr["IMAGE_INDEX"] = 0;
                            break;

                        case -1:    //Default Object IMAGE                            
                            dr["IMAGE_INDEX"] = iObj + 1;
                            break;

                        default:    //Image from Level Master                          
                            if (dr["LARGE_ICON"].ToString() != "")
                            {
                                DataRow[] icon_row = oDsGenealogy.Tables[1].Select("LARGE_ICON_FILE_ID=" + dr["LARGE_ICON"].ToString());
                                if (icon_row != null && icon_row.Length != 0)
                                    dr["IMAGE_INDEX"] = icon_row[0]["IMAGE_INDEX"];
                            }
                            else
                            {
                                dr["IMAGE_INDEX"] = 11;
                            }
                            break;
                    }

                    dr.AcceptChanges();

                }


                //Setup Explorer View
                
                try
                {

                    // Rebinding xtlExplorer replaces any document tree shown there before.
                    xtlExplorer.KeyFieldName = "GENO_KEY";                    
                    xtlExplorer.ParentFieldName = "PARENT_GENO_KEY";
                    xtlExplorer.ImageIndexFieldName = "IMAGE_INDEX";
                    xtlExplorer.SelectImageList  = imgImages16;
                    xtlExplorer.DataSource  = oDsGenealogy.Tables[0].DefaultView;
                }
                catch
                {
                }
                finally
                {

                }



            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
        }


        
        /// <summary>
        /// Loads the characteristics of the classes linked to a genealogy node or to a document and
        /// binds them to gridControl1 on the group tab. xtlExplorer_FocusedNodeChanged calls it
        /// with the node's key and IDOC_ID.
        /// </summary>
        private void LoadCharDetails(int GenealogyID, object ObjectID)
        {
            int iRet = -1;
            string sErr = string.Empty;
            DataSet oDsChar = null;
            string sQuery = string.Empty;

            if (ObjectID is System.Reflection.Missing)
            {
                ObjectID = "null";
            }

            // A null document id, which the focus handler passes for nodes without a document,
            // also becomes the literal null.
            if (ObjectID == null)
            {
                ObjectID = "null";
            }
            // Example: GenealogyID 8 and no document give a filter ending in "OBJECT_ID = null)",
            // which leaves only the classes linked to node 8.
            sQuery = "*,SELECT * FROM  ( " +
                "SELECT  CUSTOM_CHAR_MSTR.CHAR_NAME, CUSTOM_CLASS_MSTR.CLASS_ID, CUSTOM_CLASS_MSTR.CLASS_NAME, CUSTOM_CLASS_CHAR_MSTR.CHAR_ID " +
                "FROM  CUSTOM_CLASS_CHAR_MSTR " +
                "JOIN CUSTOM_CHAR_MSTR ON CUSTOM_CLASS_CHAR_MSTR.CHAR_ID = CUSTOM_CHAR_MSTR.CHAR_ID" +
                " INNER JOIN CUSTOM_CLASS_MSTR ON CUSTOM_CLASS_CHAR_MSTR.CLASS_ID = CUSTOM_CLASS_MSTR.CLASS_ID " +
                ")" +
                " A	where A.CLASS_ID in (SELECT CLASS_ID FROM CUSTOM_GENEALOGY_AND_CLASS where GENO_KEY = " + GenealogyID +
                " UNION " +
                "SELECT CLASS_ID FROM CUSTOM_OBJECT_AND_CLASS where OBJECT_ID = " + ObjectID + ")";

            string[] sSql = new string[1];
            sSql[0] = sQuery;

            try
            {
                // Only -1 counts as failure here, unlike the ref overload, which requires 1.
                iRet = oTools.GetData(oTools.Native, (string[])sSql, ref oDsChar, ref sErr);

                if (iRet != -1)
                {
                    // FIELD_TYPE_NAME and IS_SELECTED are added empty.
                    oDsChar.Tables[0].Columns.Add(new DataColumn("FIELD_TYPE_NAME", typeof(string)));
                    oDsChar.Tables[0].Columns.Add(new DataColumn("IS_SELECTED", typeof(int)));
                    oDsChar.AcceptChanges();
                    // A characteristic shared by two returned classes gives duplicate CHAR_ID
                    // values. This assignment then throws, and the catch shows the error.
                    oDsChar.Tables[0].PrimaryKey = new DataColumn[1] { oDsChar.Tables[0].Columns["CHAR_ID"] };
                    oDsChar.AcceptChanges();
                    // The grid is rebound only after the key succeeds, so on a duplicate CHAR_ID
                    // it keeps its previous rows.
                    gridControl1.DataSource = oDsChar.Tables[0].DefaultView;                
                }

            }
            catch (Exception ex)
            {
                // Errors are shown as information, then logged; logging failures are ignored.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
            finally
            {

            }
        }

        //**** Characteristics ****//
        private void LoadCharDetails(int GenealogyID, object ObjectID, DevExpress.XtraGrid.GridControl oList)
        {
            // Same query, null handling and CHAR_ID key as the two-argument overload, bound to the
            // grid passed in; the user tab passes grdusersecchar.
            int iRet = -1;
            string sErr = string.Empty;
            DataSet oDsChar = null;
            string sQuery = string.Empty;

            if (ObjectID is System.Reflection.Missing)
            {
                ObjectID = "null";
            }

            // Null and Missing both become the literal null, so the UNION then adds no classes by
            // object.
            if (ObjectID == null)
            {
                ObjectID = "null";
            }
            sQuery = "*,SELECT * FROM  ( " +
                "SELECT  CUSTOM_CHAR_MSTR.CHAR_NAME, CUSTOM_CLASS_MSTR.CLASS_ID, CUSTOM_CLASS_MSTR.CLASS_NAME, CUSTOM_CLASS_CHAR_MSTR.CHAR_ID " +
                "FROM  CUSTOM_CLASS_CHAR_MSTR " +
                "JOIN CUSTOM_CHAR_MSTR ON CUSTOM_CLASS_CHAR_MSTR.CHAR_ID = CUSTOM_CHAR_MSTR.CHAR_ID" +
                " INNER JOIN CUSTOM_CLASS_MSTR ON CUSTOM_CLASS_CHAR_MSTR.CLASS_ID = CUSTOM_CLASS_MSTR.CLASS_ID " +
                ")" +
                " A	where A.CLASS_ID in (SELECT CLASS_ID FROM CUSTOM_GENEALOGY_AND_CLASS where GENO_KEY = " + GenealogyID +
                " UNION " +
                "SELECT CLASS_ID FROM CUSTOM_OBJECT_AND_CLASS where OBJECT_ID = " + ObjectID + ")";

            string[] sSql = new string[1];
            sSql[0] = sQuery;

            try
            {
                iRet = oTools.GetData(oTools.Native, (string[])sSql, ref oDsChar, ref sErr);

                if (iRet != -1)
                {
                    oDsChar.Tables[0].Columns.Add(new DataColumn("FIELD_TYPE_NAME", typeof(string)));
                    oDsChar.Tables[0].Columns.Add(new DataColumn("IS_SELECTED", typeof(int)));
                    oDsChar.AcceptChanges();
                    // A duplicate CHAR_ID throws here, before oList is rebound; the catch shows it.
                    oDsChar.Tables[0].PrimaryKey = new DataColumn[1] { oDsChar.Tables[0].Columns["CHAR_ID"] };
                    oDsChar.AcceptChanges();
                    oList.DataSource = oDsChar.Tables[0].DefaultView;

                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
            finally
            {

            }
        }
        //**** Order ****//
        private void LoadOrderCharDetails()
        {


            #region iRet = -1;

            // Lists class and characteristic pairs for the Project object type and binds them to
            // gridControl1. Failures are only logged, and the grid then keeps its rows.
            int iRet = -1;
            string[] sSql = new string[1];
            DataSet oDsChar = new DataSet();
            string sErr = "";

            // The CROSS JOIN with the OBJ_TYPE_CLASS rows flagged ISORDER = 1 repeats every class
            // and characteristic pair once per such row. With two flagged rows each pair is listed
            // twice, and with none the list is empty.
            try
            {
                #region sSql[0]

                sSql[0] = "*, SELECT CUSTOM_CLASS_CHAR_MSTR.CLASS_ID , CUSTOM_CLASS_CHAR_MSTR.CHAR_ID , " +
                    "CUSTOM_CHAR_MSTR.CHAR_NAME , CUSTOM_CLASS_MSTR.CLASS_NAME , OBJ_TYPE_CLASS.ISORDER  " +
                    "FROM CUSTOM_CLASS_CHAR_MSTR INNER JOIN  " +
                    "CUSTOM_CHAR_MSTR ON CUSTOM_CLASS_CHAR_MSTR.CHAR_ID = CUSTOM_CHAR_MSTR.CHAR_ID " +
                    "INNER JOIN  " +
                    "CUSTOM_CLASS_MSTR ON CUSTOM_CLASS_CHAR_MSTR.CLASS_ID = CUSTOM_CLASS_MSTR.CLASS_ID  " +
                    "CROSS JOIN OBJ_TYPE_CLASS " +
                    "WHERE (OBJ_TYPE_CLASS.ISORDER = 1)";
                #endregion

                iRet = oTools.GetData(oTools.Native, (string[])sSql, ref oDsChar, ref sErr);

                // No key is set on CHAR_ID here, so repeated pairs do not throw as they do in
                // LoadCharDetails.
                if (iRet != -1)
                {
                    oDsChar.Tables[0].Columns.Add(new DataColumn("FIELD_TYPE_NAME", typeof(string)));
                    oDsChar.Tables[0].Columns.Add(new DataColumn("IS_SELECTED", typeof(int)));
                    oDsChar.AcceptChanges();
                    oDsChar.AcceptChanges();
                    gridControl1.DataSource = oDsChar.Tables[0].DefaultView  ;
                }

            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
            finally
            {

            }

            #endregion
        }

        /// <summary>
        /// Lists pairs for a project line item id. The query is built only for iType 11, the value
        /// xtlLovUserObjects_FocusedNodeChanged passes for PROJECT LINE ITEM.
        /// </summary>
        private void LoadOrderCharDetails(int iType, int iObjectId)
        {

            #region iRet = -1;

            int iRet = -1;
            string[] sSql = new string[1];
            DataSet oDsChar = new DataSet();
            string sErr = "";

            try
            {

                if (iType == 11)
                {

                  // The int id is concatenated as plain digits: id 4 gives ORDTYP_ID = 4. The
                  // CROSS JOIN filtered on that id repeats every class and characteristic pair
                  // once per matching OBJ_TYPE_CLASS row.
                  sSql[0] = " *, SELECT CUSTOM_CLASS_CHAR_MSTR.CLASS_ID, CUSTOM_CLASS_CHAR_MSTR.CHAR_ID, OBJ_TYPE_CLASS.ORDTYP_ID, " +
                            " CUSTOM_CHAR_MSTR.CHAR_NAME, CUSTOM_CLASS_MSTR.CLASS_NAME  FROM CUSTOM_CLASS_CHAR_MSTR INNER JOIN  " +
                            " CUSTOM_CHAR_MSTR ON CUSTOM_CLASS_CHAR_MSTR.CHAR_ID = CUSTOM_CHAR_MSTR.CHAR_ID INNER JOIN  " +
                            " CUSTOM_CLASS_MSTR ON CUSTOM_CLASS_CHAR_MSTR.CLASS_ID = CUSTOM_CLASS_MSTR.CLASS_ID CROSS JOIN " +
                            " OBJ_TYPE_CLASS WHERE (OBJ_TYPE_CLASS.ORDTYP_ID = " + iObjectId + ")";

                }
            
                iRet = oTools.GetData(oTools.Native, (string[])sSql, ref oDsChar, ref sErr);

                // Bound without a key; the rows replace what gridControl1 showed before.
                if (iRet != -1)
                {
                    oDsChar.Tables[0].Columns.Add(new DataColumn("FIELD_TYPE_NAME", typeof(string)));
                    oDsChar.Tables[0].Columns.Add(new DataColumn("IS_SELECTED", typeof(int)));
                    oDsChar.AcceptChanges();
                    oDsChar.AcceptChanges();
                    gridControl1.DataSource = oDsChar.Tables[0].DefaultView;
                }

            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
            finally
            {

            }

            #endregion
        }

        /// <summary>
        /// String overload for a part group code. The query is built only for iType 10, the value
        /// the object focus handler passes for SYSTEM.
        /// </summary>
        private void LoadOrderCharDetails(int iType, string sObjectId)
        {

            #region iRet = -1;

            int iRet = -1;
            string[] sSql = new string[1];
            DataSet oDsChar = new DataSet();
            string sErr = "";

            try
            {

                if (iType == 10)
                {

                    // Quotes in the code are doubled inside the literal, so ab'c is sent as
                    // 'ab''c'. Pairs repeat once per OBJ_TYPE_CLASS row with that PARTGROUP_CODE.
                    sSql[0] = " *, SELECT CUSTOM_CLASS_CHAR_MSTR.CLASS_ID, CUSTOM_CLASS_CHAR_MSTR.CHAR_ID, OBJ_TYPE_CLASS.ORDTYP_ID, " +
                              " CUSTOM_CHAR_MSTR.CHAR_NAME, CUSTOM_CLASS_MSTR.CLASS_NAME  FROM CUSTOM_CLASS_CHAR_MSTR INNER JOIN  " +
                              " CUSTOM_CHAR_MSTR ON CUSTOM_CLASS_CHAR_MSTR.CHAR_ID = CUSTOM_CHAR_MSTR.CHAR_ID INNER JOIN  " +
                              " CUSTOM_CLASS_MSTR ON CUSTOM_CLASS_CHAR_MSTR.CLASS_ID = CUSTOM_CLASS_MSTR.CLASS_ID CROSS JOIN " +
                              " OBJ_TYPE_CLASS WHERE (OBJ_TYPE_CLASS.PARTGROUP_CODE = '" + sObjectId.Replace("'", "''") + "')";
                }

                iRet = oTools.GetData(oTools.Native, (string[])sSql, ref oDsChar, ref sErr);
                if (iRet != -1)
                {
                    oDsChar.Tables[0].Columns.Add(new DataColumn("FIELD_TYPE_NAME", typeof(string)));
                    oDsChar.Tables[0].Columns.Add(new DataColumn("IS_SELECTED", typeof(int)));
                    oDsChar.AcceptChanges();
                    oDsChar.AcceptChanges();
                    gridControl1.DataSource = oDsChar.Tables[0].DefaultView;
                }

            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
            finally
            {

            }

            #endregion
        }



        /// <summary>
        /// Task tree for either tab. It reads every object 1 node, hidden ones included because
        /// there is no IS_HIDDEN_IN_TREE filter, applies the shared icon and image rules, and binds
        /// to the tree of the open tab. Both object-type combos call it for TASK, and each combo
        /// sits on its own tab, so the open tab is the one whose combo changed.
        /// </summary>
        private void FillTaskLovGenealogy()
        {
            int iRet = -1;
            string sErr = "";
            string[] sSql = new string[3];
            DataSet oDsGenealogy = null;

            try
            {
                //Query to get the details of genealogy and also the shorcuts for the login
                sSql[0] = "*, SELECT GENEALOGY.GENO_KEY, GENEALOGY.PARENT_GENO_KEY, GENEALOGY.OBJECT, GENEALOGY.LEVEL_NUMBER, " +
                            " GENEALOGY.LEVEL_CODE, GENEALOGY.LEVEL_DESCRIPTION, LEVEL_MASTER.LARGE_ICON_FILE_ID AS LARGE_ICON, " +
                            " LEVEL_MASTER.SMALL_ICON_FILE_ID AS SMALL_ICON FROM GENEALOGY LEFT OUTER JOIN LEVEL_MASTER " +
                            " ON GENEALOGY.OBJECT = LEVEL_MASTER.OBJECT AND GENEALOGY.LEVEL_NUMBER = LEVEL_MASTER.LEVEL_NUMBER " +
                            " WHERE GENEALOGY.OBJECT = 1 ";

                sSql[1] = "*, SELECT OBJECT, LEVEL_NUMBER, LARGE_ICON_FILE_ID, SMALL_ICON_FILE_ID FROM LEVEL_MASTER " +
                        " WHERE LEVEL_NUMBER > -1 AND LARGE_ICON_FILE_ID IS NOT NULL AND SMALL_ICON_FILE_ID IS NOT NULL ";

                sSql[2] = "*, SELECT OBJECT, OBJECT_ID, SHORTCUT_NAME, SHORTCUT_DESCR FROM SHORTCUTS " +
                        " WHERE LOGIN_NAME= N'" + oTools.LoginName.Replace("'", "''") + "'";

                iRet = oTools.GetData(oTools.Native, sSql, ref oDsGenealogy, ref sErr);
                if (iRet != 1) throw new Exception(sErr);
                // An empty node set returns before either tree is touched.
                if (oDsGenealogy.Tables.Count == 0 || oDsGenealogy.Tables[0].Rows.Count == 0) return;

                //Add image index to genealogy reocrds and level master
                oDsGenealogy.Tables[0].Columns.Add("IMAGE_INDEX", typeof(int));
                oDsGenealogy.Tables[1].Columns.Add("IMAGE_INDEX", typeof(int));
                oDsGenealogy.AcceptChanges();

                oTools.Msg("Downloading logo files...");
                FileManager.FileManager oFileMgr = new FileManager.FileManager(ref oTools);
                // Same icon cache and image list rules as the document loads; each call appends
                // new copies to both image lists.
                foreach (DataRow dr in oDsGenealogy.Tables[1].Rows)
                {
                    try
                    {

                        if (!dr["LARGE_ICON_FILE_ID"].ToString().Trim().Equals(string.Empty))
                        {
                            int iFileID = Convert.ToInt32(dr["LARGE_ICON_FILE_ID"].ToString());
                            if (!System.IO.Directory.Exists(oTools.ApplicationPath + "\\Cache")) System.IO.Directory.CreateDirectory(oTools.ApplicationPath + "\\Cache");
                            string sLargeFile = oTools.ApplicationPath + "\\Cache\\" + dr["LARGE_ICON_FILE_ID"].ToString();
                            if (!System.IO.File.Exists(sLargeFile))
                            {
                                oFileMgr.Copy(iFileID, sLargeFile, ref sErr);
                            }
                            if (System.IO.File.Exists(sLargeFile))
                            {
                                //32 ICO file
                                imgImages32.Images.Add(System.Drawing.Image.FromFile(sLargeFile));
                                dr["IMAGE_INDEX"] = imgImages32.Images.Count - 1;
                            }

                        }


                        if (!dr["SMALL_ICON_FILE_ID"].ToString().Trim().Equals(string.Empty))
                        {
                            int iFileID = Convert.ToInt32(dr["SMALL_ICON_FILE_ID"].ToString());
                            string sSmallFile = oTools.ApplicationPath + "\\Cache\\" + dr["SMALL_ICON_FILE_ID"].ToString();
                            if (!System.IO.File.Exists(sSmallFile))
                            {
                                oFileMgr.Copy(iFileID, sSmallFile, ref sErr);
                            }

                            if (System.IO.File.Exists(sSmallFile))
                            {
                                //16  ICO file
                                imgImages16.Images.Add(System.Drawing.Image.FromFile(sSmallFile));
                                dr["IMAGE_INDEX"] = imgImages16.Images.Count - 1;
                            }
                        }

                    }
                    catch { /*failed to load logo then continue*/  }

                }

                oTools.Msg("Setting image details...");
                foreach (DataRow dr in oDsGenealogy.Tables[0].Rows)
                {
                    int iLvlNo = Convert.ToInt32(dr["LEVEL_NUMBER"]);
                    int iObj = Convert.ToInt32(dr["OBJECT"]);

                    switch (iLvlNo)
                    {
                        case -2:    //Genealogy IMAGE                            
                            dr["IMAGE_INDEX"] = 0;
                            break;

                        case -1:    //Default Object IMAGE                            
                            dr["IMAGE_INDEX"] = iObj + 1;
                            break;

                        default:    //Image from Level Master                          
                            if (dr["LARGE_ICON"].ToString() != "")
                            {
                                DataRow[] icon_row = oDsGenealogy.Tables[1].Select("LARGE_ICON_FILE_ID=" + dr["LARGE_ICON"].ToString());
                                if (icon_row != null && icon_row.Length != 0)
                                    dr["IMAGE_INDEX"] = icon_row[0]["IMAGE_INDEX"];
                            }
                            else
                            {
                                dr["IMAGE_INDEX"] = 11;
                            }
                            break;
                    }

                    dr.AcceptChanges();

                }


                //Setup Explorer View
                oTools.Msg("Loading explorer view...");
                try
                {
                    // Tab 0 binds xtlExplorer and tab 1 binds xtlUserseclevels; any other index
                    // binds nothing.
                    if (tabLOV.SelectedIndex == 0)
                    {
                        xtlExplorer.KeyFieldName = "GENO_KEY";
                        xtlExplorer.ParentFieldName = "PARENT_GENO_KEY";
                        xtlExplorer.ImageIndexFieldName = "IMAGE_INDEX";
                        xtlExplorer.SelectImageList = imgImages16;
                        xtlExplorer.DataSource = oDsGenealogy.Tables[0].DefaultView ;

                    }
                    else if (tabLOV.SelectedIndex == 1)
                    {
                        xtlUserseclevels.KeyFieldName = "GENO_KEY";
                        xtlUserseclevels.ParentFieldName  = "PARENT_GENO_KEY";
                        xtlUserseclevels.ImageIndexFieldName   = "IMAGE_INDEX";
                        xtlUserseclevels.SelectImageList  = imgImages16;
                        xtlUserseclevels.DataSource  = oDsGenealogy.Tables[0].DefaultView;
                    }
                }
                catch
                {
                }
                finally
                {

                }



            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
        }
        /// <summary>
        /// Reads every order type as ID and DESCR, the field names of xtlLovUserObjects' columns,
        /// sorted by description. Returns 1 unless GetData gives -1, so any other code counts as
        /// success and the callers then read Tables[0].
        /// </summary>
        private int GetProjectLineItems(ref DataSet oDsLineItems, ref string rsErr)
        {
            int iRet = -1;
            string[] sSql = new string[1];
            sSql[0] = "*,SELECT  ORDER_TYPE_ID AS ID, ORDER_TYPE_DESC AS DESCR FROM ORDER_TYPE_MSTR ORDER BY ORDER_TYPE_DESC ";
            iRet = oTools.GetData(oTools.Native, (string[])sSql, ref oDsLineItems, ref rsErr);

            if (iRet != -1)
            {

                return 1;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Part groups as ID and DESCR, in no set order. Here the ID is a GROUP_CODE, which
        /// xtlLovUserObjects_FocusedNodeChanged reads as text for the SYSTEM type.
        /// </summary>
        private int GetPartGroup(ref DataSet oDsPartGroup, ref string rsErr)
        {
            int iRet = -1;
            string[] sSql = new string[1];
            sSql[0] = "*,SELECT GROUP_CODE AS ID, GROUP_DESC AS DESCR FROM PART_GROUP_MSTR ";
            iRet = oTools.GetData(oTools.Native, (string[])sSql, ref oDsPartGroup, ref rsErr);
            if (iRet != -1)
            {

                return 1;
            }
            else
            {
                return -1;
            }
        }
        /// <summary>
        /// Builds the Project choice in memory, with no query. It adds one row with ID 1, DESCR
        /// Project and ROW_STATUS 0 to the caller's dataset and returns 1, or -1 if building or
        /// adding throws.
        /// </summary>
        private int DisplayOrder(ref DataSet oDsOrder, ref string sErr)
        {
            try
            {
                DataTable dt = new DataTable();
                dt.Columns.Add(new DataColumn("ID", typeof(int)));
                dt.Columns.Add(new DataColumn("DESCR", typeof(string)));
                dt.Columns.Add(new DataColumn("ROW_STATUS", typeof(int)));

                DataRow dr = dt.NewRow();
                dr["ID"] = 1;
                dr["DESCR"] = "Project";
                dr["ROW_STATUS"] = 0;
                dt.Rows.Add(dr);

                dt.AcceptChanges();
                // The callers pass a new dataset each time, so this table becomes its Tables[0].
                oDsOrder.Tables.Add(dt);
                oDsOrder.AcceptChanges();

                return 1;
            }
            catch
            {
                return -1;
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Write-only; stores the genealogy key in iGenId.
        /// </summary>
        public int GenId
        {
            set { iGenId = value; }
        }
        /// <summary>
        /// Read in Load: 0 opens the group list, 1 picks a tab by SecurityType.
        /// </summary>
        public int IsEdit
        {
            get { return iSEdit; }
            set { iSEdit = value; }
        }
        public string SecurityType
        {
            get { return sSecurityType; }
            set { sSecurityType = value; }
        }
        /// <summary>
        /// Write-only; node focus on either tab overwrites the same field.
        /// </summary>
        public int Obj
        {
	        set
	        {
		        iObject = value;
	        }
        }
        #endregion

        #region Events
        /// <summary>
        /// Object-type switch for the group tab. DOCUMENT and TASK show and fill the genealogy
        /// tree. PROJECT, PROJECT LINE ITEM and SYSTEM show the flat object list instead, filled
        /// from DisplayOrder, GetProjectLineItems or GetPartGroup. The text is trimmed and
        /// upper-cased before matching; text matching no case leaves both panes as they were, and
        /// every exception is swallowed.
        /// </summary>
        private void cboObjectType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int iRet = -1;
            string sErr = string.Empty;
            DataSet oDsLineItems = new DataSet();
            DataSet oDsPartGroup = new DataSet();
            DataSet oDsPartOType = new DataSet();
            DataSet oDsOrder = new DataSet();
            try
            {
                switch (cboObjectType.Text.Trim().ToUpper())
                {
                    case "DOCUMENT":

                        #region Document

                        xtlLovUserObjects.Visible = false;
                        // Only one of the two panes is visible at a time; every case sets both.
                        xtlExplorer.Visible = true;

                        FillDocumentGenealogy();
                        #endregion
                        break;

                    case "TASK":
                        #region Task

                        xtlLovUserObjects.Visible = false;
                        xtlExplorer.Visible = true;
                        FillTaskLovGenealogy();

                        #endregion
                        break;

                    case "PROJECT":

                        #region Order

                        #region iRet = ...
                        // The Project characteristics load at once, whatever DisplayOrder returns.
                        // Focusing the single Project row later loads nothing, as the object focus
                        // handler acts only on PROJECT LINE ITEM and SYSTEM.
                        iRet = DisplayOrder(ref oDsOrder, ref sErr);
                        LoadOrderCharDetails();
                        #endregion

                        if (iRet != -1)
                        {

                            #region ...

                            xtlLovUserObjects.Visible = true;
                            xtlExplorer.Visible = false;

                            xtlLovUserObjects.DataSource = oDsOrder.Tables[0].DefaultView;
                            xtlLovUserObjects.KeyFieldName = "Id";
                            #endregion
                        }

                        #endregion

                        break;
                    case "PROJECT LINE ITEM":

                        #region Project line item

                        // A -1 from GetProjectLineItems leaves the panes unchanged.
                        iRet = GetProjectLineItems(ref oDsLineItems, ref sErr);

#region E
                        if (iRet != -1)
                        {
                            xtlLovUserObjects.Visible = true;
                            xtlExplorer.Visible = false;

                            xtlLovUserObjects.DataSource = oDsLineItems.Tables[0].DefaultView;
                            xtlLovUserObjects.KeyFieldName = "Id";
                        }
#endregion
                        #endregion

                        break;
                    case "SYSTEM":

                        #region Part Group

                        // Same rule for part groups: -1 leaves the panes as they were.
                        iRet = GetPartGroup(ref oDsPartGroup, ref sErr);
#region F
                        if (iRet != -1)
                        {
                            xtlLovUserObjects.Visible = true;
                            xtlExplorer.Visible = false;

                            xtlLovUserObjects.DataSource = oDsPartGroup.Tables[0].DefaultView;
                            xtlLovUserObjects.KeyFieldName = "Id";
                        }
#endregion
                        #endregion

                        break;

                }

            }
            catch { }

        }
        /// <summary>
        /// Handles node focus on the group tab. It clears the rights pane, records the node's
        /// OBJECT, and loads the characteristics of its classes into gridControl1, passing IDOC_ID
        /// as the object id or null when the node has no document.
        /// </summary>
        private void xtlExplorer_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {

            int iGenID = 0;
            object iDocId = 0;
            DataSet oDsChar = new DataSet();
            try
            {
                // Rights on screen belong to a value of the previous node, so they are cleared
                // first. An empty selection then throws and is logged, with the pane already
                // cleared.
                xtlLOVSeelectedgrp.Nodes.Clear();
                iObject = Convert.ToInt32(xtlExplorer.Selection[0]["OBJECT"]);
                iGenID = Convert.ToInt32(xtlExplorer.Selection[0]["GENO_KEY"]);

                // DBNull becomes a real null, which LoadCharDetails turns into the SQL literal
                // null.
                if (xtlExplorer.Selection[0]["IDOC_ID"] == System.DBNull.Value)
                {
                    iDocId = null;   
                }
                else
                {
                    iDocId = Convert.ToInt32(xtlExplorer.Selection[0]["IDOC_ID"]);
                }
                LoadCharDetails(iGenID, iDocId);

            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }

        }

        /// <summary>
        /// When the focused characteristic changes, this reads CHAR_ID and CLASS_ID from the first
        /// selected row of gridControl1's focused view and stores them in iCharId and iclassId. It
        /// then lists that pair's values from CUSTOM_LOV_MSTR in xtlListOFvalues. Any error, such
        /// as no selected row, is swallowed and the list keeps its rows.
        /// </summary>
        private void gridView1_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            int iRet = -1;
            string sErr = string.Empty;
            string[] sSql = new string[1];
            DataSet oListList = null;
            try
            {


                DataRow[] drows = new DataRow[1];
                DevExpress.XtraGrid.Views.Grid.GridView oView = (DevExpress.XtraGrid.Views.Grid.GridView)gridControl1.FocusedView;
                drows[0] = oView.GetDataRow(oView.GetSelectedRows()[0]);
                iCharId = Convert.ToInt32(drows[0]["CHAR_ID"].ToString());
                iclassId = Convert.ToInt32(drows[0]["CLASS_ID"].ToString());

                // Example: class 3 and characteristic 9 give WHERE CLASS_ID = 3 AND CHAR_ID = 9.
                sSql[0] = "*,SELECT * FROM CUSTOM_LOV_MSTR WHERE CLASS_ID = " + iclassId + " AND CHAR_ID = " + iCharId;

                iRet = oTools.GetData(oTools.Native, (string[])sSql, ref oListList,  ref sErr);
                if (iRet != -1)
                {

                    xtlListOFvalues.DataSource = oListList.Tables[0].DefaultView   ;
                    xtlListOFvalues.KeyFieldName = "LOV_Id";
                }


            }
            catch { }


        }

        /// <summary>
        /// Loads the group rights of the first selected value into the shared oDsRights and binds
        /// them to xtlLOVSeelectedgrp. btnRight_Click, btnLeft_Click and btnSave_Click all work on
        /// what this leaves there, so a value has to be focused first.
        /// </summary>
        private void xtlListOFvalues_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            int iRet = -1;
            string sErr = string.Empty;
            string[] sSql = new string[1];
            DataSet oDsgrpRights = new DataSet();

            try
            {
                int LOV_ID = Convert.ToInt32((xtlListOFvalues.Selection[0]["LOV_ID"]).ToString());
                
                // Each right row carries the value, the group id, the three rights and the group's
                // description from USER_GROUP_MSTR; groups without a row for this value are not
                // listed.
                sSql[0] = "*,SELECT     CUSTOM_LOV_SEC_USER_GRP.LOV_ID, CUSTOM_LOV_SEC_USER_GRP.USER_GROUP_ID, " +
                        "CUSTOM_LOV_SEC_USER_GRP.CAN_ADD, CUSTOM_LOV_SEC_USER_GRP.CAN_MODIFY, " +
                        "CUSTOM_LOV_SEC_USER_GRP.CAN_VIEW, USER_GROUP_MSTR.GROUP_DESC " +
                        "FROM CUSTOM_LOV_SEC_USER_GRP " +
                        "INNER JOIN USER_GROUP_MSTR " +
                        "ON CUSTOM_LOV_SEC_USER_GRP.USER_GROUP_ID = USER_GROUP_MSTR.GROUP_CODE " +
                        "WHERE CUSTOM_LOV_SEC_USER_GRP.LOV_ID = " + LOV_ID +"" ;            

                // GetData fills the field passed by reference; whatever it leaves as Tables[0] is
                // keyed by USER_GROUP_ID, so a group appears at most once per value.
                iRet = oTools.GetData(oTools.Native, (string[])sSql, ref oDsRights, ref sErr);
                if (iRet != -1)
                {
                    DataColumn[] pk = new DataColumn[1];
                    pk[0] = oDsRights.Tables[0].Columns["USER_GROUP_ID"];
                    oDsRights.Tables[0].PrimaryKey = pk;
                    oDsRights.AcceptChanges();
                    xtlLOVSeelectedgrp.DataSource = oDsRights.Tables[0].DefaultView;
                    xtlLOVSeelectedgrp.KeyFieldName = "USER_GROUP_Id";
                }


            }
            catch { }
        }
        #endregion

        /// <summary>
        /// Stages a grant. It pairs the first selected group with the first selected value, adds
        /// that pair to oDsRights with all three rights at 0, and shows it in xtlLOVSeelectedgrp
        /// until Save writes it. Only the first selection of each tree is used, though both trees
        /// allow multiple selection.
        /// </summary>
        private void btnRight_Click(object sender, System.EventArgs e)
        {
            try
            {
                

                // Without a selected value a message is shown. A missing group selection is not
                // checked here; it throws into the logging catch below.
                if (xtlListOFvalues.Selection .Count <= 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3211"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;


                }
                DataSet oDsTemp = new DataSet();

                DataTable dtClone = new DataTable();
                DataColumn[] dpk = new DataColumn[3];
                DataColumn[] pk = new DataColumn[2];
                DataTable dt = new DataTable();
                dtClone.Columns.Add(new DataColumn("LOV_ID", typeof(int)));
                dtClone.Columns.Add(new DataColumn("USER_GROUP_ID", typeof(int)));
                dtClone.Columns.Add(new DataColumn("GROUP_DESC", typeof(string)));
                dtClone.Columns.Add(new DataColumn("CAN_ADD", typeof(int)));
                dtClone.Columns.Add(new DataColumn("CAN_MODIFY", typeof(int)));
                dtClone.Columns.Add(new DataColumn("CAN_VIEW", typeof(int)));

                dtClone.PrimaryKey = dpk;
                dtClone.AcceptChanges();
                if (oDsRights.Tables.Count > 0)
                {
                    // Widening the key to group and value lets Merge match the staged row with a
                    // row already listed for that pair. Re-adding a listed group therefore resets
                    // its three rights to 0 instead of listing it twice.
                    pk[0] = oDsRights.Tables[0].Columns["USER_GROUP_ID"];
                    pk[1] = oDsRights.Tables[0].Columns["LOV_ID"];
                    oDsRights.Tables[0].PrimaryKey = pk;
                }

                

                
                
                DataRow dr = dtClone.NewRow();

                // The description is copied for display, and the group code is converted to an int
                // to fill USER_GROUP_ID; a non-numeric code throws into the catch.
                dr["GROUP_DESC"] = ((xtlGroups.Selection[0]["GROUP_DESC"]).ToString());                
                dr["USER_GROUP_ID"] = Convert.ToInt32((xtlGroups.Selection[0]["GROUP_CODE"]).ToString());
                dr["LOV_ID"] = xtlListOFvalues.Selection[0]["LOV_ID"];                
                dr["CAN_ADD"] = 0;
                dr["CAN_MODIFY"] = 0;
                dr["CAN_VIEW"] = 0;
                dtClone.Rows.Add(dr);
                if (dtClone.Rows.Count > 0)
                {
                    // The staged table is keyed the same way as oDsRights, on group and value.
                    dpk[0] = dtClone.Columns["USER_GROUP_ID"];
                    dpk[1] = dtClone.Columns["LOV_ID"];
                    dtClone.PrimaryKey = dpk;
                    dtClone.AcceptChanges();
                }

                dtClone.AcceptChanges();
                // The tree is detached before the merge and rebound afterwards with the same key
                // field.
                xtlLOVSeelectedgrp.DataSource = null;
                if (oDsRights.Tables.Count > 0)
                {
                    oDsRights.Tables[0].Merge(dtClone);
                    oDsRights.AcceptChanges();
                }
                else {
                    // With no rights loaded yet, the staged table becomes oDsRights' only table,
                    // so Tables[0] below holds just the staged row.
                    oDsRights.Merge(dtClone);
                    oDsRights.AcceptChanges();
                }
                


                xtlLOVSeelectedgrp.KeyFieldName = "USER_GROUP_Id";
                xtlLOVSeelectedgrp.DataSource = oDsRights.Tables[0].DefaultView;



            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
        }

        /// <summary>
        /// Writes the rights for the value selected on the open tab. The group tab makes one
        /// ADD_LOV_SEC_USER_GROUP call per node of xtlLOVSeelectedgrp, and the user tab one
        /// ADD_LOV_SEC_USER call per node of xtlUserRights. The first failing call shows its error
        /// and stops, and calls already made stay in effect.
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            int iRet = -1;
            int iAdd = 0;
            int iModify = 0;
            int iView = 0;
            int iLovId = 0;
            int iUsergrpId = 0;

            string sErr = string.Empty;
            string sVal = string.Empty;
            string sSql = string.Empty;
            string[] a = new string[1];
            string[] b = new string[1];

            try
            {

                // The value id is read from the value list of the open tab: xtlListOFvalues for
                // groups, grdUserLov for users.
                DevExpress.XtraTreeList.TreeList oLovList = tabLOV.SelectedIndex == 1 ? grdUserLov : xtlListOFvalues;
                // Nothing is saved without a selected value on the open tab.
                if (oLovList.Selection.Count <= 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3279"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                iLovId = Convert.ToInt32((oLovList.Selection[0]["LOV_ID"]).ToString());
                if (tabLOV.SelectedIndex == 0)
                {
                    // On the group tab at least one rights row must be selected, yet every row is
                    // then saved, selected or not. With none selected, nothing is sent and no
                    // message appears.
                    if (xtlLOVSeelectedgrp.Selection.Count > 0)
                    {
                        // Each row is saved for its own group.
                        foreach (DevExpress.XtraTreeList.Nodes.TreeListNode oNode in (xtlLOVSeelectedgrp.Nodes))
                        {
                            iRet = -1;
                            // The checkbox editors store 1 when checked and 0 when not, so the
                            // values convert directly. A DBNull right turns into empty text, and
                            // Convert then throws into the logging catch.
                            iAdd = Convert.ToInt32((oNode["CAN_ADD"]).ToString());
                            iModify = Convert.ToInt32((oNode["CAN_MODIFY"]).ToString());
                            iView = Convert.ToInt32((oNode["CAN_VIEW"]).ToString());
                            iUsergrpId = Convert.ToInt32((oNode["USER_GROUP_ID"]).ToString());
                            // Example: value 7 and group 3 with only view checked give
                            // ADD_LOV_SEC_USER_GROUP 7,3,0,0,1.
                            sSql = "ADD_LOV_SEC_USER_GROUP " + iLovId + "," + iUsergrpId + "," + iAdd + "," + iModify + "," + iView + "";

                            a[0] = sSql;
                            iRet = oTools.ExecuteSQL(oTools.Native, (string[])a, ref b, ref sErr);
                            if (iRet == -1)
                            {
                                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                        }

                        // iRet holds the last call's result. The loop returns on -1, so arriving
                        // here after at least one row means every call succeeded.
                        if (iRet != -1)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_1812"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                        }
                        else
                        {
                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                }
                else if (tabLOV.SelectedIndex == 1)
                {
                    // Each row is saved for its own login.
                    string sUserName = string.Empty;
                    // No selection is needed on the user tab. With no rows, iRet stays -1 and the
                    // error branch below runs with the current sErr.
                    foreach (DevExpress.XtraTreeList.Nodes.TreeListNode oNode in (xtlUserRights.Nodes))
                    {
                        iRet = -1;
                        sUserName = oNode["LOGIN_NAME"].ToString();
                        iAdd = Convert.ToInt32((oNode["CAN_ADD"]).ToString());
                        iModify = Convert.ToInt32((oNode["CAN_MODIFY"]).ToString());
                        iView = Convert.ToInt32((oNode["CAN_VIEW"]).ToString());
                        // Example: value 7 and login ab'c with add and view checked give
                        // ADD_LOV_SEC_USER 7,N'ab''c',1,0,1.
                        a[0] = "ADD_LOV_SEC_USER " + iLovId + ",N'" + sUserName.Replace("'", "''") + "'," + iAdd + "," + iModify + "," + iView + "";
                        iRet = oTools.ExecuteSQL(oTools.Native, (string[])a, ref b, ref sErr);
                        if (iRet == -1)
                        {
                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                    }

                    if (iRet != -1)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_1812"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    }
                    else
                    {
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
        }
        
        /// <summary>
        /// Same load as xtlListOFvalues_FocusedNodeChanged, with GROUP_DESC earlier in the column
        /// list. The first selected value's rights go into oDsRights, keyed by USER_GROUP_ID and
        /// bound to xtlLOVSeelectedgrp.
        /// </summary>
        private void xtlListOFvalues_SelectionChanged(object sender, System.EventArgs e)
        {
            int iRet = -1;
            string sErr = string.Empty;
            string[] sSql = new string[1];
            DataSet oDsTSecusrgrp = new DataSet();

            try
            {
                int LOV_ID = Convert.ToInt32((xtlListOFvalues.Selection[0]["LOV_ID"]).ToString());

                sSql[0] = "*,SELECT CUSTOM_LOV_SEC_USER_GRP.LOV_ID, CUSTOM_LOV_SEC_USER_GRP.USER_GROUP_ID, USER_GROUP_MSTR.GROUP_DESC, " +
                          "CUSTOM_LOV_SEC_USER_GRP.CAN_ADD, CUSTOM_LOV_SEC_USER_GRP.CAN_MODIFY, CUSTOM_LOV_SEC_USER_GRP.CAN_VIEW " +
                          "FROM CUSTOM_LOV_SEC_USER_GRP INNER JOIN USER_GROUP_MSTR ON CUSTOM_LOV_SEC_USER_GRP.USER_GROUP_ID = " +
                          "USER_GROUP_MSTR.GROUP_CODE WHERE CUSTOM_LOV_SEC_USER_GRP.LOV_ID =  " + LOV_ID + "";

                iRet = oTools.GetData(oTools.Native, (string[])sSql, ref oDsRights, ref sErr);

                if (iRet != -1)
                {
                    DataColumn[] pk = new DataColumn[1];
                    pk[0] = oDsRights.Tables[0].Columns["USER_GROUP_ID"];
                    oDsRights.Tables[0].PrimaryKey = pk;
                    oDsRights.AcceptChanges();
                    xtlLOVSeelectedgrp.DataSource = oDsRights.Tables[0].DefaultView;
                    xtlLOVSeelectedgrp.KeyFieldName = "USER_GROUP_Id";

                }



            }
            catch { }
        }

        /// <summary>
        /// Fills the first list according to IsEdit and SecurityType, then hands the form to
        /// CWEIManager.Initialise. Every exception is swallowed.
        /// </summary>
        private void frmCustomCharLOVSecurity_Load(object sender, System.EventArgs e)
        {
            try
            {
                int iRet = -1;

                DataSet oDsAvailableGroups = new DataSet();
                DataSet oDsAvailableUser = new DataSet();
                string sErr = string.Empty;
                // Mode 0 loads only the groups and leaves the tab as the control set it.
                if (iSEdit == 0)
                {
                    iRet = FillAvailableGroups(ref oDsAvailableGroups, ref sErr);

                }
                else if (iSEdit == 1)
                {
                    if (sSecurityType.ToUpper() == "USER GROUP")
                    {
                        tabLOV.SelectedIndex = 0;
                        iRet = FillAvailableGroups(ref oDsAvailableGroups, ref sErr);
                    }
                    else if (sSecurityType.ToUpper() == "USER")
                    {
                        // If the tab actually changes, this also raises
                        // tabLOV_SelectedIndexChanged, which loads the users as well.
                        tabLOV.SelectedIndex = 1;
                        iRet = FillAvailableUsers(ref oDsAvailableUser,ref sErr);
                    }

                }

                Shared.CWEIManager oCWEIMgr = null;
                object oTarget = null;
                // Initialise receives the module name, the form name and the form itself; a result
                // other than 1 is not acted on.
                oCWEIMgr = new CWEIManager(ref oTools);
                oTarget = this;
                string sInitErr = string.Empty;
                if (oCWEIMgr.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oTarget, ref sInitErr) != 1)
                {
                }
            }
            catch { }
        }

        /// <summary>
        /// Opening the user tab reloads the login list every time; going back to the group tab
        /// reloads nothing.
        /// </summary>
        private void tabLOV_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (tabLOV.SelectedIndex == 1)
                {
                    int iRet = -1;

                    DataSet oDsAvailableUsers = new DataSet();
                   string sErr = string.Empty;
                    iRet = FillAvailableUsers(ref oDsAvailableUsers, ref sErr);

                }
            }
            catch { }
        }

        /// <summary>
        /// User-tab counterpart of cboObjectType_SelectedIndexChanged. DOCUMENT and TASK fill
        /// xtlUserseclevels, and the other types fill xtlLovUserObjectsTypes; PROJECT loads no
        /// characteristics on this tab.
        /// </summary>
        private void cmbObjectType_SelectedIndexChanged(object sender, EventArgs e)
        {
            int iRet = -1;
            string sErr = string.Empty;
            DataSet oDsLineItems = new DataSet();
            DataSet oDsOrder = new DataSet();
            DataSet oDsPartGroup = new DataSet();
            try
            {
                switch (cmbObjectType.Text.Trim().ToUpper())
                {
                    case "DOCUMENT":

                        #region Document

                        xtlLovUserObjectsTypes.Visible = false;
                        xtlUserseclevels.Visible = true;

                        // Uses the user-tab copy of the document load, which binds
                        // xtlUserseclevels.
                        FillDocumentGenealogyForUseeSec();
                        #endregion
                        break;

                    case "TASK":
                        #region Task

                        xtlLovUserObjectsTypes.Visible = false;
                        xtlUserseclevels.Visible = true;
                        // FillTaskLovGenealogy binds to the tree of the open tab; this combo sits
                        // on tab 1, so the nodes go to xtlUserseclevels.
                        FillTaskLovGenealogy();

                        #endregion
                        break;

                    case "PROJECT":

                        #region Order

                        #region iRet = ...
                        // Only the Project row is shown; no characteristics are loaded for it
                        // here.
                        iRet = DisplayOrder(ref oDsOrder, ref sErr);
                        #endregion

                        if (iRet != -1)
                        {

                            #region ...

                            xtlLovUserObjectsTypes.Visible = true;
                            xtlUserseclevels.Visible = false;

                            xtlLovUserObjectsTypes.DataSource = oDsOrder.Tables[0].DefaultView;
                            xtlLovUserObjectsTypes.KeyFieldName = "Id";
                            #endregion
                        }

                        #endregion

                        break;
                    case "PROJECT LINE ITEM":

                        #region Project line item

                        iRet = GetProjectLineItems(ref oDsLineItems, ref sErr);

                        #region E
                        if (iRet != -1)
                        {
                            xtlLovUserObjectsTypes.Visible = true;
                            xtlUserseclevels.Visible = false;

                            xtlLovUserObjectsTypes.DataSource = oDsLineItems.Tables[0].DefaultView;
                            xtlLovUserObjectsTypes.KeyFieldName = "Id";
                        }
                        #endregion
                        #endregion

                        break;
                    case "SYSTEM":

                        #region Part Group

                        iRet = GetPartGroup(ref oDsPartGroup, ref sErr);
                        #region F
                        if (iRet != -1)
                        {
                            xtlLovUserObjectsTypes.Visible = true;
                            xtlUserseclevels.Visible = false;

                            xtlLovUserObjectsTypes.DataSource = oDsPartGroup.Tables[0].DefaultView;
                            xtlLovUserObjectsTypes.KeyFieldName = "Id";
                        }
                        #endregion
                        #endregion

                        break;

                }

            }
            catch { }
        }

        /// <summary>
        /// Handles node focus on the user tab. It records OBJECT and loads the characteristics for
        /// the node and its IDOC_ID into grdusersecchar; the rights pane on this tab is not
        /// cleared.
        /// </summary>
        private void xtlUserseclevels_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            int iGenID = 0;
            object iDocId = 0;
            DataSet oDsChar = new DataSet();
            try
            {
                iObject = Convert.ToInt32(xtlUserseclevels.Selection[0]["OBJECT"]);
                iGenID = Convert.ToInt32(xtlUserseclevels.Selection[0]["GENO_KEY"]);

                // DBNull becomes null, which the grid overload turns into the SQL literal null.
                if (xtlUserseclevels.Selection[0]["IDOC_ID"] == System.DBNull.Value)
                {
                    iDocId = null;
                }
                else
                {
                    iDocId = Convert.ToInt32(xtlUserseclevels.Selection[0]["IDOC_ID"]);
                }
                LoadCharDetails(iGenID, iDocId,grdusersecchar );

            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
        }

        /// <summary>
        /// Reads the focused characteristic row of gridControl1, stores CHAR_ID and CLASS_ID, and
        /// lists that pair's values in xtlListOFvalues, just as gridView1_FocusedRowChanged does.
        /// Errors are swallowed.
        /// </summary>
        private void grdUserLov_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            int iRet = -1;
            string sErr = string.Empty;
            string[] sSql = new string[1];
            DataSet oDsLovList = null;
            try
            {
                DataRow[] drows = new DataRow[1];
                DevExpress.XtraGrid.Views.Grid.GridView oView = (DevExpress.XtraGrid.Views.Grid.GridView)gridControl1.FocusedView;
                drows[0] = oView.GetDataRow(oView.GetSelectedRows()[0]);
                iCharId = Convert.ToInt32(drows[0]["CHAR_ID"].ToString());
                iclassId = Convert.ToInt32(drows[0]["CLASS_ID"].ToString());

                sSql[0] = "*,SELECT * FROM CUSTOM_LOV_MSTR WHERE CLASS_ID = " + iclassId + " AND CHAR_ID = " + iCharId;

                iRet = oTools.GetData(oTools.Native, sSql, ref oDsLovList, ref sErr);
                if (iRet != -1)
                {
                    xtlListOFvalues.DataSource = oDsLovList.Tables[0].DefaultView;
                    xtlListOFvalues.KeyFieldName = "LOV_Id";
                }
            }
            catch { }
        }

        /// <summary>
        /// User-tab counterpart. The first selected row of grdusersecchar gives the class and
        /// characteristic, and their values from CUSTOM_LOV_MSTR fill grdUserLov, whose focus then
        /// loads login rights.
        /// </summary>
        private void gridView2_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            int iRet = -1;
            string sErr = string.Empty;
            string[] sSql = new string[1];
            DataSet oDsTList = null;
            try
            {


                DataRow[] drows = new DataRow[1];
                DevExpress.XtraGrid.Views.Grid.GridView oView = (DevExpress.XtraGrid.Views.Grid.GridView)grdusersecchar.FocusedView;
                drows[0] = oView.GetDataRow(oView.GetSelectedRows()[0]);
                iCharId = Convert.ToInt32(drows[0]["CHAR_ID"].ToString());
                iclassId = Convert.ToInt32(drows[0]["CLASS_ID"].ToString());

                // Same query shape as the group tab: class 3 and characteristic 9 give WHERE
                // CLASS_ID = 3 AND CHAR_ID = 9.
                sSql[0] = "*,SELECT * FROM CUSTOM_LOV_MSTR WHERE CLASS_ID = " + iclassId + " AND CHAR_ID = " + iCharId;

                iRet = oTools.GetData(oTools.Native, sSql ,ref oDsTList, ref sErr);
                if (iRet != -1)
                {

                    grdUserLov.DataSource = oDsTList.Tables[0].DefaultView   ;
                    grdUserLov.KeyFieldName = "LOV_Id";
                }


            }
            catch { }
        }

        /// <summary>
        /// Focusing a value on the user tab stores it in iLovId and loads its login rights from
        /// CUSTOM_LOV_SEC_USER into the shared oDsUserRights. The rights are keyed by LOGIN_NAME
        /// and bound to xtlUserRights, and button1_Click, button2_Click and the user-tab save all
        /// work from there.
        /// </summary>
        private void grdUserLov_FocusedNodeChanged_1(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            int iRet = -1;
            string sErr = string.Empty;
            string[] sSql = new string[1];
            DataSet oDsTUser  = new DataSet();

            try
            {
                 iLovId = Convert.ToInt32((grdUserLov.Selection[0]["LOV_ID"]).ToString());

                // Example: value 7 gives select * from CUSTOM_LOV_SEC_USER where LOV_ID = 7.
                sSql[0] = "*,select * from CUSTOM_LOV_SEC_USER where LOV_ID = " + iLovId + "";

                iRet = oTools.GetData(oTools.Native, (string[])sSql, ref oDsUserRights ,ref sErr );

                if (iRet != -1)
                {
                    DataColumn[] pk = new DataColumn[1];
                    pk[0] = oDsUserRights.Tables[0].Columns["LOGIN_NAME"];
                    // Keying by login makes each login appear once for the value and lets
                    // button1_Click's merge find an existing row.
                    oDsUserRights.Tables[0].PrimaryKey = pk;
                    oDsUserRights.AcceptChanges();
                    xtlUserRights.DataSource = oDsUserRights.Tables[0].DefaultView ;
                    xtlUserRights.KeyFieldName = "LOGIN_NAMe";

                }



            }
            catch { }
        }

        /// <summary>
        /// Stages a login for the value focused in grdUserLov. The first selected login of xtlUsers
        /// gets a row with all rights at 0 in oDsUserRights, shown in xtlUserRights until saved. A
        /// missing login selection throws and is logged.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                

                if (grdUserLov.Selection.Count <= 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3211"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;


                }

                DataTable dtClone = new DataTable();

                DataColumn[] dpk = new DataColumn[2];
                DataColumn[] pk = new DataColumn[2];
                
                dtClone.Columns.Add(new DataColumn("LOGIN_NAME", typeof(string)));
                dtClone.Columns.Add(new DataColumn("CAN_ADD", typeof(int)));
                dtClone.Columns.Add(new DataColumn("CAN_MODIFY", typeof(int)));
                dtClone.Columns.Add(new DataColumn("CAN_VIEW", typeof(int)));

                dpk[1] = dtClone .Columns["LOGIN_AME"];

                dtClone.PrimaryKey = dpk;
                dtClone.AcceptChanges();
                DataRow dr = dtClone.NewRow();

                // Only the login name and the three rights are staged; the save reads the value id
                // from grdUserLov, not from the row.
                dr["LOGIN_NAME"] = ((xtlUsers.Selection[0]["LOGIN_NAME"]).ToString());
                dr["CAN_ADD"] = 0;
                dr["CAN_MODIFY"] = 0;
                dr["CAN_VIEW"] = 0;
                dtClone.Rows.Add(dr);

                // Keying on LOGIN_NAME lets Merge match a login already listed, which resets its
                // three rights to 0 instead of adding a second row.
                if (oDsUserRights.Tables.Count > 0)
                {
                    pk[0] = oDsUserRights.Tables[0].Columns["LOGIN_NAME"];
                    oDsUserRights.Tables[0].PrimaryKey = pk;
                }

                xtlUserRights.DataSource = null;
                if (oDsUserRights.Tables.Count > 0)
                {
                    oDsUserRights.Tables[0].Merge(dtClone);
                }
                else
                {
                    // With no rights loaded, the staged table becomes the dataset's only table, so
                    // Tables[0] below holds just this row.
                    oDsUserRights.Merge (dtClone);
                }

                xtlUserRights.KeyFieldName = "LOGIN_NAMe";
                xtlUserRights.DataSource = oDsUserRights.Tables[0].DefaultView;



            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
        }

        /// <summary>
        /// Closes the form; staged rows in oDsRights and oDsUserRights that were never saved are
        /// not written.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();

            }
            catch { }
        }

        /// <summary>
        /// Removes the first selected group of the rights tree from the selected value: at once from
        /// CUSTOM_LOV_SEC_USER_GRP (a staged, unsaved group has no row there) and from oDsRights.
        /// </summary>
        private void btnLeft_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            string[] sSql = new string[1];
            string[] sRet = new string[1];
            try
            {
                // Both a value and a rights row must be selected; otherwise the click does
                // nothing.
                if (xtlListOFvalues.Selection.Count <= 0 || xtlLOVSeelectedgrp.Selection.Count <= 0) return;
                int iLov = Convert.ToInt32((xtlListOFvalues.Selection[0]["LOV_ID"]).ToString());
                int iUsergrpId = Convert.ToInt32((xtlLOVSeelectedgrp.Selection[0]["USER_GROUP_ID"]).ToString());
                // Example: value 7 and group 3 give DELETE FROM CUSTOM_LOV_SEC_USER_GRP WHERE
                // LOV_ID = 7 AND USER_GROUP_ID = 3.
                sSql[0] = "DELETE FROM CUSTOM_LOV_SEC_USER_GRP WHERE LOV_ID = " + iLov + " AND USER_GROUP_ID = " + iUsergrpId;
                // On failure the message is shown and the row stays in the list.
                if (oTools.ExecuteSQL(oTools.Native, sSql, ref sRet, ref sErr) == -1)
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                xtlLOVSeelectedgrp.DataSource = null;
                // Select returns a separate array, so rows can be removed while looping over it.
                // Every row of that group is removed, whatever value it carries.
                foreach (DataRow dr in oDsRights.Tables[0].Select("USER_GROUP_ID = " + iUsergrpId)) oDsRights.Tables[0].Rows.Remove(dr);
                oDsRights.AcceptChanges();
                xtlLOVSeelectedgrp.KeyFieldName = "USER_GROUP_Id";
                xtlLOVSeelectedgrp.DataSource = oDsRights.Tables[0].DefaultView;
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
        }

        /// <summary>
        /// Removes the first selected user of the rights tree from the value focused on the user tab: at once from
        /// CUSTOM_LOV_SEC_USER (a staged, unsaved user has no row there) and from oDsUserRights.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            string[] sSql = new string[1];
            string[] sRet = new string[1];
            DataSet oDsLogins = null;
            try
            {
                // A value in grdUserLov and a login row in xtlUserRights must both be selected.
                if (grdUserLov.Selection.Count <= 0 || xtlUserRights.Selection.Count <= 0) return;
                int iLov = Convert.ToInt32((grdUserLov.Selection[0]["LOV_ID"]).ToString());
                string sLogin = (xtlUserRights.Selection[0]["LOGIN_NAME"]).ToString();
                // The statement names the login by its number, LOGIN_ID of USER_MSTR.
                sSql[0] = "*,SELECT LOGIN_ID, LOGIN_NAME FROM USER_MSTR";
                // Every login of USER_MSTR is read, and the ones whose name matches ignoring case
                // are resolved to their LOGIN_ID. A login that matches none deletes nothing in the
                // table but is still removed from the list below.
                if (oTools.GetData(oTools.Native, sSql, ref oDsLogins, ref sErr) == -1)
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                foreach (DataRow drLogin in oDsLogins.Tables[0].Rows)
                {
                    if (string.Compare(drLogin["LOGIN_NAME"].ToString(), sLogin, true) != 0) continue;
                    // Example: login id 12 and value 7 give DELETE FROM CUSTOM_LOV_SEC_USER WHERE
                    // LOV_ID = 7 AND LOGIN_NAME = (SELECT LOGIN_NAME FROM USER_MSTR WHERE LOGIN_ID
                    // = 12). Names that differ only in case each get their own delete.
                    sSql[0] = "DELETE FROM CUSTOM_LOV_SEC_USER WHERE LOV_ID = " + iLov + " AND LOGIN_NAME = (SELECT LOGIN_NAME FROM USER_MSTR WHERE LOGIN_ID = " + Convert.ToInt32(drLogin["LOGIN_ID"].ToString()) + ")";
                    if (oTools.ExecuteSQL(oTools.Native, sSql, ref sRet, ref sErr) == -1)
                    {
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
                xtlUserRights.DataSource = null;
                // Rows are matched ignoring case, like the lookup above, and removed from a
                // snapshot array so the loop stays valid.
                foreach (DataRow dr in oDsUserRights.Tables[0].Select()) if (string.Compare(dr["LOGIN_NAME"].ToString(), sLogin, true) == 0) oDsUserRights.Tables[0].Rows.Remove(dr);
                oDsUserRights.AcceptChanges();
                xtlUserRights.KeyFieldName = "LOGIN_NAMe";
                xtlUserRights.DataSource = oDsUserRights.Tables[0].DefaultView;
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "CustomProperties");
                }
                catch { }
            }
        }

        /// <summary>
        /// Focusing an entry in the group-tab object list loads its characteristics into
        /// gridControl1. A line item's ID goes to LoadOrderCharDetails as an int with type 11, and
        /// a part group's ID as trimmed text with type 10. Other types load nothing, and iRet and
        /// sErr only carry the id.
        /// </summary>
        private void xtlLovUserObjects_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            int iRet = -1;
            string sErr = "";

            DataSet oDsLineItems = new DataSet();
            DataSet oDsOrder = new DataSet();
            try
            {
                if (cboObjectType.Text.ToUpper().Trim() == "PROJECT LINE ITEM")
                {
                    iRet = Convert.ToInt32(xtlLovUserObjects.Selection[0]["ID"]);
                    LoadOrderCharDetails(11,iRet);
                }

                if (cboObjectType.Text.ToUpper().Trim() == "SYSTEM")
                {
                    sErr = (xtlLovUserObjects.Selection[0]["ID"]).ToString().Trim ();
                    LoadOrderCharDetails(10,sErr );
                }

            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "CustomProperties");
                }
                catch  { }
            }
        }

    }
}
