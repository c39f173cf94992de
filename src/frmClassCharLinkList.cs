/*
 * Shows class-to-characteristic links in a DevExpress grid grouped by class name, with toolbar
 * actions to add, edit, mark obsolete, expand or collapse groups, and open help. FillGrid runs one
 * joined query through the shared Tools object into the form's DataSet and binds its first table;
 * Load, Add and Edit all call it to refresh the list. Add, Edit and Obsolete each run a permission
 * check first, through a CSecurity instance created on first use and kept in a field. Selection
 * changes switch the Edit and Obsolete buttons on or off from the number of selected rows and
 * their IS_OBSOLETE values. Obsolete runs UPDATE statements, then patches the rows in memory so
 * the grid changes without a reload.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Shared;
using WSecurity;
using WBizLogics;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;

using WMsg;

namespace CustomProperties
{
	/// <summary>
	/// Summary description for frmClassCharLinkList.
	/// </summary>
	public class frmClassCharLinkList : System.Windows.Forms.Form
	{
		/// <summary>
		/// Shared tools object handed in by the constructor; used for data access, SQL execution,
		/// messages, help and error logging.
		/// </summary>
		private Shared.Tools oTools = null;
		private System.Windows.Forms.ToolStrip TSUsers;
		private System.Windows.Forms.ToolStripButton btnAdd;
		private System.Windows.Forms.ToolStripButton btnEdit;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private DevExpress.XtraGrid.GridControl grdClassChar;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
		private DevExpress.XtraGrid.Views.Grid.GridView gvClasses;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn14;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn15;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit chkSelect;
		private DevExpress.XtraGrid.Columns.GridColumn gccharId;
		private DevExpress.XtraGrid.Columns.GridColumn gcCharName;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripButton btnExpandAll;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripButton btnCollapse;
		private System.Windows.Forms.ToolStripButton btnObsolete;
		private DevExpress.XtraGrid.Columns.GridColumn grdStatus;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
		private System.Windows.Forms.ToolStripButton tsbHelp;
        private DevExpress.XtraGrid.Columns.GridColumn grdInheritOnRevise;
        /// <summary>
        /// Reused by every FillGrid call through GetData's ref parameter; btnObsolete_Click edits
        /// the rows of its first table directly.
        /// </summary>
        private System.Data.DataSet oDs=new System.Data.DataSet(); 
		private string sOldValue = string.Empty;
		/// <summary>
		/// Created on the first permission check and reused by later checks.
		/// </summary>
		private CSecurity oCsecurity = null;
		/// <summary>
		/// Holds the result of the latest permission check; each handler resets it to false before
		/// checking again.
		/// </summary>
		private bool  bSecurity= false;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// InitializeComponent wires the Load handler, and Load uses oTools, so oTools must be set
		/// before the form is shown.
		/// </summary>
		public frmClassCharLinkList(ref Shared.Tools roTools)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			oTools = roTools;
		}

		/// <summary>
		/// Loads the grid, then initialises the WEI manager, passing the module name, the form name
		/// and this form as the parent.
		/// </summary>
		private void frmClassCharLinkList_Load(object sender, System.EventArgs e)
		{
			int iRetVal = -1;
			string sErrMsg = String.Empty;

			try
			{
				//Fills GridContro
				iRetVal = FillGrid();

				// Only -1 counts as failure. A return of 0 (no rows) still goes on to the WEI
				// setup. FillGrid has already shown a message, so the bare exception serves only
				// to reach the logging catch.
				if (iRetVal == -1)
				{
					throw new Exception();
							
				}

				//Initializw WEI--starts
				CWEIManager oWeiManager = null;
				object oParent = null;

				oWeiManager = new CWEIManager(ref oTools);
				oParent = this;
				String sErrorMessage = String.Empty;

				if (oWeiManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oParent, ref sErrorMessage) == 1)
				{

				}
				//Initialize WEI--ends
			}
            catch (Exception ex)
            {
                // The nested try keeps a failure inside ErrorLog from escaping the event handler.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "frmClassCharLinkList_Load ", "frmClassCharLinkList", " CustomProperties");
                }
                catch { }
            }	
		}

		/// <summary>
		/// Add Button click event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			int iRetVal = -1;			

			try
			{
				//check for security--starts here
				string sErrMsg = string.Empty;

				// CSecurity is built only once and then kept in the field for every later check.
				if (oCsecurity == null)
					oCsecurity = new CSecurity(ref oTools);

				bSecurity = false;
				
				// Adding asks for FullAccess, while Edit and Obsolete ask for Modify on the same
				// object.
				bSecurity = oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Custom_Properties,(int)frmNucleusEnumerators.CUSTOM_PROPERTIES.Class_Characteristic_Setup, oTools.LoginName, CSecurity.SecurityAccess.FullAccess, ref sErrMsg);

				// The handler stops only when access is denied and a message comes back; false
				// with an empty message falls through and opens the dialog.
				if(bSecurity == false && sErrMsg !=string.Empty)
				{
					MessageBox.Show(sErrMsg ,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}//check for security--ends here
			
				frmCustomCharLink oForm = new frmCustomCharLink(ref oTools);
				oForm.ShowDialog();

				// The grid is reloaded only when the dialog reports OK; a cancelled dialog leaves
				// the current list untouched.
				if (oForm.BclickOk == true)
				{
					iRetVal = FillGrid();

					if (iRetVal == -1)
					{
						throw new Exception();
							
					}

					              
				}
			}
            catch (Exception ex)
			{
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnAdd_Click ", "frmClassCharLinkList", " CustomProperties");
                }
                catch { }
			}       		
		}

		/// <summary>
		/// Edit Button Click event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			Int32 iClassId = 0;
            Int32 iInheritOnRevise = 0;
			Int32 iRetVal = -1;
            string sClassName = string.Empty;
            string sError = string.Empty;

			try
			{
				//check for security--starts here
				string sErrMsg = string.Empty;

				if (oCsecurity == null)
					oCsecurity = new CSecurity(ref oTools);

				bSecurity = false;
				
				// Editing needs Modify access on the class-characteristic setup.
				bSecurity = oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Custom_Properties,(int)frmNucleusEnumerators.CUSTOM_PROPERTIES.Class_Characteristic_Setup, oTools.LoginName, CSecurity.SecurityAccess.Modify, ref sErrMsg);

				if(bSecurity == false && sErrMsg !=string.Empty)
				{
					MessageBox.Show(sErrMsg ,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}//check for security--ends here
				
				// Uses the first selected row only. SelectionChanged turns Edit off when more than
				// one row is selected. With nothing selected, or with a group row (GetDataRow
				// gives no row), the lookups below throw and the error is logged.
				GridView oGrid = grdClassChar.FocusedView as GridView;

				// get all selected data rows				
				DataRow dr = oGrid.GetDataRow(oGrid.GetSelectedRows()[0]);                
                // Values are read through ToString and then converted, so DBNull in these columns
                // throws and is logged.
                iClassId = Convert.ToInt32(dr["CLASS_ID"].ToString());
                iInheritOnRevise = Convert.ToInt32(dr["INHERIT_ON_REVISE"].ToString());
                sClassName = dr["CLASS_NAME"].ToString();
				
				//logic to edit
				frmClassCharacterlink oForm=new frmClassCharacterlink (ref oTools,iClassId,sClassName,iInheritOnRevise);
				oForm.StartPosition = FormStartPosition.CenterScreen;
				oForm.ShowDialog();
				
				// The list is reloaded only when the edit dialog reports success.
				if (oForm.Bok == true)
				{
					iRetVal = FillGrid();

					if (iRetVal == -1)
					{
						throw new Exception();
							
					}

					
				}
			}
			catch (Exception exc)
			{
				sError = exc.Message;
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message,"", this.Name, "CustomProperties");
                }
                catch { }
			}       		
		}

		/// <summary>
		/// Fills grid with Custom Class chars
		/// </summary>
		/// <returns></returns>
		private int FillGrid()
		{
            // Returns 1 when rows were bound, 0 when the query returned no rows, and -1 after any
            // error, which has already been shown and logged.
            int iRetVal = -1;
            string sErrorMsg = "";
            string[] arrRelations = new string[1];

			try
			{				
                // Joins the link table with the characteristic and class masters. IS_OBSOLETE 0
                // and 1 become 'Available' and 'Obsolete' in STATUS; any other value leaves STATUS
                // null. Rows come out ordered by class name.
                arrRelations[0] = "*,SELECT " +
                                                  "CUSTOM_CLASS_CHAR_MSTR.CLASS_ID, " +
                                                  "CUSTOM_CLASS_MSTR.CLASS_NAME," +
                                                  "CUSTOM_CLASS_MSTR.INHERIT_ON_REVISE, " +                                                  
                                                  "CUSTOM_CLASS_CHAR_MSTR.CHAR_ID," +
                                                  "CUSTOM_CHAR_MSTR.CHAR_NAME," +
                                                  "CUSTOM_CLASS_CHAR_MSTR.IS_OBSOLETE, " +
                                                  "(CASE CUSTOM_CLASS_CHAR_MSTR.IS_OBSOLETE WHEN 0 THEN 'Available' WHEN 1 THEN 'Obsolete' END) as STATUS " +
                                                  "FROM CUSTOM_CLASS_CHAR_MSTR " +
                                                  "INNER JOIN CUSTOM_CHAR_MSTR ON CUSTOM_CLASS_CHAR_MSTR.CHAR_ID = CUSTOM_CHAR_MSTR.CHAR_ID " +
                                                  "INNER JOIN CUSTOM_CLASS_MSTR ON CUSTOM_CLASS_CHAR_MSTR.CLASS_ID = CUSTOM_CLASS_MSTR.CLASS_ID ORDER BY CUSTOM_CLASS_MSTR.CLASS_NAME";
                // GetData reports success only as 1; the error text comes back through sErrorMsg.
                iRetVal = oTools.GetData(oTools.Native, arrRelations, ref oDs, ref sErrorMsg);

                if (iRetVal != 1)
                {
                    MessageBox.Show(sErrorMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // The catch below shows a second box with the generic exception text and logs
                    // it.
                    throw new Exception();
                }

                if (oDs == null)
                    throw new Exception();

                // An empty result returns before binding, so the grid keeps whatever DataSource it
                // had.
                if (oDs.Tables[0].Rows.Count.Equals(0))
                {
                    return 0;
                }

                // Marks all rows unchanged, so later in-memory edits from Obsolete start from a
                // clean state.
                oDs.AcceptChanges();

                grdClassChar.DataSource = oDs.Tables[0].DefaultView;


                return 1;
			}
			catch(Exception exc)
			{
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "", this.Name, "CustomProperties");
                }
                catch { }
                return -1;			
			}			
		}

		/// <summary>
		/// Disposes designer components when called from Dispose(), then lets the base form finish.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmClassCharLinkList));
			DevExpress.XtraGrid.GridLevelNode gridLevelNode2 = new DevExpress.XtraGrid.GridLevelNode();
			this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.grdClassChar = new DevExpress.XtraGrid.GridControl();
			this.gvClasses = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumn14 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn15 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gccharId = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcCharName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.grdStatus = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.chkSelect = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.TSUsers = new System.Windows.Forms.ToolStrip();
			this.btnAdd = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.btnEdit = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.btnObsolete = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.btnExpandAll = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.btnCollapse = new System.Windows.Forms.ToolStripButton();
			this.tsbHelp = new System.Windows.Forms.ToolStripButton();
            this.grdInheritOnRevise = new DevExpress.XtraGrid.Columns.GridColumn();
			((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdClassChar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvClasses)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSelect)).BeginInit();
			this.TSUsers.SuspendLayout();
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
			this.gridView3.OptionsNavigation.UseTabKey = false;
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
            this.gridColumn2.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			// 
			// grdClassChar
			// 
            resources.ApplyResources(this.grdClassChar, "grdClassChar");
			gridLevelNode2.LevelTemplate = this.gridView3;
			gridLevelNode2.RelationName = "ClassChar";
			this.grdClassChar.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
																								   gridLevelNode2});
			this.grdClassChar.MainView = this.gvClasses;
			this.grdClassChar.Name = "grdClassChar";
			this.grdClassChar.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
																												 this.chkSelect});
			this.grdClassChar.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
																										this.gvClasses,
																										this.gridView3});
			// 
			// gvClasses
			// 
			this.gvClasses.Appearance.GroupRow.BackColor = System.Drawing.SystemColors.Window;
			this.gvClasses.Appearance.GroupRow.Options.UseBackColor = true;
			this.gvClasses.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.gvClasses.Appearance.Row.Options.UseFont = true;
			this.gvClasses.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
																							 this.gridColumn14,
																							 this.gridColumn15,
																							 this.gccharId,
																							 this.gcCharName,
																							 this.grdStatus,
                    this.gridColumn3, this.grdInheritOnRevise});
			this.gvClasses.DetailHeight = 600;
			this.gvClasses.GridControl = this.grdClassChar;
			this.gvClasses.GroupCount = 1;
			resources.ApplyResources(this.gvClasses, "gvClasses");
			this.gvClasses.Name = "gvClasses";
			this.gvClasses.OptionsCustomization.AllowColumnMoving = false;
            this.gvClasses.OptionsCustomization.AllowFilter = false;
			this.gvClasses.OptionsMenu.EnableColumnMenu = false;
			this.gvClasses.OptionsMenu.EnableFooterMenu = false;
			this.gvClasses.OptionsMenu.EnableGroupPanelMenu = false;
			this.gvClasses.OptionsNavigation.UseTabKey = false;
			this.gvClasses.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.gvClasses.OptionsSelection.MultiSelect = true;
            this.gvClasses.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
			this.gvClasses.OptionsView.ShowGroupPanel = false;
			this.gvClasses.OptionsView.ShowIndicator = false;
			this.gvClasses.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
																									  new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumn14, DevExpress.Data.ColumnSortOrder.Ascending)});
			this.gvClasses.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gvClasses_SelectionChanged);
			// 
			// gridColumn14
			// 
			this.gridColumn14.AppearanceCell.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.gridColumn14.AppearanceCell.Options.UseFont = true;
			this.gridColumn14.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			resources.ApplyResources(this.gridColumn14, "gridColumn14");
			this.gridColumn14.FieldName = "CLASS_NAME";
			this.gridColumn14.Name = "gridColumn14";
			this.gridColumn14.OptionsColumn.AllowEdit = false;
			this.gridColumn14.OptionsColumn.AllowFocus = false;
			this.gridColumn14.OptionsColumn.AllowMove = false;
            this.gridColumn14.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			this.gridColumn14.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gridColumn15
			// 
			this.gridColumn15.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.gridColumn15.AppearanceHeader.Options.UseFont = true;
			resources.ApplyResources(this.gridColumn15, "gridColumn15");
			this.gridColumn15.FieldName = "CLASS_ID";
			this.gridColumn15.Name = "gridColumn15";
			this.gridColumn15.OptionsColumn.AllowEdit = false;
			this.gridColumn15.OptionsColumn.AllowFocus = false;
			this.gridColumn15.OptionsColumn.AllowMove = false;
			this.gridColumn15.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.gridColumn15.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gccharId
			// 
			resources.ApplyResources(this.gccharId, "gccharId");
			this.gccharId.FieldName = "CHAR_ID";
			this.gccharId.Name = "gccharId";
			this.gccharId.OptionsColumn.AllowEdit = false;
			this.gccharId.OptionsColumn.AllowFocus = false;
			this.gccharId.OptionsColumn.AllowMove = false;
			this.gccharId.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.gccharId.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gcCharName
			// 
			resources.ApplyResources(this.gcCharName, "gcCharName");
			this.gcCharName.FieldName = "CHAR_NAME";
			this.gcCharName.Name = "gcCharName";
			this.gcCharName.OptionsColumn.AllowEdit = false;
			this.gcCharName.OptionsColumn.AllowFocus = false;
			this.gcCharName.OptionsColumn.AllowMove = false;
            this.gcCharName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			this.gcCharName.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// grdStatus
			// 
			resources.ApplyResources(this.grdStatus, "grdStatus");
			this.grdStatus.FieldName = "STATUS";
			this.grdStatus.Name = "grdStatus";
			this.grdStatus.OptionsColumn.AllowEdit = false;
			// 
			// gridColumn3
			// 
			resources.ApplyResources(this.gridColumn3, "gridColumn3");
			this.gridColumn3.FieldName = "IS_OBSOLETE";
			this.gridColumn3.Name = "gridColumn3";
			// 
			// chkSelect
			// 
            resources.ApplyResources(this.chkSelect, "chkSelect");
			this.chkSelect.Name = "chkSelect";
			this.chkSelect.ValueChecked = 1;
			this.chkSelect.ValueUnchecked = 0;
			// 
			// TSUsers
			// 
			this.TSUsers.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
																					 this.btnAdd,
																					 this.toolStripSeparator1,
																					 this.btnEdit,
																					 this.toolStripSeparator2,
																					 this.btnObsolete,
																					 this.toolStripSeparator4,
																					 this.btnExpandAll,
																					 this.toolStripSeparator3,
																					 this.btnCollapse, this.tsbHelp});
			resources.ApplyResources(this.TSUsers, "TSUsers");
			this.TSUsers.Name = "TSUsers";
			// 
			// btnAdd
			// 
			resources.ApplyResources(this.btnAdd, "btnAdd");
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Tag = "0";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// btnEdit
			// 
			resources.ApplyResources(this.btnEdit, "btnEdit");
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Tag = "1";
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			// 
			// btnObsolete
			// 
			resources.ApplyResources(this.btnObsolete, "btnObsolete");
			this.btnObsolete.Name = "btnObsolete";
			this.btnObsolete.Tag = "2";
			this.btnObsolete.Click += new System.EventHandler(this.btnObsolete_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
			// 
			// btnExpandAll
			// 
			resources.ApplyResources(this.btnExpandAll, "btnExpandAll");
			this.btnExpandAll.Name = "btnExpandAll";
			this.btnExpandAll.Tag = "3";
			this.btnExpandAll.Click += new System.EventHandler(this.btnExpandAll_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
			// 
			// btnCollapse
			// 
			resources.ApplyResources(this.btnCollapse, "btnCollapse");
			this.btnCollapse.Name = "btnCollapse";
			this.btnCollapse.Tag = "4";
			this.btnCollapse.Click += new System.EventHandler(this.btnCollapse_Click);
			// 
			// tsbHelp
			// 
			resources.ApplyResources(this.tsbHelp, "tsbHelp");
			this.tsbHelp.Name = "tsbHelp";
			this.tsbHelp.Click += new System.EventHandler(this.tsbHelp_Click);
			// 
			// grdInheritOnRevise
			// 
			resources.ApplyResources(this.grdInheritOnRevise, "grdInheritOnRevise");
			this.grdInheritOnRevise.FieldName = "INHERIT_ON_REVISE";
			this.grdInheritOnRevise.Name = "grdInheritOnRevise";
			this.grdInheritOnRevise.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// frmClassCharLinkList
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.grdClassChar);
			this.Controls.Add(this.TSUsers);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmClassCharLinkList";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.frmClassCharLinkList_Load);
			((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdClassChar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvClasses)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSelect)).EndInit();
			this.TSUsers.ResumeLayout(false);
			this.TSUsers.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Acts on whichever view has focus. Any failure, such as a focused view that is not a
		/// GridView, is swallowed.
		/// </summary>
		private void btnExpandAll_Click(object sender, System.EventArgs e)
		{
			try
			{
				(grdClassChar.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView).ExpandAllGroups();
			}
			catch
			{}
		}

		/// <summary>
		/// Same pattern as expand: works on the focused view and ignores errors.
		/// </summary>
		private void btnCollapse_Click(object sender, System.EventArgs e)
		{
			try
			{
				(grdClassChar.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView).CollapseAllGroups();
			}
			catch
			{}
		}

        /// <summary>
        /// Two or more rows: Edit off, Obsolete off if any selected row is already obsolete.
        /// Example: IS_OBSOLETE 0, 1, 0 gives i = 1, so Obsolete is disabled. One row: Edit on,
        /// Obsolete follows that row. No rows: both buttons keep their state.
        /// </summary>
        private void gvClasses_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            // The 50-element array is only a placeholder; GetSelectedRows replaces it.
            int[] iRowcount = new int[50];
            int i = 0;

            GridView oGrid = grdClassChar.FocusedView as GridView;

            try
            {
                iRowcount = oGrid.GetSelectedRows();
                DataRow[] drClasses;
                string sStatus = oGrid.GetFocusedDisplayText();                
                if (iRowcount != null && iRowcount.Length > 1)
                {
                    btnEdit.Enabled = false;                    
                    drClasses = new DataRow[iRowcount.Length];
                        for (int d = 0; d < iRowcount.Length; d++)
                        {

                            // GetDataRow gives null for a group row, so indexing it throws and the
                            // catch shows the message.
                            drClasses[d] = oGrid.GetDataRow(oGrid.GetSelectedRows()[d]);
                            if (Convert.ToInt32(drClasses[d]["IS_OBSOLETE"].ToString()) == 1)
                            {
                                i++;
                            }
                        }//End of for (int d = 0; d < iRowcount.Length; d++)
                        if (i > 0)
                            btnObsolete.Enabled = false;
                        else
                            btnObsolete.Enabled = true;                                
                }//End of if (iRowcount != null && iRowcount.Length > 1)
                else if (iRowcount != null && iRowcount.Length != 0)
                {
                    btnEdit.Enabled = true;
                    drClasses = new DataRow[1];
                    drClasses[0] = oGrid.GetDataRow(oGrid.GetSelectedRows()[0]);
                    if (Convert.ToInt32(drClasses[0]["IS_OBSOLETE"].ToString()) == 1) 
                    {
                        btnObsolete.Enabled = false;
                    }
                    else
                    {
                        btnObsolete.Enabled = true;
                    }                    
                }        
            }//End of try
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }

		/// <summary>
		/// Marks the selected links obsolete in the database, then updates the cached rows so the
		/// grid shows the new status without calling FillGrid.
		/// </summary>
		private void btnObsolete_Click(object sender, System.EventArgs e)
		{
            int[] iRowcount = new int[50];
            int iRetVal;

            GridView oGrid = grdClassChar.FocusedView as GridView;

            DataRow[] drClasses;
            System.Collections.ArrayList arl = new ArrayList();
            string sQuery = string.Empty;
            string sError = string.Empty;

            try
            {
                // Nothing happens when no row is selected; the permission check and confirmation
                // come only after this test.
                iRowcount = oGrid.GetSelectedRows();

                if (iRowcount != null && iRowcount.Length != 0)
                {    
                    //check for security--starts here
                    string sErrMsg = string.Empty;

                    if (oCsecurity == null)
                        oCsecurity = new CSecurity(ref oTools);

                    bSecurity = false;
				
                    // Marking obsolete needs Modify access.
                    bSecurity = oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Custom_Properties, (int)frmNucleusEnumerators.CUSTOM_PROPERTIES.Class_Characteristic_Setup, oTools.LoginName, CSecurity.SecurityAccess.Modify, ref sErrMsg);

                    if(bSecurity == false && sErrMsg !=string.Empty)
                    {
                        MessageBox.Show(sErrMsg ,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
                        return;
                    }//check for security--ends here

                    // A negative handle is a DevExpress group row, so the sign of the first handle
                    // picks the confirmation text. The default button is No.
                    if (iRowcount[0] >= 0)
                    {
                        if (MessageBox.Show(this, oTools.GetMessage(WMsg.MsgManager.GetMessage("M_7769"), 2100075, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                        {
                            return;
                        }
                    }
                    else if (iRowcount[0] < 0)
                    {
                        if (MessageBox.Show(this, oTools.GetMessage(WMsg.MsgManager.GetMessage("M_8005"), 2100075, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                        {
                            return;
                        }
                    }

                    drClasses = new DataRow[iRowcount.Length];

                    // A data-row handle yields an UPDATE for one class/characteristic pair. A
                    // group handle yields one for every link of that class. Null rows add nothing.
                    for (int i = 0; i < iRowcount.Length; i++)
                    {
                        drClasses[i] = (grdClassChar.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow(iRowcount[i]);

                        if (drClasses[i] != null)
                        {
                            if (iRowcount[i] >= 0)
                            {
                                sQuery = "UPDATE CUSTOM_CLASS_CHAR_MSTR SET IS_OBSOLETE=1 WHERE CLASS_ID=" + drClasses[i]["CLASS_ID"] + " AND CHAR_ID=" + drClasses[i]["CHAR_ID"];
                                arl.Add(sQuery);                  
                            }
                            else if (iRowcount[i] < 0)
                            {
                                sQuery = "UPDATE CUSTOM_CLASS_CHAR_MSTR SET IS_OBSOLETE=1 WHERE CLASS_ID=" + drClasses[i]["CLASS_ID"];
                                arl.Add(sQuery);
                            }                            
                        }                                                
                    }

                    // When no statement was built, the method returns without a message.
                    if (arl.Count == 0)
                        return;

                    string[] sQuery1 = new string[arl.Count];
                    string[] sError1 = new string[arl.Count];

                    arl.CopyTo(sQuery1);

                    // All statements go to ExecuteSQL in one call. A result of zero or less counts
                    // as failure, and sError holds the text shown.
                    iRetVal = oTools.ExecuteSQL(oTools.ApplicationName, sQuery1, ref sError1, ref sError);
                                                                                                                                                            
                    if (iRetVal <= 0)
                    {
                        MessageBox.Show(sError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // The cached rows change only after the database update succeeds.
                    for (int i = 0; i < iRowcount.Length; i++)
                    {
                        drClasses[i] = (grdClassChar.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow(iRowcount[i]);
                        if (drClasses[i] != null)
                        {                            
                            if (iRowcount[i] >= 0)
                            {
                                // Walks the whole drClasses array, not just row i, so the first
                                // data-row pass marks every selected row. Later passes repeat the
                                // same writes.
                                foreach (DataRow dr1 in drClasses)
                                {
    	                            dr1["STATUS"] = "Obsolete";
                                    dr1["IS_OBSOLETE"] = 1;
                                }
                            }
                            else if (iRowcount[i] < 0)
                            {                                
                                // A group handle marks every cached row of that class, found by
                                // CLASS_ID in the first table.
                                DataRow[] drLocalClass = oDs.Tables[0].Select("CLASS_ID = " + drClasses[i]["CLASS_ID"]);
                                foreach (DataRow dr1 in drLocalClass)
                                {
                                    dr1["STATUS"] = "Obsolete";
                                    dr1["IS_OBSOLETE"] = 1;
                                }
                            }                                                        
                        }                        
                    }

                    // Accepting the edits keeps them from looking pending to a later data
                    // operation; Refresh redraws the grid with the new STATUS values.
                    oDs.AcceptChanges();
                    grdClassChar.Refresh();
                }
            }
            catch (Exception)
            {
                // Shows sError, which stays empty unless ExecuteSQL filled it before the
                // exception.
                MessageBox.Show(sError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
		}

		/// <summary>
		/// Delegates to the shared tools' help handler.
		/// </summary>
		private void tsbHelp_Click(object sender, System.EventArgs e)
		{
			oTools.ShowHelp_Event();
		}
		
	}
}
