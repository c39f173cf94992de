/*
 * Lets a user grant view and edit permissions per user group for each list-of-values entry of a
 * characteristic that is linked to an object type. Choosing a kind in cboObjectType fills the
 * object list, an object fills its LOV-enabled characteristics, and a characteristic fills its
 * entries and the stored security rows for the chosen entry. btnRight and btnLeft change only the
 * in-memory oDsSelectedGroups table, marking each row in its ROW_STATUS column. btnUpdate then
 * turns the marked rows into INSERT, UPDATE or DELETE statements on OT_CLS_CHR_LOV_SECURITY. Every
 * method shares the fields iRet, sErr and sSQL, so a value read after a call is the one the last
 * method left.
 */
using System;
using System.Windows.Forms;

namespace CustomProperties
{
	public partial class frmObjectCharecterLOVSecurity:System.Windows.Forms.Form
	{
		
		/// <summary>
		/// Helper passed in by the constructor and used for every query, statement, message text
		/// and error log in this form.
		/// </summary>
		Shared.Tools oTools;

		/// <summary>
		/// Statement batch for GetData or ExecuteSQL. Each method replaces it with a new array, so
		/// it only ever holds the batch built last.
		/// </summary>
		string[] sSQL = null;

		/// <summary>
		/// Receives per-statement status from ExecuteSQL. btnUpdate resizes it only when the
		/// working table has rows.
		/// </summary>
		string[] sStatus = null;
		/// <summary>
		/// Shared result code. Methods set it to -1 or 0 before working and to 1 on success, and
		/// handlers test it right after their calls.
		/// </summary>
		int iRet = 0;
		/// <summary>
		/// Shared error text filled by oTools calls and appended to the message boxes.
		/// </summary>
		string sErr;

		/// <summary>
		/// IDs of the current link, class, characteristic and entry. They are read again from the
		/// grids in FillSelectedGroups and btnUpdate just before SQL is built from them.
		/// </summary>
		int iLinkID = 0;
		int iCL_ID = 0;
		int iCH_ID = 0;
		int iLovId = 0;
		
		
		
		/// <summary>
		/// One dataset per grid, each bound through Tables[0].DefaultView.
		/// </summary>
		System.Data.DataSet oDsObjects = new System.Data.DataSet();
		System.Data.DataSet oDsCharacteristics = new System.Data.DataSet();
		System.Data.DataSet oDsAvailableGroups = new System.Data.DataSet();
		/// <summary>
		/// Working copy of the security rows for the current property and entry. Once
		/// FillSelectedGroups has loaded it, it is keyed by LOGIN_GROUP, so Rows.Find in btnRight
		/// and btnLeft matches one row per group.
		/// </summary>
		System.Data.DataSet oDsSelectedGroups = new System.Data.DataSet();
		System.Data.DataSet oDsLOVItems = new System.Data.DataSet();

        /// <summary>
        /// ID of the selected object row as text, used as a filter value in FillSelectedGroups.
        /// </summary>
        private string sObjType_ID = "";

