/*
 * Lets the user filter document classes by description and pick one or more of them. A search
 * sends a query for CL_ID and CL_DESCR through Shared.Tools into oDs, binds the first table to the
 * tree list and keys that table on CL_ID. Select then looks up each selected node by that key and
 * copies the matching rows into the public coDs. Closing is cancelled and turned into Hide, so a
 * caller can show the form, wait for it to hide and then read coDs. Load runs one search before
 * the user can select anything.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;
using Shared;

namespace CustomProperties
{
    /// <summary>
    /// Class shows Search filter for Class
    /// </summary>
    /// <remarks> To filter and select Document Class</remarks>
    public class frmSearchClass : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        #region Private Members

        //Treelist to show document class
        private DevExpress.XtraTreeList.TreeList xtlClass;

        //treelist column items
        private DevExpress.XtraTreeList.Columns.TreeListColumn xclId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn xclClDesc;

        private System.Windows.Forms.GroupBox gboClass;
        private System.Windows.Forms.TextBox txtClassDesc;
        private System.Windows.Forms.Label lblClass;

        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Button btnSelect;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnclear;
        //Shared.Tools used to get the connection to the database
        private Shared.Tools oTools;

        //Dataset contains query result
        private DataSet oDs;

        //Dataset contains the selected doc class
        public DataSet coDs;

        #endregion

        /// <summary>
        /// Columns bind to the CL_ID and CL_DESCR fields of the query result, MultiSelect lets
        /// SelectClass receive several nodes, and the Load and FormClosing handlers that drive the
        /// first search and the hide-on-close behaviour are hooked up here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSearchClass));
            this.xtlClass = new DevExpress.XtraTreeList.TreeList();
            this.xclId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.xclClDesc = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.gboClass = new System.Windows.Forms.GroupBox();
            this.txtClassDesc = new System.Windows.Forms.TextBox();
            this.lblClass = new System.Windows.Forms.Label();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnSelect = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnclear = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.xtlClass)).BeginInit();
            this.gboClass.SuspendLayout();
            this.SuspendLayout();
            // 
            // xtlClass
            // 
            this.xtlClass.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.xclId,
            this.xclClDesc});
            resources.ApplyResources(this.xtlClass, "xtlClass");
            this.xtlClass.Name = "xtlClass";
            this.xtlClass.OptionsBehavior.Editable = false;
            this.xtlClass.OptionsMenu.EnableColumnMenu = false;
            this.xtlClass.OptionsMenu.EnableFooterMenu = false;
            this.xtlClass.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlClass.OptionsSelection.MultiSelect = true;
            this.xtlClass.OptionsView.ShowFocusedFrame = false;
            this.xtlClass.OptionsView.ShowRoot = false;
            this.xtlClass.DoubleClick += new System.EventHandler(this.xtlClass_DoubleClick);
            // 
            // xclId
            // 
            resources.ApplyResources(this.xclId, "xclId");
            this.xclId.FieldName = "CL_ID";
            this.xclId.Name = "xclId";
            this.xclId.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.xclId.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // xclClDesc
            // 
            resources.ApplyResources(this.xclClDesc, "xclClDesc");
            this.xclClDesc.FieldName = "CL_DESCR";
            this.xclClDesc.Name = "xclClDesc";
            this.xclClDesc.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.xclClDesc.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gboClass
            // 
            this.gboClass.Controls.Add(this.txtClassDesc);
            this.gboClass.Controls.Add(this.lblClass);
            resources.ApplyResources(this.gboClass, "gboClass");
            this.gboClass.Name = "gboClass";
            this.gboClass.TabStop = false;
            // 
            // txtClassDesc
            // 
            resources.ApplyResources(this.txtClassDesc, "txtClassDesc");
            this.txtClassDesc.Name = "txtClassDesc";
            // 
            // lblClass
            // 
            resources.ApplyResources(this.lblClass, "lblClass");
            this.lblClass.Name = "lblClass";
            // 
            // btnSearch
            // 
            resources.ApplyResources(this.btnSearch, "btnSearch");
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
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
            // btnclear
            // 
            resources.ApplyResources(this.btnclear, "btnclear");
            this.btnclear.Name = "btnclear";
            this.btnclear.Click += new System.EventHandler(this.btnclear_Click);
            // 
            // frmSearchClass
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnclear);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.gboClass);
            this.Controls.Add(this.xtlClass);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSearchClass";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSearchClass_FormClosing);
            this.Load += new System.EventHandler(this.frmSearchClass_Load);
            ((System.ComponentModel.ISupportInitialize)(this.xtlClass)).EndInit();
            this.gboClass.ResumeLayout(false);
            this.gboClass.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Overloaded Dispose method to release 
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    if (this.components != null)
                    {
                        components.Dispose();
                    }
                }
                // Kept inside the try, so a failure in the base dispose is swallowed as well.
                base.Dispose(disposing);
            }
            catch
            {
                //in the event an error was encountered in disposing, don't allow to stop the application
            }
        } 

        /// <summary>
        /// This method is to search the document class
        /// </summary>
        /// <remarks>Its get the required values from the table and bind the items
        /// with the tree list</remarks>
        private void SearchClass()
        {

            int iRetVal = -1;
            string sErrMsg = "";
            string[] sSQL = new string[1];

            // Msg with text before the query and Msg with no arguments afterwards bracket the
            // search, together with the wait cursor.
            oTools.Msg("Searching...");
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            // Every query carries this fixed condition, so the description filter below can always
            // be appended with And.
            sSQL[0] = "*, SELECT CL_ID,CL_DESCR FROM CLASS_MSTR Where CL_DESCR <> '!@#$%^&' ";

            //append the desc to the query
            if (!txtClassDesc.Text.ToString().Trim().Equals(""))
            {
                // This makes a prefix match: the untrimmed box text goes through CompileSQL and
                // gets a trailing %. A box holding only spaces skips the filter, because the test
                // above trims.
                sSQL[0] = sSQL[0] + "And CL_DESCR like '" + oTools.CompileSQL(txtClassDesc.Text.ToString()) + "%' ";
            }
            try
            {
                //get the result
                iRetVal = oTools.GetData(oTools.Native, sSQL, ref oDs, ref sErrMsg);

                // GetData reports success with 1; any other value shows sErrMsg and leaves the
                // tree list bound to whatever it had before.
                if (iRetVal != 1)
                {
                    System.Windows.Forms.MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    //bind the items to the treelist
                    xtlClass.DataSource = oDs.Tables[0];
                    xtlClass.KeyFieldName = "CL_Id";
                    xtlClass.DataSource = oDs.Tables[0].DefaultView;
                    // The key on CL_ID is what lets SelectClass use Rows.Find, which throws on a
                    // table without a primary key. It is set after every successful search, and
                    // Clone in SelectClass carries it into coDs.
                    oDs.Tables[0].PrimaryKey = new DataColumn[] { oDs.Tables[0].Columns["CL_ID"] };
                }

            }
            catch (Exception ex)
            {

                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties");
                }
                catch
                {
                }
            }
            // Reached after success, after a failed GetData and after a caught exception, so in
            // each of these cases the status text and cursor are restored.
            oTools.Msg();
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// This method is to select the doc class
        /// </summary>
        /// <remarks> It stores the selected items to a dataset coDs</remarks>
        private void SelectClass()
        {
            try
            {
                TreeListNode oNode;
                DataRow oRow;

                //if nothing is selected
                if (xtlClass.Selection.Count == 0)
                {
                    // With no selection, coDs keeps its previous contents and the form stays
                    // visible.
                    return;
                }

                //initialise
                coDs = oDs.Clone();

                //for each selection , add to coDs
                foreach (TreeListNode oNode_loopVariable in xtlClass.Selection)
                {
                    oNode = oNode_loopVariable;
                    // Each node is looked up in oDs by its CL_ID value as text; a node with no
                    // matching row is skipped without a message.
                    oRow = oDs.Tables[0].Rows.Find((Object)(oNode.GetValue("CL_ID")).ToString());
                    if (oRow != null)
                    {
                        // ImportRow copies the row into the cloned table, which already has the
                        // schema and key of oDs, so selecting two matching nodes gives coDs one
                        // table of two rows.
                        coDs.Tables[0].ImportRow(oRow);
                    }
                }

                //accept changes
                coDs.AcceptChanges();

                //exit
                this.Hide();
            }
            catch (System.Exception ex)
            {
                // The form stays visible so the user can retry; coDs may then hold the fresh clone
                // with only the rows imported before the failure.
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties");
                }
                catch
                {
                }
                return;
            }

        }
        #region " Events "
        /// <summary>
        /// Event is raised when the form loads 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks>Initialises the datasets</remarks>
        private void frmSelectDocCategory_Load(System.Object sender, System.EventArgs e)
        {

            //initilaise
            oDs = new DataSet();
            coDs = new DataSet();

        }

        /// <summary>
        /// Event is raised when the search button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks>Calls the method SearchClass</remarks>
        private void btnSearch_Click(object sender, System.EventArgs e)
        {
            try
            {
                // SearchClass catches its own exceptions, so this handler only sees what escapes
                // from its catch blocks.
                SearchClass();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Event is raised when the select button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks>Calls the method SelectClass</remarks>
        private void btnSelect_Click(object sender, System.EventArgs e)
        {
            try
            {
                SelectClass();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Event is raised when the exit button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks>Exit the form</remarks>
        private void btnExit_Click(object sender, System.EventArgs e)
        {
            // Hiding rather than closing keeps coDs readable by the caller; it still holds the
            // last selection, not an empty set.
            this.Hide();
        }

        /// <summary>
        /// Event is raised when the Form is closing
        /// </summary>
        private void frmSearchClass_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Cancelling turns every close request into Hide, so the instance and both datasets
            // survive to be shown again.
            e.Cancel = true;
            this.Hide();
        }
        /// <summary>
        /// Event is raised when the form loads
        /// </summary>
        /// <remarks>It calls the SearchClass Method to load the class on the
        /// list, also initialises the CWEI Manager for this form</remarks>
        private void frmSearchClass_Load(object sender, System.EventArgs e)
        {
            try
            {
                // Runs before the CWEI setup so the list is filled when the form first appears,
                // filtered by whatever the description box holds at that point.
                SearchClass();

                //Instantiate the CWEI manager
                Shared.CWEIManager oCWEIManager = null;

                object oForm = null;

                oCWEIManager = new Shared.CWEIManager(ref oTools);

                oForm = this;

                string sInitErr = string.Empty;

                // The manager receives this module's file name, the form's Name and the form
                // itself by reference; sInitErr is passed by reference alongside them.
                oCWEIManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oForm, ref sInitErr);


            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties");
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Event is raised when the clear button is clicked 
        /// </summary>
        private void btnclear_Click(object sender, EventArgs e)
        {
            // Emptying the box first makes SearchClass drop the like filter, so the list returns
            // to every class that passes the fixed condition.
            txtClassDesc.Text = string.Empty ;
            try
            {
                SearchClass();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties");
                }
                catch
                {
                }
            }
        }
        #endregion

        #region " Constructor "

        /// <summary>
        /// Constructor
        /// </summary>
        public frmSearchClass()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Overloaded Constructor
        /// </summary>
        /// <param name="roTools">Shared.Tools</param>
        public frmSearchClass(ref Shared.Tools roTools)
        {
            InitializeComponent();
            // Only this constructor sets oTools, and every search, message box title and error log
            // in the form goes through it.
            oTools = roTools;
        }
        #endregion

        private void xtlClass_DoubleClick(object sender, EventArgs e)
        {
        }

    }
}
