using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;

using System.Windows.Forms;

using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using System.Data.SqlClient;

namespace CustomProperties
{
	/// <summary>
	/// The constructor used decides which object kind and ids the form works on. Everything
	/// afterwards reads those fields, so they are set before the grid is first filled.
	/// </summary>
	public class frmPropertyValuesNew : System.Windows.Forms.Form
	{
		/// <summary>
		/// Shared tools object received by reference from the caller. It supplies the login name,
		/// the database type that picks the SQL branch, GetData/ExecuteSQL, message lookup, the
		/// status line and the error log.
		/// </summary>
		Shared.Tools oTools;
		/// <summary>
		/// The LOV dialog. btnLOV_Click builds a new one on each click.
		/// </summary>
		frmLOVSelect fLOVSelect;

		#region Variable Declaration
		/// <summary>
		/// Grid bound to oDs.Tables[0].DefaultView. Each node is one characteristic row, found by
		/// its CH_ID value when an Update method mirrors a saved value back into it.
		/// </summary>
		private DevExpress.XtraTreeList.TreeList xtlProperty;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcClass;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcProperty;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcValue;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcMandatory;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLOV;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcViewRights;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcEditRights;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tclData_type;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tclData_Width;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tclDecimal_Width;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tclDefault_Value;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tclCL_ID;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tclCH_ID;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
		/// <summary>
		/// Editors that SelectEditor swaps into the CH_VALUE column as the focused row changes.
		/// They live in the grid's repository, so one instance serves every row, and its limits
		/// (MaxLength, Min/MaxValue) are reset for each row focused.
		/// </summary>
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit riTextEdit;
		private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit riNumberEdit;
		private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit riDateEdit;
		/// <summary>
		/// Object kind that routes Save to one Update method. "Document", "Task" and "Part" are
		/// compared case-sensitively; WBS, ORDER, ORDERLINEITEM and ORDERSYSTEM are compared after
		/// ToUpper.
		/// </summary>
		private string sObjectType;
		/// <summary>
		/// Value placed in the DOCTYP_CODE filter of the document-class queries.
		/// </summary>
		private string sDocType="";
		/// <summary>
		/// Data bound to the grid. In the MSSQL branches table 0 holds the class and characteristic
		/// rows, table 1 the user's security rows and table 2 the stored values. Only table 0 is
		/// displayed and saved.
		/// </summary>
		private System.Data.DataSet oDs=new System.Data.DataSet();
		private string sLogin;
		/// <summary>
		/// Error text that Save and btnLOV_Click show in their message boxes. When it is empty, a
		/// failure is shown to the user with no message.
		/// </summary>
		private string sErr; 
		/// <summary>
		/// Second error string. Most GetData and ExecuteSQL calls write their error here, and the
		/// grid event handlers pass it to SelectEditor.
		/// </summary>
		private string rsErr; 
		/// <summary>
		/// Current class id, characteristic id and value while Save walks the rows. btnLOV_Click
		/// also sets mchr_id for the LOV query.
		/// </summary>
		private string mchr_value; 
		/// <summary>
		/// Passed by reference to the LOV dialog's constructor. The picked value is read back from
		/// fLOVSelect.LOVValue, not from here.
		/// </summary>
		string sLOVValue;
		/// <summary>
		/// Statement array handed to GetData or ExecuteSQL. Query entries for GetData carry a "*,"
		/// prefix and entries for ExecuteSQL do not. Each text is built by concatenation, with
		/// string parts escaped through CompileSQL.
		/// </summary>
		private String[] sSQL;
		/// <summary>
		/// Status array for ExecuteSQL, sized to match sSQL before each call.
		/// </summary>
		private string[] sStatus;
		/// <summary>
		/// Server date from GetDate, written as LAST_EDITED_ON. The project and document paths
		/// first reformat it to "yyyy/MM/dd HH:mm" in en-US.
		/// </summary>
		private string sDate;
		private string sPCode;
		/// <summary>
		/// Shared result code. Most methods set it to -1 on entry and to 1 at the end, and return
		/// it; callers treat a negative value as failure.
		/// </summary>
		private int iRet;
		/// <summary>
		/// When this equals 1, Save checks the rows and rebinds the grid but skips every database
		/// write.
		/// </summary>
		private int iDocumentTypeUPD=0;
		/// <summary>
		/// Outcome flag read through CanBeUpdated. Save sets -1 when it starts checking and 1 on
		/// success or when oDs has no tables.
		/// </summary>
		private int iCanUpdate = 0;
		int mcl_id;
		int mchr_id;
		
		/// <summary>
		/// Per-row flags. SelectEditor and Save overwrite them row by row, so they hold no state
		/// between calls.
		/// </summary>
		private int iMandatory = 0;
		private int iViewPermit = 0;
		private int iEditPermit = 0;
		/// <summary>
		/// Object id used by the document queries and by the Document, Task, Part and OrderSystem
		/// save calls. It starts at 0.
		/// </summary>
		private int iObjID = 0;
		/// <summary>
		/// Line item id used by the order-line-item save. It starts at 0.
		/// </summary>
		private int iLineItem_ID = 0;
		/// <summary>
		/// Order, system and part group ids set by the first constructor; the OrderSystem queries
		/// and save use them. iOrderId is also set by the ORDER branch of the second constructor.
		/// </summary>
		private int iSystemId = 0;
		private int iOrderId = 0;
		private string sPartGroupCode;
		/// <summary>
		/// WBS id set by the WBS branch of the second constructor and passed to UpdateWBSProperty.
		/// </summary>
		private int iWBSId = 0;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit riCheckEdit;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Button btnLOV;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit riButtonEdit;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Read by the caller after Save. 1 means saved, or nothing to save; -1 means a check or
		/// write failed. It keeps 0 if Save was never pressed.
		/// </summary>
		public int CanBeUpdated
		{
			get { return iCanUpdate; }
			set {iCanUpdate = value;}
		}
		#endregion


		#region Constructor
		/// <summary>
		/// Constructor for order-system properties. FillClassGrid's four-argument overload acts
		/// only when ObjType is "OrderSystem", so any other text leaves the grid empty and triggers
		/// the warning below.
		/// </summary>
		public frmPropertyValuesNew(ref Shared.Tools roTools, string ObjType, int OrderId, int SystemId, string PartGroup, int AllowEdit)
		{
			InitializeComponent();
			// With AllowEdit 0, the LOV and Save buttons are disabled and the value column is
			// locked before the grid is filled.
			if(AllowEdit == 0)
			{
				this.btnLOV.Enabled = false;
				this.btnSave.Enabled = false;
				this.xtlProperty.Columns["CH_VALUE"].OptionsColumn.AllowEdit = false;
			}
			this.oTools= roTools;
			this.sLogin = this.oTools.LoginName ;
			this.sObjectType = ObjType;
			this.iOrderId = OrderId;
			this.iSystemId = SystemId;
			this.sPartGroupCode = PartGroup;

			// The status text and wait cursor cover the database work in FillClassGrid. The cursor
			// is reset below; this overload does not clear the status text.
			this.oTools.Msg("Loading data...");
			Cursor.Current = Cursors.WaitCursor;

			FillClassGrid(this.sObjectType, iOrderId, iSystemId, sPartGroupCode);
			
			// An empty grid, whether no classes apply or the fill failed, produces a warning. The
			// form is still constructed.
			if(this.xtlProperty.Nodes.Count <= 0)
			{
				MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2100"), 510025, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			Cursor.Current = Cursors.Default;
		}
		#endregion


		#region	Constructor
		/// <summary>
		/// Constructor for order or WBS properties. OrderOrWBS must be exactly "ORDER" or "WBS".
		/// Any other text runs neither fill, and the empty-grid warning appears.
		/// </summary>
		public frmPropertyValuesNew(ref Shared.Tools roTools, int ID, string OrderOrWBS, int AllowEdit)
		{
			InitializeComponent();
			this.iRet = 0;		
			this.oTools= roTools;
			this.sLogin = this.oTools.LoginName ;

			this.oTools.Msg("Loading data...");
			Cursor.Current = Cursors.WaitCursor;
			// ID goes to iOrderId or iWBSId to match. Save later uses that same field, so the
			// constructor branch fixes which Update method can run.
			if(OrderOrWBS == "ORDER")
			{
				this.sObjectType = "ORDER";
				iOrderId = ID;
				if(AllowEdit == 0)
				{
					this.btnSave.Enabled = false;
					this.btnLOV.Enabled = false;
					this.xtlProperty.Columns["CH_VALUE"].OptionsColumn.AllowEdit = false;
				}
				this.FillClassGrid(this.sObjectType, iOrderId);
			}
			if(OrderOrWBS == "WBS")
			{
				this.sObjectType = "WBS";
				iWBSId = ID;
				if(AllowEdit == 0)
				{
					this.btnSave.Enabled = false;
					this.btnLOV.Enabled = false;
					this.xtlProperty.Columns["CH_VALUE"].OptionsColumn.AllowEdit = false;

				}
				this.FillClassGrid(this.sObjectType, iWBSId);
			}
			if(this.xtlProperty.Nodes.Count <= 0)
			{
				MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2100"), 510029, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			Cursor.Current = Cursors.Default;
		}
		#endregion

		#region Functions

		#region FillClassGrid
		/// <summary>
		/// Document-type overload that returns 1 or -1. If the caller's dataset has tables and
		/// Functions.ValidateCustomPropertiesForSearch returns 1, it is bound as it is. If it has
		/// no tables, fresh rows are fetched. If it has tables but fails validation, it is reused
		/// and run through the defaults pass. The sLogin parameter goes unread; queries use
		/// oTools.LoginName.
		/// </summary>
		private int FillClassGrid(string rDoc_Type, string sLogin ,ref DataSet roDsDocType, ref string sErr)
		{
			iRet = -1;

			try
			{
				this.sSQL = new string[1];

				string sSqlQuery = "";
				sErr = string.Empty;
				bool IsValid_Property = false;

				// Validation runs only when the caller passes tables. A null or empty dataset goes
				// straight to a fresh fetch.
				if (roDsDocType != null && roDsDocType.Tables.Count > 0)
				{
					Functions oFunctions = new Functions(ref this.oTools);
					if(1 == oFunctions.ValidateCustomPropertiesForSearch(ref roDsDocType, ref sErr))
						IsValid_Property = true;
				}

				if(! IsValid_Property)
				{
					if(roDsDocType == null || roDsDocType.Tables.Count <= 0)
					{

						if(this.oTools.DB_Type == Shared.Enumerators.ControlData.DatabaseType.MSSQL)
						{
							// A failed read of the document row throws before the class queries
							// run. The catch below turns that into -1.
							sSQL[0] = "*,SELECT  IDOC_ID FROM DOC_INFO WHERE IDOC_ID = " + iObjID;
							iRet = oTools.GetData(oTools.Native, sSQL, ref oDs, ref this.rsErr);
							if (iRet < 0)
							{
								throw new Exception(this.rsErr);
							}
							sSQL = new string[3];
						
							// These three queries come back as Tables[0], [1] and [2] in this
							// order, and the merge below relies on that. The user's group
							// membership filters the security rows, not the characteristic rows.
							sSQL[0] = "*,SELECT CLASS_MSTR.CL_ID, CLASS_MSTR.CL_DESCR, CHAR_MSTR.CH_ID, CHAR_MSTR.CAPTION, CHAR_MSTR.DATA_TYPE, CHAR_MSTR.DATA_WIDTH, CHAR_MSTR.DEFAULT_VALUE, CHAR_MSTR.DECIMAL_WIDTH, CHAR_MSTR.MANDATORY, CHAR_MSTR.LOV, OBJ_TYPE_CLASS.DOCTYP_CODE, OBJ_TYPE_CLASS.TSKTYP_ID, OBJ_TYPE_CLASS.ORDTYP_ID, OBJ_TYPE_CLASS.PARTGROUP_CODE, OBJ_TYPE_CLASS.PART_NUMBER, OBJ_TYPE_CLASS.ISWBS, OBJ_TYPE_CLASS.ISORDER FROM CLASS_CHAR_MSTR INNER JOIN OBJ_TYPE_CLASS ON CLASS_CHAR_MSTR.CL_ID = OBJ_TYPE_CLASS.CL_ID INNER JOIN CLASS_MSTR ON CLASS_CHAR_MSTR.CL_ID = CLASS_MSTR.CL_ID INNER JOIN CHAR_MSTR ON CLASS_CHAR_MSTR.CH_ID = CHAR_MSTR.CH_ID  WHERE (OBJ_TYPE_CLASS.DOCTYP_CODE = N'" + this.sDocType + "')";
							sSQL[1] = "*,SELECT LOGIN_GROUP, VIEW_PERMIT, EDIT_PERMIT, CL_ID, CH_ID FROM OT_CLS_CHR_SECURITY WHERE (LOGIN_GROUP IN (SELECT GROUP_CODE FROM  USERS_IN_GROUP WHERE  (LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "')))";
							sSQL[2] = "*,SELECT IDOC_ID, CL_ID, CH_ID, CH_VALUE FROM CHR_VALUES_DOC WHERE (IDOC_ID =" + iObjID + ")";
							iRet = oTools.GetData(oTools.Native, sSQL, ref oDs, ref this.rsErr);
							if (iRet < 0)
							{
								throw new Exception(this.rsErr);
							}
							// The merge loop assigns VIEW_PERMIT, EDIT_PERMIT and CH_VALUE on
							// table 0, so each column is added here when the query did not return
							// it. The defaults pass later treats null or empty permits as 1.
							if(! oDs.Tables[0].Columns.Contains("VIEW_PERMIT"))
							{
								DataColumn dc = new DataColumn();
								dc.ColumnName = "VIEW_PERMIT";
								dc.DataType = System.Type.GetType("System.Int32");
								dc.DefaultValue = 1;
								oDs.Tables[0].Columns.Add(dc);
								oDs.AcceptChanges();
								

							}
							if(! oDs.Tables[0].Columns.Contains("EDIT_PERMIT"))
							{
								DataColumn dc = new DataColumn();
								dc.ColumnName = "EDIT_PERMIT";
								dc.DataType = System.Type.GetType("System.Int32");
								dc.DefaultValue = 1;
								oDs.Tables[0].Columns.Add(dc);
								oDs.AcceptChanges();
								

							}
							if(!oDs.Tables[0].Columns.Contains("CH_VALUE"))
							{
								DataColumn dc = new DataColumn();
								dc.ColumnName = "CH_VALUE"  ;
								dc.DataType = System.Type.GetType("System.String");
								dc.DefaultValue = "";
								oDs.Tables[0].Columns.Add(dc);
								oDs.AcceptChanges();
							}

							// For each characteristic, the first security row and the first
							// stored-value row with the same CL_ID and CH_ID are copied in. For
							// CL_ID 4, CH_ID 17 the filter is "CL_ID=4 AND CH_ID=17". With no
							// match the row keeps its defaults. An empty permit makes
							// Convert.ToInt32 throw, which ends in the catch.
							foreach(DataRow dr in oDs.Tables[0].Rows)
							{
								DataRow[] dataRow =  oDs.Tables[1].Select("CL_ID=" + Convert.ToInt32(dr["CL_ID"].ToString()) + " AND CH_ID=" + Convert.ToInt32(dr["CH_ID"].ToString()));
								if(dataRow.Length > 0)
								{
									dr["VIEW_PERMIT"] = Convert.ToInt32(dataRow[0]["VIEW_PERMIT"].ToString());
									dr["EDIT_PERMIT"] = Convert.ToInt32(dataRow[0]["EDIT_PERMIT"].ToString());
									oDs.AcceptChanges();
								}
								dataRow =  oDs.Tables[2].Select("CL_ID=" + Convert.ToInt32(dr["CL_ID"].ToString()) + " AND CH_ID=" + Convert.ToInt32(dr["CH_ID"].ToString()));
								if(dataRow.Length > 0)
								{
									dr["CH_VALUE"] = dataRow[0]["CH_VALUE"].ToString();
									oDs.AcceptChanges();
								}
							}
						}
						else
						{
							// On other databases one stored procedure takes the login and document
							// type and returns the joined rows. It fills roDsDocType, which then
							// also becomes oDs.
							sSqlQuery = "exec DOC_CHAR_SECURITY_FOR_DOC_TYPE @sLoginName =  N'" + this.oTools.CompileSQL(this.oTools.LoginName) + "',@sDocType = N'" + this.oTools.CompileSQL(rDoc_Type) + "'";
							this.sSQL[0] = "*," + sSqlQuery ;
							iRet = this.oTools.GetData(oTools.Native, this.sSQL, ref	roDsDocType, ref sErr);
							if (iRet < 0)
							{
								goto label;
							}
							oDs =  roDsDocType ;
						}

					}
					else
					{
						// Caller's tables that failed validation are reused but still get the
						// permit and default-value pass.
						oDs =  roDsDocType ;
					}
					iRet = Updation_of_Default_value_to_Chr_values(ref oDs, ref sErr);
					if (iRet < 0)
					{
						goto label;
					}
				}
				else
				{
					// A dataset that passed validation is bound without the defaults pass, so its
					// permits and values are shown exactly as given.
					oDs =  roDsDocType ;
				}
				this.xtlProperty.ClearNodes();
				this.xtlProperty.DataSource = this.oDs.Tables[0].DefaultView;
				this.xtlProperty.KeyFieldName = "Ch_ID"; 
			}
			catch(Exception ex)
			{
				// Any exception, including the ones thrown after failed reads, is logged and
				// returns -1 with its text in sErr. The inner try keeps a failing logger from
				// escaping.
				sErr = ex.Message;
				iRet = -1;
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message,"",this.Name,"CustomProperties");
				}
				catch
				{}
				goto label;
			}
			iRet = 1;

			label:
			return iRet;
		
		}
		#endregion

