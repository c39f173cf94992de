// Stand-in for the host shell object behind Tools.oIShowObj (its interface name is never written in src):
// the admin-group check and small pick / error dialogs over the database rows (ORDER_MASTER, WF_TEAM_MST, WF_MST).
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Shared
{
    public interface IShowObj
    {
        int UserInAdminGroup(ref bool rbIsAdmin, ref string rsErr);
        int Get_Order(ref DataSet roDs, ref string rsOrderId, ref string rsErr, bool bFlag);
        int Get_WFTeam(ref DataSet roDs, int iTranLevel, ref bool rbEnableDesign, bool bIncludeLocalWF, ref string rsErr, string sCriteria, int iId);
        int Get_WfDesgin(ref DataSet roDs, bool bIsClassify, ref string rsErr);
        void ShowErrorGrid(DataSet oDs, string sMessage);
        void ShowDetailErrorGrid(DataSet oDs, string sModule, string sMessage);
        int ShowMultipleHelpWindow(string sTitle, DataSet oDs, string sModule, bool bMultiSelect, ref string rsReturn);
    }

    internal class ShowObj : IShowObj
    {
        private readonly Tools oTools;
        internal ShowObj(Tools roTools) { oTools = roTools; }

        public int UserInAdminGroup(ref bool rbIsAdmin, ref string rsErr)
        {
            int iRet = HostData.IsAdmin(oTools, oTools.LoginName, ref rsErr);
            rbIsAdmin = iRet == 1;
            return iRet < 0 ? -1 : 1;
        }

        /// <summary>Picks a project (ORDER_MASTER): 1 with the picked row in roDs, 0 when cancelled, -1 on error.</summary>
        public int Get_Order(ref DataSet roDs, ref string rsOrderId, ref string rsErr, bool bFlag) =>
            Pick("Select Project", "SELECT ORDER_ID, ORDER_NO FROM ORDER_MASTER ORDER BY ORDER_NO", "ORDER_ID", ref rsOrderId, ref roDs, ref rsErr);

        /// <summary>Picks a workflow team of the module iTranLevel (WF_MODULE_MANGER), optionally of the design sCriteria.</summary>
        public int Get_WFTeam(ref DataSet roDs, int iTranLevel, ref bool rbEnableDesign, bool bIncludeLocalWF, ref string rsErr, string sCriteria, int iId)
        {
            string sSql = "SELECT T.WF_TEAM_ID, T.WF_TEAM_NAME, T.WF_ID, M.WF_NAME FROM WF_TEAM_MST T LEFT OUTER JOIN WF_MST M ON M.WF_ID = T.WF_ID WHERE T.STATUS = 1";
            if (iTranLevel >= 0) sSql += " AND T.WF_TEAM_ID IN (SELECT WF_TEAM_ID FROM WF_MODULE_MANGER WHERE MODULE_ID = " + iTranLevel + ")";
            if (!string.IsNullOrWhiteSpace(sCriteria)) sSql += " AND M.WF_NAME = @p0";
            if (!bIncludeLocalWF) sSql += " AND T.WF_ID > 0";
            if (iId > 0) sSql += " AND T.WF_TEAM_ID = " + iId;
            string sKey = "";
            return Pick("Select Workflow Team", sSql + " ORDER BY T.WF_TEAM_NAME", "WF_TEAM_ID", ref sKey, ref roDs, ref rsErr, (sCriteria ?? "").Trim());
        }

        /// <summary>Picks a workflow design (WF_MST). There is no classify flag in WF_MST, so bIsClassify does not filter.</summary>
        public int Get_WfDesgin(ref DataSet roDs, bool bIsClassify, ref string rsErr)
        {
            string sKey = "";
            return Pick("Select Workflow Design", "SELECT WF_ID, WF_NAME FROM WF_MST ORDER BY WF_NAME", "WF_ID", ref sKey, ref roDs, ref rsErr);
        }

        public void ShowErrorGrid(DataSet oDs, string sMessage) => ShowDetailErrorGrid(oDs, oTools.ApplicationName, sMessage);

        public void ShowDetailErrorGrid(DataSet oDs, string sModule, string sMessage)
        {
            using (var oDlg = new PickDialog(sModule, sMessage, Table(oDs), false, ("Close", DialogResult.OK)))
                oDlg.ShowDialog();
        }

        /// <summary>Shows the rows with check boxes: Yes gives the first column of the checked rows comma-joined, else "NO"/"CANCEL".</summary>
        public int ShowMultipleHelpWindow(string sTitle, DataSet oDs, string sModule, bool bMultiSelect, ref string rsReturn)
        {
            using (var oDlg = new PickDialog(sModule, sTitle, Table(oDs), bMultiSelect,
                ("Yes", DialogResult.Yes), ("No", DialogResult.No), ("Cancel", DialogResult.Cancel)))
            {
                DialogResult eRes = oDlg.ShowDialog();
                if (eRes != DialogResult.Yes) { rsReturn = eRes == DialogResult.No ? "NO" : "CANCEL"; return 0; }
                rsReturn = string.Join(",", oDlg.PickedRows().Select(r => r[0].ToString()));
                return 1;
            }
        }

        private static DataTable Table(DataSet oDs) => oDs != null && oDs.Tables.Count > 0 ? oDs.Tables[0] : new DataTable();

        /// <summary>Lists the query's rows (values as @p0, ...); OK puts the picked row alone in roDs and its sKeyColumn in rsKey.</summary>
        private int Pick(string sTitle, string sSql, string sKeyColumn, ref string rsKey, ref DataSet roDs, ref string rsErr, params object[] aValues)
        {
            try
            {
                DataTable oDt = HostData.Run(oTools, sSql, ref rsErr, aValues);
                if (oDt == null) return -1;
                using (var oDlg = new PickDialog(sTitle, "", oDt, false, ("OK", DialogResult.OK), ("Cancel", DialogResult.Cancel)))
                {
                    oDlg.Select(sKeyColumn, rsKey);
                    DataRow oRow = oDlg.ShowDialog() == DialogResult.OK ? oDlg.PickedRows().FirstOrDefault() : null;
                    if (oRow == null) return 0;
                    DataTable oPicked = oDt.Clone();
                    oPicked.ImportRow(oRow);
                    roDs = new DataSet();
                    roDs.Tables.Add(oPicked);
                    rsKey = oRow[sKeyColumn].ToString();
                    return 1;
                }
            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                oTools.ErrorLog(oEx.ToString(), oEx.Message, "Pick", "ShowObj", "Shared");
                return -1;
            }
        }
    }

    /// <summary>A plain dialog: a message, the rows in a grid (optionally with a check box column) and buttons.</summary>
    internal class PickDialog : Form
    {
        private const string CHECK = "\u2713";
        private readonly DataGridView oGrid = new DataGridView();
        private readonly DataTable oRows;
        private readonly bool bCheckBoxes;

        internal PickDialog(string sTitle, string sMessage, DataTable oDt, bool bCheckBoxes, params (string sText, DialogResult eResult)[] aButtons)
        {
            this.bCheckBoxes = bCheckBoxes;
            oRows = oDt.Copy();
            if (bCheckBoxes) oRows.Columns.Add(CHECK, typeof(bool)).SetOrdinal(0);
            foreach (DataRow oRow in oRows.Rows) if (bCheckBoxes) oRow[CHECK] = false;
            Text = sTitle;
            Width = 640; Height = 420;
            StartPosition = FormStartPosition.CenterParent;
            oGrid.Dock = DockStyle.Fill;
            oGrid.AllowUserToAddRows = false; oGrid.AllowUserToDeleteRows = false;
            oGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            oGrid.MultiSelect = false;
            oGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            oGrid.DataSource = oRows;
            oGrid.DataBindingComplete += (s, e) => { foreach (DataGridViewColumn c in oGrid.Columns) c.ReadOnly = c.Name != CHECK; };
            var oButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            foreach (var b in Enumerable.Reverse(aButtons))
                oButtons.Controls.Add(new Button { Text = b.sText, DialogResult = b.eResult, Name = "btn" + b.sText });
            if (aButtons.Length > 0) CancelButton = (Button)oButtons.Controls[0];
            if (!bCheckBoxes) oGrid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) DialogResult = aButtons[0].eResult; };
            Controls.Add(oGrid);
            if (!string.IsNullOrEmpty(sMessage)) Controls.Add(new Label { Text = sMessage, Dock = DockStyle.Top, Height = 40, Name = "lblMessage" });
            Controls.Add(oButtons);
        }

        /// <summary>Focuses the row whose sColumn equals sValue.</summary>
        internal void Select(string sColumn, string sValue)
        {
            Shown += (s, e) =>
            {
                foreach (DataGridViewRow r in oGrid.Rows)
                    if (r.DataBoundItem is DataRowView v && v[sColumn].ToString() == sValue) { r.Selected = true; oGrid.CurrentCell = r.Cells[r.Cells.Count - 1]; }
            };
        }

        /// <summary>The checked rows (check boxes) or the current row, as rows of the caller's table shape.</summary>
        internal DataRow[] PickedRows()
        {
            oGrid.EndEdit();
            if (bCheckBoxes) return oRows.Rows.Cast<DataRow>().Where(r => (bool)r[CHECK]).Select(Strip).ToArray();
            var v = oGrid.CurrentRow?.DataBoundItem as DataRowView;
            return v == null ? new DataRow[0] : new[] { v.Row };
        }

        private DataRow Strip(DataRow oRow)
        {
            DataTable oDt = oRows.Copy();
            oDt.Columns.Remove(CHECK);
            return oDt.Rows[oRows.Rows.IndexOf(oRow)];
        }
    }
}
