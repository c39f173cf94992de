/*
 * Lets the user pick one entry from the LOV rows that belong to a single CH_ID, shown in a
 * DevExpress tree list, and returns its LOV_VALUE through LOVValue. The constructor stores the
 * shared Tools object and the id. The Load event then runs FormLoad, which queries and fills the
 * tree, and after that sets up CWEI for the form. Changing the selection copies the row's
 * description into txtSelection. Select or a double-click stores the focused row's value, Exit
 * stores an empty string, and both hide the form rather than dispose it so the caller can read
 * LOVValue afterwards.
 */
#region Imports

using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Shared;
using WSecurity.BLL;
using CWEI = Shared.CWEIManager;

#endregion

namespace CustomProperties
{
	public class frmLOVSelect : System.Windows.Forms.Form
	{
		#region begin: local variable definitions..

		/// <summary>
		/// CH_ID filter that FormLoad appends to its WHERE clause; it is set once by the
		/// constructor.
		/// </summary>
		private int iCh_id;
		private int iRet;
		private string[] sSql;

		/// <summary>
		/// First table of the query result; it is the source the tree list is populated from.
		/// </summary>
		private DataTable oDt;
		private string sErr;
		private Tools oTools;
		private System.Windows.Forms.TextBox txtSelection;
		private System.Windows.Forms.Label label1;
		private DevExpress.XtraTreeList.TreeList xtlLOVValues;
		private System.Windows.Forms.Button btnSelect;
		private System.Windows.Forms.Button btnExit;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLOV_DESCR;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLOV_ID;
		private System.Windows.Forms.GroupBox groupBox1;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLOV_VALUE;
		private string sLOVValue;

		#endregion

		#region begin: PROPERTIES..

		/// <summary>
		/// Stays null until Select or Exit runs; after that it holds the chosen LOV_VALUE, or ""
		/// when Exit is used or nothing was selected.
		/// </summary>
		public string LOVValue
		{
			get { return sLOVValue; }
			set { sLOVValue = value; }
		}

		#endregion

		#region Construction and Clean Up...

		/// <summary>
		/// Constructor
		/// </summary>
		public frmLOVSelect(ref Tools roTools, int riCh_ID, ref string rsLOVValue)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			oTools = roTools;
			iCh_id = riCh_ID;

		}

		/// <summary>
		/// Clean Up
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Events....

		/// <summary>
		/// frmLOVSelect_Load event.
		/// </summary>
		private void frmLOVSelect_Load(object sender, System.EventArgs e)
		{
			try
			{
				FormLoad();
				CWEI _iControl;
				object _oMe;

				_iControl = new CWEI(ref oTools);
				_oMe = this;
				string wsErrorCode = string.Empty;
				if ((_iControl.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name,
										  this.Name, ref _oMe, ref wsErrorCode) != 1))
				{
					//There are no attributes declared for this form.. 
				}

			}