		#region  FillClassGrid(string sObjType, int iObjID, int iLineItem_ID)
		/// <summary>
		/// Overload for "Document", "Task", "OrderLineItem" and "PartGroup". The parameters iObjID
		/// and iLineItem_ID hide the fields of the same name. Exceptions thrown in the type
		/// branches reach the caller; only the fetch-and-bind block at the end is wrapped, and its
		/// catch discards errors.
		/// </summary>
		private void FillClassGrid(string sObjType, int iObjID, int iLineItem_ID)
		{		
			this.sSQL = new string[1];

			string sSqlQuery = "";
			int iRet = 0;


		
			//***Doc Properties***//
			if(sObjType=="Document")
			{
				// MSSQL runs its queries and merges here. The non-MSSQL branch only builds the
				// stored-procedure call, which the block at the end executes.
				if(this.oTools.DB_Type == Shared.Enumerators.ControlData.DatabaseType.MSSQL)
				{
					sSQL[0] = "*,SELECT  IDOC_ID FROM DOC_INFO WHERE IDOC_ID = " + iObjID;
					iRet = oTools.GetData(oTools.Native, sSQL, ref oDs, ref this.rsErr);
					if (iRet < 0)
					{
						throw new Exception(this.rsErr);
					}
					sSQL = new string[3];
						
					sSQL[0] = "*,SELECT CLASS_MSTR.CL_ID, CLASS_MSTR.CL_DESCR, CHAR_MSTR.CH_ID, CHAR_MSTR.CAPTION, CHAR_MSTR.DATA_TYPE, CHAR_MSTR.DATA_WIDTH, CHAR_MSTR.DEFAULT_VALUE, CHAR_MSTR.DECIMAL_WIDTH, CHAR_MSTR.MANDATORY, CHAR_MSTR.LOV, OBJ_TYPE_CLASS.DOCTYP_CODE, OBJ_TYPE_CLASS.TSKTYP_ID, OBJ_TYPE_CLASS.ORDTYP_ID, OBJ_TYPE_CLASS.PARTGROUP_CODE, OBJ_TYPE_CLASS.PART_NUMBER, OBJ_TYPE_CLASS.ISWBS, OBJ_TYPE_CLASS.ISORDER FROM CLASS_CHAR_MSTR INNER JOIN OBJ_TYPE_CLASS ON CLASS_CHAR_MSTR.CL_ID = OBJ_TYPE_CLASS.CL_ID INNER JOIN CLASS_MSTR ON CLASS_CHAR_MSTR.CL_ID = CLASS_MSTR.CL_ID INNER JOIN CHAR_MSTR ON CLASS_CHAR_MSTR.CH_ID = CHAR_MSTR.CH_ID  WHERE (OBJ_TYPE_CLASS.DOCTYP_CODE = N'" + this.sDocType + "')";
					sSQL[1] = "*,SELECT LOGIN_GROUP, VIEW_PERMIT, EDIT_PERMIT, CL_ID, CH_ID FROM OT_CLS_CHR_SECURITY WHERE (LOGIN_GROUP IN (SELECT GROUP_CODE FROM  USERS_IN_GROUP WHERE  (LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "')))";
					sSQL[2] = "*,SELECT IDOC_ID, CL_ID, CH_ID, CH_VALUE FROM CHR_VALUES_DOC WHERE (IDOC_ID =" + iObjID + ")";
					iRet = oTools.GetData(oTools.Native, sSQL, ref oDs, ref this.rsErr);
					if (iRet < 0)
					{
						throw new Exception(this.rsErr);
					}
					if(! oDs.Tables[0].Columns.Contains("VIEW_PERMIT"))
					{
						DataColumn dc = new DataColumn();
						dc.ColumnName = "VIEW_PERMIT";
						dc.DataType = System.Type.GetType("System.Int32");
						dc.DefaultValue = 1;
						oDs.Tables[0].Columns.Add(dc);
						oDs.AcceptChanges();
					}
					if(! oDs.Tables[0].Columns.Contains("EDIT_PERMIT"))
					{
						DataColumn dc = new DataColumn();
						dc.ColumnName = "EDIT_PERMIT";
						dc.DataType = System.Type.GetType("System.Int32");
						dc.DefaultValue = 1;
						oDs.Tables[0].Columns.Add(dc);
						oDs.AcceptChanges();
					}
					if(!oDs.Tables[0].Columns.Contains("CH_VALUE"))
					{
						DataColumn dc = new DataColumn();
						dc.ColumnName = "CH_VALUE"  ;
						dc.DataType = System.Type.GetType("System.String");
						dc.DefaultValue = "";
						oDs.Tables[0].Columns.Add(dc);
						oDs.AcceptChanges();
					}

					foreach(DataRow dr in oDs.Tables[0].Rows)
					{
						DataRow[] dataRow =  oDs.Tables[1].Select("CL_ID=" + Convert.ToInt32(dr["CL_ID"].ToString()) + " AND CH_ID=" + Convert.ToInt32(dr["CH_ID"].ToString()));
						if(dataRow.Length > 0)
						{
							dr["VIEW_PERMIT"] = Convert.ToInt32(dataRow[0]["VIEW_PERMIT"].ToString());
							dr["EDIT_PERMIT"] = Convert.ToInt32(dataRow[0]["EDIT_PERMIT"].ToString());
							oDs.AcceptChanges();
						}
						dataRow =  oDs.Tables[2].Select("CL_ID=" + Convert.ToInt32(dr["CL_ID"].ToString()) + " AND CH_ID=" + Convert.ToInt32(dr["CH_ID"].ToString()));
						if(dataRow.Length > 0)
						{
							dr["CH_VALUE"] = dataRow[0]["CH_VALUE"].ToString();
							oDs.AcceptChanges();
						}
					}
				}
				else
				{
					sSqlQuery="exec CHAR_SECURITY_DOC @sLoginName =  N'"+ oTools.CompileSQL(oTools.LoginName)+"',@iDocID =" + iObjID + ",@debug="+0;			
					sSQL[0]="*,"+sSqlQuery;
				}
			}
			
			//---- Task Properties ------//
			if(sObjType == "Task")
			{
				// A task's classes are keyed by its TASK_CHAR_GROUP_ID, so that id is read first
				// from WBS_DETAILS.
				if(this.oTools.DB_Type == Shared.Enumerators.ControlData.DatabaseType.MSSQL)
				{
					this.sSQL = new string[1];
					sSQL[0] = "*,SELECT TASK_CHAR_GROUP_ID FROM WBS_DETAILS WHERE (TASK_ID =" + iObjID + ")";
					iRet = oTools.GetData(oTools.Native, sSQL, ref oDs, ref this.rsErr);
					if (iRet < 0)
					{
						throw new Exception(this.rsErr);
					}

					// With no WBS_DETAILS row, Rows[0] throws. A group id of 0 or below throws a
					// message instead; both exceptions leave this method.
					int iTaskCharGroup_ID = Convert.ToInt32(this.oDs.Tables[0].Rows[0]["TASK_CHAR_GROUP_ID"].ToString()); 
					if(iTaskCharGroup_ID <= 0)
					{
						throw new Exception("Error while getting Task Group ID.");
					}
					this.sSQL = new string[3];
						
					// Same three-table layout as the document branch, filtered on TSKTYP_ID, with
					// stored values from CHR_VALUES_TASK.
					sSQL[0] = "*,SELECT CLASS_MSTR.CL_ID, CLASS_MSTR.CL_DESCR, CHAR_MSTR.CH_ID, CHAR_MSTR.CAPTION, CHAR_MSTR.DATA_TYPE, CHAR_MSTR.DATA_WIDTH, CHAR_MSTR.DEFAULT_VALUE, CHAR_MSTR.DECIMAL_WIDTH, CHAR_MSTR.MANDATORY, CHAR_MSTR.LOV, OBJ_TYPE_CLASS.DOCTYP_CODE, OBJ_TYPE_CLASS.TSKTYP_ID, OBJ_TYPE_CLASS.ORDTYP_ID, OBJ_TYPE_CLASS.PARTGROUP_CODE, OBJ_TYPE_CLASS.PART_NUMBER, OBJ_TYPE_CLASS.ISWBS, OBJ_TYPE_CLASS.ISORDER FROM CLASS_CHAR_MSTR INNER JOIN OBJ_TYPE_CLASS ON CLASS_CHAR_MSTR.CL_ID = OBJ_TYPE_CLASS.CL_ID INNER JOIN CLASS_MSTR ON CLASS_CHAR_MSTR.CL_ID = CLASS_MSTR.CL_ID INNER JOIN CHAR_MSTR ON CLASS_CHAR_MSTR.CH_ID = CHAR_MSTR.CH_ID  WHERE (OBJ_TYPE_CLASS.TSKTYP_ID =" + iTaskCharGroup_ID + ")";
					sSQL[1] = "*,SELECT LOGIN_GROUP, VIEW_PERMIT, EDIT_PERMIT, CL_ID, CH_ID FROM OT_CLS_CHR_SECURITY WHERE (LOGIN_GROUP IN (SELECT GROUP_CODE FROM  USERS_IN_GROUP WHERE  (LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "')))";
					sSQL[2] = "*,SELECT TASK_ID, TASK_CHAR_GROUP_ID, CL_ID, CH_ID, CH_VALUE FROM CHR_VALUES_TASK WHERE (TASK_ID=" + iObjID + ")";
					iRet = oTools.GetData(oTools.Native, sSQL, ref oDs, ref this.rsErr);
					if (iRet < 0)
					{
						throw new Exception(this.rsErr);
					}
					if(! oDs.Tables[0].Columns.Contains("VIEW_PERMIT"))
					{
						DataColumn dc = new DataColumn();
						dc.ColumnName = "VIEW_PERMIT";
						dc.DataType = System.Type.GetType("System.Int32");
						dc.DefaultValue = 1;
						oDs.Tables[0].Columns.Add(dc);
						oDs.AcceptChanges();

					}
					if(! oDs.Tables[0].Columns.Contains("EDIT_PERMIT"))
					{
						DataColumn dc = new DataColumn();
						dc.ColumnName = "EDIT_PERMIT";
						dc.DataType = System.Type.GetType("System.Int32");
						dc.DefaultValue = 1;
						oDs.Tables[0].Columns.Add(dc);
						oDs.AcceptChanges();
					}
					if(!oDs.Tables[0].Columns.Contains("CH_VALUE"))
					{
						DataColumn dc = new DataColumn();
						dc.ColumnName = "CH_VALUE"  ;
						dc.DataType = System.Type.GetType("System.String");
						dc.DefaultValue = "";
						oDs.Tables[0].Columns.Add(dc);
						oDs.AcceptChanges();
					}

					// Same per-row merge as the document branch. Permits and a stored value come
					// from the first matching rows of tables 1 and 2.
					foreach(DataRow dr in oDs.Tables[0].Rows)
					{
						DataRow[] dataRow =  oDs.Tables[1].Select("CL_ID=" + Convert.ToInt32(dr["CL_ID"].ToString()) + " AND CH_ID=" + Convert.ToInt32(dr["CH_ID"].ToString()));
						if(dataRow.Length > 0)
						{
							dr["VIEW_PERMIT"] = Convert.ToInt32(dataRow[0]["VIEW_PERMIT"].ToString());
							dr["EDIT_PERMIT"] = Convert.ToInt32(dataRow[0]["EDIT_PERMIT"].ToString());
							oDs.AcceptChanges();
						}
						dataRow =  oDs.Tables[2].Select("CL_ID=" + Convert.ToInt32(dr["CL_ID"].ToString()) + " AND CH_ID=" + Convert.ToInt32(dr["CH_ID"].ToString()));
						if(dataRow.Length > 0)
						{
							dr["CH_VALUE"] = dataRow[0]["CH_VALUE"].ToString();
							oDs.AcceptChanges();
						}
					}
				}
				else
				{
					sSqlQuery = "exec CHAR_SECURITY_TASK @sLoginName =  N'"+ oTools.CompileSQL(oTools.LoginName)+"',@iTaskID = "+iObjID+",@debug="+0;			
					sSQL[0]="*,"+sSqlQuery;
				}
			}
			//--Order Line Item Properties ---//
			if(sObjType=="OrderLineItem")
			{
				// An order line item's classes depend on its ORDER_TYPE_ID, read from ORDER_TYPE
				// for this order and item pair. A missing row or an id of 0 or below throws, as in
				// the task branch.
				if(this.oTools.DB_Type == Shared.Enumerators.ControlData.DatabaseType.MSSQL)
				{
					sSQL = new string[1];
					this.sSQL[0] = "*,SELECT ORDER_TYPE_ID FROM ORDER_TYPE WHERE (ORDER_ID =" + iObjID + ") AND (ORD_ITEM_ID = " + iLineItem_ID + ")";
					iRet = oTools.GetData(oTools.Native, sSQL, ref oDs, ref this.rsErr);
					if (iRet < 0)
					{
						throw new Exception(this.rsErr);
					}
					int iOrderType_ID = Convert.ToInt32(this.oDs.Tables[0].Rows[0]["ORDER_TYPE_ID"].ToString()); 
					if(iOrderType_ID <= 0)
					{
						throw new Exception("Error while getting Order Type.");
					}
					
					this.sSQL = new string[3];
						
					sSQL[0] = "*,SELECT CLASS_MSTR.CL_ID, CLASS_MSTR.CL_DESCR, CHAR_MSTR.CH_ID, CHAR_MSTR.CAPTION, CHAR_MSTR.DATA_TYPE, CHAR_MSTR.DATA_WIDTH, CHAR_MSTR.DEFAULT_VALUE, CHAR_MSTR.DECIMAL_WIDTH, CHAR_MSTR.MANDATORY, CHAR_MSTR.LOV, OBJ_TYPE_CLASS.DOCTYP_CODE, OBJ_TYPE_CLASS.TSKTYP_ID, OBJ_TYPE_CLASS.ORDTYP_ID, OBJ_TYPE_CLASS.PARTGROUP_CODE, OBJ_TYPE_CLASS.PART_NUMBER, OBJ_TYPE_CLASS.ISWBS, OBJ_TYPE_CLASS.ISORDER FROM CLASS_CHAR_MSTR INNER JOIN OBJ_TYPE_CLASS ON CLASS_CHAR_MSTR.CL_ID = OBJ_TYPE_CLASS.CL_ID INNER JOIN CLASS_MSTR ON CLASS_CHAR_MSTR.CL_ID = CLASS_MSTR.CL_ID INNER JOIN CHAR_MSTR ON CLASS_CHAR_MSTR.CH_ID = CHAR_MSTR.CH_ID  WHERE (OBJ_TYPE_CLASS.ORDTYP_ID =" + iOrderType_ID + ")";
					sSQL[1] = "*,SELECT LOGIN_GROUP, VIEW_PERMIT, EDIT_PERMIT, CL_ID, CH_ID FROM OT_CLS_CHR_SECURITY WHERE (LOGIN_GROUP IN (SELECT GROUP_CODE FROM  USERS_IN_GROUP WHERE  (LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "')))";
					// Stored values are filtered on both ORDER_ID and LINE_ITEM_ID, so each line
					// item keeps its own values.
					sSQL[2] = "*,SELECT ORDER_ID, CL_ID, CH_ID, CH_VALUE FROM CHR_VALUES_ORDER WHERE (ORDER_ID =" + iObjID + ")" + " AND ( LINE_ITEM_ID =" + iLineItem_ID + ")";
					iRet = oTools.GetData(oTools.Native, sSQL, ref oDs, ref this.rsErr);
					if (iRet < 0)
					{
						throw new Exception(this.rsErr);
					}
					if(! oDs.Tables[0].Columns.Contains("VIEW_PERMIT"))
					{
						DataColumn dc = new DataColumn();
						dc.ColumnName = "VIEW_PERMIT";
						dc.DataType = System.Type.GetType("System.Int32");
						dc.DefaultValue = 1;
						oDs.Tables[0].Columns.Add(dc);
						oDs.AcceptChanges();

					}
					if(! oDs.Tables[0].Columns.Contains("EDIT_PERMIT"))
					{
						DataColumn dc = new DataColumn();
						dc.ColumnName = "EDIT_PERMIT";
						dc.DataType = System.Type.GetType("System.Int32");
						dc.DefaultValue = 1;
						oDs.Tables[0].Columns.Add(dc);
						oDs.AcceptChanges();
						
					}
					if(!oDs.Tables[0].Columns.Contains("CH_VALUE"))
					{
						DataColumn dc = new DataColumn();
						dc.ColumnName = "CH_VALUE"  ;
						dc.DataType = System.Type.GetType("System.String");
						dc.DefaultValue = "";
						oDs.Tables[0].Columns.Add(dc);
						oDs.AcceptChanges();
						
					}

					foreach(DataRow dr in oDs.Tables[0].Rows)
					{
						DataRow[] dataRow =  oDs.Tables[1].Select("CL_ID=" + Convert.ToInt32(dr["CL_ID"].ToString()) + " AND CH_ID=" + Convert.ToInt32(dr["CH_ID"].ToString()));
						if(dataRow.Length > 0)
						{
							dr["VIEW_PERMIT"] = Convert.ToInt32(dataRow[0]["VIEW_PERMIT"].ToString());
							dr["EDIT_PERMIT"] = Convert.ToInt32(dataRow[0]["EDIT_PERMIT"].ToString());
							oDs.AcceptChanges();
						}
						dataRow =  oDs.Tables[2].Select("CL_ID=" + Convert.ToInt32(dr["CL_ID"].ToString()) + " AND CH_ID=" + Convert.ToInt32(dr["CH_ID"].ToString()));
						if(dataRow.Length > 0)
						{
							dr["CH_VALUE"] = dataRow[0]["CH_VALUE"].ToString();
							oDs.AcceptChanges();
						}
					}
				}
				// Checked separately from the MSSQL test above. The stored-procedure text is built
				// only for the Oracle type and runs in the block at the end.
				if(this.oTools.DB_Type == Shared.Enumerators.ControlData.DatabaseType.Oracle)
				{
					sSqlQuery="exec CHAR_SECURITY_ORDER @sLoginName = N'" + oTools.CompileSQL(oTools.LoginName) + "',@iOrderID =" + iObjID + ",@iLineItemID ="+ iLineItem_ID + ",@debug="+0;			
					sSQL[0]="*,"+sSqlQuery;
				}
			}

			// Runs the same call for every database type. Zero goes in for the document, task,
			// order, line item and part-number parameters, and iObjID goes in as the part group.
			if(sObjType == "PartGroup")
			{
				sSqlQuery = "exec PARTGROUP_CHAR_SECURITY @ObjectType=" + sObjType +  ",@iDocID =" + 0 + ",@sLoginName = N'" + oTools.CompileSQL(oTools.LoginName) + "',@iTaskID = "+ 0 +",@iOrder_ID =" + 0 + ",@iLine_Item_ID =" + 0 + ",@sPartNo=" + 0 + ",@sPartGroup=" + iObjID + ",@debug="+0;
				sSQL[0]="*,"+sSqlQuery;
			}

			try
			{
				bool IsValid_Property = false;

				// A non-empty oDs that validates is bound as it is. Otherwise sSQL, whichever
				// branch built it, runs again into oDs and the result goes through the defaults
				// pass.
				if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
				{
					Functions oFunctions = new Functions(ref this.oTools);
					if(1 == oFunctions.ValidateCustomPropertiesForSearch(ref oDs, ref sErr))
						IsValid_Property = true;
				}

				if(! IsValid_Property)
				{
					iRet = oTools.GetData(this.oTools.Native, this.sSQL, ref this.oDs, ref this.sErr);
					// Only -1 counts as a failure here. sErr is shown and binding is skipped.
					if(iRet == -1)
					{
						MessageBox.Show(this.sErr,this.oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
						goto label;
					}
					iRet = Updation_of_Default_value_to_Chr_values(ref oDs, ref sErr);
					if (iRet < 0)
					{
						goto label;
					}
				}
				this.xtlProperty.ClearNodes();
				this.xtlProperty.DataSource = this.oDs.Tables[0].DefaultView;
				this.xtlProperty.KeyFieldName = "Ch_ID";
			}
			catch
			{
			}
			// Runs on both success and failure paths: clears the status text and restores the
			// cursor.
			label:
			this.oTools.Msg();
			Cursor.Current = Cursors.Default;
		}
		#endregion

		#region FillClassGrid(string sObjectType, string Code)
		/// <summary>
		/// Part overload. Only sObjectType "Part" does anything, and Code is passed as the part
		/// number. A new DataSet replaces oDs first, so a failed fetch leaves nothing from an
		/// earlier load.
		/// </summary>
		private void FillClassGrid(string sObjectType,string Code)
		{
			string sSqlQuery="";
			this.sSQL = new string[1];
			oDs=new DataSet();
			iRet=-1;
			
			try
			{
				//---Part Properties-----//
				if(sObjectType == "Part")
				{
					sSqlQuery = "exec CHAR_SECURITY_PART  @sLoginName = N'" + this.oTools.CompileSQL(this.oTools.LoginName) + "', @sPartNumber= N'"+ this.oTools.CompileSQL(Code) + "', @debug="+0;
					sSQL[0]="*,"+sSqlQuery;
					
					iRet = oTools.GetData(this.oTools.Native, this.sSQL, ref this.oDs, ref this.sErr);
					// A fetch or defaults failure returns silently; the error text stays in sErr.
					// Only exceptions are shown, through the message box in the catch.
					if(iRet == -1)
					{
						return;
					}

					iRet = Updation_of_Default_value_to_Chr_values(ref oDs, ref sErr);
					if (iRet < 0)
					{
						return;
					}

					this.xtlProperty.ClearNodes();
					this.xtlProperty.DataSource = this.oDs.Tables[0].DefaultView;
					this.xtlProperty.KeyFieldName = "Ch_ID";
				}
			}
			catch(Exception ex)
			{
				sErr = ex.Message;
				MessageBox.Show(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_983"), 510030, true) + this.sErr,this.oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message,"",this.Name,"CustomProperties");
				}
				catch
				{}
			}

		}
		#endregion

		#region FillClassGrid(string sObjectType, int ID)
		/// <summary>
		/// ORDER and WBS overload. It starts from a new DataSet, so a failed branch leaves no rows
		/// from an earlier load.
		/// </summary>
		private void FillClassGrid(string sObjectType, int ID)
		{
			string sSqlQuery="";
			this.sSQL = new string[1];
			oDs=new DataSet();
			iRet=-1;
			
			try
			{
				//--- Order Properties ---//
				if(sObjectType == "ORDER")
				{
					if(this.oTools.DB_Type == Shared.Enumerators.ControlData.DatabaseType.MSSQL)
					{
						sSqlQuery = "";
						this.sSQL = new string[3];
						
						// Order classes are those flagged ISORDER = 1 rather than keyed by a type
						// id. Stored values come from CHR_VALUES_PROJECT, the table
						// UpdateProjectProperty writes.
						sSQL[0] = "*,SELECT CLASS_MSTR.CL_ID, CLASS_MSTR.CL_DESCR, CHAR_MSTR.CH_ID, CHAR_MSTR.CAPTION, CHAR_MSTR.DATA_TYPE, CHAR_MSTR.DATA_WIDTH, CHAR_MSTR.DEFAULT_VALUE, CHAR_MSTR.DECIMAL_WIDTH, CHAR_MSTR.MANDATORY, CHAR_MSTR.LOV, OBJ_TYPE_CLASS.DOCTYP_CODE, OBJ_TYPE_CLASS.TSKTYP_ID, OBJ_TYPE_CLASS.ORDTYP_ID, OBJ_TYPE_CLASS.PARTGROUP_CODE, OBJ_TYPE_CLASS.PART_NUMBER, OBJ_TYPE_CLASS.ISWBS, OBJ_TYPE_CLASS.ISORDER FROM CLASS_CHAR_MSTR INNER JOIN OBJ_TYPE_CLASS ON CLASS_CHAR_MSTR.CL_ID = OBJ_TYPE_CLASS.CL_ID INNER JOIN CLASS_MSTR ON CLASS_CHAR_MSTR.CL_ID = CLASS_MSTR.CL_ID INNER JOIN CHAR_MSTR ON CLASS_CHAR_MSTR.CH_ID = CHAR_MSTR.CH_ID  WHERE (OBJ_TYPE_CLASS.ISORDER =1)";
						sSQL[1] = "*,SELECT LOGIN_GROUP, VIEW_PERMIT, EDIT_PERMIT, CL_ID, CH_ID FROM OT_CLS_CHR_SECURITY WHERE (LOGIN_GROUP IN (SELECT GROUP_CODE FROM  USERS_IN_GROUP WHERE  (LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "')))";
						sSQL[2] = "*,SELECT ORDER_ID, CL_ID, CH_ID, CH_VALUE FROM CHR_VALUES_PROJECT WHERE (ORDER_ID =" + ID + ")";
						iRet = oTools.GetData(oTools.Native, sSQL, ref oDs, ref this.rsErr);
						if (iRet < 0)
						{
							throw new Exception(this.rsErr);
						}
						if(! oDs.Tables[0].Columns.Contains("VIEW_PERMIT"))
						{
							DataColumn dc = new DataColumn();
							dc.ColumnName = "VIEW_PERMIT";
							// DataType is assigned twice; the later Int32 assignment is the one
							// that holds.
							dc.DataType = System.Type.GetType("System.Decimal");
							dc.DataType = System.Type.GetType("System.Int32");
							dc.DefaultValue = 1;
							oDs.Tables[0].Columns.Add(dc);
							oDs.AcceptChanges();
						}
						if(! oDs.Tables[0].Columns.Contains("EDIT_PERMIT"))
						{
							DataColumn dc = new DataColumn();
							dc.ColumnName = "EDIT_PERMIT";
							dc.DataType = System.Type.GetType("System.Decimal");
							dc.DataType = System.Type.GetType("System.Int32");
							dc.DefaultValue = 1;
							oDs.Tables[0].Columns.Add(dc);
							oDs.AcceptChanges();
						}
						if(!oDs.Tables[0].Columns.Contains("CH_VALUE"))
						{
							DataColumn dc = new DataColumn();
							dc.ColumnName = "CH_VALUE"  ;
							dc.DataType = System.Type.GetType("System.String");
							dc.DefaultValue = "";
							oDs.Tables[0].Columns.Add(dc);
							oDs.AcceptChanges();
						}

						foreach(DataRow dr in oDs.Tables[0].Rows)
						{
							DataRow[] dataRow =  oDs.Tables[1].Select("CL_ID=" + Convert.ToInt32(dr["CL_ID"].ToString()) + " AND CH_ID=" + Convert.ToInt32(dr["CH_ID"].ToString()));
							if(dataRow.Length > 0)
							{
								dr["VIEW_PERMIT"] = Convert.ToInt32(dataRow[0]["VIEW_PERMIT"].ToString());
								dr["EDIT_PERMIT"] = Convert.ToInt32(dataRow[0]["EDIT_PERMIT"].ToString());
								oDs.AcceptChanges();
							}
							dataRow =  oDs.Tables[2].Select("CL_ID=" + Convert.ToInt32(dr["CL_ID"].ToString()) + " AND CH_ID=" + Convert.ToInt32(dr["CH_ID"].ToString()));
							if(dataRow.Length > 0)
							{
								dr["CH_VALUE"] = dataRow[0]["CH_VALUE"].ToString();
								oDs.AcceptChanges();
							}
						}

					}
					
					// On Oracle, CHAR_SECURITY_PROJECT returns the joined rows in one table. Both
					// branches then share the defaults pass and binding below.
					if(this.oTools.DB_Type == Shared.Enumerators.ControlData.DatabaseType.Oracle)
					{
						sSqlQuery = "exec CHAR_SECURITY_PROJECT  @sLoginName =  N'"+ oTools.CompileSQL(oTools.LoginName)+"', @iOrderID="+ID;
						this.sSQL[0] = "*,"+sSqlQuery;
						iRet = oTools.GetData(this.oTools.Native, this.sSQL, ref this.oDs, ref this.sErr);
						if(iRet == -1)
						{
							return;
						}
					}

					iRet = Updation_of_Default_value_to_Chr_values(ref oDs, ref sErr);
					if (iRet < 0)
					{
						return;
					}
					this.xtlProperty.ClearNodes();
					this.xtlProperty.DataSource = this.oDs.Tables[0].DefaultView;
					this.xtlProperty.KeyFieldName = "CH_iD";
				}

				//---- WBS Properties ------//
				if(sObjectType == "WBS")
				{
					// The WBS id is sent inside quotes as a string parameter, unlike the integer
					// ids in the order call above.
					sSqlQuery = "exec CHAR_SECURITY_WBS  @sLoginName = N'" + this.oTools.CompileSQL(this.oTools.LoginName) + "', @iWBSID= N'"+ ID + "'" ;
					this.sSQL[0] = "*,"+sSqlQuery;
					iRet = oTools.GetData(this.oTools.Native, this.sSQL, ref this.oDs, ref this.sErr);
					
					if(iRet == -1)
					{
						return;
					}

					iRet = Updation_of_Default_value_to_Chr_values(ref oDs, ref sErr);
					if (iRet < 0)
					{
						return;
					}
					this.xtlProperty.ClearNodes();
					this.xtlProperty.DataSource = oDs.Tables[0].DefaultView;
					this.xtlProperty.KeyFieldName = "CH_iD";
				}
			}
			catch(Exception ex)
			{
				sErr = ex.Message;
				MessageBox.Show(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_983"), 510031, true) + this.sErr,this.oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message,"",this.Name,"CustomProperties");
				}
				catch
				{}
			}
		}
		#endregion

		#region FillClassGrid(string sObjectType, int OrderId, int SystemId, string PartGroupCode)
		/// <summary>
		/// Order-system overload, used only by the first constructor. The local iRet hides the
		/// field. Failures are logged without a message box, and the constructor then reports the
		/// empty grid.
		/// </summary>
		private void FillClassGrid(string sObjectType, int OrderId, int SystemId, string PartGroupCode)
		{
			this.sSQL = new string[1];
			string sSqlQuery="";
			int iRet = -1;
			try
			{
				
				if(sObjectType == "OrderSystem")
				{
					if(this.oTools.DB_Type == Shared.Enumerators.ControlData.DatabaseType.MSSQL)
					{
						this.sSQL = new string[3];
						// Classes are chosen by PARTGROUP_CODE. Stored values are filtered on
						// order, system and part group together, matching the key
						// UpdateOrderSystemProperty deletes and inserts.
						sSQL[0] = "*,SELECT CLASS_MSTR.CL_ID, CLASS_MSTR.CL_DESCR, CHAR_MSTR.CH_ID, CHAR_MSTR.CAPTION, CHAR_MSTR.DATA_TYPE, CHAR_MSTR.DATA_WIDTH, CHAR_MSTR.DEFAULT_VALUE, CHAR_MSTR.DECIMAL_WIDTH, CHAR_MSTR.MANDATORY, CHAR_MSTR.LOV, OBJ_TYPE_CLASS.DOCTYP_CODE, OBJ_TYPE_CLASS.TSKTYP_ID, OBJ_TYPE_CLASS.ORDTYP_ID, OBJ_TYPE_CLASS.PARTGROUP_CODE, OBJ_TYPE_CLASS.PART_NUMBER, OBJ_TYPE_CLASS.ISWBS, OBJ_TYPE_CLASS.ISORDER FROM CLASS_CHAR_MSTR INNER JOIN OBJ_TYPE_CLASS ON CLASS_CHAR_MSTR.CL_ID = OBJ_TYPE_CLASS.CL_ID INNER JOIN CLASS_MSTR ON CLASS_CHAR_MSTR.CL_ID = CLASS_MSTR.CL_ID INNER JOIN CHAR_MSTR ON CLASS_CHAR_MSTR.CH_ID = CHAR_MSTR.CH_ID  WHERE (OBJ_TYPE_CLASS.PARTGROUP_CODE = N'" + oTools.CompileSQL(PartGroupCode) + "')";
						sSQL[1] = "*,SELECT LOGIN_GROUP, VIEW_PERMIT, EDIT_PERMIT, CL_ID, CH_ID FROM OT_CLS_CHR_SECURITY WHERE (LOGIN_GROUP IN (SELECT GROUP_CODE FROM  USERS_IN_GROUP WHERE  (LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "')))";
						sSQL[2] = "*,SELECT ORDER_ID,SI_ID,PART_GROUP, CL_ID, CH_ID, CH_VALUE FROM CHR_VALUES_ORDER_SI WHERE (ORDER_ID =" + OrderId + ") AND (SI_ID = " + SystemId + ") AND (PART_GROUP = N'" + oTools.CompileSQL(PartGroupCode) + "')";
						iRet = oTools.GetData(oTools.Native, sSQL, ref oDs, ref this.rsErr);
						if (iRet < 0)
						{
							throw new Exception(this.rsErr);
						}
						if(! oDs.Tables[0].Columns.Contains("VIEW_PERMIT"))
						{
							DataColumn dc = new DataColumn();
							dc.ColumnName = "VIEW_PERMIT";
							dc.DataType = System.Type.GetType("System.Decimal");
							dc.DataType = System.Type.GetType("System.Int32");
							dc.DefaultValue = 1;
							oDs.Tables[0].Columns.Add(dc);
							oDs.AcceptChanges();
							

						}
						if(! oDs.Tables[0].Columns.Contains("EDIT_PERMIT"))
						{
							DataColumn dc = new DataColumn();
							dc.ColumnName = "EDIT_PERMIT";
							dc.DataType = System.Type.GetType("System.Decimal");
							dc.DataType = System.Type.GetType("System.Int32");
							dc.DefaultValue = 1;
							oDs.Tables[0].Columns.Add(dc);
							oDs.AcceptChanges();
							
						}
						if(!oDs.Tables[0].Columns.Contains("CH_VALUE"))
						{
							DataColumn dc = new DataColumn();
							dc.ColumnName = "CH_VALUE"  ;
							dc.DataType = System.Type.GetType("System.String");
							dc.DefaultValue = "";
							oDs.Tables[0].Columns.Add(dc);
							oDs.AcceptChanges();
							
						}

						foreach(DataRow dr in oDs.Tables[0].Rows)
						{
							DataRow[] dataRow =  oDs.Tables[1].Select("CL_ID=" + Convert.ToInt32(dr["CL_ID"].ToString()) + " AND CH_ID=" + Convert.ToInt32(dr["CH_ID"].ToString()));
							if(dataRow.Length > 0)
							{
								dr["VIEW_PERMIT"] = Convert.ToInt32(dataRow[0]["VIEW_PERMIT"].ToString());
								dr["EDIT_PERMIT"] = Convert.ToInt32(dataRow[0]["EDIT_PERMIT"].ToString());
								oDs.AcceptChanges();
							}
							dataRow =  oDs.Tables[2].Select("CL_ID=" + Convert.ToInt32(dr["CL_ID"].ToString()) + " AND CH_ID=" + Convert.ToInt32(dr["CH_ID"].ToString()));
							if(dataRow.Length > 0)
							{
								dr["CH_VALUE"] = dataRow[0]["CH_VALUE"].ToString();
								oDs.AcceptChanges();
							}
						}
					}
					if(this.oTools.DB_Type == Shared.Enumerators.ControlData.DatabaseType.Oracle)
					{
						sSqlQuery = "exec CHAR_SECURITY_ORDER_SYSTEM @sLoginName = N'"+ oTools.CompileSQL(oTools.LoginName) + "',@iOrderID="+OrderId+",@iSystemID="+SystemId + ",@sPartGroupCode= N'" + oTools.CompileSQL(PartGroupCode) + "',@debug="+0;
						this.sSQL[0] = "*,"+sSqlQuery;
						iRet = oTools.GetData(this.oTools.Native, this.sSQL, ref this.oDs, ref this.sErr);
						if(iRet == -1)
						{
							return;
						}
					}

					iRet = Updation_of_Default_value_to_Chr_values(ref oDs, ref sErr);
					if (iRet < 0)
					{
						return;
					}

					this.xtlProperty.ClearNodes();
					this.xtlProperty.DataSource = this.oDs.Tables[0].DefaultView;
					this.xtlProperty.KeyFieldName = "cH_ID";
				
				}
				
			}
			catch(Exception ex)
			{
				sErr = ex.Message;

				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message,"",this.Name,"CustomProperties");
				}
				catch
				{}
			}
		}
		#endregion

