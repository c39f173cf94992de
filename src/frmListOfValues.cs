/*
 * A WinForms dialog that shows the rows of the LOV table for one CH_ID in a read-only,
 * multi-select DevExpress tree list. The constructor stores the shared tools object and the id.
 * When the form loads, it shows a status message and a wait cursor, calls FillTreelist, and then
 * restores both. FillTreelist queries through oTools.GetData, binds the first returned table's
 * default view, sets the table's key and selects the first node. The load handler then creates a
 * CWEIManager and initialises it with the module name and form name, while the exit button closes
 * the form.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Microsoft.Win32;

#endregion

namespace CustomProperties
{
	/// <summary>
    /// Threed Custom Property: Display a List of values
    /// Form Description: Display a list of values for a particular threed custom property
	/// </summary>
    public class frmListOfValues : System.Windows.Forms.Form
	{
        # region private class members

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnExit;
        private DevExpress.XtraTreeList.TreeList xtlLOV;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCHId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLOVId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLOVDesc;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLOVValues;
        private System.Windows.Forms.Button button1;

        /// <summary>
        /// Used for data access, status messages and error logging; it is assigned in the
        /// constructor, so Load and FillTreelist depend on it being non-null.
        /// </summary>
        private Shared.Tools oTools;

        /// <summary>
        /// The CH_ID value that filters the query; it is fixed once the form is constructed.
        /// </summary>
        private int irch;
        private bool bflag;
        /// <summary>
        /// GetData fills this by ref, and its first table stays bound to the tree list after
        /// FillTreelist returns.
        /// </summary>
        private DataSet oDs;

        #endregion

        #region private Methods

        /// <summary>
        /// Dispose any managed resources being used
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Child components are released only on an explicit Dispose, not from the finalizer
            // path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmListOfValues));
            this.btnExit = new System.Windows.Forms.Button();
            this.xtlLOV = new DevExpress.XtraTreeList.TreeList();
            this.tlcCHId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcLOVId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcLOVDesc = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcLOVValues = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.button1 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.xtlLOV)).BeginInit();
            this.SuspendLayout();
            // 
            // btnExit
            // 
            resources.ApplyResources(this.btnExit, "btnExit");
            this.btnExit.Name = "btnExit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // xtlLOV
            // 
            this.xtlLOV.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcCHId,
            this.tlcLOVId,
            this.tlcLOVDesc,
            this.tlcLOVValues});
            resources.ApplyResources(this.xtlLOV, "xtlLOV");
            this.xtlLOV.Name = "xtlLOV";
            this.xtlLOV.OptionsBehavior.Editable = false;
            this.xtlLOV.OptionsMenu.EnableColumnMenu = false;
            this.xtlLOV.OptionsMenu.EnableFooterMenu = false;
            this.xtlLOV.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlLOV.OptionsSelection.MultiSelect = true;
            this.xtlLOV.OptionsView.ShowFocusedFrame = false;
            this.xtlLOV.OptionsView.ShowRoot = false;
            // 
            // tlcCHId
            // 
            resources.ApplyResources(this.tlcCHId, "tlcCHId");
            this.tlcCHId.FieldName = "CH_ID";
            this.tlcCHId.Name = "tlcCHId";
            this.tlcCHId.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcCHId.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcLOVId
            // 
            resources.ApplyResources(this.tlcLOVId, "tlcLOVId");
            this.tlcLOVId.FieldName = "LOV_ID";
            this.tlcLOVId.Name = "tlcLOVId";
            this.tlcLOVId.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcLOVId.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcLOVDesc
            // 
            resources.ApplyResources(this.tlcLOVDesc, "tlcLOVDesc");
            this.tlcLOVDesc.FieldName = "LOV_DESCR";
            this.tlcLOVDesc.Name = "tlcLOVDesc";
            this.tlcLOVDesc.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcLOVDesc.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcLOVValues
            // 
            resources.ApplyResources(this.tlcLOVValues, "tlcLOVValues");
            this.tlcLOVValues.FieldName = "LOV_VALUE";
            this.tlcLOVValues.Name = "tlcLOVValues";
            this.tlcLOVValues.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcLOVValues.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            // 
            // frmListOfValues
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.xtlLOV);
            this.Controls.Add(this.btnExit);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmListOfValues";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmListOfValues_Load);
            ((System.ComponentModel.ISupportInitialize)(this.xtlLOV)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Fill the treelist by the passed cutomproptype
        /// </summary>
        /// <param name="xtlLOV">tlLOV</param>
        public int FillTreelist(DevExpress.XtraTreeList.TreeList xtlLOV)
        {
            // Stays -1 if an exception is thrown before GetData returns.
            int iRetVal = -1;
            string sErrMsg = "";
            string[] sAryCommand = new string[1];

            // Old nodes are cleared before the query, so a failed load leaves the list empty.
            xtlLOV.ClearNodes();

            try
            {
                // irch is an int, so an id of 5 gives "... where CH_ID =5".
                sAryCommand[0] = "*,SELECT * FROM LOV where CH_ID =" + irch;
                iRetVal = oTools.GetData(oTools.Native, sAryCommand, ref oDs, ref sErrMsg);
                // GetData reports success as 1; any other value is shown with its error text and
                // passed back to the caller unchanged.
                if (iRetVal != 1)
                {
                    MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return iRetVal;
                }

                xtlLOV.DataSource = oDs.Tables[0].DefaultView;
                xtlLOV.KeyFieldName = "CH_Id";

                // LOV_ID must be unique in the result; if it is not, setting the key throws and
                // the catch block below handles it.
                oDs.Tables[0].PrimaryKey = new DataColumn[] { oDs.Tables[0].Columns["LOV_ID"] };
                // An empty result leaves nothing selected.
                if (xtlLOV.Nodes.Count > 0)
                {
                    bflag = true;
                    xtlLOV.Nodes.FirstNode.Selected = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                iRetVal = -1;
                // Logging has its own try so that a failure while logging cannot escape after the
                // message has already been shown.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties");
                }
                catch
                {
                }
            }

            return iRetVal;
        }

        #endregion

        #region public methods

        /// <summary>
        /// Initialise all private variables
        /// </summary>
        /// <param name="roTools">roTools</param>
        /// <param name="irchId">irchId</param>
        public frmListOfValues(ref Shared.Tools roTools, ref int irchid)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // irchid is an int, so the field keeps a copy; later changes the caller makes to its
            // variable are not seen here.
            oTools = roTools;
            irch = irchid;
        }

        #endregion

        #region Button Click events

        private void btnExit_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        #endregion

        private void frmListOfValues_Load(object sender, EventArgs e)
        {
            oTools.Msg("Initilising...");
            Cursor.Current = Cursors.WaitCursor;

            // The return value is not checked because FillTreelist already shows its own error
            // messages.
            FillTreelist(xtlLOV);
            bflag = true;

            oTools.Msg();
            Cursor.Current = Cursors.Default;

            //Enterprise Integration (WEI) code
            Shared.CWEIManager oWEI = null;
            object oFormSender = null;
            // This runs after the data load and cursor reset, so it happens whether or not the
            // fill succeeded.
            oWEI = new Shared.CWEIManager(ref oTools);
            oFormSender = (Object)this;

            string sError = string.Empty;
            oWEI.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oFormSender, ref sError);
        }
	}
}