			catch (Exception oEx)
			{
				// FormLoad failures reach here already wrapped with code 500004, and GetMessage
				// wraps them again under 500002. Logging is in its own try so a failing log cannot
				// escape the Load handler.
				System.Windows.Forms.MessageBox.Show(oTools.GetMessage(oEx.Message, 500002, true),
					oTools.ApplicationName,
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Exclamation);
				try
				{
					oTools.ErrorLog(oEx.ToString(), oEx.Message, "", this.Name, "CustomProperties");
				}
				catch
				{
					//catch errors thrown from the error log - not an issue..
				}
			}
		}

		/// <summary>
		/// xtlLOVValues_SelectionChanged event.
		/// </summary>
		private void xtlLOVValues_SelectionChanged(object sender, System.EventArgs e)
		{
			try
			{
				DisplayChangedValues();
			}
			catch (Exception oEx)
			{
				System.Windows.Forms.MessageBox.Show(oTools.GetMessage(oEx.Message, 500006, true),
					oTools.ApplicationName,
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Exclamation);
				try
				{
					oTools.ErrorLog(oEx.ToString(), oEx.Message, "", this.Name, "CustomProperties");
				}
				catch
				{
					//catch errors thrown from the error log - not an issue..
				}
			}

		}

		/// <summary>
		/// btnSelect_Click event.
		/// </summary>
		private void btnSelect_Click(object sender, System.EventArgs e)
		{
			try
			{
				LOVSelect();
			}
			catch (Exception oEx)
			{
				System.Windows.Forms.MessageBox.Show(oTools.GetMessage(oEx.Message, 500005, true),
					oTools.ApplicationName,
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Exclamation);
				try
				{
					oTools.ErrorLog(oEx.ToString(), oEx.Message, "", this.Name, "CustomProperties");
				}
				catch
				{
					//catch errors thrown from the error log - not an issue..
				}
			}

		}

		/// <summary>
		/// btnExit_Click event.
		/// </summary>
		private void btnExit_Click(object sender, System.EventArgs e)
		{
			// Clearing the value lets the caller treat Exit the same as an empty selection.
			sLOVValue = "";
			Hide();
		}

		private void frmLOVSelect_FormClosing(object sender, FormClosingEventArgs e)
		{
			// e.Cancel is not set, so the close still goes ahead after the form is hidden.
			Hide();
		}

		#endregion

		#region begin: PRIVATE METHODS..

		/// <summary>
		/// Fills the grids on startup
		/// </summary>
		private void FormLoad()
		{
			oTools.Localize(this, Enumerators.FormID.frmSelectLOV);

			DataSet _oDs = new DataSet();

			sSql = new string[1];

			// The column order in this text does not decide what LOVSelect returns; that depends
			// on the tree's column order. iCh_id is an int, so it is concatenated without quotes.
			sSql[0] = "*," + "SELECT " +
						"LOV.LOV_DESCR," +
						"LOV.LOV_VALUE, " +
						"LOV.LOV_ID " +
					  "FROM " +
						"LOV " +
					  "WHERE CH_ID =" + iCh_id;
			try
			{
				iRet = oTools.GetData(oTools.Native, sSql, ref _oDs, ref sErr);
				// A result of -1 marks failure, and sErr then carries the reason passed to
				// GetMessage.
				if (iRet == -1)
				{
					throw new Exception(oTools.GetMessage(sErr, 500003, true));
				}

				oDt = _oDs.Tables[0];

				// Existing nodes are removed so the tree shows only this query's rows.
				xtlLOVValues.ClearNodes();

				XTreeTools.PopulateTreeList(ref xtlLOVValues, oDt, ref sErr);
			}
			catch
			{
				// Every failure in the block lands here, including the exception thrown above. It
				// is replaced by a new one built from sErr with code 50004.
				throw new Exception(oTools.GetMessage(sErr, 50004, true));
			}
		}

		private void LOVSelect()
		{
			TreeListNode _oNode;
			try
			{
				// With nothing selected the result is "", and the form still hides.
				if (xtlLOVValues.Selection.Count <= 0)
				{
					sLOVValue = "";
				}
				else
				{
					// The value comes from the focused node, not from Selection. If no node has
					// focus, sLOVValue keeps its previous value.
					_oNode = xtlLOVValues.FocusedNode;
					if (_oNode != null)
					{
						// Index 1 is the second tree column, tlcLOV_VALUE, in the order the
						// columns are added in InitializeComponent. Reordering those columns
						// changes what is returned.
						sLOVValue = _oNode[1].ToString().Trim();
					}
				}

				Hide();
			}
			catch (Exception oEx)
			{
				System.Windows.Forms.MessageBox.Show(oEx.Message, oTools.ApplicationName,
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Exclamation);
				try
				{
					oTools.ErrorLog(oEx.ToString(), oEx.Message, "", this.Name, "CustomProperties");
				}
				catch
				{
					//catch errors thrown from the error log - not an issue..
				}
			}
		}

		private void DisplayChangedValues()
		{
			try
			{
				//display the changed value in the text box
				if (xtlLOVValues.Selection[0] != null)
				{
					// This reads the cell by field name, so column order does not matter here.
					txtSelection.Text = xtlLOVValues.Selection[0]["LOV_DESCR"].ToString().Trim();
				}
			}
			catch (Exception oEx)
			{
				try
				{
					oTools.ErrorLog(oEx.ToString(), oEx.Message, "", this.Name, "CustomProperties");
				}
				catch
				{
					//catch errors thrown from the error log - not an issue..
				}
				// The SelectionChanged handler catches this and wraps its message again under
				// 500006 before showing it.
				throw new Exception(oTools.GetMessage(oEx.Message, 500007, true));
			}
		}
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLOVSelect));
			this.txtSelection = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.xtlLOVValues = new DevExpress.XtraTreeList.TreeList();
			this.tlcLOV_DESCR = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcLOV_VALUE = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.tlcLOV_ID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.btnSelect = new System.Windows.Forms.Button();
			this.btnExit = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			((System.ComponentModel.ISupportInitialize)(this.xtlLOVValues)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// txtSelection
			// 
			resources.ApplyResources(this.txtSelection, "txtSelection");
			this.txtSelection.Name = "txtSelection";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// xtlLOVValues
			// 
			this.xtlLOVValues.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcLOV_DESCR,
            this.tlcLOV_VALUE,
            this.tlcLOV_ID});
			resources.ApplyResources(this.xtlLOVValues, "xtlLOVValues");
			this.xtlLOVValues.Name = "xtlLOVValues";
			this.xtlLOVValues.OptionsBehavior.Editable = false;
			this.xtlLOVValues.OptionsMenu.EnableColumnMenu = false;
			this.xtlLOVValues.OptionsMenu.EnableFooterMenu = false;
			this.xtlLOVValues.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.xtlLOVValues.OptionsView.ShowRoot = false;
			this.xtlLOVValues.SelectionChanged += new System.EventHandler(this.xtlLOVValues_SelectionChanged);
			this.xtlLOVValues.DoubleClick += new System.EventHandler(this.btnSelect_Click);
			// 
			// tlcLOV_DESCR
			// 
			resources.ApplyResources(this.tlcLOV_DESCR, "tlcLOV_DESCR");
			this.tlcLOV_DESCR.FieldName = "LOV_DESCR";
			this.tlcLOV_DESCR.Name = "tlcLOV_DESCR";
			this.tlcLOV_DESCR.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcLOV_DESCR.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcLOV_VALUE
			// 
			resources.ApplyResources(this.tlcLOV_VALUE, "tlcLOV_VALUE");
			this.tlcLOV_VALUE.FieldName = "LOV_VALUE";
			this.tlcLOV_VALUE.Name = "tlcLOV_VALUE";
			// 
			// tlcLOV_ID
			// 
			resources.ApplyResources(this.tlcLOV_ID, "tlcLOV_ID");
			this.tlcLOV_ID.FieldName = "LOV_ID";
			this.tlcLOV_ID.Name = "tlcLOV_ID";
			this.tlcLOV_ID.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.tlcLOV_ID.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// btnSelect
			// 
			resources.ApplyResources(this.btnSelect, "btnSelect");
			this.btnSelect.Name = "btnSelect";
			this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
			// 
			// btnExit
			// 
			resources.ApplyResources(this.btnExit, "btnExit");
			this.btnExit.Name = "btnExit";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.txtSelection);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// frmLOVSelect
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.btnSelect);
			this.Controls.Add(this.xtlLOVValues);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmLOVSelect";
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmLOVSelect_FormClosing);
			this.Load += new System.EventHandler(this.frmLOVSelect_Load);
			((System.ComponentModel.ISupportInitialize)(this.xtlLOVValues)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
    }
}
