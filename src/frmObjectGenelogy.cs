/*
 * Shows, in one grouped grid, every object kind and genealogy entry that has custom classes linked
 * to it, and lets the user add links, edit them or remove them. FillObjectClassDetails runs one
 * SQL batch through the shared tools object into oDsObjectGenClass. It then calls
 * CheckModuleLicenseDetails, which deletes rows for modules the licence web API does not report as
 * licensed, and only after that binds the table to the grid. The Add, Properties and Remove
 * handlers each check security through one lazily created oCsecurity, then open a dialog or delete
 * links, and reload the grid through FillObjectClassDetails when they succeed. Because the licence
 * check reads Tables[0] of the shared dataset, it only works after a successful GetData has filled
 * that dataset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using WMsg;
using Nucleus_GateWay.Utilities;


namespace CustomProperties
{
    public partial class frmObjectGenelogy : Form
    {
        public enum SearhModule { CustCharacteristics, CustClass }
        /// <summary>
        /// Supplied by the caller through the constructor and used for every data call, log entry,
        /// help request and child dialog.
        /// </summary>
        private Shared.Tools oTools;
        /// <summary>
        /// Holds the grid's data source; CheckModuleLicenseDetails removes rows from its first
        /// table in place, and the grid binds to that table's DefaultView.
        /// </summary>
        private System.Data.DataSet oDsObjectGenClass = null;
        /// <summary>
        /// Created on the first button click and reused by the Add, Properties and Remove checks.
        /// </summary>
        private WSecurity.CSecurity oCsecurity = null;
        /// <summary>
        /// Holds the result of the most recent security check; each handler resets it to false
        /// before checking again.
        /// </summary>
        private bool bSecurity = false;


        ///<summary>
        ///Constructor
        ///</summary>
        ///<Param1>sExplorer - the form is being called in Explorer Mode.</Param1>
        ///<RefParam2>oTools - Tools object</Param2>
        ///<Returns>Nothing</Result>
        public frmObjectGenelogy(string sExplorer, ref Shared.Tools roTools)
        {
            // Stored before the designer code runs so that every handler, the Load event included,
            // uses the caller's tools instance.
            oTools = roTools;
            InitializeComponent();
        }


        /// <summary>
        /// Reloads the grid and tries to keep the user's place. It remembers the focused row
        /// handle, runs the query batch, prunes unlicensed kinds, rebinds, and then puts focus back
        /// on the same handle. A GetData failure is thrown as an exception carrying the error text,
        /// and each caller catches it.
        /// </summary>
        private void FillObjectClassDetails()
        {
            string[] s = new string[1];
            int iRet = -1;
            string sErr = string.Empty;
            // DefaultView is the grid's main view, gvCustomPropObjLink, which the designer set as
            // MainView.
            DevExpress.XtraGrid.Views.Grid.GridView oView = (DevExpress.XtraGrid.Views.Grid.GridView)this.grdCustomPropObjLink.DefaultView;
            int irowIndex = 0;
            // If the grid is empty or nothing is selected, irowIndex stays 0, so the first row
            // handle gets focus after the reload.
            if (oView.RowCount > 0 && oView.GetSelectedRows().Length != 0)
            {
                // XtraGrid gives group rows negative handles, and this view is grouped by one
                // column, so a focused group row yields a negative value that the restore below
                // skips.
                irowIndex = oView.FocusedRowHandle;
            }
            // The batch first rebuilds the #Risk_Category temp table from a recursive CTE over
            // non-obsolete risk categories. Each root gets parent -1 and the path 'Risk --> ' plus
            // its description, and each child appends ' --> ' plus its description cut to 32
            // characters, so root Safety with child Fire gives 'Risk --> Safety --> Fire'. A
            // synthetic row with id -1 and the plain label 'Risk' is added to the table. The temp
            // table is dropped first so that a second reload in the same session can create it
            // again.
            s[0] = "*," + @"IF OBJECT_ID('tempdb..#Risk_Category') IS NOT NULL DROP TABLE tempdb..#Risk_Category
                    ;WITH CTE AS
					(
   					   SELECT    RISK_CATEGORY_ID,-1 as RISK_CATEGORY_PARENT_ID,RISK_CATEGORY_CODE,RISK_CATEGORY_DESC,'Risk --> '+cast(RISK_CATEGORY_DESC as nvarchar(4000))as Risk_String
						FROM RISK_CATEGORY_MASTER WHERE RISK_CATEGORY_PARENT_ID is null and  IS_OBSOLETE=0
   					   UNION ALL
   					   SELECT    OA.RISK_CATEGORY_ID,OA.RISK_CATEGORY_PARENT_ID,OA.RISK_CATEGORY_CODE,OA.RISK_CATEGORY_DESC , cte.Risk_String +' --> ' +cast(oa.RISK_CATEGORY_DESC as nvarchar(32)) as Risk_String
						FROM RISK_CATEGORY_MASTER OA 
   					   INNER JOIN CTE
   					   ON CTE.RISK_CATEGORY_ID = OA.RISK_CATEGORY_PARENT_ID
					   where IS_OBSOLETE=0
					)
					select * INTO #Risk_Category from 
                    (select -1 RISK_CATEGORY_ID,NULL RISK_CATEGORY_PARENT_ID,'Risk' RISK_CATEGORY_CODE,'Risk' RISK_CATEGORY_DESC,'Risk' Risk_String
                     union all
                     select * from cte
					/*where not exists(select 1 from RISK_CATEGORY_MASTER r where r.RISK_CATEGORY_PARENT_ID=cte.RISK_CATEGORY_ID)*/ )a 
                    order by RISK_CATEGORY_ID,RISK_CATEGORY_PARENT_ID ;
                SELECT * FROM (SELECT distinct CASE CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE WHEN 0 THEN 'DOCUMENT'  WHEN 1 THEN 'TASK' WHEN 5 THEN 'PROJECT' WHEN 2 THEN 'PART' WHEN 3 THEN 'CHANGE PROPOSAL' WHEN 4 THEN 'CHANGE NOTE' WHEN 8 THEN 'BOM ITEM' WHEN 14 THEN 'TIMESHEET'  WHEN 53 THEN 'COMMENT RESPONSE SHEET' 
                WHEN 69 THEN 'SNAG'                 
                WHEN 70 THEN 'ISSUE' 
                WHEN 78 THEN 'NON CONFORMANCES - SAFETY' 
                WHEN 79 THEN 'NON CONFORMANCES - QUALITY' 
                WHEN 48 THEN 'RULE'                 
                END AS OBJECT, 
                CASE CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE WHEN 3 THEN 'CHANGE PROPOSAL' WHEN 4 THEN 'CHANGE NOTE' WHEN 14 THEN 'TIMESHEET'   WHEN 15 THEN 'BOM Item' WHEN 53 THEN 'COMMENT RESPONSE SHEET' 
                    WHEN 69 THEN 'SNAG' 
                    WHEN 70 THEN 'ISSUE' 
                    WHEN 78 THEN 'NON CONFORMANCES - SAFETY' 
                    WHEN 79 THEN 'NON CONFORMANCES - QUALITY'                     
                ELSE GENEALOGY.GENEALOGY_STRING END AS GENEALOGY_STRING
                --,CUSTOM_CLASS_MSTR.CLASS_NAME AS CLASS_ASSIGNED ,CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID,'' as CLASS_IDS 
                 ,CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID AS GENO_KEY ,CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE
                FROM CUSTOM_OBJ_TYPE_CLASS_LINK 
                INNER JOIN GENEALOGY  ON CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID = GENEALOGY.GENO_KEY  AND (CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=0 OR CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=1 OR CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=48 OR CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=2  OR CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=5 OR CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=3 OR CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=4 OR CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=8 OR CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=14 OR CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=53
                    OR CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE in (69,70,79,78,48)
                    ) 
                --INNER JOIN CUSTOM_CLASS_MSTR  ON CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID = CUSTOM_CLASS_MSTR.CLASS_ID  
                UNION  
                SELECT 'SYSTEM', PART_GROUP_MSTR.GROUP_CODE
                --, CUSTOM_CLASS_MSTR.CLASS_NAME, CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID,'' as CLASS_IDS 
                ,  CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID AS GENO_KEY,CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE
                FROM CUSTOM_OBJ_TYPE_CLASS_LINK 
                INNER JOIN PART_GROUP_MSTR  ON CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID = PART_GROUP_MSTR.GROUP_ID AND  CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE = 34 
                --INNER JOIN CUSTOM_CLASS_MSTR  ON CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID = CUSTOM_CLASS_MSTR.CLASS_ID  

                UNION  
                SELECT 'PROJECT TYPE', ORDER_TYPE_MSTR.ORDER_TYPE_DESC
                --, CUSTOM_CLASS_MSTR.CLASS_NAME, CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID,'' as CLASS_IDS 
                ,  CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID AS GENO_KEY,CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE
                FROM CUSTOM_OBJ_TYPE_CLASS_LINK 
                INNER JOIN ORDER_TYPE_MSTR  ON CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID = ORDER_TYPE_MSTR.ORDER_TYPE_ID  AND CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=33 
                --INNER JOIN CUSTOM_CLASS_MSTR ON CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID = CUSTOM_CLASS_MSTR.CLASS_ID 
                UNION  
                SELECT 'BOM USAGE', BOM_USAGE_MASTER.BOM_USAGE
                --, CUSTOM_CLASS_MSTR.CLASS_NAME, CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID,'' as CLASS_IDS 
                , CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID AS GENO_KEY,CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE
                FROM CUSTOM_OBJ_TYPE_CLASS_LINK 
                INNER JOIN BOM_USAGE_MASTER ON CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID = BOM_USAGE_MASTER.BOM_USAGE_ID AND CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=35 
                --INNER JOIN CUSTOM_CLASS_MSTR ON CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID = CUSTOM_CLASS_MSTR.CLASS_ID 
                UNION 
                SELECT 'USER ORIGIN',DOC_ORG_MSTR.DESCR as GROUP_CODE
                --, CUSTOM_CLASS_MSTR.CLASS_NAME, CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID,'' as CLASS_IDS 
                ,  CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID AS GENO_KEY,CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE
                FROM CUSTOM_OBJ_TYPE_CLASS_LINK  
                --INNER JOIN CUSTOM_CLASS_MSTR ON CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID = CUSTOM_CLASS_MSTR.CLASS_ID   
                INNER JOIN DOC_ORG_MSTR ON DOC_ORG_MSTR.ID=CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID  
                where  CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=20  
                UNION  
                SELECT 'TRANSMITTAL TYPE', TRANSMITTAL_TYPE_MSTR.TRANS_CODE
                --, CUSTOM_CLASS_MSTR.CLASS_NAME, CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID,'' as CLASS_IDS 
                , CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID AS GENO_KEY,CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE
                FROM CUSTOM_OBJ_TYPE_CLASS_LINK  
                INNER JOIN TRANSMITTAL_TYPE_MSTR  ON CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID = TRANSMITTAL_TYPE_MSTR.TRANS_TYPE_ID   AND CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=23  
                --INNER JOIN CUSTOM_CLASS_MSTR ON CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID = CUSTOM_CLASS_MSTR.CLASS_ID   
                UNION 
                SELECT 'SUBMITTAL TYPE', TRANSMITTAL_TYPE_MSTR.TRANS_CODE
                --, CUSTOM_CLASS_MSTR.CLASS_NAME, CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID,'' as CLASS_IDS 
                ,   CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID AS GENO_KEY,CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE
                FROM CUSTOM_OBJ_TYPE_CLASS_LINK
                INNER JOIN TRANSMITTAL_TYPE_MSTR  ON CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID = TRANSMITTAL_TYPE_MSTR.TRANS_TYPE_ID   AND CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=41  
                 --INNER JOIN CUSTOM_CLASS_MSTR ON CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID = CUSTOM_CLASS_MSTR.CLASS_ID  
                UNION 
                SELECT 'SPECIALISATION', SPECIALISATION_MASTER.SPECIALISATION_NAME
                --, CUSTOM_CLASS_MSTR.CLASS_NAME, CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID,'' as CLASS_IDS 
                ,   CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID AS GENO_KEY,CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE
                FROM CUSTOM_OBJ_TYPE_CLASS_LINK
                INNER JOIN SPECIALISATION_MASTER  ON CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID = SPECIALISATION_MASTER.SPECIALISATION_ID   AND CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=29  
                 --INNER JOIN CUSTOM_CLASS_MSTR ON CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID = CUSTOM_CLASS_MSTR.CLASS_ID 
                UNION ALL
                SELECT DISTINCT  'BID SPECIFICATIONS' OBJECT
                , 'BID SPECIFICATIONS' AS GENEALOGY_STRING                
                , NULL AS GENO_KEY
                , CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE
                FROM CUSTOM_OBJ_TYPE_CLASS_LINK                
                WHERE CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=112
                UNION ALL
                SELECT DISTINCT   'RISK' OBJECT
                , Risk_String AS GENEALOGY_STRING                
                , COTCL.OBJ_TYPE_ID AS GENO_KEY
                , COTCL.OBJ_TYPE
                FROM CUSTOM_OBJ_TYPE_CLASS_LINK COTCL
				INNER JOIN #Risk_Category RCM  ON COTCL.OBJ_TYPE_ID=RCM.RISK_CATEGORY_ID				              
                WHERE COTCL.OBJ_TYPE=72
            ) A WHERE A.OBJECT IS NOT NULL 
            order by GENEALOGY_STRING
            ";

            // GetData fills oDsObjectGenClass by reference and returns -1 on failure, with the
            // reason in sErr. The final SELECT unions one branch per link kind. Genealogy-backed
            // OBJ_TYPE values are turned into a label by the CASE. Types 34, 33, 35, 20, 23, 41
            // and 29 join their own master table for the display text. Type 112 appears as one BID
            // SPECIFICATIONS row per distinct OBJ_TYPE with a NULL GENO_KEY, and type 72 is joined
            // to the risk paths. The outer filter drops any row whose OBJECT came out NULL, and
            // the result is ordered by GENEALOGY_STRING.
            iRet = oTools.GetData(oTools.Native, s, ref oDsObjectGenClass, ref sErr);

            if (iRet != -1)
            {
                // A successful call that returns no table leaves the grid bound to whatever it
                // showed before.
                if (oDsObjectGenClass != null && oDsObjectGenClass.Tables.Count > 0)
                {
                    // Runs before binding so that rows for unlicensed modules never reach the
                    // grid. Its return value is not checked, so a failed licence lookup still lets
                    // the grid load.
                    CheckModuleLicenseDetails();
                    grdCustomPropObjLink.DataSource = oDsObjectGenClass.Tables[0].DefaultView;
                }

                if (irowIndex >= 0)
                {
                    // Setting -1 first makes the next assignment a real change even when the
                    // handle is the same as before the reload, so the view focuses that row again.
                    oView.FocusedRowHandle = -1;
                    oView.FocusedRowHandle = irowIndex;

                }
            }
            else
            {
                // On the Load path this exception becomes a message box. On the button paths it is
                // only logged.
                throw new Exception(sErr);
            }

        }

        /// <summary>
        /// Removes the SNAG, ISSUE and NON CONFORMANCES rows from oDsObjectGenClass.Tables[0] when
        /// their modules are not licensed. It returns 1 when the licence list was read and applied,
        /// and -1 when the web API gave no response or any step threw.
        /// </summary>
        private int CheckModuleLicenseDetails()
        {

            // The web API client is built on the same tools instance, so the request carries the
            // signed-in session's token set below.
            Nucleus_GateWay.cWebAPI objCWebAPI = new Nucleus_GateWay.cWebAPI(ref oTools);
            System.Data.DataSet ODsModuleLicense = new System.Data.DataSet();

            try
            {
                Nucleus_GateWay.Utilities.DataRequest oDataRequest = new Nucleus_GateWay.Utilities.DataRequest();
                Nucleus_GateWay.Utilities.DataResponse oDataResponse = new Nucleus_GateWay.Utilities.DataResponse();
                string strXml = string.Empty;
                oDataRequest.filterCriteria = new List<FilterCriteria>();
                // Asks only for modules flagged LICENSE_REQUIRED = 1. The operator and data-type
                // codes are passed through as they stand.
                oDataRequest.filterCriteria.Add(new FilterCriteria { PROPERTY = "LICENSE_REQUIRED", PROPERTY_VALUE = "1", OPERATOR = 1, DATA_TYPE = 0 });

                oDataRequest.Token = oTools.sToken;
                // Posts the request and deserialises the reply into a DataResponse. A null result
                // is handled as its own case below.
                oDataResponse = objCWebAPI.Post<Nucleus_GateWay.Utilities.DataRequest, Nucleus_GateWay.Utilities.DataResponse>("Utilities/GetModuleLicenseDetails", oDataRequest);

                // With no response at all, the code treats every gated module as unlicensed and
                // removes all four of those labels before logging the failure and returning -1.
                if (oDataResponse == null)
                {
                    DataRow[] drRow = oDsObjectGenClass.Tables[0].Select("OBJECT='NON CONFORMANCES - SAFETY' OR OBJECT='NON CONFORMANCES - QUALITY' OR OBJECT='ISSUE' OR OBJECT='SNAG'");
                    if (drRow != null && drRow.Length > 0)
                    {
                        // The loop walks the array that Select returned rather than the Rows
                        // collection itself, so rows can be removed inside the loop.
                        foreach (DataRow dr in drRow)
                        {
                            oDsObjectGenClass.Tables[0].Rows.Remove(dr);
                        }
                    }
                    // Rows.Remove takes the rows out of the table; AcceptChanges then leaves the
                    // table with no pending row states before the grid binds to it.
                    oDsObjectGenClass.Tables[0].AcceptChanges();
                    oTools.ErrorLog("Nucleus WebAPI: Utilities/GetModuleLicenseDetails response is null", "Nucleus WebAPI not accessible.", " CheckModuleLicenseDetails", this.Name, " CustomProperties");
                    return -1;
                }
                if (oDataResponse != null)
                {
                    // Only the first error entry of the first ProcessDetails item is examined.
                    if (oDataResponse.ProcessDetails != null && oDataResponse.ProcessDetails[0].ErrorDetails != null && oDataResponse.ProcessDetails[0].ErrorDetails.Count > 0 && !string.IsNullOrWhiteSpace(oDataResponse.ProcessDetails[0].ErrorDetails[0].ErrorMsg))
                    {
                        // The exact licence-missing text is tolerated, and processing goes on to
                        // read DataList. Any other error text is thrown and ends up in the catch
                        // below, which returns -1 without removing any rows.
                        if (oDataResponse.ProcessDetails[0].ErrorDetails[0].ErrorMsg.ToString() != "License file missing. Please contact Administrator.")
                        {
                            throw new Exception(oDataResponse.ProcessDetails[0].ErrorDetails[0].ErrorMsg);
                        }
                    }
                }

                // When the list converts to no table or to an empty table, nothing is removed and
                // the method still returns 1, so every kind stays visible. This differs from the
                // null-response case above.
                ODsModuleLicense = objCWebAPI.ConvertDataListToDataSet(oDataResponse.DataList);
                if (ODsModuleLicense != null && ODsModuleLicense.Tables.Count > 0 && ODsModuleLicense.Tables[0].Rows.Count > 0)
                {
                    // A kind is hidden when its module is missing from the list or is listed with
                    // a LICENSED value other than 1. Modules 1002, 1003 and 1004 control SNAG,
                    // ISSUE and the two NON CONFORMANCES labels respectively.
                    if (ODsModuleLicense.Tables[0].Select("MODULE_ID=1002  AND LICENSED=1").Length == 0)
                    {
                        //Snag Module Not licensed
                        DataRow[] drRow = oDsObjectGenClass.Tables[0].Select("OBJECT='SNAG'");
                        if (drRow != null && drRow.Length > 0)
                        {
                            foreach (DataRow dr in drRow)
                            {
                                oDsObjectGenClass.Tables[0].Rows.Remove(dr);
                            }
                        }
                    }
                    if (ODsModuleLicense.Tables[0].Select("MODULE_ID=1003  AND LICENSED=1").Length == 0)
                    {
                        //Issue Module Not licensed
                        DataRow[] drRow = oDsObjectGenClass.Tables[0].Select("OBJECT='ISSUE'");
                        if (drRow != null && drRow.Length > 0)
                        {
                            foreach (DataRow dr in drRow)
                            {
                                oDsObjectGenClass.Tables[0].Rows.Remove(dr);
                            }
                        }
                    }
                    if (ODsModuleLicense.Tables[0].Select("MODULE_ID=1004  AND LICENSED=1").Length == 0)
                    {
                        //Non Conformances Module Not licensed
                        DataRow[] drRow = oDsObjectGenClass.Tables[0].Select("OBJECT='NON CONFORMANCES - SAFETY' OR OBJECT='NON CONFORMANCES - QUALITY'");
                        if (drRow != null && drRow.Length > 0)
                        {
                            foreach (DataRow dr in drRow)
                            {
                                oDsObjectGenClass.Tables[0].Rows.Remove(dr);
                            }
                        }
                    }
                    // Runs only when licence rows were returned, after all three module checks.
                    oDsObjectGenClass.Tables[0].AcceptChanges();
                }
                return 1;

            }

            catch (Exception ex)
            {
                // The exception is swallowed after logging, so any rows already removed before the
                // failure stay removed. If logging itself throws, the method still returns -1.
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Masters"); }
                catch { return -1; }
            }

            return -1;

        }
        ///<summary>
        ///Event is fired when the Form is loaded
        ///</summary>
        ///<RefParam1>sender - passes the object that fired the event</Param1>
        ///<RefParam2>e - passes the Event parameters</Param2>
        ///<Returns>Nothing</Result>
        private void frmObjectGenelogy_Load(object sender, EventArgs e)
        {
            string sSQL = string.Empty;
            string sErr = string.Empty;
            string[] SSql = new string[4];
            string objReferenceID = string.Empty;
            string solutionCode = string.Empty;
            string whereCondition = string.Empty;
            try
            {

                // The grid is display-only. All changes go through the dialogs opened by the
                // toolbar buttons.
                this.gvCustomPropObjLink.OptionsBehavior.Editable = false;
                btnAdd.Enabled = true;
                btnProperties.Enabled = true;
                btnRemove.Enabled = true;
                // Any failure from the load or the licence step jumps straight to the catch. In
                // that case the form opens with an empty grid and the initialisation below is
                // skipped.
                FillObjectClassDetails();
                Shared.CWEIManager oCWEI = default(Shared.CWEIManager);
                object theForm = null;
                // The manager is given the shared tools object and is initialised after the grid
                // has been filled.
                oCWEI = new Shared.CWEIManager(ref oTools);
                theForm = this;
                string sInitErr = string.Empty;
                // Initialise receives the executing assembly's module file name, this form's Name
                // and the form itself passed as an object reference. Nothing that follows depends
                // on what it returns.
                if (oCWEI.Initialise(Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref theForm,
                                         ref sInitErr) == 1) ;

            }
            catch (Exception ex)
            {
                // The error is shown to the user first and then logged. A failure while logging is
                // ignored.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties"); }
                catch { }
            }
        }

        ///<summary>
        ///Event is fired when the Add button is clicked
        ///</summary>
        ///<RefParam1>sender - passes the object that fired the event</Param1>
        ///<RefParam2>e - passes the Event parameters</Param2>
        ///<Returns>Nothing</Result>
        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            try
            {
                string Err = string.Empty;

                // Creates the security object only once, on the first click of Add, Properties or
                // Remove.
                if (oCsecurity == null) oCsecurity = new WSecurity.CSecurity(ref oTools);
                bSecurity = false;
                //this is to check security for creation of all  Objects	
                bSecurity = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.CustomCharDefChanges, 35, oTools.LoginName,
                    WSecurity.CSecurity.SecurityAccess.FullAccess, ref Err);

                // The action is blocked only when the check fails and also returns an error
                // message, and that message is what the user sees.
                if (!bSecurity && Err != String.Empty)
                {
                    MessageBox.Show(Err, oTools.ApplicationName, MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return;
                }

                DevExpress.XtraGrid.Views.Grid.GridView oView = (DevExpress.XtraGrid.Views.Grid.GridView)this.grdCustomPropObjLink.DefaultView;
                // The link dialog is opened in "Explorer" mode with the shared tools object.
                frmCustomObjectClassLink customForm = new frmCustomObjectClassLink("Explorer", ref oTools);

                // Preselects the object kind of the first selected row in the dialog. A selected
                // group row has no DataRow, so in that case the dialog opens without a preselected
                // kind.
                if (oView.RowCount > 0 && oView.SelectedRowsCount > 0)
                {
                    DataRow oRow = oView.GetDataRow(oView.GetSelectedRows()[0]);
                    if (oRow != null)
                        customForm.EditObject = oRow["OBJECT"].ToString();
                }

                customForm.StartPosition = FormStartPosition.CenterScreen;
                customForm.ShowDialog();
                // Only an OK result reloads the grid. Cancel leaves the current rows and focus
                // unchanged.
                if (customForm.DialogResult == DialogResult.OK)
                {
                    FillObjectClassDetails();
                }
            }
            catch (Exception ex)
            {
                // Errors here are only logged. No message box is shown, so a failed Add can look
                // like nothing happened.
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "btnAdd_Click ", "frmObjectGenealogy", " CustomProperties"); }
                catch { }
                return;
            }
        }
        ///<summary>
        ///Event is fired when the Edit Properties button is clicked
        ///</summary>
        ///<RefParam1>sender - passes the object that fired the event</Param1>
        ///<RefParam2>e - passes the Event parameters</Param2>
        ///<Returns>Nothing</Result>
        private void btnProperties_Click(object sender, System.EventArgs e)
        {
            string sSQL = string.Empty;
            int ObjectKey = 0;
            try
            {
                string Err = string.Empty;

                // Same lazy creation and check as Add, but this one asks for Modify access.
                if (oCsecurity == null) oCsecurity = new WSecurity.CSecurity(ref oTools);
                bSecurity = false;
                //this is to check security for modification  of all  Objects
                bSecurity = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.CustomCharDefChanges, 35, oTools.LoginName,
                    WSecurity.CSecurity.SecurityAccess.Modify, ref Err);

                if (!bSecurity && Err != String.Empty)
                {
                    MessageBox.Show(Err, oTools.ApplicationName, MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return;
                }

                DevExpress.XtraGrid.Views.Grid.GridView oView = (DevExpress.XtraGrid.Views.Grid.GridView)this.grdCustomPropObjLink.DefaultView;

                // An empty grid gets a catalogue message, while an empty selection just returns
                // without one.
                if (oView.RowCount < 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_3281"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                if (oView.GetSelectedRows().Length < 1)
                {
                    return;
                }

                DataRow _row = oView.GetDataRow(oView.GetSelectedRows()[0]);

                int focusedRowIndex = -1;
                focusedRowIndex = oView.FocusedRowHandle;
                // GENO_KEY and OBJECT are the two fields the dialog needs in order to find the
                // existing link.
                ObjectKey = oTools.ConvertToInt(_row["GENO_KEY"].ToString());
                string objectName = _row["OBJECT"].ToString();

                frmCustomObjectClassLink customForm = new frmCustomObjectClassLink("Explorer", ref oTools);
                // CalledForEdit = 1 together with EditObject and EditGenKey opens the dialog on
                // one existing link instead of a new one.
                customForm.CalledForEdit = 1;
                customForm.EditObject = objectName;
                customForm.EditGenKey = ObjectKey;

                // Unlike Add, StartPosition is not set here, so the dialog keeps its own default
                // placement.
                customForm.ShowDialog();
                if (customForm.DialogResult == DialogResult.OK)
                {
                    FillObjectClassDetails();
                }
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "btnProperties_Click ", "frmObjectGenealogy", " CustomProperties"); }
                catch { }
                return;
            }
        }

        ///<summary>
        ///Event is fired when the Remove Class button is clicked
        ///</summary>
        ///<RefParam1>sender - passes the object that fired the event</Param1>
        ///<RefParam2>e - passes the Event parameters</Param2>
        ///<Returns>Nothing</Result>
        private void btnRemove_Click(object sender, System.EventArgs e)
        {
            // iReturn is reused for the query result and then the delete result. A value of 1
            // after deleting means success.
            int iReturn = -1;
            string sMsg = string.Empty;
            string sErr = string.Empty;
            string[] s = new string[1];
            string[] RetValue = new string[1];
            string[] sSql = new string[1];
            // Provides CheckClassCanbeDelinked, which decides class by class whether a link may be
            // removed.
            Custom oCustom = new Custom(ref oTools);
            try
            {
                string Err = string.Empty;

                if (oCsecurity == null) oCsecurity = new WSecurity.CSecurity(ref oTools);
                // Remove is checked with the same object and 35 as Add and Properties, only with
                // Remove access.
                bSecurity = false;
                //this is to check security for Remove  of all custom Objects
                bSecurity = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.CustomCharDefChanges, 35, oTools.LoginName,
                    WSecurity.CSecurity.SecurityAccess.Remove, ref Err);

                if (!bSecurity && Err != String.Empty)
                {
                    MessageBox.Show(Err, oTools.ApplicationName, MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return;
                }

                DevExpress.XtraGrid.Views.Grid.GridView oView = (DevExpress.XtraGrid.Views.Grid.GridView)this.grdCustomPropObjLink.DefaultView;

                if (oView.RowCount < 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_3281"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                if (oView.GetSelectedRows().Length < 1)
                {
                    return;
                }

                DataRow _row = oView.GetDataRow(oView.GetSelectedRows()[0]);
                // A selected group row has no DataRow behind it, so nothing is removed.
                if (_row == null)
                {
                    return;
                }
                // Answering No ends the handler before any query or delete runs.
                if (MessageBox.Show(@"Are you sure to remove all assigned custom classes from the selected object? ", oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;

                // GENO_KEY picks which linked entry's classes are listed, OBJ_TYPE picks the query
                // branch below, and GENEALOGY_STRING is used only in the final message.
                int iGenoKey = oTools.ConvertToInt(_row["GENO_KEY"].ToString());
                int iObjtype = oTools.ConvertToInt(_row["OBJ_TYPE"].ToString());
                string sGentoString = _row["GENEALOGY_STRING"].ToString();
                DataSet oDs;
                // Each branch lists every class linked to the selected key, with CLASS_NAME and
                // CLASS_ID, under a fixed OBJECT label that later decides which delete statement
                // is used.
                switch (iObjtype)
                {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 8:
                    case 14:
                    case 53:

                    case 48:
                    case 69:
                    case 70:
                    case 79:
                    case 78:

                        // In this query's CASE, types 48, 69, 70, 78 and 79 have no label, so
                        // their OBJECT is the genealogy string. A type 70 row therefore reports
                        // its genealogy path rather than ISSUE, and it takes the direct link
                        // delete below. A type 0 row reports DOCUMENT.
                        s[0] = "*, " + " SELECT distinct  CASE CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE WHEN 0 THEN 'DOCUMENT'  WHEN 1 THEN 'TASK' WHEN 5 THEN 'PROJECT' WHEN 2 THEN 'PART' WHEN 3 THEN 'CHANGE PROPOSAL' WHEN 4 THEN 'CHANGE NOTE' WHEN 8 THEN 'BOM ITEM' WHEN 14 THEN 'TIMESHEET'  WHEN 53 THEN 'COMMENT RESPONSE SHEET' ELSE GENEALOGY.GENEALOGY_STRING END AS OBJECT,"
                                                + @"
                            CUSTOM_CLASS_MSTR.CLASS_NAME ,CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID
                             , CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID AS GENO_KEY ,CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE
                            FROM CUSTOM_OBJ_TYPE_CLASS_LINK 
                            INNER JOIN GENEALOGY  ON CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID = GENEALOGY.GENO_KEY  AND (CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=0 OR CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=1 OR CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=2  OR CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=5 OR CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=3 OR CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=4 OR CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=8 OR CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=14 OR CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=53 
                                OR CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=69 
                                OR CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=70 
                                OR CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=78 
                                OR CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=79
                                OR CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=48
                            ) 
                            INNER JOIN CUSTOM_CLASS_MSTR  ON CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID = CUSTOM_CLASS_MSTR.CLASS_ID  
                            WHERE CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID =" + iGenoKey;
                        break;
                    case 34:
                        s[0] = "*, " + " SELECT 'SYSTEM'  AS OBJECT,CUSTOM_CLASS_MSTR.CLASS_NAME, CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID "
                                + @",  CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID AS GENO_KEY,CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE
                            FROM CUSTOM_OBJ_TYPE_CLASS_LINK 
                            INNER JOIN PART_GROUP_MSTR  ON CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID = PART_GROUP_MSTR.GROUP_ID AND  CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE = 34 
                            INNER JOIN CUSTOM_CLASS_MSTR  ON CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID = CUSTOM_CLASS_MSTR.CLASS_ID  
                            WHERE CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID =" + iGenoKey;
                        break;
                    case 33:
                        s[0] = "*, " + " SELECT 'PROJECT TYPE'  AS OBJECT, CUSTOM_CLASS_MSTR.CLASS_NAME, CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID "
                                + @",  CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID AS GENO_KEY,CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE
                            FROM CUSTOM_OBJ_TYPE_CLASS_LINK 
                            INNER JOIN ORDER_TYPE_MSTR  ON CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID = ORDER_TYPE_MSTR.ORDER_TYPE_ID  AND CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=33 
                            INNER JOIN CUSTOM_CLASS_MSTR ON CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID = CUSTOM_CLASS_MSTR.CLASS_ID  
                            WHERE CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID =" + iGenoKey;
                        break;
                    case 35:
                        s[0] = "*, " + " SELECT 'BOM USAGE'  AS OBJECT, CUSTOM_CLASS_MSTR.CLASS_NAME, CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID "
                                + @", CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID AS GENO_KEY,CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE
                            FROM CUSTOM_OBJ_TYPE_CLASS_LINK 
                            INNER JOIN BOM_USAGE_MASTER ON CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID = BOM_USAGE_MASTER.BOM_USAGE_ID AND CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=35 
                            INNER JOIN CUSTOM_CLASS_MSTR ON CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID = CUSTOM_CLASS_MSTR.CLASS_ID  
                            WHERE CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID =" + iGenoKey;
                        break;
                    case 20:
                        s[0] = "*, " + " SELECT 'USER ORIGIN'  AS OBJECT, CUSTOM_CLASS_MSTR.CLASS_NAME, CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID "
                                + @",  CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID AS GENO_KEY,CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE
                            FROM CUSTOM_OBJ_TYPE_CLASS_LINK  
                            INNER JOIN CUSTOM_CLASS_MSTR ON CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID = CUSTOM_CLASS_MSTR.CLASS_ID   
                            INNER JOIN DOC_ORG_MSTR ON DOC_ORG_MSTR.ID=CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID  
                            where  CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=20   
                            AND CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID =" + iGenoKey;
                        break;
                    case 23:
                        s[0] = "*, " + " SELECT 'TRANSMITTAL TYPE' AS OBJECT, CUSTOM_CLASS_MSTR.CLASS_NAME, CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID "
                                + @" , CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID AS GENO_KEY,CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE
                            FROM CUSTOM_OBJ_TYPE_CLASS_LINK  
                            INNER JOIN TRANSMITTAL_TYPE_MSTR  ON CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID = TRANSMITTAL_TYPE_MSTR.TRANS_TYPE_ID   AND CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=23  
                            INNER JOIN CUSTOM_CLASS_MSTR ON CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID = CUSTOM_CLASS_MSTR.CLASS_ID    
                            WHERE CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID =" + iGenoKey;
                        break;
                    case 41:
                        s[0] = "*, " + " SELECT 'SUBMITTAL TYPE'  AS OBJECT, CUSTOM_CLASS_MSTR.CLASS_NAME, CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID "
                                + @",   CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID AS GENO_KEY,CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE
                            FROM CUSTOM_OBJ_TYPE_CLASS_LINK
                            INNER JOIN TRANSMITTAL_TYPE_MSTR  ON CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID = TRANSMITTAL_TYPE_MSTR.TRANS_TYPE_ID   AND CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=41  
                            INNER JOIN CUSTOM_CLASS_MSTR ON CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID = CUSTOM_CLASS_MSTR.CLASS_ID   
                            WHERE CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID =" + iGenoKey;
                        break;
                    case 29:
                        s[0] = "*, " + " SELECT 'SPECIALISATION'  AS OBJECT, CUSTOM_CLASS_MSTR.CLASS_NAME, CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID "
                                + @",   CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID AS GENO_KEY,CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE
                            FROM CUSTOM_OBJ_TYPE_CLASS_LINK
                            INNER JOIN SPECIALISATION_MASTER  ON CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID = SPECIALISATION_MASTER.SPECIALISATION_ID   AND CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=29  
                            INNER JOIN CUSTOM_CLASS_MSTR ON CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID = CUSTOM_CLASS_MSTR.CLASS_ID   
                            WHERE CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID =" + iGenoKey;
                        break;
                    case 112:
                        // The Bid Specifications and Risk queries filter on both key and OBJ_TYPE.
                        // Their OBJECT labels are mixed case, and the in-use check below compares
                        // them after ToUpper.
                        s[0] = "*, " + @" SELECT distinct 'Bid Specifications' AS OBJECT,
                            CUSTOM_CLASS_MSTR.CLASS_NAME ,CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID
                            , CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID AS GENO_KEY ,CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE
                            FROM CUSTOM_OBJ_TYPE_CLASS_LINK                             
                            INNER JOIN CUSTOM_CLASS_MSTR  ON CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID = CUSTOM_CLASS_MSTR.CLASS_ID  
                            WHERE CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID =" + iGenoKey + " and CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE = 112";
                        break;

                    case 72:
                        s[0] = "*, " + " SELECT distinct 'Risk' AS OBJECT,\r\n                            CUSTOM_CLASS_MSTR.CLASS_NAME ,CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID\r\n                             , CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID AS GENO_KEY ,CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE\r\n                            FROM CUSTOM_OBJ_TYPE_CLASS_LINK                             \r\n                            INNER JOIN CUSTOM_CLASS_MSTR  ON CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID = CUSTOM_CLASS_MSTR.CLASS_ID  \r\n                            WHERE CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID =" + iGenoKey + " and CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE = 72";
                        break;

                    default:

                        break;
                }
                // Guards against a branch that leaves the statement text blank.
                if (s[0].Trim().Length == 0)
                {
                    return;
                }
                oDs = new DataSet();
                iReturn = oTools.GetData(oTools.Native, s, ref oDs, ref sErr);
                if (iReturn != -1)
                {
                    if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                    {
                        string sCurrObject = string.Empty;
                        string sChars = string.Empty;
                        int iCls_id = -1;
                        int iGeno_key = -1;
                        string sClsMsg = string.Empty;
                        bool bExistInObj = false;
                        bool bExistInTransHisLog = false;
                        bool bExistInPriField = false;
                        bool bExistCls = false;
                        string sbCls = string.Empty;
                        string sb = string.Empty;
                        ArrayList arlSql = new ArrayList();
                        string smsg = string.Empty;
                        // Every row comes from one branch, so the first row's OBJECT label stands
                        // for the whole batch.
                        sCurrObject = oDs.Tables[0].Rows[0]["OBJECT"].ToString();
                        for (int i = 0; i < oDs.Tables[0].Rows.Count; i++)
                        {
                            iCls_id = oTools.ConvertToInt(oDs.Tables[0].Rows[i]["CLASS_ID"].ToString());
                            iGeno_key = oTools.ConvertToInt(oDs.Tables[0].Rows[i]["GENO_KEY"].ToString());
                            // A return of 1 means the class is kept. Its name is added to sbCls,
                            // and the two out flags record where it is used. Any other return
                            // value queues a delete. sChars is refilled on every call and is used
                            // only by the DOCUMENT step of the same row.
                            if (oCustom.CheckClassCanbeDelinked(iGeno_key, iCls_id, iObjtype, ref sChars, ref bExistInObj, ref bExistInTransHisLog, ref sErr) == 1)
                            {
                                if (sbCls == string.Empty)
                                {
                                    sbCls = oDs.Tables[0].Rows[i]["CLASS_NAME"].ToString();
                                }
                                else
                                {
                                    sbCls = sbCls + "," + oDs.Tables[0].Rows[i]["CLASS_NAME"].ToString();
                                }
                                if (bExistInObj)
                                {
                                    bExistInPriField = true;
                                }
                                if (bExistInTransHisLog)
                                {
                                    bExistCls = true;
                                }
                            }
                            else
                            {
                                // Labels are compared after ToUpper, so 'Risk' from the type 72
                                // query matches RISK, while 'Bid Specifications' falls through to
                                // the direct delete. For example, key 5, type 72 and class 9 queue
                                // "DELETE_CLASS_FROM_OBJECTS 5,72,9".
                                if (sCurrObject.ToUpper() == "DOCUMENT" || sCurrObject.ToUpper() == "TASK" || sCurrObject.ToUpper() == "PART" || sCurrObject.ToUpper() == "PROJECT" || sCurrObject.ToUpper() == "RISK")
                                {
                                    sb = "DELETE_CLASS_FROM_OBJECTS " + iGenoKey + "," + iObjtype + "," + iCls_id;
                                    arlSql.Add(sb);
                                    // Only the uppercase DOCUMENT label produced by the genealogy
                                    // query also clears the mapping entries for that class's
                                    // characteristics.
                                    if (sCurrObject == "DOCUMENT")
                                    {
                                        if (sChars.Length > 0)
                                        {
                                            // sChars is placed inside IN(...) exactly as returned,
                                            // so it must already be a comma-separated SQL list.
                                            sb = "DELETE FROM MAPPING_MASTER WHERE FIELD_NAME IN(" + sChars + ") AND TABLE_NAME='CUSTOM_OBJECT_CHAR_DETAILS'";
                                            arlSql.Add(sb);
                                        }
                                    }
                                }
                                else
                                {
                                    // Removes just this one class link row. Key, type and class
                                    // together identify it.
                                    sb = "DELETE FROM CUSTOM_OBJ_TYPE_CLASS_LINK WHERE OBJ_TYPE_ID=" + iGeno_key + " AND OBJ_TYPE=" + iObjtype + " AND CLASS_ID = " + iCls_id;
                                    arlSql.Add(sb);
                                }
                            }
                        }
                        if (arlSql.Count > 0)
                        {
                            sErr = string.Empty;
                            // All queued statements go to ExecuteSQL in a single call, with
                            // RetValue sized to match the number of statements.
                            sSql = new string[arlSql.Count];
                            RetValue = new string[arlSql.Count];
                            arlSql.CopyTo(sSql);
                            arlSql.Add(sb);
                            iReturn = oTools.ExecuteSQL(oTools.Native, sSql, ref RetValue, ref sErr);
                        }
                        else
                            iReturn = 1;
                        // On failure, the error is shown only when there is text, and the grid is
                        // not reloaded.
                        if (iReturn != 1)
                        {
                            if (sErr.Length > 0) MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        // For example, it produces the M_570 text followed by " Object 'Risk -->
                        // Safety [Risk]'." and a newline.
                        sMsg = MsgManager.GetMessage("M_570") + " Object '" + sGentoString + " [" + sCurrObject + "]'." + System.Environment.NewLine;
                        // The note is added only when at least one class was kept and either usage
                        // flag was set. Both branches append the same sentence.
                        if (sbCls != string.Empty)
                        {
                            if (bExistCls)
                            {

                                sMsg = sMsg + "Since class(s) are  in use , the genealogy cannot be removed.";
                            }
                            else if (!bExistCls && bExistInPriField)
                            {

                                sMsg = sMsg + "Since class(s) are in use, the genealogy cannot be removed.";
                            }
                        }
                        MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // The reload drops kinds that have lost all their links, because the main
                        // query only returns rows that still exist in the link table.
                        FillObjectClassDetails();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in building, running or reporting the removal is shown and then
                // logged. A logging error is ignored.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "CustomProperties"); }
                catch { }
            }
        }

        ///<summary>
        ///Event is fired when the Close button is clicked
        ///</summary>
        ///<RefParam1>sender - passes the object that fired the event</Param1>
        ///<RefParam2>e - passes the Event parameters</Param2>
        ///<Returns>Nothing</Result>
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            // Closing needs no save step, because every change has already been written by the
            // dialogs or by Remove.
            this.Close();
        }

        ///<summary>
        ///Event is fired when the Help button is clicked
        ///</summary>
        ///<RefParam1>sender - passes the object that fired the event</Param1>
        ///<RefParam2>e - passes the Event parameters</Param2>
        ///<Returns>Nothing</Result>
        private void tsbHelp_Click(object sender, System.EventArgs e)
        {
            // Help is shown by the shared tools object rather than by this form.
            oTools.ShowHelp_Event();
        }
    }
}
