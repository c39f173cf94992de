using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using WSecurity;
using Shared;
using System.Reflection;
using System.Data;
using WMsg;
namespace CustomProperties{
	public class frmCustomCharLink : System.Windows.Forms.Form {
		private Shared.Tools oTools;
		private DevExpress.XtraTreeList.TreeList xtlClass;
		private DevExpress.XtraTreeList.TreeList xtlChDetails;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcChId;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnCaption;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnType;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnDataType;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnMANDATORY;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnLOV;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnData_Width;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnDECIMAL_WIDTH;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit chkIsLov;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit chkISmndatory;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn3;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit chlSelect;
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.Button btnUpdate;
		private System.Windows.Forms.Button btnViewLOV;
		private System.Windows.Forms.CheckBox chkView;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn4;
		private DevExpress.XtraTreeList.Columns.TreeListColumn clmClassName;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcclassid;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
		private System.Windows.Forms.Button bcancel;
		private System.Windows.Forms.Button bok;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcInheritOnRevise;

		private DataSet oDsChar=null;  //Store Char Details
		private DataSet oDsNew=null;
		private DataSet oDsClassCharExisting=null;

		private System.ComponentModel.IContainer components = null;

		string sOldValue =string.Empty;
		public bool BclickOk=false;

		private void LoadCharDetails()
		{
			int iResult=-1;
			string sErrorMsg=string.Empty;

			string[] strSQLQueries={"*,Select * from CUSTOM_CHAR_MSTR "};

			try
			{
				//	loaded charactersitcs table
				iResult=oTools.GetData(oTools.Native, strSQLQueries,ref oDsChar,  ref sErrorMsg);

				if (iResult == (-1))
				{return;}

				oDsChar.Tables[0].Columns.Add(new DataColumn("FIELD_TYPE_NAME",typeof(string)));
				oDsChar.Tables[0].Columns.Add(new DataColumn("IS_SELECTED",typeof(int)));
				oDsChar.AcceptChanges();

				foreach (DataRow drRow in oDsChar.Tables[0].Rows)
				{
					switch (Convert.ToInt32(drRow["DATA_TYPE"].ToString()))
					{
						//Data type 0=integer 1= Nvarchar 2= Decimal  3= DateTime
						case 0:
							drRow["FIELD_TYPE_NAME"] = "Integer";
							break;

						case 1:
							drRow["FIELD_TYPE_NAME"] = "Nvarchar";
							break;

						case 2:
							drRow["FIELD_TYPE_NAME"] = "Decimal";
							break;

						case 3:
							drRow["FIELD_TYPE_NAME"] = "DateTime";
							break;

					}
				}
				oDsChar.Tables[0].PrimaryKey =new DataColumn[]{oDsChar.Tables[0].Columns["CHAR_ID"]};
				xtlChDetails.DataSource=oDsChar.Tables[0];
				xtlChDetails.KeyFieldName="CHAR_Id";
			}
			catch
			{
			}
		}

		private void LoadClass()
		{
			int iResult=-1;
			string sErrorMsg=string.Empty;
			DataSet odsClass=null;
			//Not used classes should be view 

			string[] strSQLQueries={"*,SELECT DISTINCT CUSTOM_CLASS_MSTR.CLASS_ID,CUSTOM_CLASS_MSTR.CLASS_NAME,CUSTOM_CLASS_MSTR.INHERIT_ON_REVISE FROM CUSTOM_CLASS_MSTR WHERE NOT EXISTS(SELECT CLASS_ID FROM CUSTOM_CLASS_CHAR_MSTR WHERE CUSTOM_CLASS_MSTR.CLASS_ID = CUSTOM_CLASS_CHAR_MSTR.CLASS_ID )"};
			iResult=oTools.GetData(oTools.Native, strSQLQueries,ref odsClass,  ref sErrorMsg);
			if (iResult != -1)
			{
				xtlClass.DataSource=odsClass.Tables[0].DefaultView;
				xtlClass.KeyFieldName="CLASS_Id";
			}
			
		}

