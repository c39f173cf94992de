/*
 * A dialog for editing a grid of links. Each link joins a class, one of its characteristics, a
 * workflow team or workflow design, a source stage and a destination stage. The form works on
 * copies of the data sets it is given and exposes the edited copy through the public oDsWflink
 * field. Load binds the grid and fills the class combo. Picking a class, workflow or stage clears
 * the columns that depend on it in the current row, then reloads the next combo through an oTools
 * query. The lookup results are kept in fields so the SelectedIndexChanged handlers can map a
 * chosen name back to its ID. OK validates every row and checks for duplicates before closing with
 * DialogResult.OK, and Remove deletes the selected links from the database and then from the grid.
 */
using System;
using System.Windows.Forms;
using System.Data;
using WMsg;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Shared;
using DevExpress.XtraEditors.Repository;

namespace CustomProperties
{
	public partial class frmWorkFlowClassLink : Form
	{
		/// <summary>
		/// Object type ID from the constructor. It is written into OBJ_TYPE_ID whenever a class,
		/// source stage or destination stage is resolved for a row.
		/// </summary>
		private int iObject_id=-1;
		/// <summary>
		/// Workflow design ID. It is set by the design picker and by LoadStageComboItems from the
		/// current row. rbiWFDesign_EditValueChanged and rpiCboStage_SelectedIndexChanged write it
		/// back into WF_ID.
		/// </summary>
		private int iWF_id =-1;
		/// <summary>
		/// Workflow team ID. It is set by LoadStageComboItems from the current row and by
		/// ribWF_ButtonClick from the first row of the team picker result.
		/// </summary>
		private int iWFTeamId=-1;
        /// <summary>
        /// Object type name. The picker handlers compare it with fixed names such as DOCUMENT and
        /// TASK to choose the options they pass to the pickers.
        /// </summary>
        private string sObject="";
		/// <summary>
		/// Handle of the new-item row, stored by InitNewRow. Handlers use it when the focused
		/// handle is negative. It stays 0 until InitNewRow fires, and FocusedRowChanged tests for
		/// that value.
		/// </summary>
		int newRowHandle;
		/// <summary>
		/// Shared with the caller by reference. It runs queries and SQL, supplies the caption for
		/// every message box, and logs errors.
		/// </summary>
		Shared.Tools oTools;

		/// <summary>
		/// Characteristics of the current row's class, replaced on every LoadCharComboItems call.
		/// rpiCboChar_SelectedIndexChanged matches the chosen name against its first table to find
		/// CHAR_ID.
		/// </summary>
		DataSet oDsCustomChars = null;
		/// <summary>
		/// Stages of the current row's team or design, replaced on every LoadStageComboItems call.
		/// rpiCboStage_SelectedIndexChanged uses it to map the chosen name to STAGE_ID.
		/// </summary>
		DataSet oDsStages = null;
		/// <summary>
		/// Latest GetDestinationDetails result, including its 'Any' row with STAGE_ID -1.
		/// rpiCboDestStage_SelectedIndexChanged uses it to map names to DESTINATION_STAGE_ID.
		/// </summary>
		DataSet oDsDestStages = null;
		/// <summary>
		/// Class list. Only rows with IS_SELECTED = 1 supply the names in the class combo and the
		/// IDs they resolve to.
		/// </summary>
		DataSet oDsAssignnedNode = new DataSet();
		/// <summary>
		/// Result of the workflow team picker. Only its first row is read.
		/// </summary>
		DataSet oDsSearch = null;
		/// <summary>
		/// Result of the design picker. Its first row supplies WF_ID and WF_NAME, which
		/// rbiWFDesign_EditValueChanged also reads.
		/// </summary>
		DataSet oDsDesign = null;
		/// <summary>
		/// The grid is bound to the first table of this set. A caller can read the edited links
		/// from it after the dialog closes.
		/// </summary>
		public DataSet oDsWflink = new DataSet();

        /// <summary>
        /// DataSet.Copy copies both structure and data, so the grid edits these copies and never
        /// the caller's sets. The Tools instance is kept by reference and used for every database
        /// call.
        /// </summary>
        public frmWorkFlowClassLink(DataSet oDsAssignnedNodes, DataSet oDsWorkflowLink, int iObjTypeId, string sObjType, ref Shared.Tools rotools)
        {
            oDsAssignnedNode = oDsAssignnedNodes.Clone();
            oDsAssignnedNode = oDsAssignnedNodes.Copy();
            oDsWflink = oDsWorkflowLink.Clone();
            oDsWflink = oDsWorkflowLink.Copy();

            oTools = rotools;
            iObject_id = iObjTypeId;
            InitializeComponent();
            sObject = sObjType;
        }

		#region Events
		/// <summary>
		/// Once DeleteSelectedRows returns, AcceptChanges commits every pending change in the
		/// table. That removes the deleted rows for good and marks all edited rows as unchanged.
		/// This also happens when the user answered No or the delete failed, since that method
		/// shows its own errors.
		/// </summary>
		private void tsbRemove_Click(object sender, EventArgs e)
		{
			try 
			{
				DeleteSelectedRows(grdWfClassLink.FocusedView as GridView);
			}
			catch (Exception er)
			{
				MessageBox.Show(er.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error );
				return;
			}
			oDsWflink.AcceptChanges();
		}