		#region	UpdateOrderProperty
		/// <summary>
		/// Writes one order value through UpdateOrderCharValue and mirrors it into the node of its
		/// characteristic. Returns 1, or -1 when the date fetch or execute fails or anything throws.
		/// Exceptions are swallowed.
		/// </summary>
		private int UpdateOrderProperty(int iObjID, int iLineItem_ID, int mcl_id, int mchr_id, string mchr_value, ref string sErr)
		{
			iRet = -1;
			this.sSQL = new string[1];
			this.sStatus = new string[1];
			try
			{
				iRet = oTools.GetDate(ref sDate, ref sErr);
				if (iRet == -1)
				{
					MessageBox.Show(sErr,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
					goto label;
				}
				
				// UpdateOrderCharValue gets the order and line item, class, characteristic,
				// escaped value, login and server date. The order id goes through CompileSQL but
				// is not quoted.
				sSQL[0] = "exec UpdateOrderCharValue @mORDER_ID ="+oTools.CompileSQL(iObjID.ToString())+",@mLINE_ITEM_ID ="+iLineItem_ID+",@mCL_ID ="+mcl_id+",@mCHR_ID= " + mchr_id + ",@mCHR_VALUE =  N'" + oTools.CompileSQL(mchr_value.ToString()) + "',@mLAST_EDITED_BY =  N'" + oTools.CompileSQL(oTools.LoginName) + "',@mLAST_EDITED_ON=  N'" + sDate + "'" ;
				iRet= oTools.ExecuteSQL(oTools.Native, this.sSQL, ref this.sStatus, ref this.rsErr);
				if (iRet == -1)
				{
					MessageBox.Show(sErr,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
					goto label;
				}

				// A value of exactly two single quotes is shown as empty. The node written is the
				// one of the characteristic being saved, and Save rebinds the
				// grid from its copy afterwards.
				if (mchr_value.ToString() == "''") 
					xtlProperty.FindNodeByFieldValue("CH_ID", mchr_id)["CH_VALUE"]="";
				else 
					xtlProperty.FindNodeByFieldValue("CH_ID", mchr_id)["CH_VALUE"]=mchr_value.ToString();

				iRet =1;
			}
			catch
			{
			}
			label:
			return iRet;
		}
		#endregion

		#region UpdateProjectProperty
		/// <summary>
		/// Order-level save into CHR_VALUES_PROJECT. An id of 0 or below sets the error text in
		/// sErr and returns -1 without a message box; Save then shows sErr.
		/// </summary>
		private int UpdateProjectProperty(int iObjID, int mcl_id, int mchr_id, string mchr_value, ref string sErr)
		{
			iRet = -1;
			if(iObjID <= 0 || mcl_id <= 0 || mchr_id <= 0)
			{
				sErr = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_6311"), 510032, true);
			}
			else
			{
				try
				{
					iRet = oTools.GetDate(ref sDate, ref sErr);
					if (iRet == -1)
					{
						goto label;
					}
					// Convert.ToDateTime parses sDate with the current culture, and the result is
					// rewritten without seconds, using '/' separators and a 24-hour clock, before
					// it reaches the SQL text.
					sDate=Convert.ToDateTime(sDate).ToString("yyyy/MM/dd HH:mm",System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
			
					if(this.oTools.DB_Type == Shared.Enumerators.ControlData.DatabaseType.MSSQL)
					{
						// MSSQL replaces the value by deleting the class and characteristic row
						// for this order, then inserting the new one. Both statements go to
						// ExecuteSQL in one call.
						this.sSQL = new string[2];
						this.sStatus = new string[2];
						
						sSQL[0] = "DELETE FROM CHR_VALUES_PROJECT WHERE (ORDER_ID =" + iObjID + ") AND (CL_ID =" + mcl_id + ") AND (CH_ID =" + mchr_id + ")";
						sSQL[1] = "INSERT INTO CHR_VALUES_PROJECT (ORDER_ID, CL_ID, CH_ID, CH_VALUE, LAST_EDITED_BY, LAST_EDITED_ON)" + 
							"VALUES (" + iObjID + "," + mcl_id  + "," + mchr_id + ", N'" +  oTools.CompileSQL(mchr_value) + "', N'" + oTools.CompileSQL(oTools.LoginName) + "', N'" + sDate + "')";
					}
					if(this.oTools.DB_Type == Shared.Enumerators.ControlData.DatabaseType.Oracle)
					{
						this.sSQL = new string[1];
						this.sStatus = new string[1];
				
						sSQL[0] = "exec UpdateProjectCharValue @mORDER_ID ="+oTools.CompileSQL(iObjID.ToString())+",@mCL_ID ="+mcl_id+",@mCHR_ID= " + mchr_id + ",@mCHR_VALUE =  N'" + oTools.CompileSQL(mchr_value.ToString()) + "',@mLAST_EDITED_BY =  N'" + oTools.CompileSQL(oTools.LoginName) + "',@mLAST_EDITED_ON=  N'" + sDate + "'" ;
					}

					iRet= oTools.ExecuteSQL(oTools.Native, this.sSQL, ref this.sStatus, ref sErr);
					if (iRet == -1)
					{
						goto label;
					}

					if (mchr_value.ToString()=="''") 
						xtlProperty.FindNodeByFieldValue("CH_ID", mchr_id)["CH_VALUE"]="";
					else 
						xtlProperty.FindNodeByFieldValue("CH_ID", mchr_id)["CH_VALUE"]=mchr_value.ToString();
				}
				catch (Exception ex)
				{
					sErr = ex.Message;
					try
					{
						oTools.ErrorLog(ex.ToString(), ex.Message,"",this.Name,"CustomProperties");
					}
					catch
					{}
				}
				iRet =1;
			}
			label:
			return iRet;
		}
		#endregion

		#region UpdateWBSProperty
		/// <summary>
		/// WBS save through UpdateWBSCharValue. Ids of 0 or below show a warning and return -1
		/// before any database work.
		/// </summary>
		private int UpdateWBSProperty(int iObjID, int mcl_id, int mchr_id, string mchr_value, ref string sErr)
		{
			iRet=-1;
			this.sSQL=new string[1];
			this.sStatus = new string[1];
			if(iObjID <= 0 || mcl_id <= 0 || mchr_id <= 0)
			{
				MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_6311"), 510033, true),oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
			else
			{
				try
				{
					iRet = oTools.GetDate(ref sDate, ref sErr);
					if (iRet == -1)
					{
						MessageBox.Show(sErr,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
						goto label;
					}
				
					this.sSQL[0] = "exec UpdateWBSCharValue @mWBS_ID ="+oTools.CompileSQL(iObjID.ToString())+",@mCL_ID ="+mcl_id+",@mCHR_ID= " + mchr_id + ",@mCHR_VALUE =  N'" + oTools.CompileSQL(mchr_value.ToString()) + "',@mLAST_EDITED_BY =  N'" + oTools.CompileSQL(oTools.LoginName) + "',@mLAST_EDITED_ON=  N'" + sDate + "'" ;
					iRet=oTools.ExecuteSQL(oTools.Native, this.sSQL, ref this.sStatus, ref this.rsErr);
					if (iRet==-1)
					{
						MessageBox.Show(sErr,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
						goto label;
					}

					if (mchr_value.ToString()=="''") 
						xtlProperty.FindNodeByFieldValue("CH_ID", mchr_id)["CH_VALUE"]="";
					else 
						xtlProperty.FindNodeByFieldValue("CH_ID", mchr_id)["CH_VALUE"]=mchr_value.ToString();
					iRet =1;
				}
				catch
				{
				}
			}
			label:
			return iRet;
		}
		#endregion

		#region	UpdateTaskProperty
		/// <summary>
		/// Task save. MSSQL deletes and inserts in CHR_VALUES_TASK. The Oracle branch writes
		/// sSQL[0] into whatever array sSQL already holds. Exceptions are swallowed and return -1.
		/// </summary>
		private int UpdateTaskProperty(int iObjID, int mcl_id, int mchr_id, string mchr_value, ref string sErr)
		{
			iRet=-1;
			
			try
			{
				iRet = oTools.GetDate(ref sDate, ref sErr);
				if (iRet == -1)
				{
					MessageBox.Show(sErr,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
					goto label;
				}
				if(this.oTools.DB_Type == Shared.Enumerators.ControlData.DatabaseType.MSSQL)
				{
					this.sSQL = new string[2];
					this.sStatus = new string[2];
					
					sSQL[0] = "DELETE FROM CHR_VALUES_TASK WHERE (TASK_ID =" + iObjID + ") AND (CL_ID =" + mcl_id + ") AND (CH_ID =" + mchr_id + ")";
					sSQL[1] = "INSERT INTO CHR_VALUES_TASK (TASK_ID, CL_ID, CH_ID, CH_VALUE,LAST_EDITED_BY,LAST_EDITED_ON) VALUES (" + iObjID + "," + mcl_id  + "," + mchr_id + ", N'" +  oTools.CompileSQL(mchr_value) + "', N'" + oTools.CompileSQL(oTools.LoginName) + "', N'" + sDate + "')";
				}
				if(this.oTools.DB_Type == Shared.Enumerators.ControlData.DatabaseType.Oracle)
				{
					this.sSQL[0] = "exec UpdateTaskCharValue @mTASK_ID = N'"+oTools.CompileSQL(iObjID.ToString())+"',@mCL_ID ="+mcl_id+",@mCHR_ID= "+mchr_id+",@mCHR_VALUE =  N'"+oTools.CompileSQL(mchr_value.ToString())+"',@mLAST_EDITED_BY =  N'"+oTools.CompileSQL(oTools.LoginName)+"',@mLAST_EDITED_ON=  N'"+oTools.CompileSQL(sDate)+"'";
				}
				iRet=oTools.ExecuteSQL(oTools.Native, this.sSQL, ref this.sStatus, ref this.rsErr);
				if (iRet == -1)
				{
					MessageBox.Show(sErr,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
					goto label;
				}
				if (mchr_value.ToString()=="''") 
					xtlProperty.FindNodeByFieldValue("CH_ID", mchr_id)["CH_VALUE"]="";
				else 
					xtlProperty.FindNodeByFieldValue("CH_ID", mchr_id)["CH_VALUE"]=mchr_value.ToString();
				iRet =1;
			}
			catch
			{
			}
			label:
				return iRet;
		}
		#endregion

		#region UpdateDocumentProperty
		/// <summary>
		/// Document save into CHR_VALUES_DOC. The date is reformatted before the GetDate result is
		/// checked; an unparsable sDate throws into the empty catch, and -1 is returned.
		/// </summary>
		private int UpdateDocumentProperty(int iObjID, int mcl_id, int mchr_id, string mchr_value, ref string sErr)
		{
			iRet = -1;
			this.sSQL = new string[2];
			this.sStatus = new string[2];
			try
			{
				iRet = oTools.GetDate(ref sDate, ref sErr);
				sDate=Convert.ToDateTime(sDate).ToString("yyyy/MM/dd HH:mm",System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
				if (iRet == -1)
				{
					MessageBox.Show(sErr,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
					goto label;
				}
				
				// Unlike the other MSSQL paths, the delete and insert run as two ExecuteSQL calls.
				// A failed delete throws before the insert. The negative result is returned from
				// the empty catch.
				if(this.oTools.DB_Type == Shared.Enumerators.ControlData.DatabaseType.MSSQL)
				{
					this.sSQL = new string[1];
					this.sStatus = new string[1];

					this.sSQL[0] = "DELETE FROM CHR_VALUES_DOC WHERE (IDOC_ID = " + iObjID + ") AND (CL_ID =" + mcl_id + ") AND ( CH_ID =" + mchr_id + ")";
					this.iRet = oTools.ExecuteSQL(oTools.Native, this.sSQL, ref this.sStatus, ref this.rsErr );
					if (this.iRet < 0)
					{
						throw new Exception(this.rsErr);
					}
					sSQL = new string[1];
					sStatus = new string[1];

					sSQL[0] = "INSERT INTO CHR_VALUES_DOC (IDOC_ID, CL_ID, CH_ID, CH_VALUE, LAST_EDITED_BY,LAST_EDITED_ON)" + "  VALUES (" + oTools.CompileSQL(iObjID.ToString()) + "," + mcl_id + "," + mchr_id + ", N'" + oTools.CompileSQL(mchr_value.ToString()) + "', N'" + oTools.CompileSQL(oTools.LoginName) + "', N'" + oTools.CompileSQL(sDate) + "')" ;
					this.iRet = oTools.ExecuteSQL(oTools.Native, this.sSQL, ref this.sStatus, ref this.rsErr );
					if (this.iRet < 0)
					{
						throw new Exception(this.rsErr);
					}
				}
				else
				{
					this.sSQL = new string[1];
					this.sStatus = new string[1];
					sSQL[0] = "exec UpdateDocCharValue @mIDOC_ID = N'" + oTools.CompileSQL(iObjID.ToString()) + "',@mCL_ID =" + mcl_id + ",@mCHR_ID= " + mchr_id + ",@mCHR_VALUE =  N'" + oTools.CompileSQL(mchr_value.ToString()) + "',@mLAST_EDITED_BY =  N'" + oTools.CompileSQL(oTools.LoginName) + "',@mLAST_EDITED_ON=  N'"+oTools.CompileSQL(sDate)+"'";
					this.iRet = oTools.ExecuteSQL(oTools.Native, this.sSQL, ref this.sStatus, ref this.rsErr );
				}

				if (this.iRet == -1)
				{
					MessageBox.Show(sErr,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
					goto label;
				}

				if (mchr_value.ToString() == "''") 
					xtlProperty.FindNodeByFieldValue("CH_ID", mchr_id)["CH_VALUE"]="";
				else 
					xtlProperty.FindNodeByFieldValue("CH_ID", mchr_id)["CH_VALUE"] = mchr_value.ToString();
				iRet = 1;
			}
			catch
			{
			}
			label:
				return iRet;
		}
		#endregion

		#region UpdatePartProperty
		/// <summary>
		/// Part save keyed by part number sPCode. The value sent to UpdatePartCharValue is trimmed,
		/// while the grid node receives it untrimmed.
		/// </summary>
		private int UpdatePartProperty(int iObjID, string sPCode, int mcl_id, int mchr_id, string mchr_value, ref string sErr)
		{
			iRet=-1;
			string sSqlQuery="";
			this.sSQL=new string[1];
			this.sStatus = new String[1];
			
			try
			{
				iRet = oTools.GetDate(ref sDate, ref sErr);
				if (iRet == -1)
				{
					MessageBox.Show(sErr,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
					goto label;
				}
				sSqlQuery="exec UpdatePartCharValue  @mCL_ID ="+mcl_id+", @mCH_ID ="+mchr_id+", @mPART_NUMBER = N'"+oTools.CompileSQL(sPCode)+"', @mCH_VALUE = N'"+oTools.CompileSQL(mchr_value.Trim())+"', @mLAST_EDITED_BY = N'"+oTools.CompileSQL(oTools.LoginName)+"', @mLAST_EDITED_ON = N'"+sDate+"'";
			
				sSQL[0]=sSqlQuery;
				iRet=oTools.ExecuteSQL(oTools.Native, this.sSQL, ref this.sStatus, ref this.rsErr);
				if (iRet == -1)
				{
					goto label;
				}
				if (mchr_value.ToString()=="''") 
					xtlProperty.FindNodeByFieldValue("CH_ID", mchr_id)["CH_VALUE"]="";
				else 
					xtlProperty.FindNodeByFieldValue("CH_ID", mchr_id)["CH_VALUE"]=mchr_value.ToString();
				iRet =1;
			}
			catch(Exception ex)
			{
				rsErr = ex.Message;
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message,"",this.Name,"CustomProperties");
				}
				catch
				{}
			}
			label:
				return iRet;
		}
		#endregion

		#region UpdateOrderSystemProperty
		/// <summary>
		/// The MSSQL delete removes this class and characteristic for the order, system and
		/// sPartGroupCode, then inserts one row for them.
		/// </summary>
		private int UpdateOrderSystemProperty(int iObjID, int iOrderId, int iSystemId, string sPartGroupCode, int mcl_id, int mchr_id, string mchr_value, ref string sErr)
		{
			// OrderSystem save. iObjID is received but the statements use iOrderId, iSystemId and
			// sPartGroupCode.
			iRet=-1;
			string sSqlQuery="";
			this.sSQL = new string[1];
			this.sStatus = new String[1];
			
			try
			{
				iRet = oTools.GetDate(ref sDate, ref sErr);
				if (iRet == -1)
				{
					MessageBox.Show(sErr,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
					goto label;
				}
				if(this.oTools.DB_Type == Shared.Enumerators.ControlData.DatabaseType.MSSQL)
				{
					this.sSQL = new string[2];
					this.sStatus = new string[2];
					
					sSQL[0] = "DELETE FROM CHR_VALUES_ORDER_SI WHERE (ORDER_ID =" + iOrderId + ") AND (SI_ID = " + iSystemId + " ) AND (PART_GROUP = N'" + oTools.CompileSQL(sPartGroupCode) + "') AND (CL_ID =" + mcl_id + ") AND (CH_ID =" + mchr_id + ")";
					sSQL[1] = "INSERT INTO CHR_VALUES_ORDER_SI (ORDER_ID, SI_ID, PART_GROUP, CL_ID, CH_ID, CH_VALUE, LAST_EDITED_BY, LAST_EDITED_ON) VALUES (" + iOrderId + "," + iSystemId + ", N'" + oTools.CompileSQL(sPartGroupCode) + "'," + mcl_id + "," + mchr_id + ", N'" + oTools.CompileSQL(mchr_value) + "', N'" + oTools.CompileSQL(oTools.LoginName) + "', N'" + sDate + "')";
				}
				if(this.oTools.DB_Type == Shared.Enumerators.ControlData.DatabaseType.Oracle)
				{
					sSQL = new string[1];
					this.sStatus = new string[1];
					sSqlQuery="exec UpdateOrderSystemCharValue  @mORDER_ID=" + iOrderId + ", @mSI_ID =" + iSystemId + ", @mCL_ID ="+mcl_id+", @mCH_ID ="+mchr_id+", @mPART_GROUP= N'" + oTools.CompileSQL(sPartGroupCode) + "', @mCH_VALUE = N'" + oTools.CompileSQL(mchr_value) + "', @mLAST_EDITED_BY = N'" + oTools.CompileSQL(oTools.LoginName) + "', @mLAST_EDITED_ON = N'" + sDate + "'";
					
					sSQL[0]=sSqlQuery;
				}
				iRet=oTools.ExecuteSQL(oTools.Native, this.sSQL, ref this.sStatus, ref this.rsErr);
				if (iRet == -1)
				{
					goto label;
				}
				if (mchr_value.ToString()=="''") 
					xtlProperty.FindNodeByFieldValue("CH_ID", mchr_id)["CH_VALUE"]="";
				else 
					xtlProperty.FindNodeByFieldValue("CH_ID", mchr_id)["CH_VALUE"]=mchr_value.ToString();
				iRet =1;
			}
			catch(Exception ex)
			{
				rsErr = ex.Message;
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message,"",this.Name,"CustomProperties");
				}
				catch
				{}
			}
			label:
				return iRet;
		}
		#endregion

		#region UpdateOrderLineItemProperty
		/// <summary>
		/// Line-item save into CHR_VALUES_ORDER, keyed by order, line item, class and
		/// characteristic. Exceptions put their text in rsErr and return -1.
		/// </summary>
		private int UpdateOrderLineItemProperty(int iOrderId, int iLineItemid, int mcl_id, int mchr_id, string mchr_value, ref string sErr)
		{
			iRet=-1;
			string sSqlQuery="";
			this.sSQL = new string[1];
			this.sStatus = new String[1];
			try
			{
				this.iRet = oTools.GetDate(ref this.sDate, ref sErr);
				if (this.iRet == -1)
				{
					MessageBox.Show(sErr,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
					goto label;
				}
				if(this.oTools.DB_Type == Shared.Enumerators.ControlData.DatabaseType.MSSQL)
				{
					this.sSQL = new string[2];
					this.sStatus = new string[2];
					
					sSQL[0] = "DELETE FROM CHR_VALUES_ORDER WHERE (ORDER_ID =" + iOrderId + ") AND (LINE_ITEM_ID =" + iLineItemid + ") AND (CL_ID =" + mcl_id + ") AND (CH_ID =" + mchr_id + ")";
					sSQL[1] = "INSERT INTO CHR_VALUES_ORDER (ORDER_ID, LINE_ITEM_ID, CL_ID, CH_ID, CH_VALUE, LAST_EDITED_BY, LAST_EDITED_ON)VALUES (" + iOrderId + "," + iLineItemid + "," + mcl_id + "," + mchr_id  + ", N'" + oTools.CompileSQL(mchr_value) + "', N'" + oTools.CompileSQL(oTools.LoginName) + "', N'" + sDate + "')";
				}
				if(this.oTools.DB_Type == Shared.Enumerators.ControlData.DatabaseType.Oracle)
				{
					sSqlQuery="exec UpdateOrderCharValue  @mORDER_ID=" + iOrderId + ", @mLINE_ITEM_ID =" + iLineItemid + ", @mCL_ID ="+mcl_id+", @mCHR_ID =" + mchr_id +", @mCHR_VALUE = N'" + oTools.CompileSQL(mchr_value) + "', @mLAST_EDITED_BY = N'" + oTools.CompileSQL(oTools.LoginName) + "', @mLAST_EDITED_ON = N'" + this.sDate + "'";
					sSQL[0]=sSqlQuery;
				}
				iRet = this.oTools.ExecuteSQL(oTools.Native, this.sSQL, ref this.sStatus, ref this.rsErr);
				if (iRet == -1)
				{
					goto label;
				}
				if (mchr_value.ToString()=="''") 
					xtlProperty.FindNodeByFieldValue("CH_ID", mchr_id)["CH_VALUE"]="";
				else 
					xtlProperty.FindNodeByFieldValue("CH_ID", mchr_id)["CH_VALUE"]=mchr_value.ToString();
				iRet =1;
			}
			catch(Exception ex)
			{
				rsErr = ex.Message;
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message,"",this.Name,"CustomProperties");
				}
				catch
				{}
			}
			label:
				return iRet;
		}
		#endregion

		#region	SelectEditor
		/// <summary>
		/// Each of these grid events reruns SelectEditor, so the value column's editor and edit
		/// lock match the row now selected. The result code is not acted on.
		/// </summary>
		private void xtlProperty_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
		{
			iRet= SelectEditor(ref this.rsErr);
			if(iRet <0)
			{}
		}

		private void xtlProperty_Enter(object sender, System.EventArgs e)
		{
			iRet = SelectEditor(ref this.rsErr);
			if(iRet < 0)
			{}
		}

		private void xtlProperty_Click(object sender, System.EventArgs e)
		{
			iRet = SelectEditor(ref this.rsErr);
			if(iRet < 0)
			{}
		}

		private void xtlProperty_SelectionChanged(object sender, System.EventArgs e)
		{
			iRet= SelectEditor(ref this.rsErr);
			if(iRet < 0)
			{}
		}

		private void xtlProperty_FontChanged(object sender, System.EventArgs e)
		{
			iRet = SelectEditor(ref this.rsErr);
		}

		private void xtlProperty_FocusedColumnChanged(object sender, DevExpress.XtraTreeList.FocusedColumnChangedEventArgs e)
		{
			iRet = SelectEditor(ref this.rsErr);
		}

		/// <summary>
		/// Picks the editor for the CH_VALUE column from the first selected node, since
		/// multi-select is on. It returns 1 when an editor or lock was applied and -1 when the grid
		/// has no nodes or selection, or when a conversion throws.
		/// </summary>
		private int SelectEditor(ref string rsErr)
		{
			iRet = -1;
			int iDataType=0;
			int iDataWidth =0;

			try
			{
			//---Clear Editor
			iEditPermit = 0;
			iViewPermit = 0;

			// The editor is cleared first, so a row whose data type matches no branch below keeps
			// no editor from the previous row.
			xtlProperty.Columns["CH_VALUE"].ColumnEdit=null;

			if(this.xtlProperty.Nodes.Count < 1)
				goto label;
			if(this.xtlProperty.Selection.Count < 1)
				goto label;

			// An empty view_permit counts as 1. An empty edit_permit or a value of 1 gives edit
			// permit 1; any other value is taken as it is, so 2 also counts as editable below.
			if(this.xtlProperty.Selection[0]["view_permit"].ToString() == "")
			{
				iViewPermit = 1;
			}
			else
			{
				iViewPermit = System.Convert.ToInt32(this.xtlProperty.Selection[0]["view_permit"].ToString());
			}
			if(this.xtlProperty.Selection[0]["edit_permit"].ToString() == string.Empty ||System.Convert.ToInt32(this.xtlProperty.Selection[0]["edit_permit"].ToString()) == 1)
			{
				iEditPermit = 1;
				string propName = this.xtlProperty.Selection[0]["CAPTION"].ToString();
				int iDataType1 = System.Convert.ToInt32(this.xtlProperty.Selection[0]["DATA_TYPE"].ToString());
			}
			else
			{
				iEditPermit = System.Convert.ToInt32(this.xtlProperty.Selection[0]["edit_permit"].ToString());
				string propName = this.xtlProperty.Selection[0]["CAPTION"].ToString();
				int iDataType1 = System.Convert.ToInt32(this.xtlProperty.Selection[0]["DATA_TYPE"].ToString());
			}

			// Rows without edit permission lock the whole value column; it stays locked until a
			// focused row reaches one of the type branches below.
			if(iEditPermit <= 0)
			{
				xtlProperty.Columns["CH_VALUE"].OptionsColumn.AllowEdit = false;
				xtlProperty.Columns["CH_VALUE"].ColumnEdit = null;
				iRet=1;
				goto label;
			}

			iDataType = Convert.ToInt32(this.xtlProperty.Selection[0]["DATA_TYPE"].ToString());
			iDataWidth = Convert.ToInt32(this.xtlProperty.Selection[0]["DATA_WIDTH"].ToString());

			// Type 1 is text capped at DATA_WIDTH characters. Type 0 is a spin editor bounded by
			// the width, and type 3 a date editor. Other types get no editor.
			if(iDataType == 1)
			{
				this.riTextEdit.MaxLength = iDataWidth;
				xtlProperty.Columns["CH_VALUE"].OptionsColumn.AllowEdit = true;
				xtlProperty.Columns["CH_VALUE"].ColumnEdit = riTextEdit;
				if (iEditPermit == 0)
				{
					xtlProperty.Columns["CH_VALUE"].OptionsColumn.AllowEdit = false;
				}
				else
				{
					xtlProperty.Columns["CH_VALUE"].OptionsColumn.AllowEdit = true;
				}
			}
			else if(iDataType == 0)
			{
				// For DATA_WIDTH 3, MaxValue is 10^3 - 1 = 999 and MinValue is 0 - (10^2 - 1) =
				// -99, so the negative range has one digit fewer.
				riNumberEdit.MaxValue = Convert.ToDecimal(Math.Pow(10.0, Convert.ToDouble(iDataWidth)) - 1);
				riNumberEdit.MinValue = decimal.Zero - Convert.ToDecimal(Math.Pow(10.0,Convert.ToDouble(iDataWidth-1)) - 1);
				xtlProperty.Columns["CH_VALUE"].OptionsColumn.AllowEdit = true;
				xtlProperty.Columns["CH_VALUE"].ColumnEdit = riNumberEdit;
				if (iEditPermit == 0)
				{
					xtlProperty.Columns["CH_VALUE"].OptionsColumn.AllowEdit = false;
				}
				else
				{
					xtlProperty.Columns["CH_VALUE"].OptionsColumn.AllowEdit = true;
				}
			}
			else if(iDataType == 3)
			{
				xtlProperty.Columns["CH_VALUE"].OptionsColumn.AllowEdit = true;
				xtlProperty.Columns["CH_VALUE"].ColumnEdit = riDateEdit;
				if (iEditPermit == 0)
				{
					xtlProperty.Columns["CH_VALUE"].OptionsColumn.AllowEdit = false;
				}
				else
				{
					xtlProperty.Columns["CH_VALUE"].OptionsColumn.AllowEdit = true;
				}
			}

			//---Check whether that component has LOV editor
			if(Convert.ToInt32(this.xtlProperty.Selection[0]["LOV"].ToString()) == 1)
			{
				// LOV rows replace the type editor with a read-only button editor. The value can
				// then be changed only through the dialog opened by its button.
				this.riButtonEdit.ReadOnly = true;
				xtlProperty.Columns["CH_VALUE"].ColumnEdit = riButtonEdit;
			}
			}
			catch(Exception ex)
			{
				rsErr = ex.Message;
				iRet = -1;
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message,"",this.Name,"CustomProperties");
				}
				catch
				{}
				goto label;
			}
			iRet = 1;
			label:
				return iRet;
		}
		#endregion
	
		#endregion

		#region	Display
		private void riTextEdit_Enter(object sender, System.EventArgs e)
		{
			
		}
		#endregion

		#region	Close
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion

		#region	Save
		/// <summary>
		/// Save runs in two passes over a copy of table 0. Every row is checked first, so an
		/// invalid row stops the save before anything is written. Then each non-empty value is
		/// written. The first failing write stops the loop, and earlier writes stay in the
		/// database.
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			try
			{
				iRet = -1;
				// With no tables there is nothing to save, so this counts as success and the form
				// hides.
				if(this.oDs.Tables.Count < 1)
				{
					iRet = 1;
					this.iCanUpdate = 1;
					goto label;
				}
				this.iCanUpdate = -1;

				DataSet dstemp;
				// Copy plus AcceptChanges gives the write loop a snapshot that the Update methods'
				// node writes into the live grid do not change.
				dstemp=this.oDs.Copy();
				dstemp.AcceptChanges();

				//--Pre Validation
				foreach(DataRow dr in dstemp.Tables[0].Rows)
				{
					this.iMandatory = System.Convert.ToInt32(dr["MANDATORY"].ToString());
					// Here any value other than empty or 1 counts as not editable, so the
					// mandatory check below skips those rows.
					if(dr["edit_permit"].ToString().Trim() == "" || System.Convert.ToInt32(dr["edit_permit"].ToString()) == 1)
					{
						iEditPermit = 1;
					}
					else
					{
						iEditPermit = 0;
					}

					// For MANDATORY 1, CH_VALUE "" and edit permit 1, the loop stops with the
					// mandatory-value message. A restricted row holds "<View Restricted>", which
					// is not empty and passes.
					if(iMandatory == 1 && dr["CH_VALUE"].ToString() == string.Empty && this.iEditPermit == 1)
					{
						this.sErr = this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_6394"), 510034, true);
						iRet = -1;
						goto label;
					}
					
					this.mcl_id = 0;
					this.mchr_id = 0;
					this.mchr_value = "";
					this.mcl_id = System.Convert.ToInt32(dr["CL_ID"].ToString());
					this.mchr_id = System.Convert.ToInt32(dr["CH_ID"].ToString());
					this.mchr_value = dr["CH_VALUE"].ToString();
					// Type checks run only on non-empty values the user may view (the save skips
					// the marker text). Type 1 is checked for length, 2 for numeric text and 3 for
					// a date. Type 0 gets no check here.
					if(this.mchr_value != "" && this.mchr_value != "<View Restricted>")
					{
						int iDataType = Convert.ToInt32(dr["DATA_TYPE"].ToString());
						int iDataWidth = Convert.ToInt32(dr["DATA_WIDTH"].ToString());
						
						if(iDataType == 1)
						{
							if(mchr_value.Length > iDataWidth)
							{
								this.sErr = this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_5671"), 510034, true);
								iRet = -1;
								goto label;
							}
						}
						if(iDataType == 2)
						{
							if(!Shared.Tools.IsNumeric(this.mchr_value))
							{
								this.sErr = this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_6323"), 510034, true);
								iRet = -1;
								goto label;
							}
						}
						if(iDataType == 3)
						{
							if(!Shared.Tools.IsDate(this.mchr_value))
							{
								this.sErr = this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_6302"), 510034, true);
								iRet = -1;
								goto label;
							}
						}
					}
				}

				if(iDocumentTypeUPD != 1)
				{
					//--Updation
					foreach(DataRow dr in dstemp.Tables[0].Rows)
					{
						this.mcl_id = 0;
						this.mchr_id = 0;
						this.mchr_value = "";
						this.mcl_id = System.Convert.ToInt32(dr["CL_ID"].ToString());
						this.mchr_id = System.Convert.ToInt32(dr["CH_ID"].ToString());
						this.mchr_value = dr["CH_VALUE"].ToString();


						// The marker text and empty values are skipped. A value the user clears is
						// therefore not written, and the stored value stays as it was.
						if(mchr_value == "<View Restricted>")
						{
							mchr_value = "";
						}
						if(mchr_value == "") 
						{
							continue;
						}

						// Each object kind calls its own Update method with the ids its
						// constructor set. A kind that matches no test writes nothing but still
						// counts as saved.
						if (this.sObjectType == "Document")
						{
							iRet = UpdateDocumentProperty(iObjID, this.mcl_id, this.mchr_id, this.mchr_value, ref sErr);
							if(iRet<0)
							{
								goto label;
							}
						}

						if(sObjectType == "Task")
						{
							iRet = UpdateTaskProperty(iObjID, this.mcl_id, this.mchr_id, this.mchr_value, ref sErr);
							if(iRet < 0)
							{
								goto label;
							}
						}
						if(sObjectType.ToUpper() == "WBS")
						{
							iRet=UpdateWBSProperty(iWBSId, this.mcl_id, this.mchr_id, this.mchr_value, ref this.sErr);
							if (iRet<0)
							{
								goto label;
							}
						}

						if(sObjectType.ToUpper() == "ORDERLINEITEM")
						{
							iRet=UpdateOrderLineItemProperty(iOrderId, iLineItem_ID, this.mcl_id, this.mchr_id, this.mchr_value, ref this.sErr);
							if(iRet<0)
							{
								goto label;
							}
						}
				
						if(sObjectType.ToUpper() == "ORDER")
						{
							iRet=UpdateProjectProperty(iOrderId,  this.mcl_id, this.mchr_id, this.mchr_value, ref this.sErr);
							if(iRet<0)
							{
								goto label;
							}
						}
						if(sObjectType.ToUpper() == "ORDERSYSTEM")
						{
							iRet = UpdateOrderSystemProperty(iObjID, iOrderId, iSystemId, sPartGroupCode, this.mcl_id, this.mchr_id, this.mchr_value, ref sErr);
							if(iRet<0)
							{
								goto label;
							}
						}

						if(this.sObjectType == "Part")
						{
							iRet=UpdatePartProperty(iObjID, this.sPCode, this.mcl_id, this.mchr_id, this.mchr_value, ref sErr);
							if (iRet<0)
							{
								goto label;
							}
						}
					}
				}
				
				// The grid is rebound to a fresh copy of the snapshot, so what it shows is the
				// pre-write values with the edits the user made.
				this.xtlProperty.DataSource = null;
				this.oDs = null;
				this.oDs = dstemp.Copy();
				this.xtlProperty.DataSource = this.oDs.Tables[0].DefaultView;
				this.xtlProperty.KeyFieldName = "Ch_ID";
			}
			catch(Exception ex)
			{
				sErr = ex.Message;
				iRet = -1;
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message,"",this.Name,"CustomProperties");
				}
				catch
				{}
				goto label;
			}
			// The form is hidden, not closed, so it stays undisposed and CanBeUpdated remains
			// readable after Save.
			iRet = 1;
			this.iCanUpdate = 1;
			label:
			if (iRet < 0)
			{
				// A failure with empty sErr, such as an Update method that set only rsErr, ends
				// without any message.
				if(this.sErr !="")
				{
					MessageBox.Show(this.sErr,this.oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
				}
			}
			else
			{
				this.Hide();
			}
		}
		#endregion
		
   		/// <summary>
   		/// Commits each changed cell into the bound DataRow at once, so the dataset Save copies
   		/// holds the edit even while the cell still has focus.
   		/// </summary>
   		private void xtlProperty_CellValueChanged(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
		{
			xtlProperty.EndCurrentEdit();
		}

		private void button1_Click()
		{	
		}
		
		
		
		/// <summary>
		/// Opens the list of values for the first selected characteristic when its LOV flag is 1;
		/// other rows are ignored. The query goes into sSQL[0] of the array already in sSQL.
		/// </summary>
		private void btnLOV_Click(object sender, System.EventArgs e)
		{
			DataSet odsLOV=new DataSet();
			iRet=-1;

			if(this.xtlProperty.Selection.Count < 1)
				return;

			if(Convert.ToInt32(this.xtlProperty.Selection[0]["LOV"].ToString()) == 1)
			{
				try
				{
					this.mchr_id = Convert.ToInt32(this.xtlProperty.Selection[0]["CH_ID"].ToString());
					this.sSQL[0] = "*,SELECT LOV.LOV_DESCR, LOV.LOV_ID,LOV_VALUE FROM LOV where CH_ID = " + mchr_id ;
					iRet = oTools.GetData(oTools.Native, this.sSQL, ref odsLOV, ref this.sErr);
					if(iRet<0)
					{
						goto label;
					}
					// A characteristic flagged for LOV but with no LOV rows shows the no-values
					// message, and no dialog opens.
					if(odsLOV.Tables.Count >0 && odsLOV.Tables[0].Rows.Count >0)
					{}
					else
					{
						iRet=-1;
						this.sErr=this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_6479"), 510035, true);
						goto label;
					}

					// The field is cleared before the test, so every click builds a new dialog for
					// the current characteristic.
					fLOVSelect = null;
					if (fLOVSelect == null)
					{
						fLOVSelect = new frmLOVSelect(ref this.oTools, mchr_id, ref this.sLOVValue);
					}
					else
					{
						if (fLOVSelect.IsDisposed)
						{
							fLOVSelect = new frmLOVSelect(ref this.oTools, mchr_id, ref this.sLOVValue);
						}
					}
					fLOVSelect.ShowDialog();
					// An empty pick leaves the cell unchanged. Otherwise the value goes into the
					// first selected node and is committed at once.
					if(fLOVSelect.LOVValue !="")
					{
						xtlProperty.Selection[0]["ch_value"] = fLOVSelect.LOVValue;
						xtlProperty.EndCurrentEdit();
					}
				}
				catch(Exception Exp)
				{
					sErr=Exp.Message;
					try
					{
						oTools.ErrorLog(Exp.ToString(), Exp.Message,"",this.Name,"CustomProperties");
					}
					catch
					{}
				}
				// Exceptions from the query or dialog are logged but not shown, because iRet is
				// set to 1 here before the label.
				iRet=1;
				label:
					if(iRet<0)
					{
						if (this.sErr !="") 
						{
							MessageBox.Show(this.sErr,this.oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning); 
						}
						else
						{
						}
					}
			}
		}

		/// <summary>
		/// The button inside the LOV cell editor runs the same path as the LOV button.
		/// </summary>
		private void riButtonEdit_Click(object sender, System.EventArgs e)
		{
			btnLOV_Click(sender, e);
		}

		#region Updation_of_Default_value_to_Chr_values(ref DataSet roDs, ref string rsErr)
		/// <summary>
		/// Fills in permits and values in two passes. Pass one turns null or empty permits into 1
		/// and writes "&lt;View Restricted&gt;" into rows whose view permit is 0. Pass two puts the
		/// trimmed default into rows whose value is still blank. A dataset with no tables or rows
		/// is returned untouched with 1.
		/// </summary>
		private int Updation_of_Default_value_to_Chr_values(ref System.Data.DataSet roDs, ref string rsErr)
		{
			iRet = -1;

			try
			{

				if (roDs.Tables.Count > 0 && roDs.Tables[0].Rows.Count > 0)
				{
					foreach(DataRow dr in roDs.Tables[0].Rows)
					{
						if(dr["view_permit"] == DBNull.Value || dr["view_permit"].ToString() =="")
						{
							dr["view_permit"] = 1;
						}
						if (dr["edit_permit"] == DBNull.Value || dr["edit_permit"].ToString() =="")
						{
							dr["edit_permit"] = 1;
						}
						// A view_permit that is not a number throws here, and the method returns
						// -1 with the lookup message in rsErr.
						if (Convert.ToInt32(dr["view_permit"].ToString().Trim()) == 0)
						{
							dr["ch_value"] = "<View Restricted>";
						}
					}
					roDs.AcceptChanges();
					// Runs after masking, so a restricted row already holds the marker and never
					// receives its default. For view permit 0, empty value and default "A", the
					// row ends as "<View Restricted>".
					foreach(DataRow dr in roDs.Tables[0].Rows)
					{
						if(dr["ch_value"].ToString().Trim() == "" && dr["default_value"].ToString().Trim() != "")
						{
							dr["ch_value"] = dr["default_value"].ToString().Trim();
						}
					}
					roDs.AcceptChanges();
				}
			}
			catch(Exception ex)
			{
				rsErr = ex.Message;
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message,"",this.Name,"CustomProperties");
				}
				catch
				{}
				goto label;
			}
			iRet = 1;

			label:
				if (iRet < 0)
					rsErr = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_5717"), 510036, true);

			return iRet;
		}
		#endregion

		/// <summary>
		/// Passes this form, with the executing module's file name and the form name, to
		/// Shared.CWEIManager.Initialise; its result is not acted on.
		/// </summary>
		private void frmPropertyValuesNew_Load(object sender, System.EventArgs e)
		{
			Shared.CWEIManager objCWEI = null;
			object objForm = null; 

			objCWEI = new Shared.CWEIManager(ref this.oTools);

			objForm = this;

			string sErrMsg = string.Empty;

			if(objCWEI.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref objForm, ref sErrMsg) == 1)
			{

			}
		}

		/// <summary>
		/// Disposes the designer container's components, then the form itself.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer setup. The column FieldNames bind to the dataset's CL_DESCR, CAPTION, CH_VALUE,
		/// MANDATORY, LOV, view_permit, edit_permit and type columns. The flag columns use a check
		/// editor mapping 1 and 0, and the grid events and buttons are wired to the handlers above.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPropertyValuesNew));
			this.xtlProperty = new DevExpress.XtraTreeList.TreeList();
			this.tlcClass = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcProperty = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcValue = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcMandatory = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.riCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.tlcLOV = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcViewRights = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcEditRights = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tclData_type = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tclData_Width = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tclDecimal_Width = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tclDefault_Value = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tclCL_ID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tclCH_ID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.riTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.riNumberEdit = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
			this.riDateEdit = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
			this.riButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.btnLOV = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.xtlProperty)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.riCheckEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.riTextEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.riNumberEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.riDateEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.riDateEdit.VistaTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.riButtonEdit)).BeginInit();
			this.SuspendLayout();
			// 
			// xtlProperty
			// 
			this.xtlProperty.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
				this.tlcClass,
				this.tlcProperty,
				this.tlcValue,
				this.tlcMandatory,
				this.tlcLOV,
				this.tlcViewRights,
				this.tlcEditRights,
				this.tclData_type,
				this.tclData_Width,
				this.tclDecimal_Width,
				this.tclDefault_Value,
				this.tclCL_ID,
				this.tclCH_ID,
				this.treeListColumn1});
			resources.ApplyResources(this.xtlProperty, "xtlProperty");
			this.xtlProperty.Name = "xtlProperty";
			this.xtlProperty.OptionsBehavior.PopulateServiceColumns = true;
			this.xtlProperty.OptionsMenu.EnableColumnMenu = false;
			this.xtlProperty.OptionsMenu.EnableFooterMenu = false;
			this.xtlProperty.OptionsSelection.MultiSelect = true;
			this.xtlProperty.OptionsView.ShowRoot = false;
			this.xtlProperty.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
				this.riTextEdit,
				this.riNumberEdit,
				this.riDateEdit,
				this.riCheckEdit,
				this.riButtonEdit});
			this.xtlProperty.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.xtlProperty_FocusedNodeChanged);
			this.xtlProperty.FocusedColumnChanged += new DevExpress.XtraTreeList.FocusedColumnChangedEventHandler(this.xtlProperty_FocusedColumnChanged);
			this.xtlProperty.SelectionChanged += new System.EventHandler(this.xtlProperty_SelectionChanged);
			this.xtlProperty.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.xtlProperty_CellValueChanged);
			this.xtlProperty.FontChanged += new System.EventHandler(this.xtlProperty_FontChanged);
			this.xtlProperty.Click += new System.EventHandler(this.xtlProperty_Click);
			this.xtlProperty.Enter += new System.EventHandler(this.xtlProperty_Enter);
			// 
			// tlcClass
			// 
			resources.ApplyResources(this.tlcClass, "tlcClass");
			this.tlcClass.FieldName = "CL_DESCR";
			this.tlcClass.Name = "tlcClass";
			this.tlcClass.OptionsColumn.AllowEdit = false;
			this.tlcClass.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcClass.OptionsColumn.ReadOnly = true;
			this.tlcClass.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcProperty
			// 
			resources.ApplyResources(this.tlcProperty, "tlcProperty");
			this.tlcProperty.FieldName = "CAPTION";
			this.tlcProperty.Name = "tlcProperty";
			this.tlcProperty.OptionsColumn.AllowEdit = false;
			this.tlcProperty.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcProperty.OptionsColumn.ReadOnly = true;
			this.tlcProperty.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcValue
			// 
			resources.ApplyResources(this.tlcValue, "tlcValue");
			this.tlcValue.FieldName = "CH_VALUE";
			this.tlcValue.Name = "tlcValue";
			this.tlcValue.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcValue.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcMandatory
			// 
			resources.ApplyResources(this.tlcMandatory, "tlcMandatory");
			this.tlcMandatory.ColumnEdit = this.riCheckEdit;
			this.tlcMandatory.FieldName = "MANDATORY";
			this.tlcMandatory.Name = "tlcMandatory";
			this.tlcMandatory.OptionsColumn.AllowEdit = false;
			this.tlcMandatory.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcMandatory.OptionsColumn.ReadOnly = true;
			this.tlcMandatory.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// riCheckEdit
			// 
			resources.ApplyResources(this.riCheckEdit, "riCheckEdit");
			this.riCheckEdit.Name = "riCheckEdit";
			this.riCheckEdit.ValueChecked = 1;
			this.riCheckEdit.ValueUnchecked = 0;
			// 
			// tlcLOV
			// 
			resources.ApplyResources(this.tlcLOV, "tlcLOV");
			this.tlcLOV.ColumnEdit = this.riCheckEdit;
			this.tlcLOV.FieldName = "LOV";
			this.tlcLOV.Name = "tlcLOV";
			this.tlcLOV.OptionsColumn.AllowEdit = false;
			this.tlcLOV.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcLOV.OptionsColumn.ReadOnly = true;
			this.tlcLOV.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcViewRights
			// 
			resources.ApplyResources(this.tlcViewRights, "tlcViewRights");
			this.tlcViewRights.ColumnEdit = this.riCheckEdit;
			this.tlcViewRights.FieldName = "view_permit";
			this.tlcViewRights.Name = "tlcViewRights";
			this.tlcViewRights.OptionsColumn.AllowEdit = false;
			this.tlcViewRights.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcViewRights.OptionsColumn.ReadOnly = true;
			this.tlcViewRights.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcEditRights
			// 
			resources.ApplyResources(this.tlcEditRights, "tlcEditRights");
			this.tlcEditRights.ColumnEdit = this.riCheckEdit;
			this.tlcEditRights.FieldName = "edit_permit";
			this.tlcEditRights.Name = "tlcEditRights";
			this.tlcEditRights.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcEditRights.OptionsColumn.ReadOnly = true;
			this.tlcEditRights.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tclData_type
			// 
			resources.ApplyResources(this.tclData_type, "tclData_type");
			this.tclData_type.FieldName = "DATA_TYPE";
			this.tclData_type.Name = "tclData_type";
			this.tclData_type.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tclData_type.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tclData_Width
			// 
			resources.ApplyResources(this.tclData_Width, "tclData_Width");
			this.tclData_Width.FieldName = "Data_Width";
			this.tclData_Width.Name = "tclData_Width";
			this.tclData_Width.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tclData_Width.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tclDecimal_Width
			// 
			resources.ApplyResources(this.tclDecimal_Width, "tclDecimal_Width");
			this.tclDecimal_Width.FieldName = "Decimal_Width";
			this.tclDecimal_Width.Name = "tclDecimal_Width";
			this.tclDecimal_Width.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tclDecimal_Width.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tclDefault_Value
			// 
			resources.ApplyResources(this.tclDefault_Value, "tclDefault_Value");
			this.tclDefault_Value.FieldName = "Default_Value";
			this.tclDefault_Value.Name = "tclDefault_Value";
			this.tclDefault_Value.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tclDefault_Value.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tclCL_ID
			// 
			resources.ApplyResources(this.tclCL_ID, "tclCL_ID");
			this.tclCL_ID.FieldName = "CL_ID";
			this.tclCL_ID.Name = "tclCL_ID";
			this.tclCL_ID.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tclCL_ID.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tclCH_ID
			// 
			resources.ApplyResources(this.tclCH_ID, "tclCH_ID");
			this.tclCH_ID.FieldName = "CH_ID";
			this.tclCH_ID.Name = "tclCH_ID";
			this.tclCH_ID.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tclCH_ID.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// treeListColumn1
			// 
			resources.ApplyResources(this.treeListColumn1, "treeListColumn1");
			this.treeListColumn1.FieldName = "treeListColumn1";
			this.treeListColumn1.Name = "treeListColumn1";
			this.treeListColumn1.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.treeListColumn1.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// riTextEdit
			// 
			resources.ApplyResources(this.riTextEdit, "riTextEdit");
			this.riTextEdit.Name = "riTextEdit";
			this.riTextEdit.Enter += new System.EventHandler(this.riTextEdit_Enter);
			// 
			// riNumberEdit
			// 
			resources.ApplyResources(this.riNumberEdit, "riNumberEdit");
			this.riNumberEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			this.riNumberEdit.Name = "riNumberEdit";
			// 
			// riDateEdit
			// 
			resources.ApplyResources(this.riDateEdit, "riDateEdit");
			this.riDateEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riDateEdit.Buttons"))))});
			this.riDateEdit.Name = "riDateEdit";
			this.riDateEdit.ShowToday = false;
			this.riDateEdit.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			// 
			// riButtonEdit
			// 
			resources.ApplyResources(this.riButtonEdit, "riButtonEdit");
			this.riButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			this.riButtonEdit.Name = "riButtonEdit";
			this.riButtonEdit.Click += new System.EventHandler(this.riButtonEdit_Click);
			// 
			// btnSave
			// 
			resources.ApplyResources(this.btnSave, "btnSave");
			this.btnSave.Name = "btnSave";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnClose
			// 
			resources.ApplyResources(this.btnClose, "btnClose");
			this.btnClose.Name = "btnClose";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// btnLOV
			// 
			resources.ApplyResources(this.btnLOV, "btnLOV");
			this.btnLOV.Name = "btnLOV";
			this.btnLOV.Click += new System.EventHandler(this.btnLOV_Click);
			// 
			// frmPropertyValuesNew
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.btnLOV);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.xtlProperty);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmPropertyValuesNew";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.frmPropertyValuesNew_Load);
			((System.ComponentModel.ISupportInitialize)(this.xtlProperty)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.riCheckEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.riTextEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.riNumberEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.riDateEdit.VistaTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.riDateEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.riButtonEdit)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