		public frmCustomCharLink(ref Shared.Tools roTools)
		{

			// This call is required by the designer.
			InitializeComponent();
			// Add any constructor code after InitializeComponent call
			oTools=roTools;
		}
		#region DISPOSE

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCustomCharLink));
			this.xtlClass = new DevExpress.XtraTreeList.TreeList();
			this.tlcclassid = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.clmClassName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.xtlChDetails = new DevExpress.XtraTreeList.TreeList();
			this.treeListColumn3 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.chlSelect = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.tlcChId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumnCaption = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumnType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumnDataType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumnMANDATORY = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.chkISmndatory = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.treeListColumnLOV = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.chkIsLov = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.treeListColumnData_Width = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumnDECIMAL_WIDTH = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn4 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.btnExit = new System.Windows.Forms.Button();
			this.btnUpdate = new System.Windows.Forms.Button();
			this.btnViewLOV = new System.Windows.Forms.Button();
			this.chkView = new System.Windows.Forms.CheckBox();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this.bcancel = new System.Windows.Forms.Button();
			this.bok = new System.Windows.Forms.Button();
			this.tlcInheritOnRevise = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			((System.ComponentModel.ISupportInitialize)(this.xtlClass)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xtlChDetails)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chlSelect)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkISmndatory)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkIsLov)).BeginInit();
			this.tableLayoutPanel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// xtlClass
			// 
			this.xtlClass.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
				this.tlcclassid,
				this.clmClassName,
				this.tlcInheritOnRevise});
			resources.ApplyResources(this.xtlClass, "xtlClass");
			this.xtlClass.Name = "xtlClass";
			this.xtlClass.OptionsBehavior.Editable = false;
			this.xtlClass.OptionsMenu.EnableColumnMenu = false;
			this.xtlClass.OptionsMenu.EnableFooterMenu = false;
			this.xtlClass.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.xtlClass.OptionsView.ShowFocusedFrame = false;
			this.xtlClass.OptionsView.ShowRoot = false;
			this.xtlClass.Click += new System.EventHandler(this.xtlClass_Click);
			this.xtlClass.DoubleClick += new System.EventHandler(this.xtlClass_DoubleClick);
			// 
			// tlcclassid
			// 
			resources.ApplyResources(this.tlcclassid, "tlcclassid");
			this.tlcclassid.FieldName = "CLASS_ID";
			this.tlcclassid.Name = "tlcclassid";
			this.tlcclassid.OptionsColumn.AllowSort = false;
			// 
			// clmClassName
			// 
			resources.ApplyResources(this.clmClassName, "clmClassName");
			this.clmClassName.FieldName = "CLASS_NAME";
			this.clmClassName.Name = "clmClassName";
			this.clmClassName.OptionsColumn.AllowMove = false;
			// 
			// xtlChDetails
			// 
			this.xtlChDetails.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
				this.treeListColumn3,
				this.tlcChId,
				this.treeListColumnCaption,
				this.treeListColumn1,
				this.treeListColumnType,
				this.treeListColumnDataType,
				this.treeListColumnMANDATORY,
				this.treeListColumnLOV,
				this.treeListColumnData_Width,
				this.treeListColumnDECIMAL_WIDTH,
				this.treeListColumn4});
			resources.ApplyResources(this.xtlChDetails, "xtlChDetails");
			this.xtlChDetails.Name = "xtlChDetails";
			this.xtlChDetails.OptionsMenu.EnableColumnMenu = false;
			this.xtlChDetails.OptionsMenu.EnableFooterMenu = false;
			this.xtlChDetails.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.xtlChDetails.OptionsView.ShowFocusedFrame = false;
			this.xtlChDetails.OptionsView.ShowRoot = false;
			this.xtlChDetails.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
				this.chkIsLov,
				this.chkISmndatory,
				this.chlSelect});
			this.xtlChDetails.CellValueChanging += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.xtlChDetails_CellValueChanging);
			this.xtlChDetails.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.xtlChDetails_CellValueChanged);
			this.xtlChDetails.Click += new System.EventHandler(this.xtlChDetails_Click);
			// 
			// treeListColumn3
			// 
			this.treeListColumn3.ColumnEdit = this.chlSelect;
			this.treeListColumn3.FieldName = "IS_SELECTED";
			this.treeListColumn3.Name = "treeListColumn3";
			this.treeListColumn3.OptionsColumn.AllowMove = false;
			resources.ApplyResources(this.treeListColumn3, "treeListColumn3");
			// 
			// chlSelect
			// 
			resources.ApplyResources(this.chlSelect, "chlSelect");
			this.chlSelect.Name = "chlSelect";
			this.chlSelect.ValueChecked = 1;
			this.chlSelect.ValueUnchecked = 0;
			this.chlSelect.Click += new System.EventHandler(this.chlSelect_Click);
			// 
			// tlcChId
			// 
			resources.ApplyResources(this.tlcChId, "tlcChId");
			this.tlcChId.FieldName = "CH_ID";
			this.tlcChId.Name = "tlcChId";
			this.tlcChId.OptionsColumn.AllowMove = false;
			this.tlcChId.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcChId.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// treeListColumnCaption
			// 
			resources.ApplyResources(this.treeListColumnCaption, "treeListColumnCaption");
			this.treeListColumnCaption.FieldName = "CHAR_NAME";
			this.treeListColumnCaption.Name = "treeListColumnCaption";
			this.treeListColumnCaption.OptionsColumn.AllowEdit = false;
			this.treeListColumnCaption.OptionsColumn.AllowMove = false;
			this.treeListColumnCaption.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.treeListColumnCaption.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// treeListColumn1
			// 
			resources.ApplyResources(this.treeListColumn1, "treeListColumn1");
			this.treeListColumn1.FieldName = "FIELD_NAME";
			this.treeListColumn1.Name = "treeListColumn1";
			this.treeListColumn1.OptionsColumn.AllowMove = false;
			// 
			// treeListColumnType
			// 
			resources.ApplyResources(this.treeListColumnType, "treeListColumnType");
			this.treeListColumnType.FieldName = "FIELD_TYPE_NAME";
			this.treeListColumnType.Name = "treeListColumnType";
			this.treeListColumnType.OptionsColumn.AllowMove = false;
			this.treeListColumnType.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.treeListColumnType.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// treeListColumnDataType
			// 
			resources.ApplyResources(this.treeListColumnDataType, "treeListColumnDataType");
			this.treeListColumnDataType.FieldName = "FIELD_SIZE";
			this.treeListColumnDataType.Name = "treeListColumnDataType";
			this.treeListColumnDataType.OptionsColumn.AllowEdit = false;
			this.treeListColumnDataType.OptionsColumn.AllowMove = false;
			this.treeListColumnDataType.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.treeListColumnDataType.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// treeListColumnMANDATORY
			// 
			resources.ApplyResources(this.treeListColumnMANDATORY, "treeListColumnMANDATORY");
			this.treeListColumnMANDATORY.ColumnEdit = this.chkISmndatory;
			this.treeListColumnMANDATORY.FieldName = "IS_MANDATORY";
			this.treeListColumnMANDATORY.Name = "treeListColumnMANDATORY";
			this.treeListColumnMANDATORY.OptionsColumn.AllowEdit = false;
			this.treeListColumnMANDATORY.OptionsColumn.AllowMove = false;
			this.treeListColumnMANDATORY.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.treeListColumnMANDATORY.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// chkISmndatory
			// 
			resources.ApplyResources(this.chkISmndatory, "chkISmndatory");
			this.chkISmndatory.Name = "chkISmndatory";
			this.chkISmndatory.ValueChecked = 1;
			this.chkISmndatory.ValueUnchecked = 0;
			// 
			// treeListColumnLOV
			// 
			resources.ApplyResources(this.treeListColumnLOV, "treeListColumnLOV");
			this.treeListColumnLOV.ColumnEdit = this.chkIsLov;
			this.treeListColumnLOV.FieldName = "LOV_TYPE";
			this.treeListColumnLOV.Name = "treeListColumnLOV";
			this.treeListColumnLOV.OptionsColumn.AllowEdit = false;
			this.treeListColumnLOV.OptionsColumn.AllowMove = false;
			this.treeListColumnLOV.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.treeListColumnLOV.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// chkIsLov
			// 
			resources.ApplyResources(this.chkIsLov, "chkIsLov");
			this.chkIsLov.Name = "chkIsLov";
			this.chkIsLov.ValueChecked = 1;
			this.chkIsLov.ValueUnchecked = 0;
			// 
			// treeListColumnData_Width
			// 
			resources.ApplyResources(this.treeListColumnData_Width, "treeListColumnData_Width");
			this.treeListColumnData_Width.FieldName = "DATA_WIDTH";
			this.treeListColumnData_Width.Name = "treeListColumnData_Width";
			this.treeListColumnData_Width.OptionsColumn.AllowEdit = false;
			this.treeListColumnData_Width.OptionsColumn.AllowMove = false;
			this.treeListColumnData_Width.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.treeListColumnData_Width.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// treeListColumnDECIMAL_WIDTH
			// 
			resources.ApplyResources(this.treeListColumnDECIMAL_WIDTH, "treeListColumnDECIMAL_WIDTH");
			this.treeListColumnDECIMAL_WIDTH.FieldName = "DECIMAL_WIDTH";
			this.treeListColumnDECIMAL_WIDTH.Name = "treeListColumnDECIMAL_WIDTH";
			this.treeListColumnDECIMAL_WIDTH.OptionsColumn.AllowEdit = false;
			this.treeListColumnDECIMAL_WIDTH.OptionsColumn.AllowMove = false;
			this.treeListColumnDECIMAL_WIDTH.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.treeListColumnDECIMAL_WIDTH.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// treeListColumn4
			// 
			resources.ApplyResources(this.treeListColumn4, "treeListColumn4");
			this.treeListColumn4.FieldName = "ROW_STATUS";
			this.treeListColumn4.Name = "treeListColumn4";
			this.treeListColumn4.OptionsColumn.AllowMove = false;
			// 
			// btnExit
			// 
			resources.ApplyResources(this.btnExit, "btnExit");
			this.btnExit.Name = "btnExit";
			// 
			// btnUpdate
			// 
			resources.ApplyResources(this.btnUpdate, "btnUpdate");
			this.btnUpdate.Name = "btnUpdate";
			this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
			// 
			// btnViewLOV
			// 
			resources.ApplyResources(this.btnViewLOV, "btnViewLOV");
			this.btnViewLOV.Name = "btnViewLOV";
			this.btnViewLOV.Click += new System.EventHandler(this.btnViewLOV_Click);
			// 
			// chkView
			// 
			resources.ApplyResources(this.chkView, "chkView");
			this.chkView.Name = "chkView";
			// 
			// tableLayoutPanel3
			// 
			resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
			this.tableLayoutPanel3.Controls.Add(this.bcancel, 4, 0);
			this.tableLayoutPanel3.Controls.Add(this.bok, 3, 0);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			// 
			// bcancel
			// 
			resources.ApplyResources(this.bcancel, "bcancel");
			this.bcancel.Name = "bcancel";
			this.bcancel.UseVisualStyleBackColor = true;
			this.bcancel.Click += new System.EventHandler(this.bcancel_Click);
			// 
			// bok
			// 
			resources.ApplyResources(this.bok, "bok");
			this.bok.Name = "bok";
			this.bok.UseVisualStyleBackColor = true;
			this.bok.Click += new System.EventHandler(this.bok_Click);
			// 
			// tlcInheritOnRevise
			// 
			resources.ApplyResources(this.tlcInheritOnRevise, "tlcInheritOnRevise");
			this.tlcInheritOnRevise.FieldName = "INHERIT_ON_REVISE";
			this.tlcInheritOnRevise.Name = "tlcInheritOnRevise";
			this.tlcInheritOnRevise.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcInheritOnRevise.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// frmCustomCharLink
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel3);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.btnUpdate);
			this.Controls.Add(this.btnViewLOV);
			this.Controls.Add(this.chkView);
			this.Controls.Add(this.xtlChDetails);
			this.Controls.Add(this.xtlClass);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmCustomCharLink";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.frmCustomCharLink_Load);
			((System.ComponentModel.ISupportInitialize)(this.xtlClass)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xtlChDetails)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chlSelect)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkISmndatory)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkIsLov)).EndInit();
			this.tableLayoutPanel3.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion


		private int GetNextLov()
		{
			//-1 if error else next LovId
			int iResult=-1;
			string strError=string.Empty;
			string[] strSQLQueries={"*,SELECT MAX(LOV_ID) as MAX_LOV_ID " +" FROM CUSTOM_LOV_MSTR"};
			DataSet odsLov=null;

			iResult=oTools.GetData(oTools.Native, strSQLQueries,ref odsLov,  ref strError);
			if (iResult != -1)
			{
				//check for data row 0
				if (odsLov.Tables[0].Rows[0]["MAX_LOV_ID"]==System.DBNull.Value||Convert.ToInt32(odsLov.Tables[0].Rows[0]["MAX_LOV_ID"].ToString())==0)
				{   //No Record Found
					return 1;
				}
				else
				{
					return Convert.ToInt32(odsLov.Tables[0].Rows[0]["MAX_LOV_ID"].ToString())+1;
				}
			}
			else
			{
				return -1;
			}
		}


		private void frmCustomCharLink_Load(object sender, System.EventArgs e)
		{
			try
			{
				LoadCharDetails();
				LoadClass();
				
				CWEIManager oManager=new CWEIManager(ref oTools);
				object oObject=this;
				string sExceptionMessage=string.Empty;
				if (oManager.Initialise(Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oObject, ref sExceptionMessage) != 1)
				{
				}
			}
			catch
			{
			}
		}

		private void xtlClass_Click(object sender, System.EventArgs e)
		{
			int iResult=-1;
			string sErrorMsg=string.Empty;
			DataSet oDsClassChar = null;
			try
			{
				if (xtlClass.Selection.Count > 0)
				{
					int iCategoryId=Convert.ToInt32(xtlClass.Selection[0]["CLASS_ID"].ToString());
					Custom oClass = new Custom(ref oTools);
					string sSQLQuery = "*,SELECT CUSTOM_CHAR_MSTR.*"+ "  FROM CUSTOM_CLASS_CHAR_MSTR" +" INNER JOIN CUSTOM_CHAR_MSTR ON CUSTOM_CLASS_CHAR_MSTR.CHAR_ID = CUSTOM_CHAR_MSTR.CHAR_ID"+ "  WHERE CUSTOM_CLASS_CHAR_MSTR.CLASS_ID = "+ iCategoryId +"";
					
					string[] strSQLQueries={sSQLQuery};
					iResult=oTools.GetData(oTools.Native, strSQLQueries,ref oDsClassChar, ref sErrorMsg);
					if (iResult != -1)
					{
						oDsClassChar.Tables[0].Columns.Add(new DataColumn("IS_SELECTED", typeof(int),"1"));
						oDsClassChar.Tables[0].Columns.Add("ROW_STATUS",typeof(string));
						
					}
					foreach (DataRow drRow in oDsClassChar.Tables[0].Rows)
					{
						if (drRow["IS_SELECTED"].ToString().Trim()=="")
						{
							drRow["IS_SELECTED"] = 0;
						}
					}
					oDsClassChar.Tables[0].PrimaryKey =new DataColumn[]{oDsClassChar.Tables[0].Columns["CHAR_ID"]};
					oDsClassChar.AcceptChanges();


					if (oDsClassChar.Tables.Count > 0)
					{
						//*Set the rows values:
						foreach (DataRow drRow in oDsClassChar.Tables[0].Rows)
						{
							if (Convert.ToInt32(drRow["IS_SELECTED"].ToString())==0)
							{
								drRow["ROW_STATUS"]="N";
							}
							else
							{
								drRow["ROW_STATUS"]="O";
							}
						}
						oDsClassChar.AcceptChanges();
					}

					oDsNew=new DataSet();
					oDsNew.Merge(oDsChar);
					oDsNew.Tables[0].Merge(oDsClassChar.Tables[0]);
					oDsNew.AcceptChanges();

					oDsClassCharExisting=new DataSet();
					oDsClassCharExisting.Merge(oDsNew);

					xtlChDetails.DataSource=null;

					foreach (DataRow dr in oDsNew.Tables[0].Rows)
					{
						if (dr["IS_SELECTED"]==System.DBNull.Value)
						{
							dr["IS_SELECTED"]=0;
						}
					}

					xtlChDetails.KeyFieldName="CHAR_Id";
					xtlChDetails.DataSource=oDsNew.Tables[0].DefaultView;
				}
			}
			catch
			{
			}
		}

		private void xtlChDetails_CellValueChanged(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
		{
			try
			{
				
				//'implies row being deleted
				//'Please note when in charact tree view selected new if deleted then
				//'Only Option A can be done

				if (Convert.ToInt32(e.Node["IS_SELECTED"]) == 0)
				{
					if ((sOldValue.ToString() == "O")) e.Node["ROW_STATUS"]="R";
					if ((sOldValue.ToUpper() == "A")) e.Node["ROW_STATUS"]="N";
				}

				//'Implies row being selected
				if (Convert.ToInt32(e.Node["IS_SELECTED"]) == 1)
				{
					if ((sOldValue.ToString().ToUpper() == "R")) e.Node["ROW_STATUS"]="O";
					if ((sOldValue.ToString().ToUpper() == "O"))
					{
						e.Node["ROW_STATUS"]="O";
					}
					else if ((sOldValue.ToString().Trim() == ""))
					{
						e.Node["ROW_STATUS"]="A";
					}
				}

			}
			catch(Exception ex) 
			{
				try
				{
					oTools.ErrorLog( ex.ToString() ,ex.Message,"", this.Name ,"CustomProperties") ;
				}
				catch
				{}
			}
			

		
		}

		private void btnUpdate_Click(object sender, System.EventArgs e)
		{
			int iResult=-1;
			int? iClassId=null;
			string sErrorMsg=string.Empty;
			string strSQL=string.Empty;
			ArrayList sSQLQueries=new ArrayList();
			try
			{
				//'Checks
				if (xtlClass.Selection.Count<= 0)
				{
					MessageBox.Show(MsgManager.GetMessage("M_3223"),oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Asterisk );
					return;
				}

				//'Revision modified to save itself from accidently deleting characterstics
				//'Gets classs Id
				iClassId=Convert.ToInt32(xtlClass.Selection[0]["CLASS_ID"].ToString());
				foreach (DevExpress.XtraTreeList.Nodes.TreeListNode tlnRowNode in xtlChDetails.Nodes)
				{
					if (tlnRowNode["ROW_STATUS"].ToString().ToUpper()=="A")
					{
						strSQL="INSERT INTO CUSTOM_CLASS_CHAR_MSTR(CLASS_ID ,CHAR_ID) VALUES( "+ iClassId +"," +Convert.ToInt32(tlnRowNode["CHAR_ID"].ToString())+")";
						sSQLQueries.Add(strSQL);
					}
					if (tlnRowNode["ROW_STATUS"].ToString().ToUpper()=="R")
					{
						strSQL="DELETE FROM CUSTOM_CLASS_CHAR_MSTR "+ "  WHERE CLASS_ID = "+ iClassId +" AND CHAR_ID = "+ Convert.ToInt32(tlnRowNode["CHAR_ID"].ToString());
						sSQLQueries.Add(strSQL);
					}
				}
				string[] aSQLQuery=new string[sSQLQueries.Count];
				string[] strQuery=new string[aSQLQuery.Length];
				sSQLQueries.CopyTo(aSQLQuery);
				if (aSQLQuery.Length>0)
				{
					iResult=oTools.ExecuteSQL(oTools.Native, aSQLQuery,ref strQuery,ref sErrorMsg);
				}
				
				if (iResult != -1)
				{
					foreach (DevExpress.XtraTreeList.Nodes.TreeListNode tlnRowNode in xtlChDetails.Nodes)
					{
						if (tlnRowNode["ROW_STATUS"].ToString().ToUpper()=="A") tlnRowNode["ROW_STATUS"]="O";
						else if (tlnRowNode["ROW_STATUS"].ToString().ToUpper()=="R") tlnRowNode["ROW_STATUS"]=string.Empty;
					}
					//;Details saved successfully.
					MessageBox.Show(MsgManager.GetMessage("M_571"),oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Asterisk );
				}
			}
			catch
			{
			}
		}

		private void btnViewLOV_Click(object sender, System.EventArgs e)
		{
			//' To view the Lov Id
			int? iClassId=null;
			int? iCharId=null;
			int? iDataType=null;
			int iResult=-1;
			
			try 
			{
				if (!(xtlClass.Selection.Count>0))
				{
					//;Choose class.
					MessageBox.Show(MsgManager.GetMessage("M_3223"),oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					return;
				}
				//Gets classs Id
				iClassId=Convert.ToInt32(xtlClass.Selection[0]["CLASS_ID"].ToString());

				if (!(xtlChDetails.Selection.Count>0))
				{
					//;Choose characteristic.
					MessageBox.Show(MsgManager.GetMessage("M_3220"),oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					return;
				}
				//Gets char Id
				iCharId=Convert.ToInt32(xtlChDetails.Selection[0]["CHAR_ID"].ToString());
				iDataType=Convert.ToInt32(xtlChDetails.Selection[0]["DATA_TYPE"].ToString());


				if (Convert.ToInt32(xtlChDetails.Selection[0]["LOV_TYPE"].ToString())==0) // lovtype =0 ie not lov
				{	//'Characteristic is not of LOV type.
					MessageBox.Show(MsgManager.GetMessage("M_3890"),oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					return;
				}
				string[] strSQLQueries = new string[]{"*,select class_id from CUSTOM_CLASS_CHAR_MSTR where CHAR_ID = "+ iCharId };
				DataSet oDsLov = null;
				string strError=string.Empty;
				iResult=oTools.GetData(oTools.Native, strSQLQueries,ref oDsLov, ref strError);

				if (iResult != -1)
				{
					if (!(oDsLov.Tables[0].Rows.Count > 0))
					{
						//;Characteristic cannot be for LOV before saving it in database.
						MessageBox.Show(MsgManager.GetMessage("M_4117"),oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
						return;
					}
				}
				//'Show Window
				frmClassCharLov frmChar = new frmClassCharLov(ref oTools, iClassId , iCharId, iDataType );
				frmChar.Show();

			} 
			catch 
			{
			} 
		}

		private void xtlChDetails_CellValueChanging(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
		{
				//' Old value of status We should consider
				//' Because of sceanario O NON will come OR DEL NEW will come
				//' This is because of (row status O changed to N, ie N rows are not stored
				//' So an mismatch come)
				//' If works only in case when we use OnCellVauleChnaged event, rather get the Cell Value
			try
			{
					sOldValue = e.Node["ROW_STATUS"].ToString().ToUpper();
			}
			catch
			{}
		}

		private void tbsViewLOV_Click(object sender, System.EventArgs e)
		{
			try
			{
				btnViewLOV_Click(null, null);
			}
			catch
			{}
		}

		private void tbtnUpdate_Click(object sender, System.EventArgs e)
		{
			int Iid =0;
			string strClassName = string.Empty;
			try
			{
				if (this.xtlClass.Nodes.Count == 0){return;}
				if (this.xtlClass.Selection[0] != null) this.xtlClass.MakeNodeVisible(xtlClass.Selection[0]);

				Iid =  Convert.ToInt32(this.xtlClass.Selection[0]["CLASS_ID"].ToString().Trim());
				strClassName = this.xtlClass.Selection[0]["CLASS_NAME"].ToString().Trim();

				frmClassCharacterlink oLink = new frmClassCharacterlink(ref oTools, Iid, strClassName);
					oLink.StartPosition = FormStartPosition.CenterScreen;
					oLink.ShowDialog();
			
			}
			catch
			{
				
			}
		}

		private void tsbClose_Click(object sender, System.EventArgs e)
		{
			try
			{
				Close();
			}
			catch
			{
			}
		}
		
		private void chlSelect_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (oDsNew != null)
					{
					if (Convert.ToInt32(oDsNew.Tables[0].Rows[xtlChDetails.Selection[0].Id]["IS_SELECTED"].ToString()) == 0 )
					{
						oDsNew.Tables[0].Rows[xtlChDetails.Selection[0].Id]["IS_SELECTED"] = 1;
					}
					else if (Convert.ToInt32(oDsNew.Tables[0].Rows[xtlChDetails.Selection[0].Id]["IS_SELECTED"].ToString()) == 1)
					{
						oDsNew.Tables[0].Rows[xtlChDetails.Selection[0].Id]["IS_SELECTED"] = 0;
					}
					}

			}
			catch
			{
				
			}
		}

		private void bok_Click(object sender, System.EventArgs e)
		{
			int Iid =0;
			int Inherit_On_Revise = 0;
			string strClassName = string.Empty;
			
			
			try
			{
				if (this.xtlClass.Nodes.Count == 0){return;}
				if (this.xtlClass.Selection[0] != null) this.xtlClass.MakeNodeVisible(xtlClass.Selection[0]);

				Iid =  Convert.ToInt32(this.xtlClass.Selection[0]["CLASS_ID"].ToString().Trim());
				strClassName = this.xtlClass.Selection[0]["CLASS_NAME"].ToString().Trim();
				Inherit_On_Revise = Convert.ToInt32(this.xtlClass.Selection[0]["INHERIT_ON_REVISE"].ToString().Trim());


				frmClassCharacterlink oLink = new frmClassCharacterlink(ref oTools, Iid, strClassName,Inherit_On_Revise);
				oLink.StartPosition = FormStartPosition.CenterScreen;
				oLink.ShowLOVButton = 0;
				oLink.ShowDialog();
				if (oLink.Bok == true)
				{
					this.BclickOk = true;
					Close();
				}
				else
				{
					this.BclickOk = false;
					Close();
				} 
			}
			catch
			{
				
			}
		

		}

		private void bcancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void xtlChDetails_Click(object sender, System.EventArgs e)
		{
			try
			{
				xtlChDetails.PostEditor();
			}
			catch
			{
				
			}
		}

		private void xtlClass_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				if (xtlClass.Nodes.Count > 0)
				{
					if (xtlClass.Selection.Count >0)
					{
						bok_Click(null, null);
					}
				}
			}
			catch
			{
				
			}

		}
	}
}