		/// <summary>
		/// Builds one DELETE statement per selected row and runs them all in a single ExecuteSQL
		/// call. The grid rows are removed only when the call returns 1; otherwise the returned
		/// error text is thrown and shown. The rows, statements and messages arrays share the
		/// selection's indexes.
		/// </summary>
		private void DeleteSelectedRows(GridView view)
		{
			string [] sSql = null;
			string[] sMessage = null;
			string err = String.Empty;
			int iValue = -1;
			int wfId = -1;

			int iChar = -1;
			int iStage = -1;
			int iClass = -1;
			int iWfTeam = -1;
			int iLinkId = -1;
			int iIsMand = -1;
			int iDestStaId = -1;

			try
			{
					// Nothing is deleted without a selection and a Yes answer to the confirmation.
					if (view == null || view.SelectedRowsCount == 0)
						//INFO: No row is selected, Please select the rows that need to be removed
						MessageBox.Show( MsgManager.GetMessage("M_2738"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information );
					else
					if ( MessageBox.Show(MsgManager.GetMessage("M_289"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes )
					{
						DataRow[] rows  = new DataRow[view.SelectedRowsCount];
						sSql = new string[view.SelectedRowsCount];
						sMessage = new string[view.SelectedRowsCount];
						for(int i = 0; i < view.SelectedRowsCount; i++) 
						{
							// A selected handle with no data row gives null. No statement is built
							// for it, so its entry in sSql stays null.
							rows[i] = view.GetDataRow( view.GetSelectedRows()[i] );
							if(rows[i] != null)	
							{
								sSql[i] = "DELETE FROM CUSTOM_CLASS_WORKFLOW_LINK WHERE ";
								
								if (rows[i]["O_C_LINK_ID"].ToString().Trim() != "")
								{
									int.TryParse(rows[i]["O_C_LINK_ID"].ToString().Trim(),out iLinkId);
								}
								// The link ID condition is always present, and each later
								// condition is added only when its cell is not blank. For example,
								// link 12, WF_ID 5 and class 4 with other cells blank give "DELETE
								// ... WHERE O_C_LINK_ID = 12 AND WF_ID = 5 AND CLASS_ID = 4".
								sSql[i] += "O_C_LINK_ID = " + iLinkId;
								if (rows[i]["WF_ID"].ToString().Trim() != "")
								{
									int.TryParse(rows[i]["WF_ID"].ToString().Trim(),out wfId);
									sSql[i] +=" AND WF_ID = " + wfId;
								}
								if (rows[i]["CLASS_ID"].ToString().Trim() != "")
								{
									int.TryParse(rows[i]["CLASS_ID"].ToString().Trim(),out iClass);
									sSql[i] +=" AND CLASS_ID = " + iClass;
								}
								if (rows[i]["WF_TEAM_ID"].ToString().Trim() != "")
								{
									int.TryParse(rows[i]["WF_TEAM_ID"].ToString().Trim(),out iWfTeam);
									sSql[i] +=" AND WF_TEAM_ID = " + iWfTeam;
								}
								if (rows[i]["STAGE_ID"].ToString().Trim() != "")
								{
									int.TryParse(rows[i]["STAGE_ID"].ToString().Trim(),out iStage);
									// The grid's STAGE_ID column is matched against
									// SOURCE_STAGE_ID in the link table.
									sSql[i] +=" AND SOURCE_STAGE_ID = " + iStage;
								}
								if (rows[i]["CHAR_ID"].ToString().Trim() != "")
								{
									int.TryParse(rows[i]["CHAR_ID"].ToString().Trim(),out iChar);
									sSql[i] +=" AND CHAR_ID=" + iChar;
								}
								if (rows[i]["IS_MANDATORY"].ToString().Trim() != "")
								{
									int.TryParse(rows[i]["IS_MANDATORY"].ToString().Trim(),out iIsMand);
									sSql[i] +=" AND IS_MANDATORY =" + iIsMand;
								}
								if (rows[i]["DESTINATION_STAGE_ID"].ToString().Trim() != "")
								{
									int.TryParse(rows[i]["DESTINATION_STAGE_ID"].ToString().Trim(),out iDestStaId);
									sSql[i] +=" AND DESTINATION_STAGE_ID =" + iDestStaId;
								}
							}
						}

						// All statements go to ExecuteSQL in one call. A return of 1 is taken as
						// success; any other value leads to err being thrown.
						iValue = oTools.ExecuteSQL(oTools.Native, sSql, ref sMessage, ref err);
	
						if ( iValue == 1 )
						{
							// BeginSort and EndSort bracket the deletes so the view does not
							// re-sort after each Delete. Putting EndSort in finally makes it run
							// even if a Delete throws.
							view.BeginSort();
							try 
							{						
								foreach (DataRow row in rows) row.Delete();
							}
							finally
							{
								view.EndSort();
							}
						}
						else
							throw new Exception(err);
					}
					else
						return;
			}
			catch (Exception er)
			{
				MessageBox.Show(er.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		/// <summary>
		/// Closes with DialogResult.Cancel, the same as the Cancel button.
		/// </summary>
		private void tsbClose_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// FocusedRowChanged is detached while the grid is bound, so binding does not trigger combo
		/// loads for a half-ready form. The finally block re-attaches it even when loading fails.
		/// </summary>
		private void frmWorkFlowClassLink_Load(object sender, EventArgs e)
		{
			string[] strSql = new string[1] ;
			DataTable dt;
			DataRow[] foundRows = null;

			int i = -1;
			try 
			{
				gcvWFclassLink.FocusedRowChanged -= new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(gcvWFclassLink_FocusedRowChanged);
				// The grid edits the DefaultView of the first table, so cell edits land directly
				// in oDsWflink.Tables[0].
				grdWfClassLink.DataSource = oDsWflink.Tables[0].DefaultView;
				grdWfClassLink.RefreshDataSource();
				gcvWFclassLink.PostEditor();
				rpiCmboClass.Items.Clear();

				dt = oDsAssignnedNode.Tables[0];
				// Only names go into the combo. rpiCmboClass_SelectedIndexChanged later finds the
				// ID by matching the chosen name against these same rows.
				foundRows = dt.Select("IS_SELECTED = 1");
				// First, check to see if any rows were found. If none were found, then you
				// know there are no matching rows in the DataTable.
				if (foundRows.Length != 0) 
				{
					// Iterate through each DataRow in the array.
					foreach (DataRow dr in foundRows) 
					{
						i = -1;
						int.TryParse(dr["CLASS_ID"].ToString(), out i);
						rpiCmboClass.Items.Add(dr["CLASS_NAME"].ToString());
					}
				}

				// set the combo for wf/stage list
				if (oDsWflink != null && oDsWflink.Tables.Count>0 && oDsWflink.Tables[0].Rows.Count >0)
				{
				 // The stage combo for the focused row is prepared only when at least one link row
				 // exists.
				 LoadStageComboItems();
				}
			}
			catch (Exception er)
			{
				MessageBox.Show(er.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
			finally
			{
				gcvWFclassLink.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(gcvWFclassLink_FocusedRowChanged);
			}
		}

		/// <summary>
		/// Fills the destination combo with the stages reachable from a source stage, led by an
		/// 'Any' entry with ID -1. The team ID is tested first, so a call with both IDs positive
		/// queries the team tables. The result is stored in oDsDestStages whatever GetData returns,
		/// and any exception is swallowed with the combo left cleared.
		/// </summary>
		private void GetDestinationDetails(int iWfTeamId,int iSourceStageId,int iWfId)
		{
			try
			{
				rpiCboDestStage.Items.Clear();

				int iReturn = -1;
				string[] strSql = new string[1] ;
				string error = string.Empty;
				DataSet oDsDestStage = new DataSet();

				if (iWfTeamId > 0)
				{
					// For team 7 and source stage 3, this lists 'Any' (-1) followed by each stage
					// of team 7 that a WF_TEAM_LINK_DET row leads to from stage 3.
					strSql[0] = "*, " + string.Format(@"SELECT 'Any' AS STAGE_NAME,-1 AS STAGE_ID
                                        UNION ALL
                                        SELECT STAGE_NAME,STAGE_ID FROM WF_TEAM_STAGE_DET WTS
                                        INNER JOIN WF_TEAM_LINK_DET WTL ON WTS.WF_TEAM_ID = WTL.WF_TEAM_ID
                                        AND WTS.STAGE_ID=WTL.DESTINATION_STAGE_ID WHERE WTS.WF_TEAM_ID={0} 
                                        AND WTL.SOURCE_STAGE_ID={1}", iWfTeamId, iSourceStageId);
				}
				else if (iWfId > 0)
				{
					// Same shape as the team query, but it reads the design tables WF_STAGE_DET
					// and WF_LINK_DET, keyed by WF_ID.
					strSql[0]="*, " + string.Format(@"SELECT 'Any' AS STAGE_NAME,-1 AS STAGE_ID
                                        UNION ALL
                                        SELECT STAGE_NAME,STAGE_ID FROM WF_STAGE_DET WSD
                                        INNER JOIN WF_LINK_DET WL ON WSD.WF_ID = WL.WF_ID
                                        AND WSD.STAGE_ID=WL.DESTINATION_STAGE_ID WHERE WSD.WF_ID={0} 
                                        AND WL.SOURCE_STAGE_ID={1}",iWfId, iSourceStageId);
				}

				iReturn = oTools.GetData(oTools.Native, strSql, ref oDsDestStage, ref error);
				oDsDestStages = oDsDestStage;

				// Names are added only when GetData returns 1 and at least one row came back.
				if (iReturn == 1 && oDsDestStage != null && oDsDestStage.Tables.Count > 0 && oDsDestStage.Tables[0].Rows.Count > 0)
				{
					foreach (DataRow row in oDsDestStage.Tables[0].Rows)
					{
						rpiCboDestStage.Items.Add(row["STAGE_NAME"].ToString());
					}
				}
			}
			catch (Exception)
			{

			}
		}

		private void rpiCmboClass_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// PostEditor runs first so that CLASS_NAME in the row already holds the name just picked.
		/// The row is then resolved, and the columns that depend on the class are cleared. The name
		/// is matched against the selected class rows; with duplicate names the last match wins.
		/// Finally the characteristic combo is reloaded for the new class.
		/// </summary>
		private void rpiCmboClass_SelectedIndexChanged(object sender, EventArgs e)
		{
			DataRow row = null;
			DataRow[] rows = null;
			int iClassId=-1;
			string sSelClassName ="";
			int[] selectedrows = new int[100];
			

			try 
			{
				gcvWFclassLink.PostEditor();
				selectedrows = (grdWfClassLink.FocusedView as ColumnView).GetSelectedRows();
						
				if (selectedrows == null) 
				{
					return;
				}
		
				if ( gcvWFclassLink.FocusedRowHandle >= 0) 
				{
					// Every element is filled from the focused handle, so row ends up as the
					// focused row's DataRow.
					DataRow[] ro = new DataRow[selectedrows.Length + 1];
					for (int i = 0; i < (selectedrows.Length + 1); i++) 
					{
						ro[i] = gcvWFclassLink.GetDataRow(gcvWFclassLink.FocusedRowHandle) ;
					}
					row = ro[0];
				}
				else
				{
					// A negative focused handle is treated as the new-item row, using the handle
					// InitNewRow stored.
					row = (grdWfClassLink.FocusedView as GridView).GetDataRow(newRowHandle) ;
				}
				

				// reset the CHAR_ID etc.
				row["CLASS_ID"] = DBNull.Value;
				// The characteristic and mandatory flag belong to the previous class, so they are
				// cleared with it.
				row["CHAR_ID"] = DBNull.Value;
				row["CHAR_NAME"] = DBNull.Value;
				row["IS_MANDATORY"] = DBNull.Value;

				sSelClassName = row["CLASS_NAME"].ToString();

				//search from row
				DataTable dt= oDsAssignnedNode.Tables[0];
				rows = dt.Select("IS_SELECTED = 1");
				// First, check to see if any rows were found. If none were found, then you
				// know there are no matching rows in the DataTable.
				if (rows.Length != 0) 
				{
					// Iterate through each DataRow in the array.
					foreach (DataRow currentRow in rows) 
					{
						if (sSelClassName == currentRow["CLASS_NAME"].ToString())
						{
							int.TryParse(currentRow["CLASS_ID"].ToString(),out iClassId);
							// An ID of zero or less, or one that fails to parse, which TryParse
							// reports as 0, leaves CLASS_ID null while CLASS_NAME keeps the picked
							// text.
							if (iClassId>0)
							{
								row["CLASS_ID"] = iClassId;
								row["OBJ_TYPE_ID"] = iObject_id;
								row["IS_MANDATORY"] = 1;
							}
						}
					}
				}
				//end search from row

				// Now load the Char Combo
				rpiCboChar.Items.Clear();
				// LoadCharComboItems reads the CLASS_ID just written to the row.
				LoadCharComboItems();
			}
			catch (Exception er)
			{
				MessageBox.Show(er.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		#endregion Events

		/// <summary>
		/// Fills the characteristic combo for the current row's class. It does not clear the combo
		/// itself; its callers clear it first. oDsCustomChars is replaced before any early return,
		/// so the name lookup always works against the latest call.
		/// </summary>
		private void LoadCharComboItems() 
		{
			int iReturn=-1;
			string error="";
			string[] strSql = new string[1] ;
			DataRow row = null;
			int iClassId = -1;
			oDsCustomChars = new DataSet();

			int[] selectedrows = new int[100];
			

			try 
			{
				gcvWFclassLink.PostEditor();

				//get the selected row
				selectedrows = (grdWfClassLink.FocusedView as ColumnView).GetSelectedRows();
						
				if (selectedrows == null) 
				{
					return;
				}
		
				if ( gcvWFclassLink.FocusedRowHandle >= 0) 
				{
					DataRow[] ro = new DataRow[selectedrows.Length + 1];
					for (int i = 0; i < (selectedrows.Length + 1); i++) 
					{
						ro[i] = gcvWFclassLink.GetDataRow(gcvWFclassLink.FocusedRowHandle) ;
					}
					row = ro[0];
				}
				else
				{
					row = (grdWfClassLink.FocusedView as GridView).GetDataRow(newRowHandle) ;
				}


				//end get the selected row
				if (row == null) 
				{
					return;
				}
				
				// A blank or null CLASS_ID parses to 0, so no query runs and the combo stays as
				// the caller left it.
				int.TryParse(row["CLASS_ID"].ToString(), out iClassId);

				if (iClassId >0)
				{
					// For CLASS_ID 4, this returns the characteristics linked to class 4 through
					// CUSTOM_CLASS_CHAR_MSTR.
					strSql[0]= "*," + @"select CUSTOM_CHAR_MSTR.CHAR_ID AS CHAR_ID,CUSTOM_CHAR_MSTR.CHAR_NAME as CHAR_NAME from CUSTOM_CHAR_MSTR" +
						@"  join CUSTOM_CLASS_CHAR_MSTR on CUSTOM_CLASS_CHAR_MSTR.CHAR_ID = CUSTOM_CHAR_MSTR.CHAR_ID" +
						@" where CUSTOM_CLASS_CHAR_MSTR.CLASS_ID = " + iClassId;

					iReturn = oTools.GetData(oTools.Native, strSql, ref oDsCustomChars, ref error);
					// iReturn is not checked here. Any rows that came back are added.
					if (oDsCustomChars != null && oDsCustomChars.Tables.Count > 0 && oDsCustomChars.Tables[0].Rows.Count > 0)
					{
						foreach (DataRow drChar in oDsCustomChars.Tables[0].Rows) 
						{
							rpiCboChar.Items.Add(drChar["CHAR_NAME"].ToString());
						}
					}
				}
			}
			catch (Exception er)
			{
				MessageBox.Show(er.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		/// <summary>
		/// Runs when the characteristic editor is clicked. If no row is found or the row has no
		/// class name yet, it shows a message asking for a class first.
		/// </summary>
		private void rpiCboChar_Click(object sender, EventArgs e)
		{
			DataRow row = null;
			int[] selectedrows = new int[100];
			try 
			{
				gcvWFclassLink.PostEditor();

				selectedrows = (grdWfClassLink.FocusedView as ColumnView).GetSelectedRows();
						
				if (selectedrows == null) 
				{
					return;
				}
		
				if ( gcvWFclassLink.FocusedRowHandle >= 0) 
				{
					DataRow[] ro = new DataRow[selectedrows.Length + 1];
					for (int i = 0; i < (selectedrows.Length + 1); i++) 
					{
						ro[i] = gcvWFclassLink.GetDataRow(gcvWFclassLink.FocusedRowHandle) ;
					}
					row = ro[0];
				}
				else
				{
					row = (grdWfClassLink.FocusedView as GridView).GetDataRow(newRowHandle) ;
				}

				if (row == null) 
				{
					//INFO: Select a Class and then the characteristic
					MessageBox.Show(MsgManager.GetMessage("M_2564"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
				else if (row["CLASS_NAME"].ToString() == "") 
				{
					//INFO: Select a Class and then the characteristic
					MessageBox.Show(MsgManager.GetMessage("M_2564"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
			}
			catch (Exception er)
			{
				MessageBox.Show(er.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		/// <summary>
		/// Resolves CHAR_ID from the picked CHAR_NAME. CHAR_ID is cleared first, so a name with no
		/// match, or an ID of zero or less, leaves it null. If oDsCustomChars was never loaded, the
		/// resulting exception is shown by the catch.
		/// </summary>
		private void rpiCboChar_SelectedIndexChanged(object sender, EventArgs e)
		{
			DataRow row = null;
			int charId = -1;
			string selChar = "";
			int[] selectedrows = new int[100];
			try 
			{
				gcvWFclassLink.PostEditor();
				selectedrows = (grdWfClassLink.FocusedView as ColumnView).GetSelectedRows();
						
				if (selectedrows == null) 
				{
					return;
				}
		
				if ( gcvWFclassLink.FocusedRowHandle >= 0) 
				{
					DataRow[] ro = new DataRow[selectedrows.Length + 1];
					for (int i = 0; i < (selectedrows.Length + 1); i++) 
					{
						ro[i] = gcvWFclassLink.GetDataRow(gcvWFclassLink.FocusedRowHandle) ;
					}
					row = ro[0];
				}
				else
				{
					row = (grdWfClassLink.FocusedView as GridView).GetDataRow(newRowHandle) ;
				}

				if (row == null) 
				{
					return;
				}
				row["CHAR_ID"] = DBNull.Value;
				selChar = row["CHAR_NAME"].ToString() ;

				//search from row
				foreach(DataRow currentRow in oDsCustomChars.Tables[0].Rows) 
				{
					if (selChar == currentRow["CHAR_NAME"].ToString())
					{
						int.TryParse(currentRow["CHAR_ID"].ToString(),out charId);
						if (charId>0)
						{
							row["CHAR_ID"] = charId;
						}
					}
				}
				//end search from row

				gcvWFclassLink.PostEditor();
			}
			catch (Exception er)
			{
				MessageBox.Show(er.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}

		}
		/// <summary>
		/// Rebuilds the stage combo from the current row. It stores the row's team and design IDs
		/// in the iWFTeamId and iWF_id fields. When the row already has a STAGE_ID, it also loads
		/// the destination combo. Unlike the other handlers, it returns at once when the focused
		/// handle is non-negative but has no data row.
		/// </summary>
		private void LoadStageComboItems() 
		{
			int iReturn=-1;
			string error="";
			string[] strSql = new string[2] ;
			DataRow row = null;

			oDsStages = new DataSet();

			int[] selectedrows = new int[100];

			try 
			{
				gcvWFclassLink.PostEditor();

				selectedrows = (grdWfClassLink.FocusedView as ColumnView).GetSelectedRows();
						
				if (selectedrows == null) 
				{
					return;
				}
		
				if ( gcvWFclassLink.FocusedRowHandle >= 0) 
				{
					row = gcvWFclassLink.GetDataRow(gcvWFclassLink.FocusedRowHandle)  ;
					if (row == null)
					{
						return ;
					}
				}
				else
				{
					row = (grdWfClassLink.FocusedView as GridView).GetDataRow(newRowHandle) ;
				}
				if (row == null) 
				{
					return;
				}

				// Both IDs are reset so a row with neither leaves them at 0. In that case no query
				// runs and the combo stays empty after Clear.
				iWFTeamId=0;
				iWF_id=0;
				// get the workflow team id should be there
				iWFTeamId = oTools.ConvertToInt(row["WF_TEAM_ID"].ToString());
				iWF_id = oTools.ConvertToInt(row["WF_ID"].ToString());


				rpiCboStage.Items.Clear() ;
				if (iWFTeamId>0)
				{
					strSql[0]= "*," + @"SELECT STAGE_NAME,STAGE_ID FROM WF_TEAM_STAGE_DET WHERE WF_TEAM_ID =" + iWFTeamId ;
					iReturn = oTools.GetData(oTools.Native, strSql, ref oDsStages, ref error);
					if (oDsStages != null && oDsStages.Tables.Count>0 && oDsStages.Tables[0].Rows.Count >0)
					{
						foreach (DataRow drStage in oDsStages.Tables[0].Rows) 
						{
							rpiCboStage.Items.Add(drStage["STAGE_NAME"].ToString());
						}
					}
                    // Convert.ToString turns DBNull into an empty string, so rows with no source
                    // stage skip the destination load.
                    if (Convert.ToString(row["STAGE_ID"]).Length > 0)
					    GetDestinationDetails(iWFTeamId, Convert.ToInt32(row["STAGE_ID"]), 0);
				}
				else if (iWF_id > 0)
				{
					strSql[0]= "*," + @"select STAGE_NAME,STAGE_ID,WF_ID from WF_STAGE_DET where WF_ID =" + iWF_id;
					iReturn = oTools.GetData(oTools.Native, strSql, ref oDsStages, ref error);
					if (oDsStages != null && oDsStages.Tables.Count>0 && oDsStages.Tables[0].Rows.Count >0)
					{
						foreach (DataRow drStage in oDsStages.Tables[0].Rows) 
						{
							rpiCboStage.Items.Add(drStage["STAGE_NAME"].ToString());
						}
					}
                    if (Convert.ToString(row["STAGE_ID"]).Length > 0)
                      GetDestinationDetails(0, Convert.ToInt32(row["STAGE_ID"]), iWF_id);
				}
			}
			catch (Exception er)
			{
				MessageBox.Show(er.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		/// <summary>
		/// Runs when the stage editor is clicked. It tells the user to pick a workflow team or
		/// design first, because the stage list comes from one of them.
		/// </summary>
		private void rpiCboStage_Click(object sender, EventArgs e)
		{
			string[] strSql = new string[1] ;
			DataRow row = null;
			int[] selectedrows = new int[100];
			try 
			{
				gcvWFclassLink.PostEditor();

				selectedrows = (grdWfClassLink.FocusedView as ColumnView).GetSelectedRows();
						
				if (selectedrows == null) 
				{
					return;
				}
		
				if ( gcvWFclassLink.FocusedRowHandle >= 0) 
				{
					DataRow[] ro = new DataRow[selectedrows.Length + 1];
					for (int i = 0; i < (selectedrows.Length + 1); i++) 
					{
						ro[i] = gcvWFclassLink.GetDataRow(gcvWFclassLink.FocusedRowHandle) ;
					}
					row = ro[0];
				}
				else
				{
					row = (grdWfClassLink.FocusedView as GridView).GetDataRow(newRowHandle) ;
				}
				

				if (row == null) 
				{
					MessageBox.Show(MsgManager.GetMessage("M_2732"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
				else if (row["WF_TEAM_NAME"].ToString() == "" && row["DESIGN_NAME"].ToString()=="") 
				{
					//INFO: Select a Workflow stage
					MessageBox.Show(MsgManager.GetMessage("M_2735"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
			}
			catch (Exception er)
			{
				MessageBox.Show(er.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}
		/// <summary>
		/// Resolves STAGE_ID from the picked STAGE_NAME through oDsStages and then reloads the
		/// destination combo. Team IDs are tried before design IDs.
		/// </summary>
		private void rpiCboStage_SelectedIndexChanged(object sender, EventArgs e)
		{
			DataRow row = null;
			int stageId = -1;
			string selStage = "";
		
			int[] selectedrows = new int[100];
			try 
			{
				gcvWFclassLink.PostEditor();

				selectedrows = (grdWfClassLink.FocusedView as ColumnView).GetSelectedRows();
						
				if (selectedrows == null) 
				{
					return;
				}
		
				if ( gcvWFclassLink.FocusedRowHandle >= 0) 
				{
					DataRow[] ro = new DataRow[selectedrows.Length + 1];
					for (int i = 0; i < (selectedrows.Length + 1); i++) 
					{
						ro[i] = gcvWFclassLink.GetDataRow(gcvWFclassLink.FocusedRowHandle) ;
					}
					row = ro[0];
				}
				else
				{
					row = (grdWfClassLink.FocusedView as GridView).GetDataRow(newRowHandle) ;
				}

				if (row == null) 
				{
					return;
				}
				row["STAGE_ID"] = DBNull.Value;
				selStage = row["STAGE_NAME"].ToString() ;

				// The destination is reset to 'Any' (-1) so a new source stage never keeps a
				// destination that only the old source led to. 'Any' is not blank, so
				// ValidateLinks accepts it.
				row["DEST_STAGE_NAME"] = "Any";
				row["DESTINATION_STAGE_ID"] = -1;
				//search from row
				foreach(DataRow currentRow in oDsStages.Tables[0].Rows) 
				{
					if (selStage == currentRow["STAGE_NAME"].ToString())
					{
						int.TryParse(currentRow["STAGE_ID"].ToString(),out stageId);
						if (stageId>0)
						{
							row["STAGE_ID"] = stageId;
							row["OBJ_TYPE_ID"] = iObject_id;
                            if (Convert.ToString(row["WF_TEAM_ID"]).Length > 0 && Convert.ToInt32(row["WF_TEAM_ID"]) > 0)
							    GetDestinationDetails(Convert.ToInt32(row["WF_TEAM_ID"]),Convert.ToInt32(row["STAGE_ID"]),0);
                            else if (Convert.ToString(row["WF_ID"]).Length > 0 && Convert.ToInt32(row["WF_ID"]) > 0)
							{
                                
							    // WF_ID is overwritten with the field value from the last
							    // LoadStageComboItems call or design pick before it is used in the
							    // destination query.
							    row["WF_ID"] = iWF_id;
							    GetDestinationDetails(0,Convert.ToInt32(row["STAGE_ID"]),Convert.ToInt32(row["WF_ID"]));
							}
						}
					}
				}
				//end search from row
			}
			catch (Exception er)
			{
				MessageBox.Show(er.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}

		}

		private void rpiChkMandatory_CheckedChanged(object sender, EventArgs e)
		{
		}

		
		
			private void ribWF_Click(object sender, EventArgs e)
			{
			}

			/// <summary>
			/// Runs when the workflow team cell's value changes. Stages belong to the previous
			/// team, so STAGE_NAME and STAGE_ID are cleared, the mandatory flag is set to 1, and
			/// the stage combo is rebuilt from the row's team or design ID. ribWF_ButtonClick is
			/// what writes the team name and ID.
			/// </summary>
			private void ribWF_EditValueChanged(object sender, EventArgs e)
			{
				DataRow row = null;
				int[] selectedrows = new int[100];
				try 
				{
					gcvWFclassLink.PostEditor();

					selectedrows = (grdWfClassLink.FocusedView as ColumnView).GetSelectedRows();
						
					if (selectedrows == null) 
					{
						return;
					}
		
					if ( gcvWFclassLink.FocusedRowHandle >= 0) 
					{
						DataRow[] ro = new DataRow[selectedrows.Length + 1];
						for (int i = 0; i < (selectedrows.Length + 1); i++) 
						{
							ro[i] = gcvWFclassLink.GetDataRow(gcvWFclassLink.FocusedRowHandle) ;
						}
						row = ro[0];
					}
					else
					{
						row = (grdWfClassLink.FocusedView as GridView).GetDataRow(newRowHandle) ;
					}

					if (row == null) 
					{
						return;
					}
					row["STAGE_NAME"] = DBNull.Value;
					row["STAGE_ID"] = DBNull.Value;
					row["IS_MANDATORY"] = 1;

					rpiCboStage.Items.Clear();
					LoadStageComboItems();

				}
				catch (Exception er)
				{
					MessageBox.Show(er.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error );
				}
			}

		#region WF Methods

			/// <summary>
			/// Stores the new row's handle for handlers that later see a negative focused handle.
			/// IS_MANDATORY is set both on the DataRow and through SetRowCellValue, so the check
			/// box starts checked; its ValueChecked is short 1.
			/// </summary>
			private void gcvWFclassLink_InitNewRow(object sender, DevExpress.XtraGrid.Views.Grid.InitNewRowEventArgs e)
			{
				try 
				{
					ColumnView view = sender as ColumnView;
					newRowHandle = view.FocusedRowHandle;
					DataRow row = null;
					row = (grdWfClassLink.FocusedView as GridView).GetDataRow(newRowHandle) ;
					row["IS_MANDATORY"] = 1;
					this.gcvWFclassLink.SetRowCellValue(e.RowHandle, gcvWFclassLink.Columns["IS_MANDATORY"], 1);
				} 
				catch (Exception er)
				{
					MessageBox.Show(er.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error );
				}
			}

			/// <summary>
			/// Setting ExceptionMode to Ignore stops the grid from showing its own error for an
			/// invalid cell value. If that fails, the failure is logged, and a failure to log is
			/// swallowed.
			/// </summary>
			private void gcvWFclassLink_InvalidValueException(object sender, DevExpress.XtraEditors.Controls.InvalidValueExceptionEventArgs e)
			{
				try 
				{
					e.ExceptionMode = DevExpress.XtraEditors.Controls.ExceptionMode.Ignore;
				} 
				catch (Exception er3) 
				{
					try 
					{
						oTools.ErrorLog(er3.ToString(), er3.Message, "", this.Name, "Workflow Class Link");
					} 
					catch 
					{
					}
				}
			}
			#endregion

		/// <summary>
		/// Closes with DialogResult.Cancel. Edits already made stay in oDsWflink.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// ValidateLinks handles its own messages and closes the form on success. Exceptions that
		/// escape it are only logged.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			try 
			{
				ValidateLinks();
			} 
			catch(Exception er)
			{
				try
				{
					oTools.ErrorLog(er.ToString(), er.Message, "btnOK_Click", "frmWorkFlowClassLink", " CustomProperties" );
				}
				catch
				{

				}
			}
		}

		/// <summary>
		/// Recreates the ERRORS column on each call so messages from an earlier attempt do not
		/// linger. It then gives every row a message string listing its missing fields. With no
		/// errors, it rejects duplicate links and closes with OK.
		/// </summary>
		private void ValidateLinks()
		{
			bool isError = false;
			string strWhere = "";
			string strerrMsg = "";

			try 
			{
				if (oDsWflink.Tables[0].Columns.Contains("ERRORS"))
				{
					oDsWflink.Tables[0].Columns.Remove("ERRORS");
				}
				oDsWflink.Tables[0].Columns.Add("ERRORS",typeof(System.String));

				for(int i=0; i <oDsWflink.Tables[0].Rows.Count;i++)
				{
					strerrMsg = "";
					// The first check assigns and the later ones append. A row missing class and
					// characteristic gets "Class Name is mandatory; Characteristic is mandatory;".
					if (oDsWflink.Tables[0].Rows[i]["CLASS_NAME"].ToString()=="")
					{
						//Class is mandatory.
						strerrMsg="Class Name is mandatory;";
						isError = true;
					}
					if (oDsWflink.Tables[0].Rows[i]["CHAR_NAME"].ToString()=="")
					{
						//Characteristic is mandatory.
						strerrMsg+=" Characteristic is mandatory;";
						isError = true;
					}
					if (oDsWflink.Tables[0].Rows[i]["WF_TEAM_NAME"].ToString()=="" && 
						oDsWflink.Tables[0].Rows[i]["DESIGN_NAME"].ToString()=="")
					{
						//Either WorkflowTeam name or workflow id is mandatory
						strerrMsg+=" Workflow or Workflow Team Name is mandatory;";
						isError = true;
					}
					// When both stages are missing, one combined message is written. Otherwise
					// each missing stage gets its own message.
					if (oDsWflink.Tables[0].Rows[i]["STAGE_NAME"].ToString()=="" && 
						oDsWflink.Tables[0].Rows[i]["DEST_STAGE_NAME"].ToString()=="")
					{
						//Source stage is mandatory.
						strerrMsg+=" Source stage and Destination stage are not defined;";
						isError = true;
					}
					else
					{
						if(oDsWflink.Tables[0].Rows[i]["STAGE_NAME"].ToString()=="")
						{
							strerrMsg+=" Source stage not defined;";
							isError = true;
						}
						if(oDsWflink.Tables[0].Rows[i]["DEST_STAGE_NAME"].ToString()=="")
						{
							strerrMsg+=" Destination stage not defined;";
							isError = true;
						}
					}
					oDsWflink.Tables[0].Rows[i]["ERRORS"]= strerrMsg;
				}
				// Commits the ERRORS values together with all grid edits, which leaves every row
				// marked unchanged.
				oDsWflink.AcceptChanges();
				if (isError == true)
				{
					// Shows the error column as the first column so each row's problems are
					// visible.
					gcError.Visible = true;
					gcError.VisibleIndex = 0;
					MessageBox.Show(MsgManager.GetMessage("M_7644"),oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
				{
					// Each row is counted against the whole table. Since the row always matches
					// itself, more than one match means a duplicate. A blank team is stored as 0
					// and matched with ISNULL, so blank and 0 compare as equal. Rows checked
					// before a duplicate was found keep that 0.
					foreach (DataRow row in oDsWflink.Tables[0].Rows) 
					{
						strWhere = "";
						if(row["WF_TEAM_ID"].ToString() == "")
						{
							row["WF_TEAM_ID"] = 0;
							strWhere += "ISNULL(WF_TEAM_ID,0)=0  and ";
						}
						else
						{
							strWhere += " WF_TEAM_ID = " + row["WF_TEAM_ID"] + " and ";
						}
						if(row["WF_ID"].ToString() == "")
						{
							strWhere += "ISNULL(WF_ID,0)=0  and ";
						}
						else
						{
							strWhere += " WF_ID = " + row["WF_ID"] + " and ";
						}
						// With team 7, WF_ID blank, stage 3, characteristic 12, class 4 and
						// destination -1, the filter reads " WF_TEAM_ID = 7 and ISNULL(WF_ID,0)=0
						// and  STAGE_ID=3  and CHAR_ID=12  and CLASS_ID=4 and
						// DESTINATION_STAGE_ID=-1".
						DataRow[] drFind = oDsWflink.Tables[0].Select(strWhere +" STAGE_ID=" + row["STAGE_ID"] + "  and CHAR_ID=" + row["CHAR_ID"] + 
							"  and CLASS_ID=" + row["CLASS_ID"] + " and DESTINATION_STAGE_ID=" + row["DESTINATION_STAGE_ID"]);
						if (drFind.Length > 1 )
						{
							//This link is already in the datagrid. Duplicates are not allowed.
							MessageBox.Show(MsgManager.GetMessage("M_3187"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information );  
							return;
						}
					}
				
					// No duplicates were found, so the error column is hidden, a message is shown
					// and the dialog closes with OK.
					gcError.Visible = false;
					MessageBox.Show(MsgManager.GetMessage("M_4488"),oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					this.DialogResult = DialogResult.OK;
					this.Close();
				}
			} 
			catch (Exception)
			{
				// Any exception, such as Select rejecting a filter built from a blank ID cell,
				// shows the same message as a failed validation and leaves the dialog open.
				MessageBox.Show(MsgManager.GetMessage("M_7644"),oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Clears both combos and refills them for the newly focused row. If focus is on a negative
		/// handle before any InitNewRow has stored a handle, the combos stay empty.
		/// </summary>
		private void gcvWFclassLink_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			try 
			{
				
				rpiCboStage.Items.Clear();
				rpiCboChar.Items.Clear();

				if (this.gcvWFclassLink.FocusedRowHandle < 0 && newRowHandle == 0) return;

				LoadCharComboItems();
				LoadStageComboItems();
				
			}
			catch (Exception er)
			{
				MessageBox.Show(er.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

		private void rbiWFDesign_Click(object sender, EventArgs e)
		{
		}
		/// <summary>
		/// Runs when the design cell changes. A row links to either a team or a design, so the team
		/// is cleared along with the stage. The design name comes from the first row of the last
		/// picker result, and WF_ID is set from iWF_id even when that result is empty.
		/// </summary>
		private void rbiWFDesign_EditValueChanged(object sender, EventArgs e)
		{
			DataRow row = null;
			int[] selectedrows = new int[100];
			try 
			{
				gcvWFclassLink.PostEditor();

				selectedrows = (grdWfClassLink.FocusedView as ColumnView).GetSelectedRows();
						
				if (selectedrows == null) 
				{
					return;
				}
		
				if ( gcvWFclassLink.FocusedRowHandle >= 0) 
				{
					DataRow[] ro = new DataRow[selectedrows.Length + 1];
					for (int i = 0; i < (selectedrows.Length + 1); i++) 
					{
						ro[i] = gcvWFclassLink.GetDataRow(gcvWFclassLink.FocusedRowHandle) ;
					}
					row = ro[0];
				}
				else
				{
					row = (grdWfClassLink.FocusedView as GridView).GetDataRow(newRowHandle) ;
				}

				if (row == null) 
				{
					return;
				}
				//the selected design
				if (oDsDesign != null && oDsDesign.Tables.Count>0 && oDsDesign.Tables[0].Rows.Count >0)
				{

					row["DESIGN_NAME"] = oDsDesign.Tables[0].Rows[0]["WF_NAME"].ToString() ;
					
				}
				row["WF_ID"] = iWF_id;
				row["WF_TEAM_NAME"] = DBNull.Value;
				row["WF_TEAM_ID"] = DBNull.Value;
				row["STAGE_NAME"] = DBNull.Value;
				row["STAGE_ID"] = DBNull.Value;
				row["IS_MANDATORY"] = 1;

				rpiCboStage.Items.Clear();
				LoadStageComboItems();

			}
			catch (Exception er)
			{
				MessageBox.Show(er.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}
		/// <summary>
		/// A button whose Tag converts to 1 clears the design: DESIGN_NAME goes to null and WF_ID
		/// to -1. The stage combo is emptied unless a team is set. Any other button opens the
		/// design picker, with IsClassify false for DOCUMENT and TASK. Grid updates stay suspended
		/// until finally, and any exception is swallowed.
		/// </summary>
		private void rbiWFDesign_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			int iValue = 1;
			string strErrMsg = string.Empty;
			oDsDesign = new DataSet();
			int[] selectedrows = new int[100];
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				grdWfClassLink.BeginUpdate();
				// When no data row is focused, the active editor text is blanked. The row is then
				// read again and the method returns if there is still none.
				DataRow row = gcvWFclassLink.GetDataRow(gcvWFclassLink.FocusedRowHandle);
				if (row == null)
				{
					try
					{
						if (gcvWFclassLink.ActiveEditor != null)
							gcvWFclassLink.ActiveEditor.Text = "";
					}
					catch { }
				}
				
				if (row == null)
				{
					if (gcvWFclassLink.ActiveEditor != null)
					{
						try
						{
							gcvWFclassLink.ActiveEditor.Text = "";
						}
						catch { }
					}
				}

				row = gcvWFclassLink.GetDataRow(gcvWFclassLink.FocusedRowHandle);
				if (row == null)
				{
					return;
				}
				//Select WF/Design
				if (Convert.ToInt32(e.Button.Tag) == 1)
				{
					if (row != null)
					{
						row["DESIGN_NAME"] = DBNull.Value;
						row["WF_ID"] = -1;
						if (!(oTools.ConvertToInt(row["WF_TEAM_ID"].ToString()) > 0))
						{
							rpiCboStage.Items.Clear();
						}
					}
				}
				else
				{
					bool IsClassify = true;
					if (sObject == "DOCUMENT" || sObject == "TASK")
					{
						IsClassify = false;
					}
					iValue = oTools.oIShowObj.Get_WfDesgin(ref oDsDesign, IsClassify, ref strErrMsg);
					if (iValue == 1 && oDsDesign != null && oDsDesign.Tables.Count > 0 && oDsDesign.Tables[0].Rows.Count > 0)
					{
						int.TryParse(oDsDesign.Tables[0].Rows[0]["WF_ID"].ToString(), out iWF_id);
						if (row != null)
						{
							// Team and stages are reset only when the design really changes. For
							// example, if the row has WF_ID 5 and the picker returns 8, team and
							// stage are cleared, WF_ID becomes 8, and stages of design 8 are
							// loaded.
							if (oTools.ConvertToInt(row["WF_ID"].ToString()) != iWF_id)
							{
								row["WF_TEAM_ID"] = DBNull.Value;
								row["WF_TEAM_NAME"] = DBNull.Value;
								row["DESIGN_NAME"] = oDsDesign.Tables[0].Rows[0]["WF_NAME"].ToString();
								row["WF_ID"] = iWF_id;
								row["STAGE_NAME"] = DBNull.Value;
								row["STAGE_ID"] = DBNull.Value;
								rpiCboStage.Items.Clear();
								LoadStageComboItems();
							}
							row["DESIGN_NAME"] = oDsDesign.Tables[0].Rows[0]["WF_NAME"].ToString();
							row["WF_ID"] = iWF_id;
							try
							{
								// The editor text is set as well, so the cell shows the picked
								// name while it is still being edited.
								if(gcvWFclassLink.ActiveEditor!=null)
								gcvWFclassLink.ActiveEditor.Text = oDsDesign.Tables[0].Rows[0]["WF_NAME"].ToString();
							}
							catch
							{
							}
						}
					}
				}
			}
			catch(Exception){}
			finally
			{
				grdWfClassLink.EndUpdate();
				Cursor.Current = Cursors.Default;
			}
		}
		/// <summary>
		/// A button whose Tag converts to 1 clears the team: the name goes to null and the ID to
		/// -1. The stage combo is emptied unless a design is set. Any other button opens the team
		/// picker with a level chosen from sObject: DOCUMENT 0, TASK 1, PART 2, CHANGE REQUEST 3,
		/// CHANGE NOTE 4, BOM USAGE 502, and -1 otherwise. Design is disabled for DOCUMENT and
		/// TASK.
		/// </summary>
		private void ribWF_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			int iValue = -1;
			string strErrMsg = string.Empty;
			int iTranLevel = -1;
			oDsSearch = new DataSet();
			DataRow dr = null;
			string strCriteria = "";
			int[] selectedrows = new int[100];
			try
			{
				grdWfClassLink.BeginUpdate();
				GridView viewStages = (GridView)grdWfClassLink.FocusedView;
				dr = gcvWFclassLink.GetDataRow(gcvWFclassLink.FocusedRowHandle);
				if (dr == null)
				{
					try
					{
						if (gcvWFclassLink.ActiveEditor != null)
							gcvWFclassLink.ActiveEditor.Text = "";
					}
					catch { }
				}
				dr = gcvWFclassLink.GetDataRow(gcvWFclassLink.FocusedRowHandle);
				if (dr == null)
				{
					return;
				}
				if (Convert.ToInt32(e.Button.Tag) == 1)
				{
					if (dr != null)
					{
						dr["WF_TEAM_NAME"] = DBNull.Value;
						dr["WF_TEAM_ID"] = -1;
                        if (!(oTools.ConvertToInt(dr["WF_ID"].ToString()) > 0))
						{
                        rpiCboStage.Items.Clear();
						}
					}
					return;
				}
				else
				{
					bool bEnableDesign = true;
					strCriteria = "";
					if (sObject == "DOCUMENT")
					{
						iTranLevel = 0;
						bEnableDesign = false;
					}
					else if (sObject == "TASK")
					{
						iTranLevel = 1;
						bEnableDesign = false;
					}
					else if (sObject == "CHANGE REQUEST")
					{
						iTranLevel = 3;
					}
					else if (sObject == "PART")
					{
						iTranLevel = 2;
					}
					else if (sObject == "CHANGE NOTE")
					{
						iTranLevel = 4;
					}
					else if (sObject == "BOM USAGE")
					{
						iTranLevel = 502;
					}
					bool bIncludeLocalWF = true;
					if (dr != null)
					{
						if (dr["DESIGN_NAME"].ToString() != "")
						{
							strCriteria = dr["DESIGN_NAME"].ToString();
						}
					}

					// When the row already names a design, that name becomes the picker's criteria
					// and local workflows are excluded.
					if (strCriteria.Trim().Length > 0)
					{
						bIncludeLocalWF = false;
					}
                    

					iValue = oTools.oIShowObj.Get_WFTeam(ref oDsSearch, iTranLevel, ref bEnableDesign, bIncludeLocalWF, ref strErrMsg, strCriteria, -1);
					if (oDsSearch != null && oDsSearch.Tables.Count > 0 && oDsSearch.Tables[0].Rows.Count > 0)
					{
						int.TryParse(oDsSearch.Tables[0].Rows[0]["WF_TEAM_ID"].ToString(), out iWFTeamId);
						if (dr != null)
						{
						    
                            // Stages are reset only when the row has no design and the team
                            // changes. For example, with WF_ID 0 and team 3, picking team 6 clears
                            // the stage and loads team 6's stages. The team name and ID are then
                            // written in every case, so a row with a design can also carry a team,
                            // and LoadStageComboItems then prefers the team.
                            if ((dr["WF_ID"] == DBNull.Value || oTools.ConvertToInt(dr["WF_ID"].ToString()) == 0) && !(oTools.ConvertToInt(dr["WF_TEAM_ID"].ToString()) == iWFTeamId))
                            {
							    dr["WF_TEAM_NAME"] = oDsSearch.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString();
							    dr["WF_TEAM_ID"] = iWFTeamId;
							    dr["STAGE_NAME"] = DBNull.Value;
							    dr["STAGE_ID"] = DBNull.Value;
							    LoadStageComboItems();
                            }
							dr["WF_TEAM_NAME"] = oDsSearch.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString();
							dr["WF_TEAM_ID"] = iWFTeamId;
						}
					}
				}
			}
			catch (Exception er)
			{
				// The error is shown as a warning and also logged.
				MessageBox.Show(er.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				try
				{
					oTools.ErrorLog(er.ToString(), er.Message, "SelectWorkflowTeam", this.Name, "Document");
				}
				catch { }
			}
			finally
			{
				grdWfClassLink.EndUpdate();
				strCriteria = "";
			}
			oTools.Msg();
			Cursor.Current = Cursors.Default;
		}


		/// <summary>
		/// Maps the picked destination name to its ID through oDsDestStages. Positive IDs and -1,
		/// the 'Any' entry, are both accepted, so picking 'Any' stores -1. A name with no match
		/// leaves DESTINATION_STAGE_ID null.
		/// </summary>
		private void rpiCboDestStage_SelectedIndexChanged(object sender, EventArgs e)
		{
			DataRow row = null;
			int stageId = -1;
			string selStage = "";
		
			int[] selectedrows = new int[100];
			try 
			{
				gcvWFclassLink.PostEditor();

				selectedrows = (grdWfClassLink.FocusedView as ColumnView).GetSelectedRows();
						
				if (selectedrows == null) 
				{
					return;
				}
		
				if ( gcvWFclassLink.FocusedRowHandle >= 0) 
				{
					DataRow[] ro = new DataRow[selectedrows.Length + 1];
					for (int i = 0; i < (selectedrows.Length + 1); i++) 
					{
						ro[i] = gcvWFclassLink.GetDataRow(gcvWFclassLink.FocusedRowHandle) ;
					}
					row = ro[0];
				}
				else
				{
					row = (grdWfClassLink.FocusedView as GridView).GetDataRow(newRowHandle) ;
				}

				if (row == null) 
				{
					return;
				}
				row["DESTINATION_STAGE_ID"] = DBNull.Value;
				selStage = row["DEST_STAGE_NAME"].ToString() ;

				//search from row
				if (oDsDestStages != null && oDsDestStages.Tables.Count>0 && oDsDestStages.Tables[0].Rows.Count >0)
				{
					foreach(DataRow currentRow in oDsDestStages.Tables[0].Rows) 
					{
						if (selStage == currentRow["STAGE_NAME"].ToString())
						{
							int.TryParse(currentRow["STAGE_ID"].ToString(),out stageId);
							if (stageId>0 || stageId == -1)
							{
								row["DESTINATION_STAGE_ID"] = stageId;
								row["OBJ_TYPE_ID"] = iObject_id;
							}
						}
					}
				}
			}
			catch (Exception er)
			{
				MessageBox.Show(er.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}

	}
	
}