        /// <summary>
        /// Keeps the caller's Tools reference for the form's lifetime.
        /// </summary>
        public frmObjectCharecterLOVSecurity(ref Shared.Tools roTools)
        {
            InitializeComponent();
            oTools = roTools;
        }
		private void  frmObjectCharecterLOVSecurity_Load(Object sender, System.EventArgs e)
		{
			
			iRet = - 1;
			string sRoleName = oTools.LoginName;
			WSecurity.Tools oSecTools = new WSecurity.Tools(ref oTools);
			// A result of 0 disables Update and both move buttons, so the user can browse but not
			// edit. Any other value leaves them enabled.
			iRet = oSecTools.GetAdminAccess(sRoleName, ref sErr);
			
			if (iRet == 0)
			{
				btnUpdate.Enabled = false;
				btnRight.Enabled = false;
				btnLeft.Enabled = false;
			}
			
			try
			{
				
				// If the group list fails to load, the method returns before the CWEIManager is
				// initialised.
				iRet = FillAvailableGroups(ref oDsAvailableGroups, ref sErr);
				if (iRet == - 1)
				{
					return ;
				}
				
				Shared.CWEIManager oCWEIManager = null;
				object oApp = null;

				oCWEIManager = new Shared.CWEIManager(ref oTools);
				oApp = this;
				string sInitErr=string.Empty;
                // Passes the module name, the form name and the form itself (through oApp) to the
                // manager.
                oCWEIManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oApp, ref sInitErr);
			}
			catch (System.Exception excep)
			{
				// The error is shown and then logged. A failure while logging is swallowed, so the
				// handler never throws. The same pattern appears in every handler below.
				MessageBox.Show(excep.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "CustomProperties");
                }
                catch
                {
                    ;
                }
			}
		}
		
		/// <summary>
		/// Loads the LOV-enabled characteristics of the selected object. It is also called from
		/// xtlObjectType_FocusedNodeChanged.
		/// </summary>
		private void  xtlObjectType_SelectionChanged(Object sender, EventArgs e)
		{
			
			
			sSQL = new string[1];
			string sOT_Col = "";
			iRet = - 1;

			// Both dependent lists are cleared first, so every early return below leaves them
			// empty rather than showing the previous object's data.
			xtlChar.Nodes.Clear();
            xtlLOV.Nodes.Clear();

			try
			{
				
				// With no object row or no kind chosen, nothing is queried.
				if (xtlObjectType.Selection.Count == 0)
				{
					
					return ;
				}
				
				if (cboObjectType.Text.Trim() == "")
				{
					return ;
				}


                if(xtlObjectType.Selection.Count == 0) 
                {
                    return ;
                }
				
				// Joins link, class, class-characteristic and characteristic tables, giving one
				// row per characteristic of each class linked to an object. A WHERE clause is
				// appended below according to the kind.
				sOT_Col = "*,SELECT CLASS_MSTR.CL_DESCR, CHAR_MSTR.CAPTION, OBJ_TYPE_CLASS.CL_ID, CLASS_CHAR_MSTR.CH_ID, OBJ_TYPE_CLASS.LINK_ID " +
                "FROM OBJ_TYPE_CLASS INNER JOIN CLASS_MSTR ON OBJ_TYPE_CLASS.CL_ID = CLASS_MSTR.CL_ID INNER JOIN CLASS_CHAR_MSTR ON CLASS_MSTR.CL_ID = CLASS_CHAR_MSTR.CL_ID " +
                "INNER JOIN  CHAR_MSTR ON CLASS_CHAR_MSTR.CH_ID = CHAR_MSTR.CH_ID ";
				
				// Document and Part Group IDs are text codes, passed through CompileSQL and
				// quoted. Order, Task and line-item IDs are converted to int first, so a
				// non-numeric ID throws and is reported by the catch below.
				if (cboObjectType.Text.Trim() == "Document")
				{
					sOT_Col = sOT_Col + " WHERE (OBJ_TYPE_CLASS.DOCTYP_CODE = '" + oTools.CompileSQL(System.Convert.ToString(xtlObjectType.Selection[0]["ID"])) + "' AND (CHAR_MSTR.LOV = 1)) ";
				}
				
				if (cboObjectType.Text.Trim() == "Order Line Item" || cboObjectType.Text.Trim() == "Project Line Item")
				{
					sOT_Col = sOT_Col + " WHERE  (OBJ_TYPE_CLASS.ORDTYP_ID = " + System.Convert.ToInt32(xtlObjectType.Selection[0]["ID"].ToString()) + ") AND (CHAR_MSTR.LOV = 1)";
				}
				
				if (cboObjectType.Text.Trim() == "Task")
				{
					// Example: a Task row with ID "7" gives "WHERE (OBJ_TYPE_CLASS.TSKTYP_ID = 7)
					// AND (CHAR_MSTR.LOV = 1)".
					sOT_Col = sOT_Col + " WHERE (OBJ_TYPE_CLASS.TSKTYP_ID = " + System.Convert.ToInt32(xtlObjectType.Selection[0]["ID"].ToString()) + ") AND (CHAR_MSTR.LOV = 1)";
				}
				
				if (cboObjectType.Text.Trim() == "Part Group")
				{
					sOT_Col = sOT_Col + " WHERE (OBJ_TYPE_CLASS.PARTGROUP_CODE = '" + oTools.CompileSQL(System.Convert.ToString(xtlObjectType.Selection[0]["ID"])) + "') AND (CHAR_MSTR.LOV = 1)";
				}
				

				// These kinds ignore the selected row's ID and filter on a flag column instead.
				// The text is compared in upper case here. A kind matching none of the branches
				// leaves the query without a WHERE clause.
				if (cboObjectType.Text.Trim().ToUpper() == "ORDER" || cboObjectType.Text.Trim().ToUpper() == "PROJECT")
				{
					sOT_Col += " WHERE (OBJ_TYPE_CLASS.ISORDER = 1) AND (CHAR_MSTR.LOV = 1)";
				}

				if (cboObjectType.Text.Trim().ToUpper() == "WBS")
				{
					sOT_Col += " WHERE (OBJ_TYPE_CLASS.ISWBS = 1) AND (CHAR_MSTR.LOV = 1)";
				}

				sSQL[0] = sOT_Col;
				iRet = oTools.GetData(oTools.Native, sSQL, ref oDsCharacteristics, ref sErr);
				if (iRet == - 1)
				{
					return ;
				}

				// Binding the new view makes xtlChar's selection handlers load entries and groups
				// for the rows the user picks.
				xtlChar.DataSource = oDsCharacteristics.Tables[0].DefaultView;
				xtlChar.KeyFieldName = "cl_id";
			}
			catch (System.Exception excep)
			{
				MessageBox.Show(oTools.GetMessage(excep.Message, 500034, true) + System.Environment.NewLine + sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "CustomProperties");
                }
                catch
                {
                    ;
                }
			}
		}
		
		/// <summary>
		/// Takes CH_ID from the first selected characteristic and reloads its entries. The group
		/// grid is cleared before FillSelectedGroups runs, and that method fills it again only when
		/// an entry is also selected.
		/// </summary>
		private void  xtlChar_SelectionChanged(Object sender, EventArgs e)
		{
			
			if (xtlChar.Selection[0] != null)
			{
				iCH_ID = System.Convert.ToInt32(xtlChar.Selection[0]["CH_ID"].ToString());
				xtlSelectedGroups.Nodes.Clear();
				iRet = FillLOVItems(ref iCH_ID, ref sErr);
				iRet = FillSelectedGroups(ref oDsSelectedGroups, ref sErr);
			}
		}
		
		/// <summary>
		/// Picks the object query from the combo text. Every variant returns ID and DESCR columns,
		/// matching the field names of tlcID and tlcDesc. Order, Project and WBS return one fixed
		/// row with ID 1 read from sys_config.
		/// </summary>
		private int FillListOfObjects(ref System.Data.DataSet oDsObjects, ref string sErr)
		{
			
			
			string[] sSQLTemp = new string[1];
			
			
			iRet = - 1;
			
			// The characteristic list is cleared too, since its rows belonged to the previous
			// object.
			xtlObjectType.Nodes.Clear();
			xtlChar.Nodes.Clear();
			

			try
			{
				
				if (cboObjectType.Text.Trim() == "Document")
				{
					sSQLTemp[0] = " *,SELECT  DOC_TYPE_CODE AS ID, DESCR AS DESCR FROM DOC_TYPE_MSTR ORDER BY DESCR";
				}
				
				if (cboObjectType.Text.Trim() == "Order Line Item" || cboObjectType.Text.Trim() == "Project Line Item")
				{
					sSQLTemp[0] = " *,SELECT  ORDER_TYPE_ID AS ID, ORDER_TYPE_DESC AS DESCR FROM ORDER_TYPE_MSTR ORDER BY ORDER_TYPE_DESC ";
				}
				
				if (cboObjectType.Text.Trim() == "Order" || cboObjectType.Text.Trim() == "Project")
				{
					sSQLTemp[0] = " *,SELECT  1 AS ID,'Project' AS DESCR FROM sys_config";
				}
				
				if (cboObjectType.Text.Trim() == "WBS")
				{
					sSQLTemp[0] = " *,SELECT  1 AS ID,'WBS' AS DESCR FROM sys_config";
				}
				
				if (cboObjectType.Text.Trim() == "Task")
				{
					sSQLTemp[0] = "*,SELECT TASK_CHAR_GROUP_ID AS ID, TASK_CHAR_GROUP AS DESCR  FROM   WBS_TASK_CHAR_GROUP ORDER BY TASK_CHAR_GROUP";
				}
				
				if (cboObjectType.Text.Trim() == "Part Group")
				{
					sSQLTemp[0] = " *,SELECT GROUP_CODE AS ID, GROUP_DESC AS DESCR FROM PART_GROUP_MSTR";
				}
				
				iRet = oTools.GetData(oTools.Native, sSQLTemp, ref oDsObjects, ref sErr);
				
				// Only 1 counts as success here. Any other code shows sErr and is returned, and
				// the caller adds its own message only for -1.
				if (iRet != 1)
				{
					MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					oTools.Msg();
					return iRet;
				}
				
				xtlObjectType.DataSource = oDsObjects.Tables[0].DefaultView;

				xtlObjectType.KeyFieldName = "ID";
				iRet = 1;
			}
			catch
			{
			}
			
			oTools.Msg();
			return iRet;
		}
		
		/// <summary>
		/// Loads all user groups sorted by GROUP_DESC, keys the table by GROUP_CODE and adds an
		/// SLNO column numbered from 1 in that order. The tree uses SLNO as its key. For example,
		/// groups sorted A, B, C get SLNO 1, 2, 3.
		/// </summary>
		private int FillAvailableGroups(ref System.Data.DataSet oDsAvailableGroups, ref string sErr)
		{
			
			sSQL = new string[1];
			iRet = - 1;
			
			try
			{
				
				sSQL[0] = "*,SELECT GROUP_DESC, GROUP_CODE  FROM USER_GROUP_MSTR ORDER BY GROUP_DESC";
				iRet = oTools.GetData(oTools.Native, sSQL, ref oDsAvailableGroups, ref sErr);

				oDsAvailableGroups.Tables[0].PrimaryKey = new System.Data.DataColumn[]{oDsAvailableGroups.Tables[0].Columns["GROUP_CODE"]};
				// The column is added to the loaded table, so it starts out empty for every row
				// until the loop below fills it.
				oDsAvailableGroups.Tables[0].Columns.Add("SLNO",typeof(int));
				oDsAvailableGroups.Tables[0].AcceptChanges();
				
				int iSlNo = 1;
				foreach (System.Data.DataRow dr in oDsAvailableGroups.Tables[0].Rows)
				{
					dr["SLNO"] = iSlNo;
					iSlNo = iSlNo + 1;
				}
				
				
				if (iRet == - 1)
				{
					return iRet;
				}
				
				
				xtlAvailableGroups.KeyFieldName = "SLNO";
				xtlAvailableGroups.DataSource = oDsAvailableGroups.Tables[0].DefaultView;
				iRet = 1;
			}
            catch (System.Exception excep)
            {
                MessageBox.Show(oTools.GetMessage(excep.Message, 500031, true) + sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "CustomProperties");
                }
                catch
                {
                    ;
                }
            }
			
			return iRet;
		}
		
		/// <summary>
		/// Runs only when both a characteristic and an entry are selected. Otherwise it returns -1
		/// and leaves the grid untouched. It loads the stored security rows for the current link,
		/// characteristic and entry, each tagged 'O'.
		/// </summary>
		private int FillSelectedGroups(ref System.Data.DataSet oDsSelectedGroups, ref string sErr)
		{
			
			iRet = - 1;

			try
			{
				
				if (xtlChar.Selection.Count > 0 && xtlLOV.Selection.Count > 0)
				{
					
					// Drops the rows held for the previous selection, including any 'A', 'U' or
					// 'D' marks. Changing property or entry therefore discards unsaved edits.
					oDsSelectedGroups.Clear();

                    // These fields are refreshed here because btnRight and btnUpdate build rows
                    // and SQL from the same selections.
                    iLinkID = Convert.ToInt32(xtlChar.Selection[0]["LINK_ID"].ToString());
                    iCL_ID = Convert.ToInt32(xtlChar.Selection[0]["CL_ID"].ToString());
                    iCH_ID = Convert.ToInt32(xtlChar.Selection[0]["CH_ID"].ToString());
                    sObjType_ID = xtlObjectType.Selection[0]["ID"].ToString();
                    iLovId = Convert.ToInt32(xtlLOV.Selection[0]["LOV_ID"].ToString());
					sSQL = new string[1];
                    string sqlselectedgroups = "";
					
					
					// ROW_STATUS holds the pending work for each row: 'O' is loaded from the
					// database, 'A' is added, 'U' has changed permits and 'D' is removed in this
					// session. Only 'A', 'U' and 'D' rows produce SQL on update.
					sqlselectedgroups = "*,SELECT USER_GROUP_MSTR.GROUP_DESC, OT_CLS_CHR_LOV_SECURITY.VIEW_PERMIT, OT_CLS_CHR_LOV_SECURITY.EDIT_PERMIT, " + " 'O' AS ROW_STATUS,  OBJ_TYPE_CLASS.LINK_ID,  OT_CLS_CHR_LOV_SECURITY.CHAR_ID, OT_CLS_CHR_LOV_SECURITY.LOV_ID, " + " OT_CLS_CHR_LOV_SECURITY.LOGIN_GROUP,  OBJ_TYPE_CLASS.DOCTYP_CODE as OBJECTTYPEID " + " FROM OBJ_TYPE_CLASS INNER JOIN OT_CLS_CHR_LOV_SECURITY " + " ON OBJ_TYPE_CLASS.LINK_ID = OT_CLS_CHR_LOV_SECURITY.LINK_ID INNER JOIN " + " USER_GROUP_MSTR ON OT_CLS_CHR_LOV_SECURITY.LOGIN_GROUP = USER_GROUP_MSTR.GROUP_CODE" + " WHERE (OBJ_TYPE_CLASS.LINK_ID = " + iLinkID + ") AND " + "( OT_CLS_CHR_LOV_SECURITY.CHAR_ID = " + iCH_ID + ") AND" + "( OT_CLS_CHR_LOV_SECURITY.LOV_ID =" + iLovId + ")";
					
					
					// Narrows the rows to the selected object. Document and Part Group codes are
					// quoted text, while Task and Order Line Item IDs are put in as bare numbers.
					// Other kinds filter on LINK_ID alone.
					if (cboObjectType.Text == "Document")
					{
						sqlselectedgroups = sqlselectedgroups + "AND (OBJ_TYPE_CLASS.DOCTYP_CODE = '" + oTools.CompileSQL(sObjType_ID) + "')";
					}
					
					if (cboObjectType.Text == "Task")
					{
						sqlselectedgroups = sqlselectedgroups + "AND (OBJ_TYPE_CLASS.TSKTYP_ID = " + sObjType_ID + ")";
					}
					
					if (cboObjectType.Text == "Order Line Item")
					{
						sqlselectedgroups = sqlselectedgroups + "AND (OBJ_TYPE_CLASS.ORDTYP_ID = " + sObjType_ID + ")";
					}
					
					if (cboObjectType.Text == "Part Group")
					{
						sqlselectedgroups = sqlselectedgroups + "AND (OBJ_TYPE_CLASS.PARTGROUP_CODE = '" + oTools.CompileSQL(sObjType_ID) + "')";
					}
					

					sSQL[0] = sqlselectedgroups;
					iRet = oTools.GetData(oTools.Native, sSQL, ref oDsSelectedGroups, ref sErr);
					if (iRet == - 1)
					{
						MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_996"), 500032, true) + sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
						return iRet;
					}
					// Keying on LOGIN_GROUP makes a second row for the same group fail on
					// Rows.Add, so each group appears at most once.
					oDsSelectedGroups.Tables[0].PrimaryKey = new System.Data.DataColumn[]{oDsSelectedGroups.Tables[0].Columns["LOGIN_GROUP"]};

					xtlSelectedGroups.DataSource = oDsSelectedGroups.Tables[0].DefaultView;
					xtlSelectedGroups.KeyFieldName = "GROUP_DESc";
					iRet = 1;
				}
			}
			catch (System.Exception excep)
			{
				MessageBox.Show(oTools.GetMessage(excep.Message, 500033, true) + System.Environment.NewLine + sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "CustomProperties");
                }
                catch
                {
                    ;
                }
			}
			
			return iRet;
		}
		
		/// <summary>
		/// Loads the entries of the given characteristic. When iCH_ID is 0 or less, it returns the
		/// current iRet and leaves xtlLOV as it was.
		/// </summary>
		private int FillLOVItems(ref int iCH_ID, ref string sErr)
		{
			
			if (iCH_ID > 0)
			{
				sSQL = new string[1];
				// Starts at 0, so success returns GetData's own code rather than a fixed 1.
				iRet = 0;
				
				
				xtlLOV.Nodes.Clear();
				
				try
				{
					sSQL[0] = "*,SELECT LOV_DESCR, LOV_VALUE, LOV_ID FROM  LOV WHERE (CH_ID = " + iCH_ID + ")";
					
					iRet = oTools.GetData(oTools.Native, sSQL, ref oDsLOVItems, ref sErr);
					
					if (iRet == - 1)
					{
						return iRet;
					}
					
					xtlLOV.DataSource = oDsLOVItems.Tables[0].DefaultView;
					
					xtlLOV.KeyFieldName = "LOV_DESCr";
				}
				catch (System.Exception excep)
				{
					MessageBox.Show(oTools.GetMessage(excep.Message, 500035, true) + System.Environment.NewLine + sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                    try
                    {
                        oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "CustomProperties");
                    }
                    catch
                    {
                        ;
                    }
				}
			}
			
			return iRet;
		}
		
		
		
		/// <summary>
		/// Switching kind empties the group grid and reloads the object list, which in turn clears
		/// the characteristic list.
		/// </summary>
		private void  cboObjectType_SelectedIndexChanged(Object sender, System.EventArgs e)
		{
			
			iRet = - 1;
			
			try
			{
				
				xtlSelectedGroups.DataSource = "";
				iRet = FillListOfObjects(ref oDsObjects, ref sErr);
				if (iRet == - 1)
				{
					// Shown only for -1. FillListOfObjects has already shown sErr by then, so the
					// user sees both messages.
					MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_985"), 500036, true) + System.Environment.NewLine + sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					
					return ;
				}
				
				iRet = 1;
			}
			catch (System.Exception excep)
			{
				MessageBox.Show(oTools.GetMessage(excep.Message, 500037, true) + System.Environment.NewLine + sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				
				
				
				try
				{
					oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "CustomProperties");
				}
				catch
				{
					;
				}

			}
			
		}
		
		/// <summary>
		/// Adds the selected available group to the working table for the current property and
		/// entry. Each missing selection is thrown as an exception, and the catch turns it into a
		/// message.
		/// </summary>
		private void  btnRight_Click(Object sender, System.EventArgs e)
		{
			
			string sGroupID = "";
			string sGroupName = "";
			
			try
			{
				
				if (xtlObjectType.Selection.Count == 0)
				{
					throw new System.Exception(oTools.GetMessage("Object type not selected", 500038, true));
				}
				
				if (xtlChar.Selection.Count == 0)
				{
					throw new System.Exception(oTools.GetMessage("Class Property not selected", 500039, true));
				}
				
				if (xtlLOV.Selection.Count == 0)
				{
					throw new System.Exception(oTools.GetMessage("LOV not selected", 500040, true));
				}
				
				if (xtlLOV.Selection.Count > 0)
				{
					
					// The new row is created here but added to the table only when the group is
					// not present yet.
					System.Data.DataRow drDataRow = oDsSelectedGroups.Tables[0].NewRow();
					System.Data.DataRow dr = null;
					
					
					
					if (xtlAvailableGroups.Selection.Count > 0)
					{
						// GROUP_CODE from the group list is looked up against the LOGIN_GROUP key,
						// since both hold the group code.
						dr = oDsSelectedGroups.Tables[0].Rows.Find(xtlAvailableGroups.Selection[0]["GROUP_CODE"].ToString());
					}
					sGroupID = xtlAvailableGroups.Selection[0]["GROUP_CODE"].ToString();
					sGroupName = xtlAvailableGroups.Selection[0]["GROUP_DESC"].ToString();
					
					
					// If the group is not in the list yet, a new row marked 'A' takes the IDs of
					// the current property and entry, with both permissions off.
					if (dr == null)
					{
						drDataRow["LOGIN_GROUP"] = sGroupID;
						drDataRow["GROUP_DESC"] = sGroupName;
						drDataRow["VIEW_PERMIT"] = 0;
						drDataRow["EDIT_PERMIT"] = 0;
						drDataRow["LOV_ID"] = Convert.ToInt32(xtlLOV.Selection[0]["LOV_ID"].ToString());
						drDataRow["CHAR_ID"] = Convert.ToInt32(xtlChar.Selection[0]["CH_ID"].ToString());
						drDataRow["LINK_ID"] = Convert.ToInt32(xtlChar.Selection[0]["LINK_ID"].ToString());
						drDataRow["ROW_STATUS"] = "A";
						oDsSelectedGroups.Tables[0].Rows.Add(drDataRow);
						// AcceptChanges clears the DataTable's own change tracking, so ROW_STATUS
						// stays the only record of pending work.
						oDsSelectedGroups.AcceptChanges();
					}
					else if (dr["GROUP_DESC"].ToString() == sGroupName && dr["ROW_STATUS"].ToString().Trim() == "D")
					{
						// A stored group removed earlier in this session comes back with both
						// permissions set to 0, not with its previous values, and is updated, not
						// inserted again. A row that is already 'O', 'U' or 'A' is left unchanged.
						dr["VIEW_PERMIT"] = 0;
						dr["EDIT_PERMIT"] = 0;
						dr["ROW_STATUS"] = "U";
						oDsSelectedGroups.AcceptChanges();
					}

                    // Rows marked 'D' are hidden but kept in the table, because btnUpdate still
                    // needs them to build DELETE statements.
                    oDsSelectedGroups.Tables[0].DefaultView.RowFilter = "ROW_STATUS<>'D'";
					xtlSelectedGroups.DataSource = oDsSelectedGroups.Tables[0].DefaultView;
					xtlSelectedGroups.KeyFieldName = "GROUP_DESc";					
					xtlSelectedGroups.Refresh();
				}
			}
			catch (System.Exception excep)
			{
				MessageBox.Show(oTools.GetMessage(excep.Message, 500041, true) + System.Environment.NewLine + sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);



                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "CustomProperties");
                }
                catch
                {
                    ;
                }
			}
		}
		/// <summary>
		/// Removes the selected group from view. For example, an 'O' or 'U' row becomes 'D' and is
		/// hidden, while an 'A' row is deleted outright.
		/// </summary>
		private void  btnLeft_Click(Object sender, System.EventArgs e)
		{
			
			
			if (xtlSelectedGroups.Selection.Count > 0)
			{
				System.Data.DataRow dr = null;
				try
				{

                    dr = oDsSelectedGroups.Tables[0].Rows.Find(xtlSelectedGroups.Selection[0]["LOGIN_GROUP"].ToString());
					// Marking a stored row instead of deleting it keeps its LOGIN_GROUP for the
					// DELETE built on update, and lets btnRight bring it back. A row added in this
					// session is not stored yet and is dropped.
					if (dr["ROW_STATUS"].ToString() == "A") dr.Delete(); else
					dr["ROW_STATUS"] = "D";				
					// Commits the Delete, so an 'A' row leaves the table and never reaches
					// btnUpdate.
					oDsSelectedGroups.AcceptChanges();

                    oDsSelectedGroups.Tables[0].DefaultView.RowFilter = "ROW_STATUS<>'D'";
					xtlSelectedGroups.DataSource = oDsSelectedGroups.Tables[0].DefaultView;
					xtlSelectedGroups.KeyFieldName = "GROUP_DESc";
					xtlSelectedGroups.Refresh();
				}
				catch (System.Exception excep)
				{
					MessageBox.Show(excep.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);


                    try
                    {
                        oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "CustomProperties");
                    }
                    catch
                    {
                        ;
                    }
				}
			}
		}
		
		private void  btnClose_Click(Object sender, System.EventArgs e)
		{
			this.Close();
		}
		
		/// <summary>
		/// Saves only when object, property, entry and available-group lists each have a selection.
		/// Each working-table row maps to the statement at the same index, and 'O' rows leave their
		/// slot null.
		/// </summary>
		private void  btnUpdate_Click(Object sender, System.EventArgs e)
		{
			
			
			if (xtlObjectType.Selection.Count >= 1 && xtlChar.Selection.Count >= 1 && xtlLOV.Selection.Count >= 1 && xtlAvailableGroups.Selection.Count >= 1)
			{
				
				if (oDsSelectedGroups.Tables[0].Rows.Count > 0)
				{
					sStatus = new string[oDsSelectedGroups.Tables[0].Rows.Count + 1];
				}
				
				int iGroupId = 0;
				bool bFailed = false;
				
				try
				{
					
					if (xtlChar.Selection.Count == 0)
					{
						bFailed = true;
					}
					else
					{
	                    iLinkID = Convert.ToInt32(xtlChar.Selection[0]["LINK_ID"].ToString());
	                    iLovId = Convert.ToInt32(xtlLOV.Selection[0]["LOV_ID"].ToString());
	                    iCH_ID = Convert.ToInt32(xtlChar.Selection[0]["CH_ID"].ToString());
						
						
						// Example: rows marked [O, A, D] give sSQL = [null, INSERT..., DELETE...].
						sSQL = new string[oDsSelectedGroups.Tables[0].Rows.Count];
						
						for (int i = 0; i < oDsSelectedGroups.Tables[0].Rows.Count; i++)
						{
							
							// LOGIN_GROUP must parse as an int, or the exception sets bFailed.
							// INSERT writes the value in quotes, while UPDATE and DELETE write it
							// as a bare number.
							iGroupId = System.Convert.ToInt32(oDsSelectedGroups.Tables[0].Rows[i]["LOGIN_GROUP"].ToString());

							if (oDsSelectedGroups.Tables[0].Rows[i]["ROW_STATUS"].ToString() == "A")
							{
								sSQL[i] = "INSERT INTO OT_CLS_CHR_LOV_SECURITY" + "(LINK_ID, CHAR_ID, LOV_ID, LOGIN_GROUP, VIEW_PERMIT, EDIT_PERMIT)" + "VALUES     (" + iLinkID + "," + iCH_ID + "," + iLovId + ",'" + iGroupId + "'," + System.Convert.ToInt32(oDsSelectedGroups.Tables[0].Rows[i]["VIEW_PERMIT"].ToString()) + "," + System.Convert.ToInt32(oDsSelectedGroups.Tables[0].Rows[i]["EDIT_PERMIT"].ToString()) + ")";
							}
							
							if (oDsSelectedGroups.Tables[0].Rows[i]["ROW_STATUS"].ToString() == "U")
							{
								// UPDATE and DELETE match rows on entry, link and group only.
								// CHAR_ID is not part of their WHERE clause.
								sSQL[i] = "UPDATE OT_CLS_CHR_LOV_SECURITY SET VIEW_PERMIT = " + System.Convert.ToInt32(oDsSelectedGroups.Tables[0].Rows[i]["VIEW_PERMIT"].ToString()) + ", EDIT_PERMIT = " + System.Convert.ToInt32(oDsSelectedGroups.Tables[0].Rows[i]["EDIT_PERMIT"].ToString()) + " WHERE (LOV_ID = " + iLovId + ") and (LINK_ID= " + iLinkID + ") AND (LOGIN_GROUP = " + iGroupId + ")";
							}
							
							if (oDsSelectedGroups.Tables[0].Rows[i]["ROW_STATUS"].ToString() == "D")
							{
								sSQL[i] = "DELETE FROM OT_CLS_CHR_LOV_SECURITY" + " WHERE (LOV_ID = " + iLovId + ") and (LINK_ID= " + iLinkID + ") AND (LOGIN_GROUP = " + iGroupId + ")";
							}
						}


						// Length is non-zero only when the working table has rows, so an empty
						// table sends nothing.
						if (sSQL.Length > 0) 
	                    {

	                        // A negative result marks failure and 1 marks success. Any other value
	                        // does neither, and the rows keep their marks.
	                        iRet = oTools.ExecuteSQL(oTools.Native, sSQL, ref sStatus, ref sErr);
							
							if (iRet < 0)
							{
								bFailed = true;
							}
							
							// After a successful save the object type text is cleared, added rows are
							// marked stored and removed rows are dropped.
							if (iRet == 1)
							{
	                            cboObjectType.Text = "";
								foreach (System.Data.DataRow drRow in oDsSelectedGroups.Tables[0].Rows)
								{
									// 'U' rows keep their mark after a save, so the next save
									// sends their UPDATE again.
									if (drRow["ROW_STATUS"].ToString() == "A") drRow["ROW_STATUS"] = "O";
									else if (drRow["ROW_STATUS"].ToString() == "D") drRow.Delete();
								}
								oDsSelectedGroups.AcceptChanges();
							}
						}
					}
				}
				catch (System.Exception excep)
				{
					// The exception text replaces sErr, so it is the message shown at the end.
					sErr = excep.Message;

                    try
                    {
                        oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "CustomProperties");
                    }
                    catch
                    {
                        ;
                    }
					bFailed = true;
				}

				if (bFailed)
				{
	                iRet = -1;
				}
			}
			
			// Reads the shared iRet. When the selection check above was false, this is the value
			// left by the last handler that ran.
			if (iRet < 0 && sErr != "")
			{
                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}
		
		private void  rice_EditPermit_CheckedChanged(Object eventSender, EventArgs eventArgs)
		{ }


        /// <summary>
        /// Wired to CellValueChanging. It works on the first selected node, not on e.Node, and
        /// flips the stored permit between 0 and 1. Values other than 0 or 1 are left alone.
        /// </summary>
        private void xtlSelectedGroups_CellValueChanged(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
        {
            try
            {

                if (xtlSelectedGroups.Selection.Count > 0)
                {
                    // A stored row whose permits change is updated on save.
                    if (xtlSelectedGroups.Selection[0]["ROW_STATUS"].ToString() == "O")
                    {
                        xtlSelectedGroups.Selection[0]["ROW_STATUS"] = "U";
                    }

                    if (e.Column.FieldName == "VIEW_PERMIT")
                    {
                        if (Convert.ToInt32(xtlSelectedGroups.Selection[0]["VIEW_PERMIT"].ToString()) == 0)
                        {
                            xtlSelectedGroups.Selection[0]["VIEW_PERMIT"] = 1;
                        }
                        else if (Convert.ToInt32(xtlSelectedGroups.Selection[0]["VIEW_PERMIT"].ToString()) == 1)
                        {
                            xtlSelectedGroups.Selection[0]["VIEW_PERMIT"] = 0;
                        }
                    }

                    if (e.Column.FieldName == "EDIT_PERMIT")
                    {
                        if (Convert.ToInt32(xtlSelectedGroups.Selection[0]["EDIT_PERMIT"].ToString()) == 0)
                        {
                            xtlSelectedGroups.Selection[0]["EDIT_PERMIT"] = 1;
                        }
                        else if (Convert.ToInt32(xtlSelectedGroups.Selection[0]["EDIT_PERMIT"].ToString()) == 1)
                        {
                            xtlSelectedGroups.Selection[0]["EDIT_PERMIT"] = 0;
                        }
                    }
                }
            }
            catch (System.Exception excep)
            {
                MessageBox.Show(oTools.GetMessage(excep.Message, 500042, true) + System.Environment.NewLine + sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);



                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "CustomProperties");
                }
                catch
                {
                    ;
                }
            }	
        }

        /// <summary>
        /// Every activation moves the form to the screen's top-left corner and resets its size to
        /// 900 by 600.
        /// </summary>
        private void frmObjectCharecterLOVSecurity_Activated(object sender, EventArgs e)
        {
            try
            {
                this.Top = 0;
                this.Left = 0;
                this.Width = 900;
                this.Height = 600;
            }
            catch
            {
                ;
            }
        }

        /// <summary>
        /// Picking another entry reloads the stored groups for it, dropping any unsaved marks for
        /// the previous entry.
        /// </summary>
        private void xtlLOV_SelectionChanged(object sender, EventArgs e)
        {

            iRet = -1;
            sSQL = new string[1];
            iRet = FillSelectedGroups(ref oDsSelectedGroups, ref sErr);
              
        }

        /// <summary>
        /// Focus changes run the same loaders as selection changes. If both events fire for one
        /// click, the loader runs twice, each time clearing and refilling the dependent lists.
        /// </summary>
        private void xtlObjectType_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            xtlObjectType_SelectionChanged(sender, e);
        }

        private void xtlChar_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            xtlChar_SelectionChanged(sender, e);
        }

        private void xtlLOV_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            xtlLOV_SelectionChanged(sender, e);
        }
	}
}
